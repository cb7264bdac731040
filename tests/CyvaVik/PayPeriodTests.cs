/*
 * Checks the Members pay-period, week, tc-date and time helpers against fixed calendar cases. Each
 * test first installs a globals row through SetGlobals. It then reads periods back through
 * AssertPeriod or calls the helpers directly. Members keeps these settings in static fields, so
 * the class joins the shared "CyvaVik.Members" collection, and xUnit does not run tests in one
 * collection at the same time.
 */
using System;
using CyvaVik;
using Pelmevia.Generated;
using Xunit;

namespace Pelmevia.Tests.CyvaVik
{
	/// <summary>
	/// The pay-period, week and tc-date rules of Members, with the globals row set in memory the way
	/// SystemSetup saves it (sys_payperiod 0 weekly, 1 bi-weekly, 2 monthly, 3 semi-monthly).
	/// </summary>
	[Collection("CyvaVik.Members")]
	public class PayPeriodTests
	{
		/// <summary>
		/// Replaces both statics on every call, so a row or remote object left by an earlier test
		/// never carries into the next one. The parameters map one to one onto the globals columns.
		/// </summary>
		static void SetGlobals(int nPayPeriod, int nFirstDay, DateTime dtPpFirstDay, int nDayOne, int nDayTwo)
		{
			WtGlobals globals = new WtGlobals();
			globals.SysPayperiod = nPayPeriod;
			globals.Sys1stDay = nFirstDay;
			globals.SysPpFirstDay = dtPpFirstDay;
			globals.SysPpDayOne = nDayOne;
			globals.SysPpDayTwo = nDayTwo;
			Members.m_RemoteObject = null;
			Members.m_Globals = globals;
		}

		static void AssertPeriod(DateTime dtDate, DateTime dtExpectedStart, DateTime dtExpectedEnd)
		{
			// Starting both outputs at MinValue means a bound that GetThisPayPeriod leaves unset
			// fails the comparison instead of matching by chance.
			DateTime dtStart = DateTime.MinValue;
			DateTime dtEnd = DateTime.MinValue;
			Members.GetThisPayPeriod(dtDate, ref dtStart, ref dtEnd);
			Assert.Equal(dtExpectedStart, dtStart);
			Assert.Equal(dtExpectedEnd, dtEnd);
		}

		[Fact]
		public void Weekly_StartsOnTheFirstDayOfTheWeek_AcrossTheYearEnd()
		{
			// Thursday 31 Dec 2026 at 15:30 must come back as midnight bounds, so the time of day
			// is dropped. The Monday-to-Sunday week also runs across the year end.
			SetGlobals(0, 1, new DateTime(2006, 1, 2), 1, 16);   // weekly, weeks start Monday

			// Thursday 31 Dec 2026 is in Monday 28 Dec .. Sunday 3 Jan
			AssertPeriod(new DateTime(2026, 12, 31, 15, 30, 0), new DateTime(2026, 12, 28), new DateTime(2027, 1, 3));
			// a Sunday belongs to the week that began the Monday before
			Assert.Equal(new DateTime(2027, 1, 25), Members.GetFirstDayOfThisWeek(new DateTime(2027, 1, 31, 8, 0, 0)));
			// a Monday starts its own week
			Assert.Equal(new DateTime(2027, 2, 1), Members.GetFirstDayOfThisWeek(new DateTime(2027, 2, 1, 23, 59, 0)));
			// With the weekly setting the reported day count is 7, even though the method's name
			// speaks of a month.
			Assert.Equal(7, Members.GetMonthlyPayperiodDayCount(new DateTime(2026, 12, 31)));
		}

