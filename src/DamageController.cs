/*
 * Records per-friend damage from parsed game screens in a local Jet database file, and answers the
 * app's total, per-day and chart queries from it. Register(DateTime, XmlDocument) is the entry
 * point for writing. On a battle screen it compares the event list with the previous one, held in
 * the static friendsDamageListPrev, and stores only the new entries. On a boss result screen it
 * stores whatever part of each friend's final damage is not yet covered. Every database method
 * first calls Init, which creates damageInfo.mdb when it is missing, and then opens and closes its
 * own connection through Open.
 */
using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows.Forms;
using ADOX;
using System.Xml;

namespace BossManager
{
    /// <summary>
    /// Every field and method of this class is static, so the two event lists below are shared by
    /// all callers in the process.
    /// </summary>
    public class DamageController
    {
        /// <summary>
        /// Friend events parsed from the latest battle screen, in document order; rebuilt from
        /// scratch on every battle screen.
        /// </summary>
        private static List<Damage> friendsDamageList = new List<Damage>();
        /// <summary>
        /// Event list from the previous battle screen, used as the baseline for deciding which
        /// current events are new. It is cleared after a boss result and persisted by
        /// SaveDamageInfo and LoadDamageInfo.
        /// </summary>
        private static List<Damage> friendsDamageListPrev = new List<Damage>();
        /// <summary>
        /// One friend event: a uid and a damage amount. Equality is by value, so identical events
        /// read from two different screens compare equal when the lists are matched.
        /// </summary>
        public class Damage
        {
            public string uid;
            public int damage;
            public Damage(string uid, int damage)
            {
                this.uid = uid;
                this.damage = damage;
            }
            /// <summary>
            /// Two events are equal when both uid and damage match; any object that is not a
            /// Damage, including null, gives false.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is Damage)
                {
                    return this.damage == ((Damage)obj).damage && this.uid == ((Damage)obj).uid;
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Equal values give equal sums, which keeps hashing consistent with Equals.
            /// </summary>
            public override int GetHashCode()
            {
                return this.uid.GetHashCode() + this.damage.GetHashCode();
            }
            /// <summary>
            /// Value comparison used when matching event lists; the reference checks make null
            /// equal only to null, without dereferencing it.
            /// </summary>
            public static bool operator ==(Damage x, Damage y)
            {
                if (ReferenceEquals(x, null) || ReferenceEquals(y, null))
                    return ReferenceEquals(x, y);
                return x.uid == y.uid && x.damage == y.damage;
            }
            public static bool operator !=(Damage x, Damage y)
            {
                return !(x == y);
            }
        }
        /// <summary>
        /// Restores the saved baseline list from damage_info.xml in the working directory into
        /// friendsDamageListPrev.
        /// </summary>
        public static void LoadDamageInfo()
        {
            LoadDamageInfo("damage_info.xml", friendsDamageListPrev);
        }
        /// <summary>
        /// Expects data/prevDamage/item elements with uid and damage children, the layout
        /// SaveDamageInfo writes. Shows the wait cursor during the read and restores the previous
        /// cursor in finally.
        /// </summary>
        private static void LoadDamageInfo(string fileName, List<Damage> prev)
        {
            Cursor tmpCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(fileName);

                // The list is cleared only after the document has loaded, so a missing or
                // unparsable file leaves it untouched; the empty catch swallows every exception.
                prev.Clear();

                XmlNodeList nl = doc.SelectNodes("data/prevDamage/item");
                foreach (XmlNode fr in nl)
                {
                    string uid = XmlUtil.GetString(fr, "uid");
                    int damage = XmlUtil.GetInt(fr, "damage");

                    prev.Add(new Damage(uid, damage));
                }
            }
            catch { }
            finally
            {
                Cursor.Current = tmpCur;
            }
        }
        /// <summary>
        /// Writes friendsDamageListPrev to damage_info.xml so that LoadDamageInfo can restore it
        /// later; write errors are swallowed.
        /// </summary>
        public static void SaveDamageInfo()
        {
            SaveDamageInfo("damage_info.xml", friendsDamageListPrev);
        }
        private static void SaveDamageInfo(string fileName, List<Damage> prev)
        {
            Cursor tmpCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", "yes");
                doc.AppendChild(xmldecl);

                XmlElement root = doc.CreateElement("data");
                doc.AppendChild(root);

                // The prevDamage element is filled first and attached to root afterwards; an empty
                // list still produces an empty prevDamage element.
                XmlElement prevDamage = doc.CreateElement("prevDamage");

                foreach (Damage d in prev)
                {
                    XmlElement item = doc.CreateElement("item");

                    XmlElement xuid = doc.CreateElement("uid");
                    xuid.InnerText = d.uid;
                    item.AppendChild(xuid);

                    XmlElement damage = doc.CreateElement("damage");
                    damage.InnerText = d.damage.ToString();
                    item.AppendChild(damage);

                    prevDamage.AppendChild(item);
                }

                root.AppendChild(prevDamage);

                // Replaces any existing file of that name.
                doc.Save(fileName);
            }
            catch { }
            finally
            {
                Cursor.Current = tmpCur;
            }
        }

