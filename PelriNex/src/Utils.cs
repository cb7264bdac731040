using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Configuration.Install;
using System.ServiceProcess;
using System.Linq;
using System.Threading;

using System.Net.NetworkInformation;
using Pelmevia.Utility;

namespace PelriNex
{
    public delegate object WtTimeoutBackgroundWorker_Delegate(object objState);
    /// <summary>
    /// Wasp TimeServer background thread manager
    /// </summary>
    public class WtThreadPool
    {
        Thread m_pThreadMonitor = null;

        Dictionary<Thread, ThreadStart> m_ThreadCollection = null;

        private void LogMsg(string msg)
        {
            WaspLogger.Log(WtLogLevel.WMINIMUM, msg);
        }

        /// <summary>
        /// Checks if a thread is running by inspecting the thread names available from the dictionary
        /// Thrads names are important and should be processed in a unique way.
        /// Note that the thread is not inspected for execution state.
        /// </summary>
        /// <param name="sThreadName"></param>
        /// <returns>bool</returns>
        public bool HasThread(string sThreadName)
        {
            bool bRet = false;
            try
            {
                // Lookup is by name, so the first thread found with a matching name wins and a
                // dead thread still counts as present. Threads started without a name never match.
                lock (m_ThreadCollection)
                {
                Dictionary<Thread, ThreadStart>.Enumerator it = m_ThreadCollection.GetEnumerator();
                while (it.MoveNext())
                {
                    Thread myth = it.Current.Key;
                    // A thread's Name is null until assigned, so the null check keeps unnamed
                    // threads from throwing.
                    if (myth.Name != null && myth.Name.Equals(sThreadName))
                    {
                        bRet = true;
                        break;
                    }
                }
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.WERROR, "Exception in HasThread " + ex.Message);
            }
            return bRet;
        }

        /// <summary>
        /// One minute between supervisor passes. A value of zero or less turns the check off, but
        /// the loop still sleeps for it.
        /// </summary>
        int m_PoolingInterval = 60*1000; // Milliseconds

        public WtThreadPool()
        {
            Init();
        }

        void Init()
        {
            try
            {
                if (m_pThreadMonitor == null)
                {
                    // The null check means a second Init would reuse the same monitor thread, and
                    // calling Start on it again throws into the catch below.
                    m_pThreadMonitor = new Thread(new ThreadStart(SuperviseThreads));
                    m_pThreadMonitor.IsBackground = true;
                }
                // A dictionary of ThreadStart and Thread running that thread
                // Since a thread is a collection of delegate functions we can use any of them to find the Thread running it
                m_ThreadCollection = new Dictionary<Thread, ThreadStart>();
                // The dictionary is created before the monitor starts, so the first supervisor
                // pass never sees it as null.
                m_pThreadMonitor.Start();
            }
            catch (Exception ex)
            {
                LogMsg("Couldn't start SUPERVISOR thread: " + ex.Message);
            }
        }

        public int PoolingInterval
        {
            get { return m_PoolingInterval; }
            set { m_PoolingInterval = value; }
        }

