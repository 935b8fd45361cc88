/*
 * Handles the boss-fight, dungeon and key-buying parts of the main form. It refreshes account and
 * guild dungeon state from the server's universal.php endpoint, runs an automatic battle loop,
 * sends single or repeated hits, and buys keys. Long waits happen on the UI thread in polling
 * loops that sleep in small steps and call DoEvents, so the form stays responsive. The shared
 * stopBattle flag lets the Stop button end any wait. inRefresh blocks re-entry into a refresh, and
 * bMakeCombo is set while a combo runs. Server replies arrive either as XML loaded directly or as
 * JSON converted to XML by JSONHelper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Security.Cryptography;

namespace BossManager
{
    public partial class MainForm : Form
    {

        /// <summary>
        /// Reloads friends, the getInfo reply, missions and flush info. It then reads guild dungeon
        /// cooldowns and wins and the current dungeon's node progress from guild.getUpdate, and
        /// redraws the dungeon lists from them. It is also called directly after combos and after
        /// consumable hits whose local count went negative, so it must keep working when invoked
        /// outside a click.
        /// </summary>
        private void btRefresh_Click(object sender, EventArgs e)
        {
            // Handlers here pump messages with DoEvents, so a click or nested call can arrive
            // while a refresh is still running; the flag turns such calls into immediate no-ops.
            if (inRefresh)
                return;

            // The current cursor is saved so the finally block can put it back whatever path the
            // method leaves by.
            Cursor c = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Set inside the try so the finally block always clears it, even when a Post or an
                // XML step throws.
                inRefresh = true;

                LoadFriendsAll();

                    string responce;

                // The raw getInfo reply is handed to Load; the tomb map count shown further down
                // reads userInfo, which this step is expected to have filled.
                responce = Post(string.Format("http://{0}/prison/universal.php?getInfo", ip), string.Format("method=getInfo&key={0}&user={1}", auth_key, id));
                Load(responce);

                    LoadMissions();
                    LoadFlushInfo();

                    // guild.getUpdate answers in JSON, which is converted to XML below so the same
                    // XmlUtil helpers and XPath queries can be used.
                    string getUpdateResponse = Post(string.Format("http://{0}/prison/universal.php?guild.getUpdate", ip),
                                                        string.Format("method=guild.getUpdate&key={0}&user={1}", auth_key, id));

                    System.Threading.Thread.Sleep(100);

                    // An empty reply ends the refresh early; the finally block still restores the
                    // cursor and clears inRefresh, and both dungeon lists keep their previous
                    // contents.
                    if (string.IsNullOrEmpty(getUpdateResponse))
                        return;

                    XmlDocument dunguns_info_doc = JSONHelper.ConvertJSONToXML(getUpdateResponse);

                    // The cooldown map is rebuilt from scratch on every refresh; Dictionary.Add
                    // throws on a repeated dungeonId, and that exception would leave the method
                    // through the finally block.
                    DungeonCooldownList.Clear();
                    XmlNodeList dungeonCooldowns = dunguns_info_doc.SelectNodes("root/guild/dungeonCooldowns/item");
                    foreach (XmlNode node in dungeonCooldowns)
                    {
                        string dungeonId = XmlUtil.GetString(node, "dungeonId");
                        long cd = XmlUtil.GetLong(node, "cooldown");
                        DungeonCooldownList.Add(dungeonId, cd);
                    }

                    // Wins are only used to fill column 1 of lstDungeon; a dungeon with no entry
                    // in the reply keeps whatever text it showed before.
                    Dictionary<string, int> guildDungeonsWins = new Dictionary<string, int>();
                    XmlNodeList dungeonWins = dunguns_info_doc.SelectNodes("root/guild/dungeonWins/item");
                    foreach (XmlNode node in dungeonWins)
                    {
                        string dungeonId = XmlUtil.GetString(node, "dungeonId");
                        int count = XmlUtil.GetInt(node, "count");
                        guildDungeonsWins.Add(dungeonId, count);
                    }

                    foreach (ListViewItem item in lstDungeon.Items)
                    {
                        Dungeon d = item.Tag as Dungeon;
                        if (guildDungeonsWins.ContainsKey(d.id))
                        {
                            item.SubItems[1].Text = guildDungeonsWins[d.id].ToString();
                        }
                    }

                    // Cleared even when no dungeon is under way, so the node list built below
                    // holds only data from this reply.
                    dungeonNodesWins.Clear();

                    // An empty id means no dungeon is under way: the label shows "-" and
                    // InDungeonProcess stays false.
                    string currentDungeonId = XmlUtil.GetString(dunguns_info_doc, "root/currentDungeon/dungeon");
                    InDungeonProcess = false;
                    if (!string.IsNullOrEmpty(currentDungeonId))
                    {
                        // The DungeonList indexer throws for an id that is not in the local
                        // dungeon table.
                        lblCurrentDungeon.Text = DungeonList[currentDungeonId].name;

                        XmlNodeList dungeonCurrentWins = dunguns_info_doc.SelectNodes("root/currentDungeon/nodes/item");
                        // f makes the loop ignore the first node when deciding whether a dungeon
                        // is in progress; only later nodes with any positive or negative frags set
                        // InDungeonProcess.
                        bool f = true;
                        int total_not_win_count = 0;
                        foreach (XmlNode node in dungeonCurrentWins)
                        {
                            string nodeId = XmlUtil.GetString(node, "id");
                            DungeonFrags df = new DungeonFrags();
                            df.id = XmlUtil.GetString(node, "id");

                            df.task = XmlUtil.GetInt(node, "frags/task");
                            df.defense = XmlUtil.GetInt(node, "defense");
                            df.positive = XmlUtil.GetInt(node, "frags/positive");
                            df.negative = XmlUtil.GetInt(node, "frags/negative");

                            df.claimed = XmlUtil.GetInt(node, "claimed");

                            dungeonNodesWins.Add(nodeId, df);

                            // Example: nodes with (positive, negative) of (3,0), (0,0), (0,1): the
                            // first is skipped, the second adds nothing, the third sets
                            // InDungeonProcess to true.
                            if (f) f = false; else
                                InDungeonProcess = InDungeonProcess || (df.positive > 0 || df.negative > 0);

                            // Remaining frags are summed over every node, the first included.
                            // Example: tasks 5 and 5 with positives 5 and 2 and no negatives give
                            // 0 + 3 = 3.
                            total_not_win_count += df.task - df.positive - df.negative;

                        }
                        // The order of these two checks matters: startDungeonNode forces the flag
                        // on, but a zero remaining total then turns it back off.
                        if (startDungeonNode)
                            InDungeonProcess = true;
                        if (total_not_win_count == 0)
                            InDungeonProcess = false;
                    }
                    else
                    {
                        InDungeonProcess = false;
                        lblCurrentDungeon.Text = "-";
                    }

                    if (InDungeonProcess)
                        lblCurrentDungeon.ForeColor = System.Drawing.Color.DarkRed;
                    else
                        lblCurrentDungeon.ForeColor = System.Drawing.Color.DarkBlue;

                    // The node list is rebuilt from the static DungeonNodeList filtered to the
                    // current dungeon. The count column shows the remaining frags, or 0 when the
                    // server sent no entry for the node.
                    lstDungeonNodes.Items.Clear();
                    foreach (KeyValuePair<string, DungeonNode> item in DungeonNodeList)
                    {
                        if (item.Value.dungeon != currentDungeonId)
                            continue;

                        int count = 0;
                        if (dungeonNodesWins.ContainsKey(item.Value.id))
                        {
                            count = dungeonNodesWins[item.Value.id].task - dungeonNodesWins[item.Value.id].positive - dungeonNodesWins[item.Value.id].negative;
                        }
                        ListViewItem it = new ListViewItem(new string[] { item.Value.name, count.ToString() });
                        // Colours are applied in sequence, so a later match overwrites an earlier
                        // one. Fully won gives green on yellow. No frags at all gives white on
                        // dark red; when task is 0, both of the first two checks hold and red
                        // wins. Claimed with defense below the node's base value gives a light
                        // green background, at or above it light gray. IsAvailable overrides
                        // everything with italic underline, blue on steel blue.
                        if (dungeonNodesWins[item.Value.id].task == dungeonNodesWins[item.Value.id].positive + dungeonNodesWins[item.Value.id].negative)
                        {
                            it.ForeColor = Color.DarkGreen;
                            it.BackColor = Color.LightYellow;
                        }
                        if (dungeonNodesWins[item.Value.id].positive+dungeonNodesWins[item.Value.id].negative==0)
                        {
                            it.ForeColor = Color.White;
                            it.BackColor = Color.DarkRed;
                        }
                        
                        if (dungeonNodesWins[item.Value.id].claimed > 0 && dungeonNodesWins[item.Value.id].defense < item.Value.defense)
                        {
                            it.BackColor = Color.LightGreen;
                        }
                        if (dungeonNodesWins[item.Value.id].claimed > 0 && dungeonNodesWins[item.Value.id].defense >= item.Value.defense)
                        {
                            it.BackColor = Color.LightGray;
                        }

                        // The DungeonFrags object is kept on the row so other handlers can read
                        // the node's server state from the selection.
                        it.Tag = dungeonNodesWins[item.Value.id];
                        if (dungeonNodesWins[item.Value.id].IsAvailable)
                        {
                            it.Font = new Font(it.Font, FontStyle.Italic | FontStyle.Underline);
                            it.ForeColor = Color.Blue;
                            it.BackColor = Color.LightSteelBlue;
                        }
                        lstDungeonNodes.Items.Add(it);
                        // Runs once for each listed node. It repaints the PvP schema and shows the
                        // points stored for the selected tomb map; the label is left unchanged
                        // when no map is selected or userInfo has no entry for it.
                        tumbPVPSchema.Invalidate();
                        TombPVPMap map = cbTombMaps.SelectedItem as TombPVPMap;
                        if (map != null)
                        {
                            if (userInfo != null && userInfo.tombPVPMapsPoints.ContainsKey(map.id))
                            {
                                lblTombMAPCount.Text = userInfo.tombPVPMapsPoints[map.id].ToString();
                            }
                        }
                    }

                    // The remaining panels are updated only after a successful dungeon pass; the
                    // early return on an empty reply skips them.
                    UpdateCollectionPVP();
                    UpdatePD();
            }
            finally
            {
                Cursor.Current = c;
                inRefresh = false;
            }
        }

        /// <summary>
        /// Empties the boss queue, whose items are BossQueue objects read by the battle loop. The
        /// button stays disabled until the battle loop's finally block enables it again.
        /// </summary>
        private void btClearFList_Click(object sender, EventArgs e)
        {
            listBox1.Items.Clear();
            btClearFList.Enabled = false;
        }

        /// <summary>
        /// Blocks the caller for period while keeping the UI alive. The progress bar's range is set
        /// to the period in milliseconds, and every delta milliseconds the bar, the dtPeriod picker
        /// and two labels are updated with the time left as h:mm:ss. It returns false as soon as
        /// stopBattle is seen and true when the period has elapsed. Example: period 0:01:30 gives
        /// Maximum 90000; after 30 s Value is 30000 and the text reads 0:01:00.
        /// </summary>
        bool Wait(TimeSpan period, int delta, Common.ProgressBarEx1 progressTimeout)
        {
            try
            {
                DateTime startTime = DateTime.Now;
                DateTime endTimeExpected = startTime.Add(period);

                // The tick count is divided as integers before being stored in the double, so the
                // value is already truncated to whole milliseconds.
                double doubleVal = period.Ticks / TimeSpan.TicksPerMillisecond;
                int ms = (int)doubleVal;

                progressTimeout.Minimum = 0;
                progressTimeout.Maximum = ms;

                while (DateTime.Now < endTimeExpected)
                {
                    TimeSpan timeDelta = DateTime.Now - startTime;
                    doubleVal = timeDelta.Ticks / TimeSpan.TicksPerMillisecond;
                    ms = (int)doubleVal;

                    DoEvents();

                    progressTimeout.Value = ms;

                    TimeSpan tLeft = endTimeExpected - DateTime.Now;
                    // The time left is shown as a time of day on today's date; this works because
                    // the period comes from the picker's time of day and so is under one day.
                    dtPeriod.Value = DateTime.Now.Date + tLeft;

                    progressTimeout.Text = string.Format("{0}:{1:00}:{2:00}",tLeft.Hours,tLeft.Minutes,tLeft.Seconds);
                    lblBattleBoss.Text = string.Format("{0}:{1:00}:{2:00}", tLeft.Hours, tLeft.Minutes, tLeft.Seconds);

                    DoEvents();
                    System.Threading.Thread.Sleep(delta);
                    DoEvents();
                    if (stopBattle)
                    {
                        return false;
                    }
                }
            }
            finally
            {
                // The picker is reset to midnight, so the next Start reads a zero delay and begins
                // at once unless the user sets a new one. The bar is shown full whether the wait
                // ended normally or was stopped.
                dtPeriod.Value = DateTime.Now.Date;
                progressTimeout.Value = progressTimeout.Maximum;
                DoEvents();
            }

            return true;
        }

        /// <summary>
        /// Waits sec seconds in 1 ms steps with the same stop rule as the other overload. While a
        /// battle time is known, it also counts tsBattleTime down, and because that is a field the
        /// countdown carries over between calls. It returns false when stopBattle is set and true
        /// when the time is up.
        /// </summary>
        bool Wait(int sec)
        {
            try
            {
                progressTimeout.Minimum = 0;
                // The bar works in milliseconds. Value is Maximum minus the milliseconds left, and
                // the remainder is clamped at zero so Value never exceeds Maximum. Example: sec =
                // 5, after 2 s there are 3000 ms left, so Value is 2000.
                progressTimeout.Maximum = sec * 1000;

                int delta = 1;

                DateTime startTime = DateTime.Now;
                DateTime endTimeExpected = startTime.AddSeconds(sec);
                DateTime startA = DateTime.Now;

                // With no battle time known, the time and XP texts are cleared once before the
                // loop starts.
                if (tsBattleTime == TimeSpan.Zero)
                {
                    progressTime.Text = "";
                    progressXP.Text = "";

                    lblBattleTime.Text = "";
                    lblBattleXP.Text = "";
                }

                while (DateTime.Now < endTimeExpected)
                {
                    if (tsBattleTime != TimeSpan.Zero)
                    {
                        DateTime endTimeA = DateTime.Now;
                        TimeSpan periodA = endTimeA - startA;
                        // The countdown subtracts only once at least a second has passed. It
                        // subtracts the real elapsed span, which can be slightly over a second,
                        // then restarts from now and clamps at zero. Example: 0:00:10 minus 1.02 s
                        // gives 0:00:08.98, shown as 0:00:08.
                        if (periodA >= TimeSpan.FromSeconds(1))
                        {
                            tsBattleTime -= periodA;
                            if (tsBattleTime < TimeSpan.Zero)
                            {
                                tsBattleTime = TimeSpan.Zero;
                            }
                            progressTime.Text = string.Format("{0}:{1:00}:{2:00}", tsBattleTime.Hours, tsBattleTime.Minutes, tsBattleTime.Seconds);
                            lblBattleTime.Text = string.Format("{0}:{1:00}:{2:00}", tsBattleTime.Hours, tsBattleTime.Minutes, tsBattleTime.Seconds);
                            startA = endTimeA;
                        }
                    }

                    DoEvents();

                    long dlta = endTimeExpected.Ticks - DateTime.Now.Ticks;
                    if (dlta < 0) dlta = 0;
                    progressTimeout.Value = progressTimeout.Maximum - (int)(dlta / TimeSpan.TicksPerMillisecond);

                    DoEvents();
                    System.Threading.Thread.Sleep(delta);
                    DoEvents();
                    if (stopBattle)
                    {
                        return false;
                    }
                }
            }
            finally
            {
                progressTimeout.Value = progressTimeout.Maximum;
                DoEvents();
            }

            return true;
        }

        /// <summary>
        /// Checks whether the server recorded the expected number of hits. It returns false only
        /// when the boss screen is "battle" and the comma-separated hit_log has a different number
        /// of entries than hits. A null reply, a missing screen node or any other screen counts as
        /// success. Example: hits = 3 and hit_log "a,b" give 2 entries, so a failed hit is logged
        /// and false returned. An empty log splits into one entry, so it matches hits = 1.
        /// </summary>
        private bool CheckHit(int hits)
        {
            string response = Post(string.Format("http://{0}/prison/universal.php?getBoss", ip), string.Format("method=getBoss&key={0}&user={1}", auth_key, id));
            if (response == null)
                return true;

            XmlDocument doc = new XmlDocument();
            // This reply is read as XML directly, unlike the JSON replies elsewhere; LoadXml
            // throws on text that is not XML.
            doc.LoadXml(response);

            XmlNode screenNode = doc.SelectSingleNode("data/screen");
            if (screenNode == null)
                return true;

            if (screenNode != null && screenNode.InnerText == "battle")
            {
                XmlNode bossNode = doc.SelectSingleNode("data/boss");

                XmlNode idNode = bossNode.SelectSingleNode("id");
                string bossId = idNode.InnerText;

                XmlNode typeNode = bossNode.SelectSingleNode("type");
                string type = typeNode.InnerText;

                string hit_log = XmlUtil.GetString(bossNode, "hit_log", "");
                string str_hit_log = hit_log;
                string[] logs = str_hit_log.Split(',');

                if (logs.Length != hits)
                {
                    AddLog("удар не прошел");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sends a list of spells in order. Only boss ids 2, 3 and 4 of type "boss" are treated as
        /// a combo. For those, each hit is re-sent until the server's hit log confirms it, and the
        /// server result is then checked for failure or victory. For anything else each hit is sent
        /// once with no result checks. Whenever a spell other than the three consumables replaces
        /// an earlier one, the earlier one is bought back. The method finishes with a full refresh.
        /// </summary>
        void MakeCombo(List<string> spellList)
        {
            try
            {
                RestoreFriendsList();
                bMakeCombo = true;

                bool bComboHit = true;
                if (currentType != "boss" || (currentBoss != "2" && currentBoss != "3" && currentBoss != "4"))
                {
                    bComboHit = false;
                }

                if (bComboHit)
                {
                    AddLog("Начали выполнение комбо", Color.Purple);
                }
                else
                {
                    AddLog("Начали выполнение последовательности ударов", Color.Purple);
                }

                currentSpell = "";
                for (int i = 0; i < spellList.Count; i++)
                {
                    string spell = spellList[i];
                    // Consumables do not take part in the buy-back chain. Example: [глаз, яд, ухо]
                    // sets currentSpell to глаз, skips яд, then buys глаз and sets ухо; the last
                    // non-consumable spell is not bought back here.
                    if (spell != "яд" && spell != "финка" && spell != "самопал")
                    {
                        if (currentSpell != "")
                        {
                            BuySpell(currentSpell);
                        }
                        currentSpell = spell;
                    }

                    XmlDocument doc = null;

                    // doc receives the server's reply to the hit and is examined below for the
                    // combo case.
                    bool ret = HitBoss(currentBoss, spell, 1, ref doc);

                    // The else pairs with if (bComboHit), because the while loop is that if's
                    // whole body. For a plain sequence, continue skips every check below. For a
                    // combo, the hit is re-sent every 300 ms for as long as CheckHit reports that
                    // the log lacks i + 1 entries; this loop does not look at stopBattle.
                    if (bComboHit)
                        while (!ret)
                        {
                            System.Threading.Thread.Sleep(300);
                            if (!CheckHit(i + 1))
                            {
                                ret = HitBoss(currentBoss, spell, 1, ref doc);
                                System.Threading.Thread.Sleep(300);
                            }
                            else
                                ret = true;
                        }
                    else
                        continue;

                    // A missing hits_log node and an empty one both end the method early, which
                    // skips the final refresh; the finally block still clears bMakeCombo.
                    if (doc != null)
                    {
                        XmlNode logNode = doc.SelectSingleNode("result/spell_combo/hits_log");
                        if (logNode == null)
                        {
                            AddLog(string.Format("не удалось выполнить удар - {0} - {1}, возможно, кончилось оружие или рубли", i + 1, spell), Color.Purple);
                            DoEvents();
                            return;
                        }
                        else if (logNode.InnerText.Trim().Length == 0)
                        {
                            AddLog(string.Format("неправильный удар - {0} - {1}", i + 1, spell), Color.Purple);
                            AddLog("---------------------------------");
                            DoEvents();
                            return;
                        }

                        // Any reward node means the boss is beaten, so the remaining spells are
                        // not sent.
                        if (doc.SelectNodes("result/spell_combo/rewards/reward").Count > 0)
                        {
                            // выиграл босса
                            break;
                        }

                        DoEvents();
                        System.Threading.Thread.Sleep(100);
                    }
                }

                if (bComboHit)
                {
                    AddLog("---------------------------------");
                    AddLog("Комбо выполнено!", Color.Purple);
                }
                DoEvents();

                // Reached after the whole list or the victory break; the refresh also picks up the
                // spell and boss state changed by the hits.
                btRefresh_Click(this, EventArgs.Empty);
            }
            finally
            {
                bMakeCombo = false;
            }
        }

        /// <summary>
        /// Runs the automatic battle loop on the UI thread. It first applies an optional delay
        /// taken from dtPeriod. Each pass then either recolours the boss list when GetBoss returns
        /// true, or tries to start the next queued boss and strike it with a combo or an auto hit.
        /// After that it updates the tray tooltip and waits one refresh period. The loop ends only
        /// on stopBattle or when nothing can be started and the always-check option is off. Errors
        /// inside a pass are logged and the loop goes on.
        /// </summary>
        private void btStartF_Click(object sender, EventArgs e)
        {
            stopBattle = false;
            btStartF.Enabled = false;
            btClearFList.Enabled = false;
            btStop.Enabled = true;

            try
            {

                // A picker value of midnight means no delay, and Wait resets the picker to
                // midnight once it finishes.
                int ms = (int)(dtPeriod.Value.TimeOfDay.Ticks / TimeSpan.TicksPerMillisecond);

                if (ms != 0)
                {
                    // False means Stop was pressed during the delay; returning here still runs the
                    // finally block that re-enables the buttons.
                    if (!Wait(dtPeriod.Value.TimeOfDay, 1, this.progressTimeout))
                    {
                        progressTimeout.Text = "";
                        lblBattleBoss.Text = "";
                        return;
                    }
                    progressTimeout.Text = "";
                    lblBattleBoss.Text = "";
                }

                progressTimeout.Maximum = 10000;

                bool bFirst = true;
                while (true)
                {
                    try
                    {
                        DoEvents();
                        if (stopBattle)
                            break;

                        DoEvents();

                        if (GetBoss())
                        {
                            foreach (ListViewItem item in listView1.Items)
                                ColorBossItem(item);
                        }
                        else
                        {
                            // From the first successful start onward, each start attempt is
                            // preceded by a 3 s pause. If Stop ends that pause, continue goes back
                            // to the top of the loop, where the stopBattle check breaks out.
                            if (!bFirst)
                            {
                                DoEvents();
                                if (!Wait(3))
                                    continue;

                            }

                            // The checkbox is overridden during raid time when the first queued
                            // entry is not of type "boss" or its BossInfo type is "recidivist".
                            // With an empty queue the checkbox value is used as it stands.
                            bool refreshBeforeStart = chkRefreshBeforeStartBoss.Checked;
                            if (listBox1.Items.Count != 0)
                            {
                                if(refreshBeforeStart)
                                {
                                    BossQueue b = listBox1.Items[0] as BossQueue;
                                    if (b.type != "boss" && this.IsRaidTime)
                                    {
                                        refreshBeforeStart = false;
                                    }
                                    else
                                    if (BossInfoList.ContainsKey(b.id))
                                    {
                                        BossInfo bi = BossInfoList[b.id];
                                        if (bi.type == "recidivist" && this.IsRaidTime)
                                        {
                                            refreshBeforeStart = false;
                                        }
                                    }
                                }
                            }
                            if (refreshBeforeStart)
                            {
                                // The handler of the refresh-first-cracked button is called
                                // directly, and isComboLoad is set afterwards.
                                btnResreshFirstCracked_Click(this, EventArgs.Empty);
                                isComboLoad = true;
                            }

                            string cracked = null;
                            List<string> combo;

                            // A failed start either waits twice the refresh period and tries again
                            // when always-check is on, or logs that nobody is there and ends the
                            // loop.
                            if (!StartBoss(ref cracked, out combo))
                            {
                                if (chkCheckBattleAlways.Checked)
                                {
                                    DoEvents();
                                    int periodSec = (int)nBattleRefreshPeriod.Value;
                                    Wait(periodSec * 2);
                                    continue;
                                }

                                AddLog("Никого нет");
                                break;
                            }

                            // Hits are sent only when cracked is "0". Any other value loops
                            // straight back; while bFirst is still true there is no pause before
                            // the next start attempt.
                            if (cracked == "0")
                            {
                                if (combo != null && combo.Count > 0)
                                {
                                    MakeCombo(combo);
                                }
                                else
                                    if (chkAutoHit.Checked)
                                    {
                                        // Auto hit needs a selected spell; with nothing selected
                                        // no hit is sent, but the loop carries on normally.
                                        string selectedSpell = cbAutoHit.SelectedItem as string;
                                        if (selectedSpell != null)
                                        {
                                            RestoreFriendsList();
                                            HitBoss(currentBoss, selectedSpell);
                                        }
                                    }

                                DoEvents();
                                System.Threading.Thread.Sleep(100);
                                // Reads the boss state again so the tooltip and labels below
                                // reflect the hits just sent.
                                GetBoss();

                                bFirst = false;
                            }
                            else
                                continue;
                        }

                        string title = "BM :{3}\nБосс {0}\n{1}\n{2}";
                        string txt = string.Format(title, progressTimeout.Text, progressXP.Text, progressTime.Text, userInfo.VKName);

                        // NotifyIcon.Text throws when given text over its length limit, so the
                        // tooltip is cut to 63 characters.
                        if (txt.Length > 63)
                            txt = txt.Substring(0, 63);

                        this.notifyIconBM.Text = txt;

                        DoEvents();
                        int periodSec2 = (int)nBattleRefreshPeriod.Value;
                        Wait(periodSec2);

                    }
                    catch (Exception ex)
                    {
                        // The full exception text is logged and one refresh period is waited
                        // before the next pass.
                        AddLog(string.Format("ошибка получения данных с сервера тюряги: {0} {1}", ex.ToString(), ex.Message));
                        DoEvents();
                        int periodSec = (int)nBattleRefreshPeriod.Value;
                        Wait(periodSec);
                    }
                }
            }
            finally
            {
                // The finally block runs on every exit, whether by stop, the "nobody" break or the
                // early return after the delay, and resets the tooltip and button states.
                this.notifyIconBM.Text = "Boss manager : " + userInfo.VKName;

                btStartF.Enabled = true;
                btClearFList.Enabled = true;
                btStop.Enabled = false;
            }
        }

        /// <summary>
        /// Only sets the flag. The running loop reacts at its next check inside Wait or at the top
        /// of a pass, not during a Post or a combo retry.
        /// </summary>
        private void btStop_Click(object sender, EventArgs e)
        {
            stopBattle = true;
        }

        /// <summary>
        /// Manual hit with a named spell; currentSpell records which spell was used last.
        /// </summary>
        private void btnHitSpell1_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            currentSpell = "глаз";
            HitBoss(currentBoss, currentSpell);
        }

        /// <summary>
        /// Buys four spells back in a fixed order, logs the restore and clears currentSpell.
        /// </summary>
        private void btnBuySpell1_Click(object sender, EventArgs e)
        {
            BuySpell("пах");
            BuySpell("глаз");
            BuySpell("солнышко");
            BuySpell("ухо");

            AddLog("удар восстановлен");
            currentSpell = "";
        }

        private void btnHitSpell2_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            currentSpell = "ухо";
            HitBoss(currentBoss, currentSpell);
        }

        private void btnHitSpell3_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            currentSpell = "солнышко";
            HitBoss(currentBoss, currentSpell);
        }

        private void btnHitSpell7_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            currentSpell = "пах";
            HitBoss(currentBoss, currentSpell);
        }
        private void btnHitSpell4_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            // The remaining stock is computed locally as the cached count minus the hits sent.
            // When it is not negative, the assignment stores it and the same expression puts it on
            // the button. When it is negative, a full refresh fetches the real count. Example:
            // stored "12" minus 1 gives "финка:11"; stored "0" minus 1 triggers a refresh.
            int count = Convert.ToInt32(userInfo.collectedSpellsList["4"]) - 1;
            HitBoss(currentBoss, "финка");

            if (count >= 0)
                btnHitSpell4.Text = "финка:" + (userInfo.collectedSpellsList["4"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Same pattern for ten hits at once. Example: stored "7" minus 10 is -3, so the button is
        /// not changed and a refresh runs.
        /// </summary>
        private void btnHitSpell4x10_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["4"]) - 10;
            HitBoss(currentBoss, "финка", 10);

            if (count >= 0)
                btnHitSpell4.Text = "финка:" + (userInfo.collectedSpellsList["4"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }
        private void btnHitSpell4x5_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["4"]) - 5;
            HitBoss(currentBoss, "финка", 5);

            if (count >= 0)
                btnHitSpell4.Text = "финка:" + (userInfo.collectedSpellsList["4"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }
        private void btnHitSpell4x100_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["4"]) - 100;
            HitBoss(currentBoss, "финка", 100);

            if (count >= 0)
                btnHitSpell4.Text = "финка:" + (userInfo.collectedSpellsList["4"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }
        private void btnHitSpell4x500_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["4"]) - 500;
            HitBoss(currentBoss, "финка", 500);

            if (count >= 0)
                btnHitSpell4.Text = "финка:" + (userInfo.collectedSpellsList["4"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell4x1000_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["4"]) - 1000;
            HitBoss(currentBoss, "финка", 1000);

            if (count >= 0)
                btnHitSpell4.Text = "финка:" + (userInfo.collectedSpellsList["4"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Spell key "5" holds the самопал stock and uses the same local decrement or refresh rule
        /// as финка.
        /// </summary>
        private void btnHitSpell5_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["5"]) - 1;
            HitBoss(currentBoss, "самопал");

            if (count >= 0)
                btnHitSpell5.Text = "самопал:" + (userInfo.collectedSpellsList["5"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// As above for five hits; the whole batch is subtracted before the outcome is known.
        /// </summary>
        private void btnHitSpell5x5_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["5"]) - 5;
            HitBoss(currentBoss, "самопал", 5);

            if (count >= 0)
                btnHitSpell5.Text = "самопал:" + (userInfo.collectedSpellsList["5"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell5x10_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["5"]) - 10;
            HitBoss(currentBoss, "самопал", 10);

            if (count >= 0)
                btnHitSpell5.Text = "самопал:" + (userInfo.collectedSpellsList["5"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell5x100_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["5"]) - 100;
            HitBoss(currentBoss, "самопал", 100);

            if (count >= 0)
                btnHitSpell5.Text = "самопал:" + (userInfo.collectedSpellsList["5"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell5x500_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["5"]) - 500;
            HitBoss(currentBoss, "самопал", 500);

            if (count >= 0)
                btnHitSpell5.Text = "самопал:" + (userInfo.collectedSpellsList["5"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell5x1000_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["5"]) - 1000;
            HitBoss(currentBoss, "самопал", 1000);

            if (count >= 0)
                btnHitSpell5.Text = "самопал:" + (userInfo.collectedSpellsList["5"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }


        /// <summary>
        /// Spell key "6" holds the яд stock with the same local decrement or refresh rule.
        /// </summary>
        private void btnHitSpell6_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["6"]) - 1;
            HitBoss(currentBoss, "яд");

            if (count >= 0)
                btnHitSpell6.Text = "яд:" + (userInfo.collectedSpellsList["6"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// The batch handlers for яд differ only in how many hits are sent and subtracted.
        /// </summary>
        private void btnHitSpell6x5_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["6"]) - 5;
            HitBoss(currentBoss, "яд", 5);

            if (count >= 0)
                btnHitSpell6.Text = "яд:" + (userInfo.collectedSpellsList["6"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell6x10_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["6"]) - 10;
            HitBoss(currentBoss, "яд", 10);

            if (count >= 0)
                btnHitSpell6.Text = "яд:" + (userInfo.collectedSpellsList["6"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell6x100_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["6"]) - 100;
            HitBoss(currentBoss, "яд", 100);

            if (count >= 0)
                btnHitSpell6.Text = "яд:" + (userInfo.collectedSpellsList["6"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell6x500_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["6"]) - 500;
            HitBoss(currentBoss, "яд", 500);

            if (count >= 0)
                btnHitSpell6.Text = "яд:" + (userInfo.collectedSpellsList["6"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void btnHitSpell6x1000_Click(object sender, EventArgs e)
        {
            RestoreFriendsList();
            int count = Convert.ToInt32(userInfo.collectedSpellsList["6"]) - 1000;
            HitBoss(currentBoss, "яд", 1000);

            if (count >= 0)
                btnHitSpell6.Text = "яд:" + (userInfo.collectedSpellsList["6"] = count.ToString());
            else
                btRefresh_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Bumps the dropped-key count for the listView1 row whose BossInfo id equals the given id.
        /// Only rows that have a ListPlayerWin entry are updated, and the new value is written back
        /// as a string and shown in column 3. The key id is passed in as the boss id.
        /// </summary>
        void AddKey(string id)
        {
            foreach(ListViewItem listViewItem in listView1.Items)
            {
                BossInfo bi = listViewItem.Tag as BossInfo;
                if (bi.id != id) continue;

                if(userInfo.ListPlayerWin.ContainsKey(bi.id))
                {
                    UserInfo.PlayerWin playerWin = userInfo.ListPlayerWin[bi.id];
                    int keys = Convert.ToInt32(playerWin.droppedKeys) + 1;
                    playerWin.droppedKeys = keys.ToString();
                    listViewItem.SubItems[3].Text = playerWin.droppedKeys;
                }
            }
        }

        /// <summary>
        /// Buys the number of keys set in nKeyCount. Combo indices 0 to 5 map to key ids 1, 2, 3,
        /// 6, 7 and 8 through buyKey. Index 6 buys chest-race key "7" through its own endpoint. Any
        /// other index leaves key_id null, and nothing is bought.
        /// </summary>
        private void btnBuyKey_Click(object sender, EventArgs e)
        {
            string key_id=null;

            int cnt = (int)this.nKeyCount.Value;

            if (cbBossKey.SelectedIndex == 0)
                key_id = "1";
            else
            if (cbBossKey.SelectedIndex == 1)
                key_id = "2";
            else
            if (cbBossKey.SelectedIndex == 2)
                key_id = "3";
            else
            if (cbBossKey.SelectedIndex == 3)
                key_id = "6";
            else
            if(cbBossKey.SelectedIndex == 4)
                key_id = "7";
            else
            if(cbBossKey.SelectedIndex == 5)
                key_id = "8";
            else
            if (cbBossKey.SelectedIndex == 6)
            {
                // Without a chest-race entry for key "7" there is no cap to check against, so
                // nothing is bought.
                if (!chestRaceInfo.keys.ContainsKey("7"))
                    return;

                for(int iKey = 0; iKey < cnt; iKey++)
                {

                    ChestRaceInfo.Keys keys = chestRaceInfo.keys["7"];
                    // Each pass stops the purchase once the stored key count reaches the cap from
                    // chestRaceInfo, logging the cap.
                    if(userInfo.chestKeys["7"]>=keys.cap)
                    {
                        ThreadAddLog(this.Handle, string.Format("Уже есть лимит на ключи:{0}", keys.cap), Color.DarkSeaGreen);
                        return;
                    }

                    // One key is requested per call, so cnt keys take cnt requests with a 100 ms
                    // pause between them.
                    string response = Post(string.Format("http://{0}/prison/universal.php?chestRace.buyKey", ip),
                                                        string.Format("method=chestRace.buyKey&keyId=7&amount=1&key={0}&user={1}", auth_key, id));

                    if(!string.IsNullOrEmpty(response))
                    {
                        XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
                        string code = XmlUtil.GetString(doc, "root/code");
                        string msg = XmlUtil.GetString(doc, "root/msg");

                        // Only the server's message is logged; the code value is read but does not
                        // affect the loop.
                        ThreadAddLog(this.Handle, string.Format("Гастролер, покупка ключа:{0}", msg), Color.DarkSeaGreen);
                    }

                    DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                
                return;
            }

            if (key_id != null)
            {
                
                string key_content = cbBossKey.SelectedItem as string;

                int ncounter = 0;

                // Each request buys one key. Code "0" counts a success and updates the dropped-key
                // column through AddKey; any other code logs the server message. An empty reply or
                // a missing response node is skipped without a log entry.
                for(int i=0;i<cnt;i++)
                {
                    string response = Post(string.Format("http://{0}/prison/universal.php?buyKey", ip),
                                            string.Format("method=buyKey&key_id={0}&key={1}&user={2}", key_id,auth_key, id));

                    if (!string.IsNullOrEmpty(response))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(response);
                        XmlNode responseNode = doc.SelectSingleNode("result/response");
                        if (responseNode != null)
                        {
                            string code = responseNode.SelectSingleNode("code").InnerText;
                            string msg = responseNode.SelectSingleNode("msg").InnerText;

                            if (code == "0")
                            {
                                AddKey(key_id);

                                ncounter++;
                            }
                            else
                            {
                                AddLog(string.Format("Покупка ключа {0}:{1}", key_content, msg));
                            }
                        }
                    }
                }

                // The summary reports only successful purchases. Example: cnt = 3 with one
                // rejected request logs 2.
                AddLog(string.Format("Покупка ключа {0} - {1} шт.", key_content, ncounter));
            }
        }

    }
}
