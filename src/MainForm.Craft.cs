/*
 * Lets the player manage equipped craft items on a form: which item sits in each slot, how many of
 * each item they own, and named slot profiles. The form's dictionaries `userInfo.slotItemList`
 * (slot to item id), `userInfo.playerCraftList` (item id to count) and `arrCraftSlotsProfilesList`
 * (profile name to a slot dictionary) are changed locally. After each change the zone lists are
 * rebuilt through `cbCraftZones_SelectedIndexChanged` and the total is recomputed by
 * `CalcCraftSlotCoolnes`. Slots reach the server only through `SaveCraftSlots`. The same part also
 * builds the boss queue context menu, writes log lines to a list view and a file, opens chests,
 * and posts the friends list to the game server.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
    public partial class MainForm : System.Windows.Forms.Form
    {

        /// <summary>
        /// Loads each tab's data on first use. The flags `isCraftLoaded`, `isVKLogin` and
        /// `isComboLoad` are set only after their loading step returns, so a step that throws or
        /// fails is tried again the next time that tab is selected.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ReferenceEquals(tabControl1.SelectedTab, tabPage9))
            {
                // The guild list is fetched only when the player is in a guild and the list is
                // still empty, so later visits keep the rows already shown.
                if (userInfo.playerGuild != null && lstGuildList.Items.Count == 0)
                {
                    LoadGuildList();
                }
            }
            // Runs the chest race timer handler at once while `chestRace` is still null, instead
            // of waiting for the timer to fire.
            if (chestRace == null && ReferenceEquals(tabControl1.SelectedTab, tabPage8))
            {
                chestRaceTimer_Tick(this, EventArgs.Empty);
            }
            if (!isCraftLoaded && ReferenceEquals(tabControl1.SelectedTab, tabPage7))
            {
                // The profile combo is filled before `LoadCraftPage`, so profile names are present
                // when the craft page first appears.
                cbCraftSlotsProfiles.Items.Clear();
                foreach (string key in arrCraftSlotsProfilesList.Keys)
                {
                    cbCraftSlotsProfiles.Items.Add(key);
                }
                LoadCraftPage();
                isCraftLoaded = true;
            }
            // The two last branches match on the tab caption, not on the page object. The VK login
            // is retried on each visit to that tab until it returns true; only then are the friend
            // lists loaded and the current friends filter applied.
            if (tabControl1.SelectedTab.Text == "Друзья" && !isVKLogin)
            {
                isVKLogin = VKAPI.Login();
                if (isVKLogin)
                {
                    LoadFriendLists();
                    cbFriendsType_SelectedIndexChanged(this, EventArgs.Empty);
                }
            }
            else if (tabControl1.SelectedTab.Text == "Комбо" && !isComboLoad)
            {
                // Runs the combo tab's refresh button handler once. The flag is set only after the
                // handler returns.
                btnResreshFirstCracked_Click(this, EventArgs.Empty);
                isComboLoad = true;
            }
        }

        /// <summary>
        /// Sums `coolness` over the items placed in slots. Item ids missing from `CraftItemsList`
        /// add nothing. Example: slots holding known items with coolness 5 and 7, plus one unknown
        /// id, show 12. The sum covers all slots, not just the selected zone.
        /// </summary>
        private void CalcCraftSlotCoolnes()
        {
            int slotCoolness = 0;
            foreach (KeyValuePair<string, string> pair in userInfo.slotItemList)
            {
                string itemId = pair.Value;
                if (CraftItemsList.ContainsKey(itemId))
                {
                    CraftItem item = CraftItemsList[itemId];
                    slotCoolness += item.coolness;
                }
            }
            lblCraftCoolnes.Text = string.Format("Крутизна шмота: {0}", slotCoolness);
        }

        /// <summary>
        /// Lists every zone in the zone combo. Setting `SelectedIndex` to 0 after the clear changes
        /// the selection from none to the first zone, which raises
        /// `cbCraftZones_SelectedIndexChanged` and fills both item lists. `CraftZonesList` must
        /// hold at least one zone, because index 0 is set without a check.
        /// </summary>
        private void LoadCraftPage()
        {
            cbCraftZones.Items.Clear();
            foreach (KeyValuePair<string, CraftZone> pair in CraftZonesList)
            {
                cbCraftZones.Items.Add(pair.Value);
            }
            cbCraftZones.SelectedIndex = 0;
            CalcCraftSlotCoolnes();
        }

        /// <summary>
        /// Choosing a profile in the combo applies it to the slots at once. This only changes local
        /// state; nothing is sent until the slots are saved.
        /// </summary>
        private void cbCraftSlotsProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnLoadCraftSlotProfile_Click(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds both lists for the zone chosen in the combo. Other handlers call it with `this`
        /// as sender just to refresh after a change; it always reads the combo's current selection
        /// and does nothing when no zone is selected.
        /// </summary>
        private void cbCraftZones_SelectedIndexChanged(object sender, EventArgs e)
        {
            CraftZone zone = cbCraftZones.SelectedItem as CraftZone;
            if (zone == null)
            {
                return;
            }
            // One row per slot of the zone, with the slot key as the row text. A slot is given a
            // `CraftItem` tag and a name column only when its item id is known; empty slots and
            // unknown ids keep a null tag, and the remove handler relies on that to ignore them.
            lstSlotItems.Items.Clear();
            foreach (string slot in zone.slots)
            {
                ListViewItem item = new ListViewItem(slot);
                if (userInfo.slotItemList.ContainsKey(slot))
                {
                    string itemId = userInfo.slotItemList[slot];
                    if (CraftItemsList.ContainsKey(itemId))
                    {
                        CraftItem craftItem = CraftItemsList[itemId];
                        item.SubItems.Add(craftItem.name);
                        item.Tag = craftItem;
                    }
                }
                lstSlotItems.Items.Add(item);
            }

            // Lists owned items whose `zone` matches the selected zone's `id`, with the owned
            // count as the second column. The `CraftItem` is stored in the tag for the add
            // handler.
            lstPlayerCraft.Items.Clear();
            foreach (KeyValuePair<string, int> pair in userInfo.playerCraftList)
            {
                string itemId = pair.Key;
                int count = pair.Value;
                // As in the slot loop above, owned item ids missing from CraftItemsList are
                // skipped. Entries whose count fell to 0 stay in the dictionary and are listed
                // with count 0.
                if (!CraftItemsList.ContainsKey(itemId)) continue;
                CraftItem item = CraftItemsList[itemId];
                if (item.zone == zone.id)
                {
                    ListViewItem lvi = new ListViewItem(new string[] { item.name, count.ToString() });
                    lvi.Tag = item;
                    lstPlayerCraft.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// Moves one owned item into the selected slot. Any item already in that slot first goes
        /// back to the owned list through the remove handler. The owned count then drops by one.
        /// Example: placing item A (count 2) into a slot holding item B leaves A at 1 and raises B
        /// by 1.
        /// </summary>
        private void btnAddCraftSlotItem_Click(object sender, EventArgs e)
        {
            if (lstSlotItems.SelectedItems.Count == 0) return;
            if (lstPlayerCraft.SelectedItems.Count == 0) return;

            // Slot and item are read before the remove handler runs. That handler rebuilds both
            // lists, which drops their selections.
            string slot = lstSlotItems.SelectedItems[0].Text;
            CraftItem item = lstPlayerCraft.SelectedItems[0].Tag as CraftItem;
            // Returns when the selected row's tag is not a `CraftItem`, so nothing is placed.
            if (item == null) return;
            // проверка наличия в шмоткатах нужного айтема
            if (!userInfo.playerCraftList.ContainsKey(item.id) || userInfo.playerCraftList[item.id] < 1) return;
            // если в слот воткнули другой шмот, то его надо возвратит в шмоткаты
            btnDelCraftSlotItem_Click(this, EventArgs.Empty);
            // проверка, что в слоте находится какой-то предмет
            if (userInfo.slotItemList.ContainsKey(slot)) return;
            // воткнули
            userInfo.slotItemList[slot] = item.id;
            // в шмоткатах стало меньше
            userInfo.playerCraftList[item.id] = userInfo.playerCraftList[item.id] - 1;
            // обновляем список совместимых предметов в шмоткатах
            cbCraftZones_SelectedIndexChanged(this, EventArgs.Empty);
            // пересчёт круотости
            CalcCraftSlotCoolnes();
        }

        /// <summary>
        /// Takes the item out of the selected slot and adds one to its owned count, creating the
        /// entry with count 1 if it is missing. Rows with a null tag are skipped, so a slot whose
        /// item id is unknown stays untouched. The add handler reads this to decide whether the
        /// slot is free.
        /// </summary>
        private void btnDelCraftSlotItem_Click(object sender, EventArgs e)
        {
            if (lstSlotItems.SelectedItems.Count == 0) return;

            CraftItem item = lstSlotItems.SelectedItems[0].Tag as CraftItem;
            if (item == null) return;

            // The slot key is the row text set when the zone lists were built.
            string slot = lstSlotItems.SelectedItems[0].Text;
            // вынули
            userInfo.slotItemList.Remove(slot);
            // в шмоткатах стало больше
            if (userInfo.playerCraftList.ContainsKey(item.id))
                userInfo.playerCraftList[item.id] = userInfo.playerCraftList[item.id] + 1;
            else
                userInfo.playerCraftList.Add(item.id, 1);
            // обновляем список совместимых предметов в шмоткатах
            cbCraftZones_SelectedIndexChanged(this, EventArgs.Empty);
            // пересчёт круотости
            CalcCraftSlotCoolnes();
        }

        /// <summary>
        /// Sends all slot assignments to the server as one JSON array. Entries are written
        /// unquoted. Example: slot "3" holding item "101" becomes `[{"item":101,"slot":3}]`, so the
        /// result is valid JSON only when ids and slot keys are numeric text.
        /// </summary>
        private void SaveCraftSlots(bool showMsg)
        {
            #region -------- сохраняем ЗШ
            string slot_items = "[";
            foreach (KeyValuePair<string, string> pair in userInfo.slotItemList)
            {
                string slot = pair.Key;
                string item = pair.Value;
                // After the opening bracket the string is longer than 1 only once an entry has
                // been added, so commas go between entries only.
                if (slot_items.Length > 1) slot_items += ",";
                slot_items += string.Format("{{\"item\":{0},\"slot\":{1}}}", item, slot);
            }
            slot_items += "]";
            {
                // The method name travels both in the query string and in the form body.
                string out1 = Post(string.Format("http://{0}/prison/universal.php?craftSetSlotItems", ip), string.Format("method=craftSetSlotItems&key={0}&user={1}&slot_items={2}", auth_key, id, slot_items));
                // Lets the form process pending window messages after the blocking request, then
                // pauses 100 ms before the reply is handled.
                DoEvents();
                System.Threading.Thread.Sleep(100);
                #region --- проверяем наличие упоротости ---
                {
                    #region -------- проверка на упоротость --------
                    // The reply is parsed and logged only when a message is wanted. The XML
                    // response text from `Post` must parse, or `LoadXml` throws here.
                    if (showMsg)
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(out1);
                        string code = XmlUtil.GetString(xmlDoc, "result/response/code");
                        string msg = XmlUtil.GetString(xmlDoc, "result/response/msg");
                        ThreadAddLog(this.Handle, string.Format("Установка ЗШ в слотах:{0}", msg));
                    }
                    #endregion

                }

                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Saves the current slots and logs the server's answer.
        /// </summary>
        private void btnSaveCraftSlots_Click(object sender, EventArgs e)
        {
            SaveCraftSlots(true);
        }

        /// <summary>
        /// Refreshes the player data through the general refresh handler, then rebuilds the craft
        /// page from it.
        /// </summary>
        private void btnLoadCraftSlots_Click(object sender, EventArgs e)
        {
            btRefresh_Click(this, EventArgs.Empty);
            LoadCraftPage();
            CalcCraftSlotCoolnes();
        }

        /// <summary>
        /// Replaces all current slot assignments with a copy of the named profile. It returns false
        /// and changes nothing when the name is empty or unknown. Copying keeps the stored profile
        /// apart from later slot edits. Owned counts in `playerCraftList` are not changed here.
        /// </summary>
        private bool SetCraftSlots(string profileName)
        {
            if (string.IsNullOrEmpty(profileName)) return false;
            if (!arrCraftSlotsProfilesList.ContainsKey(profileName)) return false;
            Dictionary<string, string> dict2 = arrCraftSlotsProfilesList[profileName];
            userInfo.slotItemList.Clear();
            foreach (KeyValuePair<string, string> pair2 in dict2)
            {
                userInfo.slotItemList.Add(pair2.Key, pair2.Value);
            }
            return true;
        }

        /// <summary>
        /// Reads the combo's text, so a typed name works as well as a picked one. The view is
        /// refreshed only when a profile was applied.
        /// </summary>
        private void btnLoadCraftSlotProfile_Click(object sender, EventArgs e)
        {
            string profileName = cbCraftSlotsProfiles.Text;
            if (!SetCraftSlots(profileName)) return;
            cbCraftZones_SelectedIndexChanged(this, EventArgs.Empty);
            CalcCraftSlotCoolnes();
        }

        /// <summary>
        /// Refills the four guild mission profile combos with the current profile names while
        /// keeping each one's previous choice. `FindString` matches by prefix without regard to
        /// case. Example: if "mage" was chosen and then deleted while "mage2" remains, "mage2"
        /// becomes selected. A combo whose previous text matches nothing keeps no selection.
        /// </summary>
        private void UpdateProfilesCB()
        {
            // Selections are remembered before the combos are cleared, because clearing removes
            // the selected items.
            string armor1 = (cbGuildMissionItemsProfile1.SelectedItem != null) ? (cbGuildMissionItemsProfile1.SelectedItem as string) : "";
            string armor2 = (cbGuildMissionItemsProfile2.SelectedItem != null) ? (cbGuildMissionItemsProfile2.SelectedItem as string) : "";
            string armor3 = (cbGuildMissionItemsProfile3.SelectedItem != null) ? (cbGuildMissionItemsProfile3.SelectedItem as string) : "";
            string armor4 = (cbGuildMissionItemsProfile4.SelectedItem != null) ? (cbGuildMissionItemsProfile4.SelectedItem as string) : "";
            cbGuildMissionItemsProfile1.Items.Clear();
            cbGuildMissionItemsProfile2.Items.Clear();
            cbGuildMissionItemsProfile3.Items.Clear();
            cbGuildMissionItemsProfile4.Items.Clear();
            foreach (string key in arrCraftSlotsProfilesList.Keys)
            {
                cbGuildMissionItemsProfile1.Items.Add(key);
                cbGuildMissionItemsProfile2.Items.Add(key);
                cbGuildMissionItemsProfile3.Items.Add(key);
                cbGuildMissionItemsProfile4.Items.Add(key);
            }
            #region -------- восстановление выбранных элементов в списках
            // Each combo gets the first item whose text begins with the saved name.
            int index = cbGuildMissionItemsProfile1.FindString(armor1);
            if (index >= 0)
            {
                cbGuildMissionItemsProfile1.SelectedIndex = index;
            }
            index = cbGuildMissionItemsProfile2.FindString(armor2);
            if (index >= 0)
            {
                cbGuildMissionItemsProfile2.SelectedIndex = index;
            }
            index = cbGuildMissionItemsProfile3.FindString(armor3);
            if (index >= 0)
            {
                cbGuildMissionItemsProfile3.SelectedIndex = index;
            }
            index = cbGuildMissionItemsProfile4.FindString(armor4);
            if (index >= 0)
            {
                cbGuildMissionItemsProfile4.SelectedIndex = index;
            }
            #endregion
        }

        /// <summary>
        /// Stores the current slots under the name in the profile combo, replacing a profile of the
        /// same name. The dictionary is copied so later slot edits do not change the saved profile.
        /// Reselecting the name raises `cbCraftSlotsProfiles_SelectedIndexChanged`, which loads the
        /// just-saved profile back into the slots with the same content.
        /// </summary>
        private void btnSaveCraftSlotProfile_Click(object sender, EventArgs e)
        {
            string profileName = cbCraftSlotsProfiles.Text;
            if (string.IsNullOrEmpty(profileName)) return;
            if (arrCraftSlotsProfilesList.ContainsKey(profileName))
            {
                arrCraftSlotsProfilesList.Remove(profileName);
            }
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> pair in userInfo.slotItemList)
            {
                dict.Add(pair.Key, pair.Value);
            }
            arrCraftSlotsProfilesList.Add(profileName, dict);
            cbCraftSlotsProfiles.Items.Clear();
            foreach (string key in arrCraftSlotsProfilesList.Keys)
            {
                cbCraftSlotsProfiles.Items.Add(key);
            }
            cbCraftSlotsProfiles.SelectedIndex = cbCraftSlotsProfiles.FindString(profileName);
            // The guild mission combos list the same profile names, so they are refilled after
            // every save or delete.
            UpdateProfilesCB();
        }

        /// <summary>
        /// Removes the named profile if it exists and refills both the profile combo and the guild
        /// mission combos. A name that is not stored still causes the refill.
        /// </summary>
        private void btnDelCraftSlotProfile_Click(object sender, EventArgs e)
        {
            string profileName = cbCraftSlotsProfiles.Text;
            if (string.IsNullOrEmpty(profileName)) return;
            if (arrCraftSlotsProfilesList.ContainsKey(profileName))
            {
                arrCraftSlotsProfilesList.Remove(profileName);
            }
            cbCraftSlotsProfiles.Items.Clear();
            foreach (string key in arrCraftSlotsProfilesList.Keys)
            {
                cbCraftSlotsProfiles.Items.Add(key);
            }
            UpdateProfilesCB();
        }

        /// <summary>
        /// Ctrl+C or Ctrl+Insert copies every rating row, one per line, as name, profile address
        /// built from the uid, and the second column's text followed by "xp". Each row's tag must
        /// be a `BattleListInfo` and each row must have a second column.
        /// </summary>
        private void lstRating_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control &&
                (e.KeyCode == Keys.Insert || e.KeyCode == Keys.C))
            {
                string clip = "";
                for (int i = 0; i < lstRating.Items.Count; i++)
                {
                    string name = lstRating.Items[i].Text;
                    BattleListInfo data = lstRating.Items[i].Tag as BattleListInfo;
                    string uid = data.uid;
                    string url = "http://vk.com/id" + uid;
                    string xp = lstRating.Items[i].SubItems[1].Text;
                    clip += name + " " + url + " " + xp + "xp\n";
                }
                // The clipboard is cleared before the new Unicode text is set.
                Clipboard.Clear();
                Clipboard.SetText(clip, TextDataFormat.UnicodeText);
            }
        }

        /// <summary>
        /// Changing city, either mission checkbox, or the mission selection all rebuild the
        /// missions list the same way.
        /// </summary>
        private void cbCities_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadMissions();
        }

        private void chkDoMissions_Click(object sender, EventArgs e)
        {
            LoadMissions();
        }

        private void chkNights_Click(object sender, EventArgs e)
        {
            LoadMissions();
        }

        private void lstMissions_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadMissions();
        }

        /// <summary>
        /// Builds a new context menu on each right click for the currently selected queue entry,
        /// not the row under the cursor. Boss entries can get a battle mode group, a guild mode
        /// toggle and a combo mode group. Every entry gets the three repeat toggles and the strikes
        /// submenu. Separators are added only when something is already in the menu. Every toggle
        /// handler below acts on the selected entry.
        /// </summary>
        private void listBox1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // контекстное меню для боссов
                BossQueue info = listBox1.SelectedItem as BossQueue;
                if (info != null)
                {
                    ContextMenuStrip menuStrip = new ContextMenuStrip();
                    if (info.type == "boss")
                    {
                        // A boss entry's `id` must be a key of `BossInfoList`; the indexer has no
                        // fallback.
                        BossInfo boss = BossInfoList[info.id];
                        if (boss.modes.Count > 0)
                        {
                            ToolStripLabel lb = new ToolStripLabel("Режим боя:");
                            lb.ForeColor = Color.Blue;
                            ToolStripMenuItem mi1 = new ToolStripMenuItem("пацанский", null, simple_Click);
                            mi1.Checked = info.mode == BattleMode.simple;
                            ToolStripMenuItem mi2 = new ToolStripMenuItem("блатной", null, cool_Click);
                            mi2.Checked = info.mode == BattleMode.cool;
                            ToolStripMenuItem mi3 = new ToolStripMenuItem("авторитетный", null, epic_Click);
                            mi3.Checked = info.mode == BattleMode.epic;
                            menuStrip.Items.AddRange(new ToolStripItem[] { lb, mi1, mi2, mi3 });
                        }
                        // The guild mode item appears when the player has a guild and the boss has
                        // a non-negative `guildModeLevel`. It is disabled below that level.
                        // Example: a guild at level 3 and a boss needing 5 gets a greyed item with
                        // the required level 5 in its text.
                        if (userInfo.playerGuild != null && boss.guildModeLevel >= 0)
                        {
                            ToolStripMenuItem mi = new ToolStripMenuItem("бригадный режим", null, guildMode_Click);
                            mi.Checked = info.guild_mode;
                            mi.Enabled = userInfo.playerGuild.level >= boss.guildModeLevel;
                            if (!mi.Enabled)
                            {
                                mi.Text += string.Format(" (нужен {0} уровень)", boss.guildModeLevel);
                            }
                            if (menuStrip.Items.Count > 0)
                            {
                                menuStrip.Items.Add(new ToolStripSeparator());
                            }
                            menuStrip.Items.AddRange(new ToolStripItem[] { mi });
                        }
                        // Only boss ids "2", "3" and "4" get the combo mode group.
                        if (info.id == "2" || info.id == "3" || info.id == "4")
                        {
                            ToolStripLabel lb = new ToolStripLabel("Режим комбо:");
                            lb.ForeColor = Color.Blue;
                            ToolStripMenuItem mi1 = new ToolStripMenuItem("пацанский", null, simpleCombo_Click);
                            mi1.Checked = info.comboMode == ComboMode.simple;
                            ToolStripMenuItem mi2 = new ToolStripMenuItem("блатной", null, coolCombo_Click);
                            mi2.Checked = info.comboMode == ComboMode.cool;
                            ToolStripMenuItem mi3 = new ToolStripMenuItem("авторитетный", null, epicCombo_Click);
                            mi3.Checked = info.comboMode == ComboMode.epic;
                            if (menuStrip.Items.Count > 0)
                            {
                                menuStrip.Items.Add(new ToolStripSeparator());
                            }
                            menuStrip.Items.AddRange(new ToolStripItem[] { lb, mi1, mi2, mi3 });
                        }
                    }
                    ToolStripMenuItem mRepeat1 = new ToolStripMenuItem("повторить при успешном нападении", null, repeat1_Click);
                    mRepeat1.Checked = info.repeat1;
                    ToolStripMenuItem mRepeat2 = new ToolStripMenuItem("повторить при неуспешном нападении", null, repeat2_Click);
                    mRepeat2.Checked = info.repeat2;
                    ToolStripMenuItem mRepeat3 = new ToolStripMenuItem("сдвинуть при неуспешном нападении", null, repeat3_Click);
                    mRepeat3.Checked = info.repeat3;

                    ToolStripMenuItem mSpellItem = new ToolStripMenuItem("удары");
                    // The entry's current strikes are shown as labels, in the order they were
                    // added; labels cannot be clicked.
                    foreach (string spell in info.spellList)
                    {
                        var lb2 = new ToolStripLabel(spell);
                        lb2.ForeColor = Color.Brown;
                        mSpellItem.DropDownItems.Add(lb2);
                    }
                    ToolStripMenuItem mSpellClear = new ToolStripMenuItem("очистить", null, clearSpell_Click);
                    #region -------- добавить удар
                    {
                        ToolStripMenuItem mSpellAdd = new ToolStripMenuItem("добавить");
                        if (mSpellItem.DropDownItems.Count > 0)
                        {
                            mSpellItem.DropDownItems.Add(new ToolStripSeparator());
                        }
                        mSpellItem.DropDownItems.Add(mSpellAdd);
                        mSpellItem.DropDownItems.Add(mSpellClear);

                        #region -------- добавить удар --------
                        {
                            // Each fixed strike name becomes a menu item. `addSpellItem_Click`
                            // stores the item's text, so changing a name here changes what is
                            // stored.
                            string[] spellItems = new string[] { "глаз", "ухо", "солнышко", "пах", "финка", "самопал", "яд" };
                            foreach (string item in spellItems)
                            {
                                ToolStripMenuItem mSpellAddItem = new ToolStripMenuItem(item, null, addSpellItem_Click);
                                mSpellAdd.DropDownItems.Add(mSpellAddItem);
                            }
                        }

                        #endregion
                    }
                    #endregion

                    menuStrip.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), mRepeat1, mRepeat2, mRepeat3, new ToolStripSeparator(), mSpellItem });
                    menuStrip.Show(listBox1.PointToScreen(e.Location));
                }
            }
        }

        /// <summary>
        /// Appends the clicked strike name to the selected entry. Duplicates are allowed, and order
        /// follows the clicks.
        /// </summary>
        private void addSpellItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            if (mi != null)
            {
                BossQueue info = listBox1.SelectedItem as BossQueue;
                info.spellList.Add(mi.Text);
            }
        }

        /// <summary>
        /// Empties the selected entry's strike list.
        /// </summary>
        private void clearSpell_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.spellList.Clear();
        }

        /// <summary>
        /// Each of the following handlers sets or toggles one option on the selected entry. It then
        /// writes the same object back into its list slot, so the list box repaints that row's text
        /// with the new option.
        /// </summary>
        private void simple_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.mode = BattleMode.simple;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        private void cool_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.mode = BattleMode.cool;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }
        private void epic_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.mode = BattleMode.epic;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        /// <summary>
        /// Flips guild mode for the selected entry.
        /// </summary>
        private void guildMode_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.guild_mode = !info.guild_mode;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        /// <summary>
        /// Flips the option of repeating after a successful attack.
        /// </summary>
        private void repeat1_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.repeat1 = !info.repeat1;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        /// <summary>
        /// Flips the option of repeating after a failed attack.
        /// </summary>
        private void repeat2_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.repeat2 = !info.repeat2;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        /// <summary>
        /// Flips the option of moving the entry after a failed attack.
        /// </summary>
        private void repeat3_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.repeat3 = !info.repeat3;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        /// <summary>
        /// The three combo mode handlers follow the battle mode ones but set `comboMode`.
        /// </summary>
        private void simpleCombo_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.comboMode = ComboMode.simple;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        private void coolCombo_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.comboMode = ComboMode.cool;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        private void epicCombo_Click(object sender, EventArgs e)
        {
            BossQueue info = listBox1.SelectedItem as BossQueue;
            info.comboMode = ComboMode.epic;
            listBox1.Items[listBox1.SelectedIndex] = info;
        }

        /// <summary>
        /// These overloads all forward to the four-argument `AddLog`, where `Color.Empty` means
        /// keeping the list's default color.
        /// </summary>
        public void AddLog(string text, Color color, Color backColor)
        {
            AddLog(text, this.lstLog, color, backColor);
        }

        public void AddLog(string text, Color color)
        {
            AddLog(text, this.lstLog, color, Color.Empty);
        }

        public void AddLog(string text)
        {
            AddLog(text, this.lstLog, Color.Empty, Color.Empty);
        }

        public static void AddLog(string text, ListView lb)
        {
            AddLog(text, lb, Color.Empty, Color.Empty);
        }

        /// <summary>
        /// Appends one line with date and time to "pbm.log" in the current working directory,
        /// encoded with code page 1251. The file is opened and closed on each call. A write error
        /// is not caught here and reaches the caller.
        /// </summary>
        public static void AddFileLog(string text)
        {
            // add text to file log
            DateTime dt = DateTime.Now;
            string txt = dt.ToString("dd.MM.yyyy HH:mm:ss") + " " + text;
            StreamWriter sw = new StreamWriter("pbm.log", true, Encoding.GetEncoding(1251));
            sw.WriteLine(txt);
            sw.Close();
        }

        /// <summary>
        /// Puts the newest line at the top of the list with a time prefix. Once the list exceeds
        /// 400 rows the bottom, oldest row is dropped; example: inserting the 401st row removes the
        /// last one, leaving 400. A failure while changing the list is written to the file instead.
        /// The text, without the list's time prefix, is always written to the file too, where it
        /// gets its own timestamp.
        /// </summary>
        public static void AddLog(string text, ListView lb, Color color, Color backColor)
        {
            DateTime dt = DateTime.Now;
            string txt = dt.ToLongTimeString() + " " + text;
            ListViewItem lvi = new ListViewItem(txt);
            if (color != Color.Empty) lvi.ForeColor = color;
            if (backColor != Color.Empty) lvi.BackColor = backColor;
            try
            {
                lb.Items.Insert(0, lvi);
                if (lb.Items.Count > 400)
                {
                    lb.Items.RemoveAt(lb.Items.Count - 1);
                }
            }
            catch (Exception exc)
            {
                AddFileLog(exc.Message);
            }
            AddFileLog(text);
        }

        /// <summary>
        /// Opens dungeon chests that the player has enough keys for. `inRefresh` makes the call a
        /// no-op while another refresh is running, and the `finally` block resets it and the cursor
        /// even on the early return for an empty reply.
        /// </summary>
        public void ByeChestSets()
        {
            if (inRefresh) return;

            Cursor save = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                inRefresh = true;

                string xmlStr = Post(string.Format("http://{0}/prison/universal.php?getInfo", ip), string.Format("method=getInfo&key={0}&user={1}", auth_key, id));
                if (string.IsNullOrEmpty(xmlStr))
                {
                    return;
                }

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(xmlStr);

                // For each key count in the `getInfo` reply, every chest of type "dungeonChest"
                // that uses that key and costs no more than the count gets an open request.
                // Example: with 30 keys, a chest costing 20 is opened and one costing 40 is
                // skipped.
                XmlNodeList nodes = xmlDoc.SelectNodes("data/chestRace/keys/key");
                foreach (XmlNode node in nodes)
                {
                    string keyId = XmlUtil.GetAttributeString(node, "id");
                    // `Convert.ToInt32` throws if a key node's text is not an integer, which ends
                    // the loop; the `finally` block still runs.
                    int value = Convert.ToInt32(node.InnerText);
                    foreach (KeyValuePair<string, ChestRaceInfo.Chests> pair in chestRaceInfo.chests)
                    {
                        ChestRaceInfo.Chests chest = pair.Value;
                        if (chest.type != "dungeonChest") continue;
                        if (chest.chestKeyId != keyId) continue;
                        if (chest.chestKeyValue > value) continue;

                        string outx = Post(string.Format("http://{0}/prison/universal.php?chestRace.openChest", ip), string.Format("method=chestRace.openChest&key={0}&user={1}&chest={2}", auth_key, id, chest.id));
                        System.Threading.Thread.Sleep(200);
                        // This reply is JSON, so it is converted to XML and read under "root",
                        // unlike the `getInfo` reply, which is XML.
                        XmlDocument x = JSONHelper.ConvertJSONToXML(outx);
                        string code = XmlUtil.GetString(x, "root/code");
                        string msg = XmlUtil.GetString(x, "root/msg");
                        // The log line uses the key's name from `chestRaceInfo.keys`, so the
                        // chest's key id must be present there.
                        ThreadAddLog(this.Handle, string.Format("Слили на наколки {0} штук '{1}':{2}", chest.chestKeyValue, chestRaceInfo.keys[chest.chestKeyId].name, msg), Color.LimeGreen);
                    }
                }
            }
            finally
            {
                Cursor.Current = save;
                inRefresh = false;
            }
        }

        /// <summary>
        /// Checks that the friend list can be fetched; nothing is sent to the game.
        /// </summary>
        private void btnCheckFriendsList_Click(object sender, EventArgs e)
        {
            Cursor save = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                CheckFriendsList(false);
            }
            finally
            {
                Cursor.Current = save;
            }
        }

        /// <summary>
        /// Fetches the friend list and sends it to the game with `initGame`.
        /// </summary>
        private void btnRestoreFriendsList_Click(object sender, EventArgs e)
        {
            Cursor save = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                CheckFriendsList(true);
            }
            finally
            {
                Cursor.Current = save;
            }
        }

        /// <summary>
        /// Sends the friend list, extended with reserved uids, to the game at most once every 30
        /// seconds while the option is checked. `lastInitGameTime` is updated in `finally`, so a
        /// failed fetch or an exception also waits 30 seconds before the next try. Exceptions are
        /// not caught here and reach the caller.
        /// </summary>
        public void RestoreFriendsList()
        {
            if (!chkRestoreFriendsList.Checked) return;
            // одна попытка раз в пол минуты
            if (DateTime.Now - lastInitGameTime > TimeSpan.FromSeconds(30))
            {
                try
                {
                    LoadFriendsAll();
                    Dictionary<string, int> friendsAll = listFriendsAll;
                    if (friendsAll == null)
                    {
                        return;
                    }
                    // Joins the uids with commas, for example "11,22,33". The player's own id goes
                    // in `refs`.
                    string initFriendsList = "";
                    foreach (KeyValuePair<string, int> pair in friendsAll)
                    {
                        if (initFriendsList.Length == 0)
                        {
                            initFriendsList += pair.Key;
                        }
                        else
                        {
                            initFriendsList = initFriendsList + "," + pair.Key;
                        }
                    }

                    Post(string.Format("http://{0}/prison/universal.php?initGame", ip), string.Format("method=initGame&key={0}&user={1}&friendslist={2}&refs={3}", auth_key, id, initFriendsList, id));
                }
                finally
                {
                    lastInitGameTime = DateTime.Now;
                }
            }
        }
        
        /// <summary>
        /// Fills `listFriendsAll` with the fetched friends, then adds uids from the text box and
        /// guild members, each with value 1. Existing uids are skipped. Additions stop once the
        /// dictionary holds 10000 entries; example: with 9999 friends and two extra uids, only the
        /// first is added. On a failed fetch the field stays null and the failure is logged.
        /// </summary>
        private void LoadFriendsAll()
        {
            listFriendsAll = VKAPI.getFriendsAll();
            if (listFriendsAll == null)
            {
                ThreadAddLog(this.Handle, string.Format("Получить список друзей не удалось"), Color.DarkRed);
                return;
            }
            // проверка списка UID-ов для зарезервированных друзей
            if (chkRestoreUIDList.Checked)
            {
                string[] arr = txtRestoreUIDList.Lines;
                foreach (string item in arr)
                {
                    // Each line is trimmed, so spaces around a uid do not create a separate key.
                    string uid = item.Trim();
                    if (!listFriendsAll.ContainsKey(uid) && listFriendsAll.Count < 10000)
                    {
                        listFriendsAll.Add(uid, 1);
                    }
                }
            }
            // проверка списка участников клана для "зарезервированных" друзей
            if (chkRestoreGuildMembers.Checked && userInfo.playerGuild != null)
            {
                UserInfo.PlayerGuild.Member gm;
                foreach (KeyValuePair<string, UserInfo.PlayerGuild.Member> pair in userInfo.playerGuild.members)
                {
                    gm = pair.Value;
                    if (!listFriendsAll.ContainsKey(gm.uid) && listFriendsAll.Count < 10000)
                    {
                        listFriendsAll.Add(gm.uid, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Fetches a fresh friend list each time instead of `listFriendsAll`, so reserved uids and
        /// guild members are not included. When `bInitGame` is false, the only effect is logging a
        /// failed fetch.
        /// </summary>
        public void CheckFriendsList(bool bInitGame)
        {
            Dictionary<string, int> friendsAll = VKAPI.getFriendsAll();
            if (friendsAll == null)
            {
                ThreadAddLog(this.Handle, string.Format("Получить список друзей не удалось"), Color.DarkRed);
                return;
            }
            string friendslist = "";
            foreach (KeyValuePair<string, int> pair in friendsAll)
            {
                if (friendslist.Length == 0)
                {
                    friendslist += pair.Key;
                }
                else
                {
                    friendslist = friendslist + "," + pair.Key;
                }
            }
            if (bInitGame)
            {
                ThreadAddLog(this.Handle, string.Format("Попытка восстановления списка друзей в тюряге."), Color.DarkGray);
                Post(string.Format("http://{0}/prison/universal.php?initGame", ip), string.Format("method=initGame&key={0}&user={1}&friendslist={2}&refs={3}", auth_key, id, friendslist, id));
            }
        }
    }
}
