/*
 * Lets the user pick the time zone the server should use, shows how far it sits from this
 * machine's zone, and writes the choice to the database. On load the combo box is filled from the
 * static zone table, and the preselected zone is the one in the globals row (sys_id 1) or, if that
 * is blank, the zone the server machine reports. Changing the selection recomputes the offset. OK
 * maps the selection back to a zone key by display name and, in one transaction, stores it in the
 * globals row and stamps it onto employee, clock and punch rows. A hidden reset, shown with F5,
 * sets those three tables to -1 so the next save refills them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelmevia.Utility;
using TimeZoneInfo = Pelmevia.Utility.TimeZoneInfo;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using System.Data.SqlClient;

namespace Pelmevia.NorlaNor
{
    public partial class ServerTimeZone : Form
    {
        /// <summary>
        /// Zone key reported by the server machine through the remote object; it is the fallback
        /// default and the value btnOK_Click compares against to decide whether to warn.
        /// </summary>
        private string m_sServerTZ = "";
        /// <summary>
        /// Zone key of this machine, set in Load and used as the dictionary key for the local side
        /// of every offset calculation.
        /// </summary>
        private String m_sLocalZoneKey;
        public ServerTimeZone()
        {
            InitializeComponent();
        }

        private void ServerTimeZone_Load(object sender, EventArgs e)
        {
            try
            {
                // Lets the form see key presses before the focused control does, so
                // ServerTimeZone_KeyUp can catch F5 wherever focus is.
                KeyPreview = true;

                WaspLogger.Log(WtLogLevel.DL0, "Server Time Zone Loading All Zones");

                IDictionary<string, TimeZoneInfo.TimeZoneInformation> tzs = TimeZoneInfo.GetStaticTimeZones();
                
                WaspLogger.Log(WtLogLevel.DL0, "Server Time Zone Loading All Zones Complete");

                int nCount = 0;
                int nServerSel = -1;

                // Local Time Zone from 'this' machine
                TimeZoneInfo.GetLocalTimeZone();
                m_sLocalZoneKey = TimeZoneInfo.LocalTimeZoneKey;
                // An empty key leaves the text box blank, but the offset block below still indexes
                // tzs with it; if the key is not in the dictionary, the IDictionary indexer throws
                // and the catch closes the dialog.
                if (m_sLocalZoneKey.Length > 0)
                {
                    tbLocalTimeZone.Text = TimeZoneInfo.GetTimeZoneDisplayName(m_sLocalZoneKey);
                    WaspLogger.Log(WtLogLevel.DL0, "Local Time Zone Loaded: " + tbLocalTimeZone.Text);
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.DL3, "Loading Time Zones failed to get the time zone from this machine.");

                }

                // get server time zone
                m_sServerTZ = CyvaVik.Members.m_RemoteObject.GetServerTimeZone();
                // Precedence for the preselected zone: a non-empty value in the globals row wins,
                // otherwise the server machine's own zone is used.
                string sDefaultZone = m_sServerTZ;                   // start with server time zone
                WaspLogger.Log(WtLogLevel.DL0, "Server Time Zone Loaded server time zone: " + m_sServerTZ.ToString());

                // if there's a time zone in the Globals table, use it...
                WtGlobals objGlobals = new WtGlobals();
                objGlobals.AddKeyField("sys_id");
                objGlobals.SysId = 1;
                // If no globals row with sys_id 1 is retrieved, sDefaultZone stays as the server
                // machine's zone.
                if (objGlobals.Retrieve())
                {
                    if (objGlobals.SysServerTimeZone.Length > 0)
                    {
                        sDefaultZone = objGlobals.SysServerTimeZone;
                        WaspLogger.Log(WtLogLevel.DL0, "Time Zone Loaded from globals table: " + sDefaultZone);
                    }
                    else
                    {
                        WaspLogger.Log(WtLogLevel.DL0, "No Time Zone Set in Globals Table");
                    }
                }

                // populate combobox with all the zones
                foreach (TimeZoneInfo.TimeZoneInformation zoneInfo in tzs.Values)
                {

                    WaspMembers.WtDualObject p = new WaspMembers.WtDualObject();

                    // Items hold only the display name and their position; the zone key is not
                    // stored, so GetTimeZoneKeyFromIndex later has to find it again by matching
                    // names.
                    p.Name = TimeZoneInfo.GetTimeZoneDisplayName(zoneInfo.Key);
                    p.Id = nCount;
                    cbServerTimeZone.Items.Add(p);

                    // If sDefaultZone matches no key, nServerSel stays -1 and the combo box is
                    // left with no selection.
                    if (sDefaultZone == zoneInfo.Key)
                    {
                        nServerSel = nCount;
                    }

                    nCount++;

                }

                // Setting a valid index raises SelectedIndexChanged, so the offset is computed
                // there first and then computed again below using sDefaultZone.
                cbServerTimeZone.SelectedIndex = nServerSel;

                // calculate difference between server and local
                {
                    DateTime dtDateTime = DateTime.Now;
                    TimeSpan tsUtcOffsetLocal = TimeZoneInfo.GetUtcOffsetFromLocal(dtDateTime, tzs[m_sLocalZoneKey]);
                    TimeSpan tsUtcOffsetServer = TimeZoneInfo.GetUtcOffsetFromLocal(dtDateTime, tzs[sDefaultZone]);

                    // Offset is server minus local, matching the label "Local Time + Offset =
                    // Server Time": with local at UTC-5 and server at UTC-8 this is -3 hours,
                    // shown as "-03:00:00".
                    TimeSpan tsDifference = tsUtcOffsetServer - tsUtcOffsetLocal;

                    tbOffset.Text = tsDifference.ToString();
                }
            }
            catch (Exception Exp)
            {
                WaspLogger.Log(WtLogLevel.DL3, "Exception loading Set Server Time Zone:" + Exp.Message);
                MessageBox.Show("Exception trying to load the time zones: " + Exp.Message, "Exception Loading Set Server Time Zone");
                // Closing with Cancel means a dialog that fails to load never returns OK to its
                // caller.
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        private void cbServerTimeZone_SelectedIndexChanged(object sender, EventArgs e)
        {
            // calculate difference
            try
            {
                // Get all the time zone information.
                IDictionary<string, TimeZoneInfo.TimeZoneInformation> ztinfos = TimeZoneInfo.GetStaticTimeZones();

                // Both offsets are taken at the same current instant, so daylight-saving rules are
                // applied to both zones at the same moment.
                DateTime dtDateTime = DateTime.Now;
                TimeSpan tsUtcOffsetLocal = TimeZoneInfo.GetUtcOffsetFromLocal(dtDateTime, ztinfos[m_sLocalZoneKey]);
                // The selection is turned back into a zone key by display name; this needs a real
                // selected index, because an index of -1 makes the Items lookup throw and lands in
                // the catch.
                TimeSpan tsUtcOffsetServer = TimeZoneInfo.GetUtcOffsetFromLocal(dtDateTime, ztinfos[GetTimeZoneKeyFromIndex(cbServerTimeZone.SelectedIndex, cbServerTimeZone)]);

                TimeSpan tsDifference = tsUtcOffsetServer - tsUtcOffsetLocal;

                tbOffset.Text = tsDifference.ToString();
                // Debug text, visible only after F5, showing both UTC offsets in minutes; for the
                // example above it reads "-300 + -480".
                tbTest.Text = tsUtcOffsetLocal.TotalMinutes.ToString() + " + " + tsUtcOffsetServer.TotalMinutes.ToString();
            }
            catch (Exception Exp)
            {
                WaspLogger.Log(WtLogLevel.DL3, "Exception calculating time zone difference:" + Exp.Message);
                MessageBox.Show("Exception calculating time zone difference: " + Exp.Message, "Exception calculating Time Zone Difference");
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Finds the key of the first zone in enumeration order whose display name equals the
        /// chosen item's name; returns an empty string if none matches. Two zones with the same
        /// display name would both map to the first one found.
        /// </summary>
        private string GetTimeZoneKeyFromIndex(int nIndex, ComboBox cbPick )
        {
            IDictionary<string, TimeZoneInfo.TimeZoneInformation> tzs = TimeZoneInfo.GetStaticTimeZones();

            string sValue = "";

            foreach (TimeZoneInfo.TimeZoneInformation zoneInfo in tzs.Values)
            {
                if (TimeZoneInfo.GetTimeZoneDisplayName(zoneInfo.Key) == ((WaspMembers.WtDualObject)cbPick.Items[nIndex]).Name)
                {
                    sValue = zoneInfo.Key;
                    break;
                }
            }

            return sValue;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            SqlConnection objDbconn = null;
            SqlTransaction objTransaction = null;

            try
            {
                // Get all the time zone information.
                IDictionary<string, TimeZoneInfo.TimeZoneInformation> ztinfos = TimeZoneInfo.GetStaticTimeZones();

                // get server time zone from drop down
                string sServerTZKey = GetTimeZoneKeyFromIndex(cbServerTimeZone.SelectedIndex, cbServerTimeZone);
                // The warning compares against the machine's zone, not the globals value, so
                // keeping an already stored zone that differs from the machine still asks for
                // confirmation.
                if (sServerTZKey != m_sServerTZ)
                {
                    DialogResult dr = MessageBox.Show("The time zone on the server machine is different than the internal time zone you are about to set for the WaspTime server. Are you sure you want the WaspTime server time zone to be different from the time zone on the server machine?",
                        "Time Zone Different", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.No)
                    {
                        // This return happens before a connection is opened, so the finally block
                        // runs with objDbconn still null.
                        return;
                    }
                }

                // write server time zone to Globals table...
                objDbconn = WtDbConnectionMgr.GetSqlConnection();
                // Every read and write below uses this one connection and transaction, so the
                // globals, employee, clock and punch changes are committed together or rolled back
                // together.
                objTransaction = objDbconn.BeginTransaction();

                // update the globals table with the time zone
                WaspLogger.Log(WtLogLevel.DL0, "ServerTimeZone Updating Globals");

                WtGlobals objGlobals = new WtGlobals();
                objGlobals.AddKeyField("sys_id");
                objGlobals.SysId = 1;
                // If the globals row is not found, its zone is not written, but the employee,
                // clock and punch updates still run.
                if (objGlobals.Retrieve(objDbconn, objTransaction))
                {
                    objGlobals.SysServerTimeZone = sServerTZKey;
                    objGlobals.Update(objDbconn, objTransaction);
                }

                // update the employee table to change the time zone for each employee that exists
                // do not update if "base time zone" has any value
                WaspLogger.Log(WtLogLevel.DL0, "Updating Employees");
                WtSqlUpdate objUpdateEmployee = new WtSqlUpdate();
                objUpdateEmployee.AddFromTable("employee");
                objUpdateEmployee.SetTableName("employee");
                objUpdateEmployee.AddColumnValue("base_time_zone", sServerTZKey);

                // Only employees whose base_time_zone is an empty string or the reset value -1 are
                // changed; rows that already hold a zone keep it.
                objUpdateEmployee.AddWhereCriteria("base_time_zone", "=", "");

                // Each update runs separately from the next; together the two updates refill rows
                // that are blank or that btnReset_Click set to -1.
                objUpdateEmployee.ExecuteSql(objDbconn, objTransaction);

                WtSqlUpdate objUpdateEmployeeReset = new WtSqlUpdate();
                objUpdateEmployeeReset.AddFromTable("employee");
                objUpdateEmployeeReset.SetTableName("employee");
                objUpdateEmployeeReset.AddColumnValue("base_time_zone", sServerTZKey);
                objUpdateEmployeeReset.AddWhereCriteria("base_time_zone", "=", "-1");
                objUpdateEmployeeReset.ExecuteSql(objDbconn, objTransaction);

                // update the clock table
                WaspLogger.Log(WtLogLevel.DL0, "Updating Clocks");
                WtSqlUpdate objUpdateClock = new WtSqlUpdate();
                objUpdateClock.AddFromTable("clock");
                objUpdateClock.SetTableName("clock");
                objUpdateClock.AddColumnValue("clock_time_zone", sServerTZKey);
                objUpdateClock.AddWhereCriteria("clock_time_zone", "=", "");
                objUpdateClock.ExecuteSql(objDbconn, objTransaction);

                WtSqlUpdate objUpdateClockReset = new WtSqlUpdate();
                objUpdateClockReset.AddFromTable("clock");
                objUpdateClockReset.SetTableName("clock");
                objUpdateClockReset.AddColumnValue("clock_time_zone", sServerTZKey);
                objUpdateClockReset.AddWhereCriteria("clock_time_zone", "=", "-1");
                objUpdateClockReset.ExecuteSql(objDbconn, objTransaction);

                // update the punch table -- punches of the last four months whose time zone is null
                WtSqlSelect objSelectPunches = new WtSqlSelect();
                objSelectPunches.AddFromTable("punch_data");
                objSelectPunches.AddSelectColumn("punch_timestamp");
                objSelectPunches.AddSelectColumn("punch_key");
                objSelectPunches.AddSelectColumn("time_zone");
                DateTime dtBackFourMonths = DateTime.Now.AddMonths(-4);
                // The cutoff is four calendar months before the current local time, and only
                // punches newer than that are selected.
                objSelectPunches.AddWhereCriteria("punch_timestamp", ">", dtBackFourMonths);
                objSelectPunches.AddWhereCriteria("time_zone", "is", "null", false);
                WtSqlResults objPunchResults = objSelectPunches.ExecuteSql(objDbconn, objTransaction);
                WaspLogger.Log(WtLogLevel.DL0, "Updating punches back 4 months");
                for (int nPunchRow = 0; nPunchRow < objPunchResults.RowCount; nPunchRow++)
                {
                    DateTime dtPunchTimeStamp = objPunchResults.GetValueAsDateTime("punch_timestamp", nPunchRow);
                    // The stored timestamp is read as wall time in the newly chosen zone and
                    // converted to UTC with that zone's rules, so each punch gets its own
                    // daylight-saving treatment.
                    DateTime dtLocalUtc = TimeZoneInfo.ConvertTimeZoneToUtc(dtPunchTimeStamp, ztinfos[sServerTZKey]);
                    int sPunchKey = objPunchResults.GetValueAsInt("punch_key", nPunchRow);
                    WtSqlUpdate objUpdatePunch = new WtSqlUpdate();
                    objUpdatePunch.SetTableName("punch_data");
                    objUpdatePunch.AddFromTable("punch_data");
                    objUpdatePunch.AddColumnValue("time_zone", sServerTZKey);
                    objUpdatePunch.AddColumnValue("utc_time", dtLocalUtc);
                    objUpdatePunch.AddWhereCriteria("punch_key", "=", sPunchKey);
                    // One UPDATE per selected punch, keyed by punch_key, writing both the zone and
                    // the recomputed UTC time.
                    objUpdatePunch.ExecuteSql(objDbconn, objTransaction);
                }

                // punches reset to -1 take the new zone
                WtSqlUpdate objUpdatePunchReset = new WtSqlUpdate();
                objUpdatePunchReset.SetTableName("punch_data");
                objUpdatePunchReset.AddFromTable("punch_data");
                objUpdatePunchReset.AddColumnValue("time_zone", sServerTZKey);
                objUpdatePunchReset.AddWhereCriteria("time_zone", "=", "-1");
                // Unlike the loop above, this sets only the zone on punches reset to -1; their
                // utc_time is not recomputed here, and no date cutoff applies.
                objUpdatePunchReset.ExecuteSql(objDbconn, objTransaction);

                WaspLogger.Log(WtLogLevel.DL0, "Updating punches in error");
                WtSqlUpdate objUpdatePunchInError = new WtSqlUpdate();
                objUpdatePunchInError.SetTableName("punch_data");
                objUpdatePunchInError.AddFromTable("punch_data");
                objUpdatePunchInError.AddColumnValue("time_zone", sServerTZKey);
                objUpdatePunchInError.AddWhereCriteria("wasptime_status", "<>", 2);
                // This update filters only on wasptime_status, so every punch whose status is not
                // 2 gets the new zone, whatever zone it held before and however old it is.
                objUpdatePunchInError.ExecuteSql(objDbconn, objTransaction);

                // commit the transaction
                WaspLogger.Log(WtLogLevel.DL0, "ServerTimeZone Commit");
                // Commit comes last, after all updates; an exception before this point reaches the
                // catch, which rolls everything back.
                objTransaction.Commit();

                // set result and exit
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception Exp)
            {
                if (objTransaction != null)
                {
                    // objTransaction is null only if opening the connection or the transaction
                    // failed, in which case there is nothing to roll back.
                    objTransaction.Rollback();
                }
                WaspLogger.Log(WtLogLevel.DL3, "Exception saving the server time zone:" + Exp.Message);
                MessageBox.Show("Exception saving the server time zone: " + Exp.Message, "Exception saving the server time zone");
                DialogResult = DialogResult.Cancel;
                Close();

            }
            finally
            {
                // Runs on success, on failure and on the early return after the user answers No.
                WtDbConnectionMgr.CloseConnection(objDbconn);
            }


        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Passes nulls; the help handler ignores its arguments, so the button and F1 open the
            // same topic.
            ServerTimeZone_HelpRequested(null, null);

        }

        private void ServerTimeZone_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Handles F1 as well as the Help button; topic 13 is the fixed help topic for this
            // dialog.
            WaspHelp.ShowHelpTopic(13);
        }

        private void ServerTimeZone_KeyUp(object sender, KeyEventArgs e)
        {
            // F5 toggles the debug text box and the Reset button together, so pressing it twice
            // hides both again.
            if ((e.KeyCode == Keys.F5))
            {
                tbTest.Visible = !tbTest.Visible;
                btnReset.Visible = !btnReset.Visible;
            }
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            SqlConnection objDbconn = null;
            SqlTransaction objTransaction = null;

            DialogResult dr = MessageBox.Show("This button will reset the time zone for all employees, clocks and punches to -1. The next time the Server Time Zone is saved it will update all employees, clocks and punches to the new zone. Only do this if you are sure this is what you want.", "Reset",
                     MessageBoxButtons.OKCancel);
            // Anything other than OK on the confirmation leaves the database untouched.
            if (dr != DialogResult.OK)
            {
                return;
            }

            try
            {
                objDbconn = WtDbConnectionMgr.GetSqlConnection();
                objTransaction = objDbconn.BeginTransaction();

                // reset employee time zone
                WtSqlUpdate objUpdateEmployee = new WtSqlUpdate();
                objUpdateEmployee.AddFromTable("employee");
                objUpdateEmployee.SetTableName("employee");
                objUpdateEmployee.AddColumnValue("base_time_zone", -1);
                // No where criteria are added, so every employee row gets -1; the next OK then
                // matches these rows through its "-1" criteria.
                objUpdateEmployee.ExecuteSql(objDbconn, objTransaction);

                // reset clock time zone
                WtSqlUpdate objUpdateClock = new WtSqlUpdate();
                objUpdateClock.AddFromTable("clock");
                objUpdateClock.SetTableName("clock");
                objUpdateClock.AddColumnValue("clock_time_zone", -1);
                objUpdateClock.ExecuteSql(objDbconn, objTransaction);


                // reset punch time zone
                WtSqlUpdate objUpdatePunch = new WtSqlUpdate();
                objUpdatePunch.AddFromTable("punch_data");
                objUpdatePunch.SetTableName("punch_data");
                objUpdatePunch.AddColumnValue("time_zone", -1);
                // Every punch row gets -1. A later OK sets the zone on these rows again but does
                // not recompute their utc_time.
                objUpdatePunch.ExecuteSql(objDbconn, objTransaction);


                // commit the transaction
                objTransaction.Commit();
            }
            catch (Exception Exp)
            {
                if (objTransaction != null)
                {
                    objTransaction.Rollback();
                }
                WaspLogger.Log(WtLogLevel.DL3, "Exception saving the server time zone:" + Exp.Message);
                MessageBox.Show("Exception saving the server time zone: " + Exp.Message, "Exception saving the server time zone");
                DialogResult = DialogResult.Cancel;
                Close();

            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(objDbconn);
            }

        }
    }
}
