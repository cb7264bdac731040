/*
 * Reads and writes WtJobPunches rows for one employee, found from a badge, on one job and day.
 * DeleteTimeAtEmpJobDate opens, commits and closes its own connection and transaction. The two
 * AddTimeAtEmpJob overloads instead run inside the caller's connection and transaction, so the
 * caller commits or rolls back. The start/end overload turns the two times into a duration and
 * delegates to the TimeSpan overload. That overload updates or inserts the punch keyed by job
 * start and task, then queues the task id.
 */
using System;
using System.Data.SqlClient;
using Pelmevia.DataAccess;
using Pelmevia.Generated;

namespace Pelmevia.JobCostingCommon
{
	public class CalculatedEmpJobDateSet
	{
		public void DeleteTimeAtEmpJobDate(string sBadge, string sJob, DateTime date)
		{
			SqlConnection sqlConn = null;
			SqlTransaction sqlTran = null;
		
			try 
			{
				sqlConn = WtDbConnectionMgr.GetSqlConnection();
				sqlTran = sqlConn.BeginTransaction();

				WtJobPunches jobPunches = new WtJobPunches();
				jobPunches.ClearKeys();
				jobPunches.AddKeyField("emp_key");
				// The badge is mapped to an employee key, and the job string must convert to a
				// decimal. A failed conversion throws, which lands in the catch block below.
				jobPunches.EmpKey = PunchDataRules.GetEmpKeyFromBadge(sBadge);
				jobPunches.AddKeyField("job_number");
				jobPunches.JobNumber = Convert.ToDecimal(sJob);
				jobPunches.AddKeyField("punch_date");
				// Only the calendar day is used as the key, so a date with any time of day matches
				// the same punch_date.
				jobPunches.PunchDate = date.Date;

				// found a record
				if(jobPunches.Retrieve(sqlConn, sqlTran))
				{
					// delete the record
					jobPunches.Delete(sqlConn, sqlTran);
					// The commit happens only when a row was found and deleted; if none matched,
					// the method just closes the connection.
					sqlTran.Commit();
				}
			}
			
			catch (Exception ex) 
			{
				// The transaction may still be null if getting the connection failed. The
				// exception goes to HandleException and is not rethrown, so the caller returns
				// normally.
				if (sqlTran != null)
					sqlTran.Rollback();
				PunchDataRules.HandleException(ex);
			}
			
			finally 
			{
				if (sqlConn != null)
					sqlConn.Close();
			}
		}

		/// <summary>
		/// The duration is end minus start, e.g. 08:00 to 10:30 gives 2.5 hours. Exceptions are
		/// handled and then rethrown so the caller can roll back its shared transaction.
		/// </summary>
		public void AddTimeAtEmpJob(string sBadge, string sJob, int nTaskID, DateTime date, DateTime startJob, DateTime endJob, SqlConnection sqlConn, SqlTransaction sqlTran)
		{
			try
			{
				// find the time span between the start and end job
				TimeSpan ts = endJob - startJob;
		
				// add the time at job
				AddTimeAtEmpJob(sBadge, sJob, nTaskID, date, startJob, ts, sqlConn, sqlTran);
			}
			
			catch (Exception ex) 
			{
				PunchDataRules.HandleException(ex);
				throw;
			}
		}
		
		public void AddTimeAtEmpJob(
		                            string    sBadge,
		                            string    sJob,
		                            int       nTaskID,
		                            DateTime  date,
		                            DateTime  jobStart,
		                            TimeSpan  ts,
		                            SqlConnection sqlConn,
		                            SqlTransaction sqlTran)
		{
			// Job strings for which IsJobCodeString_NC is true write nothing and queue no task.
			if (! PunchDataRules.IsJobCodeString_NC(sJob))
			{
				WtJobPunches jobPunches = new WtJobPunches();
				jobPunches.ClearKeys();
				jobPunches.AddKeyField("emp_key");
				jobPunches.EmpKey = PunchDataRules.GetEmpKeyFromBadge(sBadge);
				jobPunches.AddKeyField("job_number");
				jobPunches.JobNumber = Convert.ToDecimal(sJob);
				jobPunches.AddKeyField("subproject_id");
				jobPunches.SubprojectId = nTaskID;
				jobPunches.AddKeyField("punch_date");
				jobPunches.PunchDate = date.Date;
				jobPunches.AddKeyField("punch_type");
				jobPunches.PunchType = (int)PunchTypePayCode.Job;
				jobPunches.AddKeyField("job_start");
				// JobStart keeps its full time, so two punches on the same day with different
				// starts are separate rows.
				jobPunches.JobStart = jobStart;

				// found a record to update
				if (jobPunches.Retrieve(sqlConn, sqlTran)) 
				{
					// An existing row gets its total hours replaced, not added to, and keeps its
					// current status.
					jobPunches.TotalHours = Convert.ToDecimal(ts.TotalHours);
					jobPunches.DateUpdated = DateTime.Now;
					jobPunches.Update(sqlConn, sqlTran);
				}
				// need to insert a record
				else 
				{
					jobPunches.TotalHours = Convert.ToDecimal(ts.TotalHours);
					// Only newly inserted rows get the ResetManually status.
					jobPunches.Status = (int)JobPunchStatus.ResetManually;
					jobPunches.DateUpdated = DateTime.Now;
					jobPunches.Insert(sqlConn, sqlTran);
				}

				// The task id is queued after either the update or the insert.
				PunchDataRules.AddTaskIdToQueue(nTaskID);
			}	
		}
	}
}
