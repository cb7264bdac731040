/*
 * Maps a row of the "department" table onto typed properties, with "dept_id" passed to the base as
 * the key column. CD_DEPT_ID and CD_RECORD_STATUS repeat the column strings that DeptId and
 * RecordStatus use.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "department".</summary>
	public class WtDepartment : WtTable<WtDepartment>
	{
		public const string CD_DEPT_ID = "dept_id";
		public const string CD_RECORD_STATUS = "record_status";

		public WtDepartment()
			: base("department", "dept_id")
		{
		}

		public int DeptId { get { return GetInt("dept_id"); } set { SetValue("dept_id", value); } }
		public string DeptExtCode { get { return GetString("dept_ext_code"); } set { SetValue("dept_ext_code", value); } }
		public string DeptName { get { return GetString("dept_name"); } set { SetValue("dept_name", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
