using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// A class to allow the user to add new employees and change
    /// the settings pertaining to the employees currently in system.
    /// It also allows the user to set the clock security level.
    /// </summary>
    public partial class Employees : Form
    {
        

        #region Private Methods

        /// <summary>
        /// Initialize Components
        ///</summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new ComponentResourceManager(typeof(Employees));
            tabControl = new TabControl();
            tabManage = new TabPage();
            cbTimeZones = new ComboBox();
            label2 = new Label();
            cbJobTitle = new ComboBox();
            lblJob = new Label();
            gbDates = new GroupBox();
            dtNextReview = new WtDateTimePicker();
            lblNextReview = new Label();
            dtEndDate = new WtDateTimePicker();
            lblEndDate = new Label();
            dtStartDate = new WtDateTimePicker();
            lblStartDate = new Label();
            gbHR = new GroupBox();
            tbOfficePhone = new TextBox();
            lblOfficePhone = new Label();
            cbSupervisor = new ComboBox();
            lblSupervisor = new Label();
            cbGroup = new ComboBox();
            lblGroup = new Label();
            cbDepartment = new ComboBox();
            lblDepartment = new Label();
            tbBadge = new TextBox();
            lblBadgeNumber = new Label();
            gbStatus = new GroupBox();
            rbLeave = new RadioButton();
            rbInactive = new RadioButton();
            rbActive = new RadioButton();
            tabSecurity = new TabPage();
            lblClearPrints = new Label();
            btnClearPrints = new Button();
            gbTimeCard = new GroupBox();
            cbOvertimeApproval = new CheckBox();
            cbManagerApproval = new CheckBox();
            cbEmployeeApproval = new CheckBox();
            cbNeverExport = new CheckBox();
            cbAllow = new CheckBox();
            gbLogin = new GroupBox();
            cbSecurity = new ComboBox();
            tbVerify = new TextBox();
            lblVerifyPassword = new Label();
            tbPassword = new TextBox();
            lblPassword = new Label();
            lblUserSecurity = new Label();
            tbUserID = new TextBox();
            lblUserID = new Label();
            tabClocks = new TabPage();
            gbxClockSettingsBottom = new GroupBox();
            ckboxUpload = new CheckBox();
            lblNoZkClock = new Label();
            gridEXselectClocks = new WtListGrid.WtListGrid();
            gbxClockSettingsTop = new GroupBox();
            cboxEnroll = new ComboBox();
            ckboxEnroll = new CheckBox();
            cboxClockSecurity = new ComboBox();
            txtClockVerifyPassword = new TextBox();
            txtClockPassword = new TextBox();
            txtClockName = new TextBox();
            lblClockVerifyPassword = new Label();
            lblClockSecurity = new Label();
            lblClockPassword = new Label();
            lblClockName = new Label();
            tabPersonal = new TabPage();
            gbContact = new GroupBox();
            tbCountry = new TextBox();
            lblCountry = new Label();
            tbEmail = new TextBox();
            tbPhone = new TextBox();
            tbZip = new TextBox();
            tbState = new TextBox();
            tbCity = new TextBox();
            lblEMail = new Label();
            lblPhone = new Label();
            lblZip = new Label();
            lblState = new Label();
            lblCity = new Label();
            tbAddress2 = new TextBox();
            tbAddress1 = new TextBox();
            lblAddress = new Label();
            gbDemo = new GroupBox();
            dtBirthDate = new WtDateTimePicker();
            lblBirthDate = new Label();
            lblGender = new GroupBox();
            rbFemale = new RadioButton();
            rbMale = new RadioButton();
            lblRace = new GroupBox();
            rbAlaskan = new RadioButton();
            rbRaceOther = new RadioButton();
            rbRaceIslander = new RadioButton();
            rbRaceAsian = new RadioButton();
            rbRaceIndian = new RadioButton();
            rbRaceHispanic = new RadioButton();
            rbRaceBlack = new RadioButton();
            rbRaceWhite = new RadioButton();
            lblSSN = new Label();
            tbSSN = new TextBox();
            tabPay = new TabPage();
            groupBox1 = new GroupBox();
            btnRateDelete = new Button();
            lvRateList = new ListView();
            colOrder = new ColumnHeader();
            colDate = new ColumnHeader();
            colRate = new ColumnHeader();
            btnNewRate = new Button();
            gbType = new GroupBox();
            rbPartTime = new RadioButton();
            rbFullTime = new RadioButton();
            gbClass = new GroupBox();
            label1 = new Label();
            lblRateInfo = new Label();
            tbRateEffective = new TextBox();
            lblRateEffective = new Label();
            tbRate = new TextBox();
            lblRate = new Label();
            rbSalaried = new RadioButton();
            rbHourly = new RadioButton();
            tabNotes = new TabPage();
            gbEmergency = new GroupBox();
            tbContact = new RichTextBox();
            gbNotes = new GroupBox();
            btnAddNote = new Button();
            lbNotes = new ListBox();
            tbMiddle = new TextBox();
            lblMiddle = new Label();
            tbFirstName = new TextBox();
            lbFirstName = new Label();
            tbLastName = new TextBox();
            lblLastName = new Label();
            tbEmployeeID = new TextBox();
            lblEmployeeID = new Label();
            btnHelp = new Button();
            btnClose = new Button();
            gpSeperator = new GroupBox();
            toolStrip = new ToolStrip();
            toolButtonPrevious = new ToolStripButton();
            toolNext = new ToolStripSplitButton();
            btnSave = new Button();
            this.EmpToolTips = new System.Windows.Forms.ToolTip(this.components);
            tabControl.SuspendLayout();
            tabManage.SuspendLayout();
            gbDates.SuspendLayout();
            gbHR.SuspendLayout();
            gbStatus.SuspendLayout();
            tabSecurity.SuspendLayout();
            gbTimeCard.SuspendLayout();
            gbLogin.SuspendLayout();
            tabClocks.SuspendLayout();
            gbxClockSettingsBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(gridEXselectClocks)).BeginInit();
            gbxClockSettingsTop.SuspendLayout();
            tabPersonal.SuspendLayout();
            gbContact.SuspendLayout();
            gbDemo.SuspendLayout();
            lblGender.SuspendLayout();
            lblRace.SuspendLayout();
            tabPay.SuspendLayout();
            groupBox1.SuspendLayout();
            gbType.SuspendLayout();
            gbClass.SuspendLayout();
            tabNotes.SuspendLayout();
            gbEmergency.SuspendLayout();
            gbNotes.SuspendLayout();
            toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            tabControl.Controls.Add(tabManage);
            tabControl.Controls.Add(tabSecurity);
            tabControl.Controls.Add(tabClocks);
            tabControl.Controls.Add(tabPersonal);
            tabControl.Controls.Add(tabPay);
            tabControl.Controls.Add(tabNotes);
            tabControl.Location = new System.Drawing.Point(7, 103);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new System.Drawing.Size(473, 418);
            tabControl.TabIndex = 8;
            // 
            // tabManage
            // 
            tabManage.Controls.Add(cbTimeZones);
            tabManage.Controls.Add(label2);
            tabManage.Controls.Add(cbJobTitle);
            tabManage.Controls.Add(lblJob);
            tabManage.Controls.Add(gbDates);
            tabManage.Controls.Add(gbHR);
            tabManage.Controls.Add(gbStatus);
            tabManage.Location = new System.Drawing.Point(4, 22);
            tabManage.Name = "tabManage";
            tabManage.Size = new System.Drawing.Size(465, 392);
            tabManage.TabIndex = 0;
            tabManage.Text = "**Management";
            tabManage.UseVisualStyleBackColor = true;
            // 
            // cbTimeZones
            // 
            cbTimeZones.DropDownStyle = ComboBoxStyle.DropDownList;
            cbTimeZones.FormattingEnabled = true;
            cbTimeZones.Location = new System.Drawing.Point(10, 344);
            cbTimeZones.Name = "cbTimeZones";
            cbTimeZones.Size = new System.Drawing.Size(447, 21);
            cbTimeZones.TabIndex = 6;
            cbTimeZones.SelectedIndexChanged += new System.EventHandler(cbTimeZones_SelectedIndexChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(7, 328);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(89, 13);
            label2.TabIndex = 5;
            label2.Text = "Home Time Zone";
            // 
            // cbJobTitle
            // 
            cbJobTitle.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cbJobTitle.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbJobTitle.FormattingEnabled = true;
            cbJobTitle.Location = new System.Drawing.Point(10, 300);
            cbJobTitle.MaxLength = 255;
            cbJobTitle.Name = "cbJobTitle";
            cbJobTitle.Size = new System.Drawing.Size(447, 21);
            cbJobTitle.TabIndex = 4;
            cbJobTitle.SelectedIndexChanged += new System.EventHandler(cbJobTitle_SelectedIndexChanged);
            cbJobTitle.TextChanged += new System.EventHandler(cbJobTitle_TextChanged);
            cbJobTitle.Leave += new System.EventHandler(cbJobTitle_Leave);
            // 
            // lblJob
            // 
            lblJob.AutoSize = true;
            lblJob.Location = new System.Drawing.Point(7, 284);
            lblJob.Name = "lblJob";
            lblJob.Size = new System.Drawing.Size(55, 13);
            lblJob.TabIndex = 3;
            lblJob.Text = "**Job Title";
            // 
            // gbDates
            // 
            gbDates.Controls.Add(dtNextReview);
            gbDates.Controls.Add(dtEndDate);
            gbDates.Controls.Add(dtStartDate);
            gbDates.Controls.Add(lblNextReview);
            gbDates.Controls.Add(lblEndDate);
            gbDates.Controls.Add(lblStartDate);
            gbDates.Location = new System.Drawing.Point(183, 10);
            gbDates.Name = "gbDates";
            gbDates.Size = new System.Drawing.Size(145, 168);
            gbDates.TabIndex = 1;
            gbDates.TabStop = false;
            gbDates.Text = "**Employment Dates";
            // 
            // lblNextReview
            // 
            lblNextReview.AutoSize = true;
            lblNextReview.Location = new System.Drawing.Point(11, 120);
            lblNextReview.Name = "lblNextReview";
            lblNextReview.Size = new System.Drawing.Size(79, 13);
            lblNextReview.TabIndex = 4;
            lblNextReview.Text = "**Next Review:";
            // 
            // lblEndDate
            // 
            lblEndDate.AutoSize = true;
            lblEndDate.Location = new System.Drawing.Point(11, 72);
            lblEndDate.Name = "lblEndDate";
            lblEndDate.Size = new System.Drawing.Size(63, 13);
            lblEndDate.TabIndex = 2;
            lblEndDate.Text = "**End Date:";
            // 
            // lblStartDate
            // 
            lblStartDate.AutoSize = true;
            lblStartDate.Location = new System.Drawing.Point(11, 24);
            lblStartDate.Name = "lblStartDate";
            lblStartDate.Size = new System.Drawing.Size(66, 13);
            lblStartDate.TabIndex = 0;
            lblStartDate.Text = "**Start Date:";
            // 
            // gbHR
            // 
            gbHR.Controls.Add(tbOfficePhone);
            gbHR.Controls.Add(lblOfficePhone);
            gbHR.Controls.Add(cbSupervisor);
            gbHR.Controls.Add(lblSupervisor);
            gbHR.Controls.Add(cbGroup);
            gbHR.Controls.Add(lblGroup);
            gbHR.Controls.Add(cbDepartment);
            gbHR.Controls.Add(lblDepartment);
            gbHR.Controls.Add(tbBadge);
            gbHR.Controls.Add(lblBadgeNumber);
            gbHR.Location = new System.Drawing.Point(10, 10);
            gbHR.Name = "gbHR";
            gbHR.Size = new System.Drawing.Size(167, 264);
            gbHR.TabIndex = 0;
            gbHR.TabStop = false;
            gbHR.Text = "** HR Information";
            // 
            // tbOfficePhone
            // 
            tbOfficePhone.Location = new System.Drawing.Point(8, 232);
            tbOfficePhone.MaxLength = 15;
            tbOfficePhone.Name = "tbOfficePhone";
            tbOfficePhone.Size = new System.Drawing.Size(153, 20);
            tbOfficePhone.TabIndex = 9;
            tbOfficePhone.TextChanged += new System.EventHandler(tbOfficePhone_TextChanged);
            // 
            // lblOfficePhone
            // 
            lblOfficePhone.AutoSize = true;
            lblOfficePhone.Location = new System.Drawing.Point(8, 216);
            lblOfficePhone.Name = "lblOfficePhone";
            lblOfficePhone.Size = new System.Drawing.Size(77, 13);
            lblOfficePhone.TabIndex = 8;
            lblOfficePhone.Text = "**Office Phone";
            // 
            // cbSupervisor
            // 
            cbSupervisor.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSupervisor.Location = new System.Drawing.Point(8, 184);
            cbSupervisor.Name = "cbSupervisor";
            cbSupervisor.Size = new System.Drawing.Size(153, 21);
            cbSupervisor.TabIndex = 7;
            cbSupervisor.SelectedIndexChanged += new System.EventHandler(cbSupervisor_SelectedIndexChanged);
            // 
            // lblSupervisor
            // 
            lblSupervisor.AutoSize = true;
            lblSupervisor.Location = new System.Drawing.Point(8, 168);
            lblSupervisor.Name = "lblSupervisor";
            lblSupervisor.Size = new System.Drawing.Size(65, 13);
            lblSupervisor.TabIndex = 6;
            lblSupervisor.Text = "**Supervisor";
            // 
            // cbGroup
            // 
            cbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            cbGroup.Location = new System.Drawing.Point(8, 136);
            cbGroup.Name = "cbGroup";
            cbGroup.Size = new System.Drawing.Size(153, 21);
            cbGroup.TabIndex = 5;
            cbGroup.SelectedIndexChanged += new System.EventHandler(cbGroup_SelectedIndexChanged);
            // 
            // lblGroup
            // 
            lblGroup.AutoSize = true;
            lblGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblGroup.Location = new System.Drawing.Point(8, 120);
            lblGroup.Name = "lblGroup";
            lblGroup.Size = new System.Drawing.Size(55, 13);
            lblGroup.TabIndex = 4;
            lblGroup.Text = "**Group:";
            // 
            // cbDepartment
            // 
            cbDepartment.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            cbDepartment.AutoCompleteSource = AutoCompleteSource.ListItems;
            cbDepartment.DropDownStyle = ComboBoxStyle.DropDownList;
            cbDepartment.Location = new System.Drawing.Point(8, 88);
            cbDepartment.Name = "cbDepartment";
            cbDepartment.Size = new System.Drawing.Size(153, 21);
            cbDepartment.TabIndex = 3;
            cbDepartment.SelectedIndexChanged += new System.EventHandler(cbDepartment_SelectedIndexChanged);
            // 
            // lblDepartment
            // 
            lblDepartment.AutoSize = true;
            lblDepartment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblDepartment.Location = new System.Drawing.Point(8, 72);
            lblDepartment.Name = "lblDepartment";
            lblDepartment.Size = new System.Drawing.Size(86, 13);
            lblDepartment.TabIndex = 2;
            lblDepartment.Text = "**Department:";
            // 
            // tbBadge
            // 
            tbBadge.Location = new System.Drawing.Point(8, 40);
            tbBadge.MaxLength = 20;
            tbBadge.Name = "tbBadge";
            tbBadge.Size = new System.Drawing.Size(153, 20);
            tbBadge.TabIndex = 1;
            tbBadge.TextChanged += new System.EventHandler(tbBadge_TextChanged);
            tbBadge.KeyDown += new System.Windows.Forms.KeyEventHandler(tbBadge_KeyDown);
            // 
            // lblBadgeNumber
            // 
            lblBadgeNumber.AutoSize = true;
            lblBadgeNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblBadgeNumber.Location = new System.Drawing.Point(8, 24);
            lblBadgeNumber.Name = "lblBadgeNumber";
            lblBadgeNumber.Size = new System.Drawing.Size(104, 13);
            lblBadgeNumber.TabIndex = 0;
            lblBadgeNumber.Text = "**Badge Number:";
            // 
            // gbStatus
            // 
            gbStatus.Controls.Add(rbLeave);
            gbStatus.Controls.Add(rbInactive);
            gbStatus.Controls.Add(rbActive);
            gbStatus.Location = new System.Drawing.Point(334, 10);
            gbStatus.Name = "gbStatus";
            gbStatus.Size = new System.Drawing.Size(123, 168);
            gbStatus.TabIndex = 2;
            gbStatus.TabStop = false;
            gbStatus.Text = "**Status";
            // 
            // rbLeave
            // 
            rbLeave.AutoSize = true;
            rbLeave.Location = new System.Drawing.Point(16, 106);
            rbLeave.Name = "rbLeave";
            rbLeave.Size = new System.Drawing.Size(63, 17);
            rbLeave.TabIndex = 2;
            rbLeave.Text = "**Leave";
            rbLeave.CheckedChanged += new System.EventHandler(rbLeave_CheckedChanged);
            // 
            // rbInactive
            // 
            rbInactive.AutoSize = true;
            rbInactive.Location = new System.Drawing.Point(16, 66);
            rbInactive.Name = "rbInactive";
            rbInactive.Size = new System.Drawing.Size(71, 17);
            rbInactive.TabIndex = 1;
            rbInactive.Text = "**Inactive";
            rbInactive.CheckedChanged += new System.EventHandler(rbInactive_CheckedChanged);
            // 
            // rbActive
            // 
            rbActive.AutoSize = true;
            rbActive.Location = new System.Drawing.Point(16, 26);
            rbActive.Name = "rbActive";
            rbActive.Size = new System.Drawing.Size(63, 17);
            rbActive.TabIndex = 0;
            rbActive.Text = "**Active";
            rbActive.CheckedChanged += new System.EventHandler(rbActive_CheckedChanged);
            // 
            // tabSecurity
            // 
            tabSecurity.Controls.Add(lblClearPrints);
            tabSecurity.Controls.Add(btnClearPrints);
            tabSecurity.Controls.Add(gbTimeCard);
            tabSecurity.Controls.Add(cbNeverExport);
            tabSecurity.Controls.Add(cbAllow);
            tabSecurity.Controls.Add(gbLogin);
            tabSecurity.Location = new System.Drawing.Point(4, 22);
            tabSecurity.Name = "tabSecurity";
            tabSecurity.Size = new System.Drawing.Size(465, 392);
            tabSecurity.TabIndex = 4;
            tabSecurity.Text = "Security";
            tabSecurity.UseVisualStyleBackColor = true;
            tabSecurity.Click += new System.EventHandler(tabSecurity_Click);
            // 
            // lblClearPrints
            // 
            lblClearPrints.Location = new System.Drawing.Point(96, 307);
            lblClearPrints.Name = "lblClearPrints";
            lblClearPrints.Size = new System.Drawing.Size(298, 22);
            lblClearPrints.TabIndex = 5;
            lblClearPrints.Text = "Click to clear all fingerprints for this employee.";
            // 
            // btnClearPrints
            // 
            btnClearPrints.Location = new System.Drawing.Point(10, 302);
            btnClearPrints.Name = "btnClearPrints";
            btnClearPrints.Size = new System.Drawing.Size(75, 23);
            btnClearPrints.TabIndex = 4;
            btnClearPrints.Text = "Clear Prints";
            btnClearPrints.UseVisualStyleBackColor = true;
            btnClearPrints.Click += new System.EventHandler(btnClearPrints_Click);
            // 
            // gbTimeCard
            // 
            gbTimeCard.Controls.Add(cbOvertimeApproval);
            gbTimeCard.Controls.Add(cbManagerApproval);
            gbTimeCard.Controls.Add(cbEmployeeApproval);
            gbTimeCard.Location = new System.Drawing.Point(10, 142);
            gbTimeCard.Name = "gbTimeCard";
            gbTimeCard.Size = new System.Drawing.Size(447, 100);
            gbTimeCard.TabIndex = 1;
            gbTimeCard.TabStop = false;
            gbTimeCard.Text = "Weekly Time Card Requires";
            // 
            // cbOvertimeApproval
            // 
            cbOvertimeApproval.AutoSize = true;
            cbOvertimeApproval.Location = new System.Drawing.Point(32, 73);
            cbOvertimeApproval.Name = "cbOvertimeApproval";
            cbOvertimeApproval.Size = new System.Drawing.Size(234, 17);
            cbOvertimeApproval.TabIndex = 2;
            cbOvertimeApproval.Text = "Approval Required Only If There Is Overtime";
            cbOvertimeApproval.UseVisualStyleBackColor = true;
            cbOvertimeApproval.CheckedChanged += new System.EventHandler(cbOvertimeApproval_CheckedChanged);
            // 
            // cbManagerApproval
            // 
            cbManagerApproval.AutoSize = true;
            cbManagerApproval.Location = new System.Drawing.Point(11, 49);
            cbManagerApproval.Name = "cbManagerApproval";
            cbManagerApproval.Size = new System.Drawing.Size(113, 17);
            cbManagerApproval.TabIndex = 1;
            cbManagerApproval.Text = "Manager Approval";
            cbManagerApproval.UseVisualStyleBackColor = true;
            cbManagerApproval.CheckedChanged += new System.EventHandler(cbManagerApproval_CheckedChanged);
            // 
            // cbEmployeeApproval
            // 
            cbEmployeeApproval.AutoSize = true;
            cbEmployeeApproval.Location = new System.Drawing.Point(11, 24);
            cbEmployeeApproval.Name = "cbEmployeeApproval";
            cbEmployeeApproval.Size = new System.Drawing.Size(117, 17);
            cbEmployeeApproval.TabIndex = 0;
            cbEmployeeApproval.Text = "Employee Approval";
            cbEmployeeApproval.UseVisualStyleBackColor = true;
            cbEmployeeApproval.CheckedChanged += new System.EventHandler(cbEmployeeApproval_CheckedChanged);
            // 
            // cbNeverExport
            // 
            cbNeverExport.AutoSize = true;
            cbNeverExport.Location = new System.Drawing.Point(10, 279);
            cbNeverExport.Name = "cbNeverExport";
            cbNeverExport.Size = new System.Drawing.Size(122, 17);
            cbNeverExport.TabIndex = 3;
            cbNeverExport.Text = "Never Export Payroll";
            cbNeverExport.CheckedChanged += new System.EventHandler(cbNeverExport_CheckedChanged);
            // 
            // cbAllow
            // 
            cbAllow.AutoSize = true;
            cbAllow.Location = new System.Drawing.Point(10, 256);
            cbAllow.Name = "cbAllow";
            cbAllow.Size = new System.Drawing.Size(262, 17);
            cbAllow.TabIndex = 2;
            cbAllow.Text = "Allow Punches From PCPunch or CyvaVik Web";
            cbAllow.CheckedChanged += new System.EventHandler(cbAllow_CheckedChanged);
            // 
            // gbLogin
            // 
            gbLogin.Controls.Add(cbSecurity);
            gbLogin.Controls.Add(tbVerify);
            gbLogin.Controls.Add(lblVerifyPassword);
            gbLogin.Controls.Add(tbPassword);
            gbLogin.Controls.Add(lblPassword);
            gbLogin.Controls.Add(lblUserSecurity);
            gbLogin.Controls.Add(tbUserID);
            gbLogin.Controls.Add(lblUserID);
            gbLogin.Location = new System.Drawing.Point(10, 10);
            gbLogin.Name = "gbLogin";
            gbLogin.Size = new System.Drawing.Size(447, 126);
            gbLogin.TabIndex = 0;
            gbLogin.TabStop = false;
            gbLogin.Text = "**Login";
            // 
            // cbSecurity
            // 
            cbSecurity.DropDownStyle = ComboBoxStyle.DropDownList;
            cbSecurity.Location = new System.Drawing.Point(224, 40);
            cbSecurity.Name = "cbSecurity";
            cbSecurity.Size = new System.Drawing.Size(160, 21);
            cbSecurity.TabIndex = 3;
            cbSecurity.SelectedIndexChanged += new System.EventHandler(cbSecurity_SelectedIndexChanged);
            // 
            // tbVerify
            // 
            tbVerify.Location = new System.Drawing.Point(224, 84);
            tbVerify.MaxLength = 20;
            tbVerify.Name = "tbVerify";
            tbVerify.PasswordChar = '*';
            tbVerify.Size = new System.Drawing.Size(160, 20);
            tbVerify.TabIndex = 7;
            tbVerify.TextChanged += new System.EventHandler(tbVerify_TextChanged);
            // 
            // lblVerifyPassword
            // 
            lblVerifyPassword.AutoSize = true;
            lblVerifyPassword.Location = new System.Drawing.Point(224, 68);
            lblVerifyPassword.Name = "lblVerifyPassword";
            lblVerifyPassword.Size = new System.Drawing.Size(90, 13);
            lblVerifyPassword.TabIndex = 6;
            lblVerifyPassword.Text = "**Verify Password";
            // 
            // tbPassword
            // 
            tbPassword.Location = new System.Drawing.Point(8, 84);
            tbPassword.MaxLength = 20;
            tbPassword.Name = "tbPassword";
            tbPassword.PasswordChar = '*';
            tbPassword.Size = new System.Drawing.Size(160, 20);
            tbPassword.TabIndex = 5;
            tbPassword.TextChanged += new System.EventHandler(tbPassword_TextChanged);
            // 
            // lblPassword
            // 
            lblPassword.AutoSize = true;
            lblPassword.Location = new System.Drawing.Point(8, 68);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new System.Drawing.Size(61, 13);
            lblPassword.TabIndex = 4;
            lblPassword.Text = "**Password";
            // 
            // lblUserSecurity
            // 
            lblUserSecurity.AutoSize = true;
            lblUserSecurity.Location = new System.Drawing.Point(224, 24);
            lblUserSecurity.Name = "lblUserSecurity";
            lblUserSecurity.Size = new System.Drawing.Size(82, 13);
            lblUserSecurity.TabIndex = 2;
            lblUserSecurity.Text = "**Security Level";
            // 
            // tbUserID
            // 
            tbUserID.Location = new System.Drawing.Point(8, 40);
            tbUserID.MaxLength = 20;
            tbUserID.Name = "tbUserID";
            tbUserID.Size = new System.Drawing.Size(160, 20);
            tbUserID.TabIndex = 1;
            tbUserID.TextChanged += new System.EventHandler(tbUserID_TextChanged);
            // 
            // lblUserID
            // 
            lblUserID.AutoSize = true;
            lblUserID.Location = new System.Drawing.Point(8, 24);
            lblUserID.Name = "lblUserID";
            lblUserID.Size = new System.Drawing.Size(43, 13);
            lblUserID.TabIndex = 0;
            lblUserID.Text = "**Name";
            // 
            // tabClocks
            // 
            tabClocks.Controls.Add(gbxClockSettingsBottom);
            tabClocks.Controls.Add(gbxClockSettingsTop);
            tabClocks.Location = new System.Drawing.Point(4, 22);
            tabClocks.Name = "tabClocks";
            tabClocks.Padding = new Padding(3);
            tabClocks.Size = new System.Drawing.Size(465, 392);
            tabClocks.TabIndex = 5;
            tabClocks.Text = "**Clock";
            tabClocks.UseVisualStyleBackColor = true;
            // 
            // gbxClockSettingsBottom
            // 
            gbxClockSettingsBottom.Controls.Add(ckboxUpload);
            gbxClockSettingsBottom.Controls.Add(lblNoZkClock);
            gbxClockSettingsBottom.Controls.Add(gridEXselectClocks);
            gbxClockSettingsBottom.Location = new System.Drawing.Point(10, 139);
            gbxClockSettingsBottom.Name = "gbxClockSettingsBottom";
            gbxClockSettingsBottom.Size = new System.Drawing.Size(447, 247);
            gbxClockSettingsBottom.TabIndex = 1;
            gbxClockSettingsBottom.TabStop = false;
            gbxClockSettingsBottom.Text = "**Select the clocks you want this employee data sent to";
            // 
            // ckboxUpload
            // 
            ckboxUpload.AutoSize = true;
            ckboxUpload.Location = new System.Drawing.Point(18, 219);
            ckboxUpload.Name = "ckboxUpload";
            ckboxUpload.Size = new System.Drawing.Size(115, 17);
            ckboxUpload.TabIndex = 15;
            ckboxUpload.Text = "**Upload to Clocks";
            ckboxUpload.UseVisualStyleBackColor = true;
            ckboxUpload.CheckedChanged += new System.EventHandler(ckboxUpload_CheckedChanged);
            // 
            // lblNoZkClock
            // 
            lblNoZkClock.AutoSize = true;
            lblNoZkClock.Location = new System.Drawing.Point(32, 28);
            lblNoZkClock.Name = "lblNoZkClock";
            lblNoZkClock.Size = new System.Drawing.Size(142, 13);
            lblNoZkClock.TabIndex = 14;
            lblNoZkClock.Text = "**No Biometric clocks found.";
            lblNoZkClock.Visible = false;
            // 
            // gridEXselectClocks
            // 
            gridEXselectClocks.AllowColumnDrag = false;
            gridEXselectClocks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            gridEXselectClocks.BackColor = System.Drawing.SystemColors.ControlDark;
            gridEXselectClocks.ColumnAutoResize = true;
            gridEXselectClocks.EnableFilter = false;
            gridEXselectClocks.EnableGrouping = false;
            gridEXselectClocks.GroupByBoxVisible = false;
            gridEXselectClocks.KeepRowSettings = true;
            gridEXselectClocks.Location = new System.Drawing.Point(18, 24);
            gridEXselectClocks.Name = "gridEXselectClocks";
            gridEXselectClocks.PageText = "Page";
            gridEXselectClocks.ReportTitle = "";
            gridEXselectClocks.Size = new System.Drawing.Size(404, 186);
            gridEXselectClocks.TabIndex = 7;
            gridEXselectClocks.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            gridEXselectClocks.RowCheckStateChanged += new Janus.Windows.GridEX.RowCheckStateChangeEventHandler(gridEXselectClocks_RowCheckStateChanged);
            gridEXselectClocks.EditingCell += new Janus.Windows.GridEX.EditingCellEventHandler(gridEXselectClocks_EditingCell);
            // 
            // gbxClockSettingsTop
            // 
            gbxClockSettingsTop.Controls.Add(cboxEnroll);
            gbxClockSettingsTop.Controls.Add(ckboxEnroll);
            gbxClockSettingsTop.Controls.Add(cboxClockSecurity);
            gbxClockSettingsTop.Controls.Add(txtClockVerifyPassword);
            gbxClockSettingsTop.Controls.Add(txtClockPassword);
            gbxClockSettingsTop.Controls.Add(txtClockName);
            gbxClockSettingsTop.Controls.Add(lblClockVerifyPassword);
            gbxClockSettingsTop.Controls.Add(lblClockSecurity);
            gbxClockSettingsTop.Controls.Add(lblClockPassword);
            gbxClockSettingsTop.Controls.Add(lblClockName);
            gbxClockSettingsTop.Location = new System.Drawing.Point(10, 10);
            gbxClockSettingsTop.Name = "gbxClockSettingsTop";
            gbxClockSettingsTop.Size = new System.Drawing.Size(447, 123);
            gbxClockSettingsTop.TabIndex = 0;
            gbxClockSettingsTop.TabStop = false;
            gbxClockSettingsTop.Text = "**Screen/Clock Settings";
            // 
            // cboxEnroll
            // 
            cboxEnroll.Enabled = false;
            cboxEnroll.FormattingEnabled = true;
            cboxEnroll.Location = new System.Drawing.Point(256, 88);
            cboxEnroll.Name = "cboxEnroll";
            cboxEnroll.Size = new System.Drawing.Size(185, 21);
            cboxEnroll.TabIndex = 6;
            cboxEnroll.SelectedIndexChanged += new System.EventHandler(cboxEnroll_SelectedIndexChanged);
            // 
            // ckboxEnroll
            // 
            ckboxEnroll.AutoSize = true;
            ckboxEnroll.Location = new System.Drawing.Point(18, 90);
            ckboxEnroll.Name = "ckboxEnroll";
            ckboxEnroll.Size = new System.Drawing.Size(198, 17);
            ckboxEnroll.TabIndex = 5;
            ckboxEnroll.Text = "**Download Fingerprint(s) from Clock";
            ckboxEnroll.UseVisualStyleBackColor = true;
            ckboxEnroll.CheckedChanged += new System.EventHandler(ckboxEnroll_CheckedChanged);
            // 
            // cboxClockSecurity
            // 
            cboxClockSecurity.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxClockSecurity.FormattingEnabled = true;
            cboxClockSecurity.Location = new System.Drawing.Point(328, 30);
            cboxClockSecurity.Name = "cboxClockSecurity";
            cboxClockSecurity.Size = new System.Drawing.Size(113, 21);
            cboxClockSecurity.TabIndex = 2;
            cboxClockSecurity.SelectedIndexChanged += new System.EventHandler(cboxClockSecurity_SelectedIndexChanged);
            // 
            // txtClockVerifyPassword
            // 
            txtClockVerifyPassword.Location = new System.Drawing.Point(328, 59);
            txtClockVerifyPassword.MaxLength = 5;
            txtClockVerifyPassword.Name = "txtClockVerifyPassword";
            txtClockVerifyPassword.PasswordChar = '*';
            txtClockVerifyPassword.ShortcutsEnabled = false;
            txtClockVerifyPassword.Size = new System.Drawing.Size(113, 20);
            txtClockVerifyPassword.TabIndex = 4;
            txtClockVerifyPassword.TextChanged += new System.EventHandler(txtClockVerifyPassword_TextChanged);
            txtClockVerifyPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtClockVerifyPassword_KeyPress);
            // 
            // txtClockPassword
            // 
            txtClockPassword.Location = new System.Drawing.Point(86, 59);
            txtClockPassword.MaxLength = 5;
            txtClockPassword.Name = "txtClockPassword";
            txtClockPassword.PasswordChar = '*';
            txtClockPassword.ShortcutsEnabled = false;
            txtClockPassword.Size = new System.Drawing.Size(100, 20);
            txtClockPassword.TabIndex = 3;
            txtClockPassword.TextChanged += new System.EventHandler(txtClockPassword_TextChanged);
            txtClockPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtClockVerifyPassword_KeyPress);
            // 
            // txtClockName
            // 
            txtClockName.Location = new System.Drawing.Point(86, 31);
            txtClockName.MaxLength = 14;
            txtClockName.Name = "txtClockName";
            txtClockName.Size = new System.Drawing.Size(100, 20);
            txtClockName.TabIndex = 1;
            txtClockName.TextChanged += new System.EventHandler(txtClockName_TextChanged);
            // 
            // lblClockVerifyPassword
            // 
            lblClockVerifyPassword.AutoSize = true;
            lblClockVerifyPassword.Location = new System.Drawing.Point(231, 66);
            lblClockVerifyPassword.Name = "lblClockVerifyPassword";
            lblClockVerifyPassword.Size = new System.Drawing.Size(93, 13);
            lblClockVerifyPassword.TabIndex = 3;
            lblClockVerifyPassword.Text = "**Verify Password:";
            // 
            // lblClockSecurity
            // 
            lblClockSecurity.AutoSize = true;
            lblClockSecurity.Location = new System.Drawing.Point(231, 34);
            lblClockSecurity.Name = "lblClockSecurity";
            lblClockSecurity.Size = new System.Drawing.Size(56, 13);
            lblClockSecurity.TabIndex = 2;
            lblClockSecurity.Text = "**Security:";
            // 
            // lblClockPassword
            // 
            lblClockPassword.AutoSize = true;
            lblClockPassword.Location = new System.Drawing.Point(15, 66);
            lblClockPassword.Name = "lblClockPassword";
            lblClockPassword.Size = new System.Drawing.Size(64, 13);
            lblClockPassword.TabIndex = 1;
            lblClockPassword.Text = "**Password:";
            // 
            // lblClockName
            // 
            lblClockName.AutoSize = true;
            lblClockName.Location = new System.Drawing.Point(15, 34);
            lblClockName.Name = "lblClockName";
            lblClockName.Size = new System.Drawing.Size(46, 13);
            lblClockName.TabIndex = 0;
            lblClockName.Text = "**Name:";
            // 
            // tabPersonal
            // 
            tabPersonal.Controls.Add(gbContact);
            tabPersonal.Controls.Add(gbDemo);
            tabPersonal.Controls.Add(lblSSN);
            tabPersonal.Controls.Add(tbSSN);
            tabPersonal.Location = new System.Drawing.Point(4, 22);
            tabPersonal.Name = "tabPersonal";
            tabPersonal.Size = new System.Drawing.Size(465, 392);
            tabPersonal.TabIndex = 1;
            tabPersonal.Text = "**Personal";
            tabPersonal.UseVisualStyleBackColor = true;
            // 
            // gbContact
            // 
            gbContact.Controls.Add(tbCountry);
            gbContact.Controls.Add(lblCountry);
            gbContact.Controls.Add(tbEmail);
            gbContact.Controls.Add(tbPhone);
            gbContact.Controls.Add(tbZip);
            gbContact.Controls.Add(tbState);
            gbContact.Controls.Add(tbCity);
            gbContact.Controls.Add(lblEMail);
            gbContact.Controls.Add(lblPhone);
            gbContact.Controls.Add(lblZip);
            gbContact.Controls.Add(lblState);
            gbContact.Controls.Add(lblCity);
            gbContact.Controls.Add(tbAddress2);
            gbContact.Controls.Add(tbAddress1);
            gbContact.Controls.Add(lblAddress);
            gbContact.Location = new System.Drawing.Point(8, 56);
            gbContact.Name = "gbContact";
            gbContact.Size = new System.Drawing.Size(280, 320);
            gbContact.TabIndex = 2;
            gbContact.TabStop = false;
            gbContact.Text = "**Contact Information";
            // 
            // tbCountry
            // 
            tbCountry.Location = new System.Drawing.Point(8, 195);
            tbCountry.MaxLength = 40;
            tbCountry.Name = "tbCountry";
            tbCountry.Size = new System.Drawing.Size(264, 20);
            tbCountry.TabIndex = 9;
            // 
            // lblCountry
            // 
            lblCountry.AutoSize = true;
            lblCountry.Location = new System.Drawing.Point(8, 178);
            lblCountry.Name = "lblCountry";
            lblCountry.Size = new System.Drawing.Size(51, 13);
            lblCountry.TabIndex = 8;
            lblCountry.Text = "**Country";
            // 
            // tbEmail
            // 
            tbEmail.Location = new System.Drawing.Point(8, 283);
            tbEmail.MaxLength = 50;
            tbEmail.Name = "tbEmail";
            tbEmail.Size = new System.Drawing.Size(264, 20);
            tbEmail.TabIndex = 13;
            tbEmail.TextChanged += new System.EventHandler(tbEmail_TextChanged);
            // 
            // tbPhone
            // 
            tbPhone.Location = new System.Drawing.Point(8, 237);
            tbPhone.MaxLength = 20;
            tbPhone.Name = "tbPhone";
            tbPhone.Size = new System.Drawing.Size(264, 20);
            tbPhone.TabIndex = 11;
            tbPhone.TextChanged += new System.EventHandler(tbPhone_TextChanged);
            // 
            // tbZip
            // 
            tbZip.Location = new System.Drawing.Point(144, 152);
            tbZip.MaxLength = 10;
            tbZip.Name = "tbZip";
            tbZip.Size = new System.Drawing.Size(128, 20);
            tbZip.TabIndex = 7;
            tbZip.TextChanged += new System.EventHandler(tbZip_TextChanged);
            // 
            // tbState
            // 
            tbState.Location = new System.Drawing.Point(8, 152);
            tbState.MaxLength = 4;
            tbState.Name = "tbState";
            tbState.Size = new System.Drawing.Size(128, 20);
            tbState.TabIndex = 5;
            tbState.TextChanged += new System.EventHandler(tbState_TextChanged);
            // 
            // tbCity
            // 
            tbCity.Location = new System.Drawing.Point(8, 107);
            tbCity.MaxLength = 20;
            tbCity.Name = "tbCity";
            tbCity.Size = new System.Drawing.Size(264, 20);
            tbCity.TabIndex = 3;
            tbCity.TextChanged += new System.EventHandler(tbCity_TextChanged);
            // 
            // lblEMail
            // 
            lblEMail.AutoSize = true;
            lblEMail.Location = new System.Drawing.Point(8, 266);
            lblEMail.Name = "lblEMail";
            lblEMail.Size = new System.Drawing.Size(84, 13);
            lblEMail.TabIndex = 12;
            lblEMail.Text = "**e-Mail Address";
            // 
            // lblPhone
            // 
            lblPhone.AutoSize = true;
            lblPhone.Location = new System.Drawing.Point(8, 220);
            lblPhone.Name = "lblPhone";
            lblPhone.Size = new System.Drawing.Size(46, 13);
            lblPhone.TabIndex = 10;
            lblPhone.Text = "**Phone";
            // 
            // lblZip
            // 
            lblZip.AutoSize = true;
            lblZip.Location = new System.Drawing.Point(144, 135);
            lblZip.Name = "lblZip";
            lblZip.Size = new System.Drawing.Size(98, 13);
            lblZip.TabIndex = 6;
            lblZip.Text = "**Zip / Postal Code";
            // 
            // lblState
            // 
            lblState.AutoSize = true;
            lblState.Location = new System.Drawing.Point(8, 135);
            lblState.Name = "lblState";
            lblState.Size = new System.Drawing.Size(93, 13);
            lblState.TabIndex = 4;
            lblState.Text = "**State / Province";
            // 
            // lblCity
            // 
            lblCity.AutoSize = true;
            lblCity.Location = new System.Drawing.Point(8, 90);
            lblCity.Name = "lblCity";
            lblCity.Size = new System.Drawing.Size(32, 13);
            lblCity.TabIndex = 2;
            lblCity.Text = "**City";
            // 
            // tbAddress2
            // 
            tbAddress2.Location = new System.Drawing.Point(8, 62);
            tbAddress2.MaxLength = 40;
            tbAddress2.Name = "tbAddress2";
            tbAddress2.Size = new System.Drawing.Size(264, 20);
            tbAddress2.TabIndex = 1;
            tbAddress2.TextChanged += new System.EventHandler(tbAddress2_TextChanged);
            // 
            // tbAddress1
            // 
            tbAddress1.Location = new System.Drawing.Point(8, 38);
            tbAddress1.MaxLength = 40;
            tbAddress1.Name = "tbAddress1";
            tbAddress1.Size = new System.Drawing.Size(264, 20);
            tbAddress1.TabIndex = 0;
            tbAddress1.TextChanged += new System.EventHandler(tbAddress1_TextChanged);
            // 
            // lblAddress
            // 
            lblAddress.AutoSize = true;
            lblAddress.Location = new System.Drawing.Point(8, 21);
            lblAddress.Name = "lblAddress";
            lblAddress.Size = new System.Drawing.Size(53, 13);
            lblAddress.TabIndex = 0;
            lblAddress.Text = "**Address";
            // 
            // gbDemo
            // 
            gbDemo.Controls.Add(dtBirthDate);
            gbDemo.Controls.Add(lblBirthDate);
            gbDemo.Controls.Add(lblGender);
            gbDemo.Controls.Add(lblRace);
            gbDemo.Location = new System.Drawing.Point(296, 8);
            gbDemo.Name = "gbDemo";
            gbDemo.Size = new System.Drawing.Size(161, 368);
            gbDemo.TabIndex = 3;
            gbDemo.TabStop = false;
            gbDemo.Text = "**Demographics";
            // 
            // dtBirthDate
            // 
            dtBirthDate.Location = new System.Drawing.Point(8, 39);
            dtBirthDate.MaximumSize = new System.Drawing.Size(0, 20);
            dtBirthDate.MinimumSize = new System.Drawing.Size(75, 20);
            dtBirthDate.Name = "dtBirthDate";
            dtBirthDate.Size = new System.Drawing.Size(147, 20);
            dtBirthDate.TabIndex = 1;
            dtBirthDate.Value = new System.DateTime(((long)(0)));
            dtBirthDate.ValueChanged += new WtDateTimePicker.ChangedHandler(dtBirthDate_ValueChanged);
            dtBirthDate.Load += new System.EventHandler(dtBirthDate_Load);
            // 
            // lblBirthDate
            // 
            lblBirthDate.AutoSize = true;
            lblBirthDate.Location = new System.Drawing.Point(8, 22);
            lblBirthDate.Name = "lblBirthDate";
            lblBirthDate.Size = new System.Drawing.Size(62, 13);
            lblBirthDate.TabIndex = 0;
            lblBirthDate.Text = "**Birth Date";
            // 
            // lblGender
            // 
            lblGender.Controls.Add(rbFemale);
            lblGender.Controls.Add(rbMale);
            lblGender.Location = new System.Drawing.Point(8, 64);
            lblGender.Name = "lblGender";
            lblGender.Size = new System.Drawing.Size(147, 72);
            lblGender.TabIndex = 2;
            lblGender.TabStop = false;
            lblGender.Text = "**Gender";
            // 
            // rbFemale
            // 
            rbFemale.AutoSize = true;
            rbFemale.Location = new System.Drawing.Point(8, 48);
            rbFemale.Name = "rbFemale";
            rbFemale.Size = new System.Drawing.Size(67, 17);
            rbFemale.TabIndex = 1;
            rbFemale.Text = "**Female";
            rbFemale.CheckedChanged += new System.EventHandler(rbFemale_CheckedChanged);
            // 
            // rbMale
            // 
            rbMale.AutoSize = true;
            rbMale.Location = new System.Drawing.Point(8, 24);
            rbMale.Name = "rbMale";
            rbMale.Size = new System.Drawing.Size(56, 17);
            rbMale.TabIndex = 0;
            rbMale.Text = "**Male";
            rbMale.CheckedChanged += new System.EventHandler(rbMale_CheckedChanged);
            // 
            // lblRace
            // 
            lblRace.Controls.Add(rbAlaskan);
            lblRace.Controls.Add(rbRaceOther);
            lblRace.Controls.Add(rbRaceIslander);
            lblRace.Controls.Add(rbRaceAsian);
            lblRace.Controls.Add(rbRaceIndian);
            lblRace.Controls.Add(rbRaceHispanic);
            lblRace.Controls.Add(rbRaceBlack);
            lblRace.Controls.Add(rbRaceWhite);
            lblRace.Location = new System.Drawing.Point(8, 144);
            lblRace.Name = "lblRace";
            lblRace.Size = new System.Drawing.Size(147, 216);
            lblRace.TabIndex = 3;
            lblRace.TabStop = false;
            lblRace.Text = "**Race";
            // 
            // rbAlaskan
            // 
            rbAlaskan.AutoSize = true;
            rbAlaskan.Location = new System.Drawing.Point(8, 168);
            rbAlaskan.Name = "rbAlaskan";
            rbAlaskan.Size = new System.Drawing.Size(105, 17);
            rbAlaskan.TabIndex = 6;
            rbAlaskan.Text = "**Alaskan Native";
            rbAlaskan.CheckedChanged += new System.EventHandler(rbAlaskan_CheckedChanged);
            // 
            // rbRaceOther
            // 
            rbRaceOther.AutoSize = true;
            rbRaceOther.Location = new System.Drawing.Point(8, 192);
            rbRaceOther.Name = "rbRaceOther";
            rbRaceOther.Size = new System.Drawing.Size(59, 17);
            rbRaceOther.TabIndex = 7;
            rbRaceOther.Text = "**Other";
            rbRaceOther.CheckedChanged += new System.EventHandler(rbRaceOther_CheckedChanged);
            // 
            // rbRaceIslander
            // 
            rbRaceIslander.AutoSize = true;
            rbRaceIslander.Location = new System.Drawing.Point(8, 144);
            rbRaceIslander.Name = "rbRaceIslander";
            rbRaceIslander.Size = new System.Drawing.Size(105, 17);
            rbRaceIslander.TabIndex = 5;
            rbRaceIslander.Text = "**Pacific Islander";
            rbRaceIslander.CheckedChanged += new System.EventHandler(rbRaceIslander_CheckedChanged);
            // 
            // rbRaceAsian
            // 
            rbRaceAsian.AutoSize = true;
            rbRaceAsian.Location = new System.Drawing.Point(8, 120);
            rbRaceAsian.Name = "rbRaceAsian";
            rbRaceAsian.Size = new System.Drawing.Size(59, 17);
            rbRaceAsian.TabIndex = 4;
            rbRaceAsian.Text = "**Asian";
            rbRaceAsian.CheckedChanged += new System.EventHandler(rbRaceAsian_CheckedChanged);
            // 
            // rbRaceIndian
            // 
            rbRaceIndian.AutoSize = true;
            rbRaceIndian.Location = new System.Drawing.Point(8, 96);
            rbRaceIndian.Name = "rbRaceIndian";
            rbRaceIndian.Size = new System.Drawing.Size(109, 17);
            rbRaceIndian.TabIndex = 3;
            rbRaceIndian.Text = "**American Indian";
            rbRaceIndian.CheckedChanged += new System.EventHandler(rbRaceIndian_CheckedChanged);
            // 
            // rbRaceHispanic
            // 
            rbRaceHispanic.AutoSize = true;
            rbRaceHispanic.Location = new System.Drawing.Point(8, 72);
            rbRaceHispanic.Name = "rbRaceHispanic";
            rbRaceHispanic.Size = new System.Drawing.Size(74, 17);
            rbRaceHispanic.TabIndex = 2;
            rbRaceHispanic.Text = "**Hispanic";
            rbRaceHispanic.CheckedChanged += new System.EventHandler(rbRaceHispanic_CheckedChanged);
            // 
            // rbRaceBlack
            // 
            rbRaceBlack.AutoSize = true;
            rbRaceBlack.Location = new System.Drawing.Point(8, 48);
            rbRaceBlack.Name = "rbRaceBlack";
            rbRaceBlack.Size = new System.Drawing.Size(60, 17);
            rbRaceBlack.TabIndex = 1;
            rbRaceBlack.Text = "**Black";
            rbRaceBlack.CheckedChanged += new System.EventHandler(rbRaceBlack_CheckedChanged);
            // 
            // rbRaceWhite
            // 
            rbRaceWhite.AutoSize = true;
            rbRaceWhite.Location = new System.Drawing.Point(8, 24);
            rbRaceWhite.Name = "rbRaceWhite";
            rbRaceWhite.Size = new System.Drawing.Size(61, 17);
            rbRaceWhite.TabIndex = 0;
            rbRaceWhite.Text = "**White";
            rbRaceWhite.CheckedChanged += new System.EventHandler(rbRaceWhite_CheckedChanged);
            // 
            // lblSSN
            // 
            lblSSN.AutoSize = true;
            lblSSN.Location = new System.Drawing.Point(8, 8);
            lblSSN.Name = "lblSSN";
            lblSSN.Size = new System.Drawing.Size(99, 13);
            lblSSN.TabIndex = 0;
            lblSSN.Text = "**SSN / SIN / NIN:";
            // 
            // tbSSN
            // 
            tbSSN.Location = new System.Drawing.Point(8, 26);
            tbSSN.MaxLength = 11;
            tbSSN.Name = "tbSSN";
            tbSSN.Size = new System.Drawing.Size(120, 20);
            tbSSN.TabIndex = 1;
            tbSSN.TextChanged += new System.EventHandler(tbSSN_TextChanged);
            // 
            // tabPay
            // 
            tabPay.Controls.Add(groupBox1);
            tabPay.Controls.Add(gbType);
            tabPay.Controls.Add(gbClass);
            tabPay.Location = new System.Drawing.Point(4, 22);
            tabPay.Name = "tabPay";
            tabPay.Size = new System.Drawing.Size(465, 392);
            tabPay.TabIndex = 3;
            tabPay.Text = "**Pay";
            tabPay.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(btnRateDelete);
            groupBox1.Controls.Add(lvRateList);
            groupBox1.Controls.Add(btnNewRate);
            groupBox1.Location = new System.Drawing.Point(10, 176);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(447, 200);
            groupBox1.TabIndex = 1;
            groupBox1.TabStop = false;
            groupBox1.Text = "** Rate History";
            // 
            // btnRateDelete
            // 
            btnRateDelete.Location = new System.Drawing.Point(120, 168);
            btnRateDelete.Name = "btnRateDelete";
            btnRateDelete.Size = new System.Drawing.Size(96, 23);
            btnRateDelete.TabIndex = 1;
            btnRateDelete.Text = "**&Delete Rate";
            btnRateDelete.Click += new System.EventHandler(btnRateDelete_Click);
            // 
            // lvRateList
            // 
            lvRateList.AutoArrange = false;
            lvRateList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            colOrder,
            colDate,
            colRate});
            lvRateList.FullRowSelect = true;
            lvRateList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            lvRateList.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            new System.Windows.Forms.ListViewItem("")});
            lvRateList.Location = new System.Drawing.Point(8, 16);
            lvRateList.MultiSelect = false;
            lvRateList.Name = "lvRateList";
            lvRateList.Size = new System.Drawing.Size(435, 144);
            lvRateList.Sorting = System.Windows.Forms.SortOrder.Descending;
            lvRateList.TabIndex = 0;
            lvRateList.UseCompatibleStateImageBehavior = false;
            lvRateList.View = System.Windows.Forms.View.Details;
            lvRateList.SelectedIndexChanged += new System.EventHandler(lvRateList_SelectedIndexChanged);
            // 
            // colOrder
            // 
            colOrder.Text = "#";
            // 
            // colDate
            // 
            colDate.Text = "Effective Date";
            // 
            // colRate
            // 
            colRate.Text = "Rate";
            // 
            // btnNewRate
            // 
            btnNewRate.Location = new System.Drawing.Point(16, 168);
            btnNewRate.Name = "btnNewRate";
            btnNewRate.Size = new System.Drawing.Size(96, 23);
            btnNewRate.TabIndex = 0;
            btnNewRate.Text = "**New &Rate";
            btnNewRate.Click += new System.EventHandler(btnNewRate_Click);
            // 
            // gbType
            // 
            gbType.Controls.Add(rbPartTime);
            gbType.Controls.Add(rbFullTime);
            gbType.Location = new System.Drawing.Point(326, 8);
            gbType.Name = "gbType";
            gbType.Size = new System.Drawing.Size(131, 168);
            gbType.TabIndex = 2;
            gbType.TabStop = false;
            gbType.Text = "**Type";
            // 
            // rbPartTime
            // 
            rbPartTime.AutoSize = true;
            rbPartTime.Location = new System.Drawing.Point(19, 72);
            rbPartTime.Name = "rbPartTime";
            rbPartTime.Size = new System.Drawing.Size(78, 17);
            rbPartTime.TabIndex = 1;
            rbPartTime.Text = "**Part Time";
            rbPartTime.CheckedChanged += new System.EventHandler(rbPartTime_CheckedChanged_1);
            // 
            // rbFullTime
            // 
            rbFullTime.AutoSize = true;
            rbFullTime.Location = new System.Drawing.Point(19, 32);
            rbFullTime.Name = "rbFullTime";
            rbFullTime.Size = new System.Drawing.Size(75, 17);
            rbFullTime.TabIndex = 0;
            rbFullTime.Text = "**Full Time";
            rbFullTime.CheckedChanged += new System.EventHandler(rbFullTime_CheckedChanged_1);
            // 
            // gbClass
            // 
            gbClass.Controls.Add(label1);
            gbClass.Controls.Add(lblRateInfo);
            gbClass.Controls.Add(tbRateEffective);
            gbClass.Controls.Add(lblRateEffective);
            gbClass.Controls.Add(tbRate);
            gbClass.Controls.Add(lblRate);
            gbClass.Controls.Add(rbSalaried);
            gbClass.Controls.Add(rbHourly);
            gbClass.Location = new System.Drawing.Point(10, 10);
            gbClass.Name = "gbClass";
            gbClass.Size = new System.Drawing.Size(310, 166);
            gbClass.TabIndex = 0;
            gbClass.TabStop = false;
            gbClass.Text = "**Pay Class";
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(150, 88);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(126, 68);
            label1.TabIndex = 7;
            label1.Text = "The current effective rate or salary for new time is shown here.";
            // 
            // lblRateInfo
            // 
            lblRateInfo.Location = new System.Drawing.Point(97, 18);
            lblRateInfo.Name = "lblRateInfo";
            lblRateInfo.Size = new System.Drawing.Size(179, 67);
            lblRateInfo.TabIndex = 6;
            lblRateInfo.Text = "Enter the hourly rate for this employee using the New Rate button below to be able to calculate wages.";
            // 
            // tbRateEffective
            // 
            tbRateEffective.Location = new System.Drawing.Point(8, 136);
            tbRateEffective.Name = "tbRateEffective";
            tbRateEffective.ReadOnly = true;
            tbRateEffective.Size = new System.Drawing.Size(136, 20);
            tbRateEffective.TabIndex = 5;
            tbRateEffective.TabStop = false;
            // 
            // lblRateEffective
            // 
            lblRateEffective.AutoSize = true;
            lblRateEffective.Location = new System.Drawing.Point(8, 118);
            lblRateEffective.Name = "lblRateEffective";
            lblRateEffective.Size = new System.Drawing.Size(83, 13);
            lblRateEffective.TabIndex = 4;
            lblRateEffective.Text = "**Effective Date";
            // 
            // tbRate
            // 
            tbRate.Location = new System.Drawing.Point(8, 88);
            tbRate.Name = "tbRate";
            tbRate.ReadOnly = true;
            tbRate.Size = new System.Drawing.Size(136, 20);
            tbRate.TabIndex = 3;
            tbRate.TabStop = false;
            // 
            // lblRate
            // 
            lblRate.AutoSize = true;
            lblRate.Location = new System.Drawing.Point(8, 70);
            lblRate.Name = "lblRate";
            lblRate.Size = new System.Drawing.Size(71, 13);
            lblRate.TabIndex = 2;
            lblRate.Text = "**Hourly Rate";
            // 
            // rbSalaried
            // 
            rbSalaried.AutoSize = true;
            rbSalaried.Location = new System.Drawing.Point(8, 40);
            rbSalaried.Name = "rbSalaried";
            rbSalaried.Size = new System.Drawing.Size(71, 17);
            rbSalaried.TabIndex = 1;
            rbSalaried.Text = "**Salaried";
            rbSalaried.CheckedChanged += new System.EventHandler(rbSaleried_CheckedChanged);
            // 
            // rbHourly
            // 
            rbHourly.AutoSize = true;
            rbHourly.Location = new System.Drawing.Point(8, 16);
            rbHourly.Name = "rbHourly";
            rbHourly.Size = new System.Drawing.Size(63, 17);
            rbHourly.TabIndex = 0;
            rbHourly.Text = "**Hourly";
            rbHourly.CheckedChanged += new System.EventHandler(rbHourly_CheckedChanged);
            // 
            // tabNotes
            // 
            tabNotes.Controls.Add(gbEmergency);
            tabNotes.Controls.Add(gbNotes);
            tabNotes.Location = new System.Drawing.Point(4, 22);
            tabNotes.Name = "tabNotes";
            tabNotes.Size = new System.Drawing.Size(465, 392);
            tabNotes.TabIndex = 2;
            tabNotes.Text = "**Notes";
            tabNotes.UseVisualStyleBackColor = true;
            // 
            // gbEmergency
            // 
            gbEmergency.Controls.Add(tbContact);
            gbEmergency.Location = new System.Drawing.Point(10, 200);
            gbEmergency.Name = "gbEmergency";
            gbEmergency.Size = new System.Drawing.Size(447, 176);
            gbEmergency.TabIndex = 1;
            gbEmergency.TabStop = false;
            gbEmergency.Text = "**Emergency Contact Information";
            // 
            // tbContact
            // 
            tbContact.Location = new System.Drawing.Point(6, 19);
            tbContact.MaxLength = 255;
            tbContact.Name = "tbContact";
            tbContact.Size = new System.Drawing.Size(435, 151);
            tbContact.TabIndex = 0;
            tbContact.Text = "";
            tbContact.TextChanged += new System.EventHandler(tbContact_TextChanged);
            // 
            // gbNotes
            // 
            gbNotes.Controls.Add(btnAddNote);
            gbNotes.Controls.Add(lbNotes);
            gbNotes.Location = new System.Drawing.Point(10, 10);
            gbNotes.Name = "gbNotes";
            gbNotes.Size = new System.Drawing.Size(447, 184);
            gbNotes.TabIndex = 0;
            gbNotes.TabStop = false;
            gbNotes.Text = "**Notes:";
            // 
            // btnAddNote
            // 
            btnAddNote.Location = new System.Drawing.Point(16, 152);
            btnAddNote.Name = "btnAddNote";
            btnAddNote.Size = new System.Drawing.Size(75, 23);
            btnAddNote.TabIndex = 1;
            btnAddNote.Text = "**&Add Note";
            btnAddNote.Click += new System.EventHandler(btnAddNote_Click);
            // 
            // lbNotes
            // 
            lbNotes.HorizontalScrollbar = true;
            lbNotes.Location = new System.Drawing.Point(6, 19);
            lbNotes.Name = "lbNotes";
            lbNotes.Size = new System.Drawing.Size(435, 121);
            lbNotes.TabIndex = 0;
            // 
            // tbMiddle
            // 
            tbMiddle.Location = new System.Drawing.Point(430, 77);
            tbMiddle.MaxLength = 20;
            tbMiddle.Name = "tbMiddle";
            tbMiddle.Size = new System.Drawing.Size(32, 20);
            tbMiddle.TabIndex = 7;
            tbMiddle.TextChanged += new System.EventHandler(tbMiddle_TextChanged);
            // 
            // lblMiddle
            // 
            lblMiddle.AutoSize = true;
            lblMiddle.Location = new System.Drawing.Point(430, 60);
            lblMiddle.Name = "lblMiddle";
            lblMiddle.Size = new System.Drawing.Size(49, 13);
            lblMiddle.TabIndex = 6;
            lblMiddle.Text = "**Middle:";
            // 
            // tbFirstName
            // 
            tbFirstName.Location = new System.Drawing.Point(265, 77);
            tbFirstName.MaxLength = 20;
            tbFirstName.Name = "tbFirstName";
            tbFirstName.Size = new System.Drawing.Size(160, 20);
            tbFirstName.TabIndex = 5;
            tbFirstName.TextChanged += new System.EventHandler(tbFirstName_TextChanged);
            // 
            // lbFirstName
            // 
            lbFirstName.AutoSize = true;
            lbFirstName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lbFirstName.Location = new System.Drawing.Point(265, 60);
            lbFirstName.Name = "lbFirstName";
            lbFirstName.Size = new System.Drawing.Size(81, 13);
            lbFirstName.TabIndex = 4;
            lbFirstName.Text = "**First Name:";
            // 
            // tbLastName
            // 
            tbLastName.Location = new System.Drawing.Point(124, 77);
            tbLastName.MaxLength = 20;
            tbLastName.Name = "tbLastName";
            tbLastName.Size = new System.Drawing.Size(136, 20);
            tbLastName.TabIndex = 3;
            tbLastName.TextChanged += new System.EventHandler(tbLastName_TextChanged);
            // 
            // lblLastName
            // 
            lblLastName.AutoSize = true;
            lblLastName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblLastName.Location = new System.Drawing.Point(124, 60);
            lblLastName.Name = "lblLastName";
            lblLastName.Size = new System.Drawing.Size(81, 13);
            lblLastName.TabIndex = 2;
            lblLastName.Text = "**Last Name:";
            // 
            // tbEmployeeID
            // 
            tbEmployeeID.Location = new System.Drawing.Point(7, 77);
            tbEmployeeID.MaxLength = 18;
            tbEmployeeID.Name = "tbEmployeeID";
            tbEmployeeID.Size = new System.Drawing.Size(112, 20);
            tbEmployeeID.TabIndex = 1;
            tbEmployeeID.TextChanged += new System.EventHandler(tbEmployeeID_TextChanged);
            tbEmployeeID.KeyDown += new System.Windows.Forms.KeyEventHandler(tbEmployeeID_KeyDown);
            // 
            // lblEmployeeID
            // 
            lblEmployeeID.AutoSize = true;
            lblEmployeeID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblEmployeeID.Location = new System.Drawing.Point(7, 60);
            lblEmployeeID.Name = "lblEmployeeID";
            lblEmployeeID.Size = new System.Drawing.Size(92, 13);
            lblEmployeeID.TabIndex = 0;
            lblEmployeeID.Text = "**Employee ID:";
            // 
            // btnHelp
            // 
            btnHelp.Location = new System.Drawing.Point(8, 536);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new System.Drawing.Size(75, 23);
            btnHelp.TabIndex = 11;
            btnHelp.Text = "**&Help (F1)";
            btnHelp.Click += new System.EventHandler(btnHelp_Click);
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(401, 536);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(75, 23);
            btnClose.TabIndex = 10;
            btnClose.Text = "**&Exit";
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // gpSeperator
            // 
            gpSeperator.Location = new System.Drawing.Point(7, 527);
            gpSeperator.Name = "gpSeperator";
            gpSeperator.Size = new System.Drawing.Size(472, 4);
            gpSeperator.TabIndex = 13;
            gpSeperator.TabStop = false;
            // 
            // toolStrip
            // 
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            toolStrip.Items.AddRange(new ToolStripItem[] {
            toolButtonPrevious,
            toolNext});
            toolStrip.Location = new System.Drawing.Point(0, 0);
            toolStrip.Name = "toolStrip";
            toolStrip.RenderMode = ToolStripRenderMode.System;
            toolStrip.Size = new System.Drawing.Size(483, 54);
            toolStrip.TabIndex = 14;
            toolStrip.Text = "toolStrip1";
            // 
            // toolButtonPrevious
            // 
            toolButtonPrevious.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonPrevious.Image")));
            toolButtonPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolButtonPrevious.Name = "toolButtonPrevious";
            toolButtonPrevious.Size = new System.Drawing.Size(121, 51);
            toolButtonPrevious.Text = "**&Previous Employee";
            toolButtonPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolButtonPrevious.Click += new System.EventHandler(toolButtonPrevious_Click);
            // 
            // toolNext
            // 
            toolNext.Image = ((System.Drawing.Image)(resources.GetObject("toolNext.Image")));
            toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            toolNext.Name = "toolNext";
            toolNext.Size = new System.Drawing.Size(112, 51);
            toolNext.Text = "**&Next Employee";
            toolNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            toolNext.ButtonClick += new System.EventHandler(toolNext_ButtonClick);
            toolNext.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(toolNext_DropDownItemClicked);
            toolNext.Click += new System.EventHandler(toolButtonNext_Click);
            // 
            // btnSave
            // 
            btnSave.Location = new System.Drawing.Point(320, 536);
            btnSave.Name = "btnSave";
            btnSave.Size = new System.Drawing.Size(75, 23);
            btnSave.TabIndex = 9;
            btnSave.Text = "**&Save";
            btnSave.Click += new System.EventHandler(btnSave_Click);
            // 
            // dtNextReview
            // 
            dtNextReview.Location = new System.Drawing.Point(11, 136);
            dtNextReview.MaximumSize = new System.Drawing.Size(0, 20);
            dtNextReview.MinimumSize = new System.Drawing.Size(75, 20);
            dtNextReview.Name = "dtNextReview";
            dtNextReview.Size = new System.Drawing.Size(111, 20);
            dtNextReview.TabIndex = 5;
            dtNextReview.Value = new System.DateTime(((long)(0)));
            dtNextReview.ValueChanged += new WtDateTimePicker.ChangedHandler(dtNextReview_ValueChanged);
            // 
            // dtEndDate
            // 
            dtEndDate.Location = new System.Drawing.Point(11, 88);
            dtEndDate.MaximumSize = new System.Drawing.Size(0, 20);
            dtEndDate.MinimumSize = new System.Drawing.Size(75, 20);
            dtEndDate.Name = "dtEndDate";
            dtEndDate.Size = new System.Drawing.Size(111, 20);
            dtEndDate.TabIndex = 3;
            dtEndDate.Value = new System.DateTime(((long)(0)));
            dtEndDate.ValueChanged += new WtDateTimePicker.ChangedHandler(dtEndDate_ValueChanged);
            // 
            // dtStartDate
            // 
            dtStartDate.Location = new System.Drawing.Point(11, 43);
            dtStartDate.MaximumSize = new System.Drawing.Size(0, 20);
            dtStartDate.MinimumSize = new System.Drawing.Size(75, 20);
            dtStartDate.Name = "dtStartDate";
            dtStartDate.Size = new System.Drawing.Size(111, 20);
            dtStartDate.TabIndex = 1;
            dtStartDate.Value = new System.DateTime(((long)(0)));
            dtStartDate.ValueChanged += new WtDateTimePicker.ChangedHandler(dtStartDate_ValueChanged);
            // 
            // Employees
            // 
            AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new System.Drawing.Size(483, 568);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.tbMiddle);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.lblMiddle);
            this.Controls.Add(this.gpSeperator);
            this.Controls.Add(this.tbFirstName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lbFirstName);
            this.Controls.Add(this.tbLastName);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblLastName);
            this.Controls.Add(this.lblEmployeeID);
            this.Controls.Add(this.tbEmployeeID);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Employees";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Employees";
            this.Load += new System.EventHandler(this.Employees_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Employees_HelpRequested);
            tabControl.ResumeLayout(false);
            tabManage.ResumeLayout(false);
            tabManage.PerformLayout();
            gbDates.ResumeLayout(false);
            gbDates.PerformLayout();
            gbHR.ResumeLayout(false);
            gbHR.PerformLayout();
            gbStatus.ResumeLayout(false);
            gbStatus.PerformLayout();
            tabSecurity.ResumeLayout(false);
            tabSecurity.PerformLayout();
            gbTimeCard.ResumeLayout(false);
            gbTimeCard.PerformLayout();
            gbLogin.ResumeLayout(false);
            gbLogin.PerformLayout();
            tabClocks.ResumeLayout(false);
            gbxClockSettingsBottom.ResumeLayout(false);
            gbxClockSettingsBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(gridEXselectClocks)).EndInit();
            gbxClockSettingsTop.ResumeLayout(false);
            gbxClockSettingsTop.PerformLayout();
            tabPersonal.ResumeLayout(false);
            tabPersonal.PerformLayout();
            gbContact.ResumeLayout(false);
            gbContact.PerformLayout();
            gbDemo.ResumeLayout(false);
            gbDemo.PerformLayout();
            lblGender.ResumeLayout(false);
            lblGender.PerformLayout();
            lblRace.ResumeLayout(false);
            lblRace.PerformLayout();
            tabPay.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            gbType.ResumeLayout(false);
            gbType.PerformLayout();
            gbClass.ResumeLayout(false);
            gbClass.PerformLayout();
            tabNotes.ResumeLayout(false);
            gbEmergency.ResumeLayout(false);
            gbNotes.ResumeLayout(false);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
