using System;
using System.Collections;
using System.Collections.Generic;

using CyvaVik;
using Pelmevia.Clocks;

namespace Pelmevia.ClockUtility
{
	/// <summary>
	/// The desktop program's connection to one ZK clock at a time (the Employees screen connects,
	/// works on the clock, then closes). The clock is reached through WtClockMgr, so it is the
	/// folder clock of stubs/Clocks. A user in the clock is one line of its user list:
	///   badge,name,password,privilege,enabled[,finger index:template in base64]...
	/// Every call made while no clock is connected does nothing.
	/// </summary>
	public static class ClockAccess
	{
		/// <summary>Result of the last fingerprint read: 1 read, 0 no fingerprints for the badge, -1 no clock connected.</summary>
		public static int lastFPerror = 1;

		static WtClockMgr m_ClockMgr = new WtClockMgr();
		static ClockInfo m_Clock = null;

		internal static WtClockMgr ClockMgr
		{
			get { return m_ClockMgr; }
		}

		/// <summary>The clock connected to; null when none is.</summary>
		internal static ClockInfo Clock
		{
			get { return m_Clock; }
		}

		/// <summary>
		/// Connects to the clock at this address, closing any other. False when it cannot be reached.
		/// </summary>
		internal static bool Connect(string sIpAddress)
		{
			m_Clock = null;
			try
			{
				int nPort = ClockUtils.GetDefaultClockPort(0);
				ClockInfo clock = new ClockInfo();
				clock.ClockType = m_ClockMgr.DetermineClockType(sIpAddress, nPort);
				clock.IpAddress = sIpAddress;
				clock.Port = nPort;
				m_Clock = clock;
			}
			catch (Exception)
			{
			}
			return m_Clock != null;
		}

		public static void enableClock(int nEnable)
		{
			if (m_Clock != null)
				m_ClockMgr.EnableDevice(m_Clock, nEnable == 1);
		}

		/// <summary>Closes the connection.</summary>
		public static void WZ_Close()
		{
			m_Clock = null;
		}

		public static void rebootClock()
		{
			if (m_Clock != null)
				m_ClockMgr.rebootClock(m_Clock, m_Clock.IpAddress);
		}

		/// <summary>
		/// Removes every fingerprint the clock holds for the badge; the user stays.
		/// </summary>
		public static void deleteAllPrintsForBadge(int nClockVersion, int nAlgorithm, int nBadge)
		{
			string[] user = GetUser(nBadge);
			if (user == null)
				return;
			string[] fields = new string[Math.Min(5, user.Length)];
			Array.Copy(user, fields, fields.Length);
			SetUser(nBadge, fields);
		}

		/// <summary>
		/// The fields of the badge's user line in the connected clock; null when the clock holds no
		/// such user (or no clock is connected).
		/// </summary>
		internal static string[] GetUser(int nBadge)
		{
			if (m_Clock == null)
				return null;
			foreach (object user in m_ClockMgr.GetUserList(m_Clock))
			{
				string[] fields = user.ToString().Split(',');
				if (fields[0].Trim() == nBadge.ToString())
					return fields;
			}
			return null;
		}

		/// <summary>
		/// Writes the badge's user line (fields joined by commas) into the connected clock, in place of
		/// the one it held; null removes the user.
		/// </summary>
		internal static void SetUser(int nBadge, string[] fields)
		{
			if (m_Clock == null)
				return;
			ArrayList users = new ArrayList();
			bool bWritten = false;
			foreach (object user in m_ClockMgr.GetUserList(m_Clock))
			{
				if (user.ToString().Split(',')[0].Trim() != nBadge.ToString())
				{
					users.Add(user);
				}
				else if (fields != null && !bWritten)
				{
					users.Add(string.Join(",", fields));
					bWritten = true;
				}
			}
			if (fields != null && !bWritten)
				users.Add(string.Join(",", fields));
			m_ClockMgr.SetUserList(m_Clock, users);
		}
	}
}
