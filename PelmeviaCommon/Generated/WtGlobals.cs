/*
 * Maps a row of the "globals" table, a set of sys_ columns plus databasebackup, onto typed
 * properties. Each property is read by column name through the base getters and written through
 * SetValue. The base receives no key column, though SysId reads an int "sys_id". Column types
 * vary: sys_logon_req is int, while sys_restrict_employee_manager and sys_view_demographics are
 * read with GetBool.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "globals".</summary>
	public class WtGlobals : WtTable<WtGlobals>
	{
		public WtGlobals()
			: base("globals", null)
		{
		}

		public int SysId { get { return GetInt("sys_id"); } set { SetValue("sys_id", value); } }
		public string Databasebackup { get { return GetString("databasebackup"); } set { SetValue("databasebackup", value); } }
		public int Sys1stDay { get { return GetInt("sys_1st_day"); } set { SetValue("sys_1st_day", value); } }
		public string SysAddress { get { return GetString("sys_address"); } set { SetValue("sys_address", value); } }
		public string SysAddress2 { get { return GetString("sys_address2"); } set { SetValue("sys_address2", value); } }
		public string SysCity { get { return GetString("sys_city"); } set { SetValue("sys_city", value); } }
		public string SysCompanyName { get { return GetString("sys_company_name"); } set { SetValue("sys_company_name", value); } }
		/// <summary>
		/// SysDbVersion is read as text, so comparing two versions through it is a string
		/// comparison unless the caller parses the value.
		/// </summary>
		public string SysDbVersion { get { return GetString("sys_db_version"); } set { SetValue("sys_db_version", value); } }
		public string SysExportDir { get { return GetString("sys_export_dir"); } set { SetValue("sys_export_dir", value); } }
		public int SysLogonReq { get { return GetInt("sys_logon_req"); } set { SetValue("sys_logon_req", value); } }
		public int SysPayperiod { get { return GetInt("sys_payperiod"); } set { SetValue("sys_payperiod", value); } }
		public string SysPayroll { get { return GetString("sys_payroll"); } set { SetValue("sys_payroll", value); } }
		public string SysPayrollId { get { return GetString("sys_payroll_id"); } set { SetValue("sys_payroll_id", value); } }
		public string SysPhoneNbr { get { return GetString("sys_phone_nbr"); } set { SetValue("sys_phone_nbr", value); } }
		/// <summary>
		/// SysPpDayOne and SysPpDayTwo are ints, while SysPpFirstDay reads a different column as a
		/// DateTime; the three are separate columns.
		/// </summary>
		public int SysPpDayOne { get { return GetInt("sys_pp_day_one"); } set { SetValue("sys_pp_day_one", value); } }
		public int SysPpDayTwo { get { return GetInt("sys_pp_day_two"); } set { SetValue("sys_pp_day_two", value); } }
		public DateTime SysPpFirstDay { get { return GetDateTime("sys_pp_first_day"); } set { SetValue("sys_pp_first_day", value); } }
		/// <summary>
		/// SysPunchInterval and SysPayperiod are plain ints, and the setters pass any value
		/// straight to SetValue with no range check here.
		/// </summary>
		public int SysPunchInterval { get { return GetInt("sys_punch_interval"); } set { SetValue("sys_punch_interval", value); } }
		public bool SysRestrictEmployeeManager { get { return GetBool("sys_restrict_employee_manager"); } set { SetValue("sys_restrict_employee_manager", value); } }
		/// <summary>
		/// SysServerTimeZone is stored as text, like WtEmployee.BaseTimeZone and
		/// WtClock.ClockTimeZone.
		/// </summary>
		public string SysServerTimeZone { get { return GetString("sys_server_time_zone"); } set { SetValue("sys_server_time_zone", value); } }
		public string SysState { get { return GetString("sys_state"); } set { SetValue("sys_state", value); } }
		public bool SysViewDemographics { get { return GetBool("sys_view_demographics"); } set { SetValue("sys_view_demographics", value); } }
		public string SysZipCode { get { return GetString("sys_zip_code"); } set { SetValue("sys_zip_code", value); } }
	}
}
