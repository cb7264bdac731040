/*
 * Implements the service's remote and data interface calls for several jobs: rebuilding an
 * employee's weekly and pay-period totals, the 30-day trial clock and license handling, backing up
 * and restoring the SQL Server database, and tracking which employees are logged in from which
 * machine. Licence state lives in registry values ("License7", "License_N" and two date keys), and
 * GetStartupPacket reads those values to fill the packet that clients receive. Logged-in users are
 * kept in the shared m_htLoggedInUsers table, keyed by employee key. UserLoggedIn, UserLoggingOut
 * and UserTouch all lock that table, and UserTouch has to be called regularly or an entry expires
 * after 10 minutes.
 */
using System;
using System.ServiceProcess;
using System.Data;
using Microsoft.Win32;
using Pelmevia.Utility;
using CyvaVik;
using System.Data;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using System.Globalization;
using Logger = Pelmevia.Utility.WaspLogger;
using LogLevel = Pelmevia.Utility.WtLogLevel;
using System.Threading;
using Pelmevia.JobCostingCommon;
using System.Collections;
using System.Collections.Generic;
using Pelmevia.DataAccess;

namespace PelriNex
{
    public partial class PelriNex : System.ServiceProcess.ServiceBase, CyvaVik.CyvaVikRemoteInterface, CyvaVik.CyvaVikDataInterface
    {
        #region CyvaVikDataInterface Members
        /// <summary>
        /// Rebuilds weekly totals for one employee, week by week, inside a single transaction, then
        /// runs pay-period totals after the commit. A bound equal to 1900-01-01 means "not given"
        /// and is looked up from the employee's timecards. Returns false and rolls back if any step
        /// throws.
        /// </summary>
        public bool SetWeeklyTotals(int nEmpKey, DateTime dtTCFirst, DateTime dtTCLast)
        {
            bool bRetVal = true;
            SqlConnection sqlConn = null;
            SqlTransaction sqlTrans = null;
            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTrans = sqlConn.BeginTransaction();
                WaspTimeRules tr = new WaspTimeRules();
                Thread.CurrentThread.Priority = ThreadPriority.AboveNormal;

                // Sentinel for a missing bound; callers pass this value when they want the range
                // taken from the timecards.
                DateTime dtNullDate = new DateTime(1900, 1, 1, 0, 0, 0);
                if (dtTCFirst == dtNullDate)
                {
                    WtSqlSelect sqlTCFirst = new WtSqlSelect();
                    sqlTCFirst.AddFromTable("timecards");
                    sqlTCFirst.AddSelectColumn("top 1 tc_date");
                    sqlTCFirst.AddWhereCriteria("tc_emp", "=", nEmpKey);
                    // Dates at or before 1950 (the sentinel plus 50 years) are ignored, so
                    // placeholder timecard dates don't become the first week.
                    sqlTCFirst.AddWhereCriteria("tc_date", ">", Members.DateTimeToTcDate(dtNullDate.AddYears(50)));
                    sqlTCFirst.SetOrderBy("tc_date");
                    WtSqlResults results = sqlTCFirst.ExecuteSql();
                    dtTCFirst = Members.TcDateToDateTime(results.GetValueAsString("tc_date", 0));
                }
                if (dtTCLast == dtNullDate)
                {
                    WtSqlSelect sqlTCLast = new WtSqlSelect();
                    sqlTCLast.AddFromTable("timecards");
                    sqlTCLast.AddSelectColumn("max(tc_date) as 'tc_date'");
                    sqlTCLast.AddWhereCriteria("tc_emp", "=", nEmpKey);
                    sqlTCLast.AddWhereCriteria("tc_date", ">", Members.DateTimeToTcDate(dtNullDate.AddYears(50)));
                    // Dates more than a year ahead are excluded from the last-date lookup.
                    sqlTCLast.AddWhereCriteria("tc_date", "<", Members.DateTimeToTcDate(DateTime.Now.AddYears(1)));
                    sqlTCLast.SetOrderBy("tc_date");
                    WtSqlResults results = sqlTCLast.ExecuteSql();
                    dtTCLast = Members.TcDateToDateTime(results.GetValueAsString("tc_date", 0));
                }

                // Aligns the range to the start of the week so each pass of the loop covers
                // exactly seven days, and dtTCFirst is moved back too, so pay-period totals use
                // the aligned start.
                DateTime dtStart = Members.GetFirstDayOfThisWeek(dtTCFirst);
                dtTCFirst = dtStart;
                // Extends the end to at least six days after the start so the loop below runs at
                // least once, even if the first and last timecard fall early in the same week.
                if (dtTCLast < dtStart.AddDays(6))
                    dtTCLast = dtStart.AddDays(6);

                // A week is processed only when its seventh day is on or before dtTCLast's date.
                // For example, with dtStart on the first day of a week and dtTCLast nine days
                // later, only the first week runs, because the second week ends on day 13.
                while (dtStart.Date.AddDays(6) <= dtTCLast.Date)
                {
                    // Only create weekly totals if any timecards exist in the week.
                    WtSqlSelect sqlCount = new WtSqlSelect();
                    sqlCount.AddFromTable("timecards");
                    sqlCount.AddSelectColumn("Count(*)");
                    sqlCount.AddWhereCriteria("tc_emp", "=", nEmpKey);
                    sqlCount.AddWhereCriteria("tc_date", ">=", Members.DateTimeToTcDate(dtStart.Date));
                    sqlCount.AddWhereCriteria("tc_date", "<=", Members.DateTimeToTcDate(dtStart.AddDays(6).Date));
                    WtSqlResults rCount = sqlCount.ExecuteSql();
                    // Weeks without timecards are skipped, so no empty weekly-total rows are
                    // written for them.
                    int nCount = rCount.GetValueAsInt(0, 0);
                    if (nCount > 0)
                    {
                        Log(LogLevel.DEBUG, "Creating Weekly Totals for employee: " + nEmpKey.ToString() + " - " + dtStart.ToShortDateString());
                        // Shares this method's connection and transaction, so every week is
                        // committed or rolled back together.
                        tr.WeeklyTotals(nEmpKey, dtStart.Date, sqlConn, sqlTrans, nEmpKey);
                    }
                    dtStart = dtStart.AddDays(7);
                }

                // Pay-period totals run after the commit, so they see the weekly totals just
                // written; they are not part of the rolled-back work if they fail.
                sqlTrans.Commit();
                tr.ProcessPayPeriodTotals(nEmpKey, nEmpKey, dtTCFirst.Date, dtTCLast.Date);
            }
            catch (Exception ex)
            {
                // sqlTrans is null when opening the connection or starting the transaction failed,
                // and there is nothing to roll back then.
                if (sqlTrans != null)
                    sqlTrans.Rollback();
                Log(LogLevel.ERROR, "SetWeeklyTotals Exception: " + ex.Message + " - for EmpKey: " + nEmpKey);
                bRetVal = false;
            }
            finally
            {
                if (sqlConn != null)
                    sqlConn.Close();
            }
            return bRetVal;
        }

