/*
 * Automates a player's routine actions against the game server. Every request is a form-encoded
 * POST to universal.php on the host in ip, carrying auth_key and id, and the reply is read either
 * as XML or as JSON converted to XML by JSONHelper. btnCollect_Click runs the chosen daily jobs in
 * a fixed order: vote replies, tasks, presents, profits, offers, gifts, a refresh, and the daily
 * bonus last. The other handlers drive tomb-event runs: each run is repeated while the alarm level
 * allows, and the alarm or energy can be bought back between runs. Shared state includes userInfo,
 * CurrentSchedule, EventList and the form's check boxes.
 */
#region

using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Common;

#endregion

namespace BossManager
{
    #region

    #endregion

    public partial class MainForm : Form
    {
        #region Check Users Tasks

        /// <summary>
        /// Reads the user's job list from data/jobs/job and acts on unfinished jobs whose count is
        /// below their amount. Job "6" sets the collide counter to the remaining number and starts
        /// a collide, then returns, so no later job in the list is looked at. Job "2" sends its
        /// remaining number to ProcessVote2Queue. Any failure is swallowed, and the cursor is
        /// restored in finally.
        /// </summary>
        private void CheckUsersTasks()
        {
            // The wait cursor is kept until finally, so it is reset even when the request or the
            // parsing throws.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string result = Post(string.Format("http://{0}/prison/universal.php?getUsersTasks", ip),
                                     string.Format("method=getUsersTasks&key={0}&user={1}", auth_key, id));
                var headerDoc = new XmlDocument();
                headerDoc.LoadXml(result);
                XmlNodeList usTasks = headerDoc.SelectNodes("data/jobs/job");
                foreach (XmlNode usTask in usTasks)
                {
                    string ustId = XmlUtil.GetString(usTask, "id");
                    // A missing count reads as 0, so a job with no progress yet counts as fully
                    // remaining.
                    int usCount = XmlUtil.GetInt(usTask, "count", 0);
                    int usPrized = XmlUtil.GetInt(usTask, "amount");
                    // The collide job is only taken when btnCollide is enabled; otherwise the loop
                    // goes on to the remaining jobs.
                    if ((ustId == "6") && (usCount < usPrized) && btnCollide.Enabled)
                    {
                        // For example, amount 10 and count 3 give a collide count of 7.
                        nCollideCount.Value = usPrized - usCount;
                        btnCollide_Click(this, EventArgs.Empty);
                        return;
                    }
                    if ((ustId == "2") && (usCount < usPrized))
                    {
                        ProcessVote2Queue(usPrized - usCount);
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
        }
        #endregion

        #region SendPresent
        /// <summary>
        /// Sends the selected present to up to 50 friends listed by the server, in one sendPresent
        /// request. Recipients are taken in server order, the user's own id is left out, and
        /// nothing is sent when the list ends up empty.
        /// </summary>
        private void SendPresent()
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                PresentType selPresent = cbPresentType.SelectedItem as PresentType;
                // With no present type chosen in the combo box, type "5" is used.
                string selPresentType = selPresent == null ? "5" : selPresent.id;
                string result = Post(string.Format("http://{0}/prison/universal.php?getPresentsData", ip),
                                     string.Format("method=getPresentsData&key={0}&user={1}", auth_key, id));
                var headerDoc = new XmlDocument();
                headerDoc.LoadXml(result);
                var uids = new List<string>();
                
                var usersFull = VKAPI.getUsers(new[] {id})[0];
                
                XmlNodeList uidNodes = headerDoc.SelectNodes("data/friends/uid");
                foreach (XmlNode uidNode in uidNodes)
                {
                    string uid = uidNode.InnerText;
                    // The user's own id may appear in the friends list, so it is filtered out
                    // here.
                    if (uid != id) uids.Add(uid);
                }


                // The count is capped at 50 so that only the first 50 friends are sent in one
                // request; a shorter list is sent whole.
                int cnt = 50;
                if (uids.Count < 50) cnt = uids.Count;

                string regular = "";
                // The ids are joined with commas; with friends a, b and c the recipients value is
                // "a,b,c".
                for (int i = 0; i < cnt; i++)
                {
                    if (regular != "") regular += ",";
                    regular += uids[i];
                }
                if (cnt > 0)
                {
                    // In the format string, {3} is the present id and {2} the recipient list, so
                    // the argument order differs from the field order.
                    result = Post(string.Format("http://{0}/prison/universal.php?sendPresent", ip),
                                  string.Format(
                                      "method=sendPresent&key={0}&user={1}&present_id={3}&recipients={2}",
                                      auth_key, id, regular, selPresentType));

                    Thread.Sleep(100);
                    ThreadAddLog(Handle, "Отправка подогревов", Color.Violet);
                }
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        } 
        #endregion
        #region Reply to vote

