/*
 * Handles the service's alert email and database startup. PopulateEmailMessage fills a message
 * from the alert tables, EnqueueEmail adds it to the shared m_queueEmails, and the "Email
 * Processor" thread (RunEmailQueue) drains that queue about once a minute through DoMailSend,
 * which runs MailSend on a background worker with a timeout. SMTP settings live under the
 * product's registry "Options" key. InitializeMailSender copies them into m_SMTPConfiguration and
 * m_SMTPMailSender, and SetSMTPConfiguration writes them, reloads the sender and starts the thread
 * if it is missing. InitializeDatabase builds the shared connection string and checks the schema
 * version. EditPunchRecords moves one punch in a transaction and records the edit through
 * ProcessHistoryChanged.
 */
using System;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Net.Mail;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.JobCostingCommon;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;
using CyvaVik;

namespace PelriNex
{
    public partial class PelriNex : ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
    {
        /// <summary>
        /// Fills in the recipients, subject and body from the alert tables for this schedule.
        /// Report schedules are keyed by their ScheduleId, as FormAutomatic saves them, and email schedules
        /// by ClockId (the notification code, as FormAlertSetup saves it); other types, the failure alerts
        /// FormAlertSetup saves with schedule_code -1, are matched on schedule_type alone. If no settings
        /// row exists, the subject, body and ScheduleID stay unset. Errors are logged and leave msg partly filled.
        /// </summary>
        private void PopulateEmailMessage(WtSchedules sch, ref WtEmailMessage msg) {
            try {
                // To and CC
                WtSchedulesAlertsAddressBook sab = new WtSchedulesAlertsAddressBook();

                // schedule_type is always a key, so alert types other than the two below match
                // every address-book row of that type.
                sab.AddKeyField("schedule_type");
                sab.ScheduleType = sch.Type;

                // The address lookup and the settings lookup below use the same key rules, so a
                // schedule's recipients and its subject/body come from the same schedule code;
                // change both together.
                if (sch.Type == (int)WTSCHEDULETYPES.SCHEDULEDREPORT)
                {
                    sab.AddKeyField("schedule_code");
                    sab.ScheduleCode = sch.ScheduleId;
                }
                else if (sch.Type == WtSchedules.EMAIL_SCHEDULE) {
                    sab.AddKeyField("schedule_code");
                    sab.ScheduleCode = sch.ClockId;
                }

                // Each row names an employee, not an address: GetUserEmail turns EmpKey into an
                // address and PushEmailParam files it under the row's AddressType. An empty array
                // leaves msg.To untouched, which later makes EnqueueEmail drop the message.
                WtSchedulesAlertsAddressBook[] sabArray = sab.RetrieveArray();
                foreach (WtSchedulesAlertsAddressBook tSab in sabArray) {
                    string email = this.GetUserEmail(tSab.EmpKey);
                    WtEmailMessage.PushEmailParam(tSab.AddressType, email, ref msg);
                }
                {
                    // Subject and Body
                    WtSchedulesEmailSettings ses = new WtSchedulesEmailSettings();

                    ses.AddKeyField("schedule_type");
                    ses.ScheduleType = sch.Type;

                    if (sch.Type == (int)WTSCHEDULETYPES.SCHEDULEDREPORT) {
                        ses.AddKeyField("schedule_code");
                        ses.ScheduleCode = sch.ScheduleId;
                    }

                    else if (sch.Type == WtSchedules.EMAIL_SCHEDULE) {
                        ses.AddKeyField("schedule_code");
                        ses.ScheduleCode = sch.ClockId;
                    }
                    // Retrieve returning false skips the whole subject/body block, so Subject,
                    // Body and ScheduleID keep whatever msg already held.
                    if (ses.Retrieve()) {
                        // we have the subject and body
                        msg.Subject = ses.Subject;

                        // Body layout: fixed text, two blank lines, "Logged information:", the log
                        // for the schedule type, two blank lines, then the custom text.
                        StringBuilder body = new StringBuilder();
                        body.AppendLine(ses.Fixedtext);
                        body.AppendLine();
                        body.AppendLine();
                        body.AppendLine("Logged information:");

                        // Only backup, clock download and clock sync schedules have a log file to
                        // attach; any other type gets the heading with nothing under it.
                        switch (sch.Type) {
                            case WtSchedules.BACKUP_SCHEDULE: {
                                    body.AppendLine(ReadLoggedInfo(SpecialServiceFileName.Backup));
                                }
                                break;
                            case WtSchedules.CLOCK_DOWNLOAD_SCHEDULE: {
                                    body.AppendLine(ReadLoggedInfo(SpecialServiceFileName.ClockDownload));
                                }
                                break;
                            case WtSchedules.CLOCK_SYNC_SCHEDULE: {
                                    body.AppendLine(ReadLoggedInfo(SpecialServiceFileName.ClockSync));
                                }
                                break;
                            default: {
                                    // do nothing
                                }
                                break;
                        }

                        body.AppendLine();
                        body.AppendLine();
                        body.AppendLine(ses.Customtext);

                        msg.Body = body.ToString();
                        // ProcessEmails uses this ScheduleID to find and mark the schedule if
                        // sending fails.
                        msg.ScheduleID = sch.ScheduleId;
                    }
                }
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, "Exception in PopulateEmailMessage " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a plain-text listing of a schedule for backup, clock download and clock sync
        /// types; any other type yields an empty string. The text only reaches sVersion after the
        /// whole switch succeeds, so any exception returns "" rather than a partial dump.
        /// </summary>
        private string DumpScheduleToString(WtSchedules sch) {
            string sVersion = "";
            StringBuilder sb = new StringBuilder();

            try {
                switch (sch.Type) {
                    case WtSchedules.BACKUP_SCHEDULE:
                        sb.AppendLine(String.Format("FileName: {0}", sch.FileName));
                        sb.AppendLine(String.Format("Description: {0}", sch.Description));
                        sb.AppendLine(String.Format("Frequency: {0}", sch.Frequency.ToString()));
                        // Date and time use the long formats of the current culture, so the text
                        // differs between machines with different regional settings.
                        sb.AppendLine(String.Format("LastRun: {0}", (sch.LastRun.ToLongDateString() + " " + sch.LastRun.ToLongTimeString())));
                        sb.AppendLine(String.Format("ScheduleTime: {0}", (sch.ScheduleTime.ToLongDateString() + " " + sch.ScheduleTime.ToLongTimeString())));
                        sb.AppendLine(String.Format("ServiceRun: {0}", (sch.ServiceRun.ToLongDateString() + " " + sch.ServiceRun.ToLongTimeString())));
                        break;
                    case WtSchedules.CLOCK_DOWNLOAD_SCHEDULE: {
                            sb.AppendLine(String.Format("ClockID: {0}", sch.ClockId));
                            WtClock clock = new WtClock();
                            clock.AddKeyField("clock_id");
                            clock.ClockId = sch.ClockId;

                            // The clock description and IP lines appear only when a clock row with
                            // this ClockId exists; otherwise the dump goes straight on to
                            // Description.
                            if (clock.Retrieve()) {
                                sb.AppendLine(String.Format("Clock Description: {0}", clock.ClockDescription));
                                sb.AppendLine(String.Format("Clock IP address: {0}", clock.ClockIpAddress));
                            }

                            sb.AppendLine(String.Format("Description: {0}", sch.Description));
                            sb.AppendLine(String.Format("Frequency: {0}", sch.Frequency.ToString()));
                            sb.AppendLine(String.Format("LastRun: {0}", (sch.LastRun.ToLongDateString() + " " + sch.LastRun.ToLongTimeString())));
                            sb.AppendLine(String.Format("ScheduleTime: {0}", (sch.ScheduleTime.ToLongDateString() + " " + sch.ScheduleTime.ToLongTimeString())));
                            sb.AppendLine(String.Format("ServiceRun: {0}", (sch.ServiceRun.ToLongDateString() + " " + sch.ServiceRun.ToLongTimeString())));
                        }
                        break;
                    case WtSchedules.CLOCK_SYNC_SCHEDULE: {
                            sb.AppendLine(String.Format("ClockID: {0}", sch.ClockId));

                            WtClock clock = new WtClock();
                            clock.AddKeyField("clock_id");
                            clock.ClockId = sch.ClockId;

                            if (clock.Retrieve()) {
                                sb.AppendLine(String.Format("Clock Description: {0}", clock.ClockDescription));
                                sb.AppendLine(String.Format("Clock IP address: {0}", clock.ClockIpAddress));
                            }

                            sb.AppendLine(String.Format("Description: {0}", sch.Description));
                            sb.AppendLine(String.Format("Frequency: {0}", sch.Frequency.ToString()));
                            sb.AppendLine(String.Format("LastRun: {0}", (sch.LastRun.ToLongDateString() + " " + sch.LastRun.ToLongTimeString())));
                            sb.AppendLine(String.Format("ScheduleTime: {0}", (sch.ScheduleTime.ToLongDateString() + " " + sch.ScheduleTime.ToLongTimeString())));
                            sb.AppendLine(String.Format("ServiceRun: {0}", (sch.ServiceRun.ToLongDateString() + " " + sch.ServiceRun.ToLongTimeString())));
                        }
                        break;
                }

                sVersion = sb.ToString();
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, "Exception in DumpScheduleToString " + ex.Message);
            }

            return sVersion;
        }
        /// <summary>
        /// Reads the stored SMTP settings into the ref parameters without touching
        /// m_SMTPConfiguration. The password is returned exactly as stored, without the
        /// WaspCrypt.Decrypt step InitializeMailSender applies. If the key is missing, every
        /// parameter keeps the caller's value. An exception partway through leaves the earlier
        /// parameters set and the later ones unchanged.
        /// </summary>
        public void GetSMTPConfiguration(ref string SmtpMailServer,
                                             ref string SmtpPassword,
                                             ref int SmtpPort,
                                             ref string SmtpUser,
                                             ref bool UseCredentials,
                                             ref bool UseSSL) {
            RegistryKey tRegKey = null;

            try {
                RegistryKey localMachine = Registry.LocalMachine;
                tRegKey = localMachine.OpenSubKey(Pelmevia.Utility.WaspRegistry.BaseProductKey + "Options");

                if (tRegKey != null) {
                    SmtpMailServer = ((string)tRegKey.GetValue("SMTPServer", ""));
                    SmtpPassword = ((string)tRegKey.GetValue("SMTPPassword", ""));
                    // SMTPPort must be a DWORD value, as SetSMTPConfiguration writes it; a string
                    // value makes the cast throw and skips the remaining settings.
                    SmtpPort = (int)tRegKey.GetValue("SMTPPort", 25);
                    SmtpUser = ((string)tRegKey.GetValue("SMTPUser", ""));
                    // Booleans are stored as text and compared after ToLower, so "True", "TRUE"
                    // and "true" all read as true and anything else as false.
                    UseCredentials = (((string)tRegKey.GetValue("SMTPUseCredentials", "false")).ToLower() == "true" ? true : false);
                    UseSSL = (((string)tRegKey.GetValue("SMTPUseSSL", "false")).ToLower() == "true" ? true : false);
                }
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, "Exception in InitializeMailSender " + ex.Message);
            }
            finally {
                if (tRegKey != null) {
                    tRegKey.Close();
                }
            }
        }