        /// <summary>
        /// Builds a 30-character string of random digits and overwrites eight fixed positions with
        /// the date's MMddyyyy characters. DecryptDate reads those positions back, so the two slot
        /// arrays must stay identical and in the same order.
        /// </summary>
        private string EncryptDate(DateTime dt)
        {
            StringBuilder sb = new StringBuilder();

            // Filler digits only hide the date; they are not read back.
            Random r = new Random();
            //thirty random digits
            for (int i = 0; i < 30; i++)
            {
                sb.Append(r.Next(0, 9).ToString());
            }

            //Encrypt in these slots
            int[] anSlot = { 25, 3, 18, 2, 20, 9, 29, 15 };
            string sDate = dt.ToString("MMddyyyy");
            // Character i of the MMddyyyy text goes to position anSlot[i]: the first month digit
            // to 25, the second to 3, and so on.
            for (int i = 0; i < 8; i++)
            {
                sb[anSlot[i]] = sDate[i];
            }

            return sb.ToString();
        }
        /// <summary>
        /// Reverses EncryptDate by reading the eight slots in the same order and parsing them as
        /// MMddyyyy. A string shorter than 30 characters or slots that don't form a valid date
        /// throw, and KeyTimeOut turns that into its -3 error code.
        /// </summary>
        private DateTime DecryptDate(string sVal)
        {
            StringBuilder sb = new StringBuilder();

            //Decrypt
            int[] anSlot = { 25, 3, 18, 2, 20, 9, 29, 15 };
            for (int i = 0; i < 8; i++)
            {
                sb.Append(sVal[anSlot[i]]);
            }

            // Uses a fixed en-US culture so parsing does not depend on the server's regional
            // settings.
            IFormatProvider culture = new System.Globalization.CultureInfo("en-US", true);
            DateTime dt = DateTime.ParseExact(sb.ToString(), "MMddyyyy", culture);
            
            return dt;
        }
        /// <summary>
        /// Returns the trial days left: -1 when the licence key is activated, 0 when the trial is
        /// over or the clock appears to have gone back, -3 on any error, otherwise 30 minus the
        /// days since first use. "Performance Key 1" holds the first-use date and is written only
        /// once; "Performance Key 2" holds the highest date seen so far.
        /// </summary>
        public int KeyTimeOut()
        {
            RegistryKey rkOpenKey = null;
            RegistryKey rkMachines = Registry.ClassesRoot;
            
            // Starting value; each path through the try block replaces it before returning.
            int nRetVal = 30;

            //This is the look ahead number of days
            int nTrial = 30;

            try
            {
                //if license key has been activated then 
                string sKey = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString(REGISTRY_KEY_O, "License7", "");
                // An activated key ends the check before any registry date is created or updated.
                if (Pelmevia.Utility.WtBcKey.bckey_IsKeyActivated((int)Pelmevia.Utility.WtKeyActType.WTS7ACT, System.Text.Encoding.ASCII.GetBytes(sKey)))
                    return -1; //This means that it's always activated

                // The key is opened writable because both date values may be created or refreshed
                // below.
                rkOpenKey = rkMachines.OpenSubKey(@"CLSID\{20652503-1509-4CA5-9344-698B38DA356D}", true);
                if (rkOpenKey == null)
                    rkOpenKey = rkMachines.CreateSubKey(@"CLSID\{20652503-1509-4CA5-9344-698B38DA356D}", RegistryKeyPermissionCheck.ReadWriteSubTree);

                DateTime dtCurrent = DateTime.Now.Date;

                //get day key 1
                string sKeyVal1 = "";
                // On first run both values are missing and are stamped with today, which starts
                // the 30-day count.
                if (rkOpenKey.GetValue("Performance Key 1") != null)
                    sKeyVal1 = (string)rkOpenKey.GetValue("Performance Key 1");
                else
                {
                    sKeyVal1 = EncryptDate(dtCurrent);
                    rkOpenKey.SetValue("Performance Key 1", sKeyVal1);
                }

                //get day key 2
                string sKeyVal2 = "";
                if (rkOpenKey.GetValue("Performance Key 2") != null)
                    sKeyVal2 = (string)rkOpenKey.GetValue("Performance Key 2");
                else
                {
                    sKeyVal2 = EncryptDate(dtCurrent);
                    rkOpenKey.SetValue("Performance Key 2", sKeyVal2);
                }

                // Decrypting can throw on a tampered value, which sends control to the catch and
                // returns -3.
                DateTime dtLastUsed = DecryptDate(sKeyVal1);
                DateTime dtHighestDateUsed = DecryptDate(sKeyVal2);

                TimeSpan ts = dtCurrent - dtHighestDateUsed;
                // A negative span means today is earlier than a date already recorded, so the
                // result is 0 and neither stored date is changed.
                if (ts.Days >= 0)
                {
                    ts = dtCurrent - dtLastUsed;

                    // Worked example: first use 10 days ago gives 30 - 10 = 20 days left; on day
                    // 30 the result is 0; from day 31 on, the span is over 30 and the result stays
                    // 0.
                    if (ts.Days > nTrial)
                        //If there is this much time span then
                        //obviously their time is no good
                        nRetVal = 0;
                    else
                        nRetVal = nTrial - ts.Days;
                    // Raises the high-water date to today so a later clock rollback is detected by
                    // the check above.
                    rkOpenKey.SetValue("Performance Key 2", EncryptDate(dtCurrent));
                }
                else
                    nRetVal = 0; //don't need to do anything b/c we are not changing any values!

            }
            catch (Exception ex)
            {
                Pelmevia.Utility.WaspLogger.Log(LogLevel.ERROR, ex.Message);
                nRetVal = -3; //This is just an error return code
            }
            finally
            {
                if (rkOpenKey != null)
                    rkOpenKey.Close();
            }
            return nRetVal;
        }
        /// <summary>
        /// Accepts the key only if it validates as this key type and its embedded number is the
        /// activation product. It then stores it with dashes and surrounding spaces removed, both
        /// in the registry and in the in-memory LicenseKey. Returns false on any exception.
        /// </summary>
        public bool ProcessActivationRequest(string sKey)
        {
            bool bValid = false;

            try
            {
                byte[] iKeyBytes = System.Text.Encoding.ASCII.GetBytes(Pelmevia.Utility.WaspMembers.LicenseKey.Replace("-", "").Trim());
                byte[] cmpBytes = System.Text.Encoding.ASCII.GetBytes(sKey.Replace("-", "").Trim());

                if (Pelmevia.Utility.WtBcKey.ValidateKey(false, (int)Pelmevia.Utility.WtKeyActType.WTS7ACT, sKey))
                {
                    int nProduct = Pelmevia.Utility.WtBcKey.GetKeyNumber((int)Pelmevia.Utility.WtKeyActType.WTS7ACT, sKey);
                    // A key can be well formed but belong to another product; only the activation
                    // number is stored.
                    if (nProduct == (int)Pelmevia.Utility.WtBcKeyNumbers.WTS7ACTIVATION)
                    {
                        bValid = true;
                        string sKeyToSave = sKey.Replace("-", "").Trim();
                        Pelmevia.Utility.WaspRegistry.SetRegistryValue(REGISTRY_KEY_O, "License7", sKeyToSave);
                        Pelmevia.Utility.WaspMembers.LicenseKey = sKeyToSave;
                    }
                }
            }
            catch (Exception ex)
            {
                Pelmevia.Utility.WaspLogger.Log(LogLevel.ERROR, ex.Message);
                bValid = false;
            }
            return bValid;
        }
        /// <summary>
        /// Fills the packet that clients receive at startup with connection settings, log settings
        /// and licence limits. Licence limits come from the "License7" key first and are then
        /// increased by any "License_N" server licences. Calling it also updates Members.KeyLevel
        /// and runs the trial check.
        /// </summary>
        public object GetStartupPacket()
        {
            CyvaVik.StartupPacket sp = new StartupPacket();
            sp.sDatabaseName = Pelmevia.Utility.WaspMembers.DatabaseName;
            sp.sDatabaseServer = Pelmevia.Utility.WaspMembers.DatabaseServer;
            sp.sDatabaseUser = Pelmevia.Utility.WaspMembers.DatabaseLogin;
            sp.sDatbasePassword = Pelmevia.Utility.WaspMembers.DatabasePassword;
            sp.sIntegrated = Pelmevia.Utility.WaspMembers.Integrated;
            sp.nTimeout = Pelmevia.Utility.WaspMembers.DbTimeout;
            sp.bAnsiWarning = Pelmevia.Utility.WaspMembers.AnsiWarning;
            sp.nKeyLevel = Members.KeyLevel;
            // Any non-empty "Culture" registry value turns demographics off; its content is not
            // otherwise used here.
            string sCulture = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString(REGISTRY_KEY_O, "Culture", "");
            sp.bUseDemographics = true;
            if (sCulture.Length > 0)
                sp.bUseDemographics = false;

