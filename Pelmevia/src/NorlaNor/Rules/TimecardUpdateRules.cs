/*
 * Recalculates employee timecards one week at a time across pay periods, creates a missing
 * timecard row from a group's weekly shift settings, moves California weekly overtime minutes
 * between the regular, OT and OT2 totals, and archives a date range of time data.
 * UpdateTimecardsGroup, UpdateTimecardsEmployee and UpdateTimeCardEmpDate each end in
 * UpdateTimecards. UpdateTimecards widens each pay period to whole weeks and makes one remote
 * UpdateTimecards call per employee per week. CreateTimecard depends on GetShift and
 * GetShiftGrpWorking. Both map a date to its 1-7 position in the configured week through
 * GetDayNumber, then read that day's settings from the group row. ArchiveTimecards locks, copies
 * and deletes rows in six tables inside a single transaction.
 */
using System;
using System.Collections;

using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using System.Data.SqlClient;

namespace Pelmevia.NorlaNor.Rules
{
    /// <summary>
    /// Has only static members and no fields, so each call works from its arguments and from
    /// database reads.
    /// </summary>
    internal class TimecardUpdateRules
    {
        /// <summary>
        /// Passes a zero employee key and a zero offset, so the group's active employees are
        /// updated for the last nNumberOfPayPeriods periods up to the current one, with a progress
        /// dialog.
        /// </summary>
        public static bool UpdateTimecardsGroup(int nGroupId, int nNumberOfPayPeriods)
        {
            return UpdateTimecards(nGroupId, 0, nNumberOfPayPeriods, 0, true);
        }

        /// <summary>
        /// A zero group id makes UpdateTimecards use the single employee key, with the same period
        /// handling and progress dialog as the group variant.
        /// </summary>
        public static bool UpdateTimecardsEmployee(int nEmpKey, int nNumberOfPayPeriods)
        {
            return UpdateTimecards(0, nEmpKey, nNumberOfPayPeriods, 0, true);
        }

