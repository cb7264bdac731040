using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Pelmevia.DataAccess;
using Pelmevia.Utility;

namespace Pelmevia.WtListGridHelper
{
	/// <summary>
	/// Loads the list grids from query results, labels their columns, exports them to CSV and keeps each
	/// user's column layout per form in ui_settings.
	/// </summary>
	public static class GridHelper
	{
		/// <summary>
		/// One column per result column (keyed by its SQL name) and one row per result row.
		/// </summary>
		public static void LoadGridWithWtSqlResults(WtListGrid.WtListGrid grid, WtSqlResults results)
		{
			// A name that stands twice (select * over a join) gives one column
			DataTable table = new DataTable();
			for (int c = 0; c < results.ColumnCount; c++)
			{
				string sName = results.GetColumnName(c);
				if (table.Columns.Contains(sName))
					continue;
				Type type = typeof(string);
				for (int r = 0; r < results.RowCount; r++)
				{
					object value = results.GetValueAsObject(sName, r);
					if (value != null)
					{
						type = value.GetType();
						break;
					}
				}
				table.Columns.Add(sName, type);
			}
			for (int r = 0; r < results.RowCount; r++)
			{
				DataRow row = table.NewRow();
				foreach (DataColumn column in table.Columns)
					row[column] = results.GetValueAsObject(column.ColumnName, r) ?? DBNull.Value;
				table.Rows.Add(row);
			}
			// A reload of the same columns keeps the grid's columns as the form set them (hidden, formats...)
			bool bSameColumns = grid.RootTable != null && grid.RootTable.Columns.Count == table.Columns.Count;
			foreach (DataColumn column in table.Columns)
				bSameColumns = bSameColumns && grid.RootTable.Columns.Contains(column.ColumnName);
			grid.SetDataBinding(table, "");
			if (!bSameColumns)
				grid.RetrieveStructure();
		}

		/// <summary>
		/// Captions each column with its label of the group (WtLabels: key group id + column name); returns
		/// the number of columns labelled.
		/// </summary>
		public static int LoadColumnHeaderFromGroupLabels(WtListGrid.WtListGrid grid, Hashtable labels, int nLabelGroupId, WtSqlResults results)
		{
			int nLabelled = 0;
			if (labels == null || grid.RootTable == null)
				return 0;
			for (int c = 0; c < results.ColumnCount; c++)
			{
				string sColumn = results.GetColumnName(c);
				object label = labels[nLabelGroupId.ToString() + sColumn];
				if (label != null && grid.RootTable.Columns.Contains(sColumn))
				{
					grid.RootTable.Columns[sColumn].Caption = label.ToString();
					nLabelled++;
				}
			}
			return nLabelled;
		}

		public static void SetDefaultGridSettings(WtListGrid.WtListGrid grid)
		{
			grid.AllowEdit = InheritableBoolean.False;
			grid.GroupByBoxVisible = false;
			grid.ColumnAutoResize = true;
		}

		/// <summary>
		/// Selects the first record (not a group row), so the form's selection logic runs for it.
		/// </summary>
		public static void SelectFirstDataRow(WtListGrid.WtListGrid grid)
		{
			for (int i = 0; i < grid.RowCount; i++)
			{
				if (grid.GetRow(i).RowType == RowType.Record)
				{
					grid.Row = i;
					return;
				}
			}
		}

		public static void SetColumnFormatDate(WtListGrid.WtListGrid grid, string sColumn)
		{
			if (grid.RootTable != null && grid.RootTable.Columns.Contains(sColumn))
				grid.RootTable.Columns[sColumn].FormatString = "d";
		}

		/// <summary>
		/// Shows a column of times (punch, edit and adjustment times, kept as datetime) as the time of day;
		/// the "no time" value (MinSqlDateTime: the previous time of an added punch, the new one of a deleted
		/// punch) blank.
		/// </summary>
		public static void SetColumnFormatHours(WtListGrid.WtListGrid grid, string sColumn)
		{
			if (grid.RootTable != null && grid.RootTable.Columns.Contains(sColumn))
				grid.RootTable.Columns[sColumn].FormatString = "t";
			DataTable table = grid.DataSource as DataTable;
			if (table != null && table.Columns.Contains(sColumn))
				foreach (DataRow row in table.Rows)
					if (row[sColumn] is DateTime && (DateTime)row[sColumn] <= CyvaVik.Members.MinSqlDateTime)
						row[sColumn] = DBNull.Value;
		}

		public static void ExportGridToCSV(WtListGrid.WtListGrid grid)
		{
			ExportGridToCSV(grid, new List<string>());
		}

		/// <summary>
		/// Writes the visible columns (less the excluded captions) and every row to a CSV file the user picks.
		/// </summary>
		public static void ExportGridToCSV(WtListGrid.WtListGrid grid, List<string> excludedHeaders)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.Filter = "CSV files (*.csv)|*.csv|All files (*.*)|*.*";
			if (dlg.ShowDialog() != DialogResult.OK)
				return;
			File.WriteAllText(dlg.FileName, GridToCSV(grid, excludedHeaders));
		}

		/// <summary>
		/// The CSV text of the grid: a header line of captions, then a line per row.
		/// </summary>
		public static string GridToCSV(WtListGrid.WtListGrid grid, List<string> excludedHeaders)
		{
			List<GridEXColumn> columns = new List<GridEXColumn>();
			foreach (GridEXColumn column in grid.RootTable.Columns)
			{
				if (column.Visible && !excludedHeaders.Contains(column.Caption))
					columns.Add(column);
			}
			StringBuilder csv = new StringBuilder();
			List<string> fields = new List<string>();
			foreach (GridEXColumn column in columns)
				fields.Add(CsvField(column.Caption));
			csv.AppendLine(string.Join(",", fields.ToArray()));
			for (int i = 0; i < grid.RowCount; i++)
			{
				GridEXRow row = grid.GetRow(i);
				if (row.RowType != RowType.Record)
					continue;
				fields.Clear();
				foreach (GridEXColumn column in columns)
					fields.Add(CsvField(row.Cells[column.Index].Text));
				csv.AppendLine(string.Join(",", fields.ToArray()));
			}
			return csv.ToString();
		}

