/*
 * Turns one player-state XML string into a UserInfo object: resource counters, slot-game progress,
 * achievements, quests, event bosses, guild, boss wins, spells, buffs, flasks, craft items,
 * collections, chest keys and event-launch data. The constructor loads the string once and fills
 * each field or collection from its own path under "data". Several of those paths must exist or it
 * throws. Duplicate ids under any dictionary-backed path make Dictionary.Add throw. The read-only
 * properties turn experience into levels and progress using threshold tables held statically on
 * MainForm, so those tables must be loaded before the properties are read. The constructor also
 * writes city progress into MainForm.cityInfoMap and calls VKAPI for display names, so MainForm.id
 * and MainForm.cityInfoMap must be set up before a UserInfo is built.
 */
namespace BossManager
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Holds the whole parsed state of the current player; every collection is keyed by the id
    /// attribute or element that the constructor reads for it.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// The resource fields are stored as percent-decoded text straight from the XML, not as
        /// numbers; only Rating is converted, and only to derive Level.
        /// </summary>
        public string UserName;
        /// <summary>
        /// Starts as UserName and is replaced by the full name VKAPI returns for MainForm.id when
        /// the lookup yields at least one user.
        /// </summary>
        public string VKName;
        public string Rating;
        public string Money;
        public string Diamond;
        public string Sugar;
        public string ToiletPaper;
        public string Soap;
        public string Milk;
        public int Energy;
        /// <summary>
        /// Stays "-" when Rating is not an integer or the level lookup throws; otherwise it holds
        /// VKAPI.Level(rating) as text.
        /// </summary>
        public string Level;
        public bool dailyBonusReady;
        public int dailyBonusClaims;
        /// <summary>
        /// Defaults to "0" and is replaced by the text of the first poll token whose id attribute
        /// is "1".
        /// </summary>
        public string teeBags = "0";
        /// <summary>
        /// Defaults to "0" and is replaced by the text of the first flush token whose id attribute
        /// is "1".
        /// </summary>
        public string flush = "0";
        /// <summary>
        /// Backing value for TotalPoints; it is reset and recomputed on every read of that
        /// property, so its stored value is only the result of the last read.
        /// </summary>
        public int totalPoints;
        public int newGiftsCount;
        /// <summary>
        /// Null when the response has no data/playerGuild node, so readers must check it before
        /// use.
        /// </summary>
        public UserInfo.PlayerGuild playerGuild;
        public long expSlotGame;

        /// <summary>
        /// Caches the computed level in levelSlotGame, which starts at -1. Only a positive cached
        /// value is returned as is, so a result of 0 is recomputed on every read. The walk assumes
        /// MainForm.SlotGameLevels enumerates thresholds in ascending order.
        /// </summary>
        public int SlotGameLevel
        {
            get
            {
                int slotGameLevel = this.levelSlotGame;
                if (slotGameLevel > 0)
                {
                    return slotGameLevel;
                }
                slotGameLevel = 0;
                this.levelSlotGame = 0;
                // Takes the key of the last threshold strictly below expSlotGame and stops at the
                // first one at or above it. With thresholds 1:100, 2:300, 3:600 and exp 350, level
                // becomes 1, then 2, then 600 ends the loop, giving 2. Exp 50 gives 0.
                using (Dictionary<int, long>.Enumerator enumerator = MainForm.SlotGameLevels.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, long> level = enumerator.Current;
                        if (this.expSlotGame <= level.Value)
                        {
                            break;
                        }
                        slotGameLevel = level.Key;
                    }
                }
                this.levelSlotGame = slotGameLevel;
                return slotGameLevel;
            }
        }

        /// <summary>
        /// Percent progress through the band between the last threshold at or below exp and the
        /// first one above it.
        /// </summary>
        public int SlotGamePrToNextLevel
        {
            get
            {
                long prevThreshold = 0L;
                using (Dictionary<int, long>.Enumerator enumerator = MainForm.SlotGameLevels.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, long> level = enumerator.Current;
                        // With ascending thresholds the span is always positive here, because
                        // the previous threshold was not above exp. When exp is at or past the
                        // last threshold, the loop ends and 0 is returned.
                        if (this.expSlotGame < level.Value)
                        {
                            long span = level.Value - prevThreshold;
                            // Multiplying by 100 before dividing keeps integer precision. With
                            // thresholds 100, 300, 600 and exp 350, the span is 300 and (50 × 100)
                            // / 300 gives 16. Exp exactly 300 starts the next band and gives 0.
                            long percent = ((this.expSlotGame - prevThreshold) * 100L) / span;
                            return (int) percent;
                        }
                        prevThreshold = level.Value;
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Experience still needed to reach the first threshold strictly above expSlotGame; with
        /// thresholds 100, 300, 600 and exp 350 this is 250. It is 0 once exp reaches the last
        /// threshold.
        /// </summary>
        public int SlotGameExpToNextLevel
        {
            get
            {
                using (Dictionary<int, long>.Enumerator enumerator = MainForm.SlotGameLevels.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        KeyValuePair<int, long> level = enumerator.Current;
                        if (this.expSlotGame < level.Value)
                        {
                            long expNeeded = level.Value - this.expSlotGame;
                            return (int) expNeeded;
                        }
                    }
                }
                return 0;
            }
        }

        /// <summary>
        /// Recomputed on every read from playerAchievements against the static
        /// MainForm.AchievementList.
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
                        string achievementId = pa.Key;
                        int playerLevel = pa.Value;
                        // Achievements at level 0, and ids missing from the static list, add
                        // nothing.
                        if ((playerLevel != 0) && MainForm.AchievementList.ContainsKey(achievementId))
                        {
                            MainForm.Achievement achievement = MainForm.AchievementList[achievementId];
                            int points = 0;
                            // Adds points for each level in list order up to and including the
                            // player's level. With levels 1:10, 2:20, 3:30 and player level 2, the
                            // total is 10 + 20 = 30. If no level matches, the points of every
                            // level are added.
                            foreach (MainForm.Achievement.Level level in achievement.levels)
                            {
                                points += level.points;
                                if (level.level == playerLevel)
                                {
                                    break;
                                }
                            }
                            this.totalPoints += points;
                        }
                    }
                }
                return this.totalPoints;
            }
        }

        /// <summary>
        /// Each of these collections is filled only by the constructor. On a fresh object the Clear
        /// calls there find them already empty.
        /// </summary>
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
        /// -1 marks the slot level as not yet computed; SlotGameLevel fills it lazily and the
        /// constructor never sets it.
        /// </summary>
        public int levelSlotGame = -1;
        /// <summary>
        /// These three start at -1 but are always overwritten by the constructor from
        /// data/slotGame.
        /// </summary>
        public int energySlotGame = -1;
        public int redMatchSlotGame = -1;
        public int pinkMatchSlotGame = -1;

        /// <summary>
        /// Parses every section in a fixed order and finishes with the VKAPI name lookup. An
        /// exception in any step leaves no usable object, because the constructor does not
        /// complete.
        /// </summary>
        public UserInfo(string xmlString)
        {
            XmlDocument document = new XmlDocument();
            // LoadXml throws on malformed input before any field is set.
            document.LoadXml(xmlString);
            this.newGiftsCount = XmlUtil.GetInt(document, "data/newGiftsCount", 0);
            // data/user and its name, rating, money, diamond, sugar, toilet_paper, soap and milk
            // children are required. A missing one makes SelectSingleNode return null, and reading
            // InnerText on null throws NullReferenceException.
            XmlNode userNode = document.SelectSingleNode("data/user");
            // Uri.UnescapeDataString decodes percent escapes, so "%20" in the XML becomes a space
            // in the stored value.
            this.UserName = Uri.UnescapeDataString(userNode.SelectSingleNode("name").InnerText);
            this.Rating = Uri.UnescapeDataString(userNode.SelectSingleNode("rating").InnerText);
            this.Money = Uri.UnescapeDataString(userNode.SelectSingleNode("money").InnerText);
            this.Diamond = Uri.UnescapeDataString(userNode.SelectSingleNode("diamond").InnerText);
            this.Sugar = Uri.UnescapeDataString(userNode.SelectSingleNode("sugar").InnerText);
            this.ToiletPaper = Uri.UnescapeDataString(userNode.SelectSingleNode("toilet_paper").InnerText);
            this.Soap = Uri.UnescapeDataString(userNode.SelectSingleNode("soap").InnerText);
            this.Milk = Uri.UnescapeDataString(userNode.SelectSingleNode("milk").InnerText);
            this.Energy = XmlUtil.GetInt(userNode, "energy");
            // Any nonzero ready value counts as ready, and a missing node counts as not ready.
            this.dailyBonusReady = XmlUtil.GetInt(document, "data/dailyBonus/ready", 0) != 0;
            this.dailyBonusClaims = XmlUtil.GetInt(document, "data/dailyBonus/claims", 0);
            this.expSlotGame = XmlUtil.GetLong(document, "data/slotGame/exp");
            this.energySlotGame = XmlUtil.GetInt(document, "data/slotGame/energy");
            this.redMatchSlotGame = XmlUtil.GetInt(document, "data/slotGame/redMatchAmount");
            this.pinkMatchSlotGame = XmlUtil.GetInt(document, "data/slotGame/pinkMatchAmount");
            this.Level = "-";
            // The empty catch swallows every exception from the conversion or the level lookup,
            // leaving Level as "-".
            try
            {
                int rating = Convert.ToInt32(this.Rating);
                int level = VKAPI.Level(rating);
                this.Level = level.ToString();
            }
            catch
            {
            }
            XmlNodeList pollTokens = document.SelectNodes("data/playerEffectPolls/pollTokens/tokens");
            if (pollTokens != null)
            {
                // Only the first matching token is used; later tokens with id "1" are ignored.
                foreach (XmlNode token in pollTokens)
                {
                    string tokenId = XmlUtil.GetAttributeString(token, "id");
                    if (tokenId == "1")
                    {
                        this.teeBags = token.InnerText;
                        break;
                    }
                }
            }
            XmlNodeList flushTokens = document.SelectNodes("data/flushTokens/token");
            if (flushTokens != null)
            {
                foreach (XmlNode token in flushTokens)
                {
                    string tokenId = XmlUtil.GetAttributeString(token, "id");
                    if (tokenId == "1")
                    {
                        this.flush = token.InnerText;
                        break;
                    }
                }
            }
            // Each achiev element needs an id attribute and integer text. A repeated id throws on
            // Add.
            foreach (XmlNode achievement in document.SelectNodes("data/playerAchievements/achiev"))
            {
                string achievementId = achievement.Attributes["id"].Value;
                int level = Convert.ToInt32(achievement.InnerText);
                this.playerAchievements.Add(achievementId, level);
            }
            // data/quests must exist or SelectNodes is called on null. Quests lacking an id all
            // share the key "", so a second one throws on Add.
            XmlNode questsNode = document.SelectSingleNode("data/quests");
            XmlNodeList questList = questsNode.SelectNodes("quest");
            this.quests.Clear();
            foreach (XmlNode quest in questList)
            {
                string questId = XmlUtil.GetString(quest, "id", "");
                long finishTS = XmlUtil.GetLong(quest, "finishTS", 0L);
                this.quests.Add(questId, finishTS);
            }
            // data/eventBosses is required in the same way. Bosses without a bossId collide on the
            // key "".
            XmlNode eventBossesNode = document.SelectSingleNode("data/eventBosses");
            XmlNodeList eventBossList = eventBossesNode.SelectNodes("eventBoss");
            this.eventBosses.Clear();
            foreach (XmlNode eventBoss in eventBossList)
            {
                string bossId = XmlUtil.GetString(eventBoss, "bossId", "");
                long finishTS = XmlUtil.GetLong(eventBoss, "finishTS", 0L);
                this.eventBosses.Add(bossId, finishTS);
            }
            XmlNode guildNode = document.SelectSingleNode("data/playerGuild");
            if (guildNode != null)
            {
                this.playerGuild = new PlayerGuild(guildNode);
            }
            // data/playerWins is required. Wins are keyed by the decoded bossId, so two wins for
            // one boss throw.
            XmlNode playerWinsNode = document.SelectSingleNode("data/playerWins");
            XmlNodeList playerWins = playerWinsNode.SelectNodes("playerWin");
            foreach (XmlNode playerWin in playerWins)
            {
                PlayerWin win = new PlayerWin(playerWin);
                this.ListPlayerWin.Add(win.bossId, win);
            }
            // Writes liking, darkLiking, missionLevel and darkMissionLevel onto the CityInfo taken
            // from the shared MainForm.cityInfoMap. City ids not already in that map are skipped,
            // not added.
            XmlNodeList playerCities = document.SelectNodes("data/playerCities/playerCity");
            foreach (XmlNode playerCity in playerCities)
            {
                string cityId = XmlUtil.GetString(playerCity, "cityId");
                if (MainForm.cityInfoMap.ContainsKey(cityId))
                {
                    CityInfo cityInfo = MainForm.cityInfoMap[cityId];
                    cityInfo.sympathyCitizens = XmlUtil.GetLong(playerCity, "liking");
                    cityInfo.darkSympathyCitizens = XmlUtil.GetLong(playerCity, "darkLiking");
                    cityInfo.mastery = XmlUtil.GetInt(playerCity, "missionLevel");
                    cityInfo.darkMastery = XmlUtil.GetInt(playerCity, "darkMissionLevel");
                }
            }
            // Spell counts are kept as raw text, keyed by the id attribute.
            this.collectedSpellsList.Clear();
            foreach (XmlNode spell in document.SelectNodes("data/collected_spells/spell"))
            {
                string spellId = spell.Attributes["id"].Value;
                string count = spell.InnerText;
                this.collectedSpellsList.Add(spellId, count);
            }
            this.defenseSpellsList.Clear();
            // Defense spells are keyed by their "spell" attribute rather than "id".
            foreach (XmlNode spell in document.SelectNodes("data/defenseSpells/amounts/spell"))
            {
                string spellId = spell.Attributes["spell"].Value;
                string amount = spell.InnerText;
                this.defenseSpellsList.Add(spellId, amount);
            }
            this.playerBuffs.Clear();
            // Each group becomes a PlayerBuff keyed by its buff_id attribute, which PlayerBuff
            // requires.
            foreach (XmlNode buffGroup in document.SelectNodes("data/playerBuffs/group"))
            {
                PlayerBuff buff = new PlayerBuff(buffGroup);
                this.playerBuffs.Add(buff.buff_id, buff);
            }
            this.playerFlasks.Clear();
            foreach (XmlNode flask in document.SelectNodes("data/playerFlasks/flask"))
            {
                string flaskId = XmlUtil.GetAttributeString(flask, "id");
                // int.Parse throws on flask text that is not an integer, including empty text.
                int count = int.Parse(flask.InnerText);
                this.playerFlasks.Add(flaskId, count);
            }
            this.playerCraftList.Clear();
            foreach (XmlNode item in document.SelectNodes("data/playerCraft/items/item"))
            {
                string itemId = item.Attributes["id"].Value;
                int count = Convert.ToInt32(item.InnerText);
                this.playerCraftList.Add(itemId, count);
            }
            this.slotItemList.Clear();
            // Slot items come from the same playerCraft parent as craft items. They map a slot id
            // to the item id text.
            foreach (XmlNode slot in document.SelectNodes("data/playerCraft/slotItems/slot"))
            {
                string slotId = slot.Attributes["id"].Value;
                string itemId = slot.InnerText;
                this.slotItemList.Add(slotId, itemId);
            }
            this.spellComboList.Clear();
            foreach (XmlNode combo in document.SelectNodes("data/spell_combo/counts/combo"))
            {
                string comboId = combo.Attributes["id"].Value;
                string count = combo.InnerText;
                this.spellComboList.Add(comboId, count);
            }
            this.playerSubQuests.Clear();
            // Kept as a list, so repeated sub-quest ids are all retained in document order.
            foreach (XmlNode subQuest in document.SelectNodes("data/playerSubQuests/id"))
            {
                this.playerSubQuests.Add(subQuest.InnerText);
            }
            this.collectionsList.Clear();
            // One entry per level node, with no keying, so repeated cid and item pairs are all
            // kept. cid, item and integer text are required.
            foreach (XmlNode collectionLevel in document.SelectNodes("data/collections/items/level"))
            {
                CollectionsItem collectionItem = new CollectionsItem();
                collectionItem.cid = collectionLevel.Attributes["cid"].Value;
                collectionItem.item = collectionLevel.Attributes["item"].Value;
                collectionItem.count = Convert.ToInt32(collectionLevel.InnerText);
                this.collectionsList.Add(collectionItem);
            }
            this.chestKeys.Clear();
            foreach (XmlNode chestKey in document.SelectNodes("data/chestRace/keys/key"))
            {
                string keyId = XmlUtil.GetAttributeString(chestKey, "id");
                int count = Convert.ToInt32(chestKey.InnerText);
                this.chestKeys.Add(keyId, count);
            }
            this.eventPoints.Clear();
            // The four event counters below parse their text with Convert.ToInt64, so empty or
            // non-numeric text throws.
            XmlNodeList eventPointList = document.SelectNodes("data/playerEvents/eventPoints/points");
            if (eventPointList != null)
            {
                foreach (XmlNode eventPoint in eventPointList)
                {
                    string eventId = XmlUtil.GetAttributeString(eventPoint, "id");
                    long points = Convert.ToInt64(eventPoint.InnerText);
                    this.eventPoints.Add(eventId, points);
                }
            }
            this.tombPVPMapsPoints.Clear();
            XmlNodeList tombPVPMaps = document.SelectNodes("data/playerEvents/tombPVP/totalQuestCount/map");
            if (tombPVPMaps != null)
            {
                foreach (XmlNode map in tombPVPMaps)
                {
                    string mapId = XmlUtil.GetAttributeString(map, "id");
                    long questCount = Convert.ToInt64(map.InnerText);
                    this.tombPVPMapsPoints.Add(mapId, questCount);
                }
            }
            this.collectionPVPPoints.Clear();
            XmlNodeList collectionPVPDungeons = document.SelectNodes("data/playerEvents/collectionPVP/totalDungeonCounts/dungeon");
            if (collectionPVPDungeons != null)
            {
                foreach (XmlNode dungeon in collectionPVPDungeons)
                {
                    string dungeonId = XmlUtil.GetAttributeString(dungeon, "id");
                    long dungeonCount = Convert.ToInt64(dungeon.InnerText);
                    this.collectionPVPPoints.Add(dungeonId, dungeonCount);
                }
            }
            this.pdPoints.Clear();
            XmlNodeList pdDungeons = document.SelectNodes("data/playerEvents/pd/dungeonWinCountsTotal/dungeon");
            if (pdDungeons != null)
            {
                foreach (XmlNode dungeon in pdDungeons)
                {
                    string dungeonId = XmlUtil.GetAttributeString(dungeon, "id");
                    long winCount = Convert.ToInt64(dungeon.InnerText);
                    this.pdPoints.Add(dungeonId, winCount);
                }
            }
            this.eventLaunchList.Clear();
            XmlNodeList launches = document.SelectNodes("data/playerEvents/eventInfo/launch");
            if (launches != null)
            {
                // Builds one PlayerEventLaunch per launch node, keyed by launchId. alarm and
                // pveEnergy default to -1 and coffee to 0 when absent. Missing timestamps default
                // to 0 before conversion through MainForm.UnixTime.
                foreach (XmlNode launchNode in launches)
                {
                    PlayerEventLaunch launch = new PlayerEventLaunch();
                    launch.id = XmlUtil.GetString(launchNode, "launchId");
                    long viewTS = XmlUtil.GetLong(launchNode, "viewTS");
                    launch.dtView = MainForm.UnixTime(viewTS);
                    launch.alartm = XmlUtil.GetInt(launchNode, "alarm", -1);
                    launch.dtAlarm = MainForm.UnixTime(XmlUtil.GetLong(launchNode, "alarmTS", 0L));
                    launch.pveEnergy = XmlUtil.GetInt(launchNode, "pveEnergy", -1);
                    launch.dtPVEEnergy = MainForm.UnixTime(XmlUtil.GetLong(launchNode, "pveEnergyTS", 0L));
                    launch.coffee = XmlUtil.GetInt(launchNode, "coffee", 0);
                    XmlNodeList jobs = launchNode.SelectNodes("jobs/job");
                    if (jobs != null)
                    {
                        foreach (XmlNode job in jobs)
                        {
                            string jobId = XmlUtil.GetAttributeString(job, "id");
                            long jobTS = Convert.ToInt64(job.InnerText);
                            // A job timestamp of 0 or less is stored as DateTime.MinValue rather
                            // than converted, so callers can tell an unset job from a real time.
                            DateTime jobTime = DateTime.MinValue;
                            if (jobTS > 0L)
                            {
                                jobTime = MainForm.UnixTime(jobTS);
                            }
                            launch.Jobs.Add(jobId, jobTime);
                        }
                    }
                    XmlNodeList jobCounts = launchNode.SelectNodes("jobCounts/job");
                    if (jobCounts != null)
                    {
                        foreach (XmlNode job in jobCounts)
                        {
                            string jobId = XmlUtil.GetAttributeString(job, "id");
                            int jobCount = Convert.ToInt32(job.InnerText);
                            launch.JobsCount.Add(jobId, jobCount);
                        }
                    }
                    // The map section is optional, and launch.map stays null without it.
                    XmlNode mapNode = launchNode.SelectSingleNode("map");
                    if (mapNode != null)
                    {
                        launch.map = new PlayerEventLaunch.Map(mapNode);
                    }
                    this.eventLaunchList.Add(launch.id, launch);
                }
            }
            // Done last, after all parsing, so a failed parse never reaches the user lookup.
            this.VKName = this.UserName;
            VKAPI.UserInfo[] vkUsers = VKAPI.getUsers(new string[] { MainForm.id });
            if ((vkUsers != null) && (vkUsers.Length > 0))
            {
                this.VKName = vkUsers[0].FullName;
            }
        }

        /// <summary>
        /// One event launch for the player, with its view, alarm and PvE-energy times, job times,
        /// job counts and an optional map.
        /// </summary>
        public class PlayerEventLaunch
        {
            public string id;
            public DateTime dtView;
            public Map map;
            /// <summary>
            /// Holds the alarm value read from the "alarm" element, or -1 when absent.
            /// </summary>
            public int alartm;
            public DateTime dtAlarm;
            public int pveEnergy;
            public DateTime dtPVEEnergy;
            public int coffee;
            /// <summary>
            /// Job id to completion time, with DateTime.MinValue for jobs without a positive
            /// timestamp.
            /// </summary>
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
                /// Reads the map's position and quest ids, then collects item and dropped-item ids
                /// in document order, skipping empty ids.
                /// </summary>
                public Map(XmlNode n)
                {
                    this.mapId = XmlUtil.GetString(n, "mapId");
                    this.curNode = XmlUtil.GetString(n, "curNode");
                    this.prevNode = XmlUtil.GetString(n, "prevNode");
                    this.chestId = XmlUtil.GetString(n, "chestId");
                    this.questId = XmlUtil.GetString(n, "questId");
                    foreach (XmlNode item in n.SelectNodes("items/id"))
                    {
                        if (item.InnerText != string.Empty)
                        {
                            this.items.Add(item.InnerText);
                        }
                    }
                    foreach (XmlNode droppedItem in n.SelectNodes("droppedItems/id"))
                    {
                        if (droppedItem.InnerText != string.Empty)
                        {
                            this.droppedItems.Add(droppedItem.InnerText);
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
            /// The buff_id, cd_ts and charge_left attributes are required. cd_ts and val are parsed
            /// with Convert.ToInt32 and then widened to long, so text outside the int range throws
            /// OverflowException.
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

        /// <summary>
        /// One collection level entry, with cid and item taken from attributes and count from the
        /// node text.
        /// </summary>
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

            /// <summary>
            /// Win counts and dropped keys are kept as percent-decoded strings; only lastAttack is
            /// parsed as a number.
            /// </summary>
            public PlayerWin(XmlNode node)
            {
                this.bossId = Uri.UnescapeDataString(XmlUtil.GetString(node, "bossId"));
                this.droppedKeys = Uri.UnescapeDataString(XmlUtil.GetString(node, "droppedKeys"));
                this.winCount = Uri.UnescapeDataString(XmlUtil.GetString(node, "winCount"));
                this.coolWinCount = Uri.UnescapeDataString(XmlUtil.GetString(node, "coolWinCount"));
                this.epicWinCount = Uri.UnescapeDataString(XmlUtil.GetString(node, "epicWinCount"));
                this.lastAttack = XmlUtil.GetLong(node, "lastAttack");
            }
        }

        /// <summary>
        /// The player's guild, with its ranks, members resolved through VKAPI, wins per guild boss,
        /// and this player's rank and activity.
        /// </summary>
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
            /// <summary>
            /// -1 marks the level as not yet computed; the Level property fills it lazily.
            /// </summary>
            public int level = -1;

            /// <summary>
            /// Caches MainForm.GetLevel(exp) in level. Only positive values are served from the
            /// cache, so a level of 0 is recomputed each time.
            /// </summary>
            public int Level
            {
                get
                {
                    int guildLevel = this.level;
                    if (guildLevel > 0)
                    {
                        return guildLevel;
                    }
                    guildLevel = MainForm.GetLevel(this.exp);
                    this.level = guildLevel;
                    return guildLevel;
                }
            }

            /// <summary>
            /// Unlike the slot-game version, this stops at the first threshold at or above exp.
            /// With thresholds 1000 and 3000 and exp 2000, the span is 2000 and (1000 × 100) / 2000
            /// gives 50. Exp exactly 1000 gives 100.
            /// </summary>
            public int PrToNextLevel
            {
                get
                {
                    long prevThreshold = 0L;
                    using (Dictionary<int, int>.Enumerator enumerator = MainForm.guildInfo.levels.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            KeyValuePair<int, int> level = enumerator.Current;
                            if (this.exp <= level.Value)
                            {
                                long span = level.Value - prevThreshold;
                                // A zero span occurs when exp sits on a threshold equal to the
                                // previous one, for example a first threshold of 0 with exp 0.
                                // Returning 0 avoids dividing by zero.
                                if (span == 0L)
                                {
                                    return 0;
                                }
                                long percent = ((this.exp - prevThreshold) * 100L) / span;
                                return (int) percent;
                            }
                            prevThreshold = level.Value;
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Experience from exp to the first threshold at or above it. It is 0 when exp sits
            /// exactly on a threshold or beyond the last one.
            /// </summary>
            public int ExpToNextLevel
            {
                get
                {
                    using (Dictionary<int, int>.Enumerator enumerator = MainForm.guildInfo.levels.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            KeyValuePair<int, int> level = enumerator.Current;
                            if (this.exp <= level.Value)
                            {
                                long expNeeded = level.Value - this.exp;
                                return (int) expNeeded;
                            }
                        }
                    }
                    return 0;
                }
            }

            /// <summary>
            /// Reads the guild's scalar fields, resolves leader and founder one by one through
            /// VKAPI.getUser, then resolves all members in a single getUsers call.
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
                string founderId = XmlUtil.GetString(node, "founder");
                this.uiFounder = VKAPI.getUser(founderId);
                long creationTS = XmlUtil.GetLong(node, "creation");
                this.creationDate = MainForm.UnixTime(creationTS);
                this.recruitment = XmlUtil.GetInt(node, "recruitment");
                this.dailyMessage = XmlUtil.GetString(node, "dailyMessage");
                foreach (XmlNode rankNode in node.SelectNodes("ranks/rank"))
                {
                    Rank rank = new Rank();
                    rank.id = rankNode.Attributes["id"].Value;
                    rank.name = rankNode.Attributes["name"].Value;
                    this.ranks.Add(rank.id, rank);
                }
                // Members are keyed by their uid text and need a rank attribute. A repeated uid
                // throws on Add.
                XmlNodeList memberList = node.SelectNodes("members/member");
                List<string> memberIds = new List<string>();
                foreach (XmlNode memberNode in memberList)
                {
                    Member member = new Member();
                    member.uid = memberNode.InnerText;
                    member.rankId = memberNode.Attributes["rank"].Value;
                    this.members.Add(member.uid, member);
                    memberIds.Add(member.uid);
                }
                VKAPI.UserInfo[] vkUsers = VKAPI.getUsers(memberIds);
                // Only returned users whose uid matches a member are attached. Members with no
                // returned user keep a null ui.
                foreach (VKAPI.UserInfo vkUser in vkUsers)
                {
                    if (this.members.ContainsKey(vkUser.uid))
                    {
                        this.members[vkUser.uid].ui = vkUser;
                    }
                }
                // Requires MainForm.id to be among the members and its rankId to be a declared
                // rank; otherwise the dictionary lookups throw KeyNotFoundException.
                this.my_rank = this.ranks[this.members[MainForm.id].rankId].name;
                // Activity defaults to 0 when the my/activity node is absent.
                this.my_activity = XmlUtil.GetLong(node, "my/activity", 0L);
                foreach (XmlNode boss in node.SelectNodes("guildModeBossWins/boss"))
                {
                    string bossId = boss.Attributes["bossId"].Value;
                    int winCount = Convert.ToInt32(boss.InnerText);
                    this.guildWins.Add(bossId, winCount);
                }
            }

            public class Rank
            {
                public string id;
                public string name;
            }

            /// <summary>
            /// goodest, fake and count are not set by the guild constructor, so count stays at its
            /// default of 1 there.
            /// </summary>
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
