/*
 * Edits absence entries for one employee key, one seven-day week at a time, within a date range
 * that can span several weeks. Each day column has a code picker, a time entry, a list of that
 * day's absences and a day total, with a weekly sum below. One SQL connection and transaction,
 * opened in the constructor, carry every read and write. Add inserts rows and Delete marks them
 * inside that transaction; Save writes each day's total onto that day's timecard and commits; week
 * navigation and closing either commit or roll back. Per-day state is kept in step across three
 * places: the list boxes, m_nTotals indexed 0 to 6, and m_htAbsences keyed by absence id.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.NorlaNor.Rules;
using Pelmevia.Utility;
using static Pelmevia.Utility.WaspMembers;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// The controls come in seven numbered sets, one per day of the shown week. Set 1 is
    /// m_dtThisWeekStart itself and set n is n-1 days later. Most handlers repeat the same steps
    /// once per set, so a change to one day's behavior usually has to be made in seven places.
    /// </summary>
    public class Absences : System.Windows.Forms.Form
    {
        #region Members

        /// <summary>
        /// Used for the window title and passed to TimecardUpdateRules.CreateTimecard. The absence
        /// queries, inserts and timecard keys use m_TempKey instead.
        /// </summary>
        private int m_EmpKey;
        /// <summary>
        /// Written and filtered as emp_key on absence rows and as tc_emp on timecards.
        /// </summary>
        private int m_TempKey;
        /// <summary>
        /// The range is held as dates only, because the constructor strips the time parts;
        /// SelectDate and the navigation limits compare against it.
        /// </summary>
        private DateTime m_dtBeginDate;
        private DateTime m_dtEndDate;
        /// <summary>
        /// First day of the shown week. It only ever moves in steps of seven days from
        /// m_dtBeginDate, so every shown week starts on the same weekday as the range.
        /// </summary>
        private DateTime m_dtThisWeekStart;
        /// <summary>
        /// Server time taken at the end of the most recent LoadData.
        /// </summary>
        private DateTime m_dtDataRetrieved;
        /// <summary>
        /// Index 0 holds a placeholder with Id 0, and index i matches item i in all seven code
        /// combos. GetCode and CodeIndexChanged index this list directly by a combo's
        /// SelectedIndex, so both must be filled in the same order.
        /// </summary>
        private ArrayList m_alCodes;
        /// <summary>
        /// Set by add and delete and cleared by a load or a successful Save; CheckDirty and the
        /// close and navigation paths read it.
        /// </summary>
        private bool m_bDirty;

        /// <summary>
        /// One active row of absent_codes. nMinutes is the code's default time, used to prefill the
        /// day's time entry when the code is picked.
        /// </summary>
        private struct ACodes
        {
            public int Id;
            public string sReason;
            public bool bPaid;
            public bool bOvertime;
            public int nMinutes;
        }

        /// <summary>
        /// One absence shown in a day list, stored in m_htAbsences. sCode holds the code's reason
        /// text; SetAbsence always leaves sReason empty.
        /// </summary>
        private struct oAbsences
        {
            public int nAbsenceId;
            public string sReason;
            public int nCode;
            public string sCode;
            public int nMinutes;
            public bool bPaid;
            public bool bOvertime;
        }
        /// <summary>
        /// Minutes per day for the shown week, with index 0 being m_dtThisWeekStart. ClearData
        /// replaces it with a fresh zeroed array before each load.
        /// </summary>
        private int[] m_nTotals = new int[7];
        /// <summary>
        /// Keyed by the boxed absence id. Hashtable.Add throws on a key that is already present, so
        /// ClearData must empty this before a week is reloaded.
        /// </summary>
        private Hashtable m_htAbsences = new Hashtable();
        /// <summary>
        /// Read once in Absences_Load and handed to SelectDate. Setting it before the form is shown
        /// opens the window on the week that holds that date, with that day's code picker focused.
        /// </summary>
        public DateTime SelectedDate
        {
            get { return dtSelectDate; }
            set { dtSelectDate = value; }
        }
        private DateTime dtSelectDate;

        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// Becomes true after the first successful Save and stays true for the rest of the session.
        /// It decides between commit and rollback when leaving a week, and makes closing return
        /// DialogResult.OK.
        /// </summary>
        private bool m_bSaved;
        /// <summary>
        /// Absence id of the list item selected last; btnDelete_Click marks this row.
        /// </summary>
        private int m_DeleteID;
        /// <summary>
        /// One-based number of the day list that holds the current selection.
        /// </summary>
        private int m_nFocusedList;

        /// <summary>
        /// The transaction is replaced after every commit or rollback. Code must read m_sqlTran
        /// each time it is used rather than keep its own copy.
        /// </summary>
        private SqlConnection m_sqlConn;
        private SqlTransaction m_sqlTran;

        #endregion Members

        #region Constructor

        /// <summary>
        /// The connection is opened and the transaction begun here, before Load runs. The form owns
        /// both until Absences_FormClosing ends the transaction and closes the connection.
        /// </summary>
        public Absences(DateTime dtBeginDate, DateTime dtEndDate, int nTempKey, int nEmpKey)
        {
            InitializeComponent();

            m_EmpKey = nEmpKey;
            m_TempKey = nTempKey;
            m_dtBeginDate = dtBeginDate.Date;
            m_dtEndDate = dtEndDate.Date;
            m_dtThisWeekStart = dtBeginDate.Date;

            m_sqlConn = WtDbConnectionMgr.GetSqlConnection();
            // Every later query, insert and update passes this transaction, so nothing the window
            // writes is permanent until a commit.
            m_sqlTran = m_sqlConn.BeginTransaction();
        }

        #endregion Constructor

        #region Base Class Functions

        /// <summary>
        /// The order of the steps matters. SetupNextPrevious sets the week start before LoadHeader
        /// writes the dates, and LoadAbsenceCodes must fill m_alCodes before LoadData, because
        /// SetAbsence looks codes up there. ClearDirty runs afterwards because loading changes the
        /// combos. Any failure shows a message and closes the form, which still runs
        /// Absences_FormClosing.
        /// </summary>
        private void Absences_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Applies stored language strings to the controls under the "ABS" key. Captions
                // set after this call, such as the title and the Save text, replace what it
                // applied.
                WaspLanguageStringBuilder.GetLanguageStrings(Controls, "ABS");

                // The Add Reason menu item stays hidden; its click handler has an empty body.
                contextReason.Visible = false;
                lbAbsences1.ContextMenuStrip = contextMenu;
                lbAbsences2.ContextMenuStrip = contextMenu;
                lbAbsences3.ContextMenuStrip = contextMenu;
                lbAbsences4.ContextMenuStrip = contextMenu;
                lbAbsences5.ContextMenuStrip = contextMenu;
                lbAbsences6.ContextMenuStrip = contextMenu;
                lbAbsences7.ContextMenuStrip = contextMenu;

                this.Icon = WtIcons.App;
                toolPrevious.Image = WtImages.previous;
                toolNext.Image = WtImages.next;

                // The designer creates these time entries with IsHours false; they are switched
                // here before any value is loaded into them.
                wtHours1.IsHours = true;
                dtHours2.IsHours = true;
                dtHours3.IsHours = true;
                dtHours4.IsHours = true;
                dtHours5.IsHours = true;
                dtHours6.IsHours = true;
                dtHours7.IsHours = true;

                // The window title names the employee found by m_EmpKey, not by the key that the
                // queries use.
                Text = "Absences for: " + CyvaVik.Members.GetEmployeeName(m_EmpKey);

                SetupNextPrevious();
                LoadHeader();
                LoadAbsenceCodes();
                LoadData();
                ClearDirty();
                // Delete stays disabled until an item in one of the day lists is selected.
                btnDelete.Enabled = false;

                m_bSaved = false;

                // SelectDate can click Next several times. No prompt appears here, because
                // LoadData has just reset every combo to the placeholder and cleared the dirty
                // flag, so CheckDirty passes straight through.
                SelectDate(SelectedDate);

                // The designer's caption is replaced, since the button's handler only saves and
                // does not close.
                btnOK.Text = "&Save";
            }
            catch (Exception except)
            {
                // The message goes to the user and to the log, and then the window closes rather
                // than stay open half loaded.
                MessageBox.Show("Error loading Absence window: " + except.Message, "Error");
                WaspLogger.Log(WtLogLevel.Error, "Exception loading Absences window: " + except.Message);
                Close();
            }
        }

        /// <summary>
        /// Writes the weekday name and short date for each column from m_dtThisWeekStart. For
        /// example, a week that starts on a Wednesday shows Wednesday in column 1 and the following
        /// Tuesday in column 7.
        /// </summary>
        private void LoadHeader()
        {
            tbDay1Day.Text = CyvaVik.Members.GetDayOfWeekString(m_dtThisWeekStart.DayOfWeek);
            tbDay2Day.Text = CyvaVik.Members.GetDayOfWeekString(m_dtThisWeekStart.AddDays(1).DayOfWeek);
            tbDay3Day.Text = CyvaVik.Members.GetDayOfWeekString(m_dtThisWeekStart.AddDays(2).DayOfWeek);
            tbDay4Day.Text = CyvaVik.Members.GetDayOfWeekString(m_dtThisWeekStart.AddDays(3).DayOfWeek);
            tbDay5Day.Text = CyvaVik.Members.GetDayOfWeekString(m_dtThisWeekStart.AddDays(4).DayOfWeek);
            tbDay6Day.Text = CyvaVik.Members.GetDayOfWeekString(m_dtThisWeekStart.AddDays(5).DayOfWeek);
            tbDay7Day.Text = CyvaVik.Members.GetDayOfWeekString(m_dtThisWeekStart.AddDays(6).DayOfWeek);

            tbDay1Date.Text = m_dtThisWeekStart.ToShortDateString();
            tbDay2Date.Text = m_dtThisWeekStart.AddDays(1).ToShortDateString();
            tbDay3Date.Text = m_dtThisWeekStart.AddDays(2).ToShortDateString();
            tbDay4Date.Text = m_dtThisWeekStart.AddDays(3).ToShortDateString();
            tbDay5Date.Text = m_dtThisWeekStart.AddDays(4).ToShortDateString();
            tbDay6Date.Text = m_dtThisWeekStart.AddDays(5).ToShortDateString();
            tbDay7Date.Text = m_dtThisWeekStart.AddDays(6).ToShortDateString();
        }

        /// <summary>
        /// Loads the active absence codes (record_status 1), sorted by reason, into m_alCodes and
        /// all seven combos. It is called once from Load. The combos are never cleared, so a second
        /// call would append every code again.
        /// </summary>
        private void LoadAbsenceCodes()
        {
            try
            {
                WtSqlSelect wsSql = new WtSqlSelect();
                wsSql.AddFromTable("absent_codes");
                wsSql.AddSelectColumn("abs_code");
                wsSql.AddSelectColumn("abs_reason");
                wsSql.AddSelectColumn("abs_paid");
                wsSql.AddSelectColumn("abs_overtime");
                wsSql.AddSelectColumn("default_time");
                wsSql.AddWhereCriteria("record_status=1");
                wsSql.SetOrderBy("abs_reason");

                WtSqlResults absenceResults = wsSql.ExecuteSql();

                m_alCodes = new ArrayList();

                // The same "<None>" item, with Id 0, goes first in every combo so that
                // SelectedIndex 0 always means no code.
                WtDualObject wtDual = new WtDualObject();
                wtDual.Id = 0;
                wtDual.Name = "<None>";
                cbCode1.Items.Add(wtDual);
                cbCode2.Items.Add(wtDual);
                cbCode3.Items.Add(wtDual);
                cbCode4.Items.Add(wtDual);
                cbCode5.Items.Add(wtDual);
                cbCode6.Items.Add(wtDual);
                cbCode7.Items.Add(wtDual);

                // A matching placeholder at index 0 of m_alCodes keeps its indexes in step with
                // the combo items.
                ACodes aCodes = new ACodes();
                aCodes.Id = 0;
                aCodes.bPaid = false;

                m_alCodes.Add(aCodes);

                // The same aCodes variable is reused for every row. Because ACodes is a struct,
                // ArrayList.Add boxes a copy, so later rows do not overwrite entries already
                // added.
                for (int i = 0; i < absenceResults.RowCount; i++)
                {
                    aCodes.Id = absenceResults.GetValueAsInt("abs_code", i);
                    aCodes.sReason = absenceResults.GetValueAsString("abs_reason", i);
                    aCodes.nMinutes = absenceResults.GetValueAsInt("default_time", i);

                    // A code counts as paid only when abs_paid equals AbsencePaid.Yes; any other
                    // value leaves it unpaid.
                    int nPaid = absenceResults.GetValueAsInt("abs_paid", i);
                    aCodes.bPaid = false;
                    if (nPaid == (int)AbsencePaid.Yes)
                    {
                        aCodes.bPaid = true;
                    }

                    // Any positive abs_overtime value counts as overtime.
                    aCodes.bOvertime = absenceResults.GetValueAsInt("abs_overtime", i) > 0 ? true : false;

                    m_alCodes.Add(aCodes);

                    wtDual = new WtDualObject();
                    wtDual.Id = aCodes.Id;
                    wtDual.Name = aCodes.sReason;

                    cbCode1.Items.Add(wtDual);
                    cbCode2.Items.Add(wtDual);
                    cbCode3.Items.Add(wtDual);
                    cbCode4.Items.Add(wtDual);
                    cbCode5.Items.Add(wtDual);
                    cbCode6.Items.Add(wtDual);
                    cbCode7.Items.Add(wtDual);
                }

                // Selecting the placeholder raises SelectedIndexChanged, so CodeIndexChanged
                // disables each day's time entry from the start.
                cbCode1.SelectedIndex = 0;
                cbCode2.SelectedIndex = 0;
                cbCode3.SelectedIndex = 0;
                cbCode4.SelectedIndex = 0;
                cbCode5.SelectedIndex = 0;
                cbCode6.SelectedIndex = 0;
                cbCode7.SelectedIndex = 0;

            }
            catch (Exception except)
            {
                // The form closes on failure, because every lookup by combo index depends on this
                // list.
                MessageBox.Show("Error attempting to load the absence codes: " + except.Message, "Error");
                WaspLogger.Log(WtLogLevel.Error, "Exception loading absence codes for Absences window: " + except.Message);
                Close();
            }
        }

        /// <summary>
        /// Resets every day column and the in-memory state before a week is loaded. The lists are
        /// cleared through SetAbsence while the old totals are still in place; each of those calls
        /// recomputes the weekly text from them. The totals array is replaced next and the text
        /// boxes are blanked last, which overwrites that stale output. Emptying m_htAbsences lets
        /// the new week's ids be added without a duplicate-key exception.
        /// </summary>
        private void ClearData()
        {
            // PickCode(0) selects the placeholder, which disables the time entry through
            // CodeIndexChanged; SetHours(0) then blanks the entry.
            PickCode(0, cbCode1);
            SetHours(0, wtHours1);
            PickCode(0, cbCode2);
            SetHours(0, dtHours2);
            PickCode(0, cbCode3);
            SetHours(0, dtHours3);
            PickCode(0, cbCode4);
            SetHours(0, dtHours4);
            PickCode(0, cbCode5);
            SetHours(0, dtHours5);
            PickCode(0, cbCode6);
            SetHours(0, dtHours6);
            PickCode(0, cbCode7);
            SetHours(0, dtHours7);

            // A time of -1 tells SetAbsence to empty the list only; code 0 finds the placeholder
            // entry.
            SetAbsence(-1, 0, 0, 0);
            SetAbsence(-1, 0, 1, 0);
            SetAbsence(-1, 0, 2, 0);
            SetAbsence(-1, 0, 3, 0);
            SetAbsence(-1, 0, 4, 0);
            SetAbsence(-1, 0, 5, 0);
            SetAbsence(-1, 0, 6, 0);

            m_nTotals = new int[7];
            m_htAbsences.Clear();

            tbTotal1.Text = "";
            tbTotal2.Text = "";
            tbTotal3.Text = "";
            tbTotal4.Text = "";
            tbTotal5.Text = "";
            tbTotal6.Text = "";
            tbTotal7.Text = "";
            tbWeekly.Text = "";

            ClearDirty();
        }

        /// <summary>
        /// Reads the active absences for the seven shown days and places each one in its day's
        /// column. The query runs inside the open transaction, so rows inserted or marked earlier
        /// in it are seen as they now stand. The paid type and Tag of every day are then
        /// recomputed. On failure a message is shown and the window closes.
        /// </summary>
        private void LoadData()
        {
            try
            {
                SuspendLayout();

                ClearData();

                WtSqlSelect wsSql = new WtSqlSelect();
                wsSql.AddFromTable("absences");
                wsSql.AddSelectColumn("absence_date");
                wsSql.AddSelectColumn("absence_id");
                wsSql.AddSelectColumn("absence_time");
                wsSql.AddSelectColumn("absence_code");
                // Rows are matched on m_TempKey, the same key that SaveTempAbsence writes.
                wsSql.AddWhereCriteria("emp_key", "=", m_TempKey);
                wsSql.AddWhereCriteria("record_status", "=", 1);
                wsSql.AddWhereCriteria("absence_date", ">=", m_dtThisWeekStart);
                // Both bounds are inclusive, so the window is the start day plus six: seven days.
                wsSql.AddWhereCriteria("absence_date", "<=", m_dtThisWeekStart.AddDays(6));
                wsSql.SetOrderBy("absence_date");

                WtSqlResults results = wsSql.ExecuteSql(m_sqlConn, m_sqlTran);

                // nListIndex carries across rows. Because the rows come back ordered by date, the
                // column index only has to move forward. For example, with rows on start+1,
                // start+1 and start+4, the first row moves the index to 1, the second stays at 1
                // and the third moves it to 4.
                int nListIndex = 0;
                for (int x = 0; x < results.RowCount; x++)
                {
                    // This loop has an empty body and stops on a matching date or at index 7. It
                    // compares full DateTime values, so a row lines up with a column only when its
                    // absence_date has no time part.
                    for (DateTime dtAbDate = results.GetValueAsDateTime("absence_date", x); m_dtThisWeekStart.AddDays(nListIndex) != dtAbDate && nListIndex < 7; nListIndex++) { }

                    // Once the index reaches 7, this row and every later one are left out of the
                    // display.
                    if (nListIndex < 7)
                    {
                        int nTime = results.GetValueAsInt("absence_time", x);
                        int nCode = results.GetValueAsInt("absence_code", x);
                        int nAbsenceId = results.GetValueAsInt("absence_id", x);

                        // SetAbsence adds the list item, records the hashtable entry and adds the
                        // minutes to the day total.
                        SetAbsence(nTime, nCode, nListIndex, nAbsenceId);
                    }
                }

                // SetAbsenceType counts days from 1, unlike SetAbsence's 0-based index. It is
                // called for all seven days so that each total box's Tag holds an int before Save
                // casts it.
                SetAbsenceType(1);
                SetAbsenceType(2);
                SetAbsenceType(3);
                SetAbsenceType(4);
                SetAbsenceType(5);
                SetAbsenceType(6);
                SetAbsenceType(7);

                m_dtDataRetrieved = CyvaVik.Members.GetServerTime();

                // Filling the controls above does not count as a user change.
                ClearDirty();
                ResumeLayout();
            }
            catch (Exception except)
            {
                MessageBox.Show("Error attempting to load the absence data: " + except.Message, "Error");
                WaspLogger.Log(WtLogLevel.Error, "Exception loading absence data: " + except.Message);
                Close();
            }
        }

        /// <summary>
        /// Sends day index 0 to 6 to that column's code picker and time entry; any other index does
        /// nothing.
        /// </summary>
        private void LoadDayData(int nDayIndex, int nHours, int nCode)
        {
            switch (nDayIndex)
            {
                case 0:
                    {
                        PickCode(nCode, cbCode1);
                        SetHours(nHours, wtHours1);
                        break;
                    }
                case 1:
                    {
                        PickCode(nCode, cbCode2);
                        SetHours(nHours, dtHours2);
                        break;
                    }
                case 2:
                    {
                        PickCode(nCode, cbCode3);
                        SetHours(nHours, dtHours3);
                        break;
                    }
                case 3:
                    {
                        PickCode(nCode, cbCode4);
                        SetHours(nHours, dtHours4);
                        break;
                    }

                case 4:
                    {
                        PickCode(nCode, cbCode5);
                        SetHours(nHours, dtHours5);
                        break;
                    }

                case 5:
                    {
                        PickCode(nCode, cbCode6);
                        SetHours(nHours, dtHours6);
                        break;
                    }
                case 6:
                    {
                        PickCode(nCode, cbCode7);
                        SetHours(nHours, dtHours7);
                        break;
                    }
            }
        }

        /// <summary>
        /// Starts at the placeholder and scans every entry, keeping the last match, so an unknown
        /// code leaves "&lt;None&gt;" selected. Changing SelectedIndex raises CodeIndexChanged,
        /// which can prefill that code's default minutes.
        /// </summary>
        private void PickCode(int nCode, ComboBox cbCodeBox)
        {
            cbCodeBox.SelectedIndex = 0;
            for (int x = 0; x < m_alCodes.Count; x++)
            {
                if (nCode == ((ACodes)m_alCodes[x]).Id)
                {
                    cbCodeBox.SelectedIndex = x;
                }
            }
        }

        /// <summary>
        /// Turns minutes into an "h:m" string with no zero padding: 90 gives "1:30", 65 gives
        /// "1:5", and 0 blanks the entry.
        /// </summary>
        private void SetHours(int nOthHrs, WtTime oTime)
        {
            if (nOthHrs == 0)
            {
                oTime.ValueString = "";
            }
            else
            {
                int nHours = nOthHrs / 60;
                int nMinutes = nOthHrs - (nHours * 60);

                string sTimeOth = nHours.ToString() + ":" + nMinutes.ToString();

                oTime.ValueString = sTimeOth;
            }
        }

        /// <summary>
        /// Looks up the code's reason text first. An unknown code returns the default ACodes, whose
        /// reason is null.
        /// </summary>
        private void SetAbsence(int nTime, int nCode, int nList, int nAbsenceId)
        {
            string sDescription = GetAbsenceCode(nCode).sReason;

            SetAbsence(nTime, sDescription, nList, nAbsenceId, nCode);
        }

        /// <summary>
        /// nList is the 0-based day. A time of -1 only empties that day's list; the totals and
        /// m_htAbsences are left to ClearData. Any other time adds a list item, records an
        /// oAbsences entry under the absence id, and adds the minutes to the day total.
        /// </summary>
        private void SetAbsence(int nTime, string sCode, int nList, int nAbsenceId, int nCode)
        {
            ListBox lbList = null;
            TextBox tbTotalBox = null;
            WtDualObject wtDual;

            // nList must be 0 to 6. Any other value leaves lbList null, so the next access throws
            // a NullReferenceException.
            switch (nList)
            {
                case 0:
                    lbList = lbAbsences1;
                    tbTotalBox = tbTotal1;
                    break;
                case 1:
                    lbList = lbAbsences2;
                    tbTotalBox = tbTotal2;
                    break;
                case 2:
                    lbList = lbAbsences3;
                    tbTotalBox = tbTotal3;
                    break;
                case 3:
                    lbList = lbAbsences4;
                    tbTotalBox = tbTotal4;
                    break;
                case 4:
                    lbList = lbAbsences5;
                    tbTotalBox = tbTotal5;
                    break;
                case 5:
                    lbList = lbAbsences6;
                    tbTotalBox = tbTotal6;
                    break;
                case 6:
                    lbList = lbAbsences7;
                    tbTotalBox = tbTotal7;
                    break;
            }

            if (nTime == -1)
            {
                lbList.Items.Clear();
            }
            else
            {
                wtDual = new WtDualObject();
                wtDual.Id = nAbsenceId;

                int nHours = nTime / 60;
                string sHours = nHours.ToString();
                if (nHours < 10)
                {
                    sHours = "0" + sHours;
                }

                int nM = nTime - (nHours * 60);
                string sMins = nM.ToString();
                if (nM < 10)
                {
                    sMins += "0";
                }

                // The visible text is the display form of the minutes followed by the code text.
                // The list item keeps the absence id, which selection and delete use to find the
                // hashtable entry and the database row.
                string sDescription = CyvaVik.Members.ConvertMinutesToDisplayString(nTime) + " " + sCode;

                wtDual.Name = sDescription;
                lbList.Items.Add(wtDual);

                oAbsences am;
                am.nAbsenceId = nAbsenceId;

                // Times at or above 1440 are stored and totalled as 1439. The list text was built
                // before this cap, so 1500 minutes shows its full value but adds 1439 to the day
                // total.
                if (nTime >= 1440)
                {
                    nTime = 1439;
                }

                am.nMinutes = nTime;
                am.nCode = nCode;
                am.nAbsenceId = nAbsenceId;
                am.sCode = sCode;
                am.sReason = "";
                am.bPaid = GetAbsenceCode(nCode).bPaid;
                am.bOvertime = GetAbsenceCode(nCode).bOvertime;
                // Hashtable.Add throws ArgumentException when the id is already present.
                // btnAdd_Click never passes the id 0 that a failed insert returns.
                m_htAbsences.Add(nAbsenceId, am);

                // The day total keeps running, so each add only adds its own minutes;
                // RemoveAbsence subtracts them again.
                m_nTotals[nList] += nTime;
                tbTotalBox.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[nList]);
            }

            // The weekly total is refreshed after a clear as well as after an add.
            TotalWeekly();
        }

        /// <summary>
        /// Sums the seven day totals and shows them in display form. For example, 480 + 240 with
        /// the other days at 0 gives 720 minutes.
        /// </summary>
        private void TotalWeekly()
        {
            int nTotal = 0;
            for (int x = 0; x < 7; x++)
            {
                nTotal += m_nTotals[x];
            }

            tbWeekly.Text = CyvaVik.Members.ConvertMinutesToDisplayString(nTotal);
        }

        /// <summary>
        /// Picks day nList's total box (0 to 6), lowers that day's total by one and shows the new
        /// value.
        /// </summary>
        private void ClearAbsence(int nIndex, int nList)
        {
            TextBox tbTotalBox = null;
            switch (nList)
            {
                case 0:
                    tbTotalBox = tbTotal1;
                    break;
                case 1:
                    tbTotalBox = tbTotal2;
                    break;
                case 2:
                    tbTotalBox = tbTotal3;
                    break;
                case 3:
                    tbTotalBox = tbTotal4;
                    break;
                case 4:
                    tbTotalBox = tbTotal5;
                    break;
                case 5:
                    tbTotalBox = tbTotal6;
                    break;
                case 6:
                    tbTotalBox = tbTotal7;
                    break;
            }

            m_nTotals[nList]--;
            tbTotalBox.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[nList]);
        }

        /// <summary>
        /// Writes each day's absence total onto that day's timecard and commits only if all seven
        /// timecards were found. A missing timecard is created through
        /// TimecardUpdateRules.CreateTimecard and then read again. The absence rows themselves were
        /// already inserted or marked by Add and Delete; this commit makes them permanent together
        /// with the timecards. On a missing timecard or an exception it returns false, and the
        /// transaction stays open and uncommitted, so the user can try again.
        /// </summary>
        private bool Save()
        {
            bool bRetVal = true;
            try
            {
                for (int nDayIndex = 0; nDayIndex < 7; nDayIndex++)
                {
                    // AddKeyField makes tc_date and tc_emp the columns that Retrieve looks the row
                    // up by.
                    WtTimecards wtCard = new WtTimecards();
                    wtCard.AddKeyField("tc_date");
                    wtCard.AddKeyField("tc_emp");
                    // The day's date is converted into the timecard date form before the lookup
                    // and before any create.
                    wtCard.TcDate = CyvaVik.Members.DateTimeToTcDate(m_dtThisWeekStart.AddDays(nDayIndex));
                    wtCard.TcEmp = m_TempKey;

                    // If there is no timecard for this day, we need to create one.
                    if (!wtCard.Retrieve(m_sqlConn, m_sqlTran))
                    {
                        TimecardUpdateRules.CreateTimecard(m_TempKey, m_EmpKey, wtCard.TcDate, m_sqlConn, m_sqlTran);
                    }

                    // The second Retrieve loads the row just created, or reads again the one that
                    // was already there.
                    if (wtCard.Retrieve(m_sqlConn, m_sqlTran))
                    {
                        // Process Others
                        wtCard.TcOther = m_dtThisWeekStart.AddDays(nDayIndex);
                        // Each total box's Tag comes from SetAbsenceType: the code id when the
                        // day's entries agree, -4 when they are mixed, and 0 for an empty day. The
                        // int cast assumes LoadData has already set every Tag.
                        switch (nDayIndex)
                        {
                            case 0:
                                wtCard.TcOtherCode = (int)tbTotal1.Tag;
                                break;
                            case 1:
                                wtCard.TcOtherCode = (int)tbTotal2.Tag;
                                break;
                            case 2:
                                wtCard.TcOtherCode = (int)tbTotal3.Tag;
                                break;
                            case 3:
                                wtCard.TcOtherCode = (int)tbTotal4.Tag;
                                break;
                            case 4:
                                wtCard.TcOtherCode = (int)tbTotal5.Tag;
                                break;
                            case 5:
                                wtCard.TcOtherCode = (int)tbTotal6.Tag;
                                break;
                            case 6:
                                wtCard.TcOtherCode = (int)tbTotal7.Tag;
                                break;
                        }

                        // Zero minutes writes a null tc_oth_hrs rather than 0, and totals at or
                        // above 1440 are written as 1439.
                        wtCard.TcOthHrs = m_nTotals[nDayIndex];
                        if (wtCard.TcOthHrs == 0)
                        {
                            wtCard.SetFieldValue("tc_oth_hrs", null);
                        }
                        else if (wtCard.TcOthHrs >= 1440)
                        {
                            wtCard.TcOthHrs = 1439;
                        }

                        wtCard.Update(m_sqlConn, m_sqlTran);
                    }
                    else
                    {
                        // The remaining days are still processed, but the commit below is skipped.
                        MessageBox.Show("Error saving Absences: Timecard Not Found.", "Error");
                        WaspLogger.Log(WtLogLevel.Error, "Error saving Absences: Timecard Not Found.");
                        bRetVal = false;
                    }
                }

                if (bRetVal)
                {
                    // Commit the transaction and start a new one.
                    m_sqlTran.Commit();
                    // A new transaction is begun at once, so later adds and deletes still have a
                    // transaction to run in.
                    m_sqlTran = m_sqlConn.BeginTransaction();

                    ClearDirty();

                    // With m_bSaved set, closing and week navigation commit instead of rolling
                    // back unless there are unsaved changes, and closing returns DialogResult OK.
                    m_bSaved = true;
                }
            }
            catch (Exception except)
            {
                // After an exception the transaction is neither committed nor rolled back here;
                // closing or navigating ends it later.
                MessageBox.Show("Error saving Absence window: " + except.Message, "Error");
                WaspLogger.Log(WtLogLevel.Error, "Exception saving Absences: " + except.Message);
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Returns the code id selected in day nIndex's combo by reading m_alCodes at the same
        /// index. The placeholder and any nIndex outside 0 to 6 give 0.
        /// </summary>
        private int GetCode(int nIndex)
        {
            int nRetVal = 0;
            switch (nIndex)
            {
                case 0:
                    nRetVal = ((ACodes)m_alCodes[cbCode1.SelectedIndex]).Id;
                    break;
                case 1:
                    nRetVal = ((ACodes)m_alCodes[cbCode2.SelectedIndex]).Id;
                    break;
                case 2:
                    nRetVal = ((ACodes)m_alCodes[cbCode3.SelectedIndex]).Id;
                    break;
                case 3:
                    nRetVal = ((ACodes)m_alCodes[cbCode4.SelectedIndex]).Id;
                    break;
                case 4:
                    nRetVal = ((ACodes)m_alCodes[cbCode5.SelectedIndex]).Id;
                    break;
                case 5:
                    nRetVal = ((ACodes)m_alCodes[cbCode6.SelectedIndex]).Id;
                    break;
                case 6:
                    nRetVal = ((ACodes)m_alCodes[cbCode7.SelectedIndex]).Id;
                    break;
                default:
                    nRetVal = 0;
                    break;
            }

            return nRetVal;

        }

        /// <summary>
        /// Searches linearly and returns the first entry with this id. With no match it returns a
        /// default ACodes: Id 0, null reason, not paid, no overtime.
        /// </summary>
        private ACodes GetAbsenceCode(int nCodeId)
        {
            ACodes acdRetVal = new ACodes();
            for (int x = 0; x < m_alCodes.Count; x++)
            {
                if (((ACodes)m_alCodes[x]).Id == nCodeId)
                {
                    acdRetVal = (ACodes)m_alCodes[x];
                    break;
                }
            }

            return acdRetVal;
        }

        /// <summary>
        /// Returns the hours and minutes of the day's time entry as minutes, ignoring the date
        /// part; 7:45 gives 465. An nIndex outside 0 to 6 gives 0.
        /// </summary>
        private int GetMinutes(int nIndex)
        {
            int nMinutes = 0;
            DateTime dt;

            switch (nIndex)
            {
                case 0:
                    dt = wtHours1.Value;
                    nMinutes = (dt.Hour * 60) + dt.Minute;
                    break;
                case 1:
                    dt = dtHours2.Value;
                    nMinutes = (dt.Hour * 60) + dt.Minute;
                    break;
                case 2:
                    dt = dtHours3.Value;
                    nMinutes = (dt.Hour * 60) + dt.Minute;
                    break;
                case 3:
                    dt = dtHours4.Value;
                    nMinutes = (dt.Hour * 60) + dt.Minute;
                    break;
                case 4:
                    dt = dtHours5.Value;
                    nMinutes = (dt.Hour * 60) + dt.Minute;
                    break;
                case 5:
                    dt = dtHours6.Value;
                    nMinutes = (dt.Hour * 60) + dt.Minute;
                    break;
                case 6:
                    dt = dtHours7.Value;
                    nMinutes = (dt.Hour * 60) + dt.Minute;
                    break;
            }

            return nMinutes;
        }

        /// <summary>
        /// Moves to the week that holds the given date and focuses that day's code picker. Dates at
        /// or before MinSqlDateTime, or outside the range, do nothing.
        /// </summary>
        private void SelectDate(DateTime dtSelectDate)
        {
            if (dtSelectDate > CyvaVik.Members.MinSqlDateTime && dtSelectDate.Date >= m_dtBeginDate.Date && dtSelectDate.Date <= m_dtEndDate.Date)
            {
                DateTime dtCheckDate = m_dtBeginDate.Date;
                int diff = 0;
                // Counts the days from the begin date to the selected date. When the selected date
                // is the end date itself, the loop stops at the end without a break, and diff
                // still equals that number of days.
                while (dtCheckDate.Date < m_dtEndDate.Date)
                {
                    if (dtSelectDate.Date == dtCheckDate.Date)
                    {
                        break;
                    }
                    diff++;
                    dtCheckDate = dtCheckDate.Date.AddDays(1);
                }

                // For example, a date nine days after the begin date gives diff 9, so nWeeks is 1
                // and Next is clicked once; dayOccur is 9 - 7 + 1 = 3, which focuses cbCode3.
                int nWeeks = diff / 7;
                for (int x = 0; x < nWeeks; x++)
                {
                    // Each call runs the full Next path, including CheckDirty and LoadData; this
                    // works here because nothing is pending when Load calls SelectDate.
                    toolNext_Click(null, null);
                }
                int dayOccur = diff - (nWeeks * 7);
                dayOccur++;

                // The picker is found by name in the form's Controls, so the names cbCode1 to
                // cbCode7 must stay as they are.
                Controls["cbCode" + dayOccur.ToString()].Select();
                Controls["cbCode" + dayOccur.ToString()].Focus();
            }
        }

        /// <summary>
        /// Returns true when the caller may leave the current week or close. With unsaved changes,
        /// Yes saves and continues only if the save succeeded, No continues and leaves the caller
        /// to roll back, and Cancel stays. Without changes, it still warns when a code was picked
        /// but not added, and No stays.
        /// </summary>
        private bool CheckDirty()
        {
            bool retCode = true;
            if (m_bDirty)
            {
                DialogResult dr = MessageBox.Show("Do you want to save the changes?", "Save?", MessageBoxButtons.YesNoCancel);
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    if (Save())
                    {
                        retCode = true;
                    }
                    else
                    {
                        retCode = false;
                    }
                }
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    retCode = false;
                }
            }
            else
            {
                // A combo off the placeholder means a code was chosen but Add Absence was never
                // pressed for it.
                if (cbCode1.SelectedIndex > 0 || cbCode2.SelectedIndex > 0 || cbCode3.SelectedIndex > 0 || cbCode4.SelectedIndex > 0 || cbCode5.SelectedIndex > 0 || cbCode6.SelectedIndex > 0 || cbCode7.SelectedIndex > 0)
                {
                    DialogResult dr = MessageBox.Show("You selected an absence but did not add it to the day. If you close the absences window now that absence will not be added. Continue?", "Some Absences Not Added", MessageBoxButtons.YesNo);
                    if (dr == System.Windows.Forms.DialogResult.No)
                    {
                        retCode = false;
                    }
                }
            }

            return retCode;
        }

        #endregion

        #region Text Function

        /// <summary>
        /// Turns on Save and relabels the close button "Cancel" while changes are pending.
        /// </summary>
        private void SetDirty()
        {
            m_bDirty = true;
            btnOK.Enabled = true;
            btnCancel.Text = "&Cancel";
        }

        /// <summary>
        /// Also resets IsModified on all seven time entries, disables Save and relabels the close
        /// button "Done".
        /// </summary>
        private void ClearDirty()
        {
            m_bDirty = false;
            wtHours1.IsModified = false;
            dtHours2.IsModified = false;
            dtHours3.IsModified = false;
            dtHours4.IsModified = false;
            dtHours5.IsModified = false;
            dtHours6.IsModified = false;
            dtHours7.IsModified = false;

            btnOK.Enabled = false;
            btnCancel.Text = "&Done";
        }

        #endregion Text Functions

        #region Event Handling

        /// <summary>
        /// Shared by all seven code combos. Picking a code enables the time entry, prefills the
        /// code's default minutes and sets the paid label: "Paid No Ovt" on light blue, "Paid +
        /// Ovt" on green, or "Unpaid" on red. The placeholder disables the entry, sets it to "0:0"
        /// and clears the label. The lookup relies on m_alCodes lining up with the combo items; any
        /// exception closes the window.
        /// </summary>
        private void CodeIndexChanged(ComboBox cbChanged, WtTime wtTime, TextBox tbPaid)
        {
            try
            {
                if (cbChanged.SelectedIndex > 0)
                {
                    // if they selected an absence code then show the amount of hours that it should be.
                    wtTime.Enabled = true;
                    ACodes aCode = (ACodes)m_alCodes[cbChanged.SelectedIndex];
                    if (aCode.bPaid == true)
                    {
                        if (aCode.bOvertime == false)
                        {
                            tbPaid.BackColor = Color.LightBlue;
                            tbPaid.ForeColor = Color.Black;
                            tbPaid.Text = "Paid No Ovt";
                        }
                        else
                        {
                            tbPaid.BackColor = Color.Green;
                            tbPaid.ForeColor = Color.White;
                            tbPaid.Text = "Paid + Ovt";
                        }
                    }
                    else
                    {
                        tbPaid.BackColor = Color.Red;
                        tbPaid.ForeColor = Color.White;
                        tbPaid.Text = "Unpaid";
                    }

                    if (cbChanged.SelectedIndex > 0)
                    {
                        wtTime.ValueMinutes = aCode.nMinutes;
                    }
                }
                else
                {
                    // Current selection is <none>.
                    wtTime.Enabled = false;
                    wtTime.ValueString = "0:0";
                    // The label falls back to tbDay1Date's background so it blends in with the
                    // read-only date boxes.
                    tbPaid.BackColor = tbDay1Date.BackColor;
                    tbPaid.Text = "";
                }
            }
            catch (Exception except)
            {
                MessageBox.Show("Code Index Changed error: " + except.Message, "Error");
                WaspLogger.Log(WtLogLevel.Error, "Exception in Absences CodeIndexChanged: " + except.Message);
                Close();
            }
        }

        /// <summary>
        /// Each of these seven handlers passes its own day's combo, time entry and paid label to
        /// CodeIndexChanged.
        /// </summary>
        private void cbCode1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CodeIndexChanged(cbCode1, wtHours1, tbPaid1);
        }

        private void cbCode2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CodeIndexChanged(cbCode2, dtHours2, tbPaid2);
        }

        private void cbCode3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CodeIndexChanged(cbCode3, dtHours3, tbPaid3);
        }

        private void cbCode4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CodeIndexChanged(cbCode4, dtHours4, tbPaid4);
        }

        private void cbCode5_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CodeIndexChanged(cbCode5, dtHours5, tbPaid5);
        }

        private void cbCode6_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CodeIndexChanged(cbCode6, dtHours6, tbPaid6);
        }

        private void cbCode7_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CodeIndexChanged(cbCode7, dtHours7, tbPaid7);
        }
        #endregion Event Handling

        #region Window event handling

        /// <summary>
        /// Escape sets Cancel and starts a close, but Absences_FormClosing can still stop the close
        /// or replace the result with OK. F1 opens help; every other key goes to the base class.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool bRetVal = false;
            if (keyData == Keys.Escape) //press excape key to close the form
            {
                DialogResult = DialogResult.Cancel;
                Close();
                bRetVal = true;
            }
            else if (keyData == Keys.F1)
            {
                bRetVal = true;
                btnHelp_Click(null, null);
            }

            if (!bRetVal)
            {
                bRetVal = base.ProcessDialogKey(keyData);
            }

            return bRetVal;
        }

        /// <summary>
        /// Save shows its own error messages, so the result is not checked here; the window stays
        /// open either way.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Closing goes through Absences_FormClosing, which asks about unsaved changes.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// A false result from CheckDirty cancels the close. Otherwise the transaction is committed
        /// only if a save has happened and nothing has changed since; in every other case it is
        /// rolled back, which discards adds and deletes made after the last Save. The connection is
        /// then closed, and the result is OK whenever any save succeeded during the session.
        /// </summary>
        private void Absences_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (CheckDirty())
            {
                if (m_bSaved && !m_bDirty)
                {
                    m_sqlTran.Commit();
                }
                else
                {
                    m_sqlTran.Rollback();
                }

                WtDbConnectionMgr.CloseConnection(m_sqlConn);

                if (m_bSaved)
                {
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Opens the help topic for this window; F1 comes here through ProcessDialogKey.
        /// </summary>
        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            WaspHelp.ShowHelpTopic(WtUIComponents.Absences);
        }

        #endregion Window event handling

        /// <summary>
        /// Previous always starts disabled. Next is enabled, and the hint label shown, only when
        /// the range runs past its first seven days. For example, with begin B and end B+13, B+13
        /// &gt; B+6 turns Next on; with end B+6 it stays off.
        /// </summary>
        private void SetupNextPrevious()
        {
            toolNext.Enabled = false;
            toolPrevious.Enabled = false;
            lblPreviousNext.Visible = false;

            if (m_dtEndDate > m_dtBeginDate.AddDays(6))
            {
                toolNext.Enabled = true;
                lblPreviousNext.Visible = true;
            }
            // The week start goes back to the range's first day.
            m_dtThisWeekStart = m_dtBeginDate;
        }

        /// <summary>
        /// Leaves the current week only when CheckDirty allows it. The open transaction is
        /// committed if the window has been saved with no unsaved changes since, and rolled back
        /// otherwise, so unsaved adds and
        /// deletes for this week are discarded. A fresh transaction then serves the next week.
        /// </summary>
        private void toolNext_Click(object sender, System.EventArgs e)
        {
            // Nothing moves unless CheckDirty allows it, so a Cancel at the prompt keeps the
            // current week and its pending changes.
            if (CheckDirty())
            {
                // Commit the transaction and start a new one.
                if (m_bSaved && !m_bDirty)
                {
                    m_sqlTran.Commit();
                    // The old transaction is finished either way, so a new one is needed before
                    // LoadData queries through it.
                    m_sqlTran = m_sqlConn.BeginTransaction();
                }
                else
                {
                    m_sqlTran.Rollback();
                    m_sqlTran = m_sqlConn.BeginTransaction();
                }

                // The week always moves by exactly seven days.
                m_dtThisWeekStart = m_dtThisWeekStart.AddDays(7);

                toolPrevious.Enabled = true;
                // Next turns off once the shown week reaches the end date. With begin B and end
                // B+13, one click gives start B+7, and B+13 >= B+13 disables it.
                if (m_dtThisWeekStart.AddDays(6) >= m_dtEndDate)
                {
                    toolNext.Enabled = false;
                }
                LoadHeader();
                LoadData();
            }
        }

        /// <summary>
        /// The same steps as toolNext_Click in the other direction, including the same
        /// commit-or-rollback choice and the same fresh transaction.
        /// </summary>
        private void toolPrevious_Click(object sender, System.EventArgs e)
        {
            if (CheckDirty())
            {
                // Commit the transaction and start a new one.
                if (m_bSaved && !m_bDirty)
                {
                    m_sqlTran.Commit();
                    m_sqlTran = m_sqlConn.BeginTransaction();
                }
                else
                {
                    m_sqlTran.Rollback();
                    m_sqlTran = m_sqlConn.BeginTransaction();
                }

                m_dtThisWeekStart = m_dtThisWeekStart.AddDays(-7);

                toolNext.Enabled = true;
                // Previous turns off when the new start minus six days is at or before the begin
                // date. Going back to B gives B-6 <= B, so it turns off; going from B+14 to B+7
                // gives B+1, so it stays on.
                if (m_dtThisWeekStart.AddDays(-6) <= m_dtBeginDate)
                {
                    toolPrevious.Enabled = false;
                }
                LoadHeader();
                LoadData();
            }
        }

        /// <summary>
        /// These Leave and TimeChanged handlers are wired in InitializeComponent and have empty
        /// bodies; a typed time takes effect only when btnAdd_Click reads it.
        /// </summary>
        private void wtHours1_Leave(object sender, System.EventArgs e)
        {
        }

        private void dtHours2_Leave(object sender, System.EventArgs e)
        {
        }

        private void dtHours3_Leave(object sender, System.EventArgs e)
        {
        }

        private void dtHours4_Leave(object sender, System.EventArgs e)
        {
        }

        private void dtHours5_Leave(object sender, System.EventArgs e)
        {
        }

        private void dtHours6_Leave(object sender, System.EventArgs e)
        {
        }

        private void dtHours7_Leave(object sender, System.EventArgs e)
        {
        }

        private void wtHours1_TimeChanged(object sender)
        {
        }

        private void dtHours2_TimeChanged(object sender)
        {
        }

        private void dtHours3_TimeChanged(object sender)
        {
        }

        private void dtHours4_TimeChanged(object sender)
        {
        }

        private void dtHours5_TimeChanged(object sender)
        {
        }

        private void dtHours6_TimeChanged(object sender)
        {
        }

        private void dtHours7_TimeChanged(object sender)
        {
        }

        /// <summary>
        /// Checks all seven days on one click, so several days can be added at once. A day
        /// qualifies when a code is picked and its time is above zero. It is accepted only if the
        /// new time plus that day's existing total is at most 1440: with 600 already recorded, 840
        /// is accepted and 841 brings up the limit message and focuses the entry.
        /// </summary>
        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            if (cbCode1.SelectedIndex > 0 && wtHours1.ValueMinutes > 0)
            {
                if (wtHours1.ValueMinutes + m_nTotals[0] <= 1440)
                {
                    // The insert runs inside m_sqlTran. The new row is kept only if that
                    // transaction is later committed by Save.
                    int nAbsenceId = SaveTempAbsence(m_dtThisWeekStart.AddDays(0).Date, 0, wtHours1.ValueMinutes);
                    // SetAbsence runs before the combo is reset because GetCode reads the combo's
                    // current selection; doing these in the other order would record code 0.
                    if (nAbsenceId != 0)
                        SetAbsence(wtHours1.ValueMinutes, this.GetCode(0), 0, nAbsenceId);
                    // Going back to the placeholder disables the time entry through
                    // CodeIndexChanged.
                    cbCode1.SelectedIndex = 0;
                    // SetAbsenceType counts days from 1 and recomputes day 1's type and its Tag
                    // for Save.
                    SetAbsenceType(1);
                }
                else
                {
                    MessageBox.Show(tbDay1Day.Text + " can not have more than 24 hours of absence time.", "24 Hour Limit Exceeded");
                    wtHours1.Focus();
                }
                SetDirty();
            }

            // Day 2 repeats the same steps with index 1, its own controls and SetAbsenceType(2);
            // the blocks below continue this pattern through day 7.
            if (cbCode2.SelectedIndex > 0 && dtHours2.ValueMinutes > 0)
            {
                if (dtHours2.ValueMinutes + m_nTotals[1] <= 1440)
                {
                    int nAbsenceId = SaveTempAbsence(m_dtThisWeekStart.AddDays(1).Date, 1, dtHours2.ValueMinutes);
                    if (nAbsenceId != 0)
                        SetAbsence(dtHours2.ValueMinutes, this.GetCode(1), 1, nAbsenceId);
                    cbCode2.SelectedIndex = 0;
                    SetAbsenceType(2);
                }
                else
                {
                    MessageBox.Show(tbDay2Day.Text + " can not have more than 24 hours of absence time.", "24 Hour Limit Exceeded");
                    dtHours2.Focus();
                }
                SetDirty();
            }

            if (cbCode3.SelectedIndex > 0 && dtHours3.ValueMinutes > 0)
            {
                if (dtHours3.ValueMinutes + m_nTotals[2] <= 1440)
                {
                    int nAbsenceId = SaveTempAbsence(m_dtThisWeekStart.AddDays(2).Date, 2, dtHours3.ValueMinutes);
                    if (nAbsenceId != 0)
                        SetAbsence(dtHours3.ValueMinutes, this.GetCode(2), 2, nAbsenceId);
                    cbCode3.SelectedIndex = 0;
                    SetAbsenceType(3);
                }
                else
                {
                    MessageBox.Show(tbDay3Day.Text + " can not have more than 24 hours of absence time.", "24 Hour Limit Exceeded");
                    dtHours3.Focus();
                }
                SetDirty();
            }

            if (cbCode4.SelectedIndex > 0 && dtHours4.ValueMinutes > 0)
            {
                if (dtHours4.ValueMinutes + m_nTotals[3] <= 1440)
                {
                    int nAbsenceId = SaveTempAbsence(m_dtThisWeekStart.AddDays(3).Date, 3, dtHours4.ValueMinutes);
                    if (nAbsenceId != 0)
                        SetAbsence(dtHours4.ValueMinutes, this.GetCode(3), 3, nAbsenceId);
                    cbCode4.SelectedIndex = 0;
                    SetAbsenceType(4);
                }
                else
                {
                    MessageBox.Show(tbDay4Day.Text + " can not have more than 24 hours of absence time.", "24 Hour Limit Exceeded");
                    dtHours4.Focus();
                }
                SetDirty();
            }

            if (cbCode5.SelectedIndex > 0 && dtHours5.ValueMinutes > 0)
            {
                if (dtHours5.ValueMinutes + m_nTotals[4] <= 1440)
                {
                    int nAbsenceId = SaveTempAbsence(m_dtThisWeekStart.AddDays(4).Date, 4, dtHours5.ValueMinutes);
                    if (nAbsenceId != 0)
                        SetAbsence(dtHours5.ValueMinutes, this.GetCode(4), 4, nAbsenceId);
                    cbCode5.SelectedIndex = 0;
                    SetAbsenceType(5);
                }
                else
                {
                    MessageBox.Show(tbDay5Day.Text + " can not have more than 24 hours of absence time.", "24 Hour Limit Exceeded");
                    dtHours5.Focus();
                }
                SetDirty();
            }

            if (cbCode6.SelectedIndex > 0 && dtHours6.ValueMinutes > 0)
            {
                if (dtHours6.ValueMinutes + m_nTotals[5] <= 1440)
                {
                    int nAbsenceId = SaveTempAbsence(m_dtThisWeekStart.AddDays(5).Date, 5, dtHours6.ValueMinutes);
                    if (nAbsenceId != 0)
                        SetAbsence(dtHours6.ValueMinutes, this.GetCode(5), 5, nAbsenceId);
                    cbCode6.SelectedIndex = 0;
                    SetAbsenceType(6);
                }
                else
                {
                    MessageBox.Show(tbDay6Day.Text + " can not have more than 24 hours of absence time.", "24 Hour Limit Exceeded");
                    dtHours6.Focus();
                }
                SetDirty();
            }

            if (cbCode7.SelectedIndex > 0 && dtHours7.ValueMinutes > 0)
            {
                // The limit is per day, so the same 1440 check applies to the last day on its own.
                if (dtHours7.ValueMinutes + m_nTotals[6] <= 1440)
                {
                    int nAbsenceId = SaveTempAbsence(m_dtThisWeekStart.AddDays(6).Date, 6, dtHours7.ValueMinutes);
                    if (nAbsenceId != 0)
                        SetAbsence(dtHours7.ValueMinutes, this.GetCode(6), 6, nAbsenceId);
                    cbCode7.SelectedIndex = 0;
                    SetAbsenceType(7);
                }
                else
                {
                    MessageBox.Show(tbDay7Day.Text + " can not have more than 24 hours of absence time.", "24 Hour Limit Exceeded");
                    dtHours7.Focus();
                }
                SetDirty();
            }
        }

        /// <summary>
        /// The second parameter is a day index from 0 to 6, handed to GetCode to read that day's
        /// combo. An active row (RecordStatus 1) is inserted with the current user and local time,
        /// inside the open transaction. Returns the new id, or 0 when the result is empty or an
        /// exception was shown and logged.
        /// </summary>
        private int SaveTempAbsence(DateTime dtAbsenceDate, int nAbsenceCode, int nMinutes)
        {
            int nAbsenceId = 0;
            try
            {
                WtAbsences wtAbs = new WtAbsences();
                wtAbs.AbsenceAddedBy = CyvaVik.Members.LoggedInEmployee;
                wtAbs.AbsenceAddedOn = DateTime.Now;
                wtAbs.AbsenceCode = GetCode(nAbsenceCode);
                wtAbs.AbsenceDate = dtAbsenceDate;
                wtAbs.AbsenceTime = nMinutes;
                wtAbs.EmpKey = m_TempKey;
                wtAbs.RecordStatus = 1;

                WtSqlResults results = wtAbs.Insert(m_sqlConn, m_sqlTran);
                if (results.RowCount > 0)
                {
                    // The new id is read as a decimal from the first column of the first result
                    // row and cast to int.
                    nAbsenceId = (int)results.GetValueAsDecimal(0, 0);
                }
            }
            catch (Exception except)
            {
                MessageBox.Show("Error temp save absence: " + except.Message, "Error");
                WaspLogger.Log(WtLogLevel.Error, "Exception temp save: " + except.Message);
            }

            return nAbsenceId;

        }

        /// <summary>
        /// Keeps a single selection across the seven lists. The other lists are cleared before
        /// Delete is enabled, because clearing one of them can raise its handler, whose else branch
        /// disables Delete. The delete caption is built from the hashtable entry: code text,
        /// duration, the day's date and sReason, which is always empty. The same caption goes on
        /// both the button and the context menu.
        /// </summary>
        private void lbAbsences1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbAbsences1.SelectedIndex > -1)
            {
                lbAbsences2.SelectedIndex = -1;
                lbAbsences3.SelectedIndex = -1;
                lbAbsences4.SelectedIndex = -1;
                lbAbsences5.SelectedIndex = -1;
                lbAbsences6.SelectedIndex = -1;
                lbAbsences7.SelectedIndex = -1;
                btnDelete.Enabled = true;
                WtDualObject wtDual = (WtDualObject)lbAbsences1.SelectedItem;
                m_DeleteID = wtDual.Id;

                // The id must be present in m_htAbsences, which SetAbsence ensures for every list
                // item.
                string sCode = ((oAbsences)m_htAbsences[m_DeleteID]).sReason;
                string sAbs = ((oAbsences)m_htAbsences[m_DeleteID]).sCode;
                int nMinutes = ((oAbsences)m_htAbsences[m_DeleteID]).nMinutes;
                string sMinutes = CyvaVik.Members.ConvertMinutesToDisplayString(nMinutes);
                string sDeleteLabel = "Delete " + sAbs + " " + sMinutes + " for " + m_dtThisWeekStart.AddDays(0).ToShortDateString() + " " + sCode;
                contextDelete.Text = sDeleteLabel;
                btnDelete.Text = sDeleteLabel;
                m_nFocusedList = 1;
            }
            else
            {
                // Without a selection, Delete is disabled and its caption reset.
                btnDelete.Enabled = false;
                btnDelete.Text = "Delete";
                m_DeleteID = 0;
            }
        }

        /// <summary>
        /// The same as day 1's handler, for day 2 with date offset 1 and list number 2; the
        /// handlers below follow the same pattern.
        /// </summary>
        private void lbAbsences2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbAbsences2.SelectedIndex > -1)
            {
                lbAbsences1.SelectedIndex = -1;
                lbAbsences3.SelectedIndex = -1;
                lbAbsences4.SelectedIndex = -1;
                lbAbsences5.SelectedIndex = -1;
                lbAbsences6.SelectedIndex = -1;
                lbAbsences7.SelectedIndex = -1;
                btnDelete.Enabled = true;
                WtDualObject wtDual = (WtDualObject)lbAbsences2.SelectedItem;
                m_DeleteID = wtDual.Id;

                string sCode = ((oAbsences)m_htAbsences[m_DeleteID]).sReason;
                string sAbs = ((oAbsences)m_htAbsences[m_DeleteID]).sCode;
                int nMinutes = ((oAbsences)m_htAbsences[m_DeleteID]).nMinutes;
                string sMinutes = CyvaVik.Members.ConvertMinutesToDisplayString(nMinutes);
                string sDeleteLabel = "Delete " + sAbs + " " + sMinutes + " for " + m_dtThisWeekStart.AddDays(1).ToShortDateString() + " " + sCode;
                contextDelete.Text = sDeleteLabel;
                btnDelete.Text = sDeleteLabel;
                m_nFocusedList = 2;
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.Text = "Delete";
            }
        }

        private void lbAbsences3_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbAbsences3.SelectedIndex > -1)
            {
                lbAbsences1.SelectedIndex = -1;
                lbAbsences2.SelectedIndex = -1;
                lbAbsences4.SelectedIndex = -1;
                lbAbsences5.SelectedIndex = -1;
                lbAbsences6.SelectedIndex = -1;
                lbAbsences7.SelectedIndex = -1;
                btnDelete.Enabled = true;
                WtDualObject wtDual = (WtDualObject)lbAbsences3.SelectedItem;
                m_DeleteID = wtDual.Id;

                string sCode = ((oAbsences)m_htAbsences[m_DeleteID]).sReason;
                string sAbs = ((oAbsences)m_htAbsences[m_DeleteID]).sCode;
                int nMinutes = ((oAbsences)m_htAbsences[m_DeleteID]).nMinutes;
                string sMinutes = CyvaVik.Members.ConvertMinutesToDisplayString(nMinutes);
                string sDeleteLabel = "Delete " + sAbs + " " + sMinutes + " for " + m_dtThisWeekStart.AddDays(2).ToShortDateString() + " " + sCode;
                contextDelete.Text = sDeleteLabel;
                btnDelete.Text = sDeleteLabel;
                m_nFocusedList = 3;
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.Text = "Delete";
            }
        }

        private void lbAbsences4_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbAbsences4.SelectedIndex > -1)
            {
                lbAbsences1.SelectedIndex = -1;
                lbAbsences2.SelectedIndex = -1;
                lbAbsences3.SelectedIndex = -1;
                lbAbsences5.SelectedIndex = -1;
                lbAbsences6.SelectedIndex = -1;
                lbAbsences7.SelectedIndex = -1;
                btnDelete.Enabled = true;
                WtDualObject wtDual = (WtDualObject)lbAbsences4.SelectedItem;
                m_DeleteID = wtDual.Id;

                string sCode = ((oAbsences)m_htAbsences[m_DeleteID]).sReason;
                string sAbs = ((oAbsences)m_htAbsences[m_DeleteID]).sCode;
                int nMinutes = ((oAbsences)m_htAbsences[m_DeleteID]).nMinutes;
                string sMinutes = CyvaVik.Members.ConvertMinutesToDisplayString(nMinutes);
                string sDeleteLabel = "Delete " + sAbs + " " + sMinutes + " for " + m_dtThisWeekStart.AddDays(3).ToShortDateString() + " " + sCode;
                contextDelete.Text = sDeleteLabel;
                btnDelete.Text = sDeleteLabel;
                m_nFocusedList = 4;
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.Text = "Delete";
            }
        }

        private void lbAbsences5_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbAbsences5.SelectedIndex > -1)
            {
                lbAbsences1.SelectedIndex = -1;
                lbAbsences2.SelectedIndex = -1;
                lbAbsences3.SelectedIndex = -1;
                lbAbsences4.SelectedIndex = -1;
                lbAbsences6.SelectedIndex = -1;
                lbAbsences7.SelectedIndex = -1;
                btnDelete.Enabled = true;
                WtDualObject wtDual = (WtDualObject)lbAbsences5.SelectedItem;
                m_DeleteID = wtDual.Id;

                string sCode = ((oAbsences)m_htAbsences[m_DeleteID]).sReason;
                string sAbs = ((oAbsences)m_htAbsences[m_DeleteID]).sCode;
                int nMinutes = ((oAbsences)m_htAbsences[m_DeleteID]).nMinutes;
                string sMinutes = CyvaVik.Members.ConvertMinutesToDisplayString(nMinutes);
                string sDeleteLabel = "Delete " + sAbs + " " + sMinutes + " for " + m_dtThisWeekStart.AddDays(4).ToShortDateString() + " " + sCode;
                contextDelete.Text = sDeleteLabel;
                btnDelete.Text = sDeleteLabel;
                m_nFocusedList = 5;
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.Text = "Delete";
            }
        }

        private void lbAbsences6_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbAbsences6.SelectedIndex > -1)
            {
                lbAbsences1.SelectedIndex = -1;
                lbAbsences2.SelectedIndex = -1;
                lbAbsences3.SelectedIndex = -1;
                lbAbsences4.SelectedIndex = -1;
                lbAbsences5.SelectedIndex = -1;
                lbAbsences7.SelectedIndex = -1;
                btnDelete.Enabled = true;
                WtDualObject wtDual = (WtDualObject)lbAbsences6.SelectedItem;
                m_DeleteID = wtDual.Id;

                string sCode = ((oAbsences)m_htAbsences[m_DeleteID]).sReason;
                string sAbs = ((oAbsences)m_htAbsences[m_DeleteID]).sCode;
                int nMinutes = ((oAbsences)m_htAbsences[m_DeleteID]).nMinutes;
                string sMinutes = CyvaVik.Members.ConvertMinutesToDisplayString(nMinutes);
                string sDeleteLabel = "Delete " + sAbs + " " + sMinutes + " for " + m_dtThisWeekStart.AddDays(5).ToShortDateString() + " " + sCode;
                contextDelete.Text = sDeleteLabel;
                btnDelete.Text = sDeleteLabel;
                m_nFocusedList = 6;
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.Text = "Delete";
            }
        }

        /// <summary>
        /// The last list uses date offset 6 and list number 7 and clears the other six lists.
        /// </summary>
        private void lbAbsences7_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbAbsences7.SelectedIndex > -1)
            {
                lbAbsences1.SelectedIndex = -1;
                lbAbsences2.SelectedIndex = -1;
                lbAbsences3.SelectedIndex = -1;
                lbAbsences4.SelectedIndex = -1;
                lbAbsences5.SelectedIndex = -1;
                lbAbsences6.SelectedIndex = -1;
                btnDelete.Enabled = true;
                WtDualObject wtDual = (WtDualObject)lbAbsences7.SelectedItem;
                m_DeleteID = wtDual.Id;

                string sCode = ((oAbsences)m_htAbsences[m_DeleteID]).sReason;
                string sAbs = ((oAbsences)m_htAbsences[m_DeleteID]).sCode;
                int nMinutes = ((oAbsences)m_htAbsences[m_DeleteID]).nMinutes;
                string sMinutes = CyvaVik.Members.ConvertMinutesToDisplayString(nMinutes);
                string sDeleteLabel = "Delete " + sAbs + " " + sMinutes + " for " + m_dtThisWeekStart.AddDays(6).ToShortDateString() + " " + sCode;
                contextDelete.Text = sDeleteLabel;
                btnDelete.Text = sDeleteLabel;
                m_nFocusedList = 7;
            }
            else
            {
                btnDelete.Enabled = false;
                btnDelete.Text = "Delete";
            }
        }

        /// <summary>
        /// Marks the selected absence row as MarkedForDelete with the current user and local time,
        /// inside the open transaction; it stays pending until Save commits. It then removes the
        /// item from the display and the day total. Exceptions are only logged.
        /// </summary>
        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            try
            {
                WtAbsences wtAbs = new WtAbsences();
                wtAbs.AddKeyField("absence_id");
                wtAbs.AbsenceId = m_DeleteID;

                if (wtAbs.Retrieve(m_sqlConn, m_sqlTran))
                {
                    wtAbs.AbsenceRemovedBy = CyvaVik.Members.LoggedInEmployee;
                    wtAbs.AbsenceRemovedOn = DateTime.Now;
                    wtAbs.RecordStatus = (int)RecordStatus.MarkedForDelete;
                    wtAbs.Update(m_sqlConn, m_sqlTran);
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.Error, "Error deleting absence: Failed to retrieve: " + m_DeleteID.ToString());
                }

                // The day total drops by the time read from the database row. If Retrieve failed,
                // the row is left unmarked but the list item is still removed.
                RemoveAbsence(m_DeleteID, wtAbs.AbsenceTime);
                m_htAbsences.Remove(m_DeleteID);

                // RemoveAbsence updated only the day total, so the weekly sum is recomputed here.
                TotalWeekly();

                // The delete counts as an unsaved change until Save commits it.
                SetDirty();
            }
            catch (Exception except)
            {
                WaspLogger.Log(WtLogLevel.Error, "Exception deleting absence: " + except.Message);
            }

        }

        /// <summary>
        /// Searches the days in order and removes the first item carrying this id. It then
        /// subtracts the time from that day's total, refreshes the total box and recomputes the
        /// day's type. If no list holds the id, nothing changes.
        /// </summary>
        private void RemoveAbsence(int nAbsenceId, int nAbsenceTime)
        {
            for (int i = 0; i < lbAbsences1.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences1.Items[i];
                if (nAbsenceId == wtDual.Id)
                {
                    lbAbsences1.Items.RemoveAt(i);
                    m_nTotals[0] -= nAbsenceTime;
                    tbTotal1.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[0]);
                    SetAbsenceType(1);
                    return;
                }
            }
            for (int i = 0; i < lbAbsences2.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences2.Items[i];
                if (nAbsenceId == wtDual.Id)
                {
                    lbAbsences2.Items.RemoveAt(i);
                    m_nTotals[1] -= nAbsenceTime;
                    tbTotal2.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[1]);
                    SetAbsenceType(2);
                    return;
                }
            }
            for (int i = 0; i < lbAbsences3.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences3.Items[i];
                if (nAbsenceId == wtDual.Id)
                {
                    lbAbsences3.Items.RemoveAt(i);
                    m_nTotals[2] -= nAbsenceTime;
                    tbTotal3.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[2]);
                    SetAbsenceType(3);
                    return;
                }
            }
            for (int i = 0; i < lbAbsences4.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences4.Items[i];
                if (nAbsenceId == wtDual.Id)
                {
                    lbAbsences4.Items.RemoveAt(i);
                    m_nTotals[3] -= nAbsenceTime;
                    tbTotal4.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[3]);
                    SetAbsenceType(4);
                    return;
                }
            }
            for (int i = 0; i < lbAbsences5.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences5.Items[i];
                if (nAbsenceId == wtDual.Id)
                {
                    lbAbsences5.Items.RemoveAt(i);
                    m_nTotals[4] -= nAbsenceTime;
                    tbTotal5.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[4]);
                    SetAbsenceType(5);
                    return;
                }
            }
            for (int i = 0; i < lbAbsences6.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences6.Items[i];
                if (nAbsenceId == wtDual.Id)
                {
                    lbAbsences6.Items.RemoveAt(i);
                    m_nTotals[5] -= nAbsenceTime;
                    tbTotal6.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[5]);
                    SetAbsenceType(6);
                    return;
                }
            }
            for (int i = 0; i < lbAbsences7.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences7.Items[i];
                if (nAbsenceId == wtDual.Id)
                {
                    lbAbsences7.Items.RemoveAt(i);
                    m_nTotals[6] -= nAbsenceTime;
                    tbTotal7.Text = CyvaVik.Members.ConvertMinutesToDisplayString(m_nTotals[6]);
                    SetAbsenceType(7);
                    return;
                }
            }
        }

        /// <summary>
        /// The context menu deletes only when a list selection has enabled the button, so both act
        /// on the same m_DeleteID.
        /// </summary>
        private void contextDelete_Click(object sender, System.EventArgs e)
        {
            if (btnDelete.Enabled)
            {
                this.btnDelete_Click(null, null);
            }
        }

        /// <summary>
        /// Maps days 1 to 7 to their list and total box; any other value does nothing.
        /// </summary>
        private void SetAbsenceType(int nDay)
        {
            switch (nDay)
            {
                case 1:
                    SetAbsenceType(lbAbsences1, tbTotal1);
                    break;
                case 2:
                    SetAbsenceType(lbAbsences2, tbTotal2);
                    break;
                case 3:
                    SetAbsenceType(lbAbsences3, tbTotal3);
                    break;
                case 4:
                    SetAbsenceType(lbAbsences4, tbTotal4);
                    break;
                case 5:
                    SetAbsenceType(lbAbsences5, tbTotal5);
                    break;
                case 6:
                    SetAbsenceType(lbAbsences6, tbTotal6);
                    break;
                case 7:
                    SetAbsenceType(lbAbsences7, tbTotal7);
                    break;
            }

        }

        /// <summary>
        /// Classifies a day's entries as -2 paid with overtime, -1 paid, -3 unpaid or -4 mixed, and
        /// stores a code in the total box's Tag for Save. For example, a paid code 5 followed by an
        /// unpaid code 7 gives -1 and 5 after the first item, then -3 differs, so both become -4.
        /// When all items agree, the last item's code wins. An empty list leaves 0 and 0.
        /// </summary>
        private void SetAbsenceType(ListBox lbAbsences, TextBox tbTotal)
        {
            int nPaid = 0;
            int nCode = 0;

            for (int i = 0; i < lbAbsences.Items.Count; i++)
            {
                WtDualObject wtDual = (WtDualObject)lbAbsences.Items[i];
                bool bPaid = ((oAbsences)m_htAbsences[wtDual.Id]).bPaid;
                bool bOvertime = ((oAbsences)m_htAbsences[wtDual.Id]).bOvertime;
                int nEachPaid = 0;

                if (bPaid == true && bOvertime == true)
                {
                    nEachPaid = -2;
                }
                else if (bPaid == true)
                {
                    nEachPaid = -1;
                }
                else
                {
                    nEachPaid = -3;
                }

                // Once mixed, the value stays -4, because no item's own value can equal -4.
                if (i > 0 && nPaid != nEachPaid)
                {
                    nPaid = -4;
                    nCode = -4;
                }
                else
                {
                    nCode = ((oAbsences)m_htAbsences[wtDual.Id]).nCode;
                    nPaid = nEachPaid;
                }
            }
            // The class value is passed on as the color type.
            SetTotalColor(tbTotal, nPaid);
            // Save casts this boxed int into TcOtherCode, so it must always be an int.
            tbTotal.Tag = (object)nCode;
        }

        /// <summary>
        /// 1 gives light blue with black text, 2 green with white, 3 red with white, and any other
        /// positive value purple with white. Zero or negative values reset to tbDay1Date's
        /// background with black text.
        /// </summary>
        private void SetTotalColor(TextBox tbTotal, int nType)
        {
            if (nType > 0)
            {
                if (nType == 1)
                {
                    tbTotal.BackColor = Color.LightBlue;
                    tbTotal.ForeColor = Color.Black;
                }
                else if (nType == 2)
                {
                    tbTotal.BackColor = Color.Green;
                    tbTotal.ForeColor = Color.White;
                }
                else if (nType == 3)
                {
                    tbTotal.BackColor = Color.Red;
                    tbTotal.ForeColor = Color.White;
                }
                else
                {
                    tbTotal.BackColor = Color.Purple;
                    tbTotal.ForeColor = Color.White;
                }
            }
            else
            {
                tbTotal.BackColor = tbDay1Date.BackColor;
                tbTotal.ForeColor = Color.Black;
            }

        }

        /// <summary>
        /// Wired to the Add Reason menu item, which Absences_Load hides.
        /// </summary>
        private void contextReason_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// A right click selects the item under the pointer before the context menu opens, so
        /// Delete acts on that item. Off the items, IndexFromPoint gives -1, which clears the
        /// selection and disables Delete; the six handlers below do the same for their lists.
        /// </summary>
        private void lbAbsences1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = this.lbAbsences1.IndexFromPoint(e.Location);
                this.lbAbsences1.SelectedIndex = index;
            }
        }

        private void lbAbsences2_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = this.lbAbsences2.IndexFromPoint(e.Location);
                this.lbAbsences2.SelectedIndex = index;
            }
        }

        private void lbAbsences3_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = this.lbAbsences3.IndexFromPoint(e.Location);
                this.lbAbsences3.SelectedIndex = index;
            }
        }

        private void lbAbsences4_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = this.lbAbsences4.IndexFromPoint(e.Location);
                this.lbAbsences4.SelectedIndex = index;
            }
        }

        private void lbAbsences5_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = this.lbAbsences5.IndexFromPoint(e.Location);
                this.lbAbsences5.SelectedIndex = index;
            }
        }

        private void lbAbsences6_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = this.lbAbsences6.IndexFromPoint(e.Location);
                this.lbAbsences6.SelectedIndex = index;
            }
        }

        private void lbAbsences7_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                int index = this.lbAbsences7.IndexFromPoint(e.Location);
                this.lbAbsences7.SelectedIndex = index;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds toolTip1 and contextMenu, which are created with this container and released in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbCode1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.TextBox tbDay1Date;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.TextBox tbDay7Date;
        private System.Windows.Forms.ComboBox cbCode7;
        private System.Windows.Forms.TextBox tbDay6Date;
        private System.Windows.Forms.ComboBox cbCode6;
        private System.Windows.Forms.TextBox tbDay5Date;
        private System.Windows.Forms.ComboBox cbCode5;
        private System.Windows.Forms.TextBox tbDay4Date;
        private System.Windows.Forms.ComboBox cbCode4;
        private System.Windows.Forms.TextBox tbDay3Date;
        private System.Windows.Forms.ComboBox cbCode3;
        private System.Windows.Forms.TextBox tbDay2Date;
        private System.Windows.Forms.ComboBox cbCode2;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.TextBox tbDay1Day;
        private System.Windows.Forms.TextBox tbDay2Day;
        private System.Windows.Forms.TextBox tbDay3Day;
        private System.Windows.Forms.TextBox tbDay4Day;
        private System.Windows.Forms.TextBox tbDay5Day;
        private System.Windows.Forms.TextBox tbDay6Day;
        private System.Windows.Forms.TextBox tbDay7Day;
        private System.Windows.Forms.TextBox tbPaid1;
        private System.Windows.Forms.TextBox tbPaid2;
        private System.Windows.Forms.TextBox tbPaid3;
        private System.Windows.Forms.TextBox tbPaid4;
        private System.Windows.Forms.TextBox tbPaid5;
        private System.Windows.Forms.TextBox tbPaid6;
        private System.Windows.Forms.TextBox tbPaid7;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolPrevious;
        private System.Windows.Forms.ToolStripButton toolNext;
        private WtTime wtHours1;
        private WtTime dtHours2;
        private WtTime dtHours3;
        private WtTime dtHours4;
        private WtTime dtHours5;
        private WtTime dtHours6;
        private WtTime dtHours7;
        private System.Windows.Forms.Label lblPreviousNext;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lbAbsences2;
        private System.Windows.Forms.Button btnDelete;
        private XPExplorerBar.XPTextBox tbTotal1;
        private System.Windows.Forms.ListBox lbAbsences1;
        private System.Windows.Forms.ListBox lbAbsences3;
        private System.Windows.Forms.ListBox lbAbsences4;
        private System.Windows.Forms.ListBox lbAbsences5;
        private System.Windows.Forms.ListBox lbAbsences6;
        private System.Windows.Forms.ListBox lbAbsences7;
        private XPExplorerBar.XPTextBox tbTotal2;
        private XPExplorerBar.XPTextBox tbTotal3;
        private XPExplorerBar.XPTextBox tbTotal4;
        private XPExplorerBar.XPTextBox tbTotal5;
        private XPExplorerBar.XPTextBox tbTotal6;
        private XPExplorerBar.XPTextBox tbTotal7;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbWeekly;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem contextDelete;
        private System.Windows.Forms.ToolStripMenuItem contextReason;

        /// <summary>
        /// Disposes the component container before the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires the handlers. Each time entry starts with
        /// ValueMinutes 720, IsHours false and IsModified true; Absences_Load and ClearDirty
        /// override these. Only lists 1 and 2 get the context menu here, and Absences_Load assigns
        /// it to all seven.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Absences));
            this.btnOK = new System.Windows.Forms.Button();
            this.cbCode1 = new System.Windows.Forms.ComboBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tbDay2Day = new System.Windows.Forms.TextBox();
            this.tbDay1Day = new System.Windows.Forms.TextBox();
            this.tbDay7Date = new System.Windows.Forms.TextBox();
            this.cbCode7 = new System.Windows.Forms.ComboBox();
            this.tbDay6Date = new System.Windows.Forms.TextBox();
            this.cbCode6 = new System.Windows.Forms.ComboBox();
            this.tbDay5Date = new System.Windows.Forms.TextBox();
            this.cbCode5 = new System.Windows.Forms.ComboBox();
            this.tbDay4Date = new System.Windows.Forms.TextBox();
            this.cbCode4 = new System.Windows.Forms.ComboBox();
            this.tbDay3Date = new System.Windows.Forms.TextBox();
            this.cbCode3 = new System.Windows.Forms.ComboBox();
            this.tbDay2Date = new System.Windows.Forms.TextBox();
            this.cbCode2 = new System.Windows.Forms.ComboBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.tbDay1Date = new System.Windows.Forms.TextBox();
            this.lblTime = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.tbDay3Day = new System.Windows.Forms.TextBox();
            this.tbDay4Day = new System.Windows.Forms.TextBox();
            this.tbDay5Day = new System.Windows.Forms.TextBox();
            this.tbDay6Day = new System.Windows.Forms.TextBox();
            this.tbDay7Day = new System.Windows.Forms.TextBox();
            this.tbPaid1 = new System.Windows.Forms.TextBox();
            this.tbPaid2 = new System.Windows.Forms.TextBox();
            this.tbPaid3 = new System.Windows.Forms.TextBox();
            this.tbPaid4 = new System.Windows.Forms.TextBox();
            this.tbPaid5 = new System.Windows.Forms.TextBox();
            this.tbPaid6 = new System.Windows.Forms.TextBox();
            this.tbPaid7 = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolNext = new System.Windows.Forms.ToolStripButton();
            this.lblPreviousNext = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lbAbsences2 = new System.Windows.Forms.ListBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tbTotal1 = new XPExplorerBar.XPTextBox();
            this.lbAbsences1 = new System.Windows.Forms.ListBox();
            this.lbAbsences3 = new System.Windows.Forms.ListBox();
            this.lbAbsences4 = new System.Windows.Forms.ListBox();
            this.lbAbsences5 = new System.Windows.Forms.ListBox();
            this.lbAbsences6 = new System.Windows.Forms.ListBox();
            this.lbAbsences7 = new System.Windows.Forms.ListBox();
            this.tbTotal2 = new XPExplorerBar.XPTextBox();
            this.tbTotal3 = new XPExplorerBar.XPTextBox();
            this.tbTotal4 = new XPExplorerBar.XPTextBox();
            this.tbTotal5 = new XPExplorerBar.XPTextBox();
            this.tbTotal6 = new XPExplorerBar.XPTextBox();
            this.tbTotal7 = new XPExplorerBar.XPTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbWeekly = new System.Windows.Forms.TextBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextReason = new System.Windows.Forms.ToolStripMenuItem();
            this.dtHours7 = new WtTime();
            this.dtHours6 = new WtTime();
            this.dtHours5 = new WtTime();
            this.dtHours4 = new WtTime();
            this.dtHours3 = new WtTime();
            this.dtHours2 = new WtTime();
            this.wtHours1 = new WtTime();
            this.toolStrip.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(623, 467);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 24;
            this.btnOK.Text = "**&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cbCode1
            // 
            this.cbCode1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode1.FormattingEnabled = true;
            this.cbCode1.Location = new System.Drawing.Point(95, 90);
            this.cbCode1.Name = "cbCode1";
            this.cbCode1.Size = new System.Drawing.Size(94, 21);
            this.cbCode1.TabIndex = 0;
            this.cbCode1.SelectedIndexChanged += new System.EventHandler(this.cbCode1_SelectedIndexChanged);
            // 
            // tbDay2Day
            // 
            this.tbDay2Day.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay2Day.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay2Day.Location = new System.Drawing.Point(192, 58);
            this.tbDay2Day.Name = "tbDay2Day";
            this.tbDay2Day.ReadOnly = true;
            this.tbDay2Day.Size = new System.Drawing.Size(94, 13);
            this.tbDay2Day.TabIndex = 48;
            this.tbDay2Day.TabStop = false;
            this.tbDay2Day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay1Day
            // 
            this.tbDay1Day.BackColor = System.Drawing.SystemColors.Control;
            this.tbDay1Day.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay1Day.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay1Day.Location = new System.Drawing.Point(95, 58);
            this.tbDay1Day.Name = "tbDay1Day";
            this.tbDay1Day.ReadOnly = true;
            this.tbDay1Day.Size = new System.Drawing.Size(94, 13);
            this.tbDay1Day.TabIndex = 47;
            this.tbDay1Day.TabStop = false;
            this.tbDay1Day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay7Date
            // 
            this.tbDay7Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay7Date.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay7Date.Location = new System.Drawing.Point(677, 74);
            this.tbDay7Date.Name = "tbDay7Date";
            this.tbDay7Date.ReadOnly = true;
            this.tbDay7Date.Size = new System.Drawing.Size(94, 13);
            this.tbDay7Date.TabIndex = 43;
            this.tbDay7Date.TabStop = false;
            this.tbDay7Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cbCode7
            // 
            this.cbCode7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode7.FormattingEnabled = true;
            this.cbCode7.Location = new System.Drawing.Point(677, 90);
            this.cbCode7.Name = "cbCode7";
            this.cbCode7.Size = new System.Drawing.Size(94, 21);
            this.cbCode7.TabIndex = 12;
            this.cbCode7.SelectedIndexChanged += new System.EventHandler(this.cbCode7_SelectedIndexChanged);
            // 
            // tbDay6Date
            // 
            this.tbDay6Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay6Date.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay6Date.Location = new System.Drawing.Point(580, 74);
            this.tbDay6Date.Name = "tbDay6Date";
            this.tbDay6Date.ReadOnly = true;
            this.tbDay6Date.Size = new System.Drawing.Size(94, 13);
            this.tbDay6Date.TabIndex = 37;
            this.tbDay6Date.TabStop = false;
            this.tbDay6Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cbCode6
            // 
            this.cbCode6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode6.FormattingEnabled = true;
            this.cbCode6.Location = new System.Drawing.Point(580, 90);
            this.cbCode6.Name = "cbCode6";
            this.cbCode6.Size = new System.Drawing.Size(94, 21);
            this.cbCode6.TabIndex = 10;
            this.cbCode6.SelectedIndexChanged += new System.EventHandler(this.cbCode6_SelectedIndexChanged);
            // 
            // tbDay5Date
            // 
            this.tbDay5Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay5Date.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay5Date.Location = new System.Drawing.Point(483, 74);
            this.tbDay5Date.Name = "tbDay5Date";
            this.tbDay5Date.ReadOnly = true;
            this.tbDay5Date.Size = new System.Drawing.Size(94, 13);
            this.tbDay5Date.TabIndex = 31;
            this.tbDay5Date.TabStop = false;
            this.tbDay5Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cbCode5
            // 
            this.cbCode5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode5.FormattingEnabled = true;
            this.cbCode5.Location = new System.Drawing.Point(483, 90);
            this.cbCode5.Name = "cbCode5";
            this.cbCode5.Size = new System.Drawing.Size(94, 21);
            this.cbCode5.TabIndex = 8;
            this.cbCode5.SelectedIndexChanged += new System.EventHandler(this.cbCode5_SelectedIndexChanged);
            // 
            // tbDay4Date
            // 
            this.tbDay4Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay4Date.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay4Date.Location = new System.Drawing.Point(386, 74);
            this.tbDay4Date.Name = "tbDay4Date";
            this.tbDay4Date.ReadOnly = true;
            this.tbDay4Date.Size = new System.Drawing.Size(94, 13);
            this.tbDay4Date.TabIndex = 25;
            this.tbDay4Date.TabStop = false;
            this.tbDay4Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cbCode4
            // 
            this.cbCode4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode4.FormattingEnabled = true;
            this.cbCode4.Location = new System.Drawing.Point(386, 90);
            this.cbCode4.Name = "cbCode4";
            this.cbCode4.Size = new System.Drawing.Size(94, 21);
            this.cbCode4.TabIndex = 6;
            this.cbCode4.SelectedIndexChanged += new System.EventHandler(this.cbCode4_SelectedIndexChanged);
            // 
            // tbDay3Date
            // 
            this.tbDay3Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay3Date.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay3Date.Location = new System.Drawing.Point(289, 74);
            this.tbDay3Date.Name = "tbDay3Date";
            this.tbDay3Date.ReadOnly = true;
            this.tbDay3Date.Size = new System.Drawing.Size(94, 13);
            this.tbDay3Date.TabIndex = 19;
            this.tbDay3Date.TabStop = false;
            this.tbDay3Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cbCode3
            // 
            this.cbCode3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode3.FormattingEnabled = true;
            this.cbCode3.Location = new System.Drawing.Point(289, 90);
            this.cbCode3.Name = "cbCode3";
            this.cbCode3.Size = new System.Drawing.Size(94, 21);
            this.cbCode3.TabIndex = 4;
            this.cbCode3.SelectedIndexChanged += new System.EventHandler(this.cbCode3_SelectedIndexChanged);
            // 
            // tbDay2Date
            // 
            this.tbDay2Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay2Date.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay2Date.Location = new System.Drawing.Point(192, 74);
            this.tbDay2Date.Name = "tbDay2Date";
            this.tbDay2Date.ReadOnly = true;
            this.tbDay2Date.Size = new System.Drawing.Size(94, 13);
            this.tbDay2Date.TabIndex = 13;
            this.tbDay2Date.TabStop = false;
            this.tbDay2Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cbCode2
            // 
            this.cbCode2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCode2.FormattingEnabled = true;
            this.cbCode2.Location = new System.Drawing.Point(192, 90);
            this.cbCode2.Name = "cbCode2";
            this.cbCode2.Size = new System.Drawing.Size(94, 21);
            this.cbCode2.TabIndex = 2;
            this.cbCode2.SelectedIndexChanged += new System.EventHandler(this.cbCode2_SelectedIndexChanged);
            // 
            // lblCode
            // 
            this.lblCode.AutoSize = true;
            this.lblCode.Location = new System.Drawing.Point(12, 95);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(40, 13);
            this.lblCode.TabIndex = 10;
            this.lblCode.Text = "**Code";
            // 
            // tbDay1Date
            // 
            this.tbDay1Date.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay1Date.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay1Date.Location = new System.Drawing.Point(95, 74);
            this.tbDay1Date.Name = "tbDay1Date";
            this.tbDay1Date.ReadOnly = true;
            this.tbDay1Date.Size = new System.Drawing.Size(94, 13);
            this.tbDay1Date.TabIndex = 7;
            this.tbDay1Date.TabStop = false;
            this.tbDay1Date.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(12, 114);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(89, 13);
            this.lblTime.TabIndex = 9;
            this.lblTime.Text = "**Hours : Minutes";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(12, 467);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 26;
            this.btnHelp.Text = "**&Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // tbDay3Day
            // 
            this.tbDay3Day.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay3Day.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay3Day.Location = new System.Drawing.Point(289, 58);
            this.tbDay3Day.Name = "tbDay3Day";
            this.tbDay3Day.ReadOnly = true;
            this.tbDay3Day.Size = new System.Drawing.Size(94, 13);
            this.tbDay3Day.TabIndex = 49;
            this.tbDay3Day.TabStop = false;
            this.tbDay3Day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay4Day
            // 
            this.tbDay4Day.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay4Day.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay4Day.Location = new System.Drawing.Point(386, 58);
            this.tbDay4Day.Name = "tbDay4Day";
            this.tbDay4Day.ReadOnly = true;
            this.tbDay4Day.Size = new System.Drawing.Size(94, 13);
            this.tbDay4Day.TabIndex = 50;
            this.tbDay4Day.TabStop = false;
            this.tbDay4Day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay5Day
            // 
            this.tbDay5Day.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay5Day.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay5Day.Location = new System.Drawing.Point(483, 58);
            this.tbDay5Day.Name = "tbDay5Day";
            this.tbDay5Day.ReadOnly = true;
            this.tbDay5Day.Size = new System.Drawing.Size(94, 13);
            this.tbDay5Day.TabIndex = 51;
            this.tbDay5Day.TabStop = false;
            this.tbDay5Day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay6Day
            // 
            this.tbDay6Day.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay6Day.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay6Day.Location = new System.Drawing.Point(580, 58);
            this.tbDay6Day.Name = "tbDay6Day";
            this.tbDay6Day.ReadOnly = true;
            this.tbDay6Day.Size = new System.Drawing.Size(94, 13);
            this.tbDay6Day.TabIndex = 52;
            this.tbDay6Day.TabStop = false;
            this.tbDay6Day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbDay7Day
            // 
            this.tbDay7Day.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbDay7Day.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.tbDay7Day.Location = new System.Drawing.Point(677, 58);
            this.tbDay7Day.Name = "tbDay7Day";
            this.tbDay7Day.ReadOnly = true;
            this.tbDay7Day.Size = new System.Drawing.Size(94, 13);
            this.tbDay7Day.TabIndex = 53;
            this.tbDay7Day.TabStop = false;
            this.tbDay7Day.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPaid1
            // 
            this.tbPaid1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPaid1.Location = new System.Drawing.Point(95, 131);
            this.tbPaid1.Name = "tbPaid1";
            this.tbPaid1.ReadOnly = true;
            this.tbPaid1.Size = new System.Drawing.Size(94, 13);
            this.tbPaid1.TabIndex = 56;
            this.tbPaid1.TabStop = false;
            this.tbPaid1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPaid2
            // 
            this.tbPaid2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPaid2.Location = new System.Drawing.Point(192, 131);
            this.tbPaid2.Name = "tbPaid2";
            this.tbPaid2.ReadOnly = true;
            this.tbPaid2.Size = new System.Drawing.Size(94, 13);
            this.tbPaid2.TabIndex = 57;
            this.tbPaid2.TabStop = false;
            this.tbPaid2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPaid3
            // 
            this.tbPaid3.BackColor = System.Drawing.SystemColors.Control;
            this.tbPaid3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPaid3.Location = new System.Drawing.Point(289, 131);
            this.tbPaid3.Name = "tbPaid3";
            this.tbPaid3.ReadOnly = true;
            this.tbPaid3.Size = new System.Drawing.Size(94, 13);
            this.tbPaid3.TabIndex = 58;
            this.tbPaid3.TabStop = false;
            this.tbPaid3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPaid4
            // 
            this.tbPaid4.BackColor = System.Drawing.SystemColors.Control;
            this.tbPaid4.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPaid4.Location = new System.Drawing.Point(386, 131);
            this.tbPaid4.Name = "tbPaid4";
            this.tbPaid4.ReadOnly = true;
            this.tbPaid4.Size = new System.Drawing.Size(94, 13);
            this.tbPaid4.TabIndex = 59;
            this.tbPaid4.TabStop = false;
            this.tbPaid4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPaid5
            // 
            this.tbPaid5.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPaid5.Location = new System.Drawing.Point(483, 131);
            this.tbPaid5.Name = "tbPaid5";
            this.tbPaid5.ReadOnly = true;
            this.tbPaid5.Size = new System.Drawing.Size(94, 13);
            this.tbPaid5.TabIndex = 60;
            this.tbPaid5.TabStop = false;
            this.tbPaid5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPaid6
            // 
            this.tbPaid6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPaid6.Location = new System.Drawing.Point(580, 131);
            this.tbPaid6.Name = "tbPaid6";
            this.tbPaid6.ReadOnly = true;
            this.tbPaid6.Size = new System.Drawing.Size(94, 13);
            this.tbPaid6.TabIndex = 61;
            this.tbPaid6.TabStop = false;
            this.tbPaid6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbPaid7
            // 
            this.tbPaid7.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPaid7.Location = new System.Drawing.Point(677, 131);
            this.tbPaid7.Name = "tbPaid7";
            this.tbPaid7.ReadOnly = true;
            this.tbPaid7.Size = new System.Drawing.Size(94, 13);
            this.tbPaid7.TabIndex = 62;
            this.tbPaid7.TabStop = false;
            this.tbPaid7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(704, 467);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 25;
            this.btnCancel.Text = "**&Exit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(12, 452);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(768, 10);
            this.groupBox1.TabIndex = 65;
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
            this.toolStrip.Size = new System.Drawing.Size(784, 52);
            this.toolStrip.TabIndex = 27;
            this.toolStrip.Text = "toolStrip1";
            // 
            // toolPrevious
            // 
            this.toolPrevious.Image = ((System.Drawing.Image)(resources.GetObject("toolPrevious.Image")));
            this.toolPrevious.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrevious.Name = "toolPrevious";
            this.toolPrevious.Size = new System.Drawing.Size(94, 49);
            this.toolPrevious.Text = "**&Previous Week";
            this.toolPrevious.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolPrevious.Click += new System.EventHandler(this.toolPrevious_Click);
            // 
            // toolNext
            // 
            this.toolNext.Image = ((System.Drawing.Image)(resources.GetObject("toolNext.Image")));
            this.toolNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolNext.Name = "toolNext";
            this.toolNext.Size = new System.Drawing.Size(76, 49);
            this.toolNext.Text = "**&Next Week";
            this.toolNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolNext.Click += new System.EventHandler(this.toolNext_Click);
            // 
            // lblPreviousNext
            // 
            this.lblPreviousNext.AutoSize = true;
            this.lblPreviousNext.Location = new System.Drawing.Point(142, 441);
            this.lblPreviousNext.Name = "lblPreviousNext";
            this.lblPreviousNext.Size = new System.Drawing.Size(517, 13);
            this.lblPreviousNext.TabIndex = 23;
            this.lblPreviousNext.Text = "This pay period includes more than one week. Use the Previous and Next buttons to select the week to edit.";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(95, 150);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(678, 23);
            this.btnAdd.TabIndex = 14;
            this.btnAdd.Text = "Add Absence";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lbAbsences2
            // 
            this.lbAbsences2.ContextMenuStrip = this.contextMenu;
            this.lbAbsences2.FormattingEnabled = true;
            this.lbAbsences2.Location = new System.Drawing.Point(192, 179);
            this.lbAbsences2.Name = "lbAbsences2";
            this.lbAbsences2.Size = new System.Drawing.Size(94, 186);
            this.lbAbsences2.TabIndex = 16;
            this.lbAbsences2.SelectedIndexChanged += new System.EventHandler(this.lbAbsences2_SelectedIndexChanged);
            this.lbAbsences2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAbsences2_MouseDown);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(95, 415);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(385, 23);
            this.btnDelete.TabIndex = 22;
            this.btnDelete.Text = "Delete Absence";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // tbTotal1
            // 
            this.tbTotal1.Location = new System.Drawing.Point(95, 365);
            this.tbTotal1.Name = "tbTotal1";
            this.tbTotal1.ReadOnly = true;
            this.tbTotal1.Size = new System.Drawing.Size(94, 20);
            this.tbTotal1.TabIndex = 71;
            this.tbTotal1.TabStop = false;
            // 
            // lbAbsences1
            // 
            this.lbAbsences1.ContextMenuStrip = this.contextMenu;
            this.lbAbsences1.FormattingEnabled = true;
            this.lbAbsences1.Location = new System.Drawing.Point(95, 179);
            this.lbAbsences1.Name = "lbAbsences1";
            this.lbAbsences1.Size = new System.Drawing.Size(94, 186);
            this.lbAbsences1.TabIndex = 15;
            this.lbAbsences1.SelectedIndexChanged += new System.EventHandler(this.lbAbsences1_SelectedIndexChanged);
            this.lbAbsences1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAbsences1_MouseDown);
            // 
            // lbAbsences3
            // 
            this.lbAbsences3.FormattingEnabled = true;
            this.lbAbsences3.Location = new System.Drawing.Point(289, 179);
            this.lbAbsences3.Name = "lbAbsences3";
            this.lbAbsences3.Size = new System.Drawing.Size(94, 186);
            this.lbAbsences3.TabIndex = 17;
            this.lbAbsences3.SelectedIndexChanged += new System.EventHandler(this.lbAbsences3_SelectedIndexChanged);
            this.lbAbsences3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAbsences3_MouseDown);
            // 
            // lbAbsences4
            // 
            this.lbAbsences4.FormattingEnabled = true;
            this.lbAbsences4.Location = new System.Drawing.Point(386, 179);
            this.lbAbsences4.Name = "lbAbsences4";
            this.lbAbsences4.Size = new System.Drawing.Size(94, 186);
            this.lbAbsences4.TabIndex = 18;
            this.lbAbsences4.SelectedIndexChanged += new System.EventHandler(this.lbAbsences4_SelectedIndexChanged);
            this.lbAbsences4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAbsences4_MouseDown);
            // 
            // lbAbsences5
            // 
            this.lbAbsences5.FormattingEnabled = true;
            this.lbAbsences5.Location = new System.Drawing.Point(483, 179);
            this.lbAbsences5.Name = "lbAbsences5";
            this.lbAbsences5.Size = new System.Drawing.Size(94, 186);
            this.lbAbsences5.TabIndex = 19;
            this.lbAbsences5.SelectedIndexChanged += new System.EventHandler(this.lbAbsences5_SelectedIndexChanged);
            this.lbAbsences5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAbsences5_MouseDown);
            // 
            // lbAbsences6
            // 
            this.lbAbsences6.FormattingEnabled = true;
            this.lbAbsences6.Location = new System.Drawing.Point(580, 179);
            this.lbAbsences6.Name = "lbAbsences6";
            this.lbAbsences6.Size = new System.Drawing.Size(94, 186);
            this.lbAbsences6.TabIndex = 20;
            this.lbAbsences6.SelectedIndexChanged += new System.EventHandler(this.lbAbsences6_SelectedIndexChanged);
            this.lbAbsences6.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAbsences6_MouseDown);
            // 
            // lbAbsences7
            // 
            this.lbAbsences7.FormattingEnabled = true;
            this.lbAbsences7.Location = new System.Drawing.Point(677, 179);
            this.lbAbsences7.Name = "lbAbsences7";
            this.lbAbsences7.Size = new System.Drawing.Size(94, 186);
            this.lbAbsences7.TabIndex = 21;
            this.lbAbsences7.SelectedIndexChanged += new System.EventHandler(this.lbAbsences7_SelectedIndexChanged);
            this.lbAbsences7.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lbAbsences7_MouseDown);
            // 
            // tbTotal2
            // 
            this.tbTotal2.Location = new System.Drawing.Point(192, 365);
            this.tbTotal2.Name = "tbTotal2";
            this.tbTotal2.ReadOnly = true;
            this.tbTotal2.Size = new System.Drawing.Size(94, 20);
            this.tbTotal2.TabIndex = 77;
            this.tbTotal2.TabStop = false;
            // 
            // tbTotal3
            // 
            this.tbTotal3.AcceptsReturn = true;
            this.tbTotal3.Location = new System.Drawing.Point(289, 365);
            this.tbTotal3.Name = "tbTotal3";
            this.tbTotal3.ReadOnly = true;
            this.tbTotal3.Size = new System.Drawing.Size(94, 20);
            this.tbTotal3.TabIndex = 78;
            this.tbTotal3.TabStop = false;
            // 
            // tbTotal4
            // 
            this.tbTotal4.Location = new System.Drawing.Point(386, 365);
            this.tbTotal4.Name = "tbTotal4";
            this.tbTotal4.ReadOnly = true;
            this.tbTotal4.Size = new System.Drawing.Size(94, 20);
            this.tbTotal4.TabIndex = 79;
            this.tbTotal4.TabStop = false;
            // 
            // tbTotal5
            // 
            this.tbTotal5.Location = new System.Drawing.Point(483, 365);
            this.tbTotal5.Name = "tbTotal5";
            this.tbTotal5.ReadOnly = true;
            this.tbTotal5.Size = new System.Drawing.Size(94, 20);
            this.tbTotal5.TabIndex = 80;
            this.tbTotal5.TabStop = false;
            // 
            // tbTotal6
            // 
            this.tbTotal6.Location = new System.Drawing.Point(580, 365);
            this.tbTotal6.Name = "tbTotal6";
            this.tbTotal6.ReadOnly = true;
            this.tbTotal6.Size = new System.Drawing.Size(94, 20);
            this.tbTotal6.TabIndex = 81;
            this.tbTotal6.TabStop = false;
            // 
            // tbTotal7
            // 
            this.tbTotal7.Location = new System.Drawing.Point(677, 365);
            this.tbTotal7.Name = "tbTotal7";
            this.tbTotal7.ReadOnly = true;
            this.tbTotal7.Size = new System.Drawing.Size(94, 20);
            this.tbTotal7.TabIndex = 82;
            this.tbTotal7.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 368);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 83;
            this.label1.Text = "Total";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 179);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 84;
            this.label2.Text = "Absences";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(604, 394);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(70, 13);
            this.label3.TabIndex = 85;
            this.label3.Text = "Weekly Total";
            // 
            // tbWeekly
            // 
            this.tbWeekly.Location = new System.Drawing.Point(676, 391);
            this.tbWeekly.Name = "tbWeekly";
            this.tbWeekly.ReadOnly = true;
            this.tbWeekly.Size = new System.Drawing.Size(94, 20);
            this.tbWeekly.TabIndex = 86;
            this.tbWeekly.TabStop = false;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextDelete,
            this.contextReason});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(144, 48);
            // 
            // contextDelete
            // 
            this.contextDelete.Name = "contextDelete";
            this.contextDelete.Size = new System.Drawing.Size(143, 22);
            this.contextDelete.Text = "Delete";
            this.contextDelete.Click += new System.EventHandler(this.contextDelete_Click);
            // 
            // contextReason
            // 
            this.contextReason.Name = "contextReason";
            this.contextReason.Size = new System.Drawing.Size(143, 22);
            this.contextReason.Text = "Add Reason";
            this.contextReason.Click += new System.EventHandler(this.contextReason_Click);
            // 
            // dtHours7
            // 
            this.dtHours7.IsHours = false;
            this.dtHours7.IsMilitary = false;
            this.dtHours7.IsModified = true;
            this.dtHours7.Location = new System.Drawing.Point(676, 110);
            this.dtHours7.MaximumSize = new System.Drawing.Size(500, 20);
            this.dtHours7.MinimumSize = new System.Drawing.Size(40, 20);
            this.dtHours7.Name = "dtHours7";
            this.dtHours7.Size = new System.Drawing.Size(97, 20);
            this.dtHours7.TabIndex = 13;
            this.dtHours7.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
            this.dtHours7.ValueMinutes = 720;
            this.dtHours7.Leave += new System.EventHandler(this.dtHours7_Leave);
            this.dtHours7.TimeChanged += new WtTime.TimeChangedHandler(this.dtHours7_TimeChanged);
            // 
            // dtHours6
            // 
            this.dtHours6.IsHours = false;
            this.dtHours6.IsMilitary = false;
            this.dtHours6.IsModified = true;
            this.dtHours6.Location = new System.Drawing.Point(579, 110);
            this.dtHours6.MaximumSize = new System.Drawing.Size(500, 20);
            this.dtHours6.MinimumSize = new System.Drawing.Size(40, 20);
            this.dtHours6.Name = "dtHours6";
            this.dtHours6.Size = new System.Drawing.Size(97, 20);
            this.dtHours6.TabIndex = 11;
            this.dtHours6.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
            this.dtHours6.ValueMinutes = 720;
            this.dtHours6.Leave += new System.EventHandler(this.dtHours6_Leave);
            this.dtHours6.TimeChanged += new WtTime.TimeChangedHandler(this.dtHours6_TimeChanged);
            // 
            // dtHours5
            // 
            this.dtHours5.IsHours = false;
            this.dtHours5.IsMilitary = false;
            this.dtHours5.IsModified = true;
            this.dtHours5.Location = new System.Drawing.Point(482, 110);
            this.dtHours5.MaximumSize = new System.Drawing.Size(500, 20);
            this.dtHours5.MinimumSize = new System.Drawing.Size(40, 20);
            this.dtHours5.Name = "dtHours5";
            this.dtHours5.Size = new System.Drawing.Size(97, 20);
            this.dtHours5.TabIndex = 9;
            this.dtHours5.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
            this.dtHours5.ValueMinutes = 720;
            this.dtHours5.Leave += new System.EventHandler(this.dtHours5_Leave);
            this.dtHours5.TimeChanged += new WtTime.TimeChangedHandler(this.dtHours5_TimeChanged);
            // 
            // dtHours4
            // 
            this.dtHours4.IsHours = false;
            this.dtHours4.IsMilitary = false;
            this.dtHours4.IsModified = true;
            this.dtHours4.Location = new System.Drawing.Point(385, 110);
            this.dtHours4.MaximumSize = new System.Drawing.Size(500, 20);
            this.dtHours4.MinimumSize = new System.Drawing.Size(40, 20);
            this.dtHours4.Name = "dtHours4";
            this.dtHours4.Size = new System.Drawing.Size(97, 20);
            this.dtHours4.TabIndex = 7;
            this.dtHours4.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
            this.dtHours4.ValueMinutes = 720;
            this.dtHours4.Leave += new System.EventHandler(this.dtHours4_Leave);
            this.dtHours4.TimeChanged += new WtTime.TimeChangedHandler(this.dtHours4_TimeChanged);
            // 
            // dtHours3
            // 
            this.dtHours3.IsHours = false;
            this.dtHours3.IsMilitary = false;
            this.dtHours3.IsModified = true;
            this.dtHours3.Location = new System.Drawing.Point(288, 110);
            this.dtHours3.MaximumSize = new System.Drawing.Size(500, 20);
            this.dtHours3.MinimumSize = new System.Drawing.Size(40, 20);
            this.dtHours3.Name = "dtHours3";
            this.dtHours3.Size = new System.Drawing.Size(97, 20);
            this.dtHours3.TabIndex = 5;
            this.dtHours3.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
            this.dtHours3.ValueMinutes = 720;
            this.dtHours3.Leave += new System.EventHandler(this.dtHours3_Leave);
            this.dtHours3.TimeChanged += new WtTime.TimeChangedHandler(this.dtHours3_TimeChanged);
            // 
            // dtHours2
            // 
            this.dtHours2.IsHours = false;
            this.dtHours2.IsMilitary = false;
            this.dtHours2.IsModified = true;
            this.dtHours2.Location = new System.Drawing.Point(191, 110);
            this.dtHours2.MaximumSize = new System.Drawing.Size(500, 20);
            this.dtHours2.MinimumSize = new System.Drawing.Size(40, 20);
            this.dtHours2.Name = "dtHours2";
            this.dtHours2.Size = new System.Drawing.Size(97, 20);
            this.dtHours2.TabIndex = 3;
            this.dtHours2.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
            this.dtHours2.ValueMinutes = 720;
            this.dtHours2.Leave += new System.EventHandler(this.dtHours2_Leave);
            this.dtHours2.TimeChanged += new WtTime.TimeChangedHandler(this.dtHours2_TimeChanged);
            // 
            // wtHours1
            // 
            this.wtHours1.IsHours = false;
            this.wtHours1.IsMilitary = false;
            this.wtHours1.IsModified = true;
            this.wtHours1.Location = new System.Drawing.Point(94, 110);
            this.wtHours1.MaximumSize = new System.Drawing.Size(500, 20);
            this.wtHours1.MinimumSize = new System.Drawing.Size(40, 20);
            this.wtHours1.Name = "wtHours1";
            this.wtHours1.Size = new System.Drawing.Size(97, 20);
            this.wtHours1.TabIndex = 1;
            this.wtHours1.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
            this.wtHours1.ValueMinutes = 720;
            this.wtHours1.Leave += new System.EventHandler(this.wtHours1_Leave);
            this.wtHours1.TimeChanged += new WtTime.TimeChangedHandler(this.wtHours1_TimeChanged);
            // 
            // Absences
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 499);
            this.Controls.Add(this.tbWeekly);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbTotal7);
            this.Controls.Add(this.tbTotal6);
            this.Controls.Add(this.tbTotal5);
            this.Controls.Add(this.tbTotal4);
            this.Controls.Add(this.tbTotal3);
            this.Controls.Add(this.tbTotal2);
            this.Controls.Add(this.lbAbsences7);
            this.Controls.Add(this.lbAbsences6);
            this.Controls.Add(this.lbAbsences5);
            this.Controls.Add(this.lbAbsences4);
            this.Controls.Add(this.lbAbsences3);
            this.Controls.Add(this.tbTotal1);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.lbAbsences2);
            this.Controls.Add(this.lbAbsences1);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblPreviousNext);
            this.Controls.Add(this.dtHours7);
            this.Controls.Add(this.dtHours6);
            this.Controls.Add(this.dtHours5);
            this.Controls.Add(this.dtHours4);
            this.Controls.Add(this.dtHours3);
            this.Controls.Add(this.dtHours2);
            this.Controls.Add(this.wtHours1);
            this.Controls.Add(this.tbDay1Day);
            this.Controls.Add(this.tbDay1Date);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.cbCode1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbPaid1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbPaid7);
            this.Controls.Add(this.tbPaid6);
            this.Controls.Add(this.tbPaid5);
            this.Controls.Add(this.tbPaid4);
            this.Controls.Add(this.tbPaid3);
            this.Controls.Add(this.tbPaid2);
            this.Controls.Add(this.tbDay7Day);
            this.Controls.Add(this.tbDay6Day);
            this.Controls.Add(this.tbDay5Day);
            this.Controls.Add(this.tbDay4Day);
            this.Controls.Add(this.tbDay3Day);
            this.Controls.Add(this.tbDay2Day);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.tbDay7Date);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cbCode7);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.tbDay6Date);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.cbCode2);
            this.Controls.Add(this.cbCode6);
            this.Controls.Add(this.tbDay2Date);
            this.Controls.Add(this.tbDay5Date);
            this.Controls.Add(this.cbCode3);
            this.Controls.Add(this.cbCode5);
            this.Controls.Add(this.tbDay3Date);
            this.Controls.Add(this.tbDay4Date);
            this.Controls.Add(this.cbCode4);
            this.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Absences";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Absences";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Absences_FormClosing);
            this.Load += new System.EventHandler(this.Absences_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
