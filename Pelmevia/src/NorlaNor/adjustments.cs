/*
 * Shows one employee's adjustments for a date range in a grid. On Load, GetAdjustments joins
 * Adjustments to Adjust_Type for the range and passes the rows to PopulateGrid. GridSettings then
 * groups the rows by adj_date and restores the layout saved for the logged-in user. FormClosing
 * saves that layout again under the same key and name, whichever way the form is closed. The
 * toolbar hands the grid to helper routines for printing and CSV export, and ProcessDialogKey
 * takes Escape and F1 before normal dialog handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pelmevia.Resources;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.WtListGridHelper;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Modal view of one employee's daily adjustments between two dates, grouped by day. The grid
    /// layout is saved and restored for each logged-in user.
    /// </summary>
    public class Adjustments : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnDone;
        /// <summary>
        /// Every data method works on this grid, and its layout is the state saved and restored for
        /// each user.
        /// </summary>
        private global::WtListGrid.WtListGrid gridEX;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolPrint;
        private System.Windows.Forms.ToolStripButton toolExport;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblRange;

        /// <summary>
        /// Only the date part of the start and end is used in the query bounds, and the label shows
        /// both as short dates.
        /// </summary>
        DateTime m_dtStart;
        DateTime m_dtEnd;
        Int32 m_EmpKey;
        Int32 m_nTempKey;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// The placeholder texts and toolbar images set here are replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Adjustments));
            this.btnDone = new System.Windows.Forms.Button();
            this.gridEX = new global::WtListGrid.WtListGrid();
            this.btnHelp = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolExport = new System.Windows.Forms.ToolStripButton();
            this.toolPrint = new System.Windows.Forms.ToolStripButton();
            this.lblInfo = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblRange = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.Location = new System.Drawing.Point(422, 431);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 2;
            this.btnDone.Text = "**&Exit";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // gridEX
            // 
            this.gridEX.AllowColumnDrag = false;
            this.gridEX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEX.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.gridEX.ColumnAutoResize = true;
            this.gridEX.EnableFilter = false;
            this.gridEX.EnableGrouping = true;
            this.gridEX.Location = new System.Drawing.Point(5, 118);
            this.gridEX.Name = "gridEX";
            this.gridEX.PageText = "Page";
            this.gridEX.ReportTitle = "";
            this.gridEX.Size = new System.Drawing.Size(492, 293);
            this.gridEX.TabIndex = 3;
            this.gridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(5, 431);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "**&Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolExport,
            this.toolPrint});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(501, 52);
            this.toolStrip1.TabIndex = 5;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolExport
            // 
            this.toolExport.Image = ((System.Drawing.Image)(resources.GetObject("toolExport.Image")));
            this.toolExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExport.Name = "toolExport";
            this.toolExport.Size = new System.Drawing.Size(55, 49);
            this.toolExport.Text = "**E&xport";
            this.toolExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolExport.Click += new System.EventHandler(this.toolExport_Click);
            // 
            // toolPrint
            // 
            this.toolPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolPrint.Image")));
            this.toolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrint.Name = "toolPrint";
            this.toolPrint.Size = new System.Drawing.Size(45, 49);
            this.toolPrint.Text = "**&Print";
            this.toolPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolPrint.ToolTipText = "**&Print";
            this.toolPrint.Click += new System.EventHandler(this.toolPrint_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.Location = new System.Drawing.Point(9, 56);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(488, 40);
            this.lblInfo.TabIndex = 6;
            this.lblInfo.Text = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(7, 416);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(491, 10);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // lblRange
            // 
            this.lblRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRange.AutoSize = true;
            this.lblRange.Location = new System.Drawing.Point(9, 100);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(35, 13);
            this.lblRange.TabIndex = 8;
            this.lblRange.Text = "label1";
            // 
            // Adjustments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 466);
            this.Controls.Add(this.lblRange);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.gridEX);
            this.Controls.Add(this.btnDone);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(460, 500);
            this.Name = "Adjustments";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Adjustments for:";
            this.Load += new System.EventHandler(this.Adjustments_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Adjustments_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Only the range and keys are stored here. Nothing is queried until Load.
        /// </summary>
        public Adjustments(DateTime dtStart, DateTime dtEnd, Int32 nTempKey, Int32 nEmpKey)
        {
            // The fields are assigned before InitializeComponent, but nothing reads them until
            // Load, which fires when the form is shown.
            m_dtStart = dtStart;
            m_dtEnd = dtEnd;
            m_EmpKey = nEmpKey;
            m_nTempKey = nTempKey;
            InitializeComponent();
        }

        private void Adjustments_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = WtIcons.App;
                toolExport.Image = WtImages.Export;
                toolPrint.Image = WtImages.print;
                PelmeviaLanguageStringBuilder.GetLanguageStrings(Controls, "ADJ");
                Text = WtLanguageStrings.ADJ_WINDOW_TITLE;
                // Defaults are applied first, so turning off the record navigator and row headers
                // on the next two lines overrides them.
                GridHelper.SetDefaultGridSettings(gridEX);
                gridEX.RecordNavigator = false;
                gridEX.RowHeaders = Janus.Windows.GridEX.InheritableBoolean.False;

                // Must run before GridSettings, because the adj_date group column only exists once
                // results are loaded. Query errors are caught inside, so GridSettings still runs
                // after a failed query.
                GetAdjustments();
                GridSettings();
                lblInfo.Text = "This window shows adjustments made to the total time for each day. The adjustments are controlled by the rules set up for the group to which this employee belongs.";
                lblRange.Text = " Adjustments from: " + m_dtStart.ToShortDateString() + " to: " + m_dtEnd.ToShortDateString();
                // This is the final window title; it replaces the language-string title set above.
                Text = "Adjustments for: " + CyvaVik.Members.GetEmployeeName(m_EmpKey);

                Generated.WtEmployee employee = new Generated.WtEmployee();
                toolPrint.ToolTipText = "Click Print to print the data in the grid. Grouping, sorting hidden columns and collpased groups will be maintained for the print.";
                toolExport.ToolTipText = "Click Export to output all the data in the grid to a comma delimited file. All rows will be exported even if the group is collapsed. Data that is filtered out will not be exported. Hidden columns will not be exported.";
                toolTip1.SetToolTip(btnHelp, "Select the Help button or F1 to get help for this window.");
                toolTip1.SetToolTip(btnDone, "Select the Exit button when you are finished viewing the Adjustments.");

            }
            catch (Exception ex)
            {
                // An exception in any step above skips the steps after it, so lblInfo, lblRange
                // and the tooltips can keep their designer text. Load catches the exception, so
                // the form still opens.
                MessageBox.Show("Error loading the adjustments: " + ex.Message, "Error");
                PelmeviaLogger.Log(WtLogLevel.error, "Exception loading the adjustments: " + ex.Message);
            }
        }

        private void GetAdjustments()
        {
            try
            {
                // Listing two FROM tables and comparing Adjustments.adjustment_type with
                // Adjust_Type.adjust_id joins each adjustment to its type row.
                WtSqlSelect SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("Adjustments");
                SqlSelect.AddFromTable("Adjust_Type");

                SqlSelect.AddSelectColumn("Adjustments.emp_key");
                SqlSelect.AddSelectColumn("Adjust_Type.adjust_name");
                SqlSelect.AddSelectColumn("Adjust_Type.adjust_shift");
                // DATENAME adds the weekday name as a separate 'Day' column next to adj_date.
                SqlSelect.AddSelectColumn("DATENAME(weekday,Adjustments.adj_date) as 'Day'");
                SqlSelect.AddSelectColumn("Adjustments.adj_date");
                SqlSelect.AddSelectColumn("Adjustments.adjust_time");
                // This criterion compares two columns, which is why it passes false as the fourth
                // argument. The criteria below pass values instead.
                SqlSelect.AddWhereCriteria("Adjustments.adjustment_type", "=", "Adjust_Type.adjust_id", false);
                // Rows are filtered by the temp key. The employee key is used only for the window
                // title.
                SqlSelect.AddWhereCriteria("emp_key", "=", m_nTempKey);
                // The lower bound is inclusive midnight on the start day. For example, a start of
                // 1 March 09:30 gives adj_date >= 1 March 00:00.
                SqlSelect.AddWhereCriteria("adj_date", ">=", m_dtStart.Date);
                // The upper bound is midnight after the end date, exclusive, so every time on the
                // end day matches. For example, an end of 5 March 14:00 gives adj_date < 6 March
                // 00:00.
                SqlSelect.AddWhereCriteria("adj_date", "<", m_dtEnd.AddDays(1).Date);
                WtSqlResults SqlResults = SqlSelect.ExecuteSql();

                PopulateGrid(SqlResults);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error getting the adjustments: " + ex.Message, "Error");
                PelmeviaLogger.Log(WtLogLevel.error, "Exception getting the adjustments: " + ex.Message);
            }
        }

        private void PopulateGrid(WtSqlResults sqlResults)
        {
            // The grid's columns and rows come from the results. Column headers are then filled
            // from WtLabels.ht_Labels in the next call.
            GridHelper.LoadGridWithWtSqlResults(gridEX, sqlResults);
            GridHelper.LoadColumnHeaderFromGroupLabels(gridEX, WtLabels.ht_Labels, 5, sqlResults);
            // Refresh repaints with the new rows before GridSettings regroups them.
            gridEX.Refresh();
        }

        private void GridSettings()
        {
            // Groups are cleared first so that running GridSettings again cannot add a second
            // adj_date group.
            gridEX.RootTable.Groups.Clear();
            // Grouping is on the whole adj_date value, ascending, so the earliest day's group
            // comes first.
            Janus.Windows.GridEX.GridEXGroup group = new Janus.Windows.GridEX.GridEXGroup(gridEX.RootTable.Columns["adj_date"], Janus.Windows.GridEX.SortOrder.Ascending);
            gridEX.RootTable.Groups.Add(group);
            // These formats are set before the restore, so a saved layout can override them.
            GridHelper.SetColumnFormatDate(gridEX, "adj_date");
            GridHelper.SetColumnFormatHours(gridEX, "adjust_time");
            // Uses the same user key and "Adjustments" name that FormClosing saves under. The two
            // must stay in step or saved layouts are never found.
            GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, "Adjustments", gridEX);
            // These are set after the restore so a saved layout cannot turn filtering, show/hide
            // or the grouping menu back on.
            gridEX.EnableFilter = false;
            gridEX.AllowShowHide = false;
            gridEX.AllowGroupingMenu = false;
            // Runs last, after the restored layout has set the grouping and sort, so the selected
            // row is the first one in the final order.
            GridHelper.SelectFirstDataRow(gridEX);
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            gridEX.PrintGrid();
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            GridHelper.ExportGridToCSV(gridEX);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Help for Adjustments_Form
            PelmeviaHelp.ShowHelpTopic(31);
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and FormClosing then saves the grid
            // layout.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// e.Cancel is never set, so the form always closes after the layout is saved.
        /// </summary>
        private void Adjustments_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path (Exit, Escape, title bar), so the saved layout is the one
            // the user left.
            GridHelper.SaveGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, "Adjustments", gridEX);
        }

        /// <summary>
        /// Processes Cmd Keys
        /// </summary>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Escape and F1 are consumed here and return true. Any other key goes to the base
            // handler.
            bool bRval = false;
            if (keyData == Keys.Escape)
            {
                // Escape sets Cancel as the result and closes the form directly. FormClosing still
                // runs and saves the layout.
                DialogResult = DialogResult.Cancel;
                Close();
                bRval = true;
            }
            // F1 is checked on its own, so it reaches the help handler no matter what the Escape
            // branch did.
            if (keyData == Keys.F1)
            {
                bRval = true;
                // The handler is called directly with null sender and args, which it does not
                // read.
                btnHelp_Click(null, null);
            }

            if (!bRval)
            {
                // Any key other than Escape and F1 goes to the base class, so Tab, Enter and arrow
                // keys keep their normal dialog behaviour.
                bRval = base.ProcessDialogKey(keyData);
            }
            return bRval;
        }
    }
}