		private static string CsvField(string sValue)
		{
			if (sValue == null)
				return "";
			if (sValue.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
				return "\"" + sValue.Replace("\"", "\"\"") + "\"";
			return sValue;
		}

		/// <summary>
		/// Keeps the user's column widths, visibility, sort keys and groups for the form's grid in ui_settings:
		/// "key|width|visible|sort|group;" per column, sort and group as A or D and the key's place (e.g. A0).
		/// </summary>
		public static void SaveGridSettings(int nEmpKey, string sFormName, WtListGrid.WtListGrid grid)
		{
			if (grid.RootTable == null)
				return;
			Dictionary<GridEXColumn, string> sorts = new Dictionary<GridEXColumn, string>();
			foreach (GridEXSortKey key in grid.RootTable.SortKeys)
				if (key.Column != null && !sorts.ContainsKey(key.Column))
					sorts.Add(key.Column, (key.SortOrder == Janus.Windows.GridEX.SortOrder.Descending ? "D" : "A") + sorts.Count);
			Dictionary<GridEXColumn, string> groups = new Dictionary<GridEXColumn, string>();
			foreach (GridEXGroup group in grid.RootTable.Groups)
				if (group.Column != null && !groups.ContainsKey(group.Column))
					groups.Add(group.Column, (group.SortOrder == Janus.Windows.GridEX.SortOrder.Descending ? "D" : "A") + groups.Count);
			StringBuilder layout = new StringBuilder();
			foreach (GridEXColumn column in grid.RootTable.Columns)
			{
				string sSort, sGroup;
				sorts.TryGetValue(column, out sSort);
				groups.TryGetValue(column, out sGroup);
				layout.Append(column.Key).Append('|').Append(column.Width).Append('|').Append(column.Visible ? 1 : 0)
					.Append('|').Append(sSort).Append('|').Append(sGroup).Append(';');
			}
			try
			{
				using (SqlConnection conn = WtDbConnectionMgr.GetSqlConnection())
				{
					SqlCommand cmd = new SqlCommand("delete from ui_settings where user_id=@user and form_name=@form; " +
						"insert into ui_settings (user_id, form_name, settings) values (@user, @form, @settings)", conn);
					cmd.Parameters.AddWithValue("@user", nEmpKey);
					cmd.Parameters.AddWithValue("@form", sFormName);
					cmd.Parameters.AddWithValue("@settings", layout.ToString());
					cmd.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.err, "Exception saving grid settings of " + sFormName + ": " + ex.Message);
			}
		}

		/// <summary>
		/// Gives the grid the column widths, visibility, sort keys and groups the user last saved for the form.
		/// </summary>
		public static void RestoreGridSettings(int nEmpKey, string sFormName, WtListGrid.WtListGrid grid)
		{
			if (grid.RootTable == null)
				return;
			string sLayout = null;
			try
			{
				using (SqlConnection conn = WtDbConnectionMgr.GetSqlConnection())
				{
					SqlCommand cmd = new SqlCommand("select settings from ui_settings where user_id=@user and form_name=@form", conn);
					cmd.Parameters.AddWithValue("@user", nEmpKey);
					cmd.Parameters.AddWithValue("@form", sFormName);
					sLayout = cmd.ExecuteScalar() as string;
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.err, "Exception restoring grid settings of " + sFormName + ": " + ex.Message);
			}
			if (sLayout == null)
				return;
			SortedList<int, GridEXSortKey> sorts = new SortedList<int, GridEXSortKey>();
			SortedList<int, GridEXGroup> groups = new SortedList<int, GridEXGroup>();
			bool bRestored = false;
			foreach (string sColumn in sLayout.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = sColumn.Split('|');
				if (parts.Length == 5 && grid.RootTable.Columns.Contains(parts[0]))
				{
					GridEXColumn column = grid.RootTable.Columns[parts[0]];
					bRestored = true;
					column.Width = int.Parse(parts[1]);
					column.Visible = parts[2] == "1";
					if (parts[3].Length > 1)
						sorts[int.Parse(parts[3].Substring(1))] = new GridEXSortKey(column, LayoutOrder(parts[3]));
					if (parts[4].Length > 1)
						groups[int.Parse(parts[4].Substring(1))] = new GridEXGroup(column, LayoutOrder(parts[4]));
				}
			}
			if (!bRestored)
				return;
			grid.RootTable.SortKeys.Clear();
			foreach (GridEXSortKey key in sorts.Values)
				grid.RootTable.SortKeys.Add(key);
			grid.RootTable.Groups.Clear();
			foreach (GridEXGroup group in groups.Values)
				grid.RootTable.Groups.Add(group);
		}

		private static Janus.Windows.GridEX.SortOrder LayoutOrder(string sOrder)
		{
			return sOrder[0] == 'D' ? Janus.Windows.GridEX.SortOrder.Descending : Janus.Windows.GridEX.SortOrder.Ascending;
		}

		/// <summary>
		/// The forms keep no settings of their own beside their grids' layout.
		/// </summary>
		public static void RestoreFormSettings(int nEmpKey, Form form)
		{
		}
	}
}