        /// <summary>
        /// Thread body started by ReplyToVote; obj must be the form's window handle boxed as
        /// IntPtr, which is then used for ThreadAddLog. Reads the vote log and answers each voter
        /// with the same vote, then logs how many replies succeeded. The inner catch swallows
        /// request and parse errors, so only a failed cast or cursor access reaches
        /// OnThreadException.
        /// </summary>
        public void ReplyToVoteThreadStart(object obj)
        {
            try
            {
                var handle = (IntPtr)obj;
                Cursor oldCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try {

                   // The user's full name is sent as username with every reply.
                   var userInfo =  VKAPI.getUsers(new [] {id})[0];
                                    string result = Post(string.Format("http://{0}/prison/universal.php?votes.getLog", ip),
                                         string.Format("method=votes.getLog&key={0}&user={1}", auth_key, id));
                    // The vote log comes back as JSON; after conversion each entry sits under
                    // root/item.
                    var headerDoc = JSONHelper.ConvertJSONToXML(result);
                                              
                        string []racers = null;
                    // During a chest race, any uid listed on a line of txtUIDList gets no reply.
                    if (chkDoChestRace.Checked)
                           racers = txtUIDList.Lines;

                    int vCount = 0;
                    XmlNodeList usTasks = headerDoc.SelectNodes("root/item");
                    foreach (XmlNode usTask in usTasks)
                    {

                        string from_uid = XmlUtil.GetString(usTask, "uid");
                        string vote = XmlUtil.GetString(usTask, "vote");
                        // DoEvents is called between requests so the UI can process messages
                        // during a long log.
                        DoEvents();
                      
                        if (racers != null && racers.Contains(from_uid))
                        {

                            continue;
                        }
                                    // With the "5 only" option on, votes other than "5" are
                                    // skipped.
                                    if ((vote != "5" && chkReply5VoteOnly.Checked))
                                        continue;


                                    // The voter's own vote value is sent back unchanged, with
                                    // model_id 1 and sex 0 fixed.
                                    result = Post(string.Format("http://{0}/prison/universal.php?voteForFriend", ip),
                                         string.Format(
                                            "method=voteForFriend&key={0}&user={1}&username={2}&model_id=1&friend_uid={3}&vote={4}&sex=0",
                                            auth_key, id, userInfo.FullName, from_uid, vote));
                       
                        
                        
                        DoEvents();
                        // An empty reply is skipped without parsing and is not counted.
                        if (String.IsNullOrEmpty(result))
                            continue;
                        var doc = new XmlDocument();

                        doc.LoadXml(result);
                        XmlUtil.GetString(doc, "result/response/msg");
                        var code = XmlUtil.GetString(doc, "result/response/code");

                        // Only replies whose result/response/code is "0" count as answered.
                        if (code == "0")
                            vCount++;


                    }
                    ThreadAddLog(handle, String.Format("Ответили на события {0} раз",vCount),Color.Tomato);
                }
                catch
                {
                }
                finally
                {
                    Cursor.Current = oldCursor;
                }
            }
            catch(Exception ex)
            {
                OnThreadException(ex, "ReplyToVoteThreadStart");
            }
        }



        /// <summary>
        /// Starts the vote replies on a background thread, passing the window handle. If an earlier
        /// reply thread is still running, nothing new is started, so at most one runs at a time.
        /// </summary>
        private void ReplyToVote()
        {
            if (trReplyToVote != null && trReplyToVote.IsAlive) return;

            trReplyToVote = new Thread(ReplyToVoteThreadStart); 
            trReplyToVote.Start(this.Handle);
        } 
        #endregion

        #region CollectDailyBonus

