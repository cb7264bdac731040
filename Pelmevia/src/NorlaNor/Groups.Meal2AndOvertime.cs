/*
 * Drives the meal 2 and overtime sections of the Groups form by enabling, disabling and resetting
 * controls as the user's choices change. Meal 2 handlers run Meal2Setup to decide which meal-2
 * controls are usable. They then pass the same label and six controls to BreakMealInfoChanged and
 * the BreakMealType helpers. Overtime radio buttons map to a mode number for SetupOvertime, and
 * each day's OT and OT2 combo boxes go through SetCheckState and then CheckValid. Most other
 * handlers only call MakeDirty, and F2 toggles m_bDumpMode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	public partial class Groups : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sets meal 2's controls from two checkboxes. In/out-only wins and locks meal 2 into a
		/// fixed setup; otherwise the meal-2 checkbox alone decides whether its six inputs and info
		/// label are usable. cbMeal2 itself is left enabled in both cases.
		/// </summary>
		private void Meal2Setup()
		{
			cbMeal2.Enabled = true;

			if (cbInOutOnly.Checked) // No breaks for in out
			{
				// In/out-only mode forces meal 2 on with the index 1 type, no auto, both times at
				// DateTime.MinValue and the prior option. It then disables every one of these
				// inputs so the user cannot change the values.
				cbMeal2.Checked = true;
				
				cbM2Type.SelectedIndex = 1;
				cbM2Auto.Checked = false;
				wtTimeM2Duration.Value = DateTime.MinValue;
				wtTimeM2Required.Value = DateTime.MinValue;
				rbM2Prior.Checked = true;
				rbM2Daily.Checked = false;

				cbM2Type.Enabled = false;
				cbM2Auto.Enabled = false;
				wtTimeM2Duration.Enabled = false;
				wtTimeM2Required.Enabled = false;
				rbM2Prior.Enabled = false;
				rbM2Daily.Enabled = false;
				lblM2TypeInfo.Visible = false;
			}
			else
			{
				// Without in/out-only, both branches set the same six controls and the label to
				// one shared state, enabled and visible only while meal 2 is checked; the values
				// are kept either way.
				if (cbMeal2.Checked)
				{
					cbM2Type.Enabled = true;
					cbM2Auto.Enabled = true;
					wtTimeM2Duration.Enabled = true;
					wtTimeM2Required.Enabled = true;
					rbM2Prior.Enabled = true;
					rbM2Daily.Enabled = true;
					lblM2TypeInfo.Visible = true;
				}
				else
				{
					cbM2Type.Enabled = false;
					cbM2Auto.Enabled = false;
					wtTimeM2Duration.Enabled = false;
					wtTimeM2Required.Enabled = false;
					rbM2Prior.Enabled = false;
					rbM2Daily.Enabled = false;
					lblM2TypeInfo.Visible = false;
				}
			}
		}

		/// <summary>
		/// Applies the new type to the meal-2 controls first and then refreshes lblM2TypeInfo, so
		/// the info call reads the controls as the type helper left them.
		/// </summary>
		private void cbM2Type_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			BreakMealTypeChanged(cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily);
			BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);
		}

		private void cbMeal2_CheckedChanged(object sender, System.EventArgs e)
		{
			// Meal2Setup runs first because it may force cbMeal2 on and lock inputs; the info
			// label and the type helper below then read that result.
			Meal2Setup();
			BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);
			// Re-applies the type's enabled controls after Meal2Setup, keeping meal 2's values.
			// In/out-only mode keeps its locked setup.
			if (!cbInOutOnly.Checked)
				BreakMealTypeChangedNoValueReset(cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily);
			// The group box follows cbMeal2.Checked after Meal2Setup. In in/out-only mode
			// Meal2Setup forces the box checked, so gbMeal2 ends enabled while the inputs
			// Meal2Setup locked stay disabled.
			gbMeal2.Enabled = this.cbMeal2.Checked;
		}

		private void wtTimeM2Duration_TimeChanged(object sender)
		{
			// Each meal-2 input change (both times, both radio buttons and auto) makes the same
			// BreakMealInfoChanged call as the type and checkbox handlers, with the last argument
			// true, so the label is refreshed from the current six controls.
			BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);
		}

		private void wtTimeM2Required_TimeChanged(object sender)
		{
			BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);
		}

		private void rbM2Prior_CheckedChanged(object sender, System.EventArgs e)
		{
			BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);
		}

		private void rbM2Daily_CheckedChanged(object sender, System.EventArgs e)
		{
			BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);
		}

		private void cbM2Auto_CheckedChanged(object sender, System.EventArgs e)
		{
			BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);
		}

		private void gbMeal2_Enter(object sender, System.EventArgs e)
		{
			// Enter and Leave fire as focus moves into and out of the group box, so the info label
			// is boxed and blue only while meal 2 is being edited, and returns to no border and
			// black afterwards.
			this.lblM2TypeInfo.BorderStyle = BorderStyle.FixedSingle;
			this.lblM2TypeInfo.ForeColor = Color.Blue;
		}

		private void gbMeal2_Leave(object sender, System.EventArgs e)
		{
			this.lblM2TypeInfo.BorderStyle = BorderStyle.None;
			this.lblM2TypeInfo.ForeColor = Color.Black;
		}

		/// <summary>
		/// Shows the overtime groups for mode nType. Each call first disables all four After and
		/// Total groups and enables both payroll groups, so no enabled state from the previous mode
		/// survives. Layout is suspended around the changes.
		/// </summary>
		private void SetupOvertime(int nType)
		{
			this.SuspendLayout();
			this.gbOTAfter.Enabled = false;
			this.gbOT2After.Enabled = false;
			this.gbOTTotal.Enabled = false;
			this.gbOT2Total.Enabled = false;
			this.gbOTPayroll.Enabled = true;
			this.gbOT2Payroll.Enabled = true;
			// Mode 0 uses the After groups and zeroes the weekly totals and days required. Mode 1
			// uses the Total groups and zeroes all fourteen daily times. Mode 2 enables both
			// groups without clearing, and mode 3 also disables payroll. Any other value keeps
			// only payroll enabled. Example: switching from 2 to 1 keeps numOTTotal but clears
			// wtTimeOTDay1 through wtTimeOT2Day7.
			switch (nType)
			{
				case 0:
					this.gbOTAfter.Enabled = true;
					this.gbOT2After.Enabled = true;
					this.numOTTotal.Value = 0;
					this.numOTDaysRequired.Value = 0;
					this.numOT2Total.Value = 0;
					this.numOT2DaysRequired.Value = 0;
					break;
				case 1:
					this.gbOTTotal.Enabled = true;
					this.gbOT2Total.Enabled = true;
					this.wtTimeOTDay1.ValueMinutes = 0;
					this.wtTimeOTDay2.ValueMinutes = 0;
					this.wtTimeOTDay3.ValueMinutes = 0;
					this.wtTimeOTDay4.ValueMinutes = 0;
					this.wtTimeOTDay5.ValueMinutes = 0;
					this.wtTimeOTDay6.ValueMinutes = 0;
					this.wtTimeOTDay7.ValueMinutes = 0;
					this.wtTimeOT2Day1.ValueMinutes = 0;
					this.wtTimeOT2Day2.ValueMinutes = 0;
					this.wtTimeOT2Day3.ValueMinutes = 0;
					this.wtTimeOT2Day4.ValueMinutes = 0;
					this.wtTimeOT2Day5.ValueMinutes = 0;
					this.wtTimeOT2Day6.ValueMinutes = 0;
					this.wtTimeOT2Day7.ValueMinutes = 0;
					break;
				case 2:
					this.gbOTAfter.Enabled = true;
					this.gbOT2After.Enabled = true;
					this.gbOTTotal.Enabled = true;
					this.gbOT2Total.Enabled = true;
					break;
				case 3:
					this.gbOTPayroll.Enabled = false;
					this.gbOT2Payroll.Enabled = false;
					break;
				default:
					break;
			}
			this.ResumeLayout();
		}

		/// <summary>
		/// Loads a fixed preset: each day's OT time is 480 minutes (8 hours) and each OT2 time is
		/// 720 minutes (12 hours). Weekly totals are 40 and 60 with zero days required, and pay
		/// factors are 1.5 and 2.0. rbOTAnd is checked first; its handler's SetupOvertime(2) clears
		/// nothing, and the values are written afterwards anyway.
		/// </summary>
		private void SetupCaliforniaOvertime()
		{
			this.rbOTAnd.Checked = true;
			this.wtTimeOTDay1.ValueMinutes = 480;
			this.wtTimeOTDay2.ValueMinutes = 480;
			this.wtTimeOTDay3.ValueMinutes = 480;
			this.wtTimeOTDay4.ValueMinutes = 480;
			this.wtTimeOTDay5.ValueMinutes = 480;
			this.wtTimeOTDay6.ValueMinutes = 480;
			this.wtTimeOTDay7.ValueMinutes = 480;
			this.wtTimeOT2Day1.ValueMinutes = 720;
			this.wtTimeOT2Day2.ValueMinutes = 720;
			this.wtTimeOT2Day3.ValueMinutes = 720;
			this.wtTimeOT2Day4.ValueMinutes = 720;
			this.wtTimeOT2Day5.ValueMinutes = 720;
			this.wtTimeOT2Day6.ValueMinutes = 720;
			this.wtTimeOT2Day7.ValueMinutes = 720;
			// The weekly pair keeps numOTTotal below numOT2Total (40 < 60), which the Validating
			// handlers below require whenever the OT2 total is above zero.
			this.numOTTotal.Value = 40;
			this.numOTDaysRequired.Value = 0;
			this.numOT2Total.Value = 60;
			this.numOT2DaysRequired.Value = 0;
            this.jnumOTPayFactor.Value = 1.5;
            this.jnumOT2PayFactor.Value = 2.0;
		}

		/// <summary>
		/// Links one side of a day's OT/OT2 pair to the other using combo indexes. After MakeDirty,
		/// the changed combo and its time start enabled. Index 1 clears and locks its own time,
		/// forces the partner to index 2, and clears and locks the partner's combo and time. Index
		/// 2 clears and locks its own time unless the partner is at 1, in which case this combo is
		/// locked instead. With any other index the own time stays editable. The partner's time is
		/// re-enabled only when the partner is at 0.
		/// </summary>
		private void SetCheckState(System.Windows.Forms.ComboBox cbSetMe, WtTime wtMyTime, System.Windows.Forms.ComboBox cbOtherCheck, WtTime wtOtherTime)
		{
			this.MakeDirty();
			
			this.SuspendLayout();
			cbSetMe.Enabled = true;
			wtMyTime.Enabled = true;
			// Example: choosing index 1 on OT day 1 clears wtTimeOTDay1 and wtTimeOT2Day1 to
			// MinSqlDateTime and sets cbOT2OverDay1 to 2. That leaves only cbOTOverDay1 enabled
			// for that day.
			if (cbSetMe.SelectedIndex == 1)
			{
				wtMyTime.Enabled = false;
				wtMyTime.Value = CyvaVik.Members.MinSqlDateTime;
				wtOtherTime.Enabled = false;
				cbOtherCheck.SelectedIndex = 2;
				cbOtherCheck.Enabled = false;
				wtOtherTime.Value = CyvaVik.Members.MinSqlDateTime;
			}
			else if (cbSetMe.SelectedIndex == 2)
			{
				// A partner at index 1 has already forced this side to 2 through the branch above,
				// so this combo is locked. Otherwise this side's time is cleared and the partner
				// is unlocked.
				if (cbOtherCheck.SelectedIndex != 1)
				{
					wtMyTime.Enabled = false;
					if (cbOtherCheck.SelectedIndex == 0)
					{
						wtOtherTime.Enabled = true;
					}
					cbOtherCheck.Enabled = true;
					wtMyTime.Value = CyvaVik.Members.MinSqlDateTime;
				}
				else
				{
					cbSetMe.Enabled = false;
					wtMyTime.Enabled = false;
				}
			}
			else
			{
				if (cbOtherCheck.SelectedIndex == 0)
				{
					wtOtherTime.Enabled = true;
				}
				cbOtherCheck.Enabled = true;
			}
			this.ResumeLayout();
		}
		
		/// <summary>
		/// Warns only when both combos are at index 0, both times are above MinSqlDateTime's time
		/// of day, and the OT time is at or after the OT2 time; focus then goes back to the OT
		/// time. Times cleared to MinSqlDateTime never trigger it, and only TimeOfDay is compared,
		/// so date parts are ignored. It returns true in every case, and callers ignore the result.
		/// </summary>
		private bool CheckValid(WtTime wtOT, WtTime wtOT2, Label lblDay, ComboBox cbCheckOT, ComboBox cbCheckOT2)
		{
			// Example: OT 10:00 and OT2 09:00 with both combos at 0 give 10:00 >= 09:00, so the
			// warning shows. OT 08:00 and OT2 12:00 pass.
			if (wtOT.Value.TimeOfDay >= wtOT2.Value.TimeOfDay)
			{
				if (wtOT2.Value.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay)
				{
					if (wtOT.Value.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay)
					{
						if ((cbCheckOT.SelectedIndex == 0) && (cbCheckOT2.SelectedIndex == 0))
						{
							System.Windows.Forms.MessageBox.Show("The Overtime After time for " + lblDay.Text + " can not be equal to or more than the Overtime 2 After time.", "Validation Error");
							wtOT.Focus();
						}
					}
				}
			}
			return true;
		}
		
		/// <summary>
		/// Each overtime radio button marks the form dirty on both check and uncheck, but only the
		/// newly checked one calls SetupOvertime, so a switch runs setup once.
		/// </summary>
		private void rbOTDaily_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
			if (rbOTDaily.Checked)
				this.SetupOvertime(0);
		}

		private void rbOTWeekly_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
			if (this.rbOTWeekly.Checked)
				this.SetupOvertime(1);
		}

		private void rbOTBest_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
			if (this.rbOTBest.Checked)
				this.SetupOvertime(2);
		}

		/// <summary>
		/// Turning the California option on loads the preset and makes rbOTAnd selectable. Turning
		/// it off disables rbOTAnd and moves the selection to rbOTBest, whose handler runs
		/// SetupOvertime(2), the same mode rbOTAnd used.
		/// </summary>
		private void cbOTOptionCalifornia_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
			if (this.cbOTOptionCalifornia.Checked)
			{
				this.SetupCaliforniaOvertime();
				this.rbOTAnd.Enabled = true;
			}
			else
			{
				this.rbOTAnd.Enabled = false;
				this.rbOTBest.Checked = true;
			}
		}

		private void rbOTNone_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
			if (this.rbOTNone.Checked)
				this.SetupOvertime(3);
		}

		/// <summary>
		/// rbOTAnd and rbOTBest both map to mode 2, so switching between them changes no enabled
		/// state or values here.
		/// </summary>
		private void rbOTAnd_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
			if (rbOTAnd.Checked)
				this.SetupOvertime(2);
		}

		/// <summary>
		/// Each day's OT combo runs the pair logic with itself as the changed side. It then
		/// re-checks that day's times, since the pair logic may have cleared them or re-enabled
		/// them.
		/// </summary>
		private void cbOTOverDay1_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOTOverDay1, wtTimeOTDay1, cbOT2OverDay1, wtTimeOT2Day1);
			this.CheckValid(wtTimeOTDay1, wtTimeOT2Day1, lblDay1, cbOTOverDay1, cbOT2OverDay1);
		}

		private void cbOTOverDay2_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOTOverDay2, wtTimeOTDay2, cbOT2OverDay2, wtTimeOT2Day2);
			this.CheckValid(wtTimeOTDay2, wtTimeOT2Day2, lblDay2, cbOTOverDay2, cbOT2OverDay2);
		}

		private void cbOTOverDay3_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOTOverDay3, wtTimeOTDay3, cbOT2OverDay3, wtTimeOT2Day3);
			this.CheckValid(wtTimeOTDay3, wtTimeOT2Day3, lblDay3, cbOTOverDay3, cbOT2OverDay3);
		}

		private void cbOTOverDay4_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOTOverDay4, wtTimeOTDay4, cbOT2OverDay4, wtTimeOT2Day4);
			this.CheckValid(wtTimeOTDay4, wtTimeOT2Day4, lblDay4, cbOTOverDay4, cbOT2OverDay4);
		}

		private void cbOTOverDay5_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOTOverDay5, wtTimeOTDay5, cbOT2OverDay5, wtTimeOT2Day5);
			this.CheckValid(wtTimeOTDay5, wtTimeOT2Day5, lblDay5, cbOTOverDay5, cbOT2OverDay5);
		}

		private void cbOTOverDay6_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOTOverDay6, wtTimeOTDay6, cbOT2OverDay6, wtTimeOT2Day6);
			this.CheckValid(wtTimeOTDay6, wtTimeOT2Day6, lblDay6, cbOTOverDay6, cbOT2OverDay6);
		}

		private void cbOTOverDay7_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOTOverDay7, wtTimeOTDay7, cbOT2OverDay7, wtTimeOT2Day7);
			this.CheckValid(wtTimeOTDay7, wtTimeOT2Day7, lblDay7, cbOTOverDay7, cbOT2OverDay7);
		}

		private void numOTTotal_ValueChanged(object sender, System.EventArgs e)
		{
			// Total, days-required, pay factor and payroll code edits only mark the form dirty;
			// the ordering of the two weekly totals is checked in the Validating handlers further
			// down.
			this.MakeDirty();
		}

		private void numOTDaysRequired_ValueChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		private void jnumOTPayFactor_ValueChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		private void cbOTPayrollCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		private void numOT2Total_ValueChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		private void numOT2DaysRequired_ValueChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		private void jnumOT2PayFactor_ValueChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		private void cbOT2PayrollCode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		/// <summary>
		/// OT2 combos swap the changed and partner roles for SetCheckState, but CheckValid keeps OT
		/// first because it compares the OT time against the OT2 time.
		/// </summary>
		private void cbOT2OverDay1_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOT2OverDay1, wtTimeOT2Day1, cbOTOverDay1, wtTimeOTDay1);
			this.CheckValid(wtTimeOTDay1, wtTimeOT2Day1, lblDay1, cbOTOverDay1, cbOT2OverDay1);
		}

		private void cbOT2OverDay2_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOT2OverDay2, wtTimeOT2Day2, cbOTOverDay2, wtTimeOTDay2);
			this.CheckValid(wtTimeOTDay2, wtTimeOT2Day2, lblDay2, cbOTOverDay2, cbOT2OverDay2);
		}

		private void cbOT2OverDay3_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOT2OverDay3, wtTimeOT2Day3, cbOTOverDay3, wtTimeOTDay3);
			this.CheckValid(wtTimeOTDay3, wtTimeOT2Day3, lblDay3, cbOTOverDay3, cbOT2OverDay3);
		}

		private void cbOT2OverDay4_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOT2OverDay4, wtTimeOT2Day4, cbOTOverDay4, wtTimeOTDay4);
			this.CheckValid(wtTimeOTDay4, wtTimeOT2Day4, lblDay4, cbOTOverDay4, cbOT2OverDay4);
		}

		private void cbOT2OverDay5_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOT2OverDay5, wtTimeOT2Day5, cbOTOverDay5, wtTimeOTDay5);
			this.CheckValid(wtTimeOTDay5, wtTimeOT2Day5, lblDay5, cbOTOverDay5, cbOT2OverDay5);
		}

		private void cbOT2OverDay6_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOT2OverDay6, wtTimeOT2Day6, cbOTOverDay6, wtTimeOTDay6);
			this.CheckValid(wtTimeOTDay6, wtTimeOT2Day6, lblDay6, cbOTOverDay6, cbOT2OverDay6);
		}

		private void cbOT2OverDay7_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.SetCheckState(cbOT2OverDay7, wtTimeOT2Day7, cbOTOverDay7, wtTimeOTDay7);
			this.CheckValid(wtTimeOTDay7, wtTimeOT2Day7, lblDay7, cbOTOverDay7, cbOT2OverDay7);
		}

		/// <summary>
		/// Rejects an OT weekly total that is not below the OT2 total, and an OT2 total of zero
		/// turns the rule off. Example: 40 and 60 pass, 60 and 60 fail, 60 and 0 pass. Setting
		/// e.Cancel keeps focus in the control until the values are fixed.
		/// </summary>
		private void numOTTotal_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (numOT2Total.Value > 0 && numOTTotal.Value >= numOT2Total.Value)
			{
				System.Windows.Forms.MessageBox.Show("Overtime Weekly Total must be less than Overtime 2 Weekly Total.", "Overtime Totals Not Valid");
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// Same test as numOTTotal_Validating, so leaving either box enforces the rule from
		/// whichever side the user edited.
		/// </summary>
		private void numOT2Total_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (numOT2Total.Value > 0 && numOTTotal.Value >= numOT2Total.Value)
			{
				System.Windows.Forms.MessageBox.Show("Overtime Weekly Total must be less than Overtime 2 Weekly Total.", "Overtime Totals Not Valid");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Leaving any daily OT or OT2 time re-runs that day's comparison. The event is never
		/// cancelled, so a bad pair only produces the warning and the focus move inside CheckValid.
		/// </summary>
		private void wtTimeOTDay1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay1, wtTimeOT2Day1, lblDay1, cbOTOverDay1, cbOT2OverDay1);
		}

		private void wtTimeOTDay2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay2, wtTimeOT2Day2, lblDay2, cbOTOverDay2, cbOT2OverDay2);
		}

		private void wtTimeOTDay3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay3, wtTimeOT2Day3, lblDay3, cbOTOverDay3, cbOT2OverDay3);
		}

		private void wtTimeOTDay4_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay4, wtTimeOT2Day4, lblDay4, cbOTOverDay4, cbOT2OverDay4);
		}

		private void wtTimeOTDay5_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay5, wtTimeOT2Day5, lblDay5, cbOTOverDay5, cbOT2OverDay5);
		}

		private void wtTimeOTDay6_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay6, wtTimeOT2Day6, lblDay6, cbOTOverDay6, cbOT2OverDay6);
		}

		private void wtTimeOTDay7_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay7, wtTimeOT2Day7, lblDay7, cbOTOverDay7, cbOT2OverDay7);
		}

		private void wtTimeOT2Day1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay1, wtTimeOT2Day1, lblDay1, cbOTOverDay1, cbOT2OverDay1);
		}

		private void wtTimeOT2Day2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay2, wtTimeOT2Day2, lblDay2, cbOTOverDay2, cbOT2OverDay2);
		}

		private void wtTimeOT2Day3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay3, wtTimeOT2Day3, lblDay3, cbOTOverDay3, cbOT2OverDay3);
		}

		private void wtTimeOT2Day4_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay4, wtTimeOT2Day4, lblDay4, cbOTOverDay4, cbOT2OverDay4);
		}

		private void wtTimeOT2Day5_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay5, wtTimeOT2Day5, lblDay5, cbOTOverDay5, cbOT2OverDay5);
		}

		private void wtTimeOT2Day6_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay6, wtTimeOT2Day6, lblDay6, cbOTOverDay6, cbOT2OverDay6);
		}

		private void wtTimeOT2Day7_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.CheckValid(wtTimeOTDay7, wtTimeOT2Day7, lblDay7, cbOTOverDay7, cbOT2OverDay7);
		}

		/// <summary>
		/// Time edits only mark the form dirty; the OT-before-OT2 check runs on Validating and
		/// after combo changes, not on each change.
		/// </summary>
		private void wtTimeOTDay1_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOTDay2_TimeChanged(object sender)
		{
			this.MakeDirty();
		}
		
		private void wtTimeOTDay3_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOTDay4_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOTDay5_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOTDay6_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOTDay7_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOT2Day1_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOT2Day2_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOT2Day3_TimeChanged(object sender)
		{
			this.MakeDirty();
		}
		
		private void wtTimeOT2Day4_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOT2Day5_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOT2Day6_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void wtTimeOT2Day7_TimeChanged(object sender)
		{
			this.MakeDirty();
		}

		private void cbOTOptionsExportScheduleOnly_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

		/// <summary>
		/// numPrior is usable only while cbPrior is checked, and its value is left as is when it is
		/// disabled.
		/// </summary>
		private void cbPrior_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbPrior.Checked)
			{
				numPrior.Enabled = true;
			}
			else
			{
				numPrior.Enabled = false;
			}
		}

		private void numInRoundAfter_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// F2 toggles m_bDumpMode and is consumed, so the base dialog handling never sees it; all
		/// other keys go to the base. keyData includes modifier bits, so Shift+F2 or Ctrl+F2 does
		/// not match.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool bRet = false;
			
			if (Keys.F2 == keyData)
			{
				bRet = true;
				m_bDumpMode = !m_bDumpMode;
			}

			if (!bRet)
				bRet = base.ProcessDialogKey (keyData);
				
			return bRet;
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.UpdateTestData();
		}
		
		/// <summary>
		/// Empties the fourteen start and end text boxes, one pair for each of days 1 to 7.
		/// </summary>
		private void ClearTestData()
		{
			tbDayStart1.Clear();
			tbDayEnd1.Clear();
			tbDayStart2.Clear();
			tbDayEnd2.Clear();
			tbDayStart3.Clear();
			tbDayEnd3.Clear();
			tbDayStart4.Clear();
			tbDayEnd4.Clear();
			tbDayStart5.Clear();
			tbDayEnd5.Clear();
			tbDayStart6.Clear();
			tbDayEnd6.Clear();
			tbDayStart7.Clear();
			tbDayEnd7.Clear();
		}

		private void wtScheduleWorking_CheckedChanged(object sender, System.EventArgs e)
		{
			this.MakeDirty();
		}

	}
}
