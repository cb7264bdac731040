/*
 * Serves employee, project, punch and login data to remote callers of the service by reading and
 * writing database tables through the Wt row and query helpers. Single-row lookups set key fields
 * on a Wt row object, call Retrieve and map the row to a return value. List methods instead build
 * a WtSqlSelect, walk the result rows and copy them into CyvaVik data types. Most public methods
 * catch their own exceptions, log them and return a fallback such as null, an empty string, 0, -1,
 * false or the guest security level, so callers must check for these values rather than expect
 * exceptions. No state is kept between calls; each method creates its own query or row objects.
 */
namespace PelriNex
{
    using System;
    using System.ServiceProcess;
    using CyvaVik;
    using Pelmevia.Utility;
    using System.Data.SqlClient;
    using System.Collections;
    using System.Runtime.Remoting;
    using System.Windows.Forms;
    using Pelmevia.DataAccess;
    using Pelmevia.Generated;
    using Pelmevia.JobCostingCommon;


    public partial class PelriNex : ServiceBase, CyvaVikRemoteInterface,CyvaVikDataInterface
    {
        /// <summary>
        /// Keeps a per-employee list of recently used project/subproject pairs in
        /// employee_top10_list, capped at ten rows, by deleting and reinserting rows rather than
        /// updating them. Failures are logged and swallowed, so the caller gets no signal that the
        /// save did not happen.
        /// </summary>
        public void SaveTop10List(CyvaVik.Top10List tl)
        {
            try
            {
                WtTop10List td = new WtTop10List();;
                // The three key fields make Delete and Insert act on the single row identified by
                // employee, project and subproject.
                td.AddKeyField("emp_key");
                td.AddKeyField("project_id");
                td.AddKeyField("subproject_id");

                // Reads the employee's current rows with access_date ascending, so row 0 is the
                // least recently used entry.
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("employee_top10_list");
                sel.AddSelectColumn("*");
                sel.AddWhereCriteria("emp_key", "=", tl.nEmp_key);
                sel.SetOrderBy("access_date asc");
                WtSqlResults res = sel.ExecuteSql();

                // When the list is full, the oldest row is removed before inserting. Example: with
                // 10 rows, row 0 is deleted, leaving 9, and the insert below brings the count back
                // to 10. If the pair being saved was already in the list, the second Delete below
                // removes it too, so the list ends at 9.
                if (res.GetRowCount()>=10)
                {
                    //delete oldest
                    td.EmpKey = res.GetValueAsInt("emp_key", 0);
                    // project_id and subproject_id are read as strings and converted; a
                    // non-numeric value throws and the whole save is abandoned through the catch.
                    td.ProjectId = Convert.ToInt32(res.GetValueAsString("project_id", 0));
                    td.SubprojectId = Convert.ToInt32(res.GetValueAsString("subproject_id", 0));
                    td.Delete();
                }

                td.EmpKey = tl.nEmp_key;
                td.ProjectId = tl.nProject_ID;
                td.SubprojectId = tl.nSubProject_ID;

                // Removes any existing row for the same pair so the insert does not duplicate it;
                // this is what moves a reused pair to the newest position with a fresh access
                // date.
                td.Delete();
                sel.AddWhereCriteria("record_status", "=", 1);
                // The access date is this service's local time, and it is the column both this
                // method and GetTop10List sort on.
                td.AccessDate = DateTime.Now;

                td.Insert();
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error saving top10 list: " + e.ToString());
            }
        }

