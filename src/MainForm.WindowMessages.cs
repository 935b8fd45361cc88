/*
 * Turns custom window messages that worker threads post into actions on the UI thread, and holds
 * the game-request helpers, the form's fields and its constructor. The static Thread* methods
 * queue messages with PostMessage, and WndProc picks them up and runs the matching handler. Log
 * text travels as an ANSI string in task-allocator memory: ThreadAddLog allocates it and WndProc
 * frees it. The update-time message refreshes the quest labels, the clocks and each buff row, and
 * re-uses expired buffs that are marked for it. The spell and boss helpers post form data to the
 * server, read the XML or JSON reply and log the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Each custom id is tested in its own if rather than an else-if chain. Most handled
		/// messages still fall through to base.WndProc at the end, but uStartFMessage and
		/// uAddLogMessage return early, so the base class never sees them.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == uQuestMessage)
			{
				btnQuest_Click(this, EventArgs.Empty);
			}

			// LParam points to an ANSI string, and zero means there is nothing to show or free.
			// The buffer is released with FreeCoTaskMem, so the sender must allocate it from the
			// COM task allocator, as StringToCoTaskMemAnsi does.
			if (m.Msg == uMessageBox && m.LParam != IntPtr.Zero)
			{
				string text = Marshal.PtrToStringAnsi(m.LParam);
				MessageBox.Show(text);
				Marshal.FreeCoTaskMem(m.LParam);
			}

			// The message is consumed even when btStartF is disabled. The Enabled check is what
			// keeps the start handler from running again while it is already active.
			if (m.Msg == uStartFMessage)
			{
				if (btStartF.Enabled)
				{
					btStartF_Click(this, EventArgs.Empty);
				}
				return;
			}

			if (m.Msg == uLoadMissionsMessage)
			{
				LoadMissions();
			}

			// The whole tick is skipped while questProcessstarted is set, so the quest labels,
			// clocks and buff timers stop updating during a quest run.
			if (m.Msg == uUpdateTimeMessage && !questProcessstarted)
			{
				long quest_time = 0;

				// Quest key "3" takes precedence over "4". The value stored under the key is a
				// Unix timestamp, used below as the quest end time.
				if (userInfo.quests.ContainsKey("3"))
				{
					lblQuest.Text = "Сумка гастролера доступна";
					lblQuest.ForeColor = Color.Blue;
					btnQuest.Enabled = true;
					quest_time = userInfo.quests["3"];

					// With auto-open ticked, every tick that finds key "3" calls the quest button
					// handler.
					if (chkAutoOpenGastroPrice.Checked && !questProcessstarted)
					{
						btnQuest_Click(this, EventArgs.Empty);
					}
				}
				else if (userInfo.quests.ContainsKey("4"))
				{
					lblQuest.Text = "Наколка гастролера в движухах";
					lblQuest.ForeColor = Color.DarkGreen;
					btnQuest.Enabled = false;
					quest_time = userInfo.quests["4"];
				}
				else
				{
					lblQuest.Text = "Сумка гастролера недоступна";
					lblQuest.ForeColor = Color.Maroon;
					btnQuest.Enabled = false;
				}

				lblQuestTimer.Text = "---";

				// A zero time means no end is known. A time that has already passed also leaves
				// the timer showing "---".
				if (quest_time != 0)
				{
					DateTime quest_end = UnixTime(quest_time);
					if (DateTime.Now < quest_end)
					{
						TimeSpan left = quest_end - DateTime.Now;
						lblQuestTimer.Text = String.Format("Осталось {0}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
					}
				}

				lblClock.Text = DateTime.Now.ToString("d MMMM yyyy - HH:mm:ss");

				// dtStart is the moment the uptime counts from. A span of 1 day 2 h 3 min 4 s
				// shows as "Ut: 1 дн., 2:03:04".
				TimeSpan uptime = DateTime.Now - dtStart;
				lblUptime.Text = String.Format("Ut: {0} дн., {1}:{2:00}:{3:00}", uptime.Days, uptime.Hours, uptime.Minutes, uptime.Seconds);

				// This is set when an auto-reused buff was activated. One refresh then runs after
				// the loop instead of one per buff.
				bool need_refresh = false;

				// Sub-item 1 holds a row's state text and sub-item 2 its countdown. Rows whose Tag
				// is not a Buff, or whose buff the player does not have, are left as they are.
				foreach (ListViewItem item in listBuffs.Items)
				{
					Buff buff = item.Tag as Buff;
					if (buff != null && userInfo.playerBuffs.ContainsKey(buff.id))
					{
						UserInfo.PlayerBuff player_buff = userInfo.playerBuffs[buff.id];
						// The default end is cd_ts plus duration in seconds. For example, a cd_ts
						// that converts to 12:00:00 with a duration of 3600 gives 13:00:00.
						DateTime buff_end = UnixTime(player_buff.cd_ts).AddSeconds(buff.duration);

						// Buff "16" is handled differently: its cd_ts is the end of a cooldown,
						// and once that passes its availability is worked out from event data.
						if (buff.id == "16")
						{
							buff_end = UnixTime(player_buff.cd_ts);
							if (DateTime.Now < buff_end)
							{
								TimeSpan left = buff_end - DateTime.Now;
								// Casting TotalHours lets the hour field go past 23. A span of 26
								// h 5 min 9 s shows as "26:05:09".
								string left_text = String.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
								// Comparing before assigning means an unchanged cell is not
								// rewritten on every tick.
								if (item.SubItems[2].Text != left_text)
								{
									item.SubItems[2].Text = left_text;
								}
							}
							else
							{
								string state = "доступно";
								Color state_color = Color.DarkOliveGreen;

								//последнее расписание для каждого события
								Dictionary<string, Schedule> last_schedules = new Dictionary<string, Schedule>();
								// Keeps the schedule with the latest dtStart for each eventId. The
								// comparison is strict, so on equal start times the first one seen
								// stays. The map is rebuilt on every tick while buff 16 is off
								// cooldown.
								foreach (Schedule schedule in ScheduleList)
								{
									if (!last_schedules.ContainsKey(schedule.eventId))
									{
										last_schedules.Add(schedule.eventId, schedule);
									}
									else if (last_schedules[schedule.eventId].dtStart < schedule.dtStart)
									{
										last_schedules[schedule.eventId] = schedule;
									}
								}

								// Without an eventId the state stays "доступно". With one, the
								// player's level, computed from their eventPoints, must reach
								// buff.eventLevel. Otherwise the state is shown as unavailable in
								// dark red; if it does, the state shows the expiry date of the
								// latest schedule.
								if (buff.eventId != null)
								{
									Schedule event_schedule = last_schedules[buff.eventId];
									int event_level = EventList[buff.eventId].Level(userInfo.eventPoints[buff.eventId]);
									if (event_level < buff.eventLevel)
									{
										state = "недоступно";
										state_color = Color.DarkRed;
									}
									else
									{
										state = "до " + event_schedule.dtExpires.ToShortDateString();
									}
								}

								// The state colour and lblActGun's colour are changed only when
								// the state text itself changes.
								if (item.SubItems[1].Text != state)
								{
									item.SubItems[1].Text = state;
									item.SubItems[1].ForeColor = state_color;
									lblActGun.ForeColor = Color.DarkOliveGreen;
								}
							}
						}
						else if (autoReloadBuff.Contains(buff.id))
						{
							// Buffs listed in autoReloadBuff count down to buff_end. After that
							// the row shows "перезапуск" and the buff is used again.
							if (DateTime.Now < buff_end)
							{
								TimeSpan left = buff_end - DateTime.Now;
								string left_text = String.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
								if (item.SubItems[2].Text != left_text)
								{
									item.SubItems[2].Text = left_text;
								}
							}
							else
							{
								item.SubItems[2].Text = "перезапуск";

								DateTime last_activation = DateTime.MinValue;
								if (lastBuffActivationTime.ContainsKey(buff.id))
								{
									last_activation = lastBuffActivationTime[buff.id];
								}

								// Allows at most one UseBuff attempt per buff per minute. A
								// missing entry counts as DateTime.MinValue, so the first attempt
								// goes ahead at once. Only a successful use records the time; a
								// failed use takes the buff out of autoReloadBuff, so it is not
								// tried again.
								if (DateTime.Now - last_activation > TimeSpan.FromMinutes(1))
								{
									if (UseBuff(buff.id))
									{
										need_refresh = true;
										lastBuffActivationTime[buff.id] = DateTime.Now;
									}
									else
									{
										autoReloadBuff.Remove(buff.id);
									}
								}
							}
						}
						else
						{
							// For all other buffs, the full end time is shown while the buff is
							// active. The cell is empty once it has expired or when duration is
							// zero or negative.
							string expires = "";
							if (buff.duration > 0)
							{
								DateTime active_end = UnixTime(player_buff.cd_ts).AddSeconds(buff.duration);
								if (DateTime.Now < active_end)
								{
									expires = active_end.ToString();
								}
							}

							if (item.SubItems[2].Text != expires)
							{
								item.SubItems[2].Text = expires;
							}
						}
					}
				}

				// A single refresh fetches the new cooldown timestamps for the buffs that were
				// just used.
				if (need_refresh)
				{
					btRefresh_Click(this, EventArgs.Empty);
				}
			}

			if (m.Msg == uGoToTrayMessage)
			{
				WindowState = FormWindowState.Minimized;
			}

			if (m.Msg == uRefreshParamsMessage)
			{
				btRefresh_Click(this, EventArgs.Empty);
			}

			if (m.Msg == uStartChestRaceTimerMessage)
			{
				// WParam carries the interval in milliseconds, as packed by
				// ThreadStartChestRaceTimer.
				chestRaceTimer.Interval = m.WParam.ToInt32();
				chestRaceTimer.Start();
			}

			if (m.Msg == uStopChestRaceTimerMessage)
			{
				chestRaceTimer.Stop();
			}

			if (m.Msg == uRefreshFriendsListMessage)
			{
				RefreshFriendsList();
			}

			// WParam points to the text that ThreadAddLog allocated, and LParam holds an ARGB
			// colour or zero for the default colour. A colour whose ARGB value is 0 therefore
			// arrives as the default. The buffer is freed after logging, and the early return
			// skips base.WndProc.
			if (m.Msg == uAddLogMessage)
			{
				string msg = Marshal.PtrToStringAnsi(m.WParam);
				if (m.LParam != IntPtr.Zero)
				{
					AddLog(msg, Color.FromArgb(m.LParam.ToInt32()));
				}
				else
				{
					AddLog(msg);
				}
				Marshal.FreeCoTaskMem(m.WParam);
				return;
			}

			base.WndProc(ref m);
		}

		/// <summary>
		/// Pumps the message queue, which also runs any messages already posted, such as queued log
		/// lines. The request helpers call it after each network call.
		/// </summary>
		public static void DoEvents()
		{
			Application.DoEvents();
		}

		/// <summary>
		/// Each call creates a new ToolTip owned by components, so it is disposed with the form.
		/// Calling this twice for the same control leaves two ToolTip instances on it.
		/// </summary>
		private void SetToolTip(Control control, string text)
		{
			ToolTip tip = new ToolTip(components);
			tip.SetToolTip(control, text);
		}

		/// <summary>
		/// PostMessage queues the message and returns without waiting, so a worker thread can ask
		/// for UI work. The handler runs in WndProc once the UI thread's message loop reaches it.
		/// </summary>
		public static void ThreadRefreshParam(IntPtr hwnd)
		{
			PostMessage(hwnd, uRefreshParamsMessage, IntPtr.Zero, IntPtr.Zero);
		}

		public static void ThreadStartChestRaceTimer(IntPtr hwnd, int interval)
		{
			PostMessage(hwnd, uStartChestRaceTimerMessage, new IntPtr(interval), IntPtr.Zero);
		}

		public static void ThreadStopChestRaceTimer(IntPtr hwnd)
		{
			PostMessage(hwnd, uStopChestRaceTimerMessage, IntPtr.Zero, IntPtr.Zero);
		}

		public static void ThreadLoadMissions(IntPtr hwnd)
		{
			PostMessage(hwnd, uLoadMissionsMessage, IntPtr.Zero, IntPtr.Zero);
		}

		public static void ThreadRefreshFriendsList(IntPtr hwnd)
		{
			PostMessage(hwnd, uRefreshFriendsListMessage, IntPtr.Zero, IntPtr.Zero);
		}

		/// <summary>
		/// The text is copied into task-allocator memory. WndProc frees it after AddLog has used
		/// it.
		/// </summary>
		public static void ThreadAddLog(IntPtr hwnd, string msg)
		{
			PostMessage(hwnd, uAddLogMessage, Marshal.StringToCoTaskMemAnsi(msg), IntPtr.Zero);
		}

		public static void ThreadAddLog(IntPtr hwnd, string msg, Color color)
		{
			// The colour travels as its ARGB integer in LParam, and WndProc rebuilds it with
			// Color.FromArgb.
			PostMessage(hwnd, uAddLogMessage, Marshal.StringToCoTaskMemAnsi(msg), new IntPtr(color.ToArgb()));
		}

		/// <summary>
		/// Maps spell names to server spell ids. Any name not listed gives "0", and callers send
		/// that value to the server as it is.
		/// </summary>
		public string SpellId(string name)
		{
			switch (name)
			{
				case "солнышко":
					return "3";
				case "ухо":
					return "2";
				case "глаз":
					return "1";
				case "пах":
					return "7";
				case "самопал":
					return "5";
				case "финка":
					return "4";
				case "яд":
					return "6";
				default:
					return "0";
			}
		}

		/// <summary>
		/// Only the three spells bought from collected items go through this overload. Any other
		/// name returns true without making a request, and the method returns true whatever the
		/// server replies.
		/// </summary>
		public bool BuySpell(string spell, int amount)
		{
			if (spell == "яд" || spell == "финка" || spell == "самопал")
			{
				string spell_id = SpellId(spell);
				string query = String.Format("http://{0}/prison/universal.php?buySpell", ip);
				string postdata = String.Format("method=buySpell&spell_id={2}&key={0}&user={1}&buy_type=collected&amount={3}", auth_key, id, spell_id, amount);

				string result = Post(query, postdata);
				if (!string.IsNullOrEmpty(result))
				{
					XmlDocument doc = new XmlDocument();
					doc.LoadXml(result);
					XmlNode response = doc.SelectSingleNode("result/response");
					if (response != null)
					{
						string msg = response.SelectSingleNode("msg").InnerText;
						// The format indexes put the amount before the message, so a purchase of 5
						// shows as "яд:5 : <msg>".
						AddLog(String.Format("{0}:{2} : {1}", spell, msg, amount));
					}
				}
				DoEvents();
			}
			return true;
		}

		/// <summary>
		/// Makes a free purchase without logging the server's message.
		/// </summary>
		public bool BuySpell(string spell)
		{
			return BuySpell(spell, false);
		}

		/// <summary>
		/// Buys with buy_type=free. The three collected-only spells return true without a request,
		/// and every path returns true.
		/// </summary>
		public bool BuySpell(string spell, bool log)
		{
			//эти покупаются только за собранное
			if (spell == "яд" || spell == "финка" || spell == "самопал")
			{
				return true;
			}

			string spell_id = SpellId(spell);
			string result = Post(String.Format("http://{0}/prison/universal.php?buySpell", ip),
				String.Format("method=buySpell&spell_id={2}&key={0}&user={1}&buy_type=free", auth_key, id, spell_id));

			if (!string.IsNullOrEmpty(result))
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(result);
				XmlNode response = doc.SelectSingleNode("result/response");
				if (response != null)
				{
					string msg = response.SelectSingleNode("msg").InnerText;
					if (log)
					{
						AddLog(spell + ": " + msg);
					}
				}
			}
			DoEvents();
			return true;
		}

		/// <summary>
		/// The reply is JSON, converted to XML under a root element. The log shows the amount the
		/// server reports as bought and its code, not the amount requested.
		/// </summary>
		public bool BuyDefenseSpell(DefenseSpellValue spell, int amount)
		{
			string spell_id = spell.id;
			string spell_name = spell.name;
			string query = String.Format("http://{0}/prison/universal.php?guild.buyDungeonDefenseSpell", ip);
			string postdata = String.Format("method=guild.buyDungeonDefenseSpell&spell={2}&key={0}&user={1}&amount={3}", auth_key, id, spell_id, amount);

			string result = Post(query, postdata);
			if (!string.IsNullOrEmpty(result))
			{
				XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
				string code = XmlUtil.GetString(doc, "root/code");
				int bought = XmlUtil.GetInt(doc, "root/amount");
				// Goes through ThreadAddLog, so the entry is queued, and the DoEvents call right
				// after it is what lets WndProc show it.
				ThreadAddLog(this.Handle, String.Format("Покупка {0}:{1} : {2}", spell_name, bought, code));
				DoEvents();
			}
			return true;
		}

		/// <summary>
		/// These four overloads fill in an amount of 1 or supply throwaway doc and damage values,
		/// and all of them end in the five-argument version.
		/// </summary>
		public bool HitBoss(string boss, string spell)
		{
			XmlDocument doc = null;
			return HitBoss(boss, spell, 1, ref doc);
		}

		public bool HitBoss(string boss, string spell, int amount)
		{
			XmlDocument doc = null;
			return HitBoss(boss, spell, amount, ref doc);
		}

		public bool HitBoss(string boss, string spell, int amount, ref int damage)
		{
			XmlDocument doc = null;
			return HitBoss(boss, spell, amount, ref doc, ref damage);
		}

		public bool HitBoss(string boss, string spell, int amount, ref XmlDocument doc)
		{
			int damage = 0;
			return HitBoss(boss, spell, amount, ref doc, ref damage);
		}

		/// <summary>
		/// Damage is reset to 0 first, so a failed request reports 0. On failure doc keeps whatever
		/// the caller passed in. Any non-empty reply counts as success, and a missing damage node
		/// reads as 0.
		/// </summary>
		public bool HitBoss(string boss, string spell, int amount, ref XmlDocument doc, ref int damage)
		{
			damage = 0;
			string spell_id = SpellId(spell);
			string query = String.Format("http://{0}/prison/universal.php?hitBoss", ip);
			string postdata = String.Format("method=hitBoss&spell_id={3}&amount={4}&boss_id={2}&key={0}&user={1}", auth_key, id, boss, spell_id, amount);

			string result = PostOnce(query, postdata);
			if (!string.IsNullOrEmpty(result))
			{
				doc = new XmlDocument();
				doc.LoadXml(result);
				damage = XmlUtil.GetInt(doc, "result/damage", 0);

				XmlNode response = doc.SelectSingleNode("result/response");
				if (response != null)
				{
					string msg = response.SelectSingleNode("msg").InnerText;
					ThreadAddLog(this.Handle, String.Format("{0}:{1}:{2} {3}", spell, amount, damage, msg));
				}
				DoEvents();
				return true;
			}

			ThreadAddLog(this.Handle, String.Format("{0}:{1}: Ошибка сервера при ударе", spell, amount));
			DoEvents();
			return false;
		}

		private DateTime lastBuff23ActivationTime = DateTime.MinValue;
		/// <summary>
		/// Holds the time of each buff's last successful automatic use, which the one-minute
		/// throttle in the update tick reads.
		/// </summary>
		private Dictionary<string, DateTime> lastBuffActivationTime = new Dictionary<string, DateTime>();
		public Dictionary<string, Dictionary<string, string>> arrCraftSlotsProfilesList = new Dictionary<string, Dictionary<string, string>>();
		protected List<string> disableBosses = new List<string>();
		/// <summary>
		/// Holds the ids of buffs that are used again automatically when they expire. An entry is
		/// removed when a use fails.
		/// </summary>
		protected List<string> autoReloadBuff = new List<string>();
		private Point lastSchedulesPoint = default(Point);
		private Point lastFriendsPoint = default(Point);
		private GuildRequestCompareName compareGuildRequestName = new GuildRequestCompareName();
		private GuildCompareTalent compareGuildRequestTalent = new GuildCompareTalent();
		private GuildCompareCraft compareGuildRequestCraft = new GuildCompareCraft();
		private GuildCompareAchieves compareGuildRequestAchieves = new GuildCompareAchieves();
		private GuildCompareKnife compareGuildRequestKnife = new GuildCompareKnife();
		private GuildCompareGun compareGuildRequestGun = new GuildCompareGun();
		private GuildComparePoison compareGuildRequestPoison = new GuildComparePoison();
		private GuildCompareExpDate compareGuildRequestExpDate = new GuildCompareExpDate();
		private Dictionary<string, UserGiftInfo> userGiftInfoList = new Dictionary<string, UserGiftInfo>();
		private List<string> giftRequests = new List<string>();
		private DateTime firstCrackedLoadTime = DateTime.MinValue;
		private Dictionary<string, DungeonMemberRating> DungeonMemberRatingList = new Dictionary<string, DungeonMemberRating>();
		private string currentBoss = "";
		private string currentType = "";
		private DateTime lastInitGameTime = DateTime.MinValue;
		private TimeSpan tsBattleTime = TimeSpan.Zero;
		internal List<string> localBL = new List<string>();
		private Point lastDungeonNodesPoint = default(Point);
		private Point lastDungeonPoint = default(Point);
		private Point lastBossListPoint = default(Point);
		private Dictionary<string, int> bossAttackList = new Dictionary<string, int>();
		private Dictionary<string, BossPollOptions> bossPolls = new Dictionary<string, BossPollOptions>();
		private string currentSpell = "";
		private bool bSaveParams = true;
		public List<string> blackList = new List<string>();
		private List<GuildDamage> guildDamageList = new List<GuildDamage>();
		private List<GuildDamage> guildDamageListPrev = new List<GuildDamage>();
		private List<GuildDamage> friendsDamageList = new List<GuildDamage>();
		private List<GuildDamage> friendsDamageListPrev = new List<GuildDamage>();

		/// <summary>
		/// Several handlers are called once directly so their initial state is applied. Some
		/// selections are set before their SelectedIndexChanged handlers are attached, for example
		/// cbListType and cbFriendsType, so those handlers do not run for the starting values.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();

			nRequestTime.Value = 170;

			// These fonts are created from listView1's font before
			// chkSimpleBattleView_CheckedChanged is first called, which happens before that
			// handler is attached at the end of the constructor.
			listView1BoldUnderline = new Font(listView1.Font, FontStyle.Bold | FontStyle.Underline);
			listView1Underline = new Font(listView1.Font, FontStyle.Underline);
			listView1Bold = new Font(listView1.Font, FontStyle.Bold);
			chkSimpleBattleView_CheckedChanged(this, EventArgs.Empty);

			columnLog.Width = lstLog.ClientSize.Width;
			lstLog.SizeChanged += new EventHandler(lstLog_SizeChanged);

			chkAllowBigDamage.CheckedChanged += new EventHandler(chkAllowBigDamage_CheckedChanged);
			chkAllowBigDamage_CheckedChanged(this, EventArgs.Empty);

			btStop.Enabled = false;
			btClearFList.Enabled = false;

			//значки медалей
			ImageList medals = new ImageList();
			// Index 0 is a blank 10×16 bitmap, so a row without a medal still lines up with the
			// others. Indices 1 to 3 are the bronze, silver and gold images.
			medals.ImageSize = new Size(10, 16);
			medals.Images.AddRange(new Image[]
			{
				new Bitmap(10, 16),
				BossManager.Properties.Resources.Bronz,
				BossManager.Properties.Resources.Silver,
				BossManager.Properties.Resources.Gold
			});

			lstGuildRequests.MouseClick += new MouseEventHandler(lstGuildRequests_MouseClick);
			lstGuildList.MouseClick += new MouseEventHandler(lstGuildList_MouseClick);
			lstGuilsSearchResult.MouseClick += new MouseEventHandler(lstGuilsSearchResult_MouseClick);
			lstFriends.MouseClick += new MouseEventHandler(lstFriends_MouseClick);
			lstFriends.KeyDown += new KeyEventHandler(lstFriends_KeyDown);

			listView1.SmallImageList = medals;
			listView1.DoubleClick += new EventHandler(listView1_DoubleClick);
			listView1.MouseClick += new MouseEventHandler(listView1_MouseClick);
			listBuffs.MouseClick += new MouseEventHandler(listBuffs_MouseClick);
			lstDungeon.MouseClick += new MouseEventHandler(lstDungeon_MouseClick);
			lstDungeonNodes.DoubleClick += new EventHandler(lstDungeonNodes_DoubleClick);
			lstRating.DoubleClick += new EventHandler(lstRating_DoubleClick);
			lstRating.KeyDown += new KeyEventHandler(lstRating_KeyDown);
			lstGuildList.DoubleClick += new EventHandler(lstGuildList_DoubleClick);
			lstGuilsSearchResult.DoubleClick += new EventHandler(lstGuilsSearchResult_DoubleClick);
			lstGuildRequests.DoubleClick += new EventHandler(lstGuildRequests_DoubleClick);
			listChestRaceOpponents.DoubleClick += new EventHandler(listChestRaceOpponents_DoubleClick);
			listBox1.MouseDown += new MouseEventHandler(listBox1_MouseDown);
			listBox1.KeyDown += new KeyEventHandler(listBox1_KeyDown);
			lstComboList.KeyDown += new KeyEventHandler(lstComboList_KeyDown);
			cbCities.SelectedIndexChanged += new EventHandler(cbCities_SelectedIndexChanged);
			chkNights.Click += new EventHandler(chkNights_Click);
			chkDoMissions.Click += new EventHandler(chkDoMissions_Click);
			cbGuildProfile.SelectedIndexChanged += new EventHandler(cbGuildProfile_SelectedIndexChanged);

			cbComboBoss.SelectedIndex = 0;
			cbComboBossMode.SelectedIndex = 0;
			cbComboComboMode.SelectedIndex = 0;
			cbCardCombo.SelectedIndex = 0;
			cbListType.SelectedIndex = (int)ListType.BadGood;
			cbScanType.SelectedIndex = 0;
			cbEventJob.SelectedIndex = 0;
			cbGiftType.SelectedIndex = 0;
			cbGiftValue.SelectedIndex = 0;

			dtPeriod.Value = DateTime.Now.Date;
			nBattleRefreshPeriod.Value = 20;
			// The field and its numeric control get the same value before the ValueChanged handler
			// is attached, so they start in step without the handler firing.
			ErrorRequestTimeout = 1000;
			nErrorRequestTimeout.Value = 1000;
			// These pickers default to offsets from today's midnight: 00:30, 01:30 and 05:00 here,
			// and 01:00 for the attack-list load time.
			dtResPeriod.Value = DateTime.Now.Date.AddMinutes(30);
			dtResTime.Value = DateTime.Now.Date.AddHours(1).AddMinutes(30);
			dtAction.Value = DateTime.Now.Date.AddHours(5);
			dtLoadAttackListTime.Value = DateTime.Now.Date.AddHours(1);

			tabControl1.SelectedIndexChanged += new EventHandler(tabControl1_SelectedIndexChanged);
			lstRating.ShowItemToolTips = true;
			lstFriends.DoubleClick += new EventHandler(lstFriends_DoubleClick);
			lstFirstCracked.DoubleClick += new EventHandler(lstFirstCracked_DoubleClick);
			lstFirstCracked.KeyDown += new KeyEventHandler(lstFirstCracked_KeyDown);
			tabGuild.SelectedIndexChanged += new EventHandler(tabGuild_SelectedIndexChanged);

			cbFriendsType.SelectedIndex = (int)FriendsType.Requests;
			cbFriendsType.SelectedIndexChanged += new EventHandler(cbFriendsType_SelectedIndexChanged);
			cbListType.SelectedIndexChanged += new EventHandler(cbListType_SelectedIndexChanged);

			notifyIconBM.Icon = Icon;
			lstWhiteList.KeyDown += new KeyEventHandler(lstWhiteList_KeyDown);
			this.Resize += new EventHandler(MainForm_Resize);
			notifyIconBM.DoubleClick += new EventHandler(notifyIconBM_DoubleClick);
			notifyIconBM.Click += new EventHandler(notifyIconBM_Click);
			notifyIconBM.BalloonTipClicked += new EventHandler(notifyIconBM_BalloonTipClicked);
			notifyIconBM.BalloonTipClosed += new EventHandler(notifyIconBM_BalloonTipClosed);

			txtFriend.TextChanged += new EventHandler(txtFriend_TextChanged);
			lstFriendsLists.ItemChecked += new ItemCheckedEventHandler(lstFriendsLists_ItemChecked);
			lstChestRaceRejectCities.ItemChecked += new ItemCheckedEventHandler(lstChestRaceRejectCities_ItemChecked);
			cbCraftZones.SelectedIndexChanged += new EventHandler(cbCraftZones_SelectedIndexChanged);
			cbCraftSlotsProfiles.SelectedIndexChanged += new EventHandler(cbCraftSlotsProfiles_SelectedIndexChanged);

			cbSpell.SelectedIndex = 0;
			cbBossKey.SelectedIndex = 0;

			lstFriends.ColumnClick += new ColumnClickEventHandler(lstFriends_ColumnClick);
			lstFriends.MouseMove += new MouseEventHandler(lstFriends_MouseMove);
			lstSchedules.MouseMove += new MouseEventHandler(lstSchedules_MouseMove);
			lstSchedules.DoubleClick += new EventHandler(lstSchedules_DoubleClick);
			lstGuildList.ColumnClick += new ColumnClickEventHandler(lstGuildList_ColumnClick);
			chkShowFriendsFromList.CheckedChanged += new EventHandler(chkShowFriendsFromList_CheckedChanged);
			cbGiftList.SelectedIndexChanged += new EventHandler(cbGiftList_SelectedIndexChanged);

			chkChestRacePuyEnergy.Enabled = false;
			nOpponentProcente.Enabled = false;
			cbListType.Enabled = false;
			btnCheckFriendsList.Visible = false;

			SetToolTip(listBox1, "Очередь нападений.\nПо правой кнопке мыши можно установить режим боя и комбо.\nCtrl+Del или Ctrl+D - удаление строки\nCtrl+Up;Ctrl+Down - перемещение строки.");
			SetToolTip(lstComboList, "Список ударов для комбо.\nCtrl+Del или Ctrl+D - удаление строки\nCtrl+Up;Ctrl+Down - перемещение строки.");
			SetToolTip(chkCheckGuildWall, "Слежение за стеной закрытой группы бригады выполняется только во время слежения за боем.\nДля получения сообщений со стены необходимо авторизоваться на закладке \"Друзья\"");
			SetToolTip(lblAutoLogout, "Автовыход отключен. Используйте выход из контакта в Internet Explorer'е");

			chkCheckGuildWall.CheckedChanged += new EventHandler(chkCheckGuildWall_CheckedChanged);
			nErrorRequestTimeout.ValueChanged += new EventHandler(nErrorRequestTimeout_ValueChanged);
			AttachGuildSettingsEvents();
			chkSimpleBattleView.CheckedChanged += new EventHandler(chkSimpleBattleView_CheckedChanged);
			chkUseVKAPI.CheckedChanged += new EventHandler(chkUseVKAPI_CheckedChanged);
		}

		/// <summary>
		/// Sets a static flag, so the change applies to every user of VKAPI, not only to this form.
		/// </summary>
		private void chkUseVKAPI_CheckedChanged(object sender, EventArgs e)
		{
			VKAPI.useVKAPI = chkUseVKAPI.Checked;
		}

		/// <summary>
		/// Shift+Insert loads friends from the clipboard into the temporary list. If that list type
		/// is already selected, setting SelectedIndex again would not raise the event, so the
		/// handler is called directly. Either way, the list type's label is then renamed.
		/// </summary>
		private void lstFriends_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Shift && e.KeyCode == Keys.Insert)
			{
				ReadFromClipboard();

				if (cbFriendsType.SelectedIndex == (int)FriendsType.Temp)
				{
					cbFriendsType_SelectedIndexChanged(this, EventArgs.Empty);
				}
				else
				{
					cbFriendsType.SelectedIndex = (int)FriendsType.Temp;
				}

				cbFriendsType.Items[(int)FriendsType.Temp] = "Из буфера обмена";
			}
		}
	}
}
