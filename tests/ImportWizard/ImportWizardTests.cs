/*
 * Drives the import wizard page by page, setting its private controls and pressing Next by
 * reflection. Each test then reads the written rows back through the generated table classes. Each
 * test writes its own CSV file to the temp folder and adds a per-run suffix to the names it
 * checks, so rows left by other runs never match. RunImport swaps in a startup packet with large
 * user counts only while the wizard runs. The group test goes further: it adds an employee to the
 * imported group, has the time server compute a timecard, and deletes what it wrote.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Pelmevia.Wizard.ImportExport;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.ImportWizard
{
	/// <summary>
	/// Job 43: Tools > Import from a delimited file (employees, departments, groups), through the Import wizard's own steps
	/// (source, origin and file, delimiter, preview with auto-mapping, import), with the database on the
	/// SQL Server stand-in. The form runs on an STA thread under Xvfb; message boxes are closed (and
	/// their texts kept) from a timer.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class ImportWizardTests
	{
		/// <summary>
		/// Kept for the group test, which runs raw SQL and reaches the time server through it.
		/// </summary>
		readonly SqlServerFixture m_sql;

		public ImportWizardTests(SqlServerFixture sql)
		{
			m_sql = sql;
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void EmployeesFileImportAddsEachRowWithItsMappedFieldsAndDepartment()
		{
			// The first eight hex digits of a GUID, appended to names so this run's rows are found
			// by exact match.
			string sRun = Unique();
			// A department before the one named in the file, so the file's is not the default one.
			AddDepartment("Receiving" + sRun);
			int nDept = AddDepartment("Shipping" + sRun);
			int nBadge = BadgeBase();
			// Bob's row leaves birth_date and Department empty, so the import has to fall back to
			// its defaults for him.
			string sFile = CsvFile(
				"emp_id,badge_no,emp_lname,emp_fname,birth_date,Department",
				"9101," + nBadge + ",Adams" + sRun + ",Amy,1980-03-04,Shipping" + sRun,
				"9102," + (nBadge + 1) + ",Baker" + sRun + ",Bob,,");

			string sSubject = null, sStatus = null;
			List<string> messages = RunImport(sFile, (subject, status) => { sSubject = subject; sStatus = status; });

			Assert.Empty(messages);
			// If the import reports something else, the assertion message shows both the heading
			// and the status text.
			Assert.True(sSubject == WtLanguageStrings.IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY, sSubject + ": " + sStatus);
			WtEmployee amy = EmployeeByLastName("Adams" + sRun);
			Assert.Equal("Amy", amy.EmpFname);
			Assert.Equal(9101m, amy.EmpId);
			Assert.Equal(nBadge.ToString(), amy.BadgeNo);
			Assert.Equal(new DateTime(1980, 3, 4), amy.BirthDate);
			Assert.Equal(nDept, amy.DeptId);
			// Status, RecordStatus and security level are not in the file; these are the values
			// the import gives a new employee.
			Assert.Equal("A", amy.Status);
			Assert.Equal(1, amy.RecordStatus);
			Assert.Equal(3, amy.EmpSecuritylevel);
			WtEmployee bob = EmployeeByLastName("Baker" + sRun);
			Assert.Equal((nBadge + 1).ToString(), bob.BadgeNo);
			// No department in the file: the default one.
			Assert.NotEqual(nDept, bob.DeptId);
		}

		[Fact]
		public void ARowWithAValueInTheWrongFormatIsLoggedAndLeftOut()
		{
			string sRun = Unique();
			int nBadge = BadgeBase();
			string sFile = CsvFile(
				"emp_id,badge_no,emp_lname,emp_fname,birth_date",
				"9201," + nBadge + ",Adams" + sRun + ",Amy,1980-03-04",
				"9202," + (nBadge + 1) + ",Baker" + sRun + ",Bob,1975-11-30",
				"9203," + (nBadge + 2) + ",Clark" + sRun + ",Cid,notadate");

			// ValidateField writes the log beside the program.
			int i = Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar);
			string sLogFile = Application.ExecutablePath.Substring(0, i + 1) + "importerrors.log";
			// Deleting the log first means the text read below comes from this import only.
			File.Delete(sLogFile);
			try
			{
				string sSubject = null, sStatus = null;
				List<string> messages = RunImport(sFile, (subject, status) => { sSubject = subject; sStatus = status; });

				Assert.Empty(messages);
				Assert.Equal(WtLanguageStrings.IMPEXP_ERRORDURINGIMPORT, sSubject);
				Assert.Contains("importerrors.log", sStatus);
				string sLog = File.ReadAllText(sLogFile);
				Assert.Contains("Error formating field birth_date value [notadate] to type Date/Time", sLog);
				// The log repeats the failing row with the bad value wrapped in triple brackets.
				Assert.Contains("9203," + (nBadge + 2) + ",Clark" + sRun + ",Cid,[[[notadate]]]", sLog);
				// The two valid rows are imported, the third is left out.
				Assert.Single(EmployeesByLastName("Adams" + sRun));
				Assert.Single(EmployeesByLastName("Baker" + sRun));
				Assert.Empty(EmployeesByLastName("Clark" + sRun));
			}
			finally
			{
				File.Delete(sLogFile);
			}
		}

		[Fact]
		public void DepartmentsFileImportAddsEachDepartment()
		{
			string sRun = Unique();
			string sFile = CsvFile(
				"dept_ext_code,dept_name",
				"E" + sRun + ",East" + sRun,
				"W" + sRun + ",West" + sRun);

			string sSubject = null, sStatus = null;
			// Table index 0 selects the departments import.
			List<string> messages = RunImport(sFile, 0, (subject, status) => { sSubject = subject; sStatus = status; });

			Assert.Empty(messages);
			Assert.True(sSubject == WtLanguageStrings.IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY, sSubject + ": " + sStatus);
			foreach (string sCode in new[] { "E", "W" })
			{
				WtDepartment dept = new WtDepartment();
				dept.AddKeyField("dept_ext_code");
				dept.DeptExtCode = sCode + sRun;
				WtDepartment[] found = dept.RetrieveArray();
				Assert.Single(found);
				Assert.Equal((sCode == "E" ? "East" : "West") + sRun, found[0].DeptName);
				Assert.Equal(1, found[0].RecordStatus);
			}
		}

		[Fact]
		public void AGroupImportedFromAFileHasItsEmployeesTimeComputedByTheTimeServer()
		{
			string sRun = Unique();
			string sFile = CsvFile("grp_name,grp_comments", "Imported" + sRun + ",from a file");
			string sSubject = null, sStatus = null;
			// Table index 1 selects the groups import.
			List<string> messages = RunImport(sFile, 1, (subject, status) => { sSubject = subject; sStatus = status; });
			Assert.Empty(messages);
			Assert.True(sSubject == WtLanguageStrings.IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY, sSubject + ": " + sStatus);

			WtGroups group = new WtGroups();
			group.AddKeyField("grp_name");
			group.GrpName = "Imported" + sRun;
			Assert.True(group.Retrieve());
			WtEmployee emp = new WtEmployee();
			// emp_key is nulled so the database assigns the key, which Insert hands back as
			// Identity.
			emp.NullColumn(WtEmployee.CD_EMP_KEY);
			emp.BadgeNo = BadgeBase().ToString();
			emp.EmpLname = "Imported" + sRun;
			emp.GroupId = group.GrpId;
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.BaseTimeZone = "Eastern Standard Time";
			int nEmp = Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));
			// a Monday, 08:00 to 17:00
			DateTime day = new DateTime(2026, 11, 2);
			try
			{
				// The two punches are written straight to attendance_punches, bypassing the punch
				// rules, at 08:00 and 17:00 with type 0.
				m_sql.Exec("INSERT INTO attendance_punches (tc_emp, tc_date, tc_time, tc_type) VALUES (@p0, @p1, @p2, 0)", nEmp, day, day.AddHours(8));
				m_sql.Exec("INSERT INTO attendance_punches (tc_emp, tc_date, tc_time, tc_type) VALUES (@p0, @p1, @p2, 0)", nEmp, day, day.AddHours(17));

				// The day is passed as both the start and the end of what the time server
				// recomputes.
				Assert.True(TimeServer.Get(m_sql).Remote.UpdateTimecards(nEmp, day, day, nEmp));

				using (SqlConnection c = m_sql.Open("CyvaVik"))
				using (SqlCommand cmd = new SqlCommand("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", c))
				{
					cmd.Parameters.AddWithValue("@p0", nEmp);
					// The day is matched as a yyyyMMdd string. 08:00 to 17:00 is 9 hours, stored
					// as 540 minutes. A missing row reads as -1, so the check fails instead of
					// throwing.
					cmd.Parameters.AddWithValue("@p1", day.ToString("yyyyMMdd"));
					Assert.Equal(540L, Convert.ToInt64(cmd.ExecuteScalar() ?? -1L));
				}
			}
			finally
			{
				// Rows that depend on the employee go first, then the employee, then the group's
				// template and finally the group.
				foreach (string sTable in new[] { "Adjustments", "totals", "totalsweek" })
					m_sql.Exec("DELETE FROM " + sTable + " WHERE emp_key = @p0", nEmp);
				m_sql.Exec("DELETE FROM attendance_punches WHERE tc_emp = @p0", nEmp);
				m_sql.Exec("DELETE FROM timecards WHERE tc_emp = @p0", nEmp);
				m_sql.Exec("DELETE FROM daily_weekly_ovt_rpt WHERE dw_emp = @p0", nEmp);
				m_sql.Exec("DELETE FROM employee WHERE emp_key = @p0", nEmp);
				m_sql.Exec("DELETE FROM group_template WHERE group_id = @p0", group.GrpId);
				m_sql.Exec("DELETE FROM groups WHERE grp_id = @p0", group.GrpId);
			}
		}

		/// <summary>
		/// Goes through the wizard as a user does: import from a file, into Employees (index 2, or the
		/// nTable given: 0 Departments, 1 Groups) from sFile, comma as the delimiter, the preview page (file columns auto-mapped by name), Next to
		/// import. Hands over the result page's heading and status text.
		/// </summary>
		static List<string> RunImport(string sFile, Action<string, string> result)
		{
			return RunImport(sFile, 2, result);
		}

		static List<string> RunImport(string sFile, int nTable, Action<string, string> result)
		{
			// Saved so the finally block can put it back even when an assertion inside the wizard
			// run fails.
			StartupPacket oldPacket = Members.m_StartupPacket;
			// What a Time Server with a large licence sends (tests begin behind the licence check).
			Members.m_StartupPacket = new StartupPacket { nAllowedUsers = 100000, nAllowedManagers = 100000 };
			try
			{
				List<string> messages = new List<string>();
				// Every test asserts that messages stays empty, so any message box the wizard
				// raises fails the test.
				RunOnUiThread(messages, () =>
				{
					ImportExportWizard wizard = new ImportExportWizard();
					wizard.Show();
					// radioButton1 picks import from a file. Each Next is followed by a check of
					// the state the wizard reached, so a page that refuses to advance fails right
					// there.
					Next(wizard, () => Field<RadioButton>(wizard, "radioButton1").Checked = true);
					Assert.Equal(ImportExportWizard.ImportExportStates.SelectOriginAndDestination, wizard.ImportExportState);
					Next(wizard, () =>
					{
						Field<ComboBox>(wizard, "cbFileToTable").SelectedIndex = nTable;
						wizard.FromFilePath = sFile;
					});
					Assert.Equal(ImportExportWizard.ImportExportStates.SelectFieldDelimiter, wizard.ImportExportState);
					// The combo index is cast straight to the enum, so the combo's item order and
					// FromFileImports must stay in step.
					Assert.Equal((ImportExportWizard.FromFileImports)nTable, wizard.FromFileImportTableType);
					// Index 0 of cboDelimiter must match the commas CsvFile's callers put between
					// fields.
					Next(wizard, () => Field<ComboBox>(wizard, "cboDelimiter").SelectedIndex = 0);
					Assert.Equal(ImportExportWizard.ImportExportStates.AutoMapAndPreview, wizard.ImportExportState);
					// Nothing is filled on the preview page: the auto-mapping by column name is
					// taken as it stands.
					Next(wizard, null);
					Assert.Equal(ImportExportWizard.ImportExportStates.Done, wizard.ImportExportState);
					result(Field<Label>(wizard, "lblSubject5").Text, Field<Label>(wizard, "labelStatus").Text);
					wizard.Close();
				}, "the import");
				return messages;
			}
			finally
			{
				Members.m_StartupPacket = oldPacket;
			}
		}

		/// <summary>
		/// Fills the current page, then calls the private Next handler the button would fire, with
		/// a null sender. DoEvents lets queued window messages run before the next page is touched.
		/// If the handler is renamed, GetMethod returns null and the Invoke throws.
		/// </summary>
		static void Next(ImportExportWizard wizard, Action fill)
		{
			if (fill != null)
				fill();
			typeof(ImportExportWizard).GetMethod("WtNextButton_Click", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(wizard, new object[] { null, EventArgs.Empty });
			Application.DoEvents();
		}

		static string Unique()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		/// <summary>Badge numbers no other test uses (badges are compared as numbers).</summary>
		static int BadgeBase()
		{
			// Next gives 100000 to 899999, so times ten gives 1000000 to 8999990. Adding 1 or 2
			// then stays inside this base's block of ten.
			return new Random().Next(100000, 900000) * 10;
		}

		static string CsvFile(params string[] lines)
		{
			string sFile = Path.Combine(Path.GetTempPath(), "import-" + Unique() + ".csv");
			// WriteAllLines ends every line, the header included, with a newline.
			File.WriteAllLines(sFile, lines);
			return sFile;
		}

		static int AddDepartment(string sName)
		{
			WtDepartment dept = new WtDepartment();
			// The id is nulled so the database assigns it; the new key comes back as Identity from
			// Insert.
			dept.NullColumn(WtDepartment.CD_DEPT_ID);
			dept.DeptName = sName;
			dept.DeptExtCode = sName;
			dept.RecordStatus = 1;
			return Convert.ToInt32(dept.Insert().GetValueAsDecimal("Identity", 0));
		}

		static WtEmployee[] EmployeesByLastName(string sLastName)
		{
			WtEmployee emp = new WtEmployee();
			// The last name becomes the key, so RetrieveArray returns every employee who has it.
			emp.AddKeyField(WtEmployee.CD_EMP_LNAME);
			emp.EmpLname = sLastName;
			return emp.RetrieveArray();
		}

		static WtEmployee EmployeeByLastName(string sLastName)
		{
			WtEmployee[] found = EmployeesByLastName(sLastName);
			// Exactly one match is required; two would mean the row was imported twice.
			Assert.Single(found);
			return found[0];
		}
	}
}
