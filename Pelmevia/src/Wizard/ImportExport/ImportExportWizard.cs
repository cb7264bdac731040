/*
 * Holds the state and layout of a tabbed import wizard. Its sources are a chosen file or
 * QuickBooks, and its mapping grids cover file columns and QuickBooks employees. Fields keep the
 * source path, field lists, label tables, the database-to-file mapping and the QuickBooks ID and
 * employee dictionaries, each exposed through a plain property. The constructor builds the
 * controls and gives six tabs one step each. Load hooks up Help, sets the starting state and tab,
 * then runs the first step. Any failure during Load is logged, shown to the user, and closes the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Pelmevia.Utility;
using System.Xml.Serialization;
using Pelmevia.Generated;
using QBSDKILib;
using Janus.Windows.UI.Dock;

namespace Pelmevia.Wizard.ImportExport
{
    public partial class ImportExportWizard : WizardBaseWithTabs
    {
        // Mapped To Fields and label texts
        private const string FLD_MAPPEDTO = "Mapped To";
        private const string FLD_COLUMN_NAME = "Column Name";
        /// <summary>
        /// The angle brackets keep these choice texts apart from real field names. A file column
        /// literally named the same would be treated as the special choice.
        /// </summary>
        private const string ADDNEW = "<Add New>";
        private const string DONTIMPORT = "<Do not Import>";

        // QuickBooks employees mapping grid columns
        private const string COL_QUICKBOOKS_EMPLOYEES = "QuickBooks Employees";
        /// <summary>
        /// These column keys are looked up by name in the employee mapping grid. Changing a value
        /// here changes which grid column the code reads.
        /// </summary>
        private const string COL_CYVAVIK_EMPLOYEES = "CyvaVik Employee Action";
        private const string COL_EMPKEY = "EMPKEY";
        private const string COL_QBLISTID = "QBLISTID";
        private const string COL_UPDATED = "UPDATED";

        /// <summary>
        /// Starts as an empty string, so FromFilePath reads "" rather than null until a caller
        /// assigns it. The setter accepts null without a check.
        /// </summary>
        private string m_sFromFilePath = string.Empty;

        /// <summary>
        /// Both lists have public setters, so a caller can replace the instance outright. Code that
        /// holds a reference to the old list will not see the new one.
        /// </summary>
        private System.Collections.ArrayList m_arDbTableFields = new System.Collections.ArrayList();
        private System.Collections.ArrayList m_arFileFields = new System.Collections.ArrayList();

        /// <summary>
        /// Labels and ReverseLabels are separate tables. Nothing here keeps them consistent, so
        /// whoever fills one must fill the other.
        /// </summary>
        private System.Collections.Hashtable m_htLabels = new System.Collections.Hashtable();
        private System.Collections.Hashtable m_htRevLabels = new System.Collections.Hashtable();
        /// <summary>
        /// Exposed as Database2FileFieldMapping. Going by that name, keys are database fields and
        /// values are file columns.
        /// </summary>
        private System.Collections.Hashtable m_htFieldMapping = new System.Collections.Hashtable();

        /// <summary>
        /// Keyed by QuickBooks list ID, so each ID maps to exactly one name. Adding a duplicate ID
        /// with Add throws.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, string> m_dictQBListId2Name = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// Keyed by WtEmployee instances, so lookups use that type's Equals and GetHashCode. With
        /// reference equality, a reloaded employee object will not be found.
        /// </summary>
        private System.Collections.Generic.Dictionary<WtEmployee, string> m_dictWT5Emp2ListId = new System.Collections.Generic.Dictionary<WtEmployee, string>();
        /// <summary>
        /// Same key type and equality rule as the list ID dictionary above. The two are separate
        /// tables, and nothing here keeps their key sets aligned.
        /// </summary>
        private System.Collections.Generic.Dictionary<WtEmployee, string> m_dictWT5Emp2EmpName = new System.Collections.Generic.Dictionary<WtEmployee, string>();

        private FromFileImports m_FileImport;
        private QuickBooksImports m_qbImport;
        /// <summary>
        /// Holds the enum's default value until the Load handler sets SelectImportSource.
        /// </summary>
        private ImportExportStates m_nImpExpState;
        private Pelmevia.NorlaNor.Progress m_Progress = new NorlaNor.Progress();

        private bool m_bWizardCompleted;
        /// <summary>
        /// Set through HasErrors, which callers can read after the wizard closes.
        /// </summary>
        private bool m_bWizardError;

        private CompareMode m_compareMode;

        /// <summary>
        /// These properties pass straight through to the fields above. They do no validation, raise
        /// no change events and have no effect on the visible step.
        /// </summary>
        public FromFileImports FromFileImportTableType
        {
            get { return m_FileImport; }
            set { m_FileImport = value; }
        }

        public QuickBooksImports QuickBooksImportObjectType
        {
            get { return m_qbImport; }
            set { m_qbImport = value; }
        }

        /// <summary>
        /// Assigning a state here neither switches tabs nor runs a step. The Load handler pairs it
        /// with the matching tab and then calls PerformStepAction itself.
        /// </summary>
        public ImportExportStates ImportExportState
        {
            get { return m_nImpExpState; }
            set { m_nImpExpState = value; }
        }

        public string FromFilePath
        {
            get { return m_sFromFilePath; }
            set { m_sFromFilePath = value; }
        }

        public System.Collections.ArrayList DatabaseTableFields
        {
            get { return m_arDbTableFields; }
            set { m_arDbTableFields = value; }
        }

        public System.Collections.ArrayList FileTableFields
        {
            get { return m_arFileFields; }
            set { m_arFileFields = value; }
        }

        public System.Collections.Hashtable Labels
        {
            get { return m_htLabels; }
            set { m_htLabels = value; }
        }

        public System.Collections.Hashtable ReverseLabels
        {
            get { return m_htRevLabels; }
            set { m_htRevLabels = value; }
        }

        public System.Collections.Hashtable Database2FileFieldMapping
        {
            get { return m_htFieldMapping; }
            set { m_htFieldMapping = value; }
        }

        public bool HasErrors
        {
            get { return m_bWizardError; }
            set { m_bWizardError = value; }
        }

        #region Public Methods

        /// <summary>
        /// InitializeComponent runs first so the tab pages and controls exist before the step
        /// counts and picture are set on them.
        /// </summary>
        public ImportExportWizard()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Six tabs take part in the step sequence, each showing exactly one step. Keep this
            // count and the SetNoOfStepsOnThisTab calls in step with each other.
            TotalUsedTabs = 6;

            // Show the steps on the correct tabs
            SetNoOfStepsOnThisTab(1, 1);
            SetNoOfStepsOnThisTab(2, 1);
            SetNoOfStepsOnThisTab(3, 1);
            SetNoOfStepsOnThisTab(4, 1);
            SetNoOfStepsOnThisTab(5, 1);
            SetNoOfStepsOnThisTab(6, 1);

            // Assigned after InitializeComponent, so this image replaces whatever the resource
            // file applied to pictureBox1 there.
            this.pictureBox1.Image = Pelmevia.Resources.WtImages.import_export_art;
        }

        /// <summary>
        /// Runs once the form loads. Any exception during setup is logged, reported in a message
        /// box and closes the wizard, so the user never sees a half-initialised step.
        /// </summary>
        private void ImportExportWizard_Load(object sender, System.EventArgs e)
        {

            // The Help handler is attached inside the try. It stays hooked up even if a later step
            // throws and the form closes.
            try
            {
                // Build up Help button
                this.WtHelpButton.Click += new EventHandler(WtHelpButton_Click);
                LoadLanguageStrings();
                // The state must be set before PerformStepAction runs, because that call acts on
                // whatever ImportExportState holds. The first tab is selected to match that
                // starting state.
                ImportExportState = ImportExportStates.SelectImportSource;
                WtTabControl.SelectedTab = WtTabPage1;
                PerformStepAction();

                this.Icon = Pelmevia.Resources.WtIcons.App;
            }
            catch (Exception ex)
            {
                
                // Only the exception message is logged and shown; the stack trace is not kept.
                PelmeviaLogger.Log(WtLogLevel.ERR, ex.Message);
                MessageBox.Show(ex.Message, "CyvaVik Import", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
        }

        /// <summary>
        /// Attached in the Load handler rather than in InitializeComponent, so it is hooked up once
        /// each time Load runs.
        /// </summary>
        private void WtHelpButton_Click(object sender, EventArgs e)
        {
            // 44 is the help topic number passed to PelmeviaHelp for this wizard.
            Pelmevia.Utility.PelmeviaHelp.ShowHelpTopic(44);
            
        }
        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportExportWizard));
            this.panel1 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.cbFileToTable = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.txtFromFile = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.gridEX_PreviewData = new WtListGrid.WtListGrid();
            this.chkFirstRowHeaders = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cboDelimiter = new System.Windows.Forms.ComboBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.gridEX_FieldMapping = new WtListGrid.WtListGrid();
            this.btnAutoMap = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.gridEX_PreviewData2 = new WtListGrid.WtListGrid();
            this.lblFileName = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.labelStatus = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel6 = new System.Windows.Forms.Panel();
            this.comboBoxQBImport = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.wtListGridCyvaVikEmpMapping = new WtListGrid.WtListGrid();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            this.WtTabPage1.SuspendLayout();
            this.WtTabPage2.SuspendLayout();
            this.WtTabPage3.SuspendLayout();
            this.WtTabPage4.SuspendLayout();
            this.WtTabPage5.SuspendLayout();
            this.WtTabPage6.SuspendLayout();
            this.WtTabPage7.SuspendLayout();
            this.WtTabPage8.SuspendLayout();
            this.WtTabPage9.SuspendLayout();
            this.WtTabPage10.SuspendLayout();
            this.WtTabControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_PreviewData)).BeginInit();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_FieldMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_PreviewData2)).BeginInit();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wtListGridCyvaVikEmpMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // WtBackButton
            // 
            resources.ApplyResources(this.WtBackButton, "WtBackButton");
            this.WtBackButton.Click += new System.EventHandler(this.WtBackButton_Click);
            // 
            // WtNextButton
            // 
            resources.ApplyResources(this.WtNextButton, "WtNextButton");
            this.WtNextButton.Click += new System.EventHandler(this.WtNextButton_Click);
            // 
            // WtCancelButton
            // 
            resources.ApplyResources(this.WtCancelButton, "WtCancelButton");
            // 
            // WtHelpButton
            // 
            resources.ApplyResources(this.WtHelpButton, "WtHelpButton");
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            // 
            // WizardStatusBar
            // 
            this.WizardStatusBar.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.WizardStatusBar_PanelClick);
            // 
            // statusBarPanel1
            // 
            resources.ApplyResources(this.statusBarPanel1, "statusBarPanel1");
            // 
            // WtTabPage1
            // 
            this.WtTabPage1.Controls.Add(this.panel1);
            this.WtTabPage1.Click += new System.EventHandler(this.WtTabPage1_Click);
            this.WtTabPage1.Controls.SetChildIndex(this.lblDetails1, 0);
            this.WtTabPage1.Controls.SetChildIndex(this.lblSubject1, 0);
            this.WtTabPage1.Controls.SetChildIndex(this.lblStepIndicator1, 0);
            this.WtTabPage1.Controls.SetChildIndex(this.panel1, 0);
            // 
            // WtTabPage2
            // 
            this.WtTabPage2.Controls.Add(this.panel2);
            this.WtTabPage2.Controls.SetChildIndex(this.lblSubject2, 0);
            this.WtTabPage2.Controls.SetChildIndex(this.lblDetails2, 0);
            this.WtTabPage2.Controls.SetChildIndex(this.lblStepIndicator2, 0);
            this.WtTabPage2.Controls.SetChildIndex(this.panel2, 0);
            // 
            // WtTabPage3
            // 
            this.WtTabPage3.Controls.Add(this.panel3);
            this.WtTabPage3.Controls.SetChildIndex(this.lblSubject3, 0);
            this.WtTabPage3.Controls.SetChildIndex(this.lblDetails3, 0);
            this.WtTabPage3.Controls.SetChildIndex(this.lblStepIndicator3, 0);
            this.WtTabPage3.Controls.SetChildIndex(this.panel3, 0);
            // 
            // WtTabPage4
            // 
            this.WtTabPage4.Controls.Add(this.panel4);
            this.WtTabPage4.Controls.SetChildIndex(this.lblSubject4, 0);
            this.WtTabPage4.Controls.SetChildIndex(this.lblDetails4, 0);
            this.WtTabPage4.Controls.SetChildIndex(this.lblStepIndicator4, 0);
            this.WtTabPage4.Controls.SetChildIndex(this.panel4, 0);
            // 
            // WtTabPage5
            // 
            this.WtTabPage5.Controls.Add(this.panel5);
            this.WtTabPage5.Controls.SetChildIndex(this.panel5, 0);
            this.WtTabPage5.Controls.SetChildIndex(this.lblSubject5, 0);
            this.WtTabPage5.Controls.SetChildIndex(this.lblDetails5, 0);
            this.WtTabPage5.Controls.SetChildIndex(this.lblStepIndicator5, 0);
            // 
            // WtTabPage6
            // 
            this.WtTabPage6.Controls.Add(this.panel6);
            this.WtTabPage6.Controls.SetChildIndex(this.lblSubject6, 0);
            this.WtTabPage6.Controls.SetChildIndex(this.lblDetails6, 0);
            this.WtTabPage6.Controls.SetChildIndex(this.lblStepIndicator6, 0);
            this.WtTabPage6.Controls.SetChildIndex(this.panel6, 0);
            // 
            // WtTabPage7
            // 
            this.WtTabPage7.Controls.Add(this.wtListGridCyvaVikEmpMapping);
            this.WtTabPage7.Click += new System.EventHandler(this.WtTabPage7_Click);
            this.WtTabPage7.Controls.SetChildIndex(this.wtListGridCyvaVikEmpMapping, 0);
            this.WtTabPage7.Controls.SetChildIndex(this.lblDetails7, 0);
            this.WtTabPage7.Controls.SetChildIndex(this.lblSubject7, 0);
            this.WtTabPage7.Controls.SetChildIndex(this.label1, 0);
            // 
            // lblSubject1
            // 
            this.lblSubject1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject2
            // 
            this.lblSubject2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject3
            // 
            this.lblSubject3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject4
            // 
            this.lblSubject4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject5
            // 
            this.lblSubject5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails2
            // 
            this.lblDetails2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblDetails2, "lblDetails2");
            // 
            // lblDetails3
            // 
            this.lblDetails3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails4
            // 
            this.lblDetails4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails5
            // 
            this.lblDetails5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblStepIndicator1
            // 
            this.lblStepIndicator1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblStepIndicator2
            // 
            this.lblStepIndicator2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblStepIndicator3
            // 
            this.lblStepIndicator3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblStepIndicator4
            // 
            this.lblStepIndicator4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblStepIndicator5
            // 
            this.lblStepIndicator5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // statusBarPanel2
            // 
            resources.ApplyResources(this.statusBarPanel2, "statusBarPanel2");
            // 
            // lblStepIndicator6
            // 
            this.lblStepIndicator6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject6
            // 
            this.lblSubject6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject7
            // 
            this.lblSubject7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject8
            // 
            this.lblSubject8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject9
            // 
            this.lblSubject9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblSubject10
            // 
            this.lblSubject10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails6
            // 
            this.lblDetails6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails7
            // 
            this.lblDetails7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails8
            // 
            this.lblDetails8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails9
            // 
            this.lblDetails9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails10
            // 
            this.lblDetails10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            // 
            // lblDetails1
            // 
            this.lblDetails1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.lblDetails1, "lblDetails1");
            this.lblDetails1.Click += new System.EventHandler(this.lblDetails1_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.linkLabel1);
            this.panel2.Controls.Add(this.cbFileToTable);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.buttonBrowse);
            this.panel2.Controls.Add(this.txtFromFile);
            this.panel2.Controls.Add(this.label5);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // cbFileToTable
            // 
            this.cbFileToTable.FormattingEnabled = true;
            this.cbFileToTable.Items.AddRange(new object[] {
            resources.GetString("cbFileToTable.Items"),
            resources.GetString("cbFileToTable.Items1"),
            resources.GetString("cbFileToTable.Items2")});
            resources.ApplyResources(this.cbFileToTable, "cbFileToTable");
            this.cbFileToTable.Name = "cbFileToTable";
            this.cbFileToTable.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // buttonBrowse
            // 
            resources.ApplyResources(this.buttonBrowse, "buttonBrowse");
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // txtFromFile
            // 
            resources.ApplyResources(this.txtFromFile, "txtFromFile");
            this.txtFromFile.Name = "txtFromFile";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridEX_PreviewData);
            this.panel3.Controls.Add(this.chkFirstRowHeaders);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.cboDelimiter);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // gridEX_PreviewData
            // 
            this.gridEX_PreviewData.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(this.gridEX_PreviewData, "gridEX_PreviewData");
            this.gridEX_PreviewData.BackColor = System.Drawing.SystemColors.Control;
            this.gridEX_PreviewData.EnableFilter = false;
            this.gridEX_PreviewData.EnableGrouping = true;
            this.gridEX_PreviewData.Name = "gridEX_PreviewData";
            this.gridEX_PreviewData.PageText = "Page";
            this.gridEX_PreviewData.ReportTitle = "";
            // 
            // chkFirstRowHeaders
            // 
            resources.ApplyResources(this.chkFirstRowHeaders, "chkFirstRowHeaders");
            this.chkFirstRowHeaders.Checked = true;
            this.chkFirstRowHeaders.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFirstRowHeaders.Name = "chkFirstRowHeaders";
            this.chkFirstRowHeaders.UseVisualStyleBackColor = true;
            this.chkFirstRowHeaders.CheckedChanged += new System.EventHandler(this.chkFirstRowHeaders_CheckedChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // cboDelimiter
            // 
            this.cboDelimiter.FormattingEnabled = true;
            this.cboDelimiter.Items.AddRange(new object[] {
            resources.GetString("cboDelimiter.Items"),
            resources.GetString("cboDelimiter.Items1"),
            resources.GetString("cboDelimiter.Items2"),
            resources.GetString("cboDelimiter.Items3"),
            resources.GetString("cboDelimiter.Items4"),
            resources.GetString("cboDelimiter.Items5")});
            resources.ApplyResources(this.cboDelimiter, "cboDelimiter");
            this.cboDelimiter.Name = "cboDelimiter";
            this.cboDelimiter.SelectedIndexChanged += new System.EventHandler(this.cboDelimiter_SelectedIndexChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.gridEX_FieldMapping);
            this.panel4.Controls.Add(this.btnAutoMap);
            this.panel4.Controls.Add(this.label13);
            this.panel4.Controls.Add(this.gridEX_PreviewData2);
            this.panel4.Controls.Add(this.lblFileName);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // gridEX_FieldMapping
            // 
            this.gridEX_FieldMapping.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(this.gridEX_FieldMapping, "gridEX_FieldMapping");
            this.gridEX_FieldMapping.BackColor = System.Drawing.SystemColors.Control;
            this.gridEX_FieldMapping.EnableFilter = false;
            this.gridEX_FieldMapping.EnableGrouping = true;
            this.gridEX_FieldMapping.Name = "gridEX_FieldMapping";
            this.gridEX_FieldMapping.PageText = "Page";
            this.gridEX_FieldMapping.ReportTitle = "";
            this.gridEX_FieldMapping.UpdatingCell += new Janus.Windows.GridEX.UpdatingCellEventHandler(this.gridEX_FieldMapping_UpdatingCell);
            // 
            // btnAutoMap
            // 
            resources.ApplyResources(this.btnAutoMap, "btnAutoMap");
            this.btnAutoMap.Name = "btnAutoMap";
            this.btnAutoMap.UseVisualStyleBackColor = true;
            this.btnAutoMap.Click += new System.EventHandler(this.btnAutoMap_Click);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // gridEX_PreviewData2
            // 
            this.gridEX_PreviewData2.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(this.gridEX_PreviewData2, "gridEX_PreviewData2");
            this.gridEX_PreviewData2.BackColor = System.Drawing.SystemColors.Control;
            this.gridEX_PreviewData2.EnableFilter = false;
            this.gridEX_PreviewData2.EnableGrouping = true;
            this.gridEX_PreviewData2.Name = "gridEX_PreviewData2";
            this.gridEX_PreviewData2.PageText = "Page";
            this.gridEX_PreviewData2.ReportTitle = "";
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.labelStatus);
            this.panel5.Controls.Add(this.progressBar1);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.comboBoxQBImport);
            this.panel6.Controls.Add(this.label11);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // comboBoxQBImport
            // 
            this.comboBoxQBImport.FormattingEnabled = true;
            this.comboBoxQBImport.Items.AddRange(new object[] {
            resources.GetString("comboBoxQBImport.Items"),
            resources.GetString("comboBoxQBImport.Items1")});
            resources.ApplyResources(this.comboBoxQBImport, "comboBoxQBImport");
            this.comboBoxQBImport.Name = "comboBoxQBImport";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // wtListGridCyvaVikEmpMapping
            // 
            this.wtListGridCyvaVikEmpMapping.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            resources.ApplyResources(this.wtListGridCyvaVikEmpMapping, "wtListGridCyvaVikEmpMapping");
            this.wtListGridCyvaVikEmpMapping.BackColor = System.Drawing.SystemColors.Control;
            this.wtListGridCyvaVikEmpMapping.EnableFilter = false;
            this.wtListGridCyvaVikEmpMapping.EnableGrouping = true;
            this.wtListGridCyvaVikEmpMapping.Name = "wtListGridCyvaVikEmpMapping";
            this.wtListGridCyvaVikEmpMapping.PageText = "Page";
            this.wtListGridCyvaVikEmpMapping.ReportTitle = "";
            this.wtListGridCyvaVikEmpMapping.CellEdited += new Janus.Windows.GridEX.ColumnActionEventHandler(this.wtListGridCyvaVikEmpMapping_CellEdited);
            this.wtListGridCyvaVikEmpMapping.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.wtListGridCyvaVikEmpMapping_CellValueChanged);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // ImportExportWizard
            // 
            resources.ApplyResources(this, "$this");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExportWizard";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ImportExportWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            this.WtTabPage1.ResumeLayout(false);
            this.WtTabPage2.ResumeLayout(false);
            this.WtTabPage3.ResumeLayout(false);
            this.WtTabPage4.ResumeLayout(false);
            this.WtTabPage5.ResumeLayout(false);
            this.WtTabPage6.ResumeLayout(false);
            this.WtTabPage7.ResumeLayout(false);
            this.WtTabPage8.ResumeLayout(false);
            this.WtTabPage9.ResumeLayout(false);
            this.WtTabPage10.ResumeLayout(false);
            this.WtTabControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            this.panel1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_PreviewData)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_FieldMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX_PreviewData2)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.wtListGridCyvaVikEmpMapping)).EndInit();
            this.ResumeLayout(false);

        }
        /// <summary>
        /// These are the controls created in InitializeComponent. The tab pages, step labels,
        /// navigation buttons and pictureBox1 are used there but not created in that method.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton2;
        /// <summary>
        /// radioButton1 starts checked, so the first option in groupBox1 on the first tab is
        /// preselected.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ComboBox cbFileToTable;
        private System.Windows.Forms.Label label6;
        /// <summary>
        /// buttonBrowse and linkLabel1 are both wired to buttonBrowse_Click, so either control runs
        /// the same browse action.
        /// </summary>
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox txtFromFile;
        private System.Windows.Forms.Panel panel3;

        /// <summary>
        /// Checked is set before CheckedChanged is attached in InitializeComponent. The handler
        /// therefore does not run for the initial checked state, only for later changes.
        /// </summary>
        private System.Windows.Forms.CheckBox chkFirstRowHeaders;
        private System.Windows.Forms.Label label7;
        /// <summary>
        /// Its six entries come from resource strings, and the designer code selects none of them.
        /// SelectedIndex stays -1 until something picks one, and SelectedIndexChanged fires on that
        /// first pick.
        /// </summary>
        private System.Windows.Forms.ComboBox cboDelimiter;
        private System.Windows.Forms.Panel panel4;

        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Panel panel6;
        /// <summary>
        /// Its two entries come from resource strings. Unlike cbFileToTable and cboDelimiter, it
        /// has no change handler wired in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxQBImport;
        private System.Windows.Forms.Label label11;
        private WtListGrid.WtListGrid gridEX_PreviewData;
        private WtListGrid.WtListGrid gridEX_PreviewData2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnAutoMap;
        /// <summary>
        /// UpdatingCell is raised before an edited value is stored in the cell, so its handler sees
        /// the change before the grid commits it.
        /// </summary>
        private WtListGrid.WtListGrid gridEX_FieldMapping;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        /// <summary>
        /// This grid sits on WtTabPage7, outside the six tabs given step counts in the constructor.
        /// Both its CellEdited and CellValueChanged events are wired to handlers.
        /// </summary>
        private WtListGrid.WtListGrid wtListGridCyvaVikEmpMapping;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Label label5;
    }
}
