/*
 * Turns the server's getData response into the boss list, the event schedule and per-boss tooltips
 * on the main form. ReloadBosses converts the JSON to XML and fills BossInfoList, then listView1
 * and two combo boxes group by group. ReloadSchedule parses the same kind of response into
 * ScheduleList and picks CurrentSchedule, which the static event properties test against the
 * clock. The mouse-move handler joins an item's BossInfo tag with userInfo state, crafted items
 * and polls to build a tooltip. Date-picker handlers restart timers, and ClockThreadStart posts
 * uUpdateTimeMessage to a window twice a second.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Xml;

namespace BossManager
{
	public partial class MainForm : Form
	{
        #region members
        /// <summary>
        /// True only while a current schedule exists, now lies strictly between its dtStart and
        /// dtFinish, and its eventId is a key in EventList whose event type is "viral1"; the next
        /// three properties make the same test for other type strings.
        /// </summary>
        public static bool IsViral1Event
        {
            get {
                // Both bounds are exclusive, so exactly at dtStart or dtFinish the result is
                // false; the ContainsKey check keeps a schedule whose event is not in EventList
                // from throwing on the indexer.
                if (CurrentSchedule != null && DateTime.Now > CurrentSchedule.dtStart && DateTime.Now < CurrentSchedule.dtFinish
                    && EventList.ContainsKey(CurrentSchedule.eventId) && EventList[CurrentSchedule.eventId].type == "viral1")
                    return true;
                return false;
            }
        }

        public static bool IsTombPVP
        {
            get
            {
                if (CurrentSchedule != null && DateTime.Now > CurrentSchedule.dtStart && DateTime.Now < CurrentSchedule.dtFinish
                    && EventList.ContainsKey(CurrentSchedule.eventId) && EventList[CurrentSchedule.eventId].type == "tombPVP")
                    return true;
                return false;
            }
        }

        public static bool IsCollectionPVP
        {
            get
            {
                if (CurrentSchedule != null && DateTime.Now > CurrentSchedule.dtStart && DateTime.Now < CurrentSchedule.dtFinish
                    && EventList.ContainsKey(CurrentSchedule.eventId) && EventList[CurrentSchedule.eventId].type == "collectionPVP")
                    return true;
                return false;
            }
        }

        public static bool IsPD
        {
            get
            {
                if (CurrentSchedule != null && DateTime.Now > CurrentSchedule.dtStart && DateTime.Now < CurrentSchedule.dtFinish
                    && EventList.ContainsKey(CurrentSchedule.eventId) && EventList[CurrentSchedule.eventId].type == "PD")
                    return true;
                return false;
            }
        }

		/// <summary>
		/// Builds the tooltip for the boss under the pointer from its BossInfo, the player's win
		/// record, equipped crafted items, event and key state and poll progress; hides the tooltip
		/// when no item is hit.
		/// </summary>
		private void listView1_MouseMove(object sender, MouseEventArgs e)
		{
            Point pt = new Point(e.X, e.Y);
            // The tooltip is rebuilt only when the position changes, so repeated events at the
            // same point do not reset it.
            if (pt == lastBossListPoint)
                return;
            
            lastBossListPoint = pt;
            
			ListViewItem lvi = listView1.GetItemAt(e.X, e.Y);

			if (lvi != null)
			{
				// ReloadBosses puts a BossInfo in the Tag of every item it adds, which is what
				// this cast relies on.
				BossInfo bossInfo = lvi.Tag as BossInfo;
				UserInfo.PlayerWin winInfo = null;
                if (userInfo.ListPlayerWin.ContainsKey(bossInfo.id))
                    winInfo = userInfo.ListPlayerWin[bossInfo.id]; 
                
                string toolTipString = string.Format("Босс: {0}\nЗдоровье: {1:#,#}", bossInfo.name, bossInfo.Health);

                if (bossInfo.effectPollToken > 0)
                    toolTipString += string.Format("\nВыпадает заварки: {0}", bossInfo.effectPollToken);

                if (winInfo != null)
                {
                    int winCount=0;
                    int coolWinCount=0;
                    int epicWinCount = 0;
                    
                    // Counts arrive as strings; a null or empty count becomes 0, and any other
                    // text goes through int.Parse.
                    winCount = string.IsNullOrEmpty(winInfo.winCount) ? 0 : int.Parse(winInfo.winCount);
                    coolWinCount = string.IsNullOrEmpty(winInfo.coolWinCount) ? 0 : int.Parse(winInfo.coolWinCount);
                    epicWinCount = string.IsNullOrEmpty(winInfo.epicWinCount) ? 0 : int.Parse(winInfo.epicWinCount);
                    // With cool or epic wins present, the total is split into ordinary/cool/epic,
                    // where ordinary is total minus the other two: winCount 30, cool 5, epic 2
                    // gives "30: 23/5/2".
                    if (coolWinCount == 0 && epicWinCount == 0)
					    toolTipString += string.Format("\nПобеды: {0}", winInfo.winCount);
                    else
					    toolTipString += string.Format("\nПобеды: {0}: {1}/{2}/{3}"
							, winInfo.winCount
							, winCount - coolWinCount - epicWinCount
							, winInfo.coolWinCount
							, winInfo.epicWinCount);

                    // The guild-win line appears only for a player in a guild and a boss whose
                    // guildModeLevel is at least 0; ReloadBosses stores -1 when the boss has no
                    // guild_mode requirement value.
                    if (userInfo.playerGuild != null)
                        if (bossInfo.guildModeLevel >= 0)
                        {
                            int guildWin = 0;
                            if (userInfo.playerGuild.guildWins.ContainsKey(bossInfo.id))
                                guildWin = userInfo.playerGuild.guildWins[bossInfo.id];
                            toolTipString += string.Format("\nПобеды в бригадном режиме: {0}", guildWin);
                        }

					toolTipString += string.Format("\nПоследняя атака: {0}", UnixTime(winInfo.lastAttack));
                }

                if (bossInfo.cooldown > 0)
				{
					int coolDownReduction = 0;

					int coole = 0;
					// Sums the coolness of the crafted items in the player's slots; a slot value
					// not found in CraftItemsList adds nothing.
					foreach (KeyValuePair<string, string> pair in userInfo.slotItemList)
					{
						string itemId = pair.Value;
						if (CraftItemsList.ContainsKey(itemId))
						{
							CraftItem item = CraftItemsList[itemId];
							coole += item.coolness;
						}
					}
					// What is left is the surplus over the boss's requirement; a negative value
					// means the equipment falls short and no cooldown is shown.
					coole -= bossInfo.requredCraftCoolness;

					if (coole < 0)
					{
						toolTipString += string.Format("\nБосс недоступен");
					}
					else
					{
						// Only three boss ids turn the surplus into a cooldown reduction: "12" and
						// "22" get one unit per 10 points, "13" one unit per 20 (integer
						// division); all other bosses get none.
						if (bossInfo.id == "12")
							coolDownReduction = coole / 10;
						else if (bossInfo.id == "13")
							coolDownReduction = coole / 20;
                        else if (bossInfo.id == "22")
                            coolDownReduction = coole / 10;

						// Each unit removes an hour, except for boss "22" where it removes 15
						// minutes. Example: cooldown 86400 s, boss "12", surplus 35 gives 3 units,
						// so 86400 - 10800 = 75600 s, which is 21 hours.
						long cd = bossInfo.cooldown - coolDownReduction * 60 * 60;
                        if (bossInfo.id == "22")
                            cd = bossInfo.cooldown - coolDownReduction * 60 * 15;
                        // cd is in seconds, so it is scaled to ticks for the TimeSpan.
                        TimeSpan ts = new TimeSpan(cd * TimeSpan.TicksPerSecond);
						// The effective cooldown never drops below 6 hours, however large the
						// reduction or even if cd goes negative.
						if (ts.TotalHours < 6)
							ts = new TimeSpan(6, 00, 00);
						
						if (winInfo != null)
						{
							// The next attack time is the last attack time plus the effective
							// cooldown.
							DateTime canAttack = UnixTime(winInfo.lastAttack).Add(ts);

							toolTipString += string.Format("\nВремя отката: {0}", canAttack);

							if (canAttack > DateTime.Now)
							{
								ts = canAttack.Subtract(DateTime.Now);
								
								// Total hours are printed instead of the hour component, so waits
								// over a day are not wrapped: 27 h 5 min 3 s shows as "27:05:03".
								toolTipString += string.Format("\nОсталось: {0}:{1:00}:{2:00}", (int)ts.TotalHours, ts.Minutes, ts.Seconds);
							}
						}
					}
				}
                // For event bosses availability comes from userInfo.eventBosses: with no entry the
                // boss is marked as not yet arrived, otherwise the stored timestamp is shown as
                // its end time.
                if (bossInfo.bigboss == "event")
                {
                    if (!userInfo.eventBosses.ContainsKey(bossInfo.id))
                        toolTipString += "\nНедоступен - еще не привезли.";
                    else
                    {
                        DateTime dt = UnixTime(userInfo.eventBosses[bossInfo.id]);

                        toolTipString += string.Format("\nДоступен до {0:dd.MM.yyy HH:mm:ss}", dt);
                    }
                }
                // Bosses "24" and "25" need chest keys of ids "7" and "10"; the line shows the
                // keys held against the 2 or 3 required.
                if (bossInfo.id == "24")
                {
                    if (userInfo.chestKeys.ContainsKey("7"))
                        toolTipString += string.Format("\nКлючей - {0}, нужно 2", userInfo.chestKeys["7"]);
                    else
                        toolTipString += string.Format("\nКлючей нет, нужно 2");
                }
                if (bossInfo.id == "25")
                {
                    if (userInfo.chestKeys.ContainsKey("10"))
                        toolTipString += string.Format("\nКлючей - {0}, нужно 3", userInfo.chestKeys["10"]);
                    else
                        toolTipString += string.Format("\nКлючей нет, нужно 3");
                }

                // While votes are below border, the poll line shows progress, the player's flush
                // and the time since dtStart; once the border is reached, it shows dtEnd and the
                // time left until it.
                if (bossPolls.ContainsKey(bossInfo.id))
                {
                    if (bossPolls[bossInfo.id].votes < bossPolls[bossInfo.id].border)
                    {
                        toolTipString += string.Format("\nГолосование - {0:#,#} / {1:#,#}, в наличии {2}", bossPolls[bossInfo.id].votes, bossPolls[bossInfo.id].border, userInfo.flush);
                        TimeSpan ts = DateTime.Now - bossPolls[bossInfo.id].dtStart;
                        toolTipString += string.Format("\nНачалось - {0:dd.MM.yyy HH:mm:ss}\nПрошло - {1}", bossPolls[bossInfo.id].dtStart, FormatTS(ts));
                    }
                    else
                    {
                        toolTipString += string.Format("\nДоступен до - {0:dd.MM.yyy HH:mm:ss}", bossPolls[bossInfo.id].dtEnd);
                        TimeSpan ts = bossPolls[bossInfo.id].dtEnd - DateTime.Now;
                        toolTipString += string.Format("\nОсталось - {0}", FormatTS(ts));
                    }
                }
                // The key-chain line appears only when prev_boss_id is set, that boss is in
                // BossInfoList and needed_keys is positive; ReloadBosses leaves needed_keys at -1
                // and prev_boss_id null when absent.
                if (!string.IsNullOrEmpty(bossInfo.prev_boss_id) && BossInfoList.ContainsKey(bossInfo.prev_boss_id) && bossInfo.needed_keys > 0)
                {
                    BossInfo prevBoss = BossInfoList[bossInfo.prev_boss_id];
                    string sNeedKeys = "0";
                    UserInfo.PlayerWin prevBossWin = null;
                    if (userInfo != null && userInfo.ListPlayerWin.ContainsKey(bossInfo.prev_boss_id))
                        prevBossWin = userInfo.ListPlayerWin[bossInfo.prev_boss_id];
                    // Keys held are the droppedKeys from the player's win record for the previous
                    // boss, or "0" when there is no record.
                    sNeedKeys = prevBossWin==null?"0":prevBossWin.droppedKeys;
                    
                    toolTipString += string.Format("\nНужны ключи от босса - {0}, нужно {1}, есть {2} ", prevBoss.name, bossInfo.needed_keys, sNeedKeys);
                }
                // One tooltip string is set for the whole list view and replaced each time the
                // pointer moves to a new point.
                toolTip.SetToolTip(listView1, toolTipString);
            }
            else
                toolTip.Hide(listView1);

		}

		/// <summary>
		/// Runs on its own thread with the target window handle boxed in obj and posts
		/// uUpdateTimeMessage every 500 ms, so the update work itself happens on the thread that
		/// owns the window; the loop ends only when an exception, such as an interrupt during
		/// Sleep, is caught and swallowed.
		/// </summary>
		public void ClockThreadStart(object obj)
		{
			try
			{
				while (true)
				{
					IntPtr ptr = (IntPtr)obj;
					PostMessage(ptr, uUpdateTimeMessage, IntPtr.Zero, IntPtr.Zero);
					Thread.Sleep(500);
				}
			}
			catch
			{
			}
		}

		void dtAction_ValueChanged(object sender, EventArgs e)
		{
			actionTimer.Stop();
			// The picker's time of day becomes an interval in milliseconds: 01:30:00 gives 3600000
			// + 1800000 = 5400000 ms.
			int res=dtAction.Value.Hour * 3600000 + dtAction.Value.Minute * 60000 + dtAction.Value.Second * 1000;
			// A zero time leaves the timer stopped rather than giving it a zero interval.
			if(res==0)
				return;
			actionTimer.Interval = res;
			actionTimer.Start();
		}

		void dtResPeriod_ValueChanged(object sender, EventArgs e)
		{
			collectTimer.Stop();
			// Same conversion as for the action timer; 00:10:30 gives 630000 ms, and zero leaves
			// collectTimer stopped.
			int res=dtResPeriod.Value.Hour * 3600000 + dtResPeriod.Value.Minute * 60000 + dtResPeriod.Value.Second * 1000;
			if(res==0)
				return;
			collectTimer.Interval = res;
			collectTimer.Start();
		}

		void dtResTime_ValueChanged(object sender, EventArgs e)
		{
			daylyTimer.Stop();
			// Blocks the UI thread for one second between stopping and rebuilding the timer.
			Thread.Sleep(1000);
			// Rebuilds the daily timer with 24, the picked hour and minute, and seconds fixed at
			// 0.
			InitTimer(ref daylyTimer, 24, dtResTime.Value.Hour, dtResTime.Value.Minute, 0);
			daylyTimer.Start();
		}

		void dtLoadAttackListTime_ValueChanged(object sender, EventArgs e)
		{
			attackTimer.Stop();
			Thread.Sleep(1000);
			// The attack-list timer is rebuilt the same way, from its own picker's hour and
			// minute.
			InitTimer(ref attackTimer, 24, dtLoadAttackListTime.Value.Hour, dtLoadAttackListTime.Value.Minute, 0);
			attackTimer.Start();
		}

        void dtGuildCheckTo_ValueChanged(object sender, EventArgs e)
        {
            // The edited value is first copied into the selected profile's GuildMission, then the
            // next event time is computed; if guildMissions has no entry for the selected index,
            // nothing is saved.
            int selIndex = cbGuildProfile.SelectedIndex;
            GuildMission guildMission = null;
            if (guildMissions.ContainsKey(selIndex))
            {
                guildMission = guildMissions[selIndex];
                SaveGuildMissionDataFromControls(guildMission);
            }

            guildMissionEndTimer.Stop();
            Thread.Sleep(1000);
            // Index 2 asks GetNextGuildEventTime for the end time; the two handlers below pass 1
            // for the mission time and 0 for the prepare time.
            DateTime next = GetNextGuildEventTime(2);
            InitTimer(ref guildMissionEndTimer, next);
            guildMissionEndTimer.Start();
        }
        void dtGuildMissionTime_ValueChanged(object sender, EventArgs e)
		{
            int selIndex = cbGuildProfile.SelectedIndex;
            GuildMission guildMission = null;
            if (guildMissions.ContainsKey(selIndex))
            {
                guildMission = guildMissions[selIndex];
                SaveGuildMissionDataFromControls(guildMission);
            }
            
			guildMissionTimer.Stop();
			Thread.Sleep(1000);
            DateTime next = GetNextGuildEventTime(1);
			InitTimer(ref guildMissionTimer, next);
			guildMissionTimer.Start();
		}

        void dtPrepareGuildMissionTime_ValueChanged(object sender, EventArgs e)
        {
            int selIndex = cbGuildProfile.SelectedIndex;
            GuildMission guildMission = null;
            if (guildMissions.ContainsKey(selIndex))
            {
                guildMission = guildMissions[selIndex];
                SaveGuildMissionDataFromControls(guildMission);
            }
            
            guildPrepareMissionTimer.Stop();
            Thread.Sleep(1000);
            DateTime next = GetNextGuildEventTime(0);
            InitTimer(ref guildPrepareMissionTimer, next);
            guildPrepareMissionTimer.Start();
        }

        public bool GetFriendRatings()
        {
            // The list is cleared before the request, so on failure it is left empty.
            friendRatingsList.Clear();
            string res = Post("http://" + ip + "/prison/universal.php?getFriendRatings", "method=getFriendRatings&key=" + auth_key + "&user=" + id);
            Thread.Sleep(100);
            // The server reply "<result>0</result>" counts as failure.
            if (res == "<result>0</result>")
                return false;
            
            XmlDocument doc = JSONHelper.ConvertJSONToXML(res);
            XmlNodeList nodeList = doc.SelectNodes("root/item");
            foreach (XmlNode node in nodeList)
            {
                FriendRating rating=new FriendRating();
                rating.uid = XmlUtil.GetString(node, "uid");
                rating.rating = XmlUtil.GetString(node, "rating");
                // Inserting at index 0 leaves friendRatingsList in the reverse of the response
                // order.
                friendRatingsList.Insert(0, rating);
            }

            return true;

        }

        void lstSchedules_DoubleClick(object sender, EventArgs e)
        {
            // One getData request feeds both parsers; ReloadBosses gets a non-null response, so it
            // sends no second request.
            string res = Post("http://" + ip + "/prison/universal.php?getData", "method=getData&key=" + auth_key + "&user=" + id);
            if (ReloadSchedule(res))
            {
                // ThreadRefreshParam runs only when the schedule parsed, but the bosses are
                // reloaded either way.
                ThreadRefreshParam(Handle);
            }
            ReloadBosses(res);
            
        }

        public bool ReloadSchedule(string res)
        {
            // Passing null makes the method fetch getData itself.
            if (res == null)
                res = Post("http://" + ip + "/prison/universal.php?getData", "method=getData&key=" + auth_key + "&user=" + id);

            // On the failure reply or an empty response it returns false before anything is
            // cleared, so the previous schedules stay in place.
            if (res == "<result>0</result>")
                return false;

            if (string.IsNullOrEmpty(res))
                return false;

            // Lets the form process pending messages before parsing.
            DoEvents();
            Thread.Sleep(100);
            XmlDocument doc = JSONHelper.ConvertJSONToXML(res);

            // Cleared before parsing, so if no item spans the present moment CurrentSchedule stays
            // null and every event property above reads false.
            ScheduleList.Clear();
            CurrentSchedule = null;

            XmlNodeList nodeList = doc.SelectNodes("root/events/schedule/item");
            foreach (XmlNode node in nodeList)
            {
                Schedule schedule = new Schedule();

                schedule.id = XmlUtil.GetString(node, "id");
                schedule.eventId= XmlUtil.GetString(node, "eventId");
                schedule.dtStart = UnixTime(XmlUtil.GetLong(node, "start"));
                schedule.dtFinish = UnixTime(XmlUtil.GetLong(node, "finish"));
                schedule.dtEnd = UnixTime(XmlUtil.GetLong(node, "end"));
                schedule.dtExpires = UnixTime(XmlUtil.GetLong(node, "expires"));
                
                
                // Each schedule item carries its own map and dungeon windows, read from its maps
                // and dungeons lists.
                XmlNodeList mapNodeList = node.SelectNodes("maps/item");
                foreach (XmlNode mapNode in mapNodeList)
                {
                    Schedule.Map map = new Schedule.Map();
                    map.map = XmlUtil.GetString(mapNode, "map");
                    map.dtStart = UnixTime(XmlUtil.GetLong(mapNode, "start"));
                    map.dtFinish = UnixTime(XmlUtil.GetLong(mapNode, "finish"));
                    schedule.maps.Add(map);
                }

                XmlNodeList dungeonNodeList = node.SelectNodes("dungeons/item");
                foreach (XmlNode dungeonNode in dungeonNodeList)
                {
                    Schedule.Dungeon dungeon = new Schedule.Dungeon();
                    dungeon.dungeon = XmlUtil.GetString(dungeonNode, "dng");
                    dungeon.dtStart = UnixTime(XmlUtil.GetLong(dungeonNode, "start"));
                    dungeon.dtFinish = UnixTime(XmlUtil.GetLong(dungeonNode, "finish"));
                    schedule.dungeons.Add(dungeon);
                }

                ScheduleList.Add(schedule);

                // If several schedules overlap now, the last one in the response becomes current.
                if (DateTime.Now > schedule.dtStart && DateTime.Now < schedule.dtFinish)
                    CurrentSchedule = schedule;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds BossInfoList and the boss controls from a getData response, fetching one when
        /// res is null. btSave_Click runs before anything is cleared and btLoad_Click after the
        /// controls are refilled; false is returned on the failure reply or an empty response,
        /// after the save has already run.
        /// </summary>
        public bool ReloadBosses(string res)
		{
			btSave_Click(this, EventArgs.Empty);
            if (res == null)
                res = Post("http://" + ip + "/prison/universal.php?getData", "method=getData&key=" + auth_key + "&user=" + id);
            
            if (res == "<result>0</result>")
                return false;
            
            if (string.IsNullOrEmpty(res))
			    return false;
		    
            DoEvents();
			Thread.Sleep(100);
			XmlDocument doc = JSONHelper.ConvertJSONToXML(res);

            // Cleared only after the response has passed the failure checks.
            BossInfoList.Clear();
            
            XmlNodeList nodeList = doc.SelectNodes("root/bosses/item");
            foreach (XmlNode node in nodeList)
            {
                string bossName = XmlUtil.GetString(node,"name");
                string bossId = XmlUtil.GetString(node, "id");
                BossInfo bossInfo = new BossInfo(bossId, bossName);
                bossInfo.type = XmlUtil.GetString(node, "type");
                bossInfo.display_order = XmlUtil.GetInt(node, "display_order");
                bossInfo.health = XmlUtil.GetString(node, "health");
                bossInfo.bigboss = XmlUtil.GetString(node, "bigboss");
                bossInfo.cooldown = XmlUtil.GetLong(node, "cooldown");
                // prev_boss_id defaults to null and needed_keys to -1; the tooltip's key-chain
                // test relies on these defaults.
                bossInfo.prev_boss_id = XmlUtil.GetString(node, "prev_boss_id", null);
                bossInfo.needed_keys = XmlUtil.GetInt(node, "needed_keys", -1);

                // check req coolness
                bossInfo.requredCraftCoolness = 0;
                // Only the first craftCoolness requirement counts; without one the requirement
                // stays 0.
                XmlNodeList requirementNodeList = node.SelectNodes("requirements/item");
                if (requirementNodeList != null)
                    foreach (XmlNode reqNode in requirementNodeList)
                    {
                        string reqType = XmlUtil.GetString(reqNode, "type");
                        if (reqType == "craftCoolness")
                        {
                            bossInfo.requredCraftCoolness = XmlUtil.GetInt(reqNode, "value");
                            break;
                        }
                    }

                //check rewards for pollTokens
                XmlNodeList rewardNodeList = node.SelectNodes("rewards/item");
                if (rewardNodeList != null)
                    foreach (XmlNode rewardNode in rewardNodeList)
                    {
                        string type = XmlUtil.GetString(rewardNode, "type");
                        // Only the first effectPollToken reward is looked at; if its tokenId is
                        // not "1", the loop stops and effectPollToken keeps its default.
                        if (type == "effectPollToken")
                        {
                            string tokenId = XmlUtil.GetString(rewardNode, "tokenId");
                            if (tokenId != "1")
                                break;
                            bossInfo.effectPollToken = XmlUtil.GetInt(rewardNode, "value");
                            break;
                        }
                    }

                XmlNodeList battleModeNodeList = node.SelectNodes("battle_modes/item");
                if (battleModeNodeList != null)
                {
                    foreach (XmlNode battleModeNode in battleModeNodeList)
                    {
                        BattleModeEntry be = new BattleModeEntry();
                        be.id = XmlUtil.GetInt(battleModeNode, "id");
                        be.type = XmlUtil.GetString(battleModeNode, "type");
                        be.name = XmlUtil.GetString(battleModeNode, "name");
                        bossInfo.modes.Add(be);
                    }

                }
                // Reads the first guild_mode requirement value, or -1 when the path is missing.
                bossInfo.guildModeLevel = XmlUtil.GetInt(node, "guild_mode/reqs/item/value", -1);
                
                BossInfoList.Add(bossId, bossInfo);
            }

            listView1.Items.Clear();
            cbChestRaceBoss.Items.Clear();
            cbGuildMissionBoss.Items.Clear();

            ListViewItem lvi = null;
            // Three passes fill the prisoner, guardian and recidivist groups with identical rows,
            // and add each boss to both combo boxes in that same order.
            foreach (BossInfo bossInfo in BossInfoList.GetPrisonerList())
            {
                UserInfo.PlayerWin winInfo = null;
                if (userInfo != null && userInfo.ListPlayerWin.ContainsKey(bossInfo.id))
                    winInfo = userInfo.ListPlayerWin[bossInfo.id]; 

                string sWin = "0";
                if (bossAttackList.ContainsKey(bossInfo.id))
                {
                    int win = bossAttackList[bossInfo.id];
                    sWin = win.ToString();
                }

                // Columns are name, an empty second column, wins as record count "/"
                // bossAttackList count (for example "42/3", with "0" when the boss has no attack
                // entry), and dropped keys; both win columns are blank without a record.
                lvi = new ListViewItem(new string[]{
						bossInfo.name
						, ""
						, winInfo==null?"":winInfo.winCount+"/"+sWin
						, winInfo==null?"":winInfo.droppedKeys
					});
                
                int winCount = winInfo == null ? 0 : Convert.ToInt32(winInfo.winCount);
                // Icon by win count: under 10 gives 0, 10 to 49 gives 1, 50 to 99 gives 2, 100 or
                // more gives 3; 75 wins gives icon 2.
                lvi.ImageIndex = (winCount < 10) ? 0 : (winCount < 50) ? 1 : (winCount < 100) ? 2 : 3;

                lvi.Tag = bossInfo;
                
                lvi.Group = listView1.Groups["prisoners"];
                listView1.Items.Add(lvi);
                cbChestRaceBoss.Items.Add(bossInfo);
                cbGuildMissionBoss.Items.Add(bossInfo);
            }
            // Set after the prisoner pass only, so index 0 is the first prisoner boss;
            // cbGuildMissionBoss gets no selection here.
            cbChestRaceBoss.SelectedIndex = 0;


            foreach (BossInfo bossInfo in BossInfoList.GetGuardianList())
            {
                UserInfo.PlayerWin winInfo = null;
                if (userInfo != null && userInfo.ListPlayerWin.ContainsKey(bossInfo.id))
                    winInfo = userInfo.ListPlayerWin[bossInfo.id]; 

                string sWin = "0";
                if (bossAttackList.ContainsKey(bossInfo.id))
                {
                    int win = bossAttackList[bossInfo.id];
                    sWin = win.ToString();
                }

                lvi = new ListViewItem(new string[]{
						bossInfo.name
						, ""
						, winInfo==null?"":winInfo.winCount+"/"+sWin
						, winInfo==null?"":winInfo.droppedKeys
					});
                
                int winCount = winInfo == null ? 0 : Convert.ToInt32(winInfo.winCount);
                lvi.ImageIndex = (winCount < 10) ? 0 : (winCount < 50) ? 1 : (winCount < 100) ? 2 : 3;

                lvi.Tag = bossInfo;
                
                lvi.Group = listView1.Groups["guardians"];
                listView1.Items.Add(lvi);
                cbChestRaceBoss.Items.Add(bossInfo);
                cbGuildMissionBoss.Items.Add(bossInfo);
            }

            foreach (BossInfo bossInfo in BossInfoList.GetRecidivistList())
            {
                UserInfo.PlayerWin winInfo = null;
                if (userInfo != null && userInfo.ListPlayerWin.ContainsKey(bossInfo.id))
                    winInfo = userInfo.ListPlayerWin[bossInfo.id]; 

                string sWin = "0";
                if (bossAttackList.ContainsKey(bossInfo.id))
                {
                    int win = bossAttackList[bossInfo.id];
                    sWin = win.ToString();
                }
                lvi = new ListViewItem(new string[]{
						bossInfo.name
						, ""
						, winInfo==null?"":winInfo.winCount+"/"+sWin
						, winInfo==null?"":winInfo.droppedKeys
					});

                int winCount = winInfo == null ? 0 : Convert.ToInt32(winInfo.winCount);
                lvi.ImageIndex = (winCount < 10) ? 0 : (winCount < 50) ? 1 : (winCount < 100) ? 2 : 3;

                lvi.Tag = bossInfo;
                
                lvi.Group = listView1.Groups["recidivists"];
                listView1.Items.Add(lvi);
                cbChestRaceBoss.Items.Add(bossInfo);
                cbGuildMissionBoss.Items.Add(bossInfo);
            }

            // Runs only after every group has been added, closing the bracket opened by
            // btSave_Click at the top.
            btLoad_Click(this, EventArgs.Empty);
			return true;
        }
        #endregion
    }
}
