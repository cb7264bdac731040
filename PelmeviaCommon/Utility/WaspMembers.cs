using System;
using System.Drawing;

namespace Pelmevia.Utility
{
	/// <summary>
	/// Settings shared by the parts of the program: the database connection (filled by the
	/// service from the registry and handed to the desktop program in the startup packet), the
	/// installed licence key text, the log level and the application icon. The class is not
	/// static so that PelmeviaMembers, its other name, shares the same state; reach WtDualObject
	/// without a qualifier with "using static Pelmevia.Utility.WaspMembers;".
	/// </summary>
	public class WaspMembers
	{
		/// <summary>Connect timeout (seconds) the service gives its connections.</summary>
		public const int SqlDatabaseTimeOut = 30;

		/// <summary>Command timeout (seconds) the service gives its commands.</summary>
		public const int SqlCommandTimeOut = 30;

		static string m_sDatabaseName = "CyvaVik";
		static string m_sServerName = string.Empty;
		static string m_sDatabaseLogin = string.Empty;
		static string m_sDatabasePassword = string.Empty;
		static string m_sIntegrated = "FALSE";
		static int m_nDbTimeout = SqlDatabaseTimeOut;
		static int m_nDbSqlCommandTimeout = SqlCommandTimeOut;
		static bool m_bAnsiWarning = false;
		static string m_sLicenseKey = string.Empty;
		static WtLogLevel m_LogLevel = WtLogLevel.Info;
		static Icon m_AppIcon = null;

		protected WaspMembers()
		{
		}

		public static string DatabaseName
		{
			get { return m_sDatabaseName; }
			set { m_sDatabaseName = value; }
		}

		/// <summary>The database name (same value as DatabaseName).</summary>
		public static string Database
		{
			get { return m_sDatabaseName; }
		}

		/// <summary>Database server ("host" or "host\instance").</summary>
		public static string ServerName
		{
			get { return m_sServerName; }
			set { m_sServerName = value; }
		}

		/// <summary>The database server (same value as ServerName).</summary>
		public static string DatabaseServer
		{
			get { return m_sServerName; }
		}

		public static string DatabaseLogin
		{
			get { return m_sDatabaseLogin; }
			set { m_sDatabaseLogin = value; }
		}

		/// <summary>Plain text; the registry holds it encrypted with WaspCrypt.</summary>
		public static string DatabasePassword
		{
			get { return m_sDatabasePassword; }
			set { m_sDatabasePassword = value; }
		}

		/// <summary>"TRUE" when the connection uses integrated security.</summary>
		public static string Integrated
		{
			get { return m_sIntegrated; }
			set { m_sIntegrated = value; }
		}

		/// <summary>Connect timeout in seconds.</summary>
		public static int DbTimeout
		{
			get { return m_nDbTimeout; }
			set { m_nDbTimeout = value; }
		}

		/// <summary>Command timeout in seconds.</summary>
		public static int DbSqlCommandTimout
		{
			get { return m_nDbSqlCommandTimeout; }
			set { m_nDbSqlCommandTimeout = value; }
		}

		public static bool AnsiWarning
		{
			get { return m_bAnsiWarning; }
			set { m_bAnsiWarning = value; }
		}

		/// <summary>The activated licence key text (dashes removed).</summary>
		public static string LicenseKey
		{
			get { return m_sLicenseKey; }
			set { m_sLicenseKey = value ?? string.Empty; }
		}

		/// <summary>The level the service logs at and hands to the desktop program.</summary>
		public static WtLogLevel LogLevel
		{
			get { return m_LogLevel; }
			set { m_LogLevel = value; }
		}

		public static Icon AppIcon
		{
			get { return m_AppIcon; }
			set { m_AppIcon = value; }
		}

		/// <summary>
		/// An id with its name, put straight into combo and list boxes (which show ToString(),
		/// the name) and cast back to read the id.
		/// </summary>
		public class WtDualObject
		{
			int m_nId;
			string m_sName = string.Empty;

			public int Id
			{
				get { return m_nId; }
				set { m_nId = value; }
			}

			public string Name
			{
				get { return m_sName; }
				set { m_sName = value; }
			}

			public override string ToString()
			{
				return m_sName ?? string.Empty;
			}
		}

		public class Constants
		{
			/// <summary>The form a note belongs to (notes.note_form_id).</summary>
			public enum WtFormNames
			{
				employee = 1
			}
		}
	}

	/// <summary>The settings holder's other name; every member is WaspMembers'.</summary>
	public class PelmeviaMembers : WaspMembers
	{
		protected PelmeviaMembers()
		{
		}
	}
}
