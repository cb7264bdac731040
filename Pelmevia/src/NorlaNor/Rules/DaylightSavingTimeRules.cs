/*
 * Queries employee, group, punch and timecard data around a given transition moment, and reads or
 * writes a timecard's raw adjustment. GetTimeZonesWithEmployees and GetGroupsForTimeZone list the
 * active zones and groups that a caller can choose from. GetEmployeesClockedInAtDST takes a zone,
 * a group list and the moment, and calls GetMinTcDateEmpCache to find each employee's earliest
 * timecard date among punches on that day. It keeps only employees with an odd number of punches
 * before the moment. GetTcRawAdjust and UpdateTimecardTcRawAdjust then read and store the
 * per-timecard adjustment, and every method catches and logs its exceptions instead of rethrowing
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using static Pelmevia.Utility.WaspMembers;
using CyvaVik;
using TimeZoneInfo = Pelmevia.Utility.TimeZoneInfo;
using TimeZoneInformation = Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation;

namespace Pelmevia.NorlaNor.Rules
{
    /// <summary>
    /// Holds no state; each static method builds its own query or opens its own connection.
    /// </summary>
    class DaylightSavingTimeRules
    {
        public static IDictionary<string, TimeZoneInformation> GetTimeZonesWithEmployees()
        {
            // Keyed by the stored zone key, and the query selects distinct zones, so Add does not
            // meet a repeated key.
            IDictionary<string, TimeZoneInformation> m_empZones = new Dictionary<string, TimeZoneInformation>();

            try
            {

                WtSqlSelect zones = new WtSqlSelect();
                zones.AddFromTable("employee");
                zones.AddSelectColumn("distinct base_time_zone");
                // Only employees with record_status 1 contribute zones.
                zones.AddWhereCriteria("record_status = 1");
                WtSqlResults rec = zones.ExecuteSql();

                for (int i = 0; i < rec.GetRowCount(); i++)
                {

                    string key = rec.GetValueAsString("base_time_zone", i);
                    TimeZoneInformation tz = TimeZoneInfo.GetTimeZoneFromKey(key);

                    m_empZones.Add(key, tz);


                }
            }
            catch (Exception e)
            {
                // After a failure, the zones added before the exception are still returned.
                WaspLogger.Log(WtLogLevel.error, "Exception in DaylightSavingTimeRules.GetTimeZonesEmployeesIn " + e.Message);

            }


            return m_empZones;

        }


        public static Dictionary<string, Object> GetGroupsForTimeZone(string sZone)
        {
            // Keyed by group name, with a WtDualObject carrying that name and the group id as each
            // value.
            Dictionary<string, Object> ddpGroupNames = new Dictionary<string, Object>();

            try
            {
                WtSqlSelect rec = new WtSqlSelect();
                rec.AddFromTable("groups");
                rec.AddFromTable("employee");

                // DISTINCT over grp_id and grp_name collapses the join's one row per employee into
                // one row per group.
                rec.AddSelectColumn(" DISTINCT grp_id");
                rec.AddSelectColumn("grp_name");

                rec.AddWhereCriteria("groups.grp_id=employee.group_id");
                if (sZone.Length >= 0)
                {
                    rec.AddWhereCriteria("employee.base_time_zone", "=", sZone);
                }

                // Both the employee and the group must have record_status 1 for the group to be
                // listed.
                rec.AddWhereCriteria("employee.record_status", "=", 1);

                rec.AddWhereCriteria("groups.record_status", "=", 1);

                rec.SetOrderBy("grp_name");

                WtSqlResults results = rec.ExecuteSql();
                for (int i = 0; i < results.RowCount; i++)
                {                 

                    WtDualObject sel = new WtDualObject();

                    sel.Name = results.GetValueAsString("grp_name", i);
                    sel.Id = (int)results.GetValueAsDecimal("grp_id", i);

                    // If two groups share a name, Add throws, and the catch then returns the
                    // groups added so far.
                    ddpGroupNames.Add(sel.Name, sel);


                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.error, "Exception in DaylightSavingTimeRules.GetTimeZonesEmployeesIn " + e.Message);

            }


            return ddpGroupNames;

        }

        /// <summary>
        /// Returns, for each employee with a punch timed on the calendar day of DST, the earliest
        /// tc_date among those punches. For example, an overnight worker whose punches that day are
        /// recorded under both the previous day's timecard and the current day's timecard gets the
        /// previous day.
        /// </summary>
        public static Dictionary<int, DateTime> GetMinTcDateEmpCache(DateTime DST, TimeZoneInformation zone, ArrayList GrpIds)
        {

            Dictionary<int, DateTime> TcEmps = new Dictionary<int, DateTime>();

            try
            {

                WtSqlSelect punches = new WtSqlSelect();
                punches.AddFromTable("attendance_punches");
                punches.AddFromTable("employee");


                punches.AddSelectColumn("MIN(attendance_punches.tc_date) as start_date");
                punches.AddSelectColumn("attendance_punches.tc_emp");

                // The half-open window from DST.Date to one day later covers the whole calendar
                // day of the transition, whatever its time of day.
                punches.AddWhereCriteria("tc_time", ">=", DST.Date);
                punches.AddWhereCriteria("tc_time", "<", DST.Date.AddDays(1));
                punches.AddWhereCriteria("employee.emp_key=attendance_punches.tc_emp");

                if (zone.Key.Length >= 0)
                {
                    punches.AddWhereCriteria("base_time_zone", "=", zone.Key);
                }
                // A null or empty group list adds no group filter, so every group in the zone is
                // included.
                if (GrpIds != null && GrpIds.Count > 0)
                {
                    punches.AddWhereCriteria("group_id", " in ", GrpIds,false);
                }


                // Grouping by tc_emp yields one row per employee, which keeps the Add calls below
                // from repeating a key.
                punches.SetGroupBy("tc_emp");

                WtSqlResults rec = punches.ExecuteSql();
                int emp;
                DateTime start;
             
                for (int i = 0; i < rec.GetRowCount(); i++)
                {

                    emp = rec.GetValueAsInt("tc_emp", i);
                                     
                    start = rec.GetValueAsDateTime("start_date", i);
                    TcEmps.Add(emp, start);


                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.error, "GetMinTcDateEmpCache Exception: " + e.Message);

            }


            return TcEmps;
        }
        /// <summary>
        /// Returns the keys of existing employees whose punches on their earliest timecard date,
        /// before the DST moment, are odd in number, with a separate count query per employee.
        /// </summary>
        public static ArrayList GetEmployeesClockedInAtDST(DateTime DST, TimeZoneInformation zone, ArrayList GrpIds)
        {
            ArrayList emps = new ArrayList();
            try
            {
                Dictionary<int, DateTime>.Enumerator minTcDateEmp = GetMinTcDateEmpCache(DST,zone,GrpIds).GetEnumerator();
                              

                while (minTcDateEmp.MoveNext())
                {
                    int emp = minTcDateEmp.Current.Key;
                    DateTime start = minTcDateEmp.Current.Value;

                    WtSqlSelect punches = new WtSqlSelect();
                    punches.AddFromTable("attendance_punches");

                    

                    // COUNT modulo 2 reduces the punch count to 0 or 1: three punches (in, out,
                    // in) give 1, and two give 0.
                    punches.AddSelectColumn("COUNT(tc_PunchId) % 2 as PunchParity");

                    // Counts only punches under the timecard date taken from the cache and timed
                    // strictly before the DST moment itself.
                    punches.AddWhereCriteria("tc_date", "=", start.Date);
                    punches.AddWhereCriteria("tc_time", "<", DST);
                    punches.AddWhereCriteria("tc_emp", "=", emp);

                    WtSqlResults rec = punches.ExecuteSql();

                    //if parity is 1 then there is clock in record that has no punch out
                    if (rec.GetValueAsInt("PunchParity",0) == 1)
                    {
                        // Employees are looked up by emp_key alone, and the list stores the key,
                        // not the loaded record.
                        WtEmployee e = new WtEmployee();
                        e.AddKeyField("emp_key");
                        e.EmpKey = emp;
                        //don't include if employee doesn't exist any more
                        if (e.Retrieve())
                        {
                            emps.Add(e.EmpKey);
                        }
                    }

                }
            }
            catch (Exception x)
            {
                // On failure, the employees collected before the exception are still returned.
                WaspLogger.Log(WtLogLevel.error, "Exception in DaylightSavingTimeRules.GetTimeZonesEmployeesIn " + x.Message);

            }


            return emps;

        }

        /// <summary>
        /// Returns the TcRawAdjust stored on the employee's timecard for the day of dtDate, or 0
        /// when no timecard exists or the lookup fails, so a 0 alone cannot tell a missing timecard
        /// from a zero adjustment.
        /// </summary>
        public static int GetTcRawAdjust(int nEmpKey, DateTime dtDate)
        {
            int adjust = 0;
            try
            {
                WtTimecards m_Tc = new WtTimecards();

                m_Tc.AddKeyField("tc_emp");
                m_Tc.AddKeyField("tc_date");

                m_Tc.TcEmp = nEmpKey;
                // Uses the same Members.DateTimeToTcDate conversion as UpdateTimecardTcRawAdjust,
                // so both methods address the same timecard row.
                m_Tc.TcDate = Members.DateTimeToTcDate(dtDate);

                if (m_Tc.Retrieve())
                {
                    adjust= m_Tc.TcRawAdjust;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.error, "Exception in DaylightSavingTimeRules.GetTcRawAdjust " + e.Message);

            }
            return adjust;
        }

        /// <summary>
        /// Overwrites TcRawAdjust on the employee's timecard for the day of dtDate. Returns true
        /// only if that timecard was found and updated without an exception.
        /// </summary>
        public static bool UpdateTimecardTcRawAdjust(int nEmpKey, DateTime dtDate, int nTcRawAdjustMinutes)
        {

            SqlConnection dbConn = null;
            SqlTransaction subTxn = null;

            bool result = false;

            try
            {
                dbConn = WtDbConnectionMgr.GetSqlConnection();

                // Retrieve and Update both run on this connection and transaction, so the read and
                // the write commit together.
                subTxn = dbConn.BeginTransaction();

                WtTimecards m_Tc = new WtTimecards();

                m_Tc.AddKeyField("tc_emp");
                m_Tc.AddKeyField("tc_date");

                m_Tc.TcEmp = nEmpKey;
                m_Tc.TcDate = Members.DateTimeToTcDate(dtDate);

                if (m_Tc.Retrieve(dbConn, subTxn))
                {
                    m_Tc.TcRawAdjust = nTcRawAdjustMinutes;

                    m_Tc.Update(dbConn, subTxn);
                    result = true;
                }

                // Commit also runs when no timecard matched, in which case result stays false.
                subTxn.Commit();

            }
            catch (Exception e)
            {
                result = false;
                WaspLogger.Log(WtLogLevel.error, "Exception in DaylightSavingTimeRules.UpdateTimecardTcRawAdjust " + e.Message);
                // SqlTransaction.Connection becomes null once the transaction has been committed
                // or rolled back, so Rollback is tried only while the transaction is still
                // pending.
                if (subTxn != null && subTxn.Connection != null)
                {
                    subTxn.Rollback();

                }

            }
            finally
            {
                // Runs on success and on failure, so the connection from WtDbConnectionMgr is
                // handed back on every path through the method.
                WtDbConnectionMgr.CloseConnection(dbConn);
            }

            return result;

        }


    }
}
