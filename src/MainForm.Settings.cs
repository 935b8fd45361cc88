/*
 * Saves the form's settings to pbmsettings.xml and reads them back, and keeps per-day guild
 * mission profiles in step with their controls through reflection. btSave_Click builds a "data"
 * document from section savers, an options element filled by walking OptionControls and turning
 * each control's state into text by its type, and a set of string lists. btLoad_Click reverses
 * this, then rebuilds the boss queue, lists and craft profiles. The two share bSaveParams and
 * bSettingsLoaded, so no save runs during a load or before the first load ends. Each public
 * GuildMission field is matched by name to a private control of the form, and that one field list
 * drives the copies in both directions, enabling and event wiring.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
    public partial class MainForm : Form
    {
        #region Сохранить Загрузить настройки

        /// <summary>
        /// Set by the first btLoad_Click. A save before it (ReloadBosses runs one first) would
        /// overwrite the file with the designer's defaults.
        /// </summary>
        private bool bSettingsLoaded;

        /// <summary>
        /// The options kept in data/options, one element named after each control: Checked,
        /// Value (time of day for pickers), SelectedIndex, the checked indexes of a
        /// CheckedListBox, or Text.
        /// </summary>
        private Control[] OptionControls()
        {
            // A new array is built on each call, and both btSave_Click and btLoad_Click walk it. A
            // control's Name is its element name, so renaming a control leaves its stored value
            // unread and the designer default stays. A type with no branch of its own in save or
            // load is stored and restored through Text.
            return new Control[] {
                dtResPeriod, dtAction, dtResTime, dtLoadAttackListTime, nCheckedRacePeriod, nErrorRequestTimeout,
                chkAutoHit, cbAutoHit, nBattleRefreshPeriod, chkCheckBattleAlways, chkAllowBigDamage, chkSimpleBattleView,
                chkRefreshBeforeStartBoss, dtResetLimitTime, chkNegativeMode, chkDontProcessQueueInDungeon, chkAutoChestRace7Buy,
                chkAutoLoadAttackList, chkResetAutoLoadAttackList, chkBossAddToTopQueue, chkBossClearQueueBefore,
                chkCollectMoney, chkCollectSigs, chkCollectToilet, chkShave, chkUsePresent, chkSendPresent, cbPresentType,
                chkReplyToVote, chkReply5VoteOnly, chkCollide, chkCardPlay, chkBuyAction, chkPlaySlotGame, chkCollectDailyBonus,
                chkByeChestSets, chkDoMissions, chkNights, chkOnlyMission, nMission, cbCities, radioDoMuddy1, radioDoMuddy2, radioDoMuddy3,
                dtStartSolve, cbComboBoss, cbComboBossMode, cbComboComboMode, chkComboGuildMode,
                chkBeard, nBeard, chkTalents, nTalents, chkRating, nRaiting, chkPoison, cbPoison, chkDamage, cbDamage, chkDamageR, cbDamageR,
                chkRub, cbRub, chkCheckInstall, chkMutual, txtMutual, chkMutualsCount, nMutualsCount, chkDeactivated, chkGroupMember,
                txtGroupMember, chkAllAreBad, chkPCourt, chkNotInGuild, nGuildPopulation, chkNotInGuild2, nGuildLevel, chkDontCheckGuild,
                chkPoints, nPoints, chkR4, nR4, chkR9, nR9, chkDontCheck, radioDontCheck0, radioDontCheck1, chkDontSendRequests,
                txtAddRequest, cbScanType, chkWhiteList, chkDelGiftFriends, chkRestoreFriendsList, chkRestoreGuildMembers,
                chkRestoreUIDList, txtRestoreUIDList, txtGroupID, chkAutoLogout,
                chkDoChestRace, chkDoNotCompleteCity, nMinEnergy, chkChestRacePuyEnergy, nOpponentProcente, chkStartRaceBeforeProfit,
                nInChestRacePeriod, chkDoNotStartIfVote2, cbChestRaceHit, chkDoDamage, chkDoCollide, chkDoAskItems, chkSendItems,
                txtSendItemsTo, chkDoAskHelpInBattle, chkDoMissionAsNormal, chkChestRaceCollectProfit, cbChestRaceBoss,
                chkChestRaceStartBoss, chkDoMissionsOnlyGood, chkDoNotStartIfDamageNeed, chkClaimChestRace, chkChestRaceEnergy,
                txtUIDList, txtCollideUID, nCollideCount, nCrafrCount, cbCardCombo, nCardCount, nPayEnergy, nRequestTime,
                chkAutoOpenGastroPrice, nSlotGameCount, nSlotGameCost, nMyGun, nMyPoison, txtGroupForGuildCheck, txtSyncServer,
                nMinDamage, txtDamageReportName, nLinesPerReportPage, chkAutoTombPVP, nTomb, chkListItems, chkAutoCollectionPVP,
                nCollect, chkCollectionPVPUseCoffee, chkAutoPD, chkPDUseCoffee, nPD, nMinKarma, radioPD1, radioPD2, radioPD3,
                cbEventJob, nEventJob, chkAutoCheckEventJob, chkAutoAcceptEventGift };
        }

        /// <summary>
        /// An element with null text stays empty and serves as a container. The element is returned
        /// so callers can nest children under it or set attributes on it.
        /// </summary>
        private static XmlElement AddSetting(XmlDocument doc, XmlElement parent, string name, string text)
        {
            XmlElement el = doc.CreateElement(name);
            if (text != null)
                el.InnerText = text;
            parent.AppendChild(el);
            return el;
        }

        /// <summary>
        /// Writes one wrapper element with one child per string, for example WhiteList {"1","2"}
        /// gives
        /// &lt;whiteList&gt;&lt;uid&gt;1&lt;/uid&gt;&lt;uid&gt;2&lt;/uid&gt;&lt;/whiteList&gt;. An
        /// empty list still writes the empty wrapper.
        /// </summary>
        private static void SaveSettingsList(XmlDocument doc, XmlElement data, string name, string item, IEnumerable<string> list)
        {
            XmlElement el = AddSetting(doc, data, name, null);
            foreach (string s in list)
                AddSetting(doc, el, item, s);
        }

        /// <summary>
        /// The list is cleared first, so a file without the path leaves it empty rather than
        /// keeping earlier entries. The path is an XPath taken from the document root, such as
        /// "data/whiteList/uid".
        /// </summary>
        private static void LoadSettingsList(XmlDocument doc, string path, List<string> list)
        {
            list.Clear();
            foreach (XmlNode n in doc.SelectNodes(path))
                list.Add(n.InnerText);
        }

        /// <summary>
        /// Writes pbmsettings.xml in the working directory (root "data") and localBL.xml. Does
        /// nothing while btLoad_Click runs (bSaveParams false) or before the first load.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            // bSettingsLoaded stays false until a btLoad_Click finishes, whether that load
            // succeeded or not.
            if (!bSaveParams || !bSettingsLoaded)
                return;
            try
            {
                // The whole file is built from scratch each time and then overwritten by doc.Save.
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
                XmlElement data = doc.CreateElement("data");
                doc.AppendChild(data);
                SaveDamageSettings(doc, data);
                SaveLocation(doc, data);
                SaveGiftSettings(doc, data);
                SaveCheckComboSettings(doc, data);
                SaveGuildCheckSettings(doc, data);
                SaveFirstCracked(doc, data);
                SaveGuildMMissionSettings(doc, data);
                // The attack counts go in as a single string, which LoadBossAttackCount reads back
                // from data/bossAttackCount.
                AddSetting(doc, data, "bossAttackCount", SaveBossAttackCount());

                XmlElement options = AddSetting(doc, data, "options", null);
                foreach (Control c in OptionControls())
                {
                    // Text is the fallback, used for text boxes and any type not tested below.
                    string s = c.Text;
                    // Booleans are written as lowercase "true"/"false" because the load compares
                    // against "true" exactly.
                    if (c is CheckBox) s = ((CheckBox)c).Checked ? "true" : "false";
                    else if (c is RadioButton) s = ((RadioButton)c).Checked ? "true" : "false";
                    else if (c is NumericUpDown) s = ((NumericUpDown)c).Value.ToString();
                    else if (c is DateTimePicker) s = ((DateTimePicker)c).Value.TimeOfDay.ToString();
                    else if (c is ComboBox) s = ((ComboBox)c).SelectedIndex.ToString();
                    else if (c is CheckedListBox)
                    {
                        // The checked indexes are joined with commas: items 0 and 2 checked give
                        // "0,2", and none checked gives "".
                        s = "";
                        foreach (int i in ((CheckedListBox)c).CheckedIndices)
                            s += (s.Length > 0 ? "," : "") + i;
                    }
                    AddSetting(doc, options, c.Name, s);
                }

                // SaveBossQueue writes the data/bossQueue/boss elements that btLoad_Click parses
                // back.
                SaveBossQueue(doc, data);
                List<string> hits = new List<string>();
                // The items are copied into a typed list because SaveSettingsList takes
                // IEnumerable<string>.
                foreach (string hit in lstComboList.Items)
                    hits.Add(hit);
                SaveSettingsList(doc, data, "comboList", "hit", hits);
                // These element and item names must match the XPaths passed to LoadSettingsList in
                // btLoad_Click.
                SaveSettingsList(doc, data, "whiteList", "uid", WhiteList);
                SaveSettingsList(doc, data, "whiteLists", "lid", WhiteLists);
                SaveSettingsList(doc, data, "chestRaceReject", "city", ChestRaceReject);
                SaveSettingsList(doc, data, "disableBosses", "boss", disableBosses);
                SaveSettingsList(doc, data, "autoReloadBuff", "buff", autoReloadBuff);

                // The lists' combos are filled only after the VK logon; until then the stored ids stay.
                if (cbFriendListForAdd.Items.Count > 0)
                    lidForAdd = cbFriendListForAdd.SelectedItem is VKAPI.FriendsList ? (cbFriendListForAdd.SelectedItem as VKAPI.FriendsList).lid : "";
                // A selection that is not a FriendsList stores "".
                if (cbGiftList.Items.Count > 0)
                    lidForAddGift = cbGiftList.SelectedItem is VKAPI.FriendsList ? (cbGiftList.SelectedItem as VKAPI.FriendsList).lid : "";
                // Both ids are written even when the combos are empty, so a value read by an
                // earlier load carries over.
                AddSetting(doc, data, "lidForAdd", lidForAdd);
                AddSetting(doc, data, "lidForAddGift", lidForAddGift);

                // The layout is <profile name="..."><slot id="...">value</slot></profile>, read
                // back by the loop over data/craftSlotsProfiles/profile.
                XmlElement profiles = AddSetting(doc, data, "craftSlotsProfiles", null);
                foreach (KeyValuePair<string, Dictionary<string, string>> p in arrCraftSlotsProfilesList)
                {
                    XmlElement el = AddSetting(doc, profiles, "profile", null);
                    el.SetAttribute("name", p.Key);
                    foreach (KeyValuePair<string, string> slot in p.Value)
                        AddSetting(doc, el, "slot", slot.Value).SetAttribute("id", slot.Key);
                }

                // A relative path, so the file lands in the current working directory.
                doc.Save("pbmsettings.xml");
                // SaveLocalBL runs only when everything above succeeded, because an exception
                // jumps straight to the catch.
                SaveLocalBL();
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the method returns normally.
                AddFileLog(ex.ToString());
            }
        }

        /// <summary>
        /// Reads pbmsettings.xml (a missing file leaves the defaults) and localBL.xml. Runs after
        /// LoadData and again at the end of ReloadBosses, so the boss lists are filled; it leaves
        /// guildMissions[0] present.
        /// </summary>
        private void btLoad_Click(object sender, EventArgs e)
        {
            // A boss lookup below may call ReloadBosses, which saves and loads again.
            if (!bSaveParams)
                return;
            // bSaveParams is cleared before anything else, so a save or load set off by code
            // called from here returns at once.
            bSaveParams = false;
            try
            {
                // With no file, control goes straight to finally. The defaults stay, and the next
                // save writes them out.
                if (File.Exists("pbmsettings.xml"))
                {
                    XmlDocument doc = new XmlDocument();
                    // Malformed XML throws into the catch. Because finally still sets both flags,
                    // a later save replaces the file.
                    doc.Load("pbmsettings.xml");
                    // The section loaders run before the options. An exception in any of them
                    // skips everything after it.
                    LoadDamageSettings(doc);
                    LoadLocation(doc);
                    LoadGiftSettings(doc);
                    LoadCheckComboSettings(doc);
                    LoadGuildCheckSettings(doc);
                    LoadFirstCracked(doc);
                    LoadBossAttackCount(XmlUtil.GetString(doc, "data/bossAttackCount"));

                    foreach (Control c in OptionControls())
                    {
                        // An option with no element keeps the control's current value.
                        XmlNode n = doc.SelectSingleNode("data/options/" + c.Name);
                        if (n == null)
                            continue;
                        string s = n.InnerText;
                        // Any text other than exactly "true" unchecks the control.
                        if (c is CheckBox) ((CheckBox)c).Checked = s == "true";
                        else if (c is RadioButton) ((RadioButton)c).Checked = s == "true";
                        else if (c is NumericUpDown) ((NumericUpDown)c).Value = decimal.Parse(s);
                        else if (c is DateTimePicker) ((DateTimePicker)c).Value = DateTime.Now.Date.Add(TimeSpan.Parse(s));
                        else if (c is ComboBox)
                        {
                            // -1 passes the check below and clears the selection. An index past
                            // the last item is skipped, and the current selection stays.
                            int i = int.Parse(s);
                            if (i < ((ComboBox)c).Items.Count)
                                ((ComboBox)c).SelectedIndex = i;
                        }
                        else if (c is CheckedListBox)
                        {
                            CheckedListBox lb = c as CheckedListBox;
                            // "0,2" becomes {"0","2"}, and each item is checked exactly when its
                            // index is in it. "" becomes {""}, which unchecks every item.
                            List<string> idx = new List<string>(s.Split(','));
                            for (int i = 0; i < lb.Items.Count; i++)
                                lb.SetItemChecked(i, idx.Contains(i.ToString()));
                        }
                        else c.Text = s;
                    }

                    listBox1.Items.Clear();
                    foreach (XmlNode boss in doc.SelectNodes("data/bossQueue/boss"))
                    {
                        string bid = XmlUtil.GetAttributeString(boss, "id");
                        // mode must name a BattleMode member. Unlike type and combo_mode, it has
                        // no fallback, and Enum.Parse throws into the catch.
                        BattleMode m = (BattleMode)Enum.Parse(typeof(BattleMode), XmlUtil.GetAttributeString(boss, "mode"));
                        BossQueue b = new BossQueue(bid, boss.InnerText, m, XmlUtil.GetAttributeString(boss, "guild_mode") == "true");
                        // When the attribute yields null, the type falls back to "boss" and the
                        // combo mode to "simple".
                        b.type = XmlUtil.GetAttributeString(boss, "type") ?? "boss";
                        b.repeat1 = "true" == XmlUtil.GetAttributeString(boss, "repeat1");
                        b.repeat2 = "true" == XmlUtil.GetAttributeString(boss, "repeat2");
                        b.repeat3 = "true" == XmlUtil.GetAttributeString(boss, "repeat3");
                        b.comboMode = (ComboMode)Enum.Parse(typeof(ComboMode), XmlUtil.GetAttributeString(boss, "combo_mode") ?? "simple");
                        // Bosses and nodes gone from the game are dropped: the attack would look them up.
                        if (b.type == "boss" && !BossInfoList.ContainsKey(bid) || b.type == "node" && !DungeonNodeList.ContainsKey(bid))
                            continue;
                        // Bosses and nodes take their current name from the lookup tables. Other
                        // types keep what the constructor set.
                        if (b.type == "boss")
                            b.name = BossInfoList[bid].name;
                        else if (b.type == "node")
                            b.name = DungeonNodeList[bid].name;
                        // The queue items are BossQueue objects, and the list box shows them
                        // through their own ToString.
                        listBox1.Items.Add(b);
                    }
                    // The clear button is enabled only when some queue entry survived the filter.
                    btClearFList.Enabled = listBox1.Items.Count > 0;

                    // Combo hits are plain strings, matching what btSave_Click wrote.
                    lstComboList.Items.Clear();
                    foreach (XmlNode n in doc.SelectNodes("data/comboList/hit"))
                        lstComboList.Items.Add(n.InnerText);
                    // Only WhiteLists is read here. WhiteList is read at the end, once the
                    // profiles are in place.
                    LoadSettingsList(doc, "data/whiteLists/lid", WhiteLists);
                    LoadSettingsList(doc, "data/chestRaceReject/city", ChestRaceReject);
                    // Each city row is ticked from the loaded ids, and its Tag must be a City.
                    foreach (ListViewItem item in lstChestRaceRejectCities.Items)
                        item.Checked = ChestRaceReject.Contains((item.Tag as City).id);
                    LoadSettingsList(doc, "data/disableBosses/boss", disableBosses);
                    LoadSettingsList(doc, "data/autoReloadBuff/buff", autoReloadBuff);
                    // These ids stay in fields until the VK logon fills the combos.
                    lidForAdd = XmlUtil.GetString(doc, "data/lidForAdd");
                    lidForAddGift = XmlUtil.GetString(doc, "data/lidForAddGift");

                    // Profiles and slots are assigned through the indexer, so a repeated name or
                    // slot id keeps the last one read instead of throwing.
                    arrCraftSlotsProfilesList.Clear();
                    foreach (XmlNode p in doc.SelectNodes("data/craftSlotsProfiles/profile"))
                    {
                        Dictionary<string, string> slots = new Dictionary<string, string>();
                        foreach (XmlNode slot in p.SelectNodes("slot"))
                            slots[XmlUtil.GetAttributeString(slot, "id")] = slot.InnerText;
                        arrCraftSlotsProfilesList[XmlUtil.GetAttributeString(p, "name")] = slots;
                    }
                    // The combo is refilled from the dictionary keys.
                    cbCraftSlotsProfiles.Items.Clear();
                    foreach (string key in arrCraftSlotsProfilesList.Keys)
                        cbCraftSlotsProfiles.Items.Add(key);
                    // UpdateProfilesCB runs after the profile combo is refilled, so it sees the
                    // freshly loaded profiles.
                    UpdateProfilesCB();
                    // After the combos: their re-selection copies the shown profile over the loaded one.
                    LoadGuildMMissionSettings(doc);

                    // RefreshWhiteList runs only when the whitelist has entries.
                    LoadSettingsList(doc, "data/whiteList/uid", WhiteList);
                    if (WhiteList.Count > 0)
                        RefreshWhiteList();
                }
            }
            catch (Exception ex)
            {
                AddFileLog(ex.ToString());
            }
            finally
            {
                // Key 0 always exists after a load, even when there is no file or the load failed.
                // It is built from the current controls, unless a copy between profile and
                // controls is already in progress, in which case it keeps GuildMission's defaults.
                if (!guildMissions.ContainsKey(0))
                {
                    GuildMission mis = new GuildMission();
                    SaveGuildMissionDataFromControls(mis);
                    guildMissions.Add(0, mis);
                }
                // Both flags are restored here, in finally, so a failed load still re-enables
                // saving.
                bSaveParams = true;
                bSettingsLoaded = true;
            }
            // LoadLocalBL runs outside the try, so its exceptions are not caught here. It runs
            // whether or not pbmsettings.xml exists.
            LoadLocalBL();
            // After ReloadBosses the boss combo has new items: show the profile again.
            if (cbGuildProfile.SelectedIndex >= 0)
                cbGuildProfile_SelectedIndexChanged(this, EventArgs.Empty);
        }

        #endregion

        #region Гильдейские миссии

        /// <summary>
        /// Element names of SaveGuildMMissionSettings, each followed by its GuildMission field.
        /// </summary>
        private static readonly string[] guildMissionElements = {
            "checkTime", "chkGuildMissionTime", "checkPrepareTime", "chkPrepareGuildMissionTime", "checkWait", "chkGuldMissionWait",
            "checkBoss", "chkGuildMissionBoss", "checkBuffs", "chkGuildBuffs",
            "checkItemsProfile1", "chkGuildMissionItemsProfile1", "checkItemsProfile2", "chkGuildMissionItemsProfile2",
            "checkItemsProfile3", "chkGuildMissionItemsProfile3", "checkItemsProfile4", "chkGuildMissionItemsProfile4",
            "checkHit1", "chkGuildMissionHit1", "checkHit2", "chkGuildMissionHit2", "checkHit4", "chkGuildMissionHit4",
            "checkSendMessage", "chkGuildMissionSendMessage", "checkActiveteItems", "chkActiveteItems",
            "checkAddRecidivistsToQueue", "chkAddRecidivistsToQueue", "checkAddToTopQueue", "chkAddToTopQueue",
            "checkClearQueueBefore", "chkClearQueueBefore", "checkRetreatBattle", "chkRetreatBattle",
            "missionTime", "dtGuildMissionTime", "missionPrepareTime", "dtPrepareGuildMissionTime",
            "checkTimeFrom", "dtGuildCheckFrom", "checkTimeTo", "dtGuildCheckTo",
            "boss", "cbGuildMissionBoss", "buff", "cbGuildBuffs", "profile1", "cbGuildMissionItemsProfile1",
            "profile2", "cbGuildMissionItemsProfile2", "profile3", "cbGuildMissionItemsProfile3", "profile4", "cbGuildMissionItemsProfile4",
            "hit1", "cbGuildMissionHit1", "hit2", "cbGuildMissionHit2", "hit4", "cbGuildMissionHit4",
            "messageText", "txtGuildMissionMessageText", "hits", "nGuildMissionHit2", "hits1", "nGuildMissionHit1",
            "hits4", "nGuildMissionHit4", "retreatBattleLevel", "nRetreatBattleLevel", "wait", "nGuildMissionWait" };

        /// <summary>
        /// Reader of SaveGuildMMissionSettings: rebuilds guildMissions from data/guildMission
        /// (key 0) and data/guildMission1..7.
        /// </summary>
        private void LoadGuildMMissionSettings(XmlDocument doc)
        {
            // Profiles missing from the file disappear. Key 0 may end up absent, and
            // btLoad_Click's finally adds it back.
            guildMissions.Clear();
            // i = 0 reads data/guildMission and i = 3 reads data/guildMission3. The eight keys are
            // unique, so Add below cannot collide.
            for (int i = 0; i <= 7; i++)
            {
                XmlNode node = doc.SelectSingleNode("data/guildMission" + (i > 0 ? i.ToString() : ""));
                if (node == null)
                    continue;
                GuildMission mis = new GuildMission();
                // Entries come in pairs: j is the element name and j+1 the field. For j = 0,
                // "checkTime" goes into chkGuildMissionTime.
                for (int j = 0; j < guildMissionElements.Length; j += 2)
                {
                    // Every second entry must name a public GuildMission field, since f is used
                    // without a null check once its element is present.
                    FieldInfo f = typeof(GuildMission).GetField(guildMissionElements[j + 1]);
                    // An absent element leaves the field at its GuildMission default.
                    string s = XmlUtil.GetString(node, guildMissionElements[j], null);
                    if (s == null)
                        continue;
                    // The text is parsed by the field's type: bool from "true", decimal, TimeSpan
                    // such as "19:00:00", and otherwise the raw string.
                    if (f.FieldType == typeof(bool)) f.SetValue(mis, s == "true");
                    else if (f.FieldType == typeof(decimal)) f.SetValue(mis, decimal.Parse(s));
                    else if (f.FieldType == typeof(TimeSpan)) f.SetValue(mis, TimeSpan.Parse(s));
                    else f.SetValue(mis, s);
                }
                guildMissions.Add(i, mis);
            }
        }

        /// <summary>
        /// The profile of the given day: key 1..7 is Monday..Sunday, else the main profile 0.
        /// </summary>
        private static GuildMission GetGuildMission(DayOfWeek day)
        {
            // DayOfWeek numbers Sunday as 0 and Monday..Saturday as 1..6, so Sunday is moved to 7.
            // Wednesday gives 3.
            int key = day == DayOfWeek.Sunday ? 7 : (int)day;
            if (guildMissions.ContainsKey(key))
                return guildMissions[key];
            // The order of choice is the day's own profile, then the main profile 0, then a fresh
            // GuildMission that is not stored.
            return guildMissions.ContainsKey(0) ? guildMissions[0] : new GuildMission();
        }

        public static GuildMission GetGuildMission()
        {
            // The profile for today's day of the week.
            return GetGuildMission(DateTime.Now.DayOfWeek);
        }

        /// <summary>
        /// The next moment after now of the prepare (kind 0), mission (1) or check end (2) time,
        /// each day taken from that day's profile.
        /// </summary>
        public DateTime GetNextGuildEventTime(int kind)
        {
            // Days are tried from today on for eight days. Tuesday at 20:00 with a mission time of
            // 19:00 skips today and returns Wednesday 19:00, using Wednesday's profile.
            DateTime now = DateTime.Now;
            DateTime next = now;
            for (int i = 0; i <= 7; i++)
            {
                DateTime day = now.Date.AddDays(i);
                GuildMission mis = GetGuildMission(day.DayOfWeek);
                // Any kind other than 1 or 2 takes the prepare time.
                next = day.Add(kind == 2 ? mis.dtGuildCheckTo : kind == 1 ? mis.dtGuildMissionTime : mis.dtPrepareGuildMissionTime);
                if (next > now)
                    break;
            }
            // Each call logs which event was computed and when it falls.
            AddLog(string.Format("Бригада: {0} - {1:dd.MM.yyyy HH:mm}", kind == 2 ? "конец слежения" : kind == 1 ? "миссия" : "подготовка к миссии", next));
            return next;
        }

        /// <summary>
        /// The profile control of the same name as a GuildMission field.
        /// </summary>
        private Control GuildMissionControl(FieldInfo f)
        {
            // Reads the private instance field of MainForm named like the GuildMission field.
            // Every public GuildMission field needs such a control, or the four loops below throw.
            return typeof(MainForm).GetField(f.Name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this) as Control;
        }

        /// <summary>
        /// Copies the profile controls into m. cbGuildBuffs gives the buff id (UseBuff takes
        /// one), the other combos their text. Does nothing while the controls are being loaded.
        /// </summary>
        public void SaveGuildMissionDataFromControls(GuildMission m)
        {
            // Loading into the controls fires change events that reach this method. The flag check
            // keeps half-loaded controls from being copied back and blocks nested calls.
            if (bLoadGuildMissionDataToControls || bSaveGuildMissionDataToControls)
                return;
            bSaveGuildMissionDataToControls = true;
            try
            {
                // GetFields returns the public instance fields, the same set that the other three
                // loops walk.
                foreach (FieldInfo f in typeof(GuildMission).GetFields())
                {
                    Control c = GuildMissionControl(f);
                    // A combo whose selection is a Buff stores the buff's id. Any other combo or
                    // control stores its Text.
                    if (c is CheckBox) f.SetValue(m, ((CheckBox)c).Checked);
                    else if (c is NumericUpDown) f.SetValue(m, ((NumericUpDown)c).Value);
                    else if (c is DateTimePicker) f.SetValue(m, ((DateTimePicker)c).Value.TimeOfDay);
                    else if (c is ComboBox && ((ComboBox)c).SelectedItem is Buff) f.SetValue(m, (((ComboBox)c).SelectedItem as Buff).id);
                    else f.SetValue(m, c.Text);
                }
            }
            finally
            {
                bSaveGuildMissionDataToControls = false;
            }
        }

        /// <summary>
        /// The reverse of SaveGuildMissionDataFromControls. The flag set below stops the change
        /// events it fires from writing the profile back.
        /// </summary>
        public void LoadGuildMissionDataToControls(GuildMission m)
        {
            bLoadGuildMissionDataToControls = true;
            try
            {
                foreach (FieldInfo f in typeof(GuildMission).GetFields())
                {
                    Control c = GuildMissionControl(f);
                    object v = f.GetValue(m);
                    if (c is CheckBox) ((CheckBox)c).Checked = (bool)v;
                    else if (c is NumericUpDown)
                    {
                        NumericUpDown n = c as NumericUpDown;
                        // The stored value is clamped to the control's range, so 150 with Maximum
                        // 100 shows 100 instead of throwing.
                        n.Value = Math.Min(n.Maximum, Math.Max(n.Minimum, (decimal)v));
                    }
                    else if (c is DateTimePicker) ((DateTimePicker)c).Value = DateTime.Now.Date.Add((TimeSpan)v);
                    else if (c is ComboBox)
                    {
                        ComboBox cb = c as ComboBox;
                        int index = -1;
                        // Buff items match by id and other items by ToString. With no match, index
                        // stays -1 and the selection is cleared.
                        for (int i = 0; i < cb.Items.Count && index < 0; i++)
                            if (cb.Items[i] is Buff ? (cb.Items[i] as Buff).id == (string)v : cb.Items[i].ToString() == (string)v)
                                index = i;
                        cb.SelectedIndex = index;
                    }
                    else c.Text = (string)v ?? "";
                }
            }
            finally
            {
                bLoadGuildMissionDataToControls = false;
            }
        }

        public void EnableGuildSettings(bool enable)
        {
            // The same field-to-control mapping switches every profile control on or off at once.
            foreach (FieldInfo f in typeof(GuildMission).GetFields())
                GuildMissionControl(f).Enabled = enable;
        }

        /// <summary>
        /// The three time pickers re-arm their timers; every other profile control writes the
        /// shown profile back when it changes.
        /// </summary>
        public void AttachGuildSettingsEvents()
        {
            // The three pickers get their own handlers, which the loop below skips.
            dtGuildMissionTime.ValueChanged += new EventHandler(dtGuildMissionTime_ValueChanged);
            dtPrepareGuildMissionTime.ValueChanged += new EventHandler(dtPrepareGuildMissionTime_ValueChanged);
            dtGuildCheckTo.ValueChanged += new EventHandler(dtGuildCheckTo_ValueChanged);
            foreach (FieldInfo f in typeof(GuildMission).GetFields())
            {
                Control c = GuildMissionControl(f);
                if (c == dtGuildMissionTime || c == dtPrepareGuildMissionTime || c == dtGuildCheckTo)
                    continue;
                // The event is chosen by control type, so each kind of change reaches
                // GuildSettings_Changed.
                if (c is CheckBox) ((CheckBox)c).CheckedChanged += new EventHandler(GuildSettings_Changed);
                else if (c is NumericUpDown) ((NumericUpDown)c).ValueChanged += new EventHandler(GuildSettings_Changed);
                else if (c is DateTimePicker) ((DateTimePicker)c).ValueChanged += new EventHandler(GuildSettings_Changed);
                else if (c is ComboBox) ((ComboBox)c).SelectedIndexChanged += new EventHandler(GuildSettings_Changed);
                else c.TextChanged += new EventHandler(GuildSettings_Changed);
            }
        }

        private void GuildSettings_Changed(object sender, EventArgs e)
        {
            // The profile combo's index doubles as the guildMissions key, so the item at index i
            // is the profile stored under key i. No selection, or a missing key, writes nothing.
            int selIndex = cbGuildProfile.SelectedIndex;
            if (guildMissions.ContainsKey(selIndex))
                SaveGuildMissionDataFromControls(guildMissions[selIndex]);
        }

        #endregion
    }
}
