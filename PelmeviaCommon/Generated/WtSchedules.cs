/*
 * Typed access to one schedules row, with schedule_id as the identity column. The integer
 * constants are values of the type column, and FN names two columns for use with AddKeyField so
 * Retrieve, Update and Delete match on them.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "schedules".</summary>
	public class WtSchedules : WtTable<WtSchedules>
	{
		// schedule types (schedules.type)
		public const int CLOCK_DOWNLOAD_SCHEDULE = 1;
		public const int CLOCK_SYNC_SCHEDULE = 2;
		public const int BACKUP_SCHEDULE = 3;
		public const int EMAIL_SCHEDULE = 5;

		/// <summary>
		/// Lower-case names matching the column strings exactly, for passing to AddKeyField or
		/// SetFieldValue.
		/// </summary>
		public static class FN
		{
			public const string clock_id = "clock_id";
			public const string type = "type";
		}

		public WtSchedules()
			: base("schedules", "schedule_id")
		{
		}

		public int ScheduleId { get { return GetInt("schedule_id"); } set { SetValue("schedule_id", value); } }
		public int Active { get { return GetInt("active"); } set { SetValue("active", value); } }
		public int ClockId { get { return GetInt("clock_id"); } set { SetValue("clock_id", value); } }
		public string Description { get { return GetString("description"); } set { SetValue("description", value); } }
		public int Error { get { return GetInt("error"); } set { SetValue("error", value); } }
		public string FileName { get { return GetString("file_name"); } set { SetValue("file_name", value); } }
		public int Frequency { get { return GetInt("frequency"); } set { SetValue("frequency", value); } }
		/// <summary>
		/// A run that never happened is stored as NULL and reads as 1753-01-01; setting
		/// DateTime.MinValue here also writes NULL.
		/// </summary>
		public DateTime LastRun { get { return GetDateTime("last_run"); } set { SetValue("last_run", value); } }
		public DateTime ScheduleTime { get { return GetDateTime("schedule_time"); } set { SetValue("schedule_time", value); } }
		public DateTime ServiceRun { get { return GetDateTime("service_run"); } set { SetValue("service_run", value); } }
		public int Trys { get { return GetInt("trys"); } set { SetValue("trys", value); } }
		/// <summary>
		/// Compare against the constants above, e.g. Type == BACKUP_SCHEDULE when it holds 3.
		/// </summary>
		public int Type { get { return GetInt("type"); } set { SetValue("type", value); } }
	}
}
