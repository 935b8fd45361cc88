/*
 * Shows one social-network user in a window: profile, friendship and blacklist badges, recorded
 * damage, and game data such as combos, guild, bosses and achievements. It also has buttons to add
 * or drop the friend and to edit the friend lists they belong to. The current user sits in the
 * field ui. LoadData fills every display from it, and UpdateButtons then sets the friendship
 * controls, so ui must be assigned before either runs. Much of the state is shared through
 * MainForm.mainForm: blacklists, friend lists, and the friends ListView with its counter. Guild
 * links, the ID box and the blacklist menu all reload by going through btnShowInfo_Click.
 */
using System;
using System.Windows.Forms;
using BossManager.Properties;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;

namespace BossManager
{
    public partial class UserInfoForm : Form
    {
        /// <summary>
        /// Opens the window by user id. If VKAPI.getUser returns null, the constructor stops with
        /// ui null, and OnLoad then skips loading. LoadData and UpdateButtons run here before
        /// addText and SelectedFriensList are copied from the main form, so this first pass sees no
        /// preselected list. OnLoad calls LoadData again once both are set.
        /// </summary>
        public UserInfoForm(string uid)
        {
            InitializeComponent();
            VKAPI.UserInfo ui = VKAPI.getUser(uid); if (ui == null) return;
            lv = null; this.ui = ui;
            VKAPI.areFriendsReload(ui.uid);//чтобы обновить статус
            
            LoadData();
            UpdateButtons();
            addText = MainForm.mainForm.txtAddRequest.Text;
            SelectedFriensList = MainForm.mainForm.cbFriendListForAdd.SelectedItem;
        }

        public UserInfoForm(VKAPI.UserInfo ui, bool enablePlus, bool enableMinus, string addText, object SelectedFriensList)
        {
            InitializeComponent();
            this.ui = ui;
            // SelectedItems[0] needs a selected row in the main friends list. The item is kept so
            // that row can be rescanned after a friendship change. Nothing is loaded in this
            // constructor; OnLoad does it.
            lv = MainForm.mainForm.lstFriends.SelectedItems[0];
            this.addText = addText;
            this.SelectedFriensList = SelectedFriensList;

            // LoadData never sets these two buttons, so the caller's choice holds until an add or
            // remove action calls UpdateButtons.
            btnMinus.Visible = enableMinus;
            btnPlus.Visible = enablePlus;
        }

        /// <summary>
        /// The user currently shown; btnShowInfo_Click replaces it and every handler reads it.
        /// </summary>
        VKAPI.UserInfo ui;
        /// <summary>
        /// Row of the main friends list this window was opened from, or null when opened by id;
        /// when set, friendship changes rescan it.
        /// </summary>
        System.Windows.Forms.ListViewItem lv;
        /// <summary>
        /// Message text passed to VKAPI.friendsAdd with a friend request.
        /// </summary>
        string addText;
        /// <summary>
        /// When it holds a VKAPI.FriendsList and the plus button is visible, that list's entry is
        /// prechecked in lstFriendsLists.
        /// </summary>
        object SelectedFriensList;
        /// <summary>
        /// Start of the damage records, set by LoadData and used for the total damage and the
        /// first-seen check.
        /// </summary>
        DateTime dtFirstDate;        

        /// <summary>
        /// Sends the lid Tags of every checked entry to VKAPI.addUserToList and stores the same set
        /// in ui.lists; entries without a lid are skipped. For example, checked "1" and "3" with
        /// "2" unchecked sends ["1","3"]. btnPlus_Click also calls this right after a friend
        /// request, whatever its result.
        /// </summary>
        private void btmSaveListsChanges_Click(object sender, EventArgs e)
        {
            List<string> codes = new List<string>();
            foreach (ListViewItem item in lstFriendsLists.Items)
            {
                string lid = item.Tag as string;
                if (item.Checked && !String.IsNullOrEmpty(lid))
                    codes.Add(lid);
            }
            VKAPI.addUserToList(ui.uid, codes);
            ui.lists = codes;
        }

