/*
 * Maps one row of attendance_punches to typed properties read and written by column name, with
 * tc_PunchId given to the WtTable base as the column behind TcPunchid.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "attendance_punches".</summary>
	public class WtAttendancePunches : WtTable<WtAttendancePunches>
	{
		public const string FIELD_TC_DATE = "tc_date";
		public const string FIELD_TC_EMP = "tc_emp";
		/// <summary>
		/// The column name keeps its mixed case, tc_PunchId, while the property is spelled
		/// TcPunchid.
		/// </summary>
		public const string FIELD_TC_PUNCH_ID = "tc_PunchId";
		public const string FIELD_TC_TIME = "tc_time";
		public const string FIELD_TC_TYPE = "tc_type";
		public const string TcDateColumnName = "tc_date";
		public const string TcEmpColumnName = "tc_emp";

		public WtAttendancePunches()
			: base("attendance_punches", "tc_PunchId")
		{
		}

		public int TcPunchid { get { return GetInt("tc_PunchId"); } set { SetValue("tc_PunchId", value); } }
		public int TcEmp { get { return GetInt("tc_emp"); } set { SetValue("tc_emp", value); } }
		/// <summary>
		/// Selected through WtSqlResults, an eight-character yyyyMMdd text value in this column
		/// still reads as a DateTime.
		/// </summary>
		public DateTime TcDate { get { return GetDateTime("tc_date"); } set { SetValue("tc_date", value); } }
		public DateTime TcTime { get { return GetDateTime("tc_time"); } set { SetValue("tc_time", value); } }
		public int TcType { get { return GetInt("tc_type"); } set { SetValue("tc_type", value); } }
	}
}
