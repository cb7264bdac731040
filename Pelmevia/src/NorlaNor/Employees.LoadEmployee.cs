/*
 * Loads one employee record into the Employees form, along with its rate history, notes,
 * attachments and time-clock settings, and keeps the form's dirty flag in step with user edits.
 * LoadEmployee is the entry point: it asks CheckDirty before replacing m_CurrentEmp, then fills
 * each control through small Set* helpers and the attachment and clock loaders. Most control
 * assignments fire the change handlers further down, and nearly all of them call SetDirty(true).
 * For that reason LoadEmployee ends with SetDirty(false), so a freshly loaded record starts clean.
 * The Get* helpers turn control state back into the stored codes and ids.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Utility;
using Pelmevia.DataAccess;

using Janus.Windows.UI.Tab;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;

using NorlaNor;
using NorlaNor.Attachments;

using WtDualObject = Pelmevia.Utility.WaspMembers.WtDualObject;
using SortOrder = System.Windows.Forms.SortOrder;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// IMPORTANT.  ANY CHANGE in the design to the page needs to have 
	/// a SetDirty(true) call.  Search/Replace for changed on Paste.
	/// </summary>
	public partial class Employees : Form
	{
        /// <summary>
        /// Loads the employee with key nEmpKey into the form, or refreshes the form for a new
        /// employee when nEmpKey is negative (the code elsewhere uses -1 for that). In the negative
        /// case no record is retrieved, so the controls are filled from whatever m_CurrentEmp
        /// already holds.
        /// </summary>
        private void LoadEmployee(int nEmpKey)
        {
            // Layout stays suspended until the end of the method, so every exit path, including
            // the early return when CheckDirty refuses, must call ResumeLayout and reset the
            // cursor.
            SuspendLayout();

            PopulateJobTitle();
            
            Cursor = Cursors.WaitCursor;
            // The previous key is kept so it can be put back if the user declines to leave unsaved
            // changes.
            var nPrevEmpKey = curEmpKey;
            curEmpKey = nEmpKey;

            if (nEmpKey >= 0)
            {
                // The upload checkbox is shown only for new employees; checkUploadCbox sets its
                // state later.
                this.ckboxUpload.Visible = false;
                
                //remove old data first
                if (CheckDirty() == true)
                {
                    // The record is looked up by emp_key alone; AddKeyField names the column that
                    // Retrieve matches on.
                    m_CurrentEmp = new WtEmployee();
                    m_CurrentEmp.AddKeyField("emp_key");
                    m_CurrentEmp.EmpKey = nEmpKey;
                    if (!m_CurrentEmp.Retrieve())
                    {
                        MessageBox.Show("Failed to load employee: " + nEmpKey.ToString(), "Error");
                        WaspLogger.Log(WtLogLevel.Error,
                            "Employees Window -> Load Employee failed load find empkey: " + nEmpKey.ToString());
                        Close();
                    }
                    
                    
                }
                else
                {
                    // CheckDirty returned false, so the load is cancelled. curEmpKey is restored
                    // so it still matches the record the form shows.
                    curEmpKey = nPrevEmpKey;
                    Cursor = Cursors.Default;
                    ResumeLayout();
                    return;
                }
            }
            else
            {
                this.ckboxUpload.Visible = true;
            }

            // Load Data
            tbEmployeeID.Text = m_CurrentEmp.EmpId.ToString("F0"); //remove decimal
            tbFirstName.Text = m_CurrentEmp.EmpFname;
            tbLastName.Text = m_CurrentEmp.EmpLname;
            tbMiddle.Text = m_CurrentEmp.EmpMname;
            tbBadge.Text = m_CurrentEmp.BadgeNo;

            // SetDept and SetGroup search their combo boxes by id. When no item matches, the
            // current selection is left as it was.
            SetDept(m_CurrentEmp.DeptId);
            SetGroup((int)m_CurrentEmp.GroupId);

            // Need to exclude ourselves
            PopulateSupervisor(m_CurrentEmp.EmpKey);
            
            // Set index for approval to "NONE" or "-"
            cbSupervisor.SelectedIndex = 0;
            
            // ManagerKey of zero or below means no supervisor, so index 0 set above stays
            // selected. Otherwise the first supervisor item whose Id equals ManagerKey is
            // selected.
            if (m_CurrentEmp.ManagerKey > 0)
            {
                for (int nLoop = 0; nLoop < cbSupervisor.Items.Count; nLoop++)
                {
                    if (((WtDualObject)cbSupervisor.Items[nLoop]).Id == m_CurrentEmp.ManagerKey)
                    {
                        cbSupervisor.SelectedIndex = nLoop;
                        break;
                    }
                }
            }
            
            tbOfficePhone.Text = m_CurrentEmp.OfficePhone;

            dtStartDate.Value = m_CurrentEmp.StartDate;
            dtEndDate.Value = m_CurrentEmp.TerminationDate;
            dtNextReview.Value = m_CurrentEmp.NextReview;

            cbAllow.Checked = false;
            // Only the value 1 turns on the PC punch view checkbox; any other value leaves it
            // unchecked.
            if (m_CurrentEmp.EmpPcpunchView == 1)
            {
                cbAllow.Checked = true;
            }

            rbActive.Checked = false;
            rbInactive.Checked = false;
            rbLeave.Checked = false;
            // Status "I" maps to inactive and "L" to leave. Every other value, including an empty
            // one, shows as active.
            if (m_CurrentEmp.Status == "I")
            {
                rbInactive.Checked = true;
            }
            else if (m_CurrentEmp.Status == "L")
            {
                rbLeave.Checked = true;
            }
            else
            {
                rbActive.Checked = true;
            }
            
            SetJobDescription(m_CurrentEmp.EmpJobDescription);
            SetTimeZone(m_CurrentEmp.BaseTimeZone);

            tbRateEffective.Text = "";
            tbRate.Text = "";
            //Load rate
            WtSqlSelect clsSQL = new WtSqlSelect();
            clsSQL.AddFromTable("rate_history");
            clsSQL.AddSelectColumn("rate");
            clsSQL.AddSelectColumn("rate_effective_date");
            clsSQL.AddSelectColumn("rate_id");
            string sExp = "emp_key=" + m_CurrentEmp.EmpKey.ToString();
            sExp += " and record_status = 1";
            clsSQL.AddWhereCriteria(sExp);
            clsSQL.SetOrderBy("rate_effective_date ASC");

            WtSqlResults clsResults = clsSQL.ExecuteSql();

            // Because the rows come back in ascending order, row 0 is the oldest rate. These text
            // boxes are overwritten below once the list has been renumbered.
            if (clsResults.RowCount > 0)
            {
                decimal z = clsResults.GetValueAsDecimal("rate", 0);
                tbRate.Text = z.ToString("c");
                tbRateEffective.Text = clsResults.GetValueAsDateTime("rate_effective_date", 0).ToShortDateString();
            }

            m_Rates.Clear();

            lvRateList.Items.Clear();
            // With Sorting set to None, ListView appends items in insertion order, so Items[nLoop]
            // is the item just added. A sorted list would insert the item elsewhere and break the
            // Tag and SubItems assignments below.
            lvRateList.Sorting = SortOrder.None;
            for (int nLoop = 0; nLoop < clsResults.RowCount; nLoop++)
            {
                // m_Rates mirrors the list rows one for one. The ListView Tag keeps the rate_id,
                // and the two sub-items hold the date and the currency-formatted rate.
                sRate newRate = new sRate();
                newRate.dRate = clsResults.GetValueAsDecimal("rate", nLoop);
                newRate.dtEffectiveDate = clsResults.GetValueAsDateTime("rate_effective_date", nLoop);
                newRate.nRateId = clsResults.GetValueAsInt("rate_id", nLoop);

                m_Rates.Add(newRate);

                int nSeq = nLoop + 1;
                lvRateList.Items.Add(nSeq.ToString());
                lvRateList.Items[nLoop].Tag = newRate.nRateId;
                lvRateList.Items[nLoop].SubItems.Add(newRate.dtEffectiveDate.ToShortDateString());
                lvRateList.Items[nLoop].SubItems.Add(newRate.dRate.ToString("c"));
            }
            lvRateList.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
            // SortRateList renumbers the items so the newest effective date gets "1" and then
            // sorts by that text. After the sort, item 0 is the newest rate, and its amount and
            // date are copied into the summary boxes below.
            SortRateList();

            if (lvRateList.Items.Count > 0)
            {
                tbRate.Text = lvRateList.Items[0].SubItems[2].Text;
                tbRateEffective.Text = lvRateList.Items[0].SubItems[1].Text;
            }


            // HourlyEmp "1" means hourly, and any other value means salaried. FullTimeEmp "P"
            // means part time, and any other value means full time.
            if (m_CurrentEmp.HourlyEmp == "1")
            {
                rbHourly.Checked = true;
                rbSalaried.Checked = false;
                lblRate.Text = "Hourly Rate:";
            }
            else
            {
                rbHourly.Checked = false;
                rbSalaried.Checked = true;
                lblRate.Text = "Salary:";
            }
            if (m_CurrentEmp.FullTimeEmp == "P")
            {
                rbFullTime.Checked = false;
                rbPartTime.Checked = true;
            }
            else
            {
                rbFullTime.Checked = true;
                rbPartTime.Checked = false;
            }


            tbUserID.Text = m_CurrentEmp.EmpLogin;
            // Setting tbPassword fires tbPassword_TextChanged, which enables tbVerify. The Enabled
            // = false line therefore has to come after these two assignments, or the verify box
            // would stay enabled on load.
            tbPassword.Text = CyvaVik.Members.m_RemoteObject.DeCrypt(m_CurrentEmp.EmpPassword);
            tbVerify.Text = tbPassword.Text;
            tbVerify.Enabled = false;

            // Index 2 is the fallback selection when no item Id equals the stored security level.
            // The loop below overrides it on the first match.
            if (cbSecurity.Items.Count > 0)
            {
                cbSecurity.SelectedIndex = 2;
            }

            for (int nLoop = 0; nLoop < cbSecurity.Items.Count; nLoop++)
            {
                if (((WtDualObject)cbSecurity.Items[nLoop]).Id == m_CurrentEmp.EmpSecuritylevel)
                {
                    cbSecurity.SelectedIndex = nLoop;
                    break;
                }
            }
            
            cbNeverExport.Checked = false;
            if (m_CurrentEmp.NeverExportPayroll == true)
            {
                cbNeverExport.Checked = true;
            }
            
            
            
            cbManagerApproval.Enabled = m_CurrentEmp.ManagerKey > 0;
            cbEmployeeApproval.Checked = m_CurrentEmp.ApprovalRequired;
            cbManagerApproval.Checked = m_CurrentEmp.ManagerApprovalRequired;

            cbOvertimeApproval.Enabled = cbManagerApproval.Checked;
            cbOvertimeApproval.Checked = m_CurrentEmp.ApprovalOnOvertimeOnly;

            tbSSN.Text = m_CurrentEmp.SsNumber;
            tbAddress1.Text = m_CurrentEmp.Street;
            tbAddress2.Text = m_CurrentEmp.Street2;
            tbCity.Text = m_CurrentEmp.City;
            tbState.Text = m_CurrentEmp.State;
            tbZip.Text = m_CurrentEmp.ZipCode;
            tbPhone.Text = m_CurrentEmp.Phone;
            tbEmail.Text = m_CurrentEmp.Email;
            tbCountry.Text = m_CurrentEmp.EmpCountry;
            dtBirthDate.Value = m_CurrentEmp.BirthDate;
            SetRace(m_CurrentEmp.Race);
            if (m_CurrentEmp.Gender == "F")
            {
                rbMale.Checked = false;
                rbFemale.Checked = true;
            }
            else
            {
                rbMale.Checked = true;
                rbFemale.Checked = false;
            }

            // The pending-notes list is replaced before PopulateNotes runs, so notes added for the
            // previous employee are not carried over.
            m_NewNotes = new ArrayList();
            PopulateNotes(nEmpKey);

            tbContact.Text = m_CurrentEmp.EmergencyContactInfo;

            // The default attachment file name and the pending-delete list are reset here, before
            // getEmployeeAttachmentsInfo can set a new default name. Otherwise deletions queued
            // for the previous employee would carry over.
            curEmpDefaultFilename = string.Empty;
            curEmpDeleteAttachList = new WtAttachmentRulesCollection(); //empty delete list

            getEmployeeAttachmentsInfo(nEmpKey);

            setupAttachments();
       
            // Raising the change handler with null arguments refreshes whatever depends on the
            // attachment pages once they hold the new collection.
            OnAttachmentsChanged(null, null);

            curEmpIsActiveUnarchived = isEmpActiveUnarchived(nEmpKey);

            // Employees that are not both active and unarchived lose the Clocks tab. The tab is
            // only removed here, never added back.
            if (!curEmpIsActiveUnarchived && this.tabControl.TabPages.Contains(tabClocks))
                this.tabControl.TabPages.Remove(tabClocks);

            if (hasAtLeastOneActiveZKclock == true && curEmpIsActiveUnarchived == true)
            {
                // For a new employee the clock fields are cleared and every per-clock dirty flag
                // is set to 'T'. For an existing employee the fields are loaded from stored
                // fingerprint data and the flags are reset to '0'.
                if (nEmpKey == -1)
                {//new employee
                    this.tabClock_clearRecords();

                    for (int i = 0; i < currentEmployeeClocksDirty.Length; i++)
                        currentEmployeeClocksDirty[i] = 'T';//means new
                }
                else
                {//previous employee
                    this.tabClock_populateFields();

                    for (int i = 0; i < currentEmployeeClocksDirty.Length; i++)
                        currentEmployeeClocksDirty[i] = '0'; //reset all flags to neutral
                }

                //now dirty tracking here...
                this.m_bDirtyclock = false;

                // Passing true (new employee) makes the grid check every clock row and return
                // before reading stored assignments.
                this.tabClock_PopulateEmpclocksgrid(nEmpKey == -1);
                
                checkUploadCbox(nEmpKey);
            }

            // Logged-in users whose security level is above 1 cannot change security, supervisor,
            // badge or clock credentials. Only Enabled is set to false here.
            if (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel > 1)
            {
                cbSecurity.Enabled = false;
                cbSupervisor.Enabled = false;
                tbBadge.Enabled = false;

                // disable in serf mode for clocks tab
                this.txtClockName.Enabled = false;
                this.txtClockPassword.Enabled = false;
                this.txtClockVerifyPassword.Enabled = false;
                this.cboxClockSecurity.Enabled = false;
                this.gridEXselectClocks.Enabled = false;
            }

            CheckForPrints();

            // Every assignment above fires change handlers that call SetDirty(true). This reset
            // must stay last so the loaded record does not appear edited.
            SetDirty(false);
            Cursor = Cursors.Default;
            ResumeLayout();
        }

        /// <summary>
        /// Sets the upload checkbox after a load. The caller's isNextOrPrev flag is consumed here:
        /// the checkbox keeps its state only when the load came from next/previous navigation, and
        /// the flag is then cleared.
        /// </summary>
        private void checkUploadCbox(int nEmpKey)
        {
            if (nEmpKey >= 0)//select employee
            {
                if (!isNextOrPrev)
                {
                    ckboxUpload.Checked = false;
                }
                
                isNextOrPrev = false;

                // firstTimeSetForCurEmp tells the checkbox's change handler to skip the change
                // this method has just made, as the inline note says.
                firstTimeSetForCurEmp = true;//to fix the firing back of the cbox's onmodify event
            }
            else//new employee
            {
                ckboxUpload.Checked = true;
                firstTimeSetForCurEmp = false;//so that the chkbox's code actually runs only on select employee                
            }
        }

        /// <summary>
        /// Returns true for a new employee (-1) without querying. For an existing one it returns
        /// true only when RecordStatus is 1 and Status is "A". If an exception is thrown, it is
        /// logged and the method returns true.
        /// </summary>
        private bool isEmpActiveUnarchived(int nEmpKey)
        {
            if (nEmpKey == -1)
                return true;

            bool resulttoreturn = true;


            try
            {
                WtEmployee wtEmployee = new WtEmployee();
                wtEmployee.AddKeyField("emp_key");
                wtEmployee.EmpKey = nEmpKey;
                wtEmployee.Retrieve();

                if (wtEmployee.RecordStatus != 1)
                    resulttoreturn = false;

                if (wtEmployee.Status != "A")
                    resulttoreturn = false;

            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Error, e.Message);
            }

            return resulttoreturn;
        }

        /// <summary>
        /// Gives the attachments and picture pages the same one-element collection array, paired
        /// with a single category. A null collection is replaced with an empty one first, so the
        /// pages always receive an object.
        /// </summary>
        private void setupAttachments()
        {
            string[] FileCategories = { WtLanguageStrings.ATTACH_TYPE_ITEM };

            if (curEmployeesAttachments == null)
            {
                curEmployeesAttachments = new WtAttachmentRulesCollection();
            }

            WtAttachmentRulesCollection[] curAttachments = { curEmployeesAttachments };

            this.tpAttachments.SetUpPage(FileCategories, curAttachments);

            this.tpPicture.SetUpPage(curAttachments);
        }

        /// <summary>
        /// Fetches every attachment row whose attach_id is the employee key and whose attach_type
        /// is "employee", converting each row into a WtAttachmentRules entry.
        /// </summary>
        private void getEmployeeAttachmentsInfo(int nEmpKey)
        {
            try
            {
                // The collection is recreated before the query. If the query or a conversion
                // throws, it keeps only the entries added before the failure, and the user is
                // shown an error.
                curEmployeesAttachments = new WtAttachmentRulesCollection();

                WtAttachment[] attach = null;

                WtAttachment tmp = new WtAttachment();

                tmp.AddKeyField("attach_id");
                tmp.AddKeyField("attach_type");

                tmp.AttachId = nEmpKey;
                tmp.AttachType = "employee";

                attach = tmp.RetrieveArray();

                foreach (WtAttachment att in attach)
                {
                    // If several rows are flagged as default, the last one read sets
                    // curEmpDefaultFilename.
                    if (att.IsDefault == true)
                        curEmpDefaultFilename = att.FileName;

                    curEmployeesAttachments.Add(makeWtAttachmentruleFromAttachmentDB(att));
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Failed to retrieve the employee attachments from the database.", "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                WaspLogger.Log(WtLogLevel.Error, exc.Message);
            }
        }

        /// <summary>
        /// Copies the stored attachment fields into a new rules object and always sets CompanyId to
        /// 1. If a copy throws, the partly filled object is still returned after the error is
        /// logged.
        /// </summary>
        private WtAttachmentRules makeWtAttachmentruleFromAttachmentDB(WtAttachment curAttachment)
        {
            WtAttachmentRules newAttachmentRule = new WtAttachmentRules();

            try
            {
                newAttachmentRule.AttachId = curAttachment.AttachId;
                newAttachmentRule.AttachType = curAttachment.AttachType;
                newAttachmentRule.FileDataType = curAttachment.FileDataType;
                newAttachmentRule.FileName = curAttachment.FileName;
                newAttachmentRule.FileData = curAttachment.FileData;
                newAttachmentRule.IsDefault = curAttachment.IsDefault;
                newAttachmentRule.RecordStatus = curAttachment.RecordStatus;
                newAttachmentRule.CompanyId = 1;

            }
            catch (Exception exc)
            {
                WaspLogger.Log(WtLogLevel.Error, exc.Message);
            }

            return newAttachmentRule;
        }

        /// <summary>
        /// When the enroll combo has no items, both enroll controls are disabled instead of
        /// selecting an index.
        /// </summary>
        private void tabClock_clearRecords()
        {
            // clear all records
            //not to be used in select employee, specificallyonly to be used in new employee
            this.txtClockName.Text = string.Empty;
            this.txtClockPassword.Text = string.Empty;
            this.txtClockVerifyPassword.Text = string.Empty;

            this.cboxClockSecurity.SelectedIndex = 0;

            if (cboxEnroll.Items != null && cboxEnroll.Items.Count > 0)
            {
                this.cboxEnroll.SelectedIndex = 0;
            }
            else
            {
                this.ckboxEnroll.Enabled = false;
                this.cboxEnroll.Enabled = false;
            }

            this.ckboxEnroll.Checked = false;
        }

        /// <summary>
        /// Rebuilds the check marks in the clock-selection grid from the employee's stored clock
        /// assignments. Column 0 of m_DT_clockSelection holds each row's checked state, and it is
        /// kept in step with the grid rows by index.
        /// </summary>
        private void tabClock_PopulateEmpclocksgrid(bool isNewRecord)
        {
            try
            {
                // reset the current employee clocks
                WtEmployeeClocks tmp = new WtEmployeeClocks();
                WtEmployeeClocks[] empclocks = null;

                tmp.AddKeyField("emp_key");
                tmp.EmpKey = this.m_CurrentEmp.EmpKey;
                empclocks = tmp.RetrieveArray();

                // Clears column 0 for an existing employee, or sets it for a new one. The
                // grid-wide check or uncheck is repeated on every pass, so with no rows the grid
                // itself is not touched.
                for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                {
                    if (!isNewRecord)
                    {
                        m_DT_clockSelection.Rows[i][0] = false;
                        this.gridEXselectClocks.UnCheckAllRecords();
                    }
                    else
                    {
                        m_DT_clockSelection.Rows[i][0] = true;
                        this.gridEXselectClocks.CheckAllRecords();
                    }
                }


                // A new employee keeps every row checked and leaves previouslyOnClocks unchanged.
                if (isNewRecord)
                    return;

                // if found 0,0 (not selected yet)
                if (empclocks.Length == 1 && empclocks[0].ClockId == 0)
                {
                    // A single stored assignment with ClockId 0 is treated as not selected yet:
                    // every row is checked and recorded as previously on.
                    for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                    {
                        selectClocks_ForceCheckRow(i);
                        this.previouslyOnClocks[i] = true;
                    }
                }
                else
                {
                    for (int i = 0; i < empclocks.Length; i++)
                    {
                        for (int j = 0; j < m_DT_clockSelection.Rows.Count; j++)
                        {
                            // If the clock type text does not parse, int.TryParse sets model to 0.
                            // A row is checked when its clock id matches the stored one, or when
                            // its model is not listed in N_ZKCLOCKS. For example, with stored
                            // clock ids 4 and 7, rows with those ids are checked, and so is any
                            // row whose type is not a ZK model.
                            int model = -1;
                            int.TryParse(this.m_DT_clockSelection.Rows[j]["hidden_col_clocktype"].ToString(), out model);
                                
                            if (m_DT_clockSelection.Rows[j]["hidden_col_clockid"].ToString() == empclocks[i].ClockId.ToString()
                                || !CyvaVik.ClockUtils.N_ZKCLOCKS.Contains(model))
                            {
                                selectClocks_ForceCheckRow(j);
                            }
                                                        
                        }
                    }

                    //with another pass, to set zksoftproble clocks as checked
                    for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                    {
                        int model = -1;
                        int.TryParse(this.m_DT_clockSelection.Rows[i]["hidden_col_clocktype"].ToString(), out model);
                         if (!CyvaVik.ClockUtils.N_ZKCLOCKS.Contains(model))
                         {
                             selectClocks_ForceCheckRow(i);
                         }

                         // bool.TryParse writes false when column 0 does not parse.
                         // previouslyOnClocks therefore records the final checked state of each
                         // row, which later code can compare against.
                         bool blparse = true;
                         bool.TryParse(this.m_DT_clockSelection.Rows[i][0].ToString(), out blparse);
                         this.previouslyOnClocks[i] = blparse;
                    }
                }

                gridEXselectClocks.Refresh();
                // DoEvents lets the grid process the pending repaint before the load continues.
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Error, "Error in tabClock_PopulateEmpclocksgrid(): " + e.Message);
                
            }
        }


        /// <summary>
        /// Fills the clock name, password and privilege from the fingerprint record keyed by badge
        /// number with finger index -1. A badge that does not parse as an integer throws, and the
        /// exception is caught below and logged, leaving the fields unchanged. A missing record
        /// clears the fields instead.
        /// </summary>
        private void tabClock_populateFields()
        {
            try
            {

                WtBioFingerPrints bfp = new WtBioFingerPrints();
                bfp.AddKeyField("finger_index");
                bfp.AddKeyField("badge_no");

                bfp.FingerIndex = -1;
                int i;

                if (!int.TryParse(this.m_CurrentEmp.BadgeNo, out i))
                    throw new Exception("Cannot load employee data, Invalid Badge: " + this.m_CurrentEmp.BadgeNo);

                bfp.BadgeNo = i;

                if (bfp.Retrieve() == false)
                {
                    this.tabClock_clearRecords();
                    return;
                }

                this.txtClockName.Text = bfp.UserName;
                this.txtClockPassword.Text = WaspCrypt.Decrypt(bfp.Password);
                this.txtClockVerifyPassword.Text = txtClockPassword.Text;

                // The stored privilege value is used directly as the combo index.
                this.cboxClockSecurity.SelectedIndex = bfp.Privilege;

                
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Error, "Error in tabClock_populateFields(): " + e.Message);
            }
        }

        /// <summary>
        /// Checks one row in both places: the data table column and the grid row's own check flags.
        /// Row index iter must refer to the same row in both.
        /// </summary>
        private void selectClocks_ForceCheckRow(int iter)
        {
            this.m_DT_clockSelection.Rows[iter][0] = true;
            gridEXselectClocks.GetRow(iter).IsChecked = true;
            gridEXselectClocks.GetRow(iter).CheckState = RowCheckState.Checked;
        }

        /// <summary>
        /// An empty zone string falls back to the local zone key. Matching is done on the display
        /// name, not the key, and when nothing matches the previous selection stays.
        /// </summary>
        private void SetTimeZone(string sTimeZone)
        {
            string sZone = sTimeZone;
            if (sZone.Length <= 0)
            {
                sZone = Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey;
            }

            string sDisplay = Pelmevia.Utility.TimeZoneInfo.GetTimeZoneDisplayName(sZone);
            for (int nLoop = 0; nLoop < cbTimeZones.Items.Count; nLoop++)
            {
                WtDualObject testObj = (WtDualObject)cbTimeZones.Items[nLoop];
                if (sDisplay == testObj.Name)
                {
                    cbTimeZones.SelectedIndex = nLoop;
                    break;
                }
            }
        }

        /// <summary>
        /// Maps the current employee's race code to one radio button: W, B, H, A, S, P and N each
        /// have their own button, and any other code selects Other.
        /// </summary>
        private void SetRace(string sRace)
        {
            rbRaceWhite.Checked = false;
            switch (m_CurrentEmp.Race)
            {
                case "W":
                    rbRaceWhite.Checked = true;
                    break;

                case "B":
                    rbRaceBlack.Checked = true;
                    break;

                case "H":
                    rbRaceHispanic.Checked = true;
                    break;

                case "A":
                    rbRaceIndian.Checked = true;
                    break;

                case "S":
                    rbRaceAsian.Checked = true;
                    break;

                case "P":
                    rbRaceIslander.Checked = true;
                    break;

                case "N":
                    rbAlaskan.Checked = true;
                    break;

                default:
                    rbRaceOther.Checked = true;
                    break;
            }
        }

        /// <summary>
        /// Inverse of SetRace. If no race button is checked, the result is still "O".
        /// </summary>
        private string GetRace()
        {
            string sRace = "O";
            if (rbRaceWhite.Checked)
            {
                sRace = "W";
            }
            else if (rbRaceBlack.Checked)
            {
                sRace = "B";
            }
            else if (rbRaceHispanic.Checked)
            {
                sRace = "H";
            }
            else if (rbRaceIndian.Checked)
            {
                sRace = "A";
            }
            else if (rbRaceAsian.Checked)
            {
                sRace = "S";
            }
            else if (rbRaceIslander.Checked)
            {
                sRace = "P";
            }
            else if (rbAlaskan.Checked)
            {
                sRace = "N";
            }
            else if (rbRaceOther.Checked)
            {
                sRace = "O";
            }

            return sRace;
        }

        private void SetGroup(int nGroupId)
        {
            for (var nLoop = 0; nLoop < cbGroup.Items.Count; nLoop++)
            {
                if (((WtDualObject)cbGroup.Items[nLoop]).Id == nGroupId)
                {
                    cbGroup.SelectedIndex = nLoop;
                    break;
                }
            }

            if (cbGroup.SelectedIndex < 0)
            {
                cbGroup.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Returns the Id of the selected group, or 0 when nothing is selected. GetDept below
        /// follows the same rule.
        /// </summary>
        private int GetGroup()
        {
            int nGroup = 0;
            if (cbGroup.SelectedIndex >= 0)
            {
                nGroup = ((WtDualObject)cbGroup.Items[cbGroup.SelectedIndex]).Id;
            }

            return nGroup;
        }

        private void SetDept(int nDeptId)
        {
            for (var nLoop = 0; nLoop < cbDepartment.Items.Count; nLoop++)
            {
                if (((WtDualObject)cbDepartment.Items[nLoop]).Id == nDeptId)
                {
                    cbDepartment.SelectedIndex = nLoop;
                    break;
                }
            }

            if (cbDepartment.SelectedIndex < 0)
            {
                cbDepartment.SelectedIndex = -1;
            }
        }

        private int GetDept()
        {
            int nDept = 0;
            if (cbDepartment.SelectedIndex >= 0)
            {
                nDept = ((WtDualObject)cbDepartment.Items[cbDepartment.SelectedIndex]).Id;
            }

            return nDept;
        }

        /// <summary>
        /// An empty description selects the first job title. Otherwise the first item equal to the
        /// trimmed description is selected, and with no match the selection is unchanged.
        /// </summary>
        private void SetJobDescription(string sDescription)
        {
            if (sDescription.Length > 0)
            {
                for (int nLoop = 0; nLoop < cbJobTitle.Items.Count; nLoop++)
                {
                    string sVal = (string)cbJobTitle.Items[nLoop];
                    sVal = sVal.Trim();
                    sDescription = sDescription.Trim();
                    if ((string)cbJobTitle.Items[nLoop] == sDescription)
                    {
                        cbJobTitle.SelectedIndex = nLoop;
                        break;
                    }
                }
            }
            else
            {
                cbJobTitle.SelectedIndex = 0;
            }
        }

        private void cbJobTitle_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Renumbers the rate list so the newest effective date is "1", then lets the ListView sort
        /// on that text. Each outer pass finds the latest date strictly earlier than the one chosen
        /// on the previous pass; the first pass finds the overall latest. For example, rows added
        /// with dates A &lt; B &lt; C in that order get the texts "3", "2" and "1".
        /// </summary>
        private void SortRateList()
        {
            lvRateList.Sorting = SortOrder.None;

            DateTime tmtt = DateTime.MinValue;
            DateTime tmtprev = DateTime.MinValue;

            int tmtindex = -1;
            int nprevindex = -1;

            if (lvRateList.Items.Count > 1)
            {
                for (int i = 0; i < lvRateList.Items.Count; i++)
                {
                    tmtprev = DateTime.MinValue;
                    for (int j = 0; j < lvRateList.Items.Count; j++)
                    {
                        // Dates are parsed back from the displayed short-date text in sub-item 1,
                        // so they rely on the same culture that formatted them.
                        DateTime tmps = DateTime.Parse(lvRateList.Items[j].SubItems[1].Text);
                        if (tmtt < tmps && nprevindex < 0)
                        {
                            tmtindex = j;
                            tmtt = tmps;
                        }
                        else if (tmps < tmtt && nprevindex >= 0 && tmps > tmtprev)
                        {
                            tmtprev = tmps;
                            tmtindex = j;
                        }
                    }
                    nprevindex = tmtindex;
                    tmtt = DateTime.Parse(lvRateList.Items[tmtindex].SubItems[1].Text);

                    int nSeq = i + 1;
                    lvRateList.Items[tmtindex].Text = nSeq.ToString();
                    // The first pass picks the newest rate, so its amount and date go into the
                    // summary text boxes.
                    if (i == 0)
                    {
                        tbRate.Text = lvRateList.Items[tmtindex].SubItems[2].Text;
                        tbRateEffective.Text = tmtt.ToShortDateString();
                    }

                }
            }

            // The ascending sort compares the item text, which is the number assigned above, so
            // the newest rate ends up first.
            lvRateList.Sorting = SortOrder.Ascending;
            lvRateList.Sort();
            
        }

        /// <summary>
        /// Lets through only digits, navigation keys, Delete, Backspace and Ctrl+C/Ctrl+V. Any key
        /// pressed with Shift alone is suppressed, so shifted digit-row symbols never reach the
        /// text box. SuppressKeyPress also stops the matching KeyPress event.
        /// </summary>
        private void tbBadge_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift key is a no go
            if (e.Modifiers == Keys.Shift)
            {
                e.SuppressKeyPress = true;
                return;
            }

            // Let through numbers
            if (  ((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9)) 
                || ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9)) 
                || (e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Home)
                || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right)
                || (e.KeyCode == Keys.Back) || (e.KeyCode == Keys.End) )
            {
                return;
            }

            // Allow Ctrl C, Ctrl V
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C))
            {
                return;
            }

            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.V))
            {
                return;
            }

            e.SuppressKeyPress = true;
        }

        /// <summary>
        /// Applies the same key filter as tbBadge_KeyDown to the employee ID box.
        /// </summary>
        private void tbEmployeeID_KeyDown(object sender, KeyEventArgs e)
        {
            // Shift key is a no go
            if (e.Modifiers == Keys.Shift)
            {
                e.SuppressKeyPress = true;
                return;
            }

            // Let through numbers
            if (((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9))
                || ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9))
                || (e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Home)
                || (e.KeyCode == Keys.Left) || (e.KeyCode == Keys.Right)
                || (e.KeyCode == Keys.Back) || (e.KeyCode == Keys.End))
            {
                return;
            }

            // Allow Ctrl C, Ctrl V
            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.C))
            {
                return;
            }

            if ((e.Modifiers == Keys.Control) && (e.KeyCode == Keys.V))
            {
                return;
            }

            e.SuppressKeyPress = true;
        }

        private void tbEmployeeID_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbLastName_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbFirstName_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbMiddle_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbBadge_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void cbDepartment_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void cbGroup_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        /// <summary>
        /// Index 0 is the "None" supervisor entry. Picking it disables and unchecks both approval
        /// boxes. Picking a real supervisor re-enables only manager approval; overtime approval
        /// still follows that box.
        /// </summary>
        private void cbSupervisor_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty(true);

            // If Supervisor is set to None, then disable approvals
            if (cbSupervisor.SelectedIndex == 0)
            {
                cbManagerApproval.Enabled = false;
                cbOvertimeApproval.Enabled = false;

                cbManagerApproval.Checked = false;
                cbOvertimeApproval.Checked = false;
            }
            else
            {
                cbManagerApproval.Enabled = true;
            }
        }

        private void tbOfficePhone_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbEndDate_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbNextReview_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbHourlyRate_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        /// <summary>
        /// Both the hourly and salaried radios call this when either one toggles, so it usually
        /// runs twice for one click. The resulting label text depends only on rbHourly.
        /// </summary>
        private void OnRbHourlySalaryChanged()
        {
            this.SetDirty(true);

            if (this.rbHourly.Checked)
            {
                this.lblRate.Text = "Hourly Rate:";
                this.lblRateInfo.Text = "Enter the hourly rate for this employee using the New Rate button below to be able to calculate wages.";
            }
            else
            {
                this.lblRate.Text = "Salary:";
                this.lblRateInfo.Text = "Enter the yearly salary for this employee using the New Rate button below to be able to calculate wages.";
            }
        }

        private void rbHourly_CheckedChanged(object sender, EventArgs e)
        {
            OnRbHourlySalaryChanged();
        }

        private void rbSaleried_CheckedChanged(object sender, EventArgs e)
        {
            OnRbHourlySalaryChanged();
        }

        private void rbActive_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbInactive_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbLeave_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbFullTime_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbPartTime_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbUserID_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void cbSecurity_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        /// <summary>
        /// A changed password enables the verify box so the user can retype it. LoadEmployee
        /// disables it again after loading.
        /// </summary>
        private void tbPassword_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
            tbVerify.Enabled = true;
        }

        private void tbVerify_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void dtStartDate_ValueChanged(object sender)
        {
            SetDirty(true);
        }

        private void dtEndDate_ValueChanged(object sender)
        {
            SetDirty(true);
        }

        private void dtNextReview_ValueChanged(object sender)
        {
            SetDirty(true);
        }

        private void tbJob_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void cbJobTitle_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void cbAllow_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbHourly_CheckedChanged_1(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbSalaried_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbFullTime_CheckedChanged_1(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbPartTime_CheckedChanged_1(object sender, EventArgs e)
        {
            SetDirty(true);
        }


        private void tbSSN_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbAddress1_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbAddress2_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbCity_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }


        private void tbState_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }


        private void tbZip_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void tbPhone_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }


        private void tbEmail_TextChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void dtBirthDate_ValueChanged(object sender)
        {
            SetDirty(true);
        }


        /// <summary>
        /// Like the handlers above, any change to a gender or race radio marks the form dirty.
        /// SetRace and LoadEmployee trigger these too, which is why LoadEmployee clears the flag at
        /// its end.
        /// </summary>
        private void rbMale_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbFemale_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbRaceWhite_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbRaceBlack_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbRaceHispanic_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbRaceIndian_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void rbRaceAsian_CheckedChanged(object sender, EventArgs e)
        {
            SetDirty(true);
        }
	}
}