        //Обновляем доступность кнопок добавления-удаления из друзей
        protected void UpdateButtons()
        {
            // The badge is cleared first so a previous user's marks do not linger. This method
            // marks only the global and local blacklists, unlike LoadData. Running it after
            // LoadData therefore replaces any "кидала" or "мудак" text that LoadData wrote.
            lblBLStatus.Text = "";
            lblBLStatus.Visible = false;

            // Own page: no friendship status, no lists and no add or remove buttons.
            if (ui.uid == MainForm.id)
            {
                lblFriendStatus.Text = "";
                lstFriendsLists.Visible = false;
                btmSaveListsChanges.Visible = false;
                btnMinus.Visible = false;
                btnPlus.Visible = false;
                return;
            }
            //если страница не своя, то проверяем наличие дружбы c ней
            VKAPI.FriendStatus fs = MainForm.mainForm.FriendStatus(ui);
            lblFriendStatus.Text = fs == VKAPI.FriendStatus.Friend ? "друг" :
                                 fs == VKAPI.FriendStatus.InRequest ? "подписчик" :
                                 fs == VKAPI.FriendStatus.OutRequest ? "отправлена заявка" :
                                 fs == VKAPI.FriendStatus.NotFriend ? "не друг" : "";

            // Minus is offered for a friend or an outgoing request, plus for a non-friend or an
            // incoming request; any other status hides both.
            btnMinus.Visible = (fs == VKAPI.FriendStatus.Friend || fs == VKAPI.FriendStatus.OutRequest);
            btnPlus.Visible = (fs == VKAPI.FriendStatus.NotFriend || fs == VKAPI.FriendStatus.InRequest);

            // The global and local blacklist marks exclude each other here: the local mark shows
            // only when the uid is not in the global list.
            if (MainForm.mainForm.blackList.Contains(ui.uid))
            {
                lblBLStatus.Visible = true;
                lblBLStatus.Text = "ЧС!";
            }
            else
                if (MainForm.mainForm.IsLocalBL(ui.uid))
                {
                    lblBLStatus.Visible = true;
                    lblBLStatus.Text = "локальный ЧС!";
                }

            lstFriendsLists.Items.Clear();
            // VKAPI.UpdateFriendsLid runs before ui.lists is read for the check marks.
            VKAPI.UpdateFriendsLid(ui);
            foreach (var x in MainForm.mainForm.arrFriendsLists)
            {
                ListViewItem cb = new ListViewItem(x.name);
                cb.Tag = x.lid;
                // An entry is checked when the user is already in that list. While adding is
                // possible, it is also checked when its lid matches SelectedFriensList, so saving
                // after a request includes the list chosen on the main form.
                cb.Checked = ui.lists.Contains(x.lid);
                if (btnPlus.Visible)
                    if (SelectedFriensList is VKAPI.FriendsList)
                    {
                        VKAPI.FriendsList fl = SelectedFriensList as VKAPI.FriendsList;
                        if (fl.lid == x.lid) cb.Checked = true;
                    }
                lstFriendsLists.Items.Add(cb);
            }

            // The lists show for friends and incoming requests, but saving is offered only to
            // friends.
            lstFriendsLists.Visible = (fs == VKAPI.FriendStatus.Friend || fs == VKAPI.FriendStatus.InRequest);
            btmSaveListsChanges.Visible = (fs == VKAPI.FriendStatus.Friend);
        }


