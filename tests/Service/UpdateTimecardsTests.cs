using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Service
{
	/// <summary>
	/// The desktop program's timecard recalculation (TimecardUpdateRules.UpdateTimecards, WtTimecard): a week of an
	/// employee's attendance punches is sent to the Time Server's UpdateTimecards over remoting, which writes the
	/// week's timecards, its weekly totals and its pay period's totals. The employee and group are this class's own.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class UpdateTimecardsTests : IDisposable
	{
		// a Sunday, the first day of the week (globals sys_1st_day 0)
		static readonly DateTime WEEK = new DateTime(2026, 11, 1);

		readonly TimeServer m_server;
		readonly SqlServerFixture m_sql;
		readonly decimal m_dGroupId;
		readonly int m_nEmpKey;

		public UpdateTimecardsTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
			m_sql = sql;
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";

			// every day 08:00 to 17:00 (slot N on January N 2006, a Sunday first), an unpaid meal
			Random rnd = new Random();
			WtGroups group = new WtGroups();
			group.GrpName = "UT " + rnd.Next();
			for (int nDay = 1; nDay <= 7; nDay++)
			{
				group.SetFieldValue("grp_start" + nDay, new DateTime(2006, 1, nDay, 8, 0, 0));
				group.SetFieldValue("grp_end" + nDay, new DateTime(2006, 1, nDay, 17, 0, 0));
			}
			group.SetFieldValue("grp_meal_paid", "N");
			group.RecordStatus = 1;
			m_dGroupId = group.Insert().GetValueAsDecimal("Identity", 0);
			WtGroupTemplate template = new WtGroupTemplate();
			template.GroupId = m_dGroupId;
			template.TemplateOrder = 1;
			template.TemplateType = 3;
			template.Insert();

			WtEmployee emp = new WtEmployee();
			emp.BadgeNo = rnd.Next(10000000, 99999999).ToString();
			emp.EmpLname = "Lee";
			emp.EmpFname = "Ann";
			emp.GroupId = m_dGroupId;
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.BaseTimeZone = "Eastern Standard Time";
			m_nEmpKey = Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));
		}

		public void Dispose()
		{
			foreach (string sTable in new[] { "Adjustments", "totals", "totalsweek" })
				Exec("DELETE FROM " + sTable + " WHERE emp_key = @p0", m_nEmpKey);
			Exec("DELETE FROM attendance_punches WHERE tc_emp = @p0", m_nEmpKey);
			Exec("DELETE FROM timecards WHERE tc_emp = @p0", m_nEmpKey);
			Exec("DELETE FROM daily_weekly_ovt_rpt WHERE dw_emp = @p0", m_nEmpKey);
			Exec("DELETE FROM employee WHERE emp_key = @p0", m_nEmpKey);
			Exec("DELETE FROM group_template WHERE group_id = @p0", m_dGroupId);
			Exec("DELETE FROM groups WHERE grp_id = @p0", m_dGroupId);
		}

		[Fact]
		public void WeekOfPunchesWrittenByTheClientIsRecalculatedByTheTimeServer()
		{
			// Monday 08:00-17:00; Tuesday in, meal out, meal in, out (as WtTimecard writes them, before their types are known)
			DateTime monday = WEEK.AddDays(1), tuesday = WEEK.AddDays(2);
			AddPunch(monday, 8, 0);
			AddPunch(monday, 17, 0);
			AddPunch(tuesday, 8, 0);
			AddPunch(tuesday, 12, 0);
			AddPunch(tuesday, 12, 30);
			AddPunch(tuesday, 17, 0);

			Assert.True(m_server.Remote.UpdateTimecards(m_nEmpKey, WEEK, WEEK.AddDays(6), m_nEmpKey));

			Assert.Equal(540L, Minutes("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", monday.ToString("yyyyMMdd")));
			// the unpaid 30 minute meal comes off Tuesday's 9 hours
			Assert.Equal(510L, Minutes("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", tuesday.ToString("yyyyMMdd")));
			Assert.Equal(new[] { "08:00 1", "12:00 3", "12:30 4", "17:00 2" }, PunchTypes(tuesday));
			Assert.Equal(1050L, Minutes("SELECT raw FROM totalsweek WHERE emp_key = @p0 AND first_day = @p1", WEEK));
			Assert.Equal(1050L, Minutes("SELECT SUM(raw) FROM totals WHERE emp_key = @p0", null));
		}

		void AddPunch(DateTime day, int nHour, int nMinute)
		{
			Exec("INSERT INTO attendance_punches (tc_emp, tc_date, tc_time, tc_type) VALUES (@p0, @p1, @p2, 0)", m_nEmpKey, day, day.AddHours(nHour).AddMinutes(nMinute));
		}

		long Minutes(string sql, object arg)
		{
			using (SqlConnection conn = m_sql.Open("CyvaVik"))
			using (SqlCommand cmd = Command(conn, sql, arg == null ? new object[] { m_nEmpKey } : new object[] { m_nEmpKey, arg }))
			{
				object o = cmd.ExecuteScalar();
				return o == null || o is DBNull ? -1 : Convert.ToInt64(o);
			}
		}

		string[] PunchTypes(DateTime day)
		{
			List<string> list = new List<string>();
			using (SqlConnection conn = m_sql.Open("CyvaVik"))
			using (SqlCommand cmd = Command(conn, "SELECT tc_time, tc_type FROM attendance_punches WHERE tc_emp = @p0 AND tc_date = @p1 ORDER BY tc_time", new object[] { m_nEmpKey, day }))
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
					list.Add(reader.GetDateTime(0).ToString("HH:mm") + " " + reader[1]);
			}
			return list.ToArray();
		}

		void Exec(string sql, params object[] args)
		{
			using (SqlConnection conn = m_sql.Open("CyvaVik"))
			using (SqlCommand cmd = Command(conn, sql, args))
				cmd.ExecuteNonQuery();
		}

		static SqlCommand Command(SqlConnection conn, string sql, object[] args)
		{
			SqlCommand cmd = new SqlCommand(sql, conn);
			for (int i = 0; i < args.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, args[i]);
			return cmd;
		}
	}
}
