/*
 * Lists every punch whose error code matches a row in punch_data_errors and whose status is not
 * Deleted, and lets the user act on those punches. The grid is built in a fixed order: GetPunches
 * loads and binds the rows, GridSettings applies grouping, sorting and the user's saved grid
 * layout, and GridColumnSettings then forces the checkbox, read-only and toolbar-related settings.
 * Load, Refresh, Re-Process and Delete all follow that order. The toolbar can soft-delete checked
 * rows with one transaction per row, trigger remote re-processing, import a punch file, or assign
 * a badge to a single selected punch. The selection handler and the badge button share
 * m_CurrentPunchIdSelected.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Pelmevia.Utility;
using Pelmevia.Resources;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.NorlaNor.Rules;
using System.Text;
using Pelmevia.WtListGridHelper;
using CyvaVik;
using System.IO;

namespace Pelmevia.NorlaNor
{
    public class UnprocessedPunches : Form
    {
        public UnprocessedPunches()
        {
            InitializeComponent();
        }

        private void UnprocessedPunches_Load(object sender, EventArgs e)
        {
            try
            {
                // The form name is the key used to look up the translated control captions, so it
                // must stay in step with the language string data.
                string formName = "Unpro";
                WaspLanguageStringBuilder.GetLanguageStrings(this.Controls, formName);

                // This runs after the language lookup, so this fixed caption replaces whatever the
                // lookup set as the window title.
                Text = "Unprocessed Punches";

                /// set button images
                toolDelete.Image = WtImages.Delete;
                toolExport.Image = WtImages.Export;
                toolGroup.Image = WtImages.Show_group_data;
                toolFilter.Image = WtImages.filter;
                toolPrint.Image = WtImages.print;
                toolProcess.Image = WtImages.Payroll_codes;
                toolRefresh.Image = WtImages.verify;
                // This overrides the designer caption; the "&" makes R the access key and "\n"
                // splits the caption over two lines under the image.
                toolProcess.Text = "Re-P&rocess\nAll Punches";
                toolImport.Image = WtImages.Import_punches;
                toolAssignBadge.Image = WtImages.Edit;

                this.Icon = WtIcons.App;
                
                // Default settings go on first so that the grid settings and the restored per-user
                // layout applied later can override them.
                GridHelper.SetDefaultGridSettings(gridEX);

                GetPunches();
                GridSettings();

                GridHelper.RestoreFormSettings(Members.m_LoggedInEmployee.EmpKey, this);

                // The column settings are applied after the grid settings are restored
                // since RestoreGridSettings() sets the visibility of
                // column 0 (punch_key) and column 1 (selected)
                GridColumnSettings();

            }
            catch (Exception ex)
            {
                // Any failure while loading is logged, shown to the user, and then the form is
                // closed instead of being left half-initialised.
                WaspLogger.Log(WtLogLevel.Crit, "Error loading the unprocessed punches form: " + ex.Message);
                MessageBox.Show("An error occured while loading the unprocessed punches form: " + ex.Message, "Error Loading");
                // close on error
                Close();
            }

        }

        /// <summary>
        /// Column indexes follow the select order in GetPunches: 0 punch_key, 1 the selected flag,
        /// 2 badge_no, 3 punch_timestamp, 4 source, 5 punch_err_desc. Adding or reordering select
        /// columns shifts every index used here and in the handlers.
        /// </summary>
        private void GridColumnSettings()
        {            
            // RootTable is only read when it exists, so a grid that was never bound skips all
            // column settings without throwing.
            if (gridEX.RootTable != null)
            {               
                // Editing is allowed on the grid as a whole so that the checkbox column can be
                // toggled; every other data column is then set back to NoEdit below.
                gridEX.AllowEdit = InheritableBoolean.True;
                // Column 1 becomes the row selector checkbox, and its checked state is what
                // row.IsChecked returns in the delete path.
                gridEX.RootTable.Columns[1].ActAsSelector = true;
                gridEX.RootTable.Columns[1].ColumnType = ColumnType.CheckBox;
                gridEX.RootTable.Columns[1].Width = 30;
                gridEX.RootTable.Columns[1].EditType = EditType.CheckBox;
                // for groups, clicking on group label throws an exception about column 0 being read only
                gridEX.RootTable.Columns[1].AllowGroup = false;
                gridEX.RootTable.Columns[1].AllowSort = false;
                gridEX.RootTable.Columns[1].AllowSize = false;
                // Column 0 holds the punch key that the delete and selection code read; grouping
                // and sorting on it are blocked like the checkbox column.
                gridEX.RootTable.Columns[0].AllowGroup = false;
                gridEX.RootTable.Columns[0].AllowSort = false;

                gridEX.RootTable.Columns[2].EditType = EditType.NoEdit;
                gridEX.RootTable.Columns[3].EditType = EditType.NoEdit;
                gridEX.RootTable.Columns[4].EditType = EditType.NoEdit;
                gridEX.RootTable.Columns[5].EditType = EditType.NoEdit;
                gridEX.RootTable.Columns[2].FilterEditType = FilterEditType.TextBox;
                gridEX.RootTable.Columns[3].FilterEditType = FilterEditType.TextBox;
                gridEX.RootTable.Columns[4].FilterEditType = FilterEditType.TextBox;
                gridEX.RootTable.Columns[5].FilterEditType = FilterEditType.TextBox;

                gridEX.GroupByBoxVisible = false;
                // This runs after GridSettings has set EnableFilter to true, so the filter row
                // always starts hidden, and toolFilter_Click only toggles it.
                gridEX.EnableFilter = false;
                gridEX.RowHeaders = InheritableBoolean.False;
                gridEX.RecordNavigator = true;
            }
        }

        /// <summary>
        /// The default grouping by error text and the newest-first sort are set before the saved
        /// layout is restored, so a user's stored layout takes precedence over them.
        /// </summary>
        private void GridSettings()
        {
            // group by error message
            gridEX.RootTable.Groups.Clear();
            GridEXGroup group = new GridEXGroup(gridEX.RootTable.Columns["punch_err_desc"], Janus.Windows.GridEX.SortOrder.Ascending);
            gridEX.RootTable.Groups.Add(group);

            // sort by punch date/time descending
            gridEX.RootTable.SortKeys.Clear();
            GridEXColumn punchDateTime = gridEX.RootTable.Columns["punch_timestamp"];
            GridEXSortKey gridExSortKey = new GridEXSortKey(punchDateTime, Janus.Windows.GridEX.SortOrder.Descending);
            gridEX.RootTable.SortKeys.Add(gridExSortKey);

            // restore grid settings for this grid
            GridHelper.RestoreGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, gridEX);

            gridEX.FilterMode = FilterMode.Automatic;
            gridEX.EnableFilter = true;
            gridEX.AllowShowHide = false;

            // Selecting the first data row triggers gridEX_SelectionChanged, which decides whether
            // the Assign Badge button is enabled.
            GridHelper.SelectFirstDataRow(gridEX);
        }


        /// <summary>
        /// Builds the query as an implicit join of the two tables, with the join condition placed
        /// in the where clause, then binds the results and enables the toolbar to match. For
        /// example, a punch with error_code 4 is listed only if punch_data_errors has punch_err_id
        /// 4.
        /// </summary>
        private void GetPunches()
        {
            WtSqlSelect sqlSelect = new WtSqlSelect();
            // join punch_data to punch_data_errors table
            sqlSelect.AddFromTable("punch_data");
            sqlSelect.AddFromTable("punch_data_errors");

            // get some columns from the select
            sqlSelect.AddSelectColumn("punch_key");
            // A constant 0 column gives each row an unchecked selector cell, which
            // GridColumnSettings turns into the checkbox column.
            sqlSelect.AddSelectColumn("0 as 'selected'");
            sqlSelect.AddSelectColumn("badge_no");
            sqlSelect.AddSelectColumn("punch_timestamp");
            sqlSelect.AddSelectColumn("source");
            sqlSelect.AddSelectColumn("punch_err_desc");

            // Build a SQL where statement
            string where;
            where = "punch_data.error_code=punch_data_errors.punch_err_id";
            where += " and punch_data.wasptime_status!=" + ((int)PunchStatus.Deleted);
            // Punches with the Deleted status are left out, so rows soft-deleted by
            // toolDelete_Click vanish on the next reload.
            sqlSelect.AddWhereCriteria(where);

            // run the select
            WtSqlResults sqlResults = sqlSelect.ExecuteSql();

            PopulateGrid(sqlResults);

            // With no rows, all data-dependent buttons are disabled. When there are rows, Assign
            // Badge is enabled here but can still be turned off again by the selection handler.
            if (sqlResults.RowCount > 0)
            {
                toolDelete.Enabled = true;
                toolFilter.Enabled = true;
                toolGroup.Enabled = true;
                toolPrint.Enabled = true;
                toolExport.Enabled = true;
                toolAssignBadge.Enabled = true;
            }
            else
            {
                toolDelete.Enabled = false;
                toolFilter.Enabled = false;
                toolGroup.Enabled = false;
                toolPrint.Enabled = false;
                toolExport.Enabled = false;
                toolAssignBadge.Enabled = false;
            }
        }
        
        /// <summary>
        /// The header labels come from the shared label table for the group, matched against the
        /// result columns, after the raw results have been loaded.
        /// </summary>
        private void PopulateGrid(WtSqlResults sqlResults)
        {
            // call helper class method to put the results in a grid
            GridHelper.LoadGridWithWtSqlResults(gridEX, sqlResults);

            // call helper class method to put pretty column names in grid
            GridHelper.LoadColumnHeaderFromGroupLabels(gridEX, WtLabels.ht_Labels, (int)WtGroups.WASP2000GROUP, sqlResults);

            gridEX.Refresh();
        }



        /// <summary>
        /// Soft-deletes each checked punch by setting its status fields and saving it, using a
        /// separate transaction for each row on one shared connection. A row whose retrieve fails
        /// is rolled back and skipped, and the user is warned once at the end. After that the
        /// layout is saved and the grid is rebuilt.
        /// </summary>
        private void toolDelete_Click(object sender, EventArgs e)
        {
            SqlConnection conn = null;
            SqlTransaction trans = null;
            bool bDeleteWarning = false;
            try
            {

                conn = WtDbConnectionMgr.GetSqlConnection();

                // One data object is reused for every row, so its keys and dirty flags are reset
                // before each retrieve.
                WtPunchData punchData = new WtPunchData();
                
                // create a list of all the rows
                List<GridEXRow> rowArray = new List<GridEXRow>();
                
                // recursive funtion to get all of the rows
                GetAllCheckedRows(gridEX.GetRows(), rowArray);

                // loop through all of the rows on the grid
                foreach (GridEXRow row in rowArray)
                {
                    // if row has been checked
                    if (row.IsChecked == true)
                    {
                        // A new transaction is started for each checked row, so rows already
                        // committed stay deleted even if a later row fails.
                        trans = conn.BeginTransaction();
                        // get the selected record
                        int punchKey = (int)row.Cells[0].Value;

                        // Set the primary key fields
                        try
                        {
                            punchData.ClearKeys();
                            punchData.ClearDirty();
                            // punch_key is registered as the key field, so Retrieve loads the
                            // single punch that matches the key value set on the next line.
                            punchData.AddKeyField("punch_key");
                            punchData.PunchKey = punchKey;

                            punchData.Retrieve(conn, trans);
                        }
                        catch
                        {
                            bDeleteWarning = true;
                            trans.Rollback();
                            // The retrieve failed, for example because the record is in use, so
                            // only this row's transaction is rolled back and the loop moves to the
                            // next row.
                            continue;
                        }

                        // update the data
                        punchData.WasptimeStatus = (int)WaspTimePunchStatus.Deleted;
                        // Besides the main status, the job costing status and the string status
                        // are also set, so every status column marks the punch as deleted.
                        punchData.JobCostingStatus = 2;
                        punchData.Status = "3";
                        punchData.Update(conn, trans);

                        trans.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.Crit, "Exception deleting unprocessed punches: " + ex.Message);
                MessageBox.Show("Failed to delete the selected unprocessed punches: " + ex.Message, "Error");
                if (trans != null)
                    trans.Rollback();
            }
            finally
            {
                // The connection is closed on both the success path and the error path.
                WtDbConnectionMgr.CloseConnection(conn);
            }
            // test whether there were any punches that could not be deleted
            if (bDeleteWarning)
            {
                MessageBox.Show("One or more of the punches you selected were in use and could not be deleted. This happens when someone else is accessing those punches or if an automatic clock download is running. Try again later.", "Some Punches Not Deleted");
            }
            // The current layout is saved before reloading because GridSettings restores the saved
            // layout, and an unsaved user change would be lost.
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, gridEX);

            GetPunches();
            GridSettings();
            GridColumnSettings();
        }

        /// <summary>
        /// Walks the row tree depth first. Record rows are added when they are checked, and any
        /// other row type, such as a group header, is searched through its child rows. The list is
        /// passed in and filled in place.
        /// </summary>
        private void GetAllCheckedRows(GridEXRow[] rows, List<GridEXRow> checkedRows)
        {
            foreach (GridEXRow row in rows)
            {
                if (row.RowType == RowType.Record)
                {
                    if (row.IsChecked == true)
                    {
                        checkedRows.Add(row);
                    }
                }
                else
                {
                    GetAllCheckedRows(row.GetChildRows(), checkedRows);
                }
            }
        }

        /// <summary>
        /// Starts punch processing through the shared remote object, then reloads the grid through
        /// the refresh handler so that punches which are now processed drop out of the list.
        /// </summary>
        private void toolProcess_Click(object sender, EventArgs e)
        {
            Members.m_RemoteObject.ProcessPunches();
            toolRefresh_Click(null, null);          
        }


        private void toolExport_Click(object sender, EventArgs e)
        {
            GridHelper.ExportGridToCSV(gridEX);
        }

        private void toolPrint_Click(object sender, EventArgs e)
        {
            // Printing uses the application-wide page and printer settings held in Members.
            gridEX.PrintGrid(Members.m_PageSettings, Members.m_PrinterSettings);
        }

        /// <summary>
        /// Reloads the data and then reapplies the grid and column settings in the same order used
        /// on load.
        /// </summary>
        private void toolRefresh_Click(object sender, EventArgs e)
        {
            GetPunches();
            GridSettings();
            GridColumnSettings();
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // The Help button uses the same handler as the F1 HelpRequested event, so both open
            // the same topic.
            UnprocessedPunches_HelpRequested(null, null);
        }

        private void toolStrip_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
        }

        /// <summary>
        /// Saves the grid layout when the form closes, so that RestoreGridSettings can reapply it
        /// the next time the form opens.
        /// </summary>
        private void UnprocessedPunches_FormClosing(object sender, FormClosingEventArgs e)
        {
            // save the position of the form
            GridHelper.SaveGridSettings(Members.m_LoggedInEmployee.EmpKey, this.Name, gridEX);
        }

        private void toolGroup_Click(object sender, EventArgs e)
        {
            // toggle the grid group by box 
            gridEX.GroupByBoxVisible = !gridEX.GroupByBoxVisible;
        }

        private void toolFilter_Click(object sender, EventArgs e)
        {
            // toggle the filter fields
            gridEX.EnableFilter = !gridEX.EnableFilter;
        }

        /// <summary>
        /// Imports a punch file chosen by the user, shows a summary with the record counts, and
        /// writes any error lines to a text file, which is then opened with its associated program.
        /// </summary>
        private void toolImport_Click(object sender, EventArgs e)
        {
            UsbData b1000 = new UsbData();
            OpenFileDialog openFile = new OpenFileDialog();

            openFile.AddExtension = false;
            openFile.Filter = "B1000 Punch File (*.dat)|*.dat|All files (*.*)|*.*";
            openFile.RestoreDirectory = true;

            if (openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UsbData.ErrorCodes usbErr = UsbData.ErrorCodes.NoError;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // The wait cursor is restored in the finally block even if ProcessFile throws.
                    // Such an exception is not caught here and leaves the handler before any
                    // message is shown.
                    usbErr = b1000.ProcessFile(openFile.FileName);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
                // build the message to display
                StringBuilder displayMsg = new StringBuilder();
                displayMsg.Append("\n\nNumber of records in file: " + b1000.TotalRecords + "\n");
                displayMsg.Append("Number of records inserted: " + b1000.TotalInserted + "\n");
                displayMsg.Append("Number of records in Error: " + b1000.TotalErrors + "\n");

                switch (usbErr)
                {
                    case UsbData.ErrorCodes.NoError:
                        // The summary text was built first so that each outcome only needs to put
                        // its own heading in front of it.
                        displayMsg.Insert(0, "Punches Imported Successfully: ");
                        MessageBox.Show(displayMsg.ToString(), openFile.FileName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        break;
                    // These three result codes count as a partial import. The user is pointed to
                    // the error details, which the error file step below opens.
                    case UsbData.ErrorCodes.DatabaseInsertError:
                    case UsbData.ErrorCodes.DuplicateRecord:
                    case UsbData.ErrorCodes.CompletedWithErrors:
                        displayMsg.Insert(0, "Punches Imported With Errors: ");
                        displayMsg.Append("\n\nClick OK to view error details");
                        MessageBox.Show(displayMsg.ToString(), openFile.FileName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    case UsbData.ErrorCodes.ErrorReadingFile:
                        MessageBox.Show("Error Reading File: " + openFile.FileName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case UsbData.ErrorCodes.FileNotFound:
                        MessageBox.Show("Import file note found: " + openFile.FileName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    default:
                        MessageBox.Show(usbErr.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                }

                // Write the "Error type" lines to a file
                if (b1000.ErrorItems.Count > 0)
                {
                    try
                    {
                        // The relative path places the file in the process's current working
                        // directory, and each import overwrites the previous file.
                        StreamWriter sw = new StreamWriter("ImportErrors.txt");
                        sw.WriteLine("**** S T A R T   O F    F I L E *****");
                        sw.WriteLine(System.DateTime.Now.ToLongTimeString());
                        foreach (string line in b1000.ErrorItems)
                            sw.WriteLine(line);
                        sw.WriteLine("**** E N D   O F    F I L E *****");
                        sw.Close();

                        // The shell opens the text file with its associated program.
                        Process.Start("ImportErrors.txt");
                    }
                    catch(Exception ex)
                    {
                        WaspLogger.Log(WtLogLevel.Crit, "Error writing file ImportErrors.txt");
                        WaspLogger.Log(WtLogLevel.Crit, ex.ToString());
                        // If the file can't be written, every error line is sent to the log
                        // instead, so the details are kept.
                        foreach (string import in b1000.ErrorItems)
                            WaspLogger.Log(WtLogLevel.Crit, "Unprocessed punches - Import Error: " + import);
                        
                        MessageBox.Show("Unable to write errors to file: ImportErrors.txt" + "\nError detail has been logged to WaspTime5.log", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

        }


        /// <summary>
        /// Shows active employees (status "A", record_status 1) in an exclusive picker and passes
        /// the chosen employee key, together with the punch key stored by the selection handler, to
        /// EmployeeRules.AssignBadge. The handler relies on m_CurrentPunchIdSelected having been
        /// set for a single "badge is not in use" row.
        /// </summary>
        private void toolAssignBadge_Click(object sender, EventArgs e)
        {
            try
            {
                WtEmployee emp = new WtEmployee();
                // Setting key fields with values makes RetrieveArray return only the employee
                // records that match both of them.
                emp.AddKeyField("status");
                emp.Status = "A";
                emp.AddKeyField("record_status");
                emp.RecordStatus = 1;
                WtEmployee[] employees = emp.RetrieveArray();
                if (employees != null && employees.Length > 0)
                {
                    WtMultiPick pickForm = new WtMultiPick();
                    pickForm.ListAvailable.Clear();
                    pickForm.ListSelected.Clear();

                    foreach (WtEmployee employee in employees)
                    {
                        pickForm.ListAvailable.Add(Members.GetEmployeeName(employee.EmpKey, false) + " " + employee.BadgeNo, employee.EmpKey);
                    }

                    pickForm.Icon = WtIcons.App;
                    // Exclusive mode limits the picker to a single selection, so only the first
                    // selected entry is read.
                    pickForm.OptionsExclusive = true;
                    if (pickForm.ShowDialog() == DialogResult.OK)
                    {
                        var enumerator = pickForm.ListSelected.GetEnumerator();
                        enumerator.MoveNext();
                        // The value stored with each list entry is the employee key added in the
                        // loop above.
                        int empKey = (int)enumerator.Current.Value;
                        int fromEmpKey = -1;
                        // fromEmpKey starts at -1 and is passed by reference. When the assignment
                        // fails and the rule sets it to a positive key, that employee already
                        // holds the badge. A failure that leaves it at -1 or 0 shows no message.
                        if (EmployeeRules.AssignBadge(m_CurrentPunchIdSelected, empKey, ref fromEmpKey))
                        {
                            MessageBox.Show(string.Format("Unused badge successfully assigned to employee {0}. Click \"Re-Process All Punches\" to  apply these punches to this employee.", Members.GetEmployeeName(empKey, false)), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else if(fromEmpKey > 0)
                        {
                            MessageBox.Show(string.Format("The badge is already in use by this employee. Employee name/ID: {0}", Members.GetEmployeeName(fromEmpKey)), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("There are no available employees to choose from.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.Crit, "Error in toolAssignBadge_Click");
                WaspLogger.Log(WtLogLevel.Crit, ex.ToString());
                MessageBox.Show("Unable to assign badge.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    
        /// <summary>
        /// Holds the punch key of the one selected row whose error is an unused badge. It is -1
        /// whenever no such row is selected. It is written only by gridEX_SelectionChanged and read
        /// by toolAssignBadge_Click.
        /// </summary>
        private int m_CurrentPunchIdSelected = -1;

        /// <summary>
        /// The button and the stored key are reset first, so every selection change that doesn't
        /// meet all the conditions leaves Assign Badge disabled.
        /// </summary>
        private void gridEX_SelectionChanged(object sender, EventArgs e)
        {
            m_CurrentPunchIdSelected = -1;
            toolAssignBadge.Enabled = false;
            try
            {
                // The button is enabled only for exactly one selected item that is a data record,
                // not a group header.
                if (gridEX.SelectedItems != null && gridEX.SelectedItems.Count == 1 && gridEX.SelectedItems[0].RowType == RowType.Record)
                {
                    GridEXRow gridRow = this.gridEX.GetRow(gridEX.SelectedItems[0].Position);
                    // Column 5 is punch_err_desc. The button is enabled only when the error text
                    // matches this exact string, so a change to that error description in the
                    // database disables the feature.
                    if (((string)gridRow.Cells[5].Value).Equals("Employee badge is not in use"))
                    {
                        toolAssignBadge.Enabled = true;
                        m_CurrentPunchIdSelected = (int)gridRow.Cells[0].Value;
                    }                    
                }
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.Crit, "Error in gridEX_SelectionChanged");
                WaspLogger.Log(WtLogLevel.Crit, ex.ToString());
            }
        }

        /// <summary>
        /// Called both for F1 and by the Help button, and shows the help topic for this screen.
        /// </summary>
        private void UnprocessedPunches_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            WaspHelp.ShowHelpTopic(WaspTimeHelp.UNPROCESSED);
        }

        /// <summary>
        /// Designer-created container whose components are disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private WtListGrid.WtListGrid gridEX;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolProcess;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripButton toolDelete;
        private System.Windows.Forms.ToolStripButton toolRefresh;
        private System.Windows.Forms.ToolStripButton toolPrint;
        private System.Windows.Forms.ToolStripButton toolExport;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.GroupBox seperator;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolGroup;
        private System.Windows.Forms.ToolStripButton toolFilter;
        private System.Windows.Forms.ToolStripButton toolImport;
        private System.Windows.Forms.ToolStripButton toolAssignBadge;

        /// <summary>
        /// Disposes the designer components container when it exists, then lets the base form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the grid, toolbar and buttons and wires up their event handlers.
        /// The Done button closes the form when it is shown as a dialog because its DialogResult is
        /// OK. Several captions and images set here are replaced at load time.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnprocessedPunches));
            this.gridEX = new WtListGrid.WtListGrid();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolDelete = new System.Windows.Forms.ToolStripButton();
            this.toolRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolProcess = new System.Windows.Forms.ToolStripButton();
            this.toolAssignBadge = new System.Windows.Forms.ToolStripButton();
            this.toolImport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolGroup = new System.Windows.Forms.ToolStripButton();
            this.toolFilter = new System.Windows.Forms.ToolStripButton();
            this.toolExport = new System.Windows.Forms.ToolStripButton();
            this.toolPrint = new System.Windows.Forms.ToolStripButton();
            this.btnDone = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.seperator = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridEX
            // 
            this.gridEX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gridEX.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.gridEX.ColumnAutoResize = true;
            this.gridEX.EnableFilter = false;
            this.gridEX.EnableGrouping = true;
            this.gridEX.Location = new System.Drawing.Point(0, 65);
            this.gridEX.Name = "gridEX";
            this.gridEX.PageText = "Page";
            this.gridEX.ReportTitle = "";
            this.gridEX.SelectionMode = Janus.Windows.GridEX.SelectionMode.MultipleSelection;
            this.gridEX.Size = new System.Drawing.Size(663, 348);
            this.gridEX.TabIndex = 0;
            this.gridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
            this.gridEX.SelectionChanged += new System.EventHandler(this.gridEX_SelectionChanged);
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolDelete,
            this.toolRefresh,
            this.toolProcess,
            this.toolAssignBadge,
            this.toolImport,
            this.toolStripSeparator1,
            this.toolGroup,
            this.toolFilter,
            this.toolExport,
            this.toolPrint});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(663, 52);
            this.toolStrip.TabIndex = 1;
            this.toolStrip.Text = "toolStrip";
            // 
            // toolDelete
            // 
            this.toolDelete.Image = ((System.Drawing.Image)(resources.GetObject("toolDelete.Image")));
            this.toolDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolDelete.Name = "toolDelete";
            this.toolDelete.Size = new System.Drawing.Size(98, 49);
            this.toolDelete.Text = "**Dele&te Selected";
            this.toolDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolDelete.Click += new System.EventHandler(this.toolDelete_Click);
            // 
            // toolRefresh
            // 
            this.toolRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolRefresh.Image")));
            this.toolRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolRefresh.Name = "toolRefresh";
            this.toolRefresh.Size = new System.Drawing.Size(61, 49);
            this.toolRefresh.Text = "**&Refresh";
            this.toolRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolRefresh.Click += new System.EventHandler(this.toolRefresh_Click);
            // 
            // toolProcess
            // 
            this.toolProcess.Image = ((System.Drawing.Image)(resources.GetObject("toolProcess.Image")));
            this.toolProcess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolProcess.Name = "toolProcess";
            this.toolProcess.Size = new System.Drawing.Size(77, 49);
            this.toolProcess.Text = "**Re-pr&ocess";
            this.toolProcess.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolProcess.Click += new System.EventHandler(this.toolProcess_Click);
            // 
            // toolAssignBadge
            // 
            this.toolAssignBadge.Image = ((System.Drawing.Image)(resources.GetObject("toolAssignBadge.Image")));
            this.toolAssignBadge.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolAssignBadge.Name = "toolAssignBadge";
            this.toolAssignBadge.Size = new System.Drawing.Size(87, 49);
            this.toolAssignBadge.Text = "**&Assign Badge";
            this.toolAssignBadge.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolAssignBadge.Click += new System.EventHandler(this.toolAssignBadge_Click);
            // 
            // toolImport
            // 
            this.toolImport.Image = ((System.Drawing.Image)(resources.GetObject("toolImport.Image")));
            this.toolImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolImport.Name = "toolImport";
            this.toolImport.Size = new System.Drawing.Size(43, 49);
            this.toolImport.Text = "&Import";
            this.toolImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolImport.Click += new System.EventHandler(this.toolImport_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 52);
            // 
            // toolGroup
            // 
            this.toolGroup.Image = ((System.Drawing.Image)(resources.GetObject("toolGroup.Image")));
            this.toolGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolGroup.Name = "toolGroup";
            this.toolGroup.Size = new System.Drawing.Size(52, 49);
            this.toolGroup.Text = "**&Group";
            this.toolGroup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolGroup.Click += new System.EventHandler(this.toolGroup_Click);
            // 
            // toolFilter
            // 
            this.toolFilter.Image = ((System.Drawing.Image)(resources.GetObject("toolFilter.Image")));
            this.toolFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolFilter.Name = "toolFilter";
            this.toolFilter.Size = new System.Drawing.Size(47, 49);
            this.toolFilter.Text = "**&Filter";
            this.toolFilter.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolFilter.Click += new System.EventHandler(this.toolFilter_Click);
            // 
            // toolExport
            // 
            this.toolExport.Image = ((System.Drawing.Image)(resources.GetObject("toolExport.Image")));
            this.toolExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolExport.Name = "toolExport";
            this.toolExport.Size = new System.Drawing.Size(55, 49);
            this.toolExport.Text = "**E&xport";
            this.toolExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolExport.Click += new System.EventHandler(this.toolExport_Click);
            // 
            // toolPrint
            // 
            this.toolPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolPrint.Image")));
            this.toolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolPrint.Name = "toolPrint";
            this.toolPrint.Size = new System.Drawing.Size(45, 49);
            this.toolPrint.Text = "**&Print";
            this.toolPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolPrint.Click += new System.EventHandler(this.toolPrint_Click);
            // 
            // btnDone
            // 
            this.btnDone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnDone.Location = new System.Drawing.Point(579, 429);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 2;
            this.btnDone.Text = "**&Exit";
            this.btnDone.UseVisualStyleBackColor = true;
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnHelp.Location = new System.Drawing.Point(6, 429);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "**&Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // seperator
            // 
            this.seperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.seperator.Location = new System.Drawing.Point(6, 414);
            this.seperator.Name = "seperator";
            this.seperator.Size = new System.Drawing.Size(648, 4);
            this.seperator.TabIndex = 8;
            this.seperator.TabStop = false;
            // 
            // UnprocessedPunches
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(663, 459);
            this.Controls.Add(this.seperator);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.gridEX);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(670, 490);
            this.Name = "UnprocessedPunches";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "** Unprocessed Punches";
            this.Load += new System.EventHandler(this.UnprocessedPunches_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UnprocessedPunches_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.UnprocessedPunches_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
