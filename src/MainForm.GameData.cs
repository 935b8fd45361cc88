/*
 * Holds the main form's shared game data in static dictionaries and lists, along with the small
 * record types stored in them. Most record types only hold fields. Several computed properties
 * read the static collections directly, so Dungeon, DungeonNode and ChestRace give correct answers
 * only after DungeonCooldownList, DungeonNodeList, DungeonNodeListScalar, collectionPVPEvent and
 * chestRaceInfo are filled. BossInfoDictionary asks the main form to reload bosses when a key is
 * missing. Gift records accept themselves by posting to the game server and logging the reply, and
 * several comparers sort list-view rows and guild requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
	/// <summary>
	/// Description of MainForm.
	/// </summary>
	public partial class MainForm : Form
	{
		#region WinAPI
		/// <summary>
		/// Window message ids are looked up once, during static initialization, from their names.
		/// Win32 returns the same id for the same name in every process of the session, so code
		/// that posts and code that handles a message agree only if both use the same name.
		/// </summary>
		protected static readonly uint uAddLogMessage = RegisterWindowMessage("AddLogMessage");
		protected static readonly uint uComboNotReadyMessage = RegisterWindowMessage("ComboNotReadyMessage");
		protected static readonly uint uRefreshFriendsListMessage = RegisterWindowMessage("RefreshFriendsListMessage");
		protected static readonly uint uRefreshParamsMessage = RegisterWindowMessage("uRefreshParamsMessage");
		protected static readonly uint uStartChestRaceTimerMessage = RegisterWindowMessage("uStartChestRaceTimerMessage");
		protected static readonly uint uStopChestRaceTimerMessage = RegisterWindowMessage("uStopChestRaceTimerMessage");
		protected static readonly uint uGoToTrayMessage = RegisterWindowMessage("uGoToTrayMessage");
		protected static readonly uint uUpdateTimeMessage = RegisterWindowMessage("uUpdateTimeMessage");
		protected static readonly uint uLoadMissionsMessage = RegisterWindowMessage("uLoadMissionsMessage");
		protected static readonly uint uStartFMessage = RegisterWindowMessage("StartF");
		protected static readonly uint uMessageBox = RegisterWindowMessage("MessageBox");
		protected static readonly uint uQuestMessage = RegisterWindowMessage("QuestMessage");
		#endregion
		#region static
		/// <summary>
		/// Set when MainForm's static fields are first initialized, not when the form is shown.
		/// </summary>
		protected static DateTime dtStart = DateTime.Now;

		/// <summary>
		/// A public, process-wide lock object; code that locks on it shares one critical section
		/// across threads.
		/// </summary>
		static public object syncObject = new Object();
		static public string ip = "203.0.113.10"; 
		#endregion

		/// <summary>
		/// Dictionary of string lists keyed by a string; it starts empty and is shared by every
		/// MainForm instance.
		/// </summary>
		internal static Dictionary<string, List<string>> selectedTombNodes = new Dictionary<string, List<string>>();
		private static string lastMsgId = null;
		
		#region Dictionary
		public static Dictionary<string, FriendInfo> FriendsList = new Dictionary<string, FriendInfo>();
		/// <summary>
		/// Stays null until some code assigns it, so readers must check for null before using it.
		/// </summary>
		internal static Dictionary<string, int> listFriendsAll=null;
		/// <summary>
		/// Left null until loaded; DungeonNode.EventRemaining and IsEventAvailable treat null as
		/// "no event".
		/// </summary>
		public static CollectionPVPEvent collectionPVPEvent = null;
		public static PDEvent pdEvent = null;
		public static List<FriendRating> friendRatingsList = new List<FriendRating>();
		public static string lidForAdd = "";
		public static string lidForAddGift = "";
		public static List<string> WhiteList = new List<string>();
		public static List<string> WhiteLists = new List<string>();
		public static List<string> ChestRaceReject = new List<string>();
		/// <summary>
		/// Boss lookups through this dictionary's own indexer can trigger a boss reload; see
		/// BossInfoDictionary.
		/// </summary>
		public static BossInfoDictionary BossInfoList = new BossInfoDictionary();
		public static Dictionary<string, Achievement> AchievementList = new Dictionary<string, Achievement>();
		public static Dictionary<string, Backs> BacksList = new Dictionary<string, Backs>();
		public static Dictionary<string, SpellCombo> SpellComboList = new Dictionary<string, SpellCombo>();
		public static Dictionary<string, Buff> BuffsList = new Dictionary<string, Buff>();
		public static Dictionary<string, CraftItem> CraftItemsList = new Dictionary<string, CraftItem>();
		public static Dictionary<string, CraftZone> CraftZonesList = new Dictionary<string, CraftZone>();
		public static Dictionary<string, Collection> CollectionItemsList = new Dictionary<string, Collection>();
		public static Dictionary<string, Muddy> MuddiesList = new Dictionary<string, Muddy>();
		/// <summary>
		/// Static task, key and chest definitions that ChestRace properties look up by task id.
		/// </summary>
		public static ChestRaceInfo chestRaceInfo = new ChestRaceInfo();
		/// <summary>
		/// Maps a dungeon id to a unix timestamp; Dungeon.Cooldown and Dungeon.Allow treat 0 as "no
		/// cooldown".
		/// </summary>
		public static Dictionary<string, long> DungeonCooldownList = new Dictionary<string, long>();
		public static GuildInfo guildInfo = new GuildInfo();
		public static Dictionary<string, BossSubquest> BossSubquestList = new Dictionary<string, BossSubquest>();
		public static Dictionary<string, Dungeon> DungeonList = new Dictionary<string, Dungeon>();
		public static Dictionary<string, DungeonNode> DungeonNodeList = new Dictionary<string, DungeonNode>();
		/// <summary>
		/// The order of this list decides which node DungeonNode.IsFirst reports as the first node
		/// of each dungeon.
		/// </summary>
		public static List<DungeonNode> DungeonNodeListScalar = new List<DungeonNode>();
		public static Dictionary<string, DungeonFrags> dungeonNodesWins = new Dictionary<string, DungeonFrags>();
		public static Dictionary<string, DungeonDefenseSpell> DungeonDefenseSpellList = new Dictionary<string, DungeonDefenseSpell>();
		public static Dictionary<int, long> SlotGameLevels = new Dictionary<int, long>();

		public static Dictionary<string, Event> EventList = new Dictionary<string, Event>();
		public static List<Schedule> ScheduleList = new List<Schedule>();
		public static Schedule CurrentSchedule = null;

		public static Dictionary<string, TombPVPItem> tombPVPItemList = new Dictionary<string, TombPVPItem>();
		public static Dictionary<string, TombPVPMap> tombPVPMapList = new Dictionary<string, TombPVPMap>();
		public static Dictionary<string, PDItem> PDItemList = new Dictionary<string, PDItem>();
		#endregion

		#region PresentType
		public class PresentType
		{
			public string id;
			public string name;
			public int energy;

			/// <summary>
			/// Stores the id, display name and energy value exactly as given; ToString shows only
			/// the name.
			/// </summary>
			public PresentType(string id, string name, int energy)
			{
				this.id = id;
				this.name = name;
				this.energy = energy;
			}

			public override string ToString()
			{
				return name;
			}
		}
		#endregion

		#region BattleModeEntry
		public class BattleModeEntry
		{
			public int id;
			public string type;
			public string name;

			public BattleModeEntry()
			{

			}
		}
		#endregion
		#region BossInfo
		public class BossInfo
		{
			public string id;
			public string name;
			public int display_order;
			public string type;
			public string health;
			public string bigboss;
			public long cooldown;
			public int requredCraftCoolness;
			public string prev_boss_id;
			public int needed_keys;
			public int guildModeLevel;

			/// <summary>
			/// Starts at -1 until something assigns a token.
			/// </summary>
			public int effectPollToken = -1;
			public List<BattleModeEntry> modes = new List<BattleModeEntry>();
			/// <summary>
			/// Parses the health string on every read; null or non-numeric text gives 0, for
			/// example "abc" reads as 0 and "1500" as 1500.
			/// </summary>
			public long Health
			{
				get { long health = 0; long.TryParse(this.health, out health); return health; }
			}

			public BossInfo(string id, string name)
			{
				this.id = id;
				this.name = name;
			}

			public override string ToString()
			{
				return this.name;
			}
		}
		#endregion
		#region BossInfoDictionary
		/// <summary>
		/// A boss dictionary that also compares bosses by display_order, so its list methods can
		/// sort with the dictionary itself as the comparer.
		/// </summary>
		public class BossInfoDictionary : Dictionary<string, BossInfo>, IComparer<BossInfo>
		{
			public BossInfoDictionary()
			{
			}

			/// <summary>
			/// Hides the base indexer. On a missing key the getter first calls
			/// mainForm.ReloadBosses(null), then reads the base entry, which throws
			/// KeyNotFoundException if the reload did not add the key. The setter writes straight
			/// to the base dictionary.
			/// </summary>
			public new BossInfo this[string key]
			{
				get
				{
					if (!base.ContainsKey(key))
						mainForm.ReloadBosses(null);
					return base[key];
				}
				set
				{
					base[key] = value;
				}
			}

			/// <summary>
			/// Collects the bosses whose type matches exactly (case-sensitive, null matches null)
			/// and sorts them by ascending display_order. An unmatched type gives an empty list.
			/// </summary>
			public List<BossInfo> GetList(string type)
			{
				List<BossInfo> list = new List<BossInfo>();
				foreach (KeyValuePair<string, BossInfo> kvp in this)
				{
					if (kvp.Value.type == type)
					{
						list.Add(kvp.Value);
					}
				}
				list.Sort(this);
				return list;
			}
			/// <summary>
			/// Returns every boss, sorted by ascending display_order.
			/// </summary>
			public List<BossInfo> GetList()
			{
				List<BossInfo> list = new List<BossInfo>();
				foreach (KeyValuePair<string, BossInfo> kvp in this)
				{
					list.Add(kvp.Value);
				}
				list.Sort(this);
				return list;
			}
			public List<BossInfo> GetRecidivistList()
			{
				return GetList("recidivist");
			}
			public List<BossInfo> GetPrisonerList()
			{
				return GetList("prisoner");
			}
			public List<BossInfo> GetGuardianList()
			{
				return GetList("guardian");
			}
			/// <summary>
			/// Orders by display_order, so a boss with order 2 sorts before one with order 5
			/// because 2 - 5 is negative.
			/// </summary>
			public int Compare(BossInfo x, BossInfo y)
			{
				return x.display_order - y.display_order;
			}
		}

		#endregion

		#region Backs
		public class Backs
		{
			public string id;
			public string currency;
			public string price;
			/// <summary>
			/// Each requirement is a dictionary of string key/value pairs; the list starts empty.
			/// </summary>
			public List<Dictionary<string, string>> requirements = new List<Dictionary<string, string>>();

			public Backs()
			{
			}
		}
		#endregion

		#region SpellCombo
		public class SpellCombo
		{
			public string id;
			public string boss;
			public string level;
			public string levelName;
			public string size;
			public SpellCombo()
			{
			}
		}
		#endregion

		#region Buff
		public class Buff
		{
			public string id;
			public string name;
			public int use_price;
			public string use_currency;
			public int group;
			public int cooldown;
			public int duration;

			/// <summary>
			/// -1 means no count is known; ToString then shows only the name.
			/// </summary>
			public int count = -1;
			public string eventId;
			public int eventLevel;


			/// <summary>
			/// Appends the count when it is zero or more, so a buff named "X" with count 3 prints
			/// "X : 3", and with count -1 prints just "X".
			/// </summary>
			public override string ToString()
			{
				string buffText = name;
				if (count >= 0)
				{
					buffText += string.Format(" : {0}", count);
				}

				return buffText;
			}
		}
		#endregion

		#region Collection
		public class Collection
		{
			public string id;
			public string name;
			public string town_id;

			public Collection()
			{
			}
		}
		#endregion

		#region Muddy
		public class Muddy
		{
			public string id;
			public string name;
			public string description;
			public string type;

			public Muddy()
			{
			}
		}
		#endregion
		#region CraftZone
		public class CraftZone
		{
			public string id;
			public string name;
			/// <summary>
			/// Slot ids for this zone; the list starts empty.
			/// </summary>
			public List<string> slots = new List<string>();

			public CraftZone()
			{
			}

			public override string ToString()
			{
				return name;
			}
		}
		#endregion
		#region CraftItem
		public class CraftItem
		{
			public string id;
			public string name;
			public string zone;
			public int coolness;
			public string category;

			public CraftItem()
			{
			}
		}
		#endregion
		#region Achievement
		public class Achievement
		{
			public string id;
			public string name;
			public int category;
			public int display_order;

			/// <summary>
			/// Each Level carries its own point value and list of requirement dictionaries.
			/// </summary>
			public List<Level> levels = new List<Level>();

			public class Level
			{
				public int level;
				public string name;
				public int points;

				public List<Dictionary<string, string>> reqs = new List<Dictionary<string, string>>();
				public Level()
				{
				}
			}

			public Achievement()
			{
			}
		}
		#endregion
		#region GuildInfo
		public class GuildInfo
		{
			public int maxPopulation;
			public int activityNorm;
			/// <summary>
			/// Maps an int key to an int value; it starts empty.
			/// </summary>
			public Dictionary<int, int> levels = new Dictionary<int, int>();

			public GuildInfo()
			{
			}
		}
		#endregion
		#region ChestRaceInfo
		public class ChestRaceInfo
		{
			public long raceLength;
			public long acceptLength;
			public int opponentsChangeCD;
			public int dailyCap;
			public int enemyCount;
			/// <summary>
			/// Null until assigned; nothing in this class creates the array.
			/// </summary>
			public int[] taskGroups;

			/// <summary>
			/// ChestRace properties index this dictionary with every task id, so a task id missing
			/// here makes those properties throw.
			/// </summary>
			public Dictionary<int, TaskInfo> taskInfo = new Dictionary<int, TaskInfo>();
			public Dictionary<string, Keys> keys = new Dictionary<string, Keys>();
			public Dictionary<string, Chests> chests = new Dictionary<string, Chests>();

			public ChestRaceInfo()
			{
			}

			public class Keys
			{
				public string id;
				public string name;
				public int cap;

				public Keys()
				{
				}
			}
			public class Chests
			{
				public string id;
				public string type;
				public string chestKeyId;
				public int chestKeyValue;


				public Chests()
				{
				}
			}

			public class TaskInfo
			{
				public int id;
				public string type;
				public string cityId;
				public int group;
				public string description;
				public int weight;

				public TaskInfo()
				{
				}
			}
		}
		#endregion
		#region BossSubquest
		public class BossSubquest
		{
			public string id;
			public string name;
			public string bossId;

			public BossSubquest()
			{
			}
		}
		#endregion
		#region Dungeon
		public class Dungeon
		{
			public string id;
			public string name;

			/// <summary>
			/// Reads this dungeon's entry in DungeonCooldownList, so the id must already be present
			/// there. A stored 0 gives DateTime.MinValue; any other value is converted through
			/// MainForm.UnixTime.
			/// </summary>
			public DateTime Cooldown
			{
				get
				{
					long unixtime = DungeonCooldownList[this.id];
					if (unixtime == 0)
					{
						return DateTime.MinValue;
					}
					else
					{
						DateTime dt = MainForm.UnixTime(unixtime);
						return dt;
					}
				}
			}
			/// <summary>
			/// True when no cooldown is stored (0) or when the converted cooldown time is earlier
			/// than DateTime.Now. It throws like Cooldown when the id is missing.
			/// </summary>
			public bool Allow
			{
				get
				{
					long unixtime = DungeonCooldownList[this.id];
					if (unixtime == 0)
					{
						return true;
					}
					else
					{
						DateTime dt = MainForm.UnixTime(unixtime);
						return (dt < DateTime.Now);
					}
				}
			}
			public override string ToString()
			{
				return name;
			}
		}
		#endregion
		#region DungeonNode
		public class DungeonNode
		{
			public string id;
			public string dungeon;
			public string name;
			public string type;
			public int health;
			public int eventHealth;
			public int defense;
			public int task;
			public int border;

			public List<string> children = new List<string>();

			public override string ToString()
			{
				return name;
			}

			/// <summary>
			/// Scans DungeonNodeListScalar for the first node of the same dungeon and is true only
			/// if that node has this id. A dungeon with no nodes in the list gives false.
			/// </summary>
			public bool IsFirst
			{
				get
				{
					foreach (DungeonNode node in DungeonNodeListScalar)
					{
						if (node.dungeon == dungeon)
						{
							return this.id == node.id;
						}
					}
					return false;
				}
			}

			/// <summary>
			/// Subtracts this node's recorded wins in collectionPVPEvent.nodes from eventHealth.
			/// For example eventHealth 5 with 3 wins gives 2, and a node with no entry keeps its
			/// full eventHealth. With no event or no node map, eventHealth is returned unchanged.
			/// </summary>
			public int EventRemaining
			{
				get
				{
					if (collectionPVPEvent == null)
					{
						return eventHealth;
					}
					if (collectionPVPEvent.nodes == null)
					{
						return eventHealth;
					}
					int wins = 0;
					if (collectionPVPEvent.nodes.ContainsKey(id))
					{
						wins = collectionPVPEvent.nodes[id];
					}

					return eventHealth - wins;
				}
			}

			/// <summary>
			/// The checks run in order: no event gives false, then a node with exactly 0 remaining
			/// gives false, then the first node of its dungeon gives true. Otherwise it counts the
			/// children whose EventRemaining is 0 and compares that count with border. With border
			/// 2 and three children, two of them at 0, the node is available. Each child id must
			/// exist in DungeonNodeList.
			/// </summary>
			public bool IsEventAvailable
			{
				get
				{
					if (collectionPVPEvent == null)
					{
						return false;
					}
					if (this.EventRemaining == 0)
					{
						return false;
					}
					if (this.IsFirst)
					{
						return true;
					}
					int defeated = 0;
					foreach (string child in this.children)
					{
						DungeonNode c = DungeonNodeList[child];
						if (c.EventRemaining == 0)
						{
							defeated++;
						}
					}
					return defeated >= this.border;
				}
			}

		}
		#endregion
		#region DungeonDefenseSpell
		public class DungeonDefenseSpell
		{
			public string id;
			public string name;
			public string owner;
			public string type;
			public int damage;

			public DungeonDefenseSpell()
			{
			}

		}
		#endregion

		#region ChestRace
		public class ChestRace
		{
			/// <summary>
			/// Maps a key id to a count; it starts empty.
			/// </summary>
			public Dictionary<string, int> chestKeys = new Dictionary<string, int>();
			public long assignTS;
			public long acceptTS;
			public int todayWinsCount;
			public long todayWinsTS;
			public int enemyWins;
			public int winsCount;
			public int crExp;
			public int goldPieceCount;
			/// <summary>
			/// tasks and opponents are null until assigned, and every property below that loops
			/// over them expects them to be set.
			/// </summary>
			public Task[] tasks;
			public Opponent[] opponents;

			/// <summary>
			/// Each level needs 10 more experience on top of the step before: the thresholds run
			/// 100, 210, 330, 460 and so on. With crExp 250 the loop passes 100 and 210 and stops
			/// at 330, giving level 3. Exactly 100 stays at level 1 because the test is strictly
			/// greater.
			/// </summary>
			public int crLevel
			{
				get
				{
					int lev = 1;
					int req = 100;
					int add = 10;
					while (this.crExp > req)
					{
						req += 100 + add;
						add += 10;
						lev++;
					}
					return lev;

				}
			}
			/// <summary>
			/// Repeats the crLevel loop but returns the gap to the current threshold: crExp 250
			/// stops at 330, leaving 80, and crExp 100 leaves 0.
			/// </summary>
			public int crRemain
			{
				get
				{
					int lev = 1;
					int req = 100;
					int add = 10;
					while (this.crExp > req)
					{
						req += 100 + add;
						add += 10;
						lev++;
					}
					return req - this.crExp;

				}
			}


			#region class Task
			public class Task
			{
				public int id;
				public int target;
				public int progress;

				public bool IsReady
				{
					get
					{
						// True once progress has reached target; progress above target also
						// counts.
						return target <= progress;
					}
				}
			}
			#endregion
			#region class Opponent
			public class Opponent
			{
				public int id;
				public string uid;
				public string name;
				public int winsCount;
				public string progress;
			}
			#endregion
			/// <summary>
			/// True when any task has id 21. An empty task array gives false.
			/// </summary>
			public bool IsVote2
			{
				get
				{
					foreach (Task t in this.tasks)
					{
						if (t.id == 21)
						{
							return true;
						}
					}
					return false;
				}
			}
			/// <summary>
			/// True when any task has id 14.
			/// </summary>
			public bool IsDamageNeed
			{
				get
				{
					foreach (Task t in this.tasks)
					{
						if (t.id == 14)
						{
							return true;
						}
					}
					return false;
				}
			}
			/// <summary>
			/// Looks up each task's definition in chestRaceInfo.taskInfo and is true when a task's
			/// city id is non-empty and appears in ChestRaceReject.
			/// </summary>
			public bool IsReject
			{
				get
				{
					foreach (Task t in this.tasks)
					{
						ChestRaceInfo.TaskInfo ti = chestRaceInfo.taskInfo[t.id];
						String cityId = ti.cityId;
						if (!String.IsNullOrEmpty(cityId) && ChestRaceReject.IndexOf(cityId) >= 0)
						{
							return true;
						}
					}
					return false;
				}
			}
			/// <summary>
			/// True when some task has a city id and is still unfinished (progress below target).
			/// </summary>
			public bool ExistsCityForEnergy
			{
				get
				{
					foreach (Task t in this.tasks)
					{
						ChestRaceInfo.TaskInfo ti = chestRaceInfo.taskInfo[t.id];
						String cityId = ti.cityId;
						if (!String.IsNullOrEmpty(cityId) && t.target > t.progress)
						{
							return true;
						}
					}
					return false;
				}
			}
			/// <summary>
			/// True when some task has a city id other than "5" or "8"; completion does not matter
			/// here.
			/// </summary>
			public bool ExistsCityWithProfit
			{
				get
				{
					foreach (Task t in this.tasks)
					{
						ChestRaceInfo.TaskInfo ti = chestRaceInfo.taskInfo[t.id];
						String cityId = ti.cityId;
						if (!String.IsNullOrEmpty(cityId) && cityId != "5" && cityId != "8")
						{
							return true;
						}
					}
					return false;
				}
			}

			/// <summary>
			/// Returns the city id of the first unfinished task that has one, in array order, or
			/// null when there is none.
			/// </summary>
			public string CityId
			{
				get
				{
					foreach (Task t in this.tasks)
					{
						ChestRaceInfo.TaskInfo ti = chestRaceInfo.taskInfo[t.id];
						String cityId = ti.cityId;
						if (!String.IsNullOrEmpty(cityId) && t.progress < t.target)
						{
							return cityId;
						}
					}
					return null;
				}
			}
			/// <summary>
			/// True only when every task has progress at least equal to target; an empty task array
			/// gives true.
			/// </summary>
			public bool IsReady
			{
				get
				{
					foreach (Task t in this.tasks)
					{
						if (t.progress < t.target)
						{
							return false;
						}
					}
					return true;
				}
			}
			/// <summary>
			/// Parses each opponent's progress as a double with "." as the decimal separator, then
			/// scales it by 100 and truncates. "1.0" becomes 100 and makes this true, while "0.5"
			/// becomes 50. Empty or null progress counts as 0.
			/// </summary>
			public bool IsFail
			{
				get
				{
					for (int i = 0; i < this.opponents.Length; i++)
					{
						System.Globalization.CultureInfo ci = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
						ci.NumberFormat.NumberDecimalSeparator = ".";

						int progress = 0;
						if (!string.IsNullOrEmpty(opponents[i].progress))
						{
							progress = (int)(double.Parse(opponents[i].progress, ci) * 100.0);
						}
						if (progress == 100)
						{
							return true;
						}
					}
					return false;
				}

			}
		}
		#endregion
		#region FriendRating
		public class FriendRating
		{
			public string uid;
			public string rating;
		}
		#endregion
		#region BossQueue
		public class BossQueue
		{
			public string id;
			public string name;
			public BattleMode mode;
			public ComboMode comboMode;
			public bool guild_mode;
			public bool repeat1;
			public bool repeat2;
			public bool repeat3;
			/// <summary>
			/// Maps the boss id and comboMode to a code string: ids "2", "3" and "4" give 4–6, 7–9
			/// and 10–12 for simple, cool and any other mode, so id "3" in cool mode gives "8". Any
			/// other id gives "0".
			/// </summary>
			public string SComboMode
			{
				get
				{
					string comboKod = "0";
					if (id == "2")
					{
						comboKod = (comboMode == ComboMode.simple ? "4" : (comboMode == ComboMode.cool ? "5" : "6"));
					}
					else
						if (id == "3")
						{
							comboKod = (comboMode == ComboMode.simple ? "7" : (comboMode == ComboMode.cool ? "8" : "9"));
						}
						else
							if (id == "4")
							{
								comboKod = (comboMode == ComboMode.simple ? "10" : (comboMode == ComboMode.cool ? "11" : "12"));
							}
					return comboKod;
				}
			}
			public string type = "boss";
			public List<String> spellList = new List<string>();

			public BossQueue(string id, string name, BattleMode mode, bool guild_mode)
			{
				this.id = id;
				this.name = name;
				this.mode = mode;
				this.guild_mode = guild_mode;
				type = "boss";
				repeat1 = repeat2 = repeat3 = false;
			}
			/// <summary>
			/// Builds a "node" entry from dungeon frags. The name comes from DungeonNodeList, so
			/// df.id must exist there. mode and comboMode keep their default enum values.
			/// </summary>
			public BossQueue(DungeonFrags df)
			{
				this.id = df.id;
				this.name = DungeonNodeList[df.id].name;
				this.type = "node";
				this.guild_mode = false;
				repeat1 = repeat2 = repeat3 = false;
			}
			/// <summary>
			/// Builds a "boss" entry from boss info; mode and comboMode are left at their default
			/// enum values.
			/// </summary>
			public BossQueue(BossInfo bi)
			{
				this.id = bi.id;
				this.name = bi.name;
				this.type = "boss";
				this.guild_mode = false;
				repeat1 = repeat2 = repeat3 = false;
			}

			/// <summary>
			/// Appends one suffix letter for mode and one for comboMode when either is not simple,
			/// so a simple/simple entry shows only the name.
			/// </summary>
			public override string ToString()
			{
				return name + " " + (mode == BattleMode.simple ? "" : (mode == BattleMode.cool ? "Б" : "А")) + (comboMode == ComboMode.simple ? "" : (comboMode == ComboMode.cool ? "б" : "а"));
			}
		}
		#endregion

		#region FriendsListItemComparer
		/// <summary>
		/// Implements the manual sorting of items by columns.
		/// </summary>
		public class FriendsListItemComparer : IComparer
		{
			private int col;
			public FriendsListItemComparer()
			{
				col = 0;
			}
			/// <summary>
			/// column is the ListView sub-item index that Compare reads.
			/// </summary>
			public FriendsListItemComparer(int column)
			{
				col = column;
			}

			/// <summary>
			/// Columns 0 and 1 sort numerically ascending, columns 6 and above numerically
			/// descending, and columns 2 to 5 by ordinal-insensitive string comparison. Empty text
			/// counts as 0, so "" against "3" in column 0 gives -3. If x has too few sub-items for
			/// a numeric column the rows count as equal; non-numeric text makes int.Parse throw.
			/// </summary>
			public int Compare(object x, object y)
			{
				if ((col == 0) || (col == 1) || (col >= 6))
				{
					if (((ListViewItem)x).SubItems.Count <= col)
					{
						return 0;
					}
					string xs = ((ListViewItem)x).SubItems[col].Text;
					string ys = ((ListViewItem)y).SubItems[col].Text;
					int xi = 0;
					int yi = 0;
					if (xs != "")
					{
						xi = int.Parse(((ListViewItem)x).SubItems[col].Text);
					}
					if (ys != "")
					{
						yi = int.Parse(((ListViewItem)y).SubItems[col].Text);
					}

					if ((col == 0) || (col == 1))
					{
						return xi - yi;
					}
					else
					{
						return yi - xi;
					}
				}
				else
				{
					return string.Compare(
						((ListViewItem)x).SubItems[col].Text,
						((ListViewItem)y).SubItems[col].Text);
				}
			}
		}
		#endregion

		public class AnotherGuild
		{
			public string id;
			public string name;
			public string address;
			public string description;
			public int population;
			public int maxPopulation;
			public int level;
			public string leader;
			public string founder;
			public VKAPI.UserInfo uiLeader;
			public VKAPI.UserInfo uiFounder;
			public DateTime creationDate;
			public bool recruitment;
			public bool active;
			/// <summary>
			/// Reads each field from the child elements of the guild node. The creation timestamp
			/// is converted through MainForm.UnixTime.
			/// </summary>
			public AnotherGuild(XmlNode guild)
			{
				id = XmlUtil.GetString(guild, "id");
				name = XmlUtil.GetString(guild, "name");
				address = XmlUtil.GetString(guild, "address");
				description = XmlUtil.GetString(guild, "description");
				population = XmlUtil.GetInt(guild, "population");
				maxPopulation = XmlUtil.GetInt(guild, "maxPopulation");
				level = XmlUtil.GetInt(guild, "level");
				leader = XmlUtil.GetString(guild, "leader");
				founder = XmlUtil.GetString(guild, "founder");
				long creation = XmlUtil.GetLong(guild, "creation");
				creationDate = MainForm.UnixTime(creation);
				recruitment = XmlUtil.GetBool(guild, "recruitment");
				active = XmlUtil.GetBool(guild, "active");
			}
		}
		public class GuildRequest
		{
			public string uid;
			public VKAPI.UserInfo ui;
			public int talents;
			public int craft;
			public int achieves;
			public int knife;
			public int gun;
			public int poison;
			public long expire;
			public DateTime expireDate;
			/// <summary>
			/// Reads the applicant's fields from child elements and converts expire through
			/// MainForm.UnixTime; ui stays null until assigned.
			/// </summary>
			public GuildRequest(XmlNode node)
			{
				uid = XmlUtil.GetString(node, "uid");
				talents = XmlUtil.GetInt(node, "talents");
				craft = XmlUtil.GetInt(node, "craft");
				achieves = XmlUtil.GetInt(node, "achieves");
				knife = XmlUtil.GetInt(node, "knife");
				gun = XmlUtil.GetInt(node, "gun");
				poison = XmlUtil.GetInt(node, "poison");
				expire = XmlUtil.GetLong(node, "expire");
				expireDate = MainForm.UnixTime(expire);
			}
		}
		public class GuildRequestCompareName : IComparer<GuildRequest>
		{
			#region IComparer<GuildRequest> Members

			/// <summary>
			/// Requests whose ui is null sort after those that have one. Two null entries are
			/// equal, and the rest compare by FullName.
			/// </summary>
			public int Compare(GuildRequest x, GuildRequest y)
			{
				if ((x.ui == null) && (y.ui == null))
				{
					return 0;
				}
				if (x.ui == null)
				{
					return 1;
				}
				if (y.ui == null)
				{
					return -1;
				}
				return x.ui.FullName.CompareTo(y.ui.FullName);
			}

			#endregion
		}
		public class GuildCompareTalent : IComparer<GuildRequest>
		{
			public int Compare(GuildRequest x, GuildRequest y)
			{
				// Reverses the operands, so higher values sort first; the comparers below follow
				// the same pattern for their own fields.
				return y.talents - x.talents;
			}
		}
		public class GuildCompareCraft : IComparer<GuildRequest>
		{
			public int Compare(GuildRequest x, GuildRequest y)
			{
				return y.craft - x.craft;
			}
		}
		public class GuildCompareAchieves : IComparer<GuildRequest>
		{
			public int Compare(GuildRequest x, GuildRequest y)
			{
				return y.achieves - x.achieves;
			}
		}
		public class GuildCompareKnife : IComparer<GuildRequest>
		{
			public int Compare(GuildRequest x, GuildRequest y)
			{
				return y.knife - x.knife;
			}
		}
		public class GuildCompareGun : IComparer<GuildRequest>
		{
			public int Compare(GuildRequest x, GuildRequest y)
			{
				return y.gun - x.gun;
			}
		}
		public class GuildComparePoison : IComparer<GuildRequest>
		{
			public int Compare(GuildRequest x, GuildRequest y)
			{
				return y.poison - x.poison;
			}
		}
		public class GuildCompareExpDate : IComparer<GuildRequest>
		{
			public int Compare(GuildRequest x, GuildRequest y)
			{
				// Sorts later expiry timestamps first; the long difference is narrowed to int
				// before it is returned.
				return (int)(y.expire - x.expire);
			}
		}
		public class GiftInfo
		{
			public string id;
			public string sender_uid;
			public int gift_id;
			public string msg;
			public int accepted;

			/// <summary>
			/// Sends this gift's id, wrapped in brackets, together with auth_key and MainForm.id to
			/// the gifts.accept endpoint on the configured server. A non-empty reply is converted
			/// from JSON to XML and its msg is logged with the gift text and sender name. The call
			/// succeeds only when root/code is "0"; an empty reply gives false without logging.
			/// </summary>
			public bool AcceptGift(VKAPI.UserInfo ui)
			{
				string gifts = string.Format("[{0}]", this.id);
				string response = Post(string.Format("http://{0}/prison/universal.php?gifts.accept", ip), string.Format("method=gifts.accept&key={0}&user={1}&gifts={2}", auth_key, MainForm.id, gifts));
				if (!string.IsNullOrEmpty(response))
				{
					XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
					string code = XmlUtil.GetString(doc, "root/code");
					string message = XmlUtil.GetString(doc, "root/msg");

					ThreadAddLog(MainForm.mainForm.Handle,
						string.Format("Прием посылки ({0}) от {1} - {2}", this.Message, ui.FullName, message));

					return (code == "0");
				}
				return false;
			}
			/// <summary>
			/// Returns 1 when this gift's Category is at least category and its GiftType equals
			/// type, or when type is 4, which matches any type; otherwise 0.
			/// </summary>
			public int GoodGiftCount(int type, int category)
			{
				int res = 0;
				if (this.Category >= category)
				{
					if ((type == this.GiftType) || (type == 4))
					{
						return 1;
					}
				}
				return res;
			}
			/// <summary>
			/// Groups gift ids by their position within each block of four: ids 1, 5 and 9 give 3,
			/// ids 2, 6 and 10 give 0, ids 3, 7 and 11 give 1, and every other id gives 2. For
			/// example gift_id 6 gives 0.
			/// </summary>
			public int GiftType
			{
				get
				{
					if ((gift_id == 1) || (gift_id == 5) || (gift_id == 9))
					{
						return 3;
					}
					if ((gift_id == 2) || (gift_id == 6) || (gift_id == 10))
					{
						return 0;
					}
					if ((gift_id == 3) || (gift_id == 7) || (gift_id == 11))
					{
						return 1;
					}
					return 2;
				}
			}
			/// <summary>
			/// Ids up to 4 give 0, ids 9 and up give 2, and ids 5 to 8 give 1, so gift_id 6 gives
			/// category 1.
			/// </summary>
			public int Category
			{
				get
				{
					if (gift_id <= 4)
					{
						return 0;
					}
					if (gift_id >= 9)
					{
						return 2;
					}
					return 1;
				}
			}
			/// <summary>
			/// Indexes the table with gift_id - 1, so only ids 1 to 12 have text; any other id
			/// throws IndexOutOfRangeException.
			/// </summary>
			public string Message
			{
				get
				{
					return giftType[gift_id - 1];
				}
			}

			protected static string[] giftType = new string[]{
				"сигареты, пацанская", // 1
				"рубли, пацанская", // 2
				"сахар, пацанская", // 3
				"бумага, пацанская", // 4
				"сигареты, блатная", // 5
				"рубли, блатная", // 6
				"сахар, блатная", // 7
				"бумага, блатная", // 8
				"сигареты, авторитетная", // 9
				"рубли, авторитетная", // 10
				"сахар, авторитетная", // 11
				"бумага, авторитетная", // 12
			};

			/// <summary>
			/// Fills the fields from the gift node's child elements; accepted is read with an extra
			/// argument of 1.
			/// </summary>
			public GiftInfo(XmlNode gift)
			{
				id = XmlUtil.GetString(gift, "id");
				sender_uid = XmlUtil.GetString(gift, "sender_uid");
				gift_id = XmlUtil.GetInt(gift, "gift_id");
				msg = XmlUtil.GetString(gift, "msg");
				accepted = XmlUtil.GetInt(gift, "accepted",1);
			}
		}
		public partial class UserGiftInfo
		{
			public string uid;
			public List<GiftInfo> listGift;
			public UserGiftInfo(string uid)
			{
				this.uid = uid;
				listGift = new List<GiftInfo>();
			}

			/// <summary>
			/// Shows the wait cursor and restores the previous one in finally, even if a request
			/// throws. Because &amp;&amp; short-circuits, the first failed gift stops the loop, so
			/// later gifts are not sent. An empty list returns true.
			/// </summary>
			public bool AcceptGift(VKAPI.UserInfo ui)
			{
				Cursor old = Cursor.Current;
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					bool res = true;
					foreach (GiftInfo gi in this.listGift)
					{
						res = res && gi.AcceptGift(ui);
					}

					return res;
				}
				finally
				{
					Cursor.Current = old;
				}
			}

			/// <summary>
			/// Sums GoodGiftCount over the user's gifts, so it counts the gifts that match type and
			/// meet the minimum category.
			/// </summary>
			public int GoodGiftCount(int type, int category)
			{
				int res = 0;
				foreach (GiftInfo gi in this.listGift)
				{
					res += gi.GoodGiftCount(type, category);
				}
				return res;
			}
		}

		/// <summary>
		/// Shared static value, initialized to 1000.
		/// </summary>
		public static int ErrorRequestTimeout = 1000;
		private static bool bMakeCombo = false;

		public static List<VKAPI.UserInfo> listGoodUsers = new List<VKAPI.UserInfo>();
		public static List<VKAPI.UserInfo> listBadUsers = new List<VKAPI.UserInfo>();

		#region Box
		private static string box_side = "right";

		/// <summary>
		/// Maps a string key to city information; it starts empty and is shared by all threads that
		/// reach MainForm's statics.
		/// </summary>
		public static Dictionary<string, CityInfo> cityInfoMap = new Dictionary<string, CityInfo>();
		public static Dictionary<string, UserDamageCheckInfo> guilDamageCheckList = new Dictionary<string, UserDamageCheckInfo>();
		#endregion

		private static Dictionary<int, GuildMission> guildMissions = new Dictionary<int, GuildMission>();
	}
}
