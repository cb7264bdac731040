/*
 * Typed access to one report_schedule_parameters row, with no identity column, so Insert writes
 * every property that holds a value.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "report_schedule_parameters".</summary>
	public class WtReportScheduleParameters : WtTable<WtReportScheduleParameters>
	{
		public WtReportScheduleParameters()
			: base("report_schedule_parameters", null)
		{
		}

		/// <summary>
		/// NULL reads as 0, the same as a stored zero.
		/// </summary>
		public int ReportParamDynamicValue { get { return GetInt("report_param_dynamic_value"); } set { SetValue("report_param_dynamic_value", value); } }
		public string ReportParamName { get { return GetString("report_param_name"); } set { SetValue("report_param_name", value); } }
		/// <summary>
		/// NULL reads as an empty string.
		/// </summary>
		public string ReportParamValue { get { return GetString("report_param_value"); } set { SetValue("report_param_value", value); } }
		public int ReportSortId { get { return GetInt("report_sort_id"); } set { SetValue("report_sort_id", value); } }
	}
}
