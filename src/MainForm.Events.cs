/*
 * Drives the events tab of the main form: it refreshes the schedule list and the page details when
 * a tab is chosen, and runs automated steps for three event kinds against the server's
 * universal.php endpoint. tabEvents_SelectedIndexChanged fills lstSchedules from ScheduleList,
 * then passes control to cbTombMaps_SelectedIndexChanged, UpdateCollectionPVP or UpdatePD,
 * depending on the selected page. AutoTraversMap and AutoCollectionPVP each make one move and
 * return a bool, so a caller can repeat them until false. btnExecPDN_Click wraps btnExecPD_Click
 * in a loop of energy restores and keeps bPackedPD set while it runs. Server calls share one
 * pattern: Post the form fields with auth_key and id, sleep 100 ms, treat an empty reply or
 * <result>0</result> as failure, then convert the JSON to XML and read root/code, where "0" means
 * success.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
    public partial class MainForm : Form
    {
        #region Events

        /// <summary>
        /// Runs on every page change of tabEvents. The schedule list is rebuilt from ScheduleList
        /// each time, but the detail panels are filled only for the page that is now selected.
        /// </summary>
        private void tabEvents_SelectedIndexChanged(object sender, EventArgs e)
        {
            lstSchedules.Items.Clear();
            foreach (Schedule schedule in ScheduleList)
            {
                // Schedules whose eventId is not in EventList are skipped, so the list can have
                // fewer rows than ScheduleList.
                if (!EventList.ContainsKey(schedule.eventId)) continue;
                Event ev = EventList[schedule.eventId];
                // A missing points entry counts as 0 points, and ev.Level(0) still gives a level
                // for the row.
                long p = userInfo.eventPoints.ContainsKey(ev.pointsId) ? userInfo.eventPoints[ev.pointsId] : 0;
                // The {0:#,#} format groups thousands, so 1234567 shows as 1,234,567 with the
                // culture's separator; a value of 0 formats as an empty string.
                ListViewItem item = new ListViewItem(new string[] { ev.name, string.Format("{0:#,#}", p), ev.Level(p).ToString(),
                    schedule.dtStart.ToString(), schedule.dtFinish.ToString(), schedule.dtExpires.ToString() });
                item.Tag = ev;
                // Reference comparison picks out the active schedule, which is shown in bold.
                if (schedule == CurrentSchedule)
                    item.Font = new Font(item.Font, FontStyle.Bold);
                lstSchedules.Items.Add(item);
            }

            // The summary page needs a current schedule whose event is known; otherwise its labels
            // keep their earlier text.
            if (ReferenceEquals(tabEvents.SelectedTab, tabPage24) && CurrentSchedule != null && EventList.ContainsKey(CurrentSchedule.eventId))
            {
                Event ev = EventList[CurrentSchedule.eventId];
                long points = userInfo.eventPoints.ContainsKey(ev.pointsId) ? userInfo.eventPoints[ev.pointsId] : 0;
                lblEventInfo.Text = string.Format("{0} до {1}", ev.name, CurrentSchedule.dtFinish);
                lblEventPoints.Text = string.Format("Отрицалово: {0}", points);
                lblEventLevel.Text = string.Format("Уровень: {0} ({1}%)", ev.Level(points), ev.PrToNextLevel(points));
                lblEventExp.Text = string.Format("До уровня: {0}", ev.ExpToNextLevel(points));

                // The job list is cleared even when the current schedule has no launch, so in that
                // case it stays empty.
                listEventJob.Items.Clear();
                if (userInfo.eventLaunchList.ContainsKey(CurrentSchedule.id) && userInfo.eventLaunchList[CurrentSchedule.id] != null)
                {
                    UserInfo.PlayerEventLaunch pel = userInfo.eventLaunchList[CurrentSchedule.id];
                    foreach (KeyValuePair<string, DateTime> job in pel.Jobs)
                    {
                        int count = pel.JobsCount.ContainsKey(job.Key) ? pel.JobsCount[job.Key] : 0;
                        // DateTime.MinValue marks a job with no time and is shown as a dash; a job
                        // with no JobsCount entry shows 0.
                        listEventJob.Items.Add(new ListViewItem(new string[] { job.Key, job.Value == DateTime.MinValue ? "-" : job.Value.ToString(), count.ToString() }));
                    }
                }
            }
            if (ReferenceEquals(tabEvents.SelectedTab, tabPage25))
            {
                // The tomb page reuses the map combo handler to refresh its labels and item list
                // for the selected map.
                cbTombMaps_SelectedIndexChanged(this, EventArgs.Empty);
            }
            if (ReferenceEquals(tabEvents.SelectedTab, tabPage26))
            {
                UpdateCollectionPVP();
            }
            if (ReferenceEquals(tabEvents.SelectedTab, tabPage27))
            {
                UpdatePD();
            }
        }

        #endregion

        #region Tomb PVP

        private void cbTombMaps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The schema gets the selected map even when it is null, so clearing the selection
            // also clears the schema; everything after this needs a map.
            TombPVPMap map = cbTombMaps.SelectedItem as TombPVPMap;
            tumbPVPSchema.Map = map;
            if (map == null) return;

            // The "---" stays when userInfo is null or has no points stored for this map.
            lblTombMAPCount.Text = "---";
            if (userInfo != null && userInfo.tombPVPMapsPoints.ContainsKey(map.id))
                lblTombMAPCount.Text = userInfo.tombPVPMapsPoints[map.id].ToString();

            // The item list is cleared before the event checks, so it stays empty unless a tomb
            // event launch exists.
            listItems.Items.Clear();
            if (!IsTombPVP || !userInfo.eventLaunchList.ContainsKey(CurrentSchedule.id)) return;
            UserInfo.PlayerEventLaunch pel = userInfo.eventLaunchList[CurrentSchedule.id];
            if (pel == null) return;

            // Estimates the current alarm: the stored pel.alartm minus one unit for each restore
            // interval since pel.dtAlarm. With restoreLength 3600 and restoreAmount 60, one unit
            // takes 60 s, so after 150 s an alartm of 10 shows as 8 (integer division).
            var ts = DateTime.Now - pel.dtAlarm;
            int secondsPerUnit = EventList[CurrentSchedule.eventId].restoreLength /
                              EventList[CurrentSchedule.eventId].restoreAmount;
            lblAlarm.Text = (pel.alartm - ((int)ts.TotalSeconds / secondsPerUnit)).ToString();

            if (pel.map == null) return;
            // Items already collected on this run show as their TombPVPItem entry when it is
            // known, or as the raw id otherwise.
            foreach (string itemId in pel.map.items)
            {
                if (tombPVPItemList.ContainsKey(itemId))
                    listItems.Items.Add(tombPVPItemList[itemId]);
                else
                    listItems.Items.Add(itemId);
            }
        }

        /// <summary>
        /// One step on the tomb map: to the nearest node (over children links) that holds a task
        /// of the current quest with an item checked in "Собирать предметы" and not collected yet,
        /// or a node picked on the schema. Returns false when there is no such node, no way to it,
        /// or the server refuses the step.
        /// </summary>
        private bool AutoTraversMap()
        {
            // Needs a tomb event, a current map on the schedule, a launch for this schedule with
            // map state, and a known map that contains the current node.
            if (!IsTombPVP || CurrentSchedule.CurrentMap == null) return false;
            if (!userInfo.eventLaunchList.ContainsKey(CurrentSchedule.id)) return false;
            UserInfo.PlayerEventLaunch pel = userInfo.eventLaunchList[CurrentSchedule.id];
            if (pel == null || pel.map == null) return false;

            string mapId = CurrentSchedule.CurrentMap.map;
            if (!tombPVPMapList.ContainsKey(mapId)) return false;
            TombPVPMap map = tombPVPMapList[mapId];
            if (!map.nodeList.ContainsKey(pel.map.curNode)) return false;

            // Targets are gathered without duplicates. They are the tasks of the active quest
            // (every quest when pel.map.questId is empty) whose item is not yet in pel.map.items
            // and is checked in chkListItems, plus the nodes picked on the schema for this map.
            List<string> targets = new List<string>();
            foreach (TombPVPMap.Quest quest in map.questList.Values)
            {
                if (!string.IsNullOrEmpty(pel.map.questId) && quest.id != pel.map.questId) continue;
                foreach (TombPVPMap.Quest.Task task in quest.taskList.Values)
                {
                    if (pel.map.items.Contains(task.item)) continue;
                    // The foreach casts each checked entry to TombPVPItem, so chkListItems must
                    // hold only such objects or the cast throws.
                    foreach (TombPVPItem item in chkListItems.CheckedItems)
                        if (item.id == task.item && !targets.Contains(task.node))
                            targets.Add(task.node);
                }
            }
            if (selectedTombNodes.ContainsKey(mapId))
                foreach (string nodeId in selectedTombNodes[mapId])
                    if (!targets.Contains(nodeId))
                        targets.Add(nodeId);
            // The current node is never a target, so the search cannot stop at its own start.
            targets.Remove(pel.map.curNode);
            if (targets.Count == 0) return false;

            // Breadth-first search from the current node; the first target reached is the
            // nearest one, and the step is the first node on the way to it.
            Dictionary<string, string> prev = new Dictionary<string, string>();
            Queue<string> queue = new Queue<string>();
            // prev maps each visited node to the node it was reached from. The start maps to null,
            // and its entry also marks it as visited so it is not entered again.
            prev.Add(pel.map.curNode, null);
            queue.Enqueue(pel.map.curNode);
            string found = null;
            while (queue.Count > 0 && found == null)
            {
                string nodeId = queue.Dequeue();
                // Nodes named as children but missing from nodeList are treated as dead ends.
                if (!map.nodeList.ContainsKey(nodeId)) continue;
                foreach (string child in map.nodeList[nodeId].childrenList.Keys)
                {
                    if (prev.ContainsKey(child)) continue;
                    prev.Add(child, nodeId);
                    // The target check runs when a child is first seen, before it is queued. Nodes
                    // are still found in order of link distance, so the first hit is a nearest
                    // target.
                    if (targets.Contains(child))
                    {
                        found = child;
                        break;
                    }
                    queue.Enqueue(child);
                }
            }
            if (found == null) return false;

            // Walks back along prev to the node whose predecessor is the start, which is the first
            // move. For a path A->B->C with target C, prev[C]=B and prev[B]=A, so step becomes B.
            // If the target is a direct child of the start, the loop does not run.
            string step = found;
            while (prev[step] != pel.map.curNode)
                step = prev[step];

            // Only one node is sent per call, and pel.map.curNode is not changed here, so a
            // repeated call plans from whatever curNode holds at that time.
            string response = Post(string.Format("http://{0}/prison/universal.php?events.moveTombPVP", ip),
                                   string.Format("method=events.moveTombPVP&key={0}&user={1}&mapId={2}&launchId={3}&node={4}",
                                                 auth_key, id, mapId, pel.id, step));
            Thread.Sleep(100);
            if (string.IsNullOrEmpty(response) || response == @"<result>0</result>") return false;
            XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
            string code = XmlUtil.GetString(doc, "root/code");
            string msg = XmlUtil.GetString(doc, "root/msg");
            ThreadAddLog(Handle, string.Format("Отработка: ход {0} -> {1}: {2}", pel.map.curNode, step, msg), Color.Blue);
            // The log line is written whatever the result; the move counts as a success only when
            // root/code is "0".
            return code == "0";
        }

        #endregion

        #region Collection PVP

        /// <summary>
        /// One camp step: attacks the first node of the event dungeon (as shown in dsEvent) that
        /// is open for the event, then refreshes. False when no node is open or the attack fails.
        /// </summary>
        private bool AutoCollectionPVP()
        {
            // collectionPVPEvent supplies launchId and dngId; without it there is nothing to
            // attack.
            if (collectionPVPEvent == null) return false;

            List<DungeonNode> nodes = dsEvent.EventAvailableNodes;
            if (nodes.Count == 0) return false;
            // Only the first open node is attacked per call, in the order that
            // dsEvent.EventAvailableNodes gives.
            DungeonNode node = nodes[0];

            string response = Post(string.Format("http://{0}/prison/universal.php?events.attackCollectionPVP", ip),
                                   string.Format("method=events.attackCollectionPVP&key={0}&user={1}&launchId={2}&dngId={3}&node={4}",
                                                 auth_key, id, collectionPVPEvent.launchId, collectionPVPEvent.dngId, node.id));
            Thread.Sleep(100);
            if (string.IsNullOrEmpty(response) || response == @"<result>0</result>") return false;
            XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
            string code = XmlUtil.GetString(doc, "root/code");
            string msg = XmlUtil.GetString(doc, "root/msg");
            ThreadAddLog(Handle, string.Format("Лагерь: {0}: {1}", node.name, msg), Color.Blue);
            if (code != "0") return false;

            // Refreshing after a successful attack lets the next call see the updated node list; a
            // non-zero code returns before the refresh.
            UpdateCollectionPVP();
            return true;
        }

        #endregion

        #region PD

        /// <summary>
        /// Keeps pdEvent in step with IsPD: it is set to null when the PD event is not active and
        /// created on first use. It then fetches events.getUpdate and loads the entry whose
        /// launchId equals the current schedule id into pdEvent and the PD labels, returning true
        /// only when that entry is found.
        /// </summary>
        private bool UpdatePD()
        {
            if (!IsPD) pdEvent = null;
            else if (pdEvent == null) pdEvent = new PDEvent();
            if (pdEvent == null) return false;

            string response = Post(string.Format("http://{0}/prison/universal.php?events.getUpdate", ip), string.Format("method=events.getUpdate&key={0}&user={1}", auth_key, id));
            Thread.Sleep(100);
            if (string.IsNullOrEmpty(response)) return false;
            if (response == @"<result>0</result>") return false;

            XmlDocument xmlDoc = JSONHelper.ConvertJSONToXML(response);

            // The reply can list several events; only the one matching CurrentSchedule.id is used,
            // and the method returns right after it.
            XmlNodeList nodelist = xmlDoc.SelectNodes("root/info/events/item");
            foreach (XmlNode node in nodelist)
            {
                string eventId = XmlUtil.GetString(node, "launchId");

                if (eventId == CurrentSchedule.id && pdEvent != null)
                {
                    pdEvent.Load(node);

                    lblPDEnergy.Text = "-";
                    // A timestamp equal to UnixTime(0) counts as no energy time and leaves the
                    // label as a dash.
                    if (pdEvent.dtPveEnergy != UnixTime(0))
                    {
                        TimeSpan ts = DateTime.Now - pdEvent.dtPveEnergy;
                        if (EventList.ContainsKey(CurrentSchedule.eventId))
                        {
                            // Energy rises by one per restore interval since dtPveEnergy. With
                            // length 1800 and amount 6, one unit comes every 300 s, so 1000 s adds
                            // 3 to pdEvent.pveEnergy.
                            int secsRestore = EventList[CurrentSchedule.eventId].restorePVEEnergyLength / EventList[CurrentSchedule.eventId].restorePVEEnergyAmount;
                            int pveEnergy = pdEvent.pveEnergy + (int)ts.TotalSeconds / secsRestore;
                            lblPDEnergy.Text = pveEnergy.ToString();
                        }
                    }

                    // Defaults are set first so an unknown dungeon id still shows "---" and 0.
                    lblPDDungeon.Text = "---";
                    lblPDCount.Text = "0";
                    if (PDItemList.ContainsKey(pdEvent.dungeonId))
                        lblPDDungeon.Text = PDItemList[pdEvent.dungeonId].name;
                    if (userInfo.pdPoints.ContainsKey(pdEvent.dungeonId))
                        lblPDCount.Text = userInfo.pdPoints[pdEvent.dungeonId].ToString();

                    lblPDCoffee.Text = pdEvent.coffee.ToString();
                    lblKarma.Text = pdEvent.karma.ToString();

                    lblPDPoints1.Text = string.Format("{0:#,#}", pdEvent.top1);
                    lblPDPoints100.Text = string.Format("{0:#,#}", pdEvent.top100);
                    lblPDPoints.Text = string.Format("{0:#,#}", pdEvent.topmy);
                    lblPDMyPlace.Text = pdEvent.placemy.ToString();

                    // Every node of the dungeon definition is listed, and a node missing from
                    // pdEvent.nodes counts as health 0. Health 0 paints green on yellow; nodes in
                    // AvailableNodes override that with blue on steel blue, in italic and
                    // underlined.
                    lstPDNodes.Items.Clear();
                    if (PDItemList.ContainsKey(pdEvent.dungeonId))
                    {
                        List<PDItem.PDNode> available = pdEvent.AvailableNodes;
                        foreach (PDItem.PDNode n in PDItemList[pdEvent.dungeonId].Nodes)
                        {
                            int health = pdEvent.nodes.ContainsKey(n.id) ? pdEvent.nodes[n.id] : 0;
                            ListViewItem it = new ListViewItem(new string[] { n.name, n.type, health.ToString() });
                            it.Tag = n;
                            if (health == 0)
                            {
                                it.ForeColor = Color.DarkGreen;
                                it.BackColor = Color.LightYellow;
                            }
                            if (available.Contains(n))
                            {
                                it.Font = new Font(it.Font, FontStyle.Italic | FontStyle.Underline);
                                it.ForeColor = Color.Blue;
                                it.BackColor = Color.LightSteelBlue;
                            }
                            lstPDNodes.Items.Add(it);
                        }
                    }
                    DoEvents();
                    // Application.DoEvents processes pending window messages, so the labels can
                    // repaint while this runs inside the long loops of btnExecPD_Click.
                    Application.DoEvents();

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs one PD pass, then up to nPD more rounds. Each round restores energy first and stops
        /// at the first failed restore, then runs another pass.
        /// </summary>
        private void btnExecPDN_Click(object sender, EventArgs e)
        {
            if (!IsPD) return;
            // bPackedPD stays true for the whole batch, and the finally block clears it even if a
            // pass throws.
            bPackedPD = true;

            try
            {
                ThreadAddLog(this.Handle, "Начали чифирить за дело", Color.DarkBlue);
                btnExecPD_Click(this, EventArgs.Empty);

                // With nPD at 0 only the first pass runs, but the finally block still logs the
                // end.
                if (nPD.Value == 0) return;

                // The progress bar runs from 0 to nPD and shows the round in progress, counting
                // from 1.
                prPD.Maximum = (long)nPD.Value;
                prPD.Minimum = 0;
                for (int i = 0; i < nPD.Value; i++)
                {
                    prPD.Value = i + 1;
                    if (!RestorePDEnergy())
                    {
                        ThreadAddLog(this.Handle, "Неудалось восстановить дыхалку", Color.DarkRed);
                        break;
                    }
                    btnExecPD_Click(this, EventArgs.Empty);
                }
                // A break out of the loop also lands here, so the bar is always reset after the
                // rounds.
                prPD.Value = 0;
            }
            finally
            {
                bPackedPD = false;
                ThreadAddLog(this.Handle, "Завершили чифирить за дело", Color.DarkBlue);
            }
        }

        /// <summary>
        /// Works the available nodes of the current PD dungeon while there is energy: for each
        /// node, asks for the one to question ("Допрос") and pluses or minuses him as radioPD1-3
        /// say (radioPD3: minus when his karma is below nMinKarma). With no node left, starts the
        /// dungeon chosen in cbPDDungeons ("потом").
        /// </summary>
        private void btnExecPD_Click(object sender, EventArgs e)
        {
            if (!IsPD) return;

            // Refreshes first so pdEvent matches the server; UpdatePD also sets pdEvent to null
            // when the event is not active, which ends the method.
            this.UpdatePD();

            if (pdEvent == null) return;
            ThreadAddLog(this.Handle, "Начали за дело", Color.Blue);
            while (true)
            {
                // The energy check runs only once node state has been loaded. When energy works
                // out to 0 or less, a coffee is spent through RestorePDEnergy if chkPDUseCoffee is
                // on and coffee remains; otherwise the loop stops.
                if (pdEvent.nodes != null)
                {
                    TimeSpan ts = DateTime.Now - pdEvent.dtPveEnergy;
                    int secsRestore = EventList[CurrentSchedule.eventId].restorePVEEnergyLength / EventList[CurrentSchedule.eventId].restorePVEEnergyAmount;
                    int pveEnergy = pdEvent.pveEnergy + (int)ts.TotalSeconds / secsRestore;
                    if (pveEnergy <= 0)
                    {
                        if (pdEvent.coffee > 0 && chkPDUseCoffee.Checked)
                        {
                            if (!RestorePDEnergy()) break;
                        }
                        else break;
                    }
                }

                List<PDItem.PDNode> nodes = pdEvent.AvailableNodes;
                // With no node available, the dungeon chosen in cbPDDungeons is started, and the
                // loop ends whether or not the start succeeded.
                if (nodes.Count == 0)
                {
                    PDItem next = cbPDDungeons.SelectedItem as PDItem;
                    if (next == null) break;
                    string res = Post(string.Format("http://{0}/prison/universal.php?events.startPD", ip),
                                      string.Format("method=events.startPD&key={0}&user={1}&launchId={2}&dungeonId={3}",
                                                    auth_key, id, pdEvent.launchId, next.id));
                    if (string.IsNullOrEmpty(res) || res == @"<result>0</result>") break;
                    XmlDocument d = JSONHelper.ConvertJSONToXML(res);
                    ThreadAddLog(this.Handle, string.Format("За дело: {0}: {1}", next.name, XmlUtil.GetString(d, "root/msg")), Color.Blue);
                    break;
                }
                // The first available node is worked: one request gets its enemy, and a second
                // request pluses or minuses that enemy.
                PDItem.PDNode node = nodes[0];

                string response = Post(string.Format("http://{0}/prison/universal.php?events.getPDEnemy", ip),
                                       string.Format("method=events.getPDEnemy&key={0}&user={1}&launchId={2}&node={3}",
                                                     auth_key, id, pdEvent.launchId, node.id));
                Thread.Sleep(100);
                if (string.IsNullOrEmpty(response) || response == @"<result>0</result>") break;
                XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
                if (XmlUtil.GetString(doc, "root/code") != "0")
                {
                    ThreadAddLog(this.Handle, string.Format("За дело: {0}: {1}", node.name, XmlUtil.GetString(doc, "root/msg")), Color.DarkRed);
                    break;
                }
                string enemy = XmlUtil.GetString(doc, "root/enemy/name");
                int karma = XmlUtil.GetInt(doc, "root/enemy/karma");
                lblEnemy.Text = enemy;
                lblEnemyKarma.Text = karma.ToString();

                // radioPD2 always gives a minus. radioPD3 gives a minus only below nMinKarma: with
                // nMinKarma 50, karma 40 gives a minus and 60 gives a plus. Any other choice gives
                // a plus.
                bool minus = radioPD2.Checked || (radioPD3.Checked && karma < nMinKarma.Value);
                response = Post(string.Format("http://{0}/prison/universal.php?events.attackPD", ip),
                                string.Format("method=events.attackPD&key={0}&user={1}&launchId={2}&node={3}&action={4}",
                                              auth_key, id, pdEvent.launchId, node.id, minus ? "minus" : "plus"));
                Thread.Sleep(100);
                if (string.IsNullOrEmpty(response) || response == @"<result>0</result>") break;
                doc = JSONHelper.ConvertJSONToXML(response);
                string code = XmlUtil.GetString(doc, "root/code");
                // The health value from the reply is shown in lblPDRem, with "---" passed as the
                // default.
                lblPDRem.Text = XmlUtil.GetString(doc, "root/health", "---");
                ThreadAddLog(this.Handle, string.Format("За дело: {0}: {1} {2}: {3}", node.name, minus ? "минус" : "плюс", enemy, XmlUtil.GetString(doc, "root/msg")), Color.Blue);
                if (code != "0") break;

                // Re-reading the state after each attack refreshes the energy and the available
                // nodes that the next round checks.
                UpdatePD();
                DoEvents();
                Application.DoEvents();
                Thread.Sleep(100);
            }
            ThreadAddLog(this.Handle, "Закончили за дело", Color.Blue);
        }

        #endregion

        #region Dungeon lists

        private void lstDungeon_MouseMove(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            // Skipping repeats at the same point means SetToolTip is called only when the cursor
            // actually moves.
            if (pt == lastDungeonPoint)
                return;
            lastDungeonPoint = pt;

            ListViewItem lvi = lstDungeon.GetItemAt(e.X, e.Y);
            Dungeon dungeon = lvi == null ? null : lvi.Tag as Dungeon;
            if (dungeon != null)
            {
                string tipInfo = string.Format("Лагерь: {0}", dungeon.name);
                // Cooldown details are added only for dungeons that have an entry in
                // DungeonCooldownList.
                if (DungeonCooldownList.ContainsKey(dungeon.id))
                {
                    if (dungeon.Allow)
                        tipInfo += "\nМожно нападать";
                    else
                        tipInfo += string.Format("\nОткат до: {0}", dungeon.Cooldown);
                }
                toolTip.SetToolTip(lstDungeon, tipInfo);
            }
            else
            {
                // The tooltip is hidden over empty space or over a row whose Tag is not a Dungeon.
                toolTip.Hide(lstDungeon);
            }
        }

        private void lstDungeonNodes_MouseMove(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);
            if (pt == lastDungeonNodesPoint)
                return;
            lastDungeonNodesPoint = pt;

            ListViewItem lvi = lstDungeonNodes.GetItemAt(e.X, e.Y);
            DungeonFrags frags = lvi == null ? null : lvi.Tag as DungeonFrags;
            // Needs both a DungeonFrags tag and a node with the same id in DungeonNodeList. The
            // tooltip joins fixed node data (name, health, base defense) with the row's progress
            // (defense, task, pluses, minuses, remaining).
            if (frags != null && DungeonNodeList.ContainsKey(frags.id))
            {
                DungeonNode node = DungeonNodeList[frags.id];
                string tipInfo = string.Format("{0}\nЗдоровье: {1:#,#}\nЗащита: {2} ({3})", node.name, node.health, frags.defense, node.defense);
                tipInfo += string.Format("\nЗадание: {0}\nПлюсов: {1}\nМинусов: {2}\nОсталось: {3}", frags.task, frags.positive, frags.negative, frags.Remaining);
                // A claimed count above zero adds a captured line to the tooltip.
                if (frags.claimed > 0)
                    tipInfo += "\nЗахвачен";
                toolTip.SetToolTip(lstDungeonNodes, tipInfo);
            }
            else
            {
                toolTip.Hide(lstDungeonNodes);
            }
        }

        #endregion
    }
}
