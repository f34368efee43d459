// Stand-in for the platform's database connection: one SQLite file whose path comes from the
// settings, the module's schema applied when the file is new. It replaces the SQL server.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace Welririx.Core.Data
{
	public static class Database
	{
		private static SqliteConnection s_Connection;
		private static string s_Path;

		/// <summary>The open connection to the file the settings name; a new file gets the schema.</summary>
		public static SqliteConnection Connection
		{
			get
			{
				string path = Settings.Current.DatabasePath;
				if (s_Connection == null || s_Path != path)
				{
					Close();
					bool isNew = !File.Exists(path) || new FileInfo(path).Length == 0;
					s_Connection = new SqliteConnection("Data Source=" + path);
					s_Connection.Open();
					s_Path = path;
					if (isNew) RunScript(Settings.Current.SchemaPath);
				}
				return s_Connection;
			}
		}

		public static void Close()
		{
			if (s_Connection != null) s_Connection.Dispose();
			s_Connection = null;
			s_Path = null;
		}

		public static void RunScript(string p_Path)
		{
			using (SqliteCommand command = new SqliteCommand(File.ReadAllText(p_Path), Connection))
			{
				command.ExecuteNonQuery();
			}
		}

		public static SqliteCommand Command(string p_Sql, params object[] p_Values)
		{
			SqliteCommand command = new SqliteCommand(p_Sql, Connection);
			for (int i = 0; p_Values != null && i < p_Values.Length; i++)
			{
				object value = p_Values[i] ?? DBNull.Value;
				if (value is Enum) value = Convert.ToInt32(value);
				command.Parameters.AddWithValue("@p" + i, value);
			}
			return command;
		}
	}
}
