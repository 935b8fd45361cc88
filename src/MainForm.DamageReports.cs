using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{

    public partial class MainForm : Form
    {
        private void btnExecGuildMission_Click(object sender, EventArgs e)
        {
            // Only one mission thread may run; a second click while the worker is alive does
            // nothing.
            if (trGuildMission != null && trGuildMission.IsAlive)
                return;
            // Reset the stop flag before the worker starts. The stop button only sets this flag
            // and never aborts the thread.
            stopGuildMission = false;
            btnExecGuildMission.Enabled = false;
            btnGuildMissionStop.Enabled = true;
            // Lets the new button states paint before the refresh below, which runs synchronously
            // on the UI thread and finishes before the worker is created.
            DoEvents();
            btRefresh_Click(this, EventArgs.Empty);
            trGuildMission = new Thread(ExecGuildMission);
            trGuildMission.Start();
        }

        private void btnGuildMissionStop_Click(object sender, EventArgs e)
        {
            stopGuildMission = true;
        }

        private void btnSaveAttackForMissionList_Click(object sender, EventArgs e)
        {
            SaveAttackList("pbmattackformissionlist.xml");
        }

        private void btnSaveAttackList_Click(object sender, EventArgs e)
        {
            SaveAttackList("pbmattacklist.xml");
        }

        /// <summary>
        /// Writes the attack queue (listBox1) to file as data/bossQueue/boss, the format the
        /// matching load handler reads back.
        /// </summary>
        private void SaveAttackList(string file)
        {
            // The wait cursor is restored in finally, so it comes back even when serialization or
            // saving fails.
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                XmlDocument doc = new XmlDocument();
                // The file is data/bossQueue/boss with a UTF-8 declaration, the same path the load
                // handler queries with SelectNodes.
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
                XmlElement data = doc.CreateElement("data");
                doc.AppendChild(data);
                SaveBossQueue(doc, data);
                // A relative name, so the file lands in the process's current directory. Any
                // exception is swallowed, leaving no file or the previous one.
                doc.Save(file);
            }
            catch (Exception)
            {

            }
            finally
            {
                Cursor.Current = old;
            }
        }

        /// <summary>
        /// Adds the attack queue (listBox1) to data as bossQueue/boss, the format the load handlers
        /// and btLoad_Click read back.
        /// </summary>
        private void SaveBossQueue(XmlDocument doc, XmlElement data)
        {
            // Items are written in list order, and the top-of-queue load path depends on that
            // order.
            XmlElement bosses = doc.CreateElement("bossQueue");
            data.AppendChild(bosses);
            for (int i = 0; i < listBox1.Items.Count; i++)
            {
                // Every item must be a BossQueue; anything else gives null here and throws on the
                // next access.
                BossQueue boss = listBox1.Items[i] as BossQueue;
                XmlElement el = doc.CreateElement("boss");
                XmlAttribute at = doc.CreateAttribute("id");
                at.Value = boss.id;
                el.Attributes.Append(at);
                at = doc.CreateAttribute("mode");
                // The enum name is written so Enum.Parse on load can turn it back into a
                // BattleMode.
                at.Value = boss.mode.ToString();
                el.Attributes.Append(at);
                at = doc.CreateAttribute("guild_mode");
                at.Value = boss.guild_mode ? "true" : "false";
                el.Attributes.Append(at);
                at = doc.CreateAttribute("repeat1");
                // Booleans are stored as the literal strings "true"/"false". On load a missing
                // attribute compares unequal to "true" and becomes false.
                at.Value = boss.repeat1 == true ? "true" : "false";
                el.Attributes.Append(at);
                at = doc.CreateAttribute("repeat2");
                at.Value = boss.repeat2 == true ? "true" : "false";
                el.Attributes.Append(at);
                at = doc.CreateAttribute("repeat3");
                at.Value = boss.repeat3 == true ? "true" : "false";
                el.Attributes.Append(at);
                at = doc.CreateAttribute("type");
                at.Value = boss.type;
                el.Attributes.Append(at);
                // combo_mode is written, but the load handler in this file does not read it back.
                el.SetAttribute("combo_mode", boss.comboMode.ToString());
                // The display name goes in the element text. On load, boss and node entries take
                // their names from the lookup lists instead.
                el.InnerText = boss.name;
                bosses.AppendChild(el);
            }
        }

        private void btnLoadAttackForMissionList_Click(object sender, EventArgs e)
        {
            // With no saved file the queue is left exactly as it is.
            if (!File.Exists("pbmattackformissionlist.xml"))
                return;

            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load("pbmattackformissionlist.xml");

                // Both queue options below come from the guild-mission settings: whether to empty
                // the queue first and whether to put the loaded entries in front.
                var guildMission = GetGuildMission();

                if (guildMission.chkClearQueueBefore) 
                    listBox1.Items.Clear();


                // Any missing id/mode attribute, unknown mode name or id not in the lookup lists
                // throws. The catch below then stops loading silently, keeping the entries already
                // added.
                XmlNodeList bosses = doc.SelectNodes("data/bossQueue/boss");
                // To prepend while keeping file order, walk backwards and insert each at index 0.
                // For file A,B,C over queue X: C,X then B,C,X then A,B,C,X.
                if (guildMission.chkAddToTopQueue)
                    for (int i = bosses.Count - 1; i >= 0; i--)
                    {
                        XmlNode boss = bosses[i];
                        string id = boss.Attributes["id"].Value;
                        string mode = boss.Attributes["mode"].Value;
                        string guild_mode_string = XmlUtil.GetAttributeString(boss, "guild_mode");
                        bool guild_mode = guild_mode_string == "true";
                        BattleMode m = (BattleMode)Enum.Parse(typeof(BattleMode), mode);
                        // The placeholder "-" is replaced below only for boss or node types; any
                        // other type keeps "-" as its name.
                        BossQueue b = new BossQueue(id, "-", m, guild_mode);
                        b.type = XmlUtil.GetAttributeString(boss, "type");
                        // Entries saved without a type attribute count as bosses.
                        if (b.type == null)
                            b.type = "boss";
                        b.repeat1 = "true" == XmlUtil.GetAttributeString(boss, "repeat1");
                        b.repeat2 = "true" == XmlUtil.GetAttributeString(boss, "repeat2");
                        b.repeat3 = "true" == XmlUtil.GetAttributeString(boss, "repeat3");
                        // Boss and node names come from their lookup lists by id, so renamed
                        // entries show current names.
                        if (b.type == "boss")
                            b.name = BossInfoList[id].name;
                        else if (b.type == "node")
                            b.name = DungeonNodeList[id].name;

                        listBox1.Items.Insert(0, b);
                    }
                else
                    foreach (XmlNode boss in bosses)
                    {
                        // This path starts from the saved element text as the name; only boss and
                        // node types overwrite it.
                        string name = boss.InnerText;
                        string id = boss.Attributes["id"].Value;
                        string mode = boss.Attributes["mode"].Value;
                        string guild_mode_string = XmlUtil.GetAttributeString(boss, "guild_mode");
                        bool guild_mode = guild_mode_string == "true";
                        BattleMode m = (BattleMode)Enum.Parse(typeof(BattleMode), mode);
                        BossQueue b = new BossQueue(id, name, m, guild_mode);
                        b.type = XmlUtil.GetAttributeString(boss, "type");
                        if (b.type == null)
                            b.type = "boss";
                        b.repeat1 = "true" == XmlUtil.GetAttributeString(boss, "repeat1");
                        b.repeat2 = "true" == XmlUtil.GetAttributeString(boss, "repeat2");
                        b.repeat3 = "true" == XmlUtil.GetAttributeString(boss, "repeat3");
                        if (b.type == "boss")
                            b.name = BossInfoList[id].name;
                        else if (b.type == "node")
                            b.name = DungeonNodeList[id].name;

                        // Appended in file order after whatever is already queued.
                        listBox1.Items.Add(b);                        
                    }
            }
            catch
            {

            }
            finally
            {
                Cursor.Current = old;
                // The clear button's state follows the queue size whether loading succeeded or
                // not.
                btClearFList.Enabled = listBox1.Items.Count > 0;
            }
        }

        private void ClearDamageInfoInFriendsList()
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                lstFriends.SuspendLayout();
                // Columns 0–5 are the fixed friend columns; everything past them is damage data
                // added by UpdateDamageInfoInFriendsList, so trimming to six removes it all.
                while (lstFriends.Columns.Count > 6)
                {
                    lstFriends.Columns.RemoveAt(lstFriends.Columns.Count - 1);
                }
            }
            finally
            {
                Cursor.Current = old;
            }
        }

        private void UpdateDamageInfoInFriendsList()
        {
            // If the damage store cannot initialise, the list keeps its current columns untouched.
            if (!DamageController.Init())
                return;
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                lstFriends.SuspendLayout();
                // Old damage columns are always removed first, so turning the display off leaves
                // only the six fixed columns.
                while (lstFriends.Columns.Count > 6)
                {
                    lstFriends.Columns.RemoveAt(lstFriends.Columns.Count - 1);
                }
                if (!chkShowDamage.Checked)
                    return;

                // Defaults to today's date; with the date option picked, the chosen day is used
                // instead, time part dropped.
                DateTime dtFrom = DateTime.Now.Date;
                if (radioShowDate.Checked)
                    dtFrom = dtShowDate.Value.Date;
                // Only the time-of-day parts of the pickers matter: damage is taken in that window
                // on each day.
                int daysCount = (int)nShowDays.Value;
                TimeSpan tFrom = dtTimeFrom.Value.TimeOfDay;
                TimeSpan tTo = dtTimeTo.Value.TimeOfDay;

                // The first damage column is the start date itself, always index 6. The column tag
                // records its date so cells and reports can match it later.
                ColumnHeader colHeader = lstFriends.Columns.Add(dtFrom.ToShortDateString(), 70, HorizontalAlignment.Right);
                colHeader.Tag = new ColDamageInfo(dtFrom);
                if (chkShowHistory.Checked)
                {
                    // History columns go backwards in time. Start 10th with daysCount 3 gives
                    // columns 10th, 9th, 8th. Without history only the start date is shown, though
                    // daysCount is still passed to getDamage.
                    for (int i = 1; i < daysCount; i++)
                    {
                        DateTime cdt = dtFrom.AddDays(-i);
                        colHeader = lstFriends.Columns.Add(cdt.ToShortDateString(), 70, HorizontalAlignment.Right);
                        colHeader.Tag = new ColDamageInfo(cdt);
                    }
                }
                if (chkShowSum.Checked)
                {
                    // The sum column is always last, and later code finds it by that position.
                    colHeader = lstFriends.Columns.Add("всего", 70, HorizontalAlignment.Right);
                    colHeader.Tag = new ColDamageInfo();
                }

                List<string> frlist = new List<string>();

                // Every row's Tag must be a VKAPI.UserInfo; its uid is the key into the damage
                // data.
                foreach (ListViewItem item in lstFriends.Items)
                {
                    VKAPI.UserInfo uinfo = item.Tag as VKAPI.UserInfo;
                    frlist.Add(uinfo.uid);
                }

                // Returns per-user dictionaries keyed by date, or null; a null result leaves every
                // damage cell empty.
                var data = DamageController.getDamage(dtFrom, daysCount, tFrom, tTo, frlist);

                foreach (ListViewItem item in lstFriends.Items)
                {
                    // Drop old damage cells so new cells line up with the rebuilt columns from
                    // index 6.
                    while (item.SubItems.Count > 6)
                    {
                        item.SubItems.RemoveAt(item.SubItems.Count - 1);
                    }
                    VKAPI.UserInfo uinfo = item.Tag as VKAPI.UserInfo;
                    Dictionary<DateTime, int> userdmg = null;
                    if (data != null && data.ContainsKey(uinfo.uid))
                        userdmg = data[uinfo.uid];
                    // Only columns whose tag has a date get a cell in this loop. The sum cell is
                    // appended after it, as the last subitem, matching the sum column's position.
                    for (int i = 6; i < lstFriends.Columns.Count; i++)
                    {
                        colHeader = lstFriends.Columns[i];
                        ColDamageInfo cinfo = colHeader.Tag as ColDamageInfo;
                        if (cinfo != null && cinfo.dt.HasValue)
                        {
                            var cdt = cinfo.dt.Value;
                            if (userdmg != null && userdmg.ContainsKey(cdt))
                            {
                                // Each column tag also keeps a running total for its day. New tags
                                // are made on every call, so totals are not carried over.
                                cinfo.damage += userdmg[cdt];
                                item.SubItems.Add(userdmg[cdt].ToString());
                            }
                            else
                                item.SubItems.Add("");
                        }
                    }
                    if (chkShowSum.Checked)
                    {
                        int val = 0;
                        if (userdmg != null)
                        {
                            // The sum adds every date the user's dictionary holds, not only the
                            // dates shown as columns.
                            foreach (var kv in userdmg)
                                val += kv.Value;
                        }
                        colHeader = lstFriends.Columns[lstFriends.Columns.Count - 1];
                        ColDamageInfo cinfo = colHeader.Tag as ColDamageInfo;
                        if (cinfo != null)
                            cinfo.damage += val;
                        item.SubItems.Add(val.ToString());
                    }
                }
                lstFriends.ResumeLayout();
                lstFriends.Refresh();
            }
            finally
            {
                Cursor.Current = old;
            }
        }

        public void SaveDamageSettings(XmlDocument doc, XmlElement data)
        {
            XmlElement xdmg = doc.CreateElement("damageControl");
            data.AppendChild(xdmg);

            XmlElement xel = doc.CreateElement("showDamage");
            // Each setting becomes a child element of damageControl, and LoadDamageSettings reads
            // the same names back.
            xel.InnerText = chkShowDamage.Checked ? "true" : "false";
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("showHistory");
            xel.InnerText = chkShowHistory.Checked ? "true" : "false";
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("showSum");
            xel.InnerText = chkShowSum.Checked ? "true" : "false";
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("showToday");
            xel.InnerText = radioShowToday.Checked ? "true" : "false";
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("from");
            // TimeSpan.ToString gives hh:mm:ss, which TimeSpan.Parse on load reads back.
            xel.InnerText = dtTimeFrom.Value.TimeOfDay.ToString();
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("to");
            xel.InnerText = dtTimeTo.Value.TimeOfDay.ToString();
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("days");
            xel.InnerText = nShowDays.Value.ToString();
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("cutDays");
            xel.InnerText = nCutDays.Value.ToString();
            xdmg.AppendChild(xel);
            xel = doc.CreateElement("date");
            // Stored in the current culture's short date format. DateTime.Parse on load uses the
            // current culture, so both sides must run under the same culture.
            xel.InnerText = dtShowDate.Value.ToShortDateString();
            xdmg.AppendChild(xel);
        }

        public void LoadDamageSettings(XmlDocument doc)
        {
            chkShowDamage.Checked = XmlUtil.GetBool(doc, "data/damageControl/showDamage", false);
            chkShowHistory.Checked = XmlUtil.GetBool(doc, "data/damageControl/showHistory", false);
            chkShowSum.Checked = XmlUtil.GetBool(doc, "data/damageControl/showSum", false);
            // Both radio buttons come from the one stored value, so exactly one ends up checked.
            radioShowToday.Checked = XmlUtil.GetBool(doc, "data/damageControl/showToday", true);
            radioShowDate.Checked = !XmlUtil.GetBool(doc, "data/damageControl/showToday", true);
            // Without a stored date, today's date is used.
            string s = XmlUtil.GetString(doc, "data/damageControl/date", DateTime.Now.Date.ToShortDateString());
            DateTime dt = DateTime.Parse(s);
            dtShowDate.Value = dt;

            s = XmlUtil.GetString(doc, "data/damageControl/from", "16:00");
            TimeSpan ts = TimeSpan.Parse(s);
            // Only the time of day matters later; today's date is just attached so the picker
            // holds a full DateTime.
            dtTimeFrom.Value = DateTime.Now.Date.Add(ts);
            s = XmlUtil.GetString(doc, "data/damageControl/to", "18:00");
            ts = TimeSpan.Parse(s);
            dtTimeTo.Value = DateTime.Now.Date.Add(ts);
            // Without stored values: one day shown, and 10 for the cut-days field.
            nShowDays.Value = XmlUtil.GetInt(doc, "data/damageControl/days", 1);
            nCutDays.Value = XmlUtil.GetInt(doc, "data/damageControl/cutDays", 10);
        }

        private void btnDamageSettings_Click(object sender, EventArgs e)
        {
            UpdateDamageInfoInFriendsList();
        }

        private void btnTotalDamageReport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            // Unlike the column view, the date keeps its time here, but only .Date is passed to
            // getTotalDamage.
            DateTime dtFrom = DateTime.Now;
            if (radioShowDate.Checked)
                dtFrom = dtShowDate.Value;
            saveFileDialog.FileName = String.Format("Полный_Урон_{0}.txt", dtFrom.ToShortDateString());
            saveFileDialog.RestoreDirectory = true;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.AddLog("Подготовка отчета...", Color.DarkBlue);
                DoEvents();
                // Keys are user ids; values are read below as boxed long totals, so any other
                // value type throws on the cast.
                ListDictionary damage = DamageController.getTotalDamage(dtFrom.Date);
                List<string> ids = new List<string>();
                foreach (DictionaryEntry item in damage)
                {
                    ids.Add(item.Key as string);
                }
                // All names are fetched in one batch call. The cache keeps the first record for
                // each uid, so duplicate replies do no harm.
                VKAPI.UserInfo[] uinfos = VKAPI.getUsers(ids);
                Dictionary<string, VKAPI.UserInfo> uicache = new Dictionary<string, VKAPI.UserInfo>();
                foreach (VKAPI.UserInfo uinfo in uinfos)
                {
                    if (!uicache.ContainsKey(uinfo.uid))
                        uicache.Add(uinfo.uid, uinfo);
                }
                Stream stream;
                // The report is written in code page 1251.
                if ((stream = saveFileDialog.OpenFile()) != null)
                {
                    this.AddLog("Запись отчета...", Color.Blue);
                    DoEvents();
                    var sw = new StreamWriter(stream, Encoding.GetEncoding(1251));
                    int i = 1;
                    long sdmg = 0;
                    sw.WriteLine("Отчет за {0}", dtFrom.ToShortDateString());
                    foreach (DictionaryEntry item in damage)
                    {
                        string uid = item.Key as string;
                        string name = uid;
                        // Users the batch call did not return are listed under their bare id.
                        if (uicache.ContainsKey(uid))
                            name = uicache[item.Key as string].FullName;
                        long time = (long)item.Value;
                        // Lines are numbered from 1 in the damage collection's order. The "#,#"
                        // format adds group separators but prints nothing for zero.
                        sw.WriteLine("{0}. [id{1}|{2}] {3}",
                            i++, uid, name, time.ToString("#,#"));
                        sdmg += time;
                    }
                    // The total is special-cased because "#,#" would give an empty string for
                    // zero.
                    string sdmgs = sdmg == 0 ? "0" : sdmg.ToString("#,#");
                    sw.WriteLine("Учтенный урон за отчетное время: " + sdmgs);
                    sw.Close();
                    stream.Close();
                }
            }
        }

        private void btnDamageReport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog.FilterIndex = 1;
            DateTime dtFrom = DateTime.Now;
            if (radioShowDate.Checked)
                dtFrom = dtShowDate.Value;
            // Encodes friend type, start date, day count and time window in the name. Times use
            // HH.mm because colons are not allowed in Windows file names.
            saveFileDialog.FileName = String.Format("Урон_{0}_{1}({2})_{3:HH.mm}-{4:HH.mm}.txt",
                   cbFriendsType.SelectedItem.ToString(), dtFrom.ToShortDateString(), (int)nShowDays.Value,
                   dtTimeFrom.Value, dtTimeTo.Value);
            saveFileDialog.RestoreDirectory = true;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Stream stream;
                if ((stream = saveFileDialog.OpenFile()) != null)
                {
                    var sw = new StreamWriter(stream, Encoding.GetEncoding(1251));
                    int no = 1;
                    int sdmg = 0;
                    // The header lists the date/sum column titles in column order, so each row's
                    // numbers line up under them.
                    sw.WriteLine("Отчет за {0}, {1}-{2}", dtFrom.ToShortDateString(),
                        dtTimeFrom.Value.ToString("HH:mm"), dtTimeTo.Value.ToString("HH:mm"));
                    sw.Write("Имя");
                    for (int i = 6; i < lstFriends.Columns.Count; i++)
                    {
                        ColumnHeader colHeader = lstFriends.Columns[i];
                        sw.Write(", {0}", colHeader.Text);
                    }
                    sw.WriteLine();
                    foreach (ListViewItem item in lstFriends.Items)
                    {
                        VKAPI.UserInfo uinfo = item.Tag as VKAPI.UserInfo;
                        // Every row's Tag must be a VKAPI.UserInfo.
                        sw.Write("{0}. [id{1}|{2}] ", no++, uinfo.uid, uinfo.FullName);
                        for (int i = 6; i < lstFriends.Columns.Count; i++)
                        {
                            ColumnHeader colHeader = lstFriends.Columns[i];
                            ColDamageInfo cinfo = colHeader.Tag as ColDamageInfo;
                            // Only columns carrying a ColDamageInfo tag are exported, in the same
                            // order as the header.
                            if (cinfo != null)
                            {
                                string s = item.SubItems[i].Text;
                                int val = 0;
                                if (!string.IsNullOrEmpty(s))
                                {
                                    // Cells hold plain integers written by
                                    // UpdateDamageInfoInFriendsList; empty cells, meaning no
                                    // damage that day, print as 0.
                                    val = int.Parse(s);
                                }
                                sw.Write(" {0}", val);
                                // The total counts only column 6, the first date column, which is
                                // the report's start date.
                                if (i == 6)
                                    sdmg += val;
                            }
                        }
                        sw.WriteLine();
                    }
                    string sdmgs = sdmg == 0 ? "0" : sdmg.ToString("#,#");
                    sw.WriteLine("Учтенный урон за отчетное время: " + sdmgs);
                    sw.Close();
                    stream.Close();
                }
            }
        }

        private void btnSaveFriendsList_Click(object sender, EventArgs e)
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Stores the ids of everyone currently in the friend list as a new list in
                // DamageController.
                List<string> flist = new List<string>();
                foreach (ListViewItem item in lstFriends.Items)
                {
                    VKAPI.UserInfo uinfo = item.Tag as VKAPI.UserInfo;
                    flist.Add(uinfo.uid);
                }
                DamageController.saveFriendsList(flist);
                // The combo is refilled from storage so it shows the new list; the first entry
                // gets selected.
                cbActualUsersList.Items.Clear();
                List<DateTime> flists = DamageController.getFriendsLists();
                if (flists != null)
                {
                    foreach (DateTime item in flists)
                    {
                        cbActualUsersList.Items.Add(item);
                    }
                    if (cbActualUsersList.Items.Count > 0)
                    {
                        cbActualUsersList.SelectedIndex = 0;
                    }
                }
            }
            finally
            {
                Cursor.Current = old;
            }
        }

        private void btnDeleteActualUsersList_Click(object sender, EventArgs e)
        {
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (cbActualUsersList.SelectedItem != null)
                {
                    // Combo items are DateTime values that identify stored lists; that date is
                    // passed to the delete call.
                    DateTime dt = (DateTime)cbActualUsersList.SelectedItem;
                    DamageController.deleteFriendsList(dt);
                }
                // Reloaded even when nothing was selected, so the combo always shows what is in
                // storage.
                cbActualUsersList.Items.Clear();
                List<DateTime> fl = DamageController.getFriendsLists();
                if (fl != null)
                {
                    foreach (DateTime item in fl)
                    {
                        cbActualUsersList.Items.Add(item);
                    }
                    if (cbActualUsersList.Items.Count > 0)
                    {
                        cbActualUsersList.SelectedIndex = 0;
                    }
                }
            }
            finally
            {
                Cursor.Current = old;
            }
        }

        private void btnScanForDamage_Click(object sender, EventArgs e)
        {
            // Controls are turned off for the scan and turned back on in finally, even when no
            // list is selected and nothing is scanned.
            EnableForFriendsScan(false);
            stopScan = false;
            Cursor old = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (cbActualUsersList.SelectedItem != null)
                {
                    DateTime ldt = (DateTime)cbActualUsersList.SelectedItem;
                    DateTime dt = dtScanDamageFrom.Value;
                    // Damage per user id is taken from the chosen scan date up to today. Users are
                    // looked up in the list saved at the selected date.
                    Dictionary<string, int> damage = DamageController.getDamageForScan(ldt, dt, DateTime.Now.Date);
                    listBadUsers.Clear();
                    listGoodUsers.Clear();
                    int i = 0;
                    foreach (ListViewItem item in lstFriends.Items)
                    {
                        // DoEvents keeps the form responsive and lets a stop click set stopScan,
                        // which is checked right after.
                        DoEvents();
                        VKAPI.UserInfo uinfo = item.Tag as VKAPI.UserInfo;
                        if (stopScan)
                            break;
                        // Scrolls the list so the row being checked is visible.
                        lstFriends.EnsureVisible(i++);
                        // Checks run in order and the first match decides. A named white list
                        // comes first, then the general white list when enabled, then users absent
                        // from the damage data, and finally the threshold.
                        string wl = UserWhiteLists(uinfo);
                        if (wl != null)
                        {
                            AddGoodUser(uinfo, item);
                            // Column 4 holds the scan status text for each row.
                            item.SubItems[4].Text = string.Format("список \"{0}\"", wl);
                        }
                        else if (chkWhiteList.Checked && InWhiteList(uinfo.uid))
                        {
                            AddGoodUser(uinfo, item);
                            item.SubItems[4].Text = "белый список";
                        }
                        else if (!damage.ContainsKey(uinfo.uid))
                        {
                            AddGoodUser(uinfo, item);
                            item.SubItems[4].Text = "новичок";
                        }
                        else
                        {
                            int val = damage[uinfo.uid];
                            // Reaching the threshold counts as enough: with a threshold of 1000,
                            // 1000 passes and 999 fails.
                            if (val >= (int)nActualDamage.Value)
                            {
                                AddGoodUser(uinfo, item);
                                item.SubItems[4].Text = "ok";
                            }
                            else
                            {
                                AddBadUser(uinfo, item);
                                item.SubItems[4].Text = "ненауронил!";
                            }
                        }
                    }
                }
            }
            finally
            {
                EnableForFriendsScan(true);
                Cursor.Current = old;
            }
        }

        public void LoadLocation(XmlDocument doc)
        {
            int cx = XmlUtil.GetInt(doc, "data/location/cx", 0);
            int cy = XmlUtil.GetInt(doc, "data/location/cy", 0);
            // A size is applied only when both values are positive; missing entries read as 0 and
            // keep the current size.
            if (cx > 0 && cy > 0)
                this.Size = new Size(cx, cy);
        }

        public void LoadGiftSettings(XmlDocument doc)
        {
            // These tag names must match SaveGiftSettings exactly, including doNtSendRequestsGift.
            chkDontSendRequestsGift.Checked = XmlUtil.GetBool(doc, "data/gift/doNtSendRequestsGift");
            chkShowFriendsFromList.Checked = XmlUtil.GetBool(doc, "data/gift/showFriendsFromList");

            // Stored as 0, 1 or 2 for the three radio buttons, 2 by default. Any other value
            // leaves all three unchecked.
            var atype = XmlUtil.GetInt(doc, "data/gift/acceptGiftsType", 2);
            radioAcceptGifts0.Checked = atype == 0;
            radioAcceptGifts1.Checked = atype == 1;
            radioAcceptGifts2.Checked = atype == 2;

            var gtype = XmlUtil.GetInt(doc, "data/gift/giftType",0);
            // The combo selections are stored as indexes, so they depend on the combo items
            // keeping their order.
            cbGiftType.SelectedIndex = gtype;

            var gvalue = XmlUtil.GetInt(doc, "data/gift/giftValue", 0);
            cbGiftValue.SelectedIndex = gvalue;
            nGift.Value = XmlUtil.GetInt(doc, "data/gift/count", 1);
            txtAddRequestGift.Text = XmlUtil.GetString(doc, "data/gift/requestText");
        }

        public void SaveLocation(XmlDocument doc, XmlElement data)
        {
            // Only width and height are stored under location, not the window position.
            XmlElement xgift = doc.CreateElement("location");
            data.AppendChild(xgift);

            XmlElement xel = doc.CreateElement("cx");
            xel.InnerText = this.Size.Width.ToString();
            xgift.AppendChild(xel);
            xel = doc.CreateElement("cy");
            xel.InnerText = this.Size.Height.ToString();
            xgift.AppendChild(xel);
        }
        public void SaveGiftSettings(XmlDocument doc, XmlElement data)
        {
            XmlElement xgift = doc.CreateElement("gift");
            data.AppendChild(xgift);
            XmlElement xel = doc.CreateElement("doNtSendRequestsGift");
            xel.InnerText = chkDontSendRequestsGift.Checked ? "true" : "false";
            xgift.AppendChild(xel);

            // The first checked button wins, and 2 is the fallback when neither of the first two
            // is checked.
            var atype = radioAcceptGifts0.Checked ? 0
                : radioAcceptGifts1.Checked ? 1 
                : 2;

            xel = doc.CreateElement("acceptGiftsType");
            xel.InnerText = atype.ToString();
            xgift.AppendChild(xel);
            xel = doc.CreateElement("showFriendsFromList");
            xel.InnerText = chkShowFriendsFromList.Checked ? "true" : "false";
            xgift.AppendChild(xel);
            xel = doc.CreateElement("giftType");
            // With no selection the element is written with no text.
            xel.InnerText = cbGiftType.SelectedItem == null ? null : cbGiftType.SelectedIndex.ToString();
            xgift.AppendChild(xel);
            xel = doc.CreateElement("giftValue");
            xel.InnerText = cbGiftValue.SelectedItem == null ? null : cbGiftValue.SelectedIndex.ToString();
            xgift.AppendChild(xel);
            xel = doc.CreateElement("count");
            xel.InnerText = nGift.Value.ToString();
            xgift.AppendChild(xel);
            xel = doc.CreateElement("requestText");
            xel.InnerText = txtAddRequestGift.Text;
            xgift.AppendChild(xel);
        }
    }
}
