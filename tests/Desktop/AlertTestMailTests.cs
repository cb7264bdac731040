using System;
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
	/// E-mail alert setup's "Test e-mail" button (FormAlertSetup.buttonTestEmail_Click): the message is
	/// composed in WtFormSendmailMessage to an employee's address picked from the list, and sent through
	/// the Time Server's SMTP settings to the SMTP stand-in. Runs under Xvfb: the dialogs are filled and
	/// closed from a timer while they are shown.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class AlertTestMailTests
	{
		readonly TimeServer m_server;

		public AlertTestMailTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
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
	}
}
