// Stands in for System.Data.SqlServerCe (SQL Server Compact): hands on to SQLite through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public enum RepairOption { RecoverCorruptedRows }

	public class SqlCeException : Exception
	{
		public SqlCeException(string message, Exception inner) : base(message, inner) { }
	}

	public class SqlCeEngine
	{
		string connStr;

		public SqlCeEngine(string connectionString) { connStr = connectionString; }

		public void CreateDatabase() { Vacuum(); }

		public void Shrink() { Vacuum(); }

		public void Repair(string connectionString, RepairOption options) { Vacuum(); }

		void Vacuum()
		{
			using (SqlCeConnection conn = new SqlCeConnection(connStr))
			{
				conn.Open();
				new SqlCeCommand("vacuum", conn).ExecuteNonQuery();
			}
		}
	}

	public class SqlCeConnection : IDisposable
	{
		internal SqliteConnection c;

		/// <summary>
		/// Only the Data Source is used (backslashes become the local separator); SQLite has no
		/// password or encryption here.
		/// </summary>
		public SqlCeConnection(string connectionString)
		{
			DbConnectionStringBuilder ce = new DbConnectionStringBuilder();
			ce.ConnectionString = connectionString;
			SqliteConnectionStringBuilder b = new SqliteConnectionStringBuilder();
			b.DataSource = ((string)ce["Data Source"]).Replace('\\', Path.DirectorySeparatorChar);
			c = new SqliteConnection(b.ConnectionString);
		}

		public void Open()
		{
			try
			{
				c.Open();
				new SqliteCommand("pragma foreign_keys = on", c).ExecuteNonQuery();
			}
			catch (SqliteException e) { throw new SqlCeException(e.Message, e); }
		}

		public SqlCeCommand CreateCommand() { return new SqlCeCommand(null, this); }

		public void Dispose() { c.Dispose(); }
	}

	public class SqlCeParameterCollection
	{
		SqliteParameterCollection p;

		internal SqlCeParameterCollection(SqliteParameterCollection p) { this.p = p; }

		public DbParameter AddWithValue(string parameterName, object value) { return p.AddWithValue(parameterName, value); }

		public DbParameter Add(string parameterName, SqlDbType type, int size, string sourceColumn)
		{
			return p.Add(parameterName, new System.Data.SqlClient.SqlParameter(parameterName, type).DbType, size, sourceColumn);
		}

		public void Clear() { p.Clear(); }
	}

	public class SqlCeCommand
	{
		internal SqliteCommand c = new SqliteCommand();
		SqlCeConnection conn;

		public SqlCeCommand() { Parameters = new SqlCeParameterCollection(c.Parameters); }

		public SqlCeCommand(string commandText, SqlCeConnection connection) : this()
		{
			CommandText = commandText;
			Connection = connection;
		}

		public SqlCeParameterCollection Parameters { get; private set; }

		public SqlCeConnection Connection
		{
			get { return conn; }
			set { conn = value; c.Connection = value.c; }
		}

		/// <summary>
		/// SQL Server Compact's identity and datalength() are put into SQLite's words.
		/// </summary>
		public string CommandText
		{
			get { return c.CommandText; }
			set
			{
				c.CommandText = value == null ? null : Regex.Replace(Regex.Replace(value,
					@"\bint\s+identity\s*\([^)]*\)\s*primary\s+key", "integer primary key autoincrement", RegexOptions.IgnoreCase),
					@"\bdatalength\s*\(", "length(", RegexOptions.IgnoreCase);
			}
		}

		public int ExecuteNonQuery() { return c.ExecuteNonQuery(); }

		/// <summary>
		/// SQLite gives Int64 for integer results; SQL Server Compact's int and count() are Int32.
		/// </summary>
		public object ExecuteScalar()
		{
			object o = c.ExecuteScalar();
			return o is long ? (object)(int)(long)o : o;
		}

		public void Dispose() { c.Dispose(); }
	}

	public class SqlCeDataAdapter
	{
		internal SqliteDataAdapter a = new SqliteDataAdapter();
		SqlCeCommand select, delete;
		DataTable filled;

		public SqlCeDataAdapter() { a.RowUpdated += RowUpdated; }

		public SqlCeDataAdapter(SqlCeCommand selectCommand) : this() { SelectCommand = selectCommand; }

		public SqlCeDataAdapter(string selectCommandText, string connectionString)
			: this(new SqlCeCommand(selectCommandText, new SqlCeConnection(connectionString))) { }

		public bool AcceptChangesDuringUpdate { get { return a.AcceptChangesDuringUpdate; } set { a.AcceptChangesDuringUpdate = value; } }
		public bool AcceptChangesDuringFill { get { return a.AcceptChangesDuringFill; } set { a.AcceptChangesDuringFill = value; } }
		public bool ContinueUpdateOnError { get { return a.ContinueUpdateOnError; } set { a.ContinueUpdateOnError = value; } }
		public LoadOption FillLoadOption { get { return a.FillLoadOption; } set { a.FillLoadOption = value; } }

		public SqlCeCommand SelectCommand
		{
			get { return select; }
			set { select = value; a.SelectCommand = value.c; }
		}

		public SqlCeCommand DeleteCommand
		{
			get { return delete; }
			set { delete = value; a.DeleteCommand = value.c; }
		}

		public int Fill(DataTable dataTable)
		{
			return Opened(() => { Schema(filled = dataTable); return a.Fill(dataTable); });
		}

		public int Fill(DataSet dataSet, string srcTable) { return Fill(dataSet.Tables.Add(srcTable)); }

		public int Fill(int startRecord, int maxRecords, params DataTable[] dataTables)
		{
			return Opened(() => { Schema(dataTables[0]); return a.Fill(startRecord, maxRecords, dataTables); });
		}

		public int Update(DataTable dataTable) { return Opened(() => a.Update(dataTable)); }

		public void Dispose() { a.Dispose(); }

		/// <summary>
		/// A closed connection is opened here for the call, so that foreign keys are on.
		/// </summary>
		int Opened(Func<int> f)
		{
			SqlCeConnection conn = select.Connection;
			bool open = conn.c.State == ConnectionState.Open;
			if (!open)
				conn.Open();
			try { return f(); }
			finally
			{
				if (!open)
					conn.c.Close();
			}
		}

		/// <summary>
		/// An empty table gets its columns before the fill, with Int32 where SQLite says Int64.
		/// </summary>
		void Schema(DataTable t)
		{
			if (t.Columns.Count > 0)
				return;
			using (SqliteDataReader r = select.c.ExecuteReader(CommandBehavior.SchemaOnly))
				for (int i = 0; i < r.FieldCount; i++)
					t.Columns.Add(r.GetName(i), r.GetFieldType(i) == typeof(long) ? typeof(int) : r.GetFieldType(i));
		}

		/// <summary>
		/// A row inserted with a made-up id (an AutoIncrement column) takes the id the database gave,
		/// and so does the row with that made-up id in the table this adapter filled.
		/// </summary>
		void RowUpdated(object sender, RowUpdatedEventArgs e)
		{
			if (e.StatementType != StatementType.Insert || e.Errors != null)
				return;
			foreach (DataColumn col in e.Row.Table.Columns)
			{
				if (!col.AutoIncrement)
					continue;
				object id = (int)(long)new SqliteCommand("select last_insert_rowid()", (SqliteConnection)e.Command.Connection).ExecuteScalar();
				DataRow row = filled != null && filled != e.Row.Table && filled.PrimaryKey.Length == 1 ? filled.Rows.Find(e.Row[col]) : null;
				e.Row[col] = id;
				if (row != null)
					row[col.ColumnName] = id;
			}
		}
	}

	public class SqlCeCommandBuilder
	{
		/// <summary>
		/// Updates and deletes find their row by its key alone.
		/// </summary>
		public SqlCeCommandBuilder(SqlCeDataAdapter adapter)
		{
			new SqliteCommandBuilder(adapter.a).ConflictOption = ConflictOption.OverwriteChanges;
		}
	}
}
