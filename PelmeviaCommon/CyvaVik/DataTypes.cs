/*
 * Defines the plain data classes that the Time Server and its clients exchange over remoting. They
 * hold public fields only and no behaviour, and each is marked [Serializable] so that remoting can
 * copy it across by value. StartupPacket carries connection, licence and logging settings. The
 * others carry employees, punches, job hours, projects, logins, notes, absences, approvals and
 * clock polling settings.
 */
using System;
using System.Collections;

namespace CyvaVik
{
	// Data passed between the Time Server and its clients over remoting (returned by or passed to
	// public PelriNex methods), so every type here is [Serializable].

	/// <summary>
	/// What the desktop program needs from the Time Server at start: database connection,
	/// licence and logging settings (PelriNex.GetStartupPacket).
	/// </summary>
	[Serializable]
	public class StartupPacket
	{
		public string sDatabaseName = "";
		public string sDatabaseServer = "";
		public string sDatabaseUser = "";
		public string sDatbasePassword = "";
		public string sIntegrated = "";
		public string sServerVersion = "";
		public int nTimeout;
		public int nKeyLevel;
		public int nLogLevel;
		public int nLogSize;
		/// <summary>
		/// These seat limits are checked by the file import. It adds each imported employee to the
		/// manager count if its security level is below 3, otherwise to the user count, and aborts
		/// the whole import once either count exceeds its limit. For example, with nAllowedManagers
		/// 2 and 2 managers already, one level-2 row makes 3 and everything rolls back.
		/// </summary>
		public int nAllowedUsers;
		public int nAllowedManagers;
		public int nPassID;
		public int nCabinetCount;
		public bool bAnsiWarning;
		public bool bUseDemographics;
		public bool bIsESI;
		/// <summary>
		/// Remoting serializes the list's elements too, so each key put here must itself be
		/// serializable.
		/// </summary>
		public ArrayList oLicenceKeys = new ArrayList();
	}

	[Serializable]
	public class EmployeeInfo
	{
		public string sBadgeNumber;
		public string sLastName;
		public string sFirstName;
		public string sMiddleName;
		public string sEmployeeNumber;
		public int nSecurityLevel;
		public int nPCPunchView;
	}

	/// <summary>
	/// An employee row as the web/kiosk clients receive it (the WtEmployee columns).
	/// </summary>
	[Serializable]
	public class EmployeeData
	{
		public int EmpKey;
		public decimal EmpId;
		public string BadgeNo;
		public string EmpLname;
		public string EmpFname;
		public string EmpMname;
		/// <summary>
		/// DeptId is an int and GroupId a decimal, matching WtEmployee as the import fills them
		/// (GetValueAsInt for dept_id, GetValueAsDecimal for grp_id).
		/// </summary>
		public int DeptId;
		public decimal GroupId;
		public string EmpJob;
		public DateTime StartDate;
		public DateTime TerminationDate;
		public int ManagerKey;
		/// <summary>
		/// The file import gives a new employee HourlyEmp "0" (hourly), FullTimeEmp "F" and Status
		/// "A" unless the file maps these columns.
		/// </summary>
		public string HourlyEmp;
		public string FullTimeEmp;
		public string Status;
		public decimal Salary;
		public string SsNumber;
		public string Gender;
		public string Race;
		public DateTime BirthDate;
		public string Street;
		public string Street2;
		public string City;
		public string State;
		public string ZipCode;
		public string Phone;
		public string Email;
		public string Notes;
		public DateTime NextReview;
		public string OfficePhone;
		public string EmergencyContactInfo;
		public string EmpLogin;
		public string EmpPassword;
		public int EmpPcpunchView;
		/// <summary>
		/// Compared with SecurityLevel (1 Admin, 2 Manager); the file import defaults to 3, which
		/// counts against the user seats.
		/// </summary>
		public int EmpSecuritylevel;
		public int RecordStatus;
		public DateTime DateUpdated;
		public string EmpJobDescription;
		public string EmpCountry;
		public string QbEntityrefListid;
		public bool NeverExportPayroll;
		public bool ApprovalRequired;
		public bool ManagerApprovalRequired;
		public bool ApprovalOnOvertimeOnly;
	}

	[Serializable]
	public class PunchHistory
	{
		public DateTime dPunchData;
		public string sJobNumber;
	}

	[Serializable]
	public class JobHours
	{
		public double dJobHours;
		public DateTime dtPunchDate;
		public string sJobNumber;
	}

	[Serializable]
	public class SubProjectInfo
	{
		public string sProjectName;
		public string sSubprojectName;
		public int nProject_ID;
		public int nSubProject_ID;
		public decimal nJobNumber;
	}

	[Serializable]
	public class LoginInfo
	{
		public string sMachineName;
		public string sUserName;
		public string sPassword;
		public bool bSavePassword;
	}

	[Serializable]
	public class Top10List
	{
		public int nEmp_key;
		public int nProject_ID;
		public int nSubProject_ID;
	}

	[Serializable]
	public class WebNotesEntry
	{
		public int Id;
		public int NoteAddedBy;
		public int NoteSecurityLevel;
		public int RecordStatus;
		public DateTime NoteExpirationDate;
		public DateTime DateUpdated;
		public string NoteText1;
		public string NoteText2;
	}

	[Serializable]
	public class DailyAbsence
	{
		public double dAbsenceHours;
		public DateTime dtAbsenceDate;
		public string sAbsenceName;
		/// <summary>
		/// Holds an Absence_Type value: 0 unpaid, 1 paid, 2 paid overtime.
		/// </summary>
		public int nType;
	}

	[Serializable]
	public class BioUserList
	{
		public int nUserID;
		public int nFingerIndex;
	}

	[Serializable]
	public class ApprovalEntry
	{
		public int nApprovalId;
		public int nEmpKey;
		public int nApprovedManagerId;
		public int nMinutesApproved;
		public DateTime dtDateApprovalRequested;
		public DateTime dtDateApprovedByEmployee;
		public DateTime dtDateApprovedByManager;
		public DateTime dtRejectedDate;
		public DateTime dtApprovalStart;
		public DateTime dtApprovalEnd;
		public string sRejectedReason;
	}

	[Serializable]
	public class AbsentCodes
	{
		public int nId;
		public int nSort;
		public int nTime;
		public string sReason;
		public bool bPaid;
		public bool bOvertime;
	}

	/// <summary>
	/// The Time Server's clock polling settings (registry values).
	/// </summary>
	[Serializable]
	public class ServerProperties
	{
		/// <summary>
		/// Returned by GetServerProperties; EnableClockPolling is the interface's call that
		/// switches polling.
		/// </summary>
		public bool bPollingClocks;
		public int nPunchReadIntervalMinutes;
	}
}
