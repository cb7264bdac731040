/*
 * Keeps employee absences and timecards in step, looks up per-day shift times, and totals today's
 * punched hours. It also stores and reads biometric fingerprint records, drains the
 * totals-calculation task queue on a background loop, answers UDP discovery polls and returns
 * visible web notes. Adding or removing an absence changes the absence row and that day's timecard
 * in one transaction, commits, then reprocesses the whole week and resets any approvals for that
 * day. DeleteAbsence and CalculateTotals both lock m_RuleClassIsRunning, so an absence removal
 * never runs at the same time as a queued totals calculation; NewAbsence does not take that lock.
 * Failures are logged through Log and come back as return codes (0, false, -1 or an empty array)
 * rather than as exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.ServiceProcess;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.JobCostingCommon;
using Pelmevia.Utility;

namespace PelriNex
{
    public partial class PelriNex : ServiceBase, CyvaVik.CyvaVikRemoteInterface, CyvaVik.CyvaVikDataInterface
    {
        /*****************************************************************************
        * GetShift()
        * Description: get the shift hh:mm based on the date
        * Parameter: nGroupId
        *            dtDate
        *            nIn // shift start in=0 / end in=1
        * Returns: DateTime (struct set to min SQL date if nothing was found)
        *****************************************************************************/
        static DateTime GetShift(int nGroupId, DateTime dtDate, int nIn)
        {
            // ret starts as the input date and is returned unchanged if the day number matches
            // none of the seven cases below.
            DateTime ret = dtDate;
            // The day number picks which of the group's seven numbered start/end pairs applies.
            int dayNumber = GetDayNumber(dtDate);
            WtGroups group = new WtGroups();

            // The group row is loaded by grp_id on its own connection, outside any caller's
            // transaction; the result of Retrieve is not checked.
            group.AddKeyField("grp_id");
            group.GrpId = nGroupId;
            group.Retrieve();

            // MinSqlDateTime is the "no shift" result, both for an unset start or end and for
            // callers such as NewAbsence that store it.
            DateTime MinSqlDateTime = CyvaVik.Members.MinSqlDateTime;

            // Sunday uses GrpStart1/GrpEnd1 and each later weekday uses the next number, up to
            // Saturday with GrpStart7/GrpEnd7; every case follows the same rules.
            switch (dayNumber)
            {
                case (int)CyvaVik.Enums.eDayNumber.SUNDAY:
                    // nIn selects the value: IN (0) gives the shift start and any other value
                    // gives the shift end.
                    if (nIn == (int)CyvaVik.Enums.eIN_OUT.IN) // start time
                    {
                        // A year of 1 is DateTime.MinValue, so the column holds no start time for
                        // this day and the method returns MinSqlDateTime instead.
                        if (group.GrpStart1.Year == 1)
                            ret = MinSqlDateTime;
                        else
                            ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart1);
                    }
                    else
                    {
                        // An end time of year 1 also means no shift end is set for this day.
                        if (group.GrpEnd1.Year == 1)
                            ret = MinSqlDateTime;
                        else
                        {
                            // When the start compares later than the end, the shift runs past
                            // midnight and the end is placed on the next day. For example, a 22:00
                            // start and 06:00 end on Sunday the 10th gives an end on the 11th at
                            // 06:00; a 08:00 start and 16:00 end stays on the 10th.
                            if (group.GrpStart1 > group.GrpEnd1)
                                ret = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd1);
                            else
                                ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd1);
                        }
                    }
                    // Each case breaks, so only one weekday's pair is ever read.
                    break;
                // Monday: pair 2, with the same no-shift and overnight rules as Sunday.
                case (int)CyvaVik.Enums.eDayNumber.MONDAY:
                    // The IN branch only combines the start with dtDate; a start never moves to
                    // the next day.
                    if (nIn == (int)CyvaVik.Enums.eIN_OUT.IN)
                    {
                        if (group.GrpStart2.Year == 1)
                            ret = MinSqlDateTime;
                        else
                            ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart2);
                    }
                    else
                    {
                        if (group.GrpEnd2.Year == 1)
                            ret = MinSqlDateTime;
                        else
                        {
                            // Overnight check for Monday's pair, moving the end to Tuesday.
                            if (group.GrpStart2 > group.GrpEnd2)
                                ret = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd2);
                            else
                                ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd2);
                        }
                    }
                    break;
                // Tuesday: pair 3.
                case (int)CyvaVik.Enums.eDayNumber.TUESDAY:
                    if (nIn == (int)CyvaVik.Enums.eIN_OUT.IN)
                    {
                        if (group.GrpStart3.Year == 1)
                            ret = MinSqlDateTime;
                        else
                            ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart3);
                    }
                    else
                    {
                        if (group.GrpEnd3.Year == 1)
                            ret = MinSqlDateTime;
                        else
                        {
                            // Overnight check for Tuesday's pair.
                            if (group.GrpStart3 > group.GrpEnd3)
                                ret = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd3);
                            else
                                ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd3);
                        }
                    }
                    break;
                // Wednesday: pair 4.
                case (int)CyvaVik.Enums.eDayNumber.WEDNESDAY:
                    if (nIn == (int)CyvaVik.Enums.eIN_OUT.IN)
                    {
                        if (group.GrpStart4.Year == 1)
                            ret = MinSqlDateTime;
                        else
                            ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart4);
                    }
                    else
                    {
                        if (group.GrpEnd4.Year == 1)
                            ret = MinSqlDateTime;
                        else
                        {
                            // Overnight check for Wednesday's pair.
                            if (group.GrpStart4 > group.GrpEnd4)
                                ret = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd4);
                            else
                                ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd4);
                        }
                    }
                    break;
                // Thursday: pair 5.
                case (int)CyvaVik.Enums.eDayNumber.THURSDAY:
                    if (nIn == (int)CyvaVik.Enums.eIN_OUT.IN)
                    {
                        if (group.GrpStart5.Year == 1)
                            ret = MinSqlDateTime;
                        else
                            ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart5);
                    }
                    else
                    {
                        if (group.GrpEnd5.Year == 1)
                            ret = MinSqlDateTime;
                        else
                        {
                            // Overnight check for Thursday's pair.
                            if (group.GrpStart5 > group.GrpEnd5)
                                ret = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd5);
                            else
                                ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd5);
                        }
                    }
                    break;
                // Friday: pair 6.
                case (int)CyvaVik.Enums.eDayNumber.FRIDAY:
                    if (nIn == (int)CyvaVik.Enums.eIN_OUT.IN)
                    {
                        if (group.GrpStart6.Year == 1)
                            ret = MinSqlDateTime;
                        else
                            ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart6);
                    }
                    else
                    {
                        if (group.GrpEnd6.Year == 1)
                            ret = MinSqlDateTime;
                        else
                        {
                            // Overnight check for Friday's pair.
                            if (group.GrpStart6 > group.GrpEnd6)
                                ret = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd6);
                            else
                                ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd6);
                        }
                    }
                    break;
                // Saturday: pair 7; an overnight Saturday shift ends on the following Sunday's
                // date.
                case (int)CyvaVik.Enums.eDayNumber.SATURDAY:
                    if (nIn == (int)CyvaVik.Enums.eIN_OUT.IN)
                    {
                        if (group.GrpStart7.Year == 1)
                            ret = MinSqlDateTime;
                        else
                            ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart7);
                    }
                    else
                    {
                        if (group.GrpEnd7.Year == 1)
                            ret = MinSqlDateTime;
                        else
                        {
                            // Overnight check for Saturday's pair.
                            if (group.GrpStart7 > group.GrpEnd7)
                                ret = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd7);
                            else
                                ret = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd7);
                        }
                    }
                    break;
            }
            // A day number outside the seven cases returns dtDate itself, not MinSqlDateTime.
            return ret;
        }


        /*****************************************************************************
        * NewAbsence()
        * Description: Create a new absense reason for employee
        * Parameter: nEmpKey
        * Returns: int
        *****************************************************************************/
        public int NewAbsence(int nEmpKey, CyvaVik.DailyAbsence dabs, int nEmpKeyAddedBy)
        {
            // nRet is 0 on any failure and 1 only after the commit and the weekly reprocessing
            // have run.
            int nRet = 0;
            SqlConnection conn = null;
            SqlTransaction tran = null;

            try
            {
                // One connection and transaction cover the code lookup, the absence insert and the
                // timecard insert or update, so a failed step rolls back all of them.
                conn = WtDbConnectionMgr.GetSqlConnection();
                tran = conn.BeginTransaction();

                WtAbsences absence = new WtAbsences();
                absence.AbsenceAddedBy = nEmpKeyAddedBy;
                // AbsenceAddedOn uses the local clock, while the timecard's TcLastChanged below
                // uses GetServerTime.
                absence.AbsenceAddedOn = System.DateTime.Now;

                // retrieve absence code
                WtAbsentCodes absentcode = new WtAbsentCodes();
                // The absence code is found by its reason text; if no code matches that name, the
                // transaction is rolled back and 0 is returned.
                absentcode.AddKeyField("abs_reason");
                absentcode.AbsReason = dabs.sAbsenceName;
                if (absentcode.Retrieve(conn, tran))
                {
                    absence.AbsenceCode = absentcode.AbsCode;
                    absence.AbsenceDate = dabs.dtAbsenceDate;
                    // The cast truncates toward zero, so 7.9 becomes 7; the same truncated value
                    // is added to the timecard below.
                    absence.AbsenceTime = (int)dabs.dAbsenceHours;
                    absence.EmpKey = nEmpKey;
                    // The new row is always written with record status 1; DeleteAbsence later
                    // looks for status 1 and marks the row 2.
                    absence.RecordStatus = 1; // always create normal type
                    // Only a positive row count from the insert lets the timecard work go ahead;
                    // otherwise everything is rolled back.
                    WtSqlResults count = absence.Insert(conn, tran);
                    if (count.RowCount > 0)
                    {
                        int nKey = (int)count.GetValueAsDecimal(0, 0);
                        WtTimecards tc = new WtTimecards();
                        // A timecard is identified by employee and the date converted through
                        // DateTimeToTcDate, the same key that DeleteAbsence uses.
                        tc.AddKeyField("tc_date");
                        tc.AddKeyField("tc_emp");
                        tc.TcDate = CyvaVik.Members.DateTimeToTcDate(dabs.dtAbsenceDate);
                        tc.TcEmp = nEmpKey;
                        // With no timecard for that day, one is created first so the absence hours
                        // have a row to be added to.
                        if (!tc.Retrieve(conn, tran))
                        {
                            // if didn't find the tc
                            WtEmployee emp = new WtEmployee();
                            emp.AddKeyField("emp_key");
                            emp.EmpKey = nEmpKey;
                            // The employee row supplies the department and group for the new
                            // timecard.
                            emp.Retrieve(conn, tran);
                            // create one with 0 scheduled hours
                            tc.TcEmp = nEmpKey;
                            tc.TcDeptId = emp.DeptId;
                            tc.TcGroup = emp.GroupId;
                            // The new card carries 0 scheduled hours, so the absence hours are not
                            // offset by scheduled time.
                            tc.TcSchedHrs = 0;

                            DateTime dt = dabs.dtAbsenceDate;
                            // Local IN = 0 and OUT = 1 match the start/end selector that GetShift
                            // expects.
                            int IN = 0;
                            int OUT = 1;
                            tc.TcWorking = GetShiftGrpWorking((int)emp.GroupId, dt);
                            // The reference date is MinSqlDateTime plus 106 years. Both scheduled
                            // times are combined with it, so every card created here stores its
                            // shift times against that same fixed date.
                            DateTime dtRef = CyvaVik.Members.MinSqlDateTime;
                            dtRef = dtRef.AddYears(106);
                            // When the group has no shift for that weekday, GetShift returns
                            // MinSqlDateTime, and that value is still combined with the reference
                            // date.
                            tc.TcSchedOut = GetShift((int)emp.GroupId, dt, OUT);
                            tc.TcSchedOut = CyvaVik.Members.DateTimeCombine(dtRef, tc.TcSchedOut);
                            tc.TcSchedIn = GetShift((int)emp.GroupId, dt, IN);
                            tc.TcSchedIn = CyvaVik.Members.DateTimeCombine(dtRef, tc.TcSchedIn);
                            tc.TcErrors = (int)CyvaVik.Enums.eTcErrors.NO_ERROR;
                            tc.TcChanged = (int)CyvaVik.Enums.TcChanged.NORMAL;
                            // The insert result is not checked here; the Retrieve that follows is
                            // what decides whether the absence is applied.
                            tc.Insert(conn, tran);
                        }
                        // Retrieving again loads the stored row, whether it already existed or was
                        // just inserted. If it cannot be read, the absence insert is rolled back
                        // as well.
                        if (tc.Retrieve(conn, tran))
                        {
                            tc.TcOther = dabs.dtAbsenceDate;
                            // GetAbsenceType gets the positive code when an absence is added;
                            // DeleteAbsence passes the negated code when one is removed.
                            tc.TcOtherCode = GetAbsenceType(conn, tran, nEmpKey, dabs.dtAbsenceDate, absentcode.AbsCode);
                            // Hours add to any other-hours already on the card, so two 4-hour
                            // absences on one day leave 8.
                            tc.TcOthHrs += (int)dabs.dAbsenceHours;
                            // deal with limits
                            if (tc.TcOthHrs == 0)
                                tc.SetFieldValue("tc_oth_hrs", null);
                            else if (tc.TcOthHrs >= (int)CyvaVik.Enums.tcMaxLimits.MAX_MINUTES)
                                tc.TcOthHrs = (int)CyvaVik.Enums.tcErrorLimits.ERR_MINUTES;
                            tc.TcLastChanged = CyvaVik.Members.GetServerTime();
                            tc.Update(conn, tran);
                            // The commit comes before the weekly reprocessing, so UpdateTimecards
                            // and SetWeeklyTotals run after the new absence is committed.
                            tran.Commit();

                            // reprocess the timecard for the week
                            DateTime dtStart = CyvaVik.Members.GetFirstDayOfThisWeek(dabs.dtAbsenceDate.Date);
                            UpdateTimecards(nEmpKey, dtStart.Date, dtStart.AddDays(6).Date, nEmpKey);
                            SetWeeklyTotals(nEmpKey, dtStart.Date, dtStart.AddDays(6).Date);

                            //Verify Approval Records don't exit for this time. 
                            // if so then they need to be changed to pending approval state
                            // so they can be re-approved.
                            WaspTimeRules rules = new WaspTimeRules();
                            // When approvals covering that employee and day are invalidated, the
                            // employee who added the absence is passed to
                            // SendNotificationApprovalReset with the week's first day.
                            if (rules.InvalidateApprovalsEmpWeekDay(nEmpKey, dabs.dtAbsenceDate))
                                SendNotificationApprovalReset(nEmpKeyAddedBy, nEmpKey, CyvaVik.Members.GetFirstDayOfThisWeek(dabs.dtAbsenceDate), System.DateTime.Now);

                            nRet = 1;
                        }
                        else
                        {
                            // if failed to update the timecard
                            tran.Rollback();
                        }
                    }
                    else
                    {
                        // if failed to create absense record
                        tran.Rollback();
                    }
                }
                else
                {
                    // if couldn't find the absence code
                    tran.Rollback();
                }
            }
            catch (Exception e)
            {
                // Any exception is logged with its full text, and the open transaction is rolled
                // back if one was started.
                Log(WtLogLevel.ERROR, "Error get NewAbsence: " + e.ToString());
                if (tran != null)
                    tran.Rollback();
            }
            finally
            {
                // The connection is closed on every path, success or failure.
                WtDbConnectionMgr.CloseConnection(conn);
            }

            return nRet;
        }


        /*****************************************************************************
        * DeleteAbsence()
        * Description: delete and absense reason for given employee
        * Parameter: nEmpKey, dabs, nEmpKeyRemovedBy
        * Returns: int
        *****************************************************************************/
        public int DeleteAbsence(int nEmpKey, CyvaVik.DailyAbsence dabs, int nEmpKeyRemovedBy)
        {
            // nRet is 1 only after the removal is committed and the week reprocessed; every other
            // path returns 0.
            int nRet = 0;
            // The m_RuleClassIsRunning lock is the one CalculateTotals holds while running
            // SpCalcTotals, so a removal and a totals calculation never overlap.
            lock (m_RuleClassIsRunning)
            {
                SqlConnection conn = null;
                SqlTransaction tran = null;

                try
                {
                    conn = WtDbConnectionMgr.GetSqlConnection();
                    tran = conn.BeginTransaction();

                    // The match is built from employee, date, code, hours and status 1, so only an
                    // active absence with the same truncated hours is found. The absence_code key
                    // is added before its value is known from the code lookup.
                    WtAbsences abs = new WtAbsences();
                    abs.AddKeyField("emp_key");
                    abs.EmpKey = nEmpKey;
                    abs.AddKeyField("absence_date");
                    abs.AbsenceDate = dabs.dtAbsenceDate;
                    abs.AddKeyField("absence_code");
                    WtAbsentCodes absentcode = new WtAbsentCodes();
                    absentcode.AddKeyField("abs_reason");
                    absentcode.AbsReason = dabs.sAbsenceName;
                    // If no code matches the reason name, nothing is changed and the transaction
                    // is rolled back.
                    if (absentcode.Retrieve(conn, tran))
                    {
                        abs.AbsenceCode = absentcode.AbsCode;
                        abs.AddKeyField("absence_time");
                        abs.AbsenceTime = (int)dabs.dAbsenceHours;
                        abs.AddKeyField("record_status");
                        abs.RecordStatus = 1; // normal type

                        // Only the first match is removed. Two identical 4-hour absences on one
                        // day need two calls, and each call subtracts 4 hours.
                        WtAbsences[] absences = abs.RetrieveArray(conn, tran);
                        if (absences.Length > 0)
                        {
                            // should have been only one
                            abs = absences[0];
                            // absence_id is added as a key field so the update is tied to the id
                            // of the fetched row.
                            abs.AddKeyField("absence_id");

                            abs.AbsenceRemovedBy = nEmpKeyRemovedBy;
                            abs.AbsenceRemovedOn = System.DateTime.Now;
                            // The row is kept and marked as removed (status 2), with who removed
                            // it and when, so it drops out of later status-1 lookups.
                            abs.RecordStatus = 2; // removed type
                            abs.Update(conn, tran);

                            WtTimecards tc = new WtTimecards();
                            tc.AddKeyField("tc_date");
                            tc.AddKeyField("tc_emp");
                            tc.TcDate = CyvaVik.Members.DateTimeToTcDate(dabs.dtAbsenceDate);
                            tc.TcEmp = nEmpKey;
                            // If the day has no timecard, the status change above is rolled back
                            // too and 0 is returned.
                            if (tc.Retrieve(conn, tran))
                            {
                                // The truncated hours are subtracted; a result at or below zero
                                // clears the column. For example, 4 on the card minus 6 gives -2,
                                // which is stored as null rather than a negative value.
                                tc.TcOthHrs -= (int)dabs.dAbsenceHours;
                                if (tc.TcOthHrs <= 0)
                                    tc.SetFieldValue("tc_oth_hrs", null);
                                else if (tc.TcOthHrs >= (int)CyvaVik.Enums.tcMaxLimits.MAX_MINUTES)
                                    tc.TcOthHrs = (int)CyvaVik.Enums.tcErrorLimits.ERR_MINUTES;
                                // The negated code tells GetAbsenceType that this code is being
                                // removed when it recomputes the day's absence type.
                                tc.TcOtherCode = GetAbsenceType(conn, tran, nEmpKey, dabs.dtAbsenceDate, -absentcode.AbsCode);
                                tc.TcLastChanged = CyvaVik.Members.GetServerTime();
                                tc.Update(conn, tran);
                                // As in NewAbsence, the commit comes before the week is
                                // reprocessed, so the reprocessing sees the removal.
                                tran.Commit();

                                // reprocess the timecard for the week
                                DateTime dtStart = CyvaVik.Members.GetFirstDayOfThisWeek(dabs.dtAbsenceDate.Date);
                                // The same seven-day range from the week's first day is
                                // reprocessed as when an absence is added.
                                UpdateTimecards(nEmpKey, dtStart.Date, dtStart.AddDays(6).Date, nEmpKey);
                                SetWeeklyTotals(nEmpKey, dtStart.Date, dtStart.AddDays(6).Date);

                                //Verify Approval Records don't exit for this time. 
                                // if so then they need to be changed to pending approval state
                                // so they can be re-approved.
                                WaspTimeRules rules = new WaspTimeRules();
                                // Approvals for that day are reset, and the remover is passed as
                                // the sender of the notification.
                                if (rules.InvalidateApprovalsEmpWeekDay(nEmpKey, dabs.dtAbsenceDate))
                                    SendNotificationApprovalReset(nEmpKeyRemovedBy, nEmpKey, CyvaVik.Members.GetFirstDayOfThisWeek(dabs.dtAbsenceDate), System.DateTime.Now);

                                nRet = 1;
                            }
                            else
                            {
                                // if failed to update the timecard
                                tran.Rollback();
                            }
                        }
                        else
                        {
                            // if there is no absence records
                            tran.Rollback();
                        }
                    }
                    else
                    {
                        // if couldn't find the absence code
                        tran.Rollback();
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged and the transaction rolled back; the method then returns
                    // 0.
                    Log(WtLogLevel.ERROR, "Error get DeleteAbsence: " + e.ToString());
                    if (tran != null)
                        tran.Rollback();
                }
                finally
                {
                    // The connection closes inside the lock, before the lock is released.
                    WtDbConnectionMgr.CloseConnection(conn);
                }
            }
            return nRet;
        }


        /*****************************************************************************
        * GetHoursTodayPerJob()
        * Description: return number of hours today for given punch entry
        * Parameter: sBadgeNumber, sJobNumber
        * Returns: double
        *****************************************************************************/
        public double GetHoursTodayPerJob(string sBadgeNumber, DateTime dToday, string sJobNumber)
        {
            // Returns 0 when no punches match, the summed hours otherwise, and -1 after any
            // exception.
            try
            {
                // get all the likely punchdata entries
                WtSqlSelect sel = new WtSqlSelect();
                // Only punches for this badge and this job code are read.
                sel.AddFromTable("punch_data");
                sel.AddSelectColumn("*");
                sel.AddWhereCriteria("badge_no", "=", sBadgeNumber);
                sel.AddWhereCriteria("job_code", "=", sJobNumber);

                // select entries from the current day
                DateTime dtToday = new DateTime(dToday.Year, dToday.Month, dToday.Day, 0, 0, 0);
                sel.AddWhereCriteria("punch_timestamp", ">=", dtToday.AddDays(-1));
                sel.AddWhereCriteria("punch_timestamp", "<=", dtToday.AddDays(1));
                // Newest first: row 0 is the latest punch, and in each pair row i is later than
                // row i+1.
                sel.SetOrderBy("punch_timestamp desc");

                WtSqlResults res = sel.ExecuteSql();
                int nCount = res.GetRowCount();
                if (nCount == 0)
                    return 0;

                // process entries into Hours
                TimeSpan ts;
                double nTotalHours = 0;

                DateTime t1; // in
                t1 = res.GetValueAsDateTime("punch_timestamp", 0);
                DateTime t2; // out
                int i = 0;
                // An odd count means the latest punch has no partner. If it is from dToday, it is
                // treated as still open, its time up to now is added, and pairing starts after it.
                if (nCount % 2 != 0)
                {
                    if (IsTodaysEntry(t1, dToday))
                    {
                        ts = DateTime.Now.Subtract(t1);
                        nTotalHours += ts.TotalHours;
                        i = 1;
                    }
                }
                // Pairing starts only if at least two rows remain from index i.
                if (i < nCount - 1)
                {
                    t1 = res.GetValueAsDateTime("punch_timestamp", i);
                    t2 = res.GetValueAsDateTime("punch_timestamp", i + 1);
                    for (int j = 0; j < nCount; j++)
                    {
                        if (IsTodaysEntry(t1, dToday))
                        {
                            // With newest-first order, t1 is later than t2, so the difference is
                            // positive. For example, 17:00 minus 09:00 adds 8.0 hours.
                            ts = t1.Subtract(t2);
                            nTotalHours += ts.TotalHours;

                            // i advances two rows only inside the IsTodaysEntry branch, so
                            // counting stops at the first pair whose later punch is not from
                            // dToday.
                            i += 2;
                            if (i > nCount - 1)
                                break;
                            t1 = res.GetValueAsDateTime("punch_timestamp", i);
                            t2 = res.GetValueAsDateTime("punch_timestamp", i + 1);
                        }
                    }
                }
                return nTotalHours;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.ERROR, "Error Get Hours Today Per Job: " + e.ToString());
            }
            // Reached only after an exception was logged, so -1 means an error and not zero hours.
            return -1;
        }


        /*****************************************************************************
        * GetHoursToday()
        * Description: return number of hours today for given employee
        * Parameter: sBadgeNumber
        * Returns: double
        *****************************************************************************/
        public double GetHoursToday(string sBadgeNumber)
        {
            // Only an active employee (record status 1) with this badge is looked up; an unknown
            // or inactive badge returns -1, the same as an error.
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("badge_no");
                emp.BadgeNo = sBadgeNumber;
                emp.AddKeyField("record_status");
                emp.RecordStatus = 1;
                if (emp.Retrieve())
                {
                    int nEmpKey = emp.EmpKey;
                    WaspTimeRules rules = new WaspTimeRules();
                    // The total comes from WaspTimeRules.EmployeeTotalHours for the employee's
                    // key.
                    return rules.EmployeeTotalHours(nEmpKey);
                }
            }
            catch (Exception e)
            {
                Log(WtLogLevel.ERROR, "Error Get Hours Today: " + e.ToString());
            }
            return -1;
        }


        /*****************************************************************************
        * IsServiceUp()
        * Description: check if the service is still running
        * Parameter: NONE
        * Returns: bool
        *****************************************************************************/
        public bool IsServiceUp()
        {
            // There is no check here: any call that reaches the service returns true.
            return true;
        }


        /*****************************************************************************
        * GetSys1stDay()
        * Description: get the first day of the week from the system globals
        * Parameter: NONE
        * Returns: int
        *****************************************************************************/
        public int GetSys1stDay()
        {
            // Settings are read from the globals row with sys_id 1; a missing row or an error both
            // return 0.
            try
            {
                WtGlobals gl = new WtGlobals();
                gl.AddKeyField("sys_id");
                gl.SysId = 1;
                if (gl.Retrieve())
                {
                    return gl.Sys1stDay;
                }
            }
            catch (Exception e)
            {
                Log(WtLogLevel.ERROR, "Error confirming job number: " + e.ToString());
                return 0;
            }
            return 0;
        }

        #region BioClock Database Methods
        /*****************************************************************************
        * DeleteFingerPrints()
        * Description: Delete all fingerprint
        * Parameter: NONE
        * Returns: bool
        *****************************************************************************/
        public bool DeleteFingerPrints()
        {
            try
            {
                // No where criteria are added, so the delete is issued against the whole
                // bioscan_fingerprints table.
                WtSqlDelete delFP = new WtSqlDelete();
                delFP.SetTableName("bioscan_fingerprints");
                delFP.ExecuteSql();
                return true;
            }
            catch (Exception ex)
            {
                Log(WtLogLevel.ERROR, String.Format("Error in DeleteFingerPrints.. Error: {0}", ex.ToString()));
                return false;
            }
        }

        /*****************************************************************************
        * AddFingerPrints()
        * Description: Create a new fingerprint entry for Btiometric clock
        * Parameter: BioScan User infomration
        * Returns: bool
        *****************************************************************************/
        public bool AddFingerPrints(int nUserID, int nFingerIndex, int nMachinePrivilege, String sUserName, String sPassword, bool bEnabled, int[] fp)
        {
            // A null fp throws inside the try, so the method logs the error and returns false.
            try
            {
                // Save fingerprint content Array to a DAT File
                FileStream fs = null;
                BinaryWriter bw = null;
                // A GUID in the file name keeps each call's temporary file under the current
                // directory separate from other calls.
                FileInfo fi = new FileInfo(Environment.CurrentDirectory + "\\Temp_FP_" + Guid.NewGuid().ToString("N") + ".dat");
                if (fi.Exists)
                {
                    fi.Delete();
                }
                fs = fi.Create();

                // write array to the file
                bw = new BinaryWriter(fs);
                // BinaryWriter writes each int as four little-endian bytes, so 100 ints become a
                // 400-byte file and a 400-byte array.
                for (int j = 0; j < fp.Length; j++)
                    bw.Write(fp[j]);
                bw.Flush();
                bw.Close();
                fs.Close();

                // Open the newly saved file to convert it into a byte array
                Stream s = File.Open(fi.FullName, FileMode.Open, FileAccess.Read);
                byte[] finger = new byte[s.Length];

                // read bytes from stream into the byte array
                int nIndex = s.Read(finger, 0, finger.Length);
                s.Close();
                // The temporary file is deleted before the insert, so it is removed even when the
                // byte count does not match.
                fi.Delete();

                if (nIndex != finger.Length)
                {
                    return false;
                }

                // Add the Fingerprints into SQL
                WtBioFingerPrints wfp = new WtBioFingerPrints();
                // nUserID fills the BadgeNo column, the same key that RetrieveFingerPrints and
                // RetrieveAllBioClockUsers use.
                wfp.BadgeNo = nUserID;
                wfp.FingerIndex = nFingerIndex;
                wfp.FingerPrint = finger;
                wfp.Password = sPassword;
                wfp.Privilege = nMachinePrivilege;
                wfp.UserEnabled = bEnabled;
                wfp.UserName = sUserName;
                // The insert result is not checked; true only means no exception was thrown.
                wfp.Insert();

                return true;
            }
            catch (Exception ex)
            {
                Log(WtLogLevel.ERROR, String.Format("Error in AddFingerPrints.. User ID: {0}, Finger Index: {1}, Error: {2}", nUserID.ToString(), nFingerIndex.ToString(), ex.ToString()));
                return false;
            }
        }

        /*****************************************************************************
        * RetrieveFingerPrints()
        * Description: Retrieve fingerprint entry for Bioscan user
        * Parameter: BioScan User information
        * Returns: bool
        *****************************************************************************/
        public bool RetrieveFingerPrints(int nUserID, int nFingerIndex, ref int nMachinePrivilege, ref String sUserName, ref String sPassword, ref bool bEnabled, ref byte[] fp)
        {
            // Returns true only when a row for this badge and finger index exists and its bytes
            // have been copied into fp; otherwise it returns false, and it also returns false
            // after any exception.
            try
            {
                // Check for valid User
                WtBioFingerPrints wfp = new WtBioFingerPrints();
                wfp.AddKeyField("badge_no");
                wfp.BadgeNo = nUserID;
                wfp.AddKeyField("finger_index");
                wfp.FingerIndex = nFingerIndex;

                if (wfp.Retrieve())
                {
                    nMachinePrivilege = wfp.Privilege;
                    sUserName = wfp.UserName;
                    // The stored password is passed through WaspCrypt.Decrypt before it is handed
                    // back to the caller.
                    sPassword = WaspCrypt.Decrypt(wfp.Password);
                    bEnabled = wfp.UserEnabled;

                    // load it into a file first
                    FileInfo fi = new FileInfo(Environment.CurrentDirectory + "\\Temp_FP_" + Guid.NewGuid().ToString("N") + ".dat");
                    if (fi.Exists)
                    {
                        fi.Delete();
                    }
                    // The stored bytes go through a temporary file with a GUID name, which is
                    // deleted after reading.
                    Stream sFP = File.Open(fi.FullName, FileMode.Create, FileAccess.Write);

                    if (sFP == null)
                        return false;

                    sFP.Write(wfp.FingerPrint, 0, wfp.FingerPrint.Length);
                    sFP.Flush();
                    sFP.Close();

                    // Read it into Int array
                    FileStream rs = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read);
                    BinaryReader br = new BinaryReader(rs);

                    // fp is grown to the byte count when it is shorter, but never shrunk, so a
                    // larger caller array keeps its extra trailing values.
                    if (fp.Length < rs.Length)
                        Array.Resize(ref fp, (int)rs.Length);

                    // Each element of fp receives one byte (0 to 255). For example, 400 stored
                    // bytes fill fp[0] through fp[399].
                    for (int i = 0; i < rs.Length; i++)
                    {
                        if (rs.Position < rs.Length)
                        {
                            fp[i] = br.ReadByte();
                        }
                    }

                    br.Close();
                    rs.Close();
                    fi.Delete();

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Log(WtLogLevel.ERROR, String.Format("Error in RetrieveFingerPrints.. User ID: {0}, Finger Index: {1}, Error: {2}", nUserID.ToString(), nFingerIndex.ToString(), ex.ToString()));
                return false;
            }
        }

        /*****************************************************************************
        * RetrieveAllBioClockUsers()
        * Description: Retrieve all registered biometric clock users
        * Parameter: List of bioclock users
        * Returns: bool
        *****************************************************************************/
        public bool RetrieveAllBioClockUsers(ref ArrayList DBuserList)
        {
            try
            {
                // One entry is returned per distinct badge and finger index pair, ordered by badge
                // and then finger, without the print data.
                WtSqlSelect wtSel = new WtSqlSelect();
                wtSel.AddFromTable("bioscan_fingerprints");
                wtSel.AddSelectColumn("badge_no");
                wtSel.AddSelectColumn("finger_index");
                wtSel.SetOrderBy("badge_no,finger_index");
                wtSel.Distinct = true;

                WtSqlResults res = wtSel.ExecuteSql();
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    CyvaVik.BioUserList bioUser = new CyvaVik.BioUserList();
                    bioUser.nUserID = res.GetValueAsInt("badge_no", i);
                    bioUser.nFingerIndex = res.GetValueAsInt("finger_index", i);
                    // Entries are appended to the caller's list, which is not cleared first; a
                    // null list throws and returns false.
                    DBuserList.Add(bioUser);
                }
                return true;
            }
            catch (Exception)
            {
                // Errors are not logged here; the caller only sees false.
                return false;
            }
        }

        #endregion //BioClock Methods

        /*****************************************************************************
        * Log()
        * Description: write a message to the service log
        *****************************************************************************/
        public static void Log(WtLogLevel level, string s)
        {
            // A static pass-through to WaspLogger, so every method in the class logs the same way.
            WaspLogger.Log(level, s);
        }

        /*****************************************************************************
        * CaculateTotals()
        * Description: Caculate totals of punch entry to selected zone/dept
        * Parameter: NONE
        * Returns: NONE
        *****************************************************************************/
        public void CalculateTotals()
        {
            // Thread name, apartment state and thread state are logged once at debug level when
            // the loop starts.
            string s = "Thread Name: " + Thread.CurrentThread.Name + "\r\nThread Apartment State: " + Thread.CurrentThread.GetApartmentState().ToString() + "\r\nThread State: " + Thread.CurrentThread.ThreadState.ToString();
            Log(WtLogLevel.DEBUG, s);

            // Runs until m_bRun is false; each pass handles at most one queued task id.
            while (m_bRun)
            {
                try
                {
                    // With nothing queued, the loop waits one second before checking again.
                    if (PunchDataRules.QueTaskIDs.Count == 0)
                    {
                        Thread.Sleep(1000);
                        continue;
                    }

                    int nTaskId = 0;
                    // Locks are taken in this order: m_RuleClassIsRunning, then the queue. Any
                    // other code that holds both must take them in the same order or the threads
                    // can deadlock.
                    lock (m_RuleClassIsRunning)
                    {
                        lock (PunchDataRules.QueTaskIDs)
                        {
                            try
                            {
                                // The task at the head of the queue is processed first, so tasks
                                // run in the order they were queued.
                                nTaskId = (int)PunchDataRules.QueTaskIDs[0];
                                // SpCalcTotals is called only for an id that exists as a
                                // subproject; an unknown id is logged and dropped.
                                if (ValidTaskID(nTaskId))
                                {
                                    WtStoredProc proc = new WtStoredProc();
                                    proc.ProcName = "SpCalcTotals";
                                    proc.AddParm("@pTaskID", nTaskId);
                                    proc.ExecuteSql();
                                }
                                else
                                {
                                    Log(WtLogLevel.ERROR, "Error in CalculateTotals Thread: Invalid task id - " + nTaskId.ToString());
                                }
                            }
                            finally
                            {
                                // The head item is removed in finally, even when the stored
                                // procedure throws, so one failing task cannot stall the queue
                                // forever.
                                PunchDataRules.QueTaskIDs.RemoveAt(0);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and the loop continues with the next task.
                    Log(WtLogLevel.ERROR, "Error in CalculateTotals Thread: " + ex.ToString());
                }
            }//while
        }


        /*****************************************************************************
        * ValidTaskID()
        * Description: Check if task id is avalid in the task table
        * Parameter: NONE
        * Returns: true/false
        *****************************************************************************/
        bool ValidTaskID(int nTaskId)
        {
            // True only when a subproject row with this id is found; a lookup exception also gives
            // false.
            bool bRet = true;
            try
            {
                WtSubProjects task = new WtSubProjects();
                task.AddKeyField("subproject_id");
                task.SubprojectId = nTaskId;
                if (!task.Retrieve())
                {
                    bRet = false;
                }
            }
            catch (Exception)
            {
                bRet = false;
            }

            return bRet;
        }

        /*****************************************************************************
        * WaspTimeListenThread()
        * Description: Listens for any network broadcast re WaspTime service
        * Parameter: NONE
        * Returns: NONE
        *****************************************************************************/
        public void WaspTimeListenThread()
        {
            try
            {
                Thread.CurrentThread.Name = "WaspTimeListenThread";

                // Listens on UDP port 65525 on every local address; Receive blocks until a
                // datagram arrives and replaces ep with the sender's endpoint.
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, 65525);
                WtUdpClient udpc = new WtUdpClient();
                udpc.WtBind(ep);

                // m_bRun is checked only after a datagram has been handled, so while Receive is
                // blocked the loop does not notice a stop request.
                while (m_bRun)
                {
                    byte[] outbuff = udpc.Receive(ref ep);
                    string sRet = Encoding.ASCII.GetString(outbuff);
                    // Only this exact ASCII text is answered; any other datagram is ignored.
                    if (sRet.Equals("Polling WaspTime Service"))
                    {
                        Log(WtLogLevel.OPERATIONS, "Received a service polling message <" + sRet + "> from: " + ep.Address.ToString() + " on port " + ep.Port.ToString());

                        // The server name and port are read from the registry on every poll, so
                        // changes take effect without restarting the thread.
                        string sIpAddr = WaspRegistry.GetRegistryValueAsString(REGISTRY_KEY_O, "Time Server Name", "");
                        int nPort = WaspRegistry.GetRegistryValueAsInt(REGISTRY_KEY_O, "Time Server Port", 0);
                        // A reply needs both a non-empty server name and a positive port;
                        // otherwise the failure is logged and nothing is sent.
                        if (sIpAddr.Length > 0 && nPort > 0)
                        {
                            Thread.Sleep(50);

                            // respond to the polling message
                            WtUdpClient tmpudpc = new WtUdpClient();
                            // The reply is three fields split by '|': the fixed prefix, the server
                            // name and the port. For example, name timesrv and port 5000 end in
                            // "|timesrv|5000".
                            byte[] sendbytes = Encoding.ASCII.GetBytes("Response From WaspTime Service|" + sIpAddr + "|" + nPort.ToString());
                            // The reply is broadcast to port 65526 rather than sent back to the
                            // sender's address.
                            tmpudpc.Send(sendbytes, sendbytes.Length, "255.255.255.255", 65526);
                            Log(WtLogLevel.OPERATIONS, "Repond to service polling message: " + "<" + "Response From WaspTime Service|" + sIpAddr + "|" + nPort.ToString() + ">");
                        }
                        else
                        {
                            Log(WtLogLevel.ERROR, "Failed to respond to WaspTime service polling message. Reason: No valid registry entry for Time Server Name and Port");
                        }
                    }
                    Thread.Sleep(50);
                }
            }
            catch (System.Exception ex)
            {
                // Any exception ends the thread after these three log lines; the listener is not
                // restarted here.
                Log(WtLogLevel.ERROR, "Error in WaspTimeListener Thread: Cannot resolve IP address");
                Log(WtLogLevel.ERROR, "Error in WaspTimeListener Thread: " + ex.ToString());
                Log(WtLogLevel.ERROR, "Error in WaspTimeListener Thread: Application terminating");
            }
        }


        /*****************************************************************************
        * GetWebNotes()
        * Description: return the unexpired web notes visible to the given employee
        * Parameter: nEmpKey
        * Returns: WebNotesEntry[]
        *****************************************************************************/
        public CyvaVik.WebNotesEntry[] GetWebNotes(int nEmpKey)
        {
            // The list is returned even after an error, so callers get an empty or partly filled
            // array, never null.
            List<CyvaVik.WebNotesEntry> notes = new List<CyvaVik.WebNotesEntry>();
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = nEmpKey;
                // The employee's security level sets which notes are visible; the result of
                // Retrieve is not checked.
                emp.Retrieve();

                WtSqlCmd cmd = new WtSqlCmd();
                cmd.AddTable("web_notes");
                cmd.AddSelectColumn("*");
                // Only notes whose security level is at or above the employee's level are
                // selected.
                cmd.AddWhereCriteria("note_security_level", ">=", emp.EmpSecuritylevel);
                cmd.AddWhereCriteria("record_status", "=", (int)CyvaVik.Enums.eRecordStatus.NORMAL_TYPE);
                WtSqlResults res = cmd.ExecuteSql();
                for (int i = 0; i < res.RowCount; i++)
                {
                    DateTime dtExpiration = res.GetValueAsDateTime("note_expiration_date", i);
                    // A note is skipped only when its expiration is set (later than
                    // MinSqlDateTime) and already past. An expiration at MinSqlDateTime means the
                    // note never expires; a note that expired yesterday is left out.
                    if (dtExpiration > CyvaVik.Members.MinSqlDateTime && dtExpiration < DateTime.Now)
                        continue;

                    CyvaVik.WebNotesEntry dt = new CyvaVik.WebNotesEntry();
                    dt.Id = res.GetValueAsInt("id", i);
                    dt.DateUpdated = res.GetValueAsDateTime("date_updated", i);
                    dt.NoteAddedBy = res.GetValueAsInt("note_added_by", i);
                    dt.NoteExpirationDate = res.GetValueAsDateTime("note_expiration_date", i);
                    dt.NoteSecurityLevel = res.GetValueAsInt("note_security_level", i);
                    dt.NoteText1 = res.GetValueAsString("note_text1", i);
                    dt.NoteText2 = res.GetValueAsString("note_text2", i);
                    dt.RecordStatus = res.GetValueAsInt("record_status", i);
                    notes.Add(dt);
                }
            }
            catch (SqlException err)
            {
                // SQL errors and other errors are both logged with the message only, not the full
                // exception text.
                WaspLogger.Log(WtLogLevel.ERROR, err.Message);
            }
            catch (Exception err)
            {
                WaspLogger.Log(WtLogLevel.ERROR, err.Message);
            }
            return notes.ToArray();
        }
    }
}
