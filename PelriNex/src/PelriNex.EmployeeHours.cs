/*
 * Answers service and remote calls about an employee's recorded hours, job punches, absences,
 * absence codes and time zone, for the PelriNex service class. Most public methods first resolve a
 * badge number to the active employee's emp_key through WtEmployee. They then build a WtSqlSelect
 * against one table, copy each result row into a small result object, and convert the collected
 * list to a typed array. Failures are logged through Log and turned into a null or default return
 * instead of being rethrown. The private helpers at the end work out absence-code conflicts inside
 * a caller's transaction, and a day's position within the configured week and shift-group working
 * mask.
 */
using System.ServiceProcess;
using System;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Generated;
using Microsoft.Win32;
using CyvaVik;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Data.SqlClient;
using Pelmevia.JobCostingCommon;
using System.Collections;
using TimeZoneInfo = Pelmevia.Utility.TimeZoneInfo;
using System.Collections.Generic;
using System.Linq;

namespace PelriNex
{
    public partial class PelriNex : ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
    {
        /// <summary>
        /// Returns one EmployeeHours per timecards row in the date range, not one per week, so a
        /// week with five timecards gives five entries. Returns null when the badge has no active
        /// employee, when no rows match, or on any exception, so callers cannot tell these cases
        /// apart. No ORDER BY is set, so entries come back in whatever order the database returns
        /// them.
        /// </summary>
        public EmployeeHours[] GetEmployeeWeeklyHours(string sBadgeNumber, DateTime dtFromDate, DateTime dtToDate)
        {
            ArrayList alEmployeeWeekly = new ArrayList();

            try
            {
                // Setting badge_no and record_status as key fields makes Retrieve look for the
                // employee with this badge whose record_status is 1. Its EmpKey is the id the hour
                // tables use.
                WtEmployee objEmployee = new WtEmployee();
                objEmployee.AddKeyField("badge_no");
                objEmployee.BadgeNo = sBadgeNumber;
                objEmployee.AddKeyField("record_status");
                objEmployee.RecordStatus = 1;
                int nEmpKey = 0;
                if (objEmployee.Retrieve())
                {
                    nEmpKey = objEmployee.EmpKey;
                }
                else
                {                    
                    // An unknown or inactive badge ends the call here, before any query runs.
                    return null;
                }

                WtSqlSelect objSqlSelect = new WtSqlSelect();
                objSqlSelect.AddFromTable("timecards");
                objSqlSelect.AddSelectColumn("tc_hours");
                objSqlSelect.AddSelectColumn("tc_reg_hrs");
                objSqlSelect.AddSelectColumn("tc_ovt_hrs");
                objSqlSelect.AddSelectColumn("tc_ovt2_hrs");
                objSqlSelect.AddSelectColumn("tc_oth_hrs");
                objSqlSelect.AddSelectColumn("tc_date");

                objSqlSelect.AddWhereCriteria("tc_emp", "=", nEmpKey);
                // timecards compares tc_date in its own format, so both bounds go through
                // Members.DateTimeToTcDate on the date part only. The time of day in dtFromDate
                // and dtToDate is therefore ignored, and both ends of the range are inclusive.
                objSqlSelect.AddWhereCriteria("tc_date", ">=", Members.DateTimeToTcDate(dtFromDate.Date));
                objSqlSelect.AddWhereCriteria("tc_date", "<=", Members.DateTimeToTcDate(dtToDate.Date));

                WtSqlResults objSqlResults = objSqlSelect.ExecuteSql();
                int nNumberRows = objSqlResults.GetRowCount();
                // An empty range gives null, not an empty array.
                if (nNumberRows == 0)
                {
                    return null;
                }

                for (int i = 0; i < nNumberRows; i++)
                {
                    EmployeeHours objEmployeeWeeklyHours = new EmployeeHours();
                    objEmployeeWeeklyHours.nTotalHours = objSqlResults.GetValueAsInt("tc_hours", i);
                    objEmployeeWeeklyHours.nTotalRegular = objSqlResults.GetValueAsInt("tc_reg_hrs", i);
                    objEmployeeWeeklyHours.nTotalOT = objSqlResults.GetValueAsInt("tc_ovt_hrs", i);
                    objEmployeeWeeklyHours.nTotalOT2 = objSqlResults.GetValueAsInt("tc_ovt2_hrs", i);
                    // timecards has no CA-plus or unpaid-absence column in this query, so these
                    // two totals are always 0 here. tc_oth_hrs is reported as paid absence.
                    objEmployeeWeeklyHours.nTotalCaPlus = 0;
                    objEmployeeWeeklyHours.nTotalAbsencePaid = objSqlResults.GetValueAsInt("tc_oth_hrs", i);
                    objEmployeeWeeklyHours.nTotalAbsenceUnpaid = 0;
                    // tc_date is read as a string and turned back into a DateTime by
                    // TcDateToDateTime, mirroring the conversion used in the WHERE clause.
                    objEmployeeWeeklyHours.dtPunchDate = Members.TcDateToDateTime(objSqlResults.GetValueAsString("tc_date", i));
                    alEmployeeWeekly.Add(objEmployeeWeeklyHours);
                }

                // ArrayList.ToArray with an element type builds a real EmployeeHours[], which the
                // cast then accepts.
                EmployeeHours[] reHours = (EmployeeHours[])alEmployeeWeekly.ToArray(typeof(EmployeeHours));
                return reHours;
            }
            catch ( Exception exc )
            {
                // Any failure, including in Retrieve or ExecuteSql, is logged with its full
                // exception text, and the caller gets null.
                Log (WtLogLevel.error,  "Exception in GetEmployeeWeeklyHours: " + exc.ToString());
                return null;
            }
        }

