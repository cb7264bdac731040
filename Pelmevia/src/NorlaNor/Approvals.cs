/*
 * Lets a user pick a pay period, check weeks within it and check employees, then inserts one
 * pending approval row per checked employee and checked week that has no active request yet, with
 * an overtime-only rule that can skip a week. Approvals_Load sets m_PayPeriodOffset,
 * GetTCPayPeriod turns that offset into m_dtPeriodStart, m_dtPeriodEnd and the PayPeriodWeek items
 * in clbPayPeriod, and LoadGridEx then queries employees for the checked weeks and fills gridEX
 * with every row checked. The paging buttons and the calendar change the offset and rerun that
 * same pair, always rebuilding the week list before the grid. btnSave_Click reads the checked grid
 * rows and checked weeks, writes the new rows, and can email employees and managers through
 * SendEmail, using intro texts read once on Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Pelmevia.Utility;
using Pelmevia.Generated;
using Pelmevia.DataAccess;
using Pelmevia.WtListGridHelper;
using CyvaVik;
using System.Data.SqlClient;
using System.Collections;
using System.Security.Principal;
using Pelmevia.NorlaNor.Rules;
using Pelmevia.Utility.Email;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Dialog for creating pending approval requests for the checked weeks of one pay period and
	/// the checked employees, and optionally emailing them and their managers. All requests from
	/// one save are written in a single transaction.
	/// </summary>
	public class Approvals : System.Windows.Forms.Form
	{
        private System.Windows.Forms.GroupBox gpSeperator;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox gbWeek;
        private System.Windows.Forms.Label lblPayPeriod;
        private System.Windows.Forms.GroupBox gbEmployee;
        /// <summary>
        /// Employee list. Its selector column is set up by LoadGridColumns and RefreshGridUILayout,
        /// and btnSave_Click reads the checked record rows from it.
        /// </summary>
        private WtListGrid.WtListGrid gridEX;
        private System.ComponentModel.IContainer components;
        private Button btnPreviousPayPeriod;
        private Button btnNextPayPeriod;
        private TextBox tbPayPeriod;
        private DateTimePicker dtPayPeriod;
        /// <summary>
        /// Holds the PayPeriodWeek items built by GetTCPayPeriod, all checked at first. The checked
        /// ones drive both the grid query and the save.
        /// </summary>
        private CheckedListBox clbPayPeriod;
        private Label label1;
        /// <summary>
        /// Enabled in Approvals_Load only when a mail server is reported as configured. When
        /// checked, it turns on the email pre-check and the sends in btnSave_Click.
        /// </summary>
        private CheckBox cbSendEmail;
        private ToolTip toolTip1;
        /// <summary>
        /// Tested by CheckDirty before a calendar jump and cleared by ClearDirty after it. While it
        /// is false, CheckDirty asks nothing.
        /// </summary>
        private bool m_bDirty;
        /// <summary>
        /// Start and end of the shown pay period, filled by GetTCPayPeriod through
        /// Members.GetPayPeriod. The period text and the week list are both built from these two
        /// values.
        /// </summary>
        private DateTime m_dtPeriodStart;
        private DateTime m_dtPeriodEnd;
        /// <summary>
        /// Pay periods counted from the current one: 0 is the current period, -1 the one before,
        /// and so on. The paging buttons and the calendar change it, and GetTCPayPeriod turns it
        /// into dates.
        /// </summary>
        private int m_PayPeriodOffset;
        /// <summary>
        /// One entry in clbPayPeriod. ToString is the text the list shows, and dtFirstDateOfWeek
        /// drives every query. The week always spans that day plus 6.
        /// </summary>
        public class PayPeriodWeek
        {
            public string strWeekDate;
            public DateTime dtFirstDateOfWeek;
            /// <summary>
            /// Stores both values as given. The display text and the date are not checked against
            /// each other.
            /// </summary>
            public PayPeriodWeek(string strDate, DateTime dt)
            {
                strWeekDate = strDate;
                dtFirstDateOfWeek = dt;
            }

            override public string ToString()
            {
                return strWeekDate;
            }
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns toolTip1, which was created with it, so disposing components also
			// releases the tooltip.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Approvals));
            this.gpSeperator = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.gbWeek = new System.Windows.Forms.GroupBox();
            this.clbPayPeriod = new System.Windows.Forms.CheckedListBox();
            this.btnPreviousPayPeriod = new System.Windows.Forms.Button();
            this.btnNextPayPeriod = new System.Windows.Forms.Button();
            this.tbPayPeriod = new System.Windows.Forms.TextBox();
            this.dtPayPeriod = new System.Windows.Forms.DateTimePicker();
            this.lblPayPeriod = new System.Windows.Forms.Label();
            this.gbEmployee = new System.Windows.Forms.GroupBox();
            this.gridEX = new WtListGrid.WtListGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.cbSendEmail = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.gbWeek.SuspendLayout();
            this.gbEmployee.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).BeginInit();
            this.SuspendLayout();
            // 
            // gpSeperator
            // 
            this.gpSeperator.Location = new System.Drawing.Point(12, 556);
            this.gpSeperator.Name = "gpSeperator";
            this.gpSeperator.Size = new System.Drawing.Size(497, 8);
            this.gpSeperator.TabIndex = 18;
            this.gpSeperator.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(322, 570);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(106, 23);
            this.btnSave.TabIndex = 19;
            this.btnSave.Text = "&Request Approval";
            this.toolTip1.SetToolTip(this.btnSave, "Click to request approvals for the selected weeks and employees.");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(434, 570);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 20;
            this.btnClose.Text = "&Exit";
            this.toolTip1.SetToolTip(this.btnClose, "Select when done to close this window");
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(13, 570);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 21;
            this.btnHelp.Text = "&Help (F1)";
            this.toolTip1.SetToolTip(this.btnHelp, "F1 or click to see help for this page");
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // gbWeek
            // 
            this.gbWeek.Controls.Add(this.clbPayPeriod);
            this.gbWeek.Controls.Add(this.btnPreviousPayPeriod);
            this.gbWeek.Controls.Add(this.btnNextPayPeriod);
            this.gbWeek.Controls.Add(this.tbPayPeriod);
            this.gbWeek.Controls.Add(this.dtPayPeriod);
            this.gbWeek.Controls.Add(this.lblPayPeriod);
            this.gbWeek.Location = new System.Drawing.Point(11, 49);
            this.gbWeek.Name = "gbWeek";
            this.gbWeek.Size = new System.Drawing.Size(497, 161);
            this.gbWeek.TabIndex = 22;
            this.gbWeek.TabStop = false;
            this.gbWeek.Text = "Select Weeks by Pay Period";
            this.gbWeek.Enter += new System.EventHandler(this.gbWeek_Enter);
            // 
            // clbPayPeriod
            // 
            this.clbPayPeriod.FormattingEnabled = true;
            this.clbPayPeriod.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.clbPayPeriod.Location = new System.Drawing.Point(75, 54);
            this.clbPayPeriod.Name = "clbPayPeriod";
            this.clbPayPeriod.Size = new System.Drawing.Size(328, 94);
            this.clbPayPeriod.TabIndex = 121;
            this.toolTip1.SetToolTip(this.clbPayPeriod, "Weeks in this pay period. Check weeks you want to request approvals for.");
            // 
            // btnPreviousPayPeriod
            // 
            this.btnPreviousPayPeriod.Location = new System.Drawing.Point(43, 33);
            this.btnPreviousPayPeriod.Name = "btnPreviousPayPeriod";
            this.btnPreviousPayPeriod.Size = new System.Drawing.Size(32, 22);
            this.btnPreviousPayPeriod.TabIndex = 117;
            this.btnPreviousPayPeriod.Text = "<<";
            this.toolTip1.SetToolTip(this.btnPreviousPayPeriod, "Previous Pay Period");
            this.btnPreviousPayPeriod.UseVisualStyleBackColor = true;
            this.btnPreviousPayPeriod.Click += new System.EventHandler(this.btnPreviousPayPeriod_Click);
            // 
            // btnNextPayPeriod
            // 
            this.btnNextPayPeriod.Location = new System.Drawing.Point(421, 33);
            this.btnNextPayPeriod.Name = "btnNextPayPeriod";
            this.btnNextPayPeriod.Size = new System.Drawing.Size(32, 22);
            this.btnNextPayPeriod.TabIndex = 119;
            this.btnNextPayPeriod.Text = ">>";
            this.toolTip1.SetToolTip(this.btnNextPayPeriod, "Next Pay Period");
            this.btnNextPayPeriod.UseVisualStyleBackColor = true;
            this.btnNextPayPeriod.Click += new System.EventHandler(this.btnNextPayPeriod_Click);
            // 
            // tbPayPeriod
            // 
            this.tbPayPeriod.Location = new System.Drawing.Point(75, 34);
            this.tbPayPeriod.Name = "tbPayPeriod";
            this.tbPayPeriod.ReadOnly = true;
            this.tbPayPeriod.Size = new System.Drawing.Size(328, 20);
            this.tbPayPeriod.TabIndex = 120;
            this.tbPayPeriod.TabStop = false;
            this.toolTip1.SetToolTip(this.tbPayPeriod, "Selected Pay Period. Click to select from a calendar.");
            // 
            // dtPayPeriod
            // 
            this.dtPayPeriod.Location = new System.Drawing.Point(402, 34);
            this.dtPayPeriod.Name = "dtPayPeriod";
            this.dtPayPeriod.Size = new System.Drawing.Size(20, 20);
            this.dtPayPeriod.TabIndex = 118;
            this.dtPayPeriod.CloseUp += new System.EventHandler(this.dtPayPeriod_CloseUp);
            // 
            // lblPayPeriod
            // 
            this.lblPayPeriod.AutoSize = true;
            this.lblPayPeriod.Location = new System.Drawing.Point(72, 18);
            this.lblPayPeriod.Name = "lblPayPeriod";
            this.lblPayPeriod.Size = new System.Drawing.Size(313, 13);
            this.lblPayPeriod.TabIndex = 5;
            this.lblPayPeriod.Text = "Pay Period: (weeks that end in the selected pay period are shown)";
            // 
            // gbEmployee
            // 
            this.gbEmployee.Controls.Add(this.gridEX);
            this.gbEmployee.Location = new System.Drawing.Point(11, 217);
            this.gbEmployee.Name = "gbEmployee";
            this.gbEmployee.Size = new System.Drawing.Size(496, 317);
            this.gbEmployee.TabIndex = 23;
            this.gbEmployee.TabStop = false;
            this.gbEmployee.Text = "Select Employees";
            // 
            // gridEX
            // 
            this.gridEX.BackColor = System.Drawing.Color.White;
            this.gridEX.EnableFilter = false;
            this.gridEX.EnableGrouping = true;
            this.gridEX.Location = new System.Drawing.Point(11, 22);
            this.gridEX.Name = "gridEX";
            this.gridEX.PageText = "Page";
            this.gridEX.ReportTitle = "";
            this.gridEX.Size = new System.Drawing.Size(475, 285);
            this.gridEX.TabIndex = 0;
            this.toolTip1.SetToolTip(this.gridEX, "List of employees who had time for the selected pay period. Check employees for w" +
        "hom you are requesting approvals.");
            this.gridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.OfficeXP;
            this.gridEX.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX_CellEdited);
            this.gridEX.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX_CellValueChanged);
            this.gridEX.CurrentCellChanged += new System.EventHandler(this.gridEX_CurrentCellChanged);
            this.gridEX.CellUpdated += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX_CellUpdated);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(13, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(494, 43);
            this.label1.TabIndex = 24;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // cbSendEmail
            // 
            this.cbSendEmail.AutoSize = true;
            this.cbSendEmail.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbSendEmail.Location = new System.Drawing.Point(138, 540);
            this.cbSendEmail.Name = "cbSendEmail";
            this.cbSendEmail.Size = new System.Drawing.Size(290, 17);
            this.cbSendEmail.TabIndex = 25;
            this.cbSendEmail.Text = "Send employees and managers emails for new requests.";
            this.toolTip1.SetToolTip(this.cbSendEmail, "Check to send employees and managers emails for new requests. Must be logged in a" +
        "s an employee with an email address to use this feature.");
            this.cbSendEmail.UseVisualStyleBackColor = true;
            // 
            // Approvals
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(520, 604);
            this.Controls.Add(this.cbSendEmail);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbEmployee);
            this.Controls.Add(this.gbWeek);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.gpSeperator);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Approvals";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Request Approvals";
            this.Load += new System.EventHandler(this.Approvals_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Approvals_HelpRequested);
            this.gbWeek.ResumeLayout(false);
            this.gbWeek.PerformLayout();
            this.gbEmployee.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Intro texts for the employee and manager emails, read from the email text records on
        /// Load. Both start empty, so a failed lookup still leaves a usable string to prepend to
        /// the week details.
        /// </summary>
        private string m_ApproveEmployeeEmailText = "";
        private string m_ApproveManagerEmailText = "";

        private WtSMTPMail m_SMTPMailSender = new WtSMTPMail();
        private WtSMTPConfig m_SMTPConfiguration = new WtSMTPConfig();

		/// <summary>
		/// Only builds the controls and wires their events. The queries run in Approvals_Load,
		/// which InitializeComponent attaches to Load.
		/// </summary>
		public Approvals()
		{
			InitializeComponent();
		}

        private void Approvals_Load(object sender, System.EventArgs e)
        {
            // Opens on the pay period before the current one (offset 0). The Next button disables
            // itself on reaching 0, so paging never goes past the current period.
            m_PayPeriodOffset = -1;
            // Must run before LoadGridEx, which reads the checked PayPeriodWeek items this call
            // creates. It also clears the placeholder items the designer added, so every later
            // cast to PayPeriodWeek holds.
            GetTCPayPeriod();
            LoadGridEx();
            // Runs after LoadGridEx because it addresses columns that the grid load creates.
            LoadGridColumns();

            WtEmailText wtEmailText = new WtEmailText();
            // These two key fields make Retrieve match on email_id and record_status. Only EmailId
            // changes between the two lookups, so the same object is reused for both.
            wtEmailText.AddKeyField("email_id");
            wtEmailText.AddKeyField("record_status");
            // The first record fetched fills the employee text and the second fills the manager
            // text. If either is missing, that text stays empty and emails carry only the week
            // details.
            wtEmailText.EmailId = 1;
            wtEmailText.RecordStatus = 1;

            if (wtEmailText.Retrieve() == true)
            {
                m_ApproveEmployeeEmailText = wtEmailText.EmailLineText;
            }

            wtEmailText.EmailId = 2;
            wtEmailText.RecordStatus = 1;

            if (wtEmailText.Retrieve() == true)
            {
                m_ApproveManagerEmailText = wtEmailText.EmailLineText;
            }

            //Check if SMTP properties are configured
            cbSendEmail.Enabled = false;
            // Email stays unavailable unless the remote object exists and reports a configured
            // mail server.
            if (Members.m_RemoteObject != null && Members.m_RemoteObject.IsEmailServerConfigured())
            {
                cbSendEmail.Enabled = true;
            }
        }

        /// <summary>
        /// Returns false only when the user picks Cancel. Yes and No both let the caller go on.
        /// </summary>
        private bool CheckDirty()
        {
            // Starts true, so when nothing is marked dirty the caller proceeds without a prompt.
            bool bProceed = true;

            if (m_bDirty)
            {
                DialogResult result = MessageBox.Show("You have selected employee to be approved. Do you want to request approvals before continuing? If you choose no, approvals will not be requested.", "Save?", MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Yes)
                {
                    bProceed = true;
                }
                else if (result == DialogResult.No)
                {
                    bProceed = true;
                }
                else
                {
                    // Cancel is the only answer that stops the caller. dtPayPeriod_CloseUp then
                    // keeps the current period and grid.
                    bProceed = false;
                }
            }

            return bProceed;
        }

        private void SetDirty()
        {
            m_bDirty = true;
        }

        private void ClearDirty()
        {
            // Called by dtPayPeriod_CloseUp once the new period and grid are loaded.
            m_bDirty = false;
        }

        private void LoadGridColumns()
        {
            try
            {
                // The grouping menu and show/hide are turned off so the user cannot hide the
                // selector column set below. Editing is allowed so that the checkbox can change.
                gridEX.AllowGroupingMenu = false;
                gridEX.AllowShowHide = false;
                gridEX.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

                // Columns are addressed by position, so changing the order of the select list in
                // LoadGridEx changes which column becomes the checkbox selector.
                gridEX.RootTable.Columns[1].ActAsSelector = true;
                gridEX.RootTable.Columns[1].ColumnType = Janus.Windows.GridEX.ColumnType.CheckBox;
                gridEX.RootTable.Columns[1].Width = 30;
                gridEX.RootTable.Columns[1].EditType = Janus.Windows.GridEX.EditType.CheckBox;
                gridEX.RootTable.Columns[2].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[3].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[4].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[5].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[6].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[7].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                // Hidden but still read by name in btnSave_Click to get each row's key, so it has
                // to stay in the select list.
                gridEX.RootTable.Columns["emp_key"].Visible = false;

                // Replaces any sort restored from saved settings with last name ascending.
                gridEX.RootTable.SortKeys.Clear();
                Janus.Windows.GridEX.GridEXColumn col1 = gridEX.RootTable.Columns["emp_lname"];
                Janus.Windows.GridEX.GridEXSortKey sort1 = new Janus.Windows.GridEX.GridEXSortKey(col1, Janus.Windows.GridEX.SortOrder.Ascending);
                gridEX.RootTable.SortKeys.Add(sort1);
            }
            catch (Exception ex)
            {
                // Any failure, such as the grid having fewer columns than the indexes above, is
                // logged and the remaining setup steps are skipped.
                WaspLogger.Log(WtLogLevel.ERROR, "Exception in LoadGridColumns " + ex.Message);
            }
        }

        /// <summary>
        /// Called by every LoadGridEx after saved settings are restored, so the selector and
        /// read-only columns are reapplied on each reload.
        /// </summary>
        private void RefreshGridUILayout()
        {
            try
            {
                gridEX.AllowGroupingMenu = false;
                gridEX.AllowShowHide = false;
                gridEX.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

                gridEX.RootTable.Columns[1].ActAsSelector = true;
                gridEX.RootTable.Columns[1].ColumnType = Janus.Windows.GridEX.ColumnType.CheckBox;
                gridEX.RootTable.Columns[1].Width = 30;
                gridEX.RootTable.Columns[1].EditType = Janus.Windows.GridEX.EditType.CheckBox;
                gridEX.RootTable.Columns[2].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[3].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[4].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                gridEX.RootTable.Columns[5].EditType = Janus.Windows.GridEX.EditType.NoEdit;

                // Every reload checks all rows, so the selection resets whenever the period or
                // weeks change and after each save.
                gridEX.CheckAllRecords();
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.ERROR, "Exception in RefreshGridUILayout " + ex.Message);
            }
        }


        private void LoadGridEx()
        {
            try
            {
                // Layout is held while the grid is rebuilt and resumed at the end of the try
                // block.
                this.SuspendLayout();

                // Built from the weeks checked in clbPayPeriod. With no weeks checked it is empty.
                ArrayList arrEmployees = GetEmployeesWhoNeedApproval();

                WtSqlSelect select = new WtSqlSelect();
                select.AddFromTable("employee");
                select.AddFromTable("department");
                select.AddFromTable("groups");
                select.AddSelectColumn("emp_key");
                select.AddSelectColumn("emp_job");
                select.AddSelectColumn("emp_lname");
                select.AddSelectColumn("emp_fname");
                select.AddSelectColumn("emp_mname");
                select.AddSelectColumn("badge_no");
                select.AddSelectColumn("dept_name");
                select.AddSelectColumn("grp_name");
                // Only active employees are included, joined to their department and group on the
                // id columns.
                select.AddWhereCriteria("employee.record_status", "=", 1);
                select.AddWhereCriteria("employee.dept_id", "=", "department.dept_id", false);
                select.AddWhereCriteria("employee.group_id", "=", "groups.grp_id", false);
                // Keeps the IN list from being empty, which SQL rejects. The grid then shows only
                // rows whose emp_key is 0, if any.
                if (arrEmployees.Count == 0)
                    arrEmployees.Add(0);
                select.AddWhereCriteria("emp_key", " in ", arrEmployees, false);

                WtSqlResults results = select.ExecuteSql();

                // Loads the query result into gridEX. After this the column indexes and names used
                // below exist.
                Pelmevia.WtListGridHelper.GridHelper.LoadGridWithWtSqlResults(gridEX, results);

                // Saved user settings are restored first, and the forced layout is applied after
                // them so the saved layout cannot undo the checkbox column.
                Pelmevia.WtListGridHelper.GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, this.Name, gridEX);
                // Column headers come from WtLabels.ht_Labels rather than the raw column names.
                GridHelper.LoadColumnHeaderFromGroupLabels(gridEX, WtLabels.ht_Labels, 1, results);
                RefreshGridUILayout();
                gridEX.Refresh();

                // RefreshGridUILayout has just checked every row, so Request Approval ends up
                // enabled whenever the query returned at least one employee and disabled for an
                // empty grid.
                bool bChecked = false;
                Janus.Windows.GridEX.GridEXRow curRow;
                for (int row_no = 0; row_no < gridEX.RowCount; row_no++)
                {
                    curRow = gridEX.GetRow(row_no);
                    // Group rows are skipped because grouping is enabled. Only record rows count
                    // as a selection.
                    if (curRow.RowType == Janus.Windows.GridEX.RowType.Record && curRow.IsChecked == true)
                    {
                        bChecked = true;
                        break;
                    }
                }

                if (bChecked)
                {
                    btnSave.Enabled = true;
                }
                else
                {
                    btnSave.Enabled = false;
                }
                this.ResumeLayout();
            }
            catch (Exception ex)
            {
                // A failure is only logged, and the grid and button keep whatever state they had
                // reached.
                WaspLogger.Log(WtLogLevel.ERROR, "Exception in LoadGridEx " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the distinct keys from EmployeeRules for all checked weeks, in first-seen order.
        /// LoadGridEx uses them as the emp_key IN list.
        /// </summary>
        private ArrayList GetEmployeesWhoNeedApproval()
        {
            ArrayList arrAllEmployeesOnTimecards = new ArrayList();
            string strUserName = "";

            foreach (var itemChecked in clbPayPeriod.CheckedItems)
            {
                // The cast holds because GetTCPayPeriod adds only PayPeriodWeek items to
                // clbPayPeriod.
                PayPeriodWeek weekDate = (PayPeriodWeek)itemChecked;
                // Each checked week is queried separately, from its first day to 6 days later.
                ArrayList arrEmpTcSummaryList = EmployeeRules.GetEmployeesWhoseTimeCardsRequestApproval(weekDate.dtFirstDateOfWeek, weekDate.dtFirstDateOfWeek.AddDays(6), ref strUserName);

                for (int i = 0; i < arrEmpTcSummaryList.Count; i++)
                {
                    // An employee with time in several checked weeks is added only once.
                    if (!arrAllEmployeesOnTimecards.Contains(arrEmpTcSummaryList[i]))
                    {
                        arrAllEmployeesOnTimecards.Add(arrEmpTcSummaryList[i]);
                    }
                }
            }

            return arrAllEmployeesOnTimecards;
        }

        private void SetPayPeriodText()
        {
            // Shown in the read-only box above the week list as the start and end in long date
            // form.
            tbPayPeriod.Text = m_dtPeriodStart.ToLongDateString() + " to " + m_dtPeriodEnd.ToLongDateString();
        }

        private void GetTCPayPeriod()
        {
            // Fills m_dtPeriodStart and m_dtPeriodEnd by ref for m_PayPeriodOffset.
            Members.GetPayPeriod(m_PayPeriodOffset, ref m_dtPeriodStart, ref m_dtPeriodEnd);

            WaspLogger.Log(WtLogLevel.DEBUG, (m_dtPeriodStart.ToString() + " , " + m_dtPeriodEnd.ToString()));

            SetPayPeriodText();

            // Populate the week.
            clbPayPeriod.Items.Clear();

            // Get the first day of the pay period.
            DateTime dtFirstDateOfWeek;
            DateTime dtLastDateOfWeek;
            // The walk starts from the week that holds the period start. That week is listed even
            // when it starts before the period, as long as it ends within it.
            dtFirstDateOfWeek = Members.GetFirstDayOfThisWeek(m_dtPeriodStart);
            dtLastDateOfWeek = dtFirstDateOfWeek.AddDays(6);

            // Get the first day of the last week of the pay period.
            DateTime dtPayPeriodFirstDateOfWeek;
            // This is the last day of the week that contains the period end, not a first day. The
            // loop below stops before that week.
            dtPayPeriodFirstDateOfWeek = (Members.GetFirstDayOfThisWeek(m_dtPeriodEnd)).AddDays(6);

            String strDateTemp;
            // Populate all complete weeks. 
            while (dtLastDateOfWeek < dtPayPeriodFirstDateOfWeek)
            {
                // Weeks that end after the period end are never listed, matching the label's rule
                // of weeks that end in the period.
                if (dtLastDateOfWeek <= m_dtPeriodEnd)
                {
                    strDateTemp = dtFirstDateOfWeek.ToLongDateString() + " to " + dtLastDateOfWeek.ToLongDateString();
                    // Each listed week is added checked, so by default the grid and the save cover
                    // all weeks of the period.
                    clbPayPeriod.Items.Add(new PayPeriodWeek(strDateTemp, dtFirstDateOfWeek), CheckState.Checked);
                }

                // The next week starts the day after the previous one ends, so week starts stay
                // seven days apart.
                dtFirstDateOfWeek = dtLastDateOfWeek.AddDays(1);
                dtLastDateOfWeek = dtFirstDateOfWeek.AddDays(6);
            }

            // Populate a partial last week.
            if (dtLastDateOfWeek <= m_dtPeriodEnd)
            {
                strDateTemp = dtFirstDateOfWeek.ToLongDateString() + " to " + dtPayPeriodFirstDateOfWeek.ToLongDateString();
                clbPayPeriod.Items.Add(new PayPeriodWeek(strDateTemp, dtFirstDateOfWeek), CheckState.Checked);
            }
            clbPayPeriod.Invalidate();
        }

        private void btnPreviousPayPeriod_Click(object sender, System.EventArgs e)
        {
            // There is no lower limit, so Previous can page back any number of periods.
            m_PayPeriodOffset--;
            // The week list is built first and the grid second, since the grid query reads the new
            // weeks. All new weeks come checked, so the grid covers the whole period.
            GetTCPayPeriod();
            // Needed because reaching offset 0 with Next disables that button.
            btnNextPayPeriod.Enabled = true;
            LoadGridEx();
        }

        private void btnNextPayPeriod_Click(object sender, System.EventArgs e)
        {
            m_PayPeriodOffset++;
            GetTCPayPeriod();
            // Offset 0 is the current pay period, the last one reachable with Next.
            if (m_PayPeriodOffset == 0)
            {
                btnNextPayPeriod.Enabled = false;
            }
            LoadGridEx();
        }

        private void dtPayPeriod_CloseUp(object sender, System.EventArgs e)
        {
            try
            {
                // When CheckDirty returns false the period, weeks and grid stay as they were.
                if (CheckDirty())
                {
                    DateTime dtPayPeriodStart0;
                    DateTime dtPayPeriodStart1;
                    // The values are only placeholders, because ref arguments must be assigned.
                    // GetPayPeriod overwrites both with the current period's start and end.
                    dtPayPeriodStart0 = Members.GetServerTime();
                    dtPayPeriodStart1 = Members.GetServerTime();
                    // Offset 0 fetches the current period, which is the reference point for the
                    // offset computed below.
                    Members.GetPayPeriod(0, ref dtPayPeriodStart0, ref dtPayPeriodStart1);
                    // Counting starts from the week that holds the picked date, not from the date
                    // itself.
                    DateTime dtWeekStart = Members.GetFirstDayOfThisWeek(dtPayPeriod.Value);
                    int nOffset = 0;
                    // A date inside the current period leaves the offset at 0.
                    if (dtPayPeriod.Value.Date < dtPayPeriodStart0 || dtPayPeriod.Value.Date > dtPayPeriodStart1) // if date is outside pay period
                    {
                        if (dtWeekStart.Date <= dtPayPeriodStart0) // date is before current pay period start, offset is negative
                        {
                            // Counts whole pay-period lengths back from the picked week to the
                            // current start. With 14-day periods starting on the 15th, a week
                            // starting on the 1st gives -1.
                            for (DateTime dtStart = dtWeekStart; dtStart.Date < dtPayPeriodStart0; dtStart = dtStart.AddDays(Members.GetMonthlyPayperiodDayCount(dtPayPeriodStart0)))
                                nOffset--;
                        }
                        else // date is after current pay period start, offset is positive
                        {
                            // With 14-day periods starting on the 15th, a week starting on the
                            // 29th counts the 15th and the 29th, giving 2. The decrement below
                            // turns that into offset 1.
                            for (DateTime dtStart = dtPayPeriodStart0; dtStart.Date <= dtWeekStart.Date; dtStart = dtStart.AddDays(Members.GetMonthlyPayperiodDayCount(dtPayPeriodStart0)))
                                nOffset++;
                            nOffset--; // first pay period in loop is not wanted
                        }
                    }
                    // GetTCPayPeriod then turns this offset into dates in the same way the paging
                    // buttons do.
                    m_PayPeriodOffset = nOffset;
                    
                    GetTCPayPeriod();
                    LoadGridEx();
                    ClearDirty();
                }
            }
            catch (Exception ex)
            {
                // Failures here are shown to the user as well as logged.
                MessageBox.Show("PayPeriod_CloseUp Exception: " + ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.ERROR, "PayPeriod_CloseUp Exception: " + ex.Message);
            }
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            SqlConnection dbConnection = null;
            SqlTransaction dbTransaction = null;

            try
            {
                // Set false by the email pre-check when an address is missing. Nothing is written
                // then, but the grid is still reloaded below.
                bool bContinue = true;

                // Check for email addresses in every selected employee if the send email checkbox is checked
                if (cbSendEmail.Checked)
                {
                    Janus.Windows.GridEX.GridEXRow curRow;
                    for (int row_no = 0; row_no < gridEX.RowCount; row_no++)
                    {
                        curRow = gridEX.GetRow(row_no);

                        if (curRow.RowType == Janus.Windows.GridEX.RowType.Record && curRow.IsChecked == true)
                        {
                            // Check employee emails
                            int nEmpKey = Convert.ToInt32(curRow.Cells["emp_key"].Value.ToString());
                            // A row is flagged only when its approval rule applies and no address
                            // is found. The loop stops at the first flagged row and shows one
                            // warning.
                            if (EmployeeRules.EmployeeRequiresEmployeeApproval(nEmpKey) && string.IsNullOrEmpty(EmployeeRules.GetEmployeeEmail(nEmpKey)))
                            {
                                string sMessage = string.Format("The employee {0} or his/her supervisor doesn't have an email address configured. Please configure the email address for this employee or manager to allow email notifications.", Members.GetEmployeeName(nEmpKey, false));
                                MessageBox.Show(sMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                bContinue = false;
                                break;
                            }
                            
                            // Checks if the employee's manager requires manager approval and checks if the manager has an email address setup
                            if (EmployeeRules.EmployeeRequiresManagerApproval(nEmpKey) && string.IsNullOrEmpty(EmployeeRules.GetEmployeeManagerEmail(nEmpKey)))
                            {
                                // The employee record is fetched here only to get ManagerKey for
                                // the warning text.
                                WtEmployee empRecord = Members.GetEmployeeRecord(nEmpKey);
                                string sMessage = string.Format("The manager {0} doesn't have an email address configured. Please configure the email address for this manager.", Members.GetEmployeeName(empRecord.ManagerKey, false));
                                MessageBox.Show(sMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                bContinue = false;
                                break;
                            }
                        }
                    }
                    
                }

                if(bContinue == true)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;

                        // The connection opened here is closed in the finally block, whether the
                        // transaction commits or rolls back.
                        dbConnection = WtDbConnectionMgr.GetSqlConnection();
                        // Every insert for every checked employee and week goes through this one
                        // transaction. An exception anywhere rolls all of them back.
                        dbTransaction = dbConnection.BeginTransaction();

                        // Holds the most recent employee address looked up. It is refreshed before
                        // each send.
                        string strEmailEmployeeTimeReject = "";
                        WtSqlCmd sqlCmd;
                        for (int row_no = 0; row_no < gridEX.RowCount; row_no++)
                        {
                            Janus.Windows.GridEX.GridEXRow curRow = gridEX.GetRow(row_no);

                            String strTemp = "";
                            // Reset for each employee. It becomes true when at least one week for
                            // this employee got a new row, and it gates the manager email.
                            bool bNewRequest = false;
                            if (curRow.RowType == Janus.Windows.GridEX.RowType.Record && curRow.IsChecked == true)
                            {
                                Int32 emp_key = Convert.ToInt32(curRow.Cells["emp_key"].Value.ToString());
                                // Read once per employee for ApprovalOnOvertimeOnly, which is
                                // tested for every week.
                                WtEmployee empRecord = Members.GetEmployeeRecord(emp_key);
                                // Each checked employee is crossed with each checked week, so 3
                                // employees and 2 weeks give up to 6 inserts.
                                foreach (var itemChecked in clbPayPeriod.CheckedItems)
                                {
                                    int nMinutesApproved = 0;
                                    // Builds the week list for the manager email. The first entry
                                    // is prefixed with a space and later ones with ", ". Text is
                                    // added only when email is checked.
                                    if (strTemp.Trim().Length > 0)
                                        strTemp += ", ";
                                    else
                                        strTemp += " ";
                                    PayPeriodWeek weekDate = (PayPeriodWeek)itemChecked;
                                    
                                    // Looks up the employee's active weekly totals row by the
                                    // week's first day and the employee key.
                                    WtTotalsWeek totalsWeek = new WtTotalsWeek();
                                    totalsWeek.AddKeyField("first_day");
                                    totalsWeek.AddKeyField("emp_key");
                                    totalsWeek.AddKeyField("record_status");
                                    totalsWeek.EmpKey = emp_key;
                                    totalsWeek.FirstDay = weekDate.dtFirstDateOfWeek.Date;
                                    totalsWeek.RecordStatus = 1;
                                    // For an employee without the overtime-only flag, a missing
                                    // totals row does not block the request. The request is
                                    // inserted with 0 minutes.
                                    if (totalsWeek.Retrieve() == true) 
                                    { 
                                        // Total minutes for the week, for example 2400 regular +
                                        // 300 Ot + 0 + 0 + 0 = 2700. It stays 0 when the employee
                                        // has no active weekly totals row.
                                        nMinutesApproved = totalsWeek.Regular + totalsWeek.Ot + totalsWeek.Ot2 + totalsWeek.CaPlus + totalsWeek.AbsenceUnpaid; 
                                    }

                                    // For employees flagged for overtime-only approval, a week
                                    // with no Ot, Ot2 or CaPlus creates no request and sends no
                                    // email.
                                    if (empRecord.ApprovalOnOvertimeOnly == true && totalsWeek.Ot + totalsWeek.Ot2 + totalsWeek.CaPlus == 0)
                                    {
                                        // If this field indicates approval only on OT then don't request approvals for empoyees with 0 OT
                                        continue;
                                    }
                                    
                                    // Keyed on record_status, approval_end and emp_key, the same
                                    // values the insert below writes.
                                    WtApprovals approval = new WtApprovals();
                                    approval.AddKeyField("record_status");
                                    approval.RecordStatus = 1;
                                    approval.AddKeyField("approval_end");
                                    // Must equal the approval_end inserted below, or the duplicate
                                    // lookup would miss existing requests.
                                    approval.ApprovalEnd = weekDate.dtFirstDateOfWeek.AddDays(6).Date;
                                    approval.AddKeyField("emp_key");
                                    approval.EmpKey = emp_key;
                                    // An active request with the same employee and week end is not
                                    // duplicated and triggers no email. The lookup runs inside the
                                    // transaction, so it also sees rows inserted earlier in this
                                    // save.
                                    if (approval.Retrieve(dbConnection, dbTransaction) == false)
                                    {
                                        sqlCmd = new WtSqlCmd();
                                        sqlCmd.AddTable("approvals");
                                        sqlCmd.AddColumnValue("emp_key", emp_key);
                                        // Uses the client machine's date, not
                                        // Members.GetServerTime.
                                        sqlCmd.AddColumnValue("date_approval_requested", DateTime.Today);
                                        sqlCmd.AddColumnValue("approval_start", weekDate.dtFirstDateOfWeek.Date);
                                        sqlCmd.AddColumnValue("approval_end", weekDate.dtFirstDateOfWeek.AddDays(6).Date);
                                        // No rejection yet: the minimum SQL date here and
                                        // approval_complete 'F' together mark the request as open.
                                        sqlCmd.AddColumnValue("rejected_date", Members.MinSqlDateTime);
                                        sqlCmd.AddColumnValue("approval_complete", 'F');
                                        // Stores the week total computed above, which is 0 when no
                                        // totals row was found.
                                        sqlCmd.AddColumnValue("minutes_approved", nMinutesApproved);
                                        sqlCmd.AddColumnValue("record_status", 1);
                                        // Runs on the shared connection and transaction, so the
                                        // row is not visible outside until Commit.
                                        sqlCmd.ExecuteInsert(dbConnection, dbTransaction);
                                        bNewRequest = true;

                                        // Email the employee 
                                        if (cbSendEmail.Checked)
                                        {
                                            // The number in parentheses is nMinutesApproved for
                                            // that week.
                                            string strInformationalText = " " + weekDate.dtFirstDateOfWeek.Date.ToShortDateString() + " (" + nMinutesApproved.ToString() + ")";
                                            strTemp += strInformationalText;

                                            // Only employees flagged for employee approval get
                                            // their own email, one per new week. Two new weeks
                                            // therefore give two employee emails, sent from the
                                            // logged-in employee's address.
                                            if (EmployeeRules.EmployeeRequiresEmployeeApproval(emp_key))
                                            {
                                                strEmailEmployeeTimeReject = EmployeeRules.GetEmployeeEmail(emp_key);
                                                SendEmail(m_ApproveEmployeeEmailText + strInformationalText, strEmailEmployeeTimeReject, Members.m_LoggedInEmployee.Email);
                                            }
                                        } 
                                    }
                                }

                                // Email the employee's manager
                                if (bNewRequest && cbSendEmail.Checked && EmployeeRules.EmployeeRequiresManagerApproval(emp_key))
                                {
                                    string strEmailManagerForReview = EmployeeRules.GetEmployeeManagerEmail(emp_key);
                                    SendEmail(m_ApproveManagerEmailText + strTemp, strEmailManagerForReview, Members.m_LoggedInEmployee.Email);
                                }
                            }
                        }

                        // Reached only when every insert succeeded. The success message follows
                        // the commit.
                        dbTransaction.Commit();
                        MessageBox.Show("The selected employees now have pending approvals for the selected weeks.");
                    }
                    catch (Exception ex)
                    {
                        // Any failure inside the loop, including an email address lookup, undoes
                        // all inserts of this save. It is logged without a message to the user.
                        if (dbTransaction != null)
                            dbTransaction.Rollback();
                        WaspLogger.Log(WtLogLevel.ERROR, ex.Message);
                    }
                    finally
                    {
                        // Runs on both paths, so the connection and the cursor are restored even
                        // after a rollback.
                        WtDbConnectionMgr.CloseConnection(dbConnection);
                        this.Cursor = Cursors.Default;
                    }
                }
                // Runs whether or not the save went ahead, which rebuilds the grid and re-checks
                // every row.
                LoadGridEx();
            }
            catch (Exception ex)
            {
                // Failures outside the transaction, such as in the email pre-check, are only
                // logged.
                WaspLogger.Log(WtLogLevel.ERROR, ex.Message);
            }
        }

        //-------------------------------------------------------------------
        // SendEmail() - send email to employee "employee"
        //-------------------------------------------------------------------
        private bool SendEmail(string sText, string sToAddress, string sFromAddress)
        {
            // The subject is fixed. The body is the intro text plus the week details passed by
            // btnSave_Click, and From is the logged-in employee's address.
            bool bOk = false;

            try
            {
                // An empty address is skipped without sending. A null address throws, and the
                // exception is caught and logged below.
                if (sToAddress.Length > 0)
                {
                    WtEmailMessage email = new WtEmailMessage();
                    email.Body = sText;
                    email.To.Add(sToAddress);
                    email.From = sFromAddress;
                    email.Subject = "Timecard Approval Request";
                    // Sends through the remote object. Approvals_Load enables cbSendEmail only
                    // when that object exists and reports a mail server, and btnSave_Click calls
                    // this method only while the box is checked.
                    Members.m_RemoteObject.MailSend(email);
                }
            }
            catch (Exception ex)
            {
                // Catching here means one failed message does not abort the save loop or its
                // transaction.
                WaspLogger.Log(WtLogLevel.ERROR, "Exception in Approvals - SendEmail: " + ex.Message);
            }
            return bOk;
        }

        private void Approvals_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Opens this dialog's help topic by its fixed id.
            WaspHelp.ShowHelpTopic(36);
        }

        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // Shares the F1 handler. The null arguments are not read there.
            this.Approvals_HelpRequested(null, null);
        }

        /// <summary>
        /// Wired by the designer but empty. The Request Approval button state is updated only in
        /// gridEX_CellValueChanged.
        /// </summary>
        private void gridEX_CurrentCellChanged(object sender, System.EventArgs e)
        {

        }

        private void gridEX_CellEdited(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            
        }

        private void gridEX_CellUpdated(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            
        }

        /// <summary>
        /// Runs on any cell value change, including toggling a row's checkbox. It rescans all rows
        /// and stops at the first checked record row.
        /// </summary>
        private void gridEX_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            bool bChecked = false;
            Janus.Windows.GridEX.GridEXRow curRow;
            for (int row_no = 0; row_no < gridEX.RowCount; row_no++)
            {
                // Keeps Request Approval enabled only while at least one record row is checked.
                curRow = gridEX.GetRow(row_no);
                if (curRow.RowType == Janus.Windows.GridEX.RowType.Record && curRow.IsChecked == true)
                {
                    bChecked = true;
                    break;
                }
            }

            if (bChecked)
            {
                btnSave.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Empty handler attached to gbWeek's Enter event.
        /// </summary>
        private void gbWeek_Enter(object sender, System.EventArgs e)
        {

        }
	}
}
