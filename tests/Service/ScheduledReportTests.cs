/*
 * Saves two report schedules through the Tools > Scheduled Reports form, one for each of two new
 * departments, then waits for the Time Server to mail each export to that department's employee.
 * The test first adds the departments, employees and timecards straight to CyvaVik. It then points
 * the "Path" registry value at the test folder and raises the server's key level. Mails are read
 * from the server's mail folder, and each CSV attachment is decoded and checked. The finally block
 * puts back the key level and "Path" and deletes every row the test added.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

using ClockSetup;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Tests.Support;
using Pelmevia.Utility;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Service
{
	/// <summary>
	/// A report schedule saved in Tools > Scheduled Reports (FormAutomatic) is run by the Time Server's schedule
	/// loop at a key level that runs reports: the built-in Timecard Summary (report 4, under the "Path" folder's
	/// Reports) is rendered by WaspReportCreator for the department picked, exported and mailed to the SMTP
	/// stand-in. Runs under Xvfb; the loop looks at the schedules once a minute.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class ScheduledReportTests
	{
		readonly TimeServer m_server;
		readonly SqlServerFixture m_sql;

		public ScheduledReportTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
			m_sql = sql;
			// These connection settings are static, so they stay set for the rest of the process
			// after this test.
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void ReportScheduleSavedInTheFormIsExportedAndMailedForItsDepartment()
		{
			// Eight hex characters keep every name, description and address unique, so rows
			// already in the shared database never match; the cleanup's LIKE patterns use the same
			// suffix.
			string sId = Guid.NewGuid().ToString("N").Substring(0, 8);
			string sDescription = "Summary " + sId;
			int nShop = Department("Shop " + sId);
			int nOffice = Department("Office " + sId);
			int nAnn = Employee("Ann" + sId, nShop, "ann" + sId + "@example.com");
			int nBob = Employee("Bob" + sId, nOffice, "bob" + sId + "@example.com");
			// These hours values, 480 for Ann and 450 for Bob, are what the export checks below
			// expect on each employee's row.
			m_sql.Exec("INSERT INTO timecards (tc_emp, tc_date, tc_hours) VALUES (@p0, @p1, @p2)", nAnn, "20310304", 480);
			m_sql.Exec("INSERT INTO timecards (tc_emp, tc_date, tc_hours) VALUES (@p0, @p1, @p2)", nBob, "20310304", 450);

			// The old value is read first so the finally block can write it back.
			string sOldPath = WaspRegistry.GetRegistryValueAsString(TimeServer.PRODUCT_KEY, "Path", "");
			WaspRegistry.SetRegistryValue(TimeServer.PRODUCT_KEY, "Path", AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
			// SetKeyLevel returns the level it replaced, which the finally block sets again.
			int nOldKeyLevel = m_server.SetKeyLevel(2);
			try
			{
				RunOnUiThread(new System.Collections.Generic.List<string>(), () =>
				{
					// one schedule a department, each mailed to (and from) its own employee
					for (int n = 0; n < 2; n++)
					{
						// This is the name as the mail-to list and the exported rows show it, for
						// example "Ann1a2b3c4d, Pat".
						string sName = (n == 0 ? "Ann" : "Bob") + sId + ", Pat";
						FormAutomatic form = new FormAutomatic();
						form.AutomaticScheduleType = FormAutomatic.AutomaticScheduleTypes.ReportSchedule;
						form.Show();
						Application.DoEvents();
						Field<TextBox>(form, "tbDescription").Text = sDescription + n;
						Field<DateTimePicker>(form, "dtTime").Value = DateTime.Now.AddMinutes(-1);
						Field<ComboBox>(form, "cbFrequency").SelectedIndex = 0;
						ComboBox cbReport = Field<ComboBox>(form, "cbReport");
						cbReport.SelectedIndex = cbReport.Items.IndexOf("Timecard Summary");
						Field<ComboBox>(form, "cbExportType").Text = "csv";
						Field<CheckBox>(form, "ckEmail").Checked = true;
						CheckedListBox clbMailTo = Field<CheckedListBox>(form, "clbMailTo");
						clbMailTo.SetItemChecked(clbMailTo.Items.IndexOf(sName), true);
						ComboBox cbMailFrom = Field<ComboBox>(form, "cbMailFrom");
						cbMailFrom.SelectedIndex = cbMailFrom.Items.IndexOf(sName);
						foreach (DataGridViewRow row in Field<DataGridView>(form, "dgParameters").Rows)
						{
							string sParameter = (string)row.Cells[0].Value;
							// pDeptId gets the department key of this schedule, pStartDate gets
							// 2031-03-03, and every other parameter gets 2031-03-09, a range that
							// holds the 2031-03-04 timecards.
							row.Cells[1].Value = sParameter == "pDeptId" ? (n == 0 ? nShop : nOffice).ToString() : sParameter == "pStartDate" ? "2031-03-03" : "2031-03-09";
						}
						Field<Button>(form, "btnSave").PerformClick();
						form.Close();
					}
				}, "saving the report schedule");

				for (int n = 0; n < 2; n++)
				{
					string sMail = null;
					// This waits up to 240 tries, one second apart, for the mail whose subject
					// ends in this schedule's 0 or 1.
					for (int i = 0; i < 240 && sMail == null; i++)
					{
						sMail = Directory.GetFiles(m_server.MailFolder, "*.eml").Select(File.ReadAllText).FirstOrDefault(m => m.Contains("Subject: " + sDescription + n));
						if (sMail == null)
							Thread.Sleep(1000);
					}
					Assert.NotNull(sMail);
					Assert.Contains("X-Envelope-To: " + (n == 0 ? "ann" : "bob") + sId + "@example.com", sMail);
					// Each schedule's mail must go only to its own employee.
					Assert.DoesNotContain("X-Envelope-To: " + (n == 0 ? "bob" : "ann") + sId + "@example.com", sMail);
					// The pattern matches the attachment's filename header, skips the remaining
					// part headers up to the blank line, and captures the base64 body lines.
					Match attachment = Regex.Match(sMail, "filename=\"?TimecardSummary_[^\r\n]*\\.csv\"?\r?\n(?:[^\r\n]+\r?\n)*\r?\n([A-Za-z0-9+/=\r\n]+)");
					Assert.True(attachment.Success, "no export attached");
					// The base64 body is wrapped over several lines, so the line breaks are
					// removed before decoding.
					string sExport = Encoding.UTF8.GetString(Convert.FromBase64String(attachment.Groups[1].Value.Replace("\r", "").Replace("\n", "")));
					// Each row is name, department and hours, separated by tabs.
					Assert.Contains(n == 0 ? "Ann" + sId + ", Pat\tShop " + sId + "\t480" : "Bob" + sId + ", Pat\tOffice " + sId + "\t450", sExport);
					Assert.DoesNotContain((n == 0 ? "Bob" : "Ann") + sId, sExport);
				}
			}
			finally
			{
				m_server.SetKeyLevel(nOldKeyLevel);
				WaspRegistry.SetRegistryValue(TimeServer.PRODUCT_KEY, "Path", sOldPath);
				// The pattern's "_" matches exactly one character, which covers descriptions
				// ending in 0 or 1. The child rows are deleted before the schedules because their
				// subqueries need the schedules rows.
				m_sql.Exec("DELETE FROM report_schedule_parameters WHERE schedule_id IN (SELECT schedule_id FROM schedules WHERE description LIKE @p0)", sDescription + "_");
				m_sql.Exec("DELETE FROM schedules_email_settings WHERE schedule_type = 6 AND schedule_code IN (SELECT schedule_id FROM schedules WHERE description LIKE @p0)", sDescription + "_");
				m_sql.Exec("DELETE FROM schedules_alerts_address_book WHERE schedule_type = 6 AND schedule_code IN (SELECT schedule_id FROM schedules WHERE description LIKE @p0)", sDescription + "_");
				m_sql.Exec("DELETE FROM schedules WHERE description LIKE @p0", sDescription + "_");
				m_sql.Exec("DELETE FROM timecards WHERE tc_emp IN (@p0, @p1)", nAnn, nBob);
				m_sql.Exec("DELETE FROM employee WHERE emp_key IN (@p0, @p1)", nAnn, nBob);
				m_sql.Exec("DELETE FROM department WHERE dept_id IN (@p0, @p1)", nShop, nOffice);
			}
		}

		static int Department(string sName)
		{
			WtDepartment dept = new WtDepartment();
			dept.DeptName = sName;
			// Takes the "Identity" value that Insert returns, or 0 when there is none, as the new
			// department's key.
			return Convert.ToInt32(dept.Insert().GetValueAsDecimal("Identity", 0));
		}
	}
}
