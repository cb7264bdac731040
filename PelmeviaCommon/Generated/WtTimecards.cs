/*
 * Maps a row of timecards to typed properties. Each property reads and writes one column by its
 * literal name through the base class's GetInt, GetString, GetDecimal, GetDateTime and SetValue.
 * The CD_, FIELD_ and *ColumnName constants and the FN class repeat column names for callers, and
 * several carry the same text. For example, CD_TC_DATE, FIELD_TC_DATE, TcDateColumnName and
 * FN.tc_date all equal tc_date.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "timecards".</summary>
	public class WtTimecards : WtTable<WtTimecards>
	{
		/// <summary>
		/// A CD_ constant and the FIELD_ constant for the same column hold identical text, so
		/// either works in a query. Changing one changes neither the other nor the property that
		/// reads that column.
		/// </summary>
		public const string CD_TC_DATE = "tc_date";
		public const string CD_TC_EMP = "tc_emp";
		public const string CD_TC_OTHER_CODE = "tc_other_code";
		public const string CD_TC_OTH_HRS = "tc_oth_hrs";
		public const string CD_TC_OVT2_HRS = "tc_ovt2_hrs";
		public const string CD_TC_OVT_HRS = "tc_ovt_hrs";
		public const string CD_TC_REG_HRS = "tc_reg_hrs";
		public const string FIELD_TC_DATE = "tc_date";
		public const string FIELD_TC_EMP = "tc_emp";
		public const string FIELD_TC_HOURS = "tc_hours";
		public const string FIELD_TC_OT2_OVERRIDE = "tc_ot2_override";
		public const string FIELD_TC_OTHER = "tc_other";
		public const string FIELD_TC_OTH_HRS = "tc_oth_hrs";
		public const string FIELD_TC_OT_OVERRIDE = "tc_ot_override";
		public const string FIELD_TC_OVT2_HRS = "tc_ovt2_hrs";
		public const string FIELD_TC_OVT_HRS = "tc_ovt_hrs";
		public const string FIELD_TC_REG_HRS = "tc_reg_hrs";
		/// <summary>
		/// Equals the table name the constructor passes, but the constructor uses its own literal,
		/// so both must be edited together.
		/// </summary>
		public const string TABLE_NAME = "timecards";
		public const string TcDateColumnName = "tc_date";
		public const string TcEmpColumnName = "tc_emp";

		/// <summary>
		/// A second set of column names, spelled exactly as the columns themselves.
		/// </summary>
		public static class FN
		{
			public const string tc_date = "tc_date";
			public const string tc_emp = "tc_emp";
		}

		/// <summary>
		/// The key column argument is null here, where WtTimecardEdits passes tc_edit_idx.
		/// </summary>
		public WtTimecards()
			: base("timecards", null)
		{
		}

		public int TcEmp { get { return GetInt("tc_emp"); } set { SetValue("tc_emp", value); } }
		/// <summary>
		/// tc_date is read and written as a string, not a DateTime, so callers get and pass the
		/// date as text, and any parsing or formatting is theirs.
		/// </summary>
		public string TcDate { get { return GetString("tc_date"); } set { SetValue("tc_date", value); } }
		public int TcDeptId { get { return GetInt("tc_dept_id"); } set { SetValue("tc_dept_id", value); } }
		public decimal TcGroup { get { return GetDecimal("tc_group"); } set { SetValue("tc_group", value); } }
		public int TcDay { get { return GetInt("tc_day"); } set { SetValue("tc_day", value); } }
		public int TcWorking { get { return GetInt("tc_working"); } set { SetValue("tc_working", value); } }
		public int TcSchedHrs { get { return GetInt("tc_sched_hrs"); } set { SetValue("tc_sched_hrs", value); } }
		public DateTime TcSchedIn { get { return GetDateTime("tc_sched_in"); } set { SetValue("tc_sched_in", value); } }
		public DateTime TcSchedOut { get { return GetDateTime("tc_sched_out"); } set { SetValue("tc_sched_out", value); } }
		public int TcHours { get { return GetInt("tc_hours"); } set { SetValue("tc_hours", value); } }
		public int TcRegHrs { get { return GetInt("tc_reg_hrs"); } set { SetValue("tc_reg_hrs", value); } }
		public int TcOvtHrs { get { return GetInt("tc_ovt_hrs"); } set { SetValue("tc_ovt_hrs", value); } }
		public int TcOvt2Hrs { get { return GetInt("tc_ovt2_hrs"); } set { SetValue("tc_ovt2_hrs", value); } }
		/// <summary>
		/// TcOvt3Hrs has no CD_ or FIELD_ constant, unlike the regular, overtime, second overtime
		/// and other hour columns.
		/// </summary>
		public int TcOvt3Hrs { get { return GetInt("tc_ovt3_hrs"); } set { SetValue("tc_ovt3_hrs", value); } }
		public int TcOthHrs { get { return GetInt("tc_oth_hrs"); } set { SetValue("tc_oth_hrs", value); } }
		/// <summary>
		/// tc_other is read as a DateTime. The other-hours count is TcOthHrs, and its code is
		/// TcOtherCode.
		/// </summary>
		public DateTime TcOther { get { return GetDateTime("tc_other"); } set { SetValue("tc_other", value); } }
		public int TcOtherCode { get { return GetInt("tc_other_code"); } set { SetValue("tc_other_code", value); } }
		public int TcOtOverride { get { return GetInt("tc_ot_override"); } set { SetValue("tc_ot_override", value); } }
		public int TcOt2Override { get { return GetInt("tc_ot2_override"); } set { SetValue("tc_ot2_override", value); } }
		public int TcRawAdjust { get { return GetInt("tc_raw_adjust"); } set { SetValue("tc_raw_adjust", value); } }
		public int TcErrors { get { return GetInt("tc_errors"); } set { SetValue("tc_errors", value); } }
		public int TcChanged { get { return GetInt("tc_changed"); } set { SetValue("tc_changed", value); } }
		public DateTime TcLastChanged { get { return GetDateTime("tc_last_changed"); } set { SetValue("tc_last_changed", value); } }
	}
}
