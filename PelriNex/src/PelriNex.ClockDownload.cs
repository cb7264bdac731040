#region PAGE DOCUMENTATION
//==============================================================================================================================
// PROGRAM     : PelriNex.cs 
//
// DESCRIPTION : This class is the service implementation of WaspTime. 
//
// NOTES       : Must have a reference to System.ServiceProcess.dll in order to compile.
//
//===============================================================================================================================
#endregion

using System;
using System.Diagnostics;
using System.ServiceProcess;
using System.Data.SqlClient;

using Pelmevia.Clocks;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Generated;
using Pelmevia.JobCostingCommon;
using CyvaVik;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using TimeZoneInfo = Pelmevia.Utility.TimeZoneInfo;

namespace PelriNex
{
    #region public class PelriNex : ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
    public partial class PelriNex : ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
    {
        #region private static bool DeletePunchRecords(ClockPunchRecord[] aCpr, int nEmpKeyAuthor)
        /// <summary>
        /// For each record, finds the employee whose badge_no equals PunchID and whose
        /// record_status is 1. It reads that employee's punches for the record's calendar date,
        /// ordered by tc_time, and deletes the first one whose time matches the record's time,
        /// writing a history entry for it. All deletions share one transaction that commits only
        /// after the loop, so a false return leaves the database as it was. Returns false when any
        /// record's day has no punches or when anything throws. A day with punches but no time
        /// match is only logged and still returns true.
        /// </summary>
        private static bool DeletePunchRecords(ClockPunchRecord[] aCpr, int nEmpKeyAuthor)
        {
            bool                retVal          = true;    

            SqlConnection           cn          = null;
            SqlTransaction          t           = null;
            ClockPunchRecord        cpr         = null;

            try
            {
                // Get the DB connection
                cn = WtDbConnectionMgr.GetSqlConnection();
                // Every record's work runs on this transaction. The early return and the catch
                // both roll it back, which also undoes deletions already made for earlier records
                // in the same array.
                t = cn.BeginTransaction();

                // Make sure all of the timezones are loaded
                TimeZoneInfo.GetStaticTimeZones();

                // Add all of the punches
                foreach (ClockPunchRecord clockpunchrecord in aCpr)
                {
                    cpr = clockpunchrecord;

                    string badgeNo = cpr.PunchID;
                    WtEmployee emp = new WtEmployee();
                    emp.AddKeyField("badge_no");
                    emp.BadgeNo = badgeNo;
                    emp.AddKeyField("record_status");
                    emp.RecordStatus = 1;

                    // Stays 0 when no active employee has this badge, and the query below then
                    // runs with tc_emp = 0.
                    int nEmpKey = 0;

                    if (emp.Retrieve(cn, t))
                    {
                        nEmpKey = emp.EmpKey;
                    }

                    // Attempt to find the punch
                    WtSqlSelect select = new WtSqlSelect();
                    select.AddFromTable("attendance_punches");
                    select.AddFromTable("Punch_Type");
                    select.AddSelectColumn("tc_time");
                    select.AddSelectColumn("tc_date");
                    select.AddSelectColumn("type_name");
                    select.AddSelectColumn("tc_PunchId");
                    select.AddWhereCriteria("tc_emp", "=", nEmpKey);
                    select.AddWhereCriteria("attendance_punches.tc_type", "=", "Punch_Type.type_id", false);
                    // Compares against the date part only, so every punch the employee has on that
                    // day is a candidate; the exact time is matched in the loop.
                    select.AddWhereCriteria("tc_date", "=", cpr.PunchDateAsDate.Date);
                    select.SetOrderBy("tc_time");

                    WtSqlResults res = select.ExecuteSql(cn, t);

                    int rows = res.GetRowCount();

                    // We did not find any punching this day
                    if (rows == 0)
                    {
                        // Example: in an array of three records where the second one's day has no
                        // punches, the deletion already made for the first is rolled back and the
                        // third is never looked at. The finally block still closes the connection
                        // after this return.
                        t.Rollback();
                        Log(WtLogLevel.err, "DeletePunchRecords failed to find any punches in this day: " + nEmpKey.ToString() + " - " + cpr.PunchDateAsDate.ToShortDateString());
                        return false;
                    }

                    bool bFound = false;

                    for (int index = 0; index < rows; index++)
                    {
                        DateTime tcTime = res.GetValueAsDateTime("tc_time", index);
                        // Built from the record's ticks, while tcTime comes from the table row.
                        // Both go through the same minute conversion before comparing.
                        DateTime thisTime = new DateTime(cpr.PunchDateTimeTicks);

                        // The comparison uses what ConvertDateTimeToMinutes returns for each value
                        // rather than the DateTime values themselves. Two times that give the same
                        // result count as the same punch even when the DateTime values differ.
                        if (CyvaVik.Members.ConvertDateTimeToMinutes(tcTime) == CyvaVik.Members.ConvertDateTimeToMinutes(thisTime))
                        {
                            WtSqlDelete delete = new WtSqlDelete();
                            delete.SetTableName("attendance_punches");
                            // Deletes by the row's tc_PunchId, so only that single row is removed
                            // even if other rows share the same time.
                            delete.AddWhereCriteria("tc_PunchId", "=", res.GetValueAsInt("tc_PunchId", index));
                            delete.ExecuteSql(cn, t);

                            // The removed punch time goes where AddPunchRecords passes
                            // MinSqlDateTime.Date, and MinSqlDateTime.Date goes where
                            // AddPunchRecords passes the new time, so the two kinds of history
                            // entry mirror each other. The author name comes from nEmpKeyAuthor,
                            // not from the punch's employee.
                            ProcessHistoryChanged(cn, t, nEmpKey, CyvaVik.Members.GetEmployeeName(nEmpKeyAuthor), nEmpKeyAuthor, new DateTime(cpr.PunchDateTimeTicks), CyvaVik.Members.MinSqlDateTime.Date);
                            bFound = true;
                            // Because rows are ordered by tc_time, the earliest matching row is
                            // deleted. A second row at the same minute is kept, and removing it
                            // needs another record in the array.
                            break;
                        }
                    }

                    // An unmatched record leaves retVal true and the loop goes on, so the caller
                    // learns of skipped records only from this log line.
                    if (!bFound)
                    {
                        DateTime pt = new DateTime(cpr.PunchDateTimeTicks);
                        Log(WtLogLevel.err, "DeletePunchRecords failed to find a matching punch: " + nEmpKey.ToString() + " - " + pt.ToString());
                    }
                }

                // Commit
                t.Commit();
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error Deleting Punches: " + e.ToString());
                // cpr is null here if the exception came before the loop, such as from
                // GetSqlConnection or an empty array, so the record details are only logged when set.
                if (cpr != null)
                {
                    Log(WtLogLevel.err, "Error Deleting Punches Data IP: " + cpr.IpAddress);
                    Log(WtLogLevel.err, "Error Deleting Punches Data Date: " + cpr.PunchDate);
                    Log(WtLogLevel.err, "Error Deleting Punches Data InOut: " + cpr.PunchEventAsInt.ToString());
                    Log(WtLogLevel.err, "Error Deleting Punches Data Badge: " + cpr.PunchID);
                    Log(WtLogLevel.err, "Error Deleting Punches Data Job: " + cpr.JobCode);
                    Log(WtLogLevel.err, "Error Deleting Punches Time Zone: " + cpr.TimeZone);
                }

                retVal = false;
                // t is still null when GetSqlConnection or BeginTransaction threw, so there is
                // nothing to roll back then.
                if (t != null)
                    t.Rollback();
            }
            finally
            {
                // Close the DB connection
                WtDbConnectionMgr.CloseConnection(cn);
            }
            return retVal;
        }
        #endregion

