/*
 * Runs the guild pages of the main form and several list, keyboard and tray handlers. Most guild
 * actions post a form body with auth_key and id to universal.php on the host in ip, convert the
 * JSON reply to XML with JSONHelper, and read root/msg for the log. The member and join-request
 * handlers also read root/code, and the member handlers change local state only when that code is
 * 0. Member uids from replies are turned into display names with batched VKAPI.getUsers calls. The
 * other-guild list and the join-request list load lazily on the first visit to their tab, and the
 * join-request list re-sorts locally through the comparer held in currentGuildRequestsCompare.
 */
using BossManager.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using System.Runtime.Serialization.Json;

namespace BossManager
{
    /// <summary>
    /// Главная форма
    /// </summary>
    public partial class MainForm : Form
    {

        /// <summary>
        /// Removes every selected member of the own guild, one request per member, and drops the
        /// accepted ones from the list view and from userInfo.playerGuild.members.
        /// </summary>
        private void click_GuldMemberDelete(object sender, EventArgs arg)
        {
            ToolStripMenuItem toolStripMenuItem = (sender as ToolStripMenuItem);
            if (toolStripMenuItem == null)
            {
                return;
            }
            if (this.lstGuildList.SelectedItems.Count == 0)
            {
                return;
            }
            // Uids whose removal the server accepted are collected here and taken out of the
            // members collection only after the loop over the list view ends.
            List<string> list = new List<string>();
            foreach (ListViewItem listViewItem in this.lstGuildList.SelectedItems)
            {
                // Each row of lstGuildList carries its Member in Tag, and member.uid is the id
                // sent to the server.
                UserInfo.PlayerGuild.Member member = (listViewItem.Tag as UserInfo.PlayerGuild.Member);
                string rez = Post("http://" + ip + "/prison/universal.php?method=guild.deleteGuildMember", string.Format("method=guild.deleteGuildMember&key={0}&user={1}&member={2}", auth_key, id, member.uid));
                // An empty reply returns at once, so later selected members get no request and the
                // uid removal loop at the end does not run.
                if (string.IsNullOrEmpty(rez))
                {
                    return;
                }
                DoEvents();
                // Pauses 100 ms after each member, so five selected members add at least half a
                // second to the handler.
                Thread.Sleep(100);
                XmlDocument xml = JSONHelper.ConvertJSONToXML(rez);
                // If root/code is missing the value is -1, which counts as a failure below, so the
                // row stays in the list.
                int code = XmlUtil.GetInt(xml, "root/code", -1);
                string msg = XmlUtil.GetString(xml, "root/msg");
                ThreadAddLog(base.Handle, string.Format("Удалили из бригады {0} :{1}", member.ui.FullName, msg));
                if (code == 0)
                {
                    list.Add(member.uid);
                    this.lstGuildList.Items.Remove(listViewItem);
                }
            }
            foreach (string uid in list)
            {
                userInfo.playerGuild.members.Remove(uid);
            }
        }

        /// <summary>
        /// Gives every selected guild member the rank carried in the clicked menu item's Tag and
        /// updates their rows when the server accepts.
        /// </summary>
        private void click_GuldMemberRank(object sender, EventArgs arg)
        {
            ToolStripMenuItem toolStripMenuItem = (sender as ToolStripMenuItem);
            if (toolStripMenuItem == null)
            {
                return;
            }
            // The clicked ToolStripMenuItem's Tag holds the Rank to assign, and its id and name
            // are used below.
            UserInfo.PlayerGuild.Rank rank = (toolStripMenuItem.Tag as UserInfo.PlayerGuild.Rank);
            if (this.lstGuildList.SelectedItems.Count == 0)
            {
                return;
            }
            foreach (ListViewItem listViewItem in this.lstGuildList.SelectedItems)
            {
                UserInfo.PlayerGuild.Member member = (listViewItem.Tag as UserInfo.PlayerGuild.Member);
                string rez = Post("http://" + ip + "/prison/universal.php?method=guild.promoteGuildMember", string.Format("method=guild.promoteGuildMember&key={0}&user={1}&member={2}&rank={3}", auth_key, id, member.uid, rank.id));
                if (string.IsNullOrEmpty(rez))
                {
                    // An empty reply stops the whole loop, so later selected members keep their
                    // old rank.
                    return;
                }
                DoEvents();
                Thread.Sleep(100);
                XmlDocument xml = JSONHelper.ConvertJSONToXML(rez);
                int code = XmlUtil.GetInt(xml, "root/code", -1);
                string msg = XmlUtil.GetString(xml, "root/msg");
                ThreadAddLog(base.Handle, string.Format("Изменение ранга для {0} - {1}:{2}", member.ui.FullName, rank.name, msg));
                if (code == 0)
                {
                    // On code 0 the rank id is stored on the Member object and sub-items 2 and 3
                    // of the row show the new rank id and name, keeping the view and the model in
                    // step.
                    member.rankId = rank.id;
                    listViewItem.SubItems[2].Text = rank.id;
                    listViewItem.SubItems[3].Text = rank.name;
                }
            }
        }