            sp.nLogLevel = (int)Pelmevia.Utility.WaspMembers.LogLevel;
            sp.nLogSize = Logger.LogFileSize;
            sp.sServerVersion = VERSION_NUM;

            string sKey = "";
            sp.nAllowedManagers = 0;
            sp.bIsESI = false;
            sp.oLicenceKeys = new System.Collections.ArrayList();
            // Without a main key, the limits stay at their defaults, nPassID is not set and the
            // extra-licence loop below is skipped, because sKey stays empty.
            sKey = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString(REGISTRY_KEY_O, "License7", "");

            if (sKey.Length > 0)
            {
                sp.oLicenceKeys.Add(sKey);
                // nOwnerTrans and nProductID are read here but the limits below are chosen only
                // from the key's flags.
                int nOwnerTrans = Pelmevia.Utility.WtBcKey.GetNumLicensesCode(8, sKey);
                int nProductID = Pelmevia.Utility.WtBcKey.GetKeyNumber(8, sKey);

                // The internet and non-internet branches differ only in the base user counts: 500
                // versus 50 for ESSENTIAL, and 500 versus 100 for ADVANCED. The advanced-tracking
                // flag is tested first, so a key with both it and the non-Windows flag gets
                // ADVANCED.
                if (Pelmevia.Utility.WtBcKey.GetInternet(sKey))
                {
                    //If it is an internet (ESI) knockout license, set appropriate keylevel 
                    sp.bIsESI = true;
                    sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.ESSENTIAL;
                    sp.nAllowedUsers = 500;
                    sp.nAllowedManagers = 1;
                    if (Pelmevia.Utility.WtBcKey.GetAdvancedTrackingFlag(sKey))
                    {
                        sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.ADVANCED;
                        sp.nAllowedManagers = 5;
                        sp.nAllowedUsers = 500;
                    }
                    else if (Pelmevia.Utility.WtBcKey.GetNonWin(sKey))
                    {
                        sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.SMARTCLIENT;
                        sp.nAllowedManagers = 9999999;
                        sp.nAllowedUsers = 9999999;
                    }
                    else if (Pelmevia.Utility.WtBcKey.Wt1776Mode)
                    {
                        sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.LEVEL0;
                        sp.nAllowedUsers = 5;
                        sp.nAllowedManagers = 1;
                    }
                }
                else
                {
                    sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.ESSENTIAL;
                    sp.nAllowedUsers = 50;
                    sp.nAllowedManagers = 1;
                    if (Pelmevia.Utility.WtBcKey.GetAdvancedTrackingFlag(sKey))
                    {
                        sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.ADVANCED;
                        sp.nAllowedManagers = 5;
                        sp.nAllowedUsers = 100;
                    }
                    else if (Pelmevia.Utility.WtBcKey.GetNonWin(sKey))
                    {
                        sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.SMARTCLIENT;
                        sp.nAllowedManagers = 9999999;
                        sp.nAllowedUsers = 9999999;
                    }
                    else if (Pelmevia.Utility.WtBcKey.Wt1776Mode)
                    {
                        sp.nKeyLevel = (int)Pelmevia.Utility.WtKeyLevel.LEVEL0;
                        sp.nAllowedUsers = 5;
                        sp.nAllowedManagers = 1;
                    }
                }

                // Saved globally so the KeyLevel test below and UserLoggedIn see the level of the
                // current key.
                Members.KeyLevel = sp.nKeyLevel;

                // nPassID carries KeyTimeOut's code: -1 activated, 0 expired, -3 error, or days
                // left.
                sp.nPassID = KeyTimeOut();
            }

