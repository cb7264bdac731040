// Stand-in for the Janus Windows Forms controls (Janus.Windows.GridEX.GridEX, commercial, not available here).
// A Control hosting a DataGridView in virtual mode: it shows the rows of the bound table (a DataTable, a DataView
// or a table of a DataSet), keeps the row check boxes, selection and current row, orders rows by the groups and
// sort keys (a header click sorts), writes edited cells back to the bound rows and raises the grid's events.
// Grouped rows are kept together under a group row naming their value. The group-by box (GroupByBoxVisible, off
// until the code turns it on) takes a column header dragged onto it as a new group; a click on a group there
// removes it. The filter row (EnableFilter, unless FilterMode is None) takes a value per column and shows only the
// rows whose text holds it (the value list's item, for a column with one); Automatic applies it as it is typed,
// Manual on Enter or on leaving the box. The width the view shows a column at is its Width (kept when the user
// resizes it); where the columns fill the grid's width (ColumnAutoResize), a Width set is the column's share of it.
// The record navigator is not drawn.
// Printing: with a printer installed the grid prints on it; with none, its pages are written as PNG images to the
// folder named by PELMEVIA_PRINT_DIR (default: pelmevia-print under the temp folder) and a message says where.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
	public class GridEX : Control, ISupportInitialize
	{
		private readonly GridEXView view;
		private readonly List<GridEXColumn> viewColumns = new List<GridEXColumn>();
		private readonly Panel groupByBox;
		private readonly Panel filterBar;
		private readonly List<GridEXRow> records = new List<GridEXRow>();
		private readonly List<GridEXRow> rows = new List<GridEXRow>();
		private GridEXColumn draggedColumn;
		private Dictionary<GridEXRow, int> positions = new Dictionary<GridEXRow, int>();
		private Dictionary<DataRow, GridEXRow> rowsByDataRow = new Dictionary<DataRow, GridEXRow>();
		private List<GridEXRow> selectedRows = new List<GridEXRow>();
		private GridEXRow currentRow;
		private object dataSource;
		private string dataMember = "";
		private DataView dataView;
		private bool syncing;
		private bool initializing;
		private bool layoutPending;
		private bool layoutPosted;
		private bool selectionPosted;
		private InheritableBoolean allowEdit = InheritableBoolean.Default;
		private InheritableBoolean rowHeaders = InheritableBoolean.Default;
		private SelectionMode selectionMode = SelectionMode.SingleSelection;
		private bool columnAutoResize;
		private bool alternatingColors;
		private bool enableFilter;
		private bool groupByBoxVisible;
		private FilterMode filterMode;

		public GridEX()
		{
			view = new GridEXView(this);
			view.Dock = DockStyle.Fill;
			view.VirtualMode = true;
			view.AutoGenerateColumns = false;
			view.AllowUserToAddRows = false;
			view.AllowUserToDeleteRows = false;
			view.AllowUserToResizeRows = false;
			view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			view.MultiSelect = false;
			view.EditMode = DataGridViewEditMode.EditOnKeystrokeOrF2;
			view.BackgroundColor = SystemColors.Window;
			view.RowHeadersWidth = 24;
			// The view keeps its own binding context: on Mono a form makes its context on first use, and the view
			// would then rebind and leave the cell being edited.
			view.BindingContext = new BindingContext();

			view.CellValueNeeded += View_CellValueNeeded;
			view.CellValuePushed += View_CellValuePushed;
			view.CellBeginEdit += View_CellBeginEdit;
			view.CellEndEdit += View_CellEndEdit;
			view.CellMouseClick += View_CellMouseClick;
			view.CellClick += View_CellClick;
			view.CellFormatting += View_CellFormatting;
			view.CurrentCellDirtyStateChanged += View_CurrentCellDirtyStateChanged;
			view.ColumnHeaderMouseClick += View_ColumnHeaderMouseClick;
			view.SelectionChanged += View_SelectionChanged;
			view.CurrentCellChanged += View_CurrentCellChanged;
			view.DataError += View_DataError;
			view.RowPostPaint += View_RowPostPaint;
			view.ColumnWidthChanged += View_ColumnWidthChanged;
			view.Scroll += delegate(object sender, ScrollEventArgs e) { PlaceFilterBoxes(); };
			view.MouseDown += View_MouseDown;
			view.MouseUp += View_MouseUp;
			view.DoubleClick += delegate(object sender, EventArgs e) { OnDoubleClick(e); };
			view.Click += delegate(object sender, EventArgs e) { OnClick(e); };
			view.KeyDown += delegate(object sender, KeyEventArgs e) { OnKeyDown(e); };
			Controls.Add(view);

			filterBar = new Panel();
			filterBar.Dock = DockStyle.Top;
			filterBar.Height = 24;
			filterBar.BackColor = SystemColors.Control;
			filterBar.Visible = false;
			Controls.Add(filterBar);
			groupByBox = new Panel();
			groupByBox.Dock = DockStyle.Top;
			groupByBox.Height = 32;
			groupByBox.BackColor = SystemColors.ControlDark;
			groupByBox.Visible = false;
			Controls.Add(groupByBox);

			BuiltInTexts = new GridEXBuiltInTexts();
			SelectedItems = new GridEXSelectedItemCollection(this);
			Size = new Size(200, 150);
		}

		#region Events

		public event ColumnActionEventHandler CellEdited;
		public event ColumnActionEventHandler CellUpdated;
		public event ColumnActionEventHandler CellValueChanged;
		public event ColumnActionEventHandler ColumnHeaderClick;
		public event EventHandler CurrentCellChanged;
		public event EventHandler SelectionChanged;
		public event EventHandler SortKeysChanged;
		public event EditingCellEventHandler EditingCell;
		public event UpdatingCellEventHandler UpdatingCell;
		public event RowCheckStateChangeEventHandler RowCheckStateChanged;
		public event GroupsChangedEventHandler GroupsChanged;

		#endregion

		#region Settings kept for the code (not drawn by the stand-in)

		public bool AllowColumnDrag { get; set; } = true;
		public bool AllowGroupingMenu { get; set; } = true;
		public InheritableBoolean AllowRemoveColumns { get; set; }
		public bool AllowShowHide { get; set; } = true;
		public bool CurrentCellDroppedDown { get; set; }
		public bool EnableGrouping { get; set; } = true;
		public string FilterRowInfoText { get; set; } = "";
		public HideSelection HideSelection { get; set; }
		public bool KeepRowSettings { get; set; }
		public string PageText { get; set; } = "";
		public bool RecordNavigator { get; set; }
		public InheritableBoolean RepeatHeaders { get; set; }
		public string ReportTitle { get; set; } = "";
		public VisualStyle VisualStyle { get; set; }
		public GridEXBuiltInTexts BuiltInTexts { get; private set; }

		#endregion

		#region Settings that change the view

		/// <summary>Shows the filter row (unless FilterMode is None).</summary>
		public bool EnableFilter
		{
			get { return enableFilter; }
			set { enableFilter = value; OnFilterChanged(); }
		}

		public FilterMode FilterMode
		{
			get { return filterMode; }
			set { filterMode = value; OnFilterChanged(); }
		}

		/// <summary>Shows the group-by box.</summary>
		public bool GroupByBoxVisible
		{
			get { return groupByBoxVisible; }
			set { groupByBoxVisible = value; groupByBox.Visible = value; }
		}

		/// <summary>False makes every cell read-only (the row check boxes still work).</summary>
		public InheritableBoolean AllowEdit
		{
			get { return allowEdit; }
			set { allowEdit = value; OnLayoutChanged(); }
		}

		public bool AlternatingColors
		{
			get { return alternatingColors; }
			set
			{
				alternatingColors = value;
				view.AlternatingRowsDefaultCellStyle.BackColor = value ? SystemColors.ControlLight : Color.Empty;
			}
		}

		/// <summary>Columns share the grid's width, with no horizontal scroll bar (Mono's view rounds each share, and they may pass the width by a pixel or two).</summary>
		public bool ColumnAutoResize
		{
			get { return columnAutoResize; }
			set
			{
				columnAutoResize = value;
				view.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
				view.ScrollBars = value ? ScrollBars.Vertical : ScrollBars.Both;
			}
		}

		public InheritableBoolean RowHeaders
		{
			get { return rowHeaders; }
			set
			{
				rowHeaders = value;
				view.RowHeadersVisible = value != InheritableBoolean.False;
			}
		}

		public SelectionMode SelectionMode
		{
			get { return selectionMode; }
			set
			{
				selectionMode = value;
				view.MultiSelect = value == SelectionMode.MultipleSelection;
			}
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			view.BackgroundColor = BackColor;
		}

		protected override void OnContextMenuStripChanged(EventArgs e)
		{
			base.OnContextMenuStripChanged(e);
			view.ContextMenuStrip = ContextMenuStrip;
		}

		#endregion

		#region Binding

		public object DataSource
		{
			get { return dataSource; }
			set { SetDataBinding(value, dataMember); }
		}

		public string DataMember
		{
			get { return dataMember; }
			set { SetDataBinding(dataSource, value); }
		}

		/// <summary>The layout of the bound table; null until the structure is first retrieved.</summary>
		public GridEXTable RootTable { get; private set; }

		/// <summary>
		/// Binds the grid to a DataTable, a DataView or a DataSet (dataMember names the table). The first binding
		/// also retrieves the structure; later bindings keep the columns, which find their fields by name.
		/// </summary>
		public void SetDataBinding(object dataSource, string dataMember)
		{
			if (dataView != null)
				dataView.ListChanged -= DataView_ListChanged;
			this.dataSource = dataSource;
			this.dataMember = dataMember ?? "";
			dataView = ResolveDataView();
			if (dataView != null)
				dataView.ListChanged += DataView_ListChanged;

			if (RootTable == null)
				RetrieveStructure();
			else
				ReloadRows();
		}

		/// <summary>Makes one column per field of the bound table, keyed by the field's name and captioned by its caption.</summary>
		public void RetrieveStructure()
		{
			GridEXTable table = new GridEXTable(this);
			if (dataView != null)
			{
				foreach (DataColumn dataColumn in dataView.Table.Columns)
				{
					GridEXColumn column = new GridEXColumn(table, dataColumn.ColumnName, dataColumn.DataType);
					column.Caption = dataColumn.Caption;
					table.Columns.Add(column);
				}
			}
			RootTable = table;
			ReloadRows();
			OnLayoutChanged();
		}

		/// <summary>Reads the rows of the bound table again.</summary>
		public void Refetch()
		{
			ReloadRows();
		}

		public override void Refresh()
		{
			ApplyLayoutIfPending();
			view.Invalidate();
			base.Refresh();
		}

		private DataView ResolveDataView()
		{
			object source = dataSource;
			DataSet dataSet = source as DataSet;
			if (dataSet != null)
				source = dataMember.Length == 0 ? (dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null) : dataSet.Tables[dataMember];
			DataTable dataTable = source as DataTable;
			if (dataTable != null)
				return dataTable.DefaultView;
			return source as DataView;
		}

		private void DataView_ListChanged(object sender, ListChangedEventArgs e)
		{
			switch (e.ListChangedType)
			{
				case ListChangedType.ItemChanged:
					view.Invalidate();
					break;
				case ListChangedType.ItemAdded:
				case ListChangedType.ItemDeleted:
				case ListChangedType.ItemMoved:
				case ListChangedType.Reset:
					ReloadRows();
					break;
			}
		}

		/// <summary>Rebuilds the row list from the bound table, keeping each row's check box, the selection and the current row.</summary>
		private void ReloadRows()
		{
			records.Clear();
			Dictionary<DataRow, GridEXRow> byDataRow = new Dictionary<DataRow, GridEXRow>();
			if (dataView != null && RootTable != null)
			{
				foreach (DataRowView rowView in dataView)
				{
					GridEXRow row;
					if (!rowsByDataRow.TryGetValue(rowView.Row, out row))
						row = new GridEXRow(this, rowView.Row);
					byDataRow[rowView.Row] = row;
					records.Add(row);
				}
			}
			rowsByDataRow = byDataRow;
			ShowRows();
		}

		/// <summary>Arranges the rows shown again, keeping the selection and the current row where they are still shown.</summary>
		private void ShowRows()
		{
			GridEXRow oldCurrent = currentRow;
			int oldSelectedCount = selectedRows.Count;
			ArrangeRows();

			selectedRows = selectedRows.FindAll(r => positions.ContainsKey(r));
			if (currentRow != null && !positions.ContainsKey(currentRow))
				currentRow = null;
			// A bound grid starts on its first record.
			if (currentRow == null && rows.Count > 0)
			{
				currentRow = rows.Find(r => r.RowType == RowType.Record);
				if (selectedRows.Count == 0 && currentRow != null)
					selectedRows.Add(currentRow);
			}
			UpdateViewRowCount();

			if (currentRow != oldCurrent)
			{
				CurrentCellChanged?.Invoke(this, EventArgs.Empty);
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
			else if (selectedRows.Count != oldSelectedCount)
			{
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Order (filter, groups, then sort keys)

		internal void OnRowOrderChanged()
		{
			ShowRows();
			ShowGroupsInBox();
			ShowSortGlyphs();
		}

		internal void OnFilterChanged()
		{
			ShowRows();
			ShowFilterBar();
		}

		/// <summary>
		/// The records that pass the filter row, ordered by the groups and then the sort keys (ties keep the bound
		/// table's order); each group's records follow a group row naming the value (one row per level).
		/// </summary>
		private void ArrangeRows()
		{
			List<GridEXRow> shown = records.FindAll(PassesFilter);
			List<GridEXGroup> groups = new List<GridEXGroup>();
			List<KeyValuePair<GridEXColumn, SortOrder>> keys = new List<KeyValuePair<GridEXColumn, SortOrder>>();
			if (RootTable != null)
			{
				foreach (GridEXGroup group in RootTable.Groups)
					if (group.Column != null)
					{
						groups.Add(group);
						keys.Add(new KeyValuePair<GridEXColumn, SortOrder>(group.Column, group.SortOrder));
					}
				foreach (GridEXSortKey key in RootTable.SortKeys)
					if (key.Column != null)
						keys.Add(new KeyValuePair<GridEXColumn, SortOrder>(key.Column, key.SortOrder));
			}
			if (keys.Count > 0)
			{
				Dictionary<GridEXRow, int> before = new Dictionary<GridEXRow, int>();
				for (int i = 0; i < records.Count; i++)
					before[records[i]] = i;
				shown.Sort(delegate(GridEXRow a, GridEXRow b)
				{
					foreach (KeyValuePair<GridEXColumn, SortOrder> key in keys)
					{
						int result = CompareValues(a.GetValue(key.Key), b.GetValue(key.Key));
						if (result != 0)
							return key.Value == SortOrder.Descending ? -result : result;
					}
					return before[a].CompareTo(before[b]);
				});
			}

			rows.Clear();
			GridEXRow[] open = new GridEXRow[groups.Count];
			foreach (GridEXRow record in shown)
			{
				int level = 0;
				while (level < groups.Count && open[level] != null && CompareValues(open[level].GroupValue, record.GetValue(groups[level].Column)) == 0)
					level++;
				for (; level < groups.Count; level++)
				{
					open[level] = new GridEXRow(this, groups[level], record.GetValue(groups[level].Column));
					AddRow(open[level], level == 0 ? null : open[level - 1]);
				}
				AddRow(record, groups.Count == 0 ? null : open[groups.Count - 1]);
			}
			positions = new Dictionary<GridEXRow, int>();
			for (int i = 0; i < rows.Count; i++)
				positions[rows[i]] = i;
		}

		private void AddRow(GridEXRow row, GridEXRow parent)
		{
			row.Parent = parent;
			row.ChildRows.Clear();
			if (parent != null)
				parent.ChildRows.Add(row);
			rows.Add(row);
		}

		/// <summary>True when the record's text holds every value of the shown filter row (equals it, for a value list's item).</summary>
		private bool PassesFilter(GridEXRow record)
		{
			if (RootTable == null || !enableFilter || filterMode == FilterMode.None)
				return true;
			foreach (KeyValuePair<GridEXColumn, string> filter in RootTable.FilterValues)
			{
				string text = filter.Key.FormatValue(record.GetValue(filter.Key));
				if (filter.Key.HasValueList ? !string.Equals(text, filter.Value, StringComparison.CurrentCultureIgnoreCase)
					: text.IndexOf(filter.Value, StringComparison.CurrentCultureIgnoreCase) < 0)
					return false;
			}
			return true;
		}

		private static int CompareValues(object a, object b)
		{
			bool aEmpty = a == null || a == DBNull.Value;
			bool bEmpty = b == null || b == DBNull.Value;
			if (aEmpty || bEmpty)
				return aEmpty == bEmpty ? 0 : (aEmpty ? -1 : 1);
			string aText = a as string;
			string bText = b as string;
			if (aText != null && bText != null)
				return string.Compare(aText, bText, StringComparison.CurrentCultureIgnoreCase);
			if (a.GetType() == b.GetType() && a is IComparable)
				return ((IComparable)a).CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
		}

		#endregion

		#region Rows

		public int RowCount
		{
			get { return rows.Count; }
		}

		/// <summary>The row at the position, or null when there is none.</summary>
		public GridEXRow GetRow(int position)
		{
			return position >= 0 && position < rows.Count ? rows[position] : null;
		}

		/// <summary>The current row, or null.</summary>
		public GridEXRow GetRow()
		{
			return currentRow;
		}

		/// <summary>The top-level rows: the first level's group rows when grouped, else the records.</summary>
		public GridEXRow[] GetRows()
		{
			return rows.FindAll(r => r.Parent == null).ToArray();
		}

		public GridEXRow[] GetAllRecordTypeRows()
		{
			return ShownRecords().ToArray();
		}

		public GridEXRow[] GetCheckedRows()
		{
			return ShownRecords().FindAll(r => r.IsChecked).ToArray();
		}

		public void CheckAllRecords()
		{
			foreach (GridEXRow row in ShownRecords())
				row.IsChecked = true;
		}

		public void UnCheckAllRecords()
		{
			foreach (GridEXRow row in ShownRecords())
				row.IsChecked = false;
		}

		private List<GridEXRow> ShownRecords()
		{
			return rows.FindAll(r => r.RowType == RowType.Record);
		}

		internal int PositionOf(GridEXRow row)
		{
			int position;
			return positions.TryGetValue(row, out position) ? position : -1;
		}

		internal void InvalidateRow(GridEXRow row)
		{
			int position = PositionOf(row);
			if (position >= 0 && position < view.RowCount)
				view.InvalidateRow(position);
		}

		#endregion

		#region Selection

		public GridEXRow CurrentRow
		{
			get { return currentRow; }
		}

		/// <summary>The current row's position (-1 for none); setting it selects that row alone.</summary>
		public int Row
		{
			get { return currentRow == null ? -1 : PositionOf(currentRow); }
			set
			{
				GridEXRow row = GetRow(value);
				List<GridEXRow> selection = new List<GridEXRow>();
				if (row != null)
					selection.Add(row);
				ChangeSelection(row, selection);
			}
		}

		public GridEXSelectedItemCollection SelectedItems { get; private set; }

		internal List<int> SelectedPositions
		{
			get
			{
				List<int> list = new List<int>();
				foreach (GridEXRow row in selectedRows)
					list.Add(PositionOf(row));
				list.Sort();
				return list;
			}
		}

		internal void AddToSelection(int position)
		{
			GridEXRow row = GetRow(position);
			if (row == null)
				return;
			List<GridEXRow> selection = selectionMode == SelectionMode.MultipleSelection ? new List<GridEXRow>(selectedRows) : new List<GridEXRow>();
			if (!selection.Contains(row))
				selection.Add(row);
			ChangeSelection(row, selection);
		}

		internal void ClearSelection()
		{
			ChangeSelection(currentRow, new List<GridEXRow>());
		}

		private void ChangeSelection(GridEXRow current, List<GridEXRow> selection)
		{
			bool currentChanged = current != currentRow;
			bool selectionChanged = currentChanged || selection.Count != selectedRows.Count || !selection.TrueForAll(r => selectedRows.Contains(r));
			currentRow = current;
			selectedRows = selection;
			ApplySelectionToView();
			if (currentChanged)
				CurrentCellChanged?.Invoke(this, EventArgs.Empty);
			if (selectionChanged)
				SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Runs a change the view makes on its own without taking it as the user's, then shows the grid's selection again.</summary>
		internal void RunSynced(Action action)
		{
			bool wasSyncing = syncing;
			syncing = true;
			try
			{
				action();
			}
			finally
			{
				syncing = wasSyncing;
			}
			ApplySelectionToView();
		}

		/// <summary>Shows the current row and the selection in the view.</summary>
		private void ApplySelectionToView()
		{
			if (viewColumns.Count == 0 || view.RowCount != rows.Count || layoutPending)
				return;
			syncing = true;
			try
			{
				int position = currentRow == null ? -1 : PositionOf(currentRow);
				if (position >= 0)
				{
					int columnIndex = view.CurrentCell != null ? view.CurrentCell.ColumnIndex : 0;
					if (view.CurrentCell == null || view.CurrentCell.RowIndex != position)
						view.CurrentCell = view.Rows[position].Cells[columnIndex];
				}
				else if (view.CurrentCell != null)
				{
					view.CurrentCell = null;
				}
				view.ClearSelection();
				foreach (GridEXRow row in selectedRows)
					view.Rows[PositionOf(row)].Selected = true;
			}
			finally
			{
				syncing = false;
			}
		}

		/// <summary>
		/// The view changes its selection in steps (cleared, then the new row), so a change the user makes is read
		/// once, after the view has finished. Changes while the view has no window are not the user's.
		/// </summary>
		private void View_SelectionChanged(object sender, EventArgs e)
		{
			if (syncing || selectionPosted || !view.IsHandleCreated || Disposing || IsDisposed)
				return;
			selectionPosted = true;
			BeginInvoke(new MethodInvoker(ReadViewSelection));
		}

		private void ReadViewSelection()
		{
			selectionPosted = false;
			if (syncing || !view.IsHandleCreated || view.RowCount != rows.Count)
				return;
			List<GridEXRow> selection = new List<GridEXRow>();
			foreach (DataGridViewRow viewRow in view.SelectedRows)
				selection.Add(rows[viewRow.Index]);
			bool changed = selection.Count != selectedRows.Count || !selection.TrueForAll(r => selectedRows.Contains(r));
			selectedRows = selection;
			if (changed)
				SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		private void View_CurrentCellChanged(object sender, EventArgs e)
		{
			if (syncing || !view.IsHandleCreated || Disposing || IsDisposed || view.RowCount != rows.Count)
				return;
			GridEXRow current = view.CurrentCell == null ? null : rows[view.CurrentCell.RowIndex];
			bool changed = current != currentRow;
			currentRow = current;
			if (changed)
				CurrentCellChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region View layout

		internal void OnLayoutChanged()
		{
			layoutPending = true;
			if (initializing || layoutPosted || !IsHandleCreated)
				return;
			layoutPosted = true;
			BeginInvoke(new MethodInvoker(ApplyLayoutIfPending));
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			ApplyLayoutIfPending();
		}

		/// <summary>Rebuilds the view's columns from the visible grid columns.</summary>
		private void ApplyLayoutIfPending()
		{
			layoutPosted = false;
			if (!layoutPending)
				return;
			layoutPending = false;
			syncing = true;
			try
			{
				if (view.IsCurrentCellInEditMode)
					view.CancelEdit();
				view.RowCount = 0;
				view.Columns.Clear();
				viewColumns.Clear();
				if (RootTable != null)
				{
					foreach (GridEXColumn column in RootTable.Columns)
					{
						if (!column.Visible)
							continue;
						view.Columns.Add(CreateViewColumn(column));
						viewColumns.Add(column);
					}
				}
			}
			finally
			{
				syncing = false;
			}
			UpdateViewRowCount();
			ShowFilterBar();
			ShowGroupsInBox();
			ShowSortGlyphs();
		}

		private DataGridViewColumn CreateViewColumn(GridEXColumn column)
		{
			DataGridViewColumn viewColumn;
			if (column.ShowsCheckBox)
			{
				viewColumn = new DataGridViewCheckBoxColumn();
			}
			else if (column.HasValueList && column.EditType == EditType.DropDownList)
			{
				// The list shows the items' texts; a chosen text is turned back into its item's value when it is written.
				DataGridViewComboBoxColumn combo = new DataGridViewComboBoxColumn();
				foreach (GridEXValueListItem item in column.ValueList)
					combo.Items.Add(item.Text ?? "");
				combo.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
				viewColumn = combo;
			}
			else
			{
				viewColumn = new DataGridViewTextBoxColumn();
			}
			viewColumn.HeaderText = column.Caption;
			viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
			viewColumn.ReadOnly = !CanEdit(column);
			if (!column.AllowSize)
				viewColumn.Resizable = DataGridViewTriState.False;
			viewColumn.ToolTipText = column.CellToolTipText;
			if (column.WidthSet && columnAutoResize)
				viewColumn.FillWeight = column.Width;
			else if (column.WidthSet)
			{
				viewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
				viewColumn.Width = column.Width;
			}
			if (column.TextAlignment == TextAlignment.Far)
				viewColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			return viewColumn;
		}

		private bool CanEdit(GridEXColumn column)
		{
			return allowEdit != InheritableBoolean.False && column.EditType != EditType.NoEdit && !column.ActAsSelector;
		}

		private void UpdateViewRowCount()
		{
			if (layoutPending)
				return;
			syncing = true;
			try
			{
				int count = viewColumns.Count == 0 ? 0 : rows.Count;
				if (view.RowCount != count)
				{
					if (view.IsCurrentCellInEditMode)
						view.CancelEdit();
					view.RowCount = count;
				}
				view.Invalidate();
			}
			finally
			{
				syncing = false;
			}
			ApplySelectionToView();
		}

		/// <summary>The header of each sort key's column shows its order.</summary>
		private void ShowSortGlyphs()
		{
			if (layoutPending || RootTable == null)
				return;
			for (int i = 0; i < viewColumns.Count; i++)
			{
				System.Windows.Forms.SortOrder glyph = System.Windows.Forms.SortOrder.None;
				foreach (GridEXSortKey key in RootTable.SortKeys)
					if (key.Column == viewColumns[i])
					{
						glyph = key.SortOrder == SortOrder.Descending ? System.Windows.Forms.SortOrder.Descending : System.Windows.Forms.SortOrder.Ascending;
						break;
					}
				view.Columns[i].HeaderCell.SortGlyphDirection = glyph;
			}
		}

		/// <summary>A width the view did not give a column itself (nor its fill layout, on a resize) is the user's.</summary>
		private void View_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			int index = e.Column.Index;
			if (!syncing && !view.LayingOut && index >= 0 && index < viewColumns.Count && view.Columns[index] == e.Column)
			{
				// Where the columns fill the grid's width, the width is the column's share of it, at most what the other
				// columns' minimum widths leave, and the others share the rest as they did: every column stays in view.
				if (e.Column.InheritedAutoSizeMode == DataGridViewAutoSizeColumnMode.Fill)
				{
					int width = e.Column.Width;
					syncing = true;
					try
					{
						// laid out by the shares as they were, the columns show the room they share
						view.PerformLayout();
						List<DataGridViewColumn> others = view.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c != e.Column).ToList();
						int rest = others.Sum(c => c.Width);
						int room = rest + e.Column.Width;
						width = Math.Min(width, room - others.Sum(c => c.MinimumWidth));
						foreach (DataGridViewColumn other in others)
							other.FillWeight = (float)other.Width * (room - width) / rest;
						e.Column.FillWeight = width;
						view.PerformLayout();
					}
					finally
					{
						syncing = false;
					}
				}
				viewColumns[index].TakeUserWidth(e.Column.Width);
			}
			PlaceFilterBoxes();
		}

		/// <summary>The width the view shows the column at, or -1 when it does not show it.</summary>
		internal int ShownWidth(GridEXColumn column)
		{
			int index = layoutPending ? -1 : viewColumns.IndexOf(column);
			return index >= 0 && index < view.Columns.Count ? view.Columns[index].Width : -1;
		}

		/// <summary>Sizes the columns to their contents.</summary>
		public void AutoSizeColumns()
		{
			ApplyLayoutIfPending();
			if (!columnAutoResize)
				view.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		}

		/// <summary>Lets the user choose which of the columns offered in the field chooser are shown.</summary>
		public void ShowHiddenFields()
		{
			if (RootTable == null)
				return;
			using (Form dialog = new Form())
			{
				CheckedListBox list = new CheckedListBox();
				list.Dock = DockStyle.Fill;
				list.CheckOnClick = true;
				List<GridEXColumn> offered = new List<GridEXColumn>();
				foreach (GridEXColumn column in RootTable.Columns)
				{
					if (!column.ShowInFieldChooser)
						continue;
					offered.Add(column);
					list.Items.Add(column.Caption, column.Visible);
				}
				Button ok = new Button();
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				ok.Dock = DockStyle.Bottom;
				dialog.Controls.Add(list);
				dialog.Controls.Add(ok);
				dialog.AcceptButton = ok;
				dialog.Text = Text;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.ClientSize = new Size(240, 320);
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK)
					return;
				for (int i = 0; i < offered.Count; i++)
					offered[i].Visible = list.GetItemChecked(i);
			}
		}

		#endregion

		#region Group-by box and filter row

		/// <summary>A group row shows its text across the row.</summary>
		private void View_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			if (e.RowIndex >= rows.Count || rows[e.RowIndex].RowType == RowType.Record)
				return;
			GridEXRow row = rows[e.RowIndex];
			int left = view.RowHeadersVisible ? view.RowHeadersWidth : 0;
			Rectangle area = new Rectangle(e.RowBounds.Left + left, e.RowBounds.Top, e.RowBounds.Width - left, e.RowBounds.Height - 1);
			bool selected = selectedRows.Contains(row);
			e.Graphics.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Control, area);
			area.X += 4 + 16 * Depth(row);
			TextRenderer.DrawText(e.Graphics, row.GroupText, view.Font, area, selected ? SystemColors.HighlightText : SystemColors.ControlText,
				TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}

		private static int Depth(GridEXRow row)
		{
			int depth = 0;
			for (GridEXRow parent = row.Parent; parent != null; parent = parent.Parent)
				depth++;
			return depth;
		}

		/// <summary>The groups as buttons (a click removes one), after a hint.</summary>
		private void ShowGroupsInBox()
		{
			foreach (Control control in new List<Control>(groupByBox.Controls.Cast<Control>()))
				control.Dispose();
			int x = 4;
			if (RootTable != null)
			{
				foreach (GridEXGroup group in RootTable.Groups)
				{
					if (group.Column == null)
						continue;
					Button button = new Button();
					button.Text = group.Column.Caption;
					button.AutoSize = true;
					button.Location = new Point(x, 4);
					GridEXGroup removed = group;
					button.Click += delegate(object sender, EventArgs e) { BeginInvoke(new MethodInvoker(() => RemoveGroup(removed))); };
					groupByBox.Controls.Add(button);
					x = button.Right + 4;
				}
			}
			Label hint = new Label();
			hint.AutoSize = true;
			hint.ForeColor = SystemColors.ControlLightLight;
			hint.Text = x == 4 ? "Drag a column header here to group by that column." : "Click a group to remove it.";
			hint.Location = new Point(x, 9);
			groupByBox.Controls.Add(hint);
		}

		private void RemoveGroup(GridEXGroup group)
		{
			if (RootTable == null || !RootTable.Groups.Contains(group))
				return;
			RootTable.Groups.Remove(group);
			GroupsChanged?.Invoke(this, new GroupsChangedEventArgs());
		}

		/// <summary>A press on a column header starts a drag to the group-by box.</summary>
		private void View_MouseDown(object sender, MouseEventArgs e)
		{
			DataGridView.HitTestInfo hit = view.HitTest(e.X, e.Y);
			draggedColumn = e.Button == MouseButtons.Left && hit.Type == DataGridViewHitTestType.ColumnHeader && hit.ColumnIndex >= 0
				&& hit.ColumnIndex < viewColumns.Count ? viewColumns[hit.ColumnIndex] : null;
		}

		/// <summary>A column header released over the group-by box becomes the last group.</summary>
		private void View_MouseUp(object sender, MouseEventArgs e)
		{
			GridEXColumn column = draggedColumn;
			draggedColumn = null;
			if (column == null || !groupByBox.Visible || RootTable == null || !column.AllowGroup)
				return;
			if (!groupByBox.ClientRectangle.Contains(groupByBox.PointToClient(view.PointToScreen(e.Location))))
				return;
			foreach (GridEXGroup group in RootTable.Groups)
				if (group.Column == column)
					return;
			RootTable.Groups.Add(new GridEXGroup(column, SortOrder.Ascending));
			GroupsChanged?.Invoke(this, new GroupsChangedEventArgs());
		}

		/// <summary>Shows the filter row when it is on: a box per shown column (a list for a column with a value list).</summary>
		private void ShowFilterBar()
		{
			foreach (Control control in new List<Control>(filterBar.Controls.Cast<Control>()))
				control.Dispose();
			bool shown = enableFilter && filterMode != FilterMode.None && RootTable != null;
			filterBar.Visible = shown;
			if (!shown || layoutPending)
				return;
			foreach (GridEXColumn column in viewColumns)
			{
				if (column.ShowsCheckBox)
					continue;
				string value;
				RootTable.FilterValues.TryGetValue(column, out value);
				Control box;
				if (column.HasValueList)
				{
					ComboBox list = new ComboBox();
					list.DropDownStyle = ComboBoxStyle.DropDownList;
					list.Items.Add("");
					foreach (GridEXValueListItem item in column.ValueList)
						if (!list.Items.Contains(item.Text ?? ""))
							list.Items.Add(item.Text ?? "");
					list.SelectedItem = value ?? "";
					list.SelectedIndexChanged += delegate(object sender, EventArgs e) { ApplyFilter(list); };
					box = list;
				}
				else
				{
					TextBox text = new TextBox();
					text.Text = value ?? "";
					text.TextChanged += delegate(object sender, EventArgs e) { if (filterMode == FilterMode.Automatic) ApplyFilter(text); };
					text.KeyDown += delegate(object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) ApplyFilter(text); };
					text.Leave += delegate(object sender, EventArgs e) { ApplyFilter(text); };
					box = text;
				}
				box.Tag = column;
				filterBar.Controls.Add(box);
			}
			PlaceFilterBoxes();
		}

		/// <summary>Puts each filter box over its column.</summary>
		private void PlaceFilterBoxes()
		{
			foreach (Control box in filterBar.Controls)
			{
				int index = viewColumns.IndexOf((GridEXColumn)box.Tag);
				Rectangle bounds = index < 0 || index >= view.Columns.Count ? Rectangle.Empty : view.GetColumnDisplayRectangle(index, false);
				box.Visible = bounds.Width > 0;
				box.SetBounds(bounds.X, 1, bounds.Width, filterBar.Height - 2);
			}
		}

		/// <summary>Takes the box's value as its column's filter and shows the rows that pass.</summary>
		private void ApplyFilter(Control box)
		{
			if (RootTable == null || box.IsDisposed)
				return;
			GridEXColumn column = (GridEXColumn)box.Tag;
			string value = box.Text.Trim();
			string old;
			RootTable.FilterValues.TryGetValue(column, out old);
			if ((old ?? "") == value)
				return;
			if (value.Length == 0)
				RootTable.FilterValues.Remove(column);
			else
				RootTable.FilterValues[column] = value;
			ShowRows();
		}

		#endregion

		#region View events: values, editing, check boxes

		private void View_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex >= rows.Count || e.ColumnIndex >= viewColumns.Count)
				return;
			GridEXRow row = rows[e.RowIndex];
			GridEXColumn column = viewColumns[e.ColumnIndex];
			object value = row.GetValue(column);
			if (view.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
				e.Value = value is bool ? value : false;
			else
				e.Value = column.FormatValue(value);
		}

		private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.RowIndex >= rows.Count)
				return;
			GridEXFormatStyle style = rows[e.RowIndex].RowStyle;
			if (style == null)
				return;
			if (!style.BackColor.IsEmpty)
				e.CellStyle.BackColor = style.BackColor;
			if (!style.ForeColor.IsEmpty)
				e.CellStyle.ForeColor = style.ForeColor;
		}

		private void View_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			if (rows[e.RowIndex].RowType != RowType.Record)
			{
				e.Cancel = true;
				return;
			}
			EditingCellEventArgs args = new EditingCellEventArgs(viewColumns[e.ColumnIndex]);
			EditingCell?.Invoke(this, args);
			e.Cancel = args.Cancel;
		}

		/// <summary>An edit is offered to UpdatingCell, then written to the bound row, then reported.</summary>
		private void View_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			GridEXRow row = rows[e.RowIndex];
			GridEXColumn column = viewColumns[e.ColumnIndex];
			object value = e.Value;
			if (view.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
			{
				GridEXValueListItem item = column.ValueList.FindByText(Convert.ToString(e.Value));
				if (item == null)
					return;
				value = item.Value;
			}
			if (!TryConvert(column, value, out value))
				return;
			UpdatingCellEventArgs args = new UpdatingCellEventArgs(column, value);
			UpdatingCell?.Invoke(this, args);
			if (args.Cancel)
			{
				view.InvalidateCell(e.ColumnIndex, e.RowIndex);
				return;
			}
			row.SetValue(column, args.Value);
			CellValueChanged?.Invoke(this, new ColumnActionEventArgs(column));
			CellUpdated?.Invoke(this, new ColumnActionEventArgs(column));
		}

		private static bool TryConvert(GridEXColumn column, object value, out object result)
		{
			result = value;
			if (value == null || value == DBNull.Value)
			{
				result = DBNull.Value;
				return true;
			}
			Type type = column.DataType;
			if (type == null || type == typeof(object) || type.IsInstanceOfType(value))
				return true;
			string text = value as string;
			if (text != null && text.Length == 0 && type != typeof(string))
			{
				result = DBNull.Value;
				return true;
			}
			try
			{
				result = Convert.ChangeType(value, type);
				return true;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (InvalidCastException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		private void View_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex < viewColumns.Count)
				CellEdited?.Invoke(this, new ColumnActionEventArgs(viewColumns[e.ColumnIndex]));
		}

		/// <summary>Check boxes and drop-down lists take their value as soon as it is chosen.</summary>
		private void View_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			if (view.IsCurrentCellDirty && (view.CurrentCell is DataGridViewCheckBoxCell || view.CurrentCell is DataGridViewComboBoxCell))
				view.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>A click on the selector column ticks or unticks the row.</summary>
		private void View_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0 || e.RowIndex >= rows.Count)
				return;
			GridEXColumn column = viewColumns[e.ColumnIndex];
			if (!column.ActAsSelector || rows[e.RowIndex].RowType != RowType.Record)
				return;
			EditingCellEventArgs args = new EditingCellEventArgs(column);
			EditingCell?.Invoke(this, args);
			if (args.Cancel)
				return;
			GridEXRow row = rows[e.RowIndex];
			row.IsChecked = !row.IsChecked;
			RowCheckStateChanged?.Invoke(this, new RowCheckStateChangeEventArgs(row, row.CheckState));
			CellValueChanged?.Invoke(this, new ColumnActionEventArgs(column));
		}

		/// <summary>A click on a drop-down list cell opens its editor (and its list when CurrentCellDroppedDown is set).</summary>
		private void View_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(view.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn) || view.Columns[e.ColumnIndex].ReadOnly)
				return;
			if (view.BeginEdit(true) && CurrentCellDroppedDown)
			{
				ComboBox combo = view.EditingControl as ComboBox;
				if (combo != null)
					combo.DroppedDown = true;
			}
		}

		/// <summary>
		/// A click on the selector column's header ticks every row, or unticks them all when all are ticked. A click on
		/// another sortable column's header sorts by that column, or reverses the order when it already sorts by it alone.
		/// </summary>
		private void View_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.ColumnIndex < 0 || e.ColumnIndex >= viewColumns.Count)
				return;
			GridEXColumn column = viewColumns[e.ColumnIndex];
			if (column.ActAsSelector && rows.Count > 0)
			{
				bool check = !ShownRecords().TrueForAll(r => r.IsChecked);
				if (check)
					CheckAllRecords();
				else
					UnCheckAllRecords();
				RowCheckStateChanged?.Invoke(this, new RowCheckStateChangeEventArgs(null, check ? RowCheckState.Checked : RowCheckState.Unchecked));
			}
			else if (column.AllowSort && RootTable != null)
			{
				SortOrder order = SortOrder.Ascending;
				if (RootTable.SortKeys.Count == 1 && RootTable.SortKeys[0].Column == column && RootTable.SortKeys[0].SortOrder == SortOrder.Ascending)
					order = SortOrder.Descending;
				RootTable.SortKeys.Clear();
				RootTable.SortKeys.Add(new GridEXSortKey(column, order));
				SortKeysChanged?.Invoke(this, EventArgs.Empty);
			}
			ColumnHeaderClick?.Invoke(this, new ColumnActionEventArgs(column));
		}

		private void View_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// A value missing from a drop-down list is shown blank instead of raising an error.
			e.ThrowException = false;
		}

		#endregion

		#region Printing

		/// <summary>Prints the grid on the default printer (to page images when no printer is installed).</summary>
		public void PrintGrid()
		{
			using (GridEXPrintDocument document = new GridEXPrintDocument())
			{
				document.GridEX = this;
				document.DocumentName = ReportTitle;
				Print(document);
			}
		}

		public void PrintGrid(PageSettings pageSettings, PrinterSettings printerSettings)
		{
			using (GridEXPrintDocument document = new GridEXPrintDocument())
			{
				document.GridEX = this;
				document.DocumentName = ReportTitle;
				document.PrinterSettings = printerSettings;
				document.DefaultPageSettings = pageSettings;
				Print(document);
			}
		}

		private void Print(GridEXPrintDocument document)
		{
			if (PrinterSettings.InstalledPrinters.Count > 0)
			{
				document.Print();
				return;
			}
			string folder = document.PrintToFolder();
			MessageBox.Show("No printer is installed: the pages were written to " + folder, ReportTitle.Length > 0 ? ReportTitle : "Print");
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && dataView != null)
			{
				dataView.ListChanged -= DataView_ListChanged;
				dataView = null;
			}
			base.Dispose(disposing);
		}

		#region ISupportInitialize

		public void BeginInit()
		{
			initializing = true;
		}

		public void EndInit()
		{
			initializing = false;
			if (layoutPending)
				OnLayoutChanged();
		}

		#endregion
	}

	/// <summary>The grid's view. On Mono the view resets its current cell when its window is made; the grid's own selection is shown again after it.</summary>
	internal class GridEXView : DataGridView
	{
		private readonly GridEX owner;

		internal GridEXView(GridEX owner)
		{
			this.owner = owner;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			owner.RunSynced(() => base.OnHandleCreated(e));
		}

		protected override void OnBindingContextChanged(EventArgs e)
		{
			owner.RunSynced(() => base.OnBindingContextChanged(e));
		}

		/// <summary>True while the view lays itself out: the widths its fill gives the columns then are not the user's.</summary>
		internal bool LayingOut { get; private set; }

		protected override void OnLayout(LayoutEventArgs e)
		{
			bool wasLayingOut = LayingOut;
			LayingOut = true;
			try
			{
				base.OnLayout(e);
			}
			finally
			{
				LayingOut = wasLayingOut;
			}
		}
	}
}
