using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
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
	/// The Timecard form as Timecards > View Timecard opens it (ListEmployees.ShowTimeCard hands it the list's
	/// record rows and the picked row's index): a pair of punches typed into a day of the current pay period and
	/// saved reach attendance_punches, and the Time Server computes the day's timecard and the week's totals; punches
	/// cleared leave the day's others as they were.
	/// Runs under Xvfb: a timer fills the shown form (focus moving from cell to cell, as typing does), saves
	/// and closes it. The employee, an administrator in a group of his own, opens his own timecard.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class TimecardTests
	{
		readonly SqlServerFixture m_sql;
		readonly TimeServer m_server;

		public TimecardTests(SqlServerFixture sql)
		{
			m_sql = sql;
			m_server = TimeServer.Get(sql);
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void PunchesTypedIntoTheTimecardOpenedFromTheListAreSavedAndTotalled()
		{
			bool bButtonsInside = false;
			OnTimecard(new double[0], new[] { new[] { "C1R0", "8:00a" }, new[] { "C1R1", "5:00p" }, new[] { "C1R2", "" } }, tc =>
				bButtonsInside = new[] { "btnSave", "btnDone", "btnApprove", "tbPPTotalPunch" }
					.All(sName => tc.ClientRectangle.Contains(Field<Control>(tc, sName).Bounds))
					// Print's choices open from the tool strip, not from its overflow
					&& Field<ToolStripItem>(tc, "toolPrint").Placement == ToolStripItemPlacement.Main,
				(nEmpKey, dtDay) =>
				{
					Assert.True(bButtonsInside, "Save, Done, Approve, the totals or Print lie outside the window");
					Assert.Equal(new[] { dtDay.AddHours(8), dtDay.AddHours(17) },
						Values<DateTime>("SELECT tc_time FROM attendance_punches WHERE tc_emp = @p0 ORDER BY tc_time", nEmpKey));
					// the Time Server's timecard of the day and totals of the week: 9 hours
					Assert.Equal(new[] { 540 }, Values<int>("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", nEmpKey, Members.DateTimeToTcDate(dtDay)));
					Assert.Equal(new[] { 540 }, Values<int>("SELECT raw FROM totalsweek WHERE emp_key = @p0 AND first_day = @p1", nEmpKey, Members.GetFirstDayOfThisWeek(dtDay)));
				});
		}

		[Fact]
		public void PunchesClearedOnTheTimecardLeaveTheOthersAsTheyWereSaved()
		{
			// 9:00a, 1:00p, 1:30p, 3:00p; 1:00p cleared, then 1:30p, moved up into its row
			OnTimecard(new[] { 9, 13, 13.5, 15 }, new[] { new[] { "C1R1", "" }, new[] { "C1R0", null }, new[] { "C1R1", "" }, new[] { "C1R0", null } }, null,
				(nEmpKey, dtDay) =>
				{
					Assert.Equal(new[] { dtDay.AddHours(9), dtDay.AddHours(15) },
						Values<DateTime>("SELECT tc_time FROM attendance_punches WHERE tc_emp = @p0 ORDER BY tc_time", nEmpKey));
					Assert.Equal(new[] { 360 }, Values<int>("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", nEmpKey, Members.DateTimeToTcDate(dtDay)));
				});
		}

		// An administrator in a group of his own, with these punches (hours) on the second day shown, opens his own
		// timecard; the cells are typed into in turn (null: only entered), saved, and check reads what was saved.
		void OnTimecard(double[] dHours, string[][] cells, Action<Timecard> shown, Action<int, DateTime> check)
		{
			// every day 08:00 to 17:00, an unpaid meal
			string sId = Guid.NewGuid().ToString("N").Substring(0, 8);
			WtGroups group = new WtGroups();
			group.GrpName = "TC " + sId;
			for (int nDay = 1; nDay <= 7; nDay++)
			{
				group.SetFieldValue("grp_start" + nDay, new DateTime(2006, 1, nDay, 8, 0, 0));
				group.SetFieldValue("grp_end" + nDay, new DateTime(2006, 1, nDay, 17, 0, 0));
			}
			group.SetFieldValue("grp_meal_paid", "N");
			group.RecordStatus = 1;
			decimal dGroupId = group.Insert().GetValueAsDecimal("Identity", 0);
			WtGroupTemplate template = new WtGroupTemplate();
			template.GroupId = dGroupId;
			template.TemplateOrder = 1;
			template.TemplateType = 3;
			template.Insert();

			// the employee list shows employees of a department and a group
			WtDepartment dept = new WtDepartment();
			dept.NullColumn(WtDepartment.CD_DEPT_ID);
			dept.DeptName = "TC " + sId;
			dept.RecordStatus = 1;
			int nDeptId = Convert.ToInt32(dept.Insert().GetValueAsDecimal("Identity", 0));

			WtEmployee emp = new WtEmployee();
			emp.NullColumn("emp_key");
			emp.BadgeNo = sId.Substring(0, 6);
			emp.EmpLname = "Card";
			emp.EmpFname = "Tim";
			emp.GroupId = dGroupId;
			emp.DeptId = nDeptId;
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.EmpSecuritylevel = 1;
			emp.BaseTimeZone = "Eastern Standard Time";
			int nEmpKey = Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));

			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			List<string> messages = new List<string>();
			try
			{
				Members.m_RemoteObject = m_server.Remote;
				Members.m_LoggedInEmployee = new WtEmployee();
				Members.m_LoggedInEmployee.AddKeyField("emp_key");
				Members.m_LoggedInEmployee.EmpKey = nEmpKey;
				Members.m_LoggedInEmployee.Retrieve();
				DateTime dtStart = DateTime.MinValue, dtEnd = DateTime.MinValue;
				Members.GetPayPeriod(0, ref dtStart, ref dtEnd);
				DateTime dtDay = Members.GetFirstDayOfThisWeek(dtStart).AddDays(1);
				foreach (double dHour in dHours)
					Values<object>("INSERT INTO attendance_punches (tc_emp, tc_date, tc_time, tc_type) VALUES (@p0, @p1, @p2, 0)", nEmpKey, dtDay, dtDay.AddHours(dHour));

				RunOnUiThread(messages, () =>
				{
					ListEmployees list = new ListEmployees();
					list.CallerForm = ListEmployees.CalledFrom.Timecards;
					list.Show();
					Application.DoEvents();
					WtListGrid.WtListGrid grid = Field<WtListGrid.WtListGrid>(list, "employeeGrid");
					for (int i = 0; i < grid.RowCount; i++)
					{
						if (Convert.ToInt32(grid.GetRow(i).Cells["emp_key"].Value) == nEmpKey)
							grid.Row = i;
					}

					Timer timer = new Timer();
					timer.Interval = 200;
					timer.Tick += (s, e) =>
					{
						Timecard tc = Application.OpenForms.OfType<Timecard>().FirstOrDefault(f => f.Visible);
						if (tc == null)
							return;
						timer.Stop();
						shown?.Invoke(tc);
						Panel times = Field<Panel>(Field<WtTimecard>(tc, "wtTimecard"), "tcTimes");
						foreach (string[] cell in cells)
						{
							times.Controls[cell[0]].Focus();
							if (cell[1] != null)
								times.Controls[cell[0]].Text = cell[1];
						}
						Field<Button>(tc, "btnSave").PerformClick();
						Field<Button>(tc, "btnDone").PerformClick();
					};
					timer.Start();
					// Timecards > View Timecard
					typeof(ToolStripItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(Field<ToolStripItem>(list, "toolView"), new object[] { EventArgs.Empty });
					timer.Dispose();
					list.Close();
				}, "the timecard");

				Assert.True(messages.Count == 0, string.Join("\n", messages));
				check(nEmpKey, dtDay);
			}
			finally
			{
				Members.m_RemoteObject = oldRemote;
				Members.m_LoggedInEmployee = oldLoggedIn;
				// the employee's rows and those of his scratch timecard (keyed on his negated key)
				foreach (int nKey in new[] { nEmpKey, -nEmpKey })
				{
					foreach (string sTable in new[] { "attendance_punches|tc_emp", "timecards|tc_emp", "timecard_edits|tc_edit_emp", "totals|emp_key",
						"totalsweek|emp_key", "Adjustments|emp_key", "daily_weekly_ovt_rpt|dw_emp", "makeup_timeoff|mk_emp", "ui_settings|user_id" })
					{
						string[] parts = sTable.Split('|');
						Values<object>("DELETE FROM " + parts[0] + " WHERE " + parts[1] + " = @p0", nKey);
					}
				}
				Values<object>("DELETE FROM employee WHERE emp_key = @p0", nEmpKey);
				Values<object>("DELETE FROM group_template WHERE group_id = @p0", dGroupId);
				Values<object>("DELETE FROM groups WHERE grp_id = @p0", dGroupId);
				Values<object>("DELETE FROM department WHERE dept_id = @p0", nDeptId);
			}
		}

		[Fact]
		public void HistoryOpensOnTheDaysFirstChangeWithNoTimeBlank()
		{
			// the history rows of a scratch timecard (keyed on a negated key): a punch added, then changed
			int nTempKey = -new Random().Next(1000000, 2000000);
			DateTime dtDay = DateTime.Today;
			foreach (object[] edit in new[] { new object[] { "Added", Members.MinSqlDateTime, dtDay.AddHours(8) }, new object[] { "Changed", dtDay.AddHours(8), dtDay.AddHours(7.5) } })
				Values<object>("INSERT INTO timecard_edits (tc_edit_emp, tc_edit_code, tc_prev_time, tc_edit_change_date, tc_edit_change_time, tc_edit_date, tc_edit_time, tc_edit_name) " +
					"VALUES (@p0, @p1, @p2, @p3, @p4, @p3, @p4, 'Admin')", nTempKey, edit[0], edit[1], dtDay, edit[2]);
			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			string sSentence = null, sPreviousTime = null;
			try
			{
				Members.m_LoggedInEmployee = new WtEmployee { EmpKey = nTempKey };
				RunOnUiThread(new List<string>(), () =>
				{
					TimecardChangeHistory history = new TimecardChangeHistory(dtDay, dtDay, nTempKey, -nTempKey);
					history.Show();
					Application.DoEvents();
					sSentence = Field<Label>(history, "lblReadMe").Text;
					WtListGrid.WtListGrid grid = Field<WtListGrid.WtListGrid>(history, "gridEX");
					sPreviousTime = grid.GetRows().SelectMany(r => r.GetChildRows()).First(r => (string)r.Cells["tc_edit_code"].Value == "Added").Cells["tc_prev_time"].Text;
					history.Close();
				}, "the timecard history");
				Assert.StartsWith("On " + dtDay.ToShortDateString(), sSentence);
				Assert.Contains(" Admin Added ", sSentence);
				Assert.Equal("", sPreviousTime);
			}
			finally
			{
				Members.m_LoggedInEmployee = oldLoggedIn;
				Values<object>("DELETE FROM timecard_edits WHERE tc_edit_emp = @p0", nTempKey);
				Values<object>("DELETE FROM ui_settings WHERE user_id = @p0", nTempKey);
			}
		}

		T[] Values<T>(string sSql, params object[] args)
		{
			List<T> values = new List<T>();
			using (SqlConnection conn = m_sql.Open("CyvaVik"))
			using (SqlCommand cmd = new SqlCommand(sSql, conn))
			{
				for (int i = 0; i < args.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, args[i]);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					while (reader.Read())
						values.Add((T)Convert.ChangeType(reader.GetValue(0), typeof(T)));
				}
			}
			return values.ToArray();
		}
	}
}