		[Fact]
		public void BiWeekly_StepsFourteenDaysFromTheStoredFirstDay_BothWays()
		{
			SetGlobals(1, 0, new DateTime(2026, 1, 4), 1, 16);   // bi-weekly from Sunday 4 Jan 2026

			// A period starts every 14 days from 4 Jan 2026. 17 Jan is day 13, the last day of the
			// first period, and 18 Jan starts the second. For 31 Dec 2026: it is 361 days on, 361
			// / 14 gives 25 whole periods, and 4 Jan + 350 days is 20 Dec. That period ends 13
			// days later, on 2 Jan 2027.
			AssertPeriod(new DateTime(2026, 1, 17), new DateTime(2026, 1, 4), new DateTime(2026, 1, 17));
			AssertPeriod(new DateTime(2026, 1, 18), new DateTime(2026, 1, 18), new DateTime(2026, 1, 31));
			// month and year end inside one period
			AssertPeriod(new DateTime(2026, 12, 31), new DateTime(2026, 12, 20), new DateTime(2027, 1, 2));
			// dates before the stored first day fall in earlier periods
			AssertPeriod(new DateTime(2026, 1, 3), new DateTime(2025, 12, 21), new DateTime(2026, 1, 3));
			// 3 Jan 2026 lies one day before the stored first day and must round down to period
			// -1, from 21 Dec to 3 Jan. Rounding toward zero would give 4 Jan instead. 21 Dec,
			// exactly 14 days back, opens that same period.
			AssertPeriod(new DateTime(2025, 12, 21), new DateTime(2025, 12, 21), new DateTime(2026, 1, 3));
			// The bi-weekly setting reports 14 days whatever date is passed here.
			Assert.Equal(14, Members.GetMonthlyPayperiodDayCount(new DateTime(2027, 3, 1)));
		}

