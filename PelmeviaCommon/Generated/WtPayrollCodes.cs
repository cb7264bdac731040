/*
 * Typed access to one payroll_codes row, with paycd_id as the database-filled identity column; the
 * CD_ and TABLE_NAME constants spell column and table names for callers building keys or queries.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "payroll_codes".</summary>
	public class WtPayrollCodes : WtTable<WtPayrollCodes>
	{
		public const string CD_PAYCD_ID = "paycd_id";
		public const string CD_PAYCD_PAYROLL_CD = "paycd_payroll_cd";
		public const string CD_PAYCD_TYPE = "paycd_type";
		public const string CD_RECORD_STATUS = "record_status";
		public const string TABLE_NAME = "payroll_codes";

		public WtPayrollCodes()
			: base("payroll_codes", "paycd_id")
		{
		}

		/// <summary>
		/// Never written by Insert or Update; to act on one code, set it and call AddKeyField with
		/// CD_PAYCD_ID.
		/// </summary>
		public int PaycdId { get { return GetInt("paycd_id"); } set { SetValue("paycd_id", value); } }
		public string PaycdName { get { return GetString("paycd_name"); } set { SetValue("paycd_name", value); } }
		public string PaycdPayrollCd { get { return GetString("paycd_payroll_cd"); } set { SetValue("paycd_payroll_cd", value); } }
		public int PaycdType { get { return GetInt("paycd_type"); } set { SetValue("paycd_type", value); } }
		public string QbEntityrefListid { get { return GetString("qb_entityref_listid"); } set { SetValue("qb_entityref_listid", value); } }
		/// <summary>
		/// NULL reads as 0.
		/// </summary>
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
