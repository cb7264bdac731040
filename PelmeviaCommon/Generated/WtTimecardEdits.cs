/*
 * Maps a row of timecard_edits to typed properties: each getter reads its column through the base
 * class's typed getter, and each setter stores the value with SetValue under the same column name.
 * The constants hold column names for callers that build queries by hand. The properties use their
 * own literals, so a constant and its property agree only because their text matches.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "timecard_edits".</summary>
	public class WtTimecardEdits : WtTable<WtTimecardEdits>
	{
		public const string FIELD_TC_EDIT_CODE = "tc_edit_code";
		public const string FIELD_TC_EDIT_DATE = "tc_edit_date";
		public const string FIELD_TC_EDIT_EMP = "tc_edit_emp";
		public const string FIELD_TC_EDIT_TIME = "tc_edit_time";
		public const string FIELD_TC_PREV_TIME = "tc_prev_time";
		/// <summary>
		/// Same text as FIELD_TC_EDIT_DATE; both name the column that TcEditDate reads.
		/// </summary>
		public const string TcEditDateColumnName = "tc_edit_date";
		public const string TcEditEmpColumnName = "tc_edit_emp";

		/// <summary>
		/// Unlike the other rows here, this one gives the base a second column name, tc_edit_idx,
		/// instead of null.
		/// </summary>
		public WtTimecardEdits()
			: base("timecard_edits", "tc_edit_idx")
		{
		}

		public int TcEditEmp { get { return GetInt("tc_edit_emp"); } set { SetValue("tc_edit_emp", value); } }
		public DateTime TcEditDate { get { return GetDateTime("tc_edit_date"); } set { SetValue("tc_edit_date", value); } }
		public string TcEditCode { get { return GetString("tc_edit_code"); } set { SetValue("tc_edit_code", value); } }
		public DateTime TcPrevTime { get { return GetDateTime("tc_prev_time"); } set { SetValue("tc_prev_time", value); } }
		public DateTime TcEditTime { get { return GetDateTime("tc_edit_time"); } set { SetValue("tc_edit_time", value); } }
		public string TcEditName { get { return GetString("tc_edit_name"); } set { SetValue("tc_edit_name", value); } }
		public DateTime TcEditChangeDate { get { return GetDateTime("tc_edit_change_date"); } set { SetValue("tc_edit_change_date", value); } }
		public DateTime TcEditChangeTime { get { return GetDateTime("tc_edit_change_time"); } set { SetValue("tc_edit_change_time", value); } }
		public int ChangedByEmpKey { get { return GetInt("changed_by_emp_key"); } set { SetValue("changed_by_emp_key", value); } }
	}
}
