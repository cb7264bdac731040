using System;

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
	}
}
