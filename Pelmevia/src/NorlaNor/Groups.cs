/*
 * Declares the fields of a Windows Forms dialog: a tab control and its pages, seven-item sets of
 * day-numbered WtTime, CheckBox, ComboBox, TextBox and Label controls, and numeric, check box,
 * radio button and Janus inputs, plus a few plain state fields and a helper reference. The class
 * is partial, so every other part of Groups shares these fields directly as instance members.
 * Besides the field initializers, the only behavior here is the Dispose override, which releases
 * the components container and then hands off to Form's own disposal.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Janus.Windows.TimeLine;
using Pelmevia.Generated;
namespace Pelmevia.NorlaNor
{
	public partial class Groups : System.Windows.Forms.Form
	{
		/// <summary>
		/// Dispose releases this container only when disposing is true and the field is non-null,
		/// and disposing a container also disposes the components added to it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabGroup;
		private System.Windows.Forms.TabPage tabSchedule;
		private System.Windows.Forms.GroupBox gbTemplate;
		private System.Windows.Forms.Label lblDay7;
		private System.Windows.Forms.Label lblDay6;
		private System.Windows.Forms.Label lblDay5;
		private System.Windows.Forms.Label lblDay4;
		private System.Windows.Forms.Label lblDay3;
		private System.Windows.Forms.Label lblDay2;
		private System.Windows.Forms.Label lblDay1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TabPage tabInOut;
		private System.Windows.Forms.GroupBox gbIn;
		private System.Windows.Forms.Label lblRoundUp;
		private System.Windows.Forms.CheckBox cbEarlyIn;
		private System.Windows.Forms.Label lblRoundTo;
		private System.Windows.Forms.GroupBox gbOut;
		private System.Windows.Forms.Label lblOutAfter;
		private System.Windows.Forms.CheckBox cbLateOut;
		private System.Windows.Forms.Label lblOutRoundTo;
		/// <summary>
		/// The field initializer sets this to false before any constructor body of Groups runs, so
		/// each new instance starts from false.
		/// </summary>
		private bool m_bDirty = false;
		private System.Windows.Forms.TabPage tabBreaks;
		private System.Windows.Forms.GroupBox gbRounding;
		private System.Windows.Forms.Label lblBreakRoundAfter;
		private System.Windows.Forms.Label lblBreakRoundTo;
		private System.Windows.Forms.CheckBox cbBreak1;
		private System.Windows.Forms.GroupBox gbBreak1;
		private System.Windows.Forms.CheckBox cbB1Auto;
		private System.Windows.Forms.GroupBox gbB1Eligibility;
		private System.Windows.Forms.Label lblB1EligTimeUnits;
		private System.Windows.Forms.RadioButton rbB1Daily;
		private System.Windows.Forms.RadioButton rbB1Prior;
		private System.Windows.Forms.Label lblB1EligTime;
		private System.Windows.Forms.Label lblB1Durration;
		private System.Windows.Forms.ComboBox cbB1Type;
		private System.Windows.Forms.Label lblB1Type;
		private System.Windows.Forms.CheckBox cbBreak2;
		private System.Windows.Forms.GroupBox gbBreak2;
		private System.Windows.Forms.CheckBox cbB2Auto;
		private System.Windows.Forms.GroupBox gbB2Eligibility;
		private System.Windows.Forms.Label lblB2EligTimeUnits;
		private System.Windows.Forms.RadioButton rbB2Daily;
		private System.Windows.Forms.RadioButton rbB2Prior;
		private System.Windows.Forms.Label lblB2EligTime;
		private System.Windows.Forms.Label lblB2Duration;
		private System.Windows.Forms.ComboBox cbB2Type;
		private System.Windows.Forms.Label lblB2Type;
		private System.Windows.Forms.TabPage tabMeals;
		private System.Windows.Forms.GroupBox gbMealRounding;
		private System.Windows.Forms.Label label26;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.CheckBox cbMeal2;
		private System.Windows.Forms.GroupBox gbMeal2;
		private System.Windows.Forms.CheckBox cbM2Auto;
		private System.Windows.Forms.GroupBox groupBox9;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.RadioButton rbM2Daily;
		private System.Windows.Forms.RadioButton rbM2Prior;
		private System.Windows.Forms.Label lblM2TimeRequired;
		private System.Windows.Forms.Label lblM2Duration;
		private System.Windows.Forms.ComboBox cbM2Type;
		private System.Windows.Forms.Label lblM2Type;
		private System.Windows.Forms.CheckBox cbMeal1;
		private System.Windows.Forms.GroupBox gbMeal1;
		private System.Windows.Forms.CheckBox cbM1Auto;
		private System.Windows.Forms.GroupBox gbM1Eligible;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.RadioButton rbM1Daily;
		private System.Windows.Forms.RadioButton rbM1Prior;
		private System.Windows.Forms.Label lblM1TimeRequired;
		private System.Windows.Forms.Label lblM1Duration;
		private System.Windows.Forms.ComboBox cbM1Type;
		private System.Windows.Forms.Label lblM1Type;
		private System.Windows.Forms.TextBox tbGroupName;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.NumericUpDown numPrior;
		private System.Windows.Forms.CheckBox cbPrior;
		private System.Windows.Forms.Button btnSave;

		/// <summary>
		/// There are fourteen WtTime fields here, an In and an Out for each of the numbers 1 to 7.
		/// After In1 they are declared from 7 down to 1, so the declaration order does not follow
		/// the day order.
		/// </summary>
		private WtTime wtScheduleIn1;
		private WtTime wtScheduleOut7;
		private WtTime wtScheduleIn7;
		private WtTime wtScheduleOut6;
		private WtTime wtScheduleIn6;
		private WtTime wtScheduleOut5;
		private WtTime wtScheduleIn5;
		private WtTime wtScheduleOut4;
		private WtTime wtScheduleIn4;
		private WtTime wtScheduleOut3;
		private WtTime wtScheduleIn3;
		private WtTime wtScheduleOut2;
		private WtTime wtScheduleIn2;
		private WtTime wtScheduleOut1;
		private System.Windows.Forms.GroupBox gbOvernight;
		private System.Windows.Forms.Label lblOvernight;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Being public, this reference can be read or replaced by any other class, not only by the
		/// parts of Groups. Until it is assigned it is null.
		/// </summary>
		public Pelmevia.Generated.WtGroups m_CurrentGroup;
		/// <summary>
		/// An ArrayList stores its elements as object, so code that reads an element must cast it
		/// back to its real type. A cast to the wrong type throws InvalidCastException at run time
		/// rather than failing at compile time.
		/// </summary>
		private System.Collections.ArrayList m_GroupKeys;
		/// <summary>
		/// This field is public and starts at 0, so outside code can both read it and set it.
		/// </summary>
		public int m_SelectedIndex = 0;
		private Janus.Windows.TimeLine.TimeLine timeLine1;
		private WtTime wtOvernight;
		private System.Windows.Forms.Label lblVisualDay;
		private System.Windows.Forms.Label lblVisualSchedule;
		private System.Windows.Forms.PictureBox pbSchedule;
		private System.Windows.Forms.PictureBox pbDay;
		private System.Windows.Forms.Label lblInEarlyInInfo;
		private System.Windows.Forms.Label lblOutLateOutInfo;
		private System.Windows.Forms.Label lblInRoundInfo;
		private System.Windows.Forms.Label lblOutRoundInfo;
		/// <summary>
		/// These two fields have no access modifier, so C# makes them private. A Hashtable indexer
		/// returns null for a missing key instead of throwing, so callers must check for null
		/// before casting the value.
		/// </summary>
		System.Collections.Hashtable m_FirstScheduleI;
		System.Collections.Hashtable m_FirstScheduleChk;
		private WtTime wtTimeB1Duration;
		private WtTime wtTimeB1Required;
		private WtTime wtTimeB2Duration;
		private WtTime wtTimeB2Required;
		private WtTime wtTimeM2Duration;
		private WtTime wtTimeM2Required;
		private WtTime wtTimeM1Duration;
		private WtTime wtTimeM1Required;

		private System.Windows.Forms.GroupBox gbGroupName;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolPrevious;
		private System.Windows.Forms.ToolStripSplitButton toolNext;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.CheckBox cbInOutOnly;
		private System.Windows.Forms.GroupBox groupBox21;
		private System.Windows.Forms.Label lblBreakRoundInfo;
		private System.Windows.Forms.Label lblB1TypeInfo;
		private System.Windows.Forms.Label lblB2TypeInfo;
		private System.Windows.Forms.NumericUpDown numInGrace;
		private System.Windows.Forms.NumericUpDown numInRoundAfter;
		private System.Windows.Forms.NumericUpDown numInRoundTo;
		private System.Windows.Forms.NumericUpDown numOutGrace;
		private System.Windows.Forms.NumericUpDown numOutRoundAfter;
		private System.Windows.Forms.NumericUpDown numOutRoundTo;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label lblInGraceInfo;
		private System.Windows.Forms.Label lblOutGraceInfo;
		private System.Windows.Forms.NumericUpDown numBreakRoundAfter;
		private System.Windows.Forms.NumericUpDown numBreakRoundTo;
		private System.Windows.Forms.Label lblM1TypeInfo;
		private System.Windows.Forms.NumericUpDown numMealRoundAfter;
		private System.Windows.Forms.NumericUpDown numMealRoundTo;
		private System.Windows.Forms.Label lblMealRoundInfo;
		private System.Windows.Forms.Label lblM2TypeInfo;
		private System.Windows.Forms.Label lblPrelimInfo;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.NumericUpDown numPrelim;
		private System.Windows.Forms.Label lblPrelim;
		private System.Windows.Forms.Label lblConcludeInfo;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.NumericUpDown numConclude;
		private System.Windows.Forms.Label lblConclude;
		private System.Windows.Forms.TabPage tabOvertime;
		private System.Windows.Forms.GroupBox gbOT2After;
		/// <summary>
		/// There are seven WtTime fields numbered 1 to 7, again declared from the highest number
		/// down.
		/// </summary>
		private WtTime wtTimeOT2Day7;
		private WtTime wtTimeOT2Day6;
		private WtTime wtTimeOT2Day5;
		private WtTime wtTimeOT2Day4;
		private WtTime wtTimeOT2Day3;
		private WtTime wtTimeOT2Day2;
		private WtTime wtTimeOT2Day1;
		/// <summary>
		/// This set holds seven ComboBox controls with the same numbering, one beside each numbered
		/// WtTime field above.
		/// </summary>
		private System.Windows.Forms.ComboBox cbOT2OverDay7;
		private System.Windows.Forms.ComboBox cbOT2OverDay6;
		private System.Windows.Forms.ComboBox cbOT2OverDay5;
		private System.Windows.Forms.ComboBox cbOT2OverDay4;
		private System.Windows.Forms.ComboBox cbOT2OverDay3;
		private System.Windows.Forms.ComboBox cbOT2OverDay2;
		private System.Windows.Forms.ComboBox cbOT2OverDay1;
		private System.Windows.Forms.GroupBox gbOTDay;
		private System.Windows.Forms.Label lblOTDay7;
		private System.Windows.Forms.Label lblOTDay6;
		private System.Windows.Forms.Label lblOTDay5;
		private System.Windows.Forms.Label lblOTDay4;
		private System.Windows.Forms.Label lblOTDay3;
		private System.Windows.Forms.Label lblOTDay2;
		private System.Windows.Forms.Label lblOTDay1;
		private System.Windows.Forms.GroupBox gbOTOptions;
		private System.Windows.Forms.CheckBox cbOTOptionCalifornia;
		private System.Windows.Forms.CheckBox cbOTOptionsExportScheduleOnly;
		private System.Windows.Forms.GroupBox gbOTDefault;
		private System.Windows.Forms.RadioButton rbOTAnd;
		private System.Windows.Forms.RadioButton rbOTNone;
		private System.Windows.Forms.RadioButton rbOTBest;
		private System.Windows.Forms.RadioButton rbOTWeekly;
		private System.Windows.Forms.RadioButton rbOTDaily;
		private System.Windows.Forms.GroupBox gbOTAfter;
		private WtTime wtTimeOTDay7;
		private WtTime wtTimeOTDay6;
		private WtTime wtTimeOTDay5;
		private WtTime wtTimeOTDay4;
		private WtTime wtTimeOTDay3;
		private WtTime wtTimeOTDay2;
		private WtTime wtTimeOTDay1;
		/// <summary>
		/// Like the OT2 set above, this holds seven ComboBox controls numbered 1 to 7 that sit
		/// alongside the seven wtTimeOTDay fields.
		/// </summary>
		private System.Windows.Forms.ComboBox cbOTOverDay7;
		private System.Windows.Forms.ComboBox cbOTOverDay6;
		private System.Windows.Forms.ComboBox cbOTOverDay5;
		private System.Windows.Forms.ComboBox cbOTOverDay4;
		private System.Windows.Forms.ComboBox cbOTOverDay3;
		private System.Windows.Forms.ComboBox cbOTOverDay2;
		private System.Windows.Forms.ComboBox cbOTOverDay1;
		private System.Windows.Forms.GroupBox groupBox16;
		private System.Windows.Forms.Label lblOTDaysReq;
		private System.Windows.Forms.Label lblOTWeeklyTotal;
		private System.Windows.Forms.GroupBox groupBox17;
		private System.Windows.Forms.Label lblOTPayrollCode;
		private System.Windows.Forms.Label lblOTPayFactor;
		private System.Windows.Forms.GroupBox gbOTTotal;
		private System.Windows.Forms.NumericUpDown numOTDaysRequired;
		private System.Windows.Forms.NumericUpDown numOTTotal;
		private System.Windows.Forms.GroupBox gbOTPayroll;
		/// <summary>
		/// NumericEditBox comes from the Janus GridEX edit-control library rather than from
		/// System.Windows.Forms, so its value and events follow that library's API instead of
		/// NumericUpDown's.
		/// </summary>
		private Janus.Windows.GridEX.EditControls.NumericEditBox jnumOTPayFactor;
		private System.Windows.Forms.ComboBox cbOTPayrollCode;
		private System.Windows.Forms.GroupBox gbOT2Total;
		private System.Windows.Forms.NumericUpDown numOT2DaysRequired;
		private System.Windows.Forms.NumericUpDown numOT2Total;
		private System.Windows.Forms.GroupBox gbOT2Payroll;
		private Janus.Windows.GridEX.EditControls.NumericEditBox jnumOT2PayFactor;
		private System.Windows.Forms.ComboBox cbOT2PayrollCode;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.GroupBox gbRegularHours;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.ComboBox cbPayrollCode;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.GroupBox gbTest;
		/// <summary>
		/// There are fourteen TextBox fields, a DayEnd and a DayStart for each of the numbers 1 to
		/// 7.
		/// </summary>
		private System.Windows.Forms.TextBox tbDayEnd7;
		private System.Windows.Forms.TextBox tbDayEnd6;
		private System.Windows.Forms.TextBox tbDayEnd5;
		private System.Windows.Forms.TextBox tbDayEnd4;
		private System.Windows.Forms.TextBox tbDayEnd3;
		private System.Windows.Forms.TextBox tbDayEnd2;
		private System.Windows.Forms.TextBox tbDayEnd1;
		private System.Windows.Forms.TextBox tbDayStart7;
		private System.Windows.Forms.TextBox tbDayStart6;
		private System.Windows.Forms.TextBox tbDayStart5;
		private System.Windows.Forms.TextBox tbDayStart4;
		private System.Windows.Forms.TextBox tbDayStart3;
		private System.Windows.Forms.TextBox tbDayStart2;
		private System.Windows.Forms.TextBox tbDayStart1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.DateTimePicker dtPickPunch;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label21;
		/// <summary>
		/// There are seven Label fields numbered 1 to 7, declared from 7 down to 1.
		/// </summary>
		private System.Windows.Forms.Label lblBoundsDay7;
		private System.Windows.Forms.Label lblBoundsDay6;
		private System.Windows.Forms.Label lblBoundsDay5;
		private System.Windows.Forms.Label lblBoundsDay4;
		private System.Windows.Forms.Label lblBoundsDay3;
		private System.Windows.Forms.Label lblBoundsDay2;
		private System.Windows.Forms.Label lblBoundsDay1;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.CheckBox cbReportTardyEmployees;
		private System.Windows.Forms.CheckBox checkInShiftBuffer;
		private System.Windows.Forms.CheckBox checkOutShiftBuffer;

		private System.Windows.Forms.CheckBox cbInSchedule;
		private System.Windows.Forms.CheckBox cbOutSchedule;
		private System.Windows.Forms.RadioButton rbInPenalty;
		private System.Windows.Forms.RadioButton rbInGrace;
		private System.Windows.Forms.RadioButton rbOutPenalty;
		private System.Windows.Forms.RadioButton rbOutGrace;
		private System.Windows.Forms.Label labelWorking;
		/// <summary>
		/// These seven fields are CheckBox controls, not WtTime, even though they share the
		/// wtSchedule prefix with the time fields. Their values are therefore read through Checked
		/// rather than through any WtTime member.
		/// </summary>
		private System.Windows.Forms.CheckBox wtScheduleWorking1;
		private System.Windows.Forms.CheckBox wtScheduleWorking7;
		private System.Windows.Forms.CheckBox wtScheduleWorking6;
		private System.Windows.Forms.CheckBox wtScheduleWorking5;
		private System.Windows.Forms.CheckBox wtScheduleWorking4;
		private System.Windows.Forms.CheckBox wtScheduleWorking3;
		private System.Windows.Forms.CheckBox wtScheduleWorking2;

		/// <summary>
		/// With no access modifier this field is private, and its initializer sets it to false for
		/// each new instance.
		/// </summary>
		bool m_bDumpMode = false;
		
		/// <summary>
		/// This reference stays null until some code in Groups assigns it. Any use of it before
		/// that assignment throws NullReferenceException.
		/// </summary>
		private GroupWorkingHelper	m_GroupWorkingHelper;

		/// <summary>
		/// Form's public Dispose() calls this override with disposing set to true. A call with
		/// false only lets the base class release unmanaged resources.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Other managed objects are touched only when disposing is true. With false they may
			// already have been finalized, so calling into them could fail.
			if( disposing )
			{
				// The null check keeps Dispose from throwing when the container was never created,
				// for example if construction failed early.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base call runs on both paths, whatever the value of disposing, so Form still
			// releases its own resources. If this call were skipped or moved inside the if block,
			// the form's handle and its controls would not be released when disposing is false.
			base.Dispose( disposing );
		}
	}
}
