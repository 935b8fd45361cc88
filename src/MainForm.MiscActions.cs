/*
 * Runs repeated game-server requests on background threads: collides with one uid, votes for each
 * uid in a list, plays the slot game and exchanges its matches, buys the craft booster and does
 * event jobs. It also activates buffs from a right-click menu on listBuffs. Each button handler
 * ignores the click while its thread is alive, logs a start line, disables its inputs and starts
 * the thread. The thread sets a wait cursor and loops once per step, moving a progress bar and
 * posting with ip, auth_key and id. Its finally logs the end, re-enables the inputs, resets the
 * bar and calls ThreadRefreshParam.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Threading;
using Common;

namespace BossManager
{
    public partial class MainForm
    {
        #region Collide

        /// <summary>
        /// Visits txtCollideUID nCollideCount times. It stops at the first answer whose code is not
        /// "0"; an empty answer stops it too.
        /// </summary>
        public void CollideThreadStart(object obj)
        {
            // The inner catch swallows everything the loop throws, so this outer catch only sees
            // exceptions raised while setting the cursor or inside the finally block, and passes
            // them to OnThreadException.
            try
            {
                // Saved before the inner try so the finally block can restore it on every exit
                // path.
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    int steps = (int)nCollideCount.Value;
                    // A return inside the try still runs the finally, so a zero count logs the end
                    // line and re-enables the inputs without sending anything.
                    if (steps == 0) return;

                    // Read once; btnCollide_Click has disabled the box, so the target cannot
                    // change during the run.
                    string uid = txtCollideUID.Text.Trim();

                    progressBarCollide.Minimum = 0;
                    // With Maximum equal to steps, the bar value i + 1 ends exactly at Maximum;
                    // for 5 steps it shows 1, 2, 3, 4, 5.
                    progressBarCollide.Maximum = steps;

                    for (int i = 0; i < steps; i++)
                    {
                        progressBarCollide.Value = i + 1;
                        // DoEvents is called both before and after the blocking Post.
                        DoEvents();

                        string response = Post(String.Format("http://{0}/prison/universal.php?collide", ip),
                            String.Format("method=collide&key={0}&user={1}&friend_uid={2}", auth_key, id, uid));
                        DoEvents();
                        // An empty reply ends the run without a log line for that step.
                        if (String.IsNullOrEmpty(response))
                            break;

                        XmlDocument doc = new XmlDocument();
                        // This reply is XML, unlike the JSON of the slotGame and events calls; a
                        // malformed reply makes LoadXml throw, which the inner catch swallows,
                        // ending the run.
                        doc.LoadXml(response);
                        string msg = XmlUtil.GetString(doc, "result/response/msg");
                        string code = XmlUtil.GetString(doc, "result/response/code");
                        // i + 1 makes the logged counter one-based, matching the progress bar.
                        ThreadAddLog(Handle, String.Format("Наезд на {0} ({1}): {2}", uid, i + 1, msg), Color.DimGray);
                        // Any code other than "0" ends the run, so a refusal on the third of ten
                        // steps leaves the other seven unsent.
                        if (code != "0")
                            break;
                    }
                }
                catch
                {
                }
                finally
                {
                    // Reached after a normal end, a break, the early return or a swallowed
                    // exception alike.
                    ThreadAddLog(Handle, "Наезды на терпилу - закончили", Color.Aquamarine);
                    txtCollideUID.Enabled = true;
                    nCollideCount.Enabled = true;
                    btnCollide.Enabled = true;
                    progressBarCollide.Value = 0;
                    Cursor.Current = oldCursor;
                    ThreadRefreshParam(Handle);
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "CollideThreadStart");
            }
        }

        private void btnCollide_Click(object sender, EventArgs e)
        {
            // trCollide is only kept for this test: a second click while the thread runs does
            // nothing.
            if (trCollide != null && trCollide.IsAlive)
                return;

            ThreadAddLog(Handle, "Начали наезды на терпилу", Color.Aquamarine);

            // These stay disabled until the thread's finally block turns them back on.
            txtCollideUID.Enabled = false;
            nCollideCount.Enabled = false;
            btnCollide.Enabled = false;

            trCollide = new Thread(new ParameterizedThreadStart(CollideThreadStart));
            // Handle is passed as the thread argument, but CollideThreadStart does not read obj.
            trCollide.Start(Handle);
        }

        #endregion

        #region Expectorate

        /// <summary>
        /// Sends one vote to uid and logs "uid - msg". Returns the reply code, or null for an empty
        /// reply.
        /// </summary>
        string VoteForFriend(string username, string uid, string vote)
        {
            string response = Post(String.Format("http://{0}/prison/universal.php?voteForFriend", BossManager.MainForm.ip),
                String.Format("method=voteForFriend&key={0}&user={1}&username={2}&model_id=1&friend_uid={3}&vote={4}&sex=0", auth_key, id, username, uid, vote));
            DoEvents();
            // A null result never equals "0", so ExpectorateThreadStart counts an empty reply as a
            // failure and goes on to the next uid.
            if (String.IsNullOrEmpty(response))
                return null;

            XmlDocument doc1 = new XmlDocument();
            doc1.LoadXml(response);

            string msg = XmlUtil.GetString(doc1, "result/response/msg");
            string code = XmlUtil.GetString(doc1, "result/response/code");
            // Logs each vote, refused or not, with the server's message.
            ThreadAddLog(Handle, String.Format("{0} - {1}", uid, msg), Color.DimGray);
            return code;
        }

        /// <summary>
        /// Votes 2 once for every non-empty line of txtUIDList. A refused vote does not stop the
        /// list.
        /// </summary>
        public void ExpectorateThreadStart(object obj)
        {
            try
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // One entry per text line; blank lines stay in the array and are skipped
                    // inside the loop.
                    string[] uids = txtUIDList.Lines;
                    if (uids.Length == 0) return;
                    // The own profile is fetched once before the loop because every vote sends the
                    // player's full name; if this throws, no vote is sent but the finally still
                    // runs.
                    VKAPI.UserInfo info = VKAPI.getUsers(new string[] { id })[0];

                    progressBarExpectorate.Minimum = 0;
                    progressBarExpectorate.Maximum = uids.Length;

                    int success = 0;
                    for (int i = 0; i < uids.Length; i++)
                    {
                        // Blank lines move the bar too, so it still reaches Maximum; with four
                        // lines, one blank, three votes go out and the bar ends at 4.
                        progressBarExpectorate.Value = i + 1;
                        string uid = uids[i].Trim();
                        if (uid.Length == 0)
                            continue;
                        // Only code "0" counts; ten uids with two refused log a total of 8.
                        if (VoteForFriend(info.FullName, uid, "2") == "0")
                            success++;
                    }
                    // Logged only when the loop finishes; an exception skips the total but not the
                    // end line below.
                    ThreadAddLog(Handle, String.Format("Харчков в баланду: {0}", success), Color.Aquamarine);
                }
                catch
                {
                }
                finally
                {
                    ThreadAddLog(Handle, "Харчки в баланду - закончили", Color.Aquamarine);
                    txtUIDList.Enabled = true;
                    btnExpectorate.Enabled = true;
                    progressBarExpectorate.Value = 0;
                    Cursor.Current = oldCursor;
                    ThreadRefreshParam(Handle);
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "ExpectorateThreadStart");
            }
        }

        private void btnExpectorate_Click(object sender, EventArgs e)
        {
            if (trExpectorate != null && trExpectorate.IsAlive)
                return;

            ThreadAddLog(Handle, "Начали харчки в баланду", Color.Aquamarine);

            txtUIDList.Enabled = false;
            btnExpectorate.Enabled = false;

            trExpectorate = new Thread(new ParameterizedThreadStart(ExpectorateThreadStart));
            trExpectorate.Start(Handle);
        }

        #endregion

        #region Slot game

        /// <summary>
        /// Shows the slot-game matches of the last getInfo: green (energy), red and pink.
        /// </summary>
        public void ShowSlotGame()
        {
            // These come from userInfo, so they show the values from the last refresh, not live
            // ones.
            lblGreenMatch.Text = userInfo.energySlotGame.ToString();
            lblRedMatch.Text = userInfo.redMatchSlotGame.ToString();
            lblPinkMatch.Text = userInfo.pinkMatchSlotGame.ToString();
        }

        /// <summary>
        /// Posts one slotGame request and logs "text : error". Returns the reply code, or null for
        /// an empty reply.
        /// </summary>
        string SlotGameRequest(string method, string param, string text)
        {
            // The method name goes both into the query string and the body; for
            // "slotGame.exchange" with "type=red" the body is
            // method=slotGame.exchange&key=…&user=…&type=red.
            string response = Post(String.Format("http://{0}/prison/universal.php?{1}", ip, method),
                String.Format("method={2}&key={0}&user={1}&{3}", auth_key, id, method, param));
            DoEvents();
            if (String.IsNullOrEmpty(response))
                return null;

            // The slotGame family answers in JSON, as slotGame.buyEnergy does.
            XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
            // The paths start at root because the JSON is converted to XML first.
            string code = XmlUtil.GetString(doc, "root/code");
            string errorMsg = XmlUtil.GetString(doc, "root/error");
            // The error field is logged even when it is empty, as on a success.
            ThreadAddLog(Handle, String.Format("{0} : {1}", text, errorMsg), Color.DarkGreen);
            return code;
        }

        /// <summary>
        /// obj is the request to repeat: "play" plays nSlotGameCount games at nSlotGameCost,
        /// "red" and "pink" exchange those matches nRedMatch / nPinkMatch times. It stops at the
        /// first answer whose code is not "0".
        /// </summary>
        public void SlotGameThreadStart(object obj)
        {
            try
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                // Read before the inner try so the finally can pick which controls to re-enable;
                // the three button handlers pass "play", "red" or "pink".
                string kind = (string)obj;
                try
                {
                    // Any kind other than "play" or "red" uses the pink count, matching the else
                    // branch in the finally.
                    NumericUpDown count = kind == "play" ? nSlotGameCount : kind == "red" ? nRedMatch : nPinkMatch;
                    int steps = (int)count.Value;
                    // Read for every kind but only sent in play requests.
                    int cost = (int)nSlotGameCost.Value;

                    progressBarSlotGame.Minimum = 0;
                    progressBarSlotGame.Maximum = steps;

                    for (int i = 0; i < steps; i++)
                    {
                        progressBarSlotGame.Value = i + 1;
                        string code;
                        if (kind == "play")
                            code = SlotGameRequest("slotGame.play", "bet=" + cost, String.Format("Фартовый, ставка {0}", cost));
                        else
                            code = SlotGameRequest("slotGame.exchange", "type=" + kind, String.Format("Слили спички ({0})", kind == "red" ? "красные" : "розовые"));
                        // A null result from an empty reply also ends the run, since null is not
                        // "0".
                        if (code != "0")
                            break;
                    }
                }
                catch
                {
                }
                finally
                {
                    ThreadAddLog(Handle, "Фартовый - закончили", Color.Aquamarine);
                    if (kind == "play")
                    {
                        nSlotGameCount.Enabled = true;
                        nSlotGameCost.Enabled = true;
                        btnSlotGamePlay.Enabled = true;
                    }
                    else if (kind == "red")
                    {
                        nRedMatch.Enabled = true;
                        btnRedMastchExchange.Enabled = true;
                    }
                    else
                    {
                        nPinkMatch.Enabled = true;
                        btnPinkMastchExchange.Enabled = true;
                    }
                    progressBarSlotGame.Value = 0;
                    Cursor.Current = oldCursor;
                    ThreadRefreshParam(Handle);
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "SlotGameThreadStart");
            }
        }

        private void btnSlotGamePlay_Click(object sender, EventArgs e)
        {
            if (trSlotGamePlay != null && trSlotGamePlay.IsAlive)
                return;

            ThreadAddLog(Handle, "Начали игру в фартовый", Color.Aquamarine);

            nSlotGameCount.Enabled = false;
            nSlotGameCost.Enabled = false;
            btnSlotGamePlay.Enabled = false;

            trSlotGamePlay = new Thread(new ParameterizedThreadStart(SlotGameThreadStart));
            // Unlike the other handlers, this one passes the request kind rather than Handle, and
            // SlotGameThreadStart depends on it.
            trSlotGamePlay.Start("play");
        }

        /// <summary>
        /// Plays the green matches (slot-game energy) there are, at the nSlotGameCost stake.
        /// </summary>
        public void SlotGamePlay()
        {
            // Integer division drops the remainder: energy 25 at stake 10 gives 2 games, energy 5
            // gives 0 and returns.
            int games = userInfo.energySlotGame / (int)nSlotGameCost.Value;
            if (games <= 0)
                return;
            // Capped because NumericUpDown throws when Value is set above Maximum.
            nSlotGameCount.Value = Math.Min(games, (int)nSlotGameCount.Maximum);
            // Goes through the button handler, so nothing happens while a play thread is already
            // running.
            btnSlotGamePlay_Click(this, EventArgs.Empty);
        }

        private void btnRedMastchExchange_Click(object sender, EventArgs e)
        {
            if (trRedMatchExchange != null && trRedMatchExchange.IsAlive)
                return;

            ThreadAddLog(Handle, "Сливаем красные спички", Color.Aquamarine);

            nRedMatch.Enabled = false;
            btnRedMastchExchange.Enabled = false;

            trRedMatchExchange = new Thread(new ParameterizedThreadStart(SlotGameThreadStart));
            // The red and pink exchanges each have their own thread field, so both can run
            // alongside a play thread.
            trRedMatchExchange.Start("red");
        }

        private void btnPinkMastchExchange_Click(object sender, EventArgs e)
        {
            if (trPinkMatchExchange != null && trPinkMatchExchange.IsAlive)
                return;

            ThreadAddLog(Handle, "Сливаем розовые спички", Color.Aquamarine);

            nPinkMatch.Enabled = false;
            btnPinkMastchExchange.Enabled = false;

            trPinkMatchExchange = new Thread(new ParameterizedThreadStart(SlotGameThreadStart));
            trPinkMatchExchange.Start("pink");
        }

        #endregion

        #region Craft booster

        /// <summary>
        /// Buys the craft booster (buff "16", "ЗШ") one at a time, nCrafrCount times.
        /// </summary>
        public void CraftBuyBoosterThreadStart(object obj)
        {
            try
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    int steps = (int)nCrafrCount.Value;
                    if (steps == 0) return;
                    // Looked up once before the loop; if "16" is not in BuffsList the lookup
                    // throws, the inner catch swallows it and the finally still runs.
                    Buff booster = BuffsList["16"];

                    prCraftBuyBooster.Minimum = 0;
                    prCraftBuyBooster.Maximum = steps;

                    for (int i = 0; i < steps; i++)
                    {
                        prCraftBuyBooster.Value = i + 1;
                        // The result of BuyBuff is not checked, so the loop runs every step unless
                        // an exception ends it.
                        BuyBuff(booster, 1);
                    }
                }
                catch
                {
                }
                finally
                {
                    ThreadAddLog(Handle, "Покупка ЗШ - закончили", Color.Aquamarine);
                    nCrafrCount.Enabled = true;
                    btnCraftBuyBooster.Enabled = true;
                    prCraftBuyBooster.Value = 0;
                    Cursor.Current = oldCursor;
                    ThreadRefreshParam(Handle);
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "CraftBuyBoosterThreadStart");
            }
        }

        private void btnCraftBuyBooster_Click(object sender, EventArgs e)
        {
            if (trCraftBuyBooster != null && trCraftBuyBooster.IsAlive)
                return;

            ThreadAddLog(Handle, "Начали покупку ЗШ", Color.Aquamarine);

            nCrafrCount.Enabled = false;
            btnCraftBuyBooster.Enabled = false;

            trCraftBuyBooster = new Thread(new ParameterizedThreadStart(CraftBuyBoosterThreadStart));
            trCraftBuyBooster.Start(Handle);
        }

        #endregion

        #region Event job

        /// <summary>
        /// Runs event job cbEventJob nEventJob times in the current event's launch. It stops at the
        /// first answer whose code is not "0". After the refresh, listEventJob shows the launch's jobs
        /// again (id, time, count).
        /// </summary>
        public void EventJobThreadStart(object obj)
        {
            try
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    int steps = (int)nEventJob.Value;
                    // Read once; as string yields null when nothing is selected.
                    string job = cbEventJob.SelectedItem as string;
                    // Read once, so every job in the run goes to the same launch even if
                    // CurrentSchedule changes meanwhile.
                    string launchId = CurrentSchedule.id;

                    prEventJob.Minimum = 0;
                    prEventJob.Maximum = steps;

                    for (int i = 0; i < steps; i++)
                    {
                        prEventJob.Value = i + 1;
                        DoEvents();
                        string result = Post(string.Format("http://{0}/prison/universal.php?events.doJob", ip),
                                             string.Format("method=events.doJob&key={0}&user={1}&jobId={2}&launchId={3}",
                                                 auth_key, id, job, launchId));
                        DoEvents();
                        if (String.IsNullOrEmpty(result))
                            break;
                        // Another JSON reply, but with its message under root/msg rather than the
                        // root/error the slotGame replies use.
                        XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
                        string code = XmlUtil.GetString(doc, "root/code");
                        string msg = XmlUtil.GetString(doc, "root/msg");
                        ThreadAddLog(Handle, String.Format("Задание {0}: {1}", job, msg), Color.DarkRed);
                        if (code != "0")
                            break;
                    }
                }
                catch
                {
                }
                finally
                {
                    ThreadAddLog(Handle, "Готовь смену - закончили", Color.Aquamarine);
                    cbEventJob.Enabled = true;
                    nEventJob.Enabled = true;
                    btnEventJob.Enabled = true;
                    prEventJob.Value = 0;
                    Cursor.Current = oldCursor;
                    ThreadRefreshParam(Handle);
                    // BeginInvoke queues the tab handler on the UI thread and does not wait for
                    // it, so listEventJob is rebuilt there after this thread finishes.
                    BeginInvoke(new EventHandler(tabEvents_SelectedIndexChanged), this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "EventJobThreadStart");
            }
        }

        private void btnEventJob_Click(object sender, EventArgs e)
        {
            if (trEventJob != null && trEventJob.IsAlive)
                return;

            ThreadAddLog(Handle, "Начали задания \"Готовь смену\"", Color.Aquamarine);

            cbEventJob.Enabled = false;
            nEventJob.Enabled = false;
            btnEventJob.Enabled = false;

            trEventJob = new Thread(new ParameterizedThreadStart(EventJobThreadStart));
            trEventJob.Start(Handle);
        }

        #endregion

        #region Buffs

        /// <summary>
        /// Activates the player's buff (flask) buffId. True only on code "0"; the callers refresh
        /// afterwards.
        /// </summary>
        public bool UseBuff(string buffId)
        {
            // The flask id is format argument 2 but sits first in the body, ahead of key and user.
            string resUseResult =
                Post(
                String.Format("http://{0}/prison/universal.php?useFlask", ip),
                String.Format("method=useFlask&flask_id={2}&key={0}&user={1}", auth_key, id, buffId));
            // An empty reply returns false without a log line.
            if (String.IsNullOrEmpty(resUseResult))
                return false;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(resUseResult);
            string code = XmlUtil.GetString(doc, "result/response/code");
            string msg = XmlUtil.GetString(doc, "result/response/msg");
            // Falls back to the raw id in the log when BuffsList has no such buff.
            string name = BuffsList.ContainsKey(buffId) ? BuffsList[buffId].name : buffId;
            ThreadAddLog(Handle, String.Format("Активация {0} : {1}", name, msg), Color.DarkViolet);
            // Callers such as useBuff_Click refresh only when this is true.
            return code == "0";
        }

        private void listBuffs_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
                return;
            // Nothing happens on a right-click with no selected row.
            if (listBuffs.SelectedItems == null || listBuffs.SelectedItems.Count == 0)
                return;
            Buff buff = listBuffs.SelectedItems[0].Tag as Buff;
            // A new menu is built on each right-click, so the check mark shows autoReloadBuff at
            // that moment.
            ContextMenuStrip cms = new ContextMenuStrip();
            // The menu handlers get no buff argument; each one reads the first selected row again
            // when clicked.
            cms.Items.Add(new ToolStripMenuItem("Активировать сейчас", null, useBuff_Click));
            var item = new ToolStripMenuItem("Автоперезапуск", null, autoReloadBuff_Click);
            item.Checked = autoReloadBuff.Contains(buff.id);
            cms.Items.Add(item);
            cms.Show(listBuffs, e.X, e.Y);
        }

        private void useBuff_Click(object sender, EventArgs e)
        {
            if (listBuffs.SelectedItems == null || listBuffs.SelectedItems.Count == 0)
                return;
            Buff buff = listBuffs.SelectedItems[0].Tag as Buff;
            // The refresh runs only when the server accepted the activation.
            if (UseBuff(buff.id))
                btRefresh_Click(this, EventArgs.Empty);
        }

        private void autoReloadBuff_Click(object sender, EventArgs e)
        {
            if (listBuffs.SelectedItems == null || listBuffs.SelectedItems.Count == 0)
                return;
            // Re-read here because the selection is not captured when the menu is built.
            Buff buff = listBuffs.SelectedItems[0].Tag as Buff;
            // A second click on the same buff undoes the first.
            if (autoReloadBuff.Contains(buff.id))
                autoReloadBuff.Remove(buff.id);
            else
                autoReloadBuff.Add(buff.id);
        }

        #endregion
    }
}
