/*
 * Checks the utility's conversion of wall-clock times between Windows-named zones and to UTC, and
 * its daylight-period queries. The test dates in 2024 sit on either side of the daylight changes.
 * Each test gets zone data through Zone, which indexes the table from GetStaticTimeZones by its
 * Windows key, and compares exact DateTime results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Xunit;
using TimeZoneInfo = Pelmevia.Utility.TimeZoneInfo;
using TimeZoneInformation = Pelmevia.Utility.TimeZoneInfo.TimeZoneInformation;

namespace Pelmevia.Tests.Utility
{
	/// <summary>Punch times are moved between the Windows-named zones of clocks, employees and the server.</summary>
	public class TimeZoneInfoTests
	{
		/// <summary>
		/// Reads the static table on every call. An unknown key makes the dictionary indexer throw
		/// KeyNotFoundException, so the test fails instead of getting null.
		/// </summary>
		static TimeZoneInformation Zone(string key)
		{
			IDictionary<string, TimeZoneInformation> zones = TimeZoneInfo.GetStaticTimeZones();
			return zones[key];
		}

		[Fact]
		public void PunchInClockZoneIsMovedToEmployeeZoneWinterAndSummer()
		{
			// a clock in Eastern time, an employee based in Pacific time
			Assert.Equal(new DateTime(2024, 1, 15, 9, 0, 0),
				TimeZoneInfo.ConvertTimeZoneToTimeZone(new DateTime(2024, 1, 15, 12, 0, 0), Zone("Eastern Standard Time"), Zone("Pacific Standard Time")));
			// Both zones change on the same US dates, so the three-hour gap holds in July too:
			// 12:00 Eastern daylight (UTC-4) is 16:00 UTC, which is 09:00 Pacific daylight
			// (UTC-7).
			Assert.Equal(new DateTime(2024, 7, 15, 9, 0, 0),
				TimeZoneInfo.ConvertTimeZoneToTimeZone(new DateTime(2024, 7, 15, 12, 0, 0), Zone("Eastern Standard Time"), Zone("Pacific Standard Time")));
		}

		/// <summary>
		/// Berlin is still at UTC+1 and New York is already at UTC-4, a five-hour gap: 12:00 in
		/// Berlin is 11:00 UTC, hence 07:00 in New York. Applying either zone's other offset would
		/// be an hour off.
		/// </summary>
		[Fact]
		public void ZonesChangingOnDifferentDatesConvertByTheirOwnRules()
		{
			// 20 March 2024: New York already on daylight time, Berlin not yet
			Assert.Equal(new DateTime(2024, 3, 20, 7, 0, 0),
				TimeZoneInfo.ConvertTimeZoneToTimeZone(new DateTime(2024, 3, 20, 12, 0, 0), Zone("W. Europe Standard Time"), Zone("Eastern Standard Time")));
		}

		[Fact]
		public void WallClockTimeToUtcFollowsDaylightSaving()
		{
			// January is standard time, UTC-5, so 08:00 plus five hours gives 13:00.
			Assert.Equal(new DateTime(2024, 1, 10, 13, 0, 0), TimeZoneInfo.ConvertTimeZoneToUtc(new DateTime(2024, 1, 10, 8, 0, 0), Zone("Eastern Standard Time")));
			// In July the daylight offset UTC-4 applies, so the same 08:00 gives 12:00.
			Assert.Equal(new DateTime(2024, 7, 10, 12, 0, 0), TimeZoneInfo.ConvertTimeZoneToUtc(new DateTime(2024, 7, 10, 8, 0, 0), Zone("Eastern Standard Time")));
			// DateTime.Now-like local values convert the same way
			Assert.Equal(new DateTime(2024, 7, 10, 12, 0, 0), TimeZoneInfo.ConvertTimeZoneToUtc(new DateTime(2024, 7, 10, 8, 0, 0, DateTimeKind.Local), Zone("Eastern Standard Time")));
		}

		/// <summary>
		/// On 10 March clocks jump from 02:00 to 03:00, so 02:30 has no offset of its own. The
		/// expected 07:30 UTC is 02:30 plus the standard five hours; the daylight four would give
		/// 06:30.
		/// </summary>
		[Fact]
		public void SkippedHourIsReadWithStandardOffset()
		{
			// 02:30 does not exist in New York on 10 March 2024
			Assert.Equal(new DateTime(2024, 3, 10, 7, 30, 0), TimeZoneInfo.ConvertTimeZoneToUtc(new DateTime(2024, 3, 10, 2, 30, 0), Zone("Eastern Standard Time")));
		}

		[Fact]
		public void DaylightSavingPeriodBiasAndOffsets()
		{
			TimeZoneInformation eastern = Zone("Eastern Standard Time");
			// The period for one year comes back as wall-clock start and end times, both at 02:00
			// local.
			DaylightTime dst = TimeZoneInfo.GetDaylightTime(2024, eastern);
			Assert.Equal(new DateTime(2024, 3, 10, 2, 0, 0), dst.Start);
			Assert.Equal(new DateTime(2024, 11, 3, 2, 0, 0), dst.End);
			Assert.Equal(TimeSpan.FromHours(1), dst.Delta);
			// DaylightBias uses the Windows bias sign, so -60 minutes pairs with a Delta of plus
			// one hour.
			Assert.Equal(-60, eastern.DaylightBias.TotalMinutes);
			Assert.Equal("Eastern Daylight Time", eastern.DaylightName);

			Assert.True(TimeZoneInfo.GetIsDalightSavingsFromLocal(new DateTime(2024, 7, 1, 12, 0, 0), eastern));
			Assert.False(TimeZoneInfo.GetIsDalightSavingsFromLocal(new DateTime(2024, 1, 1, 12, 0, 0), eastern));
			// A July noon falls inside the period, so the offset is the standard -5 hours plus the
			// daylight hour, giving -4.
			Assert.Equal(TimeSpan.FromHours(-4), TimeZoneInfo.GetUtcOffsetFromLocal(new DateTime(2024, 7, 1, 12, 0, 0), eastern));

			// A zone without daylight time has zero bias, and its daylight period has a Start of
			// DateTime.MinValue rather than causing an exception.
			TimeZoneInformation arizona = Zone("US Mountain Standard Time");
			Assert.Equal(TimeSpan.Zero, arizona.DaylightBias);
			Assert.Equal(DateTime.MinValue, TimeZoneInfo.GetDaylightTime(2024, arizona).Start);
		}
	}
}
