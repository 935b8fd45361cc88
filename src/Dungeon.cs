namespace BossManager
{
	/// <summary>
	/// The rest of the typed DataSet of Dungeon.Designer.cs: its one table, Monster.
	/// </summary>
	public partial class Dungeon
	{
		private MonsterDataTable tableMonster;

		public Dungeon()
		{
			this.DataSetName = "Dungeon";
			this.tableMonster = new MonsterDataTable();
			this.Tables.Add(this.tableMonster);
		}

		public partial class MonsterDataTable : global::System.Data.DataTable
		{
			public MonsterDataTable() : base("Monster")
			{
			}
		}
	}
}