        #region private static bool AddPunchRecords(ClockPunchRecord[] aCpr, int nEmpKeyAuthor)
        /// <summary>
        /// For each record, finds the active employee by badge number as DeletePunchRecords does,
        /// inserts one attendance_punches row with the record's date and full time, and writes a
        /// history entry. All inserts share one transaction committed after the loop, so any
        /// exception rolls back every insert from this call and returns false. Records dated on or
        /// before MinSqlDateTime.Date are skipped without logging and do not affect the result.
        /// </summary>
        private static bool AddPunchRecords(ClockPunchRecord[] aCpr, int nEmpKeyAuthor)
        {
            bool retVal = true;

            SqlConnection cn = null;
            SqlTransaction t = null;
            ClockPunchRecord cpr = null;

            // Make sure all of the timezones are loaded
            TimeZoneInfo.GetStaticTimeZones();

            // The time zone load runs before this try, so an exception from it leaves the method
            // without the logging and false result of the catch below.
            try
            {
                // Get the DB connection
                cn = WtDbConnectionMgr.GetSqlConnection();
                t = cn.BeginTransaction();

                // Add all of the punches
                foreach (ClockPunchRecord clockpunchrecord in aCpr)
                {
                    cpr = clockpunchrecord;

                    string badgeNo = cpr.PunchID;
                    WtEmployee emp = new WtEmployee();
                    emp.AddKeyField("badge_no");
                    emp.BadgeNo = badgeNo;
                    emp.AddKeyField("record_status");
                    emp.RecordStatus = 1;

                    int nEmpKey = 0;

                    // When no active employee matches, nEmpKey stays 0 and the punch is still
                    // inserted with TcEmp 0.
                    if (emp.Retrieve(cn, t))
                    {
                        nEmpKey = emp.EmpKey;
                    }

                    // Example: a record whose date equals MinSqlDateTime.Date fails this test and
                    // is skipped, while one dated the next day passes.
                    if (cpr.PunchDateAsDate.Date > CyvaVik.Members.MinSqlDateTime.Date)
                    {
                        // TcDate keeps only the date part while TcTime keeps the full date and
                        // time from the ticks. DeletePunchRecords searches on the first and
                        // matches on the second.
                        var punch = new WtAttendancePunches
                        {
                            TcEmp = nEmpKey,
                            TcDate = cpr.PunchDateAsDate.Date,
                            TcTime = new DateTime(cpr.PunchDateTimeTicks)
                        };
                        punch.Insert(cn, t);
                        // Passes MinSqlDateTime.Date before the punch time, the reverse order of
                        // the history call in DeletePunchRecords.
                        ProcessHistoryChanged(cn, t, nEmpKey, CyvaVik.Members.GetEmployeeName(nEmpKeyAuthor), nEmpKeyAuthor, CyvaVik.Members.MinSqlDateTime.Date, new DateTime(cpr.PunchDateTimeTicks));
                    }
                }

                // Commit
                t.Commit();
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error Persisting Punches: " + e.ToString());
                if (cpr != null)
                {
                    Log(WtLogLevel.err, "Error Persisting Punches Data IP: " + cpr.IpAddress);
                    Log(WtLogLevel.err, "Error Persisting Punches Data Date: " + cpr.PunchDate);
                    Log(WtLogLevel.err, "Error Persisting Punches Data InOut: " + cpr.PunchEventAsInt.ToString());
                    Log(WtLogLevel.err, "Error Persisting Punches Data Badge: " + cpr.PunchID);
                    Log(WtLogLevel.err, "Error Persisting Punches Data Job: " + cpr.JobCode);
                    Log(WtLogLevel.err, "Error Persisting Punches Time Zone: " + cpr.TimeZone);
                }

                // t is null when the failure came from GetSqlConnection or BeginTransaction.
                if (t != null)
                    t.Rollback();
                retVal = false;
            }
            finally
            {
                // Close the DB connection
                WtDbConnectionMgr.CloseConnection(cn);
            }
            return retVal;
        }
        #endregion