        /// <summary>
        /// Writes the settings, then rebuilds the mail sender from the registry. OpenSubKey does
        /// not create the key, so when "Options" is absent nothing is written and the sender is not
        /// reloaded.
        /// </summary>
        public void SetSMTPConfiguration(string SmtpMailServer,
                                             string SmtpPassword,
                                             int SmtpPort,
                                             string SmtpUser,
                                             bool UseCredentials,
                                             bool UseSSL) {
            RegistryKey tRegKey = null;

            try {
                RegistryKey localMachine = Registry.LocalMachine;
                tRegKey = localMachine.OpenSubKey(Pelmevia.Utility.WaspRegistry.BaseProductKey + "Options", true);

                if (tRegKey != null) {
                    tRegKey.SetValue("SMTPServer", SmtpMailServer);
                    // The password is stored as given; InitializeMailSender decrypts the stored
                    // value, so callers pass it in the form WaspCrypt.Decrypt expects.
                    tRegKey.SetValue("SMTPPassword", SmtpPassword);
                    tRegKey.SetValue("SMTPPort", SmtpPort, RegistryValueKind.DWord);
                    tRegKey.SetValue("SMTPUser", SmtpUser);
                    tRegKey.SetValue("SMTPUseCredentials", UseCredentials ? "True" : "False");
                    tRegKey.SetValue("SMTPUseSSL", UseSSL ? "True" : "False");

                    // Reloading straight away makes the new settings take effect for the next
                    // queued message without restarting the service.
                    m_bMailInitializedOK = InitializeMailSender();

                    // HasThread stops a second "Email Processor" thread from being started when
                    // settings are saved more than once. A failed reload leaves any running thread
                    // alone.
                    if (m_bMailInitializedOK && !m_ServiceThreadSupervisor.HasThread("Email Processor")){
                        Log(WtLogLevel.Info, "Add the thread: Email Processor");
                        m_ServiceThreadSupervisor.StartNewThread("Email Processor", new ThreadStart(RunEmailQueue));
                    }
                }
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, "Exception in SetSMTPConfiguration " + ex.Message);
            }
            finally {
                if (tRegKey != null) {
                    tRegKey.Close();
                }
            }
        }

