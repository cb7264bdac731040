using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.QuickBooks;
using Pelmevia.Resources;
using Pelmevia.Tests.Support;
using Pelmevia.Utility;
using Pelmevia.Wizard.ImportExport;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.QuickBooks
{
	/// <summary>
	/// Jobs 44 (import employees and payroll codes from QuickBooks, the Import wizard) and 32 (payroll
	/// export to QuickBooks from the command line, -x /q) through the product's QuickBooks connector
	/// (Pelmevia.QBConnect) over the QuickBooks stand-in (stubs/QuickBooks: an XML company file named by
	/// the QuickBooks\Company File Name setting), with the database on the SQL Server stand-in.
	/// Forms run on an STA thread under Xvfb; message boxes are closed (and their texts kept) from a timer.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class QuickBooksTests
	{
		public QuickBooksTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void ImportWizardBringsInBothQuickBooksEmployeesAndBothPayrollCodes()
		{
			string sRun = Unique();
			string sFile = CompanyFile(
				"<Employee ListID='E1-" + sRun + "' FirstName='Ann' MiddleName='B' LastName='Carter" + sRun + "' IsActive='true' UseTimeDataToCreatePaychecks='UseTimeData' />",
				"<Employee ListID='E2-" + sRun + "' FirstName='Dan' MiddleName='E' LastName='Fisher" + sRun + "' IsActive='true' UseTimeDataToCreatePaychecks='DoNotUseTimeData' />",
				"<PayrollItemWage ListID='P1-" + sRun + "' Name='Regular Pay' IsActive='true' />",
				"<PayrollItemWage ListID='P2-" + sRun + "' Name='Overtime Rate' IsActive='true' />");

			StartupPacket oldPacket = Members.m_StartupPacket;
			// What a Time Server with an Advanced licence sends (tests begin behind the licence check).
			Members.m_StartupPacket = new StartupPacket { nAllowedUsers = 100000, nAllowedManagers = 100000 };
			WtQbManager.CompanyFileName = sFile;
			try
			{
				List<string> messages = new List<string>();
				string sResult = null;
				RunOnUiThread(messages, () => sResult = RunQuickBooksImport(0), "the QuickBooks job");
				Assert.Empty(messages);
				Assert.Equal(WtLanguageStrings.IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY, sResult);

				WtEmployee ann = EmployeeByListId("E1-" + sRun);
				Assert.Equal("Ann", ann.EmpFname);
				Assert.Equal("B", ann.EmpMname);
				Assert.Equal("Carter" + sRun, ann.EmpLname);
				Assert.Equal("A", ann.Status);
				WtEmployee dan = EmployeeByListId("E2-" + sRun);
				Assert.Equal("Fisher" + sRun, dan.EmpLname);
				Assert.NotEqual(ann.BadgeNo, dan.BadgeNo);

				RunOnUiThread(messages, () => sResult = RunQuickBooksImport(1), "the QuickBooks job");
				Assert.Empty(messages);
				Assert.Equal(WtLanguageStrings.IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY, sResult);

				WtPayrollCodes regular = PayrollCodeByListId("P1-" + sRun);
				Assert.Equal("Regular Pay", regular.PaycdName);
				Assert.Equal("RPay", regular.PaycdPayrollCd);
				WtPayrollCodes overtime = PayrollCodeByListId("P2-" + sRun);
				Assert.Equal("Overtime Rate", overtime.PaycdName);
				Assert.Equal("ORate", overtime.PaycdPayrollCd);
			}
			finally
			{
				WtQbManager.CompanyFileName = "";
				Members.m_StartupPacket = oldPacket;
				System.IO.File.Delete(sFile);
			}
		}

		[Fact]
		public void AQuickBooksEmployeeNamedLikeAStaffEmployeeLinkedToAnotherIsAddedAsNew()
		{
			// two QuickBooks employees of one name; the staff employee of that name is linked to the first
			string sRun = Unique();
			string sFile = CompanyFile(
				"<Employee ListID='E1-" + sRun + "' FirstName='Ann' MiddleName='' LastName='Carter" + sRun + "' IsActive='true' UseTimeDataToCreatePaychecks='UseTimeData' />",
				"<Employee ListID='E2-" + sRun + "' FirstName='Ann' MiddleName='' LastName='Carter" + sRun + "' IsActive='true' UseTimeDataToCreatePaychecks='UseTimeData' />");
			int nAnn = AddEmployee("Ann", "Carter" + sRun, AddGroup("QB" + sRun, 0, 0), "E1-" + sRun);

			StartupPacket oldPacket = Members.m_StartupPacket;
			Members.m_StartupPacket = new StartupPacket { nAllowedUsers = 100000, nAllowedManagers = 100000 };
			WtQbManager.CompanyFileName = sFile;
			try
			{
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () => RunQuickBooksImport(0), "the QuickBooks job");
				Assert.Empty(messages);

				Assert.Equal(nAnn, EmployeeByListId("E1-" + sRun).EmpKey);
				Assert.NotEqual(nAnn, EmployeeByListId("E2-" + sRun).EmpKey);
			}
			finally
			{
				WtQbManager.CompanyFileName = "";
				Members.m_StartupPacket = oldPacket;
				System.IO.File.Delete(sFile);
			}
		}

		[Fact]
		public void WithNoCompanyFileTheImportReportsThatTheCompanyFileMustBeOpen()
		{
			string sOldSetting = Environment.GetEnvironmentVariable(QBSDKILib.QBSessionManager.COMPANY_FILE_SETTING);
			Environment.SetEnvironmentVariable(QBSDKILib.QBSessionManager.COMPANY_FILE_SETTING, null);
			WtQbManager.CompanyFileName = "";
			try
			{
				List<string> messages = new List<string>();
				string sStatus = null;
				RunOnUiThread(messages, () =>
				{
					ImportExportWizard wizard = new ImportExportWizard();
					wizard.Show();
					Next(wizard, () => ChooseQuickBooks(wizard));
					Next(wizard, () => Field<ComboBox>(wizard, "comboBoxQBImport").SelectedIndex = 1);
					Assert.Equal(ImportExportWizard.ImportExportStates.Done, wizard.ImportExportState);
					Assert.Equal(WtLanguageStrings.IMPEXP_ERRORDURINGIMPORT, Field<Label>(wizard, "lblSubject5").Text);
					sStatus = Field<Label>(wizard, "labelStatus").Text;
					wizard.Close();
				}, "the QuickBooks job");
				Assert.Empty(messages);
				Assert.Contains("The QuickBooks company file must be open", sStatus);
			}
			finally
			{
				Environment.SetEnvironmentVariable(QBSDKILib.QBSessionManager.COMPANY_FILE_SETTING, sOldSetting);
			}
		}

		[Fact]
		public void CommandLineExportAppendsThePayPeriodsHoursToTheCompanyFile()
		{
			string sRun = Unique();
			string sFile = CompanyFile(
				"<Employee ListID='E1-" + sRun + "' FirstName='Ann' MiddleName='B' LastName='Carter' IsActive='true' UseTimeDataToCreatePaychecks='UseTimeData' />",
				"<Employee ListID='E2-" + sRun + "' FirstName='Dan' MiddleName='E' LastName='Fisher' IsActive='true' UseTimeDataToCreatePaychecks='UseTimeData' />",
				"<PayrollItemWage ListID='P1-" + sRun + "' Name='Regular Pay' IsActive='true' />",
				"<PayrollItemWage ListID='P2-" + sRun + "' Name='Overtime Rate' IsActive='true' />");

			// The database as the import leaves it: codes and employees linked to QuickBooks list ids,
			// in a group whose regular and overtime (and overtime 2) codes are the imported ones.
			int nRegular = AddPayrollCode("RPay", "P1-" + sRun);
			int nOvertime = AddPayrollCode("ORate", "P2-" + sRun);
			string sGroup = "QB" + sRun;
			int nGroup = AddGroup(sGroup, nRegular, nOvertime);
			int nAnn = AddEmployee("Ann", "Carter", nGroup, "E1-" + sRun);
			int nDan = AddEmployee("Dan", "Fisher", nGroup, "E2-" + sRun);

			// The pay period as the program works it out from the globals row (read again: other tests
			// change the pay period type).
			Members.PopulateGlobals();
			DateTime dtFrom = DateTime.MinValue, dtTo = DateTime.MinValue;
			Members.GetPayPeriod(0, ref dtFrom, ref dtTo);
			// Ann: 8 h regular on the first day, 7 h 30 regular + 1 h 15 overtime on the last day.
			AddTimecard(nAnn, dtFrom, 480, 0);
			AddTimecard(nAnn, dtTo, 450, 75);
			// Dan: 6 h regular on the first day; and a day of the period before, which is not exported.
			AddTimecard(nDan, dtFrom, 360, 0);
			AddTimecard(nDan, dtFrom.AddDays(-1), 240, 0);
			// Dan is also away 2 h on the first day under an absence code of the overtime item, then 1 h
			// under one whose payroll code has since been deleted: that hour goes with no payroll item.
			AddAbsence(nDan, dtFrom, 120, nOvertime);
			AddAbsence(nDan, dtFrom, 60, AddPayrollCode("Gone", "", (int)RecordStatus.Deleted));

			WtQbManager.CompanyFileName = sFile;
			try
			{
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () =>
					typeof(PECommandLine).GetMethod("PerformExportQB", BindingFlags.NonPublic | BindingFlags.Static)
						.Invoke(null, new object[] { sGroup, "", 0, false }), "the QuickBooks job");
				Assert.Equal(new[] { "Payroll export completed successfully." }, messages.ToArray());
			}
			finally
			{
				WtQbManager.CompanyFileName = "";
			}

			XmlDocument doc = new XmlDocument();
			doc.Load(sFile);
			string[] entries = TimeEntries(doc);
			string sFrom = dtFrom.ToString("yyyy-MM-dd"), sTo = dtTo.ToString("yyyy-MM-dd");
			string[] expected = new[]
			{
				"E1 " + sFrom + " P1 480",
				"E1 " + sTo + " P1 450",
				"E1 " + sTo + " P2 75",
				"E2 " + sFrom + " P1 360",
				"E2 " + sFrom + " P2 120",
				"E2 " + sFrom + " -- 60",
			}.OrderBy(s => s).ToArray();
			Assert.Equal(expected, entries);
			// The employees and payroll items are still there: entries are appended.
			Assert.Equal(2, doc.DocumentElement.GetElementsByTagName("Employee").Count);
			Assert.Equal(2, doc.DocumentElement.GetElementsByTagName("PayrollItemWage").Count);
			System.IO.File.Delete(sFile);
		}

		[Fact]
		public void PayrollExportFormSendsTheGroupsHoursToQuickBooks()
		{
			string sRun = Unique();
			// Dan's paychecks are not made from time data: the export switches that on for the push
			// and off again after it.
			string sFile = CompanyFile(
				"<Employee ListID='E1-" + sRun + "' FirstName='Ann' MiddleName='B' LastName='Carter' IsActive='true' UseTimeDataToCreatePaychecks='UseTimeData' />",
				"<Employee ListID='E2-" + sRun + "' FirstName='Dan' MiddleName='E' LastName='Fisher' IsActive='true' UseTimeDataToCreatePaychecks='DoNotUseTimeData' />",
				"<PayrollItemWage ListID='P1-" + sRun + "' Name='Regular Pay' IsActive='true' />",
				"<PayrollItemWage ListID='P2-" + sRun + "' Name='Overtime Rate' IsActive='true' />");
			int nRegular = AddPayrollCode("RPay", "P1-" + sRun);
			int nOvertime = AddPayrollCode("ORate", "P2-" + sRun);
			string sGroup = "QB" + sRun;
			int nGroup = AddGroup(sGroup, nRegular, nOvertime);
			int nAnn = AddEmployee("Ann", "Carter", nGroup, "E1-" + sRun);
			int nDan = AddEmployee("Dan", "Fisher", nGroup, "E2-" + sRun);
			// The pay period as the program works it out from the globals row (read again: other tests
			// change the pay period type).
			Members.PopulateGlobals();
			DateTime dtFrom = DateTime.MinValue, dtTo = DateTime.MinValue;
			Members.GetPayPeriod(0, ref dtFrom, ref dtTo);
			AddTimecard(nAnn, dtFrom, 480, 0);
			AddTimecard(nDan, dtFrom, 360, 0);
			AddTimecard(nDan, dtTo, 0, 30);

			// System Setup's payroll export type: QuickBooks.
			Microsoft.Win32.RegistryKey options = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Wasp Technologies\CyvaVik5\Options");
			object oldCode = options.GetValue("PayrollExportCode");
			options.SetValue("PayrollExportCode", "Q");
			StartupPacket oldPacket = Members.m_StartupPacket;
			Members.m_StartupPacket = new StartupPacket();
			WtQbManager.CompanyFileName = sFile;
			try
			{
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () =>
				{
					FormPayrollExport form = new FormPayrollExport();
					form.Show();
					Application.DoEvents();
					Field<ComboBox>(form, "cbPeriod").SelectedIndex = 0;
					ComboBox groups = Field<ComboBox>(form, "cbFilterGroup");
					groups.SelectedIndex = groups.Items.Cast<WaspMembers.WtDualObject>().ToList().FindIndex(g => g.Name == sGroup);
					Application.DoEvents();
					typeof(FormPayrollExport).GetMethod("btnExport_Click", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(form, new object[] { null, EventArgs.Empty });
					form.Close();
				}, "the QuickBooks job");
				Assert.Equal(new[] { "Payroll export completed successfully." }, messages.ToArray());
			}
			finally
			{
				WtQbManager.CompanyFileName = "";
				Members.m_StartupPacket = oldPacket;
				if (oldCode == null)
					options.DeleteValue("PayrollExportCode", false);
				else
					options.SetValue("PayrollExportCode", oldCode);
				options.Close();
			}

			XmlDocument doc = new XmlDocument();
			doc.Load(sFile);
			string sFromDay = dtFrom.ToString("yyyy-MM-dd"), sToDay = dtTo.ToString("yyyy-MM-dd");
			Assert.Equal(new[] { "E1 " + sFromDay + " P1 480", "E2 " + sFromDay + " P1 360", "E2 " + sToDay + " P2 30" }.OrderBy(s => s).ToArray(),
				TimeEntries(doc));
			Assert.Equal(new[] { "UseTimeData", "DoNotUseTimeData" },
				doc.DocumentElement.GetElementsByTagName("Employee").Cast<XmlElement>().Select(e => e.GetAttribute("UseTimeDataToCreatePaychecks")).ToArray());
			System.IO.File.Delete(sFile);
		}

		/// <summary>
		/// The company file's time entries as "employee date payroll-item minutes" (list ids cut to
		/// their first two letters, "--" for none), sorted.
		/// </summary>
		static string[] TimeEntries(XmlDocument doc)
		{
			return doc.DocumentElement.GetElementsByTagName("TimeTracking").Cast<XmlElement>()
				.Select(e => e.GetAttribute("EntityRefListID").Substring(0, 2) + " " + e.GetAttribute("TxnDate") + " " +
					(e.GetAttribute("PayrollItemWageRefListID") + "--").Substring(0, 2) + " " + XmlConvert.ToTimeSpan(e.GetAttribute("Duration")).TotalMinutes)
				.OrderBy(s => s).ToArray();
		}

		/// <summary>
		/// The wizard as a user goes through it: QuickBooks as the source, employees (0) or payroll
		/// codes (1), for employees the mapping page (every QuickBooks employee is new here, so each
		/// row is "add new"), then the import. Returns the heading of the result page.
		/// </summary>
		static string RunQuickBooksImport(int nWhat)
		{
			ImportExportWizard wizard = new ImportExportWizard();
			wizard.Show();
			Next(wizard, () => ChooseQuickBooks(wizard));
			Assert.Equal(ImportExportWizard.ImportExportStates.SelectWhatToImportFromQB, wizard.ImportExportState);
			Next(wizard, () => Field<ComboBox>(wizard, "comboBoxQBImport").SelectedIndex = nWhat);
			if (nWhat == 0)
			{
				Assert.Equal(ImportExportWizard.ImportExportStates.MapCyvaVikAndQuickBooks, wizard.ImportExportState);
				Next(wizard, null);
			}
			string sStatus = Field<Label>(wizard, "labelStatus").Text;
			string sResult = Field<Label>(wizard, "lblSubject5").Text;
			wizard.Close();
			Assert.True(sResult == WtLanguageStrings.IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY, sResult + ": " + sStatus);
			return sResult;
		}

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

		static string CompanyFile(params string[] records)
		{
			string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "qbcompany-" + Unique() + ".xml");
			System.IO.File.WriteAllText(sFile, "<?xml version='1.0'?>\n<QBCompany>\n  " + string.Join("\n  ", records) + "\n</QBCompany>\n");
			return sFile;
		}

		static WtEmployee EmployeeByListId(string sListId)
		{
			WtEmployee emp = new WtEmployee();
			emp.AddKeyField("qb_entityref_listid");
			emp.QbEntityrefListid = sListId;
			WtEmployee[] found = emp.RetrieveArray();
			Assert.Single(found);
			return found[0];
		}

		static WtPayrollCodes PayrollCodeByListId(string sListId)
		{
			WtPayrollCodes code = new WtPayrollCodes();
			code.AddKeyField("qb_entityref_listid");
			code.QbEntityrefListid = sListId;
			WtPayrollCodes[] found = code.RetrieveArray();
			Assert.Single(found);
			return found[0];
		}

		static int AddPayrollCode(string sCode, string sListId, int nStatus = 1)
		{
			WtPayrollCodes code = new WtPayrollCodes();
			code.NullColumn(WtPayrollCodes.CD_PAYCD_ID);
			code.PaycdName = sCode;
			code.PaycdPayrollCd = sCode;
			code.PaycdType = 0;
			code.QbEntityrefListid = sListId;
			code.RecordStatus = nStatus;
			return Convert.ToInt32(code.Insert().GetValueAsDecimal("Identity", 0));
		}

		static int AddGroup(string sName, int nRegular, int nOvertime)
		{
			WtGroups group = new WtGroups();
			group.NullColumn(WtGroups.CD_GRP_ID);
			group.GrpName = sName;
			group.RecordStatus = 1;
			group.GrpExpSchOrAct = 0;
			group.GrpRegularPayrollCodeId = nRegular;
			group.GrpOtPayrollCodeId = nOvertime;
			group.GrpOt2PayrollCodeId = nOvertime;
			return Convert.ToInt32(group.Insert().GetValueAsDecimal("Identity", 0));
		}

		static int AddEmployee(string sFirst, string sLast, int nGroup, string sListId)
		{
			WtDepartment dept = new WtDepartment();
			dept.NullColumn(WtDepartment.CD_DEPT_ID);
			dept.DeptName = "QB " + sListId;
			dept.RecordStatus = 1;
			int nDept = Convert.ToInt32(dept.Insert().GetValueAsDecimal("Identity", 0));

			WtEmployee emp = new WtEmployee();
			emp.NullColumn(WtEmployee.CD_EMP_KEY);
			emp.EmpFname = sFirst;
			emp.EmpLname = sLast;
			emp.GroupId = nGroup;
			emp.DeptId = nDept;
			emp.NeverExportPayroll = false;
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.HourlyEmp = "1";
			emp.QbEntityrefListid = sListId;
			return Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));
		}

		static void AddTimecard(int nEmp, DateTime day, int nRegular, int nOvertime)
		{
			WtTimecards tc = new WtTimecards();
			tc.TcEmp = nEmp;
			tc.TcDate = Members.DateTimeToTcDate(day);
			tc.TcRegHrs = nRegular;
			tc.TcOvtHrs = nOvertime;
			tc.TcOvt2Hrs = 0;
			tc.TcOthHrs = 0;
			tc.Insert();
		}

		/// <summary>
		/// An unpaid absence of nMinutes on day, under a new absence code of the payroll code nPayrollCode.
		/// </summary>
		static void AddAbsence(int nEmp, DateTime day, int nMinutes, int nPayrollCode)
		{
			WtAbsentCodes code = new WtAbsentCodes();
			code.NullColumn(WtAbsentCodes.CD_ABS_CODE);
			code.AbsReason = "QB " + Unique();
			code.AbsPaid = 0;
			code.AbsOvertime = 0;
			code.AbsPayCode = nPayrollCode;
			code.DefaultTime = 0;
			code.RecordStatus = 1;

			WtAbsences absence = new WtAbsences();
			absence.NullColumn(WtAbsences.CD_ABSENCE_ID);
			absence.EmpKey = nEmp;
			absence.AbsenceDate = day.Date;
			absence.AbsenceTime = nMinutes;
			absence.AbsenceCode = Convert.ToInt32(code.Insert().GetValueAsDecimal("Identity", 0));
			absence.RecordStatus = 1;
			absence.Insert();
		}

		static void ChooseQuickBooks(ImportExportWizard wizard)
		{
			Field<RadioButton>(wizard, "radioButton1").Checked = false;
			Field<RadioButton>(wizard, "radioButton2").Checked = true;
		}
	}
}