            sp.nCabinetCount = 1;

            int nCount = 1;
            // Reads "License_1", "License_2" and so on until the first empty value; a gap in the
            // numbering ends the scan.
            if (Members.KeyLevel > 0)
            {
                while (sKey.Length > 0)
                {
                    //Additional licenses
                    sKey = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString(REGISTRY_KEY_O, "License_" + nCount.ToString(), "");
                    if (sKey.Length > 0)
                    {
                        //Determine the key type from its prefix
                        int nType = (int)Pelmevia.Utility.WtKeyActType.WTS4ACT;
                        // Keys with none of the listed prefixes keep the WTS4ACT type, and only
                        // those are counted below.
                        if (sKey.StartsWith("05"))
                            nType = (int)Pelmevia.Utility.WtKeyActType.WT5NETCLIENT;
                        else if (sKey.StartsWith("06"))
                            nType = (int)Pelmevia.Utility.WtKeyActType.WTS5TCACT;
                        else if (sKey.StartsWith("07"))
                            nType = (int)Pelmevia.Utility.WtKeyActType.WTS5LEADACT;
                        else if (sKey.StartsWith("03"))
                            nType = (int)Pelmevia.Utility.WtKeyActType.WTS3ACT;
                        else if (sKey.StartsWith("08"))
                            nType = (int)Pelmevia.Utility.WtKeyActType.WTS7ACT;

                        // Skips a key that is already in the list so it is not counted twice.
                        if (nType == (int)Pelmevia.Utility.WtKeyActType.WTS4ACT && !sp.oLicenceKeys.Contains(sKey))
                        {
                            int nOwnerTrans = Pelmevia.Utility.WtBcKey.GetNumLicensesCode(nType, sKey);
                            int nProductID = Pelmevia.Utility.WtBcKey.GetKeyNumber(nType, sKey);

                            // Only server-licence keys add capacity. Keys with the COMM flag add
                            // to managers, other keys add to users, and an internet key also adds
                            // one cabinet.
                            if (nProductID == (int)Pelmevia.Utility.WtBcKeyNumbers.SERVERLICENSE)
                            {
                                sp.oLicenceKeys.Add(sKey);
                                if (!Pelmevia.Utility.WtBcKey.GetCOMM(sKey))
                                    sp.nAllowedUsers += TranslateNumberLicenseCode(nOwnerTrans, nProductID);
                                else
                                    sp.nAllowedManagers += TranslateNumberLicenseCode(nOwnerTrans, nProductID);

                                if (Pelmevia.Utility.WtBcKey.GetInternet(sKey))
                                    sp.nCabinetCount += 1;
                            }
                        }
                    }
                    nCount += 1;
                }
            }
            return sp;
        }

        public void UpdateServerGlobals()
        {
            Members.PopulateGlobals();
        }

        /// <summary>
        /// Maps a licence-count code to a seat count for the three product families handled here;
        /// any other product or code gives 0. Lead entry has no WTSFIVE case, so that code gives 0
        /// for it, while the thin-client family gives 100.
        /// </summary>
        private int TranslateNumberLicenseCode(int nNumberLicenseCode, int nProductID)
        {
            //This method decodes license tokens
            int nRetVal = 0;
            //Web Time Clock - Thin Clients
            if (nProductID == (int)WtBcKeyNumbers.WTS5TCACT
                || nProductID == (int)WtBcKeyNumbers.WTS7ACTIVATION)
            {
                // Code-to-count table for thin clients and activation keys, for example WTSTWO
                // gives 75 and WTSSIX gives 500.
                switch (nNumberLicenseCode)
                {
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSONE:
                        nRetVal = 50;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSTWO:
                        nRetVal = 75;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSTHREE:
                        nRetVal = 100;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSFOUR:
                        nRetVal = 5;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSFIVE:
                        nRetVal = 100;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSSIX:
                        nRetVal = 500;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSSEVEN:
                        nRetVal = 5;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSEIGHT:
                        nRetVal = 1;
                        break;
                }
            }
            //Web Lead Entry
            if (nProductID == (int)WtBcKeyNumbers.WTS5LEADACT)
            {
                switch (nNumberLicenseCode)
                {
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSONE:
                        nRetVal = 25;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSTWO:
                        nRetVal = 50;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSTHREE:
                        nRetVal = 100;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSFOUR:
                        nRetVal = 5;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSSIX:
                        nRetVal = 500;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSSEVEN:
                        nRetVal = 5;
                        break;
                    case (int)WtNewWtsBcKeyOwnerTransNumbers.WTSEIGHT:
                        nRetVal = 1;
                        break;
                }
            }
            // Both if blocks are independent; a product ID that matches neither leaves 0.
            return nRetVal;
        }

