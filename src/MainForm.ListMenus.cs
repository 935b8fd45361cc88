/*
 * Event handlers for MainForm's list views, checkboxes and context menus. Right-click handlers on
 * the boss, friends, dungeon and guild lists build a new ContextMenuStrip on every click. Its
 * items are wired to click handlers that either read the current selection again or take their
 * target from the menu item's Tag. Those handlers then change in-memory collections
 * (disableBosses, localBL, guildMissions, friend list ids) or post a request to the game server
 * and trigger a refresh. Checkbox handlers swap which controls are visible and move buttons, and
 * owner-draw handlers render the friends list.
 */
#region using
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using BossManager.Properties;
#endregion

namespace BossManager {
	public partial class MainForm: Form {
		#region Misc

		/// <summary>
		/// Each label is created only on the first toggle, copying the size, location, text and
		/// parent of its progress bar so it sits exactly over it. Later toggles reuse the labels.
		/// Checking the box shows the labels and hides the bars, and unchecking does the reverse.
		/// </summary>
		private void chkSimpleBattleView_CheckedChanged(object sender,EventArgs e) {
			if(lblBattleBoss == null) {
				lblBattleBoss = new Label();
				lblBattleBoss.Size = new Size(progressTimeout.Size.Width,progressTimeout.Size.Height);
				lblBattleBoss.Location = new Point(progressTimeout.Location.X,progressTimeout.Location.Y);
				lblBattleBoss.BorderStyle = BorderStyle.FixedSingle;
				lblBattleBoss.TextAlign = ContentAlignment.MiddleCenter;
				lblBattleBoss.Text = progressTimeout.Text;
				// Assigning Parent adds the label to the same container as the progress bar, so it
				// shares the bar's coordinate space.
				lblBattleBoss.Parent = progressTimeout.Parent;
			}
			if(lblBattleXP == null) {
				lblBattleXP = new Label();
				lblBattleXP.Size = new Size(progressXP.Size.Width,progressXP.Size.Height);
				lblBattleXP.Location = new Point(progressXP.Location.X,progressXP.Location.Y);
				lblBattleXP.BorderStyle = BorderStyle.FixedSingle;
				lblBattleXP.TextAlign = ContentAlignment.MiddleCenter;
				lblBattleXP.Text = progressXP.Text;
				lblBattleXP.Parent = progressXP.Parent;
			}
			if(lblBattleTime == null) {
				lblBattleTime = new Label();
				lblBattleTime.Size = new Size(progressTime.Size.Width,progressTime.Size.Height);
				lblBattleTime.Location = new Point(progressTime.Location.X,progressTime.Location.Y);
				lblBattleTime.BorderStyle = BorderStyle.FixedSingle;
				lblBattleTime.TextAlign = ContentAlignment.MiddleCenter;
				lblBattleTime.Text = progressTime.Text;
				lblBattleTime.Parent = progressTime.Parent;
			}
			lblBattleBoss.Visible = chkSimpleBattleView.Checked;
			lblBattleXP.Visible = chkSimpleBattleView.Checked;
			lblBattleTime.Visible = chkSimpleBattleView.Checked;

			progressTime.Visible = !chkSimpleBattleView.Checked;
			progressTimeout.Visible = !chkSimpleBattleView.Checked;
			progressXP.Visible = !chkSimpleBattleView.Checked;
		}

		/// <summary>
		/// Only a right-click with a selection opens the menu, built for the first selected boss.
		/// The "forbid attack" item is checked when the boss id is already in disableBosses. The
		/// flush-vote item is added only when bossPolls has an entry for that boss, and it is
		/// disabled when userInfo.flush is "0".
		/// </summary>
		private void listView1_MouseClick(object sender,MouseEventArgs e) {
			if(e.Button != MouseButtons.Right)
				return;
			if(listView1.SelectedItems == null || listView1.SelectedItems.Count == 0)
				return;
			BossInfo boss = listView1.SelectedItems[0].Tag as BossInfo;
			ContextMenuStrip cms = new ContextMenuStrip();
			var item = new ToolStripMenuItem("Запретить нападение",null,disableBoss_Click);
			item.Checked = disableBosses.Contains(boss.id);
			cms.Items.Add(item);
			if(bossPolls.ContainsKey(boss.id)) {
				var item2 = new ToolStripMenuItem("Скинуть шпроты на этого босса",null,voteFlush_Click);
				item2.Enabled = userInfo.flush != "0";
				cms.Items.Add(item2);
			}
			cms.Show(listView1,e.X,e.Y);
		}

