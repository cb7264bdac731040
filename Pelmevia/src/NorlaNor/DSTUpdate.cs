/*
 * Lets the user pick a time zone that has employees and a daylight saving start or end moment,
 * then lists the active employees who were clocked in at that moment and writes a raw clock
 * adjustment to each listed employee's timecard. Loading the form fills the group filter and the
 * zone list, then derives this year's DST dates and adjustments for the selected zone. Changing
 * the zone, the DST date or time, the start/end choice or the group filter reruns LoadGridEx.
 * LoadGridEx queries the employees, restores saved grid settings and pre-checks rows whose
 * timecard already holds a nonzero adjustment. Apply Changes writes the entered adjustment for
 * checked rows and 0 for unchecked rows. It then recalculates the timecards for each employee's
 * week.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.Resources;
using Pelmevia.NorlaNor.Rules;
using static Pelmevia.Utility.WaspMembers;
using Pelmevia.WtListGridHelper;

using Janus.Windows.UI.Dock;

using TimeZoneInformation = Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation;

namespace Pelmevia.NorlaNor
{
    public partial class DSTUpdate : Form
    {
        private int m_iHelp = 0;

        /// <summary>
        /// Enables the apply button to mark pending changes; ClearDirty below disables it again.
        /// </summary>
        private void SetDirty()
        {
            btnSave.Enabled = true;
        }

        private void ClearDirty()
        {
            btnSave.Enabled = false;
        }

        public DSTUpdate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the loaders in a fixed order inside Suspend/ResumeLayout; any exception is logged
        /// and the form still opens with whatever was loaded.
        /// </summary>
        private void DSTUpdate_Load(object sender, EventArgs e)
        {
            try
            {
                this.Icon = WtIcons.App;
                this.SuspendLayout();
                CenterToParent();

                LoadGroups();
                // Setting the combo's initial selection raises cbTimeZone_SelectedIndexChanged,
                // which reloads dates, groups and the grid, so the grid already has columns when
                // LoadGridColumns configures them.
                LoadTimezones();
                LoadDSTBeginEnd();
                LoadGridColumns();
                OnUIChanged();
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in DSTUpdate_Load " + ex.Message);
            }
            finally
            {
                this.ResumeLayout();
            }

            m_iHelp = 0;
            WaspLogger.Log(WtLogLevel.dbg, "Applying DST Loaded");
        }

        /// <summary>
        /// Group filter dialog; the ids of the values in its ListSelected dictionary restrict both
        /// the employee query and the timecard-date cache, and LoadGroups resets it whenever the
        /// zone changes.
        /// </summary>
        WtMultiPick m_GroupPick = new WtMultiPick();

        /// <summary>
        /// Fills the start and end controls from the selected zone's DST rule for the current year
        /// and picks the end mode when the server date is already past the end date.
        /// </summary>
        private void LoadDSTBeginEnd()
        {
            try
            {
                DateTime dtBegin = DateTime.MinValue;
                DateTime dtEnd = DateTime.MinValue;

                GetDST(ref dtBegin, ref dtEnd);

                TimeZoneInformation zone = new TimeZoneInformation();
                GetSelectedTimeZoneInformation(ref zone);

                // Assigning these values and texts raises their change handlers, each of which
                // reloads the grid.
                dtDST_Begin.Value = dtBegin.Date;
                dtDST_End.Value = dtEnd.Date;

                dtDST_Time_Begin.Text = dtBegin.ToShortTimeString();
                dtDST_Time_End.Text = dtEnd.ToShortTimeString();

                // The start box shows the zone's DaylightBias and the end box its negation, so a
                // bias of -60 minutes gives "-60" and "60".
                dtDST_ClockAdjust_Begin.Text = zone.DaylightBias.TotalMinutes.ToString();
                dtDST_ClockAdjust_End.Text = (-zone.DaylightBias.TotalMinutes).ToString();

                DateTime dtServerTime = CyvaVik.Members.m_RemoteObject.GetServerTime();

                // Checking the end option raises radioButton2_CheckedChanged, which clears the
                // start option, reloads the grid and swaps the enabled group boxes.
                if(dtServerTime > dtEnd.Date)
                {
                    radioButton2.Checked = true;
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in LoadDSTBeginEnd " + ex.Message);
            }
        }

        /// <summary>
        /// Fills both the selected and the available lists from separate calls for the same zone
        /// key, so after a zone change every group of that zone starts out selected.
        /// </summary>
        private void LoadGroups()
        {
            try
            {
                TimeZoneInformation zone = new TimeZoneInformation();
                GetSelectedTimeZoneInformation(ref zone);

                m_GroupPick.ListSelected = DaylightSavingTimeRules.GetGroupsForTimeZone(zone.Key);
                m_GroupPick.ListAvailable = DaylightSavingTimeRules.GetGroupsForTimeZone(zone.Key);
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in LoadGroups " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a display-name item for each zone that has employees and selects the local
        /// machine's zone, else the database server's zone, else the first item.
        /// </summary>
        private void LoadTimezones()
        {
            try
            {
                IDictionary<string, TimeZoneInformation> dicZones = DaylightSavingTimeRules.GetTimeZonesWithEmployees();

                Pelmevia.Utility.TimeZoneInfo.GetLocalTimeZone();
                string sLocalTimeZoneKey = Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey;
                string sDbTimeZoneKey = CyvaVik.Members.m_RemoteObject.GetServerTimeZone();

                int nDbTimeZone = -1;
                int nLocalMachineTimeZone = -1;
                int nId = 0;
                // nId counts items as they are added, so each item's Id equals its combo index and
                // can be assigned straight to SelectedIndex below.
                foreach (TimeZoneInformation itm in dicZones.Values)
                {
                    WtDualObject obj = new WtDualObject();
                    obj.Name = Utility.TimeZoneInfo.GetTimeZoneDisplayName(itm.Key);
                    obj.Id = nId;

                    if(itm.Key == sDbTimeZoneKey)
                    {
                        nDbTimeZone = nId;
                    }

                    if(itm.Key == sLocalTimeZoneKey)
                    {
                        nLocalMachineTimeZone = nId;
                    }

                    cbTimeZone.Items.Add((object)obj);
                    nId++;
                }

                // With an empty list no selection is made, so the selection-changed handler never
                // runs and the grid stays empty.
                if(cbTimeZone.Items.Count > 0)
                {
                    if(nLocalMachineTimeZone > -1)
                    {
                        cbTimeZone.SelectedIndex = nLocalMachineTimeZone;
                    }
                    else if(nDbTimeZone > -1)
                    {
                        cbTimeZone.SelectedIndex = nDbTimeZone;
                    }
                    else
                    {
                        cbTimeZone.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in LoadTimezones " + ex.Message);
            }
        }

        /// <summary>
        /// Configures the grid after its first load: column 1 becomes the check-box selector read
        /// by the save and check-count handlers, columns 2 to 7 become read-only, the employee key
        /// column is hidden and rows sort by last name ascending.
        /// </summary>
        private void LoadGridColumns()
        {
            try
            {
                this.gridEX.AllowGroupingMenu = false;
                this.gridEX.AllowShowHide = false;

                this.gridEX.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

                this.gridEX.RootTable.Columns[1].ActAsSelector = true;
                this.gridEX.RootTable.Columns[1].ColumnType = Janus.Windows.GridEX.ColumnType.CheckBox;
                this.gridEX.RootTable.Columns[1].Width = 30;
                this.gridEX.RootTable.Columns[1].EditType = Janus.Windows.GridEX.EditType.CheckBox;

                this.gridEX.RootTable.Columns[2].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[3].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[4].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[5].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[6].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[7].EditType = Janus.Windows.GridEX.EditType.NoEdit;

                this.gridEX.RootTable.Columns["emp_key"].Visible = false;

                this.gridEX.RootTable.SortKeys.Clear();
                Janus.Windows.GridEX.GridEXColumn column = this.gridEX.RootTable.Columns["emp_lname"];
                Janus.Windows.GridEX.GridEXSortKey key = new Janus.Windows.GridEX.GridEXSortKey(column, Janus.Windows.GridEX.SortOrder.Ascending);
                this.gridEX.RootTable.SortKeys.Add(key);
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in LoadGridColumns " + ex.Message);
            }
        }

        /// <summary>
        /// Pre-checks each record row whose employee's timecard at the cached earliest timecard
        /// date already carries a nonzero raw adjustment, so previously applied changes show as
        /// checked.
        /// </summary>
        private void SyncDSTStateToGrid()
        {
            try
            {
                this.SuspendLayout();
                this.Cursor = Cursors.WaitCursor;
                // DoEvents lets the wait cursor appear before the row loop runs.
                Application.DoEvents();

                Janus.Windows.GridEX.GridEXRow[] rows = gridEX.GetRows();
                Dictionary<int, DateTime> dicMinTcDateCache = GetMinTcDateEmpCache();

                for (int i = 0; i < rows.Length; i++)
                {
                    Janus.Windows.GridEX.GridEXRow row = rows[i];

                    if (row.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        int empKey = (int)row.Cells[0].Value;
                        // Throws KeyNotFoundException if the cache lacks this employee; the catch
                        // below logs it and the remaining rows stay unchecked.
                        DateTime tc_date = dicMinTcDateCache[empKey];

                        if (DaylightSavingTimeRules.GetTcRawAdjust(empKey, tc_date) != 0)
                        {
                            row.IsChecked = true;
                        }
                    }
                }
                gridEX.Refresh();
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in btnSave_Click " + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Repeats part of LoadGridColumns after each reload, restoring the selector column and
        /// read-only columns 2 to 5 that loading new results or restoring saved settings may reset.
        /// </summary>
        private void RefreshGridUILayout()
        {
            try
            {
                this.gridEX.AllowGroupingMenu = false;
                this.gridEX.AllowShowHide = false;

                this.gridEX.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;

                this.gridEX.RootTable.Columns[1].ActAsSelector = true;
                this.gridEX.RootTable.Columns[1].ColumnType = Janus.Windows.GridEX.ColumnType.CheckBox;
                this.gridEX.RootTable.Columns[1].Width = 30;
                this.gridEX.RootTable.Columns[1].EditType = Janus.Windows.GridEX.EditType.CheckBox;

                this.gridEX.RootTable.Columns[2].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[3].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[4].EditType = Janus.Windows.GridEX.EditType.NoEdit;
                this.gridEX.RootTable.Columns[5].EditType = Janus.Windows.GridEX.EditType.NoEdit;
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in RefreshGridUILayout " + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the grid: gets the employees clocked in at the chosen DST moment, selects their
        /// active rows joined to department and group names, loads them, restores the user's saved
        /// layout, relabels headers, reapplies column settings and pre-checks rows.
        /// </summary>
        private void LoadGridEx()
        {
            try
            {
                this.SuspendLayout();

                ArrayList arlEmps = GetDSTEmployees();

                WtSqlSelect sql = new WtSqlSelect();
                sql.AddFromTable("employee");
                sql.AddFromTable("department");
                sql.AddFromTable("groups");

                sql.AddSelectColumn("emp_key");
                sql.AddSelectColumn("emp_job");
                sql.AddSelectColumn("emp_lname");
                sql.AddSelectColumn("emp_fname");
                sql.AddSelectColumn("emp_mname");
                sql.AddSelectColumn("badge_no");
                sql.AddSelectColumn("dept_name");
                sql.AddSelectColumn("grp_name");

                sql.AddWhereCriteria("employee.record_status", "=", 1);
                sql.AddWhereCriteria("employee.dept_id", "=", "department.dept_id", false);
                sql.AddWhereCriteria("employee.group_id", "=", "groups.grp_id", false);

                // Keeps the IN list non-empty by adding key 0 when no employee qualifies.
                if (arlEmps.Count == 0)
                {
                    arlEmps.Add(0);
                }

                sql.AddWhereCriteria("emp_key", " in ", arlEmps, false);

                WtSqlResults rs = sql.ExecuteSql();
                GridHelper.LoadGridWithWtSqlResults(gridEX, rs);
                // Saved settings are keyed by the logged-in employee and this form's name.
                GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey, this.Name, this.gridEX);
                GridHelper.LoadColumnHeaderFromGroupLabels(gridEX, WtLabels.ht_Labels, 1, rs);
                RefreshGridUILayout();
                SyncDSTStateToGrid();
                gridEX.Refresh();

                this.ResumeLayout();
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in LoadGridEx " + ex.Message);
            }
        }

        /// <summary>
        /// Computes this year's DST start and end for the selected zone; on failure the caller's
        /// values are left as passed in.
        /// </summary>
        private void GetDST(ref DateTime dstBegin, ref DateTime dstEnd)
        {
            try
            {
                TimeZoneInformation zone = new TimeZoneInformation();
                GetSelectedTimeZoneInformation(ref zone);

                DaylightTime dt = Pelmevia.Utility.TimeZoneInfo.GetDaylightTime(DateTime.Now.Year, zone);
                // Subtracting the bias moves the start by its size: with a start of 02:00 and a
                // bias of -60 minutes the result is 03:00, while the end is used as returned.
                dstBegin = dt.Start - zone.DaylightBias;
                dstEnd = dt.End;
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in GetDST " + ex.Message);
            }
        }

        /// <summary>
        /// Looks the zone up in the full static zone table by the key matched to the combo
        /// selection; if lookup fails, zone keeps the value the caller passed.
        /// </summary>
        private void GetSelectedTimeZoneInformation(ref TimeZoneInformation zone)
        {
            try
            {
                IDictionary<string, TimeZoneInformation> dicZones = Pelmevia.Utility.TimeZoneInfo.GetStaticTimeZones();
                string sKey = GetTimeZoneKeyFromIndex(cbTimeZone.SelectedIndex, cbTimeZone);
                zone = dicZones[sKey];
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in GetSelectedTimeZoneInformation " + ex.Message);
            }
        }

        /// <summary>
        /// Maps a combo index back to a zone key by comparing display names, because each item's Id
        /// is a list position, not a key.
        /// </summary>
        private string GetTimeZoneKeyFromIndex(int nIndex, ComboBox cbPick)
        {
            IDictionary<string, TimeZoneInformation> dicZones = Pelmevia.Utility.TimeZoneInfo.GetStaticTimeZones();
            string sKey = "";

            foreach (TimeZoneInformation itm in dicZones.Values)
            {
                string sDisplayZone = Utility.TimeZoneInfo.GetTimeZoneDisplayName(itm.Key);
                // An index outside the items, such as -1 with nothing selected, throws here and
                // propagates to the caller's catch.
                string sPickedFromList = ((WtDualObject)cbPick.Items[nIndex]).Name;

                if (sDisplayZone == sPickedFromList)
                {
                    sKey = itm.Key;
                    break;
                }
            }

            // Returns an empty string when no display name matches, which makes the dictionary
            // lookup in GetSelectedTimeZoneInformation throw.
            return sKey;
        }

        /// <summary>
        /// Builds the DST moment and minute adjustment from whichever section, start or end, is
        /// selected; both outputs start at MinValue and 0, so any failure leaves those defaults.
        /// </summary>
        private void GetSelectedDSTFromUI(ref DateTime dtDST, ref int nMinutesClockAdjustment)
        {
            try
            {
                dtDST = DateTime.MinValue;
                nMinutesClockAdjustment = 0;
                WtTimeEdit timeedit = new WtTimeEdit();

                if (radioButton1.Checked)
                {
                    dtDST = dtDST_Begin.Value.Date;
                    timeedit.Parse(dtDST_Time_Begin.Text);
                    // The moment is the picked date at midnight plus the minutes parsed from the
                    // time box; if GetMinutes returns 120 the result is 02:00 on that date.
                    dtDST = dtDST.AddMinutes(timeedit.GetMinutes);

                    try
                    {
                        // Non-numeric or empty text throws and is swallowed, leaving the
                        // adjustment at 0.
                        nMinutesClockAdjustment = Convert.ToInt32(dtDST_ClockAdjust_Begin.Text);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    dtDST = dtDST_End.Value.Date;
                    timeedit.Parse(dtDST_Time_End.Text);
                    dtDST = dtDST.AddMinutes(timeedit.GetMinutes);

                    try
                    {
                        nMinutesClockAdjustment = Convert.ToInt32(dtDST_ClockAdjust_End.Text);
                    }
                    catch (Exception)
                    {
                    }

                }
            }
            catch(Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, ex.Message);
            }
        }

        /// <summary>
        /// Returns the employee keys clocked in at the selected DST moment for the selected zone
        /// and groups, or an empty list if anything fails.
        /// </summary>
        private ArrayList GetDSTEmployees()
        {
            ArrayList arlEmps = new ArrayList();
            try
            {
                DateTime dtDST = DateTime.MinValue;
                int nMinutesClockAdjustment = 0;

                GetSelectedDSTFromUI(ref dtDST, ref nMinutesClockAdjustment);

                TimeZoneInformation zone = new TimeZoneInformation();
                GetSelectedTimeZoneInformation(ref zone);

                // ListSelected is cast to Dictionary<string, object>; each value is cast to
                // WtDualObject whose Id is the group id.
                Dictionary<string, object>.Enumerator dicEnum = ((Dictionary<string, object>)m_GroupPick.ListSelected).GetEnumerator();

                ArrayList arlGroupIds = new ArrayList();
                while (dicEnum.MoveNext() == true)
                {
                    WtDualObject dobj = (WtDualObject)dicEnum.Current.Value;
                    arlGroupIds.Add(dobj.Id);
                }

                arlEmps = DaylightSavingTimeRules.GetEmployeesClockedInAtDST(dtDST, zone, arlGroupIds);
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in GetDSTEmployees " + ex.Message);
            }

            return arlEmps;
        }

        /// <summary>
        /// Builds a map from employee key to earliest timecard date for the same moment, zone and
        /// groups as GetDSTEmployees, so its keys should cover the grid's rows; on failure it
        /// returns an empty map.
        /// </summary>
        private Dictionary<int, DateTime> GetMinTcDateEmpCache()
        {
            Dictionary<int, DateTime> dicMinTcDateCache = new Dictionary<int, DateTime>();
            try
            {
                DateTime dtDST = DateTime.MinValue;
                int nMinutesClockAdjustment = 0;

                GetSelectedDSTFromUI(ref dtDST, ref nMinutesClockAdjustment);

                TimeZoneInformation zone = new TimeZoneInformation();
                GetSelectedTimeZoneInformation(ref zone);

                Dictionary<string, object>.Enumerator dicEnum = ((Dictionary<string, object>)m_GroupPick.ListSelected).GetEnumerator();

                ArrayList arlGroupIds = new ArrayList();
                while (dicEnum.MoveNext() == true)
                {
                    WtDualObject dobj = (WtDualObject)dicEnum.Current.Value;
                    arlGroupIds.Add(dobj.Id);
                }

                dicMinTcDateCache = DaylightSavingTimeRules.GetMinTcDateEmpCache(dtDST, zone, arlGroupIds);
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, ex.Message);
            }

            return dicMinTcDateCache;
        }

        /// <summary>
        /// A zone change rederives the DST dates, resets the group filter to all of the zone's
        /// groups, reloads the grid and updates which section is enabled.
        /// </summary>
        private void cbTimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadDSTBeginEnd();
            LoadGroups();
            LoadGridEx();
            OnUIChanged();
        }

        private void dtDST_Begin_ValueChanged(object sender, EventArgs e)
        {
            LoadGridEx();
        }

        private void dtDST_Time_Begin_TextChanged(object sender, EventArgs e)
        {
            LoadGridEx();
        }

        /// <summary>
        /// Editing the adjustment does not reload the grid; its text is only read when changes are
        /// applied.
        /// </summary>
        private void dtDST_ClockAdjust_Begin_TextChanged(object sender, EventArgs e)
        {

        }

        private void dtDST_End_ValueChanged(object sender, EventArgs e)
        {
            LoadGridEx();
        }

        private void dtDST_Time_End_TextChanged(object sender, EventArgs e)
        {
            LoadGridEx();            
        }

        private void dtDST_ClockAdjust_End_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Keeps the two options opposite; CheckedChanged fires only on an actual change, so the
        /// partner handler's assignment back does not recurse further.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            radioButton2.Checked = !radioButton1.Checked;
            LoadGridEx();
            OnUIChanged();
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            radioButton1.Checked = !radioButton2.Checked;
            LoadGridEx();
            OnUIChanged();
        }

        /// <summary>
        /// Enables only the section of the selected mode; with neither option checked both sections
        /// keep their state.
        /// </summary>
        private void OnUIChanged()
        {

            if(radioButton1.Checked)
            {
                groupBox2.Enabled = true;
                groupBox3.Enabled = false;
            }

            if(radioButton2.Checked)
            {
                groupBox3.Enabled = true;
                groupBox2.Enabled = false;
            }
        }

        /// <summary>
        /// Enables Apply Changes when at least one record row's check box in column 1 is set, and
        /// disables it when none is.
        /// </summary>
        private void gridEX_CellValueChanged(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            /*Are any rows checked? If so enable apply button*/
            Janus.Windows.GridEX.GridEXRow[] rows = gridEX.GetRows();
            int nChecked = 0;
            foreach (Janus.Windows.GridEX.GridEXRow r in rows)
            {
                if (r.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    if ((bool)r.Cells[1].Value)
                    {
                        nChecked += 1;
                    }
                }
            }

            if (nChecked > 0)
            {
                btnSave.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Same check count as on cell edits, run after a header click that may toggle the selector
        /// column.
        /// </summary>
        private void gridEX_ColumnHeaderClick(object sender, Janus.Windows.GridEX.ColumnActionEventArgs e)
        {
            /*Are any rows checked? If so enable apply button*/
            Janus.Windows.GridEX.GridEXRow[] rows = gridEX.GetRows();
            int nChecked = 0;
            foreach (Janus.Windows.GridEX.GridEXRow r in rows)
            {
                if (r.RowType == Janus.Windows.GridEX.RowType.Record)
                {
                    if ((bool)r.Cells[1].Value)
                    {
                        nChecked += 1;
                    }
                }
            }

            if (nChecked > 0)
            {
                btnSave.Enabled = true;
            }
            else
            {
                btnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Only an OK result reloads the grid with the new group selection; cancelling leaves the
        /// grid unchanged.
        /// </summary>
        private void buttonFilterGroups_Click(object sender, EventArgs e)
        {
            if (m_GroupPick.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LoadGridEx();
                OnUIChanged();
            }
        }

        /// <summary>
        /// Writes the adjustment for every record row in the grid and recalculates that employee's
        /// week of timecards, showing progress and allowing cancellation between rows.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            Progress progress = null;

            try
            {
                this.SuspendLayout();
                this.Cursor = Cursors.WaitCursor;
                Application.DoEvents();

                Janus.Windows.GridEX.GridEXRow[] rows = gridEX.GetRows();
                // Rebuilt from the current UI state, so the zone, moment and groups must still
                // match those used to load the grid.
                Dictionary<int, DateTime> dicMinTcDateCache = GetMinTcDateEmpCache();

                progress = new Progress();
                progress.ProgressTitle = "Applying DST to employees ";
                progress.ProgressStart = 0;
                progress.ProgressOfText = " of ";
                // The maximum counts every row returned by GetRows, including non-record rows that
                // are skipped below.
                progress.ProgressMax = rows.Length;
                progress.ProgressInit();

                foreach (Janus.Windows.GridEX.GridEXRow row in rows)
                {
                    // Cancelling returns immediately; rows already processed keep their new
                    // adjustment and the finally block still hides the progress and restores the
                    // cursor.
                    if (progress.ProgressCanceled == true)
                    {
                        MessageBox.Show("DST process cancelled.",
                            this.Text,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        return;
                    }

                    if (row.RowType == Janus.Windows.GridEX.RowType.Record)
                    {
                        bool bApply = (bool)row.Cells[1].Value;
                        int nEmpKey = (int)row.Cells[0].Value;
                        // A missing key throws, aborting the loop and showing the error message
                        // below.
                        DateTime dMinTcDate = dicMinTcDateCache[nEmpKey];

                        DateTime dtDST = DateTime.MinValue;
                        int nAdjustment = 0;

                        /*
                         * if and only if the Apply in the grid is set then we will apply DST
                         * to the selected emplopyee.
                         */
                        if (bApply == true)
                        {
                            // Only the adjustment output is used below; unchecked rows keep
                            // nAdjustment at 0.
                            GetSelectedDSTFromUI(ref dtDST, ref nAdjustment);
                        }

                        // Runs for unchecked rows as well, writing 0 for them.
                        DaylightSavingTimeRules.UpdateTimecardTcRawAdjust(nEmpKey, dMinTcDate, nAdjustment);
                        // Recalculates the seven days from the start of the week containing the
                        // earliest timecard date, so a week starting on the 10th covers the 10th
                        // through the 16th.
                        DateTime weekStart = CyvaVik.Members.GetFirstDayOfThisWeek(dicMinTcDateCache[nEmpKey]).Date;
                        CyvaVik.Members.m_RemoteObject.UpdateTimecards(nEmpKey, weekStart, weekStart.AddDays(6), nEmpKey);
                    }
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Exception in btnSave_Click " + ex.Message);
                MessageBox.Show("Exception applying DST: " + ex.Message,
                    this.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                // progress is still null if the failure happened before it was created.
                if (progress != null)
                {
                    progress.Hide();
                }

                this.Cursor = Cursors.Default;
                this.ResumeLayout();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Reuses the F1 handler, which ignores its arguments, so passing nulls is enough.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            buttonHelp_HelpRequested(null, null);

        }
        /// <summary>
        /// Serves both the button and F1 on the form, always opening help topic 40 and logging the
        /// topic.
        /// </summary>
        private void buttonHelp_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            const int nHelpTopic = 40;

            WaspHelp.ShowHelpTopic(nHelpTopic);
            WaspLogger.Log(WtLogLevel.inf, "Help: " + nHelpTopic.ToString());
        }
    }
}
