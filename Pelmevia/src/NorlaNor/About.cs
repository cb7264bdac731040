/*
 * Shows an about dialog with license and version details gathered from the database, the shared
 * Members startup data and the running assembly's own file. Load first applies language strings
 * and picks the picture and title from the IsESI flag, then LoadDetails fills every read-only box.
 * LoadDetails runs again after the manage-licenses dialog closes, so the counts reflect any change
 * made there. The clipboard button copies whatever the boxes show at that moment, so it must run
 * after LoadDetails has filled them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor
{
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
        }

        //---------------------------------------------------------
        // load
        //---------------------------------------------------------
        private void About_Load(object sender, System.EventArgs e)
        {
            try
            {
                WaspLanguageStringBuilder.GetLanguageStrings(Controls, "ABOUT");
                this.Icon = WtIcons.App;
                // The title is set after the language strings are applied, so it is chosen by this
                // flag and not by the localized text.
                if (CyvaVik.Members.IsESI)
                {
                    this.pbPicture.Image = WtImages.about_timeline_art;
                    this.Text = "About ESI TimeLine";
                }
                else
                {
                    this.pbPicture.Image = WtImages.about_cyvavik_art;
                    this.Text = "About CyvaVik";
                }
                LoadDetails();
            }
            catch (Exception ee)
            {
                MessageBox.Show("Error attempting to open About screen: " + ee.Message, "Error");
                WaspLogger.Log(WtLogLevel.WT_LOG_ERROR, "About Load exception: " + ee.Message);
                Close();
            }
        }

        /// <summary>
        /// Reads the build time from the PE header of the calling assembly's file; called from
        /// LoadDetails, that is this assembly.
        /// </summary>
        public static DateTime RetrieveLinkerTimestamp()
        {
            string filePath = Assembly.GetCallingAssembly().Location;
            const int cPeHeaderOffset = 60;
            const int cLinkerTimestampOffset = 8;
            // Only the first 2048 bytes are read, so the PE header must start no later than byte
            // 2036 or the second ToInt32 throws.
            byte[] b = new byte[2048];
            System.IO.Stream s = null;

            try
            {
                s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            // Offset 60 of the DOS header holds the file position of the PE signature; the link
            // time is the 32-bit count of seconds stored 8 bytes past it.
            int i = System.BitConverter.ToInt32(b, cPeHeaderOffset);
            int secondsSince1970 = System.BitConverter.ToInt32(b, i + cLinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(secondsSince1970);
            // Only whole hours of the local UTC offset are added, so under an offset of +5:30 the
            // result is 5 hours ahead of UTC, not 5.5.
            dt = dt.AddHours(TimeZone.CurrentTimeZone.GetUtcOffset(dt).Hours);
            return dt;
        }

        private void LoadDetails()
        {
            try
            {
                WtSqlSelect select = new WtSqlSelect();
                select.AddFromTable("employee");
                // A count query normally returns one row even when no employee matches, so "Error"
                // shows only if the query yields no rows at all.
                select.AddSelectColumn("Count (emp_key) as 'Total'");
                string sCrit = "record_status=1";
                // Active employees at security level 2 or below are counted as managers; level 3
                // is counted separately below as employees.
                sCrit += " and emp_securitylevel<=2";
                select.AddWhereCriteria(sCrit);
                WtSqlResults results = select.ExecuteSql();
                if (results.RowCount > 0)
                {
                    tbManagersUsed.Text = results.GetValueAsString("Total", 0);
                }
                else
                {
                    tbManagersUsed.Text = "Error";
                }
                WtSqlSelect select2 = new WtSqlSelect();
                select2.AddFromTable("employee");
                select2.AddSelectColumn("Count (emp_key) as 'Total'");
                sCrit = "record_status=1";
                sCrit += " and emp_securitylevel=3";
                select2.AddWhereCriteria(sCrit);
                WtSqlResults results2 = select2.ExecuteSql();
                if (results2.RowCount > 0)
                {
                    tbEmployeesUsed.Text = results2.GetValueAsString("Total", 0);
                }
                else
                {
                    tbEmployeesUsed.Text = "Error";
                }
                tbEmployeesAllowed.Text = CyvaVik.Members.m_StartupPacket.nAllowedUsers.ToString();
                // Limits of 9999999 or more are shown as "Unlimited" in place of the number.
                if (CyvaVik.Members.m_StartupPacket.nAllowedUsers >= 9999999)
                {
                    tbEmployeesAllowed.Text = "Unlimited";
                }
                tbManagersAllowed.Text = CyvaVik.Members.m_StartupPacket.nAllowedManagers.ToString();
                if (CyvaVik.Members.m_StartupPacket.nAllowedManagers >= 9999999)
                {
                    tbManagersAllowed.Text = "Unlimited";
                }
                WtGlobals global = new WtGlobals();
                global.AddKeyField("sys_id");
                global.SysId = 1;
                if (global.Retrieve())
                {
                    tbDatabaseVersion.Text = global.SysDbVersion;
                }
                else
                {
                    tbDatabaseVersion.Text = "Error";
                }
                DateTime dt = RetrieveLinkerTimestamp();
                string timestamp = dt.Month.ToString() + "." + dt.Day.ToString() + "." + dt.Hour.ToString() + "." + dt.Minute.ToString();
                // KeyLevel 0 to 3 map to Demo, Standard, Pro and Enterprise; any other value
                // leaves the version box with its previous text, empty on first load.
                if (CyvaVik.Members.KeyLevel == 1)
                {
                    tbApplicationVersion.Text = CyvaVik.Members.m_sAppVersion + " Standard - " + timestamp;
                }
                else if (CyvaVik.Members.KeyLevel == 0)
                {
                    tbApplicationVersion.Text = CyvaVik.Members.m_sAppVersion + " Demo - " + timestamp;
                }
                else if (CyvaVik.Members.KeyLevel == 2)
                {
                    tbApplicationVersion.Text = CyvaVik.Members.m_sAppVersion + " Pro - " + timestamp;
                }
                else if (CyvaVik.Members.KeyLevel == 3)
                {
                    tbApplicationVersion.Text = CyvaVik.Members.m_sAppVersion + " Enterprise - " + timestamp;
                }
                // Only the first entry of the key list is shown.
                tbLicenseKey.Text = (string)CyvaVik.Members.m_StartupPacket.oLicenceKeys[0];
                tbServer.Text = CyvaVik.Members.m_sServer;
                tbServerVersion.Text = CyvaVik.Members.m_StartupPacket.sServerVersion;
            }
            catch (Exception ee)
            {
                MessageBox.Show("Error attempting to get license information: " + ee.Message, "Error");
                WaspLogger.Log(WtLogLevel.WT_LOG_ERROR, "About exception: " + ee.Message);
                Close();
            }
        }
        //---------------------------------------------------------
        // help
        //---------------------------------------------------------
        private void About_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Pressing F1 on the form opens the help topic for this screen.
            WaspHelp.ShowHelpTopic(ListLookup.Help_Index.ABOUT);
        }
 
        private void btnLicense_Click(object sender, EventArgs e)
        {
            try
            {
                EULAShow eula = new EULAShow();
                eula.ShowDialog();
            }
            catch (Exception ee)
            {
                MessageBox.Show("Error attempting to show EULA: " + ee.Message, "Error");
                WaspLogger.Log(WtLogLevel.WT_LOG_ERROR, "About EULA exception: " + ee.Message);
            }
        }

        private void btnManageLicenses_Click(object sender, EventArgs e)
        {
            try
            {
                ManageLicenses manage = new ManageLicenses();
                manage.ShowDialog();
                // Reloads so the used and allowed counts match any change made in the dialog.
                LoadDetails();
            }
            catch (Exception ee)
            {
                MessageBox.Show("Error attempting to manage licenses: " + ee.Message, "Error");
                WaspLogger.Log(WtLogLevel.WT_LOG_ERROR, "About Manage License exception: " + ee.Message);
            }
        }

        /// <summary>
        /// Copies the displayed values, so "Error" or "Unlimited" text is copied as shown; this
        /// handler has no error handling of its own.
        /// </summary>
        private void btnClip_Click(object sender, EventArgs e)
        {
            string details = "CyvaVik Settings:";
            details += "\nApp Version: " + tbApplicationVersion.Text;
            details += "\nServer: " + tbServer.Text;
            details += "\nDatabase Version: " + tbDatabaseVersion.Text;
            details += "\nServer Version: " + tbServerVersion.Text;
            // The employee and manager lines are written as allowed;used with no label, for
            // example "50;12".
            details += "\n" + tbEmployeesAllowed.Text + ";" + tbEmployeesUsed.Text;
            details += "\n" + tbManagersAllowed.Text + ";" + tbManagersUsed.Text;
            Clipboard.SetText(details);
        }

        private void lblCopyright_Click(object sender, EventArgs e)
        {

        }

        private void gbLicense_Enter(object sender, EventArgs e)
        {

        }
    }
}
