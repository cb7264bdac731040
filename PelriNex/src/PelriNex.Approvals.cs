/*
 * Handles timecard approvals and related service data: it adds and soft-cancels web notes, lists
 * the week-ending dates of a pay period, decides whether an employee still has approvals to act
 * on, records approvals and rejections, emails approval-reset and change-request notices, stores
 * the next session-log cleanup time, and caches the password policy. Methods that write open a
 * connection from WtDbConnectionMgr, begin a transaction, commit on success, roll back on a caught
 * exception, and close the connection in finally. Errors are logged and returned as 0, false, an
 * empty result or a partial result rather than rethrown. GetPasswordPolicy and
 * UpdatePasswordPolicy share the cached m_PasswordPolicy, whose id of -99 means nothing has been
 * loaded yet.
 */
using System;
using System.Collections.Generic;
using System.ServiceProcess;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;
using Pelmevia.Generated;
using Pelmevia.JobCostingCommon;
using System.Data.SqlClient;

namespace PelriNex
{
    public partial class PelriNex: ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
    {
        /// <summary>
        /// Returns 1 only when the note row is inserted and committed. It returns 0 when the
        /// author's security level is 3 or higher, or when any exception is caught. The author's
        /// employee row is read inside the same transaction as the insert.
        /// </summary>
        public int AddWebNote(WebNotesEntry wne)
        {
            int nRetVal = 0;

            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            try
            {
                // Declared outside the try so the catch blocks can roll back and finally can close
                // whatever was opened, even if a later step throws.
                sqlConn = WtDbConnectionMgr.GetSqlConnection();

                sqlTran = sqlConn.BeginTransaction();

                //See if the given user has access to add the note
                WtEmployee empProfile = new WtEmployee();
                empProfile.AddKeyField("emp_key");
                empProfile.EmpKey = wne.NoteAddedBy;
                empProfile.Retrieve(sqlConn, sqlTran);

                // Only levels below 3 may add notes. For example, level 2 inserts the row and
                // returns 1, while level 3 rolls back and returns 0.
                if (empProfile.EmpSecuritylevel < 3)
                {
                    WtSqlCmd sqlCmd = new WtSqlCmd();
                    sqlCmd.AddTable("web_notes");
                    // date_updated is stamped with the server's local clock, not with a value
                    // taken from the entry.
                    sqlCmd.AddColumnValue("date_updated", DateTime.Now);
                    sqlCmd.AddColumnValue("note_added_by", wne.NoteAddedBy);
                    sqlCmd.AddColumnValue("note_expiration_date", wne.NoteExpirationDate);
                    sqlCmd.AddColumnValue("note_security_level", wne.NoteSecurityLevel);
                    sqlCmd.AddColumnValue("note_text1", wne.NoteText1);
                    sqlCmd.AddColumnValue("note_text2", wne.NoteText2);
                    // New notes start as Active, and DeleteWebNote later sets this column to
                    // Canceled instead of removing the row.
                    sqlCmd.AddColumnValue("record_status", (int)RecordStatus.Active);
                    sqlCmd.ExecuteInsert(sqlConn, sqlTran);

                    sqlTran.Commit();

                    nRetVal = 1;
                }
                else
                {
                    // Nothing was written on this path, but rolling back ends the open transaction
                    // before finally closes the connection.
                    sqlTran.Rollback();
                }
            }
            catch (SqlException sqle)
            {
                // sqlTran is still null if GetSqlConnection or BeginTransaction threw, so the null
                // check keeps the catch from throwing again.
                if (sqlTran != null) sqlTran.Rollback();
                WaspLogger.Log(WtLogLevel.FatalError, sqle.Message);
            }
            catch (Exception e)
            {
                if (sqlTran != null) sqlTran.Rollback();
                WaspLogger.Log(WtLogLevel.FatalError, e.Message);
            }
            finally
            {
                // Runs on every path, including the early rollback for authors whose level is too
                // high.
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }
            return nRetVal;
        }

        /// <summary>
        /// Soft-deletes a note by setting its record_status to Canceled. The row stays in
        /// web_notes. It returns 1 once the update commits, and the count returned by ExecuteUpdate
        /// is not read. It returns 0 on a caught exception.
        /// </summary>
        public int DeleteWebNote(WebNotesEntry wne)
        {
            int nRetVal = 0;

            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();

                sqlTran = sqlConn.BeginTransaction();

                WtSqlCmd sqlCmd = new WtSqlCmd();
                sqlCmd.AddTable("web_notes");
                sqlCmd.AddColumnValue("record_status", (int)RecordStatus.Canceled);
                // Only the row whose id equals wne.Id is targeted, and no other field of the entry
                // is used.
                sqlCmd.AddWhereCriteria("id", "=", wne.Id);
                sqlCmd.ExecuteUpdate(sqlConn, sqlTran);

                sqlTran.Commit();

                nRetVal = 1;
            }
            catch (SqlException sqle)
            {
                if (sqlTran != null) sqlTran.Rollback();
                WaspLogger.Log(WtLogLevel.FatalError, sqle.Message);
            }
            catch (Exception e)
            {
                if (sqlTran != null) sqlTran.Rollback();
                WaspLogger.Log(WtLogLevel.FatalError, e.Message);
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }
            return nRetVal;
        }

