/*
 * Handles the QuickBooks import steps of the import/export wizard, along with the wizard's key
 * handling and its file-import field mapping. The employee import first writes QuickBooks list IDs
 * onto the existing employees held in m_dictWT5Emp2ListId. It then creates a new employee, plus a
 * bioscan fingerprint row, for every mapping-grid row marked ADDNEW, all inside one transaction.
 * The payroll-code import pulls wage items from QuickBooks, derives short codes from their names
 * and commits each item separately. The grid edit handlers keep m_dictWT5Emp2ListId and
 * Database2FileFieldMapping current, and m_Progress is shared with the QuickBooks status
 * callbacks.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

using Janus.Windows.GridEX;
using Janus.Windows.TimeLine;

using Pelmevia.Utility;
using Pelmevia.Wizard;
using Pelmevia.NorlaNor;
using Pelmevia.Generated;

using Pelmevia.QuickBooks;


namespace Pelmevia.Wizard.ImportExport
{
    public partial class ImportExportWizard : WizardBaseWithTabs
    {
        /// <summary>
        /// Checks in the employee table to see if the badge number already exists in the table.
        /// </summary>
        /// <param name="sqlconn"></param>
        /// <param name="sqlTran"></param>
        /// <param name="badgeToCheck"></param>
        private static bool isBadgeAlreadyInDB(System.Data.SqlClient.SqlConnection sqlConn, System.Data.SqlClient.SqlTransaction sqlTran, string badgeToCheck)
        {
            // Starts false, and it stays false when the query throws: the error is only logged, so
            // a failed lookup reads the same as "badge not found".
            bool isInDb = false;

            try
            {
                var sqlSelect = new Pelmevia.DataAccess.WtSqlSelect();
                sqlSelect.AddFromTable("employee");
                sqlSelect.AddSelectColumn("badge_no");
                // The badge column is converted to int before comparing, so a zero-padded stored
                // badge such as "00000000000000000043" matches a check value of "43".
                sqlSelect.AddWhereCriteria("CONVERT(int, badge_no)", "=", badgeToCheck, true);
                // Only active rows (record_status 1) count, so a deleted employee's badge is not
                // reported as taken.
                sqlSelect.AddWhereCriteria("record_status=1");
                
                DataAccess.WtSqlResults results = sqlSelect.ExecuteSql(sqlConn, sqlTran);

                // Any matching row at all is enough to report the badge as present.
                if (results.RowCount > 0)
                {
                    isInDb = true;
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, "Error in ImportExportWizard, isBadgeAlreadyInDB(): " + ex.Message);
            }

            return isInDb;
        }

         /// <summary>
         /// Update the Employee Table with the changes to the management panel.
         /// </summary>
        private void PerformEmployeeImportFromQB()
        {
            // Declared outside the try so that the finally block can hide the dialog even when
            // setup fails partway.
            Progress importFromQbProgress = null;

            // Both start null so the catch blocks roll back only when a transaction was actually
            // begun, and the finally block can always hand the connection back.
            System.Data.SqlClient.SqlConnection sqlConn = null;
            System.Data.SqlClient.SqlTransaction sqlTran = null;

            try
            {
                // Get the connection and start a transaction.
                sqlConn = DataAccess.WtDbConnectionMgr.GetSqlConnection();
                // One transaction covers both loops below and is committed only at the end, so a
                // failure on any employee undoes the list-ID updates and every insert made so far.
                sqlTran = sqlConn.BeginTransaction();

                // GetRows can include non-record rows; those are filtered by RowType in the loop
                // but still advance the progress bar.
                GridEXRow[] rows = wtListGridCyvaVikEmpMapping.GetRows();
                importFromQbProgress = new Progress();
                importFromQbProgress.ProgressTitle = this.Text;
                importFromQbProgress.ProgressStart = 0;
                importFromQbProgress.ProgressOfText = "Importing employee data...";
                // Both loops increment once per item, so the maximum is their sum; for example, 10
                // grid rows and 4 mapped employees give a maximum of 14.
                importFromQbProgress.ProgressMax = rows.Length + this.m_dictWT5Emp2ListId.Count;
                importFromQbProgress.ProgressInit();

                // Current counts are compared below with the allowed limits from the startup
                // packet before any new employee is inserted.
                int nUsers = Pelmevia.NorlaNor.Rules.EmployeeRules.GetUserCount();
                int nManagers = Pelmevia.NorlaNor.Rules.EmployeeRules.GetManagerCount();
                int nAllowedUsers = CyvaVik.Members.m_StartupPacket.nAllowedUsers;
                int nAllowedMagers = CyvaVik.Members.m_StartupPacket.nAllowedManagers;

                // Each key is an existing employee object and each value is the QuickBooks list ID
                // chosen for it in the grid; an entry that CellEdited cleared holds "" and is
                // written as such.
                foreach (var item in m_dictWT5Emp2ListId)
                {
                    var objEmployee = item.Key;
                    // Making emp_key the key field makes Update match the row by that column.
                    objEmployee.AddKeyField("emp_key");
                    objEmployee.QbEntityrefListid = item.Value;
                    objEmployee.Update(sqlConn, sqlTran);

                    importFromQbProgress.ProgressIncrement();
                }

                // Threaded through every InsertMatchingBioRecords call; once one badge is skipped
                // it stays true, and it is reported once after the commit.
                bool oneOrMoreBiorowSkipped = false;

                foreach (GridEXRow row in rows)
                {
                    // Only record rows can create employees; the progress increment below still
                    // runs for every row.
                    if (row.RowType == RowType.Record)
                    {
                        var cyvaVikEmployee = (string)row.Cells[COL_CYVAVIK_EMPLOYEES].Value;
                        var listId = (string)row.Cells[COL_QBLISTID].Value;
                        var qbEmployee = (string)row.Cells[COL_QUICKBOOKS_EMPLOYEES].Value;

                        // Rows mapped to an existing employee were already handled through the
                        // dictionary loop, so only rows marked ADDNEW create new employees here.
                        if (cyvaVikEmployee == ADDNEW)
                        {
                            var objEmployee = new WtEmployee();

                            // The QuickBooks name is split on single spaces into first, middle and
                            // last; for example "Ann B Cole" gives Ann, B and Cole, and any words
                            // after the third are ignored.
                            string[] splitName = qbEmployee.Split(' ');
                            objEmployee.EmpFname = splitName[0];
                            objEmployee.EmpMname = splitName[1];
                            objEmployee.EmpLname = splitName[2];

                            // Employee numbering starts with 1.
                            var sqlSelect = new Pelmevia.DataAccess.WtSqlSelect();
                            sqlSelect.AddFromTable("employee");
                            sqlSelect.AddSelectColumn("max(emp_id) +1 as maxemp");
                            // Running inside the transaction lets the query see employees inserted
                            // earlier in this same import, so each new employee gets the next id
                            // in turn.
                            var results = sqlSelect.ExecuteSql(sqlConn, sqlTran);

                            // An empty result means the table has no rows, so numbering starts at
                            // 1; otherwise, for example, a max emp_id of 41 gives 42.
                            objEmployee.EmpId = results.GetValueAsString("maxemp", 0) != "" ? Convert.ToDecimal(results.GetValueAsString("maxemp", 0)) : 1;

                            // If we start getting badge numbers in the hundreds of millions, we will have a problem here.

                            sqlSelect = new Pelmevia.DataAccess.WtSqlSelect();
                            sqlSelect.AddFromTable("employee");
                            // Casting to int takes the numeric maximum of the zero-padded badges,
                            // so "00000000000000000042" counts as 42 and the query returns 43.
                            sqlSelect.AddSelectColumn("max(cast(badge_no as int)) +1 as maxbadge");
                            results = sqlSelect.ExecuteSql(sqlConn, sqlTran);

                            // Padding to 20 characters matches the stored format; for example, 43
                            // becomes "00000000000000000043".
                            objEmployee.BadgeNo = results.GetValueAsString("maxbadge", 0).PadLeft(20, '0');

                            // Default department. There is always a 1 from the sql script.
                            // Department selection will not be available in the data import.
                            objEmployee.DeptId = 1;
                            // When at least one active department exists, the first row returned
                            // replaces the default of 1.
                            var sqlSelect_1 = new Pelmevia.DataAccess.WtSqlSelect();
                            sqlSelect_1.AddFromTable("department");
                            sqlSelect_1.AddSelectColumn("dept_id");
                            sqlSelect_1.AddWhereCriteria("record_status", "=", 1);
                            var results_1 = sqlSelect_1.ExecuteSql();
                            if (results_1.RowCount > 0)
                            {
                                objEmployee.DeptId = results_1.GetValueAsInt("dept_id", 0);
                            }

                            // Default group. There is always a 1 from the sql script.
                            objEmployee.GroupId = 1;
                            // Groups are chosen the same way: the first active group returned
                            // replaces the default of 1.
                            var sqlSelect1 = new Pelmevia.DataAccess.WtSqlSelect();
                            sqlSelect1.AddFromTable("groups");
                            sqlSelect1.AddSelectColumn("grp_id");
                            sqlSelect1.AddWhereCriteria("record_status", "=", 1);
                            var results1 = sqlSelect1.ExecuteSql();
                            if (results1.RowCount > 0)
                            {
                                objEmployee.GroupId = results1.GetValueAsDecimal("grp_id", 0);
                            }

                            // Fixed starting values for a new employee; QuickBooks supplies only
                            // the name and the list ID.
                            objEmployee.RecordStatus = 1;
                            objEmployee.Status = "A";
                            objEmployee.FullTimeEmp = "F";
                            // Stores the QuickBooks list ID so this employee stays linked to its
                            // QuickBooks entry for later imports and exports.
                            objEmployee.QbEntityrefListid = listId;
                            // The start date is taken from server time, not from the local clock.
                            objEmployee.StartDate = CyvaVik.Members.GetServerTime();
                            objEmployee.EmpSecuritylevel = 3;
                            objEmployee.BaseTimeZone = Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey;
                            objEmployee.ApprovalOnOvertimeOnly = false;
                            objEmployee.ApprovalRequired = false;
                            objEmployee.ManagerApprovalRequired = false;
                            objEmployee.NeverExportPayroll = false;
                            objEmployee.HourlyEmp = "0"; // Default to hourly.
                            objEmployee.ManagerKey = 0;
                            objEmployee.EmpPcpunchView = 0;

                            // The counter is incremented before the check, so this employee is
                            // included in it. For example, with 24 users and 25 allowed, this one
                            // makes 25 and is inserted, and the next makes 26 and throws.
                            nUsers++;

                            // The manager side of the check uses the count read before the loop.
                            if (nUsers <= nAllowedUsers && nManagers <= nAllowedMagers)
                            {
                                objEmployee.Insert(sqlConn, sqlTran);
                                // The fingerprint row goes into the same transaction, so a later
                                // rollback removes it together with the employee.
                                oneOrMoreBiorowSkipped = InsertMatchingBioRecords(sqlConn, sqlTran, oneOrMoreBiorowSkipped, objEmployee);
                            }
                            else
                            {
                                PelmeviaLogger.Log(WtLogLevel.debug, "nAllowedEmployees = " + nAllowedUsers);
                                PelmeviaLogger.Log(WtLogLevel.debug, "nAllowedManagers = " + nAllowedMagers);
                                PelmeviaLogger.Log(WtLogLevel.debug, "nUserCount = " + nUsers);
                                PelmeviaLogger.Log(WtLogLevel.debug, "nManagerCount = " + nManagers);
                                // Throwing abandons the whole import: the catch below rolls back
                                // every update and insert made earlier in this call.
                                throw new Exception(Pelmevia.Resources.WtLanguageStrings.IMPEXP_EMPLOYEECANNOTBEIMPORT);
                            }
                        }
                    }

                    importFromQbProgress.ProgressIncrement();
                }

                // Reached only when every row succeeded; nothing written above is permanent until
                // this point.
                sqlTran.Commit();

                // A skipped fingerprint row does not stop the import. Per-badge reasons were
                // already logged by InsertMatchingBioRecords, and this adds one summary line.
                if(oneOrMoreBiorowSkipped)
                {
                    PelmeviaLogger.Log(WtLogLevel.error, "One or more badge numbers did not get inserted to bioscan_fingerprints during the import.");
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, "PerformEmployeeImportFromQB SQL Exception: " + ex.Message);
                // The transaction is null when getting the connection or beginning the transaction
                // threw, so there is nothing to roll back in that case.
                if (sqlTran != null) sqlTran.Rollback();
                OnWizardError(ex.Message);
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, "PerformEmployeeImportFromQB Exception: " + ex.Message);
                if (sqlTran != null) sqlTran.Rollback();
                OnWizardError(ex.Message);
            }
            finally
            {
                // Runs on every path, so the connection is returned whether the import committed,
                // rolled back or failed before starting.
                DataAccess.WtDbConnectionMgr.CloseConnection(sqlConn);
                if (importFromQbProgress != null)
                {
                    importFromQbProgress.Hide();
                }
            }
        }

        /// <summary>
        /// Returns the incoming flag, set to true when this employee's badge could not get a
        /// fingerprint row, so the caller can accumulate the result across employees.
        /// </summary>
        private static bool InsertMatchingBioRecords(
            System.Data.SqlClient.SqlConnection sqlConn,
            System.Data.SqlClient.SqlTransaction sqlTran,
            bool oneOrMoreBiorowSkipped,
            WtEmployee emp)
        {
            // Starts as skipped and is cleared only after a successful insert, so every early exit
            // is logged with its reason.
            bool skipped = true;
            string reason = "Unknown or did not fail.";
            // Leading zeros are not significant, so they are excluded from the length check below.
            int numLeadingZeros = countLeadingZeros(emp);

            // Compares the significant digits with the 10 digits of Int32.MaxValue;
            // "00000000000000000043" has 2 significant digits and goes on, while 11 or more is
            // rejected here. Ten-digit values above Int32.MaxValue are caught by TryParse instead.
            if (emp.BadgeNo.Length - numLeadingZeros > Int32.MaxValue.ToString().Length)
            {
                reason = "Badge number too long.";
            }
            else
            {
                var objBioscanRecord = new WtBioFingerPrints();
                objBioscanRecord.AddKeyField("badge_no");
                // -1 serves as the marker for "not parsed", so a badge that parses to -1 is
                // treated the same as a parse failure.
                int parsedBadgeNo = -1;
                // TryParse accepts the leading zeros, so "00000000000000000043" yields 43.
                if (int.TryParse(emp.BadgeNo, out parsedBadgeNo) && parsedBadgeNo != -1)
                {
                    objBioscanRecord.BadgeNo = parsedBadgeNo;
                    // Retrieve looks up the row by badge_no; a true result means a row already
                    // exists, and it is left unchanged.
                    if (!objBioscanRecord.Retrieve(sqlConn, sqlTran))
                    {
                        // A new fingerprint row gets fixed initial values and empty user name and
                        // password.
                        objBioscanRecord.FingerIndex = -1;
                        objBioscanRecord.Lastupdated = System.DateTime.Now;
                        objBioscanRecord.Privilege = 0;
                        objBioscanRecord.UserEnabled = true;
                        objBioscanRecord.UserName = String.Empty;
                        objBioscanRecord.Password = String.Empty;

                        objBioscanRecord.Insert(sqlConn, sqlTran);
                        skipped = false;
                    }
                    else
                    {
                        reason = "Badge number already exists.";
                    }
                }
                else
                {
                    reason = "Badge number could not be parsed to an integer.";
                }
            }

            // One log line per skipped badge, carrying whichever reason was set on the way.
            if (skipped)
            {
                PelmeviaLogger.Log(WtLogLevel.error, "Skipped creating bioscan_fingerprints row for badge " + emp.BadgeNo + " because: " + reason);
                oneOrMoreBiorowSkipped = true;
            }

            return oneOrMoreBiorowSkipped;
        }

        /// <summary>
        /// Counts '0' characters from the start and stops at the first other character; "000120"
        /// gives 3, and a badge made only of zeros gives its full length.
        /// </summary>
        private static int countLeadingZeros(WtEmployee emp)
        {
            var ret = 0;

            for (var i = 0; i < emp.BadgeNo.Length; i++)
            {
                if (emp.BadgeNo[i] != '0')
                {
                    break;
                }

                ret++;
            }

            return ret;
        }

        /// <summary>
        /// Prepare a CyvaVik8 PayrollCD and set the progress bars.
        /// </summary>
        private void PerformPayrollCodesImportFromQB()
        {
            // Each payroll item gets its own transaction, and the variable is reset to null
            // between items.
            System.Data.SqlClient.SqlConnection sqlConn = null;
            System.Data.SqlClient.SqlTransaction sqlTran = null;

            try
            {
                // Painting is suspended until the ResumeLayout in the finally block, which runs on
                // every path.
                SuspendLayout();

                PelmeviaLogger.Log(WtLogLevel.info, "PerformPayrollCodesImportFromQB - Starting import");

                // Be sure to open a QuickBooks connection.
                if (WtQbManager.OpenQuickBooksConnection())
                {
                    // Instatiate the PayrollItem Object
                    var pelmeviaQbPayrollItem = new Pelmevia.QBConnect.WtQbWagePayrollItem();

                    // The first progress dialog tracks the QuickBooks fetch. Its maximum is 100
                    // because the status callback writes its value straight into ProgressValue.
                    PelmeviaLogger.Log(WtLogLevel.info, "PerformPayrollCodesImportFromQB - Loading Payroll Items");

                    // Set the progress bars.
                    m_Progress = new Progress();
                    m_Progress.ProgressTitle = this.Text;
                    m_Progress.ProgressStart = 0;
                    m_Progress.ProgressOfText = Resources.WtLanguageStrings.IMPEXP_LOADINGPAYROLLCODESFROMQUICKBOOKS;
                    m_Progress.ProgressMax = 100;
                    m_Progress.ProgressInit();

                    // The callback is registered before GetAllPayrollItems so that it can report
                    // during the fetch.
                    pelmeviaQbPayrollItem.SetStatusCallback(new Pelmevia.QBConnect.StatusCallback(QBCallback_ImportFromQbProgress_PayrollCodes));

                    // Get all the payroll items from QuickBooks.
                    var pelmeviaQbResults = pelmeviaQbPayrollItem.GetAllPayrollItems();
                    // The fetch dialog is replaced by a second one sized to the number of items
                    // returned, with one increment per item.
                    m_Progress.Hide();

                    // Set up the progress bar again for payroll items.
                    m_Progress = new Progress();
                    m_Progress.ProgressTitle = this.Text;
                    m_Progress.ProgressStart = 0;
                    m_Progress.ProgressOfText = Resources.WtLanguageStrings.IMPEXP_IMPORTINGPAYROLLCODESINTOCYVAVIK;
                    m_Progress.ProgressMax = pelmeviaQbResults.GetRowCount();
                    m_Progress.ProgressInit();

                    // Get a connection object
                    sqlConn = DataAccess.WtDbConnectionMgr.GetSqlConnection();
       
                    PelmeviaLogger.Log(WtLogLevel.info, "PerformPayrollCodesImportFromQB - Processing each payroll item");

                    // Columns are read by index: 0 is the item name, 1 is the active flag and 2 is
                    // the QuickBooks list ID.
                    for (int i = 0; i < pelmeviaQbResults.GetRowCount(); i++)
                    {
                        // Committed at the end of each iteration, so an exception rolls back only
                        // the current item; items already processed stay in the database.
                        sqlTran = sqlConn.BeginTransaction();

                        // Inserts paycd records for payroll codes from QB.
                        var objPayrollCodes = new WtPayrollCodes();
                        objPayrollCodes.PaycdName = pelmeviaQbResults.GetValueAsString(0, i);
                        // wage items that are unused have 'PaycdIsActive = FALSE'
                        bool bActive = pelmeviaQbResults.GetValueAsBool(1, i);

                        PelmeviaLogger.Log(WtLogLevel.info, "Paycode name from QB: " + objPayrollCodes.PaycdName);
                        // Empty-named or inactive items are only logged, but the loop still
                        // commits and advances the progress for them.
                        if (objPayrollCodes.PaycdName.Length > 0 && bActive != false)
                        {
                            // Builds the code from the first allowed character (letter, digit or
                            // '.') of each word, then extends it from the rest of the last word up
                            // to 6 characters. For example, "Regular Pay" gives "RPay" and
                            // "Overtime Rate 1.5" gives "OR1.5".
                            var strPaycd = new StringBuilder();
                            // Splitting on single spaces yields empty entries for repeated spaces;
                            // the length check below skips them.
                            string[] split = objPayrollCodes.PaycdName.Split(' ');

                            for (int j = 0; j < split.Length; j++)
                            {
                                if (split[j].Length > 0)
                                {
                                    string paycdChar = "";
                                    string allowedChars = "abcdefghijklmnopqrstuvwxyz01234567890.";

                                    bool go = true;
                                    int counter = 0;
                                    while (go)
                                    {
                                        paycdChar = split[j][counter].ToString();
                                        // The character is lowercased only for this test, and the
                                        // original character is appended, so "Regular" contributes
                                        // "R", not "r".
                                        if (paycdChar.ToLower().IndexOfAny(allowedChars.ToCharArray()) > -1)
                                        {
                                            strPaycd.Append(split[j][counter]);
                                            go = false;
                                        }
                                        else
                                        {
                                            // Disallowed characters are skipped; a word with no
                                            // allowed characters, such as "&", contributes
                                            // nothing.
                                            counter++;
                                            if (split[j].Length <= counter)
                                            {
                                                go = false;
                                            }
                                        }
                                    }
                                    // Applies only to the last word, and the pre-increment
                                    // continues just past the character already taken. The
                                    // 6-character limit governs only this extension; earlier words
                                    // add one character each regardless.
                                    while (j == split.Length - 1 &&
                                            strPaycd.Length < 6 &&
                                            split[j].Length > ++counter)
                                    {
                                        paycdChar = split[j][counter].ToString();
                                        if (paycdChar.ToLower().IndexOfAny(allowedChars.ToCharArray()) > -1)
                                        {
                                            strPaycd.Append(split[j][counter]);
                                        }
                                    }
                                }
                            }

                            // An empty code means no word had an allowed character, so the item is
                            // logged and not inserted.
                            if (strPaycd.Length > 0)
                            {
                                objPayrollCodes.PaycdPayrollCd = strPaycd.ToString();
                                objPayrollCodes.QbEntityrefListid = pelmeviaQbResults.GetValueAsString(2, i); //for later reference
                                objPayrollCodes.RecordStatus = 1;
                                objPayrollCodes.PaycdType = 0; //wages

                                // An existing row counts as a duplicate only when list ID, code
                                // and active status all match; the same code under a different
                                // list ID is still inserted.
                                var testCodes = new WtPayrollCodes();
                                testCodes.AddKeyField("qb_entityref_listid");
                                testCodes.AddKeyField("paycd_payroll_cd");
                                testCodes.QbEntityrefListid = objPayrollCodes.QbEntityrefListid;
                                testCodes.PaycdPayrollCd = objPayrollCodes.PaycdPayrollCd;
                                testCodes.AddKeyField("record_status");
                                testCodes.RecordStatus = 1;

                                if (!testCodes.Retrieve(sqlConn, sqlTran))
                                {
                                    objPayrollCodes.Insert(sqlConn, sqlTran);
                                    PelmeviaLogger.Log(WtLogLevel.info, "PerformPayrollCodesImportFromQB - Inserting: " + strPaycd.ToString());
                                }
                                else
                                {
                                    // A duplicate is only logged; the item's transaction is still
                                    // committed and the loop goes on.
                                    PelmeviaLogger.Log(WtLogLevel.error, "Duplicate QuickBooks ID or Code: " +
                                        objPayrollCodes.PaycdName + " : " + objPayrollCodes.PaycdPayrollCd);
                                }
                            }
                            else
                            {
                                PelmeviaLogger.Log(WtLogLevel.error, "No String Built: " + objPayrollCodes.PaycdName);
                            }
                        }
                        else
                        {
                            PelmeviaLogger.Log(WtLogLevel.error, "Paycode Length = 0 or inactive: " + objPayrollCodes.PaycdName);
                        }

                        // Commit this record
                        sqlTran.Commit();
                        // Cleared after the commit so that a catch block never rolls back a
                        // transaction that was already committed.
                        sqlTran = null;

                        // Increment the progress bar
                        m_Progress.ProgressIncrement();
                    }

                    // Hide the progress
                    m_Progress.Hide();
                }
                else
                {
                    OnWizardError(Pelmevia.Resources.WtLanguageStrings.IMPEXP_CANNOTESTABLISHAQUICKBOOKSCONNECTION);

                    if (sqlTran != null)
                    {
                        sqlTran.Rollback();
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);

                if (sqlTran != null)
                {
                    sqlTran.Rollback();
                }

                OnWizardError(ex.Message);
            }
            catch (Pelmevia.QBConnect.WtQbException pelmeviaEx)
            {
                // Error number 1008 gets a message saying the company file must be open; any other
                // QuickBooks error shows the verbose message from WtQbManager.
                if (pelmeviaEx.GetErrorNumber() == 1008)
                {
                    PelmeviaLogger.Log(WtLogLevel.error, WtQbManager.GetWtQbExceptionVerboseErrorMessage(pelmeviaEx) + " The QuickBooks file must be open.");
                    OnWizardError(Resources.WtLanguageStrings.IMPEXP_QUICKBOOKSERROR + "\nThe QuickBooks company file must be open to export times to QuickBooks.");
                }
                else
                {
                    PelmeviaLogger.Log(WtLogLevel.error, WtQbManager.GetWtQbExceptionVerboseErrorMessage(pelmeviaEx));
                    OnWizardError(Resources.WtLanguageStrings.IMPEXP_QUICKBOOKSERROR + "\n" + WtQbManager.GetWtQbExceptionVerboseErrorMessage(pelmeviaEx));
                }
            }
            catch (System.Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);

                if (sqlTran != null)
                {
                    sqlTran.Rollback();
                }

                OnWizardError(ex.Message);
            }
            finally
            {
                // Runs on every path: it closes the SQL connection, hides whichever progress
                // dialog is current and closes the QuickBooks connection, even when that
                // connection never opened.
                DataAccess.WtDbConnectionMgr.CloseConnection(sqlConn);

                if (m_Progress != null)
                {
                    m_Progress.Hide();
                }

                WtQbManager.CloseQuickBooksConnection();

                // Resume painting this dialog
                ResumeLayout();
            }
        }

        /// <summary>
        /// Updates employee list progress bar.
        /// 
        /// Handles the progress bar for the Employee Import.
        /// </summary>
        private void QBCallback_ImportFromQbProgress_Employees(decimal dValue)
        {
            // Called by the QuickBooks layer with a progress value that is copied into the dialog;
            // the null check covers callbacks that arrive when no dialog exists.
            try
            {
                if (m_Progress != null)
                {
                    m_Progress.ProgressValue = Convert.ToDouble(dValue);
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                // Unlike the payroll-code callback, this one also hides the dialog after a
                // failure.
                m_Progress.Hide();
            }
        }

        /// <summary>
        /// Updates payroll codes list progress bar.
        /// </summary>
        private void QBCallback_ImportFromQbProgress_PayrollCodes(decimal dValue)
        {
            // Same as the employee callback, but a failure is only logged and the dialog stays
            // visible.
            try
            {
                if (m_Progress != null)
                {
                    m_Progress.ProgressValue = Convert.ToDouble(dValue);
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
            }
        }
        /// <summary>
        /// Escape cancels and closes the wizard, and F1 opens help through the help button handler.
        /// Returning true marks the key as handled; every other key goes to the base class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool isDone = false;
            if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                isDone = true;
            }
            else if (keyData == Keys.F1)
            {
                isDone = true;
                WtHelpButton_Click(null, null);
            }

            if (!isDone)
            {
                isDone = base.ProcessDialogKey(keyData);
            }
            return isDone;
        }

        private void WtTabPage1_Click(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Index 0 selects Department, 1 Groups and 2 Employee; any other index leaves
                // FromFileImportTableType unchanged.
                switch (cbFileToTable.SelectedIndex)
                {
                    case 0:
                        FromFileImportTableType = FromFileImports.Department;
                        break;
                    case 1:
                        FromFileImportTableType = FromFileImports.Groups;
                        break;
                    case 2:
                        FromFileImportTableType = FromFileImports.Employee;
                        break;
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        private void buttonBrowse_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clearing FileName keeps the previous choice from prefilling the dialog; with the
                // existence checks enabled, only an existing single file can be returned.
                openFileDialog1.FileName = "";
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.CheckPathExists = true;
                openFileDialog1.Multiselect = false;
                DialogResult rc = openFileDialog1.ShowDialog();
                if (rc.Equals(DialogResult.OK))
                {
                    // The chained assignment sets FromFilePath and shows the same path in the text
                    // box.
                    txtFromFile.Text = FromFilePath = openFileDialog1.FileName;
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        private void lblDetails1_Click(object sender, EventArgs e)
        {

        }

        private void cboDelimiter_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The preview is rebuilt because a different delimiter changes how each line
                // splits into columns.
                LoadPreviewGridData();
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        private void chkFirstRowHeaders_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The preview is rebuilt because the header option decides whether the first row
                // is data or column names.
                LoadPreviewGridData();
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        private void btnAutoMap_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Grid row i is read with the same index as DatabaseTableFields[i], so the mapping
                // grid is expected to list the database fields in that order.
                for (int i = 0; i < DatabaseTableFields.Count; i++)
                {
                    bool matched = false;
                    for (int j = 0; j < FileTableFields.Count; j++)
                    {
                        string field1 = (string)DatabaseTableFields[i];
                        string field2 = (string)FileTableFields[j];
                        // The Contains check keeps only the first matching file field for each
                        // database field, and it also leaves existing mappings untouched.
                        if (MatchFields(field1, field2))
                            if (!Database2FileFieldMapping.Contains((string)DatabaseTableFields[i]))
                            {
                                Database2FileFieldMapping.Add((string)(DatabaseTableFields[i]), (string)(FileTableFields[j]));
                                GridEXRow row = gridEX_FieldMapping.GetRow(i);
                                if (row.RowType == RowType.Record)
                                {
                                    row.BeginEdit();
                                    row.Cells[FLD_MAPPEDTO].Value = (string)(FileTableFields[j]);
                                    row.EndEdit();
                                }
                                matched = true;
                            }
                    }
                    // A database field with no match and no existing entry is mapped to "", so
                    // every database field ends up with a key in the mapping.
                    if (!matched)
                        if (!Database2FileFieldMapping.Contains((string)DatabaseTableFields[i]))
                        {
                            Database2FileFieldMapping.Add((string)(DatabaseTableFields[i]), "");
                            GridEXRow row = gridEX_FieldMapping.GetRow(i);
                            if (row.RowType == RowType.Record)
                            {
                                row.BeginEdit();
                                row.Cells[FLD_MAPPEDTO].Value = "";
                                row.EndEdit();
                            }
                        }

                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        /// <summary>
        /// Validates a mapping choice before the cell accepts it. A file field already mapped
        /// elsewhere is rejected and the owning database field is shown; otherwise the row's label
        /// is translated through ReverseLabels and the mapping updated. An empty choice clears the
        /// row's mapping.
        /// </summary>
        private void gridEX_FieldMapping_UpdatingCell(object sender, UpdatingCellEventArgs e)
        {
            try
            {
                string strMappedTo = string.Empty;
                try
                {
                    // A non-string value throws on the cast and is swallowed, leaving the value
                    // empty, which is then treated as clearing the mapping.
                    strMappedTo = (string)e.Value;  // may be null
                }
                catch (Exception) { }

                if (strMappedTo == null)
                {
                    strMappedTo = string.Empty;
                }

                if (!strMappedTo.Equals(string.Empty))
                {
                    if (Database2FileFieldMapping.ContainsValue(strMappedTo))
                    {
                        string DBfield = "";
                        // A linear scan finds which database field already holds this file field,
                        // so the message can name it.
                        IDictionaryEnumerator fileFieldEnumerator = Database2FileFieldMapping.GetEnumerator();
                        fileFieldEnumerator.Reset();
                        while (fileFieldEnumerator.MoveNext())
                        {
                            if ((string)fileFieldEnumerator.Value == strMappedTo)
                            {
                                DBfield = (string)fileFieldEnumerator.Key;
                                break;
                            }
                        }
                        MessageBox.Show(Resources.WtLanguageStrings.IMPEXP_ALREADYMAPPED + "\r\n\r\n" + DBfield,
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Cancelling keeps the cell at its old value, so no two database fields
                        // end up sharing a file field.
                        e.Cancel = true;
                    }
                    else
                    {
                        GridEXRow row = gridEX_FieldMapping.GetRow();
                        if (row.RowType == RowType.Record)
                        {
                            // The grid shows display labels; ReverseLabels maps a label back to
                            // its database field name. A label without an entry changes nothing.
                            if (ReverseLabels.ContainsKey(((string)row.Cells[FLD_COLUMN_NAME].Value).ToString()) == true)
                            {
                                string field = (string)ReverseLabels[((string)row.Cells[FLD_COLUMN_NAME].Value).ToString()];
                                Database2FileFieldMapping[field] = strMappedTo;
                            }
                        }
                    }
                }
                else
                {
                    GridEXRow row = gridEX_FieldMapping.GetRow();
                    if (row.RowType == RowType.Record)
                        if (ReverseLabels.ContainsKey(((string)row.Cells[FLD_COLUMN_NAME].Value).ToString()) == true)
                        {
                            string field = (string)ReverseLabels[((string)row.Cells[FLD_COLUMN_NAME].Value).ToString()];
                            Database2FileFieldMapping[field] = strMappedTo;
                        }
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        private void WizardStatusBar_PanelClick(object sender, StatusBarPanelClickEventArgs e)
        {
        }

        private void label8_Click(object sender, EventArgs e)
        {

        }

        private void WtTabPage7_Click(object sender, EventArgs e)
        {
        }

        private void wtListGridCyvaVikEmpMapping_CellEdited(object sender, ColumnActionEventArgs e)
        {
            try
            {
                // Store the changes to the Add new or Row into the m_dict object
                // so that the Saving doesn't have to figure out what to do.
                var strCyvaVikEmployee = (string)wtListGridCyvaVikEmpMapping.SelectedItems[0].GetRow().Cells[COL_CYVAVIK_EMPLOYEES].Value;
                var strMapToItem = (string)wtListGridCyvaVikEmpMapping.SelectedItems[0].GetRow().Cells[COL_QBLISTID].Value;

                // First pass: find any employee already holding this list ID so it can be
                // released, which keeps each list ID with at most one employee.
                var flagClearExisting = this.m_dictWT5Emp2ListId.GetEnumerator();
                var foundClearExisting = false;

                while (!foundClearExisting)
                {
                    if (!flagClearExisting.MoveNext())
                    {
                        break;
                    }

                    if (strMapToItem == flagClearExisting.Current.Value)
                    {
                        foundClearExisting = true;
                    }
                }

                if (foundClearExisting)
                {
                    // Current still points at the matching entry because the loop exits without
                    // another MoveNext once the entry is found.
                    this.m_dictWT5Emp2ListId[flagClearExisting.Current.Key] = "";
                }

                // Only a real employee name takes the list ID; ADDNEW and DONTIMPORT leave it
                // unassigned in the dictionary.
                if (strCyvaVikEmployee != ADDNEW && strCyvaVikEmployee != DONTIMPORT)
                {
                    var findExisting = this.m_dictWT5Emp2ListId.GetEnumerator();
                    var found = false;

                    while (!found)
                    {
                        if (!findExisting.MoveNext())
                        {
                            break;
                        }

                        // Rebuilds "First Middle Last" with single spaces, which must equal the
                        // grid text exactly; an empty middle name produces two spaces between
                        // first and last.
                        var sb = new StringBuilder();
                        sb.Append(findExisting.Current.Key.EmpFname + " ");
                        sb.Append(findExisting.Current.Key.EmpMname + " ");
                        sb.Append(findExisting.Current.Key.EmpLname);

                        // Only employees with no list ID yet qualify, so when two employees share
                        // a name, the first unassigned one takes the mapping.
                        if (sb.ToString() == strCyvaVikEmployee && findExisting.Current.Value == "")
                        {
                            found = true;
                        }
                    }

                    if (found)
                    {
                        this.m_dictWT5Emp2ListId[findExisting.Current.Key] = strMapToItem;
                    }
                }

                // The value list behind the employee column is passed by reference so it can be
                // rebuilt to match the updated dictionary.
                var myVLI = wtListGridCyvaVikEmpMapping.RootTable.Columns[COL_CYVAVIK_EMPLOYEES].ValueList;

                // Pass in what you have, return what the list should be.
                RefreshCyvaVikActionChoices(ref myVLI);
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        private void wtListGridCyvaVikEmpMapping_CellUpdated(object sender, ColumnActionEventArgs e)
        {
            
        }

        private void wtListGridCyvaVikEmpMapping_CellValueChanged(object sender, ColumnActionEventArgs e)
        {

        }
    }
}
