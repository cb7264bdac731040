/*
 * Typed access to one schedules_email_settings row. There is no identity column or preset key; FN
 * names schedule_type and schedule_code, which callers can add with AddKeyField so Retrieve,
 * Update and Delete act on one schedule's settings rather than the whole table.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "schedules_email_settings".</summary>
	public class WtSchedulesEmailSettings : WtTable<WtSchedulesEmailSettings>
	{
		/// <summary>
		/// Constant names equal the column strings, so FN.schedule_code is "schedule_code".
		/// </summary>
		public static class FN
		{
			public const string schedule_code = "schedule_code";
			public const string schedule_type = "schedule_type";
		}

		public WtSchedulesEmailSettings()
			: base("schedules_email_settings", null)
		{
		}

		public int ScheduleType { get { return GetInt("schedule_type"); } set { SetValue("schedule_type", value); } }
		public int ScheduleCode { get { return GetInt("schedule_code"); } set { SetValue("schedule_code", value); } }
		public string Customtext { get { return GetString("customtext"); } set { SetValue("customtext", value); } }
		/// <summary>
		/// Read through Convert.ToBoolean: NULL gives false and a nonzero number true.
		/// </summary>
		public bool Enabled { get { return GetBool("enabled"); } set { SetValue("enabled", value); } }
		public string Fixedtext { get { return GetString("fixedtext"); } set { SetValue("fixedtext", value); } }
		/// <summary>
		/// Each notify flag is read the same way, so an unset flag reads as false.
		/// </summary>
		public bool NotifyCustom { get { return GetBool("notify_custom"); } set { SetValue("notify_custom", value); } }
		public bool NotifyEffectedEmployee { get { return GetBool("notify_effected_employee"); } set { SetValue("notify_effected_employee", value); } }
		public bool NotifyEmployeeManager { get { return GetBool("notify_employee_manager"); } set { SetValue("notify_employee_manager", value); } }
		public bool NotifySelectedAdmins { get { return GetBool("notify_selected_admins"); } set { SetValue("notify_selected_admins", value); } }
		public bool NotifySelectedManagers { get { return GetBool("notify_selected_managers"); } set { SetValue("notify_selected_managers", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
		/// <summary>
		/// NULL reads as an empty string.
		/// </summary>
		public string Subject { get { return GetString("subject"); } set { SetValue("subject", value); } }
	}
}
