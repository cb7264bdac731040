using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using CyvaVik;
using NorlaNor.Attachments;
using Pelmevia.ClockUtility;
using System.Data;
using Janus.Windows.GridEX;
using Pelmevia.Utility;
using static Pelmevia.Utility.TimeZoneInfo;

namespace Pelmevia.NorlaNor
{
    public partial class Employees : Form
    {
        private int previousBadgeNo = -1;
        private DateTime frozenTime = DateTime.MinValue;
        public Employees(int nSelectedEmpIndex, GridEXRow[] oRows, WtEmployee oEmployee)
        {
            InitializeComponent();
            tpAttachments = new AttachmentTabPage();
            curEmployeesAttachments = new WtAttachmentRulesCollection();
            noeditClockList = new List<int>();
            orderTabsAndAddPicture();
            tpAttachments.ImageChanged += new ImageChangedEventHandler(OnImageChanged);

            tpPicture.AttachmentsChanged += new AttachmentsChangedEventHandler(OnAttachmentsChanged);
            tpPicture.pictureDirty += tpPicture_pictureDirty;

            m_EmployeeGridRows = oRows;
            m_SelectedEmpIndex = nSelectedEmpIndex;
            if (nSelectedEmpIndex == -1)
            {
                m_CurrentEmp = oEmployee;
                Text = "New Employee";
            }
            else
            {
                m_CurrentEmp = new WtEmployee();
            }
        }

        private void orderTabsAndAddPicture()
        {
            tpPicture = new PictureTabPage();
            TabPage[] originalTabOrder = new TabPage[tabControl.TabPages.Count];
            for (int i = 0; i < tabControl.TabPages.Count; i++)
            {
                originalTabOrder[i] = tabControl.TabPages[i];
            }
            foreach (TabPage page in tabControl.TabPages)
            {
                tabControl.TabPages.Remove(page);
            }

            for (int i = 0; i < originalTabOrder.Count(); i++)
            {
                tabControl.TabPages.Add(originalTabOrder[i]);
                if (originalTabOrder[i].Name == "tabPersonal")
                {
                    tabControl.TabPages.Add(tpPicture);
                }
            }
        }

        private void tpPicture_pictureDirty(object sender, EventArgs e)
        {
            SetDirty(true);
        }

        private void Employees_Load(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Setup();
            Cursor = Cursors.Default;

            if (Members.m_StartupPacket.nKeyLevel != 1)
            {
                gbTimeCard.Visible = true;

            }
            else
            {
                gbTimeCard.Visible = false;

            }
        }

        private void Setup()
        {
            string everything = "EMP";
            PelmeviaLanguageStringBuilder.GetLanguageStrings(this.Controls, everything);

            cbAllow.Text = "Allow Punches From PCPunch or CyvaVik Web";
            lblSSN.Text = "SSN / SIN / NIN";

            Icon = WtIcons.App;

            if (m_CurrentEmp.EmpKey > -1)
            {
                this.Text = WtLanguageStrings.EDITEMPLOYEEFORM_TITLE;
            }
            else
            {
                this.Text = WtLanguageStrings.NEWEMPLOYEEFORM_TITLE;
            }
            btnSave.Text = WtLanguageStrings.BTN_SAVE;
            toolButtonPrevious.Image = WtImages.previous;
            toolNext.Image = WtImages.next;



            m_Rates = new ArrayList();
            btnRateDelete.Enabled = false;

            PopulateDepartments();
            PopulateGroups();
            PopulateSecurity();
            PopulateClocks();

            IDictionary<string, TimeZoneInformation> timeZones = GetStaticTimeZones();
            int counter = 0;
            foreach (TimeZoneInformation timeZone in timeZones.Values)
            {
                Pelmevia.Utility.PelmeviaMembers.WtDualObject newZone = new Pelmevia.Utility.PelmeviaMembers.WtDualObject();
                newZone.Name = GetTimeZoneDisplayName(timeZone.Key);
                newZone.Id = counter++;
                cbTimeZones.Items.Add(newZone);
            }

            var timeZoneKey = LocalTimeZoneKey;
            cbTimeZones.Text = GetTimeZoneDisplayName(timeZoneKey);

            SetDirty(false);
            if (m_EmployeeGridRows != null)
            {
                int empKey = (int)m_EmployeeGridRows[m_SelectedEmpIndex].Cells["emp_key"].Value;
                LoadEmployee(empKey);
                checkUploadCbox(empKey);

            }
            else
            {
                LoadEmployee(-1);
                checkUploadCbox(-1);

            }

            PopulateNextEmployee();

            if (!Members.m_Globals.SysViewDemographics)
            {
                gbDemo.Visible = false;
            }

            if (!Members.m_Globals.SysRestrictEmployeeManager && Members.m_LoggedInEmployee.EmpSecuritylevel != 1)
            {
                gbClass.Visible = false;
                gbType.Visible = false;
                groupBox1.Visible = false;
                gbContact.Visible = false;
                gbDemo.Visible = false;
                tbSSN.Visible = false;
                lblSSN.Visible = false;
            }


            CheckForPrints();
            SetDirty(false);
        }

