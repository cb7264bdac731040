/*
 * Runs the payroll-codes tab and the options tab of the SystemSetup form, keeping the edit fields,
 * the grid selection and a per-tab dirty flag in step. A grid selection fills tbCode, tbCodeDesc
 * and cbUseInAccrual, and m_nSelectedPayrollCode records which row is being edited, with -1
 * marking a new code. SaveCodes and SaveOptions each open a connection and transaction, write
 * through the generated record classes, commit, and then clear the tab's dirty flag. Event
 * handlers consult CheckDirty before leaving a row; a result of 3 keeps the typed values and puts
 * the grid back on the row being edited. Text and check handlers call SetDirty, so every
 * programmatic fill of the fields is followed by ClearDirty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using System.Data.SqlClient;

using Pelmevia.Resources;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.WtListGridHelper;

namespace Pelmevia.NorlaNor
{
	public partial class SystemSetup : Form
	{
        /******************************************************************************/
        private bool SaveCodes()
        {
            // Layout stays suspended until the end of the method, including after a caught
            // exception, because both catch blocks swallow the error and fall through to
            // ResumeLayout.
            SuspendLayout();
            bool bSaved = false;
            // Stays -1 unless an insert succeeds, so the reselect step after commit runs only for
            // a newly added code.
            int newPayrollID = -1;

            SqlConnection dbMain = null;
			SqlTransaction dbTranx = null;
			try
			{
                // The duplicate-count queries, the retrieve and the update or insert all share
                // this connection and transaction, so they either commit together or roll back
                // together.
                dbMain = WtDbConnectionMgr.GetSqlConnection();
				dbTranx = dbMain.BeginTransaction();
                // An empty description stops both the update and the insert paths; the transaction
                // is still committed below, with nothing written to it.
                if (tbCodeDesc.Text.Length > 0)
                {

                    // if an existing code is selected then it is an update
                    if (m_nSelectedPayrollCode > -1)
                    {
                        // check that no other payroll code has the same code or name
                        WtSqlSelect payrollExists = new WtSqlSelect();
                        payrollExists.AddFromTable("payroll_codes");
                        payrollExists.AddSelectColumn("count(paycd_id) as 'count'");
                        // Excludes the edited row by the id in the grid's selected row, parsed as
                        // base-10 text, so a code that keeps its own value does not count as its
                        // own duplicate.
                        payrollExists.AddWhereCriteria("paycd_id<>" + Convert.ToInt32(gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Text,10));
                        // Single quotes are doubled so the typed value stays inside the SQL string
                        // literal; O'Neil becomes O''Neil.
                        payrollExists.AddWhereCriteria("paycd_payroll_cd='" + tbCode.Text.Replace("'", "''") + "'");
                        // Only active rows count, so a code held only by a soft-deleted row can be
                        // reused.
                        payrollExists.AddWhereCriteria("record_status=1");
                        WtSqlResults areThereTwo = payrollExists.ExecuteSql(dbMain, dbTranx);
                        // The single result cell holds the count; 0 means no other active row uses
                        // this code.
                        if (areThereTwo.GetValueAsInt(0, 0) == 0)
                        {
                            // The same select object is reused for the name check, so its old
                            // criteria are cleared before the new ones are added.
                            payrollExists.ClearWhereCriteria();
                            payrollExists.AddWhereCriteria("paycd_id<>" + Convert.ToInt32(gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Text, 10));
                            payrollExists.AddWhereCriteria("paycd_name='" + tbCodeDesc.Text.Replace("'", "''") + "'");
                            payrollExists.AddWhereCriteria("record_status=1");
                            areThereTwo = payrollExists.ExecuteSql(dbMain, dbTranx);
                            if (areThereTwo.GetValueAsInt(0, 0) == 0)
                            {
                                WtPayrollCodes payrollFromSelectedExisting = new WtPayrollCodes();
                                // Retrieve looks the record up by paycd_id, so the key field is
                                // declared before the id is assigned.
                                payrollFromSelectedExisting.AddKeyField("paycd_id");
                                payrollFromSelectedExisting.PaycdId = Convert.ToInt32(gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Text, 10);
                                // If the row is no longer found, nothing is written and bSaved
                                // stays false, with no message shown.
                                if (payrollFromSelectedExisting.Retrieve(dbMain, dbTranx))
                                {
                                    payrollFromSelectedExisting.PaycdPayrollCd = tbCode.Text;
                                    payrollFromSelectedExisting.PaycdName = tbCodeDesc.Text;
                                    // The accrual checkbox is stored as 1 or 0; the grid shows the
                                    // type as the text "Accrual", which the selection handler
                                    // compares against.
                                    payrollFromSelectedExisting.PaycdType = cbUseInAccrual.Checked ? 1 : 0;
                                    payrollFromSelectedExisting.Update(dbMain, dbTranx);
                                    bSaved = true;
                                }
                            }
                            else
                            {
                                // The user is sent back to the field in conflict with its text
                                // selected, so the value can be retyped and saved again.
                                MessageBox.Show("This payroll code name is already in use. Please specify another", "Duplicate Payroll Code Name");
                                tbCodeDesc.Focus();
                                tbCodeDesc.SelectAll();
                            }

                        }
                        else
                        {
                            MessageBox.Show("This payroll code is already in use. Please specify another", "Duplicate Payroll Code");
                            tbCode.Focus();
                            tbCode.SelectAll();
                        }
                    }
                    else // a new code is added
                    {
                        // check that no other code has the same number.
                        WtSqlSelect codeExists = new WtSqlSelect();
                        codeExists.AddFromTable("payroll_codes");
                        codeExists.AddSelectColumn("count(paycd_id) as 'count'");
                        // For a new record there is no id to exclude, so any active row with the
                        // same code counts as a duplicate.
                        codeExists.AddWhereCriteria("paycd_payroll_cd='" + tbCode.Text.Replace("'", "''") + "'");
                        codeExists.AddWhereCriteria("record_status=1");
                        WtSqlResults areThereTwo = codeExists.ExecuteSql(dbMain, dbTranx);
                        if (areThereTwo.GetValueAsInt(0, 0) == 0)
                        {
                            codeExists.ClearWhereCriteria();
                            codeExists.AddWhereCriteria("paycd_name='" + tbCodeDesc.Text.Replace("'", "''") + "'");
                            codeExists.AddWhereCriteria("record_status=1");
                            areThereTwo = codeExists.ExecuteSql(dbMain, dbTranx);
                            if (areThereTwo.GetValueAsInt(0, 0) == 0)
                            {
                                // Only a non-empty code is inserted; the description has already
                                // been checked by the outer test.
                                if (tbCode.Text != "")
                                {
                                    WtPayrollCodes newPayroll = new WtPayrollCodes();
                                    newPayroll.PaycdPayrollCd = tbCode.Text;
                                    newPayroll.PaycdName = tbCodeDesc.Text;
                                    newPayroll.PaycdType = cbUseInAccrual.Checked ? 1 : 0;
                                    // New codes are written as active, which is the status the
                                    // duplicate checks and the delete logic test against.
                                    newPayroll.RecordStatus = (int)RecordStatus.Active;
                                    WtSqlResults newID = newPayroll.Insert(dbMain, dbTranx);
                                    bSaved = true;
                                    // The insert result carries the new key in its first cell,
                                    // read as a decimal and narrowed to int, so the new row can be
                                    // selected after the grid reloads.
                                    newPayrollID = (int)newID.GetValueAsDecimal(0, 0);
                                }
                                else
                                {
                                    MessageBox.Show("The payroll code name is blank. Please specify a payroll code", "Payroll Code Name");
                                    tbCodeDesc.Focus();
                                    tbCodeDesc.SelectAll();
                                }
                            }
                            else
                            {
                                MessageBox.Show("This payroll code name is already in use. Please specify another", "Duplicate Payroll Code Name");
                                tbCodeDesc.Focus();
                                tbCodeDesc.SelectAll();
                            }
                        }
                        else
                        {
                            MessageBox.Show("This payroll code is already in use. Please specify another", "Duplicate Payroll Code");
                            tbCode.Focus();
                            tbCode.SelectAll();
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Payroll codes must have a description.", "No Payroll Code Description");
                    tbCodeDesc.Focus();
                    tbCodeDesc.SelectAll();
                }

                // Commit runs on every path that reaches it, including the validation-message
                // paths, where the transaction holds only the count queries.
                dbTranx.Commit();

                // If they saved, refresh the picklist (which will initially display the first choice)
                if (bSaved)
                {
                    // The dirty flag is cleared before the grid is reloaded, so the row change
                    // that the reload causes is not treated as leaving unsaved edits.
                    ClearDirty(Tabs.PayrollCodes);
                    PopulatePayrollCodes();
                    // After an update newPayrollID is still -1, so the reload's default selection
                    // stands; after an insert the new row is selected.
                    if (newPayrollID > 0)
                    {
                        SelectCode(newPayrollID);
                    }
                    // The absence tab's list of payroll codes is rebuilt so it shows the added or
                    // renamed code.
                    PopulateAbsencePayrollCodes();
                }
            }
            catch (WtDbException dbex)
            {
                if (dbTranx != null)
                {
                    dbTranx.Rollback();
                }
                // Error number 1010 is reported with the shared timeout text; every other database
                // error shows its own message.
                int nError = dbex.GetErrorNumber();
                if (nError == 1010)
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception saving payroll codes: " + dbex.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception saving payroll codes: " + dbex.Message);
                    MessageBox.Show("Exception saving payroll codes: " + dbex.Message, "Error");
                }
                // After a database error the tab is marked clean, so the failed edit does not
                // trigger a further unsaved-changes prompt. The generic catch below leaves the
                // flag as it is.
                ClearDirty(Tabs.PayrollCodes);
            }
            catch (Exception e)
            {
                if (dbTranx != null)
                {
                    dbTranx.Rollback();
                }
                WaspLogger.Log(WtLogLevel.error, "Exception saving the payroll codes: " + e.Message);
                MessageBox.Show("Exception saving the payroll codes: " + e.Message, "Error");
            }
            finally
            { WtDbConnectionMgr.CloseConnection(dbMain); };

            // Runs after both the success path and either catch, since neither handler rethrows.
            ResumeLayout();
            return bSaved;
        }

       
        /******************************************************************************/
        private void gridCodes_SelectionChanged(object sender, System.EventArgs e)
        {
            // Database errors raised by CheckDirty or SelectCode are caught here, so the grid
            // event never lets an exception escape.
            try
            {
                // m_bSuspendPick is the re-entry guard: while it is set, selection changes raised
                // by the steps below do nothing here.
                if (!m_bSuspendPick)
                {
                    // HideSelection is set back from the Never value btnNewCode_Click sets, so an
                    // ordinary selection hides again when the grid loses focus.
                    gridCodes.HideSelection = HideSelection.WhenFocusIsLost;
                    // Enable form on selection
                    if (gridCodes.SelectedItems.Count > 0)
                    {
                        gbCodeDetails.Enabled = true;
                        btnDeleteCode.Enabled = true;
                        btnPrintCode.Enabled = true;
                        btnExportCode.Enabled = true;
                    }
                    else
                    {
                        gbCodeDetails.Enabled = false;
                        btnDeleteCode.Enabled = false;
                        btnPrintCode.Enabled = false;
                        btnExportCode.Enabled = false;
                    }

                    if (gridCodes.SelectedItems.Count > 0)
                    {
                        // The newly clicked row's id is captured before CheckDirty runs, because a
                        // prompt or save inside CheckDirty can reload the grid and move the
                        // selection.
                        int newcodeid = (int)gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Value;

                        // CheckDirty runs with the guard on, so any selection change it causes is
                        // ignored instead of re-entering this handler.
                        m_bSuspendPick = true;
                        int dirtyKind = CheckDirty(Tabs.PayrollCodes);
                        m_bSuspendPick = false;

                        // Values below 3 mean the row may be left; 3 means the edits must be kept;
                        // any larger value leaves the form untouched.
                        if (dirtyKind < 3)
                        {
                            // If CheckDirty moved the selection, for example by reloading the grid
                            // after a save, the clicked row is found again by its id rather than
                            // loading the wrong row's values.
                            if ((int)gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Value != newcodeid)
                            {
                                SelectCode(newcodeid);
                            }
                            else
                            {
                                if (gridCodes.SelectedItems.Count > 0)
                                {
                                    // The id is stored so a later save takes the update path and a
                                    // later keep-edits step can return to this row.
                                    m_nSelectedPayrollCode = (int)gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Value;
                                }
                                else
                                {
                                    m_nSelectedPayrollCode = 0;
                                }
                                // These assignments fire the TextChanged handlers, which set the
                                // dirty flag; the ClearDirty below resets it so that loading a row
                                // does not count as an edit.
                                tbCode.Text = gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.Code].Text;
                                tbCodeDesc.Text = gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.CodeDesc].Text;
                                cbUseInAccrual.Checked = ((string)gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.Accrual].Value == "Accrual") ? true : false;
                                ClearDirty(Tabs.PayrollCodes);
                            }
                        }
                        else if (dirtyKind == 3)
                        {
                            // The typed values and the focused field are captured before the grid
                            // is moved back, because the move can refill the fields from the grid
                            // row.
                            string code = tbCode.Text;
                            string desc = tbCodeDesc.Text;
                            bool use = cbUseInAccrual.Checked;
                            bool codeFocus = tbCode.Focused;
                            bool descFocus = tbCodeDesc.Focused;
                            // Dirty is cleared before moving back so the move is not treated as
                            // leaving unsaved edits; the captured values are then restored and the
                            // tab marked dirty again.
                            ClearDirty(Tabs.PayrollCodes);
                            SelectCode(m_nSelectedPayrollCode);
                            tbCode.Text = code;
                            tbCodeDesc.Text = desc;
                            cbUseInAccrual.Checked = use;
                            if (codeFocus)
                            {
                                tbCode.Focus();
                                tbCode.SelectAll();
                            }
                            if (descFocus)
                            {
                                tbCodeDesc.Focus();
                                tbCodeDesc.SelectAll();
                            }
                            SetDirty(Tabs.PayrollCodes);
                        }
                    }

                }
            }

            catch (WtDbException dbe)
            {
                int nError = dbe.GetErrorNumber();
                if (nError == 1010)
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception selecting payroll codes: " + dbe.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception selecting payroll codes: " + dbe.Message);
                    // Database errors other than 1010 are shown with their own message text, and
                    // the dirty flag is cleared below as in SaveCodes.
                    MessageBox.Show("Exception loading departments: " + dbe.Message, "Error");
                }
                ClearDirty(Tabs.PayrollCodes);
            }
            catch (Exception err)
            {
                WaspLogger.Log(WtLogLevel.error, err.Message);
            }
        }
        /// <summary>
        /// Walks the grid rows in order, parsing each row's id text as base 10, and makes the first
        /// match the current row. An id that matches no row, such as the -1 used for a new code,
        /// leaves the current row unchanged.
        /// </summary>
        private void SelectCode(int nCodeID)
        {
            for (int i = 0; i < gridCodes.RowCount; i++)
            {
                int nKey = Convert.ToInt32((gridCodes.GetRow(i)).Cells[(int)dcPayrollCode.db_id].Text, 10);
                if (nKey == nCodeID)
                {
                    gridCodes.Row = i;
                    return;
                }
            }
        }
        /// <summary>
        /// Also fires when code assigns the text, which is why every programmatic fill is followed
        /// by ClearDirty.
        /// </summary>
        private void tbCode_TextChanged(object sender, EventArgs e)
        {
            SetDirty(Tabs.PayrollCodes);
        }
        private void tbCodeDesc_TextChanged(object sender, EventArgs e)
        {
            SetDirty(Tabs.PayrollCodes);
        }
        private void btnNewCode_Click(object sender, EventArgs e)
        {
            // When leaving the current state is allowed, the grid selection is dropped and the
            // fields are blanked for a new record.
            if (CheckDirty(Tabs.PayrollCodes) < 3)
            {
                gridCodes.SelectedItems.Clear();
                gridCodes.Refresh();
                // With no row selected, HideSelection is set to Never; the selection handler sets
                // it back to WhenFocusIsLost.
                gridCodes.HideSelection = HideSelection.Never;
                ClearDirty(Tabs.PayrollCodes);
                gbCodeDetails.Enabled = true;
                tbCode.Text = "";
                tbCodeDesc.Text = "";
                cbUseInAccrual.Checked = false;
                btnDeleteCode.Enabled = false;
                btnPrintCode.Enabled = false;
                btnExportCode.Enabled = false;
                // -1 makes SaveCodes take the insert path.
                m_nSelectedPayrollCode = -1;
                tbCode.Focus();
                // The blank form is marked dirty, so moving away from an unsaved new entry goes
                // through the CheckDirty prompt.
                SetDirty(Tabs.PayrollCodes);
            }
            else
            {
                // A result of 3 keeps the current edits: the grid returns to the row being edited,
                // the typed values are put back and the tab stays dirty.
                string code = tbCode.Text;
                string desc = tbCodeDesc.Text;
                bool use = cbUseInAccrual.Checked;
                ClearDirty(Tabs.PayrollCodes);
                SelectCode(m_nSelectedPayrollCode);
                tbCode.Text = code;
                tbCodeDesc.Text = desc;
                cbUseInAccrual.Checked = use;
                SetDirty(Tabs.PayrollCodes);
            }
            // The fields are re-enabled on both paths, undoing the disabling that
            // btnCancelCodes_Click applies when no row is selected.
            tbCode.Enabled = true;
            tbCodeDesc.Enabled = true;
            cbUseInAccrual.Enabled = true;
        }
        private void btnDeleteCode_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Get the grid row to delete
                if (gridCodes.SelectedItems.Count > 0)
                {
                    // The id is used for the absence check and the delete, and the quote-doubled
                    // code text is used for the group check.
                    int id_to_remove = Convert.ToInt32(gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Text, 10);
                    string payCode = gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.Code].Text.Replace("'", "''");
                    SqlConnection dbMain = null;
                    SqlTransaction dbTranx = null;

                    // Check...is this payroll code used for an Absence?
                    WtSqlSelect checkAbsence = new WtSqlSelect();
                    checkAbsence.AddFromTable("absent_codes");
                    checkAbsence.AddSelectColumn("count(abs_code)");
                    checkAbsence.AddWhereCriteria("record_status=1");
                    // Absence rows refer to the payroll code by its numeric id, written here as a
                    // quoted string.
                    checkAbsence.AddWhereCriteria("abs_pay_code='" + id_to_remove.ToString() + "'");
                    // Both usage checks run through ExecuteSql with no arguments, outside the
                    // delete transaction opened below.
                    WtSqlResults codesResult = checkAbsence.ExecuteSql();
                    if (codesResult.GetValueAsInt(0, 0) > 0)
                    {
                        MessageBox.Show("The payroll code you are trying to delete is used as part of an absence. Payroll Codes that are in use can not be deleted.", "Payroll Code In Use");
                    }
                    else
                    {
                        // Check...is this payroll code used for a group?
                        checkAbsence = new WtSqlSelect();
                        checkAbsence.AddFromTable("groups");
                        checkAbsence.AddSelectColumn("count(grp_id)");
                        // Groups refer to the code by its text in any of three pay-code columns;
                        // the parentheses keep the OR clauses together before the AND on
                        // record_status.
                        string changedCriteria = "(grp_reg_pay_code='" + payCode + "'";
                        changedCriteria = changedCriteria + " or grp_ovt_pay_code='" + payCode + "'";
                        changedCriteria = changedCriteria + " or grp_ot2_pay_code='" + payCode + "')";
                        changedCriteria += " and record_status=1";
                        checkAbsence.AddWhereCriteria(changedCriteria);
                        codesResult = checkAbsence.ExecuteSql();
                        if (codesResult.GetValueAsInt(0, 0) > 0)
                        {
                            MessageBox.Show("The payroll code you are trying to delete is used as part of a group. Payroll Codes that are in use can not be deleted.", "Payroll Code In Use");
                        }
                        else  // Delete the payroll code
                        {
                            try
                            {
                                dbMain = WtDbConnectionMgr.GetSqlConnection();
                                dbTranx = dbMain.BeginTransaction();

                                // Deletion is a soft delete: the row is retrieved by key and its
                                // status set to Deleted, which the active-only queries elsewhere
                                // then skip.
                                WtPayrollCodes Payroll = new WtPayrollCodes();
                                Payroll.AddKeyField("paycd_id");
                                Payroll.PaycdId = id_to_remove;
                                if (Payroll.Retrieve(dbMain, dbTranx))
                                {
                                    // The confirmation is asked after the retrieve so the prompt
                                    // can show the stored code text. Answering No changes nothing,
                                    // and the commit that follows writes nothing.
                                    if (MessageBox.Show("Are you sure you want to delete this payroll code? (" + Payroll.PaycdPayrollCd + ")", "Delete?", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                                    {
                                        Payroll.RecordStatus = (int)RecordStatus.Deleted;
                                        Payroll.Update(dbMain, dbTranx);
                                    }
                                }
                                // The absence tab's code list is rebuilt only after a commit that
                                // succeeds.
                                dbTranx.Commit();
                                PopulateAbsencePayrollCodes();
                            }
                            catch (Exception deleteOverride)
                            {
                                MessageBox.Show("There was an exception deleting the payroll code: " + deleteOverride.Message, "Delete Error");
                                if (dbTranx != null)
                                {
                                    dbTranx.Rollback();
                                }
                            }
                            finally
                            { WtDbConnectionMgr.CloseConnection(dbMain); };
                            // Refresh the grid                   
                            PopulatePayrollCodes();
                        }
                    }
                }
            }
            catch (WtDbException dbe)
            {
                int nError = dbe.GetErrorNumber();
                if (nError == 1010)
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception deleting payroll codes: " + dbe.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception deleting payroll codes: " + dbe.Message);
                    MessageBox.Show("Exception loading departments: " + dbe.Message, "Error");
                }
                ClearDirty(Tabs.PayrollCodes);
            }
            catch (Exception err)
            {
                WaspLogger.Log(WtLogLevel.error, err.Message);
            }
        }
        private void btnCancelCodes_Click(object sender, EventArgs e)
        {
            // Set the original values back
            int codeRetStatus = CheckDirty(Tabs.PayrollCodes);
            // Values below 3 reload the fields from the selected grid row, which discards the
            // typed edits.
            if (codeRetStatus < 3)
            {
                // store the selected row id
                if (gridCodes.SelectedItems.Count > 0)
                {
                    m_nSelectedPayrollCode = (int)gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.db_id].Value;
                }
                else
                {
                    // With no row selected, 0 is stored here, while btnNewCode_Click uses -1 to
                    // mark a new record.
                    m_nSelectedPayrollCode = 0;
                }
                if (gridCodes.SelectedItems.Count > 0)
                {
                    tbCode.Text = gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.Code].Text;
                    tbCodeDesc.Text = gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.CodeDesc].Text;
                    cbUseInAccrual.Checked = ((string)gridCodes.SelectedItems[0].GetRow().Cells[(int)dcPayrollCode.Accrual].Value == "Accrual") ? true : false;
                }
                else
                {
                    // With no row to restore from, the fields are blanked and disabled until a row
                    // is selected or New is pressed.
                    tbCode.Text = "";
                    tbCodeDesc.Text = "";
                    cbUseInAccrual.Checked = false;
                    tbCode.Enabled = false;
                    tbCodeDesc.Enabled = false;
                    cbUseInAccrual.Enabled = false;
                }
                ClearDirty(Tabs.PayrollCodes);
                if (codeRetStatus == 1)
                {
                    ClearDirty(Tabs.PayrollCodes);
                    return;
                }
            }
            // if selected code is dirty then return back to unchanged values
            else
            {
                // A result of 3 keeps the typed values, puts the grid back on the row being edited
                // and leaves the tab dirty, as the other handlers do.
                string code = tbCode.Text;
                string desc = tbCodeDesc.Text;
                bool use = cbUseInAccrual.Checked;
                ClearDirty(Tabs.PayrollCodes);
                SelectCode(m_nSelectedPayrollCode);
                tbCode.Text = code;
                tbCodeDesc.Text = desc;
                cbUseInAccrual.Checked = use;
                SetDirty(Tabs.PayrollCodes);
            }
        }
        private void btnPrintCode_Click(object sender, EventArgs e)
        {
            gridCodes.ReportTitle = "Payroll Codes";
            // Prints the grid's current rows under the title set just above.
            gridCodes.PrintGrid();   
        }

        private void btnExportCode_Click(object sender, System.EventArgs e)
        {
            // The export goes through the shared grid helper, which writes the grid's contents as
            // CSV.
            WtListGridHelper.GridHelper.ExportGridToCSV(gridCodes); 
        }

        private void btnSaveCodes_Click(object sender, EventArgs e)
        {
            // The returned success flag is not used here, because SaveCodes shows its own messages
            // and refreshes the grid itself.
            SaveCodes();
		}
        /// <summary>
        /// The numeric box is enabled only while cbApplyPrevious is checked.
        /// </summary>
        private void cbApplyPrevious_CheckedChanged(object sender, EventArgs e)
        {
            numApplyPrevious.Enabled = cbApplyPrevious.Checked;
        }

        /// <summary>
        /// Enabling or disabling the checkbox applies the same rule again, so the numeric box
        /// follows the checked state and not the checkbox's own enabled state.
        /// </summary>
        private void cbApplyPrevious_EnabledChanged(object sender, EventArgs e)
        {
            numApplyPrevious.Enabled = cbApplyPrevious.Checked;
        }

        /// <summary>
        /// Any outside change to the numeric box's Enabled is reset here to match the checkbox, so
        /// its enabled state cannot be set apart from cbApplyPrevious.
        /// </summary>
        private void numApplyPrevious_EnabledChanged(object sender, EventArgs e)
        {
            numApplyPrevious.Enabled = cbApplyPrevious.Checked;
        }
        /// <summary>
        /// Fills the options controls from m_dbGlobals, CyvaVik.Members and the current user's
        /// registry values. The database and registry values below use different encodings, and
        /// SaveOptions writes them back with the same encodings.
        /// </summary>
        private void SetupOptionsTab()
        {
            try
            {
                // Determine if a username/pwd is necessary
                cbLoginRequired.Checked = false;
                // SysLogonReq is 1 when login is required and 0 otherwise.
                if (m_dbGlobals.SysLogonReq == 1)
                {
                    cbLoginRequired.Checked = true;
                }

                // Determine if there is an administrator   
                WtSqlSelect administratorCnt = new WtSqlSelect();
                // Counts active employees with security level 1; the login-required box can be
                // changed only when at least one exists.
                administratorCnt.AddFromTable("employee");
                administratorCnt.AddSelectColumn("count(emp_key)");
                string changedCriteria = "employee.emp_securitylevel=1";
                changedCriteria += " and employee.record_status=1";
                administratorCnt.AddWhereCriteria(changedCriteria);
                WtSqlResults admins = administratorCnt.ExecuteSql();
                cbLoginRequired.Enabled = false;
                // RowCount is checked before reading cell (0,0), so an empty result leaves the box
                // disabled.
                if (admins.RowCount > 0)
                {
                    if (admins.GetValueAsInt(0, 0) > 0)
                        cbLoginRequired.Enabled = true;
                }

                // "Ignore punches less than"  
                if (m_dbGlobals.SysPunchInterval > 59)
                {
                    numIgnore.Value = (decimal)59;
                }
                else
                {
                    numIgnore.Value = m_dbGlobals.SysPunchInterval;
                }

                // Military time
                cbMilitary.Checked = false;
                // The military-time setting is read from the in-memory member that SaveOptions
                // keeps in step with the registry.
                if (CyvaVik.Members.Military)
                {
                    cbMilitary.Checked = true;
                }

                // Show the tips on startup
                int nShowTips = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "Assistant", 0);
                cbAssistant.Checked = false;
                if (nShowTips == 0)
                {
                    cbAssistant.Checked = true;
                }
                gbDebugOptions.Visible = false;

                // AutoCheck uses the same inverted encoding, so a missing value shows updates as
                // checked.
                int nCheckUpdates = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "AutoCheck", 0);
                cbUpdates.Checked = false;
                if (nCheckUpdates == 0) //No = 1, Yes = 0
                {
                    cbUpdates.Checked = true;
                }

                // TotalsDecimal uses a direct encoding: only 1 checks the box, and a missing value
                // leaves it unchecked.
                int nTotalsDecimal = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "TotalsDecimal", 0);
                cbTotalsDecimal.Checked = false;
                if (nTotalsDecimal == 1) //No = 0, Yes = 1
                {
                    cbTotalsDecimal.Checked = true;
                }

                bool restrictedUser = m_dbGlobals.SysRestrictEmployeeManager;
                cbAllowManagersAccess.Checked = false;
                if (restrictedUser)
                {
                    cbAllowManagersAccess.Checked = true;
                }

                bool viewDemographics = m_dbGlobals.SysViewDemographics;
                cbShowDemo.Checked = true;
                if (viewDemographics == false)
                {
                    cbShowDemo.Checked = false;
                }

                buttonEmailSettings.Enabled = false;
                // The email settings button is enabled only for a key level above 1; otherwise the
                // label explains why it is unavailable.
                if (CyvaVik.Members.m_StartupPacket.nKeyLevel > 1)
                {
                    buttonEmailSettings.Enabled = true;
                }
                else
                {
                    labelSetupEmail.Text = "Email feature available in Pro and Enterprise version only.";
                }
            }
            catch (WtDbException dbe)
            {
                int nError = dbe.GetErrorNumber();
                if (nError == 1010)
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception loading options tab: " + dbe.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception loading options tab: " + dbe.Message);
                    MessageBox.Show("Exception loading options tab: " + dbe.Message, "Error");
                }
                // A database error clears the options dirty flag; other exceptions are shown and
                // then rethrown to the caller.
                ClearDirty(Tabs.Options);
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.error, "Exception populating options tab: " + e.Message);
                MessageBox.Show("Exception populating options tab: " + e.Message, "Error");
                throw e;
            }
        }
        // Fill out message data values and update the database 
        private bool SaveOptions()
        {
            bool bSaved = false;

            SqlConnection dbMain = null;
			SqlTransaction dbTranx = null;
			try
			{

                dbMain = WtDbConnectionMgr.GetSqlConnection();
				dbTranx = dbMain.BeginTransaction();
				
                // force pwd and login if required is checked
                if (cbLoginRequired.Checked)
                    m_dbGlobals.SysLogonReq = 1; 
                else
                    m_dbGlobals.SysLogonReq = 0;

                // The user is restricted = true/unrestricted = false

                m_dbGlobals.SysRestrictEmployeeManager = false;
                if (cbAllowManagersAccess.Checked)
                {
                    m_dbGlobals.SysRestrictEmployeeManager = true;
                }

                m_dbGlobals.SysViewDemographics = false;
                // The shared in-memory globals are updated as well, so the rest of the running
                // program sees the demographics setting without reloading.
                CyvaVik.Members.m_Globals.SysViewDemographics = false;
                if (cbShowDemo.Checked)
                {
                    m_dbGlobals.SysViewDemographics = true;
                    CyvaVik.Members.m_Globals.SysViewDemographics = true;
                }

                // numIgnore holds a decimal; the cast truncates toward zero to store a whole
                // number.
                m_dbGlobals.SysPunchInterval = (int)numIgnore.Value;

                m_dbGlobals.Update(dbMain, dbTranx);
                // The record is read back inside the same transaction, so m_dbGlobals reflects the
                // stored row after the update.
                m_dbGlobals.Retrieve(dbMain, dbTranx);

                // Registry writes and the CyvaVik.Members values are not part of the database
                // transaction; a rollback after this point leaves them changed.
                if (cbMilitary.Checked)
                {
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "Military", 1);
                    CyvaVik.Members.Military = true;
                }
                else
                {
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "Military", 0);
                    CyvaVik.Members.Military = false;
                }

                // Written inverted, 0 for checked, to match the encoding SetupOptionsTab reads.
                if (cbAssistant.Checked)
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "Assistant", 0);
                else
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "Assistant", 1);

                // Also inverted, 0 for checked, matching how the value is read.
                if (cbUpdates.Checked)
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "AutoCheck", 0);
                else
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "AutoCheck", 1);

                if (cbTotalsDecimal.Checked)
                {
                    // TotalsDecimal is written directly, 1 for checked, and the in-memory flag is
                    // updated so totals formatting changes at once.
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "TotalsDecimal", 1);
                    CyvaVik.Members.m_bTotalsDecimal = true;
                }
                else
                {
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "TotalsDecimal", 0);
                    CyvaVik.Members.m_bTotalsDecimal = false;
                }
				dbTranx.Commit();
                bSaved = true;
                // The dirty flag is cleared only after the commit, so a failed save leaves the
                // options marked as changed unless the database-error path clears it.
                ClearDirty(Tabs.Options);
            }
            catch (WtDbException dbe)
            {
                if (dbTranx != null)
                {
                    dbTranx.Rollback();
                }
                int nError = dbe.GetErrorNumber();
                if (nError == 1010)
                {            
                    WaspLogger.Log(WtLogLevel.error, "Exception saving the options: " + dbe.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.error, "Exception saving the options: " + dbe.Message);
                    MessageBox.Show("Exception saving the options: " + dbe.Message, "Error");
                }                                                                                                               
                ClearDirty(Tabs.Options);
            }
            catch (Exception e)
            {
                if (dbTranx != null)
                {
                    dbTranx.Rollback();
                }
                WaspLogger.Log(WtLogLevel.error, "Exception saving the options: " + e.Message);
                MessageBox.Show("Exception saving the options: " + e.Message, "Error");
            }
            finally
            { WtDbConnectionMgr.CloseConnection(dbMain); };

            return bSaved;
        }
        /// <summary>
        /// Every options control change marks the Options tab dirty, so switching away from the tab
        /// prompts before the changes are lost.
        /// </summary>
        private void cbLoginRequired_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(Tabs.Options);
        }
        private void numIgnore_ValueChanged(object sender, System.EventArgs e)
        {
            SetDirty(Tabs.Options);
        }

        private void cbMilitary_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(Tabs.Options);
        }
        private void tbServer_TextChanged(object sender, System.EventArgs e)
        {
            // Server and port text changes mark the Options tab dirty in the same way.
            SetDirty(Tabs.Options);
        }
        private void tbPort_TextChanged(object sender, System.EventArgs e)
        {
            SetDirty(Tabs.Options);
        }
        private void cbAssistant_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(Tabs.Options);
        }

        /**********************************************************/
        private void cbESI_CheckedChanged(object sender, System.EventArgs e)
        {

        }
        /**********************************************************/
        private void tbLoggedInUserKey_TextChanged(object sender, EventArgs e)
        {

        }
        /**********************************************************/
        private void lblAllowManagersAccessInfo_Click(object sender, System.EventArgs e)
        {

        }

        #region Debug Options
        
        /// <summary>
        /// Sends a delete for the ui_settings table with no criteria added, outside any transaction
        /// and without a confirmation prompt.
        /// </summary>
        private void btnClearUI_Click(object sender, EventArgs e)
        {
            WtSqlDelete deleter = new WtSqlDelete();
            deleter.SetTableName("ui_settings");
            deleter.ExecuteSql();
        }
        #endregion

        private void cbUpdates_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(Tabs.Options);
        }

        /// <summary>
        /// Changing the decimal totals setting marks the Options tab dirty; the value is written to
        /// the registry and applied in memory only when SaveOptions runs.
        /// </summary>
        private void cbTotalsDecimal_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(Tabs.Options);

        }

    }
}
