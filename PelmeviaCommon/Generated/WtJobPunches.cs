/*
 * Maps a row of "job_punches" onto typed properties read and written by column name; no key column
 * is given to the base, and the class declares no column-name constants.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "job_punches".</summary>
	public class WtJobPunches : WtTable<WtJobPunches>
	{
		public WtJobPunches()
			: base("job_punches", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public decimal JobNumber { get { return GetDecimal("job_number"); } set { SetValue("job_number", value); } }
		public DateTime PunchDate { get { return GetDateTime("punch_date"); } set { SetValue("punch_date", value); } }
		public DateTime JobStart { get { return GetDateTime("job_start"); } set { SetValue("job_start", value); } }
		/// <summary>
		/// PunchType and Status are ints; this Status differs in type from WtEmployee.Status, which
		/// is text.
		/// </summary>
		public int PunchType { get { return GetInt("punch_type"); } set { SetValue("punch_type", value); } }
		public DateTime DateUpdated { get { return GetDateTime("date_updated"); } set { SetValue("date_updated", value); } }
		public int Status { get { return GetInt("status"); } set { SetValue("status", value); } }
		public int SubprojectId { get { return GetInt("subproject_id"); } set { SetValue("subproject_id", value); } }
		/// <summary>
		/// TotalHours is a decimal stored as given; nothing here computes it from JobStart or any
		/// other column.
		/// </summary>
		public decimal TotalHours { get { return GetDecimal("total_hours"); } set { SetValue("total_hours", value); } }
	}
}
