using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// Job 1 (start and log on): the Logon dialog and MainForm.Load(string) against the stand-in.
	/// </summary>
	[Collection("standin")]
	public class StartTests
	{
		readonly StandInFixture standIn;

		public StartTests(StandInFixture standIn)
		{
			this.standIn = standIn;
		}

		internal static T Field<T>(object form, string name)
		{
			// A name that is not a field makes GetField return null and GetValue throw; a wrong T
			// fails in the cast.
			return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
		}

		/// <summary>
		/// A main form logged on as user 1 (or uid). LoadData fills static lists without clearing them,
		/// which one program run does once; every form a test makes runs it again, so they are emptied first.
		/// </summary>
		internal static MainForm NewForm(string uid = "1")
		{
			MainForm.DungeonCooldownList.Clear();
			MainForm.tombPVPItemList.Clear();
			MainForm.tombPVPMapList.Clear();
			MainForm.BacksList.Clear();
			MainForm.SpellComboList.Clear();
			MainForm.CollectionItemsList.Clear();
			MainForm.CraftZonesList.Clear();
			MainForm.AchievementList.Clear();
			MainForm.chestRaceInfo.taskInfo.Clear();
			MainForm.chestRaceInfo.keys.Clear();
			MainForm.chestRaceInfo.chests.Clear();
			MainForm.guildInfo.levels.Clear();
			MainForm.cityInfoMap.Clear();
			// The private static id and auth_key decide which user the form's requests are sent
			// for; "key" matches the key that the other requests here send.
			typeof(MainForm).GetField("id", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, uid);
			typeof(MainForm).GetField("auth_key", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "key");
			MainForm form = new MainForm();
			// Code that reaches the window through the static MainForm.mainForm now sees this new
			// form.
			MainForm.mainForm = form;
			return form;
		}

		internal static string GetInfo()
		{
			// The body starts with the method, the form that the relay in StandInFixture.With
			// parses.
			return MainForm.Post(string.Format("http://{0}/prison/universal.php?getInfo", MainForm.ip), "method=getInfo&key=key&user=1");
		}

		static int Requests(StandInFixture s, string method)
		{
			// A log line starts with the method and a space, so counting "getData" does not also
			// count a longer method name that starts the same way.
			return File.ReadAllLines(s.LogFile).Count(l => l.StartsWith(method + " "));
		}

		[Fact]
		public void AutoLogonOpensTheMainWindowTitledWithThePlayersName()
		{
			string oldDir = Environment.CurrentDirectory;
			// A new folder of its own as working directory, so whatever the window writes on close
			// does not land in the test run's directory.
			string dir = Path.Combine(Path.GetTempPath(), "start-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Environment.CurrentDirectory = dir;
			Program.bAutoLogon = true;
			Program.bNoCheckUpdate = true;
			Program.cmdUID = "1";
			Program.cmdAuth = "key";
			Program.cmdIP = MainForm.ip;
			MainForm form = NewForm();
			try
			{
				form.Show();
				Application.DoEvents();

				Assert.True(form.Visible);
				Assert.EndsWith(" : " + MainForm.userInfo.VKName, form.Text);
				Assert.Equal("Тестовый Зэк", MainForm.userInfo.UserName);
				Assert.Contains(Field<ListView>(form, "lstRes").Items.Cast<ListViewItem>(), i => i.Text == "Рубли" && i.SubItems[1].Text == "87");
				Assert.NotEmpty(Field<ListView>(form, "listView1").Items);
				Assert.All(Field<ListView>(form, "listBuffs").Items.Cast<ListViewItem>(), i => Assert.IsType<MainForm.Buff>(i.Tag));
			}
			finally
			{
				Program.bAutoLogon = false;
				form.Close();
				Environment.CurrentDirectory = oldDir;
			}
		}

		[Fact]
		public void LogonKeepsTheServersProfileReply()
		{
			Program.cmdUID = "1";
			Program.cmdAuth = "key";
			Program.cmdIP = MainForm.ip;
			using (Logon log = new Logon())
			{
				// The handler runs with a null sender and the dialog is never shown.
				typeof(Logon).GetMethod("btnOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(log, new object[] { null, EventArgs.Empty });

				Assert.Equal(DialogResult.OK, log.DialogResult);
				Assert.Equal(MainForm.ip, log.IP);
				Assert.Contains("<name>Тестовый Зэк</name>", log.xml);
			}
		}

		[Fact]
		public void LoadRejectsAnEmptyOrBrokenReply()
		{
			MainForm form = NewForm();
			UserInfo old = MainForm.userInfo;
			// Cleared so the last assertion shows that none of the three rejected replies set a
			// user.
			MainForm.userInfo = null;
			try
			{
				// An empty string, unclosed XML and well-formed XML without the expected data must
				// each return false.
				Assert.False(form.Load(""));
				Assert.False(form.Load("<data><user>"));
				Assert.False(form.Load("<result>0</result>"));
				Assert.Null(MainForm.userInfo);
			}
			finally
			{
				// A window left open reads userInfo on every clock tick; under Mono the exception calls
				// Application.Exit, which closes every window, also the next one while OnLoad runs.
				MainForm.userInfo = old;
				form.Dispose();
			}
		}

		[Fact]
		public void SecondLoadRefreshesTheProfileWithoutReloadingReferenceData()
		{
			MainForm form = NewForm();
			string xml = GetInfo();
			Assert.True(form.Load(xml));
			// Baselines taken after the first load: the number of getData requests so far and the
			// size of the damage combo.
			int getData = Requests(standIn, "getData");
			int damageLevels = Field<ComboBox>(form, "cbDamage").Items.Count;
			UserInfo first = MainForm.userInfo;

			Assert.True(form.Load(xml));

			// The second load builds a new UserInfo, yet sends no further getData and does not
			// append to the damage combo a second time.
			Assert.NotSame(first, MainForm.userInfo);
			Assert.Equal(getData, Requests(standIn, "getData"));
			Assert.Equal(damageLevels, Field<ComboBox>(form, "cbDamage").Items.Count);
		}
	}
}
