using System;
using System.Collections;
using System.Collections.Generic;

using Pelmevia.DataAccess;
using Pelmevia.Generated;

namespace CyvaVik
{
	/// <summary>
	/// What a report schedule asks for: the values of the report's parameters, the trigger query
	/// that decides whether the report runs now, and what is done with the result (e-mailed as an
	/// export of ExportType, printed PrintCopies times on PrinterName).
	/// </summary>
	public class ScheduledReport
	{
		public Hashtable ReportParams = new Hashtable();
		public string Trigger = ReportHelper.TRIGGER_ALWAYS;
		public bool EmailReport = false;
		public string ExportType = "pdf";
		public bool PrintReport = false;
		public string PrinterName = "";
		public int PrintCopies = 1;
	}

	/// <summary>
	/// Report parameters and report schedules.
	/// </summary>
	public class ReportHelper
	{
		/// <summary>
		/// The kinds of report parameter the report editor writes to report_parameters.parameter_database.
		/// </summary>
		public enum ReportParameters
		{
			DEPT = 1,
			TIMESPAN,
			WEEKENDING,
			EMPLOYEE,
			FROM,
			TO,
			MONTH,
			WEEKSTART,
			WEEKEND,
			ABSENCECODE,
			PERCENTAGE,
			MANAGER_ID
		}

		/// <summary>
		/// The trigger of a schedule that names none: it always returns a row, so the report runs.
		/// </summary>
		public const string TRIGGER_ALWAYS = "select 1";

		/// <summary>
		/// Reads the report_schedule_parameters rows of one schedule of one report. A row with a
		/// dynamic value (a relative date) goes to dynamicParams for ReportEngineRules to compute; a
		/// row without one is a fixed value and goes to ReportParams as written. The rows named
		/// Trigger, EmailReport, ExportType, PrintReport, PrinterName and PrintCopies hold the
		/// schedule's settings instead of a parameter.
		/// </summary>
		public static ScheduledReport GetReportScheduleParameters(int nScheduleId, int nReportId, ref List<WtReportScheduleParameters> dynamicParams)
		{
			ScheduledReport scheduledReport = new ScheduledReport();

			WtSqlSelect select = new WtSqlSelect();
			select.AddFromTable("report_schedule_parameters");
			select.AddSelectColumn("report_param_name");
			select.AddSelectColumn("report_param_value");
			select.AddSelectColumn("report_param_dynamic_value");
			select.AddSelectColumn("report_sort_id");
			select.AddWhereCriteria("schedule_id", "=", nScheduleId);
			select.AddWhereCriteria("report_id", "=", nReportId);
			select.SetOrderBy("report_param_name");
			select.SetOrderBy("report_sort_id");
			WtSqlResults results = select.ExecuteSql();

			for (int i = 0; i < results.GetRowCount(); i++)
			{
				string sName = results.GetValueAsString("report_param_name", i);
				string sValue = results.GetValueAsString("report_param_value", i);
				int nDynamic = results.GetValueAsInt("report_param_dynamic_value", i);

				switch (sName)
				{
					case "Trigger":
						if (sValue.Trim().Length > 0)
							scheduledReport.Trigger = sValue;
						break;
					case "EmailReport":
						scheduledReport.EmailReport = IsTrue(sValue);
						break;
					case "ExportType":
						scheduledReport.ExportType = sValue.Trim();
						break;
					case "PrintReport":
						scheduledReport.PrintReport = IsTrue(sValue);
						break;
					case "PrinterName":
						scheduledReport.PrinterName = sValue;
						break;
					case "PrintCopies":
						scheduledReport.PrintCopies = int.Parse(sValue);
						break;
					default:
						if (nDynamic != 0)
						{
							WtReportScheduleParameters param = new WtReportScheduleParameters();
							param.ReportParamName = sName;
							param.ReportParamValue = sValue;
							param.ReportParamDynamicValue = nDynamic;
							param.ReportSortId = results.GetValueAsInt("report_sort_id", i);
							dynamicParams.Add(param);
						}
						else
						{
							scheduledReport.ReportParams[sName] = sValue;
						}
						break;
				}
			}
			return scheduledReport;
		}

		static bool IsTrue(string sValue)
		{
			return sValue.Trim().ToLower() == "true";
		}
	}
}
