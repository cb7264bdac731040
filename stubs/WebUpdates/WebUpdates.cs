// Stand-in for the product's update server (not reachable here): every check answers "no newer version".
// Compiled into Pelmevia.exe (002_Pelmevia/Pelmevia.csproj).
using System;

namespace Pelmevia.NorlaNor
{
	public static class WebUpdates
	{
		/// <summary>
		/// 0: the running version is the newest, 1: a newer version, 2: a newer mandatory version,
		/// anything else: the update list could not be read. The stand-in always answers 0.
		/// </summary>
		public static int CheckForUpdateByVersion(int nLicense, int nBuild, string sLanguage, string sVersion, ref string sUrl)
		{
			return 0;
		}
	}
}
