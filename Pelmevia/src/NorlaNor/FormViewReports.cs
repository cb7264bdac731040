/*
 * Manages reports. On Load it fills a list box with the names of reports the logged-in employee's
 * security level allows, keeping the matching ids in m_ReportIds at the same indexes. View loads
 * the selected report, takes the database connection from the startup packet, asks for any
 * parameter values in a dialog built at run time, then opens the report file in the viewer. New,
 * Edit and Delete each reload the list afterwards, so names and ids stay aligned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor.Rules;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Lists the reports the user's security level allows (ReportRules.GetReports); views, adds, edits
	/// (FormEditReports) and deletes them.
	/// </summary>
	public class FormViewReports : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox lbReports;
		private System.Windows.Forms.Button btnView;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		/// <summary>
		/// Entry i is the report_id of list item i, so LoadReports always clears and fills both
		/// together.
		/// </summary>
		private List<int> m_ReportIds = new List<int>();

		public FormViewReports()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The folder of the report files, "Reports" beside the program, with a trailing separator.
		/// </summary>
		public static string GetReportsDirectoryPath()
		{
			// The trailing separator lets callers append a bare file name by plain concatenation,
			// as btnView_Click does.
			return Path.Combine(Application.StartupPath, "Reports") + Path.DirectorySeparatorChar;
		}

		private void LoadReports()
		{
			lbReports.Items.Clear();
			m_ReportIds.Clear();
			WtSqlResults results = ReportRules.GetReports((int)ReportRules.ReportStateSpec.None, CyvaVik.Members.m_LoggedInEmployee.EmpSecuritylevel);
			// A null result leaves both lists empty, so nothing can be selected and the other
			// buttons do nothing.
			if (results == null)
				return;
			for (int i = 0; i < results.RowCount; i++)
			{
				m_ReportIds.Add(results.GetValueAsInt("report_id", i));
				lbReports.Items.Add(results.GetValueAsString("report_name", i));
			}
		}

		private WtReports SelectedReport()
		{
			// No selection, or a row that Retrieve does not return, gives null, and every caller
			// then simply returns.
			if (lbReports.SelectedIndex < 0)
				return null;
			WtReports report = new WtReports();
			report.AddKeyField("report_id");
			report.ReportId = m_ReportIds[lbReports.SelectedIndex];
			return report.Retrieve() ? report : null;
		}

		private void FormViewReports_Load(object sender, System.EventArgs e)
		{
			LoadReports();
		}

		private void btnView_Click(object sender, System.EventArgs e)
		{
			WtReports report = SelectedReport();
			if (report == null)
				return;
			WaspReportViewer.ShowReport showRpt = new WaspReportViewer.ShowReport();
			showRpt.Server = CyvaVik.Members.m_StartupPacket.sDatabaseServer;
			showRpt.Database = CyvaVik.Members.m_StartupPacket.sDatabaseName;
			showRpt.User = CyvaVik.Members.m_StartupPacket.sDatabaseUser;
			showRpt.Password = CyvaVik.Members.m_StartupPacket.sDatbasePassword;
			// Cancelling the parameter dialog stops here, so the viewer never opens.
			if (!AskParameters(report, showRpt.ReportParameters))
				return;
			string sFile = report.ReportFilename;
			// A relative name is looked up in the Reports folder and a rooted one is used as
			// stored. For example, sales.rpt becomes the startup folder plus Reports\sales.rpt.
			if (!Path.IsPathRooted(sFile))
				sFile = GetReportsDirectoryPath() + sFile;
			showRpt.ShowReportViewer(sFile);
		}

		/// <summary>
		/// Asks for the values of the report's parameters (its report_parameters rows, of the kinds
		/// FormEditReports saves) and puts each under its name: a department's dept_id, an
		/// employee's emp_key, the date of the date kinds, the text typed for the others. False when
		/// cancelled.
		/// </summary>
		private bool AskParameters(WtReports report, IDictionary parameters)
		{
			WtReportParameters find = new WtReportParameters();
			find.AddKeyField("report_id");
			find.ReportId = report.ReportId;
			WtReportParameters[] arParams = find.RetrieveArray();
			// A report with no parameter rows opens at once, with no dialog.
			if (arParams.Length == 0)
				return true;

			Form dlg = new Form();
			dlg.Text = report.ReportName;
			dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
			dlg.MaximizeBox = false;
			dlg.MinimizeBox = false;
			dlg.StartPosition = FormStartPosition.CenterParent;
			// Each parameter takes a 28-pixel row. For example, three parameters give a client
			// height of 28*3+52 = 136, with the buttons at y = 28*3+20 = 104.
			dlg.ClientSize = new System.Drawing.Size(362, 28 * arParams.Length + 52);
			Control[] inputs = new Control[arParams.Length];
			for (int i = 0; i < arParams.Length; i++)
			{
				Label lbl = new Label();
				lbl.Text = arParams[i].ParameterName + ":";
				lbl.Location = new System.Drawing.Point(12, 15 + 28 * i);
				lbl.Size = new System.Drawing.Size(130, 16);
				inputs[i] = ParameterInput(arParams[i].ParameterDatabase);
				inputs[i].Location = new System.Drawing.Point(148, 12 + 28 * i);
				inputs[i].Width = 200;
				dlg.Controls.Add(lbl);
				dlg.Controls.Add(inputs[i]);
			}
			Button btnOk = new Button();
			btnOk.Text = "OK";
			btnOk.DialogResult = DialogResult.OK;
			btnOk.Location = new System.Drawing.Point(192, 28 * arParams.Length + 20);
			Button btnCancel = new Button();
			btnCancel.Text = "Cancel";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(273, 28 * arParams.Length + 20);
			dlg.Controls.Add(btnOk);
			dlg.Controls.Add(btnCancel);
			dlg.AcceptButton = btnOk;
			dlg.CancelButton = btnCancel;
			// Nothing is written into parameters unless OK is pressed, so a cancel leaves the
			// viewer's collection untouched.
			if (dlg.ShowDialog(this) != DialogResult.OK)
				return false;

			for (int i = 0; i < arParams.Length; i++)
				parameters[arParams[i].ParameterName] = ParameterValue(inputs[i]);
			return true;
		}

		private static Control ParameterInput(int nKind)
		{
			// Department and employee kinds get a drop-down of every retrieved object, with the
			// first one preselected. The five date kinds get a short-format date picker, and any
			// other kind gets a free text box.
			switch (nKind)
			{
				case (int)CyvaVik.ReportHelper.ReportParameters.DEPT:
					ComboBox departments = new ComboBox();
					departments.DropDownStyle = ComboBoxStyle.DropDownList;
					departments.DisplayMember = "DeptName";
					departments.Items.AddRange(new WtDepartment().RetrieveArray());
					if (departments.Items.Count > 0)
						departments.SelectedIndex = 0;
					return departments;
				case (int)CyvaVik.ReportHelper.ReportParameters.EMPLOYEE:
					ComboBox employees = new ComboBox();
					employees.DropDownStyle = ComboBoxStyle.DropDownList;
					employees.FormattingEnabled = true;
					// Only the displayed text is formatted, as last name, comma, first name; the
					// item itself stays the WtEmployee that ParameterValue reads.
					employees.Format += (s, e) => e.Value = ((WtEmployee)e.ListItem).EmpLname + ", " + ((WtEmployee)e.ListItem).EmpFname;
					employees.Items.AddRange(new WtEmployee().RetrieveArray());
					if (employees.Items.Count > 0)
						employees.SelectedIndex = 0;
					return employees;
				case (int)CyvaVik.ReportHelper.ReportParameters.FROM:
				case (int)CyvaVik.ReportHelper.ReportParameters.TO:
				case (int)CyvaVik.ReportHelper.ReportParameters.WEEKENDING:
				case (int)CyvaVik.ReportHelper.ReportParameters.WEEKSTART:
				case (int)CyvaVik.ReportHelper.ReportParameters.WEEKEND:
					DateTimePicker date = new DateTimePicker();
					date.Format = DateTimePickerFormat.Short;
					return date;
				default:
					return new TextBox();
			}
		}

		private static object ParameterValue(Control input)
		{
			// A date picker yields its date without time, and a combo yields the selected
			// department's DeptId or employee's EmpKey. Anything else, including a combo with
			// nothing selected, yields its Text.
			if (input is DateTimePicker)
				return ((DateTimePicker)input).Value.Date;
			ComboBox combo = input as ComboBox;
			if (combo != null && combo.SelectedItem is WtDepartment)
				return ((WtDepartment)combo.SelectedItem).DeptId;
			if (combo != null && combo.SelectedItem is WtEmployee)
				return ((WtEmployee)combo.SelectedItem).EmpKey;
			return input.Text;
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			FormEditReports dlg = new FormEditReports();
			dlg.FormLoadingMode = FormEditReports.FormLoadMode.New;
			dlg.ShowDialog();
			// The list reloads whatever the dialog returned, so added reports appear.
			LoadReports();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			WtReports report = SelectedReport();
			if (report == null)
				return;
			FormEditReports dlg = new FormEditReports();
			dlg.FormLoadingMode = FormEditReports.FormLoadMode.Edit;
			dlg.Report = report;
			dlg.ShowDialog();
			LoadReports();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (lbReports.SelectedIndex < 0)
				return;
			// The id comes from the same index as the displayed name, which holds because
			// LoadReports fills both lists together.
			if (MessageBox.Show("Delete the report " + lbReports.SelectedItem + "?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				ReportRules.DeleteReport(m_ReportIds[lbReports.SelectedIndex]);
				LoadReports();
			}
		}

		/// <summary>
		/// Double-clicking a list item runs the same handler as View.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbReports = new System.Windows.Forms.ListBox();
			this.btnView = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lbReports.Location = new System.Drawing.Point(12, 12);
			this.lbReports.Size = new System.Drawing.Size(300, 264);
			this.lbReports.DoubleClick += new System.EventHandler(this.btnView_Click);
			this.btnView.Location = new System.Drawing.Point(324, 12);
			this.btnView.Size = new System.Drawing.Size(75, 23);
			this.btnView.Text = "View";
			this.btnView.Click += new System.EventHandler(this.btnView_Click);
			this.btnNew.Location = new System.Drawing.Point(324, 41);
			this.btnNew.Size = new System.Drawing.Size(75, 23);
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnEdit.Location = new System.Drawing.Point(324, 70);
			this.btnEdit.Size = new System.Drawing.Size(75, 23);
			this.btnEdit.Text = "Edit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			this.btnDelete.Location = new System.Drawing.Point(324, 99);
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(324, 253);
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(411, 288);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lbReports, this.btnView, this.btnNew, this.btnEdit, this.btnDelete, this.btnClose });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Reports";
			this.Load += new System.EventHandler(this.FormViewReports_Load);
			this.ResumeLayout(false);
		}
	}
}
