/*
 * Runs one delegate on a thread-pool thread and blocks the caller until it finishes or the timeout
 * runs out. RunBackgroundTask queues _internalDoWork with a new event and a one-element failure
 * flag, then waits on that event. The worker stores the delegate's result in ReturnObject, sets
 * the flag if it throws, and signals the event in every case. WorkToDo, ObjectParameter and
 * Timeout are read when RunBackgroundTask runs, so they are set before the call.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Pelmevia.Utility;

namespace PelriNex
{
   public enum TranxType
    {
        NoAction=1,
        GetClockTime = 2,
        SyncClockTime = 3,
        GetPunches = 4,
        DeletePunches = 5,
        SetIPAddress = 6,
        SetTimeFormat = 7,
        DetermineClockType = 8,
        GetUserList = 9,
        TransferFingerPrints = 10,
        IsPropertySupported = 11,
        SearchForClocks = 12,
        SaveFingerPrints = 13,
        RestoreFingerPrints = 14,
        ResetClockToDefault = 15,
        StartRealtimePunchCollection = 16,
        UpdateFPalgorithm = 17,
        ClearSuperlog = 18,
        rebootClock = 19,
        setAMPM = 20
    }

    public class WtTimeoutBackgroundWorker
    {
        WtTimeoutBackgroundWorker_Delegate m_wtTimeoutBackgroundWorkerDelegate;
        AutoResetEvent _eventWaitHandle = new AutoResetEvent(false);
        /// <summary>
        /// -1 is the infinite wait value for WaitOne, so by default the caller waits for as long as
        /// the task takes.
        /// </summary>
        int m_Timeout = -1;
        object m_DataObject;
        object m_ReturnObject;

        public WtTimeoutBackgroundWorker_Delegate WorkToDo
        {
            get { return m_wtTimeoutBackgroundWorkerDelegate; }           
            set { m_wtTimeoutBackgroundWorkerDelegate= value; }
        }
        public int Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }

        public object ObjectParameter
        {
            get { return m_DataObject; }
            set { m_DataObject=value; }
        }

        public object ReturnObject
        {
            get { return m_ReturnObject; }
        }

        void _internalDoWork(object objectState, AutoResetEvent doneEvent, bool[] failed)
        {
            try
            {
                if (WorkToDo != null)
                {
                    m_ReturnObject = WorkToDo(objectState);
                }
               
            }

            catch (Exception ex)
            {
                // The flag array is shared with the caller through the lambda, which is how a
                // thrown exception reaches RunBackgroundTask.
                failed[0] = true;
                WaspLogger.Log(WtLogLevel.WERROR, ex.Message);
            }

            finally
            {
                // Signalling in finally lets a throwing delegate end the wait at once instead of
                // running out the timeout.
                doneEvent.Set();
            }
        }

        public bool RunBackgroundTask()
        {
            bool bRet = false;
            try
            {
                if (WorkToDo != null)
                {
                    // Queue the task.
                    WaspLogger.Log(WtLogLevel.WMINIMUM, "Starting background task");
                    // Each run gets its own event and flag, so a worker left over from a timed-out
                    // run signals its own event and not one a later run waits on.
                    AutoResetEvent runEvent = new AutoResetEvent(false);
                    bool[] runFailed = new bool[1];
                    _eventWaitHandle = runEvent;
                    
                    ThreadPool.QueueUserWorkItem(state => _internalDoWork(state, runEvent, runFailed), ObjectParameter);

                    // if specified timeout==-1 then it means wait for as long as needed

                    bRet = runEvent.WaitOne(Timeout, false);
                    // A signal with the flag set means the delegate threw: with Timeout 5000 and a
                    // throw after 2 s, WaitOne returns true, the flag is true, and the result
                    // becomes false.
                    if (bRet && runFailed[0])
                    {
                        bRet = false;
                        WaspLogger.Log(WtLogLevel.WMINIMUM, "Background task failed");
                    }
                    else if (bRet)
                        WaspLogger.Log(WtLogLevel.WMINIMUM, "Background task completed");
                    else
                        WaspLogger.Log(WtLogLevel.WMINIMUM, "!!!Background task timeout!!!");
                }
            }
            catch (Exception ex)
            {

                WaspLogger.Log(WtLogLevel.WERROR, ex.Message);
            }

            // False if WorkToDo is null, on timeout, on failure, or if queuing throws.
            return bRet;

        }

    }
}