		/// <summary>
		/// The menu item carries no boss, so the selection and the bossPolls entry are checked
		/// again here. The addVotes request sends auth_key, id, the userInfo.flush amount and the
		/// poll and option ids stored for this boss.
		/// </summary>
		private void voteFlush_Click(object sender,EventArgs e) {
			if(listView1.SelectedItems == null || listView1.SelectedItems.Count == 0)
				return;
			BossInfo boss = listView1.SelectedItems[0].Tag as BossInfo;
			if(!bossPolls.ContainsKey(boss.id))
				return;
			string url = string.Format("http://{0}/prison/universal.php?bossPolls.addVotes",ip);
			string parameters = "method=bossPolls.addVotes&key={0}&user={1}&amount={2}&optionId={3}&pollId={4}";
			string response = Post(url,string.Format(parameters,auth_key,id,userInfo.flush,bossPolls[boss.id].optionId,bossPolls[boss.id].pollId));
			// Blocks the UI thread for 100 ms before the response is checked.
			Thread.Sleep(100);
			if(string.IsNullOrEmpty(response))
				return;
			// A null or empty response skips the refresh; any other response reloads through
			// btRefresh_Click.
			btRefresh_Click(this,EventArgs.Empty);
		}

		/// <summary>
		/// Toggles the boss id in disableBosses, so clicking twice restores the original state.
		/// ColorBossItem then restyles the row to match.
		/// </summary>
		private void disableBoss_Click(object sender,EventArgs e) {
			if(listView1.SelectedItems == null || listView1.SelectedItems.Count == 0)
				return;
			BossInfo boss = listView1.SelectedItems[0].Tag as BossInfo;
			if(disableBosses.Contains(boss.id))
				disableBosses.Remove(boss.id);
			else
				disableBosses.Add(boss.id);
			ColorBossItem(listView1.SelectedItems[0]);
		}

		private void nErrorRequestTimeout_ValueChanged(object sender,EventArgs e) {
			// The cast drops any fractional part of the spinner's decimal value.
			ErrorRequestTimeout = (int)nErrorRequestTimeout.Value;
		}

		private void chkAllowBigDamage_CheckedChanged(object sender,EventArgs e) {
			// When checked, the x100, x500 and x1000 buttons for spells 4–6 are shown, the x5
			// buttons are hidden and the x10 buttons move into the freed x5 slots. When unchecked,
			// the x10 button for spell 4 goes to a fixed point, and those for spells 5 and 6 take
			// the positions of the now hidden x100 buttons.
			bool hitx10 = chkAllowBigDamage.Checked;
			btnHitSpell4x500.Visible = hitx10;
			btnHitSpell5x500.Visible = hitx10;
			btnHitSpell6x500.Visible = hitx10;
			btnHitSpell4x1000.Visible = hitx10;
			btnHitSpell5x1000.Visible = hitx10;
			btnHitSpell6x1000.Visible = hitx10;
			btnHitSpell4x100.Visible = hitx10;
			btnHitSpell5x100.Visible = hitx10;
			btnHitSpell6x100.Visible = hitx10;

			btnHitSpell4x5.Visible = !hitx10;
			btnHitSpell5x5.Visible = !hitx10;
			btnHitSpell6x5.Visible = !hitx10;

			// Suspending layout around the three moves lets layout run once, at ResumeLayout.
			this.SuspendLayout();
			if(hitx10) {
				btnHitSpell4x10.Location = btnHitSpell4x5.Location;
				btnHitSpell5x10.Location = btnHitSpell5x5.Location;
				btnHitSpell6x10.Location = btnHitSpell6x5.Location;
			} else {
				btnHitSpell4x10.Location = new Point(410,198);
				btnHitSpell5x10.Location = btnHitSpell5x100.Location;
				btnHitSpell6x10.Location = btnHitSpell6x100.Location;
			}
			this.ResumeLayout();
		}

