// Stand-in for the Janus Windows Forms controls (Janus.Windows.GridEX, commercial, not available here):
// rows, cells and selected items of the grid. A record row wraps one DataRow of the bound table; a group row
// names the value its rows share in a grouped column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Janus.Windows.GridEX
{
	public class GridEXRow
	{
		private bool isChecked;

		internal GridEXRow(GridEX grid, DataRow dataRow)
		{
			Grid = grid;
			DataRow = dataRow;
			Cells = new GridEXCellCollection(this);
		}

		internal GridEXRow(GridEX grid, GridEXGroup group, object groupValue)
			: this(grid, (DataRow)null)
		{
			Group = group;
			GroupValue = groupValue;
		}

		internal GridEX Grid { get; private set; }
		internal DataRow DataRow { get; private set; }
		internal GridEXGroup Group { get; private set; }
		internal object GroupValue { get; private set; }
		/// <summary>The group row this row is shown under (null at the top level).</summary>
		internal GridEXRow Parent { get; set; }
		internal readonly List<GridEXRow> ChildRows = new List<GridEXRow>();

		/// <summary>A group row's text: the grouped column's caption and the value.</summary>
		internal string GroupText
		{
			get { return Group.Column.Caption + ": " + Group.Column.FormatValue(GroupValue); }
		}

		/// <summary>The row's index in the grid's row list (what GetRow takes).</summary>
		public int Position
		{
			get { return Grid.PositionOf(this); }
		}

		/// <summary>Position + 1.</summary>
		public int AbsolutePosition
		{
			get { return Position + 1; }
		}

		public GridEXCellCollection Cells { get; private set; }

		public RowType RowType
		{
			get { return DataRow == null ? RowType.GroupHeader : RowType.Record; }
		}

		public bool IsVisible
		{
			get { return true; }
		}

		public bool IsChecked
		{
			get { return isChecked; }
			set
			{
				isChecked = value;
				Grid.InvalidateRow(this);
			}
		}

		public RowCheckState CheckState
		{
			get { return isChecked ? RowCheckState.Checked : RowCheckState.Unchecked; }
			set { IsChecked = value == RowCheckState.Checked; }
		}

		public GridEXFormatStyle RowStyle { get; set; }

		/// <summary>The rows under a group row (record rows have none).</summary>
		public GridEXRow[] GetChildRows()
		{
			return ChildRows.ToArray();
		}

		public void BeginEdit()
		{
			DataRow.BeginEdit();
		}

		public void EndEdit()
		{
			DataRow.EndEdit();
		}

		internal object GetValue(GridEXColumn column)
		{
			if (DataRow == null)
				return DBNull.Value;
			if (column.ActAsSelector)
				return isChecked;
			if (DataRow.RowState == DataRowState.Deleted || DataRow.RowState == DataRowState.Detached)
				return DBNull.Value;
			DataColumn dataColumn = DataRow.Table.Columns[column.DataMember];
			return dataColumn == null ? null : DataRow[dataColumn];
		}

		internal void SetValue(GridEXColumn column, object value)
		{
			if (column.ActAsSelector)
			{
				IsChecked = value != null && value != DBNull.Value && Convert.ToBoolean(value);
				return;
			}
			DataColumn dataColumn = DataRow.Table.Columns[column.DataMember];
			DataRow[dataColumn] = value ?? DBNull.Value;
			Grid.InvalidateRow(this);
		}
	}

	public class GridEXCell
	{
		internal GridEXCell(GridEXRow row, GridEXColumn column)
		{
			Row = row;
			Column = column;
		}

		public GridEXRow Row { get; private set; }
		public GridEXColumn Column { get; private set; }

		/// <summary>The field's value in the bound row (the check state for the selector column); set writes it back to the row.</summary>
		public object Value
		{
			get { return Row.GetValue(Column); }
			set { Row.SetValue(Column, value); }
		}

		/// <summary>The value as shown: the value list's text or the value formatted with the column's FormatString.</summary>
		public string Text
		{
			get { return Column.FormatValue(Value); }
		}
	}

	public class GridEXCellCollection : IEnumerable<GridEXCell>
	{
		private readonly GridEXRow row;

		internal GridEXCellCollection(GridEXRow row)
		{
			this.row = row;
		}

		private GridEXColumnCollection Columns
		{
			get { return row.Grid.RootTable.Columns; }
		}

		public int Count
		{
			get { return Columns.Count; }
		}

		public GridEXCell this[int index]
		{
			get { return new GridEXCell(row, Columns[index]); }
		}

		/// <summary>The cell of the named column, or null when the grid has no such column.</summary>
		public GridEXCell this[string key]
		{
			get
			{
				GridEXColumn column = Columns[key];
				return column == null ? null : new GridEXCell(row, column);
			}
		}

		public IEnumerator<GridEXCell> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	public class GridEXSelectedItem
	{
		private readonly GridEXRow row;

		internal GridEXSelectedItem(GridEXRow row)
		{
			this.row = row;
		}

		public int Position
		{
			get { return row.Position; }
		}

		public RowType RowType
		{
			get { return row.RowType; }
		}

		public GridEXRow GetRow()
		{
			return row;
		}
	}

	public class GridEXSelectedItemCollection : IEnumerable<GridEXSelectedItem>
	{
		private readonly GridEX grid;

		internal GridEXSelectedItemCollection(GridEX grid)
		{
			this.grid = grid;
		}

		public int Count
		{
			get { return grid.SelectedPositions.Count; }
		}

		public GridEXSelectedItem this[int index]
		{
			get { return new GridEXSelectedItem(grid.GetRow(grid.SelectedPositions[index])); }
		}

		/// <summary>Adds the row at the position to the selection (and makes it the current row).</summary>
		public void Add(int position)
		{
			grid.AddToSelection(position);
		}

		public void Clear()
		{
			grid.ClearSelection();
		}

		public IEnumerator<GridEXSelectedItem> GetEnumerator()
		{
			for (int i = 0; i < Count; i++)
				yield return this[i];
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
