/*
 * Turns raw clock punches into job-costing time for one employee at a time. The public
 * ProcessNewPunches overloads find badges with unprocessed punches and load the employee and the
 * group's weekly schedule through PopulateMembers. They then work out a schedule workday window,
 * and ProcessEmployeePunches reads the punches inside it in UTC order. Each punch is screened by
 * DiscrepancyRule, bursts of near-duplicates are collapsed to their last punch, and the rest drive
 * a small state machine that pairs each punch with the one that opened the current job interval.
 * Closed intervals become job punch card rows and calculated time through CalculatedEmpJobDateSet,
 * and status flags are written back to each punch record, all inside one transaction per employee
 * window that is rolled back on any error. The interval, day and building state lives in instance
 * fields that the Process_ methods read and change in punch order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Microsoft.Win32;
using Pelmevia.Generated;
using Pelmevia.DataAccess;
using Pelmevia.Utility;

using CyvaVik;
using PelmeviaLoggerDelegate = Pelmevia.Utility.WaspLoggerDelegate;

namespace Pelmevia.JobCostingCommon
{
    /// <summary>
    /// Holds the running state of one pass over an employee's punches plus cached employee, group
    /// and schedule lookups, so a single instance processes badges one after another rather than
    /// side by side.
    /// </summary>
    public class PunchDataRules
    {
        #region member variables
        /// <summary>
        /// Shared by every instance; while it is null, Log discards messages.
        /// </summary>
        static PelmeviaLoggerDelegate m_Logger = null;
        /// <summary>
        /// Job code of the punch that opened the current interval; Process_InJob compares each new
        /// punch's code with it to decide between continuing the same job and closing the interval.
        /// </summary>
        private string m_sCurrentJobCode = string.Empty;
        /// <summary>
        /// Backing field of JobDate, set together with JobStartDateTime from the opening punch;
        /// only its Date part is written as the punch card day.
        /// </summary>
        private DateTime m_dtBillableDate = DateTime.Now;
        private DateTime m_dtJobInDateTime = DateTime.Now;
        /// <summary>
        /// End of the schedule workday containing JobStartDateTime, recomputed by
        /// CalculateAndSetEndOfDay; a punch later than this value rolls processing over to a new
        /// day.
        /// </summary>
        private DateTime m_dtEndOfDay = DateTime.Now;
        /// <summary>
        /// True while the employee counts as out of the building; Process_InJob toggles it on
        /// NC-type codes, and GenerateOutOfJobCode and Process_EndOfDay branch on it.
        /// </summary>
        private bool m_bOut = true;
        /// <summary>
        /// Set at the start of a run and at each day rollover; the first Process_InJob of the day
        /// clears it and zeroes that day's calculated totals.
        /// </summary>
        private bool m_bFirstJobOfTheDay = true;
        private WtPunchData m_wtpunch;
        /// <summary>
        /// Last punch that reached the state machine; used to flag duplicates in a burst and to
        /// mark the opener as Missmatched when a repeated job punch crosses the end of day.
        /// </summary>
        private WtPunchData m_wtprevpunch;
        /// <summary>
        /// First punch of a run of punches closer together than the configured punch interval; null
        /// when no burst is open.
        /// </summary>
        private WtPunchData m_wtBeginingOfDupesBlock;
        private bool m_bInDupeBlock;
        /// <summary>
        /// Position of the state machine; Start is used only for the first accepted punch of a run,
        /// after which Process_Start, Process_InJob and Process_OutJob leave it at InJob.
        /// </summary>
        private PunchDataProcessState m_state;
        /// <summary>
        /// The punch record that opened the current interval; it is the record whose job-costing
        /// and time flags are updated when the interval closes.
        /// </summary>
        private WtPunchData m_wtCurrentJobPunchRecord;

        /// <summary>
        /// Defaults to false; when true, UpdatePunchRecordWTFlag overwrites a non-Unprocessed time
        /// status and the reprocess wrapper runs.
        /// </summary>
        private bool m_bCanReProcessPelmeviaTime;
        private int m_dCurrentEmployeeID;
        private DateTime m_DateTimeOf_CanReProcessPelmeviaTime = DateTime.Now;
        /// <summary>
        /// Replaced with a new set at the start of each ProcessEmployeePunches call; it receives
        /// the calculated job time and writes through the caller's connection and transaction.
        /// </summary>
        private CalculatedEmpJobDateSet m_calcArray;
        /// <summary>
        /// Default look-back in days, overwritten by Init from the registry; used only by the
        /// parameterless ProcessNewPunches.
        /// </summary>
        private int m_nNrOfDaysToLookBack = 90;
        /// <summary>
        /// Weekly schedule built in PopulateMembers from the current group's start and end fields;
        /// CalculateShiftDayRange, GetWorkDayStart and GetWorkDayEnd all read and realign it, so it
        /// must be loaded before any of them run.
        /// </summary>
        private CyvaVik.GroupFuncs m_GroupSchedule;
        /// <summary>
        /// Cached group record, reloaded only when the employee's GroupId differs from the cached
        /// GrpId.
        /// </summary>
        private WtGroups m_CurrentGroup;
        /// <summary>
        /// Cached active employee record, reloaded only when a different badge is requested.
        /// </summary>
        private WtEmployee m_CurrentEmployee;
        /// <summary>
        /// Separate look-back limit read through PelmeviaRegistry in the constructor and used only
        /// by GetMinMax.
        /// </summary>
        private int m_nMaxLookBackDays;
        /// <summary>
        /// Codes written to the punch card for intervals whose own code is NC-type: JobCode_NJ
        /// while in the building, JobCode_NC while out; IsNJ and IsJobCodeString_NJ compare against
        /// JobCode_NJ.
        /// </summary>
        public static string JobCode_NJ = "1";
        public static string JobCode_NC = "2";

        #endregion

        #region static members, methods, and properties
        /// <summary>
        /// Replaces the logger for all instances at once; passing null silences Log.
        /// </summary>
        public static void SetLogger(PelmeviaLoggerDelegate logger)
        {
            m_Logger = logger;
        }

        public static void Log(WtLogLevel level, string str)
        {
            if (m_Logger != null)
            {
                m_Logger(level, str);
            }
        }

        /// <summary>
        /// Logs the full exception text, stack trace included, at Error level and does not rethrow,
        /// so each caller decides whether to throw again.
        /// </summary>
        public static void HandleException(Exception excp)
        {
            Log(WtLogLevel.Error, excp.ToString());
        }

        #endregion

        #region public enums
        /// <summary>
        /// Values stored in the punch record's job-costing status column; Processed and Missmatched
        /// also clear the error fields in UpdatePunchRecordJCFlag, and only Unprocessed rows are
        /// picked up by the selection queries.
        /// </summary>
        public enum JobCostingPunchDataRecordStatus
        {
            Unprocessed = 0,
            Processed = 2,
            Generated = 3,
            Missmatched = 4
        }
        /// <summary>
        /// Values stored in WasptimeStatus; punches that start or end time in the building are set
        /// to Ready.
        /// </summary>
        public enum PelmeviaTimePunchDataRecordStatus
        {
            Unprocessed = 0,
            Ready = 1,
            Processed = 2
        }
        public enum PunchData_ErrorStatus
        {
            NoError = 0,
            Error = 1
        }
        /// <summary>
        /// Stored as punch_type in job_punches; DeleteCalculatedTotalsFor_EmpDay touches only
        /// Calculated rows, so Manual entries keep their totals.
        /// </summary>
        public enum JobPunchEntryType
        {
            Calculated = 0,
            Manual = 1
        }
        /// <summary>
        /// IgnorePunch has no case of its own in the main loop and falls to the default branch,
        /// which only saves the punch as the new opener.
        /// </summary>
        public enum PunchDataProcessState
        {
            None = 0,
            Start = 1,
            OutJob = 2,
            InJob = 3,
            IgnorePunch = 4
        }
        #endregion

        #region internal members
        bool CanReProcessPelmeviaTime
        {
            get
            {
                return m_bCanReProcessPelmeviaTime;
            }
            set
            {
                m_bCanReProcessPelmeviaTime = value;
            }
        }

        private int CurrentEmployeeKey
        {
            get
            {
                return this.m_dCurrentEmployeeID;
            }
            set
            {
                this.m_dCurrentEmployeeID = value;
            }
        }
        int NumberOfDaysToLookBack
        {
            get
            {
                return this.m_nNrOfDaysToLookBack;
            }
            set
            {
                this.m_nNrOfDaysToLookBack = value;
            }
        }
        private string CurrentJobCode
        {
            get
            {
                return m_sCurrentJobCode;
            }
            set
            {
                m_sCurrentJobCode = value;
            }
        }

        /// <summary>
        /// JobDate and JobStartDateTime are always set together from the same punch in
        /// SaveCurrentPunchState; the midnight split in Process_OutJob is where they are passed
        /// different values.
        /// </summary>
        private DateTime JobDate
        {
            get
            {
                return m_dtBillableDate;
            }
            set
            {
                m_dtBillableDate = value;
            }
        }
        private DateTime JobStartDateTime
        {
            get
            {
                return m_dtJobInDateTime;
            }
            set
            {
                m_dtJobInDateTime = value;
            }
        }
        /// <summary>
        /// The punch the main loop is handling; every Process_ method reads it, so it must be set
        /// before any of them is called.
        /// </summary>
        private WtPunchData CurrentPunch
        {
            get
            {
                return m_wtpunch;
            }
            set
            {
                m_wtpunch = value;
            }
        }

        private WtPunchData PreviousPunch
        {
            get
            {
                return m_wtprevpunch;
            }
            set
            {
                m_wtprevpunch = value;
            }
        }

        private WtPunchData BeginingOfDupes
        {
            get
            {
                return m_wtBeginingOfDupesBlock;
            }
            set
            {
                m_wtBeginingOfDupesBlock = value;
            }
        }
        private bool InDupeBlock
        {
            get
            {
                return m_bInDupeBlock;
            }
            set
            {
                m_bInDupeBlock = value;
            }
        }
        private PunchDataProcessState CurrentState
        {
            get
            {
                return m_state;
            }
            set
            {
                m_state = value;
            }
        }

        private DateTime EndOfDay
        {
            get
            {
                return m_dtEndOfDay;
            }
            set
            {
                m_dtEndOfDay = value;
            }
        }
        private bool OutOfBuilding
        {
            get
            {
                return m_bOut;
            }
            set
            {
                m_bOut = value;
            }
        }
        private bool FirstJobOfTheDay
        {
            get
            {
                return m_bFirstJobOfTheDay;
            }
            set
            {
                m_bFirstJobOfTheDay = value;
            }
        }


        private WtPunchData CurrentJobPunchRecord
        {
            get
            {
                return m_wtCurrentJobPunchRecord;
            }
            set
            {
                m_wtCurrentJobPunchRecord = value;
            }
        }
        private DateTime DateTimeOf_CanReProcessPelmeviaTime
        {
            get
            {
                return m_DateTimeOf_CanReProcessPelmeviaTime;
            }
            set
            {
                m_DateTimeOf_CanReProcessPelmeviaTime = value;
            }
        }
        #endregion

        #region construction/initialization
        /// <summary>
        /// Init reads NumberOfDaysToLookBack straight from the registry, then m_nMaxLookBackDays is
        /// read through the PelmeviaRegistry helper; both fall back to 90 when the value is
        /// missing.
        /// </summary>
        public PunchDataRules()
        {
            Init();
            m_nMaxLookBackDays = PelmeviaRegistry.GetRegistryValueAsInt("Options", "MaxDaysLookBack", 90);
        }

        private void Init()
        {
            RegistryKey hklmKey = Registry.LocalMachine;
            // OpenSubKey returns null when the key does not exist, in which case the field keeps
            // its initial 90.
            RegistryKey subKey = hklmKey.OpenSubKey(PelmeviaRegistry.BaseProductKey + "Options");

            Log(WtLogLevel.Debug, "PunchDataRules Init()..start");

            if (subKey != null)
            {
                try
                {
                    // The unboxing cast succeeds only for a DWORD value; a value of any other type
                    // throws InvalidCastException, which leaves the constructor after finally has
                    // closed the key.
                    NumberOfDaysToLookBack = (int)subKey.GetValue("MaxDaysLookBack", 90);
                }
                finally
                {
                    subKey.Close();
                }
            }

            Log(WtLogLevel.Debug, "PunchDataRules Init()..end");
        }
        #endregion

        #region rules implementaion
        /// <summary>
        /// Makes CurrentPunch the opener of a new interval by copying its timestamp into JobDate
        /// and JobStartDateTime and its code and record into the current-job fields; a failure such
        /// as a null CurrentPunch is only logged.
        /// </summary>
        private void SaveCurrentPunchState()
        {
            try
            {
                JobDate = CurrentPunch.PunchTimestamp;
                JobStartDateTime = CurrentPunch.PunchTimestamp;
                CurrentJobCode = CurrentPunch.JobCode;
                CurrentJobPunchRecord = CurrentPunch;
            }
            catch (Exception excep)
            {
                HandleException(excep);
            }
        }
        /// <summary>
        /// Chooses the job number written to the punch card: the interval's own code unless it is
        /// NC-type, in which case it becomes JobCode_NC when out of the building and JobCode_NJ
        /// otherwise. For example CurrentJobCode "00000" with OutOfBuilding false gives JobCode_NJ.
        /// </summary>
        private string GenerateOutOfJobCode()
        {
            string strJobNo = CurrentJobCode;
            string strCurrentPunch = CurrentPunch.JobCode;

            if (IsJobCodeString_NC(strJobNo))
            {
                if (OutOfBuilding)
                    return JobCode_NC;
                return JobCode_NJ;
            }
            else
            {
                return strJobNo;
            }
        }
       
        /// <summary>
        /// Looks up the active employee with this badge and returns its key; if the lookup throws,
        /// the error is logged and 0 is returned.
        /// </summary>
        public static int GetEmpKeyFromBadge(string sBadge)
        {
            int nKey = 0;
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField(WtEmployee.KeyNames.SCHEMA_BADGENO);
                emp.BadgeNo = sBadge;
                emp.AddKeyField(WtEmployee.KeyNames.SCHEMA_RECORDSTATUS);
                emp.RecordStatus = (int)RecordStatus.Active;
                emp.Retrieve();
                nKey = emp.EmpKey;
            }
            catch (Exception exc)
            {
                HandleException(exc);
            }
            return nKey;
        }

        /// <summary>
        /// Writes one interval as a punch card row. When a row with the same employee, job, day,
        /// time in and time out already exists nothing changes, so reprocessing the same interval
        /// is harmless; otherwise any row for the same employee, day and time in is removed before
        /// the new one is inserted.
        /// </summary>
        private void AddJobPunchCardEntry(DateTime jobDate, DateTime jobStart, DateTime jobEnd, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                WtJobPunchCard wtCard = new WtJobPunchCard();
                wtCard.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_EMPKEY);
                wtCard.EmpKey = GetEmpKeyFromBadge(CurrentPunch.BadgeNo);
                wtCard.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_JOBNUMBER);
                // Convert.ToDecimal throws FormatException for a non-numeric code; the catch below
                // logs and rethrows it, and ProcessEmployeePunches then rolls back the whole
                // employee window.
                wtCard.JobNumber = Convert.ToDecimal(GenerateOutOfJobCode());
                wtCard.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_PUNCHDAY);
                wtCard.PunchDay = jobDate.Date;
                wtCard.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_TIMEIN);
                wtCard.TimeIn = jobStart;
                wtCard.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_TIMEOUT);
                wtCard.TimeOut = jobEnd;

                if (!wtCard.Retrieve(sqlConn, sqlTran))
                {
                    //check if we have a punch in punchcard with same date and time in but different time out

                    WtJobPunchCard wtCardOverlapping = new WtJobPunchCard();
                    wtCardOverlapping.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_EMPKEY);
                    wtCardOverlapping.EmpKey = GetEmpKeyFromBadge(CurrentPunch.BadgeNo);
                    wtCardOverlapping.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_PUNCHDAY);
                    wtCardOverlapping.PunchDay = jobDate.Date;
                    wtCardOverlapping.AddKeyField(WtJobPunchCard.KeyNames.SCHEMA_TIMEIN);
                    wtCardOverlapping.TimeIn = jobStart;

                    // This match ignores job number and time out, so a reprocessed interval whose
                    // end or job changed replaces the older row instead of adding a second one
                    // with the same start.
                    if (wtCardOverlapping.Retrieve(sqlConn, sqlTran))
                    {
                        wtCardOverlapping.Delete(sqlConn, sqlTran);
                    }
                    // Status and update time are set only on the insert path; an exact existing
                    // match is left as it is.
                    wtCard.RecordStatus = (int)RecordStatus.Active;
                    wtCard.DateUpdated = DateTime.Now;
                    wtCard.Insert(sqlConn, sqlTran);
                }
            }
            catch (Exception exc)
            {
                HandleException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Runs SpGetEmpDayHours for the employee and the calendar date and returns the first
        /// column of the first row; if the call throws, the error is logged and -1 is returned.
        /// </summary>
        public static decimal call_SpGetEmpDayHours(int nEmpKey, DateTime dtDay)
        {
            decimal dRet = -1;
            try
            {
                WtStoredProc proc = new WtStoredProc();
                proc.ProcName = "SpGetEmpDayHours";
                proc.AddParm(WtPunchData.KeyNames.SCHEMA_EMPKEY, nEmpKey);
                proc.AddParm(WtPunchData.KeyNames.SCHEMA_DAY, dtDay.Date);
                WtSqlResults results = proc.ExecuteSql();
                dRet = results.GetValueAsDecimal(0, 0);
            }
            catch(Exception exc)
            {
                HandleException(exc);
            }
            return dRet;
        }

        /// <summary>
        /// Same as the overload above but runs on the caller's connection and transaction, so it
        /// sees rows written earlier in the same uncommitted run.
        /// </summary>
        public static decimal call_SpGetEmpDayHours(int nEmpKey, DateTime dtDay, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            decimal dRet = -1;
            try
            {
                WtStoredProc proc = new WtStoredProc();
                proc.ProcName = "SpGetEmpDayHours";
                proc.AddParm(WtPunchData.KeyNames.SCHEMA_EMPKEY, nEmpKey);
                proc.AddParm(WtPunchData.KeyNames.SCHEMA_DAY, dtDay.Date);
                WtSqlResults results = proc.ExecuteSql(sqlConn, sqlTran);
                dRet = results.GetValueAsDecimal(0, 0);
            }
            catch(Exception exc)
            {
                HandleException(exc);
            }
            return dRet;
        }
        /// <summary>
        /// True for a code equal to string.Empty or "00000"; a null argument throws
        /// NullReferenceException from Equals.
        /// </summary>
        public static bool IsJobCodeString_NC(string s)
        {
            return s.Equals(string.Empty) || s.Equals("00000");
        }

        public static bool IsJobCodeString_NJ(string s)
        {
            return s.Equals(JobCode_NJ);
        }

        /// <summary>
        /// Adds the task id only when the list does not already hold it, so the list keeps distinct
        /// ids in the order they first arrived; failures are logged, not thrown.
        /// </summary>
        public static void AddTaskIdToQueue(int nTaskId)
        {
            try
            {
                lock (QueTaskIDs)
                {
                    if (!QueTaskIDs.Contains(nTaskId))
                    {
                        QueTaskIDs.Add(nTaskId);
                    }
                }
            }
            catch (Exception exc)
            {
                HandleException(exc);
            }
        }
        /// <summary>
        /// Static list shared by all instances; AddTaskIdToQueue uses the list itself as its lock
        /// object.
        /// </summary>
        public static ArrayList QueTaskIDs = new ArrayList();
        /// <summary>
        /// Tests the open interval's code, not the code of the punch being handled.
        /// </summary>
        private bool IsNC()
        {
            return IsJobCodeString_NC(CurrentJobCode);
        }

        private bool IsNJ()
        {
            return this.CurrentJobCode.Equals(JobCode_NJ);
        }
        /// <summary>
        /// Compares calendar dates through their short date strings; true when the punch falls on a
        /// later or earlier date than the interval start, for example start Monday 23:00 and punch
        /// Tuesday 01:30.
        /// </summary>
        private bool IsOvernight()
        {
            DateTime dt = CurrentPunch.PunchTimestamp;
            DateTime d = dt.Date;
            return (!(d.ToShortDateString().Equals(JobStartDateTime.Date.ToShortDateString())));
        }
        /// <summary>
        /// Strictly later than EndOfDay; a punch exactly at the end of day stays in the current
        /// day. Errors are logged and read as false.
        /// </summary>
        private bool IsPassEndOfDay()
        {
            bool bRes = false;
            try
            {
                if (CurrentPunch.PunchTimestamp > EndOfDay)
                {
                    bRes = true;
                }
            }
            catch (Exception excp)
            {
                HandleException(excp);
            }
            return bRes;
        }
        /// <summary>
        /// Aligns the group schedule to the week containing the punch, and realigns it to the
        /// previous week when PunchIsPartOfDay returns -1 or to the following week when it returns
        /// -2. GetWorkDayStart and GetWorkDayEnd read whatever alignment this leaves, so it has to
        /// run first for the same time.
        /// </summary>
        private void CalculateShiftDayRange(DateTime dtNewPunch)
        {
            // we gotta figure out what the start and end of this day was before deleting
            DateTime dtWeekStart = CyvaVik.Members.GetFirstDayOfThisWeek(dtNewPunch);
            m_GroupSchedule.AdjustScheduleToPayPeriodWeek(dtWeekStart);
            int nDay = m_GroupSchedule.PunchIsPartOfDay(dtNewPunch);
            if (nDay == -1)
            {
                m_GroupSchedule.AdjustScheduleToPayPeriodWeek(CyvaVik.Members.GetFirstDayOfThisWeek(dtWeekStart.AddDays(-1)));
            }
            else if (nDay == -2)
            {
                m_GroupSchedule.AdjustScheduleToPayPeriodWeek(CyvaVik.Members.GetFirstDayOfThisWeek(dtWeekStart.AddDays(7)));
            }
        }
        /// <summary>
        /// Asks the schedule which day the punch belongs to under the current alignment and returns
        /// that day's start.
        /// </summary>
        private DateTime GetWorkDayStart(DateTime dtPunch)
        {
            int nDay = m_GroupSchedule.PunchIsPartOfDay(dtPunch);
            return m_GroupSchedule.GetStartOfWorkDay(nDay);
        }
        /// <summary>
        /// Same lookup as GetWorkDayStart, returning the day's end; the result depends on the most
        /// recent CalculateShiftDayRange call.
        /// </summary>
        private DateTime GetWorkDayEnd(DateTime dtPunch)
        {
            int nDay = m_GroupSchedule.PunchIsPartOfDay(dtPunch);
            return m_GroupSchedule.GetEndOfWorkDay(nDay);
        }
        /// <summary>
        /// Zeroes total_hours, rather than removing rows, for the employee's Calculated job_punches
        /// rows whose job_start lies within the workday containing day, both ends included, so the
        /// day's calculated time can be rebuilt without duplicates. Errors are logged and rethrown.
        /// </summary>
        private void DeleteCalculatedTotalsFor_EmpDay(int nEmpKey, DateTime day, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                CalculateShiftDayRange(day);
                DateTime dtDayStart = GetWorkDayStart(day);
                DateTime dtDayEnd = GetWorkDayEnd(day);
                WtSqlUpdate sql = new WtSqlUpdate();
                sql.AddColumnValue("total_hours", 0m);
                sql.SetTableName("job_punches");

                sql.AddWhereCriteria("punch_type", "=", ((int)JobPunchEntryType.Calculated).ToString());
                sql.AddWhereCriteria("job_start", ">=", dtDayStart);
                sql.AddWhereCriteria("job_start", "<=", dtDayEnd);

                sql.AddWhereCriteria("emp_key", "=", nEmpKey);

                sql.ExecuteSql(sqlConn, sqlTran);
            }
            catch (Exception exc)
            {
                HandleException(exc);
                throw exc;
            }
        }
        /// <summary>
        /// Recomputes EndOfDay from the interval start held in m_dtJobInDateTime; on failure the
        /// error is only logged and EndOfDay keeps its previous value.
        /// </summary>
        private void CalculateAndSetEndOfDay()
        {
            try
            {
                DateTime dt = m_dtJobInDateTime;
                CalculateShiftDayRange(dt);
                EndOfDay = this.GetWorkDayEnd(dt);
            }
            catch (Exception excp)
            {
                HandleException(excp);
            }
        }

        /// <summary>
        /// Adds the interval's hours to the hours already recorded for the employee on jobDate and,
        /// when the sum exceeds 24, flags the opening punch with GreaterThan24Hours and returns
        /// true so the caller books no calculated time. Example: 20 hours recorded plus a 22:00 to
        /// 03:00 interval of 5 hours gives 25, so it returns true. A failed hours lookup
        /// contributes -1 to the sum; an exception makes it return false.
        /// </summary>
        private bool Process_24h_OverTheBoundaryCase( string sBadgeNo, 
                                                  DateTime jobDate, 
                                                  DateTime jobStart, 
                                                  DateTime jobEnd,
                                                  SqlConnection sqlConn, 
                                                 SqlTransaction sqlTran
                                               )
        {
            bool bRes = false;
            try
            {
                int nEmpKey = GetEmpKeyFromBadge(sBadgeNo);
                decimal dDayHours = call_SpGetEmpDayHours(nEmpKey, jobDate, sqlConn, sqlTran);
                decimal dworkedHr = (decimal)((jobEnd-jobStart).TotalHours) + dDayHours;
                
                if ( dworkedHr > new decimal (24))
                {
                    DiscrepancyRule.UpdatePunchRecordErrorFlag( CurrentJobPunchRecord, 
                                                                (int)PunchData_ErrorStatus.Error,
                                                                (int)DiscrepancyRule.Errors.GreaterThan24Hours,
                                                                sqlConn,
                                                                sqlTran);
                    
                    bRes = true;
                }
                
            }
            catch (Exception exc)
            {
                HandleException(exc);
            }
            return bRes;
        }
        private void Process_Punch(DateTime jobDate, DateTime jobStart, DateTime jobEnd, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                
                // Because of short-circuiting, the 24 hour check runs only for codes that are
                // neither NC-type nor NJ, and calculated time is booked only when that check
                // passes.
                if (!IsNC() && !IsNJ() && !(Process_24h_OverTheBoundaryCase(CurrentPunch.BadgeNo, jobDate, jobStart, jobEnd, sqlConn, sqlTran)))
                {
                    m_calcArray.AddTimeAtEmpJob(CurrentPunch.BadgeNo, CurrentJobCode, GetTaskId(CurrentJobCode), jobDate, jobStart, jobEnd, sqlConn, sqlTran);
                }

                // The punch card row and the Processed flag are written for every closed interval,
                // including NC, NJ and over-24 cases.
                AddJobPunchCardEntry(jobDate, jobStart, jobEnd, sqlConn, sqlTran);
                UpdatePunchRecordJCFlag(CurrentJobPunchRecord, (int)JobCostingPunchDataRecordStatus.Processed, sqlConn, sqlTran);
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }

        /// <summary>
        /// Rewrites the key list to the punch key alone so the update touches only this record, and
        /// sets the new status on the caller's object in place. Processed and Missmatched also
        /// reset HasError and ErrorCode; Unprocessed and Generated leave them as they are.
        /// </summary>
        private void UpdatePunchRecordJCFlag( WtPunchData punchRec,
                                                     int nStatus, 
                                                     SqlConnection sqlConn, 
                                                     SqlTransaction sqlTran)
        {
            try
            {
                punchRec.ClearKeys();
                punchRec.AddKeyField(WtPunchData.KeyNames.SCHEMA_PUNCHKEY);
                punchRec.JobCostingStatus = nStatus;

                switch (nStatus)
                {
                    case (int)JobCostingPunchDataRecordStatus.Processed:
                    case (int)JobCostingPunchDataRecordStatus.Missmatched:
                        punchRec.HasError = 0;
                        punchRec.ErrorCode = 0;
                        break;
                }

                punchRec.Update(sqlConn, sqlTran);
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }

        /// <summary>
        /// Same key handling as UpdatePunchRecordWTFlag, but writes the time status without
        /// checking the current one.
        /// </summary>
        private void unchecked_UpdatePunchRecordWTFlag(WtPunchData punchRec,
                                             int nStatus,
                                             SqlConnection sqlConn, 
                                             SqlTransaction sqlTran)
        {
            try
            {
                punchRec.ClearKeys();
                punchRec.AddKeyField(WtPunchData.KeyNames.SCHEMA_PUNCHKEY);
                punchRec.WasptimeStatus = nStatus;
                punchRec.Update(sqlConn, sqlTran);
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }

        /// <summary>
        /// Writes the time status only when the record, as loaded in memory, is still Unprocessed
        /// or reprocessing is enabled; a punch already Ready or Processed keeps its status on later
        /// runs.
        /// </summary>
        private void UpdatePunchRecordWTFlag(WtPunchData punchRec,
                                             int nStatus,
                                             SqlConnection sqlConn,
                                             SqlTransaction sqlTran)
        {
            try
            {
                punchRec.ClearKeys();
                punchRec.AddKeyField(WtPunchData.KeyNames.SCHEMA_PUNCHKEY);
                
                if (punchRec.WasptimeStatus == (int)PelmeviaTimePunchDataRecordStatus.Unprocessed ||
                     CanReProcessPelmeviaTime
                    )
                {
                    punchRec.WasptimeStatus = nStatus;
                    punchRec.Update(sqlConn, sqlTran);
                }
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }

        /// <summary>
        /// Closes the interval left open after the last accepted punch. An NC-type opener while in
        /// the building, after the day's first job, is treated as a clean exit: Processed and
        /// Ready, then out of the building. Every other case marks the opener Missmatched and sets
        /// Ready when its code is NC-type or the employee is out.
        /// </summary>
        private void Process_EndOfPunches(SqlConnection sqlConn, SqlTransaction sqlTran )
        {
            try
            {
                if (IsJobCodeString_NC(CurrentJobPunchRecord.JobCode) &&
                    !this.OutOfBuilding &&
                    !this.FirstJobOfTheDay)
                {
                    this.UpdatePunchRecordJCFlag(CurrentJobPunchRecord, (int)JobCostingPunchDataRecordStatus.Processed, sqlConn, sqlTran);
                    this.UpdatePunchRecordWTFlag(CurrentJobPunchRecord, (int)PelmeviaTimePunchDataRecordStatus.Ready, sqlConn, sqlTran);
                    this.OutOfBuilding = true;
                }
                else
                {
                    UpdatePunchRecordJCFlag(CurrentJobPunchRecord, (int)JobCostingPunchDataRecordStatus.Missmatched, sqlConn, sqlTran);
                    if (IsJobCodeString_NC(CurrentJobPunchRecord.JobCode))
                    {
                        this.UpdatePunchRecordWTFlag(CurrentJobPunchRecord, (int)PelmeviaTimePunchDataRecordStatus.Ready, sqlConn, sqlTran);
                    }
                    // When both conditions hold, the second call finds the in-memory status
                    // already Ready and writes nothing unless reprocessing is enabled.
                    if (OutOfBuilding)
                    {
                        this.UpdatePunchRecordWTFlag(CurrentJobPunchRecord, (int)PelmeviaTimePunchDataRecordStatus.Ready, sqlConn, sqlTran);
                    }
                }
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }

        /// <summary>
        /// Looks up the subproject id for a job number outside the run's transaction; returns -1
        /// when none is found or the lookup throws.
        /// </summary>
        private int GetTaskId(string JobNo)
        {
            try
            {
                WtvSubprojects subProj = new WtvSubprojects();
                subProj.AddKeyField(WtvSubprojects.KeyNames.SCHEMA_JOBNUMBER);
                subProj.JobNumber = JobNo;
                if (subProj.Retrieve())
                    return subProj.SubprojectId;
                return -1;
            }
            catch (System.Exception exc)
            {
                HandleException(exc);
                return -1;
            }

        }

        private void Process_EndOfDay(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                if (!this.OutOfBuilding)
                {
                    // Still in the building at the day boundary means the open job has no closing
                    // punch, so it is booked with a zero TimeSpan and the opener is marked
                    // Missmatched; when out of the building the opener is simply Processed.
                    m_calcArray.AddTimeAtEmpJob(CurrentPunch.BadgeNo, CurrentJobCode, GetTaskId(CurrentJobCode), JobDate, JobStartDateTime, new TimeSpan(0), sqlConn, sqlTran);
                    UpdatePunchRecordJCFlag(CurrentJobPunchRecord, (int)JobCostingPunchDataRecordStatus.Missmatched, sqlConn, sqlTran);
                }
                else
                {
                    UpdatePunchRecordJCFlag(CurrentJobPunchRecord, (int)JobCostingPunchDataRecordStatus.Processed, sqlConn, sqlTran);
                }

                // The end of day is recomputed from JobStartDateTime, set here to the punch that
                // opens the new day.
                FirstJobOfTheDay = true;
                JobStartDateTime = CurrentPunch.PunchTimestamp;
                CalculateAndSetEndOfDay();
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }
        /// <summary>
        /// Closes the open interval at the current punch and opens a new one there. Within the day
        /// and on the same date it books one interval; within the day but on a later date it splits
        /// at midnight; past the end of day it books nothing and rolls the day over. The current
        /// punch then becomes the opener.
        /// </summary>
        private void Process_OutJob(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                if (!IsPassEndOfDay())
                {
                    if (!IsOvernight())
                    {
                        Process_Punch(JobDate, JobStartDateTime, CurrentPunch.PunchTimestamp, sqlConn, sqlTran);
                    }
                    else
                    {
                        // Midnight at the start of the punch's date. Example: start Monday 22:00,
                        // punch Tuesday 02:00 before the end of day, which books Monday 22:00 to
                        // 00:00 and then 00:00 to 02:00 under Tuesday's date.
                        DateTime endOfDay = CurrentPunch.PunchTimestamp.Date;
                        Process_Punch(JobDate, JobStartDateTime, endOfDay, sqlConn, sqlTran);
                        Process_Punch(endOfDay.Date, endOfDay, CurrentPunch.PunchTimestamp, sqlConn, sqlTran);
                    }
                }
                else
                {
                    Process_EndOfDay(sqlConn, sqlTran);
                }
                SaveCurrentPunchState();
                CurrentState = PunchDataProcessState.InJob;

               
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }

        /// <summary>
        /// Handles every accepted punch after the first. The first branch that applies updates the
        /// building flag: the day's first job enters the building and zeroes that day's calculated
        /// totals, an NC-type open code toggles in and out, and any other code while out re-enters.
        /// Each of these marks the opener Ready.
        /// </summary>
        private void Process_InJob(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                if (FirstJobOfTheDay)
                {
                    OutOfBuilding = false;
                    FirstJobOfTheDay = false;
                    //delete any earlier punch processing records for this day for this employee
                    this.DeleteCalculatedTotalsFor_EmpDay(CurrentEmployeeKey, this.JobDate, sqlConn, sqlTran);
                    UpdatePunchRecordWTFlag(CurrentJobPunchRecord, (int)PelmeviaTimePunchDataRecordStatus.Ready, sqlConn, sqlTran);
                }
                else if (IsNC())
                {
                    OutOfBuilding = !OutOfBuilding;
                    UpdatePunchRecordWTFlag(CurrentJobPunchRecord, (int)PelmeviaTimePunchDataRecordStatus.Ready, sqlConn, sqlTran);
                }
                else if (OutOfBuilding)
                {
                    OutOfBuilding = false;
                    UpdatePunchRecordWTFlag(CurrentJobPunchRecord, (int)PelmeviaTimePunchDataRecordStatus.Ready, sqlConn, sqlTran);
                }

                // The same non-NC code punched again keeps the interval open from its original
                // start; both punches are marked Processed and Process_OutJob is not reached.
                if (!IsNC() && CurrentPunch.JobCode.Equals(CurrentJobCode))
                {
                    UpdatePunchRecordJCFlag(CurrentJobPunchRecord, (int)JobCostingPunchDataRecordStatus.Processed, sqlConn, sqlTran);
                    UpdatePunchRecordJCFlag(CurrentPunch, (int)JobCostingPunchDataRecordStatus.Processed, sqlConn, sqlTran);
                  

                    //for overflow cases, create the job punch at 12AM
                    if (IsPassEndOfDay())
                    {
                        // if not NJ, add time for remainder of day
                        if (!OutOfBuilding)
                        {
                            m_calcArray.AddTimeAtEmpJob(CurrentPunch.BadgeNo,
                                                         CurrentJobCode,
                                                         GetTaskId(CurrentJobCode),
                                                        JobDate,
                                                        JobStartDateTime,
                                                        new TimeSpan(0),
                                                        sqlConn,
                                                        sqlTran);
                            UpdatePunchRecordJCFlag(PreviousPunch, (int)JobCostingPunchDataRecordStatus.Missmatched, sqlConn, sqlTran);
                        }
                        // indicate we are in next day
                        FirstJobOfTheDay = true;
                        // now save state,
                        SaveCurrentPunchState();
                        // recalculate end of day
                        CalculateAndSetEndOfDay();
                        CurrentState = PunchDataProcessState.InJob;
                    }
                    return;
                }

                // A different code, or an NC-type open code, closes the current interval.
                Process_OutJob(sqlConn, sqlTran);
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }
        /// <summary>
        /// First accepted punch of a run: starts out of the building as the day's first job and
        /// opens an interval at this punch. The opener is Missmatched until later punches settle
        /// it. SaveCurrentPunchState must run before CalculateAndSetEndOfDay, which reads the start
        /// time it sets.
        /// </summary>
        private void Process_Start(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                OutOfBuilding = true;
                FirstJobOfTheDay = true;
                SaveCurrentPunchState();
                CurrentState = PunchDataProcessState.InJob;
                CalculateAndSetEndOfDay();
                // Zeroes the calculated totals of the punch's workday so this run rebuilds them.
                this.DeleteCalculatedTotalsFor_EmpDay(CurrentEmployeeKey, this.JobDate, sqlConn, sqlTran);
                UpdatePunchRecordWTFlag(CurrentJobPunchRecord, (int)PelmeviaTimePunchDataRecordStatus.Ready, sqlConn, sqlTran);
                this.UpdatePunchRecordJCFlag(CurrentJobPunchRecord, (int)JobCostingPunchDataRecordStatus.Missmatched, sqlConn, sqlTran);
            }
            catch (Exception excp)
            {
                HandleException(excp);
                throw excp;
            }
        }

        // using member variables that know about the current employee, we will assign the member variables to the correct values
        private bool PopulateMembers(string sBadge)
        {
            // Returns false for an empty badge, for an active employee lookup that fails or
            // throws, and for a group lookup that fails or throws. The employee is reloaded only
            // for a new badge and the group and schedule only for a new group id. On false it
            // stamps the badge's punches in a separate transaction of its own.
            bool bRet = true;
            if (sBadge.Length > 0)
            {
                if (m_CurrentEmployee == null)
                {
                    m_CurrentEmployee = new WtEmployee();
                }
                if (m_CurrentEmployee.BadgeNo != sBadge)
                {
                    try
                    {
                        m_CurrentEmployee.ClearKeys();
                        m_CurrentEmployee.AddKeyField(WtEmployee.KeyNames.SCHEMA_BADGENO);
                        m_CurrentEmployee.BadgeNo = sBadge;
                        m_CurrentEmployee.AddKeyField(WtEmployee.KeyNames.SCHEMA_RECORDSTATUS);
                        m_CurrentEmployee.RecordStatus = (int)RecordStatus.Active;
                        if (!m_CurrentEmployee.Retrieve())
                        {
                            bRet = false;
                        }
                    }
                    catch
                    {
                        bRet = false;
                    }
                }
                if (m_CurrentGroup == null)
                {
                    m_CurrentGroup = new WtGroups();
                }
                if (m_CurrentGroup.GrpId != m_CurrentEmployee.GroupId)
                {
                    try
                    {
                        m_CurrentGroup.ClearKeys();
                        m_CurrentGroup.AddKeyField(WtGroups.KeyNames.SCHEMA_GRPID);
                        m_CurrentGroup.GrpId = m_CurrentEmployee.GroupId;
                        if (m_CurrentGroup.Retrieve())
                        {
                            m_GroupSchedule = new GroupFuncs();
                            // The group's seven start and seven end fields are loaded as the
                            // weekly schedule, then defaults are applied.
                            m_GroupSchedule.LoadScheduleIntoArray(m_CurrentGroup.GrpStart1, m_CurrentGroup.GrpStart2, m_CurrentGroup.GrpStart3, m_CurrentGroup.GrpStart4, m_CurrentGroup.GrpStart5, m_CurrentGroup.GrpStart6, m_CurrentGroup.GrpStart7, m_CurrentGroup.GrpEnd1, m_CurrentGroup.GrpEnd2, m_CurrentGroup.GrpEnd3, m_CurrentGroup.GrpEnd4, m_CurrentGroup.GrpEnd5, m_CurrentGroup.GrpEnd6, m_CurrentGroup.GrpEnd7);
                            m_GroupSchedule.SetDefaultValuesScheduleArray();
                        }
                        else
                        {
                            bRet = false;
                        }
                    }
                    catch
                    {
                        bRet = false;
                    }
                }
            }
            else
            {
                bRet = false;
            }

            if (!bRet)
            {
                // flag the unprocessed punches of this badge with an error code so they are not processed as an employee's punches.
                // then if the badge is set up in another employee record, processing tasks can process.
                SqlConnection sqlConn = null;
                SqlTransaction sqlTran = null;
                try
                {
                    sqlConn = WtDbConnectionMgr.GetSqlConnection();
                    sqlTran = sqlConn.BeginTransaction();
                    // The key fields are the Unprocessed status and the badge, so the update
                    // reaches every unprocessed punch of this badge; ErrorCode is assigned after
                    // ClearDirty and is the value written.
                    WtPunchData wtpdata = new WtPunchData();
                    wtpdata.AddKeyField(WtPunchData.KeyNames.SCHEMA_JOBCOSTSTATUS);
                    wtpdata.JobCostingStatus = (int)JobCostingPunchDataRecordStatus.Unprocessed;
                    wtpdata.AddKeyField(WtPunchData.KeyNames.SCHEMA_BADGENO);
                    wtpdata.BadgeNo = sBadge;
                    wtpdata.ClearDirty();
                    wtpdata.ErrorCode = (int)DiscrepancyRule.Errors.BadgeNotInEmployee;
                    wtpdata.Update(sqlConn, sqlTran);
                    sqlTran.Commit();
                }
                catch (Exception exc)
                {
                    bRet = false;
                    // A failure here is logged with its message only and the method still returns
                    // false.
                    if (sqlTran != null) sqlTran.Rollback();
                    PelmeviaLogger.Log(WtLogLevel.Error, "PunchDataRules->Populdate Members exception: " + exc.Message);
                }
                finally
                {
                    if (sqlConn != null)
                    {
                        sqlConn.Close();
                    }
                }
            }
            return bRet;
        }
        /// <summary>
        /// Processes every punch of the badge whose timestamp lies between dtStart and dtEnd, both
        /// included, in one transaction. m_CurrentEmployee must already hold this badge's employee,
        /// as PopulateMembers leaves it.
        /// </summary>
        private void ProcessEmployeePunches(string sBadge, int nOffsetMinutesa1, DateTime dtStart, int nOffsetMinutesa2, DateTime dtEnd)
        {
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            try
            {
                Log(WtLogLevel.Debug, "PunchDataRules ProcesEmployeePunches()..start");

                CurrentEmployeeKey = m_CurrentEmployee.EmpKey;

                // get punch interval as intialized in user options
                DiscrepancyRule.db_GetPunchInterval();

                // get the punch records to process.
                WtSqlSelect sql = new WtSqlSelect();
                sql.AddFromTable(WtPunchData.TableName);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_BADGENO );
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_ERRORCODE);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_HASERROR);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_INOUT);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_JOBCODE);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_JOBCOSTSTATUS);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_PUNCHKEY );
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP );
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_RECORDTIMESTAMP);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_SOURCE);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_STATUS);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_WASPTIMESTATUS );
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_TIMEZONE);
                sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_UTCTIME);

                sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_BADGENO, "=", sBadge, true);
                DateTime dtPunchStart = dtStart;
                DateTime dtPunchEnd = dtEnd;
                sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, ">=", dtPunchStart);
                sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, "<=", dtPunchEnd);
                // Ordering by UTC time keeps the sequence chronological across time zones, while
                // spans and day boundaries below are measured on PunchTimestamp.
                sql.SetOrderBy(WtPunchData.KeyNames.SCHEMA_UTCTIME + " ASC ");
            

                WtSqlResults results = sql.ExecuteSql();
                WtPunchData[] punchs = WtPunchData.PopulateArray(results);

                DiscrepancyRule discClass = new DiscrepancyRule();
                
                // Resets the state machine, calculated set and duplicate tracking so nothing
                // carries over from a previous employee or window.
                CurrentState = PunchDataProcessState.Start;
                m_calcArray = new CalculatedEmpJobDateSet();
                bool bFound = false;
                PreviousPunch = null;
                BeginingOfDupes = null;
                InDupeBlock     = false;
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                // Every write in the loop, including calculated time booked through m_calcArray,
                // shares this transaction and commits or rolls back together.
                sqlTran = sqlConn.BeginTransaction();
                for (int nCount = 0; nCount < punchs.Length; nCount++)
                {
                    CurrentPunch = punchs[nCount];
                    discClass.CurrentPunch = CurrentPunch;
                    discClass.PreviousPunch = PreviousPunch;
                    // A true result means the punch failed a discrepancy check: it never reaches
                    // the state machine and PreviousPunch is not advanced, and the next iteration
                    // resets the checker's previous punch from PreviousPunch.
                    if (discClass.RunPunchRecordThroughDiscrepancyChecks(sqlConn, sqlTran))
                    {
                        discClass.PreviousPunch = CurrentPunch;
                    }
                    else // we passed all discrepancy checks. Finish processing
                    {
                        // are we in the middle of a dupe block
                        if (BeginingOfDupes != null)
                        {
                            // Inside a burst, the earlier punch is flagged PunchDuplication and
                            // set back to Unprocessed. Example with a 2 minute interval and
                            // punches 8:00, 8:01 and 8:05: 8:00 opens the burst and is skipped,
                            // 8:01 flags 8:00, and since 8:05 lies 5 minutes from the burst start
                            // the burst ends and 8:01 goes on to the state machine.
                            TimeSpan span = CurrentPunch.PunchTimestamp - BeginingOfDupes.PunchTimestamp;
                            if (span < DiscrepancyRule.GetPunchInterval())
                            {
                                DiscrepancyRule.UpdatePunchRecordErrorFlag(PreviousPunch, (int)PunchData_ErrorStatus.Error, (int)DiscrepancyRule.Errors.PunchDuplication, sqlConn, sqlTran);
                                UpdatePunchRecordJCFlag(PreviousPunch, (int)JobCostingPunchDataRecordStatus.Unprocessed, sqlConn, sqlTran);
                                // When the burst's punch is the last one in the array, the burst
                                // state is left as is and the punch is processed.
                                if (nCount + 1 < punchs.Length)
                                {
                                    WtPunchData next = punchs[nCount + 1];
                                    TimeSpan Nextspan = next.PunchTimestamp - BeginingOfDupes.PunchTimestamp;
                                    if (Nextspan < DiscrepancyRule.GetPunchInterval())
                                    {
                                        PreviousPunch = CurrentPunch;
                                        continue;
                                    }
                                    else
                                    {
                                        BeginingOfDupes = null;
                                        InDupeBlock = false;
                                    }
                                }
                            }
                            else // we are not.
                            {
                                // A punch beyond the interval ends the burst and is processed
                                // normally; in this iteration it cannot open a new burst, because
                                // the check against the next punch is in the else branch.
                                BeginingOfDupes = null;
                                InDupeBlock = false;
                            }
                        }
                        else if (nCount + 1 < punchs.Length)
                        {
                            WtPunchData next = punchs[nCount + 1];
                            TimeSpan span = next.PunchTimestamp - CurrentPunch.PunchTimestamp;
                            if (span < DiscrepancyRule.GetPunchInterval())
                            {
                                // Only a punch outside an open burst can start one; the started
                                // punch is held back until the burst resolves.
                                if (!InDupeBlock)
                                {
                                    BeginingOfDupes = CurrentPunch;
                                    PreviousPunch = CurrentPunch;
                                    InDupeBlock = true;
                                    continue;
                                }
                            }
                        }
                            
                        switch (CurrentState)
                        {
                            case PunchDataProcessState.Start:
                                Process_Start(sqlConn, sqlTran);
                                break;
                            case PunchDataProcessState.OutJob:
                                Process_OutJob(sqlConn, sqlTran);
                                break;
                            case PunchDataProcessState.InJob:
                                Process_InJob(sqlConn, sqlTran);
                                break;
                            default:
                                SaveCurrentPunchState();
                                break;
                        }
                        // PreviousPunch advances only for punches that reached the state machine.
                        PreviousPunch = CurrentPunch;
                        bFound = true;
                    }
                }

                // Process_EndOfPunches needs the opener that Process_Start sets, so it runs only
                // when at least one punch got through.
                if (bFound)
                {
                    Process_EndOfPunches(sqlConn, sqlTran);
                }
                sqlTran.Commit();
            }
            catch (Exception excp)
            {
                // Rolls back all of the employee window's writes; the error is logged and not
                // rethrown.
                if (sqlTran != null) sqlTran.Rollback();
                HandleException(excp);
            }
            finally
            {
                if (sqlConn != null)
                {
                    sqlConn.Close();
                }
            }

            Log(WtLogLevel.Debug, "PunchDataRules ProcesEmployeePunches()..end");
        }
        /// <summary>
        /// Processes one badge over the span of its eligible punches: the earliest and latest,
        /// converted to the employee's base time zone, are widened to the start of the earliest
        /// punch's workday and the end of the latest punch's workday.
        /// </summary>
        private void ProcessNewPunches(string sBadgeNo)
        {
            try
            {
                if (PopulateMembers(sBadgeNo))
                {
                    Log(WtLogLevel.Debug, "PunchDataRules ProcesNewPunches()..start");

                    DateTime minPunch = DateTime.MinValue;
                    DateTime maxPunch = DateTime.MinValue;
                    bool bMatch = GetMinMax(sBadgeNo, ref minPunch, ref maxPunch);
                    // The year checks keep DateTime.MinValue and MaxValue out of the schedule
                    // lookups.
                    if (bMatch && minPunch.Year > 1900 && maxPunch.Year > 1900)
                    {
                        DateTime dt = minPunch;
                        CalculateShiftDayRange(dt);
                        DateTime dtStart = GetWorkDayStart(dt);
                        DateTime dt2 = maxPunch;
                        CalculateShiftDayRange(dt2);
                        DateTime dtEnd = GetWorkDayEnd(dt2);
                        ProcessEmployeePunches(sBadgeNo, 0, dtStart, 0, dtEnd);
                    }
                }
            }
            catch (Exception excp)
            {
                HandleException(excp);
            }
            Log(WtLogLevel.Debug, "PunchDataRules ProcesNewPunches()..end");
        }

        /// <summary>
        /// Collects the earliest and latest eligible punch of the badge: still Unprocessed, newer
        /// than the m_nMaxLookBackDays cutoff, and with an error code below PunchDuplication or
        /// null. Each timestamp is converted from its stored zone to the employee's base zone. The
        /// zone indexer throws KeyNotFoundException for a name it does not hold. The method returns
        /// false when no row matches.
        /// </summary>
        private bool GetMinMax(string sBadgeNo, ref DateTime dtMin, ref DateTime dtMax)
        {
            bool ret = false;
            WtSqlSelect sql = new WtSqlSelect();
            sql.AddFromTable(WtPunchData.TableName);
            sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP);
            sql.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_TIMEZONE);
            sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_BADGENO, "=", sBadgeNo, true);
            sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_JOBCOSTSTATUS, "=", (int)JobCostingPunchDataRecordStatus.Unprocessed);
            // The cutoff is sent as a yyyy-MM-dd string, so it falls at midnight of that date.
            sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, ">", DateTime.Now.AddDays(-m_nMaxLookBackDays).ToString("yyyy-MM-dd"));
            string sErrorCLause = "(" + WtPunchData.KeyNames.SCHEMA_ERRORCODE + "<" + ((int)DiscrepancyRule.Errors.PunchDuplication).ToString();
            sErrorCLause += " or " + WtPunchData.KeyNames.SCHEMA_ERRORCODE + " is  null)";
            sql.AddWhereCriteria(sErrorCLause);

            WtSqlResults results = sql.ExecuteSql();
            dtMax = DateTime.MinValue;
            dtMin = DateTime.MaxValue;
            IDictionary<string, Utility.TimeZoneInfo.TimeZoneInformation> od = Utility.TimeZoneInfo.GetStaticTimeZones();
            for (int ii = 0; ii < results.RowCount; ii++)
            {
                string zone = results.GetValueAsString(WtPunchData.KeyNames.SCHEMA_TIMEZONE, ii);
                DateTime dt = results.GetValueAsDateTime(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, ii);
                DateTime dtConvert = Utility.TimeZoneInfo.ConvertTimeZoneToTimeZone(dt, od[zone], od[m_CurrentEmployee.BaseTimeZone]);
                if (dtConvert < dtMin)
                {
                    dtMin = dtConvert;
                }
                if (dtConvert > dtMax)
                {
                    dtMax = dtConvert;
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Reprocesses the single workday containing the given time; ProcessEmployeePunches selects
        /// by badge and time only, so punches in that day are run again whatever their status.
        /// </summary>
        public void ProcessNewPunches( string sBadge, DateTime dtPunchDateTime)
        {
            try
            {
                if (!PopulateMembers(sBadge))
                {
                    return;
                }
                CalculateShiftDayRange(dtPunchDateTime);
                DateTime dtStart = GetWorkDayStart( dtPunchDateTime );
                DateTime dtEnd = GetWorkDayEnd(dtPunchDateTime);
                ProcessEmployeePunches(sBadge, 0, dtStart, 0, dtEnd);
            }
            catch (Exception excp)
            {
                HandleException(excp);
            }
        }

        /// <summary>
        /// For each distinct badge with unprocessed punches inside the look-back, walks its
        /// eligible punches in UTC order and processes the workday of each, skipping later punches
        /// up to that workday's end. Example: Monday 08:00 processes Monday's workday, Monday 17:00
        /// before its end is skipped, and a punch after the end starts the next workday.
        /// </summary>
        public void ProcessNewPunches()
        {
            try
            {
                WtSqlSelect sql = new WtSqlSelect();
                sql.AddFromTable(WtPunchData.TableName);
                sql.AddSelectColumn("DISTINCT " + WtPunchData.KeyNames.SCHEMA_BADGENO);
                sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_JOBCOSTSTATUS, "=", ((int)JobCostingPunchDataRecordStatus.Unprocessed).ToString());
                // The badge query keeps the time of day of Now, while the per-badge query at dtEnd
                // below starts from midnight of Today minus the same number of days.
                DateTime dtStart = DateTime.Now.AddDays((-NumberOfDaysToLookBack));
                sql.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, ">", dtStart);

                WtSqlResults results = sql.ExecuteSql();
                IDictionary<string, Utility.TimeZoneInfo.TimeZoneInformation> od = Utility.TimeZoneInfo.GetStaticTimeZones();
                for (int ii = 0; ii < results.GetRowCount(); ii++)
                {
                    string sBadgeNo = results.GetValueAsString(WtPunchData.KeyNames.SCHEMA_BADGENO, ii).Trim();
                    // Badges for which this returns false are skipped after their punches have
                    // been stamped with the badge error.
                    if (PopulateMembers(sBadgeNo))
                    {
                        DateTime dtEnd = DateTime.Today - new TimeSpan(NumberOfDaysToLookBack, 0, 0, 0);
                        WtSqlSelect sel = new WtSqlSelect();
                        sel.AddFromTable(WtPunchData.TableName);
                        sel.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP);
                        sel.AddSelectColumn(WtPunchData.KeyNames.SCHEMA_TIMEZONE);
                        sel.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_BADGENO, "=", sBadgeNo, true);
                        sel.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_JOBCOSTSTATUS, "=", (int)JobCostingPunchDataRecordStatus.Unprocessed);
                        sel.AddWhereCriteria(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, ">", dtEnd);
                        string sErrorCLause = "(" + WtPunchData.KeyNames.SCHEMA_ERRORCODE + "<" + ((int)DiscrepancyRule.Errors.PunchDuplication).ToString();
                        sErrorCLause += " or " + WtPunchData.KeyNames.SCHEMA_ERRORCODE + " is  null)";
                        sel.AddWhereCriteria(sErrorCLause);
                        sel.SetOrderBy( WtPunchData.KeyNames.SCHEMA_UTCTIME);
                        WtSqlResults res = sel.ExecuteSql();
                        int jj = 0;
                        while (jj < res.RowCount)
                        {
                            DateTime dt = res.GetValueAsDateTime(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, jj);
                            string zone = res.GetValueAsString(WtPunchData.KeyNames.SCHEMA_TIMEZONE, jj);
                            Log(WtLogLevel.Debug, "Each Punch: " + dt.ToString());
                            // The schedule lookups use the punch time converted to the employee's
                            // base zone.
                            dt = Utility.TimeZoneInfo.ConvertTimeZoneToTimeZone(dt, od[zone], od[m_CurrentEmployee.BaseTimeZone]);
                            CalculateShiftDayRange(dt);
                            DateTime dtStartShift = GetWorkDayStart(dt);
                            DateTime dtEndShift = GetWorkDayEnd(dt);
                            Log(WtLogLevel.Debug, "Start: " + dtStartShift.ToString());
                            Log(WtLogLevel.Debug, "End: " + dtEndShift.ToString());
                            // This overload realigns the schedule itself and runs its own
                            // transaction, so each workday commits or rolls back on its own.
                            ProcessNewPunches(sBadgeNo, dt);
                            jj++;
                            if (jj < res.RowCount)
                            {
                                dt = res.GetValueAsDateTime(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, jj);
                                zone = res.GetValueAsString(WtPunchData.KeyNames.SCHEMA_TIMEZONE, jj);
                                dt = Utility.TimeZoneInfo.ConvertTimeZoneToTimeZone(dt, od[zone], od[m_CurrentEmployee.BaseTimeZone]);
                                // Advances past every punch that ends on or before dtEndShift and
                                // stops at the first one after it, which the outer loop then
                                // processes.
                                while (dt <= dtEndShift && jj < res.RowCount)
                                {
                                    // move our next pointer to next row box.
                                    jj++;
                                    Log(WtLogLevel.Debug, "Skiped: " + dt.ToString());
                                    if (jj < res.RowCount)
                                    {
                                        dt = res.GetValueAsDateTime(WtPunchData.KeyNames.SCHEMA_PUNCHTIMESTAMP, jj);
                                        zone = res.GetValueAsString(WtPunchData.KeyNames.SCHEMA_TIMEZONE, jj);
                                        dt = Utility.TimeZoneInfo.ConvertTimeZoneToTimeZone(dt, od[zone], od[m_CurrentEmployee.BaseTimeZone]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception excp)
            {
                HandleException(excp);
            }
        }
        /// <summary>
        /// Creates a WaspTimeRules instance and runs its ProcessNewPunches only while
        /// CanReProcessPelmeviaTime is true, which it is not by default; errors are logged and not
        /// thrown.
        /// </summary>
        private void PelmeviaTimeRulesWrapper_Do_ReProcess()
        {
            try
            {
                WaspTimeRules wt = new WaspTimeRules();
                if (CanReProcessPelmeviaTime) // only run when we say so
                {
                    wt.ProcessNewPunches();
                }
            }
            catch (Exception excp)
            {
                HandleException(excp);
            }
        }
        #endregion

    }
}
