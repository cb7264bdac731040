using System;

namespace CyvaVik
{
	/// <summary>
	/// A clock as the clock requests name it: its type (clock.clock_type), network address and port.
	/// Passed to the service by remote clients.
	/// </summary>
	[Serializable]
	public class ClockInfo
	{
		int m_nClockType = 0;
		string m_sIpAddress = "";
		int m_nPort = 0;

		public int ClockType
		{
			get { return m_nClockType; }
			set { m_nClockType = value; }
		}

		public string IpAddress
		{
			get { return m_sIpAddress; }
			set { m_sIpAddress = value; }
		}

		public int Port
		{
			get { return m_nPort; }
			set { m_nPort = value; }
		}
	}
}