        /// <summary>
        /// Reads weekly totals rows from totalsweek for the active employee with this badge,
        /// ordered by first_day, one EmployeeHours per stored week. It returns null when the badge
        /// is not found, when no rows match, or on an exception.
        /// </summary>
        public EmployeeHours[] GetEmployeeWeeklyTotals(string sBadgeNumber, DateTime dtFromDate, DateTime dtToDate)
        {
            try
            {
                ArrayList alEmployeeWeekly = new ArrayList();

                WtEmployee objEmployee = new WtEmployee();
                objEmployee.AddKeyField("badge_no");
                objEmployee.BadgeNo = sBadgeNumber;
                objEmployee.AddKeyField("record_status");
                objEmployee.RecordStatus = 1;
                int nEmpKey = 0;
                if (objEmployee.Retrieve())
                {
                    nEmpKey = objEmployee.EmpKey;
                }
                else
                {
                    return null;
                }

                // The lower bound is moved back to the value GetFirstDayOfThisWeek returns for
                // dtFromDate. A week row whose first_day lies before dtFromDate can then still be
                // selected.
                DateTime dtThisWeek = Members.GetFirstDayOfThisWeek(dtFromDate);

                WtSqlSelect objSqlSelect = new WtSqlSelect();
                objSqlSelect.AddFromTable("totalsweek");
                objSqlSelect.AddSelectColumn("raw");
                objSqlSelect.AddSelectColumn("regular");
                objSqlSelect.AddSelectColumn("ot");
                objSqlSelect.AddSelectColumn("ot2");
                objSqlSelect.AddSelectColumn("ca_plus");
                objSqlSelect.AddSelectColumn("first_day");
                objSqlSelect.AddSelectColumn("absence_paid");
                objSqlSelect.AddSelectColumn("absence_paid_included");
                objSqlSelect.AddSelectColumn("absence_unpaid");
                objSqlSelect.AddWhereCriteria("emp_key", "=", nEmpKey);
                // Rows are matched only on first_day. A week that starts on or before dtToDate is
                // included even if it ends after it.
                objSqlSelect.AddWhereCriteria("first_day", ">=", dtThisWeek.Date);
                objSqlSelect.AddWhereCriteria("first_day", "<=", dtToDate.Date);
                objSqlSelect.SetOrderBy("first_day");

                WtSqlResults objSqlResults = objSqlSelect.ExecuteSql();
                if (objSqlResults.RowCount <= 0)
                {
                    return null;
                }

                for (int i = 0; i < objSqlResults.RowCount; i++)
                {
                    EmployeeHours objEmployeeWeeklyHours = new EmployeeHours();
                    objEmployeeWeeklyHours.nTotalHours = objSqlResults.GetValueAsInt("raw", i);
                    objEmployeeWeeklyHours.nTotalRegular = objSqlResults.GetValueAsInt("regular", i);
                    objEmployeeWeeklyHours.nTotalOT = objSqlResults.GetValueAsInt("ot", i);
                    objEmployeeWeeklyHours.nTotalOT2 = objSqlResults.GetValueAsInt("ot2", i);
                    objEmployeeWeeklyHours.nTotalCaPlus = objSqlResults.GetValueAsInt("ca_plus", i);
                    // Paid absence is the sum of absence_paid and absence_paid_included. For
                    // example, 120 and 60 give 180.
                    objEmployeeWeeklyHours.nTotalAbsencePaid = objSqlResults.GetValueAsInt("absence_paid", i) + objSqlResults.GetValueAsInt("absence_paid_included", i);
                    objEmployeeWeeklyHours.nTotalAbsenceUnpaid = objSqlResults.GetValueAsInt("absence_unpaid", i);
                    // dtPunchDate carries the week's first_day here, not a punch date.
                    objEmployeeWeeklyHours.dtPunchDate = objSqlResults.GetValueAsDateTime("first_day", i);
                    alEmployeeWeekly.Add(objEmployeeWeeklyHours);
                }

                EmployeeHours[] reHours = (EmployeeHours[])alEmployeeWeekly.ToArray(typeof(EmployeeHours));
                return reHours;
            }
            catch (Exception exc)
            {
                Log (WtLogLevel.error,  "Exception in GetEmployeeWeeklyTotals: " + exc.ToString() + " - Badge: " + sBadgeNumber);
                return null;
            }
        }

