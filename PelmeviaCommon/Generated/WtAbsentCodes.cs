/*
 * Maps one row of absent_codes to typed properties read and written by column name through the
 * WtTable base. The base is given abs_code, the column behind AbsCode, and a few constants name
 * columns as strings.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "absent_codes".</summary>
	public class WtAbsentCodes : WtTable<WtAbsentCodes>
	{
		/// <summary>
		/// Only abs_code has both a CD_ and a FIELD_ constant; abs_overtime and abs_paid have only
		/// FIELD_ ones.
		/// </summary>
		public const string CD_ABS_CODE = "abs_code";
		public const string FIELD_ABS_CODE = "abs_code";
		public const string FIELD_ABS_OVERTIME = "abs_overtime";
		public const string FIELD_ABS_PAID = "abs_paid";
		public const string TABLE_NAME = "absent_codes";

		public WtAbsentCodes()
			: base("absent_codes", "abs_code")
		{
		}

		public int AbsCode { get { return GetInt("abs_code"); } set { SetValue("abs_code", value); } }
		public int AbsOvertime { get { return GetInt("abs_overtime"); } set { SetValue("abs_overtime", value); } }
		public int AbsPaid { get { return GetInt("abs_paid"); } set { SetValue("abs_paid", value); } }
		/// <summary>
		/// The columns from here on have no name constant.
		/// </summary>
		public int AbsPayCode { get { return GetInt("abs_pay_code"); } set { SetValue("abs_pay_code", value); } }
		public string AbsReason { get { return GetString("abs_reason"); } set { SetValue("abs_reason", value); } }
		public int DefaultTime { get { return GetInt("default_time"); } set { SetValue("default_time", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
		public int Sort { get { return GetInt("sort"); } set { SetValue("sort", value); } }
	}
}
