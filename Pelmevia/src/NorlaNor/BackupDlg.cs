/*
 * A modal Windows Forms dialog that either queues a one-time database backup or restores the
 * database from a named backup file, depending on the DialogType passed to its constructor. On
 * load it fills the file box with a dated default name and hides the schedule controls in Restore
 * mode. The OK handler checks the name and then either writes a schedule row for the backup or
 * asks the remote object to restore. After a restore it may repair the TimeUser and TimeReader
 * database logins over a master connection, check the restored version and possibly run an upgrade
 * script through sqlcmd. The shared connection string is replaced during these steps and set back
 * afterwards.
 */
namespace Pelmevia.NorlaNor
{
	using Pelmevia.Utility;
	using Pelmevia.Generated;
	using Pelmevia.DataAccess;
	using System;
	using System.Resources;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Diagnostics;
	using System.IO;
    /// <summary>
	/// Dialog for backing up or restoring the database.
	/// </summary>
	public class BackupDlg : System.Windows.Forms.Form
	{
		// Dialog Type
		public enum DialogType
		{ 
			Backup = 0,
			Restore = 1	
		};
		/// <summary>
		/// Set only by the constructors and read at load, on OK and on help to choose between
		/// backup and restore behaviour.
		/// </summary>
		private DialogType m_dlgType = DialogType.Backup;

        #region Controls  
        //-----------------------------------------------------------------------
        //  Controls
        //

        public Control.ControlCollection FormControls
		{
			get
			{
				return Controls;
			}
		}

		private System.Windows.Forms.Button buttonSchedules;
		private System.Windows.Forms.Label lblSpec;
		private System.Windows.Forms.Label lbl_ScheduleInfo;
		private System.Windows.Forms.Button WtCancelButton;
		private System.Windows.Forms.Button WtOkButton;
		private System.Windows.Forms.Button WtHelpButton;
		private System.Windows.Forms.Label LocationLabel;
		private System.Windows.Forms.TextBox tbLocation;
		private System.Windows.Forms.ToolTip LocationToolTip;
		private System.Windows.Forms.GroupBox WtSeparator;
		private System.Windows.Forms.Label lbl_BackupInfo;
		private System.Windows.Forms.Button btnBackupLocation;
		/// <summary>
		///    Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		#endregion  
        //-----------------------------------------------------------------------
        //  BackupDlg
        //

        public BackupDlg()
		{
			// The parameterless constructor always yields a backup dialog.
			m_dlgType	= DialogType.Backup;
			InitializeComponent();
		}