        /// <summary>
        /// Badge-number overload: it resolves the active employee and hands the emp_key to the int
        /// overload. Null means the badge was not found, or a failure was logged.
        /// </summary>
        public EmployeeHours[] GetEmployeePayPeriodTotals(string sBadgeNumber, DateTime dtFromDate, DateTime dtToDate)
        {
            try
            {
                WtEmployee objEmployee = new WtEmployee();
                objEmployee.AddKeyField("badge_no");
                objEmployee.BadgeNo = sBadgeNumber;
                objEmployee.AddKeyField("record_status");
                objEmployee.RecordStatus = 1;
                int nEmpKey = 0;
                if (objEmployee.Retrieve())
                {
                    nEmpKey = objEmployee.EmpKey;
                }
                else
                {
                    return null;
                }

                // Exceptions raised inside the int overload are caught and logged there, so this
                // catch only sees lookup failures.
                return GetEmployeePayPeriodTotals(nEmpKey, dtFromDate, dtToDate);
            }
            catch (Exception exc)
            {
                Log (WtLogLevel.error,  "Exception in GetEmployeePayPeriodTotals: " + exc.ToString() + " - Badge: " + sBadgeNumber);
                return null;
            }
        }

        /// <summary>
        /// Returns stored pay-period totals from the totals table, ordered by first_day. It covers
        /// every pay period from the one containing dtFromDate through the one containing dtToDate.
        /// It returns null when no rows match or on an exception.
        /// </summary>
        public EmployeeHours[] GetEmployeePayPeriodTotals(int empkey, DateTime dtFromDate, DateTime dtToDate)
        {
            try
            {
                ArrayList alEmployeeWeekly = new ArrayList();

                DateTime dtStartPayPeriod = Members.MinSqlDateTime;
                DateTime dtEndPayPeriod = Members.MinSqlDateTime;
                DateTime dtPayPeroid = Members.MinSqlDateTime;

                // From the first call only the first output is kept, as the start bound. From the
                // second call only the second output is kept, as the end bound. dtPayPeroid just
                // receives the values that are thrown away, so the order of these two calls and
                // their ref arguments matters.
                Members.GetThisPayPeriod(dtFromDate, ref dtStartPayPeriod, ref dtPayPeroid);
                Members.GetThisPayPeriod(dtToDate, ref dtPayPeroid, ref dtEndPayPeriod);

                WtSqlSelect objSqlSelect = new WtSqlSelect();
                // The columns and row mapping are the same as in GetEmployeeWeeklyTotals. Only the
                // table and the date bounds differ.
                objSqlSelect.AddFromTable("totals");
                objSqlSelect.AddSelectColumn("raw");
                objSqlSelect.AddSelectColumn("regular");
                objSqlSelect.AddSelectColumn("ot");
                objSqlSelect.AddSelectColumn("ot2");
                objSqlSelect.AddSelectColumn("ca_plus");
                objSqlSelect.AddSelectColumn("first_day");
                objSqlSelect.AddSelectColumn("absence_paid");
                objSqlSelect.AddSelectColumn("absence_paid_included");
                objSqlSelect.AddSelectColumn("absence_unpaid");
                objSqlSelect.AddWhereCriteria("emp_key", "=", empkey);
                objSqlSelect.AddWhereCriteria("first_day", ">=", dtStartPayPeriod.Date);
                objSqlSelect.AddWhereCriteria("first_day", "<=", dtEndPayPeriod.Date);
                objSqlSelect.SetOrderBy("first_day");

                WtSqlResults objSqlResults = objSqlSelect.ExecuteSql();
                if (objSqlResults.RowCount <= 0)
                {
                    return null;
                }

                for (int i = 0; i < objSqlResults.RowCount; i++)
                {
                    EmployeeHours objEmployeeWeeklyHours = new EmployeeHours();
                    objEmployeeWeeklyHours.nTotalHours = objSqlResults.GetValueAsInt("raw", i);
                    objEmployeeWeeklyHours.nTotalRegular = objSqlResults.GetValueAsInt("regular", i);
                    objEmployeeWeeklyHours.nTotalOT = objSqlResults.GetValueAsInt("ot", i);
                    objEmployeeWeeklyHours.nTotalOT2 = objSqlResults.GetValueAsInt("ot2", i);
                    objEmployeeWeeklyHours.nTotalCaPlus = objSqlResults.GetValueAsInt("ca_plus", i);
                    // As in the weekly totals, paid absence adds the included paid absence to the
                    // separate paid absence.
                    objEmployeeWeeklyHours.nTotalAbsencePaid = objSqlResults.GetValueAsInt("absence_paid", i) + objSqlResults.GetValueAsInt("absence_paid_included", i);
                    objEmployeeWeeklyHours.nTotalAbsenceUnpaid = objSqlResults.GetValueAsInt("absence_unpaid", i);
                    objEmployeeWeeklyHours.dtPunchDate = objSqlResults.GetValueAsDateTime("first_day", i);
                    alEmployeeWeekly.Add(objEmployeeWeeklyHours);
                }

                EmployeeHours[] reHours = (EmployeeHours[])alEmployeeWeekly.ToArray(typeof(EmployeeHours));
                return reHours;
            }
            catch (Exception exc)
            {
                Log(WtLogLevel.error, "Exception in GetEmployeePayPeriodTotals: " + exc.ToString() + " - Employee table id: " + empkey);
                return null;
            }
        }

