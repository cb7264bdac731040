using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace Pelmevia.DataAccess
{
	/// <summary>
	/// Builds and runs a SELECT. Tables, columns, ORDER BY and GROUP BY text go in as written; the
	/// FROM list is comma-joined, each raw condition is parenthesized and the criteria are ANDed.
	/// ExecuteSql sends the values as parameters; GetWhereString and ToSqlString write them as
	/// literals, because callers put that text into SQL of their own.
	/// </summary>
	public class WtSqlSelect
	{
		readonly List<string> m_Tables = new List<string>();
		readonly List<string> m_Columns = new List<string>();
		readonly WtSqlCriteria m_Where = new WtSqlCriteria();
		string m_sOrderBy = string.Empty;
		string m_sGroupBy = string.Empty;

		public WtSqlSelect()
		{
		}

		/// <summary>SELECT DISTINCT.</summary>
		public bool Distinct { get; set; }

		/// <summary>When above 0, SELECT TOP n.</summary>
		public int MaxRows { get; set; }

		/// <summary>Adds WITH (UPDLOCK) to each table, so the rows read stay update-locked until the transaction ends.</summary>
		public bool Lock_UPDLOCK { get; set; }

		public void AddFromTable(string table)
		{
			m_Tables.Add(table);
		}

		public void AddSelectColumn(string column)
		{
			m_Columns.Add(column);
		}

		public void AddWhereCriteria(string rawCondition)
		{
			m_Where.Add(rawCondition);
		}

		public void AddWhereCriteria(string column, string op, object value)
		{
			m_Where.Add(column, op, value, true);
		}

		/// <summary>quoteValue false puts the value in as SQL text (a column, null, a list of keys).</summary>
		public void AddWhereCriteria(string column, string op, object value, bool quoteValue)
		{
			m_Where.Add(column, op, value, quoteValue);
		}

		public void AddWhereCriteria(string column, WtSqlOp.Ops op, object value)
		{
			m_Where.Add(column, WtSqlOp.ToSql(op), value, true);
		}

		public void AddWhereCriteria(string column, WtSqlOp.Ops op, object value, bool quoteValue)
		{
			m_Where.Add(column, WtSqlOp.ToSql(op), value, quoteValue);
		}

		public void ClearWhereCriteria()
		{
			m_Where.Clear();
		}

		/// <summary>A second call adds its columns after the first's.</summary>
		public void SetOrderBy(string orderBy)
		{
			m_sOrderBy = m_sOrderBy.Length == 0 ? orderBy : m_sOrderBy + ", " + orderBy;
		}

		public void SetGroupBy(string groupBy)
		{
			m_sGroupBy = groupBy;
		}

		/// <summary>" where ..." with literal values, or "" when there are no criteria.</summary>
		public string GetWhereString()
		{
			return m_Where.ToWhereClause(null);
		}

		/// <summary>The whole SELECT with literal values (used as a subquery).</summary>
		public string ToSqlString()
		{
			return BuildSql(null);
		}

		/// <summary>Runs on its own connection, outside any transaction of the caller.</summary>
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
			SqlCommand cmd = WtDbConnectionMgr.CreateCommand(BuildSql(parms), sqlConn, sqlTran);
			parms.CopyTo(cmd);
			return WtDbConnectionMgr.ExecuteReader(cmd);
		}

		/// <summary>CASE column WHEN key THEN 'label' ... END AS alias, for int keys.</summary>
		public static string BuildIntCaseSelect(string column, Hashtable labels, string alias)
		{
			return BuildCaseSelect(column, labels, alias, false);
		}

		/// <summary>CASE column WHEN 'key' THEN 'label' ... END AS alias, for string keys.</summary>
		public static string BuildStringCaseSelect(string column, Hashtable labels, string alias)
		{
			return BuildCaseSelect(column, labels, alias, true);
		}

		static string BuildCaseSelect(string column, Hashtable labels, string alias, bool stringKeys)
		{
			StringBuilder sb = new StringBuilder("CASE ").Append(column);
			foreach (DictionaryEntry entry in labels)
			{
				string key = stringKeys
					? WtSqlCriteria.ToLiteral(Convert.ToString(entry.Key, CultureInfo.InvariantCulture))
					: Convert.ToInt64(entry.Key, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
				sb.Append(" WHEN ").Append(key).Append(" THEN ").Append(WtSqlCriteria.ToLiteral(Convert.ToString(entry.Value, CultureInfo.InvariantCulture)));
			}
			sb.Append(" END AS ").Append(alias);
			return sb.ToString();
		}

		string BuildSql(WtSqlParameters parms)
		{
			StringBuilder sb = new StringBuilder("select ");
			if (Distinct)
			{
				sb.Append("distinct ");
			}
			if (MaxRows > 0)
			{
				sb.Append("top ").Append(MaxRows.ToString(CultureInfo.InvariantCulture)).Append(' ');
			}
			sb.Append(m_Columns.Count > 0 ? string.Join(", ", m_Columns.ToArray()) : "*");
			if (m_Tables.Count > 0)
			{
				sb.Append(" from ");
				for (int i = 0; i < m_Tables.Count; i++)
				{
					if (i > 0)
					{
						sb.Append(", ");
					}
					sb.Append(m_Tables[i]);
					if (Lock_UPDLOCK)
					{
						sb.Append(" WITH (UPDLOCK)");
					}
				}
			}
			sb.Append(m_Where.ToWhereClause(parms));
			if (m_sGroupBy.Length > 0)
			{
				sb.Append(" group by ").Append(m_sGroupBy);
			}
			if (m_sOrderBy.Length > 0)
			{
				sb.Append(" order by ").Append(m_sOrderBy);
			}
			return sb.ToString();
		}
	}
}
