using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using CyvaVik;

namespace Pelmevia.Clocks
{
	/// <summary>
	/// Talks to the time clocks. The clocks here are the plain device of stubs/Clocks (see its
	/// README): the data root is the folder named by the environment variable PELMEVIA_CLOCKS_ROOT,
	/// a clock at address A is the folder &lt;root&gt;/A, its punch memory is punches.txt there (one
	/// punch a line: badge,yyyy/MM/dd HH:mm:ss,in-out[,job code]), its users users.txt (one user a
	/// line, the user id first), and what is sent to it is written beside them: the time set in
	/// time.txt, every other setting as a "Name=Value" line appended to settings.txt.
	/// A clock whose folder does not exist cannot be reached ("Connect to clock failed").
	/// </summary>
	public class WtClockMgr
	{
		public const string CLOCKS_ROOT_VARIABLE = "PELMEVIA_CLOCKS_ROOT";
		const string PUNCH_FILE = "punches.txt";
		const string USER_FILE = "users.txt";
		const string USER_BACKUP_FILE = "users.bak";
		const string TIME_FILE = "time.txt";
		const string SETTINGS_FILE = "settings.txt";
		const string TYPE_FILE = "type.txt";
		const string TIME_FORMAT = "yyyy/MM/dd HH:mm:ss";

		int m_nWaspClockType = 0;

		public WtClockMgr()
		{
		}

		/// <summary>
		/// The clock type (clock.clock_type) of the clock the next download talks to.
		/// </summary>
		public int WaspClockType
		{
			get { return m_nWaspClockType; }
			set { m_nWaspClockType = value; }
		}

		static string ClocksRoot
		{
			get
			{
				string sRoot = Environment.GetEnvironmentVariable(CLOCKS_ROOT_VARIABLE);
				return sRoot == null ? "" : sRoot;
			}
		}

		/// <summary>
		/// The folder of the clock at this address; throws when the clock cannot be reached.
		/// </summary>
		static string Connect(string sIpAddress)
		{
			string sFolder = (ClocksRoot.Length > 0 && !string.IsNullOrEmpty(sIpAddress)) ? Path.Combine(ClocksRoot, sIpAddress.Trim()) : "";
			if (sFolder.Length == 0 || !Directory.Exists(sFolder))
				throw new Exception("Connect to clock failed: " + sIpAddress);
			return sFolder;
		}

		static void WriteSetting(ClockInfo clock, string sName, string sValue)
		{
			string sFolder = Connect(clock.IpAddress);
			File.AppendAllText(Path.Combine(sFolder, SETTINGS_FILE), sName + "=" + sValue + Environment.NewLine);
		}

		static string[] ReadLines(string sFolder, string sFile)
		{
			string sPath = Path.Combine(sFolder, sFile);
			if (!File.Exists(sPath))
				return new string[0];
			return File.ReadAllLines(sPath);
		}

		/// <summary>
		/// Every punch stored in the clock, oldest first. The punches stay in the clock until
		/// DeletePunchesFromClock clears them.
		/// </summary>
		public ClockPunchRecord[] GetPunchesFromClock(string sIpAddress, int nPort)
		{
			string sFolder = Connect(sIpAddress);
			List<ClockPunchRecord> records = new List<ClockPunchRecord>();
			foreach (string sLine in ReadLines(sFolder, PUNCH_FILE))
			{
				if (sLine.Trim().Length == 0)
					continue;
				string[] parts = sLine.Split(',');
				DateTime dtPunch = DateTime.ParseExact(parts[1].Trim(), TIME_FORMAT, CultureInfo.InvariantCulture);

				ClockPunchRecord cpr = new ClockPunchRecord();
				cpr.PunchID = parts[0].Trim();
				cpr.PunchDate = dtPunch.ToString("yyyy/M/d", CultureInfo.InvariantCulture);
				cpr.PunchTime = dtPunch.ToString("H:m:s", CultureInfo.InvariantCulture);
				cpr.PunchDateTimeTicks = dtPunch.Ticks;
				cpr.PunchEvent = parts[2].Trim();
				cpr.JobCode = parts.Length > 3 ? parts[3].Trim() : "";
				cpr.IpAddress = sIpAddress;
				records.Add(cpr);
			}
			return records.ToArray();
		}

