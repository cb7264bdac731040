using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Pelmevia.Utility;
using Pelmevia.Generated;
using CyvaVik;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Imports a B1000 punch file (the .dat file the B1000 clock writes to a USB stick) into punch_data, the
	/// way the Time Server saves the punches it downloads from a network clock.
	///
	/// File format: plain text, one punch a line, the same record the clocks keep in their punch memory:
	///     badge,yyyy/MM/dd HH:mm:ss,in-out[,job code]
	/// e.g. "1001,2024/05/06 08:00:00,0" or "1001,2024/05/06 12:00:00,1,J42". The badge is the employee's
	/// badge number (punch_data.badge_no), the date and time are the clock's local time (punch_timestamp),
	/// in-out is the punch event as a number (0 in, 1 out; punch_data.in_out), the job code is optional
	/// (job_code). Blank lines are skipped and not counted.
	///
	/// Each record is saved on its own (no shared transaction), unprocessed (wasptime_status 0, status "1",
	/// job_costing_status 0), with source "B1000", record_timestamp now, and the server's time zone (globals
	/// sys_server_time_zone, else the zone the Time Server reports) with its UTC time.
	/// A record is in error when it cannot be read (CompletedWithErrors), when punch_data already holds a
	/// punch of that badge at that time, e.g. the file was imported before (DuplicateRecord), or when the
	/// insert fails (DatabaseInsertError). Each one adds a line "ErrorCode: line N: record" to ErrorItems.
	/// ProcessFile returns NoError when every record went in, the error code when all errors are of one
	/// kind, CompletedWithErrors when they are of several.
	/// </summary>
	public class UsbData
	{
		public enum ErrorCodes
		{
			NoError = 0,
			FileNotFound,
			ErrorReadingFile,
			CompletedWithErrors,
			DuplicateRecord,
			DatabaseInsertError
		}

		private const string PUNCH_SOURCE = "B1000";
		private const string PUNCH_FORMAT = "yyyy/MM/dd HH:mm:ss";

		private int m_nTotalRecords = 0;
		private int m_nTotalInserted = 0;
		private int m_nTotalErrors = 0;
		private List<string> m_ErrorItems = new List<string>();

		public UsbData()
		{
		}

		/// <summary>
		/// The records (non-blank lines) read from the file.
		/// </summary>
		public int TotalRecords
		{
			get { return m_nTotalRecords; }
		}

		public int TotalInserted
		{
			get { return m_nTotalInserted; }
		}

		public int TotalErrors
		{
			get { return m_nTotalErrors; }
		}

		/// <summary>
		/// One line for each record in error: "ErrorCode: line N: record".
		/// </summary>
		public List<string> ErrorItems
		{
			get { return m_ErrorItems; }
		}

		/// <summary>
		/// Reads the file and inserts its punches into punch_data.
		/// </summary>
		public ErrorCodes ProcessFile(string sFileName)
		{
			m_nTotalRecords = 0;
			m_nTotalInserted = 0;
			m_nTotalErrors = 0;
			m_ErrorItems.Clear();

			if (!File.Exists(sFileName))
				return ErrorCodes.FileNotFound;

			string[] aLines;
			try
			{
				aLines = File.ReadAllLines(sFileName);
			}
			catch (Exception e)
			{
				WaspLogger.Log(WtLogLevel.err, "UsbData: error reading " + sFileName + ": " + e.Message);
				return ErrorCodes.ErrorReadingFile;
			}

			string sTimeZone = GetServerTimeZone();
			IDictionary<string, Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation> aTimeZones = Pelmevia.Utility.TimeZoneInfo.GetStaticTimeZones();

			ErrorCodes result = ErrorCodes.NoError;
			for (int nLine = 0; nLine < aLines.Length; nLine++)
			{
				string sLine = aLines[nLine].Trim();
				if (sLine.Length == 0)
					continue;

				m_nTotalRecords++;
				ErrorCodes err = ProcessRecord(sLine, sTimeZone, aTimeZones);
				if (err == ErrorCodes.NoError)
				{
					m_nTotalInserted++;
				}
				else
				{
					m_nTotalErrors++;
					m_ErrorItems.Add(err.ToString() + ": line " + (nLine + 1).ToString() + ": " + sLine);
					result = (result == ErrorCodes.NoError || result == err) ? err : ErrorCodes.CompletedWithErrors;
				}
			}
			return result;
		}

		private ErrorCodes ProcessRecord(string sLine, string sTimeZone, IDictionary<string, Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation> aTimeZones)
		{
			string[] parts = sLine.Split(',');
			DateTime dtPunch;
			int nInOut;
			if (parts.Length < 3 || parts.Length > 4 || parts[0].Trim().Length == 0
				|| !DateTime.TryParseExact(parts[1].Trim(), PUNCH_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out dtPunch)
				|| dtPunch.Date <= Members.MinSqlDateTime.Date
				|| !int.TryParse(parts[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out nInOut))
			{
				return ErrorCodes.CompletedWithErrors;
			}
			string sBadge = parts[0].Trim();

			try
			{
				// a punch of this badge at this time is already there
				WtPunchData existing = new WtPunchData();
				existing.AddKeyField(WtPunchData.FIELD_BADGE_NO);
				existing.AddKeyField(WtPunchData.FIELD_PUNCH_TIMESTAMP);
				existing.BadgeNo = sBadge;
				existing.PunchTimestamp = dtPunch;
				existing.ShouldThrowRetrieveError = true;
				if (existing.Retrieve())
					return ErrorCodes.DuplicateRecord;

				WtPunchData wtpd = new WtPunchData();
				wtpd.Source = PUNCH_SOURCE;
				wtpd.RecordTimestamp = DateTime.Now;
				wtpd.PunchTimestamp = dtPunch;
				wtpd.InOut = nInOut;
				wtpd.BadgeNo = sBadge;
				wtpd.JobCode = parts.Length > 3 ? parts[3].Trim() : "";
				wtpd.JobCostingStatus = 0;
				wtpd.WasptimeStatus = 0;
				wtpd.Status = "1";
				if (sTimeZone.Length > 0 && aTimeZones.ContainsKey(sTimeZone))
				{
					wtpd.TimeZone = sTimeZone;
					wtpd.UtcTime = Pelmevia.Utility.TimeZoneInfo.ConvertTimeZoneToUtc(dtPunch, aTimeZones[sTimeZone]);
				}
				wtpd.Insert();
			}
			catch (Exception e)
			{
				WaspLogger.Log(WtLogLevel.err, "UsbData: error inserting punch " + sLine + ": " + e.Message);
				return ErrorCodes.DatabaseInsertError;
			}
			return ErrorCodes.NoError;
		}

		/// <summary>
		/// The server's time zone key: the one set in globals, else the one the Time Server reports; "" when
		/// neither is known.
		/// </summary>
		private static string GetServerTimeZone()
		{
			string sZone = "";
			try
			{
				WtGlobals objGlobals = new WtGlobals();
				objGlobals.AddKeyField("sys_id");
				objGlobals.SysId = 1;
				if (objGlobals.Retrieve())
					sZone = objGlobals.SysServerTimeZone;
				if (string.IsNullOrEmpty(sZone) && Members.m_RemoteObject != null)
					sZone = Members.m_RemoteObject.GetServerTimeZone();
			}
			catch (Exception e)
			{
				WaspLogger.Log(WtLogLevel.err, "UsbData: cannot read the server time zone: " + e.Message);
			}
			return sZone == null ? "" : sZone;
		}
	}
}
