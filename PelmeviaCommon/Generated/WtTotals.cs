/*
 * Maps a row of totals to typed properties, one per column. Each reads through the base class's
 * typed getter and writes through SetValue under the same literal name. Hour and day counts are
 * ints, and the money columns PayRate, PayRegular, PayOvertime and PayOvertime2 are decimals. It
 * carries DaysInPayPeriod, TotalType, PayRate and PayType, which the weekly row WtTotalsWeek
 * lacks; otherwise the two share column names.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "totals".</summary>
	public class WtTotals : WtTable<WtTotals>
	{
		/// <summary>
		/// The CD_ constants name columns for callers that build column lists by hand.
		/// CD_TOTALS_EMP_KEY, FIELD_EMP_KEY and EmpKeyColumnName all hold emp_key.
		/// </summary>
		public const string CD_RECORD_STATUS = "record_status";
		public const string CD_TOTALS_ABSENCE_PAID = "absence_paid";
		public const string CD_TOTALS_ABSENCE_PAID_INCLUDED = "absence_paid_included";
		public const string CD_TOTALS_CA_PLUS = "ca_plus";
		public const string CD_TOTALS_EMP_KEY = "emp_key";
		public const string CD_TOTALS_FIRST_DAY = "first_day";
		public const string CD_TOTALS_OT = "ot";
		public const string CD_TOTALS_OT2 = "ot2";
		public const string CD_TOTALS_REGULAR = "regular";
		public const string EmpKeyColumnName = "emp_key";
		public const string FIELD_EMP_KEY = "emp_key";
		public const string FIELD_FIRST_DAY = "first_day";
		public const string FirstDayColumnName = "first_day";
		/// <summary>
		/// Matches the literal the constructor passes, but the two are separate, so renaming the
		/// table means editing both.
		/// </summary>
		public const string TABLE_NAME = "totals";

		/// <summary>
		/// No key column name is given to the base, as with WtTotalsWeek.
		/// </summary>
		public WtTotals()
			: base("totals", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		/// <summary>
		/// FirstDay is read as a DateTime here, while timecards keeps its date column tc_date as a
		/// string.
		/// </summary>
		public DateTime FirstDay { get { return GetDateTime("first_day"); } set { SetValue("first_day", value); } }
		public int DaysInPayPeriod { get { return GetInt("days_in_pay_period"); } set { SetValue("days_in_pay_period", value); } }
		public int TotalType { get { return GetInt("total_type"); } set { SetValue("total_type", value); } }
		public int Raw { get { return GetInt("raw"); } set { SetValue("raw", value); } }
		public int Regular { get { return GetInt("regular"); } set { SetValue("regular", value); } }
		public int Ot { get { return GetInt("ot"); } set { SetValue("ot", value); } }
		public int Ot2 { get { return GetInt("ot2"); } set { SetValue("ot2", value); } }
		public int AbsencePaid { get { return GetInt("absence_paid"); } set { SetValue("absence_paid", value); } }
		public int AbsenceUnpaid { get { return GetInt("absence_unpaid"); } set { SetValue("absence_unpaid", value); } }
		public int AbsencePaidIncluded { get { return GetInt("absence_paid_included"); } set { SetValue("absence_paid_included", value); } }
		public int CaPlus { get { return GetInt("ca_plus"); } set { SetValue("ca_plus", value); } }
		public int AutoDeduct { get { return GetInt("auto_deduct"); } set { SetValue("auto_deduct", value); } }
		public int DaysWorked { get { return GetInt("days_worked"); } set { SetValue("days_worked", value); } }
		public int DaysTime { get { return GetInt("days_time"); } set { SetValue("days_time", value); } }
		public int OtCalcMethod { get { return GetInt("ot_calc_method"); } set { SetValue("ot_calc_method", value); } }
		public DateTime LastUpdated { get { return GetDateTime("last_updated"); } set { SetValue("last_updated", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
		/// <summary>
		/// PayRate and PayType have no counterpart in WtTotalsWeek, so a weekly row cannot carry
		/// them.
		/// </summary>
		public decimal PayRate { get { return GetDecimal("pay_rate"); } set { SetValue("pay_rate", value); } }
		public int PayType { get { return GetInt("pay_type"); } set { SetValue("pay_type", value); } }
		public decimal PayRegular { get { return GetDecimal("pay_regular"); } set { SetValue("pay_regular", value); } }
		public decimal PayOvertime { get { return GetDecimal("pay_overtime"); } set { SetValue("pay_overtime", value); } }
		public decimal PayOvertime2 { get { return GetDecimal("pay_overtime2"); } set { SetValue("pay_overtime2", value); } }
	}
}
