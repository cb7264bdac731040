using System;
using System.Collections;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
    public partial class Groups : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fills every control from m_CurrentGroup. A m_SelectedIndex of -1 means a new group, and
        /// m_CurrentGroup must then already hold the values to show. If the stored group cannot be
        /// read, the form closes before any control is touched.
        /// </summary>
        private void LoadGroup()
        {
            if (m_SelectedIndex > -1)
            {
                int nId = (int)m_GroupKeys[m_SelectedIndex];

                Generated.WtGroups groupObj = new Pelmevia.Generated.WtGroups();
                groupObj.AddKeyField("grp_id");
                groupObj.GrpId = nId;
                if (!groupObj.Retrieve())
                {
                    MessageBox.Show("Error loading the current group from the database.", "Error Loading Group");
                    Pelmevia.Utility.WaspLogger.Log(Utility.WtLogLevel.ERROR, "Error loading the group data from the database.");
                    Close();
                    return;
                }

                m_CurrentGroup = groupObj.Clone();
            }
            else
                this.Text = "New Group";

            //Values
            tbGroupName.Text = m_CurrentGroup.GrpName;
            wtScheduleIn1.Value = m_CurrentGroup.GrpStart1;
            wtScheduleIn2.Value = m_CurrentGroup.GrpStart2;
            wtScheduleIn3.Value = m_CurrentGroup.GrpStart3;
            wtScheduleIn4.Value = m_CurrentGroup.GrpStart4;
            wtScheduleIn5.Value = m_CurrentGroup.GrpStart5;
            wtScheduleIn6.Value = m_CurrentGroup.GrpStart6;
            wtScheduleIn7.Value = m_CurrentGroup.GrpStart7;
            wtScheduleOut1.Value = m_CurrentGroup.GrpEnd1;
            wtScheduleOut2.Value = m_CurrentGroup.GrpEnd2;
            wtScheduleOut3.Value = m_CurrentGroup.GrpEnd3;
            wtScheduleOut4.Value = m_CurrentGroup.GrpEnd4;
            wtScheduleOut5.Value = m_CurrentGroup.GrpEnd5;
            wtScheduleOut6.Value = m_CurrentGroup.GrpEnd6;
            wtScheduleOut7.Value = m_CurrentGroup.GrpEnd7;

            m_GroupWorkingHelper.ValidateWorkingCheck();
            m_GroupWorkingHelper.SetWorkingCheck(m_CurrentGroup.GrpWorking);

            //Map each schedule day, starting at the first day of the week, to its start/end times
            //(end times are keyed by day + 7) and its working flag
            m_FirstScheduleI = new Hashtable();
            m_FirstScheduleChk = new Hashtable();
            DateTime firstDay = CyvaVik.Members.GetFirstDayOfThisWeek();
            int currentDayOfWeek = (int)firstDay.DayOfWeek;

            // Schedule slot 1 belongs to the first day of the week and each later slot to the next
            // day, wrapping from 6 back to 0. If the week starts on Monday (1), slot 1 is keyed 1
            // with its end under 8, and slot 7 falls on Sunday, keyed 0 with its end under 7. The
            // seven days are distinct, so Hashtable.Add never meets a duplicate key.
            m_FirstScheduleI.Add(currentDayOfWeek, m_CurrentGroup.GrpStart1);
            m_FirstScheduleI.Add(currentDayOfWeek + 7, m_CurrentGroup.GrpEnd1);
            // GetWorkingCheck gives 1 for a day marked as working in GrpWorking.
            m_FirstScheduleChk.Add(currentDayOfWeek, GroupWorkingHelper.GetWorkingCheck(m_CurrentGroup.GrpWorking, 1) == 1);

            if (++currentDayOfWeek > 6)
                currentDayOfWeek = 0;

            m_FirstScheduleI.Add(currentDayOfWeek, m_CurrentGroup.GrpStart2);
            m_FirstScheduleI.Add(currentDayOfWeek + 7, m_CurrentGroup.GrpEnd2);
            m_FirstScheduleChk.Add(currentDayOfWeek, GroupWorkingHelper.GetWorkingCheck(m_CurrentGroup.GrpWorking, 2) == 1);

            if (++currentDayOfWeek > 6)
                currentDayOfWeek = 0;

            m_FirstScheduleI.Add(currentDayOfWeek, m_CurrentGroup.GrpStart3);
            m_FirstScheduleI.Add(currentDayOfWeek + 7, m_CurrentGroup.GrpEnd3);
            m_FirstScheduleChk.Add(currentDayOfWeek, GroupWorkingHelper.GetWorkingCheck(m_CurrentGroup.GrpWorking, 3) == 1);

            if (++currentDayOfWeek > 6)
                currentDayOfWeek = 0;

            m_FirstScheduleI.Add(currentDayOfWeek, m_CurrentGroup.GrpStart4);
            m_FirstScheduleI.Add(currentDayOfWeek + 7, m_CurrentGroup.GrpEnd4);
            m_FirstScheduleChk.Add(currentDayOfWeek, GroupWorkingHelper.GetWorkingCheck(m_CurrentGroup.GrpWorking, 4) == 1);

            if (++currentDayOfWeek > 6)
                currentDayOfWeek = 0;

            m_FirstScheduleI.Add(currentDayOfWeek, m_CurrentGroup.GrpStart5);
            m_FirstScheduleI.Add(currentDayOfWeek + 7, m_CurrentGroup.GrpEnd5);
            m_FirstScheduleChk.Add(currentDayOfWeek, GroupWorkingHelper.GetWorkingCheck(m_CurrentGroup.GrpWorking, 5) == 1);

            if (++currentDayOfWeek > 6)
                currentDayOfWeek = 0;

            m_FirstScheduleI.Add(currentDayOfWeek, m_CurrentGroup.GrpStart6);
            m_FirstScheduleI.Add(currentDayOfWeek + 7, m_CurrentGroup.GrpEnd6);
            m_FirstScheduleChk.Add(currentDayOfWeek, GroupWorkingHelper.GetWorkingCheck(m_CurrentGroup.GrpWorking, 6) == 1);

            if (++currentDayOfWeek > 6)
                currentDayOfWeek = 0;

            m_FirstScheduleI.Add(currentDayOfWeek, m_CurrentGroup.GrpStart7);
            m_FirstScheduleI.Add(currentDayOfWeek + 7, m_CurrentGroup.GrpEnd7);
            m_FirstScheduleChk.Add(currentDayOfWeek, GroupWorkingHelper.GetWorkingCheck(m_CurrentGroup.GrpWorking, 7) == 1);

            // This runs only for groups not yet in state 5. Groups already in it keep their
            // schedule times as loaded.
            if (m_CurrentGroup.GrpStatId != 5)
            {
                //Move the group to the revised scheduling state and clear schedule times that hold only default values
                m_CurrentGroup.GrpStatId = 5;

                if (wtScheduleIn1.Value.Hour == 0 && wtScheduleIn1.Value.Minute == 0)
                    wtScheduleIn1.Clear();
                if (wtScheduleOut1.Value.Hour == 11 && wtScheduleOut1.Value.Minute == 59)
                    wtScheduleOut1.Clear();

                if (wtScheduleIn2.Value.Hour == 0 && wtScheduleIn2.Value.Minute == 0)
                    wtScheduleIn2.Clear();
                if (wtScheduleOut2.Value.Hour == 11 && wtScheduleOut2.Value.Minute == 59)
                    wtScheduleOut2.Clear();

                if (wtScheduleIn3.Value.Hour == 0 && wtScheduleIn3.Value.Minute == 0)
                    wtScheduleIn3.Clear();
                if (wtScheduleOut3.Value.Hour == 11 && wtScheduleOut3.Value.Minute == 59)
                    wtScheduleOut3.Clear();

                if (wtScheduleIn4.Value.Hour == 0 && wtScheduleIn4.Value.Minute == 0)
                    wtScheduleIn4.Clear();
                if (wtScheduleOut4.Value.Hour == 11 && wtScheduleOut4.Value.Minute == 59)
                    wtScheduleOut4.Clear();

                if (wtScheduleIn5.Value.Hour == 0 && wtScheduleIn5.Value.Minute == 0)
                    wtScheduleIn5.Clear();
                if (wtScheduleOut5.Value.Hour == 11 && wtScheduleOut5.Value.Minute == 59)
                    wtScheduleOut5.Clear();

                if (wtScheduleIn6.Value.Hour == 0 && wtScheduleIn6.Value.Minute == 0)
                    wtScheduleIn6.Clear();
                if (wtScheduleOut6.Value.Hour == 11 && wtScheduleOut6.Value.Minute == 59)
                    wtScheduleOut6.Clear();

                if (wtScheduleIn7.Value.Hour == 0 && wtScheduleIn7.Value.Minute == 0)
                    wtScheduleIn7.Clear();
                if (wtScheduleOut7.Value.Hour == 11 && wtScheduleOut7.Value.Minute == 59)
                    wtScheduleOut7.Clear();
              
                //also mark this group as dirty such that it will save when closed.
                m_bDirty = true;
            }

            //Populate Regular
            SetRegularPayrollCode(m_CurrentGroup.GrpRegularPayrollCodeId);

            //Populate OT1 Payroll
            SetOTPayrollCode(m_CurrentGroup.GrpRegularPayrollCodeId);

            //Populate OT2 Payroll
            SetOT2PayrollCode(m_CurrentGroup.GrpRegularPayrollCodeId);

            //In/Out Only
            cbInOutOnly.Checked = false;
            if (m_CurrentGroup.GrpInoutOnly == 1)
                cbInOutOnly.Checked = true;

            //Tardy
            cbReportTardyEmployees.Checked = false;
            if (m_CurrentGroup.GrpTardyNotification == 1)
                cbReportTardyEmployees.Checked = true;

            //SIN
            numInRoundTo.Value = m_CurrentGroup.GrpInRnd;
            cbInSchedule.Checked = m_CurrentGroup.RoundingInScheduleBased;
            numInRoundAfter.Value = m_CurrentGroup.GrpInRndAfter;
            // The sign of GrpInGrace picks grace or penalty and the box shows its size. For
            // example, -5 shows as 5 with Penalty checked.
            numInGrace.Value = Math.Abs(m_CurrentGroup.GrpInGrace);

            if (m_CurrentGroup.GrpInGrace >= 0)
                rbInGrace.Checked = true;
            else
                rbInPenalty.Checked = true;

            cbEarlyIn.Checked = false;
            if (m_CurrentGroup.GrpInOk == "Y")
                cbEarlyIn.Checked = true;
            else
            {
                // CheckedChanged fires only when the value changes. Setting true and then false
                // makes the handler run even when the box was already unchecked. The same pair
                // appears for the other check boxes below.
                cbEarlyIn.Checked = true;
                cbEarlyIn.Checked = false;
            }

            checkInShiftBuffer.Checked = m_CurrentGroup.PreBuffer;

            //SOUT
            numOutRoundTo.Value = m_CurrentGroup.GrpOutRnd;
            cbOutSchedule.Checked = m_CurrentGroup.RoundingOutScheduleBased;
            numOutRoundAfter.Value = m_CurrentGroup.GrpOutRndAfter;
            numOutGrace.Value = Math.Abs(m_CurrentGroup.GrpOutGrace);

            // This follows the same sign rule as the in grace: negative GrpOutGrace means penalty.
            if (m_CurrentGroup.GrpOutGrace >= 0)
                rbOutGrace.Checked = true;
            else
                rbOutPenalty.Checked = true;

            cbLateOut.Checked = false;
            if (m_CurrentGroup.GrpOutOk == "Y")
                cbLateOut.Checked = true;
            else
            {
                cbLateOut.Checked = true;
                cbLateOut.Checked = false;
            }

            checkOutShiftBuffer.Checked = m_CurrentGroup.PostBuffer;

            //Prelim/Conclude
            numPrelim.Value = m_CurrentGroup.GrpPrelim;
            numConclude.Value = m_CurrentGroup.GrpConclude;

            //Breaks
            if (m_CurrentGroup.GrpBrk1Exclude == 0)
            {
                cbBreak1.Checked = true; //we need to trigger the event to setup
                cbBreak1.Checked = false;
            }
            else
                cbBreak1.Checked = true;

            // This runs after the checkbox has settled, so the setup sees the final include state.
            Break1Setup();

            //Break1 Setup
            SetBreakMealType(m_CurrentGroup.GrpAmPaid, cbB1Type);

            if (cbBreak1.Checked)
                BreakMealTypeChanged(cbB1Type.SelectedIndex, wtTimeB1Duration, cbB1Auto, wtTimeB1Required, rbB1Prior, rbB1Daily);

            wtTimeB1Duration.Value = m_CurrentGroup.GrpAmPeriod;
            wtTimeB1Required.Value = m_CurrentGroup.GrpAmAfter;

            rbB1Prior.Checked = false;
            rbB1Daily.Checked = true;
            if (m_CurrentGroup.GrpBrk1Eligibility == 0)
            {
                rbB1Prior.Checked = true;
                rbB1Daily.Checked = false;
            }
            else
            {
                // Both radio buttons are switched on and off so that the handlers of each run
                // before Daily is left checked.
                rbB1Prior.Checked = true; //we need to fire event to setup
                rbB1Daily.Checked = false;
                rbB1Prior.Checked = false;
                rbB1Daily.Checked = true;
            }

            cbB1Auto.Checked = false;
            if (m_CurrentGroup.GrpAmSwipe == "A")
                cbB1Auto.Checked = true;
            else
            {
                cbB1Auto.Checked = true;
                cbB1Auto.Checked = false;
            }

            //Break 2
            if (m_CurrentGroup.GrpBrk2Exclude == 0)
            {
                cbBreak2.Checked = true; //we need to fire event to setup
                cbBreak2.Checked = false;
            }
            else
                cbBreak2.Checked = true;

            Break2Setup();

            //Break2 Setup
            SetBreakMealType(m_CurrentGroup.GrpPmPaid, cbB2Type);

            if (cbBreak2.Checked)
                BreakMealTypeChanged(cbB2Type.SelectedIndex, wtTimeB2Duration, cbB2Auto, wtTimeB2Required, rbB2Prior, rbB2Daily);

            wtTimeB2Duration.Value = m_CurrentGroup.GrpPmPeriod;
            wtTimeB2Required.Value = m_CurrentGroup.GrpPmAfter;

            rbB2Prior.Checked = false;
            rbB2Daily.Checked = true;
            if (m_CurrentGroup.GrpBrk2Eligibility == 0)
            {
                rbB2Prior.Checked = true;
                rbB2Daily.Checked = false;
            }
            else
            {
                rbB2Prior.Checked = true; //we need to fire event to setup
                rbB2Daily.Checked = false;
                rbB2Prior.Checked = false;
                rbB2Daily.Checked = true;
            }

            cbB2Auto.Checked = false;
            if (m_CurrentGroup.GrpPmSwipe == "A")
                cbB2Auto.Checked = true;
            else
            {
                cbB2Auto.Checked = true;
                cbB2Auto.Checked = false;
            }

            //Break Rounding
            numBreakRoundTo.Value = m_CurrentGroup.GrpBrkRndUnit;
            numBreakRoundAfter.Value = m_CurrentGroup.GrpBrkRndAfter;
            // Break setup is repeated once the duration, eligibility and rounding values are in
            // place.
            Break1Setup();
            Break2Setup();

            //Meal 1
            if (m_CurrentGroup.GrpMeal1Exclude == 0)
            {
                cbMeal1.Checked = true; //we need to fire event to setup
                cbMeal1.Checked = false;
            }
            else
                cbMeal1.Checked = true;

            Meal1Setup();

            //Meal1 Setup
            SetBreakMealType(m_CurrentGroup.GrpMealPaid, cbM1Type);

            if (cbMeal1.Checked)
                BreakMealTypeChanged(cbM1Type.SelectedIndex, wtTimeM1Duration, cbM1Auto, wtTimeM1Required, rbM1Prior, rbM1Daily);

            wtTimeM1Duration.Value = m_CurrentGroup.GrpMealPeriod;
            wtTimeM1Required.Value = m_CurrentGroup.GrpMealAfter;

            rbM1Prior.Checked = false;
            rbM1Daily.Checked = true;
            if (m_CurrentGroup.GrpMeal1Eligibility == 0)
            {
                rbM1Prior.Checked = true;
                rbM1Daily.Checked = false;
            }
            else
            {
                rbM1Prior.Checked = true; //we need to fire event to setup
                rbM1Daily.Checked = false;
                rbM1Prior.Checked = false;
                rbM1Daily.Checked = true;
            }

            cbM1Auto.Checked = false;
            if (m_CurrentGroup.GrpMealSwipe == "A")
                cbM1Auto.Checked = true;
            else
            {
                cbM1Auto.Checked = true;
                cbM1Auto.Checked = false;
            }


            numMealRoundTo.Value = m_CurrentGroup.GrpMealRndUnit;
            numMealRoundAfter.Value = m_CurrentGroup.GrpMealRndAfter;

            //Meal 2
            if (m_CurrentGroup.GrpMeal2Exclude == 0)
            {
                cbMeal2.Checked = true; //we need to fire event to setup
                cbMeal2.Checked = false;
            }
            else
                cbMeal2.Checked = true;

            Meal2Setup();

            //Meal2 Setup
            SetBreakMealType(m_CurrentGroup.GrpMeal2Paid, cbM2Type);

            if (cbMeal2.Checked)
                BreakMealTypeChanged(cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily);

            wtTimeM2Duration.Value = m_CurrentGroup.GrpMeal2Period;
            wtTimeM2Required.Value = m_CurrentGroup.GrpMeal2After;

            rbM2Prior.Checked = false;
            rbM2Daily.Checked = true;
            if (m_CurrentGroup.GrpMeal2Eligibility == 0)
            {
                rbM2Prior.Checked = true;
                rbM2Daily.Checked = false;
            }
            else
            {
                rbM2Prior.Checked = true; //we need to fire to setup
                rbM2Daily.Checked = false;
                rbM2Prior.Checked = false;
                rbM2Daily.Checked = true;
            }

            cbM2Auto.Checked = false;
            if (m_CurrentGroup.GrpMeal2Swipe == "A")
                cbM2Auto.Checked = true;
            else
            {
                cbM2Auto.Checked = true;
                cbM2Auto.Checked = false;
            }

            Meal1Setup();
            Meal2Setup();

            // The NoValueReset variants refresh the meal controls without overwriting the
            // durations just loaded. The final flag is true for meals and false for breaks.
            BreakMealTypeChangedNoValueReset(cbM1Type.SelectedIndex, wtTimeM1Duration, cbM1Auto, wtTimeM1Required, rbM1Prior, rbM1Daily);
            BreakMealInfoChanged(lblM1TypeInfo, cbM1Type.SelectedIndex, wtTimeM1Duration, cbM1Auto, wtTimeM1Required, rbM1Prior, rbM1Daily, true);
            BreakMealTypeChangedNoValueReset(cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily);
            BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);

            //Overtime
            cbOTOptionCalifornia.Checked = true;
            if (m_CurrentGroup.GrpCaCompany == "N")
                cbOTOptionCalifornia.Checked = false;

            rbOTDaily.Checked = false;
            rbOTWeekly.Checked = false;
            rbOTBest.Checked = false;
            rbOTNone.Checked = false;
            rbOTAnd.Checked = false;

            // GrpOvtDayOrWk holds 0 for daily, 1 for weekly, 2 for best, 3 for daily-and-weekly,
            // and any other value for none. Value 3 uses the same setup as 2.
            if (m_CurrentGroup.GrpOvtDayOrWk == 0)
            {
                rbOTDaily.Checked = true;
                SetupOvertime(0);
            }
            else if (m_CurrentGroup.GrpOvtDayOrWk == 1)
            {
                rbOTWeekly.Checked = true;
                SetupOvertime(1);
            }
            else if (m_CurrentGroup.GrpOvtDayOrWk == 2)
            {
                rbOTBest.Checked = true;
                SetupOvertime(2);
            }
            else if (m_CurrentGroup.GrpOvtDayOrWk == 3)
            {
                rbOTAnd.Checked = true;
                SetupOvertime(2);
            }
            else
            {
                rbOTNone.Checked = true;
                SetupOvertime(3);
            }

            //Payroll
            SetOTPayrollCode(m_CurrentGroup.GrpOtPayrollCodeId);

            //PayFactor
            jnumOTPayFactor.Value = m_CurrentGroup.GrpOvtPayFactor;

            //Loads up the individual days
            LoadOvertimeData(m_CurrentGroup.GrpReg1, m_CurrentGroup.GrpMlIn1, cbOTOverDay1, wtTimeOTDay1);
            LoadOvertimeData(m_CurrentGroup.GrpReg2, m_CurrentGroup.GrpMlIn2, cbOTOverDay2, wtTimeOTDay2);
            LoadOvertimeData(m_CurrentGroup.GrpReg3, m_CurrentGroup.GrpMlIn3, cbOTOverDay3, wtTimeOTDay3);
            LoadOvertimeData(m_CurrentGroup.GrpReg4, m_CurrentGroup.GrpMlIn4, cbOTOverDay4, wtTimeOTDay4);
            LoadOvertimeData(m_CurrentGroup.GrpReg5, m_CurrentGroup.GrpMlIn5, cbOTOverDay5, wtTimeOTDay5);
            LoadOvertimeData(m_CurrentGroup.GrpReg6, m_CurrentGroup.GrpMlIn6, cbOTOverDay6, wtTimeOTDay6);
            LoadOvertimeData(m_CurrentGroup.GrpReg7, m_CurrentGroup.GrpMlIn7, cbOTOverDay7, wtTimeOTDay7);

            //Payroll for OT2
            SetOT2PayrollCode(m_CurrentGroup.GrpOt2PayrollCodeId);

            //PayFactor
            jnumOT2PayFactor.Value = m_CurrentGroup.GrpOt2PayFactor;

            //Weekly Totals and Days
            numOTTotal.Value = m_CurrentGroup.GrpWklyOvtHrs;
            numOTDaysRequired.Value = m_CurrentGroup.GrpWklyDaysReqd;

            //Loads up the individual days
            LoadOvertimeData(m_CurrentGroup.GrpOvt1, m_CurrentGroup.GrpOv21, cbOT2OverDay1, wtTimeOT2Day1);
            LoadOvertimeData(m_CurrentGroup.GrpOvt2, m_CurrentGroup.GrpOv22, cbOT2OverDay2, wtTimeOT2Day2);
            LoadOvertimeData(m_CurrentGroup.GrpOvt3, m_CurrentGroup.GrpOv23, cbOT2OverDay3, wtTimeOT2Day3);
            LoadOvertimeData(m_CurrentGroup.GrpOvt4, m_CurrentGroup.GrpOv24, cbOT2OverDay4, wtTimeOT2Day4);
            LoadOvertimeData(m_CurrentGroup.GrpOvt5, m_CurrentGroup.GrpOv25, cbOT2OverDay5, wtTimeOT2Day5);
            LoadOvertimeData(m_CurrentGroup.GrpOvt6, m_CurrentGroup.GrpOv26, cbOT2OverDay6, wtTimeOT2Day6);
            LoadOvertimeData(m_CurrentGroup.GrpOvt7, m_CurrentGroup.GrpOv27, cbOT2OverDay7, wtTimeOT2Day7);

            numOT2Total.Value = m_CurrentGroup.GrpWklyOv2Hrs;
            numOT2DaysRequired.Value = m_CurrentGroup.GrpOv2DaysReqd;

            //Options
            cbOTOptionsExportScheduleOnly.Checked = true;
            if (m_CurrentGroup.GrpExpSchOrAct == 0)
                cbOTOptionsExportScheduleOnly.Checked = false;

            //refresh the overtime checkboxes so their time boxes enable/disable properly
            cbOTOverDay1_CheckStateChanged(null, null);
            cbOTOverDay2_CheckStateChanged(null, null);
            cbOTOverDay3_CheckStateChanged(null, null);
            cbOTOverDay4_CheckStateChanged(null, null);
            cbOTOverDay5_CheckStateChanged(null, null);
            cbOTOverDay6_CheckStateChanged(null, null);
            cbOTOverDay7_CheckStateChanged(null, null);

            //ensure we enable/disable for OT2 data
            cbOT2OverDay1_CheckStateChanged(null, null);
            cbOT2OverDay2_CheckStateChanged(null, null);
            cbOT2OverDay3_CheckStateChanged(null, null);
            cbOT2OverDay4_CheckStateChanged(null, null);
            cbOT2OverDay5_CheckStateChanged(null, null);
            cbOT2OverDay6_CheckStateChanged(null, null);
            cbOT2OverDay7_CheckStateChanged(null, null);


            BreakMealRoundInfo(lblBreakRoundInfo, numBreakRoundTo, numBreakRoundAfter, false);
            BreakMealRoundInfo(lblMealRoundInfo, numMealRoundTo, numMealRoundAfter, true);

            // These Enabled settings come after the setup calls, so the include checkboxes decide
            // whether the duration and required times can be edited.
            wtTimeB1Duration.Enabled = cbBreak1.Checked;
            wtTimeB1Required.Enabled = cbBreak1.Checked;
            wtTimeB2Duration.Enabled = cbBreak2.Checked;
            wtTimeB2Required.Enabled = cbBreak2.Checked;
            wtTimeM1Duration.Enabled = cbMeal1.Checked;
            wtTimeM1Required.Enabled = cbMeal1.Checked;
            wtTimeM2Duration.Enabled = cbMeal2.Checked;
            wtTimeM2Required.Enabled = cbMeal2.Checked;

            BreakMealTypeChangedNoValueReset(cbB1Type.SelectedIndex, wtTimeB1Duration, cbB1Auto, wtTimeB1Required, rbB1Prior, rbB1Daily);
            BreakMealInfoChanged(lblB1TypeInfo, cbB1Type.SelectedIndex, wtTimeB1Duration, cbB1Auto, wtTimeB1Required, rbB1Prior, rbB1Daily, false);
            BreakMealTypeChangedNoValueReset(cbB2Type.SelectedIndex, wtTimeB2Duration, cbB2Auto, wtTimeB2Required, rbB2Prior, rbB2Daily);
            BreakMealInfoChanged(lblB2TypeInfo, cbB2Type.SelectedIndex, wtTimeB2Duration, cbB2Auto, wtTimeB2Required, rbB2Prior, rbB2Daily, false);
            BreakMealTypeChangedNoValueReset(cbM1Type.SelectedIndex, wtTimeM1Duration, cbM1Auto, wtTimeM1Required, rbM1Prior, rbM1Daily);
            BreakMealInfoChanged(lblM1TypeInfo, cbM1Type.SelectedIndex, wtTimeM1Duration, cbM1Auto, wtTimeM1Required, rbM1Prior, rbM1Daily, true);
            BreakMealTypeChangedNoValueReset(cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily);
            BreakMealInfoChanged(lblM2TypeInfo, cbM2Type.SelectedIndex, wtTimeM2Duration, cbM2Auto, wtTimeM2Required, rbM2Prior, rbM2Daily, true);

            // The programmatic changes above would otherwise leave the form marked as changed.
            ClearDirty();
        }

        private void LoadAllOvertimeCombos()
        {
            LoadSingleOvertimeCombo(cbOTOverDay1);
            LoadSingleOvertimeCombo(cbOTOverDay2);
            LoadSingleOvertimeCombo(cbOTOverDay3);
            LoadSingleOvertimeCombo(cbOTOverDay4);
            LoadSingleOvertimeCombo(cbOTOverDay5);
            LoadSingleOvertimeCombo(cbOTOverDay6);
            LoadSingleOvertimeCombo(cbOTOverDay7);

            LoadSingleOvertimeCombo(cbOT2OverDay1);
            LoadSingleOvertimeCombo(cbOT2OverDay2);
            LoadSingleOvertimeCombo(cbOT2OverDay3);
            LoadSingleOvertimeCombo(cbOT2OverDay4);
            LoadSingleOvertimeCombo(cbOT2OverDay5);
            LoadSingleOvertimeCombo(cbOT2OverDay6);
            LoadSingleOvertimeCombo(cbOT2OverDay7);
        }

        private void LoadSingleOvertimeCombo(ComboBox cb)
        {
            cb.Items.Add("Normal");
            cb.Items.Add("All");
            cb.Items.Add("None");
        }

        /// <summary>
        /// The minute of dtState selects the combo entry. Minute 1 selects "All" and minute 2
        /// selects "None", and in both cases the time is set to MinSqlDateTime. Any other minute
        /// selects "Normal" and shows dtNewValue. This relies on the order Normal, All, None set in
        /// LoadSingleOvertimeCombo.
        /// </summary>
        private void LoadOvertimeData(DateTime dtNewValue, DateTime dtState, ComboBox cbStatus, WtTime wtTime)
        {
            //minute values correspond to whether it is all day, time or none of them

            if (dtState.Minute == 1)
            {
                cbStatus.SelectedIndex = dtState.Minute;
                wtTime.Value = CyvaVik.Members.MinSqlDateTime;
            }
            else if (dtState.Minute == 2)
            {
                cbStatus.SelectedIndex = dtState.Minute;
                wtTime.Value = CyvaVik.Members.MinSqlDateTime;
            }
            else
            {
                wtTime.Value = dtNewValue;
                cbStatus.SelectedIndex = 0;
            }
        }

        private void LoadGroupNext()
        {
            toolNext.DropDownItems.Clear();
            toolNext.Enabled = true;
            toolPrevious.Enabled = true;

            // With one group or none there is nothing to move to, so both buttons are disabled and
            // the drop-down stays empty.
            if (m_GroupKeys.Count <= 1)
            {
                //disables next/previous buttons if there is only one valid option
                toolNext.Enabled = false;
                toolPrevious.Enabled = false;
            }
            else
            {
                for (int loop = 0; loop < m_GroupKeys.Count; loop++)
                {
                    int nId = (int)m_GroupKeys[loop];

                    Generated.WtGroups groupObj = new Pelmevia.Generated.WtGroups();
                    groupObj.AddKeyField("grp_id");
                    groupObj.GrpId = nId;
                    // A group that cannot be read adds no entry. Drop-down positions match
                    // m_GroupKeys only when every read succeeds.
                    if (groupObj.Retrieve())
                    {
                        toolNext.DropDownItems.Add(groupObj.GrpName);
                    }
                }
            }
        }

        #region Payroll Code Support

        private void PopulatePayrollCodes()
        {
            cbPayrollCode.Items.Clear();
            cbOTPayrollCode.Items.Clear();
            cbOT2PayrollCode.Items.Clear();

            //<None> selection
            Pelmevia.Utility.WaspMembers.WtDualObject obj = new Pelmevia.Utility.WaspMembers.WtDualObject();
            // "<None>" always sits at index 0 with Id -1. The same item objects are shared by all
            // three combos.
            obj.Id = -1;
            obj.Name = "<None>";
            cbPayrollCode.Items.Add(obj);
            cbOTPayrollCode.Items.Add(obj);
            cbOT2PayrollCode.Items.Add(obj);

            //only active payroll codes
            Pelmevia.DataAccess.WtSqlSelect selStmt = new Pelmevia.DataAccess.WtSqlSelect();
            selStmt.AddFromTable("payroll_codes");
            selStmt.AddSelectColumn("paycd_id");
            selStmt.AddSelectColumn("paycd_name");

            // Only codes with record_status 1 are listed.
            selStmt.AddWhereCriteria("record_status = 1");

            Pelmevia.DataAccess.WtSqlResults res = selStmt.ExecuteSql();
            for (int loop = 0; loop < res.RowCount; loop++)
            {
                obj = new Pelmevia.Utility.WaspMembers.WtDualObject();
                obj.Id = res.GetValueAsInt("paycd_id", loop);
                obj.Name = res.GetValueAsString("paycd_name", loop);
                cbPayrollCode.Items.Add(obj);
                cbOTPayrollCode.Items.Add(obj);
                cbOT2PayrollCode.Items.Add(obj);
            }

            cbPayrollCode.SelectedIndex = 0;
            cbOTPayrollCode.SelectedIndex = 0;
            cbOT2PayrollCode.SelectedIndex = 0;
        }

        /// <summary>
        /// When no item has the given id, the current selection is left as it is, which is
        /// "&lt;None&gt;" right after PopulatePayrollCodes.
        /// </summary>
        private void SetRegularPayrollCode(int nCode)
        {
            for (int loop = 0; loop < cbPayrollCode.Items.Count; loop++)
            {
                int nPayCodeToTest = ((Pelmevia.Utility.WaspMembers.WtDualObject)cbPayrollCode.Items[loop]).Id;
                if (nPayCodeToTest == nCode)
                {
                    cbPayrollCode.SelectedIndex = loop;
                    break;
                }
            }
        }

        private int GetRegularPayrollCode()
        {
            // This assumes an item is selected. PopulatePayrollCodes always selects index 0.
            return ((Pelmevia.Utility.WaspMembers.WtDualObject)cbPayrollCode.SelectedItem).Id;
        }

        private void SetOTPayrollCode(int nCode)
        {
            for (int loop = 0; loop < cbOTPayrollCode.Items.Count; loop++)
            {
                int nPayCodeToTest = ((Pelmevia.Utility.WaspMembers.WtDualObject)cbOTPayrollCode.Items[loop]).Id;
                if (nPayCodeToTest == nCode)
                {
                    cbOTPayrollCode.SelectedIndex = loop;
                    break;
                }
            }
        }

        private int GetOTPayrollCode()
        {
            return ((Pelmevia.Utility.WaspMembers.WtDualObject)cbOTPayrollCode.SelectedItem).Id;
        }

        private void SetOT2PayrollCode(int nCode)
        {
            for (int loop = 0; loop < cbOT2PayrollCode.Items.Count; loop++)
            {
                int nPayCodeToTest = ((Pelmevia.Utility.WaspMembers.WtDualObject)cbOT2PayrollCode.Items[loop]).Id;
                if (nPayCodeToTest == nCode)
                {
                    cbOT2PayrollCode.SelectedIndex = loop;
                    break;
                }
            }
        }

        private int GetOT2PayrollCode()
        {
            return ((Pelmevia.Utility.WaspMembers.WtDualObject)cbOT2PayrollCode.SelectedItem).Id;
        }

        #endregion       
    }
}
