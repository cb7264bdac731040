using System;
using System.Collections;

using CyvaVik;

namespace PelriNex
{
	/// <summary>
	/// One request to the clock worker (ClockComm): the caller fills the in* fields and queues it
	/// on ReqInQue; the worker runs it, writes the out* fields into the same object and moves it to
	/// OutQue, where ProcDone finds it by type, clock, machine name and submit time.
	/// </summary>
	public class ClockCommRequest
	{
		public TranxType inCommType = TranxType.NoAction;
		public ClockInfo inSourceClock = null;
		public ClockInfo inDestClock = null;
		public string inMachineName = null;
		public long inSubmitTime = 0;
		public DateTime inNewDateTime = DateTime.MinValue;
		public string inNewIPAddress = null;
		public string inIpAddress = null;
		public string inClockTimeZone = null;
		public string inFPalgVersion = null;
		public int inNewTimeFormat = 0;
		public int inClockId = 0;
		public int inPropertySupported = 0;
		public ArrayList inUserList = null;
		public bool inIs24HR = false;

		public DateTime outClockTime = DateTime.MinValue;
		public int outSyncClockTime = 0;
		public int outSetIpAddress = 0;
		public int outSetTimeFormat = 0;
		public int outDetermineClockType = 0;
		public int outGetPunchesFromClock = 0;
		public int outTransferFingerPrints = 0;
		public bool outDeletePunchesFromClock = false;
		public bool outSaveFingerPrints = false;
		public bool outRestoreFingerPrints = false;
		public bool outPropertySupported = false;
		public bool outStartRealtimePunchCollection = false;
		public bool outFPalgVersion = false;
		public bool outRebootSuccess = false;
		public bool outClearSuperLog = false;
		public bool outIs24HR = false;
		public ClockPunchRecord[] outClockPunchRecord = null;
		public ArrayList outGetUserList = null;
		public ArrayList outClockList = null;
	}
}
