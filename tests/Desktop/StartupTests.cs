using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Pelmevia.Utility;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// The desktop program's start-up as MainApp joins it: the main window's Load (AppSetup) connects to
	/// the Time Server named by the HKCU "Time Server Name"/"Time Server Port" over remoting
	/// (InitializeService), takes its startup packet, opens the database it names (InitializeDatabase),
	/// shows the trial's activation form ("Activate Later"), logs in through WtLogin (globals require a
	/// log-in) and shows the main window; then every menu and toolbar item of that window.
	/// Runs under Xvfb: a timer on the window's thread answers the modal forms and message boxes.
	/// The first-run assistant (HKCU Options "Assistant") and the server time-zone prompt
	/// (globals.sys_server_time_zone) are set as done, the update check (HKCU "AutoCheck") as off.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class StartupTests
	{
		const string USER_OPTIONS = "Software\\Wasp Technologies\\CyvaVik5\\Options";
		static readonly string[] s_userValues = { "Time Server Name", "Time Server Port", "Assistant", "AutoCheck", "AppX", "AppY", "AppW", "AppH", "PayrollExportCode" };

		readonly SqlServerFixture m_sql;
		readonly TimeServer m_server;

		public StartupTests(SqlServerFixture sql)
		{
			m_sql = sql;
			m_server = TimeServer.Get(sql);
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void StartUpConnectsToTheTimeServerLogsInAndShowsTheMainWindow()
		{
			bool bVisible = false, bLoggedIn = false;
			string sTitle = null;
			int nOtherLogin = 0;
			Session session = RunMainWindow((main, s) =>
			{
				bVisible = main.Visible;
				sTitle = main.Text;
				bLoggedIn = (bool)typeof(MainApp).GetField("m_bLoggedIn", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
				// the service counts the log-in: under the trial one user at a time
				nOtherLogin = m_server.Remote.UserLoggedIn(s.EmpKey + 100000, "10.0.0.99");
				if (nOtherLogin == 0)
					m_server.Remote.UserLoggingOut(s.EmpKey + 100000, "10.0.0.99");
			}, (s) =>
			{
				// what start-up left behind (read before the test puts its statics back)
				Assert.Equal("127.0.0.1", Members.m_sServer);
				Assert.Equal(m_server.ServicePort, Members.m_nPort);
				Assert.NotNull(Members.m_RemoteObject);
				Assert.StartsWith("7.0", Members.m_StartupPacket.sServerVersion);
				Assert.Equal("CyvaVik", WtDbConnectionMgr.DatabaseName);
				Assert.Contains("127.0.0.1," + m_sql.Port, WtDbConnectionMgr.ConnectionString);
				Assert.Equal(s.EmpKey, Members.LoggedInEmployee);
				Assert.Equal(1, Members.m_LoggedInEmployee.EmpSecuritylevel);
			}, true);

			Assert.True(session.Errors.Count == 0, string.Join("\n", session.Errors));
			// the trial's activation form with days left; the log-in form, where the support log-in "su"
			// is refused (no password of the day is made) and the test's user logs in; then only, when
			// the database holds timecards but no totals yet (left by other tests), the first-run
			// preparation of the totals: its note and its progress window
			string[] expected = { "form:FormActivateLicense", "form:WtLogin", "message:Login Failed: Invalid User Name or Password.", "form:WtLogin" };
			Assert.Equal(expected, session.Events.Take(4).ToArray());
			Assert.True(session.Events.Skip(4).All(e => e.StartsWith("message:Version 6 First Run:") || e == "form:Progress"), session.Describe());
			Assert.True(session.DaysLeft > 0 && session.DaysLeft <= 30, "days left shown: " + session.DaysLeft);
			Assert.True(bVisible);
			Assert.True(bLoggedIn);
			Assert.Equal("CyvaVik (Startup, Sam) - Administrator", sTitle);
			Assert.NotEqual(0, nOtherLogin);
		}

		// Items left out: File > Exit (Application.Exit ends the program), File > Check For Updates
		// (a background job whose answer is shown from its own thread; tests/Desktop/UpdateCheckTests),
		// File > Print Setup (the printer's page setup, a job on the printers of the machine) and
		// File > Clear Grid Settings (deletes the saved grid layouts; opens nothing).
		static readonly string[] s_leftOut = { "menuExit", "menuCheckForUpdates", "menuPrintSetup", "miClearGridSettings" };

		[Fact]
		public void EveryMenuAndToolbarItemOpensItsFormWithoutAnError()
		{
			// what the employee, holiday and payroll items need before they open their forms: a group
			// and a department, a holiday, a payroll export method (QuickBooks needs no scheme file)
			string sName = "Start " + Guid.NewGuid().ToString("N").Substring(0, 8);
			m_sql.Exec("INSERT INTO groups (grp_name, record_status) VALUES (@p0, 1)", sName);
			m_sql.Exec("INSERT INTO department (dept_name, record_status) VALUES (@p0, 1)", sName);
			m_sql.Exec("INSERT INTO stat_holidays (stat_date, stat_holiday, stat_processed) VALUES (@p0, @p1, 'N')", DateTime.Today.AddDays(7), sName);
			// employees without a base time zone (only direct inserts of other tests make them; the
			// program's own employee form and import set one) put an empty zone in the DST form's list
			int nNoZone = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM employee WHERE record_status = 1 AND (base_time_zone IS NULL OR base_time_zone = '')"));
			List<string> items = new List<string>();
			Session session;
			try
			{
				session = RunMainWindow((main, s) =>
				{
					using (RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_OPTIONS))
						key.SetValue("PayrollExportCode", "Q");
					ClickEach(main, s, items);
				}, null);
			}
			finally
			{
				m_sql.Exec("DELETE FROM groups WHERE grp_name = @p0", sName);
				m_sql.Exec("DELETE FROM department WHERE dept_name = @p0", sName);
				m_sql.Exec("DELETE FROM stat_holidays WHERE stat_holiday = @p0", sName);
			}

			Assert.True(session.Errors.Count == 0, string.Join("\n", session.Errors));
			Assert.Equal(s_opens.Keys.OrderBy(k => k), items.OrderBy(k => k));
			List<string> faults = new List<string>();
			foreach (string sItem in items)
			{
				List<string> seen = session.ByItem[sItem];
				if (s_opens[sItem] != null && !seen.Contains("form:" + s_opens[sItem]))
					faults.Add(sItem + " did not open " + s_opens[sItem]);
				foreach (string sEvent in seen)
				{
					// the payroll export's own note: no employee has a QuickBooks id yet (the export
					// method is QuickBooks); the form opens after it
					if (sEvent.StartsWith("message:No Employees: You have selected QuickBooks") && sItem.EndsWith("Payroll"))
						continue;
					// DSTUpdate_Load reads the selected zone (LoadGroups) before its zone list is
					// filled, and logs that; the zone's selection then loads the groups (first commit)
					if (sEvent.Contains("Exception in GetSelectedTimeZoneInformation") && sItem == "menuDST")
						continue;
					if (nNoZone > 0 && sItem == "menuDST" && sEvent.StartsWith("log:"))
						continue;
					if (sEvent.StartsWith("message:") || sEvent.StartsWith("log:"))
						faults.Add(sItem + ": " + sEvent);
				}
			}
			Assert.True(faults.Count == 0, string.Join("\n", faults) + "\n\nall: " + session.Describe());
		}

		// each item and the form it opens; File > Log Off logs in again (WtLogin); Help > Online Help
		// opens nothing: no help file (.chm) is installed
		static readonly Dictionary<string, string> s_opens = new Dictionary<string, string>
		{
			{ "menuServerTimeZone", "ServerTimeZone" }, { "menuAssistant", "SystemSetup" }, { "menuLock", "WtLogin" },
			{ "menuPayroll", "FormPayrollExport" }, { "menuHolidays", "ProcessHolidays" }, { "menuApproval", "Approvals" },
			{ "menuItemSetupEmailAlerts", "FormAlertSetup" }, { "menuItemReportSchedules", "FormAutomatic" },
			{ "menuDST", "DSTUpdate" }, { "menuArchive", "FormArchive" }, { "menuRestore", "FormRestore" },
			{ "menuInvalid", "UnprocessedPunches" }, { "menuDatabaseBackup", "BackupDlg" }, { "menuDatabaseRestore", "BackupDlg" },
			{ "menuImportExport", "ImportExportWizard" }, { "menuSetup", "SystemSetup" }, { "menuHelp", null },
			{ "menuAbout", "About" }, { "toolEmployees", "ListEmployees" }, { "toolGroups", "ListGroups" },
			{ "toolTimecards", "ListEmployees" }, { "toolClocks", "FormClockSetup" }, { "toolReports", "FormViewReports" },
			{ "toolPayroll", "FormPayrollExport" }, { "toolSettings", "SystemSetup" }, { "toolLists", "ListDlg" },
		};

		// invokes the Click handler of each menu leaf and toolbar button (OnClick, as a click does)
		static void ClickEach(MainApp main, Session s, List<string> items)
		{
			Dictionary<object, string> names = typeof(MainApp).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(f => typeof(MenuItem).IsAssignableFrom(f.FieldType) || typeof(ToolStripItem).IsAssignableFrom(f.FieldType))
				.ToDictionary(f => f.GetValue(main), f => f.Name);
			List<object> all = new List<object>();
			Leaves(main.Menu.MenuItems, all);
			all.AddRange(Field<ToolStrip>(main, "toolStrip").Items.Cast<object>());
			MethodInfo menuClick = typeof(MenuItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
			MethodInfo toolClick = typeof(ToolStripItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
			foreach (object item in all)
			{
				string sName = names[item];
				if (s_leftOut.Contains(sName))
					continue;
				items.Add(sName);
				s.Begin(sName);
				try
				{
					(item is MenuItem ? menuClick : toolClick).Invoke(item, new object[] { EventArgs.Empty });
				}
				catch (TargetInvocationException ex)
				{
					s.Errors.Add(sName + ": " + ex.InnerException);
				}
				s.Begin(null);
			}
		}

		static void Leaves(Menu.MenuItemCollection items, List<object> into)
		{
			foreach (MenuItem item in items)
			{
				if (item.MenuItems.Count > 0)
					Leaves(item.MenuItems, into);
				else if (item.Text != "-")
					into.Add(item);
			}
		}

		/// <summary>
		/// Adds an administrator with a log-in, requires log-in in globals with the server time zone set,
		/// points the HKCU settings at the test Time Server and runs the main window on an STA thread:
		/// shown (its Load runs start-up), whileShown, closed. Everything changed is put back.
		/// </summary>
		Session RunMainWindow(Action<MainApp, Session> whileShown, Action<Session> afterClose, bool bTrySuFirst = false)
		{
			Session session = new Session();
			session.TrySuFirst = bTrySuFirst;
			string sId = Guid.NewGuid().ToString("N").Substring(0, 8);
			session.Login = "st" + sId;
			session.Password = "pw" + sId;
			WtEmployee emp = new WtEmployee();
			emp.NullColumn("emp_key");
			emp.BadgeNo = sId.Substring(0, 6);
			emp.EmpLname = "Startup";
			emp.EmpFname = "Sam";
			emp.EmpMname = "";
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.EmpLogin = session.Login;
			emp.EmpPassword = WaspCrypt.Encrypt(session.Password);
			emp.EmpSecuritylevel = 1;
			emp.BaseTimeZone = "Eastern Standard Time";
			session.EmpKey = Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));

			object oldLogonReq = null, oldZone = null;
			using (var c = m_sql.Open("CyvaVik"))
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = "SELECT sys_logon_req, sys_server_time_zone FROM globals WHERE sys_id = 1";
				using (var r = cmd.ExecuteReader())
				{
					r.Read();
					oldLogonReq = r.GetValue(0);
					oldZone = r.GetValue(1);
				}
			}
			SetGlobals((int)EnumGlobals.SysLogonReq.LoginRequired, Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey);

			Dictionary<string, object> oldUser = new Dictionary<string, object>();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_OPTIONS))
			{
				foreach (string sName in s_userValues)
					oldUser[sName] = key.GetValue(sName);
				key.SetValue("Time Server Name", "127.0.0.1");
				key.SetValue("Time Server Port", m_server.ServicePort);
				key.SetValue("Assistant", 1);
				key.SetValue("AutoCheck", 1);
			}

			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			CyvaVikDataInterface oldData = Members.m_RemoteDatabaseObject;
			string oldBase = WaspRegistry.BaseProductKey;
			string oldLogFile = WaspLogger.LogFileName;
			int oldLogLevel = WaspLogger.LogLevel;
			string oldConnection = WtDbConnectionMgr.ConnectionString;
			string oldDatabase = WtDbConnectionMgr.DatabaseName;
			Exception error = null;
			try
			{
				// start-up makes its own remote object (InitializeService)
				Members.m_RemoteObject = null;
				Members.m_RemoteDatabaseObject = null;
				Thread ui = new Thread(() =>
				{
					ThreadExceptionEventHandler onError = (s, e) => session.Errors.Add("thread exception: " + e.Exception);
					Application.ThreadException += onError;
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					try
					{
						timer.Interval = 100;
						timer.Tick += (s, e) => session.Tick();
						timer.Start();

						MainApp main = new MainApp();
						main.Show();
						Application.DoEvents();
						whileShown(main, session);
						main.Close();
						Application.DoEvents();
					}
					catch (Exception ex)
					{
						error = ex;
					}
					finally
					{
						timer.Dispose();
						Application.ThreadException -= onError;
					}
				});
				ui.IsBackground = true;
				ui.SetApartmentState(ApartmentState.STA);
				ui.Start();
				Assert.True(ui.Join(300000), "the main window did not close; seen: " + session.Describe());
				Assert.Null(error);
				if (afterClose != null)
					afterClose(session);
			}
			finally
			{
				Members.m_RemoteObject = oldRemote;
				Members.m_RemoteDatabaseObject = oldData;
				WaspRegistry.BaseProductKey = oldBase;
				WaspLogger.LogFileName = oldLogFile;
				WaspLogger.LogLevel = oldLogLevel;
				WtDbConnectionMgr.ConnectionString = oldConnection;
				WtDbConnectionMgr.DatabaseName = oldDatabase;
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_OPTIONS))
				{
					foreach (KeyValuePair<string, object> value in oldUser)
					{
						if (value.Value == null)
							key.DeleteValue(value.Key, false);
						else
							key.SetValue(value.Key, value.Value);
					}
				}
				SetGlobals(oldLogonReq, oldZone);
				WtEmployee added = new WtEmployee();
				added.AddKeyField("emp_key");
				added.EmpKey = session.EmpKey;
				added.Delete();
			}
			return session;
		}

		void SetGlobals(object logonReq, object zone)
		{
			using (var c = m_sql.Open("CyvaVik"))
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = "UPDATE globals SET sys_logon_req = @p0, sys_server_time_zone = @p1 WHERE sys_id = 1";
				cmd.Parameters.AddWithValue("@p0", logonReq ?? DBNull.Value);
				cmd.Parameters.AddWithValue("@p1", zone ?? DBNull.Value);
				cmd.ExecuteNonQuery();
			}
		}

		object Scalar(string sSql)
		{
			using (var c = m_sql.Open("CyvaVik"))
			using (var cmd = c.CreateCommand())
			{
				cmd.CommandText = sSql;
				return cmd.ExecuteScalar();
			}
		}

		/// <summary>
		/// Answers the innermost open form on each tick: the activation form with "Activate Later", the
		/// log-in form with the test's user; any other form or message box is recorded and closed.
		/// </summary>
		sealed class Session
		{
			public int EmpKey;
			public string Login, Password;
			public int DaysLeft = -1;
			public bool TrySuFirst;
			public readonly List<string> Errors = new List<string>();
			public readonly List<string> Events = new List<string>();
			public readonly Dictionary<string, List<string>> ByItem = new Dictionary<string, List<string>>();
			readonly Dictionary<Form, int> m_tries = new Dictionary<Form, int>();
			string m_sItem;
			long m_nLogLength;
			int m_nLogins;
			bool m_bBusy;

			// errors the handlers catch and only log: the error lines (levels 100-199) the program's log
			// file gained while an item ran are recorded as "log:" events of that item
			public void Begin(string sItem)
			{
				string sLog = WaspLogger.LogFileName;
				if (m_sItem != null && File.Exists(sLog) && new FileInfo(sLog).Length > m_nLogLength)
				{
					using (FileStream f = new FileStream(sLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						f.Seek(m_nLogLength, SeekOrigin.Begin);
						foreach (string sLine in new StreamReader(f).ReadToEnd().Split('\n'))
						{
							string[] parts = sLine.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
							WtLogLevel level;
							if (parts.Length == 4 && Enum.TryParse(parts[2], out level) && (int)level >= 100 && (int)level < 200)
								Record("log:" + sLine.Trim());
						}
					}
				}
				m_sItem = sItem;
				if (sItem != null)
					ByItem[sItem] = new List<string>();
				m_nLogLength = File.Exists(sLog) ? new FileInfo(sLog).Length : 0;
			}

			void Record(string sEvent)
			{
				Events.Add(sEvent);
				if (m_sItem != null)
					ByItem[m_sItem].Add(sEvent);
			}

			public string Describe()
			{
				return string.Join(" | ", Events) + (ByItem.Count > 0 ? "\n" + string.Join("\n", ByItem.Select(p => p.Key + ": " + string.Join(" | ", p.Value))) : "");
			}

			public void Tick()
			{
				if (m_bBusy)
					return;
				m_bBusy = true;
				try
				{
					// every form is recorded when first seen; only modal ones are answered (a non-modal
					// one, e.g. Progress, is closed by the code that shows it)
					Form[] open = Application.OpenForms.Cast<Form>().Where(f => !(f is MainApp) && f.Visible && !f.IsDisposed).ToArray();
					foreach (Form f in open)
					{
						if (m_tries.ContainsKey(f))
							continue;
						m_tries[f] = 0;
						FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						if (text != null)
							Record("message:" + f.Text + ": " + text.GetValue(f));
						else
							Record("form:" + f.GetType().Name);
					}
					Form form = open.Where(f => f.Modal).LastOrDefault();
					if (form == null)
						return;
					int nTries = m_tries[form]++;
					if (form is FormActivateLicense)
					{
						DaysLeft = int.Parse(Field<TextBox>(form, "txtDaysLeft").Text);
						Button later = Field<Button>(form, "btnActivateLater");
						if (later.Enabled)
						{
							later.PerformClick();
							return;
						}
					}
					else if (form is WtLogin && m_nLogins < 3)
					{
						// the same form is shown again after a refused log-in: recorded again
						m_nLogins++;
						m_tries.Remove(form);
						bool bSu = TrySuFirst && m_nLogins == 1;
						((WtLogin)form).tbLogin.Text = bSu ? "su" : Login;
						((WtLogin)form).tbPassword.Text = bSu ? "support" : Password;
						form.AcceptButton.PerformClick();
						return;
					}
					if (nTries > 20)
					{
						Errors.Add(form.GetType().Name + " (" + form.Text + ") would not close");
						form.Dispose();
					}
					else
						form.Close();
				}
				catch (Exception ex)
				{
					Errors.Add("while answering a form: " + ex);
				}
				finally
				{
					m_bBusy = false;
				}
			}
		}
	}
}