        /// <summary>
        /// Looks up one employee by badge number, restricted to record_status 1. It returns null
        /// both when no row matches and when the query fails, so callers cannot tell the two apart.
        /// </summary>
        public CyvaVik.EmployeeInfo GetEmployeeInfo1(string sBadgeNumber)
        {
            ArrayList emp = new ArrayList();
            CyvaVik.EmployeeInfo emp_info;

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("employee");
                sel.AddSelectColumn("*");
                sel.AddWhereCriteria("badge_no", "=", sBadgeNumber);
                // MaxRows 1 means duplicate badge numbers still yield a single row, taken in
                // whatever order the database returns.
                sel.MaxRows = 1;


                sel.AddWhereCriteria("record_status", "=", 1);
                
                WtSqlResults res = sel.ExecuteSql();
                // With MaxRows 1 the count is 0 or 1; zero falls through to return null.
                if (res.RowCount == 1)
                {
                    emp_info = new CyvaVik.EmployeeInfo();
                    emp_info.sBadgeNumber = res.GetValueAsString("badge_no", 0);
                    emp_info.sLastName = res.GetValueAsString("emp_lname", 0);
                    emp_info.sFirstName = res.GetValueAsString("emp_fname", 0);
                    emp_info.sMiddleName = res.GetValueAsString("emp_mname", 0);
                    emp_info.sEmployeeNumber = res.GetValueAsString("emp_id", 0);
                    emp_info.nSecurityLevel = res.GetValueAsInt("emp_securitylevel", 0);
                    // nPCPunchView is preset to 0 so that if reading emp_pcpunch_view throws, the
                    // swallowed exception leaves 0 instead of aborting the whole lookup.
                    emp_info.nPCPunchView = 0;

                    try
                    {
                        emp_info.nPCPunchView = res.GetValueAsInt("emp_pcpunch_view", 0);
                    }
                    catch { }
                    
                    return emp_info;
                }
                return null;
                
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get employee info: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Same field mapping as GetEmployeeInfo1 but keyed on emp_key; the two bodies must be
        /// changed together when EmployeeInfo gains or loses fields.
        /// </summary>
        public CyvaVik.EmployeeInfo GetEmployeeInfoFromKey(int nEmpKey)
        {
            ArrayList emp = new ArrayList();
            CyvaVik.EmployeeInfo emp_info;

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("employee");
                sel.AddSelectColumn("*");
                sel.AddWhereCriteria("emp_key", "=", nEmpKey);
                sel.MaxRows = 1;


                sel.AddWhereCriteria("record_status", "=", 1);

                WtSqlResults res = sel.ExecuteSql();
                if (res.RowCount == 1)
                {
                    emp_info = new CyvaVik.EmployeeInfo();
                    emp_info.sBadgeNumber = res.GetValueAsString("badge_no", 0);
                    emp_info.sLastName = res.GetValueAsString("emp_lname", 0);
                    emp_info.sFirstName = res.GetValueAsString("emp_fname", 0);
                    emp_info.sMiddleName = res.GetValueAsString("emp_mname", 0);
                    emp_info.sEmployeeNumber = res.GetValueAsString("emp_id", 0);
                    emp_info.nSecurityLevel = res.GetValueAsInt("emp_securitylevel", 0);
                    emp_info.nPCPunchView = 0;

                    try
                    {
                        emp_info.nPCPunchView = res.GetValueAsInt("emp_pcpunch_view", 0);
                    }
                    catch { }

                    return emp_info;
                }
                return null;

            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get employee info: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Delegates to WaspTimeRules without a try/catch, so unlike most methods here any
        /// exception reaches the caller.
        /// </summary>
        public int[] GetWorkForKeyList(int empKey)
        {
            WaspTimeRules rr = new WaspTimeRules();
            return rr.GetWorkForKeyList(empKey);
        }

        /// <summary>
        /// Also delegates with no catch; errors propagate to the caller.
        /// </summary>
        public CyvaVik.EmployeeData[] GetWorkForList(int empKey)
        {
            WaspTimeRules rr = new WaspTimeRules();
            return rr.GetWorkForList(empKey);
        }

        /// <summary>
        /// Returns all active employees ordered by badge number. An empty result gives an empty
        /// array, while a failure gives null.
        /// </summary>
        public CyvaVik.EmployeeInfo[] GetEmployeeInfo()
        {
            ArrayList emp = new ArrayList();
            CyvaVik.EmployeeInfo emp_info;

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("employee");
                sel.AddSelectColumn("*");
                // record_status 1 and status "A" together select active employees; the badge and
                // key lookups further down check only record_status.
                int nStatus = 1;
                sel.AddWhereCriteria("record_status", "=", nStatus);
                string sCurrent = "A";
                sel.AddWhereCriteria("status", "=", sCurrent);
                sel.SetOrderBy("badge_no");



                WtSqlResults res = sel.ExecuteSql();
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    // Unlike the single-employee lookups, nPCPunchView is not read here, so each
                    // entry keeps that field's default value.
                    emp_info = new CyvaVik.EmployeeInfo();
                    emp_info.sBadgeNumber = res.GetValueAsString("badge_no",i);
                    emp_info.sLastName = res.GetValueAsString("emp_lname", i);
                    emp_info.sFirstName = res.GetValueAsString("emp_fname", i);
                    emp_info.sMiddleName = res.GetValueAsString("emp_mname", i);
                    emp_info.sEmployeeNumber = res.GetValueAsString("emp_id", i);
                    emp_info.nSecurityLevel = res.GetValueAsInt("emp_securitylevel", i);
                    emp.Add(emp_info);
                }

                // ArrayList.ToArray with the element type produces a typed array that can be cast
                // directly to EmployeeInfo[].
                CyvaVik.EmployeeInfo[] ret = (CyvaVik.EmployeeInfo[])emp.ToArray(typeof(CyvaVik.EmployeeInfo));
                
                return ret;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get employee info: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the employee's stored rows newest first, the reverse of the order SaveTop10List
        /// reads them in. No row limit is applied here; the size depends on what SaveTop10List left
        /// in the table.
        /// </summary>
        public CyvaVik.Top10List[] GetTop10List(int nEmp_Key)
        {
            ArrayList emp = new ArrayList();
            CyvaVik.Top10List emp_info;

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("employee_top10_list");
                sel.AddSelectColumn("*");
                
                sel.AddWhereCriteria("emp_key", "=", nEmp_Key);

                sel.SetOrderBy("access_date desc");
                
                WtSqlResults res = sel.ExecuteSql();
                for (int i = 0; i < res.GetRowCount(); i++)
                {
                    emp_info = new CyvaVik.Top10List();
                    emp_info.nEmp_key = res.GetValueAsInt("emp_key", i);
                    // Converting through a string means a non-numeric id throws, and the whole
                    // list comes back null instead of a partial list.
                    emp_info.nProject_ID = Convert.ToInt32(res.GetValueAsString("project_id", i));
                    emp_info.nSubProject_ID = Convert.ToInt32(res.GetValueAsString("subproject_id", i));
                    
                    emp.Add(emp_info);
                }

                CyvaVik.Top10List[] ret = (CyvaVik.Top10List[])emp.ToArray(typeof(CyvaVik.Top10List));

                return ret;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get top10 list: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the project name for the id, or an empty string when the project is not found or
        /// the lookup fails.
        /// </summary>
        public string GetProjectName(int nProjectID)
        {
            try
            {
                WtProjects proj = new WtProjects();
                proj.AddKeyField("project_id");
                proj.ProjectId = nProjectID;

                if (proj.Retrieve())
                {
                    return proj.ProjectName;
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting project name: " + e.ToString());
                return "";
            }
            
        }

        /// <summary>
        /// Looks the pair up in the active-subprojects view, so an inactive subproject yields an
        /// empty string just like a missing one.
        /// </summary>
        public string GetSubProjectName(int nProjectID,int nSubProjectID)
        {
            try
            {
                WtvAllActiveSubprojects sp = new WtvAllActiveSubprojects();
                sp.AddKeyField("project_id");
                sp.ProjectId= nProjectID;
                sp.AddKeyField("subproject_id");
                sp.SubprojectId = nSubProjectID;

                if (sp.Retrieve())
                {
                    return sp.SubprojectName;
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting subproject name: " + e.ToString());
                return "";
            }
        }

        /// <summary>
        /// GetJobNumber()
        /// </summary>
        public string GetJobNumber(int nProjectID, int nSubProjectID)
        {
            // Uses the same view and keys as GetSubProjectName but returns the job number; an
            // empty string covers both not found and error.
            try
            {
                WtvAllActiveSubprojects sp = new WtvAllActiveSubprojects();
                sp.AddKeyField("project_id");
                sp.ProjectId = nProjectID;
                sp.AddKeyField("subproject_id");
                sp.SubprojectId = nSubProjectID;

                if (sp.Retrieve())
                {
                    return sp.JobNumber;
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting subproject name: " + e.ToString());
                return "";
            }
        }

        /// <summary>
        /// Lists every row of vAllActiveSubprojects, ordered by project and subproject. job_number
        /// is converted to decimal through its string form, so one unconvertible value makes the
        /// whole call return null.
        /// </summary>
        public CyvaVik.SubProjectInfo[] GetAllSubProjects()
        {
            ArrayList allsubProjs = new ArrayList();

            CyvaVik.SubProjectInfo subproj;

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("vAllActiveSubprojects");
                sel.AddSelectColumn("*");
                sel.SetOrderBy("project_id");
                sel.SetOrderBy("subproject_id");
                
                WtSqlResults res = sel.ExecuteSql();
                int nRows=res.GetRowCount();
                for (int i=0; i < nRows; i++)
                {
                    subproj = new CyvaVik.SubProjectInfo();
                    subproj.sProjectName = res.GetValueAsString("project_name", i);
                    subproj.sSubprojectName = res.GetValueAsString("subproject_name", i);
                    subproj.nProject_ID = res.GetValueAsInt("project_id", i);
                    subproj.nSubProject_ID = res.GetValueAsInt("subproject_id", i);
                    subproj.nJobNumber = Convert.ToDecimal(res.GetValueAsString("job_number", i));
                    allsubProjs.Add(subproj);
                }

                CyvaVik.SubProjectInfo[] ret = (CyvaVik.SubProjectInfo[])allsubProjs.ToArray(typeof(CyvaVik.SubProjectInfo));

                return ret;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error Get All Subprojects: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Stores one login record per machine: the old row is deleted and a new one inserted,
        /// which acts as an upsert keyed on machine. The password is stored through
        /// WaspCrypt.Encrypt and reversed by GetLoginInfo.
        /// </summary>
        public void SaveLoginInfo(CyvaVik.LoginInfo li)
        {
            try
            {
                WtLoginInfo li_row = new WtLoginInfo(); ;
                li_row.AddKeyField("machine");
                // The machine name is the only key, so each machine keeps a single saved login
                // whichever user saved it last.
                li_row.Machine= li.sMachineName;
                li_row.Delete();
                li_row.UserName= li.sUserName;
                li_row.Password= WaspCrypt.Encrypt(li.sPassword);
                li_row.SavePassword= li.bSavePassword;
                li_row.Insert();
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error saving login info: " + e.ToString());
            }
        }

        /// <summary>
        /// Blank values are set before the lookup so the caller always gets a fully defined
        /// LoginInfo: blanks when no row exists for the machine or the read fails, and the stored
        /// values otherwise.
        /// </summary>
        public void GetLoginInfo(string sMachine, ref CyvaVik.LoginInfo li)
        {
            li.sMachineName = "";
            li.sUserName= "";
            li.sPassword= "";
            li.bSavePassword= false;  

            try
            {
                WtLoginInfo LogInfo = new WtLoginInfo();
                LogInfo.AddKeyField("machine");
                LogInfo.Machine = sMachine;
                if (LogInfo.Retrieve())
                {
                    li.sMachineName = LogInfo.Machine;
                    li.sUserName = LogInfo.UserName;
                    // Decrypt mirrors the Encrypt call in SaveLoginInfo, so rows written elsewhere
                    // must use the same WaspCrypt scheme to be read back.
                    li.sPassword = WaspCrypt.Decrypt(LogInfo.Password);
                    li.bSavePassword = LogInfo.SavePassword;
                }
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting login info: " + e.ToString());
            }
        }

        /// <summary>
        /// Returns the stored security level for the key and falls back to the guest level when the
        /// employee is missing or the read fails, so an unknown key never gets more than guest
        /// level from this method.
        /// </summary>
        public int GetEmployeeSecutityLevel(int emp_key)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = emp_key;
                if (emp.Retrieve())
                {
                    return emp.EmpSecuritylevel;
                }

                return (int)eSecurityLevel.eGuest;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error in GetEmployeeSecutityLevel: " + e.ToString());
                return (int)eSecurityLevel.eGuest;
            }
        }

        /// <summary>
        /// Same as the key overload but matches on emp_login; no record_status filter is applied,
        /// so rows with any record_status can match.
        /// </summary>
        public int GetEmployeeSecutityLevel(string sLoginName)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_login");
                emp.EmpLogin= sLoginName;
                if (emp.Retrieve())
                {
                    return emp.EmpSecuritylevel;
                }

                return (int)eSecurityLevel.eGuest;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error in GetEmployeeSecutityLevel: " + e.ToString());
                return (int)eSecurityLevel.eGuest;
            }
        }

        /// <summary>
        /// Two-step lookup: the employee row supplies GroupId, which is then used to read the group
        /// name. A miss at either step returns an empty string.
        /// </summary>
        public string GetEmployeeGroup(int emp_key)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = emp_key;
                if (emp.Retrieve())
                {
                    WtGroups grp = new WtGroups();
                    grp.AddKeyField("grp_id");
                    grp.GrpId= emp.GroupId;
                    if (grp.Retrieve())
                    {
                        return grp.GrpName;
                    }
                    return "";
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting user password: " + e.ToString());
                return "";
            }
        }


        /// <summary>
        /// Same two-step pattern as GetEmployeeGroup, going through DeptId to the department name.
        /// </summary>
        public string GetEmployeeDepartment(int emp_key)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = emp_key;
                if (emp.Retrieve())
                {
                    WtDepartment dep = new WtDepartment();
                    dep.AddKeyField("dept_id");
                    dep.DeptId= emp.DeptId;
                    if (dep.Retrieve())
                    {
                        return dep.DeptName;
                    }
                    return "";
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting user password: " + e.ToString());
                return "";
            }
        }

        /// <summary>
        /// Formats as last name, comma and space, then first name, for example "Last, First"; an
        /// empty string means not found or error.
        /// </summary>
        public string GetEmployeeName(int emp_key)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey= emp_key;
                if (emp.Retrieve())
                {
                    return emp.EmpLname + ", " + emp.EmpFname;
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting user password: " + e.ToString());
                return "";
            }
        }

