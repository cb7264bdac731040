using System;
namespace Pelmevia.NorlaNor
{
	partial class ListEmployees : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private WtListGrid.WtListGrid employeeGrid;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolEdit;
        private System.Windows.Forms.ToolStripButton toolDelete;
        private System.Windows.Forms.ToolStripButton toolView;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnHelp;
        private Janus.Windows.GridEX.GridEXPrintDocument gridEXPrintDocument;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog;
        private System.Windows.Forms.ToolStripButton toolButtonPrint;
        private System.Windows.Forms.ToolStripButton toolButtonExport;
        private System.Windows.Forms.ToolStripButton toolButtonNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolGroup;
        private System.Windows.Forms.ToolStripButton toolButtonFilter;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbShow;
        private System.Windows.Forms.Label lblShow;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListEmployees));
            this.btnExit = new System.Windows.Forms.Button();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolView = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolEdit = new System.Windows.Forms.ToolStripButton();
            this.toolButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolGroup = new System.Windows.Forms.ToolStripButton();
            this.toolButtonFilter = new System.Windows.Forms.ToolStripButton();
            this.toolButtonExport = new System.Windows.Forms.ToolStripButton();
            this.toolButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.printPreviewDialog = new System.Windows.Forms.PrintPreviewDialog();
            this.gridEXPrintDocument = new Janus.Windows.GridEX.GridEXPrintDocument();
            this.employeeGrid = new WtListGrid.WtListGrid();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbShow = new System.Windows.Forms.ComboBox();
            this.lblShow = new System.Windows.Forms.Label();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGrid)).BeginInit();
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
            this.toolView,
            this.toolStripSeparator2,
            this.toolEdit,
            this.toolButtonNew,
            this.toolDelete,
            this.toolStripSeparator1,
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
            // toolView
            // 
            this.toolView.Image = ((System.Drawing.Image)(resources.GetObject("toolView.Image")));
            this.toolView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolView.Name = "toolView";
            this.toolView.Size = new System.Drawing.Size(94, 49);
            this.toolView.Text = "** View Timecard";
            this.toolView.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolView.Click += new System.EventHandler(this.toolView_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 52);
            // 
            // toolEdit
            // 
            this.toolEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolEdit.Image")));
            this.toolEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEdit.Name = "toolEdit";
            this.toolEdit.Size = new System.Drawing.Size(44, 49);
            this.toolEdit.Text = "** Edit";
            this.toolEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolEdit.Click += new System.EventHandler(this.toolEdit_Click);
            // 
            // toolButtonNew
            // 
            this.toolButtonNew.Image = ((System.Drawing.Image)(resources.GetObject("toolButtonNew.Image")));
            this.toolButtonNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolButtonNew.Name = "toolButtonNew";
            this.toolButtonNew.Size = new System.Drawing.Size(47, 49);
            this.toolButtonNew.Text = "** New";
            this.toolButtonNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolButtonNew.Click += new System.EventHandler(this.toolButtonNew_Click);
            // 
            // toolDelete
            // 
            this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
            this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(62, 49);
            this.toolDelete.Text = "** Archive";
            this.toolDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolDelete.Click += new System.EventHandler(this.toolDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 52);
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
            this.employeeGrid.EnableFilter = false;
            this.employeeGrid.EnableGrouping = false;
            this.employeeGrid.FilterRowInfoText = "Click Here To Enter Filter Information";
            this.employeeGrid.GroupByBoxVisible = false;
            this.employeeGrid.Location = new System.Drawing.Point(3, 55);
            this.employeeGrid.Name = "employeeGrid";
            this.employeeGrid.PageText = "Page";
            this.employeeGrid.RecordNavigator = true;
            this.employeeGrid.ReportTitle = "Employees";
            this.employeeGrid.Size = new System.Drawing.Size(737, 421);
            this.employeeGrid.TabIndex = 0;
            this.employeeGrid.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.employeeGrid.SelectionChanged += new System.EventHandler(this.employeeGrid_SelectionChanged);
            this.employeeGrid.GroupsChanged += new Janus.Windows.GridEX.GroupsChangedEventHandler(this.employeeGrid_GroupsChanged);
            this.employeeGrid.SortKeysChanged += new System.EventHandler(this.employeeGrid_SortKeysChanged);
            this.employeeGrid.DoubleClick += new System.EventHandler(this.employeeGrid_DoubleClick);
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
            this.cbShow.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.cbShow.FormattingEnabled = true;
            this.cbShow.Location = new System.Drawing.Point(311, 489);
            this.cbShow.Name = "cbShow";
            this.cbShow.Size = new System.Drawing.Size(121, 21);
            this.cbShow.TabIndex = 5;
            this.cbShow.SelectedIndexChanged += new System.EventHandler(this.cbShow_SelectedIndexChanged);
            // 
            // lblShow
            // 
            this.lblShow.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom));
            this.lblShow.AutoSize = true;
            this.lblShow.Location = new System.Drawing.Point(258, 493);
            this.lblShow.Name = "lblShow";
            this.lblShow.Size = new System.Drawing.Size(45, 13);
            this.lblShow.TabIndex = 6;
            this.lblShow.Text = "**Show:";
            this.lblShow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ListEmployees
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(742, 516);
            this.Controls.Add(this.lblShow);
            this.Controls.Add(this.cbShow);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.employeeGrid);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(750, 550);
            this.Name = "ListEmployees";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Employee List";
            this.Load += new System.EventHandler(this.ListEmployees_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListEmployees_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ListEmployees_HelpRequested);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.employeeGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion
	}
}
