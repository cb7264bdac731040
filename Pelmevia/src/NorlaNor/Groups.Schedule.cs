/*
 * Drives the weekly schedule and punch-rule part of the Groups form, with seven rows of In/Out
 * time controls and working check boxes, where row 1 is the first day of the week. Each edit calls
 * MakeDirty and notifies m_GroupWorkingHelper, and CheckDirty later uses the m_bDirty flag to
 * offer a save. Before any time field is validated, SetAllRelativeDates moves every row onto day
 * 1–7 of January 2006, so ValidateScheduleChange can compare one row's Out with the next row's In
 * as plain DateTimes. UpdateTestData runs the current times through GroupFuncs to preview each
 * day's start and end. UpdateInLabel and UpdateOutLabel rebuild the grace, rounding and
 * preliminary/concluding help texts from the numeric controls whenever one of them changes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using Janus.Windows.GridEX;


namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Summary description for Groups.
	/// </summary>
	public partial class Groups : System.Windows.Forms.Form
	{
        /// <summary>
        /// Returns true as soon as any row's In time, Out time or working flag differs from the
        /// saved copy; false means all seven rows match. The saved In times sit at index d and the
        /// Out times at d + 7 of m_FirstScheduleI, where d is a DayOfWeek value from 0 to 6.
        /// </summary>
        private bool ScheduleChanged()
        {
            // Row 1 maps to the weekday that starts this week, so with a Monday start, row 1 uses
            // indices 1 and 8 and row 7 wraps round to indices 0 and 7.
            int day1 = (int)CyvaVik.Members.GetFirstDayOfThisWeek().DayOfWeek;
            if ((DateTime)wtScheduleIn1.Value != (DateTime)m_FirstScheduleI[day1]
                    || (DateTime)wtScheduleOut1.Value != (DateTime)m_FirstScheduleI[day1 + 7]
                    || (bool)wtScheduleWorking1.Checked != (bool)m_FirstScheduleChk[day1])
                return true;
            // Each step moves to the next weekday and wraps 6 back to 0 (Saturday to Sunday), so
            // day1 + 7 never goes past index 13.
            ++day1;
            if (day1 > 6) day1 = 0;
            if ((DateTime)wtScheduleIn2.Value != (DateTime)m_FirstScheduleI[day1]
                    || (DateTime)wtScheduleOut2.Value != (DateTime)m_FirstScheduleI[day1 + 7]
                    || (bool)wtScheduleWorking2.Checked != (bool)m_FirstScheduleChk[day1])
                return true;
            ++day1;
            if (day1 > 6) day1 = 0;
            if ((DateTime)wtScheduleIn3.Value != (DateTime)m_FirstScheduleI[day1]
                    || (DateTime)wtScheduleOut3.Value != (DateTime)m_FirstScheduleI[day1 + 7]
                    || (bool)wtScheduleWorking3.Checked != (bool)m_FirstScheduleChk[day1])
                return true;
            ++day1;
            if (day1 > 6) day1 = 0;
            if ((DateTime)wtScheduleIn4.Value != (DateTime)m_FirstScheduleI[day1]
                    || (DateTime)wtScheduleOut4.Value != (DateTime)m_FirstScheduleI[day1 + 7]
                    || (bool)wtScheduleWorking4.Checked != (bool)m_FirstScheduleChk[day1])
                return true;
            ++day1;
            if (day1 > 6) day1 = 0;
            if ((DateTime)wtScheduleIn5.Value != (DateTime)m_FirstScheduleI[day1]
                    || (DateTime)wtScheduleOut5.Value != (DateTime)m_FirstScheduleI[day1 + 7]
                    || (bool)wtScheduleWorking5.Checked != (bool)m_FirstScheduleChk[day1])
                return true;
            ++day1;
            if (day1 > 6) day1 = 0;
            if ((DateTime)wtScheduleIn6.Value != (DateTime)m_FirstScheduleI[day1]
                    || (DateTime)wtScheduleOut6.Value != (DateTime)m_FirstScheduleI[day1 + 7]
                    || (bool)wtScheduleWorking6.Checked != (bool)m_FirstScheduleChk[day1])
                return true;
            ++day1;
            if (day1 > 6) day1 = 0;
            if ((DateTime)wtScheduleIn7.Value != (DateTime)m_FirstScheduleI[day1]
                    || (DateTime)wtScheduleOut7.Value != (DateTime)m_FirstScheduleI[day1 + 7]
                    || (bool)wtScheduleWorking7.Checked != (bool)m_FirstScheduleChk[day1])
                return true;

            // Reached only when all seven rows match their saved values.
            return false;
        }
        /// <summary>
        /// Returns false only when the user picks Cancel, which means the caller should keep
        /// editing. Yes saves first and then returns true, No returns true without saving, and with
        /// no pending changes it returns true without asking.
        /// </summary>
        private bool CheckDirty()
        {
            bool bResume = true;
            if (m_bDirty)
            {
				DialogResult dRslt =  MessageBox.Show("Some of the settings for this group have changed. " + 
														"Choose Yes to save the changes, " + 
														"no to discard them and cancel to " +
														"keep editing this group.",
														"Save?",
														MessageBoxButtons.YesNoCancel);
				if (dRslt == DialogResult.Cancel)
				{
					bResume = false;
				}
				else if (dRslt == DialogResult.Yes)
				{
					// The result of Save is not checked here, so the caller goes on even if saving
					// did not complete.
					Save();
				}
            }
            return bResume;
        }
        /// <summary>
        /// Keeps the Save button enabled exactly while m_bDirty is set. Every change handler below
        /// calls this.
        /// </summary>
        private void MakeDirty()
        {
            m_bDirty = true;
            btnSave.Enabled = true;
        }
        /// <summary>
        /// Counterpart to MakeDirty: clears the flag and disables Save together, so the two stay in
        /// step.
        /// </summary>
        private void ClearDirty()
        {
            m_bDirty = false;
            btnSave.Enabled = false;
        }
        /// <summary>
        /// Sets the weekday captions beside a row's In and Out fields. nDay is the 1-based row, and
        /// nInDay and nOutDay are the rows whose weekday the In and Out fall on. A caption changes
        /// only when that day differs from the row's own day, otherwise the current text stays.
        /// </summary>
        private void SetDayScheduleDays(int nInDay, Label lblIn, int nOutDay, Label lblOut, int nDay)
        {
			int nFirstDay = CyvaVik.Members.m_Globals.Sys1stDay;
	        // 6 January 2008 is a Sunday, so adding nFirstDay days gives the weekday of row 1. For
	        // example, 1 gives Monday, 7 January.
	        DateTime offsetDay = new DateTime(2008,1,6,0,0,0,0);
            offsetDay = offsetDay.AddDays(nFirstDay);
        
            // Date of row nDay. For example, with nFirstDay 1 and nDay 3 this is Wednesday, 9
            // January.
            DateTime newDate = offsetDay;
            if (nDay > 1)
                newDate = offsetDay.AddDays(nDay - 1);

            // Set the display dates
            int nDays;
            // The less-than and greater-than branches do the same thing. Either way the caption is
            // the row's date shifted by nInDay - nDay days, so nInDay 2 on row 3 shows the day
            // before.
            if (nDay > 1) // For days that are not the first
            {
                nDays = nInDay - nDay;
                // If the scheduled in day is earlier than this day
                if (nInDay < nDay)
                    lblIn.Text = newDate.AddDays(nDays).ToString("ddd.");
                // If the scheduled in day is later than this day
                else if (nInDay > nDay)
                    lblIn.Text = newDate.AddDays(nDays).ToString("ddd.");
                // else we just leave whatever it is set to now
            }
            else
            {
                // On row 1 any In day other than the row's own is shown as the previous day,
                // whatever value nInDay holds.
                if (nInDay != nDay)
                    lblIn.Text = newDate.AddDays(-1).ToString("ddd.");
            }

            // Out captions use the same offset rule on every row, row 7 included. For example,
            // nOutDay 4 on row 3 (Wednesday) shows Thursday.
            if (nDay < 7)
            {
                nDays = nOutDay - nDay;
                if (nOutDay < nDay)
                    lblOut.Text = newDate.AddDays(nDays).ToString("ddd.");
                else if (nOutDay > nDay)
                    lblOut.Text = newDate.AddDays(nDays).ToString("ddd.");
            }
            else
            {
                if (nOutDay != nDay)
                {
                    nDays = nOutDay - nDay;
                    lblOut.Text = newDate.AddDays(nDays).ToString("ddd.");
                }
            }
        }
        /// <summary>
        /// Previews how GroupFuncs reads the schedule now on screen. It loads the seven In and
        /// seven Out values, runs the three processing steps in order, aligns them to the week that
        /// contains the dtPickPunch date, then writes each day's start and end of work into the
        /// tbDayStart/tbDayEnd boxes.
        /// </summary>
        private void UpdateTestData()
        {
			CyvaVik.GroupFuncs gf = new CyvaVik.GroupFuncs();
			
			// The In values of rows 1–7 come first, then the Out values of rows 1–7, and the later
			// GroupFuncs calls read their data from this load.
			gf.LoadScheduleIntoArray(wtScheduleIn1.Value,
										 wtScheduleIn2.Value,
										 wtScheduleIn3.Value,
										 wtScheduleIn4.Value,
										 wtScheduleIn5.Value,
										 wtScheduleIn6.Value,
										 wtScheduleIn7.Value,
										 wtScheduleOut1.Value,
										 wtScheduleOut2.Value,
										 wtScheduleOut3.Value,
										 wtScheduleOut4.Value,
										 wtScheduleOut5.Value,
										 wtScheduleOut6.Value,
										 wtScheduleOut7.Value
										);
			//
			//	IsAllInOneDay() test
			//						
			gf.IsAllInOneDay();												
			//
			//	SetDefaultValuesScheduleArray() test
			//
			gf.SetDefaultValuesScheduleArray();
			//
			//	AdjustScheduleToPayPeriodWeek() test
			//
			DateTime PayPeriodDate = CyvaVik.Members.GetFirstDayOfThisWeek(dtPickPunch.Value);
			// Must run after the array is loaded and defaulted, because GetStartOfWorkDay and
			// GetEndOfWorkDay read the adjusted result.
			gf.AdjustScheduleToPayPeriodWeek(PayPeriodDate);
			//
			// Done
			//
            tbDayStart1.Text = gf.GetStartOfWorkDay(1).ToString();
            tbDayEnd1.Text = gf.GetEndOfWorkDay(1).ToString();

            tbDayStart2.Text = gf.GetStartOfWorkDay(2).ToString();
            tbDayEnd2.Text = gf.GetEndOfWorkDay(2).ToString();

            tbDayStart3.Text = gf.GetStartOfWorkDay(3).ToString();
            tbDayEnd3.Text = gf.GetEndOfWorkDay(3).ToString();

            tbDayStart4.Text = gf.GetStartOfWorkDay(4).ToString();
            tbDayEnd4.Text = gf.GetEndOfWorkDay(4).ToString();	

            tbDayStart5.Text = gf.GetStartOfWorkDay(5).ToString();
            tbDayEnd5.Text = gf.GetEndOfWorkDay(5).ToString();

            tbDayStart6.Text = gf.GetStartOfWorkDay(6).ToString();
            tbDayEnd6.Text = gf.GetEndOfWorkDay(6).ToString();			
            
            tbDayStart7.Text = gf.GetStartOfWorkDay(7).ToString();
            tbDayEnd7.Text = gf.GetEndOfWorkDay(7).ToString();			
        }
        private void ResetScheduleDisplay()
        {
        }
        /// <summary>
        /// Maps a row number from 1 to 7 to the text of that row's day label. Any other number
        /// matches no case, so no label is read.
        /// </summary>
        private void EnterSchedule(int nDay)
        {
            string sDayName;

            switch (nDay)
            {
                case 1:
                    sDayName = lblDay1.Text;
                    break;

                case 2:
                    sDayName = lblDay2.Text;
                    break;

                case 3:
                    sDayName = lblDay3.Text;
                    break;

                case 4:
                    sDayName = lblDay4.Text;
                    break;

                case 5:
                    sDayName = lblDay5.Text;
                    break;

                case 6:
                    sDayName = lblDay6.Text;
                    break;

                case 7:
                    sDayName = lblDay7.Text;
                    break;
            }
        }
		/// <summary>
		/// Both the In and the Out field of a row pass the same row number, so focus in either one
		/// of them is handled the same way.
		/// </summary>
		private void wtScheduleIn1_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(1);
		}

		private void wtScheduleOut1_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(1);
		}

		private void wtScheduleIn2_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(2);
		}

		private void wtScheduleOut2_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(2);
		}

		private void wtScheduleIn3_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(3);
		}

		private void wtScheduleOut3_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(3);
		}

		private void wtScheduleIn4_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(4);
		}

		private void wtScheduleOut4_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(4);
		}

		private void wtScheduleIn5_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(5);
		}

		private void wtScheduleOut5_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(5);
		}

		private void wtScheduleIn6_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(6);
		}

		private void wtScheduleOut6_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(6);
		}

		private void wtScheduleIn7_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(7);
		}

		private void wtScheduleOut7_Enter(object sender, System.EventArgs e)
		{
			EnterSchedule(7);
		}
        /// <summary>
        /// Moves a row's In and Out onto day nDay of January 2006, keeping the hour and minute and
        /// dropping seconds. If Out is not later than In, Out goes to the next day, so a night
        /// shift becomes a proper time span that can be compared with other rows.
        /// </summary>
        private void SetRelativeDates(WtTime dtIn, WtTime dtOut, int nDay)
        {
            // Values below MinSqlDateTime are left as they are, so an unset field keeps its value.
            if (dtIn.Value >= CyvaVik.Members.MinSqlDateTime)
            {
                dtIn.Value = new DateTime(2006, 1, nDay, dtIn.Value.Hour, dtIn.Value.Minute, 0);
            }
            if (dtOut.Value >= CyvaVik.Members.MinSqlDateTime)
            {
                dtOut.Value = new DateTime(2006, 1, nDay, dtOut.Value.Hour, dtOut.Value.Minute, 0);
            }

            // The crossing check needs both fields to be strictly above MinSqlDateTime, so a row
            // with only one time set is never shifted.
            if (dtIn.Value > CyvaVik.Members.MinSqlDateTime && dtOut.Value > CyvaVik.Members.MinSqlDateTime)
            {
                // For example, row 3 with In 22:00 and Out 06:00 becomes In 3 Jan 22:00 and Out 4
                // Jan 06:00. When In and Out are equal, Out also moves to the next day.
                if (CyvaVik.Members.EqualizeDate(dtIn.Value) >= CyvaVik.Members.EqualizeDate(dtOut.Value))
                {
                    dtIn.Value = new DateTime(2006, 1, nDay, dtIn.Value.Hour, dtIn.Value.Minute, 0);

                    // The week wraps here: a crossing Out on row 7 lands on day 1 instead of day
                    // 8, which lines it up with row 1's In, as ValidateScheduleChange expects.
                    if (nDay == 7)
                        nDay = 0;

                    dtOut.Value = new DateTime(2006, 1, nDay + 1, dtOut.Value.Hour, dtOut.Value.Minute, 0);
                }
            }
        }
        /// <summary>
        /// Returns true, which the Validating handlers use to cancel leaving the field, when wtOne
        /// (an In) is at or before wtTwo (the previous row's Out). Both values must already be
        /// normalised by SetAllRelativeDates. sDay1 and sDay2 only name the two days in the
        /// warning.
        /// </summary>
        private bool ValidateScheduleChange(WtTime wtOne, WtTime wtTwo, String sDay1, String sDay2, bool bIn)
        {
            bool bResume = false;

            // Runs on every validation, even when no overlap is found, so the preview never shows
            // results from an older schedule.
            ClearTestData(); // Clear any test data if the schedule is changed

            if (wtOne.Value > CyvaVik.Members.MinSqlDateTime && wtTwo.Value > CyvaVik.Members.MinSqlDateTime)
            {
                // Four schedule formats are true;
                //  In        Out
                // Mon 8:00  Mon 10:00
                // Mon 8:00  Tues 10:00
                // Mon 10:00 Mon 10:00 (same in and out)
                // Mon 10:00 Mon 8:00* (* means we block this schedule)
                // Also schedules cannot go to the following day any more.
                if (bIn == true)
                {
                    // The In and Out branches below apply the same test, and equal times also
                    // count as an overlap. For example, In2 at 2 Jan 08:00 against Out1 at 2 Jan
                    // 09:00 is blocked, but against Out1 at 2 Jan 02:00 it passes.
                    if (wtOne.Value <= wtTwo.Value)
                    {
                        bResume = true;

                        DateTime dtTime = wtTwo.Value;
                        // After SetRelativeDates, a row 7 out that does not cross midnight is on
                        // day 7. That pair is the week wrap to row 1, so it is not counted as an
                        // overlap.
                        if (dtTime.Day == 7 && wtTwo == wtScheduleOut7)
                            bResume = false;
                    }
                }
                else
                {
                    // Same test as the In branch. Only the row 7 Out to row 1 In pair is exempted
                    // when row 7 does not cross midnight, because day 7 always comes after day 1
                    // in date order even though row 7 ends before the next week's row 1.
                    if (wtOne.Value <= wtTwo.Value)
                    {
                        bResume = true;

                        if (wtTwo.Value.Day == 7 && wtTwo == wtScheduleOut7)
                            bResume = false;
                    }
                }

                // The message is shown only for a real overlap. A field with a time below
                // MinSqlDateTime skips the whole check and never cancels.
                if (bResume == true)
                {
                    MessageBox.Show("This schedule overlaps. " +
                                "The schedule can not have a day where an employee is scheduled to come in " +
                                "before he is scheduled to leave on the previous day. " +
							    "(" + sDay1 + ", " + sDay2 + ")" , "Schedule Overlap");
                }
            }

            // Runs whether or not an overlap was found, so the working check boxes are re-checked
            // after every schedule validation.
            m_GroupWorkingHelper.ValidateWorkingCheck();

            return bResume;
        }
        /// <summary>
        /// Row n always goes to day n of January 2006. ValidateScheduleChange depends on this
        /// layout, so it has to run before every comparison.
        /// </summary>
        private void SetAllRelativeDates()
        {
            SetRelativeDates(wtScheduleIn1, wtScheduleOut1, 1);
            SetRelativeDates(wtScheduleIn2, wtScheduleOut2, 2);
            SetRelativeDates(wtScheduleIn3, wtScheduleOut3, 3);
            SetRelativeDates(wtScheduleIn4, wtScheduleOut4, 4);
            SetRelativeDates(wtScheduleIn5, wtScheduleOut5, 5);
            SetRelativeDates(wtScheduleIn6, wtScheduleOut6, 6);
            SetRelativeDates(wtScheduleIn7, wtScheduleOut7, 7);
        }
        
        /// <summary>
        /// Re-normalises all rows first, because the user may have changed any field since the last
        /// check. The In of row 1 is compared with the Out of row 7 as the week wrap.
        /// </summary>
        private void wtScheduleIn1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn1, wtScheduleOut7, lblDay1.Text, lblDay7.Text, true);
        }

        /// <summary>
        /// Each Out handler checks its own row's Out against the next row's In, and each In handler
        /// checks its In against the previous row's Out. A change on either side of a row boundary
        /// therefore tests the same pair.
        /// </summary>
        private void wtScheduleOut1_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn2, wtScheduleOut1, lblDay2.Text, lblDay1.Text, false);
        }

        private void wtScheduleIn2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn2, wtScheduleOut1, lblDay2.Text, lblDay1.Text, true);
        }

        private void wtScheduleOut2_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn3, wtScheduleOut2, lblDay3.Text, lblDay2.Text, false);
        }

        private void wtScheduleIn3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn3, wtScheduleOut2, lblDay3.Text, lblDay2.Text, true);
        }

        private void wtScheduleOut3_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn4, wtScheduleOut3, lblDay4.Text, lblDay3.Text, false);
        }

        private void wtScheduleIn4_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn4, wtScheduleOut3, lblDay4.Text, lblDay3.Text, true);
        }

        private void wtScheduleOut4_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn5, wtScheduleOut4, lblDay5.Text, lblDay4.Text, false);
        }

        private void wtScheduleIn5_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn5, wtScheduleOut4, lblDay5.Text, lblDay4.Text, true);
        }

        private void wtScheduleOut5_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn6, wtScheduleOut5, lblDay6.Text, lblDay5.Text, false);
        }

        private void wtScheduleIn6_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn6, wtScheduleOut5, lblDay6.Text, lblDay5.Text, true);
        }

        private void wtScheduleOut6_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn7, wtScheduleOut6, lblDay7.Text, lblDay6.Text, false);
        }

        private void wtScheduleIn7_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            e.Cancel = ValidateScheduleChange(wtScheduleIn7, wtScheduleOut6, lblDay7.Text, lblDay6.Text, true);
        }

        private void wtScheduleOut7_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            SetAllRelativeDates();

            // Row 7's Out pairs with row 1's In, the same pair that wtScheduleIn1_Validating
            // checks.
            e.Cancel = ValidateScheduleChange(wtScheduleIn1, wtScheduleOut7, lblDay1.Text, lblDay7.Text, false);
        }
        
        /// <summary>
        /// Like the other simple change handlers here, it only marks the group as changed.
        /// </summary>
        private void tbGroupName_TextChanged(object sender, System.EventArgs e)
        {
            MakeDirty();
        }

        private void cbPayrollCode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            MakeDirty();
        }

        private void cbReportTardyEmployees_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();
        }
        /// <summary>
        /// Also switches all schedule editing on or off. When checked, all fourteen time fields,
        /// the working check boxes, and the break and meal settings are disabled together.
        /// Unchecking re-enables all of them.
        /// </summary>
        private void cbInOutOnly_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (cbInOutOnly.Checked)
            {
                // Disable all of the user changeable schedule
                wtScheduleIn1.Enabled = false;
                wtScheduleIn2.Enabled = false;
                wtScheduleIn3.Enabled = false;
                wtScheduleIn4.Enabled = false;
                wtScheduleIn5.Enabled = false;
                wtScheduleIn6.Enabled = false;
                wtScheduleIn7.Enabled = false;

                wtScheduleOut1.Enabled = false;
                wtScheduleOut2.Enabled = false;
                wtScheduleOut3.Enabled = false;
                wtScheduleOut4.Enabled = false;
                wtScheduleOut5.Enabled = false;
                wtScheduleOut6.Enabled = false;
                wtScheduleOut7.Enabled = false;

                // The argument is 0 in this branch and 127 in the enabling branch below.
                m_GroupWorkingHelper.EnableWorkingCheck(0);

                // Disable breaks
                gbBreak1.Enabled = false;
                cbBreak1.Enabled = false;
                gbRounding.Enabled = false;
                gbBreak2.Enabled = false;
                cbBreak2.Enabled = false;

                // Disable meals
                gbMeal1.Enabled = false;
                cbMeal1.Enabled = false;
                gbMealRounding.Enabled = false;
                gbMeal2.Enabled = false;
                cbMeal2.Enabled = false;
            }
            // Enable all of the user changeable schedule
            else
            {
                wtScheduleIn1.Enabled = true;
                wtScheduleIn2.Enabled = true;
                wtScheduleIn3.Enabled = true;
                wtScheduleIn4.Enabled = true;
                wtScheduleIn5.Enabled = true;
                wtScheduleIn6.Enabled = true;
                wtScheduleIn7.Enabled = true;

                wtScheduleOut1.Enabled = true;
                wtScheduleOut2.Enabled = true;
                wtScheduleOut3.Enabled = true;
                wtScheduleOut4.Enabled = true;
                wtScheduleOut5.Enabled = true;
                wtScheduleOut6.Enabled = true;
                wtScheduleOut7.Enabled = true;

                m_GroupWorkingHelper.EnableWorkingCheck(127);

                // Enable breaks
                gbBreak1.Enabled = true;
                cbBreak1.Enabled = true;
                gbRounding.Enabled = true;
                gbBreak2.Enabled = true;
                cbBreak2.Enabled = true;

                // Enable meals
                gbMeal1.Enabled = true;
                cbMeal1.Enabled = true;
                gbMealRounding.Enabled = true;
                gbMeal2.Enabled = true;
                cbMeal2.Enabled = true;
            }
        }

        /// <summary>
        /// Each of the fourteen time fields sets the dirty flag and then lets m_GroupWorkingHelper
        /// react to the new time.
        /// </summary>
        private void wtScheduleIn1_TimeChanged(object sender)
        {
            MakeDirty();

            // Adjust the remembered day working states
            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleIn2_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleIn3_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleIn4_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleIn5_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleIn6_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleIn7_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleOut1_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleOut2_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleOut3_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleOut4_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleOut5_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleOut6_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }

        private void wtScheduleOut7_TimeChanged(object sender)
        {
            MakeDirty();

            m_GroupWorkingHelper.OnScheduleTimeChanged();
        }              
        /// <summary>
        /// Rebuilds the three punch-in help labels from the current control values: grace or
        /// penalty, rounding, and preliminary or early-in. Each label uses fixed example times, not
        /// the group's real schedule.
        /// </summary>
        private void UpdateInLabel()
        {
            // A grace of 5 shows "Punch in before 7:05", counting as 7:00 for grace or as 7:05 for
            // penalty. Values below 10 get a leading zero so the minutes keep two digits.
            if (numInGrace.Value > 0)
            {
                if (rbInGrace.Checked == true)
                {
                    string newValue = numInGrace.Value.ToString();
                    if ((int)numInGrace.Value < 10)
                        newValue = "0" + numInGrace.Value.ToString(); 

                    lblInGraceInfo.Text = "A Schedule In at 7:00"
                     + "\n"
                     + "Punch in before 7:" + newValue
                     + "\n"
                     + "Counts as In at 7:00";
                }
                else
                {
                    string newValue3 = numInGrace.Value.ToString();
                    if ((int)numInGrace.Value < 10)
                        newValue3 = "0" + numInGrace.Value.ToString(); 

                    lblInGraceInfo.Text = "A Schedule In at 7:00"
                     + "\n"
                     + "Punch in before 7:" + newValue3
                     + "\n"
                     + "Counts as In at 7:" + newValue3;
                }
            }
            else
            {
                lblInGraceInfo.Text = "If you want to allow employees extra time to punch in or penalize them for being late. Specify a grace or penalty period.";
            }

            // Rounding to 0 minutes turns rounding off. Any positive value enables the round-after
            // and grace inputs.
            if (numInRoundTo.Value > 0)
            {
                string sRound = "The round to number must be greater than 1 for rounding.";

                numInRoundAfter.Enabled = true;
                
                numInGrace.Enabled = true;

                // A round-to of exactly 1 keeps the "must be greater than 1" text, because there
                // is no example to show.
                if (numInRoundTo.Value > 1)
                {
                    // If it is a single digit add a 0 in front of it.
                    string roundAfter1 = numInRoundAfter.Value.ToString();

                    if ((int)numInRoundAfter.Value < 10)
                        roundAfter1 = "0" + numInRoundAfter.Value.ToString(); 

                    // The first minute that rounds up is one past the round-after value. For
                    // example, with round-to 15 and round-after 7 the label reads "8:07 rounds
                    // down to 8:00" and "8:08 rounds up to 8:15".
                    int roundAfter2 = (int )numInRoundAfter.Value + 1;
                    string strRoundAfter2 = roundAfter2.ToString("D2");

                    // A round-to of 60 or more rounds up to the next hour, so the example shows
                    // 9:00 instead of an 8:xx time.
                    string strRoundLater = "9:00";
                    if (numInRoundTo.Value < 60)
                    {
                        string strLabel = "8:" + numInRoundTo.Value.ToString();
                        strRoundLater = strLabel;

                        if (numInRoundTo.Value < 10)
                        {
                            string strLabel2 = "8:0" + numInRoundTo.Value.ToString();
                            strRoundLater = strLabel2;
                        }
                    }

                    sRound = "Example using the selected settings:"
                        + "\n\n"
                        + "8:" + roundAfter1 
						+ " rounds down to 8:00" 
						+ "\n\n"
                        + "8:" + strRoundAfter2 
						+ " rounds up to "
                        + strRoundLater;
                }
                lblInRoundInfo.Text = sRound;
            }
            else
            {
                // Resetting the round-after value to 0 keeps a stale value from staying stored
                // while rounding is off.
                numInRoundAfter.Value = 0;
                numInRoundAfter.Enabled = false;
                lblInRoundInfo.Text = "If the punch in times for this group are to be rounded enter the number of minutes they are to be rounded to.";
            }

            // With early-in pay off, the preliminary period adds paid minutes before the scheduled
            // In. With it on, the label describes an unpaid buffer only when the shift buffer box
            // is checked, and is blank otherwise.
            if (cbEarlyIn.Checked == false)
            {
                // Default
                lblPrelimInfo.Text = "To allow employees to punch in and get paid for a limited number of minutes before their scheduled in time specify a Preliminary Period.";

                if (numPrelim.Value > 0)
                {
                    lblPrelimInfo.Text = "Employees who punch in within "
                        + numPrelim.Value.ToString()
                        + " minutes before their scheduled in time will be paid for that time.";
                }

            }
            else if (cbEarlyIn.Checked == true)
            {
				
				if (checkInShiftBuffer.Checked == true)
				{	
					lblPrelimInfo.Text = "Employees who punch in within "
                        + numPrelim.Value.ToString()
                        + " minutes before their shift will not get paid for that time.";
				}
				else
				{
					lblPrelimInfo.Text = "";	
				}
			}
        }
        /// <summary>
        /// Out-side counterpart of UpdateInLabel, using 5:00 pm as the example. It sets only the
        /// round-after input, and uses manual padding instead of the "D2" format.
        /// </summary>
        private void UpdateOutLabel()
        {
            if (numOutGrace.Value > 0)
            {
                if (rbOutGrace.Checked == true)
                {
                    // The grace is counted back from the hour. For example, a grace of 10 gives
                    // "Punch out after 4:50", which counts as 5:00 for grace or as 4:50 for
                    // penalty.
                    int minutes1 = 60 - (int)numOutGrace.Value;
                    string newValue = minutes1.ToString();

                    if (minutes1 < 10)
                        newValue = "0" + minutes1.ToString(); 

                    lblOutGraceInfo.Text = "Schedule Out at 5:00 pm"
                     + "\n"
                     + "Punch out after 4:" + newValue
                     + "\n"
                     + "but before 5:00"
                     + "\n"
                     + "Counts as out at 5:00";
                }
                else
                {
                    int minutes3 = 60 - (int)numOutGrace.Value; 
                    string newValue3 = minutes3.ToString();

                    if (minutes3 < 10)
                        newValue3 = "0" + minutes3.ToString(); 

                    lblOutGraceInfo.Text = "Schedule Out at 5:00 pm"
                       + "\n"
                       + "Punch out after 4:" + newValue3
                       + "\n"
                       + "but before 5:00"
                       + "\n"
                       + "Counts as out at 4:" + newValue3;
                }
            }
            else
            {
                lblOutGraceInfo.Text = "If you want to allow employees to punch out early or penalize them for leaving early. Specify a grace or penalty period.";
            }

            if (numOutRoundTo.Value > 0)
            {
                string sRound = "The round to number must be greater than 1 for rounding.";

                numOutRoundAfter.Enabled = true;

                if (numOutRoundTo.Value > 1)
                {
                    // If it is a single digit add a 0 in front of it.
                    string roundAfter1 = numOutRoundAfter.Value.ToString();
                    if ((int )numOutRoundAfter.Value < 10)
                        roundAfter1 = "0" + numOutRoundAfter.Value.ToString();

                    // Same rule as the In side: round-to 15 with round-after 7 gives "8:07 rounds
                    // down" and "8:08 rounds up to 8:15".
                    int roundAfter2 = (int)numOutRoundAfter.Value + 1;
                    string strRoundAfter2 = roundAfter2.ToString();

                    if (roundAfter2 < 10)
                        strRoundAfter2 = "0" + roundAfter2.ToString();

                    string strRoundLater = "9:00";
                    if (numOutRoundTo.Value < 60)
                    {
                        string strLabel = "8:" + numOutRoundTo.Value.ToString();
                        strRoundLater = strLabel;

                        if (numOutRoundTo.Value < 10)
                        {
                            string strLabel2 = "8:0" + numOutRoundTo.Value.ToString();
                            strRoundLater = strLabel2;
                        }
                    }

                    sRound = "Example using the selected settings:"
                        + "\n\n"
                        + "8:" + roundAfter1 
						+ " rounds down to 8:00" 
						+ "\n\n"
                        + "8:" + strRoundAfter2 
						+ " rounds up to "
                        + strRoundLater;
                }

                lblOutRoundInfo.Text = sRound;
            }
            else
            {
                // Zeroes and locks round-after whenever out rounding is off.
                numOutRoundAfter.Value = 0;
                numOutRoundAfter.Enabled = false;
                lblOutRoundInfo.Text = "If the punch out times for this group are to be rounded enter the number of minutes they are to be rounded to.";
            }

            // Concluding period text mirrors the preliminary text: paid minutes after the
            // scheduled Out when late-out is off, and an unpaid buffer or blank text when it is
            // on.
            if (cbLateOut.Checked == false)
            {
                lblConcludeInfo.Text = "To allow employees to punch out and get paid for a limited number of minutes after their scheduled out time specify a Concluding Period.";

                if (numConclude.Value > 0)
                {
                    lblConcludeInfo.Text = "Employees who punch out within "
                        + numConclude.Value.ToString()
                        + " minutes after their scheduled out time will be paid for that time.";
                }
            }
            else if (cbLateOut.Checked == true)
			{				
				if (checkOutShiftBuffer.Checked == true)
				{
					lblConcludeInfo.Text  = "Employees who punch out within "
						+ numConclude.Value.ToString()
						+ " minutes after their shift will not get paid for that time.";
				}
				else
				{
					lblConcludeInfo.Text = "";
				}
			}
        }

        /// <summary>
        /// Keeps round-after below round-to and ties the other In settings to rounding being on.
        /// When round-to drops to 0, grace is also zeroed and the in-schedule option is cleared and
        /// disabled.
        /// </summary>
        private void numInRoundTo_ValueChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (numInRoundTo.Value > 0)
            {
                // Halving first (integer division, so 15 gives 7) brings round-after below the new
                // Maximum of round-to - 1 that is set next. For round-to 1 this gives 0.
                if (numInRoundTo.Value <= numInRoundAfter.Value)
                {
                    numInRoundAfter.Value = (decimal)((int)numInRoundTo.Value / 2);
                }
                numInRoundAfter.Maximum = numInRoundTo.Value - 1;
                cbInSchedule.Enabled = true;
            }
            else
            {
                // Turning rounding off clears both dependent values, so no grace or round-after
                // remains with rounding disabled.
                numInRoundAfter.Value = 0;
                numInGrace.Value = 0;
                cbInSchedule.Enabled = false;
                cbInSchedule.Checked = false;
            }

            UpdateInLabel();
        }

        private void numInRoundAfter_ValueChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            UpdateInLabel();
        }

        private void numInGrace_ValueChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            UpdateInLabel();
        }

        /// <summary>
        /// Early-in pay and the preliminary period exclude each other. Turning early-in on locks
        /// numPrelim and allows the shift buffer option. Turning it off clears and locks the buffer
        /// option and unlocks numPrelim.
        /// </summary>
        private void cbEarlyIn_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (cbEarlyIn.Checked == true)
            {
                // Default
                lblInEarlyInInfo.Text = "Employees who punch in before their scheduled In time WILL be paid starting at the early punch time.";
                lblInEarlyInInfo.ForeColor = System.Drawing.Color.Green;

                numPrelim.Enabled = false;
                checkInShiftBuffer.Enabled = true;

                UpdateInLabel();
            }
            else
            {
                lblInEarlyInInfo.Text = "Employees who punch in before their scheduled In time will be paid starting at the scheduled time.";
                lblInEarlyInInfo.ForeColor = System.Drawing.Color.Red;
                // The buffer box is unchecked before numPrelim is enabled again, so numPrelim ends
                // up enabled after this branch.
                checkInShiftBuffer.Checked = false;
                numPrelim.Enabled = true;
                checkInShiftBuffer.Enabled = false;
                UpdateInLabel();
            }
        }

        /// <summary>
        /// The buffer box alone decides whether numPrelim can be edited. Unchecking it zeroes the
        /// value, so no buffer minutes stay stored.
        /// </summary>
        private void checkInShiftBuffer_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (checkInShiftBuffer.Checked == true)
            {
                lblPrelim.Text = "Preliminary Buffer:";
                numPrelim.Enabled = true;
            }
            else
            {
                lblPrelim.Text = "Preliminary Period";
                numPrelim.Enabled = false;
                numPrelim.Value = 0;
            }

            UpdateInLabel();
        }

        /// <summary>
        /// Out-side mirror of checkInShiftBuffer_CheckedChanged: it renames the concluding label
        /// and enables, or disables and zeroes, numConclude.
        /// </summary>
        private void checkOutShiftBuffer_CheckedChanged(object sender, System.EventArgs e)
        {
			MakeDirty();

            if (checkOutShiftBuffer.Checked == true)
            {
                lblConclude.Text = "Concluding Buffer:";
                numConclude.Enabled = true;
            }
            else
            {
                lblConclude.Text = "Concluding Period";
                numConclude.Enabled = false;
                numConclude.Value = 0;
            }

            UpdateOutLabel();
        }

        private void cbInSchedule_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();
        }

        /// <summary>
        /// Clears the penalty option when grace is chosen, so only one of the two In modes is ever
        /// selected. rbInPenalty_CheckedChanged does the reverse.
        /// </summary>
        private void rbInGrace_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (rbInGrace.Checked == true)
            {
                rbInPenalty.Checked = false;
            }

            UpdateInLabel();
        }

        private void rbInPenalty_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (rbInPenalty.Checked == true)
            {
                rbInGrace.Checked = false;
            }

            UpdateInLabel();
        }

        /// <summary>
        /// Same mutual exclusion for the Out grace and penalty options, followed by a rebuild of
        /// the Out help text.
        /// </summary>
        private void rbOutGrace_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (rbOutGrace.Checked == true)
            {
                rbOutPenalty.Checked = false;
            }

            UpdateOutLabel();
        }

        private void rbOutPenalty_CheckedChanged(object sender, System.EventArgs e)
        {
            MakeDirty();

            if (rbOutPenalty.Checked == true)
            {
                rbOutGrace.Checked = false;
            }
            UpdateOutLabel();
        }

        /// <summary>
        /// While the grace input has focus, its help label gets a border and blue text. The Leave
        /// handler puts back the plain black style.
        /// </summary>
        private void numInGrace_Enter(object sender, System.EventArgs e)
        {
            lblInGraceInfo.BorderStyle = BorderStyle.FixedSingle;
            lblInGraceInfo.ForeColor = System.Drawing.Color.Blue;;
        }

        private void numInGrace_Leave(object sender, System.EventArgs e)
        {
            lblInGraceInfo.BorderStyle = BorderStyle.None;;
            lblInGraceInfo.ForeColor = System.Drawing.Color.Black;
        }
		
		/// <summary>
		/// Same focus highlight for the round-after input and its rounding help label.
		/// </summary>
		private void numInRoundAfter_Enter(object sender, System.EventArgs e)
        {
            lblInRoundInfo.BorderStyle = BorderStyle.FixedSingle;
            lblInRoundInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void numInRoundAfter_Leave(object sender, System.EventArgs e)
        {
            lblInRoundInfo.BorderStyle = BorderStyle.None;
            lblInRoundInfo.ForeColor = System.Drawing.Color.Black;
        }
	}
}
