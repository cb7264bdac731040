/*
 * Typed access to one reports row, with report_id as the database-filled identity column that
 * Insert and Update never write.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "reports".</summary>
	public class WtReports : WtTable<WtReports>
	{
		public WtReports()
			: base("reports", "report_id")
		{
		}

		public int ReportId { get { return GetInt("report_id"); } set { SetValue("report_id", value); } }
		/// <summary>
		/// Kept as a string; GetTF exists in the base class for 'T'/'F' flags, but this property
		/// returns the raw text, padding included.
		/// </summary>
		public string ReportActiveInd { get { return GetString("report_active_ind"); } set { SetValue("report_active_ind", value); } }
		public string ReportFilename { get { return GetString("report_filename"); } set { SetValue("report_filename", value); } }
		public string ReportName { get { return GetString("report_name"); } set { SetValue("report_name", value); } }
		public int ReportSecurityLevel { get { return GetInt("report_security_level"); } set { SetValue("report_security_level", value); } }
		public string ReportWaspInd { get { return GetString("report_wasp_ind"); } set { SetValue("report_wasp_ind", value); } }
	}
}
