// Replacement for System.Data.OleDb with the Microsoft Jet OLE DB provider (OleDbConnection,
// OleDbCommand, OleDbDataReader and the Parameters collection), which Mono does not implement.
// This is NOT the real library: these classes hand each statement to SQLite through
// Mono.Data.Sqlite (ships with Mono, needs libsqlite3-0) and translate the Jet SQL that
// DamageController sends. They have only the members DamageController calls and are declared in
// namespace BossManager, so DamageController.cs binds to them ahead of its
// "using System.Data.OleDb;" without any change.
//
// Every date is stored as text 'yyyy-MM-dd HH:mm:ss', so =, <, BETWEEN, MIN and ORDER BY compare
// dates in order. Jet's time-only values sit on its zero date 1899-12-30.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace BossManager
{
	public class OleDbConnection
	{
		private string connectionString;
		internal SqliteConnection sqlite;
		// Readers left open by their callers; Close ends them as OLE DB does, so SQLite drops its
		// locks on the file.
		internal List<OleDbDataReader> readers = new List<OleDbDataReader>();

		public string ConnectionString
		{
			set { connectionString = value; }
		}

		public void Open()
		{
			DbConnectionStringBuilder sb = new DbConnectionStringBuilder();
			sb.ConnectionString = connectionString;
			sqlite = new SqliteConnection("Data Source=" + sb["data source"] + ";Version=3");
			sqlite.Open();
		}

		public void Close()
		{
			foreach (OleDbDataReader reader in readers)
				reader.Close();
			readers.Clear();
			if (sqlite != null)
				sqlite.Dispose();
			sqlite = null;
		}
	}

	public class OleDbParameterCollection
	{
		// OLE DB binds ? by position and ignores the names.
		internal List<object> values = new List<object>();

		public void AddWithValue(string parameterName, object value)
		{
			values.Add(value);
		}
	}

	public class OleDbCommand
	{
		private string commandText;
		private OleDbConnection connection;
		private SqliteCommand command;
		private OleDbParameterCollection parameters = new OleDbParameterCollection();

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			this.commandText = cmdText;
			this.connection = connection;
		}

		public OleDbParameterCollection Parameters
		{
			get { return parameters; }
		}

		private SqliteCommand Prepare()
		{
			command = new SqliteCommand(JetSql.Translate(commandText), connection.sqlite);
			for (int i = 0; i < parameters.values.Count; i++)
				command.Parameters.Add(new SqliteParameter("@p" + i, parameters.values[i]));
			return command;
		}

		public int ExecuteNonQuery()
		{
			return Prepare().ExecuteNonQuery();
		}

		public OleDbDataReader ExecuteReader()
		{
			OleDbDataReader reader = new OleDbDataReader(Prepare().ExecuteReader());
			connection.readers.Add(reader);
			return reader;
		}

		public void Dispose()
		{
			if (command != null)
				command.Dispose();
		}
	}

	public class OleDbDataReader
	{
		private SqliteDataReader reader;

		internal OleDbDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return reader.Read();
		}

		public object GetValue(int ordinal)
		{
			return reader.GetValue(ordinal);
		}

		public double GetDouble(int ordinal)
		{
			return reader.GetDouble(ordinal);
		}

		public DateTime GetDateTime(int ordinal)
		{
			return reader.GetDateTime(ordinal);
		}

		public string GetString(int ordinal)
		{
			return reader.GetString(ordinal);
		}

		internal void Close()
		{
			reader.Close();
		}
	}

	/// <summary>
	/// Rewrites the Jet SQL of DamageController into SQLite SQL.
	/// </summary>
	internal static class JetSql
	{
		internal const string Format = "yyyy-MM-dd HH:mm:ss";
		// Jet's zero date, which carries time-only values.
		internal static readonly DateTime ZeroDate = new DateTime(1899, 12, 30);
		// The date and time texts the program formats for CDate (the Russian locale it was
		// written for).
		private static readonly string[] cdateFormats = { "dd.MM.yyyy", "dd.MM.yyyy HH:mm", "dd.MM.yyyy HH:mm:ss" };
		private static readonly string[] timeFormats = { "HH:mm:ss", "H:mm:ss", "HH:mm", "H:mm" };

		private static string Literal(DateTime dt)
		{
			return "'" + dt.ToString(Format, CultureInfo.InvariantCulture) + "'";
		}

		// CDate('text'): a time alone lands on the zero date.
		private static DateTime CDate(string s)
		{
			DateTime dt;
			if (DateTime.TryParseExact(s.Trim(), timeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
				return ZeroDate.Add(dt.TimeOfDay);
			return DateTime.ParseExact(s.Trim(), cdateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None);
		}

		internal static string Translate(string sql)
		{
			// Text put into a datetime column by INSERT is a DateTime.ToString() of the current
			// culture, which Jet reads with the same locale.
			if (sql.TrimStart().StartsWith("insert", StringComparison.OrdinalIgnoreCase))
				sql = Regex.Replace(sql, @"'([^']*)'", m =>
				{
					DateTime dt;
					return DateTime.TryParse(m.Groups[1].Value, CultureInfo.CurrentCulture, DateTimeStyles.None, out dt) ? Literal(dt) : m.Value;
				});
			// #yyyy-MM-dd HH:mm:ss#
			sql = Regex.Replace(sql, @"#([^#]*)#", m => Literal(DateTime.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)));
			sql = Regex.Replace(sql, @"\bCDate\(\s*'([^']*)'\s*\)", m => Literal(CDate(m.Groups[1].Value)), RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bDATEVALUE\(\s*'([^']*)'\s*\)", m => Literal(DateTime.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture).Date), RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bTIMEVALUE\(\s*'([^']*)'\s*\)", m => Literal(ZeroDate.Add(DateTime.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture).TimeOfDay)), RegexOptions.IgnoreCase);
			// WeekDay(d[, firstdayofweek]) counts from 1 on firstdayofweek (1 = Sunday, 2 = Monday).
			sql = Regex.Replace(sql, @"\bWeekDay\(\s*([^,()]+?)\s*(?:,\s*(\d)\s*)?\)", m =>
				String.Format("((CAST(strftime('%w',{0}) AS INTEGER)+{1})%7+1)", m.Groups[1].Value, 8 - (m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 1)), RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bHour\(([^()]*)\)", "CAST(strftime('%H',$1) AS INTEGER)", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bDay\(([^()]*)\)", "CAST(strftime('%d',$1) AS INTEGER)", RegexOptions.IgnoreCase);
			// Positional ? outside quotes become @p0, @p1, ... in order.
			StringBuilder sb = new StringBuilder();
			bool quoted = false;
			int n = 0;
			foreach (char c in sql)
			{
				if (c == '\'')
					quoted = !quoted;
				if (c == '?' && !quoted)
					sb.Append("@p").Append(n++);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
