/*
 * Dialog that edits the database backup path stored in the globals record. On load it fills the
 * path box from the cached globals. The browse button is enabled only when a SQL Server setup path
 * is found in the registry. Save serves as the unsaved-changes flag: Done checks it before
 * closing. Saving writes the path to the globals row with sys_id 1 and then reloads the cached
 * globals.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Pelmevia.NorlaNor
{
	public partial class BackupRestoreLocation : System.Windows.Forms.Form
	{
		#region Construction

		public BackupRestoreLocation()
		{
            InitializeComponent();
		}
		#endregion

        private void BackupRestoreLocation_Load(object sender, EventArgs e)
        {
            this.btnFile.Enabled = false;

            // An empty result, whether the value is missing or blank, leaves browsing disabled;
            // the path can still be typed.
            string strSqlDir = Pelmevia.Utility.PelmeviaRegistry.GetRegistryValueAsString(
                                                "SOFTWARE\\Microsoft\\Microsoft SQL Server\\WASPDBEXPRESS\\Setup"
                                                , ""
                                                , "SQLPath"
                                                , "");
            if (strSqlDir.Length > 0)
            {
                this.btnFile.Enabled = true;
            }

            this.tbPath.Text = CyvaVik.Members.m_Globals.Databasebackup;
            // This must follow the Text assignment, which fires TextChanged and would otherwise
            // leave Save enabled before the user edits anything.
            this.btnSave.Enabled = false;
        }

        private void tbPath_TextChanged(object sender, EventArgs e)
        {
            // Any edit enables Save, even typing back the original path.
            this.btnSave.Enabled = true;
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            if (this.btnSave.Enabled)
            {
                // Answering No keeps the dialog open with the edit still pending.
                if (MessageBox.Show("You changed the backup location and have not saved it. Are you sure you want to discard the changes?", "Discard Changes", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    this.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Disabled before the write so Done then closes without asking. This happens even when
            // the retrieve fails and only a log entry is made.
            btnSave.Enabled = false;

            Pelmevia.Generated.WtGlobals gRow    = new Pelmevia.Generated.WtGlobals();

            gRow.AddKeyField("sys_id");
            gRow.SysId = 1;

            if (gRow.Retrieve())
            {
                gRow.Databasebackup = this.tbPath.Text;
                gRow.Update();
                // Reloads the cached globals so later reads of Databasebackup see the new path.
                CyvaVik.Members.PopulateGlobals();
            }
            else
            {
                Pelmevia.Utility.PelmeviaLogger.Log(Pelmevia.Utility.WtLogLevel.ERROR, "Failed to retreive the globals record.");
            }
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            this.saveFileDialog.CheckFileExists = false;
            this.saveFileDialog.CheckPathExists = true;
            this.saveFileDialog.FileName = this.tbPath.Text;
            this.saveFileDialog.InitialDirectory = this.tbPath.Text;
            this.saveFileDialog.ShowHelp = false;
            this.saveFileDialog.Title = "Backup Location";

            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string strPathname  = this.saveFileDialog.FileName;

                // Trims the chosen name one character at a time until it names an existing folder.
                // For example, "C:\Backups\db.bak" shrinks to "C:\Backups\". The loop stops at one
                // character if no folder matches.
                for (; !Directory.Exists(strPathname); )
                {
                    if (strPathname.Length <= 1)
                    {
                        break;
                    }

                    strPathname     = strPathname.Substring(0, strPathname.Length - 1);
                }

                this.tbPath.Text    = strPathname;
            }
        }
        private void BackupRestoreLocation_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Pelmevia.Utility.PelmeviaHelp.ShowHelpTopic(42);
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The Help button reuses the F1 handler, which ignores its arguments.
            this.BackupRestoreLocation_HelpRequested(null, null);
        }
    }
}