        #region private static bool PersistPunchRecords(ClockPunchRecord[] aCpr)
        /// <summary>
        /// Saves raw clock punches into the punch data table in one transaction. One failing
        /// record is logged and sets the result to false, and then none of the records is kept,
        /// so a false return means nothing was written and the records can be saved again.
        /// </summary>
        private static bool PersistPunchRecords(ClockPunchRecord[] aCpr)
        {
            bool retVal = true;
            // Keyed by time zone key. Each record's TimeZone must be one of these keys, or the
            // lookup below fails for that record.
            IDictionary<string, TimeZoneInfo.TimeZoneInformation> aTimeZones = TimeZoneInfo.GetStaticTimeZones();
            // These two calls are outside any try, so a connection or transaction failure
            // propagates to the caller instead of producing false. DownloadClock and ProcessClocks
            // catch it.
            SqlConnection cn = WtDbConnectionMgr.GetSqlConnection();
            SqlTransaction t = cn.BeginTransaction();

            // An empty array counts as failure, and the empty transaction is rolled back.
            // DownloadClock and ProcessClocks only call this with at least one record.
            if (aCpr.Length == 0)
                retVal = false;

            foreach (ClockPunchRecord cpr in aCpr)
            {
                // Each record has its own try, so after one failure the remaining records are
                // still attempted and logged, though none of them will be committed.
                try
                {
                    WtPunchData wtpd = new WtPunchData();
                    wtpd.Source = cpr.IpAddress;
                    // RecordTimestamp is the server's local time at save, PunchTimestamp is the
                    // time read from the clock in the clock's zone, and UtcTime is that punch time
                    // converted from the zone in TimeZone.
                    wtpd.RecordTimestamp = DateTime.Now;
                    wtpd.PunchTimestamp = cpr.PunchDateAsDate;
                    wtpd.InOut = cpr.PunchEventAsInt;
                    wtpd.BadgeNo = cpr.PunchID;
                    wtpd.JobCode = cpr.JobCode;
                    wtpd.JobCostingStatus = 0;
                    wtpd.WasptimeStatus = 0;
                    wtpd.Status = "1";
                    wtpd.TimeZone = cpr.TimeZone;
                    // The dictionary lookup throws when the record's zone key is not loaded; that
                    // record is then logged, and the result becomes false.
                    wtpd.UtcTime = TimeZoneInfo.ConvertTimeZoneToUtc(cpr.PunchDateAsDate, aTimeZones[wtpd.TimeZone]);

                    // Do not persist bad dates
                    if (wtpd.PunchTimestamp.Date > CyvaVik.Members.MinSqlDateTime.Date)
                        wtpd.Insert(cn, t);
                }
                catch (Exception e)
                {
                    Log(WtLogLevel.err, "Error Persisting Punches: " + e.ToString());
                    Log(WtLogLevel.err, "Error Persisting Punches Data IP: " + cpr.IpAddress);
                    Log(WtLogLevel.err, "Error Persisting Punches Data Date: " + cpr.PunchDate);
                    Log(WtLogLevel.err, "Error Persisting Punches Data InOut: " + cpr.PunchEventAsInt.ToString());
                    Log(WtLogLevel.err, "Error Persisting Punches Data Badge: " + cpr.PunchID);
                    Log(WtLogLevel.err, "Error Persisting Punches Data Job: " + cpr.JobCode);
                    Log(WtLogLevel.err, "Error Persisting Punches Time Zone: " + cpr.TimeZone);

                    retVal = false;
                }
            }
            // Commits only when every record went through; a single failure or an empty array
            // rolls back every insert from this call.
            if (retVal)
                t.Commit();
            else
                t.Rollback();
            WtDbConnectionMgr.CloseConnection(cn);
            return retVal;
        }
        #endregion

