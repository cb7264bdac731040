#region

using System;
using System.Windows.Forms;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Utility;


#endregion

namespace Pelmevia.NorlaNor
{
	public class OvertimeOverride : Form
	{
		private System.ComponentModel.IContainer components;

		private Button btnCancel;
		private CheckBox cbOver1;
		private TextBox tbDay1;
		private GroupBox groupBox1;
		private CheckBox cbOT21;
		private CheckBox cbOT1;
		private TextBox tbDate1;
		private Label label6;
		private Label lblOverride;
		private Label lblOT;
		private Label lblOT2;
		private Label label7;
		private GroupBox groupBox2;
		private Label label8;
		private Label label9;
		private CheckBox cbOT22;
		private TextBox tbDay2;
		private CheckBox cbOT2;
		private CheckBox cbOver2;
		private TextBox tbDate2;
		private GroupBox groupBox3;
		private Label label10;
		private Label label11;
		private CheckBox cbOT23;
		private TextBox tbDay3;
		private CheckBox cbOT3;
		private CheckBox cbOver3;
		private TextBox tbDate3;
		private GroupBox groupBox4;
		private Label label12;
		private Label label13;
		private CheckBox cbOT24;
		private TextBox tbDay4;
		private CheckBox cbOT4;
		private CheckBox cbOver4;
		private TextBox tbDate4;
		private GroupBox groupBox5;
		private Label label14;
		private Label label15;
		private CheckBox cbOT25;
		private TextBox tbDay5;
		private CheckBox cbOT5;
		private CheckBox cbOver5;
        private WtTime wtOT21;
		private TextBox tbDate5;
		private WtTime wtOT1;
		private GroupBox groupBox6;
		private Label label16;
		private Label label17;
		private CheckBox cbOT26;
		private TextBox tbDay6;
		private CheckBox cbOT6;
		private CheckBox cbOver6;
		private WtTime wtOT22;
		private TextBox tbDate6;
		private WtTime wtOT2;
		private GroupBox groupBox7;
		private Label label18;
		private Label label19;
		private CheckBox cbOT27;
		private TextBox tbDay7;
		private CheckBox cbOT7;
		private CheckBox cbOver7;
		private WtTime wtOT23;
		private TextBox tbDate7;
		private WtTime wtOT3;
		private Button btnOK;
		private WtTime wtOT24;
		private Button btnHelp;
		private WtTime wtOT4;
		private GroupBox groupBox8;
		private Label lblPreviousNext;
		private ToolStrip toolStrip;
		private ToolStripButton toolPrevious;
		private ToolStripButton toolNext;
		private WtTime wtOT25;
		private WtTime wtOT5;
		private WtTime wtOT26;
		private WtTime wtOT6;
		private WtTime wtOT27;
		private WtTime wtOT7;

		private bool m_bDirty;
		private int m_nEmpKey;
		private int m_nTempKey;
		private DateTime m_dtStart;
		private DateTime m_dtEnd;
		private DateTime m_dtSelectedFirstDay;
		private DateTime m_dtZero;


