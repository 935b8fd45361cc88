/*
 * Defines the data types that MainForm works with for events, dungeons, lists and settings. Most
 * of them are plain field holders. Several build themselves from an XmlNode through XmlUtil paths,
 * and timestamps go through MainForm.UnixTime. PDEvent.AvailableNodes combines loaded node health
 * with the PDItem definitions in MainForm.PDItemList. DungeonFrags.IsAvailable reads the
 * DungeonNodeList and dungeonNodesWins dictionaries. Because of these lookups, both lists must be
 * filled before either property is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Security.Cryptography;
using System.ServiceModel.Web;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace BossManager
{
	partial class MainForm
	{
		public partial class UserGiftInfo
		{
			/// <summary>
			/// Joins each gift's Message with newline separators and appends " : " plus msg when
			/// msg is not empty. For example, gifts "A" (msg "hi") and "B" (no msg) give "A :
			/// hi\nB", and an empty listGift gives "".
			/// </summary>
			public string Message
			{
				get
				{
					string s = "";
					foreach(GiftInfo gi in listGift)
					{
						if(s.Length > 0)
							s += "\n";
						s +=  gi.Message;
						if(!String.IsNullOrEmpty(gi.msg))
							s += " : " + gi.msg;
					}
					return s;
				}
			}
		}

		/// <summary>
		/// Sorts ListView items by the sub-item in the chosen column, which defaults to 0. Columns
		/// 0, 2, 4 and 6 and above compare as integers, and the rest compare as text.
		/// </summary>
		public class GuildListItemComparer : IComparer
		{
			 private int col;

			 public GuildListItemComparer()
			 {
				 this.col = 0;
			 }

			 public GuildListItemComparer(int column)
			 {
				 this.col = column;
			 }

			 public int Compare(object x, object y)
			 {
				 // In this numeric branch, columns 0 and 2 return i1 - i2, so they sort ascending.
				 // Columns 4 and 6 and above fall through to i2 - i1, so they sort descending.
				 if(col == 0 || col == 2 || col == 4 || col >= 6)
				 {
					 // Only x's sub-item count is checked; when x has no such column, the two
					 // items compare as equal.
					 if(((ListViewItem)x).SubItems.Count <= col)
						 return 0;

					string s1 = ((ListViewItem)x).SubItems[col].Text;
					string s2 = ((ListViewItem)y).SubItems[col].Text;

					// Column 4 drops the last character before parsing, so a text such as "40%"
					// becomes "40"; an empty text here makes Substring throw.
					if(col == 4)
					{
						s1 = s1.Substring(0, s1.Length - 1);
						s2 = s2.Substring(0, s2.Length - 1);
					}
					// Empty text counts as 0, and any other non-numeric text makes int.Parse throw
					// FormatException.
					int i1 = 0, i2 = 0;
					if(s1 != "")
						i1 = int.Parse(s1);
					if(s2 != "")
						i2 = int.Parse(s2);

					if(col == 0 || col == 1 || col == 2)
						return i1 - i2;

					return i2 - i1;
				}

				// Text columns use culture-sensitive String.Compare in ascending order.
				return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
			 }
		}

		public enum BattleMode
		{
			simple = 0,
			cool = 1,
			epic = 2
		}

		public enum ComboMode
		{
			simple = 0,
			cool = 1,
			epic = 2
		}

		public class DungeonMemberRating
		{
			public string uid;
			public int frags;
			public int damage;
			public int defense;
		}

		public class BattleListInfo
		{
			public string uid;
			public int damage;
			public VKAPI.UserInfo ui;
			public int i;
		}

		private enum spell_id
		{
			spell1 = 1,
			spell2,
			spell3,
			spell4,
			spell5,
			spell6,
			spell7
		}

		public class DefenseSpellValue
		{
			public string id;
			public string name;
			public string val;

			public override string ToString()
			{
				return string.Format("{0} - {1}", name, val);
			}
		}

		/// <summary>
		/// Holds one event's state as read from the server XML: energies with their timestamps,
		/// coffee, per-node stages and leaderboard figures.
		/// </summary>
		public class CollectionPVPEvent
		{
			public string launchId;
			public string dngId;
			public int pveEnergy;
			public DateTime dtPveEnergy;
			public int pvpEnergy;
			public DateTime dtPvpEnergy;

			public int coffee;

			public long top1;
			public long top100;

			public long topmy;
			public int placemy;

			public Dictionary<string, int> nodes;

			/// <summary>
			/// Load overwrites every field except topmy and placemy. Those two change only when the
			/// leaderboard contains MainForm.id, so otherwise they keep their earlier values.
			/// </summary>
			public void Load(XmlNode node)
			{
				launchId = XmlUtil.GetString(node, "launchId");
				dngId = XmlUtil.GetString(node, "dng/dngId");
				pveEnergy = XmlUtil.GetInt(node, "pveEnergy");
				pvpEnergy = XmlUtil.GetInt(node, "pvpEnergy");
				dtPveEnergy = MainForm.UnixTime(XmlUtil.GetLong(node, "pveEnergyTS"));
				dtPvpEnergy = MainForm.UnixTime(XmlUtil.GetLong(node, "pvpEnergyTS"));

				coffee = XmlUtil.GetInt(node, "coffee");

				// nodes stays null when there is no dng/nodes element. Otherwise it maps each
				// child's "item" attribute to its integer text. A duplicate id makes Add throw,
				// and non-integer text makes Int32.Parse throw.
				nodes = null;
				XmlNode nodesNode = node.SelectSingleNode("dng/nodes");
				if(nodesNode != null)
				{
					nodes = new Dictionary<string, int>();

					foreach(XmlNode nodeItem in nodesNode.ChildNodes)
					{
						string node_id = XmlUtil.GetAttributeString(nodeItem, "item");
						int node_stage = Int32.Parse(nodeItem.InnerText);
						nodes.Add(node_id, node_stage);
					}
				}

				top1 = 0;
				top100 = 0;

				XmlNodeList topList = node.SelectNodes("top/item");
				foreach(XmlNode top in topList)
				{
					string uid = XmlUtil.GetString(top, "uid");
					long score = XmlUtil.GetLong(top, "score");

					// The entry whose uid equals MainForm.id gives the own score and place. Among
					// the others, top1 keeps the highest score and top100 the lowest; for example,
					// scores 500, 300 and 900 give top1 900 and top100 300. A value of 0 counts as
					// unset.
					if(uid == MainForm.id)
					{
						topmy = score;
						placemy = XmlUtil.GetInt(top, "place");
					}
					else
					{
						if(top1 == 0 || top1 < score)
							top1 = score;
						if(top100 == 0 || top100 > score)
							top100 = score;
					}
				}
			}
		}

		/// <summary>
		/// Has the same shape as CollectionPVPEvent, but energy comes from pveEnergy/amount and
		/// pveEnergy/ts, karma is added, and nodes map ids to health.
		/// </summary>
		public class PDEvent
		{
			public string launchId;
			public string dungeonId;
			public int pveEnergy;
			public DateTime dtPveEnergy;
			public int coffee;
			public int karma;

			public long top1;
			public long top100;

			public long topmy;
			public int placemy;

			public Dictionary<string, int> nodes;

			/// <summary>
			/// Lists the nodes of the dungeonId definition whose health is not zero and which are
			/// either of type "start" or have no inNode with health above zero. For example, if
			/// node B has inNode A with health 0, B is listed when its own health is 50; if A still
			/// has 20, B is left out. A missing dungeonId or node id throws KeyNotFoundException,
			/// and a null nodes throws NullReferenceException.
			/// </summary>
			public List<PDItem.PDNode> AvailableNodes
			{
				get
				{
					List<PDItem.PDNode> list = new List<PDItem.PDNode>();
					if(String.IsNullOrEmpty(dungeonId))
						return list;
					foreach(PDItem.PDNode node in MainForm.PDItemList[dungeonId].Nodes)
					{
						if(nodes[node.id] != 0)
						{
							if(node.type == "start")
							{
								list.Add(node);
							}
							else
							{
								bool exists = false;
								foreach(string inNode in node.inNodes)
								{
									if(nodes[inNode] > 0)
									{
										exists = true;
										break;
									}
								}
								if(!exists)
									list.Add(node);
							}
						}
					}
					return list;
				}
			}

			public void Load(XmlNode node)
			{
				launchId = XmlUtil.GetString(node, "launchId");
				dungeonId = XmlUtil.GetString(node, "dng/dungeonId");
				pveEnergy = XmlUtil.GetInt(node, "pveEnergy/amount");
				dtPveEnergy = MainForm.UnixTime(XmlUtil.GetLong(node, "pveEnergy/ts"));
				coffee = XmlUtil.GetInt(node, "coffee");
				karma = XmlUtil.GetInt(node, "karma");

				nodes = null;
				XmlNodeList nodesList = node.SelectNodes("dng/nodes/item");
				if(nodesList != null)
				{
					nodes = new Dictionary<string, int>();

					foreach(XmlNode nodeItem in nodesList)
					{
						string node_id = XmlUtil.GetString(nodeItem, "id");
						int node_health = XmlUtil.GetInt(nodeItem, "health");
						// Each item's id maps to its health; a repeated id makes Add throw
						// ArgumentException.
						nodes.Add(node_id, node_health);
					}
				}

				top1 = 0;
				top100 = 0;

				XmlNodeList topList = node.SelectNodes("top/item");
				foreach(XmlNode top in topList)
				{
					string uid = XmlUtil.GetString(top, "uid");
					long score = XmlUtil.GetLong(top, "score");

					if(uid == MainForm.id)
					{
						topmy = score;
						placemy = XmlUtil.GetInt(top, "place");
					}
					else
					{
						if(top1 == 0 || top1 < score)
							top1 = score;
						if(top100 == 0 || top100 > score)
							top100 = score;
					}
				}
			}
		}

		/// <summary>
		/// Holds the fight counts for one dungeon node: the task target and the positive, negative
		/// and claimed tallies.
		/// </summary>
		public class DungeonFrags
		{
			public string id;
			public int task;
			public int defense;
			public int positive;
			public int negative;
			public int claimed;

			/// <summary>
			/// Clamps at zero; for example, task 10 with positive 6 and negative 5 gives 0, not -1.
			/// </summary>
			public int Remaining
			{
				get
				{
					int i = task - positive - negative;
					if(i < 0)
						i = 0;
					return i;
				}
			}

			public int Completed
			{
				get
				{
					return positive + negative;
				}
			}

			/// <summary>
			/// Returns false when nothing remains. Otherwise it counts the node's children in
			/// dungeonNodesWins whose Remaining is 0 and requires at least node.border of them. For
			/// example, a border of 2 with three children, two of them finished, gives true. id
			/// must be numeric or int.Parse throws, and every id must be present in both
			/// dictionaries.
			/// </summary>
			public bool IsAvailable
			{
				get
				{
					if(Remaining == 0)
						return false;

					int did = int.Parse(id);

					DungeonNode node = DungeonNodeList[id];
					int available = 0;
					foreach(string child_id in node.children)
					{
						int i = int.Parse(child_id);
						DungeonFrags df = dungeonNodesWins[child_id];
						if(df.Remaining == 0)
							available++;
					}
					return available >= node.border;
				}
			}
		}

		public class Schedule
		{
			public class Map
			{
				public string map;
				public DateTime dtStart;
				public DateTime dtFinish;
			}

			public class Dungeon
			{
				public string dungeon;
				public DateTime dtStart;
				public DateTime dtFinish;
			}

			public string id;
			public string eventId;
			public DateTime dtStart;
			public DateTime dtFinish;
			public DateTime dtEnd;
			public DateTime dtExpires;

			public List<Map> maps = new List<Map>();
			public List<Dungeon> dungeons = new List<Dungeon>();

			/// <summary>
			/// Returns the first map whose window strictly contains the local DateTime.Now, or null
			/// if there is none. A map exactly at its start or finish instant does not count.
			/// </summary>
			public Map CurrentMap
			{
				get
				{
					foreach(Map m in maps)
					{
						DateTime now = DateTime.Now;
						if(m.dtStart < now && m.dtFinish > now)
							return m;
					}
					return null;
				}
			}

			/// <summary>
			/// Uses the same strict window test as CurrentMap, applied to the dungeons list.
			/// </summary>
			public Dungeon CurrentDungeon
			{
				get
				{
					foreach(Dungeon d in dungeons)
					{
						DateTime now = DateTime.Now;
						if(d.dtStart < now && d.dtFinish > now)
							return d;
					}
					return null;
				}
			}
		}

		public class Event
		{
			public string id;
			public string type;
			public string name;

			public string pointsId;
			/// <summary>
			/// Maps a level number to the point threshold of that level. The methods below walk it
			/// in enumeration order and assume the thresholds rise.
			/// </summary>
			public Dictionary<int,long> levels = new Dictionary<int, long>();
			private int level;

			public int restoreAmount;
			public int restoreLength;
			public int maxAlarm;

			public int restorePVEEnergyAmount;
			public int restorePVEEnergyLength;
			public int maxPVEEnergy;

			/// <summary>
			/// Returns the key of the last entry whose threshold is below p, stopping at the first
			/// threshold at or above p. With {1:100, 2:250, 3:500}, p=300 gives 2, p=100 gives 0
			/// and p=1000 gives 3. The result is also stored in level.
			/// </summary>
			public int Level(long p)
			{
				level = 0;
				foreach(KeyValuePair<int,long> kvp in levels)
				{
					if(p <= kvp.Value)
						break;
					level = kvp.Key;
				}
				return level;
			}

			/// <summary>
			/// Returns the truncated percentage of the way from the previous threshold (0 at first)
			/// to the first threshold above p. With the thresholds above and p=300, the step is
			/// 500-250=250 and (50*100)/250 gives 20. It returns 0 once p reaches every threshold.
			/// </summary>
			public int PrToNextLevel(long p)
			{
				long pp = 0;
				int pn = 0;
				foreach(KeyValuePair<int,long> kvp in levels)
				{
					if(p < kvp.Value)
					{
						long d = kvp.Value - pp;
						long p1 = ((p - pp) * 100) / d;
						pn = (int)p1;
						break;
					}
					pp = kvp.Value;
				}
				return pn;
			}

			/// <summary>
			/// Returns the points left to the first threshold above p; with the thresholds above,
			/// p=300 gives 200. It returns 0 when p reaches every threshold.
			/// </summary>
			public int ExpToNextLevel(long p)
			{
				long pp = 0;
				int pn = 0;
				foreach(KeyValuePair<int,long> kvp in levels)
				{
					if(p < kvp.Value)
					{
						long d = kvp.Value - p;
						pn = (int)d;
						break;
					}
					pp = kvp.Value;
				}
				return pn;
			}
		}

		public class TombPVPItem
		{
			public string id;
			public string name;
			public int damage;
			public int dg;

			/// <summary>
			/// Reads the item fields from child elements, and ToString shows the name.
			/// </summary>
			public TombPVPItem(XmlNode node)
			{
				id = XmlUtil.GetString(node, "id");
				name = XmlUtil.GetString(node, "name");
				damage = XmlUtil.GetInt(node, "damage");
				dg = XmlUtil.GetInt(node, "dg");
			}

			public override string ToString()
			{
				return name;
			}
		}

		/// <summary>
		/// Holds a dungeon definition. The constructor reads only the scalar fields, so Nodes stays
		/// empty until it is filled from outside.
		/// </summary>
		public class PDItem
		{
			public List<PDNode> Nodes = new List<PDNode>();

			public string id;
			public string name;
			public string name1;
			public long duration;

			public override string ToString()
			{
				return name;
			}

			public PDItem(XmlNode n)
			{
				id = XmlUtil.GetString(n, "id");
				name = XmlUtil.GetString(n, "name");
				name1 = XmlUtil.GetString(n, "name1");
				duration = XmlUtil.GetLong(n, "duration");
			}

			public class PDNode
			{
				public List<string> inNodes = new List<string>();
				public List<string> outNodes = new List<string>();

				public string id;
				public string dungeon;
				public string name;
				public string type;
				public string mode;
				public int healthFull;

				public override string ToString()
				{
					return name;
				}

				/// <summary>
				/// inNodes and outNodes take the inner text of each item under inNodes and
				/// outNodes. AvailableNodes uses inNodes as a node's predecessors.
				/// </summary>
				public PDNode(XmlNode n)
				{
					id = XmlUtil.GetString(n, "id");
					dungeon = XmlUtil.GetString(n, "dungeon");
					name = XmlUtil.GetString(n, "name");
					type = XmlUtil.GetString(n, "type");
					mode = XmlUtil.GetString(n, "mode");
					healthFull = XmlUtil.GetInt(n, "healthFull");

					XmlNodeList nInNodes = n.SelectNodes("inNodes/item");
					foreach(XmlNode nin in nInNodes)
					{
						inNodes.Add(nin.InnerText);
					}

					XmlNodeList nOutNodes = n.SelectNodes("outNodes/item");
					foreach(XmlNode nout in nOutNodes)
					{
						outNodes.Add(nout.InnerText);
					}

				}
			}
		}

		public class TombPVPMap
		{
			public string id;
			public string name;

			public override string ToString()
			{
				return name;
			}

			public Dictionary<string, Quest> questList = new Dictionary<string, Quest>();
			public Dictionary<string, Node> nodeList = new Dictionary<string, Node>();

			/// <summary>
			/// Builds questList and nodeList keyed by id; a repeated id in either makes
			/// Dictionary.Add throw ArgumentException.
			/// </summary>
			public TombPVPMap(XmlNode n)
			{
				id = XmlUtil.GetString(n, "id");
				name = XmlUtil.GetString(n, "name");

				XmlNodeList qList = n.SelectNodes("quests/item");
				foreach(XmlNode q in qList)
				{
					Quest qst = new Quest(q);
					questList.Add(qst.id, qst);
				}

				XmlNodeList nList = n.SelectNodes("nodes/item");
				foreach(XmlNode nd in nList)
				{
					Node nde = new Node(nd);
					nodeList.Add(nde.id, nde);
				}
			}

			public class Quest
			{
				public string id;
				public Dictionary<string, Task> taskList = new Dictionary<string, Task>();

				/// <summary>
				/// Tasks are keyed by their node, so a quest can hold only one task per node, and a
				/// repeat throws.
				/// </summary>
				public Quest(XmlNode n)
				{
					id = XmlUtil.GetString(n, "id");

					XmlNodeList tList = n.SelectNodes("task/item");
					foreach(XmlNode t in tList)
					{
						Task tsk = new Task(t);
						taskList.Add(tsk.node, tsk);
					}
				}

				public class Task
				{
					public string node;
					public string item;

					public Task(XmlNode n)
					{
						node = XmlUtil.GetString(n, "node");
						item = XmlUtil.GetString(n, "item");
					}
				}
			}

			public class Node
			{
				public string id;
				public string type;
				public int x;
				public int y;

				public Dictionary<string, Children> childrenList = new Dictionary<string, Children>();

				/// <summary>
				/// Coordinates come from coords/x and coords/y, and children are keyed by their id,
				/// so a repeated child id throws.
				/// </summary>
				public Node(XmlNode n)
				{
					id = XmlUtil.GetString(n, "id");
					type = XmlUtil.GetString(n, "type");
					x = XmlUtil.GetInt(n, "coords/x");
					y = XmlUtil.GetInt(n, "coords/y");

					XmlNodeList cList = n.SelectNodes("children/item");
					foreach(XmlNode c in cList)
					{
						Children chldr = new Children(c);
						childrenList.Add(chldr.id, chldr);
					}
				}

				public class Children
				{
					public string id;

					public Children(XmlNode n)
					{
						id = XmlUtil.GetString(n, "id");
					}
				}
			}
		}

		public class BossPollOptions
		{
			public string pollId;
			public string optionId;
			public string bossId;
			public long border;
			public long votes;
			public DateTime dtWin;
			public DateTime dtStart;
			public DateTime dtEnd;
		}

		/// <summary>
		/// Each card string is split into its first character (MLeft, MRight) and the rest (Left,
		/// Right), both upper-cased. For example, "ab10" gives "A" and "B10". A null value or one
		/// of a single character yields "" for both parts.
		/// </summary>
		public class CardGameStatus
		{
			public string cardLeft;
			public string cardRight;
			public int cheatsLeft;

			public string Left
			{
				get
				{
					if(!String.IsNullOrEmpty(cardLeft) && cardLeft.Length > 1)
					{
						return cardLeft.Substring(1).ToUpper();
					}
					return "";
				}
			}

			public string MLeft
			{
				get
				{
					if(!String.IsNullOrEmpty(cardLeft) && cardLeft.Length > 1)
					{
						return cardLeft.Substring(0, 1).ToUpper();
					}
					return "";
				}
			}

			public string Right
			{
				get
				{
					if(!String.IsNullOrEmpty(cardRight) && cardRight.Length > 1)
					{
						return cardRight.Substring(1).ToUpper();
					}
					return "";
				}
			}

			public string MRight
			{
				get
				{
					if(!String.IsNullOrEmpty(cardRight) && cardRight.Length > 1)
					{
						return cardRight.Substring(0, 1).ToUpper();
					}
					return "";
				}
			}
		}

		public enum FriendsType
		{
			Undefined = -1,
			Friends = 0,
			Requests = 1,
			Followers = 2,
			Members = 3,
			UserFriends = 4,
			ListFromFile = 5,
			OutRequests = 6,
			Throw = 7,
			Guild = 8,
			Gift = 9,
			Temp = 10,
			Motherfukers = 11
		}

		public enum ListType
		{
			BadGood = 0,
			Good = 1,
			Bad = 2,
			All = 3
		}

		private class ColDamageInfo
		{
			public DateTime? dt;
			public long damage;

			/// <summary>
			/// The parameterless constructor leaves dt null; both constructors start damage at 0.
			/// </summary>
			public ColDamageInfo(DateTime dt)
			{
				this.dt = dt;
				this.damage = 0;
			}

			public ColDamageInfo()
			{
				this.dt = null;
				this.damage = 0;
			}
		}

		public class GuildDamage
		{
			public string uid;
			public int damage;

			public GuildDamage(string uid, int damage)
			{
				this.uid = uid;
				this.damage = damage;
			}

			/// <summary>
			/// Two instances are equal when both uid and damage match. Equals and == agree on this,
			/// and GetHashCode sums the two hashes, so equal objects hash alike; a null uid makes
			/// GetHashCode throw.
			/// </summary>
			public override bool Equals(Object obj)
			{
			   return obj is GuildDamage && damage == ((GuildDamage)obj).damage && uid == ((GuildDamage)obj).uid;
			}

			public override int GetHashCode()
			{
			   return uid.GetHashCode() + damage.GetHashCode();
			}

			public static bool operator ==(GuildDamage x, GuildDamage y)
			{
				// Two nulls are equal and one null is unequal. ReferenceEquals is used so this
				// check does not call == again.
				if(ReferenceEquals(x, null) || ReferenceEquals(y, null))
					return ReferenceEquals(x, y);
				return x.uid == y.uid && x.damage == y.damage;
			}

			public static bool operator !=(GuildDamage x, GuildDamage y)
			{
				return !(x == y);
			}
		}

		/// <summary>
		/// Holds option values only, with no behaviour of its own.
		/// </summary>
		public class GuildMission
		{
			public bool chkGuildMissionTime;
			public decimal nGuildMissionWait;
			public bool chkPrepareGuildMissionTime;
			public bool chkGuildMissionBoss;
			public bool chkGuildBuffs;
			public bool chkGuildMissionItemsProfile1;
			public bool chkGuildMissionItemsProfile2;
			public bool chkGuildMissionItemsProfile3;
			public bool chkGuildMissionItemsProfile4;
			public bool chkGuildMissionHit1;
			public decimal nGuildMissionHit1;
			public bool chkGuildMissionHit2;
			public decimal nGuildMissionHit2;
			public bool chkGuildMissionHit4;
			public decimal nGuildMissionHit4;
			public bool chkGuildMissionSendMessage;
			public string txtGuildMissionMessageText;
			public bool chkActiveteItems;
			public bool chkGuldMissionWait;
			public bool chkAddRecidivistsToQueue;
			public bool chkAddToTopQueue;
			public bool chkClearQueueBefore;

			public string cbGuildMissionBoss;
			public string cbGuildBuffs;
			public string cbGuildMissionItemsProfile1;
			public string cbGuildMissionItemsProfile2;
			public string cbGuildMissionItemsProfile3;
			public string cbGuildMissionItemsProfile4;
			public string cbGuildMissionHit1;
			public string cbGuildMissionHit2;
			public string cbGuildMissionHit4;

			public TimeSpan dtGuildMissionTime;
			public TimeSpan dtPrepareGuildMissionTime;
			public TimeSpan dtGuildCheckFrom;
			public TimeSpan dtGuildCheckTo;

			public bool chkRetreatBattle;
			public decimal nRetreatBattleLevel;
		}
	}

	public class UserDamageCheckInfo
	{
		public string uid;
		/// <summary>
		/// Keys each damage record by its date, so one user has at most one record per DateTime.
		/// </summary>
		public Dictionary<DateTime, DamageHistoty> damageHistory = new Dictionary<DateTime, DamageHistoty>();

		public UserDamageCheckInfo(string uid)
		{
			this.uid = uid;
		}
	}

	public class DamageHistoty
	{
		public DateTime date;
		public int damage;
		public int totalDamage;

		/// <summary>
		/// Both counters start at zero.
		/// </summary>
		public DamageHistoty(DateTime date)
		{
			this.date = date;
			this.damage = 0;
			this.totalDamage = 0;
		}
	}
}
