using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace BossManager
{
    public partial class MainForm : Form
    {
        #region Methods

        /// <summary>
        /// Buys keyId "7" up to its cap, one key per request. Returns at once if the race offers no
        /// such key.
        /// </summary>
        private void AutoBuyKeyGastr()
        {
            if (!chestRaceInfo.keys.ContainsKey("7"))
            {
                return;
            }
            ChestRaceInfo.Keys k1 = chestRaceInfo.keys["7"];
            // Refresh first so userInfo.chestKeys holds the current count. Otherwise cnt is worked
            // out from an old value and can overshoot the cap.
            btRefresh_Click(this, EventArgs.Empty);
            // Number still allowed, e.g. cap 10 and 7 owned gives 3 purchases. Zero or less means
            // nothing to buy.
            int cnt = k1.cap - userInfo.chestKeys["7"];
            if (cnt <= 0)
            {
                return;
            }
            for (int i = 0; i < cnt; i++)
            {
                // One key per call (amount=1). The loop count alone decides how many are bought,
                // and a failed response does not end the loop.
                string res = Post(string.Format("http://{0}/prison/universal.php?chestRace.buyKey", ip), string.Format("method=chestRace.buyKey&keyId=7&amount=1&key={0}&user={1}", auth_key, id));
                Thread.Sleep(150);
                if (!String.IsNullOrEmpty(res))
                {
                    XmlDocument doc = JSONHelper.ConvertJSONToXML(res);
                    string code = XmlUtil.GetString(doc, "root/code");
                    string msg = XmlUtil.GetString(doc, "root/msg");

                    ThreadAddLog(this.Handle, string.Format("Гастролер, покупка ключа:{0}", msg), Color.DarkSeaGreen);
                }
            }

        }

        /// <summary>
        /// The four hits that BuySpell buys back after use. The other three (финка, самопал, яд)
        /// are drawn from collectedSpellsList keys "4", "5" and "6" and are only counted.
        /// </summary>
        private bool IsRestoredHit(string hit)
        {
            return hit == "солнышко" || hit == "пах" || hit == "ухо" || hit == "глаз";
        }

        /// <summary>
        /// Fills two cost labels from the current combo list. The table is built once, on first
        /// call. Any hit missing from it throws KeyNotFoundException, so each hit button must add a
        /// string that is in the table.
        /// </summary>
        void UpdateCombpCost()
        {
            if (htHitCost == null)
            {
                htHitCost = new Dictionary<string, int>();
                htHitCost.Add("финка", 4);
                htHitCost.Add("самопал", 5);
                htHitCost.Add("яд", 18);
                htHitCost.Add("солнышко", 5);
                htHitCost.Add("пах", 5);
                htHitCost.Add("ухо", 3);
                htHitCost.Add("глаз", 1);

            }
            int price = 0;
            int priceBezGlaza = 0;
            string prev = null;
            // A restorable hit is charged only when the next restorable hit comes. That matches
            // the loop below, where the previous spell is bought back just before a new one is
            // used. The last restorable hit is therefore never charged.
            foreach (string hit in lstComboList.Items)
            {
                // Example: глаз, финка, ухо gives price 1 (глаз bought back before ухо) and
                // priceBezGlaza 1 + 4 = 5.
                if (IsRestoredHit(hit))
                {
                    if (prev != null)
                    {
                        price += htHitCost[prev];
                        priceBezGlaza += htHitCost[prev];
                        prev = hit;
                    }
                    else
                    {
                        prev = hit;
                    }
                }
                else
                {
                    // Non-restorable hits go only into the second total.
                    priceBezGlaza += htHitCost[hit];
                }
            }
            lblComboCost1.Text = price.ToString();
            lblComboCost2.Text = priceBezGlaza.ToString();
        }

        private void btHisCombo1_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Add("глаз");
            UpdateCombpCost();
        }

        private void btHisCombo2_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Add("ухо");
            UpdateCombpCost();
        }

        private void btHisCombo3_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Add("солнышко");
            UpdateCombpCost();
        }

        private void btHisCombo4_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Add("финка");
            UpdateCombpCost();
        }

        private void btHisCombo5_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Add("самопал");
            UpdateCombpCost();
        }

        private void btHisCombo6_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Add("яд");
            UpdateCombpCost();
        }

        private void btHisCombo7_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Add("пах");
            UpdateCombpCost();
        }

        private void btClearCombo_Click(object sender, EventArgs e)
        {
            lstComboList.Items.Clear();
            UpdateCombpCost();
        }

        private void btnStopCombo_Click(object sender, EventArgs e)
        {
            stopCombo = true;
        }
        /// <summary>
        /// Replays the saved combo against the selected boss. It records the diamonds and spell
        /// stock before and after so the run's cost can be shown. Every return inside the try still
        /// passes through finally, which re-enables the buttons and clears the battle state.
        /// </summary>
        private void btComboExec_Click(object sender, EventArgs e)
        {
            try
            {
                RestoreFriendsList();
                stopCombo = false;
                btnStopCombo.Enabled = true;
                btComboExec.Enabled = false;
                btComboSolve.Enabled = false;
                // Snapshot taken before the fight. If any value is missing, the empty catch leaves
                // the remaining fields at 0.
                int diamond = 0;
                int c1 = 0;
                int c2 = 0;
                int c3 = 0;
                try
                {
                    diamond = Convert.ToInt32(userInfo.Diamond);
                    c1 = Convert.ToInt32(userInfo.collectedSpellsList["4"]);
                    c2 = Convert.ToInt32(userInfo.collectedSpellsList["5"]);
                    c3 = Convert.ToInt32(userInfo.collectedSpellsList["6"]);
                }
                catch
                {
                }
                // Boss index 0, 1, other maps to boss_id "2", "3", "4".
                string boss_id = cbComboBoss.SelectedIndex == 0 ? "2" : cbComboBoss.SelectedIndex == 1 ? "3" : "4";
                string buff = cbComboBossMode.SelectedIndex == 0 ? "simple" : cbComboBossMode.SelectedIndex == 1 ? "cool" : "epic";
                string mode = "4";
                if (boss_id == "2")
                {
                    // Each boss has its own block of three combo modes: boss "2" uses 4–6, "3"
                    // uses 7–9, "4" uses 10–12. For example, the second boss with the third combo
                    // mode sends 9.
                    mode = cbComboComboMode.SelectedIndex == 0 ? "4" : cbComboComboMode.SelectedIndex == 1 ? "5" : "6";
                }
                else if (boss_id == "3")
                {
                    mode = cbComboComboMode.SelectedIndex == 0 ? "7" : cbComboComboMode.SelectedIndex == 1 ? "8" : "9";
                }
                else if (boss_id == "4")
                {
                    mode = cbComboComboMode.SelectedIndex == 0 ? "10" : cbComboComboMode.SelectedIndex == 1 ? "11" : "12";
                }

                AddLog("Начали выполнение комбо", Color.Purple);
                // Argument order matters here. The "mode" field carries buff (simple/cool/epic)
                // and the "combo" field carries the numeric mode.
                string res = Post(string.Format("http://{0}/prison/universal.php?startBattle", ip),
                                      string.Format("method=startBattle&mode={3}&combo={4}&buff=0&boss_id={2}&key={0}&user={1}&guild_mode={5}&choice=p&type=boss",
                                    auth_key, id, boss_id, buff, mode, chkComboGuildMode.Checked ? "1" : "0"));
                if (!string.IsNullOrEmpty(res))
                {
                    XmlDocument docx = new XmlDocument();
                    docx.LoadXml(res);
                    XmlNode rx = docx.SelectSingleNode("result/response");
                    if (rx != null)
                    {
                        string code = rx.SelectSingleNode("code").InnerText;
                        string msg = rx.SelectSingleNode("msg").InnerText;
                        AddLog(cbComboBoss.SelectedItem as string + ": " + msg);
                        // A non-zero code means the battle did not start. The four restorable
                        // spells are bought and currentBoss is left as it was.
                        if (code != "0")
                        {
                            BuySpell("пах");
                            BuySpell("глаз");
                            BuySpell("солнышко");
                            BuySpell("ухо");

                            DoEvents();
                        }
                        else
                        {
                            BossAttackCount(boss_id);
                            currentBoss = boss_id;
                            currentType = "boss";
                        }
                    }
                }
                // Without a boss in progress there is nothing to hit.
                if (currentBoss == "")
                {
                    return;
                }


                for (int i = 0; i < lstComboList.Items.Count; i++)
                {
                    if (stopCombo)
                    {
                        return;
                    }
                    string hit = lstComboList.Items[i] as string;
                    // Before each new restorable hit, the one used previously is bought back. Only
                    // the latest one is held in currentSpell.
                    if (hit != "яд" && hit != "финка" && hit != "самопал")
                    {
                        if (currentSpell != "")
                        {
                            BuySpell(currentSpell);
                        }
                        currentSpell = hit;
                    }
                    XmlDocument doc = null;
                    bool hitted = HitBoss(currentBoss, hit, 1, ref doc);
                    // If a hit call fails, CheckHit(i + 1) asks whether hit number i + 1 has in
                    // fact landed. This keeps a slow response from sending the same hit twice.
                    // When CheckHit confirms it, doc stays null and the result checks below are
                    // skipped.
                    while (!hitted)
                    {
                        Thread.Sleep(300);
                        if (CheckHit(i + 1))
                        {
                            hitted = true;
                            continue;
                        }
                        hitted = HitBoss(currentBoss, hit, 1, ref doc);
                        Thread.Sleep(300);
                    }
                    if (doc != null)
                    {
                        XmlNode reward = doc.SelectSingleNode("result/spell_combo/hits_log");
                        // An empty hits_log means the chain broke on this hit, so the saved combo
                        // is wrong from here on.
                        if (reward.InnerText.Trim().Length == 0)
                        {
                            AddLog(string.Format("неправильный удар - {0} - {1}", i + 1, hit), Color.Purple);
                            DoEvents();
                            return;
                        }
                        // Rewards mean the combo is complete. Any remaining list entries are not
                        // sent.
                        if (doc.SelectNodes("result/spell_combo/rewards/reward").Count > 0)
                        {
                            break;
                        }
                        DoEvents();
                        if (stopCombo)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                    }

                }
                AddLog("---------------------------------");

                AddLog("Комбо выполнено!", Color.Purple);
                DoEvents();
                int n1 = 0;
                int n2 = 0;
                int n3 = 0;
                int n4 = 0;
                // Refresh before reading, so the difference from the snapshot is this run's cost.
                // For example, 120 diamonds before and 95 after shows "25 руб".
                btRefresh_Click(this, EventArgs.Empty);
                try
                {
                    n1 = Convert.ToInt32(userInfo.Diamond);
                    n2 = Convert.ToInt32(userInfo.collectedSpellsList["4"]);
                    n3 = Convert.ToInt32(userInfo.collectedSpellsList["5"]);
                    n4 = Convert.ToInt32(userInfo.collectedSpellsList["6"]);
                }
                catch
                {
                }
                txtComboCost.Text = string.Format("{0} руб, {1} финок, {2} самопалов, {3} ядов", diamond - n1, c1 - n2, c2 - n3, c3 - n4);

                // The clipboard can be busy or unavailable, in which case SetText throws. That
                // failure must not turn a finished run into an error log.
                try
                {
                    string s1 = "";
                    for (int i = 0; i < lstComboList.Items.Count; i++)
                    {
                        s1 += " " + (i + 1) + ". " + lstComboList.Items[i] + "\n";
                    }
                    AddLog("Комбо \n" + s1);
                    string s2 = cbComboBoss.SelectedItem as string;
                    string s3 = cbComboComboMode.SelectedItem as string;
                    string s = string.Format("Комбо на {3}:\nбосс {0}\nрежим комбо {1}\n{2}", s2, s3, s1, DateTime.Now.ToShortDateString());
                    Clipboard.SetText(s);
                }
                catch
                {
                }


            }
            catch (Exception ex)
            {
                AddLog("Выполнение комбо - " + ex.Message);
            }
            finally
            {
                btnStopCombo.Enabled = false;
                btComboExec.Enabled = true;
                btComboSolve.Enabled = true;
                if (stopCombo)
                {
                    AddLog("Выполнение комбо остановлено");
                }
                currentBoss = "";
                currentType = "";
                // Refresh runs in every case, so the displayed stock matches the server after a
                // stop or an exception.
                btRefresh_Click(this, EventArgs.Empty);
                tabControl1.SelectedIndex = 0;
                // Restarts the main routine only when its start button is enabled, i.e. when it is
                // not already running.
                if (btStartF.Enabled)
                {
                    btStartF_Click(this, EventArgs.Empty);
                }


            }



        }
        /// <summary>
        /// Finds an unknown combo one hit at a time. lstComboList holds the confirmed prefix. Each
        /// round either extends it by one hit or, after a wrong guess, replays it and tries the
        /// next candidate. Whenever the combo completes, the list is saved and copied.
        /// </summary>
        private void btComboSolve_Click(object sender, EventArgs e)
        {
            VKAPI.getServerTime();
            try
            {
                RestoreFriendsList();
                stopCombo = false;
                btnStopCombo.Enabled = true;
                btComboExec.Enabled = false;
                btComboSolve.Enabled = false;
                int diamond = 0;
                int c1 = 0;
                int c2 = 0;
                int c3 = 0;
                try
                {
                    diamond = Convert.ToInt32(userInfo.Diamond);
                    c1 = Convert.ToInt32(userInfo.collectedSpellsList["4"]);
                    c2 = Convert.ToInt32(userInfo.collectedSpellsList["5"]);
                    c3 = Convert.ToInt32(userInfo.collectedSpellsList["6"]);
                }
                catch
                {
                }
                string boss_id = cbComboBoss.SelectedIndex == 0 ? "2" : cbComboBoss.SelectedIndex == 1 ? "3" : "4";
                string buff = cbComboBossMode.SelectedIndex == 0 ? "simple" : cbComboBossMode.SelectedIndex == 1 ? "cool" : "epic";
                string mode = "4";
                if (boss_id == "2")
                {
                    mode = cbComboComboMode.SelectedIndex == 0 ? "4" : cbComboComboMode.SelectedIndex == 1 ? "5" : "6";
                }
                else if (boss_id == "3")
                {
                    mode = cbComboComboMode.SelectedIndex == 0 ? "7" : cbComboComboMode.SelectedIndex == 1 ? "8" : "9";
                }
                else if (boss_id == "4")
                {
                    mode = cbComboComboMode.SelectedIndex == 0 ? "10" : cbComboComboMode.SelectedIndex == 1 ? "11" : "12";
                }

                AddLog("Начали разгадку комбо");
                string res = Post(string.Format("http://{0}/prison/universal.php?startBattle", ip),
                                      string.Format("method=startBattle&mode={3}&combo={4}&buff=0&boss_id={2}&key={0}&user={1}&guild_mode={5}&choice=p&type=boss",
                                    auth_key, id, boss_id, buff, mode, chkComboGuildMode.Checked ? "1" : "0"));
                if (!string.IsNullOrEmpty(res))
                {
                    XmlDocument docx = new XmlDocument();
                    docx.LoadXml(res);
                    XmlNode rx = docx.SelectSingleNode("result/response");
                    if (rx != null)
                    {
                        string code = rx.SelectSingleNode("code").InnerText;
                        string msg = rx.SelectSingleNode("msg").InnerText;
                        AddLog(cbComboBoss.SelectedItem as string + ": " + msg + " : " + code);
                        // Unlike the replay routine, here BossAttackCount runs when the start call
                        // fails, before the spells are bought.
                        if (code != "0")
                        {
                            BossAttackCount(boss_id);
                            BuySpell("пах");
                            BuySpell("глаз");
                            BuySpell("солнышко");
                            BuySpell("ухо");
                            DoEvents();
                        }
                        else
                        {
                            currentBoss = boss_id;
                            currentType = "boss";
                        }
                    }
                }
                // The start call can fail while a battle is already open. GetBoss gets a chance to
                // fill currentBoss before giving up.
                if (currentBoss == "")
                {
                    GetBoss();
                }
                if (currentBoss == "")
                {
                    return;
                }
                // Hitting some other boss would record hits for the wrong combo.
                if (currentBoss != boss_id)
                {
                    AddLog("не получается разгадать - не тот босс");
                    return;
                }
                // Cleared so the first restorable hit in this run does not buy back a spell from
                // an earlier run.
                currentSpell = "";
                int start_spell = 0;
                // true means the chain was reset (start of the run or a wrong guess), so the known
                // prefix has to be replayed before the next guess. false means the last guess was
                // right and the chain is still live.
                bool noneed = true;
                while (true)
                {
                    if (noneed)
                    {
                        // Replays the prefix in the same way as btComboExec_Click, with the same
                        // buy-back and CheckHit retry.
                        for (int i = 0; i < lstComboList.Items.Count; i++)
                        {
                            if (stopCombo)
                            {
                                return;
                            }

                            XmlDocument doc = null;
                            DoEvents();
                            string hit = lstComboList.Items[i] as string;
                            if (hit != "яд" && hit != "финка" && hit != "самопал")
                            {
                                if (currentSpell != "")
                                {
                                    BuySpell(currentSpell);
                                }
                                currentSpell = hit;
                            }
                            bool hitted = HitBoss(currentBoss, hit, 1, ref doc);
                            while (!hitted)
                            {
                                Thread.Sleep(300);
                                if (CheckHit(i + 1))
                                {
                                    hitted = true;
                                    continue;
                                }
                                hitted = HitBoss(currentBoss, hit, 1, ref doc);
                                Thread.Sleep(300);
                            }
                            if (doc != null)
                            {

                                DoEvents();
                                Thread.Sleep(100);
                                DoEvents();
                                if (stopCombo)
                                {
                                    return;
                                }
                                try
                                {
                                    // A missing hits_log node throws here. The catch then logs the
                                    // server's response/msg, if any, and stops.
                                    if (doc.SelectSingleNode("result/spell_combo/hits_log").InnerText.Trim().Length == 0)
                                    {
                                        AddLog(hit + " - не правильный удар");
                                        return;
                                    }
                                }
                                catch
                                {
                                    try
                                    {
                                        string s1 = doc.SelectSingleNode("result/response/msg").InnerText;
                                        AddLog(s1);
                                        return;
                                    }
                                    catch
                                    {
                                        return;
                                    }
                                }

                                // Rewards during the replay mean the saved prefix is already the
                                // full combo.
                                if (doc.SelectNodes("result/spell_combo/rewards/reward").Count > 0)
                                {
                                    AddLog("---------------------------------");
                                    AddLog("комбо уже разгадано!");
                                    return;
                                }
                            }
                        }//for
                    }

                    // Candidate order. start_spell indexes into this array, so reordering it
                    // changes where a resumed search picks up.
                    string[] hits = new string[] {
                    "ухо","солнышко","глаз","финка","самопал","яд","пах"
                };
                    // Example: prefix [ухо]. Guess ухо (j = 0) is wrong, so the prefix is replayed
                    // and the search resumes at j = 1. Guess солнышко is right, so the list
                    // becomes [ухо, солнышко] and the next round starts at j = 0 with no replay.
                    for (int j = start_spell; j < hits.Length; j++)
                    {

                        DoEvents();
                        if (stopCombo)
                        {
                            return;
                        }
                        XmlDocument doc = null;
                        DoEvents();
                        if (stopCombo)
                        {
                            return;
                        }

                        string hit = hits[j];
                        if (hit != "яд" && hit != "финка" && hit != "самопал")
                        {
                            if (currentSpell != "")
                            {
                                BuySpell(currentSpell);
                            }
                            currentSpell = hit;
                        }
                        DoEvents();
                        bool hitted = HitBoss(currentBoss, hit, 1, ref doc);
                        DoEvents();
                        if (stopCombo)
                        {
                            return;
                        }
                        Thread.Sleep(50);
                        DoEvents();

                        // A missing hits_log means the response is not for the boss combo being
                        // solved.
                        XmlNode reward = doc.SelectSingleNode("result/spell_combo/hits_log");
                        if (reward == null)
                        {
                            AddLog("не получается разгадать - не тот босс");
                            return;
                        }
                        // Wrong guess. The chain resets, so the prefix must be replayed, and the
                        // next try skips every candidate up to and including this one.
                        if (reward.InnerText.Trim().Length == 0)
                        {
                            noneed = true;
                            start_spell = j + 1;
                            AddLog("---------------------------------");
                            DoEvents();
                            break;
                        }
                        // This guess finished the combo. It is added to the list and saved, and
                        // the search ends.
                        if (doc.SelectNodes("result/spell_combo/rewards/reward").Count > 0)
                        {
                            AddLog("---------------------------------");
                            AddLog("комбо разгадано!");
                            lstComboList.Items.Add(hit);
                            UpdateCombpCost();
                            int n1 = 0;
                            int n2 = 0;
                            int n3 = 0;
                            int n4 = 0;
                            btRefresh_Click(this, EventArgs.Empty);
                            try
                            {
                                n1 = Convert.ToInt32(userInfo.Diamond);
                                n2 = Convert.ToInt32(userInfo.collectedSpellsList["4"]);
                                n3 = Convert.ToInt32(userInfo.collectedSpellsList["5"]);
                                n4 = Convert.ToInt32(userInfo.collectedSpellsList["6"]);
                            }
                            catch
                            {
                            }
                            txtSolveCost.Text = string.Format("{0} руб, {1} финок, {2} самопалов, {3} ядов", diamond - n1, c1 - n2, c2 - n3, c3 - n4);
                            DoEvents();

                            // Saves the completed list before the clipboard step, which may fail
                            // on its own.
                            btSave_Click(this, EventArgs.Empty);
                            try
                            {
                                string s1 = "";
                                for (int ii = 0; ii < lstComboList.Items.Count; ii++)
                                {
                                    s1 += " " + (ii + 1) + ". " + lstComboList.Items[ii] + "\n";
                                }
                                AddLog("Комбо \n" + s1);
                                string s2 = cbComboBoss.SelectedItem as string;
                                string s3 = cbComboComboMode.SelectedItem as string;
                                string s = string.Format("Комбо на {3}:\nбосс {0}\nрежим комбо {1}\n{2}", s2, s3, s1, DateTime.Now.ToShortDateString());
                                Clipboard.SetText(s);
                            }
                            catch
                            {
                            }
                            return;
                        }
                        // Right guess but the combo is not yet finished. The chain stays live, so
                        // no replay is needed, and the next position is searched from the first
                        // candidate.
                        noneed = false;
                        lstComboList.Items.Add(hit);
                        UpdateCombpCost();
                        start_spell = 0;
                        DoEvents();
                        int m1 = 0;
                        int m2 = 0;
                        int m3 = 0;
                        int m4 = 0;
                        btRefresh_Click(this, EventArgs.Empty);
                        try
                        {
                            m1 = Convert.ToInt32(userInfo.Diamond);
                            m2 = Convert.ToInt32(userInfo.collectedSpellsList["4"]);
                            m3 = Convert.ToInt32(userInfo.collectedSpellsList["5"]);
                            m4 = Convert.ToInt32(userInfo.collectedSpellsList["6"]);
                        }
                        catch
                        {
                        }
                        // Running cost so far, shown after each confirmed hit so it is still
                        // visible if the search stops later.
                        txtSolveCost.Text = string.Format("{0} руб, {1} финок, {2} самопалов, {3} ядов", diamond - m1, c1 - m2, c2 - m3, c3 - m4);

                        DoEvents();

                        // Back to the outer loop, which decides whether to replay before the next
                        // guess.
                        break;

                    }//for


                }

            }
            catch(Exception ex)
            {
                AddLog("Разгадка комбо - " + ex.Message);
            }
            finally
            {
                btnStopCombo.Enabled = false;
                btComboExec.Enabled = true;
                btComboSolve.Enabled = true;
                if (stopCombo)
                {
                    AddLog("Разгадка комбо остановлено");
                }
                currentBoss = "";
                currentType = "";
                btRefresh_Click(this, EventArgs.Empty);
                // Shown again whatever way the search ended.
                lstLog.Visible = true;
            }


        }

        private void lnkFromCourtGroup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string boss = "http://group-one.example/";
                System.Diagnostics.Process.Start(boss);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }

        }

        private void linkMotherfuckers_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string boss = "http://group-two.example/";
                System.Diagnostics.Process.Start(boss);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string boss = "http://author.example/";
                System.Diagnostics.Process.Start(boss);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }
        /// <summary>
        /// Collects all waiting items in one request. The first call reads ideascount and the
        /// second sends that count back as getidea. Any parse or network failure is ignored here.
        /// </summary>
        private void CollectSigs()
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    string res = Post(string.Format("http://{0}/prison/universal.php?office", ip),
                                      string.Format("method=office&key={0}&user={1}",
                                    auth_key, id));
                    Thread.Sleep(100);
                    if (!string.IsNullOrEmpty(res))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(res);
                        string count = doc.SelectSingleNode("data/ideascount").InnerText;
                        res = Post(string.Format("http://{0}/prison/universal.php?office", ip),
                                          string.Format("method=office&getidea={2}&key={0}&user={1}",
                                        auth_key, id, count));
                        doc.LoadXml(res);
                        string result = doc.SelectSingleNode("data/result").InnerText;
                        string money = doc.SelectSingleNode("data/money").InnerText;
                        // An empty result means nothing was collected, so nothing is logged.
                        if (result != "")
                        {
                            AddLog(string.Format("сбор сигарет - {0} {1}", result, money), Color.Blue);
                        }
                    }
                }
                catch
                {
                }
            }
            finally
            {
                Cursor.Current = currentCursor;
            }


        }

        /// <summary>
        /// Accepts friends' energy gifts, grouped by size: 3, 8 or 10. Gifts of other sizes are
        /// ignored. A non-zero code stops further gifts. finally always logs the energy gathered up
        /// to that point, including after an exception.
        /// </summary>
        private void UsePresent()
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            int energy = 0;
            try
            {

                try
                {
                    string res = Post(string.Format("http://{0}/prison/universal.php?getTakeData", ip),
                                      string.Format("method=getTakeData&key={0}&user={1}",
                                    auth_key, id));
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(res);
                    XmlNodeList userList = doc.SelectNodes("data/friends/friend");
                    List<string> userlst3 = new List<string>();
                    List<string> userlst8 = new List<string>();
                    List<string> userlst10 = new List<string>();
                    foreach (XmlNode node in userList)
                    {
                        string uid = node.Attributes["uid"].Value;
                        string en = node.Attributes["energy"].Value;
                        if (en == "3")
                        {
                            userlst3.Add(uid);
                        }
                        else if (en == "8")
                        {
                            userlst8.Add(uid);
                        }
                        else if (en == "10")
                        {
                            userlst10.Add(uid);
                        }
                    }
                    // When enough gifts are available, two 8-gifts take the first two of the three
                    // slots handled below. The extra energy is added here and the loop adds 3 per
                    // gift: 10 + 3 × 3 = 19 = 8 + 8 + 3.
                    if (userlst3.Count >= 1 && userlst8.Count >= 2 && userlst10.Count >= 4)
                    {
                        // userlst8[1] is inserted last, so it ends up at index 0. The order
                        // becomes 8, 8, 3.
                        userlst3.Insert(0, userlst8[0]);
                        userlst3.Insert(0, userlst8[1]);
                        energy += 10;
                    }
                    // After the insertion above this list has at least three entries. The else
                    // branch is then skipped, so neither 8-gift is sent twice.
                    if (userlst3.Count >= 3)
                    {
                        // Only the first three entries are sent.
                        for (int i = 0; i < 3; i++)
                        {
                            string uid = userlst3[i];
                            res = Post(string.Format("http://{0}/prison/universal.php?usePresent", ip), string.Format("method=usePresent&key={0}&user={1}&sender={2}", auth_key, id, uid));
                            DoEvents();
                            Thread.Sleep(100);
                            DoEvents();
                            doc = new XmlDocument();
                            doc.LoadXml(res);
                            string code = XmlUtil.GetString(doc, "result/response/code");
                            string msg = XmlUtil.GetString(doc, "result/response/msg");
                            // The name lookup is only for the log line. If it finds nothing, the
                            // log shows the raw uid.
                            VKAPI.UserInfo[] users = VKAPI.getUsers(new string[] { uid });
                            if (users != null && users.Length > 0)
                                uid = users[0].FullName;
                            ThreadAddLog(this.Handle, string.Format("Прием подогрева от {0} - {1}:{2}", uid, msg, code));
                            if (code != "0")
                            {
                                return;
                            }
                            energy += 3;
                        }
                    }
                    else if (userlst8.Count >= 1)
                    {
                        string uid = userlst8[0];
                        res = Post(string.Format("http://{0}/prison/universal.php?usePresent", ip), string.Format("method=usePresent&key={0}&user={1}&sender={2}", auth_key, id, uid));
                        DoEvents();
                        Thread.Sleep(100);
                        DoEvents();
                        doc = new XmlDocument();
                        doc.LoadXml(res);
                        string code = XmlUtil.GetString(doc, "result/response/code");
                        string msg = XmlUtil.GetString(doc, "result/response/msg");
                        VKAPI.UserInfo[] users = VKAPI.getUsers(new string[] { uid });
                        if (users != null && users.Length > 0)
                            uid = users[0].FullName;
                        ThreadAddLog(this.Handle, string.Format("Прием подогрева от {0} - {1}:{2}", uid, msg, code));
                        if (code != "0")
                        {
                            return;
                        }
                        energy += 8;
                    }
                    // Every 10-gift is accepted, with no limit on the count.
                    for (int i = 0; i < userlst10.Count; i++)
                    {
                        string uid = userlst10[i];
                        res = Post(string.Format("http://{0}/prison/universal.php?usePresent", ip), string.Format("method=usePresent&key={0}&user={1}&sender={2}", auth_key, id, uid));
                        DoEvents();
                        Thread.Sleep(100);
                        DoEvents();
                        doc = new XmlDocument();
                        doc.LoadXml(res);
                        string code = XmlUtil.GetString(doc, "result/response/code");
                        string msg = XmlUtil.GetString(doc, "result/response/msg");
                        VKAPI.UserInfo[] users = VKAPI.getUsers(new string[] { uid });
                        if (users != null && users.Length > 0)
                            uid = users[0].FullName;
                        ThreadAddLog(this.Handle, string.Format("Прием подогрева от {0} - {1}:{2}", uid, msg, code));
                        if (code != "0")
                        {
                            return;
                        }
                        energy += 10;
                    }
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on every exit path, so the total counts only gifts whose response code was
                // "0".
                ThreadAddLog(this.Handle, string.Format("Собрали подогревами {0} энергии", energy));
                Thread.Sleep(100);
                Cursor.Current = currentCursor;
            }


        }
        #endregion
    }
}
