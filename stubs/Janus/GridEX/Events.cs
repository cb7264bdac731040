// Stand-in for the Janus Windows Forms controls (Janus.Windows.GridEX, commercial, not available here):
// the grid's event delegates and their arguments.
using System;
using System.ComponentModel;

namespace Janus.Windows.GridEX
{
	public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);
	public delegate void EditingCellEventHandler(object sender, EditingCellEventArgs e);
	public delegate void UpdatingCellEventHandler(object sender, UpdatingCellEventArgs e);
	public delegate void RowCheckStateChangeEventHandler(object sender, RowCheckStateChangeEventArgs e);
	public delegate void GroupsChangedEventHandler(object sender, GroupsChangedEventArgs e);

	/// <summary>An action on a column: a header click or a cell of that column edited.</summary>
	public class ColumnActionEventArgs : EventArgs
	{
		public ColumnActionEventArgs(GridEXColumn column)
		{
			Column = column;
		}

		public GridEXColumn Column { get; private set; }
	}

	/// <summary>Raised before the user starts editing a cell; Cancel keeps the cell read-only.</summary>
	public class EditingCellEventArgs : CancelEventArgs
	{
		public EditingCellEventArgs(GridEXColumn column)
		{
			Column = column;
		}

		public GridEXColumn Column { get; private set; }
	}

	/// <summary>Raised before an edited value is written to the row; Cancel keeps the old value.</summary>
	public class UpdatingCellEventArgs : CancelEventArgs
	{
		public UpdatingCellEventArgs(GridEXColumn column, object value)
		{
			Column = column;
			Value = value;
		}

		public GridEXColumn Column { get; private set; }
		public object Value { get; set; }
	}

	/// <summary>A row's check box changed; Row is null when the header check box changed every row.</summary>
	public class RowCheckStateChangeEventArgs : EventArgs
	{
		public RowCheckStateChangeEventArgs(GridEXRow row, RowCheckState checkState)
		{
			Row = row;
			CheckState = checkState;
		}

		public GridEXRow Row { get; private set; }
		public RowCheckState CheckState { get; private set; }
	}

	public class GroupsChangedEventArgs : EventArgs
	{
	}
}
