/*
 * Runs a MainForm logged on against the StandInFixture server and drives it as a user would,
 * through reflection. xUnit builds a new instance for each test, so the constructor builds and
 * loads a fresh form every time, and Dispose disposes it. Helpers read private controls by field
 * name, invoke private event handlers with the form as sender, and pump messages while a worker
 * thread runs. Craft tests open the craft tab first, then select rows and press buttons.
 * Server-bound tests capture the request lines the fixture served during the action. File tests
 * move the current directory to a new temp folder and restore it in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Tab "ЗШ" (craft slots, items, profiles, saving to the server), the card game of tab "Разное", the info
	/// tab, the tray icon and the log list/files, run on a logged-on MainForm against the stand-in.
	/// </summary>
	[Collection("standin")]
	public class CraftCardTests : IDisposable
	{
		/// <summary>
		/// Covers static and instance members of any visibility, so Call can reach MainForm's
		/// private handlers.
		/// </summary>
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
		readonly StandInFixture standin;
		readonly MainForm form;

		public CraftCardTests(StandInFixture standin)
		{
			this.standin = standin;
			// MainForm.ip is static and shared by every form, so it is set for each test before
			// the form is built.
			MainForm.ip = "127.0.0.1:" + standin.Port;
			form = StartTests.NewForm();
			// Reading Handle forces the window to be created before Load fills the controls; the
			// value itself is not used.
			IntPtr h = form.Handle;
			// Load takes the getInfo reply from StartTests.GetInfo and must report success, or
			// none of the tests here can go on.
			Assert.True(form.Load(StartTests.GetInfo()));
		}

		public void Dispose()
		{
			// Puts the static address back to this fixture's port, so the next test in the
			// collection starts from the same value.
			MainForm.ip = "127.0.0.1:" + standin.Port;
			form.Dispose();
		}

		T Get<T>(string name) => StartTests.Field<T>(form, name);

		/// <summary>
		/// Invokes a handler with the form as sender and EventArgs.Empty, as a click would;
		/// anything the handler throws comes out wrapped in a TargetInvocationException.
		/// </summary>
		void Call(string handler) => typeof(MainForm).GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });

		void Wait(string thread)
		{
			// Polls the named thread field every 20 ms and pumps messages meanwhile, so UI work
			// queued by the worker still runs; a null field ends the loop at once.
			for (Thread t = Get<Thread>(thread); t != null && t.IsAlive; Thread.Sleep(20))
				Application.DoEvents();
			// A last short sleep and pump handle messages queued just before the thread ended,
			// such as its final log lines.
			Thread.Sleep(50);
			Application.DoEvents();
		}

		/// <summary>
		/// Joins every log row's text with newlines, so tests can search all of it as one string.
		/// </summary>
		string Log => string.Join("\n", Get<ListView>("lstLog").Items.Cast<ListViewItem>().Select(i => i.Text));

		/// <summary>
		/// Each row becomes its subitem texts joined by '/': slot 1 holding Подушка gives
		/// "1/Подушка".
		/// </summary>
		static string[] Rows(ListView list) => list.Items.Cast<ListViewItem>().Select(i => string.Join("/", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();

		void OpenCraftTab()
		{
			Get<TabControl>("tabControl1").SelectedTab = Get<TabPage>("tabPage7");
			// The selection handler is invoked directly after switching to the craft page; the
			// zone combo and both lists that later asserts read depend on that run.
			Call("tabControl1_SelectedIndexChanged");
			// Mono's ListView reports no selected items until its handle exists.
			IntPtr slots = Get<ListView>("lstSlotItems").Handle, items = Get<ListView>("lstPlayerCraft").Handle;
		}

		/// <summary>Selects slot row and owned item row and presses "&lt;&lt;".</summary>
		void PutIn(int slotRow, string itemName)
		{
			// Slot rows are picked by position and owned items by name; First throws if the named
			// item is not in the list.
			Get<ListView>("lstSlotItems").Items[slotRow].Selected = true;
			Get<ListView>("lstPlayerCraft").Items.Cast<ListViewItem>().First(i => i.Text == itemName).Selected = true;
			// The add handler acts on whatever rows are selected in both lists at the moment it
			// runs.
			Call("btnAddCraftSlotItem_Click");
		}

		[Fact]
		public void CraftTabListsTheZonesSlotsAndOwnedItems()
		{
			OpenCraftTab();

			Assert.Equal(new[] { "Нары", "Тумбочка" }, Get<ComboBox>("cbCraftZones").Items.Cast<object>().Select(z => z.ToString()));
			Assert.Equal(new[] { "1/Подушка", "2/Коврик" }, Rows(Get<ListView>("lstSlotItems")));
			Assert.Equal(new[] { "Подушка/2", "Одеяло/1", "Коврик/1" }, Rows(Get<ListView>("lstPlayerCraft")));
			// Across these tests, the expected label values match a sum over the slotted items:
			// Подушка 5 + Коврик 3 = 8. After Одеяло replaces Коврик it is 5 + 8 = 13, and with
			// only Коврик left it is 3.
			Assert.Equal("Крутизна шмота: 8", Get<Label>("lblCraftCoolnes").Text);

			// Switching to the second zone shows its single empty slot 3 and an empty owned-item
			// list.
			Get<ComboBox>("cbCraftZones").SelectedIndex = 1;
			Assert.Equal(new[] { "3" }, Rows(Get<ListView>("lstSlotItems")));
			Assert.Empty(Get<ListView>("lstPlayerCraft").Items);
		}

		[Fact]
		public void PuttingAnItemInAFilledSlotReturnsTheOldOneToStock()
		{
			OpenCraftTab();
			PutIn(1, "Одеяло");

			// Одеяло (id 18) replaces Коврик in slot 2. Одеяло's stock drops from 1 to 0 and
			// Коврик's rises from 1 to 2, because the old item goes back to stock.
			Assert.Equal("18", MainForm.userInfo.slotItemList["2"]);
			Assert.Equal(new[] { "Подушка/2", "Одеяло/0", "Коврик/2" }, Rows(Get<ListView>("lstPlayerCraft")));
			Assert.Equal("Крутизна шмота: 13", Get<Label>("lblCraftCoolnes").Text);
		}

		[Fact]
		public void AnItemOutOfStockIsNotPutIn()
		{
			OpenCraftTab();
			PutIn(1, "Одеяло");
			// Одеяло's stock is now 0, so this second put leaves slot 1 holding Подушка (17).
			PutIn(0, "Одеяло");

			Assert.Equal("17", MainForm.userInfo.slotItemList["1"]);
			Assert.Equal("18", MainForm.userInfo.slotItemList["2"]);
		}

		[Fact]
		public void TakingAnItemOutEmptiesTheSlot()
		{
			OpenCraftTab();
			Get<ListView>("lstSlotItems").Items[0].Selected = true;
			// Taking an item out removes the slot's key rather than storing an empty value.
			// Подушка (17) returns to stock, going from 2 to 3.
			Call("btnDelCraftSlotItem_Click");

			Assert.False(MainForm.userInfo.slotItemList.ContainsKey("1"));
			Assert.Equal(3, MainForm.userInfo.playerCraftList["17"]);
			Assert.Equal("Крутизна шмота: 3", Get<Label>("lblCraftCoolnes").Text);
		}

		[Fact]
		public void ProfileIsSavedLoadedAndDeleted()
		{
			OpenCraftTab();
			ComboBox profiles = Get<ComboBox>("cbCraftSlotsProfiles");
			profiles.Text = "p1";
			// The profile name comes from the combo's text. Saved profiles are also expected in
			// the guild mission profile combo.
			Call("btnSaveCraftSlotProfile_Click");
			Assert.Contains("p1", Get<ComboBox>("cbGuildMissionItemsProfile1").Items.Cast<string>());

			PutIn(1, "Одеяло");
			profiles.Text = "p1";
			// Loading p1 after the put brings back Коврик (19) in slot 2, the state at the time of
			// saving.
			Call("btnLoadCraftSlotProfile_Click");
			Assert.Equal("19", MainForm.userInfo.slotItemList["2"]);
			Assert.Equal(new[] { "1/Подушка", "2/Коврик" }, Rows(Get<ListView>("lstSlotItems")));

			// Delete uses the name still in the combo text and must clear the profile from the
			// form's list and from both combos.
			Call("btnDelCraftSlotProfile_Click");
			Assert.Empty(form.arrCraftSlotsProfilesList);
			Assert.Empty(profiles.Items);
			Assert.Empty(Get<ComboBox>("cbGuildMissionItemsProfile1").Items);
		}

		[Fact]
		public void UnknownProfileLeavesTheSlots()
		{
			OpenCraftTab();
			Get<ComboBox>("cbCraftSlotsProfiles").Text = "нет такого";
			// A name never saved must leave the slots as they were instead of clearing them.
			Call("btnLoadCraftSlotProfile_Click");

			Assert.Equal(new[] { "1/Подушка", "2/Коврик" }, Rows(Get<ListView>("lstSlotItems")));
		}

		[Fact]
		public void SlotsAreSavedToTheServerAndLoadedBack()
		{
			OpenCraftTab();
			PutIn(1, "Одеяло");
			// Served returns the request lines the fixture logged while the action ran, written as
			// method, user and parameters.
			var served = standin.Served(() => Call("btnSaveCraftSlots_Click"));
			// Pumps messages so the save result reaches the log list before Log reads it.
			Application.DoEvents();

			// Slots are sent as a JSON array of item/slot pairs, and after the put slot 2 holds
			// 18.
			Assert.Contains("craftSetSlotItems user=1 slot_items=[{\"item\":17,\"slot\":1},{\"item\":18,\"slot\":2}]", served);
			Assert.Contains("Установка ЗШ в слотах:Сохранено", Log);

			// Loading from the server afterwards shows Коврик in slot 2 again. So the list comes
			// from the fixture's reply, not from the save just sent.
			Call("btnLoadCraftSlots_Click");
			Assert.Equal(new[] { "1/Подушка", "2/Коврик" }, Rows(Get<ListView>("lstSlotItems")));
		}

		[Fact]
		public void EmptySlotsAreSavedAsAnEmptyList()
		{
			// Works without opening the tab: clearing the static slot dictionary is enough to make
			// the save send an empty JSON array.
			MainForm.userInfo.slotItemList.Clear();
			var served = standin.Served(() => Call("btnSaveCraftSlots_Click"));

			Assert.Contains("craftSetSlotItems user=1 slot_items=[]", served);
		}

		[Fact]
		public void CardGameStopsOnceTheComboIsReached()
		{
			Get<ComboBox>("cbCardCombo").SelectedItem = "A";
			Get<NumericUpDown>("nCardCount").Value = 2;
			// The game runs on the trCardPlay thread, so Wait is called inside the capture to keep
			// every request of the run in it.
			var served = standin.Served(() => { Call("btnCardPlay_Click"); Wait("trCardPlay"); });

			// Only cardGame requests count here, in order. There is a single play although
			// nCardCount allows two, because the combo HA - SA is reached after the first deal.
			Assert.Equal(new[] { "cardGameInit", "cardGamePlay", "cardGameCheat", "cardGameFinish" },
				served.Select(l => l.Split(' ')[0]).Where(m => m.StartsWith("cardGame")));
			Assert.Contains("cardGameCheat card=l user=1", served);
			Assert.Contains("Подобрана комбинация: HA - SA", Log);
			Assert.Contains("Комбинация подобрана!", Log);
			// The play button must be enabled again once the thread has ended.
			Assert.True(Get<Button>("btnCardPlay").Enabled);
		}

		[Fact]
		public void NothingComboFinishesTheDealWithoutCheats()
		{
			Get<ComboBox>("cbCardCombo").SelectedItem = "ничего";
			Get<NumericUpDown>("nCardCount").Value = 1;
			// With the combo "ничего" no cheat is sent, and the dealt HQ - S10 is logged as it
			// fell.
			var served = standin.Served(() => { Call("btnCardPlay_Click"); Wait("trCardPlay"); });

			Assert.DoesNotContain(served, l => l.StartsWith("cardGameCheat "));
			Assert.Contains("Выпала комбинация: HQ - S10", Log);
		}

		[Fact]
		public void FreeCardGameBuysNothingWhenTodaysGameIsUsed()
		{
			// With swaps in a cardGameInit reply with canPlay 0 and price 5 for the action. The
			// expected result is no cardGame line in the served log, plus the "already played
			// today" log entry.
			var served = standin.Served(() => StandInFixture.With(new Dictionary<string, string> { { "cardGameInit", "<data><canPlay>0</canPlay><gamePrice>5</gamePrice></data>" } },
				() => { form.FreeCardPlay(); Wait("trCardPlay"); }));

			Assert.DoesNotContain(served, l => l.StartsWith("cardGame"));
			Assert.Contains("Сегодня уже играли в карты", Log);
		}

		/// <summary>The main window shown with /autologon: its info tab text, then the tray icon's clicks once it is hidden.</summary>
		[Fact]
		public void ShownWindowHasTheInfoTextAndComesBackFromTheTray()
		{
			string oldDir = Environment.CurrentDirectory;
			// Works in a new temp directory, so any files the form writes on start stay out of the
			// test directory.
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "info-" + Guid.NewGuid().ToString("N"))).FullName;
			// The static Program settings make NewForm build the window as under /autologon, with
			// the update check off.
			Program.bAutoLogon = Program.bNoCheckUpdate = true;
			Program.cmdUID = "1";
			Program.cmdAuth = "key";
			// The command-line address is the fixture's, set in the constructor.
			Program.cmdIP = MainForm.ip;
			MainForm shown = StartTests.NewForm();
			try
			{
				shown.Show();
				// One pump processes the messages Show queued before the info box is read.
				Application.DoEvents();
				string info = StartTests.Field<RichTextBox>(shown, "richAsIs").Text;
				Assert.StartsWith("BossManager\n", info);
				Assert.Contains("Помощник для игры", info);

				shown.Hide();
				// A single click on the tray icon with a null sender must leave the hidden window
				// hidden. Only the double click brings it back, in Normal state.
				typeof(MainForm).GetMethod("notifyIconBM_Click", Any).Invoke(shown, new object[] { null, EventArgs.Empty });
				Assert.False(shown.Visible);
				typeof(MainForm).GetMethod("notifyIconBM_DoubleClick", Any).Invoke(shown, new object[] { null, EventArgs.Empty });
				Assert.True(shown.Visible);
				Assert.Equal(FormWindowState.Normal, shown.WindowState);
			}
			finally
			{
				// Autologon is reset and the directory restored even when an assert fails, since
				// later tests share these statics.
				Program.bAutoLogon = false;
				shown.Close();
				Environment.CurrentDirectory = oldDir;
			}
		}

		[Fact]
		public void LogListKeepsTheNewest400AndWritesPbmLog()
		{
			string oldDir = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "log-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				// 401 lines is one more than the list keeps, so exactly one old line must drop.
				for (int i = 1; i <= 401; i++)
					form.AddLog("строка " + i);
				ListView lst = Get<ListView>("lstLog");

				Assert.Equal(400, lst.Items.Count);
				Assert.EndsWith(" строка 401", lst.Items[0].Text);
				Assert.EndsWith(" строка 2", lst.Items[399].Text);
				// The file keeps all 401 lines, newest last, read back with code page 1251.
				string[] file = File.ReadAllLines("pbm.log", Encoding.GetEncoding(1251));
				Assert.Equal(401, file.Length);
				Assert.EndsWith(" строка 401", file[400]);
			}
			finally
			{
				Environment.CurrentDirectory = oldDir;
			}
		}

		[Fact]
		public void UnhandledUIExceptionGoesToFatalLog()
		{
			string oldDir = Environment.CurrentDirectory;
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "fatal-" + Guid.NewGuid().ToString("N"))).FullName;
			try
			{
				Exception ex;
				// Throwing and catching gives the exception a stack trace, which lets the log be
				// checked for this test's method name.
				try { throw new InvalidOperationException("сбой"); }
				catch (Exception e) { ex = e; }
				// Called directly, as the UI thread exception handler, with a null sender.
				Program.Application_ThreadException(null, new ThreadExceptionEventArgs(ex));

				string text = File.ReadAllText("fatal.log", Encoding.GetEncoding(1251));
				// The message is expected to be followed by a newline in the log text.
				Assert.Contains(" сбой\n", text);
				Assert.Contains("UnhandledUIExceptionGoesToFatalLog", text);
			}
			finally
			{
				Environment.CurrentDirectory = oldDir;
			}
		}
	}
}
