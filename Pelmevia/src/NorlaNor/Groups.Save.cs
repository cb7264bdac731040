/*
 * Saves the group form's edits into m_CurrentGroup and handles the form's navigation, close and
 * help buttons. Save copies the schedule, rounding, grace, break, meal and overtime controls into
 * the record. It validates along the way with ValidateSchedule, the break and meal duration checks
 * and CheckValidOvertimeSetup, and returns false at the first failure after showing a message.
 * GroupRules.Save runs only after every check passes; the group is then reloaded and timecards
 * recalculated, or a blank group is loaded when m_SelectedIndex is -1. The pay-type combos map to
 * one-letter codes by item position, so PopulateMealBreakTypes must add items in the order that
 * SetBreakMealType and GetBreakMealType expect.
 */
using System;
using System.Windows.Forms;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.NorlaNor.Rules;

namespace Pelmevia.NorlaNor
{
	public partial class Groups : Form
    {
        /// <summary>
        /// Adds the same five pay-type labels to each of the four break and meal combos. Item order
        /// is part of the stored data: positions 0 to 4 are read back as the codes Y, N, L, M and
        /// E, so inserting or reordering a label changes what is saved for every group. Calling
        /// this again without clearing the combos adds a second set of items.
        /// </summary>
        private void PopulateMealBreakTypes()
        {
            string sPaid = "Paid";
            string sUnPaid = "Unpaid";
            string sPaidLimited = "Paid Limited";
            string sUnpaidMin = "Unpaid Minimum";
            string sUnpaidMinEligible = "Unpaid Min. Unless Eligible";

            cbB1Type.Items.Add(sPaid);
            cbB1Type.Items.Add(sUnPaid);
            cbB1Type.Items.Add(sPaidLimited);
            cbB1Type.Items.Add(sUnpaidMin);
            cbB1Type.Items.Add(sUnpaidMinEligible);

            cbB2Type.Items.Add(sPaid);
            cbB2Type.Items.Add(sUnPaid);
            cbB2Type.Items.Add(sPaidLimited);
            cbB2Type.Items.Add(sUnpaidMin);
            cbB2Type.Items.Add(sUnpaidMinEligible);

            cbM1Type.Items.Add(sPaid);
            cbM1Type.Items.Add(sUnPaid);
            cbM1Type.Items.Add(sPaidLimited);
            cbM1Type.Items.Add(sUnpaidMin);
            cbM1Type.Items.Add(sUnpaidMinEligible);

            cbM2Type.Items.Add(sPaid);
            cbM2Type.Items.Add(sUnPaid);
            cbM2Type.Items.Add(sPaidLimited);
            cbM2Type.Items.Add(sUnpaidMin);
            cbM2Type.Items.Add(sUnpaidMinEligible);
        }

