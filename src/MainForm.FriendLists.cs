/*
 * Drives the friend-scanning tab and its "good"/"bad" user marking, plus a few standalone form
 * actions such as a server request that logs its reply. PortionScan fetches users in pages of 100
 * through GetPortion, adds a row for each, and calls ScanUser so the AddGood/AddBad helpers can
 * sort users into listGoodUsers and listBadUsers. Those helpers recolour the row, update the count
 * labels and pump events. The selected index of cbFriendsType is cast to FriendsType throughout,
 * so the combo's item order must match the enum. EnableForFriendsScan locks and unlocks the
 * controls around a scan.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Common;
using BossManager.Properties;
using System.Threading;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data;
namespace BossManager
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Posts the shave request with the stored key and user id, then logs the message text from
		/// the XML reply. A failed request or unparsable reply is swallowed silently. The finally
		/// block still restores the previous cursor.
		/// </summary>
		protected void ShaveBeard()
		{
			Cursor cursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				string s = Post(string.Format("http://{0}/prison/universal.php?shaveBeard", MainForm.ip), string.Format("method=shaveBeard&key={0}&user={1}", MainForm.auth_key, MainForm.id));
				Thread.Sleep(100);
				if (!string.IsNullOrEmpty(s))
				{
					try
					{
						XmlDocument xml = new XmlDocument();
						xml.LoadXml(s);
						string res = XmlUtil.GetString(xml, "response/msg");
						this.AddLog("Бритьё:" + res);
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				Cursor.Current = cursor;
			}
		}
	
		void btnAction_Click(object sender, EventArgs e)
		{
			actionTimer_Tick(this, EventArgs.Empty);
		}
		
		
		/// <summary>
		/// Clears cityInfoMap first so LoadMissions rebuilds it rather than reusing cached city
		/// data.
		/// </summary>
		void btnRefreshMission_Click(object sender, EventArgs e)
		{
			cityInfoMap.Clear();
			LoadMissions();
		}
		
		/// <summary>
		/// Arms solveComboTimer as a one-shot delay until the next occurrence of the picked time of
		/// day. The time picker is locked while the timer is armed.
		/// </summary>
		void chkSolveInTime_CheckedChanged(object sender, EventArgs e)
		{
			solveComboTimer.Stop();
			if (chkSolveInTime.Checked)
			{
				// Example: at 14:00 with the picker at 09:30, the start is today 09:30, which has
				// passed, so it moves to tomorrow 09:30. That gives an interval of 19.5 h, or
				// 70,200,000 ms.
				DateTime start = DateTime.Now.Date.Add(dtStartSolve.Value.TimeOfDay);
				if (start < DateTime.Now)
					start = start.AddDays(1);
				solveComboTimer.Interval = (int)(start - DateTime.Now).TotalMilliseconds;
				solveComboTimer.Start();
				dtStartSolve.Enabled = false; 
			}
			else
			{
				dtStartSolve.Enabled = true;
			}
		}
		
		
		
		void numericUpDown2_ValueChanged(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Duplicates are ignored. RefreshWhiteList is called only when a new uid is actually
		/// added.
		/// </summary>
		void btnAddToWhiteList_Click(object sender, EventArgs e)
		{
			if (lstFriends.SelectedItems.Count>0)
			{
				VKAPI.UserInfo ui = (VKAPI.UserInfo)lstFriends.SelectedItems[0].Tag;
				if (WhiteList.IndexOf(ui.uid)<0)
				{
					WhiteList.Add(ui.uid);
					RefreshWhiteList();
				}
			}
		}
		
		/// <summary>
		/// Re-fetches user info for every uid in WhiteList and rebuilds lstWhiteList from the
		/// results. Each row's Tag holds its UserInfo, which InWhiteList relies on.
		/// </summary>
		private void RefreshWhiteList()
		{
			VKAPI.UserInfo[] users = VKAPI.getUsers(WhiteList);
			lstWhiteList.Items.Clear();
			foreach(VKAPI.UserInfo ui in users)
			{
				ListViewItem lv = new ListViewItem(new string[]{ui.FullName});
				lv.Tag = ui;
				lstWhiteList.Items.Add(lv);
			}
		}
		
		/// <summary>
		/// Returns the name of the first of the user's lists that appears in WhiteLists, or null if
		/// there is none. If the list id matches but arrFriendsLists has no entry with that lid, it
		/// returns an empty string rather than null.
		/// </summary>
		string UserWhiteLists(VKAPI.UserInfo ui)
		{
			if (ui.lists == null || ui.lists.Count == 0)
				return null;
			for(int i=0; i<ui.lists.Count; i++)
			{
				string lid = ui.lists[i];
				if (WhiteLists.Contains(lid))
				{
					string l = "";
					foreach(VKAPI.FriendsList fl in arrFriendsLists)
					{
						if (fl.lid == lid)
						{
							l = fl.name;
							break;
						}
					}
					return l;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Checks the displayed lstWhiteList rows, not the WhiteList field. A uid added to
		/// WhiteList only counts once RefreshWhiteList has run.
		/// </summary>
		bool InWhiteList(string uid)
		{
			foreach(ListViewItem lv in lstWhiteList.Items)
			{
				VKAPI.UserInfo ui = (VKAPI.UserInfo)lv.Tag;
				if (ui.uid == uid)
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Drops the cached array for the selected source so the index-changed handler reloads it.
		/// Indices with no case here (8, 10 and above 11) clear nothing before that handler runs.
		/// </summary>
		private void RefreshFriendsList()
		{
			switch(cbFriendsType.SelectedIndex)
			{
				case 0:
					arrFriends = null;
					break;
				case 1:
					arrRequests = null;
					break;
				case 2:
					arrFollowers = null;
					break;
				case 3:
					arrGroupMembers = null;
					break;
				case 4:
					arrUserFriends = null;
					break;
				case 5:
					arrFromFile = null;
					break;
				case 6:
					arrOutRequests = null;
					break;
				case 7:
					fromCourtList = null;
					arrFromCourt = null;
					break;
				case 9:
					arrGiftUsersList = null;
					break;
				case 11:
					MotherfuckerList = null;
					arrMotherfucker = null;
					break;
			}
			cbFriendsType_SelectedIndexChanged(this, EventArgs.Empty);
		}
		
		public FriendsType FType
		{
			get
			{
				return (FriendsType)cbFriendsType.SelectedIndex;
			}
		}
		
		/// <summary>
		/// True only for source types whose users can be scanned for damage. It gates the damage
		/// scan, settings and report buttons in EnableForFriendsScan.
		/// </summary>
		public bool AllowDamageCount
		{
			get
			{
				FriendsType ft = (FriendsType)cbFriendsType.SelectedIndex;
				return ft == FriendsType.Guild || ft == FriendsType.Friends || ft == FriendsType.Members 
					|| ft == FriendsType.UserFriends || ft == FriendsType.Gift || ft == FriendsType.ListFromFile || ft == FriendsType.Temp;
			}
		}
		
		public bool AllowListType
		{
			get
			{
				FriendsType ft = (FriendsType)cbFriendsType.SelectedIndex;
				return ft == FriendsType.Friends || ft == FriendsType.Followers || ft == FriendsType.Members || ft == FriendsType.Requests || ft == FriendsType.UserFriends
				|| ft == FriendsType.OutRequests;
			}
		}
		
		/// <summary>
		/// Takes the user out of both lists and resets the row to its ListView's own colours. The
		/// colour reset needs the row to still be attached to a ListView.
		/// </summary>
		private void RemoveGoodBadUser(VKAPI.UserInfo ui, ListViewItem lv)
		{
			if (ui != null)
			{
				if (listBadUsers.IndexOf(ui)>=0)
					listBadUsers.Remove(ui);
				if (listGoodUsers.IndexOf(ui) >= 0)
					listGoodUsers.Remove(ui);
				if (lv != null && lv.ListView != null)
				{
					lv.BackColor = lv.ListView.BackColor;
					lv.ForeColor = lv.ListView.ForeColor;
				}
			}
			ShowGoodBadUsersLabel();
			DoEvents();
		}
		
		public void ShowGoodBadUsersLabel()
		{
			lblGood.Text = string.Format("Хороших: {0}", listGoodUsers.Count);
			lblBad.Text = string.Format("Плохих: {0}", listBadUsers.Count);
		}
		
		private void AddGoodUser(VKAPI.UserInfo ui, ListViewItem lv)
		{
			AddGoodUser(ui, lv, true);
		}
		
		/// <summary>
		/// Any bad mark is removed first. When checkAllow is set and GetAddGoodAllow rejects the
		/// user, the row's background is reset and the user stays in neither list. Otherwise the
		/// user is added once and the row is painted blue.
		/// </summary>
		private void AddGoodUser(VKAPI.UserInfo ui, ListViewItem lv, bool checkAllow)
		{
			if (ui != null)
			{
				if (listBadUsers.IndexOf(ui)>=0)
					listBadUsers.Remove(ui);
				if (checkAllow && !GetAddGoodAllow(ui))
				{
					if (lv != null && lv.ListView != null)
						lv.BackColor = lv.ListView.BackColor;
					ShowGoodBadUsersLabel();
					return;
				}
				if (listGoodUsers.IndexOf(ui) < 0)
					listGoodUsers.Add(ui);
			}
			ShowGoodBadUsersLabel();
			if (lv != null)
			{
				lv.ForeColor = Color.Blue;
				lv.BackColor = Color.Transparent;
			}
			DoEvents();
		}
		
		/// <summary>
		/// Only the good label is refreshed here, because listBadUsers is never touched.
		/// </summary>
		private void DeleteGoodUser(VKAPI.UserInfo ui, ListViewItem lv)
		{
			if (ui != null)
				listGoodUsers.Remove(ui);
			lblGood.Text = string.Format("Хороших: {0}", listGoodUsers.Count);
			if (lv != null)
			{
				lv.ForeColor = SystemColors.ControlText;
				lv.BackColor = Color.Transparent;
			}
			DoEvents();
		}
			
		private void AddBadUser(VKAPI.UserInfo ui, ListViewItem lv)
		{
			AddBadUser(ui, lv, true);
		}
		
		/// <summary>
		/// Mirror of AddGoodUser: any good mark is removed and GetDelBadAllow is the gate. Accepted
		/// users are added once and painted gray on yellow.
		/// </summary>
		private void AddBadUser(VKAPI.UserInfo ui, ListViewItem lv, bool checkAllow)
		{
			if (ui != null)
			{
				if (listGoodUsers.IndexOf(ui)>=0)
					listGoodUsers.Remove(ui);
				if (checkAllow && !GetDelBadAllow(ui))
				{
					if (lv != null && lv.ListView != null)
						lv.BackColor = lv.ListView.BackColor;
					ShowGoodBadUsersLabel();
					return;
				}
				if (listBadUsers.IndexOf(ui) < 0)
					listBadUsers.Add(ui);
			}
			ShowGoodBadUsersLabel();
			if (lv != null)
			{
				lv.ForeColor = Color.Gray;
				lv.BackColor = Color.Yellow;
			}
			DoEvents();
		}
		
		/// <summary>
		/// Gift-tab variant with no allow check: the user always moves into the good list. It
		/// updates the gift tab's labels instead of the main ones.
		/// </summary>
		private void AddGoodUserGift(VKAPI.UserInfo ui, ListViewItem lv)
		{
			if (ui != null)
			{
				if (listBadUsers.IndexOf(ui)>=0)
					listBadUsers.Remove(ui);
				if (listGoodUsers.IndexOf(ui) < 0)
					listGoodUsers.Add(ui);
			}
			lblGoodGift.Text = string.Format("Хороших: {0}", listGoodUsers.Count);
			lblBadGift.Text = string.Format("Плохих: {0}", listBadUsers.Count);
			if (lv != null)
			{
				lv.ForeColor = Color.Blue;
				lv.BackColor = Color.Transparent;
			}
			DoEvents();
		}
		
		private void DeleteGoodUserGift(VKAPI.UserInfo ui, ListViewItem lv)
		{
			if (ui != null)
				listGoodUsers.Remove(ui);
			lblGoodGift.Text = string.Format("Хороших: {0}", listGoodUsers.Count);
			if (lv != null)
			{
				lv.ForeColor = SystemColors.ControlText;
				lv.BackColor = Color.Transparent;
			}
			DoEvents();
		}
			
		private void AddBadUserGift(VKAPI.UserInfo ui, ListViewItem lv)
		{
			if (ui != null)
			{
				if (listGoodUsers.IndexOf(ui)>=0)
					listGoodUsers.Remove(ui);
				if (listBadUsers.IndexOf(ui) < 0)
					listBadUsers.Add(ui);
			}
			lblBadGift.Text = string.Format("Плохих: {0}", listBadUsers.Count);
			lblGoodGift.Text = string.Format("Хороших: {0}", listGoodUsers.Count);
			if (lv != null)
			{
				lv.ForeColor = Color.Gray;
				lv.BackColor = Color.Yellow;
			}
			DoEvents();
		}
		
		/// <summary>
		/// Each Start/Stop pair is set to opposite states, so only one button of the pair is usable
		/// at a time. Several buttons also require the current source type or an allow property to
		/// permit them.
		/// </summary>
		private void EnableForFriendsScan(bool bEnable)
		{
			btnStartScan.Enabled = bEnable;
			btnStopScan.Enabled = !bEnable;
			
			btnStartScanGift.Enabled = bEnable;
			btnStopScanGift.Enabled = !bEnable;
			
			btnVote5.Enabled = bEnable && cbFriendsType.SelectedIndex == (int)FriendsType.Friends;
			btnDelBad.Enabled = bEnable && DelBadAllow;
			btnAddGood.Enabled = bEnable && AddGoodAllow;
			cbFriendsType.Enabled = bEnable;
			btnRefreshFriendsList.Enabled = bEnable;
			btnReport.Enabled = bEnable;
			
			btnSaveFriendsList.Enabled = bEnable && CheckDamageAllow;
			btnDeleteActualUsersList.Enabled = bEnable && CheckDamageAllow;
			
			btnScanForDamage.Enabled = bEnable && AllowDamageCount;
			
			btnAddToWhiteList.Enabled = bEnable;
			btnSearchFriend.Enabled = bEnable;
			btnSearchFriendNext.Enabled = bEnable;
			txtFriend.Enabled = bEnable;
			btnWhiteListImport.Enabled = bEnable;
			txtMutual.Enabled = bEnable;
			txtStartFrom.Enabled = bEnable;
			txtGroupID.Enabled = bEnable;
			cbScanType.Enabled = bEnable;
			txtAddRequest.Enabled = bEnable;
			lstFriendsLists.Enabled = bEnable;
			chkDontSendRequests.Enabled = bEnable;
			chkDontCheck.Enabled = bEnable;
			radioDontCheck0.Enabled = bEnable;
			radioDontCheck1.Enabled = bEnable;
			
			cbGiftList.Enabled = bEnable;
			cbGiftType.Enabled = bEnable;
			cbGiftValue.Enabled = bEnable;
			txtAddRequestGift.Enabled = bEnable;
			chkShowFriendsFromList.Enabled = bEnable;
			chkDontSendRequestsGift.Enabled = bEnable;
			radioAcceptGifts0.Enabled = bEnable;
			radioAcceptGifts1.Enabled = bEnable;
			radioAcceptGifts2.Enabled = bEnable;
			
			btnDamageSettings.Enabled = bEnable && AllowDamageCount;
			btnDamageReport.Enabled = bEnable && AllowDamageCount;
		}
		
		/// <summary>
		/// Maps the selected source to one VKAPI page request and fills total with the reported
		/// overall count. Requests and OutRequests share getRequests, with 0 and 1 as the first
		/// argument. Any other source returns null, which PortionScan treats as nothing to scan.
		/// </summary>
		public VKAPI.UserInfo[] GetPortion(int offset, int count, ref string total)
		{
			if (FType == FriendsType.Friends)
				return VKAPI.getFriends(offset, count, ref total);
			if (FType == FriendsType.Requests)
				return VKAPI.getRequests(0, offset, count, ref total);
			if (FType == FriendsType.Followers)
				return VKAPI.getFollowers(offset, count, ref total);
			if (FType == FriendsType.Members)
				return VKAPI.getGroupMembers(txtGroupID.Text, offset, count, ref total);
			if (FType == FriendsType.UserFriends)
				return VKAPI.getFriends(txtGroupID.Text, offset, count, ref total);
			if (FType == FriendsType.OutRequests)
				return VKAPI.getRequests(1, offset, count, ref total);
			return null;
		}
		
		/// <summary>
		/// Scans the selected source page by page, starting from the 1-based number in
		/// txtStartFrom. The field is rewritten as each user is processed, so a stopped scan
		/// resumes from the last user reached; it is cleared only when the scan runs to the end.
		/// </summary>
		public void PortionScan()
		{
			
			string start = txtStartFrom.Text.Trim();
			lstFriends.Items.Clear();
			listGoodUsers.Clear();
			listBadUsers.Clear();
			int offset = 0;
			int count = 100;
			string total = "";
			if (!string.IsNullOrEmpty(start))
				offset = int.Parse(start) - 1;
			if (offset < 0)
				offset = 0;
			do
			{
				VKAPI.UserInfo[] users = GetPortion(offset, count, ref total);
				if (users == null)
				{
					return;
				}
				if (users.Length>0)
					ThreadAddLog(this.Handle, string.Format("сканируем с {0} по {1}", offset+1, offset+users.Length), Color.Brown);
				System.Threading.Thread.Sleep(100);
				lblFriendsCount.Text = total;
				if (!string.IsNullOrEmpty(total))
				{
					prScan.Visible = true;
					prScan.Minimum = 0;
					// The progress bar's maximum is the reported total, so total must be numeric
					// whenever it is non-empty.
					prScan.Maximum = int.Parse(total);
				}
				DoEvents();
				
				
				for (int i=0; i<users.Length; i++)
				{
					if (!string.IsNullOrEmpty(total))
						prScan.Value = offset+i;
					
					txtStartFrom.Text = (offset + 1 + i).ToString();
					
					VKAPI.UserInfo ui = users[i];
					string fullName = users[i].FullName;
					if (userInfo.playerGuild != null && 
					    userInfo.playerGuild.members.ContainsKey(users[i].uid))
						fullName = "* " + fullName; 
					string flag = ui.online?"online":(ui.deactivated?"deactivated":"");
					ListViewItem lv = new ListViewItem(new string[]{(lstFriends.Items.Count+1).ToString(), ui.uid, fullName, flag});
					
					if (ui.deactivated)
						lv.ForeColor = Color.Brown;
					
					if (ui.message != null)
						lv.SubItems.Add(string.Format("{0}", ui.message));
					else
						lv.SubItems.Add("");
					lv.SubItems.Add("");
					
					lv.Tag = ui;
					DoEvents();
					ScanUser(ui, lv, false);
					
					// When filtering by Good or Bad, a user who ended up outside the wanted list
					// is left off the grid and also removed from the opposite list. Only users
					// passing the filter are shown.
					if (cbListType.SelectedIndex == (int)ListType.Good && !listGoodUsers.Contains(ui))
					{
						if (listBadUsers.Contains(ui))
							listBadUsers.Remove(ui);
						lblBad.Text = string.Format("Плохих: {0}", listBadUsers.Count);
					}
					else if (cbListType.SelectedIndex == (int)ListType.Bad && !listBadUsers.Contains(ui))
					{
						if (listGoodUsers.Contains(ui))
							listGoodUsers.Remove(ui);
						lblGood.Text = string.Format("Хороших: {0}", listGoodUsers.Count);
					}
					else
					{
						lstFriends.Items.Add(lv);
						lstFriends.EnsureVisible(lstFriends.Items.Count-1);
					}
					
					DoEvents();
					if (stopScan)
						break;
				}
				// A page shorter than the requested 100 means the source is exhausted, so the loop
				// ends without another request.
				if (users.Length < count)
				{
					ThreadAddLog(this.Handle, string.Format("Закончили сканирование"), Color.Brown);
					break;
				}
				offset += count;
				// Forces a collection and waits for finalizers between pages.
				GC.Collect();
				GC.WaitForPendingFinalizers();
			}while(!stopScan);
			if (!stopScan)
				txtStartFrom.Text = "";
		}
		
		public bool IsCheckUserCombo()
		{
			CheckBox[] cb = new CheckBox[]{
				chkCombo4, chkCombo5, chkCombo6, chkCombo7, chkCombo8, chkCombo9, chkCombo10, chkCombo11, chkCombo12
			};
			foreach(CheckBox ch in cb)
				if (ch.Checked)
					return true;
			return false;
		}
		
		/// <summary>
		/// A null model passes. In "one" mode res starts false and becomes true if any checked
		/// combo meets its minimum. Otherwise res starts true and the loop stops at the first
		/// checked combo that falls short. With no box checked, the result is false in "one" mode
		/// and true otherwise. Example: only combo 5 checked with minimum 3 and spellComboList["5"]
		/// = 2, so 2 &gt;= 3 fails and the user does not match.
		/// </summary>
		public bool CheckUserCombo(VKAPI.FriendModel fm)
		{
			if (fm == null)
				return true;
			string[] combos = new string[]{"4", "5", "6", "7", "8", "9", "10", "11", "12"};
			CheckBox[] cb = new CheckBox[]{
				chkCombo4, chkCombo5, chkCombo6, chkCombo7, chkCombo8, chkCombo9, chkCombo10, chkCombo11, chkCombo12
			};
			NumericUpDown[] cn = new NumericUpDown[]{
				nCombo4, nCombo5, nCombo6, nCombo7, nCombo8, nCombo9, nCombo10, nCombo11, nCombo12
			};
			bool one = radioComboCheckOne.Checked;
			bool res = !one;
			for(int i=0; i<combos.Length; i++)
			{
				if (cb[i].Checked)
				{
					int val = 0;
					if (fm.spellComboList.ContainsKey(combos[i]))
						val = fm.spellComboList[combos[i]];
					if (one)
						res = res || val >= (int)cn[i].Value;
					else
					{
						res = res && val >= (int)cn[i].Value;
						if (!res)
							break;
					}
						
				}
			}
			return res;
		}
		
		/// <summary>
		/// Writes the relationship into sub-item 3, overwriting the online/deactivated flag set by
		/// PortionScan, and colours the row by status. On Error it returns early and keeps the
		/// row's colour.
		/// </summary>
		public VKAPI.FriendStatus SetFriendStatus(VKAPI.UserInfo ui, ListViewItem lv)
		{
			VKAPI.FriendStatus friend = FriendStatus(ui);
			if (friend == VKAPI.FriendStatus.Error)
			{
				lv.SubItems[3].Text = "ошибка получения отношений";
				return friend;
			}
			if (friend == VKAPI.FriendStatus.Friend)
			{
				lv.SubItems[3].Text = "друг";
				lv.ForeColor = Color.Gray;
			}
			else if (friend == VKAPI.FriendStatus.NoFriend)
			{
				lv.SubItems[3].Text = "не друг";
				lv.ForeColor = Color.DarkRed;
			}
			else if (friend == VKAPI.FriendStatus.OutRequest)
			{
				lv.SubItems[3].Text = "была отправлена заявка";
				lv.ForeColor = Color.DarkCyan;
			}
			else if (friend == VKAPI.FriendStatus.InRequest)
			{
				lv.SubItems[3].Text = "подписчик";
				lv.ForeColor = Color.DarkGreen;
			}
			return friend;
		}
	}
}
