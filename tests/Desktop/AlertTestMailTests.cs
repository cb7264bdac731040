using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// E-mail alert setup (FormAlertSetup): its "Test e-mail" button (buttonTestEmail_Click): the message is
	/// composed in WtFormSendmailMessage to an employee's address picked from the list, and sent through
	/// the Time Server's SMTP settings to the SMTP stand-in; an alert saved there is mailed by the Time Server.
	/// Runs under Xvfb: the dialogs are filled and closed from a timer while they are shown.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class AlertTestMailTests
	{
		readonly TimeServer m_server;
		readonly SqlServerFixture m_sql;

		public AlertTestMailTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
			m_sql = sql;
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void TestMailGoesToTheAddressPickedFromTheEmployees()
		{
			string sId = Guid.NewGuid().ToString("N").Substring(0, 8);
			string sAddress = "pat" + sId + "@example.com";
			WtEmployee emp = new WtEmployee();
			emp.NullColumn("emp_key");
			emp.BadgeNo = sId.Substring(0, 6);
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.Email = sAddress;
			int nEmpKey = Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));

			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			Members.m_RemoteObject = m_server.Remote;
			bool bListed = false;
			int nStage = 0;
			Exception error = null;
			try
			{
				Thread ui = new Thread(() =>
				{
					try
					{
						System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
						timer.Interval = 100;
						timer.Tick += (s, e) =>
						{
							WtMultiPick pick = Application.OpenForms.OfType<WtMultiPick>().FirstOrDefault(f => f.Visible);
							if (nStage == 1 && pick != null)
							{
								nStage = 2;
								ListBox available = Field<ListBox>(pick, "lbAvailable");
								bListed = available.Items.Contains(sAddress);
								available.SelectedItem = sAddress;
								Field<Button>(pick, "btnAdd").PerformClick();
								Field<Button>(pick, "btnOK").PerformClick();
								return;
							}
							WtFormSendmailMessage dlg = Application.OpenForms.OfType<WtFormSendmailMessage>().FirstOrDefault(f => f.Visible);
							if (nStage == 0 && dlg != null)
							{
								// "To..." opens the pick list (after this tick, from the dialog's own loop)
								nStage = 1;
								dlg.BeginInvoke(new MethodInvoker(() => Field<Button>(dlg, "btnTo").PerformClick()));
							}
							else if (nStage == 2 && pick == null && dlg != null)
							{
								timer.Stop();
								Field<TextBox>(dlg, "tbFrom").Text = "alerts@example.com";
								Field<TextBox>(dlg, "tbSubject").Text = "Test " + sId;
								Field<TextBox>(dlg, "tbBody").Text = "Alert mail works.";
								Field<Button>(dlg, "btnOK").PerformClick();
							}
						};
						timer.Start();

						Type tAlerts = typeof(WtFormSendmailMessage).Assembly.GetType("Pelmevia.NorlaNor.FormAlertSetup", true);
						object alerts = FormatterServices.GetUninitializedObject(tAlerts);
						tAlerts.GetMethod("buttonTestEmail_Click", BindingFlags.NonPublic | BindingFlags.Instance)
							.Invoke(alerts, new object[] { null, EventArgs.Empty });
						timer.Dispose();
					}
					catch (Exception ex)
					{
						error = ex;
					}
				});
				ui.IsBackground = true;
				ui.SetApartmentState(ApartmentState.STA);
				ui.Start();
				Assert.True(ui.Join(60000), "the test mail dialogs were not closed (step " + nStage + ")");
				Assert.Null(error);
				Assert.True(bListed);

				string sMail = null;
				for (int i = 0; i < 150 && sMail == null; i++)
				{
					sMail = Directory.GetFiles(m_server.MailFolder, "*.eml").Select(File.ReadAllText).FirstOrDefault(m => m.Contains("Test " + sId));
					if (sMail == null)
						Thread.Sleep(200);
				}
				Assert.NotNull(sMail);
				Assert.Contains("X-Envelope-To: " + sAddress, sMail);
				Assert.Contains("Alert mail works.", sMail);
			}
			finally
			{
				Members.m_RemoteObject = oldRemote;
				WtEmployee added = new WtEmployee();
				added.AddKeyField("emp_key");
				added.EmpKey = nEmpKey;
				added.Delete();
			}
		}
	
		/// <summary>
		/// The incomplete timecards alert (notification 1001), saved once for now to the affected employee and his
		/// manager with the manager as return address, is mailed on the Time Server's schedule pass (clock polling on)
		/// for an employee with an odd number of punches yesterday: to him and to the manager, from the manager.
		/// </summary>
		[Fact]
		public void IncompleteTimecardsAlertSavedInTheFormIsMailedFromItsReturnAddress()
		{
			string sId = Guid.NewGuid().ToString("N").Substring(0, 8);
			WtDepartment dept = new WtDepartment();
			dept.NullColumn(WtDepartment.CD_DEPT_ID);
			dept.DeptName = "Alerts " + sId;
			dept.RecordStatus = 1;
			int nDeptId = Convert.ToInt32(dept.Insert().GetValueAsDecimal("Identity", 0));
			WtGroups group = new WtGroups();
			group.GrpName = "Alerts " + sId;
			group.RecordStatus = 1;
			decimal dGroupId = group.Insert().GetValueAsDecimal("Identity", 0);
			int nManager = Employee("Boss" + sId, nDeptId, "boss" + sId + "@example.com", dGroupId);
			int nEmployee = Employee("Late" + sId, nDeptId, "late" + sId + "@example.com", dGroupId, nManager);
			WtAttendancePunches punch = new WtAttendancePunches();
			punch.TcEmp = nEmployee;
			punch.TcDate = DateTime.Today.AddDays(-1);
			punch.TcTime = DateTime.Today.AddDays(-1).AddHours(8);
			punch.TcType = 1;
			punch.Insert();

			try
			{
				string[] mails = MailsOfAlert(FormAlertSetup.AlertItemsEnum.ScheduleEmailReportIncompleteTimecards, form =>
				{
					Field<CheckBox>(form, "checkBoxEffectedEmployee").Checked = true;
					Field<CheckBox>(form, "checkBoxEmployeeManager").Checked = true;
					Field<RadioButton>(form, "radioButtonOnce").Checked = true;
				}, "Boss" + sId + ",Pat", new[] { "buttonMoreFrom" }, m => m.Contains("Late" + sId), 180);
				Assert.Equal(2, mails.Length);
				Assert.All(mails, m => Assert.Contains("X-Envelope-From: boss" + sId + "@example.com", m));
				Assert.Contains(mails, m => m.Contains("X-Envelope-To: late" + sId + "@example.com"));
				Assert.Contains(mails, m => m.Contains("X-Envelope-To: boss" + sId + "@example.com"));
			}
			finally
			{
				m_sql.Exec("delete from schedules where type = 5 and clock_id = 1001; " +
					"delete from schedules_email_settings where schedule_type = 5 and schedule_code = 1001; " +
					"delete from schedules_alerts_address_book where schedule_type = 5 and schedule_code = 1001; " +
					"delete from attendance_punches where tc_emp = @p0; delete from employee where emp_key in (@p0, @p1); " +
					"delete from department where dept_id = @p2; delete from groups where grp_id = @p3", nEmployee, nManager, nDeptId, dGroupId);
			}
		}

		/// <summary>
		/// "E-mail on backup failure", saved to an administrator with him as return address, is mailed each time a
		/// backup schedule fails (its folder does not exist), not only the first: the alert of the first failure is run
		/// and made inactive on the Time Server's passes before the next failure queues an alert of its own.
		/// </summary>
		[Fact]
		public void BackupFailingTwiceMailsItsAlertTwice()
		{
			string sId = Guid.NewGuid().ToString("N").Substring(0, 8);
			int nAdmin = Employee("Admin" + sId, 0, "admin" + sId + "@example.com");
			WtEmployee admin = new WtEmployee();
			admin.AddKeyField("emp_key");
			admin.EmpKey = nAdmin;
			admin.EmpSecuritylevel = (int)Members.SecurityLevel.WT_SECURITY_ADMIN;
			admin.Update();
			WtSchedules backup = new WtSchedules();
			backup.Active = 1;
			backup.Type = WtSchedules.BACKUP_SCHEDULE;
			backup.ScheduleTime = DateTime.Now.AddMinutes(-1);
			backup.FileName = "missing" + sId + "/backup.bkp";
			int nBackup = Convert.ToInt32(backup.Insert().GetValueAsDecimal("Identity", 0));

			try
			{
				// the administrator, then the return address
				string[] mails = MailsOfAlert(FormAlertSetup.AlertItemsEnum.EmailOnBackupFail, form => Field<CheckBox>(form, "checkBoxSelectedAdmins").Checked = true,
					"Admin" + sId + ",Pat", new[] { "buttonMoreAdmins", "buttonMoreFrom" }, m => m.Contains("X-Envelope-To: admin" + sId + "@example.com"), 480);
				Assert.Equal(2, mails.Length);
				Assert.All(mails, m => Assert.Contains("missing" + sId, m));
			}
			finally
			{
				m_sql.Exec("delete from schedules where schedule_id = @p0 or (type = 4 and clock_id = @p0); " +
					"delete from schedules_email_settings where schedule_type = 3; delete from schedules_alerts_address_book where schedule_type = 3; " +
					"delete from employee where emp_key = @p1", nBackup, nAdmin);
			}
		}

		/// <summary>
		/// Saves the alert in FormAlertSetup (the event ticked, fill, sPicked picked from the employees under each
		/// "..." button named) with the Time Server's connection, turns clock polling on and returns the mails that
		/// mine picks out once two have come or nSeconds have passed; the connection and polling are put back.
		/// </summary>
		string[] MailsOfAlert(FormAlertSetup.AlertItemsEnum item, Action<FormAlertSetup> fill, string sPicked, string[] pickButtons, Func<string, bool> mine, int nSeconds)
		{
			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			Members.m_RemoteObject = m_server.Remote;
			bool bOldPolling = m_server.Remote.GetServerProperties().bPollingClocks;
			try
			{
				RunOnUiThread(new List<string>(), () =>
				{
					FormAlertSetup form = new FormAlertSetup();
					form.Show();
					Application.DoEvents();
					CheckedListBox events = Field<CheckedListBox>(form, "checkedListBoxEvents");
					events.SelectedIndex = (int)item;
					events.SetItemChecked(events.SelectedIndex, true);
					fill(form);
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Interval = 100;
					timer.Tick += (s, e) =>
					{
						WtMultiPick pick = Application.OpenForms.OfType<WtMultiPick>().FirstOrDefault(f => f.Visible);
						if (pick == null)
							return;
						Field<ListBox>(pick, "lbAvailable").SelectedItem = sPicked;
						Field<Button>(pick, "btnAdd").PerformClick();
						Field<Button>(pick, "btnOK").PerformClick();
					};
					timer.Start();
					foreach (string sButton in pickButtons)
						Field<Button>(form, sButton).PerformClick();
					timer.Dispose();
					Field<Button>(form, "buttonApplyChanges").PerformClick();
					form.Close();
				}, "saving the alert");
				m_server.Remote.EnableClockPolling(true);

				string[] mails = new string[0];
				for (int i = 0; i < nSeconds && mails.Length < 2; i++)
				{
					Thread.Sleep(1000);
					mails = Directory.GetFiles(m_server.MailFolder, "*.eml").Select(File.ReadAllText).Where(mine).ToArray();
				}
				return mails;
			}
			finally
			{
				m_server.Remote.EnableClockPolling(bOldPolling);
				Members.m_RemoteObject = oldRemote;
			}
		}
	}
}
