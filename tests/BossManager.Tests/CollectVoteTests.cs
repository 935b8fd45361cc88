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
	/// Jobs 6 and 7 (tab "Ресурсы", votes and tasks): each collect option through btnCollect and the
	/// collect/daily timer ticks, reply to votes, vote 5 to friends and the users' tasks, against the
	/// stand-in (VK API too, so names come from its users.get).
	/// </summary>
	[Collection("standin")]
	public class CollectVoteTests : IDisposable
	{
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		readonly StandInFixture standIn;
		readonly MainForm form;
		/// <summary>
		/// Field initializers run before the constructor body, so these keep the values from before
		/// the test.
		/// </summary>
		readonly string oldApiUrl = VKAPI.ApiUrl;
		readonly bool oldUseVK = VKAPI.useVKAPI;

		public CollectVoteTests(StandInFixture standIn)
		{
			this.standIn = standIn;
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			VKAPI.ApiUrl = "http://" + MainForm.ip + "/method/";
			VKAPI.useVKAPI = true;
			form = StartTests.NewForm();
			IntPtr h = form.Handle;
			Assert.True(form.Load(StartTests.GetInfo()));
		}

		public void Dispose()
		{
			MainForm.ip = "127.0.0.1:" + standIn.Port;
			VKAPI.ApiUrl = oldApiUrl;
			VKAPI.useVKAPI = oldUseVK;
			form.Dispose();
		}

		T Field<T>(string name) => StartTests.Field<T>(form, name);

		void Check(string name) => Field<CheckBox>(name).Checked = true;

		/// <summary>
		/// Picks the first method with this name and this number of arguments, so overloads with
		/// different parameter counts are told apart.
		/// </summary>
		object Call(string method, params object[] args) =>
			typeof(MainForm).GetMethods(Any).First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(form, args);

		/// <summary>Runs the handler, then waits for the worker threads it may start and for their log lines.</summary>
		void Press(string handler)
		{
			Call(handler, form, EventArgs.Empty);
			Wait();
		}

		void Wait()
		{
			foreach (string name in new[] { "trReplyToVote", "trVote5", "trCollide" })
			{
				// A thread field is null if its job never started, and the loop skips it.
				Thread t = Field<Thread>(name);
				while (t != null && t.IsAlive)
				{
					// Pumps messages while waiting, so that what a worker posts to the window is
					// handled while it runs.
					Application.DoEvents();
					Thread.Sleep(20);
				}
			}
			// Gives messages posted just before a thread ended time to queue, then handles them.
			Thread.Sleep(50);
			Application.DoEvents();
		}

		string Log => string.Join("\n", Field<ListView>("lstLog").Items.Cast<ListViewItem>().Select(i => i.Text));

		[Theory]
		[InlineData("btnCollect_Click", "chkCollectSigs", "office ", "getidea=3", "сбор сигарет - Собрано 3 подписи 600")]
		[InlineData("btnCollect_Click", "chkCollectMoney", "getAllBuildingsRewards ", "user=1", "Собрано 1200 сигарет 40 авторитета 15 уважения")]
		[InlineData("collectTimer_Tick", "chkBuyAction", "acceptSpecialOffer ", "offer_id=5", "Акция от барыги: закуплена")]
		[InlineData("btnCollect_Click", "chkByeChestSets", "chestRace.openChest ", "chest=1", "Слили на наколки 2 штук 'Ржавая наколка':ok")]
		[InlineData("btnCollect_Click", "chkCollectDailyBonus", "dailyBonus.claim ", "count=4", "Дневной бонус - 4-й день: ok")]
		[InlineData("btnCollect_Click", "chkSendPresent", "sendPresent ", "present_id=5 recipients=2,3,4,5", "Отправка подогревов")]
		[InlineData("btnCollect_Click", "chkUsePresent", "usePresent ", "sender=4", "Собрали подогревами 18 энергии")]
		[InlineData("btnCollect_Click", "chkAutoAcceptEventGift", "acceptPlayerEvent ", "event=201", "Дмитрий Пятый: получен подгон")]
		[InlineData("btnCollect_Click", "chkReplyToVote", "voteForFriend ", "friend_uid=3 vote=2", "Ответили на события 2 раз")]
		[InlineData("daylyTimer_Tick", "chkShave", "shaveBeard ", "user=1", "Бритьё:Побрились")]
		[InlineData("daylyTimer_Tick", "chkCollectToilet", "collectToiletPaper ", "user=1", "сбор туалетки - Собрано 5 рулонов")]
		public void EachCollectOptionLogsTheServersAnswer(string handler, string option, string method, string param, string logged)
		{
			Check(option);
			// daylyTimer is replaced with a new timer that is not started, and that timer is
			// disposed after the press.
			typeof(MainForm).GetField("daylyTimer", Any).SetValue(form, new System.Windows.Forms.Timer());

			var served = standIn.Served(() => Press(handler));
			Field<System.Windows.Forms.Timer>("daylyTimer").Dispose();

			// The row gives the request method prefix and one parameter fragment that must appear
			// in one served line.
			Assert.Contains(served, l => l.StartsWith(method) && l.Contains(param));
			Assert.Contains(logged, Log);
		}

		[Fact]
		public void Vote5VotesFiveForEveryFriendOfTheList()
		{
			// The list "Друзья" as its combo choice loads it (the combo acts only on a shown form).
			Field<ComboBox>("cbFriendsType").SelectedIndex = 0;
			// Loads the friends as the combo's handler would; the combo handler does not act on a
			// form that is not shown.
			Call("LoadUsersList", new object[] { VKAPI.getFriends() });
			ListView friends = Field<ListView>("lstFriends");
			Assert.Equal(7, friends.Items.Count);

			var served = standIn.Served(() => Press("btnVote5_Click"));

			Assert.Equal(7, served.Count(l => l.StartsWith("voteForFriend ") && l.Contains("vote=5")));
			// Friend 8 is the last of the seven, and the vote is sent under the logged-on user's
			// name.
			Assert.Contains(served, l => l.Contains("username=Иван Первый model_id=1 friend_uid=8 vote=5"));
			Assert.Equal("Успешно: 7", Field<Label>("lblGood").Text);
			// Column 4 holds each friend's vote status.
			Assert.All(friends.Items.Cast<ListViewItem>(), i => Assert.Equal("Голос засчитан", i.SubItems[4].Text));
		}

		[Fact]
		public void UsersTasksVoteTheRestOfTask2AndCollideTheRestOfTask6()
		{
			Check("chkCollide");
			// Three UIDs to vote for, one per line; 42 is the UID to collide with.
			Field<TextBox>("txtUIDList").Text = "11\r\n12\r\n13";
			Field<TextBox>("txtCollideUID").Text = "42";
			typeof(MainForm).GetField("daylyTimer", Any).SetValue(form, new System.Windows.Forms.Timer());

			var served = standIn.Served(() => Press("daylyTimer_Tick"));
			Field<System.Windows.Forms.Timer>("daylyTimer").Dispose();

			// Only 11 and 12 get a vote of 2. " sex=0" is removed so that the comparison ignores
			// it.
			Assert.Equal(new[] { "friend_uid=11 vote=2", "friend_uid=12 vote=2" },
				served.Where(l => l.StartsWith("voteForFriend ")).Select(l => l.Substring(l.IndexOf("friend_uid")).Replace(" sex=0", "")));
			// The UIDs that were voted for, 11 and 12, move behind 13, which was not.
			Assert.Equal(new[] { "13", "11", "12" }, Field<TextBox>("txtUIDList").Lines);
			// Two collide requests go to UID 42.
			Assert.Equal(2, served.Count(l => l.StartsWith("collide ") && l.Contains("friend_uid=42")));
		}

		[Fact]
		public void ReplyTo5OnlySkipsOtherVotes()
		{
			Check("chkReply5VoteOnly");

			var served = standIn.Served(() => { Call("ReplyToVote"); Wait(); });

			// With chkReply5VoteOnly set, only friend 2's vote of 5 gets a reply.
			Assert.Equal(new[] { "friend_uid=2 vote=5" },
				served.Where(l => l.StartsWith("voteForFriend ")).Select(l => l.Substring(l.IndexOf("friend_uid")).Replace(" sex=0", "")));
			Assert.Contains("Ответили на события 1 раз", Log);
		}

		[Fact]
		public void RefusedDailyBonusKeepsItsDayForTheNextTry()
		{
			// Every claim is refused with code 5, and the bonus is claimed twice.
			var claims = StandInFixture.With(new Dictionary<string, string> { { "dailyBonus.claim", "{\"code\":5,\"msg\":\"рано\"}" } },
				() => { Call("CollectDailyBonus"); Call("CollectDailyBonus"); Wait(); });

			// Both tries ask for day 4, while dailyBonusClaims stays at 3 and the bonus stays
			// ready.
			Assert.Equal(2, claims.Count(b => b.Contains("&count=4")));
			Assert.Contains("Дневной бонус - 4-й день: code:5", Log);
			Assert.True(MainForm.userInfo.dailyBonusReady);
			Assert.Equal(3, MainForm.userInfo.dailyBonusClaims);
		}

		[Fact]
		public void NoProfitYetLogsTheWaitAndCollectsNothing()
		{
			var served = new List<string>();
			// timetoprofit 3725 s is 1 h 2 min 5 s, logged as "1:02:05". CollectProfit must return
			// false and send no collect request.
			StandInFixture.With(new Dictionary<string, string> { { "getAllBuildingsRewardsInfo", "<data><timetoprofit>3725</timetoprofit><money>0</money><rating>0</rating><love>0</love></data>" } },
				() => served = standIn.Served(() => Assert.False((bool)Call("CollectProfit"))));

			Assert.Contains("до прибыли - 1:02:05", Log);
			Assert.DoesNotContain(served, l => l.StartsWith("getAllBuildingsRewards "));
		}

		[Fact]
		public void RefusedPresentStopsTakingAndCountsOnlyTakenEnergy()
		{
			// The first present is refused with code 1, so no further sender is tried and no
			// energy is counted.
			var taken = StandInFixture.With(new Dictionary<string, string> { { "usePresent", "<result><response><code>1</code><msg>лимит</msg></response></result>" } },
				() => { Call("UsePresent"); Wait(); });

			Assert.Single(taken);
			Assert.Contains("&sender=3", taken[0]);
			Assert.Contains("Прием подогрева от Сергей Третий - лимит:1", Log);
			Assert.Contains("Собрали подогревами 0 энергии", Log);
		}

		[Fact]
		public void SpecialOfferNotBoughtSaysSo()
		{
			// An answer of "false" to the offer is expected to log the failure after the offer's
			// name.
			Assert.Single(StandInFixture.With(new Dictionary<string, string> { { "acceptSpecialOffer", "false" } }, () => Call("BuyAction")));

			Assert.Contains("Барыга говорит: Мешок сахара со скидкой", Log);
			Assert.Contains("Акция от барыги: какой-то облом", Log);
		}
	}
}
