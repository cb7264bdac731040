using System;
using System.Collections.Generic;
using System.Data.SqlClient;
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
	/// Tools > Restore archived data: the archived rows of the chosen dates go back to the live tables and the
	/// Time Server recalculates the weekly totals of each pay period of the range that has totals.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class RestoreArchivedDataTests
	{
		readonly SqlServerFixture m_sql;
		readonly TimeServer m_server;

		public RestoreArchivedDataTests(SqlServerFixture sql)
		{
			m_sql = sql;
			m_server = TimeServer.Get(sql);
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void RestoringADayOfOnePayPeriodRecalculatesItsWeeklyTotals()
		{
			// an employee in a group of his own (the weekly totals read the group's schedule)
			WtGroups group = new WtGroups();
			group.GrpName = "Restore " + Guid.NewGuid().ToString("N").Substring(0, 8);
			for (int nDay = 1; nDay <= 7; nDay++)
			{
				group.SetFieldValue("grp_start" + nDay, new DateTime(2006, 1, nDay, 8, 0, 0));
				group.SetFieldValue("grp_end" + nDay, new DateTime(2006, 1, nDay, 17, 0, 0));
			}
			group.RecordStatus = 1;
			decimal dGroupId = group.Insert().GetValueAsDecimal("Identity", 0);
			WtGroupTemplate template = new WtGroupTemplate();
			template.GroupId = dGroupId;
			template.TemplateOrder = 1;
			template.TemplateType = 3;
			template.Insert();
			int nEmpKey = Employee("Restore", 0, "", dGroupId);

			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			DateTime dtDay = DateTime.MinValue, dtEnd = DateTime.MinValue;
			try
			{
				Members.m_RemoteObject = m_server.Remote;
				Members.PopulateGlobals();
				// the first day of a pay period years back, archived: its timecard (8 hours) and the period's totals
				Members.GetThisPayPeriod(new DateTime(2021, 6, 9), ref dtDay, ref dtEnd);
				m_sql.Exec("INSERT INTO timecards_archive (tc_emp, tc_date, tc_group, tc_hours, tc_reg_hrs) VALUES (@p0, @p1, @p2, 480, 480)",
					nEmpKey, Members.DateTimeToTcDate(dtDay), dGroupId);
				m_sql.Exec("INSERT INTO totals_archive (emp_key, first_day, raw, regular, record_status) VALUES (@p0, @p1, 480, 480, 1)", nEmpKey, dtDay);

				// the day picked as From and To, Restore, Yes
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () =>
				{
					using (FormRestore form = new FormRestore())
					{
						form.Show();
						Field<DateTimePicker>(form, "fromDate").Value = dtDay;
						Field<DateTimePicker>(form, "toDate").Value = dtDay;
						Field<Button>(form, "buttonRestore").PerformClick();
					}
				}, "the restore", "Yes");
				Assert.Contains("Timecard restore successful.", messages);

				// the week of the day is totalled again from the restored timecard
				using (SqlConnection c = m_sql.Open("CyvaVik"))
				{
					SqlCommand select = new SqlCommand("SELECT raw FROM totalsweek WHERE emp_key = @p0 AND first_day = @p1", c);
					select.Parameters.AddWithValue("@p0", nEmpKey);
					select.Parameters.AddWithValue("@p1", Members.GetFirstDayOfThisWeek(dtDay));
					Assert.Equal(480, Convert.ToInt32(select.ExecuteScalar()));
				}
			}
			finally
			{
				Members.m_RemoteObject = oldRemote;
				foreach (string sTable in new[] { "timecards|tc_emp", "timecards_archive|tc_emp", "totals|emp_key", "totals_archive|emp_key", "totalsweek|emp_key" })
				{
					string[] parts = sTable.Split('|');
					m_sql.Exec("DELETE FROM " + parts[0] + " WHERE " + parts[1] + " = @p0", nEmpKey);
				}
				m_sql.Exec("DELETE FROM employee WHERE emp_key = @p0", nEmpKey);
				m_sql.Exec("DELETE FROM group_template WHERE group_id = @p0", dGroupId);
				m_sql.Exec("DELETE FROM groups WHERE grp_id = @p0", dGroupId);
			}
		}
	}
}
