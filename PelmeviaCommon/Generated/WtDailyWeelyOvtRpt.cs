/*
 * Maps a row of the "daily_weekly_ovt_rpt" table onto typed properties, each read and written by
 * column name through the base WtTable getters and SetValue. No key column is passed to the base
 * constructor.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "daily_weekly_ovt_rpt".</summary>
	public class WtDailyWeelyOvtRpt : WtTable<WtDailyWeelyOvtRpt>
	{
		/// <summary>
		/// These three constants hold the same strings that DwDate, DwEmp and DwPayrollWeek use as
		/// literals, so renaming a column means updating both the constant and the property.
		/// </summary>
		public const string FIELD_DW_DATE = "dw_date";
		public const string FIELD_DW_EMP = "dw_emp";
		public const string FIELD_DW_PAYROLL_WEEK = "dw_payroll_week";

		public WtDailyWeelyOvtRpt()
			: base("daily_weekly_ovt_rpt", null)
		{
		}

		public int DwEmp { get { return GetInt("dw_emp"); } set { SetValue("dw_emp", value); } }
		public DateTime DwDate { get { return GetDateTime("dw_date"); } set { SetValue("dw_date", value); } }
		public int DwDailyOvt { get { return GetInt("dw_daily_ovt"); } set { SetValue("dw_daily_ovt", value); } }
		public int DwDailyOvt2 { get { return GetInt("dw_daily_ovt2"); } set { SetValue("dw_daily_ovt2", value); } }
		/// <summary>
		/// DwOvtUsed is the only text column here; the others are int or DateTime.
		/// </summary>
		public string DwOvtUsed { get { return GetString("dw_ovt_used"); } set { SetValue("dw_ovt_used", value); } }
		public int DwPayrollWeek { get { return GetInt("dw_payroll_week"); } set { SetValue("dw_payroll_week", value); } }
		public int DwRegHrs { get { return GetInt("dw_reg_hrs"); } set { SetValue("dw_reg_hrs", value); } }
		public int DwWeeklyOvt { get { return GetInt("dw_weekly_ovt"); } set { SetValue("dw_weekly_ovt", value); } }
		public int DwWeeklyOvt2 { get { return GetInt("dw_weekly_ovt2"); } set { SetValue("dw_weekly_ovt2", value); } }
	}
}
