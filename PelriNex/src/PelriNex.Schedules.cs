/*
 * Turns stored schedule rows into queued work and then carries that work out. EnqueueTheSchedule
 * decides from frequency, timestamps and retry counts whether one row is due, and puts due rows on
 * the shared m_queue. RunSchedule feeds that queue once a minute while m_bRun stays true.
 * ProcessSchedules drains m_queue and claims each row through SetDbScheduleStatus. It then runs
 * the handler for the row's type and writes LastRun, ServiceRun, Error and Trys back, which the
 * next EnqueueTheSchedule pass reads. Clock downloads set m_bdirty so RunTheRules runs once after
 * the queue is empty, and the LogToFile and ReadLoggedInfo helpers write and read per-task log
 * files beside the main log.
 */
using System;
using System.ComponentModel;
using System.ServiceProcess;
using System.Threading;
using SqlClient = System.Data.SqlClient;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;

namespace PelriNex
{
	//possible reusable class for all services
	/// <summary>
	/// For using services with .net remoting
	/// </summary>
	public partial class PelriNex : System.ServiceProcess.ServiceBase,CyvaVik.CyvaVikRemoteInterface,CyvaVik.CyvaVikDataInterface
	{
		#region methods

		/// <summary>
		/// Adds one schedule to m_queue when it is due now, or deactivates it or pushes it back
		/// when retries are used up. The retry limit is 10, or 2 for scheduled reports. A row
		/// counts as used up when Error is nonzero and Trys has reached that limit. Frequencies
		/// with no matching case do nothing. Any exception is logged by message and swallowed, so
		/// the caller carries on with the next row.
		/// </summary>
		private void EnqueueTheSchedule(WtSchedules schedule)
		{
			try
			{
				DateTime dtNow = DateTime.Now;
				int nTrys = 10;
				if (schedule.Type == (int)WTSCHEDULETYPES.SCHEDULEDREPORT)
				{
					nTrys = 2;
				}
				switch (schedule.Frequency)
				{
					// A one-time row is looked at only after ScheduleTime has passed. It runs
					// while ScheduleTime is later than ServiceRun, that is, while it has not been
					// serviced since it was set. For example, ScheduleTime 09:00 with ServiceRun
					// on an earlier day is enqueued. After a successful run ProcessSchedules sets
					// ServiceRun to the run time, which is not before ScheduleTime, so the next
					// pass takes the else branch below and deactivates the row.
					case (int)WTSCHEDULEFREQUENCIES.ONCE:
						if (dtNow >= schedule.ScheduleTime)
						{
							// if the schedule date and time is greater than the last run date and time then service it.
							if (schedule.ScheduleTime > schedule.ServiceRun)
							{
								// if after the set attemps to retry then make the schedule inactive
								if (schedule.Error != 0 && schedule.Trys >= nTrys)
								{
									// Once retries are used up the one-time row is switched off
									// and its Trys cleared, so it will not be enqueued again.
									schedule.Active = (int)WTSCHEDULESTATUS.INACTIVE;
									schedule.Trys = 0;
									schedule.AddKeyField("schedule_id");
									schedule.Update();
									Log(WtLogLevel.info, "Inactivated once schedule due to repeated errors for clock " + schedule.ClockId.ToString() + " - schedule type: " + schedule.Type);
								}
								else
								{
									m_queue.Enqueue(schedule);
									Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
								}
							}
							else
							{
								// the schedule_date or schedule_time in the schedule table indicate
								// this job was run so make it inactive 
								schedule.Active = (int)WTSCHEDULESTATUS.INACTIVE;
								schedule.AddKeyField("schedule_id");
								schedule.Update();
							}
						}
						break;
					case (int)WTSCHEDULEFREQUENCIES.DAILY:
						{
							// All three times go through the same EqualizeDate call before
							// comparing. The row is then due when the equalized current time has
							// reached the equalized schedule time and the current day of the month
							// differs from LastRun's day. ProcessSchedules sets LastRun to the run
							// time, so a second pass on the same day finds equal days and does not
							// enqueue again. For example, LastRun on the 14th and now on the 15th
							// after the slot gives a run.
							DateTime dtSchedTime = CyvaVik.Members.EqualizeDate(schedule.ScheduleTime);
							DateTime dtNowEq = CyvaVik.Members.EqualizeDate(dtNow);
							DateTime dtServiceRun = CyvaVik.Members.EqualizeDate(schedule.ServiceRun);
							// if today the day is past the schedule date and time
							if (dtNowEq >= dtSchedTime)
							{
								//and today is not = to the day work has been serviced, service it
								//this is heavy handed an will cause the work to be serviced everytime 
								//this routine is called. but at least the day will be serviced.
								//two situations exist : first a company only wants this to run once a day, or nightly
								//not every 5 or 10 minutes during a business day after the time is past once
								//while it is still that day.
								if (dtNow.Day != schedule.LastRun.Day)
								{
									// if after the set attemps to retry then reset the schedule date for daily jobs
									if (schedule.Error != 0 && schedule.Trys >= nTrys)
									{
										// When retries are used up, ServiceRun takes the equalized
										// current time and Trys is cleared, but the row stays
										// active.
										schedule.ServiceRun = dtNowEq;
										schedule.Trys = 0;
										schedule.AddKeyField("schedule_id");
										schedule.Update();
										Log(WtLogLevel.info, "Reset daily schedule to try again tomorrow due to repeated errors for clock " + schedule.ClockId.ToString() + " - schedule type: " + schedule.Type);
									}
									else
									{
										m_queue.Enqueue(schedule);
										Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
									}
								}
							}
						}
						break;
					case (int)WTSCHEDULEFREQUENCIES.WEEKLY:
						{
							// The weekday offset of ScheduleTime from the start of its own week is
							// reapplied to the current week, and the schedule's clock time is
							// attached, giving dtMod, this week's slot. For example, a
							// ScheduleTime two whole days after its week start at 14:30, with the
							// current week starting on the 10th, gives a dtMod of the 12th at
							// 14:30.
							TimeSpan firstday = schedule.ScheduleTime - CyvaVik.Members.GetFirstDayOfThisWeek(schedule.ScheduleTime);
							int nDay = firstday.Days;
							DateTime dtThisWeek = CyvaVik.Members.GetFirstDayOfThisWeek(dtNow).AddDays(nDay);
							DateTime dtMod = new DateTime(dtThisWeek.Year, dtThisWeek.Month, dtThisWeek.Day, schedule.ScheduleTime.Hour, schedule.ScheduleTime.Minute, schedule.ScheduleTime.Second);
							// Time elapsed since the last successful service, used for the
							// catch-up test below.
							TimeSpan dtLast = dtNow - schedule.ServiceRun;

							// A ServiceRun of DateTime.MinValue means never serviced, and such a
							// row runs as soon as this week's slot has passed. Once it has been
							// serviced, used-up rows get ServiceRun reset to now. A row idle for
							// more than 7 whole days runs at once; the cast truncates, so 7.9 days
							// still counts as 7. Otherwise the row runs when now is past dtMod and
							// the last service was at or before dtMod. A service after the slot
							// therefore blocks reruns until next week's slot.
							if (schedule.ServiceRun > DateTime.MinValue)
							{
								// if after the set attemps to retry then reset the schedule date for weekly jobs
								if (schedule.Error != 0 && schedule.Trys >= nTrys)
								{
									schedule.ServiceRun = dtNow;
									schedule.Trys = 0;
									schedule.AddKeyField("schedule_id");
									schedule.Update();
									Log(WtLogLevel.info, "Reset weekly schedule to try again next week due to repeated errors for clock " + schedule.ClockId.ToString() + " - schedule type: " + schedule.Type);
								}
								else if ((int)dtLast.TotalDays > 7)
								{
									m_queue.Enqueue(schedule);
									Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
								}
								else if (dtNow >= dtMod && schedule.ServiceRun <= dtMod)
								{
									m_queue.Enqueue(schedule);
									Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
								}
							}
							else if (dtNow >= dtMod)
							{
								m_queue.Enqueue(schedule);
								Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
							}
						}
						break;
					// A scheduled day of 29 or more is replaced by the last day of the current
					// month, so short months do not throw in the DateTime constructor. For
					// example, a day of 30 runs on the 28th in a 28-day February and on the 31st
					// in a 31-day month. Days up to 28 are used as they are.
					case (int)WTSCHEDULEFREQUENCIES.MONTHLY:
						{
							// Get the Day from the schedule day and check to see if it is greater than 28
							int nSchedDay = schedule.ScheduleTime.Day;
							// Monthly runs on the last day to the 28
							nSchedDay = (nSchedDay >= 29) ? DateTime.DaysInMonth(dtNow.Year, dtNow.Month) : nSchedDay;
							// Make the new date with the schedule time of THIS month.
							DateTime dtThisMonth = new DateTime(dtNow.Year, dtNow.Month, nSchedDay, schedule.ScheduleTime.Hour, schedule.ScheduleTime.Minute, schedule.ScheduleTime.Second);
							TimeSpan dtLast = dtNow - schedule.ServiceRun;
							// January looks back to December of the previous year. The length of
							// the previous month becomes the catch-up threshold; for example, in
							// March of a non-leap year it is 28, so 29 whole days without service
							// triggers an immediate run.
							int nLastMonth = (dtNow.Month > 1) ? dtNow.Month - 1 : 12;
							int nYear = (dtNow.Month > 1) ? dtNow.Year : dtNow.Year - 1;
							int nDaysInLastMonth = DateTime.DaysInMonth(nYear, nLastMonth);
							// This follows the same order as the weekly case. A row that was never
							// serviced, though, is compared with the raw ScheduleTime rather than
							// this month's slot.
							if (schedule.ServiceRun > DateTime.MinValue)
							{
								//if after the set attemps to retry then reset the schedule date for monthly jobs
								if (schedule.Error != 0 && schedule.Trys >= nTrys)
								{
									schedule.ServiceRun = dtNow;
									schedule.Trys = 0;
									schedule.AddKeyField("schedule_id");
									schedule.Update();
									Log(WtLogLevel.info, "Reset monthly schedule to try again next month due to repeated errors for clock " + schedule.ClockId.ToString() + " - schedule type: " + schedule.Type);
								}
								else if ((int)dtLast.TotalDays > nDaysInLastMonth)
								{
									m_queue.Enqueue(schedule);
									Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
								}
								else if (dtNow >= dtThisMonth && schedule.ServiceRun <= dtThisMonth)
								{
									m_queue.Enqueue(schedule);
									Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
								}
							}
							else if (dtNow >= schedule.ScheduleTime)
							{
								m_queue.Enqueue(schedule);
								Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
							}
						}
						break;
					case (int)WTSCHEDULEFREQUENCIES.PAYPERIOD:
						{
							// The from and to variables get initial values only because C#
							// requires definite assignment before they are passed by ref; the
							// calls below overwrite them.
							TimeSpan dtLast = dtNow - schedule.ServiceRun;
							// Find the pay period this schedule time date falls in
							DateTime from = System.DateTime.Now;
							DateTime to = System.DateTime.Now;
							// The period holding ScheduleTime is found first. If ScheduleTime
							// falls on that period's last date, the slot is the last date of the
							// period returned by GetPayPeriod(0). Otherwise the day offset from
							// the period's first date is reapplied to that period's first date.
							// Seconds are dropped in both forms. For example, a ScheduleTime three
							// days after its period start at 06:15, with the current period
							// starting on the 8th, gives the 11th at 06:15.
							CyvaVik.Members.GetThisPayPeriod(schedule.ScheduleTime, ref from, ref to);
							DateTime dtThisPeriod;
							// caculate the days from the schedule time to start of the pay period gives or formula to use for scheduling 
							if (schedule.ScheduleTime.Date == to.Date)
							{
								CyvaVik.Members.GetPayPeriod(0, ref from, ref to);
								// the scheduled pay period is not started yet so the pay period is the offset of the first date in this period
								dtThisPeriod = new DateTime(to.Year, to.Month, to.Day,
																schedule.ScheduleTime.Hour, schedule.ScheduleTime.Minute, 0);
							}
							else
							{
								int nDays = (schedule.ScheduleTime.Date - from.Date).Days;
								CyvaVik.Members.GetPayPeriod(0, ref from, ref to);
								dtThisPeriod = from.AddDays(nDays).Date + new TimeSpan(schedule.ScheduleTime.Hour, schedule.ScheduleTime.Minute, 0);
							}
							// Get the length of the last pay period
							CyvaVik.Members.GetPayPeriod(-1, ref from, ref to);
							TimeSpan payperiodlength = to - from;
							// This has the same structure as the monthly case: a used-up reset,
							// then catch-up, then this period's slot, or the raw ScheduleTime when
							// the row was never serviced.
							if (schedule.ServiceRun > DateTime.MinValue)
							{
								//if after the set attemps to retry then reset the schedule date for pay period jobs
								if (schedule.Error != 0 && schedule.Trys >= nTrys)
								{
									schedule.ServiceRun = dtNow;
									schedule.Trys = 0;
									schedule.AddKeyField("schedule_id");
									schedule.Update();
									Log(WtLogLevel.info, "Reset pay period schedule to try again next pay period due to repeated errors for clock " + schedule.ClockId.ToString() + " - schedule type: " + schedule.Type);
								}
								else if ((int)dtLast.TotalDays > payperiodlength.TotalDays)
								{
									m_queue.Enqueue(schedule);
									Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
								}
								else if (dtNow >= dtThisPeriod && schedule.ServiceRun <= dtThisPeriod)
								{
									m_queue.Enqueue(schedule);
									Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
								}
							}
							else if (dtNow >= schedule.ScheduleTime)
							{
								m_queue.Enqueue(schedule);
								Log(WtLogLevel.debug, "Scheduled clock " + schedule.ClockId.ToString() + " for " + schedule.Type);
							}
						}
						break;
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.error, e.Message);
			}
		}
		/// <summary>
		/// Worker loop body: logs the thread's name, apartment state and state, then repeats
		/// EnqueueTheSchedules followed by a 60-second sleep until m_bRun is false. Clearing m_bRun
		/// takes effect only at the next check, up to a minute later. Database and SQL exceptions
		/// skip the sleep, so the loop retries at once. Any other exception ends the whole process.
		/// </summary>
		private void RunSchedule()
		{
			Log(WtLogLevel.info, "Inside RunSchedule Method " + Thread.CurrentThread.Name);
			ApartmentState state = Thread.CurrentThread.GetApartmentState();
			string msg = "Thread Name: " + Thread.CurrentThread.Name + "\r\nThread Apartment State: "
							   + state.ToString() + "\r\nThread State: " + Thread.CurrentThread.ThreadState.ToString();
			Log(WtLogLevel.info, msg);
			while (m_bRun)
			{
				try
				{
					EnqueueTheSchedules();
					Thread.Sleep(60000);
				}
				catch (WtDbException e)
				{
					Log(WtLogLevel.error, e.ToString());
				}
				catch (SqlClient.SqlException sqlle)
				{
					Log(WtLogLevel.error, sqlle.ToString());
				}
				catch (Exception e)
				{
					Log(WtLogLevel.error, "Error In Run Schedule Method: " + e.ToString());
					Log(WtLogLevel.error, e.StackTrace);
					Log(WtLogLevel.error, e.Source.ToString());
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
			}
			Log(WtLogLevel.info, "Exiting Run Method in RunSchedule");
		}

		/// <summary>
		/// Fetches the clock row whose clock_type is 0. If none exists, it inserts one described as
		/// "&lt;All Clocks&gt;", with empty addresses, an inactive flag and a MinValue last
		/// download, and commits. When the row already exists nothing is written. On failure it
		/// logs, rolls back and still returns the clock object, whose values may not match the
		/// database.
		/// </summary>
		public static WtClock GetClock_0()
		{
			SqlClient.SqlConnection c = null;
			SqlClient.SqlTransaction SqlTx = null;
			WtClock clock = null;

			try
			{
				c = WtDbConnectionMgr.GetSqlConnection();
				SqlTx = c.BeginTransaction();
				clock = new WtClock();
				clock.AddKeyField("clock_type");
				clock.ClockType = 0;
				if (!clock.Retrieve(c, SqlTx))
				{
					// New Setup
					clock.ClockActiveInd = 0;
					clock.ClockAddress = "";
					clock.ClockAutoPoll = 0;
					clock.ClockDescription = "<All Clocks>";
					clock.ClockIpAddress = "";
					clock.ClockLastDownload = DateTime.MinValue;
					clock.ClockLastDownloadStatus = false;
					clock.ClockMasterInd = 0;
					clock.ClockTimeFormat = 0;
					clock.Insert(c, SqlTx);
					SqlTx.Commit();
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.error, e.Message);
				if (SqlTx != null)
					SqlTx.Rollback();
			}
			finally
			{
				if (c != null)
					c.Close();
			}
			return clock;
		}

		/// <summary>
		/// Check the ScheduleQueue at intervals in time
		/// </summary>
		/// <returns></returns>
		private bool ProcessSchedules()
		{
		  // ProcessSchedules drains m_queue one schedule at a time. The b flag is reset for each
		  // schedule and returned after the loop, so the result reflects only the last schedule
		  // handled, or false when the queue was empty. iScheduleResult keeps the scheduled-report
		  // result code for the Error column.
		  bool b = false;
			int iScheduleResult = 0;   //for backup command
		  try
		  {
		    while (m_queue.Count > 0)
		    {
		      WtSchedules schedule = (WtSchedules)m_queue.Dequeue();
		      b = false;

		      WtClock clock = new WtClock();
		      clock.AddKeyField( "clock_id" );
		      clock.ClockId = schedule.ClockId;
		      // When the schedule's clock exists, is inactive and is of the INSCAN type, clocks is
		      // filled with every active clock, and the download and sync handlers then run across
		      // that list. For example, such a schedule with three active clocks performs three
		      // downloads.
		      bool bRetrieved = clock.Retrieve();
		      bool bClockActive = ( clock.ClockActiveInd == (int)WTCLOCKSTATUS.ACTIVE );

		      // if the clock is no longer active then skip it.
		      WtClock [] clocks = null;
		      if ( bRetrieved && !bClockActive && clock.ClockType == (int)WTCLOCKTYPE.INSCAN )
		      {
		        WtClock tempClock = new WtClock();
		        tempClock.AddKeyField( "clock_active_ind" );
		        tempClock.ClockActiveInd = (int) WTCLOCKSTATUS.ACTIVE;
		        clocks = tempClock.RetrieveArray();
		      }
		      

		      // This test uses the Active value read when the row was queued, so a row already
		      // marked in process is skipped without any write-back.
		      if ( schedule.Active == (int)ScheduleState.InProcess )
		      {
		        WaspLogger.Log( WtLogLevel.debug, "Schedule in process (skipping): " + schedule.ScheduleId.ToString() );
		        continue;
		      }

		      // set inprocess
		      if ( SetDbScheduleStatus( schedule.ScheduleId, ScheduleState.InProcess ) == false )
		      {
		        // check return value to make sure some other process hasn't started this job
		        // yet or a few jobs started on accident are stopped.
		        Log( WtLogLevel.error,
		            "SetDbScheduleStatus returned false for: " + schedule.ScheduleId.ToString() );
		        // If the row cannot be marked in process, the schedule is dropped from this pass
		        // without running and without updating LastRun or its counters.
		        continue;
		      }

		      switch ( schedule.Type )
		      {

		        case (int)WTSCHEDULETYPES.BACKUP:
		          // When no file name is stored, one is built from server time as a prefix chosen
		          // by a flag, then month-day-year-hour_minute_second and ".bkp". The parts are
		          // not zero-padded.
		          if ( schedule.FileName == null || schedule.FileName.Length == 0 )
		          {
		            DateTime dtNow = CyvaVik.Members.GetServerTime();
		            if ( CyvaVik.Members.IsESI  )
		            {
		              schedule.FileName = "ESI TimeLine Backup-";
		            }
		            else
		            {
		              schedule.FileName = "WaspTime Backup-";
		            }

		            schedule.FileName += ( dtNow.Month + "-" + dtNow.Day + "-" + dtNow.Year + "-" + dtNow.Hour + "_" + dtNow.Minute + "_" + dtNow.Second ) + ".bkp";
		          }
		          if ( schedule.FileName != null && schedule.FileName.Length > 0 )
		          {
		            // This is running locally into whatever database schema that is being used.
		            b = DoBackUp( schedule.FileName );
		            Log( WtLogLevel.debug, "Process backup request " + schedule.FileName );
		          }
		          else
		          {
		            Log( WtLogLevel.debug, "Process backup request failed: File name blank." + schedule.FileName );
		          }
		          break;
		        case (int)WTSCHEDULETYPES.CLOCKDOWNLOAD:
		            // The dirty flag is set for every download schedule, even if no clock is
		            // contacted, so the rules run after the queue drains.
		            m_bdirty = true;
		            if (bClockActive)
		            {
		                Log(WtLogLevel.notification, "Start download request " + clock.ClockDescription);
		                // The single-clock result goes into b. On failure the clock's description,
		                // addresses, time zone and type are appended to the download log, with the
		                // create-new flag passed on the first write.
		                b = DoDownloadClock(clock);
		                if (!b )
		                {
		                  Log(WtLogLevel.info, "Clock download request failed " + clock.ClockDescription + "-" + clock.ClockIpAddress);				  
				  LogToFile(SpecialServiceFileName.ClockDownload, "", true);
				  LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock Description: {0}", clock.ClockDescription));
				  LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock IP Address: {0}",clock.ClockIpAddress));
				  LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock MAC Address: {0}",clock.ClockAddress));
				  LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock Timezone: {0}",clock.ClockTimeZone));
				  LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock Type: {0}", clock.ClockType));				  
				}
		                Log(WtLogLevel.notification, "End download request " + clock.ClockDescription);
		            }

		            if (clocks != null)
		            {
		                // When the all-clocks list exists, b is restarted at true and overrides
		                // the single-clock result. Every clock is still attempted even after a
		                // failure.
		                b = true;  // if any of these fail then no go.
		                foreach (WtClock cl in clocks)
		                {
		                    Log(WtLogLevel.notification, "Start download request " + cl.ClockDescription);
		                    bool timed_result;
		                    timed_result = DoDownloadClock(cl);
		                    if (!timed_result)
            		            {
					Log(WtLogLevel.info, "Clock download all clocks request failed " + clock.ClockDescription + "-" + clock.ClockIpAddress);
			
					LogToFile(SpecialServiceFileName.ClockDownload, "", true);
					LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock Description: {0}", cl.ClockDescription));
					LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock IP Address: {0}",cl.ClockIpAddress));
					LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock MAC Address: {0}",cl.ClockAddress));
					LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock Timezone: {0}",cl.ClockTimeZone));
					LogToFile(SpecialServiceFileName.ClockDownload, String.Format("Clock Type: {0}", cl.ClockType));					
				  }
		                    // Once any clock fails, b stays false for the rest of the loop. For
		                    // example, results of true, false, true leave b false.
		                    b = timed_result ? b : false;
		                    Log(WtLogLevel.notification, "End download request " + cl.ClockDescription);
		                }
		            }
		            break;
		        case (int)WTSCHEDULETYPES.CLOCKSYNC:
		            // Sync follows the download pattern, with its own log file, but does not mark
		            // the data dirty.
		            if (bClockActive)
		            {
		                Log(WtLogLevel.notification, "Start sync request " + clock.ClockDescription);
		                b = DoSyncTheClock(clock);
		                Log(WtLogLevel.notification, "End sync request " + clock.ClockDescription);
		                if (!b)
		                {
		                  Log(WtLogLevel.info, "Clock sync request failed " + clock.ClockDescription + "-" + clock.ClockIpAddress);
				  LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock Description: {0}", clock.ClockDescription), true);
				  LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock IP Address: {0}",clock.ClockIpAddress));
				  LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock MAC Address: {0}",clock.ClockAddress));
				  LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock Timezone: {0}",clock.ClockTimeZone));
				  LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock Type: {0}", clock.ClockType));				  
				}
		            }

		            if (clocks != null)
		            {
		                b = true;  // if any of these fail then no go.
		                foreach (WtClock cl in clocks)
		                {
		                    Log(WtLogLevel.notification, "Start sync request " + cl.ClockDescription);
		                    bool timed_result;
		                    timed_result = DoSyncTheClock(cl);
		                    if (!timed_result)
		                    {
					Log(WtLogLevel.info, "Clock sync all clocks request failed " + clock.ClockDescription + "-" + clock.ClockIpAddress);
			
					LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock Description: {0}", cl.ClockDescription), true);
					LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock IP Address: {0}",cl.ClockIpAddress));
					LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock MAC Address: {0}",cl.ClockAddress));
					LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock Timezone: {0}",cl.ClockTimeZone));
					LogToFile(SpecialServiceFileName.ClockSync, String.Format("Clock Type: {0}", cl.ClockType));					
				  }					  					  
		                    b = timed_result ? b : false;
		                    Log(WtLogLevel.notification, "End sync request " + cl.ClockDescription);
		                }
		            }
		            break;
		        case (int)WTSCHEDULETYPES.REPORT:
		            WtSchedules scheddb = new WtSchedules();
		            scheddb.AddKeyField( "schedule_id" );
		            // The report row is looked up using this schedule's ClockId value as the
		            // schedule key. b becomes true only when that row is found and its email has
		            // been built and queued.
		            scheddb.ScheduleId = schedule.ClockId;
		            if ( scheddb.Retrieve() == true )
		            {
		                WtEmailMessage emailmsg = new WtEmailMessage();
		                PopulateEmailMessage( scheddb, ref emailmsg );
		                EnqueueEmail( emailmsg, scheddb );
		                b = true;
		            }
		            break;
		        case (int)WTSCHEDULETYPES.EMAIL:
		            b = OnEmailNotificationMSG( schedule );
		            break;
		        case (int)WTSCHEDULETYPES.SCHEDULEDREPORT:
		            try
		            {
		              iScheduleResult = DoScheduledReport( schedule );
		              // A result of 0 or ScheduledReportEmpty counts as success. If the call
		              // throws, b stays false and iScheduleResult keeps its previous value.
		              b = ( iScheduleResult == 0 || iScheduleResult == (int) ScheduleResult.ScheduledReportEmpty);
		            }
		            catch ( Exception e )
		            {
		              WaspLogger.Log(WtLogLevel.error, "Process Scheduled Report: "+e.Message);
		            }
		            break;

		      }
		      // The caller is notified of the outcome before the result is written back to the
		      // database.
		      OnResultProcessNotification( schedule, b );

		      SqlClient.SqlConnection c = null;
		      SqlClient.SqlTransaction SqlTx = null;
		      try
		      {
		        // The row is read again inside its own transaction so the outcome fields are
		        // written to the stored row rather than to the queued copy.
		        c = WtDbConnectionMgr.GetSqlConnection();
		        SqlTx = c.BeginTransaction();

		        WtSchedules s = new WtSchedules();
		        s.AddKeyField( "schedule_id" );
		        s.ScheduleId = schedule.ScheduleId;
		        if ( s.Retrieve( c, SqlTx ) == true )
		        {
		          // LastRun records every attempt, while ServiceRun moves only on success. These
		          // are the fields that EnqueueTheSchedule's same-day and already-serviced tests
		          // read.
		          s.LastRun = DateTime.Now;
		          if ( b == true )
		          {
		            s.ServiceRun = DateTime.Now;
		          }
		          // Error is 0 or 1, except for scheduled reports, which store the raw result
		          // code. An empty report therefore stores the ScheduledReportEmpty value even
		          // though b is true.
		          s.Error = ( b == true ) ? 0 : 1;
		          // Special error handling for scheduled report.
		          if ( schedule.Type == (int)WTSCHEDULETYPES.SCHEDULEDREPORT )
		            s.Error = iScheduleResult;

		          // Trys counts consecutive failures and returns to 0 on success; both failure
		          // branches come to adding one. For example, two failures leave Trys at 2, which
		          // the next enqueue pass treats as used up for a scheduled report.
		          if ( b == false )
		          {
		            if ( s.Trys != 0 )
		            {
		              s.Trys += 1;
		            }
		            else
		            {
		              s.Trys = 1;
		            }
		          }
		          else
		          {
		            s.Trys = 0;
		          }
		          // Setting Active back to active releases the in-process mark so the row can be
		          // enqueued and claimed again.
		          s.Active = (int) WTSCHEDULESTATUS.ACTIVE;
		          s.Update( c, SqlTx );
		          SqlTx.Commit();
		        }
		        else
		        {
		          SqlTx.Rollback();
		          WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule: " + schedule.ScheduleId.ToString() );
		        }
		      }
		      catch ( WtDbException e )
		      {
		        if ( SqlTx != null )
		          SqlTx.Rollback();
		        WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule: " + e.ToString() );
		      }
		      catch ( SqlClient.SqlException sqlle )
		      {
		        if ( SqlTx != null )
		          SqlTx.Rollback();
		        WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule: " + sqlle.ToString() );
		      }
		      catch ( Exception e )
		      {
		        if ( SqlTx != null )
		          SqlTx.Rollback();
		        WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule: " + e.Message + " - " + e.StackTrace );
		      }
		      finally
		      {
		        if ( c != null )
		          c.Close();
		      }
		    }
		    // The rules run once after the whole queue has drained rather than after each
		    // download, and the flag is then cleared.
		    if ( m_bdirty )
		    {
				Log(WtLogLevel.debug, "After processing schedules the data is dirty so run the rules on the punch data.");
				RunTheRules();
				m_bdirty = false;
			}
		  }
		  catch ( WtDbException d )
		  {
		    Log( WtLogLevel.error, "Process Schedules WtDb Exception: " + d.ToString() );				
		  }
		  catch ( SqlClient.SqlException sqlle )
		  {
		    Log( WtLogLevel.error, "Process Schedules SQL Exception: " + sqlle.ToString() );				
		  }
		  catch ( Exception z )
		  {
        // An exception that escapes a handler stops the loop, and any schedules still queued stay
        // in m_queue for a later call.
        Log( WtLogLevel.info, "Process Schedules Exception: " + z.Message + "\n\n" + z.StackTrace );				
		  }
		  return b;
		}
		/// <summary>
		/// Sets the status of a schedule to active or in process
		/// </summary>
		/// <param name="nScheduleId"></param>
		/// <param name="nState"></param>
		/// <returns></returns>
		private bool SetDbScheduleStatus( int nScheduleId, ScheduleState nState )
		{
			// With a nonzero id, SetDbScheduleStatus reads that row, sets Active to nState,
			// commits and returns true. If the row is missing it rolls back and returns false. An
			// id of 0 runs a single update that sets every row currently in process back to
			// active. Any exception rolls back, is logged and gives false.
			SqlClient.SqlConnection c = null;
			SqlClient.SqlTransaction SqlTx = null;
			bool b = false;
			try
			{
				c = WtDbConnectionMgr.GetSqlConnection();
				SqlTx = c.BeginTransaction();

				WtSchedules s = new WtSchedules();
				if ( nScheduleId != 0 )
				{
					s.AddKeyField( "schedule_id" );
					s.ScheduleId = nScheduleId;

					if ( s.Retrieve( c, SqlTx ) == true )
					{
						s.Active = (int) nState;
						s.Update( c, SqlTx );
						SqlTx.Commit();
						b = true;
					}
					else
					{
						SqlTx.Rollback();
						WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule" );
					}
				}
				else
				{
					WtSqlUpdate update = new WtSqlUpdate();
					update.SetTableName( "schedules" );
					update.AddColumnValue( "active", (int) WTSCHEDULESTATUS.ACTIVE );
					update.AddWhereCriteria( "active", "=", (int) ScheduleState.InProcess );
					update.ExecuteSql( c, SqlTx );
					SqlTx.Commit();
					b = true; 
				}
			}
			catch ( WtDbException e )
			{
				if ( SqlTx != null )
					SqlTx.Rollback();
				WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule" );
				WaspLogger.Log( WtLogLevel.error, e.ToString() );
			}
			catch ( SqlClient.SqlException ex )
			{
				if ( SqlTx != null )
					SqlTx.Rollback();
				WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule" );
				WaspLogger.Log( WtLogLevel.error, ex.ToString() );
			}
			catch ( Exception e )
			{
				if ( SqlTx != null )
					SqlTx.Rollback();
				WaspLogger.Log( WtLogLevel.error, "Couldn't update the LastRun field for schedule" );
				WaspLogger.Log( WtLogLevel.error, e.Message + "\n\n" + e.StackTrace );
			}
			finally
			{
				if ( c != null )
					c.Close();
			}
			return b;
		}

    	/// <summary>
    	/// Maps each log kind to a fixed file name; any kind not listed falls back to
    	/// extrainfo.log.
    	/// </summary>
    	private string GetSpecialFileName(SpecialServiceFileName spc)
	{
		string result = string.Empty;

		switch(spc)
		{
			case SpecialServiceFileName.Backup:
				result="backup.log";
			  break;
			
			case SpecialServiceFileName.ClockDownload: 
                result="clockdownload.log";
			  break;
			
			case SpecialServiceFileName.ClockSync: 
                result="clocksync.log";
			  break;
			
			default: 
                result="extrainfo.log";
			  break;										
		}
        
		return result;
	}
	private void LogToFile(SpecialServiceFileName spc, string strMsg)
	{
		LogToFile(spc, strMsg, false);
	}
	
	/// <summary>
	/// The two-argument overload passes false for the create-new flag. Both forms write at
	/// notification level to the mapped file name.
	/// </summary>
	private void LogToFile(SpecialServiceFileName spc, string strMsg, bool bCreateNew)
	{
		LogToFile(GetSpecialFileName(spc), WtLogLevel.notification, strMsg, bCreateNew);
	}
	
	/// <summary>
	/// The path is the directory of the main log file, with a trailing backslash added if missing,
	/// joined to the mapped file name. The whole file is read into one string. Any failure, such as
	/// the file not existing under FileMode.Open, is logged and gives an empty string. Closing the
	/// reader also closes the underlying FileStream.
	/// </summary>
	private string ReadLoggedInfo(SpecialServiceFileName spc)
	{
		string result=string.Empty;

		System.IO.StreamReader sr1 =null;
		
		try
		{
			string fullpath=System.IO.Path.GetDirectoryName(WaspLogger.LogFileName);
						
			if (!fullpath.EndsWith("\\"))
				fullpath+="\\";
			
			fullpath +=GetSpecialFileName(spc);
					
			System.IO.FileStream fs1=new System.IO.FileStream(fullpath, System.IO.FileMode.Open);	
			sr1=new System.IO.StreamReader(fs1);
			result=sr1.ReadToEnd();

		}
		catch(Exception ex)
		{
			WaspLogger.Log(WtLogLevel.error, "Exception in ReadLoggedInfo " + ex.Message);
		}
		finally
		{
			if (sr1 != null)
				sr1.Close();
		}	

        return result;
	}


    #endregion methods
}
}
