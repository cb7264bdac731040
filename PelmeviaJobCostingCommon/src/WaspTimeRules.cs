/*
 * Turns raw clock punches into timecard minutes and pay totals, one employee at a time.
 * PopulateMembers caches the employee, group, group template, schedule and globals in fields, and
 * the processing methods call it before they read those fields. ProcessNewPunches copies
 * unprocessed punch_data rows into attendance_punches under the work day each one belongs to and
 * commits. It then runs ProcessEmployee week by week, refreshes approvals and calls
 * ProcessPayPeriodTotals. ProcessEmployee types each day's punches, applies the group's in, out,
 * grace, buffer, rounding and break rules, then runs Overtime and WeeklyTotals in its own
 * transaction. PayPeriodTotals reuses the employee and group fields left by earlier calls.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Diagnostics;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using CyvaVik; // for groupFuncs
using Pelmevia.Utility;
using TimeZoneInfo = Pelmevia.Utility.TimeZoneInfo;

namespace Pelmevia.JobCostingCommon
{
    /// <summary>
    /// One instance keeps its cached records between calls, so a call for a different employee
    /// reloads only what changed. Every method reads and writes the same fields, so two calls
    /// running on one instance at the same time would overwrite each other's employee and group.
    /// </summary>
    public class WaspTimeRules
    {
        /// <summary>
        /// Current employee record. It doubles as a cache: PopulateMembers skips the query when the
        /// badge or key equals the one already held. After a failed lookup it sets this field to
        /// null, so the next call starts with a new record.
        /// </summary>
        private WtEmployee m_dbEmp;
        /// <summary>
        /// Group of the current employee. Its rule fields drive ProcessEmployee,
        /// CalculateMinuteSpan, CheckAutomaticDeductions, Overtime and the totals: in and out
        /// limits, grace, buffers, rounding, break and meal pay codes, and overtime thresholds. It
        /// is reloaded only when the employee's group id differs from the one held.
        /// </summary>
        private WtGroups m_dbGroup;
        /// <summary>
        /// group_template rows of the current group in template order. DeterminePunchType walks
        /// them to decide which break or meal an inner punch belongs to.
        /// </summary>
        private WtSqlResults m_dbGroupTemplate;
        /// <summary>
        /// Weekly schedule built from the group's seven start and seven end times.
        /// ProcessNewPunches aligns it to a week and asks it which work day a punch belongs to.
        /// </summary>
        private GroupFuncs m_GroupSchedule;
        /// <summary>
        /// Whole Templates table, loaded once per instance. PopulateMembers fails with -3 when the
        /// table is empty.
        /// </summary>
        private WtSqlResults m_dbTemplates;
        /// <summary>
        /// Global settings. Sys1stDay, the first day of the week with Sunday as 0, feeds
        /// GetDayNumber and PayPeriodTotals. The public GetDayNumber and GetShift overloads replace
        /// this object with a freshly retrieved one.
        /// </summary>
        private WtGlobals m_dbGlobals;
        /// <summary>
        /// First punch time of each day that has punches, filled by ProcessEmployee starting at
        /// slot 0. PopulateMembers resets all seven slots to a fixed default date on every call.
        /// </summary>
        private DateTime[] m_dtPunchIns;
        /// <summary>
        /// Look-back window in days for GetMinMax. The constructor reads it from the Options
        /// registry value, with 90 as the default.
        /// </summary>
        private int m_nMaxLookBackDays;

        /// <summary>
        /// IN and OUT select the scheduled start or the scheduled end in GetShift and
        /// ProcessEmployee.
        /// </summary>
        private static int IN = 0;
        private static int OUT = 1;

        /// <summary>
        /// Values stored in tc_type. A day's first punch is ShiftIn, and when the count is even its
        /// last punch is ShiftOut. Inner punches come in out/in pairs. Each out value (3, 5, 7, 9)
        /// is what ProcessEmployee reads to pick the pay rules for its pair.
        /// </summary>
        private enum PunchType
        {
            ShiftIn = 1,
            ShiftOut = 2,
            Meal1Out = 3,
            Meal1In = 4,
            Break1Out = 5,
            Break1In = 6,
            Meal2Out = 7,
            Meal2In = 8,
            Break2Out = 9,
            Break2In = 10
        }
        /// <summary>
        /// Template types stored in group_template. Each value equals the PunchType of the matching
        /// out punch, so Meal1 = 3 = Meal1Out and Break2 = 9 = Break2Out.
        /// </summary>
        private enum TemplateType
        {
            Break1 = 5,
            Meal1 = 3,
            Break2 = 9,
            Meal2 = 7
        }

        /// <summary>
        /// Only installs the logger and reads the look-back setting. No records are loaded until
        /// PopulateMembers runs.
        /// </summary>
        public WaspTimeRules()
        {
            // Routes PunchDataRules.Log to WaspLogger.Log, so every later log call in this class
            // reaches the same logger.
            PunchDataRules.SetLogger(new WaspLoggerDelegate(WaspLogger.Log));
            PunchDataRules.Log(WtLogLevel.trace, "WaspTimeRules");

            //get the max days look back
            m_nMaxLookBackDays = WaspRegistry.GetRegistryValueAsInt("Options", "MaxDaysLookBack", 90);
        }

        /// <summary>
        /// Returns 0 on success, -1 when no employee is found, -2 when no group is found, and -3
        /// for missing globals, an invalid key or missing templates. Cached records are loaded
        /// again only when the badge, key or group changes, or after a failed employee lookup.
        /// </summary>
        private int PopulateMembers(string sBadgeNumber, decimal dEmpKey, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            int nRet = 0;

            PunchDataRules.Log(WtLogLevel.trace, "Populate Members for (Badge or emp_key):" + sBadgeNumber + " : " + dEmpKey.ToString());
            // Exceptions from any retrieve or query are logged and rethrown. The early returns
            // report failures through the return code instead.
            try
            {
                // The punch-in slots are reset before anything else, so they are cleared even when
                // the call fails later on.
                m_dtPunchIns = new DateTime[7]; //store up to 7 punch ins
                for (int nJ = 0; nJ < 7; nJ++)
                    m_dtPunchIns[nJ] = new DateTime(1900, 1, 1, 0, 0, 0);

                // Globals are retrieved only while the field is null, and later calls reuse the
                // same object.
                if (m_dbGlobals == null)
                {
                    m_dbGlobals = new WtGlobals();
                    if (!m_dbGlobals.Retrieve())
                    {
                        PunchDataRules.Log(WtLogLevel.error, "Populate Members: Failed to load Globals.");
                        nRet = -3;
                        return nRet;
                    }
                }

                // The employee object is created once and then re-keyed, so a cached match below
                // saves a database round trip.
                if (m_dbEmp == null)
                    m_dbEmp = new WtEmployee();

                bool bFound = false;
                // A badge number takes priority over dEmpKey. A badge lookup matches active
                // employees only.
                if (sBadgeNumber.Length > 0)
                {
                    // A badge equal to the cached one counts as found and skips the retrieve. Any
                    // other badge rebuilds the keys.
                    if (sBadgeNumber != m_dbEmp.BadgeNo)
                    {
                        // The key list is cleared and rebuilt, so the retrieve matches on badge,
                        // status "A" and record status 1 and not on a key left over from an
                        // emp-key lookup.
                        m_dbEmp.ClearKeys();
                        m_dbEmp.AddKeyField(WtEmployee.FIELD_BADGE_NO);
                        m_dbEmp.BadgeNo = sBadgeNumber;
                        m_dbEmp.AddKeyField(WtEmployee.FIELD_STATUS);
                        m_dbEmp.Status = "A";
                        m_dbEmp.AddKeyField(WtEmployee.FIELD_RECORD_STATUS);
                        m_dbEmp.RecordStatus = 1;
                    }
                    else
                        bFound = true;
                }
                else
                {
                    // decimal.MinusOne means no key. With an empty badge and no key, the call
                    // fails with -3 before it touches the database.
                    if (dEmpKey != decimal.MinusOne) //invalid employee key
                    {
                        // A key equal to the cached EmpKey reuses the record. Otherwise the lookup
                        // keys on emp key and record status 1. Unlike the badge path, it does not
                        // require status "A".
                        if (dEmpKey != m_dbEmp.EmpKey) //not set
                        {
                            m_dbEmp.ClearKeys();
                            m_dbEmp.AddKeyField(WtEmployee.FIELD_EMP_KEY);
                            // The decimal key is cast to int for the record. Every shown caller
                            // passes an int or decimal.MinusOne.
                            m_dbEmp.EmpKey = (int)dEmpKey;
                            m_dbEmp.AddKeyField(WtEmployee.FIELD_RECORD_STATUS);
                            m_dbEmp.RecordStatus = 1;
                        }
                        else
                            bFound = true;
                    }
                    else
                    {
                        PunchDataRules.Log(WtLogLevel.error, "Populate Menbers Invalid badge number and/ot employee number passed in.");
                        nRet = -3;
                        return nRet;
                    }
                }

                // The retrieve uses the caller's connection and transaction, and
                // ProcessNewPunches() passes null for both. A miss returns -1 and drops the cached
                // record.
                if (!bFound)
                    if (!m_dbEmp.Retrieve(sqlConn, sqlTran))
                    {
                        PunchDataRules.Log(WtLogLevel.error, "Populate Members unable to find BadgeNo = " + sBadgeNumber);
                        m_dbEmp = null;
                        nRet = -1;
                        return nRet;
                    }

                if (m_dbGroup == null)
                    m_dbGroup = new WtGroups();

                // The group, and the templates and schedule derived from it, are reloaded only
                // when the group id changes.
                if (m_dbGroup.GrpId != m_dbEmp.GroupId)
                {
                    m_dbGroup.ClearKeys();
                    m_dbGroup.AddKeyField(WtGroups.FIELD_GRP_ID);
                    m_dbGroup.GrpId = m_dbEmp.GroupId;
                    // Unlike the employee lookup, the group and template queries run without the
                    // caller's transaction.
                    if (!m_dbGroup.Retrieve())
                    {
                        PunchDataRules.Log(WtLogLevel.error, "Populate Members unable to find GroupId = " + m_dbEmp.GroupId);
                        nRet = -2;
                        return nRet;
                    }

                    // Template rows are ordered by template order because DeterminePunchType
                    // assigns break and meal types by walking them in sequence.
                    WtSqlSelect sqlStmt = new WtSqlSelect();
                    sqlStmt.AddFromTable("group_template");
                    sqlStmt.AddSelectColumn("*");
                    sqlStmt.AddWhereCriteria(WtGroupTemplate.FIELD_GROUP_ID, "=", m_dbEmp.GroupId);
                    sqlStmt.SetOrderBy(WtGroupTemplate.FIELD_TEMPLATE_ORDER);
                    m_dbGroupTemplate = sqlStmt.ExecuteSql();
                    // A group with no template rows cannot classify inner punches, so the call
                    // fails with -3.
                    if (m_dbGroupTemplate.RowCount == 0)
                    {
                        PunchDataRules.Log(WtLogLevel.error, "Populate Menbers unable to find Template for group: " + m_dbEmp.GroupId);
                        nRet = -3;
                        return nRet;
                    }

                    // The schedule takes the seven start times and then the seven end times.
                    // SetDefaultValuesScheduleArray runs right after loading, before any day
                    // lookup.
                    m_GroupSchedule = new GroupFuncs();
                    m_GroupSchedule.LoadScheduleIntoArray(m_dbGroup.GrpStart1, m_dbGroup.GrpStart2, m_dbGroup.GrpStart3,
                        m_dbGroup.GrpStart4, m_dbGroup.GrpStart5, m_dbGroup.GrpStart6, m_dbGroup.GrpStart7,
                        m_dbGroup.GrpEnd1, m_dbGroup.GrpEnd2, m_dbGroup.GrpEnd3, m_dbGroup.GrpEnd4, m_dbGroup.GrpEnd5,
                        m_dbGroup.GrpEnd6, m_dbGroup.GrpEnd7);
                    m_GroupSchedule.SetDefaultValuesScheduleArray();
                }

                // Templates are read once, and later calls keep the first result.
                if (m_dbTemplates == null)
                {
                    WtSqlSelect sqlStmt = new WtSqlSelect();
                    sqlStmt.AddFromTable("Templates");
                    sqlStmt.AddSelectColumn("*");
                    m_dbTemplates = sqlStmt.ExecuteSql();
                    if (m_dbTemplates.RowCount == 0)
                    {
                        PunchDataRules.Log(WtLogLevel.error, "Populate Members unable to find GroupId = " + m_dbEmp.GroupId);
                        nRet = -3;
                        return nRet;
                    }
                }
            }
            catch (Exception exc)
            {
                PunchDataRules.Log(WtLogLevel.error, "Populate Members exception: " + exc.Message);
                throw exc;
            }

            PunchDataRules.Log(WtLogLevel.trace, "End Populate Members");

            return nRet;
        }

        /// <summary>
        /// Batch entry point. It finds every badge that has punch_data rows with wasptime status 1
        /// and processes each one. It returns the value from the last badge that passed
        /// PopulateMembers, or 0 when none did.
        /// </summary>
        public int ProcessNewPunches()
        {
            PunchDataRules.Log(WtLogLevel.debug, "ProcessNewPunches()..start");
            int nRet = 0;
            
            try
            {
                // No connection or transaction is passed, so this query and the lookups below run
                // outside the per-badge transactions.
                WtSqlSelect sqlStmt = new WtSqlSelect();
                sqlStmt.AddFromTable("punch_data");

                // DISTINCT yields one row per badge, even when a badge has many new punches.
                sqlStmt.AddSelectColumn("DISTINCT " + WtPunchData.FIELD_BADGE_NO);
                sqlStmt.AddWhereCriteria(WtPunchData.FIELD_WASPTIME_STATUS, "=", 1);
                WtSqlResults rsPunchData = sqlStmt.ExecuteSql();
                
                for (int nJ = 0; nJ < rsPunchData.GetRowCount(); nJ++)
                {
                    // Badges are trimmed before the lookup, so padded values still match the
                    // employee's badge.
                    string sBadgeNo = rsPunchData.GetValueAsString( WtPunchData.FIELD_BADGE_NO , nJ).Trim();
                    // This call loads m_dbEmp before GetMinMax runs, because GetMinMax needs the
                    // employee's base time zone.
                    if (PopulateMembers(sBadgeNo, decimal.MinusOne, null, null) < 0)
                        PunchDataRules.Log(WtLogLevel.debug, "ProcessNewPunches(1, 2, 3)..PopulateMembers fail");
                    else
                    {
                        // GetMinMax overwrites both values, and only dtMax is used: it becomes
                        // dtEnd of the overload, which bounds the weekly loop. If no new punch
                        // falls inside the look-back window, dtMax stays DateTime.MinValue and
                        // only the first affected week is processed.
                        DateTime dtMin = DateTime.MaxValue;
                        DateTime dtMax = DateTime.MinValue;
                        GetMinMax(sBadgeNo, ref dtMin, ref dtMax);
                        // nRet is overwritten for each badge, so a result from an earlier badge is
                        // not kept.
                        nRet = ProcessNewPunches(sBadgeNo, dtMin, dtMax);
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch sits outside the loop, so any exception stops the remaining badges
                // after it is logged and rethrown.
                PunchDataRules.Log(WtLogLevel.debug, "ProcessNewPunches()..end..throw exception" + ex.ToString());
                throw ex;
            }


            PunchDataRules.Log(WtLogLevel.debug, "ProcessNewPunches()..end");
            return nRet;
        }

        /// <summary>
        /// Called from scan and exports when reading incoming punches.
        /// </summary>
        /// <param name="sBadgeNo"></param>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        /// <returns></returns>
        public int ProcessNewPunches(string sBadgeNo, DateTime dtStart, DateTime dtEnd)
        {
            PunchDataRules.Log(WtLogLevel.debug, "ProcessNewPunches(1, 2, 3)..start" + sBadgeNo + " start:end " + dtStart.ToString()+" : "+ dtEnd.ToString());
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;

            try
            {
                // One connection and transaction cover the copy into attendance_punches and the
                // status updates, so a failure rolls both back.
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                // earliest punch date/time
                DateTime dtMin = DateTime.MaxValue;

                // PopulateMembers runs inside the transaction. When the batch caller already
                // loaded this badge, the cached records mean it does little more than reset the
                // punch-in slots.
                if (PopulateMembers(sBadgeNo, decimal.MinusOne, sqlConn, sqlTran) < 0)
                {
                    PunchDataRules.Log(WtLogLevel.debug, "ProcessNewPunches(1, 2, 3)..PopulateMembers fail");
                    // This early path rolls back and closes the connection. The finally block then
                    // closes it again, which SqlConnection allows.
                    if (sqlTran != null) //database errors...
                        sqlTran.Rollback();
                    if (sqlConn != null)
                        sqlConn.Close();
                    return -1;
                }

                // Only rows with status 1 and no error flag are read, in UTC order, so the
                // earliest punch selects the first work day.
                WtSqlSelect sqlStmt = new WtSqlSelect();
                sqlStmt.AddFromTable("punch_data");
                sqlStmt.AddSelectColumn(WtPunchData.FIELD_PUNCH_TIMESTAMP);
                sqlStmt.AddSelectColumn(WtPunchData.FIELD_TIME_ZONE);
                sqlStmt.AddWhereCriteria(WtPunchData.FIELD_BADGE_NO, "=", sBadgeNo, true);
                sqlStmt.AddWhereCriteria(WtPunchData.FIELD_WASPTIME_STATUS, "=", "1", false);
                sqlStmt.AddWhereCriteria(WtPunchData.FIELD_HAS_ERROR, "=", "0", false);
                sqlStmt.SetOrderBy(WtPunchData.FIELD_UTC_TIME);
                WtSqlResults rsPunchData = sqlStmt.ExecuteSql(sqlConn, sqlTran);
                
                // With no qualifying rows, HandleError rolls back and closes, and the method
                // returns 0 without any weekly processing.
                if (rsPunchData.RowCount == 0)
                {
                    HandleError(WtLogLevel.debug, "Process New Punches. No records to process.", sqlConn, sqlTran);
                    return 0;
                }

                // These bounds hold the last work day that was expanded. Starting at MaxValue and
                // MinValue makes the skip test below false for the first punch.
                DateTime dtFromMin = DateTime.MaxValue; //start of the work day already processed
                DateTime dtFromMax = DateTime.MinValue; //end of the work day already processed

                // get timezone information
                IDictionary<string, TimeZoneInfo.TimeZoneInformation> tzInfos = TimeZoneInfo.GetStaticTimeZones();

                // Each punch either falls inside the last expanded day and is skipped, or it
                // selects a new work day whose punches are all copied at once.
                for (int nK = 0; nK < rsPunchData.RowCount; nK++)
                {
                    // get punch date time and time zone. convert to the employee's time zone.
                    DateTime dtPunch = rsPunchData.GetValueAsDateTime(WtPunchData.FIELD_PUNCH_TIMESTAMP, nK);
                    string sTimeZone = rsPunchData.GetValueAsString(WtPunchData.FIELD_TIME_ZONE, nK);
                    // Both the punch's zone and the employee's BaseTimeZone must be keys of
                    // tzInfos. A missing key makes the indexer throw KeyNotFoundException, which
                    // the general catch logs before it rolls back.
                    dtPunch = TimeZoneInfo.ConvertTimeZoneToTimeZone(dtPunch, tzInfos[sTimeZone], tzInfos[m_dbEmp.BaseTimeZone]);

                    // Punches inside a work day that was already expanded are skipped, because the
                    // per-day query below already copied them.
                    if (dtPunch >= dtFromMin && dtPunch <= dtFromMax) //this time has already been processed
                        continue;

                    // dtMin keeps the earliest punch date. The weekly loop after the commit starts
                    // from the week that holds it.
                    if (dtMin.Date > dtPunch.Date) //lowest punch date in list...for backdated punches..
                        dtMin = dtPunch.Date;

                    PunchDataRules.Log(WtLogLevel.debug, "Process New Punches. Processing: " + sBadgeNo + ", " + dtPunch.ToString());

                    // The schedule must be aligned to the punch's week before PunchIsPartOfDay
                    // runs, because that call answers relative to the aligned week.
                    m_GroupSchedule.AdjustScheduleToPayPeriodWeek(Members.GetFirstDayOfThisWeek(dtPunch));
                    
                    // get the day just based on current day
                    int nDay = m_GroupSchedule.PunchIsPartOfDay(dtPunch);
                    // just for info
                    DateTime dtWeek = Members.GetFirstDayOfThisWeek(dtPunch);

                    // PunchIsPartOfDay returns -1 or -2 when the punch belongs to a work day of
                    // the previous or next week. The schedule is re-aligned to that week before
                    // the day is taken.
                    if (nDay == -1) //Punch part of first day of last week
                    {
                        // For a -1 result, the schedule moves to the previous week. dtMin can move
                        // back to that week's first day, so the earlier week is recalculated as
                        // well.
                        m_GroupSchedule.AdjustScheduleToPayPeriodWeek(Members.GetFirstDayOfThisWeek(dtPunch.AddDays(-1)));
                        nDay = m_GroupSchedule.PunchIsPartOfDay(dtPunch);
                        dtWeek = Members.GetFirstDayOfThisWeek(dtPunch.AddDays(-1));
                        if (dtMin.Date > dtWeek.Date)
                            dtMin = dtWeek.Date;
                    }
                    else if (nDay == -2) //Punch part of first day of next week
                    {
                        // For a -2 result, the schedule moves a week ahead. dtMin is not changed,
                        // because that week comes after the punch date.
                        m_GroupSchedule.AdjustScheduleToPayPeriodWeek(Members.GetFirstDayOfThisWeek(dtPunch.AddDays(WaspWebService.kDaysInAWeek)));
                        nDay = m_GroupSchedule.PunchIsPartOfDay(dtPunch);
                        dtWeek = Members.GetFirstDayOfThisWeek(dtPunch.AddDays(WaspWebService.kDaysInAWeek));
                    }

                    // The work day's bounds filter the per-day query and also become the skip
                    // window for later punches.
                    dtFromMin = m_GroupSchedule.GetStartOfWorkDay(nDay);
                    dtFromMax = m_GroupSchedule.GetEndOfWorkDay(nDay);
                    // nDay is 1-based within the week, so day 1 maps to dtWeek itself.
                    dtWeek = dtWeek.AddDays(nDay - 1); //this is now set to the actual day this punch is part of

                    // get all the punches that belong to the given punch day
                    sqlStmt = new WtSqlSelect();
                    sqlStmt.AddFromTable("punch_data");
                    sqlStmt.AddSelectColumn(WtPunchData.FIELD_PUNCH_TIMESTAMP);
                    sqlStmt.AddSelectColumn(WtPunchData.FIELD_TIME_ZONE);
                    sqlStmt.AddSelectColumn(WtPunchData.FIELD_PUNCH_KEY);
                    sqlStmt.AddSelectColumn(WtPunchData.FIELD_JOB_CODE);
                    sqlStmt.AddWhereCriteria(WtPunchData.FIELD_BADGE_NO, "=", sBadgeNo, true);

                    // A day with recorded timecard edits is not rebuilt. Only its new status-1
                    // punches are appended, so manual edits survive.
                    bool isReprocessant = CanReprocess(m_dbEmp.EmpKey, dtWeek.Date, sqlConn, sqlTran);
                    if (!isReprocessant)
                    {
                        // With edits present, only this day's status-1 rows are selected, so rows
                        // copied earlier are not copied a second time.
                        sqlStmt.AddWhereCriteria(WtPunchData.FIELD_WASPTIME_STATUS, "=", "1", false);
                    }
                    
                    // Error-flagged punches are never copied, whichever branch was taken.
                    sqlStmt.AddWhereCriteria(WtPunchData.FIELD_HAS_ERROR, "=", "0", false);
                    // Both bounds of the work-day window are inclusive.
                    sqlStmt.AddWhereCriteria(WtPunchData.FIELD_PUNCH_TIMESTAMP, ">=", dtFromMin);
                    sqlStmt.AddWhereCriteria(WtPunchData.FIELD_PUNCH_TIMESTAMP, "<=", dtFromMax);
                    sqlStmt.SetOrderBy(WtPunchData.FIELD_UTC_TIME);
                    // Rows come back in UTC order, and that is the order in which they are
                    // inserted into attendance_punches.
                    WtSqlResults rsDayPunchData = sqlStmt.ExecuteSql(sqlConn, sqlTran);

                    if (rsDayPunchData.RowCount > 0)
                    {
                        // A day without edits is rebuilt. Every punch in the window is selected
                        // whatever its status, so the day's existing attendance rows are deleted
                        // first to avoid doubles.
                        if (isReprocessant)
                        {
                            DeleteAttendancePunches(m_dbEmp.EmpKey, dtWeek.Date, sqlConn, sqlTran);
                        }
                        for (int nL = 0; nL < rsDayPunchData.RowCount; nL++)
                        {
                            // Rows whose job code fails IsJobCodeString_NC are skipped: no
                            // attendance row is made for them and their status stays as it was.
                            string sJobCode = rsDayPunchData.GetValueAsString(WtPunchData.FIELD_JOB_CODE, nL);
                            if (PunchDataRules.IsJobCodeString_NC(sJobCode)) //Punch
                            {
                                WtAttendancePunches dbAP = new WtAttendancePunches();

                                // The attendance row is filed under the work day, not the calendar
                                // date. An overnight out punch therefore lands on the day its
                                // shift started.
                                dbAP.TcEmp = m_dbEmp.EmpKey;
                                dbAP.TcDate = dtWeek.Date;

                                //Need to remove any ticks past the minute
                                DateTime dtDateTime = rsDayPunchData.GetValueAsDateTime(WtPunchData.FIELD_PUNCH_TIMESTAMP, nL);
                                // Seconds are dropped so minute arithmetic and the equality checks
                                // in SaveHistory work on whole minutes.
                                dtDateTime = dtDateTime.AddSeconds(-1 * dtDateTime.Second);
                                dbAP.TcTime = dtDateTime;
                                // -1 is a placeholder. DeterminePunchType sets the real type when
                                // ProcessEmployee later reads the day.
                                dbAP.TcType = -1;

                                // get the time zone this punch was received from
                                string sPunchTimeZone = rsDayPunchData.GetValueAsString(WtPunchData.FIELD_TIME_ZONE, nL);

                                // convert the punch time to the time zone of the employee's shift
                                if (m_dbEmp.BaseTimeZone != sPunchTimeZone) //not the same timezone!
                                {
                                    // Conversion happens only when the punch's zone differs from
                                    // the employee's. The same-zone case keeps the timestamp with
                                    // its seconds already removed.
                                    dbAP.TcTime = TimeZoneInfo.ConvertTimeZoneToTimeZone(dbAP.TcTime, tzInfos[sPunchTimeZone], tzInfos[m_dbEmp.BaseTimeZone]);
                                }

                                dbAP.Insert(sqlConn, sqlTran);

                                // After the insert, the source punch_data row is re-read by key
                                // and set to status 2, so neither the batch query nor later runs
                                // pick it up again.
                                WtPunchData punchData = new WtPunchData();
                                punchData.AddKeyField(WtPunchData.FIELD_PUNCH_KEY);
                                punchData.PunchKey = rsDayPunchData.GetValueAsInt(WtPunchData.FIELD_PUNCH_KEY, nL);

                                if (punchData.Retrieve(sqlConn, sqlTran))
                                {
                                    // The keys are reset to the punch key alone, so the update
                                    // targets exactly this row.
                                    punchData.ClearKeys();
                                    punchData.AddKeyField(WtPunchData.FIELD_PUNCH_KEY);
                                    punchData.WasptimeStatus = 2;
                                    punchData.Update(sqlConn, sqlTran);
                                }
                                else
                                {
                                    // If the source row of a copied punch cannot be re-read, every
                                    // copy made so far is rolled back and -4 is returned.
                                    HandleError(WtLogLevel.debug, "Process New Punches. No existing punchdata entry found for = " + m_dbEmp.EmpId + " " + rsPunchData.GetValueAsDateTime(WtPunchData.FIELD_PUNCH_TIMESTAMP, nL), sqlConn, sqlTran);
                                    return -4;
                                }
                            } //end if punch
                        }
                    }
                    else //we query by badge no and we should only be getting punches with badges that have punches!
                    {
                        // An empty day query is only logged, and processing moves on to the next
                        // punch.
                        PunchDataRules.Log(WtLogLevel.error, "ProcessNewPunches(1, 2, 3)..processed a badge with no punches. This should have been fixed as part of optimization.");
                    }
                } //end on punch loop

                // Copied punches are committed before the weekly processing, which opens its own
                // transactions.
                sqlTran.Commit();

                //process all the days
                bool bErrorFound = false;
                // Processing starts at the earliest affected week and continues week by week until
                // the week holding dtEnd.
                for (DateTime dtDay = dtMin; bErrorFound == false && dtDay.Date < DateTime.MaxValue.Date; )
                {
                    // works per week!
                    DateTime dtWeekStart = Members.GetFirstDayOfThisWeek(dtDay);
                    // A week runs from GetFirstDayOfThisWeek through the sixth day after it.
                    DateTime dtWeekEnd = dtWeekStart.AddDays(6);
                    // ProcessEmployee opens its own connection and transaction for the week. It is
                    // called with nTemp 0 (the real key) and with recalculation on.
                    ProcessEmployee(m_dbEmp.EmpKey, dtWeekStart, dtWeekEnd, 0, true);
                    // Approvals for the week are refreshed after its totals were rewritten, so the
                    // approval copies get the new minutes.
                    InvalidateApprovals(m_dbEmp.EmpKey, dtWeekStart);
                    
                    // Example: dtMin falls on a Wednesday of week A and dtEnd in week B, the next
                    // week. The first pass handles A and moves dtDay to B's first day. The second
                    // pass handles B and, since dtEnd is not after B's end, sets bErrorFound,
                    // which here only ends the loop.
                    if (dtEnd.Date > dtWeekEnd.Date)
                    {
                        dtDay = dtWeekEnd.AddDays(1); //set for next loop
                    }
                    else //that was the last iteration
                    {
                        bErrorFound = true;
                    }
                }// end day all loop

                // process pay periods..
                ProcessPayPeriodTotals( m_dbEmp.EmpKey, m_dbEmp.EmpKey, dtMin, dtEnd.Date);

            }
            catch (WtDbException dbEx)
            {
                // Database errors are logged with their inner exception and rolled back, and the
                // method still returns 0 below.
                PunchDataRules.Log(WtLogLevel.error, "Process New Punches. Exception: " + dbEx.InnerException.ToString());
                if (sqlTran != null)
                    sqlTran.Rollback();
            }
            catch (Exception ex)
            {
                PunchDataRules.Log(WtLogLevel.error, "Process New Punches. Exception: " + ex.ToString());
                if (sqlTran != null)
                    sqlTran.Rollback();
            }
            finally
            {
                // The connection is closed on every path, including the early returns inside the
                // try.
                if (sqlConn != null)
                    sqlConn.Close();
            }

            PunchDataRules.Log(WtLogLevel.debug, "ProcessNewPunches(1, 2, 3)..end");
            return 0;
        }

        /// <summary>
        /// This should be called on a seperate thread so not to mess up the main thread.
        /// </summary>
        /// <param name="nEmpKey"></param>
        /// <param name="dtDay"></param>
        /// <returns></returns>
        public bool InvalidateApprovalsEmpWeekDay(int nEmpKey, DateTime dtDay)
        {
            bool retval = false;
            // Approvals are keyed by week start, so any day of the week finds the same row.
            DateTime dtWeekStart = Members.GetFirstDayOfThisWeek(dtDay);
            
            WtApprovals approval = new WtApprovals();
            approval.AddKeyField(WtApprovals.FIELD_APPROVAL_START);
            approval.AddKeyField(WtApprovals.FIELD_EMP_KEY);
            approval.AddKeyField(WtApprovals.FIELD_RECORD_STATUS);
            approval.EmpKey = nEmpKey;
            approval.ApprovalStart = dtWeekStart.Date;
            approval.RecordStatus = 1;

            if (approval.Retrieve())
            {
                retval = InvalidateApprovals(nEmpKey, dtWeekStart);
            }

            return retval;
        }

        /// <summary>
        /// Replaces the week's active approval after the timecard changed. The old row is kept with
        /// record status 2 and a note, and a copy with the new minutes is inserted. It returns true
        /// only when the copy also clears the employee and manager approvals.
        /// </summary>
        private bool InvalidateApprovals(int nEmpKey, DateTime dtWeekStart)
        {
            bool retval = false;
            
            WtApprovals approval = new WtApprovals();
            approval.AddKeyField(WtApprovals.FIELD_APPROVAL_START);
            approval.AddKeyField(WtApprovals.FIELD_EMP_KEY);
            approval.AddKeyField(WtApprovals.FIELD_RECORD_STATUS);
            approval.EmpKey = nEmpKey;
            approval.ApprovalStart = dtWeekStart.Date;
            approval.RecordStatus = 1;

            // Without an active approval for the week there is nothing to replace, and false is
            // returned.
            if (approval.Retrieve())
            {
                // check if emp is still in approval mode
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField(WtEmployee.FIELD_EMP_KEY);
                emp.EmpKey = nEmpKey;

                // An employee key that no longer resolves leaves the approval untouched.
                if (emp.Retrieve())
                {
                    // A pending approval for the week is replaced by a fresh copy holding the
                    // recalculated minutes. The old row is marked with status 2 and a note is
                    // added.
                    if ((emp.ApprovalRequired && approval.DataApprovedByEmployee == Members.MinSqlDateTime)
                        || (emp.ManagerApprovalRequired && approval.DateApprovedByManager == Members.MinSqlDateTime))
                    {
                        // if yes insert a new approval record and change to return reason so that the PC can do the repair
                        WtApprovals newApproval = approval.Clone();
                        // delete the PK from the copy
                        newApproval.NullColumn(WtApprovals.FIELD_APPROVAL_ID);

                        // lookup total for this employee and week to include in approval record
                        WtTotalsWeek totalsWeek = new WtTotalsWeek();
                        totalsWeek.AddKeyField(WtTotalsWeek.FIELD_FIRST_DAY);
                        totalsWeek.AddKeyField(WtTotalsWeek.FIELD_EMP_KEY);
                        totalsWeek.EmpKey = nEmpKey;
                        totalsWeek.FirstDay = newApproval.ApprovalStart;
                        if (totalsWeek.Retrieve())
                        {
                            // MinutesApproved is the sum of regular, overtime, overtime 2, CaPlus
                            // and unpaid absence minutes from the week's totals row. When no
                            // totals row exists, the copy keeps the old row's value.
                            newApproval.MinutesApproved = totalsWeek.Regular + totalsWeek.Ot + totalsWeek.Ot2 + totalsWeek.CaPlus + totalsWeek.AbsenceUnpaid;
                        }
                        newApproval.ApprovalComplete = false;
                        // The copy is inserted before the old row is retired. Once both writes
                        // finish, the week again has exactly the new status-1 approval.
                        newApproval.Insert();

                        // The old row is updated by its approval id: it gets status 2, and a note
                        // with the current time is appended to its rejected reason.
                        approval.ClearKeys();
                        approval.AddKeyField(WtApprovals.FIELD_APPROVAL_ID);
                        approval.RecordStatus = 2;
                        approval.RejectedReason += " Approval total updated due to timecard change. " + DateTime.Now.ToString();
                        approval.Update();
                    }
                    else // emp no longer requires approval - return approval
                    {
                        // this case is somewhat bogus, since this code would never have been executed if the
                        // employee was no longer in approval mode, since we hook the call to this method all
                        // ready to the fact that we're in approval..
                        WtApprovals newApproval = approval.Clone();
                        // delete the PK from the copy
                        newApproval.NullColumn(WtApprovals.FIELD_APPROVAL_ID);
                        // Both approval dates go back to the minimum date and the manager id to 0,
                        // so the week must be approved again.
                        newApproval.DataApprovedByEmployee = Members.MinSqlDateTime; // clear emp approval
                        newApproval.DateApprovedByManager = Members.MinSqlDateTime; // clear management approval
                        newApproval.ApprovedManagerId = 0;

                        // lookup total for this employee and week to include in approval record
                        WtTotalsWeek totalsWeek = new WtTotalsWeek();
                        totalsWeek.AddKeyField(WtTotalsWeek.FIELD_FIRST_DAY);
                        totalsWeek.AddKeyField(WtTotalsWeek.FIELD_EMP_KEY);
                        totalsWeek.EmpKey = nEmpKey;
                        totalsWeek.FirstDay = newApproval.ApprovalStart;

                        if (totalsWeek.Retrieve())
                        {
                            newApproval.MinutesApproved = totalsWeek.Regular + totalsWeek.Ot + totalsWeek.Ot2 + totalsWeek.CaPlus + totalsWeek.AbsenceUnpaid;
                        }

                        newApproval.ApprovalComplete = false;
                        newApproval.Insert();

                        approval.ClearKeys();
                        approval.AddKeyField(WtApprovals.FIELD_APPROVAL_ID);
                        approval.RecordStatus = 2;
                        approval.RejectedReason += " Approval invalidated due to timecard change. " + DateTime.Now.ToString();
                        approval.Update();

                        // This is the only branch that reports true.
                        retval = true;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Returns the rep_key values linked to empKey in employee_work_link, in query order,
        /// without checking whether those employees are active. An employee with no links gets an
        /// empty array, and any exception is logged and gives null.
        /// </summary>
        public int[] GetWorkForKeyList(int empKey)
        {
            try
            {
                // Create a generic List to store the employee info.
                List<int> empList = new List<int>();

                Trace.WriteLine(
                                string.Format("Calling GetWorkForKeyList( empkey= {0} )", empKey.ToString())
                                );

                WtSqlCmd cmdGetRepKeys = new WtSqlCmd();

                cmdGetRepKeys.AddTable("employee_work_link");
                cmdGetRepKeys.AddSelectColumn("*");
                cmdGetRepKeys.AddWhereCriteria(WtEmployeeWorkLink.FIELD_EMP_KEY, "=", empKey);

                WtSqlResults rsRepKeys = cmdGetRepKeys.ExecuteSql();
                for (int nI = 0; nI < rsRepKeys.GetRowCount(); nI++)
                {
                    int rep_key = rsRepKeys.GetValueAsInt(WtEmployeeWorkLink.FIELD_REP_KEY, nI);
                    empList.Add(rep_key);
                }

                int[] empArray = empList.ToArray();

                Trace.WriteLine("Done.");
                return empArray;
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.error, "Exception GetWorkForList : " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Follows the same links as GetWorkForKeyList, but each linked key is loaded as an active
        /// employee (status "A", record status 1) and copied into EmployeeData. Links to inactive
        /// or unknown employees are left out, so the result can be shorter than the link list.
        /// Exceptions give null.
        /// </summary>
        public EmployeeData[] GetWorkForList(int empKey)
        {
            try
            {
                //Create a generic List to store the employee info.
                List<EmployeeData> empList = new List<EmployeeData>();

                Trace.WriteLine(
                               string.Format("Calling GetWorkForList( empkey= {0} )", empKey.ToString())
                               );

                WtSqlCmd cmdGetRepKeys = new WtSqlCmd();

                cmdGetRepKeys.AddTable("employee_work_link");
                cmdGetRepKeys.AddSelectColumn("*");
                cmdGetRepKeys.AddWhereCriteria(WtEmployeeWorkLink.FIELD_EMP_KEY, "=", empKey);

                WtSqlResults rsRepKeys = cmdGetRepKeys.ExecuteSql();
                for (int nI = 0; nI < rsRepKeys.GetRowCount(); nI++)
                {
                    int rep_key = rsRepKeys.GetValueAsInt(WtEmployeeWorkLink.FIELD_REP_KEY, nI);

                    WtEmployee emp = new WtEmployee();

                    emp.AddKeyField(WtEmployee.FIELD_EMP_KEY);
                    emp.EmpKey = rep_key;
                    emp.AddKeyField(WtEmployee.FIELD_STATUS);
                    emp.Status = "A";
                    emp.AddKeyField(WtEmployee.FIELD_RECORD_STATUS);
                    emp.RecordStatus = 1;

                    // A failed retrieve just skips that link.
                    if (emp.Retrieve())
                    {
                        // Every employee field is copied one by one into the transfer object,
                        // including the login and password fields.
                        EmployeeData empData = new EmployeeData();
                        empData.EmpKey = emp.EmpKey;
                        empData.EmpId = emp.EmpId;
                        empData.BadgeNo = emp.BadgeNo;
                        empData.EmpLname = emp.EmpLname;
                        empData.EmpFname = emp.EmpFname;
                        empData.EmpMname = emp.EmpMname;
                        empData.DeptId = emp.DeptId;
                        empData.GroupId = emp.GroupId;
                        empData.EmpJob = emp.EmpJob;
                        empData.StartDate = emp.StartDate;
                        empData.TerminationDate = emp.TerminationDate;
                        empData.ManagerKey = emp.ManagerKey;
                        empData.HourlyEmp = emp.HourlyEmp;
                        empData.FullTimeEmp = emp.FullTimeEmp;
                        empData.Status = emp.Status;
                        empData.Salary = emp.Salary;
                        empData.SsNumber = emp.SsNumber;
                        empData.Gender = emp.Gender;
                        empData.Race = emp.Race;
                        empData.BirthDate = emp.BirthDate;
                        empData.Street = emp.Street;
                        empData.Street2 = emp.Street2;
                        empData.City = emp.City;
                        empData.State = emp.State;
                        empData.ZipCode = emp.ZipCode;
                        empData.Phone = emp.Phone;
                        empData.Email = emp.Email;
                        empData.Notes = emp.Notes;
                        empData.NextReview = emp.NextReview;
                        empData.OfficePhone = emp.OfficePhone;
                        empData.EmergencyContactInfo = emp.EmergencyContactInfo;
                        empData.EmpLogin = emp.EmpLogin;
                        empData.EmpPassword = emp.EmpPassword;
                        empData.EmpPcpunchView = emp.EmpPcpunchView;
                        empData.EmpSecuritylevel = emp.EmpSecuritylevel;
                        empData.RecordStatus = emp.RecordStatus;
                        empData.DateUpdated = emp.DateUpdated;
                        empData.EmpJobDescription = emp.EmpJobDescription;
                        empData.EmpCountry = emp.EmpCountry;
                        empData.QbEntityrefListid = emp.QbEntityrefListid;
                        empData.NeverExportPayroll = emp.NeverExportPayroll;
                        empData.ApprovalRequired = emp.ApprovalRequired;
                        empData.ManagerApprovalRequired = emp.ManagerApprovalRequired;
                        empData.ApprovalOnOvertimeOnly = emp.ApprovalOnOvertimeOnly;

                        empList.Add(empData);
                    }
                }
                EmployeeData[] empArray = empList.ToArray();

                Trace.WriteLine("Done.");
                return empArray;
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.error, "Exception GetWorkForList : " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Finds the earliest and latest new punches for a badge inside the look-back window, on
        /// the employee's clock. It needs m_dbEmp loaded for that badge, and returns true when at
        /// least one row was read.
        /// </summary>
        private bool GetMinMax(string sBadgeNo, ref DateTime dtMin, ref DateTime dtMax)
        {
            bool bRet = false;

            WtSqlSelect sqlStmt = new WtSqlSelect();
            sqlStmt.AddFromTable("punch_data");
            sqlStmt.AddSelectColumn(WtPunchData.FIELD_PUNCH_TIMESTAMP);
            sqlStmt.AddSelectColumn(WtPunchData.FIELD_TIME_ZONE);

            sqlStmt.AddWhereCriteria(WtPunchData.FIELD_BADGE_NO, "=", sBadgeNo, true);
            sqlStmt.AddWhereCriteria(WtPunchData.FIELD_WASPTIME_STATUS, "=", 1);
            // The cutoff is today minus m_nMaxLookBackDays, written as a yyyy-MM-dd string and
            // compared with a strict greater-than. Only punches after the start of the cutoff day
            // count.
            sqlStmt.AddWhereCriteria(WtPunchData.FIELD_PUNCH_TIMESTAMP + ">'" + DateTime.Now.AddDays(-m_nMaxLookBackDays).ToString("yyyy-MM-dd") + "'");
            WtSqlResults rsPunchData = sqlStmt.ExecuteSql();

            // Both refs are reset whatever the caller passed. With no rows, dtMin stays MaxValue
            // and dtMax stays MinValue.
            dtMax = DateTime.MinValue;
            dtMin = DateTime.MaxValue;

            // get timezone information
            IDictionary<string, TimeZoneInfo.TimeZoneInformation> tzInfos = TimeZoneInfo.GetStaticTimeZones();

            for (int nI = 0; nI < rsPunchData.RowCount; nI++)
            {
                // get time zone and punch time
                string sTimeZone = rsPunchData.GetValueAsString(WtPunchData.FIELD_TIME_ZONE, nI);
                DateTime dtPunch = rsPunchData.GetValueAsDateTime(WtPunchData.FIELD_PUNCH_TIMESTAMP, nI);
                
                // convert the punch time to the employee's time zone
                DateTime dtPunchInEmployeeTimeZone = TimeZoneInfo.ConvertTimeZoneToTimeZone(dtPunch, tzInfos[sTimeZone], tzInfos[m_dbEmp.BaseTimeZone]);

                // Min and max are taken after conversion, so punches from several zones compare on
                // the employee's clock.
                if (dtPunchInEmployeeTimeZone < dtMin)
                    dtMin = dtPunchInEmployeeTimeZone;
                
                if (dtPunchInEmployeeTimeZone > dtMax)
                    dtMax = dtPunchInEmployeeTimeZone;

                bRet = true;
            }//end for( int nI = 0;...
            return bRet;
        }

        /// <summary>
        /// Returns the timecard for an employee and day, inserting one with default values when
        /// none exists. An existing card is returned as stored and is not refreshed from the
        /// current group.
        /// </summary>
        private WtTimecards CreateTimecard(int nEmpKey, DateTime dtDate, bool bTemp, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
			WtTimecards dbTC = new WtTimecards();

			dbTC.AddKeyField(WtTimecards.FIELD_TC_EMP);
			dbTC.AddKeyField(WtTimecards.FIELD_TC_DATE);
			
			dbTC.TcEmp = nEmpKey;
			
            // TcDate uses the Members.DateTimeToTcDate form, which is the form the overtime and
            // totals queries filter on.
            dbTC.TcDate = Members.DateTimeToTcDate(dtDate);
			
            bool bExists = dbTC.Retrieve(sqlConn, sqlTran);
			
            // Only a missing card gets defaults. Department and group come from the cached
            // employee and group; hours, errors and changes start at zero; the day position and
            // working flag come from the schedule.
            if (!bExists)
			{
				dbTC.TcEmp = nEmpKey;
				
                dbTC.TcDate = Members.DateTimeToTcDate(dtDate);
				dbTC.TcDeptId = m_dbEmp.DeptId;
				dbTC.TcGroup = m_dbGroup.GrpId;
				dbTC.TcSchedHrs = 0;
				// TcDay is the position inside the configured week from GetDayNumber, not the
				// calendar weekday.
				dbTC.TcDay = GetDayNumber(dtDate);
				dbTC.TcWorking = GetShiftGrpWorking(dtDate);

                // GetShift's results are recombined with one base date, MinSqlDateTime moved
                // forward 106 years, before they are stored as the scheduled in and out.
                DateTime dtBaseDate = Members.MinSqlDateTime;
                dtBaseDate = dtBaseDate.AddYears(106);
				dbTC.TcSchedOut = GetShift(dtDate, OUT);
				dbTC.TcSchedOut = Members.DateTimeCombine(dtBaseDate, dbTC.TcSchedOut);
				dbTC.TcSchedIn = GetShift(dtDate, IN);
				dbTC.TcSchedIn = Members.DateTimeCombine(dtBaseDate, dbTC.TcSchedIn);
				dbTC.TcErrors = 0;
				dbTC.TcChanged = 0;
				dbTC.TcOthHrs = 0;
			
                // The insert runs inside the caller's transaction, so a rolled-back day also drops
                // the new card.
                dbTC.Insert(sqlConn, sqlTran);
			}
			return dbTC;
        }
        /// <summary>
        /// Records one adjustment row for a punch or total that was moved. The row's time is the
        /// absolute difference, written as a time of day on the old time's date, with nType as the
        /// adjustment code. dbAdj is shared by all calls for a day, so the employee key and date
        /// set by ProcessEmployee carry over.
        /// </summary>
        private void Adjustment(ref WtAdjustments dbAdj, DateTime dtOldTime, DateTime dtNewTime, int nType, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            try
            {
                // The span is the absolute difference, whichever way the time moved. Example:
                // 08:53 moved to 09:00 gives 7 minutes, stored as 00:07:00 on the old date.
                TimeSpan spanAdj;
                if (dtOldTime > dtNewTime)
                {
                    spanAdj = new TimeSpan(dtOldTime.Ticks - dtNewTime.Ticks);
                }
                else
                {
                    spanAdj = new TimeSpan(dtNewTime.Ticks - dtOldTime.Ticks);
                }

                // The absolute difference becomes a time of day on the old punch's date, so
                // differences of 24 hours or more lose their whole days.
                DateTime dtAdjDate = new DateTime(spanAdj.Ticks);

                // create DateTime based on punch and time difference
                dbAdj.AdjustTime = new DateTime(dtOldTime.Year, dtOldTime.Month, dtOldTime.Day, 
                                                dtAdjDate.Hour, dtAdjDate.Minute, dtAdjDate.Second);
                // The code is set even when no row is written. When nothing moved, the insert
                // below is skipped, so callers can call this without checking first.
                dbAdj.AdjustmentType = nType;

                //if ticks are 0, then there were no adjustments needed
                if (spanAdj.Ticks > 0) 
                    dbAdj.Insert(sqlConn, sqlTran);
            }
            catch (Exception e)
            {
                // A failed insert is logged and swallowed, so the day's calculation goes on
                // without that row.
                PunchDataRules.Log(WtLogLevel.error, "Adjustment: Exception: " + e.Message);
            }
        }
        
        /// <summary>
        /// Recalculates an employee's timecards for each day from dtStart to dtEnd in its own
        /// transaction. For each day it classifies the punches and makes sure a timecard exists;
        /// with bRecalc it also derives net minutes. It then runs Overtime and WeeklyTotals for the
        /// week starting at dtStart. It returns 0 both on success and after a failed
        /// PopulateMembers, and rethrows exceptions after rolling back.
        /// </summary>
        public int ProcessEmployee(int nEmpKey, DateTime dtStart, DateTime dtEnd, int nTemp, bool bRecalc)
        {
            bool bError = false;
            int nPos = 0;

            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            try
            {
                // This connection is separate from the one ProcessNewPunches committed, so the
                // copied punches are already visible here.
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                // now that we know we're about to start a transaction we can populate tables
                if (PopulateMembers("", nEmpKey, sqlConn, sqlTran) < 0)
                {
                    // With an empty badge, PopulateMembers looks the employee up by nEmpKey inside
                    // this transaction. On failure the work is rolled back and 0 is returned.
                    if (sqlTran != null) //database errors...
                        sqlTran.Rollback();
                    if (sqlConn != null)
                        sqlConn.Close();
                    return 0;
                }

                // Earlier adjustment rows in the range are deleted first, so the rows this run
                // writes replace them instead of piling up.
                WtSqlDelete sqlStmt = new WtSqlDelete();
                sqlStmt.SetTableName("Adjustments");

                // A negative nTemp is a temporary key. Its adjustments are cleared here, and it
                // replaces nEmpKey for each day below.
                if (nTemp < 0)
                {
                    // Rows under the temporary key are cleared as well, because the day loop
                    // writes its adjustments under that key.
                    sqlStmt.AddWhereCriteria(WtAdjustments.FIELD_EMP_KEY, "=", nTemp);
                    sqlStmt.AddWhereCriteria(WtAdjustments.FIELD_ADJ_DATE, ">=", dtStart.Date);
                    sqlStmt.AddWhereCriteria(WtAdjustments.FIELD_ADJ_DATE, "<=", dtEnd.Date);
                    sqlStmt.ExecuteSql(sqlConn, sqlTran);
                }

                sqlStmt = new WtSqlDelete();
                sqlStmt.SetTableName("Adjustments");
                sqlStmt.AddWhereCriteria(WtAdjustments.FIELD_EMP_KEY, "=", nEmpKey);
                sqlStmt.AddWhereCriteria(WtAdjustments.FIELD_ADJ_DATE, ">=", dtStart.Date);
                sqlStmt.AddWhereCriteria(WtAdjustments.FIELD_ADJ_DATE, "<=", dtEnd.Date);
                sqlStmt.ExecuteSql(sqlConn, sqlTran);

                // One adjustments object is reused for every Adjustment call. Only AdjDate changes
                // per day, and EmpKey is the temporary key when one is given.
                WtAdjustments dbAdj = new WtAdjustments();
                dbAdj.AddKeyField(WtAdjustments.FIELD_EMP_KEY);
                dbAdj.AdjDate = dtStart;
                if (nTemp < 0)
                    dbAdj.EmpKey = nTemp;
                else
                    dbAdj.EmpKey = m_dbEmp.EmpKey;

                dbAdj.AdjustTime = dtStart;
                dbAdj.AdjustmentType = 1;

                // for each day of the week(s)
                for (DateTime dtThisDay = dtStart; dtThisDay <= dtEnd; dtThisDay = dtThisDay.AddDays(1))
                {
                    // real time management
                    if (nTemp < 0)
                        nEmpKey = nTemp;

                    // The day's attendance rows are read in time order, and DeterminePunchType
                    // relies on that order to make the first punch the shift in.
                    dbAdj.AdjDate = dtThisDay;
                    WtSqlSelect sqlStmt1 = new WtSqlSelect();
                    sqlStmt1.AddFromTable("attendance_punches");
                    sqlStmt1.AddSelectColumn("tc_PunchId");
                    sqlStmt1.AddSelectColumn("tc_time");
                    sqlStmt1.AddSelectColumn("tc_type");
                    // The filter is built as text from the key and a yyyy-MM-dd date.
                    sqlStmt1.AddWhereCriteria("tc_emp=" + nEmpKey.ToString());
                    sqlStmt1.AddWhereCriteria("tc_date='" + dtThisDay.Date.ToString("yyyy-MM-dd") + "'");
                    sqlStmt1.SetOrderBy("tc_time");
                    WtSqlResults AP = sqlStmt1.ExecuteSql(sqlConn, sqlTran);
                    // Types are written to the database before any calculation. Without bRecalc,
                    // this is all that happens to the punches.
                    DeterminePunchType(AP, sqlConn, sqlTran);

                    // The timecard is created before recalculation, so every processed day has
                    // one, even a day without punches.
                    WtTimecards dbTC = CreateTimecard(nEmpKey, dtThisDay, false, sqlConn, sqlTran);

                    if (bRecalc)
                    {
                        // The query runs again so it picks up the types DeterminePunchType just
                        // wrote.
                        AP = sqlStmt1.ExecuteSql(sqlConn, sqlTran);

                        if (AP.RowCount > 0)
                        {
                            // The array holds 7 slots and nPos only grows. A range longer than 7
                            // days with punches on every day would overflow it.
                            m_dtPunchIns[nPos] = AP.GetValueAsDateTime("tc_time", 0);
                            nPos++;

                            int x = 0;
                            //if we have an even number of punches
                            System.Math.DivRem(AP.RowCount, 2, out x);
                            // An odd count means an unmatched in or out, and the day is zeroed
                            // further down.
                            if (x == 0)
                            {
                                if (nTemp >= 0)
                                {
                                    // TcLastChanged is stamped only for real employee keys, never
                                    // for a temporary one.
                                    dbTC.TcLastChanged = DateTime.Now;
                                }
                                // set timecard day
                                dbTC.TcDay = GetDayNumber(dtThisDay);

                                // first and last punch
                                DateTime dtInPunch = AP.GetValueAsDateTime("tc_time", 0);
                                // Only the first and last punches bound the working time. Inner
                                // punches are handled further down as out/in gaps.
                                DateTime dtOutPunch = AP.GetValueAsDateTime("tc_time", AP.RowCount - 1);
                                DateTime dtInPunchOld = dtInPunch;
                                DateTime dtOutPunchOld = dtOutPunch;

                                // shift for this day
                                DateTime dtShiftIn = GetShift(dtThisDay, IN);
                                DateTime dtShiftOut = GetShift(dtThisDay, OUT);
                                // timecard scheduled in/out for this day
                                DateTime dtTcIn = dbTC.TcSchedIn;
                                DateTime dtTcOut = dbTC.TcSchedOut;
                                // add in timecard (adjusted) in/out, if valid
                                dtTcIn = Members.DateTimeCombine(dtThisDay, dtTcIn);
                                // just for scheduled out, we need to consider day turnovers!
                                if (dtTcOut.TimeOfDay < dtTcIn.TimeOfDay)
                                    dtTcOut = Members.DateTimeCombine(dtThisDay.AddDays(1), dtTcOut);
                                else
                                    dtTcOut = Members.DateTimeCombine(dtThisDay, dtTcOut);

                                // if timecard (adjusted) is valid, try to use it instead of default group
                                if (dtTcIn != dtShiftIn && dtTcIn.Year > 1900)
                                    dtShiftIn = dtTcIn;
                                // Each stored scheduled time overrides the group shift only when
                                // it is dated after 1900, so unset values keep GetShift's time.
                                if (dtTcOut != dtShiftOut && dtTcOut.Year > 1900)
                                    dtShiftOut = dtTcOut;

                                // A scheduled start at exactly midnight (hour 0, minute 0) counts
                                // as no in schedule, so the grace step is skipped for it.
                                bool hasInSchedule = false;
                                bool hasOutSchedule = false;

                                // if we have an in or out schedule, we know that we have a schedule for this available day.
                                if (dtShiftIn.Hour > 0 || dtShiftIn.Minute > 0)
                                    hasInSchedule = true;

                                // A scheduled out that moved to the next day counts as a schedule,
                                // even when it falls at midnight.
                                if (dtShiftOut.Hour > 0 || dtShiftOut.Minute > 0 || dtTcOut.Date > dtThisDay.Date)
                                    hasOutSchedule = true;

                                // A GrpInOk value of "N" forbids early punches. An early in punch
                                // is moved to the shift start, but when a preliminary window is
                                // set, only punches earlier than that window are moved.
                                if (m_dbGroup.GrpInOk == "N" && dtInPunch < dtShiftIn)
                                {
                                    //possibly apply preliminary
                                    DateTime dtOldIn = dtInPunch;
                                    // Example: a 09:00 shift with GrpPrelim 15 gives a window
                                    // starting at 08:45. A punch at 08:30 moves to 09:00 and
                                    // writes adjustment type 1. A punch at 08:50 stays where it is
                                    // for the grace and rounding steps.
                                    if (m_dbGroup.GrpPrelim > 0)
                                    {
                                        // check preliminary window
                                        DateTime dtPrelim = dtShiftIn.AddMinutes(-(m_dbGroup.GrpPrelim));
                                        if (dtPrelim > dtInPunch)
                                        {
                                            //populate the working InPunch Value
                                            dtInPunch = dtShiftIn;
                                            Adjustment(ref dbAdj, dtOldIn, dtInPunch, 1, sqlConn, sqlTran);
                                        }
                                    }
                                    else // adjust punch to schedule
                                    {
                                        // With no preliminary window, every early punch moves to
                                        // the shift start.
                                        dtInPunch = dtShiftIn;
                                        Adjustment(ref dbAdj, dtOldIn, dtInPunch, 1, sqlConn, sqlTran);
                                    }
                                }
                                else //prebuffer and buffer
                                {
                                    // This branch also runs when GrpInOk is "N" but the punch was
                                    // not early. Here only the pre-buffer can move the punch.
                                    bool preBuffer = m_dbGroup.PreBuffer;
                                    int prelim = m_dbGroup.GrpPrelim;

                                    // if pre-buffer and there is a preliminary adjustment to be made...
                                    if (preBuffer)
                                    {
                                        DateTime dtPrelimmm = dtShiftIn.AddMinutes(-prelim);
                                        // if punch in time occurs before scheduled shift in time which occurs after preliminary time
                                        if (dtInPunch < dtShiftIn && dtInPunch >= dtPrelimmm)
                                        {
                                            // Example: a 09:00 shift with GrpPrelim 10. A punch at
                                            // 08:52 is inside the buffer and moves to 09:00 with
                                            // type 21, while 08:45 stays and is rounded later.
                                            DateTime dtOldIn = dtInPunch;
                                            dtInPunch = dtShiftIn;
                                            Adjustment(ref dbAdj, dtOldIn, dtInPunch, 21, sqlConn, sqlTran);
                                        }
                                    }
                                }

                                // if grace period needs to be applied
                                DateTime graceDateTime = dtShiftIn.AddMinutes(Math.Abs(m_dbGroup.GrpInGrace));

                                //verify the punch in is valid
                                if (hasInSchedule && (dtInPunch > dtShiftIn && dtInPunch <= graceDateTime))
                                {
                                    // The window uses the absolute grace value, and the sign picks
                                    // the result. Example: 09:00 shift, grace 5: a punch at 09:03
                                    // moves back to 09:00 with type 2. With grace -5 it moves
                                    // forward to 09:05 with type 23.
                                    DateTime dtOldIn = dtInPunch;
                                    if (m_dbGroup.GrpInGrace >= 0) // check in grace window
                                    {
                                        dtInPunch = dtShiftIn; //populate the working InPunch Value
                                        Adjustment(ref dbAdj, dtOldIn, dtInPunch, 2, sqlConn, sqlTran);
                                    }
                                    else
                                    {
                                        //we should always take into consideration the grace period...if grace occurs..
                                        dtInPunch = graceDateTime;
                                        Adjustment(ref dbAdj, dtOldIn, dtInPunch, 23, sqlConn, sqlTran);
                                    }
                                }
                                else
                                {
                                    // Punches outside the grace window, including ones already
                                    // moved to the shift start, and days with no in schedule are
                                    // rounded with the shift-in rules. Type 1 is
                                    // PunchType.ShiftIn.
                                    dtInPunch = Round(dtInPunch, 1, dtShiftIn, ref dbAdj, sqlConn, sqlTran);
                                }

                                // if there is a scheduled out time and we don't allow punches out after scheduled out time and punch happened after schedule out
                                if (hasOutSchedule && m_dbGroup.GrpOutOk == "N" && dtOutPunch > dtShiftOut)
                                {
                                    //possibly apply conluding time
                                    DateTime dtConcludingPunch = dtShiftOut.AddMinutes(m_dbGroup.GrpConclude);
                                    // Example: 17:00 shift out with GrpConclude 10. A punch at
                                    // 17:20 is cut back to 17:00 with type 4, while 17:05 only
                                    // goes through rounding.
                                    if (dtOutPunch > dtConcludingPunch) // we are after the conclude time
                                    {
                                        DateTime dtOldOutPunch = dtOutPunch;
                                        dtOutPunch = dtShiftOut;
                                        Adjustment(ref dbAdj, dtOldOutPunch, dtOutPunch, 4, sqlConn, sqlTran); //populate the working OutPunch Value
                                    }
                                    else //normal
                                    {
                                        dtOutPunch = Round(dtOutPunch, 2, dtShiftOut, ref dbAdj, sqlConn, sqlTran);
                                    }
                                }
                                else //post buffer and buffer
                                {
                                    // Reached when late out punches are allowed, when there is no
                                    // out schedule, or when the punch is not late.
                                    bool postBuffer = m_dbGroup.PostBuffer;
                                    int conc = m_dbGroup.GrpConclude;

                                    // if post buffer is on and we punch after scheduled out...
                                    if (postBuffer)
                                    {
                                        // check in buffer window
                                        DateTime dtConcld = dtShiftOut.AddMinutes(conc);
                                        // Example: 17:00 shift out, GrpConclude 10: a punch at
                                        // 17:06 moves to 17:00 with type 22. The rounding below
                                        // still runs on the moved time.
                                        if (dtOutPunch > dtShiftOut && dtOutPunch <= dtConcld)
                                        {
                                            DateTime dtOutOld = dtOutPunch;
                                            dtOutPunch = dtShiftOut;
                                            Adjustment(ref dbAdj, dtOutOld, dtOutPunch, 22, sqlConn, sqlTran);
                                        }
                                    }

                                    //out of grace period
                                    if (hasOutSchedule && dtOutPunch < dtShiftOut)
                                    {
                                        //verify the punch out is after the out grace
                                        DateTime dtAfterOutGrace = dtShiftOut.AddMinutes(-Math.Abs(m_dbGroup.GrpOutGrace));
                                        // Example: 17:00 shift out with out grace 5: a punch at
                                        // 16:57 moves to 17:00 with type 20. With grace -5 it
                                        // moves to 16:55 with type 24. A punch at 16:50 is outside
                                        // the window and is rounded instead.
                                        if (dtOutPunch >= dtAfterOutGrace) //we're within the grace period
                                        {
                                            DateTime dtOutOld = dtOutPunch;
                                            if (m_dbGroup.GrpOutGrace >= 0) // check in grace window
                                            {
                                                dtOutPunch = dtShiftOut; //populate working outPunch Value
                                                Adjustment(ref dbAdj, dtOutOld, dtOutPunch, 20, sqlConn, sqlTran);
                                            }
                                            else
                                            {
                                                //we should always take into consideration the grace period...if grace occurs..
                                                dtOutPunch = dtAfterOutGrace;
                                                Adjustment(ref dbAdj, dtOutOld, dtOutPunch, 24, sqlConn, sqlTran);
                                            }
                                        }
                                        else //no grace
                                        {
                                            dtOutPunch = Round(dtOutPunch, 2, dtShiftOut, ref dbAdj, sqlConn, sqlTran);
                                        }
                                    }
                                    else //normal
                                    {
                                        // Out punches at or after the shift out, including ones
                                        // the post-buffer moved there, and days without an out
                                        // schedule are rounded with the shift-out rules.
                                        dtOutPunch = Round(dtOutPunch, 2, dtShiftOut, ref dbAdj, sqlConn, sqlTran);
                                    }
                                }

                                // go through out adjustments for in punch
                                if (m_dbGroup.GrpInOk == "N")
                                {
                                    // Both raw punches fall before the shift, so the working in
                                    // punch is set equal to the out punch, giving zero minutes.
                                    if (hasInSchedule && dtInPunchOld < dtShiftIn && dtOutPunchOld < dtShiftIn)
                                    {
                                        // The old and new times are equal here, so Adjustment
                                        // writes no row.
                                        DateTime dtOutAd = dtOutPunch;
                                        dtInPunch = dtOutPunch;
                                        Adjustment(ref dbAdj, dtOutAd, dtOutPunch, 2, sqlConn, sqlTran);
                                    }
                                }

                                //go through in adjustments for out punch
                                if (m_dbGroup.GrpOutOk == "N")
                                {
                                    // This mirrors the rule above: when both raw punches come
                                    // after the scheduled out, the day gets zero minutes, again
                                    // with no adjustment row.
                                    if (hasOutSchedule && dtInPunchOld > dtShiftOut && dtOutPunchOld > dtShiftOut)
                                    {
                                        DateTime dtOutAd = dtOutPunch;
                                        dtInPunch = dtOutPunch;
                                        Adjustment(ref dbAdj, dtOutAd, dtOutPunch, 4, sqlConn, sqlTran);
                                    }
                                }

                                //the raw minutes of a timecard
                                // get minutes from midnight for out punch
                                int nTotalOut = (dtOutPunch.Hour * 60) + (dtOutPunch.Minute);
                                // get minutes from midnight for in punch
                                int nTotalIn  = (dtInPunch.Hour  * 60) + (dtInPunch.Minute );

                                // Minutes come from hour and minute only, because seconds were
                                // removed when the punches were copied. Overnight example: in at
                                // 22:00 and out at 06:00 the next day give 1440 - 1320 + 360 =
                                // 480.
                                int nTotal = 0;

                                // if punch out day differs from punch in day 
                                // ie night shift spanning from day to day
                                if (dtOutPunch.Date > dtInPunch.Date)
                                {
                                    // calculate time until midnight from punch in
                                    nTotal = 1440 - ( (dtInPunch.Hour * 60) + (dtInPunch.Minute) );
                                    // add additional minutes until punch out time
                                    nTotal += (dtOutPunch.Hour * 60) + (dtOutPunch.Minute);
                                }
                                else
                                {
                                    // calculate minutes between punch out and punch in
                                    nTotal = nTotalOut - nTotalIn;
                                }

                                // The gross minutes before any deduction are kept separately,
                                // because CalculateMinuteSpan measures break eligibility from them
                                // while nTotal shrinks.
                                int nTotalMinutesOrg = nTotal;

                                // Positive gross time is netted. Negative time is only logged and
                                // leaves the timecard as it was. Exactly zero clears the hour
                                // fields.
                                if (nTotalMinutesOrg > 0)
                                {
                                    // NOTE: subtract break times in programatic order
                                    int nBreakMinutes = 0;
                                    // Inner punches are taken in out/in pairs: rows 1-2, 3-4 and
                                    // so on. The first and last rows are the shift in and out. For
                                    // example, 6 punches give the pairs (1,2) and (3,4).
                                    for (int nLoop = 1; nLoop < AP.RowCount - 1; nLoop += 2)
                                    {
                                       // Each pair's out and in are the raw attendance times, not
                                       // the adjusted shift punches.
                                       DateTime dtOut = AP.GetValueAsDateTime("tc_time", nLoop);
                                       DateTime dtIn = AP.GetValueAsDateTime("tc_time", nLoop + 1);
                                       // The type comes from the out row of the pair, so the pay
                                       // rules follow whatever DeterminePunchType assigned to that
                                       // out punch.
                                       int nType = AP.GetValueAsInt("tc_type", nLoop);

                                       // Spans are written as times after this fixed base, so
                                       // their hour and minute equal the gap's length.
                                       DateTime dtSpanStart = new DateTime(2000, 1, 1, 0, 0, 0);
                                       int nMinutes = 0;

                                       // if spanning different days
                                       if (dtOut.Day != dtIn.Day)
                                       {
                                           // Example across midnight: out at 23:50 and in at 00:20
                                           // give 10 + 20 = 30 minutes. Only the day of the month
                                           // is compared.
                                           nTotalOut = 1440 - ((dtOut.Hour * 60) + (dtOut.Minute));
                                           nTotalIn = (dtIn.Hour * 60) + (dtIn.Minute);

                                           nMinutes = nTotalOut + nTotalIn;
                                       }
                                       else
                                       {
                                           // For a same-day gap, the minutes from midnight of the
                                           // out are subtracted from those of the in.
                                           nMinutes = (((dtIn.Hour * 60) + (dtIn.Minute)) - ((dtOut.Hour * 60) + (dtOut.Minute)));
                                       }

                                       // The span must be under 24 hours and not negative, because
                                       // the DateTime constructor accepts hours from 0 to 23 only.
                                       int nHour = (int)(nMinutes / 60);
                                       nMinutes = nMinutes - ((nHour) * 60);
                                       DateTime dtSpan = new DateTime(2000, 1, 1, nHour, nMinutes, 0);

                                       // Both branches round the span with the pair's type. Meal
                                       // gaps use the meal unit and log type 17, and break gaps
                                       // use the break unit and log type 18.
                                       if (nType == (int)PunchType.Meal1Out || nType == (int)PunchType.Meal2Out)
                                           dtSpan = Round(dtSpan, nType, dtShiftOut, ref dbAdj, sqlConn, sqlTran);
                                       else //in punch function handles time zones.
                                           dtSpan = Round(dtSpan, nType, dtShiftOut, ref dbAdj, sqlConn, sqlTran);

                                       // CalculateMinuteSpan takes dtOut and dtIn as a span
                                       // measured from 2000-01-01 00:00, not as wall-clock times.
                                       // Its dtShiftStart argument is the real gap start.
                                       int nGrossMinutes = CalculateMinuteSpan(nType, dtSpanStart, dtSpan, dtOut, nTotalMinutesOrg, dtInPunch, nBreakMinutes, dtOutPunch, dtOut, dtIn, ref dbAdj, sqlConn, sqlTran);

                                       // nBreakMinutes grows with each pair and is passed on as
                                       // the prior-gap total, so later breaks see the earlier
                                       // deductions.
                                       nBreakMinutes += nGrossMinutes;
                                       nTotal -= nGrossMinutes;
                                    }


                                    // Automatic deductions see the total after the swiped breaks
                                    // were removed.
                                    int nAutoAdjust = CheckAutomaticDeductions(nTotal, dtThisDay, ref dbAdj, nEmpKey, sqlConn, sqlTran);

                                    nTotal = nTotal - nAutoAdjust;

                                    // The manual raw adjustment is applied after all deductions.
                                    // The result is then floored at zero.
                                    if (dbTC.TcRawAdjust != 0) //if there's something in here adjust it.
                                    {
                                        nTotal += dbTC.TcRawAdjust;
                                        // The adjustment row pairs now with now plus the raw
                                        // adjustment, so it records the adjustment's absolute size
                                        // with type 19.
                                        DateTime dt = DateTime.Now;
                                        DateTime dt2 = dt.AddMinutes(dbTC.TcRawAdjust);
                                        Adjustment(ref dbAdj, dt, dt2, 19, sqlConn, sqlTran);
                                    }

                                    if (nTotal < 0) 
                                    {
                                        //last resort check
                                        nTotal = 0;
                                    }
	
                                    // TcHours holds net minutes, and Overtime and WeeklyTotals
                                    // read it back as minutes.
                                    dbTC.TcHours = nTotal;
                                    dbTC.Update(sqlConn, sqlTran);
                                }
                                else if( nTotalMinutesOrg < 0 )
                                {
                                    // Negative raw time is only logged. The timecard is not
                                    // updated for this day.
                                    PunchDataRules.Log(WtLogLevel.error, "Process Employee: Negative raw time calculated for: " + nEmpKey.ToString() + ", " + dtThisDay.ToString());
                                }
                                else
                                {
                                    // Zero gross minutes clear every hour field and still stamp
                                    // the day.
                                    dbTC.TcHours = 0;
                                    dbTC.TcOvtHrs = 0;
                                    dbTC.TcRegHrs = 0;
                                    dbTC.TcOvt2Hrs = 0;
                                    dbTC.TcDay = GetDayNumber(dtThisDay);
                                    if (nTemp >= 0)
                                    {
                                        dbTC.TcLastChanged = DateTime.Now;
                                    }
                                    dbTC.Update(sqlConn, sqlTran);
                                }
                            }
                            else //uneven punches
                            {
                                // An odd punch count leaves the day at zero until the matching
                                // punch arrives.
                                dbTC.TcHours = 0;
                                dbTC.TcOvtHrs = 0;
                                dbTC.TcRegHrs = 0;
                                dbTC.TcOvt2Hrs = 0;
                                dbTC.TcDay = GetDayNumber(dtThisDay);
                                if (nTemp >= 0)
                                {
                                    dbTC.TcLastChanged = DateTime.Now;
                                }
                                dbTC.Update(sqlConn, sqlTran);
                            } //end // first punch in, last punch out
                        }
                        else if (AP.RowCount == 0) //processed on the client so no punches...
                        {
                            // A day with no attendance rows at all is zeroed in the same way.
                            dbTC.TcHours = 0;
                            dbTC.TcOvtHrs = 0;
                            dbTC.TcRegHrs = 0;
                            dbTC.TcOvt2Hrs = 0;
                            dbTC.TcDay = GetDayNumber(dtThisDay);
                            if (nTemp >= 0)
                            {
                                dbTC.TcLastChanged = DateTime.Now;
                            }
                            dbTC.Update(sqlConn, sqlTran);
                        }
                        else
                        {
                            PunchDataRules.Log(WtLogLevel.error, "Process Employee: No Timecard found for  " + nEmpKey.ToString() + ", " + dtThisDay.ToString());
                        }
                    }// end bRecalc
                } //end this day

                // The weekly steps run once, after the day loop, and both use dtStart as the
                // week's first day. WeeklyTotals reads data under nEmpKey, which may now be the
                // temporary key, and reloads the cached records with the real key.
                if (bRecalc)
                {
                    // do overtime...
                    if (Overtime(nEmpKey, dtStart, sqlConn, sqlTran) != 0)
                    {
                        bError = true;
                    }

                    // do weekly totals...
                    if (!bError)
                        bError = WeeklyTotals(nEmpKey, dtStart.Date, sqlConn, sqlTran, m_dbEmp.EmpKey);
                } //end bRecalc

                // In the shown code Overtime returns 0 and WeeklyTotals returns false, so this
                // commits unless an exception was thrown.
                if (!bError)
                    sqlTran.Commit();
                else
                    sqlTran.Rollback();
            }
            catch (Exception exc)
            {
                PunchDataRules.Log(WtLogLevel.error, "Process Employee: Exception: " + exc.Message);
                // A committed or already rolled-back SqlTransaction has no Connection, and this
                // test checks for that before rolling back.
                if (sqlTran != null && sqlTran.Connection != null)
                    sqlTran.Rollback();
                throw exc;
            }
            finally
            {
                if (sqlConn != null)
                    sqlConn.Close();
            }
            return 0;
        }

        /// <summary>
        /// Returns true when timecard_edits has no row for the employee and date, so the day may be
        /// rebuilt from punch_data. A single edit row makes it false.
        /// </summary>
        private bool CanReprocess(int nEmpKey, DateTime date, SqlConnection sqlConnection, SqlTransaction sqlTransaction)
        {
            PunchDataRules.Log(WtLogLevel.trace, "BEGIN WaspTimeRules.CanReprocess " + nEmpKey.ToString() + " : " + date.ToShortDateString());
            bool retval = false;

            WtSqlSelect sqlSelect = new WtSqlSelect();
            sqlSelect.AddFromTable("timecard_edits");
            sqlSelect.AddSelectColumn(WtTimecardEdits.FIELD_TC_EDIT_CODE);
            sqlSelect.AddWhereCriteria(WtTimecardEdits.FIELD_TC_EDIT_EMP, "=", nEmpKey);
            sqlSelect.AddWhereCriteria(WtTimecardEdits.FIELD_TC_EDIT_DATE, "=", date.Date);
            WtSqlResults results = sqlSelect.ExecuteSql(sqlConnection, sqlTransaction);

            if (results.RowCount == 0)
            {
                retval = true;
            }

            PunchDataRules.Log(WtLogLevel.trace, "END WaspTimeRules.CanReprocess returns " + retval.ToString());

            return retval;
        }

        /// <summary>
        /// Deletes every attendance row of the employee on the date, whatever its type, inside the
        /// caller's transaction.
        /// </summary>
        private void DeleteAttendancePunches(int nEmpKey, DateTime date, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            PunchDataRules.Log(WtLogLevel.trace, "BEGIN WaspTimeRules.DeleteAttendancePunches " + nEmpKey.ToString() + " : " + date.ToShortDateString());

            WtSqlDelete sqlDelete = new WtSqlDelete();
            sqlDelete.SetTableName("attendance_punches");
            sqlDelete.AddWhereCriteria(WtAttendancePunches.FIELD_TC_EMP, "=", nEmpKey);
            sqlDelete.AddWhereCriteria(WtAttendancePunches.FIELD_TC_DATE, "=", date.Date);
            sqlDelete.ExecuteSql(sqlConn, sqlTran);

            PunchDataRules.Log(WtLogLevel.trace, "END WaspTimeRules.DeleteAttendancePunches " + nEmpKey.ToString() + " : " + date.ToShortDateString());
        }

        /// <summary>
        /// Deletes the day's attendance rows only when CanReprocess allows it, so days with
        /// recorded edits keep their punches.
        /// </summary>
        private void DeleteExistingAttendancePunchesWhenNoEditsExist(int nEmpKey, DateTime date, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            PunchDataRules.Log(WtLogLevel.trace, "BEGIN WaspTimeRules.DeleteExistingAttendancePunchesWhenNoEditsExist " + nEmpKey.ToString() + " : " + date.ToShortDateString());

            if (CanReprocess(nEmpKey, date, sqlConn, sqlTran))
            {
                DeleteAttendancePunches(nEmpKey, date, sqlConn, sqlTran);
            }

            PunchDataRules.Log(WtLogLevel.trace, "END WaspTimeRules.DeleteExistingAttendancePunchesWhenNoEditsExist " + nEmpKey.ToString() + " : " + date.ToShortDateString());
        }

        /// <summary>
        /// Compares two sets of attendance rows for one date and writes a timecard_edits row for
        /// each Changed, Deleted or Added punch. Rows under the fixed key in the first query are
        /// the new side, and rows under nEmpKey are the old side. One edit object is reused for
        /// every insert, and NullColumn clears whichever time does not apply.
        /// </summary>
        public void SaveHistory(int nEmpKey, string sLoggedIn, DateTime dtSaveDate, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            int nPosNew = 0;

            bool bNext = true;

            string sAction;

            DateTime dtAttendanceDate;
            DateTime dtAttendanceTime;
            DateTime dtSaveAttendanceDate;
            DateTime dtSaveAttendanceTime;

            WtTimecardEdits dbTcEdit = new WtTimecardEdits();

            // Employee, change date and change time are set once and stay the same on every edit
            // row this call writes.
            dbTcEdit.TcEditEmp = nEmpKey;
            dbTcEdit.TcEditChangeDate = DateTime.Today;
            dbTcEdit.TcEditChangeTime = DateTime.Now;

            if (sLoggedIn.Length > 0)
            {
                // A positive key names that employee, -1 gives "System", and an empty string gives
                // "None". Convert.ToDecimal throws on text that is not a number, and 0 or other
                // negative values leave the name unset.
                decimal dEmp = Convert.ToDecimal(sLoggedIn);
                if (dEmp > 0)
                {
                    WtEmployee m_dbScanEmployee = new WtEmployee();
                    m_dbScanEmployee.AddKeyField(WtEmployee.FIELD_EMP_KEY);
                    m_dbScanEmployee.EmpKey = Convert.ToInt32(sLoggedIn);
                    if (m_dbScanEmployee.Retrieve(sqlConn, sqlTran))
                        dbTcEdit.TcEditName = m_dbScanEmployee.EmpLname + ", " + m_dbScanEmployee.EmpFname + " " + m_dbScanEmployee.EmpMname;
                    else
                        dbTcEdit.TcEditName = "None";
                }
                else if (dEmp == decimal.MinusOne) //Real-Time processing
                {
                    dbTcEdit.TcEditName = "System";
                }
            }
            else
                dbTcEdit.TcEditName = "None";

            WtSqlSelect sqlSelect = new WtSqlSelect();
            sqlSelect.AddFromTable("attendance_punches");
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_PUNCH_ID);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_DATE);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_TIME);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_TYPE);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_EMP);
            // The new side is every row stored under the fixed key in this filter for the date.
            sqlSelect.AddWhereCriteria(WtAttendancePunches.FIELD_TC_EMP + "=-9998999 and " + WtAttendancePunches.FIELD_TC_DATE + "='" + dtSaveDate.ToString("yyyy-MM-dd") + "'");
            sqlSelect.SetOrderBy(WtAttendancePunches.FIELD_TC_DATE + ", " + WtAttendancePunches.FIELD_TC_TIME);
            WtSqlResults resultsNew = sqlSelect.ExecuteSql(sqlConn, sqlTran);

            sqlSelect = new WtSqlSelect();
            sqlSelect.AddFromTable("attendance_punches");
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_PUNCH_ID);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_DATE);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_TIME);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_TYPE);
            sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_EMP);
            sqlSelect.AddWhereCriteria(WtAttendancePunches.FIELD_TC_EMP + "=" + nEmpKey.ToString() + " and " + WtAttendancePunches.FIELD_TC_DATE + "='" + dtSaveDate.ToString("yyyy-MM-dd") + "'");
            sqlSelect.SetOrderBy(WtAttendancePunches.FIELD_TC_DATE + ", " + WtAttendancePunches.FIELD_TC_TIME);
            WtSqlResults resultsOldSaved = sqlSelect.ExecuteSql(sqlConn, sqlTran);

            // With new rows present, both lists are merged in date and time order. Without them,
            // every old row is a deletion.
            if (resultsNew.RowCount > 0)
            {
                for (int nPosOld = 0; nPosOld < resultsOldSaved.RowCount; nPosOld++)
                {
                    // bNext is reset for each old row. The inner loop repeats only after an Added
                    // row, so that the same old row is compared with the next new one.
                    bNext = true;

                    dtSaveAttendanceDate = resultsOldSaved.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_DATE, nPosOld);
                    dtSaveAttendanceTime = resultsOldSaved.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_TIME, nPosOld);

                    // This merge pairs sorted old and new punches. Equal times match, different
                    // times on the same date are "Changed", an old date with no new match is
                    // "Deleted", and extra new rows are "Added".
                    while (bNext && nPosNew <= resultsNew.RowCount)
                    {
                        bNext = false;

                        if (nPosNew < resultsNew.RowCount)
                        {
                            dtAttendanceDate = resultsNew.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_DATE, nPosNew);
                            dtAttendanceTime = resultsNew.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_TIME, nPosNew);
                        }
                        else
                        {
                            // The year-3000 sentinel sorts after every real date, so the old rows
                            // left over are logged as deleted.
                            dtAttendanceDate = new DateTime(3000, 1, 1);
                            dtAttendanceTime = new DateTime(3000, 1, 1);
                        }

                        // Example: old rows 08:00 and 12:00, new rows 08:00, 12:30, 13:00 and
                        // 17:00. 08:00 matches, 12:00 against 12:30 is Changed, and 13:00 and
                        // 17:00 are left for the final loop, which marks them Added.
                        if (dtSaveAttendanceDate == dtAttendanceDate) // same date
                        {
                            if (dtSaveAttendanceTime == dtAttendanceTime) // same time is the same punch
                                nPosNew++;
                            else
                            {
                                sAction = "Changed";

                                dbTcEdit.TcEditCode = sAction;
                                dbTcEdit.TcPrevTime = dtSaveAttendanceTime;
                                dbTcEdit.TcEditTime = dtAttendanceTime;
                                dbTcEdit.TcEditDate = dtSaveAttendanceDate;
                                dbTcEdit.Insert(sqlConn, sqlTran);

                                nPosNew++; // goto next new key
                            }
                        }
                        else if (dtSaveAttendanceDate < dtAttendanceDate) // don't see a match in the NEW table, must have been deleted
                        {
                            sAction = "Deleted";

                            dbTcEdit.TcEditCode = sAction;
                            dbTcEdit.TcPrevTime = dtSaveAttendanceTime;
                            // NullColumn clears the edit time left by an earlier insert, because a
                            // deletion has no new time.
                            dbTcEdit.NullColumn(WtTimecardEdits.FIELD_TC_EDIT_TIME);
                            dbTcEdit.TcEditDate = dtSaveAttendanceDate;
                            dbTcEdit.Insert(sqlConn, sqlTran);
                        }
                        else // the new table has entries not found in the old table, must be added...
                        {
                            sAction = "Added";

                            dbTcEdit.TcEditCode = sAction;
                            // An addition has no previous time, so that column is nulled.
                            dbTcEdit.NullColumn(WtTimecardEdits.FIELD_TC_PREV_TIME);
                            dbTcEdit.TcEditTime = dtAttendanceTime;
                            dbTcEdit.TcEditDate = dtAttendanceDate;
                            dbTcEdit.Insert(sqlConn, sqlTran);

                            bNext = true; // read old row again since it is now compared to a new row
                            nPosNew++; // goto next new key
                        }// end if data compare
                    }//end while next
                }// end for old saved punches
            }
            else // no new punches...just cycle through old saved one's and insert deleted records
            {
                // Without new rows, every old row is logged as Deleted with its previous time.
                for (int nPosOld = 0; nPosOld < resultsOldSaved.RowCount; nPosOld++)
                {
                    dtSaveAttendanceDate = resultsOldSaved.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_DATE, nPosOld);
                    dtSaveAttendanceTime = resultsOldSaved.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_TIME, nPosOld);

                    sAction = "Deleted";
                    dbTcEdit.TcEditCode = sAction;
                    dbTcEdit.TcPrevTime = dtSaveAttendanceTime;
                    dbTcEdit.NullColumn(WtTimecardEdits.FIELD_TC_EDIT_TIME);
                    dbTcEdit.TcEditDate = dtSaveAttendanceDate;
                    dbTcEdit.Insert(sqlConn, sqlTran);
                }//end for
            }

            // at least one new record was not found in the OLD Save timecards (ADDED)
            for (int nPos = nPosNew; nPos < resultsNew.RowCount; nPos++)
            {
                // New rows the merge never reached are logged as Added.
                dtAttendanceDate = resultsNew.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_DATE, nPos);
                dtAttendanceTime = resultsNew.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_TIME, nPos);

                sAction = "Added";
                dbTcEdit.TcEditCode = sAction;
                dbTcEdit.NullColumn(WtTimecardEdits.FIELD_TC_PREV_TIME);
                dbTcEdit.TcEditTime = dtAttendanceTime;
                dbTcEdit.TcEditDate = dtAttendanceDate;
                dbTcEdit.Insert(sqlConn, sqlTran);
            }//end for remaining
        }

        /// <summary>
        /// Returns how many minutes of one out/in gap to take off the day. It first trims the gap
        /// to the worked time when early or late punches are not allowed. It then applies the paid
        /// code of the break or meal named by nType and logs an adjustment for what it deducts.
        /// dtShiftIn and dtShiftOut receive the adjusted in and out punches, while dtShiftStart and
        /// dtGapStart receive the real gap start.
        /// </summary>
        private int CalculateMinuteSpan(int nType, DateTime dtOut, DateTime dtIn, DateTime dtShiftStart,
                                        int nTotal, DateTime dtShiftIn, int nPriorGapTotal, DateTime dtShiftOut,
                                        DateTime dtGapStart, DateTime dtGapEnd, ref WtAdjustments dbAdj, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            // Minutes are taken from hour and minute only. Because the caller passes a 2000-01-01
            // base, a 45 minute gap becomes 45 - 0 = 45.
            int nGap = ( (dtIn.Hour  * 60) + (dtIn.Minute )) - ((dtOut.Hour * 60) + (dtOut.Minute));

            int nSpan = 0;  //minutes deducted for a scheduled break

            // This is the time from the adjusted shift in to the gap start. The Hours and Minutes
            // parts drop whole days, so the value is correct only for spans under 24 hours.
            TimeSpan span = new TimeSpan(dtShiftStart.Ticks - dtShiftIn.Ticks);
            int nTrimStartToShift = (span.Hours * 60) + span.Minutes;

            //did this gap start before the shift?
            if (m_dbGroup.GrpInOk == "N")
            {
                // With early punches disallowed, a gap ending at or before the adjusted in punch
                // deducts nothing.
                if (dtGapEnd <= dtShiftIn)
                    return 0; //ignore..entire gap occurs before shift...
                else if (nTrimStartToShift < 0) //where we must trim the gap start...
                {
                    // A negative trim means the gap began before the shift in. The overlap is
                    // taken off the gap so only in-shift minutes count.
                    nGap += nTrimStartToShift;
                    nTrimStartToShift = 0;
                }
            }

            //did this gap end after the shift?
            if (m_dbGroup.GrpOutOk == "N")
            {
                // With late punches disallowed, a gap starting at or after the adjusted out punch
                // deducts nothing, and a gap ending after it is shortened. Example: with the out
                // punch at 17:00, a 20 minute gap from 16:50 to 17:10 loses 10 minutes, leaving
                // 10.
                if (dtGapStart >= dtShiftOut)
                    return 0; //ignore..entire gap occurs after shift...
                else if (dtGapEnd > dtShiftOut) //when we must trim the gap end...
                {
                    TimeSpan spanTrimEndToShift = new TimeSpan(dtGapEnd.Ticks - dtShiftOut.Ticks);
                    nGap -= (spanTrimEndToShift.Hours * 60) + spanTrimEndToShift.Minutes;
                }
            }

            // These defaults apply to any type other than the four outs: paid code "L" with a zero
            // period and a zero threshold. Traced below, such a gap starting after the in punch is
            // deducted in full and logged as type 7.
            string sPaid = "L";
            DateTime dtPeriod = new DateTime(2005, 1, 1, 0, 0, 0, 0);
            int nAfter = 0; 
            DateTime dtAfter;
            int nPeriod = 0;
            string sSwipe = "";
            int nAdjType = 6;

            // Each out type reads its own group settings: paid code, period, eligibility mode,
            // threshold and swipe mode. Breaks log from base code 6 and meals from base code 11,
            // and the branches below add 1 to 3.
            switch (nType) 
            {
                case(int)PunchType.Break1Out:
                    sPaid = m_dbGroup.GrpAmPaid;
                    dtPeriod = m_dbGroup.GrpAmPeriod;
                    nPeriod = m_dbGroup.GrpBrk1Eligibility;
                    dtAfter = m_dbGroup.GrpAmAfter;
                    nAfter = dtAfter.Hour * 60 + dtAfter.Minute;
                    sSwipe = m_dbGroup.GrpAmSwipe;
                    break;
                case(int)PunchType.Meal1Out:
                    sPaid = m_dbGroup.GrpMealPaid;
                    dtPeriod = m_dbGroup.GrpMealPeriod;
                    nPeriod = m_dbGroup.GrpMeal1Eligibility;
                    dtAfter = m_dbGroup.GrpMealAfter;
                    nAfter = dtAfter.Hour * 60 + dtAfter.Minute;
                    sSwipe = m_dbGroup.GrpMealSwipe;
                    nAdjType = 11;
                    break;
                case(int)PunchType.Break2Out:
                    sPaid = m_dbGroup.GrpPmPaid;
                    dtPeriod = m_dbGroup.GrpPmPeriod;
                    nPeriod = m_dbGroup.GrpBrk2Eligibility;
                    dtAfter = m_dbGroup.GrpPmAfter;
                    nAfter = dtAfter.Hour * 60 + dtAfter.Minute;
                    sSwipe = m_dbGroup.GrpPmSwipe;
                    break;
                case(int)PunchType.Meal2Out:
                    sPaid = m_dbGroup.GrpMeal2Paid;
                    dtPeriod = m_dbGroup.GrpMeal2Period;
                    nPeriod = m_dbGroup.GrpMeal2Eligibility;
                    dtAfter = m_dbGroup.GrpMeal2After;
                    nAfter = dtAfter.Hour * 60 + dtAfter.Minute;
                    sSwipe = m_dbGroup.GrpMeal2Swipe;
                    nAdjType = 11;
                    break;
            }

            // Period and threshold are both times of day turned into minutes, so 00:30 gives 30.
            int nPer = dtPeriod.Hour * 60 + dtPeriod.Minute;
            int nTime;

            // Paid codes: "Y" means the break is fully paid once eligible. "L" pays up to the
            // period, so a 40 minute gap with a 30 minute period deducts 10. "N" deducts the whole
            // gap. "M" deducts at least the period. "E" deducts the period only when the swipe
            // mode is "A", and only before the eligibility time.
            switch (sPaid) 
            {
                case "Y":
                case "L":
                    // The eligibility time nTime is the day's gross total when the eligibility
                    // mode is 1, and otherwise the minutes from the in punch to the gap start.
                    if (nPeriod == 1) 
                    {
                        nTime = nTotal;
                    } 
                    else 
                    {
                        nTime = nTrimStartToShift;
                    }
                    // Earlier gaps are taken from the elapsed time, floored at zero, so a later
                    // break's eligibility counts worked minutes only.
                    if (nPriorGapTotal > nTime) 
                    {
                        nTime = 0;
                    } 
                    else 
                    {
                        nTime -= nPriorGapTotal;
                    }
                    // Before the threshold, both codes deduct the whole gap. Example: threshold
                    // 240, a gap starting 180 minutes after the in punch, gap 30: all 30 minutes
                    // go, logged with the base code. Past the threshold, "Y" deducts nothing.
                    if (nTime >= nAfter) 
                    {
                        if (sPaid == "L") 
                        {
                            if (nGap > nPer) 
                            {
                                nSpan = nGap - nPer;
                                // The adjustment runs from the gap's out time back by the deducted
                                // minutes, so its logged size equals nSpan.
                                Adjustment(ref dbAdj,dtOut, dtOut.AddMinutes(-nSpan), nAdjType+1, sqlConn, sqlTran);
                            } 
                            else 
                            {
                                nSpan = 0;
                            }
                        } 
                        else 
                        {
                            nSpan = 0;
                        }
                    } 
                    else 
                    {
                        nSpan = nGap;
                        Adjustment(ref dbAdj,dtOut, dtOut.AddMinutes(-nSpan), nAdjType, sqlConn, sqlTran);
                    }
                    break;
                case "N":
                // For "N" and "M" the eligibility time is computed as above, but the deduction
                // does not depend on it.
                case "M":
                    if (nPeriod == 1) 
                    {
                        nTime = nTotal;

                    } 
                    else
                    {
                        nTime = nTrimStartToShift;
                    }

                    if (nPriorGapTotal > nTime) 
                    {
                        nTime = 0;
                    } 
                    else 
                    {
                        nTime -= nPriorGapTotal;
                    }
                    if (sPaid == "M") 
                    {
                        // "M" deducts at least the period. Example with a 30 minute period: a 20
                        // minute gap deducts 30 and a 45 minute gap deducts 45. Both log the base
                        // code plus 3.
                        if (nGap < nPer) 
                        {
                            nSpan = nPer;
                            Adjustment(ref dbAdj,dtOut, dtOut.AddMinutes(-nSpan), nAdjType+3, sqlConn, sqlTran);
                        } 
                        else 
                        {
                            nSpan = nGap;
                            Adjustment(ref dbAdj,dtOut, dtOut.AddMinutes(-nSpan), nAdjType+3, sqlConn, sqlTran);
                        }
                    } 
                    else
                    {
                        // "N" deducts the whole gap and logs the base code plus 2.
                        nSpan = nGap;
                        Adjustment(ref dbAdj,dtOut, dtOut.AddMinutes(-nSpan), nAdjType+2, sqlConn, sqlTran);
                    }
                    break;
                case "E":
                    // For "E", eligibility modes 1 and 2 behave as for the other codes, and any
                    // other mode falls back to the in-punch measure.
                    if (nPeriod == 1) 
                    {
                        nTime = nTotal;
                    } 
                    else if (nPeriod == 2) 
                    {
                        nTime = nTrimStartToShift;
                    } 
                    else 
                    {
                        nTime = nTrimStartToShift;
                    }
                    if (nPriorGapTotal > nTime) 
                    {
                        nTime = 0;
                    } 
                    else 
                    {
                        nTime -= nPriorGapTotal;
                    }
                    // Before the threshold, swipe mode "A" deducts exactly the period, and any
                    // other swipe mode deducts the whole gap without an adjustment row. Past the
                    // threshold only the excess over the period goes: a 40 minute gap with a 30
                    // minute period deducts 10.
                    if (nTime < nAfter) 
                    {
                        if (sSwipe == "A") 
                        {
                            nSpan = nPer;
                            Adjustment(ref dbAdj,dtOut, dtOut.AddMinutes(-nSpan), nAdjType+2, sqlConn, sqlTran);
                        } 
                        else 
                        {
                            nSpan = nGap;
                        }
                    } 
                    else 
                    {
                        if (nGap - nPer > 0) 
                        {
                            nSpan = nGap - nPer;
                            Adjustment(ref dbAdj,dtOut, dtOut.AddMinutes(-nSpan), nAdjType+1, sqlConn, sqlTran);
                        }
                    }
                    break;
            }
            return nSpan;
        }
        /// <summary>
        /// Adds up automatic deductions for breaks and meals the employee did not swipe. A slot is
        /// checked only when its exclude flag is 1, its swipe mode is "A" and its paid code is "E",
        /// "N" or "M". When the day holds at most one punch of that slot's types, AutoDeduct
        /// decides the minutes. An adjustment is logged with type 10 for breaks or 15 for meals.
        /// </summary>
        private int CheckAutomaticDeductions(int nTotalMinutes, DateTime dtThisDay, ref WtAdjustments dbAdj, int nEmpKey, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            int nAdjustment = 0;
            // Each logged deduction runs from this fixed date to MinSqlDateTime plus the deducted
            // minutes.
            DateTime dtDelTime = new DateTime(1900, 1, 1);
            string sEmpKey = nEmpKey.ToString();
            // Every slot's query starts from this text, covering the same employee and day, and
            // appends its own type test.
            string sEmpStatement = "tc_emp = " + sEmpKey + " and tc_date = '" + dtThisDay.ToString("yyyy-MM-dd") + "' and ";
			
            // One select object is reused. ClearWhereCriteria before each slot keeps the previous
            // slot's filter out.
            WtSqlSelect sqlSelect = new WtSqlSelect();
			sqlSelect.AddFromTable("attendance_punches");
			sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_TIME);
			sqlSelect.AddSelectColumn(WtAttendancePunches.FIELD_TC_TYPE);
			sqlSelect.SetOrderBy(WtAttendancePunches.FIELD_TC_TIME);

            if (m_dbGroup.GrpBrk1Exclude == 1)
            {
	            // Paid codes map to a rank: "E" 4, "N" 3, "M" 2, "L" 1, and anything else 0. Only
	            // ranks above 1 deduct, so "L", "Y" and unknown codes never do.
	            int nSwipePunch = 0;
	            if (m_dbGroup.GrpAmPaid == "E") 
                {
		            nSwipePunch = 4;
	            } 
                else if (m_dbGroup.GrpAmPaid == "N") 
                {
		            nSwipePunch = 3;
	            } 
                else if (m_dbGroup.GrpAmPaid == "M") 
                {
		            nSwipePunch = 2;
	            } 
                else if (m_dbGroup.GrpAmPaid == "L") 
                {
		            nSwipePunch = 1;
	            }
	            if (m_dbGroup.GrpAmSwipe == "A" && nSwipePunch > 1) 
                {
		            string sAdjustStatement;
		            sAdjustStatement = sEmpStatement + " (tc_type = " + ((int)PunchType.Break1In).ToString();
		            sAdjustStatement = sAdjustStatement + " or tc_type = " + ((int)PunchType.Break1Out).ToString() + ")";					
		            sqlSelect.ClearWhereCriteria();
		            sqlSelect.AddWhereCriteria(sAdjustStatement);
		            sqlSelect.SetOrderBy(WtAttendancePunches.FIELD_TC_TIME);
		            WtSqlResults results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
		            // The automatic deduction applies only when the employee did not swipe a full
		            // out/in pair for this break.
		            if (results.RowCount <= 1) 
                    {
			            int nAfter = Members.ConvertDateTimeToMinutes(m_dbGroup.GrpAmAfter);
			            DateTime dtPeriod = m_dbGroup.GrpAmPeriod;
			            // Break1 is checked first, so the running total it logs equals its own
			            // deduction.
			            nAdjustment += AutoDeduct(nSwipePunch, nTotalMinutes, nAfter, dtPeriod);
			            DateTime dt = Members.MinSqlDateTime.AddMinutes(nAdjustment);
			            Adjustment(ref dbAdj,dtDelTime , dt , 10, sqlConn, sqlTran);
		            }
	            }
            }				
			
            if (m_dbGroup.GrpBrk2Exclude == 1)
            {
	            int nSwipePunch = 0;
	            if (m_dbGroup.GrpPmPaid == "E") 
                {
		            nSwipePunch = 4;
	            } 
                else if (m_dbGroup.GrpPmPaid == "N") 
                {
		            nSwipePunch = 3;
	            } 
                else if (m_dbGroup.GrpPmPaid == "M") 
                {
		            nSwipePunch = 2;
	            } 
                else if (m_dbGroup.GrpPmPaid == "L") 
                {
		            nSwipePunch = 1;
	            }
	            if (m_dbGroup.GrpPmSwipe == "A" && nSwipePunch > 1) 
                {
		            string sAdjustStatement;
		            sAdjustStatement = sEmpStatement + " (tc_type = " + ((int)PunchType.Break2In).ToString();
		            sAdjustStatement = sAdjustStatement + " or tc_type = " + ((int)PunchType.Break2Out).ToString() + ")";					
		            sqlSelect.ClearWhereCriteria();
		            sqlSelect.AddWhereCriteria(sAdjustStatement);
		            WtSqlResults results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
		            if (results.RowCount <= 1) 
                    {
			            int nAfter = Members.ConvertDateTimeToMinutes(m_dbGroup.GrpPmAfter);
			            DateTime dtPeriod = m_dbGroup.GrpPmPeriod;
			            // The later slots log their own amount, not the running total.
			            int nNewTotal = AutoDeduct(nSwipePunch, nTotalMinutes, nAfter, dtPeriod);
			            nAdjustment += nNewTotal;

			            DateTime dt = Members.MinSqlDateTime.AddMinutes(nNewTotal);
			            Adjustment(ref dbAdj,dtDelTime , dt , 10, sqlConn, sqlTran);
		            }
	            }
            }				
			
            if (m_dbGroup.GrpMeal1Exclude == 1)
            {
	            int nSwipePunch = 0;
	            if (m_dbGroup.GrpMealPaid == "E") 
                {
		            nSwipePunch = 4;
	            } 
                else if (m_dbGroup.GrpMealPaid == "N") 
                {
		            nSwipePunch = 3;
	            } 
                else if (m_dbGroup.GrpMealPaid == "M") 
                {
		            nSwipePunch = 2;
	            } 
                else if (m_dbGroup.GrpMealPaid == "L") 
                {
		            nSwipePunch = 1;
	            }
	            if (m_dbGroup.GrpMealSwipe == "A" && nSwipePunch > 1) 
                {
		            string sAdjustStatement;
		            sAdjustStatement = sEmpStatement + " (tc_type = " + ((int)PunchType.Meal1Out).ToString();
		            sAdjustStatement = sAdjustStatement + " or tc_type = " + ((int)PunchType.Meal1In).ToString() + ")";					
		            sqlSelect.ClearWhereCriteria();
		            sqlSelect.AddWhereCriteria(sAdjustStatement);
		            WtSqlResults results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
		            if (results.RowCount <= 1) 
                    {
			            int nAfter = Members.ConvertDateTimeToMinutes(m_dbGroup.GrpMealAfter);
			            DateTime dtPeriod = m_dbGroup.GrpMealPeriod;
			            int nNewTotal = AutoDeduct(nSwipePunch, nTotalMinutes, nAfter, dtPeriod);
			            nAdjustment += nNewTotal;

			            DateTime dt = Members.MinSqlDateTime.AddMinutes(nNewTotal);
			            Adjustment(ref dbAdj,dtDelTime , dt , 15, sqlConn, sqlTran);
		            }
	            }
            }				
			
            if (m_dbGroup.GrpMeal2Exclude == 1)
            {
	            int nSwipePunch = 0;
	            if (m_dbGroup.GrpMeal2Paid == "E") 
                {
		            nSwipePunch = 4;
	            } 
                else if (m_dbGroup.GrpMeal2Paid == "N") 
                {
		            nSwipePunch = 3;
	            } 
                else if (m_dbGroup.GrpMeal2Paid == "M") 
                {
		            nSwipePunch = 2;
	            } 
                else if (m_dbGroup.GrpMeal2Paid == "L") 
                {
		            nSwipePunch = 1;
	            }
	            if (m_dbGroup.GrpMeal2Swipe == "A" && nSwipePunch > 1) 
                {
		            string sAdjustStatement;
		            sAdjustStatement = sEmpStatement + " (tc_type = " + ((int)PunchType.Meal2Out).ToString();
		            sAdjustStatement = sAdjustStatement + " or tc_type = " + ((int)PunchType.Meal2In).ToString() + ")";					
		            sqlSelect.ClearWhereCriteria();
		            sqlSelect.AddWhereCriteria(sAdjustStatement);
		            WtSqlResults results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
		            if (results.RowCount <= 1) 
                    {
			            int nAfter = Members.ConvertDateTimeToMinutes(m_dbGroup.GrpMeal2After);
			            DateTime dtPeriod = m_dbGroup.GrpMeal2Period;
			            int nNewTotal = AutoDeduct(nSwipePunch, nTotalMinutes, nAfter, dtPeriod);
			            nAdjustment += nNewTotal;

			            DateTime dt = Members.MinSqlDateTime.AddMinutes(nNewTotal);
			            Adjustment(ref dbAdj,dtDelTime , dt , 15, sqlConn, sqlTran);
		            }
	            }
            }				
			
            // ProcessEmployee takes this sum off the day's net minutes.
            return nAdjustment;
        }

        /// <summary>
        /// Returns either the period's minutes or 0 for one slot. The slot's threshold arrives as
        /// nGrpPeriodMin.
        /// </summary>
        private int AutoDeduct(int nType, int nTotalMinutes, int nGrpPeriodMin, DateTime dtGrpPeriod)
        {
            int nAdjustment = 0;
            // Codes 1-3 deduct the period once worked minutes reach the threshold. Code 4 ("E")
            // deducts it only below the threshold.
            if (nType < 4) 
            {
                // Example: period 00:30, threshold 300 and 360 worked minutes with rank 3 deduct
                // 30. With only 200 worked minutes, nothing is deducted.
                if (nTotalMinutes >= nGrpPeriodMin) 
                {
                    nAdjustment = dtGrpPeriod.Hour * 60 + dtGrpPeriod.Minute;
                } 
            } 
            else 
            {
                // Example for rank 4: period 00:30, threshold 300 and 200 worked minutes deduct
                // 30.
                if (nTotalMinutes < nGrpPeriodMin) 
                {
                    nAdjustment = dtGrpPeriod.Hour * 60 + dtGrpPeriod.Minute;
                } 
            }
            return nAdjustment;
        }
        
        
        /// <summary>
        /// Splits the week's daily minutes into regular, overtime and overtime 2, writes them to
        /// the week's timecards and rebuilds the week's daily_weekly_ovt_rpt row. Daily thresholds
        /// come from the group, per-day override flags and timecard overrides. Depending on the
        /// group's method, weekly limits can replace the daily split. It always returns 0.
        /// </summary>
        private int Overtime(int nEmpKey, DateTime dtStart, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            PunchDataRules.Log(WtLogLevel.trace, "Processing Overtime for: " + nEmpKey.ToString() + " : " + dtStart.ToShortDateString());

	        WtSqlSelect sqlStmt = new WtSqlSelect();
	        sqlStmt.AddFromTable("timecards");
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_EMP);
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_DATE);
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_REG_HRS);
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_HOURS);
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OTHER);
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OT2_OVERRIDE);
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OT_OVERRIDE);
	        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OTH_HRS);
	        sqlStmt.AddWhereCriteria(WtTimecards.FIELD_TC_EMP, "=", nEmpKey);
	        // The week is dtStart plus the following days up to kDaysInAWeek - 1, ordered by date.
	        // The day arrays below are indexed by row.
	        sqlStmt.AddWhereCriteria(WtTimecards.FIELD_TC_DATE, ">=", Members.DateTimeToTcDate(dtStart), true);
	        sqlStmt.AddWhereCriteria(WtTimecards.FIELD_TC_DATE, "<=", Members.DateTimeToTcDate(dtStart.AddDays(WaspWebService.kDaysInAWeek-1)), true);
	        sqlStmt.SetOrderBy(WtTimecards.FIELD_TC_DATE);
	        WtSqlResults TC = sqlStmt.ExecuteSql(sqlConn, sqlTran);

	        //number of days employee worked
	        int nCnt = 0;
	        //populate raw minutes by day
	        int[] nRawTotal = new int[WaspWebService.kDaysInAWeek];
	        // nRawTotal, nRawPaid and nRawAbsenceOT hold running totals, so the last slot holds
	        // the week's sum.
	        int[] nRawPaid = new int[WaspWebService.kDaysInAWeek];
	        int[] nRawAbsenceOT = new int[WaspWebService.kDaysInAWeek];
	        //populate the regular time by day
	        int[] nReg = new int[WaspWebService.kDaysInAWeek];
	        //populate the overtime by day
	        int[] nOvt = new int[WaspWebService.kDaysInAWeek];
	        //populate the overtime 2 by day
	        int[] nOvt2 = new int[WaspWebService.kDaysInAWeek];
	        //populate the makeup absence time 
	        int[] nPaidAbsence = new int[WaspWebService.kDaysInAWeek];
	        //daily overtime thresholds
	        int[] nProcessedOtHours = new int[WaspWebService.kDaysInAWeek];
	        int[] nProcessedOt2Hours = new int[WaspWebService.kDaysInAWeek];
	
	        //weekly overtime
	        int nWeekOvertime = 0;
	        //weekly overtime 2
	        int nWeekOvertime2 = 0;
	        //populate the daily overtime total
	        int nOvertimeMinutes = 0;
	        //populate the daily overtime2 total
	        int nOvertime2Minutes = 0;
	        //total minutes of the week including overtime absences
	        int nWeekTotal = 0;

            // Makeup time-off rows of the week. A row flagged "Y" supplies minutes that raise that
            // day's thresholds, so makeup time stays regular.
            WtSqlSelect sqlStmt1 = new WtSqlSelect();
	        sqlStmt1.AddFromTable("makeup_timeoff");
	        sqlStmt1.AddSelectColumn(WtMakeupTimeoff.FIELD_MK_DATE);
	        sqlStmt1.AddSelectColumn(WtMakeupTimeoff.FIELD_MK_MAKEUP_FLAG);
	        sqlStmt1.AddSelectColumn(WtMakeupTimeoff.FIELD_MK_MAKEUP_HRS);
	        sqlStmt1.AddWhereCriteria(WtMakeupTimeoff.FIELD_MK_EMP, "=", nEmpKey);
	        sqlStmt1.AddWhereCriteria(WtMakeupTimeoff.FIELD_MK_DATE, ">=", dtStart.Date);
	        sqlStmt1.AddWhereCriteria(WtMakeupTimeoff.FIELD_MK_DATE, "<=", dtStart.AddDays(WaspWebService.kDaysInAWeek-1).Date);
	        sqlStmt1.SetOrderBy(WtMakeupTimeoff.FIELD_MK_DATE);
	        WtSqlResults MK = sqlStmt1.ExecuteSql(sqlConn, sqlTran);

            if (MK.RowCount > 0)
            {
                //what day are we executing this function on
                int nOuter = 0;
                for (int nI = 0; nI < WaspWebService.kDaysInAWeek; nI++)
                {
                    // Makeup rows are sorted by date and matched as the days advance. A row dated
                    // outside this walk stops further matching.
                    DateTime adj_date = MK.GetValueAsDateTime(WtMakeupTimeoff.FIELD_MK_DATE, nOuter);
                    DateTime dUnpaid = dtStart.AddDays(nI);
                    string sFlag = MK.GetValueAsString(WtMakeupTimeoff.FIELD_MK_MAKEUP_FLAG, nOuter);

                    // Example: a week starting Sunday with makeup rows for Tuesday and Thursday.
                    // Day 2 matches the first row, day 4 matches the second, and the loop stops
                    // because every row was used.
                    if (adj_date.Date == dUnpaid.Date)
                    {
                        if (sFlag == "Y")
                        {
                            DateTime dtm = MK.GetValueAsDateTime(WtMakeupTimeoff.FIELD_MK_MAKEUP_HRS, nOuter); // time is defined as date 1900-jan-1
                            int mins = (dtm.Hour * 60) + (dtm.Minute);
                            nPaidAbsence[nI] = mins;
                        }
                        nOuter++;
                        if (nOuter == MK.RowCount)
                            break;
                    }
                }
            }

	        //this populates all defaults with the ss1 schedule.
	        if (m_dbGroup.GrpMlIn1.Minute > 0)
		        if(m_dbGroup.GrpMlIn1.Minute == 1)
			        nProcessedOtHours[0] = 9975;
		        else
			        nProcessedOtHours[0] = -1;
        	
	        // For each weekday slot, the minute of the group's time is a flag. Minute 1 makes the
	        // whole day overtime (9975). Any other non-zero minute stores -1, meaning no daily
	        // overtime. Minute 0 leaves 0, meaning the group thresholds apply. The first slot is
	        // handled just above.
	        if (m_dbGroup.GrpMlIn2.Minute > 0)
		        if(m_dbGroup.GrpMlIn2.Minute == 1)
			        nProcessedOtHours[1] = 9975;
		        else
			        nProcessedOtHours[1] = -1;
        	
	        if (m_dbGroup.GrpMlIn3.Minute > 0)
		        if(m_dbGroup.GrpMlIn3.Minute == 1)
			        nProcessedOtHours[2] = 9975;
		        else
			        nProcessedOtHours[2] = -1;

	        if (m_dbGroup.GrpMlIn4.Minute > 0)
		        if(m_dbGroup.GrpMlIn4.Minute == 1)
			        nProcessedOtHours[3] = 9975;
		        else
			        nProcessedOtHours[3] = -1;

	        if (m_dbGroup.GrpMlIn5.Minute > 0)
		        if(m_dbGroup.GrpMlIn5.Minute == 1)
			        nProcessedOtHours[4] = 9975;
		        else
			        nProcessedOtHours[4] = -1;

	        if (m_dbGroup.GrpMlIn6.Minute > 0)
		        if(m_dbGroup.GrpMlIn6.Minute == 1)
			        nProcessedOtHours[5] = 9975;
		        else
			        nProcessedOtHours[5] = -1;

	        if (m_dbGroup.GrpMlIn7.Minute > 0)
		        if(m_dbGroup.GrpMlIn7.Minute == 1)
			        nProcessedOtHours[6] = 9975;
		        else
			        nProcessedOtHours[6] = -1;

	        // and for overtime 2...
	        if (m_dbGroup.GrpOv21.Minute > 0)
		        if(m_dbGroup.GrpOv21.Minute == 1)
			        nProcessedOt2Hours[0] = 9975;
		        else
			        nProcessedOt2Hours[0] = -1;
        	
	        // The same flags for overtime 2 come from the second set of group times.
	        if (m_dbGroup.GrpOv22.Minute > 0)
		        if(m_dbGroup.GrpOv22.Minute == 1)
			        nProcessedOt2Hours[1] = 9975;
		        else
			        nProcessedOt2Hours[1] = -1;
        	
	        if (m_dbGroup.GrpOv23.Minute > 0)
		        if(m_dbGroup.GrpOv23.Minute == 1)
			        nProcessedOt2Hours[2] = 9975;
		        else
			        nProcessedOt2Hours[2] = -1;

	        if (m_dbGroup.GrpOv24.Minute > 0)
		        if(m_dbGroup.GrpOv24.Minute == 1)
			        nProcessedOt2Hours[3] = 9975;
		        else
			        nProcessedOt2Hours[3] = -1;

	        if (m_dbGroup.GrpOv25.Minute > 0)
		        if(m_dbGroup.GrpOv25.Minute == 1)
			        nProcessedOt2Hours[4] = 9975;
		        else
			        nProcessedOt2Hours[4] = -1;

	        if (m_dbGroup.GrpOv26.Minute > 0)
		        if(m_dbGroup.GrpOv26.Minute == 1)
			        nProcessedOt2Hours[5] = 9975;
		        else
			        nProcessedOt2Hours[5] = -1;

	        if (m_dbGroup.GrpOv27.Minute > 0)
		        if(m_dbGroup.GrpOv27.Minute == 1)
			        nProcessedOt2Hours[6] = 9975;
		        else
			        nProcessedOt2Hours[6] = -1;

	        //find exceptions on a daily basis for daily overtime
	        if (TC.RowCount > 0) 
            {
		        // The override row index is used as the day index. This assumes one timecard row
		        // per day in date order starting at dtStart.
		        for (int nI = 0; nI < TC.RowCount; nI++) 
                {
			        // A positive timecard override replaces the flag with that many minutes as the
			        // day's threshold.
			        int nProAMins = TC.GetValueAsInt("tc_ot_override", nI); //OT
			        if( nProAMins > 0 )
				        nProcessedOtHours[nI] = nProAMins;

			        int nProBMins = TC.GetValueAsInt("tc_ot2_override", nI); //OT2
			        if( nProBMins > 0 )
				        nProcessedOt2Hours[nI] = nProBMins;
		        }
	        }

	        int nHrsWorked = 0;
	        //7 day week / change ot calculations to include 7th day rule for this primary company
	        if(m_dbGroup.GrpCaCompany == "Y" && TC.RowCount == WaspWebService.kDaysInAWeek) 
            {
		        //hours worked for all 7 days..
		        for(int nI=0;nI<TC.RowCount;nI++) 
                {
			        // The 7th-day rule applies only with company flag "Y" and a full seven
			        // timecard rows. A day counts when worked minutes plus other hours are
			        // positive.
			        int nWorked = TC.GetValueAsInt("tc_hours", nI);
			        int nOthHours = TC.GetValueAsInt("tc_oth_hrs", nI);

			        // An other-hours entry on a day with no worked time counts toward the 7 days
			        // only if an absence included in overtime supplies it.
			        if (nWorked == 0 && nOthHours > 0)
			        {
				        int nPaid = 0;
				        int nOT = 0;
				        GetPaidAbsenceTime(nEmpKey, dtStart.AddDays(nI), ref nPaid, ref nOT);
				        if (nOT == 0)
				        {
					        nOthHours = 0;
				        }
			        }
			
			        if (nWorked + nOthHours > 0)
			        {
				        nHrsWorked++;
			        }
		        }
		        if (nHrsWorked > 6)
		        {
			        // When all 7 days have worked or OT-absence minutes, the 7th day is all
			        // overtime, and overtime 2 starts after 480 minutes (8 hours).
			        nProcessedOtHours[6] = 9975;
			        nProcessedOt2Hours[6] = 480;
		        }
	        }
        	
	        // Running totals per day. Example: 480 and then 300 minutes give nRawTotal values of
	        // 480 and 780. nCnt counts days with worked minutes or with an absence included in
	        // overtime.
	        for(int nI=0;nI<TC.RowCount;nI++) 
            {
		        int nTotalMinutes = TC.GetValueAsInt( "tc_hours", nI ); // tc_hours

		        int nPaid = 0;
		        int nAbs = 0;
		        // GetPaidAbsenceTime adds to its refs, so they start at 0 for every day.
		        bool workWeekOT = GetPaidAbsenceTime(nEmpKey,dtStart.AddDays(nI),ref nPaid , ref nAbs);
                PunchDataRules.Log(WtLogLevel.trace, "Overtime Processing : Paid Absence Minutes: " + nPaid.ToString() + " OT Absence Minutes: " + nAbs.ToString());
		        if ( nTotalMinutes > 0 || workWeekOT )
			        nCnt++;

		        if (nI == 0)
		        {
			        nRawTotal[nI] = nTotalMinutes;
			        nRawPaid[nI] = nPaid;
			        nRawAbsenceOT[nI] = nAbs ;
		        }
		        else
		        {
			        nRawTotal[nI] = nRawTotal[nI-1] + nTotalMinutes;
			        nRawPaid[nI] = nRawPaid[nI-1] + nPaid ;
			        nRawAbsenceOT[nI] = nRawAbsenceOT[nI-1] + nAbs;
		        }
	        }
	
	        //only called in the live case..therefore no temp employee
	        for(int nI=0;nI<TC.RowCount;nI++) 
            {
		        //total minutes for the day
		        int nTotalMinutes = TC.GetValueAsInt( "tc_hours", nI ); // tc_hours

		        int nPaid = 0;
		        int nAbs = 0;

		        //daily overtime minutes
		        int nOTMinutes = nProcessedOtHours[nI];
		        //daily overtime2 minutes
		        int nOT2Minutes = nProcessedOt2Hours[nI];
		        //actual overtime minutes
		        int nActualOT =0;
		        //actual overtime2 minutes
		        int nActualOT2 = 0;
		        //actual regular hours
		        int nActualReg = 0;

		        int nGroupOT = 0;
		        int nGroupOT2 = 0;

		        // Without overrides, daily overtime starts after the day's regular time and
		        // overtime 2 after its overtime time. Both are group times turned into minutes,
		        // and 0 means no threshold.
		        nGroupOT =  GetGroupMinutes(0, nI);
		        nGroupOT2 = GetGroupMinutes(1, nI);
		        GetPaidAbsenceTime(nEmpKey,dtStart.AddDays(nI),ref nPaid , ref nAbs);

                // With no override the group thresholds apply. A paid makeup absence raises each
                // threshold that is set, so makeup time is not pushed into overtime.
                if (nOTMinutes == 0 && nOT2Minutes == 0)
                {
                    if (nPaidAbsence[nI] > 0)
                    {
                        if (nGroupOT2 > 0)
                            nGroupOT2 += nPaidAbsence[nI];
                        if (nGroupOT > 0)
                            nGroupOT += nPaidAbsence[nI];
                    }
                }
                else //get overtime exceptions and normalize them
                {
			        // A -1 flag disables that threshold. A positive one replaces it and is raised
			        // by makeup minutes, just like the group value.
			        if (nOTMinutes < 0)
				        nGroupOT = 0;//overtime exception to none
			        else if (nOTMinutes > 0)
			        {
				        nGroupOT = nOTMinutes;
				        if(nPaidAbsence[nI]>0) 
					        nGroupOT += nPaidAbsence[nI];
			        }

			        if (nOT2Minutes < 0)
				        nGroupOT2 = 0;//overtime2 exception to none
			        else if (nOT2Minutes > 0)
			        {
				        nGroupOT2 = nOT2Minutes;
				        if(nPaidAbsence[nI]>0) 
					        nGroupOT2 += nPaidAbsence[nI];
			        }
		        }

		        nActualReg = nTotalMinutes + nAbs;//add back the paid time.

		        // 9975 marks "all minutes of this day are overtime". It comes from an override
		        // minute of 1 on the group setting or from the 7th-day rule.
		        if(nOT2Minutes == 9975) 
		        {
			        // A 9975 flag moves every minute of the day into overtime 2 and leaves none
			        // for the overtime step.
			        nActualOT2 = nActualReg;
			        nActualReg = 0;
		        } 
                else if (nActualReg > nGroupOT2 && nGroupOT2 > 0) 
                {
			        // Overtime 2 is split off first and overtime from what is left. Example: 660
			        // minutes, overtime 2 after 600 and overtime after 480 give 60 overtime 2,
			        // then 120 overtime and 480 regular.
			        nActualOT2 = nActualReg - nGroupOT2;
			        nActualReg -= nActualOT2;
		        }
        		
		        if( nOTMinutes == 9975) 
		        {
			        // With a 9975 overtime flag, the remaining regular minutes all become
			        // overtime.
			        nActualOT = nActualReg;
			        nActualReg = 0;
		        }
		        else if (nActualReg > nGroupOT && nGroupOT > 0) 
                {
			        nActualOT = nActualReg - nGroupOT;
			        nActualReg -= nActualOT;
		        }
        		
		        // Paid absence minutes that do not count for overtime are added to regular after
		        // the split, so they never push a day into overtime.
		        if (nPaid > nAbs) 
                {
			        nActualReg += nPaid - nAbs;
		        }

		        nOvt[nI] = nActualOT;  
		        nOvt2[nI] = nActualOT2;    
		        nReg[nI] = nActualReg;

		        // The daily overtime sums feed the method comparison and the report row.
		        nOvertime2Minutes += nActualOT2;
		        nOvertimeMinutes += nActualOT;
	        }//next day
	
	        // Weekly limits are stored in hours and converted to minutes, so 40 hours give 2400.
	        int nWeeklyOvtMin = (int)(m_dbGroup.GrpWklyOvtHrs * 60);
	        int nWeeklyOv2Min = (int)(m_dbGroup.GrpWklyOv2Hrs * 60);
	        int nWeeklyOvtDaysReqd = m_dbGroup.GrpOv2DaysReqd;
            int nWeeklyDaysReqd = (int)m_dbGroup.GrpWklyDaysReqd;

	        // The last cumulative slot holds the week's total. It is filled only when the timecard
	        // query returned 7 rows.
	        nWeekTotal = nRawTotal[6] + nRawAbsenceOT[6];

	        // Example: week total 3000, overtime 2 limit 2880, overtime limit 2400, day
	        // requirement met: 120 weekly overtime 2 and 480 weekly overtime. Otherwise only the
	        // overtime limit is checked, against its own day requirement.
	        if(nWeekTotal > nWeeklyOv2Min && nCnt >= nWeeklyOvtDaysReqd && nWeeklyOv2Min > 0) 
            {
		        nWeekOvertime2 = nWeekTotal - nWeeklyOv2Min;
		        if (nWeeklyOvtMin > 0)
			        nWeekOvertime = nWeeklyOv2Min - nWeeklyOvtMin;
	        } 
            else if(nWeekTotal > nWeeklyOvtMin && nCnt >= nWeeklyDaysReqd && nWeeklyOvtMin > 0) 
            {
		        nWeekOvertime = nWeekTotal - nWeeklyOvtMin;
	        }
        	
	        // Method 0 keeps the daily split, 1 redoes it weekly, 4 makes every minute regular,
	        // and 2 chooses between daily and weekly below.
	        int nOvertimeDayOrWeek = m_dbGroup.GrpOvtDayOrWk;

	        // Mode 3 is handled as daily here. Its weekly treatment happens later in WeeklyTotals
	        // and PayPeriodTotals.
	        if( nOvertimeDayOrWeek == 3 ) 
                nOvertimeDayOrWeek = 0;	
        	
	        // check calculations
	        if(m_dbGroup.GrpOvtDayOrWk == 2) 
            {
		        // Mode 2 picks daily or weekly overtime, whichever pays more. A tie goes to daily,
		        // and a group with no weekly limits always uses daily.
		        if ((m_dbGroup.GrpWklyOvtHrs + m_dbGroup.GrpWklyOv2Hrs) == 0) 
			        nOvertimeDayOrWeek = 0; 
		        //compare daily against weekly overtime pay
		        else if ((m_dbGroup.GrpOvtPayFactor + m_dbGroup.GrpOt2PayFactor) > 0)
		        {
			        // Each side's pay is its minutes times the group's pay factor for that
			        // overtime level.
			        decimal dOTPay = nOvertimeMinutes * m_dbGroup.GrpOvtPayFactor;
			        decimal dOT2Pay = nOvertime2Minutes * m_dbGroup.GrpOt2PayFactor;
			        decimal dDOTPay = nWeekOvertime * m_dbGroup.GrpOvtPayFactor;
                    decimal dOvertime2Minutes = nWeekOvertime2 * m_dbGroup.GrpOt2PayFactor;

			        // Daily wins when it pays strictly more, or when both levels pay exactly the
			        // same. Otherwise weekly is used.
			        if((dOT2Pay + dOTPay) > (dOvertime2Minutes + dDOTPay))
				        nOvertimeDayOrWeek = 0;
			        else if((dOT2Pay == dOvertime2Minutes) && ( dDOTPay == dOTPay))
				        nOvertimeDayOrWeek = 0;
			        else
				        nOvertimeDayOrWeek = 1;
		        }
	        }			

	        if(nOvertimeDayOrWeek == 1) 
            {
		        bool bWeeklyOTFlagged = false; 
		        bool bWeeklyOvt2Flagged = false;
		        // Weekly mode walks the days in order and keeps a running total of paid minutes in
		        // nOverHrsPaid. The day where that total passes the weekly limit is split between
		        // regular and overtime, and every later day is overtime.
		        int nRunning = nWeekTotal;
		        // nOverHrsPaid starts at 0 and grows by each day's available minutes, including
		        // days that skip the split.
		        int nOverHrsPaid = 0;
        		
		        if( nRunning > 0)
		        {
			        for(int nI=0;nI<TC.RowCount;nI++) 
			        {
				        // Available time is worked minutes plus absence minutes included in
				        // overtime. Other paid absence is added to regular at the end of the day.
				        int availableTime = TC.GetValueAsInt("tc_hours", nI);
        						
				        int paid = 0;
				        int abs = 0;

				        // nProAMins is OT
				        int nProAMins = nProcessedOtHours[nI]; //OT
				        int nProBMins = nProcessedOt2Hours[nI]; //OT2

				        // Regular minutes are rebuilt from zero. nOvt and nOvt2 keep their daily
				        // values until a branch overwrites them.
				        nReg[nI] = 0;

				        GetPaidAbsenceTime(nEmpKey,dtStart.AddDays(nI),ref paid , ref abs);
                        availableTime += abs;

				        // Past the overtime 2 limit, the day is overtime 2, except the minutes
				        // above a positive daily overtime override, which become overtime. Makeup
				        // minutes then move back to regular.
				        if(bWeeklyOvt2Flagged) 
				        {
					        if(nProAMins > 0) 
					        {
						        // A 9975 flag skips the split and keeps the day's daily values.
						        // Only the running total and the paid absence are updated.
						        if (nProAMins == 9975)
						        {
							        nOverHrsPaid += availableTime;
							        nReg[nI] += paid - abs;
							        continue; //force all to be OT and ignore all other settings!
						        }
                                else 
                                {
							        if(nProAMins < availableTime) 
							        {
								        nOvt[nI] = availableTime - nProAMins;
								        availableTime -= nOvt[nI];
							        } 
                                    else
							        {
								        nOvt[nI] = 0;
							        }
						        }
					        }
					        else 
					        {
						        nOvt[nI] = 0;
					        }

					        nOvt2[nI] = availableTime;
					        if (nPaidAbsence[nI] > 0)
					        {
						        if (nOvt2[nI] >= nPaidAbsence[nI])
						        {
							        nOvt2[nI] -= nPaidAbsence[nI];
							        nReg[nI] += nPaidAbsence[nI];
						        }
						        else
						        {
							        nReg[nI] += nOvt2[nI];
							        nOvt2[nI] = 0;
						        }
					        }
				        } 
				        else if(bWeeklyOTFlagged) 
				        {
					        // Between the two limits, minutes above a positive overtime 2 override
					        // are set aside as overtime 2 first and the rest is overtime. If the
					        // running total crosses the overtime 2 limit today, the day is
					        // re-split at that limit instead.
					        if(nProBMins > 0) 
					        {
						        if (nProBMins == 9975)
						        {
							        nOverHrsPaid += availableTime;
							        nReg[nI] += paid - abs;
							        continue; //force all to be OT and ignore all other settings!
						        }
						        else 
						        {
							        if (nProBMins < availableTime) 
							        {
								        nOvt2[nI] = availableTime - nProBMins;
								        availableTime -= nOvt2[nI];
							        } 
							        else 
							        {
							            nOvt2[nI] = 0;
							        }
						        }
					        } 
						    else 
						    {
							    nOvt2[nI] = 0;
						    }

					        // The day that crosses the overtime 2 limit is split: the part below
					        // the limit is overtime and the part above is overtime 2. Makeup
					        // minutes come back from overtime 2 first and then from overtime.
					        if ((nOverHrsPaid + availableTime) > nWeeklyOv2Min && nWeeklyOv2Min > 0)
					        {
						        bWeeklyOvt2Flagged = true;
						        nOvt2[nI] = (nOverHrsPaid + availableTime) - nWeeklyOv2Min;
						        nOvt[nI] = nWeeklyOv2Min - nOverHrsPaid;
						        if (nPaidAbsence[nI] > 0)
						        {
							        if (nOvt2[nI] >= nPaidAbsence[nI])
							        {
								        nOvt2[nI] -= nPaidAbsence[nI];
								        nReg[nI] += nPaidAbsence[nI];
							        }
							        else
							        {
								        nReg[nI] += nOvt2[nI];
								        nOvt2[nI] = 0;
								        if (nOvt[nI] >= nPaidAbsence[nI])
								        {
									        nOvt[nI] -= nPaidAbsence[nI];
									        nReg[nI] += nPaidAbsence[nI];
								        }
								        else
								        {
									        nReg[nI] += nOvt[nI];
									        nOvt[nI] = 0;
								        }
							        }
						        }
					        }
					        else
					        {
						        // Below the overtime 2 limit, the whole remaining day is overtime,
						        // less the makeup minutes.
						        nOvt[nI] = availableTime;
						        if (nPaidAbsence[nI] > 0)
						        {
							        if (nOvt[nI] >= nPaidAbsence[nI])
							        {
								        nOvt[nI] -= nPaidAbsence[nI];
								        nReg[nI] += nPaidAbsence[nI];
							        }
							        else
							        {
								        nReg[nI] += nOvt[nI];
								        nOvt[nI] = 0;
							        }
						        }
					        }
				        } 
				        else 
				        {
					        // Before any weekly limit is reached, day overrides come first:
					        // overtime 2 above its override, then overtime above its override. A
					        // 9975 flag keeps the daily values.
					        if(nProBMins > 0) 
					        {
						        if (nProBMins == 9975)
						        {
							        nOverHrsPaid += availableTime;
							        nReg[nI] += paid - abs;
							        continue; //force all to be OT and ignore all other settings!
						        }
						        else 
						        {
							        if (nProBMins < availableTime) 
							        {
								        nOvt2[nI] = availableTime - nProBMins;
								        availableTime -= nOvt2[nI];
							        } 
							        else 
							        {
							            nOvt2[nI] = 0;
							        }
						        }
					        } 
						    else 
						    {
							    nOvt2[nI] = 0;
						    }
        							
					        if(nProAMins > 0) 
					        {
						        if (nProAMins == 9975)
						        {
							        nOverHrsPaid += availableTime;
							        nReg[nI] += paid - abs;
							        continue; //force all to be OT and ignore all other settings!
						        }
						        else
						        {
							        if (nProAMins < availableTime) 
							        {
								        nOvt[nI] = availableTime - nProAMins;
								        availableTime -= nOvt[nI];
							        } 
							        else
							        {
								        nOvt[nI] = 0;
							        }
						        }
					        }
					        else 
					        {
						        nOvt[nI] = 0;
					        }

					        // The day that crosses the overtime limit is split. When it also
					        // crosses the overtime 2 limit, the split has three parts.
					        if ((nOverHrsPaid + availableTime) > nWeeklyOvtMin && nWeeklyOvtMin > 0) 
					        {
						        bWeeklyOTFlagged = true;
						        // Example: limits of 2400 and 3000 minutes, 2200 minutes already
						        // paid, and 900 available today. That gives 200 regular, 600
						        // overtime and 300 overtime 2, before the makeup-absence moves
						        // below.
						        if ((nOverHrsPaid + availableTime) > nWeeklyOv2Min && nWeeklyOv2Min > 0) 
						        {
							        bWeeklyOvt2Flagged = true;
							        nOvt2[nI] = (nOverHrsPaid + availableTime) - nWeeklyOv2Min;
							        nOvt[nI] = nWeeklyOv2Min - nWeeklyOvtMin;
							        nReg[nI] = nWeeklyOvtMin - nOverHrsPaid;
							        if (nPaidAbsence[nI] > 0)
							        {
								        if (nOvt2[nI] >= nPaidAbsence[nI])
								        {
									        nOvt2[nI] -= nPaidAbsence[nI];
									        nReg[nI] += nPaidAbsence[nI];
								        }
								        else
								        {
									        nReg[nI] += nOvt2[nI];
									        nOvt2[nI] = 0;
								        }
							        }
						        } 
						        else 
						        {
							        nOvt[nI] = (nOverHrsPaid + availableTime) - nWeeklyOvtMin;
							        nReg[nI] = nWeeklyOvtMin - nOverHrsPaid;
							        if (nPaidAbsence[nI] > 0)
							        {
								        if (nOvt[nI] >= nPaidAbsence[nI])
								        {
									        nOvt[nI] -= nPaidAbsence[nI];
									        nReg[nI] += nPaidAbsence[nI];
								        }
								        else
								        {
									        nReg[nI] += nOvt[nI];
									        nOvt[nI] = 0;
								        }
							        }
						        }
					        } 
					        else 
					        {
						        // Below both limits, the whole remaining day is regular.
						        nReg[nI] = availableTime;
					        }
				        }
				        // The running total grows by the day's available minutes, after overrides
				        // took their part. Paid absence not counted for overtime is added to
				        // regular.
				        nOverHrsPaid += availableTime;
				        nReg[nI] += paid - abs;
			        }//next
		        }
	        }//overtime 
	        else if( nOvertimeDayOrWeek == 4 ) //no daily and no weekly ot!
	        {
		        // Method 4 has no overtime at all: regular is worked minutes plus every paid
		        // absence minute.
		        for(int nI=0;nI<TC.RowCount;nI++) 
                {
				        int availableTime = TC.GetValueAsInt( "tc_hours", nI );
                        int paid = 0;
				        int abs = 0;
                        int raw = 0;

                        GetPaidAbsenceTime(nEmpKey,dtStart.AddDays(nI),ref paid , ref abs);
                        raw = availableTime + paid;

				        nOvt[nI] = 0;
				        nOvt2[nI] = 0;
				        nReg[nI] = raw;  
		        }
	        }

	        // nDaysWorked sums regular minutes and is written to the report as DwRegHrs.
	        int nDaysWorked = 0;
	        //get all the results back together
	        for(int nI=0;nI<WaspWebService.kDaysInAWeek;nI++) 
	        {
		        // Each of the week's day slots is written back to its timecard by employee and
		        // date.
		        WtTimecards timecard = new WtTimecards();
		        timecard.AddKeyField(WtTimecards.FIELD_TC_EMP);
		        timecard.AddKeyField(WtTimecards.FIELD_TC_DATE);
		        timecard.TcEmp = nEmpKey;
		        timecard.TcDate = Members.DateTimeToTcDate(dtStart.AddDays(nI));
		        timecard.Retrieve(sqlConn, sqlTran);

		        timecard.TcRegHrs = nReg[nI];
		        nDaysWorked += nReg[nI];
		        timecard.TcOvtHrs = nOvt[nI];
		        timecard.TcOvt2Hrs = nOvt2[nI];
                // A day holding 1440 or more overtime-2 minutes (24 hours or more) also gets the
                // weekly/daily method code written to the overtime-3 column.
                if (timecard.TcOvt2Hrs >= 1440)
                {
                    timecard.TcOvt3Hrs = nOvertimeDayOrWeek;
                }
		        timecard.Update(sqlConn, sqlTran);
	        } //end next

	        //only called in the live case..therefore no temp employee
	        WtSqlDelete sqlStatement = new WtSqlDelete();
	        // The week's report rows are deleted. A new one is inserted only when the week's
	        // cumulative raw total in the last slot is positive.
	        sqlStatement.SetTableName("daily_weekly_ovt_rpt");
	        sqlStatement.AddWhereCriteria(WtDailyWeelyOvtRpt.FIELD_DW_EMP, "=", nEmpKey);
	        sqlStatement.AddWhereCriteria(WtDailyWeelyOvtRpt.FIELD_DW_DATE, ">=", dtStart.Date);
	        sqlStatement.AddWhereCriteria(WtDailyWeelyOvtRpt.FIELD_DW_DATE, "<=", dtStart.AddDays(WaspWebService.kDaysInAWeek-1).Date);
	        sqlStatement.ExecuteSql(sqlConn, sqlTran);

	        if (nRawTotal[WaspWebService.kDaysInAWeek-1] > 0)
	        {
		        WtDailyWeelyOvtRpt report = new WtDailyWeelyOvtRpt();
		        report.AddKeyField(WtDailyWeelyOvtRpt.FIELD_DW_EMP);
		        report.AddKeyField(WtDailyWeelyOvtRpt.FIELD_DW_DATE);
		        report.AddKeyField(WtDailyWeelyOvtRpt.FIELD_DW_PAYROLL_WEEK);
		        report.DwEmp = nEmpKey;
		        report.DwDate = dtStart.Date;
		        report.DwPayrollWeek = 0;
                // "D" is written for method 0 and "W" for every other result, including 1 and 4.
                if (nOvertimeDayOrWeek == 0)
                {
                    report.DwOvtUsed = "D";
                }
                else
                {
                    report.DwOvtUsed = "W";
                }

		        report.DwDailyOvt = nOvertimeMinutes;
		        report.DwDailyOvt2 = nOvertime2Minutes;
		        report.DwRegHrs = nDaysWorked;
		        report.DwWeeklyOvt = nWeekOvertime;
		        report.DwWeeklyOvt2 = nWeekOvertime2;
		        report.Insert(sqlConn, sqlTran);
	        }
	        return 0;
        }

        /// <summary>
        /// Writes Sys1stDay 0 and SysPayperiod 0 into the globals row with sys_id 1 and refreshes
        /// Members' globals. It then runs WeeklyTotals for employee key 1 once for each day of one
        /// year. The globals change stays in the database.
        /// </summary>
        public void TestWeeklyTotals()
        {
            int nEmp = 1;
            // lets pound the data for an ENTIRE year!
            DateTime dtStart = new DateTime(2008, 1, 1);
            DateTime dtLoop = dtStart;

            WtGlobals globals = new WtGlobals();
            globals.AddKeyField("sys_id");
            globals.SysId = 1;
            globals.Retrieve();
            globals.Sys1stDay = 0;
            globals.SysPayperiod = 0;
            globals.Update();
            Members.PopulateGlobals();

            while (dtLoop < dtStart.AddYears(1))
            {
                WeeklyTotals(nEmp, dtLoop.Date, null, null, nEmp);
                dtLoop = dtLoop.AddDays(1);
            }
        }
        /// <summary>
        /// Rebuilds the totalsweek row for the seven days starting at dtStart. The old rows are
        /// deleted, then timecard minutes, absences and hourly pay are summed and one row is
        /// inserted. nEmpKey selects the data, and nRealEmpKey selects the employee whose group
        /// rules apply. Exceptions are logged and swallowed, and every shown path returns false.
        /// </summary>
        public bool WeeklyTotals( int nEmpKey, DateTime dtStart, SqlConnection sqlConn, SqlTransaction sqlTran, int nRealEmpKey)
        {
	        bool bError = false;

	        // Called from ProcessEmployee inside its transaction, the cached employee usually
	        // matches, so PopulateMembers does little work.
	        try 
	        {
                if (PopulateMembers("", nRealEmpKey, sqlConn, sqlTran) < 0)
                {
                    return false;
                }

	            WtSqlSelect sqlSql;

                PunchDataRules.Log(WtLogLevel.trace, "Calculating Weekly Totals Start: " + dtStart.ToShortDateString());

                // FirstDay is dtStart as given. ProcessEmployee passes the week's first day.
                WtTotalsWeek totalsWeek = new WtTotalsWeek();
                totalsWeek.FirstDay = dtStart;
                totalsWeek.EmpKey = nEmpKey;

		        sqlSql = new WtSqlSelect();
	            sqlSql.AddFromTable("timecards");
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_EMP);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_DATE);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_REG_HRS);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_HOURS);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_OTHER);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_OVT_HRS);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_OVT2_HRS);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_OT2_OVERRIDE);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_OT_OVERRIDE);
	            sqlSql.AddSelectColumn(WtTimecards.FIELD_TC_OTH_HRS);
	            sqlSql.AddWhereCriteria(WtTimecards.FIELD_TC_EMP, "=", nEmpKey);
	            sqlSql.AddWhereCriteria(WtTimecards.FIELD_TC_DATE, ">=", Members.DateTimeToTcDate(dtStart), true);
	            sqlSql.AddWhereCriteria(WtTimecards.FIELD_TC_DATE, "<=", Members.DateTimeToTcDate(dtStart.AddDays(WaspWebService.kDaysInAWeek-1)), true);
	            sqlSql.SetOrderBy(WtTimecards.FIELD_TC_DATE);
	            WtSqlResults rsTCResults = sqlSql.ExecuteSql(sqlConn, sqlTran);

		        sqlSql = new WtSqlSelect();
	            sqlSql.AddFromTable("absences");
	            sqlSql.AddSelectColumn(WtAbsences.FIELD_ABSENCE_CODE);
	            sqlSql.AddSelectColumn(WtAbsences.FIELD_ABSENCE_DATE);
	            sqlSql.AddSelectColumn(WtAbsences.FIELD_ABSENCE_TIME);
	            sqlSql.AddWhereCriteria(WtAbsences.FIELD_EMP_KEY, "=", nEmpKey);
	            sqlSql.AddWhereCriteria(WtAbsences.FIELD_RECORD_STATUS, "=", 1);
	            // Absences are filtered on the week's range as given, with record status 1.
	            sqlSql.AddWhereCriteria(WtAbsences.FIELD_ABSENCE_DATE, ">=", dtStart);
	            sqlSql.AddWhereCriteria(WtAbsences.FIELD_ABSENCE_DATE, "<=", dtStart.AddDays(WaspWebService.kDaysInAWeek-1));
	            WtSqlResults rsAbsences = sqlSql.ExecuteSql(sqlConn, sqlTran);

                // Existing rows whose first day falls within the seven days are deleted before the
                // new row is inserted.
                WtSqlDelete sqlDelete = new WtSqlDelete();
	            sqlDelete.AddFromTable("totalsweek");
                sqlDelete.SetTableName("totalsweek");

		        sqlDelete.AddWhereCriteria(WtTotalsWeek.FIELD_EMP_KEY, "=", nEmpKey);
		        sqlDelete.AddWhereCriteria(WtTotalsWeek.FIELD_FIRST_DAY, ">=", dtStart);
		        sqlDelete.AddWhereCriteria(WtTotalsWeek.FIELD_FIRST_DAY, "<=", dtStart.AddDays(WaspWebService.kDaysInAWeek-1));
		        sqlDelete.ExecuteSql(sqlConn, sqlTran);
	
		        sqlSql = new WtSqlSelect();
		        sqlSql.AddFromTable("absent_codes");
		        sqlSql.AddSelectColumn(WtAbsentCodes.FIELD_ABS_CODE);
		        sqlSql.AddSelectColumn(WtAbsentCodes.FIELD_ABS_OVERTIME);
		        sqlSql.AddSelectColumn(WtAbsentCodes.FIELD_ABS_PAID);
		        WtSqlResults absCodes = sqlSql.ExecuteSql(sqlConn, sqlTran);

                // Maps an absence code to its row in absCodes. A code listed twice makes
                // Hashtable.Add throw, and the catch logs it.
                Hashtable absCodeHash = new Hashtable();

                for (int nI = 0; nI < absCodes.RowCount; nI++)
                {
                    int absCode = absCodes.GetValueAsInt(WtAbsentCodes.FIELD_ABS_CODE, nI);

                    absCodeHash.Add(absCode, nI);
                }

		        //do all the calculation here - doing this much in sql is an eventual nightmare...
		        sqlSql = new WtSqlSelect();
		        sqlSql.AddFromTable("rate_history"); 
		        sqlSql.AddSelectColumn("rate");
		        sqlSql.AddSelectColumn("rate_effective_date");

		        // Rates follow the real cached employee and are ordered by effective date for
		        // GetEffectiveRate.
		        sqlSql.AddWhereCriteria("emp_key", "=", m_dbEmp.EmpKey);  
		        sqlSql.AddWhereCriteria("record_status", "=", "1", false);  
		        sqlSql.SetOrderBy("rate_effective_date");  
		        WtSqlResults rate = sqlSql.ExecuteSql(sqlConn, sqlTran);  

                totalsWeek.Raw = 0;
                totalsWeek.Regular = 0;
                totalsWeek.Ot = 0;
                totalsWeek.Ot2 = 0;
                totalsWeek.AbsencePaidIncluded = 0;
                totalsWeek.AbsencePaid = 0;
                totalsWeek.AbsenceUnpaid = 0;
                totalsWeek.DaysWorked = 0;
                decimal regPay = 0.0M;
                decimal otPay = 0.0M;
                decimal ot2Pay = 0.0M;
                totalsWeek.CaPlus = 0;

                int nPaidTemp = 0;

                // Each timecard adds its raw, regular, overtime and overtime 2 minutes to the
                // week.
                for (int nI = 0; nI < rsTCResults.RowCount; nI++)
                {
                    int nTotal = rsTCResults.GetValueAsInt(WtTimecards.FIELD_TC_HOURS, nI);

                    totalsWeek.Raw += nTotal;
                    totalsWeek.Regular += rsTCResults.GetValueAsInt(WtTimecards.FIELD_TC_REG_HRS, nI);
                    totalsWeek.Ot += rsTCResults.GetValueAsInt(WtTimecards.FIELD_TC_OVT_HRS, nI);
                    totalsWeek.Ot2 += rsTCResults.GetValueAsInt(WtTimecards.FIELD_TC_OVT2_HRS, nI);

                    DateTime dt = Members.TcDateToDateTime(rsTCResults.GetValueAsString(WtTimecards.FIELD_TC_DATE, nI));
                    int nPaid = 0;
                    int nAbsence = 0;
                    bool bAbsence = GetPaidAbsenceTime(nEmpKey, dt, ref nPaid, ref nAbsence);

                    // In mode 3 with company flag "Y", CaPlus collects regular minutes less paid
                    // absence not counted for overtime, and nPaidTemp collects that absence.
                    if (m_dbGroup.GrpCaCompany == "Y" && m_dbGroup.GrpOvtDayOrWk == 3)//if ot by week 
                    {
                        totalsWeek.CaPlus += rsTCResults.GetValueAsInt(WtTimecards.FIELD_TC_REG_HRS, nI);

                        if (nPaid > nAbsence)
                        {
                            totalsWeek.CaPlus -= (nPaid - nAbsence);
                            nPaidTemp += (nPaid - nAbsence);
                        }
                    }

                    // A day counts as worked when it has minutes or an absence included in
                    // overtime.
                    if(nTotal > 0 || bAbsence )
                        totalsWeek.DaysWorked += 1;

                    if ( rate.RowCount > 0 ) 
                    {
                        string sHourlySalary = m_dbEmp.HourlyEmp;

                        // Only hourly employees ("H" or "1") get pay here. Each day's minutes
                        // become hours rounded to two places before the day's rate applies.
                        // Example: 475 minutes at 20.00 are 7.92 hours, or 158.40.
                        if (sHourlySalary == "H" || sHourlySalary == "1")
                        {
                            string szDate = rsTCResults.GetValueAsString( "tc_date", nI);
                            DateTime dtDay = Members.TcDateToDateTime(szDate);
					
					        decimal dCurrentRate = GetEffectiveRate(dtDay.Date , rate);

                            decimal regHrs = (decimal)rsTCResults.GetValueAsInt("tc_reg_hrs", nI);
                            decimal conv = 60.0M; //minutes per hour
                            regPay += dCurrentRate * Math.Round(regHrs / conv, 2); 

                            decimal otHrs = (decimal)rsTCResults.GetValueAsInt("tc_ovt_hrs", nI);
                            otPay += dCurrentRate * m_dbGroup.GrpOvtPayFactor * Math.Round(otHrs / conv, 2); 

                            decimal ot2Hrs = (decimal)rsTCResults.GetValueAsInt("tc_ovt2_hrs", nI);
                            ot2Pay += dCurrentRate * m_dbGroup.GrpOt2PayFactor * Math.Round(ot2Hrs / conv, 2); 
                        }
                    }
                }

                totalsWeek.PayRegular = regPay;
                totalsWeek.PayOvertime = otPay;
                totalsWeek.PayOvertime2 = ot2Pay;

                // Absences split by their code into paid and counted for overtime, paid only, or
                // unpaid.
                for (int nI = 0; nI < rsAbsences.RowCount; nI++)
                {
                    int absenseCode = rsAbsences.GetValueAsInt(WtAbsences.FIELD_ABSENCE_CODE, nI);
                    // An absence code missing from absent_codes throws here. The catch logs the
                    // error, so no weekly row is written.
                    int index = (int)absCodeHash[absenseCode];
                    int bPaid = absCodes.GetValueAsInt(WtAbsentCodes.FIELD_ABS_PAID, index);
                    int bOvt = absCodes.GetValueAsInt(WtAbsentCodes.FIELD_ABS_OVERTIME, index);
                    int nDur = rsAbsences.GetValueAsInt(WtAbsences.FIELD_ABSENCE_TIME, nI);

                    if (bPaid == 1)
                    {
                        if (bOvt == 1)
                            totalsWeek.AbsencePaidIncluded += nDur;
                        else
                            totalsWeek.AbsencePaid += nDur;
                    }
                    else
                    {
                        totalsWeek.AbsenceUnpaid += nDur;
                    }
                }

		        if(m_dbGroup.GrpCaCompany == "Y" && m_dbGroup.GrpOvtDayOrWk == 3)
		        {
                    // In mode 3 (weekly) with the company flag set to "Y", minutes past the weekly
                    // limit move from regular to CaPlus and are repriced at the overtime factor
                    // using the rate of the 7th timecard day.
                    int weeklyOvertimeMinutes = (int)(m_dbGroup.GrpWklyOvtHrs * 60);

			        // Example: CaPlus 2700 with a 2400 minute limit leaves 300 minutes past the
			        // limit. Regular becomes 2400 plus nPaidTemp, and 5.00 hours move from regular
			        // pay to overtime pay at the factor.
			        if (totalsWeek.CaPlus > weeklyOvertimeMinutes)
				        totalsWeek.CaPlus -= weeklyOvertimeMinutes;
			        else 
				        totalsWeek.CaPlus = 0;

			        if(totalsWeek.CaPlus > 0)
			        {
				        totalsWeek.Regular = weeklyOvertimeMinutes;
				        totalsWeek.Regular += nPaidTemp;
			        }

			        if (totalsWeek.CaPlus > 0)
			        {
				        string sHourlySalary = m_dbEmp.HourlyEmp;
				        if (sHourlySalary == "H" || sHourlySalary == "1")
				        {
                            string szDate1 = rsTCResults.GetValueAsString("tc_date", 6);
                            DateTime dt = Members.TcDateToDateTime(szDate1);
					
					        decimal dCurrentRate =GetEffectiveRate(dt.Date , rate);

					        decimal decimalRaw = (decimal)(totalsWeek.CaPlus );
					        decimal decimalConst = 60.0M;
					        totalsWeek.PayRegular -= dCurrentRate * Math.Round( (decimalRaw/ decimalConst), 2); 

					        decimal decimalRaw2 = (decimal)(totalsWeek.CaPlus );
					        totalsWeek.PayOvertime += dCurrentRate * m_dbGroup.GrpOvtPayFactor * Math.Round( (decimalRaw2/ decimalConst), 2); 
				        }		
			        }
		        }

		        // The row is inserted as active and stamped with the current time.
		        totalsWeek.RecordStatus = 1;
                totalsWeek.LastUpdated = DateTime.Now;

                totalsWeek.Insert(sqlConn, sqlTran);
	        }
            catch(Exception ex) 
	        {
                PunchDataRules.Log(WtLogLevel.error, "WeeklyTotals: Exception: " + ex.Message + " - " + nEmpKey.ToString() + " " + dtStart.ToShortDateString());
	        }
	        return bError;
        }

        /// <summary>
        /// Picks the rate in force on dtPayDate from rows sorted by effective date. No rows give 0.
        /// </summary>
        private decimal GetEffectiveRate(DateTime dtPayDate, WtSqlResults rsRates)
        {
            decimal rate = 0.0M;

            if (rsRates.RowCount > 0) 
            {
                rate = rsRates.GetValueAsDecimal("rate", 0);

                // Example: rates r0, r1 and r2 in effective order, with dtPayDate between r1's and
                // r2's dates, give r1. A date before r0's gives r0.
                for (int i = 1; i < rsRates.RowCount; i++) 
                {
                    // Rates come sorted by effective date, and the last one on or before the date
                    // applies. The first rate applies when every rate starts later.
                    if (rsRates.GetValueAsDateTime("rate_effective_date", i).Date <= dtPayDate.Date) 
                        rate = rsRates.GetValueAsDecimal("rate", i);
                }
            }

            return rate;
        }

        /// <summary>
        /// Writes pay-period totals for every pay period that overlaps dtStart to dtEnd, with one
        /// PayPeriodTotals call per period. It uses the employee and group fields left by an
        /// earlier PopulateMembers. Every shown path returns true.
        /// </summary>
        public bool ProcessPayPeriodTotals(int nEmpKey, int nTmpKey, DateTime dtStart, DateTime dtEnd)
        {
            bool bError = true;
            
            DateTime dtTemp = dtStart;
            while (dtTemp.Date <= dtEnd.Date)
            {
                // working dates...
                DateTime dtIterationStart = DateTime.MinValue;
                DateTime dtIterationEnd = DateTime.MinValue;
                // The period search restarts at offset 0 for each period.
                int iReqPayPeriodOffset = 0;

                // initialize pay period to first indexed period
                Members.GetPayPeriod(iReqPayPeriodOffset, ref dtIterationStart, ref dtIterationEnd);
                                    
                // while start date is outside the current pay period - iterate
                while (dtStart.Date < dtIterationStart.Date || dtStart.Date > dtIterationEnd.Date)
                {
                    // Example: a date two periods after offset 0 steps the offset to 1 and then to
                    // 2, until GetPayPeriod returns a period that holds it.
                    if (dtStart.Date < dtIterationStart.Date)
                        iReqPayPeriodOffset -= 1;
                    else
                        iReqPayPeriodOffset += 1;
                    
                    // get the pay period for the new offset...
                    Members.GetPayPeriod(iReqPayPeriodOffset, ref dtIterationStart, ref dtIterationEnd);
                }

                // ok - we know the payperiod the desired date occurs in...
                bError = PayPeriodTotals(nEmpKey, nTmpKey, dtIterationStart.Date, dtIterationEnd.Date);

                // dtTemp records the end of the period just handled and dtStart moves to the next
                // day, so periods are handled in order with no gap.
                dtTemp = dtIterationEnd.Date;
                dtStart = dtIterationEnd.AddDays(1).Date; // next pay period starts the day after this one ends
            }

            return bError;
        }

        /// <summary>
        /// Builds and inserts the totals row for one pay period. It lists the week starts inside
        /// the period and deletes earlier totals rows. Whole weeks are added from totalsweek, and
        /// partial weeks are summed from timecards and absences. Pay fields follow the employee's
        /// hourly or salaried type. Errors are logged and rolled back, and every path returns true.
        /// </summary>
        public bool PayPeriodTotals(int nEmpKey, int nTmpKey, DateTime dtStart, DateTime dtEnd)
        {
	        bool bError = true;
	        SqlConnection sqlConn = null;
	        SqlTransaction sqlTran = null;

	        try 
	        {
                PunchDataRules.Log(WtLogLevel.trace, "Calculating PayPeriod Totals Start: " + dtStart.ToShortDateString());

		        DateTime dtWorkPeriodStart = dtStart;
		        DateTime dtWorkPeriodEnd = dtEnd;
		        
		        WtTotals payperiodTotals = new WtTotals();
                payperiodTotals.FirstDay = dtWorkPeriodStart.Date;
                payperiodTotals.EmpKey = nTmpKey;
        		
                PunchDataRules.Log(WtLogLevel.trace, "Payperiod Totals Pay Period Found: " + dtWorkPeriodStart.ToShortDateString() + " : " + dtWorkPeriodEnd.ToShortDateString());

		        // Sys1stDay is compared with DayOfWeek as an int, where Sunday is 0.
		        int nPayPeriodDay = m_dbGlobals.Sys1stDay; // got start day of pay period
        		
                // Key 0 is the week that holds the period start. Later keys are added in order,
                // one for each later week start before the period end.
                Dictionary<int, DateTime> weeks = new Dictionary<int, DateTime>();
                weeks.Add(0, Members.GetFirstDayOfThisWeek(dtWorkPeriodStart));

                DateTime dtPosStart = Members.GetFirstDayOfThisWeek(dtWorkPeriodStart).AddDays(WaspWebService.kDaysInAWeek);
                int nWeek = 1;

                PunchDataRules.Log(WtLogLevel.trace, "Payperiod Totals: Weeks Considered: ");
	
                // depending where (day of the week) in the first week of the pay period
                // the period start might actually be outside the requested period
                while (dtPosStart <= dtWorkPeriodEnd)
		        {
                    // ensure we process first day of the pay period...
                    while ((int)dtPosStart.DayOfWeek != nPayPeriodDay && dtPosStart <= dtWorkPeriodEnd)
                        dtPosStart = dtPosStart.AddDays(1);
                     
			        // Example: a 14-day period beginning on a week start S gives weeks S and S +
			        // 7, provided that start falls on Sys1stDay.
			        if (dtPosStart <= dtWorkPeriodEnd && (int)dtPosStart.DayOfWeek == nPayPeriodDay)
			        {
                        DateTime dtLog = Members.GetFirstDayOfThisWeek(dtPosStart);

                        weeks.Add(nWeek, dtLog);
                        PunchDataRules.Log(WtLogLevel.trace, dtLog.ToShortDateString());
			        }

			        nWeek++; // post inc
			        dtPosStart = dtPosStart.AddDays(1);
                }

                // The connection opens only after the week list is built. Its transaction covers
                // the delete and the insert.
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
	            sqlTran = sqlConn.BeginTransaction();

                // Totals rows with a first day inside the period are deleted before the new one is
                // inserted.
                WtSqlDelete sqlStmt1 = new WtSqlDelete();
                sqlStmt1.AddFromTable("totals");
                sqlStmt1.SetTableName("totals");

                sqlStmt1.AddWhereCriteria(WtTotals.FIELD_EMP_KEY, "=", nTmpKey);
                sqlStmt1.AddWhereCriteria(WtTotals.FIELD_FIRST_DAY, ">=", dtWorkPeriodStart.Date);
                sqlStmt1.AddWhereCriteria(WtTotals.FIELD_FIRST_DAY, "<=", dtWorkPeriodEnd.Date);
                sqlStmt1.ExecuteSql(sqlConn, sqlTran);

                string sHourlySalary = m_dbEmp.HourlyEmp;
                
                WtSqlSelect sqlStmt = new WtSqlSelect(); 
		        sqlStmt.AddFromTable("rate_history"); 
		        sqlStmt.AddSelectColumn("rate");
		        sqlStmt.AddSelectColumn("rate_effective_date");

		        sqlStmt.AddWhereCriteria("emp_key", "=", m_dbEmp.EmpKey);  
		        sqlStmt.AddWhereCriteria("record_status", "=", "1", false);  
		        sqlStmt.SetOrderBy("rate_effective_date");  
		        // The rate query runs without the transaction.
		        WtSqlResults rate = sqlStmt.ExecuteSql();  
		
		        for (int k = 0; k < weeks.Count; k++)
		        {
                    PunchDataRules.Log(WtLogLevel.trace, dtStart.ToShortDateString() + " # " + weeks[k].ToShortDateString());

                    WtTotalsWeek totalsWeek = new WtTotalsWeek();
                    totalsWeek.AddKeyField(WtTotalsWeek.FIELD_EMP_KEY);
                    totalsWeek.AddKeyField(WtTotalsWeek.FIELD_FIRST_DAY);
                    totalsWeek.EmpKey = nTmpKey;
                    totalsWeek.FirstDay = weeks[k].Date;

                    // A week without a totalsweek row adds nothing, not even its timecards.
                    if (totalsWeek.Retrieve())
                    {
                        // because weeks go from sunday to saturday, there are some days that
                        // simply arent part of the time the user asked for. we need to filter those out...
                        if (dtStart.Date <= weeks[k].Date)
                        {
                            if ((weeks[k].AddDays(6).Date <= dtWorkPeriodEnd.Date)) //end of week doesn't overlap the end of the range...
                            {
                                payperiodTotals.Raw += totalsWeek.Raw;
                                payperiodTotals.Regular += totalsWeek.Regular;
                                payperiodTotals.AbsencePaid += totalsWeek.AbsencePaid;
                                payperiodTotals.AbsencePaidIncluded += totalsWeek.AbsencePaidIncluded;
                                payperiodTotals.AbsenceUnpaid += totalsWeek.AbsenceUnpaid;
                                payperiodTotals.Ot += totalsWeek.Ot;
                                payperiodTotals.CaPlus += totalsWeek.CaPlus;
                                payperiodTotals.Ot2 += totalsWeek.Ot2;
                                payperiodTotals.DaysWorked += totalsWeek.DaysWorked;

                                //pay calcs
                                if (sHourlySalary == "H" || sHourlySalary == "1")
                                {
                                    payperiodTotals.PayRegular += totalsWeek.PayRegular;
                                    payperiodTotals.PayOvertime += totalsWeek.PayOvertime;
                                    payperiodTotals.PayOvertime2 += totalsWeek.PayOvertime2;
                                }
                                continue;
                            }
                        }

                        // Otherwise the week is clipped. The first week starts no earlier than
                        // dtStart, the last ends no later than dtEnd, and its days are summed from
                        // timecards.
                        DateTime dtWeekStart = weeks[k];
                        DateTime dtWeekEnd = weeks[k].AddDays(6);

                        if (dtWeekStart.Date < dtStart.Date && k == 0)
                            dtWeekStart = dtStart.Date;
                        
                        if (dtWeekEnd.Date > dtEnd && k == weeks.Count - 1)
                            dtWeekEnd = dtEnd;

                        sqlStmt = new WtSqlSelect();
                        sqlStmt.AddFromTable("timecards");
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_EMP);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_DATE);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_REG_HRS);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_HOURS);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OTHER);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OVT_HRS);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OVT2_HRS);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OT2_OVERRIDE);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OT_OVERRIDE);
                        sqlStmt.AddSelectColumn(WtTimecards.FIELD_TC_OTH_HRS);
                        sqlStmt.AddWhereCriteria(WtTimecards.FIELD_TC_EMP, "=", nTmpKey);
                        sqlStmt.AddWhereCriteria(WtTimecards.FIELD_TC_DATE, ">=", Members.DateTimeToTcDate(dtWeekStart), true);
                        sqlStmt.AddWhereCriteria(WtTimecards.FIELD_TC_DATE, "<=", Members.DateTimeToTcDate(dtWeekEnd), true);
                        sqlStmt.SetOrderBy(WtTimecards.FIELD_TC_DATE);
                        WtSqlResults rsResults = sqlStmt.ExecuteSql(sqlConn, sqlTran);

                        WtSqlSelect sqlStmt2 = new WtSqlSelect();
                        sqlStmt2.AddFromTable("absent_codes");
                        sqlStmt2.AddSelectColumn(WtAbsentCodes.FIELD_ABS_CODE);
                        sqlStmt2.AddSelectColumn(WtAbsentCodes.FIELD_ABS_OVERTIME);
                        sqlStmt2.AddSelectColumn(WtAbsentCodes.FIELD_ABS_PAID);
                        WtSqlResults absCodes = sqlStmt2.ExecuteSql(sqlConn, sqlTran);

                        Hashtable absCodeHash = new Hashtable();

                        for (int i = 0; i < absCodes.RowCount; i++)
                        {
                            int absenseCode = absCodes.GetValueAsInt(WtAbsentCodes.FIELD_ABS_CODE, i);

                            absCodeHash.Add(absenseCode, i);
                        }
			
                        // tcol gathers the clipped week's regular minutes so that mode 3 can cap
                        // them.
                        int tcol = 0;

                        for (int i = 0; i < rsResults.RowCount; i++)
                        {
                            int nTotal = rsResults.GetValueAsInt(WtTimecards.FIELD_TC_HOURS, i);

                            payperiodTotals.Raw += nTotal;
                            tcol += rsResults.GetValueAsInt(WtTimecards.FIELD_TC_REG_HRS, i);
                            payperiodTotals.Ot += rsResults.GetValueAsInt(WtTimecards.FIELD_TC_OVT_HRS, i);
                            payperiodTotals.Ot2 += rsResults.GetValueAsInt(WtTimecards.FIELD_TC_OVT2_HRS, i);

                            string szDate = rsResults.GetValueAsString(WtTimecards.FIELD_TC_DATE, i);
                            DateTime dt = Members.TcDateToDateTime(szDate);

                            WtSqlSelect sqlAbsence = new WtSqlSelect();
                            sqlAbsence.AddFromTable("absences");
                            sqlAbsence.AddSelectColumn(WtAbsences.FIELD_ABSENCE_CODE);
                            sqlAbsence.AddSelectColumn(WtAbsences.FIELD_ABSENCE_DATE);
                            sqlAbsence.AddSelectColumn(WtAbsences.FIELD_ABSENCE_TIME);
                            sqlAbsence.AddWhereCriteria(WtAbsences.FIELD_EMP_KEY, "=", nTmpKey);
                            sqlAbsence.AddWhereCriteria(WtAbsences.FIELD_RECORD_STATUS, "=", 1);
                            sqlAbsence.AddWhereCriteria(WtAbsences.FIELD_ABSENCE_DATE, "=", dt);
                            // Absences are read one day at a time, for the days that have a
                            // timecard row.
                            WtSqlResults rsAbsences = sqlAbsence.ExecuteSql(sqlConn, sqlTran);

                            for (int j = 0; j < rsAbsences.RowCount; j++)
                            {
                                int absenseCode = rsAbsences.GetValueAsInt(WtAbsences.FIELD_ABSENCE_CODE, j);
                                int dur = rsAbsences.GetValueAsInt(WtAbsences.FIELD_ABSENCE_TIME, j);
                                int index = (int)absCodeHash[absenseCode];
                                int bPaid = absCodes.GetValueAsInt(WtAbsentCodes.FIELD_ABS_PAID, index);
                                int bOvt = absCodes.GetValueAsInt(WtAbsentCodes.FIELD_ABS_OVERTIME, index);

                                if (bPaid == 1)
                                {
                                    if (bOvt == 1)
                                        payperiodTotals.AbsencePaidIncluded += dur;
                                    else
                                        payperiodTotals.AbsencePaid += dur;
                                }
                                else
                                {
                                    payperiodTotals.AbsenceUnpaid += dur;
                                }
                            }

                            // Here only days with minutes count as worked. Absence-only days do
                            // not.
                            if (nTotal > 0)
                                payperiodTotals.DaysWorked += 1;

                            //pay calcs
                            if (rate.RowCount > 0)
                            {
                                if (sHourlySalary == "H" || sHourlySalary == "1")
                                {
                                    // by calling getEffective rate here, we automatically filter out non-requested days
                                    decimal dCurrentRate = GetEffectiveRate(dt.Date, rate);

                                    decimal regHrs = (decimal)rsResults.GetValueAsInt(WtTimecards.FIELD_TC_REG_HRS, i);
                                    decimal conv = 60.0M; //minutes per hour
                                    payperiodTotals.PayRegular += dCurrentRate * Math.Round((regHrs / conv), 2);

                                    decimal otHrs = (decimal)rsResults.GetValueAsInt(WtTimecards.FIELD_TC_OVT_HRS, i);
                                    payperiodTotals.PayOvertime += dCurrentRate * m_dbGroup.GrpOvtPayFactor * Math.Round((otHrs / conv), 2);

                                    decimal ot2Hrs = (decimal)rsResults.GetValueAsInt(WtTimecards.FIELD_TC_OVT2_HRS, i);
                                    payperiodTotals.PayOvertime2 += dCurrentRate * m_dbGroup.GrpOt2PayFactor * Math.Round((ot2Hrs / conv), 2);
                                }
                            } //end if
                        } //next
				
				        //7 day week / change ot calculations to include 7th day rule for this primary company
				        if (m_dbGroup.GrpCaCompany == "Y" && m_dbGroup.GrpOvtDayOrWk == 3) //OT!
				        {
					        // For a clipped week in mode 3, the week's CaPlus counts only when the
					        // week ends inside the period, and regular minutes are capped at the
					        // weekly limit. Example: 2600 regular minutes with a 2400 limit add
					        // 2400.
					        if( totalsWeek.CaPlus > 0 ) //make sure range ends properly!
						        if (weeks[k].AddDays(6).Date <= dtWorkPeriodEnd.Date)
							        payperiodTotals.CaPlus += totalsWeek.CaPlus;

					        int regularMinutesPerWeek = (int)(m_dbGroup.GrpWklyOvtHrs * 60);
					        if( tcol > regularMinutesPerWeek)
						        payperiodTotals.Regular += regularMinutesPerWeek;
					        else
						        payperiodTotals.Regular += tcol;
				        }
				        else
				        {
					        payperiodTotals.Regular += tcol;
				        }
                    } //end if
		        } //next
        		
		        if( sHourlySalary == "S" || sHourlySalary == "0")
                {
                    // Salaried pay is the annual rate divided by 52 and then multiplied by the
                    // period's weeks, both rounded to 2 places. For example, 52000 over 14 days
                    // gives 1000.00 × 2.00 = 2000.00.
                    decimal adjust = (decimal)(dtEnd - dtStart).Days + 1;
                    decimal weekly = new decimal(7);
                    decimal weeksInPayPeriod = Math.Round(adjust / weekly, 2);

                    decimal annual = new decimal(52);
                    decimal overallRate = Math.Round(GetEffectiveRate(dtEnd, rate) / annual, 2);
                    payperiodTotals.PayRegular = Math.Round(overallRate * weeksInPayPeriod, 2);
                    payperiodTotals.PayRate = GetEffectiveRate(dtEnd, rate);
                    payperiodTotals.PayOvertime = new decimal(0);
                    payperiodTotals.PayOvertime2 = new decimal(0);
                    // Salaried totals get PayType 1, the unrounded rate as PayRate, no overtime
                    // pay, and the period length in days.
                    payperiodTotals.PayType = 1;
                    payperiodTotals.DaysInPayPeriod = (int)adjust;
                } 
                else 
                {
		            //add a day because the span between first and last day misses one day
		            decimal adjust = (decimal)(dtEnd - dtStart).Days + 1;
		            // Hourly totals get PayType 0 and the rate rounded to two places. Their pay
		            // fields were summed above.
		            payperiodTotals.DaysInPayPeriod = (int)adjust;
                    payperiodTotals.PayRate = Math.Round(GetEffectiveRate(dtEnd, rate), 2);
		            payperiodTotals.PayType = 0;
                }
		        payperiodTotals.RecordStatus = 1;
                payperiodTotals.LastUpdated = DateTime.Now;

                // The group's overtime method is recorded as stored, including methods 2 and 3.
                payperiodTotals.OtCalcMethod = m_dbGroup.GrpOvtDayOrWk;
                payperiodTotals.DaysTime = 0;
                payperiodTotals.AutoDeduct = 0;
                payperiodTotals.TotalType = 0;
		        //write the totals
		        payperiodTotals.Insert( sqlConn, sqlTran ); //write the entire dataset for the pay period
		
                // Commit and close happen inside the try. On error, the catch rolls back only if
                // the transaction still has a connection.
                sqlTran.Commit();
                sqlConn.Close();
            } 
            catch(Exception ex) 
            {
                PunchDataRules.Log(WtLogLevel.error, "PayPeriodTotals: Exception: " + ex.Message + " - " + nTmpKey.ToString() + " " + dtStart.ToShortDateString());
                if (sqlTran != null && sqlTran.Connection != null)
                    sqlTran.Rollback();
                if (sqlConn != null)
                    sqlConn.Close();
            }

	        return bError;
        }

        /// <summary>
        /// Adds a day's active absences to the refs: paid codes add to nPaidMinutes and codes
        /// counted for overtime add to nOTMinutes, so one code can add to both. It returns true
        /// when any absence counts for overtime. The refs are not reset, so callers start them at
        /// 0.
        /// </summary>
        private bool GetPaidAbsenceTime(int nEmpId, DateTime dtDate, ref int nPaidMinutes, ref int nOTMinutes)
        {
	        WtSqlSelect sqlStmt = new WtSqlSelect();
	        sqlStmt.AddFromTable("absences");

	        sqlStmt.AddSelectColumn(WtAbsences.FIELD_ABSENCE_CODE);
	        sqlStmt.AddSelectColumn(WtAbsences.FIELD_ABSENCE_ID);
	        sqlStmt.AddSelectColumn(WtAbsences.FIELD_ABSENCE_TIME);

	        sqlStmt.AddWhereCriteria(WtAbsences.FIELD_EMP_KEY, "=", nEmpId);
	        sqlStmt.AddWhereCriteria(WtAbsences.FIELD_ABSENCE_DATE, "=", dtDate.Date);
	        sqlStmt.AddWhereCriteria(WtAbsences.FIELD_RECORD_STATUS, "=", 1);

	        // The query runs without the caller's transaction.
	        WtSqlResults absences = sqlStmt.ExecuteSql();

	        bool bOTAbsence = false;

	        for(int i=0;i<absences.RowCount;i++) 
	        {
		        int nDur = absences.GetValueAsInt(WtAbsences.FIELD_ABSENCE_TIME, i);
                WtAbsentCodes abs = new WtAbsentCodes();
                abs.AddKeyField(WtAbsentCodes.FIELD_ABS_CODE);
                abs.AbsCode = absences.GetValueAsInt(WtAbsences.FIELD_ABSENCE_CODE, i);
                // An absence whose code is not in absent_codes adds nothing.
                if (abs.Retrieve())
                {
                    if (abs.AbsPaid == 1)
                    {
                        nPaidMinutes += nDur;
                    }

                    // Example: 240 minutes paid only plus 120 minutes paid and counted give
                    // nPaidMinutes 360, nOTMinutes 120 and true.
                    if (abs.AbsOvertime == 1)
                    {
                        nOTMinutes += nDur;
                        bOTAbsence = true;
                    }
                } 
	        }
            return bOTAbsence;
        }

        /// <summary>
        /// Returns one of the group's per-day times as minutes after midnight. nWhich 0 reads the
        /// GrpReg times, 1 the GrpOvt times, 2 the start times and 3 the end times, and nIndex 0 to
        /// 6 picks the day slot. Any other value returns 0. Example: 08:00 gives 480.
        /// </summary>
        public int GetGroupMinutes( int nWhich, int nIndex)
        {
            DateTime dt = new DateTime(1900,1,1);

	        switch(nWhich) 
	        {
		        case 0://nohrs
		        switch(nIndex) 
		        {
			        case 0:
                        dt = m_dbGroup.GrpReg1;
				        break;
			        case 1:
                        dt = m_dbGroup.GrpReg2;
				        break;
			        case 2:
                        dt = m_dbGroup.GrpReg3;
				        break;
			        case 3:
                        dt = m_dbGroup.GrpReg4;
				        break;
			        case 4:
                        dt = m_dbGroup.GrpReg5;
				        break;
			        case 5:
                        dt = m_dbGroup.GrpReg6;
				        break;
			        case 6:
                        dt = m_dbGroup.GrpReg7;
				        break;
			
		        }
		        break;
		        case 1: //max ot
		        switch(nIndex) 
		        {
			        case 0:
                        dt = m_dbGroup.GrpOvt1;
				        break;
			        case 1:
                        dt = m_dbGroup.GrpOvt2;
				        break;
			        case 2:
                        dt = m_dbGroup.GrpOvt3;
				        break;
			        case 3:
                        dt = m_dbGroup.GrpOvt4;
				        break;
			        case 4:
                        dt = m_dbGroup.GrpOvt5;
				        break;
			        case 5:
                        dt = m_dbGroup.GrpOvt6;
				        break;
			        case 6:
                        dt = m_dbGroup.GrpOvt7;
				        break;
			
		        }
		        break;
		        case 2: //scheduled in
		        switch(nIndex) 
		        {
			        case 0:
                        dt = m_dbGroup.GrpStart1;
				        break;
			        case 1:
                        dt = m_dbGroup.GrpStart2;
				        break;
			        case 2:
                        dt = m_dbGroup.GrpStart3;
				        break;
			        case 3:
                        dt = m_dbGroup.GrpStart4;
				        break;
			        case 4:
                        dt = m_dbGroup.GrpStart5;
				        break;
			        case 5:
                        dt = m_dbGroup.GrpStart6;
				        break;
			        case 6:
                        dt = m_dbGroup.GrpStart7;
				        break;
			
		        }
		        break;
		        case 3: //scheduled out
		        switch (nIndex) 
		        {
			        case 0:
				        dt = m_dbGroup.GrpEnd1;
				        break;
			        case 1:
				        dt = m_dbGroup.GrpEnd2;
				        break;
			        case 2:
				        dt = m_dbGroup.GrpEnd3;
				        break;
			        case 3:
				        dt = m_dbGroup.GrpEnd4;
				        break;
			        case 4:
				        dt = m_dbGroup.GrpEnd5;
				        break;
			        case 5:
				        dt = m_dbGroup.GrpEnd6;
				        break;
			        case 6:
				        dt = m_dbGroup.GrpEnd7;
				        break;
		        }
		        break;

	        } //end switch
            return ((dt.Hour * 60) + (dt.Minute));
        }

        /// <summary>
        /// Counts today's attendance rows using the server's DateTime.Today, without converting to
        /// the employee's zone.
        /// </summary>
        public bool EmployeeIsOut(int nEmpKey)
        {
            WtSqlSelect sqlStmt = new WtSqlSelect();
	        sqlStmt.AddFromTable("attendance_punches");
	        sqlStmt.AddSelectColumn(WtAttendancePunches.FIELD_TC_EMP);

 	        sqlStmt.AddWhereCriteria(WtAttendancePunches.FIELD_TC_EMP, "=", nEmpKey);
 	        sqlStmt.AddWhereCriteria(WtAttendancePunches.FIELD_TC_DATE, "=", DateTime.Today);
            WtSqlResults rsPunchData = sqlStmt.ExecuteSql();

            int nRecordCt = rsPunchData.RowCount;
            int q = 0;
            System.Math.DivRem(nRecordCt, 2, out q);
            // An even count, including zero, of today's punches means the employee is out.
            if (q == 0)
                return true;
            else 
                return false;
        }

        /// <summary>
        /// Converts the server's current time from the local zone to the employee's base zone. Both
        /// zone keys must exist in the table.
        /// </summary>
        public DateTime GetEmployeeCurrentTime(int nEmpKey)
        {
            DateTime dtTime = DateTime.MinValue;

            // get timezone information
            IDictionary<string, TimeZoneInfo.TimeZoneInformation> tzInfos = TimeZoneInfo.GetStaticTimeZones();

            WtEmployee emp = new WtEmployee();
            emp.AddKeyField(WtEmployee.FIELD_EMP_KEY);
            emp.EmpKey = nEmpKey;
            emp.Retrieve();

            // convert the local time to the employee timezone
            dtTime = TimeZoneInfo.ConvertTimeZoneToTimeZone(DateTime.Now, tzInfos[TimeZoneInfo.LocalTimeZoneKey], tzInfos[emp.BaseTimeZone]);

            return dtTime;
        }
        
        /// <summary>
        /// Returns today's worked minutes. With an even count it reads the stored timecard minutes.
        /// With an odd count it adds the open time since the last punch to each closed pair.
        /// Example: punches at 08:00, 12:00 and 12:30 with a current time of 14:00 give 240 + 90 =
        /// 330.
        /// </summary>
        public int EmployeeTotalHours(int nEmpKey)
        {
            int hours = 0;

            WtSqlSelect sqlStmt = new WtSqlSelect();
	        sqlStmt.AddSelectColumn(WtAttendancePunches.FIELD_TC_TIME);
	        sqlStmt.AddSelectColumn(WtAttendancePunches.FIELD_TC_TYPE);
	        sqlStmt.AddFromTable("attendance_punches");
 	        sqlStmt.AddWhereCriteria(WtAttendancePunches.FIELD_TC_EMP, "=", nEmpKey);
 	        sqlStmt.AddWhereCriteria(WtAttendancePunches.FIELD_TC_DATE, "=", DateTime.Today);
	        sqlStmt.SetOrderBy(WtAttendancePunches.FIELD_TC_TIME);
            WtSqlResults rsData = sqlStmt.ExecuteSql();
          
            if (rsData.RowCount > 0)
            {
                int q = 0;
                System.Math.DivRem(rsData.RowCount, 2, out q);
                if (q == 0)
                {
                    WtTimecards timecard = new WtTimecards();
                    timecard.AddKeyField(WtTimecards.FIELD_TC_DATE);
                    timecard.TcDate = Members.DateTimeToTcDate(DateTime.Today);
                    timecard.AddKeyField(WtTimecards.FIELD_TC_EMP);
                    timecard.TcEmp = nEmpKey;
                    // Without a timecard for today, the result stays 0.
                    if (timecard.Retrieve())
                        hours = timecard.TcHours;
                }
                else
                {
                    DateTime dtPunch = rsData.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_TIME, rsData.RowCount - 1);
                    // The last punch is compared with the employee's zone time, which is the zone
                    // punches were converted to when they were copied.
                    DateTime dtNow = GetEmployeeCurrentTime(nEmpKey);

                    TimeSpan span = new TimeSpan(dtNow.Ticks - dtPunch.Ticks);
                    int nTimeOut = 0;
                    // 864000000000 ticks is one day. Any open span that long is capped at 1439
                    // minutes.
                    if (span.Ticks >= 864000000000L) 
                    {
                        nTimeOut = 1439;
                    } 
                    else 
                    {
                        nTimeOut = (span.Hours * 60) + span.Minutes;
                    }
                    hours = nTimeOut;
                    // Closed pairs use exact TotalMinutes, truncated to an int for each pair.
                    for (int nP = 0; nP + 1 < rsData.RowCount; nP += 2)
                        hours += (int)(rsData.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_TIME, nP + 1) - rsData.GetValueAsDateTime(WtAttendancePunches.FIELD_TC_TIME, nP)).TotalMinutes;
                }
            }
            else
            {
                hours = 0;
            }
            return hours;
        }
        
        /// <summary>
        /// Sets tc_type on one day's attendance rows, which arrive in time order. The first row is
        /// ShiftIn, and the last is ShiftOut when the count is even. Inner rows take break or meal
        /// types by walking m_dbGroupTemplate with k. Odd counts alternate out and in through
        /// nOutIn, while even counts use the row index. Each row is re-read by id and updated
        /// within the caller's transaction.
        /// </summary>
        private void DeterminePunchType(WtSqlResults dbPunches, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
	        if (dbPunches.RowCount > 0) 
            {
                bool odd = false;
                bool foundOut = false;
                bool ignore = false;

                //process punch types - determine what kind of punch
                int x = 0;
                //if we have an even number of punches
                System.Math.DivRem(dbPunches.RowCount, 2, out x);
                if (x != 0)
                    odd = true;

                // for odd punches: 0 = next template punch is the out, 1 = next is the in
                int nOutIn = 0;

                int k = 0;
                WtAttendancePunches dbAP = new WtAttendancePunches();
                dbAP.AddKeyField(WtAttendancePunches.FIELD_TC_PUNCH_ID);
                int nTemplatePos = 0;

                // Template rows drive the inner types. PopulateMembers fails before this point
                // when the group has none.
                int recordCount = m_dbGroupTemplate.RowCount;

		        // nTemplatePos ends at the last Break2 template row, or stays 0 when there is
		        // none. It is where k parks when Break2 is excluded.
		        for (int y = 0; y < recordCount; y++) 
                {
                    int nTemplateType = m_dbGroupTemplate.GetValueAsInt(WtGroupTemplate.FIELD_TEMPLATE_TYPE, y);

                    if (nTemplateType == (int)TemplateType.Break2) //<-- the in punch for break2, since they can be inplay...
                    {
				        nTemplatePos = y;
			        }
		        }
		        //determine the meal punches...
		        if (dbPunches.RowCount == 4 && m_dbGroup.GrpMeal1Exclude == 1) 
                {
			        //okay no swipes by employees, need to determine the normal pass through..
			        ignore = true;
		        }

		        // Example: punches at 08:00, 12:00, 12:30 and 17:00 with Meal1 excluded become
		        // ShiftIn, Meal1Out, Meal1In and ShiftOut, whatever the template says.
		        for (int z = 0; z < dbPunches.RowCount; z++) 
                {
                    // After four template steps, a gap, or the end of the template, the position
                    // wraps to the start. When Break2 is excluded, it instead parks on the Break2
                    // entry.
                    if (k > 3 || foundOut || k >= recordCount)
                    {
                        if (m_dbGroup.GrpBrk2Exclude == 0)
				            k = 0;
			            else 
                        {
				            k = nTemplatePos;
				            foundOut = true;
			            }
		            }

                    dbAP.TcPunchid = dbPunches.GetValueAsInt(WtAttendancePunches.FIELD_TC_PUNCH_ID, z);
                    // A row that cannot be re-read is logged and skipped, and the others are still
                    // typed.
                    if (dbAP.Retrieve(sqlConn, sqlTran))
                    {
                        if (z == 0) //the first one if first
                        {
                            dbAP.TcType = (int)PunchType.ShiftIn;
                        }
                        else if (z == dbPunches.RowCount - 1 && odd == false) //the last one is last
                        {
                            dbAP.TcType = (int)PunchType.ShiftOut;
                        }
                        else
                        {
                            int templateType = m_dbGroupTemplate.GetValueAsInt(WtGroupTemplate.FIELD_TEMPLATE_TYPE, k);

                            // Odd counts have no ShiftOut, and nOutIn alternates so each template
                            // entry takes an out and then an in. Example: three punches with
                            // template [Meal1] give ShiftIn, Meal1Out and Meal1In.
                            if (odd) //odd punches could be meal1 in and out, meal2 in only or out only, or break2 out only..
                            {
                                // A template type outside the four leaves the row's type as it was
                                // and does not advance k.
                                switch (templateType)
                                {
                                    case (int)TemplateType.Break1:
                                        if (nOutIn == 0)
                                        {
                                            dbAP.TcType = (int)PunchType.Break1Out;
                                            nOutIn = 1;
                                        }
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Break1In;
                                            k++;
                                            nOutIn = 0;
                                        }
                                        break;
                                    case (int)TemplateType.Meal1:
                                        if (nOutIn == 0)
                                        {
                                            dbAP.TcType = (int)PunchType.Meal1Out;
                                            nOutIn = 1;
                                        }
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Meal1In;
                                            k++;
                                            nOutIn = 0;
                                        }
                                        break;
                                    case (int)TemplateType.Break2:
                                        if (nOutIn == 0)
                                        {
                                            dbAP.TcType = (int)PunchType.Break2Out;
                                            nOutIn = 1;
                                        }
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Break2In;
                                            k++;
                                            nOutIn = 0;
                                        }
                                        break;
                                    case (int)TemplateType.Meal2:
                                        if (nOutIn == 0)
                                        {
                                            dbAP.TcType = (int)PunchType.Meal2Out;
                                            nOutIn = 1;
                                        }
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Meal2In;
                                            k++;
                                            nOutIn = 0;
                                        }
                                        break;
                                }
                            }
                            else //evens could be meal1 in/out or meal2 in/out or brk2 out/in
                            {
                                int i = 0;
                                // For an even punch count, odd indexes are outs and even indexes
                                // are ins. Each completed in advances the template.
                                System.Math.DivRem(z, 2, out i);

                                // The Meal1 override applies only in the even branch, matching the
                                // four-punch case set above.
                                if (ignore == true)
                                {
                                    templateType = (int)TemplateType.Meal1;
                                }

                                switch (templateType)
                                {
                                    // Example: six punches with template [Break1, Meal1] give
                                    // ShiftIn, Break1Out, Break1In, Meal1Out, Meal1In and
                                    // ShiftOut.
                                    case (int)TemplateType.Break1:
                                        if (i == 1)
                                            dbAP.TcType = (int)PunchType.Break1Out;
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Break1In;
                                            k++;
                                        }
                                        break;
                                    case (int)TemplateType.Meal1:
                                        if (i == 1)
                                            dbAP.TcType = (int)PunchType.Meal1Out;
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Meal1In;
                                            k++;
                                        }
                                        break;
                                    case (int)TemplateType.Break2:
                                        if (i == 1)
                                            dbAP.TcType = (int)PunchType.Break2Out;
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Break2In;
                                            k++;
                                        }
                                        break;
                                    case (int)TemplateType.Meal2:
                                        if (i == 1)
                                            dbAP.TcType = (int)PunchType.Meal2Out;
                                        else
                                        {
                                            dbAP.TcType = (int)PunchType.Meal2In;
                                            k++;
                                        }
                                        break;
                                }
                            }
                        }
                        dbAP.Update(sqlConn, sqlTran);
                    }
                    else
                    {
                        PunchDataRules.Log(WtLogLevel.error, "Determine Punch Type ERROR: Failed to get punch ID:" + dbAP.TcPunchid.ToString());
                    }
		        }
	        }
        }
        /// <summary>
        /// Reloads the globals before computing, so a changed first day of the week is picked up.
        /// Dates before 1900 and failed loads return 1.
        /// </summary>
        public int GetDayNumber(DateTime dtDate, bool bExternal)
        {
            int nRetVal = 1;

            if (dtDate.Year < 1900)
            {
                PunchDataRules.Log(WtLogLevel.error, "GetDayNumber Invalid Date:" + dtDate.ToString());
            } 
            else
            {
                m_dbGlobals = new WtGlobals();
                if (!m_dbGlobals.Retrieve()) 
                {
                    PunchDataRules.Log(WtLogLevel.error, "GetDayNumber failed to get globals.");
                } 
                else 
                {
                    nRetVal = GetDayNumber(dtDate);
                }
            }//end if
            return nRetVal;
        } 

        /// <summary>
        /// Returns the 1-based position of dtDate in the configured week. It returns 0 when the
        /// globals cannot be loaded or the date is before 1900.
        /// </summary>
        private int GetDayNumber(DateTime dtDate)
        {
            int nRetVal = 1;
            int nDay = 0;

            if (m_dbGlobals == null)
            {
                m_dbGlobals = new WtGlobals();
                if (!m_dbGlobals.Retrieve())
                {
                    PunchDataRules.Log(WtLogLevel.error, "GetDayNumber failed to get globals.");
                    return nDay;
                }
            }

            if (dtDate.Year < 1900)
            {
                PunchDataRules.Log(WtLogLevel.trace, "GetDayNumber Date is out of range. " + dtDate.ToString());
            }
            else 
            {
                // Sys1stDay + 1 puts the first day on the same scale as nDay, where Sunday is 1.
                DayOfWeek wDay = dtDate.DayOfWeek;

                //send the number of days to add for the recordset.
                nRetVal = m_dbGlobals.Sys1stDay + 1;

                switch (wDay)
                {
                    case DayOfWeek.Sunday:
                        nDay = 1;
                        break;
                    case DayOfWeek.Monday:
                        nDay = 2;
                        break;
                    case DayOfWeek.Tuesday:
                        nDay = 3;
                        break;
                    case DayOfWeek.Wednesday:
                        nDay = 4;
                        break;
                    case DayOfWeek.Thursday:
                        nDay = 5;
                        break;
                    case DayOfWeek.Friday:
                        nDay = 6;
                        break;
                    case DayOfWeek.Saturday:
                        nDay = 7;
                        break;
                }

                // This converts the weekday (Sunday = 1) into a position relative to the
                // configured first day of the week. For example, with Sys1stDay = 1 (Monday),
                // Sunday becomes 7 and Monday becomes 1.
                if (nDay < nRetVal)
                    nDay = 7 - (nRetVal - nDay) + 1;
                else
                    nDay = nDay - nRetVal + 1;
            }
            return nDay;
        }

        /// <summary>
        /// Reloads the globals and then returns GetShift's scheduled time. Dates before 1900 and
        /// failed loads return dtDate unchanged.
        /// </summary>
        public DateTime GetShift(DateTime dtDate, int nIn, int nPopulate)
        {
            DateTime dtRet = dtDate;

            if (dtDate.Year < 1900)
            {
                PunchDataRules.Log(WtLogLevel.error, "GetShift Invalid Date:" + dtDate.ToString());
            } 
            else 
            {
                m_dbGlobals = new WtGlobals();
                if (!m_dbGlobals.Retrieve()) 
                {
                    PunchDataRules.Log(WtLogLevel.error, "GetShift failed to get globals.");
                } 
                else 
                {
                    dtRet = GetShift(dtDate, nIn);
                }
            }
            return dtRet;
        }

        /// <summary>
        /// Returns the day's position counted from the first day of its week, with both positions
        /// taken from GetDayNumber. Example: a week start at position 1 and a day at position 4
        /// give 4 - 1 + 1 = 4.
        /// </summary>
        private int GetDayOfPayPeriod(DateTime dtDate)
        {
            int nRetVal = 1;

            int nTheTruthDayOfWeek = GetDayNumber(dtDate);

            DateTime dtStartOfWeek = Members.GetFirstDayOfThisWeek(dtDate);

            int nPayPeriodDayOfWeek = GetDayNumber(dtStartOfWeek);

            //if the pay period day comes before the day of the week, we're going to have to take the opposite route
            if (nPayPeriodDayOfWeek < nTheTruthDayOfWeek)
                nRetVal = nTheTruthDayOfWeek - nPayPeriodDayOfWeek + 1;
            else
                nRetVal = 7 - (nPayPeriodDayOfWeek - nTheTruthDayOfWeek) + 1;

            return nRetVal;
        }

        /// <summary>
        /// Returns 1 when the group works on dtDate's day position and 0 otherwise.
        /// </summary>
        private int GetShiftGrpWorking(DateTime dtDate)
        {
            // Example: for day position 3 the bit tested is 1 << 2 = 4, and a GrpWorking of 62 has
            // that bit set, so the day is a working day.
            int nRetVal;
            int nDay = GetDayNumber(dtDate);

            if (m_dbGlobals == null)
            {
                m_dbGlobals = new WtGlobals();
                if (!m_dbGlobals.Retrieve())
                {
                    PunchDataRules.Log(WtLogLevel.error, "GetShiftGrpWorking failed to get globals.");
                }
                return 0;
            }

            // GrpWorking is a bitmask of working days: bit 0 is day 1 of the configured week.
            if ((m_dbGroup.GrpWorking & (1 << (nDay - 1))) == 0)
                nRetVal = 0;
            else
                nRetVal = 1;

            return nRetVal;
        }

        /// <summary>
        /// Returns the scheduled start (IN) or end (OUT) for dtDate's day position from the group's
        /// seven start and end times. An unset time (year 1) gives MinSqlDateTime. An end earlier
        /// than its start falls on the next day, so a 22:00 to 06:00 shift ends the following
        /// morning. A day position outside 1 to 7 returns dtDate.
        /// </summary>
        private DateTime GetShift(DateTime dtDate, int nIn)
        {
		    DateTime dtRef= dtDate;
		    int nDay = GetDayNumber(dtDate);

            if (m_dbGlobals == null)
            {
                m_dbGlobals = new WtGlobals();
                if (!m_dbGlobals.Retrieve())
                {
                    PunchDataRules.Log(WtLogLevel.error, "GetShift failed to get globals.");
                }
                return dtRef;
            }

            // dtDef is what every unset start or end returns.
            DateTime dtDef = Members.MinSqlDateTime;
		    
            switch(nDay) 
		    {
			    case 1:
				    if (nIn == IN) 
				    {
						System.DateTime timeValue = m_dbGroup.GrpStart1;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpStart1);
						}
				    } 
				    else 
				    {
						System.DateTime timeValue = m_dbGroup.GrpEnd1;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else if (m_dbGroup.GrpStart1 > m_dbGroup.GrpEnd1) 
						{
							dtRef = Members.DateTimeCombine(dtDate.AddDays(1), m_dbGroup.GrpEnd1);
						} 
						else
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpEnd1);
						}
				    }
				    break;
			    case 2:
				    if (nIn == IN) 
				    {
						System.DateTime timeValue = m_dbGroup.GrpStart2;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpStart2);
						}
				    } 
				    else 
				    {
						System.DateTime timeValue = m_dbGroup.GrpEnd2;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else if (m_dbGroup.GrpStart2 > m_dbGroup.GrpEnd2) 
						{
							dtRef = Members.DateTimeCombine(dtDate.AddDays(1), m_dbGroup.GrpEnd2);
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpEnd2);
						}
				    }
				    break;
			    case 3:
				    if (nIn == IN) 
				    {
						System.DateTime timeValue = m_dbGroup.GrpStart3;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpStart3);
						}
				    } 
				    else 
				    {
						System.DateTime timeValue = m_dbGroup.GrpEnd3;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else if (m_dbGroup.GrpStart3 > m_dbGroup.GrpEnd3) 
						{
							dtRef = Members.DateTimeCombine(dtDate.AddDays(1), m_dbGroup.GrpEnd3);
						}
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpEnd3);
						}
				    }
				    break;
			    case 4:
				    if ((nIn == IN)) 
				    {
						System.DateTime timeValue = m_dbGroup.GrpStart4;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpStart4);
						}
				    } 
				    else 
				    {
						System.DateTime timeValue = m_dbGroup.GrpEnd4;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else if (m_dbGroup.GrpStart4 > m_dbGroup.GrpEnd4) 
						{
							dtRef = Members.DateTimeCombine(dtDate.AddDays(1), m_dbGroup.GrpEnd4);
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpEnd4);
						}
				    }
				    break;
			    case 5:
				    if (nIn == IN) 
				    {
						System.DateTime timeValue = m_dbGroup.GrpStart5;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpStart5);
						}
				    } 
				    else 
				    {
						System.DateTime timeValue = m_dbGroup.GrpEnd5;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else if (m_dbGroup.GrpStart5 > m_dbGroup.GrpEnd5) 
						{
							dtRef = Members.DateTimeCombine(dtDate.AddDays(1), m_dbGroup.GrpEnd5);
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpEnd5);
						}
				    }
				    break;
			    case 6:
				    if (nIn == IN) 
				    {
						System.DateTime timeValue = m_dbGroup.GrpStart6;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpStart6);
						}
				    } 
				    else 
				    {
						System.DateTime timeValue = m_dbGroup.GrpEnd6;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else if (m_dbGroup.GrpStart6 > m_dbGroup.GrpEnd6) 
						{
							dtRef = Members.DateTimeCombine(dtDate.AddDays(1), m_dbGroup.GrpEnd6);
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpEnd6);
						}
				    }
				    break;
			    case 7:
				    if (nIn == IN) 
				    {
						System.DateTime timeValue = m_dbGroup.GrpStart7;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpStart7);
						}
				    } 
				    else 
				    {
						System.DateTime timeValue = m_dbGroup.GrpEnd7;
						if (timeValue.Year == 1) 
						{
							dtRef = dtDef;
						} 
						else if (m_dbGroup.GrpStart7 > m_dbGroup.GrpEnd7) 
						{
							dtRef = Members.DateTimeCombine(dtDate.AddDays(1), m_dbGroup.GrpEnd7);
						} 
						else 
						{
							dtRef = Members.DateTimeCombine(dtDate, m_dbGroup.GrpEnd7);
						}
				    }
				    break;
		    }

		    return dtRef;
        }
        
        /// <summary>
        /// Rounds the minute of dtInDate by the group's rule for nType and logs the move. Shift in
        /// and out each have their own unit and threshold, and skip rounding when schedule-based.
        /// Meals and breaks each share one unit. Any other type returns the time unchanged.
        /// </summary>
        public DateTime Round(DateTime dtInDate, int nType, DateTime dtSchedule, ref WtAdjustments dbAdj, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
	        int nInterval = 0;
	        int nAfter = 0;
	        bool bSchedule = false;
	        DateTime dtOriginal = dtInDate;

	        switch  (nType)
	        {
		        case(int)PunchType.ShiftIn: 
			        nInterval = m_dbGroup.GrpInRnd;
			        nAfter = m_dbGroup.GrpInRndAfter;
			        bSchedule = m_dbGroup.RoundingInScheduleBased;
			        break;
		        case(int)PunchType.ShiftOut: 
			        nInterval = m_dbGroup.GrpOutRnd;
			        nAfter = m_dbGroup.GrpOutRndAfter;
			        bSchedule = m_dbGroup.RoundingOutScheduleBased;
			        break;
		        case(int)PunchType.Meal1Out :
		        case(int)PunchType.Meal1In :
		        case(int)PunchType.Meal2Out :
		        case(int)PunchType.Meal2In :
			        nInterval = m_dbGroup.GrpMealRndUnit;
			        nAfter = m_dbGroup.GrpMealRndAfter;
			        break;
		        case(int)PunchType.Break1Out :
		        case(int)PunchType.Break1In :
		        case(int)PunchType.Break2Out :
		        case(int)PunchType.Break2In :
			        nInterval = m_dbGroup.GrpBrkRndUnit;
			        nAfter = m_dbGroup.GrpBrkRndAfter;
			        break;
	        }

	        // Schedule-based rounding skips this branch, so the time is returned unchanged.
	        if (nInterval > 0 && !bSchedule) 
	        {
		        // Example with unit 15 and threshold 7: :53 floors to :45 with remainder 8. Since
		        // 8 exceeds 7, the minute becomes 60 and the time rolls into the next hour.
		        int nMin = dtInDate.Minute;
		        int nIntervals = nMin/nInterval;
		        int nLow = (nIntervals*nInterval);
		        int nRem = nMin-nLow;
		        int nMins = nLow;
		        // Round-down rule: the minute is floored to the interval, and goes up one interval
		        // only when the remainder exceeds nAfter. For example, a 15 minute interval with
		        // nAfter 7 turns :08 into :15 and :07 into :00.
		        if (nRem > nAfter) 
		        {
			        nMins+= nInterval;
		        }
		        // The minute is removed and the rounded minutes are added back, so the seconds and
		        // the rest of the date stay as they were.
		        TimeSpan span = new TimeSpan(0, 0, dtInDate.Minute, 0, 0);
		        dtInDate = dtInDate.Subtract(span);
		        dtInDate = dtInDate.AddMinutes(nMins);
		        // Adjustment codes are 3 for shift in, 5 for shift out, 17 for meals and 18 for
		        // breaks.
		        if (nType == (int)PunchType.ShiftIn) 
		        {
			        Adjustment(ref dbAdj,dtOriginal, dtInDate, 3, sqlConn, sqlTran);
		        } 
		        else if (nType == (int)PunchType.ShiftOut) 
		        {
			        Adjustment(ref dbAdj,dtOriginal, dtInDate, 5, sqlConn, sqlTran);
		        } 
		        else if (nType == (int)PunchType.Meal1Out || nType == (int)PunchType.Meal1In || nType == (int)PunchType.Meal2Out || nType == (int)PunchType.Meal2In) 
		        {
			        Adjustment(ref dbAdj,dtOriginal, dtInDate, 17, sqlConn, sqlTran);
		        } 
		        else 
		        {
			        Adjustment(ref dbAdj,dtOriginal, dtInDate, 18, sqlConn, sqlTran);
		        }
	        }
	        return dtInDate;
        }

        /// <summary>
        /// Returns true only for a code above 0 whose absent_codes row has AbsPaid 1. An unknown
        /// code is logged and gives false.
        /// </summary>
        public bool AbsenseIsPaid(int nAbsenseCode)
        {
	        bool bRet = false;

            if (nAbsenseCode > 0) 
	        {
                WtAbsentCodes dbAbsCode = new WtAbsentCodes();
                dbAbsCode.AddKeyField(WtAbsentCodes.FIELD_ABS_CODE);
                dbAbsCode.AbsCode = nAbsenseCode;

                if (dbAbsCode.Retrieve()) 
                {
                    if (dbAbsCode.AbsPaid == 1)
				        bRet = true;
                }
                else 
                {
                    PunchDataRules.Log(WtLogLevel.error, "Absense Is Paid ERROR: The Absense code given does not match an absense code in the database.");
                }
	        }
	        return bRet;
        }

        /// <summary>
        /// Returns true only for a code above 0 whose absent_codes row has AbsOvertime 1. An
        /// unknown code is logged and gives false.
        /// </summary>
        public bool AbsenseIsIncludedInOT(int nAbsenseCode)
        {
	        bool bRet = false;

            if (nAbsenseCode > 0) 
            {
                WtAbsentCodes dbAbsCode = new WtAbsentCodes();
                dbAbsCode.AddKeyField(WtAbsentCodes.FIELD_ABS_CODE);
                dbAbsCode.AbsCode = nAbsenseCode;

                if (dbAbsCode.Retrieve()) 
                {
                    if (dbAbsCode.AbsOvertime == 1)
				        bRet = true;
                }
                else
                {
                    PunchDataRules.Log(WtLogLevel.error, "Absense Is Included in Overtime ERROR: The Absense code given does not match an absense code in the database.");
                }
            }
            return bRet;
        }

        /// <summary>
        /// This rolls back and closes, so the caller must return without using the connection
        /// again.
        /// </summary>
        private void HandleError(WtLogLevel oLevel, string sError, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            // The message is logged at the caller's level, so the empty-punch case in
            // ProcessNewPunches is logged at debug, not as an error.
            PunchDataRules.Log(oLevel, sError);
            sqlTran.Rollback();
            sqlConn.Close();
        }
    }



}