        private void OnAttachmentsChanged(object sender, EventArgs e)
        {
            try
            {
                tpAttachments.ClearDataEntryFields();

                tpAttachments.PopulateData(WtLanguageStrings.ATTACH_TYPE_ITEM, curEmpKey, curEmployeesAttachments);
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.DEBUG, ex.Message);
            }
        }

        private void OnImageChanged(object sender, ImageChangedEventArgs e)
        {
            tpPicture.OnImageChanged(sender, e);
        }

        private void PopulateClocks()
        {
            try
            {
                clockTabPelmeviaText();
                LoadClocksGrid();
                LoadDropDownListItems();
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.ERROR, "Error in PopulateClocks(): " + ex.Message);
            }
        }

        private void LoadDropDownListItems()
        {
            cboxClockSecurity.Items.Add(WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_CBOX_EMPLOYEE);
            cboxClockSecurity.Items.Add(WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_CBOX_ENROLLER);
            cboxClockSecurity.Items.Add(WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_CBOX_ADMIN);
            cboxClockSecurity.Items.Add(WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_CBOX_SUPERUSER);

            cboxClockSecurity.SelectedIndex = 0;
        }

        private void LoadClocksGrid()
        {
            allActiveClocks = getAllActiveClocks();


            if (hasAtLeastOneActiveZKclock)
            {
                if (!tabControl.Contains(tabClocks))
                {
                    tabControl.TabPages.Insert(2, tabClocks);
                }
                constructClocksGridDatasource();
                constructClocksEmployeeList();
                applyClocksGridDatasource();
                setClocksGridProperties();
                if (allActiveClocks.RowCount < 1)
                {
                    disableClockTabControls();
                    lblNoZkClock.Visible = true;
                    gridEXselectClocks.Visible = false;
                    ckboxEnroll.Enabled = false;
                }
                else
                {
                    enableClockTabControls();
                    lblNoZkClock.Visible = false;
                    gridEXselectClocks.Visible = true;
                    if (cboxEnroll.Items != null && cboxEnroll.Items.Count > 0)
                    {
                        ckboxEnroll.Enabled = true;
                        cboxEnroll.SelectedIndex = 0;
                    }
                    else
                    {
                        ckboxEnroll.Enabled = false;
                        cboxEnroll.Enabled = false;
                    }
                }
                gridEXselectClocks.Refresh();
            }
            else
            {
                if (tabControl.Contains(tabClocks))
                {
                    tabControl.TabPages.Remove(tabClocks);
                }
            }
        }

        private void enableClockTabControls()
        {
            txtClockName.Enabled = true;
            txtClockVerifyPassword.Enabled = true;
            txtClockPassword.Enabled = true;
            cboxClockSecurity.Enabled = true;
            gridEXselectClocks.Enabled = true;
        }

        private void disableClockTabControls()
        {
            txtClockName.Enabled = false;
            txtClockVerifyPassword.Enabled = false;
            txtClockPassword.Enabled = false;
            cboxClockSecurity.Enabled = false;
            gridEXselectClocks.Enabled = false;
        }

        private void constructClocksEmployeeList()
        {
            int numClocks = allActiveClocks.RowCount;

            currentEmployeeClocksDirty = new char[numClocks];
            previouslyOnClocks = new bool[numClocks];

            for (int i = 0; i < numClocks; i++)
            {
                currentEmployeeClocksDirty[i] = '0';
            }
        }

        private void setClocksGridProperties()
        {
            gridEXselectClocks.RootTable.Columns[" "].ActAsSelector = true;
            gridEXselectClocks.RootTable.Columns[" "].UseHeaderSelector = true;
            gridEXselectClocks.RootTable.Columns[" "].CellToolTipText = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_TOOLTIP_GRIDCHECKS;
            gridEXselectClocks.RootTable.Columns[WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_GRID_COL_DESCRIPTION].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            gridEXselectClocks.RootTable.Columns[WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_GRID_COL_IP].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            gridEXselectClocks.RootTable.Columns["hidden_col_clockid"].Visible = false;
            gridEXselectClocks.RootTable.Columns["hidden_col_clocktype"].Visible = false;
            gridEXselectClocks.CheckAllRecords();

            for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
            {
                DataRow dr = m_DT_clockSelection.Rows[i];

                var ct = -1;
                int.TryParse(dr["hidden_col_clocktype"].ToString(), out ct);
                if (!CyvaVik.ClockUtils.N_ZKCLOCKS.Contains(ct))
                {
                    GridEXFormatStyle gridFormatRowStyleInvalid = new GridEXFormatStyle();
                    gridFormatRowStyleInvalid.BackColor = Color.LightGray;
                    gridFormatRowStyleInvalid.ForeColor = SystemColors.GrayText;
                    gridEXselectClocks.GetRow(i).RowStyle = gridFormatRowStyleInvalid;
                    noeditClockList.Add(i);
                }
            }
        }

        private void applyClocksGridDatasource()
        {
            gridEXselectClocks.SetDataBinding(m_DT_clockSelection, "");
            gridEXselectClocks.RetrieveStructure();
        }

        private void constructClocksGridDatasource()
        {
            try
            {
                m_DT_clockSelection = new DataTable();
                m_DT_clockSelection.Columns.Add(" ");
                m_DT_clockSelection.Columns.Add(WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_GRID_COL_DESCRIPTION);
                m_DT_clockSelection.Columns.Add(WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_GRID_COL_IP);
                m_DT_clockSelection.Columns.Add("hidden_col_clockid");
                m_DT_clockSelection.Columns.Add("hidden_col_clocktype");

                DataRow workingDr = null;

                ComboBoxItem[] cboxEnrollItems = new ComboBoxItem[allActiveClocks.RowCount];
                cboxEnroll.ValueMember = "Value";
                cboxEnroll.DisplayMember = "Text";

                int i;
                int j;
                for (i = j = 0; i < allActiveClocks.RowCount; i++)
                {
                    if (CyvaVik.ClockUtils.N_FPCLOCKS_DB.Contains(allActiveClocks.GetValueAsInt("clock_type", i)))
                    {//only offer this clock as an option if its a fingerprint clock
                        var tempString = allActiveClocks.GetValueAsString("clock_description", i) + " (" + allActiveClocks.GetValueAsString("clock_ip_address", i) + ")";
                        cboxEnrollItems[j] = (new ComboBoxItem() { Selectable = true, Text = tempString, Value = allActiveClocks.GetValueAsString("clock_ip_address", i) });
                        j++;
                    }

                    workingDr = m_DT_clockSelection.NewRow();
                    workingDr[0] = true;
                    workingDr[1] = allActiveClocks.GetValueAsString("clock_description", i);
                    workingDr[2] = allActiveClocks.GetValueAsString("clock_ip_address", i);
                    workingDr[3] = allActiveClocks.GetValueAsString("clock_id", i);
                    workingDr[4] = allActiveClocks.GetValueAsString("clock_type", i);
                    m_DT_clockSelection.Rows.Add(workingDr);
                }
                cboxEnroll.Items.AddRange(cboxEnrollItems.Take(j).ToArray());
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.DEBUG, "Error in PopulateClocks(): " + ex.Message);
            }
        }

        public static WtSqlResults getAllActiveClocks()
        {
            WtSqlResults wsr = null;
            try
            {
                WtSqlSelect wss = new WtSqlSelect();
                wss.Distinct = true;
                wss.AddSelectColumn("clock_fp_algorithm");
                wss.AddSelectColumn("clock_id");
                wss.AddSelectColumn("clock_ip_address");
                wss.AddSelectColumn("clock_description");
                wss.AddSelectColumn("clock_type");
                wss.AddFromTable("vClocks");
                wss.AddWhereCriteria("clock_active_ind", "=", '1');

                wsr = wss.ExecuteSql();

                hasAtLeastOneActiveZKclock = false;
                for (int i = 0; i < wsr.RowCount; i++)
                {
                    if (CyvaVik.ClockUtils.N_ZKCLOCKS.Contains(wsr.GetValueAsInt("clock_type", i)))
                    {//we have a ZKTime clock
                        hasAtLeastOneActiveZKclock = true;
                    }
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.DEBUG, "Error in getActiveZKclocks(): " + ex.Message);
            }

            return wsr;
        }

        private void clockTabPelmeviaText()
        {
            tabClocks.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_TITLE;
            gbxClockSettingsTop.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_GBOX_SCREEN;
            gbxClockSettingsBottom.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_GBOX_SELECT_CLOCKS;
            lblClockName.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_LBL_NAME;
            lblClockPassword.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_LBL_PASSWORD;
            lblClockSecurity.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_LBL_SECURITY;
            lblClockVerifyPassword.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_LBL_VERIFY_PASSWORD;
            lblNoZkClock.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_LBL_NO_ZK_CLOCKS_FOUND;
            ckboxEnroll.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_CKB_ENROLL;
            ckboxUpload.Text = WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_CKB_UPLOAD;
            EmpToolTips.SetToolTip(this.ckboxEnroll, WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_TOOLTIP_DL);
            EmpToolTips.SetToolTip(this.ckboxUpload, WtLanguageStrings.FORM_EMPLOYEE_TABCLOCK_TOOLTIP_UL);
        }

        private void SetDirty(bool bDirty)
        {
            m_bDirty = bDirty;
            btnSave.Enabled = bDirty;
        }

        private void SetDirtyClocksettings(bool bDirty)
        {
            this.m_bDirtyclock = bDirty;
            if (bDirty && firstTimeSetForCurEmp)
            {
                this.ckboxUpload.Checked = true;
                firstTimeSetForCurEmp = false;
            }
        }

        private bool CheckDirty()
        {
            bool bRet = false;

            if (m_bDirty)
            {
                DialogResult result = MessageBox.Show("You have made changes to the data. The action you want to perform would discard those changes. Would you like to save those changes before continuing?", "Save?", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    //Save
                    if (Save())
                    {
                        SetDirty(false);
                        bRet = true;
                    }
                    else
                    {
                        MessageBox.Show("Failed to save the data to the database.", "Error");
                    }
                }
                else if (result != DialogResult.Cancel)
                {
                    bRet = true;
                }
            }
            else
            {
                bRet = true;
            }

            return bRet;
        }

        private bool gridHasADirtyCheckbox()
        {
            for (int i = 0; i < currentEmployeeClocksDirty.Length; i++)
            {
                if (currentEmployeeClocksDirty[i] != '0')
                {//the row has changes made
                    return true;
                }
            }
            return false;
        }

        private void uploadClockData(int nCurrBadge, bool bBadgeChanged, bool isNewEmployee = false)
        {
            try
            {
                updateClockPushDS();

                int numChecked = 0;
                for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                {
                    if (Convert.ToString(m_DT_clockSelection.Rows[i][" "]).ToLower() == "true")
                    {
                        var clTpe = -1;
                        int.TryParse(m_DT_clockSelection.Rows[i][4].ToString(), out clTpe);
                        if (CyvaVik.ClockUtils.N_ZKCLOCKS.Contains(clTpe))
                        {
                            numChecked++;
                        }
                    }
                }
                if (numChecked == 0)
                {
                    if (bBadgeChanged)
                    { return; }
                }//else we don't need to return, we need to save the data which will uncheck any boxes whose checkbox state has changed(to unchecked).

                this.Cursor = Cursors.WaitCursor;
                if ((isNewEmployee && ckboxUpload.Checked) || !isNewEmployee)
                {
                    Progress progDlg = new Progress();
                    progDlg.ProgressTitle = "Processing Clock ";
                    progDlg.ProgressOfText = "of";
                    progDlg.DisableCancelButton();
                    progDlg.KeepOpenUntilOver = true;

                    string logString = String.Empty;

                    if (m_bDirtyclock || (((isNewEmployee && ckboxUpload.Checked) || ckboxEnroll.Checked)))
                    {
                        logString = PushClockData_topIsDirty(nCurrBadge, logString, progDlg, isNewEmployee);
                    }
                    else
                    {//Means this was an old employee that didn't need to be added to more clocks.
                        logString = PushClockData_topNotDirty(nCurrBadge, logString, progDlg);
                    }
                    makeNotDirty(isNewEmployee);
                }

                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                MessageBox.Show("Error uploading changes to clocks. Please see the log file.", "Upload Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                PelmeviaLogger.Log(WtLogLevel.DEBUG, "error in offerSaveClockData(): " + ex.Message);
                enableAndUnlockClock();
            }
        }

        private void updateClockPushDS()
        {
            for (int i = 0; i < gridEXselectClocks.RowCount; i++)
            {
                m_DT_clockSelection.Rows[i][" "] = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(gridEXselectClocks.GetRow(i).Cells[0].Value.ToString());
            }
        }

        private void makeNotDirty(bool isNewEmployee = false)
        {
            for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
            {
                currentEmployeeClocksDirty[i] = '0';
                if (isNewEmployee)
                {
                    previouslyOnClocks[i] = true;
                }
                else
                {
                    var bl = false;
                    bool.TryParse(m_DT_clockSelection.Rows[i][" "].ToString(), out bl);
                    if (bl)
                    {
                        previouslyOnClocks[i] = true;
                    }
                    else
                    {
                        previouslyOnClocks[i] = false;
                    }
                }
            }
            m_bDirtyclock = false;
        }

        private static void enableAndUnlockClock()
        {
            try
            {
                ClockAccess.enableClock(1);
                ClockAccess.WZ_Close();
            }
            catch (Exception exEnableClock)
            {
                PelmeviaLogger.Log(WtLogLevel.WARNING, "Failed to re-enable or disconnect from clock in enableAndUnlockClock(), this may be an error or may be due to the clock already being disconnected or enabled. Device message = " + exEnableClock.Message);
            }
        }

        private static WtViewClocks getZK_FpVclockFromClockSqlObj(string IpAddress)
        {
            WtViewClocks zkFpClock = null;
            try
            {
                zkFpClock = new WtViewClocks();
                zkFpClock.AddKeyField("clock_ip_address");
                zkFpClock.AddKeyField("clock_active_ind");
                zkFpClock.ClockIpAddress = IpAddress;
                zkFpClock.ClockActiveInd = 1;
                zkFpClock.Retrieve();
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.DEBUG, "Error in getZK_FpVclockFromClockSqlObj: " + ex.Message);
            }

            return zkFpClock;
        }

        private string PushClockData_topNotDirty(int nCurrBadge, string extraLogInfo, Progress oProgress)
        {
            try {
                List<int> untouchedCheckBoxs = new List<int>();
                int numUncheckedRows = 0;
                for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                {
                    if (!noeditClockList.Contains(i))
                    {
                        bool isChecked = false;
                        string gridEdValue = m_DT_clockSelection.Rows[i][" "].ToString();
                        if (!bool.TryParse(gridEdValue, out isChecked))
                        {
                            throw new Exception("Invalid checkbox state in PushClockData_topIsDirty()");
                        }
                        if (currentEmployeeClocksDirty[i] == '0' || (currentEmployeeClocksDirty[i] == 'F' && previouslyOnClocks[i].ToString().ToLower() == "false" || currentEmployeeClocksDirty[i] == 'T' && previouslyOnClocks[i].ToString().ToLower() == "true"))
                        {
                            untouchedCheckBoxs.Add(i);
                        }
                        else if (!noeditClockList.Contains(i))
                        {
                            numUncheckedRows++;
                        }
                    }
                }
                oProgress.ProgressMax = numUncheckedRows;
                if (oProgress.ProgressMax == 0)
                {
                    return extraLogInfo;
                }
                oProgress.ProgressInit();
                for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                {
                    if (!noeditClockList.Contains(i) && !untouchedCheckBoxs.Contains(i))//so, if not found in the noeditlist and also not found in untouched list
                    {
                        oProgress.ProgressIncrement();

                        Application.DoEvents();

                        bool isChecked = false;
                        string gridEdValue = m_DT_clockSelection.Rows[i][" "].ToString();
                        if (!bool.TryParse(gridEdValue, out isChecked))
                        {
                            throw new Exception("Invalid checkbox state in offerSaveClockData()");
                        }

                        var clockId = allActiveClocks.GetValueAsInt("clock_id", i);//clock_id
                        var ipAdrs = allActiveClocks.GetValueAsString("clock_ip_address", i);//clock_ip_address
                        var clockDescription = allActiveClocks.GetValueAsString("clock_description", i);//clock_description
                        if (ClockHelper.makeSureConnected_ip(ipAdrs) != 0)
                        {
                            MessageBox.Show("Could not connect to clock " + clockDescription + " (" + ipAdrs + ")", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        var clockType = -1;
                        if (allActiveClocks.GetValueAsInt("clock_type", i) == 2)
                        {
                            clockType = 4;
                        }
                        else
                        {
                            clockType = 6;
                        }

                        if (isChecked)
                        {
                            updateCurrentClockForBadge(nCurrBadge, i, ipAdrs, clockType, clockId);
                        }
                        else
                        {
                            ClockHelper.DeleteUserFromClock(clockType, allActiveClocks.GetValueAsInt("clock_id", i), nCurrBadge,
                                ref extraLogInfo, allActiveClocks.GetValueAsString("clock_fp_algorithm", i));
                        }

                        ClockAccess.rebootClock();

                    }
                }
                oProgress.ProgressIncrement();
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.DEBUG, ex.Message);
                throw;
            }
            return extraLogInfo;
        }

        private string PushClockData_topIsDirty(int nCurrBadge, string extraLogInfo, Progress oProgress, bool isNewEmployee = false)
        {
            try {
                List<int> untouchedCheckBoxs = new List<int>();


                if (isNewEmployee)
                {//Means this row is untouched
                    for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                    {
                        bool isChecked = false;
                        string gridEdValue = m_DT_clockSelection.Rows[i][" "].ToString();
                        if (!bool.TryParse(gridEdValue, out isChecked))
                        {
                            throw new Exception("Invalid checkbox state in PushClockData_topIsDirty()");
                        }

                        if (!isChecked)
                        {
                            untouchedCheckBoxs.Add(i);
                        }
                    }
                    oProgress.ProgressMax = m_DT_clockSelection.Rows.Count - noeditClockList.Count - countUncheckedRows();
                }
                else
                {
                    for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                    {
                        if (!noeditClockList.Contains(i))
                        {

                            bool isChecked = false;
                            string gridEdValue = m_DT_clockSelection.Rows[i][" "].ToString();
                            if (!bool.TryParse(gridEdValue, out isChecked))
                            {
                                throw new Exception("Invalid checkbox state in PushClockData_topIsDirty()");
                            }
                            if ((currentEmployeeClocksDirty[i] == '0' && previouslyOnClocks[i].ToString().ToLower() == "false") // then do not edit the fired clock (since no changes were made, do not dl
                              || (currentEmployeeClocksDirty[i] == 'F' && previouslyOnClocks[i].ToString().ToLower() == "false"))//OR the clock wasn't on an offline clock before, don't enable it
                            {
                                untouchedCheckBoxs.Add(i);
                            }
                        }
                    }
                    oProgress.ProgressMax = m_DT_clockSelection.Rows.Count - noeditClockList.Count - untouchedCheckBoxs.Count;
                }



                if (oProgress.ProgressMax == 0)
                {
                    return extraLogInfo;
                }
                oProgress.ProgressInit();
                for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
                {
                    if (!noeditClockList.Contains(i) && !untouchedCheckBoxs.Contains(i))//so, if not found in the noeditlist and also not found in untouched list
                    {
                        oProgress.ProgressIncrement();

                        Application.DoEvents();

                        bool isChecked = false;
                        string gridEdValue = m_DT_clockSelection.Rows[i][" "].ToString();
                        if (!bool.TryParse(gridEdValue, out isChecked))
                        {
                            throw new Exception("Invalid checkbox state in offerSaveClockData()");
                        }

                        var ipAddress = allActiveClocks.GetValueAsString("clock_ip_address", i);
                        var clockDescription = allActiveClocks.GetValueAsString("clock_description", i);

                        if (ClockHelper.makeSureConnected_ip(ipAddress) != 0)
                        {
                            MessageBox.Show("Could not connect to clock " + clockDescription + " (" + ipAddress + ") ", "Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        var clockType = -1;
                        if (allActiveClocks.GetValueAsInt("clock_type", i) == 2)
                        {
                            clockType = 4;
                        }
                        else
                        {
                            clockType = 6;
                        }

                        var clockId = allActiveClocks.GetValueAsInt("clock_id", i);

                        if (isChecked)
                        {
                            updateCurrentClockForBadge(nCurrBadge, i, ipAddress, clockType, clockId);
                        }
                        else if (currentEmployeeClocksDirty[i] == 'F')//then the checkbox was unchecked, so the user is removed from the clock
                        {
                            ClockHelper.DeleteUserFromClock(clockType, clockId, nCurrBadge,
                                ref extraLogInfo, allActiveClocks.GetValueAsString("clock_fp_algorithm", i));
                        }

                        ClockAccess.rebootClock();
                    }
                }
                oProgress.ProgressIncrement();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.DEBUG, ex.Message);
                throw;
            }
            return extraLogInfo;
        }

        private int countUncheckedRows()
        {
            int numUncheckedRows = 0;
            for (int i = 0; i < currentEmployeeClocksDirty.Count(); i++)
            {
                if (currentEmployeeClocksDirty[i] == 'F')
                {
                    numUncheckedRows++;
                }
            }
            return numUncheckedRows;
        }
    }
}
