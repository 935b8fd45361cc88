using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Jobs 2, 4 and 17 and the boss-poll vote and buff buying of job 3: refresh, the poll vote, buying
	/// buffs, the quest bag, and the Combo tab (execute, solve, stop, first-cracked list). The stand-in
	/// knows one combo, солнышко then глаз, on bosses 2-4 (stubs/standin.py).
	/// </summary>
	[Collection("standin")]
	public class ProfileComboTests : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		readonly StandInFixture standIn;
		readonly MainForm form;
		readonly string oldDir = Environment.CurrentDirectory;
		readonly bool oldUseVK = VKAPI.useVKAPI;

		public ProfileComboTests(StandInFixture standIn)
		{
			this.standIn = standIn;
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			VKAPI.useVKAPI = false;
			// Solving saves the settings (btSave) into the working directory.
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "combo-" + Guid.NewGuid().ToString("N"))).FullName;
			form = StartTests.NewForm();
			IntPtr h = form.Handle;
			Assert.True(form.Load(StartTests.GetInfo()));
			// Executing a combo ends by starting the attack loop when its button is enabled, as after a manual run.
			Field<Button>("btStartF").Enabled = false;
		}

		public void Dispose()
		{
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			// The player's battle ends with the test, so the next one can start his.
			typeof(MainForm).GetMethod("RetreatBattle", Any).Invoke(form, new object[] { false });
			VKAPI.useVKAPI = oldUseVK;
			Environment.CurrentDirectory = oldDir;
			form.Dispose();
		}

		T Field<T>(string name) => StartTests.Field<T>(form, name);

		void Press(string handler)
		{
			typeof(MainForm).GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });
			Application.DoEvents();
		}

		string Log => string.Join("\n", Field<ListView>("lstLog").Items.Cast<ListViewItem>().Select(i => i.Text));

		/// <summary>The spell ids of the hits served, in order.</summary>
		static IEnumerable<string> Hits(List<string> served) =>
			served.Where(l => l.StartsWith("hitBoss ")).Select(l => l.Split(' ').First(p => p.StartsWith("spell_id=")).Substring(9));

		Dictionary<string, MainForm.BossPollOptions> Polls => Field<Dictionary<string, MainForm.BossPollOptions>>("bossPolls");

		void ComboOn(params string[] buttons)
		{
			foreach (string b in buttons)
				Press(b);
			Field<ComboBox>("cbComboBoss").SelectedIndex = 0;
			Field<ComboBox>("cbComboBossMode").SelectedIndex = 0;
			Field<ComboBox>("cbComboComboMode").SelectedIndex = 0;
		}

		[Fact]
		public void RefreshReloadsTheProfileAndTheBossPolls()
		{
			Field<Label>("lblEnergy").Text = "";
			Field<ListView>("lstRes").Items.Clear();

			// The server's wins and keys of boss 1 changed since logon.
			string info = StartTests.GetInfo().Replace("<droppedKeys>2</droppedKeys><winCount>57</winCount>", "<droppedKeys>4</droppedKeys><winCount>61</winCount>");
			List<string> answered = null;
			var served = standIn.Served(() => answered = StandInFixture.With(new Dictionary<string, string> { { "getInfo", info } }, () => Press("btRefresh_Click")));

			Assert.Single(answered);
			Assert.Equal(new[] { "effectPolls.getUpdate", "guild.getUpdate" },
				served.Select(l => l.Split(' ')[0]).Where(m => m == "getInfo" || m.EndsWith("getUpdate")));
			ListViewItem boss = Field<ListView>("listView1").Items.Cast<ListViewItem>().Single(i => ((MainForm.BossInfo)i.Tag).id == "1");
			Assert.Equal(("61/0", "4"), (boss.SubItems[2].Text, boss.SubItems[3].Text));
			Assert.Equal(Field<ListView>("listView1").Items.Count, Field<ComboBox>("cbChestRaceBoss").Items.Count);
			Assert.Equal("12", Field<Label>("lblEnergy").Text);
			Assert.Contains(Field<ListView>("lstRes").Items.Cast<ListViewItem>(), i => i.Text == "Шпроты" && i.SubItems[1].Text == "3");
			Assert.Equal((1000L, 250L, "1"), (Polls["1"].border, Polls["1"].votes, Polls["1"].optionId));
			Assert.NotEmpty(Field<ListView>("listBuffs").Items);
		}

		[Fact]
		public void ReloadingTheBossesListsEachBossOnceInTheRaceAndGuildMissionLists()
		{
			Press("lstSchedules_DoubleClick");

			int bosses = Field<ListView>("listView1").Items.Count;
			Assert.Equal((bosses, bosses), (Field<ComboBox>("cbChestRaceBoss").Items.Count, Field<ComboBox>("cbGuildMissionBoss").Items.Count));
		}

		[Fact]
		public void PollVoteSendsAllFlushTokensToTheBossOptionThenRefreshes()
		{
			typeof(MainForm).GetMethod("LoadFlushInfo", Any).Invoke(form, null);
			ListView listView1 = Field<ListView>("listView1");
			IntPtr h = listView1.Handle;
			listView1.Items.Cast<ListViewItem>().First(i => ((MainForm.BossInfo)i.Tag).id == "2").Selected = true;

			var served = standIn.Served(() => Press("voteFlush_Click"));

			Assert.Equal("bossPolls.addVotes user=1 amount=3 optionId=2 pollId=1", served[0]);
			Assert.Contains(served, l => l.StartsWith("getInfo "));
		}

		[Fact]
		public void LaterPollOfABossReplacesItsEarlierOption()
		{
			string reply = "{\"info\":{\"bossPolls\":[" +
				"{\"id\":\"7\",\"startTS\":1700000500,\"options\":[{\"id\":\"71\",\"bossId\":\"1\",\"border\":9,\"votes\":1}]}," +
				"{\"id\":\"5\",\"startTS\":1700000000,\"options\":[{\"id\":\"51\",\"bossId\":\"1\",\"border\":5,\"votes\":5}]}]}}";

			StandInFixture.With(new Dictionary<string, string> { { "effectPolls.getUpdate", reply } }, () => typeof(MainForm).GetMethod("LoadFlushInfo", Any).Invoke(form, null));

			Assert.Equal(("7", "71", 9L), (Polls["1"].pollId, Polls["1"].optionId, Polls["1"].border));
		}

		[Fact]
		public void BuyBuffBuysTheCountOfTheChosenFlaskThenRefreshes()
		{
			ComboBox cbBuffs = Field<ComboBox>("cbBuffs");
			cbBuffs.SelectedItem = cbBuffs.Items.Cast<MainForm.Buff>().First(b => b.id == "1");
			Field<NumericUpDown>("nBuffCount").Value = 2;
			Assert.True(Field<Button>("btnBuyBuff").Enabled);

			var served = standIn.Served(() => Press("btnBuyBuff_Click"));

			Assert.Equal("buyFlask flask_id=1 user=1 amount=2", served[0]);
			Assert.Contains(served, l => l.StartsWith("getInfo "));
			Assert.Contains("Чифир:2 : Куплено", Log);
		}

		[Fact]
		public void BuyingIsOffForABuffThePlayerHasNoFlaskOf()
		{
			ComboBox cbBuffs = Field<ComboBox>("cbBuffs");
			cbBuffs.SelectedItem = cbBuffs.Items.Cast<MainForm.Buff>().First(b => !MainForm.userInfo.playerFlasks.ContainsKey(b.id));

			Assert.False(Field<Button>("btnBuyBuff").Enabled);
		}

		[Fact]
		public void QuestBagSkipsTheThreeTasksThenClaimsIt()
		{
			var served = standIn.Served(() => Press("btnQuest_Click"));

			Assert.Equal(new[] { "quest.skip unit=3 task=0", "quest.skip unit=3 task=1", "quest.skip unit=3 task=2", "quest.claim unit=3" },
				served.Where(l => l.StartsWith("quest.")).Select(l => l.Replace(" user=1", "")));
			Assert.Contains("Открываем сумку гастролера 2:0", Log);
			Assert.Contains("Забрали сумку гастролера :0", Log);
			Assert.Contains(served, l => l.StartsWith("getInfo "));
		}

		[Fact]
		public void ClockTickOffersTheBagOnlyWhileTheProfileHasIt()
		{
			uint tick = (uint)typeof(MainForm).GetField("uUpdateTimeMessage", Any).GetValue(null);
			MainForm.PostMessage(form.Handle, tick, IntPtr.Zero, IntPtr.Zero);
			Application.DoEvents();
			Assert.Equal("Сумка гастролера доступна", Field<Label>("lblQuest").Text);
			Assert.True(Field<Button>("btnQuest").Enabled);

			MainForm.userInfo.quests.Remove("3");
			MainForm.PostMessage(form.Handle, tick, IntPtr.Zero, IntPtr.Zero);
			Application.DoEvents();
			Assert.Equal("Сумка гастролера недоступна", Field<Label>("lblQuest").Text);
			Assert.False(Field<Button>("btnQuest").Enabled);
		}

		[Fact]
		public void ExecuteStartsTheComboBattleAndHitsTheListUntilRewarded()
		{
			ComboOn("btHisCombo3_Click", "btHisCombo1_Click", "btHisCombo2_Click");

			var served = standIn.Served(() => Press("btComboExec_Click"));

			Assert.Contains(served, l => l.StartsWith("startBattle mode=simple combo=4 buff=0 boss_id=2 "));
			Assert.Equal(new[] { "3", "1" }, Hits(served));
			Assert.Contains(served, l => l.StartsWith("buySpell spell_id=3 ") && l.EndsWith("buy_type=free"));
			Assert.Contains("Комбо выполнено!", Log);
			Assert.True(Field<Button>("btComboExec").Enabled);
		}

		[Fact]
		public void ComboQueuedOnLyutyIsStartedAndPlayedByTheAttackLoop()
		{
			ComboOn("btHisCombo3_Click", "btHisCombo1_Click");
			Field<ComboBox>("cbComboBoss").SelectedIndex = 2;
			Field<NumericUpDown>("nBattleRefreshPeriod").Value = 1;
			// The "added to the queue" box is closed as soon as it shows.
			var ok = new Timer { Interval = 50 };
			ok.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList()) f.Close(); };
			ok.Start();
			Press("btnAddToQueue_Click");
			ok.Stop();
			// Stops a fight that never ends.
			var stop = new Timer { Interval = 60000 };
			stop.Tick += (s, e) => Press("btStop_Click");
			stop.Start();

			var served = standIn.Served(() => Press("btStartF_Click"));
			stop.Stop();

			Assert.Contains(served, l => l.StartsWith("startBattle mode=simple combo=10 buff=0 boss_id=4 "));
			Assert.Equal(new[] { "3", "1" }, Hits(served));
			Assert.Contains("Комбо выполнено!", Log);
			Assert.Contains("Босс Лютый - победа", Log);
		}

		[Fact]
		public void ExecuteStopsAtAWrongHit()
		{
			ComboOn("btHisCombo3_Click", "btHisCombo2_Click", "btHisCombo1_Click");

			var served = standIn.Served(() => Press("btComboExec_Click"));

			Assert.Equal(new[] { "3", "2" }, Hits(served));
			Assert.Contains("неправильный удар - 2 - ухо", Log);
			Assert.DoesNotContain("Комбо выполнено!", Log);
		}

		[Fact]
		public void ComboCostChargesARestoredHitOnlyWhenTheNextOneComes()
		{
			ComboOn("btHisCombo1_Click", "btHisCombo4_Click", "btHisCombo2_Click");

			Assert.Equal("1", Field<Label>("lblComboCost1").Text);
			Assert.Equal("5", Field<Label>("lblComboCost2").Text);
		}

		[Fact]
		public void SolveGuessesEachHitInTurnReplayingTheKnownOnesAfterAMiss()
		{
			Press("btLoad_Click"); // as OnLoad: the settings are saved only once loaded
			ComboOn();

			var served = standIn.Served(() => Press("btComboSolve_Click"));

			Assert.Equal(new[] { "2", "3", "2", "3", "3", "3", "1" }, Hits(served));
			Assert.Equal(new[] { "солнышко", "глаз" }, Field<ListBox>("lstComboList").Items.Cast<string>());
			Assert.Contains("комбо разгадано!", Log);
			Assert.True(File.Exists("pbmsettings.xml"));
		}

		[Fact]
		public void StopEndsTheRunningCombo()
		{
			ComboOn("btHisCombo3_Click", "btHisCombo1_Click");
			var stop = new Timer { Interval = 1 };
			stop.Tick += (s, e) => { stop.Stop(); typeof(MainForm).GetMethod("btnStopCombo_Click", Any).Invoke(form, new object[] { form, e }); };
			stop.Start();

			var served = standIn.Served(() => Press("btComboExec_Click"));

			Assert.True(Hits(served).Count() < 2);
			Assert.Contains("Выполнение комбо остановлено", Log);
			Assert.DoesNotContain("Комбо выполнено!", Log);
		}

		[Fact]
		public void FirstCrackedListShowsEachComboWithItsBossLevelAndCracker()
		{
			Press("btnResreshFirstCracked_Click");

			var rows = Field<ListView>("lstFirstCracked").Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
			Assert.Equal(new[] { MainForm.BossInfoList["2"].name + "|пацанское|2|3", MainForm.BossInfoList["3"].name + "|блатное|3|1" }, rows);
			Assert.NotEmpty(Field<Label>("lblFirstCrackedLoadTime").Text);
		}
	}
}
