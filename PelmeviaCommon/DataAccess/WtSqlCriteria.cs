using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace Pelmevia.DataAccess
{
	/// <summary>
	/// The WHERE criteria shared by the SQL builders. Each criterion is either raw condition text or
	/// a column, the operator text as the caller wrote it, and a value. A value is written either as
	/// a parameter (statements the builders run) or as a quoted literal (GetWhereString/ToSqlString,
	/// whose text callers put into their own SQL); with quoteValue false it goes in raw (a column
	/// name, "null", a list of keys).
	/// </summary>
	internal class WtSqlCriteria
	{
		class Criterion
		{
			public string Raw;
			public string Column;
			public string Op;
			public object Value;
			public bool QuoteValue;
			public string ParamName;
		}

		readonly List<Criterion> m_Criteria = new List<Criterion>();

		public int Count
		{
			get { return m_Criteria.Count; }
		}

		public void Add(string rawCondition)
		{
			m_Criteria.Add(new Criterion { Raw = rawCondition });
		}

		public void Add(string column, string op, object value, bool quoteValue)
		{
			m_Criteria.Add(new Criterion { Column = column, Op = op, Value = value, QuoteValue = quoteValue });
		}

		public void Add(string paramName, string column, string op, object value)
		{
			m_Criteria.Add(new Criterion { Column = column, Op = op, Value = value, QuoteValue = true, ParamName = paramName });
		}

		public void Clear()
		{
			m_Criteria.Clear();
		}

		/// <summary>" where a and (b) ..." or "" when there are no criteria. parms null = inline literals.</summary>
		public string ToWhereClause(WtSqlParameters parms)
		{
			if (m_Criteria.Count == 0)
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder(" where ");
			for (int i = 0; i < m_Criteria.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(" and ");
				}
				Criterion c = m_Criteria[i];
				if (c.Raw != null)
				{
					sb.Append('(').Append(c.Raw).Append(')');
				}
				else
				{
					sb.Append(c.Column).Append(' ').Append(c.Op.Trim()).Append(' ');
					sb.Append(FormatValue(c.Value, c.QuoteValue, c.ParamName, parms));
				}
			}
			return sb.ToString();
		}

		static string FormatValue(object value, bool quoteValue, string paramName, WtSqlParameters parms)
		{
			IEnumerable list = value as IEnumerable;
			if (list != null && !(value is string) && !(value is byte[]))
			{
				List<string> items = new List<string>();
				foreach (object item in list)
				{
					items.Add(FormatScalar(item, quoteValue, null, parms));
				}
				return "(" + string.Join(",", items.ToArray()) + ")";
			}
			return FormatScalar(value, quoteValue, paramName, parms);
		}

		static string FormatScalar(object value, bool quoteValue, string paramName, WtSqlParameters parms)
		{
			if (!quoteValue && value is string)
			{
				return (string)value;
			}
			if (parms != null && value != null && value != DBNull.Value)
			{
				return parms.Add(paramName, value);
			}
			return ToLiteral(value);
		}

		/// <summary>A value as a T-SQL literal: strings and chars quoted with ' doubled, DateTime quoted, bool 1/0.</summary>
		public static string ToLiteral(object value)
		{
			if (value == null || value == DBNull.Value)
			{
				return "NULL";
			}
			if (value is string || value is char)
			{
				return "'" + value.ToString().Replace("'", "''") + "'";
			}
			if (value is DateTime)
			{
				return "'" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
			}
			if (value is bool)
			{
				return (bool)value ? "1" : "0";
			}
			if (value is Enum)
			{
				return Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
			}
			IFormattable formattable = value as IFormattable;
			if (formattable != null)
			{
				return formattable.ToString(null, CultureInfo.InvariantCulture);
			}
			return "'" + value.ToString().Replace("'", "''") + "'";
		}
	}

	/// <summary>Parameters collected while a builder writes its SQL; named @p0, @p1, ... unless a name is given.</summary>
	internal class WtSqlParameters
	{
		readonly List<KeyValuePair<string, object>> m_Parameters = new List<KeyValuePair<string, object>>();

		public string Add(string name, object value)
		{
			if (string.IsNullOrEmpty(name))
			{
				name = "@p" + m_Parameters.Count.ToString(CultureInfo.InvariantCulture);
			}
			else if (!name.StartsWith("@"))
			{
				name = "@" + name;
			}
			m_Parameters.Add(new KeyValuePair<string, object>(name, ToParameterValue(value)));
			return name;
		}

		public void CopyTo(SqlCommand cmd)
		{
			foreach (KeyValuePair<string, object> p in m_Parameters)
			{
				cmd.Parameters.AddWithValue(p.Key, p.Value);
			}
		}

		static object ToParameterValue(object value)
		{
			if (value == null)
			{
				return DBNull.Value;
			}
			if (value is char)
			{
				return value.ToString();
			}
			if (value is Enum)
			{
				return Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
			return value;
		}
	}
}
