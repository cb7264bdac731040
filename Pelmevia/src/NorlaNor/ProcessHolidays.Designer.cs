using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.WtListGridHelper;
using Pelmevia.NorlaNor;
using Pelmevia.NorlaNor.Rules;
using CyvaVik;
using static Pelmevia.Utility.WaspMembers;

using Janus.Windows.GridEX;

using Pelmevia.Resources;

namespace Pelmevia.NorlaNor
{
	partial class ProcessHolidays : Form
	{

		#region Declared Variables
		private ComboBox comboHoliday;
		private Label lblStep1;
		private ToolTip toolTip1;
		private Button btnDone;
		private Button btnApply;
		private Button btnHelp;
		private Label lblStep2;
		private Label lblStep3;
		private ComboBox cbDepartments;
		private Label lblStep4;
		private GroupBox groupBox1;
		private ComboBox cbGroups;
		private Label label1;
		private Label label2;
		private WtListGrid.WtListGrid gridEX;
		private Label label3;
		private Label label4;
		private WtTime wtTime1;
		private Label lblHolidayDate;
		private Label lblAbsenceCode;
		private ComboBox cboAbsenceCode;
		private TextBox txtPaycode;
		private Label lblPaycode;
		private Label lblAddOrRemove;
		private RadioButton rbAddHoliday;
		private RadioButton rbRemoveHoliday;
		#endregion
		private System.ComponentModel.IContainer components = null;


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.comboHoliday = new System.Windows.Forms.ComboBox();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnDone = new System.Windows.Forms.Button();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.lblStep3 = new System.Windows.Forms.Label();
            this.cbDepartments = new System.Windows.Forms.ComboBox();
            this.lblStep4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbGroups = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gridEX = new WtListGrid.WtListGrid();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblHolidayDate = new System.Windows.Forms.Label();
            this.lblAbsenceCode = new System.Windows.Forms.Label();
            this.cboAbsenceCode = new System.Windows.Forms.ComboBox();
            this.txtPaycode = new System.Windows.Forms.TextBox();
            this.lblPaycode = new System.Windows.Forms.Label();
            this.lblAddOrRemove = new System.Windows.Forms.Label();
            this.rbAddHoliday = new System.Windows.Forms.RadioButton();
            this.rbRemoveHoliday = new System.Windows.Forms.RadioButton();
            this.wtTime1 = new WtTime();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).BeginInit();
            this.SuspendLayout();
            // 
            // comboHoliday
            // 
            this.comboHoliday.FormattingEnabled = true;
            this.comboHoliday.Location = new System.Drawing.Point(7, 23);
            this.comboHoliday.Name = "comboHoliday";
            this.comboHoliday.Size = new System.Drawing.Size(221, 21);
            this.comboHoliday.TabIndex = 0;
            this.comboHoliday.SelectedIndexChanged += new System.EventHandler(this.comboHoliday_SelectedIndexChanged);
            // 
            // lblStep1
            // 
            this.lblStep1.AutoSize = true;
            this.lblStep1.Location = new System.Drawing.Point(7, 6);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(221, 13);
            this.lblStep1.TabIndex = 2;
            this.lblStep1.Text = "1. Pick the holiday to be applied to timecards.";
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(465, 616);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 4;
            this.btnDone.Text = "**&Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(367, 616);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(92, 23);
            this.btnApply.TabIndex = 5;
            this.btnApply.Text = "**&Apply Holiday";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 616);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "**&Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblStep2
            // 
            this.lblStep2.AutoSize = true;
            this.lblStep2.Location = new System.Drawing.Point(7, 51);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(290, 13);
            this.lblStep2.TabIndex = 7;
            this.lblStep2.Text = "3. Enter the number of hours to be applied to each timecard.";
            // 
            // lblStep3
            // 
            this.lblStep3.AutoSize = true;
            this.lblStep3.Location = new System.Drawing.Point(7, 95);
            this.lblStep3.Name = "lblStep3";
            this.lblStep3.Size = new System.Drawing.Size(190, 13);
            this.lblStep3.TabIndex = 9;
            this.lblStep3.Text = "4. Filter the list of employees. (Optional)";
            // 
            // cbDepartments
            // 
            this.cbDepartments.FormattingEnabled = true;
            this.cbDepartments.Location = new System.Drawing.Point(7, 130);
            this.cbDepartments.Name = "cbDepartments";
            this.cbDepartments.Size = new System.Drawing.Size(203, 21);
            this.cbDepartments.TabIndex = 10;
            this.cbDepartments.SelectedIndexChanged += new System.EventHandler(this.comboGroup_SelectedIndexChanged);
            // 
            // lblStep4
            // 
            this.lblStep4.Location = new System.Drawing.Point(7, 570);
            this.lblStep4.Name = "lblStep4";
            this.lblStep4.Size = new System.Drawing.Size(529, 31);
            this.lblStep4.TabIndex = 12;
            this.lblStep4.Text = "7. Click Apply Holiday and all the selected employee\'s timecards will be updated " +
                "with the holiday time. Holiday time will only be applied once to each timecard.";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(5, 603);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(535, 10);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            // 
            // cbGroups
            // 
            this.cbGroups.FormattingEnabled = true;
            this.cbGroups.Location = new System.Drawing.Point(256, 130);
            this.cbGroups.Name = "cbGroups";
            this.cbGroups.Size = new System.Drawing.Size(203, 21);
            this.cbGroups.TabIndex = 16;
            this.cbGroups.SelectedIndexChanged += new System.EventHandler(this.cbGroups_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 157);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(281, 13);
            this.label1.TabIndex = 17;
            this.label1.Text = "5. Check all the employees that are eligible for this holiday.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(227, 130);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "or";
            // 
            // gridEX
            // 
            this.gridEX.AllowColumnDrag = false;
            this.gridEX.BackColor = System.Drawing.SystemColors.Control;
            this.gridEX.ColumnAutoResize = true;
            this.gridEX.ReportTitle = "";
            this.gridEX.EnableFilter = false;
            this.gridEX.EnableGrouping = false;
            this.gridEX.GroupByBoxVisible = false;
            this.gridEX.Location = new System.Drawing.Point(7, 173);
            this.gridEX.Name = "gridEX";
            this.gridEX.PageText = "Page";
            this.gridEX.Size = new System.Drawing.Size(535, 339);
            this.gridEX.TabIndex = 19;
            this.gridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "**Departments";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(253, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 21;
            this.label4.Text = "**Groups";
            // 
            // lblHolidayDate
            // 
            this.lblHolidayDate.AutoSize = true;
            this.lblHolidayDate.Location = new System.Drawing.Point(238, 26);
            this.lblHolidayDate.Name = "lblHolidayDate";
            this.lblHolidayDate.Size = new System.Drawing.Size(0, 13);
            this.lblHolidayDate.TabIndex = 23;
            // 
            // lblAbsenceCode
            // 
            this.lblAbsenceCode.AutoSize = true;
            this.lblAbsenceCode.Location = new System.Drawing.Point(312, 6);
            this.lblAbsenceCode.Name = "lblAbsenceCode";
            this.lblAbsenceCode.Size = new System.Drawing.Size(92, 13);
            this.lblAbsenceCode.TabIndex = 25;
            this.lblAbsenceCode.Text = "2. Absence Code.";
            // 
            // cboAbsenceCode
            // 
            this.cboAbsenceCode.FormattingEnabled = true;
            this.cboAbsenceCode.Location = new System.Drawing.Point(315, 23);
            this.cboAbsenceCode.Name = "cboAbsenceCode";
            this.cboAbsenceCode.Size = new System.Drawing.Size(221, 21);
            this.cboAbsenceCode.TabIndex = 24;
            this.cboAbsenceCode.SelectedIndexChanged += new System.EventHandler(this.cboAbsenceCode_SelectedIndexChanged);
            // 
            // txtPaycode
            // 
            this.txtPaycode.Location = new System.Drawing.Point(315, 63);
            this.txtPaycode.Name = "txtPaycode";
            this.txtPaycode.ReadOnly = true;
            this.txtPaycode.Size = new System.Drawing.Size(221, 20);
            this.txtPaycode.TabIndex = 26;
            // 
            // lblPaycode
            // 
            this.lblPaycode.AutoSize = true;
            this.lblPaycode.Location = new System.Drawing.Point(312, 46);
            this.lblPaycode.Name = "lblPaycode";
            this.lblPaycode.Size = new System.Drawing.Size(52, 13);
            this.lblPaycode.TabIndex = 27;
            this.lblPaycode.Text = "Paycode.";
            // 
            // lblAddOrRemove
            // 
            this.lblAddOrRemove.AutoSize = true;
            this.lblAddOrRemove.Location = new System.Drawing.Point(7, 519);
            this.lblAddOrRemove.Name = "lblAddOrRemove";
            this.lblAddOrRemove.Size = new System.Drawing.Size(16, 13);
            this.lblAddOrRemove.TabIndex = 28;
            this.lblAddOrRemove.Text = "6.";
            // 
            // rbAddHoliday
            // 
            this.rbAddHoliday.AutoSize = true;
            this.rbAddHoliday.Checked = true;
            this.rbAddHoliday.Location = new System.Drawing.Point(30, 518);
            this.rbAddHoliday.Name = "rbAddHoliday";
            this.rbAddHoliday.Size = new System.Drawing.Size(403, 17);
            this.rbAddHoliday.TabIndex = 29;
            this.rbAddHoliday.TabStop = true;
            this.rbAddHoliday.Text = "** Add - Add holiday to selected timecards, only if the holiday isn\'t already added" +
                ".";
            this.rbAddHoliday.UseVisualStyleBackColor = true;
            // 
            // rbRemoveHoliday
            // 
            this.rbRemoveHoliday.AutoSize = true;
            this.rbRemoveHoliday.Location = new System.Drawing.Point(30, 539);
            this.rbRemoveHoliday.Name = "rbRemoveHoliday";
            this.rbRemoveHoliday.Size = new System.Drawing.Size(381, 17);
            this.rbRemoveHoliday.TabIndex = 30;
            this.rbRemoveHoliday.Text = "** Remove - Remove any holidays with the same code and amount of hours";
            this.rbRemoveHoliday.UseVisualStyleBackColor = true;
            // 
            // wtTime1
            // 
            this.wtTime1.IsHours = true;
            this.wtTime1.IsMilitary = false;
            this.wtTime1.IsModified = true;
            this.wtTime1.Location = new System.Drawing.Point(7, 67);
            this.wtTime1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTime1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTime1.Name = "wtTime1";
            this.wtTime1.Size = new System.Drawing.Size(91, 20);
            this.wtTime1.TabIndex = 22;
            this.wtTime1.Value = new System.DateTime(2006, 9, 13, 8, 0, 0, 0);
            this.wtTime1.ValueMinutes = 480;
            // 
            // ProcessHolidays
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(550, 648);
            this.Controls.Add(this.rbRemoveHoliday);
            this.Controls.Add(this.rbAddHoliday);
            this.Controls.Add(this.lblAddOrRemove);
            this.Controls.Add(this.lblPaycode);
            this.Controls.Add(this.txtPaycode);
            this.Controls.Add(this.lblAbsenceCode);
            this.Controls.Add(this.cboAbsenceCode);
            this.Controls.Add(this.lblHolidayDate);
            this.Controls.Add(this.wtTime1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.gridEX);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbGroups);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblStep4);
            this.Controls.Add(this.cbDepartments);
            this.Controls.Add(this.lblStep3);
            this.Controls.Add(this.lblStep2);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.lblStep1);
            this.Controls.Add(this.comboHoliday);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessHolidays";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Process Holidays";
            this.Load += new System.EventHandler(this.ProcessHolidays_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#region ArrayList for the holidays
		private ArrayList m_Holidays;
		#endregion
		#region Main procedures
		public ProcessHolidays()
		{
			InitializeComponent();
		}

		private void ProcessHolidays_Load(object sender, System.EventArgs e)
		{
			string strSqlWtObj = "HOLIDAY";
			WaspLanguageStringBuilder.GetLanguageStrings(this, strSqlWtObj);
			this.Icon = WtIcons.App;
			m_Holidays = new ArrayList();
			LoadHolidays();
			LoadEmployees(true, -1, -1);
			InitialGridSetup();
			LoadGroups();
			LoadDepartments();
			LoadAbsenceCodes();
			this.wtTime1.IsHours = true;
			if (comboHoliday.Items.Count == 0)
			{

				MessageBox.Show("There are no holidays in the system.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Close();
			}
		}

		#region Load HOLIDAY data and EMPLOYEES
		private void LoadHolidays()
		{
			WtSqlSelect select = new WtSqlSelect();
			select.AddFromTable("stat_holidays");
			select.AddSelectColumn("stat_id");
			select.AddSelectColumn("stat_holiday");
			select.AddSelectColumn("stat_date");
			select.AddSelectColumn("stat_processed");
			select.SetOrderBy("stat_date ASC ");
			WtSqlResults results = select.ExecuteSql();
			int nNotProcesssed = -1;
			for (int i = 0; i < results.RowCount; i++)
			{
				WtDualObject d = new WtDualObject();
				d.Id = results.GetValueAsInt("stat_id", i);
				d.Name = results.GetValueAsString("stat_holiday", i);
				if (nNotProcesssed < 0 && results.GetValueAsString("stat_processed", i) != "Y")
				{
					nNotProcesssed = i;
				}
				comboHoliday.Items.Add(d);
			}
			comboHoliday.SelectedIndex = nNotProcesssed >= 0 ? nNotProcesssed : -1;
		}


		#region Load list of EMPLOYEES
		private void LoadEmployees(bool bActiveOnly, int nGroup, int nDept)
		{
			this.SuspendLayout();
			WtSqlSelect select = new WtSqlSelect();
			select.AddFromTable("employee");
			select.AddSelectColumn("emp_key");
			select.AddSelectColumn("emp_job");
			select.AddSelectColumn("emp_lname");
			select.AddSelectColumn("emp_fname");
			select.AddSelectColumn("emp_mname");
			select.AddSelectColumn("badge_no");
			select.AddWhereCriteria("record_status=1");
			if (bActiveOnly) select.AddWhereCriteria("status='A'");
			if (nGroup > -1) select.AddWhereCriteria("group_id=" + nGroup.ToString());
			if (nDept > -1) select.AddWhereCriteria("dept_id=" + nDept.ToString());
			WtSqlResults results = select.ExecuteSql();
			GridHelper.LoadGridWithWtSqlResults(this.gridEX, results);
			GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, this.Name, this.gridEX);
			GridHelper.LoadColumnHeaderFromGroupLabels(this.gridEX, WtLabels.ht_Labels, 1, results);
			gridEX.Refresh();
			this.ResumeLayout();
		}

		private void InitialGridSetup()
		{
			gridEX.AllowGroupingMenu = false;
			gridEX.AllowShowHide = false;
			gridEX.AllowEdit = InheritableBoolean.True;
			gridEX.RootTable.Columns[1].ActAsSelector = true;
			gridEX.RootTable.Columns[1].ColumnType = ColumnType.CheckBox;
			gridEX.RootTable.Columns[1].Width = 30;
			gridEX.RootTable.Columns[1].EditType = EditType.CheckBox;
			gridEX.RootTable.Columns[2].EditType = EditType.NoEdit;
			gridEX.RootTable.Columns[3].EditType = EditType.NoEdit;
			gridEX.RootTable.Columns[4].EditType = EditType.NoEdit;
			gridEX.RootTable.Columns[5].EditType = EditType.NoEdit;
		}

		private void LoadGroups()
		{
			WtDualObject o = new WtDualObject();
			o.Id = -1;
			o.Name = "<ALL>";
			cbGroups.Items.Add(o);
			WtSqlSelect select = new WtSqlSelect();
			select.AddFromTable("groups");
			select.AddSelectColumn("grp_id");
			select.AddSelectColumn("grp_name");
			select.AddWhereCriteria("record_status", "=", (int)EnumObjectStatus.Active);
			WtSqlResults results = select.ExecuteSql();
			for (int i = 0; i < results.RowCount; i++)
			{
				o = new WtDualObject();
				o.Id = (int)results.GetValueAsDecimal("grp_id", i);
				o.Name = results.GetValueAsString("grp_name", i);
				cbGroups.Items.Add(o);
			}
			cbGroups.SelectedIndex = 0;
		}
		private void LoadDepartments()
		{
			WtDualObject o = new WtDualObject();
			o.Id = -1;
			o.Name = "<ALL>";
			cbDepartments.Items.Add(o);
			WtSqlSelect select = new WtSqlSelect();
			select.AddFromTable("department");
			select.AddSelectColumn("dept_id");
			select.AddSelectColumn("dept_name");
			select.AddWhereCriteria("record_status", "=", (int)EnumObjectStatus.Active);
			WtSqlResults results = select.ExecuteSql();
			for (int i = 0; i < results.RowCount; i++)
			{
				o = new WtDualObject();
				o.Id = results.GetValueAsInt("dept_id", i);
				o.Name = results.GetValueAsString("dept_name", i);
				cbDepartments.Items.Add(o);
			}
			cbDepartments.SelectedIndex = 0;
		}
		private void LoadAbsenceCodes()
		{
			WtSqlSelect select = new WtSqlSelect();
			select = new WtSqlSelect();
			select.AddFromTable("absent_codes");
			select.AddFromTable("payroll_codes");
			select.AddSelectColumn("abs_code");
			select.AddSelectColumn("abs_reason");
			select.AddSelectColumn("paycd_payroll_cd");
			select.AddSelectColumn("abs_pay_code");
			string strWhere = "abs_pay_code=paycd_id";
			strWhere += " and absent_codes.record_status=1";
			select.AddWhereCriteria(strWhere);
			WtSqlResults results = select.ExecuteSql();
			for (int i = 0; i < results.GetRowCount(); i++)
			{
				WtDualObject o = new WtDualObject();
				o.Id = Convert.ToInt32(results.GetValueAsString("abs_code", i));
				o.Name = results.GetValueAsString("abs_reason", i);
				cboAbsenceCode.Items.Add(o);
			}
			if (results.GetRowCount() > 0)
			{
				cboAbsenceCode.SelectedIndex = 0;
			}
		}
		#endregion
		#endregion Load HOLIDAY data and EMPLOYEES

        #region ProcessDialogKey
        protected override bool ProcessDialogKey(Keys keyData)
		{
			bool returnValue = false;
			if (keyData == Keys.Escape)
			{
				this.DialogResult = DialogResult.Cancel;
				this.Close();
				returnValue = true;
			}
            else if (keyData == Keys.F1)
            {
                returnValue = true;
                btnHelp_Click(null, null);
            }
			if (returnValue == false)
			{
				returnValue = base.ProcessDialogKey(keyData);
			}
			return returnValue;
		}
		#endregion
		#region CheckDirty
		private int CheckDirty()
		{
			int nRet = (int)DialogResult.None;
			return nRet;
		}
		#endregion

		#endregion

		#region Event methods for the various controls

		private void comboHoliday_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (comboHoliday.SelectedItem != null)
				{
					WtDualObject o = (WtDualObject)comboHoliday.SelectedItem;
					WtStatHolidays stat = new WtStatHolidays();
					stat.AddKeyField("stat_id");
					stat.StatId = o.Id;
					if (stat.Retrieve() == true)
					{
						lblHolidayDate.Text = stat.StatDate.ToShortDateString();
					}
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
			}
		}


		#region Combo change methods
		private void OnEmployeeFilterChanged()
		{
			int nGroup = -1, nDept = -1;
			try
			{
				if (cbDepartments.SelectedIndex >= 0)
				{
					int nSelected = cbDepartments.SelectedIndex;
					WtDualObject o = (WtDualObject)cbDepartments.Items[nSelected];
					nDept = o.Id;
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in OnEmployeeFilterChanged: " + ex.Message);
			}
			try
			{
				if (cbGroups.SelectedIndex >= 0)
				{
					int nSelected = cbGroups.SelectedIndex;
					WtDualObject o = (WtDualObject)cbGroups.Items[nSelected];
					nGroup = o.Id;
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in OnEmployeeFilterChanged: " + ex.Message);
			}
			try
			{
				LoadEmployees(true, nGroup, nDept);
				InitialGridSetup();
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in OnEmployeeFilterChanged: " + ex.Message);
			}
		}
		private void comboGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnEmployeeFilterChanged();
		}

		#endregion
		#region cbGroups_SelectedIndexChanged
		private void cbGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnEmployeeFilterChanged();
		}

		#endregion
		#region cboAbsenceCode_SelectedIndexChanged
		private void cboAbsenceCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (cboAbsenceCode.SelectedIndex >= 0)
				{
					int nSelected = cboAbsenceCode.SelectedIndex;
					WtDualObject o = (WtDualObject)cboAbsenceCode.Items[nSelected];
					WtSqlSelect select = new WtSqlSelect();
					select = new WtSqlSelect();
					select.AddFromTable("absent_codes");
					select.AddFromTable("payroll_codes");
					select.AddSelectColumn("abs_code");
					select.AddSelectColumn("abs_reason");
					select.AddSelectColumn("paycd_payroll_cd");
					select.AddSelectColumn("abs_pay_code");
					string strWhere = "abs_pay_code=paycd_id";
					strWhere += " and absent_codes.record_status=1";
					strWhere = strWhere + " and absent_codes.abs_code=" + o.Id.ToString();
					select.AddWhereCriteria(strWhere);
					WtSqlResults results = select.ExecuteSql();
					txtPaycode.Text = results.GetValueAsString("paycd_payroll_cd", 0);
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
			}
		}

		#endregion
		#endregion
		#region btnApply_Click
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			SqlConnection cn = null;
			SqlTransaction tran = null;
			bool bClose = false;
			string strErr = String.Empty;
			Progress progress = new Progress();
			try
			{
				GridEXRow[] rows = gridEX.GetCheckedRows();
				if (rows == null || rows.Length == 0)
				{
					MessageBox.Show("No employees are currently checked in the list. Select one or more employees in the list to start processing the holiday for the selected employees.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					bClose = true;
					return;
				}
				if (cboAbsenceCode.Items.Count == 0 || cboAbsenceCode.SelectedIndex < 0)
				{
					MessageBox.Show("No absence code is selected. Each holiday must have an absence code associated with it to tell the rules how to catagorize the time.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					bClose = true;
					return;
				}
				if (comboHoliday.SelectedItem == null || comboHoliday.SelectedIndex < 0)
				{
					MessageBox.Show("No holiday is selected from the list. Please select a holiday from the list.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					bClose = true;
					return;
				}
				WtDualObject hol = (WtDualObject)comboHoliday.SelectedItem;
				WtStatHolidays stat = new WtStatHolidays();
				stat.AddKeyField("stat_id");
				stat.StatId = hol.Id;
				if (stat.Retrieve() == true)
				{
					DateTime dateCurrentPayPeriodStart = CyvaVik.Members.GetServerTime();
					DateTime dateCurrentPayPeriodEnd = CyvaVik.Members.GetServerTime();
					CyvaVik.Members.GetPayPeriod(0, ref dateCurrentPayPeriodStart, ref dateCurrentPayPeriodEnd);
					if ((stat.StatDate.Date < dateCurrentPayPeriodStart.Date || stat.StatDate.Date > dateCurrentPayPeriodEnd.Date) && MessageBox.Show("The holiday that is being processed doesn't fall in the current pay period. Do you want to continue with processing this holiday?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question).Equals(DialogResult.No))
					{
						bClose = true;
						return;
					}
				}
				else
				{
					MessageBox.Show("Cannot retrieve the holiday information from the database.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					bClose = true;
					return;
				}
				cn = WtDbConnectionMgr.GetSqlConnection();
				tran = cn.BeginTransaction();
				ArrayList emps = new ArrayList();
				progress.ProgressMax = rows.Length;
				progress.ProgressInit();
				progress.ProgressTitle = "Processing Holiday";
				/***** Retrieve the holiday again within the transaction *****/
				hol = (WtDualObject)comboHoliday.SelectedItem;
				stat = new WtStatHolidays();
				stat.AddKeyField("stat_id");
				stat.StatId = hol.Id;
				if (stat.Retrieve(cn, tran) == true)
				{
					int nAbsenceCode = 0;
					/***** Get the selected absence code *****/
					{
						int index = cboAbsenceCode.SelectedIndex;
						WtDualObject o = (WtDualObject)cboAbsenceCode.Items[index];
						nAbsenceCode = o.Id;
					}
					/***** Get the holiday date *****/
					DateTime dateHoliday = stat.StatDate.Date;
					foreach (GridEXRow row in rows)
					{
						/***** Only record rows *****/
						if (row.RowType == RowType.Record)
						{
							/***** Check the WtAbsences table to see if the holiday has already been added *****/
							WtAbsences wtAbsences = new WtAbsences();
							wtAbsences.AddKeyField("emp_key");
							wtAbsences.AddKeyField("absence_time");
							wtAbsences.AddKeyField("absence_code");
							wtAbsences.AddKeyField("record_status");
							wtAbsences.AddKeyField("absence_date");
							wtAbsences.EmpKey = (int)row.Cells[0].Value;
							wtAbsences.AbsenceTime = wtTime1.ValueMinutes;
							wtAbsences.AbsenceCode = nAbsenceCode;
							wtAbsences.AbsenceDate = stat.StatDate.Date;
							wtAbsences.RecordStatus = (int)EnumObjectStatus.Active;
							WtAbsences[] ret = wtAbsences.RetrieveArray(cn, tran);
							/***** Add Mode and already got the holiday added *****/
							if (rbAddHoliday.Checked == true && ret.Length > 0)
							{
								WaspLogger.Log(WtLogLevel.info, "Process Holidays. Holiday is already processed for this employee, not going to process it again. " + string.Format("Emp_key: {0}; absence_time: {1}; absence_code: {2};", wtAbsences.EmpKey, wtAbsences.AbsenceTime, wtAbsences.AbsenceCode));
								progress.ProgressIncrement();
								continue;
							}
							/***** Remove Mode and haven't got the holiday added *****/
							if (rbRemoveHoliday.Checked == true && ret.Length < 1)
							{
								WaspLogger.Log(WtLogLevel.info, "Process Holidays. We are in remove holiday mode and this holiday hasn't been added to this employee, so it won't be affected. " + string.Format("Emp_key: {0}; absence_time: {1}; absence_code: {2};", wtAbsences.EmpKey, wtAbsences.AbsenceTime, wtAbsences.AbsenceCode));
								progress.ProgressIncrement();
								continue;
							}


							WtEmployee wtEmp = new WtEmployee();
							wtEmp.AddKeyField("emp_key");
							wtEmp.EmpKey = (int)row.Cells[0].Value;
							wtEmp.Retrieve();
							/***** Get the timecard information from the row value *****/
							WtTimecards tc = new WtTimecards();
							tc.AddKeyField("tc_date");
							tc.AddKeyField("tc_emp");
							tc.TcDate = CyvaVik.Members.DateTimeToTcDate(stat.StatDate);
							tc.TcEmp = wtEmp.EmpKey;
							WtAbsentCodes absCode = new WtAbsentCodes();
							absCode.AddKeyField("abs_code");
							absCode.AbsCode = nAbsenceCode;
							absCode.Retrieve();
							if (tc.Retrieve(cn, tran) == true)
							{
								tc.TcLastChanged = CyvaVik.Members.GetServerTime();
								/***** Add Mode *****/
								if (rbAddHoliday.Checked == true)
								{
									if (tc.TcOtherCode > 0 && tc.TcOtherCode != nAbsenceCode)
									{
										tc.TcOtherCode = (int)EnumBadgeAbsenceCodes.Other;
									}
									else
									{
										tc.TcOtherCode = nAbsenceCode;
									}
								}
								/***** Remove Mode *****/
								else if (rbRemoveHoliday.Checked == true)
								{
									// otherwise find out how many remains.
									WtAbsences abs = new WtAbsences();
									abs.AddKeyField("emp_key");
									abs.AddKeyField("absence_date");
									abs.AddKeyField("record_status");
									abs.EmpKey = (int)row.Cells[0].Value;
									abs.AbsenceDate = stat.StatDate.Date;
									abs.RecordStatus = (int)EnumObjectStatus.Active;
									List<WtAbsences> lstAbsences = new List<WtAbsences>(abs.RetrieveArray(cn, tran));
									lstAbsences.RemoveAll(
										delegate(WtAbsences a)
										{
											return a.AbsenceCode == nAbsenceCode && a.AbsenceTime == wtTime1.ValueMinutes;
										}
									);
									if (lstAbsences.Count == 0)
									{
										tc.TcOtherCode = 0;
									}
									else
									{
										tc.TcOtherCode = 0;
										foreach (WtAbsences a in lstAbsences)
										{
											if (tc.TcOtherCode == 0)
											{
												tc.TcOtherCode = a.AbsenceCode;
											}
											if (tc.TcOtherCode != a.AbsenceCode)
											{
												tc.TcOtherCode = (int)EnumBadgeAbsenceCodes.Other;
												break;
											}
										}
									}
								}
								if (rbAddHoliday.Checked == true)
								{
									tc.TcOthHrs += wtTime1.ValueMinutes;
								}
								/***** Remove Mode *****/
								else if (rbRemoveHoliday.Checked == true)
								{
									tc.TcOthHrs -= wtTime1.ValueMinutes * ret.Length;
								}
								tc.Update(cn, tran);
							}
							else
							{
								tc.TcEmp = wtEmp.EmpKey;
								tc.TcDate = CyvaVik.Members.DateTimeToTcDate(stat.StatDate);
								tc.TcDeptId = wtEmp.DeptId;
								tc.TcGroup = wtEmp.GroupId;
								tc.TcSchedHrs = 0;
								DateTime dtm = CyvaVik.Members.MinSqlDateTime;
								tc.TcSchedOut = dtm;
								tc.TcSchedOut = CyvaVik.Members.DateTimeCombine(dtm, tc.TcSchedOut);
								tc.TcSchedIn = dtm;
								tc.TcSchedIn = CyvaVik.Members.DateTimeCombine(dtm, tc.TcSchedIn);
								tc.TcErrors = 0;
								tc.TcChanged = (int)EnumYesNo.No;
								tc.TcLastChanged = CyvaVik.Members.GetServerTime();
								tc.TcOtherCode = nAbsenceCode;
								tc.TcOthHrs = wtTime1.ValueMinutes;
								tc.Insert(cn, tran);
							}
							/***** Add Mode *****/
							if (rbAddHoliday.Checked == true)
							{
								wtAbsences = new WtAbsences();
								wtAbsences.AbsenceAddedBy = CyvaVik.Members.m_LoggedInEmployee.EmpKey;
								wtAbsences.AbsenceAddedOn = DateTime.Now;
								wtAbsences.AbsenceCode = nAbsenceCode;
								wtAbsences.AbsenceDate = stat.StatDate.Date;
								wtAbsences.AbsenceTime = wtTime1.ValueMinutes;
								wtAbsences.RecordStatus = (int)EnumObjectStatus.Active;
								wtAbsences.AbsenceRemovedBy = 0;
								wtAbsences.AbsenceReason = "";
								wtAbsences.EmpKey = wtEmp.EmpKey;
								wtAbsences.Insert(cn, tran);
							}
							/***** Remove Mode *****/
							else if (rbRemoveHoliday.Checked == true)
							{
								for (int i = 0; i < ret.Length; i++)
								{
									wtAbsences = ret[i];
									wtAbsences.AddKeyField("absence_id");
									wtAbsences.AbsenceRemovedBy = (int)CyvaVik.Members.LoggedInEmployee;
									wtAbsences.AbsenceRemovedOn = DateTime.Now;
									wtAbsences.RecordStatus = (int)EnumObjectStatus.Closed;
									wtAbsences.Update(cn, tran);
								}
							}
							emps.Add(wtEmp.EmpKey);
						}
						progress.ProgressIncrement();
					}
					stat.StatProcessed = "Y";
					stat.Update(cn, tran);
					bClose = true;
					tran.Commit();
					WtDbConnectionMgr.CloseConnection(cn);
					foreach (int i in emps)
					{
						WaspLogger.Log(WtLogLevel.info, "Holiday added, processing timecard for emp_key: " + i.ToString() + " : Date : " + dateHoliday.ToShortDateString());
						TimecardUpdateRules.UpdateTimeCardEmpDate(i, dateHoliday);
					}
				}
				else
				{
					tran.Rollback();
					MessageBox.Show("Failed to retrieve the holiday information from the database. ID: " + hol.Id.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					bClose = true;
					return;

				}
			}
			catch (SqlException ex)
			{
				if (tran != null)
				{
					tran.Rollback();
				}
				WaspLogger.Log(WtLogLevel.error, ex.Message);
				strErr = ex.Message;
			}
			catch (WtDbException ex)
			{
				if (tran != null)
				{
					tran.Rollback();
				}
				WaspLogger.Log(WtLogLevel.error, ex.Message);
				strErr = ex.Message;
			}
			catch (Exception ex)
			{
				if (tran != null)
				{
					tran.Rollback();
				}
				WaspLogger.Log(WtLogLevel.error, ex.Message);
				strErr = ex.Message;
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(cn);
				progress.Close();
			}
			if (bClose == true)
			{
				MessageBox.Show("Completed successfully.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show("There was an error while processing the holiday.\n\n" + strErr, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		#endregion btnApply_Click
		#region btnDone_Click
		private void btnDone_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
		#region btnHelp_Click
		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			WaspHelp.ShowHelpTopic(38);
		}
		#endregion

	}
}
