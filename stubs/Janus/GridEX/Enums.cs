// Stand-in for the Janus Windows Forms controls (Janus.Windows.GridEX, commercial, not available here):
// the GridEX enums, with the values the project uses (and GroupHeader, the type of the grid's group rows).
namespace Janus.Windows.GridEX
{
	public enum EditType
	{
		TextBox,
		NoEdit,
		CheckBox,
		DropDownList
	}

	public enum RowType
	{
		Record,
		GroupFooter,
		TotalRow,
		GroupHeader
	}

	public enum SortOrder
	{
		Ascending,
		Descending
	}

	public enum VisualStyle
	{
		Office2007,
		VS2005,
		Office2003,
		OfficeXP
	}

	public enum InheritableBoolean
	{
		Default,
		True,
		False
	}

	public enum FilterMode
	{
		None,
		Automatic,
		Manual
	}

	public enum ColumnType
	{
		Text,
		CheckBox
	}

	public enum HideSelection
	{
		Highlight,
		Never,
		Always,
		WhenFocusIsLost,
		WithoutFocus,
		HighlightInactive
	}

	public enum TextAlignment
	{
		Near,
		Far
	}

	public enum GridEXBuiltInText
	{
		RecordNavigatorText,
		FilterBarValuesText,
		Filter
	}

	public enum RowCheckState
	{
		Unchecked,
		Checked
	}

	public enum SelectionMode
	{
		SingleSelection,
		MultipleSelection
	}

	public enum FilterEditType
	{
		TextBox
	}
}
