/*
 * Loads the schedules of one type into a list view, with editing fields under it and, for report
 * schedules, a panel to the right. The caller sets AutomaticScheduleType (and ClockId,
 * ClockDescription for downloads and syncs) before the form loads. Load shapes the controls for
 * the type and fills the report, e-mail and printer lists, then LoadSchedules and NewSchedule run.
 * Picking a row copies that schedule into the fields and makes it m_Current. Save writes
 * m_Current, or a new schedule when it is null, through AutomaticRules, then reloads the list and
 * clears the fields again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility.Email;

namespace ClockSetup
{
	/// <summary>
	/// Lists and edits the schedules (rows of schedules) of one type that the Time Server runs:
	/// clock downloads or clock time syncs (type 1 or 2, of the clock ClockId: one clock, or the Time Server's
	/// "&lt;All Clocks&gt;" row for every clock), backups (type 3, file name in file_name; empty gives the
	/// default name) or scheduled reports (type 6, the report's report_id in clock_id). A schedule runs at its time once, daily,
	/// monthly, weekly or every pay period (frequency 0 to 4) while it is active.
	/// A report schedule also keeps what the Time Server's run reads (ReportHelper.GetReportScheduleParameters):
	/// its report_schedule_parameters rows (export type, e-mail or print, printer and copies, the trigger, and a
	/// value or a dynamic date for each of the report's parameters) and, for e-mail, its type 6
	/// schedules_email_settings row with the recipients and return address in schedules_alerts_address_book.
	/// </summary>
	public class FormAutomatic : System.Windows.Forms.Form
	{
		/// <summary>The schedule types this form edits; the value is schedules.type.</summary>
		public enum AutomaticScheduleTypes
		{
			Download = 1,
			Sync = 2,
			Backup = 3,
			ReportSchedule = 6
		}

		/// <summary>
		/// Read on Load, Save and each reload, so it must be set before the form is shown; it
		/// defaults to Backup.
		/// </summary>
		public AutomaticScheduleTypes AutomaticScheduleType = AutomaticScheduleTypes.Backup;
		/// <summary>The clock (clock_id) whose download or time sync schedules are edited, and its name.</summary>
		public int ClockId = 0;
		public string ClockDescription = "";

		/// <summary>
		/// Kept in the same order as the rows of lvSchedules, so a selected row index is the index
		/// of its schedule; LoadSchedules rebuilds both together.
		/// </summary>
		private List<WtSchedules> m_Schedules = new List<WtSchedules>();
		/// <summary>
		/// Item i of cbReport is m_Reports[i]; the code relies on this to turn a combo index into a
		/// report_id.
		/// </summary>
		private List<WtReports> m_Reports = new List<WtReports>();
		/// <summary>
		/// Each employee is added here and to clbMailTo and cbMailFrom in one step, so index i
		/// means the same employee in all three.
		/// </summary>
		private List<WtEmployee> m_MailEmployees = new List<WtEmployee>();
		/// <summary>
		/// Null while a new schedule is being entered; Save then builds a schedule with ScheduleId
		/// 0, which AutomaticRules inserts.
		/// </summary>
		private WtSchedules m_Current = null;

		private System.Windows.Forms.ListView lvSchedules;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox tbDescription;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.DateTimePicker dtTime;
		private System.Windows.Forms.Label lblFrequency;
		private System.Windows.Forms.ComboBox cbFrequency;
		private System.Windows.Forms.Label lblTarget;
		private System.Windows.Forms.TextBox tbFileName;
		private System.Windows.Forms.ComboBox cbReport;
		private System.Windows.Forms.CheckBox ckActive;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Panel pnlReport;
		private System.Windows.Forms.Label lblExportType;
		private System.Windows.Forms.ComboBox cbExportType;
		private System.Windows.Forms.CheckBox ckEmail;
		private System.Windows.Forms.CheckedListBox clbMailTo;
		private System.Windows.Forms.Label lblMailFrom;
		private System.Windows.Forms.ComboBox cbMailFrom;
		private System.Windows.Forms.CheckBox ckPrint;
		private System.Windows.Forms.ComboBox cbPrinter;
		private System.Windows.Forms.Label lblCopies;
		private System.Windows.Forms.NumericUpDown nudCopies;
		private System.Windows.Forms.Label lblTrigger;
		private System.Windows.Forms.TextBox tbTrigger;
		private System.Windows.Forms.DataGridView dgParameters;

		public FormAutomatic()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The report, employee and printer lists are filled before LoadSchedules and NewSchedule,
		/// which read m_Reports and index m_MailEmployees.
		/// </summary>
		private void FormAutomatic_Load(object sender, System.EventArgs e)
		{
			bool bBackup = AutomaticScheduleType == AutomaticScheduleTypes.Backup;
			bool bReport = AutomaticScheduleType == AutomaticScheduleTypes.ReportSchedule;
			Text = bBackup ? "Backup Schedules" : bReport ? "Report Schedules" :
				(AutomaticScheduleType == AutomaticScheduleTypes.Download ? "Download Schedules: " : "Time Sync Schedules: ") + ClockDescription;
			lblTarget.Text = bBackup ? "Backup file:" : bReport ? "Report:" : "";
			tbFileName.Visible = bBackup;
			cbReport.Visible = bReport;
			pnlReport.Visible = bReport;
			if (bReport)
			{
				// Widens the client area to show the panel: 544 + 380 + 12 = 936 pixels.
				ClientSize = new System.Drawing.Size(pnlReport.Right + 12, ClientSize.Height);
				m_Reports = new WtReports().RetrieveArray();
				foreach (WtReports report in m_Reports)
					cbReport.Items.Add(report.ReportName);
				// the recipients and return addresses FormAlertSetup offers: active employees with an e-mail address
				foreach (WtEmployee emp in new WtEmployee().RetrieveArray())
				{
					if (!String.IsNullOrEmpty(emp.Email) && emp.Status == "A" && emp.RecordStatus == (int)RecordStatus.Active)
					{
						m_MailEmployees.Add(emp);
						clbMailTo.Items.Add(emp.EmpLname + ", " + emp.EmpFname);
						cbMailFrom.Items.Add(emp.EmpLname + ", " + emp.EmpFname);
					}
				}
				foreach (string sPrinter in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
					cbPrinter.Items.Add(sPrinter);
			}
			LoadSchedules();
			NewSchedule();
		}

		/// <summary>
		/// Every schedule of the type is shown for backups and reports; downloads and syncs are
		/// also filtered to the form's clock.
		/// </summary>
		private void LoadSchedules()
		{
			WtSchedules sched = new WtSchedules();
			sched.AddKeyField("type");
			sched.Type = (int)AutomaticScheduleType;
			if (AutomaticScheduleType == AutomaticScheduleTypes.Download || AutomaticScheduleType == AutomaticScheduleTypes.Sync)
			{
				sched.AddKeyField("clock_id");
				sched.ClockId = ClockId;
			}
			m_Schedules = sched.RetrieveArray();

			lvSchedules.Items.Clear();
			foreach (WtSchedules schedule in m_Schedules)
			{
				ListViewItem item = new ListViewItem(schedule.Description);
				item.SubItems.Add(schedule.ScheduleTime.ToString("g"));
				// The stored frequency is clamped to 0..4 so a bad value cannot index past the
				// items: 7 shows "Pay period", -1 shows "Once".
				item.SubItems.Add(cbFrequency.Items[Math.Max(0, Math.Min(schedule.Frequency, cbFrequency.Items.Count - 1))].ToString());
				item.SubItems.Add(schedule.Active != 0 ? "Yes" : "No");
				// Report schedules hold the report_id in clock_id, so the last column shows its
				// report name (empty when no loaded report has that id).
				item.SubItems.Add(AutomaticScheduleType == AutomaticScheduleTypes.ReportSchedule ? ReportName(schedule.ClockId) : schedule.FileName);
				lvSchedules.Items.Add(item);
			}
		}

		private string ReportName(int nReportId)
		{
			foreach (WtReports report in m_Reports)
				if (report.ReportId == nReportId)
					return report.ReportName;
			return "";
		}

		/// <summary>
		/// Clears m_Current so the next Save inserts, and resets every field to its default.
		/// </summary>
		private void NewSchedule()
		{
			m_Current = null;
			// Start time is the next whole minute with seconds dropped: at 10:15:42, 10:16:42
			// minus 42 seconds gives 10:16:00.
			DateTime dtNext = DateTime.Now.AddMinutes(1);
			tbDescription.Text = "";
			dtTime.Value = dtNext.AddSeconds(-dtNext.Second);
			// Index 1 is Daily.
			cbFrequency.SelectedIndex = 1;
			tbFileName.Text = "";
			cbReport.SelectedIndex = cbReport.Items.Count > 0 ? 0 : -1;
			ckActive.Checked = true;
			btnDelete.Enabled = false;
			// With m_Current null this reads the settings for schedule id 0.
			LoadReportSettings(false);
		}

		/// <summary>
		/// Shows the report settings of the current schedule (a new schedule: none) for the selected report: one
		/// parameter row per report_parameters row of the report, with the schedule's value, or its dynamic date
		/// and the days added to it; with bParametersOnly (another report picked) only the parameter rows.
		/// </summary>
		private void LoadReportSettings(bool bParametersOnly)
		{
			if (AutomaticScheduleType != AutomaticScheduleTypes.ReportSchedule)
				return;
			// Id 0 stands for a new schedule and report id 0 for no selected report.
			int nScheduleId = m_Current == null ? 0 : m_Current.ScheduleId;
			int nReportId = cbReport.SelectedIndex < 0 ? 0 : m_Reports[cbReport.SelectedIndex].ReportId;
			List<WtReportScheduleParameters> dynamicParams = new List<WtReportScheduleParameters>();
			// Saved values come back in settings.ReportParams, and rows with a dynamic date are
			// added to dynamicParams.
			ScheduledReport settings = ReportHelper.GetReportScheduleParameters(nScheduleId, nReportId, ref dynamicParams);

			dgParameters.Rows.Clear();
			WtReportParameters find = new WtReportParameters();
			find.AddKeyField("report_id");
			find.ReportId = nReportId;
			foreach (WtReportParameters param in find.RetrieveArray())
			{
				string sValue = settings.ReportParams.ContainsKey(param.ParameterName) ? settings.ReportParams[param.ParameterName].ToString() : "";
				string sDynamic = Pelmevia.ReportEngine.ReportParameters.None.ToString();
				WtReportScheduleParameters dynamicParam = dynamicParams.Find(d => d.ReportParamName == param.ParameterName);
				// A dynamic row overrides the stored value: its value (the days added) and its
				// dynamic date name are shown instead.
				if (dynamicParam != null)
				{
					sValue = dynamicParam.ReportParamValue;
					sDynamic = ((Pelmevia.ReportEngine.ReportParameters)dynamicParam.ReportParamDynamicValue).ToString();
				}
				// The cell positions (name, value, dynamic name) are the ones
				// ReportScheduleParameters reads back.
				dgParameters.Rows.Add(param.ParameterName, sValue, sDynamic);
			}
			if (bParametersOnly)
				return;

			cbExportType.Text = settings.ExportType;
			ckEmail.Checked = settings.EmailReport;
			ckPrint.Checked = settings.PrintReport;
			cbPrinter.Text = settings.PrinterName;
			nudCopies.Value = settings.PrintCopies;
			// The always trigger is shown as an empty box.
			tbTrigger.Text = settings.Trigger == ReportHelper.TRIGGER_ALWAYS ? "" : settings.Trigger;

			WtSchedulesAlertsAddressBook addresses = new WtSchedulesAlertsAddressBook();
			addresses.AddKeyField("schedule_type");
			addresses.AddKeyField("schedule_code");
			addresses.ScheduleType = (int)AutomaticScheduleTypes.ReportSchedule;
			addresses.ScheduleCode = nScheduleId;
			// A new schedule reads no address rows, so no recipient is checked and no return
			// address is picked.
			WtSchedulesAlertsAddressBook[] arAddresses = nScheduleId == 0 ? new WtSchedulesAlertsAddressBook[0] : (WtSchedulesAlertsAddressBook[])addresses.RetrieveArray();
			// Reset first so the previous schedule's return address does not stay when this one
			// has none.
			cbMailFrom.SelectedIndex = -1;
			for (int i = 0; i < m_MailEmployees.Count; i++)
			{
				// Address rows of employees not in m_MailEmployees are not shown; when several
				// FROM rows match, the last employee in the list wins.
				clbMailTo.SetItemChecked(i, Array.Exists(arAddresses, a => a.EmpKey == m_MailEmployees[i].EmpKey && a.AddressType == (int)WEmailAddress.AddressType.TO));
				if (Array.Exists(arAddresses, a => a.EmpKey == m_MailEmployees[i].EmpKey && a.AddressType == (int)WEmailAddress.AddressType.FROM))
					cbMailFrom.SelectedIndex = i;
			}
		}

		private void cbReport_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Only the grid is rebuilt for the other report, so the export, e-mail and print
			// settings already entered stay.
			LoadReportSettings(true);
		}

		private void lvSchedules_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvSchedules.SelectedIndices.Count == 0)
				return;
			// The selected row index maps directly to m_Schedules because both keep the same
			// order.
			m_Current = m_Schedules[lvSchedules.SelectedIndices[0]];
			tbDescription.Text = m_Current.Description;
			// A time before the picker's MinDate (for example DateTime.MinValue) would throw on
			// assignment, so the shown time is kept.
			if (m_Current.ScheduleTime >= dtTime.MinDate)
				dtTime.Value = m_Current.ScheduleTime;
			cbFrequency.SelectedIndex = Math.Max(0, Math.Min(m_Current.Frequency, cbFrequency.Items.Count - 1));
			tbFileName.Text = m_Current.FileName;
			// Gives -1, an empty combo, when the report is gone, so Save refuses it; for other
			// types the combo is hidden and unused.
			cbReport.SelectedIndex = m_Reports.FindIndex(r => r.ReportId == m_Current.ClockId);
			ckActive.Checked = m_Current.Active != 0;
			btnDelete.Enabled = true;
			LoadReportSettings(false);
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
			// Clearing the selection raises SelectedIndexChanged, which returns early with no
			// selection.
			lvSchedules.SelectedItems.Clear();
			NewSchedule();
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (AutomaticScheduleType == AutomaticScheduleTypes.ReportSchedule && cbReport.SelectedIndex < 0)
			{
				MessageBox.Show("Select the report to run.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// E-mail needs at least one recipient and a return address, since ReportEmailAddresses
			// indexes cbMailFrom.SelectedIndex.
			if (AutomaticScheduleType == AutomaticScheduleTypes.ReportSchedule && ckEmail.Checked &&
				(clbMailTo.CheckedIndices.Count == 0 || cbMailFrom.SelectedIndex < 0))
			{
				MessageBox.Show("Select the recipients and the return address of the e-mail.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			WtSchedules schedule = m_Current;
			if (schedule == null)
			{
				// Only a new schedule starts with no last run and zero tries and errors; an edited
				// one keeps its run history.
				schedule = new WtSchedules();
				schedule.Type = (int)AutomaticScheduleType;
				schedule.LastRun = DateTime.MinValue;
				schedule.Trys = 0;
				schedule.Error = 0;
			}
			schedule.Description = tbDescription.Text;
			// Seconds are dropped so the schedule runs on a whole minute.
			schedule.ScheduleTime = dtTime.Value.AddSeconds(-dtTime.Value.Second);
			// The combo order matches the stored frequency values 0 to 4.
			schedule.Frequency = cbFrequency.SelectedIndex;
			schedule.Active = ckActive.Checked ? 1 : 0;
			if (AutomaticScheduleType != AutomaticScheduleTypes.ReportSchedule)
			{
				schedule.FileName = tbFileName.Text;
				// Backups also store the form's ClockId, 0 unless the caller set it.
				schedule.ClockId = ClockId;
			}
			else
			{
				// The report_id goes into clock_id; the file name is left as it was.
				schedule.ClockId = m_Reports[cbReport.SelectedIndex].ReportId;
			}

			bool bSaved;
			if (AutomaticScheduleType != AutomaticScheduleTypes.ReportSchedule)
				bSaved = AutomaticRules.Update(schedule);
			else
				bSaved = AutomaticRules.UpdateReportSchedule(schedule, ReportScheduleParameters(), ReportEmailAddresses());
			if (!bSaved)
			{
				MessageBox.Show("The schedule could not be saved. Check the log file for details.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Reloading shows the saved values, including a new schedule's id, and the form
			// returns to a blank new schedule.
			LoadSchedules();
			NewSchedule();
		}

		/// <summary>
		/// The report_schedule_parameters rows of the form's report settings, as GetReportScheduleParameters reads
		/// them: the named settings, then each report parameter with its value, or with its dynamic date and the
		/// days added to it as the value.
		/// </summary>
		private List<WtReportScheduleParameters> ReportScheduleParameters()
		{
			List<WtReportScheduleParameters> rows = new List<WtReportScheduleParameters>();
			rows.Add(ReportScheduleParameter("ExportType", cbExportType.Text.Trim(), 0));
			rows.Add(ReportScheduleParameter("EmailReport", ckEmail.Checked.ToString(), 0));
			rows.Add(ReportScheduleParameter("PrintReport", ckPrint.Checked.ToString(), 0));
			rows.Add(ReportScheduleParameter("PrinterName", cbPrinter.Text, 0));
			// The copies count is written with no decimals: 3 gives "3".
			rows.Add(ReportScheduleParameter("PrintCopies", nudCopies.Value.ToString("0"), 0));
			rows.Add(ReportScheduleParameter("Trigger", tbTrigger.Text, 0));
			foreach (DataGridViewRow row in dgParameters.Rows)
			{
				// The grid holds enum names (LoadReportSettings writes ToString and the combo
				// offers GetNames), so they are parsed back to the value.
				Pelmevia.ReportEngine.ReportParameters dynamic = (Pelmevia.ReportEngine.ReportParameters)Enum.Parse(
					typeof(Pelmevia.ReportEngine.ReportParameters), Convert.ToString(row.Cells[2].Value));
				rows.Add(ReportScheduleParameter(Convert.ToString(row.Cells[0].Value), Convert.ToString(row.Cells[1].Value), (int)dynamic));
			}
			return rows;
		}

		private static WtReportScheduleParameters ReportScheduleParameter(string sName, string sValue, int nDynamic)
		{
			WtReportScheduleParameters row = new WtReportScheduleParameters();
			row.ReportParamName = sName;
			row.ReportParamValue = sValue;
			row.ReportParamDynamicValue = nDynamic;
			// Every row is written with sort id 0.
			row.ReportSortId = 0;
			return row;
		}

		/// <summary>
		/// The address book rows of the e-mail (none when the report is not e-mailed): a TO row per recipient and
		/// the FROM row of the return address.
		/// </summary>
		private List<WtSchedulesAlertsAddressBook> ReportEmailAddresses()
		{
			List<WtSchedulesAlertsAddressBook> rows = new List<WtSchedulesAlertsAddressBook>();
			// An empty list makes UpdateReportSchedule delete the e-mail settings and addresses
			// and insert none.
			if (!ckEmail.Checked)
				return rows;
			foreach (int i in clbMailTo.CheckedIndices)
				rows.Add(EmailAddress(m_MailEmployees[i].EmpKey, WEmailAddress.AddressType.TO));
			// Exactly one FROM row, the selected return address.
			rows.Add(EmailAddress(m_MailEmployees[cbMailFrom.SelectedIndex].EmpKey, WEmailAddress.AddressType.FROM));
			return rows;
		}

		private static WtSchedulesAlertsAddressBook EmailAddress(int nEmpKey, WEmailAddress.AddressType type)
		{
			WtSchedulesAlertsAddressBook row = new WtSchedulesAlertsAddressBook();
			row.EmpKey = nEmpKey;
			row.AddressType = (int)type;
			// Schedule type and code are left for UpdateReportSchedule to set.
			row.RecordStatus = (int)RecordStatus.Active;
			return row;
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (m_Current == null)
				return;
			if (MessageBox.Show("Delete the selected schedule?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// Deletes the row by its schedule_id.
			m_Current.AddKeyField("schedule_id");
			m_Current.Delete();
			LoadSchedules();
			NewSchedule();
		}

		/// <summary>
		/// tbFileName and cbReport share one spot and Load shows at most one; pnlReport sits at x
		/// 544, just past the 544-pixel-wide client area, until Load widens the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvSchedules = new System.Windows.Forms.ListView();
			this.lblDescription = new System.Windows.Forms.Label();
			this.tbDescription = new System.Windows.Forms.TextBox();
			this.lblTime = new System.Windows.Forms.Label();
			this.dtTime = new System.Windows.Forms.DateTimePicker();
			this.lblFrequency = new System.Windows.Forms.Label();
			this.cbFrequency = new System.Windows.Forms.ComboBox();
			this.lblTarget = new System.Windows.Forms.Label();
			this.tbFileName = new System.Windows.Forms.TextBox();
			this.cbReport = new System.Windows.Forms.ComboBox();
			this.ckActive = new System.Windows.Forms.CheckBox();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.pnlReport = new System.Windows.Forms.Panel();
			this.lblExportType = new System.Windows.Forms.Label();
			this.cbExportType = new System.Windows.Forms.ComboBox();
			this.ckEmail = new System.Windows.Forms.CheckBox();
			this.clbMailTo = new System.Windows.Forms.CheckedListBox();
			this.lblMailFrom = new System.Windows.Forms.Label();
			this.cbMailFrom = new System.Windows.Forms.ComboBox();
			this.ckPrint = new System.Windows.Forms.CheckBox();
			this.cbPrinter = new System.Windows.Forms.ComboBox();
			this.lblCopies = new System.Windows.Forms.Label();
			this.nudCopies = new System.Windows.Forms.NumericUpDown();
			this.lblTrigger = new System.Windows.Forms.Label();
			this.tbTrigger = new System.Windows.Forms.TextBox();
			this.dgParameters = new System.Windows.Forms.DataGridView();
			this.SuspendLayout();
			this.lvSchedules.Columns.Add("Description", 140);
			this.lvSchedules.Columns.Add("Time", 120);
			this.lvSchedules.Columns.Add("Frequency", 80);
			this.lvSchedules.Columns.Add("Active", 50);
			this.lvSchedules.Columns.Add("File / Report", 120);
			this.lvSchedules.FullRowSelect = true;
			this.lvSchedules.HideSelection = false;
			this.lvSchedules.MultiSelect = false;
			this.lvSchedules.View = System.Windows.Forms.View.Details;
			this.lvSchedules.Location = new System.Drawing.Point(12, 12);
			this.lvSchedules.Size = new System.Drawing.Size(520, 150);
			this.lvSchedules.SelectedIndexChanged += new System.EventHandler(this.lvSchedules_SelectedIndexChanged);
			this.lblDescription.Location = new System.Drawing.Point(12, 175);
			this.lblDescription.Size = new System.Drawing.Size(100, 16);
			this.lblDescription.Text = "Description:";
			this.tbDescription.Location = new System.Drawing.Point(118, 172);
			this.tbDescription.Size = new System.Drawing.Size(250, 20);
			this.lblTime.Location = new System.Drawing.Point(12, 203);
			this.lblTime.Size = new System.Drawing.Size(100, 16);
			this.lblTime.Text = "Start time:";
			this.dtTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtTime.CustomFormat = "yyyy/MM/dd HH:mm";
			this.dtTime.Location = new System.Drawing.Point(118, 200);
			this.dtTime.Size = new System.Drawing.Size(150, 20);
			this.lblFrequency.Location = new System.Drawing.Point(12, 231);
			this.lblFrequency.Size = new System.Drawing.Size(100, 16);
			this.lblFrequency.Text = "Frequency:";
			this.cbFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFrequency.Items.AddRange(new object[] { "Once", "Daily", "Monthly", "Weekly", "Pay period" });
			this.cbFrequency.Location = new System.Drawing.Point(118, 228);
			this.cbFrequency.Size = new System.Drawing.Size(150, 21);
			this.lblTarget.Location = new System.Drawing.Point(12, 259);
			this.lblTarget.Size = new System.Drawing.Size(100, 16);
			this.tbFileName.Location = new System.Drawing.Point(118, 256);
			this.tbFileName.Size = new System.Drawing.Size(250, 20);
			this.cbReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbReport.Location = new System.Drawing.Point(118, 256);
			this.cbReport.Size = new System.Drawing.Size(250, 21);
			this.cbReport.SelectedIndexChanged += new System.EventHandler(this.cbReport_SelectedIndexChanged);
			this.lblExportType.Location = new System.Drawing.Point(0, 3);
			this.lblExportType.Size = new System.Drawing.Size(90, 16);
			this.lblExportType.Text = "Export type:";
			this.cbExportType.Items.AddRange(new object[] { "pdf", "xls", "doc", "rtf", "csv", "txt" });
			this.cbExportType.Location = new System.Drawing.Point(96, 0);
			this.cbExportType.Size = new System.Drawing.Size(100, 21);
			this.ckEmail.Location = new System.Drawing.Point(0, 27);
			this.ckEmail.Size = new System.Drawing.Size(300, 20);
			this.ckEmail.Text = "E-mail the report to:";
			this.clbMailTo.CheckOnClick = true;
			this.clbMailTo.Location = new System.Drawing.Point(0, 50);
			this.clbMailTo.Size = new System.Drawing.Size(380, 64);
			this.lblMailFrom.Location = new System.Drawing.Point(0, 123);
			this.lblMailFrom.Size = new System.Drawing.Size(90, 16);
			this.lblMailFrom.Text = "Return address:";
			this.cbMailFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMailFrom.Location = new System.Drawing.Point(96, 120);
			this.cbMailFrom.Size = new System.Drawing.Size(284, 21);
			this.ckPrint.Location = new System.Drawing.Point(0, 149);
			this.ckPrint.Size = new System.Drawing.Size(90, 20);
			this.ckPrint.Text = "Print on:";
			this.cbPrinter.Location = new System.Drawing.Point(96, 148);
			this.cbPrinter.Size = new System.Drawing.Size(180, 21);
			this.lblCopies.Location = new System.Drawing.Point(284, 151);
			this.lblCopies.Size = new System.Drawing.Size(46, 16);
			this.lblCopies.Text = "Copies:";
			this.nudCopies.Location = new System.Drawing.Point(332, 148);
			this.nudCopies.Size = new System.Drawing.Size(48, 20);
			this.nudCopies.Minimum = 1;
			this.nudCopies.Maximum = 99;
			this.lblTrigger.Location = new System.Drawing.Point(0, 179);
			this.lblTrigger.Size = new System.Drawing.Size(96, 16);
			this.lblTrigger.Text = "Run if (SQL):";
			this.tbTrigger.Location = new System.Drawing.Point(96, 176);
			this.tbTrigger.Size = new System.Drawing.Size(284, 20);
			this.dgParameters.AllowUserToAddRows = false;
			this.dgParameters.AllowUserToDeleteRows = false;
			this.dgParameters.RowHeadersVisible = false;
			this.dgParameters.Location = new System.Drawing.Point(0, 204);
			this.dgParameters.Size = new System.Drawing.Size(380, 159);
			this.dgParameters.Columns.Add("Parameter", "Parameter");
			this.dgParameters.Columns.Add("Value", "Value / days added");
			System.Windows.Forms.DataGridViewComboBoxColumn dynamicColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			dynamicColumn.HeaderText = "Dynamic date";
			dynamicColumn.Items.AddRange(Enum.GetNames(typeof(Pelmevia.ReportEngine.ReportParameters)));
			this.dgParameters.Columns.Add(dynamicColumn);
			this.dgParameters.Columns[0].ReadOnly = true;
			this.dgParameters.Columns[0].Width = 100;
			this.dgParameters.Columns[1].Width = 100;
			this.dgParameters.Columns[2].Width = 160;
			this.pnlReport.Location = new System.Drawing.Point(544, 12);
			this.pnlReport.Size = new System.Drawing.Size(380, 363);
			this.pnlReport.Visible = false;
			this.pnlReport.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblExportType, this.cbExportType, this.ckEmail, this.clbMailTo,
				this.lblMailFrom, this.cbMailFrom, this.ckPrint, this.cbPrinter, this.lblCopies, this.nudCopies, this.lblTrigger, this.tbTrigger, this.dgParameters });
			this.ckActive.Location = new System.Drawing.Point(118, 284);
			this.ckActive.Size = new System.Drawing.Size(150, 20);
			this.ckActive.Text = "Active";
			this.btnNew.Location = new System.Drawing.Point(295, 318);
			this.btnNew.Size = new System.Drawing.Size(75, 23);
			this.btnNew.Text = "New";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			this.btnSave.Location = new System.Drawing.Point(376, 318);
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnDelete.Location = new System.Drawing.Point(457, 318);
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(457, 352);
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(544, 387);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lvSchedules, this.lblDescription, this.tbDescription, this.lblTime, this.dtTime,
				this.lblFrequency, this.cbFrequency, this.lblTarget, this.tbFileName, this.cbReport, this.ckActive, this.btnNew, this.btnSave, this.btnDelete, this.btnClose, this.pnlReport });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Schedules";
			this.Load += new System.EventHandler(this.FormAutomatic_Load);
			this.ResumeLayout(false);
		}
	}
}
