/*
 * A dialog that lists the recorded timecard edits for one key over a date range, grouped by edit
 * day, and describes the selected edit in a plain sentence. The Load handler runs GetData, which
 * builds a select on timecard_edits, runs it and passes the results to PopulateGrid. GridSettings
 * then adds grouping, sorting and column formats on top of the loaded columns and applies the
 * layout saved for the logged-in employee. Closing the form saves that layout again under the same
 * "History" key. The toolbar toggles the group box and filter row, exports to CSV and prints.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Pelmevia.DataAccess;
using Pelmevia.Utility;
using Pelmevia.Resources;

using Pelmevia.WtListGridHelper;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Holds the range and two keys given to the constructor; nothing in the class changes them
    /// afterwards.
    /// </summary>
    public class TimecardChangeHistory : System.Windows.Forms.Form
    {
        /// <summary>
        /// Range bounds. The query uses only their date parts, while lblRange shows both of them as
        /// short dates.
        /// </summary>
        DateTime m_dtStart = DateTime.Now;
        DateTime m_dtEnd = DateTime.Now;
        /// <summary>
        /// m_nEmpKey only supplies the employee name in the window title; m_nTempKey is the value
        /// matched against tc_edit_emp in GetData.
        /// </summary>
        int m_nEmpKey = 0;
        int m_nTempKey = 0;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Read-only list grid (AllowEdit is false in the designer); its rows come only from
        /// PopulateGrid.
        /// </summary>
        private WtListGrid.WtListGrid gridEX;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolPrint;
        private System.Windows.Forms.ToolStripButton toolExport;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox seperator;
        /// <summary>
        /// Shows the sentence built in gridEX_SelectionChanged for the selected edit.
        /// </summary>
        private System.Windows.Forms.Label lblReadMe;
        private System.Windows.Forms.ToolStripButton toolFilter;
        private System.Windows.Forms.ToolStripButton toolGroup;
        private System.Windows.Forms.Label lblRange;

         /// <summary>
         /// No check is made that dtStart is on or before dtEnd; a reversed range makes both where
         /// conditions fail together, so the grid comes up empty.
         /// </summary>
         public TimecardChangeHistory(DateTime dtStart, DateTime dtEnd, int nTempKey, int nEmpKey)
        {
            // Fields are set before InitializeComponent and read only in the Load handler, so the
            // DateTime.Now defaults never reach the screen.
            m_dtStart = dtStart;
            m_dtEnd = dtEnd;
            m_nEmpKey = nEmpKey;
            m_nTempKey = nTempKey;

            InitializeComponent();
        }

        private void TimecardChangeHistory_Load(object sender, EventArgs e)
        {
            try
            {
                // Texts assigned later in this method replace whatever this call set for the same
                // controls.
                WaspLanguageStringBuilder.GetLanguageStrings(this.Controls, "CHHIST");
                this.Icon = global::Pelmevia.Resources.WtIcons.App;
                toolExport.Image = global::Pelmevia.Resources.WtImages.Export;
                toolPrint.Image = global::Pelmevia.Resources.WtImages.print;
                toolGroup.Image = global::Pelmevia.Resources.WtImages.Show_group_data;
                toolFilter.Image = global::Pelmevia.Resources.WtImages.filter;

                // Removes the designer placeholder so the line stays blank until a selection fills
                // it.
                lblReadMe.Text = "";

                // Defaults are applied before data and GridSettings, so later calls in this
                // sequence can override them.
                GridHelper.SetDefaultGridSettings(gridEX);

                // GetData must run before GridSettings, which looks up the tc_edit_date and
                // tc_prev_time columns that loading the results creates.
                GetData();
                GridSettings();
                // Form-level settings are restored separately from the grid layout restored inside
                // GridSettings.
                GridHelper.RestoreFormSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, this);

                lblInfo.Text = "This window shows manual changes made to the timecard for each day.";
                // ToShortDateString follows the current culture, so the range reads in the user's
                // date format, with the leading space kept.
                lblRange.Text = " Changes from: " + m_dtStart.ToShortDateString() + " to " + m_dtEnd.ToShortDateString();
                // The name comes from m_nEmpKey, not from the key used to filter the rows.
                this.Text = "Change History for: " + CyvaVik.Members.GetEmployeeName(m_nEmpKey);

                toolPrint.ToolTipText = Pelmevia.Resources.WtLanguageStrings.UI_GRID_PRINT;
                toolExport.ToolTipText = Pelmevia.Resources.WtLanguageStrings.UI_GRID_EXPORT;

                toolTip.SetToolTip(btnHelp, Resources.WtLanguageStrings.UI_BUTTON_HELP);
                toolTip.SetToolTip(btnDone, Resources.WtLanguageStrings.UI_BUTTON_DONE);
            }
            catch (Exception ex)
            {
                // Load failures are shown and logged, but the form stays open with whatever was
                // set up before the error.
                MessageBox.Show("Error loading the history: " + ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "Exception loading the history: " + ex.Message);
            }
        }

        private void GetData()
        {
            try
            {
                // Select columns are added in a fixed order that gridEX_SelectionChanged reads
                // back by cell index; tc_edit_idx lands in cell 0 and is not read there.
                WtSqlSelect wtSelect = new WtSqlSelect();
                wtSelect.AddFromTable("timecard_edits");
                wtSelect.AddSelectColumn("timecard_edits.tc_edit_idx");
                wtSelect.AddSelectColumn("timecard_edits.tc_edit_change_date");
                wtSelect.AddSelectColumn("timecard_edits.tc_edit_change_time");
                wtSelect.AddSelectColumn("timecard_edits.tc_edit_name");
                wtSelect.AddSelectColumn("timecard_edits.tc_edit_code");
                wtSelect.AddSelectColumn("timecard_edits.tc_prev_time");
                wtSelect.AddSelectColumn("timecard_edits.tc_edit_time");
                // DATENAME is evaluated by the database, so the weekday name comes back in the
                // server's language, not the client's culture.
                wtSelect.AddSelectColumn("DATENAME(weekday,timecard_edits.tc_edit_date) as 'Day'");
                wtSelect.AddSelectColumn("timecard_edits.tc_edit_date");
                // The employee filter compares against m_nTempKey.
                wtSelect.AddWhereCriteria("tc_edit_emp", "=", m_nTempKey);
                // Time of day is dropped from both bounds and both comparisons are inclusive, so a
                // start of 3/1 10:30 still matches edits dated 3/1.
                wtSelect.AddWhereCriteria("tc_edit_date", ">=", m_dtStart.Date);
                wtSelect.AddWhereCriteria("tc_edit_date", "<=", m_dtEnd.Date);

                // If ExecuteSql throws, PopulateGrid is skipped and the catch below reports the
                // error.
                WtSqlResults sqlResults = wtSelect.ExecuteSql();
                PopulateGrid(sqlResults);
                
            }
            catch (Exception ex)
            {
                // Errors are handled here, so Load still goes on to GridSettings after a failed
                // query.
                MessageBox.Show("Error getting data: " + ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "Exception getting data: " + ex.Message);
            }
        }

        private void PopulateGrid(WtSqlResults sqlResults)
        {
            GridHelper.LoadGridWithWtSqlResults(gridEX, sqlResults);
            // Column headers are swapped for captions looked up in WtLabels.ht_Labels for the
            // result columns.
            GridHelper.LoadColumnHeaderFromGroupLabels(gridEX, WtLabels.ht_Labels, 7, sqlResults);
            gridEX.Refresh();
        }

        private void GridSettings()
        {
            // Clearing first means a repeat call cannot stack a second group on tc_edit_date.
            gridEX.RootTable.Groups.Clear();
            // Rows are grouped by edit day, earliest day first.
            Janus.Windows.GridEX.GridEXColumn gridEXColumn = gridEX.RootTable.Columns["tc_edit_date"];
            Janus.Windows.GridEX.GridEXGroup group = new Janus.Windows.GridEX.GridEXGroup(gridEXColumn, Janus.Windows.GridEX.SortOrder.Ascending);
            gridEX.RootTable.Groups.Add(group);

            // Within each day group, rows sort by previous time, ascending.
            gridEX.RootTable.SortKeys.Clear();
            Janus.Windows.GridEX.GridEXColumn gridEX_Column = gridEX.RootTable.Columns["tc_prev_time"];
            Janus.Windows.GridEX.GridEXSortKey sortKey = new Janus.Windows.GridEX.GridEXSortKey(gridEX_Column, Janus.Windows.GridEX.SortOrder.Ascending);
            gridEX.RootTable.SortKeys.Add(sortKey);

            // Both date columns get date formatting, and the three time columns get hours
            // formatting.
            GridHelper.SetColumnFormatDate(gridEX, "tc_edit_date");
            GridHelper.SetColumnFormatDate(gridEX, "tc_edit_change_date");
            GridHelper.SetColumnFormatHours(gridEX, "tc_prev_time");
            GridHelper.SetColumnFormatHours(gridEX, "tc_edit_time");
            GridHelper.SetColumnFormatHours(gridEX, "tc_edit_change_time");

            // Saved layout is applied after the defaults above, so a user's own grouping, sorting
            // and formats override them. The "History" key must match the one used when saving in
            // FormClosing.
            GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, "History", gridEX);

            // Set after the restore, so the filter row always starts hidden whatever was saved;
            // toolFilter_Click toggles it afterwards.
            gridEX.FilterMode = Janus.Windows.GridEX.FilterMode.Manual;
            gridEX.EnableFilter = false;

            // The record navigator is hidden even if the restored layout had it on, since this
            // line runs after the restore.
            gridEX.RecordNavigator = false;
            // Overrides the designer's false for this grid.
            gridEX.AllowColumnDrag = true;

            // Leaves a data row selected when the form opens; lblReadMe is filled from whichever
            // row gridEX_SelectionChanged sees as selected.
            GridHelper.SelectFirstDataRow(gridEX);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The help handler ignores its arguments, so nulls are passed.
            TimecardChangeHistory_HelpRequested(null, null);
        }

        private void TimecardChangeHistory_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 on the form and the Help button both end up here.
            WaspHelp.ShowHelpTopic(32);
        }

        private void toolExport_Click(object sender, EventArgs e)
        {
            // GridHelper writes the grid contents to a CSV file.
            GridHelper.ExportGridToCSV(gridEX);
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            gridEX.PrintGrid();
        }

        private void toolGroup_Click(object sender, EventArgs e)
        {
            // Toggles the group-by box; the grouping on tc_edit_date set in GridSettings stays in
            // place either way.
            gridEX.GroupByBoxVisible = !gridEX.GroupByBoxVisible;
        }

        private void toolFilter_Click(object sender, EventArgs e)
        {
            // The filter row starts off after GridSettings, so the first click shows it.
            gridEX.EnableFilter = !gridEX.EnableFilter;
        }

        private void gridEX_SelectionChanged(object sender, EventArgs e)
        {
            // With nothing selected, the label keeps the text it already had.
            if (gridEX.SelectedItems.Count > 0)
            {
                // When several rows are selected, only the first is described.
                int nRowPosition = gridEX.SelectedItems[0].Position;
                // A negative position clears the sentence instead of describing a row.
                if (nRowPosition >= 0)
                {
                    // These indexes assume the grid columns keep the order of the select columns
                    // in GetData: 1 change date, 2 change time, 3 name, 4 code, 5 previous time, 6
                    // new time, 7 Day, 8 edit date. Adding or reordering select columns shifts
                    // every index here.
                    string strDate = gridEX.GetRow(nRowPosition).Cells[1].Text;
                    string strDateTime = gridEX.GetRow(nRowPosition).Cells[2].Text;
                    string strWhoChanged = gridEX.GetRow(nRowPosition).Cells[3].Text;
                    // strWho is a copy, so the substitution below leaves strWhoChanged and the
                    // cell text untouched.
                    string strWho = strWhoChanged;
                    string strChangeType = gridEX.GetRow(nRowPosition).Cells[4].Text;
                    string strPrevious = gridEX.GetRow(nRowPosition).Cells[5].Text;
                    string strCurrentTime = gridEX.GetRow(nRowPosition).Cells[6].Text;
                    string strDateDay = gridEX.GetRow(nRowPosition).Cells[8].Text;
                    string strDayOfWeek = gridEX.GetRow(nRowPosition).Cells[7].Text;

                    // The substitute name is used only in the sentence; the grid cell stays blank.
                    if (strWho.Length == 0) { strWho = "an unknown admin"; }

                    // Only "Changed" has both a previous and a new value plus a change time.
                    // "Added" shows only the new value and "Deleted" only the previous one. Codes
                    // are compared case-sensitively, and any other code gets the fallback text.
                    if (strChangeType == "Changed")
                    {
                        lblReadMe.Text = "On " + strDate + " at " + strDateTime + " " + strWho + " " + strChangeType + " " + strPrevious + " to " + strCurrentTime + " for " + strDayOfWeek + " " + strDateDay;
                    }
                    else
                        if (strChangeType == "Added")
                        {
                            lblReadMe.Text = "On " + strDate + " " + strWho + " " + strChangeType + " " + strCurrentTime + " for " + strDayOfWeek + " " + strDateDay;
                        }
                        else
                            if (strChangeType == "Deleted")
                            {
                                // Deleted rows name only the removed value, the previous time.
                                lblReadMe.Text = "On " + strDate + " " + strWho + " " + strChangeType + " " + strPrevious + " for " + strDayOfWeek + " " + strDateDay;
                            }
                            else
                            {
                                // Any other code, including different capitalisation of the three
                                // above, lands here.
                                lblReadMe.Text = "Unhandled Change Type.";
                            }
                }
                else
                {
                    lblReadMe.Text = "";
                }
            }
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a modally shown form, which raises FormClosing and saves
            // the grid layout.
            this.DialogResult = DialogResult.OK;
        }

        private void TimecardChangeHistory_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close, whether from Done or the title-bar button, and saves the layout
            // under the logged-in employee and "History" for RestoreGridSettings to read next
            // time.
            GridHelper.SaveGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, "History", gridEX);
        }

        /// <summary>
        /// Disposes the designer's component container, which owns the tooltip, before base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. Attaching Load, FormClosing and HelpRequested here is
        /// what runs the load sequence, the layout save and F1 help. The "**" texts of lblInfo,
        /// lblRange, lblReadMe and the title are replaced in the Load handler, and AllowColumnDrag
        /// false is overridden in GridSettings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimecardChangeHistory));
            this.gridEX = new WtListGrid.WtListGrid();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolGroup = new System.Windows.Forms.ToolStripButton();
            this.toolFilter = new System.Windows.Forms.ToolStripButton();
            this.toolExport = new System.Windows.Forms.ToolStripButton();
            this.toolPrint = new System.Windows.Forms.ToolStripButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnDone = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.seperator = new System.Windows.Forms.GroupBox();
            this.lblReadMe = new System.Windows.Forms.Label();
            this.lblRange = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridEX
            // 
            this.gridEX.AllowColumnDrag = false;
            this.gridEX.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.gridEX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEX.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.gridEX.ColumnAutoResize = true;
            this.gridEX.EnableFilter = false;
            this.gridEX.EnableGrouping = true;
            this.gridEX.Location = new System.Drawing.Point(0, 108);
            this.gridEX.Name = "gridEX";
            this.gridEX.PageText = "Page";
            this.gridEX.ReportTitle = "";
            this.gridEX.Size = new System.Drawing.Size(768, 312);
            this.gridEX.TabIndex = 0;
            this.gridEX.SelectionChanged += new System.EventHandler(this.gridEX_SelectionChanged);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolGroup,
            this.toolFilter,
            this.toolExport,
            this.toolPrint});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(768, 52);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolGroup
            // 
            this.toolGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolGroup.Image")));
            this.toolGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolGroup.Name = "toolGroup";
            this.toolGroup.Size = new System.Drawing.Size(52, 49);
            this.toolGroup.Text = "**&Group";
            this.toolGroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolGroup.Click += new System.EventHandler(this.toolGroup_Click);
            // 
            // toolFilter
            // 
            this.toolFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolFilter.Image")));
            this.toolFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFilter.Name = "toolFilter";
            this.toolFilter.Size = new System.Drawing.Size(47, 49);
            this.toolFilter.Text = "**&Filter";
            this.toolFilter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolFilter.Click += new System.EventHandler(this.toolFilter_Click);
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
            this.toolPrint.Click += new System.EventHandler(this.toolPrint_Click);
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.Location = new System.Drawing.Point(687, 436);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 2;
            this.btnDone.Text = "**&Exit";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(4, 56);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(33, 13);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = "**Info";
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(7, 436);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "**&Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // seperator
            // 
            this.seperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.seperator.Location = new System.Drawing.Point(5, 421);
            this.seperator.Name = "seperator";
            this.seperator.Size = new System.Drawing.Size(762, 10);
            this.seperator.TabIndex = 5;
            this.seperator.TabStop = false;
            // 
            // lblReadMe
            // 
            this.lblReadMe.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReadMe.AutoSize = true;
            this.lblReadMe.Location = new System.Drawing.Point(4, 89);
            this.lblReadMe.Name = "lblReadMe";
            this.lblReadMe.Size = new System.Drawing.Size(56, 13);
            this.lblReadMe.TabIndex = 6;
            this.lblReadMe.Text = "**ReadMe";
            // 
            // lblRange
            // 
            this.lblRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRange.AutoSize = true;
            this.lblRange.Location = new System.Drawing.Point(4, 72);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(47, 13);
            this.lblRange.TabIndex = 7;
            this.lblRange.Text = "**Range";
            // 
            // TimecardChangeHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(768, 466);
            this.Controls.Add(this.lblRange);
            this.Controls.Add(this.lblReadMe);
            this.Controls.Add(this.seperator);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.gridEX);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 400);
            this.Name = "TimecardChangeHistory";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Timecard Change History For: ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TimecardChangeHistory_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.TimecardChangeHistory_HelpRequested);
            this.Load += new System.EventHandler(this.TimecardChangeHistory_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

}
