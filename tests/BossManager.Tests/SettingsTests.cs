using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace BossManager.Tests
{
	/// <summary>
	/// Job 16 (settings kept in pbmsettings.xml across runs) and the guild missions by day profile (job 11).
	/// Each test runs in its own temporary working directory.
	/// </summary>
	[Collection("standin")]
	public class SettingsTests : IDisposable
	{
		/// <summary>
		/// Captured per instance because xUnit builds a new test class object for every test, so
		/// Dispose returns to whatever directory was current before this test.
		/// </summary>
		readonly string oldDir = Environment.CurrentDirectory;
		readonly string dir = Path.Combine(Path.GetTempPath(), "set-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Maps DayOfWeek, where Sunday is 0, onto mission keys 1 to 7 with Monday as 1 and Sunday
		/// as 7; key 0 is the main profile. For example Wednesday gives 3 and Sunday gives 7.
		/// </summary>
		static readonly int TodayKey = DateTime.Today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Today.DayOfWeek;

		public SettingsTests(StandInFixture standIn)
		{
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			// The mission dictionary is static and outlives each form, so entries from an earlier
			// test are dropped here.
			Missions.Clear();
		}

		public void Dispose()
		{
			Program.bAutoLogon = false;
			Missions.Clear();
			Environment.CurrentDirectory = oldDir;
			// A file still held open makes the delete throw IOException; the folder is then left
			// behind rather than failing the test.
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		/// <summary>
		/// Returns MainForm's live private static dictionary, so writes through this property
		/// change the profiles the form itself uses.
		/// </summary>
		static Dictionary<int, MainForm.GuildMission> Missions =>
			(Dictionary<int, MainForm.GuildMission>)typeof(MainForm).GetField("guildMissions", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

		static T F<T>(MainForm form, string name) => StartTests.Field<T>(form, name);

		/// <summary>
		/// Only finds non-public instance fields; any other name makes GetField return null and the
		/// call throws.
		/// </summary>
		static void Set(MainForm form, string name, object value) =>
			typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);

		/// <summary>The program's start: auto logon against the stand-in, then OnLoad.</summary>
		static MainForm Start()
		{
			Program.bAutoLogon = true;
			Program.bNoCheckUpdate = true;
			Program.cmdUID = "1";
			Program.cmdAuth = "key";
			Program.cmdIP = MainForm.ip;
			MainForm form = StartTests.NewForm();
			form.Show();
			// Pumps the queued window messages once so that work posted while the form was shown
			// has run before the test reads the controls.
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void OptionsQueueAndProfilesComeBackAfterARestart()
		{
			MainForm form = Start();
			// The boss comes from the reference data that the logon just loaded.
			MainForm.BossInfo boss = MainForm.BossInfoList.Values.First();
			try
			{
				F<CheckBox>(form, "chkAutoHit").Checked = true;
				F<NumericUpDown>(form, "nBattleRefreshPeriod").Value = 33;
				// Index 2 needs the combo to hold at least three items after the load.
				F<ComboBox>(form, "cbComboBoss").SelectedIndex = 2;
				F<TextBox>(form, "txtUIDList").Text = "11,12";
				F<ListBox>(form, "listBox1").Items.Add(new MainForm.BossQueue(boss.id, boss.name, MainForm.BattleMode.cool, true) { repeat2 = true, comboMode = MainForm.ComboMode.epic });
				F<ListBox>(form, "lstComboList").Items.Add("ухо");
				MainForm.WhiteLists.Add("5");
				F<List<string>>(form, "disableBosses").Add(boss.id);
				// Stored under today's key so that after the restart GetGuildMission hands back
				// this very profile.
				Missions[TodayKey] = new MainForm.GuildMission { chkGuildMissionTime = true, dtGuildMissionTime = new TimeSpan(21, 30, 0), cbGuildMissionBoss = boss.name, nGuildMissionHit2 = 5 };
			}
			finally
			{
				// Closing writes pbmsettings.xml into the test's own directory, which the next
				// line checks.
				form.Close();
			}
			Assert.True(File.Exists("pbmsettings.xml"));
			// The static mission and white list data are emptied, so after the second start they
			// can only have come back from the file.
			Missions.Clear();
			MainForm.WhiteLists.Clear();

			form = Start();
			try
			{
				Assert.True(F<CheckBox>(form, "chkAutoHit").Checked);
				Assert.Equal(33, F<NumericUpDown>(form, "nBattleRefreshPeriod").Value);
				Assert.Equal(2, F<ComboBox>(form, "cbComboBoss").SelectedIndex);
				Assert.Equal("11,12", F<TextBox>(form, "txtUIDList").Text);
				MainForm.BossQueue q = Assert.IsType<MainForm.BossQueue>(Assert.Single(F<ListBox>(form, "listBox1").Items));
				Assert.Equal((boss.id, boss.name, MainForm.BattleMode.cool, true, true, MainForm.ComboMode.epic), (q.id, q.name, q.mode, q.guild_mode, q.repeat2, q.comboMode));
				Assert.Equal(new object[] { "ухо" }, F<ListBox>(form, "lstComboList").Items.Cast<object>());
				Assert.Equal(new[] { "5" }, MainForm.WhiteLists);
				Assert.Equal(new[] { boss.id }, F<List<string>>(form, "disableBosses"));
				MainForm.GuildMission today = MainForm.GetGuildMission();
				// 5m because the hit count is held as a decimal, the value type of a
				// NumericUpDown, so the tuples only compare equal with a decimal literal.
				Assert.Equal((true, new TimeSpan(21, 30, 0), boss.name, 5m), (today.chkGuildMissionTime, today.dtGuildMissionTime, today.cbGuildMissionBoss, today.nGuildMissionHit2));
				// The main profile under key 0 is back as well, although this test only wrote
				// today's entry.
				Assert.True(Missions.ContainsKey(0));
			}
			finally
			{
				form.Close();
				// WhiteLists is static; without this, the "5" would remain for later tests.
				MainForm.WhiteLists.Clear();
			}
		}

		[Fact]
		public void LoadBringsBackADeletedCraftProfileAndTheShownGuildMissionProfile()
		{
			MainForm form = Start();
			// Invokes a private click handler with the form as sender, as a button press would.
			void Press(string handler) => typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });
			try
			{
				F<ComboBox>(form, "cbGuildProfile").SelectedIndex = 0;
				// Changed in the dictionary only, not through the picker, so the save holds 14:01
				// while the picker does not show it yet.
				Missions[0].dtGuildMissionTime = new TimeSpan(14, 1, 0);
				form.arrCraftSlotsProfilesList["p1"] = new Dictionary<string, string> { { "1", "17" } };
				Press("btSave_Click");
				ComboBox profiles = F<ComboBox>(form, "cbCraftSlotsProfiles");
				profiles.Text = "p1";
				// The delete removes p1 from the combo, and the save file is then the only place
				// it can come back from.
				Press("btnDelCraftSlotProfile_Click");
				Assert.Empty(profiles.Items);

				Press("btLoad_Click");

				// The load refills the craft profile combo with the profile that was saved before
				// the delete.
				Assert.Equal(new[] { "p1" }, profiles.Items.Cast<string>());
				// The profile combos refilled by the load must not copy the controls over the loaded profile.
				Assert.Equal(new TimeSpan(14, 1, 0), Missions[0].dtGuildMissionTime);
				Assert.Equal(new TimeSpan(14, 1, 0), F<DateTimePicker>(form, "dtGuildMissionTime").Value.TimeOfDay);
			}
			finally
			{
				form.Close();
			}
		}

		[Fact]
		public void GetGuildMissionTakesTodaysProfileElseTheMainOne()
		{
			// GetGuildMission returns today's entry when one exists, and otherwise the entry under
			// key 0.
			var main = new MainForm.GuildMission();
			var day = new MainForm.GuildMission();
			Missions[0] = main;
			Missions[TodayKey] = day;
			Assert.Same(day, MainForm.GetGuildMission());

			Missions.Remove(TodayKey);
			// TodayKey % 7 + 1 is tomorrow's key: 7 (Sunday) gives 1 and 3 gives 4. With only
			// tomorrow's day entry present, the main profile is chosen.
			Missions[TodayKey % 7 + 1] = day;
			Assert.Same(main, MainForm.GetGuildMission());
		}

		[Fact]
		public void NextGuildEventTimeTakesTheNextDaysProfileOnceTodaysTimeHasPassed()
		{
			// The form is never shown or logged on; GetNextGuildEventTime works from the mission
			// dictionary alone.
			MainForm form = StartTests.NewForm();
			// The main profile's times are all zero TimeSpans, meaning midnight, which has already
			// passed today, so each next event comes from tomorrow's profile.
			Missions[0] = new MainForm.GuildMission();
			Missions[TodayKey % 7 + 1] = new MainForm.GuildMission { dtPrepareGuildMissionTime = new TimeSpan(4, 0, 0), dtGuildMissionTime = new TimeSpan(5, 0, 0), dtGuildCheckTo = new TimeSpan(6, 0, 0) };
			DateTime tomorrow = DateTime.Today.AddDays(1);

			// Argument 0 gives the prepare time, 1 the mission time and 2 the check-to time, which
			// here are 04:00, 05:00 and 06:00 tomorrow.
			Assert.Equal(tomorrow.AddHours(4), form.GetNextGuildEventTime(0));
			Assert.Equal(tomorrow.AddHours(5), form.GetNextGuildEventTime(1));
			Assert.Equal(tomorrow.AddHours(6), form.GetNextGuildEventTime(2));
			form.Dispose();
		}

		[Fact]
		public void PickingADayProfileShowsItUnchangedAndEditingItRearmsItsTimer()
		{
			MainForm form = StartTests.NewForm();
			// Puts a Timer object in each of the three private timer fields before the edit below
			// rearms the mission timer.
			foreach (string t in new[] { "guildMissionTimer", "guildPrepareMissionTimer", "guildMissionEndTimer" })
				Set(form, t, new Timer());
			// A wait of 1 tells the main profile apart from the day profile's 7 in the control
			// checks.
			Missions[0] = new MainForm.GuildMission { nGuildMissionWait = 1 };
			var day = new MainForm.GuildMission { chkGuildMissionTime = true, nGuildMissionWait = 7, dtGuildMissionTime = new TimeSpan(3, 15, 0), txtGuildMissionMessageText = "все на босса", cbGuildMissionHit1 = "яд" };
			Missions[TodayKey] = day;

			// The combo index equals the dictionary key, so index TodayKey shows today's day
			// profile.
			F<ComboBox>(form, "cbGuildProfile").SelectedIndex = TodayKey;

			// Showing the profile must leave its own values as they were: the controls are filled
			// from it, not copied into it.
			Assert.Equal((true, 7m, new TimeSpan(3, 15, 0), "все на босса", "яд"), (day.chkGuildMissionTime, day.nGuildMissionWait, day.dtGuildMissionTime, day.txtGuildMissionMessageText, day.cbGuildMissionHit1));
			Assert.Equal(7, F<NumericUpDown>(form, "nGuildMissionWait").Value);
			Assert.Equal("яд", F<ComboBox>(form, "cbGuildMissionHit1").Text);

			DateTime later = DateTime.Now.AddHours(2);
			// Two hours ahead with the seconds dropped, so the edit moves the mission time away
			// from the value set above.
			TimeSpan edited = new TimeSpan(later.Hour, later.Minute, 0);
			F<DateTimePicker>(form, "dtGuildMissionTime").Value = DateTime.Today.Add(edited);

			Assert.Equal(edited, day.dtGuildMissionTime);
			double expected = (form.GetNextGuildEventTime(1) - DateTime.Now).TotalMilliseconds;
			// The window of ±5000 ms covers the time that passes between the rearm and computing
			// expected; two hours ahead gives roughly 7,200,000 ms.
			Assert.InRange(F<Timer>(form, "guildMissionTimer").Interval, expected - 5000, expected + 5000);
			form.Dispose();
		}

		[Fact]
		public void GuildMissionRunsWhenItsTimerFires()
		{
			MainForm form = Start();
			try
			{
				MainForm.GetGuildMission().chkGuildMissionTime = true;
				Timer timer = F<Timer>(form, "guildMissionTimer");
				// 100 ms makes the timer fire almost at once; a Windows Forms timer only ticks
				// while messages are pumped, hence the DoEvents loop, which waits for at most 30
				// s.
				timer.Interval = 100;
				DateTime until = DateTime.Now.AddSeconds(30);
				while (F<Thread>(form, "trGuildMission") == null && DateTime.Now < until)
				{
					Application.DoEvents();
					Thread.Sleep(20);
				}

				Assert.NotNull(F<Thread>(form, "trGuildMission"));
				Assert.True(timer.Enabled);
				// After firing, the mission thread exists and the timer stays on, set to a longer
				// interval for the next event.
				Assert.True(timer.Interval > 1000);
			}
			finally
			{
				Set(form, "stopGuildMission", true);
				form.Close();
			}
		}
	}
}
