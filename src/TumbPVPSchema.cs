/*
 * Painting and clicking share one piece of state: each paint rebuilds the node hit boxes in rcMap,
 * and a click tests the point against the boxes from the last paint. A click toggles the node's id
 * in the static MainForm.selectedTombNodes list for the current map id, then repaints so the
 * selection outline follows. Setting Map also repaints, and with it the hit boxes are laid out
 * again. The layout fits the nodes' bounding box into the client area less the margins. An
 * exception while painting ends the paint without any message.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace BossManager
{
    /// <summary>
    /// Draws one tomb PVP map: its nodes at their coordinates scaled to the panel, the links to
    /// their children, the quest nodes with the items to collect there, and the player's current
    /// and previous node. Clicking a node adds it to (or removes it from) the nodes picked for the
    /// map in MainForm.selectedTombNodes.
    /// </summary>
    public class TumbPVPSchema : Panel
    {
        private MainForm.TombPVPMap map;
        /// <summary>
        /// Node id to its 16 px box as last painted; it is empty until the first paint after a map
        /// is set, so clicks before that find nothing.
        /// </summary>
        private Dictionary<string, Rectangle> rcMap = new Dictionary<string, Rectangle>();

        public TumbPVPSchema()
        {
        }

        public MainForm.TombPVPMap Map
        {
            get { return map; }
            set
            {
                map = value;
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (map == null)
                return;
            // The first box containing the point is toggled and the loop stops, so overlapping
            // boxes never toggle two nodes in one click.
            foreach (KeyValuePair<string, Rectangle> kvp in rcMap)
            {
                if (kvp.Value.Contains(e.Location))
                {
                    // Each map gets its own selection list, created on its first click.
                    if (!MainForm.selectedTombNodes.ContainsKey(map.id))
                    {
                        MainForm.selectedTombNodes.Add(map.id, new List<string>());
                    }
                    List<string> selected = MainForm.selectedTombNodes[map.id];
                    if (selected.Contains(kvp.Key))
                    {
                        selected.Remove(kvp.Key);
                    }
                    else
                    {
                        selected.Add(kvp.Key);
                    }
                    Invalidate();
                    break;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (DesignMode)
                    return;
                // Cleared before the early return, so a null map or one with no nodes leaves no
                // old boxes for clicks to hit.
                rcMap.Clear();
                if (map == null || map.nodeList.Count == 0)
                    return;
                Graphics g = e.Graphics;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                Font font = new Font(FontFamily.GenericSansSerif, 7);

                // The player is drawn only when his launch is on this map.
                UserInfo.PlayerEventLaunch.Map pos = null;
                if (MainForm.CurrentSchedule != null && MainForm.userInfo != null && MainForm.userInfo.eventLaunchList.ContainsKey(MainForm.CurrentSchedule.id))
                {
                    UserInfo.PlayerEventLaunch pel = MainForm.userInfo.eventLaunchList[MainForm.CurrentSchedule.id];
                    if (pel != null && pel.map != null && pel.map.mapId == map.id)
                    {
                        pos = pel.map;
                    }
                }

                // Items to collect by node: the current quest's tasks, or every quest's when the
                // player has no quest on this map.
                Dictionary<string, string> tasks = new Dictionary<string, string>();
                foreach (MainForm.TombPVPMap.Quest quest in map.questList.Values)
                {
                    // With a quest in the player's position only that quest's tasks count; with
                    // none, tasks from every quest are gathered.
                    if (pos != null && !string.IsNullOrEmpty(pos.questId) && quest.id != pos.questId)
                        continue;
                    foreach (MainForm.TombPVPMap.Quest.Task task in quest.taskList.Values)
                    {
                        // When several tasks name the same node, the first one enumerated keeps
                        // its item.
                        if (!tasks.ContainsKey(task.node))
                            tasks.Add(task.node, task.item);
                    }
                }

                List<string> selected = null;
                if (MainForm.selectedTombNodes.ContainsKey(map.id))
                    selected = MainForm.selectedTombNodes[map.id];

                // The nodes' bounding box, in map coordinates, used to scale them to the panel.
                int minX = int.MaxValue, minY = int.MaxValue, maxX = int.MinValue, maxY = int.MinValue;
                foreach (MainForm.TombPVPMap.Node node in map.nodeList.Values)
                {
                    if (node.x < minX) minX = node.x;
                    if (node.y < minY) minY = node.y;
                    if (node.x > maxX) maxX = node.x;
                    if (node.y > maxY) maxY = node.y;
                }
                // A span of 1 avoids dividing by zero when every node shares an x (or y); all of
                // them then sit on the left (or top) margin.
                int dx = maxX > minX ? maxX - minX : 1;
                int dy = maxY > minY ? maxY - minY : 1;
                // Boxes are 16 px; a margin keeps the edge nodes and their labels inside, and the
                // top one leaves room for the map name.
                Font f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold | FontStyle.Italic);
                SizeF sfMap = g.MeasureString(map.name, f);
                int nw = 16;
                int margin = 20;
                // The top offset is the margin plus the map name's height, so nodes stay below the
                // name box drawn at the top-right.
                int top = margin + (int)sfMap.Height;
                int w = ClientSize.Width - 2 * margin;
                int h = ClientSize.Height - margin - top;

                Dictionary<string, Point> pointMap = new Dictionary<string, Point>();
                foreach (MainForm.TombPVPMap.Node node in map.nodeList.Values)
                {
                    // Multiplying before dividing keeps integer precision: with minX 0, maxX 100,
                    // a 440 px wide panel (w 400) and node.x 50, X is 20 + 50*400/100 = 220.
                    Point center = new Point(margin + (node.x - minX) * w / dx, top + (node.y - minY) * h / dy);
                    pointMap.Add(node.id, center);
                    // Node ids must be unique here: a repeated id makes Add throw and the catch
                    // ends the paint.
                    rcMap.Add(node.id, new Rectangle(center.X - nw / 2, center.Y - nw / 2, nw, nw));
                }

                //draw connections
                Pen pen = new Pen(Color.DimGray, 1);
                foreach (MainForm.TombPVPMap.Node node in map.nodeList.Values)
                {
                    foreach (string childID in node.childrenList.Keys)
                    {
                        // A link to a child that is not in this map's nodes is not drawn.
                        if (pointMap.ContainsKey(childID))
                            g.DrawLine(pen, pointMap[node.id], pointMap[childID]);
                    }
                }
                pen.Dispose();

                //draw nodes
                Pen selPen = new Pen(Color.OrangeRed, 2);
                foreach (MainForm.TombPVPMap.Node node in map.nodeList.Values)
                {
                    Rectangle rc = rcMap[node.id];
                    // Later assignments win, so the colours rank: current node, previous node,
                    // task whose item the player holds, other task node, plain node.
                    Brush brush = Brushes.LightGray;
                    if (tasks.ContainsKey(node.id))
                    {
                        brush = Brushes.LightGreen;
                        if (pos != null && pos.items.Contains(tasks[node.id]))
                            brush = Brushes.LightYellow;
                    }
                    if (pos != null && node.id == pos.prevNode)
                        brush = Brushes.LightSteelBlue;
                    if (pos != null && node.id == pos.curNode)
                        brush = Brushes.SteelBlue;
                    g.FillRectangle(brush, rc);
                    g.DrawRectangle(Pens.DarkGray, rc);
                    // The selection outline is drawn over the plain border, so it shows whatever
                    // the fill.
                    if (selected != null && selected.Contains(node.id))
                        g.DrawRectangle(selPen, rc);

                    string s = node.id;
                    if (tasks.ContainsKey(node.id))
                    {
                        string itemId = tasks[node.id];
                        // Falls back to the raw item id when the item list has no entry for it.
                        s += ": " + (MainForm.tombPVPItemList.ContainsKey(itemId) ? MainForm.tombPVPItemList[itemId].name : itemId);
                    }
                    SizeF sf = g.MeasureString(s, font);
                    int lx = rc.Right + 2;
                    // A label that would run past the right edge is drawn to the left of its box
                    // instead.
                    if (lx + (int)sf.Width > ClientSize.Width)
                        lx = rc.X - 2 - (int)sf.Width;
                    g.DrawString(s, font, Brushes.Black, lx, rc.Y);
                }
                selPen.Dispose();

                // map name
                g.FillRectangle(Brushes.LightCyan, new Rectangle(ClientRectangle.Right - sfMap.ToSize().Width, 0, sfMap.ToSize().Width, sfMap.ToSize().Height));
                g.DrawRectangle(Pens.DarkGray, new Rectangle(ClientRectangle.Right - sfMap.ToSize().Width, 0, sfMap.ToSize().Width, sfMap.ToSize().Height));
                g.DrawString(map.name, f, Brushes.DarkSlateBlue, ClientRectangle.Right - sfMap.ToSize().Width, 0);
                f.Dispose();

                font.Dispose();
            }
            catch
            {
            }
        }
    }
}
