using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
	public partial class MainForm: Form
	{
		/// <summary>
		/// Writes one child element of data for each guild-mission slot 0 to 7 that has an entry in
		/// guildMissions. Slots without an entry write nothing, so a missing element means an empty
		/// slot.
		/// </summary>
		private void SaveGuildMMissionSettings(XmlDocument doc, XmlElement data)
		{
			// Fixed range: a key outside 0..7 in guildMissions is never saved.
			for (int i = 0; i <= 7; i++)
			{
				if (MainForm.guildMissions.ContainsKey(i))
				{
					MainForm.GuildMission item = MainForm.guildMissions [i];
					// Slot 0 uses the bare name "guildMission" and slots 1 to 7 add the index,
					// giving "guildMission1" to "guildMission7".
					string text = "guildMission";
					if (i > 0)
					{
						text += i.ToString ();
					}
					// Element names are the stored keys, spelling included (for example
					// "checkActiveteItems"). Renaming one changes the file format.
					XmlElement xmlElement = doc.CreateElement (text);
					data.AppendChild (xmlElement);
					XmlElement xmlElement2 = doc.CreateElement ("checkTime");
					// Flags are written as lowercase "true"/"false", not the "True"/"False" that
					// bool.ToString() gives.
					xmlElement2.InnerText = ((!item.chkGuildMissionTime) ? "false" : "true");
					xmlElement.AppendChild (xmlElement2);
					XmlElement xmlElement3 = doc.CreateElement ("checkPrepareTime");
					xmlElement3.InnerText = ((!item.chkPrepareGuildMissionTime) ? "false" : "true");
					xmlElement.AppendChild (xmlElement3);
					XmlElement xmlElement4 = doc.CreateElement ("checkWait");
					xmlElement4.InnerText = ((!item.chkGuldMissionWait) ? "false" : "true");
					xmlElement.AppendChild (xmlElement4);
					XmlElement xmlElement5 = doc.CreateElement ("checkBoss");
					xmlElement5.InnerText = ((!item.chkGuildMissionBoss) ? "false" : "true");
					xmlElement.AppendChild (xmlElement5);
					XmlElement xmlElement6 = doc.CreateElement ("checkBuffs");
					xmlElement6.InnerText = ((!item.chkGuildBuffs) ? "false" : "true");
					xmlElement.AppendChild (xmlElement6);
					XmlElement xmlElement7 = doc.CreateElement ("checkItemsProfile1");
					xmlElement7.InnerText = ((!item.chkGuildMissionItemsProfile1) ? "false" : "true");
					xmlElement.AppendChild (xmlElement7);
					XmlElement xmlElement8 = doc.CreateElement ("checkItemsProfile2");
					xmlElement8.InnerText = ((!item.chkGuildMissionItemsProfile2) ? "false" : "true");
					xmlElement.AppendChild (xmlElement8);
					XmlElement xmlElement9 = doc.CreateElement ("checkItemsProfile3");
					xmlElement9.InnerText = ((!item.chkGuildMissionItemsProfile3) ? "false" : "true");
					xmlElement.AppendChild (xmlElement9);
					XmlElement xmlElement10 = doc.CreateElement ("checkItemsProfile4");
					xmlElement10.InnerText = ((!item.chkGuildMissionItemsProfile4) ? "false" : "true");
					xmlElement.AppendChild (xmlElement10);
					XmlElement xmlElement11 = doc.CreateElement ("checkHit1");
					xmlElement11.InnerText = ((!item.chkGuildMissionHit1) ? "false" : "true");
					xmlElement.AppendChild (xmlElement11);
					XmlElement xmlElement12 = doc.CreateElement ("checkHit2");
					xmlElement12.InnerText = ((!item.chkGuildMissionHit2) ? "false" : "true");
					xmlElement.AppendChild (xmlElement12);
					XmlElement xmlElement13 = doc.CreateElement ("checkHit4");
					xmlElement13.InnerText = ((!item.chkGuildMissionHit4) ? "false" : "true");
					xmlElement.AppendChild (xmlElement13);
					XmlElement xmlElement14 = doc.CreateElement ("checkSendMessage");
					xmlElement14.InnerText = ((!item.chkGuildMissionSendMessage) ? "false" : "true");
					xmlElement.AppendChild (xmlElement14);
					XmlElement xmlElement15 = doc.CreateElement ("checkActiveteItems");
					xmlElement15.InnerText = ((!item.chkActiveteItems) ? "false" : "true");
					xmlElement.AppendChild (xmlElement15);
					XmlElement xmlElement16 = doc.CreateElement ("checkAddRecidivistsToQueue");
					xmlElement16.InnerText = ((!item.chkAddRecidivistsToQueue) ? "false" : "true");
					xmlElement.AppendChild (xmlElement16);
					XmlElement xmlElement17 = doc.CreateElement ("checkAddToTopQueue");
					xmlElement17.InnerText = ((!item.chkAddToTopQueue) ? "false" : "true");
					xmlElement.AppendChild (xmlElement17);
					XmlElement xmlElement18 = doc.CreateElement ("checkClearQueueBefore");
					xmlElement18.InnerText = ((!item.chkClearQueueBefore) ? "false" : "true");
					xmlElement.AppendChild (xmlElement18);
					XmlElement xmlElement19 = doc.CreateElement ("checkRetreatBattle");
					xmlElement19.InnerText = ((!item.chkRetreatBattle) ? "false" : "true");
					xmlElement.AppendChild (xmlElement19);
					XmlElement xmlElement20 = doc.CreateElement ("missionTime");
					// Parameterless ToString() uses the type's default format. For dates this
					// depends on the current culture, so the stored text varies with the machine's
					// regional settings.
					xmlElement20.InnerText = item.dtGuildMissionTime.ToString ();
					xmlElement.AppendChild (xmlElement20);
					XmlElement xmlElement21 = doc.CreateElement ("missionPrepareTime");
					xmlElement21.InnerText = item.dtPrepareGuildMissionTime.ToString ();
					xmlElement.AppendChild (xmlElement21);
					XmlElement xmlElement22 = doc.CreateElement ("checkTimeFrom");
					xmlElement22.InnerText = item.dtGuildCheckFrom.ToString ();
					xmlElement.AppendChild (xmlElement22);
					XmlElement xmlElement23 = doc.CreateElement ("checkTimeTo");
					xmlElement23.InnerText = item.dtGuildCheckTo.ToString ();
					xmlElement.AppendChild (xmlElement23);
					// Combo and text values are stored as their plain text.
					XmlElement xmlElement24 = doc.CreateElement ("boss");
					xmlElement24.InnerText = item.cbGuildMissionBoss;
					xmlElement.AppendChild (xmlElement24);
					XmlElement xmlElement25 = doc.CreateElement ("buff");
					xmlElement25.InnerText = item.cbGuildBuffs;
					xmlElement.AppendChild (xmlElement25);
					XmlElement xmlElement26 = doc.CreateElement ("profile1");
					xmlElement26.InnerText = item.cbGuildMissionItemsProfile1;
					xmlElement.AppendChild (xmlElement26);
					XmlElement xmlElement27 = doc.CreateElement ("profile2");
					xmlElement27.InnerText = item.cbGuildMissionItemsProfile2;
					xmlElement.AppendChild (xmlElement27);
					XmlElement xmlElement28 = doc.CreateElement ("profile3");
					xmlElement28.InnerText = item.cbGuildMissionItemsProfile3;
					xmlElement.AppendChild (xmlElement28);
					XmlElement xmlElement29 = doc.CreateElement ("profile4");
					xmlElement29.InnerText = item.cbGuildMissionItemsProfile4;
					xmlElement.AppendChild (xmlElement29);
					XmlElement xmlElement30 = doc.CreateElement ("hit1");
					xmlElement30.InnerText = item.cbGuildMissionHit1;
					xmlElement.AppendChild (xmlElement30);
					XmlElement xmlElement31 = doc.CreateElement ("hit2");
					xmlElement31.InnerText = item.cbGuildMissionHit2;
					xmlElement.AppendChild (xmlElement31);
					XmlElement xmlElement32 = doc.CreateElement ("hit4");
					xmlElement32.InnerText = item.cbGuildMissionHit4;
					xmlElement.AppendChild (xmlElement32);
					XmlElement xmlElement33 = doc.CreateElement ("messageText");
					xmlElement33.InnerText = item.txtGuildMissionMessageText;
					xmlElement.AppendChild (xmlElement33);
					// The unsuffixed "hits" element stores the Hit2 count, while "hits1" and
					// "hits4" store the Hit1 and Hit4 counts.
					XmlElement xmlElement34 = doc.CreateElement ("hits");
					xmlElement34.InnerText = item.nGuildMissionHit2.ToString ();
					xmlElement.AppendChild (xmlElement34);
					XmlElement xmlElement35 = doc.CreateElement ("hits1");
					xmlElement35.InnerText = item.nGuildMissionHit1.ToString ();
					xmlElement.AppendChild (xmlElement35);
					XmlElement xmlElement36 = doc.CreateElement ("hits4");
					xmlElement36.InnerText = item.nGuildMissionHit4.ToString ();
					xmlElement.AppendChild (xmlElement36);
					XmlElement xmlElement37 = doc.CreateElement ("retreatBattleLevel");
					xmlElement37.InnerText = item.nRetreatBattleLevel.ToString ();
					xmlElement.AppendChild (xmlElement37);
					XmlElement xmlElement38 = doc.CreateElement ("wait");
					xmlElement38.InnerText = item.nGuildMissionWait.ToString ();
					xmlElement.AppendChild (xmlElement38);
				}
			}
		}

		/// <summary>
		/// Managed components are released only on an explicit Dispose (disposing true). The base
		/// class is always called so the form's own handle is freed.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose ();
			}
			base.Dispose (disposing);
		}
	}
}
