using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;

namespace Pelmevia.ClockUtility
{
	/// <summary>
	/// What the Employees screen does with a ZK clock: connect, send or remove an employee (a clock
	/// user), move fingerprints between the clock and bioscan_fingerprints. The clock is the one
	/// ClockAccess is connected to. A clock user is taken from the badge's user row in
	/// bioscan_fingerprints (finger_index -1: name, password, privilege, enabled); its fingerprints
	/// are the badge's other rows (finger_index 0 and up).
	/// </summary>
	public static class ClockHelper
	{
		const int FP_OK = 1;
		const int FP_NONE = 0;
		const int NOT_CONNECTED = -1;
		const int FP_ALGORITHM_MISMATCH = -2;

		/// <summary>
		/// Connects to the clock at this address unless already connected to it. 0 when connected,
		/// otherwise the error (GetLastErrorToString).
		/// </summary>
		public static int makeSureConnected_ip(string sIpAddress)
		{
			if (ClockAccess.Clock != null && ClockAccess.Clock.IpAddress == sIpAddress)
				return 0;
			return ClockAccess.Connect(sIpAddress) ? 0 : NOT_CONNECTED;
		}

		public static string GetLastErrorToString(int nError)
		{
			switch (nError)
			{
				case FP_OK:
					return "No error";
				case FP_NONE:
					return "No data found";
				case NOT_CONNECTED:
					return "Could not connect to the clock";
				case FP_ALGORITHM_MISMATCH:
					return "The fingerprint algorithm of the clock does not match";
				default:
					return "Unknown error " + nError.ToString();
			}
		}

		/// <summary>
		/// Removes the badge's user (and its fingerprints) from the connected clock and notes it in sLog.
		/// </summary>
		public static void DeleteUserFromClock(int nClockVersion, int nClockId, int nBadge, ref string sLog, string sFpAlgorithm)
		{
			if (ClockAccess.Clock == null)
			{
				sLog += "Could not remove badge " + nBadge.ToString() + " from clock " + nClockId.ToString() + ": not connected." + Environment.NewLine;
				return;
			}
			ClockAccess.SetUser(nBadge, null);
			sLog += "Removed badge " + nBadge.ToString() + " from clock " + nClockId.ToString() + "." + Environment.NewLine;
		}

		/// <summary>
		/// Sends the badge's user (name, password, privilege, enabled) to the connected clock. The
		/// fingerprints the clock holds for the badge stay.
		/// </summary>
		public static void pushUserToClock(int nBadge, int nClockVersion)
		{
			if (ClockAccess.Clock == null)
				return;

			WtBioFingerPrints user = new WtBioFingerPrints();
			user.AddKeyField("badge_no");
			user.AddKeyField("finger_index");
			user.BadgeNo = nBadge;
			user.FingerIndex = -1;
			string sName = "";
			string sPassword = "";
			int nPrivilege = 0;
			bool bEnabled = true;
			if (user.Retrieve())
			{
				sName = (user.UserName ?? "").Replace(',', ' ');
				sPassword = WaspCrypt.Decrypt(user.Password ?? "");
				nPrivilege = user.Privilege;
				bEnabled = user.UserEnabled;
			}

			List<string> fields = new List<string>();
			fields.Add(nBadge.ToString());
			fields.Add(sName);
			fields.Add(sPassword);
			fields.Add(nPrivilege.ToString());
			fields.Add(bEnabled ? "1" : "0");
			string[] held = ClockAccess.GetUser(nBadge);
			if (held != null)
				for (int i = 5; i < held.Length; i++)
					fields.Add(held[i]);
			ClockAccess.SetUser(nBadge, fields.ToArray());
		}

		/// <summary>
		/// The main version of a fingerprint algorithm string ("10", "VX10.0" give 10); 0 when it
		/// names none.
		/// </summary>
		public static int getAlgVersFromString(string sAlgorithm)
		{
			string sDigits = "";
			foreach (char c in sAlgorithm ?? "")
			{
				if (char.IsDigit(c))
					sDigits += c;
				else if (sDigits.Length > 0)
					break;
			}
			int nVersion = 0;
			int.TryParse(sDigits, out nVersion);
			return nVersion;
		}

		/// <summary>
		/// The fingerprint algorithm version the connected clock reports; empty when none.
		/// </summary>
		public static string getAlgVersFromDevice()
		{
			if (ClockAccess.Clock == null)
				return "";
			return ClockAccess.ClockMgr.GetFpVersion(ClockAccess.Clock);
		}

