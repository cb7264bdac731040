namespace Pelmevia.NorlaNor
{
    partial class FormEditReports
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtReportFileName;
        private System.Windows.Forms.Label lblReportFileName;
        private System.Windows.Forms.Label lblReportName;
        private System.Windows.Forms.TextBox txtReportName;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox grpCustom;
        private System.Windows.Forms.CheckBox chkEmployee;
        private System.Windows.Forms.OpenFileDialog openFileReport;
        private System.Windows.Forms.CheckBox chkDateRange;
        private System.Windows.Forms.CheckBox chkTimeSpan;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.TextBox txtParamTo;
        private System.Windows.Forms.TextBox txtParamFrom;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtParamWeekEnd;
        private System.Windows.Forms.TextBox txtParamWeekStart;
        private System.Windows.Forms.TextBox txtParamEmployee;
        private System.Windows.Forms.Label lblCustomInfo;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtParamDeptID;
        private System.Windows.Forms.CheckBox chkDepartment;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtParamPercentage;
        private System.Windows.Forms.CheckBox chkPercentage;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtParamAbsenceCode;
        private System.Windows.Forms.CheckBox chkAbsenceCode;
        private System.Windows.Forms.CheckBox chkActive;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtMonth;
        private System.Windows.Forms.CheckBox chkMonth;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox txtParamWeekEnding;
        private System.Windows.Forms.TextBox txtParamWeekStarting;
        private System.Windows.Forms.CheckBox chkWeekSpan;
        private System.Windows.Forms.LinkLabel btnBrowse;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtManagerId;
        private System.Windows.Forms.CheckBox chkManagerId;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grpCustom = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.txtParamWeekEnding = new System.Windows.Forms.TextBox();
            this.txtParamWeekStarting = new System.Windows.Forms.TextBox();
            this.chkWeekSpan = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtMonth = new System.Windows.Forms.TextBox();
            this.chkMonth = new System.Windows.Forms.CheckBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtParamAbsenceCode = new System.Windows.Forms.TextBox();
            this.chkAbsenceCode = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtParamPercentage = new System.Windows.Forms.TextBox();
            this.chkPercentage = new System.Windows.Forms.CheckBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtParamDeptID = new System.Windows.Forms.TextBox();
            this.chkDepartment = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lblCustomInfo = new System.Windows.Forms.Label();
            this.txtParamEmployee = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.txtParamWeekEnd = new System.Windows.Forms.TextBox();
            this.txtParamWeekStart = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.txtParamTo = new System.Windows.Forms.TextBox();
            this.txtParamFrom = new System.Windows.Forms.TextBox();
            this.chkTimeSpan = new System.Windows.Forms.CheckBox();
            this.chkDateRange = new System.Windows.Forms.CheckBox();
            this.chkEmployee = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.txtReportName = new System.Windows.Forms.TextBox();
            this.lblReportName = new System.Windows.Forms.Label();
            this.txtReportFileName = new System.Windows.Forms.TextBox();
            this.lblReportFileName = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.openFileReport = new System.Windows.Forms.OpenFileDialog();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.btnBrowse = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtManagerId = new System.Windows.Forms.TextBox();
            this.chkManagerId = new System.Windows.Forms.CheckBox();
            this.grpCustom.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpCustom
            // 
            this.grpCustom.Controls.Add(this.label1);
            this.grpCustom.Controls.Add(this.txtManagerId);
            this.grpCustom.Controls.Add(this.chkManagerId);
            this.grpCustom.Controls.Add(this.label12);
            this.grpCustom.Controls.Add(this.label13);
            this.grpCustom.Controls.Add(this.txtParamWeekEnding);
            this.grpCustom.Controls.Add(this.txtParamWeekStarting);
            this.grpCustom.Controls.Add(this.chkWeekSpan);
            this.grpCustom.Controls.Add(this.label3);
            this.grpCustom.Controls.Add(this.txtMonth);
            this.grpCustom.Controls.Add(this.chkMonth);
            this.grpCustom.Controls.Add(this.label11);
            this.grpCustom.Controls.Add(this.txtParamAbsenceCode);
            this.grpCustom.Controls.Add(this.chkAbsenceCode);
            this.grpCustom.Controls.Add(this.label10);
            this.grpCustom.Controls.Add(this.txtParamPercentage);
            this.grpCustom.Controls.Add(this.chkPercentage);
            this.grpCustom.Controls.Add(this.label9);
            this.grpCustom.Controls.Add(this.txtParamDeptID);
            this.grpCustom.Controls.Add(this.chkDepartment);
            this.grpCustom.Controls.Add(this.label7);
            this.grpCustom.Controls.Add(this.lblCustomInfo);
            this.grpCustom.Controls.Add(this.txtParamEmployee);
            this.grpCustom.Controls.Add(this.label5);
            this.grpCustom.Controls.Add(this.label6);
            this.grpCustom.Controls.Add(this.txtParamWeekEnd);
            this.grpCustom.Controls.Add(this.txtParamWeekStart);
            this.grpCustom.Controls.Add(this.label4);
            this.grpCustom.Controls.Add(this.lblFrom);
            this.grpCustom.Controls.Add(this.txtParamTo);
            this.grpCustom.Controls.Add(this.txtParamFrom);
            this.grpCustom.Controls.Add(this.chkTimeSpan);
            this.grpCustom.Controls.Add(this.chkDateRange);
            this.grpCustom.Controls.Add(this.chkEmployee);
            this.grpCustom.Location = new System.Drawing.Point(9, 115);
            this.grpCustom.Name = "grpCustom";
            this.grpCustom.Size = new System.Drawing.Size(417, 351);
            this.grpCustom.TabIndex = 8;
            this.grpCustom.TabStop = false;
            this.grpCustom.Text = "**Criteria for Custom Reports";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(128, 183);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(70, 13);
            this.label12.TabIndex = 39;
            this.label12.Text = "<WeekEnd>:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(125, 159);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(73, 13);
            this.label13.TabIndex = 38;
            this.label13.Text = "<WeekStart>:";
            // 
            // txtParamWeekEnding
            // 
            this.txtParamWeekEnding.Location = new System.Drawing.Point(201, 180);
            this.txtParamWeekEnding.MaxLength = 100;
            this.txtParamWeekEnding.Name = "txtParamWeekEnding";
            this.txtParamWeekEnding.Size = new System.Drawing.Size(210, 20);
            this.txtParamWeekEnding.TabIndex = 37;
            this.txtParamWeekEnding.Text = "WeekEnding";
            this.txtParamWeekEnding.TextChanged += new System.EventHandler(this.txtParamWeekEnding_TextChanged);
            // 
            // txtParamWeekStarting
            // 
            this.txtParamWeekStarting.Location = new System.Drawing.Point(201, 156);
            this.txtParamWeekStarting.MaxLength = 100;
            this.txtParamWeekStarting.Name = "txtParamWeekStarting";
            this.txtParamWeekStarting.Size = new System.Drawing.Size(210, 20);
            this.txtParamWeekStarting.TabIndex = 36;
            this.txtParamWeekStarting.Text = "TimeSpan";
            this.txtParamWeekStarting.TextChanged += new System.EventHandler(this.txtParamWeekStarting_TextChanged);
            // 
            // chkWeekSpan
            // 
            this.chkWeekSpan.AutoSize = true;
            this.chkWeekSpan.Location = new System.Drawing.Point(6, 158);
            this.chkWeekSpan.Name = "chkWeekSpan";
            this.chkWeekSpan.Size = new System.Drawing.Size(91, 17);
            this.chkWeekSpan.TabIndex = 35;
            this.chkWeekSpan.Text = "**Week Span";
            this.chkWeekSpan.UseVisualStyleBackColor = true;
            this.chkWeekSpan.CheckedChanged += new System.EventHandler(this.chkWeekSpan_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(146, 304);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "<Month>:";
            // 
            // txtMonth
            // 
            this.txtMonth.Location = new System.Drawing.Point(201, 301);
            this.txtMonth.MaxLength = 100;
            this.txtMonth.Name = "txtMonth";
            this.txtMonth.Size = new System.Drawing.Size(210, 20);
            this.txtMonth.TabIndex = 33;
            this.txtMonth.Text = "Month";
            this.txtMonth.TextChanged += new System.EventHandler(this.txtMonth_TextChanged);
            // 
            // chkMonth
            // 
            this.chkMonth.AutoSize = true;
            this.chkMonth.Location = new System.Drawing.Point(6, 303);
            this.chkMonth.Name = "chkMonth";
            this.chkMonth.Size = new System.Drawing.Size(64, 17);
            this.chkMonth.TabIndex = 32;
            this.chkMonth.Text = "**Month";
            this.chkMonth.UseVisualStyleBackColor = true;
            this.chkMonth.CheckedChanged += new System.EventHandler(this.chkMonth_CheckedChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(109, 279);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(89, 13);
            this.label11.TabIndex = 31;
            this.label11.Text = "<AbsenceCode>:";
            // 
            // txtParamAbsenceCode
            // 
            this.txtParamAbsenceCode.Location = new System.Drawing.Point(201, 276);
            this.txtParamAbsenceCode.MaxLength = 100;
            this.txtParamAbsenceCode.Name = "txtParamAbsenceCode";
            this.txtParamAbsenceCode.Size = new System.Drawing.Size(210, 20);
            this.txtParamAbsenceCode.TabIndex = 30;
            this.txtParamAbsenceCode.Text = "AbsenceCode";
            this.txtParamAbsenceCode.TextChanged += new System.EventHandler(this.txtParamAbsenceCode_TextChanged);
            // 
            // chkAbsenceCode
            // 
            this.chkAbsenceCode.AutoSize = true;
            this.chkAbsenceCode.Location = new System.Drawing.Point(6, 278);
            this.chkAbsenceCode.Name = "chkAbsenceCode";
            this.chkAbsenceCode.Size = new System.Drawing.Size(104, 17);
            this.chkAbsenceCode.TabIndex = 29;
            this.chkAbsenceCode.Text = "**Absence Code";
            this.chkAbsenceCode.UseVisualStyleBackColor = true;
            this.chkAbsenceCode.CheckedChanged += new System.EventHandler(this.chkAbsenceCode_CheckedChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(121, 255);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 13);
            this.label10.TabIndex = 28;
            this.label10.Text = "<Percentage>:";
            // 
            // txtParamPercentage
            // 
            this.txtParamPercentage.Location = new System.Drawing.Point(201, 252);
            this.txtParamPercentage.MaxLength = 100;
            this.txtParamPercentage.Name = "txtParamPercentage";
            this.txtParamPercentage.Size = new System.Drawing.Size(210, 20);
            this.txtParamPercentage.TabIndex = 27;
            this.txtParamPercentage.Text = "Percentage";
            this.txtParamPercentage.TextChanged += new System.EventHandler(this.txtParamPercentage_TextChanged);
            // 
            // chkPercentage
            // 
            this.chkPercentage.AutoSize = true;
            this.chkPercentage.Location = new System.Drawing.Point(6, 254);
            this.chkPercentage.Name = "chkPercentage";
            this.chkPercentage.Size = new System.Drawing.Size(89, 17);
            this.chkPercentage.TabIndex = 26;
            this.chkPercentage.Text = "**Percentage";
            this.chkPercentage.UseVisualStyleBackColor = true;
            this.chkPercentage.CheckedChanged += new System.EventHandler(this.chkPercentage_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(142, 231);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "<DeptID>:";
            // 
            // txtParamDeptID
            // 
            this.txtParamDeptID.Location = new System.Drawing.Point(201, 228);
            this.txtParamDeptID.MaxLength = 100;
            this.txtParamDeptID.Name = "txtParamDeptID";
            this.txtParamDeptID.Size = new System.Drawing.Size(210, 20);
            this.txtParamDeptID.TabIndex = 24;
            this.txtParamDeptID.Text = "DeptID";
            this.txtParamDeptID.TextChanged += new System.EventHandler(this.txtParamDeptID_TextChanged);
            // 
            // chkDepartment
            // 
            this.chkDepartment.AutoSize = true;
            this.chkDepartment.Location = new System.Drawing.Point(6, 230);
            this.chkDepartment.Name = "chkDepartment";
            this.chkDepartment.Size = new System.Drawing.Size(89, 17);
            this.chkDepartment.TabIndex = 23;
            this.chkDepartment.Text = "**Department";
            this.chkDepartment.UseVisualStyleBackColor = true;
            this.chkDepartment.CheckedChanged += new System.EventHandler(this.chkDepartment_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(130, 207);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(68, 13);
            this.label7.TabIndex = 22;
            this.label7.Text = "<Employee>:";
            // 
            // lblCustomInfo
            // 
            this.lblCustomInfo.Location = new System.Drawing.Point(6, 16);
            this.lblCustomInfo.Name = "lblCustomInfo";
            this.lblCustomInfo.Size = new System.Drawing.Size(408, 31);
            this.lblCustomInfo.TabIndex = 21;
            this.lblCustomInfo.Text = "**Parameter names are placed in the text boxes to match the value of the parameter name used in the CrystalReports Designer";
            // 
            // txtParamEmployee
            // 
            this.txtParamEmployee.Location = new System.Drawing.Point(201, 204);
            this.txtParamEmployee.MaxLength = 100;
            this.txtParamEmployee.Name = "txtParamEmployee";
            this.txtParamEmployee.Size = new System.Drawing.Size(210, 20);
            this.txtParamEmployee.TabIndex = 19;
            this.txtParamEmployee.Text = "Employee";
            this.txtParamEmployee.TextChanged += new System.EventHandler(this.txtParamEmployee_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(143, 134);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 18;
            this.label5.Text = "<Ending>:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(128, 110);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(70, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "<TimeSpan>:";
            // 
            // txtParamWeekEnd
            // 
            this.txtParamWeekEnd.Location = new System.Drawing.Point(201, 131);
            this.txtParamWeekEnd.MaxLength = 100;
            this.txtParamWeekEnd.Name = "txtParamWeekEnd";
            this.txtParamWeekEnd.Size = new System.Drawing.Size(210, 20);
            this.txtParamWeekEnd.TabIndex = 16;
            this.txtParamWeekEnd.Text = "WeekEnding";
            this.txtParamWeekEnd.TextChanged += new System.EventHandler(this.txtParamWeekEnd_TextChanged);
            // 
            // txtParamWeekStart
            // 
            this.txtParamWeekStart.Location = new System.Drawing.Point(201, 107);
            this.txtParamWeekStart.MaxLength = 100;
            this.txtParamWeekStart.Name = "txtParamWeekStart";
            this.txtParamWeekStart.Size = new System.Drawing.Size(210, 20);
            this.txtParamWeekStart.TabIndex = 15;
            this.txtParamWeekStart.Text = "TimeSpan";
            this.txtParamWeekStart.TextChanged += new System.EventHandler(this.txtParamWeekStart_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(163, 86);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "<To>:";
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(153, 62);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(45, 13);
            this.lblFrom.TabIndex = 13;
            this.lblFrom.Text = "<From>:";
            // 
            // txtParamTo
            // 
            this.txtParamTo.Location = new System.Drawing.Point(201, 83);
            this.txtParamTo.MaxLength = 100;
            this.txtParamTo.Name = "txtParamTo";
            this.txtParamTo.Size = new System.Drawing.Size(210, 20);
            this.txtParamTo.TabIndex = 12;
            this.txtParamTo.Text = "To";
            this.txtParamTo.TextChanged += new System.EventHandler(this.txtParamTo_TextChanged);
            // 
            // txtParamFrom
            // 
            this.txtParamFrom.Location = new System.Drawing.Point(201, 59);
            this.txtParamFrom.MaxLength = 100;
            this.txtParamFrom.Name = "txtParamFrom";
            this.txtParamFrom.Size = new System.Drawing.Size(210, 20);
            this.txtParamFrom.TabIndex = 11;
            this.txtParamFrom.Text = "From";
            this.txtParamFrom.TextChanged += new System.EventHandler(this.txtParamFrom_TextChanged);
            // 
            // chkTimeSpan
            // 
            this.chkTimeSpan.AutoSize = true;
            this.chkTimeSpan.Location = new System.Drawing.Point(6, 109);
            this.chkTimeSpan.Name = "chkTimeSpan";
            this.chkTimeSpan.Size = new System.Drawing.Size(85, 17);
            this.chkTimeSpan.TabIndex = 10;
            this.chkTimeSpan.Text = "**Time Span";
            this.chkTimeSpan.UseVisualStyleBackColor = true;
            this.chkTimeSpan.CheckedChanged += new System.EventHandler(this.chkTimeSpan_CheckedChanged);
            // 
            // chkDateRange
            // 
            this.chkDateRange.AutoSize = true;
            this.chkDateRange.Location = new System.Drawing.Point(6, 61);
            this.chkDateRange.Name = "chkDateRange";
            this.chkDateRange.Size = new System.Drawing.Size(92, 17);
            this.chkDateRange.TabIndex = 7;
            this.chkDateRange.Text = "**Date Range";
            this.chkDateRange.UseVisualStyleBackColor = true;
            this.chkDateRange.CheckedChanged += new System.EventHandler(this.chkDateRange_CheckedChanged);
            // 
            // chkEmployee
            // 
            this.chkEmployee.AutoSize = true;
            this.chkEmployee.Location = new System.Drawing.Point(6, 206);
            this.chkEmployee.Name = "chkEmployee";
            this.chkEmployee.Size = new System.Drawing.Size(80, 17);
            this.chkEmployee.TabIndex = 0;
            this.chkEmployee.Text = "**Employee";
            this.chkEmployee.UseVisualStyleBackColor = true;
            this.chkEmployee.CheckedChanged += new System.EventHandler(this.chkEmployee_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(265, 480);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "**&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtReportName
            // 
            this.txtReportName.Location = new System.Drawing.Point(9, 66);
            this.txtReportName.MaxLength = 40;
            this.txtReportName.Name = "txtReportName";
            this.txtReportName.Size = new System.Drawing.Size(363, 20);
            this.txtReportName.TabIndex = 3;
            this.txtReportName.TextChanged += new System.EventHandler(this.txtReportName_TextChanged);
            // 
            // lblReportName
            // 
            this.lblReportName.AutoSize = true;
            this.lblReportName.Location = new System.Drawing.Point(6, 49);
            this.lblReportName.Name = "lblReportName";
            this.lblReportName.Size = new System.Drawing.Size(78, 13);
            this.lblReportName.TabIndex = 2;
            this.lblReportName.Text = "**Report &Name";
            // 
            // txtReportFileName
            // 
            this.txtReportFileName.Location = new System.Drawing.Point(9, 26);
            this.txtReportFileName.MaxLength = 255;
            this.txtReportFileName.Name = "txtReportFileName";
            this.txtReportFileName.Size = new System.Drawing.Size(363, 20);
            this.txtReportFileName.TabIndex = 1;
            this.txtReportFileName.TextChanged += new System.EventHandler(this.txtReportFileName_TextChanged);
            // 
            // lblReportFileName
            // 
            this.lblReportFileName.AutoSize = true;
            this.lblReportFileName.Location = new System.Drawing.Point(6, 9);
            this.lblReportFileName.Name = "lblReportFileName";
            this.lblReportFileName.Size = new System.Drawing.Size(89, 13);
            this.lblReportFileName.TabIndex = 0;
            this.lblReportFileName.Text = "**Report &filename";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(9, 480);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 29;
            this.btnHelp.Text = "**&Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(351, 480);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 30;
            this.btnClose.Text = "**&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(9, 472);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(417, 2);
            this.groupBox3.TabIndex = 31;
            this.groupBox3.TabStop = false;
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.Location = new System.Drawing.Point(15, 92);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(64, 17);
            this.chkActive.TabIndex = 32;
            this.chkActive.Text = "**Active";
            this.chkActive.UseVisualStyleBackColor = true;
            this.chkActive.CheckedChanged += new System.EventHandler(this.chkActive_CheckedChanged);
            // 
            // btnBrowse
            // 
            this.btnBrowse.AutoSize = true;
            this.btnBrowse.Location = new System.Drawing.Point(378, 29);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(55, 13);
            this.btnBrowse.TabIndex = 33;
            this.btnBrowse.TabStop = true;
            this.btnBrowse.Text = "linkLabel1";
            this.btnBrowse.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnBrowse_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(125, 327);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 42;
            this.label1.Text = "<ManagerId>:";
            // 
            // txtManagerId
            // 
            this.txtManagerId.Location = new System.Drawing.Point(201, 324);
            this.txtManagerId.MaxLength = 100;
            this.txtManagerId.Name = "txtManagerId";
            this.txtManagerId.Size = new System.Drawing.Size(210, 20);
            this.txtManagerId.TabIndex = 41;
            this.txtManagerId.Text = "ManagerId";
            this.txtManagerId.TextChanged += new System.EventHandler(this.txtManagerId_TextChanged);
            // 
            // chkManagerId
            // 
            this.chkManagerId.AutoSize = true;
            this.chkManagerId.Location = new System.Drawing.Point(6, 326);
            this.chkManagerId.Name = "chkManagerId";
            this.chkManagerId.Size = new System.Drawing.Size(85, 17);
            this.chkManagerId.TabIndex = 40;
            this.chkManagerId.Text = "**ManagerId";
            this.chkManagerId.UseVisualStyleBackColor = true;
            this.chkManagerId.CheckedChanged += new System.EventHandler(this.chkManagerId_CheckedChanged);
            // 
            // FormEditReports
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(436, 511);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.grpCustom);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblReportFileName);
            this.Controls.Add(this.txtReportName);
            this.Controls.Add(this.txtReportFileName);
            this.Controls.Add(this.lblReportName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormEditReports";
            this.ShowInTaskbar = false;
            this.Text = "**Edit/New Report";
            this.Load += new System.EventHandler(this.FormEditReports_Load);
            this.grpCustom.ResumeLayout(false);
            this.grpCustom.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