		/// <summary>
		/// Clears the clock's punch memory.
		/// </summary>
		public bool DeletePunchesFromClock(string sIpAddress, int nPort)
		{
			string sFolder = Connect(sIpAddress);
			File.WriteAllText(Path.Combine(sFolder, PUNCH_FILE), "");
			return true;
		}

		/// <summary>
		/// The clock's time: the time last set on it, run on since then; the machine's time when it
		/// was never set.
		/// </summary>
		public DateTime GetClockTime(ClockInfo clock)
		{
			string sFolder = Connect(clock.IpAddress);
			string sPath = Path.Combine(sFolder, TIME_FILE);
			if (!File.Exists(sPath))
				return DateTime.Now;
			DateTime dtSet = DateTime.ParseExact(File.ReadAllText(sPath).Trim(), TIME_FORMAT, CultureInfo.InvariantCulture);
			return dtSet + (DateTime.Now - File.GetLastWriteTime(sPath));
		}

		/// <summary>
		/// Sets the clock's time; returns 1 when the clock took it.
		/// </summary>
		public int SyncClockTime(ClockInfo clock, DateTime dtNewTime)
		{
			string sFolder = Connect(clock.IpAddress);
			File.WriteAllText(Path.Combine(sFolder, TIME_FILE), dtNewTime.ToString(TIME_FORMAT, CultureInfo.InvariantCulture));
			return 1;
		}

		/// <summary>
		/// Gives the clock a new address: its folder takes the new name. Returns 1 when done.
		/// </summary>
		public int SetIpAddress(ClockInfo clock, string sNewIpAddress)
		{
			string sFolder = Connect(clock.IpAddress);
			Directory.Move(sFolder, Path.Combine(ClocksRoot, sNewIpAddress.Trim()));
			return 1;
		}

		public int SetTimeFormat(ClockInfo clock, int nNewTimeFormat)
		{
			WriteSetting(clock, "TimeFormat", nNewTimeFormat.ToString());
			return 1;
		}

		/// <summary>
		/// The clock type the clock reports (type.txt in its folder; 0 when it names none).
		/// </summary>
		public int DetermineClockType(string sIpAddress, int nPort)
		{
			string sFolder = Connect(sIpAddress);
			string[] lines = ReadLines(sFolder, TYPE_FILE);
			int nType = 0;
			if (lines.Length > 0)
				int.TryParse(lines[0].Trim(), out nType);
			return nType;
		}

		/// <summary>
		/// The plain clocks keep their punches until downloaded; they push none, so real-time
		/// collection is not started.
		/// </summary>
		public bool StartRealtimePunchCollection(string sIpAddress, int nPort)
		{
			Connect(sIpAddress);
			return false;
		}

		public bool SetFpVersion(ClockInfo clock, string sFPalgVersion)
		{
			WriteSetting(clock, "FPAlgorithm", sFPalgVersion);
			return true;
		}

		public bool rebootClock(ClockInfo clock, string sIpAddress)
		{
			WriteSetting(clock, "Reboot", sIpAddress);
			return true;
		}

		public bool clearSuperlog(ClockInfo clock)
		{
			WriteSetting(clock, "ClearSuperlog", "1");
			return true;
		}

		public bool pushAMPMvalueToDevice(ClockInfo clock, bool bIs24HR)
		{
			WriteSetting(clock, "Is24HR", bIs24HR.ToString());
			return true;
		}

		public void ResetClockToDefault(ClockInfo clock, string sIpAddress)
		{
			WriteSetting(clock, "ResetToDefault", sIpAddress);
		}

