/*
 * Loads the game's reference data and the guild's current state from two server calls, then turns
 * them into in-memory collections and on-screen controls. LoadData first fills the fixed present
 * types and requires GetFriendRatings to succeed. It then posts getData and guild.getUpdate with
 * the same key and user, and returns false on an empty or refused reply before any other list is
 * rebuilt. Both JSON replies are converted to XML and read section by section into events,
 * schedules, dungeons, bosses, buffs, craft data, chest race settings and achievements. Guild
 * progress is joined with the dungeon definitions to colour the dungeon lists, and ShowBossList
 * renders the rebuilt boss collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Web;
using System.Xml;
using System.Text.RegularExpressions;
using System.Threading;
using ADOX;

namespace BossManager
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Returns true only after every section has been parsed. It returns false when the friend
		/// ratings step fails or either server reply is empty or refused. Exceptions raised while
		/// parsing are not caught here and reach the caller.
		/// </summary>
		public bool LoadData()
		{
			// Clearing first keeps repeated loads from duplicating the entries. Each PresentType
			// gets an id, a label and the same bonus number that appears in its label: 3, 5, 7, 8
			// or 10.
			cbPresentType.Items.Clear();
			cbPresentType.Items.Add(new PresentType("1", "полбатона +3", 3));
			cbPresentType.Items.Add(new PresentType("2", "шоколадка +5", 5));
			cbPresentType.Items.Add(new PresentType("3", "колбаса +7", 7));
			cbPresentType.Items.Add(new PresentType("4", "карты +8", 8));
			cbPresentType.Items.Add(new PresentType("5", "чай +10", 10));

			// A false result stops loading before this method sends any request of its own.
			if (!GetFriendRatings())
				return false;

			// The method name is sent twice, in the query string and again in the form body,
			// together with the session key and the user id.
			string responseGetData = Post(string.Format("http://{0}/prison/universal.php?getData", ip), string.Format("method=getData&key={0}&user={1}", auth_key, id));
			// A reply of exactly "<result>0</result>" or an empty reply both end loading. In
			// either case the guild update is never requested.
			if (responseGetData == "<result>0</result>")
				return false;
			else if (string.IsNullOrEmpty(responseGetData))
				return false;

			// Pumps pending window messages so the form can repaint, then waits 100 ms before the
			// second request.
			DoEvents();
			System.Threading.Thread.Sleep(100);

			// The guild reply is parsed before getData. Its dungeon wins are needed when
			// lstDungeon is built, and xmlResult is read again later for the current dungeon.
			string sGuildUpdate = Post(string.Format("http://{0}/prison/universal.php?guild.getUpdate", ip), string.Format("method=guild.getUpdate&key={0}&user={1}", auth_key, id));
			if (string.IsNullOrEmpty(sGuildUpdate))
				return false;

			// After conversion the rest of the method uses XPath, with JSON arrays reached through
			// repeated "item" children.
			XmlDocument xmlResult = JSONHelper.ConvertJSONToXML(sGuildUpdate);

			XmlNodeList dcList = xmlResult.SelectNodes("root/guild/dungeonCooldowns/item");
			foreach (XmlNode nodeDC in dcList)
			{
				string dungeonId = XmlUtil.GetString(nodeDC, "dungeonId");
				// The cooldown is stored as the raw long from the reply, with no conversion to a
				// time.
				long cooldown = XmlUtil.GetLong(nodeDC, "cooldown");
				DungeonCooldownList.Add(dungeonId, cooldown);
			}

			// This local map exists only for this call and feeds the wins column of lstDungeon. A
			// dungeonId repeated in the reply makes Dictionary.Add throw, which aborts LoadData.
			Dictionary<string, int> guildDungeonWins = new Dictionary<string, int>();
			XmlNodeList dcGuildList = xmlResult.SelectNodes("root/guild/dungeonWins/item");
			foreach (XmlNode nodeGuildDungeon in dcGuildList)
			{
				string dungeonId = XmlUtil.GetString(nodeGuildDungeon, "dungeonId");
				int count = XmlUtil.GetInt(nodeGuildDungeon, "count");
				guildDungeonWins.Add(dungeonId, count);
			}

			System.Threading.Thread.Sleep(100);
			XmlDocument xmlData = JSONHelper.ConvertJSONToXML(responseGetData);

			// Events are rebuilt from scratch on each load.
			EventList.Clear();
			XmlNodeList nodeEventList = xmlData.SelectNodes("root/events/events/item");
			foreach (XmlNode n in nodeEventList)
			{
				Event newEvent = new Event();
				newEvent.id = XmlUtil.GetString(n, "id");
				newEvent.type = XmlUtil.GetString(n, "type");
				newEvent.name = XmlUtil.GetString(n, "name");
				newEvent.pointsId = XmlUtil.GetString(n, "pointsId");

				// Alarm and PvE energy are each described by an amount restored per period, the
				// period length, and a maximum.
				newEvent.restoreAmount = XmlUtil.GetInt(n, "alarm/restore/amount");
				newEvent.restoreLength = XmlUtil.GetInt(n, "alarm/restore/length");
				newEvent.maxAlarm = XmlUtil.GetInt(n, "alarm/max");

				newEvent.restorePVEEnergyAmount = XmlUtil.GetInt(n, "pveEnergy/restore/amount");
				newEvent.restorePVEEnergyLength = XmlUtil.GetInt(n, "pveEnergy/restore/length");
				newEvent.maxPVEEnergy = XmlUtil.GetInt(n, "pveEnergy/max");

				// Each event level maps a level number to the minimum points needed to reach it.
				XmlNodeList eventLevels = n.SelectNodes("levels/item");
				foreach (XmlNode l in eventLevels)
				{
					int level = XmlUtil.GetInt(l, "level");
					long minPoints = XmlUtil.GetLong(l, "minPoints");
					newEvent.levels.Add(level, minPoints);
				}
				EventList.Add(newEvent.id, newEvent);

				// For a tombPVP event, items and maps are stored by id. Maps are also offered in
				// cbTombMaps, which is cleared first.
				if (newEvent.type == "tombPVP")
				{
					// Тумбочка

					XmlNodeList itemsNodeList = n.SelectNodes("items/item");
					foreach (XmlNode nodeItem in itemsNodeList)
					{
						TombPVPItem item = new TombPVPItem(nodeItem);
						tombPVPItemList.Add(item.id, item);
					}

					cbTombMaps.Items.Clear();
					XmlNodeList mapsNodeList = n.SelectNodes("maps/item");
					foreach (XmlNode nodeMap in mapsNodeList)
					{
						TombPVPMap map = new TombPVPMap(nodeMap);
						tombPVPMapList.Add(map.id, map);
						cbTombMaps.Items.Add(map);
					}
				}

				// PD dungeons must be read before PD nodes, because each node is attached through
				// PDItemList[node.dungeon]. A node naming an unlisted dungeon throws
				// KeyNotFoundException.
				if (newEvent.type == "PD")
				{
					// Ад кромешный

					PDItemList.Clear();
					cbPDDungeons.Items.Clear();
					XmlNodeList dungeonsNodeList = n.SelectNodes("dungeonInfo/dungeons/item");
					foreach (XmlNode nodeDungeon in dungeonsNodeList)
					{
						PDItem item = new PDItem(nodeDungeon);
						PDItemList.Add(item.id, item);
						cbPDDungeons.Items.Add(item);
					}

					XmlNodeList nodesNodeList = n.SelectNodes("dungeonInfo/nodes/item");
					foreach (XmlNode nodeNode in nodesNodeList)
					{
						PDItem.PDNode node = new PDItem.PDNode(nodeNode);
						PDItemList[node.dungeon].Nodes.Add(node);
					}
					// This needs at least one PD dungeon, since setting index 0 on an empty combo
					// throws.
					cbPDDungeons.SelectedIndex = 0;
				}
			}

			ScheduleList.Clear();
			XmlNodeList nodeScheduleList = xmlData.SelectNodes("root/events/schedule/item");
			foreach (XmlNode n in nodeScheduleList)
			{
				Schedule schedule = new Schedule();
				schedule.id = XmlUtil.GetString(n, "id");
				schedule.eventId = XmlUtil.GetString(n, "eventId");
				// All four schedule times are read as longs and turned into DateTime values by
				// UnixTime.
				schedule.dtStart = UnixTime(XmlUtil.GetLong(n, "start"));
				schedule.dtFinish = UnixTime(XmlUtil.GetLong(n, "finish"));
				schedule.dtEnd = UnixTime(XmlUtil.GetLong(n, "end"));
				schedule.dtExpires = UnixTime(XmlUtil.GetLong(n, "expires"));


				XmlNodeList nodeMapList = n.SelectNodes("maps/item");
				foreach (XmlNode nMap in nodeMapList)
				{
					Schedule.Map map = new Schedule.Map();
					map.map = XmlUtil.GetString(nMap, "map");
					map.dtStart = UnixTime(XmlUtil.GetLong(nMap, "start"));
					map.dtFinish = UnixTime(XmlUtil.GetLong(nMap, "finish"));
					schedule.maps.Add(map);
				}

				XmlNodeList nodeDngList = n.SelectNodes("dungeons/item");
				foreach (XmlNode nDng in nodeDngList)
				{
					Schedule.Dungeon dungeon = new Schedule.Dungeon();
					dungeon.dungeon = XmlUtil.GetString(nDng, "dng");
					dungeon.dtStart = UnixTime(XmlUtil.GetLong(nDng, "start"));
					dungeon.dtFinish = UnixTime(XmlUtil.GetLong(nDng, "finish"));
					schedule.dungeons.Add(dungeon);
				}

				ScheduleList.Add(schedule);
				// A schedule becomes current when the local time lies strictly between its start
				// and finish. When several match, the last one read wins. When none match,
				// CurrentSchedule keeps whatever value it had before.
				if (DateTime.Now > schedule.dtStart && DateTime.Now < schedule.dtFinish)
					CurrentSchedule = schedule;
			}

			SlotGameLevels.Clear();
			// Slot game levels map a level id to the minimum experience for that level.
			XmlNodeList nodeSlotLevels = xmlData.SelectNodes("root/slotGame/levels/item");
			foreach (XmlNode n in nodeSlotLevels)
			{
				int id = XmlUtil.GetInt(n, "id");
				long minExp = XmlUtil.GetLong(n, "minExp");
				SlotGameLevels.Add(id, minExp);
			}

			BossSubquestList.Clear();
			XmlNodeList nodeSubQuests = xmlData.SelectNodes("root/subquests/item");
			foreach (XmlNode n in nodeSubQuests)
			{
				string id = XmlUtil.GetString(n, "id");
				string name = XmlUtil.GetString(n, "name");
				// Only the first requirement of a subquest is examined. The subquest is kept only
				// when that requirement is a soloKill, which records the boss it targets.
				XmlNode nReqs = n.SelectSingleNode("reqs/item");
				if (nReqs != null)
				{
					string type = XmlUtil.GetString(nReqs, "type");
					if (type == "soloKill")
					{
						BossSubquest subQuest = new BossSubquest();
						subQuest.id = id;
						subQuest.name = name;
						subQuest.bossId = XmlUtil.GetString(nReqs, "bossId");
						BossSubquestList.Add(id, subQuest);
					}
				}
			}

			DungeonList.Clear();
			// Dungeon definitions from getData provide the names shown in lstDungeon and
			// lblCurrentDungeon.
			XmlNodeList nodeDungeons = xmlData.SelectNodes("root/guilds/dungeons/item");
			foreach (XmlNode n in nodeDungeons)
			{
				Dungeon d = new Dungeon();
				d.name = XmlUtil.GetString(n, "name");
				d.id = XmlUtil.GetString(n, "id");
				DungeonList.Add(d.id, d);
			}

			DungeonDefenseSpellList.Clear();
			XmlNodeList nodeDS = xmlData.SelectNodes("root/guilds/dungeonDefenseSpells/item");
			foreach (XmlNode n in nodeDS)
			{
				DungeonDefenseSpell s = new DungeonDefenseSpell();
				s.name = XmlUtil.GetString(n, "name");
				s.id = XmlUtil.GetString(n, "id");
				s.type = XmlUtil.GetString(n, "type");
				s.owner = XmlUtil.GetString(n, "owner");
				s.damage = XmlUtil.GetInt(n, "damage");
				DungeonDefenseSpellList.Add(s.id, s);
			}

			// Nodes are kept twice: keyed by id for lookups, and in reply order in the scalar
			// list.
			DungeonNodeList.Clear();
			DungeonNodeListScalar.Clear();
			XmlNodeList nodeDN = xmlData.SelectNodes("root/guilds/dungeonNodes/item");
			foreach (XmlNode n in nodeDN)
			{
				DungeonNode dn = new DungeonNode();
				dn.name = XmlUtil.GetString(n, "name");
				dn.id = XmlUtil.GetString(n, "id");
				dn.type = XmlUtil.GetString(n, "type");
				dn.dungeon = XmlUtil.GetString(n, "dungeon");
				dn.defense = XmlUtil.GetInt(n, "defense");
				dn.health = XmlUtil.GetInt(n, "health");
				dn.eventHealth = XmlUtil.GetInt(n, "eventHealth");

				// The node's task comes from frags/capture here, while the current dungeon
				// progress below reads frags/task.
				dn.task = XmlUtil.GetInt(n, "frags/capture");
				dn.border = XmlUtil.GetInt(n, "attackBorder");
				XmlNodeList list = n.SelectNodes("children/item");
				foreach (XmlNode c in list)
					dn.children.Add(c.InnerText);
				DungeonNodeList.Add(dn.id, dn);
				DungeonNodeListScalar.Add(dn);
			}

			lstDungeon.Items.Clear();
			// Shows one row per dungeon with its name and the guild's win count, which is 0 when
			// the guild has none. The Tag keeps the Dungeon object.
			foreach (KeyValuePair<string, Dungeon> kvp in DungeonList)
			{
				int guildWins = 0;
				if (guildDungeonWins.ContainsKey(kvp.Value.id))
					guildWins = guildDungeonWins[kvp.Value.id];

				ListViewItem item = new ListViewItem(new string[] { kvp.Value.name, guildWins.ToString() });
				item.Tag = kvp.Value;
				lstDungeon.Items.Add(item);
			}

			// An empty id means the guild is in no dungeon, and the else branch shows "-".
			string currentDungeonId = XmlUtil.GetString(xmlResult, "root/currentDungeon/dungeon");
			dungeonNodesWins.Clear();
			// Reset before it is recalculated from the current dungeon's nodes.
			InDungeonProcess = false;
			if (!string.IsNullOrEmpty(currentDungeonId))
			{
				lblCurrentDungeon.Text = DungeonList[currentDungeonId].name;
				XmlNodeList nodeCD = xmlResult.SelectNodes("root/currentDungeon/nodes/item");
				// Fights on the first node returned do not count toward InDungeonProcess. Only
				// fights on later nodes count.
				bool isFirst = true;

				int sum = 0;
				foreach (XmlNode n in nodeCD)
				{
					string id = XmlUtil.GetString(n, "id");
					DungeonFrags frags = new DungeonFrags();
					frags.id = XmlUtil.GetString(n, "id");
					frags.task = XmlUtil.GetInt(n, "frags/task");
					frags.defense = XmlUtil.GetInt(n, "defense");
					frags.positive = XmlUtil.GetInt(n, "frags/positive");
					frags.negative = XmlUtil.GetInt(n, "frags/negative");
					frags.claimed = XmlUtil.GetInt(n, "claimed");
					dungeonNodesWins.Add(id, frags);

					if (isFirst)
					{
						isFirst = false;
					}
					else
					{
						InDungeonProcess = InDungeonProcess || frags.positive > 0 || frags.negative > 0;
					}
					// Adds the fights still open on every node, including the first. For example,
					// tasks 10 and 5 with positive+negative of 5 and 5 give 5 + 0 = 5.
					sum += frags.task - frags.positive - frags.negative;
				}

				// startDungeonNode forces the flag on, but a sum of 0 then turns it off again. A
				// dungeon with nothing left to fight is therefore never shown as in progress.
				if (startDungeonNode)
					InDungeonProcess = true;
				if (sum == 0)
					InDungeonProcess = false;
			}
			else
			{
				InDungeonProcess = false;
				lblCurrentDungeon.Text = "-";
			}

			// Dark red marks a dungeon in progress, and dark blue marks every other case.
			if (InDungeonProcess)
			{
				lblCurrentDungeon.ForeColor = Color.DarkRed;
			}
			else
			{
				lblCurrentDungeon.ForeColor = Color.DarkBlue;
			}

			lstDungeonNodes.Items.Clear();
			foreach (KeyValuePair<string, DungeonNode> dn in DungeonNodeList)
			{
				// Only nodes of the guild's current dungeon are listed.
				if (dn.Value.dungeon != currentDungeonId)
					continue;

				// Remaining fights equal task minus positive minus negative. For example, task 10
				// with 6 positive and 1 negative leaves 3.
				int remain = 0;
				if (dungeonNodesWins.ContainsKey(dn.Value.id))
					remain = dungeonNodesWins[dn.Value.id].task - dungeonNodesWins[dn.Value.id].positive - dungeonNodesWins[dn.Value.id].negative;

				ListViewItem item = new ListViewItem(new string[] { dn.Value.name, remain.ToString() });
				// The colour checks run in order and later ones overwrite earlier ones. A finished
				// node gets green on yellow. A node with no fights gets white on dark red, and
				// this wins when the task is also 0. Claimed nodes then take a new background:
				// light green when their current defense is below the node's base defense,
				// otherwise light gray. Available nodes override all of this with italic
				// underlined blue on steel blue.
				if (dungeonNodesWins[dn.Value.id].task == dungeonNodesWins[dn.Value.id].positive + dungeonNodesWins[dn.Value.id].negative)
				{
					item.ForeColor = Color.DarkGreen;
					item.BackColor = Color.LightYellow;
				}
				if (dungeonNodesWins[dn.Value.id].positive + dungeonNodesWins[dn.Value.id].negative == 0)
				{
					item.ForeColor = Color.White;
					item.BackColor = Color.DarkRed;
				}

				if (dungeonNodesWins[dn.Value.id].claimed > 0 && dungeonNodesWins[dn.Value.id].defense < dn.Value.defense)
				{
					item.BackColor = Color.LightGreen;
				}
				if (dungeonNodesWins[dn.Value.id].claimed > 0 && dungeonNodesWins[dn.Value.id].defense >= dn.Value.defense)
				{
					item.BackColor = Color.LightGray;
				}

				// The Tag holds the progress record, not the DungeonNode definition.
				item.Tag = dungeonNodesWins[dn.Value.id];

				if (dungeonNodesWins[dn.Value.id].IsAvailable)
				{
					item.Font = new Font(item.Font, FontStyle.Italic | FontStyle.Underline);
					item.ForeColor = Color.Blue;
					item.BackColor = Color.LightSteelBlue;
				}

				lstDungeonNodes.Items.Add(item);
			}

			BossInfoList.Clear();
			XmlNodeList nodeBosses = xmlData.SelectNodes("root/bosses/item");
			foreach (XmlNode n in nodeBosses)
			{
				string name_longID = XmlUtil.GetString(n, "name");
				string id = XmlUtil.GetString(n, "id");
				BossInfo info = new BossInfo(id, name_longID);
				info.type = XmlUtil.GetString(n, "type");
				info.display_order = XmlUtil.GetInt(n, "display_order");
				info.health = XmlUtil.GetString(n, "health");
				info.bigboss = XmlUtil.GetString(n, "bigboss");
				info.cooldown = XmlUtil.GetLong(n, "cooldown");
				// The third argument supplies the value used when the field is absent: null for
				// the previous boss and -1 for the needed keys.
				info.prev_boss_id = XmlUtil.GetString(n, "prev_boss_id", null);
				info.needed_keys = XmlUtil.GetInt(n, "needed_keys", -1);

				// Reset to 0, then set from the first craftCoolness requirement only.
				info.requredCraftCoolness = 0;
				XmlNodeList nr = n.SelectNodes("requirements/item");
				if (nr != null)
				{
					foreach (XmlNode requirements in nr)
					{
						string type = XmlUtil.GetString(requirements, "type");
						if (type == "craftCoolness")
						{
							info.requredCraftCoolness = XmlUtil.GetInt(requirements, "value");
							break;
						}
					}
				}

				// Доп. нагрузка с подсчетом количества жетонов поллюции
				XmlNodeList nodeRewards = n.SelectNodes("rewards/item");
				if (nodeRewards != null)
				{
					foreach (XmlNode r in nodeRewards)
					{
						string type = XmlUtil.GetString(r, "type");
						// The loop stops at the first effectPollToken reward even when its tokenId
						// is not "1". In that case the count stays at whatever the BossInfo
						// constructor set.
						if (type == "effectPollToken")
						{
							string tokenId = XmlUtil.GetString(r, "tokenId");
							if (tokenId == "1")
								info.effectPollToken = XmlUtil.GetInt(r, "value");
							break;
						}
					}
				}

				// Получение списка доступных режимов
				XmlNodeList nodeModeList = n.SelectNodes("battle_modes/item");
				if (nodeModeList != null)
				{
					foreach (XmlNode nodeMode in nodeModeList)
					{
						BattleModeEntry bme = new BattleModeEntry();
						bme.id = XmlUtil.GetInt(nodeMode, "id");
						bme.type = XmlUtil.GetString(nodeMode, "type");
						bme.name = XmlUtil.GetString(nodeMode, "name");
						info.modes.Add(bme);
					}
				}
				// The guild mode level is -1 when the boss has no guild mode requirement.
				info.guildModeLevel = XmlUtil.GetInt(n, "guild_mode/reqs/item/value", -1);

				BossInfoList.Add(id, info);
			}

			// Runs only after BossInfoList has been fully rebuilt, so the boss rows reflect this
			// load.
			ShowBossList();

			XmlNodeList backsList = xmlData.SelectNodes("root/backs/item");
			foreach (XmlNode n in backsList)
			{
				Backs p = new Backs();
				p.id = XmlUtil.GetString(n, "id");
				p.currency = XmlUtil.GetString(n, "currency");
				p.price = XmlUtil.GetString(n, "price");

				// Each requirement becomes a map from child element name to its text. A child name
				// repeated within one requirement makes Dictionary.Add throw.
				XmlNodeList nr = n.SelectNodes("requirements/item");
				foreach (XmlNode n2 in nr)
				{
					Dictionary<string, string> entry = new Dictionary<string, string>();
					foreach (XmlNode nn in n2.ChildNodes)
					{
						entry.Add(nn.Name, nn.InnerText);
					}
					p.requirements.Add(entry);
				}
				BacksList.Add(p.id, p);
			}

			XmlNodeList spellsList = xmlData.SelectNodes("root/spell_combos/item");
			foreach (XmlNode n in spellsList)
			{
				SpellCombo item = new SpellCombo();
				item.id = XmlUtil.GetString(n, "id");
				item.boss = XmlUtil.GetString(n, "boss");
				item.level = XmlUtil.GetString(n, "level");
				// Level "1" and level "2" get their own labels, and any other value, including an
				// empty one, gets the third label.
				item.levelName = item.level == "1" ? "пацанское" : item.level == "2" ? "блатное" : "авто";
				item.size = XmlUtil.GetString(n, "size");
				SpellComboList.Add(item.id, item);
			}

			// Список бафов
			XmlNodeList buffsList = xmlData.SelectNodes("root/buffs/item");
			// The same Buff object goes into BuffsList and into both combos, so all three refer to
			// one instance.
			cbBuffs.Items.Clear();
			cbGuildBuffs.Items.Clear();
			BuffsList.Clear();
			foreach (XmlNode n in buffsList)
			{
				Buff entry = new Buff();
				entry.id = XmlUtil.GetString(n, "id");
				entry.name = XmlUtil.GetString(n, "name");
				entry.use_currency = XmlUtil.GetString(n, "use_currency");
				entry.use_price = XmlUtil.GetInt(n, "use_price");
				// Cooldown and duration fall back to 0 when absent.
				entry.cooldown = XmlUtil.GetInt(n, "cooldown", 0);
				entry.duration = XmlUtil.GetInt(n, "duration", 0);

				XmlNodeList ndItems = n.SelectNodes("requirements/item");
				foreach (XmlNode ndItem in ndItems)
				{
					string type = XmlUtil.GetString(ndItem, "type");
					// Only the first eventLevel requirement is kept. It ties the buff to an event
					// id and the minimum level in that event.
					if (type == "eventLevel")
					{
						entry.eventId = XmlUtil.GetString(ndItem, "eventId");
						entry.eventLevel = XmlUtil.GetInt(ndItem, "value");
						break;
					}
				}
				BuffsList.Add(entry.id, entry);
				cbBuffs.Items.Add(entry);
				cbGuildBuffs.Items.Add(entry);
			}

			XmlNode ndCollections = xmlData.SelectSingleNode("root/collections");
			// Every child node of the collections element is read, whatever its name.
			foreach (XmlNode n in ndCollections.ChildNodes)
			{
				Collection c = new Collection();
				c.id = XmlUtil.GetString(n, "id");
				c.name = XmlUtil.GetString(n, "name");
				c.town_id = XmlUtil.GetString(n, "town_id");
				CollectionItemsList.Add(c.id, c);
			}

			MuddiesList.Clear();
			XmlNodeList muddiesList = xmlData.SelectNodes("root/muddies/list/item");
			foreach (XmlNode n in muddiesList)
			{
				Muddy muddy = new Muddy();
				muddy.id = XmlUtil.GetString(n, "id");
				muddy.name = XmlUtil.GetString(n, "name");
				muddy.type = XmlUtil.GetString(n, "type");
				muddy.description = XmlUtil.GetString(n, "description");
				MuddiesList.Add(muddy.id, muddy);
			}

			XmlNodeList nodeCraftZones = xmlData.SelectNodes("root/craft_zones/item");
			foreach (XmlNode n in nodeCraftZones)
			{
				CraftZone zone = new CraftZone();
				zone.id = XmlUtil.GetString(n, "id");
				zone.name = XmlUtil.GetString(n, "name");
				// A craft zone's slots are stored as their id strings.
				XmlNodeList nodeSlotsItem = n.SelectNodes("slots/item");
				foreach (XmlNode ns in nodeSlotsItem)
				{
					string slot = XmlUtil.GetString(ns, "id");
					zone.slots.Add(slot);
				}
				CraftZonesList.Add(zone.id, zone);
			}

			CraftItemsList.Clear();
			XmlNodeList nodeCraftItems = xmlData.SelectNodes("root/craft_items/item");
			foreach (XmlNode n in nodeCraftItems)
			{
				CraftItem item = new CraftItem();
				item.id = XmlUtil.GetString(n, "id");
				item.name = XmlUtil.GetString(n, "name");
				item.category = XmlUtil.GetString(n, "category");
				item.coolness = XmlUtil.GetInt(n, "coolness");
				item.zone = XmlUtil.GetString(n, "zone");
				CraftItemsList.Add(item.id, item);
			}

			// Гильдии
			XmlNode nodeGuild = xmlData.SelectSingleNode("root/guilds");

			// Параметры гильдии
			if (nodeGuild != null)
			{
				// The guild block is optional, and when it is missing guildInfo keeps its earlier
				// values.
				guildInfo.maxPopulation = XmlUtil.GetInt(nodeGuild, "maxPopulation");
				guildInfo.activityNorm = XmlUtil.GetInt(nodeGuild, "activityNorm");

				// Уровни гильдии
				XmlNodeList nodeExpItem = nodeGuild.SelectNodes("levels/item");
				if (nodeExpItem != null)
				{
					foreach (XmlNode n in nodeExpItem)
					{
						int id = XmlUtil.GetInt(n, "id", -1);
						int minExp = XmlUtil.GetInt(n, "minExp", -1);
						// Levels with a missing or non-positive id are skipped. A missing minExp
						// is stored as -1.
						if (id > 0)
							guildInfo.levels.Add(id, minExp);
					}
				}
			}

			// Забег
			XmlNode nodeChestRace = xmlData.SelectSingleNode("root/chest_race");
			// Without a chest_race block, chestRaceInfo is left unchanged from the previous load.
			if (nodeChestRace != null)
			{
				chestRaceInfo.taskInfo.Clear();
				chestRaceInfo.raceLength = XmlUtil.GetLong(nodeChestRace, "raceLength");
				chestRaceInfo.acceptLength = XmlUtil.GetLong(nodeChestRace, "acceptLength");
				chestRaceInfo.opponentsChangeCD = XmlUtil.GetInt(nodeChestRace, "opponentsChangeCD");
				chestRaceInfo.dailyCap = XmlUtil.GetInt(nodeChestRace, "dailyCap");
				chestRaceInfo.enemyCount = XmlUtil.GetInt(nodeChestRace, "enemyCount");

				XmlNodeList nodeTaskGroups = nodeChestRace.SelectNodes("taskGroups/item");
				// The array is sized to the number of groups. Convert.ToInt32 throws on text that
				// is empty or not a number.
				chestRaceInfo.taskGroups = new int[nodeTaskGroups.Count];
				for (int i = 0; i < nodeTaskGroups.Count; i++)
				{
					chestRaceInfo.taskGroups[i] = Convert.ToInt32(nodeTaskGroups[i].InnerText);
				}

				XmlNodeList nodeTasks = nodeChestRace.SelectNodes("tasks/item");
				foreach (XmlNode n in nodeTasks)
				{
					ChestRaceInfo.TaskInfo ti = new ChestRaceInfo.TaskInfo();
					ti.id = XmlUtil.GetInt(n, "id");
					ti.type = XmlUtil.GetString(n, "type");
					ti.group = XmlUtil.GetInt(n, "group");
					ti.description = XmlUtil.GetString(n, "description");
					ti.weight = XmlUtil.GetInt(n, "weight");
					// cityId falls back to an empty string, so it is never null.
					ti.cityId = XmlUtil.GetString(n, "cityId", "");
					chestRaceInfo.taskInfo.Add(ti.id, ti);
				}

				chestRaceInfo.keys.Clear();
				XmlNodeList nodeKeys = nodeChestRace.SelectNodes("keys/item");
				foreach (XmlNode n in nodeKeys)
				{
					ChestRaceInfo.Keys key = new ChestRaceInfo.Keys();
					key.id = XmlUtil.GetString(n, "id");
					key.name = XmlUtil.GetString(n, "name");
					key.cap = XmlUtil.GetInt(n, "cap", 0);

					chestRaceInfo.keys.Add(key.id, key);
				}

				chestRaceInfo.chests.Clear();
				XmlNodeList nodeChests = nodeChestRace.SelectNodes("chests/item");
				foreach (XmlNode n in nodeChests)
				{
					ChestRaceInfo.Chests c = new ChestRaceInfo.Chests();
					c.id = XmlUtil.GetString(n, "id");
					c.type = XmlUtil.GetString(n, "type");
					// A chest with no key price gets a null key id and a value of 0.
					c.chestKeyId = XmlUtil.GetString(n, "price/chestKey/id", null);
					c.chestKeyValue = XmlUtil.GetInt(n, "price/chestKey/value", 0);
					chestRaceInfo.chests.Add(c.id, c);
				}
			}

			XmlNodeList nodeAchievements = xmlData.SelectNodes("root/achievements/item");
			foreach (XmlNode n in nodeAchievements)
			{
				Achievement a = new Achievement();
				a.id = XmlUtil.GetString(n, "id");
				a.name = XmlUtil.GetString(n, "name");
				a.category = XmlUtil.GetInt(n, "category");
				a.display_order = XmlUtil.GetInt(n, "display_order");

				// Each achievement level keeps its requirements as raw name-to-text maps, read
				// back below by the "value" key.
				XmlNodeList nodeLevels = n.SelectNodes("levels/item");
				foreach (XmlNode nodeLevel in nodeLevels)
				{
					Achievement.Level level = new Achievement.Level();
					level.level = XmlUtil.GetInt(nodeLevel, "level");
					level.name = XmlUtil.GetString(nodeLevel, "name");
					level.points = XmlUtil.GetInt(nodeLevel, "points");

					XmlNodeList nodeReqs = nodeLevel.SelectNodes("reqs/item");
					foreach (XmlNode nodeReqItem in nodeReqs)
					{
						Dictionary<string, string> entry = new Dictionary<string, string>();
						foreach (XmlNode nn in nodeReqItem.ChildNodes)
						{
							entry.Add(nn.Name, nn.InnerText);
						}
						level.reqs.Add(entry);
					}
					a.levels.Add(level);
				}
				AchievementList.Add(a.id, a);
			}

			// The points row may not exist yet. When it does, column 1 is refreshed with the
			// user's total.
			if (lvItemPoints != null)
			{
				lvItemPoints.SubItems[1].Text = userInfo.TotalPoints.ToString();
			}

			// Fills the threshold combos from four fixed achievement ids, using the "value" of
			// each level's first requirement. A missing id throws KeyNotFoundException, and a
			// level without requirements throws on reqs[0].
			Achievement ach = AchievementList["1"];
			foreach (Achievement.Level AL in ach.levels)
			{
				cbDamage.Items.Add(AL.reqs[0]["value"]);
			}
			cbDamage.SelectedIndex = 0;

			ach = AchievementList["383"];
			foreach (Achievement.Level AL in ach.levels)
			{
				cbDamageR.Items.Add(AL.reqs[0]["value"]);
			}
			cbDamageR.SelectedIndex = 0;

			ach = AchievementList["2"];
			foreach (Achievement.Level AL in ach.levels)
			{
				cbPoison.Items.Add(AL.reqs[0]["value"]);
			}
			cbPoison.SelectedIndex = 0;

			ach = AchievementList["42"];
			foreach (Achievement.Level AL in ach.levels)
			{
				cbRub.Items.Add(AL.reqs[0]["value"]);
			}
			cbRub.SelectedIndex = 0;

			
			// Reached only after every section has been parsed and every control filled.
			return true;
		}

		/// <summary>
		/// Fills the bosses list from userInfo's wins and keys; LoadData and each later Load call it.
		/// The chest race and guild mission boss lists are filled on the first call only.
		/// </summary>
		void ShowBossList()
		{
			// All rows are rebuilt on each call.
			listView1.Items.Clear();
			ListViewItem bossItem = null;
			// Prisoners, guardians and recidivists are rendered by three identical passes that
			// differ only in the list group they use.
			foreach (BossInfo bi in BossInfoList.GetPrisonerList())
			{
				UserInfo.PlayerWin winInfo = null;
				if (userInfo != null && userInfo.ListPlayerWin.ContainsKey(bi.id))
					winInfo = userInfo.ListPlayerWin[bi.id];

				string sWin = "0";
				// The attack count for a boss comes from bossAttackList and shows "0" when the
				// boss has no entry.
				if (bossAttackList.ContainsKey(bi.id))
				{
					int win = bossAttackList[bi.id];
					sWin = win.ToString();
				}

				// Columns are the boss name, an empty column, "wins/attacks" and the dropped keys.
				// The last two are empty when the user has no win record for the boss.
				bossItem = new ListViewItem(
					new string[] 
					{ 
						bi.name, 
						"", 
						winInfo == null ? "" : winInfo.winCount + "/" + sWin,
						winInfo == null ? "" : winInfo.droppedKeys
					});
				// The icon depends on the win count: below 10 gives 0, 10 to 49 gives 1, 50 to 99
				// gives 2, and 100 or more gives 3. For example, 57 wins give icon 2.
				int winCount = winInfo == null ? 0 : Convert.ToInt32(winInfo.winCount);
				bossItem.ImageIndex = winCount < 10 ? 0 : winCount < 50 ? 1 : winCount < 100 ? 2 : 3;
				bossItem.Tag = bi;
				bossItem.Group = listView1.Groups["prisoners"];
				listView1.Items.Add(bossItem);
				if (!bDataLoaded) cbChestRaceBoss.Items.Add(bi);
				if (!bDataLoaded) cbGuildMissionBoss.Items.Add(bi);
			}
			// Only the chest race combo gets a default selection. This needs at least one prisoner
			// boss, since an empty combo throws on index 0.
			if (!bDataLoaded) cbChestRaceBoss.SelectedIndex = 0;

			foreach (BossInfo bi in BossInfoList.GetGuardianList())
			{
				UserInfo.PlayerWin winInfo = null;
				if (userInfo != null && userInfo.ListPlayerWin.ContainsKey(bi.id))
					winInfo = userInfo.ListPlayerWin[bi.id];

				string sWin = "0";
				if (bossAttackList.ContainsKey(bi.id))
				{
					int win = bossAttackList[bi.id];
					sWin = win.ToString();
				}

				bossItem = new ListViewItem(
					new string[]
					{ 
						bi.name, 
						"", 
						winInfo == null ? "" : winInfo.winCount + "/" + sWin,
						winInfo == null ? "" : winInfo.droppedKeys
					});
				int winCount = winInfo == null ? 0 : Convert.ToInt32(winInfo.winCount);
				bossItem.ImageIndex = winCount < 10 ? 0 : winCount < 50 ? 1 : winCount < 100 ? 2 : 3;
				bossItem.Tag = bi;
				// Guardian rows are built the same way as prisoner rows and placed in the
				// guardians group.
				bossItem.Group = listView1.Groups["guardians"];
				listView1.Items.Add(bossItem);
				if (!bDataLoaded) cbChestRaceBoss.Items.Add(bi);
				if (!bDataLoaded) cbGuildMissionBoss.Items.Add(bi);
			}

			// Рецидивисты
			foreach (BossInfo bi in BossInfoList.GetRecidivistList())
			{
				// Recidivist rows are built the same way again and placed in the recidivists
				// group.
				UserInfo.PlayerWin winInfo = null;
				if (userInfo != null && userInfo.ListPlayerWin.ContainsKey(bi.id))
					winInfo = userInfo.ListPlayerWin[bi.id];

				string sWin = "0";
				if (bossAttackList.ContainsKey(bi.id))
				{
					int win = bossAttackList[bi.id];
					sWin = win.ToString();
				}

				bossItem = new ListViewItem(
					new string[]
					{ 
						bi.name, 
						"", 
						winInfo == null ? "" : winInfo.winCount + "/" + sWin,
						winInfo == null ? "" : winInfo.droppedKeys
					});
				int winCount = winInfo == null ? 0 : Convert.ToInt32(winInfo.winCount);
				bossItem.ImageIndex = winCount < 10 ? 0 : winCount < 50 ? 1 : winCount < 100 ? 2 : 3;
				bossItem.Tag = bi;
				bossItem.Group = listView1.Groups["recidivists"];
				listView1.Items.Add(bossItem);
				if (!bDataLoaded) cbChestRaceBoss.Items.Add(bi);
				if (!bDataLoaded) cbGuildMissionBoss.Items.Add(bi);
			}
		}
	}
}
