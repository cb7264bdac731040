/*
 * Shows every group row whose record_status is 1 in a sortable list grid and opens a separate
 * Groups dialog to create, copy or edit one group at a time. On load the form sets its texts and
 * toolbar images, runs GetGroups and PopulateGrid to fill the grid, hides all but grp_id and
 * grp_name in InitialGridSetup, restores the logged-in employee's saved grid layout and enables
 * the toolbar through InitButtons. After the Groups dialog closes, the edit, copy and new handlers
 * save the layout, reload the whole grid and move the current row back to the group the dialog
 * last held. The grid itself is the only data store, and every handler that needs a group id reads
 * it from cell 0 of a row.
 */
namespace Pelmevia.NorlaNor
{
	using System ;
	using System.Drawing ;
	using System.Collections ;
	using System.ComponentModel ;
	using System.Windows.Forms ;
	using WtListGridHelper;
	using Utility;
	using Janus.Windows.GridEX;
	using DataAccess;
	using Pelmevia.Resources;	
	using Pelmevia.NorlaNor.Rules;
	using CyvaVik;

	/// <summary>
	/// The form keeps no data of its own apart from its controls; the grid holds the loaded groups,
	/// and each change reloads them from the database instead of patching rows in place.
	/// </summary>
	public class ListGroups : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolEdit;
		private System.Windows.Forms.ToolStripButton toolNew;
		private System.Windows.Forms.ToolStripButton toolDelete;
		private System.Windows.Forms.ToolStripButton toolPrint;
		private System.Windows.Forms.ToolStripButton toolExport;
		private System.Windows.Forms.Button btnExit;
		/// <summary>
		/// Cell 0 of each row is grp_id, because GetGroups selects that column first;
		/// CreateKeyList, SelectGroupById, toolCopy_Click and toolDelete_Click all rely on that
		/// position.
		/// </summary>
		private WtListGrid.WtListGrid groupGrid;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		/// <summary>
		/// InitButtons disables this button in both of its branches, so it stays disabled once the
		/// form has loaded.
		/// </summary>
		private System.Windows.Forms.ToolStripButton toolGroup;
		private System.Windows.Forms.ToolStripButton toolFilter;
		private System.Windows.Forms.ToolStripButton toolCopy;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose; a finalizer call
			// (disposing false) goes straight to the base class.
			if( disposing )
			{
				if (components != null) 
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListGroups));
			this.btnHelp = new System.Windows.Forms.Button();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolEdit = new System.Windows.Forms.ToolStripButton();
			this.toolNew = new System.Windows.Forms.ToolStripButton();
			this.toolCopy = new System.Windows.Forms.ToolStripButton();
			this.toolDelete = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolGroup = new System.Windows.Forms.ToolStripButton();
			this.toolFilter = new System.Windows.Forms.ToolStripButton();
			this.toolExport = new System.Windows.Forms.ToolStripButton();
			this.toolPrint = new System.Windows.Forms.ToolStripButton();
			this.btnExit = new System.Windows.Forms.Button();
			this.groupGrid = new WtListGrid.WtListGrid();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.toolStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnHelp.Location = new System.Drawing.Point(12, 300);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 7;
			this.btnHelp.Text = "** &Help (F1)";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// toolStrip
			// 
			this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolEdit,
            this.toolNew,
            this.toolCopy,
            this.toolDelete,
            this.toolStripSeparator1,
            this.toolGroup,
            this.toolFilter,
            this.toolExport,
            this.toolPrint});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.toolStrip.Size = new System.Drawing.Size(532, 54);
			this.toolStrip.TabIndex = 6;
			this.toolStrip.Text = "toolStrip1";
			// 
			// toolEdit
			// 
			this.toolEdit.Image = ((System.Drawing.Image)(resources.GetObject("toolEdit.Image")));
			this.toolEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolEdit.Name = "toolEdit";
			this.toolEdit.Size = new System.Drawing.Size(44, 51);
			this.toolEdit.Text = "** &Edit";
			this.toolEdit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolEdit.Click += new System.EventHandler(this.toolEdit_Click);
			// 
			// toolNew
			// 
			this.toolNew.Image = ((System.Drawing.Image)(resources.GetObject("toolNew.Image")));
			this.toolNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolNew.Name = "toolNew";
			this.toolNew.Size = new System.Drawing.Size(48, 51);
			this.toolNew.Text = "** &New";
			this.toolNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolNew.Click += new System.EventHandler(this.toolButtonNew_Click);
			// 
			// toolCopy
			// 
			this.toolCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolCopy.Image")));
			this.toolCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolCopy.Name = "toolCopy";
			this.toolCopy.Size = new System.Drawing.Size(49, 51);
			this.toolCopy.Text = "**Copy";
			this.toolCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolCopy.Click += new System.EventHandler(this.toolCopy_Click);
			// 
			// toolDelete
			// 
			this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
			this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolDelete.Name = "toolDelete";
			this.toolDelete.Size = new System.Drawing.Size(57, 51);
			this.toolDelete.Text = "** De&lete";
			this.toolDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolDelete.Click += new System.EventHandler(this.toolDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
			// 
			// toolGroup
			// 
			this.toolGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolGroup.Image")));
			this.toolGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolGroup.Name = "toolGroup";
			this.toolGroup.Size = new System.Drawing.Size(86, 51);
			this.toolGroup.Text = "**Show Group";
			this.toolGroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolGroup.Click += new System.EventHandler(this.toolGroup_Click);
			// 
			// toolFilter
			// 
			this.toolFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolFilter.Image")));
			this.toolFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolFilter.Name = "toolFilter";
			this.toolFilter.Size = new System.Drawing.Size(47, 51);
			this.toolFilter.Text = "**Filter";
			this.toolFilter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolFilter.Click += new System.EventHandler(this.toolFilter_Click);
			// 
			// toolExport
			// 
			this.toolExport.Image = ((System.Drawing.Image)(resources.GetObject("toolExport.Image")));
			this.toolExport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolExport.Name = "toolExport";
			this.toolExport.Size = new System.Drawing.Size(54, 51);
			this.toolExport.Text = "**&Export";
			this.toolExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolExport.Click += new System.EventHandler(this.toolButtonExport_Click);
			// 
			// toolPrint
			// 
			this.toolPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolPrint.Image")));
			this.toolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolPrint.Name = "toolPrint";
			this.toolPrint.Size = new System.Drawing.Size(46, 51);
			this.toolPrint.Text = "**&Print";
			this.toolPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolPrint.Click += new System.EventHandler(this.toolButtonPrint_Click);
			// 
			// btnExit
			// 
			this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnExit.Location = new System.Drawing.Point(445, 299);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new System.Drawing.Size(75, 23);
			this.btnExit.TabIndex = 5;
			this.btnExit.Text = "** &Exit";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// groupGrid
			// 
			this.groupGrid.AllowDrop = true;
			this.groupGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupGrid.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.groupGrid.ColumnAutoResize = true;
			this.groupGrid.EnableFilter = true;
			this.groupGrid.EnableGrouping = false;
			this.groupGrid.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
			this.groupGrid.FilterRowInfoText = "Click Here To Enter Filter Information";
			this.groupGrid.GroupByBoxVisible = false;
			this.groupGrid.Location = new System.Drawing.Point(0, 55);
			this.groupGrid.Name = "groupGrid";
			this.groupGrid.PageText = "Page";
			this.groupGrid.RecordNavigator = true;
			this.groupGrid.RepeatHeaders = Janus.Windows.GridEX.InheritableBoolean.True;
			this.groupGrid.ReportTitle = "Groups";
			this.groupGrid.Size = new System.Drawing.Size(532, 230);
			this.groupGrid.TabIndex = 4;
			this.groupGrid.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
			this.groupGrid.DoubleClick += new System.EventHandler(this.groupGrid_DoubleClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Location = new System.Drawing.Point(6, 289);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(520, 4);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			// 
			// ListGroups
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(532, 326);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.groupGrid);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(540, 360);
			this.Name = "ListGroups";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "**Group List";
			this.Load += new System.EventHandler(this.ListGroups_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ListGroups_HelpRequested);
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Only builds the controls; all data loading waits for the Load event, so the grid is
		/// empty until the form is shown.
		/// </summary>
		public ListGroups()
		{
			InitializeComponent();			
		}

		/// <summary>
		/// The order of steps matters: the grid has to be loaded before its columns can be set up,
		/// and the default settings must come before the saved layout so the user's layout wins.
		/// Any exception shows a message, is logged, and leaves the form open with whatever setup
		/// had finished.
		/// </summary>
		private void ListGroups_Load(object sender, System.EventArgs e)
		{
			try
			{
                // Fills control texts from the language strings stored under the "GRLIST" key.
                PelmeviaLanguageStringBuilder.GetLanguageStrings(this.Controls, "GRLIST");
				// Assigned after the language strings, so this fixed title replaces any title the
				// language lookup set.
				Text = "Group List";
                this.Icon = WtIcons.App;

                // These images replace the ones the designer loaded from the form's resources.
                toolEdit.Image = WtImages.Edit;
				toolNew.Image = WtImages.New;
				toolDelete.Image = WtImages.Delete;
				toolPrint.Image = WtImages.print;
				toolExport.Image = WtImages.Export;
				toolCopy.Image = WtImages.copy;				
				toolFilter.Image = WtImages.filter;
				toolGroup.Image = WtImages.Show_group_data;

				// Must run before InitialGridSetup, because the columns that InitialGridSetup
				// looks up by name exist only after the query results are loaded into the grid.
				GetGroups();

				InitialGridSetup();

				// EnableFilter is turned off after the defaults are applied, so the automatic
				// filter row stays hidden until the Filter button toggles it on; the designer had
				// set it to true.
				GridHelper.SetDefaultGridSettings(groupGrid);
				groupGrid.FilterMode = FilterMode.Automatic;
				groupGrid.EnableFilter = false;
				
				// Overrides the designer's ColumnAutoResize = true, so columns keep their own
				// widths instead of being stretched to fill the grid.
				groupGrid.ColumnAutoResize = false;

				// Replaces the grid's built-in filter caption with this text.
				groupGrid.BuiltInTexts[GridEXBuiltInText.Filter] = "Group:|Of";

				// Selecting index 0 on an empty grid would fail, so the first row is selected only
				// when at least one row exists.
				if (groupGrid.RowCount > 0 )
				{
					groupGrid.SelectedItems.Clear();
					groupGrid.SelectedItems.Add(0);
					groupGrid.Row = 0;
				}

				// Called after the grid is loaded, because the button states depend on RowCount.
				InitButtons();

				// The layout is restored again here because SetDefaultGridSettings ran after
				// PopulateGrid's restore; the save right after writes the merged result straight
				// back for this employee and form name.
				GridHelper.RestoreGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid);
				GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid);
				groupGrid.AllowGroupingMenu = false;

			}
			catch ( System.Exception ex )
			{
				// Shown and logged at debug level only; the exception is not rethrown, so the
				// caller of Load continues.
				MessageBox.Show("Error loading the groups: " + ex.Message, "Error" );
				PelmeviaLogger.Log(WtLogLevel.debug, "Error loading the groups: " + ex.Message );
			}		
		}

		/// <summary>
		/// Enables the row-based actions only when the grid has rows. For example, after the last
		/// group is deleted RowCount is 0, so Edit, Copy and Delete are disabled and their handlers
		/// cannot reach SelectedItems[0] from the toolbar. New is never touched here and stays
		/// available, so a first group can always be added.
		/// </summary>
		private void InitButtons()
		{
			if ( groupGrid.RowCount > 0 )
			{
				toolCopy.Enabled = true;
				toolDelete.Enabled = true;
				toolEdit.Enabled = true;
				toolExport.Enabled = true;
				toolFilter.Enabled = true;
				toolGroup.Enabled = false;
				toolPrint.Enabled = true;
			}
			else 
			{
				toolCopy.Enabled = false;
				toolDelete.Enabled = false;
				toolEdit.Enabled = false;
				toolExport.Enabled = false;
				toolFilter.Enabled = false;
				toolGroup.Enabled = false;
				toolPrint.Enabled = false;
			}
		}

		/// <summary>
		/// Sorts by grp_name ascending and hides every selected column except grp_id and grp_name.
		/// Because the display is sorted by name rather than in query order, row positions cannot
		/// be predicted from the data, which is why SelectGroupById scans for an id.
		/// </summary>
		private void InitialGridSetup()
		{
			// clear the sort keys
            groupGrid.RootTable.SortKeys.Clear();
			
			// apply a sortkey on group name
			GridEXColumn lNameCol = this.groupGrid.RootTable.Columns["grp_name"];
			// Existing sort keys are cleared first, so this ascending name key is the only one in
			// effect.
			GridEXSortKey sortKey = new GridEXSortKey(lNameCol, Janus.Windows.GridEX.SortOrder.Ascending);
            groupGrid.RootTable.SortKeys.Add(sortKey);

            // Each name looked up here must match a column that GetGroups selects, because the
            // columns come straight from the query results.
            groupGrid.RootTable.Columns["grp_start1"].Visible = false;
            groupGrid.RootTable.Columns["grp_start2"].Visible = false;
            groupGrid.RootTable.Columns["grp_start3"].Visible = false;
            groupGrid.RootTable.Columns["grp_start4"].Visible = false;
            groupGrid.RootTable.Columns["grp_start5"].Visible = false;
            groupGrid.RootTable.Columns["grp_start6"].Visible = false;
            groupGrid.RootTable.Columns["grp_start7"].Visible = false;

            groupGrid.RootTable.Columns["grp_end1"].Visible = false;
            groupGrid.RootTable.Columns["grp_end2"].Visible = false;
            groupGrid.RootTable.Columns["grp_end3"].Visible = false;
            groupGrid.RootTable.Columns["grp_end4"].Visible = false;
            groupGrid.RootTable.Columns["grp_end5"].Visible = false;
            groupGrid.RootTable.Columns["grp_end6"].Visible = false;
            groupGrid.RootTable.Columns["grp_end7"].Visible = false;

            groupGrid.RootTable.Columns["grp_in_ok"].Visible = false;
            groupGrid.RootTable.Columns["grp_in_rnd"].Visible = false;
            groupGrid.RootTable.Columns["grp_in_rnd_after"].Visible = false;
            groupGrid.RootTable.Columns["grp_in_grace"].Visible = false;

            groupGrid.RootTable.Columns["grp_out_ok"].Visible = false;
            groupGrid.RootTable.Columns["grp_out_rnd"].Visible = false;
            groupGrid.RootTable.Columns["grp_out_rnd_after"].Visible = false;
            groupGrid.RootTable.Columns["grp_out_grace"].Visible = false;

            groupGrid.RootTable.Columns["grp_am_paid"].Visible = false;
            groupGrid.RootTable.Columns["grp_am_period"].Visible = false;
            groupGrid.RootTable.Columns["grp_am_after"].Visible = false;
            groupGrid.RootTable.Columns["grp_am_swipe"].Visible = false;
      
            groupGrid.RootTable.Columns["grp_pm_paid"].Visible = false;
            groupGrid.RootTable.Columns["grp_pm_period"].Visible = false;
            groupGrid.RootTable.Columns["grp_pm_after"].Visible = false;
            groupGrid.RootTable.Columns["grp_pm_swipe"].Visible = false;

            groupGrid.RootTable.Columns["grp_brk_rnd_unit"].Visible = false;
            groupGrid.RootTable.Columns["grp_brk_rnd_after"].Visible = false;
            
            groupGrid.RootTable.Columns["grp_meal_paid"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal_period"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal_after"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal_swipe"].Visible = false;

            groupGrid.RootTable.Columns["grp_meal2_paid"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal2_period"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal2_after"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal2_swipe"].Visible = false;

            groupGrid.RootTable.Columns["grp_meal_rnd_unit"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal_rnd_after"].Visible = false;
            
            groupGrid.RootTable.Columns["grp_reg_pay_factor"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg1"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg2"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg3"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg4"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg5"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg6"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg7"].Visible = false;

            groupGrid.RootTable.Columns["grp_ovt_pay_factor"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt1"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt2"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt3"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt4"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt5"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt6"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt7"].Visible = false;

            groupGrid.RootTable.Columns["grp_wkly_ovt_hrs"].Visible = false;
            groupGrid.RootTable.Columns["grp_wkly_days_reqd"].Visible = false;
            groupGrid.RootTable.Columns["grp_ot2_pay_factor"].Visible = false;

            groupGrid.RootTable.Columns["grp_ov2_1"].Visible = false;
            groupGrid.RootTable.Columns["grp_ov2_2"].Visible = false;
            groupGrid.RootTable.Columns["grp_ov2_3"].Visible = false;
            groupGrid.RootTable.Columns["grp_ov2_4"].Visible = false;
            groupGrid.RootTable.Columns["grp_ov2_5"].Visible = false;
            groupGrid.RootTable.Columns["grp_ov2_6"].Visible = false;
            groupGrid.RootTable.Columns["grp_ov2_7"].Visible = false;
            groupGrid.RootTable.Columns["grp_ov2_days_reqd"].Visible = false;
            
            groupGrid.RootTable.Columns["grp_ml_out1"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_out2"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_out3"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_out4"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_out5"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_out6"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_out7"].Visible = false;

            groupGrid.RootTable.Columns["grp_ml_in1"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_in2"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_in3"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_in4"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_in5"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_in6"].Visible = false;
            groupGrid.RootTable.Columns["grp_ml_in7"].Visible = false;

            groupGrid.RootTable.Columns["grp_stat_paid"].Visible = false;
            groupGrid.RootTable.Columns["grp_weeks_rotation"].Visible = false;
            groupGrid.RootTable.Columns["grp_stat_id"].Visible = false;
            groupGrid.RootTable.Columns["grp_ei_lo_qualifier"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_pay_code"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt_pay_code"].Visible = false;
            groupGrid.RootTable.Columns["grp_ot2_pay_code"].Visible = false;
            groupGrid.RootTable.Columns["grp_stat_pay_code"].Visible = false;
            groupGrid.RootTable.Columns["grp_rotation_start"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_start1"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_start2"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_start3"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_start4"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_start5"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_start6"].Visible = false;
            groupGrid.RootTable.Columns["grp_reg_start7"].Visible = false;
            groupGrid.RootTable.Columns["grp_ovt_day_or_wk"].Visible = false;
            groupGrid.RootTable.Columns["grp_nxt_day_search"].Visible = false;
            groupGrid.RootTable.Columns["grp_brk1_eligibility"].Visible = false;
            groupGrid.RootTable.Columns["grp_brk2_eligibility"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal1_eligibility"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal2_eligibility"].Visible = false;
            groupGrid.RootTable.Columns["grp_wkly_ov2_hrs"].Visible = false;
            groupGrid.RootTable.Columns["grp_exp_sch_or_act"].Visible = false;
            groupGrid.RootTable.Columns["grp_brk1_exclude"].Visible = false;
            groupGrid.RootTable.Columns["grp_brk2_exclude"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal1_exclude"].Visible = false;
            groupGrid.RootTable.Columns["grp_meal2_exclude"].Visible = false;
            groupGrid.RootTable.Columns["grp_ca_company"].Visible = false;

			// Stops the user from showing the hidden columns again through the grid's show/hide
			// feature.
			groupGrid.AllowShowHide = false;
		}

		/// <summary>
		/// Builds a select on the groups table, runs it, and hands the results to PopulateGrid,
		/// which replaces the grid contents. It is called once at load and again after every edit,
		/// copy, new or confirmed delete, so each time the grid reflects the database.
		/// </summary>
		private void GetGroups()
		{
			WtSqlSelect sqlSel = new WtSqlSelect();
            sqlSel.AddFromTable("groups");

            // Must stay the first selected column, because cell 0 is read as the group id
            // throughout the form.
            sqlSel.AddSelectColumn("grp_id");
            sqlSel.AddSelectColumn("grp_name");
            sqlSel.AddSelectColumn("grp_reg_pay_code");
            sqlSel.AddSelectColumn("grp_start1");
            sqlSel.AddSelectColumn("grp_start2");
            sqlSel.AddSelectColumn("grp_start3");
            sqlSel.AddSelectColumn("grp_start4");
            sqlSel.AddSelectColumn("grp_start5");
            sqlSel.AddSelectColumn("grp_start6");
            sqlSel.AddSelectColumn("grp_start7");
            sqlSel.AddSelectColumn("grp_end1");
            sqlSel.AddSelectColumn("grp_end2");
            sqlSel.AddSelectColumn("grp_end3");
            sqlSel.AddSelectColumn("grp_end4");
            sqlSel.AddSelectColumn("grp_end5");
            sqlSel.AddSelectColumn("grp_end6");
            sqlSel.AddSelectColumn("grp_end7");
            sqlSel.AddSelectColumn("grp_in_ok");
            sqlSel.AddSelectColumn("grp_in_rnd");
            sqlSel.AddSelectColumn("grp_in_rnd_after");
            sqlSel.AddSelectColumn("grp_in_grace");
            sqlSel.AddSelectColumn("grp_am_paid");
            sqlSel.AddSelectColumn("grp_am_period");
            sqlSel.AddSelectColumn("grp_am_after");
            sqlSel.AddSelectColumn("grp_am_swipe");
            sqlSel.AddSelectColumn("grp_out_ok");
            sqlSel.AddSelectColumn("grp_out_rnd");
            sqlSel.AddSelectColumn("grp_out_rnd_after");
            sqlSel.AddSelectColumn("grp_out_grace");
            sqlSel.AddSelectColumn("grp_pm_paid");
            sqlSel.AddSelectColumn("grp_pm_period");
            sqlSel.AddSelectColumn("grp_pm_after");
            sqlSel.AddSelectColumn("grp_pm_swipe");
            sqlSel.AddSelectColumn("grp_brk_rnd_unit");
            sqlSel.AddSelectColumn("grp_brk_rnd_after");
            sqlSel.AddSelectColumn("grp_meal_paid");
            sqlSel.AddSelectColumn("grp_meal_period");
            sqlSel.AddSelectColumn("grp_meal_after");
            sqlSel.AddSelectColumn("grp_meal_swipe");
            sqlSel.AddSelectColumn("grp_meal_rnd_unit");
            sqlSel.AddSelectColumn("grp_meal_rnd_after");
            sqlSel.AddSelectColumn("grp_meal2_paid");
            sqlSel.AddSelectColumn("grp_meal2_period");
            sqlSel.AddSelectColumn("grp_meal2_after");
            sqlSel.AddSelectColumn("grp_meal2_swipe");
            sqlSel.AddSelectColumn("grp_reg_pay_factor");
            sqlSel.AddSelectColumn("grp_reg1");
            sqlSel.AddSelectColumn("grp_reg2");
            sqlSel.AddSelectColumn("grp_reg3");
            sqlSel.AddSelectColumn("grp_reg4");
            sqlSel.AddSelectColumn("grp_reg5");
            sqlSel.AddSelectColumn("grp_reg6");
            sqlSel.AddSelectColumn("grp_reg7");
            sqlSel.AddSelectColumn("grp_ovt_pay_factor");
            sqlSel.AddSelectColumn("grp_ovt1");
            sqlSel.AddSelectColumn("grp_ovt2");
            sqlSel.AddSelectColumn("grp_ovt3");
            sqlSel.AddSelectColumn("grp_ovt4");
            sqlSel.AddSelectColumn("grp_ovt5");
            sqlSel.AddSelectColumn("grp_ovt6");
            sqlSel.AddSelectColumn("grp_ovt7");
            sqlSel.AddSelectColumn("grp_wkly_ovt_hrs");
            sqlSel.AddSelectColumn("grp_wkly_days_reqd");
            sqlSel.AddSelectColumn("grp_ot2_pay_factor");
            sqlSel.AddSelectColumn("grp_ov2_1");
            sqlSel.AddSelectColumn("grp_ov2_2");
            sqlSel.AddSelectColumn("grp_ov2_3");
            sqlSel.AddSelectColumn("grp_ov2_4");
            sqlSel.AddSelectColumn("grp_ov2_5");
            sqlSel.AddSelectColumn("grp_ov2_6");
            sqlSel.AddSelectColumn("grp_ov2_7");
            sqlSel.AddSelectColumn("grp_ov2_days_reqd");
            sqlSel.AddSelectColumn("grp_ml_out1");
            sqlSel.AddSelectColumn("grp_ml_out2");
            sqlSel.AddSelectColumn("grp_ml_out3");
            sqlSel.AddSelectColumn("grp_ml_out4");
            sqlSel.AddSelectColumn("grp_ml_out5");
            sqlSel.AddSelectColumn("grp_ml_out6");
            sqlSel.AddSelectColumn("grp_ml_out7");
            sqlSel.AddSelectColumn("grp_ml_in1");
            sqlSel.AddSelectColumn("grp_ml_in2");
            sqlSel.AddSelectColumn("grp_ml_in3");
            sqlSel.AddSelectColumn("grp_ml_in4");
            sqlSel.AddSelectColumn("grp_ml_in5");
            sqlSel.AddSelectColumn("grp_ml_in6");
            sqlSel.AddSelectColumn("grp_ml_in7");
            sqlSel.AddSelectColumn("grp_stat_paid");
            sqlSel.AddSelectColumn("grp_weeks_rotation");
            sqlSel.AddSelectColumn("grp_stat_id");
            sqlSel.AddSelectColumn("grp_ei_lo_qualifier");
            sqlSel.AddSelectColumn("grp_ovt_pay_code");
            sqlSel.AddSelectColumn("grp_ot2_pay_code");
            sqlSel.AddSelectColumn("grp_stat_pay_code");
            sqlSel.AddSelectColumn("grp_rotation_start");
            sqlSel.AddSelectColumn("grp_reg_start1");
            sqlSel.AddSelectColumn("grp_reg_start2");
            sqlSel.AddSelectColumn("grp_reg_start3");
            sqlSel.AddSelectColumn("grp_reg_start4");
            sqlSel.AddSelectColumn("grp_reg_start5");
            sqlSel.AddSelectColumn("grp_reg_start6");
            sqlSel.AddSelectColumn("grp_reg_start7");
            sqlSel.AddSelectColumn("grp_ovt_day_or_wk");
            sqlSel.AddSelectColumn("grp_nxt_day_search");
            sqlSel.AddSelectColumn("grp_brk1_eligibility");
            sqlSel.AddSelectColumn("grp_brk2_eligibility");
            sqlSel.AddSelectColumn("grp_meal1_eligibility");
            sqlSel.AddSelectColumn("grp_meal2_eligibility");
            sqlSel.AddSelectColumn("grp_wkly_ov2_hrs");
            sqlSel.AddSelectColumn("grp_exp_sch_or_act");
            sqlSel.AddSelectColumn("grp_brk1_exclude");
            sqlSel.AddSelectColumn("grp_brk2_exclude");
            sqlSel.AddSelectColumn("grp_meal1_exclude");
            sqlSel.AddSelectColumn("grp_meal2_exclude");
            sqlSel.AddSelectColumn("grp_ca_company");

			// Only rows with record_status 1 are listed; rows with any other status are not shown
			// in the grid.
			string whereCon = "groups.record_status=1";
			sqlSel.AddWhereCriteria(whereCon);

			// Nothing in this method catches exceptions; a failing query reaches the caller, and
			// ListGroups_Load is the only caller shown that catches every exception type.
			WtSqlResults sqlResults = sqlSel.ExecuteSql();
			PopulateGrid(sqlResults);
		}		
		
		/// <summary>
		/// Loads the results, restores the saved layout, then relabels column headers from
		/// WtLabels.ht_Labels using group 2; Refresh redraws the grid with the new headers.
		/// </summary>
		private void PopulateGrid(WtSqlResults sqlResults)
		{	
			// load the grid
			GridHelper.LoadGridWithWtSqlResults( groupGrid, sqlResults );
			GridHelper.RestoreGridSettings( Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid );
			int hdrCnt = GridHelper.LoadColumnHeaderFromGroupLabels( groupGrid, WtLabels.ht_Labels, 2, sqlResults );
			groupGrid.Refresh();
		}

		/// <summary>
		/// Saves the current grid layout for the logged-in employee before the form closes, so the
		/// next load restores it.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			GridHelper.SaveGridSettings( Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid );
			Close();
		}

		private void toolEdit_Click(object sender, System.EventArgs e)
		{
			EditGroup();
		}

		/// <summary>
		/// Opens the Groups dialog on the selected row and waits for it to close. Whatever the
		/// dialog returns, the layout is saved, the grid is reloaded, and the current row moves to
		/// the group the dialog's m_CurrentGroup holds at that point. This requires at least one
		/// selected item: the double-click handler checks for one, and InitButtons disables the
		/// Edit button when the grid is empty.
		/// </summary>
		private void EditGroup()
		{
			// The grid position of the first selected item, passed as the dialog's first argument.
			int nSelectedRow = groupGrid.SelectedItems[0].Position;
			ArrayList keyList = CreateKeyList();

			// An existing group is opened with a real position, the key list and no record (null);
			// new and copied groups are opened instead with position -1, a null list and a
			// prepared record.
			Groups groupVars = new Groups( nSelectedRow, keyList, null );
			groupVars.ShowDialog();			
			GridHelper.SaveGridSettings( Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid );
			
			// Reloading replaces all rows and drops the previous selection, which is why the group
			// is then looked up again by its id.
			GetGroups();

			// If no row carries this id after the reload, SelectGroupById leaves the current row
			// as the reload left it.
			int nSelectedEmp = (int)groupVars.m_CurrentGroup.GrpId;
			SelectGroupById(nSelectedEmp);
			
			InitButtons();
		}

		/// <summary>
		/// Double-clicking a header or an empty area can leave nothing selected, so this handler
		/// returns early in that case, while EditGroup itself would index SelectedItems[0].
		/// </summary>
		private void groupGrid_DoubleClick(object sender, System.EventArgs e)
		{
			if ( groupGrid.SelectedItems.Count == 0 )
				return;
			EditGroup();		
		}

		/// <summary>
		/// Collects the group ids of the visible record rows, in display order, as boxed ints. For
		/// example, if the name-sorted grid shows groups with ids 7, 3 and 9, the result is [7, 3,
		/// 9]. Rows that are not records (RowType other than Record) and rows that are not visible
		/// are skipped.
		/// </summary>
		private ArrayList CreateKeyList()
		{
			ArrayList keys = new ArrayList();
			int nRows = groupGrid.RowCount;
			
			for ( int nRow = 0; nRow < nRows; nRow++ )
			{
				// GetRow is called twice on the same index, once for the type check and once for
				// the visibility check, and both must pass before the id is read.
				if ( groupGrid.GetRow(nRow).RowType == RowType.Record 
					&& groupGrid.GetRow(nRow).IsVisible 	)
				{
					// Convert.ToInt32 accepts whatever numeric type the data layer returned for
					// grp_id.
					int nKey = Convert.ToInt32(groupGrid.GetRow(nRow).Cells[0].Value); // Group Id is 0
					keys.Add(nKey);
				}
			}
			
			return keys;
		}

		/// <summary>
		/// The F1 HelpRequested event and the Help button both open help topic 60.
		/// </summary>
		private void ListGroups_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			PelmeviaHelp.ShowHelpTopic(60);
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			// Passes nulls because the handler ignores both of its arguments.
			ListGroups_HelpRequested( null, null);
		}

		private void toolButtonPrint_Click(object sender, System.EventArgs e)
		{
			groupGrid.PrintGrid();
		}

		/// <summary>
		/// Exports the grid to CSV without the listed columns. Of the columns GetGroups selects,
		/// only grp_name, grp_reg_pay_code, grp_start1–7, grp_end1–7, grp_in_ok and grp_in_rnd are
		/// left out of this list, so it differs from the set InitialGridSetup hides. A column added
		/// to GetGroups is exported unless it is also added here.
		/// </summary>
		private void toolButtonExport_Click(object sender, System.EventArgs e)
		{
			System.Collections.Generic.List<string> listExclCols = new System.Collections.Generic.List<string>();
			// The export is matched by column name, so these strings must match the names used in
			// the select list.
			listExclCols.Add("grp_id");
			listExclCols.Add("grp_comments");			
			listExclCols.Add("grp_in_rnd_after");
			listExclCols.Add("grp_in_grace");
			listExclCols.Add("grp_out_ok");
			listExclCols.Add("grp_out_rnd");
			listExclCols.Add("grp_out_rnd_after");
			listExclCols.Add("grp_out_grace");
			listExclCols.Add("grp_am_paid");
			listExclCols.Add("grp_am_period");
			listExclCols.Add("grp_am_after");
			listExclCols.Add("grp_am_swipe");
			listExclCols.Add("grp_pm_paid");
			listExclCols.Add("grp_pm_period");
			listExclCols.Add("grp_pm_after");
			listExclCols.Add("grp_pm_swipe");
			listExclCols.Add("grp_brk_rnd_unit");
			listExclCols.Add("grp_brk_rnd_after");
			listExclCols.Add("grp_meal_paid");
			listExclCols.Add("grp_meal_period");
			listExclCols.Add("grp_meal_after");
			listExclCols.Add("grp_meal_swipe");
			listExclCols.Add("grp_meal2_paid");
			listExclCols.Add("grp_meal2_period");
			listExclCols.Add("grp_meal2_after");
			listExclCols.Add("grp_meal2_swipe");
			listExclCols.Add("grp_meal_rnd_unit");
			listExclCols.Add("grp_meal_rnd_after");
			listExclCols.Add("grp_reg_pay_factor");
			listExclCols.Add("grp_reg1");
			listExclCols.Add("grp_reg2");
			listExclCols.Add("grp_reg3");
			listExclCols.Add("grp_reg4");
			listExclCols.Add("grp_reg5");
			listExclCols.Add("grp_reg6");
			listExclCols.Add("grp_reg7");
			listExclCols.Add("grp_ovt_pay_factor");
			listExclCols.Add("grp_ovt1");
			listExclCols.Add("grp_ovt2");
			listExclCols.Add("grp_ovt3");
			listExclCols.Add("grp_ovt4");
			listExclCols.Add("grp_ovt5");
			listExclCols.Add("grp_ovt6");
			listExclCols.Add("grp_ovt7");
			listExclCols.Add("grp_wkly_ovt_hrs");
			listExclCols.Add("grp_wkly_days_reqd");
			listExclCols.Add("grp_ot2_pay_factor");
			listExclCols.Add("grp_ov2_1");
			listExclCols.Add("grp_ov2_2");
			listExclCols.Add("grp_ov2_3");
			listExclCols.Add("grp_ov2_4");
			listExclCols.Add("grp_ov2_5");
			listExclCols.Add("grp_ov2_6");
			listExclCols.Add("grp_ov2_7");
			listExclCols.Add("grp_ov2_days_reqd");
			listExclCols.Add("grp_ml_out1");
			listExclCols.Add("grp_ml_out2");
			listExclCols.Add("grp_ml_out3");
			listExclCols.Add("grp_ml_out4");
			listExclCols.Add("grp_ml_out5");
			listExclCols.Add("grp_ml_out6");
			listExclCols.Add("grp_ml_out7");
			listExclCols.Add("grp_ml_in1");
			listExclCols.Add("grp_ml_in2");
			listExclCols.Add("grp_ml_in3");
			listExclCols.Add("grp_ml_in4");
			listExclCols.Add("grp_ml_in5");
			listExclCols.Add("grp_ml_in6");
			listExclCols.Add("grp_ml_in7");
			listExclCols.Add("grp_stat_paid");
			listExclCols.Add("grp_weeks_rotation");
			listExclCols.Add("grp_stat_id");
			listExclCols.Add("grp_ei_lo_qualifier");
			listExclCols.Add("grp_ovt_pay_code");
			listExclCols.Add("grp_ot2_pay_code");
			listExclCols.Add("grp_stat_pay_code");
			listExclCols.Add("grp_rotation_start");
			listExclCols.Add("grp_reg_start1");
			listExclCols.Add("grp_reg_start2");
			listExclCols.Add("grp_reg_start3");
			listExclCols.Add("grp_reg_start4");
			listExclCols.Add("grp_reg_start5");
			listExclCols.Add("grp_reg_start6");
			listExclCols.Add("grp_reg_start7");
			listExclCols.Add("grp_ovt_day_or_wk");
			listExclCols.Add("grp_nxt_day_search");
			listExclCols.Add("grp_brk1_eligibility");
			listExclCols.Add("grp_brk2_eligibility");
			listExclCols.Add("grp_meal1_eligibility");
			listExclCols.Add("grp_meal2_eligibility");
			listExclCols.Add("grp_wkly_ov2_hrs");
			listExclCols.Add("grp_exp_sch_or_act");
			listExclCols.Add("grp_brk1_exclude");
			listExclCols.Add("grp_brk2_exclude");
			listExclCols.Add("grp_meal1_exclude");
			listExclCols.Add("grp_meal2_exclude");
			listExclCols.Add("grp_ca_company");
			GridHelper.ExportGridToCSV(groupGrid, listExclCols);
		}

		private void toolGroup_Click(object sender, System.EventArgs e)
		{
			groupGrid.GroupByBoxVisible = !groupGrid.GroupByBoxVisible;
		}

		private void toolFilter_Click(object sender, System.EventArgs e)
		{
			groupGrid.EnableFilter = !groupGrid.EnableFilter;
		}

		/// <summary>
		/// Duplicates the selected group through GroupRules.Duplicate and opens the copy as a new
		/// record. When Duplicate returns null, nothing else happens: no dialog opens and the grid
		/// is not reloaded.
		/// </summary>
		private void toolCopy_Click(object sender, System.EventArgs e)
		{
			// The copy source is the first selected row, identified by its grp_id in cell 0.
			int nId = Convert.ToInt32(groupGrid.SelectedItems[0].GetRow().Cells[0].Value);
			Pelmevia.Generated.WtGroups groupCpy = GroupRules.Duplicate( nId );
			if ( null != groupCpy )
			{
				// The copy keeps every other setting from the source but starts with an empty name
				// and id 0. It is then passed in the same way toolButtonNew_Click passes a fresh
				// record.
				groupCpy.GrpName = "";
				groupCpy.GrpId = 0;

				Groups groupVars = new Groups( -1, null, groupCpy );
				groupVars.ShowDialog();				
				GridHelper.SaveGridSettings( Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid );
				
				GetGroups();

				// The id is read after the dialog closes, so it reflects whatever m_CurrentGroup
				// holds at that point; if that id matches no row, the selection made by the reload
				// stays.
				int nSelectedItem = (int)groupVars.m_CurrentGroup.GrpId;
				SelectGroupById(nSelectedItem);
			}			
		}

		/// <summary>
		/// Asks for confirmation by name, then deletes through GroupRules.Delete. Only a
		/// WtGroupException is caught here, and it is reported to the user as the group being in
		/// use by employees; any other exception goes up to the caller. Choosing No leaves the grid
		/// unchanged.
		/// </summary>
		private void toolDelete_Click(object sender, System.EventArgs e)
		{
			try
			{
				int nId = Convert.ToInt32(groupGrid.SelectedItems[0].GetRow().Cells[0].Value);
				string strCode = "";

				// The name is read by column name rather than by position and is used only in the
				// confirmation prompt.
				strCode = (string) groupGrid.SelectedItems[0].GetRow().Cells["grp_name"].Value;

				DialogResult res = MessageBox.Show( "Are you sure you want to delete group: " + strCode +  "?", "Confirm Delete",  MessageBoxButtons.YesNo );
				if ( res == DialogResult.Yes )
				{
					// The grid is saved, reloaded and its buttons re-evaluated only after the
					// delete call returns; if Delete throws, those steps are skipped.
					GroupRules.Delete( nId );
					GridHelper.SaveGridSettings( Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid );
					GetGroups();
					InitButtons();
				}
			}
			catch ( WtGroupException ex )
			{
				// The exception's own message is written only to the debug log and is not shown to
				// the user.
				MessageBox.Show("The group can not be deleted because it is in use by one or more employees. You must change each employee to use a different group before you can delete this one.", "Group In Use" );
				PelmeviaLogger.Log(WtLogLevel.debug, ex.GetErrorMessage() );
			}
		}

		/// <summary>
		/// Gets a new group record from GroupRules.New, edits it in the dialog, then reloads the
		/// grid and selects the group by the id the dialog ends with. InitButtons runs last, so
		/// adding the first group to an empty list enables the toolbar.
		/// </summary>
		private void toolButtonNew_Click(object sender, System.EventArgs e)
		{
			Pelmevia.Generated.WtGroups grp = GroupRules.New();
			Groups groupVars = new Groups( -1, null, grp );
			groupVars.ShowDialog();			
			GridHelper.SaveGridSettings( Members.m_LoggedInEmployee.EmpKey, this.Name, groupGrid );
            
			// Reloading brings the new row into the grid, sorted by name, before SelectGroupById
			// looks for it.
			GetGroups();

			int nSelectedItem = (int)groupVars.m_CurrentGroup.GrpId;
            SelectGroupById(nSelectedItem);
            
			InitButtons();
		}

		/// <summary>
		/// Scans rows from the top and makes the first one whose cell 0 equals nGrpId the current
		/// row; if none match, nothing changes. For example, with ids 7, 3 and 9 in display order
		/// and nGrpId 9, Row becomes 2. Only the current row is set; SelectedItems is not changed.
		/// </summary>
		private void SelectGroupById(int nGrpId)
		{
			int nRows = groupGrid.RowCount;
			for ( int nRow = 0; nRow < nRows; nRow++ )
			{
				// Unlike CreateKeyList, the row type is not checked here, so every row's cell 0 is
				// converted and compared.
				int nId = Convert.ToInt32(groupGrid.GetRow(nRow).Cells[0].Value);
				if ( nId == nGrpId )
				{
					groupGrid.Row = nRow;
					return;
				}
			}
		}	
	}
}