		/// <summary>
		/// The users stored in the clock, one string a user as the clock holds it.
		/// </summary>
		public ArrayList GetUserList(ClockInfo clock)
		{
			string sFolder = Connect(clock.IpAddress);
			ArrayList users = new ArrayList();
			foreach (string sLine in ReadLines(sFolder, USER_FILE))
				if (sLine.Trim().Length > 0)
					users.Add(sLine);
			return users;
		}

		/// <summary>
		/// Copies the listed users (their lines, fingerprints included) from one clock to another;
		/// returns how many were copied.
		/// </summary>
		public int TransferFingerPrints(ClockInfo sourceClock, ClockInfo destinationClock, ArrayList userList)
		{
			string sSource = Connect(sourceClock.IpAddress);
			string sDestination = Connect(destinationClock.IpAddress);
			List<string> copied = new List<string>();
			foreach (string sLine in ReadLines(sSource, USER_FILE))
			{
				string sUserId = sLine.Split(',')[0].Trim();
				foreach (object user in userList)
				{
					if (user != null && user.ToString().Split(',')[0].Trim() == sUserId)
					{
						copied.Add(sLine);
						break;
					}
				}
			}
			File.AppendAllLines(Path.Combine(sDestination, USER_FILE), copied);
			return copied.Count;
		}

		/// <summary>
		/// Keeps a copy of the clock's users (users.bak).
		/// </summary>
		public bool SaveFingerPrints(ClockInfo clock)
		{
			string sFolder = Connect(clock.IpAddress);
			string sUsers = Path.Combine(sFolder, USER_FILE);
			if (!File.Exists(sUsers))
				return false;
			File.Copy(sUsers, Path.Combine(sFolder, USER_BACKUP_FILE), true);
			return true;
		}

		/// <summary>
		/// Puts the saved copy of the clock's users back.
		/// </summary>
		public bool RestoreFingerPrints(ClockInfo clock)
		{
			string sFolder = Connect(clock.IpAddress);
			string sBackup = Path.Combine(sFolder, USER_BACKUP_FILE);
			if (!File.Exists(sBackup))
				return false;
			File.Copy(sBackup, Path.Combine(sFolder, USER_FILE), true);
			return true;
		}

		/// <summary>
		/// The plain clocks have none of the optional properties.
		/// </summary>
		public bool IsPropertySupported(int nPropertyIndex)
		{
			return false;
		}

		/// <summary>
		/// Replaces the users stored in the clock with these (one string a user, the user id
		/// first, as GetUserList returns them). The desktop program's employee push writes this way.
		/// </summary>
		public void SetUserList(ClockInfo clock, ArrayList userList)
		{
			string sFolder = Connect(clock.IpAddress);
			List<string> lines = new List<string>();
			foreach (object user in userList)
				lines.Add(user.ToString());
			File.WriteAllLines(Path.Combine(sFolder, USER_FILE), lines);
		}

		/// <summary>
		/// Turns the clock's keypad and reader off or back on (the desktop program turns them off
		/// while it reads fingerprints).
		/// </summary>
		public bool EnableDevice(ClockInfo clock, bool bEnable)
		{
			WriteSetting(clock, "Enabled", bEnable.ToString());
			return true;
		}

		/// <summary>
		/// The fingerprint algorithm version the clock reports: the one last set by SetFpVersion,
		/// empty when none was.
		/// </summary>
		public string GetFpVersion(ClockInfo clock)
		{
			string sFolder = Connect(clock.IpAddress);
			string sVersion = "";
			foreach (string sLine in ReadLines(sFolder, SETTINGS_FILE))
				if (sLine.StartsWith("FPAlgorithm="))
					sVersion = sLine.Substring("FPAlgorithm=".Length);
			return sVersion;
		}

		/// <summary>
		/// The clocks found on the network: the address of every clock folder under the data root.
		/// </summary>
		public ArrayList SearchForClocks()
		{
			ArrayList clocks = new ArrayList();
			if (ClocksRoot.Length > 0 && Directory.Exists(ClocksRoot))
				foreach (string sFolder in Directory.GetDirectories(ClocksRoot))
					clocks.Add(Path.GetFileName(sFolder));
			return clocks;
		}
	}
}
