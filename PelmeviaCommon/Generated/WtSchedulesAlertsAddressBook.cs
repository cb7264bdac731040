/*
 * Typed access to one schedules_alerts_address_book row, with no identity column or preset key.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "schedules_alerts_address_book".</summary>
	public class WtSchedulesAlertsAddressBook : WtTable<WtSchedulesAlertsAddressBook>
	{
		public WtSchedulesAlertsAddressBook()
			: base("schedules_alerts_address_book", null)
		{
		}

		/// <summary>
		/// Every column here is an int, so any NULL reads as 0 and cannot be told apart from a
		/// stored 0.
		/// </summary>
		public int ScheduleType { get { return GetInt("schedule_type"); } set { SetValue("schedule_type", value); } }
		public int ScheduleCode { get { return GetInt("schedule_code"); } set { SetValue("schedule_code", value); } }
		/// <summary>
		/// Setting it marks the column dirty for the next Update.
		/// </summary>
		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public int AddressType { get { return GetInt("address_type"); } set { SetValue("address_type", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
