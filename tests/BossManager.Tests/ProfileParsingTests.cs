/*
 * Builds UserInfo directly from hand-written getInfo XML and checks the parsed fields, with no
 * server request. Parse first sets MainForm's private static id, then wraps the extra XML a test
 * passes in a fixed user block. That block holds a URL-encoded name, an energy value of "x" and a
 * quest with only an id. The tests change VKAPI.useVKAPI and MainForm.guildInfo.levels, which are
 * shared statics, so they restore both in finally.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace BossManager.Tests
{
	/// <summary>
	/// The profile parser (UserInfo) on a hand-made getInfo reply: the reply readers it rests on, XmlUtil's
	/// defaults, Unix seconds as local time and the guild level walk.
	/// </summary>
	[Collection("standin")]
	public class ProfileParsingTests
	{
		static UserInfo Parse(string extra)
		{
			typeof(MainForm).GetField("id", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, "1");
			return new UserInfo("<data><user><name>%D0%97%D1%8D%D0%BA</name><rating>50</rating><money>1</money><diamond>2</diamond>" +
				"<sugar>3</sugar><toilet_paper>4</toilet_paper><soap>5</soap><milk>6</milk><energy>x</energy></user>" +
				"<quests><quest><id>3</id></quest></quests><eventBosses/><playerWins/>" + extra + "</data>");
		}

		[Fact]
		public void MissingOrBrokenValuesReadAsTheirDefaults()
		{
			bool vk = VKAPI.useVKAPI;
			VKAPI.useVKAPI = false;
			try
			{
				// Energy "x" and the quest without a value must read as 0. Missing dailyBonus
				// counts and a missing playerGuild read as 0 and null.
				UserInfo ui = Parse("<dailyBonus><ready>1</ready></dailyBonus>");

				Assert.Equal("Зэк", ui.UserName);
				Assert.Equal(0, ui.Energy);
				Assert.Equal(0L, ui.quests["3"]);
				Assert.True(ui.dailyBonusReady);
				Assert.Equal(0, ui.dailyBonusClaims);
				Assert.Equal(0, ui.newGiftsCount);
				Assert.Null(ui.playerGuild);
			}
			finally { VKAPI.useVKAPI = vk; }
		}

		[Fact]
		public void GuildCreationIsLocalTimeAndItsLevelCountsAThresholdReached()
		{
			bool vk = VKAPI.useVKAPI;
			Dictionary<int, int> levels = MainForm.guildInfo.levels;
			VKAPI.useVKAPI = false;
			MainForm.guildInfo.levels = new Dictionary<int, int> { { 1, 0 }, { 2, 1000 }, { 3, 3000 } };
			try
			{
				UserInfo ui = Parse("<playerGuild><guildId>7</guildId><exp>1000</exp><leader>1</leader><founder>1</founder>" +
					"<creation>1700000000</creation><ranks><rank id=\"1\" name=\"Пахан\"/></ranks><members><member rank=\"1\">1</member></members></playerGuild>");

				// 1700000000 Unix seconds is 2023-11-14 22:13:20 UTC, and the parsed date must
				// equal that instant in local time.
				Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20, DateTimeKind.Utc).ToLocalTime(), ui.playerGuild.creationDate);
				// exp 1000 equals level 2's threshold exactly, so reaching it counts: level 2, not
				// 1.
				Assert.Equal(2, ui.playerGuild.Level);
			}
			finally
			{
				VKAPI.useVKAPI = vk;
				MainForm.guildInfo.levels = levels;
			}
		}
	}
}
