/*
 * A button that shows an optional hover text by registering it with its own ToolTip whenever the
 * mouse moves to a new position over it.
 */
using System.Windows.Forms;
using System.Drawing;
namespace BossManager
{
    public class TButton : System.Windows.Forms.Button
    {
        string tooltip;
        System.Windows.Forms.ToolTip toolTip;
        private System.Drawing.Point lastPoint = new System.Drawing.Point();
        public TButton()
            : base()
        {
            tooltip = null;

            toolTip = new System.Windows.Forms.ToolTip();

        }
        public string Tooltip
        {
            set
            {
                tooltip = value;
            }
            get
            {
                return tooltip;
            }

        }

        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            System.Drawing.Point pt = new System.Drawing.Point(e.X, e.Y);
            // Repeated move events at the same point return early, so base.OnMouseMove is skipped
            // for them.
            if (pt == lastPoint) return;
            lastPoint = pt;

            // A null or empty text leaves any earlier registration in place.
            if (!string.IsNullOrEmpty(tooltip))
            {
                toolTip.SetToolTip(this, tooltip);
            }
            base.OnMouseMove(e);
        }


    }
}