        /// <summary>
        /// Claims the next day of the daily bonus, but only when userInfo says it is ready. The
        /// count sent is the number of past claims plus one; with 2 claims so far it sends count=3
        /// and logs day 3.
        /// </summary>
        private void CollectDailyBonus()
        {
            if (!userInfo.dailyBonusReady) return;
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string result = Post(
                    string.Format("http://{0}/prison/universal.php?dailyBonus.claim", ip),
                    string.Format("method=dailyBonus.claim&key={0}&user={1}&count={2}"
                                  , auth_key, id, userInfo.dailyBonusClaims + 1));
                Thread.Sleep(100);
                // An empty reply leaves userInfo unchanged, so the same day can be claimed again
                // later.
                if (String.IsNullOrEmpty(result)) return;
                XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
                string code = XmlUtil.GetString(doc, "root/code");

                // Only success clears the ready flag and advances the counter, which stops the
                // same day from being claimed twice in a session; any other code is only logged.
                if (code == "0")
                {
                    ThreadAddLog(Handle, string.Format("Дневной бонус - {0}-й день: ok", userInfo.dailyBonusClaims + 1),
                                 Color.DarkSeaGreen);
                    userInfo.dailyBonusReady = false;
                    userInfo.dailyBonusClaims++;
                }
                else
                {
                    ThreadAddLog(Handle,
                                 string.Format("Дневной бонус - {0}-й день: code:{1}", userInfo.dailyBonusClaims + 1,
                                               code), Color.DarkSeaGreen);
                }
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        } 
        #endregion
        #region Collect Toilet

        /// <summary>
        /// Collects toilet paper and logs the server's message from result/response/msg. A message
        /// of "error" is not logged, and any failure, including a missing node, is swallowed.
        /// </summary>
        private void CollectToilet()
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string result = Post(
                    string.Format("http://{0}/prison/universal.php?collectToiletPaper", ip),
                    string.Format("method=collectToiletPaper&key={0}&user={1}", auth_key, id));
                Thread.Sleep(100);
                if (String.IsNullOrEmpty(result)) return;
                
                var doc = new XmlDocument();
                
                  doc.LoadXml(result);
                string msg = doc.SelectSingleNode("result/response/msg").InnerText;
                Color clr = Color.Blue;
                if (msg != "error")
                {
                    AddLog(string.Format("сбор туалетки - {0}", msg),
                           clr);
                }
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        } 
        #endregion
        #region Buy Action

        /// <summary>
        /// Fetches the current special offer, logs its text, price and rewards, and accepts it. A
        /// reply of "null" means there is no offer.
        /// </summary>
        private void BuyAction()
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string result = Post(
                    string.Format("http://{0}/prison/universal.php?getSpecialOffer", ip),
                    string.Format("method=getSpecialOffer&key={0}&user={1}", auth_key, id));
                Thread.Sleep(100);
                if (String.IsNullOrEmpty(result)) return;
                if (result == "null")
                    return;
                // The offer JSON becomes XML under root/offer, with price, text, id and
                // rewards/item children.
                XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
                string offerId = XmlUtil.GetString(doc, "root/offer/id");
                string text = XmlUtil.GetString(doc, "root/offer/text");

                XmlNode xn = doc.SelectSingleNode("root/offer/price");

                string sPrice="цена: ";
                // Each child of price is named after a currency, so the price line reads like
                // "цена: name(value) " for each currency.
                foreach (XmlNode xc in xn.ChildNodes)
                {
                    string priceType = xc.Name;
                    string priceValue = xc.InnerText;
                    sPrice += String.Format("{0}({1}) ",priceType, priceValue);
                }

                XmlNodeList xnList = doc.SelectNodes("root/offer/rewards/item");
                string sReward = "подогрев: ";
                foreach (XmlNode xnX in xnList)
                {
                    string rewardType = XmlUtil.GetString(xnX, "type");
                    string rewardValue = XmlUtil.GetString(xnX, "value");
                    sReward += String.Format("{0}({1}) ", rewardType, rewardValue);
                }

