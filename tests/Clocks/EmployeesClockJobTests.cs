/*
 * Drives the Employees form's non-public clock methods by reflection, without running its
 * constructor, against a folder clock and the SQL Server fixture. The test inserts a fingerprint
 * clock row and the employee's user and print rows, and loads the active clocks into the form's
 * allActiveClocks field. It pushes the employee with updateCurrentClockForBadge and checks
 * users.txt and settings.txt. It then rewrites users.txt as if a finger had been enrolled, sets
 * the static bhelper field and runs fptoDb in a transaction. Last, it checks which fingers
 * bioscan_fingerprints now holds.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Pelmevia.ClockUtility;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Support;
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Clocks
{
	/// <summary>
	/// Job 13 through the Employees screen's own methods: the clock push of a save
	/// (Employees.SetupAndClocks.cs PushClockData_* → Employees.ClockBadges.cs updateCurrentClockForBadge) writes the
	/// employee with its fingerprints to the folder clock (stubs/Clocks); the enroll of a save
	/// (Employees.FingerprintsAndLists.cs fptoDb) reads the clock's fingerprints into bioscan_fingerprints.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class EmployeesClockJobTests : IDisposable
	{
		/// <summary>
		/// Lets GetMethod and GetField find private and static members as well as public ones.
		/// </summary>
		const BindingFlags ANY = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
		readonly SqlServerFixture m_sql;
		readonly string m_sRoot;
		readonly string m_sOldRoot;

		public EmployeesClockJobTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sql = sql;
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
		/// Looks up the method by name alone and invokes it; target is null for static methods such
		/// as fptoDb.
		/// </summary>
		static object Call(object target, string sMethod, params object[] args)
		{
			return typeof(Employees).GetMethod(sMethod, ANY).Invoke(target, args);
		}

		[Fact]
		public void EmployeeSavedWithAClockSelectedIsWrittenToTheClockAndEnrolledPrintsReadBack()
		{
			int nBadge = new Random().Next(100000, 999999);
			string sIp = "10.2." + (nBadge % 250).ToString() + "." + (nBadge % 199).ToString();
			string sFolder = Path.Combine(m_sRoot, sIp);
			Directory.CreateDirectory(sFolder);
			// Makes sure the clock_types row for type 3, which the clock row below uses, exists
			// whatever the schema already holds.
			m_sql.RunQuery("IF NOT EXISTS (SELECT 1 FROM clock_types WHERE clock_type_id = 3) INSERT INTO clock_types (clock_type_id, clock_type_description) VALUES (3, 'Fingerprint Clock')", "CyvaVik");
			WtClock clock = new WtClock();
			clock.ClockDescription = "Front door";
			clock.ClockIpAddress = sIp;
			clock.ClockType = 3;
			clock.ClockActiveInd = 1;
			// The Identity value returned by Insert is the new clock_id, used for the push and for
			// the cleanup delete.
			int nClockId = clock.Insert().GetValueAsInt("Identity", 0);

			// What Save(bool) stored for the employee (insertUpdateBioscanFingerprints) and a print.
			WtBioFingerPrints user = new WtBioFingerPrints();
			user.BadgeNo = nBadge;
			user.FingerIndex = -1;
			user.UserName = "Ann Lee";
			user.Password = WaspCrypt.Encrypt("1234");
			user.Privilege = 0;
			user.UserEnabled = true;
			user.Insert();
			WtBioFingerPrints print = new WtBioFingerPrints();
			print.BadgeNo = nBadge;
			print.FingerIndex = 0;
			print.FingerPrint = new byte[] { 1, 2, 3 };
			print.Insert();

			// Creates the form without running its constructor, so it has no controls and only the
			// fields set here are filled.
			Employees employees = (Employees)FormatterServices.GetUninitializedObject(typeof(Employees));
			WtSqlResults clocks = Employees.getAllActiveClocks();
			typeof(Employees).GetField("allActiveClocks", ANY).SetValue(employees, clocks);
			// This clock's row index within the active clocks; Single fails if its IP appears in
			// no row or in several.
			int iter = Enumerable.Range(0, clocks.RowCount).Single(i => clocks.GetValueAsString("clock_ip_address", i) == sIp);

			// PushClockData_topIsDirty for a ticked clock row.
			Assert.Equal(0, ClockHelper.makeSureConnected_ip(sIp));
			Call(employees, "updateCurrentClockForBadge", nBadge, iter, sIp, 6, nClockId);
			ClockAccess.rebootClock();

			// The clock line carries the decrypted password, privilege 0, the enabled flag and the
			// database print as finger 0.
			Assert.Equal(new string[] { nBadge + ",Ann Lee,1234,0,1,0:AQID" }, File.ReadAllLines(Path.Combine(sFolder, "users.txt")));
			// rebootClock is recorded in the clock's settings.txt as a Reboot entry for this IP.
			Assert.Contains("Reboot=" + sIp, File.ReadAllLines(Path.Combine(sFolder, "settings.txt")));

			// A finger enrolled at the clock; Save(bool) runs fptoDb in its transaction.
			File.WriteAllText(Path.Combine(sFolder, "users.txt"), nBadge + ",Ann Lee,1234,0,1,0:AQID,3:BAUG" + Environment.NewLine);
			// bhelper is static, so it is set with a null target before fptoDb is called.
			typeof(Employees).GetField("bhelper", ANY).SetValue(null, new backgroundHelper(null, null, nBadge, DateTime.Now, clocks, sIp));
			using (SqlConnection conn = WtDbConnectionMgr.GetSqlConnection())
			{
				SqlTransaction tran = conn.BeginTransaction();
				// Runs inside an open transaction, as Save(bool) does; the commit below makes the
				// rows visible to the retrieval that follows.
				Call(null, "fptoDb", conn, tran, nBadge, DateTime.Now, clocks, sIp);
				Assert.True(Employees.fpToDB_success);
				tran.Commit();
			}
			WtBioFingerPrints all = new WtBioFingerPrints();
			all.AddKeyField("badge_no");
			all.BadgeNo = nBadge;
			WtBioFingerPrints[] rows = all.RetrieveArray();
			// The user row (-1), the stored print (0) and the newly enrolled finger (3) each
			// appear exactly once, so the stored print was not duplicated.
			Assert.Equal(new int[] { -1, 0, 3 }, rows.Select(r => r.FingerIndex).OrderBy(i => i).ToArray());
			Assert.Equal(new byte[] { 4, 5, 6 }, rows.Single(r => r.FingerIndex == 3).FingerPrint);
			// Removes the clock row this test inserted, keyed on its id.
			clock.AddKeyField("clock_id");
			clock.ClockId = nClockId;
			clock.Delete();
		}
	}
}
