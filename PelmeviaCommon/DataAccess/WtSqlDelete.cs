/*
 * Builds a DELETE for one table from WHERE criteria and runs it, either on a connection it opens
 * and closes itself or on the caller's connection and transaction; criteria values go as @p0, @p1,
 * ... parameters.
 */
using System.Data.SqlClient;

namespace Pelmevia.DataAccess
{
	/// <summary>Builds and runs DELETE FROM table WHERE criteria; values go as parameters.</summary>
	public class WtSqlDelete
	{
		string m_sTable;
		readonly WtSqlCriteria m_Where = new WtSqlCriteria();

		public WtSqlDelete()
		{
		}

		public void SetTableName(string table)
		{
			m_sTable = table;
		}

		/// <summary>Callers name the same table here as in SetTableName.</summary>
		public void AddFromTable(string table)
		{
			// Only fills a table that is still unset, so a name already given by SetTableName
			// stays.
			if (m_sTable == null)
			{
				m_sTable = table;
			}
		}

		public void AddWhereCriteria(string rawCondition)
		{
			m_Where.Add(rawCondition);
		}

		public void AddWhereCriteria(string column, string op, object value)
		{
			m_Where.Add(column, op, value, true);
		}

		public void AddWhereCriteria(string column, string op, object value, bool quoteValue)
		{
			m_Where.Add(column, op, value, quoteValue);
		}

		/// <summary>Runs on its own connection.</summary>
		public void ExecuteSql()
		{
			SqlConnection sqlConn = WtDbConnectionMgr.GetSqlConnection();
			try
			{
				ExecuteSql(sqlConn, null);
			}
			finally
			{
				// Closes the connection even when the delete throws.
				WtDbConnectionMgr.CloseConnection(sqlConn);
			}
		}

		public void ExecuteSql(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			WtSqlParameters parms = new WtSqlParameters();
			// The parameters are named while the clause is written, so they can be copied only
			// afterwards; one "emp_key", "=", 5 criterion gives "delete from T where emp_key =
			// @p0".
			string sql = "delete from " + m_sTable + m_Where.ToWhereClause(parms);
			SqlCommand cmd = WtDbConnectionMgr.CreateCommand(sql, sqlConn, sqlTran);
			parms.CopyTo(cmd);
			WtDbConnectionMgr.ExecuteNonQuery(cmd);
		}
	}
}
