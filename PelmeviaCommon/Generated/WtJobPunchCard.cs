/*
 * Maps a row of "job_punch_card" onto typed properties read and written by column name; the base
 * constructor receives no key column. KeyNames gathers five of the seven columns (emp_key,
 * job_number, punch_day, time_in, time_out) as constants and leaves out date_updated and
 * record_status. These are plain names and are not passed to the base class.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "job_punch_card".</summary>
	public class WtJobPunchCard : WtTable<WtJobPunchCard>
	{
		public static class KeyNames
		{
			public const string SCHEMA_EMPKEY = "emp_key";
			public const string SCHEMA_JOBNUMBER = "job_number";
			public const string SCHEMA_PUNCHDAY = "punch_day";
			public const string SCHEMA_TIMEIN = "time_in";
			public const string SCHEMA_TIMEOUT = "time_out";
		}

		public WtJobPunchCard()
			: base("job_punch_card", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		/// <summary>
		/// JobNumber is decimal, the same type as WtJobPunches.JobNumber.
		/// </summary>
		public decimal JobNumber { get { return GetDecimal("job_number"); } set { SetValue("job_number", value); } }
		public DateTime PunchDay { get { return GetDateTime("punch_day"); } set { SetValue("punch_day", value); } }
		public DateTime TimeIn { get { return GetDateTime("time_in"); } set { SetValue("time_in", value); } }
		public DateTime DateUpdated { get { return GetDateTime("date_updated"); } set { SetValue("date_updated", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
		public DateTime TimeOut { get { return GetDateTime("time_out"); } set { SetValue("time_out", value); } }
	}
}
