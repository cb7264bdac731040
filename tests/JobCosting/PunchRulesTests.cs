/*
 * Stores clock punches in punch_data as a clock download does, then runs the job-costing rules
 * (PunchDataRules) and the attendance rules (WaspTimeRules) on them. The tests check what the
 * rules write: job_punches and job_punch_card for job time, attendance_punches and timecards for
 * the day, error codes on punch_data, and task and project totals after SpCalcTotals. Each test
 * gets a new instance whose constructor makes a group and an active employee with a random badge.
 * Every badge, group, project and task the helpers create is listed, so Dispose can delete its
 * rows and take the test's tasks off the static task queue.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.JobCostingCommon;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.JobCosting
{
	/// <summary>
	/// Punches through the rules the way the Time Server runs them for a new punch (PelriNex.ClocksAndPunches.cs ProcessPunch:
	/// PunchDataRules.ProcessNewPunches(badge, punch time), then WaspTimeRules.ProcessNewPunches(badge, day, day)),
	/// and the job-costing totals the punch rules queue for SpCalcTotals (PelriNex.AbsencesAndTotals.cs CalculateTotals).
	/// Every row is written with this class's own badge, employee, group, project and task and removed again.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class PunchRulesTests : IDisposable
	{
		/// <summary>
		/// Stored on every employee and punch; AddPunch's UTC time uses this zone's five-hour
		/// standard-time offset.
		/// </summary>
		const string ZONE = "Eastern Standard Time";
		// a Wednesday
		static readonly DateTime DAY = new DateTime(2026, 11, 18);

		readonly SqlServerFixture m_sql;
		readonly Random m_rnd = new Random();
		readonly string m_sBadge;
		readonly int m_nEmpKey;
		readonly decimal m_dGroupId;
		/// <summary>
		/// The helpers add every group, badge, project and task they create, including ones made
		/// inside a test, so Dispose can remove their rows.
		/// </summary>
		readonly List<decimal> m_groups = new List<decimal>();
		readonly List<string> m_badges = new List<string>();
		readonly List<int> m_projects = new List<int>();
		readonly List<int> m_tasks = new List<int>();

		public PunchRulesTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sql = sql;

			// Every day of the group 08:00 to 17:00, an unpaid meal ("N": the whole gap is deducted).
			m_dGroupId = AddGroup(8, 17);
			// The helpers that take no badge (JobPunches, Cards, AttendancePunches,
			// TimecardMinutes) read this employee's rows.
			m_sBadge = NewBadge();
			m_nEmpKey = AddEmployee(m_sBadge, "A");
		}

		/// <summary>
		/// xUnit calls this after each test, failed ones included. Each badge's punches go first. A
		/// badge without an employee, as in the not-in-use test, stops there; otherwise the
		/// employee's dependent rows are deleted before the employee itself.
		/// </summary>
		public void Dispose()
		{
			foreach (string sBadge in m_badges)
			{
				m_sql.Exec("DELETE FROM punch_data WHERE badge_no = @p0", sBadge);
				object key = Scalar("SELECT emp_key FROM employee WHERE badge_no = @p0", sBadge);
				if (key == null)
					continue;
				int nKey = Convert.ToInt32(key);
				foreach (string sTable in new[] { "job_punches", "job_punch_card", "Adjustments", "totals", "totalsweek", "approvals" })
					m_sql.Exec("DELETE FROM " + sTable + " WHERE emp_key = @p0", nKey);
				m_sql.Exec("DELETE FROM attendance_punches WHERE tc_emp = @p0", nKey);
				m_sql.Exec("DELETE FROM timecards WHERE tc_emp = @p0", nKey);
				m_sql.Exec("DELETE FROM timecard_edits WHERE tc_edit_emp = @p0", nKey);
				m_sql.Exec("DELETE FROM daily_weekly_ovt_rpt WHERE dw_emp = @p0", nKey);
				m_sql.Exec("DELETE FROM employee WHERE emp_key = @p0", nKey);
			}
			// Tasks are deleted before the projects they belong to, and templates before their
			// group.
			foreach (int nTask in m_tasks)
				m_sql.Exec("DELETE FROM subprojects WHERE subproject_id = @p0", nTask);
			foreach (int nProject in m_projects)
				m_sql.Exec("DELETE FROM projects WHERE project_id = @p0", nProject);
			foreach (decimal dGroup in m_groups)
			{
				m_sql.Exec("DELETE FROM group_template WHERE group_id = @p0", dGroup);
				m_sql.Exec("DELETE FROM groups WHERE grp_id = @p0", dGroup);
			}
			// QueTaskIDs is static, so this test's task ids are taken out under the same lock
			// DrainQueue holds. Otherwise later runs would still see ids of deleted subprojects.
			lock (PunchDataRules.QueTaskIDs)
			{
				foreach (int nTask in m_tasks)
					PunchDataRules.QueTaskIDs.Remove(nTask);
			}
		}

		#region jobs

		[Fact]
		public void ClockedDayIsCostedToItsJobsAndItsInOutPairMakesTheTimecard()
		{
			// Each task gets its own open project; the returned job number is what a punch
			// carries.
			string sJobA = AddTask(1, AddProject(1));
			string sJobB = AddTask(1, AddProject(1));
			// in (no job), on job A, on job B, out (no job)
			int nIn = AddPunch(m_sBadge, DAY.AddHours(8), "");
			int nA = AddPunch(m_sBadge, DAY.AddHours(9), sJobA);
			int nB = AddPunch(m_sBadge, DAY.AddHours(12), sJobB);
			int nOut = AddPunch(m_sBadge, DAY.AddHours(17), "");

			RunRulesForPunch(m_sBadge, DAY.AddHours(17));

			// job time: A 09:00-12:00, B 12:00-17:00; the hour before the first job is no job (NJ, "1") on the card only
			Assert.Equal(new[] { "A 3.00 @09:00", "B 5.00 @12:00" }, JobPunches(sJobA, sJobB));
			Assert.Equal(new[] { "1 08:00-09:00", "A 09:00-12:00", "B 12:00-17:00" }, Cards(sJobA, sJobB));
			// The rules are expected to set job_costing_status to 2 on all four punches, including
			// the two without a job.
			foreach (int nKey in new[] { nIn, nA, nB, nOut })
				Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT job_costing_status FROM punch_data WHERE punch_key = @p0", nKey)));

			// the clock in and out (the punches without a job) are the day's attendance punches: shift in and shift out
			Assert.Equal(new[] { "08:00 1", "17:00 2" }, AttendancePunches(DAY));
			Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT wasptime_status FROM punch_data WHERE punch_key = @p0", nIn)));
			Assert.Equal(2L, Convert.ToInt64(Scalar("SELECT wasptime_status FROM punch_data WHERE punch_key = @p0", nOut)));
			// 9 hours on the timecard, in minutes
			Assert.Equal(540L, TimecardMinutes(DAY));
		}

		[Fact]
		public void PunchOfABadgeNotInUseIsReportedAndLeftUnprocessed()
		{
			// A fresh badge with no employee row, so looking up the badge finds no one.
			string sBadge = NewBadge();
			int nKey = AddPunch(sBadge, DAY.AddHours(8), "");

			RunRulesForPunch(sBadge, DAY.AddHours(8));

			Assert.Equal((long)DiscrepancyRule.DiscrepanciesErrors.Err_Employee_BadgeNotInUse, Convert.ToInt64(Scalar("SELECT error_code FROM punch_data WHERE punch_key = @p0", nKey)));
			// job_costing_status stays at the 0 that AddPunch wrote.
			Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT job_costing_status FROM punch_data WHERE punch_key = @p0", nKey)));
		}

		[Fact]
		public void JobTimeQueuesItsTasksAndSpCalcTotalsTotalsTaskAndProject()
		{
			int nProject = AddProject(1);
			string sJobA = AddTask(1, nProject);
			string sJobB = AddTask(1, nProject);
			// AddTask appends to m_tasks, so the first two entries are the two tasks made just
			// above.
			int nTaskA = m_tasks[0], nTaskB = m_tasks[1];
			AddPunch(m_sBadge, DAY.AddHours(8), "");
			AddPunch(m_sBadge, DAY.AddHours(8).AddMinutes(30), sJobA);
			AddPunch(m_sBadge, DAY.AddHours(10), sJobB);
			AddPunch(m_sBadge, DAY.AddHours(16).AddMinutes(15), "");

			// Only the job-costing rules run here; task totals do not need the attendance pass.
			new PunchDataRules().ProcessNewPunches(m_sBadge, DAY.AddHours(16).AddMinutes(15));

			Assert.Contains(nTaskA, PunchDataRules.QueTaskIDs.ToArray());
			Assert.Contains(nTaskB, PunchDataRules.QueTaskIDs.ToArray());
			DrainQueue(nTaskA, nTaskB);

			// A runs 08:30 to 10:00, which is 1.5 hours. B runs 10:00 to 16:15, which is 6.25. The
			// project sums both to 7.75.
			Assert.Equal(1.5m, Total("subprojects", "subproject_id", nTaskA));
			Assert.Equal(6.25m, Total("subprojects", "subproject_id", nTaskB));
			Assert.Equal(7.75m, Total("projects", "project_id", nProject));
		}

		[Fact]
		public void PolledRunProcessesTheNewPunchesOfEveryBadge()
		{
			// PelriNex.ClockDownload.cs RunTheRules after a clock download: all badges with unprocessed punches of the look-back days
			string sBadge2 = NewBadge();
			int nEmpKey2 = AddEmployee(sBadge2, "A");
			DateTime day = DateTime.Today.AddDays(-3);
			AddPunch(m_sBadge, day.AddHours(8), "");
			AddPunch(m_sBadge, day.AddHours(17), "");
			AddPunch(sBadge2, day.AddHours(9), "");
			AddPunch(sBadge2, day.AddHours(13).AddMinutes(30), "");

			// With no arguments, both rule passes pick up every badge that has unprocessed
			// punches, not only this test's.
			new PunchDataRules().ProcessNewPunches();
			new WaspTimeRules().ProcessNewPunches();

			// 08:00 to 17:00 is 540 minutes; the second badge's 09:00 to 13:30 is 270.
			Assert.Equal(540L, TimecardMinutes(day));
			Assert.Equal(270L, Convert.ToInt64(Scalar("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", nEmpKey2, day.ToString("yyyyMMdd"))));
		}

		#endregion

		#region rules

		[Fact]
		public void SpanThatTakesTheDayOver24HoursIsNotBooked()
		{
			string sJobA = AddTask(1, AddProject(1));
			string sJobB = AddTask(1, AddProject(1));
			// 17 hours entered by hand for the day already (punch_type 1 = Manual: not reset by the calculation)
			WtJobPunches manual = new WtJobPunches();
			manual.EmpKey = m_nEmpKey;
			manual.JobNumber = Convert.ToDecimal(sJobA);
			manual.SubprojectId = m_tasks[0];
			manual.PunchDate = DAY;
			manual.PunchType = (int)PunchDataRules.JobPunchEntryType.Manual;
			manual.JobStart = DAY;
			manual.TotalHours = 17m;
			manual.Status = 1;
			manual.DateUpdated = DateTime.Now;
			manual.Insert();

			AddPunch(m_sBadge, DAY.AddHours(8), "");
			AddPunch(m_sBadge, DAY.AddHours(9), sJobA);
			AddPunch(m_sBadge, DAY.AddHours(12), sJobB);
			AddPunch(m_sBadge, DAY.AddHours(17), "");

			new PunchDataRules().ProcessNewPunches(m_sBadge, DAY.AddHours(17));

			// 17 + 3 = 20 is booked; 20 + 5 = 25 is not (the procedure sees the hours booked earlier in the same run)
			Assert.Equal(new[] { "A 17.00 @00:00", "A 3.00 @09:00" }, JobPunches(sJobA, sJobB));
			// the card still records the span
			Assert.Contains("B 12:00-17:00", Cards(sJobA, sJobB));
		}

		[Fact]
		public void EachFailedCheckWritesItsDiscrepancyCode()
		{
			string sOpen = AddTask(1, AddProject(1));
			string sInactive = AddTask(2, AddProject(1));
			string sClosed = AddTask(1, AddProject(3));
			// AddTask's job numbers run from 300000000 to 399999999 and this one starts at
			// 800000001, so no task carries it.
			string sMissing = (800000000 + m_rnd.Next(1, 99999999)).ToString();
			int nOpen = AddPunch(m_sBadge, DAY.AddHours(8), sOpen);
			int nInactive = AddPunch(m_sBadge, DAY.AddHours(9), sInactive);
			int nClosed = AddPunch(m_sBadge, DAY.AddHours(10), sClosed);
			int nMissing = AddPunch(m_sBadge, DAY.AddHours(11), sMissing);

			string sInactiveBadge = NewBadge();
			// Status I, where the other employees have A.
			AddEmployee(sInactiveBadge, "I");
			int nInactiveEmp = AddPunch(sInactiveBadge, DAY.AddHours(8), "");

			// Two runs, one per badge, each given the time of that badge's last punch.
			new PunchDataRules().ProcessNewPunches(m_sBadge, DAY.AddHours(11));
			new PunchDataRules().ProcessNewPunches(sInactiveBadge, DAY.AddHours(8));

			// Error joins has_error and error_code with a space; a punch that passed shows 0 0.
			Assert.Equal("0 0", Error(nOpen));
			Assert.Equal("1 " + (int)DiscrepancyRule.DiscrepanciesErrors.Err_Subproject_Inactive, Error(nInactive));
			Assert.Equal("1 " + (int)DiscrepancyRule.DiscrepanciesErrors.Err_Subproject_ofClosedOrArchivedProject, Error(nClosed));
			Assert.Equal("1 " + (int)DiscrepancyRule.DiscrepanciesErrors.Err_Subproject_NotExists, Error(nMissing));
			Assert.Equal("1 " + (int)DiscrepancyRule.DiscrepanciesErrors.Err_Employee_BadgeInactive, Error(nInactiveEmp));
		}

		[Fact]
		public void MealOutAndInBetweenTheShiftPunchesAreDeductedByTheGroupsMealRule()
		{
			AddPunch(m_sBadge, DAY.AddHours(8), "");
			AddPunch(m_sBadge, DAY.AddHours(12), "");
			AddPunch(m_sBadge, DAY.AddHours(12).AddMinutes(30), "");
			AddPunch(m_sBadge, DAY.AddHours(17), "");
			RunRulesForPunch(m_sBadge, DAY.AddHours(17));

			// in, meal out, meal in, out; the unpaid 30 minute meal comes off the 9 hours
			Assert.Equal(new[] { "08:00 1", "12:00 3", "12:30 4", "17:00 2" }, AttendancePunches(DAY));
			Assert.Equal(510L, TimecardMinutes(DAY));

			// "L": paid up to the meal period (30 minutes); a 40 minute meal loses 10
			m_sql.Exec("UPDATE groups SET grp_meal_paid = 'L', grp_meal_period = @p1 WHERE grp_id = @p0", m_dGroupId, new DateTime(2006, 1, 1, 0, 30, 0));
			// A week later is the same weekday, so the same shift slot applies.
			DateTime day = DAY.AddDays(7);
			AddPunch(m_sBadge, day.AddHours(8), "");
			AddPunch(m_sBadge, day.AddHours(12), "");
			AddPunch(m_sBadge, day.AddHours(12).AddMinutes(40), "");
			AddPunch(m_sBadge, day.AddHours(17), "");
			RunRulesForPunch(m_sBadge, day.AddHours(17));
			// 540 minus (40 - 30) minutes over the paid period gives 530.
			Assert.Equal(530L, TimecardMinutes(day));
		}

		[Fact]
		public void NightShiftJobIsSplitAtMidnightAndTheDayKeepsItsOutPunch()
		{
			string sBadge = NewBadge();
			// This employee gets a group of its own, working 22:00 to 06:00 the next morning.
			int nEmpKey = AddEmployee(sBadge, "A", AddGroup(22, 6));
			string sJob = AddTask(1, AddProject(1));
			AddPunch(sBadge, DAY.AddHours(22), "");
			AddPunch(sBadge, DAY.AddHours(23), sJob);
			AddPunch(sBadge, DAY.AddDays(1).AddHours(5), "");

			RunRulesForPunch(sBadge, DAY.AddDays(1).AddHours(5));

			// 23:00 to 05:00 on the job: one hour on the 18th, five on the 19th
			Assert.Equal(new[] { "18 23:00 1.00", "19 00:00 5.00" }, Rows("SELECT punch_date, job_start, total_hours FROM job_punches WHERE emp_key = @p0 ORDER BY job_start",
				r => ((DateTime)r[0]).ToString("dd") + " " + ((DateTime)r[1]).ToString("HH:mm") + " " + Convert.ToDecimal(r[2]).ToString("0.00"), nEmpKey).ToArray());
			// the attendance day is the 18th: in 22:00, out 05:00 the next morning, 7 hours
			Assert.Equal(new[] { "18 22:00 1", "19 05:00 2" }, Rows("SELECT tc_time, tc_type FROM attendance_punches WHERE tc_emp = @p0 AND tc_date = @p1 ORDER BY tc_time",
				r => ((DateTime)r[0]).ToString("dd HH:mm") + " " + r[1], nEmpKey, DAY).ToArray());
			// 22:00 to 05:00 is 7 hours, booked as 420 minutes on DAY.
			Assert.Equal(420L, Convert.ToInt64(Scalar("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", nEmpKey, DAY.ToString("yyyyMMdd"))));
		}

		[Fact]
		public void PunchesWithinThePunchIntervalAreDuplicatesAndOnlyTheLastOfTheRunCounts()
		{
			// The current interval is read first so the finally block can put it back; Scalar
			// gives null for NULL.
			object oldInterval = Scalar("SELECT sys_punch_interval FROM globals WHERE sys_id = 1");
			m_sql.Exec("UPDATE globals SET sys_punch_interval = 5 WHERE sys_id = 1");
			try
			{
				// three swipes within 5 minutes of the first, then the out
				int n1 = AddPunch(m_sBadge, DAY.AddHours(8), "");
				int n2 = AddPunch(m_sBadge, DAY.AddHours(8).AddMinutes(1), "");
				int n3 = AddPunch(m_sBadge, DAY.AddHours(8).AddMinutes(3), "");
				int n4 = AddPunch(m_sBadge, DAY.AddHours(17), "");

				RunRulesForPunch(m_sBadge, DAY.AddHours(17));

				string sDuplicate = "1 " + (int)DiscrepancyRule.DiscrepanciesErrors.Err_PunchReceivedInPunchInterval;
				// The 08:00 and 08:01 swipes are flagged as duplicates, and the 08:03 swipe
				// becomes the shift in.
				Assert.Equal(new[] { sDuplicate, sDuplicate, "0 0", "0 0" }, new[] { Error(n1), Error(n2), Error(n3), Error(n4) });
				Assert.Equal(new[] { "08:03 1", "17:00 2" }, AttendancePunches(DAY));
				// 08:03 to 17:00 is 8 hours 57 minutes, 537.
				Assert.Equal(537L, TimecardMinutes(DAY));
			}
			finally
			{
				// A NULL interval is written back as DBNull, since AddWithValue with a null value
				// sends no value at all.
				m_sql.Exec("UPDATE globals SET sys_punch_interval = @p0 WHERE sys_id = 1", oldInterval ?? (object)DBNull.Value);
				DiscrepancyRule.db_GetPunchInterval();
			}
		}

		[Fact]
		public void DayWithTimecardEditsKeepsItsEditedPunchesAndTakesOnlyTheNewOnes()
		{
			AddPunch(m_sBadge, DAY.AddHours(8), "");
			AddPunch(m_sBadge, DAY.AddHours(12), "");
			RunRulesForPunch(m_sBadge, DAY.AddHours(12));
			// an in without its out yet counts nothing
			AddPunch(m_sBadge, DAY.AddDays(1).AddHours(8), "");
			// The next day has a lone in, so it stays at 0. A missing timecard row would also read
			// 0, since Convert.ToInt64 turns null into 0.
			RunRulesForPunch(m_sBadge, DAY.AddDays(1).AddHours(8));
			Assert.Equal(240L, TimecardMinutes(DAY));
			Assert.Equal(0L, TimecardMinutes(DAY.AddDays(1)));

			// the out edited on the timecard from 12:00 to 12:30
			m_sql.Exec("UPDATE attendance_punches SET tc_time = @p2 WHERE tc_emp = @p0 AND tc_date = @p1 AND tc_type = 2", m_nEmpKey, DAY, DAY.AddHours(12).AddMinutes(30));
			m_sql.Exec("INSERT INTO timecard_edits (tc_edit_emp, tc_edit_date, tc_edit_code, tc_prev_time, tc_edit_time) VALUES (@p0, @p1, 'E', @p2, @p3)",
				m_nEmpKey, DAY, DAY.AddHours(12), DAY.AddHours(12).AddMinutes(30));
			AddPunch(m_sBadge, DAY.AddHours(13), "");
			AddPunch(m_sBadge, DAY.AddHours(17), "");
			RunRulesForPunch(m_sBadge, DAY.AddHours(17));

			// the edited 12:30 stays (the day is not rebuilt from punch_data); 08:00-17:00 less the unpaid 12:30-13:00 meal
			Assert.Equal(new[] { "08:00 1", "12:30 3", "13:00 4", "17:00 2" }, AttendancePunches(DAY));
			// 08:00 to 17:00 is 540, less the 30-minute gap from 12:30 to 13:00, giving 510.
			Assert.Equal(510L, TimecardMinutes(DAY));
		}

		#endregion

		#region helpers

		// PelriNex.ClocksAndPunches.cs ProcessPunch after PersistPunchRecords.
		static void RunRulesForPunch(string sBadge, DateTime dtPunch)
		{
			// WaspTimeRules receives the punch time as both of its day arguments.
			PunchDataRules pdr = new PunchDataRules();
			pdr.ProcessNewPunches(sBadge, dtPunch);
			WaspTimeRules wtr = new WaspTimeRules();
			wtr.ProcessNewPunches(sBadge, dtPunch, dtPunch);
		}

		// PelriNex.AbsencesAndTotals.cs CalculateTotals, for this test's tasks only.
		static void DrainQueue(params int[] tasks)
		{
			// The lock is held for the whole loop, so no other run of the rules touches the queue
			// meanwhile. Each task is totalled by SpCalcTotals before it is dequeued.
			lock (PunchDataRules.QueTaskIDs)
			{
				foreach (int nTaskId in tasks)
				{
					WtStoredProc proc = new WtStoredProc();
					proc.ProcName = "SpCalcTotals";
					proc.AddParm("@pTaskID", nTaskId);
					proc.ExecuteSql();
					PunchDataRules.QueTaskIDs.Remove(nTaskId);
				}
			}
		}

		string NewBadge()
		{
			// Eight digits. The badge is recorded before it is used, so Dispose clears its punches
			// even if no employee is ever made for it.
			string sBadge = m_rnd.Next(10000000, 99999999).ToString();
			m_badges.Add(sBadge);
			return sBadge;
		}

		// A group working nStart:00 to nEnd:00 every day (the out on the next day when nEnd <= nStart), in the
		// stored form (slot N on January N 2006), with one meal in its break template.
		decimal AddGroup(int nStart, int nEnd)
		{
			WtGroups group = new WtGroups();
			// A random suffix keeps group names apart across runs.
			group.GrpName = "JC " + m_rnd.Next();
			for (int nDay = 1; nDay <= 7; nDay++)
			{
				group.SetFieldValue("grp_start" + nDay, new DateTime(2006, 1, nDay, nStart, 0, 0));
				// When the end hour is not after the start, the end moves to the following day.
				// For 22 to 6, each slot runs from 22:00 to 06:00 the next morning.
				group.SetFieldValue("grp_end" + nDay, new DateTime(2006, 1, nDay, nEnd, 0, 0).AddDays(nEnd <= nStart ? 1 : 0));
			}
			group.SetFieldValue("grp_meal_paid", "N");
			group.RecordStatus = 1;
			decimal dGroupId = group.Insert().GetValueAsDecimal("Identity", 0);
			// The group is recorded before its template is inserted, so a failing template insert
			// still leaves the group for Dispose to remove.
			m_groups.Add(dGroupId);
			WtGroupTemplate template = new WtGroupTemplate();
			template.GroupId = dGroupId;
			template.TemplateOrder = 1;
			template.TemplateType = 3;
			template.Insert();
			return dGroupId;
		}

		int AddEmployee(string sBadge, string sStatus)
		{
			return AddEmployee(sBadge, sStatus, m_dGroupId);
		}

		int AddEmployee(string sBadge, string sStatus, decimal dGroupId)
		{
			WtEmployee emp = new WtEmployee();
			emp.BadgeNo = sBadge;
			emp.EmpLname = "Lee";
			emp.EmpFname = "Ann";
			emp.GroupId = dGroupId;
			emp.Status = sStatus;
			emp.RecordStatus = 1;
			emp.BaseTimeZone = ZONE;
			return Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));
		}

		// project status: 1 open, 3 closed; task (subproject) status: 1 active, 2 inactive
		int AddProject(int nStatus)
		{
			// Project ids start at 100000000, task ids at 200000000 and job numbers at 300000000.
			// Each sits in its own range, so none can be taken for another.
			int nProject = m_rnd.Next(100000000, 199999999);
			m_sql.Exec("INSERT INTO projects (project_id, project_name, project_status_id) VALUES (@p0, @p1, @p2)", nProject, "P" + nProject, nStatus);
			m_projects.Add(nProject);
			return nProject;
		}

		// the new task's job number (what a punch carries as its job code)
		string AddTask(int nTaskStatus, int nProject)
		{
			int nTask = m_rnd.Next(200000000, 299999999);
			string sJob = m_rnd.Next(300000000, 399999999).ToString();
			m_sql.Exec("INSERT INTO subprojects (subproject_id, project_id, subproject_name, job_number, subproject_status_id) VALUES (@p0, @p1, @p2, @p3, @p4)",
				nTask, nProject, "T" + nTask, sJob, nTaskStatus);
			m_tasks.Add(nTask);
			return sJob;
		}

		// As PelriNex.ClockDownload.cs PersistPunchRecords stores a clock punch.
		static int AddPunch(string sBadge, DateTime dtPunch, string sJob)
		{
			WtPunchData wtpd = new WtPunchData();
			wtpd.Source = "127.0.0.1";
			wtpd.RecordTimestamp = DateTime.Now;
			wtpd.PunchTimestamp = dtPunch;
			wtpd.InOut = 0;
			wtpd.BadgeNo = sBadge;
			wtpd.JobCode = sJob;
			wtpd.JobCostingStatus = 0;
			wtpd.WasptimeStatus = 0;
			wtpd.Status = "1";
			wtpd.TimeZone = ZONE;
			// UTC is the local punch time plus five hours, the zone's standard-time offset, with
			// no daylight-saving adjustment.
			wtpd.UtcTime = dtPunch.AddHours(5);
			return Convert.ToInt32(wtpd.Insert().GetValueAsDecimal("Identity", 0));
		}

		// "A hours @start" per job_punches row of the employee, A/B naming the two jobs.
		string[] JobPunches(string sJobA, string sJobB)
		{
			// The rows are re-sorted by their text after naming, since numeric job order says
			// nothing about which job is A.
			return Rows("SELECT job_number, total_hours, job_start FROM job_punches WHERE emp_key = @p0 ORDER BY job_number, job_start",
				r => JobName(r[0], sJobA, sJobB) + " " + Convert.ToDecimal(r[1]).ToString("0.00") + " @" + ((DateTime)r[2]).ToString("HH:mm"), m_nEmpKey)
				.ToArray().Sorted();
		}

		string[] Cards(string sJobA, string sJobB)
		{
			// The query has no ORDER BY; sorting the formatted rows gives a fixed order to compare
			// against.
			return Rows("SELECT job_number, time_in, time_out FROM job_punch_card WHERE emp_key = @p0",
				r => JobName(r[0], sJobA, sJobB) + " " + ((DateTime)r[1]).ToString("HH:mm") + "-" + ((DateTime)r[2]).ToString("HH:mm"), m_nEmpKey)
				.ToArray().Sorted();
		}

		static string JobName(object job, string sJobA, string sJobB)
		{
			// The decimal job number is printed without decimals to match the job string. Any
			// other value, such as the card's no-job 1, is shown as it is.
			string s = Convert.ToDecimal(job).ToString("0");
			return s == sJobA ? "A" : s == sJobB ? "B" : s;
		}

		string[] AttendancePunches(DateTime day)
		{
			return Rows("SELECT tc_time, tc_type FROM attendance_punches WHERE tc_emp = @p0 AND tc_date = @p1 ORDER BY tc_time",
				r => ((DateTime)r[0]).ToString("HH:mm") + " " + r[1], m_nEmpKey, day).ToArray();
		}

		long TimecardMinutes(DateTime day)
		{
			// tc_date is matched as a yyyyMMdd string and tc_hours holds minutes. A missing row
			// gives null, which Convert.ToInt64 turns into 0.
			return Convert.ToInt64(Scalar("SELECT tc_hours FROM timecards WHERE tc_emp = @p0 AND tc_date = @p1", m_nEmpKey, day.ToString("yyyyMMdd")));
		}

		string Error(int nPunchKey)
		{
			// Takes the first row, so a punch key with no row throws instead of returning.
			return Rows("SELECT has_error, error_code FROM punch_data WHERE punch_key = @p0",
				r => (r[0] is DBNull ? "null" : r[0].ToString()) + " " + (r[1] is DBNull ? "null" : r[1].ToString()), nPunchKey)[0];
		}

		static decimal Total(string sTable, string sKey, int nId)
		{
			WtSqlSelect sel = new WtSqlSelect();
			sel.AddFromTable(sTable);
			sel.AddSelectColumn("total_hours");
			sel.AddWhereCriteria(sKey, "=", nId);
			// Reads total_hours from the first matching row as a decimal.
			return sel.ExecuteSql().GetValueAsDecimal("total_hours", 0);
		}

		SqlCommand Command(SqlConnection conn, string sql, object[] args)
		{
			SqlCommand cmd = new SqlCommand(sql, conn);
			// Arguments bind by position: the first to @p0, the next to @p1, and so on.
			for (int i = 0; i < args.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, args[i]);
			return cmd;
		}

		object Scalar(string sql, params object[] args)
		{
			using (SqlConnection conn = m_sql.Open("CyvaVik"))
			using (SqlCommand cmd = Command(conn, sql, args))
			{
				object o = cmd.ExecuteScalar();
				// A missing row, where ExecuteScalar gives null, and a NULL value both come back
				// as null.
				return o is DBNull ? null : o;
			}
		}

		List<string> Rows(string sql, Func<object[], string> format, params object[] args)
		{
			List<string> list = new List<string>();
			using (SqlConnection conn = m_sql.Open("CyvaVik"))
			using (SqlCommand cmd = Command(conn, sql, args))
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					// A new array for each row, since each one is handed to format.
					object[] values = new object[reader.FieldCount];
					reader.GetValues(values);
					list.Add(format(values));
				}
			}
			return list;
		}

		#endregion
	}

	static class StringArrayExtensions
	{
		public static string[] Sorted(this string[] values)
		{
			// Cloned so the caller's array keeps its order; the ordinal comparer keeps the result
			// the same in every culture.
			string[] copy = (string[])values.Clone();
			Array.Sort(copy, StringComparer.Ordinal);
			return copy;
		}
	}
}