		#endregion Misc

		#region Guild Missions

		/// <summary>
		/// These Draw* events are raised only when OwnerDraw is set. The header keeps the default
		/// background and text.
		/// </summary>
		private void lstFriends_DrawColumnHeader(object sender,DrawListViewColumnHeaderEventArgs e) {
			e.DrawBackground();
			e.DrawText();
		}

		/// <summary>
		/// Sub-item text follows its column header's alignment (Left→Near, Center→Center,
		/// Right→Far). It is drawn in wheat on selected rows so it stays readable over the black
		/// fill from lstFriends_DrawItem, and in black otherwise.
		/// </summary>
		private void lstFriends_DrawSubItem(object sender,DrawListViewSubItemEventArgs e) {
			using(StringFormat sf = new StringFormat()) {
				// Store the column text alignment, letting it default
				// to Left if it has not been set to Center or Right.
				sf.Alignment = StringAlignment.Near;
				switch(e.Header.TextAlign) {
					case HorizontalAlignment.Center:
						sf.Alignment = StringAlignment.Center;
						break;
					case HorizontalAlignment.Right:
						sf.Alignment = StringAlignment.Far;
						break;
				}

				// Draw the text with a LineLimit to prevent
				// the text from drawing outside subitem's bounds.
				sf.FormatFlags |= StringFormatFlags.LineLimit;
				if(e.Item.Selected) {
					e.Graphics.DrawString(e.SubItem.Text,e.Item.Font,Brushes.Wheat,e.Bounds,sf);
				} else {
					e.Graphics.DrawString(e.SubItem.Text,e.Item.Font,Brushes.Black,e.Bounds,sf);
				}

			}
		}

		/// <summary>
		/// A selected row gets a black fill over its full bounds before the sub-items are painted.
		/// Text is drawn here only outside Details view, because DrawSubItem is raised only in
		/// Details view.
		/// </summary>
		private void lstFriends_DrawItem(object sender,DrawListViewItemEventArgs e) {
			if(e.Item.Selected) {
				e.DrawBackground();
				e.Graphics.FillRectangle(Brushes.Black,e.Item.Bounds);
				e.DrawFocusRectangle();
			}
			if(lstFriends.View != View.Details) {
				e.DrawText();
			}
		}

		/// <summary>
		/// guildMissions is keyed by combo index, and index 0 is the default profile that must
		/// always be present. A selected index with its own entry loads that mission, disables
		/// Create, and allows Delete unless it is index 0. An index without an entry falls back to
		/// profile 0's data and label, enables Create, and leaves settings editable only for index
		/// 0. For example, index 2 with no entry shows profile 0's values with Create enabled and
		/// settings disabled. The cursor is restored in finally even if loading throws.
		/// </summary>
		private void cbGuildProfile_SelectedIndexChanged(object sender,EventArgs e) {
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				int mindx = cbGuildProfile.SelectedIndex;
				GuildMission mis = null;
				if(guildMissions.ContainsKey(mindx)) {
					mis = guildMissions[mindx];
					lblGuildProfileMode.Text = string.Format("используется профиль {0}", cbGuildProfile.Items[mindx].ToString());
					btnCreateGuildMission.Enabled = false;
					btnDeleteGuildMission.Enabled = (mindx != 0);
					EnableGuildSettings(true);
				} else {
					mis = guildMissions[0];
					lblGuildProfileMode.Text = string.Format("используется профиль {0}", cbGuildProfile.Items[0].ToString());
					btnCreateGuildMission.Enabled = (mindx != 0);
					btnDeleteGuildMission.Enabled = false;
					EnableGuildSettings(mindx == 0);
				}
				LoadGuildMissionDataToControls(mis);
			} finally {
				Cursor.Current = cur;
			}
		}

