// Replacement for ADOX (Microsoft ADO Ext. for DDL and Security, the COM library Interop.ADOX.dll),
// which cannot be had under Mono. This is NOT the real library: DamageController.Init uses only
// Catalog.Create to make a new empty database file, and here Create makes an empty SQLite file
// through the OleDbConnection replacement (stubs/OleDb/OleDb.cs). No other ADOX names are
// declared, because MainForm imports ADOX next to System.Windows.Forms (a "Keys" would clash).
using BossManager;

namespace ADOX
{
	public interface Catalog
	{
		object Create(string ConnectString);
	}

	public class CatalogClass : Catalog
	{
		public virtual object Create(string ConnectString)
		{
			OleDbConnection cn = new OleDbConnection();
			cn.ConnectionString = ConnectString;
			cn.Open();
			cn.Close();
			return cn;
		}
	}
}
