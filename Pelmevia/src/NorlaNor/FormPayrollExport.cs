/*
 * Lets the user pick a pay period or a custom date range and a filtered, checkable list of
 * employees, then exports their hours either to a delimited file laid out by a payroll-export
 * scheme or directly into QuickBooks time tracking. Load reads the system payroll code and
 * validates it, fills the period, department and group combos, and configures the grid; the
 * combos' change handlers re-query employees into the grid. Export first checks the dates and that
 * at least one row is checked, then branches on the code. For 'Q' it validates each group's
 * payroll codes and pushes time one employee at a time. Any other non-empty code asks for a file
 * name and builds every line in memory, field by field, before writing them out. The date-range
 * fields, the loading flag and the scheme manager loaded at startup are shared across these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Janus.Windows.GridEX;

using Pelmevia.Utility;
using static Pelmevia.Utility.WaspMembers;
using Pelmevia.DataAccess;
using Pelmevia.NorlaNor.Rules;

using Pelmevia.Generated;
using Pelmevia.Resources;
using Pelmevia.WtListGridHelper;
using Pelmevia.QuickBooks;

using Pelmevia.QBConnect;

namespace Pelmevia.NorlaNor
{
	public class FormPayrollExport : System.Windows.Forms.Form
	{
		/// <summary>
		/// End of the range used by the approval query in LoadEmployees; GetPayPeriod sets it for
		/// preset periods, and dtTo sets it when the period is Custom.
		/// </summary>
		private DateTime			m_dtTo;
		/// <summary>
		/// Start of the same range; GetPayPeriod sets it for presets, and dtFrom sets it in Custom
		/// mode.
		/// </summary>
		private DateTime			m_dtFrom;
		/// <summary>
		/// True when the system payroll code is 'Q'; every employee query then also requires a
		/// QuickBooks list id.
		/// </summary>
		private bool				m_bQuickBooksExport = false;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.ComboBox cbPeriod;
		private System.Windows.Forms.DateTimePicker dtFrom;
		private System.Windows.Forms.GroupBox gbPeriod;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.Label dtFromInfo;
		private System.Windows.Forms.Label lblPeriodInfo;
		private System.Windows.Forms.DateTimePicker dtTo;
		private System.Windows.Forms.ComboBox cbFilterDept;
		private System.Windows.Forms.GroupBox gbEmployees;
		private System.Windows.Forms.Label lblFilterGroup;
		private System.Windows.Forms.Label lblFilterDept;
		private System.Windows.Forms.Label lblOr;
		private System.Windows.Forms.ComboBox cbFilterGroup;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnExport;
		private System.Windows.Forms.Label lblFilterInfo;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.CheckBox cbShow;
		/// <summary>
		/// Export code reads cell 0 as the int employee key and cell 1 as the bool selection
		/// checkbox, so both positions must stay where they are.
		/// </summary>
		private WtListGrid.WtListGrid gridEX;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.CheckBox cbApprove;
		private System.Windows.Forms.Label lblApprove;
		private System.Windows.Forms.Button buttonExSum;
		private System.Windows.Forms.CheckBox cbSalaryOverride;

		/// <summary>
		/// Stays true until Load has filled the period and department combos. While it is true,
		/// LoadEmployees skips its no-employees message and leaves btnExport alone, because those
		/// combos fire employee queries during setup.
		/// </summary>
		private bool				m_bLoading = true;
		/// <summary>
		/// Holds the payroll-export schemes read by LoadPayrollExportTypes; GetPE_File looks up a
		/// scheme by system payroll code.
		/// </summary>
		private PayrollExportMgr	m_PayrollExportManager = new PayrollExportMgr();
		/// <summary>
		/// Filled by LoadQuickBooksEmployeesHash, keyed by QuickBooks list id; PerformExportQB
		/// checks whether an employee's value is 'Y'.
		/// </summary>
		private Dictionary<string, string>	m_dictQBListId2Name = new Dictionary<string, string>();

		#region Events
		#endregion

		#region Wnd Procs
		public FormPayrollExport()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Runs once when the form opens. It sets the approval options from the key level,
		/// validates the payroll code, loads the combos in an order that decides when employee
		/// queries may show messages, and configures the grid. It closes and returns early when no
		/// usable scheme exists.
		/// </summary>
		private void FormPayrollExport_Load(object sender, System.EventArgs e)
		{
			// Only a key level above 1 gets the approval checkbox; otherwise it is hidden and
			// unchecked, so LoadEmployees loads the unfiltered query.
			if( CyvaVik.Members.m_StartupPacket.nKeyLevel > 1)
			{
				cbApprove.Checked = true;
				cbApprove.Visible = true;
				lblApprove.Visible = true;
			}
			else
			{
				cbApprove.Checked = false;
				cbApprove.Visible = false;
				lblApprove.Visible = false;
			}

			string		sSystemPayrollId = "";
			string		sSystemPayrollIdCode = "";

			// Both values come back through ref; only the code is used here.
			PayrollExportMgr.GetPayrollExportSettings(ref sSystemPayrollId, ref sSystemPayrollIdCode);
			m_bQuickBooksExport = sSystemPayrollIdCode == "Q" ? true : false;

			// A failed scheme load only warns; execution then falls into the block below, which
			// runs either way.
			if( !m_PayrollExportManager.LoadPayrollExportTypes() )
			{
				MessageBox.Show("One or more Payroll Export XML configuration files have errors. Consult the logfile for more details.", "Payroll Export", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			{
				// QuickBooks ('Q') needs no scheme file. An empty code means no payroll method is
				// set and closes the form, and any other code must resolve to a scheme or the form
				// closes.
				if( sSystemPayrollIdCode != "Q" )
				{
					if (sSystemPayrollIdCode != "")
					{
						PE_File		fScheme = m_PayrollExportManager.GetPE_File(sSystemPayrollIdCode);

						if (fScheme == null)
						{
							MessageBox.Show("Cannot find payroll export XML configuration file matching System Payroll Code: " + sSystemPayrollIdCode + " . Row and CSA are not included in v5. Check the PE_*.xml configuration file in the application directory, and the log file for more details", "Payroll Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
							Close();
							return;
						}
					}
					else
					{
						MessageBox.Show("Current payroll settings are set to: None. Select a payroll export method from the System Settings.", "Payroll Export", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						Close();
						return;
					}
				}


				// Key passed with the form to GetLanguageStrings.
				string	sForm = "PAYEX";

				WaspLanguageStringBuilder.GetLanguageStrings(this, sForm);

				// Set after the language lookup, so this caption replaces anything the lookup
				// assigned to btnCancel.
				btnCancel.Text = "E&xit";

				Icon = Resources.WtIcons.App;
		
				// Set up the globals
				CyvaVik.Members.PopulateGlobals();

				// Selecting index 1 inside LoadCombos fires cbPeriod_SelectedIndexChanged, which
				// fills the date range and queries employees while m_bLoading is still true. The
				// department combo is still empty at that point, so that first query runs
				// unfiltered. LoadDepartments then fires its own query, which is also silent.
				LoadCombos();
				LoadDepartments();

				// Cleared before LoadGroups, so the query fired by selecting the group '<ALL>'
				// entry is the first one that can show the no-employees message and set
				// btnExport.Enabled.
				m_bLoading = false;

				LoadGroups();

				// revert back to original state
				gridEX.AllowGroupingMenu = false;
				// Same settings as RefreshGridUILayout, plus columns 6 and 7 made read-only,
				// emp_key hidden and a last-name sort; later reloads only call
				// RefreshGridUILayout.
				gridEX.AllowShowHide = false;
				gridEX.AllowEdit = InheritableBoolean.True;
				gridEX.RootTable.Columns[1].ActAsSelector = true;
				gridEX.RootTable.Columns[1].ColumnType = ColumnType.CheckBox;
				gridEX.RootTable.Columns[1].Width = 30;
				gridEX.RootTable.Columns[1].EditType = EditType.CheckBox;
				gridEX.RootTable.Columns[2].EditType = EditType.NoEdit;
				gridEX.RootTable.Columns[3].EditType = EditType.NoEdit;
				gridEX.RootTable.Columns[4].EditType = EditType.NoEdit;
				gridEX.RootTable.Columns[5].EditType = EditType.NoEdit;
				gridEX.RootTable.Columns[6].EditType = EditType.NoEdit;
				gridEX.RootTable.Columns[7].EditType = EditType.NoEdit;
				gridEX.RootTable.Columns["emp_key"].Visible = false;

				// Clearing first leaves ascending last name as the only sort key.
				gridEX.RootTable.SortKeys.Clear();
				GridEXColumn col = gridEX.RootTable.Columns["emp_lname"];
				GridEXSortKey	sort = new GridEXSortKey(col, Janus.Windows.GridEX.SortOrder.Ascending);	
				gridEX.RootTable.SortKeys.Add(sort);

				// Starts with every listed employee checked for export.
				gridEX.CheckAllRecords();

				// The default period is a preset one, so the pickers only display its dates;
				// cbPeriod_SelectedIndexChanged enables them for Custom.
				dtFrom.Enabled = false;
				dtTo.Enabled = false;
			}
		}

		/// <summary>
		/// Reapplies the selector column and the read-only settings after each grid reload and
		/// checks every record again, so any reload discards the user's unchecks.
		/// </summary>
		private void RefreshGridUILayout()
		{
			// revert back to original state
			gridEX.AllowGroupingMenu = false;
			gridEX.AllowShowHide = false;
			gridEX.AllowEdit = InheritableBoolean.True;
			gridEX.RootTable.Columns[1].ActAsSelector = true;
			gridEX.RootTable.Columns[1].ColumnType = ColumnType.CheckBox;
			gridEX.RootTable.Columns[1].Width = 30;
			gridEX.RootTable.Columns[1].EditType = EditType.CheckBox;
			gridEX.RootTable.Columns[2].EditType = EditType.NoEdit;
			gridEX.RootTable.Columns[3].EditType = EditType.NoEdit;
			gridEX.RootTable.Columns[4].EditType = EditType.NoEdit;
			gridEX.RootTable.Columns[5].EditType = EditType.NoEdit;

			gridEX.CheckAllRecords();
		}

		/// <summary>
		/// Item order matters: handlers test SelectedIndex 1 (last period, offset -1), 2 (next
		/// period, +1) and 3 (custom); index 0 is the current period, offset 0.
		/// </summary>
		private void LoadCombos()
		{
			// periods
			cbPeriod.Items.Add("This Period");
			cbPeriod.Items.Add("Last Period");
			cbPeriod.Items.Add("Next Period");
			cbPeriod.Items.Add("Custom");

			// Assigning the index raises SelectedIndexChanged, so the last pay period is loaded
			// straight away.
			cbPeriod.SelectedIndex = 1;
		}

		/// <summary>
		/// Fills the department filter with an '&lt;ALL&gt;' entry of id -1 followed by every
		/// department row; LoadEmployees treats -1 as no filter.
		/// </summary>
		private void LoadDepartments()
		{
			cbFilterDept.Items.Clear();


			WaspMembers.WtDualObject	dualobject = new WaspMembers.WtDualObject();
			dualobject.Id		= -1;
			dualobject.Name	= "<ALL>";

			cbFilterDept.Items.Add(dualobject);

			WtSqlSelect	sql = new WtSqlSelect();

			sql.AddFromTable("department");
			sql.AddSelectColumn("dept_id");
			sql.AddSelectColumn("dept_name");


			WtSqlResults	results = sql.ExecuteSql();

			for(int i = 0; i < results.RowCount; i ++)
			{
				dualobject	= new WaspMembers.WtDualObject();
				dualobject.Id		= results.GetValueAsInt("dept_id", i);
				dualobject.Name	= results.GetValueAsString("dept_name", i);

				cbFilterDept.Items.Add(dualobject);
			}

			// Always true because '<ALL>' was added first; selecting it raises
			// cbFilterDept_SelectedIndexChanged and reloads the grid.
			if(cbFilterDept.Items.Count > 0)
			{
				cbFilterDept.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Same pattern as LoadDepartments, for groups. Unlike LoadDepartments, it does not clear
		/// the list first.
		/// </summary>
		private void LoadGroups()
		{
			WaspMembers.WtDualObject	dualobject = new WaspMembers.WtDualObject();
			dualobject.Id		= -1;
			dualobject.Name	= "<ALL>";

			cbFilterGroup.Items.Add(dualobject);

			WtSqlSelect	sql = new WtSqlSelect();

			sql.AddFromTable("groups");
			sql.AddSelectColumn("grp_id");
			sql.AddSelectColumn("grp_name");


			WtSqlResults	results = sql.ExecuteSql();

			for(int i = 0; i < results.RowCount; i ++)
			{
				dualobject	= new WaspMembers.WtDualObject();
				// grp_id is read as a decimal and cast to int, while department ids are read as
				// int.
				dualobject.Id		= (int) results.GetValueAsDecimal("grp_id", i);
				dualobject.Name	= results.GetValueAsString("grp_name", i);

				cbFilterGroup.Items.Add(dualobject);
			}

			// Selecting '<ALL>' raises cbFilterGroup_SelectedIndexChanged, which reloads the grid.
			if(cbFilterGroup.Items.Count > 0)
			{
				cbFilterGroup.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Reads the current department and group filters (both default to -1, no filter) and the
		/// inactive checkbox, then reloads the grid and reapplies its layout. Unlike the combo
		/// handlers, it applies both filters at once.
		/// </summary>
		private void LoadEmployees()
		{
			int	nDept = -1;

			if (cbFilterDept.SelectedIndex >= 0)
			{
				int	nIndex = cbFilterDept.SelectedIndex;
				WaspMembers.WtDualObject	dept = (WaspMembers.WtDualObject) cbFilterDept.Items[nIndex];

				nDept = dept.Id;
			}

			int	nGroup = -1;

			if (cbFilterGroup.SelectedIndex >= 0)
			{
				int	nIndex = cbFilterGroup.SelectedIndex;
				WaspMembers.WtDualObject	group = (WaspMembers.WtDualObject) cbFilterGroup.Items[nIndex] ;

				nGroup = group.Id;
			}

			// cbShow means show inactive employees, so the active-only flag is its inverse.
			LoadEmployees(!cbShow.Checked, nGroup, nDept, m_bQuickBooksExport);
			RefreshGridUILayout();
		}

		/// <summary>
		/// Builds an employee query joined to department and groups. It runs the query once
		/// unfiltered and once without employees whose timecards in m_dtFrom..m_dtTo are
		/// unapproved, then loads whichever result cbApprove selects. Layout is suspended during
		/// the reload.
		/// </summary>
		private void LoadEmployees(	bool bActiveOnly, int nGroup, int nDept, bool bQuickBooksReady	)
		{
			this.SuspendLayout();

			WtSqlSelect	sql = new WtSqlSelect();

			sql.AddFromTable("employee");
			sql.AddFromTable("department");
			sql.AddFromTable("groups");

			sql.AddSelectColumn("emp_key");
			sql.AddSelectColumn("emp_job");
			sql.AddSelectColumn("emp_lname");
			sql.AddSelectColumn("emp_fname");
			sql.AddSelectColumn("emp_mname");
			sql.AddSelectColumn("badge_no");
			sql.AddSelectColumn("dept_name");
			sql.AddSelectColumn("grp_name");

			// Only rows with record_status 1 that are not flagged never_export_payroll are listed;
			// the next two criteria join employee to its department and group.
			sql.AddWhereCriteria("employee.record_status", "=", 1);
			sql.AddWhereCriteria("employee.dept_id", "=", "department.dept_id", false);
			sql.AddWhereCriteria("employee.group_id", "=", "groups.grp_id", false);
			sql.AddWhereCriteria("employee.never_export_payroll", "<>", true);

			// With active-only on, only rows with status 'A' remain.
			if( bActiveOnly )
			{
				sql.AddWhereCriteria("employee.status", "=", "A", true);
			}
			// -1 is the '<ALL>' id, so only a real id adds a filter. Example: group 7 adds
			// employee.group_id=7.
			if( nGroup > -1)
			{
				sql.AddWhereCriteria("employee.group_id=" + nGroup.ToString());
			}
			if( nDept > -1 )
			{
				sql.AddWhereCriteria("employee.dept_id=" + nDept.ToString());
			}

			// A QuickBooks export can only push employees that have a QuickBooks list id, so rows
			// without one are left out.
			if( bQuickBooksReady )
			{
				sql.AddWhereCriteria("employee.qb_entityref_listid is not null ");
			}

			WtSqlResults		results = sql.ExecuteSql();

			// Skipped during Load (see m_bLoading). Afterwards an empty result shows a message and
			// disables export, and a non-empty result enables it again.
			if(!m_bLoading)
			{
				// Tested on the first query, before the approval criterion is added.
				if( results.RowCount <= 0)
				{
					if( bQuickBooksReady )
					{
						MessageBox.Show("You have selected QuickBooks as your payroll export. No employees were found for payroll export. The most likely reason is that the QuickBooks id for the employees has not been obtained from QuickBooks. To do this run the import utility. It is also possible that the group or department filter excluded all employees. Another possibility is that all employees are set to Never Export.", "No Employees");
					}
					else
					{
						MessageBox.Show("No employees were found for the group or department you selected. The most likely reason for this is that all employees are marked as Never Export or the group or department filter excluded all employees.", "No Employees");
					}
					btnExport.Enabled = false;
				}
				else
				{
					btnExport.Enabled = true;
				}
			}

			// approve filter
			string	sStatusString = "";
			// Returns the keys of employees whose timecards in the range are not approved.
			ArrayList	arrayUnApp = EmployeeRules.GetEmployeesWhoseTimeCardsNotApproved(m_dtFrom, m_dtTo, ref sStatusString);

			// A 0 is added to an empty list, so the not-in criterion always has at least one
			// value.
			if (arrayUnApp.Count==0)
			{
				arrayUnApp.Add(0);
			}

			// The criterion is added to the same sql object, so the second run is the first query
			// narrowed by it.
			sql.AddWhereCriteria("employee.emp_key", " not in ", arrayUnApp, false);

			WtSqlResults		results2 = sql.ExecuteSql();

			// The grid shows one of two results; both are always computed so the warning label
			// below can compare them.
			if (cbApprove.Checked)
			{
				GridHelper.LoadGridWithWtSqlResults(gridEX, results2);
			}
			else
			{
				GridHelper.LoadGridWithWtSqlResults(gridEX, results);
			}


			// Shown whenever the approval criterion removes at least one row, whatever cbApprove
			// is set to. Example: 12 rows unfiltered and 10 approved shows the warning.
			lblApprove.Visible = (results.RowCount > results2.RowCount);
			
			// Reapplies the logged-in employee's saved layout for this form, then sets column
			// captions from the label table.
			GridHelper.RestoreGridSettings(CyvaVik.Members.m_LoggedInEmployee.EmpKey , this.Name, gridEX);
			GridHelper.LoadColumnHeaderFromGroupLabels(gridEX, WtLabels.ht_Labels, 1, results);

			gridEX.Refresh();

			this.ResumeLayout();
		}

		/// <summary>
		/// Custom (index 3) unlocks the pickers and seeds them with today and today plus 6 days;
		/// their ValueChanged handlers copy the values into m_dtFrom and m_dtTo and reload. Presets
		/// compute the range with GetPayPeriod and lock the pickers.
		/// </summary>
		private void cbPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(cbPeriod.SelectedIndex == 3)
			{
				// custom
				dtFrom.Enabled	= true;
				dtTo.Enabled	= true;

				// SelectedIndex is already 3 here, so each assignment that changes a picker's
				// value reloads the grid through dtFrom_ValueChanged or dtTo_ValueChanged.
				dtFrom.Value	= DateTime.Today;
				dtTo.Value		= DateTime.Today.AddDays(6);


			}
			else
			{
				// Offset from the current pay period: 0 for this period, -1 for the last, +1 for
				// the next.
				int	nPeriodOffset = 0;

				if(cbPeriod.SelectedIndex == 1)
				{
					// last pp
					nPeriodOffset = -1;

				}
				else if(cbPeriod.SelectedIndex == 2)
				{
					// next pp
					nPeriodOffset = 1;
				}

				// Fills m_dtFrom and m_dtTo for that offset; the approval query and later exports
				// use these dates.
				CyvaVik.Members.GetPayPeriod(nPeriodOffset, ref m_dtFrom,	ref m_dtTo);

				// The picker handlers ignore these changes because the index is not 3; the
				// explicit LoadEmployees below does the reload.
				dtFrom.Value	= m_dtFrom;
				dtTo.Value		= m_dtTo;

				dtFrom.Enabled	= false;
				dtTo.Enabled	= false;

				LoadEmployees();
			}
		}

		/// <summary>
		/// A picker change becomes the range start and reloads the grid only in Custom mode;
		/// changes made by the preset path are ignored here.
		/// </summary>
		private void dtFrom_ValueChanged(object sender, System.EventArgs e)
		{
			if(cbPeriod.SelectedIndex == 3)
			{
				// custom
				m_dtFrom = dtFrom.Value;

				LoadEmployees();
			}
		}

		/// <summary>
		/// Same as dtFrom_ValueChanged, for the end of the range.
		/// </summary>
		private void dtTo_ValueChanged(object sender, System.EventArgs e)
		{
			if(cbPeriod.SelectedIndex == 3)
			{
				// custom
				m_dtTo = dtTo.Value;

				LoadEmployees();
			}
		}

		/// <summary>
		/// Filters by department alone and passes group -1, so any group choice is ignored; errors
		/// are logged, not shown.
		/// </summary>
		private void cbFilterDept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(cbFilterDept.SelectedIndex >= 0)
				{
					int	nIndex = cbFilterDept.SelectedIndex;
					WaspMembers.WtDualObject	dept = (WaspMembers.WtDualObject) cbFilterDept.Items[nIndex];

					LoadEmployees(!cbShow.Checked, -1, dept.Id, m_bQuickBooksExport);
					RefreshGridUILayout();
				}
			}
			catch(Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
			}
		}

		/// <summary>
		/// Filters by group alone and passes department -1, so any department choice is ignored;
		/// errors are logged.
		/// </summary>
		private void cbFilterGroup_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(cbFilterGroup.SelectedIndex >= 0)
				{
					int	nIndex = cbFilterGroup.SelectedIndex;
					WaspMembers.WtDualObject	group = (WaspMembers.WtDualObject) cbFilterGroup.Items[nIndex];

					LoadEmployees(!cbShow.Checked, group.Id, -1, m_bQuickBooksExport);
					RefreshGridUILayout();
				}
			}
			catch(Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
			}
		}

		/// <summary>
		/// Reloads with both current filters and the new active-only setting.
		/// </summary>
		private void cbShow_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadEmployees();
		}

		/// <summary>
		/// Reloads rather than re-filtering, because the grid shows one of two query results and
		/// cbApprove chooses between them.
		/// </summary>
		private void cbApprove_CheckedChanged(object sender, System.EventArgs e)
		{
			LoadEmployees();
		}

		private void btnSelect_Click(object sender, System.EventArgs e)
		{
		}

		private void btnDe_Click(object sender, System.EventArgs e)
		{
		}

		private void btnFile_Click(object sender, System.EventArgs e)
		{
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Hidden button that Ctrl+Shift+F12 reveals; it exports with bCustom true whatever period
		/// is selected.
		/// </summary>
		private void buttonExSum_Click(object sender, System.EventArgs e)
		{
			DoExport(true);
		}

		/// <summary>
		/// bCustom is true only for the Custom period; PerformExport passes it to the hour
		/// calculations and uses it to choose the source of absence hours.
		/// </summary>
		private void btnExport_Click(object sender, System.EventArgs e)
		{
			bool bCustom = false;

			if(cbPeriod.SelectedIndex == 3)
			{
				// custom
				bCustom = true;
			}

			DoExport(bCustom);
		}

		/// <summary>
		/// Validates the input, then sends the export down the QuickBooks path or the file path
		/// according to the system payroll code. Errors are logged and shown, and the layout is
		/// resumed in finally, including after the early returns.
		/// </summary>
		private	void	DoExport(bool bCustom)
		{
			try
			{
				this.SuspendLayout();

				// check dates
				if( dtFrom.Enabled && dtTo.Enabled )
				{
					// The date order is checked only when the pickers are enabled, which happens
					// only in Custom mode.
					if(dtFrom.Value.Date > dtTo.Value.Date)
					{
						MessageBox.Show(WtLanguageStrings.MSG_FROM_AFTER_TO, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

						dtTo.Focus();
						return;
					}
				}

				// check employees, at least one must be selected

				GridEXRow[]		rows = gridEX.GetRows();
				// Only Record rows are examined before cell 1 is cast to bool; the scan stops at
				// the first checked one.
				bool			bFoundChecked = false;

				foreach(GridEXRow	row in rows)
				{
					if( row.RowType == RowType.Record)
					{
						bool	bEnabled = (bool) row.Cells[1].Value;

						if(bEnabled)
						{
							bFoundChecked = true;
							break;// we got 1, no need to keep looking through others 
						}
					}
				}

				if(!bFoundChecked)
				{
					MessageBox.Show("No users selected. Select one or more users from the list to perform the payroll export.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// are we doing quickbooks export?
				string		sSystemPayrollId = "";
				string		sSystemPayrollIdCode = "";

				// The settings are read again here instead of relying on m_bQuickBooksExport.
				PayrollExportMgr.GetPayrollExportSettings(ref sSystemPayrollId, ref sSystemPayrollIdCode);

				// 'Q' goes to QuickBooks, an empty code does nothing, and any other code uses a
				// file scheme.
				if( sSystemPayrollIdCode == "Q" )
				{
					// The QuickBooks push runs only when every checked employee's group has the
					// required imported payroll codes.
					if(CheckQbPayrollCodes())
					{
						PerformExportQB();
					}
				}
				else if( sSystemPayrollIdCode != "" )
				{
					// Looks up the scheme again from the manager loaded when the form opened.
					PE_File		fScheme = m_PayrollExportManager.GetPE_File(sSystemPayrollIdCode);

					// Normalises the scheme's extension. 'txt' becomes '.txt' with 'txt' for the
					// filter, '.dat' keeps its dot and gives 'dat' by dropping the first
					// character, and an empty value falls back to CSV.
					string	sPayrollExportFileExt = fScheme.Properties[ PE_PropList.PEProperties.FileExtension ];

					string		sExportFileExtOnly = "";

					if(sPayrollExportFileExt != "")
					{
						if(sPayrollExportFileExt.IndexOf(".") < 0)
						{
							sExportFileExtOnly = sPayrollExportFileExt;

							sPayrollExportFileExt = "." + sPayrollExportFileExt;
						}
						else
						{
							sExportFileExtOnly = sPayrollExportFileExt.Substring(1, sPayrollExportFileExt.Length - 1);
						}
					}
					else
					{
						sPayrollExportFileExt = ".CSV";
						sExportFileExtOnly = "CSV";
					}


					string	sDefaultExportFile = "";

					// When the export directory ends in a backslash, the file name starts empty;
					// otherwise the directory string itself is offered as the file name.
					if(CyvaVik.Members.m_Globals.SysExportDir.EndsWith("\\"))
					{
						sDefaultExportFile = "";
					}
					else
					{
						sDefaultExportFile = CyvaVik.Members.m_Globals.SysExportDir;
					}


					// Example: 'CSV' gives the filter 'CSV files (*.CSV)|*.CSV'.
					saveFileDialog.Filter = sExportFileExtOnly + " files (*." + sExportFileExtOnly + ")|*." + sExportFileExtOnly ;
					saveFileDialog.FilterIndex = 1 ;
					saveFileDialog.AddExtension = true;
					saveFileDialog.CheckFileExists = false;
					saveFileDialog.CheckPathExists = true;
					// The dialog asks before creating a new file and before overwriting an
					// existing one, and the folder must already exist.
					saveFileDialog.CreatePrompt = true;
					saveFileDialog.FileName = sDefaultExportFile;
					saveFileDialog.InitialDirectory = CyvaVik.Members.m_Globals.SysExportDir;
					saveFileDialog.OverwritePrompt = true;
					saveFileDialog.RestoreDirectory = true;
					saveFileDialog.ShowHelp = false;
					saveFileDialog.Title = "Payroll Export";

					// Any result other than OK ends the export without writing anything.
					DialogResult	result = saveFileDialog.ShowDialog();

					if(result == DialogResult.OK)
					{
						// Holds the full path chosen in the dialog; PerformExport overwrites that
						// file.
						string	sPayrollDir = saveFileDialog.FileName;

						saveFileDialog.Dispose();

						// EXPORT

						PerformExport(sPayrollDir, bCustom);
					}
				}
			}
			catch(Exception ex)
			{
				// Anything thrown during validation or export is logged and shown, and the form
				// stays open.
				WaspLogger.Log(WtLogLevel.error, ex.Message);
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Pairs with SuspendLayout at the top and runs on every exit path, including the
				// early returns.
				this.ResumeLayout();
			}

		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			// SHOW HELP
			WaspHelp.ShowHelpTopic(37);
		}

		/// <summary>
		/// Fills m_dictQBListId2Name from QB, mapping each qualifying employee's list id to its
		/// flag string. Reports whether the read succeeded and any flag was non-empty. The connection is always closed in
		/// finally.
		/// </summary>
		bool LoadQuickBooksEmployeesHash()
		{
			// Starts true and is cleared by each failure path; the result decides whether
			// PerformExportQB continues.
			bool	bSuccess = true;

			try
			{
				// Opens its own connection; the finally below closes it, so PerformExportQB opens
				// a new one after this returns.
				if(QuickBooks.WtQbManager.OpenQuickBooksConnection())
				{

					WtQbEmployee	qbEmployee = new WtQbEmployee();

					WtQbResults		qbResults = qbEmployee.GetAllEmployees();


					// Cleared on each call, so only the current QuickBooks rows remain.
					m_dictQBListId2Name.Clear();

					// we are going to check 1 time to make sure that WaspTime is allowed to access 
					// There are no rows here if it is not allowed, even if there are employees in QB that are active

					bool	bQbAccessNotAllowed = true;

					// Only rows whose column 17 reads true are recorded; column 33 supplies the
					// key and column 34 the flag.
					for(int iRow = 0; iRow < qbResults.GetRowCount(); iRow ++)
					{
						if(qbResults.GetValueAsBool(17, iRow))
						{
							string		sQbListId = qbResults.GetValueAsString(33, iRow);
							string		sQbAllowed = qbResults.GetValueAsString(34, iRow);

							// is QB access allowed at all

							// even is QB doesn't know about the payroll info field, this still returns as being blank
							if(sQbAllowed.Length > 0)
							{
								// One non-empty flag anywhere counts as access allowed. With no
								// qualifying rows at all, the flag stays true and the call fails.
								bQbAccessNotAllowed = false;
							}

							// A repeated list id makes Add throw ArgumentException. The catch
							// below logs it and reports failure.
							m_dictQBListId2Name.Add(sQbListId , sQbAllowed);
						}
					}

					// Names the QuickBooks preference the user must change, then reports failure
					// and logs it.
					if(bQbAccessNotAllowed)
					{
						MessageBox.Show(this, "WaspTime is not allowed to view payroll data from QuickBooks. To allow WaspTime to view payroll data, in QuickBooks go to Edit->Preference->Integrated Applications->Company Preferences select Example Softworks - WaspTime from the list and click the Properties button. Check the box to Allow this application to access ... personal data then click OK.");
						bSuccess = false;
						WaspLogger.Log(WtLogLevel.error, "QuickBooks not set to allow access to payroll data.");
					}
				}
				else
				{
					// A connection that cannot be opened is reported to the user and fails the
					// call; nothing is read.
					MessageBox.Show(WtLanguageStrings.IMPEXP_CANNOTESTABLISHAQUICKBOOKSCONNECTION, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
					bSuccess = false;
				}
			}
			catch(System.Runtime.InteropServices.COMException ex )
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
				bSuccess = false;
			}
			catch(WtQbException ex  )
			{
				WaspLogger.Log(WtLogLevel.error, QuickBooks.WtQbManager.GetWtQbExceptionVerboseErrorMessage(ex));
				bSuccess = false;
			}
			catch(Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
				bSuccess = false;
			}
			finally
			{
				// Runs on success and on every caught failure.
				QuickBooks.WtQbManager.CloseQuickBooksConnection();
			}

			return bSuccess;
		}

		/// <summary>
		/// For each checked employee, checks that the group's payroll codes have a QuickBooks list
		/// id: the regular code always, and the overtime and overtime 2 codes only while
		/// GrpOvtDayOrWk is below 4. It stops at the first employee that fails, after showing one
		/// message for that failure.
		/// </summary>
		private	bool	CheckQbPayrollCodes()
		{
			bool		bSuccess = true; 

			WaspLogger.Log(WtLogLevel.debug, "Checking payroll codes");

			// WE ensure that the payroll code for regular, ot, and ot2 are all setup properly
			// since they are required
			// for pay codes, we aren't required to have any. if they don't have one, then the hours associated with 
			// those won't show up in the export, but that doesn't stop the export

			GridEXRow[]		rows = gridEX.GetRows();

			foreach(GridEXRow	row in rows)
			{
				if( row.RowType == RowType.Record)
				{
					bool	bEnabled = (bool) row.Cells[1].Value;

					if(bEnabled)
					{
						// Cell 0 holds the employee key, used to load the full employee record and
						// then its group.
						int		nEmpKey = (int) row.Cells[0].Value;

						WtEmployee	employee = new WtEmployee();
						employee.AddKeyField("emp_key");
						employee.EmpKey = nEmpKey;
						employee.Retrieve();

						WaspLogger.Log(WtLogLevel.debug, "    for employee: " + employee.EmpId);

						int		nGroupId = (int) employee.GroupId;

						WtGroups	groups = new WtGroups();
						groups.AddKeyField("grp_id");
						groups.GrpId = nGroupId;
						groups.Retrieve();

						// A regular code id of 0 or less, or a code whose QuickBooks list id is
						// null or empty, fails the check.
						if(groups.GrpRegularPayrollCodeId > 0)
						{
							WtPayrollCodes	payrollCodeRegular = new WtPayrollCodes();
							payrollCodeRegular.AddKeyField("paycd_id");
							payrollCodeRegular.PaycdId = groups.GrpRegularPayrollCodeId;
							payrollCodeRegular.Retrieve();

							if(payrollCodeRegular.QbEntityrefListid == null || payrollCodeRegular.QbEntityrefListid.Length <= 0)
							{
								MessageBox.Show("The " + groups.GrpName + " group does not have a payroll code that was imported from QuickBooks assigned to the Regular Hours Payroll Code. You must assign Payroll Codes that were imported from QuickBooks before export can continue..", "Wrong Payroll Code");
								bSuccess = false;
							}
						}
						else
						{
							MessageBox.Show("The " + groups.GrpName + " group does not have a payroll code that was imported from QuickBooks assigned to the Regular Hours Payroll Code. You must assign Payroll Codes that were imported from QuickBooks before export can continue.", "Missing Payroll Code");
							bSuccess = false;
						}

						// Each later check also requires bSuccess, so at most one message appears
						// per employee. Example: with a valid regular code, OT id 0 and
						// GrpOvtDayOrWk 2, the else branch reports the missing overtime code. With
						// GrpOvtDayOrWk 4, neither overtime branch runs.
						if(groups.GrpOtPayrollCodeId > 0 && bSuccess != false && groups.GrpOvtDayOrWk < 4 )
						{
							WtPayrollCodes	payrollCodeOt = new WtPayrollCodes();
							payrollCodeOt.AddKeyField("paycd_id");
							payrollCodeOt.PaycdId = groups.GrpOtPayrollCodeId;
							payrollCodeOt.Retrieve();

							if(payrollCodeOt.QbEntityrefListid == null || payrollCodeOt.QbEntityrefListid.Length <= 0)
							{
								MessageBox.Show("The " + groups.GrpName + " group does not have a payroll code that was imported from QuickBooks assigned to the Overtime Payroll Code. You must assign Payroll Codes that were imported from QuickBooks before export can continue.", "Wrong Payroll Code");
								bSuccess = false;
							}
						}
						else if(bSuccess  && groups.GrpOvtDayOrWk < 4)
						{
							MessageBox.Show("The " + groups.GrpName + " group does not have a payroll code that was imported from QuickBooks assigned to the Overtime Payroll Code. You must assign Payroll Codes that were imported from QuickBooks before export can continue.", "Missing Payroll Code");
							bSuccess = false;
						}

						// Same rule as overtime, for the overtime 2 code.
						if(groups.GrpOt2PayrollCodeId > 0 && bSuccess != false  && groups.GrpOvtDayOrWk < 4)
						{
							WtPayrollCodes	payrollCodeOt2 = new WtPayrollCodes();
							payrollCodeOt2.AddKeyField("paycd_id");
							payrollCodeOt2.PaycdId = groups.GrpOt2PayrollCodeId;
							payrollCodeOt2.Retrieve();

							if(payrollCodeOt2.QbEntityrefListid == null || payrollCodeOt2.QbEntityrefListid.Length <= 0)
							{
								MessageBox.Show("The " + groups.GrpName + " group does not have a payroll code that was imported from QuickBooks assigned to the Overtime 2 Payroll Code. You must assign Payroll Codes that were imported from QuickBooks before export can continue.", "Wrong Payroll Code");
								bSuccess = false;
							}
						}
						else if(bSuccess && groups.GrpOvtDayOrWk < 4)
						{
							MessageBox.Show("The " + groups.GrpName + " group does not have a payroll code that was imported from QuickBooks assigned to the Overtime 2 Payroll Code. You must assign Payroll Codes that were imported from QuickBooks before export can continue.", "Missing Payroll Code");
							bSuccess = false;
						}
					}
				}

				// This break sits outside the Record test, so a failure stops the loop before the
				// next row.
				if(!bSuccess)
				{
					break;
				}
			}

			return bSuccess;
		}

		/// <summary>
		/// Pushes QuickBooks time tracking for each checked employee. It loads the access flags and
		/// opens a connection; for each employee whose flag is not 'Y' it switches use-time-data
		/// on, adds the time list, then switches it back off. A failure for one employee shows a
		/// message and the loop continues. Cancel, errors and normal completion all close the
		/// connection and restore the cursor in finally.
		/// </summary>
		private void PerformExportQB()
		{
			Progress		frmProg = null;

			WaspLogger.Log(WtLogLevel.debug, "PerformExportQB");
            
			try
			{
				this.SuspendLayout();
				this.Cursor = Cursors.WaitCursor;
				Application.DoEvents();


				// Returns early when the flags cannot be read or access is not allowed; finally
				// also resets the cursor and the layout.
				if(!LoadQuickBooksEmployeesHash())
				{
					this.Cursor = Cursors.Default;
					this.ResumeLayout();
					WaspLogger.Log(WtLogLevel.debug, "PerformExportQB : LoadQuickBooksEmployeeHash Failed");
					return;
				}

				WaspLogger.Log(WtLogLevel.debug, "PerformExportQB : Opening QuickBooks Connection");
			

				if(QuickBooks.WtQbManager.OpenQuickBooksConnection())
				{
					WaspLogger.Log(WtLogLevel.debug, "PerformExportQB : QuickBooks Connection Opened");


					GridEXRow[]		rows = gridEX.GetRows();

					// The progress maximum is the total row count, and every row, checked or not,
					// advances it once.
					frmProg = new Progress();
					frmProg.ProgressTitle	= this.Text;
					frmProg.ProgressStart	= 0;
					frmProg.ProgressOfText	= "Exporting payroll data...";
					frmProg.ProgressMax		= rows.Length;
					frmProg.ProgressInit();

					WtQbEmployee	qbEmployee = new WtQbEmployee();

					// Set when at least one employee had entries to add; it chooses the final
					// message.
					bool			bAtLeastOneTimeTracking = false;

					foreach(GridEXRow	row in rows)
					{
						// Cancelling returns straight away, and time already added for earlier
						// employees is not removed here.
						if( frmProg.ProgressCanceled == true )
						{
							// cancel
							MessageBox.Show("Payroll export cancelled.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

							return;
						}

						if( row.RowType == RowType.Record)
						{
							bool	bEnabled = (bool) row.Cells[1].Value;

							if(bEnabled)
							{
								int		nEmpKey = (int) row.Cells[0].Value;

								WtEmployee	employee = new WtEmployee();
								employee.AddKeyField("emp_key");
								employee.EmpKey = nEmpKey;
								employee.Retrieve();

								WaspLogger.Log(WtLogLevel.debug, "PerformExportQB: Row: " + employee.EmpLname);


								// is this employee's payroll access allowed by QB?
								bool	bFoundEmployee = false;

								// Scans the flag dictionary for this employee's list id; only a
								// matching entry whose value is 'Y' counts as found.
								Dictionary<string, string>.Enumerator		enumAccess = m_dictQBListId2Name.GetEnumerator();
								while(enumAccess.MoveNext())
								{
									KeyValuePair<string,string>	pair = enumAccess.Current;

									if(employee.QbEntityrefListid == pair.Key)
									{
										WaspLogger.Log(WtLogLevel.debug, "PerformExportQB : Picking correct employee: " + pair.Key + " : " + pair.Value);

										if(pair.Value == "Y")
										{
											bFoundEmployee = true;
											break;
										}
									}
								}



								// When the employee is not found, use-time-data is switched on
								// before time is added, and the matching call after the inner try
								// switches it off again.
								if( !bFoundEmployee )
								{
									qbEmployee.SetUseTimeData(true, employee.QbEntityrefListid);
								}

								// The inner try keeps one employee's failure from stopping the
								// export, and because the catch does not rethrow, the switch-back
								// below still runs.
								try
								{
									int		nPeriodOffset = cbPeriod.SelectedIndex;

									DateTime		dateFrom = DateTime.MinValue;
									DateTime		dateTo = DateTime.MinValue;

									// The range is whatever the pickers show, which for presets
									// are the GetPayPeriod dates.
									GetDateRangeUISettings(ref dateFrom, ref dateTo );

									// cbSalaryOverride is passed through to the retrieval of the
									// time entries.
									WtQbTimeTrackingList	tlist = PE_UtilFunc.PE_QB_RetrieveArray_QbTimeTracking(nEmpKey, dateFrom, dateTo, cbSalaryOverride.Checked);

									// were there any time tracking entries
									if(tlist.Count > 0)
									{
										// A new tracking object for each employee receives the
										// whole list in one AddTime call.
										WtQbTimeTracking		qbTimeTracking = new WtQbTimeTracking();

										qbTimeTracking.AddTime(tlist);

										bAtLeastOneTimeTracking = true;
									}
								}
								catch(Exception ex)
								{
									// Asks the user to enable use-time-data for this employee in
									// QuickBooks and export again, and logs the error with the
									// name.
									string	sName = employee.EmpLname + ", " + employee.EmpFname + " " + employee.EmpMname;
									MessageBox.Show(this , "Export failed for " + sName + ". This may be because this employee is not set up in QuickBooks to Use time data to create pay checks. From the QuickBooks Employee Center double click the employee name and select Payroll and Compensation Info from the Change Tabs list or the Payroll Info Tab. Check the box next to 'Use time data to create paychecks' then click OK. You will have to re-export this employee's time after that is complete.", "Employee not set up for Payroll Export");
									WaspLogger.Log(WtLogLevel.error, "Perform QuickBooks Export Push exception error: " + ex.Message + " : For:" + sName);
								}

								if(!bFoundEmployee)
								{
									qbEmployee.SetUseTimeData(false, employee.QbEntityrefListid);
								}
							}
						}

						// Advances once for every row, including non-record and unchecked rows, so
						// the bar reaches its maximum.
						frmProg.ProgressIncrement();
					}

					// Success is reported only when some employee had time; otherwise the message
					// points to an empty period.
					if(bAtLeastOneTimeTracking)
					{
						MessageBox.Show("Payroll export completed successfully.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					else
					{
						MessageBox.Show("No time exported to QuickBooks. This may be because none of the selected employees had time for the selected period.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				else
				{
					// Shown when the second connection cannot be opened; finally still closes and
					// cleans up.
					MessageBox.Show("Cound not launch QuickBooks", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(System.Runtime.InteropServices.COMException ex )
			{
				WaspLogger.Log(WtLogLevel.error, "Perform QuickBooks Export com error: " + ex.Message);
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(WtQbException ex  )
			{
				WaspLogger.Log(WtLogLevel.error, "Perform QuickBooks Export QBException: " + ex.Message);
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Perform QuickBooks Export Exception: " + ex.Message);
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Closes the connection on every exit, including the cancel return, then hides the
				// progress form when it was created.
				QuickBooks.WtQbManager.CloseQuickBooksConnection();

				if(null != frmProg)
				{
					frmProg.Hide();
				}

				this.Cursor = Cursors.Default;
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Copies the picker values into the refs. If reading them fails, the error is logged and
		/// the callers' initial DateTime.MinValue values remain.
		/// </summary>
		void GetDateRangeUISettings(ref DateTime dateFrom, ref DateTime dateTo)
		{
			try
			{
				dateFrom = dtFrom.Value;
				dateTo = dtTo.Value;
			}
			catch(Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
			}
		}

		/// <summary>
		/// Builds every line in memory from the scheme's field list, then writes the optional
		/// header row and the lines to sFile with the scheme's separator. Errors are logged and
		/// shown to the user.
		/// </summary>
		private void PerformExport(string sFile, bool bCustom)
		{
			Progress		frmProg = null;
			// PE_PaidAbsenceHoursPerPP sets this through ref when it reduced absence time; it
			// selects the longer completion message.
			bool			bExportPaidAbsenceHoursAdjusted = false;

			try
			{
				this.SuspendLayout();
				this.Cursor = Cursors.WaitCursor;
				Application.DoEvents();

				// all possibles headers. These will be head together to form total header
				Hashtable	ht_Headers = new Hashtable();
				// Map a column position to its caption and to the PE_Field that produced it;
				// absence pair columns store null. An entry is added only the first time a
				// position is reached, so positions run 0..n-1 without gaps and the widest line
				// sets the header width.
				Hashtable	ht_Fields = new Hashtable();

				// The line number is not always the same.
				// line = header + employee details. if no columns have 1 or more hours, than the line is skipped.
				// The number of lines int he output file, will equal the number of lines added to array_lines
				ArrayList	array_lines = new ArrayList();

				string	sSystemPayrollId = "";
				string	sSystemPayrollIdCode = "";

				// The code decides which scheme is used and, further down, the 'T' and 'B'
				// branches.
				PayrollExportMgr.GetPayrollExportSettings(ref sSystemPayrollId, ref sSystemPayrollIdCode);

				PE_File		fScheme = m_PayrollExportManager.GetPE_File(sSystemPayrollIdCode);

				// Returns before anything is collected or any file is opened.
				if(fScheme == null)
				{
					MessageBox.Show("Cannot read payroll export settings.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				// we don't export 0's.
				// if the user has opted to have scheduled absences carry forw into the
				// timerecords table, then it is possible to get some absences in our calculations, so we
				// will need to suppress them
				bool	bPaidAbsenceHoursIncludeAbsenceTimeRecord = ( fScheme.Properties[ PE_PropList.PEProperties.PPHoursIncludeAbsence ] == "T" ) ? true : false;


				// Progress is per grid row, the same as in the QuickBooks export.
				GridEXRow[]		rows = gridEX.GetRows();

				frmProg = new Progress();
				frmProg.ProgressTitle	= this.Text;
				frmProg.ProgressStart	= 0;
				frmProg.ProgressOfText	= "Exporting payroll data...";
				frmProg.ProgressMax		= rows.Length;
				frmProg.ProgressInit();

				// The selector index is converted as cbPeriod_SelectedIndexChanged does (1 -> -1,
				// 2 -> +1, otherwise 0) and passed on to PE_PayrollPP.
				int			nPeriodOffset = cbPeriod.SelectedIndex == 1 ? -1 : (cbPeriod.SelectedIndex == 2 ? 1 : 0);

				// Both dates come from the pickers, which hold the GetPayPeriod range for presets,
				// so custom and preset exports read the range from one place.
				DateTime	dateFrom = DateTime.MinValue;
				DateTime	dateTo = DateTime.MinValue;

				GetDateRangeUISettings(ref dateFrom, ref dateTo );

				// Stored in a static field, which the branches below test for 'T' and 'B'.
				PE_UtilFunc.m_sPayollCode = sSystemPayrollIdCode;

				// Each checked employee yields one or more lines. Lines are kept in memory until
				// every row is processed, so a cancel returns before the file is opened.
				foreach(GridEXRow	row in rows)
				{
					if( frmProg.ProgressCanceled == true )
					{
						// cancel
						MessageBox.Show("Payroll export cancelled.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

						return;
					}

					// Non-record rows are skipped but still advance the progress bar below.
					if( row.RowType == RowType.Record)
					{
						bool	bEnabled = (bool) row.Cells[1].Value;

						if(bEnabled)
						{
							// okay, we have a line to export
							bool		bIsOnOnlyLine = true;
							// nLineCount counts the lines already built for this employee (0 on
							// the first) and decides blank-out handling; nLineNumber is the column
							// position within the current line and is reset after each line.
							int			nLineCount = 0;
							int			nLineNumber = 0;
							int			nEmpKey = (int) row.Cells[0].Value;

							WtEmployee	employee = new WtEmployee();
							employee.AddKeyField("emp_key");
							employee.EmpKey = nEmpKey;
							employee.Retrieve();


							// The group supplies payroll codes, the name and the settings passed
							// to the hour helpers.
							WtGroups	groups = new WtGroups();
							groups.AddKeyField("grp_id");
							groups.GrpId = employee.GroupId;
							groups.Retrieve();

							// Declared outside the line loop, so once any line shows hours, every
							// later line of the same employee is written too. A line is added only
							// while this is true.
							bool		bEmployeeHasHours = false;

							// maps reason code to # hours
							Hashtable	ht_AbsencesPerPP = new Hashtable();

							bool		bIsSalary = false;
							// Salary handling applies only to employees with HourlyEmp "0", and
							// only when the override box is checked.
							if(employee.HourlyEmp == "0" /*Salary*/ && cbSalaryOverride.Checked)
							{
								bIsSalary = true;
							}

							// Absence hours are collected once per employee into a code-to-hours
							// table. The per-line absence fields consume entries from it, so
							// leftover entries spill onto further lines.
							if( fScheme.Fields.HasField(PE_FieldList.PEFields.AbsencesPerPayPeriod) ||
								fScheme.Fields.HasField(PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod) || 
								fScheme.Fields.HasField(PE_FieldList.PEFields.GenericAbsencePerPayPeriod)
								)
							{
								PE_UtilFunc.PE_PaidAbsenceHoursPerPP(employee.EmpKey , dateFrom, dateTo, bPaidAbsenceHoursIncludeAbsenceTimeRecord, bCustom, bIsSalary, groups, ref ht_AbsencesPerPP, ref bExportPaidAbsenceHoursAdjusted, (int)employee.GroupId);

								if(ht_AbsencesPerPP.Count > 0)
								{
									bEmployeeHasHours = true;
								}
							}

							Hashtable	ht_PaidAbsencesPerPP = new Hashtable();
							// Paid absences use their own table, filled by the same call, so they
							// are consumed independently of the other absence fields.
							if(fScheme.Fields.HasField(PE_FieldList.PEFields.PaidAbsencesPerPayPeriod ))
							{
								PE_UtilFunc.PE_PaidAbsenceHoursPerPP(employee.EmpKey , dateFrom, dateTo, bPaidAbsenceHoursIncludeAbsenceTimeRecord, bCustom, bIsSalary, groups, ref ht_PaidAbsencesPerPP, ref bExportPaidAbsenceHoursAdjusted, (int)employee.GroupId);

								if(ht_PaidAbsencesPerPP.Count > 0)
								{
									bEmployeeHasHours = true;
								}
							}

							// FOR earnings codes
							Queue<string>		queue_PayrollCodes = new Queue<string>();
							Queue<double>		queue_Hours = new Queue<double>();
							Queue<DateTime>		queue_Dates = new Queue<DateTime>();

							// True when any per-code queue has entries; each line then takes one
							// code, its hours and, if present, its date.
							bool		bJumpToSingleIterationCodeHours = false;

							if((fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_PayCode)) ||
								(fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_CodeHours)) ||
								(fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_CodeYear)) ||
								(fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_CodeMonth)) ||
								(fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_CodeDay)) ||
								(fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_CodeDate)) || (fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_PayCodeDesc))
								)
							{
								// Code 'T' uses the variant that sums hours per pay code and fills
								// no date queue, so unless the pay-period iterator adds dates,
								// date fields print parts of DateTime.MinValue.
								if( PE_UtilFunc.m_sPayollCode != "T" )
								{
									PE_UtilFunc.PE_CollectCodesAndHours(employee.EmpKey, dateFrom, dateTo, ref queue_PayrollCodes, ref queue_Hours, ref queue_Dates, groups, bIsSalary);
									if(queue_PayrollCodes.Count > 0)
									{
										bJumpToSingleIterationCodeHours = true;
									}
								}
								else
								{

									PE_UtilFunc.PE_CollectCodesAndHours_AndSumPerPayCodePerEmp(employee.EmpKey, dateFrom, dateTo, ref queue_PayrollCodes, ref queue_Hours, groups, bIsSalary);
									if(queue_PayrollCodes.Count > 0)
									{
										bJumpToSingleIterationCodeHours = true;
									}
								}


							}

							// The pay-period iterator appends to the same queues, so a scheme with
							// both kinds of iterator fields gets both sets of entries.
							if( fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_PayCode_PP) || fScheme.Fields.HasField(PE_FieldList.PEFields.IteratorElem_Totals_PP) )
							{
								PE_UtilFunc.PE_CollectCodesAndHours_PP(employee.EmpKey, dateFrom, dateTo, ref queue_PayrollCodes, ref queue_Hours, ref queue_Dates, groups, bIsSalary);
								if(queue_PayrollCodes.Count > 0)
								{
									bJumpToSingleIterationCodeHours = true;
								}
							}

							// Each pass builds one output line; the loop repeats while a step sets
							// bIsOnOnlyLine, meaning codes or absences remain for another line.
							do
							{
								// Columns of the line being built, one string per column.
								ArrayList	array_fields = new ArrayList();
								// Reset on every pass, including the first, so the loop ends
								// unless this pass asks for another line.
								bIsOnOnlyLine = false;

								// Reused for each field of the line and formatted before it is
								// added.
								string	sWholeField = "";

								string	sPayrollCode_Reg = "";
								string	sPayrollCode_OT = "";
								string	sPayrollCode_OT2 = "";
								string	sAbs_PayrollCode = "";

								DateTime	dateFirstDayOfPpPeriod = DateTime.MinValue;
								DateTime	dateLastDayOfPpPeriod = DateTime.MinValue;

								// Hour totals filled by whichever hours case runs; they start at 0
								// on every line.
								int			nIteratorElem_Reg_Hrs_PP = 0;
								int			nIteratorElem_OT_Hrs_PP = 0;
								int			nIteratorElem_OT2_Hrs_PP = 0;
								int			nIteratorElem_Abs_Hrs_PP = 0;
								int			nIteratorElem_Reg_Hrs_Day = 0;
								int			nIteratorElem_OT_Hrs_Day = 0;
								int			nIteratorElem_OT2_Hrs_Day = 0;
								int			nIteratorElem_Abs_Hrs_Day = 0;

								string		sIteratorElem_PayCode				= string.Empty;

								double		dIteratorElem_CodeHours				= 0.0; // application of CeilHours might mean it can exceed int range
								double		dIteratorElem_Totals_PP				= 0.0; // application of CeilHours might mean it can exceed int range

								DateTime	dateIteratorElem_CodeDate			= DateTime.MinValue;

								if( bJumpToSingleIterationCodeHours )
								{
									// Takes one entry from each queue for this line. Example:
									// three queued codes give three passes, and after the third
									// dequeue the code queue is empty, so no further line is
									// requested.
									if(queue_PayrollCodes.Count > 0)
									{
										sIteratorElem_PayCode = queue_PayrollCodes.Dequeue();
									}

									if(queue_Hours.Count > 0)
									{
										dIteratorElem_CodeHours = queue_Hours.Dequeue();
										// The pay-period total for the line is the same value as
										// the code hours.
										dIteratorElem_Totals_PP = dIteratorElem_CodeHours;
									}

									if(queue_Dates.Count > 0)
									{
										dateIteratorElem_CodeDate = queue_Dates.Dequeue();
									}

									if(queue_PayrollCodes.Count > 0)
									{
										bIsOnOnlyLine = true;
									}

									// Whenever codes were collected for the employee, every line
									// is marked as having hours, even when those hours are zero.
									bEmployeeHasHours = true;
								}




								// now loop thru the Fields array and get the field preformatted field value, then place it in the 2D array
								for(int nField = 0; nField < fScheme.Fields.Count; nField ++)
								{
									// Fields are emitted in the scheme's position order.
									PE_Field	fieldCur = fScheme.Fields.GetFieldAtPosition(nField);

									// A missing field ends the field list for this line early.
									if(fieldCur == null)
									{
										break;
									}

									// The field's name property selects the value source below.
									PE_FieldList.PEFields	field_type = PE_FieldList.PEFieldFromString(fieldCur.Properties[PE_PropList.PEProperties.FieldName]);

									switch(field_type)
									{
										case PE_FieldList.PEFields.CompanyID:
											// The company id comes from the system globals and is
											// the same on every line.
											sWholeField = CyvaVik.Members.m_Globals.SysPayrollId; 
											break;
										case PE_FieldList.PEFields.DepartmentCode:
											sWholeField = PE_UtilFunc.PE_DepartmentCode(employee.EmpKey);
											break;
										case PE_FieldList.PEFields.GroupName:
											sWholeField = groups.GrpName;
											break;
										case PE_FieldList.PEFields.PayPeriodStartDate:
											// Start and end dates come from PE_PayrollPP with the
											// period selector's offset, not from the pickers. A
											// custom range therefore still prints pay period
											// dates (the current period's).
											PE_UtilFunc.PE_PayrollPP(nPeriodOffset, ref dateFirstDayOfPpPeriod, ref dateLastDayOfPpPeriod);
											sWholeField = dateFirstDayOfPpPeriod.ToShortDateString() ;
											break;
										case PE_FieldList.PEFields.PayPeriodEndDate:
											PE_UtilFunc.PE_PayrollPP(nPeriodOffset, ref dateFirstDayOfPpPeriod, ref dateLastDayOfPpPeriod);
											sWholeField = dateLastDayOfPpPeriod.ToShortDateString();
											break;
										case PE_FieldList.PEFields.Sch_Hrs_PP:
											// Fields that carry hours also update
											// bEmployeeHasHours through PE_ValueHasHours, which
											// decides whether the line is written.
											sWholeField = PE_UtilFunc.PE_Scheduled_Hrs_PP(dateFrom, dateTo, (decimal)(int)employee.GroupId).ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.Sch_Hrs_Day:
											// Daily fields always use today's server date, not the
											// export range.
											sWholeField = PE_UtilFunc.PE_Scheduled_Hrs_Day((decimal)(int)employee.GroupId, CyvaVik.Members.GetServerTime().Date).ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.EmployeeID:
											sWholeField = PE_UtilFunc.PE_EmployeeId(nEmpKey).ToString();
											break;
										case PE_FieldList.PEFields.EmployeeName:
											sWholeField = PE_UtilFunc.PE_EmployeeName(nEmpKey);
											break;

										// Every fixed-value field prints its configured text with
										// one pair of surrounding double quotes removed: "ABC" in
										// quotes becomes ABC, while A"B is unchanged.
										case PE_FieldList.PEFields.FixedValueField1:
										case PE_FieldList.PEFields.FixedValueField2:
										case PE_FieldList.PEFields.FixedValueField3:
										case PE_FieldList.PEFields.FixedValueField4:
										case PE_FieldList.PEFields.FixedValueField5:
										case PE_FieldList.PEFields.FixedValueField6:
										case PE_FieldList.PEFields.FixedValueField7:
										case PE_FieldList.PEFields.FixedValueField8:
										case PE_FieldList.PEFields.FixedValueField9:
										case PE_FieldList.PEFields.FixedValueField10:
										case PE_FieldList.PEFields.FixedValueField11:
										case PE_FieldList.PEFields.FixedValueField12:
										case PE_FieldList.PEFields.FixedValueField13:
										case PE_FieldList.PEFields.FixedValueField14:
										case PE_FieldList.PEFields.FixedValueField15:
										case PE_FieldList.PEFields.FixedValueField16:
										case PE_FieldList.PEFields.FixedValueField17:
										case PE_FieldList.PEFields.FixedValueField18:
										case PE_FieldList.PEFields.FixedValueField19:
										case PE_FieldList.PEFields.FixedValueField20:
										case PE_FieldList.PEFields.FixedValueField21:
										case PE_FieldList.PEFields.FixedValueField22:
										case PE_FieldList.PEFields.FixedValueField23:
										case PE_FieldList.PEFields.FixedValueField24:
										case PE_FieldList.PEFields.FixedValueField25:
										case PE_FieldList.PEFields.FixedValueField26:
										case PE_FieldList.PEFields.FixedValueField27:
										case PE_FieldList.PEFields.FixedValueField28:
										case PE_FieldList.PEFields.FixedValueField29:
										case PE_FieldList.PEFields.FixedValueField30:
										case PE_FieldList.PEFields.FixedValueField31:

											sWholeField = (string)fieldCur.Properties[ PE_PropList.PEProperties.FieldFixedValue ];
											// remove "" if they are present
											if( sWholeField.IndexOf("\"") == 0 && sWholeField.LastIndexOf("\"") == (sWholeField.Length - 1))
											{
												sWholeField = sWholeField.Substring(1 , sWholeField.Length - 2); 
											}
											break;

										// Iterator fields print the entry taken for this line, or
										// the empty, zero or MinValue defaults when nothing was
										// queued.
										case PE_FieldList.PEFields.IteratorElem_PayCode:
											sWholeField = sIteratorElem_PayCode;

											break;

										case PE_FieldList.PEFields.IteratorElem_PayCodeDesc:
											// The description is looked up from the code taken for
											// this line.
											sWholeField = PE_UtilFunc.PE_PayrollCodeDescription(sIteratorElem_PayCode);

											break;

										case PE_FieldList.PEFields.IteratorElem_CodeHours:
											sWholeField = dIteratorElem_CodeHours.ToString();

											break;
										// Year, month, day and date all come from the same
										// dequeued date.
										case PE_FieldList.PEFields.IteratorElem_CodeYear:
											sWholeField = dateIteratorElem_CodeDate.Year.ToString();

											break;
										case PE_FieldList.PEFields.IteratorElem_CodeMonth:
											sWholeField = dateIteratorElem_CodeDate.Month.ToString();

											break;
										case PE_FieldList.PEFields.IteratorElem_CodeDate:
											sWholeField = dateIteratorElem_CodeDate.ToShortDateString();

											break;


										case PE_FieldList.PEFields.IteratorElem_CodeDay:
											sWholeField = dateIteratorElem_CodeDate.Day.ToString();

											break;

										// The pay-period iterator prints the same code and hours
										// variables as the per-code iterator.
										case PE_FieldList.PEFields.IteratorElem_PayCode_PP:
											sWholeField = sIteratorElem_PayCode;
											break;

										case PE_FieldList.PEFields.IteratorElem_Totals_PP:
											sWholeField = dIteratorElem_Totals_PP.ToString();
											break;

										case PE_FieldList.PEFields.PayrollCode_Reg:
											// PE_PayrollCode fills all three group codes, and each
											// case keeps the one it needs.
											PE_UtilFunc.PE_PayrollCode((int)employee.GroupId, ref sPayrollCode_Reg, ref sPayrollCode_OT, ref sPayrollCode_OT2);
											sWholeField = sPayrollCode_Reg;
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.PayrollCode_OT:
											PE_UtilFunc.PE_PayrollCode((int)employee.GroupId, ref sPayrollCode_Reg, ref sPayrollCode_OT, ref sPayrollCode_OT2);
											sWholeField = sPayrollCode_OT;
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.PayrollCode_OT2:
											PE_UtilFunc.PE_PayrollCode((int)employee.GroupId, ref sPayrollCode_Reg, ref sPayrollCode_OT, ref sPayrollCode_OT2);
											// The OT2 code is printed only when the employee has
											// OT2 hours in the range; otherwise the field is
											// empty.
											PE_UtilFunc.PE_HoursPerPP(employee.EmpKey , dateFrom, dateTo, bPaidAbsenceHoursIncludeAbsenceTimeRecord, bCustom, bIsSalary, ref nIteratorElem_Reg_Hrs_PP, ref nIteratorElem_OT_Hrs_PP, ref nIteratorElem_OT2_Hrs_PP, ref nIteratorElem_Abs_Hrs_PP, groups, (int)employee.GroupId);
											sWholeField = "";
											if(nIteratorElem_OT2_Hrs_PP > 0)
											{
												sWholeField = sPayrollCode_OT2;
												bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											}
											break;
										// Each hours case recomputes all four totals and keeps
										// one; the totals are ints here.
										case PE_FieldList.PEFields.Reg_Hrs_PP:
											PE_UtilFunc.PE_HoursPerPP(employee.EmpKey , dateFrom, dateTo, bPaidAbsenceHoursIncludeAbsenceTimeRecord, bCustom, bIsSalary, ref nIteratorElem_Reg_Hrs_PP, ref nIteratorElem_OT_Hrs_PP, ref nIteratorElem_OT2_Hrs_PP, ref nIteratorElem_Abs_Hrs_PP, groups, (int)employee.GroupId);
											sWholeField = nIteratorElem_Reg_Hrs_PP.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.OT_Hrs_PP:
											PE_UtilFunc.PE_HoursPerPP(employee.EmpKey , dateFrom, dateTo, bPaidAbsenceHoursIncludeAbsenceTimeRecord, bCustom, bIsSalary, ref nIteratorElem_Reg_Hrs_PP, ref nIteratorElem_OT_Hrs_PP, ref nIteratorElem_OT2_Hrs_PP, ref nIteratorElem_Abs_Hrs_PP, groups, (int)employee.GroupId);
											sWholeField = nIteratorElem_OT_Hrs_PP.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.OT2_Hrs_PP:
											PE_UtilFunc.PE_HoursPerPP(employee.EmpKey , dateFrom, dateTo, bPaidAbsenceHoursIncludeAbsenceTimeRecord, bCustom, bIsSalary, ref nIteratorElem_Reg_Hrs_PP, ref nIteratorElem_OT_Hrs_PP, ref nIteratorElem_OT2_Hrs_PP, ref nIteratorElem_Abs_Hrs_PP, groups, (int)employee.GroupId);
											sWholeField = nIteratorElem_OT2_Hrs_PP.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										// Day totals are recomputed for today's server date by
										// each daily case.
										case PE_FieldList.PEFields.Reg_Hrs_Day:
											PE_UtilFunc.PE_HoursPerDay(employee.EmpKey , CyvaVik.Members.GetServerTime().Date, ref nIteratorElem_Reg_Hrs_Day, ref nIteratorElem_OT_Hrs_Day, ref nIteratorElem_OT2_Hrs_Day, ref nIteratorElem_Abs_Hrs_Day);
											sWholeField = nIteratorElem_Reg_Hrs_Day.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.OT_Hrs_Day:
											PE_UtilFunc.PE_HoursPerDay(employee.EmpKey , CyvaVik.Members.GetServerTime().Date, ref nIteratorElem_Reg_Hrs_Day, ref nIteratorElem_OT_Hrs_Day, ref nIteratorElem_OT2_Hrs_Day, ref nIteratorElem_Abs_Hrs_Day);
											sWholeField = nIteratorElem_OT_Hrs_Day.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;

										case PE_FieldList.PEFields.OT2_Hrs_Day:
											PE_UtilFunc.PE_HoursPerDay(employee.EmpKey , CyvaVik.Members.GetServerTime().Date, ref nIteratorElem_Reg_Hrs_Day, ref nIteratorElem_OT_Hrs_Day, ref nIteratorElem_OT2_Hrs_Day, ref nIteratorElem_Abs_Hrs_Day);
											sWholeField = nIteratorElem_OT2_Hrs_Day.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;

										case PE_FieldList.PEFields.Abs_Hrs_PP:
											// Custom ranges use PE_HoursPerPP's shorter overload,
											// while preset periods use PE_FromTotals_HoursPerPP.
											if( bCustom )
											{
												PE_UtilFunc.PE_HoursPerPP(employee.EmpKey , dateFrom, dateTo, ref nIteratorElem_Reg_Hrs_PP, ref nIteratorElem_OT_Hrs_PP, ref nIteratorElem_OT2_Hrs_PP, ref nIteratorElem_Abs_Hrs_PP, groups);
											}
											else
											{
												PE_UtilFunc.PE_FromTotals_HoursPerPP(employee.EmpKey, dateFrom, dateTo, ref nIteratorElem_Reg_Hrs_PP, ref nIteratorElem_OT_Hrs_PP, ref nIteratorElem_OT2_Hrs_PP, ref nIteratorElem_Abs_Hrs_PP, groups);
											}

											sWholeField = nIteratorElem_Abs_Hrs_PP.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.Abs_Hrs_Day:
											PE_UtilFunc.PE_HoursPerDay(employee.EmpKey , CyvaVik.Members.GetServerTime().Date, ref nIteratorElem_Reg_Hrs_Day, ref nIteratorElem_OT_Hrs_Day, ref nIteratorElem_OT2_Hrs_Day, ref nIteratorElem_Abs_Hrs_Day);
											sWholeField = nIteratorElem_Abs_Hrs_Day.ToString();
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;
										case PE_FieldList.PEFields.Abs_PayrollCode:

											bool	bHaveStartOrEndTime = false;
											bool	bIsWorking = false;

											// The absence code is looked up for today's server
											// date.
											PE_UtilFunc.PE_AbsencePayrollCode(employee.EmpKey, CyvaVik.Members.GetServerTime().Date, ref sAbs_PayrollCode, ref bHaveStartOrEndTime, ref bIsWorking);
											sWholeField = sAbs_PayrollCode;
											bEmployeeHasHours |= PE_UtilFunc.PE_ValueHasHours(fieldCur, sWholeField);
											break;

										// Batch id and tip amount are constant values.
										case PE_FieldList.PEFields.BatchId:
											sWholeField = "1"; 
											break;

										case PE_FieldList.PEFields.TipAmount:
											sWholeField = "0"; 
											break;

										// Paid absences print as code and amount pairs under
										// 'Other Code' and 'Other Amount' headers, at most
										// NumberOfAbsencesPerLine pairs per line (0 means no
										// limit). When the limit is reached with entries left,
										// another line is requested and the leftovers go there.
										case PE_FieldList.PEFields.PaidAbsencesPerPayPeriod:
											{
												// The property is a string; non-numeric text makes
												// Convert.ToInt32 throw, and the outer catch reports
												// it and ends the export.
												int		nValue = Convert.ToInt32( (string) fieldCur.Properties[ PE_PropList.PEProperties.NumberOfAbsencesPerLine ]);
												int		nNumberLeftOnLine = 0;
												ArrayList	arrayStillToBeLisetd = new ArrayList();

												// Emitted codes are collected and removed after the
												// loop, because a Hashtable cannot be changed while
												// its enumerator is in use.
												IDictionaryEnumerator	Enum = ht_PaidAbsencesPerPP.GetEnumerator();

												Enum.Reset();

												while(Enum.MoveNext() )
												{
													// Example: a limit of 2 with 5 entries takes two
													// pairs, sets bIsOnOnlyLine and leaves 3 entries for
													// the next line.
													if(nValue > 0 && nNumberLeftOnLine >= nValue)
													{
														bIsOnOnlyLine = true;

														break;
													}

													// add a header for each absence up to nValue
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Other Code");
														ht_Fields.Add(nLineNumber , null);
													}
													// Pair columns advance nLineNumber themselves and
													// skip the shared header code after the switch, so
													// their header positions store no PE_Field.
													nLineNumber ++;
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Other Amount");
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;

													string	sCode = (string) Enum.Key;
													// The hours values in the table are cast to int.
													string	sAmount = ((int)Enum.Value ).ToString(); // assuming is all int

													// Code and amount are formatted together from the
													// field's settings, then added as two columns.
													PE_UtilFunc.PE_FormatPairField(ref sCode, ref sAmount, fieldCur);

													array_fields.Add(sCode);
													array_fields.Add(sAmount);
													nNumberLeftOnLine ++;

													// now remove this from the original hash list since it hase already been emitted
													arrayStillToBeLisetd.Add(sCode);
												}

												for(int i = 0; i < arrayStillToBeLisetd.Count; i ++)
												{
													ht_PaidAbsencesPerPP.Remove((string)arrayStillToBeLisetd[i]);
												}
												break;
											}
										// Same pairing and limit as paid absences, but headers
										// read 'Hours 3 ...' for the first three pairs on a line
										// and 'Hours 4 ...' after: pairs 0, 1 and 2 get 3, and
										// pair 3 onwards gets 4.
										case PE_FieldList.PEFields.AbsencesPerPayPeriod:
											{
												int		nValue = Convert.ToInt32( (string) fieldCur.Properties[ PE_PropList.PEProperties.NumberOfAbsencesPerLine ]);
												int		nNumberLeftOnLine = 0;
												ArrayList	arrayStillToBeLisetd = new ArrayList();

												IDictionaryEnumerator	Enum = ht_AbsencesPerPP.GetEnumerator();

												Enum.Reset();

												while(Enum.MoveNext() )
												{
													if(nValue > 0 && nNumberLeftOnLine >= nValue)
													{
														bIsOnOnlyLine = true;

														break;
													}

													// add a header for each absence up to nValue
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours" + (nNumberLeftOnLine < 3 ? " 3 " : " 4 ") + "Code");
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours" + (nNumberLeftOnLine < 3 ? " 3 " : " 4 ") + "Amount");
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;

													string	sCode = (string) Enum.Key;
													string	sAmount = ((int)Enum.Value ).ToString(); // assuming is all int

													PE_UtilFunc.PE_FormatPairField(ref sCode, ref sAmount, fieldCur);

													array_fields.Add(sCode);
													array_fields.Add(sAmount);
													nNumberLeftOnLine ++;

													// now remove this from the original hash list since it hase already been emitted
													arrayStillToBeLisetd.Add(sCode);
												}

												// With code 'B' and no absences, a blank code with a
												// zero amount is added so the line still carries
												// that pair; no header entries are added for it.
												if(PE_UtilFunc.m_sPayollCode == "B")
												{
													if(ht_AbsencesPerPP.Count == 0)
													{
														array_fields.Add(" ");
														array_fields.Add("000000000");
														nNumberLeftOnLine++;
													}
												}
					

												for(int i = 0; i < arrayStillToBeLisetd.Count; i ++)
												{
													ht_AbsencesPerPP.Remove((string)arrayStillToBeLisetd[i]);
												}
												break;
											}

										// Works like AbsencesPerPayPeriod, then pads with empty
										// pairs until there are three 'Hours 3' pairs and four
										// 'Hours 4' pairs. Example: 2 absences give two filled
										// Hours 3 pairs, one empty Hours 3 pair and four empty
										// Hours 4 pairs, 14 columns in all; 5 absences give 3 plus
										// 2 filled pairs and 2 empty Hours 4 pairs.
										case PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod:
											{
												int		nValue = Convert.ToInt32( (string) fieldCur.Properties[ PE_PropList.PEProperties.NumberOfAbsencesPerLine ]);
												int		nNumberLeftOnLine = 0;
												int		nNumberEzPayOnLineHours3 = 0;
												int		nNumberEzPayOnLineHours4 = 0;
							
												ArrayList	arrayStillToBeLisetd = new ArrayList();

												IDictionaryEnumerator	Enum = ht_AbsencesPerPP.GetEnumerator();

												Enum.Reset();

												while(Enum.MoveNext() )
												{
													if(nValue > 0 && nNumberLeftOnLine >= nValue)
													{
														bIsOnOnlyLine = true;

														break;
													}

													// add a header for each absence up to nValue
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours" + (nNumberLeftOnLine < 3 ? " 3 " : " 4 ") + "Code");
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours" + (nNumberLeftOnLine < 3 ? " 3 " : " 4 ") + "Amount");
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;

													string	sCode = (string) Enum.Key;
													string	sAmount = ((int)Enum.Value ).ToString(); // assuming is all int

													PE_UtilFunc.PE_FormatPairField(ref sCode, ref sAmount, fieldCur);

													array_fields.Add(sCode);
													array_fields.Add(sAmount);

													// The first three pairs on the line count toward
													// Hours 3 and the rest toward Hours 4, matching the
													// header labels.
													if(nNumberLeftOnLine < 3)
													{
														nNumberEzPayOnLineHours3 ++;
													}
													else
													{
														nNumberEzPayOnLineHours4 ++;
													}

													nNumberLeftOnLine ++; // counts the number that have alreayd been output

													// now remove this from the original hash list since it hase already been emitted
													arrayStillToBeLisetd.Add(sCode);
												}

												// if we haven't output 3 yet, output empty crap
												for(int i_emmpty3_Checker = nNumberEzPayOnLineHours3; i_emmpty3_Checker < 3 ; i_emmpty3_Checker ++)
												{
													// Padding registers headers the same way, so the
													// header row gets the full set of 3 and 4 pairs.
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours 3 Code"); 
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours 3 Amount"); 
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;

													// ok, we make sure on the header side we are going to make sure we have the appropriate number of field pairs for the specific hours, managed by iteration logic above. At this level, we just add the hours.
													array_fields.Add("");
													array_fields.Add("");

												}

												// if we haven't output 4 yet, output empty crap
												for(int i_emmpty4_Checker = nNumberEzPayOnLineHours4; i_emmpty4_Checker < 4 ; i_emmpty4_Checker ++)
												{
													// The loop starts from the count already filled, so
													// a line with 4 or more Hours 4 pairs adds no
													// padding here.
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours 4 Code"); 
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Hours 4 Amount");  
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;
													// ok, we make sure on the header side we are going to make sure we have the appropriate number of field pairs for the specific hours, managed by iteration logic above. At this level, we just add the hours.
													array_fields.Add("");
													array_fields.Add("");
												}

												for(int i = 0; i < arrayStillToBeLisetd.Count; i ++)
												{
													ht_AbsencesPerPP.Remove((string)arrayStillToBeLisetd[i]);
												}
												break;
											}


										// Generic absences use the same limit and spill-over as
										// the other absence fields, with 'Other' headers and no
										// padding.
										case PE_FieldList.PEFields.GenericAbsencePerPayPeriod:
											{
												// Shares ht_AbsencesPerPP with the other two absence
												// fields, so entries one of them emits are gone for
												// the others.
												int		nValue = Convert.ToInt32( (string) fieldCur.Properties[ PE_PropList.PEProperties.NumberOfAbsencesPerLine ]);
												int		nNumberLeftOnLine = 0;

												ArrayList	arrayStillToBeLisetd = new ArrayList();

												// go through the whole hash. 
												// if we have achieved our quota, note it, and break out and the rest will be there for another instantiation of the field loop
												// if we haven't achive our quota, put it in and remove the item
												IDictionaryEnumerator	Enum = ht_AbsencesPerPP.GetEnumerator();

												Enum.Reset();

												while(Enum.MoveNext() )
												{
													if(nValue > 0 && nNumberLeftOnLine >= nValue)
													{
														bIsOnOnlyLine = true;

														break;
													}

													// add a header for each absence up to nValue
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Other Code"); 
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;
													if(!ht_Headers.ContainsKey(nLineNumber))
													{
														ht_Headers.Add(nLineNumber , "Other Amount");   
														ht_Fields.Add(nLineNumber , null);
													}
													nLineNumber ++;

													string	sCode = (string) Enum.Key;
													string	sAmount = ((int)Enum.Value ).ToString(); // assuming is all int

													PE_UtilFunc.PE_FormatPairField(ref sCode, ref sAmount, fieldCur);

													array_fields.Add(sCode);
													array_fields.Add(sAmount);
													nNumberLeftOnLine ++;

													// now remove this from the original hash list
													arrayStillToBeLisetd.Add(sCode);
												}

												for(int i = 0; i < arrayStillToBeLisetd.Count; i ++)
												{
													ht_AbsencesPerPP.Remove((string)arrayStillToBeLisetd[i]);
												}

												break;
											}

										case PE_FieldList.PEFields.Unknown:
											break;
										// Any other field prints the scheme-wide default filler.
										default: 
											// default filler
											sWholeField = fScheme.Properties[ PE_PropList.PEProperties.DefaultFiller ];
											break;
									}





									// Absence pair fields have already added their own columns and
									// headers, so only single-value fields are registered and
									// formatted here.
									if( field_type != PE_FieldList.PEFields.AbsencesPerPayPeriod && 
										field_type != PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod &&
										field_type != PE_FieldList.PEFields.PaidAbsencesPerPayPeriod && 
										field_type != PE_FieldList.PEFields.GenericAbsencePerPayPeriod 
										)
									{

										// The caption is recorded only for the first line that
										// reaches this position, so later lines never change it.
										if(!ht_Headers.ContainsKey(nLineNumber))
										{
											ht_Headers.Add(nLineNumber , (string) fieldCur.Properties[ PE_PropList.PEProperties.FieldCaption ]);
											ht_Fields.Add(nLineNumber , fieldCur);
										}
										nLineNumber ++;





										// On continuation lines, fields marked BlankOutOnNewLine
										// print their formatted fill character instead of the
										// value, so repeated per-employee values can be blanked.
										if(nLineCount > 0 )
										{
											// handle special cases
											if((string) fieldCur.Properties[ PE_PropList.PEProperties.BlankOutOnNewLine ]  == "T")									
											{
												string	s = (string) fieldCur.Properties[ PE_PropList.PEProperties.BlankOutFillChar ];

												PE_UtilFunc.PE_FormatField(ref s, fieldCur);

												sWholeField = s;
											}
											else
											{
												PE_UtilFunc.PE_FormatField(ref sWholeField, fieldCur);
											}
										}
										else
										{
											PE_UtilFunc.PE_FormatField(ref sWholeField, fieldCur);
										}

										// One column per single-value field, in scheme order.
										array_fields.Add(sWholeField);
									}
								}

								// now add this line to the lines
								if(bEmployeeHasHours )
								{
									// The line's list of columns is stored as-is; lines can differ
									// in length.
									array_lines.Add(array_fields);
								}

								// Counted even when the line was not written, so blank-out still
								// applies to the employee's later lines.
								nLineCount ++;
								nLineNumber = 0;

							}while(bIsOnOnlyLine); // now process the 2nd line containing the earnings codes....

						}
					}

					// Runs once per grid row, whether or not the row was exported.
					frmProg.ProgressIncrement();
				}



				// write out the header all into 1 line on 1 row on first line
				// just go through each one, place a comma apart except for the last on, and write it out


				StreamWriter	sw = new StreamWriter(sFile, false);


				// The writer opened just above replaces any existing file, and this separator
				// joins both header and detail columns.
				string		sDelimeter = fScheme.Properties[ PE_PropList.PEProperties.Separator ];

				// The header row is written only when HasHeaderRow is 'T'; keys 0..Count-1 all
				// exist because positions were assigned in order from 0.
				if( fScheme.Properties[ PE_PropList.PEProperties.HasHeaderRow ]  == "T")							
				{
					StringBuilder	sb = new StringBuilder();

					for (int i = 0; i < ht_Headers.Count; i ++ )
					{
						if( i > 0 )
						{
							sb.Append( sDelimeter );
						}

						sb.Append( (string) ht_Headers[i]);
					}

					sw.WriteLine(sb.ToString());
				}



				// again each row is 1 employee. write them out with commas, then flush, close, and we're done...
				StringBuilder	sb_Details = new StringBuilder();

				// Each entry in array_lines becomes one row.
				for (int i = 0; i < array_lines.Count; i ++ )
				{

					ArrayList	array = (ArrayList) array_lines[i];

					for (int j = 0; j < array.Count; j ++ )
					{
						if( j > 0 )
						{
							sb_Details.Append( sDelimeter );
						}

						sb_Details.Append( (string) array[j]);
					}

					//we didn't explicitly add to fill in the remanining "gaps" in the array, so just put in the commas and empty fields to be safe
					for(int jCheckRest = array.Count; jCheckRest < ht_Headers.Count; jCheckRest ++)
					{
						// Rows shorter than the header are padded: each missing position gets a
						// separator plus that field's formatted default filler, or nothing for
						// absence columns stored as null. Example: 10 headers and 8 values add 2
						// separators.
						sb_Details.Append( sDelimeter );

						PE_Field	field = (PE_Field) ht_Fields[jCheckRest];
						if(field != null)
						{
							string	s = (string) field.Properties[ PE_PropList.PEProperties.DefaultFiller ];
							PE_UtilFunc.PE_FormatField(ref s, field);

							sb_Details.Append(s);
						}
					}

					// Ends the row inside the builder, so all rows are written in one call.
					sb_Details.AppendLine();
				}


				// Each row already ends with a line break, so WriteLine leaves one more after the
				// last row.
				sw.WriteLine(sb_Details.ToString());

				sw.Flush();
				sw.Close();

				// The longer message tells the user that absence time was reduced to avoid
				// exporting more paid time than was entered.
				if( bExportPaidAbsenceHoursAdjusted== false )
				{
					MessageBox.Show("Payroll export completed successfully.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					MessageBox.Show("Payroll completed successfully. Some absence time was adjusted to prevent exporting more paid time then entered. The adjusted reported absence time was done according to the payroll code settings, priority being given to absences marked with codes set for accrual tracking.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
			catch(Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, ex.Message);
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if(null != frmProg)
				{
					frmProg.Hide();
				}
				this.Cursor = Cursors.Default;
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Status callback that moves progressBar1 to the reported value; conversion and range
		/// errors are swallowed so the callback never throws into its caller.
		/// </summary>
		private void QBCallback_AddTimeTracking_Progress( decimal dValue)
		{
			try
			{
				progressBar1.Value = Convert.ToInt32(dValue);
			}
			catch
			{
			}			
		}

		#endregion

		/// <summary>
		/// Handler for the hidden 'QB Test' button. It opens a QuickBooks connection, registers the
		/// progress callback, fills a sample entry with fixed values and calls GetTime; the
		/// connection is closed in finally whatever happens.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			try
			{
				if(QuickBooks.WtQbManager.OpenQuickBooksConnection())
				{
					WtQbTimeTracking	qbTimeTracking = new WtQbTimeTracking();

					qbTimeTracking.SetStatusCallback(new StatusCallback(QBCallback_AddTimeTracking_Progress));

					WtQbTimeTrackingEntry		qbTimeTrackingEntry = new WtQbTimeTrackingEntry();

					qbTimeTrackingEntry.Duration		= new TimeSpan(1, 10, 30);
					qbTimeTrackingEntry.IsBillable		= true;
					qbTimeTrackingEntry.Notes			= "Here I am adding time in QB";
					qbTimeTrackingEntry.Rate			= 120.11;
					qbTimeTrackingEntry.TxnDate			= CyvaVik.Members.GetServerTime();

					qbTimeTrackingEntry.EntityRefListID = "20000-1155140057";

					qbTimeTrackingEntry.PayrollWageItemListID = "80000-1155139863";

					qbTimeTrackingEntry.ClassRefListID = "10000-1155247111";

					qbTimeTrackingEntry.CustomerRefListID = "30000-1155140106";

					qbTimeTrackingEntry.ItemServiceRefListID = "20000-1155140179";


					qbTimeTracking.GetTime();
				}
				else
				{
					MessageBox.Show("Cound not launch QB", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(System.Runtime.InteropServices.COMException ex )
			{
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(WtQbException ex  )
			{
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				QuickBooks.WtQbManager.CloseQuickBooksConnection();
			}
		}

		private void gbPeriod_Enter(object sender, EventArgs e)
		{

		}


        /// <summary>
        /// Escape closes the form with a Cancel result and F1 opens help, and both count as
        /// handled. Ctrl+Shift+F12 toggles the hidden buttonExSum but is still passed on. Any key
        /// not handled goes to base.ProcessDialogKey.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool    bHandled = false;

            if (keyData == Keys.Escape)
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
                Close();

                bHandled = true;
            }
            else if (keyData == Keys.F1)
            {
                bHandled = true;
                btnHelp_Click(null, null);
            }
            else if(keyData == (Keys.Shift | Keys.Control | Keys.F12))
            {
                // Not marked handled, so the base class also receives this key.
                buttonExSum.Visible = !buttonExSum.Visible;
            }

            if (!bHandled)
            {
                bHandled = base.ProcessDialogKey(keyData);
            }

            return bHandled;
        }

		private void gridEX_CurrentCellChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Disposes the designer container before the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout: button1, progressBar1 and buttonExSum start hidden and cbApprove starts
		/// checked. Load then sets the approval controls from the key level and replaces
		/// btnCancel's caption.
		/// </summary>
		private void InitializeComponent()
		{
			this.button1 = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.cbPeriod = new System.Windows.Forms.ComboBox();
			this.dtFrom = new System.Windows.Forms.DateTimePicker();
			this.gbPeriod = new System.Windows.Forms.GroupBox();
			this.lblTo = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.dtFromInfo = new System.Windows.Forms.Label();
			this.lblPeriodInfo = new System.Windows.Forms.Label();
			this.dtTo = new System.Windows.Forms.DateTimePicker();
			this.cbFilterDept = new System.Windows.Forms.ComboBox();
			this.gbEmployees = new System.Windows.Forms.GroupBox();
			this.lblApprove = new System.Windows.Forms.Label();
			this.cbApprove = new System.Windows.Forms.CheckBox();
			this.gridEX = new WtListGrid.WtListGrid();
			this.cbShow = new System.Windows.Forms.CheckBox();
			this.lblFilterInfo = new System.Windows.Forms.Label();
			this.lblFilterGroup = new System.Windows.Forms.Label();
			this.lblFilterDept = new System.Windows.Forms.Label();
			this.lblOr = new System.Windows.Forms.Label();
			this.cbFilterGroup = new System.Windows.Forms.ComboBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnExport = new System.Windows.Forms.Button();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.buttonExSum = new System.Windows.Forms.Button();
			this.cbSalaryOverride = new System.Windows.Forms.CheckBox();
			this.gbPeriod.SuspendLayout();
			this.gbEmployees.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEX)).BeginInit();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(86, 607);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 0;
			this.button1.Text = "QB Test";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Visible = false;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(99, 605);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(244, 23);
			this.progressBar1.TabIndex = 1;
			this.progressBar1.Visible = false;
			// 
			// cbPeriod
			// 
			this.cbPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPeriod.FormattingEnabled = true;
			this.cbPeriod.Location = new System.Drawing.Point(6, 19);
			this.cbPeriod.Name = "cbPeriod";
			this.cbPeriod.Size = new System.Drawing.Size(121, 21);
			this.cbPeriod.TabIndex = 4;
			this.cbPeriod.SelectedIndexChanged += new System.EventHandler(this.cbPeriod_SelectedIndexChanged);
			// 
			// dtFrom
			// 
			this.dtFrom.Location = new System.Drawing.Point(78, 45);
			this.dtFrom.Name = "dtFrom";
			this.dtFrom.Size = new System.Drawing.Size(200, 20);
			this.dtFrom.TabIndex = 6;
			this.dtFrom.ValueChanged += new System.EventHandler(this.dtFrom_ValueChanged);
			// 
			// gbPeriod
			// 
			this.gbPeriod.Controls.Add(this.lblTo);
			this.gbPeriod.Controls.Add(this.lblFrom);
			this.gbPeriod.Controls.Add(this.dtFromInfo);
			this.gbPeriod.Controls.Add(this.lblPeriodInfo);
			this.gbPeriod.Controls.Add(this.dtTo);
			this.gbPeriod.Controls.Add(this.cbPeriod);
			this.gbPeriod.Controls.Add(this.dtFrom);
			this.gbPeriod.Location = new System.Drawing.Point(8, 9);
			this.gbPeriod.Name = "gbPeriod";
			this.gbPeriod.Size = new System.Drawing.Size(550, 102);
			this.gbPeriod.TabIndex = 8;
			this.gbPeriod.TabStop = false;
			this.gbPeriod.Text = "Step 1: Pick the payroll period to export or specify a custom range.";
			this.gbPeriod.Enter += new System.EventHandler(this.gbPeriod_Enter);
			// 
			// lblTo
			// 
			this.lblTo.AutoSize = true;
			this.lblTo.Location = new System.Drawing.Point(6, 78);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(31, 13);
			this.lblTo.TabIndex = 11;
			this.lblTo.Text = "**To:";
			// 
			// lblFrom
			// 
			this.lblFrom.AutoSize = true;
			this.lblFrom.Location = new System.Drawing.Point(6, 51);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(41, 13);
			this.lblFrom.TabIndex = 10;
			this.lblFrom.Text = "**From:";
			// 
			// dtFromInfo
			// 
			this.dtFromInfo.Location = new System.Drawing.Point(287, 48);
			this.dtFromInfo.Name = "dtFromInfo";
			this.dtFromInfo.Size = new System.Drawing.Size(241, 46);
			this.dtFromInfo.TabIndex = 9;
			this.dtFromInfo.Text = "**Custom date ranges should match payroll period start and end dates.";
			// 
			// lblPeriodInfo
			// 
			this.lblPeriodInfo.AutoSize = true;
			this.lblPeriodInfo.Location = new System.Drawing.Point(133, 22);
			this.lblPeriodInfo.Name = "lblPeriodInfo";
			this.lblPeriodInfo.Size = new System.Drawing.Size(330, 13);
			this.lblPeriodInfo.TabIndex = 8;
			this.lblPeriodInfo.Text = "**Select from this list to automatically populate the payroll date range.";
			// 
			// dtTo
			// 
			this.dtTo.Location = new System.Drawing.Point(78, 74);
			this.dtTo.Name = "dtTo";
			this.dtTo.Size = new System.Drawing.Size(200, 20);
			this.dtTo.TabIndex = 7;
			this.dtTo.ValueChanged += new System.EventHandler(this.dtTo_ValueChanged);
			// 
			// cbFilterDept
			// 
			this.cbFilterDept.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFilterDept.FormattingEnabled = true;
			this.cbFilterDept.Location = new System.Drawing.Point(9, 36);
			this.cbFilterDept.Name = "cbFilterDept";
			this.cbFilterDept.Size = new System.Drawing.Size(118, 21);
			this.cbFilterDept.TabIndex = 12;
			this.cbFilterDept.SelectedIndexChanged += new System.EventHandler(this.cbFilterDept_SelectedIndexChanged);
			// 
			// gbEmployees
			// 
			this.gbEmployees.Controls.Add(this.lblApprove);
			this.gbEmployees.Controls.Add(this.cbApprove);
			this.gbEmployees.Controls.Add(this.gridEX);
			this.gbEmployees.Controls.Add(this.cbShow);
			this.gbEmployees.Controls.Add(this.lblFilterInfo);
			this.gbEmployees.Controls.Add(this.lblFilterGroup);
			this.gbEmployees.Controls.Add(this.lblFilterDept);
			this.gbEmployees.Controls.Add(this.lblOr);
			this.gbEmployees.Controls.Add(this.cbFilterGroup);
			this.gbEmployees.Controls.Add(this.cbFilterDept);
			this.gbEmployees.Location = new System.Drawing.Point(8, 116);
			this.gbEmployees.Name = "gbEmployees";
			this.gbEmployees.Size = new System.Drawing.Size(550, 454);
			this.gbEmployees.TabIndex = 13;
			this.gbEmployees.TabStop = false;
			this.gbEmployees.Text = "Step 2: Choose the employees to export.";
			// 
			// lblApprove
			// 
			this.lblApprove.AutoSize = true;
			this.lblApprove.ForeColor = System.Drawing.Color.Red;
			this.lblApprove.Location = new System.Drawing.Point(227, 85);
			this.lblApprove.Name = "lblApprove";
			this.lblApprove.Size = new System.Drawing.Size(263, 13);
			this.lblApprove.TabIndex = 24;
			this.lblApprove.Text = "Some employee’s timecards are not fully approved yet.";
			this.lblApprove.Visible = false;
			// 
			// cbApprove
			// 
			this.cbApprove.AutoSize = true;
			this.cbApprove.Checked = true;
			this.cbApprove.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbApprove.Location = new System.Drawing.Point(9, 84);
			this.cbApprove.Name = "cbApprove";
			this.cbApprove.Size = new System.Drawing.Size(181, 17);
			this.cbApprove.TabIndex = 23;
			this.cbApprove.Text = "Export Approved Timecards Only";
			this.cbApprove.UseVisualStyleBackColor = true;
			this.cbApprove.CheckedChanged += new System.EventHandler(this.cbApprove_CheckedChanged);
			// 
			// gridEX
			// 
			this.gridEX.AllowColumnDrag = false;
			this.gridEX.BackColor = System.Drawing.SystemColors.Control;
			this.gridEX.ColumnAutoResize = true;
			this.gridEX.EnableFilter = false;
			this.gridEX.EnableGrouping = true;
			this.gridEX.Location = new System.Drawing.Point(9, 106);
			this.gridEX.Name = "gridEX";
			this.gridEX.PageText = "Page";
			this.gridEX.ReportTitle = "";
			this.gridEX.Size = new System.Drawing.Size(535, 339);
			this.gridEX.TabIndex = 22;
			this.gridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
			this.gridEX.CurrentCellChanged += new System.EventHandler(this.gridEX_CurrentCellChanged);
			// 
			// cbShow
			// 
			this.cbShow.AutoSize = true;
			this.cbShow.Location = new System.Drawing.Point(9, 63);
			this.cbShow.Name = "cbShow";
			this.cbShow.Size = new System.Drawing.Size(156, 17);
			this.cbShow.TabIndex = 21;
			this.cbShow.Text = "**Show Inactive Employees";
			this.cbShow.UseVisualStyleBackColor = true;
			this.cbShow.CheckedChanged += new System.EventHandler(this.cbShow_CheckedChanged);
			// 
			// lblFilterInfo
			// 
			this.lblFilterInfo.Location = new System.Drawing.Point(285, 21);
			this.lblFilterInfo.Name = "lblFilterInfo";
			this.lblFilterInfo.Size = new System.Drawing.Size(259, 36);
			this.lblFilterInfo.TabIndex = 12;
			this.lblFilterInfo.Text = "**Select a group or department to narrow the list of employees. (Optional)";
			// 
			// lblFilterGroup
			// 
			this.lblFilterGroup.AutoSize = true;
			this.lblFilterGroup.Location = new System.Drawing.Point(154, 19);
			this.lblFilterGroup.Name = "lblFilterGroup";
			this.lblFilterGroup.Size = new System.Drawing.Size(83, 13);
			this.lblFilterGroup.TabIndex = 15;
			this.lblFilterGroup.Text = "**Filter by Group";
			// 
			// lblFilterDept
			// 
			this.lblFilterDept.AutoSize = true;
			this.lblFilterDept.Location = new System.Drawing.Point(11, 19);
			this.lblFilterDept.Name = "lblFilterDept";
			this.lblFilterDept.Size = new System.Drawing.Size(109, 13);
			this.lblFilterDept.TabIndex = 14;
			this.lblFilterDept.Text = "**Filter by Department";
			// 
			// lblOr
			// 
			this.lblOr.AutoSize = true;
			this.lblOr.Location = new System.Drawing.Point(125, 20);
			this.lblOr.Name = "lblOr";
			this.lblOr.Size = new System.Drawing.Size(26, 13);
			this.lblOr.TabIndex = 12;
			this.lblOr.Text = "**Or";
			// 
			// cbFilterGroup
			// 
			this.cbFilterGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFilterGroup.FormattingEnabled = true;
			this.cbFilterGroup.Location = new System.Drawing.Point(157, 36);
			this.cbFilterGroup.Name = "cbFilterGroup";
			this.cbFilterGroup.Size = new System.Drawing.Size(122, 21);
			this.cbFilterGroup.TabIndex = 13;
			this.cbFilterGroup.SelectedIndexChanged += new System.EventHandler(this.cbFilterGroup_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(487, 607);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "**&Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnExport
			// 
			this.btnExport.Location = new System.Drawing.Point(402, 607);
			this.btnExport.Name = "btnExport";
			this.btnExport.Size = new System.Drawing.Size(72, 23);
			this.btnExport.TabIndex = 22;
			this.btnExport.Text = "**&Export";
			this.btnExport.UseVisualStyleBackColor = true;
			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
			// 
			// groupBox4
			// 
			this.groupBox4.Location = new System.Drawing.Point(8, 593);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(550, 8);
			this.groupBox4.TabIndex = 23;
			this.groupBox4.TabStop = false;
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(7, 605);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(72, 23);
			this.btnHelp.TabIndex = 24;
			this.btnHelp.Text = "**&Help (F1)";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// buttonExSum
			// 
			this.buttonExSum.Location = new System.Drawing.Point(349, 607);
			this.buttonExSum.Name = "buttonExSum";
			this.buttonExSum.Size = new System.Drawing.Size(47, 23);
			this.buttonExSum.TabIndex = 25;
			this.buttonExSum.Text = "Ex&p2";
			this.buttonExSum.UseVisualStyleBackColor = true;
			this.buttonExSum.Visible = false;
			this.buttonExSum.Click += new System.EventHandler(this.buttonExSum_Click);
			// 
			// cbSalaryOverride
			// 
			this.cbSalaryOverride.AutoSize = true;
			this.cbSalaryOverride.Location = new System.Drawing.Point(17, 576);
			this.cbSalaryOverride.Name = "cbSalaryOverride";
			this.cbSalaryOverride.Size = new System.Drawing.Size(309, 17);
			this.cbSalaryOverride.TabIndex = 26;
			this.cbSalaryOverride.Text = "**Always export default scheduled time for salary employees.";
			this.cbSalaryOverride.UseVisualStyleBackColor = true;
			// 
			// FormPayrollExport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(562, 637);
			this.Controls.Add(this.cbSalaryOverride);
			this.Controls.Add(this.buttonExSum);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.btnExport);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.gbEmployees);
			this.Controls.Add(this.gbPeriod);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.button1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPayrollExport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "**Payroll Export";
			this.Load += new System.EventHandler(this.FormPayrollExport_Load);
			this.gbPeriod.ResumeLayout(false);
			this.gbPeriod.PerformLayout();
			this.gbEmployees.ResumeLayout(false);
			this.gbEmployees.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEX)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
