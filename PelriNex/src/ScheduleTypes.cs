using System;

namespace PelriNex
{
	/// <summary>
	/// schedules.type: the job a schedule runs (ProcessSchedules, EnqueueTheSchedules).
	/// </summary>
	public enum WTSCHEDULETYPES
	{
		CLOCKDOWNLOAD = 1,
		CLOCKSYNC = 2,
		BACKUP = 3,
		REPORT = 4,
		EMAIL = 5,
		SCHEDULEDREPORT = 6
	}

	/// <summary>
	/// schedules.frequency. Once, Daily and Monthly are the values the desktop program writes
	/// (FormAlertSetup.ScheduleTimes 0, 1, 2); WEEKLY and PAYPERIOD follow them.
	/// </summary>
	public enum WTSCHEDULEFREQUENCIES
	{
		ONCE = 0,
		DAILY = 1,
		MONTHLY = 2,
		WEEKLY = 3,
		PAYPERIOD = 4
	}

	/// <summary>
	/// schedules.active: a schedule is queued only while it is ACTIVE (EnqueueTheSchedules reads active = 1).
	/// </summary>
	public enum WTSCHEDULESTATUS
	{
		INACTIVE = 0,
		ACTIVE = 1
	}

	/// <summary>
	/// schedules.active while the service works on a schedule: InProcess marks a job being run,
	/// Active puts it back (Run resets every InProcess row at start).
	/// </summary>
	public enum ScheduleState
	{
		Active = 1,
		InProcess = 2
	}

	/// <summary>
	/// Schedule types as the alert code names them. An Alert row carries the failed schedule's id in
	/// clock_id, which is what a REPORT schedule reads, so Alert is the REPORT type.
	/// </summary>
	public enum ScheduleType
	{
		Alert = 4,
		Notification = 5,
		LightsOutPolicyReport = 7
	}

	/// <summary>
	/// Frequencies as the alert code names them; a non recurring alert runs once.
	/// </summary>
	public enum ScheduleFreq
	{
		NonRecurring = 0
	}

	/// <summary>
	/// Result codes of DoScheduledReport: 0 ok, 1 error, 2 the trigger returned false (no report).
	/// </summary>
	public enum ScheduleResult
	{
		ScheduledReportEmpty = 2
	}

	/// <summary>
	/// The special job logs kept beside the main log (GetSpecialFileName): backup.log,
	/// clockdownload.log, clocksync.log; any other value writes extrainfo.log.
	/// </summary>
	public enum SpecialServiceFileName
	{
		Backup,
		ClockDownload,
		ClockSync,
		ExtraInfo
	}

	/// <summary>
	/// clock.clock_type of the "&lt;All Clocks&gt;" row (GetClock_0): a schedule for it runs on every active clock.
	/// </summary>
	public enum WTCLOCKTYPE
	{
		INSCAN = 0
	}

	/// <summary>
	/// clock.clock_active_ind.
	/// </summary>
	public enum WTCLOCKSTATUS
	{
		INACTIVE = 0,
		ACTIVE = 1
	}

	/// <summary>
	/// Where and when a user logged in (values of m_htLoggedInUsers, keyed by employee key).
	/// A struct: UserTouch fills a local one field by field.
	/// </summary>
	public struct LogInFrom
	{
		public DateTime LogInTime;
		public string MachineName;
	}
}
