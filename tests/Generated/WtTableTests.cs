using System;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Generated
{
	/// <summary>
	/// The generated table classes and the schema script's procedures on the SQL Server stand-in
	/// (a fresh database loaded from 003_PelriNex/Database/CyvaVik.sql).
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class WtTableTests
	{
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
			other.ClearDirty();
			other.DeptName = "Receiving";
			other.Update();

			// Only the column set since the read is written: the rename survives.
			read.RecordStatus = 2;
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

			Assert.Equal(3.75m, DayHours(9501, day.AddHours(13)));
			Assert.Equal(0m, DayHours(9501, day.AddDays(2)));
		}

		[Fact]
		public void SpCalcTotalsTotalsTheTaskAndItsProject()
		{
			AddProject(9031);
			AddProject(9032);
			AddSubproject(90311, 9031);
			AddSubproject(90312, 9031);
			AddSubproject(90321, 9032);
			DateTime day = new DateTime(2024, 6, 3);
			AddJobPunch(9601, 900, 90311, day, day.AddHours(8), 2.5m);
			AddJobPunch(9602, 900, 90311, day, day.AddHours(9), 1.5m);
			AddJobPunch(9601, 901, 90312, day, day.AddHours(13), 3m);
			AddJobPunch(9601, 902, 90321, day, day.AddHours(15), 5m);

			CalcTotals(90312);
			CalcTotals(90311);

			Assert.Equal(4m, Total("subprojects", "subproject_id", 90311));
			Assert.Equal(3m, Total("subprojects", "subproject_id", 90312));
			Assert.Equal(7m, Total("projects", "project_id", 9031));
			Assert.Equal(0m, Total("projects", "project_id", 9032));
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

		static void AddProject(int nId)
		{
			WtProjects project = new WtProjects();
			project.ProjectId = nId;
			project.ProjectName = "Project " + nId;
			project.ProjectStatusId = 1;
			project.Insert();
		}

		static void AddSubproject(int nId, int nProjectId)
		{
			WtSubProjects task = new WtSubProjects();
			task.SubprojectId = nId;
			task.SetFieldValue("project_id", nProjectId);
			task.SetFieldValue("subproject_status_id", 1);
			task.Insert();
		}

		// As PunchDataRules.call_SpGetEmpDayHours calls it.
		static decimal DayHours(int nEmpKey, DateTime day)
		{
			WtStoredProc proc = new WtStoredProc();
			proc.ProcName = "SpGetEmpDayHours";
			proc.AddParm(WtPunchData.KeyNames.SCHEMA_EMPKEY, nEmpKey);
			proc.AddParm(WtPunchData.KeyNames.SCHEMA_DAY, day.Date);
			return proc.ExecuteSql().GetValueAsDecimal(0, 0);
		}

		// As PelriNex.CalculateTotals calls it.
		static void CalcTotals(int nTaskId)
		{
			WtStoredProc proc = new WtStoredProc();
			proc.ProcName = "SpCalcTotals";
			proc.AddParm("@pTaskID", nTaskId);
			proc.ExecuteSql();
		}

		static decimal Total(string sTable, string sKey, int nId)
		{
			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable(sTable);
			sel.AddSelectColumn("total_hours");
			sel.AddWhereCriteria(sKey, "=", nId);
			return sel.ExecuteSql().GetValueAsDecimal("total_hours", 0);
		}
	}
}