        /// <summary>
        /// Returns the last day of every seven-day week that overlaps the span from dtStart to
        /// dtEnd. Both ends are widened to whole weeks through Members.GetFirstDayOfThisWeek, so
        /// partial weeks at either end are included. For example, if dtStart falls in week A and
        /// dtEnd falls two weeks later in week C, the result holds the ends of A, B and C. If
        /// dtEnd's week comes before dtStart's week, the result is empty.
        /// </summary>
        public DateTime[] GetWeekEndsInPayPeriodListFromPPInterval(DateTime dtStart, DateTime dtEnd)
        {
            List<DateTime> weekEndList = new List<DateTime>();

            try
            {
                DateTime dtFirstDayOfWeek = Members.GetFirstDayOfThisWeek(dtStart);
                // This is the last day of dtEnd's week, six days after that week's first day. It
                // serves as the loop's inclusive upper bound.
                DateTime dtLastDayOfWeek = Members.GetFirstDayOfThisWeek(dtEnd).AddDays(6);
                DateTime dtWeekEnd = dtFirstDayOfWeek.AddDays(6);
                DateTime dtWeekStart = dtFirstDayOfWeek;
                // The comparison uses <=, so the week that contains dtEnd is counted.
                while (dtWeekEnd <= dtLastDayOfWeek)
                {
                    weekEndList.Add(dtWeekEnd);
                    // The loop moves forward exactly seven days each time. dtWeekStart is only
                    // used to derive the next week end.
                    dtWeekStart = dtWeekEnd.AddDays(1);
                    dtWeekEnd = dtWeekStart.AddDays(6);
                }
            }
            catch (Exception e)
            {
                // If an exception is caught, the weeks already collected are still returned below,
                // so the caller can get a partial list.
                WaspLogger.Log(WtLogLevel.FatalError, "Exception in GetWeekEndsInPayPeriodListFromPPInterval" + e.Message);
            }

            return weekEndList.ToArray();

        }


        /// <summary>
        /// Resolves the pay period selected by nPPOffset through Members.GetPayPeriod, which fills
        /// the start and end by ref. It then expands that period into week-ending dates.
        /// </summary>
        public DateTime[] GetWeekEndsInPayPeriodList(int nPPOffset)
        {
            // This starts as an empty array, so a failure returns an empty array rather than null.
            DateTime[] weekEndList = new List<DateTime>().ToArray();

            try
            {
                DateTime dtPPStart = Members.MinSqlDateTime;
                DateTime dtPPEnd = Members.MinSqlDateTime;

                // GetPayPeriod writes both bounds. MinSqlDateTime is only the starting value in
                // case it leaves them as they are.
                Members.GetPayPeriod(nPPOffset, ref dtPPStart, ref dtPPEnd);
                weekEndList = GetWeekEndsInPayPeriodListFromPPInterval(dtPPStart, dtPPEnd);

            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.FatalError, "Exception in GetWeekEndsInPayPeriodList" + e.Message);
            }