        /// <summary>
        /// Returns job hours summed per employee, day, subproject, job number and status, from
        /// status-1 job_punches in the date range. If the badge lookup fails, nothing returns
        /// early: the key stays 0 and the query runs with emp_key 0. No matching rows gives null.
        /// </summary>
        public JobPunchHistory[] GetWeeklyJobHours(string sBadgeNumber, DateTime dtFromDate, DateTime dtToDate)
        {
            ArrayList alWeeklyJobHistory = new ArrayList();
            try
            {
                WtEmployee objEmployee = new WtEmployee();
                objEmployee.AddKeyField("badge_no");
                objEmployee.BadgeNo = sBadgeNumber;
                objEmployee.AddKeyField("record_status");
                objEmployee.RecordStatus = 1;
                int nEmpKey = 0;
                if (objEmployee.Retrieve())
                {
                    nEmpKey = objEmployee.EmpKey;
                }

                WtSqlSelect objSqlSelect = new WtSqlSelect();
                objSqlSelect.AddFromTable("job_punches");
                objSqlSelect.AddSelectColumn("emp_key");
                objSqlSelect.AddSelectColumn("punch_date");
                objSqlSelect.AddWhereCriteria("status", "=", 1);
                objSqlSelect.AddSelectColumn("subproject_id");
                objSqlSelect.AddSelectColumn("job_number");
                objSqlSelect.AddSelectColumn("status");
                // The aggregate is aliased total_hours so the row reader can fetch it by that
                // name. Every other selected column has to appear in the GROUP BY built below.
                objSqlSelect.AddSelectColumn("SUM(total_hours) AS total_hours");
                objSqlSelect.AddWhereCriteria("emp_key", "=", nEmpKey);
                objSqlSelect.AddWhereCriteria("status", "=", 1);
                // Only job numbers greater than 1 are counted.
                objSqlSelect.AddWhereCriteria("job_number", ">", 1);
                objSqlSelect.AddWhereCriteria("punch_date", ">=", dtFromDate.Date);
                objSqlSelect.AddWhereCriteria("punch_date", "<=", dtToDate.Date);
                string groupby = "emp_key,";
                groupby += "punch_date,";
                groupby += "subproject_id,";
                groupby += "job_number,";
                groupby += "status";
                objSqlSelect.SetGroupBy(groupby);

                WtSqlResults objSqlResults = objSqlSelect.ExecuteSql();
                int nNumberRows = objSqlResults.GetRowCount();
                if (nNumberRows == 0)
                {
                    return null;
                }

                for (int i = 0; i < nNumberRows; i++)
                {
                    JobPunchHistory objHistory = new JobPunchHistory();
                    objHistory.dPunchHours = Convert.ToDouble(objSqlResults.GetValueAsString("total_hours", i));
                    objHistory.sJobNumber = objSqlResults.GetValueAsString("job_number", i);
                    objHistory.dtPunchDate = objSqlResults.GetValueAsDateTime("punch_date", i);
                    alWeeklyJobHistory.Add(objHistory);
                }

                JobPunchHistory[] reHistory = (JobPunchHistory[])alWeeklyJobHistory.ToArray(typeof(JobPunchHistory));
                return reHistory;
            }
            catch ( Exception exc )
            {
                Log ( WtLogLevel.error, "Error get history: " + exc.ToString() );
                return null;
            }
        }

