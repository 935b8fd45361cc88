using System.Collections.Generic;
using System.Xml;

namespace BossManager
{
	/// <summary>
	/// The getCityInfo reply of one city: mastery and liking (day and night), and its missions in
	/// server order: 0..6 the day set, 7..13 the night set of a prison.
	/// </summary>
	public class CityInfo
	{
		public int mastery;
		public int darkMastery;
		public long sympathyCitizens;
		public long darkSympathyCitizens;
		public List<Mission> missions = new List<Mission>();

		public class Mission
		{
			public string id;
			public string missionText;
			public int completeTick;
			public int allTick;
			public int necessaryEnergy;
		}

		/// <summary>
		/// Reads data/city/{missionLevel,darkMissionLevel,liking,darkLiking} (the names of getInfo's
		/// playerCity) and data/missions/mission{id,text,completeTick,allTick,energy}.
		/// </summary>
		public CityInfo(XmlDocument doc)
		{
			XmlNode city = doc.SelectSingleNode("data/city");
			mastery = XmlUtil.GetInt(city, "missionLevel");
			darkMastery = XmlUtil.GetInt(city, "darkMissionLevel");
			sympathyCitizens = XmlUtil.GetLong(city, "liking");
			darkSympathyCitizens = XmlUtil.GetLong(city, "darkLiking");
			foreach(XmlNode node in doc.SelectNodes("data/missions/mission"))
			{
				Mission m = new Mission();
				m.id = XmlUtil.GetString(node, "id");
				m.missionText = XmlUtil.GetString(node, "text");
				m.completeTick = XmlUtil.GetInt(node, "completeTick");
				m.allTick = XmlUtil.GetInt(node, "allTick");
				m.necessaryEnergy = XmlUtil.GetInt(node, "energy");
				missions.Add(m);
			}
		}
	}
}