        #region public bool DoSyncTheClock(WtClock clock)
        /// <summary>
        /// Runs Worker_SyncClock on a WtTimeoutBackgroundWorker with the clock as its parameter and
        /// a time limit read from the registry value "Timeout SyncClock". The worker's boolean is
        /// used only when RunBackgroundTask returns true. Otherwise, and on any exception here, the
        /// result is false.
        /// </summary>
        public bool DoSyncTheClock(WtClock clock)
        {
            bool bSuccess = false;

            try
            {
                // Get the clock timeout from the registry
                int defaultTimeout = 300000;
                // 300000 ms is five minutes, used when the registry value is absent.
                int timeoutMilliseconds = WaspRegistry.GetRegistryValueAsInt(REGISTRY_KEY_O, "Timeout SyncClock", defaultTimeout);

                WtTimeoutBackgroundWorker bw = new WtTimeoutBackgroundWorker();
                bw.ObjectParameter = clock;
                bw.Timeout = timeoutMilliseconds;
                bw.WorkToDo = Worker_SyncClock;

                if (bw.RunBackgroundTask())
                {
                    // The cast expects a boxed bool, which Worker_SyncClock always returns.
                    bSuccess = ((bool)bw.ReturnObject);
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.err, e.Message);
            }

            return bSuccess;
        }
        #endregion

        #region public object Worker_SyncClock(object o)
        /// <summary>
        /// Takes and returns object to fit WorkToDo. An argument that is not a WtClock throws on
        /// the cast, is logged, and gives false.
        /// </summary>
        public object Worker_SyncClock(object o)
        {
            bool bSuccess = false;

            try
            {
                WtClock clock = (WtClock)o;
                bSuccess = SyncTheClock(clock);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.err, e.Message);
            }

            return bSuccess;
        }
        #endregion

        #region private bool SyncTheClock(WtClock clock)
        /// <summary>
        /// Builds a ClockInfo for the clock's default port and converts the server's current local
        /// time into the clock's time zone. It sends that time with SyncClockTime, then reads the
        /// clock time back through WtClockMgr.GetClockTime. Success is decided only by that
        /// read-back, not by SyncClockTime's return value. A clock time zone missing from the
        /// loaded zones throws on the dictionary lookup, is logged, and gives false.
        /// </summary>
        private bool SyncTheClock(WtClock clock)
        {
            bool bSuccess = false;

            try
            {
                ClockInfo clockInfo = new ClockInfo();
                clockInfo.ClockType = clock.ClockType;
                clockInfo.IpAddress = clock.ClockIpAddress;
                clockInfo.Port = ClockUtils.GetDefaultClockPort(clock.ClockType);

                IDictionary<string, TimeZoneInfo.TimeZoneInformation> timeZones = TimeZoneInfo.GetStaticTimeZones();

                // Convert the current time into the clock time zone
                DateTime serverTime = TimeZoneInfo.ConvertTimeZoneToTimeZone(DateTime.Now, timeZones[TimeZoneInfo.LocalTimeZoneKey], timeZones[clock.ClockTimeZone]);
                // serverTime is taken before the sync. The seconds spent in SyncClockTime, which
                // can wait up to 60 one-second polls, and in the read-back all add to the
                // difference checked below.
                SyncClockTime(clockInfo, serverTime);

                // Make sure that we sync'd the clock time correctly
                WtClockMgr wcm = new WtClockMgr();
                DateTime clockTime = wcm.GetClockTime(clockInfo);
                // Example: serverTime 10:00 and a read-back of 10:03 give 3 minutes, a success. A
                // read-back of 09:54 gives -6, whose absolute value 6 fails. A clock time equal to
                // DateTime.MinValue fails regardless of the difference.
                TimeSpan DT = clockTime - serverTime;

                // Clock time is valid and less than 5 minutes difference
                if (clockTime > DateTime.MinValue && Math.Abs(DT.TotalMinutes) < 5)
                {
                    bSuccess = true;
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in SyncTheClock " + e.Message);
            }

            return bSuccess;
        }
        #endregion

        #region private void RunTheRules()
        /// <summary>
        /// Calls through this method run one at a time under the m_RuleClassIsRunning lock, and
        /// PunchDataRules always finishes ProcessNewPunches before WaspTimeRules starts. Any other
        /// code locking the same object waits for both to end.
        /// </summary>
        private void RunTheRules()
        {
            lock (m_RuleClassIsRunning)
            {
                // Run both of the rules classes now
                PunchDataRules pdr = new PunchDataRules();
                pdr.ProcessNewPunches();

                WaspTimeRules rules = new WaspTimeRules();
                rules.ProcessNewPunches();
            }
        }
        #endregion

        #region public bool DoDownloadClock(WtClock clock)
        /// <summary>
        /// Same pattern as DoSyncTheClock, but runs Worker_DownloadClock with the limit from
        /// "Timeout DownloadClock", also five minutes by default. The worker's boolean is used only
        /// when RunBackgroundTask returns true.
        /// </summary>
        public bool DoDownloadClock(WtClock clock)
        {
            bool bSuccess = false;

            try
            {
                // Get the clock timeout from the registry
                int defaultTimeout = 300000;
                int timeoutMilliseconds = WaspRegistry.GetRegistryValueAsInt(REGISTRY_KEY_O, "Timeout DownloadClock", defaultTimeout);

                WtTimeoutBackgroundWorker bw = new WtTimeoutBackgroundWorker();
                bw.ObjectParameter = clock;
                bw.Timeout = timeoutMilliseconds;
                bw.WorkToDo = Worker_DownloadClock;

                if (bw.RunBackgroundTask())
                {
                    bSuccess = ((bool)bw.ReturnObject);
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.err, e.Message);
            }

            return bSuccess;
        }
        #endregion

        #region public object Worker_DownloadClock(object o)
        /// <summary>
        /// Casts and hands off to DownloadClock; an argument that is not a WtClock is logged and
        /// gives false.
        /// </summary>
        public object Worker_DownloadClock(object o)
        {
            bool bSuccess = false;

            try
            {
                WtClock clock = (WtClock)o;
                bSuccess = DownloadClock(clock);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.err, e.Message);
            }

            return bSuccess;
        }
        #endregion

