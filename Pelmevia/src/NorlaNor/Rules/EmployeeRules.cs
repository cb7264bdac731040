/*
 * Business rules for employee records: moving a badge (and its fingerprints) to an employee,
 * archiving and license-checked restoring, active user and manager counts, new-employee defaults,
 * and lists of employee keys for time-card approval. The write operations open their own
 * connection and transaction from WtDbConnectionMgr, commit on success and roll back on caught
 * exceptions. Helpers that take a SqlConnection and SqlTransaction run inside the caller's unit of
 * work instead. The approval methods build lists of employees who need approval and of approvals
 * on record, then subtract one list from the other. A static one-employee cache, shared by the
 * lookup methods at the end, skips a database read when the same key is asked for twice in a row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using CyvaVik;
using Pelmevia.Generated;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using System.Collections;

namespace Pelmevia.NorlaNor.Rules
{
    /// <summary>
    /// Holds only static members, so every method is called on the type, and the single static
    /// field below is shared by all callers.
    /// </summary>
    class EmployeeRules
    {
        /// <summary>
        /// Holds the last employee retrieved by key in the lookup methods at the end of this class.
        /// A call whose key equals its EmpKey uses a Clone of it instead of querying. A different
        /// key triggers a Retrieve and, on success, replaces it. Nothing else in this class updates
        /// it, so after AssignBadge, Archive or UnArchive changes a record, a cached copy of that
        /// employee keeps its earlier values until another key is looked up.
        /// </summary>
        private static WtEmployee m_EmployeeCashe = new WtEmployee();

        public static bool Save( WtEmployee dbSaveEmployee )
        {
            bool resultOK = true;


            return resultOK;
        }

        /// <summary>
        /// Moves every fingerprint row from the old badge number to the new one, using the caller's
        /// connection and transaction so the change commits or rolls back with the caller's
        /// employee update. Both badges are strings that must parse as int. If the old one does not
        /// parse, nothing is read; if the new one does not, rows are read but none is changed.
        /// Example: old "1042" and new "2001" turns each row with badge_no 1042 into badge_no 2001.
        /// </summary>
        public static void UpdateBioscanFp(string sBadgeNew, string sBadgeOld, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            WtBioFingerPrints bioFp = new WtBioFingerPrints();
            // Filters the lookup on badge_no, so RetrieveArray returns all fingerprint rows for
            // the old badge, possibly none.
            bioFp.AddKeyField("badge_no");
            int nBadge = -1;
            if (int.TryParse(sBadgeOld, out nBadge))
            {
                bioFp.BadgeNo = nBadge;
                WtBioFingerPrints[] aBiofp = bioFp.RetrieveArray(sqlConn, sqlTran);
                if (aBiofp.Length > 0)
                {
                    foreach (WtBioFingerPrints biofp in aBiofp)
                    {
                        int nNewBadge = -1;
                        if (int.TryParse(sBadgeNew, out nNewBadge))
                        {
                            // Keys each update on fp_id, the row's own id, rather than on the
                            // badge number that is being changed.
                            biofp.AddKeyField("fp_id");
                            biofp.BadgeNo = nNewBadge;
                            biofp.Update(sqlConn, sqlTran);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives employee nEmpKey the badge number found on punch record nPunchId, all in one
        /// transaction, and returns true only after commit. nInUseByKey stays -1 unless the badge
        /// already belongs to an active employee; in that case it holds that employee's key and
        /// nothing changes. Ids of zero or below return false without touching the database. Any
        /// exception is logged and rolled back, and the method returns false.
        /// </summary>
        public static bool AssignBadge(int nPunchId, int nEmpKey, ref int nInUseByKey)
        {
            bool bRetVal = false;
            // Reset first, so on every false return other than the badge-in-use case the caller
            // sees -1 rather than a key left from an earlier call.
            nInUseByKey = -1;
            if ((nPunchId > 0) && (nEmpKey > 0))
            {
                SqlConnection conn = null;
                SqlTransaction trans = null;
                try
                {
                    conn = WtDbConnectionMgr.GetSqlConnection();
                    // One transaction spans the punch read, the badge-in-use check, the
                    // fingerprint move and the employee update, so either all of the writes commit
                    // or none do.
                    trans = conn.BeginTransaction();

                    // get punch record
                    WtPunchData punch = new WtPunchData();
                    punch.AddKeyField("punch_key");
                    punch.PunchKey = nPunchId;
                    if (punch.Retrieve(conn, trans))
                    {
                        // see if badge is already assigned to an active employee
                        WtEmployee empInUseBy = new WtEmployee();
                        // Active here means both record_status 1 and status 'A'. A holder that is
                        // archived (record_status 2) or has another status does not block the
                        // assignment. If the target employee is active and already holds this
                        // badge, this lookup finds them, and the method returns false with their
                        // own key in nInUseByKey.
                        empInUseBy.AddKeyField("badge_no");
                        empInUseBy.BadgeNo = punch.BadgeNo;
                        empInUseBy.AddKeyField("record_status");
                        empInUseBy.RecordStatus = 1;    // active only
                        empInUseBy.AddKeyField("status");
                        empInUseBy.Status = "A";        // active status
                        if (!empInUseBy.Retrieve(conn, trans))
                        {
                            WtEmployee emp = new WtEmployee();
                            emp.AddKeyField("emp_key");
                            emp.EmpKey = nEmpKey;
                            if (emp.Retrieve(conn, trans))
                            {
                                // move fingerprints from the old badge to the new one
                                UpdateBioscanFp(punch.BadgeNo, emp.BadgeNo, conn, trans);

                                // Fingerprints are moved before the badge is overwritten, because
                                // emp.BadgeNo must still hold the old badge that UpdateBioscanFp
                                // searches for. The call passes the new badge first and the old
                                // badge second.
                                emp.BadgeNo = punch.BadgeNo;
                                emp.Update(conn, trans);
                                // Commits only after both the fingerprint move and the employee
                                // update succeed. An exception in either one reaches the catch and
                                // is rolled back.
                                trans.Commit();
                                bRetVal = true;
                            }
                            else
                            {
                                // employee not found
                                trans.Rollback();
                                bRetVal = false;
                            }
                        }
                        else
                        {  // badge in use by another active employee
                            nInUseByKey = empInUseBy.EmpKey;
                            trans.Rollback();
                            bRetVal = false;
                        }
                    }
                    else
                    {
                        // No punch record has this key, so nothing was written and the transaction
                        // is rolled back.
                        trans.Rollback();
                        bRetVal = false;
                    }
                }
                catch (Exception x)
                {
                    // bRetVal keeps its false default here, because it is set to true only after
                    // Commit.
                    PelmeviaLogger.Log(WtLogLevel.error, "Exception in AssignBadge: " + x.Message);
                    if (trans != null)
                        trans.Rollback();
                }
                finally
                {
                    WtDbConnectionMgr.CloseConnection(conn);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Marks employee nEmpKey archived (record_status 2), clears its login and password, and
        /// deletes all of its employee_clocks rows, all in one transaction. Unlike AssignBadge, a
        /// key of zero is accepted. Returns true only after commit. A missing employee is logged
        /// and returns false with no commit. An exception is logged and rolled back, and the method
        /// returns false.
        /// </summary>
        public static bool Archive( int nEmpKey )
        {
            // called when user archives an employee record
            bool bRetVal = false;
            if ( nEmpKey >= 0 )
            {
                SqlConnection conn = null;
                SqlTransaction trans = null;
                try
                {
                    conn = WtDbConnectionMgr.GetSqlConnection();
                    trans = conn.BeginTransaction();
                    WtEmployee emp = new WtEmployee();
                    emp.AddKeyField( "emp_key" );
                    emp.EmpKey = nEmpKey;
                    if ( emp.Retrieve( conn, trans ) )
                    {
                        emp.RecordStatus = 2;       // archived
                        // The blank login and password are written together with the archived
                        // status, so the archived record keeps no credentials. UnArchive does not
                        // put them back.
                        emp.EmpLogin = "";
                        emp.EmpPassword = "";
                        emp.Update(conn, trans);
                        WtEmployeeClocks employeeClocks = new WtEmployeeClocks();
                        // Deletes by emp_key, removing every clock assignment for the employee.
                        // UnArchive later inserts a single row with ClockId 0 in their place.
                        employeeClocks.AddKeyField("emp_key");
                        employeeClocks.EmpKey = nEmpKey;
                        employeeClocks.Delete(conn, trans);

                        trans.Commit();
                        bRetVal = true;
                    }
                    else
                    {
                        PelmeviaLogger.Log( WtLogLevel.error, "Failed to find Archive Employee: " + nEmpKey);
                    }
                }
                catch (Exception x)
                {
                    PelmeviaLogger.Log(WtLogLevel.error, "Exception Archiving employee: " + x.Message );
                    if (trans != null)
                        trans.Rollback();
                }
                finally
                {
                    WtDbConnectionMgr.CloseConnection(conn);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Counts active (record_status 1) employees whose security level is 3 or null, on the
        /// caller's connection and transaction. Exceptions are not caught here and reach the
        /// caller. Returns 0 when the result has no rows.
        /// </summary>
        public static int GetUserCount(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            int nCount = 0;
            WtSqlSelect select = new WtSqlSelect();
            select.AddFromTable("employee");
            select.AddSelectColumn("Count(emp_key) as 'Count'");
            select.AddWhereCriteria("record_status = 1");
            select.AddWhereCriteria("emp_securitylevel=3 or emp_securitylevel is null");
            WtSqlResults result = select.ExecuteSql(sqlConn, sqlTran);
            if (result.RowCount > 0)
            {
                // Reads the aliased 'Count' column from row 0. An SQL COUNT without GROUP BY
                // returns exactly one row, so the RowCount test only matters if the result comes
                // back empty.
                nCount = result.GetValueAsInt("Count", 0);
            }
            return nCount;
        }
        /// <summary>
        /// Counts active employees whose security level is exactly 3, on a connection chosen by
        /// ExecuteSql. Unlike the overload above, rows with a null security level are not counted.
        /// SQL and other exceptions are logged and 0 is returned, so a failed query reads the same
        /// as having no users.
        /// </summary>
        public static int GetUserCount()
        {
            int nCount = 0;
            try
            {
                WtSqlSelect select = new WtSqlSelect();
                select.AddFromTable("employee");
                select.AddSelectColumn("Count(emp_key) as 'Count'");
                select.AddWhereCriteria("record_status = 1");
                select.AddWhereCriteria("emp_securitylevel=3");
                WtSqlResults result = select.ExecuteSql();
                if (result.RowCount > 0)
                {
                    nCount = result.GetValueAsInt("Count", 0);
                }
            }
            catch (System.Data.SqlClient.SqlException x)
            {
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }
            catch (Exception x)
            {
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }

            return nCount;
        }

        /// <summary>
        /// Counts active employees whose security level is below 3, on the caller's connection and
        /// transaction. In SQL a null level fails the &lt; 3 test, so employees without a level are
        /// never counted as managers. Exceptions propagate to the caller.
        /// </summary>
        public static int GetManagerCount(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            int nCount = 0;
            WtSqlSelect select = new WtSqlSelect();
            select.AddFromTable("employee");
            select.AddSelectColumn("Count(emp_key) as 'Count'");
            select.AddWhereCriteria("record_status = 1");
            select.AddWhereCriteria("emp_securitylevel<3");
            WtSqlResults result = select.ExecuteSql(sqlConn, sqlTran);
            if (result.RowCount > 0)
            {
                nCount = result.GetValueAsInt("Count", 0);
            }
            return nCount;
        }
        /// <summary>
        /// Runs the same manager count as the overload above, but without the caller's transaction.
        /// Exceptions are logged, and the method returns 0.
        /// </summary>
        public static int GetManagerCount()
        {
            int nCount = 0;
            try
            {
                WtSqlSelect select = new WtSqlSelect();
                select.AddFromTable("employee");
                select.AddSelectColumn("Count(emp_key) as 'Count'");
                select.AddWhereCriteria("record_status = 1");
                select.AddWhereCriteria("emp_securitylevel<3");
                WtSqlResults result = select.ExecuteSql();
                if (result.RowCount > 0)
                {
                    nCount = result.GetValueAsInt("Count", 0);
                }
            }
            catch (System.Data.SqlClient.SqlException x)
            {
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }
            catch (Exception x)
            {
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }
            return nCount;
        }
        /// <summary>
        /// Returns true when the active user count from GetUserCount(sqlConn, sqlTran) is at most
        /// nAllowedUsers in Members.m_StartupPacket; the result depends only on that user count.
        /// Equality passes: with 25 users allowed, 25 active users gives true and 26 gives false.
        /// Query exceptions propagate to the caller.
        /// </summary>
        public static bool CheckAllowedLicensesEmployees(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            bool bRetVal = false;
            int nAllowedUsers = Members.m_StartupPacket.nAllowedUsers;
            int nAllowedManagers = Members.m_StartupPacket.nAllowedManagers;
            int nUserCount = 0;
            int nManagerCount = 0;
            nUserCount = GetUserCount(sqlConn, sqlTran);
            nManagerCount = GetManagerCount(sqlConn, sqlTran);
            if (nUserCount <= nAllowedUsers)
            {
                bRetVal = true;
            }
            return bRetVal;
        }

        /// <summary>
        /// Applies the same test to managers: true when GetManagerCount is at most
        /// nAllowedManagers. For example, with 5 allowed, 5 counted gives true and 6 gives false.
        /// </summary>
        public static bool CheckAllowedLicensesManagers(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            bool bRetVal = false;
            int nAllowedManagers = Members.m_StartupPacket.nAllowedManagers;
            int nManagerCount = 0;
            nManagerCount = GetManagerCount(sqlConn, sqlTran);
            if (nManagerCount <= nAllowedManagers)
            {
                bRetVal = true;
            }
            return bRetVal;
        }


        /// <summary>
        /// Restores an archived employee after a license check. It resolves badge and employee-id
        /// clashes, re-enables the badge's fingerprints, sets the record active and gives it one
        /// employee_clocks row. The license counts come from the parameterless overloads before the
        /// transaction starts. The clash checks, id lookups and fingerprint updates also use
        /// parameterless ExecuteSql, RetrieveArray, Retrieve and Update calls rather than conn and
        /// trans. Only the employee update and the clock insert fall under the commit or rollback.
        /// Returns true only after commit.
        /// </summary>
        public static bool UnArchive(int nEmpKey)
        {
            // called when user re-stores an employee record from archive
            bool bRetVal = false;
            if (nEmpKey >= 0 )
            {
                int nAllowedUsers = Members.m_StartupPacket.nAllowedUsers;
                int nAllowedManagers = Members.m_StartupPacket.nAllowedManagers;
                int nUserCount = 0;
                int nManagerCount = 0;
                nUserCount = EmployeeRules.GetUserCount();
                nManagerCount = EmployeeRules.GetManagerCount();

                SqlConnection conn = null;
                SqlTransaction trans = null;
                try
                {
                    conn = WtDbConnectionMgr.GetSqlConnection();
                    trans = conn.BeginTransaction();

                    WtEmployee emp = new WtEmployee();
                    emp.AddKeyField( "emp_key" );
                    emp.EmpKey = nEmpKey;
                    if ( emp.Retrieve( conn, trans ) )
                    {
                        // Only active rows were counted above, so the employee being restored is
                        // added by hand to the pool for its level: below 3 counts as a manager,
                        // anything else as a user. Example: with 10 users allowed and 10 active
                        // users, restoring a level-3 employee makes 11, and the check below
                        // refuses it.
                        if (emp.EmpSecuritylevel < 3)
                            nManagerCount++;
                        else
                            nUserCount++;

                        if (nUserCount <= nAllowedUsers && nManagerCount <= nAllowedManagers)
                        {
                            // see if badge is already being used
                            WtSqlCmd cmd = new WtSqlCmd();
                            cmd.AddTable("employee");
                            cmd.AddSelectColumn("emp_key");
                            // Matches any other employee row with the same badge, whatever its
                            // record_status, so a badge held by another archived employee also
                            // counts as a clash.
                            cmd.AddWhereCriteria("badge_no", "=", emp.BadgeNo);
                            cmd.AddWhereCriteria("emp_key", "<>", emp.EmpKey);
                            WtSqlResults result = cmd.ExecuteSql();
                            if (result.RowCount > 0)
                            {
                                // change badge to next available
                                WtSqlCmd maxBadge = new WtSqlCmd();
                                maxBadge.AddTable("employee");
                                // Left-pads each badge to 20 characters with zeros so that the
                                // string MAX orders numerically. For badges "99" and "100", the
                                // padded values end in "099" and "100", and MAX picks the latter,
                                // whereas plain text comparison would pick "99". Convert.ToDecimal
                                // then yields 100, and the new badge becomes "101", written
                                // without padding. If the largest padded value is not a number,
                                // Convert.ToDecimal throws, and the outer catch rolls back.
                                maxBadge.AddSelectColumn("max(right(replicate('0', 20) + badge_no, 20)) as 'max'");
                                WtSqlResults resultBadge = maxBadge.ExecuteSql();
                                string badgeNo = resultBadge.GetValueAsString("max", 0);
                                decimal nBadgeNo = Convert.ToDecimal(badgeNo);
                                nBadgeNo++;
                                emp.BadgeNo = nBadgeNo.ToString();
                                PelmeviaLogger.Log(WtLogLevel.notice, "Unarchived employee " + emp.EmpKey + " badge number changed to " + emp.BadgeNo);
                            }

                            // see if employeeId is already being used
                            WtSqlCmd empCmd = new WtSqlCmd();
                            empCmd.AddTable("employee");
                            empCmd.AddSelectColumn("emp_key");
                            empCmd.AddWhereCriteria("emp_id", "=", emp.EmpId);
                            // Runs the same clash test for emp_id against every other employee
                            // row. The replacement is MAX(emp_id) + 1, cast to int; for example,
                            // 57 becomes 58.
                            empCmd.AddWhereCriteria("emp_key", "<>", emp.EmpKey);
                            WtSqlResults empResult = empCmd.ExecuteSql();
                            if (empResult.RowCount > 0)
                            {
                                // change employeeid to next available
                                WtSqlCmd maxEmpId = new WtSqlCmd();
                                maxEmpId.AddTable("employee");
                                maxEmpId.AddSelectColumn("max(emp_id) as 'max'");
                                WtSqlResults resultEmpId = maxEmpId.ExecuteSql();
                                decimal newEmpId = resultEmpId.GetValueAsDecimal("max", 0);
                                newEmpId++;
                                emp.EmpId = (int)newEmpId;
                                PelmeviaLogger.Log(WtLogLevel.notice, "Unarchived employee " + emp.EmpKey + " employee id changed to " + emp.EmpId);
                            }

                            // see if badge is in use by biofp
                            WtBioFingerPrints bioFp = new WtBioFingerPrints();
                            bioFp.AddKeyField("badge_no");
                            try
                            {
                                // Uses emp.BadgeNo after any replacement above, so a renumbered
                                // badge finds only fingerprints already stored under the new
                                // number. Convert.ToInt32 throws for a badge that is not an int
                                // string. That exception, like any other in this block, is
                                // swallowed by the empty catch, and the restore continues with the
                                // fingerprints left as they are. Each fingerprint found is re-read
                                // by fp_id and saved with UserEnabled set to true.
                                int nBadgeNo = Convert.ToInt32(emp.BadgeNo);
                                bioFp.BadgeNo = nBadgeNo;
                                WtBioFingerPrints[] aBioFp = bioFp.RetrieveArray();
                                for (int nIndex = 0; nIndex < aBioFp.Length; nIndex++)
                                {
                                    //now we need to re-enable the fp
                                    WtBioFingerPrints tmpFp = new WtBioFingerPrints();
                                    tmpFp.AddKeyField("fp_id");
                                    tmpFp.FpId = aBioFp[nIndex].FpId;
                                    if (tmpFp.Retrieve())
                                    {
                                        tmpFp.UserEnabled = true;
                                        tmpFp.Update();
                                    }
                                }
                            }
                            catch
                            {
                            }

                            // Record status 1 with status 'A' is the same pair AssignBadge treats
                            // as active, so after commit this employee's badge blocks assigning
                            // that badge to anyone else.
                            emp.RecordStatus = 1;       // unarchive
                            emp.Status = "A";
                            emp.Update(conn, trans);
                            WtEmployeeClocks empClocks = new WtEmployeeClocks();
                            // One clock row with ClockId 0 replaces the rows Archive deleted; the
                            // earlier clock assignments are not recovered.
                            empClocks.EmpKey = nEmpKey;
                            empClocks.ClockId = 0;
                            empClocks.Insert(conn, trans);

                            trans.Commit();
                            bRetVal = true;
                        }
                        else
                        {
                            // error unarchiving is out of licenses. 
                            PelmeviaLogger.Log(WtLogLevel.error, "Employee can not be unarchived. Out of licenses.");
                            // This path makes no commit, and the finally block only closes the
                            // connection.
                            bRetVal = false;
                        }
                    }
                    else
                    {
                        PelmeviaLogger.Log( WtLogLevel.error, "Failed to find UnArchive Employee: " + nEmpKey);
                    }
                }
                catch (Exception x)
                {
                    PelmeviaLogger.Log(WtLogLevel.error, "Exception UnArchiving employee: " + x.Message);
                    if (trans != null)
                        trans.Rollback();
                }
                finally
                {
                    WtDbConnectionMgr.CloseConnection(conn);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Builds an unsaved employee with defaults and writes nothing to the database. EmpKey is
        /// -1, which the key checks in this class reject. Group and department are 0. Security
        /// level 3 makes it count as a user in GetUserCount. The start date is today and
        /// BaseTimeZone is empty. Only MAX(emp_id) is read, to propose the next employee id.
        /// </summary>
        public static WtEmployee New()
        {
            WtEmployee temployee = new WtEmployee();
            temployee.EmpKey = -1;
            temployee.GroupId = 0;
            temployee.DeptId = 0;
            temployee.EmpSecuritylevel = 3; // employee
            temployee.StartDate = DateTime.Today;
            WtSqlSelect select = new WtSqlSelect();
            select.AddFromTable("employee");
            select.AddSelectColumn("MAX(emp_id) as 'Max'");
            WtSqlResults result = select.ExecuteSql();
            decimal maxEmp = -1;
            if (result.RowCount == 1)
            {
                maxEmp = result.GetValueAsDecimal("Max", 0);
            }
            // maxEmp starts at -1, so when no single row is read the increment gives 0 and EmpId
            // becomes -1. With a largest emp_id of 41, the increment gives 42. A query exception
            // is not caught here and reaches the caller.
            if (++maxEmp > 0)
            {
                temployee.EmpId = maxEmp;
            }
            else
            {
                temployee.EmpId = -1;
            }
            temployee.BaseTimeZone = "";
            return temployee;
        }

        /// <summary>
        /// Returns boxed int keys of active employees who need time-card approval and had activity
        /// in the range. Keys are merged from three sources: punches in attendance_punches, rows in
        /// absences, and overtime from GetEmployeesWhoWorkOvertime. Keys from the later sources are
        /// added only if they are not already in the list. An error sets strMsg and is logged, and
        /// the method returns whatever keys were collected before the failure.
        /// </summary>
        public static ArrayList GetEmployeesWhoNeedTimeCardApproval(DateTime dtStartDate, DateTime dtEndDate, ref string strMsg)
        {
            ArrayList values = new ArrayList();
            try
            {
                // Builds ( approval_required = 'T' or ( manager_approval_required = 'T' and
                // approval_on_overtime_only != 'T' ) ) and record_status = 1. Employees approved
                // on overtime only are left out here. They come in through
                // GetEmployeesWhoWorkOvertime, which also requires actual overtime hours.
                StringBuilder employeeApprovalCriteria = new StringBuilder(" ( ");
                employeeApprovalCriteria.Append("approval_required");
                employeeApprovalCriteria.Append(" = 'T'");
                employeeApprovalCriteria.Append(" or ");
                employeeApprovalCriteria.Append("( ");
                employeeApprovalCriteria.Append("manager_approval_required");
                employeeApprovalCriteria.Append(" = 'T'");
                employeeApprovalCriteria.Append(" and ");
                employeeApprovalCriteria.Append("approval_on_overtime_only");
                employeeApprovalCriteria.Append(" != 'T'");
                employeeApprovalCriteria.Append(" )");
                employeeApprovalCriteria.Append(" )");
                employeeApprovalCriteria.Append(" and ");
                employeeApprovalCriteria.Append("record_status");
                employeeApprovalCriteria.Append(" = 1");

                //get list of employees with punches in the date range that are required of supervisor approval
                WtSqlSelect previousWeekTimeCardsCommand = new WtSqlSelect();
                previousWeekTimeCardsCommand.AddFromTable("attendance_punches");
                previousWeekTimeCardsCommand.AddSelectColumn("distinct tc_emp");
                // Both ends are inclusive comparisons against the Date part of each argument, so
                // any time of day passed in is dropped.
                previousWeekTimeCardsCommand.AddWhereCriteria("tc_date", ">=", dtStartDate.Date);
                previousWeekTimeCardsCommand.AddWhereCriteria("tc_date", "<=", dtEndDate.Date);

                WtSqlSelect previousWeekYetToBeApprovedCommand = new WtSqlSelect();
                previousWeekYetToBeApprovedCommand.AddFromTable("employee");
                previousWeekYetToBeApprovedCommand.AddSelectColumn("emp_key");
                previousWeekYetToBeApprovedCommand.AddWhereCriteria(employeeApprovalCriteria.ToString());
                // The punch query is never run on its own. Its SQL text becomes an IN subquery, so
                // one statement filters employees by both the approval criteria and having punches
                // in the range.
                previousWeekYetToBeApprovedCommand.AddWhereCriteria("emp_key in (" + previousWeekTimeCardsCommand.ToSqlString() + ")");
                WtSqlResults previousWeekYetToBeApprovedResult = previousWeekYetToBeApprovedCommand.ExecuteSql();
                for (int nIndex = 0; nIndex < previousWeekYetToBeApprovedResult.GetRowCount(); nIndex++)
                {
                    values.Add(previousWeekYetToBeApprovedResult.GetValueAsInt("emp_key", nIndex));
                }

                //Look for time off taken
                WtSqlSelect timeOffCardsCommand = new WtSqlSelect();
                timeOffCardsCommand.AddFromTable("absences");
                timeOffCardsCommand.AddSelectColumn("distinct emp_key");
                timeOffCardsCommand.AddWhereCriteria("absence_date", ">=", dtStartDate.Date);
                timeOffCardsCommand.AddWhereCriteria("absence_date", "<=", dtEndDate.Date);

                WtSqlSelect timeOffYetToBeApprovedCommand = new WtSqlSelect();
                timeOffYetToBeApprovedCommand.AddFromTable("employee");
                timeOffYetToBeApprovedCommand.AddSelectColumn("emp_key");
                timeOffYetToBeApprovedCommand.AddWhereCriteria(employeeApprovalCriteria.ToString());
                timeOffYetToBeApprovedCommand.AddWhereCriteria("emp_key in (" + timeOffCardsCommand.ToSqlString() + ")");
                WtSqlResults timeOffYetToBeApprovedResult = timeOffYetToBeApprovedCommand.ExecuteSql();
                for (int nIndex = 0; nIndex < timeOffYetToBeApprovedResult.GetRowCount(); nIndex++)
                {
                    int nEmpKey = timeOffYetToBeApprovedResult.GetValueAsInt("emp_key", nIndex);
                    // ArrayList compares the boxed ints with Equals, so an employee found through
                    // both punches and absences is kept once.
                    if (!values.Contains(nEmpKey))
                    {
                        values.Add(nEmpKey);
                    }
                }

                // Passes strMsg through. A failure inside the overtime lookup sets strMsg there
                // and returns that method's partial list, and this method keeps the keys it
                // already has.
                ArrayList overtimeMembers = GetEmployeesWhoWorkOvertime(dtStartDate, dtEndDate, ref strMsg);
                for (int nIndex = 0; nIndex < overtimeMembers.Count; nIndex++)
                {
                    if (!values.Contains(overtimeMembers[nIndex]))
                    {
                        values.Add(overtimeMembers[nIndex]);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }
            catch (Exception x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }

            return values;
        }

        /// <summary>
        /// Returns distinct keys of employees with an active (record_status 1) approvals row that
        /// lies wholly inside the range. approval_start must fall on or after midnight of the start
        /// day, and approval_end no later than 23:59:59 on the end day. An approval that only
        /// overlaps the range is not returned. approval_complete is not tested, so pending and
        /// completed approvals both count.
        /// </summary>
        public static ArrayList GetEmployeesWhoseTimeCardsHaveSetToBeApproved(DateTime dtStartDate, DateTime dtEndDate, ref string strMsg)
        {
            ArrayList values = new ArrayList();
            try
            {
                WtSqlSelect approvalsCommand = new WtSqlSelect();
                approvalsCommand.AddFromTable("approvals");
                approvalsCommand.AddSelectColumn("distinct emp_key");
                approvalsCommand.AddWhereCriteria(
                    " ( approval_start >= '" + dtStartDate.ToString("yyyy-MM-dd 0:0:0.000") +
                    "' and approval_end <= '" + dtEndDate.ToString("yyyy-MM-dd 23:59:59.000") + "')");
                approvalsCommand.AddWhereCriteria("record_status = 1");
                WtSqlResults approvalsResult = approvalsCommand.ExecuteSql();
                for (int nIndex = 0; nIndex < approvalsResult.GetRowCount(); nIndex++)
                {
                    int nEmpKey = approvalsResult.GetValueAsInt("emp_key", nIndex);
                    if (!values.Contains(nEmpKey))
                    {
                        values.Add(nEmpKey);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }
            catch (Exception x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }

            return values;
        }

        /// <summary>
        /// Subtracts the employees from GetEmployeesWhoseTimeCardsHaveSetToBeApproved from those of
        /// GetEmployeesWhoNeedTimeCardApproval for the same range. Both calls share strMsg, so it
        /// ends up holding the message of the later failing call, or stays as passed in when
        /// neither fails.
        /// </summary>
        public static ArrayList GetEmployeesWhoseTimeCardsRequestApproval(DateTime dtStartDate, DateTime dtEndDate, ref string strMsg)
        {
            /// Gets a list of employee keys for employees who require approval in the date range.
            /// We obtain this list prior to removing any employees who have already approved their timecards.
            ArrayList requestedApproval = new ArrayList();
            requestedApproval = GetEmployeesWhoNeedTimeCardApproval( dtStartDate, dtEndDate, ref strMsg);


            /// gets a list of employee keys for employees whose timecards have been submitted for
            /// approval in the date range; they are removed from the list above
            ArrayList alreadyApproved = new ArrayList();
            alreadyApproved = GetEmployeesWhoseTimeCardsHaveSetToBeApproved(dtStartDate, dtEndDate, ref strMsg);

            foreach(int employeeKey in alreadyApproved)
            {
                // ArrayList.Remove drops the first equal boxed int and does nothing when the key
                // is absent, so keys that appear only in the second list are ignored.
                requestedApproval.Remove( employeeKey );
            }

            return requestedApproval;
        }

        /// <summary>
        /// Returns tc_emp keys of active employees flagged for approval on overtime only
        /// (approval_on_overtime_only 'T' and approval_required not 'T'). Each must have a time
        /// card in the range with non-zero tc_ovt_hrs or tc_ovt2_hrs. The timecards and employee
        /// tables are joined through emp_key = tc_emp. DISTINCT keeps each employee once even when
        /// several cards carry overtime.
        /// </summary>
        public static ArrayList GetEmployeesWhoWorkOvertime(DateTime dtStartDate, DateTime dtEndDate, ref string strMsg)
        {
            ArrayList values = new ArrayList();
            try
            {
                WtSqlSelect approvalsCommand = new WtSqlSelect();
                approvalsCommand.AddFromTable("timecards");
                approvalsCommand.AddFromTable("employee");
                approvalsCommand.AddSelectColumn("distinct tc_emp");
                approvalsCommand.AddWhereCriteria(" ( tc_ovt_hrs != 0  or tc_ovt2_hrs != 0 ) ");
                // tc_date is converted to datetime and compared with day-only strings, so the end
                // bound is midnight at the start of the end day. A converted tc_date exactly at
                // that midnight still matches.
                approvalsCommand.AddWhereCriteria(" ( convert(datetime, tc_date) >= '" + dtStartDate.ToString("yyyy-MM-dd") +
                    "' and convert(datetime, tc_date) <= '" + dtEndDate.ToString("yyyy-MM-dd") + "')");
                approvalsCommand.AddWhereCriteria("emp_key", "=", "tc_emp", false);
                approvalsCommand.AddWhereCriteria("approval_on_overtime_only", "=", 'T');
                approvalsCommand.AddWhereCriteria("approval_required", "!=", 'T');
                approvalsCommand.AddWhereCriteria("record_status = 1");

                WtSqlResults approvalsResult = approvalsCommand.ExecuteSql();
                for (int nIndex = 0; nIndex < approvalsResult.GetRowCount(); nIndex++)
                {
                    values.Add(approvalsResult.GetValueAsInt("tc_emp", nIndex));
                }
            }
            catch (System.Data.SqlClient.SqlException x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }
            catch (Exception x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }

            return values;
        }

        /// <summary>
        /// Differs from GetEmployeesWhoseTimeCardsRequestApproval in what it subtracts. It removes
        /// only completed approvals, found over the range that GetEmployeesWhoseTimeCardsApproved
        /// adjusts to pay-period week ends, rather than any approval lying inside the given range.
        /// strMsg is shared between both calls in the same way.
        /// </summary>
        public static ArrayList GetEmployeesWhoseTimeCardsNotApproved(DateTime dtStartDate, DateTime dtEndDate, ref string strMsg)
        {
            ArrayList requestedApproval = new ArrayList();
            //get list of employees who need punch card approval in the date range, regardless of whether they have approved or not
            requestedApproval = GetEmployeesWhoNeedTimeCardApproval( dtStartDate, dtEndDate, ref strMsg);

            //get the list of employees whose time cards have been approved in the pay period of the date range
            ArrayList alreadyApproved = new ArrayList();
            alreadyApproved = GetEmployeesWhoseTimeCardsApproved(dtStartDate, dtEndDate, ref strMsg);

            //now remove each employeekey in that list from the list of employees who need to approve
            //this way whatever remains is the list of employees who need to approve that have not already
            for (int nIndex = 0; nIndex < alreadyApproved.Count; nIndex++)
            {
                if (requestedApproval.Contains(alreadyApproved[nIndex]))
                {
                    requestedApproval.Remove(alreadyApproved[nIndex]);
                }
            }

            return requestedApproval;
        }

        /// <summary>
        /// Returns keys of employees with an active, completed (approval_complete 'T') approval
        /// whose approval_end falls in the range. The range is first replaced by the first and last
        /// entries of the week-end list that m_RemoteObject returns for it. With an empty list, the
        /// given dates are used.
        /// </summary>
        public static ArrayList GetEmployeesWhoseTimeCardsApproved(DateTime dtStartDate, DateTime dtEndDate, ref string strMsg)
        {
            ArrayList values = new ArrayList();
            try
            {
                // adjust dates to payperiod if the period displayed allows for it
                List<DateTime> weekEnds = new List<DateTime>(CyvaVik.Members.m_RemoteObject.GetWeekEndsInPayPeriodListFromPPInterval(dtStartDate, dtEndDate));
                if (weekEnds.Count > 0)
                {
                    dtStartDate = weekEnds[0];
                    dtEndDate = weekEnds[weekEnds.Count - 1];
                }

                WtSqlSelect approvalsCommand = new WtSqlSelect();
                approvalsCommand.AddFromTable("approvals");
                approvalsCommand.AddSelectColumn("distinct emp_key");
                approvalsCommand.AddWhereCriteria(
                    " ( approval_end >= '" + dtStartDate.ToString("yyyy-MM-dd 0:0:0.000") +
                    "' and approval_end <= '" + dtEndDate.ToString("yyyy-MM-dd 23:59:59.000") + "')");
                approvalsCommand.AddWhereCriteria("approval_complete", "=", 'T');
                approvalsCommand.AddWhereCriteria("record_status = 1");

                WtSqlResults approvalsResult = approvalsCommand.ExecuteSql();
                for (int nIndex = 0; nIndex < approvalsResult.GetRowCount(); nIndex++)
                {
                    values.Add(approvalsResult.GetValueAsInt("emp_key", nIndex));
                }
            }
            catch (System.Data.SqlClient.SqlException x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }
            catch (Exception x)
            {
                strMsg = x.Message;
                PelmeviaLogger.Log(WtLogLevel.error, x.Message);
            }

            return values;
        }

        /// <summary>
        /// Returns the employee's ApprovalRequired flag, reading the record through
        /// m_EmployeeCashe. Returns false for keys of zero or below, for an employee not found, and
        /// after any exception, which is logged. The four methods after it repeat this lookup and
        /// read other fields.
        /// </summary>
        public static bool EmployeeRequiresEmployeeApproval( int nEmpKey )
        {
            bool bRetVal = false;
            try
            {
                if ( nEmpKey > 0 )
                {
                    WtEmployee emp = new WtEmployee();
                    // On a cache hit, a Clone of the cached record is used and no query runs. On a
                    // miss, a successful Retrieve replaces the cache with a Clone of the result,
                    // and a failed Retrieve leaves the cache as it was.
                    if ( m_EmployeeCashe.EmpKey == nEmpKey ) 
                    {
                        emp = m_EmployeeCashe.Clone();
                    }
                    else
                    {
                        emp.AddKeyField("emp_key");
                        emp.EmpKey = nEmpKey;
                        if (emp.Retrieve())
                        {
                            m_EmployeeCashe = emp.Clone();
                        }
                    }
                    if (emp.EmpKey > 0)
                    {
                        if (emp.ApprovalRequired)
                        {
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        PelmeviaLogger.Log( WtLogLevel.error, "Error in EmployeeRequiresEmployeeApproval - Employee Not Found: " + nEmpKey);
                    }
                }
            }
            catch ( Exception x )
            {
                PelmeviaLogger.Log( WtLogLevel.error, "Exception in EmployeeRequiresEmployeeApproval: "  + x.Message );
            }
            return bRetVal;
        }

        /// <summary>
        /// Uses the same cached lookup as EmployeeRequiresEmployeeApproval but returns
        /// ManagerApprovalRequired. A record cached by any of the lookup methods skips the query
        /// here too.
        /// </summary>
        public static bool EmployeeRequiresManagerApproval( int nEmpKey )
        {
            bool bRetVal = false;
            try
            {
                if ( nEmpKey > 0 )
                {
                    WtEmployee emp = new WtEmployee();
                    if ( m_EmployeeCashe.EmpKey == nEmpKey ) 
                    {
                        emp = m_EmployeeCashe.Clone();
                    }
                    else
                    {
                        emp.AddKeyField("emp_key");
                        emp.EmpKey = nEmpKey;
                        if (emp.Retrieve())
                        {
                            m_EmployeeCashe = emp.Clone();
                        }
                    }
                    if (emp.EmpKey > 0)
                    {
                        if (emp.ManagerApprovalRequired)
                        {
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        PelmeviaLogger.Log( WtLogLevel.error, "Error in EmployeeRequiresManagerApproval - Employee Not Found: " + nEmpKey);
                    }
                }
            }
            catch ( Exception x )
            {
                PelmeviaLogger.Log( WtLogLevel.error, "Exception in EmployeeRequiresManagerApproval: "  + x.Message );
            }
            return bRetVal;
        }

        /// <summary>
        /// Uses the same cached lookup but returns ApprovalOnOvertimeOnly, with false for bad keys,
        /// missing employees and logged exceptions.
        /// </summary>
        public static bool EmployeeRequiresManagerApprovalOvertimeOnly( int nEmpKey )
        {
            bool bRetVal = false;
            try
            {
                if ( nEmpKey > 0 )
                {
                    WtEmployee emp = new WtEmployee();
                    if ( m_EmployeeCashe.EmpKey == nEmpKey ) 
                    {
                        emp = m_EmployeeCashe.Clone();
                    }
                    else
                    {
                        emp.AddKeyField("emp_key");
                        emp.EmpKey = nEmpKey;
                        if (emp.Retrieve())
                        {
                            m_EmployeeCashe = emp.Clone();
                        }
                    }
                    if (emp.EmpKey > 0)
                    {
                        if (emp.ApprovalOnOvertimeOnly)
                        {
                            bRetVal = true;
                        }
                    }
                    else
                    {
                        PelmeviaLogger.Log( WtLogLevel.error, "Error in EmployeeRequiresManagerApprovalOvertimeOnly - Employee Not Found: " + nEmpKey);
                    }
                }
            }
            catch ( Exception x )
            {
                PelmeviaLogger.Log( WtLogLevel.error, "Exception in EmployeeRequiresManagerApprovalOvertimeOnly: "  + x.Message);
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns the employee's Email. The result is empty when the key is not positive, the
        /// employee is missing, the address is empty, or an exception is logged.
        /// </summary>
        public static string GetEmployeeEmail( int nEmpKey )
        {
            string strRetVal = "";
            try
            {
                if ( nEmpKey > 0 )
                {
                    WtEmployee emp = new WtEmployee();
                    if ( m_EmployeeCashe.EmpKey == nEmpKey ) 
                    {
                        emp = m_EmployeeCashe.Clone();
                    }
                    else
                    {
                        emp.AddKeyField("emp_key");
                        emp.EmpKey = nEmpKey;
                        if (emp.Retrieve())
                        {
                            m_EmployeeCashe = emp.Clone();
                        }
                    }
                    if (emp.EmpKey > 0)
                    {
                        if (emp.Email.Length > 0)
                        {
                            strRetVal = emp.Email;
                        }
                    }
                    else
                    {
                        PelmeviaLogger.Log( WtLogLevel.error, "Error in GetEmployeeEmail - Employee Not Found: " + nEmpKey);
                    }
                }
            }
            catch ( Exception x )
            {
                PelmeviaLogger.Log( WtLogLevel.error, "Exception in GetEmployeeEmail: " + x.Message);
            }
            return strRetVal;
        }

        /// <summary>
        /// Returns the email of the employee whose key is in this employee's ManagerKey, or an
        /// empty string. The employee comes through the cache, but the manager record is always
        /// read fresh with Retrieve. The manager is not stored in m_EmployeeCashe, so the cache
        /// keeps holding the subordinate.
        /// </summary>
        public static string GetEmployeeManagerEmail( int nEmpKey )
        {
            string strRetVal = "";
            try
            {
                if ( nEmpKey > 0 )
                {
                    WtEmployee emp = new WtEmployee();
                    if ( m_EmployeeCashe.EmpKey == nEmpKey ) 
                    {
                        emp = m_EmployeeCashe.Clone();
                    }
                    else
                    {
                        emp.AddKeyField("emp_key");
                        emp.EmpKey = nEmpKey;
                        if (emp.Retrieve())
                        {
                            m_EmployeeCashe = emp.Clone();
                        }
                    }
                    if (emp.EmpKey > 0)
                    {
                        // A ManagerKey of zero or below skips the manager lookup, and the result
                        // stays empty.
                        if (emp.ManagerKey > 0)
                        {
                            WtEmployee mgr = new WtEmployee();
                            mgr.AddKeyField("emp_key");
                            mgr.EmpKey = emp.ManagerKey;
                            if (mgr.Retrieve())
                            {
                                if (mgr.Email.Length > 0)
                                {
                                    strRetVal = mgr.Email;
                                }
                            }
                        }
                    }
                    else
                    {
                        PelmeviaLogger.Log( WtLogLevel.error, "Error in GetEmployeeEmail - Employee Not Found: " + nEmpKey);
                    }
                }
            }
            catch ( Exception x )
            {
                PelmeviaLogger.Log( WtLogLevel.error, "Exception in GetEmployeeEmail: "  + x.Message);
            }
            return strRetVal;
        }
    }
}
