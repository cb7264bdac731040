/*
 * Sets up a form for editing one group's schedule, break, overtime and payroll settings. The
 * constructor stores the list of group keys and the selected index, plus a new group object when
 * the index is -1. It also hands the seven per-day working, in and out controls to a
 * GroupWorkingHelper. On Load the form configures its controls, fills its lists and labels each
 * weekday column, starting from the first day of the current week. Then it loads the group,
 * refreshes the schedule display, clears the dirty state and updates the test data.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Pelmevia.Resources;
using Pelmevia.Utility;
using Pelmevia.Generated;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Summary description for Groups.
    /// </summary>
    public partial class Groups : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only builds the controls: none of the fields set by the other constructor are assigned
        /// here.
        /// </summary>
        public Groups()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }

        /// <summary>
        /// An index of -1 means a new group, and only then is dbNewGroup kept as m_CurrentGroup;
        /// for any other index it is ignored here. A null oKeys becomes an empty list, so
        /// m_GroupKeys is never null after this constructor.
        /// </summary>
        public Groups(int nSelectedIndex, ArrayList oKeys, WtGroups dbNewGroup)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            if (oKeys != null)
            {
                m_GroupKeys = oKeys;
            }
            else
            {
                m_GroupKeys = new ArrayList();
            }

            if (nSelectedIndex == -1)
            {
                m_CurrentGroup = dbNewGroup;
            }

            m_SelectedIndex = nSelectedIndex;

            // Arguments go in three runs of seven, working then in then out, each ordered day 1 to
            // day 7.
            m_GroupWorkingHelper = new GroupWorkingHelper(wtScheduleWorking1, wtScheduleWorking2, wtScheduleWorking3, wtScheduleWorking4,
                wtScheduleWorking5, wtScheduleWorking6, wtScheduleWorking7, wtScheduleIn1, wtScheduleIn2, wtScheduleIn3, wtScheduleIn4,
                wtScheduleIn5, wtScheduleIn6, wtScheduleIn7, wtScheduleOut1, wtScheduleOut2, wtScheduleOut3, wtScheduleOut4, wtScheduleOut5, wtScheduleOut6, wtScheduleOut7);
        }

        private void Groups_Load(object sender, System.EventArgs e)
        {
            // Any exception in these setup steps is shown, logged and closes the form, and nothing
            // after the failing step inside the try runs.
            try
            {
                LoadAllOvertimeCombos();
                string strTag = "GROUP";
            
                // Replaces the controls' text with language strings looked up under the "GROUP"
                // tag.
                Pelmevia.Utility.WaspLanguageStringBuilder.GetLanguageStrings(this.Controls, strTag);
                Text = Pelmevia.Resources.WtLanguageStrings.EDIT_GROUPFORM_TITLE;
                Icon = Pelmevia.Resources.WtIcons.App;
                this.toolStrip.Items["toolPrevious"].Image = Pelmevia.Resources.WtImages.previous;
                this.toolStrip.Items["toolNext"].Image = Pelmevia.Resources.WtImages.next;
                // Every in and out schedule box follows the single global Military setting.
                wtScheduleIn1.IsMilitary = CyvaVik.Members.Military;
                wtScheduleIn2.IsMilitary = CyvaVik.Members.Military;
                wtScheduleIn3.IsMilitary = CyvaVik.Members.Military;
                wtScheduleIn4.IsMilitary = CyvaVik.Members.Military;
                wtScheduleIn5.IsMilitary = CyvaVik.Members.Military;
                wtScheduleIn6.IsMilitary = CyvaVik.Members.Military;
                wtScheduleIn7.IsMilitary = CyvaVik.Members.Military;
                wtScheduleOut1.IsMilitary = CyvaVik.Members.Military;
                wtScheduleOut2.IsMilitary = CyvaVik.Members.Military;
                wtScheduleOut3.IsMilitary = CyvaVik.Members.Military;
                wtScheduleOut4.IsMilitary = CyvaVik.Members.Military;
                wtScheduleOut5.IsMilitary = CyvaVik.Members.Military;
                wtScheduleOut6.IsMilitary = CyvaVik.Members.Military;
                wtScheduleOut7.IsMilitary = CyvaVik.Members.Military;
                // All duration, required, overtime and overnight time boxes are switched to hours.
                wtTimeB1Duration.IsHours = true;
                wtTimeB2Duration.IsHours = true;
                wtTimeM1Duration.IsHours = true;
                wtTimeM2Duration.IsHours = true;
                wtTimeB1Required.IsHours = true;
                wtTimeB2Required.IsHours = true;
                wtTimeM1Required.IsHours = true;
                wtTimeM2Required.IsHours = true;
                wtTimeOTDay1.IsHours = true;
                wtTimeOTDay2.IsHours = true;
                wtTimeOTDay3.IsHours = true;
                wtTimeOTDay4.IsHours = true;
                wtTimeOTDay5.IsHours = true;
                wtTimeOTDay6.IsHours = true;
                wtTimeOTDay7.IsHours = true;
                wtTimeOT2Day1.IsHours = true;
                wtTimeOT2Day2.IsHours = true;
                wtTimeOT2Day3.IsHours = true;
                wtTimeOT2Day4.IsHours = true;
                wtTimeOT2Day5.IsHours = true;
                wtTimeOT2Day6.IsHours = true;
                wtTimeOT2Day7.IsHours = true;
                wtOvernight.IsHours = true;
                lblInRoundInfo.Text = "If the punch in times for this group are to be rounded enter the number of minutes they are to be rounded to.";
                // The visual day and schedule previews start hidden, and the prior and tardy
                // options start unchecked. These defaults are set before LoadGroup runs.
                pbDay.Visible = false;
                pbSchedule.Visible = false;
                lblVisualDay.Visible = false;
                lblVisualSchedule.Visible = false;
                timeLine1.Visible = false;
                numPrior.Enabled = false;
                cbPrior.Checked = false;
                cbReportTardyEmployees.Checked = false;

                // Payroll codes, meal break types and day labels are all filled in before the
                // group is loaded.
                PopulatePayrollCodes();
                PopulateMealBreakTypes();

                SetupFirstDay();
                LoadGroup();
                LoadGroupNext();
                UpdateInLabel();
                UpdateOutLabel();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error loading the group data from the database: " + ex.Message, "Error Loading Group");
                WaspLogger.Log(WtLogLevel.Error, "Error loading the group data from the database: " + ex.Message);
                Close();
            }
            // These three calls sit outside the try, so they run even after a load error has
            // already called Close.
            ResetScheduleDisplay();
            // Clearing happens after every load step, so the values the form itself filled in are
            // the starting state.
            ClearDirty();
            UpdateTestData();

        }

        /// <summary>
        /// Labels the seven day columns on three tabs from one start date. If the week starts on a
        /// Sunday, lblDay1 shows "Sunday", lblBoundsDay1 shows the culture's short name with a dot
        /// (e.g. "Sun."), and lblDay7 shows "Saturday". DayOfWeek.ToString gives the English enum
        /// name, while "ddd." follows the current culture.
        /// </summary>
        private void SetupFirstDay()
        {
            DateTime dttNow = CyvaVik.Members.GetFirstDayOfThisWeek();
            // A MinSqlDateTime result counts as failure: the labels keep their designer text and
            // only a message and a log entry are produced. No exception is thrown, so Load goes on
            // to LoadGroup.
            if (dttNow != CyvaVik.Members.MinSqlDateTime)
            {
                lblDay1.Text = dttNow.DayOfWeek.ToString();
                lblOTDay1.Text = dttNow.DayOfWeek.ToString();
                lblBoundsDay1.Text = dttNow.ToString("ddd.");
                lblDay2.Text = dttNow.AddDays(1).DayOfWeek.ToString();
                lblOTDay2.Text = dttNow.AddDays(1).DayOfWeek.ToString();
                lblBoundsDay2.Text = dttNow.AddDays(1).ToString("ddd.");
                lblDay3.Text = dttNow.AddDays(2).DayOfWeek.ToString();
                lblOTDay3.Text = dttNow.AddDays(2).DayOfWeek.ToString();
                lblBoundsDay3.Text = dttNow.AddDays(2).ToString("ddd.");
                lblDay4.Text = dttNow.AddDays(3).DayOfWeek.ToString();
                lblOTDay4.Text = dttNow.AddDays(3).DayOfWeek.ToString();
                lblBoundsDay4.Text = dttNow.AddDays(3).ToString("ddd.");
                lblDay5.Text = dttNow.AddDays(4).DayOfWeek.ToString();
                lblOTDay5.Text = dttNow.AddDays(4).DayOfWeek.ToString();
                lblBoundsDay5.Text = dttNow.AddDays(4).ToString("ddd.");
                lblDay6.Text = dttNow.AddDays(5).DayOfWeek.ToString();
                lblOTDay6.Text = dttNow.AddDays(5).DayOfWeek.ToString();
                lblBoundsDay6.Text = dttNow.AddDays(5).ToString("ddd.");
                lblDay7.Text = dttNow.AddDays(6).DayOfWeek.ToString();
                lblOTDay7.Text = dttNow.AddDays(6).DayOfWeek.ToString();
                lblBoundsDay7.Text = dttNow.AddDays(6).ToString("ddd.");
            }
            else
            {
                MessageBox.Show("Error setting up first day.", "Error Loading Group");
                WaspLogger.Log(WtLogLevel.Error, "Error setting up first day.");
            }
        }

    }
}