        //Загружаем информацию
        protected void LoadData()
        {
            //загружаем обложку и информацию о себе
            this.Text = ui.FullName;
            lblActivity.Text = ui.activity;
            lblMutual.Text = ui.Mutuals.ToString();

            txtUID.Text = ui.uid;
            
            photo.Image = MainForm.LoadImageFromUrl(ui.photo);

            lblBLStatus.Text = "";
            lblBLStatus.Visible = false;


            //загружаем информацию о зеках
            dtFirstDate = DamageController.getFirstDate();
            // dtFirstDate is reused below as the start of the total-damage range and as the limit
            // for the first-seen date.
            lblFirstDate.Text = dtFirstDate.ToShortDateString();

            if (ui.uid == MainForm.id)
            {
                //своя страница
                lblFriendStatus.Text = "";
                lstFriendsLists.Visible = false;
                btmSaveListsChanges.Visible = false;
                lblFriendsDate.Text = "-";
            }
            else
            {
                //если страница не своя, то проверяем наличие дружбы c ней
                VKAPI.FriendStatus fs = MainForm.mainForm.FriendStatus(ui);
                lblFriendStatus.Text = fs == VKAPI.FriendStatus.Friend ? "друг" :
                                     fs == VKAPI.FriendStatus.InRequest ? "подписчик" :
                                     fs == VKAPI.FriendStatus.OutRequest ? "отправлена заявка" :
                                     fs == VKAPI.FriendStatus.NotFriend ? "не друг" : "";
                lblBLStatus.Text = "";
                // LoadFromCourt and LoadMothefuckers are called on every load, before
                // fromCourtList and MotherfuckerList are checked.
                MainForm.mainForm.LoadFromCourt();
                MainForm.mainForm.LoadMothefuckers();

                // The badge joins every match with ", ". For example, a uid in the court list and
                // in the global blacklist reads "кидала, ЧС!".
                if (MainForm.mainForm.fromCourtList.Contains(ui.uid))
                {
                    lblBLStatus.Visible = true;
                    lblBLStatus.Text = "кидала";
                }

                if (MainForm.mainForm.MotherfuckerList.Contains(ui.uid))
                {
                    if (lblBLStatus.Text.Length > 0) lblBLStatus.Text += ", ";
                    lblBLStatus.Visible = true;
                    lblBLStatus.Text += "мудак";
                }

                if (MainForm.mainForm.blackList.Contains(ui.uid))
                {
                    if (lblBLStatus.Text.Length > 0) lblBLStatus.Text += ", ";
                    lblBLStatus.Visible = true;
                    lblBLStatus.Text += "ЧС!";
                }
                else
                    if (MainForm.mainForm.IsLocalBL(ui.uid))
                    {
                        if (lblBLStatus.Text.Length > 0) lblBLStatus.Text += ", ";
                        lblBLStatus.Visible = true;
                        lblBLStatus.Text += "локальный ЧС!";
                    }

                lstFriendsLists.Items.Clear();
                VKAPI.UpdateFriendsLid(ui);
                foreach (var x in MainForm.mainForm.arrFriendsLists)
                {
                    ListViewItem cb = new ListViewItem(x.name);
                    cb.Tag = x.lid;
                    cb.Checked = ui.lists.Contains(x.lid);
                    // Same check rule as in UpdateButtons. With the uid constructor
                    // SelectedFriensList is still null on the first pass, so the preselect takes
                    // effect only from the OnLoad pass on.
                    if (btnPlus.Visible)
                        if (SelectedFriensList is VKAPI.FriendsList)
                        {
                            VKAPI.FriendsList fl = SelectedFriensList as VKAPI.FriendsList;
                            if (fl.lid == x.lid) cb.Checked = true;
                        }
                    lstFriendsLists.Items.Add(cb);
                }

                lstFriendsLists.Visible = (fs == VKAPI.FriendStatus.Friend || fs == VKAPI.FriendStatus.InRequest);
                btmSaveListsChanges.Visible = (fs == VKAPI.FriendStatus.Friend);
            }


            //иннформация урона
            int dmg = DamageController.getDamage(DateTime.Now.Date, DateTime.Now.Date.AddDays(1), ui.uid);
            // Today's damage covers today to tomorrow, yesterday's covers yesterday to today, and
            // the total runs from dtFirstDate to tomorrow. Zero becomes "-" because the "#,#"
            // format prints nothing for 0. Other values get group separators, for example 1234567
            // as 1,234,567 under an English culture.
            lblTodayDamage.Text = dmg == 0 ? "-" : dmg.ToString("#,#");
            DateTime dt = DateTime.Now.Date.AddDays(-1);
            dmg = DamageController.getDamage(dt, DateTime.Now.Date, ui.uid);
            lblYesterdayDamage.Text = dmg == 0 ? "-" : dmg.ToString("#,#");
            dt = dtFirstDate;
            dmg = DamageController.getDamage(dt, DateTime.Now.Date.AddDays(1), ui.uid);
            lblTotalDamage.Text = dmg == 0 ? "-" : dmg.ToString("#,#");
            DateTime? d1 = DamageController.getFirstDate(ui.uid);
            // No first record gives "-", and a first record earlier than dtFirstDate gives
            // "давно". Otherwise the label shows "с" and the date.
            lblFriendsDate.Text = !d1.HasValue ? "-" : (d1 < dtFirstDate) ? "давно" : "с " + d1.Value.ToShortDateString();

            bool tst = false;
            VKAPI.FriendModel fm = VKAPI.GetFriendsModel(ui, ref tst);

            //если нет данных по зеку, то выходим
            if (fm == null)
            {
                // Every game section is reset, including guild label and link visibility, so
                // nothing from a previous user remains.
                lblCombo1.Text = lblCombo2.Text = lblCombo3.Text = "";
                lblGuildName.Text = "Не состоит в бригаде";
                groupGuild.Text = "бригада";
                lblGuildPopulations.Visible = lblGuildRank.Visible = lblGuildReq.Visible = lblGuildCreationDate.Visible = linkGuildFounder.Visible = linkGuildLeader.Visible = false;
                lstInfo.Items.Clear();
                lstBosses.Items.Clear();
                lstAchievement.Items.Clear();
                btnShowGuild.Enabled = false;
                return;
            }
            //иначе продолжаем выводить инфо
            lblCombo1.Text = String.Format("{0}/{1}/{2}",
                (fm.spellComboList.ContainsKey("4") ? fm.spellComboList["4"] : 0),
                (fm.spellComboList.ContainsKey("5") ? fm.spellComboList["5"] : 0),
                (fm.spellComboList.ContainsKey("6") ? fm.spellComboList["6"] : 0));
            // Each combo label shows three spellComboList counts joined by "/": the first label
            // uses keys "4" to "6", this one "7" to "9", and the last "10" to "12". A missing key
            // counts as 0, so {"7":2,"9":5} shows "2/0/5".
            lblCombo2.Text = String.Format("{0}/{1}/{2}",
                (fm.spellComboList.ContainsKey("7") ? fm.spellComboList["7"] : 0),
                (fm.spellComboList.ContainsKey("8") ? fm.spellComboList["8"] : 0),
                (fm.spellComboList.ContainsKey("9") ? fm.spellComboList["9"] : 0));
            lblCombo3.Text = String.Format("{0}/{1}/{2}",
                (fm.spellComboList.ContainsKey("10") ? fm.spellComboList["10"] : 0),
                (fm.spellComboList.ContainsKey("11") ? fm.spellComboList["11"] : 0),
                (fm.spellComboList.ContainsKey("12") ? fm.spellComboList["12"] : 0));

            // A null or empty guildId means no guild: the guild fields get the same reset as when
            // fm is null, and the guild button is disabled.
            if (String.IsNullOrEmpty(fm.guildId))
            {
                lblGuildName.Text = "Не состоит в бригаде";
                groupGuild.Text = "бригада";
                lblGuildPopulations.Visible = lblGuildRank.Visible = lblGuildReq.Visible = lblGuildCreationDate.Visible = linkGuildFounder.Visible = linkGuildLeader.Visible = false;
                btnShowGuild.Enabled = false;
            }
            else
            {
                lblGuildName.Text = String.Format("{0} ({1})", fm.guildName, fm.guildId);
                lblGuildPopulations.Visible = lblGuildRank.Visible = lblGuildReq.Visible = lblGuildCreationDate.Visible = linkGuildFounder.Visible = linkGuildLeader.Visible = true;
                // The group title carries the guild level that MainForm.GetLevel derives from
                // guildExp.
                groupGuild.Text = String.Format("бригада {0} уровень", MainForm.GetLevel(fm.guildExp));
                lblGuildCreationDate.Text = fm.guildCreation.ToShortDateString();
                lblGuildPopulations.Text = fm.guildPopulation.ToString();
                lblGuildRank.Text = String.Format("{0} ({1})", fm.guildRankName, fm.guildRankId);
                lblGuildReq.Text = fm.guildRecruitment ? "да" : "нет";
                linkGuildFounder.Text = fm.guildFounder.FullName;
                linkGuildLeader.Text = fm.guildLeader.FullName;
                // The Tags hold the founder and leader UserInfo objects, which the link handlers
                // read to open those users.
                linkGuildFounder.Tag = fm.guildFounder;
                linkGuildLeader.Tag = fm.guildLeader;
                btnShowGuild.Enabled = true;
            }

            // Joins the non-empty values among inOne, inOne1 and inOne2 with "+". For example,
            // "a", "" and "c" give "a" and then "a+c", while "", "b" and "" give "b".
            string inOne = fm.inOne + (fm.inOne != "" && fm.inOne1 != "" ? "+" : "") + fm.inOne1;
            inOne += (inOne != "" && fm.inOne2 != "" ? "+" : "") + fm.inOne2;

            // Each row is a caption and a value in the two header-less columns.
            lstInfo.Items.Clear();
            lstInfo.Items.Add(new ListViewItem(new string[] { "Кликуха", fm.name }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Авторитет", String.Format("{0} ур.{1}", fm.rating,fm.level) }));

            lstInfo.Items.Add(new ListViewItem(new string[] { "R Лютого", fm.Boss4Rating.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "R Паленого", fm.Boss9Rating.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Камера", fm.backgroundName }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Борода", fm.beard.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Крутизна шмота", fm.craft_coolness.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Очки достижений", fm.totalPoints.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Макс. урон", fm.maxDamage.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Макс. урон по рцд", fm.maxDamageR.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Макс. яд", fm.maxPoison.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Макс. руб.", fm.maxRub.ToString() }));
            lstInfo.Items.Add(new ListViewItem(new string[] { "Таланты", fm.talents.ToString()}));
            lstInfo.Items.Add(new ListViewItem(new string[] { "В одного", inOne }));

            //загружаем список боссов
            lstBosses.Items.Clear();
            // The group keys must match the group Names set in the designer: prisoners, guardians
            // and recidivists.
            LoadBossInfo(fm, MainForm.BossInfoList.GetPrisonerList(), "prisoners");
            LoadBossInfo(fm, MainForm.BossInfoList.GetGuardianList(), "guardians");
            LoadBossInfo(fm, MainForm.BossInfoList.GetRecidivistList(), "recidivists");

            //загружаем ачивки
            int ap = 0;
            lstAchievement.Items.Clear();
            foreach (var ua in fm.playerAchievements)
            {
                string u_a = ua.Key;
                int lvl = ua.Value;
                // Level 0 means not earned, so no row is added.
                if (lvl == 0) continue;
                MainForm.Achievement a = MainForm.AchievementList[u_a];
                string name_a = a.name;
                string lvl_a = "";
                // Points are summed over the levels in order, up to and including the one whose
                // level equals lvl. With level points 10, 20 and 30 and lvl at the second level,
                // the row shows 30. If no level matches, the level name stays empty and all points
                // are summed.
                int plvl_a = 0;
                foreach (var l in a.levels)
                {
                    plvl_a += l.points;
                    if (l.level == lvl)
                    {
                        lvl_a = l.name; break;
                    }
                }
                ap += plvl_a;
                ListViewItem i = new ListViewItem(new string[] { name_a, lvl_a, plvl_a.ToString() });
                lstAchievement.Items.Add(i);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // Form.MouseClick fires only for clicks on the form's own surface, not on its child
            // controls.
            MouseClick += new MouseEventHandler(UserInfoForm_MouseClick);

            base.OnLoad(e);

            // Index 0 is a blank 10x16 bitmap, followed by bronze, silver and gold at indices 1 to
            // 3, matching the indices LoadBossInfo picks.
            System.Windows.Forms.ImageList il = new ImageList();
            il.ImageSize = new Size(10, 16);
            il.Images.AddRange(new Image[] { new Bitmap(10, 16), Resources.Bronz, Resources.Silver, Resources.Gold });
            lstBosses.SmallImageList = il;

            // ui is null when the uid constructor found no user.
            if (ui != null)
                LoadData();
        }

        private void UserInfoForm_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip m = new ContextMenuStrip();
                ToolStripItem item;

                // Each item is enabled from the current local blacklist state, so only the
                // applicable action can be clicked.
                item = new ToolStripMenuItem("Добавить в локальный чс", null, click_addToLocalBL);
                (item as ToolStripMenuItem).Enabled = !MainForm.mainForm.IsLocalBL(ui.uid);
                m.Items.Add(item);

                item = new ToolStripMenuItem("Удалить из локального чс", null, click_removeFromLocalBL);
                (item as ToolStripMenuItem).Enabled = MainForm.mainForm.IsLocalBL(ui.uid);
                m.Items.Add(item);

                m.Show((Control)this, e.X, e.Y);
            }
        }

        private void click_addToLocalBL(object sender, EventArgs arg)
        {
            if (!(sender is ToolStripMenuItem)) return;
            if (!MainForm.mainForm.IsLocalBL(ui.uid))
            {
                // The uid is written to txtUID before btnShowInfo_Click, which looks the user up
                // by that text. The reload therefore shows this user even if the box was edited.
                MainForm.mainForm.localBL.Add(ui.uid);
                txtUID.Text = ui.uid;
                btnShowInfo_Click(this, EventArgs.Empty);
            }
        }

        private void click_removeFromLocalBL(object sender, EventArgs arg)
        {
            if (!(sender is ToolStripMenuItem)) return;
            if (MainForm.mainForm.IsLocalBL(ui.uid))
            {
                // Uses the same reload path as adding.
                MainForm.mainForm.localBL.Remove(ui.uid);
                txtUID.Text = ui.uid;
                btnShowInfo_Click(this, EventArgs.Empty);
            }
        }
        //Загружаем информацию по боссу
        private void LoadBossInfo(VKAPI.FriendModel fm, List<MainForm.BossInfo> list, string group)
        {
            // Bosses appear in the order of the given list, and only those with an entry in
            // fm.bosses.
            foreach (var b in list)
            {
                if (fm.bosses.ContainsKey(b.id))
                {
                    int wins = fm.bosses[b.id];

                    ListViewItem lvi = new ListViewItem(new string[] { b.name, "", wins.ToString() });
                    // Medal index by wins: under 10 is blank, 10 to 49 bronze, 50 to 99 silver,
                    // and 100 or more gold; 75 wins gives 2.
                    lvi.ImageIndex = wins < 10 ? 0 : wins < 50 ? 1 : wins < 100 ? 2 : 3;
                    lvi.Group = lstBosses.Groups[group];

                    lstBosses.Items.Add(lvi);
                }
            }
        }

        private void linkUserPage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string url = String.Format("http://vk.com/id{0}", ui.uid);
            // Process.Start with a URL opens it in the system's default handler.
            Process.Start(url);
        }

