/*
 * Three tests run the payroll export end to end against the shared SQL Server fixture. Each
 * inserts uniquely named departments, a group and employees with totals for the last pay period,
 * runs an export, checks the written CSV, and removes its rows, file and changed settings in a
 * finally block. The first test launches the program as a separate mono process, with the Time
 * Server address written into the current user's options key. The other two build the export form
 * on a UI thread, load the ROW format file through reflection and call the form's private
 * PerformExport directly. All three rely on the static connection settings that the constructor
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using CyvaVik;
using Microsoft.Win32;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.PayrollExport
{
	/// <summary>
	/// Job 32: payroll export to a file from the command line, as a user runs it: Pelmevia.exe -x /c /l /(DEPT) /[file]
	/// (MainApp.Main: AppSetup connects to the Time Server named by the HKCU Options, then PECommandLine takes the
	/// output name and loads the export formats shipped beside the program). It runs as a process of its own, because
	/// LoadPayrollExportTypes reads the folder of Application.ExecutablePath, which in the test runner is the runner's.
	/// It is given no display: its closing "completed" message box cannot open, PerformExport logs that and it ends.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class PayrollExportTests
	{
		/// <summary>
		/// Current-user registry subkey that holds the program's options. The tests overwrite
		/// values in it and put the old ones back afterwards.
		/// </summary>
		const string USER_OPTIONS = "Software\\Wasp Technologies\\CyvaVik5\\Options";
		readonly SqlServerFixture m_sql;
		/// <summary>
		/// The command-line test writes this server's ServicePort into the registry so that the
		/// child process connects to it.
		/// </summary>
		readonly TimeServer m_server;

		public PayrollExportTests(SqlServerFixture sql)
		{
			m_sql = sql;
			m_server = TimeServer.Get(sql);
			// These connection settings are static, so they are set on every construction. Insert,
			// the Members calls and the cleanup all go to the fixture's database.
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void CommandLineCsvExportWritesTheDepartmentsHoursOfLastPayPeriod()
		{
			// Eight hex characters of a new GUID make every name unique to this run. Filters such
			// as "/(PE…)" then match only this test's rows.
			string sRun = Guid.NewGuid().ToString("N").Substring(0, 8);
			// Last pay period as the program works it out from the globals row (read again: other
			// tests change the pay period type); its totals are the hours exported.
			Members.PopulateGlobals();
			DateTime dtFrom = DateTime.MinValue, dtTo = DateTime.MinValue;
			// -1 asks for the last pay period; dtFrom is its first day, which is the day the
			// totals rows carry.
			Members.GetPayPeriod(-1, ref dtFrom, ref dtTo);
			int nDept = Insert(new WtDepartment { DeptName = "PE" + sRun, DeptExtCode = "D" + sRun, RecordStatus = 1 }, WtDepartment.CD_DEPT_ID);
			int nOther = Insert(new WtDepartment { DeptName = "PX" + sRun, DeptExtCode = "X" + sRun, RecordStatus = 1 }, WtDepartment.CD_DEPT_ID);
			int nGroup = Insert(new WtGroups { GrpName = "PE" + sRun, RecordStatus = 1, GrpExpSchOrAct = 0 }, WtGroups.CD_GRP_ID);
			// 930 minutes regular and 75 overtime must appear as 15.50 and 1.25 hours (930 / 60 =
			// 15.5, 75 / 60 = 1.25).
			int nAnn = AddEmployee(9401, nDept, nGroup, dtFrom, 930, 75);
			// 360 minutes regular must appear exactly as "6." with an empty overtime field, as the
			// assertion below expects.
			int nDan = AddEmployee(9402, nDept, nGroup, dtFrom, 360, 0);
			// no hours: no row; another department: not exported
			int nEve = AddEmployee(9403, nDept, nGroup, dtFrom, 0, 0);
			// This employee has hours but belongs to nOther, so the department filter must leave
			// this employee out.
			int nCid = AddEmployee(9404, nOther, nGroup, dtFrom, 240, 0);

			// a name holding a directory separator is written where it says, not beside the program
			string sFile = Path.Combine(Path.GetTempPath(), "payroll-" + sRun + ".csv");
			// The previous values are kept so that finally can restore them, or delete them where
			// they were absent (null).
			object oldName, oldPort;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_OPTIONS))
			{
				oldName = key.GetValue("Time Server Name");
				oldPort = key.GetValue("Time Server Port");
				key.SetValue("Time Server Name", "127.0.0.1");
				// Loopback address plus the fixture server's port, so the child process connects
				// to the test server.
				key.SetValue("Time Server Port", m_server.ServicePort);
			}
			try
			{
				// The program is the assembly holding PayrollExportMgr, run under mono. The
				// department goes inside /( ) and the output path inside /[ ], each quoted so that
				// it stays a single argument.
				ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + typeof(PayrollExportMgr).Assembly.Location + "\" -x /c /l \"/(PE" + sRun + ")\" \"/[" + sFile + "]\"");
				psi.UseShellExecute = false;
				// MONO_IOMAP=all makes mono map Windows-style paths, so backslashes and letter
				// case in file names still resolve.
				psi.EnvironmentVariables["MONO_IOMAP"] = "all";
				psi.EnvironmentVariables.Remove("DISPLAY");
				using (Process export = Process.Start(psi))
				{
					// A two-minute limit; a hung export is killed so it cannot block the test run.
					if (!export.WaitForExit(120000))
						export.Kill();
					Assert.Equal(0, export.ExitCode);
				}

				// Blank lines are dropped so that lines[0] is the header and every later entry is
				// a data row.
				string[] lines = File.ReadAllLines(sFile).Where(s => s != "").ToArray();
				// Exactly two data rows must follow the header. Eve has no hours and Cid is in the
				// other department, so neither appears. Sorting makes the check independent of row
				// order, and an empty overtime field is compared as "0".
				Assert.Equal("CO Code,Emp Id,Reg Hours,Reg PayCode,O/T Hours,O/T PayCode,Other Code,Other Amount,Group,Dept", lines[0]);
				// employee id, regular and overtime hours, department code
				Assert.Equal(new[] { "9401 15.50 1.25 D" + sRun, "9402 6. 0 D" + sRun },
					lines.Skip(1).Select(s => s.Split(',')).Select(f => f[1] + " " + f[2] + " " + (f[4] == "" ? "0" : f[4]) + " " + f[9]).OrderBy(s => s).ToArray());
				// no group option given: the group column holds each employee's own group
				Assert.Equal(new[] { "PE" + sRun, "PE" + sRun }, lines.Skip(1).Select(s => s.Split(',')[8]).ToArray());
			}
			finally
			{
				// Runs even when the export or an assertion fails, so the user's Time Server
				// setting is always put back.
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_OPTIONS))
				{
					foreach (var value in new[] { Tuple.Create("Time Server Name", oldName), Tuple.Create("Time Server Port", oldPort) })
					{
						// A null means the value did not exist before. DeleteValue with false does
						// not throw when the value is missing.
						if (value.Item2 == null)
							key.DeleteValue(value.Item1, false);
						else
							key.SetValue(value.Item1, value.Item2);
					}
				}
				// File.Delete does not throw when the file was never written.
				File.Delete(sFile);
				foreach (int nEmp in new[] { nAnn, nDan, nEve, nCid })
				{
					// Totals rows are deleted first because they refer to the employee by emp_key.
					// Departments and the group are deleted after the employees that point at
					// them.
					m_sql.Exec("DELETE FROM totals WHERE emp_key = @p0", nEmp);
					m_sql.Exec("DELETE FROM employee WHERE emp_key = @p0", nEmp);
				}
				m_sql.Exec("DELETE FROM department WHERE dept_id IN (@p0, @p1)", nDept, nOther);
				m_sql.Exec("DELETE FROM groups WHERE grp_id = @p0", nGroup);
			}
		}

		/// <summary>
		/// With the ROW format chosen, the second field of an employee's line must be the last
		/// period's end date, formatted as a short date.
		/// </summary>
		[Fact]
		public void PayrollExportFormWritesTheChosenPeriodsEndDateInTheRowFormat()
		{
			string sRun = Guid.NewGuid().ToString("N").Substring(0, 8);
			Members.PopulateGlobals();
			DateTime dtFrom = DateTime.MinValue, dtTo = DateTime.MinValue;
			Members.GetPayPeriod(-1, ref dtFrom, ref dtTo);
			int nDept = Insert(new WtDepartment { DeptName = "PR" + sRun, DeptExtCode = "R" + sRun, RecordStatus = 1 }, WtDepartment.CD_DEPT_ID);
			int nGroup = Insert(new WtGroups { GrpName = "PR" + sRun, RecordStatus = 1, GrpExpSchOrAct = 0 }, WtGroups.CD_GRP_ID);
			int nEmp = AddEmployee(9411, nDept, nGroup, dtFrom, 480, 0);
			string sFile = Path.Combine(Path.GetTempPath(), "payroll-" + sRun + ".csv");
			// the ROW format chosen for this user (HKCU), as Settings saves it
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Wasp Technologies\CyvaVik5\Options");
			object oldCode = key.GetValue("PayrollExportCode");
			// The test replaces these shared statics for the form and restores the old ones in
			// finally, so later tests see them unchanged.
			StartupPacket oldPacket = Members.m_StartupPacket;
			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			try
			{
				key.SetValue("PayrollExportCode", "R");
				Members.m_StartupPacket = new StartupPacket();
				Members.m_LoggedInEmployee = new WtEmployee { EmpSecuritylevel = 1 };
				List<string> messages = new List<string>();
				// RunOnUiThread collects the text of every message box into messages while the
				// lambda runs.
				RunOnUiThread(messages, () =>
				{
					FormPayrollExport form = new FormPayrollExport();
					// the format file LoadPayrollExportTypes reads from the program folder
					typeof(PayrollExportMgr).GetMethod("LoadPEXmlFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<PayrollExportMgr>(form, "m_PayrollExportManager"),
						new object[] { Path.Combine(Path.GetDirectoryName(typeof(PayrollExportMgr).Assembly.Location), "PE_ROW.xml") });
					// opens on Last Period; Export, the file named
					form.Show();
					// Processes the messages queued by Show so the form's startup handling has run
					// before the export is called.
					System.Windows.Forms.Application.DoEvents();
					// PerformExport is private, so it is called by reflection with the output file
					// and false.
					typeof(FormPayrollExport).GetMethod("PerformExport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sFile, false });
					form.Close();
				}, "the payroll export form");
				// The completion text must be the only message; any error box would add another
				// entry and fail this check.
				Assert.Equal(new[] { "Payroll export completed successfully." }, messages.ToArray());
				// employee id, end date
				Assert.Equal(dtTo.ToShortDateString(), File.ReadAllLines(sFile).Single(s => s.StartsWith("9411,")).Split(',')[1]);
			}
			finally
			{
				// Restores the export format the user had, or removes the value if there was none.
				if (oldCode == null) key.DeleteValue("PayrollExportCode", false); else key.SetValue("PayrollExportCode", oldCode);
				key.Close();
				Members.m_StartupPacket = oldPacket;
				Members.m_LoggedInEmployee = oldLoggedIn;
				File.Delete(sFile);
				m_sql.Exec("DELETE FROM totals WHERE emp_key = @p0", nEmp);
				m_sql.Exec("DELETE FROM employee WHERE emp_key = @p0", nEmp);
				m_sql.Exec("DELETE FROM department WHERE dept_id = @p0", nDept);
				m_sql.Exec("DELETE FROM groups WHERE grp_id = @p0", nGroup);
			}
		}

		/// <summary>
		/// Checks that showing inactive employees after a department is picked still exports only
		/// that department.
		/// </summary>
		[Fact]
		public void PayrollExportFormKeepsTheDepartmentFilterWhenInactiveEmployeesAreShown()
		{
			string sRun = Guid.NewGuid().ToString("N").Substring(0, 8);
			Members.PopulateGlobals();
			DateTime dtFrom = DateTime.MinValue, dtTo = DateTime.MinValue;
			Members.GetPayPeriod(-1, ref dtFrom, ref dtTo);
			int nDept = Insert(new WtDepartment { DeptName = "PS" + sRun, DeptExtCode = "S" + sRun, RecordStatus = 1 }, WtDepartment.CD_DEPT_ID);
			int nOther = Insert(new WtDepartment { DeptName = "PT" + sRun, DeptExtCode = "T" + sRun, RecordStatus = 1 }, WtDepartment.CD_DEPT_ID);
			int nGroup = Insert(new WtGroups { GrpName = "PS" + sRun, RecordStatus = 1, GrpExpSchOrAct = 0 }, WtGroups.CD_GRP_ID);
			int nEmp = AddEmployee(9421, nDept, nGroup, dtFrom, 480, 0);
			int nOut = AddEmployee(9422, nOther, nGroup, dtFrom, 240, 0);
			string sFile = Path.Combine(Path.GetTempPath(), "payroll-" + sRun + ".csv");
			Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Wasp Technologies\CyvaVik5\Options");
			object oldCode = key.GetValue("PayrollExportCode");
			StartupPacket oldPacket = Members.m_StartupPacket;
			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			try
			{
				key.SetValue("PayrollExportCode", "R");
				Members.m_StartupPacket = new StartupPacket();
				Members.m_LoggedInEmployee = new WtEmployee { EmpSecuritylevel = 1 };
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () =>
				{
					FormPayrollExport form = new FormPayrollExport();
					typeof(PayrollExportMgr).GetMethod("LoadPEXmlFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<PayrollExportMgr>(form, "m_PayrollExportManager"),
						new object[] { Path.Combine(Path.GetDirectoryName(typeof(PayrollExportMgr).Assembly.Location), "PE_ROW.xml") });
					form.Show();
					System.Windows.Forms.Application.DoEvents();
					// one department picked, then inactive employees shown too
					System.Windows.Forms.ComboBox depts = Field<System.Windows.Forms.ComboBox>(form, "cbFilterDept");
					// Selects the run's own department by name. If it were missing, FindIndex
					// would give -1 and clear the selection, and 9422 would then be exported.
					depts.SelectedIndex = depts.Items.Cast<Pelmevia.Utility.WaspMembers.WtDualObject>().ToList().FindIndex(d => d.Name == "PS" + sRun);
					// Ticked after the department is chosen; this order of steps is what the test
					// exercises.
					Field<System.Windows.Forms.CheckBox>(form, "cbShow").Checked = true;
					typeof(FormPayrollExport).GetMethod("PerformExport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sFile, false });
					form.Close();
				}, "the payroll export form");
				Assert.Equal(new[] { "Payroll export completed successfully." }, messages.ToArray());
				string[] lines = File.ReadAllLines(sFile);
				// The chosen department's employee is exported while the other department's
				// employee is not, so the filter held.
				Assert.Contains(lines, s => s.StartsWith("9421,"));
				Assert.DoesNotContain(lines, s => s.StartsWith("9422,"));
			}
			finally
			{
				if (oldCode == null) key.DeleteValue("PayrollExportCode", false); else key.SetValue("PayrollExportCode", oldCode);
				key.Close();
				Members.m_StartupPacket = oldPacket;
				Members.m_LoggedInEmployee = oldLoggedIn;
				File.Delete(sFile);
				foreach (int n in new[] { nEmp, nOut })
				{
					m_sql.Exec("DELETE FROM totals WHERE emp_key = @p0", n);
					m_sql.Exec("DELETE FROM employee WHERE emp_key = @p0", n);
				}
				m_sql.Exec("DELETE FROM department WHERE dept_id IN (@p0, @p1)", nDept, nOther);
				m_sql.Exec("DELETE FROM groups WHERE grp_id = @p0", nGroup);
			}
		}

		/// <summary>An active employee with the pay period's totals (minutes) from its first day.</summary>
		static int AddEmployee(int nEmpId, int nDept, int nGroup, DateTime dtFirstDay, int nRegular, int nOvertime)
		{
			// Active, hourly and not excluded from payroll export, so the export picks the
			// employee up when the employee has hours.
			int nEmp = Insert(new WtEmployee { EmpId = nEmpId, EmpLname = "Payroll" + nEmpId, DeptId = nDept, GroupId = nGroup,
				Status = "A", RecordStatus = 1, HourlyEmp = "1", NeverExportPayroll = false }, WtEmployee.CD_EMP_KEY);
			// One totals row dated on the period's first day (Date drops the time); Regular and Ot
			// are minutes, and Ot2 is zero.
			new WtTotals { EmpKey = nEmp, FirstDay = dtFirstDay.Date, Regular = nRegular, Ot = nOvertime, Ot2 = 0, RecordStatus = 1 }.Insert();
			return nEmp;
		}

		static int Insert(WtTable row, string sIdentity)
		{
			// The identity column is nulled so the database assigns the key. Insert's result
			// carries the new key under "Identity" as a decimal, which is converted to int.
			row.NullColumn(sIdentity);
			return Convert.ToInt32(row.Insert().GetValueAsDecimal("Identity", 0));
		}
	}
}
