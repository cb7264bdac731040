/*
 * Hosts a Windows service that, depending on the first command-line argument handled in Main, can
 * instead run from a console, install or uninstall itself, or store a setting. OnStart reads
 * registry settings, pauses for a configured number of seconds, and initializes mail and the
 * database. It then hands worker threads (the schedule loop, email queue, listener, clock
 * communications, totals and scheduler) to a thread supervisor. The Run thread registers a .NET
 * Remoting TCP channel exposing this class as a singleton, then calls ProcessSchedules about once
 * a minute until m_bRun is cleared, which OnStop does. Both global exception handlers log the
 * error, copy it to the clipboard and show it, and end the process when ExitOnError is set.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using System.ComponentModel;                        // Container
using System.Diagnostics;                           // Process.GetCurrentProcess
using System.Collections;                           // Queue, ArrayList, Hashtable
using System.Configuration.Install;                 // TransactedInstaller
using System.Reflection;                            // Assembly.GetExecutingAssembly
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data;                                  // For all Database Functions...
using System.Data.SqlClient;
using System.Data.OleDb;

using Pelmevia.Utility;
using Pelmevia.Generated;
using CyvaVik;
using System.IO.Ports;




namespace PelriNex
{
	public partial class PelriNex : System.ServiceProcess.ServiceBase, CyvaVik.CyvaVikRemoteInterface, CyvaVik.CyvaVikDataInterface
	{
		private const string VERSION         = "Wasp Time Server 7.0.3";
		private  const string VERSION_NUM    = "7.0.3";
		private  const string DB_VERSION_NUM = "7.0";  
		 const string REGISTRY_KEY     = "Software\\Wasp Technologies\\WaspTime5\\";  
		 const string REGISTRY_KEY_O   = "Software\\Wasp Technologies\\WaspTime5\\Options\\";
		private  const int   WASP_CLOCK_TCP_PORT = 1001;

		/// <summary>
		/// Starting port only; Run replaces it with the "Service Port" registry value, and writes
		/// 10002 back to the registry when that value reads as 0 (the default used when it is
		/// absent).
		/// </summary>
		private int m_nPort = 10002;
		/// <summary>
		/// Seconds to pause, read from the "Wait" registry value twice: once in OnStart before the
		/// database is touched, and again in Run before the channel opens. With the default of 10,
		/// a start waits about 10 s in OnStart and another 10 s on the Run thread.
		/// </summary>
		private int m_nWait = 10;
		/// <summary>
		/// Shared between the OnStart thread, OnStop and the Run thread; Run's schedule loop
		/// continues only while this is true.
		/// </summary>
		private bool m_bRun = true;
        /// <summary>
        /// Holds the result of InitializeMailSender; when false, the email thread is not started
        /// and schedule types 4 and 5 are never queued.
        /// </summary>
        private bool m_bMailInitializedOK = false;
		/// <summary>
		/// Emptied each time Run gets past channel registration, before its schedule loop starts.
		/// </summary>
		private Hashtable m_htLoggedInUsers = new Hashtable();

		/// <summary>
		/// Queue.Synchronized makes each single Enqueue or Dequeue call safe across the worker
		/// threads, but a Count check followed by Dequeue still needs a lock on SyncRoot to be
		/// atomic.
		/// </summary>
		Queue m_queue = Queue.Synchronized( new Queue() );
        Queue m_queueEmails = Queue.Synchronized( new Queue() );

		// Needed by the remoting infrastructure
		private System.Runtime.Remoting.Channels.Tcp.TcpChannel m_TcpChan;

		/// <summary>
		/// Owns designer components and is disposed in Dispose; created in InitializeComponent.
		/// </summary>
		private System.ComponentModel.Container components = null;

		const string READ_INTERVAL    = "WaspTime Service Read Interval";
		const string START_ON_REBOOT  = "WaspTime Service Start On Reboot";

		private bool m_bdirty = false;

		/// <summary>
		/// Used by Main for both service and console runs, and also by the remoting infrastructure:
		/// RegisterWellKnownServiceType with Singleton creates its own instance through this
		/// constructor on the first remote call, so that instance never runs OnStart and does not
		/// share the instance fields set up here.
		/// </summary>
		public PelriNex()
		{
			Log( WtLogLevel.Trace, "* PelriNex Constructor *" );
			InitializeComponent();
		}

		/// <summary>
		/// Runs the same startup as the service, then blocks on a modal message box so the worker
		/// threads keep running. After OK is clicked, OnStop clears m_bRun, the thread sleeps 2 s
		/// to let workers notice, and the process is killed so it ends even if threads are still
		/// busy.
		/// </summary>
		public void StartFromConsole( string[] args )
		{
			Log( WtLogLevel.Comm, "Start From Console" );

			OnStart( args );

			System.Diagnostics.DebugConsole.Instance.Init( false, true );

			// when invoked from Console, just wait until OK button is clicked
			System.Windows.Forms.MessageBox.Show( "WaspTimeServer is not running as a service. Press OK to Quit." );

			Log( WtLogLevel.Comm, "Ending Run From Console" );
			
			OnStop();
			Thread.Sleep( 2000 );
			Process.GetCurrentProcess().Kill( );
		}

		/// <summary>
		/// TransactedInstaller runs MyInstaller with an /assemblypath argument pointing at this
		/// executable, so the service is registered against this file's location; if any installer
		/// fails, the whole transaction is rolled back. The empty Hashtable is the saved-state
		/// dictionary that Install fills.
		/// </summary>
		public static void InstallMyService()
		{
			Log( WtLogLevel.Trace, "InstallMyService" );	
			TransactedInstaller ti   = new TransactedInstaller();
			MyInstaller         mi   = new MyInstaller();
			ti.Installers.Add( mi );
			String path              = String.Format("/assemblypath={0}", System.Reflection.Assembly.GetExecutingAssembly().Location);
			String[] cmdline         = {path};
			InstallContext ctx       = new InstallContext("", cmdline);
			ti.Context               = ctx;
			ti.Install( new System.Collections.Hashtable() );
		}

		/// <summary>
		/// Mirrors InstallMyService with the same /assemblypath context, but passes null saved
		/// state to Uninstall.
		/// </summary>
		public static void UninstallMyService()
		{
			Log( WtLogLevel.Trace, "IninstallMyService" );	
			TransactedInstaller ti   = new TransactedInstaller();
			MyInstaller         mi   = new MyInstaller();
			ti.Installers.Add( mi );
			String path              = String.Format("/assemblypath={0}", System.Reflection.Assembly.GetExecutingAssembly().Location);
			String[] cmdline         = {path};
			InstallContext ctx       = new InstallContext("", cmdline);
			ti.Context               = ctx;
			ti.Uninstall( null );
		}

		/// <summary>
		/// STAThread is needed because the message boxes and the Clipboard calls in the exception
		/// handlers require a single-threaded apartment.
		/// </summary>
		[ STAThread ]
		public static void Main( string[] args )
		{
            
            try
            {
                #region WaspTimeServer Loop

                // Setup the Logging functions...
                Pelmevia.Utility.WaspLogger.LogMachineInfo = false;
                // The log file sits next to the executable, and the level starts at Trace so every
                // startup step is recorded until the configured level replaces it after the key
                // check.
                Pelmevia.Utility.WaspLogger.LogFileName = Application.StartupPath + "\\WaspTimeServer.log";
                Pelmevia.Utility.WaspLogger.LogLevel = (int)WtLogLevel.Trace;
                Pelmevia.Utility.WaspLogger.LogThreadName = true;

                Log( WtLogLevel.Trace, "*****************");
                Log( WtLogLevel.Trace, "* Starting Main *");
                Log( WtLogLevel.Trace, "*****************");
                // Setup the Exception Handler
                try
                {
                    Log( WtLogLevel.Trace, "Setting up global exception handler...");
                    Application.ThreadException += new ThreadExceptionEventHandler( Application_ThreadException );
                    AppDomain currentDomain = AppDomain.CurrentDomain;
                    currentDomain.UnhandledException += new UnhandledExceptionEventHandler( MyHandler );
                }
                catch( Exception ex )
                {
                    Log( WtLogLevel.Error, "Error setting up global exception handler: " + ex.Message );
                }

                Thread.CurrentThread.Name = "Service...Main";

                Log( WtLogLevel.Trace, "Validating Key..." );

                Pelmevia.Utility.WaspRegistry.BaseProductKey = REGISTRY_KEY;
                // When the key check fails, Main returns before any argument is read, so install,
                // uninstall and console mode all require a valid key as well.
                if ( !WtBcKey.ValidateKey( 8 ) )
                {
                    Log( WtLogLevel.Error, "Invalid license key" );
                    MessageBox.Show( "Invalid license key", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    return;
                }

                bool bEndProcess = false;

                Pelmevia.Utility.WaspLogger.LogLevel      = (int)WaspMembers.LogLevel;
                // Thread names are written to the log only at Trace level.
                Pelmevia.Utility.WaspLogger.LogThreadName = ( Pelmevia.Utility.WaspLogger.LogLevel == (int)( WtLogLevel.Trace ) ? ( true ) : ( false ) );
                // LogSize is in megabytes; for example, a registry value of 3 gives 3 × 1048576 =
                // 3145728 bytes, and the default of 1 gives 1 MiB.
                Pelmevia.Utility.WaspLogger.LogFileSize = 1048576 * ( Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt( "Options", "LogSize", 1 ) );

                if ( args.Length > 0 )
                {
                    Log( WtLogLevel.Trace, "Argument:" + args[ 0 ].ToString() );
                    // Only args[0] selects the mode, lower-cased and trimmed, so "/C" and "-c"
                    // both match. A non-numeric value after /p or /w makes int.Parse throw, which
                    // the outer catch logs and rethrows.
                    switch ( (String)args[ 0 ].ToLower().Trim() )
                    {
                        case "-c":  // Run as Console
                        case "/c":
                            PelriNex clsService = new PelriNex();
                            clsService.StartFromConsole( args );
                            bEndProcess = true;
                            break;
                        
                        case "-i":
                        case "/i":  // Install
                            InstallMyService();
                            bEndProcess = true;
                            break;

                        case "-u":
                        case "/u":  // Uninstall
                            UninstallMyService();
                            bEndProcess = true;
                            break;

                        case "-p":
                        case "/p":  // Set Server Port
                            // The value is stored only when exactly two arguments are given;
                            // otherwise the usage hint is logged and printed and nothing is
                            // written.
                            if ( args.Length == 2 )
                                Pelmevia.Utility.WaspRegistry.SetRegistryValue( REGISTRY_KEY_O, "Time Server Port", int.Parse( args[ 1 ] ) );
                            else
                            {
                                Log( WtLogLevel.Trace, "Argument 2 Missing : WaspTimeServer /p <port>");
                                Console.WriteLine( "Argument 2 Missing: WaspTimeServer /p <port>" );
                            }
                            bEndProcess = true;
                            break;

                        case "-w":
                        case "/w":  // Wait Time in Seconds
                            if ( args.Length == 2 )
                                Pelmevia.Utility.WaspRegistry.SetRegistryValue( REGISTRY_KEY_O, "Wait", int.Parse( args[ 1 ] ) );
                            else
                            {
                                Log( WtLogLevel.Trace, "Argument 2 Missing : WaspTimeServer /w <Wait Time in Seconds>");
                                Console.WriteLine( "Argument 2 Missing: WaspTimeServer /w <Wait Time in Seconds>" );
                            }
                            bEndProcess = true;
                            break;

                        case "/help":  // Show usage
                        case "-help":
                        case "/?":
                        case "-?":
                            Console.WriteLine( "Usage:\n" +
                                "WaspTimeServer /i  // Installs as service\n" +
                                "WaspTimeServer /u // Uninstalls Service\n" +
                                "WaspLicMgr /c // Run as application\n" +
                                "WaspTimeServer /p  // Sets password for signing apps" );
                            bEndProcess = true;
                            break;

                        // An unknown argument leaves bEndProcess false, so after logging it the
                        // process still goes on to start as a service.
                        default:
                            Log( WtLogLevel.Error, "Unknown Service Argument:" + args[ 0 ].ToString() );
                            break;
                    }
                }

                // Reached with no arguments or an unknown one; ServiceBase.Run hands control to
                // the service control manager and blocks until the service stops.
                if ( !bEndProcess )
                {
                    Log( WtLogLevel.Comm, "Creating Service Base" );

                    ServiceBase[] ServicesToRun = new ServiceBase[] { new PelriNex() };

                    Log( WtLogLevel.Comm, "From Main Starting Run()" );
                    Run( ServicesToRun );
                }

                #endregion
            }
            catch( Exception ex )
            {
                // Logs the message and stack trace before rethrowing, so the failure is recorded
                // in the log file.
                Log( WtLogLevel.Fatal, "Fatal error in main: " + ex.Message + " - " + ex.StackTrace );

                throw ex;
            }
        }

		private void InitializeComponent()
		{
			Log( WtLogLevel.Trace, "* PelriNex InitializeComponent *" );
			this.components = new System.ComponentModel.Container();
			ServiceName             = "PelriNex";
		}

		/// <summary>
		/// The components container is disposed only on an explicit Dispose call, not from a
		/// finalizer, before the base class cleans up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// The whole body is wrapped in one try, and exceptions are only logged, never rethrown.
		/// Because OnStart returns normally, the service control manager reports the service as
		/// started even when a step inside has failed.
		/// </summary>
		protected override void OnStart( string[] args )
		{
            try
            {
                Log( WtLogLevel.Comm, "********************************" );
                Log( WtLogLevel.Comm, "* Inside OnStart Method        *" );
                Log( WtLogLevel.Comm, "********************************" );
                Log(WtLogLevel.Comm, VERSION );

                #region Setup Registry

                WaspRegistry.BaseProductKey = REGISTRY_KEY;
                WaspRegistry.BaseKey = "Software\\Wasp Technologies\\";

                SetServerProperties( GetServerProperties() );
                #endregion
                #region Setup Server Pause

                // Reads the same "Wait" value that Run reads again later, with a default of 10
                // seconds.
                m_nWait = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt( REGISTRY_KEY_O, "Wait", 10 );

                try
                {
                    Log( WtLogLevel.Comm, "Pre Database Sleeping: " + m_nWait.ToString() );

                    // Counts down one second at a time; for example, m_nWait = 3 sleeps three
                    // times, and 0 or a negative value skips the pause.
                    for ( int i = m_nWait; i-- > 0; )
                        Thread.Sleep( 1000 );

                    Log( WtLogLevel.Comm, "Pre DB Awake" );
                }
                catch ( NullReferenceException nEx )
                {
                    Log( WtLogLevel.Error, "Error In Run Method: Pre DB Wait" );
                    Log( WtLogLevel.Error, nEx.ToString() );
                }
                catch ( Exception ex )
                {
                    Log( WtLogLevel.Error, "Error In Run Method: Pre DB Wait" );
                    Log( WtLogLevel.Error, ex.ToString() );
                }

                #endregion

                Log( WtLogLevel.Trace, "InitializeMailSender" );
                // A mail failure does not stop startup; it only disables the email thread and the
                // mail-dependent schedule types.
                m_bMailInitializedOK = InitializeMailSender();

                // Every worker thread depends on the database, so none of them are started unless
                // it initializes.
                if ( InitializeDatabase() )
                {
                    // the "<All Clocks>" row that the clock setup's schedules for every clock name
                    GetClock_0();

                    #region Setup Threads

                    m_ServiceThreadSupervisor = new WtThreadPool();

                    Log( WtLogLevel.Trace, "Get Supervisor Pooling Registry" ); 
                    // Default supervisor interval of 60000 ms when the registry value is absent.
                    m_ServiceThreadSupervisor.PoolingInterval = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt( REGISTRY_KEY_O, "Supervisor Pooling", 60000 );

                    #region Add the thread: Service Run Checks
                    // Reset to true before the Run thread starts so its loop begins even if an
                    // earlier stop had cleared the flag.
                    m_bRun = true;
                    Log( WtLogLevel.Trace, "Add the thread: Service...Run" );
                    m_ServiceThreadSupervisor.StartNewThread( "Service...Run", new ThreadStart( Run ) );
                    #endregion

                    #region Add the thread: Email Processor
                    if ( m_bMailInitializedOK )
                    {
                        Log( WtLogLevel.Trace, "Add the thread: Email Processor" ); 
                        m_ServiceThreadSupervisor.StartNewThread( "Email Processor", new ThreadStart( RunEmailQueue ) );
                    }
                    #endregion
                    #region Add the thread: WaspTime Listen Thread
                    Log( WtLogLevel.Trace, "Add the thread: WaspTimeListen" ); 
                    // This thread is started without a name, unlike the others.
                    m_ServiceThreadSupervisor.StartNewThread( new ThreadStart( WaspTimeListenThread ) );
                    #endregion
                    #region Add the thread: ClockCom Run
                    // The ClockComm instance must exist before its Run method is given to the
                    // supervisor; clearSuperlog also uses it through clsClockComm.
                    clsClockComm = new ClockComm();
                    Log( WtLogLevel.Trace, "Add the thread: ClockComm" );
                    m_ServiceThreadSupervisor.StartNewThread( "ClockCom...Run", new ThreadStart( clsClockComm.Run ) );
                    clsClockComm.m_bRunning = true;
                    #endregion
                    #region Add the thread: Calc Job Task Totals 
                    Log( WtLogLevel.Trace, "Start the thread: Calc Job Task Totals" ); 
                    m_ServiceThreadSupervisor.StartNewThread( "Calc Job/Task Totals", new ThreadStart( CalculateTotals ) );
                    #endregion
                    #region Add the thread: Service Scheduler
                    Log( WtLogLevel.Trace, "Start the thread: Service Scheduler" ); 
                    m_ServiceThreadSupervisor.StartNewThread("Service...Scheduler", new ThreadStart(RunSchedule));
                    #endregion

                    #endregion
                }
                else
                {
                    m_bRun = false;
                    Log( WtLogLevel.Error, "***********************************************************" );
                    Log( WtLogLevel.Error, "* Application terminating:  Unable to Initialize database *" ) ;
                    Log( WtLogLevel.Error, "***********************************************************" );
                    // The process is ended directly here instead of returning from OnStart.
                    Process.GetCurrentProcess().Kill();
                }
            }
            catch ( Exception e )
            {
                Log( WtLogLevel.Error, "Error in OnStart: " + e.Message );
            }
        }

		/// <summary>
		/// Only clears the flag; worker threads see it on their next check, and Run may still be
		/// inside its 60 s sleep when this returns.
		/// </summary>
		protected override void OnStop()
		{
            try
            {
                Log( WtLogLevel.Comm, "********************************" );
                Log( WtLogLevel.Comm, "* Inside OnStop Method         *" );
                Log( WtLogLevel.Comm, "********************************" );
                m_bRun = false;
            }
            catch ( Exception e )
            {
                MessageBox.Show(e.ToString());
            }
		}

		/// <summary>
		/// Runs on the supervised "Service...Run" thread. It picks the host address and port, waits
		/// m_nWait seconds, then opens the remoting channel and fetches the startup packet. Any
		/// failure there ends the process. Otherwise it marks all schedules active and loops over
		/// ProcessSchedules until m_bRun is false.
		/// </summary>
		void Run()
		{
			Log( WtLogLevel.Comm, "Inside Run Method " + Thread.CurrentThread.Name );

            string strDebug = "Thread Name: " + Thread.CurrentThread.Name + "\r\nThread Apartment State: " + Thread.CurrentThread.GetApartmentState().ToString() + "\r\nThread State: " + Thread.CurrentThread.ThreadState.ToString();
            Log( WtLogLevel.Comm, strDebug );

            System.Net.IPAddress ipAddress = GetHostIp();

            // A value of 0 means the setting is absent or unset, and 10002 is then stored so later
            // reads find it.
            m_nPort = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt( REGISTRY_KEY_O, "Service Port", 0 );
            if ( m_nPort == 0 )
            {
                Pelmevia.Utility.WaspRegistry.SetRegistryValue( REGISTRY_KEY_O, "Service Port", 10002 );
                m_nPort = 10002;
            }

            m_nWait = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt( REGISTRY_KEY_O, "Wait", 10 );
            Log( WtLogLevel.Comm, "Host Name    = " + System.Net.Dns.GetHostName() );
            Log( WtLogLevel.Comm, "IP Address   = " + ipAddress.ToString() );
            Log( WtLogLevel.Comm, "Port         = " + m_nPort );
            Log( WtLogLevel.Comm, "Wait Before Starting (Seconds) = " + m_nWait );

            try
            {
                Log( WtLogLevel.Comm, "Sleeping: " + m_nWait );

                for ( int i = m_nWait; i-- > 0; )
                    Thread.Sleep( 1000 );

                Log( WtLogLevel.Comm, "Awake Now " );
            }
            catch ( NullReferenceException nEx )
            {
                Log( WtLogLevel.Error, "Error In Run Method: Wait" );
                Log( WtLogLevel.Error, nEx.ToString() );
            }
            catch ( Exception ex )
            {
                Log( WtLogLevel.Error, "Error In Run Method: Wait" );
                Log( WtLogLevel.Error, ex.ToString() );
            }

            try
            {
                // If the port cannot be bound, for example because another process holds it, the
                // constructor throws and the catch below ends the process.
                m_TcpChan = new System.Runtime.Remoting.Channels.Tcp.TcpChannel( m_nPort );
                System.Runtime.Remoting.Channels.ChannelServices.RegisterChannel( m_TcpChan );
                System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType( typeof( PelriNex ), "CyvaVikRemote", System.Runtime.Remoting.WellKnownObjectMode.Singleton );

                System.Runtime.Remoting.Channels.ChannelDataStore channelData = (System.Runtime.Remoting.Channels.ChannelDataStore)m_TcpChan.ChannelData;
                CyvaVik.Members.m_RemoteObject = (CyvaVikRemoteInterface)Activator.GetObject( typeof( CyvaVikRemoteInterface ), String.Format( "{0}/CyvaVikRemote", channelData.ChannelUris[ 0 ] ) );
                CyvaVik.Members.m_StartupPacket = (StartupPacket)CyvaVik.Members.m_RemoteObject.GetStartupPacket();
            }
            catch ( Exception e )
            {
                Log( WtLogLevel.Error, "Failed to start service on port: " + m_nPort );
                Log( WtLogLevel.Error, "Terminating Application - Port may already be in use!" );
                Log( WtLogLevel.Error, e.ToString() );
                Log( WtLogLevel.Error, e.StackTrace.ToString() );
                Process.GetCurrentProcess().Kill();
                m_bRun = false;
                return;
            }

            m_htLoggedInUsers.Clear();

            // At start, set all schedules to normal state
            SetDbScheduleStatus( 0, ScheduleState.Active );

            // Each pass is protected on its own, so a failed pass does not end the loop. The Sleep
            // sits inside the try after ProcessSchedules, so when an exception is thrown the sleep
            // is skipped and the next pass starts at once.
            while ( m_bRun )
            {
                try
                {
                    ProcessSchedules();
                    Thread.Sleep( 60000 );
                }
                catch ( System.Runtime.InteropServices.COMException ex )
                {
                    Log( WtLogLevel.Error, "Process Schedules Interop Exception: " + ex.ToString() );
                    Log( WtLogLevel.Error, ex.StackTrace );
                    Log( WtLogLevel.Error, ex.Source.ToString() );
                }
                catch ( Pelmevia.DataAccess.WtDbException dbEx )
                {
                    Log( WtLogLevel.Error, "Process Schedules Exception: " + ( (object)dbEx ).ToString() );
                }
                catch (SqlException dbEx)
                {
                    Log(WtLogLevel.Error, "Process Schedules SQL Exception: " + dbEx.ToString());
                }
                catch ( Exception ex )
                {
                    Log( WtLogLevel.Error, "Error In Run Method: " + ex.ToString() );
                    Log( WtLogLevel.Error, ex.StackTrace );
                    Log( WtLogLevel.Error, ex.Source.ToString() );
                }
            }

            Log( WtLogLevel.Comm, "Exiting Run Method" );
        }

		System.Net.IPAddress GetHostIp()
		{
            System.Net.IPAddress ipAddress = System.Net.Dns.GetHostEntry( "" ).AddressList[ 0 ];
            string sUseIP = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString( REGISTRY_KEY_O, "UseIP", "" );
            if ( sUseIP.Length > 0 )
            {
                for ( int i = 0; i < System.Net.Dns.GetHostEntry( "" ).AddressList.Length; i++ )
                {
                    string sIP = System.Net.Dns.GetHostEntry( "" ).AddressList[ i ].ToString();

                    if ( !string.IsNullOrEmpty( sIP ) )
                        if ( sIP.Length >= sUseIP.Length )
                        {
                            if ( sIP.Substring( 0, sUseIP.Length ) == sUseIP )
                                ipAddress = System.Net.Dns.GetHostEntry( "" ).AddressList[ i ];
                        
                        }
                }
            }
            return ipAddress;
		}

		/// <summary>
		/// Loads every schedule whose active field is 1 and queues each one whose type is allowed
		/// by the current settings. Any exception stops the whole pass and is logged with its
		/// message only.
		/// </summary>
		private void EnqueueTheSchedules()
		{
            try
            {
                WtSchedules sched = new WtSchedules();
                // Marks active as a key field, so the retrieval filters on Active = 1.
                sched.AddKeyField( "active" );
                sched.Active = 1;

                int loglvl = Pelmevia.Utility.WaspLogger.LogLevel;
                // Raises the log level to Error during retrieval, so lower-level messages from
                // that step are not written; the previous level is restored right after.
                Pelmevia.Utility.WaspLogger.LogLevel = (int)( WtLogLevel.Error );
                Pelmevia.Utility.WaspLogger.LogThreadName = true;

                WtSchedules[] scheds = sched.RetrieveArray();

                Pelmevia.Utility.WaspLogger.LogLevel = loglvl;
                Pelmevia.Utility.WaspLogger.LogThreadName = ( Pelmevia.Utility.WaspLogger.LogLevel == (int)( WtLogLevel.Trace ) ? ( true ) : ( false ) );

                foreach ( WtSchedules schedule in scheds )
                {
                    // Types 3 and 6 are always queued. Types 1 and 2 need clock polling enabled,
                    // and types 4 and 5 need both working mail and clock polling. Any other type
                    // is ignored.
                    switch ( schedule.Type )
                    {
                        case 3:
                            EnqueueTheSchedule( schedule );
                            break;
                        case 1:
                            {
                                if ( m_ServerProperties.bPollingClocks )
                                    EnqueueTheSchedule( schedule );
                            }
                            break;
                        case 2:
                            {
                                if ( m_ServerProperties.bPollingClocks )
                                    EnqueueTheSchedule( schedule );
                            }
                            break;
                        case 4:
                            if ( m_bMailInitializedOK && m_ServerProperties.bPollingClocks  )
                                EnqueueTheSchedule( schedule );
                            break;
                        case 5:
                            if ( m_bMailInitializedOK && m_ServerProperties.bPollingClocks )
                                EnqueueTheSchedule( schedule );
                            break;
                        case 6:
                            EnqueueTheSchedule( schedule );
                            break;
                    }
                }
            }
            catch ( Exception ex )
            {
                Pelmevia.Utility.WaspLogger.Log( WtLogLevel.Error, ex.Message );
            }
		}
        
        #region Member Properties

        /// <summary>
        /// Submits a ClearSuperlog request for one clock to the ClockComm input queue. It then
        /// polls ProcDone once a second, up to 60 times, so it returns after roughly 60 s at most
        /// whether or not the request finished, and reports no result.
        /// </summary>
        public void clearSuperlog(ClockInfo clockInfo)
        {
            ClockCommRequest ccr = new ClockCommRequest();
            try
            {
                int i = 0;

                ccr.inCommType = TranxType.ClearSuperlog;
                ccr.inSourceClock = clockInfo;
                ccr.inMachineName = System.Environment.MachineName;
                ccr.inSubmitTime = DateTime.Now.Ticks;

                // The input list is shared with the ClockComm thread, so the Add is done under a
                // lock on the list itself.
                lock(clsClockComm.ReqInQue)
                {
                    clsClockComm.ReqInQue.Add(ccr);
                }

                while (!clsClockComm.ProcDone(ref ccr) && i < 60)
                {
                    i++;
                    System.Threading.Thread.Sleep(1000);
                }
                
            }
            catch (Exception e)
            {
                Log( WtLogLevel.Error, e.ToString() );
            }
        }

        /// <summary>
        /// Static, so one setting applies to both global exception handlers.
        /// </summary>
        public static bool ExitOnError
        {
            get { return m_bExitOnError; }
            set { m_bExitOnError = value; }
        }

        /// <summary>
        /// Handles exceptions thrown on Windows Forms UI threads. Clipboard.SetDataObject with true
        /// keeps the text on the clipboard after the process exits, and the modal box blocks this
        /// thread until it is dismissed.
        /// </summary>
        private static void Application_ThreadException( object sender, ThreadExceptionEventArgs e )
        {
            Log( WtLogLevel.Error, "******** Unhandled Exception  (Application_ThreadException) ********" );
            Log( WtLogLevel.Error, e.Exception.Message );
            Log( WtLogLevel.Error, e.Exception.StackTrace );
            Clipboard.SetDataObject( e.Exception.ToString(), true );
            MessageBox.Show( e.Exception.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );

            if ( ExitOnError )
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Handles exceptions that nothing else caught on any thread of the AppDomain. Kill ends
        /// the process here when ExitOnError is set, after the error is logged, copied and shown.
        /// </summary>
        private static void MyHandler( object sender, UnhandledExceptionEventArgs args )
        {
            Exception e = (Exception)args.ExceptionObject;
            Log( WtLogLevel.Error, "******** Unhandled Exception (AppDomain_UnhandledException) ********" );
            Log( WtLogLevel.Error, e.Message );
            Log( WtLogLevel.Error, e.StackTrace );
            Clipboard.SetDataObject( e.ToString(), true );
            MessageBox.Show( e.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );

            if ( ExitOnError )
            {
                Process.GetCurrentProcess().Kill();
            }
        }

        #endregion
    }
}
