using System;

namespace CyvaVik
{
	/// <summary>
	/// Facts about clock types shared by the service and the desktop program.
	/// </summary>
	public static class ClockUtils
	{
		/// <summary>
		/// The TCP port the network clocks listen on. No port is stored per clock; every clock
		/// type is reached on this one.
		/// </summary>
		public const int DEFAULT_CLOCK_PORT = 4370;

		public static int GetDefaultClockPort(int nClockType)
		{
			return DEFAULT_CLOCK_PORT;
		}
	}
}
