using System;
using CyvaVik;
using Xunit;

namespace Pelmevia.Tests.CyvaVik
{
	/// <summary>
	/// Work days made from a group schedule in its stored form (slot N dated January N 2006, an
	/// overnight out on the next day, slot 7 wrapping to January 1).
	/// </summary>
	public class GroupFuncsTests
	{
		static readonly DateTime UNSET = Members.MinSqlDateTime;

		static DateTime Slot(int nSlot, int nHour, int nMinute)
		{
			return new DateTime(2006, 1, nSlot, nHour, nMinute, 0);
		}

		[Fact]
		public void NoSchedule_SplitsTheWeekAtMidnight()
		{
			GroupFuncs gf = new GroupFuncs();
			gf.LoadScheduleIntoArray(UNSET, UNSET, UNSET, UNSET, UNSET, UNSET, UNSET,
									 UNSET, UNSET, UNSET, UNSET, UNSET, UNSET, UNSET);
			gf.SetDefaultValuesScheduleArray();
			DateTime dtWeek = new DateTime(2026, 12, 27);                 // the week's first day
			gf.AdjustScheduleToPayPeriodWeek(dtWeek);

			Assert.Equal(dtWeek, gf.GetStartOfWorkDay(1));
			Assert.Equal(new DateTime(2026, 12, 31, 23, 59, 59), gf.GetEndOfWorkDay(5));
			Assert.Equal(5, gf.PunchIsPartOfDay(new DateTime(2026, 12, 31, 23, 0, 0)));
			Assert.Equal(6, gf.PunchIsPartOfDay(new DateTime(2027, 1, 1, 0, 0, 0)));
			Assert.Equal(-1, gf.PunchIsPartOfDay(new DateTime(2026, 12, 26, 22, 0, 0)));
			Assert.Equal(-2, gf.PunchIsPartOfDay(new DateTime(2027, 1, 3, 0, 30, 0)));
		}

		[Fact]
		public void NightShift_OutTheNextMorningBelongsToTheDayItStarted()
		{
			// days 1..5: 22:00 to 06:00 next day; days 6 and 7 not scheduled
			GroupFuncs gf = new GroupFuncs();
			gf.LoadScheduleIntoArray(Slot(1, 22, 0), Slot(2, 22, 0), Slot(3, 22, 0), Slot(4, 22, 0), Slot(5, 22, 0), UNSET, UNSET,
									 Slot(2, 6, 0), Slot(3, 6, 0), Slot(4, 6, 0), Slot(5, 6, 0), Slot(6, 6, 0), UNSET, UNSET);
			Assert.False(gf.IsAllInOneDay());
			gf.SetDefaultValuesScheduleArray();
			gf.AdjustScheduleToPayPeriodWeek(new DateTime(2027, 1, 4));   // Monday

			// Monday's shift ends Tuesday 06:00; the split with Tuesday's 22:00 start is at 14:00
			Assert.Equal(1, gf.PunchIsPartOfDay(new DateTime(2027, 1, 5, 6, 5, 0)));
			Assert.Equal(new DateTime(2027, 1, 5, 14, 0, 0), gf.GetStartOfWorkDay(2));
			Assert.Equal(new DateTime(2027, 1, 5, 13, 59, 59), gf.GetEndOfWorkDay(1));
			// Friday's out on Saturday 06:00 still belongs to Friday (day 5), not to the empty Saturday
			Assert.Equal(5, gf.PunchIsPartOfDay(new DateTime(2027, 1, 9, 6, 0, 0)));
		}

		[Fact]
		public void Rotate_MovesSlotsWhenTheFirstDayOfTheWeekChanges()
		{
			// first day Sunday (0): Sunday off, Monday 8-17, ..., Saturday 20:00 to Sunday 04:00
			GroupFuncs gf = new GroupFuncs();
			gf.LoadScheduleIntoArray(UNSET, Slot(2, 8, 0), Slot(3, 8, 0), Slot(4, 8, 0), Slot(5, 8, 0), Slot(6, 8, 0), Slot(7, 20, 0),
									 UNSET, Slot(2, 17, 0), Slot(3, 17, 0), Slot(4, 17, 0), Slot(5, 17, 0), Slot(6, 17, 0), Slot(1, 4, 0));

			// the week now starts Monday (1): nDays = old - new = -1, new slot 1 is old slot 2
			gf.RotateGroupByDays(0 - 1);

			Assert.Equal(Slot(1, 8, 0), gf.GetInValue(1));
			Assert.Equal(Slot(1, 17, 0), gf.GetOutValue(1));
			Assert.Equal(Slot(6, 20, 0), gf.GetInValue(6));                // Saturday
			Assert.Equal(Slot(7, 4, 0), gf.GetOutValue(6));               // ... to Sunday 04:00
			Assert.True(gf.GetInValue(7) <= Members.MinSqlDateTime);      // Sunday still off
		}
	}
}
