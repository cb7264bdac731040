/*
 * Event handlers for an employee editing form, plus a small list-item class. Most handlers only
 * call SetDirty(true) so that CheckDirty can gate closing and moving to the next employee. Others
 * keep the shared rate state, m_Rates and lvRateList, in step, and queue new notes in m_NewNotes.
 * They also step through m_EmployeeGridRows with m_SelectedEmpIndex and delete or de-duplicate
 * bioscan_fingerprints rows. The clock grid handlers keep the gridEXselectClocks check state, the
 * m_DT_clockSelection table and the currentEmployeeClocksDirty flags aligned by row index, and
 * skip rows listed in noeditClockList.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Generated;
using System.Drawing.Imaging;

namespace Pelmevia.NorlaNor
{
    public partial class Employees : System.Windows.Forms.Form
    {
        private static bool hasAtLeastOneActiveZKclock = false;
        private static bool curEmpIsActiveUnarchived = true;
        public static int curEmpKey = -1;
        public static string curEmpDefaultFilename = string.Empty;

        /// <summary>
        /// Effective-dated pay rate held in m_Rates. The handlers below box it into the list and
        /// cast it back, and btnNewRate_Click leaves nRateId at its default of 0.
        /// </summary>
        private struct sRate
        {
            public int nRateId;
            public decimal dRate;
            public DateTime dtEffectiveDate;
        };
        /// <summary>
        /// Note typed in this session, queued in m_NewNotes with the server time and the logged-in
        /// employee's key.
        /// </summary>
        private struct structNote
        {
            public string sNote;
            public DateTime dtTimeStamp;
            public int nAddedBy;
        };

        private void rbRaceIslander_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);
        }

        private void rbAlaskan_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);
        }

        private void rbRaceOther_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);
        }

        private void lbContact_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);
        }

        private void cbTimeZones_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);
        }

        private void cbJobTitle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);

        }

        private void tbContact_TextChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);

        }

        private void cbNeverExport_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);

        }

        private void cbEmployeeApproval_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);

        }

        /// <summary>
        /// Overtime approval can only be set while manager approval is on. Unchecking manager
        /// approval also clears overtime approval, which raises its CheckedChanged handler and
        /// marks the form dirty again.
        /// </summary>
        private void cbManagerApproval_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);
            if (cbManagerApproval.Checked)
            {
                cbOvertimeApproval.Enabled = true;
            }
            else
            {
                cbOvertimeApproval.Enabled = false;
                cbOvertimeApproval.Checked = false;
            }
        }

        private void cbOvertimeApproval_CheckedChanged(object sender, System.EventArgs e)
        {
            this.SetDirty(true);
        }

        private void dtBirthDate_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// CheckDirty decides whether closing may go ahead. When it returns false the form stays
        /// open.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            if (this.CheckDirty())
            {
                this.btnClose.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// The struct takes its text and timestamp from the dialog and the server clock, not the
        /// local clock. The display line is built separately from fresh server-time calls and gets
        /// a "Note by" suffix only when the logged-in key is positive.
        /// </summary>
        private void btnAddNote_Click(object sender, System.EventArgs e)
        {
            NewNote newNote = new NewNote();
            DialogResult dr = newNote.ShowDialog();

            if (dr == DialogResult.OK)
            {
                structNote newStruct = new structNote();
                newStruct.sNote = newNote.GetNote();
                newStruct.dtTimeStamp = CyvaVik.Members.GetServerTime();
                newStruct.nAddedBy = CyvaVik.Members.m_LoggedInEmployee.EmpKey;
                this.m_NewNotes.Add(newStruct);

                string sDisplayNote = CyvaVik.Members.GetServerTime().ToShortDateString() + " " + CyvaVik.Members.GetServerTime().ToLongTimeString();
                sDisplayNote += " - ";
                sDisplayNote += newNote.GetNote();
                if (CyvaVik.Members.m_LoggedInEmployee.EmpKey > 0)
                    sDisplayNote += " (Note by: " + CyvaVik.Members.m_LoggedInEmployeeName + ")";

                // Inserting at index 0 keeps the newest note at the top of lbNotes, while
                // m_NewNotes keeps the order in which notes were added.
                lbNotes.Items.Insert
                    (0, sDisplayNote); //insert at the top of the list

                this.SetDirty(true);
            }
        }

        /// <summary>
        /// The dialog opens with today's date. After OK, the typed rate is converted to decimal and
        /// the new rate is added to both m_Rates and lvRateList, unless its effective date matches
        /// an existing one.
        /// </summary>
        private void btnNewRate_Click(object sender, System.EventArgs e)
        {
            NewRate newRate = new NewRate();

            newRate.dtEffective.Value = System.DateTime.Today;

            DialogResult dr = newRate.ShowDialog();

            if (dr == DialogResult.OK)
            {
                sRate newSRate = new sRate();

                newSRate.dRate = Convert.ToDecimal(newRate.tbRate.Text);
                newSRate.dtEffectiveDate = newRate.dtEffective.Value;

                //Make sure the effective date doesn't duplicate the effective date of another rate.
                bool bDuplicateRate = false;
                for (int i = 0; i < this.m_Rates.Count; i++)
                {
                    DateTime dtEffective = ((sRate)this.m_Rates[i]).dtEffectiveDate;
                    // Only the date parts are compared. An existing rate effective 3/1 at midnight
                    // blocks a new rate on 3/1 at 2:00 PM.
                    if (dtEffective.Date == newSRate.dtEffectiveDate.Date)
                    {
                        bDuplicateRate = true;
                        break;
                    }
                }

                if (bDuplicateRate)
                {
                    MessageBox.Show("You already have a rate on that effective date.", "Error: Duplicate Effective Date");

                    return;
                }

                this.SetDirty(true);
                // m_bPayTypeChanged is raised alongside the dirty flag on both adding and deleting
                // a rate.
                this.m_bPayTypeChanged = true;
                this.m_Rates.Add(newSRate);
                // Sorting is switched off before adding, so the new item lands at the end and
                // Items.Count - 1 refers to it. Its text is the old item count, so with two rows
                // listed the new row is labelled "2".
                this.lvRateList.Sorting = System.Windows.Forms.SortOrder.None;
                this.lvRateList.Items.Add(this.lvRateList.Items.Count.ToString());
                this.lvRateList.Items[this.lvRateList.Items.Count - 1].SubItems.Add(newSRate.dtEffectiveDate.ToShortDateString());
                this.lvRateList.Items[this.lvRateList.Items.Count - 1].SubItems.Add(newSRate.dRate.ToString("c"));
                this.lvRateList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);

                SortRateList();

                // After SortRateList, whichever row is first supplies the rate (column 2) and
                // effective date (column 1) shown in tbRate and tbRateEffective.
                if (lvRateList.Items.Count > 0)
                {
                    tbRate.Text = lvRateList.Items[0].SubItems[2].Text;
                    tbRateEffective.Text = lvRateList.Items[0].SubItems[1].Text;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected rate from both lvRateList and m_Rates
        /// and refreshes the displayed rate from the first row.
        /// </summary>
        private void btnRateDelete_Click(object sender, System.EventArgs e)
        {
            if (this.lvRateList.SelectedIndices.Count > 0)
            {
                DialogResult dr = MessageBox.Show("Are you sure you want to delete the selected rate. By deleting this rate you will changing what rates are applied to some historical timecards and reports.", "Delete Rate?", MessageBoxButtons.YesNo);

                if (dr == DialogResult.Yes)
                {
                    int i = 0;
                    // The matching entry in m_Rates is found by comparing its short-date text with
                    // the selected row's date column. Effective dates are kept unique per day, so
                    // the date identifies one rate.
                    for (; i < this.m_Rates.Count; i++)
                    {
                        DateTime dtEffective = ((sRate)this.m_Rates[i]).dtEffectiveDate;
                        if (dtEffective.ToShortDateString() == lvRateList.Items[lvRateList.SelectedIndices[0]].SubItems[1].Text)
                            break;
                    }

                    this.m_Rates.RemoveAt(i);
                    this.lvRateList.Items.RemoveAt(lvRateList.SelectedIndices[0]);
                    SortRateList();

                    if (lvRateList.Items.Count > 0)
                    {
                        tbRate.Text = lvRateList.Items[0].SubItems[2].Text;
                        tbRateEffective.Text = lvRateList.Items[0].SubItems[1].Text;
                    }

                    this.SetDirty(true);
                    this.m_bPayTypeChanged = true;
                }
            }
            else
            {
                MessageBox.Show("You must select a rate from the list before deleting.", "Selection Required");
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            this.Save();
        }


        /// <summary>
        /// The delete button is enabled only while a rate row is selected.
        /// </summary>
        private void lvRateList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lvRateList.SelectedIndices.Count > 0)
            {
                btnRateDelete.Enabled = true;
            }
            else
            {
                btnRateDelete.Enabled = false;
            }
        }

        private void toolButtonNext_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves to the next row of m_EmployeeGridRows, wrapping from the last back to index 0, but
        /// only if CheckDirty allows it. The row's emp_key cell is passed to LoadEmployee.
        /// </summary>
        private void toolNext_ButtonClick(object sender, System.EventArgs e)
        {
            isNextOrPrev = true;
            if (this.CheckDirty())
            {
                if (m_EmployeeGridRows.Length - 1 == m_SelectedEmpIndex)
                {
                    m_SelectedEmpIndex = 0;
                }
                else
                {
                    m_SelectedEmpIndex++;
                }
                this.LoadEmployee((int)m_EmployeeGridRows[m_SelectedEmpIndex].Cells["emp_key"].Value);
            }
        }

        /// <summary>
        /// The drop-down items are matched by position, so the clicked item's index is taken
        /// directly as the employee row index.
        /// </summary>
        private void toolNext_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (this.CheckDirty())
            {
                m_SelectedEmpIndex = toolNext.DropDownItems.IndexOf(e.ClickedItem);
                this.LoadEmployee((int)m_EmployeeGridRows[m_SelectedEmpIndex].Cells["emp_key"].Value);
            }
        }

        /// <summary>
        /// Steps back one row, wrapping from index 0 to the last row, and loads that employee.
        /// Unlike the next button, this handler does not call CheckDirty first.
        /// </summary>
        private void toolButtonPrevious_Click(object sender, System.EventArgs e)
        {
            isNextOrPrev = true;
            if (m_SelectedEmpIndex == 0)
            {
                m_SelectedEmpIndex = m_EmployeeGridRows.Length - 1;
            }
            else
            {
                m_SelectedEmpIndex--;
            }
            this.LoadEmployee((int)m_EmployeeGridRows[m_SelectedEmpIndex].Cells["emp_key"].Value);
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            this.Employees_HelpRequested(null, null);
        }

        private void Employees_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            PelmeviaHelp.ShowHelpTopic(PelmeviaHelp.WtHelpPage.Employees);
        }

        private void tabSecurity_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// "Yes" clears the current badge's fingerprint templates. "No" offers a separate duplicate
        /// clean-up over all badges.
        /// </summary>
        private void btnClearPrints_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("Are you sure you want to clear this employee's fingerprints out of the database?", "Clear Prints", MessageBoxButtons.YesNo);

            if (dr == DialogResult.Yes)
            {
                WtSqlCmd Cmd = new WtSqlCmd();
                Cmd.AddTable("bioscan_fingerprints");
                Cmd.AddSelectColumn("badge_no");
                Cmd.AddWhereCriteria("badge_no", "=", m_CurrentEmp.BadgeNo);
                Cmd.AddWhereCriteria("finger_index", ">", -1); // don't delete any Photo records. Only templates.
                Cmd.ExecuteDelete();

                WtSqlCmd updateCmd = new WtSqlCmd();
                updateCmd.AddTable("bioscan_fingerprints");
                // The remaining rows for this badge get a new LastUpdated time.
                updateCmd.AddColumnValue("LastUpdated", System.DateTime.Now);
                updateCmd.AddWhereCriteria("badge_no", "=", m_CurrentEmp.BadgeNo);
                updateCmd.ExecuteUpdate();

                CheckForPrints(); // this hides the button and label if it does delete the prints
            }
            else
            {
                DialogResult drDuplicates = MessageBox.Show("Do you want to check for and clear print duplicates? Only do this if you are having problems sending prints to the clocks.", "Clear Duplicates", MessageBoxButtons.YesNo);

                if (drDuplicates == DialogResult.Yes)
                {
                    // Groups rows with finger_index -1 by badge and counts them. This runs across
                    // every badge, not only the current employee's.
                    WtSqlCmd Cmd = new WtSqlCmd();
                    Cmd.AddTable("bioscan_fingerprints");
                    Cmd.AddSelectColumn("count(badge_no) as 'count'");
                    Cmd.AddSelectColumn("badge_no");
                    Cmd.AddWhereCriteria("finger_index", "=", -1);
                    Cmd.SetGroupBy("badge_no, finger_index");
                    WtSqlResults results = Cmd.ExecuteSql();

                    int nNum = 0;
                    for (int i = 0; i < results.RowCount; i++)
                    {
                        int nCount = results.GetValueAsInt("count", i);

                        // Only one row is deleted per duplicated badge, so a badge with three such
                        // rows ends with two. nNum counts badges, not rows removed.
                        if (nCount > 1) // duplciate entries
                        {
                            nNum++;
                            string badgeNo = results.GetValueAsString("badge_no", i);

                            // find one of the duplicate records and delete it
                            WtSqlCmd getRec = new WtSqlCmd();
                            getRec.AddTable("bioscan_fingerprints");
                            // top(1) picks any one matching fp_id, with no ordering.
                            getRec.AddSelectColumn("top(1) fp_id");

                            getRec.AddWhereCriteria("badge_no", "=", badgeNo);
                            getRec.AddWhereCriteria("finger_index", "=", -1);
                            WtSqlResults rows = getRec.ExecuteSql();
                            if (rows.RowCount > 0)
                            {
                                int fp_id = rows.GetValueAsInt("fp_id", 0);

                                WtSqlCmd delCmd = new WtSqlCmd();
                                delCmd.AddTable("bioscan_fingerprints");
                                delCmd.AddWhereCriteria("fp_id", "=", fp_id);
                                delCmd.ExecuteDelete();
                            }
                        }
                    }
                    MessageBox.Show(nNum.ToString() + " duplicate(s) found and cleared.");
                }
            }
        }

        /// <summary>
        /// The button and label start hidden and disabled. They are turned on only when the badge
        /// still has two or more bioscan_fingerprints rows of any finger_index; a single row leaves
        /// them off.
        /// </summary>
        private void CheckForPrints()
        {
            btnClearPrints.Enabled = false;
            lblClearPrints.Visible = false;

            WtSqlCmd Cmd = new WtSqlCmd();
            Cmd.AddTable("bioscan_fingerprints");
            Cmd.AddSelectColumn("badge_no");
            Cmd.AddWhereCriteria("badge_no", "=", m_CurrentEmp.BadgeNo);
            WtSqlResults newResults = Cmd.ExecuteSql();

            if (newResults.RowCount > 1)
            {
                btnClearPrints.Enabled = true;
                lblClearPrints.Visible = true;
            }
        }

        /// <summary>
        /// Only digits and control keys such as Backspace reach the verify-password box.
        /// </summary>
        private void txtClockVerifyPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((char.IsControl(e.KeyChar) == false) && (char.IsDigit(e.KeyChar) == false))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mirrors a check-box change into column " " of m_DT_clockSelection and sets the row's
        /// currentEmployeeClocksDirty flag to 'T' or 'F'. A null e.Row means the header check box
        /// was used.
        /// </summary>
        private void gridEXselectClocks_RowCheckStateChanged(object sender, RowCheckStateChangeEventArgs e)
        {
            bool bChecked = ((e.CheckState == Janus.Windows.GridEX.RowCheckState.Checked));

            if (e.Row != null) // a row was selected.
            {
                // check the noedit clock row list
                if (this.noeditClockList.Contains(e.Row.AbsolutePosition - 1))
                    return;

                // The grid's AbsolutePosition minus one is the index used both for the data table
                // row and for the dirty-flag entry.
                int nIdx = e.Row.AbsolutePosition - 1;
                this.m_DT_clockSelection.Rows[nIdx][" "] = bChecked;

                if (bChecked)
                    this.currentEmployeeClocksDirty[nIdx] = 'T'; // Clock row dirty, user checked/unchecked it. For logging changes
                else
                    this.currentEmployeeClocksDirty[nIdx] = 'F';
            }
            else // the checkbox in the column header was clicked.
            {
                // This will ckeck or uncheck the checkbox in each selection column 
                for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                {
                    // check the noedit clock row list
                    if (this.noeditClockList.Contains(i))
                    {
                        // Rows in noeditClockList are forced back to checked in the grid and their
                        // table value and dirty flag are left alone.
                        this.gridEXselectClocks.GetRow(i).CheckState = Janus.Windows.GridEX.RowCheckState.Checked;
                        continue;
                    }

                    m_DT_clockSelection.Rows[i][" "] = bChecked;

                    if (bChecked)
                        this.currentEmployeeClocksDirty[i] = 'T'; // Clock row dirty, user checked/unchecked it. For logging changes
                    else
                        this.currentEmployeeClocksDirty[i] = 'F';
                }
            }
            this.SetDirty(true);
        }

        /// <summary>
        /// Clock name, password, security level and enroll settings also mark the clock settings
        /// dirty. Changing the verify-password box only marks the form dirty.
        /// </summary>
        private void txtClockName_TextChanged(object sender, EventArgs e)
        {
            this.SetDirty(true);
            this.SetDirtyClocksettings(true);
        }

        private void txtClockPassword_TextChanged(object sender, EventArgs e)
        {
            this.SetDirty(true);
            this.SetDirtyClocksettings(true);
        }

        private void txtClockVerifyPassword_TextChanged(object sender, EventArgs e)
        {
            this.SetDirty(true);
        }

        private void cboxClockSecurity_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetDirty(true);
            this.SetDirtyClocksettings(true);
        }

        private void cboxEnroll_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetDirty(true);
            this.SetDirtyClocksettings(true);
        }

        /// <summary>
        /// The enroll combo box can be used only while the enroll check box is ticked.
        /// </summary>
        private void ckboxEnroll_CheckedChanged(object sender, EventArgs e)
        {
            this.SetDirty(true);
            this.SetDirtyClocksettings(true);
            if (ckboxEnroll.Checked)
                cboxEnroll.Enabled = true;
            else
                cboxEnroll.Enabled = false;
        }


        public static bool fpToDB_success { get; set; }

        /// <summary>
        /// Blocks editing of any cell in a row listed in noeditClockList.
        /// </summary>
        private void gridEXselectClocks_EditingCell(object sender, EditingCellEventArgs e)
        {
            if (this.noeditClockList.Contains(this.gridEXselectClocks.Row))
                e.Cancel = true;
        }

        /// <summary>
        /// Acts only when Upload is unchecked. Checking it leaves the clock selection as it is, and
        /// any exception is logged rather than rethrown.
        /// </summary>
        private void ckboxUpload_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // if the user unchecks this employee's "Upload" box, uncheck all of their ZK clock boxes
                if (!(sender as CheckBox).Checked)
                {
                    // uncheck all checkboxes
                    this.gridEXselectClocks.UnCheckAllRecords();
                    // uncheck all boxes
                    for (int i = 0; i < this.m_DT_clockSelection.Rows.Count; i++)
                    {
                        // Column 0 is cleared directly by position, separately from the grid's
                        // UnCheckAllRecords call.
                        this.m_DT_clockSelection.Rows[i][0] = false;
                    }

                    // loop through the clocks again, this time preserving the uploaded bioSilver clocks' checkbox
                    for (int j = 0; j < this.m_DT_clockSelection.Rows.Count; j++)
                    {
                        int clocktype = -1;
                        // If the clock type text does not parse, TryParse sets clocktype to 0,
                        // overwriting the initial -1.
                        int.TryParse(this.m_DT_clockSelection.Rows[j]["hidden_col_clocktype"].ToString(), out clocktype);
                        // Clock types not in N_ZKCLOCKS are checked again, so only ZK clocks end
                        // up unchecked.
                        if (!CyvaVik.ClockUtils.N_ZKCLOCKS.Contains(clocktype))
                        {
                            this.selectClocks_ForceCheckRow(j);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.Error, "Error in Employee.cs, ckboxUpload_CheckedChanged(): " + ex.Message);
            }
        }
    }

    /// <summary>
    /// Plain holder for a value, display text and a Selectable flag. No code in this file reads it.
    /// </summary>
    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public string Value { get; set; }
        public string Text { get; set; }
        public bool Selectable { get; set; }
    }
}
