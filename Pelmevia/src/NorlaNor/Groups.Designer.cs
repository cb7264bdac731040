using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Janus.Windows.TimeLine;
using Janus.Windows.GridEX.EditControls;

namespace Pelmevia.NorlaNor
{
    public partial class Groups : Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(Groups));
            this.tabGroup = new System.Windows.Forms.TabControl();
            this.tabSchedule = new System.Windows.Forms.TabPage();
            this.cbReportTardyEmployees = new System.Windows.Forms.CheckBox();
            this.gbTest = new System.Windows.Forms.GroupBox();
            this.lblBoundsDay7 = new System.Windows.Forms.Label();
            this.lblBoundsDay6 = new System.Windows.Forms.Label();
            this.lblBoundsDay5 = new System.Windows.Forms.Label();
            this.lblBoundsDay4 = new System.Windows.Forms.Label();
            this.lblBoundsDay3 = new System.Windows.Forms.Label();
            this.lblBoundsDay2 = new System.Windows.Forms.Label();
            this.lblBoundsDay1 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.dtPickPunch = new System.Windows.Forms.DateTimePicker();
            this.tbDayEnd7 = new System.Windows.Forms.TextBox();
            this.tbDayEnd6 = new System.Windows.Forms.TextBox();
            this.tbDayEnd5 = new System.Windows.Forms.TextBox();
            this.tbDayEnd4 = new System.Windows.Forms.TextBox();
            this.tbDayEnd3 = new System.Windows.Forms.TextBox();
            this.tbDayEnd2 = new System.Windows.Forms.TextBox();
            this.tbDayEnd1 = new System.Windows.Forms.TextBox();
            this.tbDayStart7 = new System.Windows.Forms.TextBox();
            this.tbDayStart6 = new System.Windows.Forms.TextBox();
            this.tbDayStart5 = new System.Windows.Forms.TextBox();
            this.tbDayStart4 = new System.Windows.Forms.TextBox();
            this.tbDayStart3 = new System.Windows.Forms.TextBox();
            this.tbDayStart2 = new System.Windows.Forms.TextBox();
            this.tbDayStart1 = new System.Windows.Forms.TextBox();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.lblOvernight = new System.Windows.Forms.Label();
            this.cbInOutOnly = new System.Windows.Forms.CheckBox();
            this.lblVisualDay = new System.Windows.Forms.Label();
            this.lblVisualSchedule = new System.Windows.Forms.Label();
            this.timeLine1 = new Janus.Windows.TimeLine.TimeLine();
            this.gbOvernight = new System.Windows.Forms.GroupBox();
            this.wtOvernight = new WtTime();
            this.gbTemplate = new System.Windows.Forms.GroupBox();
            this.wtScheduleWorking7 = new System.Windows.Forms.CheckBox();
            this.wtScheduleWorking6 = new System.Windows.Forms.CheckBox();
            this.wtScheduleWorking5 = new System.Windows.Forms.CheckBox();
            this.wtScheduleWorking4 = new System.Windows.Forms.CheckBox();
            this.wtScheduleWorking3 = new System.Windows.Forms.CheckBox();
            this.wtScheduleWorking2 = new System.Windows.Forms.CheckBox();
            this.wtScheduleWorking1 = new System.Windows.Forms.CheckBox();
            this.labelWorking = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.wtScheduleOut7 = new WtTime();
            this.wtScheduleIn7 = new WtTime();
            this.wtScheduleOut6 = new WtTime();
            this.wtScheduleIn6 = new WtTime();
            this.wtScheduleOut5 = new WtTime();
            this.wtScheduleIn5 = new WtTime();
            this.wtScheduleOut4 = new WtTime();
            this.wtScheduleIn4 = new WtTime();
            this.wtScheduleOut3 = new WtTime();
            this.wtScheduleIn3 = new WtTime();
            this.wtScheduleOut2 = new WtTime();
            this.wtScheduleIn2 = new WtTime();
            this.wtScheduleOut1 = new WtTime();
            this.lblDay7 = new System.Windows.Forms.Label();
            this.lblDay6 = new System.Windows.Forms.Label();
            this.lblDay5 = new System.Windows.Forms.Label();
            this.lblDay4 = new System.Windows.Forms.Label();
            this.lblDay3 = new System.Windows.Forms.Label();
            this.lblDay2 = new System.Windows.Forms.Label();
            this.lblDay1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.wtScheduleIn1 = new WtTime();
            this.pbSchedule = new System.Windows.Forms.PictureBox();
            this.pbDay = new System.Windows.Forms.PictureBox();
            this.tabInOut = new System.Windows.Forms.TabPage();
            this.gbIn = new System.Windows.Forms.GroupBox();
            this.rbInPenalty = new System.Windows.Forms.RadioButton();
            this.rbInGrace = new System.Windows.Forms.RadioButton();
            this.cbInSchedule = new System.Windows.Forms.CheckBox();
            this.checkInShiftBuffer = new System.Windows.Forms.CheckBox();
            this.lblPrelimInfo = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.numPrelim = new System.Windows.Forms.NumericUpDown();
            this.lblPrelim = new System.Windows.Forms.Label();
            this.lblInGraceInfo = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.numInGrace = new System.Windows.Forms.NumericUpDown();
            this.numInRoundAfter = new System.Windows.Forms.NumericUpDown();
            this.numInRoundTo = new System.Windows.Forms.NumericUpDown();
            this.lblInRoundInfo = new System.Windows.Forms.Label();
            this.lblInEarlyInInfo = new System.Windows.Forms.Label();
            this.lblRoundUp = new System.Windows.Forms.Label();
            this.cbEarlyIn = new System.Windows.Forms.CheckBox();
            this.lblRoundTo = new System.Windows.Forms.Label();
            this.gbOut = new System.Windows.Forms.GroupBox();
            this.rbOutPenalty = new System.Windows.Forms.RadioButton();
            this.cbOutSchedule = new System.Windows.Forms.CheckBox();
            this.rbOutGrace = new System.Windows.Forms.RadioButton();
            this.checkOutShiftBuffer = new System.Windows.Forms.CheckBox();
            this.lblConcludeInfo = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numConclude = new System.Windows.Forms.NumericUpDown();
            this.lblConclude = new System.Windows.Forms.Label();
            this.lblOutGraceInfo = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.numOutGrace = new System.Windows.Forms.NumericUpDown();
            this.numOutRoundAfter = new System.Windows.Forms.NumericUpDown();
            this.numOutRoundTo = new System.Windows.Forms.NumericUpDown();
            this.lblOutRoundInfo = new System.Windows.Forms.Label();
            this.lblOutLateOutInfo = new System.Windows.Forms.Label();
            this.lblOutAfter = new System.Windows.Forms.Label();
            this.cbLateOut = new System.Windows.Forms.CheckBox();
            this.lblOutRoundTo = new System.Windows.Forms.Label();
            this.tabBreaks = new System.Windows.Forms.TabPage();
            this.gbRounding = new System.Windows.Forms.GroupBox();
            this.numBreakRoundAfter = new System.Windows.Forms.NumericUpDown();
            this.numBreakRoundTo = new System.Windows.Forms.NumericUpDown();
            this.lblBreakRoundInfo = new System.Windows.Forms.Label();
            this.lblBreakRoundAfter = new System.Windows.Forms.Label();
            this.lblBreakRoundTo = new System.Windows.Forms.Label();
            this.cbBreak1 = new System.Windows.Forms.CheckBox();
            this.cbBreak2 = new System.Windows.Forms.CheckBox();
            this.gbBreak1 = new System.Windows.Forms.GroupBox();
            this.lblB1TypeInfo = new System.Windows.Forms.Label();
            this.wtTimeB1Duration = new WtTime();
            this.cbB1Auto = new System.Windows.Forms.CheckBox();
            this.gbB1Eligibility = new System.Windows.Forms.GroupBox();
            this.wtTimeB1Required = new WtTime();
            this.lblB1EligTimeUnits = new System.Windows.Forms.Label();
            this.rbB1Daily = new System.Windows.Forms.RadioButton();
            this.rbB1Prior = new System.Windows.Forms.RadioButton();
            this.lblB1EligTime = new System.Windows.Forms.Label();
            this.lblB1Durration = new System.Windows.Forms.Label();
            this.cbB1Type = new System.Windows.Forms.ComboBox();
            this.lblB1Type = new System.Windows.Forms.Label();
            this.gbBreak2 = new System.Windows.Forms.GroupBox();
            this.lblB2TypeInfo = new System.Windows.Forms.Label();
            this.wtTimeB2Duration = new WtTime();
            this.cbB2Auto = new System.Windows.Forms.CheckBox();
            this.gbB2Eligibility = new System.Windows.Forms.GroupBox();
            this.wtTimeB2Required = new WtTime();
            this.lblB2EligTimeUnits = new System.Windows.Forms.Label();
            this.rbB2Daily = new System.Windows.Forms.RadioButton();
            this.rbB2Prior = new System.Windows.Forms.RadioButton();
            this.lblB2EligTime = new System.Windows.Forms.Label();
            this.lblB2Duration = new System.Windows.Forms.Label();
            this.cbB2Type = new System.Windows.Forms.ComboBox();
            this.lblB2Type = new System.Windows.Forms.Label();
            this.tabMeals = new System.Windows.Forms.TabPage();
            this.cbMeal2 = new System.Windows.Forms.CheckBox();
            this.gbMealRounding = new System.Windows.Forms.GroupBox();
            this.numMealRoundAfter = new System.Windows.Forms.NumericUpDown();
            this.numMealRoundTo = new System.Windows.Forms.NumericUpDown();
            this.lblMealRoundInfo = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.gbMeal2 = new System.Windows.Forms.GroupBox();
            this.lblM2TypeInfo = new System.Windows.Forms.Label();
            this.wtTimeM2Duration = new WtTime();
            this.cbM2Auto = new System.Windows.Forms.CheckBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.wtTimeM2Required = new WtTime();
            this.label22 = new System.Windows.Forms.Label();
            this.rbM2Daily = new System.Windows.Forms.RadioButton();
            this.rbM2Prior = new System.Windows.Forms.RadioButton();
            this.lblM2TimeRequired = new System.Windows.Forms.Label();
            this.lblM2Duration = new System.Windows.Forms.Label();
            this.cbM2Type = new System.Windows.Forms.ComboBox();
            this.lblM2Type = new System.Windows.Forms.Label();
            this.cbMeal1 = new System.Windows.Forms.CheckBox();
            this.gbMeal1 = new System.Windows.Forms.GroupBox();
            this.lblM1TypeInfo = new System.Windows.Forms.Label();
            this.wtTimeM1Duration = new WtTime();
            this.cbM1Auto = new System.Windows.Forms.CheckBox();
            this.gbM1Eligible = new System.Windows.Forms.GroupBox();
            this.wtTimeM1Required = new WtTime();
            this.label18 = new System.Windows.Forms.Label();
            this.rbM1Daily = new System.Windows.Forms.RadioButton();
            this.rbM1Prior = new System.Windows.Forms.RadioButton();
            this.lblM1TimeRequired = new System.Windows.Forms.Label();
            this.lblM1Duration = new System.Windows.Forms.Label();
            this.cbM1Type = new System.Windows.Forms.ComboBox();
            this.lblM1Type = new System.Windows.Forms.Label();
            this.tabOvertime = new System.Windows.Forms.TabPage();
            this.gbRegularHours = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.cbPayrollCode = new System.Windows.Forms.ComboBox();
            this.gbOT2After = new System.Windows.Forms.GroupBox();
            this.wtTimeOT2Day7 = new WtTime();
            this.wtTimeOT2Day6 = new WtTime();
            this.wtTimeOT2Day5 = new WtTime();
            this.wtTimeOT2Day4 = new WtTime();
            this.wtTimeOT2Day3 = new WtTime();
            this.wtTimeOT2Day2 = new WtTime();
            this.wtTimeOT2Day1 = new WtTime();
            this.cbOT2OverDay7 = new System.Windows.Forms.ComboBox();
            this.cbOT2OverDay6 = new System.Windows.Forms.ComboBox();
            this.cbOT2OverDay5 = new System.Windows.Forms.ComboBox();
            this.cbOT2OverDay4 = new System.Windows.Forms.ComboBox();
            this.cbOT2OverDay3 = new System.Windows.Forms.ComboBox();
            this.cbOT2OverDay2 = new System.Windows.Forms.ComboBox();
            this.cbOT2OverDay1 = new System.Windows.Forms.ComboBox();
            this.gbOTDay = new System.Windows.Forms.GroupBox();
            this.lblOTDay7 = new System.Windows.Forms.Label();
            this.lblOTDay6 = new System.Windows.Forms.Label();
            this.lblOTDay5 = new System.Windows.Forms.Label();
            this.lblOTDay4 = new System.Windows.Forms.Label();
            this.lblOTDay3 = new System.Windows.Forms.Label();
            this.lblOTDay2 = new System.Windows.Forms.Label();
            this.lblOTDay1 = new System.Windows.Forms.Label();
            this.gbOTOptions = new System.Windows.Forms.GroupBox();
            this.cbOTOptionCalifornia = new System.Windows.Forms.CheckBox();
            this.cbOTOptionsExportScheduleOnly = new System.Windows.Forms.CheckBox();
            this.gbOTDefault = new System.Windows.Forms.GroupBox();
            this.rbOTAnd = new System.Windows.Forms.RadioButton();
            this.rbOTNone = new System.Windows.Forms.RadioButton();
            this.rbOTBest = new System.Windows.Forms.RadioButton();
            this.rbOTWeekly = new System.Windows.Forms.RadioButton();
            this.rbOTDaily = new System.Windows.Forms.RadioButton();
            this.gbOTAfter = new System.Windows.Forms.GroupBox();
            this.wtTimeOTDay7 = new WtTime();
            this.wtTimeOTDay6 = new WtTime();
            this.wtTimeOTDay5 = new WtTime();
            this.wtTimeOTDay4 = new WtTime();
            this.wtTimeOTDay3 = new WtTime();
            this.wtTimeOTDay2 = new WtTime();
            this.wtTimeOTDay1 = new WtTime();
            this.cbOTOverDay7 = new System.Windows.Forms.ComboBox();
            this.cbOTOverDay6 = new System.Windows.Forms.ComboBox();
            this.cbOTOverDay5 = new System.Windows.Forms.ComboBox();
            this.cbOTOverDay4 = new System.Windows.Forms.ComboBox();
            this.cbOTOverDay3 = new System.Windows.Forms.ComboBox();
            this.cbOTOverDay2 = new System.Windows.Forms.ComboBox();
            this.cbOTOverDay1 = new System.Windows.Forms.ComboBox();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.lblOTDaysReq = new System.Windows.Forms.Label();
            this.lblOTWeeklyTotal = new System.Windows.Forms.Label();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.lblOTPayrollCode = new System.Windows.Forms.Label();
            this.lblOTPayFactor = new System.Windows.Forms.Label();
            this.gbOTTotal = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.numOTDaysRequired = new System.Windows.Forms.NumericUpDown();
            this.numOTTotal = new System.Windows.Forms.NumericUpDown();
            this.gbOTPayroll = new System.Windows.Forms.GroupBox();
            this.jnumOTPayFactor = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.cbOTPayrollCode = new System.Windows.Forms.ComboBox();
            this.gbOT2Total = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.numOT2DaysRequired = new System.Windows.Forms.NumericUpDown();
            this.numOT2Total = new System.Windows.Forms.NumericUpDown();
            this.gbOT2Payroll = new System.Windows.Forms.GroupBox();
            this.jnumOT2PayFactor = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.cbOT2PayrollCode = new System.Windows.Forms.ComboBox();
            this.tbGroupName = new System.Windows.Forms.TextBox();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.numPrior = new System.Windows.Forms.NumericUpDown();
            this.cbPrior = new System.Windows.Forms.CheckBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.gbGroupName = new System.Windows.Forms.GroupBox();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolNext = new System.Windows.Forms.ToolStripSplitButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tabGroup.SuspendLayout();
            this.tabSchedule.SuspendLayout();
            this.gbTest.SuspendLayout();
            this.groupBox21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeLine1)).BeginInit();
            this.gbOvernight.SuspendLayout();
            this.gbTemplate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSchedule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDay)).BeginInit();
            this.tabInOut.SuspendLayout();
            this.gbIn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPrelim)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInGrace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInRoundAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInRoundTo)).BeginInit();
            this.gbOut.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConclude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutGrace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutRoundAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutRoundTo)).BeginInit();
            this.tabBreaks.SuspendLayout();
            this.gbRounding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBreakRoundAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBreakRoundTo)).BeginInit();
            this.gbBreak1.SuspendLayout();
            this.gbB1Eligibility.SuspendLayout();
            this.gbBreak2.SuspendLayout();
            this.gbB2Eligibility.SuspendLayout();
            this.tabMeals.SuspendLayout();
            this.gbMealRounding.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMealRoundAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMealRoundTo)).BeginInit();
            this.gbMeal2.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.gbMeal1.SuspendLayout();
            this.gbM1Eligible.SuspendLayout();
            this.tabOvertime.SuspendLayout();
            this.gbRegularHours.SuspendLayout();
            this.gbOT2After.SuspendLayout();
            this.gbOTDay.SuspendLayout();
            this.gbOTOptions.SuspendLayout();
            this.gbOTDefault.SuspendLayout();
            this.gbOTAfter.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.gbOTTotal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOTDaysRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOTTotal)).BeginInit();
            this.gbOTPayroll.SuspendLayout();
            this.gbOT2Total.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOT2DaysRequired)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOT2Total)).BeginInit();
            this.gbOT2Payroll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPrior)).BeginInit();
            this.gbGroupName.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabGroup
            // 
            this.tabGroup.Controls.Add(this.tabSchedule);
            this.tabGroup.Controls.Add(this.tabInOut);
            this.tabGroup.Controls.Add(this.tabBreaks);
            this.tabGroup.Controls.Add(this.tabMeals);
            this.tabGroup.Controls.Add(this.tabOvertime);
            this.tabGroup.Location = new System.Drawing.Point(7, 98);
            this.tabGroup.Name = "tabGroup";
            this.tabGroup.SelectedIndex = 0;
            this.tabGroup.Size = new System.Drawing.Size(668, 422);
            this.tabGroup.TabIndex = 0;
            // 
            // tabSchedule
            // 
            this.tabSchedule.Controls.Add(this.cbReportTardyEmployees);
            this.tabSchedule.Controls.Add(this.gbTest);
            this.tabSchedule.Controls.Add(this.groupBox21);
            this.tabSchedule.Controls.Add(this.lblVisualDay);
            this.tabSchedule.Controls.Add(this.lblVisualSchedule);
            this.tabSchedule.Controls.Add(this.timeLine1);
            this.tabSchedule.Controls.Add(this.gbOvernight);
            this.tabSchedule.Controls.Add(this.gbTemplate);
            this.tabSchedule.Controls.Add(this.pbSchedule);
            this.tabSchedule.Controls.Add(this.pbDay);
            this.tabSchedule.Location = new System.Drawing.Point(4, 22);
            this.tabSchedule.Name = "tabSchedule";
            this.tabSchedule.Size = new System.Drawing.Size(660, 396);
            this.tabSchedule.TabIndex = 0;
            this.tabSchedule.Text = "Schedule";
            this.tabSchedule.UseVisualStyleBackColor = true;
            // 
            // cbReportTardyEmployees
            // 
            this.cbReportTardyEmployees.AutoSize = true;
            this.cbReportTardyEmployees.Location = new System.Drawing.Point(8, 260);
            this.cbReportTardyEmployees.Name = "cbReportTardyEmployees";
            this.cbReportTardyEmployees.Size = new System.Drawing.Size(234, 17);
            this.cbReportTardyEmployees.TabIndex = 32;
            this.cbReportTardyEmployees.Text = "**Report Tardies for employees in the group.";
            this.cbReportTardyEmployees.UseVisualStyleBackColor = true;
            this.cbReportTardyEmployees.CheckedChanged += new System.EventHandler(this.cbReportTardyEmployees_CheckedChanged);
            // 
            // gbTest
            // 
            this.gbTest.Controls.Add(this.lblBoundsDay7);
            this.gbTest.Controls.Add(this.lblBoundsDay6);
            this.gbTest.Controls.Add(this.lblBoundsDay5);
            this.gbTest.Controls.Add(this.lblBoundsDay4);
            this.gbTest.Controls.Add(this.lblBoundsDay3);
            this.gbTest.Controls.Add(this.lblBoundsDay2);
            this.gbTest.Controls.Add(this.lblBoundsDay1);
            this.gbTest.Controls.Add(this.label25);
            this.gbTest.Controls.Add(this.label24);
            this.gbTest.Controls.Add(this.label23);
            this.gbTest.Controls.Add(this.label21);
            this.gbTest.Controls.Add(this.button1);
            this.gbTest.Controls.Add(this.dtPickPunch);
            this.gbTest.Controls.Add(this.tbDayEnd7);
            this.gbTest.Controls.Add(this.tbDayEnd6);
            this.gbTest.Controls.Add(this.tbDayEnd5);
            this.gbTest.Controls.Add(this.tbDayEnd4);
            this.gbTest.Controls.Add(this.tbDayEnd3);
            this.gbTest.Controls.Add(this.tbDayEnd2);
            this.gbTest.Controls.Add(this.tbDayEnd1);
            this.gbTest.Controls.Add(this.tbDayStart7);
            this.gbTest.Controls.Add(this.tbDayStart6);
            this.gbTest.Controls.Add(this.tbDayStart5);
            this.gbTest.Controls.Add(this.tbDayStart4);
            this.gbTest.Controls.Add(this.tbDayStart3);
            this.gbTest.Controls.Add(this.tbDayStart2);
            this.gbTest.Controls.Add(this.tbDayStart1);
            this.gbTest.Location = new System.Drawing.Point(294, 8);
            this.gbTest.Name = "gbTest";
            this.gbTest.Size = new System.Drawing.Size(363, 246);
            this.gbTest.TabIndex = 31;
            this.gbTest.TabStop = false;
            this.gbTest.Text = "Weekly Day Bounds";
            // 
            // lblBoundsDay7
            // 
            this.lblBoundsDay7.Location = new System.Drawing.Point(321, 221);
            this.lblBoundsDay7.Name = "lblBoundsDay7";
            this.lblBoundsDay7.Size = new System.Drawing.Size(36, 17);
            this.lblBoundsDay7.TabIndex = 26;
            this.lblBoundsDay7.Text = "Mon";
            // 
            // lblBoundsDay6
            // 
            this.lblBoundsDay6.Location = new System.Drawing.Point(321, 199);
            this.lblBoundsDay6.Name = "lblBoundsDay6";
            this.lblBoundsDay6.Size = new System.Drawing.Size(36, 17);
            this.lblBoundsDay6.TabIndex = 25;
            this.lblBoundsDay6.Text = "Mon";
            // 
            // lblBoundsDay5
            // 
            this.lblBoundsDay5.Location = new System.Drawing.Point(321, 177);
            this.lblBoundsDay5.Name = "lblBoundsDay5";
            this.lblBoundsDay5.Size = new System.Drawing.Size(36, 17);
            this.lblBoundsDay5.TabIndex = 24;
            this.lblBoundsDay5.Text = "Mon";
            // 
            // lblBoundsDay4
            // 
            this.lblBoundsDay4.Location = new System.Drawing.Point(321, 156);
            this.lblBoundsDay4.Name = "lblBoundsDay4";
            this.lblBoundsDay4.Size = new System.Drawing.Size(36, 17);
            this.lblBoundsDay4.TabIndex = 23;
            this.lblBoundsDay4.Text = "Mon";
            // 
            // lblBoundsDay3
            // 
            this.lblBoundsDay3.Location = new System.Drawing.Point(321, 134);
            this.lblBoundsDay3.Name = "lblBoundsDay3";
            this.lblBoundsDay3.Size = new System.Drawing.Size(36, 17);
            this.lblBoundsDay3.TabIndex = 22;
            this.lblBoundsDay3.Text = "Mon";
            // 
            // lblBoundsDay2
            // 
            this.lblBoundsDay2.Location = new System.Drawing.Point(321, 114);
            this.lblBoundsDay2.Name = "lblBoundsDay2";
            this.lblBoundsDay2.Size = new System.Drawing.Size(36, 17);
            this.lblBoundsDay2.TabIndex = 21;
            this.lblBoundsDay2.Text = "Mon";
            // 
            // lblBoundsDay1
            // 
            this.lblBoundsDay1.Location = new System.Drawing.Point(322, 93);
            this.lblBoundsDay1.Name = "lblBoundsDay1";
            this.lblBoundsDay1.Size = new System.Drawing.Size(36, 17);
            this.lblBoundsDay1.TabIndex = 20;
            this.lblBoundsDay1.Text = "Mon";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(270, 72);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(82, 13);
            this.label25.TabIndex = 19;
            this.label25.Text = "Will show up on";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(166, 72);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(20, 13);
            this.label24.TabIndex = 18;
            this.label24.Text = "To";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 72);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(72, 13);
            this.label23.TabIndex = 17;
            this.label23.Text = "Punches from";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(6, 16);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(312, 28);
            this.label21.TabIndex = 16;
            this.label21.Text = "To see how your schedule will be applied to any given week, pick a day and press " +
                "the Calculate button.";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(169, 46);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 15;
            this.button1.Text = "Calculate";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dtPickPunch
            // 
            this.dtPickPunch.CustomFormat = "";
            this.dtPickPunch.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtPickPunch.Location = new System.Drawing.Point(6, 47);
            this.dtPickPunch.Name = "dtPickPunch";
            this.dtPickPunch.Size = new System.Drawing.Size(152, 20);
            this.dtPickPunch.TabIndex = 14;
            // 
            // tbDayEnd7
            // 
            this.tbDayEnd7.Location = new System.Drawing.Point(164, 218);
            this.tbDayEnd7.Name = "tbDayEnd7";
            this.tbDayEnd7.ReadOnly = true;
            this.tbDayEnd7.Size = new System.Drawing.Size(152, 20);
            this.tbDayEnd7.TabIndex = 13;
            // 
            // tbDayEnd6
            // 
            this.tbDayEnd6.Location = new System.Drawing.Point(164, 196);
            this.tbDayEnd6.Name = "tbDayEnd6";
            this.tbDayEnd6.ReadOnly = true;
            this.tbDayEnd6.Size = new System.Drawing.Size(152, 20);
            this.tbDayEnd6.TabIndex = 12;
            // 
            // tbDayEnd5
            // 
            this.tbDayEnd5.Location = new System.Drawing.Point(164, 174);
            this.tbDayEnd5.Name = "tbDayEnd5";
            this.tbDayEnd5.ReadOnly = true;
            this.tbDayEnd5.Size = new System.Drawing.Size(152, 20);
            this.tbDayEnd5.TabIndex = 11;
            // 
            // tbDayEnd4
            // 
            this.tbDayEnd4.AcceptsReturn = true;
            this.tbDayEnd4.Location = new System.Drawing.Point(164, 153);
            this.tbDayEnd4.Name = "tbDayEnd4";
            this.tbDayEnd4.ReadOnly = true;
            this.tbDayEnd4.Size = new System.Drawing.Size(152, 20);
            this.tbDayEnd4.TabIndex = 10;
            // 
            // tbDayEnd3
            // 
            this.tbDayEnd3.AcceptsReturn = true;
            this.tbDayEnd3.Location = new System.Drawing.Point(164, 132);
            this.tbDayEnd3.Name = "tbDayEnd3";
            this.tbDayEnd3.ReadOnly = true;
            this.tbDayEnd3.Size = new System.Drawing.Size(152, 20);
            this.tbDayEnd3.TabIndex = 9;
            // 
            // tbDayEnd2
            // 
            this.tbDayEnd2.Location = new System.Drawing.Point(164, 111);
            this.tbDayEnd2.Name = "tbDayEnd2";
            this.tbDayEnd2.ReadOnly = true;
            this.tbDayEnd2.Size = new System.Drawing.Size(152, 20);
            this.tbDayEnd2.TabIndex = 8;
            // 
            // tbDayEnd1
            // 
            this.tbDayEnd1.Location = new System.Drawing.Point(164, 90);
            this.tbDayEnd1.Name = "tbDayEnd1";
            this.tbDayEnd1.ReadOnly = true;
            this.tbDayEnd1.Size = new System.Drawing.Size(152, 20);
            this.tbDayEnd1.TabIndex = 7;
            // 
            // tbDayStart7
            // 
            this.tbDayStart7.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.tbDayStart7.Location = new System.Drawing.Point(6, 218);
            this.tbDayStart7.Name = "tbDayStart7";
            this.tbDayStart7.ReadOnly = true;
            this.tbDayStart7.Size = new System.Drawing.Size(152, 20);
            this.tbDayStart7.TabIndex = 6;
            // 
            // tbDayStart6
            // 
            this.tbDayStart6.Location = new System.Drawing.Point(6, 196);
            this.tbDayStart6.Name = "tbDayStart6";
            this.tbDayStart6.ReadOnly = true;
            this.tbDayStart6.Size = new System.Drawing.Size(152, 20);
            this.tbDayStart6.TabIndex = 5;
            // 
            // tbDayStart5
            // 
            this.tbDayStart5.AcceptsReturn = true;
            this.tbDayStart5.Location = new System.Drawing.Point(6, 174);
            this.tbDayStart5.Name = "tbDayStart5";
            this.tbDayStart5.ReadOnly = true;
            this.tbDayStart5.Size = new System.Drawing.Size(152, 20);
            this.tbDayStart5.TabIndex = 4;
            // 
            // tbDayStart4
            // 
            this.tbDayStart4.Location = new System.Drawing.Point(6, 153);
            this.tbDayStart4.Name = "tbDayStart4";
            this.tbDayStart4.ReadOnly = true;
            this.tbDayStart4.Size = new System.Drawing.Size(152, 20);
            this.tbDayStart4.TabIndex = 3;
            // 
            // tbDayStart3
            // 
            this.tbDayStart3.Location = new System.Drawing.Point(6, 132);
            this.tbDayStart3.Name = "tbDayStart3";
            this.tbDayStart3.ReadOnly = true;
            this.tbDayStart3.Size = new System.Drawing.Size(152, 20);
            this.tbDayStart3.TabIndex = 2;
            // 
            // tbDayStart2
            // 
            this.tbDayStart2.Location = new System.Drawing.Point(6, 111);
            this.tbDayStart2.Name = "tbDayStart2";
            this.tbDayStart2.ReadOnly = true;
            this.tbDayStart2.Size = new System.Drawing.Size(152, 20);
            this.tbDayStart2.TabIndex = 1;
            // 
            // tbDayStart1
            // 
            this.tbDayStart1.Location = new System.Drawing.Point(6, 90);
            this.tbDayStart1.Name = "tbDayStart1";
            this.tbDayStart1.ReadOnly = true;
            this.tbDayStart1.Size = new System.Drawing.Size(152, 20);
            this.tbDayStart1.TabIndex = 0;
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.lblOvernight);
            this.groupBox21.Controls.Add(this.cbInOutOnly);
            this.groupBox21.Location = new System.Drawing.Point(420, 266);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(226, 153);
            this.groupBox21.TabIndex = 28;
            this.groupBox21.TabStop = false;
            this.groupBox21.Text = "**No Schedule";
            this.groupBox21.Visible = false;
            // 
            // lblOvernight
            // 
            this.lblOvernight.Location = new System.Drawing.Point(6, 16);
            this.lblOvernight.Name = "lblOvernight";
            this.lblOvernight.Size = new System.Drawing.Size(214, 99);
            this.lblOvernight.TabIndex = 0;
            this.lblOvernight.Text = resources.GetString("lblOvernight.Text");
            // 
            // cbInOutOnly
            // 
            this.cbInOutOnly.AutoSize = true;
            this.cbInOutOnly.Location = new System.Drawing.Point(77, 114);
            this.cbInOutOnly.Name = "cbInOutOnly";
            this.cbInOutOnly.Size = new System.Drawing.Size(89, 17);
            this.cbInOutOnly.TabIndex = 27;
            this.cbInOutOnly.Text = "**In/Out Only";
            this.cbInOutOnly.UseVisualStyleBackColor = true;
            this.cbInOutOnly.CheckedChanged += new System.EventHandler(this.cbInOutOnly_CheckedChanged);
            // 
            // lblVisualDay
            // 
            this.lblVisualDay.Location = new System.Drawing.Point(14, 330);
            this.lblVisualDay.Name = "lblVisualDay";
            this.lblVisualDay.Size = new System.Drawing.Size(524, 27);
            this.lblVisualDay.TabIndex = 10;
            this.lblVisualDay.Text = "**The bottom bar indicates the minimum and maximum times that will be considered " +
                "part of ";
            // 
            // lblVisualSchedule
            // 
            this.lblVisualSchedule.AutoSize = true;
            this.lblVisualSchedule.Location = new System.Drawing.Point(14, 260);
            this.lblVisualSchedule.Name = "lblVisualSchedule";
            this.lblVisualSchedule.Size = new System.Drawing.Size(197, 13);
            this.lblVisualSchedule.TabIndex = 8;
            this.lblVisualSchedule.Text = "**The top bar indicates the schedule for ";
            // 
            // timeLine1
            // 
            this.timeLine1.BottomTier.Interval = Janus.Windows.TimeLine.TimeLineInterval.ShiftBlock;
            this.timeLine1.DropDownCalendar.Name = "";
            this.timeLine1.FirstDate = new System.DateTime(2006, 8, 17, 0, 0, 0, 0);
            this.timeLine1.HorizontalScrollBar = Janus.Windows.TimeLine.HorizontalScrollBar.None;
            this.timeLine1.IntervalSize = 60;
            this.timeLine1.Location = new System.Drawing.Point(1, 285);
            this.timeLine1.MiddleTier.Interval = Janus.Windows.TimeLine.TimeLineInterval.ShiftBlock;
            this.timeLine1.Name = "timeLine1";
            this.timeLine1.Size = new System.Drawing.Size(593, 30);
            this.timeLine1.TabIndex = 6;
            this.timeLine1.Text = "timeLine1";
            this.timeLine1.TimescaleTiers = Janus.Windows.TimeLine.TimescaleTiers.TwoTiers;
            this.timeLine1.TooltipFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timeLine1.TopTier.Interval = Janus.Windows.TimeLine.TimeLineInterval.Shift;
            // 
            // gbOvernight
            // 
            this.gbOvernight.Controls.Add(this.wtOvernight);
            this.gbOvernight.Location = new System.Drawing.Point(526, 44);
            this.gbOvernight.Name = "gbOvernight";
            this.gbOvernight.Size = new System.Drawing.Size(126, 59);
            this.gbOvernight.TabIndex = 5;
            this.gbOvernight.TabStop = false;
            this.gbOvernight.Text = "**Overnight Shift";
            this.gbOvernight.Visible = false;
            // 
            // wtOvernight
            // 
            this.wtOvernight.IsHours = false;
            this.wtOvernight.IsMilitary = false;
            this.wtOvernight.IsModified = true;
            this.wtOvernight.Location = new System.Drawing.Point(6, 23);
            this.wtOvernight.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtOvernight.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtOvernight.Name = "wtOvernight";
            this.wtOvernight.Size = new System.Drawing.Size(87, 20);
            this.wtOvernight.TabIndex = 26;
            this.wtOvernight.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtOvernight.ValueMinutes = 720;
            // 
            // gbTemplate
            // 
            this.gbTemplate.Controls.Add(this.wtScheduleWorking7);
            this.gbTemplate.Controls.Add(this.wtScheduleWorking6);
            this.gbTemplate.Controls.Add(this.wtScheduleWorking5);
            this.gbTemplate.Controls.Add(this.wtScheduleWorking4);
            this.gbTemplate.Controls.Add(this.wtScheduleWorking3);
            this.gbTemplate.Controls.Add(this.wtScheduleWorking2);
            this.gbTemplate.Controls.Add(this.wtScheduleWorking1);
            this.gbTemplate.Controls.Add(this.labelWorking);
            this.gbTemplate.Controls.Add(this.label1);
            this.gbTemplate.Controls.Add(this.wtScheduleOut7);
            this.gbTemplate.Controls.Add(this.wtScheduleIn7);
            this.gbTemplate.Controls.Add(this.wtScheduleOut6);
            this.gbTemplate.Controls.Add(this.wtScheduleIn6);
            this.gbTemplate.Controls.Add(this.wtScheduleOut5);
            this.gbTemplate.Controls.Add(this.wtScheduleIn5);
            this.gbTemplate.Controls.Add(this.wtScheduleOut4);
            this.gbTemplate.Controls.Add(this.wtScheduleIn4);
            this.gbTemplate.Controls.Add(this.wtScheduleOut3);
            this.gbTemplate.Controls.Add(this.wtScheduleIn3);
            this.gbTemplate.Controls.Add(this.wtScheduleOut2);
            this.gbTemplate.Controls.Add(this.wtScheduleIn2);
            this.gbTemplate.Controls.Add(this.wtScheduleOut1);
            this.gbTemplate.Controls.Add(this.lblDay7);
            this.gbTemplate.Controls.Add(this.lblDay6);
            this.gbTemplate.Controls.Add(this.lblDay5);
            this.gbTemplate.Controls.Add(this.lblDay4);
            this.gbTemplate.Controls.Add(this.lblDay3);
            this.gbTemplate.Controls.Add(this.lblDay2);
            this.gbTemplate.Controls.Add(this.lblDay1);
            this.gbTemplate.Controls.Add(this.label5);
            this.gbTemplate.Controls.Add(this.label4);
            this.gbTemplate.Controls.Add(this.label3);
            this.gbTemplate.Controls.Add(this.wtScheduleIn1);
            this.gbTemplate.Location = new System.Drawing.Point(8, 8);
            this.gbTemplate.Name = "gbTemplate";
            this.gbTemplate.Size = new System.Drawing.Size(280, 246);
            this.gbTemplate.TabIndex = 0;
            this.gbTemplate.TabStop = false;
            this.gbTemplate.Text = "**Schedule";
            // 
            // wtScheduleWorking7
            // 
            this.wtScheduleWorking7.AutoSize = true;
            this.wtScheduleWorking7.Location = new System.Drawing.Point(247, 223);
            this.wtScheduleWorking7.Name = "wtScheduleWorking7";
            this.wtScheduleWorking7.Size = new System.Drawing.Size(15, 14);
            this.wtScheduleWorking7.TabIndex = 33;
            this.wtScheduleWorking7.UseVisualStyleBackColor = true;
            this.wtScheduleWorking7.CheckedChanged += new System.EventHandler(this.wtScheduleWorking_CheckedChanged);
            // 
            // wtScheduleWorking6
            // 
            this.wtScheduleWorking6.AutoSize = true;
            this.wtScheduleWorking6.Location = new System.Drawing.Point(247, 201);
            this.wtScheduleWorking6.Name = "wtScheduleWorking6";
            this.wtScheduleWorking6.Size = new System.Drawing.Size(15, 14);
            this.wtScheduleWorking6.TabIndex = 32;
            this.wtScheduleWorking6.UseVisualStyleBackColor = true;
            this.wtScheduleWorking6.CheckStateChanged += new System.EventHandler(this.wtScheduleWorking_CheckedChanged);
            // 
            // wtScheduleWorking5
            // 
            this.wtScheduleWorking5.AutoSize = true;
            this.wtScheduleWorking5.Location = new System.Drawing.Point(247, 178);
            this.wtScheduleWorking5.Name = "wtScheduleWorking5";
            this.wtScheduleWorking5.Size = new System.Drawing.Size(15, 14);
            this.wtScheduleWorking5.TabIndex = 31;
            this.wtScheduleWorking5.UseVisualStyleBackColor = true;
            this.wtScheduleWorking5.CheckedChanged += new System.EventHandler(this.wtScheduleWorking_CheckedChanged);
            // 
            // wtScheduleWorking4
            // 
            this.wtScheduleWorking4.AutoSize = true;
            this.wtScheduleWorking4.Location = new System.Drawing.Point(247, 157);
            this.wtScheduleWorking4.Name = "wtScheduleWorking4";
            this.wtScheduleWorking4.Size = new System.Drawing.Size(15, 14);
            this.wtScheduleWorking4.TabIndex = 30;
            this.wtScheduleWorking4.UseVisualStyleBackColor = true;
            this.wtScheduleWorking4.CheckedChanged += new System.EventHandler(this.wtScheduleWorking_CheckedChanged);
            // 
            // wtScheduleWorking3
            // 
            this.wtScheduleWorking3.AutoSize = true;
            this.wtScheduleWorking3.Location = new System.Drawing.Point(247, 134);
            this.wtScheduleWorking3.Name = "wtScheduleWorking3";
            this.wtScheduleWorking3.Size = new System.Drawing.Size(15, 14);
            this.wtScheduleWorking3.TabIndex = 29;
            this.wtScheduleWorking3.UseVisualStyleBackColor = true;
            this.wtScheduleWorking3.CheckedChanged += new System.EventHandler(this.wtScheduleWorking_CheckedChanged);
            // 
            // wtScheduleWorking2
            // 
            this.wtScheduleWorking2.AutoSize = true;
            this.wtScheduleWorking2.Location = new System.Drawing.Point(247, 111);
            this.wtScheduleWorking2.Name = "wtScheduleWorking2";
            this.wtScheduleWorking2.Size = new System.Drawing.Size(15, 14);
            this.wtScheduleWorking2.TabIndex = 28;
            this.wtScheduleWorking2.UseVisualStyleBackColor = true;
            this.wtScheduleWorking2.CheckedChanged += new System.EventHandler(this.wtScheduleWorking_CheckedChanged);
            // 
            // wtScheduleWorking1
            // 
            this.wtScheduleWorking1.AutoSize = true;
            this.wtScheduleWorking1.Location = new System.Drawing.Point(247, 89);
            this.wtScheduleWorking1.Name = "wtScheduleWorking1";
            this.wtScheduleWorking1.Size = new System.Drawing.Size(15, 14);
            this.wtScheduleWorking1.TabIndex = 27;
            this.wtScheduleWorking1.UseVisualStyleBackColor = true;
            this.wtScheduleWorking1.CheckedChanged += new System.EventHandler(this.wtScheduleWorking_CheckedChanged);
            // 
            // labelWorking
            // 
            this.labelWorking.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelWorking.Location = new System.Drawing.Point(227, 72);
            this.labelWorking.Name = "labelWorking";
            this.labelWorking.Size = new System.Drawing.Size(53, 15);
            this.labelWorking.TabIndex = 26;
            this.labelWorking.Text = "**Working";
            this.labelWorking.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(268, 54);
            this.label1.TabIndex = 25;
            this.label1.Text = "** Enter the expected shift in and shift out time for all employees in this group" +
                ". If this group does not have a fixed in and out time, pick a general set of time" +
                "s for each day.";
            // 
            // wtScheduleOut7
            // 
            this.wtScheduleOut7.IsHours = false;
            this.wtScheduleOut7.IsMilitary = false;
            this.wtScheduleOut7.IsModified = true;
            this.wtScheduleOut7.Location = new System.Drawing.Point(163, 218);
            this.wtScheduleOut7.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleOut7.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleOut7.Name = "wtScheduleOut7";
            this.wtScheduleOut7.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleOut7.TabIndex = 13;
            this.wtScheduleOut7.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleOut7.ValueMinutes = 720;
            this.wtScheduleOut7.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleOut7_TimeChanged);
            this.wtScheduleOut7.Enter += new System.EventHandler(this.wtScheduleOut7_Enter);
            this.wtScheduleOut7.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleOut7_Validating);
            // 
            // wtScheduleIn7
            // 
            this.wtScheduleIn7.IsHours = false;
            this.wtScheduleIn7.IsMilitary = false;
            this.wtScheduleIn7.IsModified = true;
            this.wtScheduleIn7.Location = new System.Drawing.Point(86, 218);
            this.wtScheduleIn7.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleIn7.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleIn7.Name = "wtScheduleIn7";
            this.wtScheduleIn7.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleIn7.TabIndex = 12;
            this.wtScheduleIn7.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleIn7.ValueMinutes = 720;
            this.wtScheduleIn7.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleIn7_TimeChanged);
            this.wtScheduleIn7.Enter += new System.EventHandler(this.wtScheduleIn7_Enter);
            this.wtScheduleIn7.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleIn7_Validating);
            // 
            // wtScheduleOut6
            // 
            this.wtScheduleOut6.IsHours = false;
            this.wtScheduleOut6.IsMilitary = false;
            this.wtScheduleOut6.IsModified = true;
            this.wtScheduleOut6.Location = new System.Drawing.Point(163, 196);
            this.wtScheduleOut6.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleOut6.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleOut6.Name = "wtScheduleOut6";
            this.wtScheduleOut6.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleOut6.TabIndex = 11;
            this.wtScheduleOut6.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleOut6.ValueMinutes = 720;
            this.wtScheduleOut6.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleOut6_TimeChanged);
            this.wtScheduleOut6.Enter += new System.EventHandler(this.wtScheduleOut6_Enter);
            this.wtScheduleOut6.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleOut6_Validating);
            // 
            // wtScheduleIn6
            // 
            this.wtScheduleIn6.IsHours = false;
            this.wtScheduleIn6.IsMilitary = false;
            this.wtScheduleIn6.IsModified = true;
            this.wtScheduleIn6.Location = new System.Drawing.Point(86, 196);
            this.wtScheduleIn6.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleIn6.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleIn6.Name = "wtScheduleIn6";
            this.wtScheduleIn6.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleIn6.TabIndex = 10;
            this.wtScheduleIn6.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleIn6.ValueMinutes = 720;
            this.wtScheduleIn6.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleIn6_TimeChanged);
            this.wtScheduleIn6.Enter += new System.EventHandler(this.wtScheduleIn6_Enter);
            this.wtScheduleIn6.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleIn6_Validating);
            // 
            // wtScheduleOut5
            // 
            this.wtScheduleOut5.IsHours = false;
            this.wtScheduleOut5.IsMilitary = false;
            this.wtScheduleOut5.IsModified = true;
            this.wtScheduleOut5.Location = new System.Drawing.Point(163, 174);
            this.wtScheduleOut5.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleOut5.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleOut5.Name = "wtScheduleOut5";
            this.wtScheduleOut5.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleOut5.TabIndex = 9;
            this.wtScheduleOut5.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleOut5.ValueMinutes = 720;
            this.wtScheduleOut5.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleOut5_TimeChanged);
            this.wtScheduleOut5.Enter += new System.EventHandler(this.wtScheduleOut5_Enter);
            this.wtScheduleOut5.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleOut5_Validating);
            // 
            // wtScheduleIn5
            // 
            this.wtScheduleIn5.IsHours = false;
            this.wtScheduleIn5.IsMilitary = false;
            this.wtScheduleIn5.IsModified = true;
            this.wtScheduleIn5.Location = new System.Drawing.Point(86, 174);
            this.wtScheduleIn5.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleIn5.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleIn5.Name = "wtScheduleIn5";
            this.wtScheduleIn5.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleIn5.TabIndex = 8;
            this.wtScheduleIn5.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleIn5.ValueMinutes = 720;
            this.wtScheduleIn5.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleIn5_TimeChanged);
            this.wtScheduleIn5.Enter += new System.EventHandler(this.wtScheduleIn5_Enter);
            this.wtScheduleIn5.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleIn5_Validating);
            // 
            // wtScheduleOut4
            // 
            this.wtScheduleOut4.IsHours = false;
            this.wtScheduleOut4.IsMilitary = false;
            this.wtScheduleOut4.IsModified = true;
            this.wtScheduleOut4.Location = new System.Drawing.Point(163, 153);
            this.wtScheduleOut4.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleOut4.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleOut4.Name = "wtScheduleOut4";
            this.wtScheduleOut4.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleOut4.TabIndex = 7;
            this.wtScheduleOut4.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleOut4.ValueMinutes = 720;
            this.wtScheduleOut4.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleOut4_TimeChanged);
            this.wtScheduleOut4.Enter += new System.EventHandler(this.wtScheduleOut4_Enter);
            this.wtScheduleOut4.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleOut4_Validating);
            // 
            // wtScheduleIn4
            // 
            this.wtScheduleIn4.IsHours = false;
            this.wtScheduleIn4.IsMilitary = false;
            this.wtScheduleIn4.IsModified = true;
            this.wtScheduleIn4.Location = new System.Drawing.Point(86, 153);
            this.wtScheduleIn4.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleIn4.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleIn4.Name = "wtScheduleIn4";
            this.wtScheduleIn4.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleIn4.TabIndex = 6;
            this.wtScheduleIn4.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleIn4.ValueMinutes = 720;
            this.wtScheduleIn4.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleIn4_TimeChanged);
            this.wtScheduleIn4.Enter += new System.EventHandler(this.wtScheduleIn4_Enter);
            this.wtScheduleIn4.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleIn4_Validating);
            // 
            // wtScheduleOut3
            // 
            this.wtScheduleOut3.IsHours = false;
            this.wtScheduleOut3.IsMilitary = false;
            this.wtScheduleOut3.IsModified = true;
            this.wtScheduleOut3.Location = new System.Drawing.Point(163, 131);
            this.wtScheduleOut3.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleOut3.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleOut3.Name = "wtScheduleOut3";
            this.wtScheduleOut3.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleOut3.TabIndex = 5;
            this.wtScheduleOut3.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleOut3.ValueMinutes = 720;
            this.wtScheduleOut3.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleOut3_TimeChanged);
            this.wtScheduleOut3.Enter += new System.EventHandler(this.wtScheduleOut3_Enter);
            this.wtScheduleOut3.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleOut3_Validating);
            // 
            // wtScheduleIn3
            // 
            this.wtScheduleIn3.IsHours = false;
            this.wtScheduleIn3.IsMilitary = false;
            this.wtScheduleIn3.IsModified = true;
            this.wtScheduleIn3.Location = new System.Drawing.Point(86, 132);
            this.wtScheduleIn3.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleIn3.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleIn3.Name = "wtScheduleIn3";
            this.wtScheduleIn3.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleIn3.TabIndex = 4;
            this.wtScheduleIn3.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleIn3.ValueMinutes = 720;
            this.wtScheduleIn3.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleIn3_TimeChanged);
            this.wtScheduleIn3.Enter += new System.EventHandler(this.wtScheduleIn3_Enter);
            this.wtScheduleIn3.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleIn3_Validating);
            // 
            // wtScheduleOut2
            // 
            this.wtScheduleOut2.IsHours = false;
            this.wtScheduleOut2.IsMilitary = false;
            this.wtScheduleOut2.IsModified = true;
            this.wtScheduleOut2.Location = new System.Drawing.Point(163, 111);
            this.wtScheduleOut2.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleOut2.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleOut2.Name = "wtScheduleOut2";
            this.wtScheduleOut2.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleOut2.TabIndex = 3;
            this.wtScheduleOut2.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleOut2.ValueMinutes = 720;
            this.wtScheduleOut2.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleOut2_TimeChanged);
            this.wtScheduleOut2.Enter += new System.EventHandler(this.wtScheduleOut2_Enter);
            this.wtScheduleOut2.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleOut2_Validating);
            // 
            // wtScheduleIn2
            // 
            this.wtScheduleIn2.IsHours = false;
            this.wtScheduleIn2.IsMilitary = false;
            this.wtScheduleIn2.IsModified = true;
            this.wtScheduleIn2.Location = new System.Drawing.Point(86, 111);
            this.wtScheduleIn2.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleIn2.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleIn2.Name = "wtScheduleIn2";
            this.wtScheduleIn2.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleIn2.TabIndex = 2;
            this.wtScheduleIn2.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleIn2.ValueMinutes = 720;
            this.wtScheduleIn2.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleIn2_TimeChanged);
            this.wtScheduleIn2.Enter += new System.EventHandler(this.wtScheduleIn2_Enter);
            this.wtScheduleIn2.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleIn2_Validating);
            // 
            // wtScheduleOut1
            // 
            this.wtScheduleOut1.IsHours = false;
            this.wtScheduleOut1.IsMilitary = false;
            this.wtScheduleOut1.IsModified = true;
            this.wtScheduleOut1.Location = new System.Drawing.Point(163, 90);
            this.wtScheduleOut1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleOut1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleOut1.Name = "wtScheduleOut1";
            this.wtScheduleOut1.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleOut1.TabIndex = 1;
            this.wtScheduleOut1.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleOut1.ValueMinutes = 720;
            this.wtScheduleOut1.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleOut1_TimeChanged);
            this.wtScheduleOut1.Enter += new System.EventHandler(this.wtScheduleOut1_Enter);
            this.wtScheduleOut1.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleOut1_Validating);
            // 
            // lblDay7
            // 
            this.lblDay7.Location = new System.Drawing.Point(9, 223);
            this.lblDay7.Name = "lblDay7";
            this.lblDay7.Size = new System.Drawing.Size(64, 20);
            this.lblDay7.TabIndex = 11;
            this.lblDay7.Text = "**Sunday";
            // 
            // lblDay6
            // 
            this.lblDay6.Location = new System.Drawing.Point(9, 201);
            this.lblDay6.Name = "lblDay6";
            this.lblDay6.Size = new System.Drawing.Size(64, 20);
            this.lblDay6.TabIndex = 10;
            this.lblDay6.Text = "**Saturday";
            // 
            // lblDay5
            // 
            this.lblDay5.Location = new System.Drawing.Point(9, 178);
            this.lblDay5.Name = "lblDay5";
            this.lblDay5.Size = new System.Drawing.Size(64, 20);
            this.lblDay5.TabIndex = 9;
            this.lblDay5.Text = "**Friday";
            // 
            // lblDay4
            // 
            this.lblDay4.Location = new System.Drawing.Point(9, 157);
            this.lblDay4.Name = "lblDay4";
            this.lblDay4.Size = new System.Drawing.Size(64, 20);
            this.lblDay4.TabIndex = 8;
            this.lblDay4.Text = "**Thursday";
            // 
            // lblDay3
            // 
            this.lblDay3.Location = new System.Drawing.Point(9, 134);
            this.lblDay3.Name = "lblDay3";
            this.lblDay3.Size = new System.Drawing.Size(64, 20);
            this.lblDay3.TabIndex = 7;
            this.lblDay3.Text = "**Wednesday";
            // 
            // lblDay2
            // 
            this.lblDay2.Location = new System.Drawing.Point(9, 111);
            this.lblDay2.Name = "lblDay2";
            this.lblDay2.Size = new System.Drawing.Size(64, 20);
            this.lblDay2.TabIndex = 6;
            this.lblDay2.Text = "**Tuesday";
            // 
            // lblDay1
            // 
            this.lblDay1.Location = new System.Drawing.Point(9, 89);
            this.lblDay1.Name = "lblDay1";
            this.lblDay1.Size = new System.Drawing.Size(64, 20);
            this.lblDay1.TabIndex = 5;
            this.lblDay1.Text = "**Monday";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(163, 72);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 15);
            this.label5.TabIndex = 3;
            this.label5.Text = "**Out";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(9, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 15);
            this.label4.TabIndex = 2;
            this.label4.Text = "**Day";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(86, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(71, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "**In";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // wtScheduleIn1
            // 
            this.wtScheduleIn1.IsHours = false;
            this.wtScheduleIn1.IsMilitary = false;
            this.wtScheduleIn1.IsModified = true;
            this.wtScheduleIn1.Location = new System.Drawing.Point(86, 90);
            this.wtScheduleIn1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtScheduleIn1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtScheduleIn1.Name = "wtScheduleIn1";
            this.wtScheduleIn1.Size = new System.Drawing.Size(71, 20);
            this.wtScheduleIn1.TabIndex = 0;
            this.wtScheduleIn1.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtScheduleIn1.ValueMinutes = 720;
            this.wtScheduleIn1.TimeChanged += new WtTime.TimeChangedHandler(this.wtScheduleIn1_TimeChanged);
            this.wtScheduleIn1.Enter += new System.EventHandler(this.wtScheduleIn1_Enter);
            this.wtScheduleIn1.Validating += new System.ComponentModel.CancelEventHandler(this.wtScheduleIn1_Validating);
            // 
            // pbSchedule
            // 
            this.pbSchedule.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbSchedule.Location = new System.Drawing.Point(51, 278);
            this.pbSchedule.Name = "pbSchedule";
            this.pbSchedule.Size = new System.Drawing.Size(381, 28);
            this.pbSchedule.TabIndex = 7;
            this.pbSchedule.TabStop = false;
            // 
            // pbDay
            // 
            this.pbDay.BackColor = System.Drawing.SystemColors.Control;
            this.pbDay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbDay.Location = new System.Drawing.Point(26, 295);
            this.pbDay.Name = "pbDay";
            this.pbDay.Size = new System.Drawing.Size(338, 28);
            this.pbDay.TabIndex = 9;
            this.pbDay.TabStop = false;
            // 
            // tabInOut
            // 
            this.tabInOut.Controls.Add(this.gbIn);
            this.tabInOut.Controls.Add(this.gbOut);
            this.tabInOut.Location = new System.Drawing.Point(4, 22);
            this.tabInOut.Name = "tabInOut";
            this.tabInOut.Size = new System.Drawing.Size(660, 396);
            this.tabInOut.TabIndex = 1;
            this.tabInOut.Text = "In Out Rules";
            this.tabInOut.UseVisualStyleBackColor = true;
            // 
            // gbIn
            // 
            this.gbIn.Controls.Add(this.rbInPenalty);
            this.gbIn.Controls.Add(this.rbInGrace);
            this.gbIn.Controls.Add(this.cbInSchedule);
            this.gbIn.Controls.Add(this.checkInShiftBuffer);
            this.gbIn.Controls.Add(this.lblPrelimInfo);
            this.gbIn.Controls.Add(this.label13);
            this.gbIn.Controls.Add(this.numPrelim);
            this.gbIn.Controls.Add(this.lblPrelim);
            this.gbIn.Controls.Add(this.lblInGraceInfo);
            this.gbIn.Controls.Add(this.label7);
            this.gbIn.Controls.Add(this.label6);
            this.gbIn.Controls.Add(this.label2);
            this.gbIn.Controls.Add(this.numInGrace);
            this.gbIn.Controls.Add(this.numInRoundAfter);
            this.gbIn.Controls.Add(this.numInRoundTo);
            this.gbIn.Controls.Add(this.lblInRoundInfo);
            this.gbIn.Controls.Add(this.lblInEarlyInInfo);
            this.gbIn.Controls.Add(this.lblRoundUp);
            this.gbIn.Controls.Add(this.cbEarlyIn);
            this.gbIn.Controls.Add(this.lblRoundTo);
            this.gbIn.Location = new System.Drawing.Point(8, 8);
            this.gbIn.Name = "gbIn";
            this.gbIn.Size = new System.Drawing.Size(288, 366);
            this.gbIn.TabIndex = 0;
            this.gbIn.TabStop = false;
            this.gbIn.Text = "**In Rounding";
            // 
            // rbInPenalty
            // 
            this.rbInPenalty.AutoSize = true;
            this.rbInPenalty.Location = new System.Drawing.Point(10, 176);
            this.rbInPenalty.Name = "rbInPenalty";
            this.rbInPenalty.Size = new System.Drawing.Size(93, 17);
            this.rbInPenalty.TabIndex = 27;
            this.rbInPenalty.TabStop = true;
            this.rbInPenalty.Text = "Penalty Period";
            this.rbInPenalty.UseVisualStyleBackColor = true;
            this.rbInPenalty.CheckedChanged += new System.EventHandler(this.rbInPenalty_CheckedChanged);
            // 
            // rbInGrace
            // 
            this.rbInGrace.AutoSize = true;
            this.rbInGrace.Location = new System.Drawing.Point(10, 158);
            this.rbInGrace.Name = "rbInGrace";
            this.rbInGrace.Size = new System.Drawing.Size(87, 17);
            this.rbInGrace.TabIndex = 26;
            this.rbInGrace.TabStop = true;
            this.rbInGrace.Text = "Grace Period";
            this.rbInGrace.UseVisualStyleBackColor = true;
            this.rbInGrace.CheckedChanged += new System.EventHandler(this.rbInGrace_CheckedChanged);
            // 
            // cbInSchedule
            // 
            this.cbInSchedule.AutoSize = true;
            this.cbInSchedule.Location = new System.Drawing.Point(19, 70);
            this.cbInSchedule.Name = "cbInSchedule";
            this.cbInSchedule.Size = new System.Drawing.Size(104, 17);
            this.cbInSchedule.TabIndex = 25;
            this.cbInSchedule.Text = "Schedule Based";
            this.cbInSchedule.UseVisualStyleBackColor = true;
            this.cbInSchedule.Visible = false;
            this.cbInSchedule.CheckedChanged += new System.EventHandler(this.cbInSchedule_CheckedChanged);
            // 
            // checkInShiftBuffer
            // 
            this.checkInShiftBuffer.AutoSize = true;
            this.checkInShiftBuffer.Location = new System.Drawing.Point(20, 257);
            this.checkInShiftBuffer.Name = "checkInShiftBuffer";
            this.checkInShiftBuffer.Size = new System.Drawing.Size(91, 17);
            this.checkInShiftBuffer.TabIndex = 24;
            this.checkInShiftBuffer.Text = "Unpaid Buffer";
            this.checkInShiftBuffer.UseVisualStyleBackColor = true;
            this.checkInShiftBuffer.CheckedChanged += new System.EventHandler(this.checkInShiftBuffer_CheckedChanged);
            // 
            // lblPrelimInfo
            // 
            this.lblPrelimInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblPrelimInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblPrelimInfo.Location = new System.Drawing.Point(127, 289);
            this.lblPrelimInfo.Name = "lblPrelimInfo";
            this.lblPrelimInfo.Size = new System.Drawing.Size(154, 69);
            this.lblPrelimInfo.TabIndex = 23;
            this.lblPrelimInfo.Text = "**(Example of Preliminary)";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(66, 321);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(43, 13);
            this.label13.TabIndex = 22;
            this.label13.Text = "minutes";
            // 
            // numPrelim
            // 
            this.numPrelim.Location = new System.Drawing.Point(9, 314);
            this.numPrelim.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numPrelim.Name = "numPrelim";
            this.numPrelim.Size = new System.Drawing.Size(53, 20);
            this.numPrelim.TabIndex = 4;
            this.numPrelim.ValueChanged += new System.EventHandler(this.numPrelim_ValueChanged);
            this.numPrelim.Enter += new System.EventHandler(this.numPrelim_Enter);
            this.numPrelim.Leave += new System.EventHandler(this.numPrelim_Leave);
            // 
            // lblPrelim
            // 
            this.lblPrelim.AutoSize = true;
            this.lblPrelim.Location = new System.Drawing.Point(6, 293);
            this.lblPrelim.Name = "lblPrelim";
            this.lblPrelim.Size = new System.Drawing.Size(93, 13);
            this.lblPrelim.TabIndex = 20;
            this.lblPrelim.Text = "Preliminary Period:";
            // 
            // lblInGraceInfo
            // 
            this.lblInGraceInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblInGraceInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblInGraceInfo.Location = new System.Drawing.Point(128, 153);
            this.lblInGraceInfo.Name = "lblInGraceInfo";
            this.lblInGraceInfo.Size = new System.Drawing.Size(154, 77);
            this.lblInGraceInfo.TabIndex = 19;
            this.lblInGraceInfo.Text = "**(Example of Grace)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(67, 206);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 18;
            this.label7.Text = "minutes";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(67, 124);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "minutes";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(67, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 16;
            this.label2.Text = "minutes";
            // 
            // numInGrace
            // 
            this.numInGrace.Location = new System.Drawing.Point(10, 199);
            this.numInGrace.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numInGrace.Name = "numInGrace";
            this.numInGrace.Size = new System.Drawing.Size(53, 20);
            this.numInGrace.TabIndex = 2;
            this.numInGrace.ValueChanged += new System.EventHandler(this.numInGrace_ValueChanged);
            this.numInGrace.Enter += new System.EventHandler(this.numInGrace_Enter);
            this.numInGrace.Leave += new System.EventHandler(this.numInGrace_Leave);
            // 
            // numInRoundAfter
            // 
            this.numInRoundAfter.Location = new System.Drawing.Point(10, 117);
            this.numInRoundAfter.Maximum = new decimal(new int[] {
            58,
            0,
            0,
            0});
            this.numInRoundAfter.Name = "numInRoundAfter";
            this.numInRoundAfter.Size = new System.Drawing.Size(53, 20);
            this.numInRoundAfter.TabIndex = 1;
            this.numInRoundAfter.ValueChanged += new System.EventHandler(this.numInRoundAfter_ValueChanged);
            this.numInRoundAfter.Enter += new System.EventHandler(this.numInRoundAfter_Enter);
            this.numInRoundAfter.Leave += new System.EventHandler(this.numInRoundAfter_Leave);
            this.numInRoundAfter.Validating += new System.ComponentModel.CancelEventHandler(this.numInRoundAfter_Validating);
            // 
            // numInRoundTo
            // 
            this.numInRoundTo.Location = new System.Drawing.Point(10, 48);
            this.numInRoundTo.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numInRoundTo.Name = "numInRoundTo";
            this.numInRoundTo.Size = new System.Drawing.Size(53, 20);
            this.numInRoundTo.TabIndex = 0;
            this.numInRoundTo.ValueChanged += new System.EventHandler(this.numInRoundTo_ValueChanged);
            this.numInRoundTo.Enter += new System.EventHandler(this.numInRoundTo_Enter);
            this.numInRoundTo.Leave += new System.EventHandler(this.numInRoundTo_Leave);
            // 
            // lblInRoundInfo
            // 
            this.lblInRoundInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblInRoundInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblInRoundInfo.Location = new System.Drawing.Point(126, 24);
            this.lblInRoundInfo.Name = "lblInRoundInfo";
            this.lblInRoundInfo.Size = new System.Drawing.Size(156, 126);
            this.lblInRoundInfo.TabIndex = 12;
            this.lblInRoundInfo.Text = "**(This box will contian examples like. 8:05 Rounds to 8:00; 8:06 rounds to 8:15)" +
                "";
            // 
            // lblInEarlyInInfo
            // 
            this.lblInEarlyInInfo.Location = new System.Drawing.Point(123, 230);
            this.lblInEarlyInInfo.Name = "lblInEarlyInInfo";
            this.lblInEarlyInInfo.Size = new System.Drawing.Size(159, 56);
            this.lblInEarlyInInfo.TabIndex = 7;
            this.lblInEarlyInInfo.Text = "**If Early In is checked, employees will get paid for time they work that is befo" +
                "re their scheduled in time.";
            // 
            // lblRoundUp
            // 
            this.lblRoundUp.AutoSize = true;
            this.lblRoundUp.Location = new System.Drawing.Point(7, 98);
            this.lblRoundUp.Name = "lblRoundUp";
            this.lblRoundUp.Size = new System.Drawing.Size(92, 13);
            this.lblRoundUp.TabIndex = 3;
            this.lblRoundUp.Text = "**Round Up After:";
            // 
            // cbEarlyIn
            // 
            this.cbEarlyIn.AutoSize = true;
            this.cbEarlyIn.Location = new System.Drawing.Point(7, 234);
            this.cbEarlyIn.Name = "cbEarlyIn";
            this.cbEarlyIn.Size = new System.Drawing.Size(93, 17);
            this.cbEarlyIn.TabIndex = 3;
            this.cbEarlyIn.Text = "**Early In Paid";
            this.cbEarlyIn.CheckedChanged += new System.EventHandler(this.cbEarlyIn_CheckedChanged);
            // 
            // lblRoundTo
            // 
            this.lblRoundTo.AutoSize = true;
            this.lblRoundTo.Location = new System.Drawing.Point(7, 29);
            this.lblRoundTo.Name = "lblRoundTo";
            this.lblRoundTo.Size = new System.Drawing.Size(66, 13);
            this.lblRoundTo.TabIndex = 1;
            this.lblRoundTo.Text = "**Round To:";
            // 
            // gbOut
            // 
            this.gbOut.Controls.Add(this.rbOutPenalty);
            this.gbOut.Controls.Add(this.cbOutSchedule);
            this.gbOut.Controls.Add(this.rbOutGrace);
            this.gbOut.Controls.Add(this.checkOutShiftBuffer);
            this.gbOut.Controls.Add(this.lblConcludeInfo);
            this.gbOut.Controls.Add(this.label15);
            this.gbOut.Controls.Add(this.numConclude);
            this.gbOut.Controls.Add(this.lblConclude);
            this.gbOut.Controls.Add(this.lblOutGraceInfo);
            this.gbOut.Controls.Add(this.label11);
            this.gbOut.Controls.Add(this.label9);
            this.gbOut.Controls.Add(this.label8);
            this.gbOut.Controls.Add(this.numOutGrace);
            this.gbOut.Controls.Add(this.numOutRoundAfter);
            this.gbOut.Controls.Add(this.numOutRoundTo);
            this.gbOut.Controls.Add(this.lblOutRoundInfo);
            this.gbOut.Controls.Add(this.lblOutLateOutInfo);
            this.gbOut.Controls.Add(this.lblOutAfter);
            this.gbOut.Controls.Add(this.cbLateOut);
            this.gbOut.Controls.Add(this.lblOutRoundTo);
            this.gbOut.Location = new System.Drawing.Point(298, 8);
            this.gbOut.Name = "gbOut";
            this.gbOut.Size = new System.Drawing.Size(288, 366);
            this.gbOut.TabIndex = 1;
            this.gbOut.TabStop = false;
            this.gbOut.Text = "**Out Rounding";
            // 
            // rbOutPenalty
            // 
            this.rbOutPenalty.AutoSize = true;
            this.rbOutPenalty.Location = new System.Drawing.Point(9, 176);
            this.rbOutPenalty.Name = "rbOutPenalty";
            this.rbOutPenalty.Size = new System.Drawing.Size(93, 17);
            this.rbOutPenalty.TabIndex = 29;
            this.rbOutPenalty.TabStop = true;
            this.rbOutPenalty.Text = "Penalty Period";
            this.rbOutPenalty.UseVisualStyleBackColor = true;
            this.rbOutPenalty.CheckedChanged += new System.EventHandler(this.rbOutPenalty_CheckedChanged);
            // 
            // cbOutSchedule
            // 
            this.cbOutSchedule.AutoSize = true;
            this.cbOutSchedule.Location = new System.Drawing.Point(16, 70);
            this.cbOutSchedule.Name = "cbOutSchedule";
            this.cbOutSchedule.Size = new System.Drawing.Size(104, 17);
            this.cbOutSchedule.TabIndex = 26;
            this.cbOutSchedule.Text = "Schedule Based";
            this.cbOutSchedule.UseVisualStyleBackColor = true;
            this.cbOutSchedule.Visible = false;
            this.cbOutSchedule.CheckedChanged += new System.EventHandler(this.cbOutSchedule_CheckedChanged);
            // 
            // rbOutGrace
            // 
            this.rbOutGrace.AutoSize = true;
            this.rbOutGrace.Location = new System.Drawing.Point(9, 158);
            this.rbOutGrace.Name = "rbOutGrace";
            this.rbOutGrace.Size = new System.Drawing.Size(87, 17);
            this.rbOutGrace.TabIndex = 28;
            this.rbOutGrace.TabStop = true;
            this.rbOutGrace.Text = "Grace Period";
            this.rbOutGrace.UseVisualStyleBackColor = true;
            this.rbOutGrace.CheckedChanged += new System.EventHandler(this.rbOutGrace_CheckedChanged);
            // 
            // checkOutShiftBuffer
            // 
            this.checkOutShiftBuffer.AutoSize = true;
            this.checkOutShiftBuffer.Location = new System.Drawing.Point(24, 257);
            this.checkOutShiftBuffer.Name = "checkOutShiftBuffer";
            this.checkOutShiftBuffer.Size = new System.Drawing.Size(91, 17);
            this.checkOutShiftBuffer.TabIndex = 25;
            this.checkOutShiftBuffer.Text = "Unpaid Buffer";
            this.checkOutShiftBuffer.UseVisualStyleBackColor = true;
            this.checkOutShiftBuffer.CheckedChanged += new System.EventHandler(this.checkOutShiftBuffer_CheckedChanged);
            // 
            // lblConcludeInfo
            // 
            this.lblConcludeInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblConcludeInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblConcludeInfo.Location = new System.Drawing.Point(127, 289);
            this.lblConcludeInfo.Name = "lblConcludeInfo";
            this.lblConcludeInfo.Size = new System.Drawing.Size(154, 69);
            this.lblConcludeInfo.TabIndex = 25;
            this.lblConcludeInfo.Text = "**(Example of Concluding)";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(66, 321);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(43, 13);
            this.label15.TabIndex = 24;
            this.label15.Text = "minutes";
            // 
            // numConclude
            // 
            this.numConclude.Location = new System.Drawing.Point(9, 314);
            this.numConclude.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numConclude.Name = "numConclude";
            this.numConclude.Size = new System.Drawing.Size(53, 20);
            this.numConclude.TabIndex = 4;
            this.numConclude.ValueChanged += new System.EventHandler(this.numConclude_ValueChanged);
            this.numConclude.Enter += new System.EventHandler(this.numConclude_Enter);
            this.numConclude.Leave += new System.EventHandler(this.numConclude_Leave);
            // 
            // lblConclude
            // 
            this.lblConclude.AutoSize = true;
            this.lblConclude.Location = new System.Drawing.Point(6, 293);
            this.lblConclude.Name = "lblConclude";
            this.lblConclude.Size = new System.Drawing.Size(96, 13);
            this.lblConclude.TabIndex = 22;
            this.lblConclude.Text = "Concluding Period:";
            // 
            // lblOutGraceInfo
            // 
            this.lblOutGraceInfo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lblOutGraceInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOutGraceInfo.Location = new System.Drawing.Point(128, 153);
            this.lblOutGraceInfo.Name = "lblOutGraceInfo";
            this.lblOutGraceInfo.Size = new System.Drawing.Size(154, 77);
            this.lblOutGraceInfo.TabIndex = 20;
            this.lblOutGraceInfo.Text = "**(Example of Grace)";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(68, 205);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 13);
            this.label11.TabIndex = 21;
            this.label11.Text = "minutes";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(68, 124);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(43, 13);
            this.label9.TabIndex = 20;
            this.label9.Text = "minutes";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(68, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(43, 13);
            this.label8.TabIndex = 19;
            this.label8.Text = "minutes";
            // 
            // numOutGrace
            // 
            this.numOutGrace.Location = new System.Drawing.Point(9, 199);
            this.numOutGrace.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numOutGrace.Name = "numOutGrace";
            this.numOutGrace.Size = new System.Drawing.Size(53, 20);
            this.numOutGrace.TabIndex = 2;
            this.numOutGrace.ValueChanged += new System.EventHandler(this.numOutGrace_ValueChanged);
            this.numOutGrace.Enter += new System.EventHandler(this.numOutGrace_Enter);
            this.numOutGrace.Leave += new System.EventHandler(this.numOutGrace_Leave);
            // 
            // numOutRoundAfter
            // 
            this.numOutRoundAfter.Location = new System.Drawing.Point(9, 117);
            this.numOutRoundAfter.Maximum = new decimal(new int[] {
            58,
            0,
            0,
            0});
            this.numOutRoundAfter.Name = "numOutRoundAfter";
            this.numOutRoundAfter.Size = new System.Drawing.Size(53, 20);
            this.numOutRoundAfter.TabIndex = 1;
            this.numOutRoundAfter.ValueChanged += new System.EventHandler(this.numOutRoundAfter_ValueChanged);
            this.numOutRoundAfter.Enter += new System.EventHandler(this.numOutRoundAfter_Enter);
            this.numOutRoundAfter.Leave += new System.EventHandler(this.numOutRoundAfter_Leave);
            // 
            // numOutRoundTo
            // 
            this.numOutRoundTo.Location = new System.Drawing.Point(9, 49);
            this.numOutRoundTo.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numOutRoundTo.Name = "numOutRoundTo";
            this.numOutRoundTo.Size = new System.Drawing.Size(53, 20);
            this.numOutRoundTo.TabIndex = 0;
            this.numOutRoundTo.ValueChanged += new System.EventHandler(this.numOutRoundTo_ValueChanged);
            this.numOutRoundTo.Enter += new System.EventHandler(this.numOutRoundTo_Enter);
            this.numOutRoundTo.Leave += new System.EventHandler(this.numOutRoundTo_Leave);
            // 
            // lblOutRoundInfo
            // 
            this.lblOutRoundInfo.Location = new System.Drawing.Point(128, 24);
            this.lblOutRoundInfo.Name = "lblOutRoundInfo";
            this.lblOutRoundInfo.Size = new System.Drawing.Size(156, 126);
            this.lblOutRoundInfo.TabIndex = 13;
            this.lblOutRoundInfo.Text = "**(This box will contian examples like. 8:05 Rounds to 8:00; 8:06 rounds to 8:15)" +
                "";
            // 
            // lblOutLateOutInfo
            // 
            this.lblOutLateOutInfo.Location = new System.Drawing.Point(128, 230);
            this.lblOutLateOutInfo.Name = "lblOutLateOutInfo";
            this.lblOutLateOutInfo.Size = new System.Drawing.Size(155, 56);
            this.lblOutLateOutInfo.TabIndex = 8;
            this.lblOutLateOutInfo.Text = "**If Late Out is checked, employees will get paid for time they work even if it i" +
                "s after their scheduled out time.";
            // 
            // lblOutAfter
            // 
            this.lblOutAfter.AutoSize = true;
            this.lblOutAfter.Location = new System.Drawing.Point(6, 98);
            this.lblOutAfter.Name = "lblOutAfter";
            this.lblOutAfter.Size = new System.Drawing.Size(92, 13);
            this.lblOutAfter.TabIndex = 10;
            this.lblOutAfter.Text = "**Round Up After:";
            // 
            // cbLateOut
            // 
            this.cbLateOut.AutoSize = true;
            this.cbLateOut.Location = new System.Drawing.Point(6, 234);
            this.cbLateOut.Name = "cbLateOut";
            this.cbLateOut.Size = new System.Drawing.Size(99, 17);
            this.cbLateOut.TabIndex = 3;
            this.cbLateOut.Text = "**Late Out Paid";
            this.cbLateOut.CheckedChanged += new System.EventHandler(this.cbLateOut_CheckedChanged);
            // 
            // lblOutRoundTo
            // 
            this.lblOutRoundTo.AutoSize = true;
            this.lblOutRoundTo.Location = new System.Drawing.Point(6, 29);
            this.lblOutRoundTo.Name = "lblOutRoundTo";
            this.lblOutRoundTo.Size = new System.Drawing.Size(66, 13);
            this.lblOutRoundTo.TabIndex = 8;
            this.lblOutRoundTo.Text = "**Round To:";
            // 
            // tabBreaks
            // 
            this.tabBreaks.Controls.Add(this.gbRounding);
            this.tabBreaks.Controls.Add(this.cbBreak1);
            this.tabBreaks.Controls.Add(this.cbBreak2);
            this.tabBreaks.Controls.Add(this.gbBreak1);
            this.tabBreaks.Controls.Add(this.gbBreak2);
            this.tabBreaks.Location = new System.Drawing.Point(4, 22);
            this.tabBreaks.Name = "tabBreaks";
            this.tabBreaks.Size = new System.Drawing.Size(660, 396);
            this.tabBreaks.TabIndex = 2;
            this.tabBreaks.Text = "Breaks";
            this.tabBreaks.UseVisualStyleBackColor = true;
            // 
            // gbRounding
            // 
            this.gbRounding.Controls.Add(this.numBreakRoundAfter);
            this.gbRounding.Controls.Add(this.numBreakRoundTo);
            this.gbRounding.Controls.Add(this.lblBreakRoundInfo);
            this.gbRounding.Controls.Add(this.lblBreakRoundAfter);
            this.gbRounding.Controls.Add(this.lblBreakRoundTo);
            this.gbRounding.Location = new System.Drawing.Point(8, 255);
            this.gbRounding.Name = "gbRounding";
            this.gbRounding.Size = new System.Drawing.Size(574, 111);
            this.gbRounding.TabIndex = 3;
            this.gbRounding.TabStop = false;
            this.gbRounding.Text = "**Rounding";
            this.gbRounding.Enter += new System.EventHandler(this.gbRounding_Enter);
            this.gbRounding.Leave += new System.EventHandler(this.gbRounding_Leave);
            // 
            // numBreakRoundAfter
            // 
            this.numBreakRoundAfter.Location = new System.Drawing.Point(144, 45);
            this.numBreakRoundAfter.Maximum = new decimal(new int[] {
            58,
            0,
            0,
            0});
            this.numBreakRoundAfter.Name = "numBreakRoundAfter";
            this.numBreakRoundAfter.Size = new System.Drawing.Size(58, 20);
            this.numBreakRoundAfter.TabIndex = 1;
            this.numBreakRoundAfter.ValueChanged += new System.EventHandler(this.numBreakRoundAfter_ValueChanged);
            // 
            // numBreakRoundTo
            // 
            this.numBreakRoundTo.Location = new System.Drawing.Point(144, 22);
            this.numBreakRoundTo.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numBreakRoundTo.Name = "numBreakRoundTo";
            this.numBreakRoundTo.Size = new System.Drawing.Size(58, 20);
            this.numBreakRoundTo.TabIndex = 0;
            this.numBreakRoundTo.ValueChanged += new System.EventHandler(this.numBreakRoundTo_ValueChanged);
            // 
            // lblBreakRoundInfo
            // 
            this.lblBreakRoundInfo.Location = new System.Drawing.Point(224, 10);
            this.lblBreakRoundInfo.Name = "lblBreakRoundInfo";
            this.lblBreakRoundInfo.Size = new System.Drawing.Size(334, 99);
            this.lblBreakRoundInfo.TabIndex = 14;
            this.lblBreakRoundInfo.Text = "*<Examples of rounding go here.>";
            // 
            // lblBreakRoundAfter
            // 
            this.lblBreakRoundAfter.AutoSize = true;
            this.lblBreakRoundAfter.Location = new System.Drawing.Point(8, 47);
            this.lblBreakRoundAfter.Name = "lblBreakRoundAfter";
            this.lblBreakRoundAfter.Size = new System.Drawing.Size(137, 13);
            this.lblBreakRoundAfter.TabIndex = 1;
            this.lblBreakRoundAfter.Text = "**Round Up After (minutes):";
            // 
            // lblBreakRoundTo
            // 
            this.lblBreakRoundTo.AutoSize = true;
            this.lblBreakRoundTo.Location = new System.Drawing.Point(8, 24);
            this.lblBreakRoundTo.Name = "lblBreakRoundTo";
            this.lblBreakRoundTo.Size = new System.Drawing.Size(111, 13);
            this.lblBreakRoundTo.TabIndex = 0;
            this.lblBreakRoundTo.Text = "**Round To (minutes):";
            // 
            // cbBreak1
            // 
            this.cbBreak1.AutoSize = true;
            this.cbBreak1.Location = new System.Drawing.Point(20, 6);
            this.cbBreak1.Name = "cbBreak1";
            this.cbBreak1.Size = new System.Drawing.Size(71, 17);
            this.cbBreak1.TabIndex = 0;
            this.cbBreak1.Text = "**Break 1";
            this.cbBreak1.CheckedChanged += new System.EventHandler(this.cbBreak1_CheckedChanged);
            // 
            // cbBreak2
            // 
            this.cbBreak2.AutoSize = true;
            this.cbBreak2.Location = new System.Drawing.Point(306, 6);
            this.cbBreak2.Name = "cbBreak2";
            this.cbBreak2.Size = new System.Drawing.Size(71, 17);
            this.cbBreak2.TabIndex = 0;
            this.cbBreak2.Text = "**Break 2";
            this.cbBreak2.CheckedChanged += new System.EventHandler(this.cbBreak2_CheckedChanged);
            // 
            // gbBreak1
            // 
            this.gbBreak1.Controls.Add(this.lblB1TypeInfo);
            this.gbBreak1.Controls.Add(this.wtTimeB1Duration);
            this.gbBreak1.Controls.Add(this.cbB1Auto);
            this.gbBreak1.Controls.Add(this.gbB1Eligibility);
            this.gbBreak1.Controls.Add(this.lblB1Durration);
            this.gbBreak1.Controls.Add(this.cbB1Type);
            this.gbBreak1.Controls.Add(this.lblB1Type);
            this.gbBreak1.Location = new System.Drawing.Point(8, 8);
            this.gbBreak1.Name = "gbBreak1";
            this.gbBreak1.Size = new System.Drawing.Size(284, 241);
            this.gbBreak1.TabIndex = 1;
            this.gbBreak1.TabStop = false;
            this.gbBreak1.Enter += new System.EventHandler(this.gbBreak1_Enter);
            this.gbBreak1.Leave += new System.EventHandler(this.gbBreak1_Leave);
            // 
            // lblB1TypeInfo
            // 
            this.lblB1TypeInfo.Location = new System.Drawing.Point(164, 25);
            this.lblB1TypeInfo.Name = "lblB1TypeInfo";
            this.lblB1TypeInfo.Size = new System.Drawing.Size(114, 205);
            this.lblB1TypeInfo.TabIndex = 15;
            this.lblB1TypeInfo.Text = "*<Depending on the selection>";
            // 
            // wtTimeB1Duration
            // 
            this.wtTimeB1Duration.IsHours = false;
            this.wtTimeB1Duration.IsMilitary = false;
            this.wtTimeB1Duration.IsModified = true;
            this.wtTimeB1Duration.Location = new System.Drawing.Point(9, 83);
            this.wtTimeB1Duration.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeB1Duration.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeB1Duration.Name = "wtTimeB1Duration";
            this.wtTimeB1Duration.Size = new System.Drawing.Size(87, 20);
            this.wtTimeB1Duration.TabIndex = 1;
            this.wtTimeB1Duration.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeB1Duration.ValueMinutes = 720;
            this.wtTimeB1Duration.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeB1Duration_TimeChanged);
            // 
            // cbB1Auto
            // 
            this.cbB1Auto.AutoSize = true;
            this.cbB1Auto.Location = new System.Drawing.Point(9, 111);
            this.cbB1Auto.Name = "cbB1Auto";
            this.cbB1Auto.Size = new System.Drawing.Size(133, 17);
            this.cbB1Auto.TabIndex = 2;
            this.cbB1Auto.Text = "**Automatic Deduction";
            this.cbB1Auto.CheckedChanged += new System.EventHandler(this.cbB1Auto_CheckedChanged);
            // 
            // gbB1Eligibility
            // 
            this.gbB1Eligibility.Controls.Add(this.wtTimeB1Required);
            this.gbB1Eligibility.Controls.Add(this.lblB1EligTimeUnits);
            this.gbB1Eligibility.Controls.Add(this.rbB1Daily);
            this.gbB1Eligibility.Controls.Add(this.rbB1Prior);
            this.gbB1Eligibility.Controls.Add(this.lblB1EligTime);
            this.gbB1Eligibility.Location = new System.Drawing.Point(9, 137);
            this.gbB1Eligibility.Name = "gbB1Eligibility";
            this.gbB1Eligibility.Size = new System.Drawing.Size(146, 95);
            this.gbB1Eligibility.TabIndex = 3;
            this.gbB1Eligibility.TabStop = false;
            this.gbB1Eligibility.Text = "**Daily Eligilibilty";
            // 
            // wtTimeB1Required
            // 
            this.wtTimeB1Required.IsHours = false;
            this.wtTimeB1Required.IsMilitary = false;
            this.wtTimeB1Required.IsModified = true;
            this.wtTimeB1Required.Location = new System.Drawing.Point(9, 34);
            this.wtTimeB1Required.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeB1Required.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeB1Required.Name = "wtTimeB1Required";
            this.wtTimeB1Required.Size = new System.Drawing.Size(84, 20);
            this.wtTimeB1Required.TabIndex = 0;
            this.wtTimeB1Required.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeB1Required.ValueMinutes = 720;
            this.wtTimeB1Required.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeB1Required_TimeChanged);
            // 
            // lblB1EligTimeUnits
            // 
            this.lblB1EligTimeUnits.AutoSize = true;
            this.lblB1EligTimeUnits.Location = new System.Drawing.Point(95, 37);
            this.lblB1EligTimeUnits.Name = "lblB1EligTimeUnits";
            this.lblB1EligTimeUnits.Size = new System.Drawing.Size(52, 13);
            this.lblB1EligTimeUnits.TabIndex = 11;
            this.lblB1EligTimeUnits.Text = "**(hh:mm)";
            // 
            // rbB1Daily
            // 
            this.rbB1Daily.AutoSize = true;
            this.rbB1Daily.Location = new System.Drawing.Point(9, 76);
            this.rbB1Daily.Name = "rbB1Daily";
            this.rbB1Daily.Size = new System.Drawing.Size(123, 17);
            this.rbB1Daily.TabIndex = 2;
            this.rbB1Daily.Text = "**Daily Accumulation";
            this.rbB1Daily.CheckedChanged += new System.EventHandler(this.rbB1Daily_CheckedChanged);
            // 
            // rbB1Prior
            // 
            this.rbB1Prior.AutoSize = true;
            this.rbB1Prior.Location = new System.Drawing.Point(9, 59);
            this.rbB1Prior.Name = "rbB1Prior";
            this.rbB1Prior.Size = new System.Drawing.Size(121, 17);
            this.rbB1Prior.TabIndex = 1;
            this.rbB1Prior.Text = "**Prior Accumulation";
            this.rbB1Prior.CheckedChanged += new System.EventHandler(this.rbB1Prior_CheckedChanged);
            // 
            // lblB1EligTime
            // 
            this.lblB1EligTime.AutoSize = true;
            this.lblB1EligTime.Location = new System.Drawing.Point(9, 18);
            this.lblB1EligTime.Name = "lblB1EligTime";
            this.lblB1EligTime.Size = new System.Drawing.Size(79, 13);
            this.lblB1EligTime.TabIndex = 0;
            this.lblB1EligTime.Text = "**Time required";
            // 
            // lblB1Durration
            // 
            this.lblB1Durration.AutoSize = true;
            this.lblB1Durration.Location = new System.Drawing.Point(9, 64);
            this.lblB1Durration.Name = "lblB1Durration";
            this.lblB1Durration.Size = new System.Drawing.Size(98, 13);
            this.lblB1Durration.TabIndex = 2;
            this.lblB1Durration.Text = "**Duration (hh:mm):";
            // 
            // cbB1Type
            // 
            this.cbB1Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbB1Type.Location = new System.Drawing.Point(9, 36);
            this.cbB1Type.Name = "cbB1Type";
            this.cbB1Type.Size = new System.Drawing.Size(146, 21);
            this.cbB1Type.TabIndex = 0;
            this.cbB1Type.SelectedIndexChanged += new System.EventHandler(this.cbB1Type_SelectedIndexChanged);
            // 
            // lblB1Type
            // 
            this.lblB1Type.AutoSize = true;
            this.lblB1Type.Location = new System.Drawing.Point(9, 19);
            this.lblB1Type.Name = "lblB1Type";
            this.lblB1Type.Size = new System.Drawing.Size(42, 13);
            this.lblB1Type.TabIndex = 0;
            this.lblB1Type.Text = "**Type:";
            // 
            // gbBreak2
            // 
            this.gbBreak2.Controls.Add(this.lblB2TypeInfo);
            this.gbBreak2.Controls.Add(this.wtTimeB2Duration);
            this.gbBreak2.Controls.Add(this.cbB2Auto);
            this.gbBreak2.Controls.Add(this.gbB2Eligibility);
            this.gbBreak2.Controls.Add(this.lblB2Duration);
            this.gbBreak2.Controls.Add(this.cbB2Type);
            this.gbBreak2.Controls.Add(this.lblB2Type);
            this.gbBreak2.Location = new System.Drawing.Point(298, 8);
            this.gbBreak2.Name = "gbBreak2";
            this.gbBreak2.Size = new System.Drawing.Size(284, 241);
            this.gbBreak2.TabIndex = 2;
            this.gbBreak2.TabStop = false;
            this.gbBreak2.Enter += new System.EventHandler(this.gbBreak2_Enter);
            this.gbBreak2.Leave += new System.EventHandler(this.gbBreak2_Leave);
            // 
            // lblB2TypeInfo
            // 
            this.lblB2TypeInfo.Location = new System.Drawing.Point(164, 25);
            this.lblB2TypeInfo.Name = "lblB2TypeInfo";
            this.lblB2TypeInfo.Size = new System.Drawing.Size(114, 205);
            this.lblB2TypeInfo.TabIndex = 16;
            this.lblB2TypeInfo.Text = "*<Depending on the selection>";
            // 
            // wtTimeB2Duration
            // 
            this.wtTimeB2Duration.IsHours = false;
            this.wtTimeB2Duration.IsMilitary = false;
            this.wtTimeB2Duration.IsModified = true;
            this.wtTimeB2Duration.Location = new System.Drawing.Point(8, 83);
            this.wtTimeB2Duration.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeB2Duration.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeB2Duration.Name = "wtTimeB2Duration";
            this.wtTimeB2Duration.Size = new System.Drawing.Size(87, 20);
            this.wtTimeB2Duration.TabIndex = 2;
            this.wtTimeB2Duration.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeB2Duration.ValueMinutes = 720;
            this.wtTimeB2Duration.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeB2Duration_TimeChanged);
            // 
            // cbB2Auto
            // 
            this.cbB2Auto.AutoSize = true;
            this.cbB2Auto.Location = new System.Drawing.Point(8, 111);
            this.cbB2Auto.Name = "cbB2Auto";
            this.cbB2Auto.Size = new System.Drawing.Size(133, 17);
            this.cbB2Auto.TabIndex = 3;
            this.cbB2Auto.Text = "**Automatic Deduction";
            this.cbB2Auto.CheckedChanged += new System.EventHandler(this.cbB2Auto_CheckedChanged);
            // 
            // gbB2Eligibility
            // 
            this.gbB2Eligibility.Controls.Add(this.wtTimeB2Required);
            this.gbB2Eligibility.Controls.Add(this.lblB2EligTimeUnits);
            this.gbB2Eligibility.Controls.Add(this.rbB2Daily);
            this.gbB2Eligibility.Controls.Add(this.rbB2Prior);
            this.gbB2Eligibility.Controls.Add(this.lblB2EligTime);
            this.gbB2Eligibility.Location = new System.Drawing.Point(8, 137);
            this.gbB2Eligibility.Name = "gbB2Eligibility";
            this.gbB2Eligibility.Size = new System.Drawing.Size(146, 95);
            this.gbB2Eligibility.TabIndex = 4;
            this.gbB2Eligibility.TabStop = false;
            this.gbB2Eligibility.Text = "**Daily Eligilibilty";
            // 
            // wtTimeB2Required
            // 
            this.wtTimeB2Required.IsHours = false;
            this.wtTimeB2Required.IsMilitary = false;
            this.wtTimeB2Required.IsModified = true;
            this.wtTimeB2Required.Location = new System.Drawing.Point(5, 34);
            this.wtTimeB2Required.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeB2Required.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeB2Required.Name = "wtTimeB2Required";
            this.wtTimeB2Required.Size = new System.Drawing.Size(87, 20);
            this.wtTimeB2Required.TabIndex = 1;
            this.wtTimeB2Required.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeB2Required.ValueMinutes = 720;
            this.wtTimeB2Required.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeB2Required_TimeChanged);
            // 
            // lblB2EligTimeUnits
            // 
            this.lblB2EligTimeUnits.AutoSize = true;
            this.lblB2EligTimeUnits.Location = new System.Drawing.Point(93, 37);
            this.lblB2EligTimeUnits.Name = "lblB2EligTimeUnits";
            this.lblB2EligTimeUnits.Size = new System.Drawing.Size(52, 13);
            this.lblB2EligTimeUnits.TabIndex = 11;
            this.lblB2EligTimeUnits.Text = "**(hh:mm)";
            // 
            // rbB2Daily
            // 
            this.rbB2Daily.AutoSize = true;
            this.rbB2Daily.Location = new System.Drawing.Point(5, 76);
            this.rbB2Daily.Name = "rbB2Daily";
            this.rbB2Daily.Size = new System.Drawing.Size(123, 17);
            this.rbB2Daily.TabIndex = 3;
            this.rbB2Daily.Text = "**Daily Accumulation";
            this.rbB2Daily.CheckedChanged += new System.EventHandler(this.rbB2Daily_CheckedChanged);
            // 
            // rbB2Prior
            // 
            this.rbB2Prior.AutoSize = true;
            this.rbB2Prior.Location = new System.Drawing.Point(5, 59);
            this.rbB2Prior.Name = "rbB2Prior";
            this.rbB2Prior.Size = new System.Drawing.Size(121, 17);
            this.rbB2Prior.TabIndex = 2;
            this.rbB2Prior.Text = "**Prior Accumulation";
            this.rbB2Prior.CheckedChanged += new System.EventHandler(this.rbB2Prior_CheckedChanged);
            // 
            // lblB2EligTime
            // 
            this.lblB2EligTime.AutoSize = true;
            this.lblB2EligTime.Location = new System.Drawing.Point(5, 18);
            this.lblB2EligTime.Name = "lblB2EligTime";
            this.lblB2EligTime.Size = new System.Drawing.Size(79, 13);
            this.lblB2EligTime.TabIndex = 0;
            this.lblB2EligTime.Text = "**Time required";
            // 
            // lblB2Duration
            // 
            this.lblB2Duration.AutoSize = true;
            this.lblB2Duration.Location = new System.Drawing.Point(8, 64);
            this.lblB2Duration.Name = "lblB2Duration";
            this.lblB2Duration.Size = new System.Drawing.Size(98, 13);
            this.lblB2Duration.TabIndex = 12;
            this.lblB2Duration.Text = "**Duration (hh:mm):";
            // 
            // cbB2Type
            // 
            this.cbB2Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbB2Type.Location = new System.Drawing.Point(8, 36);
            this.cbB2Type.Name = "cbB2Type";
            this.cbB2Type.Size = new System.Drawing.Size(145, 21);
            this.cbB2Type.TabIndex = 1;
            this.cbB2Type.SelectedIndexChanged += new System.EventHandler(this.cbB2Type_SelectedIndexChanged);
            // 
            // lblB2Type
            // 
            this.lblB2Type.AutoSize = true;
            this.lblB2Type.Location = new System.Drawing.Point(8, 19);
            this.lblB2Type.Name = "lblB2Type";
            this.lblB2Type.Size = new System.Drawing.Size(42, 13);
            this.lblB2Type.TabIndex = 10;
            this.lblB2Type.Text = "**Type:";
            // 
            // tabMeals
            // 
            this.tabMeals.Controls.Add(this.cbMeal2);
            this.tabMeals.Controls.Add(this.gbMealRounding);
            this.tabMeals.Controls.Add(this.gbMeal2);
            this.tabMeals.Controls.Add(this.cbMeal1);
            this.tabMeals.Controls.Add(this.gbMeal1);
            this.tabMeals.Location = new System.Drawing.Point(4, 22);
            this.tabMeals.Name = "tabMeals";
            this.tabMeals.Size = new System.Drawing.Size(660, 396);
            this.tabMeals.TabIndex = 3;
            this.tabMeals.Text = "Meals";
            this.tabMeals.UseVisualStyleBackColor = true;
            // 
            // cbMeal2
            // 
            this.cbMeal2.AutoSize = true;
            this.cbMeal2.Location = new System.Drawing.Point(306, 6);
            this.cbMeal2.Name = "cbMeal2";
            this.cbMeal2.Size = new System.Drawing.Size(66, 17);
            this.cbMeal2.TabIndex = 0;
            this.cbMeal2.Text = "**Meal 2";
            this.cbMeal2.CheckedChanged += new System.EventHandler(this.cbMeal2_CheckedChanged);
            // 
            // gbMealRounding
            // 
            this.gbMealRounding.Controls.Add(this.numMealRoundAfter);
            this.gbMealRounding.Controls.Add(this.numMealRoundTo);
            this.gbMealRounding.Controls.Add(this.lblMealRoundInfo);
            this.gbMealRounding.Controls.Add(this.label26);
            this.gbMealRounding.Controls.Add(this.label27);
            this.gbMealRounding.Location = new System.Drawing.Point(8, 255);
            this.gbMealRounding.Name = "gbMealRounding";
            this.gbMealRounding.Size = new System.Drawing.Size(574, 111);
            this.gbMealRounding.TabIndex = 3;
            this.gbMealRounding.TabStop = false;
            this.gbMealRounding.Text = "**Rounding";
            this.gbMealRounding.Enter += new System.EventHandler(this.gbMealRounding_Enter);
            this.gbMealRounding.Leave += new System.EventHandler(this.gbMealRounding_Leave);
            // 
            // numMealRoundAfter
            // 
            this.numMealRoundAfter.Location = new System.Drawing.Point(144, 45);
            this.numMealRoundAfter.Maximum = new decimal(new int[] {
            58,
            0,
            0,
            0});
            this.numMealRoundAfter.Name = "numMealRoundAfter";
            this.numMealRoundAfter.Size = new System.Drawing.Size(58, 20);
            this.numMealRoundAfter.TabIndex = 1;
            this.numMealRoundAfter.ValueChanged += new System.EventHandler(this.numMealRoundAfter_ValueChanged);
            // 
            // numMealRoundTo
            // 
            this.numMealRoundTo.Location = new System.Drawing.Point(144, 22);
            this.numMealRoundTo.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.numMealRoundTo.Name = "numMealRoundTo";
            this.numMealRoundTo.Size = new System.Drawing.Size(58, 20);
            this.numMealRoundTo.TabIndex = 0;
            this.numMealRoundTo.ValueChanged += new System.EventHandler(this.numMealRoundTo_ValueChanged);
            // 
            // lblMealRoundInfo
            // 
            this.lblMealRoundInfo.Location = new System.Drawing.Point(224, 10);
            this.lblMealRoundInfo.Name = "lblMealRoundInfo";
            this.lblMealRoundInfo.Size = new System.Drawing.Size(334, 98);
            this.lblMealRoundInfo.TabIndex = 17;
            this.lblMealRoundInfo.Text = "*<Examples of rounding go here.>";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(8, 47);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(137, 13);
            this.label26.TabIndex = 1;
            this.label26.Text = "**Round Up After (minutes):";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(8, 24);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(111, 13);
            this.label27.TabIndex = 0;
            this.label27.Text = "**Round To (minutes):";
            // 
            // gbMeal2
            // 
            this.gbMeal2.Controls.Add(this.lblM2TypeInfo);
            this.gbMeal2.Controls.Add(this.wtTimeM2Duration);
            this.gbMeal2.Controls.Add(this.cbM2Auto);
            this.gbMeal2.Controls.Add(this.groupBox9);
            this.gbMeal2.Controls.Add(this.lblM2Duration);
            this.gbMeal2.Controls.Add(this.cbM2Type);
            this.gbMeal2.Controls.Add(this.lblM2Type);
            this.gbMeal2.Location = new System.Drawing.Point(298, 8);
            this.gbMeal2.Name = "gbMeal2";
            this.gbMeal2.Size = new System.Drawing.Size(284, 241);
            this.gbMeal2.TabIndex = 2;
            this.gbMeal2.TabStop = false;
            this.gbMeal2.Enter += new System.EventHandler(this.gbMeal2_Enter);
            this.gbMeal2.Leave += new System.EventHandler(this.gbMeal2_Leave);
            // 
            // lblM2TypeInfo
            // 
            this.lblM2TypeInfo.Location = new System.Drawing.Point(164, 25);
            this.lblM2TypeInfo.Name = "lblM2TypeInfo";
            this.lblM2TypeInfo.Size = new System.Drawing.Size(114, 205);
            this.lblM2TypeInfo.TabIndex = 19;
            this.lblM2TypeInfo.Text = "*<Depending on the selection>";
            // 
            // wtTimeM2Duration
            // 
            this.wtTimeM2Duration.IsHours = false;
            this.wtTimeM2Duration.IsMilitary = false;
            this.wtTimeM2Duration.IsModified = true;
            this.wtTimeM2Duration.Location = new System.Drawing.Point(8, 83);
            this.wtTimeM2Duration.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeM2Duration.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeM2Duration.Name = "wtTimeM2Duration";
            this.wtTimeM2Duration.Size = new System.Drawing.Size(87, 20);
            this.wtTimeM2Duration.TabIndex = 2;
            this.wtTimeM2Duration.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeM2Duration.ValueMinutes = 720;
            this.wtTimeM2Duration.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeM2Duration_TimeChanged);
            // 
            // cbM2Auto
            // 
            this.cbM2Auto.AutoSize = true;
            this.cbM2Auto.Location = new System.Drawing.Point(8, 111);
            this.cbM2Auto.Name = "cbM2Auto";
            this.cbM2Auto.Size = new System.Drawing.Size(133, 17);
            this.cbM2Auto.TabIndex = 3;
            this.cbM2Auto.Text = "**Automatic Deduction";
            this.cbM2Auto.CheckedChanged += new System.EventHandler(this.cbM2Auto_CheckedChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.wtTimeM2Required);
            this.groupBox9.Controls.Add(this.label22);
            this.groupBox9.Controls.Add(this.rbM2Daily);
            this.groupBox9.Controls.Add(this.rbM2Prior);
            this.groupBox9.Controls.Add(this.lblM2TimeRequired);
            this.groupBox9.Location = new System.Drawing.Point(8, 137);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(146, 95);
            this.groupBox9.TabIndex = 4;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "**Daily Eligilibilty";
            // 
            // wtTimeM2Required
            // 
            this.wtTimeM2Required.IsHours = false;
            this.wtTimeM2Required.IsMilitary = false;
            this.wtTimeM2Required.IsModified = true;
            this.wtTimeM2Required.Location = new System.Drawing.Point(5, 34);
            this.wtTimeM2Required.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeM2Required.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeM2Required.Name = "wtTimeM2Required";
            this.wtTimeM2Required.Size = new System.Drawing.Size(87, 20);
            this.wtTimeM2Required.TabIndex = 0;
            this.wtTimeM2Required.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeM2Required.ValueMinutes = 720;
            this.wtTimeM2Required.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeM2Required_TimeChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(93, 37);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(52, 13);
            this.label22.TabIndex = 11;
            this.label22.Text = "**(hh:mm)";
            // 
            // rbM2Daily
            // 
            this.rbM2Daily.AutoSize = true;
            this.rbM2Daily.Location = new System.Drawing.Point(5, 76);
            this.rbM2Daily.Name = "rbM2Daily";
            this.rbM2Daily.Size = new System.Drawing.Size(123, 17);
            this.rbM2Daily.TabIndex = 2;
            this.rbM2Daily.Text = "**Daily Accumulation";
            this.rbM2Daily.CheckedChanged += new System.EventHandler(this.rbM2Daily_CheckedChanged);
            // 
            // rbM2Prior
            // 
            this.rbM2Prior.AutoSize = true;
            this.rbM2Prior.Location = new System.Drawing.Point(5, 59);
            this.rbM2Prior.Name = "rbM2Prior";
            this.rbM2Prior.Size = new System.Drawing.Size(121, 17);
            this.rbM2Prior.TabIndex = 1;
            this.rbM2Prior.Text = "**Prior Accumulation";
            this.rbM2Prior.CheckedChanged += new System.EventHandler(this.rbM2Prior_CheckedChanged);
            // 
            // lblM2TimeRequired
            // 
            this.lblM2TimeRequired.AutoSize = true;
            this.lblM2TimeRequired.Location = new System.Drawing.Point(5, 18);
            this.lblM2TimeRequired.Name = "lblM2TimeRequired";
            this.lblM2TimeRequired.Size = new System.Drawing.Size(79, 13);
            this.lblM2TimeRequired.TabIndex = 0;
            this.lblM2TimeRequired.Text = "**Time required";
            // 
            // lblM2Duration
            // 
            this.lblM2Duration.AutoSize = true;
            this.lblM2Duration.Location = new System.Drawing.Point(8, 64);
            this.lblM2Duration.Name = "lblM2Duration";
            this.lblM2Duration.Size = new System.Drawing.Size(98, 13);
            this.lblM2Duration.TabIndex = 12;
            this.lblM2Duration.Text = "**Duration (hh:mm):";
            // 
            // cbM2Type
            // 
            this.cbM2Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbM2Type.Location = new System.Drawing.Point(8, 36);
            this.cbM2Type.Name = "cbM2Type";
            this.cbM2Type.Size = new System.Drawing.Size(145, 21);
            this.cbM2Type.TabIndex = 1;
            this.cbM2Type.SelectedIndexChanged += new System.EventHandler(this.cbM2Type_SelectedIndexChanged);
            // 
            // lblM2Type
            // 
            this.lblM2Type.AutoSize = true;
            this.lblM2Type.Location = new System.Drawing.Point(8, 19);
            this.lblM2Type.Name = "lblM2Type";
            this.lblM2Type.Size = new System.Drawing.Size(42, 13);
            this.lblM2Type.TabIndex = 10;
            this.lblM2Type.Text = "**Type:";
            // 
            // cbMeal1
            // 
            this.cbMeal1.AutoSize = true;
            this.cbMeal1.Location = new System.Drawing.Point(20, 6);
            this.cbMeal1.Name = "cbMeal1";
            this.cbMeal1.Size = new System.Drawing.Size(66, 17);
            this.cbMeal1.TabIndex = 0;
            this.cbMeal1.Text = "**Meal 1";
            this.cbMeal1.CheckedChanged += new System.EventHandler(this.cbMeal1_CheckedChanged);
            // 
            // gbMeal1
            // 
            this.gbMeal1.Controls.Add(this.lblM1TypeInfo);
            this.gbMeal1.Controls.Add(this.wtTimeM1Duration);
            this.gbMeal1.Controls.Add(this.cbM1Auto);
            this.gbMeal1.Controls.Add(this.gbM1Eligible);
            this.gbMeal1.Controls.Add(this.lblM1Duration);
            this.gbMeal1.Controls.Add(this.cbM1Type);
            this.gbMeal1.Controls.Add(this.lblM1Type);
            this.gbMeal1.Location = new System.Drawing.Point(8, 8);
            this.gbMeal1.Name = "gbMeal1";
            this.gbMeal1.Size = new System.Drawing.Size(284, 241);
            this.gbMeal1.TabIndex = 1;
            this.gbMeal1.TabStop = false;
            this.gbMeal1.Enter += new System.EventHandler(this.gbMeal1_Enter);
            this.gbMeal1.Leave += new System.EventHandler(this.gbMeal1_Leave);
            // 
            // lblM1TypeInfo
            // 
            this.lblM1TypeInfo.Location = new System.Drawing.Point(164, 25);
            this.lblM1TypeInfo.Name = "lblM1TypeInfo";
            this.lblM1TypeInfo.Size = new System.Drawing.Size(114, 205);
            this.lblM1TypeInfo.TabIndex = 17;
            this.lblM1TypeInfo.Text = "*<Depending on the selection>";
            // 
            // wtTimeM1Duration
            // 
            this.wtTimeM1Duration.IsHours = false;
            this.wtTimeM1Duration.IsMilitary = false;
            this.wtTimeM1Duration.IsModified = true;
            this.wtTimeM1Duration.Location = new System.Drawing.Point(9, 83);
            this.wtTimeM1Duration.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeM1Duration.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeM1Duration.Name = "wtTimeM1Duration";
            this.wtTimeM1Duration.Size = new System.Drawing.Size(87, 20);
            this.wtTimeM1Duration.TabIndex = 1;
            this.wtTimeM1Duration.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeM1Duration.ValueMinutes = 720;
            this.wtTimeM1Duration.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeM1Duration_TimeChanged);
            // 
            // cbM1Auto
            // 
            this.cbM1Auto.AutoSize = true;
            this.cbM1Auto.Location = new System.Drawing.Point(9, 111);
            this.cbM1Auto.Name = "cbM1Auto";
            this.cbM1Auto.Size = new System.Drawing.Size(133, 17);
            this.cbM1Auto.TabIndex = 2;
            this.cbM1Auto.Text = "**Automatic Deduction";
            this.cbM1Auto.CheckedChanged += new System.EventHandler(this.cbM1Auto_CheckedChanged);
            // 
            // gbM1Eligible
            // 
            this.gbM1Eligible.Controls.Add(this.wtTimeM1Required);
            this.gbM1Eligible.Controls.Add(this.label18);
            this.gbM1Eligible.Controls.Add(this.rbM1Daily);
            this.gbM1Eligible.Controls.Add(this.rbM1Prior);
            this.gbM1Eligible.Controls.Add(this.lblM1TimeRequired);
            this.gbM1Eligible.Location = new System.Drawing.Point(9, 137);
            this.gbM1Eligible.Name = "gbM1Eligible";
            this.gbM1Eligible.Size = new System.Drawing.Size(146, 95);
            this.gbM1Eligible.TabIndex = 3;
            this.gbM1Eligible.TabStop = false;
            this.gbM1Eligible.Text = "**Daily Eligilibilty";
            // 
            // wtTimeM1Required
            // 
            this.wtTimeM1Required.IsHours = false;
            this.wtTimeM1Required.IsMilitary = false;
            this.wtTimeM1Required.IsModified = true;
            this.wtTimeM1Required.Location = new System.Drawing.Point(9, 34);
            this.wtTimeM1Required.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeM1Required.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeM1Required.Name = "wtTimeM1Required";
            this.wtTimeM1Required.Size = new System.Drawing.Size(84, 20);
            this.wtTimeM1Required.TabIndex = 0;
            this.wtTimeM1Required.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeM1Required.ValueMinutes = 720;
            this.wtTimeM1Required.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeM1Required_TimeChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(95, 37);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(52, 13);
            this.label18.TabIndex = 11;
            this.label18.Text = "**(hh:mm)";
            // 
            // rbM1Daily
            // 
            this.rbM1Daily.AutoSize = true;
            this.rbM1Daily.Location = new System.Drawing.Point(9, 76);
            this.rbM1Daily.Name = "rbM1Daily";
            this.rbM1Daily.Size = new System.Drawing.Size(123, 17);
            this.rbM1Daily.TabIndex = 2;
            this.rbM1Daily.Text = "**Daily Accumulation";
            this.rbM1Daily.CheckedChanged += new System.EventHandler(this.rbM1Daily_CheckedChanged);
            // 
            // rbM1Prior
            // 
            this.rbM1Prior.AutoSize = true;
            this.rbM1Prior.Location = new System.Drawing.Point(9, 59);
            this.rbM1Prior.Name = "rbM1Prior";
            this.rbM1Prior.Size = new System.Drawing.Size(121, 17);
            this.rbM1Prior.TabIndex = 1;
            this.rbM1Prior.Text = "**Prior Accumulation";
            this.rbM1Prior.CheckedChanged += new System.EventHandler(this.rbM1Prior_CheckedChanged);
            // 
            // lblM1TimeRequired
            // 
            this.lblM1TimeRequired.AutoSize = true;
            this.lblM1TimeRequired.Location = new System.Drawing.Point(9, 18);
            this.lblM1TimeRequired.Name = "lblM1TimeRequired";
            this.lblM1TimeRequired.Size = new System.Drawing.Size(79, 13);
            this.lblM1TimeRequired.TabIndex = 0;
            this.lblM1TimeRequired.Text = "**Time required";
            // 
            // lblM1Duration
            // 
            this.lblM1Duration.AutoSize = true;
            this.lblM1Duration.Location = new System.Drawing.Point(9, 64);
            this.lblM1Duration.Name = "lblM1Duration";
            this.lblM1Duration.Size = new System.Drawing.Size(98, 13);
            this.lblM1Duration.TabIndex = 12;
            this.lblM1Duration.Text = "**Duration (hh:mm):";
            // 
            // cbM1Type
            // 
            this.cbM1Type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbM1Type.Location = new System.Drawing.Point(9, 36);
            this.cbM1Type.Name = "cbM1Type";
            this.cbM1Type.Size = new System.Drawing.Size(146, 21);
            this.cbM1Type.TabIndex = 0;
            this.cbM1Type.SelectedIndexChanged += new System.EventHandler(this.cbM1Type_SelectedIndexChanged);
            // 
            // lblM1Type
            // 
            this.lblM1Type.AutoSize = true;
            this.lblM1Type.Location = new System.Drawing.Point(9, 19);
            this.lblM1Type.Name = "lblM1Type";
            this.lblM1Type.Size = new System.Drawing.Size(42, 13);
            this.lblM1Type.TabIndex = 10;
            this.lblM1Type.Text = "**Type:";
            // 
            // tabOvertime
            // 
            this.tabOvertime.Controls.Add(this.gbRegularHours);
            this.tabOvertime.Controls.Add(this.gbOT2After);
            this.tabOvertime.Controls.Add(this.gbOTDay);
            this.tabOvertime.Controls.Add(this.gbOTOptions);
            this.tabOvertime.Controls.Add(this.gbOTDefault);
            this.tabOvertime.Controls.Add(this.gbOTAfter);
            this.tabOvertime.Controls.Add(this.groupBox16);
            this.tabOvertime.Controls.Add(this.groupBox17);
            this.tabOvertime.Controls.Add(this.gbOTTotal);
            this.tabOvertime.Controls.Add(this.gbOTPayroll);
            this.tabOvertime.Controls.Add(this.gbOT2Total);
            this.tabOvertime.Controls.Add(this.gbOT2Payroll);
            this.tabOvertime.Location = new System.Drawing.Point(4, 22);
            this.tabOvertime.Name = "tabOvertime";
            this.tabOvertime.Size = new System.Drawing.Size(660, 396);
            this.tabOvertime.TabIndex = 4;
            this.tabOvertime.Text = "Overtime";
            this.tabOvertime.UseVisualStyleBackColor = true;
            // 
            // gbRegularHours
            // 
            this.gbRegularHours.Controls.Add(this.label19);
            this.gbRegularHours.Controls.Add(this.cbPayrollCode);
            this.gbRegularHours.Location = new System.Drawing.Point(431, 261);
            this.gbRegularHours.Name = "gbRegularHours";
            this.gbRegularHours.Size = new System.Drawing.Size(224, 91);
            this.gbRegularHours.TabIndex = 10;
            this.gbRegularHours.TabStop = false;
            this.gbRegularHours.Text = "Regular Hours Payroll Code";
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(6, 20);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(212, 43);
            this.label19.TabIndex = 26;
            this.label19.Text = "Pick the payroll code that will be associated with all regular (non-overtime) tim" +
                "e when payroll is exported.";
            // 
            // cbPayrollCode
            // 
            this.cbPayrollCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPayrollCode.Location = new System.Drawing.Point(9, 66);
            this.cbPayrollCode.Name = "cbPayrollCode";
            this.cbPayrollCode.Size = new System.Drawing.Size(207, 21);
            this.cbPayrollCode.Sorted = true;
            this.cbPayrollCode.TabIndex = 0;
            this.cbPayrollCode.SelectedIndexChanged += new System.EventHandler(this.cbPayrollCode_SelectedIndexChanged);
            // 
            // gbOT2After
            // 
            this.gbOT2After.Controls.Add(this.wtTimeOT2Day7);
            this.gbOT2After.Controls.Add(this.wtTimeOT2Day6);
            this.gbOT2After.Controls.Add(this.wtTimeOT2Day5);
            this.gbOT2After.Controls.Add(this.wtTimeOT2Day4);
            this.gbOT2After.Controls.Add(this.wtTimeOT2Day3);
            this.gbOT2After.Controls.Add(this.wtTimeOT2Day2);
            this.gbOT2After.Controls.Add(this.wtTimeOT2Day1);
            this.gbOT2After.Controls.Add(this.cbOT2OverDay7);
            this.gbOT2After.Controls.Add(this.cbOT2OverDay6);
            this.gbOT2After.Controls.Add(this.cbOT2OverDay5);
            this.gbOT2After.Controls.Add(this.cbOT2OverDay4);
            this.gbOT2After.Controls.Add(this.cbOT2OverDay3);
            this.gbOT2After.Controls.Add(this.cbOT2OverDay2);
            this.gbOT2After.Controls.Add(this.cbOT2OverDay1);
            this.gbOT2After.Location = new System.Drawing.Point(277, 48);
            this.gbOT2After.Name = "gbOT2After";
            this.gbOT2After.Size = new System.Drawing.Size(148, 192);
            this.gbOT2After.TabIndex = 4;
            this.gbOT2After.TabStop = false;
            this.gbOT2After.Text = "**Overtime 2 After (hh:mm)";
            // 
            // wtTimeOT2Day7
            // 
            this.wtTimeOT2Day7.IsHours = false;
            this.wtTimeOT2Day7.IsMilitary = false;
            this.wtTimeOT2Day7.IsModified = true;
            this.wtTimeOT2Day7.Location = new System.Drawing.Point(8, 161);
            this.wtTimeOT2Day7.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOT2Day7.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOT2Day7.Name = "wtTimeOT2Day7";
            this.wtTimeOT2Day7.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOT2Day7.TabIndex = 6;
            this.wtTimeOT2Day7.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOT2Day7.ValueMinutes = 720;
            this.wtTimeOT2Day7.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOT2Day7_TimeChanged);
            this.wtTimeOT2Day7.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOT2Day7_Validating);
            // 
            // wtTimeOT2Day6
            // 
            this.wtTimeOT2Day6.IsHours = false;
            this.wtTimeOT2Day6.IsMilitary = false;
            this.wtTimeOT2Day6.IsModified = true;
            this.wtTimeOT2Day6.Location = new System.Drawing.Point(8, 137);
            this.wtTimeOT2Day6.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOT2Day6.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOT2Day6.Name = "wtTimeOT2Day6";
            this.wtTimeOT2Day6.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOT2Day6.TabIndex = 5;
            this.wtTimeOT2Day6.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOT2Day6.ValueMinutes = 720;
            this.wtTimeOT2Day6.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOT2Day6_TimeChanged);
            this.wtTimeOT2Day6.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOT2Day6_Validating);
            // 
            // wtTimeOT2Day5
            // 
            this.wtTimeOT2Day5.IsHours = false;
            this.wtTimeOT2Day5.IsMilitary = false;
            this.wtTimeOT2Day5.IsModified = true;
            this.wtTimeOT2Day5.Location = new System.Drawing.Point(8, 113);
            this.wtTimeOT2Day5.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOT2Day5.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOT2Day5.Name = "wtTimeOT2Day5";
            this.wtTimeOT2Day5.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOT2Day5.TabIndex = 4;
            this.wtTimeOT2Day5.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOT2Day5.ValueMinutes = 720;
            this.wtTimeOT2Day5.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOT2Day5_TimeChanged);
            this.wtTimeOT2Day5.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOT2Day5_Validating);
            // 
            // wtTimeOT2Day4
            // 
            this.wtTimeOT2Day4.IsHours = false;
            this.wtTimeOT2Day4.IsMilitary = false;
            this.wtTimeOT2Day4.IsModified = true;
            this.wtTimeOT2Day4.Location = new System.Drawing.Point(8, 89);
            this.wtTimeOT2Day4.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOT2Day4.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOT2Day4.Name = "wtTimeOT2Day4";
            this.wtTimeOT2Day4.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOT2Day4.TabIndex = 3;
            this.wtTimeOT2Day4.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOT2Day4.ValueMinutes = 720;
            this.wtTimeOT2Day4.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOT2Day4_TimeChanged);
            this.wtTimeOT2Day4.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOT2Day4_Validating);
            // 
            // wtTimeOT2Day3
            // 
            this.wtTimeOT2Day3.IsHours = false;
            this.wtTimeOT2Day3.IsMilitary = false;
            this.wtTimeOT2Day3.IsModified = true;
            this.wtTimeOT2Day3.Location = new System.Drawing.Point(8, 65);
            this.wtTimeOT2Day3.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOT2Day3.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOT2Day3.Name = "wtTimeOT2Day3";
            this.wtTimeOT2Day3.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOT2Day3.TabIndex = 2;
            this.wtTimeOT2Day3.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOT2Day3.ValueMinutes = 720;
            this.wtTimeOT2Day3.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOT2Day3_TimeChanged);
            this.wtTimeOT2Day3.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOT2Day3_Validating);
            // 
            // wtTimeOT2Day2
            // 
            this.wtTimeOT2Day2.IsHours = false;
            this.wtTimeOT2Day2.IsMilitary = false;
            this.wtTimeOT2Day2.IsModified = true;
            this.wtTimeOT2Day2.Location = new System.Drawing.Point(8, 41);
            this.wtTimeOT2Day2.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOT2Day2.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOT2Day2.Name = "wtTimeOT2Day2";
            this.wtTimeOT2Day2.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOT2Day2.TabIndex = 1;
            this.wtTimeOT2Day2.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOT2Day2.ValueMinutes = 720;
            this.wtTimeOT2Day2.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOT2Day2_TimeChanged);
            this.wtTimeOT2Day2.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOT2Day2_Validating);
            // 
            // wtTimeOT2Day1
            // 
            this.wtTimeOT2Day1.IsHours = false;
            this.wtTimeOT2Day1.IsMilitary = false;
            this.wtTimeOT2Day1.IsModified = true;
            this.wtTimeOT2Day1.Location = new System.Drawing.Point(8, 17);
            this.wtTimeOT2Day1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOT2Day1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOT2Day1.Name = "wtTimeOT2Day1";
            this.wtTimeOT2Day1.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOT2Day1.TabIndex = 0;
            this.wtTimeOT2Day1.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOT2Day1.ValueMinutes = 720;
            this.wtTimeOT2Day1.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOT2Day1_TimeChanged);
            this.wtTimeOT2Day1.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOT2Day1_Validating);
            // 
            // cbOT2OverDay7
            // 
            this.cbOT2OverDay7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2OverDay7.Location = new System.Drawing.Point(82, 162);
            this.cbOT2OverDay7.Name = "cbOT2OverDay7";
            this.cbOT2OverDay7.Size = new System.Drawing.Size(59, 21);
            this.cbOT2OverDay7.TabIndex = 13;
            this.cbOT2OverDay7.SelectedIndexChanged += new System.EventHandler(this.cbOT2OverDay7_CheckStateChanged);
            // 
            // cbOT2OverDay6
            // 
            this.cbOT2OverDay6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2OverDay6.Location = new System.Drawing.Point(82, 138);
            this.cbOT2OverDay6.Name = "cbOT2OverDay6";
            this.cbOT2OverDay6.Size = new System.Drawing.Size(59, 21);
            this.cbOT2OverDay6.TabIndex = 12;
            this.cbOT2OverDay6.SelectedIndexChanged += new System.EventHandler(this.cbOT2OverDay6_CheckStateChanged);
            // 
            // cbOT2OverDay5
            // 
            this.cbOT2OverDay5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2OverDay5.Location = new System.Drawing.Point(82, 114);
            this.cbOT2OverDay5.Name = "cbOT2OverDay5";
            this.cbOT2OverDay5.Size = new System.Drawing.Size(59, 21);
            this.cbOT2OverDay5.TabIndex = 11;
            this.cbOT2OverDay5.SelectedIndexChanged += new System.EventHandler(this.cbOT2OverDay5_CheckStateChanged);
            // 
            // cbOT2OverDay4
            // 
            this.cbOT2OverDay4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2OverDay4.Location = new System.Drawing.Point(82, 90);
            this.cbOT2OverDay4.Name = "cbOT2OverDay4";
            this.cbOT2OverDay4.Size = new System.Drawing.Size(59, 21);
            this.cbOT2OverDay4.TabIndex = 10;
            this.cbOT2OverDay4.SelectedIndexChanged += new System.EventHandler(this.cbOT2OverDay4_CheckStateChanged);
            // 
            // cbOT2OverDay3
            // 
            this.cbOT2OverDay3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2OverDay3.Location = new System.Drawing.Point(82, 66);
            this.cbOT2OverDay3.Name = "cbOT2OverDay3";
            this.cbOT2OverDay3.Size = new System.Drawing.Size(59, 21);
            this.cbOT2OverDay3.TabIndex = 9;
            this.cbOT2OverDay3.SelectedIndexChanged += new System.EventHandler(this.cbOT2OverDay3_CheckStateChanged);
            // 
            // cbOT2OverDay2
            // 
            this.cbOT2OverDay2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2OverDay2.Location = new System.Drawing.Point(82, 42);
            this.cbOT2OverDay2.Name = "cbOT2OverDay2";
            this.cbOT2OverDay2.Size = new System.Drawing.Size(59, 21);
            this.cbOT2OverDay2.TabIndex = 8;
            this.cbOT2OverDay2.SelectedIndexChanged += new System.EventHandler(this.cbOT2OverDay2_CheckStateChanged);
            // 
            // cbOT2OverDay1
            // 
            this.cbOT2OverDay1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2OverDay1.Location = new System.Drawing.Point(82, 18);
            this.cbOT2OverDay1.Name = "cbOT2OverDay1";
            this.cbOT2OverDay1.Size = new System.Drawing.Size(59, 21);
            this.cbOT2OverDay1.TabIndex = 7;
            this.cbOT2OverDay1.SelectedIndexChanged += new System.EventHandler(this.cbOT2OverDay1_CheckStateChanged);
            // 
            // gbOTDay
            // 
            this.gbOTDay.Controls.Add(this.lblOTDay7);
            this.gbOTDay.Controls.Add(this.lblOTDay6);
            this.gbOTDay.Controls.Add(this.lblOTDay5);
            this.gbOTDay.Controls.Add(this.lblOTDay4);
            this.gbOTDay.Controls.Add(this.lblOTDay3);
            this.gbOTDay.Controls.Add(this.lblOTDay2);
            this.gbOTDay.Controls.Add(this.lblOTDay1);
            this.gbOTDay.Location = new System.Drawing.Point(16, 48);
            this.gbOTDay.Name = "gbOTDay";
            this.gbOTDay.Size = new System.Drawing.Size(104, 192);
            this.gbOTDay.TabIndex = 2;
            this.gbOTDay.TabStop = false;
            this.gbOTDay.Text = "**Day";
            // 
            // lblOTDay7
            // 
            this.lblOTDay7.AutoSize = true;
            this.lblOTDay7.Location = new System.Drawing.Point(10, 168);
            this.lblOTDay7.Name = "lblOTDay7";
            this.lblOTDay7.Size = new System.Drawing.Size(51, 13);
            this.lblOTDay7.TabIndex = 7;
            this.lblOTDay7.Text = "**Sunday";
            this.lblOTDay7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTDay6
            // 
            this.lblOTDay6.AutoSize = true;
            this.lblOTDay6.Location = new System.Drawing.Point(10, 144);
            this.lblOTDay6.Name = "lblOTDay6";
            this.lblOTDay6.Size = new System.Drawing.Size(57, 13);
            this.lblOTDay6.TabIndex = 6;
            this.lblOTDay6.Text = "**Saturday";
            this.lblOTDay6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTDay5
            // 
            this.lblOTDay5.AutoSize = true;
            this.lblOTDay5.Location = new System.Drawing.Point(10, 120);
            this.lblOTDay5.Name = "lblOTDay5";
            this.lblOTDay5.Size = new System.Drawing.Size(43, 13);
            this.lblOTDay5.TabIndex = 5;
            this.lblOTDay5.Text = "**Friday";
            this.lblOTDay5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTDay4
            // 
            this.lblOTDay4.AutoSize = true;
            this.lblOTDay4.Location = new System.Drawing.Point(10, 96);
            this.lblOTDay4.Name = "lblOTDay4";
            this.lblOTDay4.Size = new System.Drawing.Size(59, 13);
            this.lblOTDay4.TabIndex = 4;
            this.lblOTDay4.Text = "**Thursday";
            this.lblOTDay4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTDay3
            // 
            this.lblOTDay3.AutoSize = true;
            this.lblOTDay3.Location = new System.Drawing.Point(10, 72);
            this.lblOTDay3.Name = "lblOTDay3";
            this.lblOTDay3.Size = new System.Drawing.Size(72, 13);
            this.lblOTDay3.TabIndex = 3;
            this.lblOTDay3.Text = "**Wednesday";
            this.lblOTDay3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTDay2
            // 
            this.lblOTDay2.AutoSize = true;
            this.lblOTDay2.Location = new System.Drawing.Point(10, 48);
            this.lblOTDay2.Name = "lblOTDay2";
            this.lblOTDay2.Size = new System.Drawing.Size(56, 13);
            this.lblOTDay2.TabIndex = 1;
            this.lblOTDay2.Text = "**Tuesday";
            this.lblOTDay2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTDay1
            // 
            this.lblOTDay1.AutoSize = true;
            this.lblOTDay1.Location = new System.Drawing.Point(10, 24);
            this.lblOTDay1.Name = "lblOTDay1";
            this.lblOTDay1.Size = new System.Drawing.Size(53, 13);
            this.lblOTDay1.TabIndex = 0;
            this.lblOTDay1.Text = "**Monday";
            this.lblOTDay1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // gbOTOptions
            // 
            this.gbOTOptions.Controls.Add(this.cbOTOptionCalifornia);
            this.gbOTOptions.Controls.Add(this.cbOTOptionsExportScheduleOnly);
            this.gbOTOptions.Location = new System.Drawing.Point(431, 48);
            this.gbOTOptions.Name = "gbOTOptions";
            this.gbOTOptions.Size = new System.Drawing.Size(153, 192);
            this.gbOTOptions.TabIndex = 7;
            this.gbOTOptions.TabStop = false;
            this.gbOTOptions.Text = "**Options";
            // 
            // cbOTOptionCalifornia
            // 
            this.cbOTOptionCalifornia.Location = new System.Drawing.Point(8, 66);
            this.cbOTOptionCalifornia.Name = "cbOTOptionCalifornia";
            this.cbOTOptionCalifornia.Size = new System.Drawing.Size(139, 32);
            this.cbOTOptionCalifornia.TabIndex = 1;
            this.cbOTOptionCalifornia.Text = "**Apply California Overtime Rules";
            this.cbOTOptionCalifornia.CheckedChanged += new System.EventHandler(this.cbOTOptionCalifornia_CheckedChanged);
            // 
            // cbOTOptionsExportScheduleOnly
            // 
            this.cbOTOptionsExportScheduleOnly.Location = new System.Drawing.Point(8, 17);
            this.cbOTOptionsExportScheduleOnly.Name = "cbOTOptionsExportScheduleOnly";
            this.cbOTOptionsExportScheduleOnly.Size = new System.Drawing.Size(141, 47);
            this.cbOTOptionsExportScheduleOnly.TabIndex = 0;
            this.cbOTOptionsExportScheduleOnly.Text = "**Payroll Export Scheduled Regular Hours Only";
            this.cbOTOptionsExportScheduleOnly.CheckedChanged += new System.EventHandler(this.cbOTOptionsExportScheduleOnly_CheckedChanged);
            // 
            // gbOTDefault
            // 
            this.gbOTDefault.Controls.Add(this.rbOTAnd);
            this.gbOTDefault.Controls.Add(this.rbOTNone);
            this.gbOTDefault.Controls.Add(this.rbOTBest);
            this.gbOTDefault.Controls.Add(this.rbOTWeekly);
            this.gbOTDefault.Controls.Add(this.rbOTDaily);
            this.gbOTDefault.Location = new System.Drawing.Point(16, 8);
            this.gbOTDefault.Name = "gbOTDefault";
            this.gbOTDefault.Size = new System.Drawing.Size(568, 40);
            this.gbOTDefault.TabIndex = 0;
            this.gbOTDefault.TabStop = false;
            this.gbOTDefault.Text = "**Calculation Method";
            // 
            // rbOTAnd
            // 
            this.rbOTAnd.AutoSize = true;
            this.rbOTAnd.Location = new System.Drawing.Point(412, 16);
            this.rbOTAnd.Name = "rbOTAnd";
            this.rbOTAnd.Size = new System.Drawing.Size(137, 17);
            this.rbOTAnd.TabIndex = 4;
            this.rbOTAnd.Text = "**California And Method";
            this.rbOTAnd.CheckedChanged += new System.EventHandler(this.rbOTAnd_CheckedChanged);
            // 
            // rbOTNone
            // 
            this.rbOTNone.AutoSize = true;
            this.rbOTNone.Location = new System.Drawing.Point(347, 16);
            this.rbOTNone.Name = "rbOTNone";
            this.rbOTNone.Size = new System.Drawing.Size(59, 17);
            this.rbOTNone.TabIndex = 3;
            this.rbOTNone.Text = "**None";
            this.rbOTNone.CheckedChanged += new System.EventHandler(this.rbOTNone_CheckedChanged);
            // 
            // rbOTBest
            // 
            this.rbOTBest.AutoSize = true;
            this.rbOTBest.Location = new System.Drawing.Point(201, 16);
            this.rbOTBest.Name = "rbOTBest";
            this.rbOTBest.Size = new System.Drawing.Size(140, 17);
            this.rbOTBest.TabIndex = 2;
            this.rbOTBest.Text = "**Calculate Best Method";
            this.rbOTBest.CheckedChanged += new System.EventHandler(this.rbOTBest_CheckedChanged);
            // 
            // rbOTWeekly
            // 
            this.rbOTWeekly.AutoSize = true;
            this.rbOTWeekly.Location = new System.Drawing.Point(94, 16);
            this.rbOTWeekly.Name = "rbOTWeekly";
            this.rbOTWeekly.Size = new System.Drawing.Size(93, 17);
            this.rbOTWeekly.TabIndex = 1;
            this.rbOTWeekly.Text = "**Weekly Only";
            this.rbOTWeekly.CheckedChanged += new System.EventHandler(this.rbOTWeekly_CheckedChanged);
            // 
            // rbOTDaily
            // 
            this.rbOTDaily.AutoSize = true;
            this.rbOTDaily.Location = new System.Drawing.Point(8, 16);
            this.rbOTDaily.Name = "rbOTDaily";
            this.rbOTDaily.Size = new System.Drawing.Size(80, 17);
            this.rbOTDaily.TabIndex = 0;
            this.rbOTDaily.Text = "**Daily Only";
            this.rbOTDaily.CheckedChanged += new System.EventHandler(this.rbOTDaily_CheckedChanged);
            // 
            // gbOTAfter
            // 
            this.gbOTAfter.Controls.Add(this.wtTimeOTDay7);
            this.gbOTAfter.Controls.Add(this.wtTimeOTDay6);
            this.gbOTAfter.Controls.Add(this.wtTimeOTDay5);
            this.gbOTAfter.Controls.Add(this.wtTimeOTDay4);
            this.gbOTAfter.Controls.Add(this.wtTimeOTDay3);
            this.gbOTAfter.Controls.Add(this.wtTimeOTDay2);
            this.gbOTAfter.Controls.Add(this.wtTimeOTDay1);
            this.gbOTAfter.Controls.Add(this.cbOTOverDay7);
            this.gbOTAfter.Controls.Add(this.cbOTOverDay6);
            this.gbOTAfter.Controls.Add(this.cbOTOverDay5);
            this.gbOTAfter.Controls.Add(this.cbOTOverDay4);
            this.gbOTAfter.Controls.Add(this.cbOTOverDay3);
            this.gbOTAfter.Controls.Add(this.cbOTOverDay2);
            this.gbOTAfter.Controls.Add(this.cbOTOverDay1);
            this.gbOTAfter.Location = new System.Drawing.Point(112, 48);
            this.gbOTAfter.Name = "gbOTAfter";
            this.gbOTAfter.Size = new System.Drawing.Size(159, 192);
            this.gbOTAfter.TabIndex = 1;
            this.gbOTAfter.TabStop = false;
            this.gbOTAfter.Text = "**Overtime After (hh:mm)";
            // 
            // wtTimeOTDay7
            // 
            this.wtTimeOTDay7.IsHours = false;
            this.wtTimeOTDay7.IsMilitary = false;
            this.wtTimeOTDay7.IsModified = true;
            this.wtTimeOTDay7.Location = new System.Drawing.Point(16, 161);
            this.wtTimeOTDay7.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOTDay7.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOTDay7.Name = "wtTimeOTDay7";
            this.wtTimeOTDay7.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOTDay7.TabIndex = 6;
            this.wtTimeOTDay7.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOTDay7.ValueMinutes = 720;
            this.wtTimeOTDay7.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOTDay7_TimeChanged);
            this.wtTimeOTDay7.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOTDay7_Validating);
            // 
            // wtTimeOTDay6
            // 
            this.wtTimeOTDay6.IsHours = false;
            this.wtTimeOTDay6.IsMilitary = false;
            this.wtTimeOTDay6.IsModified = true;
            this.wtTimeOTDay6.Location = new System.Drawing.Point(16, 137);
            this.wtTimeOTDay6.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOTDay6.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOTDay6.Name = "wtTimeOTDay6";
            this.wtTimeOTDay6.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOTDay6.TabIndex = 5;
            this.wtTimeOTDay6.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOTDay6.ValueMinutes = 720;
            this.wtTimeOTDay6.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOTDay6_TimeChanged);
            this.wtTimeOTDay6.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOTDay6_Validating);
            // 
            // wtTimeOTDay5
            // 
            this.wtTimeOTDay5.IsHours = false;
            this.wtTimeOTDay5.IsMilitary = false;
            this.wtTimeOTDay5.IsModified = true;
            this.wtTimeOTDay5.Location = new System.Drawing.Point(16, 113);
            this.wtTimeOTDay5.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOTDay5.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOTDay5.Name = "wtTimeOTDay5";
            this.wtTimeOTDay5.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOTDay5.TabIndex = 4;
            this.wtTimeOTDay5.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOTDay5.ValueMinutes = 720;
            this.wtTimeOTDay5.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOTDay5_TimeChanged);
            this.wtTimeOTDay5.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOTDay5_Validating);
            // 
            // wtTimeOTDay4
            // 
            this.wtTimeOTDay4.IsHours = false;
            this.wtTimeOTDay4.IsMilitary = false;
            this.wtTimeOTDay4.IsModified = true;
            this.wtTimeOTDay4.Location = new System.Drawing.Point(16, 89);
            this.wtTimeOTDay4.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOTDay4.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOTDay4.Name = "wtTimeOTDay4";
            this.wtTimeOTDay4.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOTDay4.TabIndex = 3;
            this.wtTimeOTDay4.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOTDay4.ValueMinutes = 720;
            this.wtTimeOTDay4.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOTDay4_TimeChanged);
            this.wtTimeOTDay4.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOTDay4_Validating);
            // 
            // wtTimeOTDay3
            // 
            this.wtTimeOTDay3.IsHours = false;
            this.wtTimeOTDay3.IsMilitary = false;
            this.wtTimeOTDay3.IsModified = true;
            this.wtTimeOTDay3.Location = new System.Drawing.Point(16, 65);
            this.wtTimeOTDay3.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOTDay3.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOTDay3.Name = "wtTimeOTDay3";
            this.wtTimeOTDay3.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOTDay3.TabIndex = 2;
            this.wtTimeOTDay3.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOTDay3.ValueMinutes = 720;
            this.wtTimeOTDay3.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOTDay3_TimeChanged);
            this.wtTimeOTDay3.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOTDay3_Validating);
            // 
            // wtTimeOTDay2
            // 
            this.wtTimeOTDay2.IsHours = false;
            this.wtTimeOTDay2.IsMilitary = false;
            this.wtTimeOTDay2.IsModified = true;
            this.wtTimeOTDay2.Location = new System.Drawing.Point(16, 41);
            this.wtTimeOTDay2.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOTDay2.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOTDay2.Name = "wtTimeOTDay2";
            this.wtTimeOTDay2.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOTDay2.TabIndex = 1;
            this.wtTimeOTDay2.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOTDay2.ValueMinutes = 720;
            this.wtTimeOTDay2.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOTDay2_TimeChanged);
            this.wtTimeOTDay2.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOTDay2_Validating);
            // 
            // wtTimeOTDay1
            // 
            this.wtTimeOTDay1.IsHours = false;
            this.wtTimeOTDay1.IsMilitary = false;
            this.wtTimeOTDay1.IsModified = true;
            this.wtTimeOTDay1.Location = new System.Drawing.Point(16, 17);
            this.wtTimeOTDay1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtTimeOTDay1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtTimeOTDay1.Name = "wtTimeOTDay1";
            this.wtTimeOTDay1.Size = new System.Drawing.Size(72, 20);
            this.wtTimeOTDay1.TabIndex = 0;
            this.wtTimeOTDay1.Value = new System.DateTime(1900, 1, 1, 12, 0, 0, 0);
            this.wtTimeOTDay1.ValueMinutes = 720;
            this.wtTimeOTDay1.TimeChanged += new WtTime.TimeChangedHandler(this.wtTimeOTDay1_TimeChanged);
            this.wtTimeOTDay1.Validating += new System.ComponentModel.CancelEventHandler(this.wtTimeOTDay1_Validating);
            // 
            // cbOTOverDay7
            // 
            this.cbOTOverDay7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTOverDay7.Location = new System.Drawing.Point(90, 162);
            this.cbOTOverDay7.Name = "cbOTOverDay7";
            this.cbOTOverDay7.Size = new System.Drawing.Size(59, 21);
            this.cbOTOverDay7.TabIndex = 13;
            this.cbOTOverDay7.SelectedIndexChanged += new System.EventHandler(this.cbOTOverDay7_CheckStateChanged);
            // 
            // cbOTOverDay6
            // 
            this.cbOTOverDay6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTOverDay6.Location = new System.Drawing.Point(90, 138);
            this.cbOTOverDay6.Name = "cbOTOverDay6";
            this.cbOTOverDay6.Size = new System.Drawing.Size(59, 21);
            this.cbOTOverDay6.TabIndex = 12;
            this.cbOTOverDay6.SelectedIndexChanged += new System.EventHandler(this.cbOTOverDay6_CheckStateChanged);
            // 
            // cbOTOverDay5
            // 
            this.cbOTOverDay5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTOverDay5.Location = new System.Drawing.Point(90, 114);
            this.cbOTOverDay5.Name = "cbOTOverDay5";
            this.cbOTOverDay5.Size = new System.Drawing.Size(59, 21);
            this.cbOTOverDay5.TabIndex = 11;
            this.cbOTOverDay5.SelectedIndexChanged += new System.EventHandler(this.cbOTOverDay5_CheckStateChanged);
            // 
            // cbOTOverDay4
            // 
            this.cbOTOverDay4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTOverDay4.Location = new System.Drawing.Point(90, 90);
            this.cbOTOverDay4.Name = "cbOTOverDay4";
            this.cbOTOverDay4.Size = new System.Drawing.Size(59, 21);
            this.cbOTOverDay4.TabIndex = 10;
            this.cbOTOverDay4.SelectedIndexChanged += new System.EventHandler(this.cbOTOverDay4_CheckStateChanged);
            // 
            // cbOTOverDay3
            // 
            this.cbOTOverDay3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTOverDay3.Location = new System.Drawing.Point(90, 66);
            this.cbOTOverDay3.Name = "cbOTOverDay3";
            this.cbOTOverDay3.Size = new System.Drawing.Size(59, 21);
            this.cbOTOverDay3.TabIndex = 9;
            this.cbOTOverDay3.SelectedIndexChanged += new System.EventHandler(this.cbOTOverDay3_CheckStateChanged);
            // 
            // cbOTOverDay2
            // 
            this.cbOTOverDay2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTOverDay2.Location = new System.Drawing.Point(90, 42);
            this.cbOTOverDay2.Name = "cbOTOverDay2";
            this.cbOTOverDay2.Size = new System.Drawing.Size(59, 21);
            this.cbOTOverDay2.TabIndex = 8;
            this.cbOTOverDay2.SelectedIndexChanged += new System.EventHandler(this.cbOTOverDay2_CheckStateChanged);
            // 
            // cbOTOverDay1
            // 
            this.cbOTOverDay1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTOverDay1.Location = new System.Drawing.Point(90, 18);
            this.cbOTOverDay1.Name = "cbOTOverDay1";
            this.cbOTOverDay1.Size = new System.Drawing.Size(59, 21);
            this.cbOTOverDay1.TabIndex = 7;
            this.cbOTOverDay1.SelectedIndexChanged += new System.EventHandler(this.cbOTOverDay1_CheckStateChanged);
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.lblOTDaysReq);
            this.groupBox16.Controls.Add(this.lblOTWeeklyTotal);
            this.groupBox16.Location = new System.Drawing.Point(16, 232);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(104, 64);
            this.groupBox16.TabIndex = 8;
            this.groupBox16.TabStop = false;
            // 
            // lblOTDaysReq
            // 
            this.lblOTDaysReq.AutoSize = true;
            this.lblOTDaysReq.Location = new System.Drawing.Point(10, 45);
            this.lblOTDaysReq.Name = "lblOTDaysReq";
            this.lblOTDaysReq.Size = new System.Drawing.Size(88, 13);
            this.lblOTDaysReq.TabIndex = 9;
            this.lblOTDaysReq.Text = "**Days Required:";
            this.lblOTDaysReq.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTWeeklyTotal
            // 
            this.lblOTWeeklyTotal.AutoSize = true;
            this.lblOTWeeklyTotal.Location = new System.Drawing.Point(10, 21);
            this.lblOTWeeklyTotal.Name = "lblOTWeeklyTotal";
            this.lblOTWeeklyTotal.Size = new System.Drawing.Size(81, 13);
            this.lblOTWeeklyTotal.TabIndex = 8;
            this.lblOTWeeklyTotal.Text = "**Weekly Total:";
            this.lblOTWeeklyTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // groupBox17
            // 
            this.groupBox17.Controls.Add(this.lblOTPayrollCode);
            this.groupBox17.Controls.Add(this.lblOTPayFactor);
            this.groupBox17.Location = new System.Drawing.Point(16, 288);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(104, 64);
            this.groupBox17.TabIndex = 9;
            this.groupBox17.TabStop = false;
            // 
            // lblOTPayrollCode
            // 
            this.lblOTPayrollCode.AutoSize = true;
            this.lblOTPayrollCode.Location = new System.Drawing.Point(10, 40);
            this.lblOTPayrollCode.Name = "lblOTPayrollCode";
            this.lblOTPayrollCode.Size = new System.Drawing.Size(77, 13);
            this.lblOTPayrollCode.TabIndex = 11;
            this.lblOTPayrollCode.Text = "**Payroll Code:";
            this.lblOTPayrollCode.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblOTPayFactor
            // 
            this.lblOTPayFactor.AutoSize = true;
            this.lblOTPayFactor.Location = new System.Drawing.Point(10, 16);
            this.lblOTPayFactor.Name = "lblOTPayFactor";
            this.lblOTPayFactor.Size = new System.Drawing.Size(69, 13);
            this.lblOTPayFactor.TabIndex = 10;
            this.lblOTPayFactor.Text = "**Pay Factor:";
            this.lblOTPayFactor.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // gbOTTotal
            // 
            this.gbOTTotal.Controls.Add(this.label14);
            this.gbOTTotal.Controls.Add(this.label12);
            this.gbOTTotal.Controls.Add(this.numOTDaysRequired);
            this.gbOTTotal.Controls.Add(this.numOTTotal);
            this.gbOTTotal.Location = new System.Drawing.Point(112, 232);
            this.gbOTTotal.Name = "gbOTTotal";
            this.gbOTTotal.Size = new System.Drawing.Size(159, 64);
            this.gbOTTotal.TabIndex = 2;
            this.gbOTTotal.TabStop = false;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(94, 45);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(35, 13);
            this.label14.TabIndex = 3;
            this.label14.Text = "(days)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(94, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(39, 13);
            this.label12.TabIndex = 2;
            this.label12.Text = "(hours)";
            // 
            // numOTDaysRequired
            // 
            this.numOTDaysRequired.Location = new System.Drawing.Point(16, 38);
            this.numOTDaysRequired.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numOTDaysRequired.Name = "numOTDaysRequired";
            this.numOTDaysRequired.Size = new System.Drawing.Size(72, 20);
            this.numOTDaysRequired.TabIndex = 1;
            this.numOTDaysRequired.ValueChanged += new System.EventHandler(this.numOTDaysRequired_ValueChanged);
            // 
            // numOTTotal
            // 
            this.numOTTotal.DecimalPlaces = 2;
            this.numOTTotal.Location = new System.Drawing.Point(16, 14);
            this.numOTTotal.Maximum = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.numOTTotal.Name = "numOTTotal";
            this.numOTTotal.Size = new System.Drawing.Size(72, 20);
            this.numOTTotal.TabIndex = 0;
            this.numOTTotal.ValueChanged += new System.EventHandler(this.numOTTotal_ValueChanged);
            this.numOTTotal.Validating += new System.ComponentModel.CancelEventHandler(this.numOTTotal_Validating);
            // 
            // gbOTPayroll
            // 
            this.gbOTPayroll.Controls.Add(this.jnumOTPayFactor);
            this.gbOTPayroll.Controls.Add(this.cbOTPayrollCode);
            this.gbOTPayroll.Location = new System.Drawing.Point(112, 288);
            this.gbOTPayroll.Name = "gbOTPayroll";
            this.gbOTPayroll.Size = new System.Drawing.Size(159, 64);
            this.gbOTPayroll.TabIndex = 3;
            this.gbOTPayroll.TabStop = false;
            // 
            // jnumOTPayFactor
            // 
            this.jnumOTPayFactor.Location = new System.Drawing.Point(16, 16);
            this.jnumOTPayFactor.Name = "jnumOTPayFactor";
            this.jnumOTPayFactor.Size = new System.Drawing.Size(75, 20);
            this.jnumOTPayFactor.TabIndex = 0;
            this.jnumOTPayFactor.Text = "0.00";
            this.jnumOTPayFactor.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.jnumOTPayFactor.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.jnumOTPayFactor.ValueChanged += new System.EventHandler(this.jnumOTPayFactor_ValueChanged);
            // 
            // cbOTPayrollCode
            // 
            this.cbOTPayrollCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOTPayrollCode.Location = new System.Drawing.Point(16, 40);
            this.cbOTPayrollCode.Name = "cbOTPayrollCode";
            this.cbOTPayrollCode.Size = new System.Drawing.Size(135, 21);
            this.cbOTPayrollCode.Sorted = true;
            this.cbOTPayrollCode.TabIndex = 1;
            this.cbOTPayrollCode.SelectedIndexChanged += new System.EventHandler(this.cbOTPayrollCode_SelectedIndexChanged);
            // 
            // gbOT2Total
            // 
            this.gbOT2Total.Controls.Add(this.label17);
            this.gbOT2Total.Controls.Add(this.label16);
            this.gbOT2Total.Controls.Add(this.numOT2DaysRequired);
            this.gbOT2Total.Controls.Add(this.numOT2Total);
            this.gbOT2Total.Location = new System.Drawing.Point(277, 232);
            this.gbOT2Total.Name = "gbOT2Total";
            this.gbOT2Total.Size = new System.Drawing.Size(148, 64);
            this.gbOT2Total.TabIndex = 5;
            this.gbOT2Total.TabStop = false;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(86, 45);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(35, 13);
            this.label17.TabIndex = 4;
            this.label17.Text = "(days)";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(86, 21);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(39, 13);
            this.label16.TabIndex = 3;
            this.label16.Text = "(hours)";
            // 
            // numOT2DaysRequired
            // 
            this.numOT2DaysRequired.Location = new System.Drawing.Point(8, 38);
            this.numOT2DaysRequired.Maximum = new decimal(new int[] {
            7,
            0,
            0,
            0});
            this.numOT2DaysRequired.Name = "numOT2DaysRequired";
            this.numOT2DaysRequired.Size = new System.Drawing.Size(72, 20);
            this.numOT2DaysRequired.TabIndex = 1;
            this.numOT2DaysRequired.ValueChanged += new System.EventHandler(this.numOT2DaysRequired_ValueChanged);
            // 
            // numOT2Total
            // 
            this.numOT2Total.DecimalPlaces = 2;
            this.numOT2Total.Location = new System.Drawing.Point(8, 14);
            this.numOT2Total.Maximum = new decimal(new int[] {
            168,
            0,
            0,
            0});
            this.numOT2Total.Name = "numOT2Total";
            this.numOT2Total.Size = new System.Drawing.Size(72, 20);
            this.numOT2Total.TabIndex = 0;
            this.numOT2Total.ValueChanged += new System.EventHandler(this.numOT2Total_ValueChanged);
            this.numOT2Total.Validating += new System.ComponentModel.CancelEventHandler(this.numOT2Total_Validating);
            // 
            // gbOT2Payroll
            // 
            this.gbOT2Payroll.Controls.Add(this.jnumOT2PayFactor);
            this.gbOT2Payroll.Controls.Add(this.cbOT2PayrollCode);
            this.gbOT2Payroll.Location = new System.Drawing.Point(277, 288);
            this.gbOT2Payroll.Name = "gbOT2Payroll";
            this.gbOT2Payroll.Size = new System.Drawing.Size(148, 64);
            this.gbOT2Payroll.TabIndex = 6;
            this.gbOT2Payroll.TabStop = false;
            // 
            // jnumOT2PayFactor
            // 
            this.jnumOT2PayFactor.Location = new System.Drawing.Point(8, 16);
            this.jnumOT2PayFactor.Name = "jnumOT2PayFactor";
            this.jnumOT2PayFactor.Size = new System.Drawing.Size(75, 20);
            this.jnumOT2PayFactor.TabIndex = 0;
            this.jnumOT2PayFactor.Text = "0.00";
            this.jnumOT2PayFactor.TextAlignment = Janus.Windows.GridEX.TextAlignment.Far;
            this.jnumOT2PayFactor.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.jnumOT2PayFactor.ValueChanged += new System.EventHandler(this.jnumOT2PayFactor_ValueChanged);
            // 
            // cbOT2PayrollCode
            // 
            this.cbOT2PayrollCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOT2PayrollCode.Location = new System.Drawing.Point(8, 40);
            this.cbOT2PayrollCode.Name = "cbOT2PayrollCode";
            this.cbOT2PayrollCode.Size = new System.Drawing.Size(132, 21);
            this.cbOT2PayrollCode.Sorted = true;
            this.cbOT2PayrollCode.TabIndex = 1;
            this.cbOT2PayrollCode.SelectedIndexChanged += new System.EventHandler(this.cbOT2PayrollCode_SelectedIndexChanged);
            // 
            // tbGroupName
            // 
            this.tbGroupName.Location = new System.Drawing.Point(9, 15);
            this.tbGroupName.Name = "tbGroupName";
            this.tbGroupName.Size = new System.Drawing.Size(267, 20);
            this.tbGroupName.TabIndex = 0;
            this.tbGroupName.TextChanged += new System.EventHandler(this.tbGroupName_TextChanged);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(7, 537);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 22;
            this.btnHelp.Text = "**&Help (F1)";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(534, 537);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 21;
            this.btnClose.Text = "**&Exit";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // numPrior
            // 
            this.numPrior.Location = new System.Drawing.Point(394, 537);
            this.numPrior.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numPrior.Name = "numPrior";
            this.numPrior.Size = new System.Drawing.Size(40, 20);
            this.numPrior.TabIndex = 18;
            this.numPrior.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbPrior
            // 
            this.cbPrior.AutoSize = true;
            this.cbPrior.Location = new System.Drawing.Point(192, 539);
            this.cbPrior.Name = "cbPrior";
            this.cbPrior.Size = new System.Drawing.Size(199, 17);
            this.cbPrior.TabIndex = 17;
            this.cbPrior.Text = "**Apply changes to prior pay periods:";
            this.cbPrior.CheckedChanged += new System.EventHandler(this.cbPrior_CheckedChanged);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(456, 537);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 20;
            this.btnSave.Text = "**&Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gbGroupName
            // 
            this.gbGroupName.Controls.Add(this.tbGroupName);
            this.gbGroupName.Location = new System.Drawing.Point(7, 52);
            this.gbGroupName.Name = "gbGroupName";
            this.gbGroupName.Size = new System.Drawing.Size(598, 40);
            this.gbGroupName.TabIndex = 0;
            this.gbGroupName.TabStop = false;
            this.gbGroupName.Text = "**Group Name";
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
            this.toolStrip.Size = new System.Drawing.Size(682, 54);
            this.toolStrip.TabIndex = 27;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolPrevious
            // 
            this.toolPrevious.Image = ((System.Drawing.Image)(resources.GetObject("toolPrevious.Image")));
            this.toolPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrevious.Name = "toolPrevious";
            this.toolPrevious.Size = new System.Drawing.Size(102, 51);
            this.toolPrevious.Text = "**Previous Group";
            this.toolPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolPrevious.Click += new System.EventHandler(this.toolPrevious_Click);
            // 
            // toolNext
            // 
            this.toolNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.toolNext.Image = ((System.Drawing.Image)(resources.GetObject("toolNext.Image")));
            this.toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNext.Name = "toolNext";
            this.toolNext.Size = new System.Drawing.Size(93, 51);
            this.toolNext.Text = "**&Next Group";
            this.toolNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolNext.ButtonClick += new System.EventHandler(this.toolNext_ButtonClick);
            this.toolNext.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolNext_DropDownItemClicked);
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(7, 526);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(663, 4);
            this.groupBox5.TabIndex = 28;
            this.groupBox5.TabStop = false;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(212, 43);
            this.label10.TabIndex = 26;
            this.label10.Text = "** Pick the payroll code that will be associated with all regular (non-overtime) " +
                "time when payroll is exported.";
            // 
            // Groups
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(682, 568);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.gbGroupName);
            this.Controls.Add(this.tabGroup);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.numPrior);
            this.Controls.Add(this.cbPrior);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Groups";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Groups";
            this.Load += new System.EventHandler(this.Groups_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Groups_HelpRequested);
            this.tabGroup.ResumeLayout(false);
            this.tabSchedule.ResumeLayout(false);
            this.tabSchedule.PerformLayout();
            this.gbTest.ResumeLayout(false);
            this.gbTest.PerformLayout();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeLine1)).EndInit();
            this.gbOvernight.ResumeLayout(false);
            this.gbTemplate.ResumeLayout(false);
            this.gbTemplate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbSchedule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbDay)).EndInit();
            this.tabInOut.ResumeLayout(false);
            this.gbIn.ResumeLayout(false);
            this.gbIn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPrelim)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInGrace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInRoundAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numInRoundTo)).EndInit();
            this.gbOut.ResumeLayout(false);
            this.gbOut.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numConclude)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutGrace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutRoundAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOutRoundTo)).EndInit();
            this.tabBreaks.ResumeLayout(false);
            this.tabBreaks.PerformLayout();
            this.gbRounding.ResumeLayout(false);
            this.gbRounding.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numBreakRoundAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numBreakRoundTo)).EndInit();
            this.gbBreak1.ResumeLayout(false);
            this.gbBreak1.PerformLayout();
            this.gbB1Eligibility.ResumeLayout(false);
            this.gbB1Eligibility.PerformLayout();
            this.gbBreak2.ResumeLayout(false);
            this.gbBreak2.PerformLayout();
            this.gbB2Eligibility.ResumeLayout(false);
            this.gbB2Eligibility.PerformLayout();
            this.tabMeals.ResumeLayout(false);
            this.tabMeals.PerformLayout();
            this.gbMealRounding.ResumeLayout(false);
            this.gbMealRounding.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numMealRoundAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numMealRoundTo)).EndInit();
            this.gbMeal2.ResumeLayout(false);
            this.gbMeal2.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.gbMeal1.ResumeLayout(false);
            this.gbMeal1.PerformLayout();
            this.gbM1Eligible.ResumeLayout(false);
            this.gbM1Eligible.PerformLayout();
            this.tabOvertime.ResumeLayout(false);
            this.gbRegularHours.ResumeLayout(false);
            this.gbOT2After.ResumeLayout(false);
            this.gbOTDay.ResumeLayout(false);
            this.gbOTDay.PerformLayout();
            this.gbOTOptions.ResumeLayout(false);
            this.gbOTDefault.ResumeLayout(false);
            this.gbOTDefault.PerformLayout();
            this.gbOTAfter.ResumeLayout(false);
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.gbOTTotal.ResumeLayout(false);
            this.gbOTTotal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOTDaysRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOTTotal)).EndInit();
            this.gbOTPayroll.ResumeLayout(false);
            this.gbOTPayroll.PerformLayout();
            this.gbOT2Total.ResumeLayout(false);
            this.gbOT2Total.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numOT2DaysRequired)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numOT2Total)).EndInit();
            this.gbOT2Payroll.ResumeLayout(false);
            this.gbOT2Payroll.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPrior)).EndInit();
            this.gbGroupName.ResumeLayout(false);
            this.gbGroupName.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