        /// <summary>
        /// Checks only the stored key of the activation type; no key string is passed in.
        /// </summary>
        public int Licensed()
        {
            //return 1 if a valid license key is present, else 0
            int nRetVal = 0;

            if (Pelmevia.Utility.WtBcKey.ValidateKey((int)Pelmevia.Utility.WtKeyActType.WTS7ACT))
            {
                nRetVal = 1;
            }
            return nRetVal;
        }

        /// <summary>
        /// Picks the key type from the two-digit prefix and validates the key as that type.
        /// Prefixes other than 04 to 07 are validated as WTS7ACT.
        /// </summary>
        public bool ValidLicense(string sLicense)
        {
            bool bRetVal = false;

            int nLicenseType = (int)WtKeyActType.WTS7ACT;
            if (sLicense.StartsWith("04"))
                nLicenseType = (int)WtKeyActType.WTS4ACT;
            else if (sLicense.StartsWith("05"))
                nLicenseType = (int)WtKeyActType.WT5NETCLIENT;
            else if (sLicense.StartsWith("06"))
                nLicenseType = (int)WtKeyActType.WTS5TCACT;
            else if (sLicense.StartsWith("07"))
                nLicenseType = (int)WtKeyActType.WTS5LEADACT;

            if (Pelmevia.Utility.WtBcKey.ValidateKey(false, nLicenseType, sLicense))
                bRetVal = true;

            return bRetVal;
        }

        /// <summary>
        /// Lead-entry keys are appended in the first free "License_N" slot; WTS4ACT and WTS5ACT
        /// keys replace "License7". Keys of any other type are not written.
        /// </summary>
        public void WriteLicense(string sLicense)
        {
            bool bAdded = true;
            int nNumToAdd = 1;
            int nKeyType = Pelmevia.Utility.WtBcKey.GetKeyNumber(sLicense, true);
            
            if (nKeyType == (int)WtBcKeyNumbers.WTS5LEADACT)
            {
                //Get Key for server that adds additional Kiosks
                while (bAdded)
                {
                    // Counts up from "License_1" while values exist; for example, with License_1
                    // and License_2 present, the new key goes to License_3.
                    string sKey = "";
                    string sKeyName = "License_" + nNumToAdd.ToString();
                    sKey = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString(REGISTRY_KEY_O, sKeyName, sKey);
                    if (sKey.Length > 0)
                        nNumToAdd += 1;
                    else
                        bAdded = false;
                }

                //Write It to the Registry
                Pelmevia.Utility.WaspRegistry.SetRegistryValue(REGISTRY_KEY_O, "License_" + nNumToAdd.ToString(), sLicense);
            }
            else if (nKeyType == (int)WtBcKeyNumbers.WTS4ACT || nKeyType == (int)WtBcKeyNumbers.WTS5ACT)
            {
                Pelmevia.Utility.WaspRegistry.SetRegistryValue(REGISTRY_KEY_O, "License7", sLicense);
            }
        }
        #endregion

        public System.DateTime GetServerTime()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// Looks up the server's local zone in the zone table and returns that entry's Key.
        /// </summary>
        public string GetServerTimeZone()
        {
            return Pelmevia.Utility.TimeZoneInfo.m_TimeZones[Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey].Key;
        }

        /// <summary>
        /// Runs BackUp on a background worker with a time limit. Returns false if the worker does
        /// not finish, the backup fails or anything throws.
        /// </summary>
        public bool DoBackUp(string strFileName)
        {
            bool bRet = false;
            try
            {
                // Default limit is 5 minutes (5 × 60 × 1000 = 300000 ms); the "Timeout Backup"
                // registry value overrides it.
                int nTimeoutBackup = 5 * 60 * 1000;
                int nTimeout = Pelmevia.Utility.WaspRegistry.GetRegistryValueAsInt(REGISTRY_KEY_O, "Timeout Backup", nTimeoutBackup);
                WtTimeoutBackgroundWorker worker = new WtTimeoutBackgroundWorker();
                worker.ObjectParameter = strFileName;
                worker.Timeout = nTimeout;
                worker.WorkToDo = Worker_Backup;

                // ReturnObject is read only when the worker reports success; otherwise the result
                // stays false.
                if (worker.RunBackgroundTask() == true)
                    bRet = (bool)worker.ReturnObject;
            }
            catch (Exception ex)
            {
                Pelmevia.Utility.WaspLogger.Log(LogLevel.ERROR, ex.Message);
            }
            return bRet;
        }

        /// <summary>
        /// Worker entry point: unboxes the file name and returns BackUp's result boxed as an
        /// object, so DoBackUp can cast it back to bool.
        /// </summary>
        public object Worker_Backup(object o)
        {
            bool bRet = false;
            try
            {
                string strFileName = (string)o;
                bRet = this.BackUp(strFileName);
            }
            catch (Exception ex)
            {
                Pelmevia.Utility.WaspLogger.Log(LogLevel.ERROR, ex.Message);
            }
            return bRet;
        }

