/*
 * Shows employees in a grid and lets the user view timecards, edit, add, archive or unarchive
 * them, depending on the logged-in employee's security level. Data flows from GetEmployees, which
 * builds a SELECT from the cbShow choice and the login's rights, into PopulateGrid, which loads
 * the results and reapplies the saved layout. Each dialog action then reloads the grid through
 * GetEmployees and, where it can, reselects a row by its index among visible record rows. The grid
 * layout is stored per logged-in employee key and form name, so it is saved before every reload
 * and restored inside it. Cells[0] is read as the employee key throughout, so emp_key must stay
 * the first selected column.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using SortOrder = Janus.Windows.GridEX.SortOrder;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using Pelmevia.NorlaNor.Rules;
using WtListGrid;
using CyvaVik;
using Pelmevia.Resources;
using Pelmevia.WtListGridHelper;
using System.Collections.Generic;

namespace Pelmevia.NorlaNor
{
    public partial class ListEmployees : Form
    {
        /// <summary>
        /// Chooses what a double-click on a grid row does: Employees opens the edit dialog and
        /// Timecards opens the timecard view. The caller sets it before showing the form.
        /// </summary>
        public enum CalledFrom { Employees, Timecards };
        
        #region Constructor
        /// <summary>
        /// Only builds the controls. Data is loaded in ListEmployees_Load, because the grid columns
        /// come from the first query.
        /// </summary>
        public ListEmployees()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// If the caller never sets CallerForm, this keeps the enum default, which is Employees
        /// (the first member, value 0).
        /// </summary>
        private CalledFrom m_ecalledFrom;
        /// <summary>
        /// It is read only by employeeGrid_DoubleClick, so changing it after the form opens takes
        /// effect on the next double-click.
        /// </summary>
        public CalledFrom CallerForm
        {
            get { return m_ecalledFrom; }
            set { m_ecalledFrom = value; }
        }


        #region ListEmployees_Load
        /// <summary>
        /// Sets up the form on Load. The order matters: cbShow is filled and selected first, which
        /// loads data and creates the grid columns, and only then does column setup run. Any
        /// exception is logged and shown, and the form closes.
        /// </summary>
        private void ListEmployees_Load(object sender, EventArgs e)
        {
            try
            {
                String sFormName = "ListEmployee";
                WaspLanguageStringBuilder.GetLanguageStrings(this.Controls, sFormName);
                Icon = WtIcons.App;
                // The title is assigned after the language lookup, so it is "Employee List"
                // whatever that lookup does with the controls.
                Text = "Employee List";

                //Create toolbar images
                this.toolButtonNew.Image = WtImages.New;
                // These runtime images replace the images the designer loaded from resources.
                this.toolButtonPrint.Image = WtImages.print;
                this.toolDelete.Image = WtImages.Archive;
                this.toolEdit.Image = WtImages.Edit;
                this.toolButtonExport.Image = WtImages.Export; 
                this.toolButtonFilter.Image = WtImages.filter;
                this.toolGroup.Image = WtImages.Show_group_data;
                this.toolView.Image = WtImages.timecard;

                // The item order fixes the meaning of the indices used elsewhere: 0 active only, 1
                // normal records of any status, 2 archived only, 3 everything. GetEmployees,
                // GetEmployees' toolbar logic and the double-click handler compare against 2 and
                // 3, so reordering or inserting items changes what those checks mean.
                cbShow.Items.Add("Active Only");
                cbShow.Items.Add("Include Inactive / Leave");
                cbShow.Items.Add("Archived");
                cbShow.Items.Add("All");
                // Changing SelectedIndex from -1 to 0 raises SelectedIndexChanged, which is
                // already wired. So GetEmployees runs here and fills the grid, and
                // InitialGridSetup can then find its columns by name.
                cbShow.SelectedIndex = 0;

                //Load employees Grid
                InitialGridSetup();
                // Default settings are applied between the two setup passes. The filter-mode lines
                // below then override parts of them.
                GridHelper.SetDefaultGridSettings(employeeGrid);

                //Always show the Filter bar
                employeeGrid.FilterMode = Janus.Windows.GridEX.FilterMode.Manual;
                // The filter row starts hidden. toolButtonFilter_Click toggles it.
                employeeGrid.EnableFilter = false;

                //Change setup for FilterMode Manual
                employeeGrid.BuiltInTexts[GridEXBuiltInText.FilterBarValuesText] = "Employee:|Of";

                // Runs the column setup again after the defaults and filter changes. The saved
                // layout restored next can still override the sort keys set here, and the result
                // is saved straight back under the same key.
                InitialGridSetup();
                // Layouts are keyed by the logged-in employee's key and the form's Name
                // ("ListEmployees"), so each user keeps a separate layout.
                GridHelper.RestoreGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
                GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
                
                // Selects the first visible record row. If the grid has no record rows, the
                // current row is left alone.
                SetSelectedEmployeePosition(0);
            }
            catch (Exception ex)
            {
                // Logs at emergency level, tells the user and closes the form, so a partly loaded
                // list is never left open.
                WaspLogger.Log(WtLogLevel.emerg, "Employee List loading error: " + ex.Message);
                MessageBox.Show("Error loading the Employee List: "+ex.Message, "Employee List Error");
                Close();
            }
        }//end ListEmployees_Load
        #endregion ListEmployees_Load()

        #region GetEmployees()
        /// <summary>
        /// Shapes the grid after data is loaded. It sets captions, the default sort, the group
        /// value list and hidden columns. status_detail, emp_lname, emp_fname, emp_mname and emp_id
        /// are used without a Contains check, so they must already exist or the catch closes the
        /// form.
        /// </summary>
        private void InitialGridSetup()
        {
            try
            {
                //change caption for status_detail to status
                employeeGrid.RootTable.Columns["status_detail"].Caption = "Status";

                // Replaces any sort keys with last name, then first name, then middle name, all
                // ascending. Two employees with the same last name are therefore ordered by first
                // name, and then by middle name.
                employeeGrid.RootTable.SortKeys.Clear();
                GridEXColumn sortKeywColumn = employeeGrid.RootTable.Columns["emp_lname"];
                GridEXSortKey sortKeyw = new GridEXSortKey(sortKeywColumn, SortOrder.Ascending);
                employeeGrid.RootTable.SortKeys.Add(sortKeyw);
                sortKeywColumn = employeeGrid.RootTable.Columns["emp_fname"];
                sortKeyw = new GridEXSortKey(sortKeywColumn, SortOrder.Ascending);
                employeeGrid.RootTable.SortKeys.Add(sortKeyw);
                sortKeywColumn = employeeGrid.RootTable.Columns["emp_mname"];
                sortKeyw = new GridEXSortKey(sortKeywColumn, SortOrder.Ascending);
                employeeGrid.RootTable.SortKeys.Add(sortKeyw);

                // Gives grp_name a value list built from the group names in the groups table. Each
                // item uses the name as both value and text, with its 1-based row position as the
                // third argument.
                if (employeeGrid.RootTable.Columns.Contains("grp_name"))
                {
                    employeeGrid.RootTable.Columns["grp_name"].HasValueList = true;
                    GridEXValueListItemCollection group_filterList = employeeGrid.RootTable.Columns["grp_name"].ValueList;
                    WtSqlSelect getGroups = new WtSqlSelect();
                    getGroups.AddFromTable("groups");
                    getGroups.AddSelectColumn("grp_name");
                    WtSqlResults groupResult = getGroups.ExecuteSql();
                    for (int i = 0; i < groupResult.RowCount; i++)
                    {
                        string sResult = groupResult.GetValueAsString(0, i);
                        group_filterList.Add(new GridEXValueListItem(sResult, sResult, i + 1));
                    }
                }

                // Hidden columns stay in the data. The Contains guards matter because street,
                // street_2, city, state, zip_code, ss_number, race, phone and birth_date are only
                // selected for admins, and race only when demographics are on.
                if (employeeGrid.RootTable.Columns.Contains("start_date")) employeeGrid.RootTable.Columns["start_date"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("termination_date")) employeeGrid.RootTable.Columns["termination_date"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("next_review")) employeeGrid.RootTable.Columns["next_review"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("office_phone")) employeeGrid.RootTable.Columns["office_phone"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("hourly_emp")) employeeGrid.RootTable.Columns["hourly_emp"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("full_time_emp")) employeeGrid.RootTable.Columns["full_time_emp"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("email")) employeeGrid.RootTable.Columns["email"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("emp_login")) employeeGrid.RootTable.Columns["emp_login"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("street")) employeeGrid.RootTable.Columns["street"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("street_2")) employeeGrid.RootTable.Columns["street_2"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("city")) employeeGrid.RootTable.Columns["city"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("state")) employeeGrid.RootTable.Columns["state"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("zip_code")) employeeGrid.RootTable.Columns["zip_code"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("ss_number")) employeeGrid.RootTable.Columns["ss_number"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("race")) employeeGrid.RootTable.Columns["race"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("phone")) employeeGrid.RootTable.Columns["phone"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("birth_date")) employeeGrid.RootTable.Columns["birth_date"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("salary")) employeeGrid.RootTable.Columns["salary"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("emp_job_description")) employeeGrid.RootTable.Columns["emp_job_description"].Visible = false;
                // The raw status column is hidden because status_detail shows the combined status
                // and archive state under the caption "Status".
                if (employeeGrid.RootTable.Columns.Contains("status")) employeeGrid.RootTable.Columns["status"].Visible = false;
                if (employeeGrid.RootTable.Columns.Contains("emp_securitylevel")) employeeGrid.RootTable.Columns["emp_securitylevel"].Visible = false;
                
                //don't allow them to filter and group by fields that they don't understand or that
                //might mislead them in some way
                if (employeeGrid.RootTable.Columns.Contains("emp_job"))
                {
                    employeeGrid.RootTable.Columns["emp_job"].Visible = false;
                    employeeGrid.RootTable.Columns["emp_job"].AllowGroup = false;
                    employeeGrid.RootTable.Columns["emp_job"].ShowInFieldChooser = false;
                }
                // record_status is kept out of the field chooser. Its archive state already shows
                // through status_detail.
                if (employeeGrid.RootTable.Columns.Contains("record_status"))
                {
                    employeeGrid.RootTable.Columns["record_status"].Visible = false;
                    employeeGrid.RootTable.Columns["record_status"].ShowInFieldChooser = false;
                }
                                
                // Aligns employee IDs to the near side, left in a left-to-right layout.
                employeeGrid.RootTable.Columns["emp_id"].TextAlignment = TextAlignment.Near;
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.emerg, "Initializing the grid error: " + ex.Message);
                MessageBox.Show("Error initializing the grid: " + ex.Message, "Employee List Error");
                Close();
            }
        }//end InitialGridSetup()

        /// <summary>
        /// Builds and runs the employee query, loads the grid, and sets the toolbar state from the
        /// row count. Filtering depends on cbShow.SelectedIndex and the logged-in employee's
        /// security level. Any failure is logged and shown, and the form closes.
        /// </summary>
        private void GetEmployees()
        {
            try
            {
                WtSqlSelect getEmployees = new WtSqlSelect();
                string sTables = "employee";
                // The status join must follow "employee" directly, because its ON clause refers to
                // employee. The full FROM becomes "employee left outer join(...) as statusResults
                // on statusResults.emp_key = employee.emp_key Left outer join employee as Manager
                // on (...), department, groups".
                sTables += getSpecialStatusJoinText();

                sTables += getJoinFromText();
                //department join and the right part of the where clause below get the dept_name for the grid
                getEmployees.AddFromTable(sTables);
                // emp_key is selected first because every handler reads the key from Cells[0].
                // PopulateGrid also skips column 0 when loading headers.
                getEmployees.AddSelectColumn("employee.emp_key");
                getEmployees.AddSelectColumn("employee.emp_lname");
                getEmployees.AddSelectColumn("employee.emp_fname");
                getEmployees.AddSelectColumn("employee.emp_mname");
                getEmployees.AddSelectColumn("employee.emp_id");
                getEmployees.AddSelectColumn("employee.badge_no");
                getEmployees.AddSelectColumn("grp_name");
                getEmployees.AddSelectColumn("dept_name");
                getEmployees.AddSelectColumn("employee.emp_job");
                getEmployees.AddSelectColumn("employee.start_date");
                getEmployees.AddSelectColumn("employee.termination_date");
                getEmployees.AddSelectColumn("employee.next_review");
                getEmployees.AddSelectColumn("employee.office_phone");
                getEmployees.AddSelectColumn("employee.emp_job_description");
                getEmployees.AddSelectColumn("employee.hourly_emp");
                getEmployees.AddSelectColumn("employee.full_time_emp");
                // Supervisor is built from the self-join alias Manager. Because it is a left outer
                // join, employees without a manager still appear.
                getEmployees.AddSelectColumn("Manager.emp_lname+', '+Manager.emp_fname as 'Supervisor'");

                //Status
                Hashtable statusTable = new Hashtable();
                statusTable.Add("A", "Active");
                statusTable.Add("I", "Inactive");
                statusTable.Add("L", "Leave");
                getEmployees.AddSelectColumn(WtSqlSelect.BuildStringCaseSelect("employee.status", statusTable, "status"));

                getEmployees.AddSelectColumn("employee.email");
                getEmployees.AddSelectColumn("employee.emp_login");
                getEmployees.AddSelectColumn("employee.salary");

                Hashtable secLevelTable = new Hashtable();
                // Security levels 1 to 3 become labels in the hidden emp_securitylevel column.
                secLevelTable.Add(1, "Admin");
                secLevelTable.Add(2, "Manager");
                secLevelTable.Add(3, "Employee");
                getEmployees.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.emp_securitylevel", secLevelTable, "emp_securitylevel"));

                // record_status codes 1 to 3 become Normal, Archived and Deleted in the hidden
                // record_status column.
                Hashtable recStatusTable = new Hashtable();
                recStatusTable.Add(1, "Normal");
                recStatusTable.Add(2, "Archived");
                recStatusTable.Add(3, "Deleted");
                getEmployees.AddSelectColumn(WtSqlSelect.BuildIntCaseSelect("employee.record_status", recStatusTable, "record_status"));

                // Maps the subquery's status_special value to status_detail. A normal record
                // contributes its status letter, and any other record contributes its
                // record_status as text. For example, record_status 2 with status 'A' gives "2",
                // shown as "Archived", and record_status 1 with status 'L' gives "Leave". Other
                // handlers test this text for "Archived".
                Hashtable specialStatusStringTable = new Hashtable();
                specialStatusStringTable.Add("2", "Archived");
                specialStatusStringTable.Add("3", "Deleted");
                specialStatusStringTable.Add("A", "Active");
                specialStatusStringTable.Add("I", "Inactive");
                specialStatusStringTable.Add("L", "Leave");
                getEmployees.AddSelectColumn(WtSqlSelect.BuildStringCaseSelect("statusResults.status_special", specialStatusStringTable, "status_detail"));

                // By cbShow index: 0 gives "employee.record_status=1 and employee.status='A'", 1
                // gives "employee.record_status=1", 2 gives "employee.record_status=2", and 3 adds
                // nothing here.
                string whereClause = "";
                if (cbShow.SelectedIndex != 2 && cbShow.SelectedIndex != 3)
                {
                    whereClause += "employee.record_status=1";
                    if (cbShow.SelectedIndex == 0)
                        whereClause += " and employee.status='A'";
                }
                else if (cbShow.SelectedIndex != 3)	// archived only
                    whereClause += "employee.record_status=2";
                //else it is 3 so show all and not where clause.

                if(CyvaVik.Members.m_LoggedInEmployee.EmpKey != 0) 
                {
                    // Admins get the address, identity and personal columns that InitialGridSetup
                    // then hides.
                    if ( CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel == (int) CyvaVik.SecurityLevel.Admin ) 
                    {
                        //Show more info ...all the rest
                        getEmployees.AddSelectColumn("employee.street");
                        getEmployees.AddSelectColumn("employee.street_2");
                        getEmployees.AddSelectColumn("employee.city");
                        getEmployees.AddSelectColumn("employee.state");
                        getEmployees.AddSelectColumn("employee.zip_code");
                        getEmployees.AddSelectColumn("employee.ss_number");
                        // race is selected only when demographics are enabled, which is why
                        // InitialGridSetup checks for it with Contains.
                        if (CyvaVik.Members.UseDemographics) getEmployees.AddSelectColumn("employee.race");
                        getEmployees.AddSelectColumn("employee.phone");
                        getEmployees.AddSelectColumn("employee.birth_date");
                    }
                    else
                    {
                        // Users below Admin have the edit, archive and new buttons turned off
                        // here, and their rows are limited by the IN list built below.
                        toolEdit.Enabled = false;
                        toolDelete.Enabled = false;
                        toolButtonNew.Enabled = false;

                        //Limit Access to just employees employee can see
                        //Unlimited access is represented by a null
                        int[] accessList = CyvaVik.Members.m_RemoteObject.GetWorkForKeyList(CyvaVik.Members.m_LoggedInEmployee.EmpKey);
                        // The IN list always starts with the logged-in employee's own key,
                        // followed by each key from the work-for list. A null list adds nothing,
                        // so only the own key remains. For key 7 and list [12, 15], the text is
                        // "employee.emp_key IN  ( 7,12,15 ) ".
                        if (whereClause.Length == 0)
                            whereClause += "employee.emp_key IN  ( ";
                        else
                            whereClause += " and employee.emp_key IN  ( ";
                        whereClause += CyvaVik.Members.m_LoggedInEmployee.EmpKey.ToString();
                        if (accessList != null)
                            for (int i = 0; i < accessList.Length; i++)
                            {
                                whereClause += ",";
                                whereClause += accessList[i].ToString();
                            }
                        whereClause += " ) ";
                    }//end if-else for the Login security level is true
                }//end if CyvaVik.Members.m_LoggedInEmployee.EmpKey != 0
                // " and " is added only if earlier conditions exist. For index 3 as an admin, the
                // WHERE clause is just the two join conditions. Rows without a matching group or
                // department are excluded by these inner comma joins.
                if (!string.IsNullOrEmpty(whereClause)) whereClause += " and ";
                whereClause += "employee.group_id=groups.grp_id";
                whereClause += " and employee.dept_id=department.dept_id";
                getEmployees.AddWhereCriteria(whereClause);

                WtSqlResults getEmployeesResults = getEmployees.ExecuteSql();
                PopulateGrid(getEmployeesResults);
                // With no rows, every row-dependent button is disabled. New is left unchanged so
                // an employee can still be added.
                if (getEmployeesResults.RowCount == 0)
                {
                    toolView.Enabled = false;
                    toolEdit.Enabled = false;
                    toolDelete.Enabled = false;
                    toolGroup.Enabled = false;
                    toolButtonFilter.Enabled = false;
                    toolButtonExport.Enabled = false;
                    toolButtonPrint.Enabled = false;
                }
                else
                {
                    // Archived rows have no timecard view, so View stays disabled when the
                    // Archived filter (index 2) is chosen.
                    if (cbShow.SelectedIndex != 2) toolView.Enabled = true;
                    else toolView.Enabled = false;
                    toolEdit.Enabled = true;
                    toolDelete.Enabled = true;
                    toolGroup.Enabled = true;
                    toolButtonFilter.Enabled = true;
                    toolButtonExport.Enabled = true;
                    toolButtonPrint.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.emerg, "Getting employees error: " + ex.Message);
                MessageBox.Show("Error getting employees: " + ex.Message, "Employee List Error");
                Close();
            }
        }//end GetEmployess()


        /// <summary>
        /// Returns " Left outer join employee as Manager on (employee.manager_key=Manager.emp_key),
        /// department, groups". The trailing tables are joined by the WHERE conditions in
        /// GetEmployees.
        /// </summary>
        private string getJoinFromText()
        {
            string sRet = string.Format(" Left outer join {0} as Manager on ({0}.{1}=Manager.{2}), {3}, {4}",
                                        "employee",
                                        "manager_key",
                                        "emp_key",
                                        "department",
                                        "groups");
            return sRet;
        }


        /// <summary>
        /// Builds a left join to a union. Rows with record_status 1 contribute their status letter,
        /// and all other rows contribute record_status cast to text, both as status_special. Each
        /// employee row falls into exactly one branch, except when record_status is null, which
        /// leaves status_detail empty. On error, it logs and returns an empty string.
        /// </summary>
        private string getSpecialStatusJoinText()
        {
            string sRet = string.Empty;
            try
            {
                string primaryStatusRes = "status_special";
                string subSelectStatus = "statusResults";
                sRet += string.Format(" left outer join" +
                                     "(select {0}, {1} as {4} from {2} where {3} = 1 " +
                                     "union all " +
                                     "select {0}, cast({3} as varchar(8000)) as {4} from {2} where {3} <> 1 ) as {5} on {5}.{0} = {2}.{0}",
                                     "emp_key",
                                     "status",
                                     "employee",
                                     "record_status",
                                     primaryStatusRes,
                                     subSelectStatus);
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.emerg, "Error in getSpecialStatusJoinText(): " + ex.Message);
            }
            return sRet;
        }

        /// <summary>
        /// Loads the results into the grid and restores the user's saved layout over them. It then
        /// relabels headers from the label table, starting after column 0 (emp_key). The "Status"
        /// caption is set after the relabel so status_detail keeps that header.
        /// </summary>
        private void PopulateGrid(WtSqlResults sqlResults)
        {
            try
            {
                GridHelper.LoadGridWithWtSqlResults(employeeGrid, sqlResults);
                GridHelper.RestoreGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
                GridHelper.LoadColumnHeaderFromGroupLabels(employeeGrid, WtLabels.ht_Labels, 1/*skip first column - emp_key*/, sqlResults);
                employeeGrid.RootTable.Columns["status_detail"].Caption = "Status";
                employeeGrid.Refresh();
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.emerg, "Getting populating grid: " + ex.Message);
                MessageBox.Show("Error populating grid: " + ex.Message, "Employee List Error");
                Close();
            }
        }//end PopulateGrid()
        #endregion getEmployees()

        #region employeeGrid_HelpRequested
        /// <summary>
        /// Show the help when the User presses F1 or something
        /// clicks the Help button.
        /// </summary>
        private void employeeGrid_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Every help path ends here: F1 on the grid, F1 on the form, and the Help button. The
            // sender and event arguments are never read, which is why the callers pass null.
            WaspHelp.ShowHelpTopic(25);
        }//end employeeGrid_HelpRequested
        #endregion employeeGrid_HelpRequested

        #region btnExit_Click
        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Null arguments are fine because employeeGrid_HelpRequested ignores them.
            employeeGrid_HelpRequested(null, null);
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Saves the layout before closing. ListEmployees_FormClosing saves it again during
            // Close.
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
            Close();
        }
        #endregion btnExit_Click

        #region toolEdit_Click
        /// <summary>
        /// Both the toolbar and the double-click go through OnEmployeeEdit to EditEmployee.
        /// </summary>
        private void toolEdit_Click(object sender, EventArgs e)
        {
            OnEmployeeEdit();
        }//end toolEmployeeEdit_Click
        #endregion toolEdit_Click

        #region toolButtonPrint_Click
        private void toolButtonPrint_Click(object sender, EventArgs e)
        {
            // Printing is done by the grid itself. The designer's print document and preview
            // dialog are also bound to employeeGrid.
            employeeGrid.PrintGrid();
        }//end toolButtonPrint_Click
        #endregion toolButtonPrint_Click

        #region toolButtonExport_Click
        /// <summary>
        /// Selects the columns that will have a column header of "0" width. The header name
        /// will not be exported and any values in those columns will not be exported.
        /// </summary>
        /// <param name="sender">standard</param>
        /// <param name="e">standard</param>
        private void toolButtonExport_Click(object sender, EventArgs e)
        {
            // These headers are passed as exclusions, so neither the internal key nor the raw
            // record status reaches the CSV.
            List<string> excludedColumnHeaderNames = new List<string>();
            excludedColumnHeaderNames.Add("emp_key");
            excludedColumnHeaderNames.Add("record_status");
            GridHelper.ExportGridToCSV(employeeGrid, excludedColumnHeaderNames);
        }//end toolButtonExport_Click
        #endregion toolButtonPrint_Click
       
        #region toolView_Click
        private void toolView_Click(object sender, EventArgs e)
        {
            ShowTimeCard();
        }//end toolView_Click
        #endregion toolView_Click

        #region ShowTimeCard
        /// <summary>
        /// Opens the timecard dialog for the selected employee. It expects at least one selected
        /// item and refuses non-record rows such as group headers. The index is the selected row's
        /// position among all record rows; for example, the third record row gives 2. After the
        /// dialog closes, the grid's current row moves to the dialog's m_SelectedEmpIndex.
        /// </summary>
        private void ShowTimeCard()
        {
            if (employeeGrid.SelectedItems[0].RowType != Janus.Windows.GridEX.RowType.Record)
            {
                MessageBox.Show("Please select a row that contains an employee.", "Wrong Row Selected");
                return;
            }
            int index = 0;
            GridEXRow[] items = employeeGrid.GetAllRecordTypeRows();
            GridEXRow g = employeeGrid.SelectedItems[0].GetRow();
            foreach (GridEXRow a in items)
            {
                if (a == g)
                    break;
                index++;
            }//end foreach - going through arraylist of GridEXSelectedItemCollection type

            Timecard tc = new Timecard(index, items);
            tc.ShowDialog();
            employeeGrid.Row = tc.m_SelectedEmpIndex;
        }//end ShowTimeCard()
        #endregion ShowTimeCard

        #region EditEmployee
        /// <summary>
        /// Opens the edit dialog with the selected employee's index and the record rows it may page
        /// through. For users below Admin, the logged-in employee's own row is removed, and the
        /// index is shifted down when that row came before the selection. The list is then reloaded
        /// and the selection restored.
        /// </summary>
        private void EditEmployee()
        {
            if (employeeGrid.SelectedItems[0].RowType != Janus.Windows.GridEX.RowType.Record)
            {
                MessageBox.Show("Please select a row that contains an employee.", "Wrong Row Selected");
                return;
            }
            int index = 0;
            GridEXRow[] items = employeeGrid.GetAllRecordTypeRows();

            GridEXRow g = employeeGrid.SelectedItems[0].GetRow();
            foreach (GridEXRow a in items)
            {
                if (a == g)
                    break;
                index++;
            }//end foreach - going through arraylist of GridEXSelectedItemCollection type

            if (Members.m_LoggedInEmployee.EmpSecuritylevel != (int)SecurityLevel.Admin)
            {
                List<GridEXRow> newitems = new List<GridEXRow>();
                int newitemsCount = 0;
                foreach (GridEXRow i in items)
                {
                    // Rows before the removed own row are counted in newitemsCount. For keys [K1,
                    // self, K3, K4] with K4 selected (index 3), the own row lowers index to 2,
                    // which still points at K4 in [K1, K3, K4].
                    if (Members.m_LoggedInEmployee.EmpKey == (int)(i.Cells[0].Value))
                    {
                        if (index > newitemsCount) index--;
                    }
                    else
                    {
                        newitems.Add(i);
                        newitemsCount++;
                    }
                }
                items = newitems.ToArray();
            }

            // Saves the layout before the dialog, because the reload below calls PopulateGrid,
            // which restores the saved layout.
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);


            // A null third argument opens an existing employee. toolButtonNew_Click passes a new
            // WtEmployee instead.
            Employees e = new Employees(index, items, null);
            e.ShowDialog();
            //Update logged in employee
            if (Members.m_LoggedInEmployee != null && Members.m_LoggedInEmployee.EmpKey > 0)
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = Members.m_LoggedInEmployee.EmpKey;
                emp.Retrieve();
                Members.m_LoggedInEmployee = emp.Clone();
            }
            GetEmployees();
            // The dialog's m_SelectedEmpIndex is used as a visible-record index, so the row the
            // user last had in the dialog is reselected.
            SetSelectedEmployeePosition(e.m_SelectedEmpIndex);
            MainApp.RefreshLoggedonEmpInfo();
        }//end EditEmployee
        #endregion EditEmployee

        #region toolButtonNew_Click
        /// <summary>
        /// Opens the employee dialog with index -1, no row list and a new employee from
        /// EmployeeRules.New. The layout is saved after the dialog and the grid reloaded, and no
        /// row is reselected.
        /// </summary>
        private void toolButtonNew_Click(object sender, EventArgs args)
        {
            int nEditIndex = -1;
            GridEXRow[] items = null;
            WtEmployee wtEmployee = EmployeeRules.New();
            Employees e = new Employees(nEditIndex, items, wtEmployee);
            e.ShowDialog();
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
            GetEmployees();
        }//end toolEmployeeNew_Click
        #endregion toolButtonNew_Click

        #region toolDelete_Click
        /// <summary>
        /// Delete or Archive or Restore from Archive the selected employee
        /// </summary>
        private void toolDelete_Click(object sender, EventArgs e)
        {
            // Position -1 means nothing is selected and shows a prompt. Otherwise the
            // status_detail text decides between the archive path and the unarchive path.
            int position = employeeGrid.SelectedItems[0].Position;
            if (position > -1)
            {
                GridEXRow row = employeeGrid.GetRow(position);
                int nEmpKey = (int)(row.Cells[0].Value);
                if (row.Cells["status_detail"].Text != "Archived")
                {
                    // Archive path: when login is required (SysLogonReq == 1) and the target is an
                    // admin, it counts admins whose records are Normal. A count of exactly 1 means
                    // the target is the last one, and archiving is refused.
                    CyvaVik.Members.PopulateGlobals();
                    if (CyvaVik.Members.m_Globals.SysLogonReq == 1)
                    {
                        WtEmployee emp = new WtEmployee();
                        emp.AddKeyField("emp_key");
                        emp.EmpKey = nEmpKey;
                        if (emp.Retrieve() && emp.EmpSecuritylevel == (int)CyvaVik.SecurityLevel.Admin)
                        {
                            WtSqlSelect getAdmins = new WtSqlSelect();
                            getAdmins.AddFromTable("employee");
                            getAdmins.AddSelectColumn("count(emp_key) as 'admincount'");
                            getAdmins.AddWhereCriteria("emp_securitylevel", "=", (int)CyvaVik.SecurityLevel.Admin);
                            getAdmins.AddWhereCriteria("record_status", "=", (int)RecordStatus.Normal);
                            WtSqlResults getAdminsResults = getAdmins.ExecuteSql();
                            if (getAdminsResults.RowCount > 0)
                            {
                                int iAdminCount = getAdminsResults.GetValueAsInt(0, 0);
                                if (iAdminCount == 1)
                                {
                                    MessageBox.Show("This system is set up to require login. The selected employee is the last employee with admin rights. You must turn off login required before the last admin can be deleted or you must set up another employee as admin.", "Can't Archive.");
                                    return;
                                }
                            }
                        }
                    }
                    // The user confirms before EmployeeRules.Archive runs. If it fails, the method
                    // returns before touching fingerprints.
                    DialogResult result = MessageBox.Show("Are you sure you want to archive this employee? Archiving will release one employee or manager license. Archived employees are no longer shown on reports.", "Archive?", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        if (EmployeeRules.Archive(nEmpKey))
                        {
                            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
                            GetEmployees();
                        }
                        else
                            return;

                        // After a successful archive, fingerprints stored under the employee's
                        // badge number are deleted. An unparsable badge gives -1, which is thrown
                        // here, logged and shown. The archive itself is not undone.
                        try
                        {
                            int badgeInt = getBadgeFromEmpKey(nEmpKey);
                            WtBioFingerPrints bFingerprint = new WtBioFingerPrints();
                            bFingerprint.AddKeyField("badge_no");
                            if (badgeInt > -1)
                            {
                                bFingerprint.BadgeNo = badgeInt;
                                bFingerprint.Delete();
                            }
                            else
                            {
                                throw new Exception("Invalid badge number.");
                            }
                        }
                        catch (Exception ex)
                        {
                            WaspLogger.Log(WtLogLevel.emerg, "Error deleting from bioscan_fingerprints during Unarchive. " + ex.Message);
                            MessageBox.Show("Error deleting old fingerprints for this badge from the database.", "CyvaVik", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    //check to see that ai already have a person with that badge number - display error if so
                    WtSqlSelect checkBadgeNumber = new WtSqlSelect();
                    // Unarchive path: stored badges are converted to int before comparison, so any
                    // Normal-record employee whose numeric badge equals this row's badge blocks
                    // the unarchive.
                    checkBadgeNumber.AddFromTable("employee");
                    checkBadgeNumber.AddSelectColumn("badge_no");

                    checkBadgeNumber.AddWhereCriteria("CONVERT(int, badge_no)", "=",
                        employeeGrid.GetRow(position).Cells["badge_no"].Value.ToString(), true);

                    checkBadgeNumber.AddWhereCriteria("record_status=" + ((int)RecordStatus.Normal).ToString());
                    WtSqlResults badgeCheckResult = checkBadgeNumber.ExecuteSql();
                    if (badgeCheckResult.RowCount > 0)
                    {
                        MessageBox.Show("There is already an unarchived employee with this badge number.", "Duplicate Badge Number", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // The user confirms before EmployeeRules.UnArchive runs. On success the grid
                    // reloads. On failure the message points to licenses and the log.
                    DialogResult result = MessageBox.Show("Are you sure you want to get this employee from the archive. It will take one employee "
                        + "or manager license. It will allow this employee's timecards to be unarchived.", "UnArchive?", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        if (EmployeeRules.UnArchive(nEmpKey))
                        {
                            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
                            GetEmployees();
                            return;
                        }

                        MessageBox.Show("The unarchive failed. This is most likely because there are not enough "
                            + "employee or manager licenses left. Check the log file for more detail.", "Unarchive Failed");
                        return;
                    }
                }
            }
            else
                MessageBox.Show("You must first select an employee from the list.", "No Employee Selected");
        }//end toolEmployeeDelete_Click
        #endregion toolEmployeeDelete_Click
        
        #region getBadgeFromEmpKey
        /// <summary>
        /// This method assumes that the parameter is valid and corresponds to an actual key in the database.
        /// If the badge is blank, it returns -1;
        /// </summary>
        /// <param name="nEmpKey">Must be a valid Emp_key</param>
        /// <returns>-1 or the valid badge number</returns>
        private int getBadgeFromEmpKey(int nEmpKey)
        {
            // Returns the employee's badge as an int, or -1 if the badge is not a number or any
            // step throws. TryParse writes 0 when it fails, so ret is reset to -1 before throwing.
            // For example, "0042" gives 42, while "A12" or an empty badge gives -1 and a log
            // entry.
            int ret = -1;
            try
            {
                WtEmployee emp = new WtEmployee();
                emp.AddKeyField("emp_key");
                emp.EmpKey = nEmpKey;
                emp.Retrieve();
                string sBadge = emp.BadgeNo;
                if (!Int32.TryParse(sBadge, out ret))
                {
                    ret = -1;
                    throw new Exception("Invalid badge number in employee table - could not translate this badge to a number.");
                }
                  
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.emerg, "Error in ListEmployee, getBadgeFromEmpKey() " + ex.Message);
            }
            return ret;
        }//end getBadgeFromEmpKey
        #endregion

        #region toolGroup_Click
        private void toolGroup_Click(object sender, EventArgs e)
        {
            // Toggles the group-by box. Groups the user sets are saved through
            // employeeGrid_GroupsChanged.
            employeeGrid.GroupByBoxVisible = !employeeGrid.GroupByBoxVisible;
        }//end toolGroup_Click
        #endregion toolGroup_Click

        #region toolButtonFilter_Click
        private void toolButtonFilter_Click(object sender, EventArgs e)
        {
            // Toggles the manual filter row configured in ListEmployees_Load.
            employeeGrid.EnableFilter = !employeeGrid.EnableFilter;
        }//end toolButtonFilter_Click
        #endregion toolButtonFilter_Click

        #region CreateEmployeeKeyList
        /// <summary>
        /// Collects the emp_key of each visible record row in grid order, skipping group headers,
        /// footers and total rows.
        /// </summary>
        private ArrayList CreateEmployeeKeyList()
        {
            ArrayList items = new ArrayList();

            for (int i = 0; i < employeeGrid.RowCount; i++)
            {
                if (employeeGrid.GetRow(i).RowType == Janus.Windows.GridEX.RowType.Record && employeeGrid.GetRow(i).IsVisible)
                {
                    int nEmpKey = (int)(employeeGrid.GetRow(i).Cells[0].Value);
                    items.Add(nEmpKey);
                }
            }
            return items;
        }//end CreateEmployeeKeyList
        #endregion CreateEmployeeKeyList

        #region GetSelectedEmployeePosition
        /// <summary>
        /// Converts the selected grid row position into its index among visible record rows. For
        /// rows [header, record, record, header, record] with position 4 selected, the result is 2.
        /// It returns -1 if the selection is not a visible record row.
        /// </summary>
        private int GetSelectedEmployeePosition()
        {
            int nEditIndex = -1;
            int nVisibleCounter = 0;
            for (int i = 0; i < employeeGrid.RowCount; i++) 
            {
                if (employeeGrid.GetRow(i).RowType == Janus.Windows.GridEX.RowType.Record && employeeGrid.GetRow(i).IsVisible)
                {
                    if (employeeGrid.SelectedItems[0].Position == i)
                    {
                        nEditIndex = nVisibleCounter;
                        break;
                    }
                    nVisibleCounter++;
                }
            }
            return nEditIndex;
        }
        #endregion SetSelectedEmployeePosition

        #region SetSelectedEmployeePosition
        /// <summary>
        /// The inverse of GetSelectedEmployeePosition: index 2 in the example above selects grid
        /// row 4. An index past the last visible record leaves the current row unchanged.
        /// </summary>
        private void SetSelectedEmployeePosition(int nEditIndex) 
        {
            int nSelectedIndex = -1;
            int nVisibleCounter = 0;
            for (int i = 0; i < employeeGrid.RowCount; i++)
            {
                if (employeeGrid.GetRow(i).RowType == Janus.Windows.GridEX.RowType.Record && employeeGrid.GetRow(i).IsVisible)
                {
                    if (nEditIndex == nVisibleCounter)
                    {
                        nSelectedIndex = i;
                        break;
                    }
                    nVisibleCounter++;
                }
            }
            if (nSelectedIndex > -1) employeeGrid.Row = nSelectedIndex;
        }
        #endregion

        #region employeeGrid_GroupsChanged
        private void employeeGrid_GroupsChanged(object sender, GroupsChangedEventArgs e)
        {
            // Saving on every group change keeps the stored layout current, so later reloads
            // restore the user's grouping.
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
        }//end employeeGrid_GroupsChanged
        #endregion employeeGrid_GroupsChanged

        #region OnEmployeeEdit
        private void OnEmployeeEdit()
        {
            EditEmployee();
        }
        #endregion OnEmployeeEdit

        #region OnTimecardsDoubleClick
        private void OnTimecardsDoubleClick()
        {
            ShowTimeCard();
        }
        #endregion OnTimecardsDoubleClick

        #region employeeGrid_DoubleClick
        /// <summary>
        /// The double-click action follows CallerForm, and each case respects the same limits as
        /// the toolbar.
        /// </summary>
        private void employeeGrid_DoubleClick(object sender, EventArgs e)
        {
            switch (CallerForm)
            {
                case CalledFrom.Employees:
                    // Editing goes through only when toolEdit is enabled, so a row the toolbar
                    // blocks, such as a manager's own row, cannot be opened by double-clicking.
                    if (toolEdit.Enabled)
                        OnEmployeeEdit();
                    break;
                case CalledFrom.Timecards:
                    // No timecard is shown when the Archived filter (index 2) is chosen.
                    if (cbShow.SelectedIndex != 2)
                        OnTimecardsDoubleClick();
                    break;
                default:
                    OnEmployeeEdit();
                    break;
            }
        }//end employeeGrid_DoubleClick
        #endregion employeeGrid_DoubleClick

        #region cbShow_SelectedIndexChanged
        /// <summary>
        /// Reloads for the new filter, then calls the selection handler with null arguments to
        /// recompute the toolbar for the reloaded rows.
        /// </summary>
        private void cbShow_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            GetEmployees();
            employeeGrid_SelectionChanged(null, null);
            //added this line so that Status column still says "Status" after the cbShow_SelectedIndexChanged
            employeeGrid.RootTable.Columns["status_detail"].Caption = "Status";
            this.Cursor = Cursors.Default;
        }
        #endregion cbShow_SelectedIndexChanged

        #region employeeGrid_SortKeysChanged
        private void employeeGrid_SortKeysChanged(object sender, EventArgs e)
        {
            // Sort changes are saved immediately, like group changes, so the next PopulateGrid
            // restores them.
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
        }
        #endregion employeeGrid_SortKeysChanged

        #region ListEmployees_HelpRequested
        /// <summary>
        /// Show the help when the User presses F1.
        /// </summary>
        /// <param name="sender">standard</param>
        /// <param name="hlpevent">standard</param>
        private void ListEmployees_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            employeeGrid_HelpRequested(null, null);
        }//end ListEmployees_HelpRequested
        #endregion ListEmployees_HelpRequested

        #region ListEmployees_FormClosing
        private void ListEmployees_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Covers every way of closing, including the title-bar close, which skips
            // btnExit_Click.
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, employeeGrid);
        }
        #endregion ListEmployees_FormClosing

        #region employeeGrid_SelectionChanged
        /// <summary>
        /// Recomputes toolbar state from the grid's current selection. With no record rows, only
        /// Edit and Archive are turned off. With no selection, all row buttons are off. Non-record
        /// rows turn everything off, but group footers and total rows keep group, filter, export
        /// and print available.
        /// </summary>
        private void employeeGrid_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                toolEdit.Enabled = true;
                toolDelete.Enabled = true;
                int nEditIndex = 0;
                GridEXRow[] items = employeeGrid.GetAllRecordTypeRows();
                if (items.Length > 0)
                {
                    toolView.Enabled = true;
                    toolEdit.Enabled = true;
                    toolDelete.Enabled = true;
                    toolGroup.Enabled = true;
                    toolButtonFilter.Enabled = true;
                    toolButtonExport.Enabled = true;
                    toolButtonPrint.Enabled = true;

                    if (employeeGrid.SelectedItems.Count > 0)
                    {
                        //time to get the index of the selected Item - must get index of where the row is
                        //actually selected because we just need to know how far into the array we are.
                        GridEXRow g = employeeGrid.SelectedItems[0].GetRow();
                        foreach (GridEXRow a in items)
                        {
                            if (a == g)
                                break;
                            nEditIndex++;
                        }//end foreach - going through arraylist of GridEXSelectedItemCollection type

                        if (employeeGrid.SelectedItems[0].RowType == Janus.Windows.GridEX.RowType.Record)
                        {
                            int nEmpKey = (int)(g.Cells[0].Value);

                            // The button's label and the timecard availability follow the row's
                            // archive state. The & marks the keyboard mnemonic.
                            if (g.Cells["status_detail"].Text != "Archived")
                            {
                                toolDelete.Text = "&Archive";
                                toolView.Enabled = true;
                            }
                            else
                            {
                                toolDelete.Text = "Un&Archive";
                                toolView.Enabled = false;
                            }

                            // Managers can never archive, and cannot edit their own row.
                            if (Members.m_LoggedInEmployee.EmpSecuritylevel == (int)CyvaVik.SecurityLevel.Manager)
                            {
                                if (nEmpKey == CyvaVik.Members.m_LoggedInEmployee.EmpKey)
                                    toolEdit.Enabled = false;
                                toolDelete.Enabled = false;
                            }
                        }
                        else
                        {
                            toolView.Enabled = false;
                            toolEdit.Enabled = false;
                            toolDelete.Enabled = false;
                            toolGroup.Enabled = false;
                            toolButtonFilter.Enabled = false;
                            toolButtonExport.Enabled = false;
                            toolButtonPrint.Enabled = false;

                            if (employeeGrid.SelectedItems[0].RowType == Janus.Windows.GridEX.RowType.GroupFooter
                                 || employeeGrid.SelectedItems[0].RowType == Janus.Windows.GridEX.RowType.TotalRow)
                            {
                                toolGroup.Enabled = true;
                                toolButtonFilter.Enabled = true;
                                toolButtonExport.Enabled = true;
                                toolButtonPrint.Enabled = true;
                            }
                        }//end if -else for rowType == Record
                    }
                    else
                    {
                        toolView.Enabled = false;
                        toolEdit.Enabled = false;
                        toolDelete.Enabled = false;
                        toolGroup.Enabled = false;
                        toolButtonFilter.Enabled = false;
                        toolButtonExport.Enabled = false;
                        toolButtonPrint.Enabled = false;
                    }

                }
                else
                {
                    toolEdit.Enabled = false;
                    toolDelete.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.emerg, "Employee List loading error in employeeGrid_SelectionChanged: " + ex.Message);
                MessageBox.Show("Error in employeeGrid_SelectionChanged: " + ex.Message, "Employee List Error");
                Close();
            }
        }//end employeeGrid_SelectionChanged
        #endregion employeeGrid_SelectionChanged
    }
}