        #region private bool DownloadClock(WtClock clock)
        /// <summary>
        /// Reads all punches from the clock, tags them with the clock's time zone, and saves them
        /// with PersistPunchRecords. It clears them from the clock only after the save succeeded,
        /// so a failed save leaves the punches on the clock for a later try. In every case,
        /// exceptions included, the finally block writes the download time and final result to this
        /// clock's row. Unlike ProcessClocks, it does not run the rules.
        /// </summary>
        private bool DownloadClock(WtClock clock)
        {
            SqlConnection cn = null;
            SqlTransaction t = null;

            bool bSuccess = true;
            // Both flags start true, so a clock that returns no punches counts as a successful
            // download and is recorded as one.
            bool bDeleted = true;

            try
            {
                // Download one clock now
                WtClockMgr wcm = new WtClockMgr();
                wcm.WaspClockType = clock.ClockType;
                ClockPunchRecord[] cpr = wcm.GetPunchesFromClock(clock.ClockIpAddress, ClockUtils.GetDefaultClockPort(clock.ClockType));

                // Process all punches from the clock
                if (cpr != null && cpr.Length > 0)
                {
                    Log(WtLogLevel.debug, "ProcessClocks: GetPunchesFromClock retrieves " + cpr.Length.ToString() + " punches");

                    // Assign the timezone to the punch records
                    foreach (ClockPunchRecord cp in cpr)
                        cp.TimeZone = clock.ClockTimeZone;

                    // Insert all of the punches into the database
                    bSuccess = PersistPunchRecords(cpr);

                    if (bSuccess)
                    {
                        Log(WtLogLevel.debug, "ProcessClocks: PersistPunchRecords inserts all punches OK");

                        // Delete all of the punch records from the clock
                        bDeleted = wcm.DeletePunchesFromClock(clock.ClockIpAddress, ClockUtils.GetDefaultClockPort(clock.ClockType));
                        Log(WtLogLevel.debug, "ProcessClocks: DeletePunchesFromClock OK");
                    }
                    else
                    {
                        Log(WtLogLevel.debug, "ProcessClocks: PersistPunchRecords inserts all punches ERROR");

                        // Do not delete any records because we did not persist them to our server
                        bSuccess = false;
                    }
                }
                else
                {
                    Log(WtLogLevel.debug, "ProcessClocks: GetPunchesFromClock retrieves 0 punches");
                }

                // If we did not delete the punches from the clock then we do not want to process the punches
                if (!bDeleted || !bSuccess)
                {
                    bSuccess = false;
                }
            }
            catch (WtDbException e)
            {
                Log(WtLogLevel.err, e.ToString());
                bSuccess = false;
            }
            catch (SqlException e)
            {
                Log(WtLogLevel.err, e.ToString());
                bSuccess = false;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error Processing Clock: " + clock.ClockIpAddress + "\n" + e.ToString());
                bSuccess = false;
            }
            finally
            {
                // Get DB Connection
                cn = WtDbConnectionMgr.GetSqlConnection();
                t = cn.BeginTransaction();

                try
                {
                    // Update this clock
                    WtSqlUpdate update = new WtSqlUpdate();
                    update.AddColumnValue("clock_last_download", DateTime.Now);
                    // bSuccess is already final here and is also what the method returns.
                    update.AddColumnValue("clock_last_download_status", bSuccess);
                    update.SetTableName("clock");
                    update.AddWhereCriteria("clock_id", "=", clock.ClockId);
                    update.ExecuteSql(cn, t);

                    t.Commit();
                }
                catch (WtDbException e)
                {
                    Log(WtLogLevel.err, e.ToString());
                }
                catch (SqlException e)
                {
                    Log(WtLogLevel.err, e.ToString());
                }
                catch (Exception e)
                {
                    Log(WtLogLevel.err, e.ToString());
                    // Only this general catch rolls back; the two typed catches just log.
                    t.Rollback();
                }

                // Close DB Connection
                if (cn != null)
                {
                    cn.Close();
                }
            }

            return bSuccess;
        }
        #endregion

