/*
 * Polls the game server for the current battle screen, redraws boss health, battle time and the
 * friends' damage ranking, and starts new fights from the attack queue held in listBox1. GetBoss
 * parses the getBoss reply: on a "battle" screen it refreshes the progress bars, recolors the
 * ranking against the previous rows and runs the optional guild steps; on a "boss" screen with a
 * battle result it folds the finished fight into running totals and logs it. StartBoss takes the
 * head of listBox1 as a BossQueue, posts startBattle, and puts the entry back according to its
 * repeat flags. The fields currentBoss, currentType, fullDamage, fullMyDamage and currentMyDamage
 * carry state between these calls, and the double-click handlers and btnAddToQueue append to the
 * same queue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

using System.Security.Cryptography;
using System.Runtime.Serialization.Json;

using VKAPI;
using System.Drawing;
using configClass;

namespace BossManager
{
    public partial class MainForm : Form
    {
        #region BattleBossRate

        /// <summary>
        /// Returns true when the reply is null, has no data/screen node, or shows an active battle.
        /// It returns false for a "boss" screen or any other screen value, after the optional
        /// guild-mission preparation at the end.
        /// </summary>
        private bool GetBoss()
        {
            // Captured before the request, so damage is registered under the moment the poll
            // started rather than when the reply was parsed.
            DateTime currentTime = DateTime.Now;
            // Reset on every poll; it is set back to true only when the active battle's type is
            // "node".
            startDungeonNode = false;
            string url = string.Format("http://{0}/prison/universal.php?getBoss", ip);
            string parz = string.Format("method=getBoss&key={0}&user={1}", auth_key, id);
            string retXmlstring = Post(url, parz);
            if (retXmlstring == null)
                return true;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(retXmlstring);
            XmlNode screenState = doc.SelectSingleNode("data/screen");
            if (screenState == null)
                return true;
            // Guild data is checked and saved on every parsed reply, before any screen branch
            // runs.
            GuildCheck(doc);
            SaveGuildCheck();

            #region Damage
            if (chkShowDamage.Checked)
            {
                DamageController.Register(currentTime, doc);
                DamageController.SaveDamageInfo();
            }
            #endregion Damage
            #region текущее состояние
            if (screenState != null && screenState.InnerText == "battle")
            {
                XmlNode bossNode = doc.SelectSingleNode("data/boss");
                string bossID = bossNode.SelectSingleNode("id").InnerText;
                string type = bossNode.SelectSingleNode("type").InnerText;

                // Records what is being fought; the result branch clears both fields once the
                // battle status appears.
                currentBoss = bossID;
                currentType = type;


                if (type == "boss")
                {
                    progressTimeout.Text = BossInfoList[bossID].name;
                    lblBattleBoss.Text = BossInfoList[bossID].name;
                    startDungeonNode = false;
                }
                else if(type == "node")
                {
                    DungeonNode dn = DungeonNodeList[bossID];
                    startDungeonNode = true;
                    progressTimeout.Text = dn.name;
                    lblBattleBoss.Text = dn.name;
                }
                else
                {
                    startDungeonNode = false;
                    progressTimeout.Text = "";
                    lblBattleBoss.Text = "";                    
                }
                    
                // Convert.ToInt32 throws on missing or non-numeric text, so these three nodes must
                // be present in a battle reply.
                int h_full = Convert.ToInt32(bossNode.SelectSingleNode("h_full").InnerText);
                int h_now = Convert.ToInt32(bossNode.SelectSingleNode("h_now").InnerText);
                int battle_time = Convert.ToInt32(bossNode.SelectSingleNode("battle_time").InnerText);

                // A ProgressBar throws when Value falls outside Minimum..Maximum, so the range is
                // set before Value.
                progressXP.Maximum = h_full;
                progressXP.Minimum = 0;
                progressXP.Value = h_now;
                // The "#,#" format prints nothing for zero and groups thousands otherwise; with a
                // comma separator, 1234567 shows as "1,234,567".
                progressXP.Text = string.Format("{0:#,#} / {1:#,#}", h_now, h_full);

                lblBattleXP.Text = string.Format("{0:#,#} / {1:#,#}", h_now, h_full);

                // fullDamage holds only finished battles, so the health already removed is added
                // for display. Example: fullDamage 5,000, h_full 10,000, h_now 7,000 gives 8,000.
                lblFullDamage.Text = (fullDamage + (h_full - h_now)).ToString("#,#");

                progressTime.Maximum = 36180; // 10 часов и 3 минуты
                progressTime.Minimum = 0;
                // Clamping keeps Value inside the bar's range when the battle runs past Maximum.
                if (battle_time > progressTime.Maximum)
                {
                    progressTime.Value = progressTime.Maximum;
                }
                else
                {
                    progressTime.Value = battle_time;
                }

                // battle_time is in seconds and a TimeSpan tick is 100 ns, hence ×10,000,000.
                // Example: 3725 shows as 1:02:05; only the Hours component is printed.
                tsBattleTime = new TimeSpan(battle_time * 10000000L);
                progressTime.Text = string.Format("{0}:{1:00}:{2:00}", tsBattleTime.Hours, tsBattleTime.Minutes, tsBattleTime.Seconds);
                lblBattleTime.Text = string.Format("{0}:{1:00}:{2:00}", tsBattleTime.Hours, tsBattleTime.Minutes, tsBattleTime.Seconds);                

                // Snapshot of the rows shown before this poll, keyed by uid, with each row's
                // former index stored in i; the new rows are colored by comparing against it.
                Dictionary<string, BattleListInfo> oldBL = new Dictionary<string, BattleListInfo>();

                for (int i = 0; i < lstRating.Items.Count; i++)
                {
                    BattleListInfo dinfo = lstRating.Items[i].Tag as BattleListInfo;
                    string key = dinfo.uid;
                    dinfo.i = i;
                    // Dictionary.Add needs the uids in the old rows to be unique.
                    if(key != null)
                        oldBL.Add(key, dinfo);
                }

                // The list is emptied first, so it stays empty when the reply has no
                // friends_rating node.
                lstRating.Items.Clear();
                XmlNode ratingNode = doc.SelectSingleNode("data/latest_events/friends_rating");
                if (ratingNode != null)
                {   
                    XmlNodeList frNodeList = ratingNode.SelectNodes("friend");
                    List<BattleListInfo> bld = new List<BattleListInfo>();

                    List<String> listUserID = new List<string>();

                    foreach (XmlNode node in frNodeList)
                    {
                        // Friends without a uid are skipped, which keeps bld and listUserID in the
                        // same order and length.
                        if (node.SelectSingleNode("uid") != null)
                        {
                            BattleListInfo dinfo = new BattleListInfo();
                            dinfo.uid = node.SelectSingleNode("uid").InnerText;
                            dinfo.damage = XmlUtil.GetInt(node,"damage");
                            bld.Add(dinfo);
                            listUserID.Add(dinfo.uid);
                        }
                    }

                    // Results are paired with bld by position, which relies on getUsers returning
                    // one UserInfo per requested id in request order.
                    VKAPI.UserInfo[] uinfos = VKAPI.getUsers(listUserID);
                    for (int i = 0; i < uinfos.Length; i++)
                    {
                        BattleListInfo dinfo = bld[i];
                        dinfo.ui = uinfos[i];

                        string textName = dinfo.ui.FullName;
                        // A leading "* " marks players who are members of the player's guild.
                        if (userInfo.playerGuild != null && userInfo.playerGuild.members.ContainsKey(dinfo.uid))
                        {
                            textName = "* " + textName;
                        }
                        ListViewItem lst = new ListViewItem(new string[] { textName, dinfo.damage.ToString("#,#") });
                        lst.Tag = dinfo;
                        // The own row is dark blue. For others, a larger former index means the
                        // row moved up (green), a smaller one means it moved down (violet), and
                        // the same index with more damage is sea green. Rows absent from the
                        // previous list are dark green. Example: old index 3, new index 1 gives
                        // green.
                        if(bld[i].uid == id)
                        {
                            lst.ForeColor = Color.DarkBlue;
                        }
                        else if (oldBL.ContainsKey(dinfo.uid))
                        {
                            if (oldBL[dinfo.uid].i < i)
                            {
                                lst.ForeColor = Color.Violet;
                            }
                            else if (oldBL[dinfo.uid].i > i)
                            {
                                lst.ForeColor = Color.Green;
                            }
                            else if (oldBL[dinfo.uid].damage < dinfo.damage)
                            {
                                lst.ForeColor = Color.SeaGreen;
                            }
                            
                        }

                        else
                        {
                            lst.ForeColor = Color.DarkGreen;
                        }
                        

                        // Overrides the color with white on green for anyone other than the player
                        // who is not in listFriendsAll; this check is skipped while listFriendsAll
                        // is null.
                        if (dinfo.ui.uid != id && listFriendsAll != null && !listFriendsAll.ContainsKey(dinfo.ui.uid))
                        {
                            lst.ForeColor = Color.White;
                            lst.BackColor = Color.Green;
                        }

                        lstRating.Items.Add(lst);
                    }
                }
                //Урон
                int my_damage = 0;
                // Total own damage is the sum of every spell node under data/my_damage.
                XmlNodeList my_damageSpellList = doc.SelectNodes("data/my_damage/spell");

                if (my_damageSpellList != null)
                {
                    foreach (XmlNode spellNode in my_damageSpellList)
                    {
                        string value = spellNode.InnerText;

                        try
                        {
                            // A value that fails conversion is swallowed by the empty catch and
                            // adds nothing to the total.
                            my_damage += Convert.ToInt32(value);
                        }
                        catch { }
                    }
                }

                lblMyDamage.Text = my_damage.ToString("#,#");
                lblMyFullDamage.Text = (my_damage + fullMyDamage).ToString("#,#");
                // Kept so the result branch can add the last seen total to fullMyDamage once the
                // fight ends.
                currentMyDamage = my_damage;

                // During guild-mission preparation, a false result skips the later guild steps;
                // the method still reports true either way.
                if (PrepareGuildMissionInLoop && !PrepareBossQueueForGuildMission(h_now))
                {
                    return true;
                }

                if (DoGuildMissionInLoop)
                {
                    AddBossInQueueForGuildMission(h_now);
                }

                if (DoGuildMission)
                {
                    ProcessGuildMission();
                }

                if (chkCheckGuildWall.Checked)
                {
                    ProcessGuildWallCheck();
                }
                return true;
            }
            #endregion Текущее состояние
            #region завершен
            else if (screenState != null && screenState.InnerText == "boss")
            {
                // A finished fight shows no battle time.
                tsBattleTime = TimeSpan.Zero;
                XmlNode battleStatus = doc.SelectSingleNode("data/battle_result/status");
                // Without a battle_result/status node nothing is updated, and control falls
                // through to the final preparation step and returns false.
                if (battleStatus != null)
                {
                    currentBoss = "";
                    currentType = "";
                    // Collects one line per ranked friend; it is written out with AddFileLog after
                    // the result is logged.
                    string logFileBuilder = "";

                    XmlNode ratingNode = doc.SelectSingleNode("data/battle_result/friends_rating");
                    lstRating.Items.Clear();
                    if (ratingNode != null)
                    {
                        #region обновление таблицы рейтинга
                        XmlNodeList frNodeList = ratingNode.SelectNodes("friend");
                        List<BattleListInfo> bld = new List<BattleListInfo>();

                        List<String> listUserID = new List<string>();

                        foreach (XmlNode node in frNodeList)
                        {
                            if (node.SelectSingleNode("uid") != null)
                            {
                                BattleListInfo dinfo = new BattleListInfo();
                                dinfo.uid = node.SelectSingleNode("uid").InnerText;
                                dinfo.damage = XmlUtil.GetInt(node, "damage");
                                bld.Add(dinfo);
                                listUserID.Add(dinfo.uid);
                            }
                        }

                        VKAPI.UserInfo[] uinfos = VKAPI.getUsers(listUserID);

                        // The friendship lookup runs only when isVKLogin is set; otherwise
                        // friendsStatus stays null and the white-on-green highlight below never
                        // applies.
                        Dictionary<string, VKAPI.FriendStatus> friendsStatus = null;
                        if(isVKLogin)
                        {
                            friendsStatus = VKAPI.areFriends(listUserID);
                        }


                        for (int i = 0; i < uinfos.Length; i++)
                        {                            
                            BattleListInfo dinfo = bld[i];
                            dinfo.ui = uinfos[i];

                            string textName = dinfo.ui.FullName;
                            if (userInfo.playerGuild != null && userInfo.playerGuild.members.ContainsKey(dinfo.uid))
                            {
                                textName = "* " + textName;
                            }

                            ListViewItem lst = new ListViewItem(new string[] { textName, dinfo.damage.ToString("#,#") });
                            lst.Tag = dinfo;
                            if (bld[i].uid == id)
                            {
                                lst.ForeColor = Color.DarkBlue;
                            }
                            // Example line: uid 123 with damage 500 gives "[id123|Full Name] -
                            // 500" followed by a newline.
                            logFileBuilder += string.Format("[id{0}|{1}] - {2}\n", dinfo.uid, dinfo.ui.FullName, dinfo.damage);

                            if (dinfo.ui.uid != id && friendsStatus != null && friendsStatus.ContainsKey(dinfo.ui.uid) && friendsStatus[dinfo.ui.uid] != VKAPI.FriendStatus.Friend)
                            {
                                lst.ForeColor = Color.White;
                                lst.BackColor = Color.Green;
                            }

                            lstRating.Items.Add(lst);
                        }
                        #endregion обновление таблицы рейтинга
                    }

                    int h_full = Convert.ToInt32(doc.SelectSingleNode("data/battle_result/h_full").InnerText);
                    int h_now = Convert.ToInt32(doc.SelectSingleNode("data/battle_result/h_now").InnerText);

                    // Negative remaining health is clamped to zero, which keeps the progress bar
                    // in range. Example: h_full 10,000 and h_now −200 become 0, and fullDamage
                    // grows by 10,000.
                    if (h_now < 0)
                    {
                        h_now = 0;
                    }

                    progressXP.Maximum = h_full;
                    progressXP.Minimum = 0;
                    progressXP.Value = h_now;
                    progressXP.Text = string.Format("{0:#,#} / {1:#,#}", h_now, h_full);

                    lblBattleXP.Text = string.Format("{0:#,#} / {1:#,#}", h_now, h_full);
                    // The finished fight's damage is stored here; the battle branch only displays
                    // this sum without adding it.
                    fullDamage += (h_full - h_now);

                    // currentMyDamage comes from the last battle poll. It is moved into
                    // fullMyDamage and reset, so the next fight starts from zero; if no battle
                    // poll ran, zero is added.
                    lblMyDamage.Text = currentMyDamage.ToString("#,#");
                    fullMyDamage += currentMyDamage;
                    currentMyDamage = 0;

                    if (chkShowDamage.Checked)
                    {
                        lblMyFullDamage.Text = fullMyDamage.ToString("#,#");
                        lblFullDamage.Text = fullDamage.ToString("#,#");
                    }
                    else
                    {
                        lblMyFullDamage.Text = fullMyDamage.ToString("#,#");
                        lblFullDamage.Text = fullDamage.ToString("#,#");
                    }

                    // Missing length or finish_ts nodes default to 0, and UnixTime turns finish_ts
                    // into a DateTime.
                    int length = XmlUtil.GetInt(doc, "data/battle_result/length", 0);
                    long finish_ts = XmlUtil.GetLong(doc, "data/battle_result/finish_ts", 0);

                    DateTime finish_time = UnixTime(finish_ts);

                    TimeSpan lengthTS = new TimeSpan(0, 0, length);
                    // The boss name node must exist here, because InnerText is read directly.
                    string bossTitle = doc.SelectSingleNode("data/battle_result/name").InnerText;

                    if (battleStatus.InnerText == "win")
                    {
                        // The balloon tip is shown only while the window is not minimized; the log
                        // line is written regardless.
                        if (WindowState != FormWindowState.Minimized)
                        {
                            notifyIconBM.Tag = null;
                            notifyIconBM.ShowBalloonTip(10000, "BM: " + userInfo.VKName, String.Format("{0} - победа", bossTitle), ToolTipIcon.Info);
                        }
                        AddLog(String.Format("Босс {0} - победа", bossTitle), Color.DarkGreen);
                    }
                    else
                    {
                        AddLog(String.Format("Босс {0} - проигрыш ({1:#,#})", bossTitle, h_now), Color.DarkRed);
                    }
                    AddLog(String.Format("Бой завершен {0:HH:mm:ss}, ({1}:{2:00}:{3:00})", finish_time, lengthTS.Hours, lengthTS.Minutes, lengthTS.Seconds), Color.DarkRed);
                    AddFileLog(logFileBuilder);

                }
            }

            #endregion завершен
            // Reached for every non-battle screen, and preparation is called with zero health.
            if (PrepareGuildMissionInLoop)
            {
                PrepareBossQueueForGuildMission(0);
            }
            return (false);
        }

        /// <summary>
        /// Returns true when a queue entry was sent or waited on, and false when the queue is empty
        /// or boss entries are held back during a dungeon run. retCode changes only when a response
        /// node is parsed, and spellList stays null unless an entry is taken.
        /// </summary>
        private bool StartBoss(ref string retCode, out List<string> spellList)
        {
            spellList = null;
            if (listBox1.Items.Count != 0)
            {
                BossQueue bq = listBox1.Items[0] as BossQueue;

                // For the entry with type "boss" and id "24", AutoBuyKeyGastr runs before the
                // attack when chkAutoChestRace7Buy is checked.
                if (bq.type == "boss" && bq.id == "24" && chkAutoChestRace7Buy.Checked)
                {
                    AutoBuyKeyGastr();
                }

                // Boss entries stay in the queue untouched while the dungeon process runs; only
                // the parameters are refreshed.
                if (chkDontProcessQueueInDungeon.Checked && InDungeonProcess && bq.type == "boss")
                {
                    ThreadRefreshParam(this.Handle);
                    return false;
                }

                spellList = bq.spellList;

                string sMode = bq.SComboMode;
                // Boss entries always send "p" as the choice; other types send "n" when
                // chkNegativeMode is checked.
                string dMode = bq.type == "boss" ? "p" : chkNegativeMode.Checked ? "n" : "p";
                string url = string.Format("http://{0}/prison/universal.php?startBattle", ip);
                // Placeholders: {0} key, {1} user, {2} id, {3} mode, {4} combo mode, {5} guild
                // mode as "1" or "0", {6} type and {7} the choice from dMode.
                string parz = "method=startBattle&mode={3}&combo={4}&buff=0&boss_id={2}&key={0}&user={1}&guild_mode={5}&choice={7}&type={6}";
                
                string ret = Post(url, string.Format(parz, auth_key, id, bq.id,
                    bq.mode, sMode, bq.guild_mode ? "1" : "0", bq.type, dMode));
                // The current target is recorded even when the request then fails or returns
                // nothing.
                currentBoss = bq.id;
                currentType = bq.type;
                DoEvents();
                // An empty reply leaves the entry at the head of the queue, so the next call sends
                // it again.
                if (!string.IsNullOrEmpty(ret))
                {
                    XmlDocument mb = new XmlDocument();
                    mb.LoadXml(ret);

                    XmlNode response = mb.SelectSingleNode("result/response");
                    if (response != null)
                    {
                        // Any parsed response removes the entry and saves the queue; the repeat
                        // flags below may put it back at the head.
                        listBox1.Items.RemoveAt(0);
                        btSave_Click(this, EventArgs.Empty);
                        string code = response.SelectSingleNode("code").InnerText;
                        string msg = response.SelectSingleNode("msg").InnerText;

                        AddLog(bq.name + ": " + bq.mode + ": " + msg, Color.Green);
                        retCode = code;

                        // Code "0" counts as a successful start: the attack is counted, parameters
                        // are refreshed, and repeat1 entries are put back to run again.
                        if (code == "0")
                        {                            
                            BossAttackCount(bq.id);                            
                            ThreadRefreshParam(this.Handle);
                            if (bq.repeat1)
                            {
                                listBox1.Items.Insert(0, bq);
                            }
                        }
                        else if (bq.repeat2)
                        {
                            listBox1.Items.Insert(0, bq);
                            TimeSpan wts = new TimeSpan(0, 0, 30);
                            if (!Wait(wts, 1, progressTimeout))
                            {
                                progressTimeout.Text = "";
                                lblBattleBoss.Text = "";
                                return true;
                            }
                            progressTimeout.Text = "";
                            lblBattleBoss.Text = "";
                        }
                        else if (bq.repeat3)
                        {
                            // repeat3 puts the entry back, then moves the first entry that has
                            // neither repeat2 nor repeat3 to the front. Example: [A(r3), B(r2), C]
                            // becomes [C, A, B]. It waits 30 seconds only when no such entry
                            // exists.
                            listBox1.Items.Insert(0, bq);
                            bool flagOut = false;
                            for (int i = 0; i < listBox1.Items.Count; i++)
                            {
                                BossQueue nbq = listBox1.Items[i] as BossQueue;
                                if (!nbq.repeat3 && !nbq.repeat2)
                                {
                                    listBox1.Items.Remove(nbq);
                                    listBox1.Items.Insert(0, nbq);
                                    flagOut = true;
                                    break;
                                }
                            }
                            if (!flagOut)
                            {
                                TimeSpan wts = new TimeSpan(0, 0, 30);
                                if (!Wait(wts, 1, progressTimeout))
                                {
                                    progressTimeout.Text = "";
                                    lblBattleBoss.Text = "";
                                    return true;
                                }
                                progressTimeout.Text = "";
                                lblBattleBoss.Text = "";
                            }
                        }
                    }
                }

                DoEvents();
                return true;
            }
            // An empty queue ends node mode and only refreshes parameters.
            startDungeonNode = false;
            ThreadRefreshParam(this.Handle);

            return false;
        }
        #endregion BattleBossRate
        /// <summary>
        /// Opens user info for the focused rating row; the finally block restores the cursor even
        /// if ShowUserInfo throws.
        /// </summary>
        private void lstRating_DoubleClick(object sender, EventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ListViewItem itemUserInfo = lstRating.FocusedItem;
                if (itemUserInfo != null)
                {

                    BattleListInfo info = itemUserInfo.Tag as BattleListInfo;
                    string uid = info.uid;

                    ShowUserInfo(uid);
                }
            }
                                              
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        private void btnAddToQueue_Click(object sender, EventArgs e)
        {
            // Combo box index 0 maps to id "2", index 1 to "3", and any other index to "4".
            string bossID = cbComboBoss.SelectedIndex == 0 ? "2" : (cbComboBoss.SelectedIndex == 1 ? "3" : "4");
            string bossName = BossInfoList[bossID].name;
            // Index 0 maps to 0, index 1 to 1, and anything else, including −1 for no selection,
            // to 2 before the cast.
            BattleMode mode = (BattleMode)(cbComboBossMode.SelectedIndex == 0 ? 0 : (cbComboBossMode.SelectedIndex == 1 ? 1 : 2));

            BossQueue bq = new BossQueue(bossID, bossName, mode, chkComboGuildMode.Checked);

            ComboMode comboMode = ComboMode.simple;

            // This replaces the simple default set just above, using the same 0/1/other mapping.
            comboMode = (ComboMode)(cbComboComboMode.SelectedIndex == 0 ? 0 : (cbComboComboMode.SelectedIndex == 1 ? 1 : 2));            
            bq.comboMode = comboMode;
            // The spell list is replaced with the combo list's items in displayed order; an item
            // that is not a string is added as null by the as cast.
            bq.spellList.Clear();
            for(int i=0; i< lstComboList.Items.Count; i++)
            {
                string spell = lstComboList.Items[i] as string;
                bq.spellList.Add(spell);
            }
            listBox1.Items.Add(bq);
            // The queue now has at least one entry, so the clear button is enabled.
            btClearFList.Enabled = true;
            MessageBox.Show("Заданное комбо добавлено в очередь нападений.", "Boss manager", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void lstDungeonNodes_DoubleClick(object sender, EventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ListViewItem itemUserInfo = lstDungeonNodes.FocusedItem;
                if (itemUserInfo != null)
                {

                    // Dungeon rows carry a DungeonFrags tag, from which a queue entry is built.
                    DungeonFrags info = itemUserInfo.Tag as DungeonFrags;
                    listBox1.Items.Add(new BossQueue(info));
                    btClearFList.Enabled = true;
                }
            }

            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                ListViewItem itemUserInfo = listView1.FocusedItem;
                if (itemUserInfo != null)
                {

                    BossInfo info = itemUserInfo.Tag as BossInfo;

                    // Disabled bosses only beep and are not queued; the return still runs the
                    // finally block that restores the cursor.
                    if (disableBosses.Contains(info.id))
                    {
                        System.Console.Beep();
                        return;
                    }

                    listBox1.Items.Add(new BossQueue(info));
                    btClearFList.Enabled = true;
                }
            }

            finally
            {
                Cursor.Current = currentCursor;
            }
        }


        /// <summary>
        /// Rebuilds the defense spell combo box from the user's spells, keeping only ids found in
        /// DungeonDefenseSpellList. The display name comes from that list and the value from the
        /// user's list.
        /// </summary>
        protected void RefreshDefenseSpell()
        {
            cbDefenseSpells.Items.Clear();
           
            foreach (KeyValuePair<string, string> k in userInfo.defenseSpellsList)
            {
                if (DungeonDefenseSpellList.ContainsKey(k.Key))
                {
                    DefenseSpellValue dfs = new DefenseSpellValue();
                    dfs.id = k.Key;
                    dfs.val = k.Value;
                    dfs.name = DungeonDefenseSpellList[k.Key].name;
                    cbDefenseSpells.Items.Add(dfs);
                }
            }

            // The first spell is selected only when at least one was added; otherwise the box is
            // left with no selection.
            if (cbDefenseSpells.Items.Count > 0)
            {
                cbDefenseSpells.SelectedIndex = 0;
            }
        }
    }
}
