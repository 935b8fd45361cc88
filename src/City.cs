using System;
using System.Xml;

namespace BossManager
{
	/// <summary>
	/// One city ("зона") of the getCities reply (data/cities/city). Sorted by its numeric id; the
	/// combo box shows its name.
	/// </summary>
	public class City : IComparable<City>
	{
		public string id;
		public string name;
		public string type;
		public bool availability;

		public City(XmlNode node)
		{
			id = XmlUtil.GetString(node, "id");
			name = XmlUtil.GetString(node, "name");
			type = XmlUtil.GetString(node, "type");
			availability = XmlUtil.GetBool(node, "availability");
		}

		/// <summary>
		/// Numeric ids compare as numbers ("2" before "10"); any other id falls back to ordinal order.
		/// </summary>
		public int CompareTo(City other)
		{
			long a, b;
			if(long.TryParse(id, out a) && long.TryParse(other.id, out b))
				return a.CompareTo(b);
			return String.CompareOrdinal(id, other.id);
		}

		public override string ToString()
		{
			return name;
		}
	}
}
