/*
 * Runs the generated table classes and one stored procedure against a freshly loaded schema. A
 * department row goes through insert, keyed retrieve, a partial update that must not overwrite
 * another writer's change, and delete. Job punches are then summed per employee and day by
 * SpGetEmpDayHours.
 */
using System;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Generated
{
	/// <summary>
	/// The generated table classes and the schema script's procedures on the SQL Server stand-in
	/// (a fresh database loaded from PelriNex/Database/CyvaVik.sql).
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class WtTableTests
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so the schema load and the shared static
		/// connection settings run before every test.
		/// </summary>
		public WtTableTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void DepartmentInsertRetrieveUpdateOfDirtyColumnsOnlyAndDelete()
		{
			WtDepartment dept = new WtDepartment();
			dept.DeptName = "Shipping";
			dept.DeptExtCode = "S1";
			dept.RecordStatus = 1;
			// The id column is nulled so the database assigns it; the new key comes back as the
			// Identity column of the insert's result.
			dept.NullColumn(WtDepartment.CD_DEPT_ID);
			int nId = Convert.ToInt32(dept.Insert().GetValueAsDecimal("Identity", 0));
			Assert.True(nId > 0);

			WtDepartment read = new WtDepartment();
			read.AddKeyField(WtDepartment.CD_DEPT_ID);
			read.DeptId = nId;
			Assert.True(read.Retrieve());
			Assert.Equal("Shipping", read.DeptName);
			Assert.Equal("S1", read.DeptExtCode);

			// Another writer renames the department after it was read.
			WtDepartment other = new WtDepartment();
			other.AddKeyField(WtDepartment.CD_DEPT_ID);
			other.DeptId = nId;
			// The flags are cleared after the key is set, so this Update is expected to write
			// DeptName alone.
			other.ClearDirty();
			other.DeptName = "Receiving";
			other.Update();

			// Only the column set since the read is written: the rename survives.
			read.RecordStatus = 2;
			// The assertions below expect this to write RecordStatus alone. If the retrieved
			// DeptName were written too, it would undo the rename to Receiving.
			read.Update();

			WtDepartment check = new WtDepartment();
			check.AddKeyField(WtDepartment.CD_DEPT_ID);
			check.DeptId = nId;
			Assert.True(check.Retrieve());
			Assert.Equal("Receiving", check.DeptName);
			Assert.Equal(2, check.RecordStatus);
			Assert.Equal("S1", check.DeptExtCode);

			check.Delete();
			WtDepartment gone = new WtDepartment();
			gone.AddKeyField(WtDepartment.CD_DEPT_ID);
			gone.DeptId = nId;
			Assert.False(gone.Retrieve());
		}

		[Fact]
		public void SpGetEmpDayHoursSumsTheEmployeesJobHoursOfThatDay()
		{
			DateTime day = new DateTime(2024, 5, 6);
			AddJobPunch(9501, 70, 1, day, day.AddHours(8), 1.5m);
			AddJobPunch(9501, 71, 1, day, day.AddHours(10), 2.25m);
			AddJobPunch(9501, 70, 1, day.AddDays(1), day.AddDays(1).AddHours(8), 4m);
			AddJobPunch(9502, 70, 1, day, day.AddHours(8), 8m);

			// Employee 9501's punches on that day are 1.5 + 2.25 = 3.75. The next day's 4 and
			// employee 9502's 8 are not counted, and DayHours drops the 13:00 time.
			Assert.Equal(3.75m, DayHours(9501, day.AddHours(13)));
			Assert.Equal(0m, DayHours(9501, day.AddDays(2)));
		}

		static void AddJobPunch(int nEmpKey, decimal dJob, int nTask, DateTime day, DateTime start, decimal dHours)
		{
			WtJobPunches punch = new WtJobPunches();
			punch.EmpKey = nEmpKey;
			punch.JobNumber = dJob;
			punch.SubprojectId = nTask;
			punch.PunchDate = day.Date;
			punch.PunchType = 1;
			punch.JobStart = start;
			punch.TotalHours = dHours;
			punch.Status = 1;
			punch.DateUpdated = DateTime.Now;
			punch.Insert();
		}

		// As PunchDataRules.call_SpGetEmpDayHours calls it.
		static decimal DayHours(int nEmpKey, DateTime day)
		{
			WtStoredProc proc = new WtStoredProc();
			proc.ProcName = "SpGetEmpDayHours";
			proc.AddParm(WtPunchData.KeyNames.SCHEMA_EMPKEY, nEmpKey);
			proc.AddParm(WtPunchData.KeyNames.SCHEMA_DAY, day.Date);
			// Reads the first column of the first result row as a decimal.
			return proc.ExecuteSql().GetValueAsDecimal(0, 0);
		}
	}
}
