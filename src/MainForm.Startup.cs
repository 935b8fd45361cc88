using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Drawing.Text;
using System.Threading;
using System.Linq;
using Timer = System.Windows.Forms.Timer;

namespace BossManager
{
    public partial class MainForm : Form
    {
        #region Chest Race

        protected bool LoadChestRaceData()
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                string response = Post(string.Format("http://{0}/prison/universal.php?chestRace.get", ip), string.Format("method=chestRace.get&key={0}&user={1}", auth_key, id));
                Thread.Sleep(200);
                if (!string.IsNullOrEmpty(response))
                {
                    XmlDocument xmlDoc = JSONHelper.ConvertJSONToXML(response);
                    string resultCode = XmlUtil.GetString(xmlDoc, "root/code");
                    string resultMsg = XmlUtil.GetString(xmlDoc, "root/msg");
                    if (resultCode != "0")
                    {
                        AddLog(string.Format("Получение данных о зарубе: {0}", resultMsg));
                        return false;
                    }

                    chestRace = new ChestRace();
                    chestRace.assignTS = XmlUtil.GetLong(xmlDoc, "root/race/assignTS");
                    chestRace.acceptTS = XmlUtil.GetLong(xmlDoc, "root/race/acceptTS");
                    chestRace.todayWinsCount = XmlUtil.GetInt(xmlDoc, "root/race/todayWinsCount");
                    chestRace.crExp = XmlUtil.GetInt(xmlDoc, "root/race/crExp");
                    chestRace.goldPieceCount = XmlUtil.GetInt(xmlDoc, "root/race/goldPieceCount");
                    chestRace.todayWinsTS = XmlUtil.GetLong(xmlDoc, "root/race/todayWinsTS");
                    chestRace.enemyWins = XmlUtil.GetInt(xmlDoc, "root/race/enemyWins");
                    chestRace.winsCount = XmlUtil.GetInt(xmlDoc, "root/race/winsCount");
                    chestRace.chestKeys.Clear();
                    XmlNodeList nodeList = xmlDoc.SelectNodes("root/race/keys/item");
                    foreach (XmlNode node in nodeList)
                    {
                        string keyId = XmlUtil.GetString(node, "keyId");
                        int count = XmlUtil.GetInt(node, "amount");
                        chestRace.chestKeys.Add(keyId, count);
                    }

                    nodeList = xmlDoc.SelectNodes("root/race/tasks/item");
                    chestRace.tasks = new ChestRace.Task[nodeList.Count];
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        ChestRace.Task task = new ChestRace.Task();
                        task.id = XmlUtil.GetInt(nodeList[i], "id");
                        task.target = XmlUtil.GetInt(nodeList[i], "target");
                        task.progress = XmlUtil.GetInt(nodeList[i], "progress");
                        chestRace.tasks[i] = task;
                    }

                    nodeList = xmlDoc.SelectNodes("root/race/opponents/item");
                    chestRace.opponents = new ChestRace.Opponent[nodeList.Count];
                    List<string> users = new List<string>();
                    for (int i = 0; i < nodeList.Count; i++)
                    {
                        ChestRace.Opponent opponent = new ChestRace.Opponent();
                        opponent.id = XmlUtil.GetInt(nodeList[i], "id");
                        opponent.uid = XmlUtil.GetString(nodeList[i], "uid");
                        opponent.name = XmlUtil.GetString(nodeList[i], "name");
                        opponent.winsCount = XmlUtil.GetInt(nodeList[i], "winsCount");
                        opponent.progress = XmlUtil.GetString(nodeList[i], "progress");
                        chestRace.opponents[i] = opponent;
                        users.Add(opponent.uid);
                    }

                    VKAPI.UserInfo[] vkuserinfo = VKAPI.getUsers(users);

                    lblChestRaceEndTime.Text = "";

                    listChestRaceTask.Items.Clear();
                    int value = 0;
                    int valueall = 0;

