/*
 * Keeps a per-member, per-day record of guild members' damage, builds text reports from it, and
 * posts paged reports to a group wall. GuildCheck is fed game XML responses: "battle" screens add
 * newly seen friend-event damage, and "boss" screens overwrite the day's figure from the battle
 * rating and then fold it into the day's running total. All damage dates are taken on a raid day
 * that starts at the configured check window, so a window running past midnight still counts as
 * one day. The shared guilDamageCheckList is persisted to guildcheck.xml through
 * LoadDamageInfoCheck and SaveDamageInfoCheck, and the report, sum and lookup methods read from
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Common;
using System.Collections.Concurrent;
namespace BossManager
{
    public partial class MainForm : Form
    {
        #region декларации

        private void btnReportToGroup_Click(object sender, EventArgs e)
        {
            // Login is attempted only once per session. After a success, isVKLogin stays true and
            // later clicks skip the login.
            if (isVKLogin == false)
            {
                isVKLogin = VKAPI.Login();
            }
            // A failed login ends the click, so no report is built or posted.
            if (isVKLogin == false)
            {
                return;
            }

            // Its result is ignored. When the sync server is unset or unreachable, members keep
            // their current fake and count values and the report is still built.
            LoadSyncXML();

            // Setting ListViewItemSorter re-sorts the list at once. The renumbering below
            // therefore follows the order produced by GuildListItemComparer(7).
            this.lstGuildList.ListViewItemSorter = new GuildListItemComparer(7);
            int order = 1;
            foreach (ListViewItem item in this.lstGuildList.Items)
            {
                item.Text = (order++).ToString();
            }

            // Each element is the full text of one report page.
            List<String> page = new List<string>();
            int startPos = 1;
            int linesPerPage = (int)nLinesPerReportPage.Value;
            int pageNum = 1;
            String pageContent = null;
            // Pages are requested until ReportToGroup returns null. linesPerPage goes by ref, so
            // startPos advances by however many lines that call reports it used. With 20 lines per
            // page, pages start at 1, 21, 41, ... unless the callee changes the count.
            do
            {
                String suffix = "";
                // The first page gets an empty suffix, and later pages get their number: "", "2",
                // "3", ...
                if (pageNum > 1)
                {
                    suffix = string.Format("{0}", pageNum);
                }
                pageContent = ReportToGroup(startPos, ref linesPerPage, suffix);
                if (pageContent != null)
                {
                    page.Add(pageContent);
                    pageNum++;
                    startPos += linesPerPage;
                }
            } while (pageContent != null);
            #region публикация на стену

            // Nothing is posted when no page was produced or wall posting is switched off.
            if (chkPublicInWall.Checked && page.Count > 0)
            {
                String docName = txtDamageReportName.Text;
                VKAPI.wallPostToGroup(txtGroupForGuildCheck.Text, docName, "page", page.ToArray());
                ThreadAddLog(this.Handle, string.Format("Послано сообщение в группу бригады.")); 
            }
            #endregion
        }


        /// <summary>
        /// Fetches per-member flags from the sync server and applies them to the current guild
        /// members. It returns true only when a non-empty response parsed fully. It returns false
        /// for an empty server address, an empty response, or any exception.
        /// </summary>
        bool LoadSyncXML()
        {
            String dataServer = txtSyncServer.Text.Trim();
            if (dataServer == string.Empty)
            {
                return false;
            }
            // The server field holds only the base address, and the script path is appended. A
            // trailing slash in the field would give a double slash.
            dataServer = dataServer + "/guild_dw/sync.php";
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;


            try
            {
                Uri uri = new Uri(dataServer);
                // The request body asks the script for its XML export.
                String resp = Post(dataServer, "action=getXML");

                if (!string.IsNullOrEmpty(resp))
                {

                    XmlDocument doc = new XmlDocument();
                    // With no resolver, the parser does not fetch external resources referenced by
                    // the response.
                    doc.XmlResolver = null;
                    doc.LoadXml(resp);
                    XmlNodeList users = doc.SelectNodes("data/users/user");
                    foreach (XmlNode user in users)
                    {
                        String uid = XmlUtil.GetString(user, "uid");
                        // Users in the response who are not in the current guild are skipped.
                        if (userInfo.playerGuild.members.ContainsKey(uid))
                        {
                            UserInfo.PlayerGuild.Member member = userInfo.playerGuild.members[uid];
                            member.fake = XmlUtil.GetBool(user, "fake");
                            // When the response has no count for a user, it defaults to 1.
                            member.count = XmlUtil.GetInt(user, "count",1);
                        }
                    }
                    return true;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                Cursor.Current = oldCursor;
            }

            return false;
        }


        #endregion

        #region UTILITY
        /// <summary>
        /// вернуть очередь боссов, приготовленных к отправке
        /// </summary>
        /// <returns></returns>
        internal String GetBossQueue()
        {
            // An empty queue is reported with a fixed word instead of an empty string.
            if (this.listBox1.Items.Count == 0)
            {
                return "пусто";
            }
            String rez = "";
            // Each queued entry goes on its own line, including the last, so a non-empty result
            // ends with "\n".
            for (int i = 0; i < this.listBox1.Items.Count; i++)
            {
                BossQueue q = this.listBox1.Items[i] as BossQueue;
                rez += q.ToString() + "\n";
            }
            return rez;
        }

        internal void ClearBossQueue()
        {
            this.listBox1.Items.Clear();
        }

        

       
        /// <summary>
        /// Joins the captions of the three progress controls into a three-line status text.
        /// </summary>
        internal String BMInfo()
        {
            return string.Format("Босс {0}\n{1}\n{2}", progressTimeout.Text, this.progressXP.Text, this.progressTime.Text);
        }

        /// <summary>
        /// Compares how far the time bar has moved (d1) with how far the XP bar has moved (d2) and
        /// returns a verdict phrase. A bar whose range is zero counts as full (1.0).
        /// </summary>
        internal String CheckSchancr()
        {
            long time = (progressTime.Maximum - progressTime.Minimum);
            double d1 = 1;
            if (time > 0)
            {
                d1 = (double)(progressTime.Value - progressTime.Minimum) / (double)time;
            }
            long xp = (progressXP.Maximum - progressXP.Minimum);
            double d2 = 1;
            if (xp > 0)
            {
                d2 = (double)(progressXP.Value - progressXP.Minimum) / (double)xp;
            }
            // While at most half the time has passed, the other tests are never reached.
            if (d1 > .5)
            {
                return "еще вагон времени, все может быть...";
            }
            // Example: with d1 = 0.6, d2 = 0.25 gives 0.5 < 0.6 and the best verdict. d2 = 0.5
            // falls to the next test, d2 = 1.3 gives the worst one, and d2 = 0.9 gives the last
            // phrase.
            if (d2 * 2 < d1)
            {
                return "всё в порядке, шансов полно";
            }
            if (d2 < d1)
            {
                return "так себе, но шансы есть";
            }
            if (d2 > d1 * 2)
            {
                return "жопа какая-то...";
            }
            if (d2 > d1)
            {
                return "можно начиать потихоньку очковать";
                
            }
            
            // Only d2 exactly equal to d1 reaches this point. The earlier tests cover d2 < d1 and
            // d2 > d1, so the result is an empty string.
            return "";
        }
        #endregion

        #region калькулятор урона

        /// <summary>
        /// Scales the two entered values by fixed factors and shows the results. Gun is multiplied
        /// by 0.36 × 3 = 1.08, so inputs of 100 and 100 show 150 and 108.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            decimal poison = this.nMyPoison.Value * 1.5M;
            decimal gun = this.nMyGun.Value * 0.36M * 3;

            lblActPoison.Text = poison.ToString();
            lblActGun.Text = gun.ToString();
        }

        #endregion

        #region получение урона участника за последний поход

        /// <summary>
        /// Damage for the current raid day, the same as dayShift 0.
        /// </summary>
        public static int GetGuildMemberDamage(String uid)
        {
            return GetGuildMemberDamage(uid, 0);
        }

        /// <summary>
        /// Returns damage plus totalDamage recorded for the raid day dayShift days back. The result
        /// is 0 for an unknown member or a day with no entry.
        /// </summary>
        public static int GetGuildMemberDamage(String uid, int dayShift)
        {
            if (guilDamageCheckList.ContainsKey(uid) == false)
            {
                return 0;
            }



            DateTime now = DateTime.Now;
            GuildMission gm = GetGuildMission();
            TimeSpan dtFrom = gm.dtGuildCheckFrom;
            TimeSpan dtTo = gm.dtGuildCheckTo;
            //корректировка срабатывание вечернего сбора при рейде в сутки
            if ((dtTo < dtFrom) && (now.TimeOfDay < dtTo))
            {
                now = now.AddDays(-1);
            }

            // History keys are midnight dates, so the lookup key must also have no time part.
            now = now.Date;
            DateTime dateCheck = now.AddDays(-dayShift);
            UserDamageCheckInfo info = guilDamageCheckList[uid];
            if (info.damageHistory.ContainsKey(dateCheck))
            {
                return info.damageHistory[dateCheck].damage + info.damageHistory[dateCheck].totalDamage;
            }
            
            return 0;
        }

        /// <summary>
        /// Sums damage plus totalDamage over the last nGuildCheckDays raid days, counting today as
        /// day 0.
        /// </summary>
        public static int GetGuildMemberTotalDamage(String uid)
        {
            if (guilDamageCheckList.ContainsKey(uid) == false)
            {
                return 0;
            }


            DateTime now = DateTime.Now;
            GuildMission gm = GetGuildMission();
            TimeSpan dtFrom = gm.dtGuildCheckFrom;
            TimeSpan dtTo = gm.dtGuildCheckTo;
            //корректировка срабатывание вечернего сбора при рейде в сутки
            if ((dtTo < dtFrom) && (now.TimeOfDay < dtTo))
            {
                now = now.AddDays(-1);
            }

            // Read from the form through the static mainForm reference, because this method is
            // static.
            int days = (int)mainForm.nGuildCheckDays.Value;

            UserDamageCheckInfo info = guilDamageCheckList[uid];
            int rez = 0;
            foreach (KeyValuePair<DateTime, DamageHistoty> pair in info.damageHistory)
            {
                DateTime dt = pair.Key;
                TimeSpan ts = now.Date.Subtract(dt);
                // An entry counts when it is fewer than days whole days old. With days = 3, today,
                // yesterday and the day before are summed, and an entry 3 days old is not.
                if ((int)ts.TotalDays < days)
                {
                    rez += pair.Value.damage + pair.Value.totalDamage;
                }
            }
            return rez;
        }

        #endregion


        #region грузим и сохраняем прежнюю и текущую историю урона

        /// <summary>
        /// The guild variant loads into the shared members history and previous-event list, and
        /// keeps only current guild members.
        /// </summary>
        public void LoadGuildCheck()
        {
            LoadDamageInfoCheck("guildcheck.xml", guilDamageCheckList, guildDamageListPrev, true);
        }

        /// <summary>
        /// Rebuilds dict and prev from an XML file in the layout SaveDamageInfoCheck writes.
        /// History older than the nGuildCheckDays window is dropped while loading.
        /// </summary>
        public void LoadDamageInfoCheck(String fileName, Dictionary<string, UserDamageCheckInfo> dict, List<GuildDamage> prev, bool checkGuildMembers)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                DateTime now = DateTime.Now;
                GuildMission gm = GetGuildMission();
                TimeSpan dtFrom = gm.dtGuildCheckFrom;
                TimeSpan dtTo = gm.dtGuildCheckTo;
                //корректировка срабатывание вечернего сбора при рейде в сутки
                if ((dtTo < dtFrom) && (now.TimeOfDay < dtTo))
                {
                    now = now.AddDays(-1);
                }

                XmlDocument doc = new XmlDocument();
                // A missing or malformed file throws here, before anything is cleared. In that
                // case the empty catch leaves dict and prev as they were.
                doc.Load(fileName);

                prev.Clear();
                XmlNodeList prevVal = doc.SelectNodes("data/prevDamage/item");
                foreach (XmlNode item in prevVal)
                {
                    String uid = XmlUtil.GetString(item, "uid");
                    int dmg = XmlUtil.GetInt(item, "damage");
                    prev.Add(new GuildDamage(uid, dmg));
                }

                // From here on, an exception such as a duplicate uid or date ends the load through
                // the empty catch. dict is left holding only what was added before it.
                dict.Clear();
                XmlNodeList users = doc.SelectNodes("data/user");
                foreach (XmlNode user in users)
                {
                    String uid = XmlUtil.GetString(user, "uid");
                    // When checkGuildMembers is false, every user in the file is loaded. When it
                    // is true, only uids currently in the guild are loaded.
                    if ((checkGuildMembers == false) || userInfo.playerGuild.members.ContainsKey(uid))
                    {
                        UserDamageCheckInfo info = new UserDamageCheckInfo(uid);
                        XmlNodeList history = user.SelectNodes("history");
                        foreach (XmlNode item in history)
                        {
                            String tdt = XmlUtil.GetString(item, "date");
                            // Dates are parsed with the current culture, matching the
                            // culture-formatted ToString used when saving. An entry whose date
                            // does not parse is skipped, so the rest of the history still loads.
                            DateTime p;
                            if (!DateTime.TryParse(tdt, out p))
                                continue;
                            TimeSpan ts = now.Date.Subtract(p);
                            // The same age rule as GetGuildMemberTotalDamage, measured from the
                            // raid-adjusted date.
                            if ((int)ts.TotalDays < (int)nGuildCheckDays.Value)
                            {
                                DamageHistoty dh = new DamageHistoty(p);
                                dh.damage = XmlUtil.GetInt(item, "damage");
                                dh.totalDamage = XmlUtil.GetInt(item, "totalDamage");
                                info.damageHistory.Add(p, dh);

                            }
                        }
                        dict.Add(uid, info);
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

        /// <summary>
        /// Writes the shared guild history and previous-event list to guildcheck.xml, the file
        /// LoadGuildCheck reads.
        /// </summary>
        public void SaveGuildCheck()
        {
            SaveDamageInfoCheck("guildcheck.xml", guilDamageCheckList, guildDamageListPrev);
        }

        /// <summary>
        /// Serialises prev under data/prevDamage/item and each user under data/user with one
        /// history element per day. Any failure, including an unwritable file, is swallowed, and
        /// nothing is written if it occurs before Save.
        /// </summary>
        public void SaveDamageInfoCheck(String fileName, Dictionary<string, UserDamageCheckInfo> dict, List<GuildDamage> prev)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", "yes"));



                XmlElement data = doc.CreateElement("data");
                doc.AppendChild(data);

                
                XmlElement xmlPrevRoot = doc.CreateElement("prevDamage");
                foreach (GuildDamage dm in prev)
                {
                    XmlElement xmlPrev = doc.CreateElement("item");
                    XmlElement xmlPrevUID = doc.CreateElement("uid");
                    xmlPrevUID.InnerText = dm.uid;
                    xmlPrev.AppendChild(xmlPrevUID);
                    XmlElement xmlPrevDamage = doc.CreateElement("damage");
                    xmlPrevDamage.InnerText = dm.damage.ToString();
                    xmlPrev.AppendChild(xmlPrevDamage);
                    xmlPrevRoot.AppendChild(xmlPrev);
                }
                data.AppendChild(xmlPrevRoot);

                foreach (KeyValuePair<String, UserDamageCheckInfo> info in dict)
                {
                    UserDamageCheckInfo user = info.Value;
                    XmlElement xmlUser = doc.CreateElement("user");
                    XmlElement xmlUID = doc.CreateElement("uid");
                    xmlUID.InnerText = user.uid;
                    xmlUser.AppendChild(xmlUID);
                    foreach (KeyValuePair<DateTime, DamageHistoty> h in user.damageHistory)
                    {
                        DamageHistoty dh = h.Value;
                        XmlElement xmlHistory = doc.CreateElement("history");
                        XmlElement xmlDate = doc.CreateElement("date");
                        // Written with the current culture. The matching parse in
                        // LoadDamageInfoCheck relies on the same culture being in effect.
                        xmlDate.InnerText = dh.date.ToString();
                        xmlHistory.AppendChild(xmlDate);
                        XmlElement xmlDamage = doc.CreateElement("damage");
                        xmlDamage.InnerText = dh.damage.ToString();
                        xmlHistory.AppendChild(xmlDamage);
                        XmlElement xmlTotalDamage = doc.CreateElement("totalDamage");
                        xmlTotalDamage.InnerText = dh.totalDamage.ToString();
                        xmlHistory.AppendChild(xmlTotalDamage);
                        xmlUser.AppendChild(xmlHistory);
                    }
                    data.AppendChild(xmlUser);
                }

                doc.Save(fileName);
            }
            catch
            {
            }
            finally
            {
                Cursor.Current = oldCursor;
            }
        }

        /// <summary>
        /// сохранение истории урона
        /// </summary>
        public void RegisterGuildDamage(String uid, int damage, DateTime now, Boolean end, Boolean top)
        {
            // Damage of players outside the guild is never recorded.
            if (userInfo.playerGuild.members.ContainsKey(uid) == false)
            {
                return;
            }
            UserDamageCheckInfo user = null;
            if (guilDamageCheckList.ContainsKey(uid) == false)
            {
                user = new UserDamageCheckInfo(uid);
                guilDamageCheckList.Add(uid, user);
            }
            else
            {
                user = guilDamageCheckList[uid];
            }

            DamageHistoty hist = null;
            // Each member has at most one entry per calendar date of now. Callers pass the
            // raid-adjusted time, so a post-midnight raid lands on the previous day.
            if (user.damageHistory.ContainsKey(now.Date) == false)
            {
                hist = new DamageHistoty(now.Date);
                user.damageHistory.Add(now.Date, hist);
            }
            else
            {
                hist = user.damageHistory[now.Date];
            }

            // top replaces the day's damage with a final figure. Otherwise the damage adds to it:
            // 200 then 150 from events gives 350, and a later top value of 500 sets it to 500.
            if (top)
            {
                hist.damage = damage;
            }
            else
            {
                hist.damage += damage;
            }
        }

        #endregion

        #region получение данных о текущении уроне бригадьиров, это .аще в MainForm

        /// <summary>
        /// Finds how many entries at the front of guildDamageList are new since
        /// guildDamageListPrev. It looks for the first index i whose tail guildDamageList[i..]
        /// equals the start of the previous list. Example: prev [A,B,C] and current [X,Y,A,B] give
        /// i = 2, so X and Y are new.
        /// </summary>
        public int GetGuildUnlikeListLength()
        {
            // A tail longer than the previous list could not match it, so the search starts where
            // the tail is no longer than prev. This also keeps k within guildDamageListPrev.
            int allowLength = guildDamageList.Count - guildDamageListPrev.Count;
            if (allowLength < 0)
            {
                allowLength = 0;
            }
            // With an empty previous list, allowLength equals Count, the loop does not run, and
            // the whole list counts as new.
            for (int i = allowLength; i < guildDamageList.Count; i++)
            {
                bool find = true;

                int j = i;
                int k = 0;
                for (; j < guildDamageList.Count; j++)
                {
                    if (guildDamageList[j] != guildDamageListPrev[k])
                    {
                        find = false;
                        break;
                    }
                    k++;
                }
                if (find)
                {
                    return i;
                }
            }
            // When no tail overlaps the previous list, every entry is treated as new.
            return guildDamageList.Count;
        }


        /// <summary>
        /// Performs the same overlap search as GetGuildUnlikeListLength, applied to
        /// friendsDamageList and friendsDamageListPrev.
        /// </summary>
        public int GetFriendsUnlikeListLength()
        {
            int allowLength = friendsDamageList.Count - friendsDamageListPrev.Count;
            if (allowLength < 0)
            {
                allowLength = 0;
            }
            for (int i = allowLength; i < friendsDamageList.Count; i++)
            {
                bool find = true;

                int j = i;
                int k = 0;
                for (; j < friendsDamageList.Count; j++)
                {
                    if (friendsDamageList[j] != friendsDamageListPrev[k])
                    {
                        find = false;
                        break;
                    }
                    k++;
                }
                if (find)
                {
                    return i;
                }
            }
            return friendsDamageList.Count;
        }

        /// <summary>
        /// True while the current time of day is inside the configured check window, with both ends
        /// included. A window with equal ends is never active.
        /// </summary>
        public bool IsRaidTime
        {
            get
            {
                DateTime now = DateTime.Now;
                GuildMission gm = GetGuildMission();

                TimeSpan dtFrom = gm.dtGuildCheckFrom;
                TimeSpan dtTo = gm.dtGuildCheckTo;
                //корректировка срабатывание вечернего сбора при рейде в сутки
                if ((dtTo < dtFrom) && (now.TimeOfDay < dtTo))
                {
                    now = now.AddDays(-1);
                }

                TimeSpan ts = now.TimeOfDay;
                if (dtFrom == dtTo)
                {
                    return false;
                }

                if (dtFrom < dtTo)
                {
                    // Window within one day, e.g. 20:00–23:00: 21:30 is inside and 23:30 is
                    // outside.
                    if ((ts < dtFrom) || (ts > dtTo))
                    {
                        return false;
                    }
                }
                if (dtFrom > dtTo)
                {
                    // Window across midnight, e.g. 22:00–02:00: 01:00 and 23:00 are inside and
                    // 12:00 is outside.
                    if ((ts > dtTo) && (ts < dtFrom))
                    {
                        return false;
                    }
                }
                return true;
            }
        }



        #endregion

        #region вызывается, когда определен урон бригадьира
        /// <summary>
        /// Entry point for each game response. It records damage only while checking is enabled,
        /// the player has a guild, and the time is inside the check window, using the same window
        /// rules as IsRaidTime.
        /// </summary>
        public void GuildCheck(XmlDocument doc)
        {
            if (chkGuildCheck.Checked == false || userInfo.playerGuild == null)
            {
                return;
            }

            DateTime now = DateTime.Now;
            GuildMission gm = GetGuildMission();

            TimeSpan dtFrom = gm.dtGuildCheckFrom;
            TimeSpan dtTo = gm.dtGuildCheckTo;
            //корректировка срабатывание вечернего сбора при рейде в сутки
            if ((dtTo<dtFrom) && (now.TimeOfDay<dtTo))
            {
                // Only the date part changes. The shifted now is used below as the raid-day key
                // for recording and totalling.
                now = now.AddDays(-1);
            }

            TimeSpan ts = now.TimeOfDay;
            if (dtFrom == dtTo)
            {
                return;
            }

            if (dtFrom < dtTo)
            {
                if ((ts < dtFrom) || (ts > dtTo))
                {
                    return;
                }
            }
            if (dtFrom > dtTo)
            {
                if ((ts > dtTo) && (ts < dtFrom))
                {
                    return;
                }
            }
            String screenType = XmlUtil.GetString(doc, "data/screen");
            /*
            В списке друзей (latest_events->events) в строчках,
            которые относятся к нападениям на пользователя ("type":"invaded"),
            теперь есть параметр
            "damage":Xxx,
            который показывает, сколько отхватил «друг».
             */
            if (screenType == "battle")
            {
                // The event list is rebuilt from this response and compared with the one kept from
                // the previous battle response. That way, events still on screen from last time
                // are not counted twice.
                XmlNodeList evList = doc.SelectNodes("data/latest_events/events/friend");
                guildDamageList.Clear();
                foreach (XmlNode evItem in evList)
                {
                    String uid = XmlUtil.GetString(evItem, "uid");
                    int damage = XmlUtil.GetInt(evItem, "damage");
                    guildDamageList.Add(new GuildDamage(uid, damage));
                }

                int len = GetGuildUnlikeListLength();
                // Only the new entries at the front are added to the day's damage, and they
                // accumulate because top is false.
                for (int i = 0; i < len; i++)
                {
                    if (userInfo.playerGuild.members.ContainsKey(guildDamageList[i].uid))
                    {
                        RegisterGuildDamage(guildDamageList[i].uid, guildDamageList[i].damage, now, false, false);
                    }
                }
                // Copies the list into prev for the next comparison. Same-reference entries matter
                // here if GuildDamage's != compares references.
                guildDamageListPrev.Clear();
                foreach (GuildDamage gd in guildDamageList)
                {
                    guildDamageListPrev.Add(gd);
                }

            }
            else if (screenType == "boss")
            {
                // A boss screen carries the final rating of the battle.
                int length = XmlUtil.GetInt(doc, "data/battle_result/length", 0);
                long finishTS = XmlUtil.GetLong(doc, "data/battle_result/finish_ts", 0);
                DateTime finish = UnixTime(finishTS);
                TimeSpan battleTime = new TimeSpan(0, 0, length);
                DateTime start = finish - battleTime;

                XmlNodeList list = doc.SelectNodes("data/battle_result/friends_rating/friend");
                foreach (XmlNode item in list)
                {
                    String uid = XmlUtil.GetString(item, "uid");
                    
                    if (userInfo.playerGuild.members.ContainsKey(uid))
                    {
                        int damage = XmlUtil.GetInt(item, "damage");
                        // The rated damage replaces whatever the battle events had accumulated for
                        // the day.
                        RegisterGuildDamage(uid, damage, now, true, true);
                    }
                }


                // Every tracked member, rated in this boss response or not, has the day's damage
                // moved into totalDamage and reset to zero. Example: damage 500 and totalDamage
                // 1200 become 0 and 1700. GetGuildMemberDamage still returns the same 1700, and
                // later events start a fresh figure.
                foreach (KeyValuePair<String, UserDamageCheckInfo> p in guilDamageCheckList)
                {
                    UserDamageCheckInfo item = p.Value;
                    if (item.damageHistory.ContainsKey(now.Date))
                    {
                        item.damageHistory[now.Date].totalDamage += item.damageHistory[now.Date].damage;
                        item.damageHistory[now.Date].damage = 0;
                    }
                }
                // Cleared so the next battle screen treats all its events as new.
                guildDamageListPrev.Clear();
            }
        }
        #endregion

        #region загрузка\сохранение настроек

        /// <summary>
        /// Reads the guild-check options from the settings document. publicBadOnly and publicInWall
        /// default to true when absent, and the others use XmlUtil's own defaults.
        /// </summary>
        private void LoadGuildCheckSettings(XmlDocument doc)
        {
            chkGuildCheck.Checked = XmlUtil.GetBool(doc, "data/guildCheck/checkGuild");
            chkCheckGuildWall.Checked = XmlUtil.GetBool(doc, "data/guildCheck/checkGuildWall");
            chkCheckGuildWallInRaid.Checked = XmlUtil.GetBool(doc, "data/guildCheck/checkGuildWallInRaid");
            chkInfoFromDungeon.Checked = XmlUtil.GetBool(doc, "data/guildCheck/checkInfoFromDungeon");
            chkPublicBadOnly.Checked = XmlUtil.GetBool(doc, "data/guildCheck/publicBadOnly", true);
            chkPublicInWall.Checked = XmlUtil.GetBool(doc, "data/guildCheck/publicInWall", true);
            chkAutoSyncDamage.Checked = XmlUtil.GetBool(doc, "data/guildCheck/autoSyncDamage");
            // A value outside the control's Minimum–Maximum range makes NumericUpDown throw, which
            // leaves the column header below unchanged.
            nGuildCheckDays.Value = XmlUtil.GetInt(doc, "data/guildCheck/days");
            
            // The ninth column's header shows the current number of days in the summing window.
            lstGuildList.Columns[8].Text = string.Format("за {0}дн.", nGuildCheckDays.Value);
        }

        /// <summary>
        /// Writes the options under data/guildCheck. Each element name matches the path
        /// LoadGuildCheckSettings reads back.
        /// </summary>
        private void SaveGuildCheckSettings(XmlDocument doc, XmlElement data)
        {
            XmlElement guildCheck = doc.CreateElement("guildCheck");
            data.AppendChild(guildCheck);

            XmlElement checkGuild = doc.CreateElement("checkGuild");
            checkGuild.InnerText = chkGuildCheck.Checked ? "true" : "false";
            guildCheck.AppendChild(checkGuild);

            XmlElement publicBadOnly = doc.CreateElement("publicBadOnly");
            publicBadOnly.InnerText = chkPublicBadOnly.Checked ? "true" : "false";
            guildCheck.AppendChild(publicBadOnly);

            XmlElement autoSyncDamage = doc.CreateElement("autoSyncDamage");
            autoSyncDamage.InnerText = chkAutoSyncDamage.Checked ? "true" : "false";
            guildCheck.AppendChild(autoSyncDamage);

            XmlElement publicInWall = doc.CreateElement("publicInWall");
            publicInWall.InnerText = chkPublicInWall.Checked ? "true" : "false";
            guildCheck.AppendChild(publicInWall);

            XmlElement checkInfoFromDungeon = doc.CreateElement("checkInfoFromDungeon");
            checkInfoFromDungeon.InnerText = chkInfoFromDungeon.Checked ? "true" : "false";
            guildCheck.AppendChild(checkInfoFromDungeon);

            XmlElement checkGuildWall = doc.CreateElement("checkGuildWall");
            checkGuildWall.InnerText = chkCheckGuildWall.Checked ? "true" : "false";
            guildCheck.AppendChild(checkGuildWall);

            XmlElement checkGuildWallInRaid = doc.CreateElement("checkGuildWallInRaid");
            checkGuildWallInRaid.InnerText = chkCheckGuildWallInRaid.Checked ? "true" : "false";
            guildCheck.AppendChild(checkGuildWallInRaid);

            XmlElement days = doc.CreateElement("days");
            days.InnerText = nGuildCheckDays.Value.ToString();
            guildCheck.AppendChild(days);
        }
        #endregion

        #region вывод отчетов по бригадьирам

        /// <summary>
        /// Saves a numbered list of the guild members whose online flag is set, one
        /// "[id&lt;uid&gt;|&lt;name&gt;]" line each, to a file the user picks.
        /// </summary>
        private void btnGuildMembersOnline_Click(object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            // Colons from the time are replaced because Windows file names cannot contain ':'.
            saveFileDialog1.FileName = "guildMembersOnline_" + now.ToShortDateString() + "_" + now.ToShortTimeString().Replace(':', '-') + ".txt";
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Stream fs;
                if ((fs = saveFileDialog1.OpenFile()) != null)
                {
                    int checkDays = (int)nGuildCheckDays.Value;


                    // Code page 1251 is the Windows Cyrillic encoding, so the Russian text is
                    // written in that single-byte form.
                    StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(1251));
                    sw.WriteLine("Состав бригады на {0}", DateTime.Now.ToShortDateString());
                    int order = 1;
                    // Numbering counts only the online members written, so it has no gaps.
                    foreach (KeyValuePair<string, UserInfo.PlayerGuild.Member> item in userInfo.playerGuild.members)
                    {
                        UserInfo.PlayerGuild.Member member = item.Value;
                        if (member.ui.online)
                        {
                            sw.WriteLine("{0}. [id{1}|{2}]", order++, member.uid, member.ui.FullName);
                        }
                    }
                    sw.Close();

                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Saves a numbered list of all guild members, in dictionary order, using the same line
        /// format as the online list.
        /// </summary>
        private void btnGuildMembers_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.FileName = "guildMembers_" + DateTime.Now.ToShortDateString() + ".txt";
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Stream fs;
                if ((fs = saveFileDialog1.OpenFile()) != null)
                {
                    int checkDays = (int)nGuildCheckDays.Value;

                    StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(1251));
                    sw.WriteLine("Состав бригады на {0}", DateTime.Now.ToShortDateString());
                    int order = 1;
                    foreach (KeyValuePair<string, UserInfo.PlayerGuild.Member> item in userInfo.playerGuild.members)
                    {
                        UserInfo.PlayerGuild.Member member = item.Value;
                        sw.WriteLine("{0}. [id{1}|{2}]", order++, member.uid, member.ui.FullName);
                    }

                    sw.Close();

                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Saves a damage report for the members in lstGuildList's current display order. It uses
        /// dungeon ratings when chkInfoFromDungeon is set, and per-day history otherwise.
        /// </summary>
        private void btnGuildCheckReport_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "txt files (*.txt)|*.txt|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.FileName = "guildDamage_" + DateTime.Now.ToShortDateString() + ".txt";
            saveFileDialog1.RestoreDirectory = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                Stream fs;
                if ((fs = saveFileDialog1.OpenFile()) != null)
                {
                    int days = (int)nGuildCheckDays.Value;
                    StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(1251));
                    int order = 1;
                    int totalDamage = 0;
                    sw.WriteLine("Отчет за {0}, {1}-{2}", DateTime.Now.ToShortDateString(), dtGuildCheckFrom.Value.ToString("HH:mm"), dtGuildCheckTo.Value.ToString("HH:mm"));
                    sw.WriteLine("Имя, Польза");
                    if (chkInfoFromDungeon.Checked)
                    {
                        sw.WriteLine("            Захваты, Урон, Защита");
                    }
                    else
                    {
                        sw.WriteLine("            Оценка урона за сегодня, вчера, позавчера и тп, сумма за {0} дн.", days);
                    }
                    foreach (ListViewItem lstItem in lstGuildList.Items)
                    {
                        UserInfo.PlayerGuild.Member member = (lstItem.Tag as UserInfo.PlayerGuild.Member);
                        if (chkInfoFromDungeon.Checked)
                        {
                            // Members with no dungeon rating are left out of the report and take
                            // no number.
                            if (DungeonMemberRatingList.ContainsKey(member.ui.uid))
                            {
                                DungeonMemberRating mi = DungeonMemberRatingList[member.ui.uid];
                                int sumDmg = mi.damage;
                                totalDamage += sumDmg;
                                sw.WriteLine("{0}. [id{1}|{2}] {3}% {4} {5} {6}", order++, member.uid, member.ui.FullName, member.goodest, mi.frags, mi.damage, mi.defense);
                            }
                        }
                        else
                        {
                            
                            // In history mode, the footer total sums only each member's current
                            // raid day. The per-line figure that follows sums all days in the
                            // window.
                            int sumDmg = GetGuildMemberDamage(member.ui.uid);
                            totalDamage += sumDmg;
                            String dmg = "";
                            int totalDays = 0;
                            // One 9-wide column per day, newest first. With days = 3, columns hold
                            // today, yesterday and the day before, and the final 10-wide field is
                            // their sum.
                            for (int d = 0; d < days; d++)
                            {
                                int dmgDay = GetGuildMemberDamage(member.ui.uid, d);
                                totalDays += dmgDay;
                                dmg += String.Format("{0,9}",dmgDay);
                            }
                            sw.WriteLine("{0}. [id{1}|{2}] {3}% {4} {5,10}", order++, member.uid, member.ui.FullName, member.goodest, dmg, totalDays);
                        }
                    }
                    // The "#,#" format renders zero as an empty string, so zero is written
                    // explicitly.
                    String total = (totalDamage == 0) ? "0" : totalDamage.ToString("#,#");
                    if (chkInfoFromDungeon.Checked)
                    {
                        sw.WriteLine("Учтенный урон бригады в лагере: " + total);
                    }
                    else
                    {
                        sw.WriteLine("Учтенный урон бригады за отчетное время: " + total);
                    }

                    sw.Close();

                    fs.Close();
                }
            }


        }

        /// <summary>
        /// True when the "recidivists" group of listView1 holds an item whose BossInfo tag has this
        /// id. Items with other tags are skipped.
        /// </summary>
        public bool IsRecidivist(String id)
        {
            foreach (ListViewItem item in listView1.Groups["recidivists"].Items)
            {
                BossInfo bi = item.Tag as BossInfo;
                if (bi != null)
                {
                    if (bi.id == id)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        #endregion
    }
}
