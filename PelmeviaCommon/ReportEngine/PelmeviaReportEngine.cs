using System;
using System.Data.SqlClient;
using Pelmevia.DataAccess;

namespace Pelmevia.ReportEngine
{
	/// <summary>
	/// The relative dates a scheduled report parameter can hold (report_schedule_parameters, dynamic value).
	/// </summary>
	public enum ReportParameters
	{
		None = 0,
		StartToday,
		FirstDayOfThisYear,
		FirstDayOfThisWeek,
		FirstDayOfLastWeek,
		FirstDayOfNextWeek,
		LastDayOfThisWeek,
		LastDayOfLastWeek,
		LastDayOfNextWeek,
		FirstDayOfThisMonth,
		FirstDayOfLastMonth,
		FirstDayOfNextMonth,
		LastDayOfThisMonth,
		LastDayOfLastMonth,
		LastDayOfNextMonth,
		FirstDayOfThisPayPeriod,
		FirstDayOfLastPayPeriod,
		FirstDayOfPayPeriodAfterNext,
		LastDayOfThisPayPeriod,
		FirstDayOfLastBiWeeklyPayPeriod,
		FirstDayOfNextBiWeeklyPayPeriod
	}

	/// <summary>
	/// The kinds of report parameter (report_parameters.parameter_database).
	/// </summary>
	public enum PelmeviaReportParameterType
	{
		CSID_PARM_DATEDEF = 1,
		CSID_PARM_DATETIMEDEF,
		CSID_PARM_DELTA_W_P,
		CSID_PARM_PH14_W_P,
		CSID_PARM_BIWEEK_PERIODNO,
		CSID_PARM_BIWEEKLY_PAY_PERIOD,
		CSID_PARM_H_PH1,
		CSID_PARM_H_PH2_W,
		CSID_PARM_H_PP1,
		CSID_PARM_H_PP2
	}

	/// <summary>
	/// Base of the report rules: runs the trigger query stored with a report schedule.
	/// </summary>
	public class PelmeviaReportEngine
	{
		/// <summary>
		/// True when the trigger query returns at least one row.
		/// </summary>
		public bool CheckTrigger(string sSqlTrigger)
		{
			using (SqlConnection conn = WtDbConnectionMgr.GetSqlConnection())
			using (SqlCommand cmd = new SqlCommand(sSqlTrigger, conn))
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				return reader.Read();
			}
		}
	}
}
