using System;
using System.Collections.Generic;

namespace BossManager
{
	partial class MainForm
	{
		private static readonly DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// The server's timestamps are Unix seconds; the program compares them with DateTime.Now,
		/// so the result is local time.
		/// </summary>
		public static DateTime UnixTime(long ts)
		{
			return unixEpoch.AddSeconds(ts).ToLocalTime();
		}

		public static long TimeStamp(DateTime dt)
		{
			return (long)(dt.ToUniversalTime() - unixEpoch).TotalSeconds;
		}

		public static string FormatTS(TimeSpan ts)
		{
			return String.Format("{0}:{1:00}:{2:00}", (int)ts.TotalHours, Math.Abs(ts.Minutes), Math.Abs(ts.Seconds));
		}

		/// <summary>
		/// Guild level for an amount of guild exp: the last level of guildInfo.levels whose
		/// threshold the exp has reached.
		/// </summary>
		public static int GetLevel(long exp)
		{
			int level = 0;
			foreach(KeyValuePair<int, int> kv in guildInfo.levels)
			{
				if(exp < kv.Value)
					break;
				level = kv.Key;
			}
			return level;
		}
	}

	public class FriendInfo
	{
	}
}

namespace configClass
{
}