            return weekEndList;
        }
        /// <summary>
        /// Returns true if any week of the selected pay period has an active approvals row for the
        /// target (checked through ApprovalNeeded) and the executing employee's relation to the
        /// target matches the target's settings. Once true, the result stays true for the rest of
        /// the loop. Exceptions are logged and leave the value reached so far.
        /// </summary>
        public bool DoesEmpNeedToApproveOrReject(int nTargetEmpKey, int nExecEmpKey, int nPPOffset)
        {
            bool bRes = false;

            try
            {
                List<DateTime> weekEndList = new List<DateTime>(GetWeekEndsInPayPeriodList(nPPOffset));

                foreach (DateTime dtWeekEnd in weekEndList)
                {
                    // Six days back from the week end gives the same start and end pair that
                    // ApprovalNeeded uses as the approval_start and approval_end key.
                    DateTime dtWeekStart = dtWeekEnd.AddDays(-6);

                    WtEmployee empExec = Members.GetEmployeeRecord(nExecEmpKey);
                    WtEmployee empTarget = Members.GetEmployeeRecord(nTargetEmpKey);

                    if (this.ApprovalNeeded(dtWeekStart.Date, dtWeekEnd.Date, nTargetEmpKey) == true)
                    {
                        //case employee is exec
                        if (nTargetEmpKey == nExecEmpKey && empTarget.ApprovalRequired == true)
                        {
                            bRes = true;
                        }
                        //case manager. exec is someone else
                        else if (empTarget.ManagerApprovalRequired == true && empTarget.EmpKey != nExecEmpKey)
                        {
                            bRes = true;
                        }

                    }

                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.FatalError, "Exception in DoesEmpNeedToApproveOrReject" + e.Message);
            }

            return bRes;
        }

        /// <summary>
        /// Forwards to the five-argument overload and uses the target employee as the extra
        /// recipient, the same as the four-argument overload below.
        /// </summary>
        public bool DoEmailNotificationOnTimecardApprovalReset(int nEmpKeyOrig, int nEmpKey, DateTime dtWeekStart, DateTime dtDateChangeEffect)
        {
            return this.SendNotificationApprovalReset(nEmpKeyOrig, nEmpKey, nEmpKey, dtWeekStart, dtDateChangeEffect);
        }

        public bool SendNotificationApprovalReset(int nEmpKeyOrig, int nEmpKey, DateTime dtWeekStart, DateTime dtDateChangeEffect)
        {
            return this.SendNotificationApprovalReset(nEmpKeyOrig, nEmpKey, nEmpKey, dtWeekStart, dtDateChangeEffect);
        }

        /// <summary>
        /// Wraps the single extra recipient in an array so that every overload ends in the
        /// array-based method.
        /// </summary>
        public bool SendNotificationApprovalReset(int nEmpKeyOrig, int nEmpKeyToRcpt, int nEmpKey, DateTime dtWeekStart, DateTime dtDateChangeEffect)
        {
            List<int> nEmpKeyNotifyList = new List<int>();
            nEmpKeyNotifyList.Add(nEmpKeyToRcpt);

            return this.SendNotificationApprovalReset(nEmpKeyOrig, nEmpKeyNotifyList.ToArray(), nEmpKey, dtWeekStart, dtDateChangeEffect);
        }

        /// <summary>
        /// Emails a notice that a week needs approval or re-approval. The sender is the
        /// originator's address. Mail is sent only when both keys are positive, the originator has
        /// an email address, the target employee exists, and an active approvals row starts on the
        /// week's date. Returns true only when at least one recipient address was added and
        /// DoMailSend was called.
        /// </summary>
        public bool SendNotificationApprovalReset(int nEmpKeyOrig, int[] nEmpKeyNotifyList, int nEmpKey, DateTime dtWeekStart, DateTime dtDateChangeEffect)
        {
            bool bRes = false;

            if (nEmpKey > 0 && nEmpKeyOrig > 0)
            {
                // DateTime.MinValue means no change time was given, so the current time is shown
                // in the message instead.
                if (dtDateChangeEffect == DateTime.MinValue)
                {
                    dtDateChangeEffect = DateTime.Now;
                }


                WtEmployee empOrig = new WtEmployee();
                empOrig.AddKeyField("emp_key");
                empOrig.EmpKey = nEmpKeyOrig;
                if (empOrig.Retrieve() && string.IsNullOrEmpty(empOrig.Email) == false)
                {
                    WtEmployee emp = new WtEmployee();
                    emp.AddKeyField("emp_key");
                    emp.EmpKey = nEmpKey;
                    if (emp.Retrieve())
                    {
                        WtApprovals appr = new WtApprovals();
                        appr.AddKeyField("approval_start");
                        appr.AddKeyField("emp_key");
                        appr.AddKeyField("record_status");
                        appr.EmpKey = nEmpKey;
                        // The time part is dropped so the lookup matches an approval row keyed by
                        // the week's start date.
                        appr.ApprovalStart = dtWeekStart.Date;
                        appr.RecordStatus = (int)RecordStatus.Active;

                        if (appr.Retrieve() == true)
                        {
                            WtEmailMessage email = new WtEmailMessage();

                            email.From = empOrig.Email;

                            string sEmpTargetName = Members.GetEmployeeName(nEmpKey, false);
                            string sEmpExecName = Members.GetEmployeeName(nEmpKeyOrig, false);

                            // Date and time strings use the server's current culture through the
                            // short date and time formats.
                            string sWeekStart = dtWeekStart.ToShortDateString(); ;
                            string sDateEffect = dtDateChangeEffect.ToShortDateString() + " " + dtDateChangeEffect.ToShortTimeString();

                            email.Body = string.Format("Email notification alert\n\nThe following week requires approval/re-approval. The timecard for the week has changed. \nWeek Start: {0}\nEmployee:{1}\n\nChanged By: {2} \n\nChanged On: {3}\n", sWeekStart, sEmpTargetName, sEmpExecName, sDateEffect);
                            email.Subject = string.Format("Approval Notification Request; Week Start:{0}, Employee: {1}", sWeekStart, sEmpTargetName);

                            // Recipients are gathered in this order: the manager, if the manager
                            // is not the originator and has an email address; then the target, if
                            // the target is not the originator; then any extra keys that are not
                            // already in the list. For example, with originator 7 as the target's
                            // manager, target 4 and extras [4], the manager is skipped and 4 is
                            // added once. When the originator is the target, the single-recipient
                            // overloads add the target back through the extras.
                            List<int> nEmpKeyToNotifyList = new List<int>();
                            if (emp.ManagerKey != nEmpKeyOrig)
                            {
                                WtEmployee empManager = new WtEmployee();
                                empManager.AddKeyField("emp_key");
                                empManager.EmpKey = emp.ManagerKey;
                                if (empManager.Retrieve() && string.IsNullOrEmpty(empManager.Email) == false)
                                {
                                    nEmpKeyToNotifyList.Add(emp.ManagerKey);
                                }
                            }

                            if (nEmpKey != nEmpKeyOrig)
                            {
                                nEmpKeyToNotifyList.Add(nEmpKey);
                            }

                            if (nEmpKeyNotifyList != null)
                            {
                                for (int i = 0; i < nEmpKeyNotifyList.Length; i++)
                                {
                                    // The Contains check keeps each key in the list only once, so
                                    // the single Remove calls below clear a key completely.
                                    if (!nEmpKeyToNotifyList.Contains(nEmpKeyNotifyList[i]))
                                    {
                                        nEmpKeyToNotifyList.Add(nEmpKeyNotifyList[i]);
                                    }
                                }
                            }

                            // These filters also apply to keys that arrived through the extras.
                            // The target is dropped unless the target must approve, and the
                            // manager key is dropped unless manager approval is required.
                            if (!emp.ApprovalRequired && nEmpKeyToNotifyList.Contains(emp.EmpKey))
                            {
                                nEmpKeyToNotifyList.Remove(emp.EmpKey);
                            }
                            if (!emp.ManagerApprovalRequired && nEmpKeyToNotifyList.Contains(emp.ManagerKey))
                            {
                                nEmpKeyToNotifyList.Remove(emp.ManagerKey);
                            }

                            // Each recipient's record is read again to get the address. Keys with
                            // no record or an empty email are skipped without logging.
                            foreach (int nEmpKeyRcpt in nEmpKeyToNotifyList)
                            {
                                WtEmployee empRcpt = new WtEmployee();
                                empRcpt.AddKeyField("emp_key");
                                empRcpt.EmpKey = nEmpKeyRcpt;
                                if (empRcpt.Retrieve() == true && string.IsNullOrEmpty(empRcpt.Email) == false)
                                {
                                    email.To.Add(empRcpt.Email);
                                }
                            }

                            // The mail is sent only when the filtering left at least one address.
                            // Otherwise the result stays false.
                            if (email.To != null && email.To.Count > 0)
                            {
                                this.DoMailSend(email);
                                bRes = true;
                            }

                        }

                    }

                }
            }

            return bRes;
        }
        /// <summary>
        /// Returns active approval rows that are not complete and that the given employee should
        /// act on. Rows are included in two cases. The first is the caller's own rows, when the
        /// caller has ApprovalRequired set and has no employee approval date yet. The second is
        /// other people's rows, when the owner needs manager approval, has no manager approval date
        /// yet, and the caller is Admin (any owner) or Manager (only owners listed by
        /// GetWorkForKeyList). Callers at other levels see only their own rows.
        /// </summary>
        public static List<ApprovalEntry> GetPendingApprovalsList(int nEmpKey, DateTime dtStartDate, DateTime dtEndDate)
        {
            List<ApprovalEntry> retAppEntries = new List<ApprovalEntry>();

            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = nEmpKey;
                emp.Retrieve();

                WaspTimeRules rules = new WaspTimeRules();

                List<int> nEmpKeyList = new List<int>();
                // Only Manager-level callers get a work-for list. For everyone else it stays
                // empty, so the Contains test below is false.
                if (emp.EmpSecuritylevel == (int)SecurityLevel.Manager)
                {
                    int[] empManagerArray = rules.GetWorkForKeyList(emp.EmpKey);
                    if (empManagerArray != null)
                    {
                        nEmpKeyList = new List<int>(empManagerArray);
                    }
                }

                WtSqlSelect sqlSelect = new WtSqlSelect();
                sqlSelect.AddFromTable("approvals");
                sqlSelect.AddSelectColumn("*");

                // DateTime.MinValue turns off each bound. The start is padded to midnight and the
                // end to 23:59:59 of its day, so an end date given at any time of day still
                // includes rows that end on that day.
                if (dtStartDate > DateTime.MinValue)
                {
                    sqlSelect.AddWhereCriteria("approval_start >= '" + dtStartDate.ToString("yyyy-MM-dd 0:0:0.000") + "'");
                }

                if (dtEndDate > DateTime.MinValue)
                {
                    sqlSelect.AddWhereCriteria("approval_end <= '" + dtEndDate.ToString("yyyy-MM-dd 23:59:59.000") + "'");
                }

                // Both filters are always applied, so approvals that are complete or not active
                // never appear.
                sqlSelect.AddWhereCriteria("record_status = 1");
                sqlSelect.AddWhereCriteria("approval_complete = 'F'");

                WtSqlResults sqlRes = sqlSelect.ExecuteSql();

                for (int nRow = 0; nRow < sqlRes.GetRowCount(); nRow++)
                {
                    int nExecApprEmpKey = sqlRes.GetValueAsInt("emp_key", nRow);

                    ApprovalEntry apprEntry = new ApprovalEntry();
                    apprEntry.nApprovalId = sqlRes.GetValueAsInt("approval_id", nRow);
                    apprEntry.nEmpKey = sqlRes.GetValueAsInt("emp_key", nRow);
                    apprEntry.dtDateApprovalRequested = sqlRes.GetValueAsDateTime("date_approval_requested", nRow);
                    apprEntry.dtDateApprovedByEmployee = sqlRes.GetValueAsDateTime("data_approved_by_employee", nRow);
                    apprEntry.nApprovedManagerId = sqlRes.GetValueAsInt("approved_manager_id", nRow);
                    apprEntry.dtDateApprovedByManager = sqlRes.GetValueAsDateTime("date_approved_by_manager", nRow);
                    apprEntry.dtRejectedDate = sqlRes.GetValueAsDateTime("rejected_date", nRow);
                    apprEntry.sRejectedReason = sqlRes.GetValueAsString("rejected_reason", nRow);
                    apprEntry.nMinutesApproved = sqlRes.GetValueAsInt("minutes_approved", nRow);
                    apprEntry.dtApprovalStart = sqlRes.GetValueAsDateTime("approval_start", nRow);
                    apprEntry.dtApprovalEnd = sqlRes.GetValueAsDateTime("approval_end", nRow);

                    bool bManagerApprovalRequired = false;
                    bool bApprovalRequired = false;

                    //approval needed from who requested
                    WtEmployee nEmpKeyToRetApprvRequired = new WtEmployee();
                    nEmpKeyToRetApprvRequired.AddKeyField("emp_key");
                    nEmpKeyToRetApprvRequired.EmpKey = apprEntry.nEmpKey;
                    if (nEmpKeyToRetApprvRequired.Retrieve() == true)
                    {
                        bManagerApprovalRequired = nEmpKeyToRetApprvRequired.ManagerApprovalRequired;
                        bApprovalRequired = nEmpKeyToRetApprvRequired.ApprovalRequired;
                    }

                    bool bShouldAdd = false;

                    //case employee requested
                    if (apprEntry.nEmpKey == nEmpKey)
                    {
                        // A stored date at or below MinSqlDateTime counts as no employee approval
                        // yet.
                        if (bApprovalRequired == true && sqlRes.GetValueAsDateTime("data_approved_by_employee", nRow) <= Members.MinSqlDateTime)
                        {
                            bShouldAdd = true;
                        }
                    }

                    //case approval was requested by someone else
                    if (apprEntry.nEmpKey != nEmpKey)
                    {
                        if (bManagerApprovalRequired == true)
                        {
                            // The row stays pending for a manager until a manager approval date is
                            // stored.
                            if (sqlRes.GetValueAsDateTime("date_approved_by_manager", nRow) <= Members.MinSqlDateTime)
                            {
                                if (emp.EmpSecuritylevel == (int)SecurityLevel.Admin)
                                {
                                    bShouldAdd = true;
                                }
                                else if (emp.EmpSecuritylevel == (int)SecurityLevel.Manager)
                                {
                                    //is employee in the correct List?
                                    bShouldAdd = nEmpKeyList.Contains(apprEntry.nEmpKey);
                                }
                            }
                        }
                    }

                    if (bShouldAdd)
                    {
                        retAppEntries.Add(apprEntry);
                    }


                }

            }
            catch (SqlException sqle)
            {
                WaspLogger.Log(WtLogLevel.FatalError, sqle.Message);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.FatalError, e.Message);
            }

            return retAppEntries;
        }

        /// <summary>
        /// Array form of the static list builder. The filtering is the same.
        /// </summary>
        public ApprovalEntry[] GetPendingApprovalsCollection(int nEmpKey, DateTime dtStartDate, DateTime dtEndDate)
        {
            return PelriNex.GetPendingApprovalsList(nEmpKey, dtStartDate, dtEndDate).ToArray();
        }

        /// <summary>
        /// Passes a null connection and transaction to the full overload.
        /// </summary>
        public bool CheckTimecardWeekError(int nEmpKey, DateTime dtWeekStart)
        {
            return this.CheckTimecardWeekError(null, null, nEmpKey, dtWeekStart);
        }

        /// <summary>
        /// Checks the seven days starting at dtWeekStart and counts attendance_punches rows for
        /// this employee on each day. Returns true as soon as any day has an odd count; for
        /// example, a day with 3 punches stops the scan with true. Returns false when every day is
        /// even, including zero. A caught exception also returns true, so ApproveTimecard treats a
        /// failed check as an error week.
        /// </summary>
        public bool CheckTimecardWeekError(SqlConnection sqlConn, SqlTransaction sqlTran, int nEmpKey, DateTime dtWeekStart)
        {
            bool bRes = false;
            try
            {
                DateTime dtCheck = dtWeekStart;
                DateTime endweek = dtWeekStart.AddDays(6);
                // Comparing only the Date parts means a dtWeekStart with a time of day still
                // covers all seven days, from the start through start plus 6.
                while (dtCheck.Date <= endweek.Date)
                {
                    WtSqlCmd sqlCmd = new WtSqlCmd();
                    sqlCmd.AddTable("attendance_punches");
                    sqlCmd.AddSelectColumn("count (tc_emp)");
                    sqlCmd.AddWhereCriteria("tc_emp", "=", nEmpKey);
                    sqlCmd.AddWhereCriteria("tc_date", "=", dtCheck.Date);
                    WtSqlResults resSql = sqlCmd.ExecuteSql(sqlConn, sqlTran);
                    // Reads the first column of the first row, which holds the count selected
                    // above.
                    int nRes = resSql.GetValueAsInt(0, 0);
                    if (Members.IsOdd(nRes))
                    {
                        bRes = true;
                        break;
                    }
                    // Each following day is normalized to midnight before it is compared with
                    // tc_date.
                    dtCheck = dtCheck.AddDays(1).Date;
                }
            }
            catch (Exception e)
            {
                bRes = true;
                Log(WtLogLevel.FatalError, "Exception in CheckTimecardWeekError: "+ nEmpKey.ToString()+" "+dtWeekStart.ToShortDateString() + " " + e.Message);
            }
            return bRes;
        }

        /// <summary>
        /// Records an employee's or a manager's decision on the active approvals row that matches
        /// the exact employee, start and end. Returns 1 when the change is committed. Returns 0
        /// when no row matches, when an approval meets a week with an odd punch count, or when an
        /// exception is caught. A rejection is committed and may then email the manager.
        /// </summary>
        public int ApproveTimecard(int nEmpKey, DateTime dtApproveStart, DateTime dtApproveEnd, bool bApproved, string sReason, int nApprover)
        {
            int nRetVal = 0;

            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();

                sqlTran = sqlConn.BeginTransaction();

                WtApprovals apprTs = new WtApprovals();
                apprTs.AddKeyField("emp_key");
                apprTs.AddKeyField("approval_start");
                apprTs.AddKeyField("approval_end");
                apprTs.AddKeyField("record_status");
                apprTs.EmpKey = nEmpKey;
                // Start and end are matched exactly as passed, with no .Date applied, so any time
                // part must match the stored values.
                apprTs.ApprovalStart = dtApproveStart;
                apprTs.ApprovalEnd = dtApproveEnd;
                apprTs.RecordStatus = (int)RecordStatus.Active;

                if (apprTs.Retrieve(sqlConn, sqlTran) == true)
                {
                    if (bApproved == false)
                    {
                        // A rejection clears both approval dates, so the employee and the manager
                        // must both approve again where required.
                        apprTs.RejectedDate = DateTime.Now;
                        apprTs.RejectedReason = sReason;
                        apprTs.DataApprovedByEmployee = DateTime.MinValue;
                        apprTs.DateApprovedByManager = DateTime.MinValue;
                        apprTs.ApprovalComplete = false;
                    }
                    else
                    {
                        // An approver equal to the employee counts as the employee's own approval.
                        // Any other key is recorded as a manager approval, together with that
                        // approver's id.
                        if (nEmpKey == nApprover)
                        {
                            apprTs.DataApprovedByEmployee = DateTime.Now;
                        }
                        else
                        {
                            apprTs.DateApprovedByManager = DateTime.Now;
                            apprTs.ApprovedManagerId = nApprover;
                        }

                        apprTs.ApprovalComplete = false;

                        bool bManagerApprovalRequired = false;
                        bool bApprovalRequired = false;
                        WtEmployee empTest = new WtEmployee();
                        empTest.AddKeyField("emp_key");
                        empTest.EmpKey = nEmpKey;

                        if (empTest.Retrieve() == true)
                        {
                            bManagerApprovalRequired = empTest.ManagerApprovalRequired;
                            bApprovalRequired = empTest.ApprovalRequired;
                        }

                        // Each side defaults to satisfied, so a side that is not required never
                        // blocks completion. If the employee record cannot be read, both flags
                        // stay false and the row is marked complete.
                        bool bManagerGotRequired = true;
                        if (bManagerApprovalRequired==true)
                        {
                            bManagerGotRequired = false;
                            // Dates saved by earlier calls come from the retrieved row, so
                            // approvals add up over time. For example, an employee approval
                            // followed later by a manager approval makes a row complete when both
                            // are required.
                            if (apprTs.DateApprovedByManager > Members.MinSqlDateTime)
                            {
                                bManagerGotRequired = true;
                            }
                        }

                        bool bEmployeeGotRequired = true;
                        if (bApprovalRequired)
                        {
                            bEmployeeGotRequired = false;
                            if (apprTs.DataApprovedByEmployee > Members.MinSqlDateTime)
                            {
                                bEmployeeGotRequired = true;
                            }
                        }

                        if (bManagerGotRequired == true && bEmployeeGotRequired == true)
                        {
                            apprTs.ApprovalComplete = true;
                        }

                    }

                    if (bApproved == true)
                    {
                        // The punch check reuses this transaction. An odd-punch week is rolled
                        // back, and nothing about the approval is saved.
                        if (this.CheckTimecardWeekError(sqlConn, sqlTran, nEmpKey, dtApproveStart) == false)
                        {
                            // A successful approval clears any earlier rejection date and reason.
                            apprTs.RejectedDate = Members.MinSqlDateTime;
                            apprTs.RejectedReason = string.Empty;
                            apprTs.Update(sqlConn, sqlTran);
                            sqlTran.Commit();
                            nRetVal = 1;
                        }
                        else
                        {
                            Log(WtLogLevel.FatalError, "Attemp to approve timecard in error. timecard has missing punches. "+nEmpKey.ToString() +" "+ dtApproveStart.ToShortDateString());
                            sqlTran.Rollback();
                            nRetVal = 0;
                        }
                    }
                    else
                    {
                        apprTs.Update(sqlConn, sqlTran);
                        sqlTran.Commit();
                        nRetVal = 1;
                    }


                    // Runs only for rejections and only after the commit above, so whether the
                    // email is sent does not change the stored result.
                    if (bApproved == false && nEmpKey > 0)
                    {


                        WtEmployee empOrig = new WtEmployee();
                        empOrig.AddKeyField("emp_key");
                        empOrig.EmpKey = nEmpKey;
                        if (empOrig.Retrieve() && string.IsNullOrEmpty(empOrig.Email) == false)
                        {
                            // The manager's record is found through the employee's ManagerKey.
                            WtEmployee emp = Members.GetEmployeeRecord(Members.GetEmployeeRecord(nEmpKey).ManagerKey);

                            // The notice goes only to a manager who has an email address, and only
                            // when the employee needs manager approval. It is sent from the
                            // employee's own address and presents the rejection as the employee's
                            // change request.
                            if (empOrig.ManagerApprovalRequired == true && string.IsNullOrEmpty(emp.Email) == false)
                            {
                                WtEmailMessage email = new WtEmailMessage();

                                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                                sb.AppendLine("This is an email notification alert. ");
                                sb.AppendLine();
                                sb.AppendLine("A change request was submitted by this employee:");
                                sb.AppendLine(string.Format("Employee: {0}", Members.GetEmployeeName(nEmpKey, false)));
                                sb.AppendLine(string.Format("Week Start: {0}", dtApproveStart.ToShortDateString()));

                                sb.AppendLine();
                                sb.AppendLine("This week timecard is configured for approvals by employee's manager:");
                                sb.AppendLine(string.Format("Manager: {0}", Members.GetEmployeeName(Members.GetEmployeeRecord(nEmpKey).ManagerKey, false)));
                                sb.AppendLine();
                                sb.AppendLine("Employee change request message:");

                                // The rejection reason is copied into the body as given.
                                sb.AppendLine(sReason);
                                sb.AppendLine();
                                email.Body = sb.ToString();

                                email.From = empOrig.Email;

                                email.Subject = string.Format("Employee Timecard Change Request by {0} for Week Starting {1}", Members.GetEmployeeName(nEmpKey, false), dtApproveStart.ToShortDateString());

                                email.To.Add(emp.Email);

                                this.DoMailSend(email);
                            }
                        }
                    }

                }
                else
                {
                    // No active row matches the exact key, so the attempt is logged and rolled
                    // back and 0 is returned.
                    Log(WtLogLevel.FatalError, "Attemp to approve timecard without start entry: "+nEmpKey.ToString()+" "+ dtApproveStart.ToShortDateString());
                    sqlTran.Rollback();
                }

            }
            catch (Exception sqle)
            {
                if (sqlTran != null) sqlTran.Rollback();
                Log(WtLogLevel.FatalError, "Exception approving time for: " + nEmpKey.ToString() + " " + dtApproveStart.ToShortDateString() + " " + sqle.Message);
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }

            return nRetVal;
        }

        /// <summary>
        /// Returns true only when Members.KeyLevel is not 1, the employee exists, at least one of
        /// the two approval flags is set, and an active approvals row exists for exactly this start
        /// and end date. Whether that row is already complete is not checked. Exceptions are logged
        /// and return false.
        /// </summary>
        public bool ApprovalNeeded(DateTime dtWeekStart, DateTime dtWeekEnd, int nEmpKey)
        {
            bool bRes = false;

            try
            {
                if (Members.KeyLevel != 1)
                {
                    WtEmployee empTest = new WtEmployee();
                    empTest.AddKeyField("emp_key");
                    empTest.EmpKey = nEmpKey;
                    if (empTest.Retrieve() == true)
                    {
                        if (empTest.ManagerApprovalRequired == true || empTest.ApprovalRequired == true)
                        {
                            WtApprovals apprTs = new WtApprovals();
                            apprTs.AddKeyField("emp_key");
                            apprTs.AddKeyField("approval_start");
                            apprTs.AddKeyField("approval_end");
                            apprTs.AddKeyField("record_status");
                            apprTs.EmpKey = nEmpKey;
                            // The time part is dropped from both bounds so that callers passing
                            // dates with a time still match the stored week.
                            apprTs.ApprovalStart = dtWeekStart.Date;
                            apprTs.ApprovalEnd = dtWeekEnd.Date;
                            apprTs.RecordStatus = (int)RecordStatus.Active;

                            if (apprTs.Retrieve() == true)
                            {
                                bRes = true;
                            }

                        }
                    }

                }
            }
            catch (Exception e)
            {
                Log(WtLogLevel.FatalError, "Exception determining if an employee needs approval: " + nEmpKey.ToString() + " " + dtWeekStart.ToShortDateString() + " " + e.Message);
            }

            return bRes;
        }

        /// <summary>
        /// Reads every web_globals row and uses the cleanup time only when exactly one row exists.
        /// Zero rows, several rows, or an exception return MinSqlDateTime.
        /// </summary>
        public DateTime GetNextWebLogCleanupDateTime()
        {
            DateTime dtNext = Members.MinSqlDateTime;
            try
            {
                WtWebGlobals wgLookup = new WtWebGlobals();
                WtWebGlobals[] wgArr = wgLookup.RetrieveArray();
                if (wgArr.Length == 1)
                {
                    WtWebGlobals wg = wgArr[0];
                    dtNext = wg.NextSessionlogCleanup;
                }
            }
            catch (Exception e)
            {
                Log(WtLogLevel.FatalError, "Exception in GetNextWebLogCleanupDateTime: " + e.Message);
            }

            return dtNext;
        }

        /// <summary>
        /// Makes web_globals end up with one row that holds dtNew. With exactly one row, it updates
        /// with no where clause. With no rows, it inserts one. With several rows, it deletes them
        /// all and then inserts one. Returns true once committed.
        /// </summary>
        public bool SetNextWebLogCleanupDateTime(DateTime dtNew)
        {
            bool bRes = false;


            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();

                sqlTran = sqlConn.BeginTransaction();

                WtWebGlobals wgLookup = new WtWebGlobals();
                // The count is read inside the transaction, so the decision below and the write it
                // leads to are committed or rolled back together.
                WtWebGlobals[] wgArr = wgLookup.RetrieveArray(sqlConn, sqlTran);
                if (wgArr.Length == 1)
                {
                    WtSqlCmd sqlCmd = new WtSqlCmd();
                    sqlCmd.AddTable("web_globals");
                    sqlCmd.AddColumnValue("next_sessionlog_cleanup", dtNew);
                    sqlCmd.ExecuteUpdate(sqlConn, sqlTran);
                }
                else
                {
                    if (wgArr.Length > 1)
                    {
                        WtSqlCmd sqlDlt = new WtSqlCmd();
                        sqlDlt.AddTable("web_globals");
                        sqlDlt.ExecuteDelete(sqlConn, sqlTran);
                    }

                    WtSqlCmd sqlCmd = new WtSqlCmd();
                    sqlCmd.AddTable("web_globals");
                    sqlCmd.AddColumnValue("next_sessionlog_cleanup", dtNew);
                    sqlCmd.ExecuteInsert(sqlConn, sqlTran);
                }

                sqlTran.Commit();

                bRes = true;
            }
            catch (Exception e)
            {
                if (sqlTran != null) sqlTran.Rollback();
                Log(WtLogLevel.FatalError, "Exception in GetNextWebLogCleanupDateTime: " + e.Message);
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }

            return bRes;
        }

        public WaspPasswordPolicy GetPasswordPolicy()
        {
            // The id -99 marks an empty cache. The active policy is loaded once and kept in
            // m_PasswordPolicy. If no active policy is found, the id stays -99 and the next call
            // tries again.
            if (m_PasswordPolicy.nPolicyID == -99)
            {//here if we don't know the pasword policy
                WtPasswordPolicy policy = new WtPasswordPolicy();
                policy.AddKeyField("record_status");
                policy.RecordStatus = (int)RecordStatus.Active;
                policy.ShouldThrowRetrieveError = false;
                if (policy.Retrieve())
                {
                    m_PasswordPolicy.nPolicyID = policy.PolicyId;
                    m_PasswordPolicy.nPasswordLength = policy.PasswordLength;
                    m_PasswordPolicy.nNumberOfNumbers = policy.NumbersNumber;
                    m_PasswordPolicy.nNumberOfSymbols = policy.SymbolsNumber;
                    m_PasswordPolicy.nNumberOfLowerCase = policy.LowerCaseNumber;
                    m_PasswordPolicy.nNumberOfUpperCase = policy.UpperCaseNumber;
                    m_PasswordPolicy.strValidSymbols = policy.ValidSymbols;
                }
            }
            return m_PasswordPolicy;
        }

        /// <summary>
        /// Update the given password policy to the DB
        /// </summary>
        /// <returns>0 on success, 1 on internal DB error</returns>
        public int UpdatePasswordPolicy(WaspPasswordPolicy policy)
        {
            // Returns 0 on success and 1 when an existing policy id cannot be found or an
            // exception is caught.
            int nRes = 0; //by default assume success
            try
            {
                WtPasswordPolicy wtPolicy = new WtPasswordPolicy();
                if (policy.nPolicyID < 1) //0 or negative we insert
                {
                    wtPolicy.PasswordLength = policy.nPasswordLength;
                    wtPolicy.NumbersNumber = policy.nNumberOfNumbers;
                    wtPolicy.SymbolsNumber = policy.nNumberOfSymbols;
                    wtPolicy.UpperCaseNumber = policy.nNumberOfUpperCase;
                    wtPolicy.LowerCaseNumber = policy.nNumberOfLowerCase;
                    wtPolicy.ValidSymbols = policy.strValidSymbols;
                    // Insert leaves the cache untouched. The refresh call that follows reads the
                    // database only while the cached id is still -99; otherwise it returns the
                    // policy already cached.
                    wtPolicy.Insert();
                    GetPasswordPolicy(); //update 
                }
                else
                {
                    wtPolicy.AddKeyField("policy_id");
                    wtPolicy.PolicyId = policy.nPolicyID;
                    if (wtPolicy.Retrieve() == true)
                    {
                        wtPolicy.PasswordLength = policy.nPasswordLength;
                        wtPolicy.NumbersNumber = policy.nNumberOfNumbers;
                        wtPolicy.SymbolsNumber = policy.nNumberOfSymbols;
                        wtPolicy.UpperCaseNumber = policy.nNumberOfUpperCase;
                        wtPolicy.LowerCaseNumber = policy.nNumberOfLowerCase;
                        wtPolicy.ValidSymbols = policy.strValidSymbols;
                        wtPolicy.Update();
                        // The cache is replaced with the caller's object as given, so later
                        // GetPasswordPolicy calls return it without reading the database.
                        m_PasswordPolicy = policy;
                    }
                    else
                    {
                        nRes = 1;
                        Log(WtLogLevel.FatalError, "Error retrieve password policy: policy id = " + policy.nPolicyID.ToString());
                    }

                }
            }
            catch (Exception e)
            {
                Log(WtLogLevel.FatalError, "Error update password policy: " + e.ToString());
                nRes = 1;
            }
            return nRes;
        }

        /// <summary>
        /// Verify if the given password complies with the given password policy.
        /// </summary>
        /// <returns>>=0 for correct password according to the password policy>0 indicating finding else is an error code</returns>
        public int VerifyPassword(WaspPasswordPolicy policy, string strUser, string strPassword)
        {
            // Returns the code from WaspPassword.Verify unchanged, with no extra checks added
            // here.
            return WaspPassword.Verify(policy, strUser, strPassword);
        }

        /// <summary>
        /// Returns the fixed value 213 and touches no state.
        /// </summary>
        public int Testw()
        {
            return 213;
        }
    }

}
