/*
 * Sorts the users shown in the friends list view into good and bad lists, then acts on those
 * lists. It can send friend requests to the good users, delete the bad ones, vote for every listed
 * user, or write both lists to a text file. Each button handler starts a background thread. The
 * scan thread walks lstFriends and calls ScanUser for each row. ScanUser runs an ordered chain of
 * checks, and most of its exits call AddGoodUser or AddBadUser and write the reason into column 4.
 * The add and delete threads then work through the listGoodUsers and listBadUsers that the scan
 * built. All worker threads share the stopScan flag, which the stop button sets and their loops
 * poll, and they disable the scan controls while running and re-enable them in a finally block.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Xml;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ServiceModel.Web;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Threading;
using System.Media;
using Common;

namespace BossManager
{
	/// <summary>
	/// Добавление/удаление друзей/заявок - вкладка "Операции с друзьями и заявками"
	/// </summary>
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Проверка пользователя для добавления в друзья или удаления.
		/// </summary>
		/// <param name="ui">Пользователь</param>
		/// <param name="lv">Ссылка в списке друзей</param>
		/// <param name="bReloadModel">
		/// Если true, то перезагружаем модель. Иначе, берем сохраненную модель, если она имеется.
		/// </param>
		public void ScanUser(VKAPI.UserInfo ui, ListViewItem lv, bool bReloadModel)
		{
			// Index 0 looks for reasons to mark a user bad, so users who pass every check end up
			// good. Index 1 looks for reasons to mark a user good, so users who match nothing end
			// up bad. The index is read once so both halves of the method use the same mode.
			int iScanType = cbScanType.SelectedIndex;

            // Resets the text colour left on this row by an earlier scan; the black-list style
            // branches below set it to white again.
            lv.ForeColor = SystemColors.ControlText;

            // This relation to the current account drives the skip options, the error exit and the
            // no-requests exit further down.
            VKAPI.FriendStatus fs = SetFriendStatus(ui, lv);
            FriendStatus(ui);
            // The current account is never classified, so it never enters either list whatever
            // options are ticked.
            if (ui.uid == id)
            {
                lv.SubItems[4].Text = "Это ж я!";
                return;
            }

			// With the skip option on, radio 0 leaves existing friends unclassified and radio 1
			// leaves every user unclassified. Users in neither list are never touched by the add
			// or delete threads.
			if(chkDontCheck.Checked)
			{
				if(radioDontCheck0.Checked && fs == VKAPI.FriendStatus.Friend)
				{
					return;
				}
				if(radioDontCheck1.Checked)
				{
					return;
                }
			}

			// Members of the player's own guild are forced good before any black-list check. The
			// null checks let this option stay ticked while guild data is not loaded.
			if(chkDontCheckGuild.Checked && userInfo.playerGuild != null && userInfo.playerGuild.members != null
				&& userInfo.playerGuild.members.ContainsKey(ui.uid))
			{
				AddGoodUser(ui, lv);
				lv.SubItems[4].Text = "моя бригада";
				return;
			}

			if (chkPCourt.Checked)
			{
				// Called for every scanned user while the option is ticked; the membership test
				// below is by uid.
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
			// Unlike the previous list, this one is consulted whether or not any checkbox is
			// ticked.
			LoadMothefuckers();
			if(MotherfuckerList.Contains(ui.uid))
			{
				AddBadUser(ui, lv);
				lv.SubItems[4].Text = "мудак";
				lv.BackColor = Color.RosyBrown;
				lv.ForeColor = Color.White;
				return;
			}

			if(IsLocalBL(ui.uid))
			{
                // In the Throw friends type a locally listed user is only labelled and coloured,
                // so in that mode such users end up in neither list.
                if (cbFriendsType.SelectedIndex != (int)FriendsType.Throw)
                {   // нельзя перемещать из тюрьмы в тюрьму
                    AddBadUser(ui, lv);
                }
				lv.SubItems[4].Text = "BL!";
				lv.BackColor = Color.DarkRed;
				lv.ForeColor = Color.White;
				return;
			}

			// blackList is filled by ScanThreadStart before the scan loop, from the server's black
			// list resolved to uids.
			if(blackList.IndexOf(ui.uid) != -1)
			{
                if (cbFriendsType.SelectedIndex != (int)FriendsType.Throw)
                {   // нельзя перемещать из тюрьмы в тюрьму
                    AddBadUser(ui, lv);
                }
				lv.SubItems[4].Text = "ЧС!";
				lv.BackColor = Color.DarkRed;
				lv.ForeColor = Color.White;
				return;
			}
			// When the relation could not be read the user stays unclassified. This comes after
			// the black-list checks, so blacklisted users are still flagged when their status
			// fails.
			if(fs == VKAPI.FriendStatus.Error)
			{
				return;
            }
			// With requests disabled, non-friends stay unclassified and so can never be picked up
			// by the add thread.
			if(chkDontSendRequests.Checked && fs == VKAPI.FriendStatus.NotFriend)
			{
				return;
			}
			DoEvents();

			// In Throw mode with the court option ticked, every user who reaches this point is
			// marked bad without any further criteria.
			if (cbFriendsType.SelectedIndex == (int)FriendsType.Throw && chkPCourt.Checked) // в тюрьму
			{
				AddBadUser(ui, lv);
				lv.SubItems[4].Text = "кидала";
				lv.BackColor = Color.Red;
				lv.ForeColor = Color.White;
				return;
			}

			string wl;
            if (cbFriendsType.SelectedIndex == (int)FriendsType.Friends)	// удалить плохих
            {   // игнорируем белые списки, если удаляем из тюрьмы
                // A non-null result is the name of a white list containing the user. That user is
                // kept good and the list name is shown. This applies only when scanning the
                // account's own friends.
                wl = UserWhiteLists(ui);
                if (wl != null)
                {
                    AddGoodUser(ui, lv);
                    lv.SubItems[4].Text = string.Format("список \"{0}\"", wl);
                    return;
                }
            }

			// The general white list is ignored for the four listed types, so in those types even
			// white-listed users go through the full checks.
			if(cbFriendsType.SelectedIndex != (int)FriendsType.Guild && cbFriendsType.SelectedIndex != (int)FriendsType.ListFromFile && 
				cbFriendsType.SelectedIndex != (int)FriendsType.UserFriends && cbFriendsType.SelectedIndex != (int)FriendsType.Members && 
				chkWhiteList.Checked && InWhiteList(ui.uid)
				)	// агрессивный рейтинг, бугор и жертвы не обращают внимания на белые списки
			{
				AddGoodUser(ui, lv);	// иначе будут удалены после каждого удара бугра
				lv.SubItems[4].Text = "белый список";
				return;
			}

			// The "all bad" option ends the chain here, so none of the criteria below are
			// evaluated.
			if(chkAllAreBad.Checked)
			{
				AddBadUser(ui, lv);
				lv.SubItems[4].Text = "все плохие";
				return;
			}

			if(chkDeactivated.Checked && ui.deactivated)
			{
				lv.SubItems[4].Text = "пользователь неактивен";
				AddBadUser(ui, lv);
				return;
			}

			// mutual holds the uids loaded by ScanThreadStart from the friends of the account
			// typed in txtMutual. While nothing has been loaded it is null and the check is
			// skipped.
			if(chkMutual.Checked && mutual != null && mutual.Contains(ui.uid))
			{
				AddBadUser(ui, lv);
				lv.SubItems[4].Text = "общий";
				return;
			}

			bool bMemberResult;
			if(chkGroupMember.Checked && !String.IsNullOrEmpty(txtGroupMember.Text))
			{
				// One server call per user. In mode 0 a member is bad, and in mode 1 a non-member
				// is good. A non-member in mode 0, or a member in mode 1, falls through to the
				// later checks.
				bMemberResult = VKAPI.IsGroupMember(txtGroupMember.Text, ui.uid);
				if(bMemberResult && iScanType == 0)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "состоит в группе";
					return;
				}
				if(!bMemberResult && iScanType == 1)
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "не состоит в группе";
					return;
				}
			}
			if(chkMutualsCount.Checked)
			{
				// Example with the threshold at 10: in mode 0 a user with 3 mutual friends becomes
				// bad with the label "мало общих - 3". In mode 1 a user with 12 becomes good. Any
				// other case continues down the chain.
				if(ui.Mutuals < (int)nMutualsCount.Value && iScanType == 0)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = String.Format("мало общих - {0}", ui.Mutuals);
					return;
				}
				if(ui.Mutuals >= (int)nMutualsCount.Value && iScanType == 1)
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = String.Format("много общих - {0}", ui.Mutuals);
					return;
				}
			}

			// If no criterion that needs the game model is ticked, the user is good and no model
			// request is made for them.
			if(!(chkCheckInstall.Checked || chkPoints.Checked || chkRating.Checked || chkR4.Checked || 
			     chkR9.Checked || chkTalents.Checked || chkBeard.Checked || chkDamage.Checked || 
			     chkDamageR.Checked || chkRub.Checked || chkPoison.Checked || chkNotInGuild.Checked ||
			     chkNotInGuild2.Checked || chkCombo4.Checked || chkCombo5.Checked || chkCombo6.Checked || 
			     chkCombo7.Checked || chkCombo8.Checked || chkCombo9.Checked || chkCombo10.Checked || 
			     chkCombo11.Checked || chkCombo12.Checked))
			{
				AddGoodUser(ui, lv);
				lv.SubItems[4].Text = "ok";
				return;
			}

			bool bError = false;
			// The scan loop passes true, which forces fresh data; false lets a model already
			// cached for this user be reused. bError reports a failure to reach the game server,
			// and such a user stays unclassified.
			VKAPI.FriendModel friendModel = VKAPI.GetFriendsModel(ui, bReloadModel, ref bError);
			DoEvents();
			if(bError)
			{
				lv.SubItems[4].Text = "ошибка доступа к серверу тюряги";
				return;
			}
			// A null model is treated as the game not being installed. The user is bad only when
			// the install check is ticked, and good otherwise.
			if(friendModel == null)
			{
				if(chkCheckInstall.Checked)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "не установлена";
					return;
				}
				else
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "ok, хотя и не установлена";
					return;
				}
			}
			if(!String.IsNullOrEmpty(friendModel.guildName))
			{
				// The guild name is shown whenever present, even for users who later pass. The
				// population and level limits apply in both scan modes.
				lv.SubItems[5].Text = friendModel.guildName;
				if(chkNotInGuild.Checked && friendModel.guildPopulation < (int)nGuildPopulation.Value)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = String.Format("бригаде меньше {0} чел.", nGuildPopulation.Value);
					return;
				}
				// GetLevel turns the guild's experience into a level, which is compared with
				// nGuildLevel.
				int guildLevel = GetLevel(friendModel.guildExp);
				if(chkNotInGuild2.Checked && guildLevel < (int)nGuildLevel.Value)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = String.Format("уровень бригады меньше {0}.", nGuildLevel.Value);
					return;
				}
			}
			else
			{
				// A user with no guild at all fails either guild option.
				if(chkNotInGuild.Checked || chkNotInGuild2.Checked)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "не в бригаде";
					return;
				}
			}

			// Applies in both modes and is inverted relative to the others: a value at or above
			// the threshold makes the user bad.
			if(chkBeard.Checked && friendModel.beard >= (int)nBeard.Value)
			{
				AddBadUser(ui, lv);
				lv.SubItems[4].Text = "борода";
				return;
			}

			if(iScanType == 0)	// ищем совпадения для плохих
			{
				// In mode 0 every ticked criterion must be met. The first one below its threshold
				// marks the user bad and names the reason. Example: with nRaiting at 100, a rating
				// of 80 gives bad "авторитет".
				if(chkRating.Checked && friendModel.rating < (int)nRaiting.Value)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "авторитет";
					return;
				}
				if(chkPoints.Checked && friendModel.totalPoints < (int)nPoints.Value)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "достижения";
					return;
				}
				if(chkR4.Checked && friendModel.Boss4Rating < (int)nR4.Value)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "рейтинг лютого";
					return;
				}
				if(chkR9.Checked && friendModel.Boss9Rating < (int)nR9.Value)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "рейтинг паленого";
					return;
				}
				if(chkTalents.Checked && friendModel.talents < (int)nTalents.Value)
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "таланты";
					return;
				}
				// The damage, poison and ruble thresholds come from combo box text. Non-numeric
				// text makes Convert.ToInt32 throw, which ends the whole scan through the catch in
				// ScanThreadStart.
				if (chkDamage.Checked && friendModel.maxDamage < Convert.ToInt32(cbDamage.Text))
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "урон";
					return;
				}
				if (chkDamageR.Checked && friendModel.maxDamageR < Convert.ToInt32(cbDamageR.Text))
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "урон рцд";
					return;
				}
				if (chkRub.Checked && friendModel.maxRub < Convert.ToInt32(cbRub.Text))
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "рубли";
					return;
				}
				if (chkPoison.Checked && friendModel.maxPoison < Convert.ToInt32(cbPoison.Text))
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "яд";
					return;
				}
				// IsCheckUserCombo reports whether the combo criterion is in use; in this mode a
				// false CheckUserCombo result marks the user bad.
				if (IsCheckUserCombo() && !CheckUserCombo(friendModel))
				{
					AddBadUser(ui, lv);
					lv.SubItems[4].Text = "комбо";
					return;
				}

				// This is reached only when no ticked criterion failed.
				AddGoodUser(ui, lv);
				lv.SubItems[4].Text = "ok";

			}
			else if(iScanType == 1)		// ищем совпадения для хороших
			{
				// In mode 1 any single met criterion makes the user good, and only users meeting
				// none fall to the bad branch. Example: with nR4 at 50, a Boss4Rating of 60 gives
				// good "рейтинг лютого" even if the rating is low. The order here differs from
				// mode 0, which changes only the label shown.
				if(chkRating.Checked && friendModel.rating >= (int)nRaiting.Value)
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "авторитет";
					return;
				}
				if(chkR4.Checked && friendModel.Boss4Rating >= (int)nR4.Value)
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "рейтинг лютого";
					return;
				}
				if(chkR9.Checked && friendModel.Boss9Rating >= (int)nR9.Value)
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "рейтинг паленого";
					return;
				}
				if(chkPoints.Checked && friendModel.totalPoints >= (int)nPoints.Value)
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "достижения";
					return;
				}
				if(chkTalents.Checked && friendModel.talents >= (int)nTalents.Value)
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "таланты";
					return;
				}
				if(chkDamage.Checked && friendModel.maxDamage >= Convert.ToInt32(cbDamage.Text))
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "урон";
					return;
				}
				if(chkDamageR.Checked && friendModel.maxDamageR >= Convert.ToInt32(cbDamageR.Text))
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "урон рцд";
					return;
				}
				if(chkRub.Checked && friendModel.maxRub >= Convert.ToInt32(cbRub.Text))
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "рубли";
					return;
				}
				if(chkPoison.Checked && friendModel.maxPoison >= Convert.ToInt32(cbPoison.Text))
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "яд";
					return;
				}
				if (IsCheckUserCombo() && CheckUserCombo(friendModel))
				{
					AddGoodUser(ui, lv);
					lv.SubItems[4].Text = "комбо";
					return;
				}
				AddBadUser(ui, lv);
				lv.SubItems[4].Text = "не соответствует";
			}
		}

		public void ScanThreadStart(object obj)
		{
			try
			{
				// Runs on trStartScan. The argument is not used. Order of work: set up progress,
				// fetch the black list once, load the mutual list if it changed, then either hand
				// off to PortionScan or walk the rows.
				int iAddType = cbScanType.SelectedIndex;
				stopScan = false;
				if(cbListType.SelectedIndex == (int)ListType.BadGood)
				{
					prScan.Minimum = 0;
					prScan.Maximum = lstFriends.Items.Count;
				}
				else
				{
					prScan.Visible = false;
				}

				// получаем ЧС
				if(blackList.Count == 0)
				{
					lblBL.Text = String.Format("Получаем черный список...");
					DoEvents();
					string[] outList = VKAPI.getBlackList();
					// An empty first reply gets one retry after 1.3 seconds.
					if(outList.Length == 0)
					{
						Thread.Sleep(1300);
						outList = VKAPI.getBlackList();
					}
					try
					{
						// A failure while resolving the uids is swallowed, leaving blackList as it
						// was; if still empty, the next scan fetches it again.
						VKAPI.UserInfo[] outUsers = VKAPI.getUsers(outList);
						foreach(VKAPI.UserInfo outUser in outUsers)
						{
							blackList.Add(outUser.uid);
						}
						lblBL.Text = String.Format("В ЧС - {0} человек", blackList.Count);
						DoEvents();
					}
					catch
					{
					}
				}

				string mutualUID = VKAPI.getUID(txtMutual.Text);

				// Comparing with uidMutual means the friends of that account are downloaded only
				// when the typed account changes.
				if(chkMutual.Checked && !String.IsNullOrEmpty(mutualUID) && mutualUID != uidMutual)
				{
					uidMutual = mutualUID;
					ThreadAddLog(Handle, "Загружаем список для проверки общих.", Color.BurlyWood);
					VKAPI.UserInfo[] friends = VKAPI.getFriends(mutualUID);
					mutual = new string[friends.Length];
					for(int i = 0; i < friends.Length; i ++)
					{
						mutual[i] = friends[i].uid;
					}
				}
				// Other list types are handled by PortionScan. Their progress bar was hidden above
				// and is shown again in finally.
				if(cbListType.SelectedIndex != (int)ListType.BadGood)
				{
					PortionScan();
					return;
				}

				// txtStartFrom is the resume point. When it is empty the scan starts fresh and
				// both lists are cleared. When it holds a uid the lists are kept and rows are
				// skipped until that uid.
				string startFrom = txtStartFrom.Text.Trim();
				if(String.IsNullOrEmpty(startFrom))
				{
					listGoodUsers.Clear();
					listBadUsers.Clear();
					ShowGoodBadUsersLabel();
				}

				int i2 = 0;
				foreach(ListViewItem lv in lstFriends.Items)
				{
					DoEvents();
					prScan.Value = i2;
					DoEvents();
					VKAPI.UserInfo ui = lv.Tag as VKAPI.UserInfo;
					// On stop, the uid of the row not yet scanned is stored, so the next start
					// resumes at that row. Example: stopped before uid X, the next run skips
					// earlier rows and scans from X.
					if(stopScan)
					{
						txtStartFrom.Text = ui.uid;
						break;
					}
					if(!String.IsNullOrEmpty(startFrom) && startFrom != ui.uid)
					{
						// Skipped rows still advance i2, so the progress bar and EnsureVisible
						// index stay aligned with the row position.
						i2++;
						continue;
					}
					lstFriends.EnsureVisible(i2++);
					// Clearing startFrom after the first match stops any further skipping. The
					// text box is updated before ScanUser, so an exception leaves it on the
					// failing row.
					startFrom = "";
					txtStartFrom.Text = ui.uid;
					ScanUser(ui, lv, true);
				}
				// Only a complete pass clears the resume point.
				if(!stopScan)
				{
					txtStartFrom.Text = "";
				}
			}
            catch (Exception ex)
            {
                OnThreadException(ex, "ScanThreadStart");
            }
            finally
			{
				// Runs after success, stop or exception, restoring the progress bar and the
				// controls that btnStartScan_Click disabled.
				prScan.Visible = true;
				prScan.Value = 0;
				EnableForFriendsScan(true);
				lstFriends.Visible = true;
			}
		}

		void btnStartScan_Click(object sender, EventArgs e)
		{
			// Nothing is started for an empty list in BadGood mode, or while an earlier scan
			// thread is still running.
			if(lstFriends.Items.Count == 0 && cbListType.SelectedIndex == (int)ListType.BadGood)
			{
				return;
			}
			if(trStartScan != null && trStartScan.IsAlive)
			{
				return;
			}
			// Controls are disabled here on the UI thread; the scan thread re-enables them in its
			// finally block.
			EnableForFriendsScan(false);
			 
			trStartScan = new Thread(ScanThreadStart);
			trStartScan.Start(this);
		}

		// Разрешить показ урона
		bool CheckDamageAllow
		{
			get
			{
				// True only when scanning the account's own friends.
				return cbFriendsType.SelectedIndex == (int)FriendsType.Friends;
			}
		}

		/// <summary>
		/// Определение разрешения на удаление пользователя
		/// </summary>
		/// <param name="ui">Пользователь ВКонтакте</param>
		/// <returns>Возвращает true, если разрешено</returns>
		bool GetDelBadAllow(VKAPI.UserInfo ui)
		{
			// Deletion needs a list type that allows it, a user other than the current account,
			// and a readable relation. Friend and OutRequest pass. NotFriend and Error fail.
			// InRequest passes only in the Requests type. Any other status falls through to true.
			if(!DelBadAllow)
			{
				return false;
			}
			if(ui.uid == id)
			{
				return false;
			}
			VKAPI.FriendStatus fs = FriendStatus(ui);
			if(fs == VKAPI.FriendStatus.NotFriend)
			{
				return false;
			}
			if(fs == VKAPI.FriendStatus.InRequest)
			{
				return cbFriendsType.SelectedIndex == (int)FriendsType.Requests; // из заявок можно удалять только у жертв
			}
			if(fs == VKAPI.FriendStatus.Error)
			{
				return false;
			}
			return true;
		}

		bool DelBadAllow
		{
			get
			{
                // Followers and Gift, which AddGoodAllow accepts, are not in this set.
                return cbFriendsType.SelectedIndex == (int)FriendsType.Friends || cbFriendsType.SelectedIndex == (int)FriendsType.Requests ||
					cbFriendsType.SelectedIndex == (int)FriendsType.Members || cbFriendsType.SelectedIndex == (int)FriendsType.UserFriends ||
					cbFriendsType.SelectedIndex == (int)FriendsType.ListFromFile || cbFriendsType.SelectedIndex == (int)FriendsType.OutRequests ||
					cbFriendsType.SelectedIndex == (int)FriendsType.Throw || cbFriendsType.SelectedIndex == (int)FriendsType.Guild ||
                    cbFriendsType.SelectedIndex == (int)FriendsType.Temp;
			}
		}

		/// <summary>
		/// Определение разрешения на добавление пользователя
		/// </summary>
		/// <param name="ui">Пользователь ВКонтакте</param>
		/// <returns>Возвращает true, если разрешено</returns>
		bool GetAddGoodAllow(VKAPI.UserInfo ui)
		{
			// Adding is refused for the current account, for existing friends, for users with a
			// pending outgoing request, and when the status is unknown. NotFriend and InRequest
			// pass this check.
			if(!AddGoodAllow)
			{
				return false;
			}
			if(ui.uid == id)
			{
				return false;
			}
			VKAPI.FriendStatus fs = FriendStatus(ui);
			if(fs == VKAPI.FriendStatus.Friend)
			{
				return false;
			}
			if(fs == VKAPI.FriendStatus.OutRequest)
			{
				return false;
			}
			if(fs == VKAPI.FriendStatus.Error)
			{
				return false;
			}
			return true;
		}

		bool AddGoodAllow
		{
			get
			{
				// Own Friends and OutRequests are absent from this set.
				return cbFriendsType.SelectedIndex == (int)FriendsType.Requests || 
					cbFriendsType.SelectedIndex == (int)FriendsType.Followers || cbFriendsType.SelectedIndex == (int)FriendsType.Members ||
					cbFriendsType.SelectedIndex == (int)FriendsType.UserFriends || cbFriendsType.SelectedIndex == (int)FriendsType.ListFromFile ||
					cbFriendsType.SelectedIndex == (int)FriendsType.Throw || cbFriendsType.SelectedIndex == (int)FriendsType.Guild ||
					cbFriendsType.SelectedIndex == (int)FriendsType.Gift || cbFriendsType.SelectedIndex == (int)FriendsType.Temp;
			}
		}

		void btnStioScan_Click(object sender, EventArgs e)
		{
			// Only sets the flag. Each worker loop checks it at fixed points, so a request already
			// in progress completes first.
			stopScan = true;
		}

		void btnRefreshFriendsList_Click(object sender, EventArgs e)
		{
			// Clearing both caches means the refreshed list and the next scan read models and
			// relations from the servers again.
			VKAPI.Models.Clear();
			VKAPI.ClearFriendStatusCache();
			RefreshFriendsList();
		}

		public void AddGoodThreadStart(object obj)		// Добавление в друзья
		{
            try
            {
                // The empty check comes before the inner try, so an empty list returns without
                // disabling or re-enabling controls.
                if (listGoodUsers.Count == 0)
                {
                    return;
                }
                // obj is the window handle passed by btnAddGood_Click; it is used only for the
                // final list refresh.
                IntPtr h = (IntPtr)obj;
                ProgressBarEx1 progr = prScan;
                // The Gift type uses its own progress bar, request text and friend-list selector;
                // every other type uses the common ones.
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
                {   // отправляем подарок
                    progr = prScanGift;
                }
                try
                {
                    stopScan = false;
                    EnableForFriendsScan(false);
                    progr.Maximum = listGoodUsers.Count;
                    int i = 1;
                    List<VKAPI.UserInfo> sended = new List<VKAPI.UserInfo>();
                    object selFriendListToAdd = cbFriendListForAdd.SelectedItem;
                    string request = txtAddRequest.Text;
                    if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
                    {   // отправляем подарок
                        request = txtAddRequestGift.Text;
                        selFriendListToAdd = cbGiftList.SelectedItem;
                    }
                    VKAPI.FriendsList selFL = null;
                    // The selected item may not be a FriendsList. In that case selFL stays null
                    // and no list assignment is attempted.
                    if (selFriendListToAdd is VKAPI.FriendsList)
                    {
                        selFL = selFriendListToAdd as VKAPI.FriendsList;
                    }
                    foreach (VKAPI.UserInfo ui in listGoodUsers)
                    {
                        progr.Value = i++;
                        DoEvents();
                        string logged = null;
                        int err_code = -1;
                        string err_message = "";
                        if (cbFriendsType.SelectedIndex != (int)FriendsType.Gift)
                        {
                            // Outside Gift mode, users with no relation to the account are
                            // skipped, as the logged message explains, and so are users whose
                            // relation cannot be read.
                            if (FriendStatus(ui) == VKAPI.FriendStatus.NotFriend)
                            {
                                ThreadAddLog(Handle, String.Format("{0} - групповая отправка заявок запрещена правилами вк", ui.FullName));
                                continue;
                            }
                            if (FriendStatus(ui) == VKAPI.FriendStatus.Error)
                            {
                                ThreadAddLog(Handle, String.Format("{0} - ошибка определения отношений", ui.FullName));
                                continue;
                            }
                        }
                        // The result comes back through the ref arguments. logged equal to "1"
                        // with err_code still -1 counts as success.
                        VKAPI.friendsAdd(ui.uid, request, ref logged, ref err_code, ref err_message);
                        if(selFL != null)
                        {	// попытка добавить в список друзей
                            // The list assignment is attempted whatever the add result was.
                            VKAPI.addUserToList(ui.uid, selFL);
                        }
                        if (logged == "1" && err_code == -1)
                        {
                            ThreadAddLog(Handle, String.Format("{0} - отправили заявку", ui.FullName));
                            sended.Add(ui);
                            if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift && !giftRequests.Contains(ui.uid))
                            {   // отправляем подарок
                                giftRequests.Add(ui.uid);
                            }
                        }
                        // Codes 14 and 6 trigger a 600 × 100 ms wait, 60 seconds in all, polling
                        // stopScan every 100 ms, then one retry. The retry's error code is not
                        // inspected further, because the branches below are else-if.
                        if (err_code == 14 || err_code == 6)
                        {   //слишком много запросов в секунду
                            ThreadAddLog(Handle, String.Format("Слишком много запросов. Ждем минутку", logged), Color.Tomato);
                            for (int sec = 0; sec < 600; sec++)
                            {
                                Thread.Sleep(100);
                                if (stopScan)
                                {
                                    // Returning here still runs the finally block that re-enables
                                    // controls.
                                    return;
                                }
                            }
                            VKAPI.friendsAdd(ui.uid, request, ref logged, ref err_code, ref err_message);
                            if (logged == "1" && err_code == -1)
                            {
                                ThreadAddLog(Handle, String.Format("{0} - отправили заявку", ui.FullName));
                                sended.Add(ui);
                                if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift && !giftRequests.Contains(ui.uid))
                                {   // отправляем подарок
                                    giftRequests.Add(ui.uid);
                                }
                            }
                        }
                        else if (err_code == 1)
                        {	// Ошибка выполнения запроса
                            // A code 1 with this message is reported as a black-list block only in
                            // the Requests and Followers types.
                            if (err_message == "Unknown error occured")
                            {	// возможно внесен в ЧС жертвы или тюрьмы
                                if (cbFriendsType.SelectedIndex == (int)FriendsType.Requests || cbFriendsType.SelectedIndex == (int)FriendsType.Followers)
                                {
                                    ThreadAddLog(Handle, String.Format("Вы в черном списке у {0}", ui.FullName), Color.Violet);
                                }
                                else
                                {
                                    ThreadAddLog(Handle, String.Format("Ошибка при добавлении {0} - {1}", ui.FullName, err_message), Color.Tomato);
                                }
                            }
                            else if (err_message == "API_ERROR_FRIENDS_ADD_ENEMIES")
                            {	// чс вк
                                ThreadAddLog(Handle, String.Format("Вы в черном списке у {0}", ui.FullName), Color.Violet);
                            }
                            else
                            {
                                ThreadAddLog(Handle, String.Format("Ошибка при добавлении {0} - {1}", ui.FullName, err_message), Color.Tomato);
                            }
                        }
                        else if (err_code == 113)
                        {   // Неверно указан id пользователя 
                            ThreadAddLog(Handle, String.Format("Неверный id {0} пользователя {1}", ui.uid, ui.FullName), Color.Tomato);
                        }
                        else if (err_code == 175)
                        {   // Нельзя добавиться в друзья к пользователю, отправившему вам заявку в друзья
                            ThreadAddLog(Handle, String.Format("Вы в черном списке у {0}", ui.FullName), Color.Violet);
                        }
                        else if (err_code == 176)
                        {	// нельзя отправить заявку тому, у кого закрыт профиль
                            ThreadAddLog(Handle, String.Format("Вы не можете добавить {0} из-за настроек приватности", ui.FullName), Color.Tomato);
                        }
                        // On stop, every user sent a request in this run is passed to
                        // DeleteGoodUser with no list item. The gift file is not saved and the
                        // list is not refreshed.
                        if (stopScan)
                        {
                            foreach (VKAPI.UserInfo ui2 in sended)
                            {
                                DeleteGoodUser(ui2, null);
                            }
                            return;
                        }
                    }
                    // The gift request list is saved only after a full pass in Gift mode.
                    if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
                    {   // отправляли подарок
                        // сохраняем список кому отправлены заявки
                        SaveGiftOutRequests();
                    }
                    ThreadRefreshFriendsList(h);
                }
                finally
                {
                    EnableForFriendsScan(true);
                    progr.Value = 0;
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "AddGoodThreadStart");
            }
        }

		void btnAddGood_Click(object sender, EventArgs e)
		{
			// Only one add thread runs at a time. The form handle is passed through for the final
			// refresh.
			if(trAddGood != null && trAddGood.IsAlive)
			{
				return;
			}
			trAddGood = new Thread(AddGoodThreadStart);
			trAddGood.Start(Handle);
		}

		public void DeleteBadThreadStart(object obj)	// Удаление из друзей
		{
            try
            {
                // Same early return as the add thread: an empty list leaves controls untouched.
                if (listBadUsers.Count == 0)
                {
                    return;
                }
                IntPtr h = (IntPtr)obj;
                ProgressBarEx1 progr = prScan;
                if (cbFriendsType.SelectedIndex == (int)FriendsType.Gift)
                {   // отменяем подарки
                    progr = prScanGift;
                }
                try
                {
                    stopScan = false;
                    EnableForFriendsScan(false);
                    progr.Maximum = listBadUsers.Count;
                    int i = 1;
                    foreach (VKAPI.UserInfo ui in listBadUsers)
                    {
                        progr.Value = i++;
                        // A fixed 100 ms pause precedes each deletion. The deleted uid is also
                        // dropped from giftRequests so the saved gift list stays in step.
                        Thread.Sleep(100);
                        DoEvents();
                        VKAPI.friendsDelete(ui.uid);
                        if (giftRequests.Contains(ui.uid))
                        {
                            giftRequests.Remove(ui.uid);
                        }
                        if (stopScan)
                        {
                            // Stopping returns before the gift list is saved and the friends list
                            // refreshed.
                            return;
                        }
                    }
                    // Saved after every complete deletion pass, not only in Gift mode.
                    SaveGiftOutRequests();
                    ThreadRefreshFriendsList(h);
                }
                finally
                {
                    EnableForFriendsScan(true);
                    progr.Value = 0;
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "DeleteBadThreadStart");
            }
        }

		void btnDelBad_Click(object sender, EventArgs e)
		{
			// Only one delete thread runs at a time.
			if(trDeleteBad != null && trDeleteBad.IsAlive)
			{
				return;
			}
			trDeleteBad = new Thread(DeleteBadThreadStart);
			trDeleteBad.Start(Handle);
		}

		void btnReport_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveFileDialog1 = new SaveFileDialog();
			saveFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			saveFileDialog1.FilterIndex = 2;
			saveFileDialog1.RestoreDirectory = true;

			if(saveFileDialog1.ShowDialog() == DialogResult.OK)
			{
				Stream myStream;
				if((myStream = saveFileDialog1.OpenFile()) != null)
				{
					// The report is written in code page 1251: the good users first, then the bad
					// ones, one line per user.
					StreamWriter sw = new StreamWriter(myStream, Encoding.GetEncoding(1251));
					sw.WriteLine("Хорошие:");
					foreach(VKAPI.UserInfo fs in listGoodUsers)
					{
						bool bDummyBlock = false;
						VKAPI.FriendModel fm = null;
						// Game figures are added only for users whose model is already in
						// VKAPI.Models, so the report adds no model downloads for uncached users.
						// bDummyBlock is never read.
						if(VKAPI.Models.ContainsKey(fs.uid))
						{
							fm = VKAPI.GetFriendsModel(fs, ref bDummyBlock);
						}
						if(fm == null)
						{
							sw.WriteLine("http://vk.com/id{0} {1}", fs.uid, fs.FullName);
						}
						else
						{
							sw.WriteLine("http://vk.com/id{0} {1} {2}урон {3}яд {4}руб урон рцд{5}", fs.uid, fs.FullName, fm.maxDamage, fm.maxPoison, 
								fm.maxRub, fm.maxDamageR);
						}
					}
					sw.WriteLine("Плохие:");
					foreach(VKAPI.UserInfo fs in listBadUsers)
					{
						bool bDummyBlock = false;
						VKAPI.FriendModel fm = null;
						if(VKAPI.Models.ContainsKey(fs.uid))
						{
							fm = VKAPI.GetFriendsModel(fs, ref bDummyBlock);
						}
						if(fm == null)
						{
							sw.WriteLine("http://vk.com/id{0} {1}", fs.uid, fs.FullName);
						}
						else
						{
							sw.WriteLine("http://vk.com/id{0} {1} {2}урон {3}яд {4}руб урон рцд{5}", fs.uid, fs.FullName, fm.maxDamage, fm.maxPoison, 
								fm.maxRub, fm.maxDamageR);
						}
					}


					sw.Close();
					myStream.Close();
				}
			}
		}
		public void Vote5ThreadStart(object obj)
		{
            try
            {
                // Sends a vote of 5 for every row in lstFriends to the game server, in row order.
                // The current account's name is fetched first because the request carries it.
                EnableForFriendsScan(false);
                stopScan = false;
                prScan.Minimum = 0;
                prScan.Maximum = lstFriends.Items.Count;

                VKAPI.UserInfo userInfo = VKAPI.getUsers(new string[] { id })[0];	// Информация об игроке, чтобы отобразить в бригаде его имя в голосовании

                int i = 0;
                int goods = 0;
                int bads = 0;
                foreach (ListViewItem lv in lstFriends.Items)
                {
                    if (stopScan)
                    {
                        break;
                    }
                    DoEvents();
                    prScan.Value = i;
                    DoEvents();
                    lstFriends.EnsureVisible(i);
                    VKAPI.UserInfo ui = lv.Tag as VKAPI.UserInfo;
                    i++;

                    string url =
                        String.Format("http://{0}/prison/universal.php?voteForFriend", ip);
                    // Built from the ip, auth_key and id fields together with each row's uid.
                    string data = String.Format("method=voteForFriend&key={0}&user={1}&username={2}&model_id=1&friend_uid={3}&vote=5&sex=0", auth_key, id, userInfo.FullName, ui.uid);
                    string result = Post(url, data);
                    // An empty reply marks the row with a connection or not-installed message and
                    // moves on without counting it.
                    if (String.IsNullOrEmpty(result))
                    {
                        lv.SubItems[4].Text = "ошибка соединения или тюряга не установлена";
                        continue;
                    }
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(result);

                    string msg = XmlUtil.GetString(doc, "result/response/msg");
                    string code = XmlUtil.GetString(doc, "result/response/code");
                    lv.SubItems[4].Text = msg;
                    // Response code "0" counts as a success; any other code counts as a failure.
                    // The text message from the server is shown in column 4 either way.
                    if (code == "0")
                    {
                        lblGood.Text = String.Format("Успешно: {0}", ++goods);
                    }
                    else
                    {
                        lblBad.Text = String.Format("Неудачно: {0}", ++bads);
                    }
                    if (stopScan)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "Vote5ThreadStart");
            }
            finally
            {
                prScan.Value = 0;
                EnableForFriendsScan(true);
            }
		}

		void btnVote5_Click(object sender, EventArgs e)
		{
			// Refuses an empty list, or a start while an earlier vote thread is still alive.
			if(lstFriends.Items.Count == 0)
			{
				return;
			}
			if(trVote5 != null && trVote5.IsAlive)
			{
				return;
			}
			trVote5 = new Thread(Vote5ThreadStart);
			trVote5.Start(this);
		}

		void SearchFriend(int startIndex)
		{
			// Keeps startIndex inside the list before searching, so searching past the last item
			// simply does nothing.
			if(lstFriends.Items.Count == 0 || startIndex >= lstFriends.Items.Count)
			{
				return;
			}
			// FindItemWithText matches the start of item or subitem text, beginning at startIndex.
			// A match replaces the current selection and is scrolled into view.
			ListViewItem lv = lstFriends.FindItemWithText(txtFriend.Text, true, startIndex);
			if(lv != null)
			{
				lstFriends.SelectedItems.Clear();
				lv.Selected = true;
				lv.EnsureVisible();
			}
		}

		void btnSearchFriend_Click(object sender, EventArgs e)
		{
			SearchFriend(0);
		}

		void btnSearchFriendNext_Click(object sender, EventArgs e)
		{
			// Continues from the row after the first selected one. Example: selected row 4 means
			// the search starts at 5. With no selection it starts at 0.
			int startIndex = lstFriends.SelectedItems.Count > 0 ? lstFriends.SelectedItems[0].Index + 1 : 0;
			SearchFriend(startIndex);
		}

		void btnWhiteListImport_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
			openFileDialog.FilterIndex = 2;
			openFileDialog.RestoreDirectory = true;

			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				Stream myStream;
				if ((myStream = openFileDialog.OpenFile()) != null)
				{
					// Reads the file in code page 1251 and adds each trimmed, non-empty line to
					// WhiteList. RefreshWhiteList then redisplays it.
					using (StreamReader sr = new StreamReader(myStream, Encoding.GetEncoding(1251)))
					{
						while (sr.Peek() >= 0)
						{
							string line = sr.ReadLine().Trim();
							if(!String.IsNullOrEmpty(line))
							{
								WhiteList.Add(line);
							}
						}
					}
					myStream.Close();
					RefreshWhiteList();
				}
			}
		}
	}
}
