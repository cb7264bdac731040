namespace Pelmevia.NorlaNor
{
    using System;
    using System.Windows.Forms;

    public partial class Groups : Form
    {
        /// <summary>
        /// Outlines the round-to help label with a single border and turns its text blue while this
        /// input has focus. The matching Leave handler restores the black, borderless style. Each
        /// Enter/Leave pair in this file treats its own help label the same way.
        /// </summary>
        private void numInRoundTo_Enter(object sender, EventArgs e)
        {
            lblInRoundInfo.BorderStyle = BorderStyle.FixedSingle;
            lblInRoundInfo.ForeColor = System.Drawing.Color.Blue;
        }

        /// <summary>
        /// Removes the highlight added on Enter, so only the help label for the focused input
        /// stands out.
        /// </summary>
        private void numInRoundTo_Leave(object sender, EventArgs e)
        {
            lblInRoundInfo.BorderStyle = BorderStyle.None;
            lblInRoundInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Highlights the preliminary help label while the preliminary input has focus, in the same
        /// way as the round-to input.
        /// </summary>
        private void numPrelim_Enter(object sender, EventArgs e)
        {
            lblPrelimInfo.BorderStyle = BorderStyle.FixedSingle;
            lblPrelimInfo.ForeColor = System.Drawing.Color.Blue;
        }

        /// <summary>
        /// Restores the preliminary help label to black and borderless once focus moves away.
        /// </summary>
        private void numPrelim_Leave(object sender, EventArgs e)
        {
            lblPrelimInfo.BorderStyle = BorderStyle.None;
            lblPrelimInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Highlights the conclude help label while the conclude input has focus.
        /// </summary>
        private void numConclude_Enter(object sender, EventArgs e)
        {
            lblConcludeInfo.BorderStyle = BorderStyle.FixedSingle;
            lblConcludeInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void numConclude_Leave(object sender, EventArgs e)
        {
            lblConcludeInfo.BorderStyle = BorderStyle.None;
            lblConcludeInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Keeps the out-rounding inputs consistent with round-to. With a positive round-to,
        /// round-after must stay below it. If round-after is not below it, round-after is reset to
        /// half the new round-to, using integer division; the int cast applies before the division,
        /// so round-to 15 with round-after 20 gives 7. The Maximum is lowered only after that, so
        /// the current value is already in range when the limit shrinks.
        /// </summary>
        private void numOutRoundTo_ValueChanged(object sender, EventArgs e)
        {
            MakeDirty();
            // A round-to of zero turns out-rounding off. Round-after and grace are cleared, and
            // the schedule option is unchecked as well as disabled, so no greyed-out setting stays
            // on.
            if (numOutRoundTo.Value > 0)
            {
                if (numOutRoundTo.Value <= numOutRoundAfter.Value)
                {
                    // This branch runs only when round-to has dropped to or below round-after.
                    // Half of round-to is therefore below the old maximum, and the assignment
                    // cannot go out of range.
                    numOutRoundAfter.Value = (int)numOutRoundTo.Value / 2;
                }
                // From here on round-after stays below round-to; for example, round-to 10 allows
                // round-after 0 to 9.
                numOutRoundAfter.Maximum = numOutRoundTo.Value - 1;
                cbOutSchedule.Enabled = true;
            }
            else
            {
                numOutRoundAfter.Value = 0;
                numOutGrace.Value = 0;
                cbOutSchedule.Enabled = false;
                cbOutSchedule.Checked = false;
            }
            // The out label is rebuilt last, so it reads the values after every adjustment above.
            UpdateOutLabel();
        }

        /// <summary>
        /// Any edit to round-after marks the form dirty and rebuilds the shared out label from the
        /// current values.
        /// </summary>
        private void numOutRoundAfter_ValueChanged(object sender, EventArgs e)
        {
            MakeDirty();
            UpdateOutLabel();
        }

        /// <summary>
        /// Grace edits follow the same path as round-after: mark the form dirty, then rebuild the
        /// out label.
        /// </summary>
        private void numOutGrace_ValueChanged(object sender, EventArgs e)
        {
            MakeDirty();
            UpdateOutLabel();
        }


        /// <summary>
        /// Switches between paying up to the late punch and paying only up to the scheduled Out
        /// time, showing green or red help text. This handler makes conclude editable when late
        /// time is not paid, and the shift buffer checkbox editable when it is.
        /// </summary>
        private void cbLateOut_CheckedChanged(object sender, EventArgs e)
        {
            MakeDirty();
            if (cbLateOut.Checked)
            {
                // Green text marks the mode in which late time counts toward pay.
                lblOutLateOutInfo.Text = "Employees who punch out after their scheduled Out time WILL be paid up to the late punch time.";
                lblOutLateOutInfo.ForeColor = System.Drawing.Color.Green;
                numConclude.Enabled = false;				// not needed if we are paying past the schd Out time
                checkOutShiftBuffer.Enabled = true;			// when paying past out time shift buffer is optionally enabled
            }
            else
            {
                // Red text marks the mode in which pay stops at the scheduled Out time.
                lblOutLateOutInfo.Text = "Employees who punch out after their scheduled Out time will be paid up to the scheduled time only.";
                lblOutLateOutInfo.ForeColor = System.Drawing.Color.Red;
                // The buffer is unchecked before it is disabled, so a buffer setting cannot stay
                // on behind a greyed-out checkbox.
                checkOutShiftBuffer.Checked = false;
                numConclude.Enabled = true;
                checkOutShiftBuffer.Enabled = false;        // when not paying past out time shift buffer is not availaible
            }
            // The out label is rebuilt after the enabled states change, so it reflects the chosen
            // late-out mode.
            UpdateOutLabel();
        }

        /// <summary>
        /// Preliminary belongs to the In side, so this handler rebuilds the In label, not the Out
        /// label.
        /// </summary>
        private void numPrelim_ValueChanged(object sender, EventArgs e)
        {
            MakeDirty();
            UpdateInLabel();
        }

        /// <summary>
        /// Conclude belongs to the Out side, so a change here rebuilds the Out label.
        /// </summary>
        private void numConclude_ValueChanged(object sender, EventArgs e)
        {
            MakeDirty();
            UpdateOutLabel();
        }

        /// <summary>
        /// The schedule option has no dependent controls, so a change only marks the form dirty.
        /// </summary>
        private void cbOutSchedule_CheckedChanged(object sender, EventArgs e)
        {
            MakeDirty();
        }

        /// <summary>
        /// Round-to and round-after share one help label, so focus on either input highlights
        /// lblOutRoundInfo.
        /// </summary>
        private void numOutRoundTo_Enter(object sender, EventArgs e)
        {
            lblOutRoundInfo.BorderStyle = BorderStyle.FixedSingle;
            lblOutRoundInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void numOutRoundTo_Leave(object sender, EventArgs e)
        {
            lblOutRoundInfo.BorderStyle = BorderStyle.None;
            lblOutRoundInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Uses the same label as round-to, because both inputs are described by one rounding text.
        /// </summary>
        private void numOutRoundAfter_Enter(object sender, EventArgs e)
        {
            lblOutRoundInfo.BorderStyle = BorderStyle.FixedSingle;
            lblOutRoundInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void numOutRoundAfter_Leave(object sender, EventArgs e)
        {
            lblOutRoundInfo.BorderStyle = BorderStyle.None;
            lblOutRoundInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Grace has its own help label, separate from the rounding one.
        /// </summary>
        private void numOutGrace_Enter(object sender, EventArgs e)
        {
            lblOutGraceInfo.BorderStyle = BorderStyle.FixedSingle;
            lblOutGraceInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void numOutGrace_Leave(object sender, EventArgs e)
        {
            lblOutGraceInfo.BorderStyle = BorderStyle.None;
            lblOutGraceInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Sets only which controls a break or meal type allows, leaving every value as it is. Type
        /// 0 disables duration and automatic deduction, and type 2 disables automatic deduction
        /// only. Types 1, 3 and 4 enable all controls, and required time and both radio buttons are
        /// enabled for every type. An index outside 0 to 4, such as -1 when nothing is selected,
        /// changes nothing.
        /// </summary>
        private void BreakMealTypeChangedNoValueReset(int nType,
                                             WtTime wtTimeDuration,
                                             CheckBox cbAuto,
                                             WtTime wtTimeRequired,
                                             RadioButton rbPrior,
                                             RadioButton rbDaily)
        {
            switch (nType)
            {
                case 0: // Paid Per Minute
                    wtTimeDuration.Enabled = false;
                    cbAuto.Enabled = false;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;

                case 1: // UnPaid Per Minute
                    wtTimeDuration.Enabled = true;
                    cbAuto.Enabled = true;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;

                case 2: // Paid Limited
                    wtTimeDuration.Enabled = true;
                    cbAuto.Enabled = false;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;

                case 3: // Assumed UnPaid
                    wtTimeDuration.Enabled = true;
                    cbAuto.Enabled = true;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;

                case 4: // Deducted
                    wtTimeDuration.Enabled = true;
                    cbAuto.Enabled = true;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Applies the same enabled states as BreakMealTypeChangedNoValueReset and also resets
        /// values to the new type's defaults. Duration and required time are cleared to
        /// DateTime.MinValue (duration also through ValueMinutes = 0), prior is selected and daily
        /// cleared, and automatic deduction is checked only for types 3 and 4. A change to the
        /// enabled rules here must be mirrored in the no-reset version, or switching a break on
        /// would offer different controls than choosing its type.
        /// </summary>
        private void BreakMealTypeChanged(int nType,
                                          WtTime wtTimeDuration,
                                          CheckBox cbAuto,
                                          WtTime wtTimeRequired,
                                          RadioButton rbPrior,
                                          RadioButton rbDaily)
        {
            switch (nType)
            {
                case 0: // Paid Per Minute
                    wtTimeDuration.Enabled = false;
                    wtTimeDuration.ValueMinutes = 0;
                    cbAuto.Enabled = false;
                    // Type 0 both unchecks and disables automatic deduction, so a deduction
                    // checked under an earlier type cannot stay in force.
                    cbAuto.Checked = false;
                    wtTimeDuration.Value = DateTime.MinValue;
                    wtTimeRequired.Value = DateTime.MinValue;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbPrior.Checked = true;
                    rbDaily.Enabled = true;
                    rbDaily.Checked = false;
                    break;

                case 1: // UnPaid Per Minute
                    wtTimeDuration.Enabled = true;
                    wtTimeDuration.ValueMinutes = 0;
                    cbAuto.Enabled = true;
                    cbAuto.Checked = false;
                    wtTimeDuration.Value = DateTime.MinValue;
                    wtTimeRequired.Value = DateTime.MinValue;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Checked = true;
                    rbPrior.Enabled = true;
                    rbDaily.Checked = false;
                    rbDaily.Enabled = true;
                    break;

                case 2: // Paid Limited
                    wtTimeDuration.Enabled = true;
                    wtTimeDuration.ValueMinutes = 0;
                    // Paid Limited allows a duration but not automatic deduction, so the box is
                    // cleared and locked.
                    cbAuto.Enabled = false;
                    cbAuto.Checked = false;
                    wtTimeDuration.Value = DateTime.MinValue;
                    wtTimeRequired.Value = DateTime.MinValue;
                    rbPrior.Checked = true;
                    rbDaily.Checked = false;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;

                case 3: // Assumed UnPaid
                    wtTimeDuration.Enabled = true;
                    wtTimeDuration.ValueMinutes = 0;
                    cbAuto.Enabled = true;
                    // Assumed unpaid and deducted are the only types that start with automatic
                    // deduction turned on.
                    cbAuto.Checked = true;
                    wtTimeDuration.Value = DateTime.MinValue;
                    wtTimeRequired.Value = DateTime.MinValue;
                    rbPrior.Checked = true;
                    rbDaily.Checked = false;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;

                case 4: // Deducted
                    wtTimeDuration.Enabled = true;
                    wtTimeDuration.ValueMinutes = 0;
                    cbAuto.Enabled = true;
                    cbAuto.Checked = true;
                    wtTimeDuration.Value = DateTime.MinValue;
                    wtTimeRequired.Value = DateTime.MinValue;
                    rbPrior.Checked = true;
                    rbDaily.Checked = false;
                    wtTimeRequired.Enabled = true;
                    rbPrior.Enabled = true;
                    rbDaily.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the plain-language description of one break or meal from its type and inputs.
        /// It marks the form dirty on every call, even when a caller only refreshes the text. The
        /// text is a type sentence, followed by either an eligibility clause (when bAlways is set
        /// and a required time exists) or " always." (when bAlways is set and no required time is
        /// given).
        /// </summary>
        private void BreakMealInfoChanged(Label lblInfo,
                                          int nType,
                                          WtTime wtTimeDuration,
                                          CheckBox cbAuto,
                                          WtTime wtTimeRequired,
                                          RadioButton rbPrior,
                                          RadioButton rbDaily,
                                          bool bMeal)
        {
            MakeDirty();
            lblInfo.Text = "";
            // bAlways records whether the type sentence is a rule the eligibility clause can
            // qualify. If it stays false, the required-time settings add nothing to the text.
            bool bAlways = false;
            // strBreakMeal switches every sentence between "break" and "meal"; the sentence logic
            // does not depend on which one it is.
            string strBreakMeal = "break";
            if (bMeal)
            {
                strBreakMeal = "meal";
            }

            // nType is the combo box index. An index outside 0 to 4 leaves the text empty, because
            // no case matches and bAlways stays false.
            switch (nType)
            {
                case 0: // Paid Per Minute
                    lblInfo.Text += "All time recorded for this " + strBreakMeal + " will be paid";
                    bAlways = true;
                    break;

                case 1: // UnPaid Per Minute
                    lblInfo.Text += "All time recorded for this " + strBreakMeal + " will be unpaid";
                    // With automatic deduction off, the type 1 sentence ends with a note and no
                    // eligibility clause follows, whatever required time is set.
                    if (cbAuto.Checked)
                    {
                        bAlways = true;
                        lblInfo.Text += ". If no time is recorded, " + wtTimeDuration.ValueMinutes.ToString() + " minutes will be deducted automatically";
                    }
                    else
                    {
                        lblInfo.Text += ". Eligibility and duration are ignored because automatic deduction is off.";
                    }
                    break;

                case 2: // Paid Limited
                    // Example: type 2 with 15 minutes and no required time gives "Up to 15 minutes
                    // recorded for this break will be paid always." With zero minutes only the
                    // warning is shown, and no clause is added.
                    if (wtTimeDuration.ValueMinutes > 0)
                    {
                        lblInfo.Text += "Up to " + wtTimeDuration.ValueMinutes.ToString() + " minutes recorded for this " + strBreakMeal + " will be paid";
                        bAlways = true;
                    }
                    else
                    {
                        lblInfo.Text += "Paid Limited requires a duration to be set.";
                    }
                    break;

                case 3: // Assumed UnPaid
                    lblInfo.Text += "At least " + wtTimeDuration.ValueMinutes.ToString() + " minutes for this " + strBreakMeal + " will be deducted from the employees time";
                    // Assumed unpaid takes an eligibility clause only when automatic deduction is
                    // on. Otherwise the sentence ends with the punch-out wording.
                    if (cbAuto.Checked)
                    {
                        lblInfo.Text += " automatically (even if the " + strBreakMeal + " recorded is shorter than the duration)";
                        bAlways = true;
                    }
                    else
                    {
                        lblInfo.Text += " if the employee punches out for this " + strBreakMeal + ". If more than the duration is recorded all of it will be unpaid.";
                    }
                    break;

                // Deducted sets bAlways in both branches, so it always takes the eligibility
                // clause. Its clause is worded as an exception ("Unless ...") rather than as a
                // condition.
                case 4: // Deducted
                    lblInfo.Text += "At least " + wtTimeDuration.ValueMinutes.ToString() + " minutes recorded for this " + strBreakMeal + " will be deducted from the employees time";
                    if (cbAuto.Checked)
                    {
                        lblInfo.Text += " automatically even if the " + strBreakMeal + " recorded is shorter than the duration. ";
                        bAlways = true;
                    }
                    else
                    {
                        lblInfo.Text += " if the employee punches out for this " + strBreakMeal + ". If more than the duration is recorded all of it will be unpaid.";
                        bAlways = true;
                    }
                    break;
            }

            // Only the required minutes decide between a clause and " always.". rbDaily is never
            // read here, so whenever prior is unchecked the end-of-day wording is used.
            if (wtTimeRequired.ValueMinutes > 0)
            {
                if (bAlways)
                {
                    if (nType == 4)
                    {
                        // Example: a type 4 meal with 30 minutes, auto on, 240 required and prior
                        // checked ends with " Unless the employee works 240 minutes prior to this
                        // meal. If eligibility is met he will be paid for the time."
                        lblInfo.Text += " Unless the employee works " + wtTimeRequired.ValueMinutes.ToString() + " minutes ";

                        if (rbPrior.Checked)
                        {
                            lblInfo.Text += "prior to this " + strBreakMeal + ". If eligibility is met he will be paid for the time.";
                        }
                        else
                        {
                            lblInfo.Text += "by the end of the day. If eligibility is met he will be paid for the time.";
                        }
                    }
                    else
                    {
                        // Example: a type 0 break with 360 required and prior unchecked reads "All
                        // time recorded for this break will be paid if the employee works 360
                        // minutes by the end of the day."
                        lblInfo.Text += " if the employee works " + wtTimeRequired.ValueMinutes.ToString() + " minutes ";

                        if (rbPrior.Checked)
                        {
                            lblInfo.Text += "prior to this " + strBreakMeal + ".";
                        }
                        else
                        {
                            lblInfo.Text += "by the end of the day.";
                        }
                    }
                }
            }
            else
            {
                if (bAlways)
                {
                    // Reached only when no required time is set, so the rule applies without any
                    // eligibility condition.
                    lblInfo.Text += " always.";
                }
            }
        }

        /// <summary>
        /// Rewrites a rounding help label and marks the form dirty. It first states that rounding
        /// applies to the total elapsed break or meal time. When round-to is positive, it adds the
        /// rule and a worked example computed from the current round-to and round-after values.
        /// </summary>
        private void BreakMealRoundInfo(Label lblInfo,
                                        NumericUpDown numTo,
                                        NumericUpDown numAfter,
                                        bool bMeal)
        {
            MakeDirty();
            string strBreakMeal = "break";
            string strBreakMealCaps = "Break";
            if (bMeal)
            {
                strBreakMeal = "meal";
                strBreakMealCaps = "Meal";
            }
            // The label text is replaced here, not appended to, so each call starts the text fresh
            // before the rule and example are added.
            lblInfo.Text = strBreakMealCaps + "s are rounded by taking the total elapsed time of the " + strBreakMeal + " and rounding it. Not by rounding the time of each punch.";
            if (numTo.Value > 0)
            {
                lblInfo.Text += "\nTime categorized as a " + strBreakMeal + " will be rounded up to multiples of " + numTo.Value.ToString();
                lblInfo.Text += " after " + numAfter.Value.ToString() + ".";

                // For Example case
                int nPeriods = 2;
                int nAfter = (int)numAfter.Value;
                int nTo = (int)numTo.Value;
                // The example uses two rounding periods unless two periods plus round-after exceed
                // 60 minutes, in which case it uses one. Round-to 15 with round-after 5 gives 35,
                // so two periods: 20 minutes rounds down to 15 and 21 rounds up to 30. Round-to 30
                // with round-after 10 gives 70, so one period: 10 rounds down to 0 and 11 rounds
                // up to 30.
                if (((nTo * 2) + nAfter) > 60)
                {
                    // One period per hour case not 2 periods
                    nPeriods = 1;
                }
                // The down example sits exactly at the round-after threshold past the last full
                // period, and the up example is one minute beyond it. The two rounded values are
                // the period boundaries on either side.
                int nRoundedDown = nTo * (nPeriods - 1);
                int nRoundedUp = nTo * nPeriods;
                int nExampleUp = (nTo * (nPeriods - 1)) + nAfter + 1;
                int nExampleDown = (nTo * (nPeriods - 1)) + nAfter;

                // With round-after 0, the down example is a whole number of periods (round-to 15
                // gives 15 minutes), so it is shown as unchanged rather than rounded down.
                if (numAfter.Value == 0)
                {
                    lblInfo.Text += "\nFor example:\nA " + nExampleDown.ToString() + " minute " + strBreakMeal + " not change.";
                }
                else
                {
                    lblInfo.Text += "\nFor example:\nA " + nExampleDown.ToString() + " minute " + strBreakMeal + " will round down to " + nRoundedDown.ToString() + " minutes.";
                }
                // The up example is added in both branches, so the label always shows at least one
                // rounding-up case when round-to is positive.
                lblInfo.Text += "\nA " + nExampleUp.ToString() + " minute " + strBreakMeal + " round up to " + nRoundedUp.ToString() + " minutes.";
            }
            else
            {
                // With a round-to of 0, only the enabling note is shown and no example is built.
                lblInfo.Text += "\n\nRound To must be greater than 0 for rounding to be enabled.";
            }
        }

        /// <summary>
        /// Enables round-after only while round-to is positive and caps round-after at round-to
        /// minus one. When round-to is 0, round-after is disabled but keeps its value and maximum.
        /// </summary>
        private bool BreakMealRoundToValidate(NumericUpDown numTo,
                                              NumericUpDown numAfter)

        {
            bool bValid = true;

            if (numTo.Value > 0)
            {
                numAfter.Enabled = true;
                // Lowering Maximum below round-after's current value makes the NumericUpDown lower
                // that value to the new maximum. For example, changing round-to from 20 to 10
                // while round-after is 15 leaves round-after at 9.
                numAfter.Maximum = numTo.Value - 1;
            }
            else
            {
                numAfter.Enabled = false;
            }

            return bValid;
        }
 
        /// <summary>
        /// Sets break 1's controls from the in/out-only option and from its own checkbox.
        /// In/out-only forces the break on as type 1, with no automatic deduction, cleared times
        /// and prior selected, then locks every control and hides the help label. Otherwise all six
        /// controls and the label follow the break checkbox together, regardless of type; narrowing
        /// by type is left to the caller.
        /// </summary>
        private void Break1Setup()
        {
            cbBreak1.Enabled = true;
            if (cbInOutOnly.Checked)
            {
                cbBreak1.Checked = true;

                // Values are set before the controls are disabled, so the controls end up locked
                // even if setting the index or checkboxes runs handlers that enable them.
                cbB1Type.SelectedIndex = 1;
                cbB1Auto.Checked = false;
                wtTimeB1Duration.Value = DateTime.MinValue;
                wtTimeB1Required.Value = DateTime.MinValue;
                rbB1Prior.Checked = true;
                rbB1Daily.Checked = false;

                cbB1Type.Enabled = false;
                cbB1Auto.Enabled = false;
                wtTimeB1Duration.Enabled = false;
                wtTimeB1Required.Enabled = false;
                rbB1Prior.Enabled = false;
                rbB1Daily.Enabled = false;
                lblB1TypeInfo.Visible = false;
            }
            else
            {
                // This branch enables every control without regard to the selected type. The
                // caller must apply the type rules afterwards.
                if (cbBreak1.Checked)
                {
                    cbB1Type.Enabled = true;
                    cbB1Auto.Enabled = true;
                    wtTimeB1Duration.Enabled = true;
                    wtTimeB1Required.Enabled = true;
                    rbB1Prior.Enabled = true;
                    rbB1Daily.Enabled = true;
                    lblB1TypeInfo.Visible = true;
                }
                else
                {
                    cbB1Type.Enabled = false;
                    cbB1Auto.Enabled = false;
                    wtTimeB1Duration.Enabled = false;
                    wtTimeB1Required.Enabled = false;
                    rbB1Prior.Enabled = false;
                    rbB1Daily.Enabled = false;
                    lblB1TypeInfo.Visible = false;
                }


            }
        }

        /// <summary>
        /// Order matters here. Break1Setup enables all controls when the break is on, the label is
        /// then rebuilt, and the type-based enabling has to come after the setup so it can disable
        /// what the type does not allow. Rebuilding the label also marks the form dirty.
        /// </summary>
        private void cbBreak1_CheckedChanged(object sender, EventArgs e)
        {
            Break1Setup();
            BreakMealInfoChanged(lblB1TypeInfo,
                                 cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily,
                                 false);
            // Re-applies which controls the selected type allows to be edited, keeping this
            // break's entered values. In/out-only mode keeps its locked setup.
            if (!cbInOutOnly.Checked)
                BreakMealTypeChangedNoValueReset(cbB1Type.SelectedIndex, wtTimeB1Duration, cbB1Auto, wtTimeB1Required, rbB1Prior, rbB1Daily);
            // The checkbox is read after Break1Setup has run. In in/out-only mode, where the setup
            // forces the box on, the group therefore ends up enabled.
            gbBreak1.Enabled = cbBreak1.Checked;

        }

        /// <summary>
        /// Values are reset before the label is rebuilt, so the text describes the new type's
        /// defaults. For example, choosing type 2 clears the duration, and the label then shows the
        /// warning that Paid Limited needs a duration.
        /// </summary>
        private void cbB1Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            BreakMealTypeChanged(cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily);
            BreakMealInfoChanged(lblB1TypeInfo,
                                 cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily,
                                 false);
        }

        /// <summary>
        /// Each break 1 input rebuilds the same label with the same arguments, so both the text and
        /// the dirty flag follow any edit. Passing bMeal as false selects the "break" wording.
        /// </summary>
        private void wtTimeB1Duration_TimeChanged(object sender)
        {
            BreakMealInfoChanged(lblB1TypeInfo,
                                 cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily,
                                 false);
        }

        /// <summary>
        /// Required time decides whether an eligibility clause replaces " always." in the label.
        /// </summary>
        private void wtTimeB1Required_TimeChanged(object sender)
        {
            BreakMealInfoChanged(lblB1TypeInfo,
                                 cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily,
                                 false);
        }

        /// <summary>
        /// Prior and daily are alternatives. Both handlers rebuild the label so it matches
        /// whichever option is checked.
        /// </summary>
        private void rbB1Prior_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblB1TypeInfo,
                                 cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily,
                                 false);
        }

        private void rbB1Daily_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblB1TypeInfo,
                                 cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily,
                                 false);
        }

        /// <summary>
        /// Automatic deduction changes the sentences for types 1, 3 and 4. For type 1 it also
        /// decides whether any eligibility clause appears.
        /// </summary>
        private void cbB1Auto_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblB1TypeInfo,
                                 cbB1Type.SelectedIndex,
                                 wtTimeB1Duration,
                                 cbB1Auto,
                                 wtTimeB1Required,
                                 rbB1Prior,
                                 rbB1Daily,
                                 false);
        }

        /// <summary>
        /// Focus anywhere inside the break 1 group highlights its description label.
        /// </summary>
        private void gbBreak1_Enter(object sender, EventArgs e)
        {
            lblB1TypeInfo.BorderStyle = BorderStyle.FixedSingle;
            lblB1TypeInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void gbBreak1_Leave(object sender, EventArgs e)
        {
            lblB1TypeInfo.BorderStyle = BorderStyle.None;
            lblB1TypeInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Focus inside the break rounding group highlights the break rounding help label.
        /// </summary>
        private void gbRounding_Enter(object sender, EventArgs e)
        {
            lblBreakRoundInfo.BorderStyle = BorderStyle.FixedSingle;
            lblBreakRoundInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void gbRounding_Leave(object sender, EventArgs e)
        {
            lblBreakRoundInfo.BorderStyle = BorderStyle.None;
            lblBreakRoundInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Validation first adjusts round-after's range and enabled state, and the label is then
        /// rebuilt from the adjusted values. The form is marked dirty inside BreakMealRoundInfo, so
        /// returning early would leave the dirty flag unchanged.
        /// </summary>
        private void numBreakRoundTo_ValueChanged(object sender, EventArgs e)
        {
            if (!BreakMealRoundToValidate(numBreakRoundTo, numBreakRoundAfter))
            {
                numBreakRoundTo.Focus();
                return;
            }
            BreakMealRoundInfo(lblBreakRoundInfo, numBreakRoundTo, numBreakRoundAfter, false);
        }

        /// <summary>
        /// Round-after edits take the same path as round-to, so the example text follows either
        /// input.
        /// </summary>
        private void numBreakRoundAfter_ValueChanged(object sender, EventArgs e)
        {
            if (!BreakMealRoundToValidate(numBreakRoundTo, numBreakRoundAfter))
            {
                numBreakRoundAfter.Focus();
                return;
            }
            BreakMealRoundInfo(lblBreakRoundInfo, numBreakRoundTo, numBreakRoundAfter, false);
        }

        /// <summary>
        /// Applies the same rules as Break1Setup to break 2's controls, including the forced type 1
        /// setup and locking in in/out-only mode.
        /// </summary>
        private void Break2Setup()
        {
            cbBreak2.Enabled = true;
            if (cbInOutOnly.Checked)
            {
                cbBreak2.Checked = true;

                cbB2Type.SelectedIndex = 1;
                cbB2Auto.Checked = false;
                wtTimeB2Duration.Value = DateTime.MinValue;
                wtTimeB2Required.Value = DateTime.MinValue;
                rbB2Prior.Checked = true;
                rbB2Daily.Checked = false;

                cbB2Type.Enabled = false;
                cbB2Auto.Enabled = false;
                wtTimeB2Duration.Enabled = false;
                wtTimeB2Required.Enabled = false;
                rbB2Prior.Enabled = false;
                rbB2Daily.Enabled = false;
                lblB2TypeInfo.Visible = false;
            }
            else
            {
                if (cbBreak2.Checked)
                {
                    cbB2Type.Enabled = true;
                    cbB2Auto.Enabled = true;
                    wtTimeB2Duration.Enabled = true;
                    wtTimeB2Required.Enabled = true;
                    rbB2Prior.Enabled = true;
                    rbB2Daily.Enabled = true;
                    lblB2TypeInfo.Visible = true;
                }
                else
                {
                    cbB2Type.Enabled = false;
                    cbB2Auto.Enabled = false;
                    wtTimeB2Duration.Enabled = false;
                    wtTimeB2Required.Enabled = false;
                    rbB2Prior.Enabled = false;
                    rbB2Daily.Enabled = false;
                    lblB2TypeInfo.Visible = false;
                }
            }
        }

        /// <summary>
        /// Uses the same order as break 1: setup, then label, then type enabling, then the group
        /// box.
        /// </summary>
        private void cbBreak2_CheckedChanged(object sender, EventArgs e)
        {
            Break2Setup();
            BreakMealInfoChanged(lblB2TypeInfo,
                                 cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily,
                                 false);
            // Same as for break 1: re-applies the type's enabled controls, keeping break 2's values.
            if (!cbInOutOnly.Checked)
                BreakMealTypeChangedNoValueReset(cbB2Type.SelectedIndex, wtTimeB2Duration, cbB2Auto, wtTimeB2Required, rbB2Prior, rbB2Daily);
            gbBreak2.Enabled = cbBreak2.Checked;
        }

        /// <summary>
        /// Resets break 2 to the new type's defaults before describing it, the same way as break 1.
        /// </summary>
        private void cbB2Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            BreakMealTypeChanged(cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily);
            BreakMealInfoChanged(lblB2TypeInfo,
                                 cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily,
                                 false);
        }

        /// <summary>
        /// Break 2 inputs rebuild only break 2's label; the two breaks share no state in this file.
        /// </summary>
        private void wtTimeB2Duration_TimeChanged(object sender)
        {
            BreakMealInfoChanged(lblB2TypeInfo,
                                 cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily,
                                 false);
        }

        private void wtTimeB2Required_TimeChanged(object sender)
        {
            BreakMealInfoChanged(lblB2TypeInfo,
                                 cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily,
                                 false);
        }

        private void rbB2Prior_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblB2TypeInfo,
                                 cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily,
                                 false);
        }

        private void rbB2Daily_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblB2TypeInfo,
                                 cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily,
                                 false);
        }

        private void cbB2Auto_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblB2TypeInfo,
                                 cbB2Type.SelectedIndex,
                                 wtTimeB2Duration,
                                 cbB2Auto,
                                 wtTimeB2Required,
                                 rbB2Prior,
                                 rbB2Daily,
                                 false);
        }

        private void gbBreak2_Enter(object sender, EventArgs e)
        {
            lblB2TypeInfo.BorderStyle = BorderStyle.FixedSingle;
            lblB2TypeInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void gbBreak2_Leave(object sender, EventArgs e)
        {
            lblB2TypeInfo.BorderStyle = BorderStyle.None;
            lblB2TypeInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Meal 1 counterpart of Break1Setup. In/out-only likewise forces the meal on as type 1 and
        /// locks its controls.
        /// </summary>
        private void Meal1Setup()
        {
            cbMeal1.Enabled = true;
            if (cbInOutOnly.Checked)
            {
                cbMeal1.Checked = true;

                cbM1Type.SelectedIndex = 1;
                cbM1Auto.Checked = false;
                wtTimeM1Duration.Value = DateTime.MinValue;
                wtTimeM1Required.Value = DateTime.MinValue;
                rbM1Prior.Checked = true;
                rbM1Daily.Checked = false;

                cbM1Type.Enabled = false;
                cbM1Auto.Enabled = false;
                wtTimeM1Duration.Enabled = false;
                wtTimeM1Required.Enabled = false;
                rbM1Prior.Enabled = false;
                rbM1Daily.Enabled = false;
                lblM1TypeInfo.Visible = false;
            }
            else
            {
                if (cbMeal1.Checked)
                {
                    cbM1Type.Enabled = true;
                    cbM1Auto.Enabled = true;
                    wtTimeM1Duration.Enabled = true;
                    wtTimeM1Required.Enabled = true;
                    rbM1Prior.Enabled = true;
                    rbM1Daily.Enabled = true;
                    lblM1TypeInfo.Visible = true;
                }
                else
                {
                    cbM1Type.Enabled = false;
                    cbM1Auto.Enabled = false;
                    wtTimeM1Duration.Enabled = false;
                    wtTimeM1Required.Enabled = false;
                    rbM1Prior.Enabled = false;
                    rbM1Daily.Enabled = false;
                    lblM1TypeInfo.Visible = false;
                }
            }
        }

        /// <summary>
        /// Uses the same reset-then-describe order as the break type handlers, with bMeal true for
        /// the "meal" wording.
        /// </summary>
        private void cbM1Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            BreakMealTypeChanged(cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily);
            BreakMealInfoChanged(lblM1TypeInfo,
                                 cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily,
                                 true);
        }

        /// <summary>
        /// Uses the same setup, label, type-enabling and group-box order as the breaks, so the type
        /// rules narrow what Meal1Setup enables.
        /// </summary>
        private void cbMeal1_CheckedChanged(object sender, EventArgs e)
        {
            Meal1Setup();
            BreakMealInfoChanged(lblM1TypeInfo,
                                 cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily,
                                 true);
            // Same as for the breaks: re-applies the type's enabled controls, keeping meal 1's values.
            if (!cbInOutOnly.Checked)
                BreakMealTypeChangedNoValueReset(cbM1Type.SelectedIndex, wtTimeM1Duration, cbM1Auto, wtTimeM1Required, rbM1Prior, rbM1Daily);
            gbMeal1.Enabled = cbMeal1.Checked;
        }

        /// <summary>
        /// Meal 1 inputs rebuild its label with "meal" wording and mark the form dirty.
        /// </summary>
        private void wtTimeM1Duration_TimeChanged(object sender)
        {
            BreakMealInfoChanged(lblM1TypeInfo,
                                 cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily,
                                 true);
        }

        private void wtTimeM1Required_TimeChanged(object sender)
        {
            BreakMealInfoChanged(lblM1TypeInfo,
                                 cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily,
                                 true);
        }

        private void rbM1Prior_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblM1TypeInfo,
                                 cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily,
                                 true);
        }

        private void rbM1Daily_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblM1TypeInfo,
                                 cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily,
                                 true);
        }

        private void cbM1Auto_CheckedChanged(object sender, EventArgs e)
        {
            BreakMealInfoChanged(lblM1TypeInfo,
                                 cbM1Type.SelectedIndex,
                                 wtTimeM1Duration,
                                 cbM1Auto,
                                 wtTimeM1Required,
                                 rbM1Prior,
                                 rbM1Daily,
                                 true);
        }

        /// <summary>
        /// Focus inside the meal 1 group highlights its description label.
        /// </summary>
        private void gbMeal1_Enter(object sender, EventArgs e)
        {
            lblM1TypeInfo.BorderStyle = BorderStyle.FixedSingle;
            lblM1TypeInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void gbMeal1_Leave(object sender, EventArgs e)
        {
            lblM1TypeInfo.BorderStyle = BorderStyle.None;
            lblM1TypeInfo.ForeColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Meal rounding uses the same validation and example as break rounding, with "meal"
        /// wording. The meal and break rounding controls are separate, so each has its own range
        /// and label.
        /// </summary>
        private void numMealRoundTo_ValueChanged(object sender, EventArgs e)
        {
            if (!BreakMealRoundToValidate(numMealRoundTo, numMealRoundAfter))
            {
                numMealRoundTo.Focus();
                return;
            }
            BreakMealRoundInfo(lblMealRoundInfo, numMealRoundTo, numMealRoundAfter, true);
        }

        private void numMealRoundAfter_ValueChanged(object sender, EventArgs e)
        {
            if (!BreakMealRoundToValidate(numMealRoundTo, numMealRoundAfter))
            {
                numMealRoundAfter.Focus();
                return;
            }
            BreakMealRoundInfo(lblMealRoundInfo, numMealRoundTo, numMealRoundAfter, true);
        }

        /// <summary>
        /// Focus inside the meal rounding group highlights the meal rounding help label.
        /// </summary>
        private void gbMealRounding_Enter(object sender, EventArgs e)
        {
            lblMealRoundInfo.BorderStyle = BorderStyle.FixedSingle;
            lblMealRoundInfo.ForeColor = System.Drawing.Color.Blue;
        }

        private void gbMealRounding_Leave(object sender, EventArgs e)
        {
            lblMealRoundInfo.BorderStyle = BorderStyle.None;
            lblMealRoundInfo.ForeColor = System.Drawing.Color.Black;
        }



    }
}
