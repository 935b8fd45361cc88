using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Job 14 (events tab): PD, camps (collection PVP), the tomb map, and the dungeon schema window,
	/// against the stand-in, whose getData runs the event of the player who logs on: player 1 the tomb
	/// (schedule 11), 2 the camps (12), 3 PD (13). Each test logs on as that player and then plays as its
	/// own uid, so the stand-in's move counter (3 moves, then a refusal) starts afresh.
	/// </summary>
	[Collection("standin")]
	public class EventsTests
	{
		readonly StandInFixture standIn;

		public EventsTests(StandInFixture standIn)
		{
			this.standIn = standIn;
		}

		const string Tomb = "1", Camps = "2", PD = "3";

		MainForm Form(string uid, string player)
		{
			MainForm form = StartTests.NewForm(player);
			IntPtr h = form.Handle;
			Assert.True(form.Load(StartTests.GetInfo()));
			typeof(MainForm).GetField("id", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, uid);
			MainForm.pdEvent = null;
			MainForm.collectionPVPEvent = null;
			return form;
		}

		static object Call(MainForm form, string name, params object[] args)
		{
			return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
		}

		static T Field<T>(MainForm form, string name)
		{
			return StartTests.Field<T>(form, name);
		}

		string[] Requests(string method, string uid)
		{
			return File.ReadAllLines(standIn.LogFile).Where(l => l.StartsWith(method + " user=" + uid + " ")).ToArray();
		}

		[Fact]
		public void PDPageShowsTheDungeonAndExecMinusesLowKarmaUntilRefused()
		{
			MainForm form = Form("201", PD);

			Assert.True((bool)Call(form, "UpdatePD"));
			Assert.Equal("Котельная", Field<Label>(form, "lblPDDungeon").Text);
			Assert.Equal("10", Field<Label>(form, "lblKarma").Text);
			Assert.Equal(4, Field<ListView>(form, "lstPDNodes").Items.Count);

			Call(form, "btnExecPD_Click", form, EventArgs.Empty);

			// Node 2 is the first open node; the enemy's karma 5 is below nMinKarma 8 (radioPD3).
			string[] attacks = Requests("events.attackPD", "201");
			Assert.Equal(4, attacks.Length);
			Assert.All(attacks, l => Assert.EndsWith("launchId=13 node=2 action=minus", l));
			Assert.Equal("Косой", Field<Label>(form, "lblEnemy").Text);
		}

		[Fact]
		public void PDAlwaysPlusIgnoresLowKarma()
		{
			MainForm form = Form("202", PD);
			Field<RadioButton>(form, "radioPD1").Checked = true;

			Call(form, "btnExecPD_Click", form, EventArgs.Empty);

			Assert.All(Requests("events.attackPD", "202"), l => Assert.EndsWith("action=plus", l));
		}

		[Fact]
		public void PDNRestoresEnergyBetweenRuns()
		{
			MainForm form = Form("203", PD);
			Field<NumericUpDown>(form, "nPD").Value = 1;

			Call(form, "btnExecPDN_Click", form, EventArgs.Empty);

			Assert.Single(Requests("events.buyPDPVEEnergy", "203"));
			Assert.Equal(8, Requests("events.attackPD", "203").Length);
			Assert.False(Field<bool>(form, "bPackedPD"));
		}

		[Fact]
		public void CampStepAttacksTheFirstOpenNode()
		{
			MainForm form = Form("204", Camps);

			Assert.True((bool)Call(form, "UpdateCollectionPVP"));
			Assert.Equal("2", Field<Label>(form, "lblCoffee").Text);
			Assert.True((bool)Call(form, "AutoCollectionPVP"));

			Assert.EndsWith("launchId=12 dngId=1 node=1", Requests("events.attackCollectionPVP", "204").Single());
		}

		[Fact]
		public void CampStepStopsWhenNoNodeIsLeft()
		{
			MainForm form = Form("205", Camps);
			Call(form, "UpdateCollectionPVP");
			foreach (MainForm.DungeonNode node in MainForm.DungeonNodeList.Values.Where(n => n.dungeon == "1"))
				MainForm.collectionPVPEvent.nodes[node.id] = node.eventHealth;

			Assert.False((bool)Call(form, "AutoCollectionPVP"));
			Assert.Empty(Requests("events.attackCollectionPVP", "205"));
		}

		[Fact]
		public void TombRunWalksToTheCheckedItemAndStopsThere()
		{
			// The refresh between the moves reads getInfo, which takes only a member of its guild (1-3).
			MainForm form = Form("3", Tomb);
			CheckedListBox items = Field<CheckedListBox>(form, "chkListItems");
			foreach (MainForm.TombPVPItem item in MainForm.tombPVPItemList.Values)
				items.Items.Add(item, item.name == "Кастет");

			// Кастет lies on node 4; from node 1 the way goes through node 2.
			Call(form, "btnExecTomb_Click", form, EventArgs.Empty);

			string[] moves = Requests("events.moveTombPVP", "3");
			Assert.Equal(2, moves.Length);
			Assert.EndsWith("mapId=1 launchId=11 node=2", moves[0]);
			Assert.EndsWith("mapId=1 launchId=11 node=4", moves[1]);
		}

		[Fact]
		public void TombStepWithNothingToCollectMakesNoMove()
		{
			MainForm form = Form("207", Tomb);
			CheckedListBox items = Field<CheckedListBox>(form, "chkListItems");
			foreach (MainForm.TombPVPItem item in MainForm.tombPVPItemList.Values)
				items.Items.Add(item, item.name == "Заточка");

			// Заточка (node 3) is already collected.
			Assert.False((bool)Call(form, "AutoTraversMap"));
			Assert.Empty(Requests("events.moveTombPVP", "207"));
		}

		[Fact]
		public void TombMapSelectionShowsTheMapAndThePlayer()
		{
			MainForm form = Form("208", Tomb);
			ComboBox maps = Field<ComboBox>(form, "cbTombMaps");
			maps.SelectedItem = MainForm.tombPVPMapList["1"];

			Call(form, "cbTombMaps_SelectedIndexChanged", form, EventArgs.Empty);

			Assert.Equal("4", Field<Label>(form, "lblTombMAPCount").Text);
			Assert.Equal(new object[] { MainForm.tombPVPItemList["1"] }, Field<ListBox>(form, "listItems").Items.Cast<object>());
			TumbPVPSchema schema = Field<TumbPVPSchema>(form, "tumbPVPSchema");
			Assert.Same(MainForm.tombPVPMapList["1"], schema.Map);
			// The player stands on node 1, the top left node (under the map name), drawn steel blue.
			using (Bitmap bmp = new Bitmap(schema.Width, schema.Height))
			{
				schema.DrawToBitmap(bmp, new Rectangle(0, 0, schema.Width, schema.Height));
				Assert.Contains(Enumerable.Range(0, 80), y => bmp.GetPixel(21, y).ToArgb() == Color.SteelBlue.ToArgb());
			}
		}
	}
}
