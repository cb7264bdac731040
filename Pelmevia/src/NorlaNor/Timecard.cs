/*
 * Shows and edits one employee's punches, totals, absences and related rows for a pay period that
 * is widened to whole weeks. All editing happens on a temporary copy stored under the grid
 * control's m_nTempID. GetTCPayPeriod must run before PopulateData, which clears the temp rows,
 * copies the live rows for the period across and hands punch and per-day total structures to the
 * wtTimecard grid. Dialogs and grid events change only the copy and set the dirty flag. Save
 * copies the temp rows back over the live ones in one transaction, checks for concurrent changes
 * and resets approvals. CheckDirty guards navigation, printing and closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Janus.Windows.GridEX;
using Pelmevia.Resources;
using System.Data.SqlClient;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Two pieces of form state steer most decisions. The first is m_bDirty, which CheckDirty
    /// reads. The second is btnRecalc's BackColor: red means the grid asked for a recalculation
    /// that has not run yet, and Save, btnApprove_Click, Timecard_FormClosing and
    /// cbAutoCalc_CheckedChanged all test for that color. Every table row handled here is keyed
    /// either by the live employee key or by wtTimecard.m_nTempID, and the code swaps one key for
    /// the other when it copies rows in PopulateData and in Save.
    /// </summary>
    public class Timecard : System.Windows.Forms.Form
    {
        #region Variables
        /// <summary>
        /// Set by MakeDirty when a dialog returns OK or when the grid's totals are updated. Cleared
        /// by ClearDirty after a load, a period change or a committed save. CheckDirty prompts only
        /// while this is true.
        /// </summary>
        bool      m_bDirty;
        /// <summary>
        /// The live employee row. Its EmpKey selects the live rows in PopulateData and the rows
        /// Save deletes and replaces, while temp rows carry wtTimecard.m_nTempID instead. It is
        /// replaced by a new object each time LoadEmployee runs past CheckDirty.
        /// </summary>
        WtEmployee m_CurrentEmp;
        /// <summary>
        /// The group whose per-weekday fields (GrpMlIn1..7, GrpReg1..7, GrpOv21..7, GrpOvt1..7)
        /// PopulateData reads for each day of the week. The same object is passed to the grid in
        /// LoadEmployee. LoadGroup replaces it only when the employee's group id differs from the
        /// one already held.
        /// </summary>
        WtGroups   m_CurrentGroup;
        /// <summary>
        /// The rows handed in by the caller. Each row must have an emp_key cell holding an int and
        /// emp_lname and emp_fname cells, because Load, the navigation handlers and
        /// PopulateNextList read those cells directly.
        /// </summary>
        GridEXRow[] m_EmployeeKeys;
        /// <summary>
        /// Index into m_EmployeeKeys of the employee shown. Previous and Next move it with
        /// wrap-around. The drop-down pick finds it by key after the load.
        /// </summary>
        public int m_SelectedEmpIndex;

        DateTime m_dtPeriodStart;
        DateTime m_dtPeriodEnd;
        DateTime m_dtDisplayPeriodStart;
        DateTime m_dtDisplayPeriodEnd;
        int m_nDaysInPayperiodCount;
        /// <summary>
        /// Pay period offset passed to GetPayPeriod. Load sets it to 0, the pay period buttons step
        /// it by one, and dtPayPeriod_CloseUp computes it from a picked date relative to offset 0.
        /// The approval lookup and the approval form also receive it.
        /// </summary>
        int m_PayPeriodOffset;
        /// <summary>
        /// Number of seven-day columns of the grid. The punch and totals arrays built in
        /// PopulateData, the punch loop in Save, ForceUpdateTCTotals and the resize limits all
        /// depend on it.
        /// </summary>
        int m_nWeekCount;
        /// <summary>
        /// Print choice 0 (one week), 1 (whole pay period) or 2 (summary). It is set from a
        /// drop-down item's Tag and kept, so a later click on the main Print button repeats the
        /// last choice made.
        /// </summary>
        int m_PrintSelection;
        /// <summary>
        /// Save sets this to false at its start and reads it before comparing tc_last_changed.
        /// While it is false, every found live timecard row is checked for a concurrent change.
        /// </summary>
        private bool m_bReloadAnswered = false;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolAbsences;
        private System.Windows.Forms.ToolStripButton toolAdjustments;
        private System.Windows.Forms.ToolStripButton toolHistory;
        private System.Windows.Forms.ToolStripButton toolOvertime;
        private System.Windows.Forms.ToolStripSplitButton toolPrint;
        private System.Windows.Forms.ToolStripButton toolSchedule;
        private System.Windows.Forms.ToolStripButton toolMakeup;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ToolStripButton toolPrevious;
        private System.Windows.Forms.TextBox tbGroup;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.TextBox tbBadge;
        private System.Windows.Forms.Label lblBadge;
        private System.Windows.Forms.TextBox textBox24;
        private System.Windows.Forms.GroupBox gbSeperator;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.TextBox textBox29;
        private System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.TextBox textBox31;
        private System.Windows.Forms.TextBox textBox32;
        private System.Windows.Forms.TextBox textBox33;
        private System.Windows.Forms.TextBox tbPPTotalAbsences;
        private System.Windows.Forms.TextBox tbPPTotalPunch;
        private System.Windows.Forms.TextBox tbPPTotalRegular;
        private System.Windows.Forms.TextBox tbPPTotalOT;
        private System.Windows.Forms.TextBox tbPPTotalOT2;
        private System.Windows.Forms.Label lblPPTotal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.DateTimePicker dtPayPeriod;
        private System.Windows.Forms.TextBox tbPayPeriod;
        private System.Windows.Forms.Button btnNextPayPeriod;
        private System.Windows.Forms.Button btnPreviousPayPeriod;
        private System.Windows.Forms.Button btnRecalc;
        private System.Windows.Forms.CheckBox cbAutoCalc;
        private System.Windows.Forms.ToolStripSplitButton toolNext;
        /// <summary>
        /// The grid control. It owns m_nTempID, the punch arrays Save reads back (m_alPunches), the
        /// selected cell whose Tag is a PunchData, and the events wired in InitializeComponent:
        /// UpdateTotals, NeedsRecalc, NextDayUpdate, HistoryChanged and Recalculating.
        /// </summary>
        private WtTimecard wtTimecard;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTipPPTotals;
        private System.Windows.Forms.Button btnNextDay;
        private System.Windows.Forms.Button btnApprove;
        #endregion

        /// <summary>
        /// Only stores the employee rows and the start index. All loading waits for Timecard_Load,
        /// which reads m_EmployeeKeys[nSelectedEmpIndex], so the index must be valid for oRows.
        /// </summary>
        public Timecard(int nSelectedEmpIndex, GridEXRow[] oRows)
        {
            InitializeComponent();

            m_EmployeeKeys = oRows;

            m_SelectedEmpIndex = nSelectedEmpIndex;
            ClearDirty();
        }

        private void Timecard_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Cursor is reset in the finally block, so an exception raised during the load
                // still restores it.
                Cursor = Cursors.WaitCursor;

                WaspLanguageStringBuilder.GetLanguageStrings(Controls, "Timecard");

                this.Text = "Timecard";
                this.Icon = WtIcons.App;

                this.toolPrevious.Image = WtImages.previous;
                this.toolNext.Image = WtImages.next;
                this.toolAbsences.Image = WtImages.absences;
                this.toolAdjustments.Image = WtImages.Adjustments;
                this.toolHistory.Image = WtImages.History;
                this.toolOvertime.Image = WtImages.overtime;
                this.toolMakeup.Image = WtImages.makeup_time2;
                this.toolSchedule.Image = WtImages.schedule;
                this.toolPrint.Image = WtImages.print;

                // The newline makes the caption two lines under the image, and the ampersand sets
                // the Alt key mnemonic, which is N for Next and Y for Next Day.
                this.toolPrevious.Text = "Previous\n&Employee";
                this.toolNext.Text = "&Next\nEmployee";

                this.btnNextDay.Text = "Next Da&y";

                ClearDirty();

                m_PayPeriodOffset = 0;

                // The period must be computed first, because the PopulateData call inside
                // LoadEmployee reads m_dtPeriodStart, m_dtPeriodEnd and m_nWeekCount.
                GetTCPayPeriod();

                // The emp_key cell is unboxed straight to int, so a value of any other type throws
                // here and the catch below closes the form.
                LoadEmployee((int)m_EmployeeKeys[m_SelectedEmpIndex].Cells["emp_key"].Value);

                PopulateNextList();

                // Called directly because the window size depends on m_nWeekCount, which is known
                // only now. Resize fits the width to the week count, and ResizeEnd places the pay
                // period total boxes beside the grid.
                Timecard_Resize(null, null);
                Timecard_ResizeEnd(null, null);

                // Checking the box raises cbAutoCalc_CheckedChanged, which turns on the grid's
                // recalculation and hides btnRecalc. The neutral back color set next marks that no
                // recalculation is pending.
                cbAutoCalc.Checked = true;
                btnRecalc.BackColor = System.Drawing.SystemColors.ButtonFace;
                // build the print drop down selection
                this.toolPrint.DropDownItems.Add("Print Selected Timecard Week (Shows time for all days of the week)");
                this.toolPrint.DropDownItems.Add("Print Pay Period Timecard (Prints all weeks in pay period)");
                // These Tags become m_PrintSelection in toolPrint_DropDownItemClicked and pick the
                // report branch in toolPrint_Click.
                this.toolPrint.DropDownItems[0].Tag = 0;
                this.toolPrint.DropDownItems[1].Tag = 1;
                // The summary report item is added only for a logged-in employee whose security
                // level is 1.
                if (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1)
                {
                    this.toolPrint.DropDownItems.Add("Print Timecard Pay Period Summary");
                    this.toolPrint.DropDownItems[2].Tag = 2;
                }
                m_PrintSelection = 0;
                // Cleared again because the setup steps above can raise grid and checkbox events,
                // and none of them should count as a user change.
                ClearDirty();
            }
            catch (Exception Ex)
            {
                // Any failure during loading is logged and shown to the user, and then the form
                // closes instead of showing a half-loaded timecard.
                WaspLogger.Log(WtLogLevel.error, Ex.Message);
                MessageBox.Show("Error opening timecard: " + Ex.Message, "Error");
                Close();
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Turns m_PayPeriodOffset into the period bounds. The grid gets the raw pay period, while
        /// the form's own start and end are widened to whole weeks for every query. The day and
        /// week counts are derived from the widened range.
        /// </summary>
        private void GetTCPayPeriod()
        {
            CyvaVik.Members.GetPayPeriod(m_PayPeriodOffset, ref m_dtPeriodStart, ref m_dtPeriodEnd);
            WaspLogger.Log(WtLogLevel.trace, m_dtPeriodStart.ToString() + " , " + m_dtPeriodEnd.ToString());
            // Runs before the fields are widened below, so the text box shows the raw pay period
            // dates and not the whole-week range.
            SetPayPeriodText();
            this.wtTimecard.m_dtDisplayPeriodStart = m_dtPeriodStart;
            this.wtTimecard.m_dtDisplayPeriodEnd = m_dtPeriodEnd;
            // The start moves back to the first day of its week, and the end moves to the last day
            // of its own week (the first day plus 6). After the two assignments below, the period
            // fields and the display fields hold the same values.
            m_dtDisplayPeriodStart = CyvaVik.Members.GetFirstDayOfThisWeek(m_dtPeriodStart);
            this.m_dtDisplayPeriodEnd = CyvaVik.Members.GetFirstDayOfThisWeek(m_dtPeriodEnd).AddDays(6);
            m_dtPeriodStart = m_dtDisplayPeriodStart;
            m_dtPeriodEnd = m_dtDisplayPeriodEnd;

            // For a range within one year, the count is end day-of-year minus start day-of-year
            // plus one. For example, days 100 through 120 give 21.
            if (m_dtDisplayPeriodStart.Year == m_dtDisplayPeriodEnd.Year)
            {
                m_nDaysInPayperiodCount = m_dtDisplayPeriodEnd.DayOfYear - m_dtDisplayPeriodStart.DayOfYear + 1;
            }
            else
            {
                // For a range that crosses a year end, the count is the days left in the start
                // year, including the start day, plus the end's day-of-year. For example, a start
                // on day 362 of a 365-day year and an end on day 17 give 365 - 361 + 17 = 21.
                int days = 365;
                if (DateTime.IsLeapYear(m_dtDisplayPeriodStart.Year))
                    days += 1;
                m_nDaysInPayperiodCount = days - (m_dtDisplayPeriodStart.DayOfYear - 1) + m_dtDisplayPeriodEnd.DayOfYear;
            }

            WaspLogger.Log(WtLogLevel.trace, "GetTCPayPeriod (Offset, Period Start, Period End, Display Period Start, Display Period End, Days in Period) ");
            WaspLogger.Log(WtLogLevel.trace, m_dtDisplayPeriodStart.ToString()+" , " + this.wtTimecard.m_dtDisplayPeriodStart.ToString() + " , " + this.wtTimecard.m_dtDisplayPeriodEnd.ToString() + " , " + m_dtDisplayPeriodStart.ToString() + " ' " + m_dtDisplayPeriodEnd.ToString() + " ' " + m_nDaysInPayperiodCount.ToString());

            // Integer division rounded up. For example, 21 days give 3 weeks and 22 days would
            // give 4.
            m_nWeekCount = m_nDaysInPayperiodCount / 7;
            if (m_nWeekCount * 7 < m_nDaysInPayperiodCount)
                m_nWeekCount++;

        }

        /// <summary>
        /// Fills the Next split button's drop-down with one item per employee and disables Previous
        /// and Next when there is nothing to move between.
        /// </summary>
        private void PopulateNextList()
        {
            if (m_EmployeeKeys != null)
            {
                // For more than 250 employees the drop-down is left empty, and only stepping with
                // the buttons remains.
                if (m_EmployeeKeys.Length > 250)
                {
                    toolNext.DropDownItems.Clear();
                }
                else
                {
                    for (int i = 0; i < m_EmployeeKeys.Length; i++)
                    {
                        // Item text is "last, first", and the Tag holds the emp_key that
                        // toolNextPick_DropDownItemClicked loads. Item i matches row i because the
                        // items are added in row order.
                        toolNext.DropDownItems.Add(m_EmployeeKeys[i].Cells["emp_lname"].Value.ToString() + ", " + m_EmployeeKeys[i].Cells["emp_fname"].Value);
                        toolNext.DropDownItems[i].Tag = (int)m_EmployeeKeys[i].Cells["emp_key"].Value;
                    }
                }

                // With one employee, moving would reload the same timecard, so both buttons are
                // disabled.
                if (m_EmployeeKeys.Length == 1)
                {
                    toolPrevious.Enabled = false;
                    toolNext.Enabled = false;
                }
            }
            else
            {
                toolPrevious.Enabled = false;
                toolNext.Enabled = false;
            }
        }

        /// <summary>
        /// Deletes every row stored under wtTimecard.m_nTempID in the seven tables that
        /// PopulateData fills. Each table names its employee column differently, so each delete
        /// sets its own column.
        /// </summary>
        private void ClearOldTempData()
        {
            try
            {
                WtSqlDelete Sql;
                Sql = new WtSqlDelete();
                Sql.SetTableName("timecards");
                Sql.AddWhereCriteria("tc_emp", "=", wtTimecard.m_nTempID);
                Sql.ExecuteSql();

                Sql = new WtSqlDelete();
                Sql.SetTableName("timecard_edits");
                Sql.AddWhereCriteria("tc_edit_emp", "=", wtTimecard.m_nTempID);
                Sql.ExecuteSql();

                Sql = new WtSqlDelete();
                Sql.SetTableName("Adjustments");
                Sql.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                Sql.ExecuteSql();

                Sql = new WtSqlDelete();
                Sql.SetTableName("totalsweek");
                Sql.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                Sql.ExecuteSql();

                Sql = new WtSqlDelete();
                Sql.SetTableName("totals");
                Sql.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                Sql.ExecuteSql();

                Sql = new WtSqlDelete();
                Sql.SetTableName("makeup_timeoff");
                Sql.AddWhereCriteria("mk_emp", "=", wtTimecard.m_nTempID);
                Sql.ExecuteSql();

                Sql = new WtSqlDelete();
                Sql.SetTableName("absences");
                Sql.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                Sql.ExecuteSql();
            }
            catch (Exception Ex)
            {
                // Errors are only logged, so the caller carries on. Any temp rows left behind
                // would then sit next to the rows PopulateData copies in.
                WaspLogger.Log(WtLogLevel.error, "Error deleting temp data: " + Ex.Message);
            }
        }

        /// <summary>
        /// Disables the whole form while bWait is true and re-enables it otherwise.
        /// </summary>
        private void SetCursor(bool bWait, Cursor oCursor)
        {
            if (bWait)
            {
                oCursor = Cursors.WaitCursor;
                this.Enabled = false;
            }
            else
            {
                oCursor = Cursors.Default;
                this.Enabled = true;
            }
        }

        /// <summary>
        /// Rebuilds the temp copy for the current employee and widened period, then feeds the grid.
        /// Each table's live rows are re-inserted under the temp ID with their other columns
        /// copied. The punches and per-day totals are also turned into nested lists for
        /// wtTimecard.PopulateData. Callers must have run GetTCPayPeriod and loaded m_CurrentEmp
        /// and m_CurrentGroup first.
        /// </summary>
        private void PopulateData()
        {
            SetCursor(true, Cursor);
            // Clearing first keeps rows from an earlier employee or period from mixing with the
            // rows copied now.
            ClearOldTempData();

            WtSqlSelect Sql;
            WtSqlResults SqlResults;
            int I;

            Sql = new WtSqlSelect();
            Sql.AddFromTable("timecard_edits");
            Sql.AddSelectColumn("changed_by_emp_key");
            Sql.AddSelectColumn("tc_edit_change_date");
            Sql.AddSelectColumn("tc_edit_change_time");
            Sql.AddSelectColumn("tc_edit_code");
            Sql.AddSelectColumn("tc_edit_date");
            Sql.AddSelectColumn("tc_edit_emp");
            Sql.AddSelectColumn("tc_edit_name");
            Sql.AddSelectColumn("tc_edit_time");
            Sql.AddSelectColumn("tc_prev_time");
            Sql.AddWhereCriteria("tc_edit_emp", "=", m_CurrentEmp.EmpKey);

            // Both ends are inclusive. This range is the same one Save deletes.
            Sql.AddWhereCriteria("tc_edit_date", ">=", m_dtPeriodStart.Date);
            Sql.AddWhereCriteria("tc_edit_date", "<=", m_dtPeriodEnd.Date);

            SqlResults = Sql.ExecuteSql();

            for (I = 0; I < SqlResults.RowCount; I++)
            {
                // Each history row keeps its dates, code and names, but its employee column
                // becomes the temp ID. That way history written in this window lands beside the
                // copied rows, and Save moves them back together.
                WtTimecardEdits Edits = new WtTimecardEdits();
                Edits.AddKeyField("tc_edit_date");
                Edits.AddKeyField("tc_edit_emp");
                Edits.TcEditChangeDate = SqlResults.GetValueAsDateTime("tc_edit_change_date", I);
                Edits.TcEditChangeTime = SqlResults.GetValueAsDateTime("tc_edit_change_time", I);
                Edits.TcEditCode = SqlResults.GetValueAsString("tc_edit_code", I);
                Edits.TcEditDate = SqlResults.GetValueAsDateTime("tc_edit_date", I);
                Edits.TcEditEmp = wtTimecard.m_nTempID;
                Edits.TcEditName = SqlResults.GetValueAsString("tc_edit_name", I);
                Edits.TcEditTime = SqlResults.GetValueAsDateTime("tc_edit_time", I);
                Edits.TcPrevTime = SqlResults.GetValueAsDateTime("tc_prev_time", I);
                Edits.ChangedByEmpKey = SqlResults.GetValueAsInt("changed_by_emp_key", I);
                Edits.Insert();
            }

            Sql = new WtSqlSelect();
            Sql.AddFromTable("makeup_timeoff");
            Sql.AddSelectColumn("mk_date");
            Sql.AddSelectColumn("mk_makeup_flag");
            Sql.AddSelectColumn("mk_makeup_hrs");
            Sql.AddSelectColumn("mk_tcdate");
            Sql.AddWhereCriteria("mk_emp", "=", m_CurrentEmp.EmpKey);

            Sql.AddWhereCriteria("mk_date", ">=", m_dtPeriodStart.Date);
            Sql.AddWhereCriteria("mk_date", "<=", m_dtPeriodEnd.Date);

            SqlResults = Sql.ExecuteSql();

            for (I = 0; I < SqlResults.RowCount; I++)
            {
                // Makeup rows are keyed by employee and mk_date, and mk_date filters the period.
                // mk_tcdate is copied as a string.
                WtMakeupTimeoff Makeup = new WtMakeupTimeoff();
                Makeup.AddKeyField("mk_emp");
                Makeup.AddKeyField("mk_date");
                Makeup.MkEmp = wtTimecard.m_nTempID;
                Makeup.MkMakeupFlag = SqlResults.GetValueAsString("mk_makeup_flag", I);
                Makeup.MkMakeupHrs = SqlResults.GetValueAsDateTime("mk_makeup_hrs", I);
                Makeup.MkTcdate = SqlResults.GetValueAsString("mk_tcdate", I);
                Makeup.MkDate = SqlResults.GetValueAsDateTime("mk_date", I);
                Makeup.Insert();
            }

            Sql = new WtSqlSelect();
            Sql.AddFromTable("Adjustments");
            Sql.AddSelectColumn("adj_date");
            Sql.AddSelectColumn("adjustment_type");
            Sql.AddSelectColumn("adjust_time");
            Sql.AddSelectColumn("emp_key");
            Sql.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);
            Sql.AddWhereCriteria("adj_date", ">=", m_dtPeriodStart.Date);
            Sql.AddWhereCriteria("adj_date", "<=", m_dtPeriodEnd.Date);

            SqlResults = Sql.ExecuteSql();

            for (I = 0; I < SqlResults.RowCount; I++)
            {
                // Adjustments copied under the temp ID. The Adjustments and History dialogs read
                // these copies.
                WtAdjustments Adj = new WtAdjustments();
                Adj.AddKeyField("emp_key");
                Adj.AddKeyField("adj_date");
                Adj.AdjDate = SqlResults.GetValueAsDateTime("adj_date", I);
                Adj.AdjustmentType = SqlResults.GetValueAsInt("adjustment_type", I);
                Adj.AdjustTime = SqlResults.GetValueAsDateTime("adjust_time", I);
                Adj.EmpKey = wtTimecard.m_nTempID;
                Adj.Insert();
            }

            Sql = new WtSqlSelect();
            Sql.AddFromTable("totalsweek");
            Sql.AddSelectColumn("absence_paid");
            Sql.AddSelectColumn("absence_paid_included");
            Sql.AddSelectColumn("absence_unpaid");
            Sql.AddSelectColumn("auto_deduct");
            Sql.AddSelectColumn("ca_plus");
            Sql.AddSelectColumn("days_time");
            Sql.AddSelectColumn("days_worked");
            Sql.AddSelectColumn("emp_key");
            Sql.AddSelectColumn("first_day");
            Sql.AddSelectColumn("last_updated");
            Sql.AddSelectColumn("ot");
            Sql.AddSelectColumn("ot2");
            Sql.AddSelectColumn("ot_calc_method");
            Sql.AddSelectColumn("raw");
            Sql.AddSelectColumn("record_status");
            Sql.AddSelectColumn("regular");
            Sql.AddSelectColumn("pay_regular");
            Sql.AddSelectColumn("pay_overtime");
            Sql.AddSelectColumn("pay_overtime2");
            Sql.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);

            // A weekly total is copied when its first_day falls anywhere in the widened period, so
            // each week's row follows its week.
            Sql.AddWhereCriteria("first_day", ">=", m_dtPeriodStart.Date);
            Sql.AddWhereCriteria("first_day", "<=", m_dtPeriodEnd.Date);

            SqlResults = Sql.ExecuteSql();

            for (I = 0; I < SqlResults.RowCount; I++)
            {
                WtTotalsWeek Totals = new WtTotalsWeek();
                Totals.AddKeyField("emp_key");
                Totals.AddKeyField("first_day");
                Totals.AbsencePaid = SqlResults.GetValueAsInt("absence_paid", I);
                Totals.AbsencePaidIncluded = SqlResults.GetValueAsInt("absence_paid_included", I);
                Totals.AbsenceUnpaid = SqlResults.GetValueAsInt("absence_unpaid", I);
                Totals.AutoDeduct = SqlResults.GetValueAsInt("auto_deduct", I);
                Totals.CaPlus = SqlResults.GetValueAsInt("ca_plus", I);
                Totals.DaysTime = SqlResults.GetValueAsInt("days_time", I);
                Totals.DaysWorked = SqlResults.GetValueAsInt("days_worked", I);
                Totals.EmpKey = wtTimecard.m_nTempID;
                Totals.FirstDay = SqlResults.GetValueAsDateTime("first_day", I);
                Totals.Ot = SqlResults.GetValueAsInt("ot", I);
                Totals.Ot2 = SqlResults.GetValueAsInt("ot2", I);
                Totals.OtCalcMethod = SqlResults.GetValueAsInt("ot_calc_method", I);
                Totals.Raw = SqlResults.GetValueAsInt("raw", I);
                Totals.RecordStatus = SqlResults.GetValueAsInt("record_status", I);
                Totals.Regular = SqlResults.GetValueAsInt("regular", I);
                Totals.LastUpdated = SqlResults.GetValueAsDateTime("last_updated", I);
                Totals.PayRegular = SqlResults.GetValueAsDecimal("pay_regular", I);
                Totals.PayOvertime = SqlResults.GetValueAsDecimal("pay_overtime", I);
                Totals.PayOvertime2 = SqlResults.GetValueAsDecimal("pay_overtime2", I);

                Totals.Insert();
            }

            Sql = new WtSqlSelect();
            Sql.AddFromTable("totals");
            Sql.AddSelectColumn("absence_paid");
            Sql.AddSelectColumn("absence_paid_included");
            Sql.AddSelectColumn("absence_unpaid");
            Sql.AddSelectColumn("auto_deduct");
            Sql.AddSelectColumn("ca_plus");
            Sql.AddSelectColumn("days_in_pay_period");
            Sql.AddSelectColumn("days_time");
            Sql.AddSelectColumn("days_worked");
            Sql.AddSelectColumn("emp_key");
            Sql.AddSelectColumn("first_day");
            Sql.AddSelectColumn("last_updated");
            Sql.AddSelectColumn("ot");
            Sql.AddSelectColumn("ot2");
            Sql.AddSelectColumn("ot_calc_method");
            Sql.AddSelectColumn("raw");
            Sql.AddSelectColumn("record_status");
            Sql.AddSelectColumn("regular");
            Sql.AddSelectColumn("total_type");
            Sql.AddSelectColumn("pay_regular");
            Sql.AddSelectColumn("pay_overtime");
            Sql.AddSelectColumn("pay_overtime2");
            Sql.AddSelectColumn("pay_rate");
            Sql.AddSelectColumn("pay_type");
            Sql.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);

            Sql.AddWhereCriteria("first_day", ">=", m_dtPeriodStart.Date);
            Sql.AddWhereCriteria("first_day", "<=", m_dtPeriodEnd.Date);

            SqlResults = Sql.ExecuteSql();

            for (I = 0; I < SqlResults.RowCount; I++)
            {
                // Pay period totals use the same first_day filter. UpdatePayPeriodtotals later
                // looks one up by the raw pay period start.
                WtTotals Totals = new WtTotals();
                Totals.AddKeyField("emp_key");
                Totals.AddKeyField("first_day");
                Totals.AbsencePaid = SqlResults.GetValueAsInt("absence_paid", I);
                Totals.AbsencePaidIncluded = SqlResults.GetValueAsInt("absence_paid_included", I);
                Totals.AbsenceUnpaid = SqlResults.GetValueAsInt("absence_unpaid", I);
                Totals.AutoDeduct = SqlResults.GetValueAsInt("auto_deduct", I);
                Totals.CaPlus = SqlResults.GetValueAsInt("ca_plus", I);
                Totals.DaysInPayPeriod = SqlResults.GetValueAsInt("days_in_pay_period", I);
                Totals.DaysTime = SqlResults.GetValueAsInt("days_time", I);
                Totals.DaysWorked = SqlResults.GetValueAsInt("days_worked", I);
                Totals.EmpKey = wtTimecard.m_nTempID;
                Totals.FirstDay = SqlResults.GetValueAsDateTime("first_day", I);
                Totals.Ot = SqlResults.GetValueAsInt("ot", I);
                Totals.Ot2 = SqlResults.GetValueAsInt("ot2", I);
                Totals.OtCalcMethod = SqlResults.GetValueAsInt("ot_calc_method", I);
                Totals.Raw = SqlResults.GetValueAsInt("raw", I);
                Totals.RecordStatus = SqlResults.GetValueAsInt("record_status", I);
                Totals.Regular = SqlResults.GetValueAsInt("regular", I);
                Totals.TotalType = SqlResults.GetValueAsInt("total_type", I);
                Totals.LastUpdated = SqlResults.GetValueAsDateTime("last_updated", I);
                Totals.PayRegular = SqlResults.GetValueAsDecimal("pay_regular", I);
                Totals.PayOvertime = SqlResults.GetValueAsDecimal("pay_overtime", I);
                Totals.PayOvertime2 = SqlResults.GetValueAsDecimal("pay_overtime2", I);
                Totals.PayRate = SqlResults.GetValueAsDecimal("pay_rate", I);
                Totals.PayType = SqlResults.GetValueAsInt("pay_type", I);
                Totals.Insert();
            }

            Sql = new WtSqlSelect();
            Sql.AddFromTable("absences");
            Sql.AddSelectColumn("absence_added_by");
            Sql.AddSelectColumn("absence_added_on");
            Sql.AddSelectColumn("absence_code");
            Sql.AddSelectColumn("absence_date");
            Sql.AddSelectColumn("absence_time");
            Sql.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);

            Sql.AddWhereCriteria("absence_date", ">=", m_dtPeriodStart.Date);
            Sql.AddWhereCriteria("absence_date", "<=", m_dtPeriodEnd.Date);
            // Only absences with record_status 1 are copied, and the copies are also written with
            // status 1. Save deletes only status 1 live rows but copies back temp rows of any
            // status.
            Sql.AddWhereCriteria("record_status", "=", 1);

            SqlResults = Sql.ExecuteSql();

            for (I = 0; I < SqlResults.RowCount; I++)
            {
                WtAbsences Abs = new WtAbsences();
                Abs.AbsenceAddedBy = SqlResults.GetValueAsInt("absence_added_by", I);
                Abs.AbsenceAddedOn = SqlResults.GetValueAsDateTime("absence_added_on", I);
                Abs.AbsenceCode = SqlResults.GetValueAsInt("absence_code", I);
                Abs.AbsenceDate = SqlResults.GetValueAsDateTime("absence_date", I);
                Abs.AbsenceTime = SqlResults.GetValueAsInt("absence_time", I);
                Abs.RecordStatus = 1;
                Abs.EmpKey = wtTimecard.m_nTempID;
                Abs.Insert();
            }

            Sql = new WtSqlSelect();
            Sql.AddFromTable("timecards");
            Sql.AddSelectColumn("tc_hours");
            Sql.AddSelectColumn("tc_reg_hrs");
            Sql.AddSelectColumn("tc_ovt_hrs");
            Sql.AddSelectColumn("tc_ovt2_hrs");
            Sql.AddSelectColumn("tc_ovt3_hrs");
            Sql.AddSelectColumn("tc_oth_hrs");
            Sql.AddSelectColumn("tc_other_code");
            Sql.AddSelectColumn("tc_other");
            Sql.AddSelectColumn("tc_date");
            Sql.AddWhereCriteria("tc_emp", "=", m_CurrentEmp.EmpKey);

            // tc_date is stored in the string form produced by DateTimeToTcDate. Ordering by it
            // puts the rows in date order, which the week and day index arithmetic further down
            // relies on.
            Sql.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate(m_dtPeriodStart), true);
            Sql.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate(m_dtPeriodEnd), true);
            Sql.SetOrderBy("tc_date");
                
            WtSqlResults TimecardResults = Sql.ExecuteSql();

            for (I = 0; I < TimecardResults.RowCount; I++)
            {
                // The select only finds the dates. Retrieve then loads the full live row by
                // employee and date, and the same object is inserted again under the temp ID. Save
                // later compares the temp row's tc_last_changed with the live row's.
                WtTimecards Timecard = new WtTimecards();
                Timecard.AddKeyField("tc_emp");
                Timecard.AddKeyField("tc_date");
                Timecard.TcEmp = m_CurrentEmp.EmpKey;
                Timecard.TcDate = TimecardResults.GetValueAsString("tc_date", I);
                Timecard.Retrieve();

                Timecard.TcEmp = wtTimecard.m_nTempID;
                Timecard.Insert();
            }
            
            Sql = new WtSqlSelect();
            Sql.AddFromTable("attendance_punches");

            Sql.AddSelectColumn("tc_date");
            Sql.AddSelectColumn("tc_time");
            Sql.AddSelectColumn("tc_type");
            Sql.AddSelectColumn("tc_PunchId");

            // Punches come back ordered by date and then time, so Row numbers a punch's position
            // within its day.
            Sql.SetOrderBy("tc_date, tc_time");

            // Walks forward one day per inner iteration, so after the loops it has covered
            // m_nWeekCount * 7 days from the widened start.
            DateTime dtStart = m_dtPeriodStart;

            // create an array to hold the data
            // dates/weeks/punches
            ArrayList al = new ArrayList();

            // Builds al[week][day] as a list of PunchData. Every day gets a list even when it has
            // no punches, so the grid can index any week and day.
            for (int nWeek = 0; nWeek < m_nWeekCount; nWeek++)
            {
                ArrayList alDays = new ArrayList();
                for (int nDay = 0; nDay < 7; nDay++)
                {
                    Sql.ClearWhereCriteria();
                    Sql.AddWhereCriteria("tc_date", "=", dtStart.Date);
                    Sql.AddWhereCriteria("tc_emp", "=", m_CurrentEmp.EmpKey);
                    SqlResults = Sql.ExecuteSql();
                    ArrayList alPunch = new ArrayList();
                    for (I = 0; I < SqlResults.RowCount; I++)
                    {
                        CyvaVik.Members.PunchData Data = new CyvaVik.Members.PunchData();
                        Data.bDirty = false;
                        // Col is the day's index in the whole period. For example, week 1 day 2
                        // gives 2 + 1 * 7 = 9. Row is the punch's order within that day.
                        Data.Col = nDay + nWeek * 7;
                        Data.Row = I;
                        Data.nWeek = nWeek;
                        Data.dtDate = SqlResults.GetValueAsDateTime("tc_time", I);
                        Data.dtPunchDate = SqlResults.GetValueAsDateTime("tc_date", I);
                        Data.nPunchID = SqlResults.GetValueAsInt("tc_PunchId", I);
                        Data.nPunchType = SqlResults.GetValueAsInt("tc_type", I);
                        alPunch.Add(Data);
                    }
                    alDays.Add(alPunch);
                    dtStart = dtStart.AddDays(1);
                }
                al.Add(alDays);
            }
            // add additional punches for auto calculated times that arein the timecards table
            ArrayList AutoCalcStuff = new ArrayList();
            // Counts the weeks found without timecard rows. Because the rows are date-ordered, the
            // row expected for week nWeek's first day is at (nWeek - nEmpRecord) * 7, and each
            // skipped week pulls that index back by seven.
            int nEmpRecord = 0;
            DateTime dtWeekEnd = this.m_dtPeriodStart.AddDays(6);
            for (int nWeek = 0; nWeek < this.m_nWeekCount; nWeek++)
            {
                int aOT3t; 
                int aRegt;
                int aOthrst;
                int aOtht;
                int aOt2t;
                
                ArrayList alDays = new ArrayList();
                // Last day of week nWeek. For example, week 0 ends 6 days after the widened start,
                // and week 1 ends 13 days after it.
                dtWeekEnd = this.m_dtPeriodStart.AddDays(7 * (nWeek + 1) - 1);
                // For example, if week 0 had no rows and week 1 has seven, week 1 looks at row (1
                // - 1) * 7 = 0.
                int nEmpLoop = (nWeek - nEmpRecord) * 7;
                string sDateRecord = "";
                DateTime dtCurrentRecord = dtWeekEnd.AddDays(1);
                // When there are too few rows to reach the index, dtCurrentRecord keeps the day
                // after the week end, so the week falls into the no-timecard branch below.
                if (TimecardResults.RowCount > nEmpLoop)
                {
                    sDateRecord = TimecardResults.GetValueAsString("tc_date", (nWeek - nEmpRecord) * 7);
                    dtCurrentRecord = CyvaVik.Members.TcDateToDateTime(sDateRecord);
                }
                // A first row dated after this week's end means the week has no timecard rows, so
                // the week gets seven lists built from the group settings instead of from the
                // data.
                if (dtCurrentRecord > dtWeekEnd) // there are no punches for thos weeks
                {
                    nEmpRecord = nEmpRecord + 1; // subtract weeks without timecards
                    for (int nWeekDay = 0; nWeekDay < 7; nWeekDay++)
                    {
                        ArrayList AutoCalcStuffInner = new ArrayList();
                        DateTime dtSpecialOT = new DateTime(1900, 1, 1, 0, 0, 0);
                        DateTime dtSpecialOT2 = new DateTime(1900, 1, 1, 0, 0, 0);
                        // nWeekDay 0 to 6 selects the group's fields numbered 1 to 7. The first
                        // value decides the special overtime entry and the second the special OT2
                        // entry.
                        switch (nWeekDay)
                        {
                            case 0:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn1, m_CurrentGroup.GrpReg1);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv21, m_CurrentGroup.GrpOvt1);
                                    break;
                                }
                            case 1:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn2, m_CurrentGroup.GrpReg2);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv22, m_CurrentGroup.GrpOvt2);
                                    break;
                                }
                            case 2:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn3, m_CurrentGroup.GrpReg3);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv23, m_CurrentGroup.GrpOvt3);
                                    break;
                                }
                            case 3:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn4, m_CurrentGroup.GrpReg4);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv24, m_CurrentGroup.GrpOvt4);
                                    break;
                                }
                            case 4:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn5, m_CurrentGroup.GrpReg5);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv25, m_CurrentGroup.GrpOvt5);
                                    break;
                                }
                            case 5:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn6, m_CurrentGroup.GrpReg6);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv26, m_CurrentGroup.GrpOvt6);
                                    break;
                                }

                            case 6:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn7, m_CurrentGroup.GrpReg7);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv27, m_CurrentGroup.GrpOvt7);
                                    break;
                                }
                        }

                        // Each day's list has seven entries in a fixed order that the grid reads
                        // by position. In this branch the time entries are zero, and entries 3 and
                        // 5 hold the Minute of the CheckForSpecialOvertime results. For example, a
                        // special time whose minute is 1 stores 1.
                        AutoCalcStuffInner.Add(0); // Ot 3
                        AutoCalcStuffInner.Add(0); // Oth hours
                        AutoCalcStuffInner.Add(0); // Regular time
                        AutoCalcStuffInner.Add(dtSpecialOT.Minute); // Specail OT                        
                        AutoCalcStuffInner.Add(0); // Special OT
                        AutoCalcStuffInner.Add(dtSpecialOT2.Minute); // Specail OT2
                        AutoCalcStuffInner.Add(0); // OT2
                        alDays.Add(AutoCalcStuffInner);
                    }
                    AutoCalcStuff.Add(alDays);
                }
                else
                {
                    // Weekly running sums, reset for every week that has timecard rows.
                    aOT3t = 0;
                    aRegt = 0;
                    aOthrst = 0;
                    aOtht = 0;
                    aOt2t = 0;

                    int TempHour;
                    int TempMinute;
                    TempHour = 0;
                    TempMinute = 0;

                    for (int nWeekDay = 0; nWeekDay < 7; nWeekDay++)
                    {
                        ArrayList AutoCalcStuffInner = new ArrayList();
                        int aOT3 = 0;
                        int aReg = 0;
                        int aOthrs = 0;
                        int aOth = 0;
                        int aOT = 0;
                        int aOt2 = 0;
                        // Row for this weekday: the week's starting row plus the weekday. For
                        // example, weekday 3 of the first week with rows after one skipped week
                        // gives 3 + (1 - 1) * 7 = 3.
                        int nDay = nWeekDay + (nWeek - nEmpRecord) * 7;
                        // Days beyond the returned rows keep zero in every column.
                        if (TimecardResults.RowCount > nDay)
                        {
                            aOT3 = TimecardResults.GetValueAsInt("tc_ovt3_hrs", nDay);
                            aOT = TimecardResults.GetValueAsInt("tc_hours", nDay);
                            aReg = TimecardResults.GetValueAsInt("tc_reg_hrs", nDay);
                            aOth = TimecardResults.GetValueAsInt("tc_ovt_hrs", nDay);
                            aOthrs = TimecardResults.GetValueAsInt("tc_oth_hrs", nDay);
                            aOt2 = TimecardResults.GetValueAsInt("tc_ovt2_hrs", nDay);
                        }
                        // Each running sum grows day by day within the week, so on weekday k it
                        // holds the total of days 0 through k.
                        aOT3t = aOT3t + aOT;
                        aRegt = aRegt + aReg;
                        aOthrst = aOthrst + aOth;
                        aOtht = aOtht + aOthrs;
                        aOt2t = aOt2t + aOt2;

                        CyvaVik.Members.ConvertToHoursMinutes(aOT, ref TempHour, ref TempMinute);
                        CyvaVik.Members.ConvertToHoursMinutes(aReg, ref TempHour, ref TempMinute);
                        CyvaVik.Members.ConvertToHoursMinutes(aOth, ref TempHour, ref TempMinute);
                        CyvaVik.Members.ConvertToHoursMinutes(aOt2, ref TempHour, ref TempMinute);
                        CyvaVik.Members.ConvertToHoursMinutes(aOthrs, ref TempHour, ref TempMinute);

                        DateTime dtSpecialOT = new DateTime(1900, 1, 1, 0, 0, 0);
                        DateTime dtSpecialOT2 = new DateTime(1900, 1, 1, 0, 0, 0);
                        switch (nWeekDay)
                        {
                            case 0:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn1, m_CurrentGroup.GrpReg1);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv21, m_CurrentGroup.GrpOvt1);
                                    break;
                                }
                            case 1:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn2, m_CurrentGroup.GrpReg2);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv22, m_CurrentGroup.GrpOvt2);
                                    break;
                                }
                            case 2:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn3, m_CurrentGroup.GrpReg3);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv23, m_CurrentGroup.GrpOvt3);
                                    break;
                                }
                            case 3:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn4, m_CurrentGroup.GrpReg4);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv24, m_CurrentGroup.GrpOvt4);
                                    break;
                                }
                            case 4:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn5, m_CurrentGroup.GrpReg5);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv25, m_CurrentGroup.GrpOvt5);
                                    break;
                                }
                            case 5:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn6, m_CurrentGroup.GrpReg6);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv26, m_CurrentGroup.GrpOvt6);
                                    break;
                                }

                            case 6:
                                {
                                    dtSpecialOT = CheckForSpecialOvertime(m_CurrentGroup.GrpMlIn7, m_CurrentGroup.GrpReg7);
                                    dtSpecialOT2 = CheckForSpecialOvertime(m_CurrentGroup.GrpOv27, m_CurrentGroup.GrpOvt7);
                                    break;
                                }
                        }

                        // Position 0 gets tc_hours, 1 tc_oth_hrs, 2 tc_reg_hrs and 6 tc_ovt2_hrs
                        // for this day. Position 4 gets the week's running tc_ovt_hrs sum up to
                        // and including this day, and positions 3 and 5 are zero.
                        AutoCalcStuffInner.Add(aOT); // Ot 3
                        AutoCalcStuffInner.Add(aOthrs); // Oth hours
                        AutoCalcStuffInner.Add(aReg); // Regular
                        AutoCalcStuffInner.Add(0); // Special Overtime
                        AutoCalcStuffInner.Add(aOthrst); // OT
                        AutoCalcStuffInner.Add(0); // OT2 special
                        AutoCalcStuffInner.Add(aOt2); // OT2
                        alDays.Add(AutoCalcStuffInner);
                    }
                    AutoCalcStuff.Add(alDays);
                }
            }
            
            // build the punches

            wtTimecard.PopulateData(al, AutoCalcStuff, this.m_dtPeriodStart);

            // See if there are any approvals for this time period and employee
            btnApprove.Enabled = CyvaVik.Members.m_RemoteObject.DoesEmpNeedToApproveOrReject(this.m_CurrentEmp.EmpKey, CyvaVik.Members.m_LoggedInEmployee.EmpKey, m_PayPeriodOffset);

            // add ability to prevent edits to the employees own timecard
            // this is really a cludge to prevent editing by a manager.
            if (m_CurrentEmp.EmpKey == CyvaVik.Members.m_LoggedInEmployee.EmpKey && CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel != 1)
            {
                // Reached when the viewer is looking at their own timecard and their security
                // level is not 1. Editing tools, auto-calc and Save are disabled for that case.
                cbAutoCalc.Enabled = false;
                toolAbsences.Enabled = false;
                toolOvertime.Enabled = false;
                toolSchedule.Enabled = false;
                toolMakeup.Enabled = false;
                btnNextDay.Enabled = false;
                this.btnSave.Enabled = false;
            }
            else
            {

                // Every other case turns the same controls back on, because they may still be
                // disabled from a previously shown employee.
                cbAutoCalc.Enabled = true;
                toolAbsences.Enabled = true;
                toolOvertime.Enabled = true;
                toolSchedule.Enabled = true;
                toolMakeup.Enabled = true;
                btnNextDay.Enabled = true;
                this.btnSave.Enabled = true;
            }

            SetCursor(false, Cursor);
        }

        /// <summary>
        /// Returns a marker time for a special time whose minute is 1 (00:01 on 1900-01-01) or 2
        /// (00:02 on that day). Any other minute returns dtRegularTime unchanged. PopulateData
        /// stores the Minute of the result.
        /// </summary>
        private DateTime CheckForSpecialOvertime(DateTime dtSpecialTime, DateTime dtRegularTime)
        {
            DateTime dt = CyvaVik.Members.MinSqlDateTime;

            if (dtSpecialTime.Minute == 1)
            {
                dt = new DateTime(1900, 1, 1, 0, 1, 0);
            }
            else if (dtSpecialTime.Minute == 2)
            {
                dt = new DateTime(1900, 1, 1, 0, 2, 0);
            }
            else
            {
                dt = dtRegularTime;
            }
            return dt;
        }

        /// <summary>
        /// Refreshes the five pay period total boxes from the temp pay period totals row. Runs
        /// after dialogs and manual recalcs, and also as the grid's UpdateTotals handler. It then
        /// clears the pending-recalc color and marks the timecard dirty.
        /// </summary>
        public void UpdatePayPeriodtotals(object sender)
        {
            DateTime dtPayPeriodStart;
            DateTime dtPayPeriodEnd;

            dtPayPeriodStart = DateTime.Now;
            dtPayPeriodEnd = DateTime.Now;
            // The raw pay period start, not the week-widened one, is used as the first_day key of
            // the totals row.
            CyvaVik.Members.GetPayPeriod(m_PayPeriodOffset, ref dtPayPeriodStart, ref dtPayPeriodEnd);

            WtTotals Totals = new WtTotals();
            Totals.AddKeyField("emp_key");
            Totals.AddKeyField("first_day");
            Totals.EmpKey = wtTimecard.m_nTempID;
            Totals.FirstDay = dtPayPeriodStart.Date;
            // Looks up the temp copy by temp ID and pay period start, so the numbers shown include
            // unsaved edits.
            if (Totals.Retrieve())
            {
                tbPPTotalPunch.Text = CyvaVik.Members.GetTimeFromMinutes(Totals.Raw);
                // Sum of the paid, paid-included and unpaid absence amounts. Each box receives its
                // value through GetTimeFromMinutes.
                int TotalAbsences = Totals.AbsencePaid + Totals.AbsencePaidIncluded + Totals.AbsenceUnpaid;
                tbPPTotalAbsences.Text = CyvaVik.Members.GetTimeFromMinutes(TotalAbsences);
                tbPPTotalRegular.Text = CyvaVik.Members.GetTimeFromMinutes(Totals.Regular);
                // The overtime box shows ot plus ca_plus together.
                tbPPTotalOT.Text = CyvaVik.Members.GetTimeFromMinutes((Totals.Ot + Totals.CaPlus));
                tbPPTotalOT2.Text = CyvaVik.Members.GetTimeFromMinutes(Totals.Ot2);
            }
            else
            {
                // A missing totals row is logged as a warning, and every box shows the formatted
                // zero.
                WaspLogger.Log(WtLogLevel.warn, "Failed to find pay period total for: " + m_CurrentEmp.EmpKey + " - " + dtPayPeriodStart.ToShortDateString());
                tbPPTotalPunch.Text = CyvaVik.Members.GetTimeFromMinutes(0);
                tbPPTotalAbsences.Text = CyvaVik.Members.GetTimeFromMinutes(0);
                tbPPTotalRegular.Text = CyvaVik.Members.GetTimeFromMinutes(0);
                tbPPTotalOT.Text = CyvaVik.Members.GetTimeFromMinutes(0);
                tbPPTotalOT2.Text = CyvaVik.Members.GetTimeFromMinutes(0);
            }

            btnRecalc.BackColor = System.Drawing.SystemColors.ButtonFace;
            MakeDirty();
        }

        /// <summary>
        /// Switches the form to another employee once CheckDirty allows it. The order is employee,
        /// title, group, grid settings and then PopulateData, because the grid and PopulateData
        /// both need the group.
        /// </summary>
        private void LoadEmployee(int nEmpKey)
        {
            SetCursor(true, Cursor);

            SuspendLayout();
            // Nothing changes when the user cancels the save prompt or the save fails. The
            // previous employee stays on screen.
            if (CheckDirty())
            {
                m_CurrentEmp = new WtEmployee();
                m_CurrentEmp.AddKeyField("emp_key");
                m_CurrentEmp.EmpKey = nEmpKey;
                // If the employee row is not found, the badge box keeps its old text and loading
                // continues with the given key.
                if (m_CurrentEmp.Retrieve())
                {
                    tbBadge.Text = m_CurrentEmp.BadgeNo;
                }

                this.Text = "Timecard for: " + CyvaVik.Members.GetEmployeeName(m_CurrentEmp.EmpKey);
                // Must run before the grid gets m_CurrentGroup and before PopulateData reads the
                // group's weekday fields.
                LoadGroup();
                wtTimecard.m_nEmpKey = nEmpKey;
                wtTimecard.m_CurrentGroup = m_CurrentGroup;
                PopulateData();
                ClearDirty();
            }

            ResumeLayout();

            SetCursor(false, Cursor);
        }

        /// <summary>
        /// Fetches the employee's group only when its id differs from the loaded group's id. Before
        /// any group is loaded, that id is taken as 0.
        /// </summary>
        private void LoadGroup()
        {
            decimal grpId;
            decimal currentGrpId;
            grpId = m_CurrentEmp.GroupId;
            currentGrpId = 0;

            if (m_CurrentGroup != null)
            {
                currentGrpId = m_CurrentGroup.GrpId;
            }

            // For example, moving between two employees of the same group skips the database read
            // and keeps the same object.
            if (m_CurrentEmp.GroupId != currentGrpId)
            {
                // fetch the current group.
                WtGroups Grp = new WtGroups();
                Grp.AddKeyField("grp_id");
                Grp.GrpId = grpId;
                if (Grp.Retrieve())
                {
                    // A clone is kept as the current group, and the group name box is updated only
                    // when the read succeeds.
                    m_CurrentGroup = Grp.Clone();
                    tbGroup.Text = m_CurrentGroup.GrpName;
                }
            }
        }

        /// <summary>
        /// F1 opens help and counts as handled. Every other key goes to the base form.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool bSomethingPressed = false;

            if (keyData == Keys.F1)
            {
                bSomethingPressed = true;
                btnHelp_Click(null, null);
            }

            if (!bSomethingPressed)
                bSomethingPressed =base.ProcessDialogKey(keyData);

            return bSomethingPressed;
        }

        #region Dirty Flag functions
        /// <summary>
        /// Returns false when the user cancels or Yes fails to save. No continues without clearing
        /// the flag; the caller's reload then discards the temp copy.
        /// </summary>
        private bool CheckDirty()
        {
            bool bContinue = true;
            if (m_bDirty)
            {
                DialogResult DRes = MessageBox.Show("Some times on this timecard have changed. Do you want to save those changes before continuing? If you choose no, the timecard will be reloaded from the last saved data. If you choose cancel the action will be canceled.", "Save?", MessageBoxButtons.YesNoCancel);
                if (DRes == DialogResult.Yes)
                {
                    bContinue = Save();
                }
                else if (DRes == DialogResult.No)
                {
                    // do nothing
                    bContinue = true;
                }
                else
                {
                    bContinue = false;
                }
            }
            return bContinue;
        }

        private void MakeDirty()
        {
            m_bDirty = true;
        }

        private void ClearDirty()
        {
            m_bDirty = false;
        }
        #endregion

        /// <summary>
        /// Moves to the previous employee, wrapping from index 0 to the last row. For example, with
        /// 5 rows, index 0 becomes 4.
        /// </summary>
        private void toolPrevious_Click(object sender, System.EventArgs e)
        {
            if (CheckDirty())
            {
                if (m_SelectedEmpIndex == 0)
                {
                    m_SelectedEmpIndex = m_EmployeeKeys.Length - 1;
                }
                else
                {
                    m_SelectedEmpIndex--;
                }
                LoadEmployee((int)m_EmployeeKeys[m_SelectedEmpIndex].Cells["emp_key"].Value);
            }            
        }

        /// <summary>
        /// Same wrap-around step as toolNext_ButtonClick. The last index goes back to 0.
        /// </summary>
        private void toolNext_Click(object sender, System.EventArgs e)
        {
            if (CheckDirty())
            {
                if ((m_EmployeeKeys.Length - 1) == m_SelectedEmpIndex)
                {
                    m_SelectedEmpIndex = 0;
                }
                else
                {
                    m_SelectedEmpIndex++;
                }
                LoadEmployee((int)m_EmployeeKeys[m_SelectedEmpIndex].Cells["emp_key"].Value);
            }
        }

        /// <summary>
        /// Loads the employee picked from the drop-down, then searches m_EmployeeKeys for its key
        /// so Previous and Next continue from there. If the key is not found, m_SelectedEmpIndex
        /// keeps its old value.
        /// </summary>
        private void toolNextPick_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (CheckDirty())
            {
                int nSelectedIndex = 0;
                int nEmpKey = (int)e.ClickedItem.Tag;

                LoadEmployee(nEmpKey);
                // find the index of the employee.
                foreach (GridEXRow row in m_EmployeeKeys)
                {
                    // The foreach variable is not used. The row is read by the running index,
                    // which advances once per pass.
                    if ((int)m_EmployeeKeys[nSelectedIndex].Cells["emp_key"].Value == nEmpKey)
                    {
                        m_SelectedEmpIndex = nSelectedIndex;
                        break;
                    }
                    nSelectedIndex++;
                }
            }
        }

        /// <summary>
        /// Split button's main click. Moves to the next employee, wrapping from the last index to
        /// 0.
        /// </summary>
        private void toolNext_ButtonClick(object sender, System.EventArgs e)
        {
            if (CheckDirty())
            {
                if ((m_EmployeeKeys.Length - 1) == m_SelectedEmpIndex)
                {
                    m_SelectedEmpIndex = 0;
                }
                else
                {
                    m_SelectedEmpIndex++;
                }
                LoadEmployee((int)m_EmployeeKeys[m_SelectedEmpIndex].Cells["emp_key"].Value);
            }
        }

        /// <summary>
        /// Absence editing works on the temp rows, so OK only refreshes totals and marks the
        /// timecard dirty. Nothing is written to the live data until Save.
        /// </summary>
        private void toolAbsences_Click(object sender, System.EventArgs e)
        {
            Absences ActiveAbsences = new Absences(m_dtPeriodStart, m_dtPeriodEnd, wtTimecard.m_nTempID, m_CurrentEmp.EmpKey);

            // The grid's current cell Tag must hold a PunchData, whose time preselects the day in
            // the dialog.
            ActiveAbsences.SelectedDate = ((CyvaVik.Members.PunchData)wtTimecard.m_CurrentCell.Tag).dtDate;
            if (ActiveAbsences.ShowDialog() == DialogResult.OK)
            {
                // Totals for every week of the widened period are rebuilt, then the pay period
                // boxes are refreshed.
                wtTimecard.ForceUpdateTCTotals(m_dtPeriodStart, m_nWeekCount);
                UpdatePayPeriodtotals(null);
                MakeDirty();
            }
        }

        /// <summary>
        /// View-only dialog over the temp adjustments, so the result is ignored and the dirty flag
        /// does not change.
        /// </summary>
        private void toolAdjustments_Click(object sender, System.EventArgs e)
        {
            Adjustments AdjForm = new Adjustments(m_dtPeriodStart, m_dtPeriodEnd, wtTimecard.m_nTempID, m_CurrentEmp.EmpKey);

            AdjForm.ShowDialog();
        }

        /// <summary>
        /// Shows the temp history rows, including the ones written by wtTimecard_HistoryChanged in
        /// this window.
        /// </summary>
        private void toolHistory_Click(object sender, System.EventArgs e)
        {
            TimecardChangeHistory History = new TimecardChangeHistory(m_dtPeriodStart, m_dtPeriodEnd, wtTimecard.m_nTempID, m_CurrentEmp.EmpKey);

            History.ShowDialog();
        }

        /// <summary>
        /// Same pattern as absences: the dialog edits temp makeup rows for the selected date, and
        /// OK triggers a recalculation and marks the timecard dirty.
        /// </summary>
        private void toolMakeup_Click(object sender, System.EventArgs e)
        {
            MakeUpTime MakeUp = new MakeUpTime(m_dtPeriodStart, m_dtPeriodEnd, wtTimecard.m_nTempID, m_CurrentEmp.EmpKey);

            MakeUp.SelectedDate = ((CyvaVik.Members.PunchData)wtTimecard.m_CurrentCell.Tag).dtDate;
            DialogResult result = MakeUp.ShowDialog();
            if (result == DialogResult.OK)
            {
                wtTimecard.ForceUpdateTCTotals(m_dtPeriodStart, m_nWeekCount);
                UpdatePayPeriodtotals(null);
                MakeDirty();
            }
        }

        private void toolSchedule_Click(object sender, System.EventArgs e)
        {
            // The constructor receives the live employee key before the temp ID, the reverse of
            // the order used by the other dialogs here.
            ScheduleOverride SchOver = new ScheduleOverride(m_dtPeriodStart, m_dtPeriodEnd, m_CurrentEmp.EmpKey, wtTimecard.m_nTempID);

            SchOver.SelectedDate = ((CyvaVik.Members.PunchData)wtTimecard.m_CurrentCell.Tag).dtDate;
            DialogResult result = SchOver.ShowDialog();
            if (result == DialogResult.OK)
            {
                wtTimecard.ForceUpdateTCTotals(m_dtPeriodStart, m_nWeekCount);
                UpdatePayPeriodtotals(null);
                MakeDirty();
            }
        }

        /// <summary>
        /// Overtime overrides for the temp copy. OK recalculates the totals and marks the timecard
        /// dirty.
        /// </summary>
        private void toolOvertime_Click(object sender, System.EventArgs e)
        {
            OvertimeOverride OvertimeOverride = new OvertimeOverride(m_dtPeriodStart, m_dtPeriodEnd, wtTimecard.m_nTempID, m_CurrentEmp.EmpKey);

            OvertimeOverride.SelectedDate = ((CyvaVik.Members.PunchData)wtTimecard.m_CurrentCell.Tag).dtDate;
            DialogResult result = OvertimeOverride.ShowDialog();
            if (result == DialogResult.OK)
            {
                wtTimecard.ForceUpdateTCTotals(m_dtPeriodStart, m_nWeekCount);
                UpdatePayPeriodtotals(null);
                MakeDirty();
            }
        }

        /// <summary>
        /// Prints the report chosen by m_PrintSelection. It runs only once CheckDirty allows,
        /// because the reports read the saved data.
        /// </summary>
        private void toolPrint_Click(object sender, System.EventArgs e)
        {
            if (CheckDirty())
            {
                // The viewer gets its connection details from the startup packet.
                WaspReportViewer.ShowReport ShowRpt = new WaspReportViewer.ShowReport();
                ShowRpt.ShowFilterCheckBox = false;
                ShowRpt.Server = CyvaVik.Members.m_StartupPacket.sDatabaseServer;
                ShowRpt.Database = CyvaVik.Members.m_StartupPacket.sDatabaseName;
                ShowRpt.User = CyvaVik.Members.m_StartupPacket.sDatabaseUser;
                ShowRpt.Password = CyvaVik.Members.m_StartupPacket.sDatbasePassword;

                string ReportFile;

                ReportFile = "";

                // One week: the week holding the selected cell's punch, seven days, report id 1.
                if (m_PrintSelection == 0)
                {
                    ShowRpt.ReportParameters.Clear();
                    ShowRpt.ReportParameters.Add("@pEmpKey", m_CurrentEmp.EmpKey);
                    ShowRpt.ReportParameters.Add("@pDeptId", 0);
                    ShowRpt.ReportParameters.Add("@pGroupId", 0);
                    DateTime Punchdate = ((CyvaVik.Members.PunchData)wtTimecard.m_CurrentCell.Tag).dtDate;
                    // The report is wrong when the first day of the pay period is in the second month
                    // To fix this we first get the first day of the week of the punch date 
                    // then we get the date from the time part of this date so that we have a valid date.
                    DateTime WeekDate = CyvaVik.Members.GetFirstDayOfThisWeek(Punchdate);
                    // Keeps only the date part of the week start. The same value is both
                    // @pStartDate and the pay period start, and the end is six days later.
                    DateTime fixDate = WeekDate.Date;

                    ShowRpt.ReportParameters.Add("@pStartDate", fixDate);
                    ShowRpt.ReportParameters.Add("@pManagerKey", 0);
                    ShowRpt.ReportParameters.Add("@pDays", 7);
                    ShowRpt.ReportParameters.Add("@pPayPeriodStart", fixDate);
                    ShowRpt.ReportParameters.Add("@pPayPeriodEnd", fixDate.AddDays(6));
                    WtReports RptDef = new WtReports();
                    RptDef.AddKeyField("report_id");
                    RptDef.ReportId = 1;
                    if (RptDef.Retrieve())
                    {
                        ReportFile = FormViewReports.GetReportsDirectoryPath() + RptDef.ReportFilename;
                    }
                    else
                    {
                        MessageBox.Show("Failed to get the report file name.", "Database Error");
                        WaspLogger.Log(WtLogLevel.error, "Timecard report name not found.");
                    }
                }
                else if (m_PrintSelection == 1)
                {
                    // Whole pay period: report id 299 starts at the widened start with
                    // m_nDaysInPayperiodCount days. The raw pay period bounds come from
                    // GetPayPeriod.
                    DateTime dtStart;
                    DateTime dtEnd;

                    dtStart = DateTime.Now;
                    dtEnd = DateTime.Now;

                    CyvaVik.Members.GetPayPeriod(m_PayPeriodOffset, ref dtStart, ref dtEnd);
                    ShowRpt.ReportParameters.Clear();
                    ShowRpt.ReportParameters.Add("@pEmpKey", m_CurrentEmp.EmpKey);
                    ShowRpt.ReportParameters.Add("@pDeptId", 0);
                    ShowRpt.ReportParameters.Add("@pGroupId", 0);
                    // The report is wrong when the first day of the pay period is in the second month
                    // To fix this we first get the first day of the week of the punch date 
                    // then we get the date from the time part of this date so that we have a valid date.
                    DateTime WeekDate = CyvaVik.Members.GetFirstDayOfThisWeek(m_dtPeriodStart.Date);
                    DateTime fixDate = WeekDate.Date;
                    
                    ShowRpt.ReportParameters.Add("@pStartDate", fixDate);
                    ShowRpt.ReportParameters.Add("@pManagerKey", 0);
                    ShowRpt.ReportParameters.Add("@pDays", m_nDaysInPayperiodCount);
                    ShowRpt.ReportParameters.Add("@pPayPeriodStart", dtStart.Date);
                    ShowRpt.ReportParameters.Add("@pPayPeriodEnd", dtEnd.Date);
                    WtReports RptDef = new WtReports();
                    RptDef.AddKeyField("report_id");
                    RptDef.ReportId = 299;
                    if (RptDef.Retrieve())
                    {
                        ReportFile = FormViewReports.GetReportsDirectoryPath() + RptDef.ReportFilename;
                    }
                    else
                    {
                        MessageBox.Show("Failed to get the report file name.", "Database Error");
                        WaspLogger.Log(WtLogLevel.error, "Timecard report name not found.");
                    }
                }
                else
                {
                    // Timecard summary report
                    ShowRpt.ReportParameters.Add("@pDeptId", 0);
                    ShowRpt.ReportParameters.Add("@pGroupId", 0);
                    // Dates need to be computed
                    DateTime dtStartOfWeek;
                    DateTime dtEndOfWeek;
                    dtStartOfWeek = DateTime.Now;
                    dtEndOfWeek = DateTime.Now;
                    // Summary report id 4 uses the raw pay period bounds for all four date
                    // parameters, and these parameter names have no leading @.
                    CyvaVik.Members.GetPayPeriod(m_PayPeriodOffset, ref dtStartOfWeek, ref dtEndOfWeek);
                    ShowRpt.ReportParameters.Add("pStartDate", dtStartOfWeek.Date);
                    ShowRpt.ReportParameters.Add("pEndDate", dtEndOfWeek.Date);
                    ShowRpt.ReportParameters.Add("pFirstWeekStartDate", dtStartOfWeek.Date);
                    ShowRpt.ReportParameters.Add("pLastWeekEndDate", dtEndOfWeek.Date);

                    WtReports RptDef = new WtReports();
                    RptDef.AddKeyField("report_id");
                    RptDef.ReportId = 4;
                    if (RptDef.Retrieve())
                    {
                        ReportFile = FormViewReports.GetReportsDirectoryPath() + RptDef.ReportFilename;
                    }
                    else
                    {
                        MessageBox.Show("Failed to get the report file name.", "Database Error");
                        WaspLogger.Log(WtLogLevel.error, "Timecard report name not found.");
                    }
                }

                // Runs after all three branches. ReportFile is set only when the report row was
                // found.
                ShowRpt.ShowReportViewer(ReportFile);
            }
        }

        /// <summary>
        /// Remembers the chosen item's Tag and prints at once, so the next main-button click reuses
        /// this choice.
        /// </summary>
        private void toolPrint_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            m_PrintSelection = (int)e.ClickedItem.Tag;
            toolPrint_Click(null, null); 
        }
        #region Pay Period Control

        /// <summary>
        /// Moves one pay period forward after CheckDirty, recomputing the bounds before
        /// repopulating. Failures are only logged, and the cursor state is restored in finally.
        /// </summary>
        private void btnNextPayPeriod_Click(object sender, System.EventArgs e)
        {
            SetCursor(true, Cursor);

            try
            {
                if (CheckDirty())
                {
                    m_PayPeriodOffset++;
                    GetTCPayPeriod();
                    PopulateData();
                    ClearDirty();
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Displaying pay period: " + ex.Message);
            }
            finally
            {
                SetCursor(false, Cursor);
            }
        }

        /// <summary>
        /// Mirror of the next-period handler, with the offset decremented.
        /// </summary>
        private void btnPreviousPayPeriod_Click(object sender, System.EventArgs e)
        {
            SetCursor(true, Cursor);

            try
            {
                if (CheckDirty())
                {
                    m_PayPeriodOffset--;
                    GetTCPayPeriod();
                    PopulateData();
                    ClearDirty();
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Displaying pay period: " + ex.Message);
            }
            finally
            {
                SetCursor(false, Cursor);
            }
        }

        /// <summary>
        /// Left empty. The picked date is acted on only in dtPayPeriod_CloseUp, when the calendar
        /// closes.
        /// </summary>
        private void dtPayPeriod_ValueChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Turns the date picked in the calendar into a pay period offset counted from offset 0,
        /// then loads that period. Dates inside the offset 0 period keep the offset at 0.
        /// </summary>
        private void dtPayPeriod_CloseUp(object sender, System.EventArgs e)
        {
            try
            {
                if (CheckDirty())
                {
                    // Both values are only starting values. GetPayPeriod overwrites them with the
                    // bounds of offset 0.
                    DateTime dtStart = CyvaVik.Members.GetServerTime();
                    DateTime dtEnd = CyvaVik.Members.GetServerTime();
                    CyvaVik.Members.GetPayPeriod(0, ref dtStart, ref dtEnd);

                    // Find the date of the first day of the week for the selected date.
                    DateTime SelectedDate = CyvaVik.Members.GetFirstDayOfThisWeek(dtPayPeriod.Value);
                    int PeriodOffset = 0;
                    if (dtPayPeriod.Value.Date < dtStart.Date || dtPayPeriod.Value.Date > dtEnd.Date)
                    {
                        // The selected week starts on or before the offset 0 period start, so the
                        // code steps back one period at a time.
                        if (SelectedDate.Date <= dtStart.Date)
                        {

                            // Back up until we pass and then adjust.
                            DateTime LastStart = SelectedDate;
                            // Steps from the selected week start toward the period start by the
                            // period length. For example, with 14-day periods and a week start 20
                            // days before, the steps land 6 days before and then 8 days after,
                            // giving offset -2.
                            while (LastStart.Date < dtStart.Date)
                            {
                                LastStart = LastStart.AddDays(CyvaVik.Members.GetMonthlyPayperiodDayCount(dtStart));
                                PeriodOffset--;
                            }
                        }
                        else
                        {
                            // Move forward 
                            DateTime NextPeriod = dtStart;
                            // Counts periods from the start until one passes the selected week
                            // start, then backs off by one. For example, with 14-day periods and a
                            // week start 16 days later, the loop stops at 28 with offset 2, which
                            // becomes 1.
                            while (NextPeriod.Date <= SelectedDate.Date)
                            {
                                NextPeriod = NextPeriod.AddDays(CyvaVik.Members.GetMonthlyPayperiodDayCount(dtStart));
                                PeriodOffset++;
                            }
                            PeriodOffset--;
                        }
                    }
                    // A picked date outside the offset 0 period but never moved past keeps offset
                    // 0. The new offset then flows through the same reload steps as the pay period
                    // buttons.
                    m_PayPeriodOffset = PeriodOffset;
                    GetTCPayPeriod();
                    PopulateData();
                    ClearDirty();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show("PayPeriod_CloseUp Exception: " + Ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "PayPeriod_CloseUp Exception: " + Ex.Message);
            }
        }

        /// <summary>
        /// Shows the dates held in the period fields. GetTCPayPeriod calls this before widening, so
        /// the raw pay period is shown.
        /// </summary>
        private void SetPayPeriodText()
        {
            tbPayPeriod.Text = m_dtPeriodStart.ToLongDateString() + " to " + m_dtPeriodEnd.ToLongDateString();
        }
        #endregion

        /// <summary>
        /// Snaps the form's width and height to whole grid cells and limits them by week count and
        /// the grid's maximum rows. The grid's own width is set to the cell-rounded value.
        /// </summary>
        private void Timecard_Resize(object sender, System.EventArgs e)
        {
            int nSpace = 0;
            // A one-week timecard gets 126 extra pixels of width.
            if (m_nWeekCount == 1)
            {
                nSpace = 126;
            }
            else
            {
                nSpace = 0;
            }
 

            // Resize the form etc
            SuspendLayout();

            int nWidth = 118; // the minimum width of the border of the grid that does timecard stuff.
            int nEffecitveWidth = this.Width - nWidth; // always subtract the left side stuff first
            // Number of cells that fit in the space left of the border. Cells overlap by one
            // pixel, so the step is the cell width minus 1. For example, with a 30-pixel cell, a
            // 900-pixel form leaves 782, which fits 26 cells or 754 pixels.
            int nCellCountWidth = (nEffecitveWidth) / (wtTimecard.m_nCellWidth - 1);
            int nNewEffectiveWidth = nCellCountWidth * (wtTimecard.m_nCellWidth - 1); // round to lowest number of cells
            // Up to m_nWeekCount * 8 cells, the form keeps the rounded width. Past that, the width
            // is set to exactly that many cells. For example, 2 weeks with a 29-pixel step give
            // 464 + 118 = 582.
            if (nCellCountWidth <= m_nWeekCount * 8) // minimum width
            {
                this.Width = nNewEffectiveWidth + nWidth + nSpace; // add the width left right controls
                wtTimecard.Width = nNewEffectiveWidth; // the remainder must be greater than the minimum.
            }
            else
            {
                this.Width = m_nWeekCount * 8 * (wtTimecard.m_nCellWidth - 1) + nWidth + nSpace; // set to minimum wdith
                wtTimecard.Width = m_nWeekCount * 8 * (wtTimecard.m_nCellWidth - 1);
            }

            // Fixed part of the form's height, which shrinks as the cells get taller. For example,
            // a 20-pixel cell gives 607 - 190 = 417, and a 600-pixel form then fits 9 rows and
            // becomes 417 + 171 = 588.
            int nHeight = 607 - (10) * (wtTimecard.m_nCellHeight - 1); // 607 is what it might be with 40 rows.
            int nEffectiveHeight = this.Height - nHeight; // subtract the minum heigh fromt eh form height
            int nCellCountHeight = (nEffectiveHeight) / (wtTimecard.m_nCellHeight - 1);
            int nNewEffectiveHeight = nCellCountHeight * (wtTimecard.m_nCellHeight - 1); // round to lowest number of cells
            // Heights that would show more than m_nMaxRows rows are cut to exactly m_nMaxRows
            // rows.
            if (nCellCountHeight <= wtTimecard.m_nMaxRows)
            {
                this.Height = nNewEffectiveHeight + nHeight;
            }
            else
            {
                this.Height = wtTimecard.m_nMaxRows * (wtTimecard.m_nCellHeight - 1) + nHeight;
            }

            ResumeLayout();
        }

        /// <summary>
        /// Passes the auto-calc choice to the grid and shows the manual Recalculate button only
        /// while auto-calc is off.
        /// </summary>
        private void cbAutoCalc_CheckedChanged(object sender, System.EventArgs e)
        {
            // pass changes to timecard
            wtTimecard.Recalculate = cbAutoCalc.Checked;
            if(cbAutoCalc.Checked)
            {
                // Turning auto-calc back on while a recalculation is pending runs it at once, so
                // the totals do not stay stale.
                if (btnRecalc.BackColor == System.Drawing.Color.Red)
                {
                    btnRecalc_Click(null, null);
                }
                btnRecalc.Visible = false;
            }
            else
            {
                btnRecalc.Visible = true;
            }
        }

        /// <summary>
        /// Rebuilds every week's totals on the temp copy, then refreshes the pay period boxes. That
        /// also clears the red pending color and marks the timecard dirty.
        /// </summary>
        private void btnRecalc_Click(object sender, System.EventArgs e)
        {
            wtTimecard.ForceUpdateTCTotals(m_dtPeriodStart, m_nWeekCount);
            UpdatePayPeriodtotals(null);
        }

        /// <summary>
        /// Red on btnRecalc is the pending-recalculation flag that Save, Approve, Close and the
        /// auto-calc toggle test for.
        /// </summary>
        private void wtTimecard_NeedsRecalc(object sender)
        {
            // should change the color on the button
            btnRecalc.BackColor = System.Drawing.Color.Red;
        }

        /// <summary>
        /// The grid moves the selected punch. The button's label and state come from the
        /// NextDayUpdate event.
        /// </summary>
        private void btnNextDay_Click(object sender, System.EventArgs e)
        {
            wtTimecard.NextDay();
        }

        /// <summary>
        /// State 1 offers moving the punch to the next day, state 2 offers making it current, and
        /// any other value disables the button.
        /// </summary>
        private void wtTimecard_NextDayUpdate(object sender, int nNextDay)
        {
            if (nNextDay == 1)
            {
                btnNextDay.Enabled = true;
                btnNextDay.Text = "Next Da&y";
                toolTip1.SetToolTip(btnNextDay, "Set the selected punch to the next day's date. The resulting punch will look as if it was pulled into this day from the next day.");
            }
            else if (nNextDay == 2)
            {
                btnNextDay.Enabled = true;
                btnNextDay.Text = "Make &Current";
                toolTip1.SetToolTip(btnNextDay, "Set the selected punch to today's date so that it happened today. ");
            }
            else
            {
                btnNextDay.Enabled = false;
            }
        }

        /// <summary>
        /// Writes one history row under the temp ID for each punch change. The change date and time
        /// hold the punch's new time, while tc_edit_date and tc_edit_time hold the server time.
        /// PopulateData selects history rows by tc_edit_date within the period; Save also takes the
        /// temp rows dated today.
        /// </summary>
        private void wtTimecard_HistoryChanged(object sender, DateTime dtOld, DateTime dtNew)
        {
            try
            {
                WtTimecardEdits Edits = new WtTimecardEdits();
                Edits.AddKeyField("tc_edit_date");
                Edits.AddKeyField("tc_edit_emp");
                Edits.TcEditChangeDate = dtNew.Date;
                Edits.TcEditChangeTime = dtNew;
                // An old time at or below the SQL minimum marks an addition, and a new time at or
                // below it marks a deletion. For example, clearing a punch sends the minimum as
                // dtNew and records Deleted.
                if (dtOld <= CyvaVik.Members.MinSqlDateTime)
                {
                    Edits.TcEditCode = "Added";
                }
                else if (dtNew <= CyvaVik.Members.MinSqlDateTime)
                {
                    Edits.TcEditCode = "Deleted";
                }
                else
                {
                    Edits.TcEditCode = "Changed";
                }
                // The server time is read for both the edit date and the edit time, so every
                // client uses the same clock.
                Edits.TcEditDate = CyvaVik.Members.GetServerTime().Date;
                Edits.TcEditTime = CyvaVik.Members.GetServerTime();
                Edits.TcEditEmp = wtTimecard.m_nTempID;
                Edits.TcEditName = CyvaVik.Members.m_LoggedInEmployeeName;
                Edits.TcPrevTime = dtOld;
                Edits.ChangedByEmpKey = CyvaVik.Members.m_LoggedInEmployee.EmpKey;
                Edits.Insert();
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Timecard_HistoryChanged Exception: " + Ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "Timecard_HistoryChanged Exception: " + Ex.Message);
            }
        }

        /// <summary>
        /// Help topic 29 is also opened by F1 through ProcessDialogKey.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            WaspHelp.ShowHelpTopic(29);
        }

        /// <summary>
        /// While the grid recalculates, the form is disabled and btnRecalc shows Processing.
        /// Afterwards the button's label and colors are restored, and with auto-calc on it is
        /// hidden again.
        /// </summary>
        private void Processing(bool bProcessing)
        {
            if (bProcessing)
            {
                this.Enabled = false;
                btnRecalc.Visible = true;
                btnRecalc.Text = "Processing";
                btnRecalc.BackColor = Color.Green;
                btnRecalc.ForeColor = Color.Red;
                this.Refresh();
            }
            else
            {
                btnRecalc.Text = "Recalculate Now";
                if (cbAutoCalc.Checked)
                {
                    btnRecalc.Visible = false;
                }
                // White replaces any red, so after a recalculation no pending recalculation is
                // signalled.
                btnRecalc.BackColor = Color.White;
                btnRecalc.ForeColor = Color.Black;
                this.Enabled = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// Set to true by the grid's Recalculating event. Save reads it to decide whether approvals
        /// are replaced, then resets it to false.
        /// </summary>
        public bool wtTimecardRecalculated
        {
            set
            {
                m_wtbTimecardRecalculated = value;
            }
            get
            {
                return m_wtbTimecardRecalculated;
            }
        }
        private bool m_wtbTimecardRecalculated = false;

        /// <summary>
        /// Raised with true when recalculating starts and false when it ends. Both calls mark the
        /// timecard as recalculated.
        /// </summary>
        private void wtTimecard_Recalculating(object sender, bool bRecalculating)
        {
            this.Processing(bRecalculating);
            this.wtTimecardRecalculated = true;
        }

        /// <summary>
        /// Opens the approve/reject form only when no unsaved change or pending recalculation
        /// remains. When one does, it offers to save first.
        /// </summary>
        private void btnApprove_Click(object sender, System.EventArgs e)
        {
            if(m_bDirty || ((!cbAutoCalc.Checked) && (btnRecalc.BackColor == System.Drawing.Color.Red)))
            {
                DialogResult DRes = MessageBox.Show("Some times on this timecard have changed. Do you must save the changes before approving the timecard. Do you want to save now?", "Save?", MessageBoxButtons.YesNo);
                if (DRes == DialogResult.Yes)
                {
                    Save();
                }
            }
            // Checked again after the prompt. Answering No, or a failed save, leaves the flag set
            // and no form is shown.
            if(!m_bDirty)
            {
                if(cbAutoCalc.Checked || (!(btnRecalc.BackColor == System.Drawing.Color.Red)))
                {
                    ApproveReject ApproveForm = new ApproveReject(m_PayPeriodOffset, m_CurrentEmp.EmpKey, CyvaVik.Members.LoggedInEmployee);
                    ApproveForm.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Runs any pending manual recalculation, then asks to save. If the close goes ahead, the
        /// temp rows are removed and the grid is told the form is closing.
        /// </summary>
        private void Timecard_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Moves focus to the Done button before the checks below run.
                this.btnDone.Focus();
                
                if (!cbAutoCalc.Checked && btnRecalc.BackColor == System.Drawing.Color.Red)
                {
                    // The data should be saved they would have been prompted.
                    btnRecalc_Click(null, null);
                }

                // Save is reached through CheckDirty's prompt, so ClearOldTempData runs only after
                // the save has succeeded or the user chose No.
                if (CheckDirty())
                {
                    ClearOldTempData();
                    wtTimecard.TimecardClosing();
                }
                else
                {
                    // Cancelling the prompt, or a failed save, keeps the form open with the temp
                    // data intact.
                    e.Cancel = true;
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Timecard_FormClosing Exception Data may have been lost: " + Ex.Message, "Error");
                WaspLogger.Log(WtLogLevel.error, "Timecard_FormClosing Exception: " + Ex.Message);
            }
        }

        /// <summary>
        /// Saving happens without a prompt. Save shows its own messages for archived periods,
        /// conflicts and failures.
        /// </summary>
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Setting DialogResult closes a modal form, which raises Timecard_FormClosing and its save
        /// prompt.
        /// </summary>
        private void btnDone_Click(object sender, System.EventArgs e)
        {
            // Just close
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Writes the temp copy back over the live data for the widened period in one transaction.
        /// Returns false when the period is archived, a concurrent change is found or an error
        /// happens before commit. Each table is handled by deleting the live rows in range and
        /// inserting the temp rows with the live key.
        /// </summary>
        private bool Save()
        {
            bool bReply = true;
            m_bReloadAnswered = false;

            SqlConnection DbCon = null;
            SqlTransaction tran = null;
            bool bCommitted = false;
            try
            {
                // Every delete, select and insert below uses this connection and transaction, so a
                // rollback undoes the whole save.
                DbCon = WtDbConnectionMgr.GetSqlConnection();
                tran = DbCon.BeginTransaction();

                // A pending manual recalculation runs before anything is read, so the totals
                // written back match the punches.
                if (!cbAutoCalc.Checked && btnRecalc.BackColor == System.Drawing.Color.Red)
                {
                    // The data should be saved they would have been prompted.
                    btnRecalc_Click(null, null);
                }

                WtSqlSelect SqlSelectArchived = new WtSqlSelect();
                SqlSelectArchived.AddFromTable("timecards_archive");
                SqlSelectArchived.AddSelectColumn("tc_emp");
                SqlSelectArchived.AddWhereCriteria("tc_emp", "=", m_CurrentEmp.EmpKey);
                // The display fields equal the period fields after GetTCPayPeriod, so this checks
                // the same weeks that are about to be replaced.
                SqlSelectArchived.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate(m_dtDisplayPeriodStart), true);
                SqlSelectArchived.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate(m_dtDisplayPeriodEnd), true);
                WtSqlResults SqlResultArchived = SqlSelectArchived.ExecuteSql();

                // If we are editing a week in an archived time period, don't allow it.
                if (SqlResultArchived.RowCount > 0)
                {
                    System.Windows.Forms.MessageBox.Show("There are archived timecards for one or more days in this pay period for this employee. You must restore the archive before editing it.", "Can not save.");
                    // Returning inside the try still runs finally, which closes the connection.
                    tran.Rollback();
                    return false;
                }

                // delete current punches
                WtSqlDelete SqlDelete = new WtSqlDelete();
                SqlDelete.SetTableName("attendance_punches");
                SqlDelete.AddWhereCriteria("tc_emp", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("tc_date", ">=", m_dtPeriodStart.Date);
                // The upper bound is the start of the day after the period end, so punches at any
                // time on the last day are removed.
                SqlDelete.AddWhereCriteria("tc_date", "<", m_dtPeriodEnd.AddDays(1).Date);
                SqlDelete.ExecuteSql(DbCon,tran);

                // create a new series of punches.
                for (int nWeek = 0; nWeek < m_nWeekCount; nWeek++)
                {
                    // The grid holds m_nWeekCount weeks of seven day lists, each holding PunchData
                    // items. Every punch is reinserted under the live key with its date part, time
                    // and type.
                    ArrayList alWeek = (ArrayList)wtTimecard.m_alPunches[nWeek];
                    for (int nDay = 0; nDay < 7; nDay++)
                    {
                        ArrayList alDay = (ArrayList)alWeek[nDay];
                        for (int nPunch = 0; nPunch < alDay.Count; nPunch++)
                        {
                            WtAttendancePunches Punch = new WtAttendancePunches();
                            Punch.AddKeyField("tc_emp");
                            Punch.AddKeyField("tc_date");
                            Punch.AddKeyField("tc_time");
                            Punch.TcEmp = m_CurrentEmp.EmpKey;
                            Punch.TcDate = ((CyvaVik.Members.PunchData)alDay[nPunch]).dtPunchDate.Date;
                            Punch.TcTime = ((CyvaVik.Members.PunchData)alDay[nPunch]).dtDate;
                            Punch.TcType = ((CyvaVik.Members.PunchData)alDay[nPunch]).nPunchType;
                            Punch.Insert(DbCon, tran);
                        }
                    }
                }

                WtSqlSelect SqlSelect;
                WtSqlResults SqlResults;

                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("timecards");
                SqlSelect.AddSelectColumn("tc_date");
                SqlSelect.AddSelectColumn("tc_hours");
                SqlSelect.AddSelectColumn("tc_other_code");
                SqlSelect.AddSelectColumn("tc_oth_hrs");
                SqlSelect.AddSelectColumn("tc_ovt_hrs");
                SqlSelect.AddSelectColumn("tc_reg_hrs");
                SqlSelect.AddSelectColumn("tc_ot2_override");
                SqlSelect.AddSelectColumn("tc_ot_override");
                SqlSelect.AddSelectColumn("tc_ovt2_hrs");
                SqlSelect.AddSelectColumn("tc_other");
                SqlSelect.AddSelectColumn("tc_sched_in");
                SqlSelect.AddSelectColumn("tc_sched_out");
                SqlSelect.AddSelectColumn("tc_last_changed");
                SqlSelect.AddSelectColumn("tc_working");

                // The temp timecard rows drive the update. Each one is matched to the live row
                // with the same tc_date.
                SqlSelect.AddWhereCriteria("tc_emp", "=", wtTimecard.m_nTempID);
                SqlSelect.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate(m_dtPeriodStart.Date));
                SqlSelect.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate(m_dtPeriodEnd.Date));
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtTimecards Timecard = new WtTimecards();
                    Timecard.AddKeyField("tc_date");
                    Timecard.AddKeyField("tc_emp");

                    Timecard.TcDate = SqlResults.GetValueAsString("tc_date", I);
                    Timecard.TcEmp = m_CurrentEmp.EmpKey;
                    // A live row that is found is updated, and a missing one is inserted.
                    bool bFound = Timecard.Retrieve(DbCon,tran);
                    if (bFound && !m_bReloadAnswered)
                    {
                        DateTime dtOriginalLastChanged = Timecard.TcLastChanged;
                        DateTime dtCurrentLastChanged = SqlResults.GetValueAsDateTime("tc_last_changed", I);
                        // The temp row was copied from the live row in PopulateData, so different
                        // tc_last_changed values mean the live row was written after the copy was
                        // made.
                        if (dtOriginalLastChanged != dtCurrentLastChanged)
                        {
                            System.Windows.Forms.MessageBox.Show("Some timecard data has changed since you began editing this employee. This can happen if the clocks download new punches or if someone else update this employee's timecard. This time card must be reloaded. You will have to reenter your changes.", "Data Changed");
                            // The transaction is rolled back and set to null so the catch block
                            // does not roll it back again. The dirty flag is cleared and the
                            // period reloaded, so the user's edits are dropped for the fresh data.
                            tran.Rollback();
                            tran = null;
                            ClearDirty();
                            GetTCPayPeriod();
                            PopulateData();
                            return false;
                        }
                    }

                    Timecard.TcHours = SqlResults.GetValueAsInt("tc_hours", I);
                    // Each written row gets the server time, which is the value a later save
                    // compares against.
                    Timecard.TcLastChanged = CyvaVik.Members.GetServerTime();
                    Timecard.TcOt2Override = SqlResults.GetValueAsInt("tc_ot2_override", I);
                    Timecard.TcOther = SqlResults.GetValueAsDateTime("tc_other", I);
                    Timecard.TcOtherCode = SqlResults.GetValueAsInt("tc_other_code", I);
                    Timecard.TcOthHrs = SqlResults.GetValueAsInt("tc_oth_hrs", I);
                    Timecard.TcOtOverride = SqlResults.GetValueAsInt("tc_ot_override", I);
                    Timecard.TcOvt2Hrs = SqlResults.GetValueAsInt("tc_ovt2_hrs", I);
                    Timecard.TcOvtHrs = SqlResults.GetValueAsInt("tc_ovt_hrs", I);
                    Timecard.TcOthHrs = SqlResults.GetValueAsInt("tc_oth_hrs", I);
                    Timecard.TcRegHrs = SqlResults.GetValueAsInt("tc_reg_hrs", I);
                    Timecard.TcSchedIn = SqlResults.GetValueAsDateTime("tc_sched_in", I);
                    Timecard.TcSchedOut = SqlResults.GetValueAsDateTime("tc_sched_out", I);
                    Timecard.TcWorking = SqlResults.GetValueAsInt("tc_working", I);
                    if (bFound)
                    {
                        Timecard.Update(DbCon, tran);
                    }
                    else
                    {
                        Timecard.Insert(DbCon, tran);
                    }
                }

                //Delete Timecard Changelog Data to repopulate with current information from wtTimecard
                SqlDelete = new WtSqlDelete();
                // History for the period is replaced. The temp select below also reaches back or
                // forward to today, so rows written today outside the period still come across.
                SqlDelete.SetTableName("timecard_edits");
                SqlDelete.AddWhereCriteria("tc_edit_emp", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("tc_edit_date", ">=", m_dtPeriodStart.Date);
                SqlDelete.AddWhereCriteria("tc_edit_date", "<=", m_dtPeriodEnd.Date);
                SqlDelete.ExecuteSql(DbCon, tran);

                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("timecard_edits");
                SqlSelect.AddSelectColumn("changed_by_emp_key");
                SqlSelect.AddSelectColumn("tc_edit_change_date");
                SqlSelect.AddSelectColumn("tc_edit_change_time");
                SqlSelect.AddSelectColumn("tc_edit_code");
                SqlSelect.AddSelectColumn("tc_edit_date");
                SqlSelect.AddSelectColumn("tc_edit_emp");
                SqlSelect.AddSelectColumn("tc_edit_name");
                SqlSelect.AddSelectColumn("tc_edit_time");
                SqlSelect.AddSelectColumn("tc_prev_time");
                SqlSelect.AddWhereCriteria("tc_edit_emp", "=", wtTimecard.m_nTempID);
                // History rows written in this window are dated with the server's today, which can
                // lie outside the period being edited.
                DateTime dtEditToday = CyvaVik.Members.GetServerTime().Date;
                // For example, if the period ends before today, the lower bound is the period
                // start and the upper bound is today.
                SqlSelect.AddWhereCriteria("tc_edit_date", ">=", (dtEditToday < m_dtPeriodStart.Date ? dtEditToday : m_dtPeriodStart.Date));
                SqlSelect.AddWhereCriteria("tc_edit_date", "<=", (dtEditToday > m_dtPeriodEnd.Date ? dtEditToday : m_dtPeriodEnd.Date));
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtTimecardEdits Edits = new WtTimecardEdits();
                    Edits.AddKeyField("tc_edit_date");
                    Edits.AddKeyField("tc_edit_emp");
                    Edits.TcEditChangeDate = SqlResults.GetValueAsDateTime("tc_edit_change_date", I);
                    Edits.TcEditChangeTime = SqlResults.GetValueAsDateTime("tc_edit_change_time", I);
                    Edits.TcEditCode = SqlResults.GetValueAsString("tc_edit_code", I);
                    Edits.TcEditDate = SqlResults.GetValueAsDateTime("tc_edit_date", I);
                    Edits.TcEditEmp = m_CurrentEmp.EmpKey;
                    Edits.TcEditName = SqlResults.GetValueAsString("tc_edit_name", I);
                    Edits.TcEditTime = SqlResults.GetValueAsDateTime("tc_edit_time", I);
                    Edits.TcPrevTime = SqlResults.GetValueAsDateTime("tc_prev_time", I);
                    Edits.ChangedByEmpKey = SqlResults.GetValueAsInt("changed_by_emp_key", I);
                    Edits.Insert(DbCon, tran);
                }

                // Remove current adjustments
                SqlDelete = new WtSqlDelete();
                // Same replace pattern: live adjustments in range are deleted, and the temp ones
                // are inserted with the live emp_key.
                SqlDelete.SetTableName("Adjustments");
                SqlDelete.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("adj_date", ">=", m_dtPeriodStart.Date);
                SqlDelete.AddWhereCriteria("adj_date", "<=", m_dtPeriodEnd.Date);
                SqlDelete.ExecuteSql(DbCon, tran);

                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("Adjustments");
                SqlSelect.AddSelectColumn("adj_date");
                SqlSelect.AddSelectColumn("adjustment_type");
                SqlSelect.AddSelectColumn("adjust_time");
                SqlSelect.AddSelectColumn("emp_key");
                SqlSelect.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                SqlSelect.AddWhereCriteria("adj_date", ">=", m_dtPeriodStart.Date);
                SqlSelect.AddWhereCriteria("adj_date", "<=", m_dtPeriodEnd.Date);
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtAdjustments Adj = new WtAdjustments();
                    Adj.AddKeyField("adj_date");
                    Adj.AddKeyField("emp_key");
                    Adj.AdjDate = SqlResults.GetValueAsDateTime("adj_date", I);
                    Adj.EmpKey = m_CurrentEmp.EmpKey;
                    Adj.AdjustmentType = SqlResults.GetValueAsInt("adjustment_type", I);
                    Adj.AdjustTime = SqlResults.GetValueAsDateTime("adjust_time", I);
                    Adj.Insert(DbCon, tran);
                }

                // Remove current weekly totals
                SqlDelete = new WtSqlDelete();
                // Weekly totals are replaced by first_day, the same filter PopulateData used when
                // copying them out.
                SqlDelete.SetTableName("totalsweek");
                SqlDelete.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("first_day", ">=", m_dtPeriodStart.Date);
                SqlDelete.AddWhereCriteria("first_day", "<=", m_dtPeriodEnd.Date);
                SqlDelete.ExecuteSql(DbCon, tran);

                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("totalsweek");
                SqlSelect.AddSelectColumn("absence_paid");
                SqlSelect.AddSelectColumn("absence_paid_included");
                SqlSelect.AddSelectColumn("absence_unpaid");
                SqlSelect.AddSelectColumn("auto_deduct");
                SqlSelect.AddSelectColumn("ca_plus");
                SqlSelect.AddSelectColumn("days_time");
                SqlSelect.AddSelectColumn("days_worked");
                SqlSelect.AddSelectColumn("emp_key");
                SqlSelect.AddSelectColumn("first_day");
                SqlSelect.AddSelectColumn("last_updated");
                SqlSelect.AddSelectColumn("ot");
                SqlSelect.AddSelectColumn("ot2");
                SqlSelect.AddSelectColumn("ot_calc_method");
                SqlSelect.AddSelectColumn("raw");
                SqlSelect.AddSelectColumn("record_status");
                SqlSelect.AddSelectColumn("regular");
                SqlSelect.AddSelectColumn("pay_regular");
                SqlSelect.AddSelectColumn("pay_overtime");
                SqlSelect.AddSelectColumn("pay_overtime2");
                SqlSelect.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                SqlSelect.AddWhereCriteria("first_day", ">=", m_dtPeriodStart.Date);
                SqlSelect.AddWhereCriteria("first_day", "<=", m_dtPeriodEnd.Date);
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtTotalsWeek Totals = new WtTotalsWeek();
                    Totals.AddKeyField("emp_key");
                    Totals.AddKeyField("first_day");
                    Totals.AbsencePaid = SqlResults.GetValueAsInt("absence_paid", I);
                    Totals.AbsencePaidIncluded = SqlResults.GetValueAsInt("absence_paid_included", I);
                    Totals.AbsenceUnpaid = SqlResults.GetValueAsInt("absence_unpaid", I);
                    Totals.AutoDeduct = SqlResults.GetValueAsInt("auto_deduct", I);
                    Totals.CaPlus = SqlResults.GetValueAsInt("ca_plus", I);
                    Totals.DaysTime = SqlResults.GetValueAsInt("days_time", I);
                    Totals.DaysWorked = SqlResults.GetValueAsInt("days_worked", I);
                    Totals.EmpKey = m_CurrentEmp.EmpKey;
                    Totals.FirstDay = SqlResults.GetValueAsDateTime("first_day", I);
                    Totals.Ot = SqlResults.GetValueAsInt("ot", I);
                    Totals.Ot2 = SqlResults.GetValueAsInt("ot2", I);
                    Totals.OtCalcMethod = SqlResults.GetValueAsInt("ot_calc_method", I);
                    Totals.Raw = SqlResults.GetValueAsInt("raw", I);
                    Totals.RecordStatus = SqlResults.GetValueAsInt("record_status", I);
                    Totals.Regular = SqlResults.GetValueAsInt("regular", I);
                    Totals.PayRegular = SqlResults.GetValueAsDecimal("pay_regular", I);
                    Totals.PayOvertime = SqlResults.GetValueAsDecimal("pay_overtime", I);
                    Totals.PayOvertime2 = SqlResults.GetValueAsDecimal("pay_overtime2", I);
                    Totals.LastUpdated = SqlResults.GetValueAsDateTime("last_updated", I);
                    Totals.Insert(DbCon,tran);
                }

                // Remove current pay period totals
                SqlDelete = new WtSqlDelete();
                // Pay period totals, including pay rate and type, are replaced by the same
                // first_day range.
                SqlDelete.SetTableName("totals");
                SqlDelete.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("first_day", ">=", m_dtPeriodStart.Date);
                SqlDelete.AddWhereCriteria("first_day", "<=", m_dtPeriodEnd.Date);
                SqlDelete.ExecuteSql(DbCon, tran);

                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("totals");
                SqlSelect.AddSelectColumn("absence_paid");
                SqlSelect.AddSelectColumn("absence_paid_included");
                SqlSelect.AddSelectColumn("absence_unpaid");
                SqlSelect.AddSelectColumn("auto_deduct");
                SqlSelect.AddSelectColumn("ca_plus");
                SqlSelect.AddSelectColumn("days_in_pay_period");
                SqlSelect.AddSelectColumn("days_time");
                SqlSelect.AddSelectColumn("days_worked");
                SqlSelect.AddSelectColumn("emp_key");
                SqlSelect.AddSelectColumn("first_day");
                SqlSelect.AddSelectColumn("last_updated");
                SqlSelect.AddSelectColumn("ot");
                SqlSelect.AddSelectColumn("ot2");
                SqlSelect.AddSelectColumn("ot_calc_method");
                SqlSelect.AddSelectColumn("raw");
                SqlSelect.AddSelectColumn("record_status");
                SqlSelect.AddSelectColumn("regular");
                SqlSelect.AddSelectColumn("total_type");
                SqlSelect.AddSelectColumn("pay_regular");
                SqlSelect.AddSelectColumn("pay_overtime");
                SqlSelect.AddSelectColumn("pay_overtime2");
                SqlSelect.AddSelectColumn("pay_rate");
                SqlSelect.AddSelectColumn("pay_type");

                SqlSelect.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                SqlSelect.AddWhereCriteria("first_day", ">=", m_dtPeriodStart.Date);
                SqlSelect.AddWhereCriteria("first_day", "<=", m_dtPeriodEnd.Date);
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtTotals Totals = new WtTotals();
                    Totals.AddKeyField("emp_key");
                    Totals.AddKeyField("first_day");
                    Totals.AbsencePaid = SqlResults.GetValueAsInt("absence_paid", I);
                    Totals.AbsencePaidIncluded = SqlResults.GetValueAsInt("absence_paid_included", I);
                    Totals.AbsenceUnpaid = SqlResults.GetValueAsInt("absence_unpaid", I);
                    Totals.AutoDeduct = SqlResults.GetValueAsInt("auto_deduct", I);
                    Totals.CaPlus = SqlResults.GetValueAsInt("ca_plus", I);
                    Totals.DaysInPayPeriod = SqlResults.GetValueAsInt("days_in_pay_period", I);
                    Totals.DaysTime = SqlResults.GetValueAsInt("days_time", I);
                    Totals.DaysWorked = SqlResults.GetValueAsInt("days_worked", I);
                    Totals.EmpKey = m_CurrentEmp.EmpKey;
                    Totals.FirstDay = SqlResults.GetValueAsDateTime("first_day", I);
                    Totals.Ot = SqlResults.GetValueAsInt("ot", I);
                    Totals.Ot2 = SqlResults.GetValueAsInt("ot2", I);
                    Totals.OtCalcMethod = SqlResults.GetValueAsInt("ot_calc_method", I);
                    Totals.Raw = SqlResults.GetValueAsInt("raw", I);
                    Totals.RecordStatus = SqlResults.GetValueAsInt("record_status", I);
                    Totals.Regular = SqlResults.GetValueAsInt("regular", I);
                    Totals.TotalType = SqlResults.GetValueAsInt("total_type", I);
                    Totals.LastUpdated = SqlResults.GetValueAsDateTime("last_updated", I);
                    Totals.PayRegular = SqlResults.GetValueAsDecimal("pay_regular", I);
                    Totals.PayOvertime = SqlResults.GetValueAsDecimal("pay_overtime", I);
                    Totals.PayOvertime2 = SqlResults.GetValueAsDecimal("pay_overtime2", I);
                    Totals.PayRate = SqlResults.GetValueAsDecimal("pay_rate", I);
                    Totals.PayType = SqlResults.GetValueAsInt("pay_type", I);
                    Totals.Insert(DbCon, tran);
                }

                // Remove current Absences
                SqlDelete = new WtSqlDelete();
                SqlDelete.SetTableName("absences");
                SqlDelete.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("absence_date", ">=", m_dtPeriodStart.Date);
                SqlDelete.AddWhereCriteria("absence_date", "<=", m_dtPeriodEnd.Date);
                // Only active live absences are deleted, but the temp select below has no status
                // filter, so temp rows of any status are inserted.
                SqlDelete.AddWhereCriteria("record_status", "=", 1);
                SqlDelete.ExecuteSql(DbCon, tran);

                // load From temp
                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("absences");
                SqlSelect.AddSelectColumn("absence_added_by");
                SqlSelect.AddSelectColumn("absence_added_on");
                SqlSelect.AddSelectColumn("absence_code");
                SqlSelect.AddSelectColumn("absence_date");
                SqlSelect.AddSelectColumn("absence_time");
                SqlSelect.AddSelectColumn("absence_removed_by");
                SqlSelect.AddSelectColumn("absence_removed_on");
                SqlSelect.AddSelectColumn("record_status");
                SqlSelect.AddWhereCriteria("emp_key", "=", wtTimecard.m_nTempID);
                SqlSelect.AddWhereCriteria("absence_date", ">=", m_dtPeriodStart.Date);
                SqlSelect.AddWhereCriteria("absence_date", "<=", m_dtPeriodEnd.Date);
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtAbsences Abs = new WtAbsences();
                    Abs.AbsenceAddedBy = SqlResults.GetValueAsInt("absence_added_by", I);
                    Abs.AbsenceAddedOn = SqlResults.GetValueAsDateTime("absence_added_on", I);
                    Abs.AbsenceCode = SqlResults.GetValueAsInt("absence_code", I);
                    Abs.AbsenceDate = SqlResults.GetValueAsDateTime("absence_date", I);
                    Abs.AbsenceTime = SqlResults.GetValueAsInt("absence_time", I);
                    Abs.AbsenceRemovedBy = SqlResults.GetValueAsInt("absence_removed_by", I);
                    Abs.AbsenceRemovedOn = SqlResults.GetValueAsDateTime("absence_removed_on", I);
                    Abs.RecordStatus = SqlResults.GetValueAsInt("record_status", I);
                    Abs.EmpKey = m_CurrentEmp.EmpKey;
                    Abs.Insert(DbCon, tran);
                }

                // Remove current Makeup Time
                SqlDelete = new WtSqlDelete();
                SqlDelete.SetTableName("makeup_timeoff");
                SqlDelete.AddWhereCriteria("mk_emp", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("mk_date", ">=", m_dtPeriodStart.Date);
                SqlDelete.AddWhereCriteria("mk_date", "<=", m_dtPeriodEnd.Date);
                SqlDelete.ExecuteSql(DbCon, tran);

                // load From temp
                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("makeup_timeoff");
                SqlSelect.AddSelectColumn("mk_date");
                SqlSelect.AddSelectColumn("mk_emp");
                SqlSelect.AddSelectColumn("mk_makeup_flag");
                SqlSelect.AddSelectColumn("mk_makeup_hrs");
                SqlSelect.AddSelectColumn("mk_tcdate");
                SqlSelect.AddWhereCriteria("mk_emp", "=", wtTimecard.m_nTempID);
                SqlSelect.AddWhereCriteria("mk_date", ">=", m_dtPeriodStart.Date);
                SqlSelect.AddWhereCriteria("mk_date", "<=", m_dtPeriodEnd.Date);
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtMakeupTimeoff MakeUp = new WtMakeupTimeoff();
                    MakeUp.AddKeyField("mk_date");
                    MakeUp.AddKeyField("mk_emp");
                    MakeUp.MkDate = SqlResults.GetValueAsDateTime("mk_date", I);
                    MakeUp.MkEmp = m_CurrentEmp.EmpKey;
                    MakeUp.MkMakeupFlag = SqlResults.GetValueAsString("mk_makeup_flag", I);
                    MakeUp.MkMakeupHrs = SqlResults.GetValueAsDateTime("mk_makeup_hrs", I);
                    MakeUp.MkTcdate = SqlResults.GetValueAsString("mk_tcdate", I);
                    MakeUp.Insert(DbCon, tran);
                }

                // Remove current Daily Weekly Overtime Data
                SqlDelete = new WtSqlDelete();
                // The overtime report rows are replaced from the rows stored under the temp ID for
                // the same date range.
                SqlDelete.SetTableName("daily_weekly_ovt_rpt");
                SqlDelete.AddWhereCriteria("dw_emp", "=", m_CurrentEmp.EmpKey);
                SqlDelete.AddWhereCriteria("dw_date", ">=", m_dtPeriodStart.Date);
                SqlDelete.AddWhereCriteria("dw_date", "<=", m_dtPeriodEnd.Date);
                SqlDelete.ExecuteSql(DbCon, tran);

                // load From temp
                SqlSelect = new WtSqlSelect();
                SqlSelect.AddFromTable("daily_weekly_ovt_rpt");
                SqlSelect.AddSelectColumn("dw_date");
                SqlSelect.AddSelectColumn("dw_daily_ovt");
                SqlSelect.AddSelectColumn("dw_daily_ovt2");
                SqlSelect.AddSelectColumn("dw_emp");
                SqlSelect.AddSelectColumn("dw_ovt_used");
                SqlSelect.AddSelectColumn("dw_payroll_week");
                SqlSelect.AddSelectColumn("dw_reg_hrs");
                SqlSelect.AddSelectColumn("dw_weekly_ovt");
                SqlSelect.AddSelectColumn("dw_weekly_ovt2");
                SqlSelect.AddWhereCriteria("dw_emp", "=", wtTimecard.m_nTempID);
                SqlSelect.AddWhereCriteria("dw_date", ">=", m_dtPeriodStart.Date);
                SqlSelect.AddWhereCriteria("dw_date", "<=", m_dtPeriodEnd.Date);
                SqlResults = SqlSelect.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlResults.RowCount; I++)
                {
                    WtDailyWeelyOvtRpt WeeklyOvt = new WtDailyWeelyOvtRpt();
                    WeeklyOvt.AddKeyField("dw_date");
                    WeeklyOvt.AddKeyField("dw_emp");
                    WeeklyOvt.DwDate = SqlResults.GetValueAsDateTime("dw_date", I);
                    WeeklyOvt.DwEmp = m_CurrentEmp.EmpKey;
                    WeeklyOvt.DwDailyOvt = SqlResults.GetValueAsInt("dw_daily_ovt", I);
                    WeeklyOvt.DwDailyOvt2 = SqlResults.GetValueAsInt("dw_daily_ovt2", I);
                    WeeklyOvt.DwOvtUsed = SqlResults.GetValueAsString("dw_ovt_used", I);
                    WeeklyOvt.DwPayrollWeek = SqlResults.GetValueAsInt("dw_payroll_week", I);
                    WeeklyOvt.DwRegHrs = SqlResults.GetValueAsInt("dw_reg_hrs", I);
                    WeeklyOvt.DwWeeklyOvt = SqlResults.GetValueAsInt("dw_weekly_ovt", I);
                    WeeklyOvt.DwWeeklyOvt2 = SqlResults.GetValueAsInt("dw_weekly_ovt2", I);
                    WeeklyOvt.Insert(DbCon, tran);
                }

                List<ApprovalResetParam> oParamsList = new List<ApprovalResetParam>();
                // Process any approvals for the current employee.
                WtSqlSelect SqlApprovals = new WtSqlSelect();
                // Active approvals starting within the period are reconsidered, because their
                // weeks may now carry different totals.
                SqlApprovals.AddFromTable("approvals");
                SqlApprovals.AddSelectColumn("approval_id");

                // filter on employee, record status, and in the effected period
                SqlApprovals.AddWhereCriteria("emp_key", "=", m_CurrentEmp.EmpKey);
                SqlApprovals.AddWhereCriteria("record_status", "=", 1);
                SqlApprovals.AddWhereCriteria("approval_start", ">=", m_dtPeriodStart.Date);
                SqlApprovals.AddWhereCriteria("approval_start", "<=", m_dtPeriodEnd.Date);

                WtSqlResults SqlApprovalsResults = SqlApprovals.ExecuteSql(DbCon, tran);

                for (int I = 0; I < SqlApprovalsResults.RowCount; I++)
                {
                    WtApprovals Approve = new WtApprovals();
                    Approve.AddKeyField("approval_id");
                    Approve.ApprovalId = SqlApprovalsResults.GetValueAsInt("approval_id", I);
                    if (Approve.Retrieve(DbCon, tran))
                    {
                        // The clone, with approval_id nulled and the approval fields reset,
                        // becomes a fresh request. It is inserted only when the grid recalculated
                        // during this edit.
                        WtApprovals NewApproval = Approve.Clone();
                        // Must create a new approval request since this record has been changed,
                        // but not approved by both the employee and the manager.

                        NewApproval.NullColumn("approval_id");
                        NewApproval.DataApprovedByEmployee = CyvaVik.Members.MinSqlDateTime;
                        NewApproval.DateApprovedByManager = CyvaVik.Members.MinSqlDateTime;
                        NewApproval.ApprovedManagerId = 0;
                        NewApproval.ApprovalComplete = false;
                        WtTotalsWeek TotalsForWeek = new WtTotalsWeek();
                        TotalsForWeek.AddKeyField("first_day");
                        TotalsForWeek.AddKeyField("emp_key");
                        TotalsForWeek.EmpKey = m_CurrentEmp.EmpKey;
                        // Looks up the live weekly total for the approval's week, as written
                        // earlier in this transaction. When no row is found, MinutesApproved keeps
                        // the cloned value.
                        TotalsForWeek.FirstDay = NewApproval.ApprovalStart;
                        if (TotalsForWeek.Retrieve(DbCon, tran))
                        {
                            // Regular plus both overtime amounts, ca_plus and unpaid absence for
                            // that week.
                            NewApproval.MinutesApproved = TotalsForWeek.Regular + TotalsForWeek.Ot + TotalsForWeek.Ot2 + TotalsForWeek.CaPlus + TotalsForWeek.AbsenceUnpaid;
                        }


                        // Mark the old approval as invalid if this is a forced recalculation.
                        if (wtTimecardRecalculated)
                        {
                            // Happens only after the grid recalculated. The new request is
                            // inserted, and the old approval is set to status 2 with a note
                            // appended to its rejected reason.
                            NewApproval.Insert(DbCon, tran);
                            // Mark the previous approval as invalid.
                            Approve.ClearKeys();
                            Approve.AddKeyField("approval_id");
                            Approve.RecordStatus = 2; // Invalid
                            Approve.RejectedReason = Approve.RejectedReason + " Approval invalidated due to timecard change. " + DateTime.Now.ToString();
                            Approve.Update(DbCon, tran);

                            ApprovalResetParam oOneParam = new ApprovalResetParam();
                            oOneParam.dtChangedDate = DateTime.MinValue; // force email of the original manager as well
                            oOneParam.dtWeekStart = NewApproval.ApprovalStart;
                            oOneParam.iKeyEmp = m_CurrentEmp.EmpKey;
                            // Queued so the emails are sent only after the commit succeeds.
                            oOneParam.iKeyOrig = CyvaVik.Members.LoggedInEmployee;
                            oParamsList.Add(oOneParam);
                        }
                    }
                }
                // Reset inside the transaction path, so the next save replaces approvals only
                // after another recalculation.
                wtTimecardRecalculated = false;

                // After the commit, tran is null and bCommitted is true. A later exception
                // therefore neither rolls back nor makes the method return false.
                tran.Commit();
                tran = null;
                bCommitted = true;
                // Reloads the temp copy from the data just committed, then clears the dirty flag
                // set during the recalculation.
                PopulateData();
                ClearDirty();
                // Email the appropriate managers and affected employees if required
                if(CyvaVik.Members.m_RemoteObject != null)
                {
                    foreach (ApprovalResetParam oParam in oParamsList)
                    {
                        // One notification per replaced approval, and only when the remote object
                        // exists.
                        CyvaVik.Members.m_RemoteObject.DoEmailNotificationOnTimecardApprovalReset(oParam.iKeyOrig, oParam.iKeyEmp, oParam.dtWeekStart, oParam.dtChangedDate);
                    }
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.error, "Exception saving timecards: " + ex.Message);
                MessageBox.Show("Failed to save the timecards: " + ex.Message, "Error");
                // An error after the commit is still reported to the user, but the save counts as
                // done.
                if (!bCommitted)
                {
                    bReply = false;
                }
                if (tran != null)
                {
                    tran.Rollback();
                }
            }
            finally
            {
                // The connection is closed on every path, including the early returns for archived
                // and conflicting periods.
                WtDbConnectionMgr.CloseConnection(DbCon);
            }
            return bReply;
        }

        /// <summary>
        /// Places the pay period total column just right of the grid. Each box lines up with its
        /// row label: Punch, Regular, Absences, Overtime and Overtime 2. The heading sits directly
        /// above the Punch label.
        /// </summary>
        private void Timecard_ResizeEnd(object sender, System.EventArgs e)
        {
            int nLeft = wtTimecard.Width + wtTimecard.Location.X;
            lblPPTotal.Location = new System.Drawing.Point(nLeft, textBox14.Location.Y - lblPPTotal.Size.Height);
            tbPPTotalPunch.Location = new System.Drawing.Point(nLeft, textBox14.Location.Y);
            tbPPTotalRegular.Location = new System.Drawing.Point(nLeft, textBox29.Location.Y);
            tbPPTotalAbsences.Location = new System.Drawing.Point(nLeft, textBox15.Location.Y);
            tbPPTotalOT.Location = new System.Drawing.Point(nLeft, textBox31.Location.Y);
            tbPPTotalOT2.Location = new System.Drawing.Point(nLeft, textBox33.Location.Y);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which holds the two tooltips.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Timecard));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolNext = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolAbsences = new System.Windows.Forms.ToolStripButton();
            this.toolAdjustments = new System.Windows.Forms.ToolStripButton();
            this.toolHistory = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolOvertime = new System.Windows.Forms.ToolStripButton();
            this.toolSchedule = new System.Windows.Forms.ToolStripButton();
            this.toolMakeup = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolPrint = new System.Windows.Forms.ToolStripSplitButton();
            this.btnDone = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tbGroup = new System.Windows.Forms.TextBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.tbBadge = new System.Windows.Forms.TextBox();
            this.lblBadge = new System.Windows.Forms.Label();
            this.textBox24 = new System.Windows.Forms.TextBox();
            this.gbSeperator = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.textBox14 = new System.Windows.Forms.TextBox();
            this.textBox15 = new System.Windows.Forms.TextBox();
            this.textBox29 = new System.Windows.Forms.TextBox();
            this.textBox30 = new System.Windows.Forms.TextBox();
            this.textBox31 = new System.Windows.Forms.TextBox();
            this.textBox32 = new System.Windows.Forms.TextBox();
            this.textBox33 = new System.Windows.Forms.TextBox();
            this.tbPPTotalAbsences = new System.Windows.Forms.TextBox();
            this.tbPPTotalPunch = new System.Windows.Forms.TextBox();
            this.tbPPTotalRegular = new System.Windows.Forms.TextBox();
            this.tbPPTotalOT = new System.Windows.Forms.TextBox();
            this.tbPPTotalOT2 = new System.Windows.Forms.TextBox();
            this.lblPPTotal = new System.Windows.Forms.Label();
            this.dtPayPeriod = new System.Windows.Forms.DateTimePicker();
            this.tbPayPeriod = new System.Windows.Forms.TextBox();
            this.btnNextPayPeriod = new System.Windows.Forms.Button();
            this.btnPreviousPayPeriod = new System.Windows.Forms.Button();
            this.btnRecalc = new System.Windows.Forms.Button();
            this.cbAutoCalc = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnNextDay = new System.Windows.Forms.Button();
            this.btnApprove = new System.Windows.Forms.Button();
            this.toolTipPPTotals = new System.Windows.Forms.ToolTip(this.components);
            this.wtTimecard = new Pelmevia.NorlaNor.WtTimecard();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolPrevious,
            this.toolNext,
            this.toolStripSeparator1,
            this.toolAbsences,
            this.toolAdjustments,
            this.toolHistory,
            this.toolStripSeparator2,
            this.toolOvertime,
            this.toolSchedule,
            this.toolMakeup,
            this.toolStripSeparator3,
            this.toolPrint});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(847, 54);
            this.toolStrip.TabIndex = 6;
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
            this.toolPrevious.ToolTipText = "Click Previous to view the timecard for the previous employee in the list.";
            this.toolPrevious.Click += new System.EventHandler(this.toolPrevious_Click);
            // 
            // toolNext
            // 
            this.toolNext.Image = ((System.Drawing.Image)(resources.GetObject("toolNext.Image")));
            this.toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNext.Name = "toolNext";
            this.toolNext.Size = new System.Drawing.Size(57, 51);
            this.toolNext.Text = "**&Next";
            this.toolNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolNext.ToolTipText = "Click Next to view the timecard for the next employee in the list or select the e" +
                "mployee from the list.";
            this.toolNext.ButtonClick += new System.EventHandler(this.toolNext_ButtonClick);
            this.toolNext.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolNextPick_DropDownItemClicked);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 54);
            // 
            // toolAbsences
            // 
            this.toolAbsences.Image = ((System.Drawing.Image)(resources.GetObject("toolAbsences.Image")));
            this.toolAbsences.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAbsences.Name = "toolAbsences";
            this.toolAbsences.Size = new System.Drawing.Size(71, 51);
            this.toolAbsences.Text = "**&Absences";
            this.toolAbsences.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAbsences.ToolTipText = "Click to view and edit absence time for this pay period.";
            this.toolAbsences.Click += new System.EventHandler(this.toolAbsences_Click);
            // 
            // toolAdjustments
            // 
            this.toolAdjustments.Image = ((System.Drawing.Image)(resources.GetObject("toolAdjustments.Image")));
            this.toolAdjustments.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAdjustments.Name = "toolAdjustments";
            this.toolAdjustments.Size = new System.Drawing.Size(88, 51);
            this.toolAdjustments.Text = "**Ad&justments";
            this.toolAdjustments.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAdjustments.ToolTipText = "Click to view the adjustments to this timecard that were made by the software ba" +
                "sed on the group rules. ";
            this.toolAdjustments.Click += new System.EventHandler(this.toolAdjustments_Click);
            // 
            // toolHistory
            // 
            this.toolHistory.Image = ((System.Drawing.Image)(resources.GetObject("toolHistory.Image")));
            this.toolHistory.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolHistory.Name = "toolHistory";
            this.toolHistory.Size = new System.Drawing.Size(59, 51);
            this.toolHistory.Text = "**Histor&y";
            this.toolHistory.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolHistory.ToolTipText = "Click to view the manual changes made to this timecard in this window.";
            this.toolHistory.Click += new System.EventHandler(this.toolHistory_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 54);
            // 
            // toolOvertime
            // 
            this.toolOvertime.Image = ((System.Drawing.Image)(resources.GetObject("toolOvertime.Image")));
            this.toolOvertime.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolOvertime.Name = "toolOvertime";
            this.toolOvertime.Size = new System.Drawing.Size(70, 51);
            this.toolOvertime.Text = "**O&vertime";
            this.toolOvertime.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolOvertime.ToolTipText = "Click to override the overtime settings for this employee for this pay period.";
            this.toolOvertime.Click += new System.EventHandler(this.toolOvertime_Click);
            // 
            // toolSchedule
            // 
            this.toolSchedule.Image = ((System.Drawing.Image)(resources.GetObject("toolSchedule.Image")));
            this.toolSchedule.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSchedule.Name = "toolSchedule";
            this.toolSchedule.Size = new System.Drawing.Size(69, 51);
            this.toolSchedule.Text = "**Sc&hedule";
            this.toolSchedule.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolSchedule.ToolTipText = "Click to change the In and Out schedule for this employee for this pay period.";
            this.toolSchedule.Click += new System.EventHandler(this.toolSchedule_Click);
            // 
            // toolMakeup
            // 
            this.toolMakeup.Image = ((System.Drawing.Image)(resources.GetObject("toolMakeup.Image")));
            this.toolMakeup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolMakeup.Name = "toolMakeup";
            this.toolMakeup.Size = new System.Drawing.Size(94, 51);
            this.toolMakeup.Text = "**&Makeup Time";
            this.toolMakeup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolMakeup.ToolTipText = "Click to schedule makeup time for each week in this pay period.";
            this.toolMakeup.Click += new System.EventHandler(this.toolMakeup_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 54);
            // 
            // toolPrint
            // 
            this.toolPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolPrint.Image")));
            this.toolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrint.Name = "toolPrint";
            // Never in the overflow: under Mono a click on a drop-down there closes the overflow without showing its choices.
            this.toolPrint.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolPrint.Size = new System.Drawing.Size(58, 51);
            this.toolPrint.Text = "**Prin&t";
            this.toolPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolPrint.ToolTipText = "Click to print this timecard.";
            this.toolPrint.ButtonClick += new System.EventHandler(this.toolPrint_Click);
            this.toolPrint.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolPrint_DropDownItemClicked);
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.Location = new System.Drawing.Point(762, 546);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 5;
            this.btnDone.Text = "**&Done";
            this.toolTip1.SetToolTip(this.btnDone, "Close the Timecard. If the data needs to be saved you will be given a choice to" +
                    " save.");
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(8, 547);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 6;
            this.btnHelp.Text = "**&Help (F1)";
            this.toolTip1.SetToolTip(this.btnHelp, "Open the help for this form.");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // tbGroup
            // 
            this.tbGroup.Location = new System.Drawing.Point(287, 68);
            this.tbGroup.Name = "tbGroup";
            this.tbGroup.ReadOnly = true;
            this.tbGroup.Size = new System.Drawing.Size(180, 20);
            this.tbGroup.TabIndex = 11;
            this.tbGroup.TabStop = false;
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.Location = new System.Drawing.Point(237, 72);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(47, 13);
            this.lblGroup.TabIndex = 10;
            this.lblGroup.Text = "**Group:";
            // 
            // tbBadge
            // 
            this.tbBadge.Location = new System.Drawing.Point(94, 68);
            this.tbBadge.Name = "tbBadge";
            this.tbBadge.ReadOnly = true;
            this.tbBadge.Size = new System.Drawing.Size(137, 20);
            this.tbBadge.TabIndex = 7;
            this.tbBadge.TabStop = false;
            // 
            // lblBadge
            // 
            this.lblBadge.AutoSize = true;
            this.lblBadge.Location = new System.Drawing.Point(3, 72);
            this.lblBadge.Name = "lblBadge";
            this.lblBadge.Size = new System.Drawing.Size(89, 13);
            this.lblBadge.TabIndex = 6;
            this.lblBadge.Text = "**Badge Number:";
            // 
            // textBox24
            // 
            this.textBox24.Font = new System.Drawing.Font("Courier New", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox24.Location = new System.Drawing.Point(1159, 211);
            this.textBox24.Name = "textBox24";
            this.textBox24.Size = new System.Drawing.Size(46, 18);
            this.textBox24.TabIndex = 30;
            this.textBox24.Text = "8:24am";
            // 
            // gbSeperator
            // 
            this.gbSeperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSeperator.Location = new System.Drawing.Point(1, 539);
            this.gbSeperator.Name = "gbSeperator";
            this.gbSeperator.Size = new System.Drawing.Size(845, 4);
            this.gbSeperator.TabIndex = 65;
            this.gbSeperator.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.Location = new System.Drawing.Point(681, 546);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "**&Save";
            this.toolTip1.SetToolTip(this.btnSave, "Save changes to the timecard. ");
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // textBox14
            // 
            this.textBox14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox14.BackColor = System.Drawing.Color.DarkGray;
            this.textBox14.Location = new System.Drawing.Point(-3, 347);
            this.textBox14.Name = "textBox14";
            this.textBox14.ReadOnly = true;
            this.textBox14.Size = new System.Drawing.Size(62, 20);
            this.textBox14.TabIndex = 85;
            this.textBox14.TabStop = false;
            this.textBox14.Text = "Punch";
            // 
            // textBox15
            // 
            this.textBox15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox15.BackColor = System.Drawing.Color.DarkGray;
            this.textBox15.Location = new System.Drawing.Point(-3, 366);
            this.textBox15.Name = "textBox15";
            this.textBox15.ReadOnly = true;
            this.textBox15.Size = new System.Drawing.Size(62, 20);
            this.textBox15.TabIndex = 86;
            this.textBox15.TabStop = false;
            this.textBox15.Text = "Absences";
            // 
            // textBox29
            // 
            this.textBox29.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox29.BackColor = System.Drawing.Color.DarkGray;
            this.textBox29.Location = new System.Drawing.Point(-3, 385);
            this.textBox29.Name = "textBox29";
            this.textBox29.ReadOnly = true;
            this.textBox29.Size = new System.Drawing.Size(62, 20);
            this.textBox29.TabIndex = 87;
            this.textBox29.TabStop = false;
            this.textBox29.Text = "Regular";
            // 
            // textBox30
            // 
            this.textBox30.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox30.BackColor = System.Drawing.Color.DarkGray;
            this.textBox30.Location = new System.Drawing.Point(-3, 404);
            this.textBox30.Name = "textBox30";
            this.textBox30.ReadOnly = true;
            this.textBox30.Size = new System.Drawing.Size(62, 20);
            this.textBox30.TabIndex = 88;
            this.textBox30.TabStop = false;
            this.textBox30.Text = "OT After";
            // 
            // textBox31
            // 
            this.textBox31.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox31.BackColor = System.Drawing.Color.DarkGray;
            this.textBox31.Location = new System.Drawing.Point(-3, 423);
            this.textBox31.Name = "textBox31";
            this.textBox31.ReadOnly = true;
            this.textBox31.Size = new System.Drawing.Size(62, 20);
            this.textBox31.TabIndex = 89;
            this.textBox31.TabStop = false;
            this.textBox31.Text = "Overtime";
            // 
            // textBox32
            // 
            this.textBox32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox32.BackColor = System.Drawing.Color.DarkGray;
            this.textBox32.Location = new System.Drawing.Point(-3, 442);
            this.textBox32.Name = "textBox32";
            this.textBox32.ReadOnly = true;
            this.textBox32.Size = new System.Drawing.Size(62, 20);
            this.textBox32.TabIndex = 90;
            this.textBox32.TabStop = false;
            this.textBox32.Text = "OT2 After";
            // 
            // textBox33
            // 
            this.textBox33.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox33.BackColor = System.Drawing.Color.DarkGray;
            this.textBox33.Location = new System.Drawing.Point(-3, 461);
            this.textBox33.Name = "textBox33";
            this.textBox33.ReadOnly = true;
            this.textBox33.Size = new System.Drawing.Size(62, 20);
            this.textBox33.TabIndex = 91;
            this.textBox33.TabStop = false;
            this.textBox33.Text = "Overtime 2";
            // 
            // tbPPTotalAbsences
            // 
            this.tbPPTotalAbsences.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tbPPTotalAbsences.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPPTotalAbsences.Location = new System.Drawing.Point(797, 366);
            this.tbPPTotalAbsences.Name = "tbPPTotalAbsences";
            this.tbPPTotalAbsences.ReadOnly = true;
            this.tbPPTotalAbsences.Size = new System.Drawing.Size(50, 20);
            this.tbPPTotalAbsences.TabIndex = 108;
            this.tbPPTotalAbsences.TabStop = false;
            this.toolTipPPTotals.SetToolTip(this.tbPPTotalAbsences, "Total paid absence time for the pay period.");
            // 
            // tbPPTotalPunch
            // 
            this.tbPPTotalPunch.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tbPPTotalPunch.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPPTotalPunch.Location = new System.Drawing.Point(797, 347);
            this.tbPPTotalPunch.Name = "tbPPTotalPunch";
            this.tbPPTotalPunch.ReadOnly = true;
            this.tbPPTotalPunch.Size = new System.Drawing.Size(50, 20);
            this.tbPPTotalPunch.TabIndex = 107;
            this.tbPPTotalPunch.TabStop = false;
            this.toolTipPPTotals.SetToolTip(this.tbPPTotalPunch, "Total time after the group rules for the entire pay period.");
            // 
            // tbPPTotalRegular
            // 
            this.tbPPTotalRegular.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tbPPTotalRegular.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPPTotalRegular.Location = new System.Drawing.Point(797, 385);
            this.tbPPTotalRegular.Name = "tbPPTotalRegular";
            this.tbPPTotalRegular.ReadOnly = true;
            this.tbPPTotalRegular.Size = new System.Drawing.Size(50, 20);
            this.tbPPTotalRegular.TabIndex = 109;
            this.tbPPTotalRegular.TabStop = false;
            this.toolTipPPTotals.SetToolTip(this.tbPPTotalRegular, "Total time that will be paid at the regular rate for this pay period.");
            // 
            // tbPPTotalOT
            // 
            this.tbPPTotalOT.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tbPPTotalOT.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPPTotalOT.Location = new System.Drawing.Point(797, 423);
            this.tbPPTotalOT.Name = "tbPPTotalOT";
            this.tbPPTotalOT.ReadOnly = true;
            this.tbPPTotalOT.Size = new System.Drawing.Size(50, 20);
            this.tbPPTotalOT.TabIndex = 111;
            this.tbPPTotalOT.TabStop = false;
            this.toolTipPPTotals.SetToolTip(this.tbPPTotalOT, "Total time that will be paid at the overtime rate for the pay period.");
            // 
            // tbPPTotalOT2
            // 
            this.tbPPTotalOT2.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.tbPPTotalOT2.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbPPTotalOT2.Location = new System.Drawing.Point(797, 461);
            this.tbPPTotalOT2.Name = "tbPPTotalOT2";
            this.tbPPTotalOT2.ReadOnly = true;
            this.tbPPTotalOT2.Size = new System.Drawing.Size(50, 20);
            this.tbPPTotalOT2.TabIndex = 113;
            this.tbPPTotalOT2.TabStop = false;
            this.toolTipPPTotals.SetToolTip(this.tbPPTotalOT2, "Total time that will be paid at the overtime 2 rate for the pay period.");
            // 
            // lblPPTotal
            // 
            this.lblPPTotal.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblPPTotal.Location = new System.Drawing.Point(797, 300);
            this.lblPPTotal.Name = "lblPPTotal";
            this.lblPPTotal.Size = new System.Drawing.Size(48, 47);
            this.lblPPTotal.TabIndex = 107;
            this.lblPPTotal.Text = "Pay Period Total";
            this.lblPPTotal.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dtPayPeriod
            // 
            this.dtPayPeriod.Location = new System.Drawing.Point(416, 93);
            this.dtPayPeriod.Name = "dtPayPeriod";
            this.dtPayPeriod.Size = new System.Drawing.Size(20, 20);
            this.dtPayPeriod.TabIndex = 2;
            this.toolTip1.SetToolTip(this.dtPayPeriod, "Select the pay period from a calendar. Selecting any day in a pay period will op" +
                    "en the timecard for that period.");
            this.dtPayPeriod.CloseUp += new System.EventHandler(this.dtPayPeriod_CloseUp);
            this.dtPayPeriod.ValueChanged += new System.EventHandler(this.dtPayPeriod_ValueChanged);
            // 
            // tbPayPeriod
            // 
            this.tbPayPeriod.Location = new System.Drawing.Point(89, 93);
            this.tbPayPeriod.Name = "tbPayPeriod";
            this.tbPayPeriod.ReadOnly = true;
            this.tbPayPeriod.Size = new System.Drawing.Size(328, 20);
            this.tbPayPeriod.TabIndex = 116;
            this.tbPayPeriod.TabStop = false;
            // 
            // btnNextPayPeriod
            // 
            this.btnNextPayPeriod.Location = new System.Drawing.Point(435, 92);
            this.btnNextPayPeriod.Name = "btnNextPayPeriod";
            this.btnNextPayPeriod.Size = new System.Drawing.Size(32, 22);
            this.btnNextPayPeriod.TabIndex = 3;
            this.btnNextPayPeriod.Text = ">>";
            this.toolTip1.SetToolTip(this.btnNextPayPeriod, "Show the next pay period.");
            this.btnNextPayPeriod.UseVisualStyleBackColor = true;
            this.btnNextPayPeriod.Click += new System.EventHandler(this.btnNextPayPeriod_Click);
            // 
            // btnPreviousPayPeriod
            // 
            this.btnPreviousPayPeriod.Location = new System.Drawing.Point(58, 92);
            this.btnPreviousPayPeriod.Name = "btnPreviousPayPeriod";
            this.btnPreviousPayPeriod.Size = new System.Drawing.Size(32, 22);
            this.btnPreviousPayPeriod.TabIndex = 1;
            this.btnPreviousPayPeriod.Text = "<<";
            this.toolTip1.SetToolTip(this.btnPreviousPayPeriod, "Show the previous pay period.");
            this.btnPreviousPayPeriod.UseVisualStyleBackColor = true;
            this.btnPreviousPayPeriod.Click += new System.EventHandler(this.btnPreviousPayPeriod_Click);
            // 
            // btnRecalc
            // 
            this.btnRecalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRecalc.Location = new System.Drawing.Point(114, 514);
            this.btnRecalc.Name = "btnRecalc";
            this.btnRecalc.Size = new System.Drawing.Size(106, 23);
            this.btnRecalc.TabIndex = 8;
            this.btnRecalc.Text = "**&Recalculate Now";
            this.toolTip1.SetToolTip(this.btnRecalc, "Recalculate this timecard.");
            this.btnRecalc.UseVisualStyleBackColor = true;
            this.btnRecalc.Click += new System.EventHandler(this.btnRecalc_Click);
            // 
            // cbAutoCalc
            // 
            this.cbAutoCalc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbAutoCalc.AutoSize = true;
            this.cbAutoCalc.Location = new System.Drawing.Point(13, 518);
            this.cbAutoCalc.Name = "cbAutoCalc";
            this.cbAutoCalc.Size = new System.Drawing.Size(95, 17);
            this.cbAutoCalc.TabIndex = 7;
            this.cbAutoCalc.Text = "Auto Calculate";
            this.toolTip1.SetToolTip(this.cbAutoCalc, "When checked, each change to the timecard in this window will recalculate the tot" +
                    "als and display the results.");
            this.cbAutoCalc.UseVisualStyleBackColor = true;
            this.cbAutoCalc.CheckedChanged += new System.EventHandler(this.cbAutoCalc_CheckedChanged);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 700;
            this.toolTip1.IsBalloon = true;
            // 
            // btnNextDay
            // 
            this.btnNextDay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnNextDay.Location = new System.Drawing.Point(237, 514);
            this.btnNextDay.Name = "btnNextDay";
            this.btnNextDay.Size = new System.Drawing.Size(106, 23);
            this.btnNextDay.TabIndex = 298;
            this.btnNextDay.Text = "**&Next Day";
            this.toolTip1.SetToolTip(this.btnNextDay, "Set the selected punch to the next day\'s date. The resulting punch will look as" +
                    " if it was pulled into this day from the next day.");
            this.btnNextDay.UseVisualStyleBackColor = true;
            this.btnNextDay.Click += new System.EventHandler(this.btnNextDay_Click);
            // 
            // btnApprove
            // 
            this.btnApprove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnApprove.Location = new System.Drawing.Point(361, 514);
            this.btnApprove.Name = "btnApprove";
            this.btnApprove.Size = new System.Drawing.Size(106, 23);
            this.btnApprove.TabIndex = 299;
            this.btnApprove.Text = "Appr&ove";
            this.toolTip1.SetToolTip(this.btnApprove, "Approve the timecards for this pay period.");
            this.btnApprove.UseVisualStyleBackColor = true;
            this.btnApprove.Click += new System.EventHandler(this.btnApprove_Click);
            // 
            // toolTipPPTotals
            // 
            this.toolTipPPTotals.AutomaticDelay = 700;
            this.toolTipPPTotals.IsBalloon = true;
            this.toolTipPPTotals.ToolTipTitle = "Pay Period Totals";
            // 
            // wtTimecard
            // 
            this.wtTimecard.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wtTimecard.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.wtTimecard.Location = new System.Drawing.Point(59, 116);
            this.wtTimecard.Margin = new System.Windows.Forms.Padding(0);
            this.wtTimecard.Name = "wtTimecard";
            this.wtTimecard.Recalculate = false;
            this.wtTimecard.Size = new System.Drawing.Size(739, 365);
            this.wtTimecard.TabIndex = 0;
            this.wtTimecard.UpdateTotals += new Pelmevia.NorlaNor.WtTimecard.UpdateTotalsHandler(this.UpdatePayPeriodtotals);
            this.wtTimecard.NeedsRecalc += new Pelmevia.NorlaNor.WtTimecard.NeedsRecalcHandler(this.wtTimecard_NeedsRecalc);
            this.wtTimecard.NextDayUpdate += new Pelmevia.NorlaNor.WtTimecard.NextDayHandler(this.wtTimecard_NextDayUpdate);
            this.wtTimecard.HistoryChanged += new Pelmevia.NorlaNor.WtTimecard.HistoryChangeHandler(this.wtTimecard_HistoryChanged);
            this.wtTimecard.Recalculating += new Pelmevia.NorlaNor.WtTimecard.RecalculateingHandler(this.wtTimecard_Recalculating);
            // 
            // Timecard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(847, 573);
            this.Controls.Add(this.wtTimecard);
            this.Controls.Add(this.lblPPTotal);
            this.Controls.Add(this.tbPPTotalOT2);
            this.Controls.Add(this.tbPPTotalOT);
            this.Controls.Add(this.tbPPTotalRegular);
            this.Controls.Add(this.tbPPTotalAbsences);
            this.Controls.Add(this.tbPPTotalPunch);
            this.Controls.Add(this.btnApprove);
            this.Controls.Add(this.btnNextDay);
            this.Controls.Add(this.cbAutoCalc);
            this.Controls.Add(this.btnRecalc);
            this.Controls.Add(this.btnPreviousPayPeriod);
            this.Controls.Add(this.btnNextPayPeriod);
            this.Controls.Add(this.tbPayPeriod);
            this.Controls.Add(this.dtPayPeriod);
            this.Controls.Add(this.textBox33);
            this.Controls.Add(this.textBox32);
            this.Controls.Add(this.textBox31);
            this.Controls.Add(this.textBox30);
            this.Controls.Add(this.textBox29);
            this.Controls.Add(this.textBox15);
            this.Controls.Add(this.textBox14);
            this.Controls.Add(this.tbGroup);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.gbSeperator);
            this.Controls.Add(this.tbBadge);
            this.Controls.Add(this.lblBadge);
            this.Controls.Add(this.textBox24);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.toolStrip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(488, 455);
            this.Name = "Timecard";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Timecard - (Employee Name) Employee ID";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Timecard_FormClosing);
            this.Load += new System.EventHandler(this.Timecard_Load);
            this.ResizeEnd += new System.EventHandler(this.Timecard_ResizeEnd);
            this.Resize += new System.EventHandler(this.Timecard_Resize);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
