// Stand-in for the Janus Windows Forms controls (Janus.Windows.GridEX, commercial, not available here):
// the grid's table layout: columns, sort keys, groups, the filter row's values, value lists and format styles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Janus.Windows.GridEX
{
	/// <summary>The layout of the bound table: one column per field of the data source.</summary>
	public class GridEXTable
	{
		internal GridEXTable(GridEX grid)
		{
			Grid = grid;
			Columns = new GridEXColumnCollection(this);
			SortKeys = new GridEXSortKeyCollection(this);
			Groups = new GridEXGroupCollection(this);
		}

		internal GridEX Grid { get; private set; }

		public GridEXColumnCollection Columns { get; private set; }
		public GridEXSortKeyCollection SortKeys { get; private set; }
		public GridEXGroupCollection Groups { get; private set; }

		/// <summary>The values typed in the filter row, by column.</summary>
		internal readonly Dictionary<GridEXColumn, string> FilterValues = new Dictionary<GridEXColumn, string>();

		/// <summary>The filter row's condition as text (null when no value is typed); setting null clears the filter row.</summary>
		public object FilterCondition
		{
			get
			{
				List<string> conditions = new List<string>();
				foreach (KeyValuePair<GridEXColumn, string> filter in FilterValues)
					conditions.Add(filter.Key.Caption + ": " + filter.Value);
				return conditions.Count == 0 ? null : string.Join("; ", conditions.ToArray());
			}
			set
			{
				if (value == null && FilterValues.Count > 0)
				{
					FilterValues.Clear();
					Grid.OnFilterChanged();
				}
			}
		}

		internal void OnOrderChanged()
		{
			Grid.OnRowOrderChanged();
		}

		internal void OnLayoutChanged()
		{
			Grid.OnLayoutChanged();
		}
	}

	public class GridEXColumn
	{
		private string caption;
		private bool visible = true;
		private int width = 100;
		private EditType editType = EditType.TextBox;
		private ColumnType columnType = ColumnType.Text;
		private bool actAsSelector;
		private bool hasValueList;
		private string formatString = "";
		private TextAlignment textAlignment;

		internal GridEXColumn(GridEXTable table, string key, Type dataType)
		{
			Table = table;
			Key = key;
			DataMember = key;
			DataType = dataType;
			caption = key;
			ValueList = new GridEXValueListItemCollection(this);
		}

		internal GridEXTable Table { get; private set; }
		internal Type DataType { get; private set; }
		internal bool WidthSet { get; private set; }

		public string Key { get; private set; }
		public string DataMember { get; private set; }

		public int Index
		{
			get { return Table.Columns.IndexOf(this); }
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value; Table.OnLayoutChanged(); }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Table.OnLayoutChanged(); }
		}

		/// <summary>The width the grid shows the column at (the width last set while it is not shown).</summary>
		public int Width
		{
			get
			{
				int shown = Table.Grid.ShownWidth(this);
				return shown >= 0 ? shown : width;
			}
			set { width = value; WidthSet = true; Table.OnLayoutChanged(); }
		}

		/// <summary>A width the user gave the column in the view: kept when the view is rebuilt.</summary>
		internal void TakeUserWidth(int userWidth)
		{
			width = userWidth;
			WidthSet = true;
		}

		public EditType EditType
		{
			get { return editType; }
			set { editType = value; Table.OnLayoutChanged(); }
		}

		public ColumnType ColumnType
		{
			get { return columnType; }
			set { columnType = value; Table.OnLayoutChanged(); }
		}

		/// <summary>The column shows the row check boxes instead of its field.</summary>
		public bool ActAsSelector
		{
			get { return actAsSelector; }
			set { actAsSelector = value; Table.OnLayoutChanged(); }
		}

		public bool HasValueList
		{
			get { return hasValueList; }
			set { hasValueList = value; Table.OnLayoutChanged(); }
		}

		public GridEXValueListItemCollection ValueList { get; private set; }

		public string FormatString
		{
			get { return formatString; }
			set { formatString = value; Table.OnLayoutChanged(); }
		}

		public TextAlignment TextAlignment
		{
			get { return textAlignment; }
			set { textAlignment = value; Table.OnLayoutChanged(); }
		}

		public bool AllowGroup { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool ShowInFieldChooser { get; set; } = true;
		public FilterEditType FilterEditType { get; set; }
		public string CellToolTipText { get; set; } = "";
		public bool UseHeaderSelector { get; set; }

		/// <summary>True when the column shows check boxes (the row selector, a check box column or a bool field).</summary>
		internal bool ShowsCheckBox
		{
			get { return actAsSelector || columnType == ColumnType.CheckBox || editType == EditType.CheckBox || DataType == typeof(bool); }
		}

		/// <summary>The text shown for a value: the value list's text, else the value formatted.</summary>
		internal string FormatValue(object value)
		{
			if (value == null || value == DBNull.Value)
				return "";
			if (hasValueList)
			{
				GridEXValueListItem item = ValueList.Find(value);
				if (item != null)
					return item.Text;
			}
			IFormattable formattable = value as IFormattable;
			if (formattable != null && !string.IsNullOrEmpty(formatString))
				return formattable.ToString(formatString, null);
			return value.ToString();
		}
	}

	public class GridEXColumnCollection : IEnumerable<GridEXColumn>
	{
		private readonly GridEXTable table;
		private readonly List<GridEXColumn> columns = new List<GridEXColumn>();

		internal GridEXColumnCollection(GridEXTable table)
		{
			this.table = table;
		}

		public int Count
		{
			get { return columns.Count; }
		}

		public GridEXColumn this[int index]
		{
			get { return columns[index]; }
		}

		/// <summary>The column bound to the named field, or null when there is none.</summary>
		public GridEXColumn this[string key]
		{
			get
			{
				foreach (GridEXColumn column in columns)
					if (string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase))
						return column;
				return null;
			}
		}

		public bool Contains(string key)
		{
			return this[key] != null;
		}

		public int IndexOf(GridEXColumn column)
		{
			return columns.IndexOf(column);
		}

		internal void Add(GridEXColumn column)
		{
			columns.Add(column);
		}

		public IEnumerator<GridEXColumn> GetEnumerator()
		{
			return columns.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return columns.GetEnumerator();
		}
	}

	public class GridEXSortKey
	{
		public GridEXSortKey(GridEXColumn column, SortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		public GridEXColumn Column { get; private set; }
		public SortOrder SortOrder { get; private set; }
	}

	/// <summary>The sort keys or groups of a table: a change reorders the grid's rows.</summary>
	public class GridEXOrderCollection<T> : IEnumerable<T>
	{
		private readonly GridEXTable table;
		private readonly List<T> items = new List<T>();

		internal GridEXOrderCollection(GridEXTable table)
		{
			this.table = table;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public T this[int index]
		{
			get { return items[index]; }
		}

		public void Add(T item)
		{
			items.Add(item);
			table.OnOrderChanged();
		}

		public void Clear()
		{
			items.Clear();
			table.OnOrderChanged();
		}

		internal void Remove(T item)
		{
			items.Remove(item);
			table.OnOrderChanged();
		}

		public IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class GridEXSortKeyCollection : GridEXOrderCollection<GridEXSortKey>
	{
		internal GridEXSortKeyCollection(GridEXTable table)
			: base(table)
		{
		}
	}

	/// <summary>A grouping on a column: the grid keeps each value's rows together, in group order, under a group row.</summary>
	public class GridEXGroup
	{
		public GridEXGroup(GridEXColumn column, SortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		public GridEXColumn Column { get; private set; }
		public SortOrder SortOrder { get; private set; }
	}

	public class GridEXGroupCollection : GridEXOrderCollection<GridEXGroup>
	{
		internal GridEXGroupCollection(GridEXTable table)
			: base(table)
		{
		}
	}

	public class GridEXValueListItem
	{
		public GridEXValueListItem(object value, string text)
		{
			Value = value;
			Text = text;
			ImageIndex = -1;
		}

		public GridEXValueListItem(object value, string text, int imageIndex)
		{
			Value = value;
			Text = text;
			ImageIndex = imageIndex;
		}

		public object Value { get; private set; }
		public string Text { get; private set; }
		public int ImageIndex { get; private set; }
	}

	public class GridEXValueListItemCollection : IEnumerable<GridEXValueListItem>
	{
		private readonly GridEXColumn column;
		private readonly List<GridEXValueListItem> items = new List<GridEXValueListItem>();

		internal GridEXValueListItemCollection(GridEXColumn column)
		{
			this.column = column;
		}

		public int Count
		{
			get { return items.Count; }
		}

		public GridEXValueListItem this[int index]
		{
			get { return items[index]; }
		}

		public void Add(GridEXValueListItem item)
		{
			items.Add(item);
			column.Table.OnLayoutChanged();
		}

		public void Clear()
		{
			items.Clear();
			column.Table.OnLayoutChanged();
		}

		/// <summary>The item whose value equals the given value (compared as text when the types differ).</summary>
		internal GridEXValueListItem Find(object value)
		{
			foreach (GridEXValueListItem item in items)
				if (Equals(item.Value, value))
					return item;
			string text = Convert.ToString(value);
			foreach (GridEXValueListItem item in items)
				if (Convert.ToString(item.Value) == text)
					return item;
			return null;
		}

		internal GridEXValueListItem FindByText(string text)
		{
			foreach (GridEXValueListItem item in items)
				if ((item.Text ?? "") == text)
					return item;
			return null;
		}

		public IEnumerator<GridEXValueListItem> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	/// <summary>Colours for a row (GridEXRow.RowStyle).</summary>
	public class GridEXFormatStyle
	{
		public Color BackColor { get; set; } = Color.Empty;
		public Color ForeColor { get; set; } = Color.Empty;
	}

	/// <summary>The grid's built-in texts (record navigator, filter bar), by name.</summary>
	public class GridEXBuiltInTexts
	{
		private readonly Dictionary<GridEXBuiltInText, string> texts = new Dictionary<GridEXBuiltInText, string>();

		internal GridEXBuiltInTexts()
		{
		}

		public string this[GridEXBuiltInText text]
		{
			get
			{
				string value;
				return texts.TryGetValue(text, out value) ? value : "";
			}
			set { texts[text] = value; }
		}
	}
}
