// Stand-in for the product's update server (not reachable here): the update list is the file named by
// PELMEVIA_UPDATE_LIST, a line per version: licence number, version, "yes" if mandatory, download address,
// e.g. "3 7.0.7 no http://127.0.0.1/7.0.7". No network call. Compiled into Pelmevia.exe (Pelmevia/Pelmevia.csproj).
using System;
using System.IO;

namespace Pelmevia.NorlaNor
{
	public static class WebUpdates
	{
		/// <summary>
		/// 0: the running version is the newest, 1: a newer version, 2: a newer mandatory version (sUrl: its
		/// download address), -1: the update list could not be read (none named, missing or malformed).
		/// </summary>
		public static int CheckForUpdateByVersion(int nLicense, int nBuild, string sLanguage, string sVersion, ref string sUrl)
		{
			try
			{
				Version newest = new Version(sVersion);
				int nResult = 0;
				foreach (string sLine in File.ReadAllLines(Environment.GetEnvironmentVariable("PELMEVIA_UPDATE_LIST")))
				{
					string[] fields = sLine.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					if (fields.Length == 4 && fields[0] == nLicense.ToString() && new Version(fields[1]) > newest)
					{
						newest = new Version(fields[1]);
						nResult = fields[2] == "yes" ? 2 : 1;
						sUrl = fields[3];
					}
				}
				return nResult;
			}
			catch (Exception)
			{
				return -1;
			}
		}
	}
}
