/*
 * Checks that report schedule parameters stored in the database resolve to concrete dates and
 * counts, and that the trigger query then runs with those values. Each test inserts
 * report_parameters and report_schedule_parameters rows under ids drawn in the constructor. It
 * then calls Run, which loads the rows and has ReportEngineRules fill the report's parameter
 * dictionary. The results are compared with values worked out from Members date helpers, and
 * Dispose deletes the rows by the same ids and badge.
 */
using System;
using System.Collections.Generic;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.JobCostingCommon;
using Pelmevia.ReportEngine;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.JobCosting
{
	/// <summary>
	/// A report schedule's parameters as the Time Server runs it (PelriNex.ClockCommAndReports.cs: ReportHelper.GetReportScheduleParameters,
	/// then ReportEngineRules.ComputeDynamicParameters and CheckTrigger), with rows of this class's own schedule and report.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class ReportEngineRulesTests : IDisposable
	{
		readonly SqlServerFixture m_sql;
		/// <summary>
		/// Random ids and badge for this instance, so its rows can be found and deleted apart from
		/// other rows in the shared database.
		/// </summary>
		readonly int m_nScheduleId;
		readonly int m_nReportId;
		readonly string m_sBadge;

		public ReportEngineRulesTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			// The global connection manager must point at the fixture's database before any row is
			// read or written; WtEmployee.Insert and ReportHelper go through it.
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sql = sql;
			Random rnd = new Random();
			m_nScheduleId = rnd.Next(100000000, 199999999);
			m_nReportId = rnd.Next(100000000, 199999999);
			// Eight-digit badge kept as a string, because the trigger query and the cleanup
			// compare it with badge_no as text.
			m_sBadge = rnd.Next(10000000, 99999999).ToString();
		}

		public void Dispose()
		{
			m_sql.Exec("DELETE FROM report_schedule_parameters WHERE schedule_id = @p0", m_nScheduleId);
			m_sql.Exec("DELETE FROM report_parameters WHERE report_id = @p0", m_nReportId);
			// Removes the employee the first test inserts to make its trigger true; in the other
			// tests no such row exists.
			m_sql.Exec("DELETE FROM employee WHERE badge_no = @p0", m_sBadge);
		}

		[Fact]
		public void ScheduleParametersAreComputedAndFillTheTrigger()
		{
			ReportParameter("From", PelmeviaReportParameterType.CSID_PARM_DATEDEF);
			ReportParameter("WeekStart", PelmeviaReportParameterType.CSID_PARM_H_PH1);
			ReportParameter("WeekEnd", PelmeviaReportParameterType.CSID_PARM_H_PH2_W);
			ScheduleParameter("Trigger", "SELECT emp_key FROM employee WHERE emp_lname = [Name] AND badge_no = [Badge]", 0, 0);
			ScheduleParameter("Name", "O'Neil", 0, 0);
			ScheduleParameter("Badge", m_sBadge, 0, 0);
			ScheduleParameter("From", "0", (int)ReportParameters.FirstDayOfThisMonth, 0);
			ScheduleParameter("WeekStart", "0", (int)ReportParameters.FirstDayOfLastWeek, 0);
			// Both week rows use FirstDayOfLastWeek, yet the assertions expect WeekEnd six days
			// after WeekStart; the two rows differ only in their value and parameter type.
			ScheduleParameter("WeekEnd", "1", (int)ReportParameters.FirstDayOfLastWeek, 0);

			ScheduledReport report;
			ReportEngineRules rules = Run(out report);

			DateTime now = DateTime.Now;
			// Last week's first day is this week's first day minus seven, matching how
			// FirstDayOfLastWeek is checked below.
			DateTime lastWeek = Members.GetFirstDayOfThisWeek().AddDays(-7);
			Assert.Equal(new DateTime(now.Year, now.Month, 1).ToShortDateString(), report.ReportParams["From"]);
			Assert.Equal(lastWeek.ToShortDateString(), report.ReportParams["WeekStart"]);
			Assert.Equal(lastWeek.AddDays(6).ToShortDateString(), report.ReportParams["WeekEnd"]);

			// the name's quote is doubled inside the literal; no such employee yet, then one
			Assert.False(rules.CheckTrigger(report.Trigger, report.ReportParams));
			WtEmployee emp = new WtEmployee();
			emp.BadgeNo = m_sBadge;
			emp.EmpLname = "O'Neil";
			emp.RecordStatus = 1;
			emp.Insert();
			// The same rules instance and parameters now find the inserted row, so the trigger
			// result depends only on the data.
			Assert.True(rules.CheckTrigger(report.Trigger, report.ReportParams));
		}

		[Fact]
		public void PairedParameterCountsWholeWeeksBetweenItsTwoEntries()
		{
			// one parameter, two schedule rows (sort 1 = from, sort 2 = to)
			ReportParameter("Days", PelmeviaReportParameterType.CSID_PARM_PH14_W_P);
			// The sort 2 row is inserted first, so the pairing must come from report_sort_id and
			// not from insertion order.
			ScheduleParameter("Days", "0", (int)ReportParameters.LastDayOfThisWeek, 2);
			ScheduleParameter("Days", "0", (int)ReportParameters.FirstDayOfLastWeek, 1);
			ReportParameter("Span", PelmeviaReportParameterType.CSID_PARM_BIWEEK_PERIODNO);
			ScheduleParameter("Span", "0", (int)ReportParameters.FirstDayOfThisWeek, 1);
			ScheduleParameter("Span", "8", (int)ReportParameters.FirstDayOfThisWeek, 2);

			ScheduledReport report;
			Run(out report);

			// last week's first day to this week's last day: 14 days
			Assert.Equal(14, report.ReportParams["Days"]);
			// 9 days from the first to the second entry, rounded up to whole weeks
			Assert.Equal(14, report.ReportParams["Span"]);
		}

		[Fact]
		public void TodayAndPayPeriodAfterNextResolveToTheirOwnDays()
		{
			ReportParameter("Today", PelmeviaReportParameterType.CSID_PARM_DATEDEF);
			ReportParameter("After", PelmeviaReportParameterType.CSID_PARM_DATEDEF);
			ScheduleParameter("Today", "0", (int)ReportParameters.StartToday, 0);
			ScheduleParameter("After", "0", (int)ReportParameters.FirstDayOfPayPeriodAfterNext, 0);

			ScheduledReport report;
			Run(out report);

			// the pay period two after the current one
			DateTime start = DateTime.MinValue, end = DateTime.MinValue;
			Members.GetPayPeriod(2, ref start, ref end);
			Assert.Equal(DateTime.Now.ToShortDateString(), report.ReportParams["Today"]);
			Assert.Equal(start.ToShortDateString(), report.ReportParams["After"]);
		}

		ReportEngineRules Run(out ScheduledReport report)
		{
			ReportEngineRules rules = new ReportEngineRules();
			List<WtReportScheduleParameters> scheduleParams = new List<WtReportScheduleParameters>();
			// scheduleParams is filled through ref alongside the returned report; both are needed
			// by the next call.
			report = ReportHelper.GetReportScheduleParameters(m_nScheduleId, m_nReportId, ref scheduleParams);
			// Resolves dynamic rows into report.ReportParams in place; the rules object is
			// returned so CheckTrigger can run on those computed values.
			rules.ComputeDynamicParameters(m_nReportId, report.ReportParams, scheduleParams);
			return rules;
		}

		void ReportParameter(string sName, PelmeviaReportParameterType type)
		{
			m_sql.Exec("INSERT INTO report_parameters (report_id, parameter_name, parameter_database) VALUES (@p0, @p1, @p2)", m_nReportId, sName, (int)type);
		}

		void ScheduleParameter(string sName, string sValue, int nDynamic, int nSort)
		{
			// nDynamic is a ReportParameters value cast to int, or 0 for rows whose value is used
			// as written, such as Trigger, Name and Badge.
			m_sql.Exec("INSERT INTO report_schedule_parameters (schedule_id, report_id, report_param_name, report_param_value, report_param_dynamic_value, report_sort_id) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
				m_nScheduleId, m_nReportId, sName, sValue, nDynamic, nSort);
		}
	}
}
