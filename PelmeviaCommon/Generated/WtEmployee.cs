/*
 * Maps a row of the "employee" table onto typed properties. Each property reads a column by name
 * through the base WtTable<WtEmployee> getters and writes it through SetValue, except three flags
 * that use SetTF. The base constructor receives "emp_key" as the key column, which EmpKey reads as
 * int; EmpId is a separate decimal column. Column names also appear as string constants, both flat
 * and grouped under KeyNames and FN, for code that addresses columns by name rather than by
 * property.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "employee".</summary>
	public class WtEmployee : WtTable<WtEmployee>
	{
		/// <summary>
		/// Several constants share one value: CD_EMP_KEY, EmpKeyColumnName, FIELD_EMP_KEY and
		/// FN.emp_key all hold "emp_key", and CD_RECORD_STATUS, FIELD_RECORD_STATUS,
		/// RecordStatusColumnName and KeyNames.SCHEMA_RECORDSTATUS all hold "record_status". Each
		/// is a separate literal, so renaming a column means changing every copy as well as the
		/// property that uses it.
		/// </summary>
		public const string CD_EMP_FNAME = "emp_fname";
		public const string CD_EMP_ID = "emp_id";
		public const string CD_EMP_KEY = "emp_key";
		public const string CD_EMP_LNAME = "emp_lname";
		public const string CD_EMP_MNAME = "emp_mname";
		public const string CD_RECORD_STATUS = "record_status";
		public const string CD_STATUS = "status";
		public const string EmpKeyColumnName = "emp_key";
		public const string FIELD_BADGE_NO = "badge_no";
		public const string FIELD_EMP_KEY = "emp_key";
		public const string FIELD_RECORD_STATUS = "record_status";
		public const string FIELD_STATUS = "status";
		public const string GroupIdColumnName = "group_id";
		public const string RecordStatusColumnName = "record_status";
		/// <summary>
		/// TABLE_NAME and TableName both hold "employee", the same string the constructor passes to
		/// the base; the constructor uses its own literal rather than either constant.
		/// </summary>
		public const string TABLE_NAME = "employee";
		public const string TableName = "employee";

		/// <summary>
		/// ST_ACTIVE is a value of the string column "status" (the Status property), not of the int
		/// column "record_status"; the two status columns are distinct and have different types.
		/// </summary>
		public const string ST_ACTIVE = "A";

		/// <summary>
		/// KeyNames and FN only repeat strings already held by the flat constants above; they add
		/// no column names of their own.
		/// </summary>
		public static class KeyNames
		{
			public const string SCHEMA_BADGENO = "badge_no";
			public const string SCHEMA_RECORDSTATUS = "record_status";
		}

		public static class FN
		{
			public const string emp_key = "emp_key";
			public const string record_status = "record_status";
			public const string status = "status";
		}

		public WtEmployee()
			: base("employee", "emp_key")
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		/// <summary>
		/// EmpId is read as decimal, while the key column emp_key is an int; they are different
		/// columns.
		/// </summary>
		public decimal EmpId { get { return GetDecimal("emp_id"); } set { SetValue("emp_id", value); } }
		public string BadgeNo { get { return GetString("badge_no"); } set { SetValue("badge_no", value); } }
		public string EmpLname { get { return GetString("emp_lname"); } set { SetValue("emp_lname", value); } }
		public string EmpFname { get { return GetString("emp_fname"); } set { SetValue("emp_fname", value); } }
		public string EmpMname { get { return GetString("emp_mname"); } set { SetValue("emp_mname", value); } }
		public int DeptId { get { return GetInt("dept_id"); } set { SetValue("dept_id", value); } }
		/// <summary>
		/// GroupId is decimal, the same type as WtGroups.GrpId and WtGroupTemplate.GroupId;
		/// GroupIdColumnName names its column.
		/// </summary>
		public decimal GroupId { get { return GetDecimal("group_id"); } set { SetValue("group_id", value); } }
		public string EmpJob { get { return GetString("emp_job"); } set { SetValue("emp_job", value); } }
		public DateTime StartDate { get { return GetDateTime("start_date"); } set { SetValue("start_date", value); } }
		public DateTime TerminationDate { get { return GetDateTime("termination_date"); } set { SetValue("termination_date", value); } }
		public int ManagerKey { get { return GetInt("manager_key"); } set { SetValue("manager_key", value); } }
		public string HourlyEmp { get { return GetString("hourly_emp"); } set { SetValue("hourly_emp", value); } }
		public string FullTimeEmp { get { return GetString("full_time_emp"); } set { SetValue("full_time_emp", value); } }
		public string Status { get { return GetString("status"); } set { SetValue("status", value); } }
		public decimal Salary { get { return GetDecimal("salary"); } set { SetValue("salary", value); } }
		public string SsNumber { get { return GetString("ss_number"); } set { SetValue("ss_number", value); } }
		public string Gender { get { return GetString("gender"); } set { SetValue("gender", value); } }
		public string Race { get { return GetString("race"); } set { SetValue("race", value); } }
		public DateTime BirthDate { get { return GetDateTime("birth_date"); } set { SetValue("birth_date", value); } }
		public string Street { get { return GetString("street"); } set { SetValue("street", value); } }
		public string Street2 { get { return GetString("street_2"); } set { SetValue("street_2", value); } }
		public string City { get { return GetString("city"); } set { SetValue("city", value); } }
		public string State { get { return GetString("state"); } set { SetValue("state", value); } }
		public string ZipCode { get { return GetString("zip_code"); } set { SetValue("zip_code", value); } }
		public string Phone { get { return GetString("phone"); } set { SetValue("phone", value); } }
		public string Email { get { return GetString("email"); } set { SetValue("email", value); } }
		public string Notes { get { return GetString("notes"); } set { SetValue("notes", value); } }
		public DateTime NextReview { get { return GetDateTime("next_review"); } set { SetValue("next_review", value); } }
		public string OfficePhone { get { return GetString("office_phone"); } set { SetValue("office_phone", value); } }
		public string EmergencyContactInfo { get { return GetString("emergency_contact_info"); } set { SetValue("emergency_contact_info", value); } }
		public string EmpLogin { get { return GetString("emp_login"); } set { SetValue("emp_login", value); } }
		public string EmpPassword { get { return GetString("emp_password"); } set { SetValue("emp_password", value); } }
		public int EmpPcpunchView { get { return GetInt("emp_pcpunch_view"); } set { SetValue("emp_pcpunch_view", value); } }
		public int EmpSecuritylevel { get { return GetInt("emp_securitylevel"); } set { SetValue("emp_securitylevel", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
		public DateTime DateUpdated { get { return GetDateTime("date_updated"); } set { SetValue("date_updated", value); } }
		public string EmpJobDescription { get { return GetString("emp_job_description"); } set { SetValue("emp_job_description", value); } }
		public string EmpCountry { get { return GetString("emp_country"); } set { SetValue("emp_country", value); } }
		public string QbEntityrefListid { get { return GetString("qb_entityref_listid"); } set { SetValue("qb_entityref_listid", value); } }
		/// <summary>
		/// NeverExportPayroll pairs GetBool with SetValue, while the next three flags pair GetTF
		/// with SetTF. Each property must keep its own getter and setter matched, because the two
		/// pairs are separate accessors.
		/// </summary>
		public bool NeverExportPayroll { get { return GetBool("never_export_payroll"); } set { SetValue("never_export_payroll", value); } }
		public bool ApprovalRequired { get { return GetTF("approval_required"); } set { SetTF("approval_required", value); } }
		public bool ManagerApprovalRequired { get { return GetTF("manager_approval_required"); } set { SetTF("manager_approval_required", value); } }
		public bool ApprovalOnOvertimeOnly { get { return GetTF("approval_on_overtime_only"); } set { SetTF("approval_on_overtime_only", value); } }
		public string BaseTimeZone { get { return GetString("base_time_zone"); } set { SetValue("base_time_zone", value); } }
	}
}