		// m_dlgType
		public BackupDlg(DialogType dlgType)
		{
			m_dlgType	= dlgType;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();	// Will dispose all contained classes (only ToolTip for now)
				}
			}
			base.Dispose( disposing );
		}




		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.WtCancelButton = new System.Windows.Forms.Button();
            this.WtOkButton = new System.Windows.Forms.Button();
            this.WtHelpButton = new System.Windows.Forms.Button();
            this.LocationLabel = new System.Windows.Forms.Label();
            this.tbLocation = new System.Windows.Forms.TextBox();
            this.LocationToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.WtSeparator = new System.Windows.Forms.GroupBox();
            this.buttonSchedules = new System.Windows.Forms.Button();
            this.lblSpec = new System.Windows.Forms.Label();
            this.lbl_ScheduleInfo = new System.Windows.Forms.Label();
            this.lbl_BackupInfo = new System.Windows.Forms.Label();
            this.btnBackupLocation = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // WtCancelButton
            // 
            this.WtCancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WtCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.WtCancelButton.Location = new System.Drawing.Point( 318, 224 );
            this.WtCancelButton.Name = "WtCancelButton";
            this.WtCancelButton.Size = new System.Drawing.Size( 75, 23 );
            this.WtCancelButton.TabIndex = 3;
            this.WtCancelButton.Text = "**&Cancel";
            // 
            // WtOkButton
            // 
            this.WtOkButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WtOkButton.Location = new System.Drawing.Point( 230, 224 );
            this.WtOkButton.Name = "WtOkButton";
            this.WtOkButton.Size = new System.Drawing.Size( 75, 23 );
            this.WtOkButton.TabIndex = 2;
            this.WtOkButton.Text = "**&Backup";
            this.WtOkButton.Click += new System.EventHandler( this.WtOkButton_Click );
            // 
            // WtHelpButton
            // 
            this.WtHelpButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WtHelpButton.Location = new System.Drawing.Point( 9, 224 );
            this.WtHelpButton.Name = "WtHelpButton";
            this.WtHelpButton.Size = new System.Drawing.Size( 80, 24 );
            this.WtHelpButton.TabIndex = 4;
            this.WtHelpButton.Text = "**&Help";
            this.WtHelpButton.Click += new System.EventHandler( this.WtHelpButton_Click );
            // 
            // LocationLabel
            // 
            this.LocationLabel.Location = new System.Drawing.Point( 6, 55 );
            this.LocationLabel.Name = "LocationLabel";
            this.LocationLabel.Size = new System.Drawing.Size( 368, 16 );
            this.LocationLabel.TabIndex = 0;
            this.LocationLabel.Text = "**Backup File Name:";
            // 
            // tbLocation
            // 
            this.tbLocation.Location = new System.Drawing.Point( 6, 73 );
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.Size = new System.Drawing.Size( 376, 20 );
            this.tbLocation.TabIndex = 0;
            this.tbLocation.Text = "CyvaVik6_backup.bkp";
            // 
            // WtSeparator
            // 
            this.WtSeparator.Location = new System.Drawing.Point( 9, 215 );
            this.WtSeparator.Name = "WtSeparator";
            this.WtSeparator.Size = new System.Drawing.Size( 384, 3 );
            this.WtSeparator.TabIndex = 15;
            this.WtSeparator.TabStop = false;
            // 
            // buttonSchedules
            // 
            this.buttonSchedules.Location = new System.Drawing.Point( 119, 185 );
            this.buttonSchedules.Name = "buttonSchedules";
            this.buttonSchedules.Size = new System.Drawing.Size( 163, 23 );
            this.buttonSchedules.TabIndex = 1;
            this.buttonSchedules.Text = "** &Schedule Backup";
            this.buttonSchedules.Click += new System.EventHandler( this.buttonSchedules_Click );
            // 
            // lblSpec
            // 
            this.lblSpec.Location = new System.Drawing.Point( 9, 96 );
            this.lblSpec.Name = "lblSpec";
            this.lblSpec.Size = new System.Drawing.Size( 376, 32 );
            this.lblSpec.TabIndex = 26;
            this.lblSpec.Text = "**The location of the backup is in the backup folder on the machine where the dat" +
    "abase resides.";
            // 
            // lbl_ScheduleInfo
            // 
            this.lbl_ScheduleInfo.Location = new System.Drawing.Point( 9, 155 );
            this.lbl_ScheduleInfo.Name = "lbl_ScheduleInfo";
            this.lbl_ScheduleInfo.Size = new System.Drawing.Size( 368, 27 );
            this.lbl_ScheduleInfo.TabIndex = 27;
            this.lbl_ScheduleInfo.Text = "**If you want to create or edit an automatic backup press the Schedule Backup but" +
    "ton.";
            // 
            // lbl_BackupInfo
            // 
            this.lbl_BackupInfo.Location = new System.Drawing.Point( 9, 9 );
            this.lbl_BackupInfo.Name = "lbl_BackupInfo";
            this.lbl_BackupInfo.Size = new System.Drawing.Size( 376, 40 );
            this.lbl_BackupInfo.TabIndex = 28;
            this.lbl_BackupInfo.Text = "**Specify a file name for the backup then press the backup button. A one time bac" +
    "kup will be added to the automatic backup queue and it will  be executed within " +
    "two minutes.";
            // 
            // btnBackupLocation
            // 
            this.btnBackupLocation.Location = new System.Drawing.Point( 119, 127 );
            this.btnBackupLocation.Name = "btnBackupLocation";
            this.btnBackupLocation.Size = new System.Drawing.Size( 163, 23 );
            this.btnBackupLocation.TabIndex = 29;
            this.btnBackupLocation.Text = " Set Backup &Location";
            this.btnBackupLocation.Click += new System.EventHandler( this.btnBackupLocation_Click );
            // 
            // BackupDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
            this.ClientSize = new System.Drawing.Size( 401, 255 );
            this.Controls.Add( this.btnBackupLocation );
            this.Controls.Add( this.lbl_BackupInfo );
            this.Controls.Add( this.lbl_ScheduleInfo );
            this.Controls.Add( this.lblSpec );
            this.Controls.Add( this.buttonSchedules );
            this.Controls.Add( this.WtSeparator );
            this.Controls.Add( this.tbLocation );
            this.Controls.Add( this.LocationLabel );
            this.Controls.Add( this.WtCancelButton );
            this.Controls.Add( this.WtOkButton );
            this.Controls.Add( this.WtHelpButton );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "**Backup Database";
            this.Load += new System.EventHandler( this.BackupDlg_Load );
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler( this.BackupDlg_HelpRequested );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
		#region Load and Language/Theme Start up Routines
		private void BackupDlg_Load(object sender, System.EventArgs e)
		{
			// LoadFiles runs first, so the dated name replaces the file name text set in
			// InitializeComponent before language strings and the icon are applied.
			LoadFiles();
			LoadLanguageStrings();
			// Set The Form Icon
			this.Icon = Pelmevia.Resources.WtIcons.App;
		}

		private void LoadLanguageStrings()
		{
			// Restore mode hides and disables the schedule label and button, because scheduling
			// applies only to backups.
			if(m_dlgType == DialogType.Backup)
			{
				WaspLanguageStringBuilder.GetLanguageStrings(Controls,"Backup");
				this.Text = Pelmevia.Resources.WtLanguageStrings.BACKUP_TITLE;
			}
			else
			{
				WaspLanguageStringBuilder.GetLanguageStrings(Controls,"Restore");
				lbl_ScheduleInfo.Visible = false;
				buttonSchedules.Visible = false;
				lbl_ScheduleInfo.Enabled = false;
				buttonSchedules.Enabled = false;
				this.Text = Pelmevia.Resources.WtLanguageStrings.RESTORE_TITLE;
			}
			// The location button is hidden by default and shown only when the logged-in
			// employee's security level is exactly 1. This matches the path message in the OK
			// handler, which sends admins to that button.
			btnBackupLocation.Visible = false;
			if(CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1)
			{
				btnBackupLocation.Visible = true;
			}
		}

		private void LoadFiles()
		{
			string szDate;
			DateTime t1;
		
			// The prefix depends on IsESI. The name is built from the server's date, not the local
			// clock, and month and day are not zero-padded. For example, the fifth day of month 3
			// gives "CyvaVik7-<year>_3_5.bkp".
			string CyvaVikX = "CyvaVik7";
			if (CyvaVik.Members.IsESI)
			{
				CyvaVikX = "ESITimeLine";
			}
			t1 = CyvaVik.Members.GetServerTime().Date;
			szDate = CyvaVikX + "-" + t1.Year.ToString() + "_" + t1.Month.ToString() + "_" + t1.Day.ToString() + ".bkp" ;
			tbLocation.Text = szDate ;
		}
		#endregion
		private void WtOkButton_Click(object sender, System.EventArgs e)
		{
            try
            {
                // These are the default credentials for the master connection used after a
                // restore. They are passed on to CheckVersion and are replaced if the user enters
                // a login in DatabaseLogin.
                string sLogin = "sa";
                string sPassword = "<SA_PASSWORD>";
            
				this.Cursor  = Cursors.WaitCursor;
				// An empty or whitespace-only name falls to the final else, which shows the
				// required-file-name message and returns. The finally block still resets the
				// cursor.
				if(tbLocation.Text.Trim()!="")
                {
                    // Any backslash or colon counts as a path and is rejected. Focus and selection
                    // return to the box so the user can retype only a file name.
                    if (tbLocation.Text.Contains( "\\") || tbLocation.Text.Contains(":"))
                    {
                        MessageBox.Show("The file name can not contain a path in this field. Admins can change the path using the set backup location button below.", "Path Not Allowed.");
                        tbLocation.Focus();
                        tbLocation.SelectAll(); 
                    }
                    else
                    {
                        // A backup is not run here. A schedule row is written for the automatic
                        // backup queue to pick up.
                        if (m_dlgType == DialogType.Backup)
                        {
                            //Schedule the backup 
                            WtSchedules Schedule = new WtSchedules();
                            Schedule.Active = 1;
                            Schedule.ClockId = 0;
                            Schedule.Description = "";
                            Schedule.Frequency = 0;
                            // A LastRun of DateTime.MinValue means the row has no earlier run
                            // time.
                            Schedule.LastRun = Convert.ToDateTime(System.DateTime.MinValue);
                            // The run time is the server time plus one minute with the seconds
                            // removed. For example, 10:15:42 becomes 10:16:42 and then 10:16:00.
                            DateTime t1 = CyvaVik.Members.GetServerTime().AddMinutes(1);
                            Schedule.ScheduleTime = t1.AddSeconds(-t1.Second);
                            Schedule.Type = 3;
                            Schedule.FileName = tbLocation.Text;
                            // On success the dialog closes. On failure it stays open, so the user
                            // can try again.
                            if (ClockSetup.AutomaticRules.Update(Schedule))
                            {
                                MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.BACKUP_SCHEDULED_OK, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Close();
                            }
                            else
                            {
                                MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.BACKUP_SCHEDULED_FAILED, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            WaspLogger.Log(WtLogLevel.debug, "Restore : Client Side Start");

                            // The globals row is read before the restore and its Databasebackup
                            // value is kept, because the restore replaces that row. The value is
                            // written back after a successful version check.
                            string sBackupOnRestore = "";

                            CyvaVik.Members.m_Globals.Retrieve();
                            sBackupOnRestore = CyvaVik.Members.m_Globals.Databasebackup;

                            // The current connection string is saved, because the login repair
                            // path replaces it. It is set back only when the restore ends well.
                            string sSaveConnect = WtDbConnectionMgr.ConnectionString;
                            DialogResult dlgAns = MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.RESTORE_ARE_YOU_SURE, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            // Any answer other than Yes leaves the dialog open and does nothing.
                            if (dlgAns.Equals(DialogResult.Yes))
                            {
                                // Call the server side restore
                                WaspLogger.Log(WtLogLevel.debug, "Restore : Call Server Side Restore : " + tbLocation.Text);
                                // Idle pooled connections are released first, so this client does
                                // not hold open connections to the database while the server
                                // replaces it.
                                WtDbConnectionMgr.ReleaseIdleConnections();
                                // The remote result becomes the overall outcome unless the login
                                // repair below changes it.
                                bool bResultOK = CyvaVik.Members.m_RemoteObject.Restore(tbLocation.Text);
                                WaspLogger.Log(WtLogLevel.debug, "Restore : Server Side Restore Complete");


                                try
                                {
                                    // This probe query checks whether the current connection
                                    // string still works against the restored database. If it
                                    // succeeds, the login repair is skipped entirely.
                                    WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "CyvaVik", "select * from globals");
                                }
                                catch
                                {
                                    WaspLogger.Log(WtLogLevel.error, "Restore Database: Connection attempt for TimeUser failed");
						
                                    // Update the connections in the database (SQL 2000 only).
                                    // The backup may be from a different machine and contain incorrect login ids.

                                    string sDatabaseServer = CyvaVik.Members.m_StartupPacket.sDatabaseServer;
                                    string sIntegrated = CyvaVik.Members.m_StartupPacket.sIntegrated;
                                    string strIntegratedLogin = "Integrated Security=SSPI;";
                                    string strConnect = "data source=" + sDatabaseServer +";initial catalog=master";
                                    strConnect	 += ";persist security info=False;workstation id=Example Systems;packet size=4096;";
                                    string strSaveConnect = strConnect;
                                    if (sIntegrated.Equals("YES") )
                                        strConnect += strIntegratedLogin;
                                    else
                                    {
                                        strConnect += "user id=sa";
                                        strConnect += ";pwd=" + sPassword + ";";
                                    }
                                    WtDbConnectionMgr.ConnectionString = strConnect;

                                    try
                                    {
                                        // sp_change_users_login Update_One maps each database user
                                        // to the server login of the same name. If both calls
                                        // succeed, the outcome is set to true even when the remote
                                        // restore returned false.
                                        WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "CyvaVik", "sp_change_users_login 'Update_One', 'TimeUser', 'TimeUser'");
                                        WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "CyvaVik", "sp_change_users_login 'Update_One', 'TimeReader', 'TimeReader'");
                                        bResultOK = true;
                                    }
                                    catch (Exception exc)
                                    {
                                        WaspLogger.Log(WtLogLevel.error, "Connection attempt for sa failed: " + exc.Message);
							
                                        // Keep this,it's what happens on a SQL2000 restore where SA gets over written in the login table.
                                        bool blnResult = true;
                                        // This loop repeats until the user's credentials let both
                                        // remap calls succeed or the user cancels the login
                                        // dialog.
                                        while(blnResult)
                                        {
                                            DatabaseLogin dlg = new DatabaseLogin();
                                            DialogResult dlgRes = dlg.ShowDialog();
                                            if(dlgRes == DialogResult.OK)
                                            {
                                                sLogin		= dlg.tbLogin.Text;
                                                sPassword	= dlg.tbPassword.Text;
                                                // The string is rebuilt from the saved base on every
                                                // attempt, so credentials from an earlier try are
                                                // not appended twice.
                                                strConnect	= strSaveConnect;
                                                if (sIntegrated.Equals("YES") )
                                                    strConnect += strIntegratedLogin;
                                                else
                                                {
                                                    // The entered text is used untrimmed here, unlike in
                                                    // CheckConnection. The entered values are also kept
                                                    // in sLogin and sPassword for the version check.
                                                    strConnect = strConnect + "user id=" + dlg.tbLogin.Text;
                                                    strConnect = strConnect + ";pwd=" + dlg.tbPassword.Text + ";";
                                                }
                                                WtDbConnectionMgr.ConnectionString = strConnect;
                                                try
                                                {
                                                    WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "CyvaVik", "sp_change_users_login 'Update_One', 'TimeUser', 'TimeUser'");
                                                    WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "CyvaVik", "sp_change_users_login 'Update_One', 'TimeReader', 'TimeReader'");
                                                    blnResult = false;
                                                    bResultOK = true;
                                                }
                                                catch(Exception ex1)
                                                {
                                                    MessageBox.Show("The login name and password you supplied are incorrect.", "Incorrect login name or password");
                                                    WaspLogger.Log(WtLogLevel.error, "Connection attempt with user supplied login and password: " + ex1.Message);
                                                }
                                            }
                                            else
                                            {
                                                // A cancel ends the loop with a failed outcome, so
                                                // the server-side failure message below is shown.
                                                MessageBox.Show("You have not supplied the correct rights to finish restoring the database. The next time you run the application it may not connect.", "Database Restore Incomplete");
                                                WaspLogger.Log(WtLogLevel.error, "Restore failed to connect and user failed to supply valid admin login.");
                                                blnResult = false;
                                                bResultOK = false;
                                            }
                                        }
                                    }
                                }
                                // The saved connection string is set back before the version
                                // check, so the check reads the restored database through the
                                // usual connection.
                                if (bResultOK)
                                {
                                    WtDbConnectionMgr.ConnectionString = sSaveConnect;
                                    if (CheckVersion(sLogin, sPassword) == 1)
                                    {
                                        // sys_id = 1 is the key of the globals row that is
                                        // updated. The backup setting kept from before the restore
                                        // is written back and the in-memory globals are reloaded.
                                        CyvaVik.Members.m_Globals.AddKeyField("sys_id");
                                        CyvaVik.Members.m_Globals.SysId = 1;
                                        CyvaVik.Members.m_Globals.Databasebackup = sBackupOnRestore;
                                        CyvaVik.Members.m_Globals.Update();
                                        CyvaVik.Members.PopulateGlobals();
                                    }
                                    MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.RESTORE_SUCCESS_MSG, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                                else
                                {
                                    MessageBox.Show("Server side restore failed. Make sure all clients are closed and no reports are open. Sometimes the machine the database and service is on must be restarted to release all database handles for a successful restore.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            
                            }
                        }
                    }
				}
				else
				{
					MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.MSG_REQUIRED_FILENAME, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			catch(WtDbException dbe)
			{
				// Error number 1010 is the one case that shows the localized timeout message. Any
				// other database error shows its own message text.
				int DbError = dbe.GetErrorNumber();
				if(DbError == 1010)
				{
					WaspLogger.Log(WtLogLevel.warning,"Exception on backup restore: " + dbe.Message);
					MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.MSG_OPERATION_TIMEOUT,"Error",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
				else
				{
					WaspLogger.Log(WtLogLevel.warning,"Exception on backup restore: " + dbe.Message);
					MessageBox.Show(dbe.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
			}
			catch(Exception except)
			{
				WaspLogger.Log(WtLogLevel.warning,except.Message);
				MessageBox.Show(except.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Stop);
			}
			finally
			{
				// This runs on every path, including the early return for an empty name, so the
				// wait cursor never stays on.
				this.Cursor  = Cursors.Default;
			}
		}

		/// <summary>
		/// Sets the shared connection string to the master catalog and probes it. If the probe
		/// fails, it prompts through DatabaseLogin until a login works or the user cancels. The ref
		/// parameters return the credentials that were last entered, so the caller passes those to
		/// sqlcmd. The connection string is left pointing at master, and the caller must set it
		/// back.
		/// </summary>
		private bool CheckConnection(ref string sLogin, ref string sPassword)
		{
			bool result = false;

			string sDatabaseServer = CyvaVik.Members.m_StartupPacket.sDatabaseServer;
			string sIntegrated = CyvaVik.Members.m_StartupPacket.sIntegrated;
			string strIntegratedLogin = "Integrated Security=SSPI;";
			string strConnect = "data source=" + sDatabaseServer +";initial catalog=master";
			strConnect	 += ";persist security info=False;workstation id=Example Systems;packet size=4096;";
			string strSaveConnect = strConnect;
			if (sIntegrated.Equals("YES") )
				strConnect += strIntegratedLogin;
			else
			{
				strConnect = strConnect + "user id=" + sLogin;
				strConnect = strConnect + ";pwd=" + sPassword + ";";
			}
			WtDbConnectionMgr.ConnectionString = strConnect;

			try
			{
				WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "CyvaVik", "select * from globals");
				result = true;
			}
			catch
			{
				WaspLogger.Log(WtLogLevel.error, "Restore Database: Connection attempt for sa failed");
						
				// Keep this,it's what happens on a SQL2000 restore where SA gets over written in the login table.
				bool blnResult = true;
				while(blnResult)
				{
					DatabaseLogin dlg = new DatabaseLogin();
					DialogResult dlgRes = dlg.ShowDialog();
					if(dlgRes == DialogResult.OK)
					{
						sLogin		= dlg.tbLogin.Text;
						sPassword	= dlg.tbPassword.Text;

						strConnect	= strSaveConnect;
						if (sIntegrated.Equals("YES") )
							strConnect += strIntegratedLogin;
						else
						{
							// Here the login and password are trimmed before use, but the
							// untrimmed values are what the ref parameters return.
							strConnect = strConnect + "user id=" + sLogin.Trim();
							strConnect = strConnect + ";pwd=" + sPassword.Trim() + ";";
						}
						WtDbConnectionMgr.ConnectionString = strConnect;

						try
						{
							WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "CyvaVik", "select * from globals");
							blnResult = false;
							result = true;
						}
						catch(Exception ex1)
						{
							MessageBox.Show("The login name and password you supplied are incorrect.", "Incorrect login name or password");
							WaspLogger.Log(WtLogLevel.error, "Connection attempt with user supplied login and password: " + ex1.Message);
						}
					}
					else
					{
						MessageBox.Show("You have not supplied the correct rights to finish restoring the database. The next time you run the application it may not connect.", "Database Restore Incomplete");
						WaspLogger.Log(WtLogLevel.error, "Restore failed to connect and user failed to supply valid admin login.");
						blnResult = false;
						result = false;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Runs a script from the Database folder under the application start-up path through
		/// sqlcmd and blocks until it exits. Returns false when the script file is missing or
		/// sqlcmd exits with a non-zero code.
		/// </summary>
		private bool RunSQLScript(string sScript, string sLogin, string sPassword)
		{
			bool blnResult	= true;
			string sModulePath =System.Windows.Forms.Application.StartupPath;
			sModulePath		+= @"\Database\";
			// The string is saved before CheckConnection replaces it and is set back at the end on
			// every path through this method.
			string sSaveConnect = WtDbConnectionMgr.ConnectionString;
			if(CheckConnection(ref sLogin, ref sPassword))
			{
				// The sqlcmd arguments are built here: -d selects the database, then -E for
				// integrated security or -U and -P for the quoted login and password.
				string scriptDataSourcePath = "-d " + CyvaVik.Members.m_StartupPacket.sDatabaseName;
				if (CyvaVik.Members.m_StartupPacket.sIntegrated.Equals("YES"))
					scriptDataSourcePath += " -E";
				else
				{
					scriptDataSourcePath += " -U \"" + sLogin + "\"";
					scriptDataSourcePath += " -P \"" + sPassword + "\"";
				}
				// -b makes sqlcmd end with a non-zero exit code when a statement fails, so the
				// exit code checked below reflects script errors. -o sends output to the script
				// path plus ".log", so CyvaVik7.sql writes CyvaVik7.sql.log beside it.
				scriptDataSourcePath += " -b";
				scriptDataSourcePath += " -S " + CyvaVik.Members.m_StartupPacket.sDatabaseServer;
				scriptDataSourcePath += " -o \"";
				scriptDataSourcePath +=  sModulePath + sScript;
				scriptDataSourcePath += ".log \"";
				scriptDataSourcePath += " -i \"" + sModulePath + sScript + "\"";

				// A copy of the arguments with the password replaced by asterisks is the only form
				// that is written to the log.
				string scriptLogPath = scriptDataSourcePath.Replace(" -P \"" + sPassword + "\"", " -P \"****\"");

				WaspLogger.Log(WtLogLevel.debug, "RunSQLScript : Data Path : " + scriptLogPath);
				WaspLogger.Log(WtLogLevel.debug, "RunSQLScript : ISQL Call : " + scriptLogPath);

				ProcessStartInfo startInfo = null;
					
				this.Cursor = Cursors.WaitCursor;
				// The file is looked up under the application's startup path plus the Database
				// folder, where the -i argument also points.
				FileInfo fileInfo	  = new FileInfo(sModulePath + sScript);
				if(fileInfo.Exists)
				{
					startInfo = new ProcessStartInfo();
					startInfo.FileName = "sqlcmd";
                    startInfo.CreateNoWindow = true;
					startInfo.Arguments = scriptDataSourcePath;
					startInfo.WindowStyle = ProcessWindowStyle.Minimized;
					startInfo.UseShellExecute = false;
					// UseShellExecute false with CreateNoWindow starts sqlcmd from the PATH
					// without a console window.
					System.Diagnostics.Process process = System.Diagnostics.Process.Start(startInfo);

					// This blocks the UI thread until sqlcmd exits, so the dialog does not respond
					// during the upgrade.
					process.WaitForExit();

					// Any non-zero exit code counts as a failure. Only 0 leaves blnResult true.
					if(process.ExitCode != 0)
					{
						MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.DIALOG_BACKUP_UPGRADE_FAILED + " " + sModulePath + sScript  + " " +  process.ExitCode.ToString());
						WaspLogger.Log(WtLogLevel.warning, Pelmevia.Resources.WtLanguageStrings.DIALOG_BACKUP_UPGRADE_FAILED + " : RunSQLScript : " + scriptLogPath);
						blnResult = false;
					}
				}
				else
				{
					blnResult	= false;
					MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.DIALOG_BACKUP_UPGRADE_FILE_NOT_FOUND + " " + sModulePath + sScript);
				}
			}
			// The connection string is set back to the value saved on entry, undoing the master
			// connection that CheckConnection set.
			WtDbConnectionMgr.ConnectionString = sSaveConnect;
			this.Cursor = Cursors.Default;
			return blnResult;
		}

		/// <summary>
		/// Returns the major version read from globals: 4 to 7, or 0 when it cannot be read. A
		/// version above 6 runs the CyvaVik7.sql upgrade and is read again. 4, 5 and 6 only get a
		/// message, as the client cannot upgrade them.
		/// </summary>
		private int CheckVersion(string sLogin, string sPassword)
		{
			int iResult = 0;
			WaspLogger.Log(WtLogLevel.debug, "Check Version : Calling CheckDBVersion to determine if I need to upgrade the database.");
			// Only 7 is above 6 among the values CheckDBVersion can return, so only a version 7
			// database runs CyvaVik7.sql. The second read decides which message is shown.
			iResult	= CheckDBVersion();
			if(iResult > 6)
			{
				string sScript = @"CyvaVik7.sql";
				WaspLogger.Log(WtLogLevel.debug, "Check Version : Calling Upgrade Script");
				RunSQLScript(sScript, sLogin, sPassword);
				
				WaspLogger.Log(WtLogLevel.debug, "Check Version : Calling CheckDBVersion again after upgrade.");
				iResult	= CheckDBVersion();
			}
		
			// Versions 4 to 6 and an unreadable version (0) each show a message. A result of 7
			// shows nothing here.
			if(iResult == 4)
			{
				MessageBox.Show("The backup you restored is from version 4 of CyvaVik. It can not be upgraded to the current version by the client. The service and database will not run until the full upgrade has been completed. Contact technical support for the proper upgrade procedure.",
					"Restored Version Too Old");
			}
			else if(iResult == 5)
			{
				MessageBox.Show("The backup you restored is from version 5 of CyvaVik. It can not be upgraded to the current version by the client. The service and database will not run until the full upgrade has been completed. Contact technical support for the proper upgrade procedure.",
					"Restored Version Too Old");
			}
			else if(iResult == 6)
			{
				MessageBox.Show("The backup you restored is from version 6 of CyvaVik. It can not be upgraded to the current version by the client. The service and database will not run until the full upgrade has been completed. Contact technical support for the proper upgrade procedure.",
					"Restored Version Too Old");
			}
			else if(iResult == 0)
			{
				MessageBox.Show("The restore completed but the version of the database could not be determined. The server and clients may not run properly. Contact technical support to get the proper solution to this problem.",
					"Database Version Not Found");
			}
			return iResult;
		}

		private int CheckDBVersion()
		{
			// Reads sys_db_version from the globals row with sys_id 1 and maps its first character
			// to 4, 5, 6 or 7. For example, "7.0.12" gives "7" and so 7. A missing row, any other
			// first character or a WtDbException leaves 0.
			int iResult = 0;
			try
			{
				WtSqlSelect  select = new WtSqlSelect();
				select.AddFromTable("globals");
				select.AddSelectColumn("sys_db_version");
				select.AddWhereCriteria("sys_id", "=", 1);
				WtSqlResults results = select.ExecuteSql();
				if (results.RowCount > 0)
				{
					string buildVersion = results.GetValueAsString("sys_db_version",0);
					WaspLogger.Log(WtLogLevel.error, "CheckDBVersion : Returned : " + buildVersion);
					// Only the first character decides the result, so "70" would also give 7.
					string database = buildVersion.Substring(0,1);
					buildVersion = buildVersion.Substring(0,3);
					if( database == "5")
					{
						iResult = 5;
					}
					else if(database == "4")
					{
						iResult = 4;
					}
					else if(database == "6")
					{
						iResult = 6;
					}
					else if(database == "7")
					{
						iResult = 7;
					}
				}
				else
				{
					WaspLogger.Log(WtLogLevel.warning,"CheckDBVersion failed to retreive globals row.");
				}

			}
			catch (WtDbException dbe)
			{
				WaspLogger.Log(WtLogLevel.debug, "CheckDBVersion : Exception : " + dbe.Message);
			}
			return iResult;
		}

		private void buttonSchedules_Click(object sender, System.EventArgs e)
		{
			// Opens the automatic schedule editor limited to backup schedules and waits for it to
			// close.
			ClockSetup.FormAutomatic frmSetSchedules = new ClockSetup.FormAutomatic();
			frmSetSchedules.AutomaticScheduleType = ClockSetup.FormAutomatic.AutomaticScheduleTypes.Backup;
			frmSetSchedules.ShowDialog();
		}

		private void WtHelpButton_Click(object sender, System.EventArgs e)
		{
			// Passes nulls, because the help handler does not read its arguments.
			BackupDlg_HelpRequested(null,null);
		}

		private void BackupDlg_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			// Each dialog type has its own help topic: 42 for backup and 43 for restore.
			if(m_dlgType == DialogType.Backup)
				WaspHelp.ShowHelpTopic(42);
			else
				WaspHelp.ShowHelpTopic(43);
		}

		private void btnBackupLocation_Click(object sender, System.EventArgs e)
		{
			// Opens the location dialog modally. Nothing from it is read back here.
			BackupRestoreLocation dlg = new BackupRestoreLocation();
			dlg.ShowDialog();
		}

	}
}