        /// <summary>
        /// Lists each attendance punch in the date range for the badge's employee, with its time,
        /// shift date and punch type name, ordered by punch time. As in GetWeeklyJobHours, a failed
        /// lookup leaves emp key 0 instead of returning. No rows gives null.
        /// </summary>
        public JobPunchHistory[] GetWeeklyJobPunches(string sBadgeNumber, DateTime dtFromDate, DateTime dtToDate)
        {
            ArrayList alWeeklyJobHistory = new ArrayList();
            try
            {
                WtEmployee objEmployee = new WtEmployee();
                objEmployee.AddKeyField("badge_no");
                objEmployee.BadgeNo = sBadgeNumber;
                objEmployee.AddKeyField("record_status");
                objEmployee.RecordStatus = 1;
                int nEmpKey = 0;
                if (objEmployee.Retrieve())
                {
                    nEmpKey = objEmployee.EmpKey;
                }

                WtSqlSelect objSqlSelect = new WtSqlSelect();
                objSqlSelect.AddFromTable("attendance_punches");
                objSqlSelect.AddFromTable("Punch_Type");
                objSqlSelect.AddSelectColumn("tc_time");
                objSqlSelect.AddSelectColumn("tc_date");
                objSqlSelect.AddSelectColumn("type_name");
                objSqlSelect.AddWhereCriteria("tc_emp", "=", nEmpKey);
                // This criterion ties each punch to its Punch_Type row through the type id. That
                // link is what makes type_name available, and without it the two FROM tables would
                // pair every punch with every type.
                objSqlSelect.AddWhereCriteria("attendance_punches.tc_type", "=", "Punch_Type.type_id", false);
                objSqlSelect.AddWhereCriteria("tc_date", ">=", dtFromDate.Date);
                objSqlSelect.AddWhereCriteria("tc_date", "<=", dtToDate.Date);
                objSqlSelect.SetOrderBy("tc_time");

                WtSqlResults objSqlResults = objSqlSelect.ExecuteSql();
                int nNumberRows = objSqlResults.GetRowCount();
                if (nNumberRows == 0)
                {
                    return null;
                }

                for (int i = 0; i < nNumberRows; i++)
                {
                    JobPunchHistory objHistory = new JobPunchHistory();
                    // The JobPunchHistory fields are reused for punches: dtPunchDate holds the
                    // punch timestamp and dtShiftDate the tc_date. Job number and hours are left
                    // unset.
                    objHistory.dtPunchDate = objSqlResults.GetValueAsDateTime("tc_time", i);
                    objHistory.dtShiftDate = objSqlResults.GetValueAsDateTime("tc_date", i);
                    objHistory.sPunchType = objSqlResults.GetValueAsString("type_name", i);
                    alWeeklyJobHistory.Add(objHistory);
                }

                JobPunchHistory[] reHistory = (JobPunchHistory[])alWeeklyJobHistory.ToArray(typeof(JobPunchHistory));
                return reHistory;
            }
            catch (Exception exc)
            {
                Log (WtLogLevel.error, "Error get history: " + exc.ToString());
                return null;
            }
        }

        /// <summary>
        /// Loads all absence codes whose record_status is 1, ordered by reason text. Unlike the
        /// hour queries, an empty table yields an empty array. Null is returned only when an
        /// exception occurs.
        /// </summary>
        public AbsentCodes[] GetAbsentCodes()
        {
            List<AbsentCodes> AbsentCodeList = new List<AbsentCodes>();            
            try
            {
                WtSqlSelect objSqlSelect = new WtSqlSelect();
                objSqlSelect.AddFromTable("absent_codes");
                objSqlSelect.AddSelectColumn("abs_code");
                objSqlSelect.AddSelectColumn("abs_reason");
                objSqlSelect.AddSelectColumn("abs_paid");
                objSqlSelect.AddSelectColumn("abs_overtime");
                objSqlSelect.AddSelectColumn("default_time");
                objSqlSelect.AddSelectColumn("sort");                
                // This overload takes the whole condition as a literal string, without a separate
                // column and value.
                objSqlSelect.AddWhereCriteria("record_status=1");
                objSqlSelect.SetOrderBy("abs_reason");

                WtSqlResults objSqlResults = objSqlSelect.ExecuteSql();
                for (int i = 0; i < objSqlResults.RowCount; i++)
                {
                    AbsentCodes AbsentCode = new AbsentCodes();
                    AbsentCode.nId = objSqlResults.GetValueAsInt("abs_code", i);
                    AbsentCode.sReason = objSqlResults.GetValueAsString("abs_reason", i);
                    AbsentCode.nSort = objSqlResults.GetValueAsInt("sort", i);
                    AbsentCode.nTime = objSqlResults.GetValueAsInt("default_time", i);
                    int paid = objSqlResults.GetValueAsInt("abs_paid", i);
                    AbsentCode.bPaid = false;                    
                    // Only an abs_paid value of exactly 1 marks the code as paid. For example, 2
                    // leaves bPaid false.
                    if (paid == 1)
                        AbsentCode.bPaid = true;
                    // Overtime uses a looser test: any positive abs_overtime value, such as 2,
                    // sets bOvertime.
                    AbsentCode.bOvertime = objSqlResults.GetValueAsInt("abs_overtime", i) > 0 ? true : false;
                    AbsentCodeList.Add(AbsentCode);
                }
            }
            catch (Exception exc)
            {
                Log(WtLogLevel.error, "Error get absent codes in GetAbsentCodes() " + exc.ToString());
                return null;
            }

            return AbsentCodeList.ToArray();
        }

