/*
 * Holds part of the employee form: the steps that write one employee's time-clock fingerprint
 * record, clock assignments, pay rates and notes, and the loaders that fill the form's combo boxes
 * and lists. The write methods take the caller's SqlConnection and SqlTransaction, so their
 * inserts and deletes commit or roll back together with the rest of the save. The loaders call
 * ExecuteSql() with no connection argument and so run outside that transaction. Shared form state
 * links the two groups: the controls, m_CurrentEmp, m_Rates, m_NewNotes and m_DT_clockSelection.
 * The clock transfer in fptoDb reports its outcome through the static fpToDB_success flag and
 * ClockAccess.lastFPerror, not through a return value.
 */
namespace Pelmevia.NorlaNor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using Janus.Windows.UI.CommandBars;
    using Janus.Windows.UI.Tab;
    using Janus.Windows.GridEX;
    using Janus.Windows.GridEX.EditControls;
    using Pelmevia.Utility;
    using Pelmevia.ClockUtility;
    using Pelmevia.DataAccess;
    using Pelmevia.Generated;

    public partial class Employees : Form
    {
        #region biometric
        /// <summary>
        /// Creates or refreshes the fingerprint-user row for one badge from the clock name,
        /// password and security controls, inside the caller's transaction.
        /// </summary>
        private void insertUpdateBioscanFingerprints(SqlConnection sqlConn, SqlTransaction sqlTran, WtBioFingerPrints biofp, int nBadgeFromTxtbox)
        {
            try
            {
                // Retrieve fills biofp from the row matching its key and returns true if a row
                // exists; that decides update versus insert.
                if (biofp.Retrieve(sqlConn, sqlTran))
                {
                    // An existing row is rewritten only if the enroll box is ticked or a field
                    // differs. The stored password is decrypted so it can be compared with the
                    // plain text box.
                    if ((ckboxEnroll.Checked == true) ||
                        (txtClockName.Text != biofp.UserName) ||
                        (txtClockPassword.Text != WaspCrypt.Decrypt(biofp.Password)) ||
                        (cboxClockSecurity.SelectedIndex != biofp.Privilege))
                    {
                        biofp.UserName = txtClockName.Text;
                        // The password is always stored encrypted; only the comparison above works
                        // on the decrypted value.
                        biofp.Password = WaspCrypt.Encrypt(txtClockPassword.Text);
                        // The privilege is the selected index of the security combo, so the order
                        // of its items must match the stored privilege numbers.
                        biofp.Privilege = cboxClockSecurity.SelectedIndex;
                        biofp.Lastupdated = DateTime.Now;
                        biofp.Update(sqlConn, sqlTran); 
                    }
                }
                else
                {
                    // A new row gets the badge number passed in, is enabled, and has FingerIndex
                    // -1 because no finger has been captured for it yet.
                    biofp.BadgeNo = nBadgeFromTxtbox;
                    biofp.UserName = txtClockName.Text;
                    biofp.Password = WaspCrypt.Encrypt(txtClockPassword.Text);
                    biofp.Privilege = cboxClockSecurity.SelectedIndex;
                    biofp.UserEnabled = true;
                    biofp.FingerIndex = -1;
                    biofp.Lastupdated = DateTime.Now;
                    biofp.Insert(sqlConn, sqlTran);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller's save goes on without this
                // row.
                WaspLogger.Log(WtLogLevel.error, "Error in Employee dialog, insertUpdateBioscanFingerprints(): " + ex.Message);
            }
        }


        /// <summary>
        /// Returns true as soon as any active clock has ClockTypeId 2, and false when no clocks are
        /// active.
        /// </summary>
        private bool haveAtLeastOneOldFP(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            WtViewClocks vClock = new WtViewClocks();
            vClock.AddKeyField("clock_active_ind");
            vClock.ClockActiveInd = 1; // active
            WtViewClocks[] clocks = vClock.RetrieveArray(sqlConn, sqlTran);
            foreach (WtViewClocks curClock in clocks)
            {
                if (curClock.ClockTypeId == 2)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// An empty badge on m_CurrentEmp falls back to previousBadgeNo. A non-numeric badge makes
        /// Convert.ToInt32 throw a FormatException, which is not caught here.
        /// </summary>
        private int getBadgenoAsInt()
        {
            int nBadge = -1;
            if (!String.IsNullOrEmpty(m_CurrentEmp.BadgeNo))
            {
                nBadge = Convert.ToInt32(m_CurrentEmp.BadgeNo);
            }
            else
            {
                nBadge = this.previousBadgeNo;
            }
            return nBadge;
        }

        /// <summary>
        /// Reads a badge's fingerprints from the clock at comboIP into the database inside the
        /// caller's transaction. The result is left in the static fpToDB_success and not returned.
        /// The flag is reset first, so any early return or exception leaves it false.
        /// </summary>
        private static void fptoDb(SqlConnection sqlConn, SqlTransaction sqlTran, int nCurrBadge, DateTime frozenTime, WtSqlResults vClocksZK, string comboIP)
        {
            fpToDB_success = false;
            try
            {
                WtBioFingerPrints fpsClockSqlObj = new WtBioFingerPrints();
                // Clock settings are looked up by the IP picked in the combo. Their stored
                // algorithm string decides which fingerprint rows are deleted and what the device
                // must report.
                WtViewClocks aClockInfo = getZK_FpVclockFromClockSqlObj(comboIP);
                fpsClockSqlObj.AddKeyField("badge_no");
                fpsClockSqlObj.BadgeNo = nCurrBadge;
                int algorithm =ClockHelper.getAlgVersFromString(aClockInfo.ClockFpAlgorithm);

                // Existing fingerprint rows for this badge and algorithm are deleted before the
                // clock is contacted. Because this runs in the transaction, the rollback further
                // down restores them if the read fails.
                ClockHelper.deleteFProwsFromDB(algorithm, fpsClockSqlObj, sqlConn, sqlTran);


                // A fresh object is used for the copy so the badge key field added for the delete
                // does not carry over.
                fpsClockSqlObj = new WtBioFingerPrints();
                // Zero means connected; any other value is a device error code, which is turned
                // into text for the log.
                int connected = ClockHelper.makeSureConnected_ip(aClockInfo.ClockIpAddress);
                if (connected != 0)
                {
                    MessageBox.Show("Could not connect to clock " + aClockInfo.ClockDescription + " (" + aClockInfo.ClockIpAddress + ") ", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fpToDB_success = false;

WaspLogger.Log(WtLogLevel.error, "Employees function fptpDB() encountered error: " +
    "Could not connect to clock " + aClockInfo.ClockDescription + " (" + aClockInfo.ClockIpAddress + "), " +
    "clock returned error: " + ClockHelper.GetLastErrorToString(connected));

                    return;
                }

                string devVers = ClockHelper.getAlgVersFromDevice();
                // The device's algorithm version must be a prefix of the stored algorithm string.
                // For example, a stored "10.0" passes when the device reports "10". On a mismatch
                // the clock is re-enabled and unlocked, and the method returns.
                if (!aClockInfo.ClockFpAlgorithm.StartsWith(devVers))
                {
                    showAlgMismatch();
                    enableAndUnlockClock();
                    return;
                }


                    // Cancellation from the background worker is checked before and after the
                    // transfer. Each cancel path releases the clock through enableAndUnlockClock.
                    if (bhelper.WorkerThread.CancellationPending)
                    {
                        enableAndUnlockClock();
                        return;
                    }


                        // The clock is disabled while its fingerprints are read and re-enabled
                        // right after. If the read throws, the catch below re-enables it instead.
                        ClockAccess.enableClock(0);

                        ClockHelper.fpsToDBfromClock(sqlConn, sqlTran, aClockInfo, frozenTime, fpsClockSqlObj, nCurrBadge);

                        ClockAccess.enableClock(1);


                    if (bhelper.WorkerThread.CancellationPending)
                    {
                        enableAndUnlockClock();
                        return;
                    }


                // ClockAccess.lastFPerror holds the outcome of the read: 1 is success. 0 means no
                // fingerprints were found. -2 shows the settings message unless the clock type is
                // 2, in which case the device error text is shown. Any other value also shows the
                // device error text.
                if (ClockAccess.lastFPerror != 1)
                {
                    if (ClockAccess.lastFPerror == 0)
                    {
                        MessageBox.Show("No fingerprints were found for this badge on the selected clock. Please register a fingerprint and try again.", "No Fingerprints Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else if (ClockAccess.lastFPerror == -2)
                    {
                        if ((aClockInfo.ClockType != 2))
                        {
                            showAlgMismatch();
                        }
                        else
                        {
                            MessageBox.Show("Error returned from device: " + ClockHelper.GetLastErrorToString(ClockAccess.lastFPerror), "WaspTime", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Error returned from device: " + ClockHelper.GetLastErrorToString(ClockAccess.lastFPerror), "WaspTime", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    fpToDB_success = false;
                    // On a failed read, the whole caller transaction is rolled back, including the
                    // delete above, so the caller must not commit it afterwards.
                    sqlTran.Rollback();
                    enableAndUnlockClock();
                }
                else
                {
                    fpToDB_success = true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the clock is released. fpToDB_success keeps the false
                // set at entry.
                WaspLogger.Log(WtLogLevel.error, "Employees function fptpDB() encountered error: " + ex.Message);
                enableAndUnlockClock();
            }
        }
        /// <summary>
        /// Shared message for a device whose algorithm setting disagrees with the stored clock
        /// settings.
        /// </summary>
        private static void showAlgMismatch()
        {
            MessageBox.Show("Device Communication Error. Please check the clock settings including fingerprint algorithm version. " +
            "Go to Clock Setup Window, select the clock, click Edit, check all the clock settings and click Save to " +
            "sync these settings to the clock.", "WaspTime", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion ebiometric
        /// <summary>
        /// Replaces the employee's clock assignments with the clocks ticked in m_DT_clockSelection,
        /// inside the caller's transaction.
        /// </summary>
        private void UpdateEmployeeClocksFromGrid(SqlConnection sqlConn, SqlTransaction sqlTran, int nProcessedEmpKey)
        {
            try
            {
                List<int> clockListChecked = new List<int>();
                int nRow;
                int nClockId;
                for (nRow = 0; nRow < m_DT_clockSelection.Rows.Count; nRow++)
                {
                    nClockId = -1;
                    // A row counts as ticked when its check column (named " ") converts to the
                    // text "True". Its clock id comes from hidden_col_clockid.
                    if (m_DT_clockSelection.Rows[nRow][" "].ToString() == "True")
                    {
                        // A failed parse leaves nClockId at 0, not -1, so only a parsed negative
                        // id reaches the throw below. That throw is caught by the general handler
                        // at the end and only logged.
                        int.TryParse(m_DT_clockSelection.Rows[nRow]["hidden_col_clockid"].ToString(), out nClockId);
                        if (nClockId > -1)
                        {
                            clockListChecked.Add(nClockId);
                        }
                        else
                        {
                            // The save() option should be prevented if there is an invalid clock id in the grid.
                            throw new Exception("An invalid clock id was found in function Save(), cannot save results for the current employee.");
                        }
                    }
                }

                WtEmployeeClocks aWtEmpClocks = new WtEmployeeClocks();
                aWtEmpClocks.AddKeyField("emp_key");
                aWtEmpClocks.EmpKey = nProcessedEmpKey;
                // The existing rows are read only to see whether any exist. Delete then removes
                // every row matching the emp_key key field.
                WtEmployeeClocks[] empClocks = aWtEmpClocks.RetrieveArray(sqlConn, sqlTran);
                if (empClocks.Length > 0)
                {
                    aWtEmpClocks.Delete(sqlConn, sqlTran);
                }

                // When every grid row is ticked, one row with ClockId 0 is stored in place of one
                // row per clock. For example, 3 of 3 ticked stores a single 0, while 2 of 3 stores
                // two rows. An empty grid also takes this branch, since 0 equals 0.
                if (clockListChecked.Count == m_DT_clockSelection.Rows.Count)
                {
                    // Special Case, the record to be insert is '0' for ALL clocks.
                    aWtEmpClocks.ClockId = 0;
                    aWtEmpClocks.Insert(sqlConn, sqlTran);
                }
                else
                {
                    // The same object, keyed on emp_key, is reused for each insert; only ClockId
                    // changes.
                    foreach (int nCurClockId in clockListChecked)
                    {
                        aWtEmpClocks.ClockId = nCurClockId;
                        aWtEmpClocks.Insert(sqlConn, sqlTran);
                    }
                }
            }
            catch (WtDbException ex)
            {
                // Database errors are logged and rethrown so the caller's save can see the
                // failure. Any other error is only logged.
                WaspLogger.Log(WtLogLevel.error, "Error in UpdateEmployeeClocksFromGrid(): " + ex.Message);
                throw;
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Error in UpdateEmployeeClocksFromGrid(): " + ex.Message);
            }

        }

        /// <summary>
        /// Finds the time zone whose display name equals the Name of the item at nIndex in cbPick.
        /// Returns an empty string when none matches. An index outside the combo's items makes the
        /// Items lookup throw.
        /// </summary>
        private string GetTimeZoneKeyFromIndex(int nIndex, ComboBox cbPick )
        {            
            IDictionary<string, Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation> m_Zones = Pelmevia.Utility.TimeZoneInfo.GetStaticTimeZones();
            string sKey = "";
            foreach (Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation item in m_Zones.Values)
            {
                if (Pelmevia.Utility.TimeZoneInfo.GetTimeZoneDisplayName(item.Key) == ((Pelmevia.Utility.WaspMembers.WtDualObject)cbPick.Items[nIndex]).Name)
                {
                    sKey = item.Key;
                    break;
                }
            }
            return sKey;
        }

        /// <summary>
        /// Writes only the notes added during this session (m_NewNotes) against the employee. A key
        /// of 0 or less writes nothing, and m_NewNotes is left as it is.
        /// </summary>
        private void ProcessEmpNotes(int nEmpKey, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            // Inserts the notes into the database, if the employee key is valid
            if (nEmpKey > 0)
            {
                if (m_NewNotes.Count > 0)
                {
                    for (int x = 0; x < m_NewNotes.Count; x++)
                    {
                        WtNotes note = new WtNotes();
                        note.AddKeyField("note_form_id");
                        note.AddKeyField("note_item_id");
                        // Notes are shared across forms, so each one is tagged with the employee
                        // form id and the employee key.
                        note.NoteFormId = (int)WaspMembers.Constants.WtFormNames.employee;
                        note.NoteItemId = nEmpKey;
                        note.NoteAddedBy = ((structNote)m_NewNotes[x]).nAddedBy;
                        note.DateUpdated = ((structNote)m_NewNotes[x]).dtTimeStamp;
                        note.RecordStatus = 1;
                        note.NoteDesc = ((structNote)m_NewNotes[x]).sNote;
                        note.Insert(sqlConn, sqlTran);
                    }
                }
            }
        }

        /// <summary>
        /// Fills job_rate_history from the employee's active rate_history rows, but only when the
        /// employee has no job_rate_history rows yet. Existing rows are never changed.
        /// </summary>
        private void ProcessEmpJobRateHistory(int nEmpKey, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            //Copy all rate_history records into job_rate_history, However if there are already job_rate_history records keep them...
            WtJobRateHistory wjr = new WtJobRateHistory();
            wjr.AddKeyField("emp_key");
            wjr.EmpKey = nEmpKey;
            WtJobRateHistory[] wjra = wjr.RetrieveArray(sqlConn, sqlTran);
            if (wjra.Length == 0)
            {
                //Copy all rate_history records into job_rate_history, However if there are already job_rate_history records keep them...
                WtRateHistory aWtRateHistory = new WtRateHistory();
                aWtRateHistory.AddKeyField("emp_key");
                aWtRateHistory.AddKeyField("record_status");
                aWtRateHistory.RecordStatus = 1;
                aWtRateHistory.EmpKey = nEmpKey;
                WtRateHistory[] aRate;
                aRate = aWtRateHistory.RetrieveArray(sqlConn, sqlTran);
                foreach (WtRateHistory curWtRateHistory in aRate)
                {
                    // For an employee whose HourlyEmp is "0", the rate is divided by 2080 before
                    // copying; for example, 41600 becomes 20. Only the in-memory object is
                    // changed, not the rate_history row.
                    if (m_CurrentEmp.HourlyEmp.ToUpper() == "0") // false
                    {
                        curWtRateHistory.Rate /= (decimal)2080.0;
                    }
                    // One object is reused for every insert, with all its fields set again on each
                    // pass.
                    wjr.EmpKey = curWtRateHistory.EmpKey;
                    wjr.Rate = curWtRateHistory.Rate;
                    wjr.DateUpdated = CyvaVik.Members.GetServerTime();
                    wjr.RateEffectiveDate = curWtRateHistory.RateEffectiveDate;
                    wjr.RecordStatus = aWtRateHistory.RecordStatus;
                    wjr.Insert(sqlConn, sqlTran);
                }
            }
        }
         
        /// <summary>
        /// Replaces all rate_history rows for the employee with the contents of m_Rates. m_Rates
        /// must therefore hold the full rate list, not just new entries. A key of 0 or less changes
        /// nothing.
        /// </summary>
        private void ProcessEmpRateHistory(int nEmpKey, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            if (nEmpKey > 0)
            {
                // Delete all the Rate information for the current user first.
                WtSqlDelete aSqlDelete = new WtSqlDelete();
                aSqlDelete.SetTableName("rate_history");
                aSqlDelete.AddWhereCriteria("emp_key", "=", nEmpKey);
                // The delete runs first in the same transaction, so a failed insert that rolls
                // back the save also restores the old rates.
                aSqlDelete.ExecuteSql(sqlConn, sqlTran);

                for (int x = 0; x < m_Rates.Count; x++)
                {
                    // Insert The Rates into the database, as long as the emp key is valid.
                    WtRateHistory rate = new WtRateHistory();
                    rate.AddKeyField("emp_key");
                    // DateUpdated comes from the server clock, not the local machine, so
                    // timestamps agree across workstations.
                    rate.AddKeyField("rate_effective_date");
                    rate.EmpKey = nEmpKey;
                    rate.Rate = ((sRate)m_Rates[x]).dRate;
                    rate.DateUpdated = CyvaVik.Members.GetServerTime();
                    rate.RateEffectiveDate = ((sRate)m_Rates[x]).dtEffectiveDate;
                    rate.RecordStatus = 1;
                    rate.Insert(sqlConn, sqlTran);
                }
            }

        }

        /// <summary>
        /// Each department item is a WtDualObject carrying dept_id and dept_name, so callers read
        /// the selected item's Id to get the department.
        /// </summary>
        private void PopulateDepartments()
        {
            // Populates the department menu with departments found in the department table of the database
            // Runs at form launch
            cbDepartment.Items.Clear();
            WaspMembers.WtDualObject woObject = new WaspMembers.WtDualObject();
            WtSqlSelect aSqlSelect = new WtSqlSelect();
            aSqlSelect.AddFromTable("department");
            aSqlSelect.AddSelectColumn("dept_id");
            aSqlSelect.AddSelectColumn("dept_name");
            // Only departments with record_status 1 are listed. No sort order is set, so they
            // appear in the order the query returns them.
            aSqlSelect.AddWhereCriteria("record_status", "=", 1);
            WtSqlResults aResults = aSqlSelect.ExecuteSql();
            for (int x = 0; x < aResults.RowCount; x++)
            {
                woObject = new WaspMembers.WtDualObject();
                woObject.Id = aResults.GetValueAsInt("dept_id", x);
                woObject.Name = aResults.GetValueAsString("dept_name", x);
                this.cbDepartment.Items.Add(woObject);
            }
        }

        /// <summary>
        /// The first item, "&lt;None&gt;" with Id 0, stands for no supervisor. The rest are active
        /// employees ('A' and record_status 1), sorted by last, first and middle name.
        /// </summary>
        private void PopulateSupervisor(int nEmpKey)
        {
            try
            {
                // Populates the supervisor menu with supervisors found in the employees table of the databse, exludes ones
                // that are not employed
                // Runs at form launch
                cbSupervisor.Items.Clear();

                WaspMembers.WtDualObject woObject = new WaspMembers.WtDualObject();
                woObject.Id = 0;
                woObject.Name = "<None>";
                this.cbSupervisor.Items.Add(woObject);

                WtSqlSelect aSelect = new WtSqlSelect();
                aSelect.AddFromTable("employee");
                aSelect.AddSelectColumn("emp_lname");
                aSelect.AddSelectColumn("emp_fname");
                aSelect.AddSelectColumn("emp_mname");
                aSelect.AddSelectColumn("emp_key");
                string sCriteria;
                sCriteria = ("status='A' and ");
                sCriteria += ("record_status=1");
                aSelect.AddWhereCriteria(sCriteria);
                aSelect.SetOrderBy("emp_lname,emp_fname,emp_mname");
                WtSqlResults aResults = aSelect.ExecuteSql();
                for (int x = 0; x < aResults.RowCount; x++)
                {
                    woObject = new WaspMembers.WtDualObject();
                    woObject.Id = aResults.GetValueAsInt("emp_key", x);
                    // Display names take the form "Last, First Middle". A missing middle name
                    // leaves a trailing space.
                    string sName = aResults.GetValueAsString("emp_lname", x);
                    sName = (sName + ", " + aResults.GetValueAsString("emp_fname", x));
                    sName = (sName + " " + aResults.GetValueAsString("emp_mname", x));
                    woObject.Name = sName;
                    this.cbSupervisor.Items.Add(woObject);

                }
            }
            catch (Exception ex)
            {
                // Load errors are shown and logged, and the combo keeps whatever was added before
                // the failure.
                MessageBox.Show("Error populating the supervisors: " + ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "Error populating the supervisors: " + ex.Message);
            }
        }

        private void PopulateGroups()
        {
            // Populates the group menu with groups from the database.
            try
            {
                // groups are not employee specific, can be accessed by any employee
                // Runs at form launch
                cbGroup.Items.Clear();
                WtSqlSelect aSelect = new WtSqlSelect();
                aSelect.AddFromTable("groups");
                aSelect.AddSelectColumn("grp_id");
                aSelect.AddSelectColumn("grp_name");
                aSelect.AddWhereCriteria("record_status", "=", 1);
                aSelect.SetOrderBy("grp_name");
                WtSqlResults aResults = aSelect.ExecuteSql();
                for (int x = 0; x < aResults.RowCount; x++)
                {
                    WaspMembers.WtDualObject woObject = new WaspMembers.WtDualObject();
                    // grp_id is read as a decimal and cast to int for the item Id.
                    woObject.Id = ((int)(aResults.GetValueAsDecimal("grp_id", x)));
                    woObject.Name = aResults.GetValueAsString("grp_name", x);
                    this.cbGroup.Items.Add(woObject);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Getting Groups: " + ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "Error Getting Groups: " + ex.Message);
            }
        }

        /// <summary>
        /// All security levels are listed in id order; there is no record_status filter.
        /// </summary>
        private void PopulateSecurity()
        {
            try
            {
                cbSecurity.Items.Clear();
                WtSqlSelect aSelect = new WtSqlSelect();
                aSelect.AddFromTable("security_level");
                aSelect.AddSelectColumn("security_level_id");
                aSelect.AddSelectColumn("security_level_desc");
                aSelect.SetOrderBy("security_level_id");
                WtSqlResults aResults = aSelect.ExecuteSql();
                for (int x = 0; x < aResults.RowCount; x++)
                {
                    WaspMembers.WtDualObject woObject = new WaspMembers.WtDualObject();
                    woObject.Id = aResults.GetValueAsInt("security_level_id", x);
                    woObject.Name = aResults.GetValueAsString("security_level_desc", x);
                    this.cbSecurity.Items.Add(woObject);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error Getting Security Levels: " + ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "Error Getting Security Levels: " + ex.Message);
            }
        }

        /// <summary>
        /// Fills the next-employee drop-down from the cached grid rows as "last, first" text. Above
        /// 250 rows the list is left empty. With no cached rows, the previous and next buttons are
        /// disabled.
        /// </summary>
        private void PopulateNextEmployee()
        {
            // Populates the right-pointing triangle menu on the toolbar
            if (m_EmployeeGridRows != null)
            {
                if (m_EmployeeGridRows.Length > 250)    // more than 250 takes too long and is not really helpful anyway
                {
                    toolNext.DropDownItems.Clear();     // create empty list
                    return;
                }
                for (int x = 0; x < m_EmployeeGridRows.Length; x++)
                {
                    // populate the drop-down menu for toolNext using the m_EmployeeGridRows which were populated with ALL employees in the database
                    toolNext.DropDownItems.Add((m_EmployeeGridRows[x].Cells["emp_lname"].Value + (", " + m_EmployeeGridRows[x].Cells["emp_fname"].Value)));
                }
            }
            else
            {
                toolButtonPrevious.Enabled = false;
                toolNext.Enabled = false;
            }
        }

        /// <summary>
        /// Items here are plain strings, unlike the WtDualObject items in the other combos.
        /// "&lt;None&gt;" comes first.
        /// </summary>
        private void PopulateJobTitle()
        {
            // Populate the drop-down menu for job titles with employee job titles from the database
            cbJobTitle.Items.Clear();
            cbJobTitle.Items.Add("<None>");
            WtSqlSelect aSelect = new WtSqlSelect();
            aSelect.AddFromTable("employee");
            aSelect.AddSelectColumn("emp_job_description");
            aSelect.Distinct = true;
            aSelect.AddWhereCriteria("record_status=1");
            // Titles are de-duplicated by the query and then trimmed. Blank ones are skipped, so a
            // title made only of spaces never appears.
            aSelect.SetGroupBy("emp_job_description");
            aSelect.SetOrderBy("emp_job_description");
            WtSqlResults aResults = aSelect.ExecuteSql();
            for (int x = 0; x < aResults.RowCount; x++)
            {
                String sTitle;
                sTitle = aResults.GetValueAsString("emp_job_description", x);
                sTitle = sTitle.Trim();
                if ((sTitle.Length > 0))
                {
                    cbJobTitle.Items.Add(sTitle);
                }
            }
        }

        /// <summary>
        /// Lists the employee's active notes with the newest on top: the query sorts by date
        /// ascending and each line is inserted at index 0. For example, notes from Monday and
        /// Tuesday end up as Tuesday, then Monday.
        /// </summary>
        private void PopulateNotes(int nEmpKey)
        {
            // Populates the notes list box on the Notes tab
            lbNotes.Items.Clear();
            WtSqlSelect aSelect = new WtSqlSelect();
            aSelect.AddFromTable("notes");
            aSelect.AddSelectColumn("date_updated");
            aSelect.AddSelectColumn("note_desc");
            aSelect.AddSelectColumn("note_added_by");
            aSelect.AddWhereCriteria("record_status=1");
            aSelect.AddWhereCriteria(("note_form_id=" + ((int)(WaspMembers.Constants.WtFormNames.employee)).ToString()));
            aSelect.AddWhereCriteria(("note_item_id=" + nEmpKey.ToString()));
            aSelect.SetOrderBy("date_updated");
            WtSqlResults aResults = aSelect.ExecuteSql();
            for (int x = 0; x < aResults.RowCount; x++)
            {
                string sDesc;
                // Each line is "date - text", with " (Note by: Last, First Middle)" added only
                // when note_added_by is positive and that employee row is found. This costs one
                // extra query per note.
                sDesc = aResults.GetValueAsString("date_updated", x);
                sDesc += " - ";
                sDesc += aResults.GetValueAsString("note_desc", x);
                int nAddedBy;
                nAddedBy = aResults.GetValueAsInt("note_added_by", x);
                if ((nAddedBy > 0))
                {
                    WtEmployee aAddEmp = new WtEmployee();
                    aAddEmp.AddKeyField("emp_key");
                    aAddEmp.EmpKey = nAddedBy;
                    if (aAddEmp.Retrieve())
                    {
                        sDesc += (" (Note by: "
                                    + (aAddEmp.EmpLname + (", "
                                    + (aAddEmp.EmpFname + (" " + aAddEmp.EmpMname)))));
                        sDesc += ")";
                    }
                }
                lbNotes.Items.Insert(0, sDesc);
            }
        }
    }
}
