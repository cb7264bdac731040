/*
 * Exercises ClockHelper and ClockAccess against folder clocks. Each clock is a subfolder named by
 * its IP address under a root named by an environment variable. The constructor points that
 * variable at a fresh temporary folder, and Dispose closes the clock connection, restores the
 * variable and deletes the folder. The tests seed users.txt, which has one comma-separated user
 * per line. They read it back to see what a push, a print delete and a user delete left there.
 */
using System;
using System.IO;
using Pelmevia.ClockUtility;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Tests.Support;
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Clocks
{
	/// <summary>
	/// The rules under the Employees screen's clock work (ClockHelper, ClockAccess) on a folder clock
	/// (stubs/Clocks): a resent employee keeps the prints the clock holds, an unticked clock loses
	/// the employee, a clock without fingerprints for the badge reports 0, a clock that cannot be
	/// reached is not written.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class ClockHelperTests : IDisposable
	{
		readonly string m_sRoot;
		/// <summary>
		/// Holds the variable's value from before the test, so Dispose can put it back for other
		/// tests.
		/// </summary>
		readonly string m_sOldRoot;

		public ClockHelperTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sOldRoot = Environment.GetEnvironmentVariable(Pelmevia.Clocks.WtClockMgr.CLOCKS_ROOT_VARIABLE);
			m_sRoot = Path.Combine(Path.GetTempPath(), "clocks-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_sRoot);
			Environment.SetEnvironmentVariable(Pelmevia.Clocks.WtClockMgr.CLOCKS_ROOT_VARIABLE, m_sRoot);
		}

		public void Dispose()
		{
			ClockAccess.WZ_Close();
			Environment.SetEnvironmentVariable(Pelmevia.Clocks.WtClockMgr.CLOCKS_ROOT_VARIABLE, m_sOldRoot);
			Directory.Delete(m_sRoot, true);
		}

		/// <summary>
		/// Stores the user record (FingerIndex -1, not a print) with an encrypted password; a push
		/// writes it to the clock as the plain "1234".
		/// </summary>
		static void AddUserRow(int nBadge, string sName)
		{
			WtBioFingerPrints row = new WtBioFingerPrints();
			row.BadgeNo = nBadge;
			row.FingerIndex = -1;
			row.UserName = sName;
			row.Password = WaspCrypt.Encrypt("1234");
			row.Privilege = 2;
			row.UserEnabled = true;
			row.Insert();
		}

		[Fact]
		public void ResentUserKeepsItsPrintsAndAnUntickedClockLosesTheUser()
		{
			int nBadge = new Random().Next(100000, 999999);
			string sIp = "10.0.0." + (nBadge % 200).ToString();
			string sFolder = Path.Combine(m_sRoot, sIp);
			Directory.CreateDirectory(sFolder);
			// The clock already holds user 77 and this badge under an old name, followed by a
			// print for finger 0.
			File.WriteAllText(Path.Combine(sFolder, "users.txt"), "77,Bob,,0,1" + Environment.NewLine + nBadge + ",Old Name,,0,1,0:AQID" + Environment.NewLine);
			// The comma in the name is expected to come out as a space ("Ann  Lee"), so the
			// clock's comma-separated fields stay intact.
			AddUserRow(nBadge, "Ann, Lee");

			Assert.Equal(0, ClockHelper.makeSureConnected_ip(sIp));
			ClockHelper.pushUserToClock(nBadge, 6);
			// The badge's line is replaced in place with the database's name, password, privilege
			// 2 and enabled flag, keeping the clock's print; user 77 is untouched.
			Assert.Equal(new string[] { "77,Bob,,0,1", nBadge + ",Ann  Lee,1234,2,1,0:AQID" }, File.ReadAllLines(Path.Combine(sFolder, "users.txt")));

			// Only the print is removed from the line. Reading prints back for a badge that has
			// none then leaves lastFPerror at 0.
			ClockAccess.deleteAllPrintsForBadge(6, ClockHelper.getAlgVersFromString("VX10.0"), nBadge);
			Assert.Equal(new string[] { "77,Bob,,0,1", nBadge + ",Ann  Lee,1234,2,1" }, File.ReadAllLines(Path.Combine(sFolder, "users.txt")));
			ClockHelper.fpsToDBfromClock(null, null, new WtViewClocks(), DateTime.Now, new WtBioFingerPrints(), nBadge);
			Assert.Equal(0, ClockAccess.lastFPerror);

			string sLog = "";
			// Only the badge's line is removed, and the log names the badge and clock 7.
			ClockHelper.DeleteUserFromClock(6, 7, nBadge, ref sLog, "");
			Assert.Equal(new string[] { "77,Bob,,0,1" }, File.ReadAllLines(Path.Combine(sFolder, "users.txt")));
			Assert.Contains("Removed badge " + nBadge + " from clock 7", sLog);
		}

		[Fact]
		public void ClockWithoutFolderIsNotConnectedAndNothingIsSent()
		{
			int nError = ClockHelper.makeSureConnected_ip("10.9.9.9");
			Assert.NotEqual(0, nError);
			Assert.Equal("Could not connect to the clock", ClockHelper.GetLastErrorToString(nError));
			// After the failed connect, neither the push nor the reboot may create anything, so
			// the root stays empty.
			ClockHelper.pushUserToClock(5, 6);
			ClockAccess.rebootClock();
			Assert.Empty(Directory.GetFileSystemEntries(m_sRoot));
		}
	}
}
