/*
 * Maps a row of totalsweek to typed properties by literal column name: each getter uses the base
 * class's typed reader, and each setter uses SetValue. Its columns are those WtTotals maps, minus
 * days_in_pay_period, total_type, pay_rate and pay_type.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "totalsweek".</summary>
	public class WtTotalsWeek : WtTable<WtTotalsWeek>
	{
		/// <summary>
		/// EmpKeyColumnName and FIELD_EMP_KEY both hold emp_key, the column EmpKey reads.
		/// FirstDayColumnName and FIELD_FIRST_DAY likewise both hold first_day.
		/// </summary>
		public const string EmpKeyColumnName = "emp_key";
		public const string FIELD_EMP_KEY = "emp_key";
		public const string FIELD_FIRST_DAY = "first_day";
		public const string FirstDayColumnName = "first_day";

		/// <summary>
		/// No key column name goes to the base; emp_key and first_day are the only columns with
		/// named constants.
		/// </summary>
		public WtTotalsWeek()
			: base("totalsweek", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public DateTime FirstDay { get { return GetDateTime("first_day"); } set { SetValue("first_day", value); } }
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
		/// Money columns are decimals read with GetDecimal, while the hour and day counts above are
		/// ints.
		/// </summary>
		public decimal PayRegular { get { return GetDecimal("pay_regular"); } set { SetValue("pay_regular", value); } }
		public decimal PayOvertime { get { return GetDecimal("pay_overtime"); } set { SetValue("pay_overtime", value); } }
		public decimal PayOvertime2 { get { return GetDecimal("pay_overtime2"); } set { SetValue("pay_overtime2", value); } }
	}
}
