using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Damage statistics (tab "Урон"): DamageController keeps damageInfo.mdb in the working directory, so
	/// each test runs in its own temporary directory.
	/// </summary>
	[Collection("standin")]
	public class DamageTests : IDisposable
	{
		readonly string oldDir = Environment.CurrentDirectory;
		readonly string dir = Path.Combine(Path.GetTempPath(), "dmg-" + Guid.NewGuid().ToString("N"));
		// A Wednesday; its week runs from Monday the 2nd to Sunday the 8th.
		static readonly DateTime Day = new DateTime(2026, 3, 4);

		readonly StandInFixture standIn;

		public DamageTests(StandInFixture standIn)
		{
			this.standIn = standIn;
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			MainForm.listFriendsAll = null;
			// A boss result screen clears the snapshot of the previous battle screen.
			DamageController.Register(Day, Doc("<data><screen>boss</screen></data>"));
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = oldDir;
			try { Directory.Delete(dir, true); } catch (IOException) { }
		}

		static object Call(MainForm form, string name)
		{
			MethodInfo m = typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null)
				return m.Invoke(form, null);
			return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
		}

		static T Field<T>(MainForm form, string name)
		{
			return StartTests.Field<T>(form, name);
		}

		// A main form whose friends list shows the given uids.
		static MainForm FormWithFriends(params string[] uids)
		{
			MainForm form = StartTests.NewForm();
			ListView lst = Field<ListView>(form, "lstFriends");
			foreach (string uid in uids)
			{
				var item = new ListViewItem(new[] { uid, "", "", "", "", "" });
				item.Tag = new VKAPI.UserInfo { uid = uid };
				lst.Items.Add(item);
			}
			return form;
		}

		static XmlDocument Doc(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			return doc;
		}

		static XmlDocument Battle(params string[] events)
		{
			string s = "";
			for (int i = 0; i < events.Length; i += 2)
				s += "<friend><uid>" + events[i] + "</uid><damage>" + events[i + 1] + "</damage></friend>";
			return Doc("<data><screen>battle</screen><latest_events><events>" + s + "</events></latest_events></data>");
		}

		// One battle screen with a single event at dt.
		static void Hit(DateTime dt, string uid, int damage)
		{
			DamageController.Register(dt, Battle(uid, damage.ToString()));
			DamageController.Register(dt, Doc("<data><screen>boss</screen></data>"));
		}

		[Fact]
		public void PollingAFightRecordsEachOtherPlayersHitOnceAndTheRestAtItsResult()
		{
			MainForm form = StartTests.NewForm();
			Assert.True(form.Load(StartTests.GetInfo()));
			Field<CheckBox>(form, "chkShowDamage").Checked = true;
			ListView bosses = Field<ListView>(form, "listView1");
			bosses.Items.Cast<ListViewItem>().First(i => i.Text == "Шнырь Петя").Focused = true;
			Call(form, "listView1_DoubleClick");
			typeof(MainForm).GetMethod("StartBoss", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
			Call(form, "btnHitSpell1_Click");
			// With the friends list (loaded by the hit) a non-friend's damage under 1000 is not recorded.
			MainForm.listFriendsAll = null;

			// Each poll shows the hits of players 2 and 3 so far; the second also shows the first's.
			Call(form, "GetBoss");
			Call(form, "GetBoss");
			Assert.Contains("<uid>2</uid>", File.ReadAllText("damage_info.xml"));
			typeof(MainForm).GetMethod("RetreatBattle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { false });
			Call(form, "GetBoss");

			DateTime today = DateTime.Now.Date;
			Assert.Equal(400, DamageController.getDamage(today, today.AddDays(1), "2"));
			Assert.Equal(200, DamageController.getDamage(today, today.AddDays(1), "3"));
			// The player's own hit is not among the events: the result's total records it.
			Assert.Equal(15, DamageController.getDamage(today, today.AddDays(1), "1"));
		}

		[Fact]
		public void SyncMergesTheGuildDamageOtherPlayersUploadedAndTheReportLeavesOutFakes()
		{
			MainForm form = StartTests.NewForm();
			Assert.True(form.Load(StartTests.GetInfo()));
			Call(form, "LoadGuildList");
			string sync = "http://" + MainForm.ip;
			// Player 2's program uploaded 15000 of player 3's and of his own damage today.
			string day = "<history><date>" + DateTime.Now.Date.ToShortDateString() + "</date><damage>15000</damage></history>";
			string upload = "<data><users><user><uid>3</uid>" + day + "</user><user><uid>2</uid>" + day + "</user></users></data>";
			MainForm.Post(sync + "/guild/update/bm.php", "data=" + Uri.EscapeDataString(upload) + "&days=1&uid=2");
			Field<TextBox>(form, "txtSyncServer").Text = sync;
			bool useVK = VKAPI.useVKAPI;
			VKAPI.useVKAPI = true;
			VKAPI.OAuthUrl = sync + "/oauth/";
			VKAPI.ApiUrl = sync + "/method/";
			List<string> served;
			try
			{
				served = standIn.Served(() => Call(form, "btnSyncGuildDamage_Click"));
				Field<NumericUpDown>(form, "nMinDamage").Value = 10000;
				served.AddRange(standIn.Served(() => Call(form, "btnReportToGroup_Click")));
			}
			finally
			{
				VKAPI.useVKAPI = useVK;
			}

			Application.DoEvents();
			Assert.Equal(15000, MainForm.GetGuildMemberDamage("3"));
			string log = string.Join("\n", Field<ListView>(form, "lstLog").Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Contains("Пётр Второй обновлял(а) урон", log);
			Assert.Contains("Данные об уроне синхронизированы!", log);
			// The sync server's list: player 3 is fake, player 2 counts twice, so his day falls short of 2 * 10000.
			string uploaded = served.Single(l => l.StartsWith("sync uid=1 "));
			Assert.Equal(new[] { "1", "2" }, uploaded.Substring(uploaded.IndexOf("users=") + 6).Split(',').OrderBy(u => u));
			string report = served.Single(l => l.Contains("pages.save"));
			Assert.DoesNotContain("[[id3|", report);
			Assert.Contains("|+Отчет за", report);
			Assert.Contains("[[id2|+ Пётр Второй]] !! <right>    15000</right>", report);
			Assert.Contains("[[id1|Иван Первый]]", report);
		}

		[Fact]
		public void BattleScreenRecordsOnlyEventsAheadOfThePreviousOnes()
		{
			DateTime t = Day.AddHours(10);
			DamageController.Register(t, Battle("11", "500", "12", "300"));
			DamageController.Register(t.AddSeconds(20), Battle("11", "700", "11", "500", "12", "300"));

			Assert.Equal(1200, DamageController.getDamage(Day, Day.AddDays(1), "11"));
			Assert.Equal(300, DamageController.getDamage(Day, Day.AddDays(1), "12"));
		}

		[Fact]
		public void BossResultRecordsOnlyTheRestOfTheBattleTotal()
		{
			DateTime finish = Day.AddHours(12);
			Hit(finish.AddMinutes(-5), "11", 1500);
			long ts = (long)(finish.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
			DamageController.Register(finish, Doc("<data><screen>boss</screen><battle_result><length>600</length><finish_ts>" + ts +
				"</finish_ts><friends_rating><friend><uid>11</uid><damage>2000</damage></friend><friend><uid>12</uid><damage>400</damage></friend></friends_rating></battle_result></data>"));

			Assert.Equal(2000, DamageController.getDamage(Day, Day.AddDays(1), "11"));
			Assert.Equal(400, DamageController.getDamage(Day, Day.AddDays(1), "12"));
		}

		[Fact]
		public void NonFriendUnder1000IsNotRecordedOnceTheFriendsListIsLoaded()
		{
			MainForm.listFriendsAll = new Dictionary<string, int> { { "11", 0 } };
			try
			{
				DamageController.Register(Day.AddHours(9), Battle("11", "10", "77", "999", "78", "1000"));
			}
			finally
			{
				MainForm.listFriendsAll = null;
			}
			Assert.Equal(10, DamageController.getDamage(Day, Day.AddDays(1), "11"));
			Assert.Equal(0, DamageController.getDamage(Day, Day.AddDays(1), "77"));
			Assert.Equal(1000, DamageController.getDamage(Day, Day.AddDays(1), "78"));
		}

		[Fact]
		public void DamageTabShowsPerDayColumnsAndTheirSum()
		{
			Hit(Day.AddHours(17), "11", 100);
			Hit(Day.AddHours(17).AddMinutes(1), "11", 50);
			Hit(Day.AddDays(-1).AddHours(16), "11", 70);
			Hit(Day.AddDays(-3).AddHours(16), "12", 30);
			MainForm form = FormWithFriends("11", "12");
			Field<CheckBox>(form, "chkShowDamage").Checked = true;
			Field<CheckBox>(form, "chkShowHistory").Checked = true;
			Field<CheckBox>(form, "chkShowSum").Checked = true;
			Field<RadioButton>(form, "radioShowDate").Checked = true;
			Field<DateTimePicker>(form, "dtShowDate").Value = Day;
			Field<NumericUpDown>(form, "nShowDays").Value = 3;
			Field<DateTimePicker>(form, "dtTimeFrom").Value = Day;
			Field<DateTimePicker>(form, "dtTimeTo").Value = Day.AddHours(23).AddMinutes(59);

			Call(form, "btnDamageSettings_Click");

			ListView lst = Field<ListView>(form, "lstFriends");
			Assert.Equal(10, lst.Columns.Count);
			Assert.Equal(Day.AddDays(-2).ToShortDateString(), lst.Columns[8].Text);
			Assert.Equal(new[] { "150", "70", "", "220" }, new[] { 6, 7, 8, 9 }.Select(i => lst.Items[0].SubItems[i].Text));
			Assert.Equal(new[] { "", "", "", "0" }, new[] { 6, 7, 8, 9 }.Select(i => lst.Items[1].SubItems[i].Text));
		}

		[Fact]
		public void TimeOfDayWindowKeepsOnlyDamageInsideIt()
		{
			Hit(Day.AddHours(17), "11", 100);
			Hit(Day.AddHours(19), "11", 40);
			Hit(Day.AddHours(15).AddMinutes(59), "11", 20);

			var data = DamageController.getDamage(Day, 1, new TimeSpan(16, 0, 0), new TimeSpan(18, 0, 0), new List<string> { "11" });

			Assert.Equal(100, data["11"][Day]);
		}

		[Fact]
		public void TotalReportRanksTheDayAndLeavesOutUnder200()
		{
			Hit(Day.AddHours(1), "11", 300);
			Hit(Day.AddHours(2), "12", 900);
			Hit(Day.AddHours(3), "13", 199);
			Hit(Day.AddDays(1).AddHours(1), "11", 5000);

			ListDictionary total = DamageController.getTotalDamage(Day);

			Assert.Equal(new[] { "12", "11" }, total.Keys.Cast<string>());
			Assert.Equal(300L, total["11"]);
		}

		[Fact]
		public void FriendsListIsSavedOncePerDayAndDeleted()
		{
			MainForm form = FormWithFriends("11", "12");
			Call(form, "btnSaveFriendsList_Click");
			Call(form, "btnSaveFriendsList_Click");
			ComboBox lists = Field<ComboBox>(form, "cbActualUsersList");
			Assert.Equal(new object[] { DateTime.Now.Date }, lists.Items.Cast<object>());
			Assert.Equal(new[] { "11", "12" }, DamageController.getStoredUIDSList(DateTime.Now.Date).OrderBy(u => u));

			Call(form, "btnDeleteActualUsersList_Click");

			Assert.Empty(lists.Items);
			Assert.Empty(DamageController.getStoredUIDSList(DateTime.Now.Date));
		}

		[Fact]
		public void ScanMarksFriendsByTheirDamageSinceTheChosenDay()
		{
			MainForm form = FormWithFriends("11", "12");
			Call(form, "btnSaveFriendsList_Click");
			// A friend added after the list was saved is a newcomer.
			ListView lst = Field<ListView>(form, "lstFriends");
			lst.Items.Add(new ListViewItem(new[] { "13", "", "", "", "", "" }) { Tag = new VKAPI.UserInfo { uid = "13" } });
			Hit(DateTime.Now.Date.AddDays(-1).AddHours(10), "11", 800);
			Hit(DateTime.Now.Date.AddDays(-5).AddHours(10), "12", 800);
			Field<DateTimePicker>(form, "dtScanDamageFrom").Value = DateTime.Now.Date.AddDays(-2);
			Field<NumericUpDown>(form, "nActualDamage").Value = 800;

			Call(form, "btnScanForDamage_Click");

			Assert.Equal(new[] { "ok", "ненауронил!", "новичок" }, lst.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text));
		}

		[Fact]
		public void CutDropsDamageBeforeTheKeptDays()
		{
			DateTime today = DateTime.Now.Date;
			Hit(today.AddDays(-11).AddHours(23), "11", 100);
			Hit(today.AddDays(-10).AddHours(1), "11", 200);
			MainForm form = StartTests.NewForm();
			Field<NumericUpDown>(form, "nCutDays").Value = 10;

			Call(form, "btnCutDamageInfo_Click");

			Assert.Equal(today.AddDays(-10), Field<DateTimePicker>(form, "dtFirstDate").Value);
			Assert.Equal(200, DamageController.getDamage(today.AddDays(-20), today, "11"));
		}

		[Fact]
		public void UserInfoShowsTodayYesterdayAndTotalDamage()
		{
			DateTime today = DateTime.Now.Date;
			Hit(today.AddDays(-3).AddHours(1), "1", 1000);
			Hit(today.AddDays(-1).AddHours(23), "1", 200);
			// The bounds count to the second: midnight belongs to both days.
			Hit(today, "1", 30);
			Hit(today.AddHours(1), "1", 4);
			Assert.True(StartTests.NewForm().Load(StartTests.GetInfo()));
			VKAPI.ApiUrl = "http://" + MainForm.ip + "/method/";
			VKAPI.useVKAPI = true;

			using (var info = new UserInfoForm("1"))
			{
				Func<string, string> text = name => ((Label)typeof(UserInfoForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(info)).Text;
				Assert.Equal(34.ToString("#,#"), text("lblTodayDamage"));
				Assert.Equal(230.ToString("#,#"), text("lblYesterdayDamage"));
				Assert.Equal(1234.ToString("#,#"), text("lblTotalDamage"));
				Assert.Equal(today.AddDays(-3).ToShortDateString(), text("lblFirstDate"));
			}
		}

		[Fact]
		public void RecordsWrittenUnderRussianCultureReadBackOnTheirDay()
		{
			CultureInfo old = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
			try
			{
				Hit(Day.AddHours(7).AddMinutes(5), "11", 300);
				Assert.Equal(300L, DamageController.getTotalDamage(Day)["11"]);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = old;
			}
			Assert.Equal(300, DamageController.getDamage(Day.AddHours(7), Day.AddHours(8), "11"));
		}

		[Fact]
		public void DistributionGraphKeysByHourAndByDayOfTheMondayWeek()
		{
			Hit(Day.AddHours(9), "11", 100);
			Hit(Day.AddHours(9).AddMinutes(30), "12", 50);
			Hit(Day.AddDays(4).AddHours(20), "11", 7);
			DateTime dt1, dt2;

			ListDictionary day = DamageController.GetDamageGraphData(Day, DamageController.GraphPeriod.Day, out dt1, out dt2, null);
			Assert.Equal(150L, day[9]);

			ListDictionary week = DamageController.GetDamageGraphData(Day, DamageController.GraphPeriod.Week, out dt1, out dt2, new List<string> { "11" });
			Assert.Equal(new DateTime(2026, 3, 2), dt1);
			Assert.Equal(100L, week[4]);
			// Sunday is the last day of the week.
			Assert.Equal(7L, week[8]);
		}

		[Fact]
		public void DistributionWindowShowsAllUsersAndTheShownList()
		{
			Hit(DateTime.Now.Date.AddHours(1), "11", 100);
			Hit(DateTime.Now.Date.AddHours(2), "12", 50);
			MainForm form = FormWithFriends("11");

			Call(form, "btnDamageDistrib_Click");

			using (DamageView view = Field<DamageView>(form, "dvForm"))
			{
				DamageGraph graph = view.Controls.OfType<DamageGraph>().Single();
				var flags = BindingFlags.NonPublic | BindingFlags.Instance;
				Assert.Equal(150L, typeof(DamageGraph).GetField("total", flags).GetValue(graph));
				Assert.Equal(100L, typeof(DamageGraph).GetField("totalList", flags).GetValue(graph));
			}
		}
	}
}
