/*
 * Implements the main form's game actions. It loads a saved attack queue from XML into the boss
 * list and plays the card mini-game on a worker thread through init, play, cheat and finish
 * requests, in that order. It also exports the friend list, buys spells, matches and energy (once
 * or repeatedly on a worker thread), retreats from a battle, starts and claims the chest race,
 * loads and runs city missions, rotates a vote list and starts a chosen boss battle. Every server
 * call goes through Post with the ip, auth_key and id fields. Responses are read as XML, or as
 * JSON converted to XML, through XmlUtil. The cityInfoMap cache is shared: LoadMissions fills it
 * and DoCityAction updates the cached missions in place.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using ADOX;
using System.Xml;
using System.Threading;
using System.Security.Cryptography;
using Common;
using System.Xml.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;

namespace BossManager
{
    public partial class MainForm 
    {
        /// <summary>
        /// Turns each data/bossQueue/boss element of pbmattacklist.xml into a BossQueue item in
        /// listBox1. If the file is missing, the method does nothing at all, and the cursor and
        /// button state are left untouched.
        /// </summary>
        private void btnLoadAttackList_Click(object sender, EventArgs e)
        {
            // The relative file name is resolved against the process's current directory, not the
            // executable's folder.
            if (!File.Exists("pbmattacklist.xml")) return;

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load("pbmattacklist.xml");

                // Without this option, loaded items are added to whatever the list already holds.
                if (chkBossClearQueueBefore.Checked)
                    listBox1.Items.Clear();

                var children = doc.SelectNodes("data/bossQueue/boss");
                // Adding to the top walks the nodes backwards and inserts each one at index 0, so
                // the file order is kept. For nodes A, B, C: C is inserted, then B goes in front
                // of it, then A, giving A, B, C ahead of the existing items.
                if (chkBossAddToTopQueue.Checked)
                {
                    for (int i = children.Count - 1; i >= 0; i--)
                    {
                        XmlNode child = children[i];
                        string sid = child.Attributes["id"].Value;
                        string smode = child.Attributes["mode"].Value;
                        // Enum.Parse throws for a mode that is not a BattleMode name. The empty
                        // catch then stops loading at this node, and items already inserted stay
                        // in the list.
                        BattleMode mode = (BattleMode)Enum.Parse(typeof(BattleMode), smode);
                        string guildMode = XmlUtil.GetAttributeString(child, "guild_mode");
                        // Only the exact lowercase text "true" enables guild mode. A missing
                        // attribute or any other text gives false.
                        bool guild_mode = (guildMode == "true") ? true : false;

                        // The name "-" is only a placeholder. It is replaced below for the "boss"
                        // and "node" types, and any other type keeps it.
                        BossQueue boss = new BossQueue(sid, "-", mode, guild_mode);
                        boss.type = XmlUtil.GetAttributeString(child, "type");
                        // A missing type attribute defaults to "boss", so older files without the
                        // attribute still resolve names through BossInfoList.
                        if (boss.type == null) boss.type = "boss";
                        // The three repeat flags follow the same rule as guild_mode: only an exact
                        // "true" sets them.
                        boss.repeat1 = "true" == XmlUtil.GetAttributeString(child, "repeat1");
                        boss.repeat2 = "true" == XmlUtil.GetAttributeString(child, "repeat2");
                        boss.repeat3 = "true" == XmlUtil.GetAttributeString(child, "repeat3");

                        if (boss.type == "boss")
                        {
                            // Any exception from this lookup or from reading the name lands in the
                            // empty catch, which ends loading at this node.
                            BossInfo info = BossInfoList[sid];
                            boss.name = info.name;
                        }
                        else if (boss.type == "node")
                        {
                            DungeonNode node = DungeonNodeList[sid];
                            boss.name = node.name;
                        }
                        listBox1.Items.Insert(0, boss);
                    }
                }
                else
                {
                    foreach (XmlNode child in children)
                    {
                        // In this branch the element text becomes the initial name. It is still
                        // overwritten below for the "boss" and "node" types.
                        string name = child.InnerText;

                        string sid = child.Attributes["id"].Value;
                        string smode = child.Attributes["mode"].Value;
                        string guildMode = XmlUtil.GetAttributeString(child, "guild_mode");
                        bool guild_mode = (guildMode == "true") ? true : false;

                        BattleMode mode = (BattleMode)Enum.Parse(typeof(BattleMode), smode);
                        BossQueue boss = new BossQueue(sid, name, mode, guild_mode);
                        boss.type = XmlUtil.GetAttributeString(child, "type");
                        if (boss.type == null) boss.type = "boss";
                        boss.repeat1 = "true" == XmlUtil.GetAttributeString(child, "repeat1");
                        boss.repeat2 = "true" == XmlUtil.GetAttributeString(child, "repeat2");
                        boss.repeat3 = "true" == XmlUtil.GetAttributeString(child, "repeat3");

                        if (boss.type == "boss")
                        {
                            BossInfo info = BossInfoList[sid];
                            boss.name = info.name;
                        }
                        else if (boss.type == "node")
                        {
                            DungeonNode node = DungeonNodeList[sid];
                            boss.name = node.name;
                        }
                        // Items are appended here, so the file order is kept after the existing
                        // entries.
                        listBox1.Items.Add(boss);
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // This runs even after a failed parse, so the cursor is always restored. The clear
                // button is enabled only if the list ended up with items.
                Cursor.Current = oldCursor;
                btClearFList.Enabled = listBox1.Items.Count > 0;
            }

        }

        /// <summary>
        /// Returns true when a card game can be played now. If canPlay is nonzero, no purchase is
        /// made. If canPlay is 0 and FreeGameOnly is set, it logs and returns false. Otherwise it
        /// buys a game with cardGameBuy and succeeds only when data/result is 0. An empty response
        /// also gives false. Invalid XML makes LoadXml throw to the caller.
        /// </summary>
        public bool cardGameInit(bool FreeGameOnly)
        {
            string response = Post(String.Format("http://{0}/prison/universal.php?cardGameInit", ip),
                 String.Format("method=cardGameInit&key={0}&user={1}",
                 auth_key, id));

            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);
                XmlNode node = doc.SelectSingleNode("data");
                if (node != null)
                {
                    // A missing canPlay counts as 0. That means "no free game", so the purchase
                    // path is taken unless only free games are allowed.
                    int canPlay = XmlUtil.GetInt(node, "canPlay", 0);
                    int gamePrice = XmlUtil.GetInt(node, "gamePrice", 1);

                    if (canPlay == 0)
                    {
                        if (FreeGameOnly)
                        {
                            ThreadAddLog(Handle, "Сегодня уже играли в карты", Color.Purple);
                            return false;
                        }
                        response = Post(String.Format("http://{0}/prison/universal.php?cardGameBuy", ip),
                            String.Format("method=cardGameBuy&key={0}&user={1}",
                            auth_key, id));

                        if (!String.IsNullOrEmpty(response))
                        {
                            doc = new XmlDocument();
                            doc.LoadXml(response);

                            int result = XmlUtil.GetInt(doc, "data/result", -1);
                            int diamondsLeft = XmlUtil.GetInt(doc, "data/diamondsLeft", 0);
                            return (result == 0);
                        }
                    }
                    else
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Deals a hand and returns both cards and the remaining cheat count, or null on failure.
        /// The defaults "" and -1 act as markers: any missing field, or a result other than "0",
        /// gives null. PlayCard treats null as the end of the game.
        /// </summary>
        public CardGameStatus cardGamePlay()
        {
            string response = Post(String.Format("http://{0}/prison/universal.php?cardGamePlay", ip),
                 String.Format("method=cardGamePlay&key={0}&user={1}",
                 auth_key, id));
            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);

                string result = XmlUtil.GetString(doc, "data/result", "");
                if (result != "0")
                    return null;

                CardGameStatus status = new CardGameStatus();
                status.cardLeft = XmlUtil.GetString(doc, "data/game/cardLeft", "");
                status.cardRight = XmlUtil.GetString(doc, "data/game/cardRight", "");
                status.cheatsLeft = XmlUtil.GetInt(doc, "data/game/cheatsLeft", -1);

                if (status.cardLeft == "" || status.cardRight == "" || status.cheatsLeft == -1)
                    return null;

                return status;
            }
            return null;
        }

        /// <summary>
        /// Redraws one card, chosen by the card argument; PlayCard passes "l" or "r". The response
        /// is checked the same way as in cardGamePlay, so null means the cheat failed or the data
        /// was incomplete.
        /// </summary>
        public CardGameStatus cardGameCheat(string card)
        {
            string response = Post(String.Format("http://{0}/prison/universal.php?cardGameCheat", ip),
                 String.Format("method=cardGameCheat&card={2}&key={0}&user={1}",
                 auth_key, id, card));

            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);

                string result = XmlUtil.GetString(doc, "data/result", "");
                if (result != "0")
                    return null;

                CardGameStatus status = new CardGameStatus();
                status.cardLeft = XmlUtil.GetString(doc, "data/game/cardLeft", "");
                status.cardRight = XmlUtil.GetString(doc, "data/game/cardRight", "");
                status.cheatsLeft = XmlUtil.GetInt(doc, "data/game/cheatsLeft", -1);

                if (status.cardLeft == "" || status.cardRight == "" || status.cheatsLeft == -1)
                    return null;

                return status;
            }
            return null;
        }

        /// <summary>
        /// Closes the current game on the server. True only when data/result is "0". An empty
        /// response gives false.
        /// </summary>
        public bool cardGameFinish()
        {
            string response = Post(String.Format("http://{0}/prison/universal.php?cardGameFinish", ip),
                 String.Format("method=cardGameFinish&key={0}&user={1}",
                 auth_key, id));

            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);

                string result = XmlUtil.GetString(doc, "data/result", "");
                if (result == "0")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Plays one game. It returns 0 when cardGameInit refuses (no game left, or none free), 1
        /// when the game ended without the target combo, and 2 when both Left and Right equal
        /// combo. While cheats remain, it redraws the left card until it matches, then the right
        /// one.
        /// </summary>
        public int PlayCard(bool FreeGameOnly, string combo)
        {

            if (cardGameInit(FreeGameOnly) == false)
                return 0; //all plays are over

            CardGameStatus status = cardGamePlay();
            // The combo "ничего" plays one hand without cheating, finishes at once and returns 1,
            // so the caller goes on to the next game.
            if (combo == "ничего")
            {
                cardGameFinish();
                if (status != null)
                    ThreadAddLog(Handle, String.Format("Выпала комбинация: {0}{1} - {2}{3}", status.MLeft, status.Left, status.MRight, status.Right));
                return 1;
            }
            int result = 1; //next play
            while (status != null && status.cheatsLeft > 0)
            {
                if (status == null)
                {
                    ThreadAddLog(Handle, "Ошибка при игре в карты");
                }
                // If redrawing the left card fails (null), it tries the right card once. If that
                // also fails, status is null and the loop ends.
                if (status.Left != combo)
                {
                    status = cardGameCheat("l");
                    if (status == null)
                        status = cardGameCheat("r");
                }
                else
                    if (status.Right != combo)
                        status = cardGameCheat("r");
                    else
                    {
                        // Example: with combo "K", a hand of 7/K with 2 cheats redraws the left
                        // card. If that gives K/K with 1 cheat left, the next pass reaches this
                        // branch and returns 2.
                        result = 2; //we get combo
                        break;
                    }
            }
            // When the final cheat makes the match, cheatsLeft reaches 0 and the loop exits before
            // its own check. This test still reports the combo.
            if (status != null && status.Left == combo && status.Right == combo)
                result = 2; //the last cheat got the combo
            // The game is finished on every path after a successful init, even when status became
            // null.
            cardGameFinish();
            if (status != null)
                ThreadAddLog(Handle, String.Format("Подобрана комбинация: {0}{1} - {2}{3}", status.MLeft, status.Left, status.MRight, status.Right));
            return result;
        }

        /// <summary>
        /// Starts the card worker for a single free game. The count is forced to 1 and true is
        /// passed, so cardGameInit never buys a game. It returns at once if a card worker is still
        /// running.
        /// </summary>
        public void FreeCardPlay()
        {
            if (trCardPlay != null && trCardPlay.IsAlive)
                return;
            ThreadAddLog(Handle, "Бесплатная игра в карты", Color.Aquamarine);
            nCardCount.Value = 1;
            cbCardCombo.Enabled = false;
            nCardCount.Enabled = false;
            btnCardPlay.Enabled = false;

            trCardPlay = new Thread(new ParameterizedThreadStart(CardPlayThreadStart));
            trCardPlay.Start(true);

        }

        //thread start
        public void CardPlayThreadStart(object obj)
        {
            // obj is the boxed FreeGameOnly flag passed to Thread.Start. The outer try sends
            // exceptions from the finally block to OnThreadException.
            try
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // With a count of 0, the method returns early. The finally block still runs
                    // and re-enables the controls.
                    int steps = (int)nCardCount.Value;
                    if (steps == 0) return;

                    string combo = cbCardCombo.SelectedItem as string;

                    prCardPlay.Minimum = 0;
                    prCardPlay.Maximum = steps;

                    // Each step plays one game, and the progress bar shows step i+1 of steps. A
                    // result of 2 (combo found) or 0 (no game available) stops the loop. A result
                    // of 1 continues.
                    for (int i = 0; i < steps; i++)
                    {
                        prCardPlay.Value = i + 1;
                        DoEvents();
                        int res = PlayCard((bool)obj, combo);
                        if (res == 2)
                        {
                            ThreadAddLog(Handle, "Комбинация подобрана!", Color.Aquamarine);
                            break;
                        }
                        else if (res == 0)
                            break;
                    }
                }
                catch
                {
                }
                finally
                {
                    // This re-enables the controls disabled by FreeCardPlay or btnCardPlay_Click
                    // and resets the progress bar, whether the loop ended normally or by an
                    // exception.
                    ThreadAddLog(Handle, "Игра в карты - закончили", Color.Aquamarine);
                    cbCardCombo.Enabled = true;
                    nCardCount.Enabled = true;
                    btnCardPlay.Enabled = true;
                    prCardPlay.Value = 0;
                    Cursor.Current = oldCursor;
                    ThreadRefreshParam(Handle);
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "CardPlayThreadStart");
            }
        }

        /// <summary>
        /// Starts the card worker for nCardCount games. It passes false, so cardGameInit may buy a
        /// game once free play is used up.
        /// </summary>
        private void btnCardPlay_Click(object sender, EventArgs e)
        {
            if (trCardPlay != null && trCardPlay.IsAlive)
                return;

            ThreadAddLog(Handle, "Начали игру в карты", Color.Aquamarine);

            cbCardCombo.Enabled = false;
            nCardCount.Enabled = false;
            btnCardPlay.Enabled = false;

            trCardPlay = new Thread(new ParameterizedThreadStart(CardPlayThreadStart));
            trCardPlay.Start(false);
        }


        /// <summary>
        /// Writes the uid of every friend in lstFriends to the chosen file, using Windows code page
        /// 1251. Filter 1 writes one uid per line. Filter 2 writes one vk.com profile link per
        /// line. Filter 3 writes VK mention markup [idN|Full Name]. Any other choice writes one
        /// comma-separated line, such as 1,2,3.
        /// </summary>
        private void btnExportUserList_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = "только uid (*.txt)|*.txt|ссылки (*.txt)|*.txt|ссылки вк (*.txt)|*.txt|All files (*.*)|*.*";
            sf.FilterIndex = 1;
            sf.RestoreDirectory = true;
            if (sf.ShowDialog() == DialogResult.OK)
            {
                Stream myStream;
                if ((myStream = sf.OpenFile()) != null)
                {
                    StreamWriter sw = new StreamWriter(myStream, Encoding.GetEncoding(1251));
                    bool first = true;
                    foreach (ListViewItem item in lstFriends.Items)
                    {
                        VKAPI.UserInfo info = item.Tag as VKAPI.UserInfo;
                        switch (sf.FilterIndex)
                        {
                            case 1:
                                sw.WriteLine(info.uid);
                                break;
                            case 2:
                                sw.WriteLine("http://vk.com/id{0}", info.uid);
                                break;
                            case 3:
                                sw.WriteLine("[id{0}|{1}]", info.uid, info.FullName);
                                break;
                            default:
                                // The first flag keeps a comma from being written before the first
                                // uid.
                                sw.Write(((first) ? "" : ",") + info.uid);
                                first = false;
                                break;
                        }
                    }
                    sw.Close();
                    myStream.Close();
                }
            }
        }

        /// <summary>
        /// Buys the selected spell the given number of times, then refreshes. A count of 0 sends
        /// nothing and skips the refresh.
        /// </summary>
        private void btnBuySpell_Click(object sender, EventArgs e)
        {
            string spell = cbSpell.SelectedItem as string;
            int count = (int)nSpellCount.Value;
            if (count > 0)
            {
                BuySpell(spell, count);
                btRefresh_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Buys nGreenMatch matches (slot game energy). The response is JSON converted to XML, and
        /// root/error is logged. The refresh runs even when the response is empty.
        /// </summary>
        private void btnGreenMatchBuy_Click(object sender, EventArgs e)
        {
            int count = (int)nGreenMatch.Value;
            string response = Post(String.Format("http://{0}/prison/universal.php?slotGame.buyEnergy", ip),
                String.Format("method=slotGame.buyEnergy&key={0}&user={1}&amount={2}",
                auth_key, id, count));

            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
                string code = XmlUtil.GetString(doc, "root/code");
                string errorMsg = XmlUtil.GetString(doc, "root/error");
                AddLog(String.Format("Покупка спичек:{0} : {1}", count, errorMsg));
            }
            DoEvents();
            btRefresh_Click(this, EventArgs.Empty);

        }

        /// <summary>
        /// Like btnBuySpell_Click, but for the selected DefenseSpellValue. A count of 0 skips both
        /// the purchase and the refresh.
        /// </summary>
        private void btnBuyDefenseSpell_Click(object sender, EventArgs e)
        {
            DefenseSpellValue spell = cbDefenseSpells.SelectedItem as DefenseSpellValue;
            int count = (int)nDefenseSpell.Value;
            if (count > 0)
            {
                BuyDefenseSpell(spell, count);
                btRefresh_Click(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Makes one shop purchase of goods energy2, goods_id 1, and logs the text of the root
        /// result element. Invalid XML throws to the caller.
        /// </summary>
        void PayEnergy()
        {
            string response = Post(String.Format("http://{0}/prison/universal.php?shop", ip),
                String.Format("method=shop&key={0}&user={1}&goods=energy2&goods_id=1",
                auth_key, id));
            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);
                response = XmlUtil.GetString(doc, "result");
                AddLog(String.Format("Чифирнули: {0}", response));
            }

        }

        /// <summary>
        /// Makes the same purchase as PayEnergy, but swallows any exception. The refresh runs only
        /// when a response arrived.
        /// </summary>
        private void btnPuyEnergy_Click(object sender, EventArgs e)
        {
            try
            {
                string response = Post(String.Format("http://{0}/prison/universal.php?shop", ip),
                    String.Format("method=shop&key={0}&user={1}&goods=energy2&goods_id=1",
                    auth_key, id));
                if (!String.IsNullOrEmpty(response))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(response);
                    response = XmlUtil.GetString(doc, "result");
                    AddLog(String.Format("Чифирнули: {0}", response));
                    btRefresh_Click(this, EventArgs.Empty);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Worker thread that buys energy nPayEnergy times. actionTimerAction(false) runs once
        /// before the first purchase and again after each one. A result other than "1" stops the
        /// loop. An empty response does not stop it, so the next purchase is still tried.
        /// </summary>
        public void PayEnergyActionThreadStart(object obj)
        {
            try
            {
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    int steps = (int)nPayEnergy.Value;
                    if (steps == 0)
                        return;

                    prPayEnergyAction.Minimum = 0;
                    prPayEnergyAction.Maximum = steps;
                    actionTimerAction(false);
                    for (int i = 0; i < steps; i++)
                    {
                        prPayEnergyAction.Value = i + 1;
                        DoEvents();

                        string response = Post(String.Format("http://{0}/prison/universal.php?shop", ip),
                            String.Format("method=shop&key={0}&user={1}&goods=energy2&goods_id=1",
                            auth_key, id));
                        if (!String.IsNullOrEmpty(response))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(response);
                            response = XmlUtil.GetString(doc, "result");
                            AddLog(String.Format("Чифирнули: {0}", response));
                            // Here "1" counts as success, while other requests in this class use
                            // "0".
                            if (response != "1")
                                break;
                        }

                        actionTimerAction(false);
                    }
                }
                catch
                {
                }
                finally
                {
                    // This re-enables the controls that btnPuyEnergyAction_Click disabled and
                    // resets the progress bar, however the loop ended.
                    ThreadAddLog(Handle, "Закончили чифирить зону", Color.Aquamarine);
                    nPayEnergy.Enabled = true;
                    btnPuyEnergyAction.Enabled = true;
                    prPayEnergyAction.Value = 0;
                    Cursor.Current = oldCursor;
                    ThreadRefreshParam(Handle);
                }
            }
            catch (Exception ex)
            {
                OnThreadException(ex, "PayEnergyActionThreadStart");
            }
        }

        private void btnPuyEnergyAction_Click(object sender, EventArgs e)
        {
            if (trPayEnergyAction != null && trPayEnergyAction.IsAlive)
                return;


            ThreadAddLog(Handle, "Начали чифирить зону", Color.Aquamarine);
            // Pumps messages so the log entry appears before the blocking mission load.
            Application.DoEvents();
            // Clearing the cache makes the next city lookups fetch fresh CityInfo from the server
            // instead of reusing stale mission ticks.
            cityInfoMap.Clear();
            LoadMissions(); //missions need to be loaded before pay energy

            nPayEnergy.Enabled = false;
            btnPuyEnergyAction.Enabled = false;

            trPayEnergyAction = new Thread(new ParameterizedThreadStart(PayEnergyActionThreadStart));
            trPayEnergyAction.Start(false);

        }

        /// <summary>
        /// Asks the server to abandon the current battle and logs the code from result/response. If
        /// the response has no result/response node, nothing is logged and no refresh happens.
        /// </summary>
        void RetreatBattle(bool refreshAfter)
        {
            string response = Post(String.Format("http://{0}/prison/universal.php?retreatBattle", ip),
                 String.Format("method=retreatBattle&key={0}&user={1}",
                 auth_key, id));
            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);
                XmlNode node = doc.SelectSingleNode("result/response");
                if (node != null)
                {
                    string code = node.SelectSingleNode("code").InnerText;
                    AddLog("Слив боя:" + code);
                    if (refreshAfter)
                        btRefresh_Click(this, EventArgs.Empty);
                }
            }

        }
        private void btnRetreatBattle_Click(object sender, EventArgs e)
        {
            // Requires explicit confirmation, because retreating gives up the current battle.
            if (DialogResult.Yes == MessageBox.Show("Вы уверены, что хотите слить бой?", "Boss manager", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                RetreatBattle(true);
            }
        }

        /// <summary>
        /// Reloads chest race data and shows when profit can be collected. Int32.MaxValue leaves
        /// the label unchanged. 0 means collect now. Any other value is added to the local time: 90
        /// seconds at 12:00:00 shows 12:01:30.
        /// </summary>
        private void btnChestRaceRefresh_Click(object sender, EventArgs e)
        {
            LoadChestRaceData();
            int secs = GetTimeToProfit();
            if (secs == Int32.MaxValue)
                return;
            if (secs != 0)
            {
                lblTimeBeforeProfit.Text = String.Format("Сбор прибыли - в {0}", DateTime.Now.AddSeconds(secs).ToString("HH:mm:ss"));
            }
            else
                lblTimeBeforeProfit.Text = "Прибыль уже можно собирать.";


        }

        /// <summary>
        /// Accepts the chest race and returns code and msg through the ref parameters. It returns
        /// true only when code is "0". On an exception or an empty response, it returns false and
        /// leaves code and msg as the caller set them.
        /// </summary>
        public bool ChestRaceStart(ref string code, ref string msg)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string response = Post(String.Format("http://{0}/prison/universal.php?chestRace.accept", ip),
                 String.Format("method=chestRace.accept&key={0}&user={1}",
                 auth_key, id));
                // Waits 100 ms after each request, before the response is parsed.
                System.Threading.Thread.Sleep(100);
                if (!String.IsNullOrEmpty(response))
                {
                    XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
                    code = XmlUtil.GetString(doc, "root/code");
                    msg = XmlUtil.GetString(doc, "root/msg");
                    return (code == "0");
                }
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            return false;
        }

        private void btnChestRaceStart_Click(object sender, EventArgs e)
        {
            string code = "";
            string msg = "";
            // The success flag is ignored; the log shows code and msg, which stay empty if no
            // response arrived.
            ChestRaceStart(ref code, ref msg);

            AddLog(String.Format("Начало заруба: {0}: {1}", code, msg));

        }

        /// <summary>
        /// Same pattern as ChestRaceStart, but for chestRace.claim and with a 200 ms wait.
        /// </summary>
        private bool ChestRaceClaim(ref string code, ref string msg)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string response = Post(String.Format("http://{0}/prison/universal.php?chestRace.claim", ip),
                 String.Format("method=chestRace.claim&key={0}&user={1}",
                 auth_key, id));
                System.Threading.Thread.Sleep(200);
                if (!String.IsNullOrEmpty(response))
                {
                    XmlDocument doc = JSONHelper.ConvertJSONToXML(response);
                    code = XmlUtil.GetString(doc, "root/code");
                    msg = XmlUtil.GetString(doc, "root/msg");
                    return (code == "0");
                }
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            return false;
        }


        private void btnChestRaceClaim_Click(object sender, EventArgs e)
        {
            string code = "";
            string msg = "";
            // As with the start button, only code and msg are logged; the return value is not
            // used.
            ChestRaceClaim(ref code, ref msg);

            AddLog(String.Format("Получение награды: {0}: {1}", code, msg));
        }

        /// <summary>
        /// Returns the seven missions of a city and sets c to the City found in cbCities. Prison
        /// cities at night get the second seven; all others get the first seven. It returns null
        /// when no city has that id, or on any exception. The returned missions come from the
        /// cached CityInfo, and DoCityAction matches them by reference.
        /// </summary>
        protected CityInfo.Mission[] LoadMissions(string cityId, bool bNight, ref City c)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                foreach (City city in cbCities.Items)
                {
                    if (city.id == cityId)
                    {
                        CityInfo info = null;
                        if (!cityInfoMap.ContainsKey(cityId))
                        {
                            string response = Post(String.Format("http://{0}/prison/universal.php?getCityInfo", ip),
                                String.Format("method=getCityInfo&key={0}&user={1}&city={2}", auth_key, id, city.id));
                            // A one-second pause follows each city info request. Cached cities
                            // skip both the request and the pause.
                            System.Threading.Thread.Sleep(1000);
                            XmlDocument doc = new XmlDocument();
                            doc.LoadXml(response);
                            info = new CityInfo(doc);
                            // DoCityAction reads cityInfoMap[city.id] without checking for it, so
                            // every city used there must already be cached here.
                            cityInfoMap.Add(cityId, info); //very important!
                        }
                        else
                            info = cityInfoMap[cityId];

                        int startOffset = 0;
                        int mastery = info.mastery;
                        if (city.type == "prison")
                        {
                            if (bNight) //prison has missions only in the darktime
                            {
                                int darkMastery = info.darkMastery;
                                // With an offset of 7, result slots 0..6 map to missions 7..13.
                                // Without it, they map to missions 0..6.
                                startOffset = 7;
                            }
                        }
                        CityInfo.Mission[] result = new CityInfo.Mission[7];
                        for (int k = 0; k < 7; k++)
                        {
                            CityInfo.Mission mis = info.missions[k + startOffset];
                            result[k] = mis;
                        }
                        c = city;
                        return result;
                    }
                }
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
            return null;
        }

        /// <summary>
        /// Runs one mission. If energy is below necessaryEnergy, it sets ret to false and returns 0
        /// without a request. Otherwise it returns the energy reported by the server, or 0 if the
        /// field is missing. An empty response returns the input energy unchanged, with ret still
        /// true.
        /// </summary>
        protected int DoCityAction(City city, CityInfo.Mission mission, int energy, ref bool ret)
        {
            ret = true;
            if (energy < mission.necessaryEnergy)
            {
                ret = false;
                return 0;
            }


            string response = Post(String.Format("http://{0}/prison/universal.php?doCityAction", ip),
                 String.Format("method=doCityAction&key={0}&user={1}&city={2}&action_id={3}&action_type=3",
                 auth_key, id, city.id, mission.id));
            System.Threading.Thread.Sleep(200);
            if (string.IsNullOrEmpty(response))
                return energy;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(response);
            int energy1 = XmlUtil.GetInt(doc, "data/energy", 0);
            string err = XmlUtil.GetString(doc, "data/error/msg");

            // A drop in energy is taken as proof that the action counted. Ticks are only added
            // while the mission is not yet full.
            if (mission.completeTick < mission.allTick)
                if (energy1 < energy)
                {
                    // Example: with allTick 5, completeTick 4 and energy falling from 100 to 90,
                    // completeTick becomes 5. If this is mission 6, mastery rises and missions
                    // 0..6 start again from 0 ticks.
                    mission.completeTick++;
                    if (mission.completeTick == mission.allTick)
                    {
                        //сместилась мастерство - обновить
                        CityInfo info = cityInfoMap[city.id];
                        if (ReferenceEquals(mission, info.missions[6]))
                        {
                            ++info.mastery;
                            for (int i = 0; i < 7; i++)
                                info.missions[i].completeTick = 0;
                        }
                        // Only cities with 14 missions have the night set. Finishing mission 13
                        // raises darkMastery and resets ticks for 7..13.
                        if (info.missions.Count == 14)
                            if (ReferenceEquals(mission, info.missions[13]))
                            {
                                ++info.darkMastery;
                                for (int i = 7; i < 14; i++)
                                    info.missions[i].completeTick = 0;
                            }

                    }
                }

            // Results are checked for every non-empty response, and any data/error/msg is logged
            // afterwards.
            CheckCityActionResults(doc);
            if (!string.IsNullOrEmpty(err))
                ThreadAddLog(Handle, err);
            return energy1;
        }
        /// <summary>
        /// Looks up a city's display name in cbCities. Returns an empty string when no city has the
        /// id.
        /// </summary>
        public string GetCityName(string cityId)
        {
            foreach (City city in cbCities.Items)
                if (city.id == cityId)
                    return city.name;
            return "";
        }

        /// <summary>
        /// Writes to the log and the chest race status label, then pumps messages so the label
        /// repaints during long loops.
        /// </summary>
        public void ChestRaceLog(string text, Color color)
        {
            ThreadAddLog(Handle, text, color);
            lblChestRaceStatus.Text = text;
            DoEvents();
        }
        public void ChestRaceLog(string text)
        {
            ThreadAddLog(Handle, text);
            lblChestRaceStatus.Text = text;
            DoEvents();
        }

        /// <summary>
        /// Votes for friends listed in txtUIDList until count votes succeed or every uid has been
        /// tried once. Each tried uid moves to the end of the list, whatever the result. Writing
        /// the list back means the next call starts with untried uids. Example: A,B,C,D with count
        /// 2, where A and C succeed and B fails, becomes D,A,B,C.
        /// </summary>
        public void ProcessVote2Queue(int count)
        {
            if (count <= 0) return;
            string[] uids = txtUIDList.Lines;
            // Nothing is sent unless the list holds at least count lines.
            if (uids.Length < count) return;

            // Fetches the current user's profile, because VoteForFriend is passed this user's full
            // name.
            VKAPI.UserInfo info = VKAPI.getUsers(new string[] { id })[0];
            string vote = "2";

            List<string> queue = new List<string>();
            foreach (string uid in uids)
                queue.Add(uid);

            {
                int success = 0;
                int queueCount = queue.Count;
                for (int i = 0; i < queueCount; ++i)
                {
                    string uid = queue[0];
                    queue.RemoveAt(0);
                    queue.Add(uid);

                    // A null code is neither a success nor a failure, but the uid has already been
                    // moved to the end.
                    string code = VoteForFriend(info.FullName, uid, vote);
                    if (code != null)
                    {
                        if (code == "0")
                            success++;
                        if (success >= count) break;
                    }
                }

                string strNewUids = "";
                foreach (string uid in queue)
                {
                    if (strNewUids.Length > 0)
                        strNewUids += "\r\n";
                    strNewUids += uid;
                }
                txtUIDList.Text = strNewUids;
            }
        }


        /// <summary>
        /// Attacks the boss selected for the chest race in simple mode. Boss ids 2, 3 and 4 use
        /// combo 4, 7 and 10; all others use 0. On code "0", it records the attack and sets
        /// currentBoss and currentType for later battle handling. Without a selection, nothing is
        /// sent.
        /// </summary>
        public void StartBossForChestRace()
        {
            BossInfo boss = cbChestRaceBoss.SelectedItem as BossInfo;
            if (boss == null)
                return;
            string bossId = boss.id;
            string mode = "simple";
            string combo = "0";
            if (bossId == "2") combo = "4";
            else if (bossId == "3") combo = "7";
            else if (bossId == "4") combo = "10";
            AddLog(String.Format("Нападаем на босса {0}", boss.name));
            string response = Post(String.Format("http://{0}/prison/universal.php?startBattle", ip),
                 String.Format("method=startBattle&mode={3}&combo={4}&buff=0&boss_id={2}&key={0}&user={1}&guild_mode=0&choice=p&type=boss",
                 auth_key, id, bossId, mode, combo));
            if (!String.IsNullOrEmpty(response))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(response);
                XmlNode node = doc.SelectSingleNode("result/response");
                if (node != null)
                {
                    string code = node.SelectSingleNode("code").InnerText;
                    string msg = node.SelectSingleNode("msg").InnerText;
                    AddLog(boss.name + ": " + msg + " : " + code);
                    if (code == "0")
                    {
                        BossAttackCount(bossId);
                        currentBoss = bossId;
                        currentType = "boss";
                    }
                }
            }
        }

    }
}