                    ListViewItem item = null;
                    for (int i = 0; i < chestRace.tasks.Length; i++)
                    {
                        string str = chestRaceInfo.taskInfo[chestRace.tasks[i].id].description;
                        str = str.Replace("%", chestRace.tasks[i].target.ToString());
                        string status = "готово";
                        if (chestRace.tasks[i].target > chestRace.tasks[i].progress)
                        {
                            status = (100 - (chestRace.tasks[i].target - chestRace.tasks[i].progress) * 100 / chestRace.tasks[i].target).ToString() + "%";
                        }
                        string proc = chestRace.tasks[i].progress.ToString();
                        int weight = chestRaceInfo.taskInfo[chestRace.tasks[i].id].weight;
                        if (chestRace.tasks[i].target > chestRace.tasks[i].progress)
                        {
                            value += weight * (100 - (chestRace.tasks[i].target - chestRace.tasks[i].progress) * 100 / chestRace.tasks[i].target);
                        }
                        else
                        {
                            value += 100 * weight;
                        }
                        valueall += 1 * weight;

                        item = new ListViewItem(new string[] { str, proc, status });
                        listChestRaceTask.Items.Add(item);

                        if (!string.IsNullOrEmpty(chestRaceInfo.taskInfo[chestRace.tasks[i].id].cityId))
                        {
                            int energy = chestRace.tasks[i].target - chestRace.tasks[i].progress;
                            DateTime dt = DateTime.Now.AddMinutes((energy - userInfo.Energy) * 5);
                            lblChestRaceEndTime.Text = string.Format("Уважение будет собрано {0}", dt.ToString("dd/MM/yy в HH:mm"));
                        }
                    }

                    value = value / valueall;
                    item = new ListViewItem(new string[] { "Всего", "", value.ToString() + "%" });
                    listChestRaceTask.Items.Add(item);

                    listChestRaceOpponents.Items.Clear();
                    for (int i = 0; i < chestRace.opponents.Length; i++)
                    {
                        string str = chestRace.opponents[i].name;

                        string fullName = vkuserinfo[i].FullName;

                        CultureInfo cu = (CultureInfo)CultureInfo.CurrentCulture.Clone();
                        cu.NumberFormat.NumberDecimalSeparator = ".";
                        string stat = "0%";
                        if (!string.IsNullOrEmpty(chestRace.opponents[i].progress))
                        {
                            int proc = (int)(double.Parse(chestRace.opponents[i].progress, cu) * 100);
                            stat = proc.ToString() + "%";
                        }

                        item = new ListViewItem(new string[] { str, fullName, stat, chestRace.opponents[i].winsCount.ToString() });
                        item.Tag = chestRace.opponents[i];
                        listChestRaceOpponents.Items.Add(item);
                    }

                    lblTodayWinsCount.Text = string.Format("Сегодня: {0}", chestRace.todayWinsCount);
                    lblWinsCount.Text = string.Format("Побед:{0}  Перстней:{1}  Слитков:{2}", chestRace.winsCount, chestRace.chestKeys["1"], chestRace.goldPieceCount);
                    lblCRLevel.Text = string.Format("Уровень: {0}, осталось {1} опыта", chestRace.crLevel, chestRace.crRemain);
                    lblChestAssignTime.Text = "Время генерации: " + UnixTime(chestRace.assignTS).ToString();

                    if (chestRace.acceptTS > 0)
                        lblChestAcceptTime.Text = "Начало: " + UnixTime(chestRace.acceptTS).ToString();
                    else
                        lblChestAcceptTime.Text = "заруб не начат";

                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
            finally
            {
                Cursor.Current = cur;
                DoEvents();
            }
        }

        #endregion

        #region Losefilm