        private void btnPlus_Click(object sender, EventArgs e)
        {
            string resp = null;
            // errorCode stays -1 unless friendsAdd sets it; any code without a branch below, -1
            // included, logs nothing.
            int errorCode = -1;
            string errorText = "";
            VKAPI.friendsAdd(ui.uid, addText, ref resp, ref errorCode, ref errorText);
            // Lists are saved right after the request, before its result is checked.
            btmSaveListsChanges_Click(this, EventArgs.Empty);
            // resp "2" and "1" take the same path and differ only in the log text.
            if (resp == "2")
            { //заявка одобрена
                MainForm.mainForm.AddLog(String.Format("{0} - заявка одобрена", ui.FullName));
                btnPlus.Visible = false; btnMinus.Visible = false;
                // The user leaves both listGoodUsers and listBadUsers, and the friendship status
                // is reloaded before the row is rescanned.
                MainForm.listGoodUsers.Remove(ui); MainForm.listBadUsers.Remove(ui);
                VKAPI.areFriendsReload(ui.uid);
                if (lv != null)
                {
                    // The owning ListView is read before the rescan. If the rescan removes lv from
                    // its list, lv.ListView becomes null, yet the count still comes from lw.
                    ListView lw = lv.ListView;
                    // The rescan follows the main form's friends type: ScanUserGift for Gift and
                    // ScanUser otherwise.
                    if (MainForm.mainForm.cbFriendsType.SelectedIndex == (int)MainForm.FriendsType.Gift)
                        MainForm.mainForm.ScanUserGift(ui, lv, true);
                    else
                        MainForm.mainForm.ScanUser(ui, lv, true);
                    MainForm.mainForm.lblFriendsCount.Text = lw.Items.Count.ToString();
                }
                UpdateButtons();
            }
            else if (resp == "1")
            { //заявка отправлена
                MainForm.mainForm.AddLog(String.Format("{0} - заявка отправлена", ui.FullName));
                btnPlus.Visible = false; btnMinus.Visible = false;
                MainForm.listGoodUsers.Remove(ui); MainForm.listBadUsers.Remove(ui);
                VKAPI.areFriendsReload(ui.uid);
                if (lv != null)
                {
                    ListView lw = lv.ListView;
                    if (MainForm.mainForm.cbFriendsType.SelectedIndex == (int)MainForm.FriendsType.Gift)
                        MainForm.mainForm.ScanUserGift(ui, lv, true);
                    else
                        MainForm.mainForm.ScanUser(ui, lv, true);
                    MainForm.mainForm.lblFriendsCount.Text = lw.Items.Count.ToString();
                }
                UpdateButtons();
            }
            else
                if (errorCode == 14 || errorCode == 6)
                    MainForm.mainForm.AddLog(String.Format("Слишком много запросов", resp), Color.Tomato);
                else
                    if (errorCode == 1)
                    {
                        // Code 1 is split further by the exact errorText string.
                        if (errorText == "Unknown error occured")
                            MainForm.mainForm.AddLog(String.Format("Превышен лимиn на добавление", resp), Color.Tomato);
                        else if (errorText == "API_ERROR_FRIENDS_ADD_ENEMIES")
                            MainForm.mainForm.AddLog(String.Format("Вы в черном списке у {0}", ui.FullName), Color.Violet);
                        else
                            MainForm.mainForm.AddLog(String.Format("Ошибка при добавлении {0} - {1}", ui.FullName, errorText), Color.Tomato);
                    }
                    else if (errorCode == 113)
                            MainForm.mainForm.AddLog(String.Format("Неверный id {0} пользователя {1}", ui.uid, ui.FullName), Color.Tomato);
                        else if(errorCode == 175)
                                MainForm.mainForm.AddLog(String.Format("Вы в черном списке у {0}", ui.FullName), Color.Violet);
                            else if (errorCode == 176) MainForm.mainForm.AddLog(String.Format("Вы не можете добавить {0} из-за настроек приватности", ui.FullName), Color.Tomato);


        }


