using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Tab "Разное" (collide, expectorate, slot game, craft booster), the event job and the buffs: each
	/// button's handler is run on a MainForm against the stand-in, waiting for its worker thread.
	/// </summary>
	[Collection("standin")]
	public class MiscTests : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		readonly StandInFixture standin;
		MainForm form = new MainForm();
		readonly bool oldUseVK = VKAPI.useVKAPI;
		readonly object oldUserInfo = typeof(MainForm).GetField("userInfo", Any).GetValue(null);

		public MiscTests(StandInFixture standin)
		{
			this.standin = standin;
			MainForm.ip = "127.0.0.1:" + standin.Port;
			typeof(MainForm).GetField("id", Any).SetValue(null, "1");
			typeof(MainForm).GetField("auth_key", Any).SetValue(null, "key");
			VKAPI.useVKAPI = false;
			IntPtr h = form.Handle;
		}

		public void Dispose()
		{
			MainForm.ip = "127.0.0.1:" + standin.Port;
			VKAPI.useVKAPI = oldUseVK;
			typeof(MainForm).GetField("userInfo", Any).SetValue(null, oldUserInfo);
			form.Dispose();
		}

		T Get<T>(string name) => (T)typeof(MainForm).GetField(name, Any).GetValue(form);

		void Set(string control, decimal value) => Get<NumericUpDown>(control).Value = value;

		/// <summary>Presses the button's handler and waits for the worker thread it starts.</summary>
		void Press(string handler, string thread)
		{
			typeof(MainForm).GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });
			Wait(thread);
		}

		void Wait(string thread)
		{
			Thread t = Get<Thread>(thread);
			while (t != null && t.IsAlive)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			Thread.Sleep(50);
			Application.DoEvents();
		}

		string Log => string.Join("\n", Get<ListView>("lstLog").Items.Cast<ListViewItem>().Select(i => i.Text));

		[Fact]
		public void CollideVisitsTheUidCountTimes()
		{
			Get<TextBox>("txtCollideUID").Text = "42";
			Set("nCollideCount", 3);
			var served = standin.Served(() => Press("btnCollide_Click", "trCollide"));
			Assert.Equal(3, served.Count(l => l.StartsWith("collide ") && l.Contains("friend_uid=42")));
			Assert.Contains("Наезд на 42 (3): Наехали", Log);
			Assert.True(Get<Button>("btnCollide").Enabled);
		}

		[Fact]
		public void CollideStopsAtTheFirstRefusal()
		{
			Get<TextBox>("txtCollideUID").Text = "42";
			Set("nCollideCount", 3);
			int requests = StandInFixture.With(new Dictionary<string, string> { { "collide", "<result><response><code>1</code><msg>нельзя</msg></response></result>" } },
				() => Press("btnCollide_Click", "trCollide")).Count;
			Assert.Equal(1, requests);
			Assert.Contains("Наезд на 42 (1): нельзя", Log);
		}

		[Fact]
		public void ExpectorateVotes2ToEveryUidOfTheList()
		{
			Get<TextBox>("txtUIDList").Text = "5\r\n\r\n6";
			var served = standin.Served(() => Press("btnExpectorate_Click", "trExpectorate"));
			var votes = served.Where(l => l.StartsWith("voteForFriend ") && l.Contains("vote=2")).ToList();
			Assert.Equal(2, votes.Count);
			Assert.Contains("friend_uid=5", votes[0]);
			Assert.Contains("friend_uid=6", votes[1]);
			Assert.Contains("6 - Голос засчитан", Log);
		}

		[Fact]
		public void ExpectorateGoesOnAfterARefusedVote()
		{
			Get<TextBox>("txtUIDList").Text = "5\r\n6";
			int requests = StandInFixture.With(new Dictionary<string, string> { { "voteForFriend", "<result><response><code>1</code><msg>уже</msg></response></result>" } },
				() => Press("btnExpectorate_Click", "trExpectorate")).Count;
			Assert.Equal(2, requests);
		}

		[Fact]
		public void DailyVoteQueueVotesAndRotatesTheList()
		{
			Get<TextBox>("txtUIDList").Text = "5\r\n6\r\n7";
			var served = standin.Served(() => form.ProcessVote2Queue(1));
			Assert.Single(served, l => l.StartsWith("voteForFriend ") && l.Contains("friend_uid=5") && l.Contains("vote=2"));
			Assert.Equal(new[] { "6", "7", "5" }, Get<TextBox>("txtUIDList").Lines);
		}

		[Fact]
		public void SlotGamePlaysCountGamesAtTheStake()
		{
			Set("nSlotGameCount", 2);
			Set("nSlotGameCost", 3);
			var served = standin.Served(() => Press("btnSlotGamePlay_Click", "trSlotGamePlay"));
			Assert.Equal(2, served.Count(l => l.StartsWith("slotGame.play ") && l.Contains("bet=3")));
			Assert.Contains("Фартовый, ставка 3", Log);
		}

		[Fact]
		public void DailySlotGameSpendsTheGreenMatches()
		{
			var info = (UserInfo)FormatterServices.GetUninitializedObject(typeof(UserInfo));
			info.energySlotGame = 5;
			typeof(MainForm).GetField("userInfo", Any).SetValue(null, info);
			Set("nSlotGameCost", 2);
			var served = standin.Served(() => { form.SlotGamePlay(); Wait("trSlotGamePlay"); });
			Assert.Equal(2, served.Count(l => l.StartsWith("slotGame.play ") && l.Contains("bet=2")));
		}

		[Fact]
		public void RedAndPinkMatchesAreExchanged()
		{
			Set("nRedMatch", 2);
			Set("nPinkMatch", 1);
			var served = standin.Served(() =>
			{
				Press("btnRedMastchExchange_Click", "trRedMatchExchange");
				Press("btnPinkMastchExchange_Click", "trPinkMatchExchange");
			});
			Assert.Equal(2, served.Count(l => l.StartsWith("slotGame.exchange ") && l.Contains("type=red")));
			Assert.Equal(1, served.Count(l => l.StartsWith("slotGame.exchange ") && l.Contains("type=pink")));
			Assert.Contains("Слили спички (розовые)", Log);
		}

		[Fact]
		public void CraftBoosterIsBoughtOneAtATime()
		{
			MainForm.Buff old;
			MainForm.BuffsList.TryGetValue("16", out old);
			MainForm.BuffsList["16"] = new MainForm.Buff { id = "16", name = "Ствол" };
			Set("nCrafrCount", 2);
			var served = standin.Served(() => Press("btnCraftBuyBooster_Click", "trCraftBuyBooster"));
			if (old != null) MainForm.BuffsList["16"] = old; else MainForm.BuffsList.Remove("16");
			Assert.Equal(2, served.Count(l => l.StartsWith("buyFlask ") && l.Contains("flask_id=16") && l.Contains("amount=1")));
			Assert.Contains("Ствол:1 : Куплено", Log);
		}

		[Fact]
		public void NothingToDoEndsWithoutAFault()
		{
			foreach (string f in new[] { "fatal_CraftBuyBoosterThreadStart.log", "fatal_ExpectorateThreadStart.log" })
				File.Delete(f);
			Set("nCrafrCount", 0);
			Get<TextBox>("txtUIDList").Text = "";
			// The progress bars divide by their range only once they have their window.
			foreach (string bar in new[] { "prCraftBuyBooster", "progressBarExpectorate" })
				Get<Control>(bar).Handle.ToString();

			var served = standin.Served(() =>
			{
				Press("btnCraftBuyBooster_Click", "trCraftBuyBooster");
				Press("btnExpectorate_Click", "trExpectorate");
			});

			Assert.DoesNotContain(served, l => l.StartsWith("buyFlask ") || l.StartsWith("voteForFriend "));
			Assert.False(File.Exists("fatal_CraftBuyBoosterThreadStart.log"));
			Assert.False(File.Exists("fatal_ExpectorateThreadStart.log"));
			Assert.True(Get<Button>("btnCraftBuyBooster").Enabled && Get<Button>("btnExpectorate").Enabled);
		}

		[Fact]
		public void EventJobRunsTheJobAndListsTheLaunchsJobs()
		{
			form.Dispose();
			form = StartTests.NewForm();
			IntPtr h = form.Handle;
			Assert.True(form.Load(StartTests.GetInfo()));
			Get<ComboBox>("cbEventJob").SelectedIndex = 1;
			Set("nEventJob", 2);
			Get<ListView>("listEventJob").Items.Clear();
			var served = standin.Served(() => Press("btnEventJob_Click", "trEventJob"));
			Assert.Equal(2, served.Count(l => l.StartsWith("events.doJob ") && l.Contains("jobId=2") && l.Contains("launchId=11")));
			Assert.Contains("Задание 2: Задание выполнено", Log);
			var rows = Get<ListView>("listEventJob").Items.Cast<ListViewItem>().Select(i => i.Text + "/" + i.SubItems[2].Text);
			Assert.Equal(new[] { "1/1", "2/0" }, rows);
		}

		[Fact]
		public void UseBuffActivatesTheFlask()
		{
			bool ok = false;
			var served = standin.Served(() => ok = form.UseBuff("16"));
			Assert.True(ok);
			Assert.Single(served, l => l.StartsWith("useFlask ") && l.Contains("flask_id=16"));
		}

		[Fact]
		public void UseBuffIsFalseWhenRefused()
		{
			bool ok = true;
			StandInFixture.With(new Dictionary<string, string> { { "useFlask", "<result><response><code>2</code><msg>кд</msg></response></result>" } }, () => ok = form.UseBuff("16"));
			Assert.False(ok);
		}
	}
}
