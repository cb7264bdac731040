/*
 * Turns stored dynamic settings for a scheduled report into concrete parameter values in a
 * Hashtable. ComputeDynamicParameters sorts the entries, looks up each parameter's type by report
 * id and name, and then writes a date string, a day count or a month number. Relative dates come
 * from CalculateDynamicDate, which maps a ReportParameters choice to a date near now and shifts it
 * by a number of days. Pay-period and week boundaries come from Members. Some parameter types read
 * two consecutive entries as a start/end pair. CheckTrigger puts parameter values into trigger SQL
 * and hands it to the base class.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using System.Linq;
using System.Collections.Generic;
using Pelmevia.ReportEngine;

namespace Pelmevia.JobCostingCommon
{
	public class ReportEngineRules : PelmeviaReportEngine
	{
		/// <summary>
		/// Picks a base date for the ReportParameters choice and adds nVariance days. Week and
		/// pay-period anchors come from Members. Month anchors are derived from DateTime.Now and
		/// keep its time of day.
		/// </summary>
		private DateTime CalculateDynamicDate(ReportParameters rptParameter, int nVariance)
		{
			// Any choice not matched by a branch below falls through as the current moment plus
			// the variance.
			DateTime temp = DateTime.Now;
			DateTime endDate, startDate;
			if (rptParameter == ReportParameters.StartToday)
				temp = DateTime.Now;
			else if (rptParameter == ReportParameters.FirstDayOfThisYear)
				temp = new DateTime(DateTime.Now.Year, 1, 1);
			else if (rptParameter == ReportParameters.FirstDayOfThisWeek ||
					rptParameter == ReportParameters.FirstDayOfLastWeek ||
					rptParameter == ReportParameters.FirstDayOfNextWeek)
			{
				temp = Members.GetFirstDayOfThisWeek();
				if (rptParameter == ReportParameters.FirstDayOfLastWeek)
				{
					temp = temp.AddDays(-7);
				}
				if (rptParameter == ReportParameters.FirstDayOfNextWeek)
				{
					temp = temp.AddDays(7);
				}
			}
			else if (rptParameter == ReportParameters.LastDayOfThisWeek ||
					rptParameter == ReportParameters.LastDayOfLastWeek ||
					rptParameter == ReportParameters.LastDayOfNextWeek)
			{
				temp = Members.GetFirstDayOfThisWeek().AddDays(6);
				if (rptParameter == ReportParameters.LastDayOfLastWeek)
				{
					temp = temp.AddDays(-7);
				}
				if (rptParameter == ReportParameters.LastDayOfNextWeek)
				{
					temp = temp.AddDays(7);
				}
			}

			else if (rptParameter == ReportParameters.FirstDayOfThisMonth ||
					rptParameter == ReportParameters.FirstDayOfLastMonth ||
					rptParameter == ReportParameters.FirstDayOfNextMonth)
			{
				// Subtracting Day - 1 moves to the 1st, e.g. the 15th minus 14 days. The month
				// shift comes after that, so the result is always the 1st of the adjacent month.
				temp = temp.AddDays(-(temp.Day - 1));
				if (rptParameter == ReportParameters.FirstDayOfLastMonth)
				{
					temp = temp.AddMonths(-1);
				}
				if (rptParameter == ReportParameters.FirstDayOfNextMonth)
				{
					temp = temp.AddMonths(1);
				}
			}
			else if (rptParameter == ReportParameters.LastDayOfThisMonth ||
					rptParameter == ReportParameters.LastDayOfLastMonth ||
					rptParameter == ReportParameters.LastDayOfNextMonth)
			{
				// One month ahead minus that date's day number lands on the last day of this
				// month. E.g. Jan 31 becomes Feb 28 in a common year, and subtracting 28 gives Jan
				// 31.
				temp = temp.AddMonths(1);
				temp = temp.AddDays(-temp.Day);
				if (rptParameter == ReportParameters.LastDayOfLastMonth)
				{
					// From the last day of this month, subtracting its day number gives the last
					// day of the previous month, e.g. Jan 31 minus 31 is Dec 31.
					temp = temp.AddDays(-temp.Day);
				}
				else if (rptParameter == ReportParameters.LastDayOfNextMonth)
				{
					// Going forward a day, a month, then back a day gives the last day of next
					// month, e.g. Jan 31 becomes Feb 1, then Mar 1, then Feb 28 or 29.
					temp = temp.AddDays(1).AddMonths(1).AddDays(-1);
				}
			}
			else if (rptParameter == ReportParameters.FirstDayOfThisPayPeriod ||
					rptParameter == ReportParameters.FirstDayOfLastPayPeriod ||
					rptParameter == ReportParameters.FirstDayOfPayPeriodAfterNext)
			{
				startDate = DateTime.MinValue;
				// The first-day choices take the first ref value from GetThisPayPeriod.
				// GetPayPeriod is then called with the same refs and offset -1 or 2.
				Members.GetThisPayPeriod(System.DateTime.Now, ref temp, ref startDate);

				if (rptParameter == ReportParameters.FirstDayOfLastPayPeriod)
				{
					Members.GetPayPeriod(-1, ref temp, ref startDate);
				}
				else if (rptParameter == ReportParameters.FirstDayOfPayPeriodAfterNext)
				{
					Members.GetPayPeriod(2, ref temp, ref startDate);
				}
			}
			else if (rptParameter == ReportParameters.LastDayOfThisPayPeriod)
			{
				endDate = DateTime.MinValue;
				// The last-day choice takes the second ref value instead.
				Members.GetThisPayPeriod(System.DateTime.Now, ref endDate, ref temp);
			}

			// The variance is applied after every branch, so FirstDayOfThisMonth with -1 gives the
			// last day of the previous month.
			temp = temp.AddDays(nVariance);
			return temp;
		}

		public void ComputeDynamicParameters(int nReportId, Hashtable htParams, List<WtReportScheduleParameters> dynamicParams)
		{
			// Sorting by name, then sort id, puts the two halves of a paired parameter next to
			// each other. The reassignment only changes the local list.
			dynamicParams = dynamicParams.OrderBy(r => r.ReportParamName).ThenBy(p => p.ReportSortId).ToList();

			for (int i = 0; i < dynamicParams.Count; i++)
			{
				WtReportParameters rp = new WtReportParameters();
				rp.AddKeyField("report_id");
				rp.AddKeyField("parameter_name");
				rp.ReportId = nReportId;
				rp.ParameterName = dynamicParams[i].ReportParamName;
				// Entries with no matching WtReportParameters row for this report are skipped.
				if (rp.Retrieve())
				{
					DateTime date = System.DateTime.Now;
					string paramName = dynamicParams[i].ReportParamName;
					ReportParameters rptParameter = (ReportParameters)dynamicParams[i].ReportParamDynamicValue;
					// ReportParamValue must parse as an integer, or int.Parse throws.
					int nVariance = int.Parse(dynamicParams[i].ReportParamValue);
					int dayDiff;
					DateTime startDate, endDate;
					int nLoopCount;
					DateTime thisDate, dateTwo;
					TimeSpan ts;
					int nValue;
					int nCurrentValue;
					TimeSpan ts1;
					DateTime originalPayPeriodStartDate, originalPayPeriodEndDate, secondPayPeriodEndDate;
					TimeSpan ts2;
					int nValue2;
					int nCurrentValue2;
					DateTime dateOne, dateTwoB;
					switch (rp.ParameterDatabase)
					{
						case (int)PelmeviaReportParameterType.CSID_PARM_DATETIMEDEF:
						case (int)PelmeviaReportParameterType.CSID_PARM_DATEDEF:
							date = CalculateDynamicDate(rptParameter, nVariance);
							// Hashtable.Add throws ArgumentException if the name is already
							// present.
							htParams.Add(paramName, date.ToShortDateString());
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_DELTA_W_P:
							dayDiff = 1;
							startDate = DateTime.MinValue;
							endDate = DateTime.MinValue;
							nLoopCount = 0;

							// Starting at offset 0, the loop steps the pay-period offset down
							// while the target is before the window and up while it is after,
							// until the window contains the target.
							Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							originalPayPeriodStartDate = CalculateDynamicDate(rptParameter, nVariance);
							while (originalPayPeriodStartDate.Date < startDate.Date || originalPayPeriodStartDate.Date > endDate.Date)
							{
								if (originalPayPeriodStartDate.Date < startDate.Date)
								{
									nLoopCount = nLoopCount - 1;
								}
								else
								{
									nLoopCount = nLoopCount + 1;
								}
								Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							}
							
							// The first date is reduced to the start of the week containing the
							// start of its pay period.
							dateTwo = Members.GetFirstDayOfThisWeek(startDate);

							startDate = DateTime.MinValue;
							endDate = DateTime.MinValue;
							nLoopCount = 0;

							Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							// The next sorted entry is consumed as the second date, so its own
							// name is never added to htParams.
							i++;
							rptParameter = (ReportParameters)dynamicParams[i].ReportParamDynamicValue;
							nVariance = int.Parse(dynamicParams[i].ReportParamValue);
							thisDate = CalculateDynamicDate(rptParameter, nVariance);
							while (thisDate.Date < startDate.Date || thisDate.Date > endDate.Date)
							{
								if (thisDate.Date < startDate.Date)
								{
									nLoopCount = nLoopCount - 1;
								}
								else
								{
									nLoopCount = nLoopCount + 1;
								}
								Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							}

							// The second date becomes the last day of the week containing the end
							// of its pay period.
							dateOne = Members.GetFirstDayOfThisWeek(endDate);
							dateOne = dateOne.AddDays(6);

							// The day count is inclusive, e.g. Mon to the next Sun is 6 + 1 = 7.
							// If the end is not after the start, dayDiff stays 1.
							if (dateOne > dateTwo)
							{
								ts = dateOne - dateTwo;
								dayDiff = ts.Days + 1;
							}

							// Rounds up to whole weeks with a minimum of 7. E.g. 1 becomes 7, 14
							// stays 14, and 10 becomes 7, then 14 because 7 < 10.
							nValue = dayDiff / 7;
							nCurrentValue = dayDiff;
							if (nValue < 1)
							{
								nValue++;
							}
							dayDiff = nValue * 7;
							if (dayDiff < nCurrentValue)
							{
								dayDiff = dayDiff + 7;
							}

							htParams.Add(paramName, dayDiff);
							PelmeviaLogger.Log(WtLogLevel.Debug, "Adding report parameter Days No Pay Period: " + dayDiff.ToString());
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_PH14_W_P:
							dayDiff = 1;
							// Same pairing and week rounding as above, but both dates are aligned
							// only to their weeks, not to pay periods.
							originalPayPeriodStartDate = Members.GetFirstDayOfThisWeek(CalculateDynamicDate(rptParameter, nVariance));
							i++;
							rptParameter = (ReportParameters)dynamicParams[i].ReportParamDynamicValue;
							nVariance = int.Parse(dynamicParams[i].ReportParamValue);
							secondPayPeriodEndDate = Members.GetFirstDayOfThisWeek(CalculateDynamicDate(rptParameter, nVariance));
							secondPayPeriodEndDate = secondPayPeriodEndDate.AddDays(6);
							if (secondPayPeriodEndDate > originalPayPeriodStartDate)
							{
								ts1 = secondPayPeriodEndDate - originalPayPeriodStartDate;
								dayDiff = ts1.Days + 1;
							}

							nValue = dayDiff / 7;
							nCurrentValue = dayDiff;
							if (nValue < 1)
							{
								nValue++;
							}
							dayDiff = nValue * 7;
							if (dayDiff < nCurrentValue)
							{
								dayDiff = dayDiff + 7;
							}
							htParams.Add(paramName, dayDiff);
							PelmeviaLogger.Log(WtLogLevel.Debug, "Adding report parameter Days No Week: " + dayDiff.ToString());
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_BIWEEK_PERIODNO:
							dayDiff = 1;
							originalPayPeriodStartDate = CalculateDynamicDate(rptParameter, nVariance);
							i++;
							rptParameter = (ReportParameters)dynamicParams[i].ReportParamDynamicValue;
							nVariance = int.Parse(dynamicParams[i].ReportParamValue);
							originalPayPeriodEndDate = CalculateDynamicDate(rptParameter, nVariance);
							// Here the raw dates are used without week alignment. E.g. Jan 1 to
							// Jan 14 gives 14 days, which stays 14.
							if (originalPayPeriodEndDate > originalPayPeriodStartDate)
							{
								ts2 = originalPayPeriodEndDate - originalPayPeriodStartDate;
								dayDiff = ts2.Days + 1;
							}

							nValue2 = dayDiff / 7;
							nCurrentValue2 = dayDiff;
							if (nValue2 < 1)
							{
								nValue2++;
							}
							dayDiff = nValue2 * 7;
							if (dayDiff < nCurrentValue2)
							{
								dayDiff = dayDiff + 7;
							}
							htParams.Add(paramName, dayDiff);
							PelmeviaLogger.Log(WtLogLevel.Debug, "Adding report parameter Days No: " + dayDiff.ToString());
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_BIWEEKLY_PAY_PERIOD:
							// Stores a month number (1–12) rather than a date, or 0 for None.
							// Other choices use the current month, and neither nVariance nor
							// CalculateDynamicDate is used.
							if (rptParameter == ReportParameters.None)
							{
								htParams.Add(paramName, 0);
							}
							else
							{
								date = System.DateTime.Now;
								if (rptParameter == ReportParameters.FirstDayOfLastBiWeeklyPayPeriod)
								{
									date = date.AddMonths(-1);
								}
								else if (rptParameter == ReportParameters.FirstDayOfNextBiWeeklyPayPeriod)
								{
									date = date.AddMonths(1);
								}

								htParams.Add(paramName, date.Month);
							}
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_H_PH1:
							DateTime startweek = Members.GetFirstDayOfThisWeek(CalculateDynamicDate(rptParameter, nVariance));
							htParams.Add(paramName, startweek.ToShortDateString());
							PelmeviaLogger.Log(WtLogLevel.Debug, "Adding report parameter First Week Start: " + startweek.ToShortDateString());
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_H_PH2_W:
							DateTime endweek = Members.GetFirstDayOfThisWeek(CalculateDynamicDate(rptParameter, nVariance));
							// The week end is the week start plus six days.
							htParams.Add(paramName, endweek.AddDays(6).ToShortDateString());
							PelmeviaLogger.Log(WtLogLevel.Debug, "Adding report parameter First Week End: " + endweek.AddDays(6).ToShortDateString());
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_H_PP1:
							startDate = DateTime.MinValue;
							endDate = DateTime.MinValue;
							nLoopCount = 0;

							Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							thisDate = CalculateDynamicDate(rptParameter, nVariance);
							while (thisDate.Date < startDate.Date || thisDate.Date > endDate.Date)
							{
								if (thisDate.Date < startDate.Date)
								{
									nLoopCount = nLoopCount - 1;
								}
								else
								{
									nLoopCount = nLoopCount + 1;
								}
								Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							}
							// Like the loop above, but it stores the start of the pay period
							// containing the computed date. The PP2 case below stores its end.
							htParams.Add(paramName, startDate.Date.ToShortDateString());
							PelmeviaLogger.Log(WtLogLevel.Debug, "Adding report parameter Pay Period Start Date: " + startDate.ToShortDateString());
							break;

						case (int)PelmeviaReportParameterType.CSID_PARM_H_PP2:
							startDate = DateTime.MinValue;
							endDate = DateTime.MinValue;
							nLoopCount = 0;

							Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							dateTwoB = CalculateDynamicDate(rptParameter, nVariance);
							while (dateTwoB.Date < startDate.Date || dateTwoB.Date > endDate.Date)
							{
								if (dateTwoB.Date < startDate.Date)
								{
									nLoopCount = nLoopCount - 1;
								}
								else
								{
									nLoopCount = nLoopCount + 1;
								}
								Members.GetPayPeriod(nLoopCount, ref startDate, ref endDate);
							}
							htParams.Add(paramName, endDate.Date.ToShortDateString());
							PelmeviaLogger.Log(WtLogLevel.Debug, "Adding report parameter Pay Period End Date: " + endDate.ToShortDateString());
							break;
					}
				}
			}
		}

		/// <summary>
		/// Each "[name]" token in the trigger SQL is replaced with the matching parameter value as
		/// a quoted literal. The result is then passed to the base class CheckTrigger.
		/// </summary>
		public bool CheckTrigger(string sSqlTrigger, Hashtable htReportParams)
		{
			foreach (DictionaryEntry param in htReportParams)
			{
				if (sSqlTrigger.Contains("[" + param.Key.ToString() + "]"))
				{
					// Single quotes inside the value are doubled so it stays one SQL string
					// literal. E.g. O'Neil becomes 'O''Neil'.
					sSqlTrigger = sSqlTrigger.Replace("[" + param.Key.ToString() + "]", "'" + param.Value.ToString().Replace("'", "''") + "'");
				}
			}

			bool triggerHappened = base.CheckTrigger(sSqlTrigger);

			// The SQL is logged after substitution, so the log shows the exact text that was
			// checked.
			PelmeviaLogger.Log(WtLogLevel.DebugVerbose, string.Format("CheckTrigger returned {0}. Sql: {1}.", triggerHappened.ToString(), sSqlTrigger));
			return triggerHappened;
		}
	}
}
