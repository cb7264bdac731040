/*
 * Edits one report definition and its custom parameter names, either as a new record or as an
 * existing one. The caller sets FormLoadingMode and Report before showing the form. Load then
 * applies language strings, resets every criterion, fills the controls from Report and its stored
 * parameter rows, and clears the dirty flag. Each checkbox toggles one or two parameter-name text
 * boxes through the shared OnCheck helper, and every edit marks the form dirty, which enables
 * Save. Save either updates only the name and active flag, or passes the whole record and a list
 * of checked parameters to ReportRules.UpdateReport.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Utility;
using Pelmevia.NorlaNor.Rules;
using CyvaVik;

namespace Pelmevia.NorlaNor
{
    public partial class FormEditReports : Form
    {
        /// <summary>
        /// Edit hides the browse link, makes the filename read-only and shows the Active checkbox.
        /// New does the opposite. None leaves the designer layout unchanged.
        /// </summary>
        public enum FormLoadMode {None, Edit, New}
        private FormLoadMode m_formLoadMode = FormLoadMode.None;
        public FormLoadMode FormLoadingMode {get { return m_formLoadMode;} set {m_formLoadMode = value;} }
        /// <summary>
        /// The record shown and saved by the form. It may be null in New mode, in which case
        /// btnSave_Click creates a new WtReports before filling it.
        /// </summary>
        private WtReports m_recReport = null;
        public WtReports Report {get { return m_recReport;} set { m_recReport = value;} }
        /// <summary>
        /// Set by every edit handler and cleared at the end of Load. It decides whether Save is
        /// enabled and whether closing asks to save.
        /// </summary>
        private bool m_bDirty = false;
        public bool Dirty { get{ return m_bDirty;} set { m_bDirty = value;} }
        public FormEditReports()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Replaces the designer placeholder texts with localised strings. Load runs this first, so
        /// InitializeUILayout can then overwrite the form title per mode.
        /// </summary>
        private void LoadLanguageStrings()
        {
            this.lblReportFileName.Text = WtLanguageStrings.LBL_REPORT_FILENAME;
            this.lblReportName.Text = WtLanguageStrings.LBL_REPORT_NAME;
            this.chkActive.Text = WtLanguageStrings.LBL_ACTIVE;
            this.grpCustom.Text = WtLanguageStrings.GRP_CUSTOM;
            this.lblCustomInfo.Text = WtLanguageStrings.LBL_CUSTOMINFO;
            this.chkDateRange.Text = WtLanguageStrings.GROUP_DATETIMERANGE;
            this.chkTimeSpan.Text = WtLanguageStrings.GROUP_TIMESPAN;
            this.chkWeekSpan.Text = WtLanguageStrings.GROUP_WEEKSPAN;
            this.chkEmployee.Text = WtLanguageStrings.CBO_EMPLOYEE;
            this.chkDepartment.Text = WtLanguageStrings.CBO_DEPARTMENT;
            this.chkPercentage.Text = WtLanguageStrings.CBO_PERCENTAGE;
            this.chkAbsenceCode.Text = WtLanguageStrings.CBO_ABSENCECODE;
            this.chkMonth.Text = WtLanguageStrings.CBO_MONTH;
            this.chkManagerId.Text = WtLanguageStrings.LBL_MANAGER_ID;
            this.btnHelp.Text = WtLanguageStrings.BTNHELP;
            this.btnSave.Text = WtLanguageStrings.BTN_SAVE;
            this.btnClose.Text = WtLanguageStrings.BTN_CANCEL;
            btnBrowse.Text = WtLanguageStrings.BTN_BROWSE;
        }
        /// <summary>
        /// Unchecks every criterion, which leaves each parameter box read-only and empty. Clearing
        /// those texts raises their TextChanged handlers and marks the form dirty, which is why
        /// Load calls SetDirty(false) afterwards.
        /// </summary>
        private void InitializeUILayout()
        {
            OnCheckAbsenceCode(false, "");
            OnCheckDepartment(false, "");
            OnCheckEmployee(false, "");
            OnCheckFrom(false, "");
            OnCheckMonth(false, "");
            OnCheckPercentage(false, "");
            OnCheckTimeSpan(false, "");
            OnCheckTo(false, "");
            OnCheckWeekEnding(false, "");
            OnCheckWeekEnd(false, "");
            OnCheckWeekStart(false, "");
            OnCheckManagerId(false, "");
            switch (FormLoadingMode)
            {
                case FormLoadMode.Edit:
                    btnBrowse.Visible = false;
                    //Load the Report Record in .. 
                    //See Method Below - LoadReportRecord2UI
                    txtReportFileName.ReadOnly = true;
                    this.Text  = WtLanguageStrings.TITLE_FORM_EDITREPORTS ;
                    chkActive.Visible = true;
                    break;
                case FormLoadMode.New:
                    btnBrowse.Visible = true;
                    txtReportFileName.ReadOnly = false;
                    this.Text = WtLanguageStrings.TITLE_FORM_NEWREPORT;
                    chkActive.Visible = false;
                    break;
                case FormLoadMode.None:
                    break;
            }
        }
        /// <summary>
        /// Fills the controls only when Report exists and has a positive ReportId, so a new record
        /// leaves the reset layout in place. Stored parameter rows then re-check their criteria,
        /// and rows with an unlisted ParameterDatabase value are ignored.
        /// </summary>
        private void LoadReportRecord2UI()
        {
            try
            {
                if (Report != null)
                {
                    if(Report.ReportId > 0) 
                    {
                        // Reports with IDs 1 to 299 get the criteria group disabled. btnSave_Click
                        // uses the same threshold to save only the name and active flag for them.
                        if (Report.ReportId < 300)
                        {
                            grpCustom.Enabled = false;
                        }
                        else
                        {
                            grpCustom.Enabled = true;
                        }
                        txtReportFileName.Text = Report.ReportFilename;
                        txtReportName.Text = Report.ReportName;
                        // Only the exact value "Y" checks Active; any other value leaves it
                        // unchecked.
                        chkActive.Checked = Report.ReportActiveInd.Equals("Y")?true:false;
                        /*Load report parametrs*/
                        WtReportParameters recReportParams = new WtReportParameters();
                        // Keys the lookup on report_id with this report's ID, so RetrieveArray
                        // returns the parameter rows stored for it.
                        recReportParams.AddKeyField("report_id");
                        recReportParams.ReportId = Report.ReportId;
                        WtReportParameters[] arReportParams = recReportParams.RetrieveArray();
                        foreach (WtReportParameters p in arReportParams)
                        {
                            // For a paired group, checking the box raises its CheckedChanged
                            // handler, which fills both boxes with defaults before OnCheck writes
                            // the stored name. For example, a FROM row checks chkDateRange, sets
                            // From and To to "From" and "To", then sets From to the stored name. A
                            // later TO row finds the box already checked and sets only To. If only
                            // one row of a pair is stored, its partner keeps the default.
                            switch (p.ParameterDatabase)
                            {
                                case (int)ReportHelper.ReportParameters.DEPT:
                                    this.OnCheckDepartment(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.TIMESPAN:
                                    this.OnCheckTimeSpan(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.WEEKENDING:
                                    this.OnCheckWeekEnding(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.EMPLOYEE:
                                    this.OnCheckEmployee(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.FROM:
                                    this.OnCheckFrom(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.TO:
                                    this.OnCheckTo(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.MONTH:
                                    this.OnCheckMonth(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.WEEKSTART:
                                    this.OnCheckWeekStart(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.WEEKEND:
                                    this.OnCheckWeekEnd(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.ABSENCECODE:
                                    this.OnCheckAbsenceCode(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.PERCENTAGE:
                                    this.OnCheckPercentage(true, p.ParameterName);
                                    break;
                                case (int)ReportHelper.ReportParameters.MANAGER_ID:
                                    this.OnCheckManagerId(true, p.ParameterName);
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception xc)
            {
                // Only the message is logged, so the form stays open with whatever was filled in
                // before the failure.
                WaspLogger.Log(WtLogLevel.error, xc.Message);
            }
        }

        /// <summary>
        /// The order matters. Strings come first, then the reset, then the record, because each
        /// step overwrites control texts. SetDirty(false) must come after them all, since their
        /// programmatic changes fire the handlers that set the flag.
        /// </summary>
        private void FormEditReports_Load(object sender, EventArgs e)
        {
            try
            {
                this.LoadLanguageStrings();
                this.InitializeUILayout();
                this.Icon = WtIcons.App;
                LoadReportRecord2UI ();
                SetDirty(false);
                this.CenterToParent();
            }
            catch (Exception xc)
            {
                // A failure at any load step is logged and the form closes instead of showing a
                // partly built layout.
                WaspLogger.Log(WtLogLevel.error, xc.Message);
                this.Close();
            }
        }
        /// <summary>
        /// Appends one parameter row for Report's current ID; Report must already be non-null,
        /// which btnSave_Click ensures. The name is trimmed, so "  From " is stored as "From", and
        /// a blank box still yields a row with an empty name.
        /// </summary>
        private void SaveParam(ReportHelper.ReportParameters paramType, string sText, ref ArrayList arParams)
        {
            WtReportParameters recParam = new WtReportParameters();
            recParam.ParameterDatabase = (int)paramType;
            recParam.ReportId = Report.ReportId;
            recParam.ParameterName = sText.Trim();
            arParams.Add(recParam);            
        }
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                // For IDs 1 to 299 only the name and active flag are written through
                // Report.Update. The filename, the parameters and the empty-field checks are all
                // skipped.
                if (Report != null && Report.ReportId > 0 && Report.ReportId < 300) 
                {
                    Report.ClearKeys();
                    Report.AddKeyField("report_id");
                    Report.ClearDirty();
                    Report.ReportName = this.txtReportName.Text;
                    Report.ReportActiveInd = "N";
                    if (chkActive.Checked)
                    {
                        Report.ReportActiveInd = "Y";
                    }
                    Report.Update();
                }
                else
                {
                    //NEW Report : Save the record .. 
                    /*
                     * Check the checked parametrs and store in the database
                     * Store Report Details
                     */

                    if(Report == null)
                    {
                        Report = new WtReports();
                    }
                    // Either empty check returns before anything is saved and without closing, so
                    // the user can correct the field. The name is checked before the filename.
                    if(this.txtReportName.Text.Trim() == "")
                    {
                        MessageBox.Show(
                            WtLanguageStrings.MSG_ENTER_REPORTNAME,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                        return;
                    }
                    if( this.txtReportFileName.Text.Trim() == "")
                    {
                        MessageBox.Show(
                            WtLanguageStrings.MSG_ENTER_REPORTFILENAME,this.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                        return;
                    }
                    // Each checked group adds its rows in a fixed order. Date range, time span and
                    // week span add two rows each; the others add one. For example, Date Range
                    // plus Employee produces FROM, TO and EMPLOYEE.
                    ArrayList arParams = new ArrayList();
                    if (this.chkDateRange.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.FROM, this.txtParamFrom.Text, ref arParams);
                        SaveParam(ReportHelper.ReportParameters.TO, this.txtParamTo.Text, ref arParams);
                    }
                    if (this.chkTimeSpan.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.TIMESPAN, this.txtParamWeekStart.Text, ref arParams);
                        SaveParam(ReportHelper.ReportParameters.WEEKENDING, this.txtParamWeekEnd.Text, ref arParams);
                    }
                    if (this.chkWeekSpan.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.WEEKSTART, this.txtParamWeekStarting.Text, ref arParams);
                        SaveParam(ReportHelper.ReportParameters.WEEKEND, this.txtParamWeekEnding.Text, ref arParams);
                    }
                    if (this.chkEmployee.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.EMPLOYEE, this.txtParamEmployee.Text, ref arParams);
                    }
                    if (this.chkDepartment.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.DEPT, this.txtParamDeptID.Text, ref arParams);
                    }  
                    if (this.chkPercentage.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.PERCENTAGE, this.txtParamPercentage.Text, ref arParams);
                    }
                    if (this.chkAbsenceCode.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.ABSENCECODE, this.txtParamAbsenceCode.Text, ref arParams);
                    }
                    if (this.chkMonth.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.MONTH, this.txtMonth.Text, ref arParams);
                    }
                    if (this.chkManagerId.Checked) 
                    {
                        SaveParam(ReportHelper.ReportParameters.MANAGER_ID, this.txtManagerId.Text, ref arParams);
                    }
                    // In New mode the Active box is hidden, so new reports are always saved as
                    // active. Edit mode takes the checkbox value.
                    string active = "Y";
                    if(FormLoadingMode == FormLoadMode.Edit)
                    {
                        active = chkActive.Checked?"Y":"N";
                    }
                    this.Report.ReportActiveInd = active;
                    this.Report.ReportName = this.txtReportName.Text.Trim();
                    this.Report.ReportFilename = this.txtReportFileName.Text.Trim();
                    this.Report.ReportWaspInd = "Y";
                    // The list and the record go together to UpdateReport. Its result only chooses
                    // which message appears, because the form closes below either way.
                    if (ReportRules.UpdateReport(this.Report, arParams)) 
                    {
                        MessageBox.Show(
                            WtLanguageStrings.MSG_ENTER_SAVEOK,
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(
                            WtLanguageStrings.MSG_ENTER_SAVEFAILED,
                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }                       
                // Runs after both save paths, including a failed UpdateReport. Only a validation
                // return or an exception keeps the form open.
                Close();
            }
            catch (Exception xc)
            {
                // Any exception, including one from Update, is only logged. The form stays open
                // and Dirty keeps its value.
                WaspLogger.Log(WtLogLevel.error, xc.Message);
            }
        }
        private void OnRefreshDirtyBit()
        {
            // Save is enabled exactly when the form is dirty, so after Load it stays disabled
            // until the user changes something.
            btnSave.Enabled = m_bDirty;
        }
        private void SetDirty(bool b)
        {
            Dirty = b;
            OnRefreshDirtyBit();
        }

        private void btnBrowse_Click(object sender, System.EventArgs e)
        { }
        
        /// <summary>
        /// Shared toggle for one checkbox and one text box; nothing happens if either is null. When
        /// unchecked, the box becomes read-only, greyed and emptied, which matches btnSave_Click
        /// skipping unchecked groups. When checked, it becomes editable and shows sText, or
        /// sDefault when sText is empty. Setting Checked can raise the checkbox handler, which
        /// re-enters here with an empty sText before this call writes its own text.
        /// </summary>
        private void OnCheck(bool bCheck, CheckBox chkBox, TextBox txtBox, string sText, string sDefault)
        {
            try
            {
                if(txtBox != null && chkBox != null)
                {
                    /*Update the checkbox*/
                    chkBox.Checked = bCheck;
                    /*Update the text box*/
                    txtBox.ReadOnly = !bCheck;
                    if(txtBox.ReadOnly)
                    {
                        txtBox.BackColor = System.Drawing.SystemColors.Control;
                        txtBox.Text = "";
                    }
                    else
                    {
                        txtBox.BackColor = System.Drawing.Color.WhiteSmoke;
                        if(sText == "")
                        {
                            txtBox.Text = sDefault;
                        }
                        else
                        {
                            txtBox.Text = sText;
                        }
                    }
                }
            }
            catch(Exception xc)
            {
                WaspLogger.Log(WtLogLevel.error, xc.Message);
            }
        }

        /// <summary>
        /// Paired criteria share one checkbox. OnCheckFrom and OnCheckTo both drive chkDateRange,
        /// so checking either one ticks the whole group.
        /// </summary>
        private void OnCheckFrom(bool bCheck, string sFrom)
        {
            OnCheck(bCheck, chkDateRange, txtParamFrom, sFrom, "From");
        }
        private void OnCheckTo(bool bCheck, string sTo)
        {
            OnCheck(bCheck, chkDateRange, txtParamTo, sTo, "To");
        }
        /// <summary>
        /// The time span pair uses txtParamWeekStart and txtParamWeekEnd for TIMESPAN and
        /// WEEKENDING. The week span pair uses txtParamWeekStarting and txtParamWeekEnding. This
        /// mapping must stay the same here, in the Load switch and in btnSave_Click.
        /// </summary>
        private void OnCheckTimeSpan(bool bCheck, string sTimeSpan)
        {
            OnCheck(bCheck, chkTimeSpan, txtParamWeekStart, sTimeSpan, "TimeSpan");
        }
        private void OnCheckWeekEnding(bool bCheck, string sWeekEnding)
        {
            OnCheck(bCheck, chkTimeSpan, txtParamWeekEnd, sWeekEnding, "WeekEnding");
        }
        private void OnCheckEmployee(bool bCheck, string sEmployee)
        {
            OnCheck(bCheck, chkEmployee, txtParamEmployee, sEmployee, "Employee");
        }
        private void OnCheckDepartment(bool bCheck, string sDepartment)
        {
            OnCheck(bCheck, chkDepartment, txtParamDeptID, sDepartment, "DeptID");
        }
        private void OnCheckPercentage(bool bCheck, string sPercentage)
        {
            OnCheck(bCheck, chkPercentage, txtParamPercentage, sPercentage, "Percentage");
        }
        private void OnCheckAbsenceCode(bool bCheck, string sAbsentCode)
        {
            OnCheck(bCheck, chkAbsenceCode, txtParamAbsenceCode, sAbsentCode, "AbsenceCode");
        }
        private void OnCheckMonth(bool bCheck, string sMonth)
        {
            OnCheck(bCheck, chkMonth, txtMonth, sMonth, "Month");
        }
        private void OnCheckWeekStart(bool bCheck, string sWeekStart)
        {
            OnCheck(bCheck, chkWeekSpan, txtParamWeekStarting, sWeekStart, "Week Start");
        }
        private void OnCheckWeekEnd(bool bCheck, string sWeekEnd)
        {
            OnCheck(bCheck, chkWeekSpan, txtParamWeekEnding, sWeekEnd, "Week Ending");
        }
        private void OnCheckManagerId(bool bCheck, string sManagerId)
        {
            OnCheck(bCheck, chkManagerId, txtManagerId, sManagerId, "ManagerId");
        }

        /// <summary>
        /// Passing an empty name means a newly checked group shows its defaults and an unchecked
        /// group is cleared. The nested OnCheck calls set Checked to the value it already has, so
        /// the handler does not fire again.
        /// </summary>
        private void chkDateRange_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckFrom(chkDateRange.Checked, "");
            OnCheckTo(chkDateRange.Checked, "");
        }
        private void chkTimeSpan_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckTimeSpan(chkTimeSpan.Checked, "");
            OnCheckWeekEnding(chkTimeSpan.Checked, "");
        }
        private void chkWeekSpan_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckWeekStart(chkWeekSpan.Checked, "");
            OnCheckWeekEnd(chkWeekSpan.Checked, "");
        }
        private void chkEmployee_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckEmployee(chkEmployee.Checked, "");
        }
        private void chkDepartment_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckDepartment(chkDepartment.Checked, "");
        }
        private void chkPercentage_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckPercentage(chkPercentage.Checked, "");
        }
        private void chkAbsenceCode_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckAbsenceCode(chkAbsenceCode.Checked, "");
        }
        private void chkMonth_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckMonth(chkMonth.Checked, "");
        }
        private void chkManagerId_CheckedChanged(object sender, System.EventArgs e)
        {
            SetDirty(true);
            OnCheckManagerId(chkManagerId.Checked, "");
        }

        /// <summary>
        /// With unsaved changes the user is asked first. Yes runs the save, which closes the form
        /// unless validation or an exception stops it. No does not call Close, but btnClose has
        /// DialogResult Cancel, so a modal form closes after the click anyway.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            if (Dirty == true)
            {
                DialogResult result = MessageBox.Show(
                    WtLanguageStrings.MSG_DOYOUWANTTOSAVE ,this.Text,MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if(result.Equals(DialogResult.Yes))
                {
                    this.btnSave_Click(null, null);
                }
            }
            else 
            {
                Close();
            }
        }
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            WaspHelp.ShowHelpTopic(45);    
        }
        /// <summary>
        /// Each edit handler marks the form dirty. They also fire on programmatic text and check
        /// changes during Load, which SetDirty(false) then undoes.
        /// </summary>
        private void txtReportFileName_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtReportName_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void chkActive_CheckedChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamFrom_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamTo_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamWeekStart_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamWeekEnd_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamWeekStarting_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamWeekEnding_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamEmployee_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamDeptID_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamPercentage_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtParamAbsenceCode_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtMonth_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}
        private void txtManagerId_TextChanged(object sender, System.EventArgs e)
        {SetDirty(true);}

        private void btnBrowse_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // With CheckFileExists false, a file name that does not exist is accepted as long as
            // its folder exists. AddExtension with DefaultExt appends ".rpt" when no extension is
            // typed.
            this.openFileReport.AddExtension = true;
            this.openFileReport.CheckFileExists = false;
            this.openFileReport.CheckPathExists = true;
            this.openFileReport.DefaultExt = "rpt";
            this.openFileReport.Filter = WtLanguageStrings.BROWSE_REPORTS_FILTER ;
            this.openFileReport.Multiselect = false;
            this.openFileReport.Title = WtLanguageStrings.SELECT_REPORTFILE_FORIMPORT;
            this.openFileReport.ValidateNames = true;
            DialogResult result = this.openFileReport.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Setting the text raises txtReportFileName_TextChanged and marks the form dirty.
                // Cancelling the dialog leaves the current text unchanged.
                this.txtReportFileName.Text = this.openFileReport.FileName;
            }
        }

        /// <summary>
        /// Escape closes with Cancel without the unsaved-changes prompt that btnClose_Click shows.
        /// F1 opens the same help as the Help button. Any other key goes to the base class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool handled = false;
            if (keyData == Keys.Escape)
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
                handled = true;
            }
            if (keyData == Keys.F1)
            {
                handled = true;
                btnHelp_Click(null, null);
            }
            if (handled == false)
            {
                handled = base.ProcessDialogKey(keyData);
            }
            return handled;
        }
    }
}
