using System.Drawing;

namespace BossManager.Properties
{
	/// <summary>
	/// The medal images of the boss win tiers (10x16, as the image lists that show them).
	/// </summary>
	internal static class Resources
	{
		internal static Bitmap Bronz { get { return Medal(Color.FromArgb(205, 127, 50)); } }
		internal static Bitmap Silver { get { return Medal(Color.Silver); } }
		internal static Bitmap Gold { get { return Medal(Color.Gold); } }

		private static Bitmap Medal(Color color)
		{
			Bitmap bmp = new Bitmap(10, 16);
			using(Graphics g = Graphics.FromImage(bmp))
			using(Brush brush = new SolidBrush(color))
			{
				g.FillEllipse(brush, 0, 5, 9, 9);
			}
			return bmp;
		}
	}
}
