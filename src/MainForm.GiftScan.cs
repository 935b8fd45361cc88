/*
 * Runs the gift-based scan of the friend list and several other form actions: saving and loading
 * the combo check settings as XML, exporting friend models, skipping and claiming quests, buying
 * and using buffs, and syncing and reporting guild damage. btnStartScanGift_Click starts
 * ScanThreadStartGift on a new thread, and that loop calls ScanUserGift for each row of
 * lstFriends. ScanUserGift asks VKAPI for the friendship status, writes a status into the row and
 * hands users to AddBadUserGift or AddGoodUserGift. ScanUserGift removes uids from the shared
 * giftRequests set, and SaveGiftOutRequests writes whatever is left once the loop ends. Guild
 * damage is built by GetDataForUpdateDamageInfo, posted by btnSyncGuildDamage_Click, and the reply
 * is merged into guilDamageCheckList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
    public partial class MainForm : Form
    {

        #region Сохранить Загрузить

        /// <summary>
        /// Appends a checkCombo element under data holding check4..check12 as "true"/"false" text,
        /// a checkOne flag and value4..value12 from the numeric controls. The element names must
        /// match the paths LoadCheckComboSettings reads; the local names e6..e14 are offset from
        /// them and play no part in the output.
        /// </summary>
        public void SaveCheckComboSettings(XmlDocument doc, XmlElement data)
        {
            XmlElement eCheckCombo = doc.CreateElement("checkCombo");
            data.AppendChild(eCheckCombo);

            XmlElement e6 = doc.CreateElement("check4");
            e6.InnerText = chkCombo4.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e6);
            XmlElement e7 = doc.CreateElement("check5");
            e7.InnerText = chkCombo5.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e7);
            XmlElement e8 = doc.CreateElement("check6");
            e8.InnerText = chkCombo6.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e8);
            XmlElement e9 = doc.CreateElement("check7");
            e9.InnerText = chkCombo7.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e9);
            XmlElement e10 = doc.CreateElement("check8");
            e10.InnerText = chkCombo8.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e10);
            XmlElement e11 = doc.CreateElement("check9");
            e11.InnerText = chkCombo9.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e11);
            XmlElement e12 = doc.CreateElement("check10");
            e12.InnerText = chkCombo10.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e12);
            XmlElement e13 = doc.CreateElement("check11");
            e13.InnerText = chkCombo11.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e13);
            XmlElement e14 = doc.CreateElement("check12");
            e14.InnerText = chkCombo12.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e14);

            // Only radioComboCheckOne is stored; LoadCheckComboSettings restores
            // radioComboCheckAll as its inverse.
            XmlElement e15 = doc.CreateElement("checkOne");
            e15.InnerText = radioComboCheckOne.Checked ? "true" : "false";
            eCheckCombo.AppendChild(e15);

            // Each value is the text of the control's decimal Value, read back later with
            // XmlUtil.GetInt.
            XmlElement ev6 = doc.CreateElement("value4");
            ev6.InnerText = nCombo4.Value.ToString();
            eCheckCombo.AppendChild(ev6);
            XmlElement ev7 = doc.CreateElement("value5");
            ev7.InnerText = nCombo5.Value.ToString();
            eCheckCombo.AppendChild(ev7);
            XmlElement ev8 = doc.CreateElement("value6");
            ev8.InnerText = nCombo6.Value.ToString();
            eCheckCombo.AppendChild(ev8);
            XmlElement ev9 = doc.CreateElement("value7");
            ev9.InnerText = nCombo7.Value.ToString();
            eCheckCombo.AppendChild(ev9);
            XmlElement ev10 = doc.CreateElement("value8");
            ev10.InnerText = nCombo8.Value.ToString();
            eCheckCombo.AppendChild(ev10);
            XmlElement ev11 = doc.CreateElement("value9");
            ev11.InnerText = nCombo9.Value.ToString();
            eCheckCombo.AppendChild(ev11);
            XmlElement ev12 = doc.CreateElement("value10");
            ev12.InnerText = nCombo10.Value.ToString();
            eCheckCombo.AppendChild(ev12);
            XmlElement ev13 = doc.CreateElement("value11");
            ev13.InnerText = nCombo11.Value.ToString();
            eCheckCombo.AppendChild(ev13);
            XmlElement ev14 = doc.CreateElement("value12");
            ev14.InnerText = nCombo12.Value.ToString();
            eCheckCombo.AppendChild(ev14);

        }

        /// <summary>
        /// Restores the controls from the paths written by SaveCheckComboSettings, which expect
        /// checkCombo directly under the root data element. The defaults passed are false for every
        /// box, true for checkOne and 10 for every count.
        /// </summary>
        public void LoadCheckComboSettings(XmlDocument doc)
        {
            chkCombo4.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check4", false);
            chkCombo5.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check5", false);
            chkCombo6.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check6", false);
            chkCombo7.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check7", false);
            chkCombo8.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check8", false);
            chkCombo9.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check9", false);
            chkCombo10.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check10", false);
            chkCombo11.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check11", false);
            chkCombo12.Checked = XmlUtil.GetBool(doc, "data/checkCombo/check12", false);

            // checkOne is read twice so the two radio buttons are always set to opposite states;
            // with the default, the single-check option ends up selected.
            radioComboCheckOne.Checked = XmlUtil.GetBool(doc, "data/checkCombo/checkOne", true);
            radioComboCheckAll.Checked = !XmlUtil.GetBool(doc, "data/checkCombo/checkOne", true);

            // Setting a NumericUpDown Value outside its Minimum..Maximum range throws, so a stored
            // number beyond a control's limits stops the load at that line.
            nCombo4.Value = XmlUtil.GetInt(doc, "data/checkCombo/value4", 10);
            nCombo5.Value = XmlUtil.GetInt(doc, "data/checkCombo/value5", 10);
            nCombo6.Value = XmlUtil.GetInt(doc, "data/checkCombo/value6", 10);
            nCombo7.Value = XmlUtil.GetInt(doc, "data/checkCombo/value7", 10);
            nCombo8.Value = XmlUtil.GetInt(doc, "data/checkCombo/value8", 10);
            nCombo9.Value = XmlUtil.GetInt(doc, "data/checkCombo/value9", 10);
            nCombo10.Value = XmlUtil.GetInt(doc, "data/checkCombo/value10", 10);
            nCombo11.Value = XmlUtil.GetInt(doc, "data/checkCombo/value11", 10);
            nCombo12.Value = XmlUtil.GetInt(doc, "data/checkCombo/value12", 10);
        }

        #endregion

        #region Просмотр списка друзей

        /// <summary>
        /// Classifies one friend-list row. Listed scammers are painted red and the method returns.
        /// Otherwise it gets the friendship status, writes a status text into subitem 4, may queue
        /// the user as bad or good depending on status and checkboxes, moves pending requesters
        /// into the selected list, and tries to accept stored gifts.
        /// </summary>
        public void ScanUserGift(VKAPI.UserInfo ui, ListViewItem lv, bool bReloadModel)
        {
            // Resets the text colour that an earlier pass may have set to white for a scammer row.
            lv.ForeColor = SystemColors.ControlText;

            // With chkPCourt on, the court list is reloaded for every row. A uid found there is
            // marked bad and painted red, and no friendship check follows.
            if (chkPCourt.Checked)
            {
                LoadFromCourt();

                if (fromCourtList.Contains(ui.uid))
                {
                    AddBadUser(ui, lv);
                    lv.SubItems[4].Text = "кидала";
                    lv.BackColor = Color.Red;
                    lv.ForeColor = Color.White;

                    return;
                }
            }

            // LoadMothefuckers runs for every row, and the 100 ms pause means a scan of 300 rows
            // takes at least 30 seconds before any request time.
            LoadMothefuckers();
            Thread.Sleep(100);

            // The as-cast yields null when the selected item is not a FriendsList, and that null
            // is what addUserToList receives below.
            VKAPI.FriendsList friendsList = cbGiftList.SelectedItem as VKAPI.FriendsList;

            // An Error status returns before any queueing or gift acceptance, so the row only
            // shows the error text.
            VKAPI.FriendStatus friend = VKAPI.areFriends(ui.uid);
            if (friend == VKAPI.FriendStatus.Error)
            {
                lv.SubItems[4].Text = "ошибка получения отношений";
                return;
            }

            // In both the Friend and NoFriend branches, a uid still in giftRequests is added to
            // the selected list and removed from the set. The set therefore shrinks to users whose
            // request is still pending, which is what SaveGiftOutRequests persists.
            if (friend == VKAPI.FriendStatus.Friend)
            {
                lv.SubItems[4].Text = "друг";

                if (giftRequests.Contains(ui.uid))
                {
                    VKAPI.addUserToList(ui.uid, friendsList);
                    giftRequests.Remove(ui.uid);
                }

                // With chkDelGiftFriends checked, an existing friend is queued for removal and the
                // status text is overwritten to show it.
                if (
                    chkDelGiftFriends.Checked
                    )
                {
                    AddBadUserGift(ui, lv);
                    lv.SubItems[4].Text = "удаляем";
                }
            }
            else if (friend == VKAPI.FriendStatus.NoFriend)
            {
                lv.SubItems[4].Text = "не друг";

                if (giftRequests.Contains(ui.uid))
                {
                    VKAPI.addUserToList(ui.uid, friendsList);
                    giftRequests.Remove(ui.uid);
                }
            }
            else if (friend == VKAPI.FriendStatus.OutRequest)
            {
                // An outgoing request is treated like a friend under chkDelGiftFriends: it is
                // queued for removal and its status changes.
                lv.SubItems[4].Text = "была отправлена заявка";

                if (chkDelGiftFriends.Checked)
                {
                    AddBadUserGift(ui, lv);
                    lv.SubItems[4].Text = "отписывается";
                }
            }
            else if (friend == VKAPI.FriendStatus.InRequest)
            {
                // Incoming requests are only labelled here; the gift check below decides whether
                // they are queued as good.
                lv.SubItems[4].Text = "подписчик";
            }

            DoEvents();

            // Gift checks run only for uids that have an entry in userGiftInfoList.
            if (userGiftInfoList.ContainsKey(ui.uid))
            {
                if (friend != VKAPI.FriendStatus.Friend)
                {
                    // A non-friend qualifies when GoodGiftCount for the chosen value and type
                    // indices reaches nGift; with nGift at 3, a count of 3 qualifies and 2 does
                    // not. Without chkDontSendRequestsGift, both NoFriend and InRequest users are
                    // added as good; with it checked, only InRequest users are. OutRequest users
                    // never pass the inner test.
                    if (userGiftInfoList[ui.uid].GoodGiftCount(cbGiftValue.SelectedIndex, cbGiftType.SelectedIndex) >= (int)nGift.Value)
                    {
                        if (!chkDontSendRequestsGift.Checked || friend == VKAPI.FriendStatus.InRequest)
                        {
                            if (friend == VKAPI.FriendStatus.InRequest || friend == VKAPI.FriendStatus.NoFriend)
                            {
                                AddGoodUserGift(ui, lv);
                            }
                        }
                    }
                }

                // && binds tighter than ||, so gifts are accepted for a friend when
                // radioAcceptGifts0 is checked, or for any status reaching here when
                // radioAcceptGifts1 is checked. A successful AcceptGift removes the entry, so the
                // same gifts are not accepted again on a later row or scan.
                if (friend == VKAPI.FriendStatus.Friend && radioAcceptGifts0.Checked || radioAcceptGifts1.Checked)
                {
                    if (userGiftInfoList[ui.uid].AcceptGift(ui))
                    {
                        lv.SubItems[4].Text = "подарки приняты";
                        userGiftInfoList.Remove(ui.uid);
                    }
                }
            }

            DoEvents();

        }

        /// <summary>
        /// Rewrites giftoutrequests.xml in the working directory as a data root with one uid
        /// element per entry left in giftRequests. An empty set still produces the file, with an
        /// empty root.
        /// </summary>
        public void SaveGiftOutRequests()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            XmlElement data = doc.CreateElement("data");
            doc.AppendChild(data);

            foreach (string uid in giftRequests)
            {
                XmlElement eUID = doc.CreateElement("uid");
                eUID.InnerText = uid;
                data.AppendChild(eUID);
            }

            doc.Save("giftoutrequests.xml");
        }

        /// <summary>
        /// Body of the scan thread. It fills blackList if it is empty, then calls ScanUserGift for
        /// each row until stopScan is set, and finally saves the leftover requests. Its finally
        /// block resets the progress bar and re-enables the controls even after a failure.
        /// </summary>
        public void ScanThreadStartGift(object obj)
        {
            try
            {
                // Clearing the flag here means only a press of btnStopScanGift during the loop
                // ends the scan.
                stopScan = false;

                prScanGift.Minimum = 0;
                prScanGift.Maximum = lstFriends.Items.Count;

                // The black list is fetched only while it is empty. A failure in getUsers is
                // swallowed and leaves the list partly filled or empty; an empty list is fetched
                // again on the next scan. An exception from getBlackList itself is outside the
                // inner try and ends the whole scan through the outer catch.
                if (blackList.Count == 0)
                {
                    lblBL.Text = String.Format("Получаем черный список...");
                    DoEvents();

                    string[] uids = VKAPI.getBlackList();
                    try
                    {
                        VKAPI.UserInfo[] users = VKAPI.getUsers(uids);
                        foreach (VKAPI.UserInfo ui in users)
                        {
                            blackList.Add(ui.uid);
                        }

                        lblBL.Text = String.Format("В ЧС - {0} человек", blackList.Count);
                        DoEvents();
                    }
                    catch { }
                }

                // i drives both the progress bar and EnsureVisible. It is incremented after the
                // stop check, so the bar shows how many rows were already handled.
                int i = 0;

                foreach (ListViewItem lv in lstFriends.Items)
                {
                    DoEvents();
                    prScanGift.Value = i;
                    DoEvents();

                    VKAPI.UserInfo ui = lv.Tag as VKAPI.UserInfo;

                    // A stop takes effect only between rows; a ScanUserGift call that has started
                    // always runs to the end.
                    if (stopScan) break;
                    lstFriends.EnsureVisible(i++);

                    ScanUserGift(ui, lv, true);
                }

                // Reached when the loop ends without an exception, including after a stop.
                SaveGiftOutRequests();
            }
            catch (Exception ex)
            {
                // The exception is logged to fatal_ScanThreadStartGift.log rather than rethrown,
                // because an unhandled exception on a worker thread would end the process.
                OnThreadException(ex, "ScanThreadStartGift");
            }
            finally
            {
                // Because this is a finally block, the friend controls are re-enabled after a
                // normal end, a stop or a failure.
                prScanGift.Visible = true;
                prScanGift.Value = 0;
                EnableForFriendsScan(true);

                lstFriends.Visible = true;
                ThreadRefreshParam(mainForm.Handle);
            }
        }

        /// <summary>
        /// Starts a scan only when the list has rows, cbFriendsType is on the Gift entry and no
        /// earlier scan thread is alive. Controls are disabled before the thread starts, and
        /// ScanThreadStartGift re-enables them in its finally block.
        /// </summary>
        private void btnStartScanGift_Click(object sender, EventArgs e)
        {
            if (lstFriends.Items.Count == 0)
                return;

            if (cbFriendsType.SelectedIndex != (int)FriendsType.Gift)
                return;

            if (trStartScanGift != null && trStartScanGift.IsAlive) return;

            EnableForFriendsScan(false);

            trStartScanGift = new Thread(new ParameterizedThreadStart(ScanThreadStartGift));
            trStartScanGift.Start(this);
        }

        #endregion

        #region Обработка подарков

        /// <summary>
        /// Only sets the flag; the scan loop reads it before each row.
        /// </summary>
        private void btnStopScanGift_Click(object sender, EventArgs e)
        {
            stopScan = true;
        }

        /// <summary>
        /// Refuses to start a second worker while the previous one is still alive, like the delete
        /// button below; the form handle is the thread argument.
        /// </summary>
        private void btnAddGoodGift_Click(object sender, EventArgs e)
        {
            if (trAddGood != null && trAddGood.IsAlive)
            {
                return;
            }

            trAddGood = new Thread(new ParameterizedThreadStart(AddGoodThreadStart));
            trAddGood.Start(this.Handle);
        }

        private void btnDelBadGift_Click(object sender, EventArgs e)
        {
            if (trDeleteBad != null && trDeleteBad.IsAlive)
            {
                return;
            }

            trDeleteBad = new Thread(new ParameterizedThreadStart(DeleteBadThreadStart));
            trDeleteBad.Start(this.Handle);
        }

        #endregion

        #region Страница "Урон по боссам"

        /// <summary>
        /// Calls DamageController.Cut with the current time and nCutDays, then moves dtFirstDate to
        /// getFirstDate. The wait cursor is restored in finally even if either call throws.
        /// </summary>
        private void btnCutDamageInfo_Click(object sender, EventArgs e)
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DamageController.Cut(DateTime.Now, (int)nCutDays.Value);
                // A DateTimePicker throws when Value falls outside its MinDate..MaxDate, so an
                // out-of-range first date leaves the handler with that exception.
                dtFirstDate.Value = DamageController.getFirstDate();
            }
            finally
            {
                Cursor.Current = old;
            }

        }

        /// <summary>
        /// Closes any open DamageView and opens a new one with the uids of every row in lstFriends
        /// and the text of the selected friends type. Each row's Tag must be a UserInfo, because
        /// its uid is read without a null check.
        /// </summary>
        private void btnDamageDistrib_Click(object sender, EventArgs e)
        {
            if (dvForm != null && dvForm.IsHandleCreated)
            {
                dvForm.Close();
            }

            List<string> uids = new List<string>();

            foreach (ListViewItem lv in lstFriends.Items)
            {
                VKAPI.UserInfo userInfo = lv.Tag as VKAPI.UserInfo;
                uids.Add(userInfo.uid);
            }

            string itemName = cbFriendsType.SelectedItem.ToString();
            dvForm = new DamageView(uids, itemName);

            dvForm.Show();
        }

        #endregion

        /// <summary>
        /// Appends a timestamped message and stack trace to fatal_&lt;method&gt;.log in the working
        /// directory, using code page 1251. Any failure while logging is swallowed, so the caller's
        /// error path cannot throw a second time. Being static, it can be called from worker
        /// threads.
        /// </summary>
        protected static void OnThreadException(Exception e, string method)
        {
            try
            {
                DateTime dt = DateTime.Now;
                // The stamp is day.month.year followed by 24-hour time to the second, and the
                // stack trace goes on the following lines.
                string msg = dt.ToString("dd.MM.yyyy HH:mm:ss") + " " + e.Message + "\n" + e.StackTrace;

                StreamWriter w = new StreamWriter("fatal_" + method + ".log", true, Encoding.GetEncoding(1251));
                w.WriteLine(msg);
                w.Close();
            }
            catch { }
        }

        /// <summary>
        /// Writes every entry of VKAPI.Models to a file the user chooses. Both filters use the
        /// *.xml extension, so the encoding can only be told apart by FilterIndex: 1 gives code
        /// page 1251 and 2 gives UTF-8.
        /// </summary>
        private void btnExportXML_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "xml cp1251 (*.xml)|*.xml|xml utf8 (*.xml)|*.xml";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {

                Stream myStream;
                if ((myStream = saveFileDialog1.OpenFile()) != null)
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    // Indent and NewLineOnAttributes only change the layout of the file, not its
                    // content.
                    settings.Encoding = saveFileDialog1.FilterIndex == 1 ? Encoding.GetEncoding(1251) : Encoding.UTF8;
                    settings.NewLineOnAttributes = true;
                    settings.Indent = true;
                    XmlWriter writer = XmlWriter.Create(myStream, settings);

                    writer.WriteStartDocument();
                    writer.WriteStartElement("data");

                    // Each user element holds user_id and load_ts. A stored model adds its
                    // character and guild fields; a null model adds only a name looked up live.
                    foreach (KeyValuePair<string, VKAPI.FriendModel> modelKV in VKAPI.Models)
                    {
                        string uid = modelKV.Key;
                        VKAPI.FriendModel model = modelKV.Value;

                        writer.WriteStartElement("user");
                        writer.WriteElementString("user_id", uid);

                        if (model != null)
                        {
                            // load_ts is TimeStamp of the model's load time; entries without a
                            // model use the moment of export instead.
                            writer.WriteElementString("load_ts", TimeStamp(model.dtLoad).ToString());

                            // основные параметры персонажа
                            writer.WriteElementString("name", model.ui.FullName);
                            writer.WriteElementString("nickName", model.name);
                            writer.WriteElementString("rating", model.rating.ToString());
                            writer.WriteElementString("level", model.level.ToString());
                            writer.WriteElementString("beard", model.beard.ToString());
                            writer.WriteElementString("talents", model.talents.ToString());
                            writer.WriteElementString("craft_coolness", model.craft_coolness.ToString());
                            writer.WriteElementString("totalPoints", model.totalPoints.ToString());

                            writer.WriteElementString("maxDamage", model.maxDamage.ToString());
                            writer.WriteElementString("maxDamageR", model.maxDamageR.ToString());
                            writer.WriteElementString("maxPoison", model.maxPoison.ToString());
                            writer.WriteElementString("maxRub", model.maxRub.ToString());

                            // Основные параметры гильдии
                            if (!String.IsNullOrEmpty(model.guildId))
                            {
                                // Guild fields are written only when guildId is non-empty.
                                // guildLeader and guildFounder must then be non-null, because
                                // their uid is read directly. guildLevel is computed from guildExp
                                // by GetLevel rather than read from the model.
                                writer.WriteElementString("guildId", model.guildId);
                                writer.WriteElementString("guildName", model.guildName);
                                writer.WriteElementString("guildExp", model.guildExp.ToString());
                                writer.WriteElementString("guildLeader", model.guildLeader.uid);
                                writer.WriteElementString("guildFounder", model.guildFounder.uid);
                                writer.WriteElementString("guildPopulation", model.guildPopulation.ToString());
                                writer.WriteElementString("guildRecruitment", model.guildRecruitment ? "true" : "false");

                                writer.WriteElementString("guildRankId", model.guildRankId);
                                writer.WriteElementString("guildRankName", model.guildRankName);

                                writer.WriteElementString("guildLevel", GetLevel(model.guildExp).ToString());
                            }

                        }
                        else
                        {
                            // getUser is called once for each entry without a model while the
                            // dialog's thread waits, and name is written only when a user comes
                            // back.
                            writer.WriteElementString("load_ts", TimeStamp(DateTime.Now).ToString());

                            VKAPI.UserInfo ui = VKAPI.getUser(uid);
                            if (ui != null)
                            {
                                writer.WriteElementString("name", ui.FullName);
                            }
                        }


                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                    writer.WriteEndDocument();

                    writer.Close();
                    myStream.Close();

                }
            }
        }

        /// <summary>
        /// questProcessstarted makes a re-entrant click return at once, such as one handled by
        /// DoEvents inside the loop; finally clears it. The handler sends quest.skip for three
        /// tasks, logs each reply code, then sends quest.claim and refreshes the form.
        /// </summary>
        private void btnQuest_Click(object sender, EventArgs e)
        {
            if (questProcessstarted) return;

            questProcessstarted = true;
            try
            {
                bool bGood = true;
                // Tasks 0, 1 and 2 are skipped in turn, each followed by a 200 ms pause, so the
                // loop takes at least 0.6 seconds. A null reply produces no log line.
                for (int i = 0; i < 3; i++)
                {
                    string resQuestResult = Post(
                        String.Format("http://{0}/prison/universal.php?quest.skip", ip),
                        String.Format("method=quest.skip&unit=3&key={0}&user={1}&task={2}", auth_key, id, i));


                    Thread.Sleep(200);

                    if (resQuestResult != null)
                    {
                        XmlDocument docQuestResult = JSONHelper.ConvertJSONToXML(resQuestResult);
                        string codeQuestResult = XmlUtil.GetString(docQuestResult, "root/code");

                        ThreadAddLog(this.Handle, String.Format("Открываем сумку гастролера {0}:{1}", i, codeQuestResult));
                        DoEvents();
                    }
                }

                if (bGood)
                {
                    // The claim is sent whatever the skip replies were. Its reply code is logged,
                    // and then btRefresh_Click reloads the form's state.
                    string resUpdateResult = Post(
                    String.Format("http://{0}/prison/universal.php?quest.claim", ip),
                    String.Format("method=quest.claim&unit=3&key={0}&user={1}", auth_key, id));

                    Thread.Sleep(200);

                    XmlDocument docUpdateResult = JSONHelper.ConvertJSONToXML(resUpdateResult);
                    string codeUpdateResult = XmlUtil.GetString(docUpdateResult, "root/code");

                    ThreadAddLog(this.Handle, String.Format("Забрали сумку гастролера :{0}", codeUpdateResult));
                    DoEvents();

                    btRefresh_Click(this, EventArgs.Empty);
                }
            }
            finally
            {
                questProcessstarted = false;
            }
        }

        /// <summary>
        /// Buying is enabled only when a Buff is selected and its id is a key in
        /// userInfo.playerFlasks; any other selection disables the button.
        /// </summary>
        private void cbBuffs_SelectedIndexChanged(object sender, EventArgs e)
        {
            Buff buff = cbBuffs.SelectedItem as Buff;

            if (buff != null && userInfo.playerFlasks.ContainsKey(buff.id))
            {
                btnBuyBuff.Enabled = true;
            }
            else
            {
                btnBuyBuff.Enabled = false;
            }
        }

        /// <summary>
        /// Posts buyFlask with the buff id and amount and logs the msg from result/response. Unlike
        /// the quest replies, this reply is parsed as plain XML. It returns true whenever it does
        /// not throw.
        /// </summary>
        public bool BuyBuff(Buff buff, int amount)
        {
            string resBuyResult =
                Post(
                String.Format("http://{0}/prison/universal.php?buyFlask", ip),
                String.Format("method=buyFlask&flask_id={2}&key={0}&user={1}&amount={3}", auth_key, id, buff.id, amount));
            if (!String.IsNullOrEmpty(resBuyResult))
            {
                XmlDocument doc = new XmlDocument();
                // LoadXml throws on a reply that is not well-formed XML, and nothing here catches
                // it, so the exception reaches the caller.
                doc.LoadXml(resBuyResult);
                XmlNode eResponse = doc.SelectSingleNode("result/response");
                if (eResponse != null)
                {
                    string code = eResponse.SelectSingleNode("code").InnerText;
                    string msg = eResponse.SelectSingleNode("msg").InnerText;
                    // Format order is name, amount, then msg: a buff named X, amount 2 and msg ok
                    // give "X:2 : ok".
                    AddLog(String.Format("{0}:{2} : {1}", buff.name, msg, amount));
                }
            }


            DoEvents();
            return true;
        }

        /// <summary>
        /// A count of zero sends nothing. The cast truncates the decimal Value, so 2.7 would become
        /// 2.
        /// </summary>
        private void btnBuyBuff_Click(object sender, EventArgs e)
        {
            Buff buff = cbBuffs.SelectedItem as Buff;
            int amount = (int)nBuffCount.Value;
            if (amount > 0)
            {
                BuyBuff(buff, amount);
                btRefresh_Click(this, EventArgs.Empty);
            }
        }

        private void btnUseBuff_Click(object sender, EventArgs e)
        {
            Buff buff = cbBuffs.SelectedItem as Buff;
            // Nothing is sent while no buff is chosen.
            if (buff != null)
            {
                // UseBuff receives only the id; the refresh afterwards reloads the form's state.
                UseBuff(buff.id);
                btRefresh_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the XML that btnSyncGuildDamage_Click posts, or returns null when the VKAPI login
        /// fails. isVKLogin keeps a successful login, so Login is tried again only while earlier
        /// attempts have failed. The document has one user per non-fake guild row and one history
        /// entry per checked day.
        /// </summary>
        private String GetDataForUpdateDamageInfo()
        {
            if (!isVKLogin)
            {
                isVKLogin = VKAPI.Login();
            }

            if (!isVKLogin)
            {
                return null;
            }

            LoadSyncXML();

            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement ePRS = doc.CreateElement("data");
            doc.AppendChild(ePRS);

            XmlElement eUsers = doc.CreateElement("users");
            ePRS.AppendChild(eUsers);

            int days = (int)nGuildCheckDays.Value;

            foreach (ListViewItem lv in lstGuildList.Items)
            {
                UserInfo.PlayerGuild.Member guildMemeber = lv.Tag as UserInfo.PlayerGuild.Member;
                // Fake members are left out of the sync data.
                if (!guildMemeber.fake)
                {
                    XmlElement eUser = doc.CreateElement("user");
                    eUsers.AppendChild(eUser);

                    XmlElement eUid = doc.CreateElement("uid");
                    eUid.InnerText = guildMemeber.uid;
                    eUser.AppendChild(eUid);

                    // Day i is today minus i: with days at 3, the entries are today, yesterday and
                    // the day before, each paired with GetGuildMemberDamage for offset i.
                    for (int i = 0; i < days; ++i)
                    {
                        DateTime dt = DateTime.Now.Date.AddDays(-i);
                        int damage = GetGuildMemberDamage(guildMemeber.ui.uid, i);

                        XmlElement eHistory = doc.CreateElement("history");
                        eUser.AppendChild(eHistory);

                        XmlElement eDate = doc.CreateElement("date");
                        // ToShortDateString follows the current culture, and the date text in the
                        // reply is parsed back below with DateTime.Parse in the current culture.
                        eDate.InnerText = dt.ToShortDateString();
                        eHistory.AppendChild(eDate);

                        XmlElement eDamage = doc.CreateElement("damage");
                        eDamage.InnerText = damage.ToString();
                        eHistory.AppendChild(eDamage);
                    }
                    
                }
            }


                return doc.OuterXml;
        }

        /// <summary>
        /// Posts this member's guild damage to the configured sync server and merges the reply. The
        /// reply's updates entries are logged with each user's name, and its users entries are
        /// folded into guilDamageCheckList before the guild list is reloaded. An empty catch
        /// swallows every failure from URL check to merge, and the cursor is restored in finally.
        /// </summary>
        private void btnSyncGuildDamage_Click(object sender, EventArgs e)
        {
            string syncUrl = txtSyncServer.Text.Trim();
            if (syncUrl == string.Empty)
            {
                MessageBox.Show("Не задан сервер синхронизации", "bm", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            syncUrl += "/guild/update/bm.php";

            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // проверяем url синхронизации
                Uri uriResult = new Uri(syncUrl);

                // получаем данные
                String str = GetDataForUpdateDamageInfo();

                // A null result means the VKAPI login failed, so nothing is posted.
                if (str == null)
                {
                    ThreadAddLog(this.Handle, String.Format("Ошибка в получении данных об уроне", new object[0])); 
                    return;
                }

                int days = (int)nGuildCheckDays.Value;
                // The whole document is percent-escaped into a single form field, sent together
                // with days and id.
                string msg = Post(syncUrl, String.Format("data={0}&days={1}&uid={2}", Uri.EscapeDataString(str), days, id));
                if (!string.IsNullOrEmpty(msg))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(msg);

                    // обрабатываем апдейты
                    XmlNodeList updates = doc.SelectNodes("data/updates/update");
                    if (updates != null)
                    {
                        List<string> uids = new List<string>();
                        Dictionary<string, DateTime> data = new Dictionary<string, DateTime>();
                        foreach (XmlNode update in updates)
                        {
                            string uid = XmlUtil.GetString(update, "uid");
                            // Only updates with a positive ts are kept and converted with
                            // UnixTime. The names come from one batched getUsers call. A uid
                            // repeated in the reply makes data.Add throw, which the empty catch
                            // swallows, ending the sync.
                            long ts = XmlUtil.GetLong(update, "ts");

                            if (ts > 0)
                            {
                                DateTime dt = UnixTime(ts);
                                uids.Add(uid);
                                data.Add(uid, dt);
                            }
                        }

                        VKAPI.UserInfo[] users = VKAPI.getUsers(uids);
                        foreach (VKAPI.UserInfo ui in users)
                        {
                            if (data.ContainsKey(ui.uid))
                            {
                                ThreadAddLog(this.Handle, String.Format("{0} обновлял(а) урон {1}", ui.FullName, data[ui.uid]), Color.Brown);
                            }
                        }
                    }

                    // Entries for each user and each date are created on first sight and reused
                    // afterwards, so repeated syncs update the same objects.
                    XmlNodeList users2 = doc.SelectNodes("data/users/user");
                    if (users2 != null)
                    {
                        foreach (XmlNode user in users2)
                        {
                            string uid = XmlUtil.GetString(user, "uid");
                            if (!String.IsNullOrEmpty(uid))
                            {
                                UserDamageCheckInfo uinfo = null;
                                if (!guilDamageCheckList.ContainsKey(uid))
                                {
                                    uinfo = new UserDamageCheckInfo(uid);
                                    guilDamageCheckList.Add(uid, uinfo);
                                }
                                else
                                {
                                    uinfo = guilDamageCheckList[uid];
                                }

                                XmlNodeList history = user.SelectNodes("history");
                                foreach (XmlNode h in history)
                                {
                                    // An unparsable date throws into the empty catch and stops the
                                    // merge at that entry.
                                    DateTime date = DateTime.Parse(XmlUtil.GetString(h, "date"));
                                    int damage = XmlUtil.GetInt(h, "damage");

                                    DamageHistoty damageHistory = null;
                                    if (!uinfo.damageHistory.ContainsKey(date))
                                    {
                                        damageHistory = new DamageHistoty(date);
                                        uinfo.damageHistory.Add(date, damageHistory);
                                    }
                                    else
                                    {
                                        damageHistory = uinfo.damageHistory[date];
                                    }

                                    // totalDamage becomes the reported damage minus the entry's
                                    // own damage field: a reported 5000 against a damage of 1200
                                    // gives 3800.
                                    damageHistory.totalDamage = damage - damageHistory.damage;
                                }
                            }
                        }

                        // The guild list is reloaded only when a users list was found in the
                        // reply.
                        LoadGuildList();

                        ThreadAddLog(this.Handle, String.Format("Данные об уроне синхронизированы!", new object[0]));                       
                    }
                }
                else
                {
                    ThreadAddLog(this.Handle, String.Format("Ошибка при соеденении с сервером синхронизации", new object[0]));                    
                }
            } catch
            {
                
            }
            finally
            {
                Cursor.Current = old;
            }
        }

        /// <summary>
        /// Builds a wiki table of guild damage for a window of members and saves it with
        /// VKAPI.WikiSave under txtDamageReportName, with additionTitle appended. It returns
        /// WikiSave's result, or null when no member fell in the window. count is in and out: it
        /// gives the window size and comes back as the number of rows written.
        /// </summary>
        private string ReportToGroup(int start, ref int count, string additionTitle)
        {
            GuildMission mission = GetGuildMission();
            int days = (int)nGuildCheckDays.Value;

            StringBuilder sb = new StringBuilder();
            // checkedCount numbers eligible members from 1. With start 1 and count 20, members 1
            // to 20 are written, and later ones are only counted.
            int checkedCount = 1;
            int currCount = 0;
            int allDamage = 0;

            sb.AppendLine("{|nomargin");
            // The title uses the guild mission's check window, printed as hours and minutes with
            // two digits each.
            sb.AppendLine(String.Format("|%2BОтчет за {0}, {1:00}:{2:00}-{3:00}:{4:00}", DateTime.Now.ToShortDateString(),
                mission.dtGuildCheckFrom.Hours, mission.dtGuildCheckFrom.Minutes,
                mission.dtGuildCheckTo.Hours, mission.dtGuildCheckTo.Minutes));
            sb.AppendLine("|-");
            sb.Append("! № !! Имя !! ");
            // One damage column per day, newest first, followed by a fixed total heading.
            for (int i = 0; i < days; ++i)
            {
                sb.Append(String.Format("Урон {0:dd.MM} !!", DateTime.Now.Date.AddDays(-i)));
            }
            sb.AppendLine("  За 5 дн");

            foreach (ListViewItem lv in lstGuildList.Items)
            {
                // The Tag member is replaced by the entry with the same uid in
                // userInfo.playerGuild.members, so the report uses the latest data.
                UserInfo.PlayerGuild.Member member = lv.Tag as UserInfo.PlayerGuild.Member;
                if (member != null)
                {
                    // обновляем информацию о мембере
                    member = userInfo.playerGuild.members[member.uid];
                }

                if (!member.fake)
                {
                    // allDamage is added before any filtering, so the footer total covers members
                    // outside the window and those hidden by chkPublicBadOnly.
                    int damage = GetGuildMemberDamage(member.ui.uid);
                    allDamage += damage;

                    // With chkPublicBadOnly, members at or above nMinDamage are skipped before
                    // numbering, so the numbers count only low-damage members.
                    if (damage >= (int)nMinDamage.Value && chkPublicBadOnly.Checked)
                        continue;

                    // Members before start or past the window still advance checkedCount, which
                    // keeps the numbering the same across windows.
                    if (checkedCount < start || checkedCount >= start + count)
                    {
                        checkedCount++;
                        continue;
                    }

                    currCount++;

                    string name = member.ui.FullName;

                    // A count of 0 gets a leading "- " and a count above 1 gets the %2B marker
                    // before the name.
                    if (member.count == 0)
                        name = "- " + name;
                    if (member.count > 1)
                        name = "%2B " + name;

                    sb.AppendLine("|-");
                    sb.Append(String.Format("| {0}. || [[id{1}|{2}]] ", checkedCount++, member.uid, name));

                    String str = "";
                    int totalDamage = 0;
                    for (int j = 0; j < days; ++j)
                    {
                        int damage2 = GetGuildMemberDamage(member.ui.uid, j);
                        totalDamage += damage2;
                        // The per-day threshold scales with the member's count. With nMinDamage at
                        // 1000 and count 2, a day needs 2000 to get the || cell instead of !!.
                        // With count 0 every day gets ||.
                        if (damage2 >= (int)(nMinDamage.Value * member.count))
                        {
                            sb.Append(String.Format("|| <right>{0,9}</right> ", damage2));
                        }
                        else
                        {
                            sb.Append(String.Format("!! <right>{0,9}</right> ", damage2));
                        }
                        str += String.Format("{0,9}", damage2);
                    }

                    sb.AppendLine(String.Format("|| <right>{0,10}</right>", totalDamage));
                }
            }

            sb.AppendLine("|}");

            // The "#,#" format renders zero as an empty string, so zero is written as "0"
            // explicitly; other totals are grouped by the current culture.
            string allDamageStr = (allDamage == 0) ? "0" : allDamage.ToString("#,#");
            sb.AppendLine("Учтенный урон бригады за отчетное время: " + allDamageStr);

            // count is set before the null return, so the caller sees 0 when no row was written
            // and no page is saved.
            count = currCount;
            if (currCount == 0)
            {
                return null;
            }

            string title = txtDamageReportName.Text;
            if (!string.IsNullOrEmpty(additionTitle))
            {
                title = title + " " + additionTitle;
            }

            // The group is the trimmed txtGroupForGuildCheck text, and the table markup is sent as
            // the page body.
            string msgURL = VKAPI.WikiSave(txtGroupForGuildCheck.Text.Trim(), title, sb.ToString());        
            return msgURL;
        }

    }
}