        /// <summary>
        /// Returns the employee's active absences in the date range, joined to their codes and
        /// ordered by date, with hours and a paid, unpaid or paid-overtime type. When no active
        /// employee has the badge, the failure is logged and an empty array is returned. When the
        /// employee has no absences in the range, null is returned.
        /// </summary>
        public  DailyAbsence[] GetAbsences(string sBadgeNumber, DateTime dtFromDate, DateTime dtToDate)
        {
            ArrayList alAbsence = new ArrayList();
            try
            {
                WtEmployee objEmployee = new WtEmployee();
                objEmployee.AddKeyField("badge_no");
                objEmployee.BadgeNo = sBadgeNumber;
                objEmployee.AddKeyField("record_status");
                objEmployee.RecordStatus = 1;
                int nEmpKey = 0;
                if (objEmployee.Retrieve())
                {
                    nEmpKey = objEmployee.EmpKey;

                    WtSqlSelect objSqlSelect = new WtSqlSelect();
                    // Because of the INNER JOIN, an absence whose absence_code has no matching
                    // absent_codes row is left out.
                    objSqlSelect.AddFromTable("absences INNER JOIN absent_codes On absences.absence_code=absent_codes.abs_code");
                    objSqlSelect.AddSelectColumn("absence_time");
                    objSqlSelect.AddSelectColumn("absence_date");
                    objSqlSelect.AddSelectColumn("abs_reason");
                    objSqlSelect.AddSelectColumn("abs_code");
                    objSqlSelect.AddSelectColumn("abs_paid");
                    objSqlSelect.AddSelectColumn("abs_overtime");
                    objSqlSelect.AddWhereCriteria("absences.emp_key", "=", nEmpKey);
                    objSqlSelect.AddWhereCriteria("absences.absence_date", ">=", dtFromDate.Date);
                    objSqlSelect.AddWhereCriteria("absences.absence_date", "<=", dtToDate.Date);
                    objSqlSelect.AddWhereCriteria("absences.record_status", "=", 1);
                    objSqlSelect.SetOrderBy("absence_date");

                    WtSqlResults objSqlResults = objSqlSelect.ExecuteSql();
                    int nNumberRows = objSqlResults.GetRowCount();
                    if (nNumberRows == 0)
                    {
                        return null;
                    }
                    Log(WtLogLevel.information, "No absences found for: " + nEmpKey);
                    for (int i = 0; i < nNumberRows; i++)
                    {
                        DailyAbsence objHistory = new DailyAbsence();
                        // absence_time is divided by 60.0. Dividing by a double keeps the
                        // fraction, so 90 gives 1.5 rather than 1.
                        objHistory.dAbsenceHours = objSqlResults.GetValueAsInt("absence_time", i) / 60.0;
                        objHistory.dtAbsenceDate = objSqlResults.GetValueAsDateTime("absence_date", i);
                        objHistory.sAbsenceName = objSqlResults.GetValueAsString("abs_reason", i);
                        int nPaid = objSqlResults.GetValueAsInt("abs_paid", i);
                        int nOvertime = objSqlResults.GetValueAsInt("abs_overtime", i);
                        
                        // The type starts as unpaid and changes only when abs_paid is 1 and
                        // abs_overtime is exactly 0 (paid) or exactly 1 (paid overtime). For
                        // example, paid 1 with overtime 2 stays unpaid, although GetAbsentCodes
                        // would report that code as overtime.
                        objHistory.nType = (int)Absence_Type.AType_Unpaid;
                        if (nPaid == 1 && nOvertime == 0)
                        {
                            objHistory.nType = (int)Absence_Type.AType_Paid;
                        }
                        else if (nPaid == 1 && nOvertime == 1)
                        {
                            objHistory.nType = (int)Absence_Type.AType_PaidOvertime;
                        }

                        alAbsence.Add(objHistory);
                    }
                }
                else
                {
                    // This path falls through to build an array from the still-empty list.
                    Log(WtLogLevel.error, "GetAbsences: Failed to get employee.");
                }

                DailyAbsence[] reHours = (DailyAbsence[])alAbsence.ToArray(typeof(DailyAbsence));
                return reHours;
            }
            catch ( Exception exc )
            {
                Log ( WtLogLevel.error, "Error get absences: " + exc.ToString() );
                return null;
            }
        }

