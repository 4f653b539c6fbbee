// Stand-in for System.Data.SqlServerCe (SQL Server CE), which no registry serves and which runs
// only on Windows. It hands each call on to SQLite through Mono.Data.Sqlite; the drink database
// (pDrinkMixer.sdf) is a SQLite file. Only the members that Pocket Drink Mixer calls are here.
using System;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public class SqlCeConnection
	{
		private SqliteConnection conn;
		private string dataSource;

		/// <summary>
		/// connectionString is "Data Source = path; Password=password". SQLite has no password,
		/// so that part is not checked. A backslash in the path is taken as the path separator.
		/// </summary>
		public SqlCeConnection(string connectionString)
		{
			foreach (string part in connectionString.Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && part.Substring(0, eq).Trim().ToLower() == "data source")
				{
					dataSource = part.Substring(eq + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
				}
			}
		}

		/// <summary>
		/// Like SQL CE, makes no database: a missing file fails.
		/// </summary>
		public void Open()
		{
			conn = new SqliteConnection("Data Source=" + dataSource + ";FailIfMissing=True");
			conn.Open();
		}

		public void Close()
		{
			conn.Close();
		}

		public SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand(conn.CreateCommand());
		}
	}

	public class SqlCeCommand
	{
		private SqliteCommand cmd;
		private SqlCeParameterCollection parameters;

		internal SqlCeCommand(SqliteCommand cmd)
		{
			this.cmd = cmd;
			parameters = new SqlCeParameterCollection(cmd);
		}

		public string CommandText
		{
			get { return cmd.CommandText; }
			set { cmd.CommandText = value; }
		}

		public SqlCeParameterCollection Parameters
		{
			get { return parameters; }
		}

		public int ExecuteNonQuery()
		{
			return cmd.ExecuteNonQuery();
		}

		public SqlCeDataReader ExecuteReader()
		{
			return new SqlCeDataReader(cmd.ExecuteReader());
		}
	}

	public class SqlCeParameterCollection
	{
		private SqliteCommand cmd;

		internal SqlCeParameterCollection(SqliteCommand cmd)
		{
			this.cmd = cmd;
		}

		public SqlCeParameter Add(SqlCeParameter value)
		{
			cmd.Parameters.Add(new SqliteParameter(value.ParameterName, value.Value));
			return value;
		}
	}

	public class SqlCeParameter
	{
		private string name;
		private object value;

		public SqlCeParameter(string name, object value)
		{
			this.name = name;
			this.value = value;
		}

		public string ParameterName
		{
			get { return name; }
		}

		public object Value
		{
			get { return value; }
		}
	}

	public class SqlCeDataReader
	{
		private SqliteDataReader reader;

		internal SqlCeDataReader(SqliteDataReader reader)
		{
			this.reader = reader;
		}

		public bool Read()
		{
			return reader.Read();
		}

		public string GetString(int ordinal)
		{
			return reader.GetString(ordinal);
		}

		public int GetInt32(int ordinal)
		{
			return reader.GetInt32(ordinal);
		}

		public void Close()
		{
			reader.Close();
		}
	}
}