		/// <summary>
		/// Index 0 and indices that already have a mission are ignored. The new mission is filled
		/// from the controls, which currently show profile 0's values, so it starts as a copy of
		/// profile 0. Re-running the selection handler then switches the buttons to the "has its
		/// own profile" state.
		/// </summary>
		private void btnCreateGuildMission_Click(object sender,EventArgs e) {
			int mindx = cbGuildProfile.SelectedIndex;
			if(mindx == 0)
				return;
			GuildMission mis = null;
			if(guildMissions.ContainsKey(mindx))
				return;
			mis = new GuildMission();
			SaveGuildMissionDataFromControls(mis);
			guildMissions.Add(mindx,mis);
			cbGuildProfile_SelectedIndexChanged(this,EventArgs.Empty);
		}

		/// <summary>
		/// Profile 0 can never be removed. After removal, re-running the selection handler shows
		/// the profile 0 fallback for this index again.
		/// </summary>
		private void btnDeleteGuildMission_Click(object sender,EventArgs e) {
			int mindx = cbGuildProfile.SelectedIndex;
			if(mindx == 0)
				return;
			if(!guildMissions.ContainsKey(mindx))
				return;
			guildMissions.Remove(mindx);
			cbGuildProfile_SelectedIndexChanged(this,EventArgs.Empty);
		}

		#endregion Guild Missions

		#region Events and Messages

		private void lstLog_SizeChanged(object sender,EventArgs e) {
			// Keeps the single log column as wide as the visible area, so there is no horizontal
			// scroll.
			columnLog.Width = lstLog.ClientSize.Width;
		}

		private void chkCheckGuildWall_CheckedChanged(object sender,EventArgs e) {
			// Resets lastMsgId whenever the option changes, in either direction.
			lastMsgId = null;
		}

		private void notifyIconBM_BalloonTipClosed(object sender,EventArgs e) {
			// Tag is cleared both when the balloon closes and when it is clicked, so neither path
			// leaves a stale value.
			notifyIconBM.Tag = null;
		}

		private void notifyIconBM_BalloonTipClicked(object sender,EventArgs e) {
			notifyIconBM.Tag = null;
		}

		#endregion Events and Messages

		#region Gifts

		private void cbGiftList_SelectedIndexChanged(object sender,EventArgs e) {
			// Drops the cached arrGiftUsersList before cbFriendsType_SelectedIndexChanged runs
			// again.
			arrGiftUsersList = null;
			cbFriendsType_SelectedIndexChanged(this,System.EventArgs.Empty);
		}

		private void chkShowFriendsFromList_CheckedChanged(object sender,EventArgs e) {
			arrGiftUsersList = null;
			cbFriendsType_SelectedIndexChanged(this,System.EventArgs.Empty);
		}

		#endregion Gifts

		#region Friends List

		/// <summary>
		/// MouseMove can fire again at the same point, for example while a tooltip is shown.
		/// Skipping an unchanged point avoids rebuilding and resetting the tooltip each time.
		/// lastSchedulesPoint is kept apart from lastFriendsPoint so the two lists do not share
		/// state.
		/// </summary>
		private void lstSchedules_MouseMove(object sender,MouseEventArgs e) {
			Point pt = new Point(e.X,e.Y);
			if(pt == lastSchedulesPoint)
				return;
			lastSchedulesPoint = pt;
			ListViewItem lvi = lstSchedules.GetItemAt(e.X,e.Y);
			if(lvi != null) {
				Event ev = lvi.Tag as Event;
				if(ev == null)
					return;
				// The tooltip is the event name, a header row, then one tab-separated line per
				// ev.levels entry (key, value with group separators). With the "#,#" format a
				// value of 0 prints as an empty string.
				string tipInfo = string.Format("Событие \"{0}\"\n",ev.name);
				tipInfo += "уровень\tотрицалово";
				foreach(KeyValuePair<int,long> kvp in ev.levels) {
					tipInfo += string.Format("\n{0}\t{1:#,#}",kvp.Key,kvp.Value);
				}
				toolTip.SetToolTip(lstSchedules,tipInfo);
			} else {
				toolTip.Hide(lstSchedules);
			}
		}