        /// <summary>
        /// Selects the combo item for a stored one-letter pay code: N selects index 1, L selects 2,
        /// M selects 3 and E selects 4. Any other value, including Y, null or an empty string,
        /// selects index 0 (Paid). The combo must already hold its five items, because setting
        /// SelectedIndex past the item count throws.
        /// </summary>
        private void SetBreakMealType(string sType, ComboBox cbCombo)
        {
            if (sType == "N")
            {
                cbCombo.SelectedIndex = 1;
            }
            else if (sType == "L")
            {
                cbCombo.SelectedIndex = 2;
            }
            else if (sType == "M")
            {
                cbCombo.SelectedIndex = 3;
            }
            else if (sType == "E")
            {
                cbCombo.SelectedIndex = 4;
            }
            else
            {
                cbCombo.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Inverse of SetBreakMealType: maps the selected position back to its code. Index 0 and
        /// also -1 (nothing selected) both give "Y", so an unselected combo is saved as Paid.
        /// Example: choosing "Unpaid Minimum" (index 3) returns "M", which Save then requires a
        /// nonzero duration for.
        /// </summary>
        private string GetBreakMealType(ComboBox cbCombo)
        {
            string paidType = "Y";

            if (cbCombo.SelectedIndex == 1)
                paidType = "N";
            else if (cbCombo.SelectedIndex == 2)
                paidType = "L";
            else if (cbCombo.SelectedIndex == 3)
                paidType = "M";
            else if (cbCombo.SelectedIndex == 4)
                paidType = "E";
            return paidType;

        }

        /// <summary>
        /// The form closes only when CheckDirty returns true; otherwise it stays open with its
        /// edits intact.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (CheckDirty())
                Close();
        }

        #region Next and Prev Group Navigation Before Save
        /// <summary>
        /// Moves to the previous group and wraps from the first to the last. With 4 group keys and
        /// index 0, the new index is 3. Layout is suspended around LoadGroup so its many control
        /// updates are laid out together, and nothing moves when CheckDirty returns false.
        /// </summary>
        private void toolPrevious_Click(object sender, EventArgs e)
        {
            this.SuspendLayout();
            if (CheckDirty())
            {
                if (m_SelectedIndex == 0)
                    m_SelectedIndex = m_GroupKeys.Count - 1;
                else
                    m_SelectedIndex--;

                LoadGroup();
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Moves to the next group and wraps from the last key back to the first. With 4 keys and
        /// index 3, the new index is 0. It uses the same CheckDirty gate and layout suspension as
        /// the Previous button.
        /// </summary>
        private void toolNext_ButtonClick(object sender, EventArgs e)
        {
            this.SuspendLayout();
            if (CheckDirty())
            {
                if (m_GroupKeys.Count - 1 == m_SelectedIndex)
                    m_SelectedIndex = 0;
                else
                    m_SelectedIndex++;

                LoadGroup();
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Jumps straight to a group chosen from the Next drop-down. The clicked item's position in
        /// DropDownItems becomes m_SelectedIndex, so the drop-down items must be listed in the same
        /// order as m_GroupKeys.
        /// </summary>
        private void toolNext_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.SuspendLayout();
            if (CheckDirty())
            {
                m_SelectedIndex = toolNext.DropDownItems.IndexOf(e.ClickedItem);
                LoadGroup();
            }
            this.ResumeLayout();
        }
        #endregion
        /// <summary>
        /// Checks one day's In/Out pair. A time at or below CyvaVik.Members.MinSqlDateTime counts
        /// as not entered. A pair passes when both times are empty or both are entered. When only
        /// one side is entered, the method shows a message, focuses the empty control and returns
        /// false. It does not compare the two times, so an Out earlier than the In still passes.
        /// </summary>
        private bool ValidateSchedule(WtTime wtIn, WtTime wtOut)
        {
            bool bValid = true;
            if (wtIn.Value <= CyvaVik.Members.MinSqlDateTime || wtOut.Value <= CyvaVik.Members.MinSqlDateTime)
            {
                if (wtIn.Value <= CyvaVik.Members.MinSqlDateTime && wtOut.Value > CyvaVik.Members.MinSqlDateTime)
                {
                    MessageBox.Show("If an Out time for a schedule is specified then the In time must also be specified. The Group was not saved.", "Schedule Error");
                    wtIn.Focus();
                    bValid = false;
                }
                else if (wtIn.Value > CyvaVik.Members.MinSqlDateTime && wtOut.Value <= CyvaVik.Members.MinSqlDateTime)
                {
                    MessageBox.Show("If an In time for a schedule is specified then the Out time must also be specified. The Group was not saved.", "Schedule Error");
                    wtOut.Focus();
                    bValid = false;
                }
            }
            return bValid;
        }

        private bool Save()
        {

            // bRes stays true through validation and is replaced by the result of GroupRules.Save.
            // Every failure path sets it to false before returning.
            bool bRes = true;
            try
            {
                // The name is copied before any check runs. An early return therefore leaves
                // m_CurrentGroup holding the new name and any other settings copied before the
                // failing check.
                m_CurrentGroup.GrpName = tbGroupName.Text;

                // The seven day pairs are checked in order, and the first bad pair ends the save.
                // Later pairs are not checked, so only one schedule error is reported at a time.
                if (!ValidateSchedule(wtScheduleIn1, wtScheduleOut1))
                {
                    bRes = false;
                    return bRes;
                }

                if (!ValidateSchedule(wtScheduleIn2, wtScheduleOut2))
                {
                    bRes = false;
                    return bRes;
                }

                if (!ValidateSchedule(wtScheduleIn3, wtScheduleOut3))
                {
                    bRes = false;
                    return bRes;
                }

                if (!ValidateSchedule(wtScheduleIn4, wtScheduleOut4))
                {
                    bRes = false;
                    return bRes;
                }

                if (!ValidateSchedule(wtScheduleIn5, wtScheduleOut5))
                {
                    bRes = false;
                    return bRes;
                }

                if (!ValidateSchedule(wtScheduleIn6, wtScheduleOut6))
                {
                    bRes = false;
                    return bRes;
                }

                if (!ValidateSchedule(wtScheduleIn7, wtScheduleOut7))
                {
                    bRes = false;
                    return bRes;
                }



                // Days with no schedule keep the minimum SQL date-time value on both their start
                // and end.
                m_CurrentGroup.GrpStart1 = wtScheduleIn1.Value;
                m_CurrentGroup.GrpStart2 = wtScheduleIn2.Value;
                m_CurrentGroup.GrpStart3 = wtScheduleIn3.Value;
                m_CurrentGroup.GrpStart4 = wtScheduleIn4.Value;
                m_CurrentGroup.GrpStart5 = wtScheduleIn5.Value;
                m_CurrentGroup.GrpStart6 = wtScheduleIn6.Value;
                m_CurrentGroup.GrpStart7 = wtScheduleIn7.Value;

                m_CurrentGroup.GrpEnd1 = wtScheduleOut1.Value;
                m_CurrentGroup.GrpEnd2 = wtScheduleOut2.Value;
                m_CurrentGroup.GrpEnd3 = wtScheduleOut3.Value;
                m_CurrentGroup.GrpEnd4 = wtScheduleOut4.Value;
                m_CurrentGroup.GrpEnd5 = wtScheduleOut5.Value;
                m_CurrentGroup.GrpEnd6 = wtScheduleOut6.Value;
                m_CurrentGroup.GrpEnd7 = wtScheduleOut7.Value;

                // Working days and the three payroll codes come from helpers that read their own
                // controls.
                m_CurrentGroup.GrpWorking = m_GroupWorkingHelper.GetWorkingCheck();
                m_CurrentGroup.GrpRegularPayrollCodeId = GetRegularPayrollCode();
                m_CurrentGroup.GrpOtPayrollCodeId = GetOTPayrollCode();
                m_CurrentGroup.GrpOt2PayrollCodeId = GetOT2PayrollCode();

                // The In/Out-only and tardy-notification options are stored as 0/1 integers, not
                // booleans.
                m_CurrentGroup.GrpInoutOnly = 0;
                if (cbInOutOnly.Checked)
                    m_CurrentGroup.GrpInoutOnly = 1;

                m_CurrentGroup.GrpTardyNotification = 0;
                if (cbReportTardyEmployees.Checked)
                    m_CurrentGroup.GrpTardyNotification = 1;

                // The numeric controls hold decimals, and the int casts drop any fractional part.
                m_CurrentGroup.GrpInRnd = (int)numInRoundTo.Value;
                m_CurrentGroup.RoundingInScheduleBased = cbInSchedule.Checked;
                m_CurrentGroup.GrpInRndAfter = (int)numInRoundAfter.Value;
                // The sign of the stored grace records which radio button is chosen: a positive
                // value when rbInGrace is checked, a negative one otherwise. Example: a grace of 5
                // minutes with the other option selected is saved as -5.
                if (rbInGrace.Checked)
                {
                    m_CurrentGroup.GrpInGrace = (int)numInGrace.Value;
                }
                else
                {
                    m_CurrentGroup.GrpInGrace = (int)(numInGrace.Value * -1);
                }

                // Early-in permission is stored as the text flag "Y" or "N".
                if (cbEarlyIn.Checked)
                    m_CurrentGroup.GrpInOk = "Y";
                else
                    m_CurrentGroup.GrpInOk = "N";

                m_CurrentGroup.PreBuffer = checkInShiftBuffer.Checked;

                m_CurrentGroup.GrpPrelim = (int)numPrelim.Value;

                m_CurrentGroup.GrpOutRnd = (int)numOutRoundTo.Value;
                m_CurrentGroup.RoundingOutScheduleBased = cbOutSchedule.Checked;
                m_CurrentGroup.GrpOutRndAfter = (int)numOutRoundAfter.Value;
                // Follows the same sign rule as the In grace: positive for rbOutGrace, negative
                // otherwise.
                if (rbOutGrace.Checked)
                {
                    m_CurrentGroup.GrpOutGrace = (int)numOutGrace.Value;
                }
                else
                {
                    m_CurrentGroup.GrpOutGrace = (int)(numOutGrace.Value * -1);
                }

                // Late-out permission is stored as "Y" or "N", like the early-in flag.
                if (cbLateOut.Checked)
                    m_CurrentGroup.GrpOutOk = "Y";
                else
                    m_CurrentGroup.GrpOutOk = "N";

                m_CurrentGroup.PostBuffer = checkOutShiftBuffer.Checked;

                m_CurrentGroup.GrpConclude = (int)numConclude.Value;


                // The break 1 exclusion is stored as 1 when checked and 0 otherwise.
                if (cbBreak1.Checked)
                    m_CurrentGroup.GrpBrk1Exclude = 1;
                else
                    m_CurrentGroup.GrpBrk1Exclude = 0;

                m_CurrentGroup.GrpAmPaid = GetBreakMealType(cbB1Type);

                m_CurrentGroup.GrpAmPeriod = wtTimeB1Duration.Value;
                // The duration is reduced to whole minutes from its hour and minute parts only.
                // Seconds and the date part are ignored. Example: a duration of 01:30 gives 60 +
                // 30 = 90.
                int nMinutes = wtTimeB1Duration.Value.Hour * 60 + wtTimeB1Duration.Value.Minute;
                // Paid Limited (L) and Unpaid Minimum (M) need a duration above zero; the other
                // pay types may be saved with none. The check is skipped while the duration
                // control is disabled, so a zero duration is then accepted.
                if (m_CurrentGroup.GrpAmPaid == "L" || m_CurrentGroup.GrpAmPaid == "M")
                {
                    if (nMinutes <= 0 && wtTimeB1Duration.Enabled)
                    {
                        MessageBox.Show("Break 1 requires a duration.", "Invalid Break 1 Setup");
                        bRes = false;
                        return bRes;
                    }
                }

                m_CurrentGroup.GrpAmPeriod = wtTimeB1Duration.Value;

                m_CurrentGroup.GrpAmAfter = wtTimeB1Required.Value;

                // Eligibility is stored as 0 when the Prior radio button is checked and 1
                // otherwise.
                if (rbB1Prior.Checked)
                    m_CurrentGroup.GrpBrk1Eligibility = 0;
                else
                    m_CurrentGroup.GrpBrk1Eligibility = 1;

                // A checked Auto box stores swipe code "A"; an unchecked one stores "N".
                if (cbB1Auto.Checked)
                    m_CurrentGroup.GrpAmSwipe = "A";
                else
                    m_CurrentGroup.GrpAmSwipe = "N";

                // Break 2 follows the break 1 pattern: exclusion flag, pay code, duration check
                // for L and M, required time, eligibility and swipe code.
                if (cbBreak2.Checked)
                    m_CurrentGroup.GrpBrk2Exclude = 1;
                else
                    m_CurrentGroup.GrpBrk2Exclude = 0;

                m_CurrentGroup.GrpPmPaid = GetBreakMealType(cbB2Type);

                m_CurrentGroup.GrpPmPeriod = wtTimeB2Duration.Value;
                // This reuses nMinutes from break 1, so it must be recomputed here before the
                // check.
                nMinutes = wtTimeB2Duration.Value.Hour * 60 + wtTimeB2Duration.Value.Minute;
                if (m_CurrentGroup.GrpPmPaid == "L" || m_CurrentGroup.GrpPmPaid == "M")
                {
                    if (nMinutes <= 0 && wtTimeB2Duration.Enabled)
                    {
                        MessageBox.Show("Break 2 requires a duration.", "Invalid Break 2 Setup");
                        bRes = false;
                        return bRes;
                    }
                }

                m_CurrentGroup.GrpPmAfter = wtTimeB2Required.Value;

                m_CurrentGroup.GrpPmPeriod = wtTimeB2Duration.Value;

                if (rbB2Prior.Checked)
                    m_CurrentGroup.GrpBrk2Eligibility = 0;
                else
                    m_CurrentGroup.GrpBrk2Eligibility = 1;

                if (cbB2Auto.Checked)
                    m_CurrentGroup.GrpPmSwipe = "A";
                else
                    m_CurrentGroup.GrpPmSwipe = "N";


                // Break rounding applies to both breaks and is stored once.
                m_CurrentGroup.GrpBrkRndUnit = (int)numBreakRoundTo.Value;
                m_CurrentGroup.GrpBrkRndAfter = (int)numBreakRoundAfter.Value;

                // Meal 1 uses the same sequence as the breaks, with its own round-to and
                // round-after values stored afterwards.
                if (cbMeal1.Checked)
                    m_CurrentGroup.GrpMeal1Exclude = 1;
                else
                    m_CurrentGroup.GrpMeal1Exclude = 0;

                m_CurrentGroup.GrpMealPaid = GetBreakMealType(cbM1Type);

                m_CurrentGroup.GrpMealPeriod = wtTimeM1Duration.Value;
                nMinutes = wtTimeM1Duration.Value.Hour * 60 + wtTimeM1Duration.Value.Minute;
                if (m_CurrentGroup.GrpMealPaid == "L" || m_CurrentGroup.GrpMealPaid == "M")
                {
                    if (nMinutes <= 0 && wtTimeM1Duration.Enabled)
                    {
                        MessageBox.Show("Meal 1 requires a duration.", "Invalid Meal 1 Setup");
                        bRes = false;
                        return bRes;
                    }
                }

                m_CurrentGroup.GrpMealAfter = wtTimeM1Required.Value;

                m_CurrentGroup.GrpMealPeriod = wtTimeM1Duration.Value;

                if (rbM1Prior.Checked)
                    m_CurrentGroup.GrpMeal1Eligibility = 0;
                else
                    m_CurrentGroup.GrpMeal1Eligibility = 1;

                if (cbM1Auto.Checked)
                    m_CurrentGroup.GrpMealSwipe = "A";
                else
                    m_CurrentGroup.GrpMealSwipe = "N";

                m_CurrentGroup.GrpMealRndUnit = (int)numMealRoundTo.Value;
                m_CurrentGroup.GrpMealRndAfter = (int)numMealRoundAfter.Value;

                // Meal 2 repeats the meal 1 sequence for its own controls.
                if (cbMeal2.Checked)
                    m_CurrentGroup.GrpMeal2Exclude = 1;
                else
                    m_CurrentGroup.GrpMeal2Exclude = 0;

                m_CurrentGroup.GrpMeal2Paid = GetBreakMealType(cbM2Type);

                m_CurrentGroup.GrpMeal2Period = wtTimeM2Duration.Value;
                nMinutes = wtTimeM2Duration.Value.Hour * 60 + wtTimeM2Duration.Value.Minute;
                if (m_CurrentGroup.GrpMeal2Paid == "L" || m_CurrentGroup.GrpMeal2Paid == "M")
                {
                    if (nMinutes <= 0 && wtTimeM2Duration.Enabled)
                    {
                        MessageBox.Show("Meal 2 requires a duration.", "Invalid Meal 2 Setup");
                        bRes = false;
                        return bRes;
                    }
                }

                m_CurrentGroup.GrpMeal2After = wtTimeM2Required.Value;

                m_CurrentGroup.GrpMeal2Period = wtTimeM2Duration.Value;

                if (rbM2Prior.Checked)
                    m_CurrentGroup.GrpMeal2Eligibility = 0;
                else
                    m_CurrentGroup.GrpMeal2Eligibility = 1;

                if (cbM2Auto.Checked)
                    m_CurrentGroup.GrpMeal2Swipe = "A";
                else
                    m_CurrentGroup.GrpMeal2Swipe = "N";

                // The California overtime option is stored as "Y" or "N".
                if (cbOTOptionCalifornia.Checked)
                    m_CurrentGroup.GrpCaCompany = "Y";
                else
                    m_CurrentGroup.GrpCaCompany = "N";

                // The chosen method radio button sets GrpOvtDayOrWk: Daily is 0, Weekly 1, Best 2,
                // And 3, and 4 when none is checked. Each chosen method is checked by
                // CheckValidOvertimeSetup before the overtime values are copied. With no method
                // chosen, no overtime check runs.
                if (rbOTDaily.Checked)
                {
                    m_CurrentGroup.GrpOvtDayOrWk = 0;
                    if (!CheckValidOvertimeSetup(0))
                    {
                        bRes = false;
                        return bRes;
                    }
                }
                else if (rbOTWeekly.Checked)
                {
                    m_CurrentGroup.GrpOvtDayOrWk = 1;
                    if (!CheckValidOvertimeSetup(1))
                    {
                        bRes = false;
                        return bRes;
                    }
                }
                else if (rbOTBest.Checked)
                {
                    m_CurrentGroup.GrpOvtDayOrWk = 2;
                    if (!CheckValidOvertimeSetup(2))
                    {
                        bRes = false;
                        return bRes;
                    }
                }
                else if (rbOTAnd.Checked)
                {
                    m_CurrentGroup.GrpOvtDayOrWk = 3;
                    // The And option is checked with type 2, so it gets the same rules and "Best
                    // Method" messages as Best.
                    if (!CheckValidOvertimeSetup(2))
                    {
                        bRes = false;
                        return bRes;
                    }
                }
                else
                    m_CurrentGroup.GrpOvtDayOrWk = 4;

                m_CurrentGroup.GrpOtPayrollCodeId = GetOTPayrollCode();
                m_CurrentGroup.GrpOvtPayFactor = (decimal)jnumOTPayFactor.Value;

                // GrpReg1 to GrpReg7 hold each day's first overtime threshold time.
                m_CurrentGroup.GrpReg1 = wtTimeOTDay1.Value;
                m_CurrentGroup.GrpReg2 = wtTimeOTDay2.Value;
                m_CurrentGroup.GrpReg3 = wtTimeOTDay3.Value;
                m_CurrentGroup.GrpReg4 = wtTimeOTDay4.Value;
                m_CurrentGroup.GrpReg5 = wtTimeOTDay5.Value;
                m_CurrentGroup.GrpReg6 = wtTimeOTDay6.Value;
                m_CurrentGroup.GrpReg7 = wtTimeOTDay7.Value;

                // Each GrpMlIn value stores the day's first overtime combo choice, not a time.
                // SaveOvertime gives the minimum SQL date-time plus 0, 1 or 2 minutes for combo
                // index 0, 1 or 2.
                m_CurrentGroup.GrpMlIn1 = SaveOvertime(cbOTOverDay1,wtTimeOTDay1);

                m_CurrentGroup.GrpMlIn2 = SaveOvertime(cbOTOverDay2, wtTimeOTDay2);
                m_CurrentGroup.GrpMlIn3 = SaveOvertime(cbOTOverDay3, wtTimeOTDay3);
                m_CurrentGroup.GrpMlIn4 = SaveOvertime(cbOTOverDay4, wtTimeOTDay4);
                m_CurrentGroup.GrpMlIn5 = SaveOvertime(cbOTOverDay5, wtTimeOTDay5);
                m_CurrentGroup.GrpMlIn6 = SaveOvertime(cbOTOverDay6, wtTimeOTDay6);
                m_CurrentGroup.GrpMlIn7 = SaveOvertime(cbOTOverDay7, wtTimeOTDay7);

                m_CurrentGroup.GrpOt2PayrollCodeId = GetOT2PayrollCode();
                m_CurrentGroup.GrpOt2PayFactor = (decimal)jnumOT2PayFactor.Value;

                m_CurrentGroup.GrpWklyOvtHrs = numOTTotal.Value;
                m_CurrentGroup.GrpWklyDaysReqd = numOTDaysRequired.Value;

                // GrpOvt1 to GrpOvt7 hold the second overtime threshold times, and GrpOv21 to
                // GrpOv27 encode their combos the same way as GrpMlIn.
                m_CurrentGroup.GrpOvt1 = wtTimeOT2Day1.Value;
                m_CurrentGroup.GrpOvt2 = wtTimeOT2Day2.Value;
                m_CurrentGroup.GrpOvt3 = wtTimeOT2Day3.Value;
                m_CurrentGroup.GrpOvt4 = wtTimeOT2Day4.Value;
                m_CurrentGroup.GrpOvt5 = wtTimeOT2Day5.Value;
                m_CurrentGroup.GrpOvt6 = wtTimeOT2Day6.Value;
                m_CurrentGroup.GrpOvt7 = wtTimeOT2Day7.Value;

                m_CurrentGroup.GrpOv21 = SaveOvertime(cbOT2OverDay1,wtTimeOT2Day1);
                m_CurrentGroup.GrpOv22 = SaveOvertime(cbOT2OverDay2, wtTimeOT2Day2);
                m_CurrentGroup.GrpOv23 = SaveOvertime(cbOT2OverDay3, wtTimeOT2Day3);
                m_CurrentGroup.GrpOv24 = SaveOvertime(cbOT2OverDay4, wtTimeOT2Day4);
                m_CurrentGroup.GrpOv25 = SaveOvertime(cbOT2OverDay5, wtTimeOT2Day5);
                m_CurrentGroup.GrpOv26 = SaveOvertime(cbOT2OverDay6, wtTimeOT2Day6);
                m_CurrentGroup.GrpOv27 = SaveOvertime(cbOT2OverDay7, wtTimeOT2Day7);

                m_CurrentGroup.GrpWklyOv2Hrs = numOT2Total.Value;
                m_CurrentGroup.GrpOv2DaysReqd = (int)numOT2DaysRequired.Value;

                // Export mode is stored as 1 when Schedule Only is checked and 0 otherwise.
                if (cbOTOptionsExportScheduleOnly.Checked)
                    m_CurrentGroup.GrpExpSchOrAct = 1;
                else
                    m_CurrentGroup.GrpExpSchOrAct = 0;

                // This is the only place where the group is written. Any exception thrown here is
                // handled by the catch blocks below.
                bRes = GroupRules.Save(m_CurrentGroup);

                if (bRes == true)
                {
                    // With a selected index, the saved group's id is taken from
                    // GroupRules.m_dLastUpdated, the record is reloaded and Recalc pushes the
                    // changes to timecards. With index -1, a blank group from GroupRules.New is
                    // loaded and focus goes to the name box for the next entry.
                    if (m_SelectedIndex > -1)
                    {
                        m_CurrentGroup.GrpId = GroupRules.m_dLastUpdated;
                        m_CurrentGroup.Retrieve();
                        Recalc();
                    }
                    else
                    {
                        m_CurrentGroup = GroupRules.New();
                        LoadGroup();
                        tbGroupName.Focus();
                    }
                }

            }
            catch (WtDbException d)
            {
                // Database errors are handled by error number. Each branch logs the message, and
                // every branch returns false except the Yes choice, which returns the result of a
                // second Save.
                switch (d.GetErrorNumber())
                {
                    case ErrorNumbers.DB_ERR_RECORD_UPDATED:
                        WaspLogger.Log(WtLogLevel.ERROR, "An error occured while trying to save the group: " + d.Message);
                        bRes = false;

                        // The user's answer decides how to recover. The Cancel and No branches
                        // also clear m_bDirty, so later CheckDirty calls see no pending edits.
                        DialogResult result = MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.GROUP_ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START, Text,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                        switch (result)
                        {
                            case DialogResult.Cancel: //Cancel (dialog closes, changes are lost).
                                Close();
                                bRes = false;
                                m_bDirty = false;
                                break;
                            case DialogResult.No: //Discard changes (settings are lost, view reloads existing).
                                // Rebuilds the screen from the database and discards the user's
                                // edits. The break and meal combos are cleared before
                                // PopulateMealBreakTypes adds their items again.
                                PopulatePayrollCodes();
                                cbB1Type.Items.Clear();
                                cbB2Type.Items.Clear();
                                cbM1Type.Items.Clear();
                                cbM2Type.Items.Clear();
                                PopulateMealBreakTypes();
                                SetupFirstDay();
                                LoadGroup();
                                LoadGroupNext();
                                UpdateInLabel();
                                UpdateOutLabel();
                                bRes = false;
                                m_bDirty = false;
                                break;
                            case DialogResult.Yes: //Save changes.
                                // Retrieve reloads the record from the database, and Save then
                                // copies every control over it again, so the form's values replace
                                // the stored ones. If the retry hits the same error, this dialog
                                // is shown again.
                                m_CurrentGroup.Retrieve();
                                bRes = this.Save();
                                break;
                        }
                        break;
                    case ErrorNumbers.DB_ERR_SQL_TIMEOUT:
                        // A timeout shows a localized message and is logged. No retry is offered.
                        MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.GROUP_ERROR_MSG_HANDLE_SQLTIMEOUT, Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        WaspLogger.Log(WtLogLevel.ERROR, "An error occured while trying to save the group: " + d.Message);
                        bRes = false;
                        break;
                    // Any other database error shows the exception text and logs it.
                    default:
                        MessageBox.Show("An error occured while trying to save the group: " + d.Message,
                            "Error Saving Group");
                        WaspLogger.Log(WtLogLevel.ERROR, "An error occured while trying to save the group: " + d.Message);
                        bRes = false;
                        break;
                }
            }
            catch (WtGroupException g)
            {
                // Group rule errors show the text from GetErrorMessage, while the log records the
                // exception's Message.
                string message = g.GetErrorMessage();
                MessageBox.Show(message, Text,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                WaspLogger.Log(WtLogLevel.ERROR, "An error occured while trying to save the group: " + g.Message);
                bRes = false;

            }
            catch (Exception e)
            {
                // Any other exception is shown and logged, and the save is reported as failed.
                MessageBox.Show("An error occured while trying to save the group: " + e.Message, "Error Saving Group");
                WaspLogger.Log(WtLogLevel.ERROR, "An error occured while trying to save the group: " + e.Message);
                bRes = false;
            }
            return bRes;
        }

        /// <summary>
        /// Checks one day's overtime entries, and only when the day has a scheduled In time. Times
        /// are compared by time of day only, and a time no later than that of MinSqlDateTime counts
        /// as empty. If either combo is at index 1, the day passes. Otherwise the day fails when
        /// the first time is empty and cbOT is not at index 2, or when cbOT is at index 2 and the
        /// second time is empty. On failure it focuses the control to fix and returns false without
        /// a message; the caller shows the message.
        /// </summary>
        private bool CheckValidOTSetup(WtTime oSchedule, WtTime wtOT, ComboBox cbOT, WtTime wtOT2, ComboBox cbOT2)
        {
            bool bResult = true;

            if (oSchedule.Value > CyvaVik.Members.MinSqlDateTime )
            {
                DateTime value = wtOT.Value;
                if (value.TimeOfDay <= CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOT.SelectedIndex == 2)
                {
                    if (cbOT.SelectedIndex != 1 && cbOT2.SelectedIndex != 1)
                    {
                        if (cbOT.SelectedIndex == 2)
                        {
                            if (wtOT2.Value.TimeOfDay <= CyvaVik.Members.MinSqlDateTime.TimeOfDay && cbOT2.SelectedIndex != 1)
                            {
                                wtOT2.Focus();
                                bResult = false;
                            }
                        }
                        else
                        {
                            wtOT.Focus();
                            bResult = false;
                        }
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// Works out three facts and then applies the rules of the chosen method. bPartialSetup
        /// means a scheduled day failed CheckValidOTSetup; the check stops at the first such day,
        /// whose control then has focus. bWeeklySetup means the weekly total is above zero. bSetup
        /// means at least one day has a first overtime time set or a combo that is not at index 0.
        /// </summary>
        private bool CheckValidOvertimeSetup(int nType)
        {
            bool bResult = true;
            bool bPartialSetup = false;

            if (!CheckValidOTSetup(wtScheduleIn1, wtTimeOTDay1, cbOTOverDay1, wtTimeOT2Day1, cbOT2OverDay1))
                bPartialSetup = true;
            else if (!CheckValidOTSetup(wtScheduleIn2, wtTimeOTDay2, cbOTOverDay2, wtTimeOT2Day2, cbOT2OverDay2))
                bPartialSetup = true;
            else if (!CheckValidOTSetup(wtScheduleIn3, wtTimeOTDay3, cbOTOverDay3, wtTimeOT2Day3, cbOT2OverDay3))
                bPartialSetup = true;
            else if (!CheckValidOTSetup(wtScheduleIn4, wtTimeOTDay4, cbOTOverDay4, wtTimeOT2Day4, cbOT2OverDay4))
                bPartialSetup = true;
            else if (!CheckValidOTSetup(wtScheduleIn5, wtTimeOTDay5, cbOTOverDay5, wtTimeOT2Day5, cbOT2OverDay5))
                bPartialSetup = true;
            else if (!CheckValidOTSetup(wtScheduleIn6, wtTimeOTDay6, cbOTOverDay6, wtTimeOT2Day6, cbOT2OverDay6))
                bPartialSetup = true;
            else if (!CheckValidOTSetup(wtScheduleIn7, wtTimeOTDay7, cbOTOverDay7, wtTimeOT2Day7, cbOT2OverDay7))
                bPartialSetup = true;

            bool bWeeklySetup = false;
            if (numOTTotal.Value > 0)
                bWeeklySetup = true;

            bool bSetup = false;
            DateTime value = wtTimeOTDay1.Value;

            // The nested branches test days 1 to 7 in turn and stop at the first day that counts
            // as set up. The result is true if any of the seven days qualifies.
            if (value.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOTOverDay1.SelectedIndex != 0)
                bSetup = true;
            else
            {
                DateTime actPunch = wtTimeOTDay2.Value;
                if (actPunch.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOTOverDay2.SelectedIndex != 0)
                    bSetup = true;
                else
                {
                    DateTime AP = wtTimeOTDay3.Value;
                    if (AP.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOTOverDay3.SelectedIndex != 0)
                        bSetup = true;
                    else
                    {
                        DateTime adjPunch = wtTimeOTDay4.Value;
                        if (adjPunch.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOTOverDay4.SelectedIndex != 0)
                            bSetup = true;
                        else
                        {
                            DateTime punch = wtTimeOTDay5.Value;
                            if (punch.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOTOverDay5.SelectedIndex != 0)
                                bSetup = true;
                            else
                            {
                                DateTime day6Value = wtTimeOTDay6.Value;
                                if (day6Value.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOTOverDay6.SelectedIndex != 0)
                                    bSetup = true;
                                else if (wtTimeOTDay7.Value.TimeOfDay > CyvaVik.Members.MinSqlDateTime.TimeOfDay || cbOTOverDay7.SelectedIndex != 0)
                                    bSetup = true;
                            }
                        }
                    }
                }
            }

            // Daily (0) fails on a partial day or when no day is set up. Weekly (1) checks only
            // the weekly total, so partial daily entries are allowed. Any other value, used for
            // Best and And, checks for a partial day, then the weekly total, then any day set up,
            // and reports only the first failure. Example: under Best, a total of 0 together with
            // a partial day 3 shows only the partial-setup message.
            if (nType == 0)
            {
                if (bPartialSetup == true)
                {
                    MessageBox.Show("You selected Daily Only as your overtime calculation method. Overtime after must be set up for each day that has a schedule.", "Overtime Setup Not Complete");
                    bResult = false;
                }
                else if (bSetup == false)
                {
                    MessageBox.Show("You selected Daily Only as your overtime calculation method. At least one day must have an overtime after time set.", "Overtime Setup Not Complete");
                    bResult = false;
                }
            }
            else if (nType == 1)
            {
                if (bWeeklySetup == false)
                {
                    MessageBox.Show("You selected Weekly Only as your overtime calculation method. Weekly Total must be set before overtime can be calculated.", "Overtime Setup Not Complete");
                    bResult = false;
                }
            }
            else //2 or 3
            {
                if (bPartialSetup == true)
                {
                    bResult = false;
                    MessageBox.Show("You selected Best Method as your overtime calculation method. Overtime after must be set up for each day that has a schedule.", "Overtime Setup Not Complete");
                }
                else if (bWeeklySetup == false)
                {
                    MessageBox.Show("You selected Best Method as your overtime calculation method. Weekly Total must be set before overtime can be calculated.", "Overtime Setup Not Complete");
                    bResult = false;
                }
                else if (bSetup == false)
                {
                    MessageBox.Show("You selected Best Method as your overtime calculation method. At least one day must have an overtime after time set.", "Overtime Setup Not Complete");
                    bResult = false;
                }
            }

            return bResult;

        }

        /// <summary>
        /// On success the dirty state is cleared and LoadGroupNext runs. On failure the form keeps
        /// its edits and dirty state.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (Save())
            {
                ClearDirty();
                LoadGroupNext();
            }
        }

        /// <summary>
        /// Encodes an overtime combo choice as a date-time: index 1 gives MinSqlDateTime plus one
        /// minute, index 2 gives plus two minutes, and any other index (0 or -1) gives
        /// MinSqlDateTime itself.
        /// </summary>
        private DateTime SaveOvertime(ComboBox cbCheck, WtTime wtTime)
        {
            DateTime value = CyvaVik.Members.MinSqlDateTime;
            if (cbCheck.SelectedIndex == 1)
            {
                value = CyvaVik.Members.MinSqlDateTime.AddMinutes(1);
            }
            else if (cbCheck.SelectedIndex == 2)
            {
                value = CyvaVik.Members.MinSqlDateTime.AddMinutes(2);
            }
            else
            {
                value = CyvaVik.Members.MinSqlDateTime;
            }
            return value;
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Reuses the HelpRequested handler with null arguments; that handler reads neither
            // argument.
            Groups_HelpRequested(null, null);
        }

        private void Groups_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WaspHelp.ShowHelpTopic(HelpTopicIDs.GroupDialog);
        }

        /// <summary>
        /// Runs after an existing group is saved to bring its timecards up to date. When
        /// ScheduleChanged reports a change, schedules are written to timecards first, with the
        /// count numPrior + 1 whether or not cbPrior is checked (numPrior 2 gives 3). The group
        /// update then uses numPrior + 1 only when cbPrior is checked and numPrior is above zero,
        /// and 1 otherwise.
        /// </summary>
        private void Recalc()
        {
            if (ScheduleChanged())//schedule data was updated; update all timecards to make sure the schdule data are saved to timecards
            {
                GroupRules.UpdateTimecardSchedule(m_CurrentGroup.GrpId, (int)(numPrior.Value + 1), null, null);
            }
            if (cbPrior.Checked == true && numPrior.Value > 0)
            {
                TimecardUpdateRules.UpdateTimecardsGroup((int)m_CurrentGroup.GrpId, (int)(numPrior.Value + 1));
            }
            else
            {
                TimecardUpdateRules.UpdateTimecardsGroup((int)m_CurrentGroup.GrpId, 1);
            }
        }
	}
}