		[Fact]
		public void Monthly_RunsFromDayOneToTheDayBeforeNextMonthsDayOne()
		{
			SetGlobals(2, 0, new DateTime(2006, 1, 1), 1, 29);   // monthly from the 1st
			AssertPeriod(new DateTime(2026, 12, 31), new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
			AssertPeriod(new DateTime(2027, 1, 1), new DateTime(2027, 1, 1), new DateTime(2027, 1, 31));
			// February 2027 has 28 days, so a monthly period starting on the 1st counts 28.
			Assert.Equal(28, Members.GetMonthlyPayperiodDayCount(new DateTime(2027, 2, 10)));

			SetGlobals(2, 0, new DateTime(2006, 1, 1), 15, 29);  // monthly from the 15th
			// 10 Jan is before the 15th, so its period began on 15 Dec and ends the day before the
			// next 15th.
			AssertPeriod(new DateTime(2027, 1, 10), new DateTime(2026, 12, 15), new DateTime(2027, 1, 14));

			SetGlobals(2, 0, new DateTime(2006, 1, 1), 29, 29);  // monthly from the last day
			// The expectations read a day-one setting of 29 as each month's own last day. 28 Feb
			// starts a period, and March's last day is the 31st, so the period ends on 30 Mar.
			AssertPeriod(new DateTime(2027, 2, 28), new DateTime(2027, 2, 28), new DateTime(2027, 3, 30));
			AssertPeriod(new DateTime(2027, 2, 27), new DateTime(2027, 1, 31), new DateTime(2027, 2, 27));
		}

		[Fact]
		public void SemiMonthly_SplitsEachMonthAtDayOneAndDayTwo()
		{
			SetGlobals(3, 0, new DateTime(2006, 1, 1), 1, 16);   // 1st and 16th
			AssertPeriod(new DateTime(2026, 12, 20), new DateTime(2026, 12, 16), new DateTime(2026, 12, 31));
			AssertPeriod(new DateTime(2027, 1, 5), new DateTime(2027, 1, 1), new DateTime(2027, 1, 15));
			// 20 Feb 2027 falls in the second half, which runs from the 16th to the 28th: 13 days.
			Assert.Equal(13, Members.GetMonthlyPayperiodDayCount(new DateTime(2027, 2, 20)));

			SetGlobals(3, 0, new DateTime(2006, 1, 1), 15, 29);  // 15th and last day
			// With the second split on the last day, the first half of February runs 15 to 27 Feb.
			// The second half runs from 28 Feb to 14 Mar.
			AssertPeriod(new DateTime(2027, 2, 20), new DateTime(2027, 2, 15), new DateTime(2027, 2, 27));
			AssertPeriod(new DateTime(2027, 2, 28), new DateTime(2027, 2, 28), new DateTime(2027, 3, 14));
			AssertPeriod(new DateTime(2026, 12, 31), new DateTime(2026, 12, 31), new DateTime(2027, 1, 14));
			// 1 Jan is before the 15th, so it still belongs to the period that opened on 31 Dec,
			// across the year end.
			AssertPeriod(new DateTime(2027, 1, 1), new DateTime(2026, 12, 31), new DateTime(2027, 1, 14));
		}

		[Fact]
		public void GetPayPeriod_OffsetsWalkAdjacentPeriodsFromToday()
		{
			// GetPayPeriod works from today, so the checks below only compare the periods with
			// each other and never with fixed dates. That keeps them true on any run day.
			SetGlobals(3, 0, new DateTime(2006, 1, 1), 1, 16);
			DateTime dtStart0 = DateTime.MinValue, dtEnd0 = DateTime.MinValue;
			DateTime dtStartPrev = DateTime.MinValue, dtEndPrev = DateTime.MinValue;
			DateTime dtStartNext2 = DateTime.MinValue, dtEndNext2 = DateTime.MinValue;
			DateTime dtStartNext = DateTime.MinValue, dtEndNext = DateTime.MinValue;

			Assert.True(Members.GetPayPeriod(0, ref dtStart0, ref dtEnd0));
			Assert.True(Members.GetPayPeriod(-1, ref dtStartPrev, ref dtEndPrev));
			Assert.True(Members.GetPayPeriod(1, ref dtStartNext, ref dtEndNext));
			Assert.True(Members.GetPayPeriod(2, ref dtStartNext2, ref dtEndNext2));

			Assert.InRange(DateTime.Today, dtStart0, dtEnd0);
			Assert.Equal(dtStart0.AddDays(-1), dtEndPrev);
			Assert.Equal(dtEnd0.AddDays(1), dtStartNext);
			Assert.Equal(dtEndNext.AddDays(1), dtStartNext2);
			// With splits on the 1st and 16th, every period start lands on one of those two days.
			Assert.True(dtStartNext2.Day == 1 || dtStartNext2.Day == 16);
		}

		[Fact]
		public void TcDate_IsASortableKeyThatRoundTrips()
		{
			DateTime dtDate = new DateTime(2026, 12, 31, 17, 45, 0);
			string sTcDate = Members.DateTimeToTcDate(dtDate);

			// The 17:45 time is dropped and the date is written as year, month and day digits.
			Assert.Equal("20261231", sTcDate);
			Assert.Equal(dtDate.Date, Members.TcDateToDateTime(sTcDate));
			// Because of the fixed-width year-month-day form, ordinal string order matches date
			// order, even across the year end.
			Assert.True(string.CompareOrdinal(sTcDate, Members.DateTimeToTcDate(new DateTime(2027, 1, 1))) < 0);
			Assert.Equal("20270305", Members.DateTimeToTcDate(Members.TcDateToDateTime("20270305")));
		}

		[Fact]
		public void TimeHelpers_CombineAndFormat()
		{
			DateTime dtCombined = Members.DateTimeCombine(new DateTime(2027, 1, 2, 23, 0, 0), new DateTime(1900, 1, 1, 6, 15, 0));
			Assert.Equal(new DateTime(2027, 1, 2, 6, 15, 0), dtCombined);
			Assert.Equal(Members.EqualizeDate(new DateTime(2026, 5, 1, 8, 0, 0)), Members.EqualizeDate(new DateTime(2027, 9, 9, 8, 0, 0)));
			// 8:05:50 gives 485 minutes: the 50 seconds are cut off, not rounded.
			Assert.Equal(8 * 60 + 5, Members.ConvertDateTimeToMinutes(new DateTime(2027, 1, 1, 8, 5, 50)));

			// m_bTotalsDecimal is static, so the test sets it back to false at its end. 2490
			// minutes are 41 h 30 min, written as 41:30 or as 41.50 hours.
			Members.m_bTotalsDecimal = false;
			Assert.Equal("41:30", Members.GetTimeFromMinutes(2490));
			Assert.Equal("0:00", Members.GetTimeFromMinutes(0));
			Members.m_bTotalsDecimal = true;
			Assert.Equal("41.50", Members.GetTimeFromMinutes(2490));
			Members.m_bTotalsDecimal = false;
		}
	}
}