        /// <summary>
        /// Returns how many entries at the front of friendsDamageList are new. It looks for the
        /// smallest i at which the tail friendsDamageList[i..] equals the start of
        /// friendsDamageListPrev, which treats the current list as new events pushed in front of
        /// the old ones. Example: prev [A,B,C] and current [X,Y,A,B]. The search starts at i=1,
        /// where Y differs from A; at i=2 the tail A,B matches, so 2 is returned and X and Y get
        /// registered.
        /// </summary>
        private static int GetFriendsUnlikeListLength()
        {
            // A tail longer than prev cannot match, so the search starts where the tail length
            // equals prev.Count, which also keeps j2 inside prev. The start is clamped to 0 when
            // prev is the longer list.
            int minLength = friendsDamageList.Count - friendsDamageListPrev.Count;
            if (minLength < 0)
                minLength = 0;

            for (int i = minLength; i < friendsDamageList.Count; i++)
            {
                // проверка
                bool ok = true;
                int j1 = i;
                int j2 = 0;
                // Compares the tail element by element with prev from its first element and stops
                // at the first mismatch.
                while (j1 < friendsDamageList.Count)
                {
                    if (friendsDamageList[j1] != friendsDamageListPrev[j2])
                    {
                        ok = false;
                        break;
                    }

                    j1++;
                    j2++;
                }

                if (ok)
                    return i;
            }

            // No tail matched, so every entry counts as new. An empty prev always ends here,
            // because the loop then starts at Count.
            return friendsDamageList.Count;
        }

