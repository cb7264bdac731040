using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Support;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.PayrollExport
{
	/// <summary>
	/// Job 32: payroll export to a file from the command line (-x /c /l /(DEPT) /[file]), through
	/// PECommandLine's export with the export formats shipped beside the program (PE_*.xml), each
	/// loaded as LoadPayrollExportTypes loads the files of the program folder; the database on the
	/// SQL Server stand-in. Message boxes are closed (and their texts kept) from a timer.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class PayrollExportTests
	{
		readonly SqlServerFixture m_sql;

		public PayrollExportTests(SqlServerFixture sql)
		{
			m_sql = sql;
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void CommandLineCsvExportWritesTheDepartmentsHoursOfLastPayPeriod()
		{
			string sRun = Guid.NewGuid().ToString("N").Substring(0, 8);
			PayrollExportMgr pem = new PayrollExportMgr();
			MethodInfo load = typeof(PayrollExportMgr).GetMethod("LoadPEXmlFile", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (string sFormat in Directory.GetFiles(Path.GetDirectoryName(typeof(PayrollExportMgr).Assembly.Location), "PE_*.xml"))
				Assert.True((bool)load.Invoke(pem, new object[] { sFormat }), sFormat);

			// Last pay period as the program works it out from the globals row (read again: other
			// tests change the pay period type); its totals are the hours exported.
			Members.PopulateGlobals();
			DateTime dtFrom = DateTime.MinValue, dtTo = DateTime.MinValue;
			Members.GetPayPeriod(-1, ref dtFrom, ref dtTo);
			int nDept = Insert(new WtDepartment { DeptName = "PE" + sRun, DeptExtCode = "D" + sRun, RecordStatus = 1 }, WtDepartment.CD_DEPT_ID);
			int nOther = Insert(new WtDepartment { DeptName = "PX" + sRun, DeptExtCode = "X" + sRun, RecordStatus = 1 }, WtDepartment.CD_DEPT_ID);
			int nGroup = Insert(new WtGroups { GrpName = "PE" + sRun, RecordStatus = 1, GrpExpSchOrAct = 0 }, WtGroups.CD_GRP_ID);
			int nAnn = AddEmployee(9401, nDept, nGroup, dtFrom, 930, 75);
			int nDan = AddEmployee(9402, nDept, nGroup, dtFrom, 360, 0);
			// no hours: no row; another department: not exported
			int nEve = AddEmployee(9403, nDept, nGroup, dtFrom, 0, 0);
			int nCid = AddEmployee(9404, nOther, nGroup, dtFrom, 240, 0);

			string sFile = Path.Combine(Path.GetTempPath(), "payroll-" + sRun + ".csv");
			try
			{
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () =>
					typeof(PECommandLine).GetMethod("PerformExport", BindingFlags.NonPublic | BindingFlags.Static)
						.Invoke(null, new object[] { pem, sFile, "C", -1, "PE" + sRun, "", false }), "the payroll export");
				Assert.Equal(new[] { "Payroll export completed successfully." }, messages.ToArray());

				string[] lines = File.ReadAllLines(sFile).Where(s => s != "").ToArray();
				Assert.Equal("CO Code,Emp Id,Reg Hours,Reg PayCode,O/T Hours,O/T PayCode,Other Code,Other Amount,Group,Dept", lines[0]);
				// employee id, regular and overtime hours, department code
				Assert.Equal(new[] { "9401 15.50 1.25 D" + sRun, "9402 6. 0 D" + sRun },
					lines.Skip(1).Select(s => s.Split(',')).Select(f => f[1] + " " + f[2] + " " + (f[4] == "" ? "0" : f[4]) + " " + f[9]).OrderBy(s => s).ToArray());
			}
			finally
			{
				File.Delete(sFile);
				foreach (int nEmp in new[] { nAnn, nDan, nEve, nCid })
				{
					Exec("DELETE FROM totals WHERE emp_key = @p0", nEmp);
					Exec("DELETE FROM employee WHERE emp_key = @p0", nEmp);
				}
				Exec("DELETE FROM department WHERE dept_id IN (@p0, @p1)", nDept, nOther);
				Exec("DELETE FROM groups WHERE grp_id = @p0", nGroup);
			}
		}

		/// <summary>An active employee with the pay period's totals (minutes) from its first day.</summary>
		static int AddEmployee(int nEmpId, int nDept, int nGroup, DateTime dtFirstDay, int nRegular, int nOvertime)
		{
			int nEmp = Insert(new WtEmployee { EmpId = nEmpId, EmpLname = "Payroll" + nEmpId, DeptId = nDept, GroupId = nGroup,
				Status = "A", RecordStatus = 1, HourlyEmp = "1", NeverExportPayroll = false }, WtEmployee.CD_EMP_KEY);
			new WtTotals { EmpKey = nEmp, FirstDay = dtFirstDay.Date, Regular = nRegular, Ot = nOvertime, Ot2 = 0, RecordStatus = 1 }.Insert();
			return nEmp;
		}

		static int Insert(WtTable row, string sIdentity)
		{
			row.NullColumn(sIdentity);
			return Convert.ToInt32(row.Insert().GetValueAsDecimal("Identity", 0));
		}

		void Exec(string sql, params object[] args)
		{
			using (var c = m_sql.Open("CyvaVik"))
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = sql;
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, args[i]);
				cmd.ExecuteNonQuery();
			}
		}
	}
}
