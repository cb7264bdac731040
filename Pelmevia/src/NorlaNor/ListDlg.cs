/*
 * Displays one of seven employee-related lists in a grid and remembers, for each user, both the
 * chosen list and that list's grid layout. On load the Show combo and the list combo are filled,
 * and their change handlers run GetEmployees. GetEmployees builds a query from the selected list
 * type and the Show index, runs it, and passes the results to PopulateGrid. The last chosen list
 * is stored as a combo index by saveDDLBchoice and read back by selectDDLB, so the item order in
 * SetUpListTypeCombo must match the switch in selectComboItemFromDB. Grid layout is saved under
 * the selected list's dialog name when groups or sort keys change, on Exit and on closing, and it
 * is restored after each load.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Utility;
using Pelmevia.WtListGridHelper;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Shows the selectable employee related lists in a grid.
    /// </summary>
    public class ListDlg : Form
    {
        public enum CalledFrom
        {
            Employees, Timecards
        }

        /// <summary>
        /// These are setting names in the per-user last-selected store. LIST_SETTING_NAME keys the
        /// saved list combo index, and saveDDLBchoice deletes the STR_SETTING_NAME row along with
        /// it.
        /// </summary>
        public const string STR_SETTING_NAME = "selected_list";
        public const string LIST_SETTING_NAME = "selected_combo";

        private System.ComponentModel.IContainer components;
        private WtListGrid.WtListGrid employeeGrid;
        private Button btnExit;
        private ToolStrip toolStrip;
        private ToolStripButton toolButtonPrint;
        private ToolTip toolTip1;
        private Button btnHelp;
        private ToolStripButton toolButtonExport;
        private ToolStripButton toolGroup;
        private ToolStripButton toolButtonFilter;
        private global::Janus.Windows.GridEX.GridEXPrintDocument gridEXPrintDocument;
        private global::System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private GroupBox groupBox1;
        private ComboBox cbShow;
        private Label lblShow;
        private ComboBox cbList;
        private Label infoPickList;
        private ContextMenuStrip contextMenuStrip;
        private CalledFrom m_ecalledFrom;
        private ToolStripMenuItem showHiddenColumnsToolStripMenuItem;
        private ToolStripSeparator toolStripGrid;
        private ToolStripMenuItem showGroupToolStripMenuItem;
        private ToolStripMenuItem filterToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;

        public ListDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Besides layout, this wires each context-menu item except Show Hidden Columns to the same
        /// handler as its toolbar button. It also binds the print document to employeeGrid, starts
        /// the grid with filtering and grouping off, and gives the Exit button DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListDlg));
            this.btnExit = new System.Windows.Forms.Button();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolGroup = new System.Windows.Forms.ToolStripButton();
            this.toolButtonFilter = new System.Windows.Forms.ToolStripButton();
            this.toolButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.gridEXPrintDocument = new global::Janus.Windows.GridEX.GridEXPrintDocument();
            this.employeeGrid = new WtListGrid.WtListGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbShow = new System.Windows.Forms.ComboBox();
            this.lblShow = new System.Windows.Forms.Label();
            this.cbList = new System.Windows.Forms.ComboBox();
            this.infoPickList = new System.Windows.Forms.Label();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showHiddenColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.filterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripGrid = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGrid)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // btnExit
            //
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(653, 489);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "** Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            //
            // toolStrip
            //
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolGroup,
            this.toolButtonFilter,
            this.toolButtonExport,
            this.toolButtonPrint});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(742, 52);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            //
            // toolGroup
            //
            this.toolGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolGroup.Image")));
            this.toolGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolGroup.Name = "toolGroup";
            this.toolGroup.Size = new System.Drawing.Size(81, 49);
            this.toolGroup.Text = "**&Show Group";
            this.toolGroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolGroup.Click += new System.EventHandler(this.toolGroup_Click);
            //
            // toolButtonFilter
            //
            this.toolButtonFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonFilter.Image")));
            this.toolButtonFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonFilter.Name = "toolButtonFilter";
            this.toolButtonFilter.Size = new System.Drawing.Size(47, 49);
            this.toolButtonFilter.Text = "**&Filter";
            this.toolButtonFilter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolButtonFilter.Click += new System.EventHandler(this.toolButtonFilter_Click);
            //
            // toolButtonExport
            //
            this.toolButtonExport.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonExport.Image")));
            this.toolButtonExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonExport.Name = "toolButtonExport";
            this.toolButtonExport.Size = new System.Drawing.Size(55, 49);
            this.toolButtonExport.Text = "**Export";
            this.toolButtonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolButtonExport.Click += new System.EventHandler(this.toolButtonExport_Click);
            //
            // toolButtonPrint
            //
            this.toolButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonPrint.Image")));
            this.toolButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonPrint.Name = "toolButtonPrint";
            this.toolButtonPrint.Size = new System.Drawing.Size(45, 49);
            this.toolButtonPrint.Text = "**Print";
            this.toolButtonPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolButtonPrint.Click += new System.EventHandler(this.toolButtonPrint_Click);
            //
            // btnHelp
            //
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(13, 489);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "** Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            //
            // printPreviewDialog
            //
            this.printPreviewDialog.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog.Document = this.gridEXPrintDocument;
            this.printPreviewDialog.Enabled = true;
            this.printPreviewDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog.Icon")));
            this.printPreviewDialog.Name = "printPreviewDialog";
            this.printPreviewDialog.Visible = false;
            //
            // gridEXPrintDocument
            //
            this.gridEXPrintDocument.DocumentName = "Employee List";
            this.gridEXPrintDocument.GridEX = this.employeeGrid;
            //
            // employeeGrid
            //
            this.employeeGrid.AllowDrop = true;
            this.employeeGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.employeeGrid.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.employeeGrid.ColumnAutoResize = true;
            this.employeeGrid.ContextMenuStrip = this.contextMenuStrip;
            this.employeeGrid.EnableFilter = false;
            this.employeeGrid.EnableGrouping = false;
            this.employeeGrid.FilterRowInfoText = "Click Here To Enter Filter Information";
            this.employeeGrid.GroupByBoxVisible = false;
            this.employeeGrid.Location = new System.Drawing.Point(3, 80);
            this.employeeGrid.Name = "employeeGrid";
            this.employeeGrid.PageText = "Page";
            this.employeeGrid.RecordNavigator = true;
            this.employeeGrid.ReportTitle = "Employees";
            this.employeeGrid.Size = new System.Drawing.Size(737, 396);
            this.employeeGrid.TabIndex = 0;
            this.employeeGrid.VisualStyle = global::Janus.Windows.GridEX.VisualStyle.VS2005;
            this.employeeGrid.GroupsChanged += new global::Janus.Windows.GridEX.GroupsChangedEventHandler(this.employeeGrid_GroupsChanged);
            this.employeeGrid.SortKeysChanged += new System.EventHandler(this.employeeGrid_SortKeysChanged);
            this.employeeGrid.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.employeeGrid_HelpRequested);
            //
            // groupBox1
            //
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Location = new System.Drawing.Point(4, 481);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(735, 4);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            //
            // cbShow
            //
            this.cbShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.cbShow.FormattingEnabled = true;
            this.cbShow.Location = new System.Drawing.Point(311, 489);
            this.cbShow.Name = "cbShow";
            this.cbShow.Size = new System.Drawing.Size(121, 21);
            this.cbShow.TabIndex = 5;
            this.cbShow.SelectedIndexChanged += new System.EventHandler(this.cbShow_SelectedIndexChanged);
            //
            // lblShow
            //
            this.lblShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.lblShow.AutoSize = true;
            this.lblShow.Location = new System.Drawing.Point(258, 493);
            this.lblShow.Name = "lblShow";
            this.lblShow.Size = new System.Drawing.Size(45, 13);
            this.lblShow.TabIndex = 6;
            this.lblShow.Text = "**Show:";
            this.lblShow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // cbList
            //
            this.cbList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbList.FormattingEnabled = true;
            this.cbList.Location = new System.Drawing.Point(267, 55);
            this.cbList.Name = "cbList";
            this.cbList.Size = new System.Drawing.Size(192, 21);
            this.cbList.TabIndex = 7;
            this.cbList.SelectedIndexChanged += new System.EventHandler(this.cbList_SelectedIndexChanged);
            //
            // infoPickList
            //
            this.infoPickList.AutoSize = true;
            this.infoPickList.Location = new System.Drawing.Point(1, 58);
            this.infoPickList.Name = "infoPickList";
            this.infoPickList.Size = new System.Drawing.Size(228, 13);
            this.infoPickList.TabIndex = 8;
            this.infoPickList.Text = "Pick a list to view. Your changes will be saved.";
            //
            // contextMenuStrip
            //
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showHiddenColumnsToolStripMenuItem,
            this.toolStripGrid,
            this.showGroupToolStripMenuItem,
            this.filterToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.printToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(191, 120);
            //
            // showHiddenColumnsToolStripMenuItem
            //
            this.showHiddenColumnsToolStripMenuItem.Name = "showHiddenColumnsToolStripMenuItem";
            this.showHiddenColumnsToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.showHiddenColumnsToolStripMenuItem.Text = "Show Hidden Columns";
            this.showHiddenColumnsToolStripMenuItem.Click += new System.EventHandler(this.showHiddenColumnsToolStripMenuItem_Click);
            //
            // showGroupToolStripMenuItem
            //
            this.showGroupToolStripMenuItem.Name = "showGroupToolStripMenuItem";
            this.showGroupToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.showGroupToolStripMenuItem.Text = "Show Group";
            this.showGroupToolStripMenuItem.Click += new System.EventHandler(this.toolGroup_Click);
            //
            // filterToolStripMenuItem
            //
            this.filterToolStripMenuItem.Name = "filterToolStripMenuItem";
            this.filterToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.filterToolStripMenuItem.Text = "Filter";
            this.filterToolStripMenuItem.Click += new System.EventHandler(this.toolButtonFilter_Click);
            //
            // exportToolStripMenuItem
            //
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.exportToolStripMenuItem.Text = "Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.toolButtonExport_Click);
            //
            // printToolStripMenuItem
            //
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(190, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.toolButtonPrint_Click);
            //
            // toolStripGrid
            //
            this.toolStripGrid.Name = "toolStripGrid";
            this.toolStripGrid.Size = new System.Drawing.Size(187, 6);
            //
            // ListDlg
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 516);
            this.Controls.Add(this.infoPickList);
            this.Controls.Add(this.cbList);
            this.Controls.Add(this.lblShow);
            this.Controls.Add(this.cbShow);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.employeeGrid);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(750, 550);
            this.Name = "ListDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Employee List";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListEmployees_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ListEmployees_HelpRequested);
            this.Load += new System.EventHandler(this.ListDlg_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGrid)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public CalledFrom CallerForm
        {
            get
            {
                return m_ecalledFrom;
            }
            set
            {
                m_ecalledFrom = value;
            }

        }

        /// <summary>
        /// On Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListDlg_Load(object sender, EventArgs e)
        {
            try
            {
                Icon = WtIcons.App;

                string pageName = "ListEmployee";
                // Replaces control texts with language strings looked up under this page name. The
                // toolbar images set below replace the ones loaded from resources in
                // InitializeComponent.
                WaspLanguageStringBuilder.GetLanguageStrings(this.Controls, pageName);

                toolButtonPrint.Image = WtImages.print;
                toolButtonExport.Image = WtImages.Export;
                toolButtonFilter.Image = WtImages.filter;
                toolGroup.Image = WtImages.Show_group_data;
                cbShow.Items.Add("Active Only");
                cbShow.Items.Add("Include Inactive / Leave");
                cbShow.Items.Add("Archived");
                // Order matters here. Setting index 0 fires cbShow_SelectedIndexChanged while
                // cbList is still empty, so the first GetEmployees falls back to the default
                // employee query. The list combo is then filled, and selectDDLB picks an item,
                // which reloads the grid through cbList_SelectedIndexChanged.
                cbShow.SelectedIndex = 0;
                SetUpListTypeCombo();
                selectDDLB();

            }
            catch (Exception ex)
            {
                // The error caption uses the selected list's title when a list is chosen,
                // otherwise this generic text. The dialog then closes.
                string listType = "list data";
                if (cbList.SelectedItem != null)
                {
                    listType = ((WtList)cbList.SelectedItem).sListDlgTitle;
                }
                WaspLogger.Log(WtLogLevel.error, string.Format("{0} loading error: {1}", listType, ex.Message));
                MessageBox.Show(string.Format("Error loading the {0}: {1}", listType, ex.Message),
                    string.Format("{0} Error", listType));
                Close();
            }
        }

        /// <summary>
        /// select the type of report the user last selected
        /// </summary>
        private void selectDDLB()
        {
            try
            {
                // The stored row is keyed by user, form name and setting name, the same three keys
                // that saveDDLBchoice writes.
                WtLastSelected lastselected = new WtLastSelected();
                lastselected.AddKeyField("user_id");
                lastselected.AddKeyField("form_name");
                lastselected.AddKeyField("setting_name");
                lastselected.UserId = CyvaVik.Members.m_LoggedInEmployee.EmpKey;
                lastselected.FormName = Name;
                lastselected.SettingName = LIST_SETTING_NAME;
                // A stored value is an index into cbList; with nothing stored, the Employee list
                // is the default. Either way the selection change reloads the grid before the
                // first visible record row is made current.
                if (lastselected.Retrieve())
                {
                    selectComboItemFromDB(lastselected.SettingValue);
                }
                else
                {
                    SelectListTypeComboItem(WtListType.Employee);
                }
                SetSelectedEmployeePosition(0);
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Error in ListDlg.cs,  selectDDLB(): " + ex.Message);
            }
        }

        private void selectComboItemFromDB(int p)
        {
            // Maps a stored combo index back to a list type, following the item order in
            // SetUpListTypeCombo; for example, a stored 4 selects Phone Extensions. Any value
            // outside 0–6 leaves the combo unselected, so the grid keeps the default employee
            // results from load.
            switch (p)
            {
                case 0:
                    SelectListTypeComboItem(WtListType.Anniversary);
                    break;
                case 1:
                    SelectListTypeComboItem(WtListType.Department);
                    break;
                case 2:
                    SelectListTypeComboItem(WtListType.Employee);
                    break;
                case 3:
                    SelectListTypeComboItem(WtListType.Group);
                    break;
                case 4:
                    SelectListTypeComboItem(WtListType.PhoneExtension);
                    break;
                case 5:
                    SelectListTypeComboItem(WtListType.Organization);
                    break;
                case 6:
                    SelectListTypeComboItem(WtListType.Review);
                    break;
            }

        }

        /// <summary>
        /// Set up the list type combo box with selections
        /// </summary>
        private void SetUpListTypeCombo()
        {
            // Item order defines the index that saveDDLBchoice stores and selectComboItemFromDB
            // decodes. Reordering or inserting items here changes what existing stored indices
            // mean.
            cbList.Items.Add(new WtList(WtListType.Anniversary, "Anniversaries", "AnniversaryList", "Anniversary List", "Anniversary:|Of", false));
            cbList.Items.Add(new WtList(WtListType.Department, "Departments", "DepartmentList", "Department List", "Department:|Of", false));
            cbList.Items.Add(new WtList(WtListType.Employee, "Employees", "EmployeeList_G", "Employee List", "Employee:|Of", false));
            cbList.Items.Add(new WtList(WtListType.Group, "Groups", "GroupList", "Group List", "Group:|Of", false));
            cbList.Items.Add(new WtList(WtListType.PhoneExtension, "Phone Extensions", "PhoneExtensionList", "Phone Extensions List", "Phone Extension:|Of", false));
            cbList.Items.Add(new WtList(WtListType.Organization, "Organization", "OrganizationList", "Organization List", "Organization:|Of", true));
            cbList.Items.Add(new WtList(WtListType.Review, "Reviews", "ReviewList", "Review List", "Review:|Of", false));
        }

        private void SelectListTypeComboItem(WtListType type)
        {
            // Scans every item and selects each match, so with duplicate types the last one wins,
            // and no match leaves the selection as it was. Selecting a different item fires
            // cbList_SelectedIndexChanged.
            foreach (object o in cbList.Items)
            {
                if (((WtList)o).ltType == type)
                {
                    cbList.SelectedItem = o;
                }
            }
        }

        /// <summary>
        /// Browse Employees based on combobox selection
        /// </summary>
        private void GetEmployees()
        {
            try
            {
                // With no list selected, as during form load, the plain employee query is used.
                // cbShow.SelectedIndex is passed as the Show choice: 0 Active Only, 1 Include
                // Inactive / Leave, 2 Archived, per the items added in ListDlg_Load.
                WtSqlSelect listSql = null;

                if (cbList.SelectedItem != null)
                {
                    listSql = WtListFactory.CreateWtList(((WtList)cbList.SelectedItem).ltType).GetQueryString(cbShow.SelectedIndex);
                }
                else
                {
                    WtEmployeeList defaultEmployeeList = new WtEmployeeList();
                    listSql = defaultEmployeeList.GetQueryString(cbShow.SelectedIndex);

                }
                // The four toolbar actions are enabled only when the query returned rows; a null
                // query leaves them unchanged. Any exception in this method closes the dialog.
                if (listSql != null)
                {
                    WtSqlResults sqlResults = listSql.ExecuteSql();
                    PopulateGrid(sqlResults);
                    toolGroup.Enabled = (sqlResults.RowCount != 0);
                    toolButtonFilter.Enabled = (sqlResults.RowCount != 0);
                    toolButtonExport.Enabled = (sqlResults.RowCount != 0);
                    toolButtonPrint.Enabled = (sqlResults.RowCount != 0);
                }

            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Getting employees error: " + ex.Message);
                MessageBox.Show("Error getting employees: " + ex.Message, "Employee List Error");
                Close();
            }
        }

        /// <summary>
        /// Populate the grid with the query results
        /// </summary>
        private void PopulateGrid(WtSqlResults sqlResults)
        {
            try
            {

                GridHelper.LoadGridWithWtSqlResults(employeeGrid,
                                            sqlResults);
                // The selected list's saved layout is restored right after the new data is loaded,
                // so it applies to the freshly built columns.
                if (cbList.SelectedItem != null)
                {
                    GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, ((WtList)cbList.SelectedItem).sListDlgName, employeeGrid);
                }
                //For named fields within the employee table replace the hard coded field
                //name with the variable name.
                System.Collections.Hashtable htColumnHeaderLabels = (System.Collections.Hashtable)WtLabels.ht_Labels.Clone();
                // The shared label table is cloned so that adding the fallback entry does not
                // change WtLabels.ht_Labels. The key is "1" joined to the column name, giving
                // "1Supervisor Name", and the same 1 is passed to LoadColumnHeaderFromGroupLabels
                // below.
                String sKey = 1.ToString() + "Supervisor Name";

                // An existing entry is kept as it is, since Hashtable.Add throws on a duplicate
                // key.
                if (!(htColumnHeaderLabels.Contains(sKey)))
                {

                    htColumnHeaderLabels.Add(sKey, "Supervisor Name");

                }

                GridHelper.LoadColumnHeaderFromGroupLabels(employeeGrid,
                    htColumnHeaderLabels, 1, sqlResults);
                employeeGrid.Refresh();

            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Getting populating grid: " + ex.Message);
                MessageBox.Show("Error populating grid: " + ex.Message, "Employee List Error");
                Close();
            }
        }

        // display help
        private void employeeGrid_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Every help path (grid F1, form F1 and the Help button) opens this same topic.
            WaspHelp.ShowHelpTopic(25);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            employeeGrid_HelpRequested(null, null);
        }

        // display help
        private void ListEmployees_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            employeeGrid_HelpRequested(null, null);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Layout is saved only when a list is chosen, because it is stored under that list's
            // name. Close then raises FormClosing, which saves the layout again together with the
            // list choice.
            if (cbList.SelectedItem != null)
            {
                GridHelper.SaveGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, ((WtList)cbList.SelectedItem).sListDlgName, employeeGrid);

            }
            Close();
        }

        private void toolButtonPrint_Click(object sender, EventArgs e)
        {
            // The print title follows the combo text, so the printout names the current list
            // instead of the designer's "Employees".
            employeeGrid.ReportTitle = cbList.Text;
            employeeGrid.PrintGrid();

        }

        /// <summary>
        /// Export the list and allow the user to save a CSV file
        /// </summary>
        private void toolButtonExport_Click(object sender, EventArgs e)
        {
            GridHelper.ExportGridToCSV(employeeGrid);
        }

        private void toolGroup_Click(object sender, EventArgs e)
        {
            // Only shows or hides the group-by box. EnableGrouping is set separately, in
            // cbList_SelectedIndexChanged, when the restored layout has groups.
            employeeGrid.GroupByBoxVisible = !employeeGrid.GroupByBoxVisible;
        }

        private void toolButtonFilter_Click(object sender, EventArgs e)
        {
            // Toggles filtering. cbList_SelectedIndexChanged also sets this value, depending on
            // whether the restored layout holds a filter condition.
            employeeGrid.EnableFilter = !employeeGrid.EnableFilter;
        }


        /// <summary>
        /// Creates the arraylist of visible employees
        /// </summary>
        /// <returns></returns>
        private ArrayList CreateEmployeeKeyList()
        {
            // Collects the first cell of every visible record row and skips group headers and
            // other row types. The first column must hold a boxed int, or the cast throws.
            ArrayList alEmployeeKeys = new ArrayList();
            for (int nGridIndex = 0; nGridIndex < employeeGrid.RowCount; nGridIndex++)
            {
                if (employeeGrid.GetRow(nGridIndex).RowType == Janus.Windows.GridEX.RowType.Record &&
                    employeeGrid.GetRow(nGridIndex).IsVisible)
                {
                    int nEmpKey = (int)employeeGrid.GetRow(nGridIndex).Cells[0].Value;
                    alEmployeeKeys.Add(nEmpKey);
                }
            }

            return alEmployeeKeys;
        }

        private int GetSelectedEmployeePosition()
        {
            // Converts the selected grid row into its ordinal among visible record rows, the
            // inverse of SetSelectedEmployeePosition. Example: with row 0 a group header, rows 1
            // and 2 records, and row 2 selected, the result is 1. It returns -1 when the selected
            // row is not a visible record, and it reads SelectedItems[0], so a selection must
            // exist.
            int nReturn = -1;
            int currentEmployeeIndex = 0;
            for (int nGridIndex = 0; nGridIndex < employeeGrid.RowCount; nGridIndex++)
            {
                if (employeeGrid.GetRow(nGridIndex).RowType == Janus.Windows.GridEX.RowType.Record &&
                    employeeGrid.GetRow(nGridIndex).IsVisible)
                {
                    if (employeeGrid.SelectedItems[0].Position == nGridIndex)
                    {
                        nReturn = currentEmployeeIndex;
                        break;
                    }

                    currentEmployeeIndex++;

                }
            }
            return nReturn;
        }

        private void SetSelectedEmployeePosition(int nEditIndex)
        {
            // Walks the visible record rows to find the grid position of the nEditIndex-th one;
            // for example, 0 gives the first record after any header rows. An index past the last
            // record leaves the current row unchanged.
            int nGridPosition = -1;
            int currentEmployeeIndex = 0;
            for (int nGridIndex = 0; nGridIndex < employeeGrid.RowCount; nGridIndex++)
            {
                if (employeeGrid.GetRow(nGridIndex).RowType == Janus.Windows.GridEX.RowType.Record &&
                    employeeGrid.GetRow(nGridIndex).IsVisible)
                {
                    if (nEditIndex == currentEmployeeIndex)
                    {
                        nGridPosition = nGridIndex;
                        break;
                    }

                    currentEmployeeIndex++;

                }
            }
            if (nGridPosition > -1)
            {
                employeeGrid.Row = nGridPosition;
            }
        }

        private void employeeGrid_GroupsChanged(object sender, Janus.Windows.GridEX.GroupsChangedEventArgs e)
        {
            // Grouping changes are written immediately under the selected list's name rather than
            // only at close.
            if (cbList.SelectedItem != null)
            {
                GridHelper.SaveGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, ((WtList)cbList.SelectedItem).sListDlgName, employeeGrid);
            }
        }

        private void cbShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Re-runs the query for the new Show choice, keeping the current list type.
            GetEmployees();
        }

        private void employeeGrid_SortKeysChanged(object sender, EventArgs e)
        {
            // Sort changes are persisted immediately, the same way as grouping changes.
            if (cbList.SelectedItem != null)
            {
                GridHelper.SaveGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, ((WtList)cbList.SelectedItem).sListDlgName, employeeGrid);
            }
        }

        /// <summary>
        /// The user has selected a list type.  Adjust the screen accordingly
        /// </summary>
        private void cbList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbList.SelectedItem != null)
            {
                // Data is reloaded first, and then the list's title, record-navigator text and
                // default grid setup are applied. Restoring the saved layout after InitGridSetUp
                // lets the user's layout override those defaults, and saving right away stores the
                // combined result under that list's name.
                GetEmployees();
                WtList selectedList = (WtList)cbList.SelectedItem;
                Text = selectedList.sListDlgTitle;
                employeeGrid.BuiltInTexts[Janus.Windows.GridEX.GridEXBuiltInText.RecordNavigatorText] = selectedList.sGridRecordNavigator;
                WtList wtList = WtListFactory.CreateWtList(((WtList)cbList.SelectedItem).ltType);
                wtList.InitGridSetUp(employeeGrid);
                employeeGrid.FilterMode = Janus.Windows.GridEX.FilterMode.Manual;

                if (cbList.SelectedItem != null)
                {
                    GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, ((WtList)cbList.SelectedItem).sListDlgName, employeeGrid);

                    GridHelper.SaveGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, ((WtList)cbList.SelectedItem).sListDlgName, employeeGrid);
                }

                // Grouping and filtering are turned on to match what the restored layout contains,
                // so a saved group or filter condition becomes active at once.
                if (employeeGrid.RootTable.Groups.Count > 0)
                {
                    employeeGrid.EnableGrouping = true;
                }

                if (employeeGrid.RootTable.FilterCondition != null)
                {
                    employeeGrid.EnableFilter = true;
                }
                else
                {
                    employeeGrid.EnableFilter = false;
                }

            }
        }

        private void ListEmployees_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The layout and the list choice are saved only when a list is selected; otherwise
            // nothing is written.
            if (cbList.SelectedItem != null)
            {
                GridHelper.SaveGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, ((WtList)cbList.SelectedItem).sListDlgName, employeeGrid);
                saveDDLBchoice();
            }
        }

        /// <summary>
        /// save the type of report the user last selected
        /// </summary>
        private void saveDDLBchoice()
        {
            try
            {
                // Both setting names are deleted before the insert, so only one LIST_SETTING_NAME
                // row remains per user and form. The stored value is the combo index that
                // selectComboItemFromDB decodes, and any failure is only logged, so closing still
                // goes ahead.
                WtLastSelected lastselected = new WtLastSelected();
                lastselected.AddKeyField("user_id");
                lastselected.AddKeyField("form_name");
                lastselected.AddKeyField("setting_name");
                lastselected.UserId = CyvaVik.Members.m_LoggedInEmployee.EmpKey;
                lastselected.FormName = Name;
                lastselected.SettingName = STR_SETTING_NAME;
                lastselected.Delete();

                lastselected.SettingName = LIST_SETTING_NAME;
                lastselected.Delete();

                lastselected.SettingName = LIST_SETTING_NAME;
                lastselected.SettingValue = cbList.SelectedIndex;
                lastselected.Insert();
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Error in ListDlg.cs, saveDDLBchoice(): " + ex.Message);
            }
        }

        private void showHiddenColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Brings back columns that the current layout has hidden.
            employeeGrid.ShowHiddenFields();
        }
    }
}