        private void btnMinus_Click(object sender, EventArgs e)
        {
            // The status is read before the delete so the log can name what was dropped.
            VKAPI.FriendStatus fs = VKAPI.areFriends(ui.uid);
            string resp = null;
            VKAPI.friendsDelete(ui.uid, ref resp);
            // "1" logs a removed friend. "2" logs a declined incoming or cancelled outgoing
            // request, and nothing for another status. Any other response changes nothing.
            if (resp == "1" || resp == "2")
            {
                if (resp == "2")
                {
                    if (fs == VKAPI.FriendStatus.InRequest) MainForm.mainForm.AddLog(String.Format("{0} - заявка отклонена", ui.FullName));
                    else
                        if (fs == VKAPI.FriendStatus.OutRequest) MainForm.mainForm.AddLog(String.Format("{0} - заявка отменена", ui.FullName));
                }
                else
                    MainForm.mainForm.AddLog(String.Format("{0} - удален из друзей", ui.FullName));

                btnPlus.Visible = false; btnMinus.Visible = false;
                MainForm.listGoodUsers.Remove(ui); MainForm.listBadUsers.Remove(ui);
                VKAPI.areFriendsReload(ui.uid);
                if (lv != null)
                {
                    ListView lw = lv.ListView;
                    if (MainForm.mainForm.cbFriendsType.SelectedIndex == (int)MainForm.FriendsType.Gift)
                        MainForm.mainForm.ScanUserGift(ui, lv, true);
                    else
                        MainForm.mainForm.ScanUser(ui, lv, true);
                    MainForm.mainForm.lblFriendsCount.Text = lw.Items.Count.ToString();
                }
                UpdateButtons();
            }
        }

