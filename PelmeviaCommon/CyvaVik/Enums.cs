using System;

namespace CyvaVik
{
	/// <summary>
	/// Values the Time Server writes to and compares with timecard and schedule columns.
	/// </summary>
	public class Enums
	{
		/// <summary>Day numbers of the group schedule, Sunday = 1 (PelriNex.GetDayNumber).</summary>
		public enum eDayNumber
		{
			SUNDAY = 1,
			MONDAY = 2,
			TUESDAY = 3,
			WEDNESDAY = 4,
			THURSDAY = 5,
			FRIDAY = 6,
			SATURDAY = 7
		}

		/// <summary>Shift start (in) = 0, shift end (out) = 1.</summary>
		public enum eIN_OUT
		{
			IN = 0,
			OUT = 1
		}

		/// <summary>timecards.tc_errors.</summary>
		public enum eTcErrors
		{
			NO_ERROR = 0
		}

		/// <summary>timecards.tc_changed.</summary>
		public enum TcChanged
		{
			NORMAL = 0
		}

		/// <summary>A day holds at most this many minutes.</summary>
		public enum tcMaxLimits
		{
			MAX_MINUTES = 1440
		}

		/// <summary>A day total at or over the limit is stored as this many minutes.</summary>
		public enum tcErrorLimits
		{
			ERR_MINUTES = 1439
		}

		/// <summary>record_status of a normal (active) row.</summary>
		public enum eRecordStatus
		{
			NORMAL_TYPE = 1
		}
	}

	/// <summary>employee.emp_securitylevel.</summary>
	public enum SecurityLevel
	{
		Admin = 1,
		Manager = 2
	}

	/// <summary>The security level the Time Server answers for an unknown employee.</summary>
	public enum eSecurityLevel
	{
		eGuest = 0
	}

	/// <summary>Values of globals columns.</summary>
	public class EnumGlobals
	{
		/// <summary>globals.sys_logon_req.</summary>
		public enum SysLogonReq
		{
			LoginNotRequired = 0,
			LoginRequired = 1
		}
	}

	/// <summary>Values of employee columns.</summary>
	public class EnumEmployee
	{
		/// <summary>employee.emp_securitylevel.</summary>
		public enum EmpSecuritylevel
		{
			Admin = 1
		}
	}

	/// <summary>DailyAbsence.nType, from absent_codes.abs_paid and abs_overtime.</summary>
	public enum Absence_Type
	{
		AType_Unpaid = 0,
		AType_Paid = 1,
		AType_PaidOvertime = 2
	}

	/// <summary>record_status of absences and similar rows (2 = taken out of use).</summary>
	public enum EnumObjectStatus
	{
		Active = 1,
		Closed = 2
	}

	/// <summary>Yes/no flag columns (timecards.tc_changed).</summary>
	public enum EnumYesNo
	{
		No = 0
	}

	/// <summary>
	/// timecards.tc_other_code values that are no absent code: a day holding absences of more
	/// than one code (PelriNex.GetAbsenceType answers -4 for it).
	/// </summary>
	public enum EnumBadgeAbsenceCodes
	{
		Other = -4
	}

	/// <summary>
	/// punch_data.wasptime_status of a deleted punch (after Unprocessed 0, Ready 1, Processed 2).
	/// </summary>
	public enum PunchStatus
	{
		Deleted = 3
	}

	/// <summary>punch_data.wasptime_status, as UnprocessedPunches writes it.</summary>
	public enum WaspTimePunchStatus
	{
		Deleted = 3
	}
}
