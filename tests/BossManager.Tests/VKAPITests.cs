using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Jobs 8, 9 and the guild group check: the Friends tab through the VK API (stubs/vk.py) and the
	/// game models of friends read with getInfo, against the stand-in.
	/// </summary>
	[Collection("standin")]
	public class VKAPITests : IDisposable, IClassFixture<VKAPITests.FormFixture>
	{
		/// <summary>
		/// OnLoad reads the reference data into static lists without emptying them, once per program
		/// run; they are emptied before the shared window here starts and after the last test, so a
		/// later full start in this test run works too.
		/// </summary>
		public sealed class FormFixture : IDisposable
		{
			public static void ClearReferenceData()
			{
				// Visits every static field of MainForm and clears it if it is a dictionary; for a
				// field whose type is nested in MainForm, the dictionaries among that object's
				// public fields are cleared as well. Lists and other collections are left as they
				// are.
				foreach (FieldInfo fi in typeof(MainForm).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				{
					object v = fi.GetValue(null);
					(v as System.Collections.IDictionary)?.Clear();
					if (v != null && fi.FieldType.DeclaringType == typeof(MainForm))
						foreach (FieldInfo f2 in fi.FieldType.GetFields())
							(f2.GetValue(v) as System.Collections.IDictionary)?.Clear();
				}
			}

			public void Dispose()
			{
				// No test may have opened the window, in which case there is nothing to close.
				if (form != null)
					form.Close();
				form = null;
				ClearReferenceData();
			}
		}

		readonly StandInFixture standIn;
		/// <summary>One shown main window for all the tests here: OnLoad reads the reference data once per run.</summary>
		static MainForm form;

		public VKAPITests(StandInFixture standIn)
		{
			this.standIn = standIn;
			VKAPI.ApiUrl = "http://" + MainForm.ip + "/method/";
			VKAPI.OAuthUrl = "http://" + MainForm.ip + "/oauth/";
			// Reset before each test because one test turns the API off and the caches keep
			// answers from earlier tests.
			VKAPI.useVKAPI = true;
			VKAPI.Models.Clear();
			VKAPI.ClearFriendStatusCache();
		}

		public void Dispose()
		{
			Program.bAutoLogon = false;
			// Turned back on here as well, after the test that switches it off.
			VKAPI.useVKAPI = true;
		}

		T F<T>(string name)
		{
			return StartTests.Field<T>(form, name);
		}

		object Run(string name, params object[] args)
		{
			// Finds public and non-public instance methods by name; an overloaded name makes
			// GetMethod throw.
			return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
		}

		string[] Uids()
		{
			// Column 1 of each friend row holds the uid.
			return F<ListView>("lstFriends").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
		}

		int VkRequests(string method)
		{
			// The server logs VK calls as "vk /method/<name> " followed by the parameters.
			return File.ReadAllLines(standIn.LogFile).Count(l => l.StartsWith("vk /method/" + method + " "));
		}

		/// <summary>The program started with /autologon and the Friends tab opened (VK login, lists).</summary>
		void OpenFriendsTab()
		{
			// Only the first call builds and shows the window; later calls reuse it and just reset
			// the tab and the list type.
			if (form == null)
			{
				string dir = Path.Combine(Path.GetTempPath(), "vk-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(dir);
				Environment.CurrentDirectory = dir;
				Program.bAutoLogon = true;
				Program.bNoCheckUpdate = true;
				Program.cmdUID = "1";
				Program.cmdAuth = "key";
				Program.cmdIP = MainForm.ip;
				// Emptied so that the window's OnLoad refills the static dictionaries without
				// keeping older entries.
				FormFixture.ClearReferenceData();
				form = StartTests.NewForm();
				form.Show();
				Application.DoEvents();
			}
			// Set again because other tests' NewForm replaces MainForm.mainForm with a different
			// form.
			MainForm.mainForm = form;
			F<TabControl>("tabControl1").SelectedTab = F<TabPage>("tabPage5");
			Application.DoEvents();
			// Every test begins from the Requests list, whichever list an earlier test left
			// selected.
			SelectType(MainForm.FriendsType.Requests);
		}

		void SelectType(MainForm.FriendsType type)
		{
			// Relies on the combo's item order matching the FriendsType values.
			F<ComboBox>("cbFriendsType").SelectedIndex = (int)type;
			Application.DoEvents();
		}

		[Fact]
		public void FriendsTabShowsEachListFromVK()
		{
			OpenFriendsTab();

			Assert.True(F<bool>("isVKLogin"));
			Assert.Equal(new[] { "Тюряга", "Бригада" }, F<ListView>("lstFriendsLists").Items.Cast<ListViewItem>().Select(i => i.Text));
			Assert.Equal(new[] { "9", "10" }, Uids());
			SelectType(MainForm.FriendsType.Friends);
			Assert.Equal(new[] { "2", "3", "4", "5", "6", "7", "8" }, Uids());
			Assert.Equal("* Сергей Третий", F<ListView>("lstFriends").Items[1].SubItems[2].Text);
			SelectType(MainForm.FriendsType.Followers);
			Assert.Equal(new[] { "13", "14" }, Uids());
			// The Members list reads a group id from txtGroupID, and further down UserFriends
			// reads a user id from the same box.
			F<TextBox>("txtGroupID").Text = "100";
			SelectType(MainForm.FriendsType.Members);
			Assert.Equal(new[] { "2", "9", "17", "18", "19" }, Uids());
			// The fifth member row shows "deactivated" in column 3.
			Assert.Equal("deactivated", F<ListView>("lstFriends").Items[4].SubItems[3].Text);
			F<TextBox>("txtGroupID").Text = "5";
			SelectType(MainForm.FriendsType.UserFriends);
			Assert.Equal(new[] { "1", "6", "20" }, Uids());
			SelectType(MainForm.FriendsType.OutRequests);
			Assert.Equal(new[] { "11", "12" }, Uids());
		}

		[Fact]
		public void ScanMarksGroupMembersBadAndTheRestGoodByTheirGameModel()
		{
			OpenFriendsTab();
			F<ComboBox>("cbScanType").SelectedIndex = 0;
			F<CheckBox>("chkGroupMember").Checked = true;
			F<TextBox>("txtGroupMember").Text = "100";
			F<CheckBox>("chkRating").Checked = true;
			// Scan settings: players in group 100 are bad, and the rest are judged by a rating
			// threshold of 10000.
			F<NumericUpDown>("nRaiting").Value = 10000;

			// Called directly on the test thread, so the scan has finished before the assertions
			// run.
			form.ScanThreadStart(form);

			Assert.Equal("В ЧС - 2 человек", F<Label>("lblBL").Text);
			// Of the Requests rows 9 and 10, player 9 is in group 100 (members 2, 9, 17, 18, 19)
			// and so is bad; 10 is not, and its model's rating of 12500 meets 10000, so it is
			// good.
			Assert.Equal(new[] { "9" }, MainForm.listBadUsers.Select(u => u.uid));
			Assert.Equal(new[] { "10" }, MainForm.listGoodUsers.Select(u => u.uid));
			Assert.Equal("состоит в группе", F<ListView>("lstFriends").Items[0].SubItems[4].Text);
			Assert.Equal("ok", F<ListView>("lstFriends").Items[1].SubItems[4].Text);
			Assert.Equal(12500, VKAPI.Models["10"].rating);
		}

		[Fact]
		public void ScanByMutualFriendsDeletesOnlyFriendsWithFewer()
		{
			OpenFriendsTab();
			SelectType(MainForm.FriendsType.Friends);
			F<ComboBox>("cbScanType").SelectedIndex = 0;
			F<CheckBox>("chkGroupMember").Checked = false;
			F<CheckBox>("chkRating").Checked = false;
			F<CheckBox>("chkMutualsCount").Checked = true;
			// Friends with fewer than 3 mutual friends count as bad; the first row, uid 2, shows
			// its count of 2 in column 4.
			F<NumericUpDown>("nMutualsCount").Value = 3;
			try
			{
				form.ScanThreadStart(form);
				// Served captures only the requests that the delete pass sends, so earlier scan
				// requests are not included.
				var served = standIn.Served(() => form.DeleteBadThreadStart(form.Handle));

				Assert.Equal(new[] { "2", "5", "6", "7" }, MainForm.listBadUsers.Select(u => u.uid));
				Assert.Equal("мало общих - 2", F<ListView>("lstFriends").Items[0].SubItems[4].Text);
				// The server logs parameters as a Python dict, so the regex pulls each deleted uid
				// out of "'user_id': '<n>'".
				Assert.Equal(new[] { "2", "5", "6", "7" }, served.Where(l => l.StartsWith("vk /method/friends.delete ")).Select(l => Regex.Match(l, "'user_id': '(\\d+)'").Groups[1].Value));
			}
			finally { F<CheckBox>("chkMutualsCount").Checked = false; }
		}

		[Fact]
		public void AddGoodSendsRequestsAndDeleteBadRemovesFromFriends()
		{
			OpenFriendsTab();
			SelectType(MainForm.FriendsType.Requests);
			var items = F<ListView>("lstFriends").Items;
			// Row 1 (uid 10) goes on the good list and row 0 (uid 9) on the bad list.
			MainForm.listGoodUsers.Add((VKAPI.UserInfo)items[1].Tag);
			MainForm.listBadUsers.Add((VKAPI.UserInfo)items[0].Tag);

			form.AddGoodThreadStart(form.Handle);
			form.DeleteBadThreadStart(form.Handle);

			// After the calls the status cache holds an outgoing request for 10 and no friendship
			// for 9.
			Assert.Equal(VKAPI.FriendStatus.OutRequest, VKAPI.areFriendsCache("10"));
			Assert.Equal(VKAPI.FriendStatus.NotFriend, VKAPI.areFriendsCache("9"));
			Assert.Contains(File.ReadAllLines(standIn.LogFile), l => l.StartsWith("vk /method/friends.delete ") && l.Contains("'user_id': '9'"));
		}

		[Fact]
		public void WhiteListShowsTheImportedIdsAndScreenNamesByName()
		{
			OpenFriendsTab();
			MainForm.WhiteList.Clear();
			// One screen name and one numeric id; each row must show the resolved full name.
			MainForm.WhiteList.AddRange(new[] { "zek4", "3" });

			Run("RefreshWhiteList");

			Assert.Equal(new[] { "Алексей Четвёртый", "Сергей Третий" }, F<ListView>("lstWhiteList").Items.Cast<ListViewItem>().Select(i => i.Text));
			// WhiteList is static; cleared so later tests start without these entries.
			MainForm.WhiteList.Clear();
		}

		[Fact]
		public void SearchFriendSelectsTheRowWithTheName()
		{
			OpenFriendsTab();
			SelectType(MainForm.FriendsType.Friends);

			// Setting the text runs the search, which selects the row whose name matches, here uid
			// 5.
			F<TextBox>("txtFriend").Text = "Дмитрий";

			Assert.Equal("5", F<ListView>("lstFriends").SelectedItems[0].SubItems[1].Text);

			// "еще" from the last row finds nothing further and keeps the selection.
			ListViewItem last = F<ListView>("lstFriends").Items.Cast<ListViewItem>().Last();
			F<ListView>("lstFriends").SelectedItems.Clear();
			last.Selected = true;
			// Searching on from the last row finds no further match, so the selection must stay on
			// that row.
			Run("btnSearchFriendNext_Click", form, EventArgs.Empty);
			Assert.Same(last, F<ListView>("lstFriends").SelectedItems[0]);
		}

		[Fact]
		public void FriendsModelIsReadFromTheGameAndCachedForExport()
		{
			// Needs no tab: a fresh form is logged on with the getInfo reply so the game can be
			// asked about friends. OpenFriendsTab later sets mainForm back to the shared window.
			StartTests.NewForm();
			MainForm.mainForm.Load(StartTests.GetInfo());
			bool bError = false;
			VKAPI.UserInfo ui = VKAPI.getUser("3");

			// bError is passed by ref and must stay false for a successful read.
			VKAPI.FriendModel fm = VKAPI.GetFriendsModel(ui, ref bError);

			Assert.False(bError);
			Assert.Same(fm, VKAPI.Models["3"]);
			Assert.Equal("Тестовый Зэк", fm.name);
			Assert.Equal("Бригада Тестовая", fm.guildName);
			Assert.Equal("Шестёрка", fm.guildRankName);
			Assert.Equal("Иван Первый", fm.guildLeader.FullName);
			Assert.Equal(57, fm.bosses["1"]);
			// A second call returns the object cached in VKAPI.Models instead of reading it again.
			Assert.Same(fm, VKAPI.GetFriendsModel(ui, ref bError));
		}

		[Fact]
		public void UserInfoWindowShowsTheFriendsProfileAndStatus()
		{
			OpenFriendsTab();
			SelectType(MainForm.FriendsType.Friends);
			F<ListView>("lstFriends").Items[1].Selected = true;
			VKAPI.UserInfo ui = (VKAPI.UserInfo)F<ListView>("lstFriends").Items[1].Tag;

			using (UserInfoForm uif = new UserInfoForm(ui, false, true, "", null))
			{
				// LoadData is invoked directly, without showing the window.
				typeof(UserInfoForm).GetMethod("LoadData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(uif, null);
				T Of<T>(string name) => (T)typeof(UserInfoForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(uif);

				Assert.Equal("Сергей Третий", uif.Text);
				Assert.Equal("друг", Of<Label>("lblFriendStatus").Text);
				Assert.Equal(("сижу", "3"), (Of<Label>("lblActivity").Text, Of<Label>("lblMutual").Text));
				Assert.NotNull(Of<PictureBox>("photo").Image);
			}
		}

		[Fact]
		public void UserInfoWindowShowsTheGuildOfAPlayerLoadedAfterAGuildlessOne()
		{
			OpenFriendsTab();
			// Removes the playerGuild element; Singleline lets .* run across line breaks.
			string guildless = Regex.Replace(StartTests.GetInfo(), "<playerGuild>.*</playerGuild>", "", RegexOptions.Singleline);

			// An id that VK does not know opens an empty window.
			using (UserInfoForm unknown = new UserInfoForm("999"))
				typeof(Form).GetMethod("OnLoad", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(unknown, new object[] { EventArgs.Empty });

			UserInfoForm uif = null;
			// Only the constructor runs behind the relay, so player 4 is built from the guildless
			// getInfo reply while every other request reaches the server unchanged.
			StandInFixture.With(new Dictionary<string, string> { { "getInfo", guildless } }, () => uif = new UserInfoForm("4"));
			using (uif)
			{
				T Of<T>(string name) => (T)typeof(UserInfoForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(uif);
				uif.Show();
				Assert.False(Of<Label>("lblGuildRank").Visible);

				Of<TextBox>("txtUID").Text = "3";
				// Player 3 is then loaded through the normal reply, and the guild controls must
				// become visible again.
				typeof(UserInfoForm).GetMethod("btnShowInfo_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(uif, new object[] { uif, EventArgs.Empty });

				Assert.True(Of<Label>("lblGuildRank").Visible);
				Assert.Equal("Иван Первый", Of<LinkLabel>("linkGuildLeader").Text);
			}
		}

		[Fact]
		public void GiftScanListsSendersAndAcceptsTheirGifts()
		{
			OpenFriendsTab();
			SelectType(MainForm.FriendsType.Gift);
			// The Gift list shows the senders 2 and 3.
			Assert.Equal(new[] { "2", "3" }, Uids());
			F<RadioButton>("radioAcceptGifts0").Checked = true;

			// Runs the gift scan on the test thread, so its requests have all been made when the
			// log is read.
			form.ScanThreadStartGift(form);

			Assert.Equal("подарки приняты", F<ListView>("lstFriends").Items[0].SubItems[4].Text);
			Assert.Contains(File.ReadAllLines(standIn.LogFile), l => l.StartsWith("gifts.accept "));
		}

		[Fact]
		public void GiftListStopsAtAnEmptyInboxPage()
		{
			OpenFriendsTab();
			List<string> pages = null;

			// Should the list go on past the empty page, the stand-in's own inbox ends it after 5 s.
			using (new System.Threading.Timer(_ => MainForm.ip = "127.0.0.1:" + standIn.Port, null, 5000, System.Threading.Timeout.Infinite))
				pages = StandInFixture.With(new Dictionary<string, string> { { "gifts.getInbox", "[]" } }, () => form.GetGiftUsersList());

			Assert.Single(pages);
		}

		[Fact]
		public void GuildGroupCheckReadsTheGroupsMembers()
		{
			// A VK login comes first so that the group calls below can run.
			Assert.True(VKAPI.Login());

			Assert.Equal(new[] { "2", "9", "17", "18", "19" }, VKAPI.getGroupMembers("100").Select(u => u.uid));
			// Group 404 gives null rather than an empty list.
			Assert.Null(VKAPI.getGroupMembers("404"));
		}

		[Fact]
		public void GetUsersKeepsInputOrderAndDropsUnknownIds()
		{
			// 999 is dropped, screen name zek5 resolves to uid 5, and the results keep the input
			// order.
			Assert.Equal(new[] { "7", "2", "5" }, VKAPI.getUsers(new[] { "7", "999", "2", "zek5" }).Select(u => u.uid));
		}

		[Fact]
		public void WithVKApiOffNothingIsAskedAndListsAreEmptyNotNull()
		{
			VKAPI.useVKAPI = false;
			// The number of VK lines before the calls; it must be the same afterwards, so none of
			// the calls reached VK.
			int before = File.ReadAllLines(standIn.LogFile).Count(l => l.StartsWith("vk "));

			Assert.False(VKAPI.Login());
			Assert.Empty(VKAPI.getBlackList());
			Assert.Equal("", VKAPI.GetBoard("54558199", "28467394"));
			Assert.Empty(VKAPI.getLists());
			Assert.Null(VKAPI.getFriendsAll());
			// With the API off, getUsers still returns one entry carrying the given uid.
			Assert.Equal("5", VKAPI.getUsers(new List<string> { "5" })[0].uid);
			Assert.Equal(before, File.ReadAllLines(standIn.LogFile).Count(l => l.StartsWith("vk ")));
		}

		[Fact]
		public void FriendStatusComesFromVKAndIsCachedPerUser()
		{
			// The cache was emptied in the constructor, so an unknown uid reports Error.
			Assert.Equal(VKAPI.FriendStatus.Error, VKAPI.areFriendsCache("11"));

			var st = VKAPI.areFriends(new List<string> { "2", "9", "11", "20" });

			// The order 2, 9, 11, 20 of the request is expected back in the order of the
			// dictionary's values.
			Assert.Equal(new[] { VKAPI.FriendStatus.Friend, VKAPI.FriendStatus.InRequest, VKAPI.FriendStatus.OutRequest, VKAPI.FriendStatus.NoFriend }, st.Values.ToArray());
			Assert.Equal(VKAPI.FriendStatus.OutRequest, VKAPI.areFriendsCache("11"));
		}

		[Fact]
		public void UsersFromSeparateRepliesAreEqualByUid()
		{
			var list = new List<VKAPI.UserInfo>(VKAPI.getUsers(new[] { "3", "4" }));

			// Objects from separate replies, one fetched by screen name, compare equal when their
			// uids match, so Contains and Remove find them.
			Assert.Contains(VKAPI.getUser("zek3"), list);
			Assert.True(list.Remove(VKAPI.getUser("4")));
		}

		[Fact]
		public void FriendsAddReportsVKsErrorAndResetsItOnTheNextCall()
		{
			Assert.True(VKAPI.Login());
			string resp = null;
			int code = -1;
			string text = "";

			// The server answers the add for 15 with error 175; the next call, for 16, must put
			// code back to -1 and return "1" in resp.
			VKAPI.friendsAdd("15", "привет", ref resp, ref code, ref text);
			Assert.Equal(175, code);
			VKAPI.friendsAdd("16", "привет", ref resp, ref code, ref text);

			Assert.Equal(-1, code);
			Assert.Equal("1", resp);
		}
	}
}
