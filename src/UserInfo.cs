namespace BossManager
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Snapshot of one profile reply from the game server. Resource counts are kept as the server's
    /// text, not parsed to numbers. Everything is filled in the constructor, which also writes
    /// mastery and liking into the shared MainForm.cityInfoMap entries.
    /// </summary>
    public class UserInfo
    {
        public string UserName;
        public string VKName;
        public string Rating;
        public string Money;
        public string Diamond;
        public string Sugar;
        public string ToiletPaper;
        public string Soap;
        public string Milk;
        public int Energy;
        public string Level;
        public bool dailyBonusReady;
        public int dailyBonusClaims;
        public string teeBags = "0";
        public string flush = "0";
        public int totalPoints;
        public int newGiftsCount;
        public UserInfo.PlayerGuild playerGuild;
        public long expSlotGame;

        /// <summary>
        /// Slot-game level from MainForm.SlotGameLevels, read as level number to the exp threshold
        /// for that level. The walk assumes the dictionary enumerates thresholds in ascending
        /// order; out of order, the break stops early and gives a lower level.
        /// </summary>
        public int SlotGameLevel
        {
            get
            {
                int key = this.levelSlotGame;
                // Only a positive result is cached. A computed level of 0 is recomputed on every
                // read. Once a positive level is cached, later changes to expSlotGame are not
                // picked up until levelSlotGame is set back to 0 or below.
                if (key > 0)
                {
                    return key;
                }
                key = 0;
                this.levelSlotGame = 0;
                using (Dictionary<int, long>.Enumerator enumerator = MainForm.SlotGameLevels.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, long> level = enumerator.Current;
                        // A threshold equal to exp does not count as reached. With thresholds
                        // {1:0, 2:100, 3:250}, exp 100 gives level 1 and exp 101 gives level 2.
                        if (this.expSlotGame <= level.Value)
                        {
                            break;
                        }
                        key = level.Key;
                    }
                }
                this.levelSlotGame = key;
                return key;
            }
        }

        /// <summary>
        /// Percent of the way from the previous threshold to the first threshold above exp,
        /// truncated by integer division. With thresholds {1:0, 2:100, 3:250} and exp 175, the
        /// result is (175-100)*100/150 = 50.
        /// </summary>
        public int SlotGamePrToNextLevel
        {
            get
            {
                long num = 0L;
                using (Dictionary<int, long>.Enumerator enumerator = MainForm.SlotGameLevels.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, long> current = enumerator.Current;
                        // With ascending thresholds the span num3 is always positive here, because
                        // the previous threshold was not above exp. When exp is at or past the
                        // last threshold, the loop ends and 0 is returned.
                        if (this.expSlotGame < current.Value)
                        {
                            long num2 = current.Value;
                            long num3 = num2 - num;
                            long num4 = ((this.expSlotGame - num) * 100L) / num3;
                            return (int) num4;
                        }
                        num = current.Value;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Exp still missing to the first threshold above exp. With thresholds {1:0, 2:100, 3:250},
        /// exp 100 gives 150. At or past the last threshold it returns 0.
        /// </summary>
        public int SlotGameExpToNextLevel
        {
            get
            {
                using (Dictionary<int, long>.Enumerator enumerator = MainForm.SlotGameLevels.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, long> current = enumerator.Current;
                        if (this.expSlotGame < current.Value)
                        {
                            long num = current.Value;
                            long num2 = num - this.expSlotGame;
                            return (int) num2;
                        }
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Achievement points, recomputed on every read and written back into totalPoints. For each
        /// achievement, the points of all its levels up to and including the player's level are
        /// summed.
        /// </summary>
        public int TotalPoints
        {
            get
            {
                this.totalPoints = 0;
                using (Dictionary<string, int>.Enumerator enumerator = this.playerAchievements.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<string, int> pa = enumerator.Current;
                        string key = pa.Key;
                        int val = pa.Value;
                        // Level 0 means not earned and adds nothing. Ids missing from
                        // MainForm.AchievementList are skipped rather than throwing.
                        if ((val != 0) && MainForm.AchievementList.ContainsKey(key))
                        {
                            MainForm.Achievement achievement = MainForm.AchievementList[key];
                            int num2 = 0;
                            // Relies on achievement.levels being in ascending level order. With
                            // level points 10, 20, 30 and player level 2, this adds 30. If the
                            // player's level matches no entry, every level's points are added.
                            foreach (MainForm.Achievement.Level level in achievement.levels)
                            {
                                num2 += level.points;
                                if (level.level == val)
                                {
                                    break;
                                }
                            }
                            this.totalPoints += num2;
                        }
                    }
                }
                return this.totalPoints;
            }
        }

        public Dictionary<string, PlayerWin> ListPlayerWin = new Dictionary<string, PlayerWin>();
        public Dictionary<string, string> collectedSpellsList = new Dictionary<string, string>();
        public Dictionary<string, string> spellComboList = new Dictionary<string, string>();
        public Dictionary<string, int> playerCraftList = new Dictionary<string, int>();
        public Dictionary<string, string> slotItemList = new Dictionary<string, string>();
        public List<CollectionsItem> collectionsList = new List<CollectionsItem>();
        public Dictionary<string, PlayerBuff> playerBuffs = new Dictionary<string, PlayerBuff>();
        public Dictionary<string, int> playerFlasks = new Dictionary<string, int>();
        public Dictionary<string, string> defenseSpellsList = new Dictionary<string, string>();
        public Dictionary<string, int> chestKeys = new Dictionary<string, int>();
        public Dictionary<string, long> eventBosses = new Dictionary<string, long>();
        public Dictionary<string, int> playerAchievements = new Dictionary<string, int>();
        public Dictionary<string, long> quests = new Dictionary<string, long>();
        public Dictionary<string, PlayerEventLaunch> eventLaunchList = new Dictionary<string, PlayerEventLaunch>();
        public Dictionary<string, long> eventPoints = new Dictionary<string, long>();
        public Dictionary<string, long> tombPVPMapsPoints = new Dictionary<string, long>();
        public Dictionary<string, long> collectionPVPPoints = new Dictionary<string, long>();
        public Dictionary<string, long> pdPoints = new Dictionary<string, long>();
        public List<string> playerSubQuests = new List<string>();
        /// <summary>
        /// -1 means not yet set. SlotGameLevel treats any value of 0 or below as needing a fresh
        /// computation.
        /// </summary>
        public int levelSlotGame = -1;
        public int energySlotGame = -1;
        public int redMatchSlotGame = -1;
        public int pinkMatchSlotGame = -1;

        /// <summary>
        /// Parses the whole profile reply. data/user with all its resource children, data/quests,
        /// data/eventBosses and data/playerWins must exist, otherwise a NullReferenceException is
        /// thrown. Repeated ids in any keyed section make Dictionary.Add throw ArgumentException.
        /// The constructor also asks VKAPI for the player's and guild members' names, so it does
        /// more than parse text.
        /// </summary>
        public UserInfo(string xmlString)
        {
            XmlDocument document = new XmlDocument();
            // Malformed XML throws XmlException here, before any field is set.
            document.LoadXml(xmlString);
            this.newGiftsCount = XmlUtil.GetInt(document, "data/newGiftsCount", 0);
            XmlNode node = document.SelectSingleNode("data/user");
            // The server sends these values percent-encoded, so they are decoded before use.
            this.UserName = Uri.UnescapeDataString(node.SelectSingleNode("name").InnerText);
            this.Rating = Uri.UnescapeDataString(node.SelectSingleNode("rating").InnerText);
            this.Money = Uri.UnescapeDataString(node.SelectSingleNode("money").InnerText);
            this.Diamond = Uri.UnescapeDataString(node.SelectSingleNode("diamond").InnerText);
            this.Sugar = Uri.UnescapeDataString(node.SelectSingleNode("sugar").InnerText);
            this.ToiletPaper = Uri.UnescapeDataString(node.SelectSingleNode("toilet_paper").InnerText);
            this.Soap = Uri.UnescapeDataString(node.SelectSingleNode("soap").InnerText);
            this.Milk = Uri.UnescapeDataString(node.SelectSingleNode("milk").InnerText);
            this.Energy = XmlUtil.GetInt(node, "energy");
            this.dailyBonusReady = XmlUtil.GetInt(document, "data/dailyBonus/ready", 0) != 0;
            this.dailyBonusClaims = XmlUtil.GetInt(document, "data/dailyBonus/claims", 0);
            this.expSlotGame = XmlUtil.GetLong(document, "data/slotGame/exp");
            this.energySlotGame = XmlUtil.GetInt(document, "data/slotGame/energy");
            this.redMatchSlotGame = XmlUtil.GetInt(document, "data/slotGame/redMatchAmount");
            this.pinkMatchSlotGame = XmlUtil.GetInt(document, "data/slotGame/pinkMatchAmount");
            // Level stays "-" whenever Rating is not a valid Int32 or VKAPI.Level throws. The
            // empty catch exists to give that fallback.
            this.Level = "-";
            try
            {
                int rating = Convert.ToInt32(this.Rating);
                int num2 = VKAPI.Level(rating);
                this.Level = num2.ToString();
            }
            catch
            {
            }
            // Only the token with id "1" is read, and only its first occurrence. With no such
            // token, teeBags keeps its initial "0".
            XmlNodeList list = document.SelectNodes("data/playerEffectPolls/pollTokens/tokens");
            if (list != null)
            {
                foreach (XmlNode node2 in list)
                {
                    string attributeString = XmlUtil.GetAttributeString(node2, "id");
                    if (attributeString == "1")
                    {
                        this.teeBags = node2.InnerText;
                        break;
                    }
                }
            }
            XmlNodeList list2 = document.SelectNodes("data/flushTokens/token");
            if (list2 != null)
            {
                foreach (XmlNode node3 in list2)
                {
                    string str2 = XmlUtil.GetAttributeString(node3, "id");
                    if (str2 == "1")
                    {
                        this.flush = node3.InnerText;
                        break;
                    }
                }
            }
            // Each achiev element needs an id attribute and an integer body, otherwise parsing
            // throws.
            foreach (XmlNode node6 in document.SelectNodes("data/playerAchievements/achiev"))
            {
                string key = node6.Attributes["id"].Value;
                int num3 = Convert.ToInt32(node6.InnerText);
                this.playerAchievements.Add(key, num3);
            }
            // Unlike the playerEvents sections further down, this node is required. SelectNodes on
            // a missing node throws.
            XmlNode node7 = document.SelectSingleNode("data/quests");
            XmlNodeList list4 = node7.SelectNodes("quest");
            this.quests.Clear();
            foreach (XmlNode node8 in list4)
            {
                string str4 = XmlUtil.GetString(node8, "id", "");
                long num4 = XmlUtil.GetLong(node8, "finishTS", 0L);
                this.quests.Add(str4, num4);
            }
            XmlNode node9 = document.SelectSingleNode("data/eventBosses");
            XmlNodeList list5 = node9.SelectNodes("eventBoss");
            this.eventBosses.Clear();
            foreach (XmlNode node10 in list5)
            {
                string str5 = XmlUtil.GetString(node10, "bossId", "");
                long num5 = XmlUtil.GetLong(node10, "finishTS", 0L);
                this.eventBosses.Add(str5, num5);
            }
            // playerGuild stays null for a player without a guild, so callers must check it before
            // use.
            XmlNode node11 = document.SelectSingleNode("data/playerGuild");
            if (node11 != null)
            {
                this.playerGuild = new PlayerGuild(node11);
            }
            XmlNode node12 = document.SelectSingleNode("data/playerWins");
            XmlNodeList list6 = node12.SelectNodes("playerWin");
            foreach (XmlNode node13 in list6)
            {
                PlayerWin win = new PlayerWin(node13);
                this.ListPlayerWin.Add(win.bossId, win);
            }
            // This loop writes into the shared MainForm.cityInfoMap entries rather than into this
            // object. The map must be filled before a UserInfo is built. Cities it does not know
            // are silently skipped.
            XmlNodeList list7 = document.SelectNodes("data/playerCities/playerCity");
            foreach (XmlNode node14 in list7)
            {
                string str7 = XmlUtil.GetString(node14, "cityId");
                if (MainForm.cityInfoMap.ContainsKey(str7))
                {
                    CityInfo info = MainForm.cityInfoMap[str7];
                    info.sympathyCitizens = XmlUtil.GetLong(node14, "liking");
                    info.darkSympathyCitizens = XmlUtil.GetLong(node14, "darkLiking");
                    info.mastery = XmlUtil.GetInt(node14, "missionLevel");
                    info.darkMastery = XmlUtil.GetInt(node14, "darkMissionLevel");
                }
            }
            this.collectedSpellsList.Clear();
            foreach (XmlNode node15 in document.SelectNodes("data/collected_spells/spell"))
            {
                string key = node15.Attributes["id"].Value;
                string str8 = node15.InnerText;
                this.collectedSpellsList.Add(key, str8);
            }
            this.defenseSpellsList.Clear();
            foreach (XmlNode node17 in document.SelectNodes("data/defenseSpells/amounts/spell"))
            {
                string key = node17.Attributes["spell"].Value;
                string str10 = node17.InnerText;
                this.defenseSpellsList.Add(key, str10);
            }
            this.playerBuffs.Clear();
            foreach (XmlNode node18 in document.SelectNodes("data/playerBuffs/group"))
            {
                PlayerBuff item = new PlayerBuff(node18);
                this.playerBuffs.Add(item.buff_id, item);
            }
            this.playerFlasks.Clear();
            foreach (XmlNode node19 in document.SelectNodes("data/playerFlasks/flask"))
            {
                string attributeString = XmlUtil.GetAttributeString(node19, "id");
                int num3 = int.Parse(node19.InnerText);
                this.playerFlasks.Add(attributeString, num3);
            }
            this.playerCraftList.Clear();
            foreach (XmlNode node21 in document.SelectNodes("data/playerCraft/items/item"))
            {
                string key = node21.Attributes["id"].Value;
                int num6 = Convert.ToInt32(node21.InnerText);
                this.playerCraftList.Add(key, num6);
            }
            this.slotItemList.Clear();
            foreach (XmlNode node23 in document.SelectNodes("data/playerCraft/slotItems/slot"))
            {
                string key = node23.Attributes["id"].Value;
                string str13 = node23.InnerText;
                this.slotItemList.Add(key, str13);
            }
            this.spellComboList.Clear();
            foreach (XmlNode node25 in document.SelectNodes("data/spell_combo/counts/combo"))
            {
                string key = node25.Attributes["id"].Value;
                string str16 = node25.InnerText;
                this.spellComboList.Add(key, str16);
            }
            this.playerSubQuests.Clear();
            foreach (XmlNode node27 in document.SelectNodes("data/playerSubQuests/id"))
            {
                this.playerSubQuests.Add(node27.InnerText);
            }
            this.collectionsList.Clear();
            foreach (XmlNode node29 in document.SelectNodes("data/collections/items/level"))
            {
                CollectionsItem item2 = new CollectionsItem();
                item2.cid = node29.Attributes["cid"].Value;
                item2.item = node29.Attributes["item"].Value;
                item2.count = Convert.ToInt32(node29.InnerText);
                this.collectionsList.Add(item2);
            }
            this.chestKeys.Clear();
            foreach (XmlNode node31 in document.SelectNodes("data/chestRace/keys/key"))
            {
                string attributeString = XmlUtil.GetAttributeString(node31, "id");
                int num8 = Convert.ToInt32(node31.InnerText);
                this.chestKeys.Add(attributeString, num8);
            }
            this.eventPoints.Clear();
            XmlNodeList list15 = document.SelectNodes("data/playerEvents/eventPoints/points");
            if (list15 != null)
            {
                foreach (XmlNode node32 in list15)
                {
                    string attributeString = XmlUtil.GetAttributeString(node32, "id");
                    long num9 = Convert.ToInt64(node32.InnerText);
                    this.eventPoints.Add(attributeString, num9);
                }
            }
            this.tombPVPMapsPoints.Clear();
            XmlNodeList list16 = document.SelectNodes("data/playerEvents/tombPVP/totalQuestCount/map");
            if (list16 != null)
            {
                foreach (XmlNode node33 in list16)
                {
                    string attributeString = XmlUtil.GetAttributeString(node33, "id");
                    long num10 = Convert.ToInt64(node33.InnerText);
                    this.tombPVPMapsPoints.Add(attributeString, num10);
                }
            }
            this.collectionPVPPoints.Clear();
            XmlNodeList list17 = document.SelectNodes("data/playerEvents/collectionPVP/totalDungeonCounts/dungeon");
            if (list17 != null)
            {
                foreach (XmlNode node34 in list17)
                {
                    string attributeString = XmlUtil.GetAttributeString(node34, "id");
                    long num11 = Convert.ToInt64(node34.InnerText);
                    this.collectionPVPPoints.Add(attributeString, num11);
                }
            }
            this.pdPoints.Clear();
            XmlNodeList list18 = document.SelectNodes("data/playerEvents/pd/dungeonWinCountsTotal/dungeon");
            if (list18 != null)
            {
                foreach (XmlNode node35 in list18)
                {
                    string attributeString = XmlUtil.GetAttributeString(node35, "id");
                    long num12 = Convert.ToInt64(node35.InnerText);
                    this.pdPoints.Add(attributeString, num12);
                }
            }
            this.eventLaunchList.Clear();
            XmlNodeList list19 = document.SelectNodes("data/playerEvents/eventInfo/launch");
            if (list19 != null)
            {
                foreach (XmlNode node36 in list19)
                {
                    PlayerEventLaunch launch = new PlayerEventLaunch();
                    launch.id = XmlUtil.GetString(node36, "launchId");
                    long num13 = XmlUtil.GetLong(node36, "viewTS");
                    launch.dtView = MainForm.UnixTime(num13);
                    // Missing alarm and pveEnergy read as -1, which keeps them apart from a real
                    // 0.
                    launch.alartm = XmlUtil.GetInt(node36, "alarm", -1);
                    launch.dtAlarm = MainForm.UnixTime(XmlUtil.GetLong(node36, "alarmTS", 0L));
                    launch.pveEnergy = XmlUtil.GetInt(node36, "pveEnergy", -1);
                    launch.dtPVEEnergy = MainForm.UnixTime(XmlUtil.GetLong(node36, "pveEnergyTS", 0L));
                    launch.coffee = XmlUtil.GetInt(node36, "coffee", 0);
                    XmlNodeList list20 = node36.SelectNodes("jobs/job");
                    if (list20 != null)
                    {
                        foreach (XmlNode node37 in list20)
                        {
                            string attributeString = XmlUtil.GetAttributeString(node37, "id");
                            long num14 = Convert.ToInt64(node37.InnerText);
                            // A job timestamp of 0 or below is stored as DateTime.MinValue, which
                            // marks the job as having no time set.
                            DateTime minValue = DateTime.MinValue;
                            if (num14 > 0L)
                            {
                                minValue = MainForm.UnixTime(num14);
                            }
                            launch.Jobs.Add(attributeString, minValue);
                        }
                    }
                    XmlNodeList list21 = node36.SelectNodes("jobCounts/job");
                    if (list21 != null)
                    {
                        foreach (XmlNode node38 in list21)
                        {
                            string attributeString = XmlUtil.GetAttributeString(node38, "id");
                            int num15 = Convert.ToInt32(node38.InnerText);
                            launch.JobsCount.Add(attributeString, num15);
                        }
                    }
                    XmlNode node39 = node36.SelectSingleNode("map");
                    if (node39 != null)
                    {
                        launch.map = new PlayerEventLaunch.Map(node39);
                    }
                    // Launches are keyed by launchId, so two launches with the same id throw.
                    this.eventLaunchList.Add(launch.id, launch);
                }
            }
            // The in-game name is the fallback. It is replaced by the social network full name
            // only when VKAPI returns at least one entry for MainForm.id.
            this.VKName = this.UserName;
            VKAPI.UserInfo[] infoArray = VKAPI.getUsers(new string[] { MainForm.id });
            if ((infoArray != null) && (infoArray.Length > 0))
            {
                this.VKName = infoArray[0].FullName;
            }
        }

        public class PlayerEventLaunch
        {
            public string id;
            public DateTime dtView;
            /// <summary>
            /// Null when the launch has no map element.
            /// </summary>
            public Map map;
            public int alartm;
            public DateTime dtAlarm;
            public int pveEnergy;
            public DateTime dtPVEEnergy;
            public int coffee;
            public Dictionary<string, DateTime> Jobs = new Dictionary<string, DateTime>();
            public Dictionary<string, int> JobsCount = new Dictionary<string, int>();

            public class Map
            {
                public string mapId;
                public string curNode;
                public string prevNode;
                public string chestId;
                public string questId;
                public List<string> items = new List<string>();
                public List<string> droppedItems = new List<string>();

                /// <summary>
                /// Empty id elements are skipped, so items and droppedItems hold only non-empty
                /// ids.
                /// </summary>
                public Map(XmlNode n)
                {
                    this.mapId = XmlUtil.GetString(n, "mapId");
                    this.curNode = XmlUtil.GetString(n, "curNode");
                    this.prevNode = XmlUtil.GetString(n, "prevNode");
                    this.chestId = XmlUtil.GetString(n, "chestId");
                    this.questId = XmlUtil.GetString(n, "questId");
                    foreach (XmlNode node in n.SelectNodes("items/id"))
                    {
                        if (node.InnerText != string.Empty)
                        {
                            this.items.Add(node.InnerText);
                        }
                    }
                    foreach (XmlNode node2 in n.SelectNodes("droppedItems/id"))
                    {
                        if (node2.InnerText != string.Empty)
                        {
                            this.droppedItems.Add(node2.InnerText);
                        }
                    }
                }
            }
        }

        public class PlayerBuff
        {
            public string buff_id;
            public long cd_ts;
            public int charge_left;
            public string id;
            public long val;

            /// <summary>
            /// buff_id, cd_ts and charge_left attributes and a numeric body are all required. A
            /// missing attribute throws a NullReferenceException and a non-numeric value throws a
            /// FormatException.
            /// </summary>
            public PlayerBuff(XmlNode node)
            {
                this.buff_id = node.Attributes["buff_id"].Value;
                this.cd_ts = Convert.ToInt32(node.Attributes["cd_ts"].Value);
                this.charge_left = Convert.ToInt32(node.Attributes["charge_left"].Value);
                this.id = XmlUtil.GetString(node, "id");
                this.val = Convert.ToInt32(node.InnerText);
            }
        }

        public class CollectionsItem
        {
            public string cid;
            public string item;
            public int count;
        }

        public class PlayerWin
        {
            public string bossId;
            public string droppedKeys;
            public string winCount;
            public string coolWinCount;
            public string epicWinCount;
            public long lastAttack;

            public PlayerWin(XmlNode node)
            {
                // Each text field is percent-decoded, but lastAttack is read as a raw number.
                this.bossId = Uri.UnescapeDataString(XmlUtil.GetString(node, "bossId"));
                this.droppedKeys = Uri.UnescapeDataString(XmlUtil.GetString(node, "droppedKeys"));
                this.winCount = Uri.UnescapeDataString(XmlUtil.GetString(node, "winCount"));
                this.coolWinCount = Uri.UnescapeDataString(XmlUtil.GetString(node, "coolWinCount"));
                this.epicWinCount = Uri.UnescapeDataString(XmlUtil.GetString(node, "epicWinCount"));
                this.lastAttack = XmlUtil.GetLong(node, "lastAttack");
            }
        }

        public class PlayerGuild
        {
            public string guildId;
            public string name;
            public string address;
            public string description;
            public VKAPI.UserInfo uiLeader;
            public VKAPI.UserInfo uiFounder;
            public DateTime creationDate;
            public int recruitment;
            public string dailyMessage;
            public Dictionary<string, Rank> ranks = new Dictionary<string, Rank>();
            public long exp;
            public Dictionary<string, int> guildWins = new Dictionary<string, int>();
            public Dictionary<string, Member> members = new Dictionary<string, Member>();
            public long my_activity;
            public string my_rank;
            public int level = -1;

            /// <summary>
            /// Guild level from MainForm.guildInfo.levels, read as level to exp threshold and
            /// assumed ascending. It is cached the same way as SlotGameLevel: only a positive value
            /// is kept. Here exp equal to a threshold counts as reached. With thresholds {1:0,
            /// 2:1000, 3:3000}, exp 1000 gives level 2.
            /// </summary>
            public int Level
            {
                get
                {
                    int key = this.level;
                    if (key > 0)
                    {
                        return key;
                    }
                    key = MainForm.GetLevel(this.exp);
                    this.level = key;
                    return key;
                }
            }

            /// <summary>
            /// Percent from the previous threshold to the first threshold at or above exp. With
            /// thresholds {1:0, 2:1000, 3:3000}, exp 1500 gives (1500-1000)*100/2000 = 25, and exp
            /// 1000 gives 100. Past the last threshold it returns 0.
            /// </summary>
            public int PrToNextLevel
            {
                get
                {
                    long num = 0L;
                    using (Dictionary<int, int>.Enumerator enumerator = MainForm.guildInfo.levels.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            KeyValuePair<int, int> current = enumerator.Current;
                            if (this.exp <= current.Value)
                            {
                                long num2 = current.Value;
                                long num3 = num2 - num;
                                // The span is 0 when exp equals the first threshold and that
                                // threshold is 0, for example exp 0 against {1:0, ...}. This
                                // return avoids dividing by zero.
                                if (num3 == 0L)
                                {
                                    return 0;
                                }
                                long num4 = ((this.exp - num) * 100L) / num3;
                                return (int) num4;
                            }
                            num = current.Value;
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Exp missing to the first threshold at or above exp. With thresholds {1:0, 2:1000,
            /// 3:3000}, exp 1500 gives 1500. Exp exactly on a threshold gives 0, as does exp past
            /// the last threshold.
            /// </summary>
            public int ExpToNextLevel
            {
                get
                {
                    using (Dictionary<int, int>.Enumerator enumerator = MainForm.guildInfo.levels.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            KeyValuePair<int, int> current = enumerator.Current;
                            if (this.exp <= current.Value)
                            {
                                long num = current.Value;
                                long num2 = num - this.exp;
                                return (int) num2;
                            }
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Ranks must be parsed before members, and members before my_rank, because my_rank
            /// looks up the player's member entry and then that entry's rank.
            /// </summary>
            public PlayerGuild(XmlNode node)
            {
                this.guildId = XmlUtil.GetString(node, "guildId");
                this.name = XmlUtil.GetString(node, "name");
                this.exp = XmlUtil.GetLong(node, "exp");
                this.address = XmlUtil.GetString(node, "address");
                this.description = XmlUtil.GetString(node, "description");
                string leaderId = XmlUtil.GetString(node, "leader");
                this.uiLeader = VKAPI.getUser(leaderId);
                string str2 = XmlUtil.GetString(node, "founder");
                this.uiFounder = VKAPI.getUser(str2);
                long num = XmlUtil.GetLong(node, "creation");
                this.creationDate = MainForm.UnixTime(num);
                this.recruitment = XmlUtil.GetInt(node, "recruitment");
                this.dailyMessage = XmlUtil.GetString(node, "dailyMessage");
                foreach (XmlNode node2 in node.SelectNodes("ranks/rank"))
                {
                    Rank rank = new Rank();
                    rank.id = node2.Attributes["id"].Value;
                    rank.name = node2.Attributes["name"].Value;
                    this.ranks.Add(rank.id, rank);
                }
                XmlNodeList list = node.SelectNodes("members/member");
                List<string> data = new List<string>();
                foreach (XmlNode node3 in list)
                {
                    Member member = new Member();
                    member.uid = node3.InnerText;
                    member.rankId = node3.Attributes["rank"].Value;
                    this.members.Add(member.uid, member);
                    data.Add(member.uid);
                }
                VKAPI.UserInfo[] infoArray = VKAPI.getUsers(data);
                // Members that the VKAPI reply does not include keep a null ui. Entries for uids
                // that are not members are ignored.
                foreach (VKAPI.UserInfo info in infoArray)
                {
                    if (this.members.ContainsKey(info.uid))
                    {
                        this.members[info.uid].ui = info;
                    }
                }
                // The current player (MainForm.id) must be listed as a member, and that member's
                // rank id must appear under ranks. Otherwise a KeyNotFoundException is thrown and
                // no guild is built.
                this.my_rank = this.ranks[this.members[MainForm.id].rankId].name;
                this.my_activity = XmlUtil.GetLong(node, "my/activity", 0L);
                foreach (XmlNode node4 in node.SelectNodes("guildModeBossWins/boss"))
                {
                    string key = node4.Attributes["bossId"].Value;
                    int num3 = Convert.ToInt32(node4.InnerText);
                    this.guildWins.Add(key, num3);
                }
            }

            public class Rank
            {
                public string id;
                public string name;
            }

            public class Member
            {
                public string uid;
                public string rankId;
                public VKAPI.UserInfo ui;
                public long goodest;
                public bool fake;
                public int count = 1;
            }
        }
    }
}
