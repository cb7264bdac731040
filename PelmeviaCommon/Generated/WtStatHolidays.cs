/*
 * Typed access to one stat_holidays row, with stat_id as the identity column Insert and Update
 * skip.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "stat_holidays".</summary>
	public class WtStatHolidays : WtTable<WtStatHolidays>
	{
		public WtStatHolidays()
			: base("stat_holidays", "stat_id")
		{
		}

		public int StatId { get { return GetInt("stat_id"); } set { SetValue("stat_id", value); } }
		/// <summary>
		/// NULL reads as 1753-01-01.
		/// </summary>
		public DateTime StatDate { get { return GetDateTime("stat_date"); } set { SetValue("stat_date", value); } }
		public string StatHoliday { get { return GetString("stat_holiday"); } set { SetValue("stat_holiday", value); } }
		/// <summary>
		/// Kept as raw text; no T/F conversion is applied.
		/// </summary>
		public string StatProcessed { get { return GetString("stat_processed"); } set { SetValue("stat_processed", value); } }
	}
}
