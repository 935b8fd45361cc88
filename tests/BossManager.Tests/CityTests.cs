using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Job 5 (missions and energy): cities, missions, doing missions, muddies, buying energy, the
	/// energy-action run. The stand-in keeps energy per user: the two runs that spend it all log on as
	/// users 2 and 3 (members of the stand-in's guild, as the profile requires), the rest as user 1.
	/// </summary>
	[Collection("standin")]
	public class CityTests
	{
		readonly StandInFixture standIn;
		int mark;

		public CityTests(StandInFixture standIn)
		{
			this.standIn = standIn;
		}

		static object Call(MainForm form, string name, Type[] types, params object[] args)
		{
			return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, types, null).Invoke(form, args);
		}

		static T Field<T>(MainForm form, string name)
		{
			return StartTests.Field<T>(form, name);
		}

		// Logged on as uid with the prison (city 1) chosen, which loads its missions.
		MainForm CityForm(string uid)
		{
			mark = File.ReadAllLines(standIn.LogFile).Length;
			MainForm form = StartTests.NewForm(uid);
			Assert.True(form.Load(StartTests.GetInfo()));
			Assert.True((bool)Call(form, "LoadCities", Type.EmptyTypes));
			Field<ComboBox>(form, "cbCities").SelectedIndex = 0;
			return form;
		}

		// How many log lines end with text (each line starts with the time).
		static int Logged(MainForm form, string text)
		{
			return Field<ListView>(form, "lstLog").Items.Cast<ListViewItem>().Count(i => i.Text.EndsWith(" " + text));
		}

		// The requests of this test (since CityForm).
		List<string> Requests(string method)
		{
			return File.ReadAllLines(standIn.LogFile).Skip(mark).Where(l => l.StartsWith(method + " ")).ToList();
		}

		[Fact]
		public void ChoosingACityListsItsDayOrNightMissions()
		{
			MainForm form = CityForm("1");
			ComboBox cbCities = Field<ComboBox>(form, "cbCities");
			ListView lstMissions = Field<ListView>(form, "lstMissions");

			Assert.Equal(new[] { "Бутырка", "Посёлок" }, cbCities.Items.Cast<City>().Select(c => c.ToString()));
			Assert.Equal(7, lstMissions.Items.Count);
			Assert.Equal("1 / 3", lstMissions.Items[2].SubItems[2].Text);
			Assert.StartsWith("Бутырка - 3;", Field<Label>(form, "lblCityName").Text);

			Field<CheckBox>(form, "chkNights").Checked = true;
			Call(form, "LoadMissions", Type.EmptyTypes);

			Assert.Equal("8", ((CityInfo.Mission)lstMissions.Items[0].Tag).id);
			Assert.StartsWith("Бутырка - 1;", Field<Label>(form, "lblCityName").Text);

			// Another city has missions of its own; a town has no night set.
			cbCities.SelectedIndex = 1;
			Assert.Equal("21", ((CityInfo.Mission)lstMissions.Items[0].Tag).id);
			Assert.StartsWith("Посёлок - 1;", Field<Label>(form, "lblCityName").Text);
		}

		[Fact]
		public void DoMissionsSpendsEnergyUntilItRunsOutAndFightsTheMuddies()
		{
			MainForm form = CityForm("2");
			Field<CheckBox>(form, "chkDoMissions").Checked = true;
			Field<RadioButton>(form, "radioDoMuddy1").Checked = true;

			Call(form, "btnAction_Click", new[] { typeof(object), typeof(EventArgs) }, null, EventArgs.Empty);

			// The stand-in answers a new user's actions with energy 3, 2, 1: two ticks finish mission 2
			// (1 of 3 done, 1 energy each), one goes to mission 3 (2 energy); with 1 left it stops unasked.
			Assert.Equal(3, Requests("doCityAction").Count);
			Assert.Equal("3 / 3", Field<ListView>(form, "lstMissions").Items[2].SubItems[2].Text);
			Assert.Equal("1 / 3", Field<ListView>(form, "lstMissions").Items[3].SubItems[2].Text);
			Assert.Equal(3, Requests("doMuddy").Count(l => l.Contains("action=fight")));
			Assert.Equal(3, Logged(form, "Замут: Стрелка: Замут отбит"));
			Assert.Equal(1, Logged(form, "прохождение зоны - кончилась энергия"));
		}

		[Fact]
		public void SkippedMuddyIsNotSentToTheServer()
		{
			MainForm form = CityForm("1");
			Field<RadioButton>(form, "radioDoMuddy3").Checked = true;

			Call(form, "DoCityAction", new[] { typeof(int) }, 100);

			Assert.Empty(Requests("doMuddy"));
			Assert.Equal(1, Logged(form, "Замут: Стрелка: пропустили"));
		}

		[Fact]
		public void FinishingTheLastDayMissionRaisesMasteryAndRestartsTheDaySet()
		{
			MainForm form = CityForm("1");
			City city = (City)Field<ComboBox>(form, "cbCities").SelectedItem;
			CityInfo info = MainForm.cityInfoMap["1"];
			CityInfo.Mission last = info.missions[6];
			last.completeTick = last.allTick - 1;
			int mastery = info.mastery;
			bool ok = true;

			Call(form, "DoCityAction", new[] { typeof(City), typeof(CityInfo.Mission), typeof(int), typeof(bool).MakeByRefType() }, city, last, 100, ok);

			Assert.Equal(mastery + 1, info.mastery);
			Assert.All(info.missions.Take(7), m => Assert.Equal(0, m.completeTick));
			Assert.Equal(3, info.missions[7].completeTick);
		}

		[Fact]
		public void TooLittleEnergyStopsWithoutAskingTheServer()
		{
			MainForm form = CityForm("1");
			City city = (City)Field<ComboBox>(form, "cbCities").SelectedItem;
			object[] args = { city, MainForm.cityInfoMap["1"].missions[6], 2, true };

			object energy = typeof(MainForm).GetMethod("DoCityAction", BindingFlags.Instance | BindingFlags.NonPublic, null,
				new[] { typeof(City), typeof(CityInfo.Mission), typeof(int), typeof(bool).MakeByRefType() }, null).Invoke(form, args);

			Assert.Equal(0, energy);
			Assert.False((bool)args[3]);
			Assert.Empty(Requests("doCityAction"));
		}

		[Fact]
		public void BuyingEnergyLogsSuccess()
		{
			MainForm form = CityForm("1");

			Call(form, "btnPuyEnergy_Click", new[] { typeof(object), typeof(EventArgs) }, null, EventArgs.Empty);

			Assert.Equal(1, Logged(form, "Чифирнули: 1"));
			Assert.Single(Requests("shop"));
		}

		[Fact]
		public void EnergyActionRunBuysEnergyAndDoesMissionsAfterEachPurchase()
		{
			MainForm form = CityForm("3");
			Field<CheckBox>(form, "chkDoMissions").Checked = true;
			Field<NumericUpDown>(form, "nPayEnergy").Value = 2;

			form.PayEnergyActionThreadStart(false);
			// Its end message and the refresh it asks for come through the window's message queue.
			Application.DoEvents();

			Assert.Equal(2, Requests("shop").Count);
			Assert.Equal(2, Logged(form, "Чифирнули: 1"));
			Assert.Equal(3, Logged(form, "прохождение зоны - кончилась энергия"));
			Assert.Equal(1, Logged(form, "Закончили чифирить зону"));
		}

		[Fact]
		public void CitiesSortByNumericId()
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml("<data><cities><city><id>10</id></city><city><id>2</id></city><city><id>1</id></city></cities></data>");
			List<City> list = doc.SelectNodes("data/cities/city").Cast<XmlNode>().Select(n => new City(n)).ToList();

			list.Sort();

			Assert.Equal(new[] { "1", "2", "10" }, list.Select(c => c.id));
		}
	}
}
