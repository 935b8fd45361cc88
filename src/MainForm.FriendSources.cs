/*
 * Fills the friends list view from whichever source the friends-type combo selects: own friends,
 * incoming or outgoing requests, followers, group members, another user's friends, a text file,
 * two VK boards, guild members, gift senders or a temporary clipboard list. Most sources are
 * cached in a form field the first time they are fetched. Raw link text is reduced to uids and
 * resolved in one batch through VKAPI.getUsers, and LoadUsersList then renders the rows with each
 * UserInfo in the item's Tag. It also fetches the first-crackers combo table from the game server
 * and writes it to and reads it back from an XML document. It fills the friend-list combos and
 * builds the guild member table with activity and damage figures, using the shared caches,
 * userGiftInfoList and DungeonMemberRatingList.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Data.SqlClient;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Media;
using System.Xml.Serialization;
using System.Runtime.Serialization.Json;
using ADOX;

using Expression = System.Linq.Expressions.Expression;

namespace BossManager
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Opens the user card for the focused first-crackers row. The row's Tag holds a plain uid
        /// string, set by btnResreshFirstCracked_Click or LoadFirstCracked. The wait cursor is
        /// restored in finally even if ShowUserInfo throws.
        /// </summary>
        void lstFirstCracked_DoubleClick(object sender, EventArgs e)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ListViewItem lvi = lstFirstCracked.FocusedItem;
                if (lvi != null)
                {
                    string uid = lvi.Tag as string;
                    ShowUserInfo(uid);
                }
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }
        
        /// <summary>
        /// Reuses the friends-type handler, so a change of list type reloads or clears the friends
        /// list under the new mode.
        /// </summary>
        void cbListType_SelectedIndexChanged(object sender, EventArgs e)
        {
            cbFriendsType_SelectedIndexChanged(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Resolves a user's friend status in stages, treating Error as "unknown" at each one: the
        /// VKAPI cache first, then the status implied by the selected source, then the status
        /// already stored on the user object, and only then a live areFriends query. For example,
        /// if the cache returns Error and the combo is on Followers, the method returns InRequest
        /// without any network call.
        /// </summary>
        public VKAPI.FriendStatus FriendStatus(VKAPI.UserInfo ui)
        {
            VKAPI.FriendStatus fs = VKAPI.areFriendsCache(ui.uid);
            if (fs != VKAPI.FriendStatus.Error)
                return fs;
            // Only Friends, Requests, Followers and OutRequests imply a status; every other source
            // falls through to the per-user value.
            int i = cbFriendsType.SelectedIndex;
            if (i == (int)FriendsType.Friends)
            {
                return VKAPI.FriendStatus.Friend;
            }
            else if (i == (int)FriendsType.Requests || i == (int)FriendsType.Followers)
            {
                return VKAPI.FriendStatus.InRequest;
            }
            else if (i == (int)FriendsType.OutRequests)
            {
                return VKAPI.FriendStatus.OutRequest;
            }
            if (ui.fs != VKAPI.FriendStatus.Error)
                return ui.fs;
            VKAPI.FriendStatus status = VKAPI.areFriends(ui.uid);
            return status;
        }
        
        /// <summary>
        /// Builds the temporary list from clipboard text, one uid or profile link per line, and
        /// shows it at once whatever source is selected. The result replaces arrTempUsersList, so
        /// the Temp source shows it later as well.
        /// </summary>
        private void ReadFromClipboard()
        {
            string s = Clipboard.GetText();
            string[] arr = s.Split('\n');
            List<string> listUids = new List<string>();
            for (int i = 0; i < arr.Length; i++)
            {
                string uid = arr[i].Trim();
                if (!string.IsNullOrEmpty(uid))
                {
                    string prefix = "http://vk.com/";
                    if (uid.StartsWith(prefix))
                        uid = uid.Substring(prefix.Length);
                    prefix = "https://vk.com/";
                    if (uid.StartsWith(prefix))
                        uid = uid.Substring(prefix.Length);
                    prefix = "id";
                    if (uid.StartsWith(prefix))
                        uid = uid.Substring(prefix.Length);
                    prefix = "vk.com/";
                    if (uid.StartsWith(prefix))
                        uid = uid.Substring(prefix.Length);
                    // Keeps only the first space- or tab-separated token, so any name or note
                    // after the uid is dropped.
                    uid = uid.Split(new char[] { ' ', '\t' })[0];
                    listUids.Add(uid);
                }
            }
            arrTempUsersList = VKAPI.getUsers(listUids);
            LoadUsersList(arrTempUsersList);
        }
        
        /// <summary>
        /// Central reload for the friends tab. It is ignored while the combo is hidden. It resets
        /// the start-from box and the good and bad results. Under the BadGood list type it loads
        /// the selected source, fetching it only when its cache field is null; under any other list
        /// type it just empties the list. Afterwards it switches the tab page and sets the button
        /// states for the new source.
        /// </summary>
        private void cbFriendsType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!cbFriendsType.Visible)
                return;
            txtStartFrom.Text = "";
            // When AllowListType turns the list-type combo off, it is forced back to BadGood, so
            // the branch below loads a list.
            cbListType.Enabled = AllowListType;
            if (!cbListType.Enabled)
                cbListType.SelectedIndex = (int)ListType.BadGood;
            listGoodUsers.Clear();
            listBadUsers.Clear();
            lblBad.Text = "";
            lblGood.Text = "";
            lblBadGift.Text = "";
            lblGoodGift.Text = "";
            lblScanList.Text = "Добавлять в список друзей:";
            // The label wording changes only for the Friends source; every other source keeps the
            // "add to friends list" text.
            if (cbFriendsType.SelectedIndex == (int)FriendsType.Friends)
            {
                lblScanList.Text = "Показывать список друзей:";
            }
            if (cbListType.SelectedIndex == (int)ListType.BadGood)
            {
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Friends)
                {
                    // The friend list chosen in cbFriendListForAdd at the moment of the first load
                    // decides which friends are cached. Its leading empty-string entry is not a
                    // FriendsList, so the as-cast yields null and the whole friend list is
                    // fetched. A later change of the combo has no effect until arrFriends is null
                    // again.
                    if (arrFriends == null)
                    {
                        VKAPI.FriendsList list = cbFriendListForAdd.SelectedItem as VKAPI.FriendsList;
                        if (list != null)
                        {
                            arrFriends = VKAPI.getFriendsLid(list.lid);
                        }
                        else
                        {
                            arrFriends = VKAPI.getFriends();
                        }
                    }
                    LoadUsersList(arrFriends);
                }
                else if (cbFriendsType.SelectedIndex == (int)FriendsType.Requests)
                {
                    if (arrRequests == null)
                    {
                        arrRequests = VKAPI.getRequests();
                    }
                    LoadUsersList(arrRequests);
                }
                else if (cbFriendsType.SelectedIndex == (int)FriendsType.Followers)
                {
                    if (arrFollowers == null)
                    {
                        arrFollowers = VKAPI.getFollowers();
                    }
                    LoadUsersList(arrFollowers);
                }
                else if (cbFriendsType.SelectedIndex == (int)FriendsType.Members)
                {
                    // The shared txtGroupID box is read as a group id here and as a user id in the
                    // UserFriends branch, and the label is changed to match. Because the result is
                    // cached, a new id in the box only applies once arrGroupMembers is null again.
                    lblGroupUserId.Text = "Группа";
                    if (arrGroupMembers == null)
                    {
                        arrGroupMembers = VKAPI.getGroupMembers(txtGroupID.Text);
                    }
                    LoadUsersList(arrGroupMembers);
                }
                else if (cbFriendsType.SelectedIndex == (int)FriendsType.UserFriends)
                {
                    lblGroupUserId.Text = "Пользователь";
                    if (arrUserFriends == null)
                    {
                        arrUserFriends = VKAPI.getFriends(txtGroupID.Text);
                    }
                    LoadUsersList(arrUserFriends);
                }
                else if (cbFriendsType.SelectedIndex == (int)FriendsType.ListFromFile)
                {
                    // The file is asked for only while arrFromFile is null. If the dialog is
                    // cancelled the field stays null, LoadUsersList(null) just empties the list,
                    // and the dialog appears again on the next selection.
                    if (arrFromFile == null)
                    {
                        List<string> listUids = new List<string>();

                        OpenFileDialog openFileDialog1 = new OpenFileDialog();
                        openFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
                        // Filter indexes are 1-based, so 2 preselects "All files".
                        openFileDialog1.FilterIndex = 2;
                        openFileDialog1.RestoreDirectory = true;

                        if (openFileDialog1.ShowDialog() == DialogResult.OK)
                        {
                            Stream myStream;
                            if ((myStream = openFileDialog1.OpenFile()) != null)
                            {
                                // The file is read with code page 1251.
                                using (StreamReader sr = new StreamReader(myStream, Encoding.GetEncoding(1251)))
                                {
                                    // Peek returns -1 at the end of the stream, which ends the
                                    // loop.
                                    while (sr.Peek() >= 0)
                                    {
                                        string uid = sr.ReadLine().Trim();
                                        // A line that is exactly "id100000001" is skipped. Other
                                        // non-empty lines go through the same prefix stripping and
                                        // first-token rule as ReadFromClipboard.
                                        if (uid != "id100000001" && !string.IsNullOrEmpty(uid))
                                        {
                                            string prefix = "http://vk.com/";
                                            if (uid.StartsWith(prefix))
                                                uid = uid.Substring(prefix.Length);
                                            prefix = "https://vk.com/";
                                            if (uid.StartsWith(prefix))
                                                uid = uid.Substring(prefix.Length);
                                            prefix = "id";
                                            if (uid.StartsWith(prefix))
                                                uid = uid.Substring(prefix.Length);
                                            prefix = "vk.com/";
                                            if (uid.StartsWith(prefix))
                                                uid = uid.Substring(prefix.Length);
                                            uid = uid.Split(new char[] { ' ', '\t' })[0];
                                            listUids.Add(uid);
                                        }
                                    }
                                }
                                myStream.Close();
                                arrFromFile = VKAPI.getUsers(listUids);
                            }
                        }

                    }
                    LoadUsersList(arrFromFile);
                }
                else if (cbFriendsType.SelectedIndex == (int)FriendsType.OutRequests)
                {
                    if (arrOutRequests == null)
                    {
                        arrOutRequests = VKAPI.getOutRequests();
                    }
                    LoadUsersList(arrOutRequests);
                }
                // These are plain ifs rather than else-ifs, but each compares SelectedIndex with a
                // different FriendsType value, so at most one branch runs.
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Throw)
                {
                    // LoadFromCourt fetches the board only the first time; later selections reuse
                    // arrFromCourt.
                    LoadFromCourt();
                    LoadUsersList(arrFromCourt);
                }
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Guild)
                {
                    // The guild list is not cached. It is rebuilt from
                    // userInfo.playerGuild.members on every selection, which requires playerGuild
                    // to be non-null here.
                    VKAPI.UserInfo[] arr = new VKAPI.UserInfo[userInfo.playerGuild.members.Count];
                    int i = 0;
                    foreach (KeyValuePair<string, UserInfo.PlayerGuild.Member> kvp in userInfo.playerGuild.members)
                    {
                        arr[i++] = kvp.Value.ui;
                    }
                    LoadUsersList(arr);
                }
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
                {
                    if (arrGiftUsersList == null)
                    {
                        // The gift list is built once. GetGiftUsersList pages through the server
                        // inbox, so it is kept in arrGiftUsersList for later selections.
                        arrGiftUsersList = GetGiftUsersList();
                    }
                    LoadUsersList(arrGiftUsersList);
                }
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Temp)
                {
                    if (arrTempUsersList == null)
                    {
                        // Until ReadFromClipboard fills it, the Temp source shows an empty list.
                        arrTempUsersList = new VKAPI.UserInfo[0];
                    }
                    LoadUsersList(arrTempUsersList);
                }
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Motherfukers)
                {
                    // As with the court board, LoadMothefuckers fetches only while arrMotherfucker
                    // is null.
                    LoadMothefuckers();
                    LoadUsersList(arrMotherfucker);
                }
            }
            else
            {
                // Other list types show no rows, but the group or user label is still set so the
                // id box reads correctly.
                lstFriends.Items.Clear();
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Members)
                {
                    lblGroupUserId.Text = "Группа";
                }
                else if (cbFriendsType.SelectedIndex == (int)FriendsType.UserFriends)
                {
                    lblGroupUserId.Text = "Пользователь";
                }

            }
            // The Gift source uses tabPage20 in place of tabPage14. The selected tab is swapped
            // whenever it is the one that does not fit the source, and the enabled flags below
            // lock out the other page.
            if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
            {
                if (tabFriends.SelectedTab == tabPage14)
                    tabFriends.SelectedTab = tabPage20;
            }
            else if (tabFriends.SelectedTab == tabPage20)
                tabFriends.SelectedTab = tabPage14;
            // The good and bad results and their labels are cleared again after the list is
            // loaded, so no counts from the previous source remain.
            listGoodUsers.Clear();
            listBadUsers.Clear();
            lblGood.Text = lblBad.Text = "";
            lblGoodGift.Text = lblBadGift.Text = "";
            // The button states are read from properties after the source is loaded. Vote5 is
            // enabled only for the Friends source.
            btnDelBad.Enabled = DelBadAllow;
            btnAddGood.Enabled = AddGoodAllow;
            btnVote5.Enabled = cbFriendsType.SelectedIndex == (int)FriendsType.Friends;
            btnSaveFriendsList.Enabled = CheckDamageAllow;
            btnDeleteActualUsersList.Enabled = CheckDamageAllow;
            btnScanForDamage.Enabled = AllowDamageCount;
            btnDamageSettings.Enabled = AllowDamageCount;
            btnDamageReport.Enabled = AllowDamageCount;
            if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
            {
                tabPage14.Enabled = false;
                tabPage20.Enabled = true;
            }
            else
            {
                tabPage14.Enabled = true;
                tabPage20.Enabled = false;

            }
        }

        /// <summary>
        /// Builds the gift-senders list. It first runs btRefresh_Click so that
        /// userInfo.newGiftsCount is current, then pages through gifts.getInbox, collecting
        /// unaccepted gifts until that count is used up or a page comes back empty. It then appends
        /// users from giftoutrequests.xml and, optionally, friends from the chosen gift list, each
        /// with a message saying why they appear.
        /// </summary>
        public VKAPI.UserInfo[] GetGiftUsersList()
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            VKAPI.UserInfo[] arrUin;
            try
            {
                btRefresh_Click(this, EventArgs.Empty);

                // userGiftInfoList is rebuilt from scratch, so any sender whose gifts are no
                // longer pending drops out.
                userGiftInfoList.Clear();
                int nPage = 0;
                int n = userInfo.newGiftsCount;
                List<GiftInfo> sendedUsers = new List<GiftInfo>();
                List<string> listUids = new List<string>();
                // For example, with newGiftsCount of 3: page 0 holds two unaccepted gifts, so n
                // becomes 1 and nPage becomes 1; page 1 holds one, so n becomes 0 and the loop
                // ends. A page holding only accepted gifts does not lower n, so the loop moves on
                // to the next page.
                while (n > 0)
                {
                    string sResult = Post(string.Format("http://{0}/prison/universal.php?gifts.getInbox", ip),
                                    string.Format("method=gifts.getInbox&key={0}&user={1}&page={2}", auth_key, id, nPage));
                    // Keeps the UI responsive and puts a 100 ms gap between page requests.
                    DoEvents();
                    Thread.Sleep(100);
                    XmlDocument doc = JSONHelper.ConvertJSONToXML(sResult);
                    XmlNodeList nodeList = doc.SelectNodes("root/item");
                    if (nodeList.Count == 0)
                        break;
                    foreach (XmlNode xmlNode in nodeList)
                    {
                        GiftInfo gift = new GiftInfo(xmlNode);
                        if (gift.accepted == 0)
                        {
                            sendedUsers.Insert(0, gift);
                            // Each sender is added to listUids only once, so the lookup below asks
                            // for distinct uids.
                            if (!listUids.Contains(gift.sender_uid))
                                listUids.Add(gift.sender_uid);
                            UserGiftInfo ugi = null;
                            if (userGiftInfoList.ContainsKey(gift.sender_uid))
                            {
                                ugi = userGiftInfoList[gift.sender_uid];
                            }
                            else
                            {
                                ugi = new UserGiftInfo(gift.sender_uid);
                                userGiftInfoList.Add(gift.sender_uid, ugi);
                            }
                            // Gifts are inserted at the front, so each sender's listGift ends up
                            // in reverse server order.
                            ugi.listGift.Insert(0, gift);
                            n--;
                        }
                    }
                    // The page is advanced only while unaccepted gifts are still expected.
                    if (n > 0)
                        nPage++;
                }
                VKAPI.UserInfo[] arr = VKAPI.getUsers(listUids.ToArray());
                List<VKAPI.UserInfo> arrList = new List<VKAPI.UserInfo>();
                foreach (var ui in arr)
                {
                    // The user's message is taken from UserGiftInfo.Message, built from the gifts
                    // collected above.
                    if (userGiftInfoList.ContainsKey(ui.uid))
                    {
                        ui.message = userGiftInfoList[ui.uid].Message;
                    }
                    arrList.Add(ui);
                }
                
                // Adds the uids stored in giftoutrequests.xml, giving each the note that a request
                // was sent. If the file is missing or invalid, or a lookup fails, the empty catch
                // leaves the list without these entries, and giftRequests keeps whatever was read
                // before the failure.
                try
                {
                    giftRequests.Clear();
                    XmlDocument outRequestsDoc = new XmlDocument();
                    outRequestsDoc.XmlResolver = null;
                    outRequestsDoc.Load("giftoutrequests.xml");
                    XmlNodeList nodeListOutRequests = outRequestsDoc.SelectNodes("data/uid");
                    foreach (XmlNode node in nodeListOutRequests)
                    {
                        string uid = node.InnerText;
                        giftRequests.Add(uid);
                    }
                    arr = VKAPI.getUsers(giftRequests.ToArray());
                    foreach (var ui in arr)
                    {
                        // Users already in the list, as List.Contains judges them, keep their gift
                        // message and are not added twice.
                        if (!arrList.Contains(ui))
                        {
                            ui.message = "была отправлена заявка";
                            arrList.Add(ui);
                        }
                    }
                }
                catch{}
                
                // When the checkbox is on, friends from the list chosen in cbGiftList are appended
                // with the message "друг". If no FriendsList is selected, nothing is added.
                if (chkShowFriendsFromList.Checked)
                {
                    VKAPI.FriendsList fl = cbGiftList.SelectedItem as VKAPI.FriendsList;
                    if(fl != null) {
                        arr = VKAPI.getFriendsLid(fl.lid);
                        foreach (var ui in arr)
                        {
                            if (!arrList.Contains(ui))
                            {
                                ui.message = "друг";
                                arrList.Add(ui);
                            }
                        }
                    }
                }
                
                
                arrUin = arrList.ToArray();
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            return arrUin;
        }

        /// <summary>
        /// Loads the court board only once; later calls return at once. After a one-second pause it
        /// fetches the board text, reduces each line to a uid, resolves them, and stores the users
        /// in arrFromCourt and their uids in fromCourtList.
        /// </summary>
        public void LoadFromCourt()
        {
            if (arrFromCourt == null)
            {
                Thread.Sleep(1000);
                string s = VKAPI.GetBoard("54558199", "28467394");
                string[] arr = s.Split('\n');
                List<string> listUids = new List<string>();
                foreach (string uid in arr)
                {
                    string id = uid.Trim();
                    if (!string.IsNullOrEmpty(id))
                    {
                        string prefix = "http://vk.com/";
                        int index = id.IndexOf(prefix);
                        if (index >= 0)
                            id = id.Substring(index + prefix.Length);
                        prefix = "https://vk.com/";
                        index = id.IndexOf(prefix);
                        if (index >= 0)
                            id = id.Substring(index + prefix.Length);
                        prefix = "vk.com/";
                        index = id.IndexOf(prefix);
                        if (index >= 0)
                            id = id.Substring(index + prefix.Length);
                        prefix = "id";
                        index = id.IndexOf(prefix);
                        if (index == 0)
                            id = id.Substring(index + prefix.Length);
                        id = id.Split(new char[] { ' ', '\t' })[0];
                        listUids.Add(id);
                    }
                }
                arrFromCourt = VKAPI.getUsers(listUids);
                // fromCourtList is filled from the resolved users, so it holds only the uids
                // getUsers returned, not the raw board lines.
                fromCourtList = new List<string>();
                foreach (VKAPI.UserInfo ui in arrFromCourt) fromCourtList.Add(ui.uid);
            }
        }

        /// <summary>
        /// Does the same as LoadFromCourt for a different board, storing the users in
        /// arrMotherfucker and their uids in MotherfuckerList. It also cuts each uid at ';', so
        /// "id7;note" yields "7".
        /// </summary>
        public void LoadMothefuckers()
        {
            if (arrMotherfucker == null)
            {
                Thread.Sleep(1000);
                string s = VKAPI.GetBoard("59353663", "29050881");
                string[] arr = s.Split('\n');
                List<string> listUids = new List<string>();
                foreach (string uid in arr)
                {
                    string id = uid.Trim();
                    if (!string.IsNullOrEmpty(id))
                    {
                        string prefix = "http://vk.com/";
                        int index = id.IndexOf(prefix);
                        if (index >= 0)
                            id = id.Substring(index + prefix.Length);
                        prefix = "https://vk.com/";
                        index = id.IndexOf(prefix);
                        if (index >= 0)
                            id = id.Substring(index + prefix.Length);
                        prefix = "vk.com/";
                        index = id.IndexOf(prefix);
                        if (index >= 0)
                            id = id.Substring(index + prefix.Length);
                        prefix = "id";
                        index = id.IndexOf(prefix);
                        if (index == 0)
                            id = id.Substring(index + prefix.Length);
                        id = id.Split(new char[] { ';', ' ', '\t' })[0];
                        listUids.Add(id);
                    }
                }
                arrMotherfucker = VKAPI.getUsers(listUids);
                MotherfuckerList = new List<string>();
                foreach (VKAPI.UserInfo ui in arrMotherfucker) MotherfuckerList.Add(ui.uid);
            }
        }

        /// <summary>
        /// Renders users into lstFriends. Each row holds its 1-based position, uid, name, online
        /// state, message and an empty last column, and the Tag holds the UserInfo. The sorter is
        /// removed first, so the rows keep the array's order. A null array leaves the list empty
        /// and the count label unchanged.
        /// </summary>
        private void LoadUsersList(VKAPI.UserInfo[] arr)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                ClearDamageInfoInFriendsList();
                lstFriends.Items.Clear();
                lstFriends.ListViewItemSorter = null;
                if (arr == null) return;
                for (int i = 0; i < arr.Length; i++)
                {
                    // Online takes precedence, so a user flagged as both online and deactivated
                    // shows as "online". The row is still drawn brown below.
                    string sOnline = arr[i].online?"online":arr[i].deactivated?"deactivated":"";
                    string name = arr[i].FullName;
                    // Guild members are marked with a leading "* ". The check is skipped when the
                    // player has no guild.
                    if (userInfo.playerGuild != null && userInfo.playerGuild.members.ContainsKey(arr[i].uid))
                    {
                        name = "* " + name;
                    }
                    ListViewItem lvi = new ListViewItem(new string[] { (i + 1).ToString(), arr[i].uid, name, sOnline });
                    if (arr[i].deactivated)
                        lvi.ForeColor = Color.Brown;
                    // The message column always exists, as an empty string when there is no
                    // message, so the column count is the same for every row.
                    if (arr[i].message != null)
                    {
                        lvi.SubItems.Add(string.Format("{0}", arr[i].message));
                    }
                    else
                    {
                        lvi.SubItems.Add("");
                    }
                    lvi.SubItems.Add("");
                    lvi.Tag = arr[i];
                    lstFriends.Items.Add(lvi);
                }
                lblFriendsCount.Text = lstFriends.Items.Count.ToString();
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }
        
        /// <summary>
        /// Fetches the first-crackers table with getBoss and parses the reply directly as XML. If
        /// it holds no combos, the list and its load time are left as they were. Each combo is read
        /// into parallel arrays indexed like nodeList, the sender names are resolved in one batch,
        /// and then the rows are filled.
        /// </summary>
        private void btnResreshFirstCracked_Click(object sender, EventArgs e)
        {
            string sResult = Post(string.Format("http://{0}/prison/universal.php?getBoss", ip), 
                            string.Format("method=getBoss&key={0}&user={1}", auth_key, id));
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(sResult);
            XmlNodeList nodeList = doc.SelectNodes("data/first_crackers/combo");
            if (nodeList.Count == 0) return;
            // The load time is stamped and the list is cleared before the combo_id check below. A
            // combo without an id therefore returns with the list already empty.
            firstCrackedLoadTime = DateTime.Now;
            lblFirstCrackedLoadTime.Text = firstCrackedLoadTime.ToString("dd MMMM yyyy HH:mm:ss");
            lblFirstCrackedLoadTimeTitle.Visible = true;
            lstFirstCracked.Items.Clear();
            string[] comboIds = new string[nodeList.Count];
            string[] uids = new string[nodeList.Count];
            string[] counts = new string[nodeList.Count];
            SpellCombo[] combos = new SpellCombo[nodeList.Count];
            string[] bosses = new string[nodeList.Count];
            List<string> listUids = new List<string>();
            for (int i = 0; i < nodeList.Count; i++)
            {
                XmlNode node = nodeList[i];
                comboIds[i] = XmlUtil.GetString(node, "combo_id");
                if (string.IsNullOrEmpty(comboIds[i])) return;
                string uid = XmlUtil.GetString(node, "uid");
                if(!listUids.Contains(uid))
                    listUids.Add(uid);
                uids[i] = XmlUtil.GetString(node, "uid");
                counts[i] = XmlUtil.GetString(node, "count");
                // The combo id selects a SpellCombo, and its boss key selects the boss name shown
                // in the first column.
                combos[i] = SpellComboList[comboIds[i]];
                bosses[i] = BossInfoList[combos[i].boss].name;
            }
            // Names are resolved in a single getUsers call with distinct uids.
            VKAPI.UserInfo[] arr = VKAPI.getUsers(listUids);
            Dictionary<string, VKAPI.UserInfo> listUin = new Dictionary<string, VKAPI.UserInfo>();
            for (int i = 0; i < arr.Length; i++)
            {
                listUin.Add(arr[i].uid, arr[i]);
            }
            for (int i = 0; i < nodeList.Count; i++)
            {
                // A uid that getUsers did not return is shown as the raw uid in place of a name.
                string full_name = listUin.ContainsKey(uids[i])?listUin[uids[i]].FullName:uids[i];
                // The columns are boss, level, name and count, the same order that
                // SaveFirstCracked writes and LoadFirstCracked reads back.
                ListViewItem lvi = new ListViewItem(new string[]{bosses[i], combos[i].levelName, full_name, counts[i]});
                lvi.Tag = uids[i];
                lstFirstCracked.Items.Add(lvi);
            }
        }

        /// <summary>
        /// Restores the first-crackers table saved by SaveFirstCracked. A missing loadTime resets
        /// the time to MinValue and hides its title. Rows are replaced only when the document holds
        /// at least one combo; otherwise the current rows stay.
        /// </summary>
        private void LoadFirstCracked(XmlDocument doc)
        {
            XmlNode node = doc.SelectSingleNode("data/firstCracked/loadTime");
            if (node != null)
            {
                // DateTime.Parse uses the current culture, which matches the plain ToString used
                // when saving.
                firstCrackedLoadTime = DateTime.Parse(node.InnerText);
                lblFirstCrackedLoadTime.Text = firstCrackedLoadTime.ToString("dd MMMM yyyy HH:mm:ss");
                lblFirstCrackedLoadTimeTitle.Visible = true;
            }
            else
            {
                firstCrackedLoadTime = DateTime.MinValue;
                lblFirstCrackedLoadTime.Text = "";
                lblFirstCrackedLoadTimeTitle.Visible = false;
            }
            XmlNodeList nodeList = doc.SelectNodes("data/firstCracked/combo");
            if (nodeList.Count > 0)
            {
                lstFirstCracked.Items.Clear();
                foreach (XmlNode comboNode in nodeList)
                {
                    string boss = XmlUtil.GetString(comboNode, "boss");
                    string levelName = XmlUtil.GetString(comboNode, "levelName");
                    string name = XmlUtil.GetString(comboNode, "name");
                    string count = XmlUtil.GetString(comboNode, "count");
                    string uid = XmlUtil.GetString(comboNode, "uid");
                    ListViewItem lvi = new ListViewItem(new string[] { boss, levelName, name, count });
                    lvi.Tag = uid;
                    lstFirstCracked.Items.Add(lvi);
                }
            }
        }
        
        /// <summary>
        /// Appends a firstCracked element under data with one combo element per row, reading the
        /// row's columns and its uid Tag. It writes nothing when the list is empty. loadTime is
        /// omitted when the time is MinValue, so a reload then hides the time title.
        /// </summary>
        private void SaveFirstCracked(XmlDocument doc, XmlElement data)
        {
            if (lstFirstCracked.Items.Count == 0) return;
            XmlElement firstCracked = doc.CreateElement("firstCracked");
            data.AppendChild(firstCracked);
            if (firstCrackedLoadTime != DateTime.MinValue)
            {
                XmlElement loadTime = doc.CreateElement("loadTime");
                firstCracked.AppendChild(loadTime);
                loadTime.InnerText = firstCrackedLoadTime.ToString();
            }
            foreach (ListViewItem lvi in lstFirstCracked.Items)
            {
                XmlElement combo = doc.CreateElement("combo");
                firstCracked.AppendChild(combo);

                XmlElement boss = doc.CreateElement("boss");
                boss.InnerText = lvi.Text;
                combo.AppendChild(boss);
                
                XmlElement levelName = doc.CreateElement("levelName");
                levelName.InnerText = lvi.SubItems[1].Text;
                combo.AppendChild(levelName);
                
                XmlElement name = doc.CreateElement("name");
                name.InnerText = lvi.SubItems[2].Text;
                combo.AppendChild(name);
                
                XmlElement count = doc.CreateElement("count");
                count.InnerText = lvi.SubItems[3].Text;
                combo.AppendChild(count);
                
                XmlElement uid = doc.CreateElement("uid");
                uid.InnerText = lvi.Tag as string;
                combo.AppendChild(uid);
            }
        }
        
        /// <summary>
        /// Reloads the friend lists from VKAPI into the lists view and both combos. The add combo
        /// gets a leading empty entry meaning "no list", while the gift combo has none. Each list's
        /// check mark comes from WhiteLists. The previous selections are then restored by matching
        /// lidForAdd and lidForAddGift; if nothing matches, the first item stays selected.
        /// </summary>
        private void LoadFriendLists()
        {
            arrFriendsLists = VKAPI.getLists();
            lstFriendsLists.Items.Clear();
            cbFriendListForAdd.Items.Clear();
            cbGiftList.Items.Clear();
            cbFriendListForAdd.Items.Add("");
            foreach (VKAPI.FriendsList fl in arrFriendsLists)
            {
                ListViewItem lvi = new ListViewItem(fl.name);
                lvi.Tag = fl.lid;
                lvi.Checked = WhiteLists.Contains(fl.lid);
                lstFriendsLists.Items.Add(lvi);
                cbFriendListForAdd.Items.Add(fl);
                cbGiftList.Items.Add(fl);
            }
            if (cbFriendListForAdd.Items.Count > 0) cbFriendListForAdd.SelectedIndex = 0;
            if (cbGiftList.Items.Count > 0) cbGiftList.SelectedIndex = 0;
            for(int i = 0; i < cbFriendListForAdd.Items.Count; i++)
            {
                // The type test skips the leading empty-string entry, which is not a FriendsList.
                if (cbFriendListForAdd.Items[i] is VKAPI.FriendsList)
                {
                    VKAPI.FriendsList fl = cbFriendListForAdd.Items[i] as VKAPI.FriendsList;
                    if (fl.lid == lidForAdd)
                    {
                        cbFriendListForAdd.SelectedIndex = i;
                        break;
                    }
                }
            }
            for (int i = 0; i < cbGiftList.Items.Count; i++)
            {
                if (cbGiftList.Items[i] is VKAPI.FriendsList)
                {
                    VKAPI.FriendsList fl = cbGiftList.Items[i] as VKAPI.FriendsList;
                    if (fl.lid == lidForAddGift)
                    {
                        cbGiftList.SelectedIndex = i;
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the guild member table. Each member's activity from guild.getUpdate becomes a
        /// percentage of guildInfo.activityNorm, for example 150 of 300 gives 50. With the dungeon
        /// box checked, dungeon ratings are loaded as well. An empty reply to either request
        /// returns without touching the table.
        /// </summary>
        private void LoadGuildList()
        {
            string sResult = Post(string.Format("http://{0}/prison/universal.php?guild.getUpdate", ip),
                                string.Format("method=guild.getUpdate&key={0}&user={1}", auth_key, id));
            if (string.IsNullOrEmpty(sResult))
            {
                return;
            }
            DoEvents();
            Thread.Sleep(100);
            XmlDocument doc = JSONHelper.ConvertJSONToXML(sResult);
            List<UserInfo.PlayerGuild.Member> actList = new List<UserInfo.PlayerGuild.Member>();
            XmlNodeList nodeList = doc.SelectNodes("root/activities/item");
            foreach (XmlNode node in nodeList)
            {
                string uid = XmlUtil.GetString(node, "uid");
                long actvity = XmlUtil.GetLong(node, "activity");
                // Activity entries for uids that are not in playerGuild.members are ignored, and
                // the table lists members in the order of the activities reply.
                if (userInfo.playerGuild.members.ContainsKey(uid))
                {
                    UserInfo.PlayerGuild.Member member = userInfo.playerGuild.members[uid];
                    // Integer arithmetic truncates the percentage, so 149 of 300 gives 49.
                    member.goodest = actvity * 100 / guildInfo.activityNorm;
                    actList.Add(member);
                }
            }
            // The ratings are cleared before the dungeon request. If that request comes back
            // empty, the method returns with the ratings empty and the table unchanged.
            DungeonMemberRatingList.Clear();
            string currentDungeon = null;
            if (chkInfoFromDungeon.Checked)
            {
                sResult = Post(string.Format("http://{0}/prison/universal.php?guild.getDungeonsInfo", ip),
                                    string.Format("method=guild.getDungeonsInfo&key={0}&user={1}", auth_key, id));
                if (string.IsNullOrEmpty(sResult))
                {
                    return;
                }
                doc = JSONHelper.ConvertJSONToXML(sResult);
                currentDungeon = XmlUtil.GetString(doc, "root/currentDungeon/dungeon", null);
                if (!string.IsNullOrEmpty(currentDungeon))
                {
                    long start = XmlUtil.GetLong(doc, "root/currentDungeon/start", 0);
                    // start is read as Unix time. The text built below names the dungeon through
                    // its DungeonList entry and is shown in place of the guild damage total.
                    DateTime dtStartDung = UnixTime(start);
                    currentDungeon = string.Format("Лагерь: {0} начат {1}", DungeonList[currentDungeon].name, dtStartDung);
                }
                XmlNodeList nodeListDungeon = doc.SelectNodes("root/currentDungeon/ratings/item");
                foreach (XmlNode node in nodeListDungeon)
                {
                    DungeonMemberRating dmr = new DungeonMemberRating();
                    dmr.uid = XmlUtil.GetString(node, "uid");
                    dmr.frags = XmlUtil.GetInt(node, "frags");
                    dmr.damage = XmlUtil.GetInt(node, "damage");
                    dmr.defense = XmlUtil.GetInt(node, "defense");
                    DungeonMemberRatingList.Add(dmr.uid, dmr);
                }
            }
            LoadSortedGuildMembersList(actList, currentDungeon);
        }
        /// <summary>
        /// Fills lstGuildList from the members that have activity. In dungeon mode columns 6 to 8
        /// show captures, damage and defense from DungeonMemberRatingList. Otherwise column 6 is
        /// squeezed to 1 pixel and blanked, and columns 7 and 8 show daily damage and total damage
        /// over nGuildCheckDays days.
        /// </summary>
        private void LoadSortedGuildMembersList(List<UserInfo.PlayerGuild.Member> actList, string currentDungeon)
        {
            if (chkInfoFromDungeon.Checked)
            {
                lstGuildList.Columns[6].Width = 60;
                lstGuildList.Columns[6].Text = "Захватов";
                lstGuildList.Columns[7].Text = "Урон";
                lstGuildList.Columns[8].Text = "Защита";
            }
            else
            {
                lstGuildList.Columns[6].Width = 1;
                lstGuildList.Columns[6].Text = "";
                lstGuildList.Columns[7].Text = "Урон";
                lstGuildList.Columns[8].Text = string.Format("за {0}дн.", nGuildCheckDays.Value);
            }
            lstGuildList.Items.Clear();
            int i = 1;
            int guildDamage = 0;
            long activity = 0;
            foreach (var member in actList)
            {
                // Daily damage is added to the guild total in both modes, even when the dungeon
                // columns are shown.
                int dailyDamage = GetGuildMemberDamage(member.ui.uid);
                guildDamage += dailyDamage;
                activity += member.goodest;
                string frags = "";
                string damage = "";
                string defense = "";
                DungeonMemberRating dmr;
                if (chkInfoFromDungeon.Checked)
                {
                    // A member with no dungeon rating gets empty dungeon cells, not zeros.
                    if (DungeonMemberRatingList.ContainsKey(member.ui.uid))
                    {
                        dmr = DungeonMemberRatingList[member.ui.uid];
                        frags = dmr.frags.ToString();
                        damage = dmr.damage.ToString();
                        defense = dmr.defense.ToString();
                    }
                }
                else
                {
                    frags = "";
                    damage = dailyDamage.ToString();
                    int totalDamage = GetGuildMemberTotalDamage(member.ui.uid);
                    defense = totalDamage.ToString();
                }
                // The columns are position, name, rank id, rank name, activity percent, online,
                // captures, damage and defense. The rank name lookup needs member.rankId to exist
                // in playerGuild.ranks.
                ListViewItem lvi = new ListViewItem(new string[] { (i++).ToString(), member.ui.FullName, member.rankId, userInfo.playerGuild.ranks[member.rankId].name, member.goodest.ToString() + "%", member.ui.online ? "да" : "", frags, damage, defense });
                lvi.Tag = member;
                // The row whose member uid equals id is drawn in BlueViolet.
                if (member.uid == id) lvi.ForeColor = Color.BlueViolet;
                lstGuildList.Items.Add(lvi);
            }
            // The "#,#" format groups thousands, for example 1234567 gives "1,234,567" with the
            // culture's separator, and a total of 0 gives an empty string.
            if (string.IsNullOrEmpty(currentDungeon))
                lblTotalDailyGuildDamage.Text = "Урон бригады:" + guildDamage.ToString("#,#");
            else
                lblTotalDailyGuildDamage.Text = currentDungeon;
        }
        /// <summary>
        /// Setting ListViewItemSorter re-sorts the rows by the clicked column. The loop then
        /// renumbers the first column, so the positions follow the new order.
        /// </summary>
        private void lstGuildList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            lstGuildList.ListViewItemSorter = new GuildListItemComparer(e.Column);
            int i = 1;
            foreach (ListViewItem lvi in lstGuildList.Items)
            {
                lvi.Text = (i++).ToString();
            }
        }
    }
}