        /// <summary>
        /// Backs the configured database up to a file in the backup directory from the globals,
        /// running the statement against master. A WtDbException is logged with the masked
        /// connection string and gives false; other exceptions propagate to the caller.
        /// </summary>
        public bool BackUp(string strFileName)
        {
            bool bRet = true;
            // WITH INIT overwrites any existing backup sets in the target file instead of
            // appending.
            StringBuilder sb = new StringBuilder(@"BACKUP DATABASE [#DBNAME#] TO  DISK = N'#LOCATION#' " + @"WITH  INIT ,  NOUNLOAD ,  NAME = N'Wasptime Backup',  NOSKIP ,  STATS = 10,  NOFORMAT");
            // Doubling "]" keeps the name valid inside the bracketed identifier.
            sb = sb.Replace("#DBNAME#", (Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString("Options", "Database", "") ?? "").Replace("]", "]]"));
            Pelmevia.Generated.WtGlobals wtg = new Pelmevia.Generated.WtGlobals();
            string strDir = "";
            if (wtg.Retrieve())
                strDir = wtg.Databasebackup;
            // Adds the separator so directory and file join correctly, for example "D:\Bk" and
            // "db.bak" become "D:\Bk\db.bak". An empty directory leaves the bare file name.
            if (strDir.Length > 0 && !strDir.EndsWith(@"\"))
                strDir += @"\";
            // Doubling single quotes keeps the path valid inside the N'...' literal.
            sb = sb.Replace("#LOCATION#", (strDir + strFileName).Replace("'", "''"));
            try
            {
                Logger.Log(LogLevel.COMMAND, "Starting database backup: " + sb.ToString());
                // Runs against master because the backup command does not need the target database
                // as its current database.
                WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "master", sb.ToString());
                Logger.Log(LogLevel.COMMAND, "Finished database backup: " + sb.ToString());
            }
            catch (WtDbException wtdbx)
            {
                // The log shows the connection with its password masked, so the error can be
                // diagnosed without exposing it.
                Log(LogLevel.ERROR, wtdbx.ToString());
                this.LogToFile(SpecialServiceFileName.Backup, "Database connection string: " + HidePassword(WtDbConnectionMgr.ConnectionString), true);
                this.LogToFile(SpecialServiceFileName.Backup, "Backup command string: " + sb.ToString());
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Restores the database from a file in the backup directory with REPLACE. It first checks,
        /// over its own connection to master, that no session is using the database. It returns
        /// false if one is, if more than one connection is counted, or if the restore throws.
        /// </summary>
        public bool Restore(string strFileName)
        {
            bool bRet = true;
            object o;
            string s;
            int numFields;
            int i = 0;

            
            Log(LogLevel.DEBUG, "Starting Server Side Restore");
            SqlConnection myConnection1;
            //We've got to choose a database that isn't being interrupted -- 
            //Any database that we event touched would likely be about to
            //undergo a Restore.  Any comparison will be useless.
            //so, we'll be using master.
            Pelmevia.Generated.WtGlobals wtg = new Pelmevia.Generated.WtGlobals();
            // Same directory rule as BackUp, so a file backed up there is found again by name.
            string strDir = "";
            if (wtg.Retrieve())
                strDir = wtg.Databasebackup;
            if (strDir.Length > 0 && !strDir.EndsWith(@"\"))
                strDir += @"\";
            // Builds a separate connection to master from the stored server settings instead of
            // using the pooled database connection.
            string sConnection = "data source=" + Pelmevia.Utility.WaspMembers.ServerName;
            sConnection += ";initial catalog=master;persist security info=False;workstation id=Contoso Systems;packet size=4096;";
            if (Pelmevia.Utility.WaspMembers.Integrated == "YES")
                sConnection += "Integrated Security=SSPI;";
            else
            {
                sConnection += "user id=" + Pelmevia.Utility.WaspMembers.DatabaseLogin;
                sConnection += ";pwd=" + Pelmevia.Utility.WaspMembers.DatabasePassword + ";";
            }
            sConnection += "Connect Timeout=" + Pelmevia.Utility.WaspMembers.DbTimeout.ToString();
            Log(LogLevel.DEBUG, "Restore : Path : " + strDir + strFileName);
            Log(LogLevel.DEBUG, "Restore : Initial Connect : " + HidePassword(sConnection));
            // Releasing idle pooled connections first keeps them from counting as users of the
            // database being restored.
            WtDbConnectionMgr.ReleaseIdleConnections();
            myConnection1 = new SqlConnection(sConnection);
            myConnection1.Open();
            try
            {
                //If other people are connected to the database, we're in trouble.

                string cmdText = "exec master..sp_who";
                // sp_who lists every server session. Any string column that contains the database
                // name stops the restore, and the reader is closed before returning.
                SqlCommand myCommand = new SqlCommand(cmdText, myConnection1);
                SqlDataReader r = myCommand.ExecuteReader();

                while (r.Read())
                {
                    numFields = r.FieldCount;
                    for (i = 0; i < numFields; i++)
                    {
                        o = r.GetValue(i);
                        Console.WriteLine(o.ToString());
                        if (o is string)
                        {
                            s = (string) o;
                            // The match is a substring test on every string field, so any database
                            // whose name contains the configured one also blocks the restore.
                            if (s.IndexOf(Pelmevia.Utility.WaspRegistry.GetRegistryValueAsString("Options", "Database", "")) > -1)
                            {
                                Log(LogLevel.ERROR, "Restore cannot proceed because one or more connections to the database are open.  Please close the application and try again.");
                                r.Close();
                                return false;
                            }
                        }
                    }
                }
                r.Close();
                // A second guard on top of the sp_who scan: more than one counted connection stops
                // the restore.
                if (this.UsersConnected() > 1)
                    return false;
                // Escaping follows BackUp, but the name comes from WaspMembers.Database rather
                // than the registry.
                StringBuilder sb = new StringBuilder(@"RESTORE DATABASE [#DBNAME#] FROM DISK = '#LOCATION#' WITH REPLACE");
                sb = sb.Replace("#DBNAME#", (Pelmevia.Utility.WaspMembers.Database ?? "").Replace("]", "]]"));
                sb = sb.Replace("#LOCATION#", (strDir + strFileName).Replace("'", "''"));
                Log(LogLevel.COMMAND, "Starting database restore: " + sb.ToString());
                WtDbConnectionMgr.ExecuteNonQuery(WtDbConnectionMgr.ConnectionString, "master", sb.ToString());
                Log(LogLevel.COMMAND, "Finished database restore.");
            }
            catch (Exception x)
            {
                Log(LogLevel.ERROR, x.ToString());
                bRet = false;
            }
            finally
            {
                // Runs on the early false returns as well as after errors; only a failed Open
                // before the try escapes without this cleanup.
                myConnection1.Close();
            }
            Log(LogLevel.DEBUG, "Restore : Server Side End ");
            return bRet;
        }
        /// <summary>
        /// Returns the connection string with any password replaced by asterisks. If the string
        /// cannot be parsed it returns an empty string, so the log call still runs rather than
        /// throwing.
        /// </summary>
        private static string HidePassword(string sConnection)
        {
            try
            {
                SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder(sConnection);
                if (csb.Password.Length > 0)
                    csb.Password = "*****";
                return csb.ConnectionString;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Splits "IP,session" text. One part sets only sIP. Two parts set sIP and sSessionID. With
        /// three or more parts sIP is not assigned and keeps the caller's value. sSessionID is
        /// cleared first in every case.
        /// </summary>
        public void ParseMachineName(string sInput, ref string sIP, ref string sSessionID)
        {
            string[] psArray = sInput.Split(',');
            sSessionID = string.Empty;
            switch (psArray.Length)
            {
                case 0:
                    {
                        sIP = sInput;
                        break;
                    }

                case 1:
                    {
                        sIP = psArray[0];
                        break;
                    }

                case 2:
                    {
                        sIP = psArray[0];
                        sSessionID = psArray[1];
                        break;
                    }
            }
        }
        /// <summary>
        /// With bMatchIPOnly, only the text before the first comma is compared, so "ip,1" and
        /// "ip,2" match; otherwise the full strings must be equal.
        /// </summary>
        public bool IsMachineMatch(string sMachine1, string sMachine2, bool bMatchIPOnly)
        {
            bool bRetVal = false;
            if (bMatchIPOnly)
            {
                string sIP01 = string.Empty;
                string sSessionID01 = string.Empty;
                string sIP02 = string.Empty;
                string sSessionID02 = string.Empty;
                ParseMachineName(sMachine1, ref sIP01, ref sSessionID01);
                ParseMachineName(sMachine2, ref sIP02, ref sSessionID02);
                bRetVal = (sIP01 == sIP02);
            }
            else
            {
                bRetVal = (sMachine1 == sMachine2);
            }
            return bRetVal;
        }

        /// <summary>
        /// Records a login and returns 0, or returns a non-zero code and records nothing. 1 means
        /// the employee is already logged in elsewhere or in another session on the same IP. Codes
        /// 2 to 5 are key-level limits for connections without a session ID. 6 means a session
        /// connection at key level 1 or below. All work happens under the table lock.
        /// </summary>
        public int UserLoggedIn(int nEmpKey, string sMachineName)
        {
            int nRetVal = 0;
            lock (m_htLoggedInUsers)
            {
            IDictionaryEnumerator enumerator;
            enumerator = m_htLoggedInUsers.GetEnumerator();

            DateTime dtNow = DateTime.Now;

            // Expired keys are gathered first and removed after the loop, because a Hashtable
            // cannot be changed while it is being enumerated.
            if (m_htLoggedInUsers.Count > 0)
            {
                try
                {
                    List<object> liRemove = new List<object>();

                    //Search for LogIns that have been inactive for more than 10 minutes and remove them.
                    while (enumerator.MoveNext())
                    {
                        LogInFrom lf = (LogInFrom)enumerator.Value;
                        TimeSpan ts = dtNow.Subtract(lf.LogInTime);
                        // Ten minutes since the last login or touch counts as inactive; UserTouch
                        // resets this time.
                        if (ts.TotalMinutes > 10)
                        {
                            Log(LogLevel.DEBUG, "Inactive LogIn Removed From Service Hashtable: " + (enumerator.Key).ToString() + ", " + lf.MachineName);
                            liRemove.Add(enumerator.Key);
                        }
                    }
                    foreach (object o in liRemove)
                    {
                        m_htLoggedInUsers.Remove(o);
                    }
                }
                catch (Exception ex)
                {
                    Log(LogLevel.ERROR, "Exception in UserLoggedIn: " + ex.Message);
                }
            }

            if (m_htLoggedInUsers.Count > 0)
            {
                LogInFrom lfNull = new LogInFrom();
                lfNull.MachineName = "";

                if (m_htLoggedInUsers.Contains(nEmpKey))
                {
                    //if an employee with this ID is already logged in we need to flag it if it is another machine
                    LogInFrom lf = (LogInFrom)m_htLoggedInUsers[nEmpKey];
                    // An entry with an empty machine name does not block a new login.
                    if (lf.MachineName.Length > 0)
                    {
                        // Same IP but different full text means another session on that machine,
                        // which is also refused with code 1.
                        if (IsMachineMatch(lf.MachineName, sMachineName, true))
                        {
                            if (!lf.MachineName.Equals(sMachineName)) /*session differs*/
                            {
                                string sIP = string.Empty;
                                string sNewSessionID = string.Empty;
                                string sCurrentSessionId = string.Empty;
                                ParseMachineName(sMachineName, ref sIP, ref sNewSessionID);  //Get current session ID        
                                ParseMachineName(lf.MachineName, ref sIP, ref sCurrentSessionId); //Get session ID of log in in current list
                                Log(LogLevel.COMMAND, string.Format("Duplicate Session Login Attempted: empKey={0},IP={1},Session1(Current/Active)={2},Session2(Attempted/New)={3}", new object[] { nEmpKey.ToString(), sIP, sCurrentSessionId, sNewSessionID }));
                                nRetVal = 1;
                            }
                        }
                        else
                        {
                            Log(LogLevel.COMMAND, "Duplicate Login Attempted: " + nEmpKey.ToString() + ", " + sMachineName);
                            nRetVal = 1;
                        }
                    }
                }
                else
                {
                    //Search for LogIns Existing but to the same machine name different data.  Remove the old.
                    IDictionaryEnumerator enumerator2;
                    // When this employee is not in the table, the first other entry from the same
                    // machine is dropped, so a machine switching users does not keep a stale
                    // login.
                    enumerator2 = m_htLoggedInUsers.GetEnumerator();
                    List<object> liRemove2 = new List<object>();
                    for (int i = 0; i < m_htLoggedInUsers.Count; i++)
                    {
                        enumerator2.MoveNext();
                        LogInFrom lf = (LogInFrom)m_htLoggedInUsers[enumerator2.Key];
                        if (lf.MachineName == sMachineName)
                        {
                            liRemove2.Add(enumerator2.Key);
                            break;
                        }
                    }
                    foreach (object o in liRemove2)
                    {
                        m_htLoggedInUsers.Remove(o);
                    }
                }
            }

            string sIPx = string.Empty;
            string sSessionIDx = string.Empty;
            // No session ID marks a non-session connection, which the key-level limits below apply
            // to.
            ParseMachineName(sMachineName, ref sIPx, ref sSessionIDx);
            if (string.IsNullOrEmpty(sSessionIDx))
            {
                Members.PopulateGlobals();
                // The counts include entries left after the clean-up above, which may include this
                // employee's own earlier entry. Code 5 is reached only when the first branch
                // fails, for example at key level 2 with logon required and exactly five entries;
                // with four entries the login succeeds.
                if (Members.KeyLevel > 1 && Members.m_Globals.SysLogonReq != 1 && m_htLoggedInUsers.Count > 0)
                {
                    nRetVal = 2;
                }
                else if (Members.KeyLevel == 1 && m_htLoggedInUsers.Count > 0)
                {
                    nRetVal = 3;
                }
                else if (Members.KeyLevel == 0 && m_htLoggedInUsers.Count > 0)
                {
                    nRetVal = 4;
                }
                else if (m_htLoggedInUsers.Count == 5 && Members.KeyLevel == 2)
                {
                    nRetVal = 5;
                }
            }
            else if (Members.KeyLevel <= 1) //If it is a remote client connection we need to know that this is happening
            {
                nRetVal = 6;
            }

            // Re-adding replaces any earlier entry for this employee with the new machine and a
            // fresh time.
            if (nRetVal == 0)
            {
                LogInFrom lf = new LogInFrom();
                lf.LogInTime = DateTime.Now;
                lf.MachineName = sMachineName;
                if (m_htLoggedInUsers.Contains(nEmpKey))
                {
                    m_htLoggedInUsers.Remove(nEmpKey);
                }
                m_htLoggedInUsers.Add(nEmpKey, lf);
                Log(LogLevel.DEBUG, "Logged In: " + nEmpKey.ToString() + ", " + sMachineName);
            }
            }
            return nRetVal;
        }
        /// <summary>
        /// Removes a login under the table lock. An employee key of -1 means the caller knows only
        /// the session part, so the first entry whose machine name ends with "," plus that text is
        /// removed. Otherwise the entry is removed only if its stored machine name matches exactly.
        /// </summary>
        public void UserLoggingOut(int nEmpKey, string sMachineName)
        {
            lock (m_htLoggedInUsers)
            {
            if (nEmpKey == -1)
            {
                //The user changed within the session - resulting changing the ID.  
                IDictionaryEnumerator ide = m_htLoggedInUsers.GetEnumerator();
                while (ide.MoveNext())
                {
                    string sM = ((LogInFrom)ide.Value).MachineName;
                    if (sM.EndsWith("," + sMachineName))
                    {
                        nEmpKey = (int)ide.Key;
                        m_htLoggedInUsers.Remove(nEmpKey);
                        Log(LogLevel.DEBUG, "0 LogOut: " + nEmpKey.ToString() + ", " + sMachineName);
                        break;
                    }
                }
            }
            else
            {
                // A logout from a different machine leaves the other machine's login in place.
                if (m_htLoggedInUsers.ContainsKey(nEmpKey))
                {
                    if (((LogInFrom)m_htLoggedInUsers[nEmpKey]).MachineName == sMachineName)
                    {
                        m_htLoggedInUsers.Remove(nEmpKey);
                        Log(LogLevel.DEBUG, "LogOut: " + nEmpKey.ToString() + ", " + sMachineName);
                    }
                }
            }
            }
        }
        /// <summary>
        /// Refreshes a login's time so the 10-minute expiry in UserLoggedIn does not remove it. A
        /// touch from another machine changes nothing, and an unknown employee is only logged.
        /// </summary>
        public void UserTouch(int nEmpKey, string sMachineName)
        {
            //a ping to the server to say "I'm still alive" - required to keep our
            //user list clean of unused log-ins.
            lock (m_htLoggedInUsers)
            {
            if (m_htLoggedInUsers.ContainsKey(nEmpKey))
            {
                // LogInFrom is a value type, since its fields are set on an unassigned local; the
                // table holds boxed copies, so the entry is removed and re-added rather than
                // edited in place.
                LogInFrom lf;
                lf.LogInTime = DateTime.Now;
                LogInFrom currLF = (LogInFrom)m_htLoggedInUsers[nEmpKey];
                if (currLF.MachineName == sMachineName)
                {
                    lf.MachineName = currLF.MachineName;
                    m_htLoggedInUsers.Remove(nEmpKey);
                    m_htLoggedInUsers.Add(nEmpKey, lf);
                }
            }
            else
            {
                Log(LogLevel.ERROR, "Touch From Unknown User: " + nEmpKey.ToString());
            }
            }
        }
        
        /// <summary>
        /// Server connection count used by Restore, which refuses to run when more than one
        /// connection is counted.
        /// </summary>
        private int UsersConnected()
        {
            return Pelmevia.JobCostingCommon.WtSpWho.GetConnectionCount();
        }
        /// <summary>
        /// Passes through to the shared WaspCrypt routines so clients use the server's scheme;
        /// DeCrypt is the reverse call.
        /// </summary>
        public string EnCrypt(string sPassword)
        {
            return WaspCrypt.Encrypt(sPassword);
        }

        public string DeCrypt(string sEncrypted)
        {
            return WaspCrypt.Decrypt(sEncrypted);
        }

        /// <summary>
        /// Returns the shared "no job" code constant so clients use the same value as the server.
        /// </summary>
        public string GetNoJobCode()
        {
            return PunchDataRules.JobCode_NJ;
        }
    }

}