		/// <summary>
		/// Uses the same unchanged-point skip as lstSchedules_MouseMove, with its own
		/// lastFriendsPoint.
		/// </summary>
		private void lstFriends_MouseMove(object sender,MouseEventArgs e) {
			Point pt = new Point(e.X,e.Y);
			if(pt == lastFriendsPoint)
				return;
			lastFriendsPoint = pt;
			ListViewHitTestInfo ht = lstFriends.HitTest(pt);
			ListViewItem.ListViewSubItem subItem = ht.SubItem;
			ListViewItem item = ht.Item;
			if(subItem != null && item != null) {
				string toolTipText = subItem.Text;
				int i = item.SubItems.IndexOf(subItem);
				// Sub-items at index 6 and above whose column Tag is a ColDamageInfo show "damage
				// for <column text>" plus that column's damage. Every other cell shows its own
				// text as the tooltip. For example, hovering sub-item 7 under a column titled X
				// with damage 12345 shows X and 12,345.
				if(i >= 6) {
					ColumnHeader col = lstFriends.Columns[i];
					ColDamageInfo colInfo = col.Tag as ColDamageInfo;
					if(colInfo != null) {
						toolTipText = string.Format("Урон за {0}\n{1:#,#}",col.Text,colInfo.damage);
					}
				}
				toolTip.SetToolTip(lstFriends,toolTipText);
			} else
				toolTip.Hide(lstFriends);
		}

		private void lstFriends_ColumnClick(object sender,ColumnClickEventArgs e) {
			// Assigning ListViewItemSorter sorts the items with the new comparer. The loop then
			// renumbers the first column 1..n in the new order, so the number reflects sorted
			// position.
			lstFriends.ListViewItemSorter = new FriendsListItemComparer(e.Column);
			int i = 1;
			foreach(ListViewItem item in lstFriends.Items) {
				item.Text = (i++).ToString();
			}
		}

		/// <summary>
		/// Requires a right-click, a selection and VKAPI.useVKAPI. The local blacklist items are
		/// enabled only when exactly one row is selected, and they depend on whether that user's
		/// uid is already in localBL. The list submenus get one add entry and one remove entry per
		/// arrFriendsLists entry, each tagged with its lid.
		/// </summary>
		private void lstFriends_MouseClick(object sender,MouseEventArgs e) {
			if(e.Button == MouseButtons.Right) {
				if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
					return;

				if(!VKAPI.useVKAPI)
					return;
				VKAPI.UserInfo ui = lstFriends.SelectedItems[0].Tag as VKAPI.UserInfo;
				ContextMenuStrip cms = new ContextMenuStrip();

				#region Add/Remove from local blacklist
				ToolStripMenuItem item01 = new ToolStripMenuItem("Добавить в локальный чс",null,click_addToLocalBL);
				item01.Enabled = lstFriends.SelectedItems.Count == 1 && !IsLocalBL(ui.uid);
				ToolStripMenuItem item02 = new ToolStripMenuItem("Удалить из локального чс",null,click_removeFromLocalBL);
				item02.Enabled = lstFriends.SelectedItems.Count == 1 && IsLocalBL(ui.uid);
				cms.Items.Add(item01);
				cms.Items.Add(item02);
				cms.Items.Add(new ToolStripSeparator());
				#endregion

				#region
				ToolStripMenuItem itemBad = new ToolStripMenuItem("Пометить неплохих",null,click_selectNotBad);
				cms.Items.Add(itemBad);
				ToolStripMenuItem itemGood = new ToolStripMenuItem("Пометить нехороших",null,click_selectNotGood);
				cms.Items.Add(itemGood);
				ToolStripMenuItem itemTemp = new ToolStripMenuItem("Показать помеченных в специальном списке",null,click_selectedInTempList);
				cms.Items.Add(itemTemp);
				cms.Items.Add(new ToolStripSeparator());
				ToolStripMenuItem itemAddGood = new ToolStripMenuItem("Добавить к хорошим",null,click_addToGood);
				cms.Items.Add(itemAddGood);
				ToolStripMenuItem itemAddBad = new ToolStripMenuItem("Добавить к плохим",null,click_addToBad);
				cms.Items.Add(itemAddBad);
				ToolStripMenuItem itemDel = new ToolStripMenuItem("Убрать из хороших и плохих",null,click_removeFromBadGood);
				cms.Items.Add(itemDel);
				cms.Items.Add(new ToolStripSeparator());
				#endregion

				#region
				ToolStripMenuItem itemAddToList = new ToolStripMenuItem("Добавить в список пользователей вк");
				ToolStripMenuItem itemRemoveFromList = new ToolStripMenuItem("Удалить из списка пользователей вк");
				cms.Items.Add(itemAddToList);
				cms.Items.Add(itemRemoveFromList);
				// The "from all" entry has no Tag, so menu_RemoveFromLists reads lid as null and
				// clears every list of the user.
				ToolStripMenuItem itemAll = new ToolStripMenuItem("Из всех",null,menu_RemoveFromLists);
				itemRemoveFromList.DropDown.Items.Add(itemAll);
				itemRemoveFromList.DropDown.Items.Add(new ToolStripSeparator());
				foreach(VKAPI.FriendsList flist in arrFriendsLists) {
					ToolStripMenuItem itemToAdd = new ToolStripMenuItem(flist.name,null,menu_AddToLists);
					ToolStripMenuItem itemToRemove = new ToolStripMenuItem(flist.name,null,menu_RemoveFromLists);
					itemToAdd.Tag = flist.lid;
					itemToRemove.Tag = flist.lid;
					itemAddToList.DropDown.Items.Add(itemToAdd);
					itemRemoveFromList.DropDown.Items.Add(itemToRemove);

				}
				#endregion

				cms.Show(lstFriends,e.X,e.Y);
			}
		}

