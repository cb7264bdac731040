using System;
using System.Collections.Generic;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// The records a QuickBooks query returned, as a table: each column is a QuickBooks field, read by
	/// column number. A field the record does not hold reads as "".
	/// </summary>
	public class WtQbResults
	{
		private string[] m_sColumns;
		private List<string[]> m_Rows = new List<string[]>();

		/// <summary>
		/// sColumns[n] is the QuickBooks field of column n (null: a column nothing fills).
		/// </summary>
		internal WtQbResults(string[] sColumns)
		{
			m_sColumns = sColumns;
		}

		internal void AddRow(Dictionary<string, string> record)
		{
			string[] row = new string[m_sColumns.Length];

			for (int nCol = 0; nCol < m_sColumns.Length; nCol++)
			{
				string sValue;
				if (m_sColumns[nCol] != null && record.TryGetValue(m_sColumns[nCol], out sValue))
					row[nCol] = sValue;
				else
					row[nCol] = "";
			}
			m_Rows.Add(row);
		}

		internal void SetValue(int nCol, int nRow, string sValue)
		{
			m_Rows[nRow][nCol] = sValue;
		}

		public int GetRowCount()
		{
			return m_Rows.Count;
		}

		public string GetValueAsString(int nCol, int nRow)
		{
			return m_Rows[nRow][nCol];
		}

		/// <summary>
		/// True when the field holds "true" (any case), as QuickBooks writes its booleans.
		/// </summary>
		public bool GetValueAsBool(int nCol, int nRow)
		{
			return string.Compare(m_Rows[nRow][nCol], "true", StringComparison.OrdinalIgnoreCase) == 0;
		}
	}
}
