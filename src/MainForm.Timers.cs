/*
 * Schedules and runs the form's recurring game jobs and sends the signed POST requests they use.
 * The InitTimer overloads set a WinForms timer's interval to the gap until a wall-clock time,
 * rolling it to the next day if that time has passed. Most daily Tick handlers stop their timer,
 * pause, re-arm it for the next occurrence, then act by calling the form's button handlers. Post
 * overloads share one lock and a per-request delay, add a retry, and return an empty string on
 * failure. Boss attack counts, boss list colouring and poll data are kept in dictionaries held by
 * the form and reused across these calls.
 */
using System;
using System.IO;

using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Security.Cryptography;

using BossManager.Properties;
using System.Drawing;
using System.Linq;
using Timer = System.Windows.Forms.Timer;

namespace BossManager
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets only the interval and never starts the timer. A target at or before now is moved
        /// one day ahead: at 23:00 a target of 01:30 today becomes 01:30 tomorrow, an interval of
        /// 9,000,000 ms.
        /// </summary>
        public void InitTimer(ref Timer timer, DateTime timeToAlarm)
        {
            DateTime currentTime = DateTime.Now;
            if (timeToAlarm <= currentTime)
                timeToAlarm = timeToAlarm.AddDays(1);

            timer.Interval = (int)(timeToAlarm - currentTime).TotalMilliseconds;
        }

        /// <summary>
        /// Returns a new, stopped timer whose interval runs until timeToAlarm, as computed by the
        /// ref overload.
        /// </summary>
        public Timer InitTimer(DateTime timeToAlarm)
        {
            var timer = new Timer();
            this.InitTimer(ref timer, timeToAlarm);
            return timer;
        }

        /// <summary>
        /// The interval that is kept is the time until today's startHour:startMin:startSec, or
        /// tomorrow's if that moment has already passed. At 10:00 with a 09:30 start, the next run
        /// is 09:30 tomorrow, 84,600,000 ms away.
        /// </summary>
        public void InitTimer(ref Timer timer, int hours, int startHour, int startMin, int startSec)
        {
            DateTime currentTime = DateTime.Now;
            DateTime startTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, startHour, startMin, startSec);

            timer.Interval = 60 * 60 * 1000 * hours;
            // Only the time of day from startTime is taken and added to today's date, so the
            // comparison below picks between today and tomorrow.
            DateTime nextTime = currentTime.Date.Add(startTime.TimeOfDay);
            if (nextTime <= currentTime)
                nextTime = nextTime.AddDays(1);

            timer.Interval = (int)(nextTime - currentTime).TotalMilliseconds;
        }

        /// <summary>
        /// Builds a stopped timer for the daily start time through the ref overload; the caller
        /// must still call Start.
        /// </summary>
        public Timer InitTimer(int hours, int startHour, int startMin, int startSec)
        {
            Timer timer = new Timer();
            this.InitTimer(ref timer, hours, startHour, startMin, startSec);
            return timer;
        }

        /// <summary>
        /// Opens the clicked link text through the shell, with a wait cursor shown while the
        /// process is launched.
        /// </summary>
        private void richAsIs_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string path = e.LinkText;
                System.Diagnostics.Process.Start(path);
            }
            finally
            {
                // Restored in finally so the cursor is reset even when Process.Start throws.
                Cursor.Current = saveCursor;
            }
        }

        /// <summary>
        /// One-shot run: the timer is stopped and the schedule checkbox cleared, so a solve happens
        /// only once per scheduling. The list is emptied before the solve handler fills it again,
        /// and the date picker is enabled again afterwards.
        /// </summary>
        void solveComboTimer_Tick(object sender, EventArgs e)
        {
            solveComboTimer.Stop();
            chkSolveInTime.Checked = false;

            this.AddLog("начали разгадку комбо по расписанию");
            lstComboList.Items.Clear();
            btComboSolve_Click(this, EventArgs.Empty);
            dtStartSolve.Enabled = true;
        }

        /// <summary>
        /// Spends all current energy on city missions, one action per loop pass, unless a chest
        /// race is running.
        /// </summary>
        private void actionTimerAction(bool bRefreshAfter)
        {
            if (chestRace != null)
            {
                // A chest race that has been accepted (non-zero acceptTS), is neither finished nor
                // failed, and is enabled blocks the whole action, including the refresh.
                if (!chestRace.IsReady && !chestRace.IsFail && chkDoChestRace.Checked && chestRace.acceptTS != 0)
                {
                    return;
                }
            }

            // The refresh runs first so that userInfo.Energy below holds the server's current
            // value.
            btRefresh_Click(this, EventArgs.Empty);

            int allEnergy = Convert.ToInt32(userInfo.Energy);

            if (chkDoMissions.Checked)
            {
                // Missions run when chest racing is off, or when missions are set to run alongside
                // it.
                if (!chkDoChestRace.Checked || chkDoMissionAsNormal.Checked)
                {
                    AddLog("прохождение зоны", Color.Blue);

                    // The loop ends only when DoCityAction returns exactly zero. Reloading the
                    // missions after each step updates the list that the next DoCityAction call
                    // picks from.
                    while (allEnergy != 0)
                    {
                        allEnergy = DoCityAction(allEnergy);
                        LoadMissions();

                        DoEvents();
                    }

                    if (bRefreshAfter)
                    {
                        btRefresh_Click(this, EventArgs.Empty);
                    }

                    AddLog("прохождение зоны - кончилась энергия", Color.Blue);
                }
            }
        }

        /// <summary>
        /// The city info cache is cleared and missions are reloaded before acting, so the first
        /// mission pick reads fresh progress. A refresh is asked for after the energy is spent.
        /// </summary>
        private void actionTimer_Tick(object sender, EventArgs e)
        {
            cityInfoMap.Clear();
            LoadMissions();

            actionTimerAction(true);
        }

        /// <summary>
        /// Fills the mission list for the selected city and writes the energy summary into the
        /// labels. It returns early, leaving the list empty, when no city is selected.
        /// </summary>
        protected void LoadMissions()
        {
            lstMissions.Items.Clear();

            if (this.cbCities.SelectedItem == null) return;

            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                var city = this.cbCities.SelectedItem as City;
                City pm = null;
                // Night missions are loaded only for a city of type "prison" with the night option
                // checked; the same condition picks the dark stats further down.
                CityInfo.Mission[] info = LoadMissions(city.id, city.type == "prison" && chkNights.Checked, ref pm);

                int mastery = 0;
                long cityPoints = 0;
                // Mastery and points stay zero when the city has no cached info.
                if (cityInfoMap.ContainsKey(city.id))
                {
                    CityInfo clubInfo = cityInfoMap[city.id];

                    mastery = clubInfo.mastery;
                    cityPoints = clubInfo.sympathyCitizens;

                    if (city.type == "prison" && chkNights.Checked)
                    {
                        mastery = clubInfo.darkMastery;
                        cityPoints = clubInfo.darkSympathyCitizens;
                    }
                }

                int maxEnergy = 0;
                int denergy = 0;

                // Exactly seven entries are read from info. A shorter array, or any other
                // exception, is swallowed by the empty catch below, which leaves the list partly
                // filled and the labels unchanged.
                for (int i = 0; i < 7; ++i)
                {
                    CityInfo.Mission mi = info[i];

                    ListViewItem li = new ListViewItem(new string[] { i.ToString(), mi.missionText,
                        string.Format("{0} / {1}", mi.completeTick, mi.allTick), mi.necessaryEnergy.ToString() });

                    li.Tag = mi;
                    // Colours by progress: fully done is dark blue, started is grey on olive,
                    // untouched is red.
                    if (mi.allTick == mi.completeTick)
                    {
                        li.ForeColor = Color.DarkBlue;
                    }
                    else if (mi.completeTick > 0)
                    {
                        li.ForeColor = Color.LightGray;
                        li.BackColor = Color.DarkOliveGreen;
                    }
                    else
                    {
                        li.ForeColor = Color.Red;
                    }

                    lstMissions.Items.Add(li);


                    // maxEnergy adds up the energy still needed and denergy the total for all
                    // ticks. necessaryEnergy 3 with allTick 5 and completeTick 2 adds 9 to
                    // maxEnergy and 15 to denergy.
                    maxEnergy += mi.necessaryEnergy * (mi.allTick - mi.completeTick);
                    denergy += mi.necessaryEnergy * mi.allTick;
                }

                DateTime currentTime = DateTime.Now;
                // Counts five minutes per missing energy point: with maxEnergy 100 and Energy 40
                // the label shows the time 300 minutes from now. When energy already covers the
                // need, the product is zero or negative and the shown time is now or earlier.
                DateTime timeToReach = currentTime.AddMinutes((maxEnergy - userInfo.Energy) * 5);
                lblCityName.Text = string.Format("{0} - {1}; {2} / {3} ; {4}", city.name, mastery, maxEnergy, denergy, timeToReach.ToString("dd/MM/yy HH:mm"));
                lblCityPoints.Text = string.Format("{0:#,#}", cityPoints);
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = saveCursor;
            }
        }


        /// <summary>
        /// Picks the mission to play and passes it, with the energy, to the four-argument overload,
        /// returning that overload's result.
        /// </summary>
        protected int DoCityAction(int energy)
        {
            City city = this.cbCities.SelectedItem as City;
            CityInfo.Mission mission = null;
            if (chkOnlyMission.Checked)
            {
                // In single-mission mode the index comes from nMission and must be within the
                // list's range, or the indexer throws.
                mission = lstMissions.Items[(int)nMission.Value].Tag as CityInfo.Mission;
            }
            else
            {
                // Otherwise the first mission with ticks left is chosen. If every mission is
                // complete, the last one remains selected, and with an empty list mission stays
                // null.
                for (int i = 0; i < lstMissions.Items.Count; ++i)
                {
                    mission = lstMissions.Items[i].Tag as CityInfo.Mission;
                    if (mission.allTick != mission.completeTick)
                    {
                        break;
                    }
                }
            }

            bool slotResult = false;
            return DoCityAction(city, mission, energy, ref slotResult);
        }

        /// <summary>
        /// Reads the reply to a city action: it logs any collection element or spell that dropped,
        /// then handles an offered muddy.
        /// </summary>
        private void CheckCityActionResults(XmlDocument doc)
        {
            //try finding collection element
            XmlNode collectionElementNode = doc.SelectSingleNode("data/new_collection_element");
            if (collectionElementNode != null)
            {
                string cid = XmlUtil.GetString(collectionElementNode, "cid");
                string id = XmlUtil.GetString(collectionElementNode, "id");

                // A collection element is logged only when its cid is in CollectionItemsList;
                // unknown ids are ignored silently.
                if (CollectionItemsList.ContainsKey(cid))
                {
                    this.AddLog($"Выпал {id}-й элемент коллекции {CollectionItemsList[cid].name}");
                    DoEvents();
                }
            }

            string newSpellName = XmlUtil.GetString(doc, "data/new_spell/name", "");
            if (!String.IsNullOrEmpty(newSpellName))
            {
                this.AddLog(string.Format("Выпало: {0}", newSpellName));
            }

            // A simple muddy is checked before a rare one; only one id is handled per reply.
            string muddyId = XmlUtil.GetString(doc, "data/muddies/simple/id", "");
            if (String.IsNullOrEmpty(muddyId))
            {
                muddyId = XmlUtil.GetString(doc, "data/muddies/rare/id", "");
            }
            if (!String.IsNullOrEmpty(muddyId))
            {
                // The first radio button means "fight", the second "refuse", and anything else
                // skips the muddy without a request.
                string muddyResult = radioDoMuddy1.Checked ? "fight" : radioDoMuddy2.Checked ? "refuse" : "skip";
                string resultStr = "пропустили";
                if (muddyResult != "skip")
                {
                    string murl = string.Format("http://{0}/prison/universal.php?doMuddy", ip);
                    string mpostData = string.Format("method=doMuddy&action={2}&muddyId={3}&key={0}&user={1}", auth_key, id, muddyResult, muddyId);
                    // Post returns an empty string on failure, and LoadXml then throws an
                    // XmlException to the caller.
                    string mresult = Post(murl, mpostData);

                    Thread.Sleep(100);

                    XmlDocument mdoc = new XmlDocument();
                    mdoc.LoadXml(mresult);

                    resultStr = XmlUtil.GetString(mdoc, "data/result", "undefined");
                }
                // Indexing MuddiesList assumes the muddy id is known; an unknown id throws
                // KeyNotFoundException.
                this.AddLog(string.Format("Замут: {0}: {1}", MuddiesList[muddyId].name, resultStr));
            }
        }

        /// <summary>
        /// Collects first, then starts each enabled PVP job. A job starts only while its bPacked
        /// flag is false.
        /// </summary>
        private void collectTimer_Tick(object sender, EventArgs e)
        {
            btnCollect_Click(this, EventArgs.Empty);

            if (chkAutoTombPVP.Checked && !bPackedTomb)
            {
                btnExecTomb_Click(this, EventArgs.Empty);
            }
            if (chkAutoCollectionPVP.Checked && !bPackedCollect)
            {
                btnExecCollectionPVP_Click(this, EventArgs.Empty);
            }
            if (chkAutoPD.Checked && !bPackedPD)
            {
                btnExecPD_Click(this, EventArgs.Empty);
            }
        }

        private void chestRaceTimer_Tick(object sender, EventArgs e)
        {
            if (chkDoChestRace.Checked)
            {
                btnDoChestRace_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Daily attack-list job. It is re-armed before acting, so the next day's run is already
        /// scheduled when the loading handlers run.
        /// </summary>
        private void attackTimer_Tick(object sender, EventArgs e)
        {
            attackTimer.Stop();

            // InitTimer moves to the next day only when the target is at or before now. This pause
            // keeps a tick that arrives slightly early from re-arming for the same minute.
            Thread.Sleep(2000);

            InitTimer(ref this.attackTimer, 24, this.dtLoadAttackListTime.Value.Hour, this.dtLoadAttackListTime.Value.Minute, 0);
            attackTimer.Start();

            if (chkAutoLoadAttackList.Checked)
            {
                btnLoadAttackList_Click(this, EventArgs.Empty);
                btSave_Click(this, EventArgs.Empty);
                // With the reset option on, the auto-load runs once and then turns itself off.
                if (chkResetAutoLoadAttackList.Checked)
                {
                    chkAutoLoadAttackList.Checked = false;
                }

                // The run starts only if the load produced entries and the start button is
                // enabled.
                if (listBox1.Items.Count > 0 && btStartF.Enabled)
                {
                    btStartF_Click(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The argument 2 selects which guild event time GetNextGuildEventTime returns; the timer
        /// is re-armed for it before damage is synced.
        /// </summary>
        private void guildMissionEndTimer_Tick(object sender, EventArgs e)
        {
            guildMissionEndTimer.Stop();

            Thread.Sleep(4000);

            DateTime ntime = GetNextGuildEventTime(2);
            InitTimer(ref this.guildMissionEndTimer, ntime);
            guildMissionEndTimer.Start();
            if (chkAutoSyncDamage.Checked)
            {
                btnRefreshGuildList_Click(this, EventArgs.Empty);
                // The guild list is refreshed before the damage sync, which runs afterwards.
                btnSyncGuildDamage_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Re-arms for guild event time 1, then runs the guild mission only if the current
        /// GuildMission settings ask for it.
        /// </summary>
        private void guildMissionTimer_Tick(object sender, EventArgs e)
        {
            guildMissionTimer.Stop();

            Thread.Sleep(4000);
            DateTime ntime = GetNextGuildEventTime(1);
            InitTimer(ref this.guildMissionTimer, ntime);
            guildMissionTimer.Start();
            {
                MainForm.GuildMission mission = GetGuildMission();
                if (mission.chkGuildMissionTime)
                {
                    btnExecGuildMission_Click(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Re-arms for guild event time 0, then prepares the boss list if the GuildMission settings
        /// ask for it.
        /// </summary>
        private void guildPrepareMissionTimer_Tick(object sender, EventArgs e)
        {
            guildPrepareMissionTimer.Stop();

            Thread.Sleep(1000);
            DateTime ntime = GetNextGuildEventTime(0);
            InitTimer(ref this.guildPrepareMissionTimer, ntime);
            guildPrepareMissionTimer.Start();
            {
                MainForm.GuildMission mission = GetGuildMission();
                if (mission.chkPrepareGuildMissionTime)
                {
                    btnPrepareBossList_Click(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Counts one attack on bossId, starting a new entry at 1.
        /// </summary>
        private void BossAttackCount(string bossId)
        {
            if (bossAttackList.ContainsKey(bossId))
            {
                bossAttackList[bossId]++;
            }
            else
            {
                bossAttackList.Add(bossId, 1);
            }
        }

        /// <summary>
        /// Parses "id:count" pairs separated by commas, so "12:3,13:1" gives 12→3 and 13→1. Pieces
        /// without exactly one colon, such as an empty string, are skipped. A non-numeric count
        /// makes int.Parse throw, and a repeated id makes Add throw.
        /// </summary>
        private void LoadBossAttackCount(string val)
        {
            bossAttackList.Clear();

            string[] sval = val.Split(new char[] { ',' });
            foreach (var s in sval)
            {
                string[] bossval = s.Split(new char[] { ':' });
                if (bossval.Length == 2)
                {
                    bossAttackList.Add(bossval[0], int.Parse(bossval[1]));
                }
            }
        }

        /// <summary>
        /// Writes the counts in the format LoadBossAttackCount reads, in dictionary enumeration
        /// order, with commas only between pairs; an empty dictionary gives "".
        /// </summary>
        private string SaveBossAttackCount()
        {
            var sbuilder = "";
            foreach (var kv in bossAttackList)
            {
                string val = string.Format("{0}:{1}", kv.Key, kv.Value);
                if (sbuilder.Length > 0)
                {
                    sbuilder += ",";
                }
                sbuilder += val;
            }

            return sbuilder;
        }


        /// <summary>
        /// Daily reset: clears every boss attack count, re-arms for the next day, then reloads
        /// schedule and bosses from one getData reply.
        /// </summary>
        private void resetLimitTimer_Tick(object sender, EventArgs e)
        {
            resetLimitTimer.Stop();

            Thread.Sleep(2000);

            bossAttackList.Clear();
            ThreadAddLog(this.Handle, "Лимиты на атаку боссов сняты!", Color.DarkOliveGreen);

            InitTimer(ref this.resetLimitTimer, 24, this.dtResetLimitTime.Value.Hour, this.dtResetLimitTime.Value.Minute, 0);
            resetLimitTimer.Start();

            string result = Post(string.Format("http://{0}/prison/universal.php?getData", ip), string.Format("method=getData&key={0}&user={1}", auth_key, id));

            ReloadSchedule(result);
            ReloadBosses(result);
        }

        /// <summary>
        /// Runs the daily chores that are checked, in a fixed order. The timer is started again
        /// only after all of them return, so an exception in one leaves it stopped.
        /// </summary>
        private void daylyTimer_Tick(object sender, EventArgs e)
        {
            daylyTimer.Stop();

            Thread.Sleep(1000);

            if (chkShave.Checked)
            {
                ShaveBeard();
            }
            if (chkCollectToilet.Checked)
            {
                CollectToilet();
            }
            if (chkUsePresent.Checked)
            {
                UsePresent();
            }
            if (chkSendPresent.Checked)
            {
                SendPresent();
            }
            if (chkCollide.Checked)
            {
                CheckUsersTasks();
            }
            if (chkCardPlay.Checked)
            {
                FreeCardPlay();
            }

            InitTimer(ref daylyTimer, 24, dtResTime.Value.Hour, dtResTime.Value.Minute, 0);
            daylyTimer.Start();
        }

        /// <summary>
        /// Daily damage reset, armed for 00:00:10. Messages are pumped while waiting out the first
        /// ten seconds of the day, so yesterday's date is the one logged.
        /// </summary>
        private void clearDamageTimer_Tick(object sender, EventArgs e)
        {
            clearDamageTimer.Stop();
            while (DateTime.Now.TimeOfDay < new TimeSpan(0, 0, 10))
            {
                Thread.Sleep(10);
                DoEvents();
            }

            AddLog(string.Format("Урон за {0} - {1}, мой урон - {2}", DateTime.Now.AddDays(-1).ToShortDateString(), fullDamage, fullMyDamage), Color.DarkRed);

            // Both totals are zeroed after logging, so the labels show zero until new damage is
            // added.
            fullDamage = fullMyDamage = 0;

            if (chkShowDamage.Checked)
            {
                this.lblMyFullDamage.Text = fullMyDamage.ToString("#,#");
                this.lblFullDamage.Text = fullDamage.ToString("#,#");
            }
            else
            {
                this.lblMyFullDamage.Text = fullMyDamage.ToString("#,#");
                this.lblFullDamage.Text = fullDamage.ToString("#,#");
            }

            // Re-armed for ten seconds after midnight of the next day.
            InitTimer(ref clearDamageTimer, 24, 0, 0, 10);
            clearDamageTimer.Start();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Logs out before the base class raises Closing; the checkbox value is passed to
            // VKAPI.Logout.
            VKAPI.Logout(chkAutoLogout.Checked);

            base.OnClosing(e);
        }

        /// <summary>
        /// stopBattle is set first, before the timers are stopped and the worker threads aborted.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            stopBattle = true;

            // The save runs once here, guarded by the same null check as the collect timer, before
            // the timers below are stopped.
            if (this.collectTimer != null)
            {
                this.collectTimer.Stop();
                this.btSave_Click(this, EventArgs.Empty);
            }

            if (this.actionTimer != null)
            {
                this.actionTimer.Stop();
            }
            if (this.collectTimer != null)
            {
                this.collectTimer.Stop();
            }
            if (this.clearDamageTimer != null)
            {
                this.clearDamageTimer.Stop();
            }
            if (this.chestRaceTimer != null)
            {
                this.chestRaceTimer.Stop();
            }

            if (this.solveComboTimer != null)
            {
                this.solveComboTimer.Stop();
            }

            if (this.daylyTimer != null)
            {
                this.daylyTimer.Stop();
            }

            if (this.attackTimer != null)
            {
                this.attackTimer.Stop();
            }

            if (this.guildMissionTimer != null)
            {
                this.guildMissionTimer.Stop();
            }

            if (this.guildMissionEndTimer != null)
            {
                this.guildMissionEndTimer.Stop();
            }

            if (this.guildPrepareMissionTimer != null)
            {
                this.guildPrepareMissionTimer.Stop();
            }


            // Each worker thread that exists and is still running is aborted; threads that are
            // null or already finished are left alone.
            if (this.trStartScan != null)
            {
                if (this.trStartScan.IsAlive)
                {
                    this.trStartScan.Abort();
                }
            }
            if (this.trStartScanGift != null)
            {
                if (this.trStartScanGift.IsAlive)
                {
                    this.trStartScanGift.Abort();
                }
            }
            if (this.trAddGood != null)
            {
                if (this.trAddGood.IsAlive)
                {
                    this.trAddGood.Abort();
                }
            }
            if (this.trDeleteBad != null)
            {
                if (this.trDeleteBad.IsAlive)
                {
                    this.trDeleteBad.Abort();
                }
            }
            if (this.trVote5 != null)
            {
                if (this.trVote5.IsAlive)
                {
                    this.trVote5.Abort();
                }
            }
            if (this.trReplyToVote != null)
            {
                if (this.trReplyToVote.IsAlive)
                {
                    this.trReplyToVote.Abort();
                }
            }
            if (this.trExpectorate != null)
            {
                if (this.trExpectorate.IsAlive)
                {
                    this.trExpectorate.Abort();
                }
            }
            if (this.trCollide != null)
            {
                if (this.trCollide.IsAlive)
                {
                    this.trCollide.Abort();
                }
            }
            if (this.trEventJob != null)
            {
                if (this.trEventJob.IsAlive)
                {
                    this.trEventJob.Abort();
                }
            }
            if (this.trSlotGamePlay != null)
            {
                if (this.trSlotGamePlay.IsAlive)
                {
                    this.trSlotGamePlay.Abort();
                }
            }

            if (this.trRedMatchExchange != null)
            {
                if (this.trRedMatchExchange.IsAlive)
                {
                    this.trRedMatchExchange.Abort();
                }
            }
            if (this.trPinkMatchExchange != null)
            {
                if (this.trPinkMatchExchange.IsAlive)
                {
                    this.trPinkMatchExchange.Abort();
                }
            }

            if (this.trCraftBuyBooster != null)
            {
                if (this.trCraftBuyBooster.IsAlive)
                {
                    this.trCraftBuyBooster.Abort();
                }
            }

            if (this.trClock != null)
            {
                if (this.trClock.IsAlive)
                {
                    this.trClock.Abort();
                }
            }

            if (this.trCardPlay != null)
            {
                if (this.trCardPlay.IsAlive)
                {
                    this.trCardPlay.Abort();
                }
            }

            if (this.trPayEnergyAction != null)
            {
                if (this.trPayEnergyAction.IsAlive)
                {
                    this.trPayEnergyAction.Abort();
                }
            }

            if (this.trChestRace != null)
            {
                if (this.trChestRace.IsAlive)
                {
                    this.trChestRace.Abort();
                }
            }

            if (this.trGuildMission != null)
            {
                if (this.trGuildMission.IsAlive)
                {
                    this.trGuildMission.Abort();
                }
            }
        }

        /// <summary>
        /// Shortest form: no ListView, Windows-1251 request encoding, and one retry.
        /// </summary>
        public static string Post(string url, string postData)
        {
            return Post(url, postData, (ListView)null);
        }

        /// <summary>
        /// Returns the MD5 of input as lowercase hex, 32 characters long. The bytes come from
        /// Encoding.Default, so the hash depends on that encoding for non-ASCII input.
        /// </summary>
        private static string getMd5Hash(string input)
        {
            MD5 md5Hash = MD5.Create();
            // Convert the input string to a byte array and compute the hash.
            byte[] data = md5Hash.ComputeHash(Encoding.Default.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data 
            // and format each one as a hexadecimal string.
            for (int i = 0; i < data.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits with a leading zero, so 10
                // becomes "0a".
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string.
            return sBuilder.ToString();
        }

        /// <summary>
        /// Downloads an image with a GET request and returns null on any failure. The wait cursor
        /// is restored in finally.
        /// </summary>
        public static Image LoadImageFromUrl(string url)
        {
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            Image result;

            try
            {
                System.Net.WebRequest request = System.Net.WebRequest.Create(url);
                Uri request_uri = new Uri(url);
                // Credentials written in the URL as "user:password@" are split at the colon; a
                // missing password becomes "". Otherwise default credentials are used.
                if (!String.IsNullOrEmpty(request_uri.UserInfo))
                {
                    var userInfoParts = request_uri.UserInfo.Split(new char[] { ':' });
                    var userName = userInfoParts.Length >= 1 ? userInfoParts[0] : "";
                    var password = userInfoParts.Length >= 2 ? userInfoParts[1] : "";
                    request.Credentials = new System.Net.NetworkCredential(userName, password);
                }
                else
                {
                    request.Credentials = System.Net.CredentialCache.DefaultCredentials;
                }

                ((System.Net.HttpWebRequest)request).UserAgent = "Chrome/17.0.963.78";
                request.Method = "GET";
                request.ContentType = "application/x-www-form-urlencoded";

                var response = request.GetResponse();
                DoEvents();
                var stream = response.GetResponseStream();
                var thumbImage = Image.FromStream(stream);
                result = thumbImage;
            }
            catch (Exception)
            {
                result = null;
            }
            finally
            {
                Cursor.Current = saveCursor;
            }

            return result;
        }

        /// <summary>
        /// Uses Windows-1251 to encode the request body and keeps the retry behaviour of the
        /// encoding overload.
        /// </summary>
        public static string Post(string url, string postData, ListView lb)
        {
            return Post(url, postData, lb, System.Text.Encoding.GetEncoding(1251));
        }

        /// <summary>
        /// Single attempt with no wait on error: a failure is logged as a URL error and "" is
        /// returned.
        /// </summary>
        public static string PostOnce(string url, string postData)
        {
            bool err;
            string ret = Post(url, postData, null, System.Text.Encoding.GetEncoding(1251), false, out err);
            return ret;
        }

        /// <summary>
        /// Tries once, and if the first attempt failed, waits 100 ms and retries with wait set,
        /// which logs the error and pauses. The second result is returned even when it is "" again.
        /// </summary>
        public static string Post(string url, string postData, ListView lb, System.Text.Encoding encoding)
        {
            bool err;
            string ret = Post(url, postData, lb, encoding, false, out err);
            if (err)
            {
                Thread.Sleep(100);
                ret = Post(url, postData, lb, encoding, true, out err);
            }
            return ret;
        }

        /// <summary>
        /// The core request: builds a checksum, holds the shared lock, waits the configured delay,
        /// sends the POST and reads the reply as UTF-8. Any failure returns "", and err is set for
        /// every exception except thread abort.
        /// </summary>
        public static string Post(string url, string postData, ListView lb, System.Text.Encoding encoding, bool wait, out bool err)
        {
            err = false;
            Cursor saveCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The checksum string is id, then the '&'-separated pairs in sorted order, then
                // auth_key. For "method=getData&key=K&user=U" that is id + "key=K" +
                // "method=getData" + "user=U" + auth_key.
                string checkSumData = id;
                string[] datas = postData.Split(new char[] { '&' });
                List<string> sdatas = new List<string>();
                foreach (string data in datas)
                {
                    sdatas.Add(data);
                }

                sdatas.Sort();
                foreach (string data in sdatas)
                {
                    checkSumData += data;
                }

                checkSumData += auth_key;
                string md5Data = getMd5Hash(checkSumData);

                // The body sent is postData encoded with the given encoding; the format string
                // uses only its first argument.
                byte[] data1 = encoding.GetBytes(String.Format("{0}", postData, md5Data));
                // Only one request runs at a time across all threads, and each waits nRequestTime
                // milliseconds first (170 when no form exists), so requests are spaced out.
                lock (syncObject)
                {
                    int requestTime = 170;
                    if (null != mainForm)
                    {
                        requestTime = (int)mainForm.nRequestTime.Value;
                    }
                    System.Threading.Thread.Sleep(requestTime);
                    System.Net.WebRequest webRequest = System.Net.WebRequest.Create(url);
                    Uri request_uri = new Uri(url);
                    if (!String.IsNullOrEmpty(request_uri.UserInfo))
                    {
                        var userInfoParts = request_uri.UserInfo.Split(new char[] { ':' });
                        var userName = userInfoParts.Length >= 1 ? userInfoParts[0] : "";
                        var password = userInfoParts.Length >= 2 ? userInfoParts[1] : "";
                        webRequest.Credentials = new System.Net.NetworkCredential(userName, password);
                    }
                    else
                    {
                        webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                    }
                    ((System.Net.HttpWebRequest)webRequest).UserAgent = "Chrome/17.0.963.78";
                    webRequest.Method = "POST";
                    webRequest.ContentLength = data1.Length;
                    webRequest.ContentType = "application/x-www-form-urlencoded";
                    // Requests time out after 55 seconds.
                    webRequest.Timeout = 55000;

                    var stream = webRequest.GetRequestStream();
                    stream.Write(data1, 0, data1.Length);
                    stream.Close();
                    System.Net.WebResponse webResponse = webRequest.GetResponse();

                    var readStream = webResponse.GetResponseStream();
                    // The reply is always decoded as UTF-8, whatever encoding was used for the
                    // request body.
                    System.IO.StreamReader readStreamReader = new System.IO.StreamReader(readStream, System.Text.Encoding.UTF8);
                    var ret = readStreamReader.ReadToEnd();
                    webResponse.Close();

                    return ret;
                }
            }
            catch (System.Threading.ThreadAbortException)
            {
                // A thread abort, as done by OnClosed, returns "" without setting err, so no retry
                // follows.
                return "";
            }
            catch (Exception ex)
            {
                err = true;
                if (wait)
                {
                    if (null != mainForm)
                    {
                        if (mainForm.IsHandleCreated && mainForm.Handle != IntPtr.Zero)
                        {
                            ThreadAddLog(mainForm.Handle, "1:" + ex.Message);
                        }
                    }
                    // On the retry pass it pauses ErrorRequestTimeout × 100 ms while pumping
                    // messages, so 50 means about five seconds.
                    for (int i = 0; i < ErrorRequestTimeout; ++i)
                    {
                        Thread.Sleep(100);
                        DoEvents();
                    }
                }
                else
                {
                    if (null != mainForm)
                    {
                        if (mainForm.IsHandleCreated && mainForm.Handle != IntPtr.Zero)
                        {
                            ThreadAddLogUrlError(url, ex.Message);
                        }
                    }
                }
                // Every failure that sets err also writes the stack trace to the file log.
                AddFileLog(ex.StackTrace);
                return "";
            }
            finally
            {
                Cursor.Current = saveCursor;
            }
        }

        public static void ThreadAddLogUrlError(string url, string error)
        {
            var baseUrl = string.Format("http://{0}/prison/universal.php?", ip);
            if (url.StartsWith(baseUrl))
            {
                url = url.Substring(baseUrl.Length);
            }            
            ThreadAddLog(mainForm.Handle, string.Format("Запрос {0} вернул ошибку: {1}", url, error), Color.DarkGoldenrod);
        }

        /// <summary>
        /// Bosses "12" and "13" count as solo when their matching achievement value is above zero.
        /// For others, the first subquest tied to the boss decides; a boss with no subquest gives
        /// false.
        /// </summary>
        private bool IsSoloBoss(string bossId)
        {
            if (bossId == "12")
            {
                return userInfo.playerAchievements["246"] > 0;
            }
            else
            if (bossId == "13")
            {
                return userInfo.playerAchievements["248"] > 0;
            }
            else
            {
                foreach (var kv in BossSubquestList)
                {
                    if (kv.Value.bossId == bossId)
                    {
                        return userInfo.playerSubQuests.Contains(kv.Value.id);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the colours and font of a boss row. Later checks overwrite the colour set by
        /// earlier ones, and the early returns skip every check after them.
        /// </summary>
        private void ColorBossItem(ListViewItem lv)
        {
            BossInfo binfo = lv.Tag as BossInfo;
            UserInfo.PlayerWin win = null;
            if (userInfo.ListPlayerWin.ContainsKey(binfo.id))
            {
                win = userInfo.ListPlayerWin[binfo.id];
            }

            // Solo bosses get a light grey background; all other rows use the list's own
            // background.
            lv.BackColor = IsSoloBoss(binfo.id) ? Color.FromArgb(220, 220, 220) : this.listView1.BackColor;

            if (disableBosses.Contains(binfo.id))
            {
                lv.ForeColor = Color.Gray;
                return;
            }
            lv.ForeColor = this.listView1.ForeColor;
            lv.Font = listView1.Font;
            if (this.currentType == "boss" && binfo.id == currentBoss)
            {
                lv.Font = this.listView1Underline;
            }
            // Only bosses with a cooldown, in seconds, get the timing check.
            if (binfo.cooldown > 0)
            {
                // Adds up the coolness of every equipped slot item found in CraftItemsList, then
                // subtracts what the boss needs. A negative result marks the boss red.
                int clubItemCoolness = 0;
                foreach (var kv in userInfo.slotItemList)
                {
                    if (CraftItemsList.ContainsKey(kv.Value))
                    {
                        CraftItem ci = CraftItemsList[kv.Value];
                        clubItemCoolness += ci.coolness;
                    }
                }
                clubItemCoolness -= binfo.requredCraftCoolness;
                if (clubItemCoolness < 0)
                {
                    lv.ForeColor = Color.Red;
                    return;
                }
                // The surplus shortens the cooldown: boss 12 by one hour per 10 points, boss 13 by
                // one hour per 20, boss 22 by 15 minutes per 10. A surplus of 40 gives 4 hours off
                // for boss 12, 2 hours for 13, and one hour for 22.
                int ccoef = 0;
                if (binfo.id == "12")
                {
                    ccoef = clubItemCoolness / 10;
                }
                else
                if (binfo.id == "13")
                {
                    ccoef = clubItemCoolness / 20;
                }
                else
                if (binfo.id == "22")
                {
                    ccoef = clubItemCoolness / 10;
                }
                long cooldownM = binfo.cooldown - ccoef * 60 * 60;
                if (binfo.id == "22")
                {
                    cooldownM = binfo.cooldown - ccoef * 60 * 15;
                }

                // 10,000,000 ticks make one second, so cooldownM is taken as seconds. The result
                // never drops below six hours.
                TimeSpan ts = new TimeSpan(10000000L * cooldownM);
                if (ts.TotalHours < 6) ts = new TimeSpan(6, 0, 0);

                // With no recorded win the boss is ready (green); otherwise it stays red until
                // lastAttack plus the cooldown has passed.
                if (win == null)
                {
                    lv.ForeColor = Color.DarkGreen;
                }
                else
                {
                    DateTime dtlastAttack = UnixTime(win.lastAttack).Add(ts);

                    if (dtlastAttack > DateTime.Now)
                    {
                        lv.ForeColor = Color.Red;
                    }
                    else
                    {
                        lv.ForeColor = Color.DarkGreen;
                    }
                }
            }
            // Event bosses override the cooldown colour: red unless the boss appears in
            // userInfo.eventBosses.
            if (binfo.bigboss == "event")
            {
                if (!userInfo.eventBosses.ContainsKey(binfo.id))
                {
                    lv.ForeColor = Color.Red;
                }
                else
                {
                    lv.ForeColor = Color.DarkGreen;
                }
            }

            // A poll on the boss decides last: red while votes are below the border, green once
            // they reach it.
            if (this.bossPolls.ContainsKey(binfo.id))
            {
                if (this.bossPolls[binfo.id].border > this.bossPolls[binfo.id].votes)
                {
                    lv.ForeColor = Color.Red;
                }
                else
                {
                    lv.ForeColor = Color.DarkGreen;
                }
            }
        }

        /// <summary>
        /// Rebuilds bossPolls from the effectPolls JSON reply. The map is cleared first, so a
        /// failed or empty reply leaves it empty.
        /// </summary>
        private void LoadFlushInfo()
        {
            bossPolls.Clear();

            var resultPolls = Post(string.Format("http://{0}/prison/universal.php?effectPolls.getUpdate", ip), string.Format("method=effectPolls.getUpdate&key={0}&user={1}", auth_key, id));
            Thread.Sleep(100);

            if (string.IsNullOrEmpty(resultPolls))
            {
                return;
            }
            XmlDocument pollsDoc = global::BossManager.JSONHelper.ConvertJSONToXML(resultPolls);

            XmlNode resultNode = pollsDoc.SelectSingleNode("root/info/bossPolls");
            if (resultNode != null && resultNode.ChildNodes.Count > 0)            
            {
                // Each option of each poll becomes its own entry, keyed by the option's bossId,
                // with times taken from the poll and counts from the option.
                foreach (XmlNode node in resultNode.ChildNodes)
                {
                    var optionsNodes = node.SelectNodes("options/item");
                    if (optionsNodes != null)
                    {
                        foreach (var option in optionsNodes.OfType<XmlNode>())
                        {
                            BossPollOptions poll = new BossPollOptions();
                            poll.dtStart = UnixTime(XmlUtil.GetLong(node, "startTS", 0));
                            poll.dtWin = UnixTime(XmlUtil.GetLong(node, "winTS", 0));
                            poll.dtEnd = UnixTime(XmlUtil.GetLong(node, "endTS", 0));
                            poll.pollId = XmlUtil.GetString(node, "id");
                            poll.optionId = XmlUtil.GetString(option, "id");
                            poll.bossId = XmlUtil.GetString(option, "bossId");
                            poll.border = XmlUtil.GetLong(option, "border", 0);
                            poll.votes = XmlUtil.GetLong(option, "votes", 0);

                            // Per boss, the entry from the poll that started latest is kept. With
                            // starts at 10:00 and 12:00 the 12:00 one wins; on equal starts the
                            // first one read stays.
                            if (!bossPolls.ContainsKey(poll.bossId))
                            {
                                bossPolls.Add(poll.bossId, poll);
                            }
                            else
                            {
                                if (poll.dtStart > bossPolls[poll.bossId].dtStart)
                                {
                                    bossPolls[poll.bossId] = poll;
                                }
                            }
                        }
                    }
                }
            }
        }        
    }
}
