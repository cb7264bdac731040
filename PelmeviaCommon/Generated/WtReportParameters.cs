/*
 * Typed access to one report_parameters row; with no key preset, Delete without AddKeyField
 * removes every row.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "report_parameters".</summary>
	public class WtReportParameters : WtTable<WtReportParameters>
	{
		public WtReportParameters()
			: base("report_parameters", null)
		{
		}

		public int ReportId { get { return GetInt("report_id"); } set { SetValue("report_id", value); } }
		public string ParameterName { get { return GetString("parameter_name"); } set { SetValue("parameter_name", value); } }
		/// <summary>
		/// Held as an int, read as 0 when NULL.
		/// </summary>
		public int ParameterDatabase { get { return GetInt("parameter_database"); } set { SetValue("parameter_database", value); } }
	}
}