        /// <summary>
        /// Reads only the cached m_SMTPConfiguration, so it shows the state after the last
        /// InitializeMailSender call, not the current registry. A server name plus a port above
        /// zero counts as configured.
        /// </summary>
        public bool IsEmailServerConfigured() {
            bool bRet = false;
            try {
                if (!string.IsNullOrEmpty(PelriNex.m_SMTPConfiguration.SmtpMailServer) && PelriNex.m_SMTPConfiguration.SmtpPort > 0) {
                    bRet = true;
                }
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, "Exception in InitializeMailSender " + ex.Message);
                bRet = false;
            }
            return bRet;
        }

        /// <summary>
        /// True only when the employee row exists and EmpPcpunchView is exactly 1. There is no
        /// catch here, so database errors reach the caller.
        /// </summary>
        public bool IsPunchAllowed(int nEmpKey) {
            bool bRet = false;
            WtEmployee emp = new WtEmployee();
            emp.AddKeyField("emp_key");
            emp.EmpKey = nEmpKey;
            if (emp.Retrieve()) {
                if(emp.EmpPcpunchView == 1) {
                    bRet = true;
                }
            }
            return bRet;
        }

        /// <summary>
        /// Loads the SMTP settings into the shared m_SMTPConfiguration and hands them to
        /// m_SMTPMailSender. The result depends only on the server name not being blank: for
        /// example, "  " trims to "" and returns false even though the rest is still loaded. A
        /// missing key returns false and leaves the cached settings as they were.
        /// </summary>
        private bool InitializeMailSender() {
            RegistryKey tRegKey = null;
            bool bInitializedOk = false;

            try {
                RegistryKey tRootKey = Registry.LocalMachine;
                tRegKey = tRootKey.OpenSubKey(Pelmevia.Utility.WaspRegistry.BaseProductKey + "Options");

                if (tRegKey != null) {
                    m_SMTPConfiguration.SmtpMailServer = (string)tRegKey.GetValue("SMTPServer", "");
                    bInitializedOk = (m_SMTPConfiguration.SmtpMailServer!=null && m_SMTPConfiguration.SmtpMailServer.Trim()!="");
                    m_SMTPConfiguration.SmtpPassword = (string)tRegKey.GetValue("SMTPPassword", "");
                    m_SMTPConfiguration.SmtpPort = (int)tRegKey.GetValue("SMTPPort", 25);
                    m_SMTPConfiguration.SmtpUser = (string)tRegKey.GetValue("SMTPUser", "");
                    m_SMTPConfiguration.UseCredentials = (((string)tRegKey.GetValue("SMTPUseCredentials", "false")).ToLower() == "true" ? true : false);
                    m_SMTPConfiguration.UseSSL = (((string)tRegKey.GetValue("SMTPUseSSL", "false")).ToLower() == "true" ? true : false);
                    // The stored password is decrypted here, after all raw values are read, so
                    // m_SMTPConfiguration holds the plain form used by the sender.
                    m_SMTPConfiguration.SmtpPassword = WaspCrypt.Decrypt(m_SMTPConfiguration.SmtpPassword);

                    m_SMTPMailSender.LoadFromConfiguration(m_SMTPConfiguration);

                }
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, "Exception in InitializeMailSender " + ex.Message);
                bInitializedOk = false;
            }
            finally {
                if (tRegKey != null) {
                    tRegKey.Close();
                }
            }

            return bInitializedOk;
        }

        /// <summary>
        /// Runs Worker_MailSend on a WtTimeoutBackgroundWorker so a hung SMTP server cannot block
        /// the email thread indefinitely. The limit comes from the SMTPTimeout registry value,
        /// default 300000 ms. When RunBackgroundTask reports failure, the result stays false and
        /// ProcessEmails treats it as a failed send.
        /// </summary>
        public bool DoMailSend(WtEmailMessage email) {
            bool bRet = false;
            try {
                const int DEFAULT_TIMEOUT = 300000; // ms. (5 minutes)
                int nTimeoutInMilliseconds = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt(PelriNex.REGISTRY_KEY_O, "SMTPTimeout", DEFAULT_TIMEOUT);

                WtTimeoutBackgroundWorker bgw = new WtTimeoutBackgroundWorker();
                bgw.ObjectParameter = email;
                bgw.Timeout = nTimeoutInMilliseconds;
                bgw.WorkToDo = Worker_MailSend;

                if (bgw.RunBackgroundTask()) {
                    bRet = (bool)bgw.ReturnObject;
                }
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, ex.Message);
            }

            return bRet;
        }

        /// <summary>
        /// Adapter with the object-in, object-out shape WorkToDo needs: it casts the parameter back
        /// to WtEmailMessage and returns the boxed bool that DoMailSend unboxes.
        /// </summary>
        public object Worker_MailSend(object o) {
            bool bRet = false;
            try {
                WtEmailMessage emailMessage = (WtEmailMessage)o;

                bRet = MailSend(emailMessage);
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, ex.Message);
            }

            return bRet;
        }

        public bool MailSend(WtEmailMessage emailMessage) {
            bool bRet = false;
            try {
                bRet = m_SMTPMailSender.SendMail(emailMessage);
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Error, ex.Message);
            }

            return bRet;

        }

        /// <summary>
        /// Only messages with at least one To address are queued; a message with only CC
        /// recipients, or none, is dropped silently.
        /// </summary>
        private void EnqueueEmail(WtEmailMessage msg, WtSchedules sch) {
            try {
                if (msg.To != null && msg.To.Count > 0) {
                    m_queueEmails.Enqueue(msg);
                }
            }
            catch (Exception ex) {
                WaspLogger.Log(WtLogLevel.Debug, "Exception in EnqueueEmail: " + ex.ToString());
            }
        }

        /// <summary>
        /// Drains the whole queue in one pass, sending each message through DoMailSend, so one pass
        /// can take up to the timeout per message.
        /// </summary>
        private void ProcessEmails() {
            while (m_queueEmails.Count > 0) {
                WtEmailMessage email = (WtEmailMessage)m_queueEmails.Dequeue();

                if (!this.DoMailSend(email)) {
                    Log(WtLogLevel.Error, String.Format("Sent Email Failed From: {0}, Subject: {1}, Body: {2}", email.From, email.Subject, email.Body));

                    // If an email send fails, we mark the schedule so it can be re-processed at some point in the future
                    WtSchedules sch = new WtSchedules();
                    sch.AddKeyField("schedule_id");
                    sch.ScheduleId = email.ScheduleID;
                    if (sch.Retrieve()) {
                        ++sch.Trys;
                        sch.Error = 1;
                        sch.Update();
                    }
                }
                else {
                    Log(WtLogLevel.Info, String.Format("Sent Email From: {0}, Subject: {1}", email.From, email.Subject));
                }
            }
        }

        /// <summary>
        /// Body of the "Email Processor" thread. It drains the queue, then sleeps 60000 ms (one
        /// minute), until m_bRun turns false. A stop request is therefore noticed only after the
        /// current sends and sleep finish.
        /// </summary>
        private void RunEmailQueue() {
            Log(WtLogLevel.Debug, "Inside RunEmailQueue Method " + Thread.CurrentThread.Name);

            string sDebugInfo = "Thread Name: " + Thread.CurrentThread.Name
                                    + "\r\nThread Apartment State: " + Thread.CurrentThread.GetApartmentState().ToString()
                                    + "\r\nThread State: " + Thread.CurrentThread.ThreadState.ToString();

            Log(WtLogLevel.Debug, sDebugInfo);

            while (m_bRun)
            {
                // An exception skips the sleep, so the next pass starts at once; the loop itself
                // only ends when m_bRun is false.
                try {
                    this.ProcessEmails();
                    System.Threading.Thread.Sleep(60000);
                }
                catch (Exception ex) {
                    Log(WtLogLevel.Error, "Error In RunEmailQueue Method: " + ex.ToString());
                    Log(WtLogLevel.Error, ex.StackTrace);
                    Log(WtLogLevel.Error, ex.Source.ToString());
                }
            }

            Log(WtLogLevel.Debug, "Exiting RunEmailQueue Method");
        }

        /// <summary>
        /// Reads the database settings from the registry into WaspMembers, builds the shared
        /// WtDbConnectionMgr connection string, and checks the database by reading
        /// globals.sys_db_version. Returns true only when the first three characters match
        /// DB_VERSION_NUM. The loggers are attached at the end whatever the outcome.
        /// </summary>
        bool InitializeDatabase()
        {
            const int NUM_TRYS = 5;
            bool bRet = false;

            Log(WtLogLevel.Info, "Starting Initialize Database");

            RegistryKey localMachine = Registry.LocalMachine;
            RegistryKey tRegKey = localMachine.OpenSubKey(Pelmevia.Utility.WaspRegistry.BaseProductKey + "Options");

            if (tRegKey != null) {
                try {
                    // Each registry read falls back to the value already in WaspMembers, so a
                    // missing entry keeps the earlier setting.
                    WaspMembers.DatabaseLogin = tRegKey.GetValue("DatabaseLogin", WaspMembers.DatabaseLogin).ToString();
                    WaspMembers.DatabasePassword = WaspCrypt.Decrypt(tRegKey.GetValue("DatabasePassword", WaspMembers.DatabasePassword).ToString());
                    WaspMembers.ServerName = tRegKey.GetValue("Server", WaspMembers.ServerName).ToString();
                    WaspMembers.DatabaseName = tRegKey.GetValue("Database", WaspMembers.DatabaseName).ToString();
                    // Stored upper-cased so the "YES" test below matches any casing.
                    WaspMembers.Integrated = tRegKey.GetValue("Integrated Security", WaspMembers.Integrated).ToString().ToUpper();
                    WaspMembers.DbTimeout = WaspMembers.SqlDatabaseTimeOut;
                    WaspMembers.DbSqlCommandTimout = WaspMembers.SqlCommandTimeOut;
                    WaspMembers.AnsiWarning = Convert.ToBoolean(tRegKey.GetValue("Set Ansi Warning On", 0));
                }
                finally {
                    tRegKey.Close();
                }
            }

            // A server given as "HOST/INSTANCE" becomes "HOST\INSTANCE", the named-instance form
            // SQL Server expects.
            if (WaspMembers.ServerName.IndexOf("/") >= 0) {
                WaspMembers.ServerName = WaspMembers.ServerName.Replace("/", @"\");
            }

            // "(local)" is only logged as an error; the connection string still uses it unchanged.
            if (WaspMembers.ServerName.IndexOf("(local)") >= 0 || WaspMembers.ServerName.IndexOf("(LOCAL)") >= 0) {
                Log(WtLogLevel.Error, "Database Server Name has (LOCAL) instead of the machine name or IP.");
            }

            string sDatabase = WaspMembers.DatabaseName;
            string sUser = WaspMembers.DatabaseLogin;
            string sPassword = WaspMembers.DatabasePassword;
            string sServer = WaspMembers.ServerName;
            string sIntegrated = WaspMembers.Integrated;
            int nTimeout = WaspMembers.DbTimeout;
            int nSqlCommandTimeout = WaspMembers.DbSqlCommandTimout;
            bool bAnsiWarning = WaspMembers.AnsiWarning;

            string sTimeout = "Connect Timeout=" + nTimeout.ToString();
            string sIntString = "Integrated Security=SSPI;";
            // The connection opens on master; the real database name goes to
            // WtDbConnectionMgr.DatabaseName separately and is set only when non-empty.
            string sConString = "data source="
                                            + sServer
                                            + ";initial catalog=master;"
                                            + "persist security info=False;"
                                            + "workstation id=Sample Vendor;"
                                            + "packet size=4096;";

            if (sIntegrated.Equals("YES")) {
                sConString += sIntString;
            }
            else {
                sConString += "user id=" + sUser;
                sConString += ";pwd=" + sPassword + ";";
            }

            // -1 means no Connect Timeout in the string; other values outside 15–150 are logged
            // and also left out, so the driver default applies. For example, 200 is rejected,
            // while 30 adds "Connect Timeout=30".
            if (nTimeout != -1) {
                if (nTimeout >= 15 && nTimeout <= 150) {
                    sConString += sTimeout;
                }
                else {
                    WaspLogger.Log(WtLogLevel.Warning, "Registry value for database timeout is out of range. Timeout not set. (Range 15 to 150) Value: " + nTimeout.ToString());
                }
            }

            WtDbConnectionMgr.ConnectionString = sConString;

            // Command timeouts below 30 are raised to 30, so 10 becomes 30; -1 leaves the
            // manager's default untouched.
            if (nSqlCommandTimeout != -1) {
                if (nSqlCommandTimeout < 30) {
                    nSqlCommandTimeout = 30;
                }

                WtDbConnectionMgr.CommandTimeout = nSqlCommandTimeout;
            }

            if (sDatabase.Length > 0) {
                WtDbConnectionMgr.DatabaseName = sDatabase;
            }

            WtDbConnectionMgr.SetAnsiWarningOn = bAnsiWarning;

            // We don't need to log the password to the logger
            string sConOut = WtDbConnectionMgr.ConnectionString;
            int nIndex, nEnd;
            try {
                // Masks the text from "pwd=" up to the next ";" before logging. With integrated
                // security there is no "pwd=": IndexOf returns -1, the second IndexOf throws, and
                // the catch logs that nothing needed masking.
                nIndex = sConOut.IndexOf("pwd=", 0);
                nEnd = sConOut.IndexOf(";", nIndex);
                // Replace swaps every occurrence of the matched "pwd=..." text, not just the
                // first.
                sConOut = sConOut.Replace(sConOut.Substring(nIndex, nEnd - nIndex), "*****");
            }
            catch {
                Log(WtLogLevel.Warning, "pwd= not found in connection string - No action needed");
            }

            WaspLogger.Log(WtLogLevel.Warning, "Connection String: " + sConOut);
            WaspLogger.Log(WtLogLevel.Warning, "Database: " + WtDbConnectionMgr.DatabaseName);
            WaspLogger.Log(WtLogLevel.Warning, "Ansi Warning: " + WtDbConnectionMgr.SetAnsiWarningOn.ToString());
            int Trys = 0;
            // Only SqlException is retried, up to NUM_TRYS (5) attempts with 5 s between them. A
            // wrong version, an empty globals table, a WtDbException or any other exception sets
            // Trys to NUM_TRYS and ends the loop at once.
            while (Trys < NUM_TRYS && bRet == false) {
                try {
                    // We'll do a quick check here to insure that the database is accessible.
                    WtSqlSelect sqlSel = new WtSqlSelect();
                    sqlSel.AddFromTable("globals");
                    sqlSel.AddSelectColumn("sys_db_version");
                    WtSqlResults results = sqlSel.ExecuteSql();
                    if (results.RowCount > 0) {
                        WaspLogger.Log(WtLogLevel.Warning, "Connected To Database");
                        string sVersion = results.GetValueAsString("sys_db_version", 0);
                        // A sys_db_version shorter than three characters makes Substring throw,
                        // which lands in the general catch and ends the loop with false.
                        string sVer = sVersion.Substring(0, 3);
                        if (sVer == PelriNex.DB_VERSION_NUM) {
                            WaspLogger.Log(WtLogLevel.Warning, "Database Version: " + sVer);
                            bRet = true;
                        }
                        else {
                            WaspLogger.Log(WtLogLevel.Warning, "Database Version Incorrect: " + sVer + " (Expected: )" + PelriNex.DB_VERSION_NUM);
                            Trys = NUM_TRYS;
                            bRet = false;
                        }
                    }
                    else {
                        WaspLogger.Log(WtLogLevel.Debug, "Unable to access database: Failed to retrieve globals.");
                        Trys = NUM_TRYS;
                        bRet = false;
                    }
                }
                catch (WtDbException wdbex) {
                    WaspLogger.Log(WtLogLevel.Debug, "DB Exception. Unable to access database: " + wdbex.ToString());
                    Trys = NUM_TRYS;
                    bRet = false;
                }
                catch (System.Data.SqlClient.SqlException exsql) {
                    WaspLogger.Log(WtLogLevel.Debug, "SQL Exception. Unable to access database: " + exsql.Message);
                    bRet = false;
                    Trys++;
                    System.Threading.Thread.Sleep(5000);
                }
                catch (Exception ex) {
                    WaspLogger.Log(WtLogLevel.Debug, "Unable to access database: " + ex.ToString());
                    Trys = NUM_TRYS;
                    bRet = false;
                }
            } // while

            // Setup the remote logger for the WtDbConnectionMgr
            WtDbConnectionMgr.SetLogger(WaspLogger.Log);
            Pelmevia.JobCostingCommon.PunchDataRules.SetLogger(Log);

            return bRet;
        }

        /// <summary>
        /// Writes one timecard_edits history row inside the caller's connection and transaction.
        /// The edit is classed by which time is unset: an old time at or below MinSqlDateTime means
        /// "Added", a new one means "Deleted", and otherwise "Changed". Exceptions are logged and
        /// swallowed, so the caller's transaction still commits without the history row.
        /// </summary>
        static void ProcessHistoryChanged(SqlConnection sqlConn, SqlTransaction sqlTran,
                                              int nTcEditEmp, string sTcEditName, int nTcChgByEmpKey, DateTime dtOld, DateTime dtNew) {
            try {
                WtTimecardEdits hc = new WtTimecardEdits();
                hc.AddKeyField("tc_edit_date");
                hc.AddKeyField("tc_edit_emp");

                // The change date and time come from the server clock, not the punch times.
                hc.TcEditChangeDate = Members.GetServerTime().Date;
                hc.TcEditChangeTime = Members.GetServerTime();

                if (dtOld <= Members.MinSqlDateTime) {
                    hc.TcEditCode = "Added";
                    hc.TcPrevTime = Members.MinSqlDateTime;
                    hc.TcEditTime = dtNew;
                    // Added edits are filed under the new punch's date; deleted and changed ones
                    // under the old punch's date.
                    hc.TcEditDate = dtNew.Date;
                }
                else if (dtNew <= Members.MinSqlDateTime) {
                    hc.TcEditCode = "Deleted";
                    hc.TcPrevTime = dtOld;
                    hc.TcEditTime = Members.MinSqlDateTime;
                    hc.TcEditDate = dtOld.Date;
                }
                else {
                    hc.TcEditCode = "Changed";
                    hc.TcPrevTime = dtOld;
                    hc.TcEditTime = dtNew;
                    hc.TcEditDate = dtOld.Date;
                }

                hc.TcEditEmp = nTcEditEmp;
                hc.TcEditName = sTcEditName;
                hc.ChangedByEmpKey = nTcChgByEmpKey;
                hc.Insert(sqlConn, sqlTran);
            }
            catch (Exception ex) {
                PelriNex.Log(WtLogLevel.Error, "ProcessHistoryChanged Exception: " + ex.ToString());
            }
        }

        /// <summary>
        /// Moves one punch for the employee whose badge is cprOld.PunchID from the old time to the
        /// new one, in a single transaction. Both records must carry the same PunchID, or it
        /// returns false without opening a connection. It returns false when the day has no punches
        /// or on an exception. It still returns true when no punch matches the old time: only an
        /// error is logged and the empty transaction commits.
        /// </summary>
        private static bool EditPunchRecords(ClockPunchRecord cprOld, ClockPunchRecord cprNew, int nEmpKeyAddedBy) {
            bool bRet = true;
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;

            try {
                if (cprOld.PunchID != cprNew.PunchID) {
                    return false;
                }

                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                // Retrieve the employee ID from the attendance punches collecn
                string sEmpKey = cprOld.PunchID;

                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("badge_no");
                emp.BadgeNo = sEmpKey;
                // Only an active employee (record_status 1) with this badge is used; if none
                // exists nEmpKeyFound stays 0 and the query searches punches for employee key 0.
                emp.AddKeyField("record_status");		//Find active employeee with this badge#
                emp.RecordStatus = 1;
                int nEmpKeyFound = 0;
                if (emp.Retrieve(sqlConn, sqlTran)) {
                    nEmpKeyFound = emp.EmpKey;
                }

                // build our search string
                WtSqlSelect sqlSelect = new WtSqlSelect();
                sqlSelect.AddFromTable("attendance_punches");
                sqlSelect.AddFromTable("Punch_Type");
                sqlSelect.AddSelectColumn("tc_time");
                sqlSelect.AddSelectColumn("tc_date");
                sqlSelect.AddSelectColumn("type_name");
                sqlSelect.AddSelectColumn("tc_PunchId");
                sqlSelect.AddWhereCriteria("tc_emp", "=", nEmpKeyFound);			//Find all punches in this day for this employee.
                // Joins attendance_punches to Punch_Type on tc_type = type_id, so punches whose
                // type has no Punch_Type row are not seen.
                sqlSelect.AddWhereCriteria("attendance_punches.tc_type", "=", "Punch_Type.type_id", false);
                sqlSelect.AddWhereCriteria("tc_date", "=", cprOld.PunchDateAsDate.Date);
                sqlSelect.SetOrderBy("tc_time");
                WtSqlResults results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
                int nRows = results.GetRowCount();

                if (nRows == 0)	//This should never happen.
                {
                    // The transaction is rolled back here and the finally block still closes the
                    // connection after the early return.
                    sqlTran.Rollback();
                    Log(WtLogLevel.Error, "EditPunchRecords failed to find any punches in this day: " + nEmpKeyFound.ToString() + " - " + cprOld.PunchDateAsDate.ToShortDateString());
                    return false;
                }
                bool bEdited = false;
                for (int i = 0; i < nRows; i++)			//Loop through these punches looking to match the old punch with the edited flag changed.
                {
                    DateTime dtPunch = results.GetValueAsDateTime("tc_time", i);
                    DateTime dtTmp = new DateTime(cprOld.PunchDateTimeTicks);

                    // Old and stored times are compared after ConvertDateTimeToMinutes, so they
                    // only need to agree in what that conversion keeps. The first match in tc_time
                    // order is updated and the loop stops, so at most one punch changes even if
                    // several share that minute.
                    if ((CyvaVik.Members.ConvertDateTimeToMinutes(dtPunch) == CyvaVik.Members.ConvertDateTimeToMinutes(dtTmp))) {
                        //Update attendance_punches with cprNew info
                        WtSqlUpdate sqlUpdate = new WtSqlUpdate();
                        sqlUpdate.SetTableName("attendance_punches");
                        sqlUpdate.AddColumnValue("tc_date", cprNew.PunchDateAsDate.Date);
                        sqlUpdate.AddColumnValue("tc_time", new DateTime(cprNew.PunchDateTimeTicks));
                        // The update targets the matched row's tc_PunchId, the attendance record
                        // key, not the badge number in PunchID.
                        sqlUpdate.AddWhereCriteria("tc_PunchId", "=", results.GetValueAsInt("tc_PunchId", i));
                        sqlUpdate.ExecuteSql(sqlConn, sqlTran);
                        bEdited = true;
                        // The history row is written in the same transaction, so it is committed
                        // or rolled back with the punch update.
                        ProcessHistoryChanged(sqlConn, sqlTran, nEmpKeyFound, CyvaVik.Members.GetEmployeeName(nEmpKeyAddedBy), nEmpKeyAddedBy,
                                                    new DateTime(cprOld.PunchDateTimeTicks), new DateTime(cprNew.PunchDateTimeTicks));
                        break;			//We are done after the change is done.
                    }
                }    //No matches should not normally happen
                if (!bEdited) {
                    DateTime dtTmp = new DateTime(cprOld.PunchDateTimeTicks);
                    Log(WtLogLevel.Error, "EditPunchRecords failed to find a matching punch: " + nEmpKeyFound.ToString() + " - " + dtTmp.ToString());
                }

                sqlTran.Commit();
            }
            catch (Exception ex) {
                Log(WtLogLevel.Error, "Error editing Punches: " + ex.ToString());
                Log(WtLogLevel.Error, "Error editing Punches Data IP: " + cprOld.IpAddress);
                Log(WtLogLevel.Error, "Error editing Punches Data Date: " + cprOld.PunchDate);
                Log(WtLogLevel.Error, "Error editing Punches Data InOut: " + cprOld.PunchEventAsInt.ToString());
                Log(WtLogLevel.Error, "Error editing Punches Data Badge: " + cprOld.PunchID);
                Log(WtLogLevel.Error, "Error editing Punches Data Job: " + cprOld.JobCode);
                Log(WtLogLevel.Error, "Error editing Punches Time Zone: " + cprOld.TimeZone);
                bRet = false;
                // sqlTran is null when the failure happened before BeginTransaction, such as while
                // opening the connection, so there is nothing to roll back then.
                if (sqlTran != null) {
                    sqlTran.Rollback();
                }
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }

            return bRet;
        }
    }
}
