/*
 * Builds parameterized SELECT, INSERT, UPDATE and DELETE statements from the tables, columns,
 * values and criteria a caller has added, and runs them. Each Execute method makes a new parameter
 * set, builds the SQL text from the collected state and sends the command through
 * WtDbConnectionMgr, which applies its command timeout and turns a SqlException into a
 * WtDbException. The overloads without arguments open their own connection in DatabaseName and
 * close it in finally, even when the statement throws. The other overloads run on the caller's
 * connection and transaction.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace Pelmevia.DataAccess
{
	/// <summary>
	/// One statement builder for SELECT, INSERT, UPDATE and DELETE on the tables added: select
	/// columns, column values (INSERT values, UPDATE SET pairs) and WHERE criteria. Values go as
	/// parameters, so binary data can be written.
	/// </summary>
	public class WtSqlCmd
	{
		/// <summary>
		/// Select joins every table added with commas; insert, update and delete use only the
		/// first, so running one of those with no table added throws ArgumentOutOfRangeException at
		/// m_Tables[0].
		/// </summary>
		readonly List<string> m_Tables = new List<string>();
		readonly List<string> m_Columns = new List<string>();
		/// <summary>
		/// Kept in the order added, which becomes the column order of an insert and the order of an
		/// update's SET list.
		/// </summary>
		readonly List<KeyValuePair<string, object>> m_Values = new List<KeyValuePair<string, object>>();
		readonly WtSqlCriteria m_Where = new WtSqlCriteria();
		string m_sGroupBy = string.Empty;

		public WtSqlCmd()
		{
		}

		public void AddTable(string table)
		{
			m_Tables.Add(table);
		}

		public void AddSelectColumn(string column)
		{
			m_Columns.Add(column);
		}

		public void AddColumnValue(string column, object value)
		{
			m_Values.Add(new KeyValuePair<string, object>(column, value));
		}

		public void AddWhereCriteria(string column, string op, object value)
		{
			m_Where.Add(column, op, value, true);
		}

		/// <summary>The value goes in parameter paramName ("@" added when missing), so it cannot clash with a SET value of the same column.</summary>
		public void AddWhereCriteria(string paramName, string column, string op, object value)
		{
			m_Where.Add(paramName, column, op, value);
		}

		public void SetGroupBy(string groupBy)
		{
			// Appended to the select as raw text after "group by", not as a parameter.
			m_sGroupBy = groupBy;
		}

		public WtSqlResults ExecuteSql()
		{
			SqlConnection sqlConn = WtDbConnectionMgr.GetSqlConnection();
			try
			{
				return ExecuteSql(sqlConn, null);
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(sqlConn);
			}
		}

		public WtSqlResults ExecuteSql(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			WtSqlParameters parms = new WtSqlParameters();
			StringBuilder sb = new StringBuilder("select ");
			// With no select column added, the statement selects "*".
			sb.Append(m_Columns.Count > 0 ? string.Join(", ", m_Columns.ToArray()) : "*");
			sb.Append(" from ").Append(string.Join(", ", m_Tables.ToArray()));
			sb.Append(m_Where.ToWhereClause(parms));
			if (m_sGroupBy.Length > 0)
			{
				sb.Append(" group by ").Append(m_sGroupBy);
			}
			SqlCommand cmd = WtDbConnectionMgr.CreateCommand(sb.ToString(), sqlConn, sqlTran);
			// Runs after the text is complete, because building the where clause also adds its
			// values to parms.
			parms.CopyTo(cmd);
			return WtDbConnectionMgr.ExecuteReader(cmd);
		}

		public void ExecuteInsert()
		{
			SqlConnection sqlConn = WtDbConnectionMgr.GetSqlConnection();
			try
			{
				ExecuteInsert(sqlConn, null);
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(sqlConn);
			}
		}

		public void ExecuteInsert(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			WtSqlParameters parms = new WtSqlParameters();
			List<string> columns = new List<string>();
			List<string> values = new List<string>();
			foreach (KeyValuePair<string, object> pair in m_Values)
			{
				columns.Add(pair.Key);
				// Each value gets its own placeholder from parms, so it is never written into the
				// SQL text.
				values.Add(parms.Add(null, pair.Value));
			}
			string sql = "insert into " + m_Tables[0] + " (" + string.Join(", ", columns.ToArray())
				+ ") values (" + string.Join(", ", values.ToArray()) + ")";
			Execute(sql, parms, sqlConn, sqlTran);
		}

		public void ExecuteUpdate()
		{
			SqlConnection sqlConn = WtDbConnectionMgr.GetSqlConnection();
			try
			{
				ExecuteUpdate(sqlConn, null);
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(sqlConn);
			}
		}

		public void ExecuteUpdate(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			WtSqlParameters parms = new WtSqlParameters();
			StringBuilder sb = new StringBuilder("update ").Append(m_Tables[0]).Append(" set ");
			for (int i = 0; i < m_Values.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(", ");
				}
				sb.Append(m_Values[i].Key).Append(" = ").Append(parms.Add(null, m_Values[i].Value));
			}
			// The SET placeholders are taken from parms before the criteria's, so both sets of
			// values reach the command through one parameter collection.
			sb.Append(m_Where.ToWhereClause(parms));
			Execute(sb.ToString(), parms, sqlConn, sqlTran);
		}

		public void ExecuteDelete()
		{
			SqlConnection sqlConn = WtDbConnectionMgr.GetSqlConnection();
			try
			{
				ExecuteDelete(sqlConn, null);
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(sqlConn);
			}
		}

		public void ExecuteDelete(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			WtSqlParameters parms = new WtSqlParameters();
			string sql = "delete from " + m_Tables[0] + m_Where.ToWhereClause(parms);
			Execute(sql, parms, sqlConn, sqlTran);
		}

		/// <summary>
		/// Shared by insert, update and delete; a server error is logged and rethrown as a
		/// WtDbException.
		/// </summary>
		static void Execute(string sql, WtSqlParameters parms, SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			SqlCommand cmd = WtDbConnectionMgr.CreateCommand(sql, sqlConn, sqlTran);
			parms.CopyTo(cmd);
			WtDbConnectionMgr.ExecuteNonQuery(cmd);
		}
	}
}
