/*
 * Serializes the eight possible guild mission settings slots from the shared static dictionary
 * MainForm.guildMissions into child elements of a caller-supplied XML parent. Each present slot
 * becomes one mission element holding a fixed sequence of flag, time, selection, text and number
 * children. Absent slots are skipped silently. The file also holds the form's Dispose override,
 * which releases the designer component container before handing off to the base Form.
 */
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
	public partial class MainForm: Form
	{
		/// <summary>
		/// The caller must pass the document that owns data, because every element here is created
		/// through doc and then appended under data. Nothing existing is removed or replaced, so
		/// calling this twice on the same parent leaves two copies of each mission element.
		/// </summary>
		private void SaveGuildMMissionSettings(XmlDocument doc, XmlElement data)
		{
			// Only keys 0 through 7 inclusive are looked up, so any dictionary entry with another
			// key is never written, and a key that is missing simply produces no element for that
			// slot.
			for (int i = 0; i <= 7; i++)
			{
				if (MainForm.guildMissions.ContainsKey(i))
				{
					MainForm.GuildMission item = MainForm.guildMissions [i];
					string elementName = "guildMission";
					// Slot 0 keeps the bare name while other slots get their number appended, so
					// key 0 gives "guildMission" and key 3 gives "guildMission3".
					if (i > 0)
					{
						elementName += i.ToString ();
					}
					XmlElement missionElement = doc.CreateElement (elementName);
					// The mission element is attached to data first and filled afterwards, which
					// works because it is appended by reference and later children still land
					// inside it.
					data.AppendChild (missionElement);
					XmlElement checkTimeElement = doc.CreateElement ("checkTime");
					// Flags are written as lowercase "true" or "false" through this conditional
					// rather than bool.ToString, which would give "True" or "False".
					checkTimeElement.InnerText = ((!item.chkGuildMissionTime) ? "false" : "true");
					missionElement.AppendChild (checkTimeElement);
					XmlElement checkPrepareTimeElement = doc.CreateElement ("checkPrepareTime");
					checkPrepareTimeElement.InnerText = ((!item.chkPrepareGuildMissionTime) ? "false" : "true");
					missionElement.AppendChild (checkPrepareTimeElement);
					XmlElement checkWaitElement = doc.CreateElement ("checkWait");
					checkWaitElement.InnerText = ((!item.chkGuldMissionWait) ? "false" : "true");
					missionElement.AppendChild (checkWaitElement);
					XmlElement checkBossElement = doc.CreateElement ("checkBoss");
					checkBossElement.InnerText = ((!item.chkGuildMissionBoss) ? "false" : "true");
					missionElement.AppendChild (checkBossElement);
					XmlElement checkBuffsElement = doc.CreateElement ("checkBuffs");
					checkBuffsElement.InnerText = ((!item.chkGuildBuffs) ? "false" : "true");
					missionElement.AppendChild (checkBuffsElement);
					XmlElement checkItemsProfile1Element = doc.CreateElement ("checkItemsProfile1");
					checkItemsProfile1Element.InnerText = ((!item.chkGuildMissionItemsProfile1) ? "false" : "true");
					missionElement.AppendChild (checkItemsProfile1Element);
					XmlElement checkItemsProfile2Element = doc.CreateElement ("checkItemsProfile2");
					checkItemsProfile2Element.InnerText = ((!item.chkGuildMissionItemsProfile2) ? "false" : "true");
					missionElement.AppendChild (checkItemsProfile2Element);
					XmlElement checkItemsProfile3Element = doc.CreateElement ("checkItemsProfile3");
					checkItemsProfile3Element.InnerText = ((!item.chkGuildMissionItemsProfile3) ? "false" : "true");
					missionElement.AppendChild (checkItemsProfile3Element);
					XmlElement checkItemsProfile4Element = doc.CreateElement ("checkItemsProfile4");
					checkItemsProfile4Element.InnerText = ((!item.chkGuildMissionItemsProfile4) ? "false" : "true");
					missionElement.AppendChild (checkItemsProfile4Element);
					XmlElement checkHit1Element = doc.CreateElement ("checkHit1");
					checkHit1Element.InnerText = ((!item.chkGuildMissionHit1) ? "false" : "true");
					missionElement.AppendChild (checkHit1Element);
					XmlElement checkHit2Element = doc.CreateElement ("checkHit2");
					checkHit2Element.InnerText = ((!item.chkGuildMissionHit2) ? "false" : "true");
					missionElement.AppendChild (checkHit2Element);
					XmlElement checkHit4Element = doc.CreateElement ("checkHit4");
					checkHit4Element.InnerText = ((!item.chkGuildMissionHit4) ? "false" : "true");
					missionElement.AppendChild (checkHit4Element);
					XmlElement checkSendMessageElement = doc.CreateElement ("checkSendMessage");
					checkSendMessageElement.InnerText = ((!item.chkGuildMissionSendMessage) ? "false" : "true");
					missionElement.AppendChild (checkSendMessageElement);
					XmlElement checkActiveteItemsElement = doc.CreateElement ("checkActiveteItems");
					checkActiveteItemsElement.InnerText = ((!item.chkActiveteItems) ? "false" : "true");
					missionElement.AppendChild (checkActiveteItemsElement);
					XmlElement checkAddRecidivistsToQueueElement = doc.CreateElement ("checkAddRecidivistsToQueue");
					checkAddRecidivistsToQueueElement.InnerText = ((!item.chkAddRecidivistsToQueue) ? "false" : "true");
					missionElement.AppendChild (checkAddRecidivistsToQueueElement);
					XmlElement checkAddToTopQueueElement = doc.CreateElement ("checkAddToTopQueue");
					checkAddToTopQueueElement.InnerText = ((!item.chkAddToTopQueue) ? "false" : "true");
					missionElement.AppendChild (checkAddToTopQueueElement);
					XmlElement checkClearQueueBeforeElement = doc.CreateElement ("checkClearQueueBefore");
					checkClearQueueBeforeElement.InnerText = ((!item.chkClearQueueBefore) ? "false" : "true");
					missionElement.AppendChild (checkClearQueueBeforeElement);
					XmlElement checkRetreatBattleElement = doc.CreateElement ("checkRetreatBattle");
					checkRetreatBattleElement.InnerText = ((!item.chkRetreatBattle) ? "false" : "true");
					missionElement.AppendChild (checkRetreatBattleElement);
					XmlElement missionTimeElement = doc.CreateElement ("missionTime");
					// Time values use their own ToString with no format or culture argument, so
					// the stored text follows the current culture of the running thread.
					missionTimeElement.InnerText = item.dtGuildMissionTime.ToString ();
					missionElement.AppendChild (missionTimeElement);
					XmlElement missionPrepareTimeElement = doc.CreateElement ("missionPrepareTime");
					missionPrepareTimeElement.InnerText = item.dtPrepareGuildMissionTime.ToString ();
					missionElement.AppendChild (missionPrepareTimeElement);
					XmlElement checkTimeFromElement = doc.CreateElement ("checkTimeFrom");
					checkTimeFromElement.InnerText = item.dtGuildCheckFrom.ToString ();
					missionElement.AppendChild (checkTimeFromElement);
					XmlElement checkTimeToElement = doc.CreateElement ("checkTimeTo");
					checkTimeToElement.InnerText = item.dtGuildCheckTo.ToString ();
					missionElement.AppendChild (checkTimeToElement);
					XmlElement bossElement = doc.CreateElement ("boss");
					// Selection strings are stored as they are; assigning InnerText makes them
					// text content, so characters such as < or & are escaped when the document is
					// written.
					bossElement.InnerText = item.cbGuildMissionBoss;
					missionElement.AppendChild (bossElement);
					XmlElement buffElement = doc.CreateElement ("buff");
					buffElement.InnerText = item.cbGuildBuffs;
					missionElement.AppendChild (buffElement);
					XmlElement profile1Element = doc.CreateElement ("profile1");
					profile1Element.InnerText = item.cbGuildMissionItemsProfile1;
					missionElement.AppendChild (profile1Element);
					XmlElement profile2Element = doc.CreateElement ("profile2");
					profile2Element.InnerText = item.cbGuildMissionItemsProfile2;
					missionElement.AppendChild (profile2Element);
					XmlElement profile3Element = doc.CreateElement ("profile3");
					profile3Element.InnerText = item.cbGuildMissionItemsProfile3;
					missionElement.AppendChild (profile3Element);
					XmlElement profile4Element = doc.CreateElement ("profile4");
					profile4Element.InnerText = item.cbGuildMissionItemsProfile4;
					missionElement.AppendChild (profile4Element);
					XmlElement hit1Element = doc.CreateElement ("hit1");
					hit1Element.InnerText = item.cbGuildMissionHit1;
					missionElement.AppendChild (hit1Element);
					XmlElement hit2Element = doc.CreateElement ("hit2");
					hit2Element.InnerText = item.cbGuildMissionHit2;
					missionElement.AppendChild (hit2Element);
					XmlElement hit4Element = doc.CreateElement ("hit4");
					hit4Element.InnerText = item.cbGuildMissionHit4;
					missionElement.AppendChild (hit4Element);
					XmlElement messageTextElement = doc.CreateElement ("messageText");
					// The free-form message text is stored as one text node, so any line breaks in
					// it stay in the element's content.
					messageTextElement.InnerText = item.txtGuildMissionMessageText;
					missionElement.AppendChild (messageTextElement);
					XmlElement hitsElement = doc.CreateElement ("hits");
					// The unsuffixed "hits" element carries the Hit2 count, while the Hit1 and
					// Hit4 counts go to "hits1" and "hits4".
					hitsElement.InnerText = item.nGuildMissionHit2.ToString ();
					missionElement.AppendChild (hitsElement);
					XmlElement hits1Element = doc.CreateElement ("hits1");
					hits1Element.InnerText = item.nGuildMissionHit1.ToString ();
					missionElement.AppendChild (hits1Element);
					XmlElement hits4Element = doc.CreateElement ("hits4");
					hits4Element.InnerText = item.nGuildMissionHit4.ToString ();
					missionElement.AppendChild (hits4Element);
					XmlElement retreatBattleLevelElement = doc.CreateElement ("retreatBattleLevel");
					// Numeric settings, like the times, are formatted by ToString with no format
					// argument.
					retreatBattleLevelElement.InnerText = item.nRetreatBattleLevel.ToString ();
					missionElement.AppendChild (retreatBattleLevelElement);
					XmlElement waitElement = doc.CreateElement ("wait");
					waitElement.InnerText = item.nGuildMissionWait.ToString ();
					// This wait value is the last child, closing the fixed per-mission sequence
					// that begins with checkTime.
					missionElement.AppendChild (waitElement);
				}
			}
		}

		/// <summary>
		/// Implements the standard Form disposal pattern, where disposing is true for an explicit
		/// Dispose call and false when reached from finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on the explicit path and only when the designer
			// created a container, so a form with no components skips this step.
			if (disposing && this.components != null)
			{
				this.components.Dispose ();
			}
			// The base Form cleanup runs in both cases, so the form's own resources are released
			// whether or not the components branch ran.
			base.Dispose (disposing);
		}
	}
}