        /// <summary>
        /// Returns false only when an exception escapes the body. A failed pay-period lookup is
        /// logged and skipped, and an empty employee list does no work, yet both still return true.
        /// When both ids are positive, the group id wins and nEmpKey is ignored.
        /// </summary>
        public static bool UpdateTimecards(int nGroupId, int nEmpKey, int nNumberOfPayPeriods, int nOffset, bool bShowProgress)
        {
            try
            {
                WaspLogger.Log(WtLogLevel.vbg, "UpdateTimecards: Group : " + nGroupId.ToString() +
                        " : EmpKey : " + nEmpKey.ToString() + " : # PP : " + nNumberOfPayPeriods.ToString() + " : Offset : " + nOffset.ToString());

                // Holds boxed ints. It is filled once here and read back with a cast inside the
                // week loop.
                ArrayList empKeys = new ArrayList();
                // if a Group was passed in then we want to do the entire group.
                if (nGroupId > 0)
                {
                    // query the employee for the emp_key
                    WtSqlSelect qry = new WtSqlSelect();
                    qry.AddFromTable(WtEmployee.TableName);
                    qry.AddSelectColumn(WtEmployee.EmpKeyColumnName);
                    // Only employees whose record status is 1 are picked up. The group id is
                    // concatenated into the criterion as an integer.
                    qry.AddWhereCriteria(WtEmployee.RecordStatusColumnName + "=1");
                    qry.AddWhereCriteria(WtEmployee.GroupIdColumnName + "=" + nGroupId.ToString());

                    WtSqlResults qryResults = qry.ExecuteSql();

                    for (int i = 0; i < qryResults.RowCount; i++)
                    {
                        int empKey = qryResults.GetValueAsInt(WtEmployee.EmpKeyColumnName, i);
                        empKeys.Add(empKey);
                    }
                }
                else if (nEmpKey > 0)
                {
                    // they passed us the emp key
                    empKeys.Add(nEmpKey);
                }


                // Nothing below runs when the group has no matching employees, or when both ids
                // are zero or negative, and the method still returns true.
                if (empKeys.Count > 0)
                {
                    // calculate the total number of weeks to update
                    int daysInPayPeriod = CyvaVik.Members.GetMonthlyPayperiodDayCount(DateTime.Today) / 7;

                    // The value divided by 7 above is a week count, so this product sizes the
                    // progress bar in remote calls, one per employee per week per period. For
                    // example, 3 employees, a 14-day period (2 weeks) and 2 periods give a maximum
                    // of 12.
                    int daysToUpdate = empKeys.Count * daysInPayPeriod * nNumberOfPayPeriods;

                    // Stays null when bShowProgress is false, and each later use tests for null
                    // first.
                    Progress progress = null;

                    if (bShowProgress)
                    {
                        // create a progress dialog
                        progress = new Progress();
                        progress.ProgressTitle = "Updating Timecard";
                        progress.ProgressStart = 0;
                        progress.ProgressOfText = "of";
                        progress.ProgressMax = daysToUpdate;
                        progress.ProgressInit();
                    }

                    // Counts p down so that the offsets -p run from the oldest period to the
                    // current one (offset 0), which is handled last. With 3 periods the offsets
                    // are -2, -1 and 0. A non-zero nOffset replaces -p, so every pass asks
                    // GetPayPeriod for that same period.
                    for (int p = nNumberOfPayPeriods - 1; p >= 0; p--)
                    {
                        // Seeds for the ref parameters of GetPayPeriod. The range held in them
                        // after the call is what the week widening below works on.
                        DateTime startDate = CyvaVik.Members.MinSqlDateTime;
                        DateTime endDate = CyvaVik.Members.MinSqlDateTime;

                        bool succeeded = false;
                        if (nOffset == 0)
                            succeeded = CyvaVik.Members.GetPayPeriod(-p, ref startDate, ref endDate);
                        else
                            succeeded = CyvaVik.Members.GetPayPeriod(nOffset, ref startDate, ref endDate);

                        // now extend the range to whole weeks
                        startDate = CyvaVik.Members.GetFirstDayOfThisWeek(startDate);
                        // Sets the end to six days after the value GetFirstDayOfThisWeek returns
                        // for it, so a period ending midweek still takes in that whole week. This
                        // widening runs even when the lookup failed, but that range is then not
                        // used.
                        endDate = CyvaVik.Members.GetFirstDayOfThisWeek(endDate).AddDays(6);

                        // A failed lookup skips only this period. The loop goes on with the next
                        // period, and the method can still return true.
                        if (!succeeded)
                        {
                            WaspLogger.Log(WtLogLevel.err, "Failed to get the pay period range for timecard update.");
                        }
                        else
                        {
                            for (int empKeyIndex = 0; empKeyIndex < empKeys.Count; empKeyIndex++)
                            {
                                // loop through them days instead of the daysInPayperiod * 2 to save some messing around with if the year has less than that number of days
                                DateTime day = startDate;

                                // round it down to the first day of the week
                                day = CyvaVik.Members.GetFirstDayOfThisWeek(day);

                                // Steps in 7-day jumps from a week start. Because endDate is a
                                // week start plus 6, the last step is the final week. For example,
                                // a 14-day widened range makes two calls per employee.
                                while (day <= endDate)
                                {
                                    int empKey = (int)empKeys[empKeyIndex];

                                    // One remote call per employee per week, covering day through
                                    // day plus 6. The employee key is passed as both the first and
                                    // the last argument.
                                    CyvaVik.Members.m_RemoteObject.UpdateTimecards(empKey, day, day.AddDays(6), empKey);

                                    day = day.AddDays(7);

                                    // The inner bShowProgress test repeats the condition that
                                    // created progress, so a non-null progress always means the
                                    // bar is shown.
                                    if (progress != null)
                                    {
                                        if (bShowProgress)
                                        {
                                            progress.ProgressIncrement();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // On the normal path, hides and disposes the dialog once all periods are done.
                    // An exception jumps to the catch block instead.
                    if (progress != null)
                    {
                        if (bShowProgress)
                        {
                            progress.Hide();
                            progress.Dispose();
                        }
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                // Any exception, including one from the employee query or a remote call, is logged
                // with its message only and becomes a false return.
                WaspLogger.Log(WtLogLevel.err, "Error updating timecards: " + exc.Message);
            }

            return false;
        }

        /// <summary>
        /// Works out how many pay periods away from the current one dtDate lies, then updates only
        /// that period for one employee.
        /// </summary>
        public static bool UpdateTimeCardEmpDate(int nEmpKey, DateTime dtDate)
        {
            WaspLogger.Log(WtLogLevel.vbg, "UpdateTimecardEmpDate: EmpKey: " + nEmpKey.ToString() + " : Date : " + dtDate.ToShortDateString());

            // ok, find the closest payperiod.
            DateTime fromDate = CyvaVik.Members.GetServerTime();
            DateTime toDate = CyvaVik.Members.GetServerTime();
            // Offset 0 asks for the current pay period. The boolean result is not used here.
            CyvaVik.Members.GetPayPeriod(0, ref fromDate, ref toDate);

            // now I know what the start payperiod date is and end

            // how many pay periods do I need to move back or forward
            int nHowfar = 0;

            // The distance is measured from the start of dtDate's week, not from dtDate itself.
            DateTime firstDayofWeek = CyvaVik.Members.GetFirstDayOfThisWeek(dtDate);

            // A date inside the current period leaves nHowfar at 0. UpdateTimecards treats that
            // the same as asking for the current period.
            if (dtDate.Date < fromDate.Date ||
                dtDate.Date > toDate.Date)
            {

                // figure out how many move back or forward I need to do
                if (firstDayofWeek.Date <= fromDate.Date)
                {
                    // Backward case: steps forward from the week start one period length at a time
                    // until reaching fromDate, counting -1 per step. With a 14-day length,
                    // fromDate on day 100 and the week start on day 80, 80 to 94 gives -1, 94 to
                    // 108 gives -2, and the loop stops at -2.
                    DateTime tmpDate = firstDayofWeek;
                    while (tmpDate.Date < fromDate.Date)
                    {
                        // The period length is read at fromDate on every step, so each step uses
                        // the same length.
                        tmpDate = tmpDate.AddDays(CyvaVik.Members.GetMonthlyPayperiodDayCount(fromDate));
                        nHowfar -= 1;
                    }
                }
                else
                {
                    // Forward case: steps from fromDate while it is at or before the week start,
                    // then takes back the one extra step. With a 14-day length, fromDate on day
                    // 100 and the week start on day 120, 100 to 114 gives +1, 114 to 128 gives +2,
                    // and the final decrement leaves +1.
                    DateTime tmpDate = fromDate;
                    while (tmpDate.Date <= firstDayofWeek.Date)
                    {
                        tmpDate = tmpDate.AddDays(CyvaVik.Members.GetMonthlyPayperiodDayCount(fromDate));
                        nHowfar += 1;
                    }

                    nHowfar -= 1;
                }
            }

            // Updates exactly one pay period at the computed offset, with the progress dialog
            // shown.
            return UpdateTimecards(0, nEmpKey, 1, nHowfar, true);
        }

        /// <summary>
        /// Inserts a timecard for nTempKey on tcDate when none exists. Department and group are
        /// copied from the employee looked up by nEmpKey, and the schedule comes from that group.
        /// An existing row is left as it is. The work runs on the caller's connection and
        /// transaction, and the method returns true on both paths.
        /// </summary>
        public static bool CreateTimecard(int nTempKey, int nEmpKey, string tcDate,
            SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            WtTimecards timecard = new WtTimecards();
            // These two key fields make Retrieve look the row up by employee and date together.
            timecard.AddKeyField(WtTimecards.TcEmpColumnName);
            timecard.AddKeyField(WtTimecards.TcDateColumnName);
            timecard.TcEmp = nTempKey;
            timecard.TcDate = tcDate;

            bool exists = timecard.Retrieve(sqlConn, sqlTran);
            if (!exists)
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField(WtEmployee.EmpKeyColumnName);
                emp.EmpKey = nEmpKey;
                // The boolean result of this Retrieve is not checked before the employee's
                // department and group are used.
                emp.Retrieve(sqlConn, sqlTran);

                // The keys are set again before the remaining columns are filled for the insert.
                timecard.TcEmp = nTempKey;
                timecard.TcDate = tcDate;
                timecard.TcDeptId = emp.DeptId;
                timecard.TcGroup = emp.GroupId;
                timecard.TcSchedHrs = 0;
                DateTime dtEmpty = CyvaVik.Members.MinSqlDateTime;
                // dtEmpty is MinSqlDateTime moved 106 years on. It is passed as the first argument
                // of DateTimeCombine for both scheduled times, the position where GetShift passes
                // the timecard date.
                dtEmpty = dtEmpty.AddYears(106);
                // Passing 1 asks GetShift for the scheduled end, which lands on the next day for
                // an overnight shift. Passing 0 below asks for the start.
                timecard.TcSchedOut = GetShift((int)emp.GroupId, CyvaVik.Members.TcDateToDateTime(tcDate), 1);
                timecard.TcSchedOut = CyvaVik.Members.DateTimeCombine(dtEmpty, timecard.TcSchedOut);
                timecard.TcSchedIn = GetShift((int)emp.GroupId, CyvaVik.Members.TcDateToDateTime(tcDate), 0);
                timecard.TcSchedIn = CyvaVik.Members.DateTimeCombine(dtEmpty, timecard.TcSchedIn);
                // Stores 1 or 0 from the group's working-day bit for this date.
                timecard.TcWorking = GetShiftGrpWorking((int)emp.GroupId, CyvaVik.Members.TcDateToDateTime(tcDate));
                timecard.TcErrors = 0;
                timecard.TcChanged = 0;

                // Uses the caller's connection and transaction, so this insert commits or rolls
                // back together with the caller's other work.
                timecard.Insert(sqlConn, sqlTran);
            }

            return true;
        }

        /// <summary>
        /// Turns a date into its 1-7 position in a week that starts on day Sys1stDay + 1, where
        /// Sunday is 1. With Sys1stDay 1 the week starts on Monday (2). Wednesday (4) then gives 4
        /// - 2 + 1 = 3, and Sunday (1) wraps to 7 - (2 - 1) + 1 = 7. A date before the year 1900 is
        /// only logged and returns 0.
        /// </summary>
        private static int GetDayNumber(DateTime dtDate)
        {
            // Despite its name, this local holds the day number of the week start. It affects the
            // result only in the else branch.
            int GetDayNumber = 1;

            int nDayNumber = 0;  // Day Of Week no.
            if (dtDate.Year < 1900)
            {
                WaspLogger.Log(WtLogLevel.vbg, "GetDayNumber Date is out of range. " + dtDate.ToString());
            }
            else
            {
                DayOfWeek weekDay = dtDate.DayOfWeek;

                // Start Of Week day no
                GetDayNumber = CyvaVik.Members.m_Globals.Sys1stDay + 1;

                switch (weekDay)
                {
                    case DayOfWeek.Sunday:
                        nDayNumber = 1;
                        break;
                    case DayOfWeek.Monday:
                        nDayNumber = 2;
                        break;
                    case DayOfWeek.Tuesday:
                        nDayNumber = 3;
                        break;
                    case DayOfWeek.Wednesday:
                        nDayNumber = 4;
                        break;
                    case DayOfWeek.Thursday:
                        nDayNumber = 5;
                        break;
                    case DayOfWeek.Friday:
                        nDayNumber = 6;
                        break;
                    case DayOfWeek.Saturday:
                        nDayNumber = 7;
                        break;
                }

                // Days that come before the week start wrap to the end of the week. The other days
                // count up from 1 at the week start.
                if (nDayNumber < GetDayNumber)
                {
                    nDayNumber = 7 - (GetDayNumber - nDayNumber) + 1;
                }
                else
                {
                    nDayNumber = nDayNumber - GetDayNumber + 1;
                }
            }

            return nDayNumber;
        }

        /// <summary>
        /// Returns 1 when the group marks this date's weekday as working, otherwise 0. GrpWorking
        /// is read as a bit mask with bit 0 for the first day of the configured week. The Retrieve
        /// result is not checked.
        /// </summary>
        private static int GetShiftGrpWorking(int nGroupId, DateTime dtDate)
        {
            int GetShiftGrpWorking;

            int nDayNumber = GetDayNumber(dtDate);
            WtGroups group = new WtGroups();
            group.AddKeyField(WtGroups.GrpIdColumnName);
            group.GrpId = nGroupId;
            group.Retrieve();


            // Subtraction binds tighter than <<, so the mask is 1 << (nDayNumber - 1). For
            // example, day 3 tests the bit with value 4.
            if ((group.GrpWorking & (1 << nDayNumber - 1)) == 0)
            {
                GetShiftGrpWorking = 0;
            }
            else
            {
                GetShiftGrpWorking = 1;
            }

            return GetShiftGrpWorking;
        }

        /// <summary>
        /// Returns the group's scheduled start (nIn 0) or end (any other nIn) for dtDate's day,
        /// combined with dtDate. The switch is on the position in the configured week, so GrpStart1
        /// and GrpEnd1 belong to the week's first day, not to a fixed weekday. A day number of 0
        /// matches no case and returns dtDate unchanged.
        /// </summary>
        private static DateTime GetShift(int nGroupId, DateTime dtDate, int nIn)
        {
            DateTime GetShift = dtDate;

            // we're using DayOfWeek and kind of going backwards to get the weekday from the weeknumber
            int nDayNumber = GetDayNumber(dtDate);
            WtGroups group = new WtGroups();
            group.AddKeyField(WtGroups.GrpIdColumnName);
            group.GrpId = nGroupId;
            group.Retrieve();

            // create a date using the date provided and the time of the group
            DateTime FLOAT_TIME = CyvaVik.Members.MinSqlDateTime;

            switch (nDayNumber)
            {
                case 1:
                    if (nIn == 0)
                    {
                        // A year of 1 is the DateTime default, so it is read as no start time set,
                        // and FLOAT_TIME is returned in its place.
                        if (group.GrpStart1.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            // we add it to the day including the shift
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart1);
                        }
                    }
                    else
                    {
                        if (group.GrpEnd1.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            // OK, check if the shift is crossing a 24-hour boundary
                            if (group.GrpStart1 > group.GrpEnd1)
                            {
                                GetShift = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd1);
                            }
                            else
                            {
                                GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd1);
                            }
                        }
                    }
                    break;

                // Cases 2 to 7 repeat the logic of case 1, each with that day's start and end
                // columns.
                case 2:
                    if (nIn == 0)
                    {
                        if (group.GrpStart2.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart2);
                        }
                    }
                    else
                    {
                        if (group.GrpEnd2.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else if (group.GrpStart2 > group.GrpEnd2)
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd2);
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd2);
                        }
                    }
                    break;

                case 3:
                    if (nIn == 0)
                    {
                        if (group.GrpStart3.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart3);
                        }
                    }
                    else
                    {
                        if (group.GrpEnd3.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else if (group.GrpStart3 > group.GrpEnd3)
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd3);
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd3);
                        }
                    }
                    break;

