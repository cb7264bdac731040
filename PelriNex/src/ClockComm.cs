/*
 * Runs clock requests on a worker thread. Run polls ReqInQue under its lock and hands each request
 * to DoRequest, which calls the handler matching its TranxType. Run then puts the same object on
 * OutQue under that queue's lock. m_TranxType holds the type in progress and goes back to NoAction
 * between requests. A handler's results travel back only through the request's out* fields.
 */
using System;
using System.Threading;

using Pelmevia.Clocks;
using Pelmevia.Utility;

namespace PelriNex
{
	public partial class PelriNex
	{
		public partial class ClockComm
		{
			/// <summary>
			/// The clock worker ("ClockCom...Run"): takes the requests from ReqInQue in the order they
			/// came, runs the handler of each one's type, and puts it on OutQue for its caller. Requests
			/// wait until the service has marked clock communication running (m_bRunning).
			/// </summary>
			public void Run()
			{
				PelriNex.Log(WtLogLevel.Comm, "Inside ClockComm Run Method " + Thread.CurrentThread.Name);
				// A background thread does not keep the process alive on shutdown, which matters
				// because the loop below never exits.
				Thread.CurrentThread.IsBackground = true;

				while (true)
				{
					ClockCommRequest request = null;

					// While clock communication is not running, queued requests stay on ReqInQue
					// and are not dropped.
					if (m_bRunning)
					{
						lock (ReqInQue)
						{
							if (ReqInQue.Count > 0)
							{
								request = (ClockCommRequest)ReqInQue[0];
								// Reading index 0 and removing it within the same lock keeps
								// first-in order and the take atomic against others locking
								// ReqInQue.
								ReqInQue.RemoveAt(0);
							}
						}
					}

					if (request == null)
					{
						// With nothing to run, the loop polls again after a quarter of a second.
						Thread.Sleep(250);
						continue;
					}

					m_TranxType = request.inCommType;
					try
					{
						DoRequest(request);
					}
					catch (Exception exc)
					{
						// The failed request still goes to OutQue below, with its out* fields as
						// far as the handler had set them, so it still reaches its caller.
						PelriNex.Log(WtLogLevel.Error, exc.ToString());
					}
					m_TranxType = TranxType.NoAction;

					lock (OutQue)
					{
						OutQue.Add(request);
					}
				}
			}

			private void DoRequest(ClockCommRequest proc)
			{
				// A type with no case, NoAction included, does nothing, and the request goes back
				// with its default outputs.
				switch (proc.inCommType)
				{
					case TranxType.GetClockTime:
						GetClockTime(proc);
						break;
					case TranxType.SyncClockTime:
						SyncClockTime(proc);
						break;
					case TranxType.GetPunches:
						GetPunchesFromClock(proc);
						break;
					case TranxType.DeletePunches:
						DeletePunchesFromClock(proc);
						break;
					case TranxType.SetIPAddress:
						SetIpAddress(proc);
						break;
					case TranxType.SetTimeFormat:
						SetTimeFormat(proc);
						break;
					case TranxType.DetermineClockType:
						DetermineClockType(proc);
						break;
					case TranxType.GetUserList:
						GetUserList(proc);
						break;
					case TranxType.TransferFingerPrints:
						TransferFingerPrints(proc);
						break;
					case TranxType.IsPropertySupported:
						IsPropertySupported(proc);
						break;
					case TranxType.SearchForClocks:
						SearchForClocks(proc);
						break;
					case TranxType.SaveFingerPrints:
						SaveFingerPrints(proc);
						break;
					case TranxType.RestoreFingerPrints:
						RestoreFingerPrints(proc);
						break;
					case TranxType.ResetClockToDefault:
						ResetClockToDefault(proc);
						break;
					case TranxType.StartRealtimePunchCollection:
						StartRealtimePunchCollection(proc);
						break;
					case TranxType.UpdateFPalgorithm:
						CheckUpdateFPAlgAction(proc);
						break;
					case TranxType.ClearSuperlog:
						ClearSuperLog(proc);
						break;
					case TranxType.rebootClock:
						rebootClock(proc);
						break;
					case TranxType.setAMPM:
						setAmPmService(proc);
						break;
				}
			}

			/// <summary>
			/// Clears the clock's punch memory (DeletePunchesFromClock(string,int,int)).
			/// </summary>
			private void DeletePunchesFromClock(ClockCommRequest proc)
			{
				try
				{
					// A new manager is made for each request, and its clock type is set before the
					// call that uses it.
					WtClockMgr m_ClockMgr = new WtClockMgr();
					m_ClockMgr.WaspClockType = proc.inSourceClock.ClockType;
					proc.outDeletePunchesFromClock =
						m_ClockMgr.DeletePunchesFromClock(proc.inSourceClock.IpAddress, proc.inSourceClock.Port);
				}
				catch (Exception exc)
				{
					// On failure outDeletePunchesFromClock keeps its false default.
					PelriNex.Log(WtLogLevel.Error, exc.ToString());
				}
			}
		}
	}
}
