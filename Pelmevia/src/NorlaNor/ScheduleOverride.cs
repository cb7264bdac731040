/*
 * Shows a dialog in which one employee's scheduled in and out times and per-day working checkboxes
 * can be changed, one seven-day week at a time, inside a period running from a start date to an
 * end date. On load, the employee's group supplies a 14-slot list of times and a working mask. For
 * the shown week, each day's existing timecard then overrides those defaults, and the list is
 * overwritten with what the controls show. Save compares the controls with that list and updates
 * only existing timecards, all in one transaction. Time and checkbox edits mark the form dirty,
 * and closing or paging to another week first offers to save.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Utility;
using CyvaVik;


namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Columns 1-7 are controls suffixed 1-7, and column n shows m_dtSelectedFirstDay plus n-1
	/// days. SelectDate finds an in-time control by building its name from that suffix, so the
	/// control names must keep this pattern.
	/// </summary>
	public class ScheduleOverride : Form
	{
		#region "Form Data"
		private IContainer components;
		private Button btnClose;
		private Label lblInfo;
		private TextBox tbDay1;
		private Label label2;
		private Label lblOut;
		private TextBox tbDay2;
		private TextBox tbDay3;
		private TextBox tbDay4;
		private TextBox tbDay5;
		private TextBox tbDay6;
		private TextBox tbDay7;
		private Button btnOK;
		private Button btnHelp;
		private Label lblPreviousNext;
		private TextBox tbDate7;
		private TextBox tbDate6;
		private TextBox tbDate5;
		private TextBox tbDate4;
		private TextBox tbDate3;
		private TextBox tbDate2;
		private TextBox tbDate1;
		private ToolStrip toolStrip;
		private ToolStripButton toolPrevious;
		private ToolStripButton toolNext;
		private WtTime wtIn1;
		private WtTime wtOut1;
		private WtTime wtOut2;
		private WtTime wtIn2;
		private WtTime wtOut3;
		private WtTime wtIn3;
		private WtTime wtOut4;
		private WtTime wtIn4;
		private WtTime wtOut5;
		private WtTime wtIn5;
		private WtTime wtOut6;
		private WtTime wtIn6;
		private WtTime wtOut7;
		private WtTime wtIn7;
		private GroupBox groupBox3;
		#endregion

		#region "Local Data"

		private Label labelWorking;
		private CheckBox wtScheduledWorking1;
		private CheckBox wtScheduledWorking2;
		private CheckBox wtScheduledWorking3;
		private CheckBox wtScheduledWorking4;
		private CheckBox wtScheduledWorking5;
		private CheckBox wtScheduledWorking6;
		private CheckBox wtScheduledWorking7;
		/// <summary>
		/// First day of the period. Previous is enabled only while the shown week starts after it,
		/// and SelectDate counts day offsets from it.
		/// </summary>
		private DateTime m_dtStart;
		/// <summary>
		/// End of the period. Next is enabled while the shown week's first day plus 7 days is
		/// before it.
		/// </summary>
		private DateTime m_dtEnd;
		/// <summary>
		/// First day of the shown week. It starts at m_dtStart and only moves in steps of 7 days,
		/// so every shown week begins a whole number of weeks after the start.
		/// </summary>
		private DateTime m_dtSelectedFirstDay;
		/// <summary>
		/// Holds 14 boxed DateTime values: slots 0-6 are the in times for days 1-7 and slots 7-13
		/// are the out times. GetSchedule fills it from the group, then LoadData overwrites each
		/// slot with the shown value, which becomes the baseline Save compares against.
		/// </summary>
		private System.Collections.ArrayList m_alGroupSchedule;
		/// <summary>
		/// Assigned only after both the employee and the group were found. Its GrpWorking is the
		/// starting mask for the checkboxes and the value CheckUpdateSchedule compares them with.
		/// </summary>
		private WtGroups m_CurrentGroup;
		/// <summary>
		/// Used only to look up the employee record and the name in the title.
		/// </summary>
		private int m_EmpKey;
		/// <summary>
		/// Used as tc_emp for every timecard read and write in this form.
		/// </summary>
		private int m_nTempKey;
		private bool m_bDirty;
		/// <summary>
		/// Set once any Save commits while the dialog is open, and never cleared afterwards;
		/// FormClosing turns it into the dialog result.
		/// </summary>
		private bool m_bSaved;
		/// <summary>
		/// Backing value for SelectedDate. SelectDate ignores it unless it is after MinSqlDateTime
		/// and inside the period, so an unset value leaves the first week shown.
		/// </summary>
		private DateTime dtSelectDate;
		/// <summary>
		/// Built in the constructor over the seven checkboxes and fourteen time controls; every
		/// working-mask read and write goes through it.
		/// </summary>
		private GroupWorkingHelper m_GroupWorkingHelper;

		#endregion

		#region "Initialization"
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        /// <summary>
        /// Each time control's TimeChanged and each checkbox's CheckedChanged is wired here to a
        /// handler that calls MakeDirty. The loading paths therefore end with ClearDirty, so that
        /// values they assign do not leave the form marked changed.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleOverride));
            this.btnClose = new System.Windows.Forms.Button();
            this.lblInfo = new System.Windows.Forms.Label();
            this.tbDay1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblOut = new System.Windows.Forms.Label();
            this.tbDay2 = new System.Windows.Forms.TextBox();
            this.tbDay3 = new System.Windows.Forms.TextBox();
            this.tbDay4 = new System.Windows.Forms.TextBox();
            this.tbDay5 = new System.Windows.Forms.TextBox();
            this.tbDay6 = new System.Windows.Forms.TextBox();
            this.tbDay7 = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblPreviousNext = new System.Windows.Forms.Label();
            this.tbDate7 = new System.Windows.Forms.TextBox();
            this.tbDate6 = new System.Windows.Forms.TextBox();
            this.tbDate5 = new System.Windows.Forms.TextBox();
            this.tbDate4 = new System.Windows.Forms.TextBox();
            this.tbDate3 = new System.Windows.Forms.TextBox();
            this.tbDate2 = new System.Windows.Forms.TextBox();
            this.tbDate1 = new System.Windows.Forms.TextBox();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolNext = new System.Windows.Forms.ToolStripButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.wtOut7 = new Pelmevia.NorlaNor.WtTime();
            this.wtIn7 = new Pelmevia.NorlaNor.WtTime();
            this.wtOut6 = new Pelmevia.NorlaNor.WtTime();
            this.wtIn6 = new Pelmevia.NorlaNor.WtTime();
            this.wtOut5 = new Pelmevia.NorlaNor.WtTime();
            this.wtIn5 = new Pelmevia.NorlaNor.WtTime();
            this.wtOut4 = new Pelmevia.NorlaNor.WtTime();
            this.wtIn4 = new Pelmevia.NorlaNor.WtTime();
            this.wtOut3 = new Pelmevia.NorlaNor.WtTime();
            this.wtIn3 = new Pelmevia.NorlaNor.WtTime();
            this.wtOut2 = new Pelmevia.NorlaNor.WtTime();
            this.wtIn2 = new Pelmevia.NorlaNor.WtTime();
            this.wtOut1 = new Pelmevia.NorlaNor.WtTime();
            this.wtIn1 = new Pelmevia.NorlaNor.WtTime();
            this.labelWorking = new System.Windows.Forms.Label();
            this.wtScheduledWorking1 = new System.Windows.Forms.CheckBox();
            this.wtScheduledWorking2 = new System.Windows.Forms.CheckBox();
            this.wtScheduledWorking3 = new System.Windows.Forms.CheckBox();
            this.wtScheduledWorking4 = new System.Windows.Forms.CheckBox();
            this.wtScheduledWorking5 = new System.Windows.Forms.CheckBox();
            this.wtScheduledWorking6 = new System.Windows.Forms.CheckBox();
            this.wtScheduledWorking7 = new System.Windows.Forms.CheckBox();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(520, 247);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 15;
            this.btnClose.Text = "**&Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 61);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(583, 33);
            this.lblInfo.TabIndex = 1;
            this.lblInfo.Text = "**You can change this employee\'s in and out schedule for this week by entering ne" +
                "w values below. Changing the schedule will effect early in and late out as well " +
                "as overnight rules.";
            // 
            // tbDay1
            // 
            this.tbDay1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay1.Location = new System.Drawing.Point(62, 124);
            this.tbDay1.Name = "tbDay1";
            this.tbDay1.ReadOnly = true;
            this.tbDay1.Size = new System.Drawing.Size(77, 13);
            this.tbDay1.TabIndex = 3;
            this.tbDay1.TabStop = false;
            this.tbDay1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(51, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "** Shift In";
            // 
            // lblOut
            // 
            this.lblOut.AutoSize = true;
            this.lblOut.Location = new System.Drawing.Point(5, 163);
            this.lblOut.Name = "lblOut";
            this.lblOut.Size = new System.Drawing.Size(56, 13);
            this.lblOut.TabIndex = 6;
            this.lblOut.Text = "**Shift Out";
            // 
            // tbDay2
            // 
            this.tbDay2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay2.Location = new System.Drawing.Point(138, 124);
            this.tbDay2.Name = "tbDay2";
            this.tbDay2.ReadOnly = true;
            this.tbDay2.Size = new System.Drawing.Size(77, 13);
            this.tbDay2.TabIndex = 8;
            this.tbDay2.TabStop = false;
            this.tbDay2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay3
            // 
            this.tbDay3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay3.Location = new System.Drawing.Point(214, 124);
            this.tbDay3.Name = "tbDay3";
            this.tbDay3.ReadOnly = true;
            this.tbDay3.Size = new System.Drawing.Size(77, 13);
            this.tbDay3.TabIndex = 11;
            this.tbDay3.TabStop = false;
            this.tbDay3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay4
            // 
            this.tbDay4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay4.Location = new System.Drawing.Point(290, 124);
            this.tbDay4.Name = "tbDay4";
            this.tbDay4.ReadOnly = true;
            this.tbDay4.Size = new System.Drawing.Size(77, 13);
            this.tbDay4.TabIndex = 14;
            this.tbDay4.TabStop = false;
            this.tbDay4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay5
            // 
            this.tbDay5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay5.Location = new System.Drawing.Point(366, 124);
            this.tbDay5.Name = "tbDay5";
            this.tbDay5.ReadOnly = true;
            this.tbDay5.Size = new System.Drawing.Size(77, 13);
            this.tbDay5.TabIndex = 17;
            this.tbDay5.TabStop = false;
            this.tbDay5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay6
            // 
            this.tbDay6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay6.Location = new System.Drawing.Point(442, 124);
            this.tbDay6.Name = "tbDay6";
            this.tbDay6.ReadOnly = true;
            this.tbDay6.Size = new System.Drawing.Size(77, 13);
            this.tbDay6.TabIndex = 20;
            this.tbDay6.TabStop = false;
            this.tbDay6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay7
            // 
            this.tbDay7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay7.Location = new System.Drawing.Point(518, 124);
            this.tbDay7.Name = "tbDay7";
            this.tbDay7.ReadOnly = true;
            this.tbDay7.Size = new System.Drawing.Size(77, 13);
            this.tbDay7.TabIndex = 23;
            this.tbDay7.TabStop = false;
            this.tbDay7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(439, 247);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "**&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(9, 247);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 16;
            this.btnHelp.Text = "**&Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblPreviousNext
            // 
            this.lblPreviousNext.Location = new System.Drawing.Point(5, 205);
            this.lblPreviousNext.Name = "lblPreviousNext";
            this.lblPreviousNext.Size = new System.Drawing.Size(583, 30);
            this.lblPreviousNext.TabIndex = 30;
            this.lblPreviousNext.Text = "**This pay period covers more than one week. Use the previous and next buttons to" +
                " select the week you want to change.";
            // 
            // tbDate7
            // 
            this.tbDate7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate7.Location = new System.Drawing.Point(518, 108);
            this.tbDate7.Name = "tbDate7";
            this.tbDate7.ReadOnly = true;
            this.tbDate7.Size = new System.Drawing.Size(77, 13);
            this.tbDate7.TabIndex = 37;
            this.tbDate7.TabStop = false;
            this.tbDate7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDate6
            // 
            this.tbDate6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate6.Location = new System.Drawing.Point(442, 108);
            this.tbDate6.Name = "tbDate6";
            this.tbDate6.ReadOnly = true;
            this.tbDate6.Size = new System.Drawing.Size(77, 13);
            this.tbDate6.TabIndex = 36;
            this.tbDate6.TabStop = false;
            this.tbDate6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDate5
            // 
            this.tbDate5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate5.Location = new System.Drawing.Point(366, 108);
            this.tbDate5.Name = "tbDate5";
            this.tbDate5.ReadOnly = true;
            this.tbDate5.Size = new System.Drawing.Size(77, 13);
            this.tbDate5.TabIndex = 35;
            this.tbDate5.TabStop = false;
            this.tbDate5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDate4
            // 
            this.tbDate4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate4.Location = new System.Drawing.Point(290, 108);
            this.tbDate4.Name = "tbDate4";
            this.tbDate4.ReadOnly = true;
            this.tbDate4.Size = new System.Drawing.Size(77, 13);
            this.tbDate4.TabIndex = 34;
            this.tbDate4.TabStop = false;
            this.tbDate4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDate3
            // 
            this.tbDate3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate3.Location = new System.Drawing.Point(214, 108);
            this.tbDate3.Name = "tbDate3";
            this.tbDate3.ReadOnly = true;
            this.tbDate3.Size = new System.Drawing.Size(77, 13);
            this.tbDate3.TabIndex = 33;
            this.tbDate3.TabStop = false;
            this.tbDate3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDate2
            // 
            this.tbDate2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate2.Location = new System.Drawing.Point(138, 108);
            this.tbDate2.Name = "tbDate2";
            this.tbDate2.ReadOnly = true;
            this.tbDate2.Size = new System.Drawing.Size(77, 13);
            this.tbDate2.TabIndex = 32;
            this.tbDate2.TabStop = false;
            this.tbDate2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDate1
            // 
            this.tbDate1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDate1.Location = new System.Drawing.Point(62, 108);
            this.tbDate1.Name = "tbDate1";
            this.tbDate1.ReadOnly = true;
            this.tbDate1.Size = new System.Drawing.Size(77, 13);
            this.tbDate1.TabIndex = 31;
            this.tbDate1.TabStop = false;
            this.tbDate1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolPrevious,
            this.toolNext});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(600, 54);
            this.toolStrip.TabIndex = 40;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolPrevious
            // 
            this.toolPrevious.Image = ((System.Drawing.Image)(resources.GetObject("toolPrevious.Image")));
            this.toolPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrevious.Name = "toolPrevious";
            this.toolPrevious.Size = new System.Drawing.Size(66, 51);
            this.toolPrevious.Text = "**&Previous";
            this.toolPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // toolNext
            // 
            this.toolNext.Image = ((System.Drawing.Image)(resources.GetObject("toolNext.Image")));
            this.toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNext.Name = "toolNext";
            this.toolNext.Size = new System.Drawing.Size(45, 51);
            this.toolNext.Text = "**&Next";
            this.toolNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(9, 238);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(586, 4);
            this.groupBox3.TabIndex = 55;
            this.groupBox3.TabStop = false;
            // 
            // wtOut7
            // 
            this.wtOut7.IsHours = false;
            this.wtOut7.IsMilitary = false;
            this.wtOut7.IsModified = true;
            this.wtOut7.Location = new System.Drawing.Point(518, 159);
            this.wtOut7.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOut7.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOut7.Name = "wtOut7";
            this.wtOut7.Size = new System.Drawing.Size(77, 20);
            this.wtOut7.TabIndex = 13;
            this.wtOut7.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtOut7.ValueMinutes = 720;
            this.wtOut7.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtOut7_TimeChanged);
            // 
            // wtIn7
            // 
            this.wtIn7.IsHours = false;
            this.wtIn7.IsMilitary = false;
            this.wtIn7.IsModified = true;
            this.wtIn7.Location = new System.Drawing.Point(518, 140);
            this.wtIn7.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtIn7.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtIn7.Name = "wtIn7";
            this.wtIn7.Size = new System.Drawing.Size(77, 20);
            this.wtIn7.TabIndex = 12;
            this.wtIn7.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtIn7.ValueMinutes = 720;
            this.wtIn7.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtIn7_TimeChanged);
            // 
            // wtOut6
            // 
            this.wtOut6.IsHours = false;
            this.wtOut6.IsMilitary = false;
            this.wtOut6.IsModified = true;
            this.wtOut6.Location = new System.Drawing.Point(442, 159);
            this.wtOut6.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOut6.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOut6.Name = "wtOut6";
            this.wtOut6.Size = new System.Drawing.Size(77, 20);
            this.wtOut6.TabIndex = 11;
            this.wtOut6.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtOut6.ValueMinutes = 720;
            this.wtOut6.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtOut6_TimeChanged);
            // 
            // wtIn6
            // 
            this.wtIn6.IsHours = false;
            this.wtIn6.IsMilitary = false;
            this.wtIn6.IsModified = true;
            this.wtIn6.Location = new System.Drawing.Point(442, 140);
            this.wtIn6.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtIn6.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtIn6.Name = "wtIn6";
            this.wtIn6.Size = new System.Drawing.Size(77, 20);
            this.wtIn6.TabIndex = 10;
            this.wtIn6.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtIn6.ValueMinutes = 720;
            this.wtIn6.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtIn6_TimeChanged);
            // 
            // wtOut5
            // 
            this.wtOut5.IsHours = false;
            this.wtOut5.IsMilitary = false;
            this.wtOut5.IsModified = true;
            this.wtOut5.Location = new System.Drawing.Point(366, 159);
            this.wtOut5.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOut5.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOut5.Name = "wtOut5";
            this.wtOut5.Size = new System.Drawing.Size(77, 20);
            this.wtOut5.TabIndex = 9;
            this.wtOut5.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtOut5.ValueMinutes = 720;
            this.wtOut5.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtOut5_TimeChanged);
            // 
            // wtIn5
            // 
            this.wtIn5.IsHours = false;
            this.wtIn5.IsMilitary = false;
            this.wtIn5.IsModified = true;
            this.wtIn5.Location = new System.Drawing.Point(366, 140);
            this.wtIn5.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtIn5.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtIn5.Name = "wtIn5";
            this.wtIn5.Size = new System.Drawing.Size(77, 20);
            this.wtIn5.TabIndex = 8;
            this.wtIn5.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtIn5.ValueMinutes = 720;
            this.wtIn5.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtIn5_TimeChanged);
            // 
            // wtOut4
            // 
            this.wtOut4.IsHours = false;
            this.wtOut4.IsMilitary = false;
            this.wtOut4.IsModified = true;
            this.wtOut4.Location = new System.Drawing.Point(290, 159);
            this.wtOut4.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOut4.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOut4.Name = "wtOut4";
            this.wtOut4.Size = new System.Drawing.Size(77, 20);
            this.wtOut4.TabIndex = 7;
            this.wtOut4.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtOut4.ValueMinutes = 720;
            this.wtOut4.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtOut4_TimeChanged);
            // 
            // wtIn4
            // 
            this.wtIn4.IsHours = false;
            this.wtIn4.IsMilitary = false;
            this.wtIn4.IsModified = true;
            this.wtIn4.Location = new System.Drawing.Point(290, 140);
            this.wtIn4.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtIn4.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtIn4.Name = "wtIn4";
            this.wtIn4.Size = new System.Drawing.Size(77, 20);
            this.wtIn4.TabIndex = 6;
            this.wtIn4.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtIn4.ValueMinutes = 720;
            this.wtIn4.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtIn4_TimeChanged);
            // 
            // wtOut3
            // 
            this.wtOut3.IsHours = false;
            this.wtOut3.IsMilitary = false;
            this.wtOut3.IsModified = true;
            this.wtOut3.Location = new System.Drawing.Point(214, 159);
            this.wtOut3.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOut3.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOut3.Name = "wtOut3";
            this.wtOut3.Size = new System.Drawing.Size(77, 20);
            this.wtOut3.TabIndex = 5;
            this.wtOut3.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtOut3.ValueMinutes = 720;
            this.wtOut3.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtOut3_TimeChanged);
            // 
            // wtIn3
            // 
            this.wtIn3.IsHours = false;
            this.wtIn3.IsMilitary = false;
            this.wtIn3.IsModified = true;
            this.wtIn3.Location = new System.Drawing.Point(214, 140);
            this.wtIn3.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtIn3.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtIn3.Name = "wtIn3";
            this.wtIn3.Size = new System.Drawing.Size(77, 20);
            this.wtIn3.TabIndex = 4;
            this.wtIn3.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtIn3.ValueMinutes = 720;
            this.wtIn3.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtIn3_TimeChanged);
            // 
            // wtOut2
            // 
            this.wtOut2.IsHours = false;
            this.wtOut2.IsMilitary = false;
            this.wtOut2.IsModified = true;
            this.wtOut2.Location = new System.Drawing.Point(138, 159);
            this.wtOut2.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOut2.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOut2.Name = "wtOut2";
            this.wtOut2.Size = new System.Drawing.Size(77, 20);
            this.wtOut2.TabIndex = 3;
            this.wtOut2.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtOut2.ValueMinutes = 720;
            this.wtOut2.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtOut2_TimeChanged);
            // 
            // wtIn2
            // 
            this.wtIn2.IsHours = false;
            this.wtIn2.IsMilitary = false;
            this.wtIn2.IsModified = true;
            this.wtIn2.Location = new System.Drawing.Point(138, 140);
            this.wtIn2.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtIn2.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtIn2.Name = "wtIn2";
            this.wtIn2.Size = new System.Drawing.Size(77, 20);
            this.wtIn2.TabIndex = 2;
            this.wtIn2.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtIn2.ValueMinutes = 720;
            this.wtIn2.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtIn2_TimeChanged);
            // 
            // wtOut1
            // 
            this.wtOut1.IsHours = false;
            this.wtOut1.IsMilitary = false;
            this.wtOut1.IsModified = true;
            this.wtOut1.Location = new System.Drawing.Point(62, 159);
            this.wtOut1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOut1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOut1.Name = "wtOut1";
            this.wtOut1.Size = new System.Drawing.Size(77, 20);
            this.wtOut1.TabIndex = 1;
            this.wtOut1.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtOut1.ValueMinutes = 720;
            this.wtOut1.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtOut1_TimeChanged);
            // 
            // wtIn1
            // 
            this.wtIn1.IsHours = false;
            this.wtIn1.IsMilitary = false;
            this.wtIn1.IsModified = true;
            this.wtIn1.Location = new System.Drawing.Point(62, 140);
            this.wtIn1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtIn1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtIn1.Name = "wtIn1";
            this.wtIn1.Size = new System.Drawing.Size(77, 20);
            this.wtIn1.TabIndex = 0;
            this.wtIn1.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
            this.wtIn1.ValueMinutes = 720;
            this.wtIn1.TimeChanged += new Pelmevia.NorlaNor.WtTime.TimeChangedHandler(this.wtIn1_TimeChanged);
            // 
            // labelWorking
            // 
            this.labelWorking.AutoSize = true;
            this.labelWorking.Location = new System.Drawing.Point(5, 185);
            this.labelWorking.Name = "labelWorking";
            this.labelWorking.Size = new System.Drawing.Size(55, 13);
            this.labelWorking.TabIndex = 56;
            this.labelWorking.Text = "**Working";
            // 
            // wtScheduledWorking1
            // 
            this.wtScheduledWorking1.Location = new System.Drawing.Point(81, 185);
            this.wtScheduledWorking1.Name = "wtScheduledWorking1";
            this.wtScheduledWorking1.Size = new System.Drawing.Size(58, 17);
            this.wtScheduledWorking1.TabIndex = 57;
            this.wtScheduledWorking1.UseVisualStyleBackColor = true;
            this.wtScheduledWorking1.CheckedChanged += new System.EventHandler(this.ScheduleWorkingCheckChanged);
            // 
            // wtScheduledWorking2
            // 
            this.wtScheduledWorking2.Location = new System.Drawing.Point(157, 185);
            this.wtScheduledWorking2.Name = "wtScheduledWorking2";
            this.wtScheduledWorking2.Size = new System.Drawing.Size(58, 14);
            this.wtScheduledWorking2.TabIndex = 58;
            this.wtScheduledWorking2.UseVisualStyleBackColor = true;
            this.wtScheduledWorking2.CheckedChanged += new System.EventHandler(this.ScheduleWorkingCheckChanged);
            // 
            // wtScheduledWorking3
            // 
            this.wtScheduledWorking3.Location = new System.Drawing.Point(232, 185);
            this.wtScheduledWorking3.Name = "wtScheduledWorking3";
            this.wtScheduledWorking3.Size = new System.Drawing.Size(59, 14);
            this.wtScheduledWorking3.TabIndex = 59;
            this.wtScheduledWorking3.UseVisualStyleBackColor = true;
            this.wtScheduledWorking3.CheckedChanged += new System.EventHandler(this.ScheduleWorkingCheckChanged);
            // 
            // wtScheduledWorking4
            // 
            this.wtScheduledWorking4.Location = new System.Drawing.Point(309, 185);
            this.wtScheduledWorking4.Name = "wtScheduledWorking4";
            this.wtScheduledWorking4.Size = new System.Drawing.Size(58, 14);
            this.wtScheduledWorking4.TabIndex = 60;
            this.wtScheduledWorking4.UseVisualStyleBackColor = true;
            this.wtScheduledWorking4.CheckedChanged += new System.EventHandler(this.ScheduleWorkingCheckChanged);
            // 
            // wtScheduledWorking5
            // 
            this.wtScheduledWorking5.Location = new System.Drawing.Point(385, 185);
            this.wtScheduledWorking5.Name = "wtScheduledWorking5";
            this.wtScheduledWorking5.Size = new System.Drawing.Size(58, 14);
            this.wtScheduledWorking5.TabIndex = 61;
            this.wtScheduledWorking5.UseVisualStyleBackColor = true;
            this.wtScheduledWorking5.CheckedChanged += new System.EventHandler(this.ScheduleWorkingCheckChanged);
            // 
            // wtScheduledWorking6
            // 
            this.wtScheduledWorking6.Location = new System.Drawing.Point(461, 185);
            this.wtScheduledWorking6.Name = "wtScheduledWorking6";
            this.wtScheduledWorking6.Size = new System.Drawing.Size(58, 14);
            this.wtScheduledWorking6.TabIndex = 62;
            this.wtScheduledWorking6.UseVisualStyleBackColor = true;
            this.wtScheduledWorking6.CheckedChanged += new System.EventHandler(this.ScheduleWorkingCheckChanged);
            // 
            // wtScheduledWorking7
            // 
            this.wtScheduledWorking7.Location = new System.Drawing.Point(537, 185);
            this.wtScheduledWorking7.Name = "wtScheduledWorking7";
            this.wtScheduledWorking7.Size = new System.Drawing.Size(58, 14);
            this.wtScheduledWorking7.TabIndex = 63;
            this.wtScheduledWorking7.UseVisualStyleBackColor = true;
            this.wtScheduledWorking7.CheckedChanged += new System.EventHandler(this.ScheduleWorkingCheckChanged);
            // 
            // ScheduleOverride
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 282);
            this.Controls.Add(this.wtScheduledWorking7);
            this.Controls.Add(this.wtScheduledWorking6);
            this.Controls.Add(this.wtScheduledWorking5);
            this.Controls.Add(this.wtScheduledWorking4);
            this.Controls.Add(this.wtScheduledWorking3);
            this.Controls.Add(this.wtScheduledWorking2);
            this.Controls.Add(this.wtScheduledWorking1);
            this.Controls.Add(this.labelWorking);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.wtOut7);
            this.Controls.Add(this.wtIn7);
            this.Controls.Add(this.wtOut6);
            this.Controls.Add(this.wtIn6);
            this.Controls.Add(this.wtOut5);
            this.Controls.Add(this.wtIn5);
            this.Controls.Add(this.wtOut4);
            this.Controls.Add(this.wtIn4);
            this.Controls.Add(this.wtOut3);
            this.Controls.Add(this.wtIn3);
            this.Controls.Add(this.wtOut2);
            this.Controls.Add(this.wtIn2);
            this.Controls.Add(this.wtOut1);
            this.Controls.Add(this.wtIn1);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.tbDate7);
            this.Controls.Add(this.tbDate6);
            this.Controls.Add(this.tbDate5);
            this.Controls.Add(this.tbDate4);
            this.Controls.Add(this.tbDate3);
            this.Controls.Add(this.tbDate2);
            this.Controls.Add(this.tbDate1);
            this.Controls.Add(this.lblPreviousNext);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tbDay7);
            this.Controls.Add(this.tbDay6);
            this.Controls.Add(this.tbDay5);
            this.Controls.Add(this.tbDay4);
            this.Controls.Add(this.tbDay3);
            this.Controls.Add(this.tbDay2);
            this.Controls.Add(this.lblOut);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbDay1);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleOverride";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Schedule Override";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScheduleOverride_FormClosing);
            this.Load += new System.EventHandler(this.ScheduleOverride_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ScheduleOverride_HelpRequested);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Read only once, by SelectDate during Load, so the caller must set it before the form is
		/// shown for it to have any effect.
		/// </summary>
		public DateTime SelectedDate
		{
			set
			{
				dtSelectDate = value;
			}
			get
			{
				return dtSelectDate;
			}
		}

		/// <summary>
		/// The shown week starts at dtStart whatever its weekday, so LoadData labels each column
		/// from the actual date rather than from a fixed weekday order.
		/// </summary>
		public ScheduleOverride(DateTime dtStart, DateTime dtEnd, int nEmpKey, int nTempKey)
		{
			m_dtStart = dtStart;
			m_dtEnd = dtEnd;
			m_EmpKey = nEmpKey;
			m_nTempKey = nTempKey;
			m_dtSelectedFirstDay = dtStart;
			InitializeComponent();
            // This must follow InitializeComponent, because the checkboxes and time controls are
            // null before it runs.
            m_GroupWorkingHelper = new GroupWorkingHelper(wtScheduledWorking1,
                                                          wtScheduledWorking2,
                                                          wtScheduledWorking3,
                                                          wtScheduledWorking4,
                                                          wtScheduledWorking5,
                                                          wtScheduledWorking6,
                                                          wtScheduledWorking7,
                                                          wtIn1, wtIn2, wtIn3, wtIn4, wtIn5, wtIn6, wtIn7,
                                                          wtOut1, wtOut2, wtOut3, wtOut4, wtOut5, wtOut6, wtOut7);
		}
		
		/// <summary>
		/// Order matters. GetSchedule fills the list that LoadData indexes, SelectDate may page
		/// forward through the weeks, and ClearDirty comes last so that loading and selecting do
		/// not leave the form marked as changed.
		/// </summary>
		private void ScheduleOverride_Load(Object sender, EventArgs e)
		{
            Icon = WtIcons.App;

			//localize
			string strKey = "SCHOVER";
			WaspLanguageStringBuilder.GetLanguageStrings(Controls, strKey);
			Text = "Override Schedule for: " + Members.GetEmployeeName(m_EmpKey);

			//init data
			m_alGroupSchedule = new System.Collections.ArrayList();

			//Setup form
			toolPrevious.Image = WtImages.previous;
			toolNext.Image = WtImages.next;
			// The OK button is relabeled Save here and stays disabled until MakeDirty enables it.
			btnOK.Text = "&Save";
			btnOK.Enabled = false;
			// The designer creates these controls with IsHours false, and they are switched here
			// at load.
			wtIn1.IsHours = true;
			wtIn2.IsHours = true;
			wtIn3.IsHours = true;
			wtIn4.IsHours = true;
			wtIn5.IsHours = true;
			wtIn6.IsHours = true;
			wtIn7.IsHours = true;
			wtOut1.IsHours = true;
			wtOut2.IsHours = true;
			wtOut3.IsHours = true;
			wtOut4.IsHours = true;
			wtOut5.IsHours = true;
			wtOut6.IsHours = true;
			wtOut7.IsHours = true;
			// This depends only on the dates set in the constructor, so it can run before any data
			// is read.
			SetupPreviousNext();

			//retrieve data
			GetSchedule();

			//Load data
			LoadData();

			//Select Date
			m_bSaved = false;
			// LoadData has just cleared the dirty state, so the btnNext_Click calls SelectDate may
			// make page forward without a save prompt.
			SelectDate(SelectedDate);
			ClearDirty();
		}
	
		#endregion

		#region "Private Methods"

		/// <summary>
		/// Called only for days that have a timecard, so days without one keep the group times
		/// LoadSchedule placed in the controls.
		/// </summary>
		private void SetOneTime(WtTime wtInTime, WtTime wtOutTime, DateTime dtOverSchIn, DateTime dtOverSchOut)
		{
			wtInTime.Value = dtOverSchIn;
			wtOutTime.Value = dtOverSchOut;			
		}

	    /// <summary>
	    /// Starts from the group's working mask. Each day that has a timecard replaces its bit,
	    /// position 1-7, with TcWorking, and days without a timecard keep the group's bit. This
	    /// needs m_CurrentGroup, which is only set when the employee and group were found.
	    /// </summary>
	    private void UpdateCheckBoxesWorkingMask()
        {
            // One record object is reused for all seven lookups; only TcDate changes between the
            // Retrieve calls.
            WtTimecards wtTimecards = new WtTimecards();
            wtTimecards.AddKeyField("tc_emp");
            wtTimecards.AddKeyField("tc_date");
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay);
            wtTimecards.TcEmp = m_nTempKey;
            int workingMask = m_CurrentGroup.GrpWorking;
            if (wtTimecards.Retrieve())
            {
                m_GroupWorkingHelper.OverwriteWorkingCheck(ref workingMask, 1, wtTimecards.TcWorking);
            }
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(1));
            if (wtTimecards.Retrieve())
            {
                m_GroupWorkingHelper.OverwriteWorkingCheck(ref workingMask, 2, wtTimecards.TcWorking);
            }
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(2));
            if (wtTimecards.Retrieve())
            {
                m_GroupWorkingHelper.OverwriteWorkingCheck(ref workingMask, 3, wtTimecards.TcWorking);
            }
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(3));
            if (wtTimecards.Retrieve())
            {
                m_GroupWorkingHelper.OverwriteWorkingCheck(ref workingMask, 4, wtTimecards.TcWorking);
            }
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(4));
            if (wtTimecards.Retrieve())
            {
                m_GroupWorkingHelper.OverwriteWorkingCheck(ref workingMask, 5, wtTimecards.TcWorking);
            }
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(5));
            if (wtTimecards.Retrieve())
            {
                m_GroupWorkingHelper.OverwriteWorkingCheck(ref workingMask, 6, wtTimecards.TcWorking);
            }
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(6));
            if (wtTimecards.Retrieve())
            {
                m_GroupWorkingHelper.OverwriteWorkingCheck(ref workingMask, 7, wtTimecards.TcWorking);
            }
            // Validation runs before the mask is applied, in the same order GetSchedule uses.
            m_GroupWorkingHelper.ValidateWorkingCheck();
            m_GroupWorkingHelper.SetWorkingCheck(workingMask);
        }
        
        /// <summary>
        /// Steps, in order: set the date and day labels, put the group times into the controls,
        /// overlay timecard times, snapshot the controls into the list, set the checkboxes, update
        /// navigation, then clear dirty. It needs m_alGroupSchedule to already hold 14 entries.
        /// </summary>
        private void LoadData()
		{
			//Setup date fields
			tbDate1.Text = m_dtSelectedFirstDay.ToShortDateString();
			tbDate2.Text = m_dtSelectedFirstDay.AddDays(1).ToShortDateString();
			tbDate3.Text = m_dtSelectedFirstDay.AddDays(2).ToShortDateString();
			tbDate4.Text = m_dtSelectedFirstDay.AddDays(3).ToShortDateString();
			tbDate5.Text = m_dtSelectedFirstDay.AddDays(4).ToShortDateString();
			tbDate6.Text = m_dtSelectedFirstDay.AddDays(5).ToShortDateString();
			tbDate7.Text = m_dtSelectedFirstDay.AddDays(6).ToShortDateString();

			//Setup day fields
			tbDay1.Text = m_dtSelectedFirstDay.DayOfWeek.ToString();
			tbDay2.Text = m_dtSelectedFirstDay.AddDays(1).DayOfWeek.ToString();
			tbDay3.Text = m_dtSelectedFirstDay.AddDays(2).DayOfWeek.ToString();
			tbDay4.Text = m_dtSelectedFirstDay.AddDays(3).DayOfWeek.ToString();
			tbDay5.Text = m_dtSelectedFirstDay.AddDays(4).DayOfWeek.ToString();
			tbDay6.Text = m_dtSelectedFirstDay.AddDays(5).DayOfWeek.ToString();
			tbDay7.Text = m_dtSelectedFirstDay.AddDays(6).DayOfWeek.ToString();

			//Load group values
			LoadSchedule();

			//Load overrides
			WtTimecards wtTC = new WtTimecards();
			wtTC.AddKeyField("tc_emp");
			wtTC.AddKeyField("tc_date");

			//Load day 1
			wtTC.TcDate = MakeTCDate(m_dtSelectedFirstDay);
			wtTC.TcEmp = m_nTempKey;
			if (wtTC.Retrieve())
			{
				SetOneTime(wtIn1, wtOut1, wtTC.TcSchedIn, wtTC.TcSchedOut);
			}

			//load day 2
			wtTC.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(1));
			if (wtTC.Retrieve())
			{
				SetOneTime(wtIn2, wtOut2, wtTC.TcSchedIn, wtTC.TcSchedOut);
			}

			//load day 3
			wtTC.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(2));
			if (wtTC.Retrieve())
			{
				SetOneTime(wtIn3, wtOut3, wtTC.TcSchedIn, wtTC.TcSchedOut);
			}

			//load day 4
			wtTC.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(3));
			if (wtTC.Retrieve())
			{
				SetOneTime(wtIn4, wtOut4, wtTC.TcSchedIn, wtTC.TcSchedOut);
			}

			//load day 5
			wtTC.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(4));
			if (wtTC.Retrieve())
			{
				SetOneTime(wtIn5, wtOut5, wtTC.TcSchedIn, wtTC.TcSchedOut);
			}

			//load day 6
			wtTC.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(5));
			if (wtTC.Retrieve())
			{
				SetOneTime(wtIn6, wtOut6, wtTC.TcSchedIn, wtTC.TcSchedOut);
			}

			//load day 7
			wtTC.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(6));
			if (wtTC.Retrieve())
			{
				SetOneTime(wtIn7, wtOut7, wtTC.TcSchedIn, wtTC.TcSchedOut);
			}

			//Save group values
			m_alGroupSchedule[0] = wtIn1.Value;
			m_alGroupSchedule[1] = wtIn2.Value;
			m_alGroupSchedule[2] = wtIn3.Value;
			m_alGroupSchedule[3] = wtIn4.Value;
			m_alGroupSchedule[4] = wtIn5.Value;
			m_alGroupSchedule[5] = wtIn6.Value;
			m_alGroupSchedule[6] = wtIn7.Value;
			m_alGroupSchedule[7] = wtOut1.Value;
			m_alGroupSchedule[8] = wtOut2.Value;
			m_alGroupSchedule[9] = wtOut3.Value;
			m_alGroupSchedule[10] = wtOut4.Value;
			m_alGroupSchedule[11] = wtOut5.Value;
			m_alGroupSchedule[12] = wtOut6.Value;
			m_alGroupSchedule[13] = wtOut7.Value;
            UpdateCheckBoxesWorkingMask();
            UpdatePreviousNext();
			ClearDirty();
		}

		/// <summary>
		/// Builds the yyyyMMdd-style timecard key. Month 3 and day 7 become "03" and "07", so the
		/// key is the year digits followed by "0307". The year is not padded.
		/// </summary>
		private string MakeTCDate(DateTime dtDate)
		{
			string strValue = "";
			strValue = dtDate.Year.ToString();

			if (dtDate.Month.ToString().Length == 1) 
			{ 
				strValue = strValue + "0" + dtDate.Month.ToString();
			}
			else 
			{
				strValue = strValue + dtDate.Month.ToString();
			}
			
			if (dtDate.Day.ToString().Length == 1) 
			{
				strValue = strValue + "0" + dtDate.Day.ToString();
			}
			else 
			{
				strValue = strValue + dtDate.Day.ToString();
			}
			return strValue;
		}

		/// <summary>
		/// Only the card's properties are set; the ref parameter itself is never reassigned. It
		/// returns true when the caller should call Update, and it can also write an adjusted value
		/// back into the time controls.
		/// </summary>
		private bool CheckUpdateSchedule(ref WtTimecards wtCard, WtTime wtIn, WtTime wtOut, DateTime dtGroupIn, DateTime dtGroupOut)
		{
			bool bModified = false;
			// If writing ValueString raises TimeChanged, its handler calls MakeDirty. The saved
			// flag is restored so that forcing the parse does not change the dirty state by
			// itself.
			bool bOldDirtyFlag = GetDirtyFlag();

			//Force texbox to be read so we get raw input
			wtIn.ValueString = wtIn.Text;
			wtOut.ValueString = wtOut.Text;

			SetDirtyFlag(bOldDirtyFlag);

			// Values dated 1900-01-02 are passed through DateTimeCombine with 2006-01-01 before
			// they are compared with the loaded values.
			if(wtIn.Value.Date == new DateTime(1900, 1, 2))
			{
				// The combined value is stored back into the control, so after a save the control
				// holds it rather than the parsed one.
				wtIn.Value = Members.DateTimeCombine(new DateTime(2006, 1, 1), wtIn.Value);
			}

			if (wtOut.Value.Date == new DateTime(1900, 1, 2))
			{
				wtOut.Value = Members.DateTimeCombine(new DateTime(2006, 1, 1), wtOut.Value);
			}

			// A value that equals the loaded one is skipped, unless it is DateTime.MinValue or
			// MinSqlDateTime.AddYears(106). Those two are always written.
			if ((Members.EqualizeDate(wtIn.Value) != Members.EqualizeDate(dtGroupIn))  ||
				(wtIn.Value == DateTime.MinValue) || (wtIn.Value == Members.MinSqlDateTime.AddYears(106)))
			{
				wtCard.TcSchedIn = wtIn.Value;
				bModified = true;
			}

			if ((Members.EqualizeDate(wtOut.Value) != Members.EqualizeDate(dtGroupOut))  ||
				(wtOut.Value == DateTime.MinValue) || (wtOut.Value == Members.MinSqlDateTime.AddYears(106)))
			{
				wtCard.TcSchedOut = wtOut.Value;
				bModified = true;
			}

            // The whole week's checkboxes are compared, not just this day's, so one changed
            // checkbox makes every day that has a timecard count as modified and be updated.
            if (m_CurrentGroup.GrpWorking != m_GroupWorkingHelper.GetWorkingCheck())
            {
                bModified = true;
            }

			return bModified;
        }

        /// <summary>
        /// Every existing timecard of the week gets its TcWorking from checkbox i+1 (columns 1-7),
        /// whether or not that box changed.
        /// </summary>
        private void SaveGroupWorkingChecks(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            // The same record object is reused for each day; only TcDate changes between the
            // lookups.
            WtTimecards wtTimecards = new WtTimecards();
            wtTimecards.AddKeyField("tc_emp");
            wtTimecards.AddKeyField("tc_date");
            wtTimecards.TcEmp = m_nTempKey;
            wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay);
            for (int i = 0; i < 7; i++)
            {
                wtTimecards.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(i));
                if (wtTimecards.Retrieve(sqlConn, sqlTran))
                {
                    // Loop index i is zero-based, while the helper's columns are 1-7, hence i+1;
                    // for example, i = 0 reads the first checkbox for the week's first day.
                    wtTimecards.TcWorking = m_GroupWorkingHelper.GetWorkingCheck(i+1);
                    wtTimecards.Update(sqlConn, sqlTran);
                }
            }
        }

		/// <summary>
		/// Writes the shown week in one transaction. Any exception rolls back every day and every
		/// working flag, logs the error and returns 1. On success it returns 0, sets m_bSaved and
		/// clears dirty. Only timecards that already exist are updated; missing days are never
		/// created.
		/// </summary>
		private int Save()
		{
			// Zero means success and nonzero means failure; CheckDirty passes this value on, and
			// callers proceed only on zero.
			int nError = 0;
			SqlConnection sqlConn = null;
			SqlTransaction sqlTran = null;
			try
			{
				sqlConn = WtDbConnectionMgr.GetSqlConnection();
				// BeginTransaction needs an open connection, so GetSqlConnection must return one
				// already opened.
				sqlTran = sqlConn.BeginTransaction();

				WtTimecards wtCard = new WtTimecards();
				wtCard.AddKeyField("tc_emp");
				wtCard.AddKeyField("tc_date");
				wtCard.TcEmp = m_nTempKey;

				//Save day 1
				wtCard.TcDate = MakeTCDate(m_dtSelectedFirstDay);
				// Each day is read inside the transaction, and a day without a timecard is
				// skipped.
				if (wtCard.Retrieve(sqlConn, sqlTran))
				{
					// Day n uses slot n-1 for its in time and slot n+6 for its out time; for day 3
					// these are slots 2 and 9.
					if (CheckUpdateSchedule(ref wtCard, wtIn1, wtOut1, (DateTime)m_alGroupSchedule[0], (DateTime)m_alGroupSchedule[7]))
					{
						wtCard.Update(sqlConn, sqlTran);
					}
				}

				//save day 2
				wtCard.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(1));
				if (wtCard.Retrieve(sqlConn, sqlTran))
				{
					if (CheckUpdateSchedule(ref wtCard, wtIn2, wtOut2, (DateTime)m_alGroupSchedule[1], (DateTime)m_alGroupSchedule[8]))
					{
						wtCard.Update(sqlConn, sqlTran);
					}
				}

				//save day 3
				wtCard.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(2));
				if (wtCard.Retrieve(sqlConn, sqlTran))
				{
					if (CheckUpdateSchedule(ref wtCard, wtIn3, wtOut3, (DateTime)m_alGroupSchedule[2], (DateTime)m_alGroupSchedule[9]))
					{
						wtCard.Update(sqlConn, sqlTran);
					}
				}

				//save day 4
				wtCard.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(3));
				if (wtCard.Retrieve(sqlConn, sqlTran))
				{
					if (CheckUpdateSchedule(ref wtCard, wtIn4, wtOut4, (DateTime)m_alGroupSchedule[3], (DateTime)m_alGroupSchedule[10]))
					{
						wtCard.Update(sqlConn, sqlTran);
					}
				}

				//save day 5
				wtCard.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(4));
				if (wtCard.Retrieve(sqlConn, sqlTran))
				{
					if (CheckUpdateSchedule(ref wtCard, wtIn5, wtOut5, (DateTime)m_alGroupSchedule[4], (DateTime)m_alGroupSchedule[11]))
					{
						wtCard.Update(sqlConn, sqlTran);
					}
				}

				//save day 6
				wtCard.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(5));
				if (wtCard.Retrieve(sqlConn, sqlTran))
				{
					if (CheckUpdateSchedule(ref wtCard, wtIn6, wtOut6, (DateTime)m_alGroupSchedule[5], (DateTime)m_alGroupSchedule[12]))
					{
						wtCard.Update(sqlConn, sqlTran);
					}
				}

				//save day 7
				wtCard.TcDate = MakeTCDate(m_dtSelectedFirstDay.AddDays(6));
				if (wtCard.Retrieve(sqlConn, sqlTran))
				{
					if (CheckUpdateSchedule(ref wtCard, wtIn7, wtOut7, (DateTime)m_alGroupSchedule[6], (DateTime)m_alGroupSchedule[13]))
					{
						wtCard.Update(sqlConn, sqlTran);
					}
				}

                // This runs after the schedule updates and inside the same transaction, so it
                // re-reads rows already updated above and commits or rolls back together with
                // them.
                SaveGroupWorkingChecks(sqlConn, sqlTran);

                sqlTran.Commit();
				// The dirty state is cleared only after Commit succeeds, so the close or page step
				// that requested this save can go on without another prompt.
				m_bSaved = true;
				ClearDirty();
			}
			catch (Exception ex)
			{
				// The transaction is still null when getting the connection or beginning the
				// transaction threw, and then there is nothing to roll back.
				if (sqlTran != null)
				{
					sqlTran.Rollback();
				}
				WaspLogger.Log(WtLogLevel.error, ex.ToString());
				nError = 1;

			}
			finally
			{
				// Runs on both success and failure, so the connection is handed back in either
				// case.
				WtDbConnectionMgr.CloseConnection(sqlConn);
			}
			return nError;
		}

		/// <summary>
		/// If the employee or group is not found, the list stays empty and m_CurrentGroup stays
		/// null. The indexed reads and writes in LoadSchedule and LoadData then throw.
		/// </summary>
		private void GetSchedule()
		{

			// Looks up the employee by key, then looks up that employee's group by GroupId.
			WtEmployee wtEmp = new WtEmployee();
			wtEmp.AddKeyField("emp_key");
			wtEmp.EmpKey = m_EmpKey;
			if(wtEmp.Retrieve())
			{
				WtGroups wtGroup = new WtGroups();
				wtGroup.AddKeyField("grp_id");
				wtGroup.GrpId = wtEmp.GroupId;
				if (wtGroup.Retrieve())
				{
					//Get Group schedule
					m_alGroupSchedule.Add(wtGroup.GrpStart1);
					m_alGroupSchedule.Add(wtGroup.GrpStart2);
					m_alGroupSchedule.Add(wtGroup.GrpStart3);
					m_alGroupSchedule.Add(wtGroup.GrpStart4);
					m_alGroupSchedule.Add(wtGroup.GrpStart5);
					m_alGroupSchedule.Add(wtGroup.GrpStart6);
					m_alGroupSchedule.Add(wtGroup.GrpStart7);
					m_alGroupSchedule.Add(wtGroup.GrpEnd1);
					m_alGroupSchedule.Add(wtGroup.GrpEnd2);
					m_alGroupSchedule.Add(wtGroup.GrpEnd3);
					m_alGroupSchedule.Add(wtGroup.GrpEnd4);
					m_alGroupSchedule.Add(wtGroup.GrpEnd5);
					m_alGroupSchedule.Add(wtGroup.GrpEnd6);
					m_alGroupSchedule.Add(wtGroup.GrpEnd7);

                    m_GroupWorkingHelper.ValidateWorkingCheck();
                    m_GroupWorkingHelper.SetWorkingCheck(wtGroup.GrpWorking);

                    // Assigned last, so m_CurrentGroup stays null unless both lookups succeeded.
                    m_CurrentGroup = wtGroup;
				}
			}
		}

		/// <summary>
		/// Copies the list into the 14 time controls using the same layout: 0-6 in, 7-13 out.
		/// </summary>
		private void LoadSchedule()
		{
			wtIn1.Value = (DateTime)m_alGroupSchedule[0];
			wtIn2.Value = (DateTime)m_alGroupSchedule[1];
			wtIn3.Value = (DateTime)m_alGroupSchedule[2];
			wtIn4.Value = (DateTime)m_alGroupSchedule[3];
			wtIn5.Value = (DateTime)m_alGroupSchedule[4];
			wtIn6.Value = (DateTime)m_alGroupSchedule[5];
			wtIn7.Value = (DateTime)m_alGroupSchedule[6];
			wtOut1.Value = (DateTime)m_alGroupSchedule[7];
			wtOut2.Value = (DateTime)m_alGroupSchedule[8];
			wtOut3.Value = (DateTime)m_alGroupSchedule[9];
			wtOut4.Value = (DateTime)m_alGroupSchedule[10];
			wtOut5.Value = (DateTime)m_alGroupSchedule[11];
			wtOut6.Value = (DateTime)m_alGroupSchedule[12];
			wtOut7.Value = (DateTime)m_alGroupSchedule[13];
		}
		#endregion

		#region "Dirty"

		//make dirty
		private void MakeDirty()
		{
			// The close button reads Cancel while there are unsaved changes and Done when there
			// are none.
			m_bDirty = true;
			btnOK.Enabled = true;
			btnClose.Text = "&Cancel";
		}

		//Set Dirty flag
		private void SetDirtyFlag(bool bDirty)
		{
			// Routes through MakeDirty or ClearDirty so the Save button and the close button label
			// always follow the dirty state.
			if (bDirty)
			{
				MakeDirty();
			}
			else
			{
				ClearDirty();
			}
		}

		//Get Dirty flag
		private bool GetDirtyFlag()
		{
			return m_bDirty;
		}

		//clear dirty
		private void ClearDirty()
		{
			m_bDirty = false;
			btnOK.Enabled = false;
			btnClose.Text = "&Done";
		}

		//check dirty
		private int CheckDirty()
		{
			// Returns 0 to let the caller go on and 1 to keep the current state. Answering No also
			// returns 0 without saving, and the edits are lost when the next week or the close
			// replaces them.
			int nError = 0;
			if (m_bDirty)
			{
				DialogResult nRes = MessageBox.Show("A schedule has changed. Would you like to save the changes?", "Save?", MessageBoxButtons.YesNoCancel);
				if (nRes == DialogResult.Cancel)
				{
					nError = 1;
				}
				else if (nRes == DialogResult.Yes)
				{
					nError = Save();
				}
			}
			return nError;
		}
		#endregion

		#region "UI Stuff"

		/// <summary>
		/// Navigation appears only when the period runs past one week. Start day 1 with end day 14
		/// shows it because day 8 is before day 14. With end day 7 it stays hidden.
		/// </summary>
		private void SetupPreviousNext()
		{
			// Called only at load, when m_dtSelectedFirstDay still equals m_dtStart, so Previous
			// starts disabled.
			toolPrevious.Visible = false;
			toolNext.Visible = false;
			lblPreviousNext.Visible = false;
			if (m_dtSelectedFirstDay.AddDays(7) < m_dtEnd)
			{
				toolPrevious.Visible = true;
				toolNext.Visible = true;
				lblPreviousNext.Visible = true;
				toolPrevious.Enabled = false;
			}
		}

		/// <summary>
		/// Next stays enabled while the shown week's first day plus 7 is before the end. Previous
		/// stays enabled while the shown week starts after the period start.
		/// </summary>
		private void UpdatePreviousNext()
		{
			// Both buttons are disabled first and then re-enabled by the checks. With the period
			// running from day 1 to day 14 and the week starting on day 8, day 15 is not before
			// day 14 so Next is disabled, while day 8 is after day 1 so Previous is enabled.
			toolNext.Enabled = false;
			toolPrevious.Enabled = false;
			if (m_dtSelectedFirstDay.AddDays(7) < m_dtEnd)
			{
				toolNext.Enabled = true;
			}
			if (m_dtSelectedFirstDay > m_dtStart)
			{
				toolPrevious.Enabled = true;
			}
		}

		//Change next week
		private void SelectDate(DateTime dtSelectDate)
		{
			// The date must be after MinSqlDateTime and fall within the period, compared by date
			// only; otherwise nothing is paged or focused.
			if (dtSelectDate > Members.MinSqlDateTime && dtSelectDate.Date >= m_dtStart.Date && dtSelectDate.Date <= m_dtEnd.Date)
			{
				DateTime dtCurrDate = m_dtStart.Date;
				int nSelectDayIndex = 0;
				// Counts whole days from the start to the selected date. Because the date is
				// inside the period, the loop stops either on it or on the end date.
				while (dtCurrDate.Date < m_dtEnd.Date)
				{
					if (dtSelectDate.Date == dtCurrDate.Date)
					{
						break;
					}
					nSelectDayIndex++;
					dtCurrDate = dtCurrDate.Date.AddDays(1);
				}

				//Max change
				int nMaxChange = nSelectDayIndex / 7;

				//Select week
				for (int nCounter = 0; nCounter < nMaxChange; nCounter++)
				{
					// Each call goes through CheckDirty, so this paging works without a save
					// prompt only while the form is clean.
					btnNext_Click(null, null);
				}

				//Get final date selection
				int nFinalSelected = nSelectDayIndex - nMaxChange * 7;
				nFinalSelected++;

				//Select 
				Controls["wtIn" + nFinalSelected.ToString()].Select();
				Controls["wtIn" + nFinalSelected.ToString()].Focus();
			}
		}
		#endregion

		#region "Event Handlers"

		/// <summary>
		/// Close raises FormClosing, which can cancel the close.
		/// </summary>
		private void btnClose_Click(Object sender, EventArgs e)
		{
			Close();
		}

		private void ScheduleOverride_FormClosing(Object sender, FormClosingEventArgs e)
		{
			// CheckDirty returns 0 when there was nothing to save, the user answered No, or the
			// save succeeded.
			if (CheckDirty() == 0)
			{
				// This is OK if any save succeeded while the dialog was open, even one made on
				// another week.
				if (m_bSaved)
				{
					DialogResult = DialogResult.OK;
				}
				else
				{
					DialogResult = DialogResult.Cancel;
				}
			}
			else
			{
				// Keeps the dialog open after Cancel in the save prompt or after a failed save.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// The result is not checked. After a failed save the form stays dirty, and Save stays
		/// enabled.
		/// </summary>
		private void btnOK_Click(Object sender, EventArgs e)
		{
			Save();
		}

		private void btnHelp_Click(Object sender, EventArgs e)
		{
			// The help handler ignores its arguments, so nulls are passed.
			ScheduleOverride_HelpRequested(null, null);
		}

		private void ScheduleOverride_HelpRequested(Object sender, HelpEventArgs hlpevent)
		{
			WaspHelp.ShowHelpTopic(WaspHelp.HelpID.Override_Schedule);
		}

		private void btnPrevious_Click(Object sender, EventArgs e)
		{
			// Unsaved edits are saved or discarded before the week moves. Cancel, or a failed
			// save, keeps the current week.
			if (CheckDirty() == 0)
			{
				// Steps back exactly one week; Previous is enabled only while the result would not
				// fall before the period start.
				m_dtSelectedFirstDay = m_dtSelectedFirstDay.AddDays(-7);
				LoadData();
                UpdateCheckBoxesWorkingMask();
                ClearDirty();
                UpdatePreviousNext();
			}

		}

        private void btnNext_Click(Object sender, EventArgs e)
		{
			if (CheckDirty() == 0)
			{
				// Steps forward exactly one week; Next is enabled only while that week still
				// begins before the period end.
				m_dtSelectedFirstDay = m_dtSelectedFirstDay.AddDays(7);
				LoadData();
                UpdateCheckBoxesWorkingMask();
                ClearDirty();
                UpdatePreviousNext();
			}
		}

		/// <summary>
		/// Every time edit marks the form dirty and re-runs the helper's working-check validation.
		/// </summary>
		private void wtIn1_TimeChanged(object sender)
		{
			// Validation is re-run after every time edit so the helper can react to the new value.
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtIn2_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtIn3_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtIn4_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtIn5_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtIn6_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtIn7_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtOut1_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtOut2_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtOut3_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtOut4_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtOut5_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtOut6_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }

		private void wtOut7_TimeChanged(object sender)
		{
			MakeDirty();
            m_GroupWorkingHelper.ValidateWorkingCheck();
        }
        #endregion

        #region working checkBox handlers
        /// <summary>
        /// Shared by all seven checkboxes. Unlike the time handlers, it only marks the form dirty
        /// and does not re-run validation.
        /// </summary>
        private void ScheduleWorkingCheckChanged(object sender, EventArgs e)
        {
            MakeDirty();
        }
        #endregion
    }	
}