                // Nothing is logged or bought unless the offer has an id.
                if (!String.IsNullOrEmpty(offerId))
                {
                    Color clr = Color.Red;

                    AddLog(String.Format("Акция от барыги №{0}", offerId), clr);
                    AddLog(String.Format("Барыга говорит: {0}", text), clr);
                    AddLog(sPrice, Color.DarkRed);
                    AddLog(sReward, Color.DarkRed);
                    result = Post(
                        string.Format("http://{0}/prison/universal.php?acceptSpecialOffer", ip),
                        string.Format("method=acceptSpecialOffer&key={0}&user={1}&offer_id={2}", auth_key, id, offerId));

                    // The accept call succeeds only when the reply is exactly the text "true";
                    // anything else is logged as a failure.
                    if (result != "true")
                    {
                        AddLog(String.Format("Акция от барыги: какой-то облом"), clr);
                    }
                    else
                    {
                        AddLog(String.Format("Акция от барыги: закуплена"), clr);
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
        } 
        #endregion
        #region Collect Profit
        /// <summary>
        /// Collects building profits when available and discards the time-to-profit value.
        /// </summary>
        private bool CollectProfit()
        {
            TimeSpan st = new TimeSpan();
            return CollectProfit(ref st);
        }

        /// <summary>
        /// Returns the number of seconds until the buildings yield profit, taken from
        /// data/timetoprofit. It returns 0 when data/love is not "0", and Int32.MaxValue when the
        /// reply is empty or any step throws, such as a missing node or a non-numeric value.
        /// </summary>
        private int GetTimeToProfit()
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string result = Post(string.Format("http://{0}/prison/universal.php?getAllBuildingsRewardsInfo", ip),
                                     string.Format("method=getAllBuildingsRewardsInfo&key={0}&user={1}", auth_key, id));
                // This wait is 200 ms, while CollectProfit waits 100 ms after the same request.
                Thread.Sleep(200);
                if (!String.IsNullOrEmpty(result))
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(result);
                    string ttp = doc.SelectSingleNode("data/timetoprofit").InnerText;
                    string money = doc.SelectSingleNode("data/money").InnerText;
                    string rating = doc.SelectSingleNode("data/rating").InnerText;
                    string love = doc.SelectSingleNode("data/love").InnerText;
                    var ittp = Convert.ToInt32(ttp);

                    if (love != "0")
                        return 0;
                    return ittp;                    
                }
                return Int32.MaxValue;
            }
            catch
            {
                return Int32.MaxValue;
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Reads the profit state and, when money is waiting, collects it and logs the amounts.
        /// timeSpan receives the time to profit whenever the first reply parses. Returns true only
        /// after a collection; an empty reply, money "0" or any exception returns false.
        /// </summary>
        private bool CollectProfit(ref TimeSpan timeSpan)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string result = Post(string.Format("http://{0}/prison/universal.php?getAllBuildingsRewardsInfo", ip),
                                     string.Format("method=getAllBuildingsRewardsInfo&key={0}&user={1}", auth_key, id));
                Thread.Sleep(100);
                if (!String.IsNullOrEmpty(result))
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(result);
                    string ttp = doc.SelectSingleNode("data/timetoprofit").InnerText;
                    string money = doc.SelectSingleNode("data/money").InnerText;
                    string rating = doc.SelectSingleNode("data/rating").InnerText;
                    string love = doc.SelectSingleNode("data/love").InnerText;
                    var ittp = Convert.ToInt32(ttp);
                    // A TimeSpan tick is 100 ns, so 10,000,000 ticks make one second; timetoprofit
                    // 3725 gives 1:02:05.
                    var ts = new TimeSpan(10000000L * ittp);
                    timeSpan = ts;

                    // A money of "0" means nothing is ready yet: the countdown is logged and no
                    // collect request is sent.
                    if (money == "0")
                    {
                        // Only the hours, minutes and seconds are shown; whole days are not part
                        // of the text.
                        AddLog(String.Format("до прибыли - {0}:{1:00}:{2:00}", ts.Hours, ts.Minutes,
                                             ts.Seconds), Color.Red);

                        return false;
                    }

                    result = Post(string.Format("http://{0}/prison/universal.php?getAllBuildingsRewards", ip),
                                  string.Format("method=getAllBuildingsRewards&key={0}&user={1}", auth_key, id));

                    // The same XmlDocument is reused, and LoadXml replaces its contents with the
                    // collect reply.
                    doc.LoadXml(result);
                    string msg = doc.SelectSingleNode("data/response/msg").InnerText;
                    // The logged amounts come from the collect reply, not from the info request.
                    money = doc.SelectSingleNode("data/money").InnerText;
                    rating = doc.SelectSingleNode("data/rating").InnerText;
                    love = doc.SelectSingleNode("data/love").InnerText;

                    ThreadAddLog(Handle,
                                 String.Format("Собрано {0} сигарет {1} авторитета {2} уважения", money, rating, love),
                                 Color.Blue);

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
                Cursor.Current = oldCursor;
            }
        } 
        #endregion
        /// <summary>
        /// Runs every job whose check box is on, in the order below. The vote replies run on their
        /// own thread, so they may still be working while the later jobs start.
        /// </summary>
        private void btnCollect_Click(object sender, EventArgs e)
        {
           
            if (chkReplyToVote.Checked)
            {
                ReplyToVote();
                if (chkReply5VoteOnly.Checked)
                {
                   // The task check runs only when both vote replies and the "5 only" option are
                   // on.
                   CheckUsersTasks();
                }
            }
            if (chkSendPresent.Checked)
            {
                SendPresent();
            }
            if (chkCollectSigs.Checked)
            {
                CollectSigs();
            }
           
            // Profit is not collected while a chest race is enabled.
            if (chkCollectMoney.Checked && !chkDoChestRace.Checked)
            {
                CollectProfit();
            }
            if (chkPlaySlotGame.Checked)
            {
                SlotGamePlay();
            }
            if (chkBuyAction.Checked)
            {
                BuyAction();
            }

            if (chkByeChestSets.Checked)
            {
                ByeChestSets();
            }

            
            if (chkUsePresent.Checked)
            {
                UsePresent();
            }
            if (chkAutoAcceptEventGift.Checked)
            {
                AcceptPlayerEvent();
                
            }
            // The friends list is restored on every run, whatever options are set.
            RestoreFriendsList();
            // A refresh follows when any job that changes the player's stats was selected.
            if (chkCollectDailyBonus.Checked || chkPlaySlotGame.Checked || chkCollectSigs.Checked || chkCollectMoney.Checked || chkBuyAction.Checked || chkUsePresent.Checked)
                btRefresh_Click(this, EventArgs.Empty);
            
            
            
            
           // The daily bonus runs last, after the refresh.
           if (chkCollectDailyBonus.Checked) CollectDailyBonus();

           
           

        }

        /// <summary>
        /// Fetches the player's events and accepts each unclaimed gift event of type
        /// viral1EventStudentGift. A failure to list events is logged and ends the method. A
        /// failure on one gift is logged and the loop goes on to the next. There is no catch here,
        /// so exceptions pass to the caller; only the cursor is restored.
        /// </summary>
        private void AcceptPlayerEvent()
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string result = Post(string.Format("http://{0}/prison/universal.php?getPlayerEvents", ip),
                                string.Format("method=getPlayerEvents&key={0}&user={1}", auth_key, id));
                Application.DoEvents();
                XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
                string code = XmlUtil.GetString(doc, "root/code");
                XmlUtil.GetString(doc, "root/msg");
                if (code != "0")
                {
                    ThreadAddLog(Handle, "Ошибка получения списка событий", Color.DarkRed);
                    return ;
                }

                Thread.Sleep(200);
                XmlNodeList items = doc.SelectNodes("root/events/item");
                if (items!=null)
                {
                    
                    foreach (XmlNode xnX in items)
                    {
                        string type= XmlUtil.GetString(xnX, "type");
                        if (type != "viral1EventStudentGift")continue;
                        string state = XmlUtil.GetString(xnX, "state");
                        // Only events with state "0" are accepted; other states are skipped.
                        if (state != "0")continue;

                        string eventid = XmlUtil.GetString(xnX, "id");
                        string student = XmlUtil.GetString(xnX, "student");
                        // The student's user record is fetched only to show their name in the log.
                        var ui = VKAPI.getUser(student);

                        result = Post(string.Format("http://{0}/prison/universal.php?acceptPlayerEvent", ip),
                                     string.Format("method=acceptPlayerEvent&key={0}&user={1}&event={2}", auth_key, id, eventid));
                        Thread.Sleep(200);
                        doc = JSONHelper.ConvertJSONToXML(result);
                        code = XmlUtil.GetString(doc, "root/code");
                        XmlUtil.GetString(doc, "root/msg");
                        if (code != "0")
                        {
                            ThreadAddLog(Handle, String.Format("{0}: ошибка получения подгона",ui.FullName), Color.DarkRed);
                            continue;
                        }
                        ThreadAddLog(Handle, String.Format("{0}: получен подгон",ui.FullName), Color.Blue);
                    }
                }

            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// Buys a reset of the alarm for the current schedule's event launch on the current map.
        /// Returns true and refreshes only when the server answers code "0". Returns false when
        /// there is no launch for CurrentSchedule.id, the entry is null, or the server refuses; the
        /// server message is logged in every case where a request was sent.
        /// </summary>
        private bool ResetTumbAlart()
        {
           

            if (userInfo.eventLaunchList.ContainsKey(CurrentSchedule.id))
            {
                UserInfo.PlayerEventLaunch pel = userInfo.eventLaunchList[CurrentSchedule.id];
                if (pel != null)
                {
                    string result = Post(string.Format("http://{0}/prison/universal.php?events.buyAlarm", ip),
                                          string.Format("method=events.buyAlarm&key={0}&user={1}&mapId={2}&launchId={3}",
                                              auth_key, id, CurrentSchedule.CurrentMap.map, pel.id));
                    XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
                    string code = XmlUtil.GetString(doc, "root/code");
                    string msg = XmlUtil.GetString(doc, "root/msg");
                    ThreadAddLog(Handle, String.Format("Сброс палева:{0}", msg), Color.DarkRed);
                    if (code == "0")
                    {
                        btRefresh_Click(this, EventArgs.Empty);
                        return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Buys back energy for the current launch. The price sent is 2 by default and 1 when
        /// pdEvent has coffee left and the coffee option is on; the log names coffee for 1 and soap
        /// for 2. On code "0" it calls UpdatePD and returns true, otherwise false.
        /// </summary>
        private bool RestorePDEnergy()
        {
           

            if (userInfo.eventLaunchList.ContainsKey(CurrentSchedule.id))
            {
                int coffPrice = 2;
                if (pdEvent != null && pdEvent.coffee >0 && chkPDUseCoffee.Checked )
                    coffPrice = 1;



                UserInfo.PlayerEventLaunch pel = userInfo.eventLaunchList[CurrentSchedule.id];
                if (pel != null)
                {
                    string result = Post(string.Format("http://{0}/prison/universal.php?events.buyPDPVEEnergy", ip),
                                         string.Format("method=events.buyPDPVEEnergy&key={0}&user={1}&price={2}&launchId={3}",
                                                       auth_key, id, coffPrice, pel.id));
                    XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
                    string code = XmlUtil.GetString(doc, "root/code");
                    string msg = XmlUtil.GetString(doc, "root/msg");
                    ThreadAddLog(Handle, String.Format("Восстановили дыхалку за {1}:{0}", msg, coffPrice == 1 ? "кофе" : "мыло"), Color.DarkRed);
                    if (code == "0")
                    {
                        UpdatePD();
                        return true;
                    }

                }

            }
            return false;
        }

        /// <summary>
        /// Works like RestorePDEnergy but for the collection event. Coffee depends on
        /// collectionPVPEvent and its own check box, the request uses buyCollectionPVEEnergy, and
        /// on success UpdateCollectionPVP is called.
        /// </summary>
        private bool RestorePVPCollectEnergy()
        {
           
            if (userInfo.eventLaunchList.ContainsKey(CurrentSchedule.id))
            {
                int coffPrice = 2;
                if (collectionPVPEvent != null && collectionPVPEvent.coffee > 0 && chkCollectionPVPUseCoffee.Checked)
                    coffPrice = 1;
                UserInfo.PlayerEventLaunch pel = userInfo.eventLaunchList[CurrentSchedule.id];
                if (pel != null)
                {
                    string result = Post(string.Format("http://{0}/prison/universal.php?events.buyCollectionPVEEnergy", ip),
                                          string.Format("method=events.buyCollectionPVEEnergy&key={0}&user={1}&price={2}&launchId={3}",
                                              auth_key, id, coffPrice, pel.id));
                    XmlDocument doc = JSONHelper.ConvertJSONToXML(result);
                    string code = XmlUtil.GetString(doc, "root/code");
                    string msg = XmlUtil.GetString(doc, "root/msg");
                    ThreadAddLog(Handle, String.Format("Восстановили дыхалку за {1}:{0}", msg, coffPrice == 1 ? "кофе" : "мыло"), Color.DarkRed);
                    if (code == "0")
                    {
                        UpdateCollectionPVP();
                        return true;
                    }

                }

            }
            return false;
        }

        private void btnResetTumbAlart_Click(object sender, EventArgs e)
        {
            ResetTumbAlart();  
        }

        private void btnRestorePVPCollectEnergy_Click(object sender, EventArgs e)
        {
            RestorePVPCollectEnergy();
        }

        private void btnRestorePDEnergy_Click(object sender, EventArgs e)
        {
            RestorePDEnergy();
        }



        /// <summary>
        /// Runs the tomb event once, then nTomb more times, resetting the alarm before each extra
        /// run. With nTomb 3 this makes four runs and three resets. The loop stops early when a
        /// reset fails. bPackedTomb is set while the runs are under way and cleared in finally.
        /// </summary>
        private void btnExecTombN_Click(object sender, EventArgs e)
        {

            bPackedTomb = true;
            if (!IsTombPVP) return;
            if (CurrentSchedule.CurrentMap == null) return;

            try
            {
                ThreadAddLog(Handle, "Начали чифирить отработку", Color.DarkBlue);
                btnExecTomb_Click(this, EventArgs.Empty);
                // With nTomb at 0 only the first run happens, and the progress bar is not touched.
                if (nTomb.Value == 0) return;

                prTombPVP.Maximum = (long)nTomb.Value;
                prTombPVP.Minimum = 0;
                for (int i = 0; i < nTomb.Value; i++)
                {
                    // The progress bar shows which extra run is under way, from 1 up to nTomb, and
                    // is set back to 0 after the loop.
                    prTombPVP.Value = i + 1;

                    if (!ResetTumbAlart())
                    {
                        ThreadAddLog(Handle, "Неудалось сбросить палево", Color.DarkRed);
                        break;
                    }
                    btnExecTomb_Click(this, EventArgs.Empty);
                    
                }
                
                prTombPVP.Value = 0;
            }
            finally
            {
                bPackedTomb = false;
                ThreadAddLog(Handle, "Завершили чифирить отработку", Color.DarkBlue);
            }
        }

        /// <summary>
        /// Traverses the map repeatedly while the current alarm level is 92 or less. The level is
        /// estimated as the launch's stored alarm minus one unit for each secondsPerUnit elapsed
        /// since dtAlarm. The method returns without logging when the event is not a tomb PvP,
        /// there is no map, or there is no launch entry.
        /// </summary>
        private void btnExecTomb_Click(object sender, EventArgs e)
        {
            if (!IsTombPVP) return;
            if (CurrentSchedule.CurrentMap == null) return;
            if (!userInfo.eventLaunchList.ContainsKey(CurrentSchedule.id)) return;
            UserInfo.PlayerEventLaunch pel = userInfo.eventLaunchList[CurrentSchedule.id];
            if (pel == null) return;


            var ts = DateTime.Now - pel.dtAlarm;
            // Integer division: restoreLength 600 and restoreAmount 10 give 60 seconds per unit.
            int secondsPerUnit = EventList[CurrentSchedule.eventId].restoreLength /
                              EventList[CurrentSchedule.eventId].restoreAmount;
            // For example, alartm 95 with 180 s elapsed and 60 s per unit gives 95 - 3 = 92, which
            // still allows a run.
            int palevo = pel.alartm - ((int)ts.TotalSeconds / secondsPerUnit);

            if (palevo > 92) return;
            ThreadAddLog(Handle, "Начали отработку", Color.Blue);
            while (true)
            {

                // The entry is read again on each pass, so the check uses whatever the dictionary
                // holds after the last refresh.
                pel = userInfo.eventLaunchList[CurrentSchedule.id];
                ts = DateTime.Now - pel.dtAlarm;
                secondsPerUnit = EventList[CurrentSchedule.eventId].restoreLength /
                              EventList[CurrentSchedule.eventId].restoreAmount;
                palevo = pel.alartm - ((int)ts.TotalSeconds / secondsPerUnit);


                if (palevo > 92) break;
                // The loop also ends when AutoTraversMap reports false.
                if (!AutoTraversMap()) break;
                // After each traversal the data is refreshed and the schema is redrawn, and
                // messages are pumped so the form stays responsive.
                btRefresh_Click(this, EventArgs.Empty);
                tumbPVPSchema.Invalidate();
                
                DoEvents();
               
                Application.DoEvents();

                Thread.Sleep(100);
            }
            ThreadAddLog(Handle, "Закончили отработку", Color.Blue);
        }
    }
}