        /// <summary>
        /// Make sure our threads are alive and running all the time
        /// </summary>
        private void SuperviseThreads()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        // Skipping on a non-positive interval has a cost. Sleep(0) yields and
                        // loops at once, while a negative value other than -1 throws out of the
                        // outer try, which ends the supervisor for good.
                        if (m_pThreadMonitor != null
                            && m_ThreadCollection != null
                            && m_PoolingInterval > 0)
                        {
                            lock (m_ThreadCollection)
                            {
                            //Set my thread monitor priority to low
                            // The Supervisor is not a mission critical thread and should be out of the way of time crunching
                            Thread.CurrentThread.Priority = ThreadPriority.Lowest;
                            // Only the supervisor walks the dictionary here, but StartNewThread
                            // adds to it from other threads, so both hold a lock on the
                            // dictionary while using it.
                            Dictionary<Thread, ThreadStart>.Enumerator it = m_ThreadCollection.GetEnumerator();
                            List<Thread> lthrdlist = new List<Thread>();
                            while (it.MoveNext())
                            {
                                KeyValuePair<Thread, ThreadStart> pair = it.Current;
                                Thread thrd = pair.Key;

                                ThreadStart threadFn = pair.Value;

                                //Double-check thread instances and managage these - thread MUST BE DEAD to recreate
                                if (!thrd.IsAlive)
                                {
                                    //Add to the list of dead threads waiting for retry
                                    lthrdlist.Add(thrd);
                                }
                                // take it low and wait
                                Thread.Sleep(0);
                            }
                            // Must separate the deletion of dictionary entries from the processing above
                            // otherwise we will be destorying the enumreator and causing dangling pointers.
                            foreach (Thread thrd in lthrdlist)
                            {
                                // Let's restart this thread.
                                LogMsg("SUPERVISOR : Thread was DEAD. Restarting... " + (thrd.Name != null ? thrd.Name : ""));

                                // The ThreadStart is read again by key because the dead thread is
                                // still the key at this point. Removing it first would lose the
                                // delegate.
                                ThreadStart threadFn = m_ThreadCollection[thrd];

                                // remove the current dictionary pair instance and readd the thread with another thread handle.
                                m_ThreadCollection.Remove(thrd);

                                // A finished Thread can't be started again, so a new Thread object
                                // runs the same delegate and takes the old thread's place as the
                                // key.
                                Thread newthrd = new Thread(new ThreadStart(threadFn));
                                // The name is copied so HasThread keeps finding the thread after a
                                // restart.
                                newthrd.Name = thrd.Name; //Rtrieve this old thread name
                                //Then add the new thread
                                m_ThreadCollection.Add(newthrd, threadFn);
                                //Start the new thread
                                newthrd.Start();
                            }
                            }

                        }

                    }
                    catch (Exception ex) { LogMsg("Error in superviser thread. " + ex.Message); };
                    //Go to sleep now.
                    Thread.Sleep(m_PoolingInterval);
                }
            }
            catch (Exception e)
            {
                LogMsg("Error in superviser thread. " + e.Message);
            }
        }
        /// <summary>
        /// Starts a new thread and adds it to the futire monitoring
        /// </summary>
        public void StartNewThread(string sThreadName, ThreadStart threadFn)
        {
            try
            {
                Thread thrd = new Thread(threadFn);
                // Name can be set only once on a Thread, so an empty name leaves the thread
                // unnamed rather than fixing it as "".
                if (sThreadName != String.Empty)
                {
                    thrd.Name = sThreadName;
                }
                // Registering before Start means a thread that ends at once is still seen as dead
                // and restarted on the next pass.
                lock (m_ThreadCollection)
                {
                    m_ThreadCollection.Add(thrd, threadFn);
                    thrd.Start();
                }
            }
            catch (Exception ex)
            {
                LogMsg("Couldn't start new thread. " + ex.Message);
            }
        }

        /// <summary>
        /// Starts a new thread and addes it to the futire monitoring
        /// </summary>
        /// 
        public void StartNewThread(ThreadStart threadFn)
        {
            try
            {
                StartNewThread(String.Empty, threadFn);
            }
            catch (Exception ex)
            {
                LogMsg("Couldn't start new thread. " + ex.Message);
            }
        }
    }

    /// <summary>
    /// RunInstaller(true) lets installutil find this class and register the service.
    /// </summary>
    [System.ComponentModel.RunInstaller(true)]
    public class MyInstaller : Installer
    {
        public MyInstaller()
        {
            // Instantiate installers for process and service.
            //
            ServiceProcessInstaller serviceProcessInstaller =
               new ServiceProcessInstaller();
            ServiceInstaller serviceInstaller = new ServiceInstaller();

            // The services run under the system account.
            //
            serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

            // The services are started automatically.
            //
            serviceInstaller.DisplayName = "MeltaVia";
            serviceInstaller.ServiceName = "MeltaVia";
            // Automatic start brings the service up at boot without a logon.
            serviceInstaller.StartType = ServiceStartMode.Automatic;

            // Add installers to collection. Order is not important.
            //
            Installers.Add(serviceProcessInstaller);
            Installers.Add(serviceInstaller);
        }
    }
}