        protected bool LoadCities()
        {
            Cursor cur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string response = Post(string.Format("http://{0}/prison/universal.php?getCities", ip), string.Format("method=getCities&key={0}&user={1}", auth_key, id));
                Thread.Sleep(100);

                if (!string.IsNullOrEmpty(response))
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(response);

                    XmlNodeList nodes = xmlDoc.SelectNodes("data/cities/city");
                    List<City> list = new List<City>();
                    foreach (XmlNode node in nodes)
                        list.Add(new City(node));
                    list.Sort();
                    foreach (City city in list)
                    {
                        if (city.availability)
                            cbCities.Items.Add(city);
                        if (city.type == "prison")
                        {
                            ListViewItem item = new ListViewItem(city.name);
                            item.Tag = city;
                            lstChestRaceRejectCities.Items.Add(item);
                        }
                    }
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                Cursor.Current = cur;
            }
        }

        #endregion

        protected bool CheckVersion()
        {
            Stream stream = this.GetType().Assembly.GetManifestResourceStream("BossManager.version");
            StreamReader streamReader = new StreamReader(stream);
            string localVersion = streamReader.ReadLine();

            string[] szl = localVersion.Split(new char[] { ';' });
            localVersion = szl[0];

#if DEBUG
            this.Text += "DEBUG";
#endif

            this.Text = this.Text + " " + localVersion;

            if (Program.bNoCheckUpdate) return true;

            string remoteVersion = Post("http://updates.example/pbm/version", "");
            if (string.IsNullOrEmpty(remoteVersion)) return false;

            try
            {
                string[] szr = remoteVersion.Split(new char[] { ';' });
                remoteVersion = szr[0];

                Version v1 = new Version(localVersion);
                Version v2 = new Version(remoteVersion);
                if (v1 < v2)
                {
                    DialogResult res = MessageBox.Show(string.Format("Вышла новая версия {0}. Хотите скачать?", remoteVersion), "BossManager " + localVersion, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (res == DialogResult.Yes)
                    {
                        SaveFileDialog fileDialog = new SaveFileDialog();
                        fileDialog.Filter = "7z files (*.7z)|*.7z";
                        fileDialog.FilterIndex = 2;
                        fileDialog.RestoreDirectory = true;
                        fileDialog.FileName = "BossManager.7z";

                        if (fileDialog.ShowDialog() == DialogResult.OK)
                        {
                            WebClient myWebClient = new WebClient();
                            myWebClient.DownloadFile("http://updates.example/pbm/BossManager.7z", fileDialog.FileName);

                            MessageBox.Show("Программа будет закрыта. Запустите новую версию.", "BossManager " + localVersion, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            return false;
                        }
                    }
                }
            }
            catch
            { }

            return true;
        }

        private void LoadLocalBL()
        {
            if (File.Exists("localBL.xml"))
            {
                XmlDocument xmlDoc = new XmlDocument();

                try
                {
                    xmlDoc.Load("localBL.xml");
                }
                catch
                {
                    return;
                }

                localBL.Clear();
                XmlNodeList node = xmlDoc.SelectNodes("data/uid");
                if (node == null) return;
                foreach (XmlNode n in node)
                {
                    string uid = n.InnerText;
                    localBL.Add(uid);
                }
            }
        }

        private void SaveLocalBL()
        {
            if (localBL.Count == 0) return;
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));
            XmlElement node = xmlDoc.CreateElement("data");
            xmlDoc.AppendChild(node);
            foreach (string uid in localBL)
            {
                XmlElement elem = xmlDoc.CreateElement("uid");
                elem.InnerText = uid;
                node.AppendChild(elem);
            }
            xmlDoc.Save("localBL.xml");
        }

        public bool IsLocalBL(string uid)
        {
            return localBL.Contains(uid);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!CheckVersion())
            {
                this.Close();
                return;
            }

            mainForm = this;

            Logon log = new Logon();
            if (log.ShowDialog() == DialogResult.Cancel)
            {
                this.Close();
                return;
            }

            VKAPI.useVKAPI = log.UseVKAPI;

            auth_key = log.AuthKey;
            id = log.ID;
            ip = log.IP;

            if (id == "123456789")
            {
                this.Close();
                return;
            }

            DialogResult dr;
            while (true)
            {
                dr = DialogResult.OK;

                if (!LoadCities())
                {
                    dr = MessageBox.Show("Ошибка соеденения с тюрягой", "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                    if (dr == DialogResult.Retry)
                        continue;

                    this.Close();
                    return;
                }

                if (Load(log.xml))
                    break;

                dr = MessageBox.Show("Ошибка соеденения с тюрягой", "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                if (dr != DialogResult.Retry)
                {
                    this.Close();
                    return;
                }
            }
            
            AddLog("Начало работы", Color.Yellow, Color.DarkGray);
            this.Text = this.Text + " : " + userInfo.VKName;

            RefreshDefenseSpell();
            // Заполнение списка предметов для перенося в склеп ЗвЗ
            chkListItems.Items.Clear();
            foreach (KeyValuePair<string, TombPVPItem> p in tombPVPItemList)
                chkListItems.Items.Add(p.Value);

            btLoad_Click(this, EventArgs.Empty);

            LoadGuildCheck();
            LoadFlushInfo();
            Load(log.xml);

            if (chkShowDamage.Checked) DamageController.LoadDamageInfo();

            collectTimer = new Timer();
            if (dtResPeriod.Value.Hour == 0 && dtResPeriod.Value.Minute == 0)
            {
                dtResPeriod.Value = DateTime.Now.Date.AddMinutes(30);
            }
            collectTimer.Interval = 3600000 * dtResPeriod.Value.Hour + 60000 * dtResPeriod.Value.Minute + 1000 * dtResPeriod.Value.Second;
            collectTimer.Tick += new EventHandler(collectTimer_Tick);
            collectTimer.Start();

            chestRaceTimer = new Timer();
            if (nCheckedRacePeriod.Value == 0) nCheckedRacePeriod.Value = 30;
            chestRaceTimer.Interval = 60000 * (int) nCheckedRacePeriod.Value;
            chestRaceTimer.Tick += new EventHandler(chestRaceTimer_Tick);
            chestRaceTimer.Start();

            if (dtAction.Value.Hour == 0 && dtAction.Value.Minute == 0)
            {
                dtAction.Value = DateTime.Now.Date.AddHours(5);
            }
            actionTimer = new Timer();
            actionTimer.Interval = 3600000 * dtAction.Value.Hour + 60000 * dtAction.Value.Minute + 1000 * dtAction.Value.Second;
            actionTimer.Tick += new EventHandler(actionTimer_Tick);
            actionTimer.Start();

            if (dtResTime.Value.Hour == 0 && dtResTime.Value.Minute == 0)
            {
                dtResTime.Value = DateTime.Now.Date.AddHours(1).AddMinutes(30);
            }
            daylyTimer = InitTimer(24, dtResTime.Value.Hour, dtResTime.Value.Minute, 0);
            daylyTimer.Tick += new EventHandler(daylyTimer_Tick);
            daylyTimer.Start();

            resetLimitTimer = InitTimer(24, dtResetLimitTime.Value.Hour, dtResetLimitTime.Value.Minute, 0);
            resetLimitTimer.Tick += new EventHandler(resetLimitTimer_Tick); 
            resetLimitTimer.Start();

            clearDamageTimer = InitTimer(24, 0, 0, 10);
            clearDamageTimer.Tick += new EventHandler(clearDamageTimer_Tick);
            clearDamageTimer.Start();

            if (dtLoadAttackListTime.Value.Hour == 0 && dtLoadAttackListTime.Value.Minute == 0)
            {
                dtLoadAttackListTime.Value = DateTime.Now.Date.AddHours(1);
            }
            attackTimer = InitTimer(24, dtLoadAttackListTime.Value.Hour, dtLoadAttackListTime.Value.Minute, 0);
            attackTimer.Tick += new EventHandler(attackTimer_Tick);
            attackTimer.Start();

            DateTime dt = GetNextGuildEventTime(2);
            guildMissionEndTimer = InitTimer(dt);
            guildMissionEndTimer.Tick += new EventHandler(guildMissionEndTimer_Tick);
            guildMissionEndTimer.Start();

            dt = GetNextGuildEventTime(1);
            guildMissionTimer = InitTimer(dt);
            guildMissionTimer.Tick += new EventHandler(guildMissionTimer_Tick);
            guildMissionTimer.Start();

            dt = GetNextGuildEventTime(0);
            guildPrepareMissionTimer = InitTimer(dt);
            guildPrepareMissionTimer.Tick += new EventHandler(guildPrepareMissionTimer_Tick);
            guildPrepareMissionTimer.Start();

            solveComboTimer = new Timer();
            solveComboTimer.Tick += new EventHandler(solveComboTimer_Tick);

            LoadMissions();

            dtResTime.ValueChanged += new EventHandler(dtResTime_ValueChanged);
            dtResPeriod.ValueChanged += new EventHandler(dtResPeriod_ValueChanged);
            dtAction.ValueChanged += new EventHandler(dtAction_ValueChanged);
            dtLoadAttackListTime.ValueChanged += new EventHandler(dtLoadAttackListTime_ValueChanged);

            Stream stream = this.GetType().Assembly.GetManifestResourceStream("BossManager.Properties.BossManager.rtf");
            richAsIs.LoadFile(stream, RichTextBoxStreamType.RichText);
            richAsIs.LinkClicked += new LinkClickedEventHandler(richAsIs_LinkClicked);

            stream = this.GetType().Assembly.GetManifestResourceStream("BossManager.BM.ico");
            Icon icon = new Icon(stream);
            this.Icon = icon;
            notifyIconBM.Icon = icon;

            trClock = new Thread(ClockThreadStart);
            trClock.Start(this.Handle);

            lblFullDamage.Text = fullDamage.ToString("#,#");

            if (Program.bStartInTray)
            {
                PostMessage(this.Handle, uGoToTrayMessage, IntPtr.Zero, IntPtr.Zero);
            }

            toolTip = new ToolTip(this.components);

            listView1.MouseMove += new MouseEventHandler(listView1_MouseMove);
            lstDungeonNodes.MouseMove += new MouseEventHandler(lstDungeonNodes_MouseMove);
            lstDungeon.MouseMove += new MouseEventHandler(lstDungeon_MouseMove);
            try
            {
                List<DateTime> lst = DamageController.getFriendsLists();
                if (lst != null)
                {
                    foreach (DateTime dto in lst)
                        cbActualUsersList.Items.Add(dto);
                    if (cbActualUsersList.Items.Count > 0)
                        cbActualUsersList.SelectedIndex = 0;
                }
                dtFirstDate.Value = DamageController.getFirstDate();
            }
            catch
            {
                ThreadAddLog(mainForm.Handle, string.Format("Проверьте наличие файла Interop.ADOX.dll из архива в рабочем каталоге !!!"), Color.DarkRed);
            }
            cbGuildProfile.SelectedIndex = 0;
            string g_toolTip = "уровень\tопыт";
            foreach (KeyValuePair<int, int> key in guildInfo.levels)
            {
                g_toolTip += string.Format("\n{0}\t{1:#,#}", key.Key, key.Value);
            }
            SetToolTip(lblDangeon, g_toolTip);

            LoadFriendsAll();

            //Склеп PVP
            cbTombMaps.SelectedIndex = 0;
            if (CurrentSchedule != null && CurrentSchedule.CurrentMap != null)
                foreach (TombPVPMap map in cbTombMaps.Items)
                    if (map.id == CurrentSchedule.CurrentMap.map)
                    {
                        cbTombMaps.SelectedItem = map;
                        break;
                    }
            cbTombMaps.SelectedIndexChanged += new EventHandler(cbTombMaps_SelectedIndexChanged);
            cbTombMaps_SelectedIndexChanged(this, EventArgs.Empty);
            this.tabEvents.SelectedIndexChanged += new EventHandler(tabEvents_SelectedIndexChanged);
            tabEvents_SelectedIndexChanged(this, EventArgs.Empty);
        }
        #region Collection PVP

        private bool UpdateCollectionPVP()
        {
            if (!IsCollectionPVP) collectionPVPEvent = null;
            else if (collectionPVPEvent == null) collectionPVPEvent = new CollectionPVPEvent();
            if (collectionPVPEvent == null) return false;

            string response = Post(string.Format("http://{0}/prison/universal.php?events.getUpdate", ip), string.Format("method=events.getUpdate&key={0}&user={1}", auth_key, id));
            Thread.Sleep(100);
            if (string.IsNullOrEmpty(response)) return false;
            if (response == @"<result>0</result>") return false;

            XmlDocument xmlDoc = JSONHelper.ConvertJSONToXML(response);

            XmlNodeList nodelist = xmlDoc.SelectNodes("root/info/events/item");
            foreach (XmlNode node in nodelist)
            {
                string eventId = XmlUtil.GetString(node, "launchId");

                if (eventId == CurrentSchedule.id && collectionPVPEvent != null)
                {
                    collectionPVPEvent.Load(node);

                        dsEvent.LoadDungeon(CurrentSchedule.CurrentDungeon.dungeon);
                        dsEvent.Invalidate();
                        lblCampEnergy.Text = "-";
                        if (collectionPVPEvent.dtPveEnergy != MainForm.UnixTime(0))
                        {
                            TimeSpan ts = DateTime.Now - collectionPVPEvent.dtPveEnergy;
                            if (EventList.ContainsKey(CurrentSchedule.eventId))
                            {
                                int secsRestore = EventList[CurrentSchedule.eventId].restorePVEEnergyLength / EventList[CurrentSchedule.eventId].restorePVEEnergyAmount;
                                int pveEnergy = collectionPVPEvent.pveEnergy + (int)ts.TotalSeconds / secsRestore;
                                lblCampEnergy.Text = pveEnergy.ToString();
                            }
                        }

                        lblCollectionPVPDungeonCount.Text = userInfo.collectionPVPPoints[CurrentSchedule.CurrentDungeon.dungeon].ToString();
                        XmlNodeList nl = xmlDoc.SelectNodes("root/info/collectionPVP/totalDungeonCounts/item");
                        foreach (XmlNode n in nl)
                        {
                            if (XmlUtil.GetString(n, "dungeon") == collectionPVPEvent.dngId)
                            {
                                lblCollectionPVPDungeonCount.Text = XmlUtil.GetString(n, "count", "");
                                break;
                            }
                        }

                        lblCoffee.Text = collectionPVPEvent.coffee.ToString();

                        lblCollectionPVPPoints1.Text = string.Format("{0:#,#}", collectionPVPEvent.top1);
                        lblCollectionPVPPoints100.Text = string.Format("{0:#,#}", collectionPVPEvent.top100);
                        lblCollectionPVPPoints.Text = string.Format("{0:#,#}", collectionPVPEvent.topmy);
                        lblCollectionPVPMyPlace.Text = collectionPVPEvent.placemy.ToString();
                        DoEvents();
                        Application.DoEvents();

                        return true;
                }
            }
            return false;
        }
        private void btnExecCollectN_Click(object sender, EventArgs e)
        {
            bPackedCollect = true;

            if (!IsCollectionPVP) return;
            if (CurrentSchedule.CurrentDungeon == null) return;

            try
            {
                ThreadAddLog(this.Handle, "Начали чифирить лагеря", Color.DarkBlue);
                btnExecCollectionPVP_Click(this, EventArgs.Empty);

                if (nCollect.Value == 0) return;

                prCollectionPVP.Maximum = (long)nCollect.Value;
                prCollectionPVP.Minimum = 0;
                for (int i = 0; i < nCollect.Value; i++)
                {
                    prCollectionPVP.Value = i + 1;
                    if (!RestorePVPCollectEnergy())
                    {
                        ThreadAddLog(this.Handle, "Неудалось восстановить дыхалку", Color.DarkRed);
                        break;
                    }
                    btnExecCollectionPVP_Click(this, EventArgs.Empty);
                }
                prCollectionPVP.Value = 0;
            }
            finally
            {
                bPackedCollect = false;
                ThreadAddLog(this.Handle, "Завершили чифирить лагеря", Color.DarkBlue);
            }
        }

        private void btnExecCollectionPVP_Click(object sender, EventArgs e)
        {
            if (!IsCollectionPVP) return;

            this.UpdateCollectionPVP();
                
            if (collectionPVPEvent == null) return;
            if (collectionPVPEvent.nodes != null)
            {
                TimeSpan ts = DateTime.Now - collectionPVPEvent.dtPveEnergy;
                int secsRestore = EventList[CurrentSchedule.eventId].restorePVEEnergyLength / EventList[CurrentSchedule.eventId].restorePVEEnergyAmount;
                int pveEnergy = collectionPVPEvent.pveEnergy + (int)ts.TotalSeconds / secsRestore;

                if (pveEnergy <= 0)
                {
                    if (collectionPVPEvent.coffee > 0 && chkCollectionPVPUseCoffee.Checked)
                    {
                        RestorePVPCollectEnergy();
                    }
                    else return;
                }
            }
            ThreadAddLog(this.Handle, "Начали проходить лагерь", Color.Blue);
            while (true)
            {
                if (collectionPVPEvent.nodes != null)
                {
                    TimeSpan ts = DateTime.Now - collectionPVPEvent.dtPveEnergy;
                    int secsRestore = EventList[CurrentSchedule.eventId].restorePVEEnergyLength / EventList[CurrentSchedule.eventId].restorePVEEnergyAmount;
                    int pveEnergy = collectionPVPEvent.pveEnergy + (int)ts.TotalSeconds / secsRestore;
                    if (pveEnergy <= 0)
                    {
                        if (collectionPVPEvent.coffee > 0 && chkCollectionPVPUseCoffee.Checked)
                        {
                            RestorePVPCollectEnergy();
                        }
                        else break;
                    }
                }

                if (!AutoCollectionPVP()) break;

                DoEvents();
                Application.DoEvents();
                Thread.Sleep(100);
            }
            ThreadAddLog(this.Handle, "Закончили прохождение лагеря", Color.Blue);
        }

        #endregion
    }
}
