using System;
using System.Globalization;

namespace CyvaVik
{
	/// <summary>
	/// One punch as a clock (or a manual punch) gives it: badge, date and time as text in the clock's
	/// local time (PunchDate "y/M/d", PunchTime "H:m:s"), in/out event, job code, source address and
	/// the time zone key it is read in.
	/// </summary>
	[Serializable]
	public class ClockPunchRecord
	{
		static readonly string[] PUNCH_FORMATS = new string[] { "yyyy/M/d H:m:s", "yyyy/M/d H:m" };

		string m_sPunchID = "";
		string m_sPunchDate = "";
		string m_sPunchTime = "";
		long m_lPunchDateTimeTicks = 0;
		string m_sPunchEvent = "0";
		string m_sJobCode = "";
		string m_sIpAddress = "";
		string m_sTimeZone = "";
		bool m_bUseServerTime = false;

		/// <summary>
		/// The badge number.
		/// </summary>
		public string PunchID
		{
			get { return m_sPunchID; }
			set { m_sPunchID = value; }
		}

		public string PunchDate
		{
			get { return m_sPunchDate; }
			set { m_sPunchDate = value; }
		}

		public string PunchTime
		{
			get { return m_sPunchTime; }
			set { m_sPunchTime = value; }
		}

		/// <summary>
		/// PunchDate and PunchTime read as one date and time.
		/// </summary>
		public DateTime PunchDateAsDate
		{
			get
			{
				return DateTime.ParseExact(m_sPunchDate.Trim() + " " + m_sPunchTime.Trim(), PUNCH_FORMATS,
					CultureInfo.InvariantCulture, DateTimeStyles.None);
			}
		}

		public long PunchDateTimeTicks
		{
			get { return m_lPunchDateTimeTicks; }
			set { m_lPunchDateTimeTicks = value; }
		}

		/// <summary>
		/// The in/out event as the clock gives it ("0" in, "1" out).
		/// </summary>
		public string PunchEvent
		{
			get { return m_sPunchEvent; }
			set { m_sPunchEvent = value; }
		}

		public int PunchEventAsInt
		{
			get { return int.Parse(m_sPunchEvent, CultureInfo.InvariantCulture); }
		}

		public string JobCode
		{
			get { return m_sJobCode; }
			set { m_sJobCode = value; }
		}

		/// <summary>
		/// The address of the clock the punch came from.
		/// </summary>
		public string IpAddress
		{
			get { return m_sIpAddress; }
			set { m_sIpAddress = value; }
		}

		/// <summary>
		/// Key into TimeZoneInfo.GetStaticTimeZones(); empty means the server's zone.
		/// </summary>
		public string TimeZone
		{
			get { return m_sTimeZone; }
			set { m_sTimeZone = value; }
		}

		public bool UseServerTime
		{
			get { return m_bUseServerTime; }
			set { m_bUseServerTime = value; }
		}
	}
}
