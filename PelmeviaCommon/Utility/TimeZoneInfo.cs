/*
 * Maps the program's Windows-style zone names to the running system's time zones and converts
 * wall-clock times with them. BuildZones fills m_TimeZones from m_ZoneTable when the class is
 * first used, resolving each row through FindSystemZone, which caches system zones by id and falls
 * back to UTC when none is found. Every wall-clock method resolves its TimeZoneInformation that
 * way, resets the Kind and asks the system zone for offsets. LocalTimeZoneKey is worked out on
 * first read and then kept. GetDaylightTime scans a year hour by hour to locate the daylight
 * transitions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Pelmevia.Utility
{
	/// <summary>
	/// The time zones the program knows, keyed by their Windows zone name (the form stored in
	/// employee.BaseTimeZone, globals.SysServerTimeZone, clock.clock_time_zone), and conversions
	/// between them. Each zone is backed by the system's zone: under Mono the IANA id the zone
	/// maps to (CLDR windowsZones, territory 001), on Windows the key itself. Wall-clock times
	/// are taken without regard to their DateTime.Kind; a time that does not exist in a zone (the
	/// hour skipped when daylight saving begins) is read with the zone's standard offset.
	/// </summary>
	public static class TimeZoneInfo
	{
		/// <summary>One zone: its key, names and daylight bias (minus the daylight shift, e.g. -60 minutes; zero without daylight saving).</summary>
		public class TimeZoneInformation
		{
			/// <summary>
			/// Also the dictionary key under which BuildZones stores the zone; FindSystemZone falls
			/// back to it when SystemId is empty, first to look up the table entry and then as a
			/// system zone id.
			/// </summary>
			public string Key = string.Empty;
			/// <summary>
			/// BuildZones fills this with the key itself, not a separate name.
			/// </summary>
			public string StandardName = string.Empty;
			public string DaylightName = string.Empty;
			/// <summary>
			/// Set from the current year's offsets at build time, so it says nothing about other
			/// years.
			/// </summary>
			public TimeSpan DaylightBias = TimeSpan.Zero;

			/// <summary>
			/// Read through GetTimeZoneDisplayName; internal, like SystemId, so code outside this
			/// assembly cannot set it.
			/// </summary>
			internal string DisplayName = string.Empty;
			/// <summary>
			/// The id handed to FindSystemTimeZoneById first; a zone made with new
			/// TimeZoneInformation() starts with it empty and borrows it from the table entry with
			/// the same key.
			/// </summary>
			internal string SystemId = string.Empty;
		}

		// key, display name, daylight name, IANA id
		static readonly string[,] m_ZoneTable = new string[,]
		{
			{ "Dateline Standard Time", "(UTC-12:00) International Date Line West", "Dateline Daylight Time", "Etc/GMT+12" },
			{ "UTC-11", "(UTC-11:00) Coordinated Universal Time-11", "UTC-11", "Etc/GMT+11" },
			{ "Aleutian Standard Time", "(UTC-10:00) Aleutian Islands", "Aleutian Daylight Time", "America/Adak" },
			{ "Hawaiian Standard Time", "(UTC-10:00) Hawaii", "Hawaiian Daylight Time", "Pacific/Honolulu" },
			{ "Marquesas Standard Time", "(UTC-09:30) Marquesas Islands", "Marquesas Daylight Time", "Pacific/Marquesas" },
			{ "Alaskan Standard Time", "(UTC-09:00) Alaska", "Alaskan Daylight Time", "America/Anchorage" },
			{ "UTC-09", "(UTC-09:00) Coordinated Universal Time-09", "UTC-09", "Etc/GMT+9" },
			{ "Pacific Standard Time (Mexico)", "(UTC-08:00) Baja California", "Pacific Daylight Time (Mexico)", "America/Tijuana" },
			{ "UTC-08", "(UTC-08:00) Coordinated Universal Time-08", "UTC-08", "Etc/GMT+8" },
			{ "Pacific Standard Time", "(UTC-08:00) Pacific Time (US & Canada)", "Pacific Daylight Time", "America/Los_Angeles" },
			{ "US Mountain Standard Time", "(UTC-07:00) Arizona", "US Mountain Daylight Time", "America/Phoenix" },
			{ "Mountain Standard Time (Mexico)", "(UTC-07:00) La Paz, Mazatlan", "Mountain Daylight Time (Mexico)", "America/Mazatlan" },
			{ "Mountain Standard Time", "(UTC-07:00) Mountain Time (US & Canada)", "Mountain Daylight Time", "America/Denver" },
			{ "Yukon Standard Time", "(UTC-07:00) Yukon", "Yukon Daylight Time", "America/Whitehorse" },
			{ "Central America Standard Time", "(UTC-06:00) Central America", "Central America Daylight Time", "America/Guatemala" },
			{ "Central Standard Time", "(UTC-06:00) Central Time (US & Canada)", "Central Daylight Time", "America/Chicago" },
			{ "Easter Island Standard Time", "(UTC-06:00) Easter Island", "Easter Island Daylight Time", "Pacific/Easter" },
			{ "Central Standard Time (Mexico)", "(UTC-06:00) Guadalajara, Mexico City, Monterrey", "Central Daylight Time (Mexico)", "America/Mexico_City" },
			{ "Canada Central Standard Time", "(UTC-06:00) Saskatchewan", "Canada Central Daylight Time", "America/Regina" },
			{ "SA Pacific Standard Time", "(UTC-05:00) Bogota, Lima, Quito, Rio Branco", "SA Pacific Daylight Time", "America/Bogota" },
			{ "Eastern Standard Time (Mexico)", "(UTC-05:00) Chetumal", "Eastern Daylight Time (Mexico)", "America/Cancun" },
			{ "Eastern Standard Time", "(UTC-05:00) Eastern Time (US & Canada)", "Eastern Daylight Time", "America/New_York" },
			{ "Haiti Standard Time", "(UTC-05:00) Haiti", "Haiti Daylight Time", "America/Port-au-Prince" },
			{ "Cuba Standard Time", "(UTC-05:00) Havana", "Cuba Daylight Time", "America/Havana" },
			{ "US Eastern Standard Time", "(UTC-05:00) Indiana (East)", "US Eastern Daylight Time", "America/Indianapolis" },
			{ "Turks And Caicos Standard Time", "(UTC-05:00) Turks and Caicos", "Turks And Caicos Daylight Time", "America/Grand_Turk" },
			{ "Paraguay Standard Time", "(UTC-03:00) Asuncion", "Paraguay Daylight Time", "America/Asuncion" },
			{ "Atlantic Standard Time", "(UTC-04:00) Atlantic Time (Canada)", "Atlantic Daylight Time", "America/Halifax" },
			{ "Venezuela Standard Time", "(UTC-04:00) Caracas", "Venezuela Daylight Time", "America/Caracas" },
			{ "Central Brazilian Standard Time", "(UTC-04:00) Cuiaba", "Central Brazilian Daylight Time", "America/Cuiaba" },
			{ "SA Western Standard Time", "(UTC-04:00) Georgetown, La Paz, Manaus, San Juan", "SA Western Daylight Time", "America/La_Paz" },
			{ "Pacific SA Standard Time", "(UTC-04:00) Santiago", "Pacific SA Daylight Time", "America/Santiago" },
			{ "Newfoundland Standard Time", "(UTC-03:30) Newfoundland", "Newfoundland Daylight Time", "America/St_Johns" },
			{ "Tocantins Standard Time", "(UTC-03:00) Araguaina", "Tocantins Daylight Time", "America/Araguaina" },
			{ "E. South America Standard Time", "(UTC-03:00) Brasilia", "E. South America Daylight Time", "America/Sao_Paulo" },
			{ "SA Eastern Standard Time", "(UTC-03:00) Cayenne, Fortaleza", "SA Eastern Daylight Time", "America/Cayenne" },
			{ "Argentina Standard Time", "(UTC-03:00) City of Buenos Aires", "Argentina Daylight Time", "America/Buenos_Aires" },
			{ "Greenland Standard Time", "(UTC-02:00) Greenland", "Greenland Daylight Time", "America/Godthab" },
			{ "Montevideo Standard Time", "(UTC-03:00) Montevideo", "Montevideo Daylight Time", "America/Montevideo" },
			{ "Magallanes Standard Time", "(UTC-03:00) Punta Arenas", "Magallanes Daylight Time", "America/Punta_Arenas" },
			{ "Saint Pierre Standard Time", "(UTC-03:00) Saint Pierre and Miquelon", "Saint Pierre Daylight Time", "America/Miquelon" },
			{ "Bahia Standard Time", "(UTC-03:00) Salvador", "Bahia Daylight Time", "America/Bahia" },
			{ "UTC-02", "(UTC-02:00) Coordinated Universal Time-02", "UTC-02", "Etc/GMT+2" },
			{ "Azores Standard Time", "(UTC-01:00) Azores", "Azores Daylight Time", "Atlantic/Azores" },
			{ "Cape Verde Standard Time", "(UTC-01:00) Cabo Verde Is.", "Cape Verde Daylight Time", "Atlantic/Cape_Verde" },
			{ "UTC", "(UTC) Coordinated Universal Time", "UTC", "Etc/UTC" },
			{ "GMT Standard Time", "(UTC+00:00) Dublin, Edinburgh, Lisbon, London", "GMT Daylight Time", "Europe/London" },
			{ "Greenwich Standard Time", "(UTC+00:00) Monrovia, Reykjavik", "Greenwich Daylight Time", "Atlantic/Reykjavik" },
			{ "Sao Tome Standard Time", "(UTC+00:00) Sao Tome", "Sao Tome Daylight Time", "Africa/Sao_Tome" },
			{ "Morocco Standard Time", "(UTC+01:00) Casablanca", "Morocco Daylight Time", "Africa/Casablanca" },
			{ "W. Europe Standard Time", "(UTC+01:00) Amsterdam, Berlin, Bern, Rome, Stockholm, Vienna", "W. Europe Daylight Time", "Europe/Berlin" },
			{ "Central Europe Standard Time", "(UTC+01:00) Belgrade, Bratislava, Budapest, Ljubljana, Prague", "Central Europe Daylight Time", "Europe/Budapest" },
			{ "Romance Standard Time", "(UTC+01:00) Brussels, Copenhagen, Madrid, Paris", "Romance Daylight Time", "Europe/Paris" },
			{ "Central European Standard Time", "(UTC+01:00) Sarajevo, Skopje, Warsaw, Zagreb", "Central European Daylight Time", "Europe/Warsaw" },
			{ "W. Central Africa Standard Time", "(UTC+01:00) West Central Africa", "W. Central Africa Daylight Time", "Africa/Lagos" },
			{ "Jordan Standard Time", "(UTC+03:00) Amman", "Jordan Daylight Time", "Asia/Amman" },
			{ "GTB Standard Time", "(UTC+02:00) Athens, Bucharest", "GTB Daylight Time", "Europe/Bucharest" },
			{ "Middle East Standard Time", "(UTC+02:00) Beirut", "Middle East Daylight Time", "Asia/Beirut" },
			{ "Egypt Standard Time", "(UTC+02:00) Cairo", "Egypt Daylight Time", "Africa/Cairo" },
			{ "E. Europe Standard Time", "(UTC+02:00) Chisinau", "E. Europe Daylight Time", "Europe/Chisinau" },
			{ "Syria Standard Time", "(UTC+03:00) Damascus", "Syria Daylight Time", "Asia/Damascus" },
			{ "West Bank Standard Time", "(UTC+02:00) Gaza, Hebron", "West Bank Daylight Time", "Asia/Hebron" },
			{ "South Africa Standard Time", "(UTC+02:00) Harare, Pretoria", "South Africa Daylight Time", "Africa/Johannesburg" },
			{ "FLE Standard Time", "(UTC+02:00) Helsinki, Kyiv, Riga, Sofia, Tallinn, Vilnius", "FLE Daylight Time", "Europe/Kiev" },
			{ "Israel Standard Time", "(UTC+02:00) Jerusalem", "Israel Daylight Time", "Asia/Jerusalem" },
			{ "South Sudan Standard Time", "(UTC+02:00) Juba", "South Sudan Daylight Time", "Africa/Juba" },
			{ "Kaliningrad Standard Time", "(UTC+02:00) Kaliningrad", "Kaliningrad Daylight Time", "Europe/Kaliningrad" },
			{ "Sudan Standard Time", "(UTC+02:00) Khartoum", "Sudan Daylight Time", "Africa/Khartoum" },
			{ "Libya Standard Time", "(UTC+02:00) Tripoli", "Libya Daylight Time", "Africa/Tripoli" },
			{ "Namibia Standard Time", "(UTC+02:00) Windhoek", "Namibia Daylight Time", "Africa/Windhoek" },
			{ "Arabic Standard Time", "(UTC+03:00) Baghdad", "Arabic Daylight Time", "Asia/Baghdad" },
			{ "Turkey Standard Time", "(UTC+03:00) Istanbul", "Turkey Daylight Time", "Europe/Istanbul" },
			{ "Arab Standard Time", "(UTC+03:00) Kuwait, Riyadh", "Arab Daylight Time", "Asia/Riyadh" },
			{ "Belarus Standard Time", "(UTC+03:00) Minsk", "Belarus Daylight Time", "Europe/Minsk" },
			{ "Russian Standard Time", "(UTC+03:00) Moscow, St. Petersburg", "Russian Daylight Time", "Europe/Moscow" },
			{ "E. Africa Standard Time", "(UTC+03:00) Nairobi", "E. Africa Daylight Time", "Africa/Nairobi" },
			{ "Volgograd Standard Time", "(UTC+03:00) Volgograd", "Volgograd Daylight Time", "Europe/Volgograd" },
			{ "Iran Standard Time", "(UTC+03:30) Tehran", "Iran Daylight Time", "Asia/Tehran" },
			{ "Arabian Standard Time", "(UTC+04:00) Abu Dhabi, Muscat", "Arabian Daylight Time", "Asia/Dubai" },
			{ "Astrakhan Standard Time", "(UTC+04:00) Astrakhan, Ulyanovsk", "Astrakhan Daylight Time", "Europe/Astrakhan" },
			{ "Azerbaijan Standard Time", "(UTC+04:00) Baku", "Azerbaijan Daylight Time", "Asia/Baku" },
			{ "Russia Time Zone 3", "(UTC+04:00) Izhevsk, Samara", "Russia Time Zone 3", "Europe/Samara" },
			{ "Mauritius Standard Time", "(UTC+04:00) Port Louis", "Mauritius Daylight Time", "Indian/Mauritius" },
			{ "Saratov Standard Time", "(UTC+04:00) Saratov", "Saratov Daylight Time", "Europe/Saratov" },
			{ "Georgian Standard Time", "(UTC+04:00) Tbilisi", "Georgian Daylight Time", "Asia/Tbilisi" },
			{ "Caucasus Standard Time", "(UTC+04:00) Yerevan", "Caucasus Daylight Time", "Asia/Yerevan" },
			{ "Afghanistan Standard Time", "(UTC+04:30) Kabul", "Afghanistan Daylight Time", "Asia/Kabul" },
			{ "West Asia Standard Time", "(UTC+05:00) Ashgabat, Tashkent", "West Asia Daylight Time", "Asia/Tashkent" },
			{ "Ekaterinburg Standard Time", "(UTC+05:00) Ekaterinburg", "Ekaterinburg Daylight Time", "Asia/Yekaterinburg" },
			{ "Pakistan Standard Time", "(UTC+05:00) Islamabad, Karachi", "Pakistan Daylight Time", "Asia/Karachi" },
			{ "Qyzylorda Standard Time", "(UTC+05:00) Qyzylorda", "Qyzylorda Daylight Time", "Asia/Qyzylorda" },
			{ "India Standard Time", "(UTC+05:30) Chennai, Kolkata, Mumbai, New Delhi", "India Daylight Time", "Asia/Calcutta" },
			{ "Sri Lanka Standard Time", "(UTC+05:30) Sri Jayawardenepura", "Sri Lanka Daylight Time", "Asia/Colombo" },
			{ "Nepal Standard Time", "(UTC+05:45) Kathmandu", "Nepal Daylight Time", "Asia/Katmandu" },
			{ "Central Asia Standard Time", "(UTC+05:00) Astana", "Central Asia Daylight Time", "Asia/Almaty" },
			{ "Bangladesh Standard Time", "(UTC+06:00) Dhaka", "Bangladesh Daylight Time", "Asia/Dhaka" },
			{ "Omsk Standard Time", "(UTC+06:00) Omsk", "Omsk Daylight Time", "Asia/Omsk" },
			{ "Myanmar Standard Time", "(UTC+06:30) Yangon (Rangoon)", "Myanmar Daylight Time", "Asia/Rangoon" },
			{ "SE Asia Standard Time", "(UTC+07:00) Bangkok, Hanoi, Jakarta", "SE Asia Daylight Time", "Asia/Bangkok" },
			{ "Altai Standard Time", "(UTC+07:00) Barnaul, Gorno-Altaysk", "Altai Daylight Time", "Asia/Barnaul" },
			{ "W. Mongolia Standard Time", "(UTC+07:00) Hovd", "W. Mongolia Daylight Time", "Asia/Hovd" },
			{ "North Asia Standard Time", "(UTC+07:00) Krasnoyarsk", "North Asia Daylight Time", "Asia/Krasnoyarsk" },
			{ "N. Central Asia Standard Time", "(UTC+07:00) Novosibirsk", "N. Central Asia Daylight Time", "Asia/Novosibirsk" },
			{ "Tomsk Standard Time", "(UTC+07:00) Tomsk", "Tomsk Daylight Time", "Asia/Tomsk" },
			{ "China Standard Time", "(UTC+08:00) Beijing, Chongqing, Hong Kong, Urumqi", "China Daylight Time", "Asia/Shanghai" },
			{ "North Asia East Standard Time", "(UTC+08:00) Irkutsk", "North Asia East Daylight Time", "Asia/Irkutsk" },
			{ "Singapore Standard Time", "(UTC+08:00) Kuala Lumpur, Singapore", "Singapore Daylight Time", "Asia/Singapore" },
			{ "W. Australia Standard Time", "(UTC+08:00) Perth", "W. Australia Daylight Time", "Australia/Perth" },
			{ "Taipei Standard Time", "(UTC+08:00) Taipei", "Taipei Daylight Time", "Asia/Taipei" },
			{ "Ulaanbaatar Standard Time", "(UTC+08:00) Ulaanbaatar", "Ulaanbaatar Daylight Time", "Asia/Ulaanbaatar" },
			{ "Aus Central W. Standard Time", "(UTC+08:45) Eucla", "Aus Central W. Daylight Time", "Australia/Eucla" },
			{ "Transbaikal Standard Time", "(UTC+09:00) Chita", "Transbaikal Daylight Time", "Asia/Chita" },
			{ "Tokyo Standard Time", "(UTC+09:00) Osaka, Sapporo, Tokyo", "Tokyo Daylight Time", "Asia/Tokyo" },
			{ "North Korea Standard Time", "(UTC+09:00) Pyongyang", "North Korea Daylight Time", "Asia/Pyongyang" },
			{ "Korea Standard Time", "(UTC+09:00) Seoul", "Korea Daylight Time", "Asia/Seoul" },
			{ "Yakutsk Standard Time", "(UTC+09:00) Yakutsk", "Yakutsk Daylight Time", "Asia/Yakutsk" },
			{ "Cen. Australia Standard Time", "(UTC+09:30) Adelaide", "Cen. Australia Daylight Time", "Australia/Adelaide" },
			{ "AUS Central Standard Time", "(UTC+09:30) Darwin", "AUS Central Daylight Time", "Australia/Darwin" },
			{ "E. Australia Standard Time", "(UTC+10:00) Brisbane", "E. Australia Daylight Time", "Australia/Brisbane" },
			{ "AUS Eastern Standard Time", "(UTC+10:00) Canberra, Melbourne, Sydney", "AUS Eastern Daylight Time", "Australia/Sydney" },
			{ "West Pacific Standard Time", "(UTC+10:00) Guam, Port Moresby", "West Pacific Daylight Time", "Pacific/Port_Moresby" },
			{ "Tasmania Standard Time", "(UTC+10:00) Hobart", "Tasmania Daylight Time", "Australia/Hobart" },
			{ "Vladivostok Standard Time", "(UTC+10:00) Vladivostok", "Vladivostok Daylight Time", "Asia/Vladivostok" },
			{ "Lord Howe Standard Time", "(UTC+10:30) Lord Howe Island", "Lord Howe Daylight Time", "Australia/Lord_Howe" },
			{ "Bougainville Standard Time", "(UTC+11:00) Bougainville Island", "Bougainville Daylight Time", "Pacific/Bougainville" },
			{ "Russia Time Zone 10", "(UTC+11:00) Chokurdakh", "Russia Time Zone 10", "Asia/Srednekolymsk" },
			{ "Magadan Standard Time", "(UTC+11:00) Magadan", "Magadan Daylight Time", "Asia/Magadan" },
			{ "Norfolk Standard Time", "(UTC+11:00) Norfolk Island", "Norfolk Daylight Time", "Pacific/Norfolk" },
			{ "Sakhalin Standard Time", "(UTC+11:00) Sakhalin", "Sakhalin Daylight Time", "Asia/Sakhalin" },
			{ "Central Pacific Standard Time", "(UTC+11:00) Solomon Is., New Caledonia", "Central Pacific Daylight Time", "Pacific/Guadalcanal" },
			{ "Russia Time Zone 11", "(UTC+12:00) Anadyr, Petropavlovsk-Kamchatsky", "Russia Time Zone 11", "Asia/Kamchatka" },
			{ "New Zealand Standard Time", "(UTC+12:00) Auckland, Wellington", "New Zealand Daylight Time", "Pacific/Auckland" },
			{ "UTC+12", "(UTC+12:00) Coordinated Universal Time+12", "UTC+12", "Etc/GMT-12" },
			{ "Fiji Standard Time", "(UTC+12:00) Fiji", "Fiji Daylight Time", "Pacific/Fiji" },
			{ "Chatham Islands Standard Time", "(UTC+12:45) Chatham Islands", "Chatham Islands Daylight Time", "Pacific/Chatham" },
			{ "UTC+13", "(UTC+13:00) Coordinated Universal Time+13", "UTC+13", "Etc/GMT-13" },
			{ "Tonga Standard Time", "(UTC+13:00) Nuku'alofa", "Tonga Daylight Time", "Pacific/Tongatapu" },
			{ "Samoa Standard Time", "(UTC+13:00) Samoa", "Samoa Daylight Time", "Pacific/Apia" },
			{ "Line Islands Standard Time", "(UTC+14:00) Kiritimati Island", "Line Islands Daylight Time", "Pacific/Kiritimati" },
		};

		// system zones found so far, by id (filled before the zone list is built)
		static readonly Dictionary<string, System.TimeZoneInfo> m_SystemZones = new Dictionary<string, System.TimeZoneInfo>();

		/// <summary>Every zone, keyed by its Windows zone name, in the order of their UTC offsets.</summary>
		public static IDictionary<string, TimeZoneInformation> m_TimeZones = BuildZones();

		/// <summary>
		/// Empty means not looked up yet; GetLocalTimeZone always stores a non-empty key, so after
		/// the first read LocalTimeZoneKey returns the stored key without looking again, and only a
		/// direct call to GetLocalTimeZone refreshes it.
		/// </summary>
		static string m_sLocalTimeZoneKey = string.Empty;

		public static IDictionary<string, TimeZoneInformation> GetStaticTimeZones()
		{
			// Hands out the shared dictionary itself, not a copy, so an entry added or removed
			// through it changes what every other method here sees.
			return m_TimeZones;
		}

		/// <summary>The key of this machine's zone.</summary>
		public static string LocalTimeZoneKey
		{
			get
			{
				if (m_sLocalTimeZoneKey.Length == 0)
				{
					// Called for its side effect on m_sLocalTimeZoneKey; the getter then reads the
					// field.
					GetLocalTimeZone();
				}
				return m_sLocalTimeZoneKey;
			}
		}

		/// <summary>Finds the key of this machine's zone (LocalTimeZoneKey).</summary>
		public static void GetLocalTimeZone()
		{
			// Its Id is tried against both forms the table holds, the key and then the IANA id,
			// before falling back to comparing offsets.
			System.TimeZoneInfo local = System.TimeZoneInfo.Local;
			string sKey = string.Empty;

			// Exact, case-sensitive match against the keys, which holds when the system already
			// uses Windows names.
			if (m_TimeZones.ContainsKey(local.Id))
			{
				sKey = local.Id;
			}
			if (sKey.Length == 0)
			{
				// Otherwise match the IANA id stored in each zone, ignoring case; the first zone
				// in table order wins, e.g. "America/New_York" gives "Eastern Standard Time".
				foreach (TimeZoneInformation zone in m_TimeZones.Values)
				{
					if (string.Equals(zone.SystemId, local.Id, StringComparison.OrdinalIgnoreCase))
					{
						sKey = zone.Key;
						break;
					}
				}
			}
			if (sKey.Length == 0)
			{
				// a zone id the table does not name (e.g. America/Detroit): the first zone that
				// keeps the same offsets through this year
				int nYear = DateTime.Now.Year;
				foreach (TimeZoneInformation zone in m_TimeZones.Values)
				{
					System.TimeZoneInfo sys = FindSystemZone(zone);
					// Base offset and the offsets at noon on 15 January and 15 July must all
					// agree; the dates lie in opposite halves of the year, so a zone at -05:00 in
					// January and -04:00 in July matches only a table zone with the same pair and
					// skips one at -05:00 all year, whose July offset differs.
					if (sys.BaseUtcOffset == local.BaseUtcOffset
						&& sys.GetUtcOffset(new DateTime(nYear, 1, 15, 12, 0, 0, DateTimeKind.Unspecified)) == local.GetUtcOffset(new DateTime(nYear, 1, 15, 12, 0, 0, DateTimeKind.Unspecified))
						&& sys.GetUtcOffset(new DateTime(nYear, 7, 15, 12, 0, 0, DateTimeKind.Unspecified)) == local.GetUtcOffset(new DateTime(nYear, 7, 15, 12, 0, 0, DateTimeKind.Unspecified)))
					{
						sKey = zone.Key;
						break;
					}
				}
			}
			// No match at all: fall back to the table's "UTC" entry, so the stored key is never
			// empty.
			if (sKey.Length == 0)
			{
				sKey = "UTC";
			}
			// Every branch yields a key that BuildZones put in m_TimeZones, so
			// GetTimeZoneFromKey(LocalTimeZoneKey) finds a zone while the shared dictionary is
			// left as built.
			m_sLocalTimeZoneKey = sKey;
		}

		/// <summary>The zone's display name, e.g. "(UTC-05:00) Eastern Time (US &amp; Canada)"; "" for an unknown key.</summary>
		public static string GetTimeZoneDisplayName(string key)
		{
			TimeZoneInformation zone = GetTimeZoneFromKey(key);
			// A null key also ends here, since GetTimeZoneFromKey returns null for it.
			return zone == null ? string.Empty : zone.DisplayName;
		}

		/// <summary>The zone of the key; null for an unknown key.</summary>
		public static TimeZoneInformation GetTimeZoneFromKey(string key)
		{
			TimeZoneInformation zone;
			// Null is checked first because Dictionary.TryGetValue throws on a null key; lookups
			// use the default string comparer, so case must match and "utc" finds nothing.
			if (key != null && m_TimeZones.TryGetValue(key, out zone))
			{
				return zone;
			}
			return null;
		}

		/// <summary>The zone's offset from UTC at the given wall-clock time of that zone.</summary>
		public static TimeSpan GetUtcOffsetFromLocal(DateTime local, TimeZoneInformation zone)
		{
			// A null zone throws ArgumentNullException here; a zone whose system zone cannot be
			// found is measured as UTC.
			System.TimeZoneInfo sys = FindSystemZone(zone);
			// Resetting the Kind stops a Utc- or Local-kind value from being read by the system
			// zone as a UTC or machine-local time; the ticks are unchanged.
			DateTime dt = Unspecified(local);
			// A time skipped when the clocks go forward has no offset of its own, so the standard
			// one is used: 02:30 on the day a -05:00 zone jumps from 02:00 to 03:00 is read as
			// -05:00, giving 07:30 UTC.
			if (sys.IsInvalidTime(dt))
			{
				return sys.BaseUtcOffset;
			}
			return sys.GetUtcOffset(dt);
		}

		/// <summary>True when the given wall-clock time of the zone falls in its daylight saving time.</summary>
		public static bool GetIsDalightSavingsFromLocal(DateTime local, TimeZoneInformation zone)
		{
			System.TimeZoneInfo sys = FindSystemZone(zone);
			DateTime dt = Unspecified(local);
			// Same rule as GetUtcOffsetFromLocal: a skipped time counts as standard time, so the
			// two methods agree on it.
			if (sys.IsInvalidTime(dt))
			{
				return false;
			}
			return sys.IsDaylightSavingTime(dt);
		}

		/// <summary>The UTC time of a wall-clock time of the zone.</summary>
		public static DateTime ConvertTimeZoneToUtc(DateTime wallClock, TimeZoneInformation zone)
		{
			// UTC is the wall clock minus the zone's offset: 12:00 at -04:00 gives 12:00 - (-4 h)
			// = 16:00, marked Utc.
			return DateTime.SpecifyKind(Unspecified(wallClock) - GetUtcOffsetFromLocal(wallClock, zone), DateTimeKind.Utc);
		}

		/// <summary>The wall-clock time in zone "to" at the moment that is wallClock in zone "from".</summary>
		public static DateTime ConvertTimeZoneToTimeZone(DateTime wallClock, TimeZoneInformation from, TimeZoneInformation to)
		{
			// Going through UTC applies the source zone's rules at the source wall clock and the
			// target's at the resulting instant: 09:00 at -05:00 is 14:00 UTC, which is 15:00 in a
			// zone at +01:00.
			DateTime dtUtc = ConvertTimeZoneToUtc(wallClock, from);
			// ConvertTimeFromUtc marks its result Utc or Local when the target is the UTC or
			// machine zone; resetting the Kind makes every result a plain wall clock.
			return DateTime.SpecifyKind(System.TimeZoneInfo.ConvertTimeFromUtc(dtUtc, FindSystemZone(to)), DateTimeKind.Unspecified);
		}

		/// <summary>
		/// The zone's daylight saving time of the year: Start is the standard wall-clock time at
		/// which it begins (e.g. 02:00), End the daylight wall-clock time at which it ends (e.g.
		/// 02:00), Delta the shift (e.g. +1 hour). A zone without daylight saving that year gives
		/// DateTime.MinValue for both and a zero delta.
		/// </summary>
		public static DaylightTime GetDaylightTime(int year, TimeZoneInformation zone)
		{
			System.TimeZoneInfo sys = FindSystemZone(zone);
			DateTime dtStart = DateTime.MinValue;
			DateTime dtEnd = DateTime.MinValue;
			TimeSpan tsDelta = TimeSpan.Zero;

			// Start 14 hours before the year begins in UTC and, on the next line, end 14 hours
			// after it ends; 14 hours is the widest offset from UTC, so every instant whose wall
			// clock lies in the year, in any zone, is scanned.
			DateTime dtUtc = new DateTime(year, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddHours(-14);
			DateTime dtLast = new DateTime(year, 12, 31, 0, 0, 0, DateTimeKind.Utc).AddDays(1).AddHours(14);
			// Offset and daylight state at the first instant; each later hour is compared against
			// them.
			TimeSpan tsPrevOffset = sys.GetUtcOffset(dtUtc);
			bool bPrevDst = sys.IsDaylightSavingTime(dtUtc);

			// Steps one hour at a time, about 8,800 steps for a year, each asking the system zone
			// whether daylight saving is in force.
			while (dtUtc < dtLast)
			{
				DateTime dtNext = dtUtc.AddHours(1);
				bool bDst = sys.IsDaylightSavingTime(dtNext);
				// A change of daylight state somewhere in the hour (dtUtc, dtNext]; a change of
				// offset alone, with no daylight change, is not treated as a transition.
				if (bDst != bPrevDst)
				{
					// narrow the change down to the minute
					DateTime dtLow = dtUtc;
					DateTime dtHigh = dtNext;
					// Halving keeps dtLow in the old state and dtHigh in the new one until they
					// are at most a minute apart; a span of 60 goes to 30, 15, then 7 or 8, and so
					// on, and since dtUtc sits on a whole hour both ends stay on whole minutes.
					while ((dtHigh - dtLow).TotalMinutes > 1)
					{
						DateTime dtMid = dtLow.AddMinutes(Math.Floor((dtHigh - dtLow).TotalMinutes / 2));
						if (sys.IsDaylightSavingTime(dtMid) == bPrevDst)
						{
							dtLow = dtMid;
						}
						else
						{
							dtHigh = dtMid;
						}
					}
					// Offset at dtHigh, the first whole minute in the new state.
					TimeSpan tsNewOffset = sys.GetUtcOffset(dtHigh);
					// The wall clock uses the offset before the change: a -05:00 zone whose
					// daylight time begins at 07:00 UTC gives 02:00 standard time, and when it
					// ends at 06:00 UTC the -04:00 offset before it gives 02:00 daylight time.
					DateTime dtWall = DateTime.SpecifyKind(dtHigh + tsPrevOffset, DateTimeKind.Unspecified);
					// Changes found in the 14-hour margins belong to the neighbouring year and are
					// dropped; if a year has several starts or ends, the last one found is kept.
					if (dtWall.Year == year)
					{
						if (bDst)
						{
							dtStart = dtWall;
							// New offset minus old: -04:00 - (-05:00) = +1 hour.
							tsDelta = tsNewOffset - tsPrevOffset;
						}
						else
						{
							// Nothing orders Start and End: where daylight time spans the new
							// year, as in the southern hemisphere, End falls earlier in the year
							// than Start.
							dtEnd = dtWall;
						}
					}
					// Carry the new state forward so the next hour is compared against it.
					tsPrevOffset = tsNewOffset;
					bPrevDst = bDst;
				}
				else
				{
					// The offset is refreshed every hour even without a daylight change, so a
					// shift of the standard offset during the year is used for the next
					// transition's wall clock.
					tsPrevOffset = sys.GetUtcOffset(dtNext);
				}
				dtUtc = dtNext;
			}

			// A year with only a start or only an end, such as one in which a zone gives up
			// daylight saving, is reported as having none.
			if (dtStart == DateTime.MinValue || dtEnd == DateTime.MinValue)
			{
				return new DaylightTime(DateTime.MinValue, DateTime.MinValue, TimeSpan.Zero);
			}
			return new DaylightTime(dtStart, dtEnd, tsDelta);
		}

		/// <summary>
		/// Runs from the initializer of m_TimeZones when the class is first used; static
		/// initializers run in textual order, so m_ZoneTable and m_SystemZones must stay declared
		/// above m_TimeZones or they are still null here, and m_TimeZones itself stays null until
		/// this returns.
		/// </summary>
		static IDictionary<string, TimeZoneInformation> BuildZones()
		{
			Dictionary<string, TimeZoneInformation> zones = new Dictionary<string, TimeZoneInformation>();
			// DaylightBias is measured in the current year only, so a zone that has given up
			// daylight saving gets zero.
			int nYear = DateTime.Now.Year;
			for (int i = 0; i < m_ZoneTable.GetLength(0); i++)
			{
				TimeZoneInformation zone = new TimeZoneInformation();
				zone.Key = m_ZoneTable[i, 0];
				zone.DisplayName = m_ZoneTable[i, 1];
				// The table has no separate standard name; the key serves as one.
				zone.StandardName = m_ZoneTable[i, 0];
				zone.DaylightName = m_ZoneTable[i, 2];
				zone.SystemId = m_ZoneTable[i, 3];

				// Every table row has an IANA id, so this resolves without going through
				// GetTimeZoneFromKey, which matters while m_TimeZones is still unset; it also
				// caches each system zone for later calls.
				System.TimeZoneInfo sys = FindSystemZone(zone);
				// Offsets at noon UTC on 15 January and 15 July, one in each half of the year.
				TimeSpan tsJanuary = sys.GetUtcOffset(new DateTime(nYear, 1, 15, 12, 0, 0, DateTimeKind.Utc));
				TimeSpan tsJuly = sys.GetUtcOffset(new DateTime(nYear, 7, 15, 12, 0, 0, DateTimeKind.Utc));
				// Minus the size of the difference, whichever half has daylight time: -05:00 and
				// -04:00 give -60 minutes, +11:00 and +10:00 give -60 minutes as well, and equal
				// offsets give zero.
				zone.DaylightBias = -(tsJanuary - tsJuly).Duration();

				// The indexer replaces an entry with a repeated key where Add would throw.
				zones[zone.Key] = zone;
			}
			return zones;
		}

		static System.TimeZoneInfo FindSystemZone(TimeZoneInformation zone)
		{
			// Every conversion method reaches this check, so a null zone fails with
			// ArgumentNullException rather than a null reference further on.
			if (zone == null)
			{
				throw new ArgumentNullException("zone");
			}

			// A zone built by BuildZones carries its IANA id; one made elsewhere borrows the id of
			// the table zone with the same key, or else uses the key itself as the id, which names
			// a zone on Windows.
			string sId = zone.SystemId;
			if (string.IsNullOrEmpty(sId))
			{
				TimeZoneInformation known = GetTimeZoneFromKey(zone.Key);
				sId = known != null ? known.SystemId : zone.Key;
			}

			// The cache is shared by all callers, so lookups and inserts are done under its lock.
			lock (m_SystemZones)
			{
				System.TimeZoneInfo sys;
				if (sId != null && m_SystemZones.TryGetValue(sId, out sys))
				{
					return sys;
				}

				// Try the IANA id, then the Windows name, then settle for UTC, so callers always
				// get a zone.
				sys = TryFind(sId) ?? TryFind(zone.Key) ?? System.TimeZoneInfo.Utc;
				if (sId != null)
				{
					// The result is cached even when it is the UTC fallback, so an id that failed
					// once is not looked up again; a null id is not cached and is resolved afresh
					// each time.
					m_SystemZones[sId] = sys;
				}
				return sys;
			}
		}

		static System.TimeZoneInfo TryFind(string id)
		{
			// Empty or null ids return null without asking the system.
			if (string.IsNullOrEmpty(id))
			{
				return null;
			}
			try
			{
				// FindSystemTimeZoneById throws for an id the system does not know; any exception
				// becomes null so the caller can try the next id.
				return System.TimeZoneInfo.FindSystemTimeZoneById(id);
			}
			catch (Exception)
			{
				return null;
			}
		}

		static DateTime Unspecified(DateTime dt)
		{
			// Changes only the Kind; the ticks, and so the clock reading, stay as they were, with
			// no conversion.
			return DateTime.SpecifyKind(dt, DateTimeKind.Unspecified);
		}
	}
}
