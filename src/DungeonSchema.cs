/*
 * Lays out the nodes of one dungeon as rows of boxes joined by lines, and reports which box the
 * user clicks. LoadDungeon takes the dungeon's nodes from MainForm.DungeonNodeList and groups them
 * into rows, starting from a single base node. OnPaint draws those rows bottom-up and rebuilds the
 * centre and rectangle maps, which line drawing, labels and OnMouseClick then read. A click stores
 * the hit node id in CurrentNode, which repaints, and raises CurrentNodeChanged. EventMode
 * switches box colours and corner labels from health and task figures to event progress.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace BossManager
{
    public class DungeonSchema : Panel
    {
        /// <summary>
        /// Id of the shown dungeon, used as the key into MainForm.DungeonList for the title.
        /// </summary>
        private string currentDungeon;
        private string currentNode;

        public delegate void CurrentNodeChangedHandler(object sender, System.EventArgs args);
        private CurrentNodeChangedHandler CurrentNodeChangedEvent;
        public event CurrentNodeChangedHandler CurrentNodeChanged
        {
            add
            {
                CurrentNodeChangedEvent += value;
            }
            remove
            {
                CurrentNodeChangedEvent -= value;
            }
        }
        /// <summary>
        /// Setting it repaints, so the highlighted node and its child highlights follow. The setter
        /// raises no event; only a click does.
        /// </summary>
        public string CurrentNode
        {
            get { return currentNode; }
            set
            {
                currentNode = value;
                Invalidate();
            }
        }

        [DefaultValue(false)]
        public bool EventMode { get; set; }

        public class NodeRow : List<MainForm.DungeonNode>
        {
        }
        /// <summary>
        /// The rows of the layout. Row 0 holds the base node and is painted at the bottom.
        /// </summary>
        private List<NodeRow> nodeList = new List<NodeRow>();
        /// <summary>
        /// Both maps are keyed by node id and rebuilt on every paint. pointMap holds connection
        /// centres and rcMap holds the box rectangles used for hit testing.
        /// </summary>
        private Dictionary<string, Point> pointMap = new Dictionary<string, Point>();
        private Dictionary<string, Rectangle> rcMap = new Dictionary<string, Rectangle>();

        public DungeonSchema()
        {
        }

        public void LoadDungeon(string currentDungeon)
        {
            this.currentDungeon = currentDungeon;

            // Reloading replaces the whole layout.
            nodeList.Clear();

            List<string> used = new List<string>();

            NodeRow lastNodeRow = null;

            NodeRow row = null;
            MainForm.DungeonNode baseNode = null;

            // The first node of this dungeon, in the list's enumeration order, becomes the base of
            // row 0.
            foreach (KeyValuePair<string, MainForm.DungeonNode> tmp in MainForm.DungeonNodeList)
            {
                if (tmp.Value.dungeon != currentDungeon)
                {
                    continue;
                }
                baseNode = tmp.Value;

                break;
            }

            row = new NodeRow();
            row.Add(baseNode);
            used.Add(baseNode.id);
            lastNodeRow = row;
            nodeList.Add(row);

            // Each pass builds the next row from nodes not yet placed. A node qualifies when at
            // least border of its children are already placed. Example: with base A, B (children
            // [A], border 1) joins row 1. C (children [A, B], border 2) finds only A placed in
            // that pass, so it joins row 2.
            while (true)
            {
                row = new NodeRow();
                List<string> newUsed = new List<string>();
                // The candidate test never reads node, so every iteration finds the same
                // candidates, and row.Contains keeps each one only once.
                foreach (MainForm.DungeonNode node in lastNodeRow)
                {
                    foreach (KeyValuePair<string, MainForm.DungeonNode> tmp in MainForm.DungeonNodeList)
                    {
                        if (tmp.Value.dungeon != currentDungeon)
                        {
                            continue;
                        }
                        if (used.Contains(tmp.Key))
                        {
                            continue;
                        }
                        int cnt = 0;
                        foreach (string childID in tmp.Value.children)
                        {
                            if (used.Contains(childID))
                            {
                                cnt++;
                            }
                        }
                        // A node with border 0 qualifies at once and lands in row 1.
                        if (cnt >= tmp.Value.border)
                        {
                            MainForm.DungeonNode iterNode = tmp.Value;
                            if (!row.Contains(iterNode))
                            {
                                row.Add(iterNode);
                                newUsed.Add(iterNode.id);
                            }
                        }
                    }
                }
                // Nodes placed in this pass count as placed only after the whole pass, so a node
                // never qualifies through a sibling in the same row.
                foreach (string id in newUsed)
                {
                    if (!used.Contains(id))
                    {
                        used.Add(id);
                    }
                }
                // Stops at the first pass that places nothing. Nodes that never reach their border
                // are left out of the layout.
                if (row.Count <= 0)
                {
                    break;
                }
                nodeList.Add(row);
                lastNodeRow = row;
            }
            Invalidate();
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // rcMap is filled by OnPaint, so clicks before the first paint hit nothing. Every
            // rectangle containing the point sets CurrentNode and raises the event.
            foreach (KeyValuePair<string, Rectangle> kvp in rcMap)
            {
                if (kvp.Value.Contains(e.Location))
                {
                    CurrentNode = kvp.Key;
                    if (CurrentNodeChangedEvent != null)
                    {
                        CurrentNodeChangedEvent(this, System.EventArgs.Empty);
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Exceptions anywhere in painting are discarded, leaving only the drawing done so far.
            try
            {
                if (DesignMode)
                    return;
                Graphics g = e.Graphics;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                // Small label font created on each paint and disposed at the end.
                Font font = new Font(FontFamily.GenericSansSerif, 7);

                int rh = 95;
                int rowCount = nodeList.Count;
                // row height
                int rowHeight = ClientSize.Height / rowCount - 5;
                if (rowHeight < rh)
                    rh = rowHeight;

                // The first row starts at the bottom, and each later row moves up by rh + 5.
                int fromTop = ClientSize.Height - rh - 5;

                //draw nodes
                pointMap.Clear();
                rcMap.Clear();
                int rowIndex = 0;
                foreach (NodeRow row in nodeList)
                {
                    int rw = 140;
                    // Box width is 140 px or the even share of the width, and fromLeft centres the
                    // row. Example: width 600 and 3 nodes give a share of 195, so rw = 140 and
                    // fromLeft = (600 - 435)/2 + 2 = 84.
                    int nodeWidth = ClientSize.Width / row.Count - 5;
                    if (nodeWidth < rw)
                        rw = nodeWidth;
                    int fromLeft = (ClientSize.Width - ((rw + 5) * row.Count)) / 2 + 2;
                    foreach (MainForm.DungeonNode node in row)
                    {
                        Rectangle rc = new Rectangle(fromLeft, fromTop, rw, rh);
                        // Odd rows shift the connection point 10 px right of the box centre.
                        Point center = new Point(fromLeft + rw / 2 + (rowIndex % 2 == 0 ? 0 : 10), fromTop + rh / 2);
                        // Add needs each id only once across the layout, which LoadDungeon's used
                        // list provides.
                        pointMap.Add(node.id, center);
                        rcMap.Add(node.id, rc);
                        
                        Brush brush = Brushes.LightGray;
                        // Later checks override earlier ones. Coral is the default, grey when
                        // there is no event node data, green when the node is available, then
                        // yellow at zero remaining or steel blue when partly reduced.
                        if (EventMode)
                        {
                            brush = Brushes.LightCoral;
                            if (MainForm.collectionPVPEvent.nodes == null)
                            {
                                brush = Brushes.LightGray;
                            }
                            else
                            {
                                if (node.IsEventAvailable)
                                {
                                    brush = Brushes.LightGreen;
                                }
                                if (node.EventRemaining == 0)
                                {
                                    brush = Brushes.LightYellow;
                                }
                                else if (node.EventRemaining < node.eventHealth)
                                {
                                    brush = Brushes.LightSteelBlue;
                                }
                            }
                        }
                        else
                        {
                            // Outside event mode the current node is steel blue and its children
                            // are green.
                            if (node.id == CurrentNode)
                            {
                                brush = Brushes.LightSteelBlue;
                            }
                            if (CurrentNode != null && MainForm.DungeonNodeList[CurrentNode].children.Contains(node.id))
                            {
                                brush = Brushes.LightGreen;
                            }
                        }

                        g.FillRectangle(brush, rc);
                        g.DrawRectangle(Pens.DarkGray, rc);

                        // center mark
                        rc = new Rectangle(center.X - 2, center.Y - 2, 4, 4);
                        g.FillRectangle(Brushes.Black, rc);


                        fromLeft += rw + 5;
                    }
                    fromTop -= rh + 5;
                    rowIndex++;
                }

                //draw connections
                foreach (KeyValuePair<string, Point> kvp in pointMap)
                {
                    // Lines go from each placed node to each of its children. A child absent from
                    // pointMap makes the indexer throw, and the outer catch then ends the paint
                    // before the labels.
                    MainForm.DungeonNode tmpNode = MainForm.DungeonNodeList[kvp.Key];
                    Point point = kvp.Value;
                    Pen pen = new Pen(Color.DimGray, 1);
                    foreach (string childID in tmpNode.children)
                    {
                        Point childPoint = pointMap[childID];
                        g.DrawLine(pen, point, childPoint);
                    }
                    pen.Dispose();
                }

                // highlight connection points
                foreach (KeyValuePair<string, Point> kvp in pointMap)
                {
                    // Drawn after the lines, so the markers sit on top of them and of the black
                    // centre marks.
                    Point p = kvp.Value;
                    Rectangle rc = new Rectangle(p.X - 2, p.Y - 2, 4, 4);
                    g.FillRectangle(Brushes.LightYellow, rc);
                    g.DrawRectangle(Pens.DimGray, rc);
                }

                // labels
                foreach (NodeRow row in nodeList)
                {
                    // labelHeight staggers names. After a name wider than its box, the next name
                    // in the row is drawn one text height lower, and after that it returns to the
                    // box top. Long neighbouring names therefore alternate between two lines.
                    int labelHeight = 0;
                    foreach (MainForm.DungeonNode node in row)
                    {
                        Rectangle rc = rcMap[node.id];
                        SizeF sf = g.MeasureString(node.name, font);
                        if (labelHeight == 0)
                        {
                            labelHeight = rc.Y;
                        }
                        g.FillRectangle(Brushes.LightYellow, new Rectangle(rc.X, labelHeight, (int)sf.Width, (int)sf.Height));
                        g.DrawRectangle(Pens.DarkGray, new Rectangle(rc.X, labelHeight, (int)sf.Width, (int)sf.Height));
                        g.DrawString(node.name, font, Brushes.Black, rc.X, labelHeight);
                        if (sf.Width > rc.Width)
                        {
                            if (labelHeight == rc.Y)
                            {
                                labelHeight = rc.Y + (int)sf.Height;
                            }
                            else
                            {
                                labelHeight = rc.Y;
                            }
                        }
                        else
                        {
                            labelHeight = rc.Y;
                        }
                        // In event mode the bottom-left corner shows remaining event health over
                        // total. Otherwise it shows health divided by 1000 with a K suffix, and
                        // the bottom-right corner shows the task value.
                        if (EventMode)
                        {
                            string s = string.Format("{0}/{1}", node.EventRemaining, node.eventHealth);
                            sf = g.MeasureString(s, font);
                            g.FillRectangle(Brushes.LightYellow, new Rectangle(rc.X, rc.Bottom - (int)sf.Height, (int)sf.Width, (int)sf.Height));
                            g.DrawRectangle(Pens.DarkGray, new Rectangle(rc.X, rc.Bottom - (int)sf.Height, (int)sf.Width, (int)sf.Height));
                            g.DrawString(s, font, Brushes.Black, rc.X, rc.Bottom - sf.Height);
                        }
                        else
                        {   // health
                            string s = (node.health / 1000).ToString() + "K";
                            sf = g.MeasureString(s, font);
                            g.FillRectangle(Brushes.LightYellow, new Rectangle(rc.X, rc.Bottom - (int)sf.Height, (int)sf.Width, (int)sf.Height));
                            g.DrawRectangle(Pens.DarkGray, new Rectangle(rc.X, rc.Bottom - (int)sf.Height, (int)sf.Width, (int)sf.Height));
                            g.DrawString(s, font, Brushes.Black, rc.X, rc.Bottom - sf.Height);
                            // tasks done
                            s = node.task.ToString();
                            sf = g.MeasureString(s, font);
                            g.FillRectangle(Brushes.LightYellow, new Rectangle(rc.Right - (int)sf.Width, rc.Bottom - (int)sf.Height, (int)sf.Width, (int)sf.Height));
                            g.DrawRectangle(Pens.DarkGray, new Rectangle(rc.Right - (int)sf.Width, rc.Bottom - (int)sf.Height, (int)sf.Width, (int)sf.Height));
                            g.DrawString(s, font, Brushes.Black, rc.Right - sf.Width, rc.Bottom - sf.Height);
                        }
                    }
                }

                // current dungeon name
                if (currentDungeon != null)
                {
                    // The dungeon name is drawn in a bold italic box at the top-right corner.
                    Font f = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold | FontStyle.Italic);
                    string dungeonName = MainForm.DungeonList[currentDungeon].name;
                    SizeF sfDung = g.MeasureString(dungeonName, f);
                    g.FillRectangle(Brushes.LightCyan, new Rectangle(ClientRectangle.Right - sfDung.ToSize().Width, 0, sfDung.ToSize().Width, sfDung.ToSize().Height));
                    g.DrawRectangle(Pens.DarkGray, new Rectangle(ClientRectangle.Right - sfDung.ToSize().Width, 0, sfDung.ToSize().Width, sfDung.ToSize().Height));
                    g.DrawString(dungeonName, f, Brushes.DarkSlateBlue, ClientRectangle.Right - sfDung.ToSize().Width, 0);
                    f.Dispose();
                }

                font.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Collects nodes of the current layout that have IsEventAvailable set, in row order from
        /// the bottom row. Nodes left out of the layout are not included.
        /// </summary>
        public List<MainForm.DungeonNode> EventAvailableNodes
        {
            get
            {
                List<MainForm.DungeonNode> result = new List<MainForm.DungeonNode>();
                foreach (NodeRow row in nodeList)
                {
                    foreach (MainForm.DungeonNode node in row)
                    {
                        if (node.IsEventAvailable)
                        {
                            result.Add(node);
                        }
                    }
                }
                return result;
            }
        }
    }
}