        #region private void ProcessClocks()
        /// <summary>
        /// Does nothing unless the polling flag in m_ServerProperties is set. Otherwise it reads
        /// every clock with clock_active_ind and clock_auto_poll both 1 and downloads and saves
        /// each clock's punches in turn. It runs the rules once at the end if any clock returned
        /// punches. m_bPolling is true while the clocks are processed, which is what IsPolling
        /// reports.
        /// </summary>
        private void ProcessClocks()
        {
            if (m_ServerProperties.bPollingClocks)
            {
                int nTotalPunches = 0;

                // Get the clocks we are to poll
                WtClock clock = new WtClock();
                clock.AddKeyField("clock_active_ind");
                clock.AddKeyField("clock_auto_poll");
                clock.ClockActiveInd = 1;
                clock.ClockAutoPoll = 1;
                // Called outside any try, so an exception here leaves the method before m_bPolling
                // is set.
                WtClock[] aClocks = clock.RetrieveArray();

                // Download all of the clocks
                WtClockMgr wcm = new WtClockMgr();

                m_bPolling = true;

                foreach (WtClock c in aClocks)
                {
                    // Declared per clock, so the finally closes only the connection opened for
                    // this clock's status update; it stays null on the other paths.
                    SqlConnection cn = null;

                    // Each clock has its own try, so one clock's failure is logged and the loop
                    // moves on to the next.
                    try
                    {
                        // Download one clock now
                        bool bSuccess = true;

                        wcm.WaspClockType = c.ClockType;
                        ClockPunchRecord[] cpr = wcm.GetPunchesFromClock(c.ClockIpAddress, ClockUtils.GetDefaultClockPort(c.ClockType));

                        // Process all punches from the clock
                        if (cpr != null && cpr.Length > 0)
                        {
                            Log(WtLogLevel.debug, "ProcessClocks: GetPunchesFromClock retrieves " + cpr.Length.ToString() + " punches");
                            // Counted before saving, so punches that failed to save still make the
                            // rules run. Example: three clocks returning 4, 0 and 2 punches give
                            // 6, and RunTheRules runs once.
                            nTotalPunches += cpr.Length;

                            // Assign the timezone to the punch records
                            foreach (ClockPunchRecord cp in cpr)
                                cp.TimeZone = c.ClockTimeZone;

                            // Insert all of the punches into the database
                            bSuccess = PersistPunchRecords(cpr);

                            if (bSuccess)
                            {
                                Log(WtLogLevel.debug, "ProcessClocks: PersistPunchRecords inserts all punches OK");

                                 // Delete all of the punch records from the clock
                                wcm.DeletePunchesFromClock(c.ClockIpAddress, ClockUtils.GetDefaultClockPort(c.ClockType));
                                Log(WtLogLevel.debug, "ProcessClocks: DeletePunchesFromClock inserts all punches OK");

                                // Get DB Connection
                                cn = WtDbConnectionMgr.GetSqlConnection();
                                SqlTransaction t = cn.BeginTransaction();

                                try
                                {
                                    // Record the time and status of this download
                                    WtSqlUpdate update = new WtSqlUpdate();
                                    update.AddColumnValue("clock_last_download", DateTime.Now);
                                    // bSuccess is always true on this path, so this method only
                                    // ever writes a true status.
                                    update.AddColumnValue("clock_last_download_status", bSuccess);
                                    update.SetTableName("clock");
                                    update.AddWhereCriteria("clock_id", "=", c.ClockId);
                                    update.ExecuteSql(cn, t);

                                    t.Commit();
                                }
                                catch (Exception)
                                {
                                    t.Rollback();
                                }
                            }
                            else
                            {
                                Log(WtLogLevel.debug, "ProcessClocks: PersistPunchRecords inserts all punches ERROR");
                            }
                        }
                        else
                        {
                            Log(WtLogLevel.debug, "ProcessClocks: GetPunchesFromClock retrieves 0 punches");
                        }
                    }
                    catch (Exception e)
                    {
                        Log(WtLogLevel.err, "Error Processing Clock: " + c.ClockIpAddress + "\n" + e.ToString());
                    }
                    finally
                    {
                        // Close DB Connection
                        if (cn != null)
                        {
                            cn.Close();
                        }
                    }
                }

                if (nTotalPunches > 0)
                {
                    RunTheRules();
                }

                m_bPolling = false;
            }
        }
        #endregion

        #region public void SetServerProperties(ServerProperties serverProperties)
        /// <summary>
        /// Writes the interval and the polling flag to the registry, then calls GetServerProperties
        /// to reload m_ServerProperties. The values read back from the registry, not the ones
        /// passed in, become the current settings.
        /// </summary>
        public void SetServerProperties(ServerProperties serverProperties)
        {
            WaspRegistry.SetRegistryValue(REGISTRY_KEY_O, READ_INTERVAL, serverProperties.nPunchReadIntervalMinutes);
            WaspRegistry.SetRegistryValue(REGISTRY_KEY_O, START_ON_REBOOT, serverProperties.bPollingClocks);

            GetServerProperties();
        }
        #endregion

