/*
 * Drives the chest race and guild tabs of a logged-on MainForm against the StandInFixture server
 * by calling private handlers and methods through reflection. The constructor points MainForm.ip
 * at the fixture, turns off VKAPI, creates the windows of controls that need them and loads the
 * getInfo reply. Dispose restores ip and the VK flag. Race tests switch the private static id with
 * PlayAs, so each uid has its own race. RunRace then waits on the worker thread trChestRace. Guild
 * tests select pages and rows and fire handlers, then compare served request lines and the log
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Jobs 10 (tab "Зарубы": chest race) and 11 (tab "Бригада": members, join requests, other guilds,
	/// dungeons, defense spells), through the handlers the tabs' buttons, lists and menus run. The
	/// stand-in's guild has the members 1, 2 and 3, so the form logs on as user 1; each race test then
	/// plays as its own uid, whose race the stand-in keeps from its start.
	/// </summary>
	[Collection("standin")]
	public class RaceGuildTests : IDisposable
	{
		/// <summary>
		/// No Static flag, so Call finds only instance members, including private ones.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		readonly StandInFixture standIn;
		readonly MainForm form;
		/// <summary>
		/// Captured when the instance is built, before the constructor turns the flag off, so
		/// Dispose can put it back.
		/// </summary>
		readonly bool oldUseVK = VKAPI.useVKAPI;

		public RaceGuildTests(StandInFixture standIn)
		{
			this.standIn = standIn;
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			// Without the VK API a player's name is his uid.
			VKAPI.useVKAPI = false;
			form = StartTests.NewForm();
			// Windows Forms under Mono selects items, sorts and switches tabs only in controls that
			// have their window, which a form that is not shown makes on demand.
			foreach (string control in new[] { "tabGuild", "lstGuildList", "lstGuildRequests", "lstGuilsSearchResult" })
				Field<Control>(control).Handle.ToString();
			// Load runs after the handles exist, and the lists it fills are then usable for
			// selection and sorting.
			Assert.True(form.Load(StartTests.GetInfo()));
		}

		public void Dispose()
		{
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			VKAPI.useVKAPI = oldUseVK;
			form.Dispose();
		}

		T Field<T>(string name) => StartTests.Field<T>(form, name);

		/// <summary>
		/// Passes the arguments through as given, so handlers need a sender and event args and
		/// plain methods need none. The return value comes back boxed.
		/// </summary>
		object Call(string method, params object[] args) => typeof(MainForm).GetMethod(method, Any).Invoke(form, args);

		void Press(string handler, object sender = null)
		{
			// A null sender falls back to the form, and DoEvents then runs the UI work the handler
			// queued.
			Call(handler, sender ?? form, EventArgs.Empty);
			Application.DoEvents();
		}

		string Log => string.Join("\n", Field<ListView>("lstLog").Items.Cast<ListViewItem>().Select(i => i.Text));

		/// <summary>
		/// Takes one column's text from each row in display order, so it reflects any sort applied.
		/// </summary>
		static string[] Column(ListView list, int column) => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[column].Text).ToArray();

		/// <summary>
		/// Changes the user id the form sends, without a new logon.
		/// </summary>
		static void PlayAs(string uid) => typeof(MainForm).GetField("id", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, uid);

		/// <summary>Presses "Проверить зарубы" and waits for the check's thread; false if it still runs after a minute.</summary>
		bool RunRace()
		{
			// Puts a new Timer, which nothing here starts, into chestRaceTimer before the press.
			typeof(MainForm).GetField("chestRaceTimer", Any).SetValue(form, new System.Windows.Forms.Timer());
			Press("btnDoChestRace_Click");
			Thread t = Field<Thread>("trChestRace");
			// One-minute cap: the loop ends when the thread exits or the time is up, and the
			// return value tells which.
			DateTime deadline = DateTime.Now.AddMinutes(1);
			while (t.IsAlive && DateTime.Now < deadline)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Application.DoEvents();
			return !t.IsAlive;
		}

		/// <summary>Plays as uid with the race tasks the stand-in's race needs ticked: items asked and sent, energy spent.</summary>
		void PlayWithRaceTasks(string uid)
		{
			PlayAs(uid);
			// LoadCities must succeed, so the city list that missions are taken from is filled.
			Assert.True((bool)Call("LoadCities"));
			Field<CheckBox>("chkDoAskItems").Checked = true;
			Field<CheckBox>("chkSendItems").Checked = true;
			Field<CheckBox>("chkChestRaceEnergy").Checked = true;
		}

		// ---- chest race ----

		[Fact]
		public void RaceRefreshListsTasksOpponentsAndWins()
		{
			PlayAs("401");
			// The race is started first, so the refresh has tasks, opponents and a level to show.
			Press("btnChestRaceStart_Click");
			Press("btnChestRaceRefresh_Click");

			ListView tasks = Field<ListView>("listChestRaceTask");
			Assert.Equal(new[] { "Подарите 5 подарков", "Попросите 3 друзей о помощи", "Отправьте 2 предметов", "Выполните 3 движух в Бутырке", "Всего" }, Column(tasks, 0));
			// On a fresh race every task, and the total row, stands at 0%.
			Assert.Equal(new[] { "0%", "0%", "0%", "0%", "0%" }, Column(tasks, 2));
			Assert.Equal(new[] { "Кабан", "Сиплый", "Лысый" }, Column(Field<ListView>("listChestRaceOpponents"), 0));
			Assert.Equal(new[] { "10%", "5%", "3%" }, Column(Field<ListView>("listChestRaceOpponents"), 2));
			Assert.Equal("Побед:17  Перстней:3  Слитков:4", Field<Label>("lblWinsCount").Text);
			Assert.Equal("Уровень: 3, осталось 80 опыта", Field<Label>("lblCRLevel").Text);
			Assert.StartsWith("Начало: ", Field<Label>("lblChestAcceptTime").Text);
		}

		[Fact]
		public void RaceStartAndClaimLogTheServersAnswers()
		{
			PlayAs("402");
			// Both presses fall in one capture. Each answer is logged as code: message, giving 0:
			// ok for the start and 1 for claiming an unfinished race.
			var served = standIn.Served(() => { Press("btnChestRaceStart_Click"); Press("btnChestRaceClaim_Click"); });

			Assert.Single(served, l => l.StartsWith("chestRace.accept "));
			Assert.Contains("Начало заруба: 0: ok", Log);
			Assert.Single(served, l => l.StartsWith("chestRace.claim "));
			Assert.Contains("Получение награды: 1: заруб не окончен", Log);
		}

		[Fact]
		public void RaceRunStartsTheRaceDoesItsTasksAndClaimsTheWin()
		{
			PlayWithRaceTasks("403");
			Field<CheckBox>("chkClaimChestRace").Checked = true;
			// Two kinds of one item each: the send task needs both.
			MainForm.userInfo.collectionsList[0].count = 1;

			// Each line is cut to its method name, with " city=1" kept where present, so IndexOf
			// can check the order on plain names.
			var served = standIn.Served(() => RunRace()).Select(l => l.Split(' ')[0] + (l.Contains("city=1") ? " city=1" : "")).ToList();

			// Tasks first, then the city's missions, the claim, and the next race is started.
			int claim = served.IndexOf("chestRace.claim");
			// accept comes before sendPresent. The help request, both sends and the city 1 action
			// come before the claim, and a new accept follows it.
			Assert.True(served.IndexOf("chestRace.accept") < served.IndexOf("sendPresent"));
			Assert.InRange(served.IndexOf("collectionsRequestFriendsHelp"), 0, claim);
			// Two sends, one for each of the two kinds set to one item above.
			Assert.Equal(2, served.Take(claim).Count(l => l == "collectionsSendGiftToFriend"));
			Assert.InRange(served.IndexOf("doCityAction city=1"), 0, claim);
			Assert.Contains("chestRace.accept", served.Skip(claim));
			Assert.Contains("Выиграли заруб", Log);
			Assert.Contains("Собрали приз за заруб", Log);
			Assert.Contains("Проверка зарубов завершена", Log);
			Assert.True(Field<Button>("btnDoChestRace").Enabled);
		}

		[Fact]
		public void WonRaceLeftUnclaimedIsNotTakenForLost()
		{
			PlayWithRaceTasks("405");
			// chkClaimChestRace is left unticked, so the run wins the race but leaves it
			// unclaimed.
			RunRace();

			// Looks at the won race past the one at which its first opponent would be through.
			for (int i = 0; i < 10; i++)
				Call("LoadChestRaceData");

			// IsReady true and IsFail false: an opponent finishing after the win must not turn it
			// into a loss.
			MainForm.ChestRace race = Field<MainForm.ChestRace>("chestRace");
			Assert.True(race.IsReady);
			Assert.False(race.IsFail);
		}

		[Fact]
		public void RaceCheckWithEveryCityRejectedEndsWithoutMissions()
		{
			PlayWithRaceTasks("406");
			Field<CheckBox>("chkDoMissionsOnlyGood").Checked = true;
			// Every city id goes into the static reject list, so with "only good missions" no city
			// is left for doCityAction.
			MainForm.ChestRaceReject.AddRange(Field<ComboBox>("cbCities").Items.Cast<City>().Select(c => c.id));
			try
			{
				bool ended = false;
				// ended records whether the thread finished within the minute; the lambda sets it
				// inside the capture.
				List<string> served = standIn.Served(() => ended = RunRace());

				Assert.True(ended);
				Assert.DoesNotContain(served, l => l.StartsWith("doCityAction "));
			}
			finally
			{
				// A check still running then does the missions and ends.
				MainForm.ChestRaceReject.Clear();
			}
		}

		[Fact]
		public void RaceKeysAreBoughtUpToTheirCap()
		{
			// Key 7 must be bought three times, one at a time with amount=1.
			var served = standIn.Served(() => Call("AutoBuyKeyGastr"));
			Application.DoEvents();

			Assert.Equal(3, served.Count(l => l.StartsWith("chestRace.buyKey keyId=7 amount=1 ")));
			Assert.Contains("Гастролер, покупка ключа:ok", Log);
		}

		[Fact]
		public void LostRaceIsClaimedWithoutDoingItsTasks()
		{
			PlayAs("404");
			Field<CheckBox>("chkClaimChestRace").Checked = true;
			Press("btnChestRaceStart_Click");
			// The stand-in's first opponent is through at the tenth look at the started race.
			for (int i = 0; i < 9; i++)
				Call("LoadChestRaceData");

			// Within the run, Find must meet the claim before any sendPresent, so no task is done
			// for a lost race. A new race is accepted afterwards.
			var served = standIn.Served(() => RunRace()).Select(l => l.Split(' ')[0]).ToList();

			Assert.Equal("chestRace.claim", served.Find(m => m == "chestRace.claim" || m == "sendPresent"));
			Assert.Contains("Проиграли заруб", Log);
			Assert.Contains("chestRace.accept", served);
		}

		[Fact]
		public void RaceRefreshRefusedKeepsTheLists()
		{
			// The get reply is replaced by code 1 and a message. The task list stays empty and the
			// message is logged after the action's prefix.
			StandInFixture.With(new Dictionary<string, string> { { "chestRace.get", "{\"code\":\"1\",\"msg\":\"нет заруба\"}" } }, () => Press("btnChestRaceRefresh_Click"));

			Assert.Empty(Field<ListView>("listChestRaceTask").Items);
			Assert.Contains("Получение данных о зарубе: нет заруба", Log);
		}

		[Fact]
		public void RaceKeyIsNotBoughtAtItsCap()
		{
			// With key 7 already held at 5, the press must send no buyKey request even though 2
			// keys are asked for.
			MainForm.userInfo.chestKeys["7"] = 5;
			Field<ComboBox>("cbBossKey").SelectedIndex = 6;
			Field<NumericUpDown>("nKeyCount").Value = 2;

			var served = standIn.Served(() => Press("btnBuyKey_Click"));

			Assert.DoesNotContain(served, l => l.StartsWith("chestRace.buyKey "));
			Assert.Contains("Уже есть лимит на ключи:5", Log);
		}

		// ---- guild ----

		/// <summary>Refreshes the member list of tab "Бригада".</summary>
		ListView Members()
		{
			// Selects the members page, then refreshes, so the list is read after the refresh
			// fills it.
			Field<TabControl>("tabGuild").SelectedTab = Field<TabPage>("tabPage10");
			Press("btnRefreshGuildList_Click");
			return Field<ListView>("lstGuildList");
		}

		[Fact]
		public void MemberListShowsActivityAndSortsByTheClickedColumn()
		{
			ListView list = Members();
			// Before any click the rows are members 2, 3, 1 with activity 95%, 40%, 120%.
			Assert.Equal(new[] { "2", "3", "1" }, Column(list, 1));
			Assert.Equal(new[] { "95%", "40%", "120%" }, Column(list, 4));

			Call("lstGuildList_ColumnClick", list, new ColumnClickEventArgs(4));

			// Sorting puts 120% first. A text sort of these values would keep 95% on top, so the
			// column sorts by number, highest first.
			Assert.Equal(new[] { "120%", "95%", "40%" }, Column(list, 4));
			Assert.Equal(new[] { "1", "2", "3" }, Column(list, 0));
		}

		[Fact]
		public void DeletedMembersLeaveTheListAndTheGuild()
		{
			ListView list = Members();
			// Rows 0 and 1 are members 2 and 3, and one delete request is sent for each selected
			// row.
			list.Items[0].Selected = true;
			list.Items[1].Selected = true;

			// A bare ToolStripMenuItem is enough as sender for the delete handler.
			var served = standIn.Served(() => Press("click_GuldMemberDelete", new ToolStripMenuItem()));

			Assert.Equal(new[] { "member=2", "member=3" }, served.Where(l => l.StartsWith("guild.deleteGuildMember ")).Select(l => l.Split(' ')[2]));
			Assert.Equal(new[] { "1" }, Column(list, 1));
			Assert.Equal(new[] { "1" }, MainForm.userInfo.playerGuild.members.Keys);
			Assert.Contains("Удалили из бригады 3 :ok", Log);
		}

		[Fact]
		public void RefusedDeleteKeepsTheMember()
		{
			ListView list = Members();
			list.Items[0].Selected = true;

			// Code 1 means refusal: the member stays in the list and the dictionary, and the log
			// shows the refusal message.
			StandInFixture.With(new Dictionary<string, string> { { "guild.deleteGuildMember", "{\"code\":1,\"msg\":\"нельзя\"}" } }, () => Press("click_GuldMemberDelete", new ToolStripMenuItem()));

			Assert.Equal(3, list.Items.Count);
			Assert.True(MainForm.userInfo.playerGuild.members.ContainsKey("2"));
			Assert.Contains("Удалили из бригады 2 :нельзя", Log);
		}

		[Fact]
		public void PromotedMemberShowsTheNewRank()
		{
			ListView list = Members();
			list.Items[1].Selected = true;
			// Row 1 is member 3. The rank object travels in the menu item's Tag, which the handler
			// reads.
			var rank = MainForm.userInfo.playerGuild.ranks["2"];

			var served = standIn.Served(() => Press("click_GuldMemberRank", new ToolStripMenuItem { Tag = rank }));

			Assert.Single(served, l => l.StartsWith("guild.promoteGuildMember ") && l.Contains("member=3 rank=2"));
			// Columns 1 to 3 of the row must show the uid, the new rank id and the rank name.
			Assert.Equal(new[] { "3", "2", "Смотрящий" }, new[] { 1, 2, 3 }.Select(c => list.Items[1].SubItems[c].Text));
			Assert.Equal("2", MainForm.userInfo.playerGuild.members["3"].rankId);
			Assert.Contains("Изменение ранга для 3 - Смотрящий:ok", Log);
		}

		[Fact]
		public void JoinRequestsAreAcceptedOrDeclinedAndListedAgain()
		{
			// Selecting the requests page by itself must send getJoinRequests.
			var served = standIn.Served(() => Field<TabControl>("tabGuild").SelectedTab = Field<TabPage>("tabPage11"));
			ListView list = Field<ListView>("lstGuildRequests");
			Assert.Single(served, l => l.StartsWith("guild.getJoinRequests "));
			Assert.Equal(new[] { "12", "5" }, Column(list, 1));

			// Accept acts on row 0 (uid 8). The list is loaded again after each action, so row 1
			// is picked on the refreshed list and rejected (uid 9).
			list.Items[0].Selected = true;
			served = standIn.Served(() => Press("click_AcceptGuildRequest"));
			list.Items[1].Selected = true;
			served.AddRange(standIn.Served(() => Press("click_RejectGuildRequest")));
			served = served.Where(l => l.StartsWith("guild.")).ToList();

			Assert.Equal(new[] { "guild.acceptJoinRequest", "guild.getJoinRequests", "guild.declineJoinRequest", "guild.getJoinRequests" }, served.Select(l => l.Split(' ')[0]));
			// The whole request object is sent back as JSON in the accept call.
			Assert.Contains("request={\"poison\":10,\"talents\":12,\"craft\":30,\"expire\":2000000000,\"uid\":\"8\",\"achieves\":150,\"gun\":20,\"knife\":40}", served[0]);
			Assert.Contains("\"uid\":\"9\"", served[2]);
			Assert.Contains("Подтверждаем запрос от 8", Log);
			Assert.Contains("Удаляем запрос от 9", Log);
		}

		[Fact]
		public void OtherGuildsAreListedFoundByNameViewedAndSaved()
		{
			// Opening the other guilds page searches by the ids [21,22].
			var served = standIn.Served(() => Field<TabControl>("tabGuild").SelectedTab = Field<TabPage>("tabPage12"));
			ListView list = Field<ListView>("lstGuilsSearchResult");
			Assert.Single(served, l => l.StartsWith("guild.search ") && l.EndsWith(" ids=[21,22]"));
			Assert.Equal(new[] { "Бригада Соседей", "Вольные" }, Column(list, 1));
			Assert.Equal(System.Drawing.Color.Blue, list.Items[0].ForeColor);

			Field<TextBox>("txtGuildid").Text = "Вольные";
			served = standIn.Served(() => Press("btnGuildSearch_Click"));
			// A typed name is sent as a name search, and the result list again holds two rows.
			Assert.Single(served, l => l.StartsWith("guild.search ") && l.Contains(" name="));
			Assert.Equal(2, list.Items.Count);

			list.Items[0].Selected = true;
			served = standIn.Served(() => Press("click_ShowGuildList"));
			Assert.Single(served, l => l.StartsWith("guild.view ") && l.Contains("guildId=21"));
			// Viewing guild 21 fills arrTempUsersList with its members and adds an entry named
			// after the guild at index 10 of cbFriendsType.
			Assert.Equal(new[] { "10", "11", "12" }, Field<VKAPI.UserInfo[]>("arrTempUsersList").Select(u => u.uid));
			Assert.Equal("Бригада Бригада Соседей", Field<ComboBox>("cbFriendsType").Items[10]);

			// The save dialog is answered the way its user would: a file name typed in, then Save.
			string file = Path.Combine(Path.GetTempPath(), "guild-" + Guid.NewGuid().ToString("N") + ".txt");
			// The save dialog is modal, so Press blocks until it closes. A 300 ms UI timer fires
			// inside the dialog's message loop, finds the visible form that is not the main one,
			// types the path and clicks Save.
			var answer = new System.Windows.Forms.Timer { Interval = 300 };
			answer.Tick += (s, e) =>
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
				if (dialog == null)
					return;
				answer.Stop();
				var controls = All(dialog).ToList();
				// The file name combo starts as the guild's entry plus .txt, and it is replaced
				// with a temp path.
				controls.OfType<ComboBox>().First(c => c.Text == "Бригада Бригада Соседей.txt").Text = file;
				controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
			};
			answer.Start();
			Press("click_SaveGuildList");
			// Stops the timer even if it never found the dialog, since the tick stops it only
			// after finding one.
			answer.Stop();
			// One line per member of guild 21: the vk.com link, then two space-separated values
			// from the view reply.
			Assert.Equal(new[] { "http://vk.com/id10 1 300", "http://vk.com/id11 2 150", "http://vk.com/id12 3 20" }, File.ReadAllLines(file));
			File.Delete(file);
		}

		[Fact]
		public void DungeonsShowGuildWinsNodesLeftAndCampRatings()
		{
			// Filled by Load without any press: each camp's name and its second column.
			Assert.Equal(new[] { "Карцер 3", "Лазарет 1" }, Field<ListView>("lstDungeon").Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
			ListView nodes = Field<ListView>("lstDungeonNodes");
			Assert.Equal(new[] { "Дверь карцера 0", "Надзиратель 2", "Начальник карцера 3" }, nodes.Items.Cast<ListViewItem>().Select(i => i.Text + " " + i.SubItems[1].Text));
			// Nodes with 0, 2 and 3 left are coloured LightGray, LightSteelBlue and DarkRed.
			Assert.Equal(new[] { "LightGray", "LightSteelBlue", "DarkRed" }, nodes.Items.Cast<ListViewItem>().Select(i => i.BackColor.Name));

			// The double-click handler is expected to read the focused row, so Focused is set. It
			// queues a node entry in listBox1.
			nodes.Items[1].Focused = true;
			Press("lstDungeonNodes_DoubleClick");
			var queued = (MainForm.BossQueue)Field<ListBox>("listBox1").Items[0];
			Assert.Equal("node 2 Надзиратель", queued.type + " " + queued.id + " " + queued.name);

			// With chkInfoFromDungeon ticked, column 6 is headed Захватов and row 2 carries the
			// dungeon figures in columns 6 to 8.
			Field<CheckBox>("chkInfoFromDungeon").Checked = true;
			ListView list = Members();
			Assert.Equal("Захватов", list.Columns[6].Text);
			Assert.Equal(new[] { "1", "4", "12000", "3" }, new[] { 1, 6, 7, 8 }.Select(c => list.Items[2].SubItems[c].Text));
			Assert.StartsWith("Лагерь: Карцер начат ", Field<Label>("lblTotalDailyGuildDamage").Text);
		}

		[Fact]
		public void CampMenuStartsTheClickedCamp()
		{
			ListView camps = Field<ListView>("lstDungeon");
			// Creates the window first, so selecting the row takes effect.
			camps.Handle.ToString();
			camps.Items[1].Selected = true;

			// A right click at (5,5) makes the handler build and show the camp menu.
			Call("lstDungeon_MouseClick", camps, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
			// The menu is made and shown by the handler; Mono's ToolStripManager keeps every tool strip.
			var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			var menu = strips.Select(w => w.Target).OfType<ContextMenuStrip>().Last(m => m.Visible);
			// Single fails if the menu has no item for Лазарет, the camp in the selected row 1, or
			// has several.
			var served = standIn.Served(() => menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Напасть на лагерь Лазарет").PerformClick());
			menu.Close();
			Application.DoEvents();

			// The request must carry the dungeon id from row 1's Tag.
			Assert.StartsWith("guild.startDungeon user=1 dungeon=" + ((MainForm.Dungeon)camps.Items[1].Tag).id, served[0]);
			Assert.Contains("Напали на лагерь Лазарет :0", Log);
		}

		[Fact]
		public void DefenseSpellIsBoughtInTheChosenAmount()
		{
			// Fills cbDefenseSpells. Index 1 is expected to send spell=2, logged as Засов.
			Call("RefreshDefenseSpell");
			Field<ComboBox>("cbDefenseSpells").SelectedIndex = 1;
			Field<NumericUpDown>("nDefenseSpell").Value = 3;

			var served = standIn.Served(() => Press("btnBuyDefenseSpell_Click"));

			Assert.StartsWith("guild.buyDungeonDefenseSpell spell=2 user=1 amount=3", served[0]);
			// After the purchase, the profile is read again with getInfo.
			Assert.Contains(served, l => l.StartsWith("getInfo "));
			Assert.Contains("Покупка Засов:3 : 0", Log);
		}

		/// <summary>
		/// Lists a control's descendants depth first, each before its own children; the dialog's
		/// nested combo and button are found this way.
		/// </summary>
		static IEnumerable<Control> All(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
	}
}