                case 4:
                    if (nIn == 0)
                    {
                        if (group.GrpStart4.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart4);
                        }
                    }
                    else
                    {
                        if (group.GrpEnd4.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else if (group.GrpStart4 > group.GrpEnd4)
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd4);
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd4);
                        }
                    }
                    break;

                case 5:
                    if (nIn == 0)
                    {
                        if (group.GrpStart5.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart5);
                        }
                    }
                    else
                    {
                        if (group.GrpEnd5.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else if (group.GrpStart5 > group.GrpEnd5)
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd5);
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd5);
                        }
                    }
                    break;

                case 6:
                    if (nIn == 0)
                    {
                        if (group.GrpStart6.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart6);
                        }
                    }
                    else
                    {
                        if (group.GrpEnd6.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else if (group.GrpStart6 > group.GrpEnd6)
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd6);
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd6);
                        }
                    }

                    break;

                case 7:
                    if (nIn == 0)
                    {
                        if (group.GrpStart7.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpStart7);
                        }
                    }
                    else
                    {
                        if (group.GrpEnd7.Year == 1)
                        {
                            GetShift = FLOAT_TIME;
                        }
                        else if (group.GrpStart7 > group.GrpEnd7)
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate.AddDays(1), group.GrpEnd7);
                        }
                        else
                        {
                            GetShift = CyvaVik.Members.DateTimeCombine(dtDate, group.GrpEnd7);
                        }
                    }
                    break;
            }

            return GetShift;
        }

        /// <summary>
        /// Acts only for groups using the OV_WEEK_CAL method, and only when regular time goes over
        /// the weekly OT threshold. Otherwise all three totals are left as passed in. Hour settings
        /// are multiplied by 60, so the totals are compared in minutes.
        /// </summary>
        public static void CheckCaliforniaAndMethod(ref int nTotalReg,
                                                    ref int nTotalOT,
                                                    ref int nTotalOT2,
                                                    WtGroups m_CurrentGroup)
        {
            // Am I Californian ?
            // If the sum of hrs_wkrkd is greater than total hours for OT based on weekly
            if (m_CurrentGroup.GrpOvtDayOrWk == (int)WtGroups.WtGrpOvt.OV_WEEK_CAL &&
                nTotalReg > (int)(m_CurrentGroup.GrpWklyOvtHrs * 60))
            {
                // Find the amount over regular
                int nOver = nTotalReg - (int)(m_CurrentGroup.GrpWklyOvtHrs * 60);
                // Find the amount available for OT before we have to do OT2
                int nAvailable = (int)((m_CurrentGroup.GrpWklyOv2Hrs - m_CurrentGroup.GrpWklyOvtHrs) * 60);

                // If the sum of OT amount and 'amount over regular' is greater then amount available then there's OT2
                if (nTotalOT + nOver > nAvailable && m_CurrentGroup.GrpWklyOv2Hrs > 0)
                {
                    // Add the overflow into OT2
                    int nRemainder = nOver + nTotalOT - nAvailable;
                    // Example with weekly thresholds of 40 and 60 hours: regular 2700, OT 1020 and
                    // OT2 0 give an over amount of 300 and an available amount of 1200. Since 1320
                    // exceeds 1200, OT becomes 1200, OT2 gains 120, and regular is then cut to
                    // 2400.
                    nTotalOT = nAvailable;
                    nTotalOT2 = nTotalOT2 + nRemainder;
                }
                // If there's amount over regular for OT
                else if (m_CurrentGroup.GrpWklyOvtHrs > 0)
                {
                    // When there is no OT2 threshold, or it is not reached, the whole excess over
                    // regular moves into OT.
                    nTotalOT = nTotalOT + nOver;
                }

                // Take the amount over from Regular.  
                nTotalReg = (int)(m_CurrentGroup.GrpWklyOvtHrs * 60);
            }
        }

        // this is called by the new archive screen.
        public static int ArchiveTimecards(DateTime dtFrom, DateTime dtTo)
        {
            // Moves every row dated from dtFrom through dtTo, inclusive, in six tables into their
            // archive tables inside one transaction: lock, copy, delete, then commit. Returns 1
            // after the commit, -1 when a WtDbException carries a primary-key violation (such as a
            // row already present in an archive table), and 0 for any other failure. Every failure
            // rolls back.
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            Progress progress = null;
            int exitCode = 0;

            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                // Every statement below runs on this one connection and transaction, so the copies
                // and deletes commit or roll back together.
                sqlTran = sqlConn.BeginTransaction();

                WtSqlSelect qry = new WtSqlSelect();
                // These six selects run only for their UPDLOCK hint, and their results are never
                // read. Holding update locks on the rows in the range until the commit keeps other
                // writers from changing them between the copy and the delete.
                qry.Lock_UPDLOCK = true;
                qry.AddFromTable(DBTableNames.Timecards);
                qry.AddSelectColumn(WtTimecards.TcEmpColumnName);
                // The timecards date is compared with the bounds converted by DateTimeToTcDate,
                // plus an extra true flag. The other tables compare against dtFrom.Date and
                // dtTo.Date directly.
                qry.AddWhereCriteria(WtTimecards.TcDateColumnName, ">=", CyvaVik.Members.DateTimeToTcDate(dtFrom), true);
                qry.AddWhereCriteria(WtTimecards.TcDateColumnName, "<=", CyvaVik.Members.DateTimeToTcDate(dtTo), true);
                qry.ExecuteSql(sqlConn, sqlTran);

                qry = new WtSqlSelect();
                qry.Lock_UPDLOCK = true;
                qry.AddFromTable(DBTableNames.AttendancePunches);
                qry.AddSelectColumn(WtAttendancePunches.TcEmpColumnName);
                qry.AddWhereCriteria(WtAttendancePunches.TcDateColumnName, ">=", dtFrom.Date);
                qry.AddWhereCriteria(WtAttendancePunches.TcDateColumnName, "<=", dtTo.Date);
                qry.ExecuteSql(sqlConn, sqlTran);

                qry = new WtSqlSelect();
                qry.Lock_UPDLOCK = true;
                qry.AddFromTable(DBTableNames.Absences);
                qry.AddSelectColumn(WtAbsences.EmpKeyColumnName);
                qry.AddWhereCriteria(WtAbsences.AbsenceDateColumnName, ">=", dtFrom.Date);
                qry.AddWhereCriteria(WtAbsences.AbsenceDateColumnName, "<=", dtTo.Date);
                qry.ExecuteSql(sqlConn, sqlTran);

                qry = new WtSqlSelect();
                qry.Lock_UPDLOCK = true;
                qry.AddFromTable(DBTableNames.Totals);
                qry.AddSelectColumn(WtTotals.EmpKeyColumnName);
                qry.AddWhereCriteria(WtTotals.FirstDayColumnName, ">=", dtFrom.Date);
                qry.AddWhereCriteria(WtTotals.FirstDayColumnName, "<=", dtTo.Date);
                qry.ExecuteSql(sqlConn, sqlTran);

                qry = new WtSqlSelect();
                qry.Lock_UPDLOCK = true;
                qry.AddFromTable(DBTableNames.TotalsWeek);
                qry.AddSelectColumn(WtTotalsWeek.EmpKeyColumnName);
                qry.AddWhereCriteria(WtTotalsWeek.FirstDayColumnName, ">=", dtFrom.Date);
                qry.AddWhereCriteria(WtTotalsWeek.FirstDayColumnName, "<=", dtTo.Date);
                qry.ExecuteSql(sqlConn, sqlTran);

                qry = new WtSqlSelect();
                qry.Lock_UPDLOCK = true;
                qry.AddFromTable(DBTableNames.TimecardEdits);
                qry.AddSelectColumn(WtTimecardEdits.TcEditEmpColumnName);
                qry.AddWhereCriteria(WtTimecardEdits.TcEditDateColumnName, ">=", dtFrom.Date);
                qry.AddWhereCriteria(WtTimecardEdits.TcEditDateColumnName, "<=", dtTo.Date);
                qry.ExecuteSql(sqlConn, sqlTran);

                // These objects are used only to build WHERE strings with table-qualified column
                // names. Those strings are appended to the raw insert statements below.
                WtSqlSelect whereAttendancePunches = new WtSqlSelect();
                whereAttendancePunches.AddWhereCriteria("attendance_punches.tc_date", ">=", dtFrom.Date);
                whereAttendancePunches.AddWhereCriteria("attendance_punches.tc_date", "<=", dtTo.Date);

                WtSqlSelect whereTimecards = new WtSqlSelect();
                whereTimecards.AddWhereCriteria("timecards.tc_date", ">=", CyvaVik.Members.DateTimeToTcDate(dtFrom), true);
                whereTimecards.AddWhereCriteria("timecards.tc_date", "<=", CyvaVik.Members.DateTimeToTcDate(dtTo), true);

                WtSqlSelect whereAbsences = new WtSqlSelect();
                whereAbsences.AddWhereCriteria("absences.absence_date", ">=", dtFrom.Date);
                whereAbsences.AddWhereCriteria("absences.absence_date", "<=", dtTo.Date);

                WtSqlSelect whereTotals = new WtSqlSelect();
                whereTotals.AddWhereCriteria("totals.first_day", ">=", dtFrom.Date);
                whereTotals.AddWhereCriteria("totals.first_day", "<=", dtTo.Date);

                WtSqlSelect whereTotalsWeek = new WtSqlSelect();
                whereTotalsWeek.AddWhereCriteria("totalsweek.first_day", ">=", dtFrom.Date);
                whereTotalsWeek.AddWhereCriteria("totalsweek.first_day", "<=", dtTo.Date);

                WtSqlSelect whereTimecardEdits = new WtSqlSelect();
                whereTimecardEdits.AddWhereCriteria("timecard_edits.tc_edit_date", ">=", dtFrom.Date);
                whereTimecardEdits.AddWhereCriteria("timecard_edits.tc_edit_date", "<=", dtTo.Date);

                // add to archive tables
                string strSql = "insert into attendance_punches_archive select * from attendance_punches ";
                // An insert with select * needs each archive table to have the same columns, in
                // the same order, as its source table.
                strSql += whereAttendancePunches.GetWhereString();
                WtDbConnectionMgr.ExecuteSql(sqlConn, sqlTran, strSql);

                // All copies run before any delete, so a failure in a later copy rolls back with
                // nothing removed.
                strSql = "insert into timecards_archive select * from timecards ";
                strSql += whereTimecards.GetWhereString();
                WtDbConnectionMgr.ExecuteSql(sqlConn, sqlTran, strSql);

                strSql = "insert into absences_archive select * from absences ";
                strSql += whereAbsences.GetWhereString();
                WtDbConnectionMgr.ExecuteSql(sqlConn, sqlTran, strSql);

                strSql = "insert into totals_archive select * from totals ";
                strSql += whereTotals.GetWhereString();
                WtDbConnectionMgr.ExecuteSql(sqlConn, sqlTran, strSql);

                strSql = "insert into totalsweek_archive select * from totalsweek ";
                strSql += whereTotalsWeek.GetWhereString();
                WtDbConnectionMgr.ExecuteSql(sqlConn, sqlTran, strSql);

                strSql = "insert into timecard_edits_archive select * from timecard_edits ";
                strSql += whereTimecardEdits.GetWhereString();
                WtDbConnectionMgr.ExecuteSql(sqlConn, sqlTran, strSql);

                // now delete from em
                WtSqlDelete del = new WtSqlDelete();
                // The deletes use the same bounds and date forms as the locks and copies, so they
                // cover the same range that was archived.
                del.SetTableName(DBTableNames.Timecards);
                del.AddWhereCriteria(WtTimecards.TcDateColumnName, ">=", CyvaVik.Members.DateTimeToTcDate(dtFrom), true);
                del.AddWhereCriteria(WtTimecards.TcDateColumnName, "<=", CyvaVik.Members.DateTimeToTcDate(dtTo), true);
                del.ExecuteSql(sqlConn, sqlTran);

                del = new WtSqlDelete();
                del.SetTableName(DBTableNames.AttendancePunches);
                del.AddWhereCriteria(WtAttendancePunches.TcDateColumnName, ">=", dtFrom.Date);
                del.AddWhereCriteria(WtAttendancePunches.TcDateColumnName, "<=", dtTo.Date);
                del.ExecuteSql(sqlConn, sqlTran);

                del = new WtSqlDelete();
                del.SetTableName(DBTableNames.Absences);
                del.AddWhereCriteria(WtAbsences.AbsenceDateColumnName, ">=", dtFrom.Date);
                del.AddWhereCriteria(WtAbsences.AbsenceDateColumnName, "<=", dtTo.Date);
                del.ExecuteSql(sqlConn, sqlTran);

                del = new WtSqlDelete();
                del.SetTableName(DBTableNames.Totals);
                del.AddWhereCriteria(WtTotals.FirstDayColumnName, ">=", dtFrom.Date);
                del.AddWhereCriteria(WtTotals.FirstDayColumnName, "<=", dtTo.Date);
                del.ExecuteSql(sqlConn, sqlTran);

                del = new WtSqlDelete();
                del.SetTableName(DBTableNames.TotalsWeek);
                del.AddWhereCriteria(WtTotalsWeek.FirstDayColumnName, ">=", dtFrom.Date);
                del.AddWhereCriteria(WtTotalsWeek.FirstDayColumnName, "<=", dtTo.Date);
                del.ExecuteSql(sqlConn, sqlTran);

                del = new WtSqlDelete();
                del.SetTableName(DBTableNames.TimecardEdits);
                del.AddWhereCriteria(WtTimecardEdits.TcEditDateColumnName, ">=", dtFrom.Date);
                del.AddWhereCriteria(WtTimecardEdits.TcEditDateColumnName, "<=", dtTo.Date);
                del.ExecuteSql(sqlConn, sqlTran);

                // Reached only after all six copies and deletes have succeeded.
                sqlTran.Commit();
                exitCode = 1; // NO ERRORS, COMMIT PERFECT

            }
            catch (WtDbException wdbe)
            {
                WaspLogger.Log(WtLogLevel.err, "TimecardRules - Archive WtDbException: " + wdbe.Message);
                if (sqlTran != null)
                    sqlTran.Rollback();

                // The primary-key message is checked only for this exception type, through
                // GetOriginalException. A plain SqlException with the same message still returns
                // 0.
                if (wdbe.GetOriginalException().Message.Contains("Violation of PRIMARY KEY constraint"))
                {
                    exitCode = -1;      //	DUPLICATE KEY INSERT
                }
            }
            catch (SqlException sqle)
            {
                WaspLogger.Log(WtLogLevel.err, "TimecardRules - Archive SqlException: " + sqle.Message);
                if (sqlTran != null)
                    sqlTran.Rollback();
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.err, "TimecardRules - Archive Exception: " + e.Message);
                if (sqlTran != null)
                    sqlTran.Rollback();
            }
            finally
            {
                // Runs on success and failure alike, closing the connection after the commit or
                // rollback.
                WtDbConnectionMgr.CloseConnection(sqlConn);

                if (progress != null)
                {
                    progress.Hide();
                }
            }

            return exitCode;
        }
    }
}