        #region public ServerProperties GetServerProperties()
        public ServerProperties GetServerProperties()
        {
            // Set the Registry Settings
            m_ServerProperties.nPunchReadIntervalMinutes = WaspRegistry.GetRegistryValueAsInt(REGISTRY_KEY_O, READ_INTERVAL, 5);
            // Boolean.Parse accepts only "True" or "False", ignoring case and surrounding white
            // space, and throws on anything else. The missing-value default "False" leaves polling
            // off until it is enabled.
            m_ServerProperties.bPollingClocks = Boolean.Parse(WaspRegistry.GetRegistryValueAsString(REGISTRY_KEY_O, START_ON_REBOOT, "False"));

            return m_ServerProperties;
        }
        #endregion

        #region public bool IsPolling()
        public bool IsPolling()
        {
            // Set only by ProcessClocks; DownloadClock and the timed workers do not change it.
            return m_bPolling;
        }
        #endregion

        #region public void AddClockToPollingList(ClockInfo clockInfo)
        public void AddClockToPollingList(ClockInfo clockInfo)
        {
            // No duplicate check is made, so the same clock can be added more than once.
            // RemoveClockFromPollingList removes every copy.
            m_alClockIpAddress.Add(clockInfo);
        }
        #endregion

        #region public int RemoveClockFromPollingList(string sClockAddress)
        public int RemoveClockFromPollingList(string sClockAddress)
        {
            Trace.WriteLine(string.Format("EXE Stop collectin punches for {0}",sClockAddress));
            // Walks backwards so RemoveAt does not shift entries not yet checked. Example: for
            // list A, B, A and address "A", index 2 is removed, B at 1 is kept and index 0 is
            // removed, leaving B. The match is an ordinal string Equals, and the method returns 0
            // whatever was removed.
            for (int index = m_alClockIpAddress.Count - 1; index >= 0; index--)
            {
                ClockInfo clkIpAddr = (ClockInfo)m_alClockIpAddress[index];
                if (clkIpAddr.IpAddress.Equals(sClockAddress))
                {
                    m_alClockIpAddress.RemoveAt(index);
                }
            }
            return 0;
        }
        #endregion
        
        #region public void EnableClockPolling(bool bPoll)
        /// <summary>
        /// Sets the flag in m_ServerProperties, then SetServerProperties saves both fields to the
        /// registry and reloads them. ProcessClocks reads the flag at its start, so a run already
        /// in progress is not stopped.
        /// </summary>
        public void EnableClockPolling(bool bPoll)
        {
            Log(WtLogLevel.info, "Polling Set to: " + bPoll);
            m_ServerProperties.bPollingClocks = bPoll;
            SetServerProperties(m_ServerProperties);
        }
        #endregion