		private int m_nGroupId;
		private WtGroups m_dbGroup;
		private DateTime dtSelectDate;
		private bool m_bSaved;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OvertimeOverride));
			this.btnCancel = new System.Windows.Forms.Button();
			this.cbOver1 = new System.Windows.Forms.CheckBox();
			this.tbDay1 = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.wtOT21 = new WtTime();
			this.wtOT1 = new WtTime();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.cbOT21 = new System.Windows.Forms.CheckBox();
			this.cbOT1 = new System.Windows.Forms.CheckBox();
			this.tbDate1 = new System.Windows.Forms.TextBox();
			this.lblOverride = new System.Windows.Forms.Label();
			this.lblOT = new System.Windows.Forms.Label();
			this.lblOT2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.wtOT22 = new WtTime();
			this.label8 = new System.Windows.Forms.Label();
			this.wtOT2 = new WtTime();
			this.label9 = new System.Windows.Forms.Label();
			this.cbOT22 = new System.Windows.Forms.CheckBox();
			this.tbDay2 = new System.Windows.Forms.TextBox();
			this.cbOT2 = new System.Windows.Forms.CheckBox();
			this.cbOver2 = new System.Windows.Forms.CheckBox();
			this.tbDate2 = new System.Windows.Forms.TextBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.wtOT23 = new WtTime();
			this.label10 = new System.Windows.Forms.Label();
			this.wtOT3 = new WtTime();
			this.label11 = new System.Windows.Forms.Label();
			this.cbOT23 = new System.Windows.Forms.CheckBox();
			this.tbDay3 = new System.Windows.Forms.TextBox();
			this.cbOT3 = new System.Windows.Forms.CheckBox();
			this.cbOver3 = new System.Windows.Forms.CheckBox();
			this.tbDate3 = new System.Windows.Forms.TextBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.wtOT24 = new WtTime();
			this.label12 = new System.Windows.Forms.Label();
			this.wtOT4 = new WtTime();
			this.label13 = new System.Windows.Forms.Label();
			this.cbOT24 = new System.Windows.Forms.CheckBox();
			this.tbDay4 = new System.Windows.Forms.TextBox();
			this.cbOT4 = new System.Windows.Forms.CheckBox();
			this.cbOver4 = new System.Windows.Forms.CheckBox();
			this.tbDate4 = new System.Windows.Forms.TextBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.wtOT25 = new WtTime();
			this.label14 = new System.Windows.Forms.Label();
			this.wtOT5 = new WtTime();
			this.label15 = new System.Windows.Forms.Label();
			this.cbOT25 = new System.Windows.Forms.CheckBox();
			this.tbDay5 = new System.Windows.Forms.TextBox();
			this.cbOT5 = new System.Windows.Forms.CheckBox();
			this.cbOver5 = new System.Windows.Forms.CheckBox();
			this.tbDate5 = new System.Windows.Forms.TextBox();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.wtOT26 = new WtTime();
			this.label16 = new System.Windows.Forms.Label();
			this.wtOT6 = new WtTime();
			this.label17 = new System.Windows.Forms.Label();
			this.cbOT26 = new System.Windows.Forms.CheckBox();
			this.tbDay6 = new System.Windows.Forms.TextBox();
			this.cbOT6 = new System.Windows.Forms.CheckBox();
			this.cbOver6 = new System.Windows.Forms.CheckBox();
			this.tbDate6 = new System.Windows.Forms.TextBox();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.wtOT27 = new WtTime();
			this.label18 = new System.Windows.Forms.Label();
			this.wtOT7 = new WtTime();
			this.label19 = new System.Windows.Forms.Label();
			this.cbOT27 = new System.Windows.Forms.CheckBox();
			this.tbDay7 = new System.Windows.Forms.TextBox();
			this.cbOT7 = new System.Windows.Forms.CheckBox();
			this.cbOver7 = new System.Windows.Forms.CheckBox();
			this.tbDate7 = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.groupBox8 = new System.Windows.Forms.GroupBox();
			this.lblPreviousNext = new System.Windows.Forms.Label();
			this.toolStrip = new System.Windows.Forms.ToolStrip();
			this.toolPrevious = new System.Windows.Forms.ToolStripButton();
			this.toolNext = new System.Windows.Forms.ToolStripButton();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.groupBox7.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(622, 226);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "**&Exit";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// cbOver1
			// 
			this.cbOver1.AutoSize = true;
			this.cbOver1.Location = new System.Drawing.Point(36, 52);
			this.cbOver1.Name = "cbOver1";
			this.cbOver1.Size = new System.Drawing.Size(15, 14);
			this.cbOver1.TabIndex = 0;
			this.cbOver1.UseVisualStyleBackColor = true;
			this.cbOver1.CheckedChanged += new System.EventHandler(this.cbOver1_CheckedChanged);
			// 
			// tbDay1
			// 
			this.tbDay1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDay1.Location = new System.Drawing.Point(1, 8);
			this.tbDay1.Name = "tbDay1";
			this.tbDay1.ReadOnly = true;
			this.tbDay1.Size = new System.Drawing.Size(84, 13);
			this.tbDay1.TabIndex = 4;
			this.tbDay1.TabStop = false;
			this.tbDay1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.wtOT21);
			this.groupBox1.Controls.Add(this.wtOT1);
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.cbOT21);
			this.groupBox1.Controls.Add(this.tbDay1);
			this.groupBox1.Controls.Add(this.cbOT1);
			this.groupBox1.Controls.Add(this.cbOver1);
			this.groupBox1.Controls.Add(this.tbDate1);
			this.groupBox1.Location = new System.Drawing.Point(107, 55);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(85, 137);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// wtOT21
			// 
			this.wtOT21.IsHours = false;
			this.wtOT21.IsMilitary = false;
			this.wtOT21.IsModified = true;
			this.wtOT21.Location = new System.Drawing.Point(6, 112);
			this.wtOT21.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT21.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT21.Name = "wtOT21";
			this.wtOT21.Size = new System.Drawing.Size(60, 20);
			this.wtOT21.TabIndex = 3;
			this.wtOT21.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT21.ValueMinutes = 720;
			this.wtOT21.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT21_Validating);
			this.wtOT21.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// wtOT1
			// 
			this.wtOT1.IsHours = false;
			this.wtOT1.IsMilitary = false;
			this.wtOT1.IsModified = true;
			this.wtOT1.Location = new System.Drawing.Point(6, 91);
			this.wtOT1.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT1.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT1.Name = "wtOT1";
			this.wtOT1.Size = new System.Drawing.Size(60, 20);
			this.wtOT1.TabIndex = 1;
			this.wtOT1.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT1.ValueMinutes = 720;
			this.wtOT1.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT1_Validating);
			this.wtOT1.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(19, 74);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(37, 13);
			this.label7.TabIndex = 11;
			this.label7.Text = "**After";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(65, 74);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(26, 13);
			this.label6.TabIndex = 10;
			this.label6.Text = "**All";
			// 
			// cbOT21
			// 
			this.cbOT21.AutoSize = true;
			this.cbOT21.Location = new System.Drawing.Point(67, 118);
			this.cbOT21.Name = "cbOT21";
			this.cbOT21.Size = new System.Drawing.Size(15, 14);
			this.cbOT21.TabIndex = 4;
			this.cbOT21.UseVisualStyleBackColor = true;
			this.cbOT21.CheckedChanged += new System.EventHandler(this.cbOver1_CheckedChanged);
			// 
			// cbOT1
			// 
			this.cbOT1.AutoSize = true;
			this.cbOT1.Location = new System.Drawing.Point(67, 95);
			this.cbOT1.Name = "cbOT1";
			this.cbOT1.Size = new System.Drawing.Size(15, 14);
			this.cbOT1.TabIndex = 2;
			this.cbOT1.UseVisualStyleBackColor = true;
			this.cbOT1.CheckedChanged += new System.EventHandler(this.cbOver1_CheckedChanged);
			// 
			// tbDate1
			// 
			this.tbDate1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDate1.Location = new System.Drawing.Point(1, 26);
			this.tbDate1.Name = "tbDate1";
			this.tbDate1.ReadOnly = true;
			this.tbDate1.Size = new System.Drawing.Size(84, 13);
			this.tbDate1.TabIndex = 6;
			this.tbDate1.TabStop = false;
			this.tbDate1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// lblOverride
			// 
			this.lblOverride.AutoSize = true;
			this.lblOverride.Location = new System.Drawing.Point(5, 107);
			this.lblOverride.Name = "lblOverride";
			this.lblOverride.Size = new System.Drawing.Size(77, 13);
			this.lblOverride.TabIndex = 7;
			this.lblOverride.Text = "**Override Day";
			// 
			// lblOT
			// 
			this.lblOT.AutoSize = true;
			this.lblOT.Location = new System.Drawing.Point(5, 152);
			this.lblOT.Name = "lblOT";
			this.lblOT.Size = new System.Drawing.Size(82, 13);
			this.lblOT.TabIndex = 8;
			this.lblOT.Text = "**Overtime After";
			// 
			// lblOT2
			// 
			this.lblOT2.AutoSize = true;
			this.lblOT2.Location = new System.Drawing.Point(5, 172);
			this.lblOT2.Name = "lblOT2";
			this.lblOT2.Size = new System.Drawing.Size(91, 13);
			this.lblOT2.TabIndex = 9;
			this.lblOT2.Text = "**Overtime 2 After";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.wtOT22);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.wtOT2);
			this.groupBox2.Controls.Add(this.label9);
			this.groupBox2.Controls.Add(this.cbOT22);
			this.groupBox2.Controls.Add(this.tbDay2);
			this.groupBox2.Controls.Add(this.cbOT2);
			this.groupBox2.Controls.Add(this.cbOver2);
			this.groupBox2.Controls.Add(this.tbDate2);
			this.groupBox2.Location = new System.Drawing.Point(191, 55);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(85, 137);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			// 
			// wtOT22
			// 
			this.wtOT22.IsHours = false;
			this.wtOT22.IsMilitary = false;
			this.wtOT22.IsModified = true;
			this.wtOT22.Location = new System.Drawing.Point(4, 112);
			this.wtOT22.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT22.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT22.Name = "wtOT22";
			this.wtOT22.Size = new System.Drawing.Size(60, 20);
			this.wtOT22.TabIndex = 3;
			this.wtOT22.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT22.ValueMinutes = 720;
			this.wtOT22.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT22_Validating);
			this.wtOT22.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(19, 74);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(29, 13);
			this.label8.TabIndex = 11;
			this.label8.Text = "After";
			// 
			// wtOT2
			// 
			this.wtOT2.IsHours = false;
			this.wtOT2.IsMilitary = false;
			this.wtOT2.IsModified = true;
			this.wtOT2.Location = new System.Drawing.Point(4, 91);
			this.wtOT2.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT2.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT2.Name = "wtOT2";
			this.wtOT2.Size = new System.Drawing.Size(60, 20);
			this.wtOT2.TabIndex = 1;
			this.wtOT2.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT2.ValueMinutes = 720;
			this.wtOT2.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT2_Validating);
			this.wtOT2.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(65, 74);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(18, 13);
			this.label9.TabIndex = 10;
			this.label9.Text = "All";
			// 
			// cbOT22
			// 
			this.cbOT22.AutoSize = true;
			this.cbOT22.Location = new System.Drawing.Point(67, 118);
			this.cbOT22.Name = "cbOT22";
			this.cbOT22.Size = new System.Drawing.Size(15, 14);
			this.cbOT22.TabIndex = 4;
			this.cbOT22.UseVisualStyleBackColor = true;
			this.cbOT22.CheckedChanged += new System.EventHandler(this.cbOver2_CheckedChanged);
			// 
			// tbDay2
			// 
			this.tbDay2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDay2.Location = new System.Drawing.Point(1, 8);
			this.tbDay2.Name = "tbDay2";
			this.tbDay2.ReadOnly = true;
			this.tbDay2.Size = new System.Drawing.Size(84, 13);
			this.tbDay2.TabIndex = 4;
			this.tbDay2.TabStop = false;
			this.tbDay2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// cbOT2
			// 
			this.cbOT2.AutoSize = true;
			this.cbOT2.Location = new System.Drawing.Point(67, 95);
			this.cbOT2.Name = "cbOT2";
			this.cbOT2.Size = new System.Drawing.Size(15, 14);
			this.cbOT2.TabIndex = 2;
			this.cbOT2.UseVisualStyleBackColor = true;
			this.cbOT2.CheckedChanged += new System.EventHandler(this.cbOver2_CheckedChanged);
			// 
			// cbOver2
			// 
			this.cbOver2.AutoSize = true;
			this.cbOver2.Location = new System.Drawing.Point(36, 52);
			this.cbOver2.Name = "cbOver2";
			this.cbOver2.Size = new System.Drawing.Size(15, 14);
			this.cbOver2.TabIndex = 0;
			this.cbOver2.UseVisualStyleBackColor = true;
			this.cbOver2.CheckedChanged += new System.EventHandler(this.cbOver2_CheckedChanged);
			// 
			// tbDate2
			// 
			this.tbDate2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDate2.Location = new System.Drawing.Point(1, 26);
			this.tbDate2.Name = "tbDate2";
			this.tbDate2.ReadOnly = true;
			this.tbDate2.Size = new System.Drawing.Size(84, 13);
			this.tbDate2.TabIndex = 6;
			this.tbDate2.TabStop = false;
			this.tbDate2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.wtOT23);
			this.groupBox3.Controls.Add(this.label10);
			this.groupBox3.Controls.Add(this.wtOT3);
			this.groupBox3.Controls.Add(this.label11);
			this.groupBox3.Controls.Add(this.cbOT23);
			this.groupBox3.Controls.Add(this.tbDay3);
			this.groupBox3.Controls.Add(this.cbOT3);
			this.groupBox3.Controls.Add(this.cbOver3);
			this.groupBox3.Controls.Add(this.tbDate3);
			this.groupBox3.Location = new System.Drawing.Point(275, 55);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(85, 137);
			this.groupBox3.TabIndex = 13;
			this.groupBox3.TabStop = false;
			// 
			// wtOT23
			// 
			this.wtOT23.IsHours = false;
			this.wtOT23.IsMilitary = false;
			this.wtOT23.IsModified = true;
			this.wtOT23.Location = new System.Drawing.Point(6, 112);
			this.wtOT23.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT23.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT23.Name = "wtOT23";
			this.wtOT23.Size = new System.Drawing.Size(60, 20);
			this.wtOT23.TabIndex = 3;
			this.wtOT23.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT23.ValueMinutes = 720;
			this.wtOT23.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT23_Validating);
			this.wtOT23.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(19, 74);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(29, 13);
			this.label10.TabIndex = 11;
			this.label10.Text = "After";
			// 
			// wtOT3
			// 
			this.wtOT3.IsHours = false;
			this.wtOT3.IsMilitary = false;
			this.wtOT3.IsModified = true;
			this.wtOT3.Location = new System.Drawing.Point(6, 91);
			this.wtOT3.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT3.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT3.Name = "wtOT3";
			this.wtOT3.Size = new System.Drawing.Size(60, 20);
			this.wtOT3.TabIndex = 1;
			this.wtOT3.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT3.ValueMinutes = 720;
			this.wtOT3.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT3_Validating);
			this.wtOT3.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(65, 74);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(18, 13);
			this.label11.TabIndex = 10;
			this.label11.Text = "All";
			// 
			// cbOT23
			// 
			this.cbOT23.AutoSize = true;
			this.cbOT23.Location = new System.Drawing.Point(67, 118);
			this.cbOT23.Name = "cbOT23";
			this.cbOT23.Size = new System.Drawing.Size(15, 14);
			this.cbOT23.TabIndex = 4;
			this.cbOT23.UseVisualStyleBackColor = true;
			this.cbOT23.CheckStateChanged += new System.EventHandler(this.cbOver3_CheckedChanged);
			// 
			// tbDay3
			// 
			this.tbDay3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDay3.Location = new System.Drawing.Point(1, 8);
			this.tbDay3.Name = "tbDay3";
			this.tbDay3.ReadOnly = true;
			this.tbDay3.Size = new System.Drawing.Size(84, 13);
			this.tbDay3.TabIndex = 4;
			this.tbDay3.TabStop = false;
			this.tbDay3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// cbOT3
			// 
			this.cbOT3.AutoSize = true;
			this.cbOT3.Location = new System.Drawing.Point(67, 95);
			this.cbOT3.Name = "cbOT3";
			this.cbOT3.Size = new System.Drawing.Size(15, 14);
			this.cbOT3.TabIndex = 2;
			this.cbOT3.UseVisualStyleBackColor = true;
			this.cbOT3.CheckStateChanged += new System.EventHandler(this.cbOver3_CheckedChanged);
			// 
			// cbOver3
			// 
			this.cbOver3.AutoSize = true;
			this.cbOver3.Location = new System.Drawing.Point(36, 52);
			this.cbOver3.Name = "cbOver3";
			this.cbOver3.Size = new System.Drawing.Size(15, 14);
			this.cbOver3.TabIndex = 0;
			this.cbOver3.UseVisualStyleBackColor = true;
			this.cbOver3.CheckedChanged += new System.EventHandler(this.cbOver3_CheckedChanged);
			// 
			// tbDate3
			// 
			this.tbDate3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDate3.Location = new System.Drawing.Point(1, 26);
			this.tbDate3.Name = "tbDate3";
			this.tbDate3.ReadOnly = true;
			this.tbDate3.Size = new System.Drawing.Size(84, 13);
			this.tbDate3.TabIndex = 6;
			this.tbDate3.TabStop = false;
			this.tbDate3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.wtOT24);
			this.groupBox4.Controls.Add(this.label12);
			this.groupBox4.Controls.Add(this.wtOT4);
			this.groupBox4.Controls.Add(this.label13);
			this.groupBox4.Controls.Add(this.cbOT24);
			this.groupBox4.Controls.Add(this.tbDay4);
			this.groupBox4.Controls.Add(this.cbOT4);
			this.groupBox4.Controls.Add(this.cbOver4);
			this.groupBox4.Controls.Add(this.tbDate4);
			this.groupBox4.Location = new System.Drawing.Point(359, 55);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(85, 137);
			this.groupBox4.TabIndex = 13;
			this.groupBox4.TabStop = false;
			// 
			// wtOT24
			// 
			this.wtOT24.IsHours = false;
			this.wtOT24.IsMilitary = false;
			this.wtOT24.IsModified = true;
			this.wtOT24.Location = new System.Drawing.Point(6, 112);
			this.wtOT24.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT24.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT24.Name = "wtOT24";
			this.wtOT24.Size = new System.Drawing.Size(60, 20);
			this.wtOT24.TabIndex = 3;
			this.wtOT24.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT24.ValueMinutes = 720;
			this.wtOT24.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT24_Validating);
			this.wtOT24.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(19, 74);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(29, 13);
			this.label12.TabIndex = 11;
			this.label12.Text = "After";
			// 
			// wtOT4
			// 
			this.wtOT4.IsHours = false;
			this.wtOT4.IsMilitary = false;
			this.wtOT4.IsModified = true;
			this.wtOT4.Location = new System.Drawing.Point(6, 91);
			this.wtOT4.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT4.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT4.Name = "wtOT4";
			this.wtOT4.Size = new System.Drawing.Size(60, 20);
			this.wtOT4.TabIndex = 1;
			this.wtOT4.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT4.ValueMinutes = 720;
			this.wtOT4.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT4_Validating);
			this.wtOT4.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(66, 74);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(18, 13);
			this.label13.TabIndex = 10;
			this.label13.Text = "All";
			// 
			// cbOT24
			// 
			this.cbOT24.AutoSize = true;
			this.cbOT24.Location = new System.Drawing.Point(68, 118);
			this.cbOT24.Name = "cbOT24";
			this.cbOT24.Size = new System.Drawing.Size(15, 14);
			this.cbOT24.TabIndex = 4;
			this.cbOT24.UseVisualStyleBackColor = true;
			this.cbOT24.CheckedChanged += new System.EventHandler(this.cbOver4_CheckedChanged);
			// 
			// tbDay4
			// 
			this.tbDay4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDay4.Location = new System.Drawing.Point(1, 8);
			this.tbDay4.Name = "tbDay4";
			this.tbDay4.ReadOnly = true;
			this.tbDay4.Size = new System.Drawing.Size(84, 13);
			this.tbDay4.TabIndex = 4;
			this.tbDay4.TabStop = false;
			this.tbDay4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// cbOT4
			// 
			this.cbOT4.AutoSize = true;
			this.cbOT4.Location = new System.Drawing.Point(68, 95);
			this.cbOT4.Name = "cbOT4";
			this.cbOT4.Size = new System.Drawing.Size(15, 14);
			this.cbOT4.TabIndex = 2;
			this.cbOT4.UseVisualStyleBackColor = true;
			this.cbOT4.CheckedChanged += new System.EventHandler(this.cbOver4_CheckedChanged);
			// 
			// cbOver4
			// 
			this.cbOver4.AutoSize = true;
			this.cbOver4.Location = new System.Drawing.Point(36, 52);
			this.cbOver4.Name = "cbOver4";
			this.cbOver4.Size = new System.Drawing.Size(15, 14);
			this.cbOver4.TabIndex = 0;
			this.cbOver4.UseVisualStyleBackColor = true;
			this.cbOver4.CheckedChanged += new System.EventHandler(this.cbOver4_CheckedChanged);
			// 
			// tbDate4
			// 
			this.tbDate4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDate4.Location = new System.Drawing.Point(1, 26);
			this.tbDate4.Name = "tbDate4";
			this.tbDate4.ReadOnly = true;
			this.tbDate4.Size = new System.Drawing.Size(84, 13);
			this.tbDate4.TabIndex = 6;
			this.tbDate4.TabStop = false;
			this.tbDate4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.wtOT25);
			this.groupBox5.Controls.Add(this.label14);
			this.groupBox5.Controls.Add(this.wtOT5);
			this.groupBox5.Controls.Add(this.label15);
			this.groupBox5.Controls.Add(this.cbOT25);
			this.groupBox5.Controls.Add(this.tbDay5);
			this.groupBox5.Controls.Add(this.cbOT5);
			this.groupBox5.Controls.Add(this.cbOver5);
			this.groupBox5.Controls.Add(this.tbDate5);
			this.groupBox5.Location = new System.Drawing.Point(443, 55);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(85, 137);
			this.groupBox5.TabIndex = 13;
			this.groupBox5.TabStop = false;
			// 
			// wtOT25
			// 
			this.wtOT25.IsHours = false;
			this.wtOT25.IsMilitary = false;
			this.wtOT25.IsModified = true;
			this.wtOT25.Location = new System.Drawing.Point(5, 112);
			this.wtOT25.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT25.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT25.Name = "wtOT25";
			this.wtOT25.Size = new System.Drawing.Size(60, 20);
			this.wtOT25.TabIndex = 3;
			this.wtOT25.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT25.ValueMinutes = 720;
			this.wtOT25.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT25_Validating);
			this.wtOT25.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(19, 74);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(29, 13);
			this.label14.TabIndex = 11;
			this.label14.Text = "After";
			// 
			// wtOT5
			// 
			this.wtOT5.IsHours = false;
			this.wtOT5.IsMilitary = false;
			this.wtOT5.IsModified = true;
			this.wtOT5.Location = new System.Drawing.Point(5, 91);
			this.wtOT5.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT5.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT5.Name = "wtOT5";
			this.wtOT5.Size = new System.Drawing.Size(60, 20);
			this.wtOT5.TabIndex = 1;
			this.wtOT5.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT5.ValueMinutes = 720;
			this.wtOT5.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT5_Validating);
			this.wtOT5.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(66, 74);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(18, 13);
			this.label15.TabIndex = 10;
			this.label15.Text = "All";
			// 
			// cbOT25
			// 
			this.cbOT25.AutoSize = true;
			this.cbOT25.Location = new System.Drawing.Point(67, 118);
			this.cbOT25.Name = "cbOT25";
			this.cbOT25.Size = new System.Drawing.Size(15, 14);
			this.cbOT25.TabIndex = 4;
			this.cbOT25.UseVisualStyleBackColor = true;
			this.cbOT25.CheckedChanged += new System.EventHandler(this.cbOver5_CheckedChanged);
			// 
			// tbDay5
			// 
			this.tbDay5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDay5.Location = new System.Drawing.Point(1, 8);
			this.tbDay5.Name = "tbDay5";
			this.tbDay5.ReadOnly = true;
			this.tbDay5.Size = new System.Drawing.Size(84, 13);
			this.tbDay5.TabIndex = 4;
			this.tbDay5.TabStop = false;
			this.tbDay5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// cbOT5
			// 
			this.cbOT5.AutoSize = true;
			this.cbOT5.Location = new System.Drawing.Point(67, 95);
			this.cbOT5.Name = "cbOT5";
			this.cbOT5.Size = new System.Drawing.Size(15, 14);
			this.cbOT5.TabIndex = 2;
			this.cbOT5.UseVisualStyleBackColor = true;
			this.cbOT5.CheckedChanged += new System.EventHandler(this.cbOver5_CheckedChanged);
			// 
			// cbOver5
			// 
			this.cbOver5.AutoSize = true;
			this.cbOver5.Location = new System.Drawing.Point(36, 52);
			this.cbOver5.Name = "cbOver5";
			this.cbOver5.Size = new System.Drawing.Size(15, 14);
			this.cbOver5.TabIndex = 0;
			this.cbOver5.UseVisualStyleBackColor = true;
			this.cbOver5.CheckedChanged += new System.EventHandler(this.cbOver5_CheckedChanged);
			// 
			// tbDate5
			// 
			this.tbDate5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDate5.Location = new System.Drawing.Point(1, 26);
			this.tbDate5.Name = "tbDate5";
			this.tbDate5.ReadOnly = true;
			this.tbDate5.Size = new System.Drawing.Size(84, 13);
			this.tbDate5.TabIndex = 6;
			this.tbDate5.TabStop = false;
			this.tbDate5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.wtOT26);
			this.groupBox6.Controls.Add(this.label16);
			this.groupBox6.Controls.Add(this.wtOT6);
			this.groupBox6.Controls.Add(this.label17);
			this.groupBox6.Controls.Add(this.cbOT26);
			this.groupBox6.Controls.Add(this.tbDay6);
			this.groupBox6.Controls.Add(this.cbOT6);
			this.groupBox6.Controls.Add(this.cbOver6);
			this.groupBox6.Controls.Add(this.tbDate6);
			this.groupBox6.Location = new System.Drawing.Point(527, 55);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(85, 137);
			this.groupBox6.TabIndex = 14;
			this.groupBox6.TabStop = false;
			// 
			// wtOT26
			// 
			this.wtOT26.IsHours = false;
			this.wtOT26.IsMilitary = false;
			this.wtOT26.IsModified = true;
			this.wtOT26.Location = new System.Drawing.Point(4, 112);
			this.wtOT26.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT26.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT26.Name = "wtOT26";
			this.wtOT26.Size = new System.Drawing.Size(60, 20);
			this.wtOT26.TabIndex = 3;
			this.wtOT26.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT26.ValueMinutes = 720;
			this.wtOT26.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT26_Validating);
			this.wtOT26.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(19, 74);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(29, 13);
			this.label16.TabIndex = 11;
			this.label16.Text = "After";
			// 
			// wtOT6
			// 
			this.wtOT6.IsHours = false;
			this.wtOT6.IsMilitary = false;
			this.wtOT6.IsModified = true;
			this.wtOT6.Location = new System.Drawing.Point(4, 91);
			this.wtOT6.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT6.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT6.Name = "wtOT6";
			this.wtOT6.Size = new System.Drawing.Size(60, 20);
			this.wtOT6.TabIndex = 1;
			this.wtOT6.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT6.ValueMinutes = 720;
			this.wtOT6.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT6_Validating);
			this.wtOT6.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(66, 74);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(18, 13);
			this.label17.TabIndex = 10;
			this.label17.Text = "All";
			// 
			// cbOT26
			// 
			this.cbOT26.AutoSize = true;
			this.cbOT26.Location = new System.Drawing.Point(67, 118);
			this.cbOT26.Name = "cbOT26";
			this.cbOT26.Size = new System.Drawing.Size(15, 14);
			this.cbOT26.TabIndex = 4;
			this.cbOT26.UseVisualStyleBackColor = true;
			this.cbOT26.CheckedChanged += new System.EventHandler(this.cbOver6_CheckedChanged);
			// 
			// tbDay6
			// 
			this.tbDay6.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDay6.Location = new System.Drawing.Point(1, 8);
			this.tbDay6.Name = "tbDay6";
			this.tbDay6.ReadOnly = true;
			this.tbDay6.Size = new System.Drawing.Size(84, 13);
			this.tbDay6.TabIndex = 4;
			this.tbDay6.TabStop = false;
			this.tbDay6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// cbOT6
			// 
			this.cbOT6.AutoSize = true;
			this.cbOT6.Location = new System.Drawing.Point(67, 95);
			this.cbOT6.Name = "cbOT6";
			this.cbOT6.Size = new System.Drawing.Size(15, 14);
			this.cbOT6.TabIndex = 2;
			this.cbOT6.UseVisualStyleBackColor = true;
			this.cbOT6.CheckedChanged += new System.EventHandler(this.cbOver6_CheckedChanged);
			// 
			// cbOver6
			// 
			this.cbOver6.AutoSize = true;
			this.cbOver6.Location = new System.Drawing.Point(36, 52);
			this.cbOver6.Name = "cbOver6";
			this.cbOver6.Size = new System.Drawing.Size(15, 14);
			this.cbOver6.TabIndex = 0;
			this.cbOver6.UseVisualStyleBackColor = true;
			this.cbOver6.CheckedChanged += new System.EventHandler(this.cbOver6_CheckedChanged);
			// 
			// tbDate6
			// 
			this.tbDate6.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDate6.Location = new System.Drawing.Point(1, 26);
			this.tbDate6.Name = "tbDate6";
			this.tbDate6.ReadOnly = true;
			this.tbDate6.Size = new System.Drawing.Size(84, 13);
			this.tbDate6.TabIndex = 6;
			this.tbDate6.TabStop = false;
			this.tbDate6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.wtOT27);
			this.groupBox7.Controls.Add(this.label18);
			this.groupBox7.Controls.Add(this.wtOT7);
			this.groupBox7.Controls.Add(this.label19);
			this.groupBox7.Controls.Add(this.cbOT27);
			this.groupBox7.Controls.Add(this.tbDay7);
			this.groupBox7.Controls.Add(this.cbOT7);
			this.groupBox7.Controls.Add(this.cbOver7);
			this.groupBox7.Controls.Add(this.tbDate7);
			this.groupBox7.Location = new System.Drawing.Point(611, 55);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Size = new System.Drawing.Size(88, 137);
			this.groupBox7.TabIndex = 13;
			this.groupBox7.TabStop = false;
			// 
			// wtOT27
			// 
			this.wtOT27.IsHours = false;
			this.wtOT27.IsMilitary = false;
			this.wtOT27.IsModified = true;
			this.wtOT27.Location = new System.Drawing.Point(4, 112);
			this.wtOT27.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT27.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT27.Name = "wtOT27";
			this.wtOT27.Size = new System.Drawing.Size(60, 20);
			this.wtOT27.TabIndex = 3;
			this.wtOT27.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT27.ValueMinutes = 720;
			this.wtOT27.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT27_Validating);
			this.wtOT27.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(19, 74);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(29, 13);
			this.label18.TabIndex = 11;
			this.label18.Text = "After";
			// 
			// wtOT7
			// 
			this.wtOT7.IsHours = false;
			this.wtOT7.IsMilitary = false;
			this.wtOT7.IsModified = true;
			this.wtOT7.Location = new System.Drawing.Point(4, 91);
			this.wtOT7.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtOT7.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtOT7.Name = "wtOT7";
			this.wtOT7.Size = new System.Drawing.Size(60, 20);
			this.wtOT7.TabIndex = 1;
			this.wtOT7.Value = new System.DateTime(2006, 9, 8, 0, 0, 0, 0);
			this.wtOT7.ValueMinutes = 720;
			this.wtOT7.Validating += new System.ComponentModel.CancelEventHandler(this.wtOT7_Validating);
			this.wtOT7.TimeChanged += new WtTime.TimeChangedHandler(this.wt_TimeChanged);
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(66, 74);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(18, 13);
			this.label19.TabIndex = 10;
			this.label19.Text = "All";
			// 
			// cbOT27
			// 
			this.cbOT27.AutoSize = true;
			this.cbOT27.Location = new System.Drawing.Point(67, 118);
			this.cbOT27.Name = "cbOT27";
			this.cbOT27.Size = new System.Drawing.Size(15, 14);
			this.cbOT27.TabIndex = 4;
			this.cbOT27.UseVisualStyleBackColor = true;
			this.cbOT27.CheckedChanged += new System.EventHandler(this.cbOver7_CheckedChanged);
			// 
			// tbDay7
			// 
			this.tbDay7.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDay7.Location = new System.Drawing.Point(1, 8);
			this.tbDay7.Name = "tbDay7";
			this.tbDay7.ReadOnly = true;
			this.tbDay7.Size = new System.Drawing.Size(84, 13);
			this.tbDay7.TabIndex = 4;
			this.tbDay7.TabStop = false;
			this.tbDay7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// cbOT7
			// 
			this.cbOT7.AutoSize = true;
			this.cbOT7.Location = new System.Drawing.Point(67, 95);
			this.cbOT7.Name = "cbOT7";
			this.cbOT7.Size = new System.Drawing.Size(15, 14);
			this.cbOT7.TabIndex = 2;
			this.cbOT7.UseVisualStyleBackColor = true;
			this.cbOT7.CheckedChanged += new System.EventHandler(this.cbOver7_CheckedChanged);
			// 
			// cbOver7
			// 
			this.cbOver7.AutoSize = true;
			this.cbOver7.Location = new System.Drawing.Point(36, 52);
			this.cbOver7.Name = "cbOver7";
			this.cbOver7.Size = new System.Drawing.Size(15, 14);
			this.cbOver7.TabIndex = 0;
			this.cbOver7.UseVisualStyleBackColor = true;
			this.cbOver7.CheckedChanged += new System.EventHandler(this.cbOver7_CheckedChanged);
			// 
			// tbDate7
			// 
			this.tbDate7.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tbDate7.Location = new System.Drawing.Point(1, 26);
			this.tbDate7.Name = "tbDate7";
			this.tbDate7.ReadOnly = true;
			this.tbDate7.Size = new System.Drawing.Size(84, 13);
			this.tbDate7.TabIndex = 6;
			this.tbDate7.TabStop = false;
			this.tbDate7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(528, 226);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "**&OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(9, 226);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 5;
			this.btnHelp.Text = "**&Help (F1)";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// groupBox8
			// 
			this.groupBox8.Location = new System.Drawing.Point(5, 214);
			this.groupBox8.Name = "groupBox8";
			this.groupBox8.Size = new System.Drawing.Size(694, 10);
			this.groupBox8.TabIndex = 17;
			this.groupBox8.TabStop = false;
			// 
			// lblPreviousNext
			// 
			this.lblPreviousNext.AutoSize = true;
			this.lblPreviousNext.Location = new System.Drawing.Point(109, 195);
			this.lblPreviousNext.Name = "lblPreviousNext";
			this.lblPreviousNext.Size = new System.Drawing.Size(528, 13);
			this.lblPreviousNext.TabIndex = 20;
			this.lblPreviousNext.Text = "** This pay period includes more than one week. Use the Previous and Next buttons" +
				" to select the week to edit.";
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
			this.toolStrip.Size = new System.Drawing.Size(707, 52);
			this.toolStrip.TabIndex = 4;
			this.toolStrip.Text = "toolStrip1";
			// 
			// toolPrevious
			// 
			this.toolPrevious.Image = ((System.Drawing.Image)(resources.GetObject("toolPrevious.Image")));
			this.toolPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolPrevious.Name = "toolPrevious";
			this.toolPrevious.Size = new System.Drawing.Size(64, 49);
			this.toolPrevious.Text = "**&Previous";
			this.toolPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// toolNext
			// 
			this.toolNext.Image = ((System.Drawing.Image)(resources.GetObject("toolNext.Image")));
			this.toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolNext.Name = "toolNext";
			this.toolNext.Size = new System.Drawing.Size(46, 49);
			this.toolNext.Text = "**&Next";
			this.toolNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// OvertimeOverride
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(707, 257);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.lblPreviousNext);
			this.Controls.Add(this.groupBox8);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.groupBox7);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.lblOT2);
			this.Controls.Add(this.lblOT);
			this.Controls.Add(this.lblOverride);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OvertimeOverride";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "**Overtime Override";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OvertimeOverride_FormClosing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OvertimeOverride_HelpRequested);
			this.Load += new System.EventHandler(this.OvertimeOverride_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public DateTime SelectedDate
		{
			get { return dtSelectDate; }
			set
			{
				dtSelectDate = value;
			}
		}
		public OvertimeOverride(DateTime dtStart, DateTime dtEnd, int nTempKey, int nEmpKey )
		{
			m_dtStart = dtStart;
			m_dtEnd = dtEnd;
			m_nEmpKey = nEmpKey;
			m_nTempKey = nTempKey;
			m_dtSelectedFirstDay = dtStart;
			m_dtZero = new DateTime( 2000, 1, 1, 0, 0, 0 );
			m_nGroupId = 0;
			m_bSaved = false;

			InitializeComponent();
		}

		private void OvertimeOverride_Load(object sender, System.EventArgs e)
		{
            try
            {
                SuspendLayout();
                PelmeviaLanguageStringBuilder.GetLanguageStrings(this.Controls, "OTOVER");
                btnOK.Text = "&Save";
                Icon = WtIcons.App;
                toolNext.Image = WtImages.next;
                toolPrevious.Image = WtImages.previous;

                this.Text = "Overtime Override for: " + CyvaVik.Members.GetEmployeeName(m_nEmpKey);

                //Get the emp_key
                WtEmployee dbEmp = new WtEmployee();
                dbEmp.AddKeyField("emp_key");
                dbEmp.EmpKey = m_nEmpKey;
                if (dbEmp.Retrieve())
                {
                    m_nGroupId = (int)dbEmp.GroupId;
                }
                else
                {
                    PelmeviaLogger.Log(WtLogLevel.Error, "OT Override Failed to find the employee.");
                    MessageBox.Show("Failed to find the specified employee.", "Error");
                    Close();
                }

                SetupWtTimes();
                ClearControls();
                GetData();

                SetupNextPrevious();
                SelectDate(SelectedDate);
                ClearDirty();
                ResumeLayout();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading the overtime overrides: " + ex.Message, "Error");
                PelmeviaLogger.Log(WtLogLevel.Error, "Exception loading overtime overrides: " + ex.Message);
            }
		}

		private void SetupWtTimes()
		{
			wtOT1.IsHours = true;
			wtOT21.IsHours = true;
			wtOT2.IsHours = true;
			wtOT22.IsHours = true;
			wtOT3.IsHours = true;
			wtOT23.IsHours = true;
			wtOT4.IsHours = true;
			wtOT24.IsHours = true;
			wtOT5.IsHours = true;
			wtOT25.IsHours = true;
			wtOT6.IsHours = true;
			wtOT26.IsHours = true;
			wtOT7.IsHours = true;
			wtOT27.IsHours = true;
		}

		private void GetData()
		{
			tbDay1.Text = m_dtSelectedFirstDay.DayOfWeek + " ";
			tbDay2.Text = m_dtSelectedFirstDay.AddDays( 1 ).DayOfWeek + " ";
			tbDay3.Text = m_dtSelectedFirstDay.AddDays( 2 ).DayOfWeek + " ";
			tbDay4.Text = m_dtSelectedFirstDay.AddDays( 3 ).DayOfWeek + " ";
			tbDay5.Text = m_dtSelectedFirstDay.AddDays( 4 ).DayOfWeek + " ";
			tbDay6.Text = m_dtSelectedFirstDay.AddDays( 5 ).DayOfWeek + " ";
			tbDay7.Text = m_dtSelectedFirstDay.AddDays( 6 ).DayOfWeek + " ";

			tbDate1.Text = m_dtSelectedFirstDay.ToShortDateString();
			tbDate2.Text = m_dtSelectedFirstDay.AddDays( 1 ).ToShortDateString();
			tbDate3.Text = m_dtSelectedFirstDay.AddDays( 2 ).ToShortDateString();
			tbDate4.Text = m_dtSelectedFirstDay.AddDays( 3 ).ToShortDateString();
			tbDate5.Text = m_dtSelectedFirstDay.AddDays( 4 ).ToShortDateString();
			tbDate6.Text = m_dtSelectedFirstDay.AddDays( 5 ).ToShortDateString();
			tbDate7.Text = m_dtSelectedFirstDay.AddDays( 6 ).ToShortDateString();

			m_dbGroup = new WtGroups();
			m_dbGroup.AddKeyField( "grp_id" );
			m_dbGroup.GrpId = m_nGroupId;
			if ( !m_dbGroup.Retrieve() )
			{
				PelmeviaLogger.Log( WtLogLevel.Error, "OT Override Failed to find the group." );
				MessageBox.Show( "Failed to find the specified group.", "Error" );
				Close();
			}

			WtSqlSelect select = new WtSqlSelect();
			select.AddFromTable( "timecards" );
			select.AddSelectColumn( "tc_date" );
			select.AddSelectColumn( "tc_ot_override" );
			select.AddSelectColumn( "tc_ot2_override" );
			select.AddWhereCriteria( "tc_emp", "=", m_nTempKey );
			select.AddWhereCriteria( "tc_date", ">=", CyvaVik.Members.DateTimeToTcDate( m_dtSelectedFirstDay ), true );
			select.AddWhereCriteria( "tc_date", "<", CyvaVik.Members.DateTimeToTcDate( m_dtSelectedFirstDay.AddDays( 7 ) ), true );
			select.SetOrderBy( "tc_date" );

			WtSqlResults results = select.ExecuteSql();
			for ( int i = 0; i < results.RowCount; i++ )
			{
				string strDate = results.GetValueAsString( "tc_date", i );
				int nOTOverride = results.GetValueAsInt( "tc_ot_override", i );
				int nOT2Override = results.GetValueAsInt( "tc_ot2_override", i );

				DateTime dt = CyvaVik.Members.TcDateToDateTime( strDate );

				int nRowNum = 8;
				
				if ( dt.Date == m_dtSelectedFirstDay.Date )
				{
					nRowNum = 1;
				}
				else if ( dt.Date == m_dtSelectedFirstDay.AddDays( 1 ).Date )
				{
					nRowNum = 2;
				}
				else if ( dt.Date == m_dtSelectedFirstDay.AddDays( 2 ).Date )
				{
					nRowNum = 3;
				}
				else if ( dt.Date == m_dtSelectedFirstDay.AddDays( 3 ).Date )
				{
					nRowNum = 4;
				}
				else if ( dt.Date == m_dtSelectedFirstDay.AddDays( 4 ).Date )
				{
					nRowNum = 5;
				}
				else if ( dt.Date == m_dtSelectedFirstDay.AddDays( 5 ).Date )
				{
					nRowNum = 6;
				}
				else if ( dt.Date == m_dtSelectedFirstDay.AddDays( 6 ).Date )
				{
					nRowNum = 7;
				}

				int nGroupOTAfter = 0;
				int nGroupOT2After = 0;

				switch ( nRowNum )
				{
					case 1:
						nGroupOTAfter = ((DateTime)m_dbGroup.GrpReg1).Hour * 60 + m_dbGroup.GrpReg1.Minute;
						nGroupOT2After = ((DateTime)m_dbGroup.GrpOvt1).Hour * 60 + m_dbGroup.GrpOvt1.Minute;
						HandleOverride( nGroupOTAfter, nGroupOT2After, cbOver1, wtOT1, wtOT21, cbOT1, cbOT21, nOTOverride, nOT2Override );
						break;
					case 2:
						nGroupOTAfter = ((DateTime)m_dbGroup.GrpReg2).Hour * 60 + m_dbGroup.GrpReg2.Minute;
						nGroupOT2After = ((DateTime)m_dbGroup.GrpOvt2).Hour * 60 + m_dbGroup.GrpOvt2.Minute;
						HandleOverride( nGroupOTAfter, nGroupOT2After, cbOver2, wtOT2, wtOT22, cbOT2, cbOT22, nOTOverride, nOT2Override );
						break;
					case 3:
						nGroupOTAfter = ((DateTime)m_dbGroup.GrpReg3).Hour * 60 + m_dbGroup.GrpReg3.Minute;
						nGroupOT2After = ((DateTime)m_dbGroup.GrpOvt3).Hour * 60 + m_dbGroup.GrpOvt3.Minute;
						HandleOverride( nGroupOTAfter, nGroupOT2After, cbOver3, wtOT3, wtOT23, cbOT3, cbOT23, nOTOverride, nOT2Override );
						break;
					case 4:
						nGroupOTAfter = ((DateTime)m_dbGroup.GrpReg4).Hour * 60 + m_dbGroup.GrpReg4.Minute;
						nGroupOT2After = ((DateTime)m_dbGroup.GrpOvt4).Hour * 60 + m_dbGroup.GrpOvt4.Minute;
						HandleOverride( nGroupOTAfter, nGroupOT2After, cbOver4, wtOT4, wtOT24, cbOT4, cbOT24, nOTOverride, nOT2Override );
						break;
					case 5:
						nGroupOTAfter = ((DateTime)m_dbGroup.GrpReg5).Hour * 60 + m_dbGroup.GrpReg5.Minute;
						nGroupOT2After = ((DateTime)m_dbGroup.GrpOvt5).Hour * 60 + m_dbGroup.GrpOvt5.Minute;
						HandleOverride( nGroupOTAfter, nGroupOT2After, cbOver5, wtOT5, wtOT25, cbOT5, cbOT25, nOTOverride, nOT2Override );
						break;
					case 6:
						nGroupOTAfter = ((DateTime)m_dbGroup.GrpReg6).Hour * 60 + m_dbGroup.GrpReg6.Minute;
						nGroupOT2After = ((DateTime)m_dbGroup.GrpOvt6).Hour * 60 + m_dbGroup.GrpOvt6.Minute;
						HandleOverride( nGroupOTAfter, nGroupOT2After, cbOver6, wtOT6, wtOT26, cbOT6, cbOT26, nOTOverride, nOT2Override );
						break;
					case 7:
						nGroupOTAfter = ((DateTime)m_dbGroup.GrpReg7).Hour * 60 + m_dbGroup.GrpReg7.Minute;
						nGroupOT2After = ((DateTime)m_dbGroup.GrpOvt7).Hour * 60 + m_dbGroup.GrpOvt7.Minute;
						HandleOverride( nGroupOTAfter, nGroupOT2After, cbOver7, wtOT7, wtOT27, cbOT7, cbOT27, nOTOverride, nOT2Override );
						break;
				}
			}
		}

		private void HandleOverride (
			int nGroupOTAfter, 
			int nGroupOT2After, 
			CheckBox cbOverride, 
			WtTime wtOT,
			WtTime wtOT2,
			CheckBox cbOTAll,
			CheckBox cbOT2All,
			int nOTOverride,
			int nOT2Override)
		{
			cbOverride.Checked = false;
			cbOTAll.Checked = false;
			cbOT2All.Checked = false;
			wtOT.Enabled = false;
			wtOT2.Enabled = false;
			cbOTAll.Enabled = false;
			cbOT2All.Enabled = false;
			wtOT.ValueMinutes = nGroupOTAfter;
			wtOT2.ValueMinutes = nGroupOT2After;

			if ( nOTOverride > 0 || nOT2Override > 0 )
			{
				if ( nGroupOTAfter != nOTOverride && nOTOverride > 0 )
				{
					cbOverride.Checked = true;
					if ( nOTOverride == 9975 )
					{
						cbOTAll.Checked = true;
					}
					else
					{
						wtOT.ValueMinutes = nOTOverride;
					}
				}

				if ( nGroupOT2After != nOT2Override && nOT2Override > 0 )
				{
					cbOverride.Checked = true;
					if ( nOT2Override == 9975 )
					{
						cbOT2All.Checked = true;
					}
					else
					{
						wtOT2.ValueMinutes = nOT2Override;
					}
				}
			}
		}

		private void ClearControls()
		{
			cbOver1.Checked = false;
			cbOver2.Checked = false;
			cbOver3.Checked = false;
			cbOver4.Checked = false;
			cbOver5.Checked = false;
			cbOver6.Checked = false;
			cbOver7.Checked = false;

			wtOT1.Enabled = false;
			wtOT21.Enabled = false;
			cbOT1.Enabled = false;
			cbOT21.Enabled = false;
			cbOT1.Checked = false;
			cbOT21.Checked = false;
			wtOT1.Value = m_dtZero;
			wtOT21.Value = m_dtZero;

			wtOT2.Enabled = false;
			wtOT22.Enabled = false;
			cbOT2.Enabled = false;
			cbOT22.Enabled = false;
			cbOT2.Checked = false;
			cbOT22.Checked = false;
			wtOT2.Value = m_dtZero;
			wtOT22.Value = m_dtZero;

			wtOT3.Enabled = false;
			wtOT23.Enabled = false;
			cbOT3.Enabled = false;
			cbOT23.Enabled = false;
			cbOT3.Checked = false;
			cbOT23.Checked = false;
			wtOT3.Value = m_dtZero;
			wtOT23.Value = m_dtZero;

			wtOT4.Enabled = false;
			wtOT24.Enabled = false;
			cbOT4.Enabled = false;
			cbOT24.Enabled = false;
			cbOT4.Checked = false;
			cbOT24.Checked = false;
			wtOT4.Value = m_dtZero;
			wtOT24.Value = m_dtZero;

			wtOT5.Enabled = false;
			wtOT25.Enabled = false;
			cbOT5.Enabled = false;
			cbOT25.Enabled = false;
			cbOT5.Checked = false;
			cbOT25.Checked = false;
			wtOT5.Value = m_dtZero;
			wtOT25.Value = m_dtZero;

			wtOT6.Enabled = false;
			wtOT26.Enabled = false;
			cbOT6.Enabled = false;
			cbOT26.Enabled = false;
			cbOT6.Checked = false;
			cbOT26.Checked = false;
			wtOT6.Value = m_dtZero;
			wtOT26.Value = m_dtZero;

			wtOT7.Enabled = false;
			wtOT27.Enabled = false;
			cbOT7.Enabled = false;
			cbOT27.Enabled = false;
			cbOT7.Checked = false;
			cbOT27.Checked = false;
			wtOT7.Value = m_dtZero;
			wtOT27.Value = m_dtZero;
		}

		private void SetupNextPrevious()
		{
			lblPreviousNext.Visible = false;
			toolPrevious.Enabled = false;

			if ( m_dtStart.AddDays(6) != m_dtEnd )
			{
				toolNext.Enabled = true;
				lblPreviousNext.Visible = true;
			}
		}

		private void CheckNextPrevious()
		{
			SuspendLayout();
			toolPrevious.Enabled = false;
			toolNext.Enabled = false;

			if ( m_dtSelectedFirstDay.AddDays( 6 ) < m_dtEnd )
			{
				toolNext.Enabled = true;
			}

			if ( m_dtSelectedFirstDay > m_dtStart )
			{
				toolPrevious.Enabled = true;
			}

			ResumeLayout();
		}

		private void SelectDate( DateTime dtSelectDate )
		{
			if ( dtSelectDate > CyvaVik.Members.MinSqlDateTime && dtSelectDate.Date >= m_dtStart.Date && dtSelectDate.Date <= m_dtEnd.Date )
			{
				DateTime dtIterator = m_dtStart.Date;
				int nTotalIterations = 0;
				while(dtIterator.Date < m_dtEnd.Date)
				{
					if ( dtSelectDate.Date == dtIterator.Date ) { break; }
					nTotalIterations++;
					dtIterator = dtIterator.Date.AddDays( 1 );
				}

				int nNumIterations = nTotalIterations / 7;
				for ( int i = 0; i < nNumIterations; i++ )
				{
					btnNext_Click(null, null);
				}

				int nSelectedDay = nTotalIterations - ( nNumIterations * 7 ) + 1;
				Controls["groupBox" + nSelectedDay.ToString() ].Controls["cbOver" + nSelectedDay.ToString()].Select();
				Controls["groupBox" + nSelectedDay.ToString()].Controls["cbOver" + nSelectedDay.ToString()].Focus();
			}
		}


		#region database

		private void MakeDirty()
		{
			m_bDirty = true;
			btnOK.Enabled = true;
			btnCancel.Text = "&Cancel";
		}

		private void ClearDirty()
		{
			m_bDirty = false;
			btnOK.Enabled = false;
			btnCancel.Text = "&Done";
		}

		private int CheckDirty()
		{
			int nClearStatus = 0;

			if ( m_bDirty )
			{
				DialogResult result = MessageBox.Show( "Some of the values have changed. Do you want to save before continuing?", "Save?", MessageBoxButtons.YesNoCancel );

				if ( result == DialogResult.Yes )
				{
					if ( Save() )
					{
						nClearStatus = 0; //saved, dirty is cleared, continue.
					}
					else
					{
						nClearStatus = 1; //didnt save - cleardirty not called, i dont want to continue.
					}
				}
				else if ( result == DialogResult.Cancel )
				{
					nClearStatus = 1; //leave
				}
			}

			return nClearStatus;
		}

		private bool DoubleCheckValues()
		{
			return ValidateOneDay( wtOT1, wtOT21 )
				&& ValidateOneDay( wtOT2, wtOT22 )
				&& ValidateOneDay( wtOT3, wtOT23 )
				&& ValidateOneDay( wtOT4, wtOT24 )
				&& ValidateOneDay( wtOT5, wtOT25 )
				&& ValidateOneDay( wtOT6, wtOT26 )
				&& ValidateOneDay( wtOT7, wtOT27 );
		}

		private bool Save()
		{
			if ( !DoubleCheckValues() ) { return false; }

			System.Data.SqlClient.SqlConnection conn = null;
			System.Data.SqlClient.SqlTransaction trans = null;
			bool bReturn = true;
			try
			{
				conn = WtDbConnectionMgr.GetSqlConnection();
				trans = conn.BeginTransaction();

				WtTimecards dbTimecards = new WtTimecards();
				dbTimecards.AddKeyField( "tc_emp" );
				dbTimecards.AddKeyField( "tc_date" );

				dbTimecards.TcEmp = m_nTempKey;

				for ( int i = 0; i < 7; i++ )
				{
					dbTimecards.TcDate = CyvaVik.Members.DateTimeToTcDate( m_dtSelectedFirstDay.AddDays( i ) );
					if ( dbTimecards.Retrieve( conn, trans ) )
					{
						int nOTOverride = 0, nOT2Override = 0;
						switch ( i )
						{
							case 0:
								nOTOverride = GetNewOverride( cbOver1, cbOT1, wtOT1, m_dbGroup.GrpReg1 );
								nOT2Override = GetNewOverride( cbOver1, cbOT21, wtOT21, m_dbGroup.GrpOvt1 );
								break;
							case 1:
								nOTOverride = GetNewOverride( cbOver2, cbOT2, wtOT2, m_dbGroup.GrpReg2 );
								nOT2Override = GetNewOverride( cbOver2, cbOT22, wtOT22, m_dbGroup.GrpOvt2 );
								break;
							case 2:
								nOTOverride = GetNewOverride( cbOver3, cbOT3, wtOT3, m_dbGroup.GrpReg3 );
								nOT2Override = GetNewOverride( cbOver3, cbOT23, wtOT23, m_dbGroup.GrpOvt3 );
								break;
							case 3:
								nOTOverride = GetNewOverride( cbOver4, cbOT4, wtOT4, m_dbGroup.GrpReg4 );
								nOT2Override = GetNewOverride( cbOver4, cbOT24, wtOT24, m_dbGroup.GrpOvt4 );
								break;
							case 4:
								nOTOverride = GetNewOverride( cbOver5, cbOT5, wtOT5, m_dbGroup.GrpReg5 );
								nOT2Override = GetNewOverride( cbOver5, cbOT25, wtOT25, m_dbGroup.GrpOvt5 );
								break;
							case 5:
								nOTOverride = GetNewOverride( cbOver6, cbOT6, wtOT6, m_dbGroup.GrpReg6 );
								nOT2Override = GetNewOverride( cbOver6, cbOT26, wtOT26, m_dbGroup.GrpOvt6 );
								break;
							case 6:
								nOTOverride = GetNewOverride( cbOver7, cbOT7, wtOT7, m_dbGroup.GrpReg7 );
								nOT2Override = GetNewOverride( cbOver7, cbOT27, wtOT27, m_dbGroup.GrpOvt7 );
								break;
						}

						dbTimecards.TcOtOverride = nOTOverride;
						dbTimecards.TcOt2Override = nOT2Override;
						dbTimecards.Update( conn, trans );
					}
				}
				trans.Commit();
				ClearDirty();
				m_bSaved = true;
			}
			catch ( Exception exp )
			{
				PelmeviaLogger.Log( WtLogLevel.Error, "Exception saving the overtime override: " + exp.Message );
				bReturn = false;
				if ( trans != null )
				{
					trans.Rollback();
				}
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection( conn );
			}
		return bReturn;
		}

		private int GetNewOverride ( CheckBox cbOver, CheckBox cbAll, WtTime wtAfter, DateTime dtGroupAfter )
		{
			int nReturn = 0;

			if ( cbOver.Checked )
			{
				if ( cbAll.Checked )
				{
					nReturn = 9975;
				}
				else if ( CyvaVik.Members.ConvertDateTimeToMinutes( dtGroupAfter ) != wtAfter.ValueMinutes )
				{
					nReturn = wtAfter.ValueMinutes;
				}
			}

			return nReturn;
		}
		#endregion

		#region events
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Save();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void OvertimeOverride_FormClosing(object sender, FormClosingEventArgs e)
		{
			if ( CheckDirty() == 0 )
			{
				if ( m_bSaved )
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
				e.Cancel = true;
			}
		}

		private void btnPrevious_Click(object sender, EventArgs e)
		{
			if ( CheckDirty() == 0 )
			{
				if ( m_dtSelectedFirstDay > m_dtStart )
				{
					m_dtSelectedFirstDay = m_dtSelectedFirstDay.AddDays( -7 );
					ClearControls();
					GetData();
					CheckNextPrevious();
					ClearDirty();
				}
			}
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			if ( CheckDirty() == 0 )
			{
				if ( m_dtSelectedFirstDay.AddDays( 6 ) < m_dtEnd )
				{
					m_dtSelectedFirstDay = m_dtSelectedFirstDay.AddDays( 7 );
					ClearControls();
					GetData();
					CheckNextPrevious();
					ClearDirty();
				}
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			OvertimeOverride_HelpRequested(null, null);
		}

		private void OvertimeOverride_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			PelmeviaHelp.ShowHelpTopic(62);
		}
		#endregion

		#region checkbox events
		private void CheckChanges( 
									CheckBox cbDay, 
									CheckBox cbOT, 
									CheckBox cbOT2,
									WtTime wtOT, 
									WtTime wtOT2,
									DateTime dtGroupOTOver,
									DateTime dtGroupOT2Over)
		{
			if ( cbDay.Checked )
			{
				wtOT.Enabled = true;
				wtOT2.Enabled = true;
				cbOT.Enabled = true;
				cbOT2.Enabled = true;

				if ( cbOT.Checked )
				{
					wtOT.Enabled = false;
					cbOT2.Enabled = false;
					wtOT2.Enabled = false;
					wtOT2.Value = CyvaVik.Members.MinSqlDateTime;
					wtOT.Value = CyvaVik.Members.MinSqlDateTime;
				}
				else
				{
					cbOT2.Enabled = true;
					wtOT2.Enabled = true;
					wtOT.Value = dtGroupOTOver;
					if ( cbOT2.Checked )
					{
						wtOT2.Enabled = false;
						cbOT.Enabled = false;
						wtOT.Enabled = false;
						wtOT.Value = CyvaVik.Members.MinSqlDateTime;
						wtOT2.Value = CyvaVik.Members.MinSqlDateTime;
					}
					else
					{
						cbOT.Enabled = true;
						wtOT.Enabled = true;
						wtOT2.Value = dtGroupOT2Over;
					}
				}
			}
			else
			{
				wtOT.Enabled = false;
				wtOT2.Enabled = false;
				cbOT.Enabled = false;
				cbOT2.Enabled = false;
				cbOT.Checked = false;
				cbOT2.Checked = false;
				wtOT.Value = dtGroupOTOver;
				wtOT2.Value = dtGroupOT2Over;
			}

			MakeDirty();
		}

		private void cbOver1_CheckedChanged(object sender, EventArgs e)
		{
			CheckChanges( cbOver1, cbOT1, cbOT21, wtOT1, wtOT21, m_dbGroup.GrpReg1, m_dbGroup.GrpOvt1 );
		}

		private void cbOver2_CheckedChanged(object sender, EventArgs e)
		{
			CheckChanges( cbOver2, cbOT2, cbOT22, wtOT2, wtOT22, m_dbGroup.GrpReg2, m_dbGroup.GrpOvt2 );
		}

		private void cbOver3_CheckedChanged(object sender, EventArgs e)
		{
			CheckChanges( cbOver3, cbOT3, cbOT23, wtOT3, wtOT23, m_dbGroup.GrpReg3, m_dbGroup.GrpOvt3 );
		}

		private void cbOver4_CheckedChanged(object sender, EventArgs e)
		{
			CheckChanges( cbOver4, cbOT4, cbOT24, wtOT4, wtOT24, m_dbGroup.GrpReg4, m_dbGroup.GrpOvt4 );
		}

		private void cbOver5_CheckedChanged(object sender, EventArgs e)
		{
			CheckChanges( cbOver5, cbOT5, cbOT25, wtOT5, wtOT25, m_dbGroup.GrpReg5, m_dbGroup.GrpOvt5 );
		}

		private void cbOver6_CheckedChanged(object sender, EventArgs e)
		{
			CheckChanges( cbOver6, cbOT6, cbOT26, wtOT6, wtOT26, m_dbGroup.GrpReg6, m_dbGroup.GrpOvt6 );
		}

		private void cbOver7_CheckedChanged(object sender, EventArgs e)
		{
			CheckChanges( cbOver7, cbOT7, cbOT27, wtOT7, wtOT27, m_dbGroup.GrpReg7, m_dbGroup.GrpOvt7 );
		}
		#endregion

		#region wttime events
		private void wt_TimeChanged(object sender)
		{
			if ( sender is WtTime )
			{
				if ( ((WtTime)sender).IsModified )
				{
					MakeDirty();
				}
			}
		}

		private bool ValidateOneDay(WtTime wtOT, WtTime wtOT2)
		{
			bool bValidated = true;
			wtOT.ValueString = wtOT.Text;
			wtOT2.ValueString = wtOT2.Text;

			if ( wtOT.ValueMinutes >= wtOT2.ValueMinutes && wtOT2.ValueMinutes > 0 )
			{
				bValidated = false;
				MessageBox.Show( "Overtime After must be less than Overtime 2 After.", "Invalid Value" );
			}

			if ( wtOT.IsModified || wtOT2.IsModified )
			{
				MakeDirty();
			}

			return bValidated;
		}

		private void wtOT1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT1, wtOT21 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT21_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT1, wtOT21 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT2, wtOT22 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT22_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT2, wtOT22 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT3, wtOT23 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT23_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT3, wtOT23 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT4_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT4, wtOT24 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT24_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT4, wtOT24 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT5_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT5, wtOT25 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT25_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT5, wtOT25 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT6_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT6, wtOT26 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT26_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT6, wtOT26 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT7_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT7, wtOT27 ) )
			{
				e.Cancel = true;
			}
		}

		private void wtOT27_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if ( !ValidateOneDay( wtOT7, wtOT27 ) )
			{
				e.Cancel = true;
			}
		}
		#endregion
	}
}
