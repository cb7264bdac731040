using System;
using System.Collections.Generic;
using System.Data.SqlClient;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;

namespace ClockSetup
{
	/// <summary>
	/// Stores the schedules (rows of schedules) the Time Server runs.
	/// </summary>
	public class AutomaticRules
	{
		/// <summary>
		/// Writes the schedule: a new one (no ScheduleId yet) is inserted and takes its new id, an
		/// existing one is updated. False when the database refused it (logged).
		/// </summary>
		public static bool Update(WtSchedules schedule)
		{
			try
			{
				if (schedule.ScheduleId == 0)
				{
					schedule.ScheduleId = schedule.Insert().GetValueAsInt("Identity", 0);
				}
				else
				{
					schedule.AddKeyField("schedule_id");
					schedule.Update();
				}
				return true;
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Error in AutomaticRules.Update(): " + ex.Message);
				return false;
			}
		}
	
		/// <summary>
		/// Writes a report schedule with what its run reads, in one transaction: the schedule (as Update), its
		/// report_schedule_parameters rows (replacing the old ones), and its type 6 schedules_email_settings row
		/// with the address book rows (replacing the old ones; none when addresses is empty). False when the
		/// database refused it (logged).
		/// </summary>
		public static bool UpdateReportSchedule(WtSchedules schedule, List<WtReportScheduleParameters> parameters, List<WtSchedulesAlertsAddressBook> addresses)
		{
			SqlConnection conn = null;
			SqlTransaction transaction = null;
			try
			{
				conn = WtDbConnectionMgr.GetSqlConnection();
				transaction = conn.BeginTransaction();
				if (schedule.ScheduleId == 0)
				{
					schedule.ScheduleId = schedule.Insert(conn, transaction).GetValueAsInt("Identity", 0);
				}
				else
				{
					schedule.AddKeyField("schedule_id");
					schedule.Update(conn, transaction);
				}

				WtReportScheduleParameters oldParameters = new WtReportScheduleParameters();
				oldParameters.SetFieldValue("schedule_id", schedule.ScheduleId);
				oldParameters.AddKeyField("schedule_id");
				oldParameters.Delete(conn, transaction);
				foreach (WtReportScheduleParameters param in parameters)
				{
					param.SetFieldValue("schedule_id", schedule.ScheduleId);
					param.SetFieldValue("report_id", schedule.ClockId);
					param.Insert(conn, transaction);
				}

				WtSchedulesEmailSettings settings = new WtSchedulesEmailSettings();
				settings.AddKeyField("schedule_type");
				settings.AddKeyField("schedule_code");
				settings.ScheduleType = schedule.Type;
				settings.ScheduleCode = schedule.ScheduleId;
				settings.Delete(conn, transaction);
				WtSchedulesAlertsAddressBook oldAddresses = new WtSchedulesAlertsAddressBook();
				oldAddresses.AddKeyField("schedule_type");
				oldAddresses.AddKeyField("schedule_code");
				oldAddresses.ScheduleType = schedule.Type;
				oldAddresses.ScheduleCode = schedule.ScheduleId;
				oldAddresses.Delete(conn, transaction);
				if (addresses.Count > 0)
				{
					settings.Enabled = true;
					settings.Subject = schedule.Description;
					settings.RecordStatus = (int)RecordStatus.Active;
					settings.Insert(conn, transaction);
					foreach (WtSchedulesAlertsAddressBook address in addresses)
					{
						address.ScheduleType = schedule.Type;
						address.ScheduleCode = schedule.ScheduleId;
						address.Insert(conn, transaction);
					}
				}

				transaction.Commit();
				return true;
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Error in AutomaticRules.UpdateReportSchedule(): " + ex.Message);
				if (transaction != null)
					transaction.Rollback();
				return false;
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(conn);
			}
		}
	}
}
