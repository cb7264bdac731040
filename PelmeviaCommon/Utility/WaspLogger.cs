using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Pelmevia.Utility
{
	/// <summary>
	/// The one logger type the code hands around (PunchDataRules.SetLogger, WtDbConnectionMgr.SetLogger,
	/// WtQbConnection.SetLogger); PelmeviaLoggerDelegate callers reach it through a using alias.
	/// </summary>
	public delegate void WaspLoggerDelegate(WtLogLevel level, string msg);

	/// <summary>
	/// Static file logger shared by the desktop program, the service and the business rules.
	/// Each line is "date time level [thread] | message". A line is written when its level band
	/// (see WtLogLevel) is not above the band of LogLevel. Once the file reaches LogFileSize it is
	/// moved to "name.old" (replacing an earlier one) and a new file begins. With LogMachineInfo
	/// set, the first line written to a file is preceded by a description of the machine.
	/// Logging never throws. The class is not static so that PelmeviaLogger, its other name,
	/// shares the same state.
	/// </summary>
	public class WaspLogger
	{
		public const int DEFAULT_LOG_FILE_SIZE = 1048576;

		static readonly object m_Lock = new object();
		static string m_sLogFileName = null;
		static int m_nLogLevel = (int)WtLogLevel.Info;
		static int m_nLogFileSize = DEFAULT_LOG_FILE_SIZE;
		static bool m_bLogThreadName = false;
		static bool m_bLogMachineInfo = false;
		static bool m_bMachineInfoWritten = false;

		protected WaspLogger()
		{
		}

		public static string LogFileName
		{
			get { return m_sLogFileName; }
			set
			{
				lock (m_Lock)
				{
					m_sLogFileName = value;
					m_bMachineInfoWritten = false;
				}
			}
		}

		/// <summary>Threshold, an (int)WtLogLevel.</summary>
		public static int LogLevel
		{
			get { return m_nLogLevel; }
			set { m_nLogLevel = value; }
		}

		/// <summary>Largest size in bytes the file reaches before it is rolled over; 0 or less: no limit.</summary>
		public static int LogFileSize
		{
			get { return m_nLogFileSize; }
			set { m_nLogFileSize = value; }
		}

		public static bool LogThreadName
		{
			get { return m_bLogThreadName; }
			set { m_bLogThreadName = value; }
		}

		public static bool LogMachineInfo
		{
			get { return m_bLogMachineInfo; }
			set
			{
				lock (m_Lock)
				{
					m_bLogMachineInfo = value;
					m_bMachineInfoWritten = false;
				}
			}
		}

		/// <summary>True when a line of this level passes the current LogLevel.</summary>
		static bool IsLogged(WtLogLevel level)
		{
			return Band((int)level) <= Band(m_nLogLevel);
		}

		public static void Log(WtLogLevel level, string msg)
		{
			try
			{
				if (!IsLogged(level))
				{
					return;
				}

				string sFile = m_sLogFileName;
				if (string.IsNullOrEmpty(sFile))
				{
					return;
				}

				string sLine = FormatLine(level, msg);

				lock (m_Lock)
				{
					StringBuilder sb = new StringBuilder();
					if (m_bLogMachineInfo && !m_bMachineInfoWritten)
					{
						AppendMachineInfo(sb);
						m_bMachineInfoWritten = true;
					}
					sb.Append(sLine);
					sb.Append(Environment.NewLine);

					string sText = sb.ToString();
					RollOver(sFile, Encoding.UTF8.GetByteCount(sText));
					File.AppendAllText(sFile, sText, Encoding.UTF8);
				}
			}
			catch (Exception)
			{
				// a log line that cannot be written is dropped
			}
		}

		static int Band(int level)
		{
			return level / 100;
		}

		static string FormatLine(WtLogLevel level, string msg)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"));
			sb.Append(" ");
			sb.Append(level.ToString().PadRight(11));
			if (m_bLogThreadName)
			{
				string sThread = Thread.CurrentThread.Name;
				if (string.IsNullOrEmpty(sThread))
				{
					sThread = Thread.CurrentThread.ManagedThreadId.ToString();
				}
				sb.Append(" [");
				sb.Append(sThread);
				sb.Append("]");
			}
			sb.Append(" | ");
			sb.Append(msg);
			return sb.ToString();
		}

		static void RollOver(string sFile, int nBytesToAdd)
		{
			if (m_nLogFileSize <= 0)
			{
				return;
			}

			FileInfo fi = new FileInfo(sFile);
			if (!fi.Exists || fi.Length == 0 || fi.Length + nBytesToAdd <= m_nLogFileSize)
			{
				return;
			}

			string sOld = sFile + ".old";
			if (File.Exists(sOld))
			{
				File.Delete(sOld);
			}
			File.Move(sFile, sOld);
		}

		static void AppendMachineInfo(StringBuilder sb)
		{
			string sStamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + "MACHINE".PadRight(11) + " | ";
			sb.Append(sStamp + "Machine name: " + Environment.MachineName + Environment.NewLine);
			sb.Append(sStamp + "User: " + Environment.UserDomainName + "\\" + Environment.UserName + Environment.NewLine);
			sb.Append(sStamp + "Operating system: " + Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)") + Environment.NewLine);
			sb.Append(sStamp + "Runtime: " + Environment.Version.ToString() + (Type.GetType("Mono.Runtime") != null ? " (Mono)" : "") + Environment.NewLine);
			sb.Append(sStamp + "Processors: " + Environment.ProcessorCount.ToString() + Environment.NewLine);
			sb.Append(sStamp + "Working set: " + Environment.WorkingSet.ToString() + " bytes" + Environment.NewLine);
			sb.Append(sStamp + "Current directory: " + Environment.CurrentDirectory + Environment.NewLine);
			sb.Append(sStamp + "Culture: " + System.Globalization.CultureInfo.CurrentCulture.Name + Environment.NewLine);
		}
	}

	/// <summary>The logger's other name; every member is WaspLogger's.</summary>
	public class PelmeviaLogger : WaspLogger
	{
		protected PelmeviaLogger()
		{
		}
	}
}
