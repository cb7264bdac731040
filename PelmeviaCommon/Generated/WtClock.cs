/*
 * Maps a row of the "clock" table onto typed properties, each of which reads its column by name
 * through the base WtTable<WtClock> getters and writes it through SetValue. The constructor names
 * "clock_id" as the key column, and ClockId reads that same column. A rename of the key therefore
 * needs both the constructor literal and the ClockId strings changed together.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "clock".</summary>
	public class WtClock : WtTable<WtClock>
	{
		public WtClock()
			: base("clock", "clock_id")
		{
		}

		public int ClockId { get { return GetInt("clock_id"); } set { SetValue("clock_id", value); } }
		public int ClockActiveInd { get { return GetInt("clock_active_ind"); } set { SetValue("clock_active_ind", value); } }
		public string ClockAddress { get { return GetString("clock_address"); } set { SetValue("clock_address", value); } }
		public int ClockAutoPoll { get { return GetInt("clock_auto_poll"); } set { SetValue("clock_auto_poll", value); } }
		public string ClockDescription { get { return GetString("clock_description"); } set { SetValue("clock_description", value); } }
		public string ClockIpAddress { get { return GetString("clock_ip_address"); } set { SetValue("clock_ip_address", value); } }
		public DateTime ClockLastDownload { get { return GetDateTime("clock_last_download"); } set { SetValue("clock_last_download", value); } }
		/// <summary>
		/// Only this column is read with GetBool; clock_active_ind and clock_master_ind are read
		/// with GetInt, so they take int values, not bool.
		/// </summary>
		public bool ClockLastDownloadStatus { get { return GetBool("clock_last_download_status"); } set { SetValue("clock_last_download_status", value); } }
		public int ClockMasterInd { get { return GetInt("clock_master_ind"); } set { SetValue("clock_master_ind", value); } }
		public int ClockTimeFormat { get { return GetInt("clock_time_format"); } set { SetValue("clock_time_format", value); } }
		public string ClockTimeZone { get { return GetString("clock_time_zone"); } set { SetValue("clock_time_zone", value); } }
		public int ClockType { get { return GetInt("clock_type"); } set { SetValue("clock_type", value); } }
	}
}
