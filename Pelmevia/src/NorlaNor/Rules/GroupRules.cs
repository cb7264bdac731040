/*
 * Manages employee groups and their weekly schedules in the database. It creates groups with
 * default values, copies them, soft-deletes them, saves them with a name check and a template
 * rebuild, and rotates the weekday slots when the first day of the week changes. Save writes the
 * group and then calls UpdateGroupTemplates on the same connection and transaction, passing it the
 * saved group id through the static m_dLastUpdated. RotateGroupSchedule rewrites each active group
 * and then calls UpdateTimecardSchedule, which copies a group's per-weekday start time, end time
 * and working flag onto its employees' timecards over a range of pay periods. Methods that open
 * their own connection begin a transaction, commit at the end, roll back in their catch blocks and
 * close the connection in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Collections;

using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using CyvaVik;

namespace Pelmevia.NorlaNor.Rules
{
    /// <summary>
    /// Holds only static methods, so every caller shares the one m_dLastUpdated field below.
    /// </summary>
    class GroupRules
    {
        /// <summary>
        /// Id of the group most recently written by Save: the existing GrpId after an update, or
        /// the identity value returned by an insert. UpdateGroupTemplates stamps this value onto
        /// every template row it inserts, so it is only meaningful right after Save has set it.
        /// Because it is static, concurrent saves share it.
        /// </summary>
        public static decimal m_dLastUpdated = 0;

        /// <summary>
        /// Returns the group as loaded by key, or a fresh default group from New() when no row
        /// matches nGroupID. Nothing is written to the database here.
        /// </summary>
        public static WtGroups Duplicate(int nGroupID)
        {
            WtGroups dbNewGroup = null;

            try
            {
                // The default group is built first so that a failed Retrieve still leaves a usable
                // object to return.
                dbNewGroup = New();

                WtGroups dbGroup = new WtGroups();
                dbGroup.AddKeyField("grp_id");
                dbGroup.GrpId = nGroupID;
                if (dbGroup.Retrieve())
                {
                    // Replaces the default object with whatever Clone returns for the loaded row.
                    dbNewGroup = dbGroup.Clone();
                }
            }
            catch (WtGroupException gEx)
            {
                throw gEx;
            }
            return dbNewGroup;
        }

        /// <summary>
        /// Soft-deletes a group inside one transaction by setting RecordStatus to 2, so the row
        /// itself stays in the table. Any exception is rolled back, logged and rethrown, so when
        /// the method returns normally the result is true.
        /// </summary>
        public static bool Delete(int nGroupID)
        {
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            bool bRet = true;
            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                WtGroups dbGroup = new WtGroups();
                dbGroup.AddKeyField("grp_id");
                dbGroup.GrpId = nGroupID;
                // Loads the group by key on the same transaction so that the lookup, the employee
                // check and the status change all see one consistent state.
                if (dbGroup.Retrieve(sqlConn, sqlTran))
                {
                    // Counts only employees with record_status 1 that point at this group.
                    // Employees with any other status do not block the delete.
                    WtSqlSelect sqlEmployeeCheck = new WtSqlSelect();
                    sqlEmployeeCheck.AddFromTable("employee");
                    sqlEmployeeCheck.AddSelectColumn("emp_key");
                    sqlEmployeeCheck.AddWhereCriteria("record_status=1");
                    sqlEmployeeCheck.AddWhereCriteria("group_id", "=", dbGroup.GrpId);
                    WtSqlResults result = sqlEmployeeCheck.ExecuteSql(sqlConn, sqlTran);
                    if (result.RowCount == 0)
                    {
                        dbGroup.RecordStatus = 2;
                        dbGroup.Update(sqlConn, sqlTran);
                    }
                    else
                    {
	                    // The group still has active employees, so nothing is written and the
	                    // rollback in the catch below runs.
	                    throw new WtGroupException(1001);
	                }
                }
                else
                {
                    // No group has this id. This is reported as an exception rather than as a
                    // false result.
                    throw new WtGroupException(1002);
                }
                // Reached only when the status update succeeded, because both failure branches
                // above throw first.
                sqlTran.Commit();
            }
            catch (Exception ex)
            { 
                if (sqlTran != null)
                {
                    sqlTran.Rollback();
                }
                bRet = false;
                WaspLogger.Log(WtLogLevel.logERROR, ex.Message);
                throw ex;
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }
            return bRet;
        }

        /// <summary>
        /// Inserts a new group or updates an existing one, then rebuilds its group_template rows,
        /// all in one transaction. An empty name or an active name clash throws WtGroupException
        /// before anything is written. Those exceptions are not caught here and reach the caller,
        /// while the finally block still closes the connection.
        /// </summary>
        public static bool Save(WtGroups dbGroup)
        {
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            bool bRet = false;
            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();
                
                // Rejects an empty name. The check reads GrpName.Length, so the name must be set,
                // as New() does with an empty string.
                if (dbGroup.GrpName.Length == 0)
                {
                    throw new WtGroupException(1004);
                }

                //Check if a group with this name already exists
                WtGroups dbGroup2 = new WtGroups();
                // Looks up an active group (record_status 1) by name. Groups with any other
                // status, such as 2 after Delete, do not count as a clash, so a deleted group's
                // name can be reused.
                dbGroup2.AddKeyField("grp_name");
                dbGroup2.GrpName = dbGroup.GrpName;
                dbGroup2.AddKeyField("record_status");
                dbGroup2.RecordStatus = 1;
                if (dbGroup2.Retrieve(sqlConn, sqlTran))
                {
                    // Any active group with this name other than the one being saved is a clash.
                    if (dbGroup2.GrpId != dbGroup.GrpId)
                    {
                        throw new WtGroupException(1001);
                    }
                }

                // Makes grp_id the key for the coming Update and clears its dirty state before the
                // row is written.
                dbGroup.AddKeyField("grp_id");
                dbGroup.ClearDirty("grp_id");

                // Checks for an existing row with a separate object. Retrieve fills the fields of
                // the object it is called on, so probing with dbGroup itself would overwrite the
                // caller's edited values with the stored ones.
                WtGroups dbGroup3 = new WtGroups();
                dbGroup3.AddKeyField("grp_id");
                dbGroup3.GrpId = dbGroup.GrpId;
                if (dbGroup3.Retrieve(sqlConn, sqlTran))
                {
                    // The row already exists. Its id is recorded as the last updated id.
                    dbGroup.Update(sqlConn, sqlTran);
                    m_dLastUpdated = dbGroup.GrpId;
                }
                else
                {
                    // No row has this id, so grp_id is nulled before the insert and the database
                    // assigns the identity. That new id is read back from the "Identity" result
                    // column into m_dLastUpdated.
                    dbGroup.NullColumn("grp_id");
                    WtSqlResults sqRes = dbGroup.Insert(sqlConn, sqlTran);
                    m_dLastUpdated = sqRes.GetValueAsDecimal("Identity", 0);
                }

                // Runs on the same transaction as the group write, so a template failure also
                // undoes the insert or update. It throws when none of the five flags checked there
                // is set, and that exception propagates out of Save.
                UpdateGroupTemplates(dbGroup, sqlConn, sqlTran);

                sqlTran.Commit();

                bRet = true;
            }
            catch (WtDbException dbEx)
            {
                // Only WtDbException is handled here. Codes 1008 and 1010 are rethrown unchanged,
                // 1007 becomes group error 1002, and every other database code becomes group error
                // 1006.
                sqlTran.Rollback();
                if (dbEx.GetErrorNumber() == 1008 ||
                    dbEx.GetErrorNumber() == 1010)
                {
                    // Closes the connection before rethrowing. The finally block below then runs
                    // as well.
                    WtDbConnectionMgr.CloseConnection(sqlConn);

                    throw dbEx;
                }
                if(dbEx.GetErrorNumber() == 1007)
                {
                    throw new WtGroupException(1002);
                }
                throw new WtGroupException(1006);
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }
            return bRet;
        }

        /// <summary>
        /// Replaces all group_template rows for the group when at least one of the four exclude
        /// flags or GrpInoutOnly equals 1, and otherwise throws group error 1005. For example, with
        /// only GrpInoutOnly set, the existing rows are deleted and no new row is inserted. With
        /// Brk1 and Meal2 set, two rows are inserted, with orders 1 and 4. The caller's connection
        /// and transaction are used and are neither committed nor closed here.
        /// </summary>
        public static void UpdateGroupTemplates(WtGroups dbGroup, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            if (dbGroup.GrpBrk1Exclude == 1 || dbGroup.GrpBrk2Exclude == 1 ||
                dbGroup.GrpMeal1Exclude == 1 || dbGroup.GrpMeal2Exclude == 1 ||
                dbGroup.GrpInoutOnly == 1)
            {
                //delete any existing group templates
                WtSqlDelete sqlDel = new WtSqlDelete();
                sqlDel.SetTableName("group_template");
                // The delete matches rows by dbGroup.GrpId, but the inserts below use
                // m_dLastUpdated, so this method relies on Save having just set that field.
                sqlDel.AddWhereCriteria("group_id=" + dbGroup.GrpId.ToString());
                sqlDel.ExecuteSql(sqlConn, sqlTran);

                // One template object is reused for every insert. Only the type, order, Repeat and
                // IfOnly fields are reset between inserts, and group_id stays the same.
                WtGroupTemplate dbGroupTemplate = new WtGroupTemplate();
                dbGroupTemplate.AddKeyField("group_id");
                dbGroupTemplate.GroupId = m_dLastUpdated;
                if (dbGroup.GrpBrk1Exclude == 1)
                {
                    dbGroupTemplate.TemplateType = 5;
                    dbGroupTemplate.TemplateOrder = 1;
                    dbGroupTemplate.Repeat = false;
                    dbGroupTemplate.IfOnly = false;
                    dbGroupTemplate.Insert(sqlConn, sqlTran);
                }
                if (dbGroup.GrpMeal1Exclude == 1)
                {
                    dbGroupTemplate.TemplateType = 3;
                    dbGroupTemplate.TemplateOrder = 2;
                    dbGroupTemplate.Repeat = false;
                    dbGroupTemplate.IfOnly = false;
                    dbGroupTemplate.Insert(sqlConn, sqlTran);
                }
                // This is the only template inserted with Repeat set to true.
                if (dbGroup.GrpBrk2Exclude == 1)
                {
                    dbGroupTemplate.TemplateType = 9;
                    dbGroupTemplate.TemplateOrder = 3;
                    dbGroupTemplate.Repeat = true;
                    dbGroupTemplate.IfOnly = false;

                    dbGroupTemplate.Insert(sqlConn, sqlTran);
                }
                if (dbGroup.GrpMeal2Exclude == 1)
                {
                    dbGroupTemplate.TemplateType = 7;
                    dbGroupTemplate.TemplateOrder = 4;
                    dbGroupTemplate.Repeat = false;
                    dbGroupTemplate.IfOnly = false;
                    
                    dbGroupTemplate.Insert(sqlConn, sqlTran);
                }
            }
            else
            {
                throw new WtGroupException(1005);
            }
        }

		/// <summary>
		/// Builds an unsaved group with default values: an empty name, all fourteen start and end
		/// times at DateTime.MinValue, all four exclude flags at 1 and RecordStatus 1. Because the
		/// start and end times are at DateTime.MinValue, IsScheduleBlank returns true for this
		/// group. Because the exclude flags are set, saving it inserts all four templates instead
		/// of throwing.
		/// </summary>
		public static WtGroups New()
		{
			WtGroups dbGroup = new WtGroups();
			dbGroup.GrpName = "";
			dbGroup.GrpStart1 = DateTime.MinValue;
			dbGroup.GrpStart2 = DateTime.MinValue;
			dbGroup.GrpStart3 = DateTime.MinValue;
			dbGroup.GrpStart4 = DateTime.MinValue;
			dbGroup.GrpStart5 = DateTime.MinValue;
			dbGroup.GrpStart6 = DateTime.MinValue;
			dbGroup.GrpStart7 = DateTime.MinValue;
			
			dbGroup.GrpEnd1 = DateTime.MinValue;
			dbGroup.GrpEnd2 = DateTime.MinValue;
			dbGroup.GrpEnd3 = DateTime.MinValue;
			dbGroup.GrpEnd4 = DateTime.MinValue;
			dbGroup.GrpEnd5 = DateTime.MinValue;
			dbGroup.GrpEnd6 = DateTime.MinValue;
			dbGroup.GrpEnd7 = DateTime.MinValue;
			
			// This is overwritten further down. The values that last are the later ones:
			// GrpRegularPayrollCodeId ends at -1 and GrpOvtDayOrWk at 2.
			dbGroup.GrpRegularPayrollCodeId = 0;
			
			dbGroup.GrpInoutOnly = 0;
			dbGroup.GrpInGrace = 0;
			dbGroup.GrpInOk = "Y";
			dbGroup.GrpInRnd = 0;
			dbGroup.GrpInRndAfter = 0;
			dbGroup.GrpOutGrace = 0;
			dbGroup.GrpOutOk = "Y";
			dbGroup.GrpOutRnd = 0;
			dbGroup.GrpOutRndAfter = 0;
			dbGroup.GrpOutGrace = 0;
			// The exclude flags are assigned again further down with the same value 1.
			dbGroup.GrpBrk1Exclude = 1;
			dbGroup.GrpBrk2Exclude = 1;
			dbGroup.GrpMeal1Exclude = 1;
			dbGroup.GrpMeal2Exclude = 1;
			dbGroup.GrpOvtDayOrWk = 4;
			dbGroup.GrpCaCompany = "N";
			dbGroup.GrpComments = string.Empty;
			
			dbGroup.GrpAmPaid = "Y";
			dbGroup.GrpAmSwipe = "N";
			dbGroup.GrpPmPaid = "Y";
			dbGroup.GrpPmSwipe = "N";
			dbGroup.GrpBrkRndUnit = 0;
			dbGroup.GrpBrkRndAfter = 0;
			dbGroup.GrpMealPaid = "Y";
			dbGroup.GrpMealSwipe = "N";
			dbGroup.GrpMeal2Paid = "Y";
			dbGroup.GrpMeal2Swipe = "N";
			dbGroup.GrpMealRndUnit = 0;
			dbGroup.GrpMealRndAfter = 0;
			// These fields default to eight hours past CyvaVik's minimum SQL date, while the Ov2
			// and MlIn fields below take that minimum date itself.
			dbGroup.GrpReg2 = CyvaVik.Members.MinSqlDateTime.AddHours(8);
			dbGroup.GrpReg3 = CyvaVik.Members.MinSqlDateTime.AddHours(8);
			dbGroup.GrpReg4 = CyvaVik.Members.MinSqlDateTime.AddHours(8);
			dbGroup.GrpReg5 = CyvaVik.Members.MinSqlDateTime.AddHours(8);
			dbGroup.GrpReg6 = CyvaVik.Members.MinSqlDateTime.AddHours(8);
			dbGroup.GrpOvtPayFactor = 0;
			dbGroup.GrpWklyOvtHrs = 40;
			dbGroup.GrpWklyDaysReqd = 0;
			dbGroup.GrpOt2PayFactor = 0;
			dbGroup.GrpOv2DaysReqd = 0;
			dbGroup.GrpStatPaid = string.Empty;
			dbGroup.GrpStatId = 5;
			dbGroup.GrpRegPayCode = string.Empty;
			dbGroup.GrpOvtPayCode = string.Empty;
			dbGroup.GrpOt2PayCode = string.Empty;
			dbGroup.GrpStatPayCode = string.Empty;
			dbGroup.GrpOvtDayOrWk = 2;
			dbGroup.GrpBrk1Eligibility = 0;
			dbGroup.GrpBrk2Eligibility = 0;
			dbGroup.GrpMeal1Eligibility = 0;
			dbGroup.GrpMeal2Eligibility = 0;
			dbGroup.GrpWklyOv2Hrs = 0;
			dbGroup.GrpExpSchOrAct = 0;
			dbGroup.GrpBrk1Exclude = 1;
			dbGroup.GrpBrk2Exclude = 1;
			dbGroup.GrpMeal1Exclude = 1;
			dbGroup.GrpMeal2Exclude = 1;
			dbGroup.GrpCaCompany = "N";
			dbGroup.GrpRegularPayrollCodeId = -1;
			dbGroup.GrpOtPayrollCodeId = -1;
			dbGroup.GrpOt2PayrollCodeId = -1;
			dbGroup.GrpInoutOnly = 0;
			dbGroup.GrpPrelim = 0;
			dbGroup.GrpConclude = 0;
			dbGroup.GrpTardyNotification = 1;
			
			dbGroup.PreBuffer = false;
        	dbGroup.PostBuffer = false;
        	dbGroup.RoundingInScheduleBased = false;
        	dbGroup.RoundingOutScheduleBased = false;

        	dbGroup.GrpOv21 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpOv22 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpOv23 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpOv24 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpOv25 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpOv26 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpOv27 = CyvaVik.Members.MinSqlDateTime;
			
			dbGroup.GrpMlIn1 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpMlIn2 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpMlIn3 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpMlIn4 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpMlIn5 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpMlIn6 = CyvaVik.Members.MinSqlDateTime;
			dbGroup.GrpMlIn7 = CyvaVik.Members.MinSqlDateTime;
			
			// Status 1 is the value that the name check in Save and the group query in
			// RotateGroupSchedule select on. Delete sets 2.
			dbGroup.RecordStatus = 1;
			
			return dbGroup;
		}

        /// <summary>
        /// Same as the overload below with an empty employee list, so every employee in the group
        /// is updated.
        /// </summary>
        public static bool UpdateTimecardSchedule(decimal nGroupID, int nPayPeriods, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            List<int> nEmpKeyList = new List<int>();
            return UpdateTimecardSchedule(nGroupID, nEmpKeyList, nPayPeriods, sqlConn, sqlTran);
        }

        /// <summary>
        /// Copies the group's per-weekday scheduled in time, out time and working flag onto the
        /// timecards of its employees. It covers the dates from the start of the pay period
        /// nPayPeriods back through the end of the current period. When sqlConn is null, the method
        /// opens a connection itself and then commits, rolls back and closes it. With a caller's
        /// connection, it never commits or rolls back, and on error it logs and rethrows so the
        /// caller can roll back. It returns false without touching timecards when the group id is
        /// not found.
        /// </summary>
        public static bool UpdateTimecardSchedule(decimal nGroupID, List<int> nEmpKeyList, int nPayPeriods, SqlConnection sqlConn, SqlTransaction sqlTran)
        {
            bool bRet = false;
            bool closeCon = false;
            try
            {
                // closeCon records whether this call owns the connection. Commit, rollback and
                // close below all depend on it.
                if (sqlConn == null)
                {
                    sqlConn = WtDbConnectionMgr.GetSqlConnection();
                    closeCon = true;
                }

                if (sqlTran == null)
                {
                    sqlTran = sqlConn.BeginTransaction();
                }

                WtGroups dbGroup = new WtGroups();
                dbGroup.AddKeyField("grp_id");
                dbGroup.GrpId = nGroupID;

                if (dbGroup.Retrieve(sqlConn, sqlTran))
                {
                    DateTime dtPayEnd = CyvaVik.Members.MinSqlDateTime;
                    DateTime dtPayStart = CyvaVik.Members.MinSqlDateTime;
                    DateTime dtPrePayEnd = CyvaVik.Members.MinSqlDateTime;
                    DateTime dtPrePayStart = CyvaVik.Members.MinSqlDateTime;
                    // Offset 0 gives the current period and offset -nPayPeriods gives an earlier
                    // one. Only the current end and the earlier start are used, so nPayPeriods 0
                    // covers just the current period.
                    CyvaVik.Members.GetPayPeriod(0, ref dtPayStart, ref dtPayEnd);
                    CyvaVik.Members.GetPayPeriod(-1 * nPayPeriods, ref dtPrePayStart, ref dtPrePayEnd);

                    
                    
                    dtPayStart = dtPrePayStart;

                    Hashtable htSchedTimeIn = new Hashtable();
                    Hashtable htWorkingFlag = new Hashtable();

                    //NOTES: The start time of the first week cannot start earlier than pay start date.
                    //Because the work week starts on Sunday, some time scedule may be missed if the schedule won't be used.
                    //To solve this problem, we need to go back a few days.  Once that is done, all of the schedule from sunday,
                    //will add 7 days to the start time.  We marked the day in the hashtable in the way that all schedule for 
                    //sunday(day 0 in the hashtable), day 7 will also referring to the sunday.  
                    //Only the working or not working is needed.  Since the working day needs marked in sunday and 
                    //sunday + 7 as well. 
                    DateTime dtStartOfWeek = CyvaVik.Members.GetFirstDayOfThisWeek(dtPayStart);

                    // Slot 1 of the group is mapped to this weekday number (Sunday 0 through
                    // Saturday 6), and each following slot takes the next weekday, wrapping from 6
                    // to 0. In htSchedTimeIn, key d holds the start and key d+7 the end for
                    // weekday d, so the keys run 0 to 13 without overlap. Example: if the week
                    // starts on Monday (1), slots 1 to 6 land on keys 1 to 6, and slot 7 wraps to
                    // key 0 (Sunday) with its end at key 7.
                    int tempStartDay = (int)(dtStartOfWeek.DayOfWeek);

                    int tempCount = tempStartDay;
                    htSchedTimeIn.Add(tempCount, dbGroup.GrpStart1);
                    htSchedTimeIn.Add(tempCount + 7, dbGroup.GrpEnd1);
                    // The flag comes from the GrpWorking value for the slot number. It is read
                    // back later with an (int) cast, so the stored object must be a boxed int.
                    htWorkingFlag.Add(tempCount, GroupWorkingHelper.GetWorkingCheck(dbGroup.GrpWorking, 1));
                    if (++tempCount > 6)
                    {
                        tempCount = 0;
                    }
                    htSchedTimeIn.Add(tempCount, dbGroup.GrpStart2);
                    htSchedTimeIn.Add(tempCount + 7, dbGroup.GrpEnd2);
                    htWorkingFlag.Add(tempCount, GroupWorkingHelper.GetWorkingCheck(dbGroup.GrpWorking, 2));

                    if (++tempCount > 6)
                    {
                        tempCount = 0;
                    }
                    htSchedTimeIn.Add(tempCount, dbGroup.GrpStart3);
                    htSchedTimeIn.Add(tempCount + 7, dbGroup.GrpEnd3);
                    htWorkingFlag.Add(tempCount, GroupWorkingHelper.GetWorkingCheck(dbGroup.GrpWorking, 3));

                    if (++tempCount > 6)
                    {
                        tempCount = 0;
                    }
                    htSchedTimeIn.Add(tempCount, dbGroup.GrpStart4);
                    htSchedTimeIn.Add(tempCount + 7, dbGroup.GrpEnd4);
                    htWorkingFlag.Add(tempCount, GroupWorkingHelper.GetWorkingCheck(dbGroup.GrpWorking, 4));

                    if (++tempCount > 6)
                    {
                        tempCount = 0;
                    }
                    htSchedTimeIn.Add(tempCount, dbGroup.GrpStart5);
                    htSchedTimeIn.Add(tempCount + 7, dbGroup.GrpEnd5);
                    htWorkingFlag.Add(tempCount, GroupWorkingHelper.GetWorkingCheck(dbGroup.GrpWorking, 5));

                    if (++tempCount > 6)
                    {
                        tempCount = 0;
                    }
                    htSchedTimeIn.Add(tempCount, dbGroup.GrpStart6);
                    htSchedTimeIn.Add(tempCount + 7, dbGroup.GrpEnd6);
                    htWorkingFlag.Add(tempCount, GroupWorkingHelper.GetWorkingCheck(dbGroup.GrpWorking, 6));

                    if (++tempCount > 6)
                    {
                        tempCount = 0;
                    }
                    htSchedTimeIn.Add(tempCount, dbGroup.GrpStart7);
                    htSchedTimeIn.Add(tempCount + 7, dbGroup.GrpEnd7);
                    htWorkingFlag.Add(tempCount, GroupWorkingHelper.GetWorkingCheck(dbGroup.GrpWorking, 7));

                    WtSqlSelect sqlTcSelect = new WtSqlSelect();
                    sqlTcSelect.AddFromTable("employee");
                    sqlTcSelect.AddFromTable("timecards");

                    sqlTcSelect.AddSelectColumn("tc_emp");
                    sqlTcSelect.AddSelectColumn("tc_date");

                    sqlTcSelect.AddWhereCriteria("employee.group_id", "=", dbGroup.GrpId);
                    // The false argument makes this a column-to-column join between employee and
                    // timecards rather than a comparison with a literal value.
                    sqlTcSelect.AddWhereCriteria("emp_key", "=", "tc_emp", false);
                    // Both bounds are inclusive and are compared in the timecard date format
                    // produced by DateTimeToTcDate.
                    sqlTcSelect.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate(dtPayStart));
                    sqlTcSelect.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate(dtPayEnd));

                    // A null or empty list adds no filter. Otherwise only the listed employees'
                    // timecards are selected.
                    if (nEmpKeyList !=null && nEmpKeyList.Count > 0)
                    {
                        sqlTcSelect.AddWhereCriteria("employee.emp_key", " in ", nEmpKeyList.ToArray());
                    }

                    WtSqlResults sqlResult = sqlTcSelect.ExecuteSql(sqlConn, sqlTran);
                    for (int nPos = 0; nPos < sqlResult.RowCount; nPos++)
            {
                        // Each timecard is reloaded by its date and employee key, so the Update
                        // below writes a full row with only the schedule fields changed.
                        WtTimecards dbOneTc = new WtTimecards();
                        dbOneTc.AddKeyField("tc_date");
                        dbOneTc.AddKeyField("tc_emp");
                        dbOneTc.TcDate = sqlResult.GetValueAsString("tc_date", nPos);
                        dbOneTc.TcEmp = sqlResult.GetValueAsInt("tc_emp", nPos);
                       
                        if (dbOneTc.Retrieve(sqlConn, sqlTran))
                        {
                            DateTime dtDate = CyvaVik.Members.TcDateToDateTime(dbOneTc.TcDate);

                            // The weekday of the timecard's own date picks the schedule: key d for
                            // the start time and d+7 for the end time. All seven weekdays are
                            // present in both hashtables, so the lookups cannot miss.
                            int nDayofWeek = (int)(dtDate.DayOfWeek);
                            DateTime dtSchedIn = (DateTime)htSchedTimeIn[nDayofWeek];
                            DateTime dtSchedOut = (DateTime)htSchedTimeIn[nDayofWeek + 7];
                            dbOneTc.TcSchedIn = dtSchedIn;
                            dbOneTc.TcSchedOut = dtSchedOut;

                            dbOneTc.TcWorking = (int)htWorkingFlag[nDayofWeek];
                
                           dbOneTc.Update(sqlConn, sqlTran);
                        }
                    }
                    // Only a connection opened by this call is committed here. With a caller's
                    // connection, the caller decides when to commit.
                    if (closeCon)
                    {
                        sqlTran.Commit();
                    }
                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                if (sqlTran != null)
                {
                    // Rollback is likewise left to the caller when the connection was passed in.
                    if (closeCon)
                    {
                        sqlTran.Rollback();
                    }
                }
                WaspLogger.Log(WtLogLevel.logERROR, "Exception in UpdateTimecardSchedule: " + ex.Message);
                throw ex;
            }
            finally
            {
                if (sqlConn != null)
                {
                    if (closeCon)
                    WtDbConnectionMgr.CloseConnection(sqlConn);
                }
            }
            return bRet;
        }

        /// <summary>
        /// Refreshes the timecards of every row in groups, whatever its record_status. It passes
        /// null connection and transaction, so each group is handled in its own connection and
        /// committed on its own. An exception from one group stops the loop, but the groups already
        /// processed stay committed.
        /// </summary>
        public static bool UpdateTimecardSchedules(int nPayPeriods)
        {
            WtSqlSelect sqlTcSelect = new WtSqlSelect();
            sqlTcSelect.AddFromTable("groups");

            sqlTcSelect.AddSelectColumn("grp_id");

            WtSqlResults sqlResult = sqlTcSelect.ExecuteSql();
            for (int nPos = 0; nPos < sqlResult.RowCount; nPos++)
            {
                int grpId = sqlResult.GetValueAsInt("grp_id", nPos);
                UpdateTimecardSchedule(grpId, nPayPeriods, null, null);
            }
            return false;
        }

        /// <summary>
        /// Returns true only when all seven start times and all seven end times are at or before
        /// CyvaVik's minimum SQL date. A single later time makes the result false. Any exception is
        /// logged and gives false.
        /// </summary>
        public static bool IsScheduleBlank(WtGroups dbOneGroup)
        {
            bool bRet = false;
            try
            {
                if (dbOneGroup.GrpStart1 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpStart2 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpStart3 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpStart4 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpStart5 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpStart6 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpStart7 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpEnd1 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpEnd2 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpEnd3 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpEnd4 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpEnd5 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpEnd6 <= CyvaVik.Members.MinSqlDateTime &&
                    dbOneGroup.GrpEnd7 <= CyvaVik.Members.MinSqlDateTime)
                {
                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.logERROR, "Exception in IsScheduleBlank: " + ex.Message);
            }
            return bRet;
        }

        /// <summary>
        /// Changes which weekday slot 1 of every active group stands for, moving from nOldFirstDay
        /// to nNewFirstDay, both numbered 1 to 7. Each group's schedule and pay type times are
        /// rewritten, and then its timecards are refreshed. Everything runs in one transaction, so
        /// a failure on any group rolls back every group.
        /// </summary>
        public static bool RotateGroupSchedule(int nNewFirstDay, int nOldFirstDay, int nPayPeriods)
        {
            SqlConnection sqlConn = null;
            SqlTransaction sqlTran = null;
            bool bRet = false;
            try
            {
                sqlConn = WtDbConnectionMgr.GetSqlConnection();
                sqlTran = sqlConn.BeginTransaction();

                WtSqlSelect sqlGroupSelect = new WtSqlSelect();
                sqlGroupSelect.AddFromTable("groups");
                sqlGroupSelect.AddSelectColumn("grp_id");
                sqlGroupSelect.AddWhereCriteria("record_status", "=", 1);

                // The list of group ids is read without passing the open connection or
                // transaction. The loads and updates that follow use them.
                WtSqlResults sqlResult = sqlGroupSelect.ExecuteSql();
                for (int nGroup = 0; nGroup < sqlResult.RowCount; nGroup++)
                {
                    WtGroups dbGroup = new WtGroups();
                    dbGroup.AddKeyField("grp_id");
                    dbGroup.GrpId = sqlResult.GetValueAsDecimal("grp_id", nGroup);
                    if (dbGroup.Retrieve(sqlConn, sqlTran))
                    {
                        // In htPayType and htSecondPayType, key k holds slot k's first value and
                        // key k+7 its second value, so one shift index reads both halves of a
                        // pair.
                        Hashtable htSchedIn = new Hashtable();
                        htSchedIn.Add(1, dbGroup.GrpStart1);
                        htSchedIn.Add(2, dbGroup.GrpStart2);
                        htSchedIn.Add(3, dbGroup.GrpStart3);
                        htSchedIn.Add(4, dbGroup.GrpStart4);
                        htSchedIn.Add(5, dbGroup.GrpStart5);
                        htSchedIn.Add(6, dbGroup.GrpStart6);
                        htSchedIn.Add(7, dbGroup.GrpStart7);

                        htSchedIn.Add(8, dbGroup.GrpEnd1);
                        htSchedIn.Add(9, dbGroup.GrpEnd2);
                        htSchedIn.Add(10, dbGroup.GrpEnd3);
                        htSchedIn.Add(11, dbGroup.GrpEnd4);
                        htSchedIn.Add(12, dbGroup.GrpEnd5);
                        htSchedIn.Add(13, dbGroup.GrpEnd6);
                        htSchedIn.Add(14, dbGroup.GrpEnd7);

                        Hashtable htPayType = new Hashtable();
                        htPayType.Add(1, dbGroup.GrpReg1);
                        htPayType.Add(2, dbGroup.GrpReg2);
                        htPayType.Add(3, dbGroup.GrpReg3);
                        htPayType.Add(4, dbGroup.GrpReg4);
                        htPayType.Add(5, dbGroup.GrpReg5);
                        htPayType.Add(6, dbGroup.GrpReg6);
                        htPayType.Add(7, dbGroup.GrpReg7);

                        htPayType.Add(8, dbGroup.GrpOvt1);
                        htPayType.Add(9, dbGroup.GrpOvt2);
                        htPayType.Add(10, dbGroup.GrpOvt3);
                        htPayType.Add(11, dbGroup.GrpOvt4);
                        htPayType.Add(12, dbGroup.GrpOvt5);
                        htPayType.Add(13, dbGroup.GrpOvt6);
                        htPayType.Add(14, dbGroup.GrpOvt7);

                        Hashtable htSecondPayType = new Hashtable();
                        htSecondPayType.Add(1, dbGroup.GrpOv21);
                        htSecondPayType.Add(2, dbGroup.GrpOv22);
                        htSecondPayType.Add(3, dbGroup.GrpOv23);
                        htSecondPayType.Add(4, dbGroup.GrpOv24);
                        htSecondPayType.Add(5, dbGroup.GrpOv25);
                        htSecondPayType.Add(6, dbGroup.GrpOv26);
                        htSecondPayType.Add(7, dbGroup.GrpOv27);

                        htSecondPayType.Add(8, dbGroup.GrpMlIn1);
                        htSecondPayType.Add(9, dbGroup.GrpMlIn2);
                        htSecondPayType.Add(10, dbGroup.GrpMlIn3);
                        htSecondPayType.Add(11, dbGroup.GrpMlIn4);
                        htSecondPayType.Add(12, dbGroup.GrpMlIn5);
                        htSecondPayType.Add(13, dbGroup.GrpMlIn6);
                        htSecondPayType.Add(14, dbGroup.GrpMlIn7);

                        // nNewShift is the old slot (1 to 7) that becomes the new slot 1. For
                        // example, old 1 and new 3 give 3 - 1 + 1 = 3, and old 3 and new 1 give 7
                        // - 2 + 1 = 6. When the two are equal, the first branch gives 1.
                        int nNewShift = nNewFirstDay;
                        // This is the opposite sign of the old-to-new move. For example, old 1 and
                        // new 3 give -2, and this value is what the schedule rotation below
                        // receives.
                        int nDaysToRotate = nOldFirstDay - nNewFirstDay;
                        if (nNewShift >= nOldFirstDay)
                        {
                            nNewShift = nNewShift - nOldFirstDay + 1;
                        }
                        else
                        {
                            nNewShift = 7 - (nOldFirstDay - nNewShift) + 1;
                        }

                        // A group whose name ends in "rotate", in any letter case, is written to
                        // the console before it is rotated.
                        if (dbGroup.GrpName.ToLower().EndsWith("rotate"))
                        {
                            Console.WriteLine(dbGroup);
                        }

                        // The start and end times are rotated by GroupFuncs by nDaysToRotate. The
                        // four pay type sets below are rotated here by reading from the hashtables
                        // at shifting keys.
                        GroupFuncs oReplaceScheduleFunc = new GroupFuncs();
                        oReplaceScheduleFunc.LoadScheduleIntoArray(dbGroup.GrpStart1,
                            dbGroup.GrpStart2, dbGroup.GrpStart3, dbGroup.GrpStart4,
                            dbGroup.GrpStart5, dbGroup.GrpStart6, dbGroup.GrpStart7,
                            dbGroup.GrpEnd1, dbGroup.GrpEnd2, dbGroup.GrpEnd3,
                            dbGroup.GrpEnd4, dbGroup.GrpEnd5,
                            dbGroup.GrpEnd6, dbGroup.GrpEnd7);

                        oReplaceScheduleFunc.RotateGroupByDays(nDaysToRotate);

                        // Only update the non null group.
                        // Everything else is working on the date level, a tc date with a group 0 means
                        // no hours scheduled for that day.  Forcing it to null will change the behaviour.
                        if (!IsScheduleBlank(dbGroup))
                        {
                            dbGroup.GrpStart1 = oReplaceScheduleFunc.GetInValue(1);
                            dbGroup.GrpStart2 = oReplaceScheduleFunc.GetInValue(2);
                            dbGroup.GrpStart3 = oReplaceScheduleFunc.GetInValue(3);
                            dbGroup.GrpStart4 = oReplaceScheduleFunc.GetInValue(4);
                            dbGroup.GrpStart5 = oReplaceScheduleFunc.GetInValue(5);
                            dbGroup.GrpStart6 = oReplaceScheduleFunc.GetInValue(6);
                            dbGroup.GrpStart7 = oReplaceScheduleFunc.GetInValue(7);
                            dbGroup.GrpEnd1 = oReplaceScheduleFunc.GetOutValue(1);
                            dbGroup.GrpEnd2 = oReplaceScheduleFunc.GetOutValue(2);
                            dbGroup.GrpEnd3 = oReplaceScheduleFunc.GetOutValue(3);
                            dbGroup.GrpEnd4 = oReplaceScheduleFunc.GetOutValue(4);
                            dbGroup.GrpEnd5 = oReplaceScheduleFunc.GetOutValue(5);
                            dbGroup.GrpEnd6 = oReplaceScheduleFunc.GetOutValue(6);
                            dbGroup.GrpEnd7 = oReplaceScheduleFunc.GetOutValue(7);
                        }

                        // New slot 1 takes old slot nNewShift, and each later slot takes the next
                        // old slot, wrapping from 7 back to 1. Example: with nNewShift 6, slots 1
                        // to 7 take old slots 6, 7, 1, 2, 3, 4, 5.
                        dbGroup.GrpReg1 = (DateTime)htPayType[nNewShift];
                        dbGroup.GrpOvt1 = (DateTime)htPayType[nNewShift + 7];
                        dbGroup.GrpOv21 = (DateTime)htSecondPayType[nNewShift];
                        dbGroup.GrpMlIn1 = (DateTime)htSecondPayType[nNewShift + 7];

                        if (++nNewShift > 7)
                        {
                            nNewShift = 1;
                        }
                        dbGroup.GrpReg2 = (DateTime)htPayType[nNewShift];
                        dbGroup.GrpOvt2 = (DateTime)htPayType[nNewShift + 7];
                        dbGroup.GrpOv22 = (DateTime)htSecondPayType[nNewShift];
                        dbGroup.GrpMlIn2 = (DateTime)htSecondPayType[nNewShift + 7];

                        if (++nNewShift > 7)
                        {
                            nNewShift = 1;
                        }
                        dbGroup.GrpReg3 = (DateTime)htPayType[nNewShift];
                        dbGroup.GrpOvt3 = (DateTime)htPayType[nNewShift + 7];
                        dbGroup.GrpOv23 = (DateTime)htSecondPayType[nNewShift];
                        dbGroup.GrpMlIn3 = (DateTime)htSecondPayType[nNewShift + 7];

                        if (++nNewShift > 7)
                        {
                            nNewShift = 1;
                        }
                        dbGroup.GrpReg4 = (DateTime)htPayType[nNewShift];
                        dbGroup.GrpOvt4 = (DateTime)htPayType[nNewShift + 7];
                        dbGroup.GrpOv24 = (DateTime)htSecondPayType[nNewShift];
                        dbGroup.GrpMlIn4 = (DateTime)htSecondPayType[nNewShift + 7];

                        if (++nNewShift > 7)
                        {
                            nNewShift = 1;
                        }
                        dbGroup.GrpReg5 = (DateTime)htPayType[nNewShift];
                        dbGroup.GrpOvt5 = (DateTime)htPayType[nNewShift + 7];
                        dbGroup.GrpOv25 = (DateTime)htSecondPayType[nNewShift];
                        dbGroup.GrpMlIn5 = (DateTime)htSecondPayType[nNewShift + 7];

                        if (++nNewShift > 7)
                        {
                            nNewShift = 1;
                        }
                        dbGroup.GrpReg6 = (DateTime)htPayType[nNewShift];
                        dbGroup.GrpOvt6 = (DateTime)htPayType[nNewShift + 7];
                        dbGroup.GrpOv26 = (DateTime)htSecondPayType[nNewShift];
                        dbGroup.GrpMlIn6 = (DateTime)htSecondPayType[nNewShift + 7];

                        if (++nNewShift > 7)
                        {
                            nNewShift = 1;
                        }
                        dbGroup.GrpReg7 = (DateTime)htPayType[nNewShift];
                        dbGroup.GrpOvt7 = (DateTime)htPayType[nNewShift + 7];
                        dbGroup.GrpOv27 = (DateTime)htSecondPayType[nNewShift];
                        dbGroup.GrpMlIn7 = (DateTime)htSecondPayType[nNewShift + 7];

                        // The pay type fields are always rotated and saved. The start and end
                        // times above are replaced only when the schedule was not blank.
                        dbGroup.Update(sqlConn, sqlTran);
                    }
                    // Runs for every listed group id, even one whose Retrieve failed. It passes
                    // the shared connection and transaction, so this call does not commit, and an
                    // error in it reaches the catch below, which rolls back the whole rotation.
                    UpdateTimecardSchedule((decimal)sqlResult.GetValueAsDecimal("grp_id", nGroup), nPayPeriods, sqlConn, sqlTran);
                }
                sqlTran.Commit();
                bRet = true;
            }
            catch (Exception ex)
            {
                if (sqlTran != null)
                {
                    sqlTran.Rollback();
                }
                WaspLogger.Log(WtLogLevel.logERROR, "Exception in RotateGroupSchedule: " + ex.Message);
                throw ex;
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(sqlConn);
            }
            return bRet;
        }
    }
}
