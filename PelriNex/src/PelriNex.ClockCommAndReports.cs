/*
 * Runs clock communication requests and scheduled reports for the service. ClockComm wraps each
 * clock operation in its own method: the method makes a fresh WtClockMgr, copies the result into
 * an out field of the ClockCommRequest and logs any exception. Finished requests sit in OutQue
 * until ProcDone matches and removes them. Punch collection also saves the punches and writes the
 * clock's last-download status to the clock table. DoScheduledReport runs Worker_ScheduledReport
 * under a timeout; the worker writes an XML settings file, starts an external report creator,
 * waits for it, then may email the exported file and delete old temporary files.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Reflection;
using Microsoft.Win32;
using System.Runtime.Remoting;
using System.IO;
using System.Data.SqlClient;
using System.Runtime.Remoting.Lifetime;
using System.Drawing.Printing;

using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.Clocks;
using Pelmevia.Utility.Email;
using Pelmevia.JobCostingCommon;

using System.Xml;
using System.Text;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.AccessControl;

namespace PelriNex
{
    public partial class PelriNex : System.ServiceProcess.ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
    {
        /// <summary>
        /// Shared across all instances: GetPunchesFromClock sets it at its start and clears it in
        /// its finally block, so it is true only while a punch download is running.
        /// </summary>
        private static bool m_bPolling = false;

        #region ClockComm Async Delegates and Data Structures
        public partial class ClockComm
        {
            public ClockComm() { }

            /// <summary>
            /// The run flag and transaction type start as not running and NoAction; this file's
            /// methods never change them.
            /// </summary>
            public bool m_bRunning = false;
            public TranxType m_TranxType = TranxType.NoAction;
            /// <summary>
            /// Two untyped ArrayLists of requests; OutQue holds finished ClockCommRequest objects
            /// that ProcDone looks up and removes.
            /// </summary>
            public ArrayList ReqInQue = new ArrayList();
            public ArrayList OutQue = new ArrayList();

            /// <summary>
            /// Finds the finished request that matches the caller's request and hands it back
            /// through the ref parameter. A match needs equal comm type, machine name and submit
            /// time. Source clocks must also be equal, or both be null. On a match the queued
            /// object replaces the caller's, so the caller gets its out fields, and it is dropped
            /// from OutQue.
            /// </summary>
            public bool ProcDone(ref ClockCommRequest request)
            {
                // Assumption: we can't be adding to the OutQue.
                if (OutQue.Count == 0)
                {
                    // no point in checking further.
                    return false;
                }

                // The Count check above runs without the lock; the scan and the removal run under
                // a lock on the list, so writers that lock the same object can't change it
                // mid-scan.
                lock (OutQue)
                {
                    for (int i = 0; i < OutQue.Count; i++)
                    {
                        // Writes the queue length to the console once per loop pass, not once per
                        // call.
                        System.Console.WriteLine("Que length: " + OutQue.Count.ToString());
                        ClockCommRequest tryRequest;
                        tryRequest = (ClockCommRequest)OutQue[i];
                        // A request with no source clock, such as a clock search, matches only a
                        // caller request that also has none, so a null clock is never compared
                        // with Equals.
                        if (tryRequest.inSourceClock == null)
                        {
                            if (tryRequest.inCommType.Equals(request.inCommType) &&
                                request.inSourceClock == null &&
                                tryRequest.inMachineName.Equals(request.inMachineName) &&
                                tryRequest.inSubmitTime.Equals(request.inSubmitTime))
                            {
                                request = tryRequest;
                                // Removing the item during the for loop is safe only because the
                                // method returns at once.
                                OutQue.Remove(tryRequest);
                                return true;
                            }
                        }
                        else
                        {
                            if (tryRequest.inCommType.Equals(request.inCommType) &&
                                tryRequest.inSourceClock.Equals(request.inSourceClock) &&
                                tryRequest.inMachineName.Equals(request.inMachineName) &&
                                tryRequest.inSubmitTime.Equals(request.inSubmitTime))
                            {
                                request = tryRequest;
                                OutQue.Remove(tryRequest);
                                return true;
                            }
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Reads the clock's current time into outClockTime; on any exception the error is
            /// logged and outClockTime keeps its earlier value.
            /// </summary>
            private void GetClockTime(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outClockTime =
                        m_ClockMgr.GetClockTime(proc.inSourceClock);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }

            /// <summary>
            /// Sync the clock time with the PC where the WaspTime Service is
            /// running. The PC's clock is the master.
            /// </summary>
            /// <param name="proc"></param>
            public void SyncClockTime(ClockCommRequest proc)
            {
                try
                {
                    // Like every wrapper here, builds a new WtClockMgr per call, so no
                    // clock-manager state carries over between requests.
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outSyncClockTime =
                        m_ClockMgr.SyncClockTime(proc.inSourceClock, proc.inNewDateTime);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }

            /// <summary>
            /// Set a new IP address on the clock.
            /// </summary>
            /// <param name="proc"></param>
            public void SetIpAddress(ClockCommRequest proc)
            {
                try
                {
                    // If the call throws, outSetIpAddress is left unset and the exception only
                    // goes to the log.
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outSetIpAddress =
                        m_ClockMgr.SetIpAddress(proc.inSourceClock,
                                                proc.inNewIPAddress);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }

            /// <summary>
            /// Pushes inNewTimeFormat to the source clock and stores the result in
            /// outSetTimeFormat; failures are logged, not rethrown.
            /// </summary>
            public void SetTimeFormat(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outSetTimeFormat =
                        m_ClockMgr.SetTimeFormat(proc.inSourceClock, proc.inNewTimeFormat);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }

            /// <summary>
            /// Looks up the clock type from the source clock's IP address and port only, not from
            /// the whole clock object. A null inSourceClock throws inside the try and is logged.
            /// </summary>
            public void DetermineClockType(ClockCommRequest proc)
            {
                try
                {
                    PelriNex.Log(WtLogLevel.Debug, "DetermineClockType ClockCommRequest");
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outDetermineClockType = m_ClockMgr.DetermineClockType(proc.inSourceClock.IpAddress, proc.inSourceClock.Port);
                    PelriNex.Log(WtLogLevel.Debug, "DetermineClockType ClockCommRequest end");
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
                PelriNex.Log(WtLogLevel.Debug, "DetermineClockType ClockCommRequest end");
            }

            /// <summary>
            /// Start collecting punches from the clock in real time.
            /// </summary>
            /// <param name="proc"></param>
            public void StartRealtimePunchCollection(ClockCommRequest proc)
            {
                try
                {
                    // Starts realtime collection with the clock's IP address and port; the result
                    // lands in outStartRealtimePunchCollection.
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outStartRealtimePunchCollection =
                        m_ClockMgr.StartRealtimePunchCollection(proc.inSourceClock.IpAddress, proc.inSourceClock.Port);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Get the clock's current fingerprint alg version and compare it to the current version on the server.
            /// </summary>
            /// <param name="proc"></param>
            public void CheckUpdateFPAlgAction(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    // Passes the server's algorithm version to SetFpVersion; whatever version it
                    // returns replaces the request's outFPalgVersion.
                    proc.outFPalgVersion = m_ClockMgr.SetFpVersion(proc.inSourceClock, proc.inFPalgVersion);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Sends the reboot to the source clock together with inIpAddress; outRebootSuccess
            /// stays unchanged if an exception is logged.
            /// </summary>
            public void rebootClock(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outRebootSuccess = m_ClockMgr.rebootClock(proc.inSourceClock, proc.inIpAddress);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Clears the clock's supervisor log; the result goes to outClearSuperLog.
            /// </summary>
            private void ClearSuperLog(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outClearSuperLog = m_ClockMgr.clearSuperlog(proc.inSourceClock);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Has no try block, unlike the other wrappers, so any exception from the clock manager
            /// reaches the caller.
            /// </summary>
            private void setAmPmService(ClockCommRequest proc)
            {
                WtClockMgr m_ClockMgr = new WtClockMgr();
                proc.outIs24HR = m_ClockMgr.pushAMPMvalueToDevice(proc.inSourceClock, proc.inIs24HR);
            }

            /// <summary>
            /// Stamps the clock row with the current time and a status flag in one transaction:
            /// true for a download that found no punches, false for a failed connection. Getting
            /// the connection and starting the transaction happen before the try, so an exception
            /// there reaches the caller. A failed update is rolled back and logged at Debug level
            /// only.
            /// </summary>
            private void forceUpdateLastDownloadStatus(int inClockId, bool exceptionOrNoPunches)
            {
                SqlConnection dbConn = null;
                SqlTransaction tranx = null;

                dbConn = WtDbConnectionMgr.GetSqlConnection();
                tranx = dbConn.BeginTransaction();

                try
                {
                    WtSqlUpdate clock_update = new WtSqlUpdate();
                    clock_update.AddColumnValue("clock_last_download", System.DateTime.Now);
                    clock_update.AddColumnValue("clock_last_download_status", exceptionOrNoPunches);
                    clock_update.SetTableName("clock");
                    clock_update.AddWhereCriteria("clock_id", "=", inClockId);
                    clock_update.ExecuteSql(dbConn, tranx);

                    tranx.Commit();
                }
                catch (Exception)
                {
                    // The message choice uses the flag passed in: false logs the
                    // failed-communication text, true the successful one.
                    tranx.Rollback();
                    if(!exceptionOrNoPunches)
                        PelriNex.Log(WtLogLevel.Debug, "ClockComm..forceUpdateLastDownloadStatus() failed sql update query to notify wasptime that clock comm has FAILED for a clock.");
                    else
                        PelriNex.Log(WtLogLevel.Debug, "ClockComm..forceUpdateLastDownloadStatus() failed sql update query to notify wasptime that clock comm was SUCCESSFUL for a clock.");
                }
                finally
                {
                    // The finally closes the connection whether the update committed or rolled
                    // back.
                    if (dbConn != null)
                        dbConn.Close();
                }
            }
            /// <summary>
            /// Downloads punches from one clock, saves them, deletes them from the device and
            /// records the outcome on the clock row. Empty and failed reads each get their own
            /// status path. The count and the records always end up in outGetPunchesFromClock and
            /// outClockPunchRecord; the count is zero when nothing could be read.
            /// </summary>
            public void GetPunchesFromClock(ClockCommRequest proc)
            {
                try
                {
                    PelriNex.Log(WtLogLevel.Debug, "ClockComm..GetPunchesFromClock..start");
                    PelriNex.m_bPolling = true;

                    // Locks the request object for the whole download, so threads that lock the
                    // same request wait until its out fields are filled.
                    lock (proc)
                    {
                        WtClockMgr m_ClockMgr = new WtClockMgr();
                        // Sets the clock type on the manager before the download so it uses the
                        // right protocol for this clock.
                        m_ClockMgr.WaspClockType = proc.inSourceClock.ClockType;
                        PelriNex.Log(WtLogLevel.Debug, "ClockComm..GetPunchesFromClock.. prior to calling");
                        ClockPunchRecord[] realRecords = null;
                        try
                        {
                            realRecords = m_ClockMgr.GetPunchesFromClock(proc.inSourceClock.IpAddress, proc.inSourceClock.Port);
                        }
                        catch (Exception exc)
                        {
                            // Only an exception whose message contains the connect-failure text
                            // writes a false status; other download errors leave realRecords null
                            // and the clock row untouched.
                            if (exc.Message.Contains("Connect to clock failed"))
                                forceUpdateLastDownloadStatus(proc.inClockId, false);
                        }
                        PelriNex.Log(WtLogLevel.Debug, "ClockComm..GetPunchesFromClock.. after calling");

                        if (realRecords != null && realRecords.Length > 0)
                        {
                            PelriNex.Log(WtLogLevel.Debug, "ClockComm..GetPunchesFromClock returns: " + realRecords.Length.ToString());

                            foreach (ClockPunchRecord rec in realRecords)
                            {
                                // Each record gets the clock's configured time zone before saving,
                                // so punches from clocks in different zones are stored with their
                                // own zone.
                                rec.TimeZone = proc.inClockTimeZone;
                            }

                            bool persisted = true;

                            PelriNex.Log(WtLogLevel.Debug, "ClockComm..Set Time Zone..: " + proc.inClockTimeZone);

                            PelriNex.Log(WtLogLevel.Debug, "ClockComm..PersistPunchRecords..start");
                            // The flag is set to true only to be overwritten here; everything
                            // after depends on what PersistPunchRecords returns.
                            persisted = PersistPunchRecords(realRecords);
                            PelriNex.Log(WtLogLevel.Debug, "ClockComm..PersistPunchRecords..end");

                            // Punches are deleted from the clock only after they were saved; if
                            // saving fails they stay on the device and the row gets no new status.
                            if (persisted)
                            {
                                PelriNex.Log(WtLogLevel.Debug, "ClockComm..DeletePunchesFromClock..start");
                                m_ClockMgr.DeletePunchesFromClock(proc.inSourceClock.IpAddress, proc.inSourceClock.Port);
                                PelriNex.Log(WtLogLevel.Debug, "ClockComm..DeletePunchesFromClock..end");

                                SqlConnection dbConn = null;
                                SqlTransaction tranx = null;

                                dbConn = WtDbConnectionMgr.GetSqlConnection();
                                tranx = dbConn.BeginTransaction();

                                try
                                {
                                    WtSqlUpdate clock_update = new WtSqlUpdate();
                                    clock_update.AddColumnValue("clock_last_download", System.DateTime.Now);
                                    // Writes true here, because this branch only runs when
                                    // persisted is true.
                                    clock_update.AddColumnValue("clock_last_download_status", persisted);
                                    clock_update.SetTableName("clock");
                                    clock_update.AddWhereCriteria("clock_id", "=", proc.inClockId);
                                    clock_update.ExecuteSql(dbConn, tranx);

                                    tranx.Commit();
                                }
                                catch (Exception dbEx)
                                {
                                    // A failed status update is rolled back silently; the punches
                                    // are already saved and deleted from the clock at this point.
                                    tranx.Rollback();
                                }
                                finally
                                {
                                    if (dbConn != null)
                                        dbConn.Close();
                                }
                            }
                        }
                        else
                        {
                            // An empty but non-null array means the clock answered with no
                            // punches, which counts as success; null means the read failed and was
                            // handled above.
                            if (realRecords != null)
                                forceUpdateLastDownloadStatus(proc.inClockId, true);

                            PelriNex.Log(WtLogLevel.Debug, "ClockComm..GetPunchesFromClock returns 0.");
                        }
                        // Example: three records give an outGetPunchesFromClock of 3, while a null
                        // read gives 0 with outClockPunchRecord left null.
                        proc.outGetPunchesFromClock = realRecords != null ? realRecords.Length : 0;
                        proc.outClockPunchRecord = realRecords;
                    }
                    PelriNex.Log(WtLogLevel.Debug, "ClockComm..GetPunchesFromClock..end");
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
                finally
                {
                    // Cleared in finally, so the polling flag drops even when saving or deleting
                    // throws.
                    PelriNex.m_bPolling = false;
                }
            }
            /// <summary>
            /// Reads the clock's user list into outGetUserList.
            /// </summary>
            public void GetUserList(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outGetUserList =
                        m_ClockMgr.GetUserList(proc.inSourceClock);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Copies the fingerprints of the users in inUserList from the source clock to the
            /// destination clock; the result goes to outTransferFingerPrints.
            /// </summary>
            public void TransferFingerPrints(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outTransferFingerPrints =
                        m_ClockMgr.TransferFingerPrints(proc.inSourceClock,
                            proc.inDestClock, proc.inUserList);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Resets the clock with inNewIPAddress and records no result on the request, so
            /// callers can't tell success from a logged failure.
            /// </summary>
            public void ResetClockToDefault(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    m_ClockMgr.ResetClockToDefault(proc.inSourceClock,
                        proc.inNewIPAddress);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Saves the clock's fingerprints through the manager and stores its result in
            /// outSaveFingerPrints.
            /// </summary>
            public void SaveFingerPrints(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outSaveFingerPrints =
                        m_ClockMgr.SaveFingerPrints(proc.inSourceClock);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Restores fingerprints to the source clock; the result goes to
            /// outRestoreFingerPrints.
            /// </summary>
            public void RestoreFingerPrints(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outRestoreFingerPrints =
                        m_ClockMgr.RestoreFingerPrints(proc.inSourceClock);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Asks the manager about inPropertySupported without any clock, so the answer does not
            /// depend on inSourceClock.
            /// </summary>
            public void IsPropertySupported(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outPropertySupported =
                        m_ClockMgr.IsPropertySupported(proc.inPropertySupported);
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
            /// <summary>
            /// Scans for clocks and needs no source clock; the count written to the console throws
            /// into the catch if the search returns null.
            /// </summary>
            public void SearchForClocks(ClockCommRequest proc)
            {
                try
                {
                    WtClockMgr m_ClockMgr = new WtClockMgr();
                    proc.outClockList =
                        m_ClockMgr.SearchForClocks();
                    Console.WriteLine("SearchForClocks returns: " + proc.outClockList.Count.ToString());
                }
                catch (Exception exc)
                {
                    PelriNex.Log(WtLogLevel.Error, exc.ToString());
                }
            }
        }
        #endregion ClockComm Async Data Structures

        #region Service static members
        /// <summary>
        /// Static members below are shared by every instance of the service class in the process.
        /// </summary>
        private static PelriNex.ClockComm clsClockComm = null;
        private static string m_RuleClassIsRunning = "";
        // We don't want two different instances of the PelriNex to be
        // talking to a clock at the same time. To prevent this, share each
        // IP address among the instantiations of the PelriNex class.
        private static ArrayList m_alClockIpAddress = new ArrayList();
        /// <summary>
        /// Created once at type load and shared by all instances.
        /// </summary>
        private static ServerProperties m_ServerProperties = new ServerProperties();
        private static WtThreadPool m_ServiceThreadSupervisor = null;

        //smtp admin members
        private static WtSMTPConfig m_SMTPConfiguration = new WtSMTPConfig();
        private static WtSMTPMail m_SMTPMailSender = new WtSMTPMail();

        /// <summary>
        /// Made once with the constructor argument shown; every instance uses this same policy
        /// object.
        /// </summary>
        private static WaspPasswordPolicy m_PasswordPolicy = new WaspPasswordPolicy(-99);

        private static Boolean m_bExitOnError = true;
        #endregion Service static members

        #region Scheduled Reports
        /// <summary>
        /// Returns 0 when reports are not in the feature set, 1 when the worker fails to finish or
        /// throws, and otherwise the worker's own code. The worker returns 0 on success, 1 on error
        /// and 2 when the trigger says not to run.
        /// </summary>
        public int DoScheduledReport(WtSchedules sch)
        {
            int result = 1;
            try
            {
                // Key level 1 skips the report and returns 0, the same value the worker returns on
                // success.
                if (Members.KeyLevel == 1)
                {
                    WaspLogger.Log(WtLogLevel.Debug, "Scheduled Report will not run because it is not in the feature set.");
                    return 0;
                }

                int timeoutMinutes = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt(REGISTRY_KEY_O, "Report Timeout", 10);
                // Gives the worker one minute more than the report creator's limit. Example: the
                // default of 10 minutes gives (10 + 1) * 60 * 1000 = 660000 ms, so the worker's
                // own wait for the external process can run out first.
                int workerTimeout = (timeoutMinutes + 1) * 60 * 1000;

                WtTimeoutBackgroundWorker worker = new WtTimeoutBackgroundWorker();
                worker.ObjectParameter = sch;
                worker.Timeout = workerTimeout;
                worker.WorkToDo = new WtTimeoutBackgroundWorker_Delegate(Worker_ScheduledReport);

                WaspLogger.Log(WtLogLevel.Info, "DoScheduledReport .. about to call the background task");
                // Only a finished task's ReturnObject is used; on a timeout or failure the result
                // stays 1.
                if (worker.RunBackgroundTask())
                {
                    result = (int)worker.ReturnObject;
                }
            }
            catch (Exception exc)
            {
                WaspLogger.Log(WtLogLevel.Error, "DoScheduledReport error: " + exc.ToString());
            }
            return result;
        }

        /// <summary>
        /// Runs one report schedule: checks the report, its files and its trigger, writes the
        /// settings XML, runs the report creator and then emails the export if set. The schedule's
        /// ClockId field is used as the report id. The return value follows DoScheduledReport's
        /// codes, and a report id that isn't found returns 0.
        /// </summary>
        public object Worker_ScheduledReport(object o)
        {
            WaspLogger.Log(WtLogLevel.Info, "Processing Report Schedule.. ");
            int result = 0;
            WtSchedules schedule = (WtSchedules)o;

            WtReports report = new WtReports();
            report.AddKeyField("report_id");
            report.ReportId = schedule.ClockId;
            if (report.Retrieve())
            {
                // Reads the "Path" value, with an empty default, and adds the Reports subfolder to
                // it.
                string reportsPath = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString("", "Path", "");
                reportsPath += "\\Reports\\";

                string reportFile = report.ReportFilename;
                // Report ids of 300 or below are looked up under the Reports folder; higher ids
                // use ReportFilename exactly as stored.
                if (report.ReportId <= 300)
                {
                    reportFile = reportsPath + report.ReportFilename;
                }

                FileInfo reportInfo = new FileInfo(reportFile);
                if (!reportInfo.Exists)
                {
                    WaspLogger.Log(WtLogLevel.Error, "Report File does not exist (first try). " + reportInfo.FullName);
                    // The fallback tries the stored file name by itself, so a full path stored for
                    // a low report id still resolves.
                    reportInfo = new FileInfo(report.ReportFilename);
                    reportFile = report.ReportFilename;
                }
                if (!reportInfo.Exists)
                {
                    WaspLogger.Log(WtLogLevel.Error, "Report File does not exist (second try). " + reportInfo.FullName);
                    return 1;
                }

                // Expects the report creator executable next to the running assembly; the
                // separator is added only when the directory path lacks one.
                string creatorPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (creatorPath[creatorPath.Length - 1] != Path.DirectorySeparatorChar)
                {
                    creatorPath += Path.DirectorySeparatorChar;
                }
                creatorPath += "WaspReportCreator.exe";
                if (!File.Exists(creatorPath))
                {
                    WaspLogger.Log(WtLogLevel.Error, "Cannot find WaspReportCreator.exe: " + creatorPath);
                    return 1;
                }

                string scheduledReportsDir = GetScheduledReportsDirectory();

                ReportEngineRules rules = new ReportEngineRules();
                List<WtReportScheduleParameters> scheduleParams = new List<WtReportScheduleParameters>();
                // Loads the schedule's stored parameters and report settings; the dynamic
                // parameters are then computed into ReportParams before the trigger reads them.
                ScheduledReport scheduledReport = ReportHelper.GetReportScheduleParameters(schedule.ScheduleId, schedule.ClockId, ref scheduleParams);
                rules.ComputeDynamicParameters(schedule.ClockId, scheduledReport.ReportParams, scheduleParams);
                // A false trigger returns 2 before any file is written or process started.
                if (!rules.CheckTrigger(scheduledReport.Trigger, scheduledReport.ReportParams))
                {
                    WaspLogger.Log(WtLogLevel.Info, string.Format("Scheduled Report '{0}' will not run at this time because the trigger returned false.", schedule.Description));
                    return 2;
                }

                DateTime now = DateTime.Now;
                // Adds the year, month and day separated by underscores, then the hour, minute,
                // second and millisecond joined with no padding or separator; the settings and
                // export files share this base name.
                string baseName = Path.GetFileNameWithoutExtension(reportFile) +
                    string.Format("_{0}_{1}_{2}_{3}{4}{5}{6}", now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, now.Millisecond);
                string settingsFile = scheduledReportsDir + baseName + ".xml";
                string exportFile = scheduledReportsDir + baseName + "." + scheduledReport.ExportType;

                // Encoding.Default writes the XML in the system's ANSI code page; the using block
                // closes the file before the report creator starts and reads it.
                using (XmlTextWriter writer = new XmlTextWriter(settingsFile, Encoding.Default))
                {
                    writer.Formatting = Formatting.Indented;
                    writer.WriteStartDocument();
                    writer.WriteStartElement("WaspReport");

                    writer.WriteStartElement("ReportInfo");
                    writer.WriteElementString("ReportFileName", reportFile);
                    writer.WriteElementString("ShouldExportReport", scheduledReport.EmailReport.ToString());
                    writer.WriteElementString("ExportName", exportFile);
                    writer.WriteElementString("ExportFormatType", scheduledReport.ExportType);
                    writer.WriteElementString("ShouldPrintReport", scheduledReport.PrintReport.ToString());
                    writer.WriteElementString("PrinterName", scheduledReport.PrinterName);
                    writer.WriteElementString("PrintCopies", scheduledReport.PrintCopies.ToString());
                    writer.WriteEndElement();

                    writer.WriteStartElement("ConnectionInfo");
                    writer.WriteElementString("Server", WaspMembers.DatabaseServer);
                    writer.WriteElementString("Database", WaspMembers.DatabaseName);
                    writer.WriteElementString("User", WaspMembers.DatabaseLogin);
                    // The database password goes into the file only in the form returned by
                    // WaspCrypt.Encrypt.
                    writer.WriteElementString("Password", WaspCrypt.Encrypt(WaspMembers.DatabasePassword));
                    writer.WriteEndElement();

                    writer.WriteStartElement("Parameters");
                    // Each report parameter becomes a Parameter element with its name and value as
                    // attributes.
                    foreach (DictionaryEntry param in scheduledReport.ReportParams)
                    {
                        writer.WriteStartElement("Parameter");
                        writer.WriteAttributeString("ParamName", param.Key.ToString());
                        writer.WriteAttributeString("ParamValue", param.Value.ToString());
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }

                // Passes the settings path in quotes so a path with spaces arrives as one
                // argument.
                Process creatorProcess = Process.Start(new ProcessStartInfo
                {
                    CreateNoWindow = true,
                    FileName = creatorPath,
                    Arguments = "\"" + settingsFile + "\"",
                    UseShellExecute = true
                });
                WaspLogger.Log(WtLogLevel.Info, "Processing Report Schedule.. just started external process, going to sleep to wait for it. Check WaspReportCreator.log for more details on external process.");

                // Reads the same timeout value as DoScheduledReport, with the same default of 10
                // minutes.
                int maxMinutes = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt(REGISTRY_KEY_O, "Report Timeout", 10);
                TimeSpan maxRunTime = new TimeSpan(0, maxMinutes, 0);
                long lastExportSize = 0;

                // Checks the process every 10 seconds. The export's size is measured only when the
                // report is emailed; otherwise it stays 0, so the process is killed at the first
                // check past the limit.
                while (!creatorProcess.HasExited)
                {
                    long exportSize = 0;
                    if (scheduledReport.EmailReport && File.Exists(exportFile))
                    {
                        FileInfo exportInfo = new FileInfo(exportFile);
                        exportSize = exportInfo.Length;
                    }

                    // Example: with a 10-minute limit, an export that grew from 5000 to 8000 bytes
                    // since the last check keeps the wait going; an unchanged or missing file
                    // leads to Kill and a result of 1.
                    if (DateTime.Now - creatorProcess.StartTime > maxRunTime)
                    {
                        try
                        {
                            // keep waiting while the exported file is still growing
                            if (exportSize == 0 || exportSize == lastExportSize)
                            {
                                WaspLogger.Log(WtLogLevel.Info, "Processing Report Schedule.. the external process exceeded the max time allowed to run. Terminating..");
                                creatorProcess.Kill();
                                result = 1;
                                break;
                            }
                        }
                        catch (Exception exc)
                        {
                            WaspLogger.Log(WtLogLevel.Error, "Processing Report Schedule.. error trying to kill WaspReportCreator process: " + exc.ToString());
                            result = 1;
                            break;
                        }
                    }

                    // Stores this check's size so the next check can tell whether the export is
                    // still growing.
                    lastExportSize = exportSize;
                    WaspLogger.Log(WtLogLevel.Debug, "Processing Report Schedule.. external process still not finished, sleeping again.");
                    Thread.Sleep(10000);
                }

                // Any positive exit code marks the run failed, but the email step below still runs
                // if the export file exists.
                if (creatorProcess.ExitCode > 0)
                {
                    WaspLogger.Log(WtLogLevel.Error, "Processing Report Schedule.. WaspReportCreator exited with an error code. Check WaspReportCreator.log for more details.");
                    result = 1;
                }
                WaspLogger.Log(WtLogLevel.Info, "Processing Report Schedule.. woke up");

                if (scheduledReport.EmailReport)
                {
                    bool found = false;
                    WtSchedulesEmailSettings emailSettings = new WtSchedulesEmailSettings();
                    emailSettings.AddKeyField("schedule_type");
                    emailSettings.AddKeyField("schedule_code");
                    // Email settings are looked up by schedule type 6 plus the schedule id; a
                    // schedule with none sends nothing.
                    emailSettings.ScheduleType = 6;
                    emailSettings.ScheduleCode = schedule.ScheduleId;
                    found = emailSettings.Retrieve();
                    if (found)
                    {
                        if (File.Exists(exportFile))
                        {
                            WaspLogger.Log(WtLogLevel.Info, "Processing Report Schedule .. found the report created from the external process");
                            WtEmailMessage message = new WtEmailMessage();
                            // PopulateEmailMessage fills the message from the schedule; the body
                            // and attachment set here follow it.
                            PopulateEmailMessage(schedule, ref message);
                            message.Body = "The WaspTime scheduled report is attached. This report is set to automatically run at a scheduled date/time.\n\nScheduled Report description: " +
                                schedule.Description + "\n\nReport: " + report.ReportName;
                            message.Attachments.Add(exportFile);
                            WaspLogger.Log(WtLogLevel.Info, "Processing Report Schedule.. sending the email to the queue");
                            // Queues the message through EnqueueEmail instead of sending it from
                            // here.
                            EnqueueEmail(message, schedule);
                        }
                        else
                        {
                            WaspLogger.Log(WtLogLevel.Error, "Processing Report Schedule .. couldn't find the exported file created from the WaspReportCreator.");
                        }
                    }
                }

                // remove temporary schedule report files older than two weeks
                try
                {
                    // Deletes every file in the folder whose creation time is more than 14 days
                    // old, settings XML files and exports alike. Cleanup errors are logged and
                    // don't change the result.
                    string[] files = Directory.GetFiles(scheduledReportsDir);
                    DateTime cutoff = DateTime.Now.AddDays(-14d);
                    foreach (string file in files)
                    {
                        if (cutoff > File.GetCreationTime(file))
                        {
                            File.Delete(file);
                        }
                    }
                }
                catch (Exception exc)
                {
                    WaspLogger.Log(WtLogLevel.Error, "Error cleaning up temp schedule report files: " + exc.Message);
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the installed printers minus the built-in XPS writer and the first printer whose
        /// name contains both "Cute" and "PDF". If the listing throws, the printers gathered so far
        /// are still returned.
        /// </summary>
        public string[] GetServerPrinters()
        {
            List<string> printers = new List<string>();
            try
            {
                foreach (string printer in PrinterSettings.InstalledPrinters)
                {
                    printers.Add(printer);
                }

                if (printers.Contains("Microsoft XPS Document Writer"))
                {
                    printers.Remove("Microsoft XPS Document Writer");
                }

                // Only the first such printer is removed; another matching name would stay in the
                // list.
                string pdfPrinter = printers.Where(s => s.Contains("Cute") && s.Contains("PDF")).FirstOrDefault();
                if (!string.IsNullOrEmpty(pdfPrinter))
                {
                    printers.Remove(pdfPrinter);
                }
            }
            catch (Exception exc)
            {
                WaspLogger.Log(WtLogLevel.Error, "GetServerPrinters() error: " + exc.Message);
            }
            return printers.ToArray();
        }

        /// <summary>
        /// Returns the ScheduledReports folder under the common application data path and creates
        /// it when missing. The access rule is set only at creation, so a folder that already
        /// exists keeps its permissions.
        /// </summary>
        private string GetScheduledReportsDirectory()
        {
            string directory = WaspHelpers.GetCommonAppDataPath() + "ScheduledReports\\";
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
                DirectorySecurity security = new DirectorySecurity();
                // Full control goes to the service's own account alone, which also runs the report
                // creator; the folder holds the database login and the exported reports.
                FileSystemAccessRule rule = new FileSystemAccessRule(System.Security.Principal.WindowsIdentity.GetCurrent().Name,
                    FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.InheritOnly,
                    AccessControlType.Allow);
                security.SetAccessRule(rule);
                // Windows ACLs only; elsewhere (Mono) the folder keeps the file system's own permissions
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                Directory.SetAccessControl(directory, security);
            }
            // The returned path ends with a backslash, so callers append file names directly.
            return directory;
        }
        #endregion Scheduled Reports
    }
}
