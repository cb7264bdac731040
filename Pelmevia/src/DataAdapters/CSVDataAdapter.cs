using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Pelmevia.DataAdapters
{
	/// <summary>
	/// Reads a delimited text file into a table of string columns. Fields may be quoted ("a, b" and "" for a quote).
	/// With a header row the first line names the columns; otherwise they are Column1, Column2, ...
	/// </summary>
	public class CSVDataAdapter
	{
		private string m_sFileName;
		public bool HasHeaderRow;
		public char Delimiter = ',';

		public CSVDataAdapter(string sFileName, bool bHasHeaderRow)
		{
			m_sFileName = sFileName;
			HasHeaderRow = bHasHeaderRow;
		}

		/// <summary>
		/// Adds the file's rows to ds as the table sTableName; returns the number of rows read. A header row with an
		/// empty or repeated name throws.
		/// </summary>
		public int Fill(DataSet ds, string sTableName)
		{
			DataTable table = new DataTable(sTableName);
			bool bFirst = true;
			foreach (string sLine in File.ReadAllLines(m_sFileName))
			{
				if (sLine.Trim().Length == 0)
					continue;
				List<string> fields = SplitLine(sLine);
				if (bFirst && HasHeaderRow)
				{
					foreach (string sName in fields)
					{
						if (sName.Trim().Length == 0)
							throw new InvalidDataException("The header row has an empty field name.");
						table.Columns.Add(sName.Trim(), typeof(string));
					}
				}
				else
				{
					while (table.Columns.Count < fields.Count)
						table.Columns.Add("Column" + (table.Columns.Count + 1), typeof(string));
					DataRow row = table.NewRow();
					for (int i = 0; i < fields.Count; i++)
						row[i] = fields[i];
					table.Rows.Add(row);
				}
				bFirst = false;
			}
			ds.Tables.Add(table);
			return table.Rows.Count;
		}

		private List<string> SplitLine(string sLine)
		{
			List<string> fields = new List<string>();
			StringBuilder field = new StringBuilder();
			bool bQuoted = false;
			for (int i = 0; i < sLine.Length; i++)
			{
				char c = sLine[i];
				if (bQuoted)
				{
					if (c == '"' && i + 1 < sLine.Length && sLine[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else if (c == '"')
						bQuoted = false;
					else
						field.Append(c);
				}
				else if (c == '"' && field.Length == 0)
					bQuoted = true;
				else if (c == Delimiter)
				{
					fields.Add(field.ToString());
					field.Length = 0;
				}
				else
					field.Append(c);
			}
			fields.Add(field.ToString());
			return fields;
		}
	}
}
