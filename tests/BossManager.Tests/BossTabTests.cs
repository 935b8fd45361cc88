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
	/// Job 3 (tab "Боссы"): the attack queue and Start, hits, buying spells and keys, the attack list
	/// save/load and buffs, each through the button handlers that InitializeComponentPart2 attaches.
	/// </summary>
	[Collection("standin")]
	public class BossTabTests : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		readonly StandInFixture standIn;
		readonly MainForm form;

		public BossTabTests(StandInFixture standIn)
		{
			this.standIn = standIn;
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			// LoadData also fills this without clearing it (NewForm empties the others).
			MainForm.guildInfo.levels.Clear();
			form = StartTests.NewForm();
			// Reading Handle creates the window, so messages posted to the form have a window to
			// reach.
			IntPtr h = form.Handle;
			Assert.True(form.Load(StartTests.GetInfo()));
		}

		public void Dispose()
		{
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			form.Dispose();
		}

		T Field<T>(string name) => StartTests.Field<T>(form, name);

		void Press(string handler)
		{
			// The handlers take (sender, EventArgs); Any also finds the private ones, and the form
			// is passed as the sender.
			typeof(MainForm).GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });
			// Handles the messages the handler posted before the test goes on.
			Application.DoEvents();
		}

		/// <summary>
		/// All log lines are joined with newlines so that Assert.Contains can search for a phrase
		/// in any line.
		/// </summary>
		string Log => string.Join("\n", Field<ListView>("lstLog").Items.Cast<ListViewItem>().Select(i => i.Text));

		/// <summary>Double-clicks the boss in the bosses list, which queues it.</summary>
		void Queue(string boss)
		{
			ListView listView1 = Field<ListView>("listView1");
			// First throws if no item has this text; the double-click handler acts on the focused
			// item.
			listView1.Items.Cast<ListViewItem>().First(i => i.Text == boss).Focused = true;
			Press("listView1_DoubleClick");
		}

		[Fact]
		public void StartAttacksTheQueuedBossPollsItsBattleToTheResultThenStopsOnAnEmptyQueue()
		{
			Queue("Бугор");
			ListBox listBox1 = Field<ListBox>("listBox1");
			// The default mode adds nothing after the name and the space; the save test shows "Б"
			// once the mode is cool.
			Assert.Equal("Бугор ", listBox1.Items[0].ToString());
			Field<NumericUpDown>("nBattleRefreshPeriod").Value = 1;
			// Stops a fight that never ends.
			var stop = new System.Windows.Forms.Timer { Interval = 60000 };
			// A Windows Forms timer ticks only while messages are pumped; after 60 s it presses
			// Stop so that an endless fight cannot hang the test.
			stop.Tick += (s, e) => Press("btStop_Click");
			stop.Start();

			var served = standIn.Served(() => Press("btStartF_Click"));
			// Stopped so that it cannot press Stop during later tests.
			stop.Stop();

			// Бугор has id 2, as the load test shows. Exactly one startBattle request is expected,
			// in simple mode.
			Assert.Single(served, l => l.StartsWith("startBattle ") && l.Contains("boss_id=2") && l.Contains("mode=simple") && l.Contains("type=boss"));
			Assert.Empty(listBox1.Items);
			Assert.Contains("Бугор: simple: Бой начат", Log);
			// The other players of the guild beat the boss in the polls that follow.
			Assert.Contains("Босс Бугор - победа", Log);
			// This is logged when the queue is empty; the run then ends and the start and stop
			// buttons switch back.
			Assert.Contains("Никого нет", Log);
			Assert.True(Field<Button>("btStartF").Enabled);
			Assert.False(Field<Button>("btStop").Enabled);
		}

		[Fact]
		public void HitButtonHitsTheBossOfTheBattleAndRetreatEndsItAsALoss()
		{
			Queue("Шнырь Петя");
			// Opens the queued battle directly, with null sender and EventArgs, without running
			// the start loop.
			typeof(MainForm).GetMethod("StartBoss", Any).Invoke(form, new object[] { null, null });

			var served = standIn.Served(() => Press("btnHitSpell1_Click"));
			// GetBoss reloads the battle, and that fills lblMyDamage and lblBattleTime.
			typeof(MainForm).GetMethod("GetBoss", Any).Invoke(form, null);

			// Spell 1, amount 1, against boss 1 (Шнырь Петя, as the load test shows).
			Assert.Contains(served, l => l.StartsWith("hitBoss ") && l.Contains("spell_id=1 amount=1 boss_id=1"));
			Assert.Contains("глаз:1:15 Удар прошёл", Log);
			Assert.Equal("15", Field<Label>("lblMyDamage").Text);
			// The battle's time left: the stand-in's battles last 8 hours.
			Assert.InRange(TimeSpan.Parse(Field<Label>("lblBattleTime").Text), TimeSpan.FromHours(7.99), TimeSpan.FromHours(8));
			// After the retreat, the next GetBoss reports the battle as lost. The number is
			// formatted with "#,#" in the current culture, so its group separator matches the log.
			typeof(MainForm).GetMethod("RetreatBattle", Any).Invoke(form, new object[] { false });
			typeof(MainForm).GetMethod("GetBoss", Any).Invoke(form, null);
			Assert.Contains("Босс Шнырь Петя - проигрыш (" + 685.ToString("#,#") + ")", Log);
		}

		[Fact]
		public void RestoreBuysBackTheFourBaseHitsForFree()
		{
			var served = standIn.Served(() => Press("btnBuySpell1_Click"));

			// Lists the spell_id of each free buy in the order it was served; Substring(9) skips
			// the "spell_id=" prefix.
			Assert.Equal(new[] { "7", "1", "3", "2" }, served.Where(l => l.StartsWith("buySpell ") && l.Contains("buy_type=free"))
				.Select(l => l.Split(' ').First(p => p.StartsWith("spell_id=")).Substring(9)));
			Assert.Contains("удар восстановлен", Log);
		}

		[Fact]
		public void BuyKeyBuysTheCountOfTheChosenKey()
		{
			// Index 3 of the key list is key 6 (the order is 1, 2, 3, 6, 7, 8, then the chest race
			// key).
			Field<ComboBox>("cbBossKey").SelectedIndex = 3;
			Field<NumericUpDown>("nKeyCount").Value = 2;

			var served = standIn.Served(() => Press("btnBuyKey_Click"));

			// A count of 2 gives two separate buyKey requests.
			Assert.Equal(2, served.Count(l => l.StartsWith("buyKey key_id=6 ")));
			Assert.Contains("Покупка ключа №6 - 2 шт.", Log);
		}

		[Fact]
		public void EveryKeyOfTheListSendsItsKeyId()
		{
			ComboBox cbBossKey = Field<ComboBox>("cbBossKey");
			Field<NumericUpDown>("nKeyCount").Value = 1;
			// The seventh entry goes to chestRace.buyKey with keyId=7 rather than key_id.
			Assert.Equal(7, cbBossKey.Items.Count);

			var served = standIn.Served(() =>
			{
				for (int i = 0; i < cbBossKey.Items.Count; i++)
				{
					cbBossKey.SelectedIndex = i;
					Press("btnBuyKey_Click");
				}
			});

			// "uyKey " matches both buyKey and chestRace.buyKey. Take(2) keeps the method and its
			// first parameter.
			Assert.Equal(new[] { "buyKey key_id=1", "buyKey key_id=2", "buyKey key_id=3", "buyKey key_id=6", "buyKey key_id=7", "buyKey key_id=8", "chestRace.buyKey keyId=7" },
				served.Where(l => l.Contains("uyKey ")).Select(l => string.Join(" ", l.Split(' ').Take(2))));
		}

		[Fact]
		public void SavedAttackListLoadsBackIntoTheQueue()
		{
			// Deleted so that the load can only read what this test saves.
			File.Delete("pbmattacklist.xml");
			Queue("Бугор");
			Queue("Шнырь Петя");
			ListBox listBox1 = Field<ListBox>("listBox1");
			// The list holds the BossQueue objects themselves, so changing them here changes what
			// is saved.
			MainForm.BossQueue second = (MainForm.BossQueue)listBox1.Items[1];
			second.mode = MainForm.BattleMode.cool;
			second.repeat1 = true;

			Press("btnSaveAttackList_Click");
			Press("btnSaveAttackForMissionList_Click");
			// The list is emptied first, so the load has to rebuild it from the file.
			Press("btClearFList_Click");
			Assert.Empty(listBox1.Items);
			Press("btnLoadAttackList_Click");

			var loaded = listBox1.Items.Cast<MainForm.BossQueue>().ToList();
			Assert.Equal(new[] { "2", "1" }, loaded.Select(b => b.id));
			Assert.Equal(new[] { "Бугор ", "Шнырь Петя Б" }, loaded.Select(b => b.ToString()));
			Assert.True(loaded[1].repeat1);
			// Both saves are expected to write the same content to their two files.
			Assert.Equal(File.ReadAllText("pbmattacklist.xml"), File.ReadAllText("pbmattackformissionlist.xml"));
		}

		[Fact]
		public void UseBuffActivatesTheChosenBuffAndRefreshes()
		{
			ComboBox cbBuffs = Field<ComboBox>("cbBuffs");
			// The combo holds Buff objects, and one is chosen by its id.
			cbBuffs.SelectedItem = cbBuffs.Items.Cast<MainForm.Buff>().First(b => b.id == "1");

			var served = standIn.Served(() => Press("btnUseBuff_Click"));

			Assert.StartsWith("useFlask flask_id=1 ", served[0]);
			// After the flask is used, a getInfo request refreshes the form.
			Assert.Contains(served, l => l.StartsWith("getInfo "));
			Assert.Contains("Активация Чифир : Активировано", Log);
		}
	}
}
