using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace BossManager
{
	/// <summary>
	/// Calls to the VK API (friends, users, lists, groups, board, wall) and the game models of
	/// other players. Replies are JSON, read as XML through JSONHelper.ConvertJSONToXML. Used from
	/// the UI thread and from the scan threads, so the caches are locked.
	/// </summary>
	public static partial class VKAPI
	{
		public enum FriendStatus
		{
			Error = -1,
			NotFriend = 0,
			NoFriend = 0,
			OutRequest = 1,
			InRequest = 2,
			Friend = 3
		}

		public class UserInfo
		{
			public string uid;
			public string FullName = "";
			public List<string> lists = new List<string>();
			public string message;
			public bool online;
			public bool deactivated;
			public int Mutuals;
			public FriendStatus fs = FriendStatus.Error;
			public string photo = "";
			public string activity = "";

			public override bool Equals(object obj)
			{
				UserInfo ui = obj as UserInfo;
				return ui != null && ui.uid == uid;
			}

			public override int GetHashCode()
			{
				return uid == null ? 0 : uid.GetHashCode();
			}
		}

		public class FriendsList
		{
			public string lid;
			public string name;

			public override string ToString()
			{
				return name;
			}
		}

		public class FriendModel
		{
			public UserInfo ui;
			public DateTime dtLoad = DateTime.Now;
			public string name = "";
			public int rating;
			public int level;
			public int Boss4Rating;
			public int Boss9Rating;
			public string backgroundName = "";
			public int beard;
			public int craft_coolness;
			public int totalPoints;
			public int maxDamage;
			public int maxDamageR;
			public int maxPoison;
			public int maxRub;
			public int talents;
			public string inOne = "";
			public string inOne1 = "";
			public string inOne2 = "";
			public Dictionary<string, int> spellComboList = new Dictionary<string, int>();
			public Dictionary<string, int> bosses = new Dictionary<string, int>();
			public Dictionary<string, int> playerAchievements = new Dictionary<string, int>();
			public string guildId = "";
			public string guildName = "";
			public long guildExp;
			public DateTime guildCreation;
			public int guildPopulation;
			public string guildRankId = "";
			public string guildRankName = "";
			public bool guildRecruitment;
			public UserInfo guildLeader;
			public UserInfo guildFounder;
		}

		public static bool useVKAPI = true;
		/// <summary>Адрес VK API и адрес входа; по умолчанию из настроек, тесты меняют их.</summary>
		public static string ApiUrl = Properties.Settings.Default.VKApiUrl;
		public static string OAuthUrl = Properties.Settings.Default.VKOAuthUrl;
		public static Dictionary<string, FriendModel> Models = new Dictionary<string, FriendModel>();
		private static Dictionary<string, FriendStatus> statusCache = new Dictionary<string, FriendStatus>();
		private static string access_token;

		/// <summary>
		/// One VK API method call (POST, so long texts fit). Returns the reply as XML (root/response, or root/error
		/// for the caller to read), or null when VK API is off or the request failed (logged).
		/// </summary>
		private static XmlDocument Call(string method, string args)
		{
			if (!useVKAPI)
				return null;
			string data = "v=5.131&" + args;
			if (access_token != null)
				data += "&access_token=" + access_token;
			try
			{
				using (WebClient wc = new WebClient())
				{
					wc.Encoding = Encoding.UTF8;
					wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
					return JSONHelper.ConvertJSONToXML(wc.UploadString(ApiUrl + method, data));
				}
			}
			catch (Exception ex)
			{
				if (MainForm.mainForm != null)
					MainForm.ThreadAddLogUrlError(ApiUrl + method, ex.Message);
				return null;
			}
		}

		private static UserInfo ParseUser(XmlNode item)
		{
			UserInfo ui = new UserInfo();
			ui.uid = XmlUtil.GetString(item, "id", "");
			ui.FullName = XmlUtil.GetString(item, "first_name", "") + " " + XmlUtil.GetString(item, "last_name", "");
			ui.online = XmlUtil.GetInt(item, "online", 0) == 1;
			ui.deactivated = item.SelectSingleNode("deactivated") != null;
			ui.photo = XmlUtil.GetString(item, "photo_100", "");
			ui.activity = XmlUtil.GetString(item, "status", "");
			ui.Mutuals = XmlUtil.GetInt(item, "common_count", 0);
			foreach (XmlNode l in item.SelectNodes("lists/item"))
				ui.lists.Add(l.InnerText);
			return ui;
		}

		/// <summary>
		/// A page of a list method (friends, requests, followers, members). Items are either user
		/// objects or bare ids; bare ids are resolved with getUsers. Empty on failure.
		/// </summary>
		private static UserInfo[] GetList(string method, string args, int offset, int count, ref string total, FriendStatus fs)
		{
			if (count > 0)
				args += string.Format("&offset={0}&count={1}", offset, count);
			XmlDocument doc = Call(method, args);
			if (doc == null || doc.SelectSingleNode("root/response") == null)
				return new UserInfo[0];
			total = XmlUtil.GetString(doc, "root/response/count", "");
			List<UserInfo> list = new List<UserInfo>();
			List<string> ids = new List<string>();
			foreach (XmlNode item in doc.SelectNodes("root/response/items/item"))
			{
				if (item.SelectSingleNode("id") != null)
					list.Add(ParseUser(item));
				else
					ids.Add(item.InnerText);
			}
			if (ids.Count > 0)
				list.AddRange(getUsers(ids));
			foreach (UserInfo ui in list)
				ui.fs = fs;
			return list.ToArray();
		}

		private static UserInfo[] GetList(string method, string args, FriendStatus fs)
		{
			string total = "";
			return GetList(method, args, 0, 0, ref total, fs);
		}

		public static bool Login()
		{
			if (!useVKAPI)
				return false;
			try
			{
				using (WebClient wc = new WebClient())
				{
					wc.Encoding = Encoding.UTF8;
					XmlDocument doc = JSONHelper.ConvertJSONToXML(wc.DownloadString(OAuthUrl + "token?scope=friends,wall,groups,pages"));
					access_token = XmlUtil.GetString(doc, "root/access_token", "");
				}
			}
			catch (Exception ex)
			{
				if (MainForm.mainForm != null)
					MainForm.ThreadAddLogUrlError(OAuthUrl, ex.Message);
				access_token = null;
			}
			if (access_token == "")
				access_token = null;
			return access_token != null;
		}

		public static void Logout(bool bAutoLogout)
		{
			access_token = null;
		}

		public static long getServerTime()
		{
			XmlDocument doc = Call("utils.getServerTime", "");
			return doc == null ? 0 : XmlUtil.GetLong(doc, "root/response", 0L);
		}

		/// <summary>
		/// Rating needed for each level, level 1 first. The game's data sent to the program has no
		/// such list, so the table is kept here.
		/// </summary>
		private static readonly int[] levelRatings = { 0, 100, 300, 700, 1500, 3000, 6000, 12000, 25000, 50000, 100000, 200000, 400000, 800000, 1600000 };

		public static int Level(int rating)
		{
			int level = 0;
			while (level < levelRatings.Length && rating >= levelRatings[level])
				level++;
			return level;
		}

		/// <summary>
		/// users.get for ids or screen names, in input order. Ids VK does not know are left out.
		/// Works without Login. With VK API off each id comes back as itself.
		/// </summary>
		public static UserInfo[] getUsers(IEnumerable<string> uids)
		{
			List<string> ids = new List<string>(uids);
			List<UserInfo> result = new List<UserInfo>();
			if (!useVKAPI)
			{
				foreach (string id in ids)
				{
					UserInfo ui = new UserInfo();
					ui.uid = id;
					ui.FullName = id;
					result.Add(ui);
				}
				return result.ToArray();
			}
			for (int i = 0; i < ids.Count; i += 300)
			{
				string part = string.Join(",", ids.GetRange(i, Math.Min(300, ids.Count - i)).ToArray());
				XmlDocument doc = Call("users.get", "fields=online,photo_100,status,common_count&user_ids=" + Uri.EscapeDataString(part));
				if (doc == null)
					continue;
				foreach (XmlNode item in doc.SelectNodes("root/response/item"))
					result.Add(ParseUser(item));
			}
			return result.ToArray();
		}

		public static UserInfo getUser(string uid)
		{
			if (string.IsNullOrEmpty(uid))
				return null;
			UserInfo[] arr = getUsers(new string[] { uid });
			return arr.Length > 0 ? arr[0] : null;
		}

		/// <summary>Numeric uid for an id, screen name or page link; null when not found.</summary>
		public static string getUID(string s)
		{
			s = s.Trim().TrimEnd('/');
			UserInfo ui = getUser(s.Substring(s.LastIndexOf('/') + 1));
			return ui == null ? null : ui.uid;
		}

		private const string friendFields = "fields=online,lists,photo_100,status,common_count";

		public static UserInfo[] getFriends(string uid = null)
		{
			return GetList("friends.get", friendFields + (uid == null ? "" : "&user_id=" + Uri.EscapeDataString(uid)), uid == null ? FriendStatus.Friend : FriendStatus.Error);
		}

		public static UserInfo[] getFriends(int offset, int count, ref string total)
		{
			return GetList("friends.get", friendFields, offset, count, ref total, FriendStatus.Friend);
		}

		public static UserInfo[] getFriends(string uid, int offset, int count, ref string total)
		{
			return GetList("friends.get", friendFields + "&user_id=" + Uri.EscapeDataString(uid), offset, count, ref total, FriendStatus.Error);
		}

		public static UserInfo[] getFriendsLid(string lid)
		{
			return GetList("friends.get", friendFields + "&list_id=" + lid, FriendStatus.Friend);
		}

		/// <summary>All friend uids (value 1); null on failure.</summary>
		public static Dictionary<string, int> getFriendsAll()
		{
			XmlDocument doc = Call("friends.get", "");
			if (doc == null || doc.SelectSingleNode("root/response") == null)
				return null;
			Dictionary<string, int> all = new Dictionary<string, int>();
			foreach (XmlNode item in doc.SelectNodes("root/response/items/item"))
				all[item.InnerText] = 1;
			return all;
		}

		public static UserInfo[] getRequests()
		{
			return GetList("friends.getRequests", "out=0", FriendStatus.InRequest);
		}

		public static UserInfo[] getRequests(int out_, int offset, int count, ref string total)
		{
			return GetList("friends.getRequests", "out=" + out_, offset, count, ref total, out_ == 1 ? FriendStatus.OutRequest : FriendStatus.InRequest);
		}

		public static UserInfo[] getOutRequests()
		{
			return GetList("friends.getRequests", "out=1", FriendStatus.OutRequest);
		}

		public static UserInfo[] getFollowers()
		{
			return GetList("users.getFollowers", "", FriendStatus.InRequest);
		}

		public static UserInfo[] getFollowers(int offset, int count, ref string total)
		{
			return GetList("users.getFollowers", "", offset, count, ref total, FriendStatus.InRequest);
		}

		/// <summary>Group members; null when the group can't be read.</summary>
		public static UserInfo[] getGroupMembers(string gid)
		{
			UserInfo[] arr = GetList("groups.getMembers", "group_id=" + Uri.EscapeDataString(gid), FriendStatus.Error);
			return arr.Length == 0 ? null : arr;
		}

		public static UserInfo[] getGroupMembers(string gid, int offset, int count, ref string total)
		{
			return GetList("groups.getMembers", "group_id=" + Uri.EscapeDataString(gid), offset, count, ref total, FriendStatus.Error);
		}

		public static bool IsGroupMember(string gid, string uid)
		{
			XmlDocument doc = Call("groups.isMember", string.Format("group_id={0}&user_id={1}", Uri.EscapeDataString(gid), uid));
			return doc != null && XmlUtil.GetString(doc, "root/response", "") == "1";
		}

		/// <summary>Uids of the player's black list; empty on failure.</summary>
		public static string[] getBlackList()
		{
			List<string> uids = new List<string>();
			XmlDocument doc = Call("account.getBanned", "count=200");
			if (doc != null)
				foreach (XmlNode item in doc.SelectNodes("root/response/items/item"))
					uids.Add(item.InnerText);
			return uids.ToArray();
		}

		/// <summary>Texts of all comments of a group board topic, joined with '\n'; "" on failure.</summary>
		public static string GetBoard(string gid, string topicId)
		{
			StringBuilder sb = new StringBuilder();
			int offset = 0;
			while (true)
			{
				XmlDocument doc = Call("board.getComments", string.Format("group_id={0}&topic_id={1}&offset={2}&count=100", gid, topicId, offset));
				if (doc == null)
					break;
				XmlNodeList items = doc.SelectNodes("root/response/items/item");
				foreach (XmlNode item in items)
					sb.Append(XmlUtil.GetString(item, "text", "")).Append('\n');
				offset += items.Count;
				if (items.Count < 100)
					break;
			}
			return sb.ToString();
		}

		private static FriendStatus ToStatus(int friend_status)
		{
			switch (friend_status)
			{
				case 1: return FriendStatus.OutRequest;
				case 2: return FriendStatus.InRequest;
				case 3: return FriendStatus.Friend;
				default: return FriendStatus.NotFriend;
			}
		}

		private static void SetCache(string uid, FriendStatus fs)
		{
			lock (statusCache)
				statusCache[uid] = fs;
		}

		/// <summary>friends.areFriends for many users; fills the status cache.</summary>
		public static Dictionary<string, FriendStatus> areFriends(List<string> uids)
		{
			Dictionary<string, FriendStatus> result = new Dictionary<string, FriendStatus>();
			for (int i = 0; i < uids.Count; i += 300)
			{
				string part = string.Join(",", uids.GetRange(i, Math.Min(300, uids.Count - i)).ToArray());
				XmlDocument doc = Call("friends.areFriends", "user_ids=" + part);
				if (doc == null)
					continue;
				foreach (XmlNode item in doc.SelectNodes("root/response/item"))
				{
					string uid = XmlUtil.GetString(item, "user_id", "");
					FriendStatus fs = ToStatus(XmlUtil.GetInt(item, "friend_status", 0));
					result[uid] = fs;
					SetCache(uid, fs);
				}
			}
			return result;
		}

		/// <summary>Friend status of one user; Error when it can't be had.</summary>
		public static FriendStatus areFriends(string uid)
		{
			Dictionary<string, FriendStatus> result = areFriends(new List<string> { uid });
			return result.ContainsKey(uid) ? result[uid] : FriendStatus.Error;
		}

		/// <summary>Cached status only, no request; Error when not cached.</summary>
		public static FriendStatus areFriendsCache(string uid)
		{
			lock (statusCache)
				return statusCache.ContainsKey(uid) ? statusCache[uid] : FriendStatus.Error;
		}

		public static FriendStatus areFriendsReload(string uid)
		{
			lock (statusCache)
				statusCache.Remove(uid);
			return areFriends(uid);
		}

		public static void ClearFriendStatusCache()
		{
			lock (statusCache)
				statusCache.Clear();
		}

		/// <summary>
		/// friends.add with a message. resp is VK's answer ("1" request sent, "2" request
		/// approved); errorCode is -1 with no error, else VK's error_code and error_msg.
		/// </summary>
		public static void friendsAdd(string uid, string text, ref string resp, ref int errorCode, ref string errorText)
		{
			resp = "";
			errorCode = -1;
			errorText = "";
			XmlDocument doc = Call("friends.add", string.Format("user_id={0}&text={1}", uid, Uri.EscapeDataString(text ?? "")));
			if (doc == null)
				return;
			if (doc.SelectSingleNode("root/error") != null)
			{
				errorCode = XmlUtil.GetInt(doc, "root/error/error_code", 0);
				errorText = XmlUtil.GetString(doc, "root/error/error_msg", "");
				return;
			}
			resp = XmlUtil.GetString(doc, "root/response", "");
			if (resp == "1")
				SetCache(uid, FriendStatus.OutRequest);
			else if (resp == "2")
				SetCache(uid, FriendStatus.Friend);
		}

		public static void friendsDelete(string uid)
		{
			string resp = "";
			friendsDelete(uid, ref resp);
		}

		/// <summary>friends.delete. resp "1": removed from friends, "2": a request was rejected or cancelled.</summary>
		public static void friendsDelete(string uid, ref string resp)
		{
			resp = "";
			XmlDocument doc = Call("friends.delete", "user_id=" + uid);
			if (doc == null || doc.SelectSingleNode("root/response") == null)
				return;
			if (XmlUtil.GetInt(doc, "root/response/friend_deleted", 0) == 1)
				resp = "1";
			else if (XmlUtil.GetInt(doc, "root/response/success", 0) == 1)
				resp = "2";
			SetCache(uid, FriendStatus.NotFriend);
		}

		public static FriendsList[] getLists()
		{
			List<FriendsList> lists = new List<FriendsList>();
			XmlDocument doc = Call("friends.getLists", "");
			if (doc != null)
			{
				foreach (XmlNode item in doc.SelectNodes("root/response/items/item"))
				{
					FriendsList fl = new FriendsList();
					fl.lid = XmlUtil.GetString(item, "id", "");
					fl.name = XmlUtil.GetString(item, "name", "");
					lists.Add(fl);
				}
			}
			return lists.ToArray();
		}

		/// <summary>Sets the user's friend lists to exactly lids (friends.edit).</summary>
		public static void addUserToList(string uid, List<string> lids)
		{
			Call("friends.edit", string.Format("user_id={0}&list_ids={1}", uid, string.Join(",", lids.ToArray())));
		}

		/// <summary>Adds the user to one more list, keeping the lists he is in.</summary>
		public static void addUserToList(string uid, FriendsList fl)
		{
			if (fl == null)
				return;
			List<string> lids = FriendLids(uid);
			if (!lids.Contains(fl.lid))
				lids.Add(fl.lid);
			addUserToList(uid, lids);
		}

		private static List<string> FriendLids(string uid)
		{
			foreach (UserInfo friend in getFriends())
			{
				if (friend.uid == uid)
					return friend.lists;
			}
			return new List<string>();
		}

		public static void UpdateFriendsLid(UserInfo ui)
		{
			ui.lists = FriendLids(ui.uid);
		}

		/// <summary>
		/// The game model of another player, read from the game server with getInfo. Cached in
		/// Models; null when the game is not installed. bError is set when the server can't be
		/// reached.
		/// </summary>
		public static FriendModel GetFriendsModel(UserInfo ui, ref bool bError)
		{
			return GetFriendsModel(ui, false, ref bError);
		}

		public static FriendModel GetFriendsModel(UserInfo ui, bool bReload, ref bool bError)
		{
			bError = false;
			lock (Models)
			{
				if (!bReload && Models.ContainsKey(ui.uid))
					return Models[ui.uid];
			}
			string xml = MainForm.Post(string.Format("http://{0}/prison/universal.php?getInfo", MainForm.ip), string.Format("method=getInfo&key={0}&user={1}", MainForm.auth_key, ui.uid));
			if (string.IsNullOrEmpty(xml))
			{
				bError = true;
				return null;
			}
			FriendModel fm = null;
			if (xml.Trim() != "<result>0</result>")
				fm = ReadModel(ui, xml);
			lock (Models)
				Models[ui.uid] = fm;
			return fm;
		}

		/// <summary>
		/// Builds the model from another player's getInfo reply, parsed by BossManager.UserInfo.
		/// The guild and city parts are left out of that parse (they are the own player's: the
		/// guild needs the own player as a member, the cities go into MainForm.cityInfoMap) and
		/// the guild is read here.
		/// </summary>
		private static FriendModel ReadModel(UserInfo ui, string xml)
		{
			FriendModel fm = new FriendModel();
			fm.ui = ui;
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(xml);
			XmlNode guild = doc.SelectSingleNode("data/playerGuild");
			if (guild != null)
				guild.ParentNode.RemoveChild(guild);
			XmlNode cities = doc.SelectSingleNode("data/playerCities");
			if (cities != null)
				cities.ParentNode.RemoveChild(cities);
			BossManager.UserInfo info = new BossManager.UserInfo(doc.OuterXml);
			fm.name = info.UserName;
			int.TryParse(info.Rating, out fm.rating);
			int.TryParse(info.Level, out fm.level);
			fm.playerAchievements = info.playerAchievements;
			fm.totalPoints = info.TotalPoints;
			foreach (KeyValuePair<string, string> kv in info.spellComboList)
				fm.spellComboList[kv.Key] = Convert.ToInt32(kv.Value);
			foreach (KeyValuePair<string, BossManager.UserInfo.PlayerWin> kv in info.ListPlayerWin)
				fm.bosses[kv.Key] = Convert.ToInt32(kv.Value.winCount);
			fm.Boss4Rating = fm.bosses.ContainsKey("4") ? fm.bosses["4"] : 0;
			fm.Boss9Rating = fm.bosses.ContainsKey("9") ? fm.bosses["9"] : 0;
			foreach (string item in info.slotItemList.Values)
				if (MainForm.CraftItemsList.ContainsKey(item))
					fm.craft_coolness += MainForm.CraftItemsList[item].coolness;
			fm.maxDamage = AchievementValue(fm.playerAchievements, "1");
			fm.maxDamageR = AchievementValue(fm.playerAchievements, "383");
			fm.maxPoison = AchievementValue(fm.playerAchievements, "2");
			fm.maxRub = AchievementValue(fm.playerAchievements, "42");
			fm.beard = XmlUtil.GetInt(doc, "data/user/beard", 0);
			fm.talents = XmlUtil.GetInt(doc, "data/user/talents", 0);
			// В одного: the solo bosses as MainForm.IsSoloBoss counts them
			if (AchievementValue(fm.playerAchievements, "246", true) > 0 && MainForm.BossInfoList.ContainsKey("12"))
				fm.inOne = MainForm.BossInfoList["12"].name;
			if (AchievementValue(fm.playerAchievements, "248", true) > 0 && MainForm.BossInfoList.ContainsKey("13"))
				fm.inOne1 = MainForm.BossInfoList["13"].name;
			foreach (MainForm.BossSubquest sq in MainForm.BossSubquestList.Values)
				if (info.playerSubQuests.Contains(sq.id) && MainForm.BossInfoList.ContainsKey(sq.bossId))
					fm.inOne2 += (fm.inOne2 == "" ? "" : "+") + MainForm.BossInfoList[sq.bossId].name;
			if (guild != null)
			{
				fm.guildId = XmlUtil.GetString(guild, "guildId", "");
				fm.guildName = XmlUtil.GetString(guild, "name", "");
				fm.guildExp = XmlUtil.GetLong(guild, "exp", 0L);
				fm.guildLeader = getUser(XmlUtil.GetString(guild, "leader", ""));
				fm.guildFounder = getUser(XmlUtil.GetString(guild, "founder", ""));
				fm.guildCreation = MainForm.UnixTime(XmlUtil.GetLong(guild, "creation", 0L));
				fm.guildRecruitment = XmlUtil.GetInt(guild, "recruitment", 0) != 0;
				fm.guildPopulation = guild.SelectNodes("members/member").Count;
				foreach (XmlNode member in guild.SelectNodes("members/member"))
				{
					if (member.InnerText == ui.uid)
					{
						fm.guildRankId = XmlUtil.GetAttributeString(member, "rank");
						XmlNode rank = guild.SelectSingleNode("ranks/rank[@id='" + fm.guildRankId + "']");
						if (rank != null)
							fm.guildRankName = XmlUtil.GetAttributeString(rank, "name");
					}
				}
			}
			return fm;
		}

		/// <summary>
		/// The first requirement value of the level the player has in an achievement (e.g. the
		/// damage reached for achievement "1"); 0 when he has none. With bLevel the level itself.
		/// </summary>
		private static int AchievementValue(Dictionary<string, int> pa, string id, bool bLevel = false)
		{
			if (!pa.ContainsKey(id))
				return 0;
			if (bLevel)
				return pa[id];
			if (!MainForm.AchievementList.ContainsKey(id))
				return 0;
			foreach (MainForm.Achievement.Level l in MainForm.AchievementList[id].levels)
				if (l.level == pa[id] && l.reqs.Count > 0 && l.reqs[0].ContainsKey("value"))
					return Convert.ToInt32(l.reqs[0]["value"]);
			return 0;
		}

		/// <summary>Text of the last post of the user on the group wall; null when there is none.</summary>
		public static string wallGetLastMyMessage(string gid, string uid)
		{
			XmlDocument doc = Call("wall.get", string.Format("owner_id=-{0}&count=100", gid));
			if (doc == null)
				return null;
			foreach (XmlNode item in doc.SelectNodes("root/response/items/item"))
				if (XmlUtil.GetString(item, "from_id", "") == uid)
					return XmlUtil.GetString(item, "text", "");
			return null;
		}

		/// <summary>
		/// The latest post on the group wall: its text (null when none), the author's name as
		/// title and the post id.
		/// </summary>
		public static string wallGetLastMessage(string gid, ref string title, ref string msgId)
		{
			XmlDocument doc = Call("wall.get", string.Format("owner_id=-{0}&count=1", gid));
			XmlNode item = doc == null ? null : doc.SelectSingleNode("root/response/items/item");
			if (item == null)
				return null;
			msgId = XmlUtil.GetString(item, "id", "");
			UserInfo author = getUser(XmlUtil.GetString(item, "from_id", ""));
			title = author == null ? "" : author.FullName;
			return XmlUtil.GetString(item, "text", "");
		}

		/// <summary>
		/// Posts msg on the group wall; attachments (e.g. page ids from WikiSave) go with
		/// attachType as VK attachments "page-gid_id".
		/// </summary>
		public static void wallPostToGroup(string gid, string msg, string attachType = null, params string[] attachments)
		{
			string args = string.Format("owner_id=-{0}&from_group=1&message={1}", gid, Uri.EscapeDataString(msg));
			if (attachType != null && attachments.Length > 0)
				args += "&attachments=" + attachType + string.Join("," + attachType, attachments);
			Call("wall.post", args);
		}

		/// <summary>
		/// Saves a wiki page in the group; returns "-gid_pageid" for wallPostToGroup, null on failure.
		/// The text goes as the caller writes it: the report encodes its own "+" as "%2B".
		/// </summary>
		public static string WikiSave(string gid, string title, string text)
		{
			XmlDocument doc = Call("pages.save", string.Format("group_id={0}&title={1}&text={2}", gid, Uri.EscapeDataString(title), text));
			string pid = doc == null ? "" : XmlUtil.GetString(doc, "root/response", "");
			return pid == "" ? null : string.Format("-{0}_{1}", gid, pid);
		}
	}
}

namespace VKAPI
{
}
