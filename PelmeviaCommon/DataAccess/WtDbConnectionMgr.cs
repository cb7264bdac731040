using System;
using System.Data.SqlClient;
using Pelmevia.Utility;

namespace Pelmevia.DataAccess
{
	/// <summary>
	/// Hands out open connections to the product database. The connection string is set by the
	/// programs at start-up (its catalog is master); until then it is built from WaspMembers'
	/// server, login, password, integrated flag and timeout. Every connection is switched to
	/// DatabaseName after it opens, so table names need no qualifier.
	/// </summary>
	public static class WtDbConnectionMgr
	{
		static string m_sConnectionString;
		static string m_sDatabaseName;
		static int m_nCommandTimeout = 30;
		static WaspLoggerDelegate m_Logger;

		public static string ConnectionString
		{
			get
			{
				if (m_sConnectionString == null)
				{
					return BuildConnectionString();
				}
				return m_sConnectionString;
			}
			set { m_sConnectionString = value; }
		}

		public static string DatabaseName
		{
			get { return m_sDatabaseName ?? WaspMembers.DatabaseName; }
			set { m_sDatabaseName = value; }
		}

		/// <summary>When true each new connection runs SET ANSI_WARNINGS ON.</summary>
		public static bool SetAnsiWarningOn { get; set; }

		/// <summary>Seconds each command may run; 30 unless the service sets it.</summary>
		public static int CommandTimeout
		{
			get { return m_nCommandTimeout; }
			set { m_nCommandTimeout = value; }
		}

		/// <summary>This program is never the web version.</summary>
		public static bool IsWeb
		{
			get { return false; }
		}

		public static void SetLogger(WaspLoggerDelegate logger)
		{
			m_Logger = logger;
		}

		/// <summary>
		/// Returns an open connection in DatabaseName. A failure to connect surfaces as the
		/// SqlException itself (the service retries on it).
		/// </summary>
		public static SqlConnection GetSqlConnection()
		{
			return OpenConnection(ConnectionString, DatabaseName);
		}

		/// <summary>Closes the connection; null or an already closed connection is ignored.</summary>
		public static void CloseConnection(SqlConnection sqlConn)
		{
			if (sqlConn != null && sqlConn.State != System.Data.ConnectionState.Closed)
			{
				sqlConn.Close();
			}
		}

		/// <summary>
		/// Closes this program's idle pooled connections. The pool keeps each one in DatabaseName
		/// (OpenConnection changes to it), where a restore would take it for a session open on the
		/// database; the restore's caller and the Time Server let go of theirs before it checks.
		/// </summary>
		public static void ReleaseIdleConnections()
		{
			SqlConnection.ClearAllPools();
		}

		public static WtSqlResults ExecuteSql(WtSqlSelect sqlSelect)
		{
			return sqlSelect.ExecuteSql();
		}

		/// <summary>Runs the select on its own connection in the given database (the default one when empty).</summary>
		public static WtSqlResults ExecuteSql(WtSqlSelect sqlSelect, string databaseName)
		{
			if (string.IsNullOrEmpty(databaseName))
			{
				return sqlSelect.ExecuteSql();
			}
			SqlConnection sqlConn = OpenConnection(ConnectionString, databaseName);
			try
			{
				return sqlSelect.ExecuteSql(sqlConn, null);
			}
			finally
			{
				CloseConnection(sqlConn);
			}
		}

		/// <summary>Runs the given SQL inside the caller's transaction.</summary>
		public static void ExecuteSql(SqlConnection sqlConn, SqlTransaction sqlTran, string sql)
		{
			SqlCommand cmd = CreateCommand(sql, sqlConn, sqlTran);
			ExecuteNonQuery(cmd);
		}

		/// <summary>
		/// Opens a connection from connStr, switches to database and runs sql. Any failure,
		/// including one to connect, surfaces as a WtDbException.
		/// </summary>
		public static void ExecuteNonQuery(string connStr, string database, string sql)
		{
			SqlConnection sqlConn = null;
			try
			{
				sqlConn = OpenConnection(connStr, database);
				ExecuteNonQuery(CreateCommand(sql, sqlConn, null));
			}
			catch (SqlException ex)
			{
				Log(WtLogLevel.Error, "SQL error: " + ex.Message + " SQL: " + sql);
				throw new WtDbException(ex);
			}
			finally
			{
				CloseConnection(sqlConn);
			}
		}

		internal static SqlCommand CreateCommand(string sql, SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			SqlCommand cmd = new SqlCommand(sql, sqlConn, sqlTran);
			cmd.CommandTimeout = m_nCommandTimeout;
			return cmd;
		}

		/// <summary>Runs a command that returns no rows; a server error becomes a WtDbException.</summary>
		internal static int ExecuteNonQuery(SqlCommand cmd)
		{
			try
			{
				return cmd.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				Log(WtLogLevel.Error, "SQL error: " + ex.Message + " SQL: " + cmd.CommandText);
				throw new WtDbException(ex);
			}
		}

		/// <summary>Runs a command and reads its first result set; a server error becomes a WtDbException.</summary>
		internal static WtSqlResults ExecuteReader(SqlCommand cmd)
		{
			try
			{
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					return new WtSqlResults(reader);
				}
			}
			catch (SqlException ex)
			{
				Log(WtLogLevel.Error, "SQL error: " + ex.Message + " SQL: " + cmd.CommandText);
				throw new WtDbException(ex);
			}
		}

		internal static void Log(WtLogLevel level, string msg)
		{
			WaspLoggerDelegate logger = m_Logger;
			if (logger != null)
			{
				logger(level, msg);
			}
		}

		static SqlConnection OpenConnection(string connStr, string database)
		{
			SqlConnection sqlConn = new SqlConnection(connStr);
			try
			{
				sqlConn.Open();
				if (!string.IsNullOrEmpty(database))
				{
					sqlConn.ChangeDatabase(database);
				}
				if (SetAnsiWarningOn)
				{
					using (SqlCommand cmd = new SqlCommand("SET ANSI_WARNINGS ON", sqlConn))
					{
						cmd.ExecuteNonQuery();
					}
				}
			}
			catch
			{
				sqlConn.Close();
				throw;
			}
			return sqlConn;
		}

		// Same form as the programs build at start-up (MainApp.InitializeDatabase, PelriNex.InitializeDatabase).
		static string BuildConnectionString()
		{
			string connStr = "data source=" + WaspMembers.ServerName
				+ ";initial catalog=master;persist security info=False;packet size=4096;";
			if (WaspMembers.Integrated == "YES")
			{
				connStr += "Integrated Security=SSPI;";
			}
			else
			{
				connStr += "user id=" + WaspMembers.DatabaseLogin + ";pwd=" + WaspMembers.DatabasePassword + ";";
			}
			int nTimeout = WaspMembers.DbTimeout;
			if (nTimeout >= 15 && nTimeout <= 150)
			{
				connStr += "Connect Timeout=" + nTimeout.ToString();
			}
			return connStr;
		}
	}
}
