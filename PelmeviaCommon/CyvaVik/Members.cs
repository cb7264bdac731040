using System;
using System.Globalization;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.Generated;

namespace CyvaVik
{
	/// <summary>
	/// Application state shared by the desktop program and the Time Server (one static state in
	/// PelmeviaCommon.dll) and the date, pay-period and time helpers both sides use.
	/// </summary>
	public static class Members
	{
		#region Nested types

		/// <summary>
		/// One punch cell of the timecard grid; kept in the cell's Tag.
		/// </summary>
		public struct PunchData
		{
			public int Row;
			public int Col;
			public int nWeek;
			public int nPunchID;
			public int nPunchType;
			public bool bDirty;
			public bool bInError;
			public DateTime dtDate;
			public DateTime dtPunchDate;
		}

		/// <summary>
		/// employee.emp_securitylevel values.
		/// </summary>
		public enum SecurityLevel
		{
			WT_SECURITY_ADMIN = 1,
			WT_SECURITY_MANAGER = 2,
			WT_SECURITY_OPERATOR = 3
		}

		/// <summary>
		/// record_status values of the employee, groups and department rows.
		/// </summary>
		public enum RECORD_STATUS
		{
			ACTIVE = 1
		}

		#endregion

		#region Constants

		/// <summary>Employee list filter: active (normal) employees.</summary>
		public const int ACTIVE = 1;
		/// <summary>Employee list filter: archived employees (record_status 2).</summary>
		public const int ARCHIVED = 2;
		/// <summary>emp_securitylevel of an administrator.</summary>
		public const int ADMIN = 1;

		/// <summary>
		/// The lowest date SQL Server's datetime holds; the code stores it as "no date" and puts
		/// times of day on it.
		/// </summary>
		public static readonly DateTime MinSqlDateTime = new DateTime(1753, 1, 1, 0, 0, 0);

		// globals.sys_payperiod (the order of SystemSetup's pay period list)
		private const int PAYPERIOD_WEEKLY = 0;
		private const int PAYPERIOD_BIWEEKLY = 1;
		private const int PAYPERIOD_MONTHLY = 2;
		private const int PAYPERIOD_SEMIMONTHLY = 3;

		// globals.sys_pp_day_one / sys_pp_day_two: 1..28, 29 = "<Last>" (last day of the month)
		private const int PP_DAY_LAST = 29;

		#endregion

		#region State

		public static string m_sServer = "";
		public static int m_nPort = 0;
		public static CyvaVikRemoteInterface m_RemoteObject = null;
		public static CyvaVikDataInterface m_RemoteDatabaseObject = null;
		public static StartupPacket m_StartupPacket = null;

		// EmpKey 0 until someone logs in (ListEmployees, WtEmployeeReportList test EmpKey != 0)
		public static WtEmployee m_LoggedInEmployee = new WtEmployee();
		public static string m_LoggedInEmployeeName = "";
		public static int LoggedInEmployee = 0;

		public static string m_sAppVersion = "";
		public static string m_sBuild = "";
		public static string m_sServerVersion = "";

		public static DateTime m_ServerTime = DateTime.MinValue;
		public static DateTime m_HeartbeatTime = DateTime.MinValue;
		public static DateTime m_LastLocalTime = DateTime.MinValue;

		public static System.Drawing.Printing.PrinterSettings m_PrinterSettings = null;
		public static System.Drawing.Printing.PageSettings m_PageSettings = null;

		public static bool m_bTotalsDecimal = false;
		public static int KeyLevel = 0;
		public static bool IsESI = false;
		public static bool UseDemographics = false;
		public static bool Military = false;
		public static bool DoNotMsgIfAlreadyCurrentVersion = false;

		private static WtGlobals s_Globals = null;

		/// <summary>
		/// The globals row (sys_id 1). Loaded by PopulateGlobals; read before any load (the
		/// service never loads it at start) it is loaded then.
		/// </summary>
		public static WtGlobals m_Globals
		{
			get
			{
				if (s_Globals == null)
				{
					PopulateGlobals();
				}
				return s_Globals;
			}
			set
			{
				s_Globals = value;
			}
		}

		#endregion

		#region Globals and server

		/// <summary>
		/// (Re)reads the globals row into m_Globals. The key field stays set so callers can
		/// Update() the object afterwards.
		/// </summary>
		public static void PopulateGlobals()
		{
			WtGlobals globals = new WtGlobals();
			globals.AddKeyField("sys_id");
			globals.SysId = 1;
			globals.Retrieve();
			s_Globals = globals;
		}

		/// <summary>
		/// The Time Server's clock: asked over remoting when connected, else this machine's.
		/// </summary>
		public static DateTime GetServerTime()
		{
			if (m_RemoteObject != null)
			{
				return m_RemoteObject.GetServerTime();
			}
			return DateTime.Now;
		}

		#endregion

		#region Dates and tc dates

		/// <summary>
		/// The date of the first and the time of day of the second.
		/// </summary>
		public static DateTime DateTimeCombine(DateTime dtDate, DateTime dtTime)
		{
			return dtDate.Date + dtTime.TimeOfDay;
		}

