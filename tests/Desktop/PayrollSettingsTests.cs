using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using CyvaVik;
using Microsoft.Win32;
using Pelmevia.DataAccess;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// System Setup's payroll tab (SystemSetup.SavePayroll): the pay period chosen is stored in the globals
	/// row and shown again when the form is reopened; a change of pay period invalidates the approvals of
	/// the pay periods it applies to (ReCalcTimeCards).
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class PayrollSettingsTests
	{
		// the export folder and format, which the save writes here too
		const string USER_OPTIONS = "Software\\Wasp Technologies\\CyvaVik5\\Options";
		static readonly string[] s_userValues = { "PayrollExportFilePath", "PayrollExportCode" };
		const string COLUMNS = "sys_payperiod, sys_1st_day, sys_pp_first_day, sys_pp_day_one, sys_pp_day_two, sys_export_dir, sys_payroll, sys_payroll_id";

		readonly SqlServerFixture m_sql;
		readonly TimeServer m_server;

		public PayrollSettingsTests(SqlServerFixture sql)
		{
			m_sql = sql;
			m_server = TimeServer.Get(sql);
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		// the first row of a query on the CyvaVik database, with the values as parameters @p0, @p1, ...
		object[] Row(string sSql, params object[] args)
		{
			using (SqlConnection c = m_sql.Open("CyvaVik"))
			using (SqlCommand cmd = new SqlCommand(sSql, c))
			{
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, args[i]);
				using (SqlDataReader r = cmd.ExecuteReader())
				{
					Assert.True(r.Read(), "no row: " + sSql);
					object[] values = new object[r.FieldCount];
					r.GetValues(values);
					return values;
				}
			}
		}

		[Fact]
		public void SemiMonthlyPeriodSavedWithThe28thReopensWithThe28thAndKeepsEarlierApprovals()
		{
			object[] old = Row("SELECT " + COLUMNS + " FROM globals WHERE sys_id = 1");
			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			StartupPacket oldPacket = Members.m_StartupPacket;
			object[] oldUser;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_OPTIONS))
				oldUser = Array.ConvertAll(s_userValues, sName => key.GetValue(sName));
			// approvals of an employee key no employee has: one today and one 40 days ago, an earlier pay period
			// within the 4 prior ones
			int nEmp = -new Random().Next(1000, 1000000);
			DateTime dtToday = m_server.Remote.GetServerTime().Date;
			string sShown = null;
			try
			{
				m_sql.Exec("UPDATE globals SET sys_payperiod = 0, sys_1st_day = 0, sys_pp_day_one = 1, sys_pp_day_two = 16, sys_payroll = '' WHERE sys_id = 1");
				m_sql.Exec("INSERT INTO approvals (emp_key, approval_start, approval_end, record_status) VALUES (@p0, @p1, @p1, 1), (@p0, @p2, @p2, 1)",
					nEmp, dtToday.AddDays(-40), dtToday);
				Members.m_RemoteObject = m_server.Remote;
				Members.m_StartupPacket = (StartupPacket)m_server.Remote.GetStartupPacket();
				Members.PopulateGlobals();
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () =>
				{
					SystemSetup form = new SystemSetup();
					form.Show();
					Application.DoEvents();
					Field<Janus.Windows.UI.Tab.UITab>(form, "tabControl").SelectedIndex = 1;
					Field<ComboBox>(form, "cbPayPeriod").SelectedIndex = 3;
					Field<ComboBox>(form, "cbStart1").SelectedIndex = 0;
					Field<ComboBox>(form, "cbStart2").SelectedIndex = 27;
					// 4 prior periods set, then applying to them unticked
					Field<CheckBox>(form, "cbApplyPrevious").Checked = true;
					Field<NumericUpDown>(form, "numApplyPrevious").Value = 4;
					Field<CheckBox>(form, "cbApplyPrevious").Checked = false;
					Field<Button>(form, "btnSavePayroll").PerformClick();
					form.Close();

					form = new SystemSetup();
					form.Show();
					Application.DoEvents();
					sShown = Field<ComboBox>(form, "cbStart2").Text;
					form.Close();
				}, "the payroll settings");
				Assert.True(messages.Count == 0, string.Join("\n", messages));
				Assert.Equal("28", sShown);
				Assert.Equal(28, Convert.ToInt32(Row("SELECT sys_pp_day_two FROM globals WHERE sys_id = 1")[0]));
				Assert.Equal(1, Convert.ToInt32(Row("SELECT record_status FROM approvals WHERE emp_key = @p0 AND approval_start = @p1", nEmp, dtToday.AddDays(-40))[0]));
				Assert.Equal(2, Convert.ToInt32(Row("SELECT record_status FROM approvals WHERE emp_key = @p0 AND approval_start = @p1", nEmp, dtToday)[0]));
			}
			finally
			{
				m_sql.Exec("UPDATE globals SET sys_payperiod = @p0, sys_1st_day = @p1, sys_pp_first_day = @p2, sys_pp_day_one = @p3, sys_pp_day_two = @p4, "
					+ "sys_export_dir = @p5, sys_payroll = @p6, sys_payroll_id = @p7 WHERE sys_id = 1", old);
				m_sql.Exec("DELETE FROM approvals WHERE emp_key = @p0", nEmp);
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(USER_OPTIONS))
				{
					for (int i = 0; i < s_userValues.Length; i++)
					{
						if (oldUser[i] == null)
							key.DeleteValue(s_userValues[i], false);
						else
							key.SetValue(s_userValues[i], oldUser[i]);
					}
				}
				Members.PopulateGlobals();
				m_server.Remote.UpdateServerGlobals();
				Members.m_RemoteObject = oldRemote;
				Members.m_StartupPacket = oldPacket;
			}
		}
	}
}
