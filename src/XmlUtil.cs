using System;
using System.Globalization;
using System.Xml;

namespace BossManager
{
	/// <summary>
	/// Reads values out of the game's replies and the settings files. The path is a plain child path
	/// ("data/user/name", "root/code"); the value is the InnerText of the first node it matches.
	/// A missing node, or text that does not parse, gives the default ("", 0, false when none is given).
	/// </summary>
	public static class XmlUtil
	{
		public static string GetString(XmlNode node, string path)
		{
			return GetString(node, path, "");
		}

		public static string GetString(XmlNode node, string path, string def)
		{
			XmlNode n = (node == null) ? null : node.SelectSingleNode(path);
			if(n == null || n.InnerText.Length == 0)
				return def;
			return n.InnerText;
		}

		public static int GetInt(XmlNode node, string path)
		{
			return GetInt(node, path, 0);
		}

		public static int GetInt(XmlNode node, string path, int def)
		{
			int value;
			return int.TryParse(GetString(node, path), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : def;
		}

		public static long GetLong(XmlNode node, string path)
		{
			return GetLong(node, path, 0);
		}

		public static long GetLong(XmlNode node, string path, long def)
		{
			long value;
			return long.TryParse(GetString(node, path), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : def;
		}

		public static bool GetBool(XmlNode node, string path)
		{
			return GetBool(node, path, false);
		}

		/// <summary>
		/// "true"/"false" as the settings files and converted JSON write them; the server's "1"/"0" too.
		/// </summary>
		public static bool GetBool(XmlNode node, string path, bool def)
		{
			string s = GetString(node, path).Trim().ToLower();
			long value;
			if(s == "true")
				return true;
			if(s == "false")
				return false;
			return long.TryParse(s, out value) ? value != 0 : def;
		}

		public static string GetAttributeString(XmlNode node, string name)
		{
			XmlAttribute attr = (node == null || node.Attributes == null) ? null : node.Attributes[name];
			return attr == null ? null : attr.Value;
		}
	}
}