		/// <summary>
		/// The time of day of dtTime on one fixed date, so that times compare by time of day only.
		/// </summary>
		public static DateTime EqualizeDate(DateTime dtTime)
		{
			return MinSqlDateTime.Date + dtTime.TimeOfDay;
		}

		/// <summary>
		/// The timecards.tc_date key: "yyyyMMdd".
		/// </summary>
		public static string DateTimeToTcDate(DateTime dtDate)
		{
			return dtDate.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The date of a "yyyyMMdd" tc_date key.
		/// </summary>
		public static DateTime TcDateToDateTime(string sTcDate)
		{
			return DateTime.ParseExact(sTcDate.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Minutes since midnight (seconds dropped).
		/// </summary>
		public static int ConvertDateTimeToMinutes(DateTime dtTime)
		{
			return dtTime.Hour * 60 + dtTime.Minute;
		}

		public static string GetDayOfWeekString(DayOfWeek dayOfWeek)
		{
			return CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(dayOfWeek);
		}

		public static bool IsOdd(int nValue)
		{
			return (nValue % 2) != 0;
		}

		#endregion

		#region Weeks and pay periods

		/// <summary>
		/// The first day of the week (globals.sys_1st_day, Sunday = 0) holding the server's today.
		/// </summary>
		public static DateTime GetFirstDayOfThisWeek()
		{
			return GetFirstDayOfThisWeek(GetServerTime());
		}

		/// <summary>
		/// The first day of the week (globals.sys_1st_day, Sunday = 0) holding dtDate, at midnight.
		/// </summary>
		public static DateTime GetFirstDayOfThisWeek(DateTime dtDate)
		{
			int nDaysBack = ((int)dtDate.DayOfWeek - m_Globals.Sys1stDay) % 7;
			if (nDaysBack < 0)
			{
				nDaysBack += 7;
			}
			return dtDate.Date.AddDays(-nDaysBack);
		}

		/// <summary>
		/// The pay period holding dtDate: first and last day (both included, at midnight), as
		/// globals sets it: weekly from the first day of the week, bi-weekly in 14-day steps from
		/// sys_pp_first_day, monthly from day sys_pp_day_one, semi-monthly from days sys_pp_day_one
		/// and sys_pp_day_two (29 = last day of the month).
		/// </summary>
		public static void GetThisPayPeriod(DateTime dtDate, ref DateTime dtStart, ref DateTime dtEnd)
		{
			WtGlobals globals = m_Globals;
			DateTime dtDay = dtDate.Date;

			switch (globals.SysPayperiod)
			{
				case PAYPERIOD_BIWEEKLY:
				{
					DateTime dtFirst = globals.SysPpFirstDay.Date;
					int nDays = (dtDay - dtFirst).Days;
					int nPeriods = nDays / 14;
					if (nDays < 0 && nDays % 14 != 0)
					{
						nPeriods--;
					}
					dtStart = dtFirst.AddDays(nPeriods * 14);
					dtEnd = dtStart.AddDays(13);
					break;
				}
				case PAYPERIOD_MONTHLY:
				case PAYPERIOD_SEMIMONTHLY:
				{
					bool bSemi = globals.SysPayperiod == PAYPERIOD_SEMIMONTHLY;
					DateTime dtMonth = new DateTime(dtDay.Year, dtDay.Month, 1);
					// Period starts from the month before to the month after; the period holding
					// the day starts at the last start on or before it and ends before the next.
					DateTime dtFound = DateTime.MinValue;
					DateTime dtNext = DateTime.MinValue;
					for (int nMonth = -1; nMonth <= 1 && dtNext == DateTime.MinValue; nMonth++)
					{
						DateTime dtThisMonth = dtMonth.AddMonths(nMonth);
						DateTime[] starts;
						if (bSemi)
						{
							starts = new DateTime[] { PayPeriodDayOfMonth(dtThisMonth, globals.SysPpDayOne),
													  PayPeriodDayOfMonth(dtThisMonth, globals.SysPpDayTwo) };
						}
						else
						{
							starts = new DateTime[] { PayPeriodDayOfMonth(dtThisMonth, globals.SysPpDayOne) };
						}
						foreach (DateTime dtPeriodStart in starts)
						{
							if (dtPeriodStart <= dtDay)
							{
								dtFound = dtPeriodStart;
							}
							else if (dtNext == DateTime.MinValue)
							{
								dtNext = dtPeriodStart;
							}
						}
					}
					dtStart = dtFound;
					dtEnd = dtNext.AddDays(-1);
					break;
				}
				case PAYPERIOD_WEEKLY:
				default:
					dtStart = GetFirstDayOfThisWeek(dtDay);
					dtEnd = dtStart.AddDays(6);
					break;
			}
		}

		/// <summary>
		/// The pay period nOffset periods from the one holding the server's today (0 = current,
		/// -1 = previous, 1 = next).
		/// </summary>
		public static bool GetPayPeriod(int nOffset, ref DateTime dtStart, ref DateTime dtEnd)
		{
			try
			{
				DateTime dtFrom = DateTime.MinValue;
				DateTime dtTo = DateTime.MinValue;
				GetThisPayPeriod(GetServerTime(), ref dtFrom, ref dtTo);
				for (int i = 0; i < nOffset; i++)
				{
					GetThisPayPeriod(dtTo.AddDays(1), ref dtFrom, ref dtTo);
				}
				for (int i = 0; i > nOffset; i--)
				{
					GetThisPayPeriod(dtFrom.AddDays(-1), ref dtFrom, ref dtTo);
				}
				dtStart = dtFrom;
				dtEnd = dtTo;
				return true;
			}
			catch (Exception e)
			{
				WaspLogger.Log(WtLogLevel.Error, "GetPayPeriod(" + nOffset.ToString() + "): " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// The number of days of the pay period holding dtDate (7 weekly, 14 bi-weekly, the
		/// period's own length for monthly and semi-monthly periods).
		/// </summary>
		public static int GetMonthlyPayperiodDayCount(DateTime dtDate)
		{
			DateTime dtStart = DateTime.MinValue;
			DateTime dtEnd = DateTime.MinValue;
			GetThisPayPeriod(dtDate, ref dtStart, ref dtEnd);
			return (dtEnd - dtStart).Days + 1;
		}

		/// <summary>
		/// Day nDay (1..28, 29 or more = last day) of the month of dtMonth.
		/// </summary>
		private static DateTime PayPeriodDayOfMonth(DateTime dtMonth, int nDay)
		{
			int nDaysInMonth = DateTime.DaysInMonth(dtMonth.Year, dtMonth.Month);
			if (nDay >= PP_DAY_LAST || nDay > nDaysInMonth)
			{
				nDay = nDaysInMonth;
			}
			else if (nDay < 1)
			{
				nDay = 1;
			}
			return new DateTime(dtMonth.Year, dtMonth.Month, nDay);
		}

		#endregion

		#region Minutes and hours

		/// <summary>
		/// A total of minutes as the totals boxes show it: decimal hours ("7.50") when the user
		/// chose decimal totals, else hours and minutes ("7:30").
		/// </summary>
		public static string GetTimeFromMinutes(int nMinutes)
		{
			if (m_bTotalsDecimal)
			{
				return ((decimal)nMinutes / 60m).ToString("0.00", CultureInfo.InvariantCulture);
			}
			return ConvertMinutesToDisplayString(nMinutes);
		}

		/// <summary>
		/// Minutes as hours and minutes, "h:mm" (hours not limited to a day).
		/// </summary>
		public static string ConvertMinutesToDisplayString(int nMinutes)
		{
			string sSign = nMinutes < 0 ? "-" : "";
			int nAbs = Math.Abs(nMinutes);
			return string.Format("{0}{1}:{2:00}", sSign, nAbs / 60, nAbs % 60);
		}

		public static void ConvertToHoursMinutes(int nMinutes, ref int nHours, ref int nRemainingMinutes)
		{
			nHours = nMinutes / 60;
			nRemainingMinutes = nMinutes % 60;
		}

		#endregion

		#region Employees and punch types

		/// <summary>
		/// "Last, First", with the employee number when bShowId; "Error Loading Employee Name"
		/// when the row cannot be read.
		/// </summary>
		public static string GetEmployeeName(int nEmpKey)
		{
			return GetEmployeeName(nEmpKey, true);
		}

		public static string GetEmployeeName(int nEmpKey, bool bShowId)
		{
			try
			{
				WtEmployee emp = new WtEmployee();
				emp.AddKeyField("emp_key");
				emp.EmpKey = nEmpKey;
				if (emp.Retrieve())
				{
					string sName = emp.EmpLname + ", " + emp.EmpFname;
					if (bShowId)
					{
						sName += " (" + emp.EmpId.ToString() + ")";
					}
					return sName;
				}
			}
			catch (Exception e)
			{
				WaspLogger.Log(WtLogLevel.Error, "GetEmployeeName: " + e.Message);
			}
			return "Error Loading Employee Name";
		}

		/// <summary>
		/// The employee row of nEmpKey (empty when there is none).
		/// </summary>
		public static WtEmployee GetEmployeeRecord(int nEmpKey)
		{
			WtEmployee emp = new WtEmployee();
			emp.AddKeyField("emp_key");
			emp.EmpKey = nEmpKey;
			emp.Retrieve();
			return emp;
		}

		/// <summary>
		/// The Punch_Type name of a punch type id ("" when unknown, e.g. a new punch's -1).
		/// </summary>
		public static string GetPunchType(int nPunchType)
		{
			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable("Punch_Type");
			sel.AddSelectColumn("type_name");
			sel.AddWhereCriteria("type_id", "=", nPunchType);
			WtSqlResults res = sel.ExecuteSql();
			if (res.GetRowCount() > 0)
			{
				return res.GetValueAsString("type_name", 0);
			}
			return "";
		}

		#endregion
	}
}
