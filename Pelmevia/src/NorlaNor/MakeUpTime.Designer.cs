using Pelmevia.Generated;

namespace Pelmevia.NorlaNor
{
  public partial class MakeUpTime : System.Windows.Forms.Form
  {
    //Form overrides dispose to clean up the component list.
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

    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components = null;

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MakeUpTime));
      this.btnCancel = new System.Windows.Forms.Button();
      this.cbOut1 = new System.Windows.Forms.CheckBox();
      this.lblInfo = new System.Windows.Forms.Label();
      this.tbDate1 = new System.Windows.Forms.TextBox();
      this.gbMakup = new System.Windows.Forms.GroupBox();
      this.wtHours7 = new NorlaNor.WtTime();
      this.wtHours6 = new NorlaNor.WtTime();
      this.wtHours5 = new NorlaNor.WtTime();
      this.wtHours4 = new NorlaNor.WtTime();
      this.wtHours3 = new NorlaNor.WtTime();
      this.wtHours2 = new NorlaNor.WtTime();
      this.wtHours1 = new NorlaNor.WtTime();
      this.tbHoursIn = new System.Windows.Forms.TextBox();
      this.tbHoursOut = new System.Windows.Forms.TextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.cbIn7 = new System.Windows.Forms.CheckBox();
      this.cbOut7 = new System.Windows.Forms.CheckBox();
      this.tbDate7 = new System.Windows.Forms.TextBox();
      this.cbIn6 = new System.Windows.Forms.CheckBox();
      this.cbOut6 = new System.Windows.Forms.CheckBox();
      this.tbDate6 = new System.Windows.Forms.TextBox();
      this.cbIn5 = new System.Windows.Forms.CheckBox();
      this.cbOut5 = new System.Windows.Forms.CheckBox();
      this.tbDate5 = new System.Windows.Forms.TextBox();
      this.cbIn4 = new System.Windows.Forms.CheckBox();
      this.cbOut4 = new System.Windows.Forms.CheckBox();
      this.tbDate4 = new System.Windows.Forms.TextBox();
      this.cbIn3 = new System.Windows.Forms.CheckBox();
      this.cbOut3 = new System.Windows.Forms.CheckBox();
      this.tbDate3 = new System.Windows.Forms.TextBox();
      this.cbIn2 = new System.Windows.Forms.CheckBox();
      this.cbOut2 = new System.Windows.Forms.CheckBox();
      this.tbDate2 = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.cbIn1 = new System.Windows.Forms.CheckBox();
      this.lblDate = new System.Windows.Forms.Label();
      this.btnOK = new System.Windows.Forms.Button();
      this.btnHelp = new System.Windows.Forms.Button();
      this.lblPrevious = new System.Windows.Forms.Label();
      this.toolTip = new System.Windows.Forms.ToolTip(this.components);
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.toolPrevious = new System.Windows.Forms.ToolStripButton();
      this.toolNext = new System.Windows.Forms.ToolStripButton();
      this.gbMakup.SuspendLayout();
      this.toolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(281, 389);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 0;
      this.btnCancel.Text = "**&Exit";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // cbOut1
      // 
      this.cbOut1.AutoSize = true;
      this.cbOut1.Location = new System.Drawing.Point(174, 34);
      this.cbOut1.Name = "cbOut1";
      this.cbOut1.Size = new System.Drawing.Size(15, 14);
      this.cbOut1.TabIndex = 1;
      this.cbOut1.UseVisualStyleBackColor = true;
      this.cbOut1.CheckedChanged += new System.EventHandler(this.cbOut1_CheckedChanged);
      // 
      // lblInfo
      // 
      this.lblInfo.Location = new System.Drawing.Point(1, 52);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Size = new System.Drawing.Size(352, 42);
      this.lblInfo.TabIndex = 2;
      this.lblInfo.Text = "** Pre planned time off must be made up in the same week it was taken. Total Out " +
          "and Total Make Up must be equal before save is allowed.";
      // 
      // tbDate1
      // 
      this.tbDate1.Location = new System.Drawing.Point(6, 32);
      this.tbDate1.Name = "tbDate1";
      this.tbDate1.ReadOnly = true;
      this.tbDate1.Size = new System.Drawing.Size(154, 20);
      this.tbDate1.TabIndex = 3;
      this.tbDate1.TabStop = false;
      // 
      // gbMakup
      // 
      this.gbMakup.Controls.Add(this.wtHours7);
      this.gbMakup.Controls.Add(this.wtHours6);
      this.gbMakup.Controls.Add(this.wtHours5);
      this.gbMakup.Controls.Add(this.wtHours4);
      this.gbMakup.Controls.Add(this.wtHours3);
      this.gbMakup.Controls.Add(this.wtHours2);
      this.gbMakup.Controls.Add(this.wtHours1);
      this.gbMakup.Controls.Add(this.tbHoursIn);
      this.gbMakup.Controls.Add(this.tbHoursOut);
      this.gbMakup.Controls.Add(this.label7);
      this.gbMakup.Controls.Add(this.label6);
      this.gbMakup.Controls.Add(this.cbIn7);
      this.gbMakup.Controls.Add(this.cbOut7);
      this.gbMakup.Controls.Add(this.tbDate7);
      this.gbMakup.Controls.Add(this.cbIn6);
      this.gbMakup.Controls.Add(this.cbOut6);
      this.gbMakup.Controls.Add(this.tbDate6);
      this.gbMakup.Controls.Add(this.cbIn5);
      this.gbMakup.Controls.Add(this.cbOut5);
      this.gbMakup.Controls.Add(this.tbDate5);
      this.gbMakup.Controls.Add(this.cbIn4);
      this.gbMakup.Controls.Add(this.cbOut4);
      this.gbMakup.Controls.Add(this.tbDate4);
      this.gbMakup.Controls.Add(this.cbIn3);
      this.gbMakup.Controls.Add(this.cbOut3);
      this.gbMakup.Controls.Add(this.tbDate3);
      this.gbMakup.Controls.Add(this.cbIn2);
      this.gbMakup.Controls.Add(this.cbOut2);
      this.gbMakup.Controls.Add(this.tbDate2);
      this.gbMakup.Controls.Add(this.label4);
      this.gbMakup.Controls.Add(this.label3);
      this.gbMakup.Controls.Add(this.label2);
      this.gbMakup.Controls.Add(this.cbIn1);
      this.gbMakup.Controls.Add(this.lblDate);
      this.gbMakup.Controls.Add(this.cbOut1);
      this.gbMakup.Controls.Add(this.tbDate1);
      this.gbMakup.Location = new System.Drawing.Point(5, 97);
      this.gbMakup.Name = "gbMakup";
      this.gbMakup.Size = new System.Drawing.Size(348, 245);
      this.gbMakup.TabIndex = 4;
      this.gbMakup.TabStop = false;
      this.gbMakup.Text = "Details";
      // 
      // wtHours7
      // 
      this.wtHours7.IsHours = false;
      this.wtHours7.IsMilitary = false;
      this.wtHours7.IsModified = true;
      this.wtHours7.Location = new System.Drawing.Point(263, 188);
      this.wtHours7.MaximumSize = new System.Drawing.Size(500, 20);
      this.wtHours7.MinimumSize = new System.Drawing.Size(40, 20);
      this.wtHours7.Name = "wtHours7";
      this.wtHours7.Size = new System.Drawing.Size(81, 20);
      this.wtHours7.TabIndex = 44;
      this.wtHours7.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
      this.wtHours7.ValueMinutes = 720;
      this.wtHours7.Validating += new System.ComponentModel.CancelEventHandler(this.wtHours7_Validating);
      this.wtHours7.TimeChanged += new NorlaNor.WtTime.TimeChangedHandler(this.wtHours7_TimeChanged);
      // 
      // wtHours6
      // 
      this.wtHours6.IsHours = false;
      this.wtHours6.IsMilitary = false;
      this.wtHours6.IsModified = true;
      this.wtHours6.Location = new System.Drawing.Point(263, 162);
      this.wtHours6.MaximumSize = new System.Drawing.Size(500, 20);
      this.wtHours6.MinimumSize = new System.Drawing.Size(40, 20);
      this.wtHours6.Name = "wtHours6";
      this.wtHours6.Size = new System.Drawing.Size(81, 20);
      this.wtHours6.TabIndex = 43;
      this.wtHours6.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
      this.wtHours6.ValueMinutes = 720;
      this.wtHours6.Validating += new System.ComponentModel.CancelEventHandler(this.wtHours6_Validating);
      this.wtHours6.TimeChanged += new NorlaNor.WtTime.TimeChangedHandler(this.wtHours6_TimeChanged);
      // 
      // wtHours5
      // 
      this.wtHours5.IsHours = false;
      this.wtHours5.IsMilitary = false;
      this.wtHours5.IsModified = true;
      this.wtHours5.Location = new System.Drawing.Point(263, 136);
      this.wtHours5.MaximumSize = new System.Drawing.Size(500, 20);
      this.wtHours5.MinimumSize = new System.Drawing.Size(40, 20);
      this.wtHours5.Name = "wtHours5";
      this.wtHours5.Size = new System.Drawing.Size(81, 20);
      this.wtHours5.TabIndex = 42;
      this.wtHours5.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
      this.wtHours5.ValueMinutes = 720;
      this.wtHours5.Validating += new System.ComponentModel.CancelEventHandler(this.wtHours5_Validating);
      this.wtHours5.TimeChanged += new NorlaNor.WtTime.TimeChangedHandler(this.wtHours5_TimeChanged);
      // 
      // wtHours4
      // 
      this.wtHours4.IsHours = false;
      this.wtHours4.IsMilitary = false;
      this.wtHours4.IsModified = true;
      this.wtHours4.Location = new System.Drawing.Point(263, 110);
      this.wtHours4.MaximumSize = new System.Drawing.Size(500, 20);
      this.wtHours4.MinimumSize = new System.Drawing.Size(40, 20);
      this.wtHours4.Name = "wtHours4";
      this.wtHours4.Size = new System.Drawing.Size(81, 20);
      this.wtHours4.TabIndex = 41;
      this.wtHours4.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
      this.wtHours4.ValueMinutes = 720;
      this.wtHours4.Validating += new System.ComponentModel.CancelEventHandler(this.wtHours4_Validating);
      this.wtHours4.TimeChanged += new NorlaNor.WtTime.TimeChangedHandler(this.wtHours4_TimeChanged);
      // 
      // wtHours3
      // 
      this.wtHours3.IsHours = false;
      this.wtHours3.IsMilitary = false;
      this.wtHours3.IsModified = true;
      this.wtHours3.Location = new System.Drawing.Point(263, 84);
      this.wtHours3.MaximumSize = new System.Drawing.Size(500, 20);
      this.wtHours3.MinimumSize = new System.Drawing.Size(40, 20);
      this.wtHours3.Name = "wtHours3";
      this.wtHours3.Size = new System.Drawing.Size(81, 20);
      this.wtHours3.TabIndex = 40;
      this.wtHours3.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
      this.wtHours3.ValueMinutes = 720;
      this.wtHours3.Validating += new System.ComponentModel.CancelEventHandler(this.wtHours3_Validating);
      this.wtHours3.TimeChanged += new NorlaNor.WtTime.TimeChangedHandler(this.wtHours3_TimeChanged);
      // 
      // wtHours2
      // 
      this.wtHours2.IsHours = false;
      this.wtHours2.IsMilitary = false;
      this.wtHours2.IsModified = true;
      this.wtHours2.Location = new System.Drawing.Point(263, 58);
      this.wtHours2.MaximumSize = new System.Drawing.Size(500, 20);
      this.wtHours2.MinimumSize = new System.Drawing.Size(40, 20);
      this.wtHours2.Name = "wtHours2";
      this.wtHours2.Size = new System.Drawing.Size(81, 20);
      this.wtHours2.TabIndex = 39;
      this.wtHours2.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
      this.wtHours2.ValueMinutes = 720;
      this.wtHours2.Validating += new System.ComponentModel.CancelEventHandler(this.wtHours2_Validating);
      this.wtHours2.TimeChanged += new NorlaNor.WtTime.TimeChangedHandler(this.wtHours2_TimeChanged);
      // 
      // wtHours1
      // 
      this.wtHours1.IsHours = false;
      this.wtHours1.IsMilitary = false;
      this.wtHours1.IsModified = true;
      this.wtHours1.Location = new System.Drawing.Point(263, 32);
      this.wtHours1.MaximumSize = new System.Drawing.Size(500, 20);
      this.wtHours1.MinimumSize = new System.Drawing.Size(40, 20);
      this.wtHours1.Name = "wtHours1";
      this.wtHours1.Size = new System.Drawing.Size(81, 20);
      this.wtHours1.TabIndex = 38;
      this.wtHours1.Value = new System.DateTime(2006, 9, 11, 12, 0, 0, 0);
      this.wtHours1.ValueMinutes = 720;
      this.wtHours1.Validating += new System.ComponentModel.CancelEventHandler(this.wtHours1_Validating);
      this.wtHours1.TimeChanged += new NorlaNor.WtTime.TimeChangedHandler(this.wtHours1_TimeChanged);
      // 
      // tbHoursIn
      // 
      this.tbHoursIn.AcceptsReturn = true;
      this.tbHoursIn.Location = new System.Drawing.Point(263, 215);
      this.tbHoursIn.Name = "tbHoursIn";
      this.tbHoursIn.ReadOnly = true;
      this.tbHoursIn.Size = new System.Drawing.Size(81, 20);
      this.tbHoursIn.TabIndex = 37;
      this.tbHoursIn.TabStop = false;
      // 
      // tbHoursOut
      // 
      this.tbHoursOut.Location = new System.Drawing.Point(79, 215);
      this.tbHoursOut.Name = "tbHoursOut";
      this.tbHoursOut.ReadOnly = true;
      this.tbHoursOut.Size = new System.Drawing.Size(81, 20);
      this.tbHoursOut.TabIndex = 10;
      this.tbHoursOut.TabStop = false;
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.Location = new System.Drawing.Point(171, 220);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(89, 13);
      this.label7.TabIndex = 36;
      this.label7.Text = "**Total Made Up:";
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(9, 220);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(62, 13);
      this.label6.TabIndex = 34;
      this.label6.Text = "**Total Out:";
      // 
      // cbIn7
      // 
      this.cbIn7.AutoSize = true;
      this.cbIn7.Location = new System.Drawing.Point(225, 190);
      this.cbIn7.Name = "cbIn7";
      this.cbIn7.Size = new System.Drawing.Size(15, 14);
      this.cbIn7.TabIndex = 32;
      this.cbIn7.UseVisualStyleBackColor = true;
      this.cbIn7.CheckedChanged += new System.EventHandler(this.cbIn7_CheckedChanged);
      // 
      // cbOut7
      // 
      this.cbOut7.AutoSize = true;
      this.cbOut7.Location = new System.Drawing.Point(174, 190);
      this.cbOut7.Name = "cbOut7";
      this.cbOut7.Size = new System.Drawing.Size(15, 14);
      this.cbOut7.TabIndex = 30;
      this.cbOut7.UseVisualStyleBackColor = true;
      this.cbOut7.CheckedChanged += new System.EventHandler(this.cbOut7_CheckedChanged);
      // 
      // tbDate7
      // 
      this.tbDate7.Location = new System.Drawing.Point(6, 188);
      this.tbDate7.Name = "tbDate7";
      this.tbDate7.ReadOnly = true;
      this.tbDate7.Size = new System.Drawing.Size(154, 20);
      this.tbDate7.TabIndex = 31;
      this.tbDate7.TabStop = false;
      // 
      // cbIn6
      // 
      this.cbIn6.AutoSize = true;
      this.cbIn6.Location = new System.Drawing.Point(225, 164);
      this.cbIn6.Name = "cbIn6";
      this.cbIn6.Size = new System.Drawing.Size(15, 14);
      this.cbIn6.TabIndex = 28;
      this.cbIn6.UseVisualStyleBackColor = true;
      this.cbIn6.CheckedChanged += new System.EventHandler(this.cbIn6_CheckedChanged);
      // 
      // cbOut6
      // 
      this.cbOut6.AutoSize = true;
      this.cbOut6.Location = new System.Drawing.Point(174, 164);
      this.cbOut6.Name = "cbOut6";
      this.cbOut6.Size = new System.Drawing.Size(15, 14);
      this.cbOut6.TabIndex = 26;
      this.cbOut6.UseVisualStyleBackColor = true;
      this.cbOut6.CheckedChanged += new System.EventHandler(this.cbOut6_CheckedChanged);
      // 
      // tbDate6
      // 
      this.tbDate6.Location = new System.Drawing.Point(6, 162);
      this.tbDate6.Name = "tbDate6";
      this.tbDate6.ReadOnly = true;
      this.tbDate6.Size = new System.Drawing.Size(154, 20);
      this.tbDate6.TabIndex = 27;
      this.tbDate6.TabStop = false;
      // 
      // cbIn5
      // 
      this.cbIn5.AutoSize = true;
      this.cbIn5.Location = new System.Drawing.Point(225, 138);
      this.cbIn5.Name = "cbIn5";
      this.cbIn5.Size = new System.Drawing.Size(15, 14);
      this.cbIn5.TabIndex = 24;
      this.cbIn5.UseVisualStyleBackColor = true;
      this.cbIn5.CheckedChanged += new System.EventHandler(this.cbIn5_CheckedChanged);
      // 
      // cbOut5
      // 
      this.cbOut5.AutoSize = true;
      this.cbOut5.Location = new System.Drawing.Point(174, 138);
      this.cbOut5.Name = "cbOut5";
      this.cbOut5.Size = new System.Drawing.Size(15, 14);
      this.cbOut5.TabIndex = 22;
      this.cbOut5.UseVisualStyleBackColor = true;
      this.cbOut5.CheckedChanged += new System.EventHandler(this.cbOut5_CheckedChanged);
      // 
      // tbDate5
      // 
      this.tbDate5.Location = new System.Drawing.Point(6, 136);
      this.tbDate5.Name = "tbDate5";
      this.tbDate5.ReadOnly = true;
      this.tbDate5.Size = new System.Drawing.Size(154, 20);
      this.tbDate5.TabIndex = 23;
      this.tbDate5.TabStop = false;
      // 
      // cbIn4
      // 
      this.cbIn4.AutoSize = true;
      this.cbIn4.Location = new System.Drawing.Point(225, 112);
      this.cbIn4.Name = "cbIn4";
      this.cbIn4.Size = new System.Drawing.Size(15, 14);
      this.cbIn4.TabIndex = 20;
      this.cbIn4.UseVisualStyleBackColor = true;
      this.cbIn4.CheckedChanged += new System.EventHandler(this.cbIn4_CheckedChanged);
      // 
      // cbOut4
      // 
      this.cbOut4.AutoSize = true;
      this.cbOut4.Location = new System.Drawing.Point(174, 112);
      this.cbOut4.Name = "cbOut4";
      this.cbOut4.Size = new System.Drawing.Size(15, 14);
      this.cbOut4.TabIndex = 18;
      this.cbOut4.UseVisualStyleBackColor = true;
      this.cbOut4.CheckedChanged += new System.EventHandler(this.cbOut4_CheckedChanged);
      // 
      // tbDate4
      // 
      this.tbDate4.Location = new System.Drawing.Point(6, 110);
      this.tbDate4.Name = "tbDate4";
      this.tbDate4.ReadOnly = true;
      this.tbDate4.Size = new System.Drawing.Size(154, 20);
      this.tbDate4.TabIndex = 19;
      this.tbDate4.TabStop = false;
      // 
      // cbIn3
      // 
      this.cbIn3.AutoSize = true;
      this.cbIn3.Location = new System.Drawing.Point(225, 86);
      this.cbIn3.Name = "cbIn3";
      this.cbIn3.Size = new System.Drawing.Size(15, 14);
      this.cbIn3.TabIndex = 16;
      this.cbIn3.UseVisualStyleBackColor = true;
      this.cbIn3.CheckedChanged += new System.EventHandler(this.cbIn3_CheckedChanged);
      // 
      // cbOut3
      // 
      this.cbOut3.AutoSize = true;
      this.cbOut3.Location = new System.Drawing.Point(174, 86);
      this.cbOut3.Name = "cbOut3";
      this.cbOut3.Size = new System.Drawing.Size(15, 14);
      this.cbOut3.TabIndex = 14;
      this.cbOut3.UseVisualStyleBackColor = true;
      this.cbOut3.CheckedChanged += new System.EventHandler(this.cbOut3_CheckedChanged);
      // 
      // tbDate3
      // 
      this.tbDate3.Location = new System.Drawing.Point(6, 84);
      this.tbDate3.Name = "tbDate3";
      this.tbDate3.ReadOnly = true;
      this.tbDate3.Size = new System.Drawing.Size(154, 20);
      this.tbDate3.TabIndex = 15;
      this.tbDate3.TabStop = false;
      // 
      // cbIn2
      // 
      this.cbIn2.AutoSize = true;
      this.cbIn2.Location = new System.Drawing.Point(225, 60);
      this.cbIn2.Name = "cbIn2";
      this.cbIn2.Size = new System.Drawing.Size(15, 14);
      this.cbIn2.TabIndex = 12;
      this.cbIn2.UseVisualStyleBackColor = true;
      this.cbIn2.CheckedChanged += new System.EventHandler(this.cbIn2_CheckedChanged);
      // 
      // cbOut2
      // 
      this.cbOut2.AutoSize = true;
      this.cbOut2.Location = new System.Drawing.Point(174, 60);
      this.cbOut2.Name = "cbOut2";
      this.cbOut2.Size = new System.Drawing.Size(15, 14);
      this.cbOut2.TabIndex = 10;
      this.cbOut2.UseVisualStyleBackColor = true;
      this.cbOut2.CheckedChanged += new System.EventHandler(this.cbOut2_CheckedChanged);
      // 
      // tbDate2
      // 
      this.tbDate2.Location = new System.Drawing.Point(6, 58);
      this.tbDate2.Name = "tbDate2";
      this.tbDate2.ReadOnly = true;
      this.tbDate2.Size = new System.Drawing.Size(154, 20);
      this.tbDate2.TabIndex = 11;
      this.tbDate2.TabStop = false;
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(263, 14);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(83, 13);
      this.label4.TabIndex = 9;
      this.label4.Text = "**Hours:Minutes";
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(202, 14);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(59, 13);
      this.label3.TabIndex = 8;
      this.label3.Text = "**Make Up";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(164, 14);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(32, 13);
      this.label2.TabIndex = 7;
      this.label2.Text = "**Out";
      // 
      // cbIn1
      // 
      this.cbIn1.AutoSize = true;
      this.cbIn1.Location = new System.Drawing.Point(225, 34);
      this.cbIn1.Name = "cbIn1";
      this.cbIn1.Size = new System.Drawing.Size(15, 14);
      this.cbIn1.TabIndex = 5;
      this.cbIn1.UseVisualStyleBackColor = true;
      this.cbIn1.CheckedChanged += new System.EventHandler(this.cbIn1_CheckedChanged);
      // 
      // lblDate
      // 
      this.lblDate.AutoSize = true;
      this.lblDate.Location = new System.Drawing.Point(62, 15);
      this.lblDate.Name = "lblDate";
      this.lblDate.Size = new System.Drawing.Size(38, 13);
      this.lblDate.TabIndex = 4;
      this.lblDate.Text = "**Date";
      // 
      // btnOK
      // 
      this.btnOK.Location = new System.Drawing.Point(200, 389);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 7;
      this.btnOK.Text = "**&Save";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // btnHelp
      // 
      this.btnHelp.Location = new System.Drawing.Point(4, 389);
      this.btnHelp.Name = "btnHelp";
      this.btnHelp.Size = new System.Drawing.Size(75, 23);
      this.btnHelp.TabIndex = 8;
      this.btnHelp.Text = "**&Help (F1)";
      this.btnHelp.UseVisualStyleBackColor = true;
      this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
      // 
      // lblPrevious
      // 
      this.lblPrevious.Location = new System.Drawing.Point(5, 345);
      this.lblPrevious.Name = "lblPrevious";
      this.lblPrevious.Size = new System.Drawing.Size(348, 31);
      this.lblPrevious.TabIndex = 9;
      this.lblPrevious.Text = "** This pay period represents more than one week. Use the previous and next butto" +
          "ns to pick the week this makeup time is in.";
      // 
      // groupBox1
      // 
      this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBox1.Location = new System.Drawing.Point(5, 373);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(355, 4);
      this.groupBox1.TabIndex = 10;
      this.groupBox1.TabStop = false;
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
      this.toolStrip.Size = new System.Drawing.Size(363, 52);
      this.toolStrip.TabIndex = 11;
      this.toolStrip.Text = "toolStrip";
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
      // MakeUpTime
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(363, 418);
      this.Controls.Add(this.toolStrip);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.lblPrevious);
      this.Controls.Add(this.btnHelp);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.gbMakup);
      this.Controls.Add(this.lblInfo);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MakeUpTime";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "**Make Up Time Missed";
      this.Load += new System.EventHandler(this.MakeUpTime_Load);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MakeUpTime_FormClosing);
      this.gbMakup.ResumeLayout(false);
      this.gbMakup.PerformLayout();
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.CheckBox cbOut1;
    private System.Windows.Forms.Label lblInfo;
    private System.Windows.Forms.TextBox tbDate1;
    private System.Windows.Forms.GroupBox gbMakup;
    private System.Windows.Forms.Button btnOK;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.Label lblDate;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.CheckBox cbIn1;
    private System.Windows.Forms.Label lblPrevious;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.CheckBox cbIn7;
    private System.Windows.Forms.CheckBox cbOut7;
    private System.Windows.Forms.TextBox tbDate7;
    private System.Windows.Forms.CheckBox cbIn6;
    private System.Windows.Forms.CheckBox cbOut6;
    private System.Windows.Forms.TextBox tbDate6;
    private System.Windows.Forms.CheckBox cbIn5;
    private System.Windows.Forms.CheckBox cbOut5;
    private System.Windows.Forms.TextBox tbDate5;
    private System.Windows.Forms.CheckBox cbIn4;
    private System.Windows.Forms.CheckBox cbOut4;
    private System.Windows.Forms.TextBox tbDate4;
    private System.Windows.Forms.CheckBox cbIn3;
    private System.Windows.Forms.CheckBox cbOut3;
    private System.Windows.Forms.TextBox tbDate3;
    private System.Windows.Forms.CheckBox cbIn2;
    private System.Windows.Forms.CheckBox cbOut2;
    private System.Windows.Forms.TextBox tbDate2;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.TextBox tbHoursIn;
    private System.Windows.Forms.TextBox tbHoursOut;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.ToolStrip toolStrip;
    private System.Windows.Forms.ToolStripButton toolPrevious;
    private System.Windows.Forms.ToolStripButton toolNext;
    private WtTime wtHours7;
    private WtTime wtHours6;
    private WtTime wtHours5;
    private WtTime wtHours4;
    private WtTime wtHours3;
    private WtTime wtHours2;
    private WtTime wtHours1;
  }
}