        /// <summary>
        /// Adds the middle name only when it is non-empty, giving "Last, First, Middle" or "Last,
        /// First".
        /// </summary>
        public string GetEmployeeFullName(int emp_key)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = emp_key;
                string nameString;
                if (emp.Retrieve())
                {
                    if (!string.IsNullOrEmpty(emp.EmpMname))
                    {
                        nameString = emp.EmpLname + ", " + emp.EmpFname + ", " + emp.EmpMname;
                    }
                    else
                    {
                        nameString = emp.EmpLname + ", " + emp.EmpFname;
                    }
                    return nameString;
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting user password: " + e.ToString());
                return "";
            }
        }

        /// <summary>
        /// Matches only active employees (record_status 1, status "A") with this login and returns
        /// the decrypted stored password. When no active row matches or the read fails, it returns
        /// a string of spaces instead.
        /// </summary>
        public string GetUserPassword(string sName)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_login");
                emp.AddKeyField("record_status");
                emp.AddKeyField("status");
                emp.EmpLogin = sName;
                emp.RecordStatus = 1;
                emp.Status = "A";
                if (emp.Retrieve())
                {
                    return WaspCrypt.Decrypt(emp.EmpPassword);
                }
                return "       ";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting user password: " + e.ToString());
                return "         ";
            }
        }

        /// <summary>
        /// Encrypts the new password and updates the employee row found by login. Returns true only
        /// when the row was found and Update did not throw. Unlike GetUserPassword, no
        /// record_status or status filter is applied.
        /// </summary>
        public bool SetUserPassword(string sName, string sPassword)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_login");
                emp.EmpLogin = sName;
                if (emp.Retrieve())
                {
                    emp.AddKeyField("emp_login");
                    emp.EmpLogin = sName;
                    emp.EmpPassword = WaspCrypt.Encrypt(sPassword);
                    emp.Update();
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting user password: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Badge number for a login name, with an empty string for not found or error.
        /// </summary>
        public string GetBadgeNumberFromLoginName(string sLoginName)
        {
            try
            {
                WtEmployee wtEmp = new WtEmployee();
                wtEmp.AddKeyField("emp_login");
                wtEmp.EmpLogin = sLoginName;

                if (wtEmp.Retrieve())
                {
                    return wtEmp.BadgeNo;
                }
                return "";
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting employee badge number: " + e.ToString());
                return "";
            }
        }

        /// <summary>
        /// GetEmployeeKeyFromBadgeNumber()
        /// </summary>
        public int GetEmployeeKeyFromBadgeNumber(string sBadgeNumber)
        {
            try
            {
                // Only rows with record_status 1 match; 0 is returned both for not found and for
                // errors, so callers treat 0 as no employee.
                WtEmployee wtEmp = new WtEmployee();
                wtEmp.AddKeyField("badge_no");
                wtEmp.BadgeNo = sBadgeNumber;
                wtEmp.AddKeyField("record_status");
                wtEmp.RecordStatus = 1;

                if (wtEmp.Retrieve())
                {
                    return wtEmp.EmpKey;
                }

                return 0;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting employee_id: " + e.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Returns EmpPcpunchView for an active badge, or 0 when not found or on error, the same
        /// default the EmployeeInfo lookups use.
        /// </summary>
        public int GetpcPunchOrWebLevelFromBadgeNumber(string sBadgeNumber)
        {
            try
            {
                WtEmployee wtEmp = new WtEmployee();
                wtEmp.AddKeyField("badge_no");
                wtEmp.BadgeNo = sBadgeNumber;
                wtEmp.AddKeyField("record_status");
                wtEmp.RecordStatus = 1;

                if (wtEmp.Retrieve())
                {
                    return wtEmp.EmpPcpunchView;
                }

                return 0;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting pcpunch/web access level from DB: " + e.ToString());
                return 0;
            }
        }

        /// <summary>
        /// GetEmployeeIdFromKey()
        /// </summary>
        public decimal GetEmployeeIdFromKey(int nEmpKey)
        {
            // Returns EmpId for an active employee key; 0 stands for both not found and failure.
            try
            {
                WtEmployee wtEmp = new WtEmployee();
                wtEmp.AddKeyField("emp_key");
                wtEmp.EmpKey= nEmpKey;
                wtEmp.AddKeyField("record_status");
                wtEmp.RecordStatus = 1;

                if (wtEmp.Retrieve())
                {
                    return wtEmp.EmpId;
                }

                return 0;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error geting employee_id: " + e.ToString());
                return 0;
            }
        }

        /// <summary>
        /// GetPayPeriod()
        /// </summary>
        public void GetPayPeriod(int nPayPeriod, ref DateTime dtFrom, ref DateTime dtTo)
        {
            // Thin wrapper over CyvaVik.Members.GetPayPeriod. On failure it logs and returns
            // without any signal, so dtFrom and dtTo hold whatever values they had when the
            // exception was thrown.
            try
            {
                CyvaVik.Members.GetPayPeriod(nPayPeriod,ref dtFrom,ref dtTo);
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error confirming employee badge number: " + e.ToString());
                return;
            }
        }
        
        /// <summary>
        /// EmployeeNumberConfirm()
        /// </summary>
        public bool EmployeeNumberConfirm(string sEmployeeNumber)
        {
            // The value is matched against badge_no of rows with record_status 1; true means such
            // a row exists.
            try
            {
                WtEmployee wtEmp = new WtEmployee();
                wtEmp.AddKeyField("badge_no");
                wtEmp.BadgeNo = sEmployeeNumber;
                wtEmp.AddKeyField("record_status");
                wtEmp.RecordStatus = 1;
                
                if (wtEmp.Retrieve())
                {
                    return true;
                }

                //didn't find it, return false
                return false;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error confirming employee badge number: " + e.ToString());
                return false;
            }
        }


        /// <summary>
        /// JobNumberConfirm()
        /// </summary>
        public bool JobNumberConfirm(string sJobNumber)
        {
            // Accepts special job codes before touching the database, then accepts any job number
            // present in the active-subprojects view; everything else, and any error, gives false.
            try
            {
                //first check for special job codes, if its special code, return true
                if (PunchDataRules.IsJobCodeString_NC(sJobNumber))
                {
                    return true;
                }

                if (sJobNumber.Equals(PunchDataRules.JobCode_NJ))
                {
                    return true;
                }
             

                WtvAllActiveSubprojects subPrj = new WtvAllActiveSubprojects();
                subPrj.AddKeyField("job_number");
                subPrj.JobNumber = sJobNumber;
                
                if (subPrj.Retrieve())
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error confirming job number: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// GetInOutStatus()
        /// </summary>
        public int GetInOutStatus(string sBadgeNumber)
        {
            // Returns -1 when no active employee has the badge or the lookup fails, 0 when
            // WaspTimeRules reports the employee as out, and 1 otherwise.
            try
            {
                WtEmployee wtEmp = new WtEmployee();
                wtEmp.AddKeyField("badge_no");
                wtEmp.BadgeNo= sBadgeNumber;
                wtEmp.AddKeyField("record_status");
                wtEmp.RecordStatus= 1;
                
                if (wtEmp.Retrieve())
                {
                    int nEmpKey=wtEmp.EmpKey;
                    WaspTimeRules rr = new WaspTimeRules();
                    if (rr.EmployeeIsOut(nEmpKey))
                    {
                        return 0;
                    }
                    return 1;
                }
                return -1;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error Get In Out Status: " + e.ToString());
                return -1;
            }
        }


        /// <summary>
        /// True when dEntry falls between midnight of dToday and 24 hours later, with both ends
        /// included. Example: 23:30 on that day gives 23.5 hours and true, the following midnight
        /// gives exactly 24.0 and true, and 23:59 the day before gives a negative span and false.
        /// </summary>
        private bool IsTodaysEntry(DateTime dEntry, DateTime dToday)
        {
            //first set up time to midnight
            DateTime d = new DateTime(dToday.Year, dToday.Month, dToday.Day, 0, 0, 0);

            //subtract today's midnight from the date in the punch entry
            TimeSpan tsHours = dEntry - d;
            if (tsHours.TotalSeconds >= 0 && tsHours.TotalHours <= 24.0)
            {
                return true;
            }

            return false;
        }


        public CyvaVik.PunchHistory[] GetHistoryToday(string sBadgeNumber,DateTime dToday)
        {
            ArrayList al = new ArrayList();
            CyvaVik.PunchHistory ph;

            try
            {
                // Fetches this badge's punches from the previous midnight through the next one,
                // newest first, so both today's and yesterday's punches are in the set.
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("punch_data");
                sel.AddSelectColumn("*");
                sel.AddWhereCriteria("badge_no", "=", sBadgeNumber);
                DateTime dtMidnight = new DateTime(dToday.Year, dToday.Month, dToday.Day, 0, 0, 0);
                sel.AddWhereCriteria("punch_timestamp", ">=", dtMidnight.AddDays(-1.0));
                sel.AddWhereCriteria("punch_timestamp", "<=", dtMidnight.AddDays(1.0));
                sel.SetOrderBy("punch_timestamp desc");
                
                WtSqlResults res = sel.ExecuteSql();

                int nCount = res.GetRowCount();
                // No punches in the window gives null rather than an empty array.
                if (nCount == 0)
                    return null;

                //look for first today's entry
                DateTime dFirstEntry = res.GetValueAsDateTime("punch_timestamp", 0);
                int nIndex = 0;
                // nIndex ends up as the number of newest rows returned. An odd count whose newest
                // punch is today is treated as starting with one unpaired punch, which is counted
                // first.
                if (nCount % 2 != 0 && IsTodaysEntry(dFirstEntry, dToday))
                {
                    nIndex = 1;
                }

                
                // Walks down the rows two at a time while the entry at nIndex is from today. The
                // loop runs up to nCount turns but advances only when the current entry is today;
                // once it is not, the remaining turns change nothing.
                if(nIndex < (nCount -1))
                {
                    dFirstEntry = res.GetValueAsDateTime("punch_timestamp", nIndex);
                    DateTime dSecondEntry = res.GetValueAsDateTime("punch_timestamp", nIndex + 1);
                    
                    for (int i = 0; i < nCount; i++)
                    {
                        if (IsTodaysEntry(dFirstEntry, dToday))
                        {
                            nIndex = nIndex +2;
                            if (nIndex > (nCount - 1))
                                break;

                            dFirstEntry = res.GetValueAsDateTime("punch_timestamp", nIndex);
                            dSecondEntry = res.GetValueAsDateTime("punch_timestamp", nIndex + 1);
                        }
                    }
                }
                

                // Example with 5 rows, newest first: today 17:00, today 12:00, today 08:00,
                // yesterday 17:00, yesterday 08:00. The count is odd and row 0 is today, so nIndex
                // starts at 1. Row 1 is today, so nIndex becomes 3. Row 3 is yesterday, so rows 0
                // to 2 are returned. With 4 rows all from today, nIndex goes 0, 2, then 4 and
                // breaks, returning all 4. A nIndex of 0 returns an empty array.
                for (int i = 0; i < nIndex; i++)
                {
                    ph = new CyvaVik.PunchHistory();
                    ph.dPunchData = res.GetValueAsDateTime("punch_timestamp", i);
                    ph.sJobNumber = res.GetValueAsString("job_code", i).ToString();
                    
                    al.Add(ph);
                }

                CyvaVik.PunchHistory[] ret = (CyvaVik.PunchHistory[])al.ToArray(typeof(CyvaVik.PunchHistory));

                return ret;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get history: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns job_punches rows for the badge's employee with punch_date between the two dates
        /// inclusive; .Date drops any time of day from the inputs. An empty result gives null, as
        /// does any conversion failure.
        /// </summary>
        public CyvaVik.JobHours[] GetJobHours(string sBadgeNumber, DateTime dtFromDate, DateTime dtToDate)
        {
            ArrayList al = new ArrayList();
            CyvaVik.JobHours jh;

            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("job_punches");
                sel.AddSelectColumn("*");
                // The badge is turned into an emp_key through PunchDataRules because job_punches
                // is filtered on emp_key.
                sel.AddWhereCriteria("emp_key", "=", PunchDataRules.GetEmpKeyFromBadge(sBadgeNumber));
                sel.AddWhereCriteria("punch_date", ">=", dtFromDate.Date);
                sel.AddWhereCriteria("punch_date", "<=", dtToDate.Date);
                

                WtSqlResults res = sel.ExecuteSql();

                int nCount = res.GetRowCount();
                if (nCount == 0)
                    return null;


                for (int i = 0; i < nCount; i++)
                {
                    jh = new CyvaVik.JobHours();
                    jh.dJobHours = Convert.ToDouble(res.GetValueAsString("total_hours", i));
                    jh.sJobNumber = res.GetValueAsString("job_number", i).ToString();
                    jh.dtPunchDate = res.GetValueAsDateTime("punch_date", i);
                    
                    al.Add(jh);
                }

                CyvaVik.JobHours[] ret = (CyvaVik.JobHours[])al.ToArray(typeof(CyvaVik.JobHours));

                return ret;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get Job Hours: " + e.ToString());
                return null;
            }
        }

        /// <summary>
        /// LoginRequired()
        /// </summary>
        public bool LoginRequired()
        {
            // Reads the single global settings row with sys_id 1; login is required only when
            // SysLogonReq equals 1. A missing row, any other value or a read error all mean not
            // required.
            try
            {
                WtGlobals globalRow = new WtGlobals();
                globalRow.AddKeyField("sys_id");
                globalRow.SysId = 1;

                if (globalRow.Retrieve())
                {
                    if (globalRow.SysLogonReq == 1)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get LoginRequired: " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// GetNumberOfEmployess()
        /// </summary>
        public int GetNumberOfEmployees()
        {
            // Counts every row of the employee table with no record_status or status filter, so
            // inactive employees are included; -1 signals a failure. The count comes from fetching
            // all rows with a select of every column.
            try
            {
                WtSqlSelect sel = new WtSqlSelect();
                sel.AddFromTable("employee");
                sel.AddSelectColumn("*");
                WtSqlResults res = sel.ExecuteSql();

                return res.GetRowCount();
            }
            catch (Exception e)
            {
                Log(WtLogLevel.err, "Error get number of employees: " + e.ToString());
                return -1;
            }
        }
      
    }
}
