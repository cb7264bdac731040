/*
 * Records make-up time against time off for one employee, one week of a pay period at a time,
 * reading and writing rows of the makeup_timeoff table keyed by m_nTempKey and date. Each of the
 * seven day rows has an Out box, a Make Up box and a WtTime hours control. The checkbox handlers
 * keep at most one box checked per day and call Total, which sums the checked Out and Make Up
 * minutes into m_dtTotalOut and m_dtTotalIn and colours the two totals. Save writes nothing unless
 * both totals match; when they do, it inserts or updates all seven day rows in one transaction.
 * Loading and week navigation run ClearControls, then GetData, then ClearDirty, in that order,
 * because setting checkboxes in code fires the same handlers that mark the form dirty. CheckDirty
 * guards week changes and closing, and FormClosing reports OK to the caller only if a save
 * succeeded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.Resources;

using CyvaVik;

namespace Pelmevia.NorlaNor
{
  public partial class MakeUpTime : System.Windows.Forms.Form
  {
    #region " Windows Form Designer generated code "

    //===============================================================
    // Constructor
    //===============================================================
    public MakeUpTime(DateTime dtStart, DateTime dtEnd, int nTempKey, int nEmpKey)
    {
      // The two dates bound the pay period. m_nEmpKey is used only for the window title, while
      // m_nTempKey is the mk_emp value in every query and save.
      m_dtStart = dtStart;
      m_dtEnd = dtEnd;
      m_nEmpKey = nEmpKey;
      m_nTempKey = nTempKey;
      // The form always opens on the week that starts at dtStart.
      m_dtSelectedFirstDay = dtStart;
      // A fixed midnight base. The hours controls are reset to it, and totals are stored as it
      // plus a number of minutes, so only the time part and any day rollover carry meaning.
      m_dtZero = new DateTime(2000, 1, 1, 0, 0, 0);
      m_dtTotalOut = m_dtZero;
      m_dtTotalIn = m_dtZero;
      m_bSaved = false;
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

    }

    #endregion

    /// <summary>
    /// Set to true by MakeDirty and cleared by ClearDirty after load, after navigation and after a
    /// successful save.
    /// </summary>
    private bool m_bDirty = false;
    private int m_nEmpKey = 0;
    private int m_nTempKey = 0;
    private DateTime m_dtStart;
    private DateTime m_dtEnd;
    /// <summary>
    /// First day of the seven-day window on screen; day row n shows this date plus n-1 days.
    /// </summary>
    private DateTime m_dtSelectedFirstDay;
    /// <summary>
    /// Both totals are written by Total as m_dtZero plus the summed minutes, and Save and
    /// ValidateData compare them.
    /// </summary>
    private DateTime m_dtTotalOut;
    private DateTime m_dtTotalIn;
    private DateTime m_dtZero;
    private DateTime dtSelectDate = new DateTime();
    /// <summary>
    /// Set only after a committed save and never reset, so FormClosing still returns OK if later
    /// edits are discarded.
    /// </summary>
    private bool m_bSaved = false;

    public DateTime SelectedDate
    {
      get
      {
        return dtSelectDate;
      }
      set
      {
        dtSelectDate = value;
      }
    }
    private void MakeUpTime_Load(Object sender, EventArgs e)
    {
      try
      {
        this.SuspendLayout();
        // Loads captions for the form's controls under the MAKEUP key; the lines after it then
        // replace the title and the Save caption.
        PelmeviaLanguageStringBuilder.GetLanguageStrings(this.Controls, "MAKEUP");
        // The title adds the employee name looked up from m_nEmpKey.
        this.Text = WtLanguageStrings.MAKEUP_WINDOW_TITLE + " for: " + Members.GetEmployeeName(m_nEmpKey);
        this.toolNext.Image = WtImages.next;
        this.toolPrevious.Image = WtImages.previous;
        // Save starts disabled and is enabled only by MakeDirty.
        this.btnOK.Enabled = false;
        this.btnOK.Text = "&Save";
        this.Icon = WtIcons.App;

        // IsHours is switched on for all seven hours controls here, replacing the false value set
        // in InitializeComponent.
        wtHours1.IsHours = true;
        wtHours2.IsHours = true;
        wtHours3.IsHours = true;
        wtHours4.IsHours = true;
        wtHours5.IsHours = true;
        wtHours6.IsHours = true;
        wtHours7.IsHours = true;
        // The order matters. ClearControls and GetData change checkboxes, which fires their
        // CheckedChanged handlers and so MakeDirty, so ClearDirty must come last for the form to
        // open clean.
        ClearControls();
        GetData();
        SetupNextPrevious();
        ClearDirty();
        this.ResumeLayout();
      }
      catch (Exception ex)
      {
        // Errors are shown and logged, and the form stays open in whatever state it had reached.
        MessageBox.Show("Error loading the makup time: " + ex.Message, "Error");
        PelmeviaLogger.Log(WtLogLevel.Error, "Exception loading makeup time: " + ex.Message);
      }
    }

    //===============================================================
    // Get Data
    //===============================================================
    private void GetData()
    {
      try
      {
        WtSqlSelect sqlSelect = new WtSqlSelect();
        sqlSelect.AddFromTable("makeup_timeoff");
        sqlSelect.AddSelectColumn("mk_makeup_flag");
        sqlSelect.AddSelectColumn("mk_makeup_hrs");
        sqlSelect.AddSelectColumn("mk_date");
        // Selects rows for m_nTempKey from the window's first day up to, but not including, seven
        // days later, so exactly the seven days shown.
        sqlSelect.AddWhereCriteria("mk_emp", "=", m_nTempKey);
        sqlSelect.AddWhereCriteria("mk_date", ">=", m_dtSelectedFirstDay.Date);
        sqlSelect.AddWhereCriteria("mk_date", "<", m_dtSelectedFirstDay.AddDays(7.0));
        sqlSelect.SetOrderBy("mk_date");

        WtSqlResults sr = sqlSelect.ExecuteSql();

        // Each date box shows the weekday name followed by the culture's short date.
        tbDate1.Text = m_dtSelectedFirstDay.DayOfWeek + " ";
        tbDate2.Text = m_dtSelectedFirstDay.AddDays(1.0).DayOfWeek + " ";
        tbDate3.Text = m_dtSelectedFirstDay.AddDays(2.0).DayOfWeek + " ";
        tbDate4.Text = m_dtSelectedFirstDay.AddDays(3.0).DayOfWeek + " ";
        tbDate5.Text = m_dtSelectedFirstDay.AddDays(4.0).DayOfWeek + " ";
        tbDate6.Text = m_dtSelectedFirstDay.AddDays(5.0).DayOfWeek + " ";
        tbDate7.Text = m_dtSelectedFirstDay.AddDays(6.0).DayOfWeek + " ";

        tbDate1.Text = tbDate1.Text + m_dtSelectedFirstDay.ToShortDateString();
        tbDate2.Text = tbDate2.Text + m_dtSelectedFirstDay.AddDays(1.0).ToShortDateString();
        tbDate3.Text = tbDate3.Text + m_dtSelectedFirstDay.AddDays(2.0).ToShortDateString();
        tbDate4.Text = tbDate4.Text + m_dtSelectedFirstDay.AddDays(3.0).ToShortDateString();
        tbDate5.Text = tbDate5.Text + m_dtSelectedFirstDay.AddDays(4.0).ToShortDateString();
        tbDate6.Text = tbDate6.Text + m_dtSelectedFirstDay.AddDays(5.0).ToShortDateString();
        tbDate7.Text = tbDate7.Text + m_dtSelectedFirstDay.AddDays(6.0).ToShortDateString();

        for (int i = 0; i < sr.RowCount; i++)
        {
          DateTime dtDate = sr.GetValueAsDateTime("mk_date", i);
          string sFlag = sr.GetValueAsString("mk_makeup_flag", i);
          DateTime dtHours = sr.GetValueAsDateTime("mk_makeup_hrs", i);
          // Maps the stored flag: "Y" to 0 (the Make Up box), "N" to 1 (the Out box), and anything
          // else, including an empty flag, to 2, which checks neither box but still loads the
          // hours.
          int nFlag = 2;
          if (sFlag == "N")
            nFlag = 1;
          else if (sFlag == "Y")
            nFlag = 0;

          // 8 means the row's date falls outside the window; the switch has no case for it, so
          // such rows are ignored.
          int nDay = 8;
          if (dtDate.Date == m_dtSelectedFirstDay.Date)
            nDay = 1;
          else if (dtDate.Date == m_dtSelectedFirstDay.AddDays(1.0).Date)
            nDay = 2;
          else if (dtDate.Date == m_dtSelectedFirstDay.AddDays(2.0).Date)
            nDay = 3;
          else if (dtDate.Date == m_dtSelectedFirstDay.AddDays(3.0).Date)
            nDay = 4;
          else if (dtDate.Date == m_dtSelectedFirstDay.AddDays(4.0).Date)
            nDay = 5;
          else if (dtDate.Date == m_dtSelectedFirstDay.AddDays(5.0).Date)
            nDay = 6;
          else if (dtDate.Date == m_dtSelectedFirstDay.AddDays(6.0).Date)
            nDay = 7;

          // When two rows share a date, the one read last sets that day's row.
          switch (nDay)
          {
            case 1:
              // Both boxes are cleared before one is set. Checking a box fires its handler, which
              // enables the hours control and clears the other box.
              cbOut1.Checked = false;
              cbIn1.Checked = false;
              if (nFlag == 0)
                cbIn1.Checked = true;
              else if (nFlag == 1)
                cbOut1.Checked = true;
              // The hours are set after the boxes. Unchecking a box while the other is clear
              // resets the hours control to m_dtZero, so the other order could wipe a value loaded
              // from an earlier row for the same date.
              wtHours1.Value = dtHours;
              break;
            case 2:
              cbOut2.Checked = false;
              cbIn2.Checked = false;
              if (nFlag == 0)
                cbIn2.Checked = true;
              else if (nFlag == 1)
                cbOut2.Checked = true;
              wtHours2.Value = dtHours;
              break;
            case 3:
              cbOut3.Checked = false;
              cbIn3.Checked = false;
              if (nFlag == 0)
                cbIn3.Checked = true;
              else if (nFlag == 1)
                cbOut3.Checked = true;
              wtHours3.Value = dtHours;
              break;
            case 4:
              cbOut4.Checked = false;
              cbIn4.Checked = false;
              if (nFlag == 0)
                cbIn4.Checked = true;
              else if (nFlag == 1)
                cbOut4.Checked = true;
              wtHours4.Value = dtHours;
              break;
            case 5:
              cbOut5.Checked = false;
              cbIn5.Checked = false;
              if (nFlag == 0)
                cbIn5.Checked = true;
              else if (nFlag == 1)
                cbOut5.Checked = true;
              wtHours5.Value = dtHours;
              break;
            case 6:
              cbOut6.Checked = false;
              cbIn6.Checked = false;
              if (nFlag == 0)
                cbIn6.Checked = true;
              else if (nFlag == 1)
                cbOut6.Checked = true;
              wtHours6.Value = dtHours;
              break;
            case 7:
              cbOut7.Checked = false;
              cbIn7.Checked = false;
              if (nFlag == 0)
                cbIn7.Checked = true;
              else if (nFlag == 1)
                cbOut7.Checked = true;
              wtHours7.Value = dtHours;
              break;
          }
        }
        // Recomputes the totals from the freshly loaded boxes and hours.
        Total();
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error loading makup time data: " + ex.Message, "Error");
        PelmeviaLogger.Log(WtLogLevel.Error, "Exception loading makeup time data: " + ex.Message);
      }
    }

    //===============================================================
    // Clear Controls
    //===============================================================
    private void ClearControls()
    {
      // Each day returns to no box checked, a zero time and a disabled hours control. Unchecking a
      // box that was checked fires its handler, so callers run ClearDirty afterwards.
      wtHours1.Value = m_dtZero;
      cbIn1.Checked = false;
      cbOut1.Checked = false;
      wtHours1.Enabled = false;

      wtHours2.Value = m_dtZero;
      cbIn2.Checked = false;
      cbOut2.Checked = false;
      wtHours2.Enabled = false;

      wtHours3.Value = m_dtZero;
      cbIn3.Checked = false;
      cbOut3.Checked = false;
      wtHours3.Enabled = false;

      wtHours4.Value = m_dtZero;
      cbIn4.Checked = false;
      cbOut4.Checked = false;
      wtHours4.Enabled = false;

      wtHours5.Value = m_dtZero;
      cbIn5.Checked = false;
      cbOut5.Checked = false;
      wtHours5.Enabled = false;

      wtHours6.Value = m_dtZero;
      cbIn6.Checked = false;
      cbOut6.Checked = false;
      wtHours6.Enabled = false;

      wtHours7.Value = m_dtZero;
      cbIn7.Checked = false;
      cbOut7.Checked = false;
      wtHours7.Enabled = false;
    }

    //===============================================================
    // Total Hours
    //===============================================================
    private void Total()
    {
      try
      {
        // Totals are kept as whole minutes. Each checked day adds Hour*60+Minute of its control
        // and ignores the date part, e.g. 1:30 and 2:45 give 90+165=255 minutes.
        int nTotalOut = 0;
        int nTotalIn = 0;

        SuspendLayout();

        // Total Out Hours
        if (cbOut1.Checked == true)
        {
          nTotalOut = nTotalOut + (wtHours1.Value.Hour * 60);
          nTotalOut = nTotalOut + wtHours1.Value.Minute;
        }
        if (cbOut2.Checked == true)
        {
          nTotalOut = nTotalOut + (wtHours2.Value.Hour * 60);
          nTotalOut = nTotalOut + wtHours2.Value.Minute;
        }
        if (cbOut3.Checked == true)
        {
          nTotalOut = nTotalOut + (wtHours3.Value.Hour * 60);
          nTotalOut = nTotalOut + wtHours3.Value.Minute;
        }
        if (cbOut4.Checked == true)
        {
          nTotalOut = nTotalOut + (wtHours4.Value.Hour * 60);
          nTotalOut = nTotalOut + wtHours4.Value.Minute;
        }
        if (cbOut5.Checked == true)
        {
          nTotalOut = nTotalOut + (wtHours5.Value.Hour * 60);
          nTotalOut = nTotalOut + wtHours5.Value.Minute;
        }
        if (cbOut6.Checked == true)
        {
          nTotalOut = nTotalOut + (wtHours6.Value.Hour * 60);
          nTotalOut = nTotalOut + wtHours6.Value.Minute;
        }
        if (cbOut7.Checked == true)
        {
          nTotalOut = nTotalOut + (wtHours7.Value.Hour * 60);
          nTotalOut = nTotalOut + wtHours7.Value.Minute;
        }
        // Minutes are zero-padded, so 255 shows "4:15" and 65 shows "1:05". The text is taken from
        // a DateTime, so 24 hours or more roll into the next day: 1500 minutes shows "1:00".
        int nmm = m_dtZero.AddMinutes(nTotalOut).Minute;
        string sMM = nmm.ToString();
        if (nmm < 10)
          sMM = "0" + sMM;
        tbHoursOut.Text = m_dtZero.AddMinutes(nTotalOut).Hour.ToString() + ":" + sMM;
        // The total is kept as a DateTime, so a day rollover still counts when Save and
        // ValidateData compare the two totals.
        m_dtTotalOut = m_dtZero.AddMinutes(nTotalOut);


        // Total In Hours
        if (cbIn1.Checked == true)
        {
          nTotalIn = nTotalIn + (wtHours1.Value.Hour * 60);
          nTotalIn = nTotalIn + wtHours1.Value.Minute;
        }
        if (cbIn2.Checked == true)
        {
          nTotalIn = nTotalIn + (wtHours2.Value.Hour * 60);
          nTotalIn = nTotalIn + wtHours2.Value.Minute;
        }
        if (cbIn3.Checked == true)
        {
          nTotalIn = nTotalIn + (wtHours3.Value.Hour * 60);
          nTotalIn = nTotalIn + wtHours3.Value.Minute;
        }
        if (cbIn4.Checked == true)
        {
          nTotalIn = nTotalIn + (wtHours4.Value.Hour * 60);
          nTotalIn = nTotalIn + wtHours4.Value.Minute;
        }
        if (cbIn5.Checked == true)
        {
          nTotalIn = nTotalIn + (wtHours5.Value.Hour * 60);
          nTotalIn = nTotalIn + wtHours5.Value.Minute;
        }
        if (cbIn6.Checked == true)
        {
          nTotalIn = nTotalIn + (wtHours6.Value.Hour * 60);
          nTotalIn = nTotalIn + wtHours6.Value.Minute;
        }
        if (cbIn7.Checked == true)
        {
          nTotalIn = nTotalIn + (wtHours7.Value.Hour * 60);
          nTotalIn = nTotalIn + wtHours7.Value.Minute;
        }

        nmm = m_dtZero.AddMinutes(nTotalIn).Minute;
        sMM = nmm.ToString();
        if (nmm < 10)
          sMM = "0" + sMM;
        tbHoursIn.Text = m_dtZero.AddMinutes(nTotalIn).Hour.ToString() + ":" + sMM;
        m_dtTotalIn = m_dtZero.AddMinutes(nTotalIn);

        // Equal totals, including both zero, turn both boxes lime; any difference turns them light
        // red.
        if (nTotalIn == nTotalOut)
        {
          tbHoursIn.BackColor = System.Drawing.Color.Lime;
          tbHoursOut.BackColor = System.Drawing.Color.Lime;
        }
        else
        {
          tbHoursIn.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
          tbHoursOut.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
        }

        ResumeLayout();
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error totaling the makeup times: " + ex.Message, "Error");
        PelmeviaLogger.Log(WtLogLevel.Error, "Exception totaling the makeup times: " + ex.Message);
      }
    }

    private void SetupNextPrevious()
    {
      toolNext.Visible = false;
      toolPrevious.Visible = false;
      lblPrevious.Visible = false;
      toolPrevious.Enabled = false;

      // A period of exactly one week (end equals start plus six days, time parts included) needs
      // no navigation. Any other length shows Previous, Next and the hint. Previous stays disabled
      // because the form opens on the first week, and Next keeps its default enabled state.
      if (m_dtStart.AddDays(6.0) != m_dtEnd)
      {
        toolNext.Visible = true;
        toolPrevious.Visible = true;
        lblPrevious.Visible = true;
      }
    }

    //===============================================================
    // Check Next/Previous
    //===============================================================
    private void CheckNextPrevious()
    {
      SuspendLayout();
      this.toolPrevious.Enabled = false;
      this.toolNext.Enabled = false;
      // Next is enabled while a later week starts before m_dtEnd. With first day D and end D+13,
      // the first week gives D+7 < D+13, so Next is on. On the second week, D+14 is not before
      // D+13, so it is off.
      if (m_dtSelectedFirstDay.AddDays(7.0) < m_dtEnd)
        this.toolNext.Enabled = true;
      // Previous is enabled on any week after the first.
      if (m_dtSelectedFirstDay > m_dtStart)
        this.toolPrevious.Enabled = true;
      ResumeLayout();
    }

    //===============================================================
    // Set Dirty
    //===============================================================
    private void MakeDirty()
    {
      // Enables Save and renames the exit button to Cancel. ClearDirty reverses both and names the
      // button Done. These captions overwrite the language strings.
      m_bDirty = true;
      this.btnOK.Enabled = true;
      this.btnCancel.Text = "&Cancel";
    }

    //===============================================================
    // Clear Dirty
    //===============================================================
    private void ClearDirty()
    {
      m_bDirty = false;
      this.btnOK.Enabled = false;
      this.btnCancel.Text = "&Done";
    }

    //===============================================================
    // Handle Exiting with Unsaved Changes
    //===============================================================
    private int CheckDirty()
    {
      // 0 means the caller may go on and 1 means stay put. "No" returns 0 and drops the changes.
      // "Yes" returns whatever Save returns, and Save returns 1 when the totals differ or the save fails.
      int nResult = 0;
      // A clean form returns 0 without asking.
      if (m_bDirty == true)
      {
        DialogResult result;
        result = MessageBox.Show("Some of the values have changed. Do you want to save before continuing?", "Save?", MessageBoxButtons.YesNoCancel);
        if (result == DialogResult.Yes)
        {
          nResult = Save();
        }
        else if (result == DialogResult.Cancel)
        {
          nResult = 1;
        }
      }
      return nResult;
    }

    //===============================================================
    // Validate 
    //===============================================================
    private bool ValidateData()
    {
      // Uses the totals from the last Total call and does not recompute them.
      bool bResult = true;
      if (m_dtTotalIn != m_dtTotalOut)
      {
        MessageBox.Show("Total Out time must be equal to Total Made Up.", "Must Equal");
        bResult = false;
      }
      return bResult;
    }

    //===============================================================
    // Save
    //===============================================================
    int Save()
    {
      System.Data.SqlClient.SqlConnection myConnection = null;
      System.Data.SqlClient.SqlTransaction myTransaction = null;
      int nReturn = 0;
      try
      {
        // The connection and transaction are opened before the totals check. The finally block
        // closes the connection on every path, including the unequal-totals return.
        myConnection = WtDbConnectionMgr.GetSqlConnection();
        myTransaction = myConnection.BeginTransaction();

        // Totals are recomputed so the check uses what is on screen now. Unequal totals return 1
        // and write nothing.
        Total();
        if (m_dtTotalIn != m_dtTotalOut)
        {
          MessageBox.Show("Total Out and Total Made Up must be equal before you can save.", "Save Failed");
          nReturn = 1;
        }
        else
        {
          // One record object is reused for all seven days and is keyed by employee and date, so
          // changing MkDate before each Retrieve points it at that day's row.
          WtMakeupTimeoff mk = new WtMakeupTimeoff();
          mk.AddKeyField("mk_emp");
          mk.AddKeyField("mk_date");

          mk.MkEmp = m_nTempKey;
          mk.MkDate = m_dtSelectedFirstDay.Date;
          // The flag written is "Y" for Make Up, "N" for Out, and empty when neither box is
          // checked. All seven days are written, including days with no box checked.
          string sFlag = "";
          if (cbIn1.Checked == true)
            sFlag = "Y";
          else if (cbOut1.Checked == true)
            sFlag = "N";
          // The day's date and the hours control value are passed to Members.DateTimeCombine.
          // GetData later reads back only the hour and minute of the stored value.
          DateTime dtHours1 = Members.DateTimeCombine(mk.MkDate, wtHours1.Value);
          // Retrieve decides between Update and Insert for the day's row. The flag and hours are
          // assigned after it in both branches, so the values written are the on-screen ones.
          if (mk.Retrieve(myConnection, myTransaction) == true)
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours1;
            mk.Update(myConnection, myTransaction);
          }
          else
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours1;
            mk.Insert(myConnection, myTransaction);
          }

          mk.MkDate = m_dtSelectedFirstDay.AddDays(1.0).Date;
          sFlag = "";
          if (cbIn2.Checked == true)
            sFlag = "Y";
          else if (cbOut2.Checked == true)
            sFlag = "N";
          DateTime dtHours2 = Members.DateTimeCombine(mk.MkDate, wtHours2.Value);
          if (mk.Retrieve(myConnection, myTransaction) == true)
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours2;
            mk.Update(myConnection, myTransaction);
          }
          else
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours2;
            mk.Insert(myConnection, myTransaction);
          }

          mk.MkDate = m_dtSelectedFirstDay.AddDays(2.0).Date;
          sFlag = "";
          if (cbIn3.Checked == true)
            sFlag = "Y";
          else if (cbOut3.Checked == true)
            sFlag = "N";
          DateTime dtHours3 = Members.DateTimeCombine(mk.MkDate, wtHours3.Value);
          if (mk.Retrieve(myConnection, myTransaction) == true)
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours3;
            mk.Update(myConnection, myTransaction);
          }
          else
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours3;
            mk.Insert(myConnection, myTransaction);
          }

          mk.MkDate = m_dtSelectedFirstDay.AddDays(3.0).Date;
          sFlag = "";
          if (cbIn4.Checked == true)
            sFlag = "Y";
          else if (cbOut4.Checked == true)
            sFlag = "N";
          DateTime dtHours4 = Members.DateTimeCombine(mk.MkDate, wtHours4.Value);
          if (mk.Retrieve(myConnection, myTransaction) == true)
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours4;
            mk.Update(myConnection, myTransaction);
          }
          else
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours4;
            mk.Insert(myConnection, myTransaction);
          }

          mk.MkDate = m_dtSelectedFirstDay.AddDays(4.0).Date;
          sFlag = "";
          if (cbIn5.Checked == true)
            sFlag = "Y";
          else if (cbOut5.Checked == true)
            sFlag = "N";
          DateTime dtHours5 = Members.DateTimeCombine(mk.MkDate, wtHours5.Value);
          if (mk.Retrieve(myConnection, myTransaction) == true)
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours5;
            mk.Update(myConnection, myTransaction);
          }
          else
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours5;
            mk.Insert(myConnection, myTransaction);
          }

          mk.MkDate = m_dtSelectedFirstDay.AddDays(5.0).Date;
          sFlag = "";
          if (cbIn6.Checked == true)
            sFlag = "Y";
          else if (cbOut6.Checked == true)
            sFlag = "N";
          DateTime dtHours6 = Members.DateTimeCombine(mk.MkDate, wtHours6.Value);
          if (mk.Retrieve(myConnection, myTransaction) == true)
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours6;
            mk.Update(myConnection, myTransaction);
          }
          else
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours6;
            mk.Insert(myConnection, myTransaction);
          }

          mk.MkDate = m_dtSelectedFirstDay.AddDays(6.0).Date;
          sFlag = "";
          if (cbIn7.Checked == true)
            sFlag = "Y";
          else if (cbOut7.Checked == true)
            sFlag = "N";
          DateTime dtHours7 = Members.DateTimeCombine(mk.MkDate, wtHours7.Value);
          if (mk.Retrieve(myConnection, myTransaction) == true)
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours7;
            mk.Update(myConnection, myTransaction);
          }
          else
          {
            mk.MkMakeupFlag = sFlag;
            mk.MkMakeupHrs = dtHours7;
            mk.Insert(myConnection, myTransaction);
          }

          // Only after all seven writes succeed is the transaction committed, the form marked
          // clean and m_bSaved set.
          myTransaction.Commit();
          ClearDirty();
          m_bSaved = true;
        }
      }
      catch (Exception ex)
      {
        PelmeviaLogger.Log(WtLogLevel.Error, "Exception saving make up data to database: " + ex.Message);
        // Errors here are logged and shown. nReturn is set to 1, so CheckDirty callers stay put
        // and the edits remain on screen.
        MessageBox.Show("Error saving the makeup time: " + ex.Message, "Error");
        nReturn = 1;
        // myTransaction is still null when getting the connection or BeginTransaction threw, and
        // then there is nothing to roll back.
        if (myTransaction != null)
          myTransaction.Rollback();
      }
      finally
      {
        WtDbConnectionMgr.CloseConnection(myConnection);
      }
      return nReturn;
    }

    //===============================================================
    // Select Date
    //===============================================================
    private void SelectDate(DateTime dtSelectDate)
    {
      // Dates at or below the minimum SQL date, or outside the pay period, are ignored.
      if (dtSelectDate > CyvaVik.Members.MinSqlDateTime)
      {
        if (dtSelectDate.Date >= m_dtStart.Date && dtSelectDate.Date <= m_dtEnd.Date)
        {
          DateTime dt = m_dtStart.Date;
          int nCount = 0;

          // Counts days from m_dtStart up to the requested date. Since that date is at most
          // m_dtEnd, nCount ends as the day difference.
          while (dt.Date < m_dtEnd.Date)
          {
            if (dtSelectDate.Date == dt.Date)
              break;
            nCount++;
            dt = dt.Date.AddDays(1.0);
          }

          // Whole weeks become Next clicks and the remainder picks the day row. For a date 9 days
          // after m_dtStart, nTimes is 1 and nCount becomes 9-7+1=3, so cbOut3 is chosen. Each
          // click goes through CheckDirty and the week bound check, so a click may not move the
          // window.
          int nTimes = nCount / 7;
          for (int i = 0; i < nTimes; i++)
          {
            this.btnNext_Click(null, null);
          }

          nCount = nCount - (nTimes * 7);
          nCount++;
          // The Out checkbox is looked up by a control name built from the row number.
          this.Controls["cbOut" + nCount.ToString()].Select();
          this.Controls["cbOut" + nCount.ToString()].Focus();
        }
      }
    }

    //===============================================================
    // Dialog keys
    // Catches the escape key
    //===============================================================
    protected override bool ProcessDialogKey(Keys keyData)
    {
      bool bResult = false;

      // Escape closes through Close, so MakeUpTime_FormClosing still runs its unsaved-changes
      // prompt. That handler may cancel the close or replace this Cancel result with OK.
      if (keyData == Keys.Escape)
      {
        DialogResult = DialogResult.Cancel;
        Close();
        bResult = true;
      }
      else if (keyData == Keys.F1)
      {
        // F1 opens the same help topic as the Help button; all other keys go to the base class.
        bResult = true;
        btnHelp_Click(null, null);
      }

      if (bResult == false)
      {
        bResult = base.ProcessDialogKey(keyData);
      }

      return bResult;
    }

    //===============================================================
    // OK Button
    //===============================================================
    private void btnOK_Click(Object sender, EventArgs e)
    {
      // The return value is ignored. On failure Save has already shown a message, and the form
      // stays dirty.
      Save();
    }

    //===============================================================
    // Cancel Button
    //===============================================================
    private void btnCancel_Click(object sender, EventArgs e)
    {
      // Closing raises MakeUpTime_FormClosing, which deals with any unsaved changes.
      Close();
    }

    //===============================================================
    // Clean up as you close
    //===============================================================
    private void MakeUpTime_FormClosing(object sender, FormClosingEventArgs e)
    {
      // When CheckDirty returns 1 (Cancel chosen, or Yes with a refused or failed save), the close
      // is cancelled and the edits stay on screen.
      if (CheckDirty() == 0)
      {
        // OK tells the caller that at least one save succeeded while the form was open.
        if (m_bSaved == true)
          this.DialogResult = DialogResult.OK;
        else
          this.DialogResult = DialogResult.Cancel;
      }
      else
        e.Cancel = true;
    }

    //===============================================================
    // Show Help Topic
    //===============================================================
    private void btnHelp_Click(object sender, System.EventArgs e)
    {
      PelmeviaHelp.ShowHelpTopic(34);
    }

    //===============================================================
    // Next
    //===============================================================
    private void btnNext_Click(System.Object sender, System.EventArgs e)
    {
      // Unsaved edits for the current week are saved or dropped before moving. Choosing No drops
      // them because GetData reloads the new week from the database.
      if (CheckDirty() == 0)
      {
        // The bound is checked here as well because SelectDate calls this handler directly,
        // whatever state the Next button is in.
        if (m_dtSelectedFirstDay.AddDays(7.0) < m_dtEnd)
        {
          m_dtSelectedFirstDay = m_dtSelectedFirstDay.AddDays(7.0);
          // The same sequence as loading: reset, reload, update the button states, then ClearDirty
          // last to undo the dirty flag set by the reset.
          ClearControls();
          GetData();
          CheckNextPrevious();
          ClearDirty();
        }
      }
    }

    //===============================================================
    // Previous
    //===============================================================
    private void btnPrevious_Click(System.Object sender, System.EventArgs e)
    {
      if (CheckDirty() == 0)
      {
        // Moves back only if the previous week starts at or after m_dtStart.
        if (m_dtSelectedFirstDay.AddDays(-7.0) >= m_dtStart)
        {
          m_dtSelectedFirstDay = m_dtSelectedFirstDay.AddDays(-7.0);
          ClearControls();
          GetData();
          CheckNextPrevious();
          ClearDirty();
        }
      }
    }

    //===============================================================
    // Only one of Out and Make Up may be checked for a day
    //===============================================================
    private void cbOut1_CheckedChanged(Object sender, System.EventArgs e)
    {
      // Checking one box of a day clears the other. The cleared box's handler then sees this box
      // checked, so it keeps the hours, which move from one total to the other. Clearing a box
      // while the other is also clear zeroes and disables the day's hours.
      if (cbOut1.Checked == true)
      {
        wtHours1.Enabled = true;
        cbIn1.Checked = false;
      }
      else
      {
        if (cbIn1.Checked == false)
        {
          wtHours1.Value = m_dtZero;
          wtHours1.Enabled = false;
        }
      }
      // MakeDirty runs even when the change comes from code, such as ClearControls or GetData,
      // which is why those callers finish with ClearDirty.
      MakeDirty();
      Total();
    }
    /// <summary>
    /// Mirror of cbOut1_CheckedChanged. Checking Make Up on a day that has Out checked and 2:00
    /// entered moves 120 minutes from Total Out to Total Made Up.
    /// </summary>
    private void cbIn1_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbIn1.Checked == true)
      {
        wtHours1.Enabled = true;
        cbOut1.Checked = false;
      }
      else
      {
        if (cbOut1.Checked == false)
        {
          wtHours1.Value = m_dtZero;
          wtHours1.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void dtHours1_ValueChanged(Object sender, System.EventArgs e)
    {
      MakeDirty();
      Total();
    }
    /// <summary>
    /// Day 2 counterpart of the day 1 handlers; each day's pair of handlers touches only its own
    /// boxes and hours control.
    /// </summary>
    private void cbOut2_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbOut2.Checked == true)
      {
        wtHours2.Enabled = true;
        cbIn2.Checked = false;
      }
      else
      {
        if (cbIn2.Checked == false)
        {
          wtHours2.Value = m_dtZero;
          wtHours2.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void cbIn2_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbIn2.Checked == true)
      {
        wtHours2.Enabled = true;
        cbOut2.Checked = false;
      }
      else
      {
        if (cbOut2.Checked == false)
        {
          wtHours2.Value = m_dtZero;
          wtHours2.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void dtHours2_ValueChanged(Object sender, System.EventArgs e)
    {
      MakeDirty();
      Total();
    }
    private void cbOut3_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbOut3.Checked == true)
      {
        wtHours3.Enabled = true;
        cbIn3.Checked = false;
      }
      else
      {
        if (cbIn3.Checked == false)
        {
          wtHours3.Value = m_dtZero;
          wtHours3.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void cbIn3_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbIn3.Checked == true)
      {
        wtHours3.Enabled = true;
        cbOut3.Checked = false;
      }
      else
      {
        if (cbOut3.Checked == false)
        {
          wtHours3.Value = m_dtZero;
          wtHours3.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void dtHours3_ValueChanged(Object sender, System.EventArgs e)
    {
      MakeDirty();
      Total();
    }
    private void cbOut4_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbOut4.Checked == true)
      {
        wtHours4.Enabled = true;
        cbIn4.Checked = false;
      }
      else
      {
        if (cbIn4.Checked == false)
        {
          wtHours4.Value = m_dtZero;
          wtHours4.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void cbIn4_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbIn4.Checked == true)
      {
        wtHours4.Enabled = true;
        cbOut4.Checked = false;
      }
      else
      {
        if (cbOut4.Checked == false)
        {
          wtHours4.Value = m_dtZero;
          wtHours4.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void dtHours4_ValueChanged(Object sender, System.EventArgs e)
    {
      MakeDirty();
      Total();
    }
    private void cbOut5_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbOut5.Checked == true)
      {
        wtHours5.Enabled = true;
        cbIn5.Checked = false;
      }
      else
      {
        if (cbIn5.Checked == false)
        {
          wtHours5.Value = m_dtZero;
          wtHours5.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void cbIn5_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbIn5.Checked == true)
      {
        wtHours5.Enabled = true;
        cbOut5.Checked = false;
      }
      else
      {
        if (cbOut5.Checked == false)
        {
          wtHours5.Value = m_dtZero;
          wtHours5.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void dtHours5_ValueChanged(Object sender, System.EventArgs e)
    {
      MakeDirty();
      Total();
    }
    private void cbOut6_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbOut6.Checked == true)
      {
        wtHours6.Enabled = true;
        cbIn6.Checked = false;
      }
      else
      {
        if (cbIn6.Checked == false)
        {
          wtHours6.Value = m_dtZero;
          wtHours6.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void cbIn6_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbIn6.Checked == true)
      {
        wtHours6.Enabled = true;
        cbOut6.Checked = false;
      }
      else
      {
        if (cbOut6.Checked == false)
        {
          wtHours6.Value = m_dtZero;
          wtHours6.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void dtHours6_ValueChanged(Object sender, System.EventArgs e)
    {
      MakeDirty();
      Total();
    }
    private void cbOut7_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbOut7.Checked == true)
      {
        wtHours7.Enabled = true;
        cbIn7.Checked = false;
      }
      else
      {
        if (cbIn7.Checked == false)
        {
          wtHours7.Value = m_dtZero;
          wtHours7.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void cbIn7_CheckedChanged(Object sender, System.EventArgs e)
    {
      if (cbIn7.Checked == true)
      {
        wtHours7.Enabled = true;
        cbOut7.Checked = false;
      }
      else
      {
        if (cbOut7.Checked == false)
        {
          wtHours7.Value = m_dtZero;
          wtHours7.Enabled = false;
        }
      }
      MakeDirty();
      Total();
    }
    private void dtHours7_ValueChanged(Object sender, System.EventArgs e)
    {
      MakeDirty();
      Total();
    }

    /// <summary>
    /// Recomputes the totals every time but marks the form dirty only when the control reports
    /// IsModified. Validation is never cancelled, so focus always moves on.
    /// </summary>
    private void wtHours1_Validating(object sender, CancelEventArgs e)
    {
      Total();
      if (wtHours1.IsModified == true)
        MakeDirty();
    }

    private void wtHours2_Validating(object sender, CancelEventArgs e)
    {
      Total();
      if (wtHours2.IsModified == true)
        MakeDirty();
    }

    private void wtHours3_Validating(object sender, CancelEventArgs e)
    {
      Total();
      if (wtHours3.IsModified == true)
        MakeDirty();
    }

    private void wtHours4_Validating(object sender, CancelEventArgs e)
    {
      Total();
      if (wtHours4.IsModified == true)
        MakeDirty();
    }

    private void wtHours5_Validating(object sender, CancelEventArgs e)
    {
      Total();
      if (wtHours5.IsModified == true)
        MakeDirty();
    }

    private void wtHours6_Validating(object sender, CancelEventArgs e)
    {
      Total();
      if (wtHours6.IsModified == true)
        MakeDirty();
    }

    private void wtHours7_Validating(object sender, CancelEventArgs e)
    {
      Total();
      if (wtHours7.IsModified == true)
        MakeDirty();
    }

    /// <summary>
    /// Any time change marks the form dirty and refreshes the totals, whether or not a checked box
    /// on that day makes the time count.
    /// </summary>
    private void wtHours1_TimeChanged(object sender)
    {
      MakeDirty();
      Total();
    }

    private void wtHours2_TimeChanged(object sender)
    {
      MakeDirty();
      Total();
    }

    private void wtHours3_TimeChanged(object sender)
    {
      MakeDirty();
      Total();
    }

    private void wtHours4_TimeChanged(object sender)
    {
      MakeDirty();
      Total();
    }

    private void wtHours5_TimeChanged(object sender)
    {
      MakeDirty();
      Total();
    }

    private void wtHours6_TimeChanged(object sender)
    {
      MakeDirty();
      Total();
    }

    private void wtHours7_TimeChanged(object sender)
    {
      MakeDirty();
      Total();
    }
  }
}
