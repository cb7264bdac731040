/*
 * Checks against the SQL Server fixture that AutomaticRules.Update inserts a backup schedule that
 * has no id yet, writing the new id back into the object. A second call with that id then updates
 * the same row instead of adding one. The constructor loads the schema and points the shared
 * connection manager at the CyvaVik database.
 */
using System;
using ClockSetup;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Clocks
{
	/// <summary>
	/// A backup scheduled from the Backup dialog (BackupDlg.cs) through AutomaticRules.Update: a new
	/// schedule is inserted as the row the Time Server queues (active, type 3), a stored one updated.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class AutomaticRulesTests
	{
		public AutomaticRulesTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void NewScheduleIsInsertedAndAStoredOneUpdated()
		{
			string sFile = "backup-" + Guid.NewGuid().ToString("N") + ".bkp";
			DateTime dtWhen = new DateTime(2026, 12, 14, 10, 16, 0);
			WtSchedules schedule = new WtSchedules();
			schedule.Active = 1;
			schedule.ClockId = 0;
			schedule.Description = "";
			schedule.Frequency = 0;
			schedule.LastRun = DateTime.MinValue;
			schedule.ScheduleTime = dtWhen;
			schedule.Type = 3;
			schedule.FileName = sFile;

			Assert.True(AutomaticRules.Update(schedule));
			// A positive ScheduleId shows that the first Update inserted the row and stored its
			// id; the second Update needs that id to update rather than insert.
			Assert.True(schedule.ScheduleId > 0);

			schedule.FileName = sFile + ".2";
			Assert.True(AutomaticRules.Update(schedule));

			// With active and type as key fields, this fetches every active backup row, then keeps
			// the rows with this id; Single proves the second Update added no duplicate.
			WtSchedules stored = new WtSchedules();
			stored.AddKeyField("active");
			stored.AddKeyField("type");
			stored.Active = 1;
			stored.Type = WtSchedules.BACKUP_SCHEDULE;
			WtSchedules[] rows = Array.FindAll((WtSchedules[])stored.RetrieveArray(), s => s.ScheduleId == schedule.ScheduleId);
			Assert.Single(rows);
			Assert.Equal(sFile + ".2", rows[0].FileName);
			Assert.Equal(dtWhen, rows[0].ScheduleTime);
			Assert.Equal(0, rows[0].Frequency);
			// The delete is keyed on schedule_id, so only the row this test created is removed.
			rows[0].AddKeyField("schedule_id");
			rows[0].Delete();
		}
	}
}
