/*
 * Describes the lists the list grid can show. A factory maps a list type to a list object, and
 * each list object configures the grid's columns and builds the SQL select that fills them. The
 * base list holds display names and no-op hooks. The employee list supplies the real grid setup
 * and query, and the group and department lists reuse both and add one grouping level. Setup reads
 * some columns by name without checking, so the grid must already hold the query's columns when
 * InitGridSetUp runs.
 */
using System.Collections;
using Janus.Windows.GridEX;
using Pelmevia.DataAccess;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Creates the list definition that matches a list type.
    /// </summary>
    public class WtListFactory
    {
        public static WtList CreateWtList(WtListType type)
        {
            switch (type)
            {
                case WtListType.Group:
                    return new WtGroupList();
                case WtListType.Department:
                    return new WtDepartmentList();
                case WtListType.PhoneExtension:
                    return new WtPhoneExtensionList();
                case WtListType.Anniversary:
                    return new WtAnniversaryList();
                case WtListType.Review:
                    return new WtReviewList();
                case WtListType.Organization:
                    return new WtOrganizationList();
                // Unknown and any unlisted type also get the employee list.
                default:
                    // employee list is used for Employee and any other type
                    return new WtEmployeeList();
            }
        }
    }

    /// <summary>
    /// Base description of a list shown in the list grid.
    /// </summary>
    public class WtList
    {
        /// <summary>
        /// Display settings read by the list grid and its dialog; the constructors only copy them
        /// in.
        /// </summary>
        public WtListType ltType;
        public string sListName;
        public string sListDlgName;
        public string sListDlgTitle;
        public string sGridRecordNavigator;
        public bool bHierarchicalView;

        public WtList()
        {
            // Fields start as empty strings rather than null, so ToString and display code get
            // text.
            ltType = WtListType.Unknown;
            sListName = "";
            sListDlgName = "";
            sListDlgTitle = "";
            sGridRecordNavigator = "";
            bHierarchicalView = false;
        }

        public WtList(WtListType type, string list_name, string dlg_name, string title, string grid_navigator_text, bool hierarchical_view)
        {
            ltType = type;
            sListName = list_name;
            sListDlgName = dlg_name;
            sListDlgTitle = title;
            sGridRecordNavigator = grid_navigator_text;
            bHierarchicalView = hierarchical_view;
        }

        /// <summary>
        /// Gives the list name wherever the object is turned into text.
        /// </summary>
        public override string ToString()
        {
            return sListName;
        }

        public bool HierarchicalView
        {
            get { return bHierarchicalView; }
        }

        /// <summary>
        /// The base hooks return false or null to mean no setup or query exists; derived lists
        /// override them.
        /// </summary>
        public virtual bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            return false;
        }

        public virtual WtSqlSelect GetQueryString(int nRecordStatus)
        {
            return null;
        }

        public virtual void SetUpChildGrid()
        {
        }
    }

    /// <summary>
    /// List of employees.
    /// </summary>
    public class WtEmployeeList : WtList
    {
        /// <summary>
        /// Indexed by month number minus one, so month 1 reads element 0.
        /// </summary>
        private static readonly string[] MonthNames =
        {
            "January", "February", "March", "April", "May", "June",
            "July", "August", "September", "October", "November", "December"
        };

        // columns that are hidden by default
        private static readonly string[] HiddenColumns =
        {
            "start_date", "termination_date", "next_review", "office_phone", "hourly_emp",
            "full_time_emp", "email", "emp_login", "street", "street_2", "city", "state",
            "zip_code", "ss_number", "race", "phone", "birth_date", "salary",
            "emp_job_description", "emp_job", "record_status", "next_review_month", "anniversary_month"
        };

        /// <summary>
        /// Sort keys are added in this order: last name, then first, then middle.
        /// </summary>
        private static readonly string[] SortColumns = { "emp_lname", "emp_fname", "emp_mname" };

        private static readonly string[] SelectColumns =
        {
            "emp_key", "emp_lname", "emp_fname", "emp_mname", "emp_id", "badge_no", "grp_name",
            "dept_name", "emp_job", "start_date", "termination_date", "next_review", "office_phone",
            "emp_job_description", "hourly_emp", "full_time_emp"
        };

        /// <summary>
        /// Resets groups, filter and sort, then applies sorting, value lists, date formats and
        /// hidden columns. Returns true so the derived group and department lists go on to add
        /// their grouping.
        /// </summary>
        public override bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            GridEXTable table = grid.RootTable;
            table.Groups.Clear();
            table.FilterCondition = null;
            table.SortKeys.Clear();

            foreach (string sortColumn in SortColumns)
            {
                // Sort columns are indexed without a Contains check, so all three must exist in
                // the grid.
                table.SortKeys.Add(new GridEXSortKey(table.Columns[sortColumn], SortOrder.Ascending));
            }

            if (table.Columns.Contains("grp_name"))
            {
                table.Columns["grp_name"].HasValueList = true;
                GridEXValueListItemCollection groupList = table.Columns["grp_name"].ValueList;
                WtSqlSelect sql = new WtSqlSelect();
                sql.AddFromTable("groups");
                sql.AddSelectColumn("grp_name");
                // Each row of the group table becomes a value-list item whose value and text are
                // both the group name, with row + 1 as the third argument.
                WtSqlResults results = sql.ExecuteSql();
                for (int row = 0; row < results.RowCount; row++)
                {
                    string groupName = results.GetValueAsString(0, row);
                    groupList.Add(new GridEXValueListItem(groupName, groupName, row + 1));
                }
            }

            // Each month column is skipped when the grid lacks it.
            AddMonthValueList(table, "next_review_month");
            AddMonthValueList(table, "anniversary_month");

            if (table.Columns.Contains("start_date"))
                table.Columns["start_date"].FormatString = "d";
            if (table.Columns.Contains("next_review"))
                table.Columns["next_review"].FormatString = "d";

            foreach (string hiddenColumn in HiddenColumns)
            {
                if (table.Columns.Contains(hiddenColumn))
                    table.Columns[hiddenColumn].Visible = false;
            }

            if (table.Columns.Contains("emp_job"))
            {
                table.Columns["emp_job"].AllowGroup = false;
                table.Columns["emp_job"].ShowInFieldChooser = false;
            }

            // emp_id is indexed without a check, so it must be present.
            table.Columns["emp_id"].TextAlignment = TextAlignment.Near;
            grid.EnableFilter = false;
            // Returning true lets derived lists continue their setup.
            return true;
        }

        private static void AddMonthValueList(GridEXTable table, string columnName)
        {
            if (!table.Columns.Contains(columnName))
                return;

            table.Columns[columnName].HasValueList = true;
            GridEXValueListItemCollection months = table.Columns[columnName].ValueList;
            // Value 3, for example, maps to MonthNames[2], "March"; values run from 1 to 12.
            for (int month = 1; month <= MonthNames.Length; month++)
            {
                months.Add(new GridEXValueListItem(month, MonthNames[month - 1]));
            }
        }

        /// <summary>
        /// The employee, department and groups tables are joined by the criteria appended at the
        /// end. The nRecordStatus argument chooses which rows are returned, and the logged-in
        /// user's security level chooses which columns and employees are included.
        /// </summary>
        public override WtSqlSelect GetQueryString(int nRecordStatus)
        {
            WtSqlSelect sql = new WtSqlSelect();
            sql.AddFromTable("employee");
            sql.AddFromTable("department");
            sql.AddFromTable("groups");

            foreach (string column in SelectColumns)
            {
                sql.AddSelectColumn(column);
            }

            Hashtable statusNames = new Hashtable();
            statusNames.Add("A", "Active");
            statusNames.Add("I", "Inactive");
            statusNames.Add("L", "Leave");
            sql.AddSelectColumn(WtSqlSelect.BuildStringCaseSelect("status", statusNames, "status"));
            sql.AddSelectColumn("email");
            sql.AddSelectColumn("emp_login");
            sql.AddSelectColumn("salary");

            Hashtable securityNames = new Hashtable();
            securityNames.Add(1, "Admin");
            securityNames.Add(2, "Manager");
            securityNames.Add(3, "Employee");
            sql.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.emp_securitylevel", securityNames, "emp_securitylevel"));

            Hashtable recordStatusNames = new Hashtable();
            recordStatusNames.Add(1, "Normal");
            recordStatusNames.Add(2, "Archived");
            recordStatusNames.Add(3, "Deleted");
            sql.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.record_status", recordStatusNames, "record_status"));

            string strWhere;
            // 2 selects archived rows. 0 selects normal rows with status 'A'. Any other value,
            // such as 1, selects normal rows of every status.
            if (nRecordStatus == 2)
            {
                strWhere = "employee.record_status=2";
            }
            else
            {
                strWhere = "employee.record_status=1";
                if (nRecordStatus == 0)
                    strWhere += " and status='A'";
            }

            // With EmpKey 0, no personal columns are added and no employee restriction is applied.
            if (CyvaVik.Members.m_LoggedInEmployee.EmpKey != 0)
            {
                if (CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == 1)
                {
                    // administrators see the personal columns
                    sql.AddSelectColumn("street");
                    sql.AddSelectColumn("street_2");
                    sql.AddSelectColumn("city");
                    sql.AddSelectColumn("state");
                    sql.AddSelectColumn("zip_code");
                    sql.AddSelectColumn("ss_number");
                    // race is selected only when demographics are enabled.
                    if (CyvaVik.Members.UseDemographics)
                        sql.AddSelectColumn("race");
                    sql.AddSelectColumn("phone");
                    sql.AddSelectColumn("birth_date");
                }
                else
                {
                    // everyone else sees only the employees they work for
                    int[] workForKeys = CyvaVik.Members.m_RemoteObject.GetWorkForKeyList(CyvaVik.Members.m_LoggedInEmployee.EmpKey);
                    // Limits rows to the user and the employees returned by GetWorkForKeyList.
                    // Example: EmpKey 7 with keys {3, 9} gives "emp_key IN  ( 7,3,9 ) ".
                    strWhere += " and emp_key IN  ( ";
                    strWhere += CyvaVik.Members.m_LoggedInEmployee.EmpKey.ToString();
                    if (workForKeys != null)
                    {
                        foreach (int key in workForKeys)
                        {
                            strWhere += ",";
                            strWhere += key.ToString();
                        }
                    }
                    strWhere += " ) ";
                }
            }

            // The join conditions come last and begin with "and"; strWhere already holds a
            // record_status clause, so the condition stays well formed.
            strWhere += " and employee.group_id=groups.grp_id";
            strWhere += " and employee.dept_id=department.dept_id";
            sql.AddWhereCriteria(strWhere);
            return sql;
        }
    }

    /// <summary>
    /// List of employees grouped by group.
    /// </summary>
    public class WtGroupList : WtEmployeeList
    {
        public override bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            // The group level is added only when the base setup succeeds, and it needs a grp_name
            // column.
            bool bOk = base.InitGridSetUp(grid);
            if (bOk)
            {
                GridEXColumn column = grid.RootTable.Columns["grp_name"];
                grid.RootTable.Groups.Add(new GridEXGroup(column, SortOrder.Ascending));
            }
            return bOk;
        }
    }

    /// <summary>
    /// List of employees grouped by department.
    /// </summary>
    public class WtDepartmentList : WtEmployeeList
    {
        public override bool InitGridSetUp(WtListGrid.WtListGrid grid)
        {
            // Same as the group list, but it groups by dept_name.
            bool bOk = base.InitGridSetUp(grid);
            if (bOk)
            {
                GridEXColumn column = grid.RootTable.Columns["dept_name"];
                grid.RootTable.Groups.Add(new GridEXGroup(column, SortOrder.Ascending));
            }
            return bOk;
        }
    }
}
