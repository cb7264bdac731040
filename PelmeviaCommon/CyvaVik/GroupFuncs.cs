using System;

namespace CyvaVik
{
	/// <summary>
	/// A group's weekly schedule (grp_start1..7, grp_end1..7) and the work days it makes.
	///
	/// Stored form (Groups form, SetRelativeDates): slot N is the Nth day of the week counted from
	/// globals.sys_1st_day; its in time is dated January N 2006 and its out time January N, or
	/// N + 1 when the shift crosses midnight (slot 7 wraps to January 1). A value at or below
	/// Members.MinSqlDateTime is not set.
	///
	/// Work days: once the schedule is placed on a real week (AdjustScheduleToPayPeriodWeek), day N
	/// runs from the point half way between the previous day's out and its own in, to the point
	/// half way between its out and the next day's in. An unscheduled day (defaulted by
	/// SetDefaultValuesScheduleArray) counts as an empty shift at noon, so a week with no schedule
	/// splits at midnight. A time before day 1 belongs to the week before (-1), a time after day 7
	/// to the week after (-2).
	/// </summary>
	public class GroupFuncs
	{
		private const int DAYS = 7;
		private static readonly DateTime BASE_DATE = new DateTime(2006, 1, 1);
		private static readonly TimeSpan DEFAULT_TIME = new TimeSpan(12, 0, 0);

		// index 1..7
		private DateTime[] m_dtIn = new DateTime[DAYS + 1];
		private DateTime[] m_dtOut = new DateTime[DAYS + 1];
		private bool[] m_bDefaulted = new bool[DAYS + 1];

		// the schedule on a real week (AdjustScheduleToPayPeriodWeek)
		private DateTime[] m_dtWeekIn = new DateTime[DAYS + 1];
		private DateTime[] m_dtWeekOut = new DateTime[DAYS + 1];
		// m_dtBoundary[N] = start of work day N; m_dtBoundary[8] = start of the next week's day 1
		private DateTime[] m_dtBoundary = new DateTime[DAYS + 2];

		public GroupFuncs()
		{
			for (int i = 1; i <= DAYS; i++)
			{
				m_dtIn[i] = Members.MinSqlDateTime;
				m_dtOut[i] = Members.MinSqlDateTime;
			}
		}

		public void LoadScheduleIntoArray(DateTime dtIn1, DateTime dtIn2, DateTime dtIn3, DateTime dtIn4,
			DateTime dtIn5, DateTime dtIn6, DateTime dtIn7,
			DateTime dtOut1, DateTime dtOut2, DateTime dtOut3, DateTime dtOut4,
			DateTime dtOut5, DateTime dtOut6, DateTime dtOut7)
		{
			m_dtIn = new DateTime[] { Members.MinSqlDateTime, dtIn1, dtIn2, dtIn3, dtIn4, dtIn5, dtIn6, dtIn7 };
			m_dtOut = new DateTime[] { Members.MinSqlDateTime, dtOut1, dtOut2, dtOut3, dtOut4, dtOut5, dtOut6, dtOut7 };
			m_bDefaulted = new bool[DAYS + 1];
		}

