using System;
using System.Globalization;

using Pelmevia.Utility;
using QBSDKILib;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// The one connection of the program to QuickBooks: Open connects and begins a session on the
	/// company file, Close ends it. The list classes (WtQbEmployee, WtQbWagePayrollItem,
	/// WtQbTimeTracking) send their requests through the open session. A refusal of QuickBooks is
	/// raised as a WtQbException carrying QuickBooks' status code.
	/// </summary>
	public static class WtQbConnection
	{
		/// <summary>A request was made with no connection open.</summary>
		internal const int ERR_NOT_OPEN = 1;
		/// <summary>QuickBooks does not answer the SDK version MinVersion asks for.</summary>
		internal const int ERR_VERSION = 2;

		private static WaspLoggerDelegate m_Logger = null;
		private static QBSessionManager m_Session = null;
		private static string m_sFileName = "";
		private static bool m_bAutoLogin = false;
		private static string m_sCountry = "US";
		private static float m_fMinVersion = 0;

		public static void SetLogger(WaspLoggerDelegate logger)
		{
			m_Logger = logger;
		}

		/// <summary>
		/// The company file to open; "" opens the one open in QuickBooks.
		/// </summary>
		public static string FileName
		{
			get { return m_sFileName; }
			set { m_sFileName = value; }
		}

		/// <summary>
		/// Connect without asking the user to log in (QuickBooks' unattended mode).
		/// </summary>
		public static bool AutoLogin
		{
			get { return m_bAutoLogin; }
			set { m_bAutoLogin = value; }
		}

		/// <summary>
		/// The QuickBooks edition the requests are for ("US", "CA", "UK").
		/// </summary>
		public static string Country
		{
			get { return m_sCountry; }
			set { m_sCountry = value; }
		}

		/// <summary>
		/// The lowest SDK (qbXML) version the requests need; Open fails when QuickBooks answers no
		/// version this high.
		/// </summary>
		public static float MinVersion
		{
			get { return m_fMinVersion; }
			set { m_fMinVersion = value; }
		}

		public static void Open(string sAppId, string sAppName)
		{
			QBSessionManager session = new QBSessionManager();

			try
			{
				Log(WtLogLevel.Debug, "QuickBooks: opening \"" + m_sFileName + "\" for " + sAppName + (m_bAutoLogin ? " (auto login)" : ""));
				session.OpenConnection(sAppId, sAppName);
				session.BeginSession(m_sFileName);
			}
			catch (QBException ex)
			{
				session.CloseConnection();
				throw Failed(ex);
			}

			float fHighest = 0;
			foreach (string sVersion in session.QBXMLVersionsForSession)
				fHighest = Math.Max(fHighest, float.Parse(sVersion, CultureInfo.InvariantCulture));

			if (fHighest < m_fMinVersion)
			{
				session.EndSession();
				session.CloseConnection();
				throw new WtQbException(ERR_VERSION, "QuickBooks supports SDK version " + fHighest.ToString(CultureInfo.InvariantCulture) +
					"; version " + m_fMinVersion.ToString(CultureInfo.InvariantCulture) + " is needed.");
			}

			m_Session = session;
			Log(WtLogLevel.Debug, "QuickBooks: connection opened");
		}

		/// <summary>
		/// Ends the session; does nothing when none is open.
		/// </summary>
		public static void Close()
		{
			if (m_Session == null)
				return;

			m_Session.EndSession();
			m_Session.CloseConnection();
			m_Session = null;
			Log(WtLogLevel.Debug, "QuickBooks: connection closed");
		}

		/// <summary>
		/// The open session, for the requests of the list classes.
		/// </summary>
		internal static QBSessionManager Session
		{
			get
			{
				if (m_Session == null)
					throw new WtQbException(ERR_NOT_OPEN, "The QuickBooks connection is not open.");
				return m_Session;
			}
		}

		/// <summary>
		/// Logs QuickBooks' refusal and turns it into the exception the callers catch.
		/// </summary>
		internal static WtQbException Failed(QBException ex)
		{
			Log(WtLogLevel.error, "QuickBooks error " + ex.StatusCode + ": " + ex.Message);
			return new WtQbException(ex.StatusCode, ex.Message, ex);
		}

		internal static void Log(WtLogLevel level, string sMsg)
		{
			if (m_Logger != null)
				m_Logger(level, sMsg);
		}
	}
}