        private void linkGuildLeader_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The wait cursor covers the whole reload, and finally restores the previous cursor
            // even if the reload throws.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // This local ui shadows the field; only btnShowInfo_Click replaces the field.
                VKAPI.UserInfo ui = linkGuildLeader.Tag as VKAPI.UserInfo;
                if (ui != null)
                {
                    txtUID.Text = ui.uid;
                    btnShowInfo_Click(this, EventArgs.Empty);
                }
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        private void linkGuildFounder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                VKAPI.UserInfo ui = linkGuildFounder.Tag as VKAPI.UserInfo;
                if (ui != null)
                {
                    txtUID.Text = ui.uid;
                    btnShowInfo_Click(this, EventArgs.Empty);
                }
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        private void btnShowInfo_Click(object sender, EventArgs e)
        {
            // An id that getUser cannot resolve leaves the current user and every display
            // untouched.
            VKAPI.UserInfo newui = VKAPI.getUser(txtUID.Text); if (newui == null) return;
            ui = newui;
            VKAPI.areFriendsReload(ui.uid);
            LoadData();
            // UpdateButtons after LoadData rewrites the blacklist badge with the global and local
            // marks only.
            UpdateButtons();
        }

        private void btnShowGuild_Click(object sender, EventArgs e)
        {
            bool tst = false;
            // The game data is fetched again rather than kept from LoadData. Opening the guild
            // list on the main form closes this window; without a guild nothing happens.
            VKAPI.FriendModel gi = VKAPI.GetFriendsModel(ui, ref tst);
            if (gi != null)
                if (!String.IsNullOrEmpty(gi.guildId))
                {
                    MainForm.mainForm.ShowGuildList(gi.guildId, gi.guildName);
                    this.Close();
                }
        }

    }
}