		/// <summary>
		/// True when every set in and out time carries the same date, i.e. the schedule holds times
		/// of day only and no day of the week.
		/// </summary>
		public bool IsAllInOneDay()
		{
			DateTime dtDate = DateTime.MinValue;
			bool bFirst = true;
			for (int i = 1; i <= DAYS; i++)
			{
				foreach (DateTime dt in new DateTime[] { m_dtIn[i], m_dtOut[i] })
				{
					if (!IsSet(dt))
					{
						continue;
					}
					if (bFirst)
					{
						dtDate = dt.Date;
						bFirst = false;
					}
					else if (dt.Date != dtDate)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// A day without both an in and an out becomes an empty shift at noon of its own day.
		/// </summary>
		public void SetDefaultValuesScheduleArray()
		{
			for (int i = 1; i <= DAYS; i++)
			{
				if (!IsSet(m_dtIn[i]) || !IsSet(m_dtOut[i]))
				{
					m_dtIn[i] = SlotDate(i) + DEFAULT_TIME;
					m_dtOut[i] = SlotDate(i) + DEFAULT_TIME;
					m_bDefaulted[i] = true;
				}
			}
		}

		/// <summary>
		/// Places the schedule on the week beginning dtWeekStart (its first day is slot 1).
		/// </summary>
		public void AdjustScheduleToPayPeriodWeek(DateTime dtWeekStart)
		{
			DateTime dtFirst = dtWeekStart.Date;
			for (int i = 1; i <= DAYS; i++)
			{
				DateTime dtDay = dtFirst.AddDays(i - 1);
				if (m_bDefaulted[i] || !IsSet(m_dtIn[i]) || !IsSet(m_dtOut[i]))
				{
					m_dtWeekIn[i] = dtDay + DEFAULT_TIME;
					m_dtWeekOut[i] = dtDay + DEFAULT_TIME;
					continue;
				}
				m_dtWeekIn[i] = dtDay + m_dtIn[i].TimeOfDay;
				m_dtWeekOut[i] = dtDay.AddDays(OutDayOffset(m_dtIn[i], m_dtOut[i])) + m_dtOut[i].TimeOfDay;
				// an out at or before the in ends on the next day (same in and out is 24 hours)
				if (m_dtWeekOut[i] <= m_dtWeekIn[i])
				{
					m_dtWeekOut[i] = m_dtWeekOut[i].AddDays(1);
				}
			}

			for (int i = 1; i <= DAYS; i++)
			{
				DateTime dtPrevOut = i == 1 ? m_dtWeekOut[DAYS].AddDays(-DAYS) : m_dtWeekOut[i - 1];
				m_dtBoundary[i] = Midpoint(dtPrevOut, m_dtWeekIn[i]);
			}
			m_dtBoundary[DAYS + 1] = m_dtBoundary[1].AddDays(DAYS);
		}

		/// <summary>
		/// The work day (1..7) of the adjusted week holding dtPunch; -1 when it belongs to the week
		/// before, -2 when it belongs to the week after.
		/// </summary>
		public int PunchIsPartOfDay(DateTime dtPunch)
		{
			if (dtPunch < m_dtBoundary[1])
			{
				return -1;
			}
			for (int i = 1; i <= DAYS; i++)
			{
				if (dtPunch < m_dtBoundary[i + 1])
				{
					return i;
				}
			}
			return -2;
		}

		public DateTime GetStartOfWorkDay(int nDay)
		{
			return m_dtBoundary[nDay];
		}

		/// <summary>
		/// The last second of work day nDay (the next day starts one second later).
		/// </summary>
		public DateTime GetEndOfWorkDay(int nDay)
		{
			return m_dtBoundary[nDay + 1].AddSeconds(-1);
		}

		/// <summary>
		/// The stored in time of slot nDay (1..7).
		/// </summary>
		public DateTime GetInValue(int nDay)
		{
			return m_dtIn[nDay];
		}

		/// <summary>
		/// The stored out time of slot nDay (1..7).
		/// </summary>
		public DateTime GetOutValue(int nDay)
		{
			return m_dtOut[nDay];
		}

		/// <summary>
		/// Moves the slots when the first day of the week changes: nDays = old first day - new
		/// first day, and new slot N takes old slot N - nDays (wrapping within the week), re-dated
		/// in the stored form. Unset values stay unset.
		/// </summary>
		public void RotateGroupByDays(int nDays)
		{
			DateTime[] dtIn = new DateTime[DAYS + 1];
			DateTime[] dtOut = new DateTime[DAYS + 1];
			bool[] bDefaulted = new bool[DAYS + 1];
			for (int i = 1; i <= DAYS; i++)
			{
				int nOld = Wrap(i - nDays);
				bDefaulted[i] = m_bDefaulted[nOld];
				dtIn[i] = IsSet(m_dtIn[nOld]) ? SlotDate(i) + m_dtIn[nOld].TimeOfDay : m_dtIn[nOld];
				if (IsSet(m_dtOut[nOld]))
				{
					int nOffset = IsSet(m_dtIn[nOld]) ? OutDayOffset(m_dtIn[nOld], m_dtOut[nOld]) : 0;
					dtOut[i] = SlotDate(Wrap(i + nOffset)) + m_dtOut[nOld].TimeOfDay;
				}
				else
				{
					dtOut[i] = m_dtOut[nOld];
				}
			}
			m_dtIn = dtIn;
			m_dtOut = dtOut;
			m_bDefaulted = bDefaulted;
		}

		private static bool IsSet(DateTime dt)
		{
			return dt > Members.MinSqlDateTime;
		}

		private static DateTime SlotDate(int nSlot)
		{
			return BASE_DATE.AddDays(nSlot - 1);
		}

		/// <summary>
		/// 1..7 for any slot number.
		/// </summary>
		private static int Wrap(int nSlot)
		{
			int n = (nSlot - 1) % DAYS;
			if (n < 0)
			{
				n += DAYS;
			}
			return n + 1;
		}

		/// <summary>
		/// How many days after its in an out falls in the stored form (slot 7's January 1 out is
		/// one day after its January 7 in).
		/// </summary>
		private static int OutDayOffset(DateTime dtIn, DateTime dtOut)
		{
			int nDays = (dtOut.Date - dtIn.Date).Days % DAYS;
			if (nDays < 0)
			{
				nDays += DAYS;
			}
			return nDays;
		}

		private static DateTime Midpoint(DateTime dtFrom, DateTime dtTo)
		{
			return dtFrom.AddTicks((dtTo - dtFrom).Ticks / 2);
		}
	}
}