         #region RRRRRR   III
         //......................................................
         public DateTime GetClockTime(ClockInfo clockInfo)
         {
             // Queues a GetClockTime request on the shared clsClockComm.ReqInQue, then polls
             // ProcDone once a second, at most 60 times, so the caller waits up to about a minute.
             // outClockTime is returned whether or not ProcDone reported completion, and also
             // after an exception, so the caller gets whatever value the request holds then.
             int nSleepCounter = 0;

             ClockCommRequest req = new ClockCommRequest();
             try
             {
                 req.inCommType   = TranxType.GetClockTime;
                 req.inSourceClock= clockInfo;
                 req.inMachineName = System.Environment.MachineName;
                 req.inSubmitTime = DateTime.Now.Ticks;
                 // Locking the queue object keeps this Add from running at the same time as other
                 // code that locks ReqInQue.
                 lock (clsClockComm.ReqInQue)
                 {
                     clsClockComm.ReqInQue.Add(req);
                 }
                 // req is passed by ref, so ProcDone can replace the local request; the out field
                 // is read from req after the loop.
                 while (!clsClockComm.ProcDone(ref req) && (nSleepCounter < 60))
                 {
                     nSleepCounter++;
                     System.Threading.Thread.Sleep(1*1000);
                 }

             }
             catch(Exception e)
             {
                 Log(WtLogLevel.err, e.ToString());
             }

             return req.outClockTime;
         }
         //......................................................
         public int SyncClockTime(ClockInfo clockInfo, DateTime dtDateTime)
         {
             // Same queue-and-poll pattern as GetClockTime, carrying the new time in inNewDateTime
             // and returning outSyncClockTime. SyncTheClock ignores this value and checks the
             // clock's time itself.
             int nSleepCounter = 0;

             ClockCommRequest req = new ClockCommRequest();
             try
             {
                 req.inCommType = TranxType.SyncClockTime;
                 req.inSourceClock = clockInfo;
                 req.inMachineName = System.Environment.MachineName;
                 req.inSubmitTime = DateTime.Now.Ticks;
                 req.inNewDateTime = dtDateTime;
                 lock (clsClockComm.ReqInQue)
                 {
                     clsClockComm.ReqInQue.Add(req);
                 }
                 while (!clsClockComm.ProcDone(ref req) && (nSleepCounter < 60))
                 {
                     nSleepCounter++;
                     System.Threading.Thread.Sleep(1 * 1000);
                 }

             }
             catch (Exception e)
             {
                 Log(WtLogLevel.err, e.ToString());
             }

             return req.outSyncClockTime;
         }
        //......................................................
        public void ResetClockToDefault(ClockInfo clockInfo, string sIPAddress)
        {
            // Same queue-and-poll pattern, carrying inNewIPAddress, but it returns nothing.
            // Callers cannot tell whether the reset finished or the 60 polls ran out.
            int nSleepCounter = 0;

            ClockCommRequest req = new ClockCommRequest();
            try
            {
                req.inCommType = TranxType.ResetClockToDefault;
                req.inNewIPAddress = sIPAddress;
                req.inSourceClock = clockInfo;
                lock (clsClockComm.ReqInQue)
                {
                    clsClockComm.ReqInQue.Add(req);
                }
                while (!clsClockComm.ProcDone(ref req) && (nSleepCounter < 60))
                {
                    nSleepCounter++;
                    System.Threading.Thread.Sleep(1 * 1000);
                }

            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, e.ToString());
            }
        } 
        //......................................................
        public bool SetAMPMformat(ClockInfo clockInfo, bool is24HR)
        {
            // retval becomes true once the wait loop ends, whether ProcDone reported completion or
            // the 60 polls ran out. Only an exception while queuing or polling leaves it false.
            bool retval = false;            
            
            int nSleepCounter = 0;
            ClockCommRequest req = new ClockCommRequest();
            try
            {
                req.inCommType = TranxType.setAMPM;
                req.inSourceClock = clockInfo;
                req.inMachineName = System.Environment.MachineName;
                req.inSubmitTime = DateTime.Now.Ticks;
                req.inIs24HR = is24HR;
                lock (clsClockComm.ReqInQue)
                {
                    clsClockComm.ReqInQue.Add(req);
                }
                while (!clsClockComm.ProcDone(ref req) && (nSleepCounter < 60))
                {
                    nSleepCounter++;
                    System.Threading.Thread.Sleep(1 * 1000);
                }
                retval = true;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, e.ToString());
            }
            return retval;
        }
        //....................................
        public bool RI_SetClockAlgorithm(ClockInfo clockInfo, string sNewFPalgVersion)
        {
            // Same pattern as SetAMPMformat, carrying inFPalgVersion. True means the wait ended
            // without an exception, not that the clock confirmed the change.
            bool retval = false;
            int nSleepCounter = 0;

            ClockCommRequest req = new ClockCommRequest();
            try
            {
                req.inCommType = TranxType.UpdateFPalgorithm;
                req.inSourceClock = clockInfo;
                req.inMachineName = System.Environment.MachineName;
                req.inSubmitTime = DateTime.Now.Ticks;
                req.inFPalgVersion = sNewFPalgVersion;
                
                lock (clsClockComm.ReqInQue)
                {
                    clsClockComm.ReqInQue.Add(req);
                }
                while (!clsClockComm.ProcDone(ref req) && (nSleepCounter < 60))
                {
                    nSleepCounter++;
                    System.Threading.Thread.Sleep(1 * 1000);
                }
                retval = true;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, e.ToString());
            }
            return retval;
        }  
        //....................................
        public bool Start_Reboot(ClockInfo clockInfo, string ipAddress)
        {
            // Same pattern, carrying the address in inIpAddress. As with SetAMPMformat, true only
            // means the wait ended without an exception.
            bool bRetVal = false;
            int nSleepCounter = 0;

            ClockCommRequest req = new ClockCommRequest();
            try
            {
                req.inCommType      = TranxType.rebootClock;
                req.inSourceClock   = clockInfo;
                req.inMachineName   = System.Environment.MachineName;
                req.inSubmitTime    = DateTime.Now.Ticks;
                req.inIpAddress     = ipAddress;
                lock (clsClockComm.ReqInQue)
                {
                    clsClockComm.ReqInQue.Add(req);
                }
                while (!clsClockComm.ProcDone(ref req) && (nSleepCounter < 60))
                {
                    nSleepCounter++;
                    System.Threading.Thread.Sleep(1 * 1000);
                }
                bRetVal = true;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, e.ToString());
            }

            return bRetVal;
        }
        //....................................
        public int RI_SetIpAddress(ClockInfo clockInfo, string sNewIpAddress)
        {
            // Same queue-and-poll pattern, returning outSetIpAddress. After the 60 polls run out
            // or an exception, that is whatever the request holds at that point.
            int nSleepCounter = 0;

            ClockCommRequest req = new ClockCommRequest();
            try
            {
                req.inCommType       = TranxType.SetIPAddress;              
                req.inSourceClock    = clockInfo;
                req.inMachineName    = System.Environment.MachineName;
                req.inSubmitTime     = DateTime.Now.Ticks;
                req.inNewIPAddress   = sNewIpAddress;

                lock (clsClockComm.ReqInQue)
                {
                    clsClockComm.ReqInQue.Add(req);
                }            
                while (!clsClockComm.ProcDone(ref req) && (nSleepCounter < 60))
                {
                    nSleepCounter++;
                    System.Threading.Thread.Sleep(1 * 1000);
                }
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, e.ToString());
            }
            return req.outSetIpAddress;
        }
        #endregion

    }
    #endregion
}
