/*
 * Builds an UPDATE from column/value pairs and WHERE criteria and runs it on the caller's
 * connection and transaction. The SET values and the WHERE values share one WtSqlParameters, so
 * they are numbered in a single sequence.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace Pelmevia.DataAccess
{
	/// <summary>Builds and runs UPDATE table SET column = value, ... WHERE criteria; values go as parameters.</summary>
	public class WtSqlUpdate
	{
		string m_sTable;
		readonly List<KeyValuePair<string, object>> m_Values = new List<KeyValuePair<string, object>>();
		readonly WtSqlCriteria m_Where = new WtSqlCriteria();

		public WtSqlUpdate()
		{
		}

		public void SetTableName(string table)
		{
			m_sTable = table;
		}

		/// <summary>Callers name the same table here as in SetTableName.</summary>
		public void AddFromTable(string table)
		{
			// Leaves a table name already set by SetTableName unchanged.
			if (m_sTable == null)
			{
				m_sTable = table;
			}
		}

		public void AddColumnValue(string column, object value)
		{
			m_Values.Add(new KeyValuePair<string, object>(column, value));
		}

		public void AddWhereCriteria(string column, string op, object value)
		{
			m_Where.Add(column, op, value, true);
		}

		public void ExecuteSql(SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			WtSqlParameters parms = new WtSqlParameters();
			StringBuilder sb = new StringBuilder("update ").Append(m_sTable).Append(" set ");
			for (int i = 0; i < m_Values.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(", ");
				}
				// Each SET value takes the next @pN and the WHERE values continue after them: one
				// column value and one id criterion give "set record_status = @p0 where absence_id
				// = @p1". A null value is sent as DBNull.
				sb.Append(m_Values[i].Key).Append(" = ").Append(parms.Add(null, m_Values[i].Value));
			}
			sb.Append(m_Where.ToWhereClause(parms));
			SqlCommand cmd = WtDbConnectionMgr.CreateCommand(sb.ToString(), sqlConn, sqlTran);
			parms.CopyTo(cmd);
			WtDbConnectionMgr.ExecuteNonQuery(cmd);
		}
	}
}
