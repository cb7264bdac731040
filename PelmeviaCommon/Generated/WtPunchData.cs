/*
 * Typed access to one punch_data row, with punch_key as the identity column the database fills in.
 * The FIELD_ constants and TableName name columns and the table for callers, and KeyNames repeats
 * every column name for use as key fields. Retrieve and RetrieveArray filter only on columns added
 * with AddKeyField, using their current values.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "punch_data".</summary>
	public class WtPunchData : WtTable<WtPunchData>
	{
		public const string FIELD_BADGE_NO = "badge_no";
		public const string FIELD_HAS_ERROR = "has_error";
		public const string FIELD_JOB_CODE = "job_code";
		public const string FIELD_PUNCH_KEY = "punch_key";
		public const string FIELD_PUNCH_TIMESTAMP = "punch_timestamp";
		public const string FIELD_TIME_ZONE = "time_zone";
		public const string FIELD_UTC_TIME = "utc_time";
		public const string FIELD_WASPTIME_STATUS = "wasptime_status";
		public const string TableName = "punch_data";

		/// <summary>
		/// One constant per column, so its values overlap the FIELD_ constants; a KeyNames value
		/// passed to AddKeyField filters on that column's current value, or IS NULL when it holds
		/// none.
		/// </summary>
		public static class KeyNames
		{
			public const string SCHEMA_BADGENO = "badge_no";
			public const string SCHEMA_DAY = "day";
			public const string SCHEMA_EMPKEY = "emp_key";
			public const string SCHEMA_ERRORCODE = "error_code";
			public const string SCHEMA_HASERROR = "has_error";
			public const string SCHEMA_INOUT = "in_out";
			public const string SCHEMA_JOBCODE = "job_code";
			public const string SCHEMA_JOBCOSTSTATUS = "job_costing_status";
			public const string SCHEMA_PUNCHKEY = "punch_key";
			public const string SCHEMA_PUNCHTIMESTAMP = "punch_timestamp";
			public const string SCHEMA_RECORDTIMESTAMP = "record_timestamp";
			public const string SCHEMA_SOURCE = "source";
			public const string SCHEMA_STATUS = "status";
			public const string SCHEMA_TIMEZONE = "time_zone";
			public const string SCHEMA_UTCTIME = "utc_time";
			public const string SCHEMA_WASPTIMESTATUS = "wasptime_status";
		}

		public WtPunchData()
			: base("punch_data", "punch_key")
		{
		}

		/// <summary>
		/// Skipped by Insert and Update; read a new key back from the Insert result's Identity
		/// column.
		/// </summary>
		public int PunchKey { get { return GetInt("punch_key"); } set { SetValue("punch_key", value); } }
		public string BadgeNo { get { return GetString("badge_no"); } set { SetValue("badge_no", value); } }
		public int ErrorCode { get { return GetInt("error_code"); } set { SetValue("error_code", value); } }
		/// <summary>
		/// Read through Convert.ToInt32, so a stored boolean reads as 1 or 0 and NULL as 0.
		/// </summary>
		public int HasError { get { return GetInt("has_error"); } set { SetValue("has_error", value); } }
		public int InOut { get { return GetInt("in_out"); } set { SetValue("in_out", value); } }
		public string JobCode { get { return GetString("job_code"); } set { SetValue("job_code", value); } }
		public int JobCostingStatus { get { return GetInt("job_costing_status"); } set { SetValue("job_costing_status", value); } }
		/// <summary>
		/// A punch time before 1753-01-01, such as DateTime.MinValue, is written as NULL, and a
		/// NULL reads back as 1753-01-01, not DateTime.MinValue.
		/// </summary>
		public DateTime PunchTimestamp { get { return GetDateTime("punch_timestamp"); } set { SetValue("punch_timestamp", value); } }
		public DateTime RecordTimestamp { get { return GetDateTime("record_timestamp"); } set { SetValue("record_timestamp", value); } }
		public string Source { get { return GetString("source"); } set { SetValue("source", value); } }
		public string Status { get { return GetString("status"); } set { SetValue("status", value); } }
		public string TimeZone { get { return GetString("time_zone"); } set { SetValue("time_zone", value); } }
		/// <summary>
		/// Read and written like any other date, with no time zone conversion in this class.
		/// </summary>
		public DateTime UtcTime { get { return GetDateTime("utc_time"); } set { SetValue("utc_time", value); } }
		public int WasptimeStatus { get { return GetInt("wasptime_status"); } set { SetValue("wasptime_status", value); } }
	}
}