        /// <summary>
        /// Builds a new two-entry context menu on each right-click over the guild search results.
        /// </summary>
        private void lstGuilsSearchResult_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                ToolStripMenuItem item = new ToolStripMenuItem("Сохранить список в файл", null, new EventHandler(this.click_SaveGuildList));
                // Both entries are enabled only while at least one result is selected, because
                // their handlers read SelectedItems[0].
                item.Enabled = (this.lstGuilsSearchResult.SelectedItems != null && this.lstGuilsSearchResult.SelectedItems.Count > 0);
                contextMenuStrip.Items.Add(item);
                ToolStripMenuItem item2 = new ToolStripMenuItem("Показать список бригады", null, new EventHandler(this.click_ShowGuildList));
                item2.Enabled = (this.lstGuilsSearchResult.SelectedItems != null && this.lstGuilsSearchResult.SelectedItems.Count > 0);
                contextMenuStrip.Items.Add(item2);
                contextMenuStrip.Show(this.lstGuilsSearchResult, e.Location);
            }
        }

        /// <summary>
        /// Fetches a guild's member list with guild.view, resolves the members through VKAPI and
        /// shows them in the temporary entry of the friends tab.
        /// </summary>
        public void ShowGuildList(string guildId, string guildName)
        {
            string rez = Post("http://" + ip + "/prison/universal.php?method=guild.view", string.Format("method=guild.view&pr=1&key={0}&user={1}&guildId={2}", auth_key, id, guildId));
            if (string.IsNullOrEmpty(rez))
            {
                return;
            }
            XmlDocument xmlDocument = JSONHelper.ConvertJSONToXML(rez);
            int code = XmlUtil.GetInt(xmlDocument, "root/code", -1);
            string msg = XmlUtil.GetString(xmlDocument, "root/msg");
            this.AddLog(string.Format("Получаем список бригады {0}:{1}", guildName, msg));
            // Any non-zero code, including -1 for a missing code, ends here after the message has
            // been logged.
            if (code != 0)
            {
                return;
            }
            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("root/guild/members/item");
            if (xmlNodeList == null || xmlNodeList.Count == 0)
            {
                return;
            }
            // Only the uid of each member item is kept, and VKAPI.getUsers turns the list into
            // user records for arrTempUsersList.
            List<string> list = new List<string>();
            foreach (XmlNode node in xmlNodeList)
            {
                string uid = XmlUtil.GetString(node, "uid");
                list.Add(uid);
            }
            this.arrTempUsersList = VKAPI.getUsers(list);
            this.tabControl1.SelectedTab = this.tabPage5;
            // Setting SelectedIndex to the value it already has does not raise
            // SelectedIndexChanged, so when Temp is already chosen the handler is called directly
            // to redraw with the new list.
            if (this.cbFriendsType.SelectedIndex == (int)FriendsType.Temp)
            {
                this.cbFriendsType_SelectedIndexChanged(this, EventArgs.Empty);
            }
            else
            {
                this.cbFriendsType.SelectedIndex = (int)FriendsType.Temp;
            }
            // The Temp entry is renamed after the guild, so for a guild named X it reads "Бригада
            // X".
            this.cbFriendsType.Items[(int)FriendsType.Temp] = string.Format("Бригада {0}", guildName);
        }

        /// <summary>
        /// Shows the members of the first selected search result, not of every selected result.
        /// </summary>
        private void click_ShowGuildList(object sender, EventArgs arg)
        {
            if (this.lstGuilsSearchResult.SelectedItems == null || this.lstGuilsSearchResult.SelectedItems.Count == 0)
            {
                return;
            }
            // Each search result row carries its AnotherGuild in Tag, set in AddAnotherGuildItem.
            MainForm.AnotherGuild anotherGuild = (this.lstGuilsSearchResult.SelectedItems[0].Tag as MainForm.AnotherGuild);
            this.ShowGuildList(anotherGuild.id, anotherGuild.name);
        }

        /// <summary>
        /// Requests the first selected guild's members with the same guild.view call as
        /// ShowGuildList and writes them to a text file the user picks.
        /// </summary>
        private void click_SaveGuildList(object sender, EventArgs arg)
        {
            if (this.lstGuilsSearchResult.SelectedItems == null || this.lstGuilsSearchResult.SelectedItems.Count == 0)
            {
                return;
            }
            MainForm.AnotherGuild anotherGuild = (this.lstGuilsSearchResult.SelectedItems[0].Tag as MainForm.AnotherGuild);
            string rez = Post("http://" + ip + "/prison/universal.php?method=guild.view", string.Format("method=guild.view&pr=1&key={0}&user={1}&guildId={2}", auth_key, id, anotherGuild.id));
            if (string.IsNullOrEmpty(rez))
            {
                return;
            }
            XmlDocument xmlDocument = JSONHelper.ConvertJSONToXML(rez);
            int code = XmlUtil.GetInt(xmlDocument, "root/code", -1);
            string msg = XmlUtil.GetString(xmlDocument, "root/msg");
            this.AddLog(string.Format("Получаем список бригады {0}:{1}", anotherGuild.name, msg));
            if (code != 0)
            {
                return;
            }
            XmlNodeList xmlNodeList = xmlDocument.SelectNodes("root/guild/members/item");
            if (xmlNodeList == null || xmlNodeList.Count == 0)
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            // FilterIndex is 1-based, so 2 selects the "All files" filter.
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            // The proposed name is built from the guild name, for example "Бригада X.txt" for
            // guild X.
            saveFileDialog.FileName = string.Format("Бригада {0}.txt", anotherGuild.name);
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                Stream stream;
                if ((stream = saveFileDialog.OpenFile()) != null)
                {
                    // The file is written in the Windows-1251 code page.
                    StreamWriter streamWriter = new StreamWriter(stream, Encoding.GetEncoding(1251));
                    foreach (XmlNode node in xmlNodeList)
                    {
                        string uid = XmlUtil.GetString(node, "uid");
                        int rank = XmlUtil.GetInt(node, "rank");
                        int activity = XmlUtil.GetInt(node, "activity");
                        streamWriter.WriteLine("http://vk.com/id{0} {1} {2}", uid, rank, activity);
                    }
                    streamWriter.Close();
                    stream.Close();
                }
            }
        }

        /// <summary>
        /// Builds the accept/reject context menu on right-click; the entries are always enabled,
        /// and with no selection their handlers send nothing but still reload the list.
        /// </summary>
        private void lstGuildRequests_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
                contextMenuStrip.Items.Add(new ToolStripMenuItem("Принять заявки", null, new EventHandler(this.click_AcceptGuildRequest)));
                contextMenuStrip.Items.Add(new ToolStripMenuItem("Отменить заявки", null, new EventHandler(this.click_RejectGuildRequest)));
                contextMenuStrip.Show(this.lstGuildRequests, e.X, e.Y);
            }
        }

        /// <summary>
        /// Accepts every selected join request and then reloads the list from the server so handled
        /// requests drop out.
        /// </summary>
        private void click_AcceptGuildRequest(object sender, EventArgs arg)
        {
            foreach (ListViewItem listViewItem in this.lstGuildRequests.SelectedItems)
            {
                MainForm.GuildRequest guildRequest = (listViewItem.Tag as MainForm.GuildRequest);
                if (guildRequest != null)
                {
                    ThreadAddLog(base.Handle, string.Format("Подтверждаем запрос от {0}", listViewItem.SubItems[0].Text));
                    // The request is rebuilt as a JSON object from the fields stored on the
                    // GuildRequest; doubled braces are literal braces in string.Format and only
                    // uid is quoted.
                    string request = string.Format("{{\"poison\":{0},\"talents\":{1},\"craft\":{2},\"expire\":{3},\"uid\":\"{4}\",\"achieves\":{5},\"gun\":{6},\"knife\":{7}}}", new object[]
					{
						guildRequest.poison,
						guildRequest.talents,
						guildRequest.craft,
						guildRequest.expire,
						guildRequest.uid,
						guildRequest.achieves,
						guildRequest.gun,
						guildRequest.knife
					});
                    // The JSON text goes into the request parameter as built, without URL
                    // escaping.
                    string rez = Post("http://" + ip + "/prison/universal.php?method=guild.acceptJoinRequest", string.Format("method=guild.acceptJoinRequest&key={0}&user={1}&request={2}", auth_key, id, request));
                    if (string.IsNullOrEmpty(rez))
                    {
                        // An empty reply returns before LoadGuildRequestsList, so the list on
                        // screen is not refreshed in that case.
                        return;
                    }
                    DoEvents();
                    Thread.Sleep(100);
                    XmlDocument xml = JSONHelper.ConvertJSONToXML(rez);
                    int code = XmlUtil.GetInt(xml, "root/code", -1);
                    string msg = XmlUtil.GetString(xml, "root/msg");
                    ThreadAddLog(base.Handle, msg);
                }
            }
            this.LoadGuildRequestsList();
        }

        /// <summary>
        /// Declines every selected join request with the same JSON body as acceptance, then reloads
        /// the list.
        /// </summary>
        private void click_RejectGuildRequest(object sender, EventArgs arg)
        {
            foreach (ListViewItem listViewItem in this.lstGuildRequests.SelectedItems)
            {
                MainForm.GuildRequest guildRequest = (listViewItem.Tag as MainForm.GuildRequest);
                if (guildRequest != null)
                {
                    ThreadAddLog(base.Handle, string.Format("Удаляем запрос от {0}", listViewItem.SubItems[0].Text));
                    string request = string.Format("{{\"poison\":{0},\"talents\":{1},\"craft\":{2},\"expire\":{3},\"uid\":\"{4}\",\"achieves\":{5},\"gun\":{6},\"knife\":{7}}}", new object[]
					{
						guildRequest.poison,
						guildRequest.talents,
						guildRequest.craft,
						guildRequest.expire,
						guildRequest.uid,
						guildRequest.achieves,
						guildRequest.gun,
						guildRequest.knife
					});
                    string rez = Post("http://" + ip + "/prison/universal.php?method=guild.declineJoinRequest", string.Format("method=guild.declineJoinRequest&key={0}&user={1}&request={2}", auth_key, id, request));
                    if (string.IsNullOrEmpty(rez))
                    {
                        return;
                    }
                    DoEvents();
                    Thread.Sleep(100);
                    XmlDocument xml = JSONHelper.ConvertJSONToXML(rez);
                    int code = XmlUtil.GetInt(xml, "root/code", -1);
                    string msg = XmlUtil.GetString(xml, "root/msg");
                    ThreadAddLog(base.Handle, msg);
                }
            }
            this.LoadGuildRequestsList();
        }

        /// <summary>
        /// Downloads pending join requests, attaches VK user records to them and passes them to
        /// LoadSortedGuildRequestsList.
        /// </summary>
        private void LoadGuildRequestsList()
        {
            // On the first call only, the name comparer becomes the default sort and the
            // column-click handler is attached; the null check keeps the handler from being
            // attached twice.
            if (this.currentGuildRequestsCompare == null)
            {
                this.currentGuildRequestsCompare = this.compareGuildRequestName;
                this.lstGuildRequests.ColumnClick += new ColumnClickEventHandler(this.lstGuildRequests_ColumnClick);
            }
            string rez = Post("http://" + ip + "/prison/universal.php?guild.getJoinRequests", string.Format("method=guild.getJoinRequests&key={0}&user={1}", auth_key, id));
            if (string.IsNullOrEmpty(rez))
            {
                return;
            }
            DoEvents();
            Thread.Sleep(100);
            XmlDocument xml = JSONHelper.ConvertJSONToXML(rez);
            XmlNodeList xmlNodeList = xml.SelectNodes("root/requests/item");
            List<string> list = new List<string>();
            // Requests are keyed by uid, and a uid appearing twice in one reply makes
            // Dictionary.Add throw.
            Dictionary<string, MainForm.GuildRequest> dictionary = new Dictionary<string, MainForm.GuildRequest>();
            foreach (XmlNode node in xmlNodeList)
            {
                MainForm.GuildRequest guildRequest = new MainForm.GuildRequest(node);
                list.Add(guildRequest.uid);
                dictionary.Add(guildRequest.uid, guildRequest);
            }
            VKAPI.UserInfo[] usersListByID = VKAPI.getUsers(list);
            VKAPI.UserInfo[] array = usersListByID;
            // Each VK record is matched back to its request by uid; a request with no match keeps
            // ui null and is shown by uid.
            for (int i = 0; i < array.Length; i++)
            {
                VKAPI.UserInfo uid = array[i];
                if (dictionary.ContainsKey(uid.uid))
                {
                    dictionary[uid.uid].ui = uid;
                }
            }
            // The dictionary values are copied into a list because List.Sort is used next, so the
            // enumeration order here does not matter.
            List<MainForm.GuildRequest> list2 = new List<MainForm.GuildRequest>();
            foreach (KeyValuePair<string, MainForm.GuildRequest> current in dictionary)
            {
                MainForm.GuildRequest value = current.Value;
                list2.Add(value);
            }
            this.LoadSortedGuildRequestsList(list2);
        }

        /// <summary>
        /// Clears and refills lstGuildRequests from the given list, sorted with the current
        /// comparer, storing each GuildRequest in its row's Tag.
        /// </summary>
        private void LoadSortedGuildRequestsList(List<MainForm.GuildRequest> list)
        {
            this.lstGuildRequests.Items.Clear();
            list.Sort(this.currentGuildRequestsCompare);
            foreach (MainForm.GuildRequest current in list)
            {
                // The column order here (name, talents, craft, achieves, knife, gun, poison,
                // expiry) must match the column indices handled in lstGuildRequests_ColumnClick.
                ListViewItem listViewItem = new ListViewItem(new string[]
				{
					(current.ui != null) ? current.ui.FullName : current.uid,
					current.talents.ToString(),
					current.craft.ToString(),
					current.achieves.ToString(),
					current.knife.ToString(),
					current.gun.ToString(),
					current.poison.ToString(),
					current.expireDate.ToString()
				});
                listViewItem.Tag = current;
                this.lstGuildRequests.Items.Add(listViewItem);
            }
        }

        /// <summary>
        /// Maps the clicked column to a comparer and re-sorts the rows already loaded, without
        /// another server request.
        /// </summary>
        private void lstGuildRequests_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            IComparer<MainForm.GuildRequest> comparer = null;
            if (e.Column == 0)
            {
                comparer = this.compareGuildRequestName;
            }
            else
            {
                if (e.Column == 1)
                {
                    comparer = this.compareGuildRequestTalent;
                }
                else
                {
                    if (e.Column == 2)
                    {
                        comparer = this.compareGuildRequestCraft;
                    }
                    else
                    {
                        if (e.Column == 3)
                        {
                            comparer = this.compareGuildRequestAchieves;
                        }
                        else
                        {
                            if (e.Column == 4)
                            {
                                comparer = this.compareGuildRequestKnife;
                            }
                            else
                            {
                                if (e.Column == 5)
                                {
                                    comparer = this.compareGuildRequestGun;
                                }
                                else
                                {
                                    if (e.Column == 6)
                                    {
                                        comparer = this.compareGuildRequestPoison;
                                    }
                                    else
                                    {
                                        if (e.Column == 7)
                                        {
                                            comparer = this.compareGuildRequestExpDate;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Clicking the column that already sorts the list changes nothing, so there is no
            // reverse order; a column index above 7 leaves comparer null and is also ignored.
            if (comparer != null && !object.ReferenceEquals(comparer, this.currentGuildRequestsCompare))
            {
                this.currentGuildRequestsCompare = comparer;
                // The rows' Tag objects are collected back into a list, so re-sorting works on the
                // loaded data only.
                List<MainForm.GuildRequest> list = new List<MainForm.GuildRequest>();
                foreach (ListViewItem listViewItem in this.lstGuildRequests.Items)
                {
                    list.Add(listViewItem.Tag as MainForm.GuildRequest);
                }
                this.LoadSortedGuildRequestsList(list);
            }
        }

        /// <summary>
        /// Loads the default other-guild list in two steps: guild.getPRList returns guild ids, and
        /// guild.search is then asked for those ids.
        /// </summary>
        private void LoadAnotherGuildList()
        {
            string rez = Post("http://" + ip + "/prison/universal.php?guild.getPRList", string.Format("method=guild.getPRList&key={0}&user={1}", auth_key, id));
            if (string.IsNullOrEmpty(rez))
            {
                return;
            }
            DoEvents();
            Thread.Sleep(100);
            XmlDocument xml = JSONHelper.ConvertJSONToXML(rez);
            // Joins the id items into a bracketed comma list, so ids 5 and 9 become "[5,9]"; each
            // id is appended as its raw text.
            StringBuilder stringBuilder = new StringBuilder();
            XmlNodeList xmlNodeList = xml.SelectNodes("root/ids/item");
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                string innerText = xmlNode.InnerText;
                if (stringBuilder.Length == 0)
                {
                    stringBuilder.Append("[" + innerText);
                }
                else
                {
                    stringBuilder.Append("," + innerText);
                }
            }
            stringBuilder.Append("]");
            rez = Post("http://" + ip + "/prison/universal.php?guild.search", string.Format("method=guild.search&key={0}&user={1}&ids={2}", auth_key, id, stringBuilder.ToString()));
            if (string.IsNullOrEmpty(rez))
            {
                return;
            }
            DoEvents();
            Thread.Sleep(100);
            xml = JSONHelper.ConvertJSONToXML(rez);
            XmlNodeList results = xml.SelectNodes("root/results/item");
            this.LoadAnotherGuildList(results);
        }

        /// <summary>
        /// Searches guilds by the typed name; with an empty or blank box it falls back to the
        /// default list from LoadAnotherGuildList.
        /// </summary>
        private void btnGuildSearch_Click(object sender, EventArgs e)
        {
            string text = this.txtGuildid.Text.Trim();
            if (text == "")
            {
                this.LoadAnotherGuildList();
                return;
            }
            // The name is percent-escaped because it goes into a form body where characters such
            // as & or = would split the parameters.
            text = Uri.EscapeDataString(text);
            string rez = Post("http://" + ip + "/prison/universal.php?guild.search", string.Format("method=guild.search&key={0}&user={1}&name={2}", auth_key, id, text));
            if (string.IsNullOrEmpty(rez))
            {
                return;
            }
            DoEvents();
            Thread.Sleep(100);
            XmlDocument xml = JSONHelper.ConvertJSONToXML(rez);
            XmlNodeList results = xml.SelectNodes("root/results/item");
            this.LoadAnotherGuildList(results);
        }

        /// <summary>
        /// Fills the guild search list from result nodes, resolving each guild's leader and founder
        /// to VK user records.
        /// </summary>
        private void LoadAnotherGuildList(XmlNodeList results)
        {
            this.lstGuilsSearchResult.Items.Clear();
            List<string> list = new List<string>();
            List<string> list2 = new List<string>();
            List<MainForm.AnotherGuild> list3 = new List<MainForm.AnotherGuild>();
            foreach (XmlNode node in results)
            {
                MainForm.AnotherGuild anotherGuild = new MainForm.AnotherGuild(node);
                list.Add(anotherGuild.leader);
                list2.Add(anotherGuild.founder);
                list3.Add(anotherGuild);
            }
            // Leaders and founders are looked up in two separate getUsers calls and merged into
            // one dictionary keyed by uid.
            VKAPI.UserInfo[] usersListByID = VKAPI.getUsers(list);
            VKAPI.UserInfo[] usersListByID2 = VKAPI.getUsers(list2);
            Dictionary<string, VKAPI.UserInfo> dictionary = new Dictionary<string, VKAPI.UserInfo>();
            VKAPI.UserInfo[] array = usersListByID;
            for (int i = 0; i < array.Length; i++)
            {
                VKAPI.UserInfo userInfo = array[i];
                // The ContainsKey guard skips uids already added, for example a person who is both
                // leader and founder, because Dictionary.Add would throw on a repeated key.
                if (!dictionary.ContainsKey(userInfo.uid))
                {
                    dictionary.Add(userInfo.uid, userInfo);
                }
            }
            array = usersListByID2;
            for (int i = 0; i < array.Length; i++)
            {
                VKAPI.UserInfo userInfo2 = array[i];
                if (!dictionary.ContainsKey(userInfo2.uid))
                {
                    dictionary.Add(userInfo2.uid, userInfo2);
                }
            }
            foreach (MainForm.AnotherGuild current in list3)
            {
                // A leader or founder with no VK record keeps a null ui field and shows as an
                // empty cell.
                if (dictionary.ContainsKey(current.leader))
                {
                    current.uiLeader = dictionary[current.leader];
                }
                if (dictionary.ContainsKey(current.founder))
                {
                    current.uiFounder = dictionary[current.founder];
                }
                this.AddAnotherGuildItem(current);
            }
        }

        /// <summary>
        /// Adds one guild row with nine columns and colours it by its recruitment and activity
        /// flags.
        /// </summary>
        private void AddAnotherGuildItem(MainForm.AnotherGuild guild)
        {
            ListViewItem listViewItem = new ListViewItem(new string[]
			{
				guild.id,
				guild.name,
				guild.level.ToString(),
				guild.description,
				guild.population.ToString(),
				(guild.uiLeader != null) ? guild.uiLeader.FullName : "",
				(guild.uiFounder != null) ? guild.uiFounder.FullName : "",
				guild.creationDate.ToShortDateString(),
				guild.recruitment ? "да" : "нет"
			});
            listViewItem.Tag = guild;
            // Recruiting guilds are blue, but an inactive guild turns red afterwards, so a
            // recruiting inactive guild ends up red.
            if (guild.recruitment)
            {
                listViewItem.ForeColor = Color.Blue;
            }
            if (!guild.active)
            {
                listViewItem.ForeColor = Color.Red;
            }
            this.lstGuilsSearchResult.Items.Add(listViewItem);
        }

        /// <summary>
        /// Loads each guild tab's data the first time that tab is shown.
        /// </summary>
        private void tabGuild_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (object.ReferenceEquals(this.tabGuild.SelectedTab, this.tabPage12) && !this.isAnotherGuildLoad)
            {
                // The flag is set before loading, so a load that fails or returns early is not
                // retried on later tab switches.
                this.isAnotherGuildLoad = true;
                this.LoadAnotherGuildList();
            }
            if (object.ReferenceEquals(this.tabGuild.SelectedTab, this.tabPage11) && !this.isGuildRequestsLoad)
            {
                this.isGuildRequestsLoad = true;
                this.LoadGuildRequestsList();
            }
        }

        /// <summary>
        /// Opens the profile of the user behind the focused join request; the wait cursor is
        /// restored in finally even if ShowUserInfo throws.
        /// </summary>
        private void lstGuildRequests_DoubleClick(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ListViewItem focusedItem = this.lstGuildRequests.FocusedItem;
                if (focusedItem != null)
                {
                    MainForm.GuildRequest guildRequest = (focusedItem.Tag as MainForm.GuildRequest);
                    if (guildRequest != null)
                    {
                        this.ShowUserInfo(guildRequest.uid);
                    }
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Shows a user's profile dialog and logs in to VK the first time it is needed.
        /// </summary>
        public void ShowUserInfo(string uid)
        {
            if (!this.isVKLogin)
            {
                // After a successful first login the friend lists are loaded and the friends view
                // is redrawn; a failed login leaves isVKLogin false, so the next call tries again.
                this.isVKLogin = VKAPI.Login();
                if (this.isVKLogin)
                {
                    this.LoadFriendLists();
                    this.cbFriendsType_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
            if (!this.isVKLogin)
            {
                return;
            }
            // ShowDialog is modal, so the handler returns only after the profile window closes.
            UserInfoForm userInfoForm = new UserInfoForm(uid);
            userInfoForm.ShowDialog();
        }

        /// <summary>
        /// Double-clicking a found guild opens its leader's profile, not the founder's.
        /// </summary>
        private void lstGuilsSearchResult_DoubleClick(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ListViewItem focusedItem = this.lstGuilsSearchResult.FocusedItem;
                if (focusedItem != null)
                {
                    MainForm.AnotherGuild anotherGuild = (focusedItem.Tag as MainForm.AnotherGuild);
                    if (anotherGuild != null)
                    {
                        this.ShowUserInfo(anotherGuild.leader);
                    }
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        private void lstGuildList_DoubleClick(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ListViewItem focusedItem = this.lstGuildList.FocusedItem;
                if (focusedItem != null)
                {
                    UserInfo.PlayerGuild.Member member = (focusedItem.Tag as UserInfo.PlayerGuild.Member);
                    if (member != null)
                    {
                        this.ShowUserInfo(member.uid);
                    }
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Double-clicking a chest race opponent opens that opponent's profile, taking the uid from
        /// the row's Tag.
        /// </summary>
        private void listChestRaceOpponents_DoubleClick(object sender, EventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ListViewItem focusedItem = this.listChestRaceOpponents.FocusedItem;
                if (focusedItem != null)
                {
                    MainForm.ChestRace.Opponent opponent = (focusedItem.Tag as MainForm.ChestRace.Opponent);
                    string uid = opponent.uid;
                    this.ShowUserInfo(uid);
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Ctrl+Up and Ctrl+Down move the selected combo entry one place; Ctrl+Delete,
        /// Ctrl+Backspace and Ctrl+D remove it.
        /// </summary>
        private void lstComboList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    string item = this.lstComboList.SelectedItem as string;
                    if (item == null)
                    {
                        return;
                    }
                    int targetIndex = this.lstComboList.SelectedIndex + ((e.KeyCode == Keys.Up) ? -1 : 1);
                    // At the ends the move is refused, for example Ctrl+Up on index 0 gives -1 and
                    // returns before the cost update.
                    if (targetIndex < 0 || targetIndex >= this.lstComboList.Items.Count)
                    {
                        return;
                    }
                    // The item is removed and then inserted at the target index; moving index 2
                    // down removes it, then inserts it at 3, which puts it after the entry that
                    // was at 3.
                    this.lstComboList.Items.RemoveAt(this.lstComboList.SelectedIndex);
                    this.lstComboList.Items.Insert(targetIndex, item);
                    this.lstComboList.SelectedIndex = targetIndex;
                    // Handled stops the ListBox from also moving the selection with the arrow key.
                    e.Handled = true;
                }
                else
                {
                    if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || e.KeyCode == Keys.D)
                    {
                        string item = this.lstComboList.SelectedItem as string;
                        if (item != null)
                        {
                            this.lstComboList.Items.RemoveAt(this.lstComboList.SelectedIndex);
                        }
                    }
                }
                // The combo cost is recalculated after any Ctrl key press that reaches here,
                // including removals and Ctrl with other keys.
                this.UpdateCombpCost();
            }
        }

        /// <summary>
        /// Applies the same Ctrl+arrow reordering and Ctrl+Delete/Backspace/D removal to the boss
        /// queue list, with no cost update afterwards.
        /// </summary>
        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
                {
                    MainForm.BossQueue bossQueue = (this.listBox1.SelectedItem as MainForm.BossQueue);
                    if (bossQueue == null)
                    {
                        return;
                    }
                    int targetIndex = this.listBox1.SelectedIndex + ((e.KeyCode == Keys.Up) ? -1 : 1);
                    if (targetIndex < 0 || targetIndex >= this.listBox1.Items.Count)
                    {
                        return;
                    }
                    // The queue entry is removed by reference and then inserted at the target
                    // position, as in lstComboList_KeyDown.
                    this.listBox1.Items.Remove(bossQueue);
                    this.listBox1.Items.Insert(targetIndex, bossQueue);
                    this.listBox1.SelectedIndex = targetIndex;
                    e.Handled = true;
                }
                else
                {
                    if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back || e.KeyCode == Keys.D)
                    {
                        MainForm.BossQueue bossQueue = (this.listBox1.SelectedItem as MainForm.BossQueue);
                        if (bossQueue != null)
                        {
                            this.listBox1.Items.Remove(bossQueue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps ChestRaceReject in step with the check boxes: a checked city's id is added once,
        /// an unchecked one is removed.
        /// </summary>
        private void lstChestRaceRejectCities_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            City city = (e.Item.Tag as City);
            if (e.Item.Checked && !ChestRaceReject.Contains(city.id))
            {
                ChestRaceReject.Add(city.id);
            }
            if (!e.Item.Checked && ChestRaceReject.Contains(city.id))
            {
                ChestRaceReject.Remove(city.id);
            }
        }

        /// <summary>
        /// Keeps WhiteLists in step with the checked friend lists, using the list id stored in each
        /// row's Tag; the Contains checks keep ids unique.
        /// </summary>
        private void lstFriendsLists_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            string listId = e.Item.Tag as string;
            if (e.Item.Checked && !WhiteLists.Contains(listId))
            {
                WhiteLists.Add(listId);
            }
            if (!e.Item.Checked && WhiteLists.Contains(listId))
            {
                WhiteLists.Remove(listId);
            }
        }

        /// <summary>
        /// Every edit of the search box calls SearchFriend with 0.
        /// </summary>
        private void txtFriend_TextChanged(object sender, EventArgs e)
        {
            this.SearchFriend(0);
        }

        /// <summary>
        /// A single click on the tray icon brings the form to the front only while it is visible.
        /// </summary>
        private void notifyIconBM_Click(object sender, EventArgs e)
        {
            if (!this.Visible)
            {
                return;
            }
            base.Activate();
        }

        /// <summary>
        /// A double click toggles the window: a visible form is minimized, which makes
        /// MainForm_Resize hide it, and a hidden form is shown, restored and activated.
        /// </summary>
        private void notifyIconBM_DoubleClick(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                WindowState = FormWindowState.Minimized;
                return;
            }
            base.Show();
            WindowState = FormWindowState.Normal;
            base.Activate();
        }

        /// <summary>
        /// Hides the form whenever it is minimized; notifyIconBM_DoubleClick brings it back.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == WindowState)
            {
                base.Hide();
            }
        }

        /// <summary>
        /// Delete alone, with no modifier keys since KeyData is compared exactly, removes the
        /// selected users from WhiteList by uid and then redraws the list.
        /// </summary>
        private void lstWhiteList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                foreach (ListViewItem listViewItem in this.lstWhiteList.SelectedItems)
                {
                    VKAPI.UserInfo userInfo = listViewItem.Tag as VKAPI.UserInfo;
                    WhiteList.Remove(userInfo.uid);
                }
                this.RefreshWhiteList();
            }
        }

        /// <summary>
        /// Opens the profile dialog for the first selected friend, passing the add/remove
        /// permissions, the request text and the target list.
        /// </summary>
        private void lstFriends_DoubleClick(object sender, EventArgs e)
        {
            if (this.lstFriends.SelectedItems.Count == 0)
            {
                return;
            }
            VKAPI.UserInfo userInfo = this.lstFriends.SelectedItems[0].Tag as VKAPI.UserInfo;
            object value = this.cbFriendListForAdd.SelectedItem;
            // In gift mode the selected gift is passed instead of the selected friend list.
            if (this.cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
            {
                value = this.cbGiftList.SelectedItem;
            }
            UserInfoForm userInfoForm = new UserInfoForm(userInfo, this.GetAddGoodAllow(userInfo), this.GetDelBadAllow(userInfo), this.txtAddRequest.Text, value);
            userInfoForm.ShowDialog();
        }

        /// <summary>
        /// Ctrl+Insert or Ctrl+C copies the whole first-cracked list, not only the selected rows,
        /// to the clipboard as text.
        /// </summary>
        private void lstFirstCracked_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && (e.KeyCode == Keys.Insert || e.KeyCode == Keys.C))
            {
                string report = "Первые разгадавшие комбо:\n";
                for (int i = 0; i < this.lstFirstCracked.Items.Count; i++)
                {
                    string bossAndLevel = this.lstFirstCracked.Items[i].SubItems[0].Text + " " + this.lstFirstCracked.Items[i].SubItems[1].Text;
                    string name = this.lstFirstCracked.Items[i].SubItems[2].Text;
                    string uid = this.lstFirstCracked.Items[i].Tag as string;
                    string profileUrl = "http://vk.com/id" + uid;
                    report = string.Concat(new string[]
					{
						report,
						bossAndLevel,
						": ",
						name,
						" ",
						profileUrl,
						"\n"
					});
                }
                // The clipboard is cleared first and then set as Unicode text so the Cyrillic
                // header survives.
                Clipboard.Clear();
                Clipboard.SetText(report, TextDataFormat.UnicodeText);
            }
        }
    }
}