        /// <summary>
        /// Opens a new Jet 4.0 connection to damageInfo.mdb in the working directory, returning
        /// null instead of throwing on failure. The callers in this class close it in their finally
        /// blocks.
        /// </summary>
        internal static OleDbConnection Open()
        {
            try
            {
                OleDbConnection cn = new OleDbConnection();
                cn.ConnectionString = @"Provider=Microsoft.Jet.OLEDB.4.0;" + @"data source=damageInfo.mdb";

                cn.Open();

                return cn;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Ensures damageInfo.mdb exists and returns true; false only when creating it throws. Each
        /// userDamage row stores the full timestamp dt plus a date-only copy ddt and a time-only
        /// copy tdt, which Register fills, so queries can filter by day and by time of day
        /// separately.
        /// </summary>
        public static bool Init()
        {
            // если файл не существует, создадим и инициализируем его
            if (!File.Exists("damageInfo.mdb"))
            {
                OleDbConnection cn = null;
                OleDbCommand command = null;
                try
                {
                    Catalog catalog = new CatalogClass();
                    // ADOX creates the empty database file; Engine Type=5 selects the Jet 4.0
                    // format used by the provider in Open.
                    catalog.Create(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=damageInfo.mdb;Jet OLEDB:Engine Type=5");
                    
                    cn = Open();

                    command = new OleDbCommand("create table userDamage (uid varchar(25) CONSTRAINT uidIndex NOT NULL, dt datetime CONSTRAINT dtIndex NOT NULL, ddt datetime CONSTRAINT ddtIndex NOT NULL, tdt datetime CONSTRAINT tdtIndex NOT NULL, damage int, type varchar(25))", cn);
                    command.ExecuteNonQuery();
                    command = new OleDbCommand("create index uidIndex on userDamage(uid asc)", cn);
                    command.ExecuteNonQuery();
                    command = new OleDbCommand("create index ddtIndex on userDamage(ddt asc)", cn);
                    command.ExecuteNonQuery();
                    command = new OleDbCommand("create index tdtIndex on userDamage(tdt asc)", cn);
                    command.ExecuteNonQuery();
                    command = new OleDbCommand("create index dtIndex on userDamage(dt asc)", cn);
                    command.ExecuteNonQuery();

                    // таблица userAction (друзья в списках)
                    command = new OleDbCommand("create table userAction (uid varchar(25) CONSTRAINT uidActionIndex NOT NULL, dt datetime, act varchar(25))", cn);
                    command.ExecuteNonQuery();
                    command = new OleDbCommand("create index uidActionIndex on userAction(uid asc)", cn);
                    command.ExecuteNonQuery();

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    if (command != null) command.Dispose();
                    if (cn != null) cn.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Total damage of all users for today's date.
        /// </summary>
        public static int getFullDamage()
        {
            return getFullDamage(DateTime.Now.Date);
        }

        /// <summary>
        /// Sums damage over every row whose ddt equals dt's date. The date goes to CDate as
        /// dd.MM.yyyy text, the pattern all date-only filters here use. Returns 0 when Init fails,
        /// when there are no rows (SUM yields NULL) or when the query throws.
        /// </summary>
        public static int getFullDamage(DateTime dt)
        {
            if (!Init())
                return 0;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {

                cn = Open();

                command = new OleDbCommand(String.Format("SELECT sum(damage) FROM userDamage WHERE ddt = Cdate('{0}')", dt.ToString("dd.MM.yyyy")), cn);
                OleDbDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    if (reader.GetValue(0) == DBNull.Value)
                        return 0;

                    // The sum is read as a double and rounded by Convert.ToInt32; a total beyond
                    // int range throws OverflowException, which the catch below turns into 0.
                    int damage = Convert.ToInt32(reader.GetDouble(0));
                    return damage;
                }

                return 0;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return 0;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }

        // урон за сегодняшний день
        public static int getMyDamage()
        {
            // Passes days=1 to the single-uid getDamage, whose range is dt2 minus days through dt2
            // (yesterday and today here), with a 00:00:00 to 23:59:59 time window. Only the entry
            // keyed by today's date is read; keys are ddt values at midnight.
            DateTime dt = DateTime.Now.Date;
            Dictionary<DateTime, int> dic = getDamage(dt, 1, new TimeSpan(0, 0, 0), new TimeSpan(23, 59, 59), MainForm.id);
            // A null result, meaning an error, or no rows for today gives 0.
            if (dic != null && dic.ContainsKey(dt))
                return dic[dt];
            else
                return 0;
        }
        // первый день, за который есть ведомость урона
        public static DateTime getFirstDate()
        {
            // Earliest record date across all of userDamage, with the time dropped. Today's date
            // is returned for an empty table, a failed Init or an error.
            if (!Init())
                return DateTime.Now.Date;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {

                cn = Open();

                command = new OleDbCommand(String.Format("SELECT MIN( dt ) FROM userDamage"), cn);
                OleDbDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    if (reader.GetValue(0) == DBNull.Value)
                        return DateTime.Now.Date;

                    DateTime dt = reader.GetDateTime(0);
                    return dt.Date;
                }

                return DateTime.Now.Date;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return DateTime.Now.Date;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Date of the earliest saved snapshot that contains uid; null when uid was never saved,
        /// when Init fails or on error.
        /// </summary>
        public static DateTime? getFirstDate(string uid)
        {
            if (!Init())
                return null;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {
                cn = Open();

                // OleDb binds the ? placeholders by position, so the @uid name has no effect on
                // matching.
                command = new OleDbCommand("select min(dt) from userAction where uid=?", cn);
                command.Parameters.AddWithValue("@uid", uid);
                OleDbDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    if (reader.GetValue(0) == DBNull.Value)
                        return null;

                    DateTime dt = reader.GetDateTime(0);
                    return dt.Date;
                }

                return null;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }
        // даты запоминания списков
        public static List<DateTime> getFriendsLists()
        {
            // Dates of all saved friend-list snapshots, oldest first and without duplicates; null
            // on failure.
            if (!Init())
                return null;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {

                cn = Open();

                command = new OleDbCommand(String.Format("select distinct dt from userAction order by dt asc"), cn);
                OleDbDataReader reader = command.ExecuteReader();

                List<DateTime> l = new List<DateTime>();

                while (reader.Read())
                {
                    DateTime d = reader.GetDateTime(0);

                    l.Add(d);
                }

                return l;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Removes every snapshot row stored at exactly dt. The # literal carries the time as well,
        /// so dt must match the stored time; saveFriendsList stores its snapshots at midnight.
        /// </summary>
        public static void deleteFriendsList(DateTime dt)
        {
            if (!Init())
                return;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {
                cn = Open();

                command = new OleDbCommand(String.Format("delete from userAction where dt=#{0}#", dt.ToString("yyyy-MM-dd HH:mm:ss")), cn);
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// Saves uids as today's snapshot. Any snapshot already stored for today is deleted first,
        /// so saving twice on the same day replaces the list rather than adding duplicates.
        /// </summary>
        public static void saveFriendsList(List<string> uids)
        {
            if (!Init())
                return;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {

                cn = Open();

                // Date only, so each day has at most one snapshot key.
                DateTime dt = DateTime.Now.Date;

                command = new OleDbCommand(String.Format("delete from userAction where dt=#{0}#", dt.ToString("yyyy-MM-dd HH:mm:ss")), cn);
                command.ExecuteNonQuery();

                foreach (string s in uids)
                {
                    // One insert per uid, all with the same dt and act 'fix'. dt is embedded as
                    // text in the current culture's default format, while uid is bound as a
                    // parameter.
                    command = new OleDbCommand(String.Format("insert into userAction (uid, dt, act) values (?,'{0}', '{1}')", dt, "fix"), cn);
                    command.Parameters.AddWithValue("@uid", s);
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }
        /// <summary>
        /// uids of the snapshot stored for dt's date. CDate of the date-only text means midnight,
        /// which matches the dt that saveFriendsList writes. Empty when no such snapshot exists,
        /// null on error.
        /// </summary>
        public static List<string> getStoredUIDSList(DateTime dt)
        {
            if (!Init())
                return null;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {

                cn = Open();

                command = new OleDbCommand(String.Format("SELECT userAction.uid FROM userAction WHERE userAction.dt = CDate('{0}')", dt.ToString("dd.MM.yyyy")), cn);
                OleDbDataReader reader = command.ExecuteReader();

                List<string> uids = new List<string>();

                while (reader.Read())
                {
                    string uid = reader.GetString(0);
                    uids.Add(uid);
                }

                return uids;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }

        // сканирование урона по сохраненным спискам
        public static Dictionary<string, int> getDamageForScan(DateTime dt, DateTime dt1, DateTime dt2)
        {
            // Totals the damage of each uid in the snapshot saved for dt, over record dates dt1
            // through dt2; BETWEEN includes both ends. Every snapshot uid appears in the result,
            // with 0 if it has no records; null on failure.
            if (!Init())
                return null;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {
                cn = Open();

                // The stored snapshot, loaded through its own connection, decides which uids are
                // scanned.
                List<string> uids = getStoredUIDSList(dt);

                // Builds one ? per uid, so three uids give '?,?,?'; the values are added below in
                // the same order.
                StringBuilder sb = new StringBuilder();
                foreach (string uid in uids)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append("?");
                }

                command = new OleDbCommand(String.Format("SELECT uid, SUM(damage) FROM userDamage WHERE ( uid IN ({0}) ) AND ( ddt BETWEEN Cdate('{1}') AND Cdate('{2}')) GROUP BY uid", sb.ToString(), dt1.ToString("dd.MM.yyyy"), dt2.ToString("dd.MM.yyyy")), cn);
                foreach (string uid in uids)
                    command.Parameters.AddWithValue("@uid", uid);
                OleDbDataReader reader = command.ExecuteReader();

                Dictionary<string, int> ret = new Dictionary<string, int>();

                while (reader.Read())
                {
                    string uid = reader.GetString(0);
                    int sum = Convert.ToInt32(reader.GetDouble(1));

                    ret.Add(uid, sum);
                }

                // Adds uids that had no damage rows in the range; the ContainsKey check also skips
                // uids listed twice in the snapshot.
                foreach (string uid in uids)
                {
                    if (!ret.ContainsKey(uid))
                        ret.Add(uid, 0);
                }

                return ret;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }
        // урон друзей за день
        public static System.Collections.Specialized.ListDictionary getTotalDamage(DateTime dt1)
        {
            // Per-user totals for the single date dt1, largest first, keeping only users with at
            // least 200 damage; null on failure.
            if (!Init())
                return null;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {
                cn = Open();

                // Grouping by uid and one fixed ddt gives one row per uid, sorted by total in
                // descending order.
                command = new OleDbCommand(String.Format("SELECT uid, ddt, sum(damage) FROM userDamage WHERE ddt = Cdate('{0}') group by uid, ddt order by sum(damage) desc", dt1.ToString("dd.MM.yyyy")), cn);
                OleDbDataReader reader = command.ExecuteReader();

                // ListDictionary keeps insertion order, so the result stays sorted largest first;
                // keys are uid strings and values are boxed longs.
                System.Collections.Specialized.ListDictionary ret = new System.Collections.Specialized.ListDictionary();

                while (reader.Read())
                {
                    string uid = reader.GetString(0);
                    DateTime dt = reader.GetDateTime(1);
                    long sum = Convert.ToInt32(reader.GetDouble(2));

                    // Totals below 200 are left out; since rows arrive in descending order, every
                    // row after the first such total is skipped as well.
                    if (sum >= 200)
                    {
                        if (ret.Contains(uid))
                            ret[uid] = sum;
                        else
                            ret.Add(uid, sum);
                    }
                }

                return ret;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }

        // урон друзей из списка uids
        public static Dictionary<string, Dictionary<DateTime, int>> getDamage(DateTime dt2, int days, TimeSpan ts1, TimeSpan ts2, List<string> uids)
        {
            // Returns a map from uid to a map of date to damage total, for the listed uids over
            // the days ending at dt2, optionally limited to the time-of-day window ts1..ts2. Users
            // and dates without records are absent; null on failure.
            if (!Init())
                return null;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {
                cn = Open();

                // Covers exactly days dates ending at dt2: days=3 with dt2 on the 10th gives the
                // 8th through the 10th. The single-uid overload subtracts days instead and so
                // covers one more date.
                DateTime dt1 = dt2.AddDays(-(days - 1));
                // Only the time of day of start and finish is used; today's date just carries them
                // for formatting as HH:mm:ss.
                DateTime start = DateTime.Now.Date.Add(ts1);
                DateTime finish = DateTime.Now.Date.Add(ts2);

                StringBuilder sb = new StringBuilder();
                foreach (string uid in uids)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append("?");
                }

                // A window from 00:00 to at least 23:59 counts as the whole day and drops the tdt
                // filter; the two extra format arguments then go unused. Otherwise tdt, the
                // time-only copy of each record, must lie within ts1..ts2.
                if (ts1 <= new TimeSpan(0, 0, 0) && ts2 >= new TimeSpan(23, 59, 0))
                {
                    command = new OleDbCommand(String.Format("SELECT uid, ddt, sum(damage) FROM userDamage WHERE (uid in ({0})) And (ddt BETWEEN Cdate('{1}') AND Cdate('{2}')) group by uid, ddt", sb.ToString(), dt1.ToString("dd.MM.yyyy"), dt2.ToString("dd.MM.yyyy"), start.ToString("HH:mm:ss"), finish.ToString("HH:mm:ss")), cn);
                }
                else
                {
                    command = new OleDbCommand(String.Format("SELECT uid, ddt, sum(damage) FROM userDamage WHERE (uid in ({0})) And (ddt BETWEEN Cdate('{1}') AND Cdate('{2}')) And (tdt BETWEEN Cdate('{3}') AND Cdate('{4}')) group by uid, ddt", sb.ToString(), dt1.ToString("dd.MM.yyyy"), dt2.ToString("dd.MM.yyyy"), start.ToString("HH:mm:ss"), finish.ToString("HH:mm:ss")), cn);
                }
                // Values are added in the same order as the ? placeholders, which is how OleDb
                // binds them.
                foreach (string uid in uids)
                    command.Parameters.AddWithValue("@uid", uid);
                OleDbDataReader reader = command.ExecuteReader();

                Dictionary<string, Dictionary<DateTime, int>> dic = new Dictionary<string, Dictionary<DateTime, int>>();
                while (reader.Read())
                {
                    string uid = reader.GetString(0);
                    DateTime dt = reader.GetDateTime(1);
                    int damage = Convert.ToInt32(reader.GetDouble(2));

                    Dictionary<DateTime, int> d = null;
                    if (dic.ContainsKey(uid))
                    {
                        d = dic[uid];
                    }
                    else
                    {
                        d = new Dictionary<DateTime, int>();
                        dic.Add(uid, d);
                    }

                    // No key can collide here, because the query returns one row per uid and date.
                    d.Add(dt, damage);
                }

                return dic;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }
        // урон друга
        public static Dictionary<DateTime, int> getDamage(DateTime dt2, int days, TimeSpan ts1, TimeSpan ts2, string uid)
        {
            // Opens a connection for the overload below and closes it afterwards; null if Init
            // fails or anything throws.
            if (!Init())
                return null;

            OleDbConnection cn = null;
            try
            {
                cn = Open();
                return getDamage(dt2, days, ts1, ts2, uid, cn);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Works like the list overload for a single uid, but on a connection the caller supplies
        /// and keeps open, and the tdt time window is always applied. Keys are record dates (ddt);
        /// null on error.
        /// </summary>
        public static Dictionary<DateTime, int> getDamage(DateTime dt2, int days, TimeSpan ts1, TimeSpan ts2, string uid, OleDbConnection con)
        {
            OleDbCommand command = null;

            try
            {                
                // Subtracts the full day count, so the range holds days+1 dates: days=1 with today
                // gives yesterday and today.
                DateTime dt1 = dt2.AddDays(-(days));
                DateTime start = DateTime.Now.Date.Add(ts1);
                DateTime finish = DateTime.Now.Date.Add(ts2);

                command = new OleDbCommand(String.Format("SELECT uid, ddt, sum(damage) FROM userDamage WHERE uid = ? And (ddt BETWEEN Cdate('{0}') AND Cdate('{1}')) And (tdt BETWEEN Cdate('{2}') AND Cdate('{3}')) group by uid, ddt", dt1.ToString("dd.MM.yyyy"), dt2.ToString("dd.MM.yyyy"), start.ToString("HH:mm:ss"), finish.ToString("HH:mm:ss")), con);
                command.Parameters.AddWithValue("@uid", uid);
                OleDbDataReader reader = command.ExecuteReader();

                Dictionary<DateTime, int> dic = new Dictionary<DateTime, int>();
                while (reader.Read())
                {
                    DateTime dt = reader.GetDateTime(1);
                    int damage = Convert.ToInt32(reader.GetDouble(2));

                    dic.Add(dt, damage);
                }

                return dic;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
            }
        }

        /// <summary>
        /// Chart granularity for GetDamageGraphData: the hours of one day, or the days of one week
        /// or one month.
        /// </summary>
        public enum GraphPeriod
        {
            Day,
            Week,
            Month
        }

        /// <summary>
        /// Sums damage into chart buckets for the day, week or month that contains dtFor, either
        /// for the given uids or, with null, for all users. dt1 and dt2 return the first and last
        /// date of the period. The result maps each bucket, an hour 0 to 23 or a day of the month,
        /// to a boxed long total, in chronological order; null on failure.
        /// </summary>
        public static ListDictionary GetDamageGraphData(DateTime dtFor, GraphPeriod period, out DateTime dt1, out DateTime dt2, List<string> uids)
        {
            // The out values are assigned up front so they are set even when Init fails.
            dt1 = dt2 = DateTime.Now; ;

            if (!Init())
                return null;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            if (period == GraphPeriod.Day)
            {
                dt1 = dt2 = dtFor;
            }
            else
                if (period == GraphPeriod.Week)
                {
                    // Weeks run Monday to Sunday. DayOfWeek numbers Sunday as 0, which maps to a
                    // shift of 6. A Wednesday (3) gives shift 2, so dt1 is that week's Monday and
                    // dt2 the following Sunday.
                    int shift = (int)dtFor.DayOfWeek - 1;
                    if (shift < 0) shift = 6;
                    dt1 = dtFor.AddDays(-shift);
                    dt2 = dt1.AddDays(6);
                }
                else
                {
                    // The last day of the month is the first of the next month minus one day;
                    // December rolls over to January of the next year.
                    dt1 = new DateTime(dtFor.Year, dtFor.Month, 1);
                    int monthPlus = dtFor.Month + 1;
                    int year = dtFor.Year;
                    if (monthPlus > 12) { monthPlus = 1; year++; }
                    dt2 = new DateTime(year, monthPlus, 1).AddDays(-1);
                }

            // строка для выборки по друзьям
            string sFriendsSelect = "";
            // A null list leaves sFriendsSelect empty, so the WHERE clause keeps only the date
            // range.
            if (uids != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (string uid in uids)
                {
                    if (sb.Length > 0)
                        sb.Append(",");
                    sb.Append("?");
                }
                sFriendsSelect = String.Format("( uid IN ({0}) ) AND ", sb.ToString());
            }

            string sSelect = null;
            if (period == GraphPeriod.Day)
            {
                // Hourly buckets over the full timestamp from 00:00 on dt1 to 23:59 on dt2.
                // Ordering by max(dt) returns the groups in chronological order of their latest
                // record.
                sSelect = String.Format("SELECT Hour(dt), SUM(damage) FROM userDamage WHERE {0} (dt BETWEEN Cdate( '{1} 00:00' ) AND Cdate( '{2} 23:59' ) ) group by Hour(dt) order by max(dt)", sFriendsSelect, dt1.ToString("dd.MM.yyyy"), dt2.ToString("dd.MM.yyyy"));
            }
            else if (period == GraphPeriod.Week)
            {
               // WeekDay(dt,2) numbers Monday 1 through Sunday 7, which matches the Monday-based
               // week computed above.
               sSelect = String.Format("SELECT WeekDay(dt,2), SUM(damage) FROM userDamage WHERE {0} (dt BETWEEN Cdate( '{1} 00:00' ) AND Cdate( '{2} 23:59' ) ) group by WeekDay(dt,2) order by max(dt)", sFriendsSelect, dt1.ToString("dd.MM.yyyy"), dt2.ToString("dd.MM.yyyy"));
            }
            else
            {
                sSelect = String.Format("SELECT Day(dt), SUM(damage) FROM userDamage WHERE {0} (dt BETWEEN Cdate( '{1} 00:00' ) AND Cdate( '{2} 23:59' ) ) group by Day(dt) order by max(dt)", sFriendsSelect, dt1.ToString("dd.MM.yyyy"), dt2.ToString("dd.MM.yyyy"));
            }
            if (sSelect == null)
                return null;

            try
            {

                cn = Open();

                command = new OleDbCommand(sSelect, cn);
                if (uids != null)
                {
                    foreach (string uid in uids)
                        command.Parameters.AddWithValue("@uid", uid);
                }
                OleDbDataReader reader = command.ExecuteReader();

                // дата (час, день) - урон
                ListDictionary dic = new ListDictionary();

                while (reader.Read())
                {
                    // Converts the bucket number from whatever numeric type Jet returns for the
                    // grouping expression.
                    int time = Convert.ToInt32(reader.GetValue(0));
                    long sum = Convert.ToInt64(reader.GetDouble(1));
                    // Turns weekday numbers into days of the month: for a week starting on the
                    // 8th, Wednesday (3) becomes 3-1+8 = 10.
                    if (period == GraphPeriod.Week)
                        time = time - 1 + dt1.Day;

                    // Keys are unique because the query groups by the bucket.
                    dic.Add(time, sum);
                }

                return dic;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return null;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }

        // урон по UID
        public static int getDamage(DateTime dt1, DateTime dt2, string uid)
        {
            // Total damage for uid over full timestamps dt1 through dt2 inclusive, down to the
            // second. Returns 0 when there are no records and -1 when Init fails or the query
            // throws, which RegisterEnd checks for.
            if (!Init())
                return -1;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {

                cn = Open();

                // The # literals in yyyy-MM-dd HH:mm:ss form bring the time into the comparison,
                // unlike the date-only CDate filters elsewhere.
                command = new OleDbCommand(String.Format("select uid, sum(damage) from userDamage where uid=? and dt>=#{0}# and dt<=#{1}# group by uid", dt1.ToString("yyyy-MM-dd HH:mm:ss"), dt2.ToString("yyyy-MM-dd HH:mm:ss")), cn);
                command.Parameters.AddWithValue("@uid", uid);
                OleDbDataReader reader = command.ExecuteReader();

                int damage = 0;
                if (reader.Read())
                {
                    damage = Convert.ToInt32(reader.GetDouble(1));
                }

                return damage;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);
                return -1;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Stores an event taken from the battle screen's event list as type 'simple'.
        /// </summary>
        private static bool RegisterSimple(DateTime dt, string uid, int damage)
        {
            return Register(dt, uid, damage, "simple");
        }

        /// <summary>
        /// Stores the part of a battle-result damage total that is not yet recorded. Records for
        /// uid in the length seconds up to dt are summed and subtracted: a total of 5000 with 3200
        /// already stored writes 1800 as type 'end'. When the stored records already reach the
        /// total, nothing is written and true is returned; a failed lookup returns false.
        /// </summary>
        private static bool RegisterEnd(DateTime dt, string uid, int damage, int length)
        {
            DateTime dt1 = dt.AddSeconds(-length);
            int prev = getDamage(dt1, dt, uid);

            if (prev < 0)
                return false;

            if (damage > prev)
            {
                prev = damage - prev;
                return Register(dt, uid, prev, "end");
            }
            else
                return true;
        }

        /// <summary>
        /// Inserts one userDamage row and returns false when Init fails, the user is filtered out
        /// or the insert throws. The filter rejects a uid only while MainForm.listFriendsAll is
        /// loaded, the uid is not in it and damage is below 1000; non-friends with 1000 or more are
        /// still stored.
        /// </summary>
        private static bool Register(DateTime dt, string uid, int damage, string type)
        {
            if (!Init())
                return false;

            // если это не друг
            if (MainForm.listFriendsAll != null && !MainForm.listFriendsAll.ContainsKey(uid) && damage < 1000)
                return false;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            try
            {
                cn = Open();

                // dt goes in as text in the current culture's format and Jet reads it three times:
                // as the full dt, through DATEVALUE into the date-only ddt, and through TIMEVALUE
                // into the time-only tdt. A record at 14:30:05 thus gets ddt at midnight of its
                // day and tdt 14:30:05, which the day and time-window filters depend on.
                command = new OleDbCommand(String.Format("insert into userDamage (uid, dt, ddt, tdt, damage, type) values (?,'{0}', DATEVALUE('{0}'), TIMEVALUE('{0}'), {1}, '{2}');", dt, damage, type), cn);
                command.Parameters.AddWithValue("@uid", uid);
                command.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                MainForm.ThreadAddLog(MainForm.mainForm.Handle, ex.Message);

                return false;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Deletes userDamage records dated before midnight days days ahead of dt's date; false on
        /// any failure. With days=30 that cutoff day and everything after it stay; userAction
        /// snapshots are left alone.
        /// </summary>
        internal static bool Cut(DateTime dt, int days)
        {
            if (!Init())
                return false;

            OleDbConnection cn = null;
            OleDbCommand command = null;

            DateTime dt1 = dt.Date.AddDays(-days);
            try
            {
                cn = Open();

                command = new OleDbCommand(String.Format("delete from userDamage where dt<CDate('{0}')", dt1.ToString("dd.MM.yyyy")), cn);
                command.ExecuteNonQuery();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (command != null) command.Dispose();
                if (cn != null) cn.Close();
            }
        }

        /// <summary>
        /// Entry point for parsed screen data. Only the 'battle' and 'boss' screens are handled;
        /// any other screen value does nothing.
        /// </summary>
        public static void Register(DateTime dt, XmlDocument doc)
        {
            string screen = XmlUtil.GetString(doc, "data/screen");

            // если экран битвы
            if (screen == "battle")
            {
                // friendsDamageList is rebuilt from the document's event list on each battle
                // screen.
                XmlNodeList nl = doc.SelectNodes("data/latest_events/events/friend");
                friendsDamageList.Clear();
                foreach (XmlNode fr in nl)
                {
                    string uid = XmlUtil.GetString(fr, "uid");
                    int damage = XmlUtil.GetInt(fr, "damage");

                    friendsDamageList.Add(new Damage(uid, damage));
                }

                // Only the new leading entries are stored, and all of them get the caller's dt
                // rather than a time per event.
                int friendsRecoverLength = GetFriendsUnlikeListLength();

                for (int i = 0; i < friendsRecoverLength; i++)
                {
                    RegisterSimple(dt, friendsDamageList[i].uid, friendsDamageList[i].damage);
                }

                // The current list becomes the baseline for the next battle screen; the same
                // Damage objects are shared by both lists, not copied.
                friendsDamageListPrev.Clear();
                foreach (Damage dmg in friendsDamageList)
                {
                    friendsDamageListPrev.Add(dmg);
                }
            }
            else
                if (screen == "boss")
                {
                    // The result screen gives the battle length in seconds and its end as a Unix
                    // timestamp, which MainForm.UnixTime converts. Together they set the window
                    // that RegisterEnd checks for each friend.
                    int length = XmlUtil.GetInt(doc, "data/battle_result/length", 0);
                    long finish_ts = XmlUtil.GetLong(doc, "data/battle_result/finish_ts", 0);
                    DateTime dt1 = MainForm.UnixTime(finish_ts);

                    XmlNodeList nl = doc.SelectNodes("data/battle_result/friends_rating/friend");
                    foreach (XmlNode fr in nl)
                    {
                        string uid = XmlUtil.GetString(fr, "uid");
                        int damage = XmlUtil.GetInt(fr, "damage");

                        RegisterEnd(dt1, uid, damage, length);
                    }

                    // Clearing the baseline makes the next battle screen count its whole event
                    // list as new.
                    friendsDamageListPrev.Clear();
                }
        }
    }
}
