/*
 * Startup code and main window of a Windows Forms client for a time-tracking server. Main holds a
 * named mutex so only one copy runs per machine, then either shows MainApp or, when given
 * arguments, runs AppSetup and passes the arguments to PECommandLine without a window. AppSetup
 * sets up logging, reaches the server over .NET Remoting using registry settings (with polling and
 * a settings dialog as fallbacks), takes a startup packet from it, checks the server's major
 * version and opens the database; nearly all of this lands in static fields of CyvaVik.Members
 * that the rest of the code reads. MainApp_Load then logs the user in, restores the window,
 * insists on a server time zone, starts a one-second clock and shows or hides menus by security
 * level. Most menu and toolbar handlers just open modal dialogs.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Threading;

using WtListGrid;

using Pelmevia.Resources;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.Wizard.ImportExport;
using Pelmevia.NorlaNor;
using Pelmevia.NorlaNor.Rules;
using CyvaVik;
using Pelmevia.QBConnect;

using ClockSetup;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Static fields hold process-wide state (mutex, login flag, time-zone offsets), because Main,
	/// AppSetup and RefreshLoggedonEmpInfo are static and run outside any MainApp instance.
	/// </summary>
	public class MainApp : System.Windows.Forms.Form
    {		
		/// <summary>
		/// STAThread is needed because Windows Forms and its common dialogs must run on a
		/// single-threaded apartment.
		/// </summary>
		[STAThread]
        static void Main(string[] args)
        {
            // Starts false, so an exception thrown during the mutex check does not block startup:
            // the catch shows a message and execution falls through with bAlreadyRunning still
            // false.
            bool bAlreadyRunning = false;
            try
            {
                bool bCreatedNew;
                // Passing true asks for initial ownership, and bCreatedNew reports whether this
                // call created the named mutex; only a new mutex is owned straight away.
                MutApp = new Mutex(true, "CyvaVik5Mutex", out bCreatedNew);
                if (bCreatedNew)
                {
                    // bCreatedNew is true in this branch, so this always sets false and the caller
                    // already owns the mutex.
                    bAlreadyRunning = !bCreatedNew;
                }
                else
                {
                    // The mutex already exists, so wait up to 3000 ms to acquire it; if the other
                    // holder releases it in time this copy may start. If the holder ended without
                    // releasing, WaitOne throws AbandonedMutexException, which the catch below
                    // handles, leaving bAlreadyRunning false.
                    bAlreadyRunning = !MutApp.WaitOne(3000, false);
                }
                if (bAlreadyRunning)
                {
                    MessageBox.Show(WtLanguageStrings.APP_ALREADY_RUNNING, WtLanguageStrings.ERROR_UNEXPECTED_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception preventing multiple copies of the application from running at the same time on one PC: " + e.Message, "Fatal Error");
            }
            if (!bAlreadyRunning)
            {
                // No arguments means interactive mode with the main window; any argument switches
                // to headless command-line processing and no MainApp is created.
                if (args.Length == 0)
                {
                    try
                    {
                        // EnableVisualStyles has to run before any control is created, which is
                        // why it comes before constructing MainApp.
                        Application.EnableVisualStyles();
                        Application.DoEvents();
                        // Application.Run blocks until the main window closes; AppSetup runs later
                        // from MainApp_Load, not here.
                        Application.Run(new MainApp());
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Error starting application (run): " + e.Message, "Fatal Error");
                        Application.Exit();
                    }
                }
                else
                {
                    try
                    {
                        AppSetup();
                        // Command-line work runs only when AppSetup stored a server version that
                        // starts with the client's expected major version; if the check failed,
                        // AppSetup has already shown its message.
                        if (CyvaVik.Members.m_sServerVersion.StartsWith(m_sServerVersion))
                        {
                            PECommandLine.ParseCommandLine(args);
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show("Error starting application (command line) : " + e.Message, "Fatal Error");
                        Application.Exit();
                    }
                }
            }
            // Only the copy that passed the check releases the mutex. It does so on the same
            // thread that acquired it, as ReleaseMutex requires, once the window has closed or the
            // command line has finished.
            if (!bAlreadyRunning)
            {
                if (MutApp != null)
                {
                    MutApp.ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Static so that both the command-line path in Main and MainApp_Load can call it. The
        /// order matters: logging first, then registry location, server connection, startup packet,
        /// version check and database, because each step uses values the one before it set.
        /// </summary>
        static void AppSetup()
        {
            try
            {
                // LocalUserAppDataPath ends in per-product folders; cutting just before "NorlaNor"
                // keeps the parent folder. Example: "C:\Data\X\NorlaNor\1" has "NorlaNor" at index
                // 10, and Substring(0, 9) gives "C:\Data\X", which also drops the separating
                // backslash.
                String sLogPath = Application.LocalUserAppDataPath;
                int nTemp = sLogPath.IndexOf("NorlaNor", 0);
                // IndexOf returns -1 when the text is missing, so then the full path is kept; the
                // > 0 test also avoids Substring(0, -1) if a match were at index 0.
                if (nTemp > 0)
                {
                    sLogPath = sLogPath.Substring(0, nTemp - 1);
                }

                // If logging directory doesn't exist create it.
                if (!Directory.Exists(sLogPath))
                {
                    Directory.CreateDirectory(sLogPath);
                }

                // Create MachineInfo.log
                String sLogFile = sLogPath + "\\MachineInfo.log";

                // MachineInfo.log is written only when the file is missing, so machine details are
                // captured once per log folder and later starts skip it.
                if (!File.Exists(sLogFile))
                {
                    WaspLogger.LogFileName = sLogFile;
                    WaspLogger.LogMachineInfo = true;
                    WaspLogger.LogLevel = (int)WtLogLevel.debug;
                    WaspLogger.Log(WtLogLevel.info, DateTime.Now.ToString() );
                }

                // The WaspLogger settings are static, so changing LogFileName here sends every
                // later log line to the main log instead of MachineInfo.log.
                sLogFile = sLogPath + "\\CyvaVik5.log";

                WaspLogger.LogFileName = sLogFile;
                WaspLogger.LogMachineInfo = false;
                WaspLogger.LogLevel = (int)WtLogLevel.debug;
                // The banner marks where each run begins in a log file that is appended across
                // runs.
                WaspLogger.Log(WtLogLevel.info, "*********************");
                WaspLogger.Log(WtLogLevel.info, "* Starting CyvaVik *");
                WaspLogger.Log(WtLogLevel.info, "*********************");

                WaspMembers.AppIcon = WtIcons.App;

                // Set the correct registry location
                WaspRegistry.BaseProductKey = @"Software\Wasp Technologies\CyvaVik5\";

                // Get Mode
                CyvaVik.Members.m_sServer = WaspRegistry.GetCurrentUserRegistryValueAsString("Options", "Time Server Name", "");
                CyvaVik.Members.m_nPort = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "Time Server Port", 0);

                try
                {
                    // Up to three connection attempts: the stored settings first, then after
                    // PollForService, then after an optional settings dialog. The registry is read
                    // again after each fallback in case it changed the stored server or port.
                    if (!InitializeService())
                    {
                        // embedded mode and errored out
                        PollForService();
                        // A retry can reach a new address because InitializeService sets
                        // m_RemoteObject to null when IsServiceUp throws, so the next call builds
                        // a fresh proxy from these values.
                        CyvaVik.Members.m_sServer = WaspRegistry.GetCurrentUserRegistryValueAsString("Options", "Time Server Name", "");
                        CyvaVik.Members.m_nPort = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "Time Server Port", 0);

                        if (!InitializeService())
                        {

                            // Yes opens FormServiceSettings on top of all windows; No goes
                            // straight to the last attempt with the settings unchanged.
                            if (MessageBox.Show(WtLanguageStrings.ERROR_CONNECTION_FAIL, "Specify Time Server", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                FormServiceSettings frmService = new FormServiceSettings();
                                frmService.StartPosition = FormStartPosition.CenterScreen;
                                frmService.TopMost = true;
                                frmService.ShowDialog();

                                CyvaVik.Members.m_sServer = WaspRegistry.GetCurrentUserRegistryValueAsString("Options", "Time Server Name", "");
                                CyvaVik.Members.m_nPort = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "Time Server Port", 0);
                            }

                            // Last attempt. On failure the user is told the program will exit, and
                            // Application.Exit is called.
                            if (!InitializeService())
                            {
                                MessageBox.Show("The Time Server is either not running or not available. The program can not run without the Time Server so it will exit.", "Time Server Not Found");
                                Application.Exit();
                            }

                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception from polling, the dialog or the remote calls ends up here, is
                    // logged with its message, and the user is told the program will exit.
                    WaspLogger.Log(WtLogLevel.error, "Exception connecting to the service: " + e.Message);
                    MessageBox.Show("Failed to connect to the Time Server. The program can not run without the Time Server so it will exit. Check the log file for more details.", "Time Server Not Found");
                    Application.Exit();
                }
                // Get Server Info

                CyvaVik.Members.m_StartupPacket =
                               (CyvaVik.StartupPacket)CyvaVik.Members.m_RemoteObject.GetStartupPacket();

                // Set Local Log Level
                WaspLogger.LogLevel = CyvaVik.Members.m_StartupPacket.nLogLevel;
                // The server's log level and size replace the debug level set locally above.
                WaspLogger.LogFileSize = CyvaVik.Members.m_StartupPacket.nLogSize;

                // Set Environment Variables
                CyvaVik.Members.LoggedInEmployee = 0;
                CyvaVik.Members.m_PrinterSettings = new System.Drawing.Printing.PrinterSettings();
                CyvaVik.Members.m_PageSettings = new System.Drawing.Printing.PageSettings();

                CyvaVik.Members.m_sAppVersion = m_sVersion;
                CyvaVik.Members.m_sBuild = m_sBuild;

                // Verify the service is a compatible version
                CyvaVik.Members.m_sServerVersion = CyvaVik.Members.m_StartupPacket.sServerVersion;
                CyvaVik.Members.IsESI = CyvaVik.Members.m_StartupPacket.bIsESI;
                WaspLogger.Log(WtLogLevel.info, "Is Partner:" + CyvaVik.Members.IsESI.ToString());

                CyvaVik.Members.UseDemographics = CyvaVik.Members.m_StartupPacket.bUseDemographics;
                CyvaVik.Members.KeyLevel = CyvaVik.Members.m_StartupPacket.nKeyLevel;
                // Demo/Advanced/Professional

                // Military
                CyvaVik.Members.Military = false;
                // Only a stored value of exactly 1 turns Military on; 0, a missing value or any
                // other number leaves it false.
                int nMilitary = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "Military", 0);
                if (nMilitary == 1)
                    CyvaVik.Members.Military = true;

                string sVersion = CyvaVik.Members.m_StartupPacket.sServerVersion;
                // Keeps the first three characters as the major version, e.g. "7.0.6" becomes
                // "7.0", which is compared with m_sServerVersion. A string shorter than three
                // characters makes Substring throw, which the outer catch reports as a setup
                // failure.
                sVersion = sVersion.Substring(0, 3); // Save major server version
                if (sVersion != m_sServerVersion)
                {
                    WaspLogger.Log(WtLogLevel.error, "Error connecting to the service: The Service is the wrong version. Expecting " + m_sServerVersion + " Server Is:" + CyvaVik.Members.m_StartupPacket.sServerVersion);
                    MessageBox.Show("Failed to connect to the Time Server because it is the wrong version. You need to make sure the server and client are all the latest version. This client is expecting " + m_sServerVersion + ". The program can not run without the Time Server so it will exit. Current Time Server Version: " + CyvaVik.Members.m_StartupPacket.sServerVersion, "Time Server Version Incorrect");
                    Application.Exit();
                    // The return is what stops the remaining setup; Application.Exit only asks the
                    // message loops to close and does not leave this method.
                    return;
                }

                // The database is opened only after the version check passes, using credentials
                // that came in the startup packet.
                if (!InitializeDatabase())
                {
                    Console.WriteLine("Failed to initialize the database");
                    WaspLogger.Log(WtLogLevel.error, "Failed to initialize the database.");
                    Application.Exit();
                }

                //Setup the connection logger for Wt QuickBook Connectivity
                WtQbConnection.SetLogger(WaspLogger.Log);
                // WtQbConnection keeps static settings, so setting its logger, country and minimum
                // version once here applies to its later use.
                WtQbConnection.Country = "US";
                WtQbConnection.MinVersion = 2.1f;
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception during application setup: " + e.Message, "Fatal Error");
                Application.Exit();
            }
        }

        /// <summary>
        /// Security level 1 counts as administrator, as Logon shows where it compares against
        /// WT_SECURITY_ADMIN, and key level 1 hides approvals, email alerts and scheduled reports.
        /// Called after the first login and again after each Log Off, so every item is set
        /// explicitly rather than left as before.
        /// </summary>
        void EnableDisableUIFeatures()
        {
            menuApproval.Visible = false;
            // Request Approval is shown only to administrators on a key level other than 1.
            if ((CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1) &&
                (CyvaVik.Members.m_StartupPacket.nKeyLevel != 1))
                menuApproval.Visible = true;

            // Clear Grid Settings is shown for levels 1 and 2, and hidden for any other level.
            if ((CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 2) ||
                (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1))
                miClearGridSettings.Visible = true;
            else
                miClearGridSettings.Visible = false;

            // Email Alerts
            menuItemSetupEmailAlerts.Visible = false;
            menuSeperator2.Visible = false;
            // The email-alert item and its separator become visible under the same admin and
            // key-level rule as Request Approval.
            if ((CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1) &&
                (CyvaVik.Members.m_StartupPacket.nKeyLevel != 1))
            {
                menuItemSetupEmailAlerts.Visible = true;
                menuSeperator2.Visible = true;
            }
            string sUserName = "";
            string sPassWord = "";
            int nPort = 0;
            string sSecureConnectionType = "";
            bool bIsHTML = false;
            bool bLocalhostAssumption = false;

            menuItemSetupEmailAlerts.Enabled = false;
            // A remote call fills all six ref values, but only the user name is checked: the alert
            // item is enabled only when an SMTP user name is set and the admin and key-level rule
            // holds.
            CyvaVik.Members.m_RemoteObject.GetSMTPConfiguration(ref sUserName, ref sPassWord, ref nPort, ref sSecureConnectionType, ref bIsHTML, ref bLocalhostAssumption);
            if ((sUserName.Length > 0) &&
                (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1) &&
                (CyvaVik.Members.m_StartupPacket.nKeyLevel != 1))
            {
                menuItemSetupEmailAlerts.Enabled = true;
            }

            // Scheduled Reports
            if (CyvaVik.Members.m_StartupPacket.nKeyLevel == 1)
            {
                menuItemReportSchedules.Visible = false;
            }
            else
                menuSeperator2.Visible = true;

            // Check for disabling Login/LogOff.
            if (CyvaVik.Members.m_Globals.SysLogonReq == (int)EnumGlobals.SysLogonReq.LoginNotRequired)
            {
                menuLock.Visible = false;
                menuItem33.Visible = false;
            }
        }

		/// <summary>
		/// Held by Main for the whole run and released when Main ends.
		/// </summary>
		public static Mutex MutApp = null;
		/// <summary>
		/// Set by DoLogin after the server accepts the login, and cleared on Log Off or close;
		/// UpdateClock sends heartbeats only while it is true.
		/// </summary>
		static bool m_bLoggedIn = false;
		/// <summary>
		/// Set in MainApp_Load so the static RefreshLoggedonEmpInfo can reach the window title.
		/// </summary>
		static Form m_frmMain = null;

		/// <summary>
		/// Zone records and flags filled by UpdateTimeZones and read by UpdateClock on every tick.
		/// </summary>
		static Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation m_LocalTimeZone;
		static Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation m_ServerTimeZone;
        /// <summary>
        /// Server zone UTC offset minus local zone UTC offset, both as returned by
        /// GetUtcOffsetFromLocal. UpdateClock subtracts it from server time to show local time.
        /// Example: offsets of +3h and +1h give 2h, so server 14:00 shows as local 12:00.
        /// </summary>
        static TimeSpan m_tsServerBiasOffset = new TimeSpan(0);
        static bool m_bServerIsDST = false;
        static bool m_bLocalIsDST = false;
		
		/// <summary>
		/// Compared with the first three characters of the database version in InitializeDatabase.
		/// </summary>
		static string		m_sDatabaseVersion = "7.0";
		/// <summary>
		/// Compared with the first three characters of the server's version in AppSetup, and used
		/// as the StartsWith prefix in Main and MainApp_Load.
		/// </summary>
		static string		m_sServerVersion = "7.0";
		/// <summary>
		/// Copied into Members.m_sAppVersion in AppSetup and sent to the update check.
		/// </summary>
		const string		m_sVersion = "7.0.6";
		const string		m_sBuild = "09.10.13";
		/// <summary>
		/// Private window message posted by the update check and handled in WndProc. 33128 is
		/// 0x8168, which lies in the WM_APP range (0x8000 to 0xBFFF) set aside for application
		/// messages.
		/// </summary>
		const int			WM_CHECKVERSION_EQUAL = 33128;

        private System.Windows.Forms.MainMenu mainMenu;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.MenuItem menuFile;
        private System.Windows.Forms.MenuItem menuUtilities;
        private System.Windows.Forms.MenuItem menuHelpMenu;
        private System.Windows.Forms.MenuItem menuHelp;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuPayroll;
        private System.Windows.Forms.MenuItem menuHolidays;
        private System.Windows.Forms.MenuItem menuSeperator2;
        private System.Windows.Forms.MenuItem menuArchive;
        private System.Windows.Forms.MenuItem menuRestore;
        private System.Windows.Forms.MenuItem menuInvalid;
        private System.Windows.Forms.MenuItem menuDatabaseBackup;
        private System.Windows.Forms.MenuItem menuSetup;
        private System.Windows.Forms.MenuItem menuPrintSetup;
        private System.Windows.Forms.MenuItem menuItem28;
        private System.Windows.Forms.MenuItem menuAssistant;
        private System.Windows.Forms.MenuItem menuLock;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuItem32;
        private System.Windows.Forms.MenuItem menuItem33;
        private System.Windows.Forms.PictureBox pbBackground;
        private System.Windows.Forms.TextBox tbTime;
        private System.Windows.Forms.Timer ClockTimer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolEmployees;
        private System.Windows.Forms.ToolStripButton toolGroups;
        private System.Windows.Forms.ToolStripButton toolTimecards;
        private System.Windows.Forms.ToolStripButton toolClocks;
        private System.Windows.Forms.ToolStripButton toolReports;
        private System.Windows.Forms.MenuItem menuImportExport;
        private System.Windows.Forms.MenuItem menuItem10;
        private System.Windows.Forms.MenuItem menuItem9;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItem6;
        private System.Windows.Forms.ToolStripButton toolPayroll;
        private System.Windows.Forms.ToolStripButton toolSettings;
        private System.Windows.Forms.MenuItem menuCheckForUpdates;
        private System.Windows.Forms.MenuItem menuDST;
        private System.Windows.Forms.MenuItem menuServerTimeZone;
        private System.Windows.Forms.TextBox tbServerTime;
        private System.Windows.Forms.MenuItem menuApproval;
        private System.Windows.Forms.ToolStripButton toolLists;
        private System.Windows.Forms.MenuItem menuItemSetupEmailAlerts;
        private System.Windows.Forms.MenuItem menuItemReportSchedules;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuDatabaseRestore;
        private System.Windows.Forms.MenuItem miClearGridSettings;
        private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Only builds controls; the server connection, login and clock all start in MainApp_Load.
		/// </summary>
		public MainApp()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposing is true only for an explicit Dispose; the components container owns the
			// main menu, tooltip and timer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainApp));
            this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuPrintSetup = new System.Windows.Forms.MenuItem();
            this.menuServerTimeZone = new System.Windows.Forms.MenuItem();
            this.menuItem28 = new System.Windows.Forms.MenuItem();
            this.menuAssistant = new System.Windows.Forms.MenuItem();
            this.menuCheckForUpdates = new System.Windows.Forms.MenuItem();
            this.menuItem32 = new System.Windows.Forms.MenuItem();
            this.menuLock = new System.Windows.Forms.MenuItem();
            this.menuItem33 = new System.Windows.Forms.MenuItem();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuUtilities = new System.Windows.Forms.MenuItem();
            this.menuPayroll = new System.Windows.Forms.MenuItem();
            this.menuHolidays = new System.Windows.Forms.MenuItem();
            this.menuApproval = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemSetupEmailAlerts = new System.Windows.Forms.MenuItem();
            this.menuItemReportSchedules = new System.Windows.Forms.MenuItem();
            this.menuSeperator2 = new System.Windows.Forms.MenuItem();
            this.menuDST = new System.Windows.Forms.MenuItem();
            this.menuArchive = new System.Windows.Forms.MenuItem();
            this.menuRestore = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuInvalid = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuDatabaseBackup = new System.Windows.Forms.MenuItem();
            this.menuDatabaseRestore = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuImportExport = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuSetup = new System.Windows.Forms.MenuItem();
            this.menuHelpMenu = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pbBackground = new System.Windows.Forms.PictureBox();
            this.tbTime = new System.Windows.Forms.TextBox();
            this.ClockTimer = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolEmployees = new System.Windows.Forms.ToolStripButton();
            this.toolGroups = new System.Windows.Forms.ToolStripButton();
            this.toolTimecards = new System.Windows.Forms.ToolStripButton();
            this.toolClocks = new System.Windows.Forms.ToolStripButton();
            this.toolReports = new System.Windows.Forms.ToolStripButton();
            this.toolPayroll = new System.Windows.Forms.ToolStripButton();
            this.toolSettings = new System.Windows.Forms.ToolStripButton();
            this.toolLists = new System.Windows.Forms.ToolStripButton();
            this.tbServerTime = new System.Windows.Forms.TextBox();
            this.miClearGridSettings = new System.Windows.Forms.MenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pbBackground)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuFile,
            this.menuUtilities,
            this.menuHelpMenu});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPrintSetup,
            this.menuServerTimeZone,
            this.menuItem28,
            this.menuAssistant,
            this.menuCheckForUpdates,
            this.miClearGridSettings,
            this.menuItem32,
            this.menuLock,
            this.menuItem33,
            this.menuExit});
            this.menuFile.Text = "&File";
            // 
            // menuPrintSetup
            // 
            this.menuPrintSetup.Index = 0;
            this.menuPrintSetup.Text = "&Print Setup";
            this.menuPrintSetup.Click += new System.EventHandler(this.menuPrintSetup_Click);
            // 
            // menuServerTimeZone
            // 
            this.menuServerTimeZone.Index = 1;
            this.menuServerTimeZone.Text = "Set Server Time Zone";
            this.menuServerTimeZone.Click += new System.EventHandler(this.menuServerTimeZone_Click);
            // 
            // menuItem28
            // 
            this.menuItem28.Index = 2;
            this.menuItem28.Text = "-";
            // 
            // menuAssistant
            // 
            this.menuAssistant.Index = 3;
            this.menuAssistant.Text = "&Launch Setup Assistant";
            this.menuAssistant.Click += new System.EventHandler(this.menuAssistant_Click);
            // 
            // menuCheckForUpdates
            // 
            this.menuCheckForUpdates.Index = 4;
            this.menuCheckForUpdates.Text = "&Check For Updates";
            this.menuCheckForUpdates.Click += new System.EventHandler(this.menuCheckForUpdates_Click);
            // 
            // menuItem32
            // 
            this.menuItem32.Index = 6;
            this.menuItem32.Text = "-";
            // 
            // menuLock
            // 
            this.menuLock.Index = 7;
            this.menuLock.Text = "Log &Off";
            this.menuLock.Click += new System.EventHandler(this.menuLock_Click);
            // 
            // menuItem33
            // 
            this.menuItem33.Index = 8;
            this.menuItem33.Text = "-";
            // 
            // menuExit
            // 
            this.menuExit.Index = 9;
            this.menuExit.Text = "&Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuUtilities
            // 
            this.menuUtilities.Index = 1;
            this.menuUtilities.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPayroll,
            this.menuHolidays,
            this.menuApproval,
            this.menuItem1,
            this.menuItemSetupEmailAlerts,
            this.menuItemReportSchedules,
            this.menuSeperator2,
            this.menuDST,
            this.menuArchive,
            this.menuRestore,
            this.menuItem10,
            this.menuInvalid,
            this.menuItem9,
            this.menuDatabaseBackup,
            this.menuDatabaseRestore,
            this.menuItem7,
            this.menuImportExport,
            this.menuItem6,
            this.menuSetup});
            this.menuUtilities.Text = "Too&ls";
            // 
            // menuPayroll
            // 
            this.menuPayroll.Index = 0;
            this.menuPayroll.Text = "Payroll E&xport";
            this.menuPayroll.Click += new System.EventHandler(this.menuPayroll_Click);
            // 
            // menuHolidays
            // 
            this.menuHolidays.Index = 1;
            this.menuHolidays.Text = "Process &Holidays";
            this.menuHolidays.Click += new System.EventHandler(this.menuHolidays_Click);
            // 
            // menuApproval
            // 
            this.menuApproval.Index = 2;
            this.menuApproval.Text = "Request Approval";
            this.menuApproval.Click += new System.EventHandler(this.menuApproval_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 3;
            this.menuItem1.Text = "-";
            // 
            // menuItemSetupEmailAlerts
            // 
            this.menuItemSetupEmailAlerts.Index = 4;
            this.menuItemSetupEmailAlerts.Text = "Setup &Email Alerts...";
            this.menuItemSetupEmailAlerts.Click += new System.EventHandler(this.menuItemSetupEmailAlerts_Click);
            // 
            // menuItemReportSchedules
            // 
            this.menuItemReportSchedules.Index = 5;
            this.menuItemReportSchedules.Text = "Scheduled Reports";
            this.menuItemReportSchedules.Click += new System.EventHandler(this.menuItemReportSchedules_Click);
            // 
            // menuSeperator2
            // 
            this.menuSeperator2.Index = 6;
            this.menuSeperator2.Text = "-";
            this.menuSeperator2.Visible = false;
            // 
            // menuDST
            // 
            this.menuDST.Index = 7;
            this.menuDST.Text = "Process Daylight Savings Time";
            this.menuDST.Click += new System.EventHandler(this.menuDST_Click);
            // 
            // menuArchive
            // 
            this.menuArchive.Index = 8;
            this.menuArchive.Text = "&Archive Timecards";
            this.menuArchive.Click += new System.EventHandler(this.menuArchive_Click);
            // 
            // menuRestore
            // 
            this.menuRestore.Index = 9;
            this.menuRestore.Text = "&Restore Archive";
            this.menuRestore.Click += new System.EventHandler(this.menuRestore_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 10;
            this.menuItem10.Text = "-";
            // 
            // menuInvalid
            // 
            this.menuInvalid.Index = 11;
            this.menuInvalid.Text = "&Unprocessed Punches";
            this.menuInvalid.Click += new System.EventHandler(this.menuInvalid_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 12;
            this.menuItem9.Text = "-";
            // 
            // menuDatabaseBackup
            // 
            this.menuDatabaseBackup.Index = 13;
            this.menuDatabaseBackup.Text = "Database &Backup";
            this.menuDatabaseBackup.Click += new System.EventHandler(this.menuBackup_Click);
            // 
            // menuDatabaseRestore
            // 
            this.menuDatabaseRestore.Index = 14;
            this.menuDatabaseRestore.Text = "Database Restore";
            this.menuDatabaseRestore.Click += new System.EventHandler(this.menuItemDatabaseRestore_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 15;
            this.menuItem7.Text = "-";
            // 
            // menuImportExport
            // 
            this.menuImportExport.Index = 16;
            this.menuImportExport.Text = "&Import";
            this.menuImportExport.Click += new System.EventHandler(this.menuImportExport_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 17;
            this.menuItem6.Text = "-";
            // 
            // menuSetup
            // 
            this.menuSetup.Index = 18;
            this.menuSetup.Text = "&System Setup";
            this.menuSetup.Click += new System.EventHandler(this.menuSetup_Click);
            // 
            // menuHelpMenu
            // 
            this.menuHelpMenu.Index = 2;
            this.menuHelpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuHelp,
            this.menuItem8,
            this.menuAbout});
            this.menuHelpMenu.Text = "&Help";
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 0;
            this.menuHelp.Text = "&Online Help";
            this.menuHelp.Click += new System.EventHandler(this.menuHelp_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 1;
            this.menuItem8.Text = "-";
            // 
            // menuAbout
            // 
            this.menuAbout.Index = 2;
            this.menuAbout.Text = "&About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // pbBackground
            // 
            this.pbBackground.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbBackground.Location = new System.Drawing.Point(54, 70);
            this.pbBackground.Name = "pbBackground";
            this.pbBackground.Size = new System.Drawing.Size(444, 272);
            this.pbBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbBackground.TabIndex = 1;
            this.pbBackground.TabStop = false;
            // 
            // tbTime
            // 
            this.tbTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTime.Location = new System.Drawing.Point(23, 351);
            this.tbTime.Name = "tbTime";
            this.tbTime.ReadOnly = true;
            this.tbTime.Size = new System.Drawing.Size(518, 15);
            this.tbTime.TabIndex = 2;
            this.tbTime.TabStop = false;
            this.tbTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ClockTimer
            // 
            this.ClockTimer.Interval = 1000;
            this.ClockTimer.Tick += new System.EventHandler(this.ClockTimer_Tick);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Enabled = false;
            this.label1.Location = new System.Drawing.Point(0, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(553, 1);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // toolStrip
            // 
            this.toolStrip.BackColor = System.Drawing.SystemColors.Control;
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolEmployees,
            this.toolGroups,
            this.toolTimecards,
            this.toolClocks,
            this.toolReports,
            this.toolPayroll,
            this.toolSettings,
            this.toolLists});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(553, 54);
            this.toolStrip.TabIndex = 4;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolEmployees
            // 
            this.toolEmployees.Image = ((System.Drawing.Image)(resources.GetObject("toolEmployees.Image")));
            this.toolEmployees.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolEmployees.Name = "toolEmployees";
            this.toolEmployees.Size = new System.Drawing.Size(68, 51);
            this.toolEmployees.Text = "&Employees";
            this.toolEmployees.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolEmployees.Click += new System.EventHandler(this.toolEmployees_Click);
            // 
            // toolGroups
            // 
            this.toolGroups.Image = ((System.Drawing.Image)(resources.GetObject("toolGroups.Image")));
            this.toolGroups.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolGroups.Name = "toolGroups";
            this.toolGroups.Size = new System.Drawing.Size(49, 51);
            this.toolGroups.Text = "&Groups";
            this.toolGroups.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolGroups.Click += new System.EventHandler(this.toolGroups_Click);
            // 
            // toolTimecards
            // 
            this.toolTimecards.Image = ((System.Drawing.Image)(resources.GetObject("toolTimecards.Image")));
            this.toolTimecards.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolTimecards.Name = "toolTimecards";
            this.toolTimecards.Size = new System.Drawing.Size(66, 51);
            this.toolTimecards.Text = "&Timecards";
            this.toolTimecards.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolTimecards.Click += new System.EventHandler(this.toolTimecards_Click);
            // 
            // toolClocks
            // 
            this.toolClocks.Image = ((System.Drawing.Image)(resources.GetObject("toolClocks.Image")));
            this.toolClocks.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolClocks.Name = "toolClocks";
            this.toolClocks.Size = new System.Drawing.Size(46, 51);
            this.toolClocks.Text = "&Clocks";
            this.toolClocks.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolClocks.Click += new System.EventHandler(this.toolClocks_Click);
            // 
            // toolReports
            // 
            this.toolReports.Image = ((System.Drawing.Image)(resources.GetObject("toolReports.Image")));
            this.toolReports.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolReports.Name = "toolReports";
            this.toolReports.Size = new System.Drawing.Size(51, 51);
            this.toolReports.Text = "&Reports";
            this.toolReports.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolReports.Click += new System.EventHandler(this.toolReports_Click);
            // 
            // toolPayroll
            // 
            this.toolPayroll.Image = ((System.Drawing.Image)(resources.GetObject("toolPayroll.Image")));
            this.toolPayroll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPayroll.Name = "toolPayroll";
            this.toolPayroll.Size = new System.Drawing.Size(47, 51);
            this.toolPayroll.Text = "&Payroll";
            this.toolPayroll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolPayroll.Click += new System.EventHandler(this.menuPayroll_Click);
            // 
            // toolSettings
            // 
            this.toolSettings.Image = ((System.Drawing.Image)(resources.GetObject("toolSettings.Image")));
            this.toolSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolSettings.Name = "toolSettings";
            this.toolSettings.Size = new System.Drawing.Size(53, 51);
            this.toolSettings.Text = "&Settings";
            this.toolSettings.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolSettings.Click += new System.EventHandler(this.menuSetup_Click);
            // 
            // toolLists
            // 
            this.toolLists.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolLists.Name = "toolLists";
            this.toolLists.Size = new System.Drawing.Size(34, 51);
            this.toolLists.Text = "Lists";
            this.toolLists.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolLists.Click += new System.EventHandler(this.menuList_Click);
            // 
            // tbServerTime
            // 
            this.tbServerTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tbServerTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbServerTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbServerTime.Location = new System.Drawing.Point(23, 378);
            this.tbServerTime.Name = "tbServerTime";
            this.tbServerTime.ReadOnly = true;
            this.tbServerTime.Size = new System.Drawing.Size(518, 15);
            this.tbServerTime.TabIndex = 5;
            this.tbServerTime.TabStop = false;
            this.tbServerTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // miClearGridSettings
            // 
            this.miClearGridSettings.Index = 5;
            this.miClearGridSettings.Text = "Clear &Grid Settings";
            this.miClearGridSettings.Click += new System.EventHandler(this.miClearGridSettings_Select);
            // 
            // MainApp
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(553, 443);
            this.Controls.Add(this.tbServerTime);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbTime);
            this.Controls.Add(this.pbBackground);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(560, 470);
            this.Name = "MainApp";
            this.Text = "CyvaVik";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainApp_FormClosing);
            this.Load += new System.EventHandler(this.MainApp_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.MainApp_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.pbBackground)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion

		/// <summary>
		/// Runs once before the window is first shown and carries out startup in a fixed order:
		/// setup, images and help, globals, license, login, window geometry, optional assistant,
		/// update check, time zones, clock, totals, and menu rules. Any exception shows a fatal
		/// message and exits.
		/// </summary>
		private void MainApp_Load(object sender, System.EventArgs e)
		{
            try
            {
                AppSetup();
                // AppSetup has already reported a version mismatch and called Application.Exit, so
                // the rest of loading is skipped.
                if (!CyvaVik.Members.m_sServerVersion.StartsWith(m_sServerVersion))
                {
                    return;
                }

                // set the control's background and font colors to standard XP colors
                // this can be overriden by the theme
                UIHelpers.SetFlatStyleToSystem(this.Controls);

                toolEmployees.Image = WtImages.employee;
                toolGroups.Image = WtImages.Groups;
                toolTimecards.Image = WtImages.timecard;
                toolClocks.Image = WtImages.clock_setup2;
                toolReports.Image = WtImages.Reports;
                toolPayroll.Image = WtImages.payroll3;
                toolSettings.Image = WtImages.Options;
                toolLists.Image = WtImages.Options;
                toolLists.Image = WtImages.Lists_Forms;

                // The IsESI flag from the startup packet selects both the splash image and, below,
                // the help file.
                if (CyvaVik.Members.IsESI)
                {
                    pbBackground.Image = WtImages.timeline_splash_screen;
                }
                else
                {
                    pbBackground.Image = WtImages.cyvavik_splash_screen;
                }

                Icon = WtIcons.App;

                //Currently only support English
                WtLabels.Initialize(WtLabels.WtEnumLanguages.English);

                if (CyvaVik.Members.IsESI)
                    WaspHelp.Initialize(Application.StartupPath + "\\ESICyvaVik.chm");
                else
                    WaspHelp.Initialize(Application.StartupPath + "\\CyvaVik.chm");

                // Loads m_Globals, which DoLogin reads for SysLogonReq, so it must run before
                // DoLogin.
                CyvaVik.Members.PopulateGlobals();

                // Demo
                if (CyvaVik.Members.m_StartupPacket.nPassID != -1)
                {
                    FormActivateLicense fAL = new FormActivateLicense();
                    fAL.ShowDialog();
                    if (fAL.AllowPass == false)
                    {
                        Close();
                        Application.Exit();
                    }
                }

                // 0 leaves it to the SysLogonReq setting whether a login dialog appears.
                DoLogin(0);


                // Window Location
                int xposition = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "AppX", 0);
                int yposition = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "AppY", 0);
                int xwidth = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "AppW", 560);
                int yheight = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "AppH", 472);

                Point pAppLocation = new Point(xposition, yposition);
                Location = pAppLocation;

                Size sAppSize = new Size(xwidth, yheight);
                Size = sAppSize;
                // Forces the restored state so the saved location and size take effect.
                WindowState = FormWindowState.Normal;

                // While the Assistant value stays 0, the setup assistant opens on every start for
                // administrators; other levels never see it here.
                int showassistant = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "Assistant", 0);
                if ((showassistant == 0) &&
                    (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1))
                {
                    SystemSetup syssetup = new SystemSetup();
                    syssetup.ShowDialog();
                }

                // With AutoCheck at 0 an update check runs in the background. The flag set first
                // keeps an up-to-date result silent, unlike the menu command.
                int checkforupdates = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "AutoCheck", 0);
                if (checkforupdates == 0)
                {
                    CyvaVik.Members.DoNotMsgIfAlreadyCurrentVersion = true;
                    BackgroundWorker thr = new BackgroundWorker();
                    // thr_DoWork runs on a thread-pool thread, so loading carries on without
                    // waiting for the network check.
                    thr.DoWork += new DoWorkEventHandler(thr_DoWork);
                    thr.RunWorkerAsync();
                }

                // Printer
                PrintSettings PS = new PrintSettings();
                PS.RegKey = "CyvaVik5";

                // Set only after login, so RefreshLoggedonEmpInfo does nothing before then.
                m_frmMain = this;

                // Only a value of 1 shows totals as decimals; anything else leaves the default.
                int nTotalsDecimal = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "TotalsDecimal", 0);
                CyvaVik.Members.m_bTotalsDecimal = false;
                if (nTotalsDecimal == 1)
                {
                    CyvaVik.Members.m_bTotalsDecimal = true;
                }

                // Check for server time zone setup
                while (CyvaVik.Members.m_Globals.SysServerTimeZone.Length <= 0)
                {
                    if (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1)
                    {
                        MessageBox.Show("This version of CyvaVik requires the server to have a time zone set. Please set the server time zone using the following window.", "Initial Server Time Zone Setup");
                        ServerTimeZone dlgSTZ = new ServerTimeZone();
                        if (dlgSTZ.ShowDialog() == DialogResult.Cancel)
                        {
                            Close();
                            Application.Exit();
                            break;
                        }
                        CyvaVik.Members.PopulateGlobals();
                    }
                    else
                    {
                        MessageBox.Show("The server time zone is not set. Only a CyvaVik administrator can set the server time zone. Please ask your CyvaVik administrator to set the time zone and you will be able to log in.", "Server Time Zone Not Set");
                        Close();
                        Application.Exit();
                        break;
                    }
                }

                // Time zones must be known before the clock starts, because UpdateClock reads the
                // offsets and zone names on every tick.
                UpdateTimeZones();

                InitializeClock();

                // Runs after login and the time-zone checks, so the one-time totals migration
                // starts only for a session that got this far.
                FirstTimeTotals();

                // Runs last because its rules depend on the logged-in employee from DoLogin.
                EnableDisableUIFeatures();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception during main application load: " + ex.Message, "Fatal Error");
                Application.Exit();
            }
        }

        /// <summary>
        /// Static so the time-zone menu handler and Load can both call it. The offsets and DST
        /// flags are worked out for DateTime.Now, so a DST change later in the session shows only
        /// after this runs again.
        /// </summary>
        static void UpdateTimeZones()
        {
            IDictionary<string, Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation> colTimeZones = Pelmevia.Utility.TimeZoneInfo.GetStaticTimeZones();
            // Reloads globals so the lookup below uses the stored server zone key, even if it was
            // just changed.
            CyvaVik.Members.PopulateGlobals();
            m_LocalTimeZone = colTimeZones[Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey];
            // The dictionary indexer throws KeyNotFoundException when SysServerTimeZone is not one
            // of the known keys.
            m_ServerTimeZone = colTimeZones[CyvaVik.Members.m_Globals.SysServerTimeZone];

            m_tsServerBiasOffset = Pelmevia.Utility.TimeZoneInfo.GetUtcOffsetFromLocal(DateTime.Now, m_ServerTimeZone);
            m_bServerIsDST = Pelmevia.Utility.TimeZoneInfo.GetIsDalightSavingsFromLocal(DateTime.Now, m_ServerTimeZone);
            // Subtracting the local offset turns the server's UTC offset into a server-minus-local
            // difference; equal zones give zero, which UpdateClock treats as a single clock.
            m_tsServerBiasOffset = m_tsServerBiasOffset.Subtract(Pelmevia.Utility.TimeZoneInfo.GetUtcOffsetFromLocal(DateTime.Now, m_LocalTimeZone));
            m_bLocalIsDST = Pelmevia.Utility.TimeZoneInfo.GetIsDalightSavingsFromLocal(DateTime.Now, m_LocalTimeZone);
        }

        /// <summary>
        /// Migration that builds the totals table when it is empty and timecards exist. Rows with a
        /// null pay_type are deleted first so they are not counted. Any exception is only logged,
        /// so loading goes on.
        /// </summary>
        void FirstTimeTotals()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                WtSqlDelete Delete = new WtSqlDelete();
                Delete.SetTableName("totals");
                Delete.AddWhereCriteria("pay_type is null");
                Delete.ExecuteSql();

                // Count the number of records in the totals table
                WtSqlResults Count;
                WtSqlSelect Select = new WtSqlSelect();
                Select.AddFromTable("totals");
                Select.AddSelectColumn("Count(*)");
                Count = Select.ExecuteSql();
                // Count(*) always returns one row, so reading row 0, column 0 is safe.
                int numRecords = Count.GetValueAsInt(0, 0);

                // Get the latest timecard date from the timecards table
                WtSqlResults TcDate;
                WtSqlSelect Tc = new WtSqlSelect();
                Tc.AddFromTable("timecards");
                Tc.AddSelectColumn("top 1 tc_date");
                // Excludes tc_date values at or below 19500101; the date found is used below as
                // the start of the archive range.
                Tc.AddWhereCriteria("tc_date", ">", "19500101", true);
                Tc.SetOrderBy("tc_date");
                TcDate = Tc.ExecuteSql();

                // Defaults to now when no timecard qualifies; the migration branch does not run in
                // that case anyway.
                DateTime dt = DateTime.Now;
                if (TcDate.RowCount > 0)
                {
                    string tcDateString = TcDate.GetValueAsString("tc_date", 0);
                    dt = CyvaVik.Members.TcDateToDateTime(tcDateString);
                }

                // If there are no totals, then either this is the first time ever and there are no
                // timecards either OR we are migrating from 5.x
                if (numRecords <= 0 && TcDate.RowCount > 0)
                {
                    MessageBox.Show("Preparing Version 6 for first run. If you have some historical data this may take several minutes.", "Version 6 First Run");

                    // Get all of the pairs from the Employee Punches table and add them to the pairs table
                    EmployeeWorkLinkRules.GenerateAndFixEmployeeWorkPairsTable();

                    // Are the timecards from the 2007 or previous?
                    DateTime dt200701 = new DateTime(2008, 1, 1, 0, 0, 0);
                    DialogResult dr;
                    // When the date found falls before the cutoff, the user may archive timecards
                    // from that date to the day before the cutoff, which leaves fewer timecards to
                    // reprocess.
                    if (dt < dt200701)
                    {
                        // Time will be saved if we archive the timecards prior to 2008 before we process everything
                        dr = MessageBox.Show("You have timecards from 2007 or earlier. As part of the first run preparation " +
                            "process we need to reprocess all timecards. It will speed up this process " +
                            "if we can archive the timecards that are in the system before 1/1/2008. You can " +
                            "always unarchive them later to gain access to them. " +
                            "Can we archive the old timecards?", "Archive Old Timecards?", MessageBoxButtons.YesNo);
                        if (dr == DialogResult.Yes)
                        {
                            TimecardUpdateRules.ArchiveTimecards(dt, dt200701.AddDays(-1.0));
                        }
                    }

                    Progress pr = new Progress();
                    pr.ProgressTitle = "Updating Employee Data";
                    pr.ProgressOfText = "of";
                    // Get a total number of employees
                    WtSqlSelect selEmpCount = new WtSqlSelect();
                    selEmpCount.AddFromTable("employee");
                    selEmpCount.AddSelectColumn("emp_key");
                    selEmpCount.AddWhereCriteria("record_status", "=", 1);
                    WtSqlResults lResults = selEmpCount.ExecuteSql();
                    // The progress maximum equals the number of active employees (record_status
                    // 1), and each loop pass advances it by one.
                    pr.ProgressMax = lResults.RowCount;
                    pr.ProgressInit();

                    // For each do work to get starting total and calc hours for each description
                    for (int ndx = 0; ndx < lResults.RowCount; ndx++)
                    {
                        pr.ProgressIncrement();
                        // The loop runs on the UI thread, so DoEvents lets the progress window
                        // repaint between remote calls.
                        Application.DoEvents();

                        int empkey = lResults.GetValueAsInt("emp_key", ndx);
                        // The server works out the weekly totals for each employee, one remote
                        // call per employee.
                        CyvaVik.Members.m_RemoteObject.SetWeeklyTotals(empkey);
                    }
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.err, "Excpetion attempting to add Timecard Totals to the database: " + ex.Message);
            }
            finally
            {
                // The cursor is reset in finally so a failed migration does not leave the wait
                // cursor showing.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true only when AutoPollingService returns 0. AppSetup ignores this result and
        /// judges success by retrying InitializeService.
        /// </summary>
        static bool PollForService()
        {
            WaspServiceLocator.DebugTouch();
            bool bSuccess = true;
            WaspLogger.Log(WtLogLevel.debug, "Polling Service starts...");
            int nRet = WaspServiceLocator.AutoPollingService(WaspServiceLocator.ServiceType.TIME_SERVICE, "Time");
            WaspLogger.Log(WtLogLevel.debug, "Polling Service ends...:" + nRet.ToString());
            if (nRet != 0)
            {
                WaspLogger.Log(WtLogLevel.err, "Failed to get a valid Time Server from auto poll.");
                bSuccess = false;
            }
            return bSuccess;
        }

        /// <summary>
        /// Returns an empty string when at least one active group and one active department exist;
        /// otherwise returns text for toolEmployees_Click to show. Example: zero groups and zero
        /// departments give both sentences; groups present and no departments give only the
        /// department sentence, with a leading space.
        /// </summary>
        string SetEmployeeButtonStatus()
        {
            // checks to make sure there is a group and department created in the
            // database.  if not it gives the appropriate error message
            string retVal = "";

            // check for Groups
            WtSqlSelect Select = new WtSqlSelect();
            Select.AddFromTable("groups");
            Select.AddSelectColumn("Count(grp_id) as 'numgroups'");
            string sWhere = "record_status=1";
            Select.AddWhereCriteria(sWhere);
            WtSqlResults result = Select.ExecuteSql();
            int numGroups = 0;
            // Read only when a row came back; otherwise the count stays 0 and counts as missing.
            if (result.RowCount > 0)
                numGroups = result.GetValueAsInt("numgroups", 0);

            // check for Departments
            WtSqlSelect SelectDept = new WtSqlSelect();
            SelectDept.AddFromTable("department");
            SelectDept.AddSelectColumn("Count(dept_id) as 'numdepts'");
            sWhere = "record_status=1";
            SelectDept.AddWhereCriteria(sWhere);
            WtSqlResults resultDept = SelectDept.ExecuteSql();
            int numDepts = 0;
            if (resultDept.RowCount > 0)
                numDepts = resultDept.GetValueAsInt("numdepts", 0);

            // build error string
            if (numGroups <= 0)
            {
                retVal = "There must be at least one Group created before you can create employees.";
                if (numDepts <= 0)
                    retVal = retVal + " There must also be at least one Department created before you can create employees.";
            }
            else if (numDepts <= 0)
                retVal = retVal + " There must be at least one Department created before you can create employees.";

            return retVal;
        }

        /// <summary>
        /// Builds a connection string from the startup packet and checks it by reading the globals
        /// row. The string names the master catalog, and the real database name is set separately
        /// on WtDbConnectionMgr. Returns true only when the globals row is read and its major
        /// version matches m_sDatabaseVersion.
        /// </summary>
        static bool InitializeDatabase()
        {
            bool
                bInitialized = false;

            string
                strDatabase = CyvaVik.Members.m_StartupPacket.sDatabaseName,
                strUsername = CyvaVik.Members.m_StartupPacket.sDatabaseUser,
                strPassword = CyvaVik.Members.m_StartupPacket.sDatbasePassword,
                strServer = CyvaVik.Members.m_StartupPacket.sDatabaseServer,
                strIntegrated = CyvaVik.Members.m_StartupPacket.sIntegrated;
            int
                nTimeout = CyvaVik.Members.m_StartupPacket.nTimeout;
            bool
                bAnsiWarning = CyvaVik.Members.m_StartupPacket.bAnsiWarning;

            string strTimeout = "Connect Timeout=" + CyvaVik.Members.m_StartupPacket.nTimeout.ToString();
            string strSecurity = "Integrated Security=SSPI;";

            // Connect to the database
            string connectionString = "data source=" + strServer + ";initial catalog=master;persist security info=False;workstation id=Example Software;packet size=4096;";
            // Only the exact, case-sensitive text "YES" selects Windows integrated security; any
            // other value uses the packet's SQL user and password.
            if (strIntegrated.Equals("YES"))
            {
                connectionString = connectionString + strSecurity;
            }
            else
            {
                connectionString = connectionString + "user id=" + strUsername;
                connectionString = connectionString + ";pwd=" + strPassword + ";";
            }
            // -1 leaves the provider's default timeout. Only 15 to 150 seconds are used; e.g. 200
            // is logged and ignored, and the connection string then has no timeout entry.
            if (nTimeout != -1)
            {
                if ((nTimeout >= 15) && (nTimeout <= 150))
                {
                    connectionString = connectionString + strTimeout;
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.info, "Registry value for database timeout is out of range. Timeout not set. (Range 15 to 150) Value: " + nTimeout.ToString());
                }
            }
            WtDbConnectionMgr.ConnectionString = connectionString;
            // An empty name keeps whatever database WtDbConnectionMgr already holds.
            if (strDatabase.Length > 0)
            {
                WtDbConnectionMgr.DatabaseName = strDatabase;
            }
            WtDbConnectionMgr.SetAnsiWarningOn = bAnsiWarning;
            WaspLogger.Log(WtLogLevel.always, "Database Name: " + WtDbConnectionMgr.DatabaseName);
            WaspLogger.Log(WtLogLevel.always, "Server: " + strServer);
            WaspLogger.Log(WtLogLevel.always, "Database Login: " + strUsername);
            WaspLogger.Log(WtLogLevel.always, "ANSI Warning: " + WtDbConnectionMgr.SetAnsiWarningOn.ToString());

            int nAttempt = 0;

            // Up to five attempts, but only SqlException leads to a retry. A version mismatch, a
            // missing globals row or any other exception sets nAttempt to 5 to end the loop at
            // once.
            while (nAttempt < 5 && !bInitialized)
            {
                try
                {
                    // just checking to make sure we can read globals
                    WtGlobals Globals = new WtGlobals();
                    // Reading the globals row with sys_id 1 serves both as the connectivity test
                    // and as the source of the database version.
                    Globals.AddKeyField("sys_id");
                    Globals.SysId = 1;

                    if (Globals.Retrieve())
                    {
                        WaspLogger.Log(WtLogLevel.info, "Connected To Database");

                        // Check Database Version
                        string sVersion = Globals.SysDbVersion;
                        // Major version from the first three characters, e.g. "7.0.x" becomes
                        // "7.0"; a shorter string throws and is handled by the general catch.
                        string sDBVersion = sVersion.Substring(0, 3); // Save major version number
                        if (sDBVersion == m_sDatabaseVersion)
                        {
                            WaspLogger.Log(WtLogLevel.info, "Database Version " + sDBVersion);
                            bInitialized = true;
                        }
                        else
                        {
                            WaspLogger.Log(WtLogLevel.info, "Database Version Incorrect: " + sDBVersion);
                            MessageBox.Show("The database version is incorrect. The database is Version " + sVersion + " and this client is looking for version " + m_sDatabaseVersion, "Incorrect Database Version");
                            nAttempt = 5;
                            bInitialized = false;
                        }

                    }
                    else
                    {
                        WaspLogger.Log(WtLogLevel.always, "Unable to access database: Failed to retrieve globals.");
                        nAttempt = 5;
                        bInitialized = false;
                    }
                }
                catch (SqlException e)
                {
                    WaspLogger.Log(WtLogLevel.always, "Unable to access database (sql message): " + e.Message);
                    bInitialized = false;
                    nAttempt++;
                    // The message appears after the fourth SqlException, before the fifth attempt
                    // runs; a fifth failure ends the loop without another message.
                    if (nAttempt == 4)
                    {
                        MessageBox.Show("The CyvaVik client failed to connect to the database. The client must close. SQL error message:" + e.Message, "Database Connection Failed");
                    }
                }
                catch (Exception ex)
                {
                    WaspLogger.Log(WtLogLevel.always, "Unable to access database: " + ex.ToString());
                    MessageBox.Show("The CyvaVik client failed to connect to the database. The client must close. Error Message:" + ex.Message, "Database Connection Failed");
                    nAttempt = 5;
                    bInitialized = false;
                }
            }
            // The logger is attached whatever the result, so later database calls log through
            // WaspLogger.
            WtDbConnectionMgr.SetLogger(WaspLogger.Log);
            return bInitialized;
        }
        /// <summary>
        /// Runs on the BackgroundWorker's thread-pool thread, started from Load or from the menu
        /// command.
        /// </summary>
        void thr_DoWork(Object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            AutoCheckUpdates();
        }

        /// <summary>
        /// Returns true only when the server answers IsServiceUp with true. The proxy is created
        /// only when m_RemoteObject is null, so a connection that already exists is reused.
        /// </summary>
        static bool InitializeService()
        {
            bool bOkay = false;

            WaspLogger.Log(WtLogLevel.debug, "** InitializeService **");
            WaspLogger.Log(WtLogLevel.debug, "Service Server: " + CyvaVik.Members.m_sServer);
            WaspLogger.Log(WtLogLevel.debug, "Service Port: " + CyvaVik.Members.m_nPort.ToString());

            if (CyvaVik.Members.m_RemoteObject == null)
            {
                try
                {
                    // Activator.GetObject only builds a proxy to the tcp URL; the server is first
                    // contacted by the IsServiceUp call below. The remote and data interfaces
                    // share the same URI.
                    CyvaVik.Members.m_RemoteObject =
                        (CyvaVik.CyvaVikRemoteInterface)Activator.GetObject(
                       typeof(CyvaVik.CyvaVikRemoteInterface),
                       "tcp://" + CyvaVik.Members.m_sServer.Trim() + ":" +
                       CyvaVik.Members.m_nPort + "/" + "CyvaVikRemote"
                       );
                    CyvaVik.Members.m_RemoteDatabaseObject = (CyvaVik.CyvaVikDataInterface)Activator.GetObject(
                     typeof(CyvaVik.CyvaVikDataInterface),
                     "tcp://" + CyvaVik.Members.m_sServer.Trim() + ":" +
                     CyvaVik.Members.m_nPort + "/" + "CyvaVikRemote"
                     );
                }
                catch (Exception e)
                {
                    CyvaVik.Members.m_RemoteObject = null;
                    WaspLogger.Log(WtLogLevel.err, "Exception Connecting to RemoteObject: " + e.Message);
                }
            }

            if (CyvaVik.Members.m_RemoteObject != null)
            {
                try
                {
                    bOkay = CyvaVik.Members.m_RemoteObject.IsServiceUp();
                }
                catch (Exception e)
                {
                    // Clearing the proxy on failure lets the next InitializeService call rebuild
                    // it from the current server and port.
                    CyvaVik.Members.m_RemoteObject = null;
                    WaspLogger.Log(WtLogLevel.err, "Exception calling IsServiceUp: " + e.Message);
                }
            }
            else
            {
                bOkay = false;
                WaspLogger.Log(WtLogLevel.err, "Remote Server is NULL (Initilize Service)");
            }
            return bOkay;
        }

        /// <summary>
        /// nForceDialog 1 always shows the login dialog, as Log Off needs; 0 shows it only when
        /// SysLogonReq requires login. Otherwise an implicit administrator with key 0 is used. The
        /// login is then registered with the server under the machine's first IP address.
        /// </summary>
        void DoLogin(int nForceDialog)
        {
            WaspLogger.Log(WtLogLevel.debug, "Login");
            if (CyvaVik.Members.m_Globals.SysLogonReq == (int)EnumGlobals.SysLogonReq.LoginRequired ||
                nForceDialog == 1)
            {
                Logon();
            }
            else
            {
                CyvaVik.Members.LoggedInEmployee = 0;
                CyvaVik.Members.m_LoggedInEmployee = new WtEmployee();
                CyvaVik.Members.m_LoggedInEmployee.EmpKey = 0;
                // Without a login dialog the session gets administrator rights, which
                // EnableDisableUIFeatures and SetUserAccess read.
                CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel = (int)EnumEmployee.EmpSecuritylevel.Admin;

                if (CyvaVik.Members.IsESI)
                    this.Text = "Partner Edition ";
                else
                    this.Text = "CyvaVik ";
            }
            WaspLogger.Log(WtLogLevel.debug, "Get DNS name");
            string hostname = System.Net.Dns.GetHostName();
            WaspLogger.Log(WtLogLevel.debug, "Get Primary IP Address");
            // Uses the first address returned for the host name; the same choice is made in
            // MainApp_FormClosing when logging out.
            string strIP = Dns.GetHostByName(hostname).AddressList[0].ToString();
            if (strIP.Length > 0)
            {
                WaspLogger.Log(WtLogLevel.debug, "Attempting to login: " + CyvaVik.Members.LoggedInEmployee + " - " + strIP);
                // Only a positive result is a refusal; 0 or a negative value counts as success.
                // Codes 1 to 5 have their own messages and any other positive code gets the
                // generic one.
                int result = CyvaVik.Members.m_RemoteObject.UserLoggedIn(CyvaVik.Members.LoggedInEmployee, strIP);
                if (result > 0)
                {
                    switch (result)
                    {
                        case 1:
                            MessageBox.Show("Login not allowed because this login name is already logged in at a different computer.", "Log In Failed");
                            break;
                        case 2:
                            MessageBox.Show("The Login Required option is not set so only one user is allowed logged in at a time and someone else is currently logged in.", "Log In Failed");
                            break;
                        case 3:
                            MessageBox.Show("The Standard version of this software does not allow multiple people to be logged in at once and someone else is currently logged in.", "Log In Failed");
                            break;
                        case 4:
                            MessageBox.Show("The Demo does not allow more than one person to be logged in at a time and someone else is currently logged in.", "Log In Failed");
                            break;
                        case 5:
                            MessageBox.Show("The professional version only allows 5 concurrent logins. There are 5 people logged in at this time.", "Log In Failed");
                            break;
                        default:
                            MessageBox.Show("Unknown error logging in: UserLoggedIn failed. See log file for details.", "Log In Failed");
                            break;
                    }
                    // Any refusal closes the window and exits, so m_bLoggedIn stays false.
                    Close();
                    Application.Exit();
                    return;
                }
                m_bLoggedIn = true;
            }
            else
            {
                MessageBox.Show("Unable to obtain an IP address for this machine", "Log In Failed");
                Close();
                Application.Exit();
            }
        }

        /// <summary>
        /// Static so other forms can refresh the title after an employee name or level changes. It
        /// does nothing before Load sets m_frmMain, and the name suffix is left off when the name
        /// lookup returns its error text.
        /// </summary>
        public static void RefreshLoggedonEmpInfo()
        {
            if (m_frmMain != null)
            {
                m_frmMain.Text = "CyvaVik ";
                String sEmp = CyvaVik.Members.GetEmployeeName(CyvaVik.Members.LoggedInEmployee);
                if ("Error Loading Employee Name" != sEmp)
                {
                    m_frmMain.Text = m_frmMain.Text + " (" + sEmp + ")";
                    if (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == (int)EnumEmployee.EmpSecuritylevel.Admin)
                    {
                        m_frmMain.Text = m_frmMain.Text + " - Administrator";
                    }
                    else
                    {
                        m_frmMain.Text = m_frmMain.Text + " - Manager";
                    }
                }
            }

        }

        /// <summary>
        /// Shows the login dialog until a login succeeds or the dialog is cancelled; Cancel calls
        /// Application.Exit and returns false. On success SetUserAccess applies the menu rules for
        /// the new level.
        /// </summary>
        bool Logon()
        {
            bool bSucceeded = false;		    // Used to exit loop
            DialogResult result;
            string sPass;

            try
            {

                WtLogin login = new WtLogin();

                while (!bSucceeded)
                {
                    // The title is reset on each pass so a failed attempt's name and role suffix
                    // is not kept.
                    if (CyvaVik.Members.IsESI)
                        this.Text = "Partner Edition ";
                    else
                        this.Text = "CyvaVik ";
                    result = login.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // The user name su, in any letter case, skips the employee lookup and is
                        // handled in the last branch below.
                        if (login.UserName.ToLower().CompareTo("su") != 0)
                        {
                            WtEmployee oEmp = new WtEmployee();
                            oEmp.AddKeyField("emp_login");
                            oEmp.AddKeyField("emp_password");
                            oEmp.EmpLogin = login.UserName;
                            // The entered password is encrypted first and both login and encrypted
                            // password are used as key fields, so Retrieve succeeds only when the
                            // stored encrypted value matches.
                            sPass = WaspCrypt.Encrypt(login.GetPassword);
                            oEmp.EmpPassword = sPass;

                            if (oEmp.Retrieve())
                            {
                                CyvaVik.Members.LoggedInEmployee = oEmp.EmpKey;
                                string sEmployeeName = oEmp.EmpLname + ", ";
                                sEmployeeName += oEmp.EmpFname;
                                if (oEmp.EmpMname.Length > 0)
                                {
                                    sEmployeeName += " " + oEmp.EmpMname;
                                }
                                CyvaVik.Members.m_LoggedInEmployeeName = sEmployeeName;
                                this.Text = this.Text + "(" + sEmployeeName + ")";

                                // Operator level (3) is refused and the loop asks again;
                                // administrators (1) and every other level go on.
                                if (oEmp.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_OPERATOR) // 3
                                {
                                    MessageBox.Show("This user does not have the security level required to login. See your administrator to get a different security level.", "Login Failed");
                                }
                                else
                                {
                                    if (oEmp.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_ADMIN) // 1
                                    {
                                        this.Text = this.Text + " - Administrator";
                                    }
                                    else
                                    {
                                        this.Text = this.Text + " - Manager";
                                    }
                                    bSucceeded = true;
                                    // The stored employee is a clone of the retrieved record;
                                    // later code reads its EmpKey and security level.
                                    CyvaVik.Members.m_LoggedInEmployee = (WtEmployee)oEmp.Clone();
                                }
                            }
                            else
                            {
                                MessageBox.Show("Invalid User Name or Password.", "Login Failed");
                            }
                        }
                        else if (login.GetPassword != login.getRollingPassword(12))
                        {
                            MessageBox.Show("Invalid User Name or Password.", "Login Failed");
                        }
                        else
                        {
                            bSucceeded = true;
                            // The su session uses employee key 0 and clears the keys on the
                            // current m_LoggedInEmployee instead of loading a record.
                            CyvaVik.Members.LoggedInEmployee = 0;
                            CyvaVik.Members.m_LoggedInEmployee.ClearKeys();

                            CyvaVik.Members.m_LoggedInEmployeeName = "su";
                            this.Text = this.Text + "(" + CyvaVik.Members.m_LoggedInEmployeeName + ")";
                        }
                    }
                    else
                    {
                        Application.Exit();
                        return false;
                    }
                }
                SetUserAccess();
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.error, "Exception In Logon: " + e.Message);
                MessageBox.Show("Exception trying to Logon.", "Error");
                Application.Exit();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets every item visible first, then hides the administrator items for managers. The
        /// reset is needed because Log Off can switch from a manager to an administrator within the
        /// same window.
        /// </summary>
        void SetUserAccess()
        {
            // Defaults to admin
            menuAssistant.Visible = true;
            menuUtilities.Visible = true;
            menuCheckForUpdates.Visible = true;
            menuItem32.Visible = true;
            toolGroups.Visible = true;
            toolClocks.Visible = true;
            toolPayroll.Visible = true;
            toolSettings.Visible = true;
            menuServerTimeZone.Visible = true;
            menuDST.Visible = true;

            // Check for other access levels
            if (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_MANAGER)
            {
                // Hide Setup Assistant and UTilities
                menuAssistant.Visible = false;
                menuUtilities.Visible = false;
                menuCheckForUpdates.Visible = false;
                menuItem32.Visible = false;
                toolGroups.Visible = false;
                toolClocks.Visible = false;
                toolPayroll.Visible = false;
                toolSettings.Visible = false;
                menuServerTimeZone.Visible = false;
                menuDST.Visible = false;
            }
        }

        #region "Clock Support"
		#region "Event Handlers"
        /// <summary>
        /// Saves window geometry and tells the server this user is logging out. Errors are only
        /// logged and the close is never cancelled.
        /// </summary>
        void MainApp_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			try
			{
				WaspLogger.Log(WtLogLevel.debug, "Application Closing");
				// Save Window Size and Location
                if (WindowState == FormWindowState.Normal)
                {
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "AppX", Location.X);
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "AppY", Location.Y);
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "AppW", Size.Width);
                    WaspRegistry.SetCurrentUserRegistryValue("Options", "AppH", Size.Height);
                }
                WaspLogger.Log(WtLogLevel.debug, "Get DNS name");
                string hostname = System.Net.Dns.GetHostName();
                WaspLogger.Log(WtLogLevel.debug, "Get Primary IP Address");
                string strIP = Dns.GetHostByName(hostname).AddressList[0].ToString();
				if(strIP.Length > 0)
				{
                    // The server is told of the logout only when a proxy exists; AppSetup or
                    // InitializeService may have left it null.
                    if (CyvaVik.Members.m_RemoteObject != null)
                    {
                        WaspLogger.Log(WtLogLevel.debug, "Logging out: " + strIP);
                        CyvaVik.Members.m_RemoteObject.UserLoggingOut(CyvaVik.Members.LoggedInEmployee, strIP);
                        m_bLoggedIn = false;
                    }
                    else
                    {
                        WaspLogger.Log(WtLogLevel.err, "Error logging out: CyvaVikServer service not available");
                    }
				}
				else
				{
					WaspLogger.Log(WtLogLevel.err, "App Closing - No IP Addresses to logout");
				}
                WaspLogger.Log(WtLogLevel.info, "*********************");
                WaspLogger.Log(WtLogLevel.info, "* Closing CyvaVik  *");
                WaspLogger.Log(WtLogLevel.info, "*********************");
            }
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.err, "Error logging out: " + ex.Message);
			}
		}

		/// <summary>
		/// The dialog works directly on the shared settings objects in CyvaVik.Members, first
		/// filled from the registry through PrintSettings. On OK the choices are kept in Members
		/// and written back to the registry.
		/// </summary>
		private void menuPrintSetup_Click(object sender, System.EventArgs e)
		{
			try
			{
				// load printer settings, if available
				PrintSettings PS = new PrintSettings();
				PS.RegKey = "CyvaVik5";

				pageSetupDialog.PageSettings = CyvaVik.Members.m_PageSettings;

				pageSetupDialog.PrinterSettings = CyvaVik.Members.m_PrinterSettings;

				// Registry load errors are only logged, so the dialog still opens with the current
				// settings.
				try
				{
					if (PS.LoadFromRegistry()) 
					{
						pageSetupDialog.PrinterSettings.PrinterName = PS.PrinterName;
						pageSetupDialog.PageSettings.Landscape = PS.Landscape;
						pageSetupDialog.PageSettings.Margins.Top = PS.MarginTop;
						pageSetupDialog.PageSettings.Margins.Bottom = PS.MarginBottom;
						pageSetupDialog.PageSettings.Margins.Left = PS.MarginLeft;
						pageSetupDialog.PageSettings.Margins.Right = PS.MarginRight;
					}
				}
				catch (Exception ErrMsg) 
				{
                    WaspLogger.Log(WtLogLevel.err, "Exception loading print settings from registry: " + ErrMsg.Message);
				}

				DialogResult result = pageSetupDialog.ShowDialog();

				if(result == DialogResult.OK)
				{
					CyvaVik.Members.m_PrinterSettings = pageSetupDialog.PrinterSettings;
					CyvaVik.Members.m_PageSettings = pageSetupDialog.PageSettings;

					// Save errors are also only logged; the new settings stay in Members for this
					// session either way.
					try
					{
						// save to registry
						PS.PrinterName = pageSetupDialog.PrinterSettings.PrinterName;
						PS.Landscape = pageSetupDialog.PageSettings.Landscape;
						PS.MarginTop = pageSetupDialog.PageSettings.Margins.Top;
						PS.MarginBottom = pageSetupDialog.PageSettings.Margins.Bottom;
						PS.MarginLeft = pageSetupDialog.PageSettings.Margins.Left;
						PS.MarginRight = pageSetupDialog.PageSettings.Margins.Right;

						PS.SaveToRegistry();
					}
					catch(Exception ErrMsg) 
					{
                        WaspLogger.Log(WtLogLevel.err, "Exception saving print settings to registry: " + ErrMsg.Message);
					}
				}
			}
			catch( Exception ex)
			{
                WaspLogger.Log(WtLogLevel.err, ex.ToString());
				MessageBox.Show("Error attempting to setup printer.  Please add a printer.", "Error on Printer Setup");
			}
		}
		/// <summary>
		/// After the dialog, globals are reloaded and UpdateTimeZones recomputes the offsets the
		/// clock shows, whether or not the dialog changed anything.
		/// </summary>
		private void menuServerTimeZone_Click(object sender, EventArgs e)
		{
            ServerTimeZone dlgSTZ = new ServerTimeZone();
            dlgSTZ.ShowDialog();
			CyvaVik.Members.PopulateGlobals();
            UpdateTimeZones();
		}
        private void menuList_Click(object sender, System.EventArgs e)
        {
            ListDlg dlg = new ListDlg();
            dlg.ShowDialog();
        }

        private void menuAssistant_Click(object sender, System.EventArgs e)
		{
			SystemSetup syssetup = new SystemSetup();
			syssetup.ShowDialog();
		}
		/// <summary>
		/// Hides the window, logs the current user out on the server, forces a new login and then
		/// reapplies the menu rules for the new user.
		/// </summary>
		private void menuLock_Click(object sender, System.EventArgs e)
		{
			// Temporarily hide form "Logging out"
			this.Visible=false;

			// GetHostEntry("") resolves the local host; the logout is sent only when it has at
			// least one address.
			if (System.Net.Dns.GetHostEntry("").AddressList.Length > 0)
			{
				string hostname = System.Net.Dns.GetHostEntry("").AddressList[0].ToString();
				CyvaVik.Members.m_RemoteObject.UserLoggingOut(CyvaVik.Members.LoggedInEmployee, hostname);
				m_bLoggedIn = false;
			}

			// Login and restore form
			DoLogin(1);

			EnableDisableUIFeatures();

			this.Visible=true;

		}
		private void menuExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}
		/// <summary>
		/// Also wired to the Payroll toolbar button. Opens the export only when at least one
		/// employee has record_status 1 and status 'A'.
		/// </summary>
		private void menuPayroll_Click(object sender, System.EventArgs e)
		{
			// count the number of employees in the db and display in on-screen msg
			WtSqlSelect Select = new WtSqlSelect();
			Select.AddFromTable("employee");
			Select.AddSelectColumn("count(emp_key) as 'empcount'");
			string sWhere = "record_status=1 and status='A'";
			Select.AddWhereCriteria(sWhere);
			WtSqlResults result = Select.ExecuteSql();

			int empCount = 0;
			if (result.RowCount > 0) 
				empCount = result.GetValueAsInt("empcount", 0);
			if(empCount > 0)
			{
				FormPayrollExport dlgPays = new FormPayrollExport();
				dlgPays.ShowDialog();
			}
			else
				MessageBox.Show("You must have at least one active employee to process payroll", "Nothing to process");

		}
		private void menuHolidays_Click(object sender, System.EventArgs e)
		{
			ProcessHolidays process = new ProcessHolidays();
			process.ShowDialog();
		}
		private void menuDST_Click(object sender, System.EventArgs e)
		{
			DSTUpdate DSTChange = new DSTUpdate();
			DSTChange.ShowDialog();
		}
		private void menuApproval_Click(object sender, System.EventArgs e)
		{
			Approvals approve = new Approvals();
			approve.ShowDialog();
		}
		private void menuArchive_Click(object sender, System.EventArgs e)
		{
			FormArchive archenterdates = new FormArchive();
			archenterdates.ShowDialog();
		}
		private void menuRestore_Click(object sender, System.EventArgs e)
		{
			FormRestore restore = new FormRestore();
			restore.ShowDialog();
		}
		private void menuInvalid_Click(object sender, System.EventArgs e)
		{
			UnprocessedPunches invalid = new UnprocessedPunches();
			invalid.ShowDialog();
		}
		private void menuBackup_Click(object sender, System.EventArgs e)
		{
			// The same BackupDlg form serves backup and restore, chosen by the DialogType
			// argument.
			BackupDlg BackMe = new BackupDlg(BackupDlg.DialogType.Backup);
			BackMe.ShowDialog();
		}
		private void menuItemDatabaseRestore_Click(object sender, System.EventArgs e)
		{
			BackupDlg RestoreMe = new BackupDlg(BackupDlg.DialogType.Restore);
			RestoreMe.ShowDialog();
		}
		private void menuItemSetupEmailAlerts_Click(object sender, System.EventArgs e)
		{
			FormAlertSetup dlg = new FormAlertSetup();
			dlg.ShowDialog();
		}
		private void menuItemReportSchedules_Click(object sender, System.EventArgs e)
		{
            ClockSetup.FormAutomatic dlg = new ClockSetup.FormAutomatic();
            // FormAutomatic is opened in report-schedule mode.
            dlg.AutomaticScheduleType = ClockSetup.FormAutomatic.AutomaticScheduleTypes.ReportSchedule;
            dlg.ShowDialog();
		}

		/// <summary>
		/// After System Setup closes, the SMTP settings are read again and the email-alert item is
		/// re-enabled or disabled by the same rule as in EnableDisableUIFeatures.
		/// </summary>
		private void menuSetup_Click(object sender, System.EventArgs e)
		{
			SystemSetup syssetup = new SystemSetup();
			syssetup.ShowDialog();

            string sUserName = "";
            string sPassWord = "";
            int nPort = 0;
            string sSecureConnectionType = "";
            bool bIsHTML = false;
            bool bLocalhostAssumption = false;

            menuItemSetupEmailAlerts.Enabled = false;
            CyvaVik.Members.m_RemoteObject.GetSMTPConfiguration(ref sUserName, ref sPassWord, ref nPort, ref sSecureConnectionType, ref bIsHTML, ref bLocalhostAssumption);
            if ((sUserName.Length > 0) &&
                (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1) &&
                (CyvaVik.Members.m_StartupPacket.nKeyLevel != 1))
            {
                menuItemSetupEmailAlerts.Enabled = true;
            }

		}

		private void menuHelp_Click(object sender, System.EventArgs e)
		{
			// HelpEventArgs is passed as null; the handler ignores its arguments and always opens
			// topic 3.
			this.MainApp_HelpRequested(sender, null);
		}
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			try
			{
				About InforDlg = new About();
				InforDlg.ShowDialog();
			}
			catch( Exception ex)
			{
				WaspLogger.Log(WtLogLevel.err, "Error opening About screen: " + ex.Message);
			}
		}
		/// <summary>
		/// The flag is cleared so a manual check also reports when the version is already current;
		/// AutoCheckUpdates sets it back to true when done.
		/// </summary>
		private void menuCheckForUpdates_Click(object sender, System.EventArgs e)
		{
            CyvaVik.Members.DoNotMsgIfAlreadyCurrentVersion = false;
            BackgroundWorker thr = new BackgroundWorker();
            thr.DoWork += new DoWorkEventHandler(thr_DoWork);
            thr.RunWorkerAsync();
		}
		#endregion

		#region "Menu Events"
		private void MainApp_HelpRequested(Object sender, HelpEventArgs hlpevent)
		{
			WaspHelp.ShowHelpTopic(3);
		}
		#endregion

		#region "Tool Strip Events"
		/// <summary>
		/// Employees open only when SetEmployeeButtonStatus returns an empty string; otherwise its
		/// message says which group or department is missing.
		/// </summary>
		private void toolEmployees_Click(object sender, EventArgs e)
		{
			string status = this.SetEmployeeButtonStatus();
			if(status.Length > 0)
			{
				MessageBox.Show(status);
				return;
			}

			ListEmployees mt = new ListEmployees();
			mt.CallerForm = ListEmployees.CalledFrom.Employees;
			mt.ShowDialog();
		}

		private void toolGroups_Click(object sender, EventArgs e)
		{
			ListGroups mt = new ListGroups();
			mt.ShowDialog();
		}
		private void toolTimecards_Click(object sender, EventArgs e)
		{
			// Look for Employee Name
			ListEmployees mt = new ListEmployees();
			// The same employee list serves Timecards; CallerForm tells it which flow it was
			// opened from.
			mt.CallerForm = ListEmployees.CalledFrom.Timecards;
			mt.ShowDialog();
		}
		private void toolClocks_Click(object sender, EventArgs e)
		{
			FormClockSetup NewClock = new FormClockSetup();
            // The clock setup form is told of the partner edition only when IsESI is set.
            if (CyvaVik.Members.IsESI)
                NewClock.SupportsESI = true;
			NewClock.ShowDialog();
		}
		private void toolReports_Click(object sender, EventArgs e)
		{
			// List Report Options
			FormViewReports reports = new FormViewReports();
			reports.ShowDialog();
		}

		private void menuItemRestore_Click(object sender, System.EventArgs e)
		{
			// Opens BackupDlg in restore mode, the same as menuItemDatabaseRestore_Click.
			BackupDlg RestoreMe = new BackupDlg(BackupDlg.DialogType.Restore);
			RestoreMe.ShowDialog();
		}

		private void menuImportExport_Click(object sender, System.EventArgs e)
		{
			// The import wizard is opened modally; nothing here runs after it closes.
			ImportExportWizard RestoreMe = new ImportExportWizard();
			RestoreMe.ShowDialog();
		}
		#endregion
        #endregion

        //Clock Ticks event handlers
        #region Clock Ticks Event Handlers

        void InitializeClock()
        {
            // Takes the server time once and starts the 1000 ms timer; after this the displayed
            // time is kept mostly by counting ticks rather than asking the server every second.
            CyvaVik.Members.m_ServerTime = CyvaVik.Members.GetServerTime();
            CyvaVik.Members.m_LastLocalTime = DateTime.Now;
            ClockTimer.Start();
        }


        void ClockTimer_Tick(object sender, System.EventArgs e)
        {
            UpdateClock();
        }

        /// <summary>
        /// Each tick adds one second to m_ServerTime, except on resync or heartbeat ticks. When it
        /// gets more than a minute past m_LastLocalTime it is fetched from the server again, so
        /// once both hold server time a resync happens about every 61 ticks. Every five minutes of
        /// server time a heartbeat runs while logged in.
        /// </summary>
        void UpdateClock()
        {
            if (CyvaVik.Members.m_ServerTime > CyvaVik.Members.m_LastLocalTime.AddMinutes(1.0))
            {
                CyvaVik.Members.m_ServerTime = CyvaVik.Members.GetServerTime();
                CyvaVik.Members.m_LastLocalTime = CyvaVik.Members.GetServerTime();
            }
            else
            {
                // Heartbeat tick: UserTouch is sent with the logged-in employee key and first
                // local address, and m_HeartbeatTime becomes the server's time. This tick does not
                // add a second.
                if ((CyvaVik.Members.m_ServerTime > CyvaVik.Members.m_HeartbeatTime.AddMinutes(5.0)) && m_bLoggedIn)
                {
                    if (CyvaVik.Members.m_RemoteObject != null)
                    {
                        string strIP = Dns.GetHostEntry("").AddressList[0].ToString();
                        if (strIP.Length > 0)
                        {
                            CyvaVik.Members.m_RemoteObject.UserTouch(CyvaVik.Members.m_LoggedInEmployee.EmpKey, strIP);
                        }
                    }
                    CyvaVik.Members.m_HeartbeatTime = CyvaVik.Members.GetServerTime();
                }
                else
                {
                    CyvaVik.Members.m_ServerTime = CyvaVik.Members.m_ServerTime.AddSeconds(1.0);
                }
            }
            // Local Computer
            string strLocalPrefix = "Local Time: ";
            // Only hours and minutes of the offset are compared; zero drops the "Local Time: "
            // prefix and below blanks the server line, so one clock is shown.
            if ((m_tsServerBiasOffset.Hours * 60 + m_tsServerBiasOffset.Minutes) == 0)
                strLocalPrefix = "";

            // DST flags are from the last UpdateTimeZones call and pick the daylight or standard
            // zone name shown.
            if (m_bLocalIsDST)
            {
                tbTime.Text = strLocalPrefix
                + CyvaVik.Members.m_ServerTime.Subtract(m_tsServerBiasOffset).ToLongDateString() + " "
                + CyvaVik.Members.m_ServerTime.Subtract(m_tsServerBiasOffset).ToLongTimeString() + " "
                + m_LocalTimeZone.DaylightName;
            }
            else
            {
                tbTime.Text = strLocalPrefix
                    + CyvaVik.Members.m_ServerTime.Subtract(m_tsServerBiasOffset).ToLongDateString() + " "
                    + CyvaVik.Members.m_ServerTime.Subtract(m_tsServerBiasOffset).ToLongTimeString() + " "
                    + m_LocalTimeZone.StandardName;
            }

            // Network Time if different from local
            if ((m_tsServerBiasOffset.Hours * 60 + m_tsServerBiasOffset.Minutes) != 0)
            {
                if (m_bServerIsDST)
                {
                    tbServerTime.Text = "Server Time: " +
                        CyvaVik.Members.m_ServerTime.ToLongDateString() + " "
                        + CyvaVik.Members.m_ServerTime.ToLongTimeString() + " "
                        + m_ServerTimeZone.DaylightName;
                }
                else
                {
                    tbServerTime.Text = "Server Time: " +
                        CyvaVik.Members.m_ServerTime.ToLongDateString() + " "
                        + CyvaVik.Members.m_ServerTime.ToLongTimeString() + " "
                        + m_ServerTimeZone.StandardName;
                }
            }
            else
            {
                tbServerTime.Text = "";
            }
        }

        /// <summary>
        /// Runs on a background thread. The license code is 3, or 9 when IsESI is set. Result 0
        /// means current, 1 newer, 2 newer and required, and any other value means the check
        /// failed. The url is passed by reference, so CheckForUpdateByVersion may replace it, and
        /// IsESI overrides it afterwards.
        /// </summary>
        void AutoCheckUpdates()
        {
            try
            {
                int nLicense = 3;
                String url = "http://updates.example/auto_updates";
                if (CyvaVik.Members.IsESI)
                    nLicense = 9;
                int nResult = WebUpdates.CheckForUpdateByVersion(nLicense, 0, "EN", CyvaVik.Members.m_sAppVersion, ref url);
                int msg;
                CheckVersionMsg CVmsg = new CheckVersionMsg();
                if (CyvaVik.Members.IsESI)
                    url = "http://partner-updates.example/auto/timeline";
                switch (nResult)
                {
                    // Same Version
                    case (0):
                        {
                            if (CyvaVik.Members.DoNotMsgIfAlreadyCurrentVersion)
                                return;
                            msg = WM_CHECKVERSION_EQUAL;
                            // Posts WM_CHECKVERSION_EQUAL to the process's main window, so the
                            // message box is shown from that window's WndProc on the UI thread,
                            // not from this worker thread.
                            WaspIniFile.PostMessage(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, msg, 0, 0);
                            break;
                        }
                    // Newer Version - Critical
                    case (2):
                        {
                            CVmsg.MessageToDisplay = WtLanguageStrings.NEWER_VERSION_READY_MANDATORY;
                            CVmsg.MessageSeverity = CheckVersionMsg.MessageSeverityLevel.CRITICAL;
                            CVmsg.DownloadLink = url;
                            CVmsg.ShowDialog();
                            break;
                        }
                    // Newer Version
                    case (1):
                        {
                            CVmsg.MessageToDisplay = WtLanguageStrings.NEWER_VERSION_READY;
                            CVmsg.MessageSeverity = CheckVersionMsg.MessageSeverityLevel.WARNING;
                            CVmsg.DownloadLink = url;
                            CVmsg.ShowDialog();
                            break;
                        }
                    default:
                        {
                            CVmsg.MessageToDisplay = WtLanguageStrings.CANNOT_CONNECT_TO_XML;
                            CVmsg.MessageSeverity = CheckVersionMsg.MessageSeverityLevel.CRITICAL;
                            CVmsg.DownloadLink = url;
                            CVmsg.ShowDialog();
                            break;
                        }
                }
                // Set back to true so a later automatic check is silent again when nothing is new.
                CyvaVik.Members.DoNotMsgIfAlreadyCurrentVersion = true;
            }
            catch (Exception err)
            {
                // Errors are only logged, so a failed update check never stops the application.
                WaspLogger.Log(WtLogLevel.err, err.Message);
            }
        }

        /// <summary>
        /// Shows the up-to-date message when WM_CHECKVERSION_EQUAL arrives; every message, this one
        /// included, still goes on to base.WndProc for normal processing.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_CHECKVERSION_EQUAL:
                    MessageBox.Show(WtLanguageStrings.ALREADY_HAS_LATEST, "Check For New Version", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
            }
            base.WndProc(ref m);
        }
        #endregion

        void miClearGridSettings_Select(object sender, System.EventArgs e)
        {
            WtSqlDelete Delete = new WtSqlDelete();
            Delete.SetTableName("ui_settings");
            // The delete on ui_settings runs without any where criteria, unlike the one in
            // FirstTimeTotals.
            Delete.ExecuteSql();
        }
    }
}
