/*
 * Imports a B1000 punch file through UsbData into punch_data, then checks the returned code, the
 * record, insert and error counts, the error lines and the saved rows. The server time zone in the
 * globals row with sys_id 1 is set to UTC-08 for the run and restored afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// Unprocessed Punches' import of a B1000 punch file (UsbData) into punch_data on the SQL Server
	/// stand-in (schema from PelriNex/Database).
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class UsbDataTests
	{
		readonly SqlServerFixture m_sql;

		public UsbDataTests(SqlServerFixture sql)
		{
			// Points the static connection at the fixture's database, so the data classes used
			// below read and write it.
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sql = sql;
		}

		[Fact]
		public void GoodRecordsAreInsertedAndBadOrRepeatedOnesCountedAsErrors()
		{
			// A random badge keeps this run's rows apart, since Punches selects by badge alone.
			string sBadge = new Random().Next(1000000, 9999999).ToString();
			string sFile = Path.Combine(Path.GetTempPath(), "b1000-" + Guid.NewGuid().ToString("N") + ".dat");
			// Six lines, but TotalRecords is 5, so the blank line is not counted; the hour 25, the
			// semicolons and the repeat of the 12:00 punch are the three errors.
			File.WriteAllLines(sFile, new string[]
			{
				sBadge + ",2024/05/06 08:00:00,0",
				sBadge + ",2024/05/06 12:00:00,1,J42",
				"",
				sBadge + ",2024/05/06 25:00:00,0",
				sBadge + ";2024/05/06 13:00:00;0",
				sBadge + ",2024/05/06 12:00:00,1",
			});
			string sOldZone = ServerZone();
			// With UTC-08, the 12:00 punch is saved with UtcTime 20:00, as asserted below.
			SetServerZone("UTC-08");
			try
			{
				UsbData usb = new UsbData();
				Assert.Equal(UsbData.ErrorCodes.CompletedWithErrors, usb.ProcessFile(sFile));
				Assert.Equal(5, usb.TotalRecords);
				Assert.Equal(2, usb.TotalInserted);
				Assert.Equal(3, usb.TotalErrors);
				Assert.Equal(3, usb.ErrorItems.Count);
				Assert.StartsWith("CompletedWithErrors: line 4: ", usb.ErrorItems[0]);
				Assert.StartsWith("CompletedWithErrors: line 5: ", usb.ErrorItems[1]);
				Assert.StartsWith("DuplicateRecord: line 6: ", usb.ErrorItems[2]);

				WtPunchData[] rows = Punches(sBadge);
				Assert.Equal(2, rows.Length);
				Assert.Equal(new DateTime(2024, 5, 6, 8, 0, 0), rows[0].PunchTimestamp);
				Assert.Equal(0, rows[0].InOut);
				Assert.Equal(new DateTime(2024, 5, 6, 12, 0, 0), rows[1].PunchTimestamp);
				Assert.Equal(1, rows[1].InOut);
				Assert.Equal("J42", rows[1].JobCode);
				Assert.Equal(0, rows[1].WasptimeStatus);
				Assert.Equal("B1000", rows[1].Source);
				Assert.Equal("UTC-08", rows[1].TimeZone);
				Assert.Equal(new DateTime(2024, 5, 6, 20, 0, 0), rows[1].UtcTime);

				// The same punches again (a file imported twice) are all refused as duplicates.
				File.WriteAllLines(sFile, new string[] { sBadge + ",2024/05/06 08:00:00,0", sBadge + ",2024/05/06 12:00:00,1,J42" });
				// The same UsbData object is reused; its counts cover only the second file.
				Assert.Equal(UsbData.ErrorCodes.DuplicateRecord, usb.ProcessFile(sFile));
				Assert.Equal(2, usb.TotalRecords);
				Assert.Equal(0, usb.TotalInserted);
				Assert.Equal(2, usb.TotalErrors);
				Assert.Equal(2, Punches(sBadge).Length);

				File.Delete(sFile);
				// A missing file resets the counts and the error list to empty.
				Assert.Equal(UsbData.ErrorCodes.FileNotFound, usb.ProcessFile(sFile));
				Assert.Equal(0, usb.TotalRecords);
				Assert.Empty(usb.ErrorItems);
			}
			finally
			{
				SetServerZone(sOldZone);
				File.Delete(sFile);
			}
		}

		static WtPunchData[] Punches(string sBadge)
		{
			WtPunchData pd = new WtPunchData();
			pd.AddKeyField(WtPunchData.FIELD_BADGE_NO);
			pd.BadgeNo = sBadge;
			// Sorted by time, so rows[0] is the 8:00 punch.
			return ((WtPunchData[])pd.RetrieveArray()).OrderBy(p => p.PunchTimestamp).ToArray();
		}

		static string ServerZone()
		{
			WtGlobals g = new WtGlobals();
			g.AddKeyField("sys_id");
			g.SysId = 1;
			Assert.True(g.Retrieve());
			return g.SysServerTimeZone;
		}

		static void SetServerZone(string sZone)
		{
			WtGlobals g = new WtGlobals();
			g.AddKeyField("sys_id");
			g.SysId = 1;
			Assert.True(g.Retrieve());
			// A null or empty zone is stored as NULL, so a zone that was unset before the run is
			// put back as unset.
			if (string.IsNullOrEmpty(sZone))
				g.NullColumn("sys_server_time_zone");
			else
				g.SysServerTimeZone = sZone;
			g.Update();
		}
	}
}
