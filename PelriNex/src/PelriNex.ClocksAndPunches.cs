/*
 * Lets the service drive time clocks and change punches. Most clock methods fill a
 * ClockCommRequest, add it to the shared clsClockComm.ReqInQue under a lock on that list, and then
 * poll clsClockComm.ProcDone once per second, up to a fixed limit, before returning one output
 * field of the request. The punch methods (edit, delete, add, manual, bulk persist) fill in a
 * missing time zone and write the records while holding m_RuleClassIsRunning. The edit, delete and
 * add methods then recompute the employee's timecards and weekly totals for the affected week and
 * may reset approvals. TimeOffset turns two time zone names into an hour difference by reading
 * their display text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Net.Mail;
using System.Windows.Forms;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.JobCostingCommon;
using CyvaVik;


namespace PelriNex
{
	public partial class PelriNex : System.ServiceProcess.ServiceBase, CyvaVikRemoteInterface, CyvaVikDataInterface
	{
		/// <summary>
		/// Allows to change the time format of the clock.
		/// </summary>
		public int SetTimeFormat(ClockInfo clockInfo, int nNewTimeFormat)
		{
			// Queues a SetTimeFormat request and waits up to about 60 seconds. The return value is
			// outSetTimeFormat of whatever request object is held after the wait, whether or not
			// ProcDone reported completion. An exception is logged and that same field is still
			// returned.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			try
			{
				cmdRequest.inCommType = TranxType.SetTimeFormat;
				cmdRequest.inSourceClock = clockInfo;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;
				cmdRequest.inNewTimeFormat = nNewTimeFormat;

				// The queue object itself is the lock, so this Add cannot interleave with other
				// code that locks the same list. The lock is released before waiting, so the
				// request can be picked up while this thread sleeps.
				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				// ProcDone receives the request by ref and may replace cmdRequest, which is why
				// the output fields are read from cmdRequest after the loop. With a limit of 60
				// and a 1000 ms sleep, the caller blocks for roughly 60 seconds at most, plus the
				// time the ProcDone calls take.
				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outSetTimeFormat;
		}

		/// <summary>
		/// Delete all Punches from the clock
		/// </summary>
		public bool DeletePunchesFromClock(ClockInfo clockInfo)
		{
			// Same queue-and-wait pattern with a 60-second limit. Unlike most other clock methods
			// here, an exception makes it return false instead of the request's output field.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			try
			{
				cmdRequest.inCommType = TranxType.DeletePunches;
				cmdRequest.inSourceClock = clockInfo;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
				return false;
			}
			
			return cmdRequest.outDeletePunchesFromClock;

		}

		/// <summary>
		/// Determine the clock type of the given clock
		/// </summary>
		public int DetermineClockType(string sClockAddress, int nPort)
		{
			Log(WtLogLevel.eDebug, "DetermineClockType: " + sClockAddress + " : " + nPort.ToString());

			// Only the address and port go into ClockInfo. ClockType stays at whatever a new
			// ClockInfo holds, because the type is what this request asks for.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			try
			{
				ClockInfo clockInfo = new ClockInfo();
				clockInfo.IpAddress = sClockAddress;
				clockInfo.Port = nPort;
				
				cmdRequest.inCommType = TranxType.DetermineClockType;
				cmdRequest.inSourceClock = clockInfo;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

                Log(WtLogLevel.eDebug, "DetermineClockType details : " + sClockAddress + " : " + nPort.ToString() + " : " + cmdRequest.inMachineName);
				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			Log(WtLogLevel.eDebug, "DetermineClockType end : " + sClockAddress + " : " + nPort.ToString());
			return cmdRequest.outDetermineClockType;
		}

		/// <summary>
		/// Retrieves new punches from a network enabled clock
		/// </summary>
		public int GetPunchesFromClock(int nClockId)
		{			
			// Looks up the active clock row with this id and builds ClockInfo from it. It then
			// queues a GetPunches request that also carries the clock id and the clock's time
			// zone, and waits up to about 100 seconds.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();

			// m_bPolling is set before the database lookup and cleared in finally, so it is false
			// again on every way out of the method.
			m_bPolling = true;
			Log(WtLogLevel.eDebug, "PelriNex..GetPunchesFromClock....101");
			try
			{
				WtClock clock = new WtClock();
				clock.AddKeyField("clock_id");
				clock.AddKeyField("clock_active_ind");
				clock.ClockId = nClockId;
				clock.ClockActiveInd = 1;
				
				// If no active clock matches, nothing is queued. The return value then comes from
				// the freshly constructed request.
				if (clock.Retrieve())
				{
					ClockInfo clockInfo = new ClockInfo();
					clockInfo.ClockType = clock.ClockType;
					clockInfo.IpAddress = clock.ClockIpAddress;
					// The port is the default for the clock's type, not a port read from the clock
					// row.
					clockInfo.Port = ClockUtils.GetDefaultClockPort(clock.ClockType);
					
					cmdRequest.inCommType = TranxType.GetPunches;
					cmdRequest.inClockId = nClockId;
					cmdRequest.inSourceClock = clockInfo;
					cmdRequest.inMachineName = Environment.MachineName;
					cmdRequest.inSubmitTime = DateTime.Now.Ticks;
					cmdRequest.inClockTimeZone = clock.ClockTimeZone;

					lock (clsClockComm.ReqInQue)
					{
						Log(WtLogLevel.eDebug, "WaspTimeClockComm..GetPunchesFromClock..startService..GetPunchesFromClock....102");
						clsClockComm.ReqInQue.Add(cmdRequest);
					}

					while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 100)
					{
						Log(WtLogLevel.eDebug, "PelriNex..GetPunchesFromClock....loop.." + nDone.ToString());
						nDone++;
						System.Threading.Thread.Sleep(1000);
					}
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			finally
			{
				m_bPolling = false;
			}

			Log(WtLogLevel.eDebug, "PelriNex..GetPunchesFromClock....104");
			return cmdRequest.outGetPunchesFromClock;
		}

		/// <summary>
		/// Get all users on the clock
		/// </summary>
		public ArrayList GetUserList(ClockInfo clockInfo)
		{
			// Lists the users on a clock. The wait limit is 600 one-second polls, so the caller
			// can block for about ten minutes.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			try
			{
				cmdRequest.inCommType = TranxType.GetUserList;
				cmdRequest.inSourceClock = clockInfo;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 600)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outGetUserList;
		}

		/// <summary>
		/// This function transfers employees fingerprints from 1 clock to another
		/// </summary>
		public int TransferFingerPrints(ClockInfo sourceClock, ClockInfo destinationClock, ArrayList userList)
		{
			// The longest wait in this class, 900 polls or about fifteen minutes. The source
			// clock, the destination clock and the user list are all placed on one request.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			try
			{
				cmdRequest.inCommType = TranxType.TransferFingerPrints;
				cmdRequest.inSourceClock = sourceClock;
				cmdRequest.inDestClock = destinationClock;
				cmdRequest.inUserList = userList;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 900)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outTransferFingerPrints;
		}

		/// <summary>
		/// This function saves all fingerprints from the clock
		/// </summary>
		public bool SaveFingerPrints(ClockInfo clock)
		{
			// Uses a 600-second limit and returns outSaveFingerPrints from the request held after
			// the wait.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			try
			{
				cmdRequest.inCommType = TranxType.SaveFingerPrints;
				cmdRequest.inSourceClock = clock;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 600)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outSaveFingerPrints;
		}

		/// <summary>
		/// This function restores previously saved fingerprints to the clock
		/// </summary>
		public bool RestoreFingerPrints(ClockInfo clock)
		{
			// Uses a 600-second limit. Only the clock is sent, so which saved data is restored is
			// decided by the code that handles RestoreFingerPrints requests.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			try
			{
				cmdRequest.inCommType = TranxType.RestoreFingerPrints;
				cmdRequest.inSourceClock = clock;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 600)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outRestoreFingerPrints;
		}

		/// <summary>
		/// Am alternate signature for DeletePunchesFromClock()
		/// </summary>
		public bool DeletePunchesFromClock(string sIpAddress, int nTcpPort, int clockType)
		{
			// Builds ClockInfo from the raw address, port and type, including ClockType, then
			// sends the same DeletePunches request. Here an exception falls through to returning
			// outDeletePunchesFromClock rather than false.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			try
			{
				ClockInfo clockInfo = new ClockInfo();
				clockInfo.IpAddress = sIpAddress;
				clockInfo.Port = nTcpPort;
				clockInfo.ClockType = clockType;
				
				cmdRequest.inCommType = TranxType.DeletePunches;
				cmdRequest.inSourceClock = clockInfo;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outDeletePunchesFromClock;
		}

		/// <summary>
		/// An alternate signature for GetPunchesFromClock()
		/// </summary>
		public ClockPunchRecord[] GetPunchesFromClock(ClockInfo clockInfo)
		{
			// Sends the caller's ClockInfo as is, with no clock id, database lookup or time zone.
			// It returns outClockPunchRecord after a 60-second limit.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			Log(WtLogLevel.eDebug, "GetPunchesFromClock....001");
			try
			{
				cmdRequest.inCommType = TranxType.GetPunches;
				cmdRequest.inSourceClock = clockInfo;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					Log(WtLogLevel.eDebug, "GetPunchesFromClock....002");
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				// The flag is set only after the request is queued, but finally clears it on every
				// path. That includes an exception thrown before the flag was set.
				m_bPolling = true;
				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					Log(WtLogLevel.eDebug, "GetPunchesFromClock....loop.." + nDone.ToString());
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			finally
			{
				m_bPolling = false;
			}
			Log(WtLogLevel.eDebug, "GetPunchesFromClock....004");
			return cmdRequest.outClockPunchRecord;
		}

		/// <summary>
		/// This function is invoked by WaspTime client to check which properties of a clock
		/// are supported.
		/// </summary>
		public bool IsPropertySupported(int nPropIndex)
		{
			// The request carries only the property index and no clock. The answer comes from
			// whichever handler processes IsPropertySupported.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			try
			{
				cmdRequest.inCommType = TranxType.IsPropertySupported;
				cmdRequest.inPropertySupported = nPropIndex;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outPropertySupported;
		}

		/// <summary>
		/// Search for Biometric time clocks in the current LAN
		/// </summary>
		public ArrayList SearchForClocks()
		{			
			// The request carries no clock, only the request type, machine name and submit time.
			// The found clocks come back in outClockList after at most about 60 seconds.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			try
			{
				cmdRequest.inCommType = TranxType.SearchForClocks;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outClockList;
		}

		/// <summary>
		/// An alternate name for SearchForClocks()
		/// </summary>
		public ArrayList FindClocksOnNetwork()
		{
			// Same request and same 60-second limit as SearchForClocks.
			return SearchForClocks();
		}

		/// <summary>
		/// Start the routine to download real-time punches as and when punches happen 
		/// in the given clock
		/// </summary>
		public bool StartRealtimePunchCollection(string sIpAddress, int nTcpPort)
		{
			// Waits up to 60 seconds for the start request itself to be processed, then returns
			// outStartRealtimePunchCollection. ClockInfo carries only the address and port.
			int nDone = 0;
			ClockCommRequest cmdRequest = new ClockCommRequest();
			
			try
			{
				ClockInfo clockInfo = new ClockInfo();
				clockInfo.IpAddress = sIpAddress;
				clockInfo.Port = nTcpPort;
				
				cmdRequest.inCommType = TranxType.StartRealtimePunchCollection;
				cmdRequest.inSourceClock = clockInfo;
				cmdRequest.inMachineName = Environment.MachineName;
				cmdRequest.inSubmitTime = DateTime.Now.Ticks;

				lock (clsClockComm.ReqInQue)
				{
					clsClockComm.ReqInQue.Add(cmdRequest);
				}

				while (!clsClockComm.ProcDone(ref cmdRequest) && nDone < 60)
				{
					nDone++;
					System.Threading.Thread.Sleep(1000);
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
			
			return cmdRequest.outStartRealtimePunchCollection;
		}

		// Offset in hours between two time zones, given by their registry key names
		private double TimeOffset(string TZ1, string TZ2)
		{
            // Both names are looked up as subkeys of this registry path, and their Display value
            // is read with "" as the default.
            string regbase = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Time Zones\";

            string t1 = WaspRegistry.GetRegistryValueAsString(regbase, TZ1, "Display", "");
            string t2 = WaspRegistry.GetRegistryValueAsString(regbase, TZ2, "Display", "");

			// If either zone has no Display value, the offset is 0.0.
			if (t1 != "" && t2 != "")
			{
				// The text must have its sign at index 4, two hour digits at 5 to 6 and two minute
				// digits at 8 to 9. For example "(UTC+05:30)" gives 5 + 30/60 = 5.5.
				int t1h = Convert.ToInt32(t1.Substring(5, 2));
				int t1m = Convert.ToInt32(t1.Substring(8, 2));
				double offset1 = t1h + (t1m/60.0);
				// The display text starts "(UTC-05:00)": a minus sign before the hours is west of UTC.
				if (t1[4] == '-')
					offset1 = -offset1;

				t1h = Convert.ToInt32(t2.Substring(5, 2));
				t1m = Convert.ToInt32(t2.Substring(8, 2));
				double offset2 = t1h + (t1m/60.0);
				if (t2[4] == '-')
					offset2 = -offset2;

				// The result is positive when TZ1 is east of TZ2. For example "(UTC+02:00)"
				// against "(UTC-05:00)" gives 2 - (-5) = 7.
				return offset1 - offset2;
			}

			return 0.0;
		}

		// Edit one punch record...
		public void DoEditPunch(
			ClockPunchRecord cprOld, 
			ClockPunchRecord cprNew, 
			int nEmpKeyAddedBy)
		{
			// Replaces one punch with another through EditPunchRecords, then recalculates
			// timecards and weekly totals. Any exception is logged and not rethrown, so callers
			// learn nothing of failures.
			try
			{
				ClockPunchRecord cpOld;
				ClockPunchRecord cpNew;

				// A punch with an empty time zone takes the server's zone before any record is
				// changed.
				if (cprOld.TimeZone.Length <= 0)
					cprOld.TimeZone = GetServerTimeZone();
				
				if (cprNew.TimeZone.Length <= 0)
					cprNew.TimeZone = GetServerTimeZone();

				// Holding m_RuleClassIsRunning keeps this edit and its recalculation from running
				// alongside other code that locks the same object.
				lock (m_RuleClassIsRunning)
				{
					cpOld = cprOld;
					cpNew = cprNew;

					EditPunchRecords(cpOld, cpNew, nEmpKeyAddedBy);

					// The employee is found from the old punch's badge, limited to records whose
					// record_status is 1. If none matches, nEmpKey stays 0 and the recalculation
					// still runs with key 0.
					string sBadgeNo = cprOld.PunchID;
					WtEmployee employee = new WtEmployee();
					employee.AddKeyField("badge_no");
					employee.BadgeNo = sBadgeNo;
					employee.AddKeyField("record_status");
					employee.RecordStatus = 1;

					int nEmpKey = 0;

					if (employee.Retrieve())
						nEmpKey = employee.EmpKey;

					// The recalculated range is the full week of the old punch, the first day plus
					// 6 days, and the new punch's week too when the move leaves that week.
					DateTime dtFrom = CyvaVik.Members.GetFirstDayOfThisWeek(cprOld.PunchDateAsDate.Date);

					UpdateTimecards(nEmpKey, dtFrom.Date, dtFrom.AddDays(6).Date, nEmpKey);
					SetWeeklyTotals(nEmpKey, dtFrom.Date, dtFrom.AddDays(6).Date);

					DateTime dtNewFrom = CyvaVik.Members.GetFirstDayOfThisWeek(cprNew.PunchDateAsDate.Date);
					if (dtNewFrom.Date != dtFrom.Date)
					{
						UpdateTimecards(nEmpKey, dtNewFrom.Date, dtNewFrom.AddDays(6).Date, nEmpKey);
						SetWeeklyTotals(nEmpKey, dtNewFrom.Date, dtNewFrom.AddDays(6).Date);
					}

                    WaspTimeRules wtr = new WaspTimeRules();
                    // Approvals are invalidated only for the old punch's date. The reset notice is
                    // sent only when InvalidateApprovalsEmpWeekDay returns true, and it carries
                    // the old week's first day and the current time.
                    if (wtr.InvalidateApprovalsEmpWeekDay(nEmpKey, cprOld.PunchDateAsDate.Date))
                        SendNotificationApprovalReset(nEmpKeyAddedBy, nEmpKey, CyvaVik.Members.GetFirstDayOfThisWeek(cprOld.PunchDateAsDate.Date), DateTime.Now);
				}
			}
			catch(Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
		}

		// Delete one punch record...
		public void DoDeletePunch(ClockPunchRecord cpr, int nEmpKeyAuthor)
		{
			try
			{
				// DeletePunchRecords takes an array, so the single punch is wrapped in a
				// one-element array.
				ClockPunchRecord[] cpArray = new ClockPunchRecord[1];

				if (cpr.TimeZone.Length <= 0)
					cpr.TimeZone = GetServerTimeZone();

				lock (m_RuleClassIsRunning)
				{
					cpArray[0] = cpr;

					DeletePunchRecords(cpArray, nEmpKeyAuthor);

					string sBadgeNo = cpr.PunchID;
					WtEmployee employee = new WtEmployee();
					employee.AddKeyField("badge_no");
					employee.BadgeNo = sBadgeNo;
					employee.AddKeyField("record_status");
					employee.RecordStatus = 1;

					int nEmpKey = 0;

					if (employee.Retrieve())
						nEmpKey = employee.EmpKey;

					// Only the deleted punch's week is recalculated: the first day of that week
					// through six days later.
					DateTime dtFrom = CyvaVik.Members.GetFirstDayOfThisWeek(cpr.PunchDateAsDate.Date);

					UpdateTimecards(nEmpKey, dtFrom.Date, dtFrom.AddDays(6).Date, nEmpKey);
					SetWeeklyTotals(nEmpKey, dtFrom.Date, dtFrom.AddDays(6).Date);

                    WaspTimeRules wtr = new WaspTimeRules();
                    if (wtr.InvalidateApprovalsEmpWeekDay(nEmpKey, cpr.PunchDateAsDate.Date))
                        SendNotificationApprovalReset(nEmpKeyAuthor, nEmpKey, CyvaVik.Members.GetFirstDayOfThisWeek(cpr.PunchDateAsDate.Date), DateTime.Now);
				}
			}
			catch(Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
		}

		// Add one punch record...
		public void DoNewPunch(ClockPunchRecord cpr, int nEmpKeyAuthor)
		{
			try
			{
				// Adds one punch through AddPunchRecords, then recalculates that week and may
				// reset approvals, following the same steps as DoDeletePunch.
				ClockPunchRecord[] cpArray = new ClockPunchRecord[1];
				
				if (cpr.UseServerTime)
				{
					DateTime dtNow = DateTime.Now;
                    
					// The date and time are built without zero padding and the seconds are forced
					// to 00. For example, March 7 at 9:05 gives month and day "3/7" and time
					// "9:5:00". PunchDateTimeTicks is read only after both strings are rewritten.
					cpr.PunchDate = dtNow.Year + "/" + dtNow.Month + "/" + dtNow.Day;
					cpr.PunchTime = dtNow.Hour + ":" + dtNow.Minute + ":00";
                    cpr.PunchDateTimeTicks = cpr.PunchDateAsDate.Ticks;
					cpr.TimeZone = GetServerTimeZone();
				}

				// This covers punches that do not use server time but arrive with an empty zone.
				if (cpr.TimeZone.Length <= 0)
					cpr.TimeZone = GetServerTimeZone();

				lock (m_RuleClassIsRunning)
				{
					cpArray[0] = cpr;

					AddPunchRecords(cpArray, nEmpKeyAuthor);

					string sBadgeNo = cpr.PunchID;
					WtEmployee employee = new WtEmployee();
					employee.AddKeyField("badge_no");
					employee.BadgeNo = sBadgeNo;
					employee.AddKeyField("record_status");
					employee.RecordStatus = 1;

					int nEmpKey = 0;

					if (employee.Retrieve())
						nEmpKey = employee.EmpKey;

					DateTime dtFrom = CyvaVik.Members.GetFirstDayOfThisWeek(cpr.PunchDateAsDate.Date);

					UpdateTimecards(nEmpKey, dtFrom.Date, dtFrom.AddDays(6).Date, nEmpKey);
					SetWeeklyTotals(nEmpKey, dtFrom.Date, dtFrom.AddDays(6).Date);

                    WaspTimeRules wtr = new WaspTimeRules();
                    if (wtr.InvalidateApprovalsEmpWeekDay(nEmpKey, cpr.PunchDateAsDate.Date))
                        SendNotificationApprovalReset(nEmpKeyAuthor, nEmpKey, CyvaVik.Members.GetFirstDayOfThisWeek(cpr.PunchDateAsDate.Date), DateTime.Now);
				}
			}
			catch(Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
		}

        /// <summary>
        /// Gets the base time zone of each active employee with one of the given badge numbers.
        /// </summary>
        public Dictionary<string, string> GetEmployeeBaseTimeZones(ArrayList listBadges)
        {
            // Returns a map from badge number to base time zone for employees whose record_status
            // is 1. Badges with no such employee are simply absent from the map.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            try
            {
                WtSqlSelect s = new WtSqlSelect();
                s.AddFromTable("employee");
                s.AddSelectColumn("badge_no");
                s.AddSelectColumn("base_time_zone");
                s.AddSelectColumn("record_status");
                s.AddWhereCriteria("badge_no", "in", listBadges, true);
                s.AddWhereCriteria("record_status", "=", 1);

                WtSqlResults results = s.ExecuteSql();

                for (int row = 0; row < results.GetRowCount(); row++)
                {
                    string badge = results.GetValueAsString("badge_no", row);
                    string baseZone = results.GetValueAsString("base_time_zone", row);

                    // If two active rows share a badge, the first row returned keeps its zone and
                    // later ones are ignored.
                    if (!dict.ContainsKey(badge))
                        dict.Add(badge, baseZone);
                }
            }
            catch (Exception e)
            {
                // On an error the map is returned with whatever rows were added before it,
                // possibly none.
                Log(WtLogLevel.eError, "Error in GetEmployeeBaseTimeZones: " + e.ToString());
            }

            return dict;
        }

		public bool PersistNewPunches(ClockPunchRecord[] listCpr)
		{
            // Sets a time zone on every record and persists the whole array in one
            // PersistPunchRecords call, under m_RuleClassIsRunning. It returns that call's result,
            // or false if an exception occurs.
            bool bOK = false;

			try
			{
                lock (m_RuleClassIsRunning)
				{
                    // Extract distinct employees from listCpr...
                    ArrayList listBadges = new ArrayList();

                    // Each distinct badge is listed once, so the employee query asks about each
                    // badge a single time.
                    foreach (ClockPunchRecord cpr in listCpr)
                        if (!listBadges.Contains(cpr.PunchID))
                            listBadges.Add(cpr.PunchID);

                    // Now get corresponding base time zones...
                    Dictionary<string, string> dictBadgeBaseZones = GetEmployeeBaseTimeZones(listBadges);

                    // Now go through list and set TimeZone in each cpr...
                    foreach (ClockPunchRecord cpr in listCpr)
                    {
                        // Every record has PunchEvent set to "0" and its ticks recomputed from
                        // PunchDateAsDate, whatever it held before.
                        cpr.PunchEvent = "0";
                        cpr.PunchDateTimeTicks = cpr.PunchDateAsDate.Ticks;

                        // Zone choice follows this order. An existing zone is kept and
                        // UseServerTime is set false. Otherwise a non-empty employee base zone is
                        // used with UseServerTime false. Otherwise the server zone is used with
                        // UseServerTime true.
                        if (string.IsNullOrEmpty(cpr.TimeZone))
                        {
                            if (dictBadgeBaseZones.ContainsKey(cpr.PunchID))
                            {
                                string strBaseZone = dictBadgeBaseZones[cpr.PunchID];

                                if (!string.IsNullOrEmpty(strBaseZone))
                                {
                                    cpr.TimeZone = strBaseZone;
                                    cpr.UseServerTime = false;
                                }
                                else
                                {
                                    cpr.UseServerTime = true;
                                    cpr.TimeZone = GetServerTimeZone();
                                }
                            }
                            else
                            {
                                cpr.UseServerTime = true;
                                cpr.TimeZone = GetServerTimeZone();
                            }
                        }
                        else // Not empty...
                            cpr.UseServerTime = false;
                    }

                    bOK = PersistPunchRecords(listCpr);
				}
			}
			catch(Exception e)
			{
                Log(WtLogLevel.eError, e.ToString());
			}

            return bOK;
		}

		// Manually add and persist a new punch...
		public void DoManualPunch(ClockPunchRecord cpr)
		{
			// Persists one punch directly and passes it to PunchDataRules and then WaspTimeRules.
			// The punch date is used as both ends of the range. Unlike DoNewPunch, it does not
			// call UpdateTimecards or SetWeeklyTotals and does not reset approvals.
			try
			{
				ClockPunchRecord[] pcrList = new ClockPunchRecord[1];

				if (cpr.UseServerTime)
				{
					DateTime dtNow = DateTime.Now;
					cpr.PunchDate = dtNow.Year + "/" + dtNow.Month + "/" + dtNow.Day;
					cpr.PunchTime = dtNow.Hour + ":" + dtNow.Minute + ":00";
					cpr.PunchDateTimeTicks = cpr.PunchDateAsDate.Ticks;
					cpr.TimeZone = GetServerTimeZone();
				}

				if (cpr.TimeZone.Length <= 0)
					cpr.TimeZone = GetServerTimeZone();

				lock (m_RuleClassIsRunning)
				{
					pcrList[0] = cpr;

					if (pcrList.Length > 0)
					{
						PersistPunchRecords(pcrList);
						PunchDataRules pdr = new PunchDataRules();
						pdr.ProcessNewPunches(cpr.PunchID, cpr.PunchDateAsDate);

						WaspTimeRules wtr = new WaspTimeRules();
						wtr.ProcessNewPunches(cpr.PunchID, cpr.PunchDateAsDate, cpr.PunchDateAsDate);
					}
				}
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, e.ToString());
			}
		}

		// Process new punches...
		public void ProcessPunches()
		{
			try
			{
				// Any exception from RunTheRules is discarded without logging, so the caller sees
				// the same result as a normal run.
				RunTheRules();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Runs ProcessEmployee and then ProcessPayPeriodTotals for the range. It returns false
		/// only if one of them throws, and in that case only the exception message is logged.
		/// </summary>
		public bool UpdateTimecards(int nEmpKey, DateTime dtFrom, DateTime dtTo, int nTempID)
		{
			try
			{
				WaspTimeRules rules = new WaspTimeRules();
				// This raises the priority of the calling thread, and nothing here sets it back
				// after the method returns.
				Thread.CurrentThread.Priority = System.Threading.ThreadPriority.AboveNormal;
				rules.ProcessEmployee(nEmpKey, dtFrom.Date, dtTo.Date, nTempID, true);
				// Also update the weekly summary...
				rules.ProcessPayPeriodTotals(nEmpKey, nTempID, dtFrom.Date, dtTo.Date);
			}
			catch (Exception e)
			{
				Log(WtLogLevel.eError, "Exception in UpdateTimecards: " + e.Message);
				return false;
			}

			return true;
		}

		// Update weekly totals for the employee without a date range
		public bool SetWeeklyTotals(int nEmpKey)
		{
			// Passes the same fixed date as both bounds to the three-argument overload. What that
			// date means is decided by that overload.
			DateTime dtDummy = new DateTime(1900, 1, 1, 0, 0, 0);
			return SetWeeklyTotals(nEmpKey, dtDummy, dtDummy);
		}
	}
}
