/*
 * Backs the Departments and Absences tabs of the system setup form. Choosing a grid row copies its
 * values into the edit controls, and typing marks the tab dirty. Save checks required fields, then
 * runs count queries for duplicates inside a transaction before it inserts or updates. After a
 * save the grid is reloaded and a newly inserted row is selected. m_nSelectedDeptId and
 * m_nSelectedAbsence hold the record being edited, where -1 means a new record. m_bSuspendPick
 * keeps the selection handler from running while code changes the grid or the dirty state. Saving
 * an absence also sets the sort column so that only that code is flagged as the default.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Utility;
using static Pelmevia.Utility.WaspMembers;
using WtListGrid;
using Pelmevia.WtListGridHelper;
using Janus.Windows.GridEX;

namespace Pelmevia.NorlaNor {
    public partial class SystemSetup : System.Windows.Forms.Form {



        /// <summary>
        /// Saves the Departments
        /// </summary>
        /// <returns></returns>
        private bool SaveDept() {
            // Returns true only when an insert or update actually ran. Validation failures,
            // duplicate hits and exceptions all return false.
            bool bReturn = false;

            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;

            // Need to track the department to select it afterwards
            int nDeptToSelect = 0;

            // A single connection and transaction carry the duplicate checks and the write, so the
            // count and the change use the same transaction.
            try {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                // A code and a name are both required. If either box is empty, the else branch
                // shows a message and rolls back an empty transaction.
                if (tbDeptCode.Text.Length > 0 && tbDeptName.Text.Length > 0) {
                    WtDepartment wtDepartment = new WtDepartment();
                    // dept_id is registered as the key and identity column before Retrieve, Update
                    // or Insert use the object.
                    wtDepartment.AddKeyField("dept_id");
                    wtDepartment.SetIdentity(true);
                    wtDepartment.SetIdentityColumn("dept_id");

                    // Try to update the department
                    if (m_nSelectedDeptId > -1) {
                        // Check duplicate department code
                        WtSqlSelect wtSqlSelectDept = new WtSqlSelect();
                        wtSqlSelectDept.AddFromTable("department");
                        wtSqlSelectDept.AddSelectColumn("count(dept_id) as 'count'");
                        // In edit mode the row being edited is excluded from the count. Otherwise
                        // saving a department with its own unchanged code would count 1 and be
                        // reported as a duplicate.
                        string strWhere = "dept_id!=" + m_nSelectedDeptId.ToString();
                        // Doubling single quotes keeps the text inside the SQL string literal. For
                        // example, O'Neil becomes O''Neil, which matches the stored value O'Neil.
                        strWhere += " and dept_ext_code='" + tbDeptCode.Text.Replace("'", "''") + "'";
                        wtSqlSelectDept.AddWhereCriteria(strWhere);
                        WtSqlResults sqlResults = wtSqlSelectDept.ExecuteSql(sqlConn, sqlTran);

                        // Cell (0,0) holds the single count value. Any count above 0 stops the
                        // save, and focus goes to the box that is in conflict.
                        if (sqlResults.GetValueAsInt(0, 0) > 0) {
                            MessageBox.Show("That department code is already in use. Please specify another.",
                                "Duplicate Department Code");
                            tbDeptCode.Focus();
                            tbDeptCode.SelectAll();
                        }
                        else {
                            // Check duplicate Department name
                            strWhere = "dept_id!=" + m_nSelectedDeptId.ToString();
                            // The name check runs only after the code check has passed, so at most
                            // one duplicate message is shown per save attempt.
                            strWhere += " and dept_name='" + tbDeptName.Text.Replace("'", "''") + "'";
                            wtSqlSelectDept.ClearWhereCriteria();
                            wtSqlSelectDept.AddWhereCriteria(strWhere);
                            sqlResults = wtSqlSelectDept.ExecuteSql(sqlConn, sqlTran);

                            if (sqlResults.GetValueAsInt(0, 0) > 0) {
                                MessageBox.Show("That department name is already in use. Please specify another.",
                                    "Duplicate Department Name");
                                tbDeptName.Focus();
                                tbDeptName.SelectAll();
                            }
                            else {
                                // The department is reloaded by id before its fields are
                                // overwritten. If Retrieve finds no row, nothing is updated and
                                // bReturn stays false.
                                wtDepartment.DeptId = m_nSelectedDeptId;
                                if (wtDepartment.Retrieve(sqlConn, sqlTran)) {
                                    // Update
                                    wtDepartment.DeptName = tbDeptName.Text;
                                    wtDepartment.DeptExtCode = tbDeptCode.Text;
                                    wtDepartment.Update(sqlConn, sqlTran);

                                    // nDeptToSelect stays 0 on this path, so after an update the
                                    // grid is repopulated but no row is selected by id.
                                    bReturn = true;
                                }
                            }
                        }
                    }
                    // Add new department
                    else {
                        // Check duplicate department code
                        WtSqlSelect wtSqlSelectDept = new WtSqlSelect();
                        wtSqlSelectDept.AddFromTable("department");
                        wtSqlSelectDept.AddSelectColumn("count(dept_id) as 'count'");
                        // New departments have no id to exclude yet, so any existing row with this
                        // code counts as a duplicate.
                        string strWhere = "dept_ext_code='" + tbDeptCode.Text.Replace("'", "''") + "'";
                        wtSqlSelectDept.AddWhereCriteria(strWhere);
                        WtSqlResults sqlResults = wtSqlSelectDept.ExecuteSql(sqlConn, sqlTran);

                        if (sqlResults.GetValueAsInt(0, 0) > 0) {
                            MessageBox.Show("That department code is already in use. Please specify another.",
                                "Duplicate Department Code");
                            tbDeptCode.Focus();
                            tbDeptCode.SelectAll();
                        }
                        else {
                            // Check duplicate Department name
                            strWhere = "dept_name='" + tbDeptName.Text.Replace("'", "''") + "'";
                            wtSqlSelectDept.ClearWhereCriteria();
                            wtSqlSelectDept.AddWhereCriteria(strWhere);
                            sqlResults = wtSqlSelectDept.ExecuteSql(sqlConn, sqlTran);

                            if (sqlResults.GetValueAsInt(0, 0) > 0) {
                                MessageBox.Show("That department name is already in use. Please specify another.",
                                    "Duplicate Department Name");
                                tbDeptName.Focus();
                                tbDeptName.SelectAll();
                            }
                            else {
                                // The key is cleared and dept_id is nulled before the insert, and
                                // the new id is then read from the results that Insert returns.
                                wtDepartment.ClearKeys();
                                wtDepartment.NullColumn("dept_id");
                                wtDepartment.DeptName = tbDeptName.Text;
                                wtDepartment.DeptExtCode = tbDeptCode.Text;
                                wtDepartment.RecordStatus = 1;
                                WtSqlResults sqlResult = wtDepartment.Insert(sqlConn, sqlTran);
                                bReturn = true;

                                // The id comes back as a decimal in the first cell and is
                                // converted to int. For example, 42.0 becomes 42.
                                int nNewDeptId = Convert.ToInt32(sqlResult.GetValueAsDecimal(0, 0));
                                nDeptToSelect = nNewDeptId;
                            }
                        }
                    }

                    // Commit also runs when a duplicate check stopped the save. In that case the
                    // transaction holds only the count queries.
                    sqlTran.Commit();

                    // checking that update / insert was executed
                    if (bReturn) {
						// The dirty flag is cleared before PopulateDepartment reloads the grid,
						// and only after the commit has succeeded.
						ClearDirty(Tabs.Departments);

                        PopulateDepartment();

                        // select the department we added or edited
                        if (nDeptToSelect > 0)
                            SelectNewDepartment(nDeptToSelect);
                    }
                }
                else {
                    // The message is shown while the transaction is still open. The rollback then
                    // releases it before finally closes the connection.
                    MessageBox.Show("You must specify a department code and a department name.",
                        "Invalid Data");
                    bReturn = false;
                    sqlTran.Rollback();
                }
            }
            catch (WtDbException dbExc) {
                // sqlTran is null if the failure happened while getting the connection or starting
                // the transaction, so rollback is attempted only when a transaction exists.
                if (sqlTran != null) {
                    sqlTran.Rollback();
                }

                // A timeout gets its own message to the user. Both branches log the same text.
                if (dbExc.GetErrorNumber() == (int)WtExceptionNo.ERR_DATABASE_TIMEOUT_ERROR) {
                    WaspLogger.Log(WtLogLevel.Error, "Exception saving the department: " + dbExc.Message);
                    MessageBox.Show("Department data was not saved because the current database operation has timed out. Please try again later. ",
                        "Error");
                }
                else {
                    WaspLogger.Log(WtLogLevel.Error, "Exception saving the department: " + dbExc.Message);
                    MessageBox.Show("Exception saving the department: "+dbExc.Message, "Error");
                }
                // After a database error the Departments tab is no longer marked dirty, so the
                // edit can be abandoned without another prompt. The generic catch below leaves the
                // flag as it is.
                ClearDirty(Tabs.Departments);
            }
            catch (Exception exc) {
                // Non-database failures are logged and shown after the rollback attempt.
                if (sqlTran != null) {
                    sqlTran.Rollback();
                }
                WaspLogger.Log(WtLogLevel.Error, "Exception saving the department: " + exc.Message);
                MessageBox.Show("Exception saving the department: " + exc.Message, "Error");
            }
            finally {
                // The connection is closed on every path, including early exits after validation
                // or duplicate messages.
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }

            return bReturn;
        }
		

        /// <summary>
        /// Cells 0, 1 and 2 of a grid row hold the department id, code and name. This handler
        /// copies the selected row into the edit boxes unless CheckDirty asks to keep the current
        /// edit.
        /// </summary>
        private void gridDept_SelectionChanged(object sender, EventArgs e) {

            try {
                // The m_bSuspendPick guard makes the handler do nothing while code below or
                // elsewhere moves the grid.
                if (!m_bSuspendPick) {

                    // The highlight is shown again here because the New button hides it with
                    // HideSelection.Always.
                    gridDept.HideSelection = HideSelection.Highlight;

                    // Enable the actions to be performed, if we have something selected
                    if (gridDept.SelectedItems.Count > 0) {
                        // The edit group and the delete, print and export buttons follow whether
                        // any row is selected.
                        gbDept.Enabled = true;
                        btnDelete_Dept.Enabled = true;
                        btnPrintDept.Enabled = true;
                        btnExportDept.Enabled = true;
                    }
                    else {
                        gbDept.Enabled = false;
                        btnDelete_Dept.Enabled = false;
                        btnPrintDept.Enabled = false;
                        btnExportDept.Enabled = false;
                    }

                    // From here on, at least one row is selected.
                    if (gridDept.SelectedItems.Count > 0) {

                        // Store current department id
                        int nRow = (int)gridDept.SelectedItems[0].GetRow().Cells[0].Value;

                        // The flag is raised while CheckDirty runs, so any selection change that
                        // happens during that call returns at the guard.
                        m_bSuspendPick = true;
						int val = CheckDirty(Tabs.Departments);

                        m_bSuspendPick = false;
                        // For results below 3, the clicked row is loaded into the edit boxes.
                        if (val < 3) {
                            // If the selection moved while CheckDirty ran, the grid is moved back
                            // to the row that was clicked, whose id was stored in nRow beforehand.
                            if ((int)gridDept.SelectedItems[0].GetRow().Cells[0].Value != nRow) {
                                SelectNewDepartment(nRow);
                            }
                            else {
                                if (gridDept.SelectedItems.Count > 0) {
                                    m_nSelectedDeptId = (int)gridDept.SelectedItems[0].GetRow().Cells[0].Value;
                                }
                                else {
                                    m_nSelectedDeptId = 0;
                                }

                                // Setting Text fires the TextChanged handlers, which mark the tab
                                // dirty. ClearDirty must follow these assignments, or a freshly
                                // loaded row would count as edited.
                                tbDeptCode.Text = gridDept.SelectedItems[0].GetRow().Cells[1].Text;
                                tbDeptName.Text = gridDept.SelectedItems[0].GetRow().Cells[2].Text;
								// ClearDirty is called last for that reason.
								ClearDirty(Tabs.Departments);
                            }
                        }
                        else if (val == 3) {
                            // For result 3, the typed code and name and which box has focus are
                            // saved first, because moving the grid back may overwrite the boxes.
                            string strCode = tbDeptCode.Text;
                            string strName = tbDeptName.Text;
                            bool bCodeFocus = tbDeptCode.Focused;
                            bool bDescFocus = tbDeptName.Focused;
							ClearDirty(Tabs.Departments);
                            // The grid returns to the department that was being edited. The saved
                            // text and focus are then put back and the tab is marked dirty again,
                            // so the unsaved edit is kept.
                            SelectNewDepartment(m_nSelectedDeptId);
                            tbDeptCode.Text = strCode;
                            tbDeptName.Text = strName;

                            if (bCodeFocus) {
                                tbDeptCode.Focus();
                                tbDeptCode.SelectAll();
                            }
                            if (bDescFocus) {
                                tbDeptName.Focus();
                                tbDeptName.SelectAll();
                            }
                            // Setting the text already fires SetDirty, but the explicit call keeps
                            // the tab dirty even if the restored text equals what was in the box.
                            SetDirty(Tabs.Departments);
                        }
                    }
                }
            }
            catch (Pelmevia.DataAccess.WtDbException dbExc) {
                // Both branches log the failure. Only the text of the message box depends on
                // whether the error was a timeout.
                if (dbExc.GetErrorNumber() == (int)WtExceptionNo.ERR_DATABASE_TIMEOUT_ERROR) {
                    WaspLogger.Log(WtLogLevel.Error, "Exception selecting the department: " + dbExc.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error"); 
                }
                else {
                    WaspLogger.Log(WtLogLevel.Error, "Exception selecting the department: " + dbExc.Message);
                    MessageBox.Show("Exception selecting the department: " + dbExc.Message, "Error");
                }
                // As in SaveDept, a database error also clears the Departments dirty flag.
                ClearDirty(Tabs.Departments);
            }
            catch (Exception exc) {
                // Other exceptions are only logged, and no message is shown.
                WaspLogger.Log(WtLogLevel.Error, exc.Message);
            }
        }


        /// <summary>
        /// Scans the grid rows in order and selects the first one whose id cell equals nDeptId. If
        /// no row matches, the current selection stays unchanged.
        /// </summary>
        private void SelectNewDepartment(int nDeptId) {
            try {
                // Find row index
                for (int i = 0; i < gridDept.RowCount; i++) {
                    // The id is parsed from the cell text in base 10. Text that is not numeric
                    // throws and ends the scan in the generic catch below.
                    int nLocalDeptId = Convert.ToInt32(gridDept.GetRow(i).Cells[0].Text, 10);
                    if (nLocalDeptId == nDeptId) {
                        // The row is selected by setting the grid's current row index. The loop
                        // stops at the first match.
                        gridDept.Row = i;
                        break;
                    }
                }
            }
            catch (WtDbException dbExc) {
                if (dbExc.GetErrorNumber() == (int)WtExceptionNo.ERR_DATABASE_TIMEOUT_ERROR) {
                    WaspLogger.Log(WtLogLevel.Error, "Exception selecting new department: " + dbExc.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else {
                    WaspLogger.Log(WtLogLevel.Error, "Exception selecting new department: " + dbExc.Message);
                    MessageBox.Show("Exception selecting new department: " + dbExc.Message, "Error");
                }
                ClearDirty(Tabs.Departments);
            }
            catch (Exception exc) {
                WaspLogger.Log(WtLogLevel.Error, exc.Message);
            }
        }
		

        /// <summary>
        /// Every text change marks the tab dirty, including text set by code. Callers that load
        /// values must therefore call ClearDirty after setting the text.
        /// </summary>
        private void tbDeptCode_TextChanged(object sender, EventArgs e) {
            SetDirty(Tabs.Departments);
        }


        /// <summary>
        /// Same rule as for the code box: any change to the name marks the tab dirty.
        /// </summary>
        private void tbDeptName_TextChanged(object sender, EventArgs e) {
            SetDirty(Tabs.Departments);
        }

        /// <summary>
        /// Prepares the boxes for a new department, or keeps the current edit, depending on
        /// CheckDirty. In both branches the two boxes end up enabled.
        /// </summary>
        private void btnNew_Dept_Click(object sender, EventArgs e) {
            // Results below 3 clear the form for a new entry. Other results restore the edit in
            // progress.
            if (CheckDirty(Tabs.Departments) < 3) {
                // Turn off all rows for the grid
                gridDept.SelectedItems.Clear();
                // The grid selection is cleared and hidden, so no row appears to be the one being
                // edited.
                gridDept.Refresh();
                gridDept.HideSelection = HideSelection.Always;

                // Clear the dirty flag
				ClearDirty(Tabs.Departments);

                // Delete, print and export stay disabled while a new department is being typed,
                // because they act on a selected row.
                gbDept.Enabled = true;
                btnDelete_Dept.Enabled = false;

                btnPrintDept.Enabled = false;
                btnExportDept.Enabled = false;

                // Clear the text boxes
                tbDeptCode.Text = "";
                // Clearing the boxes fires TextChanged, which marks the tab dirty again after the
                // ClearDirty above.
                tbDeptName.Text = "";

                // A value of -1 makes SaveDept take the insert path, because its update path needs
                // an id above -1.
                m_nSelectedDeptId = -1;
                tbDeptCode.Focus();
                SetDirty(Tabs.Departments);
            }
            else {
                // This follows the same pattern as the selection handler for result 3: save the
                // typed text, move the grid back to the edited department, restore the text and
                // mark the tab dirty.
                string strCode = tbDeptCode.Text;
                string strName = tbDeptName.Text;

                ClearDirty(Tabs.Departments);
                SelectNewDepartment(m_nSelectedDeptId);
                tbDeptCode.Text = strCode;
                tbDeptName.Text = strName;

                SetDirty(Tabs.Departments);
            }
            // The boxes are enabled on both branches, because the Cancel button can leave them
            // disabled when no row is selected.
            tbDeptCode.Enabled = true;
            tbDeptName.Enabled = true;
        }

        /// <summary>
        /// Refuses to delete a department that any employee row still references. Otherwise it asks
        /// for confirmation and deletes inside a transaction.
        /// </summary>
        private void btnDelete_Dept_Click(object sender, EventArgs e) {
            // Check if the department is in use by an employee
            WtSqlSelect wtSqlSelectEmps = new WtSqlSelect();
            // The usage check runs before any connection or transaction is opened here, using
            // ExecuteSql without arguments.
            wtSqlSelectEmps.AddFromTable("employee");
            wtSqlSelectEmps.AddSelectColumn("dept_id");
            // Employees with record_status 2 are ignored. Employees with any other status still
            // block the delete, as the message below explains.
            string strWhere = "dept_id=" + m_nSelectedDeptId;
            strWhere += " and record_status<>2";
            wtSqlSelectEmps.AddWhereCriteria(strWhere);
            WtSqlResults sqlResults = wtSqlSelectEmps.ExecuteSql();

            // One matching employee row is enough to stop the delete.
            if (sqlResults.RowCount > 0) {
                MessageBox.Show(
                    "The department you are trying to delete is in use by an employee. " +
                    "The employee might be archived or active. " +
                    "Until no employees are using this department, it can not be deleted.", 
                    "Department in use");
                return;
            }

            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;

            // The confirmation shows the code currently in the edit box, not a value read from the
            // database.
            DialogResult r = MessageBox.Show("Are you sure you want to delete this department? (" + 
                tbDeptCode.Text + ")", "Delete Department?", MessageBoxButtons.YesNo);

            if (r == DialogResult.Yes) {

                try {
                    // Connection and transaction are opened only after the user answers Yes.
                    sqlConn = WtDbConnectionMgr.GetSqlConnection();
                    sqlTran = sqlConn.BeginTransaction();

                    // The department is set up with dept_id as key and identity column, matching
                    // SaveDept.
                    WtDepartment wtDepartment = new WtDepartment();
                    wtDepartment.AddKeyField("dept_id");
                    wtDepartment.SetIdentity(true);
                    wtDepartment.SetIdentityColumn("dept_id");

                    wtDepartment.DeptId = m_nSelectedDeptId;
                    // The delete and commit run only if the department is found. If Retrieve
                    // returns false, nothing is committed and finally closes the connection.
                    if (wtDepartment.Retrieve(sqlConn, sqlTran)) {
                        wtDepartment.Delete(sqlConn, sqlTran);
                        sqlTran.Commit();
                    }
                }
                catch (WtDbException dbExc) {
                    if (sqlTran != null) {
                        sqlTran.Rollback();
                    }
                    if (dbExc.GetErrorNumber() == (int)WtExceptionNo.ERR_DATABASE_TIMEOUT_ERROR) {
                        WaspLogger.Log(WtLogLevel.Error, "Exception deleting the department: " + dbExc.Message);
                        MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                    }
                    else {
                        WaspLogger.Log(WtLogLevel.Error, "Exception deleting the department: " + dbExc.Message);
                        MessageBox.Show("Exception deleting the department: " + dbExc.Message, "Error");
                    }
                    ClearDirty(Tabs.Departments);
                }
                catch (Exception exc) {
                    if (sqlTran != null) {
                        sqlTran.Rollback();
                    }
                    WaspLogger.Log(WtLogLevel.Error, "Exception deleting the department: " + m_nSelectedDeptId.ToString() + 
                        " - " + exc.Message);
                    MessageBox.Show("Exception deleting the department: " + m_nSelectedDeptId.ToString() + " - " + 
                        exc.Message, "Error");
                }
                finally {
                    WtDbConnectionMgr.CloseConnection(sqlConn);
                }

                // The grid is reloaded after every confirmed attempt, whether it succeeded or
                // failed.
                PopulateDepartment();
            }
        }

       

        /// <summary>
        /// Restores the boxes from the selected grid row, or empties them when no row is selected,
        /// unless CheckDirty asks to keep the edit.
        /// </summary>
        private void btnCancelDept_Click(object sender, EventArgs e) {
            int nReturn = CheckDirty(Tabs.Departments);

            // CheckDirty is called once and its result reused, so the prompt behind it runs at
            // most once per click.
            if (nReturn < 3) {
                // Set the selected department
                if (gridDept.SelectedItems.Count > 0) {
                    // As elsewhere, cell 0 of the row holds the department id. With no selection
                    // the id falls back to 0, which is not the -1 that marks a new department.
                    m_nSelectedDeptId = (int)gridDept.SelectedItems[0].GetRow().Cells[0].Value;
                }
                else {
                    m_nSelectedDeptId = 0;
                }

                if (gridDept.SelectedItems.Count > 0) {
                    tbDeptCode.Text = gridDept.SelectedItems[0].GetRow().Cells[1].Text;
                    tbDeptName.Text = gridDept.SelectedItems[0].GetRow().Cells[2].Text;
                }
                else {
                    // With no row selected, the boxes are emptied and disabled. The New button
                    // enables them again.
                    tbDeptCode.Text = "";
                    tbDeptName.Text = "";
                    tbDeptCode.Enabled = false;
                    tbDeptName.Enabled = false;
                }

                // ClearDirty runs after the text assignments, which mark the tab dirty through
                // TextChanged.
                ClearDirty(Tabs.Departments);

                if (nReturn == 1) {
					ClearDirty(Tabs.Departments);
                    return;
                }
            }
            else {
                // For results of 3 and above, the typed text survives: the grid moves back to the
                // edited department and the text and dirty flag are restored.
                string strCode = tbDeptCode.Text;
                string strName = tbDeptName.Text;

                ClearDirty(Tabs.Departments);
                SelectNewDepartment(m_nSelectedDeptId);
                tbDeptCode.Text = strCode;
                tbDeptName.Text = strName;

                SetDirty(Tabs.Departments);
            }

        }


        /// <summary>
        /// The title is set before printing so the printout is headed "Departments".
        /// </summary>
        private void btnPrintDept_Click(object sender, EventArgs e) {
            gridDept.ReportTitle = "Departments";
            gridDept.PrintGrid();
        }


        /// <summary>
        /// Exports the rows currently in the department grid to CSV.
        /// </summary>
        private void btnExportDept_Click(object sender, EventArgs e) {
            GridHelper.ExportGridToCSV(gridDept);
        }


        /// <summary>
        /// The save result is not used. SaveDept shows its own messages and refreshes the grid.
        /// </summary>
        private void btnSaveDept_Click(object sender, EventArgs e) {
            SaveDept();
        }

        #region ---- Absences ----

        /// <summary>
        /// Sets the absence grid options, fills the payroll codes and then the absence rows, and
        /// selects the first row if there is one.
        /// </summary>
        private void SetupAbsenceGrid() {
            try {
                // The shared default settings are applied first, and the calls below then turn
                // filtering, grouping, column removal, the show and hide menu and the record
                // navigator off.
                GridHelper.SetDefaultGridSettings(gridAbsences);

                gridAbsences.FilterMode = Janus.Windows.GridEX.FilterMode.Manual;
                gridAbsences.EnableFilter = false;
                gridAbsences.EnableGrouping = false;
                gridAbsences.AllowRemoveColumns = InheritableBoolean.False;
                gridAbsences.AllowGroupingMenu = false;
                gridAbsences.AllowShowHide = false;
                gridAbsences.RecordNavigator = false;

				// Payroll codes are loaded before the absence rows.
				PopulateAbsencePayrollCodes();

                PopulateAbsence();

                // Row 0 is selected only when the grid has rows. An empty grid is left without a
                // current row.
                if (gridAbsences.RowCount > 0) {
                    gridAbsences.Row = 0;
                }
                gridAbsences.Refresh();
            }
            catch (WtDbException dbExc) {
                WaspLogger.Log(WtLogLevel.Error, dbExc.Message);
                ClearDirty(Tabs.Absences);
                throw dbExc;
            }
            catch (Exception exc) {
                WaspLogger.Log(WtLogLevel.Error, "Exception setting up Absences: " + exc.Message);
                MessageBox.Show("Exception setting up Absences: " + exc.Message, "Error");
                this.Close();
            }
        }

        /// <summary>
        /// Builds and runs the absence query, which is kept in m_dbAbsences, then loads the grid
        /// and its headers and sets the buttons for an empty list.
        /// </summary>
        private void PopulateAbsence() {
            try {
                // Layout is suspended while the grid is rebuilt, and resumed at the end of the try
                // block.
                SuspendLayout();

                m_dbAbsences = new WtSqlSelect();
                m_dbAbsences.AddFromTable("absent_codes");
                // Both tables are listed in the from clause and joined by the where criteria
                // below.
                m_dbAbsences.AddFromTable("payroll_codes");
                m_dbAbsences.AddSelectColumn("abs_code");
                m_dbAbsences.AddSelectColumn("abs_reason");
                m_dbAbsences.AddSelectColumn("paycd_payroll_cd");
				m_dbAbsences.AddSelectColumn("sort");
				m_dbAbsences.AddSelectColumn("default_time");

                // The paid and overtime columns are sent through BuildIntCaseSelect with a map of
                // stored integers to display text. For example, abs_paid 1 is shown as "Yes" and 0
                // as "No".
                Hashtable htAbsPaid = new Hashtable();
                htAbsPaid.Add(0, "No");
                htAbsPaid.Add(1, "Yes");
                m_dbAbsences.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("abs_paid", htAbsPaid, "abs_paid"));

                Hashtable htAbsOvertime = new Hashtable();
                htAbsOvertime.Add(0, "No");
                htAbsOvertime.Add(1, "Yes");
                m_dbAbsences.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("abs_overtime", htAbsOvertime, "abs_overtime"));
				// Adding "abs_pay_code" column name so that we know which is our default pay code column
				// when we do the column header translation.
				m_dbAbsences.AddSelectColumn("abs_pay_code");

                // abs_pay_code is matched to paycd_id, so each absence row carries its payroll
                // code text. Only absence codes with record_status 1 are listed.
                string strWhere = "abs_pay_code=paycd_id";
                strWhere += " and absent_codes.record_status=1";
                m_dbAbsences.AddWhereCriteria(strWhere);

                WtSqlResults sqlResults = m_dbAbsences.ExecuteSql();

                GridHelper.LoadGridWithWtSqlResults(gridAbsences, sqlResults);
                // Column headers come from the label group selected by the argument 9 in
                // WtLabels.ht_Labels.
                GridHelper.LoadColumnHeaderFromGroupLabels(gridAbsences, WtLabels.ht_Labels, 9, sqlResults);

				// These three columns are fetched for editing but hidden from the grid.
				gridAbsences.RootTable.Columns["abs_pay_code"].Visible = false;
				gridAbsences.RootTable.Columns["sort"].Visible = false;
				gridAbsences.RootTable.Columns["default_time"].Visible = false;

                // With no absences, the detail group and the delete, export and print buttons are
                // disabled, and currentDefaultAbsense is set to -1.
                if (sqlResults.RowCount <= 0) {
                    gbAbsenceDetails.Enabled = false;
                    btnDeleteAbsence.Enabled = false;
                    btnExportAbsences.Enabled = false;
                    btnPrintAbsences.Enabled = false;
                    currentDefaultAbsense = -1;
                }


                // Reloading the grid clears the Absences dirty flag.
                ClearDirty(Tabs.Absences);

                ResumeLayout();
            }
            catch (WtDbException dbExc) {
                WaspLogger.Log(WtLogLevel.Error, dbExc.Message);
                ClearDirty(Tabs.Absences);
                throw dbExc;
            }
            catch (Exception exc) {
                WaspLogger.Log(WtLogLevel.Error, exc.Message);
            }
        }

        /// <summary>
        /// Validates, checks for duplicate descriptions, then inserts or updates an absence code
        /// and its default flag in one transaction. Returns true only when a write ran.
        /// </summary>
        private bool SaveAbsences() {
            // bReturn stays false for invalid input, duplicates and errors.
            bool bReturn = false;

            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            
            // Need to track the absence to select it afterwards
            int nAbsencesToSelect = -1;

            try {
                // The duplicate check, the reset of the default flag and the write all share this
                // transaction.
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                // A description and a selected payroll code are both required.
                if (tbDescAbsence.Text.Length > 0 && comboCodeAbsence.SelectedIndex >= 0) {

                    // abs_code is registered as the key and identity column of the absence record.
                    WtAbsentCodes wtAbsentCodes = new WtAbsentCodes();
                    wtAbsentCodes.AddKeyField("abs_code");
                    wtAbsentCodes.SetIdentity(true);
                    wtAbsentCodes.SetIdentityColumn("abs_code");

                    // Try to update the Absence
                    if (m_nSelectedAbsence > -1) {

                        // Check duplicate Absence name
                        WtSqlSelect wtSqlSelectAbsence = new WtSqlSelect();
                        // Among active rows (record_status 1), the description must be unique
                        // apart from the row being edited.
                        wtSqlSelectAbsence.AddFromTable("absent_codes");
                        wtSqlSelectAbsence.AddSelectColumn("count(abs_code) as 'count'");
                        // The edited row's own abs_code is excluded, so keeping its description
                        // unchanged does not count as a duplicate.
                        string strWhere = "abs_code!=" + m_nSelectedAbsence.ToString();
                        strWhere += " and abs_reason='" + tbDescAbsence.Text.Replace("'", "''") + "'";
                    	strWhere += " and record_status = 1 ";
                        wtSqlSelectAbsence.AddWhereCriteria(strWhere);
                        WtSqlResults sqlResults = wtSqlSelectAbsence.ExecuteSql(sqlConn, sqlTran);

                        // Any count above 0 stops the save and selects the description box.
                        if (sqlResults.GetValueAsInt(0, 0) > 0) {
                            MessageBox.Show("That absence description is already in use. Please specify another.",
                                "Duplicate Absence Description");
                            tbDescAbsence.Focus();
                            tbDescAbsence.SelectAll();
                        }
                        else {
                            // The stored row is loaded by abs_code first. If it is not found, no
                            // update runs and bReturn stays false.
                            wtAbsentCodes.AbsCode = m_nSelectedAbsence;
                            if (wtAbsentCodes.Retrieve(sqlConn, sqlTran)) {
                                // Update
                                wtAbsentCodes.AbsOvertime = (cbOTAbsence.Checked) ? 1 : 0;
                                wtAbsentCodes.AbsPaid = (cbPaidAbsence.Checked) ? 1 : 0;

								// The payroll code id is the Id of the WtDualObject selected in
								// the combo.
								WtDualObject wtd = ((WtDualObject)comboCodeAbsence.SelectedItem);
								wtAbsentCodes.AbsPayCode = wtd.Id;
                                wtAbsentCodes.AbsReason = tbDescAbsence.Text;
								// The default time is stored in minutes, taken from the hours
								// control's ValueMinutes.
								wtAbsentCodes.DefaultTime = wtDefaultAbsenseHours.ValueMinutes;
                                // Set as the default absence -> sort = 1
                                if (cbSetAsDefaultAbsense.Checked) {
                                    // The default flag is cleared on other rows before this row's
                                    // update. If the order were reversed, the reset would also
                                    // overwrite this row's sort of 1.
                                    uncheckOtherAbsenseDefaults(sqlConn, sqlTran);
                                    wtAbsentCodes.Sort = 1;

                                    wtAbsentCodes.Update(sqlConn, sqlTran);
                                }
                                else {
                                    // Unchecking the box gives this row sort 0 and leaves the flag
                                    // on other rows unchanged.
                                    wtAbsentCodes.Sort = 0;
                                    wtAbsentCodes.Update(sqlConn, sqlTran);
                                }

                                bReturn = true;
                            }
                        }
                    }
                    // Add new Absences
                    else {
                        // Check duplicate absence description
                        WtSqlSelect wtSqlSelectAbsence = new WtSqlSelect();
                        wtSqlSelectAbsence.AddFromTable("absent_codes");
                        wtSqlSelectAbsence.AddSelectColumn("count(abs_code) as 'count'");
                        // On the insert path m_nSelectedAbsence is -1 or lower. For example,
                        // abs_code!=-1 then excludes no real row, so every active row with the
                        // same description counts.
                        string strWhere = "abs_code!=" + m_nSelectedAbsence.ToString();
                        strWhere += " and abs_reason='" + tbDescAbsence.Text.Replace("'", "''") + "'";
                    	// Inactive rows are not counted, so their descriptions can be reused.
                    	strWhere += " and record_status = 1 ";
						wtSqlSelectAbsence.AddWhereCriteria(strWhere);
                        WtSqlResults sqlResults = wtSqlSelectAbsence.ExecuteSql(sqlConn, sqlTran);

                        if (sqlResults.GetValueAsInt(0, 0) > 0) {
                            MessageBox.Show("That absence description is already in use. Please specify another.",
                                "Duplicate Absence Description");
                            tbDescAbsence.Focus();
                            tbDescAbsence.SelectAll();
                        }
                        else {
                            // Clear Keys
                            wtAbsentCodes.ClearKeys();

                            // A new row gets its field values from the same controls as an update.
                            wtAbsentCodes.AbsOvertime = (cbOTAbsence.Checked) ? 1 : 0;
                            wtAbsentCodes.AbsPaid = (cbPaidAbsence.Checked) ? 1 : 0;

							WtDualObject wtd = ((WtDualObject)comboCodeAbsence.SelectedItem);
                            wtAbsentCodes.AbsPayCode = wtd.Id;
                            wtAbsentCodes.AbsReason = tbDescAbsence.Text;
							wtAbsentCodes.DefaultTime = wtDefaultAbsenseHours.ValueMinutes;
							// New absence codes are stored as active (record_status 1), which
							// makes them appear in PopulateAbsence.
							wtAbsentCodes.RecordStatus = 1;

							// Set this absence code as the default one, if the check box is checked.
							// We also need to clear out the set in any other absence codes.
							if (cbSetAsDefaultAbsense.Checked) {
								// Setting Sort on the object before the reset is safe, because the
								// reset only changes rows already stored, and this row is inserted
								// afterwards.
								wtAbsentCodes.Sort = 1;
								uncheckOtherAbsenseDefaults(sqlConn, sqlTran);
							}

							// The new abs_code is read from the first cell of the insert results,
							// as a decimal, and converted to int.
							WtSqlResults sqlResult = wtAbsentCodes.Insert(sqlConn, sqlTran);
                            bReturn = true;

                            // nAbsencesToSelect changes from -1 only on this path, so only inserts
                            // lead to a reselect.
                            int nNewAbsenseId = Convert.ToInt32(sqlResult.GetValueAsDecimal(0, 0));
                            nAbsencesToSelect = nNewAbsenseId;
                        }
                    }

                    // Commit also runs when a duplicate stopped the save. The transaction then
                    // holds only the count query.
                    sqlTran.Commit();

                    // checking that update / insert was executed
                    if (bReturn) {
                        // These steps run only after a committed write.
                        isnewabs = false;

                        // Time cards are marked dirty and recalculated after the absence change is
                        // committed.
                        SetTcDirty();
						ReCalcTimeCards();

                        // m_bSuspendPick is raised while the grid refetches and redraws, so the
                        // selection handlers that check it do nothing until the flag is lowered.
                        m_bSuspendPick = true;
                        gridAbsences.Refetch();
                        gridAbsences.Refresh();
                        m_bSuspendPick = false;

						// The dirty flag is cleared before PopulateAbsence rebuilds the grid,
						// which clears it again.
						ClearDirty(Tabs.Absences);

                        // After the rebuild, a newly inserted absence is selected by its id.
                        PopulateAbsence();
                        // select the absence we added
                        if (nAbsencesToSelect > 0)
                            SelectNewAbsences(nAbsencesToSelect);
                    }
                }
                else {
                    // Missing input only shows a message and rolls back the transaction, which
                    // holds no changes.
                    MessageBox.Show("You must specify an absence description and an payroll code.",
                        "Invalid Data");
                    bReturn = false;
                    // bReturn is already false here, so the assignment above changes nothing.
                    sqlTran.Rollback();
                }
            }
            catch (WtDbException dbExc) {
                // A rollback also undoes any reset of the default flag that ran before the
                // failure.
                if (sqlTran != null) {
                    sqlTran.Rollback();
                }
                if (dbExc.GetErrorNumber() == (int)WtExceptionNo.ERR_DATABASE_TIMEOUT_ERROR) {
                    WaspLogger.Log(WtLogLevel.Error, "Exception saving the absence: " + dbExc.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else {
                    WaspLogger.Log(WtLogLevel.Error, "Exception saving the absence: " + dbExc.Message);
                    MessageBox.Show("Exception saving the absence: "+ dbExc.Message, "Error");
                }
                // Database errors clear the Absences dirty flag. The generic catch below does not.
                ClearDirty(Tabs.Absences);
            }
            catch (Exception exc) {
                if (sqlTran != null) {
                    sqlTran.Rollback();
                }
                WaspLogger.Log(WtLogLevel.Error, "Exception saving the department: " + exc.Message);
                MessageBox.Show("Exception saving the department: " + exc.Message, "Error");
            }
            finally {
                // The connection is closed on every path.
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }

            return bReturn;
        }

        /// <summary>
        /// Sets the sort column to 0 on the absent_codes table, with no where criteria added. It
        /// uses the caller's connection and transaction, so it commits or rolls back together with
        /// the save.
        /// </summary>
        private static void uncheckOtherAbsenseDefaults(SqlConnection sqlConn, SqlTransaction sqlTran) {
            WtSqlUpdate sqlUpdate = new WtSqlUpdate();
            sqlUpdate.SetTableName("absent_codes");
            sqlUpdate.AddColumnValue("sort", 0);
            sqlUpdate.ExecuteSql(sqlConn, sqlTran);
        }
        #endregion
    }
}
