using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Pelmevia.DataAccess
{
	/// <summary>
	/// The rows of a query's first result set, held in memory after the reader is closed. Cells are
	/// read by result-column name (the bare column name or its alias) or by index. NULL reads as 0,
	/// "" or DateTime.MinValue through the typed getters and as null through GetValueAsObject.
	/// </summary>
	public class WtSqlResults
	{
		readonly List<string> m_Columns = new List<string>();
		readonly List<object[]> m_Rows = new List<object[]>();

		/// <summary>An empty result (no columns, no rows).</summary>
		public WtSqlResults()
		{
		}

		/// <summary>Reads every row of the reader's current result set.</summary>
		public WtSqlResults(IDataReader reader)
		{
			for (int i = 0; i < reader.FieldCount; i++)
			{
				m_Columns.Add(reader.GetName(i));
			}
			while (reader.Read())
			{
				object[] row = new object[reader.FieldCount];
				reader.GetValues(row);
				m_Rows.Add(row);
			}
		}

		public int RowCount
		{
			get { return m_Rows.Count; }
		}

		public int GetRowCount()
		{
			return m_Rows.Count;
		}

		/// <summary>Number of result columns (for loading a grid).</summary>
		public int ColumnCount
		{
			get { return m_Columns.Count; }
		}

		/// <summary>Name of a result column (for loading a grid).</summary>
		public string GetColumnName(int colIndex)
		{
			return m_Columns[colIndex];
		}

		public object GetValueAsObject(string colName, int row)
		{
			return GetCell(GetColumnIndex(colName), row);
		}

		object GetCell(int colIndex, int row)
		{
			object value = m_Rows[row][colIndex];
			return value == DBNull.Value ? null : value;
		}

		public int GetValueAsInt(string colName, int row)
		{
			return GetValueAsInt(GetColumnIndex(colName), row);
		}

		public int GetValueAsInt(int colIndex, int row)
		{
			object value = GetCell(colIndex, row);
			if (value == null)
			{
				return 0;
			}
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}

		public string GetValueAsString(string colName, int row)
		{
			return GetValueAsString(GetColumnIndex(colName), row);
		}

		public string GetValueAsString(int colIndex, int row)
		{
			object value = GetCell(colIndex, row);
			if (value == null)
			{
				return string.Empty;
			}
			if (value is decimal)
			{
				// An identity read back as numeric(38,0) must give "123" rather than "123.0".
				decimal d = (decimal)value;
				if (d == decimal.Truncate(d))
				{
					return decimal.Truncate(d).ToString(CultureInfo.InvariantCulture);
				}
			}
			return value.ToString();
		}

		public decimal GetValueAsDecimal(string colName, int row)
		{
			return GetValueAsDecimal(GetColumnIndex(colName), row);
		}

		public decimal GetValueAsDecimal(int colIndex, int row)
		{
			object value = GetCell(colIndex, row);
			if (value == null)
			{
				return 0m;
			}
			return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
		}

		public DateTime GetValueAsDateTime(string colName, int row)
		{
			return GetValueAsDateTime(GetColumnIndex(colName), row);
		}

		public DateTime GetValueAsDateTime(int colIndex, int row)
		{
			object value = GetCell(colIndex, row);
			if (value == null)
			{
				return DateTime.MinValue;
			}
			string text = value as string;
			if (text != null)
			{
				DateTime result;
				// tc_date style char(8) values
				if (DateTime.TryParseExact(text.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
				{
					return result;
				}
				return DateTime.Parse(text, CultureInfo.InvariantCulture);
			}
			return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
		}

		int GetColumnIndex(string colName)
		{
			int index = m_Columns.IndexOf(colName);
			if (index < 0)
			{
				index = m_Columns.FindIndex(c => string.Equals(c, colName, StringComparison.OrdinalIgnoreCase));
			}
			if (index < 0)
			{
				throw new ArgumentException("Column not found in results: " + colName, "colName");
			}
			return index;
		}
	}
}
