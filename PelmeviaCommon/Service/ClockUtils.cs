using System;
using System.Collections.Generic;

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

		/// <summary>
		/// Clock types (clock.clock_type) of the ZK clocks: the badge and fingerprint clocks
		/// (1 badge, 2 the older B1000/B1100 fingerprint clocks, 3 the newer fingerprint clocks)
		/// that the desktop program sends employees to directly.
		/// </summary>
		public static readonly List<int> N_ZKCLOCKS = new List<int>(new int[] { 1, 2, 3 });

		/// <summary>
		/// Clock types of the fingerprint clocks, whose fingerprints are kept in the database
		/// (bioscan_fingerprints) and can be enrolled from.
		/// </summary>
		public static readonly List<int> N_FPCLOCKS_DB = new List<int>(new int[] { 2, 3 });

		/// <summary>
		/// clock_types.clock_type_description of the fingerprint clocks (types 2 and 3).
		/// </summary>
		public static readonly List<string> FPCLOCKS = new List<string>(new string[] { "B1000 Fingerprint Clock", "Fingerprint Clock" });
	}
}