        /// <summary>
        /// Compares a proposed absence code with the active absences already stored for this
        /// employee on dtDate. It returns either a single agreed code, 0, or -4 when the stored
        /// codes disagree.
        /// </summary>
        private int GetAbsenceType(SqlConnection sqlConn, SqlTransaction sqlTran, int nEmpKey, DateTime dtDate, int nNewAbsenceCode)
        {
            int nType = nNewAbsenceCode;

            WtSqlCmd objSqlCmd = new WtSqlCmd();
            objSqlCmd.AddTable("absences");
            objSqlCmd.AddSelectColumn("absence_code");
            objSqlCmd.AddWhereCriteria("emp_key", "=", nEmpKey);
            objSqlCmd.AddWhereCriteria("absence_date", "=", dtDate.Date);
            objSqlCmd.AddWhereCriteria("record_status", "=", 1);
            // The query runs on the caller's connection and transaction, so it sees rows that
            // transaction has written but not yet committed.
            WtSqlResults objSqlResults = objSqlCmd.ExecuteSql(sqlConn, sqlTran);

            // Positive code: the result stays the new code when no rows exist or every stored code
            // equals it. For example, new 3 with stored [3,3] gives 3, and new 3 with stored [3,5]
            // stops at the 5 and gives -4.
            if (nNewAbsenceCode > 0)
            {
                if (objSqlResults.RowCount > 0)
                {
                    for (int i = 0; i < objSqlResults.RowCount; i++)
                    {
                        int nCodeId = objSqlResults.GetValueAsInt("absence_code", i);
                        if (nType != nCodeId)
                        {
                            nType = -4;
                            break;
                        }
                    }
                }
            }
            else
            {
                // Zero or negative code: the result comes only from the stored rows, never from
                // the argument itself.
                nType = Math.Abs(nNewAbsenceCode);
                if (objSqlResults.RowCount > 0)
                {
                    // The first stored code is the reference, and each later row must match it.
                    // For example, [5,5] gives 5 and [5,7] gives -4.
                    nType = objSqlResults.GetValueAsInt("absence_code", 0);
                    for (int i = 1; i < objSqlResults.RowCount; i++)
                    {
                        int nCodeId = objSqlResults.GetValueAsInt("absence_code", i);
                        if (nType != nCodeId)
                        {
                            nType = -4;
                            break;
                        }
                    }
                }
                else
                {
                    // No stored absence on that date gives 0 in this branch.
                    nType = 0;
                }
            }

            return nType;
        }

        /// <summary>
        /// Asks WaspTimeRules for the employee's current time. If that call throws, the error is
        /// logged and DateTime.MinValue is returned.
        /// </summary>
        public  DateTime GetEmployeeCurrentTime(int nEmpKey)
        {
            DateTime dateTime = DateTime.MinValue;
            try
            {
                WaspTimeRules objRules = new WaspTimeRules();
                dateTime = objRules.GetEmployeeCurrentTime(nEmpKey);
            }
            catch ( Exception exc )
            {
                Log ( WtLogLevel.error, "Error get current employee time GetEmployeeCurrentTime(): " + exc.ToString() );
            }

            return dateTime;
        }

        /// <summary>
        /// Returns the employee's stored BaseTimeZone key, or an empty string when no record is
        /// found or an exception is logged.
        /// </summary>
        public  string GetEmployeeBaseTimeZone ( int nEmpKey )
        {
            string timezone = string.Empty;
            try
            {
                WtEmployee objEmployee = new WtEmployee();
                // Only emp_key is a key field here, so the record is found whatever its
                // record_status.
                objEmployee.AddKeyField("emp_key");
                objEmployee.EmpKey = nEmpKey;
                if (objEmployee.Retrieve())
                {
                    timezone = objEmployee.BaseTimeZone;
                }
            }
            catch ( Exception exc )
            {
                Log ( WtLogLevel.error, "Error get current employee time GetEmployeeBaseTimeZone(): " + exc.ToString() );
            }

            return timezone;
        }

