/*
 * Rebuilds the employee_work_link table, which pairs each active employee with every active
 * employee below them in the manager_key chain, not only direct reports. WhoWorksFor walks the
 * hierarchy downward from one employee through GetRepKeys and the recursive SubWorkingGroup,
 * sharing one visited list and reporting false when the walk comes back to an employee already
 * seen. GenerateWorkPairsTable runs that walk for every active employee and inserts the pairs
 * inside a caller-supplied transaction, stopping at the first loop.
 * GenerateAndFixEmployeeWorkPairsTable owns its own connection and transaction, clears manager_key
 * on employees whose walk loops, then regenerates the pairs and commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor.Rules
{
    public class EmployeeWorkLinkRules
    {
        /// <summary>
        /// Depth cap for SubWorkingGroup, counted along each path from the starting employee;
        /// branches deeper than this are left out of the result without causing a false return.
        /// </summary>
        public static int propMaxDepthLevelsearchRecursion = 1000;
        /// <summary>
        /// Returns the emp_key of active employees (status A, record_status 1) whose manager_key is
        /// nEmpKey, so the walk never passes through inactive employees: an active employee under
        /// an inactive manager is not found below that manager's own manager.
        /// </summary>
        private static List<int> GetRepKeys(SqlConnection sqlConn,
                                            SqlTransaction sqlTran,
                                            int nEmpKey)
        {
            List<int> a_Int_ListOfRepKeys = new List<int>();

            WtSqlCmd a_WtSqlCmd_GetRepKeys = new WtSqlCmd();

            a_WtSqlCmd_GetRepKeys.AddTable("employee");
            a_WtSqlCmd_GetRepKeys.AddSelectColumn("emp_key");
            a_WtSqlCmd_GetRepKeys.AddWhereCriteria("manager_key", "=", nEmpKey);
            a_WtSqlCmd_GetRepKeys.AddWhereCriteria("status", "=", "A");
            a_WtSqlCmd_GetRepKeys.AddWhereCriteria("record_status", "=", 1);

            WtSqlResults a_WtSqlResults_ReportKeys = (WtSqlResults)a_WtSqlCmd_GetRepKeys.ExecuteSql(sqlConn, sqlTran);
            for (int i = 0; i < a_WtSqlResults_ReportKeys.GetRowCount(); i++)
            {
                a_Int_ListOfRepKeys.Add(a_WtSqlResults_ReportKeys.GetValueAsInt("emp_key", i));
            }

            return a_Int_ListOfRepKeys;
        }

        /// <summary>
        /// Returns emp_key for every active employee; both generators iterate this list, and it
        /// also sets the progress maximum.
        /// </summary>
        private static List<int> GetEmpKeys(SqlConnection sqlConn,
                                            SqlTransaction sqlTran)
        {
            List<int> a_Int_ListOfEmpKeys = new List<int>();

            WtSqlCmd a_WtSqlCmd_GetEmpKeys = new WtSqlCmd();

            a_WtSqlCmd_GetEmpKeys.AddTable("employee");
            a_WtSqlCmd_GetEmpKeys.AddSelectColumn("emp_key");
            a_WtSqlCmd_GetEmpKeys.AddWhereCriteria("status", "=", "A");
            a_WtSqlCmd_GetEmpKeys.AddWhereCriteria("record_status", "=", 1);

            WtSqlResults a_WtSqlResults_EmpKeys = (WtSqlResults)a_WtSqlCmd_GetEmpKeys.ExecuteSql(sqlConn, sqlTran);
            for (int i = 0; i < a_WtSqlResults_EmpKeys.GetRowCount(); i++)
            {
                a_Int_ListOfEmpKeys.Add(a_WtSqlResults_EmpKeys.GetValueAsInt("emp_key", i));
            }

            return a_Int_ListOfEmpKeys;
        }

        /// <summary>
        /// Depth-first step that adds nEmpKey to the shared visited list, then recurses into its
        /// direct reports. It returns false when nEmpKey is already listed or the root has been
        /// added, meaning manager_key links lead back. Example: employee 1 with manager_key 1 gives
        /// report 1, which is added, then found again as its own report and rejected.
        /// </summary>
        private static bool SubWorkingGroup(SqlConnection sqlConn, SqlTransaction sqlTran,
                                            int rootKey, int nEmpKey, ref int nDepthRecursion,
                                            int nMaxDepthOfRecursion,
                                            ref List<int> lstEmployees)
        {
            bool bVal = true;

            // At the depth cap the node is skipped and true is returned, so the caller carries on
            // with its other reports.
            if (nDepthRecursion < nMaxDepthOfRecursion)
            {
                nDepthRecursion++;

                if (!lstEmployees.Contains(nEmpKey) && !lstEmployees.Contains(rootKey))
                {
                    lstEmployees.Add(nEmpKey);
                    List<int> lstRepKeys = GetRepKeys(sqlConn, sqlTran, nEmpKey);

                    int nDepth;
                    foreach (int key in lstRepKeys)
                    {
						// Each child starts from this node's depth rather than from whatever a
						// sibling's subtree reached, so the counter measures path length from the
						// root.
						nDepth = nDepthRecursion;
                        if (!SubWorkingGroup(sqlConn, sqlTran, rootKey, key, ref nDepth,
                                    nMaxDepthOfRecursion,ref lstEmployees ))
                        {
                            bVal = false;
                            break;
                        }
                    }
                }
                else
                {
                    bVal = false;
                }
            }

            return bVal;
        }

        /// <summary>
        /// Clears listOfEmpReports, then fills it with all employees below nEmpKey, each top-level
        /// report starting at depth 0 and all branches sharing the list. nEmpKey itself only
        /// appears if the walk loops back to it, in which case false is returned. Example: with 2
        /// and 3 under 1 and 4 under 2, WhoWorksFor(1) yields 2, 4 and 3 and true.
        /// </summary>
        public static bool WhoWorksFor(SqlConnection sqlConn, SqlTransaction sqlTran,
                                        int nEmpKey, ref List<int> listOfEmpReports)
        {
            bool bVal = true;
            listOfEmpReports.Clear();
            List<int> lstRepKeys = GetRepKeys(sqlConn, sqlTran, nEmpKey);

            int a_nDepth;
            foreach (int key in lstRepKeys)
            {
                a_nDepth = 0;
                if (!SubWorkingGroup(sqlConn, sqlTran, nEmpKey, key, ref a_nDepth, 
                                propMaxDepthLevelsearchRecursion,
                                ref listOfEmpReports))
                {
                    bVal = false;
                    break;
                }
            }

            return bVal;
        }

        //works_for: In work link, in the "rep_key" field lists all who works_for you. Eg:
        //      emp_key     rep_key
        //      1           2
        //      1           3
        //Employee 2,3 works for employee 1.
        public static bool GenerateAndFixEmployeeWorkPairsTable()
        {
            // Returns true after a commit, either of regenerated pairs or of the fallback that
            // clears every manager, and false after any exception, with the transaction rolled
            // back.
            bool bVal = false;
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            try
            {
                // Everything below, including the nested GenerateWorkPairsTable, runs in this one
                // transaction, so a failure undoes the manager_key edits as well.
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                // Read once; between passes only the manager links are re-read, through the
                // queries WhoWorksFor makes.
                List<int> lstEmployees = GetEmpKeys(sqlConn, sqlTran);
                //now delete all the link tables
                WtSqlCmd a_WtSqlCmd_GenerateWorkLink = new WtSqlCmd();
                a_WtSqlCmd_GenerateWorkLink.AddTable("employee_work_link");
                a_WtSqlCmd_GenerateWorkLink.ExecuteDelete(sqlConn, sqlTran);

                bool bKeepLooping = true;
                int nMainLoopTillItGoesThroughAllEmp = 0;
                // The loop runs while the counter is at most Count + 1, so up to Count + 2 passes,
                // and each pass clears at most one manager_key. With three employees each their
                // own manager, three passes clear them and a fourth finds no loop, within the five
                // allowed.
                int nMainLoop = lstEmployees.Count + 1; //it has to go only n-1 times but just being careful
                bool bNoCycleFound = true;
                //we are going to loop trough all employee's managers. This kind of loop can be endless in case
                //some employee ends up being their own parent, or their parents are circular. if it ends up going
                //behond nMainLoop, we need to fix the manager_key for that employee one shot to stop the loop. it
                //will reset the employee generated infinite loop
                while (bKeepLooping && nMainLoopTillItGoesThroughAllEmp <= nMainLoop)
                {
                    // The foreach stops at the first employee whose walk loops, so the next pass
                    // rechecks everyone from the start after that one fix.
                    bNoCycleFound = true;
                    List<int> listOfEmpReports;
                    foreach (int nEmpKey in lstEmployees)
                    {
                        listOfEmpReports = new List<int>();
                        if (!WhoWorksFor(sqlConn, sqlTran, nEmpKey, ref listOfEmpReports))
                        {
                            WtEmployee a_WtEmployee_RepKeyOfEmployee = new WtEmployee();
                            a_WtEmployee_RepKeyOfEmployee.AddKeyField("emp_key");
                            a_WtEmployee_RepKeyOfEmployee.EmpKey = nEmpKey;
                            // Only a retrieved row is updated; the pass is marked as having found
                            // a loop either way.
                            if (a_WtEmployee_RepKeyOfEmployee.Retrieve(sqlConn, sqlTran))
                            {
                            	WaspLogger.Log(WtLogLevel.Warning, String.Format("GenerateAndFixEmployeeWorkPairsTable: Employee with EmpKey = {0} has a cycle. Changing ManagerKey from {1} to 0", nEmpKey, a_WtEmployee_RepKeyOfEmployee.ManagerKey));	
                                a_WtEmployee_RepKeyOfEmployee.ManagerKey = 0; //directly giving 0 means that employee is not managed
                                a_WtEmployee_RepKeyOfEmployee.Update(sqlConn, sqlTran);
                            }
                            bNoCycleFound = false;
                            break;
                        }
                    }
                    bKeepLooping = !bNoCycleFound;
                    nMainLoopTillItGoesThroughAllEmp++;
                }

                // A full pass without loops: pairs are rebuilt without a progress window, and a
                // false result is turned into an exception so the catch rolls back.
                if (bNoCycleFound)
                {
                    WtEmployee a_WtEmployee_GenerateWorkPairsTable = new WtEmployee();
                    if (!GenerateWorkPairsTable(sqlConn, sqlTran, false, ref a_WtEmployee_GenerateWorkPairsTable))
                    {
                        throw new Exception("GenerateWorkPairsTable failed");
                    }
                    sqlTran.Commit();
                    bVal = true;
                }
                else
                {
					// The pass limit ran out while loops were still found, so every active
					// employee loses its manager; GenerateWorkPairsTable is not called, so no link
					// rows are inserted before this commit.
					WaspLogger.Log(WtLogLevel.Warning, "Reseting all employee ManagerKey to 0. No supervisors");	
                    WtSqlCmd a_WtSqlCmd_ClearManagerCodeForEmployees = new WtSqlCmd();
                    a_WtSqlCmd_ClearManagerCodeForEmployees.AddTable("employee");
                    a_WtSqlCmd_ClearManagerCodeForEmployees.AddColumnValue("manager_key", 0);
                    a_WtSqlCmd_ClearManagerCodeForEmployees.AddWhereCriteria("status", "=", "A");
                    a_WtSqlCmd_ClearManagerCodeForEmployees.AddWhereCriteria("record_status", "=", 1);

                    a_WtSqlCmd_ClearManagerCodeForEmployees.ExecuteUpdate(sqlConn, sqlTran);
                    sqlTran.Commit();
                    bVal = true;
                }
            }
            catch (Exception e)
            {
                bVal = false;
                if (sqlTran != null)
                {
                    // Null when the connection or transaction could not be opened; otherwise
                    // undoes the link deletion and any manager_key changes made so far.
                    sqlTran.Rollback();
                }
                WaspLogger.Log(WtLogLevel.Error, "Exception GenerateAndFixEmployeeWorkPairsTable: " + e.Message);
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }

            return bVal;
        }

        /// <summary>
        /// Shows the progress window and discards the employee found in a loop.
        /// </summary>
        public static bool GenerateWorkPairsTable(SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            WtEmployee a_WtEmployee_GenerateWorkPairsTable = new WtEmployee();
            return GenerateWorkPairsTable(sqlConn, sqlTran, true,
                                        ref a_WtEmployee_GenerateWorkPairsTable);
        }

        /// <summary>
        /// Shows the progress window and hands back through emp the employee whose walk looped.
        /// </summary>
        public static bool GenerateWorkPairsTable(SqlConnection sqlConn, SqlTransaction sqlTran,
                                                    ref WtEmployee emp)
        {
            return GenerateWorkPairsTable(sqlConn, sqlTran, true, ref emp);
        }

        //works_for: In work link, in the "rep_key" field lists all who works_for you. Eg:
        //      emp_key     rep_key
        //      1           2
        //      1           3
        //Employee 2,3 works for employee 1.
        public static bool GenerateWorkPairsTable(SqlConnection sqlConn, SqlTransaction sqlTran,
                                                    bool bShowProgress,
                                                    ref WtEmployee empCausingCycle)
        {
            // Returns false at the first employee whose walk loops, or on any exception, which is
            // logged and not rethrown. It neither commits nor rolls back, so rows deleted or
            // inserted before a failure stay pending in the caller's transaction.
            bool bVal = true;
            Progress progress = null;
            if (bShowProgress)
            {
                // The window exists only when bShowProgress is true; every later use is guarded by
                // the same flag.
                progress = new Progress();
                progress.ProgressTitle = "Updating Employee Work Relationships";
                progress.ProgressOfText = "of";
            }
            try
            {
                List<int> lstEmployees = GetEmpKeys(sqlConn, sqlTran);
                if (bShowProgress)
                {
                    progress.ProgressStart = 0;
                    progress.ProgressMax = lstEmployees.Count;
                    progress.ProgressInit();
                }
                //now delete all the link tables
                WtSqlCmd a_WtSqlCmd_GenerateWorkLink = new WtSqlCmd();
                a_WtSqlCmd_GenerateWorkLink.AddTable("employee_work_link");
                a_WtSqlCmd_GenerateWorkLink.ExecuteDelete(sqlConn, sqlTran);

                List<int> listOfEmpReports;
                foreach (int nEmpKey in lstEmployees)
                {
                    listOfEmpReports = new List<int>();
                    if (WhoWorksFor(sqlConn, sqlTran, nEmpKey, ref listOfEmpReports))
                    {
                        // One row per manager and transitive report: if 1 manages 2 and 2 manages
                        // 3, employee 1 gets rows (1,2) and (1,3), and employee 2 gets (2,3).
                        for (int i = 0; i < listOfEmpReports.Count; i++)
                        {
                            WtSqlCmd a_WtSqlCmd = new WtSqlCmd();
                            a_WtSqlCmd.AddTable("employee_work_link");
                            a_WtSqlCmd.AddColumnValue("emp_key", nEmpKey);
                            a_WtSqlCmd.AddColumnValue("rep_key", listOfEmpReports[i]);
                            a_WtSqlCmd.ExecuteInsert(sqlConn, sqlTran);
                        }

                    }
                    else
                    {
                        // A new WtEmployee replaces whatever the caller passed in; EmpKey is set
                        // whether or not Retrieve finds the row.
                        empCausingCycle = new WtEmployee();
                        empCausingCycle.AddKeyField("emp_key");
                        empCausingCycle.EmpKey = nEmpKey;
                        empCausingCycle.Retrieve(sqlConn, sqlTran);
                        bVal = false;
                        break;
                    }
                    // Progress advances only for employees whose pairs were written.
                    if (bShowProgress)
                    {
                        progress.ProgressIncrement();
                    }
                }
            }
            catch (Exception e)
            {
                WaspLogger.Log(WtLogLevel.Error, "Exception GenerateWorkPairsTable : " + e.Message);
                bVal = false;
            }
            finally
            {
                if (bShowProgress)
                {
                    // Closes and disposes the window on every exit path, including after an
                    // exception.
                    progress.Hide();
                    progress.Dispose();
                }
            }
            return bVal;
        }
    }

}
