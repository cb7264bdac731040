/*
 * Four employee report lists, each a subclass of WtEmployeeList, build a WtSqlSelect over the
 * employee, department and groups tables and then adjust the Janus GridEX grid that shows the
 * result. Each GetQueryString picks rows by record status and by the logged-in employee held in
 * Members. Admins get extra personal columns and every row. Other users see only their own row
 * plus the keys returned by GetWorkForKeyList. Computed aliases in the query (anniversary_month,
 * next_review_month, Supervisor Name) are the columns that InitGridSetUp later groups on, so the
 * two methods of each class must agree on those names. Each InitGridSetUp runs the base setup
 * first and changes the grid only when that succeeds.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Janus.Windows.GridEX;

using CyvaVik;
using Pelmevia.DataAccess;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Summary description for WtPhoneExtensionList.
	/// </summary>
	public class WtPhoneExtensionList : WtEmployeeList
	{
		#region Public Member Function
		/// <summary>
		/// This function generates a common query used for reports - executives, directors...
		/// Caller typically set extra expected fields.
		/// </summary>
		public override WtSqlSelect GetQueryString (int nRecordStatus)
		{
			// Every call builds a new select object, so no columns or criteria carry over from an
			// earlier call.
			Pelmevia.DataAccess.WtSqlSelect sSQL = new Pelmevia.DataAccess.WtSqlSelect();

			// The three tables are listed without join syntax. The join conditions are appended to
			// the WHERE text at the end of the method, and without them the query would return a
			// cross product.
			sSQL.AddFromTable("employee");
			sSQL.AddFromTable("department");
			sSQL.AddFromTable("groups");
			sSQL.AddSelectColumn("emp_key");
			sSQL.AddSelectColumn("emp_lname");
			sSQL.AddSelectColumn("emp_fname");
			sSQL.AddSelectColumn("emp_mname");

			sSQL.AddSelectColumn("office_phone");
			sSQL.AddSelectColumn("emp_id");
			sSQL.AddSelectColumn("badge_no");
			sSQL.AddSelectColumn("grp_name");
			sSQL.AddSelectColumn("dept_name");
			sSQL.AddSelectColumn("emp_job");
			sSQL.AddSelectColumn("start_date");
			sSQL.AddSelectColumn("termination_date");
			sSQL.AddSelectColumn("next_review");
			sSQL.AddSelectColumn("emp_job_description");
			sSQL.AddSelectColumn("hourly_emp");
			sSQL.AddSelectColumn("full_time_emp");

			
			// The map turns stored status codes into display labels. The helper takes the source
			// column, the map and the alias that the result column will have in the grid.
			Hashtable hashTemp = new System.Collections.Hashtable();
			hashTemp.Add ("A", "Active");
			hashTemp.Add ("I", "Inactive");
			hashTemp.Add ("L", "Leave");
			sSQL.AddSelectColumn(WtSqlSelect.BuildStringCaseSelect("status", hashTemp, "status"));
			sSQL.AddSelectColumn("email");
			sSQL.AddSelectColumn("emp_login");
			sSQL.AddSelectColumn("salary");
			// emp_securitylevel: could clash with other table
			hashTemp = new System.Collections.Hashtable();
			hashTemp.Add (1, "Admin");
			hashTemp.Add (2, "Manager");
			hashTemp.Add (3, "Employee");
			// Hashtable.Add throws on a duplicate key. Each map therefore starts from a new table,
			// because adding key 1 again to the security-level map would fail.
			sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.emp_securitylevel", hashTemp, "emp_securitylevel"));
			hashTemp = new System.Collections.Hashtable();
			hashTemp.Add (1, "Normal");
			hashTemp.Add (2, "Archived");
			hashTemp.Add (3, "Deleted");
			sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect ("employee.record_status", hashTemp, "record_status"));

			// The record filter always gets a value here, so later text can begin with " and".
			// ARCHIVED gives record_status=2, and any other value gives record_status=1. For
			// example, ACTIVE gives "employee.record_status=1 and status='A'".
			string sWhere = "";
			if (nRecordStatus != Members.ARCHIVED) 
			{
				sWhere = "employee.record_status=1";
				if (nRecordStatus == Members.ACTIVE)
				{
					sWhere = sWhere + " and status='A'";
				}
			}
			else 
			{
				sWhere = "employee.record_status=2";
			}
			// An EmpKey of 0 skips both branches: no personal columns are added and rows are not
			// limited to any employee.
			if (Members.m_LoggedInEmployee.EmpKey != 0)
			{
				// Admins get address, social security, phone and birth date columns, and race only
				// when UseDemographics is set. Their row set is not narrowed.
				if (Members.m_LoggedInEmployee.EmpSecuritylevel == Members.ADMIN)
				{
					sSQL.AddSelectColumn("street");
					sSQL.AddSelectColumn("street_2");
					sSQL.AddSelectColumn("city");
					sSQL.AddSelectColumn("state");
					sSQL.AddSelectColumn("zip_code");
					sSQL.AddSelectColumn("ss_number");
					if (Members.UseDemographics)
					{
						sSQL.AddSelectColumn("race");
					}
					sSQL.AddSelectColumn("phone");
					sSQL.AddSelectColumn("birth_date");
				}
				else 
				{
					// A non-admin is limited to their own key plus the keys returned for it. For
					// example, key 7 with result [12, 15] appends " and emp_key IN  ( 7,12,15 ) ".
					// A null result leaves just "( 7 )".
					int iEmpKey = Members.m_LoggedInEmployee.EmpKey;
					int[] arrSubordinates = Members.m_RemoteObject.GetWorkForKeyList (iEmpKey);
					sWhere += " and emp_key IN  ( ";
					sWhere += iEmpKey.ToString();
					if (arrSubordinates != null)
					{
						for (int i = 0; i < arrSubordinates.Length; i++) 
						{
							sWhere += ",";
							sWhere += arrSubordinates[i].ToString();
						}
					}
					sWhere += " ) ";
				}
			}
			// These join conditions turn the comma-listed tables into an inner join. An employee
			// whose group or department has no match is dropped.
			sWhere += " and employee.group_id=groups.grp_id";
			sWhere += " and employee.dept_id=department.dept_id";
			// The whole filter goes in as one criterion string.
			sSQL.AddWhereCriteria (sWhere);

			return sSQL;
		}

        public override bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            // The base setup runs first. The changes below apply only when it returns true, and
            // its result is passed back unchanged.
            bool bResult = base.InitGridSetUp(grid);
            if (bResult)
            {
                // The Contains checks leave the grid alone when a column is not there, such as one
                // the query did not select.
                if (grid.RootTable.Columns.Contains("office_phone"))
                {
                    grid.RootTable.Columns["office_phone"].Visible = true;
                }
                if (grid.RootTable.Columns.Contains("grp_name"))
                {
                    grid.RootTable.Columns["grp_name"].Visible = false;
                }

                // Grouping is switched on only when some group is already defined on the root
                // table, for instance by the base setup.
                grid.EnableGrouping = grid.RootTable.Groups.Count > 0;
            }
            return bResult;
        }
		#endregion
	}
	/// <summary>
	/// Summary description for WtAnniversaryList.
	/// </summary>
	public class WtAnniversaryList : WtEmployeeList
	{
		#region Public Member Function
		/// <summary>
		/// This function generates a common query used for reports - executives, directors...
		/// Caller typically set extra expected fields.
		/// </summary>
		public override WtSqlSelect GetQueryString (int nRecordStatus)
		{
			// This follows the same query pattern as the phone list, with start_date selected
			// earlier and a computed month column added.
			Pelmevia.DataAccess.WtSqlSelect sSQL = new Pelmevia.DataAccess.WtSqlSelect();

			sSQL.AddFromTable("employee");
			sSQL.AddFromTable("department");
			sSQL.AddFromTable("groups");
			sSQL.AddSelectColumn("emp_key");
			sSQL.AddSelectColumn("emp_lname");
			sSQL.AddSelectColumn("emp_fname");
			sSQL.AddSelectColumn("emp_mname");
			sSQL.AddSelectColumn("start_date");

			sSQL.AddSelectColumn("emp_id");
			sSQL.AddSelectColumn("badge_no");
			sSQL.AddSelectColumn("grp_name");
			sSQL.AddSelectColumn("dept_name");
			sSQL.AddSelectColumn("office_phone");
			sSQL.AddSelectColumn("emp_job");
			sSQL.AddSelectColumn("termination_date");
			sSQL.AddSelectColumn("next_review");
			sSQL.AddSelectColumn("emp_job_description");
			sSQL.AddSelectColumn("hourly_emp");
			sSQL.AddSelectColumn("full_time_emp");

			
			Hashtable hashTemp = new System.Collections.Hashtable();
			hashTemp.Add ("A", "Active");
			hashTemp.Add ("I", "Inactive");
			hashTemp.Add ("L", "Leave");
			sSQL.AddSelectColumn(WtSqlSelect.BuildStringCaseSelect("status", hashTemp, "status"));
			sSQL.AddSelectColumn("email");
			sSQL.AddSelectColumn("emp_login");
			sSQL.AddSelectColumn("salary");
			// emp_securitylevel: could clash with other table
			hashTemp = new System.Collections.Hashtable();
			hashTemp.Add (1, "Admin");
			hashTemp.Add (2, "Manager");
			hashTemp.Add (3, "Employee");
			sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.emp_securitylevel", 
												hashTemp, "emp_securitylevel"));
			hashTemp = new System.Collections.Hashtable();
			hashTemp.Add (1, "Normal");
			hashTemp.Add (2, "Archived");
			hashTemp.Add (3, "Deleted");
			sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect ("employee.record_status", 
												hashTemp, "record_status"));
			// The alias anniversary_month is the column InitGridSetUp groups on, so a rename must
			// be made in both places. It is added before the admin-only columns and is present for
			// every user.
			sSQL.AddSelectColumn("Month(start_date) as anniversary_month");
			string sWhere = "";
			if (nRecordStatus != Members.ARCHIVED) 
			{
				sWhere = "employee.record_status=1";
				if (nRecordStatus == Members.ACTIVE)
				{
					sWhere = sWhere + " and status='A'";
				}
			}
			else 
			{
				sWhere = "employee.record_status=2";
			}
			// The same rule as the other lists applies: admins gain personal columns, and other
			// users are limited to themselves and the keys returned for them.
			if (Members.m_LoggedInEmployee.EmpKey != 0)
			{
				if (Members.m_LoggedInEmployee.EmpSecuritylevel == Members.ADMIN)
				{
					sSQL.AddSelectColumn("street");
					sSQL.AddSelectColumn("street_2");
					sSQL.AddSelectColumn("city");
					sSQL.AddSelectColumn("state");
					sSQL.AddSelectColumn("zip_code");
					sSQL.AddSelectColumn("ss_number");
					if (Members.UseDemographics)
					{
						sSQL.AddSelectColumn("race");
					}
					sSQL.AddSelectColumn("phone");
					sSQL.AddSelectColumn("birth_date");
				}
				else 
				{
					int iEmpKey = Members.m_LoggedInEmployee.EmpKey;
					// The keys are joined into the IN list in the order GetWorkForKeyList returns
					// them, after the user's own key.
					int[] arrSubordinates = Members.m_RemoteObject.GetWorkForKeyList (iEmpKey);
					sWhere += " and emp_key IN  ( ";
					sWhere += iEmpKey.ToString();
					if (arrSubordinates != null)
					{
						for (int i = 0; i < arrSubordinates.Length; i++) 
						{
							sWhere += ",";
							sWhere += arrSubordinates[i].ToString();
						}
					}
					sWhere += " ) ";
				}
			}
			// The table joins are appended after any key restriction. Their leading " and" is
			// valid because the status filter is always set.
			sWhere += " and employee.group_id=groups.grp_id";
			sWhere += " and employee.dept_id=department.dept_id";
			sSQL.AddWhereCriteria (sWhere);

			return sSQL;
		}
        public override bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            bool bResult = base.InitGridSetUp(grid);
            if (bResult)
            {
				// The indexer lookup has no Contains guard and relies on the query having supplied
				// anniversary_month. Rows then fall under groups ordered by ascending month
				// number.
				GridEXColumn group =grid.RootTable.Columns["anniversary_month"];
				GridEXGroup col = new GridEXGroup(group, Janus.Windows.GridEX.SortOrder.Ascending); 
				grid.RootTable.Groups.Add(col );
                if (grid.RootTable.Columns.Contains("grp_name"))
                {
                    grid.RootTable.Columns["grp_name"].Visible = false;
                }
                // The month column is hidden, but its values still drive the grouping added above.
                if (grid.RootTable.Columns.Contains("anniversary_month"))
                {
                    grid.RootTable.Columns["anniversary_month"].Visible = false;
                }
                // start_date is shown so that each row's full date appears under its month group.
                if (grid.RootTable.Columns.Contains("start_date"))
                {
                    grid.RootTable.Columns["start_date"].Visible = true;
                }
            }

            return bResult;
        }
		#endregion
	}
	/// <summary>
	/// Summary description for WtReviewList.
	/// </summary>
	public class WtReviewList : WtEmployeeList
	{
		#region Public Member Function
		/// <summary>
		/// This function generates a common query used for reports - executives, directors...
		/// Caller typically set extra expected fields.
		/// </summary>
		public override WtSqlSelect GetQueryString (int nRecordStatus)
		{
			// This is the same pattern again, with next_review selected early and a computed month
			// of next_review added for grouping.
			WtSqlSelect sSQL = new WtSqlSelect();

			sSQL.AddFromTable("employee");
			sSQL.AddFromTable("department");
			sSQL.AddFromTable("groups");
			sSQL.AddSelectColumn("emp_key");
			sSQL.AddSelectColumn("emp_lname");
			sSQL.AddSelectColumn("emp_fname");
			sSQL.AddSelectColumn("emp_mname");
			sSQL.AddSelectColumn("next_review");

			sSQL.AddSelectColumn("emp_id");
			sSQL.AddSelectColumn("badge_no");
			sSQL.AddSelectColumn("grp_name");
			sSQL.AddSelectColumn("dept_name");
			sSQL.AddSelectColumn("office_phone");
			sSQL.AddSelectColumn("emp_job");
			sSQL.AddSelectColumn("start_date");
			sSQL.AddSelectColumn("termination_date");
			sSQL.AddSelectColumn("emp_job_description");
			sSQL.AddSelectColumn("hourly_emp");
			sSQL.AddSelectColumn("full_time_emp");
			
			Hashtable hashTemp = new System.Collections.Hashtable();
			hashTemp.Add ("A", "Active");
			hashTemp.Add ("I", "Inactive");
			hashTemp.Add ("L", "Leave");
			sSQL.AddSelectColumn(WtSqlSelect.BuildStringCaseSelect("status", hashTemp, "status"));
			sSQL.AddSelectColumn("email");
			sSQL.AddSelectColumn("emp_login");
			sSQL.AddSelectColumn("salary");
			// emp_securitylevel: could clash with other table
			hashTemp = new System.Collections.Hashtable();
			hashTemp.Add (1, "Admin");
			hashTemp.Add (2, "Manager");
			hashTemp.Add (3, "Employee");
			sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.emp_securitylevel", 
												hashTemp, "emp_securitylevel"));
			hashTemp = new System.Collections.Hashtable();
			hashTemp.Add (1, "Normal");
			hashTemp.Add (2, "Archived");
			hashTemp.Add (3, "Deleted");
			sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect ("employee.record_status", 
												hashTemp, "record_status"));
			// InitGridSetUp groups on the alias next_review_month, so the alias and the grid
			// lookup must stay identical.
			sSQL.AddSelectColumn("Month(next_review) as next_review_month");
			string sWhere = "";
			if (nRecordStatus != Members.ARCHIVED) 
			{
				sWhere = "employee.record_status=1";
				if (nRecordStatus == Members.ACTIVE)
				{
					sWhere = sWhere + " and status='A'";
				}
			}
			else 
			{
				sWhere = "employee.record_status=2";
			}
			// Security handling matches the other lists: an EmpKey of 0 adds no restriction,
			// admins widen the columns, and others narrow the rows.
			if (Members.m_LoggedInEmployee.EmpKey != 0)
			{
				if (Members.m_LoggedInEmployee.EmpSecuritylevel == Members.ADMIN)
				{
					sSQL.AddSelectColumn("street");
					sSQL.AddSelectColumn("street_2");
					sSQL.AddSelectColumn("city");
					sSQL.AddSelectColumn("state");
					sSQL.AddSelectColumn("zip_code");
					sSQL.AddSelectColumn("ss_number");
					if (Members.UseDemographics)
					{
						sSQL.AddSelectColumn("race");
					}
					sSQL.AddSelectColumn("phone");
					sSQL.AddSelectColumn("birth_date");
				}
				else 
				{
					int iEmpKey = Members.m_LoggedInEmployee.EmpKey;
					int[] arrSubordinates = Members.m_RemoteObject.GetWorkForKeyList (iEmpKey);
					sWhere += " and emp_key IN  ( ";
					sWhere += iEmpKey.ToString();
					if (arrSubordinates != null)
					{
						for (int i = 0; i < arrSubordinates.Length; i++) 
						{
							sWhere += ",";
							sWhere += arrSubordinates[i].ToString();
						}
					}
					sWhere += " ) ";
				}
			}

			// The join conditions come last, after the optional IN list.
			sWhere += " and employee.group_id=groups.grp_id";
			sWhere += " and employee.dept_id=department.dept_id";
			sSQL.AddWhereCriteria (sWhere);

			return sSQL;
		}
        public override bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            bool bResult = base.InitGridSetUp(grid);
            if (bResult)
            {
                // Like the anniversary list, this lookup expects the query's next_review_month
                // column and groups by it in ascending order.
                GridEXColumn group = grid.RootTable.Columns["next_review_month"];
                GridEXGroup col = new GridEXGroup(group, Janus.Windows.GridEX.SortOrder.Ascending);
                grid.RootTable.Groups.Add(col);
                if (grid.RootTable.Columns.Contains("next_review_month"))
                {
                    // The month column is hidden, while next_review stays visible so the actual
                    // review date shows inside each month group.
                    grid.RootTable.Columns["next_review_month"].Visible = false;
                }
                if (grid.RootTable.Columns.Contains("next_review"))
                {
                    grid.RootTable.Columns["next_review"].Visible = true;
                }
                if (grid.RootTable.Columns.Contains("grp_name"))
                {
                    grid.RootTable.Columns["grp_name"].Visible = false;
                }


                // A group was just added above, so the count is at least one here and grouping
                // ends up enabled.
                if (grid.RootTable.Groups.Count > 0)
                {
                    grid.EnableGrouping = true;
                }
                else
                {
                    grid.EnableGrouping = false;
                }
            }

            return bResult;
        }
		#endregion
	 }
	/// <summary>
	/// Summary description for WtOrganizationList.
	/// </summary>
	public class WtOrganizationList : WtEmployeeList
	{
		#region Public Member Function
		/// <summary>
		/// This function generates a common query used for reports - executives, directors...
		/// Caller typically set extra expected fields.
		/// </summary>
		public override WtSqlSelect GetQueryString (int nRecordStatus)
		{
			// The override passes an empty extra clause, so its result is the base organization
			// query with no added filter.
			string strWhereClause = "";
            return GetQueryString(nRecordStatus, strWhereClause);
		}

        /// <summary>
        /// The extra clause is appended raw after the join conditions, so any non-empty value must
        /// start with " and" to keep the WHERE text valid.
        /// </summary>
        private WtSqlSelect GetQueryString(int nRecordStatus, string strWhereClause)
        {
            Pelmevia.DataAccess.WtSqlSelect sSQL = new Pelmevia.DataAccess.WtSqlSelect();

            // The table joins to itself under the alias supervisor. The LEFT OUTER JOIN keeps
            // employees whose manager_key matches no row, and their supervisor columns come back
            // null.
            sSQL.AddFromTable("employee LEFT OUTER JOIN employee supervisor on employee.manager_key =  supervisor.emp_key");
            sSQL.AddFromTable("department");
            sSQL.AddFromTable("groups");
            // isnull replaces each missing name part with an empty string so the concatenation
            // never becomes null. For example, last name Smith, no middle name and first name Ann
            // give "Smith  Ann". An employee with no supervisor gets two spaces.
            sSQL.AddSelectColumn("isnull(supervisor.emp_lname, '') + ' ' + isnull(supervisor.emp_mname, '') + ' ' + isnull(supervisor.emp_fname, '') as [Supervisor Name]");
            // The same expression is selected a second time under a plain alias. The bracketed
            // alias is the one InitGridSetUp groups on.
            sSQL.AddSelectColumn("isnull(supervisor.emp_lname, '') + ' ' + isnull(supervisor.emp_mname, '') + ' ' + isnull(supervisor.emp_fname, '') as [supervisor_name]");
            // Every column is qualified with employee or the other table because the supervisor
            // alias has the same column names, and an unqualified name would be ambiguous.
            sSQL.AddSelectColumn("employee.emp_key");
            sSQL.AddSelectColumn("employee.emp_lname");
            sSQL.AddSelectColumn("employee.emp_fname");
            sSQL.AddSelectColumn("employee.emp_mname");

            sSQL.AddSelectColumn("employee.emp_id");
            sSQL.AddSelectColumn("employee.badge_no");
            sSQL.AddSelectColumn("groups.grp_name");
            sSQL.AddSelectColumn("department.dept_name");
            sSQL.AddSelectColumn("employee.emp_job");
            sSQL.AddSelectColumn("employee.start_date");
            sSQL.AddSelectColumn("employee.termination_date");
            sSQL.AddSelectColumn("employee.next_review");
            sSQL.AddSelectColumn("employee.office_phone");
            sSQL.AddSelectColumn("employee.emp_job_description");
            sSQL.AddSelectColumn("employee.hourly_emp");
            sSQL.AddSelectColumn("employee.full_time_emp");
            // manager_key is selected so the link to the supervisor is in the data, and
            // InitGridSetUp hides it.
            sSQL.AddSelectColumn("employee.manager_key");


            Hashtable hashTemp = new System.Collections.Hashtable();
            hashTemp.Add ("A", "Active");
            hashTemp.Add ("I", "Inactive");
            hashTemp.Add ("L", "Leave");
            // status is qualified here, unlike in the other lists, because both employee and
            // supervisor have a status column.
            sSQL.AddSelectColumn(WtSqlSelect.BuildStringCaseSelect("employee.status", 
                                                hashTemp, "status"));
            sSQL.AddSelectColumn("employee.email");
            sSQL.AddSelectColumn("employee.emp_login");
            sSQL.AddSelectColumn("employee.salary");
            // emp_securitylevel: could clash with other table
            hashTemp = new System.Collections.Hashtable();
            hashTemp.Add (1, "Admin");
            hashTemp.Add (2, "Manager");
            hashTemp.Add (3, "Employee");
            sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.emp_securitylevel", 
                                                hashTemp, "emp_securitylevel"));
            hashTemp = new System.Collections.Hashtable();
            hashTemp.Add (1, "Normal");
            hashTemp.Add (2, "Archived");
            hashTemp.Add (3, "Deleted");
            sSQL.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect ("employee.record_status", 
                                                hashTemp, "record_status"));
            string sWhere = "";
            if (nRecordStatus != Members.ARCHIVED) 
            {
                sWhere = "employee.record_status=1";
                if (nRecordStatus == Members.ACTIVE)
                {
                    // The active filter uses employee.status so it tests the listed employee, not
                    // the supervisor.
                    sWhere = sWhere + " and employee.status='A'";
                }
            }
            else 
            {
                sWhere = "employee.record_status=2";
            }
            if (Members.m_LoggedInEmployee.EmpKey != 0)
            {
                if (Members.m_LoggedInEmployee.EmpSecuritylevel == Members.ADMIN)
                {
                    sSQL.AddSelectColumn("employee.street");
                    sSQL.AddSelectColumn("employee.street_2");
                    sSQL.AddSelectColumn ("employee.city");
                    sSQL.AddSelectColumn("employee.state");
                    sSQL.AddSelectColumn("employee.zip_code");
                    sSQL.AddSelectColumn("employee.ss_number");
                    if (Members.UseDemographics)
                    {
                        sSQL.AddSelectColumn("employee.race");
                    }
                    sSQL.AddSelectColumn("employee.phone");
                    sSQL.AddSelectColumn("employee.birth_date");
                }
                else 
                {
                    int iEmpKey = Members.m_LoggedInEmployee.EmpKey;
                    int[] arrSubordinates = Members.m_RemoteObject.GetWorkForKeyList (iEmpKey);
                    // The key restriction applies to employee.emp_key. Supervisors outside the
                    // list can still appear as group names.
                    sWhere += " and employee.emp_key IN  ( ";
                    sWhere += iEmpKey.ToString();
                    if (arrSubordinates != null)
                    {
                        for (int i = 0; i < arrSubordinates.Length; i++) 
                        {
                            sWhere += ",";
                            sWhere += arrSubordinates[i].ToString();
                        }
                    }
                    sWhere += " ) ";
                }
            }
            sWhere += " and employee.group_id=groups.grp_id";
            sWhere += " and employee.dept_id=department.dept_id";
            // The caller's clause goes after both join conditions and so narrows the already
            // joined rows.
            sWhere +=strWhereClause;
            sSQL.AddWhereCriteria (sWhere);

            return sSQL;
        }
        public override bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            bool bResult = base.InitGridSetUp(grid);
            if (bResult)
            {
                // The grid column is looked up by the alias text without brackets, and rows are
                // grouped by supervisor name in ascending order.
                GridEXColumn group =grid.RootTable.Columns["Supervisor Name"];
                GridEXGroup col = new GridEXGroup(group, Janus.Windows.GridEX.SortOrder.Ascending); 
                grid.RootTable.Groups.Add(col );
                // The raw manager key is hidden because the supervisor name group shows the same
                // link.
                if (grid.RootTable.Columns.Contains("manager_key"))
                {
                    grid.RootTable.Columns["manager_key"].Visible = false;
                }
                // As in the review list, the group added just above makes the count at least one,
                // so grouping is enabled.
                if (grid.RootTable.Groups.Count > 0)
                {
                    grid.EnableGrouping = true;
                }
                else
                {
                    grid.EnableGrouping = false;
                }
            }

            return bResult;
        }
		#endregion
	}
}