        /// <summary>
        /// Returns the employee's time zone display name: the daylight name if daylight saving is
        /// in effect at the server's current local time, otherwise the standard name. On any
        /// failure it returns an empty string.
        /// </summary>
        public  string GetEmployeeTimeZone ( int nEmpKey )
        {
            string timezoneName = string.Empty;
            try
            {
                IDictionary<string, TimeZoneInfo.TimeZoneInformation> timeZones = TimeZoneInfo.GetStaticTimeZones();
                WtEmployee objEmployee = new WtEmployee();
                objEmployee.AddKeyField("emp_key");
                objEmployee.EmpKey = nEmpKey;
                objEmployee.Retrieve();

                // BaseTimeZone is used directly as the key into the static zone dictionary. A key
                // that is not in the dictionary throws KeyNotFoundException, which the catch turns
                // into the empty-string result.
                bool timeInDst = TimeZoneInfo.GetIsDalightSavingsFromLocal(DateTime.Now, timeZones[objEmployee.BaseTimeZone]);
                if (timeInDst)
                {
                    timezoneName = timeZones[objEmployee.BaseTimeZone].DaylightName;
                }
                else
                {
                    timezoneName = timeZones[objEmployee.BaseTimeZone].StandardName;
                }
            }
            catch ( Exception exc )
            {
                Log ( WtLogLevel.error, "Error get current employee time GetEmployeeCurrentTime(): " + exc.ToString() );
            }

            return timezoneName;
        }

        /// <summary>
        /// Gives the 1-based position of dtDate's weekday within the week that starts on the
        /// system's configured first day. It returns 0 for years before 1900.
        /// </summary>
        static private int GetDayNumber(DateTime dtDate)
        {
            int nDayNum = 1;         //default Sunday
            int nDayNumOfWeek = 0;

            // This guard returns 0, not a day from 1 to 7, so callers get a value outside the
            // normal range.
            if (dtDate.Year < 1900)
            {
                WaspLogger.Log ( WtLogLevel.information, "GetDayNumber Date is out of range. " + dtDate.ToString() );
                return nDayNumOfWeek;
            }
            DayOfWeek dayofweek = dtDate.DayOfWeek;
            // The switch below numbers Sunday as 1 through Saturday as 7. Sys1stDay plus 1 puts
            // the configured first day on that same scale.
            nDayNum = Members.m_Globals.Sys1stDay + 1;

            switch (dayofweek)
            {
                case DayOfWeek.Sunday:
                    nDayNumOfWeek = 1;
                    break;
                case DayOfWeek.Monday:
                    nDayNumOfWeek = 2;
                    break;
                case DayOfWeek.Tuesday:
                    nDayNumOfWeek = 3;
                    break;
                case DayOfWeek.Wednesday:
                    nDayNumOfWeek = 4;
                    break;
                case DayOfWeek.Thursday:
                    nDayNumOfWeek = 5;
                    break;
                case DayOfWeek.Friday:
                    nDayNumOfWeek = 6;
                    break;
                case DayOfWeek.Saturday:
                    nDayNumOfWeek = 7;
                    break;
                default:
                    break;
            }

            // Days before the first day wrap to the end of the week. Example with nDayNum 2:
            // Sunday (1) gives 7 - 1 + 1 = 7, and Wednesday (4) gives 4 - 2 + 1 = 3.
            if (nDayNumOfWeek < nDayNum)
            {
                nDayNumOfWeek = 7 - (nDayNum - nDayNumOfWeek) + 1;
            }
            else
            {
                nDayNumOfWeek = nDayNumOfWeek - nDayNum + 1;
            }
            return nDayNumOfWeek;
        }

        /// <summary>
        /// Returns 1 if the shift group's GrpWorking mask has the bit for dtDate's week position
        /// set, otherwise 0. The Retrieve result is not checked before the mask is read.
        /// </summary>
        static private int GetShiftGrpWorking(int nGroupId, DateTime dtDate)
        {
           int nWorkingDay = GetDayNumber(dtDate);

            WtGroups objGroup = new WtGroups();
            objGroup.AddKeyField("grp_id");
            objGroup.GrpId = nGroupId;
            objGroup.Retrieve();

            // Bit (day - 1) stands for each day position. For example, day 3 tests 1 << 2 = 4, so
            // a mask of 5 (bits 0 and 2) marks days 1 and 3 as working.
            if ((objGroup.GrpWorking & (1 << (nWorkingDay-1))) == 0)
                return 0;
            else
                return 1;
        }


    }
}
