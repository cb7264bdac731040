/*
 * Checks a single punch record for discrepancies and writes the result back to its punch_data row.
 * A caller sets CurrentPunch, and PreviousPunch where it is needed, then calls
 * RunPunchRecordThroughDiscrepancyChecks. That method runs the employee and subproject checks in
 * turn and saves any error found inside the caller's connection and transaction. The current error
 * is held in m_err. The punch interval is cached in a static field shared by every instance and is
 * loaded from the globals table on first use.
 */
using System;
using System.Data.SqlClient;

using Pelmevia.DataAccess;

using Pelmevia.Generated;

namespace Pelmevia.JobCostingCommon {
    public class DiscrepancyRule {
        /// <summary>
        /// These numeric values are what gets stored in error_code, and zero means no discrepancy.
        /// </summary>
        public enum DiscrepanciesErrors {
            None = 0,
            Err_Employee_BadgeNotInUse = 1,
            Err_Employee_BadgeInactive = 2,
            Err_Subproject_NotExists = 3,
            Err_Subproject_Inactive = 4,
            Err_Subproject_ofClosedOrArchivedProject = 5,
            Err_PunchReceivedInPunchInterval = 6,
            Err_PunchPairAddsOver24Hours = 7
        }

        // The discrepancy codes under the names the punch-data rules write them to punch_data.error_code
        public enum Errors {
            /// <summary>
            /// Each alias has the same numeric value as a DiscrepanciesErrors member, so values
            /// cast through int match across the two enums; for example, PunchDuplication is 6.
            /// </summary>
            BadgeNotInEmployee = DiscrepanciesErrors.Err_Employee_BadgeNotInUse,
            PunchDuplication = DiscrepanciesErrors.Err_PunchReceivedInPunchInterval,
            GreaterThan24Hours = DiscrepanciesErrors.Err_PunchPairAddsOver24Hours
        }

        /// <summary>
        /// Holds the first discrepancy found in the current run, or None when every check has
        /// passed.
        /// </summary>
        private DiscrepanciesErrors m_err;
        public bool ErrorCondition {
            get {
                return !m_err.Equals(DiscrepanciesErrors.None);
            }
        }

        private WtPunchData m_wtpunch;
        public WtPunchData CurrentPunch {
            get {
                return m_wtpunch;
            }
            set {
                m_wtpunch = value;
            }
        }

        private WtPunchData m_wtprevpunch;
        public WtPunchData PreviousPunch {
            get {
                return m_wtprevpunch;
            }
            set {
                m_wtprevpunch = value;
            }
        }