		/// <summary>
		/// The clock's version as the device calls take it: 4 for the older B1000/B1100 fingerprint
		/// clocks (type 2), 6 for the others.
		/// </summary>
		public static int getClockVersFromSQL(WtViewClocks clock)
		{
			return clock.ClockType == 2 ? 4 : 6;
		}

		/// <summary>
		/// Sends every fingerprint the database holds for the badge (from nFirstFingerIndex up) to
		/// the clock at sIpAddress; with bReplace the prints the clock held for the badge go first.
		/// </summary>
		public static void addAllFPsToClockForBadge(string sIpAddress, WtViewClocks clock, int nClockVersion, int nBadge, int nFirstFingerIndex, bool bReplace)
		{
			if (makeSureConnected_ip(sIpAddress) != 0)
				return;
			string[] held = ClockAccess.GetUser(nBadge);
			if (held == null)
				return;

			List<string> fields = new List<string>(held);
			if (bReplace && fields.Count > 5)
				fields.RemoveRange(5, fields.Count - 5);

			WtBioFingerPrints prints = new WtBioFingerPrints();
			prints.AddKeyField("badge_no");
			prints.BadgeNo = nBadge;
			foreach (WtBioFingerPrints print in prints.RetrieveArray())
			{
				if (print.FingerIndex >= nFirstFingerIndex && print.FingerPrint != null)
					fields.Add(print.FingerIndex.ToString() + ":" + Convert.ToBase64String(print.FingerPrint));
			}
			ClockAccess.SetUser(nBadge, fields.ToArray());
		}

		/// <summary>
		/// Deletes the badge's fingerprint rows (finger_index 0 and up; the user row stays) inside the
		/// caller's transaction. The table keeps one set of prints a badge, whatever the algorithm.
		/// </summary>
		public static void deleteFProwsFromDB(int nAlgorithm, WtBioFingerPrints prints, SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			WtSqlDelete del = new WtSqlDelete();
			del.SetTableName("bioscan_fingerprints");
			del.AddWhereCriteria("badge_no", "=", prints.BadgeNo);
			del.AddWhereCriteria("finger_index", ">=", 0);
			del.ExecuteSql(sqlConn, sqlTran);
		}

		/// <summary>
		/// Reads the badge's fingerprints from the connected clock into bioscan_fingerprints (one row
		/// a finger, stamped dtFrozen) inside the caller's transaction. ClockAccess.lastFPerror tells
		/// how it went: 1 read, 0 the clock holds none for the badge, -1 no clock connected.
		/// </summary>
		public static void fpsToDBfromClock(SqlConnection sqlConn, SqlTransaction sqlTran, WtViewClocks clock, DateTime dtFrozen, WtBioFingerPrints prints, int nBadge)
		{
			if (ClockAccess.Clock == null)
			{
				ClockAccess.lastFPerror = NOT_CONNECTED;
				return;
			}
			int nRead = 0;
			string[] held = ClockAccess.GetUser(nBadge);
			if (held != null)
			{
				for (int i = 5; i < held.Length; i++)
				{
					string[] finger = held[i].Split(':');
					prints.BadgeNo = nBadge;
					prints.FingerIndex = int.Parse(finger[0]);
					prints.FingerPrint = Convert.FromBase64String(finger[1]);
					prints.Lastupdated = dtFrozen;
					prints.Insert(sqlConn, sqlTran);
					nRead++;
				}
			}
			ClockAccess.lastFPerror = nRead > 0 ? FP_OK : FP_NONE;
		}

		/// <summary>
		/// Records in bioclock_update that the badge's prints changed for the clock, for the service
		/// that updates the biometric clocks. A failure is logged.
		/// </summary>
		public static void InsertBioclockUpdate(int nBadge, int nClockId, DateTime dtUpdate)
		{
			try
			{
				WtSqlCmd cmd = new WtSqlCmd();
				cmd.AddTable("bioclock_update");
				cmd.AddColumnValue("badge_no", nBadge);
				cmd.AddColumnValue("clock_id", nClockId);
				cmd.AddColumnValue("update_time", dtUpdate);
				cmd.ExecuteInsert();
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Error in InsertBioclockUpdate(): " + ex.Message);
			}
		}
	}
}
