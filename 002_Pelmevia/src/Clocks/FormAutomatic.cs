using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Pelmevia.Generated;

namespace ClockSetup
{
	/// <summary>
	/// Lists and edits the schedules (rows of schedules) of one type that the Time Server runs:
	/// backups (type 3, file name in file_name; empty gives the default name) or scheduled reports
	/// (type 6, the report's report_id in clock_id). A schedule runs at its time once, daily,
	/// monthly, weekly or every pay period (frequency 0 to 4) while it is active.
	/// </summary>
	public class FormAutomatic : System.Windows.Forms.Form
	{
		/// <summary>The schedule types this form edits; the value is schedules.type.</summary>
		public enum AutomaticScheduleTypes
		{
			Backup = 3,
			ReportSchedule = 6
		}

		public AutomaticScheduleTypes AutomaticScheduleType = AutomaticScheduleTypes.Backup;

		private List<WtSchedules> m_Schedules = new List<WtSchedules>();
		private List<WtReports> m_Reports = new List<WtReports>();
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

		public FormAutomatic()
		{
			InitializeComponent();
		}

		private void FormAutomatic_Load(object sender, System.EventArgs e)
		{
			bool bBackup = AutomaticScheduleType == AutomaticScheduleTypes.Backup;
			Text = bBackup ? "Backup Schedules" : "Report Schedules";
			lblTarget.Text = bBackup ? "Backup file:" : "Report:";
			tbFileName.Visible = bBackup;
			cbReport.Visible = !bBackup;
			if (!bBackup)
			{
				m_Reports = new WtReports().RetrieveArray();
				foreach (WtReports report in m_Reports)
					cbReport.Items.Add(report.ReportName);
			}
			LoadSchedules();
			NewSchedule();
		}

		private void LoadSchedules()
		{
			WtSchedules sched = new WtSchedules();
			sched.AddKeyField("type");
			sched.Type = (int)AutomaticScheduleType;
			m_Schedules = sched.RetrieveArray();

			lvSchedules.Items.Clear();
			foreach (WtSchedules schedule in m_Schedules)
			{
				ListViewItem item = new ListViewItem(schedule.Description);
				item.SubItems.Add(schedule.ScheduleTime.ToString("g"));
				item.SubItems.Add(cbFrequency.Items[Math.Max(0, Math.Min(schedule.Frequency, cbFrequency.Items.Count - 1))].ToString());
				item.SubItems.Add(schedule.Active != 0 ? "Yes" : "No");
				item.SubItems.Add(AutomaticScheduleType == AutomaticScheduleTypes.Backup ? schedule.FileName : ReportName(schedule.ClockId));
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

		private void NewSchedule()
		{
			m_Current = null;
			DateTime dtNext = DateTime.Now.AddMinutes(1);
			tbDescription.Text = "";
			dtTime.Value = dtNext.AddSeconds(-dtNext.Second);
			cbFrequency.SelectedIndex = 1;
			tbFileName.Text = "";
			cbReport.SelectedIndex = cbReport.Items.Count > 0 ? 0 : -1;
			ckActive.Checked = true;
			btnDelete.Enabled = false;
		}

		private void lvSchedules_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lvSchedules.SelectedIndices.Count == 0)
				return;
			m_Current = m_Schedules[lvSchedules.SelectedIndices[0]];
			tbDescription.Text = m_Current.Description;
			if (m_Current.ScheduleTime >= dtTime.MinDate)
				dtTime.Value = m_Current.ScheduleTime;
			cbFrequency.SelectedIndex = Math.Max(0, Math.Min(m_Current.Frequency, cbFrequency.Items.Count - 1));
			tbFileName.Text = m_Current.FileName;
			cbReport.SelectedIndex = m_Reports.FindIndex(r => r.ReportId == m_Current.ClockId);
			ckActive.Checked = m_Current.Active != 0;
			btnDelete.Enabled = true;
		}

		private void btnNew_Click(object sender, System.EventArgs e)
		{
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

			WtSchedules schedule = m_Current;
			if (schedule == null)
			{
				schedule = new WtSchedules();
				schedule.Type = (int)AutomaticScheduleType;
				schedule.LastRun = DateTime.MinValue;
				schedule.Trys = 0;
				schedule.Error = 0;
			}
			schedule.Description = tbDescription.Text;
			schedule.ScheduleTime = dtTime.Value.AddSeconds(-dtTime.Value.Second);
			schedule.Frequency = cbFrequency.SelectedIndex;
			schedule.Active = ckActive.Checked ? 1 : 0;
			if (AutomaticScheduleType == AutomaticScheduleTypes.Backup)
			{
				schedule.FileName = tbFileName.Text;
				schedule.ClockId = 0;
			}
			else
			{
				schedule.ClockId = m_Reports[cbReport.SelectedIndex].ReportId;
			}

			if (!AutomaticRules.Update(schedule))
			{
				MessageBox.Show("The schedule could not be saved. Check the log file for details.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			LoadSchedules();
			NewSchedule();
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if (m_Current == null)
				return;
			if (MessageBox.Show("Delete the selected schedule?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			m_Current.AddKeyField("schedule_id");
			m_Current.Delete();
			LoadSchedules();
			NewSchedule();
		}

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
				this.lblFrequency, this.cbFrequency, this.lblTarget, this.tbFileName, this.cbReport, this.ckActive, this.btnNew, this.btnSave, this.btnDelete, this.btnClose });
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