        /// <summary>
        /// Writes only when a check has set an error, so a clean punch leaves its row untouched.
        /// The keys are reset to punch_key so that the update targets this punch's row alone.
        /// Exceptions are logged and rethrown to the caller.
        /// </summary>
        private void UpdatePunchRecordErrorFlags(SqlConnection sqlConn, SqlTransaction sqlTran) {
            try {
                WtPunchData wtpunchdata = CurrentPunch;
                if (!m_err.Equals(DiscrepanciesErrors.None)) {
                    wtpunchdata.ClearKeys();
                    wtpunchdata.AddKeyField("punch_key");
                    wtpunchdata.HasError = 1;
                    wtpunchdata.ErrorCode = (int)m_err;
                    wtpunchdata.Update(sqlConn, sqlTran);
                }
            }
            catch (Exception ex) {
                PunchDataRules.HandleException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Writes the given flag and code unconditionally, so it can also clear an earlier error;
        /// for example, nHasError 0 with nError 0 does this.
        /// </summary>
        public static void UpdatePunchRecordErrorFlag(WtPunchData punchRec, int nHasError, int nError, SqlConnection sqlConn, SqlTransaction sqlTran) {
            try {
                punchRec.ClearKeys();
                punchRec.AddKeyField("punch_key");
                punchRec.HasError = nHasError;
                punchRec.ErrorCode = nError;

                punchRec.Update(sqlConn, sqlTran);
            }
            catch (Exception ex) {
                PunchDataRules.HandleException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Looks up the employee by badge among rows with record_status 1. No match sets code 1,
        /// and a match whose Status is not "A" sets code 2. Exceptions are logged and swallowed,
        /// which leaves m_err unchanged.
        /// </summary>
        private void CheckEmployee() {
            try {
                WtPunchData punchdata = CurrentPunch;
                WtEmployee wtemployee = new WtEmployee();
                wtemployee.ClearKeys();
                wtemployee.AddKeyField("badge_no");
                wtemployee.BadgeNo = punchdata.BadgeNo;
                wtemployee.AddKeyField("record_status");
                wtemployee.RecordStatus = 1;
                if (!wtemployee.Retrieve()) {
                    m_err = DiscrepanciesErrors.Err_Employee_BadgeNotInUse; 
                    return;
                }
                else {
                    if (!wtemployee.Status.Equals("A")) {
                        m_err = DiscrepanciesErrors.Err_Employee_BadgeInactive;
                        return;
                    }
                }
            }
            catch (Exception ex) {
                PunchDataRules.HandleException(ex);
            }
        }

        private void CheckSubproject() {
            try {
                WtPunchData punchdata = CurrentPunch;
                // Job codes recognised by IsJobCodeString_NC, and the NJ code, are not checked
                // against subprojects.
                if (PunchDataRules.IsJobCodeString_NC(punchdata.JobCode))
                    return;

                if (punchdata.JobCode.Equals(PunchDataRules.JobCode_NJ))
                    return;

                WtvSubprojects wvsubprojects = new WtvSubprojects();

                wvsubprojects.ClearKeys();
                wvsubprojects.AddKeyField("job_number");
                wvsubprojects.JobNumber = punchdata.JobCode;

                if (!wvsubprojects.Retrieve()) {
                    m_err = DiscrepanciesErrors.Err_Subproject_NotExists;
                    return;
                }
                else {  
                    if (wvsubprojects.SubprojectStatusId == 2) {// 2 is inactive status
                        m_err = DiscrepanciesErrors.Err_Subproject_Inactive;
                        return;
                    }
                    else {  // check project status
                        WtProjects project = new WtProjects();
                        project.ClearKeys();
                        project.AddKeyField("project_id");
                        project.ProjectId = Convert.ToInt32(wvsubprojects.ProjectId);

                        // If the parent project is not found, no error is set and the punch passes
                        // this check.
                        if (project.Retrieve()) {
                            if (project.ProjectStatusId == 3 || project.ProjectStatusId == 4) {// 3 is closed, 4 is archived 
                                m_err = DiscrepanciesErrors.Err_Subproject_ofClosedOrArchivedProject;
                                return;
                            }
                        }  
                    }
                }
            }
            catch (Exception ex) {
                PunchDataRules.HandleException(ex); 
            }
        }

        private static TimeSpan m_dtCurrentTimeSpan = new TimeSpan(0);
        public static TimeSpan CurrentTimeSpan {
            get {    
                return m_dtCurrentTimeSpan;
            }
            set {
                m_dtCurrentTimeSpan = value;
            }
        }

        /// <summary>
        /// Reads the first globals row and caches SysPunchInterval as a number of minutes; for
        /// example, a value of 5 gives a 00:05:00 span. An empty globals table makes the index
        /// throw, and that exception is logged and rethrown.
        /// </summary>
        public static void db_GetPunchInterval() {
            try {
                WtGlobals wtGlobals = new WtGlobals();
                WtGlobals[] wtglobals = wtGlobals.RetrieveArray();
                WtGlobals wtglobal = wtglobals[0];
                CurrentTimeSpan = new TimeSpan(0, wtglobal.SysPunchInterval, 0);
            }
            catch (Exception ex) {
                PunchDataRules.HandleException(ex);
                throw ex;
            }
        }

        public static TimeSpan GetPunchInterval() {
            // Zero ticks marks the cache as not yet loaded. Because of this, a configured interval
            // of 0 causes a database read on every call.
            if (CurrentTimeSpan.Ticks == 0) {
                db_GetPunchInterval();
            }

            return CurrentTimeSpan;
        }
        // Flags a punch received less than the punch interval after the previous punch
        private void CheckDuplicatePunch() {
            try {
                // When there is no previous punch, there is nothing to compare. Example: with a
                // 5-minute interval, punches 3 minutes apart give 00:03:00, which is less than
                // 00:05:00, so code 6 is set.
                if (PreviousPunch != null) {
                    TimeSpan ts = CurrentPunch.PunchTimestamp - PreviousPunch.PunchTimestamp;

                    if (ts < GetPunchInterval()) {
                        m_err = DiscrepanciesErrors.Err_PunchReceivedInPunchInterval;
                        return;
                    }
                }
            }
            catch (Exception ex) {
                PunchDataRules.HandleException(ex);
            }
        }

        public bool RunPunchRecordThroughDiscrepancyChecks(SqlConnection sqlConn, SqlTransaction sqlTran) {
            // CurrentPunch must be set before this call. Clearing m_err here stops a result from
            // an earlier run on this instance from carrying over.
            m_err = DiscrepanciesErrors.None;

            // Each check runs only while no error is set, so the first failure in this order is
            // the one recorded.
            if (!ErrorCondition) {
                CheckEmployee();
            }

            if (!ErrorCondition) {
                CheckSubproject();
            }

            
            UpdatePunchRecordErrorFlags(sqlConn, sqlTran);

            // Returns true when a discrepancy was found and written to the row.
            return ErrorCondition;
        }

    }
}