		private void click_addToGood(object sender,EventArgs arg) {
			if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
				return;
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				foreach(ListViewItem sitem in lstFriends.SelectedItems) {
					VKAPI.UserInfo ui = sitem.Tag as VKAPI.UserInfo;
					if(ui != null) {
						// Applies to every selected row with a UserInfo tag. The selection is
						// cleared afterwards, so a second click does nothing until rows are
						// selected again.
						AddGoodUser(ui,sitem,false);
					}
				}
				lstFriends.SelectedItems.Clear();
			} finally {
				Cursor.Current = cur;
			}
		}
		private void click_addToBad(object sender,EventArgs arg) {
			if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
				return;
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				foreach(ListViewItem sitem in lstFriends.SelectedItems) {
					VKAPI.UserInfo ui = sitem.Tag as VKAPI.UserInfo;
					if(ui != null) {
						AddBadUser(ui,sitem,false);
					}
				}
				lstFriends.SelectedItems.Clear();
			} finally {
				Cursor.Current = cur;
			}
		}
		private void click_removeFromBadGood(object sender,EventArgs arg) {
			if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
				return;
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				foreach(ListViewItem sitem in lstFriends.SelectedItems) {
					VKAPI.UserInfo ui = sitem.Tag as VKAPI.UserInfo;
					if(ui != null) {
						RemoveGoodBadUser(ui,sitem);
					}
				}
				lstFriends.SelectedItems.Clear();
			} finally {
				Cursor.Current = cur;
			}
		}

		/// <summary>
		/// Users already in the list, and users whose FriendStatus is not Friend, are skipped.
		/// Otherwise the lid is appended and the user's whole list set is sent. For example, lists
		/// {"3"} plus list "5" sends {"3","5"}.
		/// </summary>
		private void menu_AddToLists(object sender,EventArgs arg) {
			if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
				return;
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
				if(menuItem == null)
					return;
				string lid = menuItem.Tag as string;
				foreach(ListViewItem sitem in lstFriends.SelectedItems) {
					VKAPI.UserInfo ui = sitem.Tag as VKAPI.UserInfo;
					if(ui == null)
						continue;
					if(ui.lists.Contains(lid))
						continue;
					VKAPI.FriendStatus yn = FriendStatus(ui);
					if(yn == VKAPI.FriendStatus.Friend) {
						ui.lists.Add(lid);
						VKAPI.addUserToList(ui.uid,ui.lists);
					}
				}
			} finally {
				Cursor.Current = cur;
			}
		}

		/// <summary>
		/// Removal also sends the user's complete remaining set. A null lid (the "from all" entry)
		/// clears every list and sends an empty set. A specific lid is removed only if present, so
		/// absent ids cause no request.
		/// </summary>
		private void menu_RemoveFromLists(object sender,EventArgs arg) {
			if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
				return;
			Cursor cur = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try {
				ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
				if(menuItem == null)
					return;
				string lid = menuItem.Tag as string;
				foreach(ListViewItem sitem in lstFriends.SelectedItems) {
					VKAPI.UserInfo ui = sitem.Tag as VKAPI.UserInfo;
					if(ui == null)
						continue;
					VKAPI.FriendStatus yn = FriendStatus(ui);
					if(yn == VKAPI.FriendStatus.Friend) {
						if(lid == null) {
							ui.lists.Clear();
						} else {
							if(!ui.lists.Contains(lid))
								continue;
							ui.lists.Remove(lid);
						}
						VKAPI.addUserToList(ui.uid,ui.lists);
					}
				}
			} finally {
				Cursor.Current = cur;
			}
		}

		/// <summary>
		/// Only the first selected user is used, and the uid is added only when absent, so localBL
		/// holds no duplicates.
		/// </summary>
		private void click_addToLocalBL(object sender,EventArgs arg) {
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if(menuItem == null)
				return;
			if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
				return;
			VKAPI.UserInfo ui = lstFriends.SelectedItems[0].Tag as VKAPI.UserInfo;
			if(!IsLocalBL(ui.uid))
				localBL.Add(ui.uid);
		}

		/// <summary>
		/// Clears the selection, then selects every row whose user is not in listBadUsers. Rows
		/// without a UserInfo tag stay unselected.
		/// </summary>
		private void click_selectNotBad(object sender,EventArgs arg) {
			lstFriends.SelectedItems.Clear();
			foreach(ListViewItem litem in lstFriends.Items) {
				VKAPI.UserInfo ui = litem.Tag as VKAPI.UserInfo;
				if(ui == null)
					continue;
				if(listBadUsers.Contains(ui))
					continue;
				litem.Selected = true;
			}
		}

		/// <summary>
		/// Same as click_selectNotBad, but it excludes users in listGoodUsers.
		/// </summary>
		private void click_selectNotGood(object sender,EventArgs arg) {
			lstFriends.SelectedItems.Clear();
			foreach(ListViewItem litem in lstFriends.Items) {
				VKAPI.UserInfo ui = litem.Tag as VKAPI.UserInfo;
				if(ui == null)
					continue;
				if(listGoodUsers.Contains(ui))
					continue;
				litem.Selected = true;
			}
		}

		/// <summary>
		/// Fetches the selected users by uid into arrTempUsersList and switches to tabPage5.
		/// </summary>
		private void click_selectedInTempList(object sender,EventArgs arg) {
			List<string> uids = new List<string>();
			foreach(ListViewItem sitem in lstFriends.SelectedItems) {
				VKAPI.UserInfo ui = sitem.Tag as VKAPI.UserInfo;
				if(ui != null) {
					uids.Add(ui.uid);
				}
			}
			arrTempUsersList = VKAPI.getUsers(uids);
			tabControl1.SelectedTab = tabPage5;
			// Assigning the same SelectedIndex would not raise SelectedIndexChanged, so when Temp
			// is already chosen the handler is called directly to reload the list.
			if(cbFriendsType.SelectedIndex == (int)FriendsType.Temp) {
				cbFriendsType_SelectedIndexChanged(this,EventArgs.Empty);
			} else
				cbFriendsType.SelectedIndex = (int)FriendsType.Temp;
			cbFriendsType.Items[(int)FriendsType.Temp] = "Временный список";
		}

		private void click_removeFromLocalBL(object sender,EventArgs arg) {
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if(menuItem == null)
				return;
			if(lstFriends.SelectedItems == null || lstFriends.SelectedItems.Count == 0)
				return;
			VKAPI.UserInfo ui = lstFriends.SelectedItems[0].Tag as VKAPI.UserInfo;
			if(IsLocalBL(ui.uid))
				localBL.Remove(ui.uid);
		}

		#endregion Friends List

		#region Dungeons
		/// <summary>
		/// The attack item carries the dungeon in its Tag, so click_DungeonStart acts on the
		/// dungeon selected when the menu opened, even if the selection changes afterwards.
		/// </summary>
		private void lstDungeon_MouseClick(object sender,MouseEventArgs e) {
			if(e.Button != MouseButtons.Right)
				return;
			if(lstDungeon.SelectedItems.Count == 0)
				return;
			ListViewItem item = lstDungeon.SelectedItems[0];
			Dungeon dungeon = item.Tag as Dungeon;
			ContextMenuStrip cms = new ContextMenuStrip();
			var item2 = new ToolStripMenuItem(string.Format("Схемы лагерей"),null,click_DungeonSchema);
			cms.Items.Add(item2);
			var itemStart = new ToolStripMenuItem(string.Format("Напасть на лагерь {0}",dungeon.name),null,click_DungeonStart);
			itemStart.Tag = dungeon;
			cms.Items.Add(itemStart);
			cms.Show(lstDungeon,e.X,e.Y);
		}

		private void click_DungeonSchema(object sender,EventArgs arg) {
			var form = new DungeonSchemaForm();
			form.Show();

		}

		/// <summary>
		/// Posts guild.startDungeon for the tagged dungeon, and a null or empty response ends the
		/// handler. Otherwise the JSON reply is converted to XML and root/code is read, defaulting
		/// to -1 when missing. The code is logged, and only code 0 triggers ThreadRefreshParam.
		/// </summary>
		private void click_DungeonStart(object sender,EventArgs arg) {
			ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
			if(menuItem == null)
				return;
			Dungeon dungeon = menuItem.Tag as Dungeon;
			string url = string.Format("http://{0}/prison/universal.php?guild.startDungeon",ip);
			string parameters = "method=guild.startDungeon&key={0}&user={1}&dungeon={2}";
			string response = Post(url,string.Format(parameters,auth_key,id,dungeon.id));
			if(string.IsNullOrEmpty(response))
				return;
			DoEvents();
			Thread.Sleep(100);
			XmlDocument xdoc = JSONHelper.ConvertJSONToXML(response);
			var code = XmlUtil.GetInt(xdoc,"root/code",-1);
			ThreadAddLog(this.Handle,string.Format("Напали на лагерь {0} :{1}",dungeon.name,code));
			if(code == 0) {
				ThreadRefreshParam(this.Handle);
			}
		}
		#endregion

		#region Guild
		/// <summary>
		/// Builds a rank menu for the first selected member: a blue header label, then one item per
		/// rank in userInfo.playerGuild.ranks, tagged with the rank. The rank with id "1" is
		/// disabled, and the member's current rank is checked. A separator and the remove-member
		/// item follow.
		/// </summary>
		private void lstGuildList_MouseClick(object sender,MouseEventArgs e) {
			if(e.Button != MouseButtons.Right)
				return;
			if(lstGuildList.SelectedItems.Count == 0)
				return;
			ListViewItem item = lstGuildList.SelectedItems[0];
			UserInfo.PlayerGuild.Member mg = item.Tag as UserInfo.PlayerGuild.Member;
			ContextMenuStrip cms = new ContextMenuStrip();
			ToolStripLabel lblRank = new ToolStripLabel("Звание");
			lblRank.ForeColor = Color.Blue;
			cms.Items.Add(lblRank);
			foreach(var rnk in userInfo.playerGuild.ranks) {
				var item2 = new ToolStripMenuItem(rnk.Value.name,null,click_GuldMemberRank);
				item2.Tag = rnk.Value;
				if(rnk.Value.id == "1") {
					item2.Enabled = false;
				}
				if(mg.rankId == rnk.Value.id) {
					item2.Checked = true;
				}
				cms.Items.Add(item2);
			}
			cms.Items.Add(new ToolStripSeparator());
			var item3 = new ToolStripMenuItem("Удалить из бригады",null,click_GuldMemberDelete);
			cms.Items.Add(item3);
			cms.Show(lstGuildList,e.X,e.Y);


		}
		#endregion Guild
	}
}
