/*
 * Lets a user choose which email alerts and scheduled email reports are enabled. For each one it
 * also sets who receives it, the return address and, for reports, a Daily or Once schedule, then
 * saves this to the schedule email settings, schedules and alert address book tables. On load,
 * each event row's check state is read from the database, the employee address pools are built by
 * security level, and row 0 is selected. A selection change to a different row reloads that row's
 * recipient checkboxes, schedule, picked addresses and enabled controls. Control handlers mark the
 * form dirty, which enables Save and Cancel, and leaving a row or closing while dirty asks to save
 * first. m_nCurrentSelectedIndex names the row being edited and is what OnSave and OnCancel act
 * on; a save writes every row for one alert inside one SQL transaction and rolls back on an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;

using Pelmevia.Generated;
using Pelmevia.DataAccess;
using Pelmevia.Resources;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;


namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Application form for email notification setup.
	/// </summary>
	public class FormAlertSetup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Positions match the rows of checkedListBoxEvents in the order the designer adds them, so
		/// a row index cast to this enum names the alert; reordering either the enum or the
		/// designer list breaks the mapping in GetScheduleTypeAndCodeFromUI.
		/// </summary>
		public enum AlertItemsEnum
		{
			EmailOnBackupFail = 0,
			EmailOnClockDownloadFails,
			EmailOnClockTimeSyncFails,
			ScheduleEmailReportIncompleteTimecards,
			ScheduleEmailReportTardyEmployees,
			ScheduleEmailReportAnniversaries,
			ScheduleEmailReportForBirthdays,
			ScheduleEmailReportReviews
		}

		// save this way
		enum ScheduleTypes
		{
			/// <summary>
			/// Implicit values are None 0, Download 1, Sync 2, Backup 3, EmailAlert 4 and
			/// EmailNotification 5; these integers are written as schedule_type and as the
			/// schedules type column, so inserting a member in the middle would renumber stored
			/// data.
			/// </summary>
			None = 0,
			Download,
			Sync,
			Backup,
			EmailAlert,
			EmailNotification,
		}

		enum ScheduleTimes
		{
			/// <summary>
			/// Stored as the schedules frequency with Once 0, Daily 1 and Monthly 2; this form
			/// writes only Once or Daily and maps back only those two.
			/// </summary>
			Once = 0,	// run the schedule only one time
			Daily,		// run the schedule every day
			Monthly		// run the schedule every month
		}

		public enum EmailNotificationCodes
		{
			/// <summary>
			/// Codes 1001 to 1005 are stored as schedule_code in the email settings and address
			/// book tables and as clock_id in the schedules table; no row maps to the base value
			/// 1000 itself.
			/// </summary>
			UserEmailNotificationCodeBase = 1000,
			OddPunchersPerDay = 1001,	// employees that have incomplete punches
			TardyEmployees = 1002,		// employees that are tardy
			Birthdays = 1003,			// birthday for everbody
			Anniversaries = 1004,		// anniversaries for everbody
			Reviews = 1005				// reviews for everbody			
		}

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonNow;
		private System.Windows.Forms.RadioButton radioButtonOnce;
		private System.Windows.Forms.RadioButton radioButtonDaily;
		private System.Windows.Forms.Label labelSendEmailTo;
		private System.Windows.Forms.Button buttonMoreCustomList;
		private System.Windows.Forms.Button buttonMoreAdmins;
		private System.Windows.Forms.Button buttonMoreManagers;
		private System.Windows.Forms.CheckBox checkBoxCustomList;
		private System.Windows.Forms.CheckBox checkBoxSelectedAdmins;
		private System.Windows.Forms.CheckBox checkBoxSelectedManagers;
		private System.Windows.Forms.CheckBox checkBoxEmployeeManager;
		private System.Windows.Forms.CheckBox checkBoxEffectedEmployee;
		private System.Windows.Forms.CheckedListBox checkedListBoxEvents;
		private System.Windows.Forms.Label labelSchedule;
		private System.Windows.Forms.Button buttonApplyChanges;
		private System.Windows.Forms.GroupBox groupBoxDetails;
		private System.Windows.Forms.TextBox textBoxFrom;
		private System.Windows.Forms.Button buttonMoreFrom;
		private System.Windows.Forms.Label labelFrom;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Label lblTime;
		private System.Windows.Forms.DateTimePicker dtDate;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.GroupBox groupBoxSchedules;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button buttonTestEmail;
		private WtTime wtTime;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are released only on an explicit Dispose, not on the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonNow = new System.Windows.Forms.Button();
			this.radioButtonOnce = new System.Windows.Forms.RadioButton();
			this.radioButtonDaily = new System.Windows.Forms.RadioButton();
			this.labelSendEmailTo = new System.Windows.Forms.Label();
			this.buttonMoreCustomList = new System.Windows.Forms.Button();
			this.buttonMoreAdmins = new System.Windows.Forms.Button();
			this.buttonMoreManagers = new System.Windows.Forms.Button();
			this.checkBoxCustomList = new System.Windows.Forms.CheckBox();
			this.checkBoxSelectedAdmins = new System.Windows.Forms.CheckBox();
			this.checkBoxSelectedManagers = new System.Windows.Forms.CheckBox();
			this.checkBoxEmployeeManager = new System.Windows.Forms.CheckBox();
			this.checkBoxEffectedEmployee = new System.Windows.Forms.CheckBox();
			this.checkedListBoxEvents = new System.Windows.Forms.CheckedListBox();
			this.labelSchedule = new System.Windows.Forms.Label();
			this.buttonApplyChanges = new System.Windows.Forms.Button();
			this.groupBoxDetails = new System.Windows.Forms.GroupBox();
			this.lblDate = new System.Windows.Forms.Label();
			this.lblTime = new System.Windows.Forms.Label();
			this.textBoxFrom = new System.Windows.Forms.TextBox();
			this.dtDate = new System.Windows.Forms.DateTimePicker();
			this.buttonMoreFrom = new System.Windows.Forms.Button();
			this.labelFrom = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.groupBoxSchedules = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.buttonTestEmail = new System.Windows.Forms.Button();
			this.wtTime = new WtTime();
			this.groupBoxDetails.SuspendLayout();
			this.groupBoxSchedules.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(319, 369);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "&Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonNow
			// 
			this.buttonNow.Location = new System.Drawing.Point(6, 93);
			this.buttonNow.Name = "buttonNow";
			this.buttonNow.Size = new System.Drawing.Size(70, 23);
			this.buttonNow.TabIndex = 22;
			this.buttonNow.Text = "Now";
			this.buttonNow.UseVisualStyleBackColor = true;
			this.buttonNow.Click += new System.EventHandler(this.buttonNow_Click);
			// 
			// radioButtonOnce
			// 
			this.radioButtonOnce.AutoSize = true;
			this.radioButtonOnce.Location = new System.Drawing.Point(9, 60);
			this.radioButtonOnce.Name = "radioButtonOnce";
			this.radioButtonOnce.Size = new System.Drawing.Size(51, 17);
			this.radioButtonOnce.TabIndex = 21;
			this.radioButtonOnce.Text = "Once";
			this.radioButtonOnce.UseVisualStyleBackColor = true;
			this.radioButtonOnce.CheckedChanged += new System.EventHandler(this.radioButtonOnce_CheckedChanged);
			// 
			// radioButtonDaily
			// 
			this.radioButtonDaily.AutoSize = true;
			this.radioButtonDaily.Checked = true;
			this.radioButtonDaily.Location = new System.Drawing.Point(9, 38);
			this.radioButtonDaily.Name = "radioButtonDaily";
			this.radioButtonDaily.Size = new System.Drawing.Size(48, 17);
			this.radioButtonDaily.TabIndex = 20;
			this.radioButtonDaily.TabStop = true;
			this.radioButtonDaily.Text = "Daily";
			this.radioButtonDaily.UseVisualStyleBackColor = true;
			this.radioButtonDaily.CheckedChanged += new System.EventHandler(this.radioButtonDaily_CheckedChanged);
			// 
			// labelSendEmailTo
			// 
			this.labelSendEmailTo.AutoSize = true;
			this.labelSendEmailTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSendEmailTo.Location = new System.Drawing.Point(7, 16);
			this.labelSendEmailTo.Name = "labelSendEmailTo";
			this.labelSendEmailTo.Size = new System.Drawing.Size(93, 13);
			this.labelSendEmailTo.TabIndex = 39;
			this.labelSendEmailTo.Text = "Send Email To:";
			// 
			// buttonMoreCustomList
			// 
			this.buttonMoreCustomList.Location = new System.Drawing.Point(136, 104);
			this.buttonMoreCustomList.Name = "buttonMoreCustomList";
			this.buttonMoreCustomList.Size = new System.Drawing.Size(31, 23);
			this.buttonMoreCustomList.TabIndex = 38;
			this.buttonMoreCustomList.Text = "...";
			this.buttonMoreCustomList.UseVisualStyleBackColor = true;
			this.buttonMoreCustomList.Click += new System.EventHandler(this.buttonMoreCustomList_Click);
			// 
			// buttonMoreAdmins
			// 
			this.buttonMoreAdmins.Location = new System.Drawing.Point(136, 81);
			this.buttonMoreAdmins.Name = "buttonMoreAdmins";
			this.buttonMoreAdmins.Size = new System.Drawing.Size(31, 23);
			this.buttonMoreAdmins.TabIndex = 37;
			this.buttonMoreAdmins.Text = "...";
			this.buttonMoreAdmins.UseVisualStyleBackColor = true;
			this.buttonMoreAdmins.Click += new System.EventHandler(this.buttonMoreAdmins_Click);
			// 
			// buttonMoreManagers
			// 
			this.buttonMoreManagers.Location = new System.Drawing.Point(136, 58);
			this.buttonMoreManagers.Name = "buttonMoreManagers";
			this.buttonMoreManagers.Size = new System.Drawing.Size(31, 23);
			this.buttonMoreManagers.TabIndex = 36;
			this.buttonMoreManagers.Text = "...";
			this.buttonMoreManagers.UseVisualStyleBackColor = true;
			this.buttonMoreManagers.Click += new System.EventHandler(this.buttonMoreManagers_Click);
			// 
			// checkBoxCustomList
			// 
			this.checkBoxCustomList.AutoSize = true;
			this.checkBoxCustomList.Checked = true;
			this.checkBoxCustomList.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxCustomList.Location = new System.Drawing.Point(10, 108);
			this.checkBoxCustomList.Name = "checkBoxCustomList";
			this.checkBoxCustomList.Size = new System.Drawing.Size(80, 17);
			this.checkBoxCustomList.TabIndex = 35;
			this.checkBoxCustomList.Text = "Custom List";
			this.checkBoxCustomList.UseVisualStyleBackColor = true;
			this.checkBoxCustomList.CheckedChanged += new System.EventHandler(this.checkBoxCustomList_CheckedChanged);
			// 
			// checkBoxSelectedAdmins
			// 
			this.checkBoxSelectedAdmins.AutoSize = true;
			this.checkBoxSelectedAdmins.Checked = true;
			this.checkBoxSelectedAdmins.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSelectedAdmins.Location = new System.Drawing.Point(10, 85);
			this.checkBoxSelectedAdmins.Name = "checkBoxSelectedAdmins";
			this.checkBoxSelectedAdmins.Size = new System.Drawing.Size(105, 17);
			this.checkBoxSelectedAdmins.TabIndex = 34;
			this.checkBoxSelectedAdmins.Text = "Selected Admins";
			this.checkBoxSelectedAdmins.UseVisualStyleBackColor = true;
			this.checkBoxSelectedAdmins.CheckedChanged += new System.EventHandler(this.checkBoxSelectedAdmins_CheckedChanged);
			// 
			// checkBoxSelectedManagers
			// 
			this.checkBoxSelectedManagers.AutoSize = true;
			this.checkBoxSelectedManagers.Checked = true;
			this.checkBoxSelectedManagers.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSelectedManagers.Location = new System.Drawing.Point(10, 62);
			this.checkBoxSelectedManagers.Name = "checkBoxSelectedManagers";
			this.checkBoxSelectedManagers.Size = new System.Drawing.Size(118, 17);
			this.checkBoxSelectedManagers.TabIndex = 33;
			this.checkBoxSelectedManagers.Text = "Selected Managers";
			this.checkBoxSelectedManagers.UseVisualStyleBackColor = true;
			this.checkBoxSelectedManagers.CheckedChanged += new System.EventHandler(this.checkBoxSelectedManagers_CheckedChanged);
			// 
			// checkBoxEmployeeManager
			// 
			this.checkBoxEmployeeManager.AutoSize = true;
			this.checkBoxEmployeeManager.Checked = true;
			this.checkBoxEmployeeManager.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxEmployeeManager.Location = new System.Drawing.Point(136, 39);
			this.checkBoxEmployeeManager.Name = "checkBoxEmployeeManager";
			this.checkBoxEmployeeManager.Size = new System.Drawing.Size(124, 17);
			this.checkBoxEmployeeManager.TabIndex = 32;
			this.checkBoxEmployeeManager.Text = "Employee\'s Manager";
			this.checkBoxEmployeeManager.UseVisualStyleBackColor = true;
			this.checkBoxEmployeeManager.CheckedChanged += new System.EventHandler(this.checkBoxEmployeeManager_CheckedChanged);
			// 
			// checkBoxEffectedEmployee
			// 
			this.checkBoxEffectedEmployee.AutoSize = true;
			this.checkBoxEffectedEmployee.Checked = true;
			this.checkBoxEffectedEmployee.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxEffectedEmployee.Location = new System.Drawing.Point(10, 39);
			this.checkBoxEffectedEmployee.Name = "checkBoxEffectedEmployee";
			this.checkBoxEffectedEmployee.Size = new System.Drawing.Size(120, 17);
			this.checkBoxEffectedEmployee.TabIndex = 31;
			this.checkBoxEffectedEmployee.Text = "Affected Employees";
			this.checkBoxEffectedEmployee.UseVisualStyleBackColor = true;
			this.checkBoxEffectedEmployee.CheckedChanged += new System.EventHandler(this.checkBoxEffectedEmployee_CheckedChanged);
			// 
			// checkedListBoxEvents
			// 
			this.checkedListBoxEvents.FormattingEnabled = true;
			this.checkedListBoxEvents.Items.AddRange(new object[] {
            "Send an email when a backup fails",
            "Send an email when a clock download fails",
            "Send an email when a clock time sync fails",
            "Schedule an email report with all employees with incomplete timecards",
            "Schedule an email report with all tardy employees",
            "Schedule an email report of Employee Daily Anniversaries",
            "Schedule an email report of Employee Daily Birthdays",
            "Schedule an email report of Employee Daily Reviews"});
			this.checkedListBoxEvents.Location = new System.Drawing.Point(12, 12);
			this.checkedListBoxEvents.Name = "checkedListBoxEvents";
			this.checkedListBoxEvents.Size = new System.Drawing.Size(480, 139);
			this.checkedListBoxEvents.TabIndex = 40;
			this.checkedListBoxEvents.SelectedIndexChanged += new System.EventHandler(this.checkedListBoxEvents_SelectedIndexChanged);
			this.checkedListBoxEvents.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxEvents_ItemCheck);
			// 
			// labelSchedule
			// 
			this.labelSchedule.AutoSize = true;
			this.labelSchedule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelSchedule.Location = new System.Drawing.Point(6, 16);
			this.labelSchedule.Name = "labelSchedule";
			this.labelSchedule.Size = new System.Drawing.Size(77, 13);
			this.labelSchedule.TabIndex = 41;
			this.labelSchedule.Text = "Recurrence:";
			// 
			// buttonApplyChanges
			// 
			this.buttonApplyChanges.Location = new System.Drawing.Point(244, 369);
			this.buttonApplyChanges.Name = "buttonApplyChanges";
			this.buttonApplyChanges.Size = new System.Drawing.Size(69, 23);
			this.buttonApplyChanges.TabIndex = 42;
			this.buttonApplyChanges.Text = "&Save";
			this.buttonApplyChanges.UseVisualStyleBackColor = true;
			this.buttonApplyChanges.Click += new System.EventHandler(this.buttonApplyChanges_Click);
			// 
			// groupBoxDetails
			// 
			this.groupBoxDetails.Controls.Add(this.checkBoxSelectedManagers);
			this.groupBoxDetails.Controls.Add(this.labelSendEmailTo);
			this.groupBoxDetails.Controls.Add(this.checkBoxEffectedEmployee);
			this.groupBoxDetails.Controls.Add(this.buttonMoreCustomList);
			this.groupBoxDetails.Controls.Add(this.checkBoxEmployeeManager);
			this.groupBoxDetails.Controls.Add(this.buttonMoreAdmins);
			this.groupBoxDetails.Controls.Add(this.checkBoxSelectedAdmins);
			this.groupBoxDetails.Controls.Add(this.buttonMoreManagers);
			this.groupBoxDetails.Controls.Add(this.checkBoxCustomList);
			this.groupBoxDetails.Location = new System.Drawing.Point(227, 224);
			this.groupBoxDetails.Name = "groupBoxDetails";
			this.groupBoxDetails.Size = new System.Drawing.Size(265, 139);
			this.groupBoxDetails.TabIndex = 43;
			this.groupBoxDetails.TabStop = false;
			// 
			// lblDate
			// 
			this.lblDate.AutoSize = true;
			this.lblDate.Location = new System.Drawing.Point(89, 38);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(33, 13);
			this.lblDate.TabIndex = 44;
			this.lblDate.Text = "Date:";
			// 
			// lblTime
			// 
			this.lblTime.AutoSize = true;
			this.lblTime.Location = new System.Drawing.Point(89, 79);
			this.lblTime.Name = "lblTime";
			this.lblTime.Size = new System.Drawing.Size(33, 13);
			this.lblTime.TabIndex = 46;
			this.lblTime.Text = "Time:";
			// 
			// textBoxFrom
			// 
			this.textBoxFrom.Location = new System.Drawing.Point(10, 33);
			this.textBoxFrom.Name = "textBoxFrom";
			this.textBoxFrom.ReadOnly = true;
			this.textBoxFrom.Size = new System.Drawing.Size(212, 20);
			this.textBoxFrom.TabIndex = 45;
			// 
			// dtDate
			// 
			this.dtDate.CustomFormat = "";
			this.dtDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtDate.Location = new System.Drawing.Point(92, 55);
			this.dtDate.Name = "dtDate";
			this.dtDate.Size = new System.Drawing.Size(93, 20);
			this.dtDate.TabIndex = 45;
			this.dtDate.Value = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dtDate.ValueChanged += new System.EventHandler(this.dtDate_ValueChanged);
			// 
			// buttonMoreFrom
			// 
			this.buttonMoreFrom.Location = new System.Drawing.Point(228, 31);
			this.buttonMoreFrom.Name = "buttonMoreFrom";
			this.buttonMoreFrom.Size = new System.Drawing.Size(31, 23);
			this.buttonMoreFrom.TabIndex = 44;
			this.buttonMoreFrom.Text = "...";
			this.buttonMoreFrom.UseVisualStyleBackColor = true;
			this.buttonMoreFrom.Click += new System.EventHandler(this.buttonMoreFrom_Click);
			// 
			// labelFrom
			// 
			this.labelFrom.AutoSize = true;
			this.labelFrom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelFrom.Location = new System.Drawing.Point(7, 16);
			this.labelFrom.Name = "labelFrom";
			this.labelFrom.Size = new System.Drawing.Size(132, 13);
			this.labelFrom.TabIndex = 43;
			this.labelFrom.Text = "Return Email Address:";
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonClose.Location = new System.Drawing.Point(417, 369);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 44;
			this.buttonClose.Text = "Clo&se";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// buttonHelp
			// 
			this.buttonHelp.Location = new System.Drawing.Point(13, 369);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.Size = new System.Drawing.Size(75, 23);
			this.buttonHelp.TabIndex = 45;
			this.buttonHelp.Text = "&Help";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// groupBoxSchedules
			// 
			this.groupBoxSchedules.Controls.Add(this.wtTime);
			this.groupBoxSchedules.Controls.Add(this.label1);
			this.groupBoxSchedules.Controls.Add(this.lblDate);
			this.groupBoxSchedules.Controls.Add(this.lblTime);
			this.groupBoxSchedules.Controls.Add(this.buttonNow);
			this.groupBoxSchedules.Controls.Add(this.radioButtonOnce);
			this.groupBoxSchedules.Controls.Add(this.dtDate);
			this.groupBoxSchedules.Controls.Add(this.labelSchedule);
			this.groupBoxSchedules.Controls.Add(this.radioButtonDaily);
			this.groupBoxSchedules.Location = new System.Drawing.Point(13, 158);
			this.groupBoxSchedules.Name = "groupBoxSchedules";
			this.groupBoxSchedules.Size = new System.Drawing.Size(207, 205);
			this.groupBoxSchedules.TabIndex = 46;
			this.groupBoxSchedules.TabStop = false;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(89, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 13);
			this.label1.TabIndex = 48;
			this.label1.Text = "Schedule:";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.textBoxFrom);
			this.groupBox2.Controls.Add(this.labelFrom);
			this.groupBox2.Controls.Add(this.buttonMoreFrom);
			this.groupBox2.Location = new System.Drawing.Point(227, 158);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(265, 60);
			this.groupBox2.TabIndex = 47;
			this.groupBox2.TabStop = false;
			// 
			// buttonTestEmail
			// 
			this.buttonTestEmail.Location = new System.Drawing.Point(94, 369);
			this.buttonTestEmail.Name = "buttonTestEmail";
			this.buttonTestEmail.Size = new System.Drawing.Size(126, 23);
			this.buttonTestEmail.TabIndex = 48;
			this.buttonTestEmail.Text = "&Test Email";
			this.buttonTestEmail.UseVisualStyleBackColor = true;
			this.buttonTestEmail.Click += new System.EventHandler(this.buttonTestEmail_Click);
			// 
			// wtTime
			// 
			this.wtTime.IsHours = false;
			this.wtTime.IsMilitary = false;
			this.wtTime.IsModified = true;
			this.wtTime.Location = new System.Drawing.Point(92, 96);
			this.wtTime.MaximumSize = new System.Drawing.Size(500, 20);
			this.wtTime.MinimumSize = new System.Drawing.Size(40, 20);
			this.wtTime.Name = "wtTime";
			this.wtTime.Size = new System.Drawing.Size(93, 20);
			this.wtTime.TabIndex = 49;
			this.wtTime.Value = new System.DateTime(1900, 1, 2, 12, 0, 0, 0);
			this.wtTime.ValueMinutes = 720;
			this.wtTime.TimeChanged += new WtTime.TimeChangedHandler(this.wtTime_TimeChanged);
			// 
			// FormAlertSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(505, 405);
			this.Controls.Add(this.buttonTestEmail);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBoxSchedules);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.groupBoxDetails);
			this.Controls.Add(this.checkedListBoxEvents);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApplyChanges);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormAlertSetup";
			this.ShowInTaskbar = false;
			this.Text = "Email Alert Setup";
			this.Load += new System.EventHandler(this.FormAlertSetup_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormAlertSetup_HelpRequested);
			this.groupBoxDetails.ResumeLayout(false);
			this.groupBoxDetails.PerformLayout();
			this.groupBoxSchedules.ResumeLayout(false);
			this.groupBoxSchedules.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region ClearDirtyFunctions
		/// <summary>
		/// The only place the dirty flag is stored; the other dirty helpers route through here, so
		/// the Save and Cancel buttons follow the flag.
		/// </summary>
		private void SetDirty(bool bDirty)
		{
			m_bDirty = bDirty;
			OnSetDirtyBit(bDirty);
		}

		private bool IsDirty()
		{
			return m_bDirty;
		}

		private void SetDirty()
		{
			this.SetDirty(true);
		}

		private void ClearDirty()
		{
			this.SetDirty(false);
		}

		private void OnSetDirtyBit(bool bDirty)
		{
			// Save and Cancel are clickable only while there are unsaved changes; ClearDirty
			// disables both.
			this.buttonApplyChanges.Enabled = bDirty;
			this.buttonCancel.Enabled = bDirty;
		}
		#endregion

		#region Members
		// tracks unsaved changes
		private bool m_bDirty;
		// multi-pick list to hold list of supervisor selections
		private WtMultiPick m_MultiPickManagers = new WtMultiPick();
		// multi-pick list to hold list of admin selections
		private WtMultiPick m_MultiPickAdmins = new WtMultiPick();
		// multi-pick list to hold list of custom email selections
		private WtMultiPick m_MultiPickCustomList = new WtMultiPick();
		// multi-pick list to hold list of (from) email selections
		private WtMultiPick m_MultiPickFromList = new WtMultiPick();
		// keep track of current selected index in displayed list.
		private int m_nCurrentSelectedIndex = int.MinValue;
		#endregion

		/// <summary>
		/// Constructor
		/// </summary>
		public FormAlertSetup()
		{
			//Windows form designer stuff
			InitializeComponent();
		}

		#region ScheduleTypeCodeFunctions
		/// <summary>
		/// Gets the schedule type and schedule code that is consistant with save to the db.
		/// </summary>
		/// <param name="ndx">the index to 'translate'</param>
		/// <param name="nScheduleType">a reference to the translated schedule type</param>
		/// <param name="nScheduleCode">a reference to the translated schedule code</param>
		/// <returns>true if type was found, false if not</returns>
		private bool GetScheduleTypeAndCodeFromUI(int ndx, ref int nScheduleType, ref int nScheduleCode)
		{
			bool bRet = false;

			try
			{
				// Example: row 6 (birthdays) gives type 5 (EmailNotification) and code 1003, while
				// row 0 gives type 3 (Backup) and code -1, the marker the three failure alerts
				// share. An index outside 0 to 7 matches no case and leaves both ref values as the
				// caller passed them.
				switch (ndx)
				{
				case (int)AlertItemsEnum.EmailOnBackupFail:
					nScheduleType = (int)ScheduleTypes.Backup;
					nScheduleCode = -1;
					break;
				case (int)AlertItemsEnum.EmailOnClockDownloadFails:
					nScheduleType = (int)ScheduleTypes.Download;
					nScheduleCode = -1;
					break;
				case (int)AlertItemsEnum.EmailOnClockTimeSyncFails:
					nScheduleType = (int)ScheduleTypes.Sync;
					nScheduleCode = -1;
					break;
				case (int)AlertItemsEnum.ScheduleEmailReportForBirthdays:
					nScheduleType = (int)ScheduleTypes.EmailNotification;
					nScheduleCode = (int)EmailNotificationCodes.Birthdays;
					break;
				case (int)AlertItemsEnum.ScheduleEmailReportAnniversaries:
					nScheduleType = (int)ScheduleTypes.EmailNotification;
					nScheduleCode = (int)EmailNotificationCodes.Anniversaries;
					break;
				case (int)AlertItemsEnum.ScheduleEmailReportReviews:
					nScheduleType = (int)ScheduleTypes.EmailNotification;
					nScheduleCode = (int)EmailNotificationCodes.Reviews;
					break;
				case (int)AlertItemsEnum.ScheduleEmailReportIncompleteTimecards:
					nScheduleType = (int)ScheduleTypes.EmailNotification;
					nScheduleCode = (int)EmailNotificationCodes.OddPunchersPerDay;
					break;
				case (int)AlertItemsEnum.ScheduleEmailReportTardyEmployees:
					nScheduleType = (int)ScheduleTypes.EmailNotification;
					nScheduleCode = (int)EmailNotificationCodes.TardyEmployees;
					break;
				default:
					break;
				}

				// True means the switch ran, not that the index matched a case, so callers cannot
				// use the return value to detect an unknown row.
				bRet = true;
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in GetScheduleTypeAndCodeFromUI " + e.Message);
			}

			return bRet;
		}
		#endregion

		#region TableObjectFunctions
		/// <summary>
		/// Populates a WtSchedulesEmailSettings object with the given type and code.
		/// </summary>
		/// <param name="nType">a schedule type</param>
		/// <param name="nCode">a schedule code</param>
		/// <param name="objSchedEmailSettings">a reference to a 
		/// Pelmevia.Generated.objSchedEmailSettings (Generated) object</param>
		/// <returns>true if the given type/code pair were retrieved, false if not</returns>
		private bool RetrieveEmailSettingsObject(int nType, int nCode, ref WtSchedulesEmailSettings objSchedEmailSettings)
		{
			bool bRet = false;

			//Use the schedule type and notification type to retrieve the necessary data to populate the UI elements.
			//The combination of these two values give us a unique db record. Start by adding the key
			//to objSchedEmailSettings.
			try
			{
				// For the failure alerts, schedule_type alone identifies the settings row and
				// nCode is ignored.
				objSchedEmailSettings.AddKeyField("schedule_type");
				objSchedEmailSettings.ScheduleType = nType;

				// only set the schedule code for alert items that require it
				// ex; TardyEmployees, IncompleteTimecards, etc.
				if (nType == (int)ScheduleTypes.EmailNotification)
				{
					// All report rows share type 5, so the code is added as a second key; for
					// example, type 5 with code 1004 finds the anniversaries row.
					objSchedEmailSettings.AddKeyField("schedule_code");
					objSchedEmailSettings.ScheduleCode = nCode;
				}

				// False here means no matching row or an exception; callers show the alert as
				// unchecked in both cases.
				bRet = objSchedEmailSettings.Retrieve();
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in Alert2UI " + e.Message);
			}

			return bRet;
		}
		#endregion

		#region ClearEnableDisableFunctions
		/// <summary>
		/// Clears all fields from the UI.
		/// </summary>
		private void ClearUI()
		{
			try
			{
				// clear the UI objects that hold no value until explicity set, and
				// have no default selection.
				this.radioButtonDaily.Checked = false;
				this.radioButtonOnce.Checked = false;
				this.checkBoxEffectedEmployee.Checked = false;
				this.checkBoxEmployeeManager.Checked = false;
				this.checkBoxSelectedManagers.Checked = false;
				this.checkBoxSelectedAdmins.Checked = false;
				this.checkBoxCustomList.Checked = false;
				this.textBoxFrom.Text = "";
				// Unchecking the boxes above raises their CheckedChanged handlers, which call
				// SetDirty; clearing last leaves the form clean.
				ClearDirty();
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in ClearUI " + e.Message);
			}

		}

		/// <summary>
		/// Enable or disable appropriate fields depending on alert item.
		/// </summary>
		/// <param name="nSelectedIndex">selected index (in UI control)</param>
		/// <param name="bChecked">is a "bullet" (checkbox) selected or not.</param>
		private void EnableDisableUI(int nSelectedIndex, bool bChecked)
		{
			try
			{
				int nScheduleType = int.MinValue;
				int nScheduleCode = int.MinValue;

				// A negative index (no row selected) and an unchecked row both end in ClearUI and
				// disabled group boxes.
				if (nSelectedIndex >= 0)
				{
					if (bChecked == true)
					{
						this.groupBoxSchedules.Enabled = this.groupBoxDetails.Enabled = true;

						if (GetScheduleTypeAndCodeFromUI(nSelectedIndex, ref nScheduleType, ref nScheduleCode))
						{
							switch (nScheduleType)
							{
							// The three failure alerts have no schedule and no per-employee
							// recipients: date, time, recurrence, Now, Affected Employees and
							// Employee's Manager are disabled, leaving the selected manager, admin
							// and custom lists and the return address editable.
							case (int)ScheduleTypes.Backup:
							case (int)ScheduleTypes.Download:
							case (int)ScheduleTypes.Sync:
								this.dtDate.Enabled = false;
								this.wtTime.Enabled = false;
								this.lblDate.Enabled = false;
								this.lblTime.Enabled = false;
								this.labelSchedule.Enabled = false;
								this.radioButtonDaily.Enabled = false;
								this.radioButtonOnce.Enabled = false;
								this.buttonNow.Enabled = false;
								this.checkBoxEffectedEmployee.Enabled = false;
								this.checkBoxEmployeeManager.Enabled = false;
								this.checkBoxSelectedManagers.Enabled = true;
								// Each "..." button is enabled only while its checkbox is checked,
								// the same rule the CheckedChanged handlers apply later.
								this.buttonMoreManagers.Enabled = this.checkBoxSelectedManagers.Checked;
								this.checkBoxSelectedAdmins.Enabled = true;
								this.buttonMoreAdmins.Enabled = this.checkBoxSelectedAdmins.Checked;
								this.checkBoxCustomList.Enabled = true;
								this.buttonMoreCustomList.Enabled = this.checkBoxCustomList.Checked;
								this.labelFrom.Enabled = true;
								this.textBoxFrom.Enabled = true;
								this.buttonMoreFrom.Enabled = true;

								break;
							case (int)ScheduleTypes.EmailNotification:
								this.labelSchedule.Enabled = true;
								this.radioButtonDaily.Enabled = true;
								this.radioButtonOnce.Enabled = true;
								// Now starts disabled; radioButtonOnce_CheckedChanged enables it
								// once Once is chosen.
								this.buttonNow.Enabled = false;
								this.checkBoxEffectedEmployee.Enabled = true;
								this.checkBoxEmployeeManager.Enabled = true;
								this.checkBoxSelectedManagers.Enabled = true;
								this.buttonMoreManagers.Enabled = this.checkBoxSelectedManagers.Checked;
								this.checkBoxSelectedAdmins.Enabled = true;
								this.buttonMoreAdmins.Enabled = this.checkBoxSelectedAdmins.Checked;
								this.checkBoxCustomList.Enabled = true;
								this.buttonMoreCustomList.Enabled = this.checkBoxCustomList.Checked;
								this.labelFrom.Enabled = true;
								this.textBoxFrom.Enabled = true;
								this.buttonMoreFrom.Enabled = true;
								// The date is editable only for Once; with Daily the picker stays
								// disabled, though OnSave still combines its date with the chosen
								// time.
								this.lblDate.Enabled = this.dtDate.Enabled = this.radioButtonOnce.Checked == true ? true : false;
								this.lblTime.Enabled = this.wtTime.Enabled = true;

								break;
							default:
								break;
							}
						}
					}
					else
					{
						// Clearing comes before disabling, and ClearUI clears the dirty flag;
						// callers that must keep the change, such as the ItemCheck handler, set it
						// again afterwards.
						ClearUI();
						this.groupBoxSchedules.Enabled = this.groupBoxDetails.Enabled = false;
					}
				}
				else
				{
					ClearUI();
					this.groupBoxSchedules.Enabled = this.groupBoxDetails.Enabled = false;
				}
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in EnableDisableUI " + e.Message);
			}
		}
		#endregion

		#region LoadDataFunctions
		private bool GetEmployeeSpec(int nEmpKey, ref WtEmployee emp)
		{
			bool bRet = false;

			try
			{
				// The lookup keys on employee key, status "A" and an active record status, so an
				// inactive employee yields false and callers skip that address row.
				emp = new WtEmployee();
				emp.AddKeyField("emp_key");
				emp.EmpKey = nEmpKey;
				emp.AddKeyField("status");
				emp.Status = "A";		// active
				emp.AddKeyField("record_status");
				emp.RecordStatus = (int)RecordStatus.Active;

				bRet = emp.Retrieve();
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in GetEmployeeName " + e.Message);
			}

			return bRet;
		}

		private string GetFullName(WtEmployee emp)
		{
			string sRet = string.Empty;

			try
			{
				// Example: last name L, first F and middle M give "L,F M", and with no middle name
				// the result is "L,F". These strings are the dictionary keys of all four
				// multi-pick lists, so two employees with the same full name collapse to whichever
				// was added first.
				sRet = emp.EmpLname + "," + emp.EmpFname;
				if (emp.EmpMname != null && emp.EmpMname != "")
				{
					sRet = sRet + " " + emp.EmpMname;
				}
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in GetFullName " + e.Message);
			}

			return sRet;
		}
		#endregion
		/// <summary>
		/// Called when the form is loaded.
		/// </summary>
		private void FormAlertSetup_Load(object sender, System.EventArgs e)
		{
			try
			{
				CenterToParent();

				// set icon for alert setup page.
				this.Icon = WtIcons.App;

				// The time control follows the global 12/24-hour setting.
				this.wtTime.IsMilitary = CyvaVik.Members.Military;
				this.wtTime.IsHours = false;

				// The return address list allows a single pick, because buttonMoreFrom_Click reads
				// only one entry.
				this.m_MultiPickFromList.OptionsExclusive = true;

				// LoadAvailableEmails empties every ListSelected, so it must run before row 0 is
				// selected. Selecting raises SelectedIndexChanged, which fills those lists, and
				// because m_nCurrentSelectedIndex still holds int.MinValue the index differs and
				// the load runs.
				LoadCheckList();
				LoadAvailableEmails();
				this.checkedListBoxEvents.SelectedIndex = (int)AlertItemsEnum.EmailOnBackupFail;

				// The load path raises CheckedChanged and ItemCheck handlers that set the flag, so
				// the form opens clean only if it is cleared last.
				ClearDirty();
			}
			catch (System.Exception ex)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in FormAlertSetup_Load " + ex.Message);
				// Any failure while loading closes the form rather than leaving it partly filled.
				Close();
			}
		}

		#region LoadDataFunctions
		private void LoadCheckList()
		{
			try
			{
				// This runs before any row is selected, so an ItemCheck raised by SetItemChecked
				// sees SelectedIndex -1 and only clears and disables the detail groups.
				for (int ndx = 0; ndx < this.checkedListBoxEvents.Items.Count; ndx++)
				{
					int nScheduleType = int.MinValue;
					int nScheduleCode = int.MinValue;

					if (GetScheduleTypeAndCodeFromUI(ndx, ref nScheduleType, ref nScheduleCode))
					{
						//Use the schedule type and notification type to retrieve the necessary data to populate the
						//UI elements.
						//The combination of these two values give us a unique db record. Start by adding the key
						//to objSchedEmailSettings.
						WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();

						// A stored row sets the check from its Enabled flag, and a missing row
						// shows the alert unchecked.
						if (RetrieveEmailSettingsObject(nScheduleType, nScheduleCode, ref objSchedEmailSettings) != false)
						{
							this.checkedListBoxEvents.SetItemChecked(ndx, objSchedEmailSettings.Enabled);
							// ClearDirty after each row undoes the SetDirty done by the ItemCheck
							// handler that SetItemChecked can raise.
							ClearDirty();
						}
						else
						{
							this.checkedListBoxEvents.SetItemChecked(ndx, false);
							ClearDirty();
						}
					}
				}
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in LoadCheckList " + e.Message);
			}
		}


		/// <summary>
		/// Loads all active emails from the database.
		/// </summary>
		private void LoadAvailableEmails()
		{
			try
			{
				// clear UI lists
				this.m_MultiPickCustomList.ListAvailable.Clear();
				// Both the available pools and the current selections are emptied, so calling this
				// discards any unsaved recipient picks.
				this.m_MultiPickManagers.ListAvailable.Clear();
				this.m_MultiPickAdmins.ListAvailable.Clear();
				this.m_MultiPickFromList.ListAvailable.Clear();
				this.m_MultiPickCustomList.ListSelected.Clear();
				this.m_MultiPickManagers.ListSelected.Clear();
				this.m_MultiPickAdmins.ListSelected.Clear();
				this.m_MultiPickFromList.ListSelected.Clear();

				WtEmployee emp = new WtEmployee();
				WtEmployee[] arrEmp = emp.RetrieveArray();
				foreach (WtEmployee e in arrEmp)
				{
					//we don't care about those with no email address or employees that are terminated
					if (!String.IsNullOrEmpty(e.Email) && e.Status.Equals("A") &&
						(e.RecordStatus == (int)RecordStatus.Active))
					{
						// A template address row: type and code are None (0) here, and OnSave
						// overwrites them with the real type and code before inserting.
						WtSchedulesAlertsAddressBook addressBook = new WtSchedulesAlertsAddressBook();
						addressBook.AddressType = (int)WEmailAddress.AddressType.TO;
						addressBook.EmpKey = e.EmpKey;
						addressBook.RecordStatus = (int)RecordStatus.Active;
						addressBook.ScheduleType = (int)ScheduleTypes.None;
						addressBook.ScheduleCode = (int)ScheduleTypes.None;

						// Operators feed the custom list, managers the manager list and admins the
						// admin list, so an employee joins at most one of these three by security
						// level; every qualifying employee is also offered as a return address.
						if (e.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_OPERATOR &&
							!m_MultiPickCustomList.ListAvailable.ContainsKey(GetFullName(e)))
						{
							m_MultiPickCustomList.ListAvailable.Add(GetFullName(e), addressBook);
						}

						if (e.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_MANAGER &&
							!m_MultiPickManagers.ListAvailable.ContainsKey(GetFullName(e)))
						{
							m_MultiPickManagers.ListAvailable.Add(GetFullName(e), addressBook);
						}

						if (e.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_ADMIN &&
							!m_MultiPickAdmins.ListAvailable.ContainsKey(GetFullName(e)))
						{
							m_MultiPickAdmins.ListAvailable.Add(GetFullName(e), addressBook);
						}

						// list for return mail address
						if (!m_MultiPickFromList.ListAvailable.ContainsKey(GetFullName(e)))
						{
							// OnSave reassigns AddressType for every list before inserting, so the
							// value set here matters only until then.
							addressBook.AddressType = (int)WEmailAddress.AddressType.FROM;
							m_MultiPickFromList.ListAvailable.Add(GetFullName(e), addressBook);
						}
					}
				}
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in LoadAvailableEmails " + e.Message);
			}
		}

		private void LoadSelectedEmails(int nSelectedIndex, bool bItemChecked)
		{
			try
			{
				// Recipients are loaded only for a selected, checked row; otherwise the selections
				// and return address are emptied.
				if (nSelectedIndex >= 0 && bItemChecked != false)
				{
					int nScheduleType = int.MinValue;
					int nScheduleCode = int.MinValue;

					if (GetScheduleTypeAndCodeFromUI(nSelectedIndex, ref nScheduleType, ref nScheduleCode))
					{
						WtSchedulesAlertsAddressBook addressBook = new WtSchedulesAlertsAddressBook();
						// The same keys as the settings row: type alone for failure alerts, type
						// plus code for reports.
						addressBook.AddKeyField("schedule_type");
						addressBook.ScheduleType = nScheduleType;
						if (nScheduleType == (int)ScheduleTypes.EmailNotification)
						{
							addressBook.AddKeyField("schedule_code");
							addressBook.ScheduleCode = nScheduleCode;
						}

						// Every address book row stored for this alert, of any address type.
						WtSchedulesAlertsAddressBook[] iter = addressBook.RetrieveArray();

						//clear UI selected lists
						this.m_MultiPickFromList.ListSelected.Clear();
						// Emptied before refilling so picks from the previously shown row do not
						// carry over.
						this.m_MultiPickCustomList.ListSelected.Clear();
						this.m_MultiPickManagers.ListSelected.Clear();
						this.m_MultiPickAdmins.ListSelected.Clear();
						this.textBoxFrom.Text = "";

						foreach (WtSchedulesAlertsAddressBook addr in iter)
						{
							WtEmployee emp = new WtEmployee();
							// Rows whose employee is no longer active are dropped here, so they
							// disappear from the lists; because OnSave deletes and reinserts all
							// rows, they are gone after the next save.
							if (GetEmployeeSpec(addr.EmpKey, ref emp))
							{
								switch (addr.AddressType)
								{
								case (int)WEmailAddress.AddressType.FROM:
									if (!this.m_MultiPickFromList.ListSelected.ContainsKey(this.GetFullName(emp)))
									{
										this.m_MultiPickFromList.ListSelected.Add(this.GetFullName(emp), addr);
									}
									// With several FROM rows, the text box shows the last one read
									// while all of them stay in ListSelected.
									this.textBoxFrom.Text = this.GetFullName(emp);
									break;
								case (int)WEmailAddress.AddressType.TO:
								// TO, CC and BCC are all treated as plain recipients and routed by
								// security level, the same way LoadAvailableEmails builds the
								// pools.
								case (int)WEmailAddress.AddressType.CC:
								case (int)WEmailAddress.AddressType.BCC:
									if (emp.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_OPERATOR &&
										!m_MultiPickCustomList.ListSelected.ContainsKey(GetFullName(emp)))
									{
										m_MultiPickCustomList.ListSelected.Add(GetFullName(emp), addr);
									}

									if (emp.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_MANAGER &&
										!m_MultiPickManagers.ListSelected.ContainsKey(GetFullName(emp)))
									{
										m_MultiPickManagers.ListSelected.Add(GetFullName(emp), addr);
									}

									if (emp.EmpSecuritylevel == (int)CyvaVik.Members.SecurityLevel.WT_SECURITY_ADMIN &&
										!m_MultiPickAdmins.ListSelected.ContainsKey(GetFullName(emp)))
									{
										m_MultiPickAdmins.ListSelected.Add(GetFullName(emp), addr);
									}
									break;

								default:
									//leave all other address types out.
									break;
								}
							}
						}
					}
				}
				else
				{
					//clear UI selected lists
					this.m_MultiPickFromList.ListSelected.Clear();
					this.m_MultiPickCustomList.ListSelected.Clear();
					this.m_MultiPickManagers.ListSelected.Clear();
					this.m_MultiPickAdmins.ListSelected.Clear();
					this.textBoxFrom.Text = "";
				}
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in LoadEmails " + e.Message);
			}
		}


		private void LoadSelectedCheckboxes(int nSelectedIndex)
		{
			try
			{
				if (nSelectedIndex >= 0)
				{
					int nScheduleType = int.MinValue;
					int nScheduleCode = int.MinValue;

					if (GetScheduleTypeAndCodeFromUI(nSelectedIndex, ref nScheduleType, ref nScheduleCode))
					{
						//Use the schedule type and notification type to retrieve the necessary data to populate the
						//UI elements.
						//The combination of these two values give us a unique db record. Start by adding the key
						//to objSchedEmailSettings.
						WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();

						if (RetrieveEmailSettingsObject(nScheduleType, nScheduleCode, ref objSchedEmailSettings) ==
							true)
						{
							// SetItemChecked can raise ItemCheck, whose handler resets the
							// recipient checkboxes and schedule to defaults, so the stored values
							// must be copied in after this call, not before.
							this.checkedListBoxEvents.SetItemChecked(nSelectedIndex, objSchedEmailSettings.Enabled);

							// set only if the checkbox was enabled.
							// there were no values present in the email settings table
							if (objSchedEmailSettings.Enabled)
							{
								this.checkBoxEffectedEmployee.Checked =
									objSchedEmailSettings.NotifyEffectedEmployee;
								this.checkBoxEmployeeManager.Checked =
									objSchedEmailSettings.NotifyEmployeeManager;
								this.checkBoxSelectedManagers.Checked =
									objSchedEmailSettings.NotifySelectedManagers;
								this.checkBoxSelectedAdmins.Checked =
									objSchedEmailSettings.NotifySelectedAdmins;
								this.checkBoxCustomList.Checked =
									objSchedEmailSettings.NotifyCustom;
							}
						}
						else
						{
							// keep the checkbox disabled
							this.checkedListBoxEvents.SetItemChecked(nSelectedIndex, false);
							// With no stored row, the alert shows unchecked and every recipient
							// checkbox is off.
							InitEmployeeNotifyGroupDefaults();
						}

						// Only report rows have a schedule. It is keyed by type 5 with the report
						// code in clock_id; for example, 1002 is tardy employees.
						if (nScheduleType == (int)ScheduleTypes.EmailNotification)
						{
							WtSchedules schedules = new WtSchedules();
							schedules.AddKeyField("type");
							schedules.Type = nScheduleType;
							schedules.AddKeyField("clock_id");
							schedules.ClockId = nScheduleCode;

							if (schedules.Retrieve())
							{
								// A stored Monthly or unknown frequency leaves the radio buttons
								// as they were.
								switch (schedules.Frequency)
								{
								case (int)ScheduleTimes.Once:
									this.radioButtonOnce.Checked = true;
									this.radioButtonDaily.Checked = false;
									break;
								case (int)ScheduleTimes.Daily:
									this.radioButtonDaily.Checked = true;
									this.radioButtonOnce.Checked = false;
									break;
								default:
									break;
								}
							}

							// A schedule time no later than MinSqlDateTime falls back to the
							// current time for both the date and time controls.
							this.dtDate.Value = schedules.ScheduleTime.Date > CyvaVik.Members.MinSqlDateTime
								? schedules.ScheduleTime.Date
								: System.DateTime.Now;

							this.wtTime.Value = schedules.ScheduleTime > CyvaVik.Members.MinSqlDateTime
								? schedules.ScheduleTime
								: System.DateTime.Now;
						}
						else
						{
							// Failure alerts reset the schedule controls to defaults even though
							// EnableDisableUI keeps them disabled.
							InitScheduleGroupDefaults();
						}
					}
				}
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in LoadCheckNotifications " + e.Message);
			}
		}

		private void InitEmployeeNotifyGroupDefaults()
		{
			try
			{
				// Each change raises that box's CheckedChanged handler, which calls SetDirty.
				checkBoxEffectedEmployee.Checked = false;
				checkBoxEmployeeManager.Checked = false;
				checkBoxSelectedManagers.Checked = false;
				checkBoxSelectedAdmins.Checked = false;
				checkBoxCustomList.Checked = false;
			}
			catch (System.Exception)
			{
				// do nothing
			}
		}

		private void InitScheduleGroupDefaults()
		{
			try
			{
				// set date to now
				this.dtDate.Value = System.DateTime.Now;
				// The defaults are the current date and time with Daily recurrence; the radio
				// changes also mark the form dirty.
				this.wtTime.Value = System.DateTime.Now;
				this.radioButtonDaily.Checked = true;
				this.radioButtonOnce.Checked = false;
			}
			catch (System.Exception)
			{
				// do nothing
			}
		}

		#endregion


		#region EventHandlers
		private void checkedListBoxEvents_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Setting SelectedIndex in code raises this handler again; this comparison makes that
			// nested call skip the reload.
			if (m_nCurrentSelectedIndex != this.checkedListBoxEvents.SelectedIndex)
			{
				if (IsDirty())
				{
					// Leaving a dirty row asks to save it first; OnSave uses
					// m_nCurrentSelectedIndex, which still names the row being left.
					if (MessageBox.Show("Do you want to save current settings?",
						this.Text,
						MessageBoxButtons.YesNo,
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1) == DialogResult.Yes)
					{
						if (OnSave())
						{
							ClearDirty();
						}
						else
						{
							// Raises this handler again; in that nested call the index equals
							// m_nCurrentSelectedIndex, so it only reassigns the field, and
							// returning here keeps the unsaved edits on screen and dirty.
							this.checkedListBoxEvents.SelectedIndex = m_nCurrentSelectedIndex;
							// do nothing, revert selection
							return;
						}
					}
					else
					{
						// Declining restores only the left row's check state from the database;
						// its other edits are dropped when the new row loads.
						OnCancel();

					}
				}

				// Checkboxes and schedule load first, then recipients, then control enabling,
				// which reads the checkbox states to enable the "..." buttons.
				LoadSelectedCheckboxes(this.checkedListBoxEvents.SelectedIndex);
				LoadSelectedEmails(
					this.checkedListBoxEvents.SelectedIndex,
					this.checkedListBoxEvents.GetItemChecked(this.checkedListBoxEvents.SelectedIndex));
				EnableDisableUI(
					this.checkedListBoxEvents.SelectedIndex,
					this.checkedListBoxEvents.GetItemChecked(this.checkedListBoxEvents.SelectedIndex));
				// The loads above raise handlers that set the flag, so the newly shown row starts
				// clean only if it is cleared here.
				ClearDirty();
			}

			// Updated only after the load, so OnSave and OnCancel above still acted on the
			// previous row.
			m_nCurrentSelectedIndex = this.checkedListBoxEvents.SelectedIndex;
		}

		private void checkedListBoxEvents_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			// ItemCheck fires before the list applies the new state, so the new value comes from
			// e.NewValue rather than GetItemChecked. Toggling a row first resets its recipient
			// checkboxes and schedule to defaults.
			InitEmployeeNotifyGroupDefaults();
			InitScheduleGroupDefaults();

			// Acts on SelectedIndex rather than e.Index; during LoadCheckList that is -1, which
			// only disables the detail groups.
			EnableDisableUI(this.checkedListBoxEvents.SelectedIndex,
				(e.NewValue == CheckState.Checked));

			// SetDirty comes last because EnableDisableUI may call ClearUI, which clears the flag;
			// unchecking an alert therefore still counts as a change to save.
			SetDirty();
		}

		private void radioButtonDaily_CheckedChanged(object sender, System.EventArgs e)
		{
			// Daily uses only the time of day, so the date picker and Now are disabled.
			if (this.radioButtonDaily.Checked)
			{
				this.lblDate.Enabled = false;
				this.dtDate.Enabled = false;
				this.buttonNow.Enabled = false;
			}
			// Also runs when the button becomes unchecked, which marks the form dirty as well.
			SetDirty();
		}

		private void radioButtonOnce_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.radioButtonOnce.Checked)
			{
				// Once needs a date, so the picker and Now become usable.
				this.lblDate.Enabled = true;
				this.dtDate.Enabled = true;
				this.buttonNow.Enabled = true;
			}
			SetDirty();
		}

		private void checkBoxEffectedEmployee_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDirty();
		}

		private void checkBoxSelectedManagers_CheckedChanged(object sender, System.EventArgs e)
		{
			// The "..." button follows the checkbox, the same rule EnableDisableUI applies when a
			// row loads.
			this.buttonMoreManagers.Enabled = this.checkBoxSelectedManagers.Checked;
			SetDirty();
		}

		private void checkBoxSelectedAdmins_CheckedChanged(object sender, System.EventArgs e)
		{
			this.buttonMoreAdmins.Enabled = this.checkBoxSelectedAdmins.Checked;
			SetDirty();
		}

		private void checkBoxCustomList_CheckedChanged(object sender, System.EventArgs e)
		{
			this.buttonMoreCustomList.Enabled = this.checkBoxCustomList.Checked;
			SetDirty();
		}

		private void checkBoxEmployeeManager_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDirty();
		}

		private void dtDate_ValueChanged(object sender, System.EventArgs e)
		{
			SetDirty();
		}

		private void dtTime_ValueChanged(object sender, System.EventArgs e)
		{
			SetDirty();
		}

		/// <summary>
		/// TimeChanged handler for the time control
		/// </summary>
		private void wtTime_TimeChanged(object sender)
		{
			SetDirty();
		}


		private void buttonMoreManagers_Click(object sender, System.EventArgs e)
		{
			// CloneMultiPick gets the field by ref, and the dialog shown is whatever instance it
			// leaves there; that instance's ListSelected is what OnSave inserts.
			WtMultiPick.CloneMultiPick(ref m_MultiPickManagers);
			m_MultiPickManagers.Icon = WtIcons.App;

			if (m_MultiPickManagers.ShowDialog() == DialogResult.OK)
			{
				// Only an OK result marks the form dirty.
				SetDirty();
			}
		}

		private void buttonMoreAdmins_Click(object sender, System.EventArgs e)
		{
			WtMultiPick.CloneMultiPick(ref m_MultiPickAdmins);
			m_MultiPickAdmins.Icon = WtIcons.App;

			if (m_MultiPickAdmins.ShowDialog() == DialogResult.OK)
			{
				SetDirty();
			}
		}

		private void buttonMoreCustomList_Click(object sender, System.EventArgs e)
		{
			WtMultiPick.CloneMultiPick(ref this.m_MultiPickCustomList);
			m_MultiPickCustomList.Icon = WtIcons.App;

			if (this.m_MultiPickCustomList.ShowDialog() == DialogResult.OK)
			{
				SetDirty();
			}
		}


		private void buttonMoreFrom_Click(object sender, System.EventArgs e)
		{
			WtMultiPick.CloneMultiPick(ref m_MultiPickFromList);
			this.m_MultiPickFromList.Icon = WtIcons.App;
			// The return address box is cleared before the dialog opens and refilled only on OK.
			this.textBoxFrom.Text = "";
			this.m_MultiPickFromList.labelInstructions.Text = "Select one item from the list below...";

			if (this.m_MultiPickFromList.ShowDialog() == DialogResult.OK)
			{
				// OptionsExclusive, set on load, limits the pick to one entry; the loop takes the
				// first key and stops.
				foreach (KeyValuePair<string, object> source in m_MultiPickFromList.ListSelected)
				{
					this.textBoxFrom.Text = source.Key;
					break;
				}
				SetDirty();
			}
		}


		private void OnCancel()
		{
			int nScheduleType = int.MinValue;
			int nScheduleCode = int.MinValue;

			// Acts on m_nCurrentSelectedIndex, the row being left or edited, which may differ from
			// the row now selected.
			if (GetScheduleTypeAndCodeFromUI(this.m_nCurrentSelectedIndex, ref nScheduleType, ref nScheduleCode))
			{
				//Use the schedule type and notification type to retrieve the necessary data to populate the
				//UI elements.
				//The combination of these two values give us a unique db record. Start by adding the key
				//to objSchedEmailSettings.
				WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();

				if (RetrieveEmailSettingsObject(nScheduleType, nScheduleCode, ref objSchedEmailSettings) !=
					false)
				{
					// Only the check state is restored from the database; recipients, schedule and
					// picks come back only if the caller reloads them. SetItemChecked can raise
					// ItemCheck, which sets the flag, so it is cleared afterwards.
					this.checkedListBoxEvents.SetItemChecked(m_nCurrentSelectedIndex, objSchedEmailSettings.Enabled);
					ClearDirty();
				}
				else
				{
					// keep the checkbox disabled
					this.checkedListBoxEvents.SetItemChecked(m_nCurrentSelectedIndex, false);
					ClearDirty();
				}
			}
		}

		/// <summary>
		/// Populates the subject, fixed and custom fields based on the schedule type and code.
		/// </summary>
		/// <param name="nScheduleType">the schedule type</param>
		/// <param name="nScheduleCode">the schedule code</param>
		/// <param name="sSubject">a reference to the subject field</param>
		/// <param name="sFixedText">a reference to the fixed text field</param>
		/// <param name="sCustomText">a reference to the custom text field</param>
		private void PopulateEmailFields(int nScheduleType, int nScheduleCode, ref string sSubject, ref string sFixedText, ref string sCustomText)
		{
			//set these, they are the same for all email notifications
			sCustomText = "This information reflects the punch data at time when this report ran. There may be punches yet to be downloaded from clocks that could change this report.";
			//1001 == incomplete timecards
			//1002 = tardy employees
			//1003 = birthdays
			//1004 = anniversaries
			//1005 = employee reviews
			if (nScheduleType == (int)ScheduleTypes.Backup && nScheduleCode == -1)
			{
				// The three failure alerts match only with code -1, the value
				// GetScheduleTypeAndCodeFromUI gives them, and each replaces both the fixed and
				// the custom text.
				sSubject = "WaspTime email notification: Backup Failed.";
				sFixedText = "Database backup failed. Please check the logged information for more details.";
				sCustomText = "Please check that the backup path and file name are correct. If they are not, delete and re-add the automatic backup with the correct information to fix this problem.";
			}
			else if (nScheduleType == (int)ScheduleTypes.Download && nScheduleCode == -1)
			{
				sSubject = "WaspTime email notification: Clock Download Failed.";
				sFixedText = "Clock Download failed. Please check the logged information for more details.";
				sCustomText = "Check the clock settings and that the network connection to the clock is working.";
			}
			else if (nScheduleType == (int)ScheduleTypes.Sync && nScheduleCode == -1)
			{
				sSubject = "WaspTime email notification: Clock Time Sync Failed.";
				sFixedText = "Clock Time Sync failed. Please check the logged information for more details.";
				sCustomText = "Check the clock settings and that the network connection to the clock is working.";
			}
			else if (nScheduleType == (int)ScheduleTypes.EmailNotification &&
				nScheduleCode == (int)EmailNotificationCodes.OddPunchersPerDay)
			{
				sSubject = "WaspTime email notification: Employees missing punches.";
				sFixedText = "This is an automatically generated report that shows all employees missing punches.";
				// Incomplete timecards override the default custom text; tardy, birthday,
				// anniversary and review reports keep the default set at the top.
				sCustomText = "This information reflects the data at time when this report ran. There may be punches yet to be downloaded from clocks that could change this report.";
			}
			else if (nScheduleType == (int)ScheduleTypes.EmailNotification &&
				nScheduleCode == (int)EmailNotificationCodes.TardyEmployees)
			{
				sSubject = "WaspTime email notification: Tardy Employees.";
				sFixedText = "This is an automatically generated report with all employees who are tardy today.";
			}
			else if (nScheduleType == (int)ScheduleTypes.EmailNotification &&
				nScheduleCode == (int)EmailNotificationCodes.Birthdays)
			{
				sSubject = "WaspTime email notification: Employee Birthdays.";
				sFixedText = "This is an automatically generated report with all employees whose birthdays are today.";
			}
			else if (nScheduleType == (int)ScheduleTypes.EmailNotification &&
				nScheduleCode == (int)EmailNotificationCodes.Anniversaries)
			{
				sSubject = "WaspTime email notification: Employee Anniversaries.";
				sFixedText = "This is an automatically generated report with employees whose anniversaries are today.";
			}
			else if (nScheduleType == (int)ScheduleTypes.EmailNotification &&
				nScheduleCode == (int)EmailNotificationCodes.Reviews)
			{
				sSubject = "WaspTime email notification: Employee Reviews.";
				sFixedText = "This is an automatically generated report with all employees whose reviews are today.";
			}
			else
			{
				// Any other pair ends here; for example, type 4 with code 7 gives the subject
				// "WaspTime email notification. Type: 4, Code:7", an empty custom text and the
				// caller's sFixedText unchanged.
				sSubject = String.Format("WaspTime email notification. Type: {0}, Code:{1}", nScheduleType.ToString(),
					nScheduleCode.ToString());
				sCustomText = "";
			}
		}

		/// <summary>
		/// Saves all settings to the database.
		/// </summary>
		/// <returns>true if save occurred, false if not</returns>
		private bool OnSave()
		{
			// Declared outside the try so the catch blocks can roll back and finally can close the
			// connection.
			SqlConnection sqlConnection = null;
			SqlTransaction transaction = null;
			bool bRet = false;

			try
			{
				int nScheduleType = int.MinValue;
				int nScheduleCode = int.MinValue;

				// transactions!
				// if success are all changes saved to db
				// if not are all changes reverted to previous state/no changes written to db
				if (GetScheduleTypeAndCodeFromUI(this.m_nCurrentSelectedIndex, ref nScheduleType, ref nScheduleCode))
				{
					//Add the user selections to the email settings (OR update if it exists).
					//This where save occurs.
					//Use the schedule type and notification type to retrieve the necessary data to populate the
					//UI elements.
					//The combination of these two values give us a unique db record. Start by adding the key
					//to objSchedEmailSettings.
					if (checkedListBoxEvents.GetItemChecked(m_nCurrentSelectedIndex))
					{
						// These checks apply only while the alert is checked; an unchecked alert
						// is saved with Enabled false and no validation.
						if (this.checkBoxCustomList.Checked == false &&
							this.checkBoxEffectedEmployee.Checked == false &&
							this.checkBoxEmployeeManager.Checked == false &&
							this.checkBoxSelectedAdmins.Checked == false &&
							this.checkBoxSelectedManagers.Checked == false)
						{
							MessageBox.Show("The selected email notification must have at least one \"Send email to\" selection checked.",
								"Notification Incomplete");
							return false;
						}

						// When neither per-employee option is checked, recipients come only from
						// the picked lists, so at least one checked list must hold a pick.
						// Example: only Custom List checked with nothing picked fails with the
						// message below; picking one name passes.
						if (this.checkBoxEffectedEmployee.Checked == false &&
							this.checkBoxEmployeeManager.Checked == false)
						{
							bool bHasAddress = false;

							if (this.checkBoxCustomList.Checked &&
								this.m_MultiPickCustomList.ListSelected.Count > 0)
							{
								bHasAddress = true;
							}

							if (this.checkBoxSelectedAdmins.Checked &&
								this.m_MultiPickAdmins.ListSelected.Count > 0)
							{
								bHasAddress = true;
							}

							if (this.checkBoxSelectedManagers.Checked &&
								this.m_MultiPickManagers.ListSelected.Count > 0)
							{
								bHasAddress = true;
							}

							if (!bHasAddress)
							{
								MessageBox.Show("The selected email notification list must have at least one email address selected.",
									"Notification Incomplete");
								return false;
							}
						}

						// The return address text must be nonempty; it is filled from the single
						// FROM pick.
						if (this.textBoxFrom.Text.Length <= 0)
						{
							MessageBox.Show("There must be a return address selected.",
								"Notification Incomplete");
							return false;
						}
					}

					// Validation failures return before a connection or transaction exists, so
					// nothing is written for them.
					sqlConnection = WtDbConnectionMgr.GetSqlConnection();
					// Every read and write below passes this connection and transaction, so the
					// whole save commits or rolls back together.
					transaction = sqlConnection.BeginTransaction();

					WtSchedulesEmailSettings objSchedEmailSettings = new WtSchedulesEmailSettings();
					objSchedEmailSettings.AddKeyField("schedule_type");
					objSchedEmailSettings.ScheduleType = nScheduleType;
					if (nScheduleType == (int)ScheduleTypes.EmailNotification)
					{
						objSchedEmailSettings.AddKeyField("schedule_code");
						objSchedEmailSettings.ScheduleCode = nScheduleCode;
					}

					// get the other required email properties (subject, body and info) based on the user's selection.
					String sSubject = String.Empty;
					String sFixedText = String.Empty;
					String sCustomText = String.Empty;
					PopulateEmailFields(nScheduleType, nScheduleCode, ref sSubject, ref sFixedText, ref sCustomText);

					// Update when the keyed row exists, otherwise insert; both branches write the
					// same fields.
					if (objSchedEmailSettings.Retrieve(sqlConnection, transaction))
					{
						objSchedEmailSettings.Enabled = checkedListBoxEvents.GetItemChecked(m_nCurrentSelectedIndex);
						objSchedEmailSettings.Customtext = sCustomText;
						objSchedEmailSettings.Fixedtext = sFixedText;
						objSchedEmailSettings.NotifyCustom = this.checkBoxCustomList.Checked;
						objSchedEmailSettings.NotifyEffectedEmployee = this.checkBoxEffectedEmployee.Checked;
						objSchedEmailSettings.NotifyEmployeeManager = this.checkBoxEmployeeManager.Checked;
						objSchedEmailSettings.NotifySelectedAdmins = this.checkBoxSelectedAdmins.Checked;
						objSchedEmailSettings.NotifySelectedManagers = this.checkBoxSelectedManagers.Checked;
						objSchedEmailSettings.RecordStatus = (int)RecordStatus.Active;
						// ScheduleCode is written for failure alerts too, where it holds -1.
						objSchedEmailSettings.ScheduleCode = nScheduleCode;
						objSchedEmailSettings.ScheduleType = nScheduleType;
						objSchedEmailSettings.Subject = sSubject;

						objSchedEmailSettings.Update(sqlConnection, transaction);
					}
					else
					{
						objSchedEmailSettings.Enabled = checkedListBoxEvents.GetItemChecked(m_nCurrentSelectedIndex);
						objSchedEmailSettings.Customtext = sCustomText;
						objSchedEmailSettings.Fixedtext = sFixedText;
						objSchedEmailSettings.NotifyCustom = this.checkBoxCustomList.Checked;
						objSchedEmailSettings.NotifyEffectedEmployee = this.checkBoxEffectedEmployee.Checked;
						objSchedEmailSettings.NotifyEmployeeManager = this.checkBoxEmployeeManager.Checked;
						objSchedEmailSettings.NotifySelectedAdmins = this.checkBoxSelectedAdmins.Checked;
						objSchedEmailSettings.NotifySelectedManagers = this.checkBoxSelectedManagers.Checked;
						objSchedEmailSettings.RecordStatus = (int)RecordStatus.Active;
						objSchedEmailSettings.ScheduleCode = nScheduleCode;
						objSchedEmailSettings.ScheduleType = nScheduleType;
						objSchedEmailSettings.Subject = sSubject;

						objSchedEmailSettings.Insert(sqlConnection, transaction);
					}


	
					WtSchedules schedule;

					// Failure alerts write no schedules row; reports upsert one keyed by type 5
					// with the report code in clock_id.
					if (nScheduleType == (int)ScheduleTypes.EmailNotification)
					{
						schedule = new WtSchedules();
						schedule.AddKeyField("type");
						schedule.Type = nScheduleType;
						schedule.AddKeyField("clock_id");
						schedule.ClockId = nScheduleCode;

						if (schedule.Retrieve(sqlConnection, transaction))
						{
							// Frequency is Once only while that radio is checked and Daily
							// otherwise; Monthly is never written here.
							schedule.Frequency = this.radioButtonOnce.Checked ? (int)ScheduleTimes.Once : (int)ScheduleTimes.Daily;
							// Active is 1 for a checked alert and 0 for an unchecked one, so
							// unchecking keeps the row but deactivates it.
							schedule.Active = checkedListBoxEvents.GetItemChecked(m_nCurrentSelectedIndex) ? 1 : 0;
							// The picker's date plus the hour and minute of the time control, with
							// seconds dropped; for example, a picked day with a time of 14:30:45
							// stores that day at 14:30:00.
							schedule.ScheduleTime = this.dtDate.Value.Date +
								new System.TimeSpan(this.wtTime.Value.Hour, this.wtTime.Value.Minute, 0);
							schedule.Description = String.Format("Schedule for EmailNotification Type:{0}, Code:{1}", 
								nScheduleType.ToString(), nScheduleCode.ToString());
							// Both run stamps are reset to DateTime.MinValue on every save.
							schedule.LastRun = System.DateTime.MinValue;
							schedule.ServiceRun = System.DateTime.MinValue;

							schedule.Update(sqlConnection, transaction);
						}
						else
						{
							schedule.Frequency = this.radioButtonOnce.Checked ? (int)ScheduleTimes.Once : (int)ScheduleTimes.Daily;
							schedule.Active = checkedListBoxEvents.GetItemChecked(m_nCurrentSelectedIndex) ? 1 : 0;
							schedule.ScheduleTime = this.dtDate.Value.Date +
								new System.TimeSpan(this.wtTime.Value.Hour, this.wtTime.Value.Minute, 0);
							// The insert branch writes the same fields as the update branch above.
							schedule.Description = String.Format("Schedule for EmailNotification Type:{0}, Code:{1}",
								nScheduleType.ToString(), nScheduleCode.ToString());
							schedule.LastRun = System.DateTime.MinValue;
							schedule.ServiceRun = System.DateTime.MinValue;

							schedule.Insert(sqlConnection, transaction);
						}
					}

					// delete and save the associated addresses with Notification and email settings.
					WtSchedulesAlertsAddressBook abook = new WtSchedulesAlertsAddressBook();
					abook.AddKeyField("schedule_type");
					abook.ScheduleType = nScheduleType;
					if (nScheduleType == (int)ScheduleTypes.EmailNotification)
					{
						abook.AddKeyField("schedule_code");
						abook.ScheduleCode = nScheduleCode;
					}

					// Address rows are replaced as a whole: every row for this type, plus code for
					// reports, is deleted, then the current picks are inserted.
					abook.Delete(sqlConnection, transaction);

					// A list's picks are written only while its checkbox is checked, so unchecking
					// a list drops its stored addresses on save while ListSelected still holds
					// them.
					if (this.checkBoxSelectedAdmins.Checked)
					{
						foreach (KeyValuePair<string, Object> source in m_MultiPickAdmins.ListSelected)
						{
							// Reuses the address book objects held in the pick list; type, code
							// and TO are set on them before each insert.
							WtSchedulesAlertsAddressBook dest = (WtSchedulesAlertsAddressBook)source.Value;
							dest.ScheduleCode = nScheduleCode;
							dest.ScheduleType = nScheduleType;
							dest.AddressType = (int)WEmailAddress.AddressType.TO;

							dest.Insert(sqlConnection, transaction);
						}
					}

					if (this.checkBoxSelectedManagers.Checked)
					{
						foreach (KeyValuePair<string, Object> source in m_MultiPickManagers.ListSelected)
						{
							var dest = (WtSchedulesAlertsAddressBook)source.Value;
							dest.ScheduleCode = nScheduleCode;
							dest.ScheduleType = nScheduleType;
							dest.AddressType = (int)WEmailAddress.AddressType.TO;

							dest.Insert(sqlConnection, transaction);
						}
					}

					if (this.checkBoxCustomList.Checked)
					{
						foreach (KeyValuePair<string, Object> source in m_MultiPickCustomList.ListSelected)
						{
							var dest = (WtSchedulesAlertsAddressBook)source.Value;
							dest.ScheduleCode = nScheduleCode;
							dest.ScheduleType = nScheduleType;
							dest.AddressType = (int)WEmailAddress.AddressType.TO;

							dest.Insert(sqlConnection, transaction);
						}
					}

					// Return address picks are written whatever the checkboxes say, always as
					// FROM.
					foreach (KeyValuePair<string, Object> source in m_MultiPickFromList.ListSelected)
					{
						WtSchedulesAlertsAddressBook dest = (WtSchedulesAlertsAddressBook)source.Value;
						dest.ScheduleCode = nScheduleCode;
						dest.ScheduleType = nScheduleType;
						dest.AddressType = (int)WEmailAddress.AddressType.FROM;

						dest.Insert(sqlConnection, transaction);
					}

					// Commits only after every write succeeded, and bRet becomes true only here.
					transaction.Commit();
					bRet = true;
				}
			}
			catch (WtDbException e)
			{
				// Each handler logs, rolls back when a transaction was begun and returns false.
				WaspLogger.Log(WtLogLevel.error, e.ToString());
				if (transaction != null)
				{
					transaction.Rollback();
				}
				bRet = false;
			}
			catch (SqlException e)
			{
				WaspLogger.Log(WtLogLevel.error, e.ToString());
				if (transaction != null)
				{
					transaction.Rollback();
				}
				bRet = false;
			}
			catch (System.Exception e)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception in OnSave " + e.Message);
				if (transaction != null)
				{
					transaction.Rollback();
				}
				bRet = false;
			}
			finally
			{
				// Runs on every exit, including the early validation returns.
				WtDbConnectionMgr.CloseConnection(sqlConnection);
			}

			return bRet;
		}

		private void buttonApplyChanges_Click(object sender, System.EventArgs e)
		{
			// The form stays dirty when validation rejects the save or the save fails.
			if (OnSave())
			{
				ClearDirty();
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Restores the current row's check state, then reloads every field from the database;
			// the reload raises handlers that set the flag, hence ClearDirty at the end.
			OnCancel();

			LoadSelectedCheckboxes(this.checkedListBoxEvents.SelectedIndex);
			LoadSelectedEmails(
				this.checkedListBoxEvents.SelectedIndex,
				this.checkedListBoxEvents.GetItemChecked(this.checkedListBoxEvents.SelectedIndex));
			EnableDisableUI(
				this.checkedListBoxEvents.SelectedIndex,
				this.checkedListBoxEvents.GetItemChecked(this.checkedListBoxEvents.SelectedIndex));


			ClearDirty();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			// Close runs whether the user declines, the save succeeds or the save fails.
			if (IsDirty())
			{
				if (MessageBox.Show("Do you want to save current settings?",
					this.Text,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					if (OnSave())
					{
						ClearDirty();
					}
				}
			}

			Close();
		}

		/// <summary>
		/// Set date and time to the current time.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonNow_Click(object sender, System.EventArgs e)
		{
			// Switching to Once raises its CheckedChanged handler, which enables the date picker
			// and Now and marks the form dirty.
			this.dtDate.Value = System.DateTime.Now;
			this.wtTime.Value = System.DateTime.Now;
			this.radioButtonDaily.Checked = false;
			this.radioButtonOnce.Checked = true;
		}

		private void buttonTestEmail_Click(object sender, System.EventArgs args)
		{
			try
			{
				// Sends one message through the configured SMTP server and leaves the alert
				// settings untouched.
				WtFormSendmailMessage eml = new WtFormSendmailMessage();
				// this is all the available emails that can be used for the TO field.
				eml.EmailsAvailable.ListAvailable.Clear();
				eml.EmailsAvailable.ListSelected.Clear();
				
				WtEmployee emp = new WtEmployee();
				WtEmployee[] arrEmp = emp.RetrieveArray();
				// Addresses are keyed by email text, so a duplicated address appears once, mapped
				// to the first employee key seen.
				foreach (WtEmployee e in arrEmp)
				{
					//we don't care about those with no email address or employees that are terminated
					if (!String.IsNullOrEmpty(e.Email) && e.Status.Equals("A") &&
						(e.RecordStatus == (int)RecordStatus.Active))
					{
						if (!eml.EmailsAvailable.ListAvailable.ContainsKey(e.Email))
						{
							eml.EmailsAvailable.ListAvailable.Add(e.Email, e.EmpKey);
						}
					}
				}

				eml.Icon = WtIcons.App;
				eml.HelpTopicID = (int)WaspHelp.HelpEnum.TimesheetApprovalSchedule;
				if (eml.ShowDialog() == DialogResult.OK)
				{
					WtEmailMessage email = eml.ComposedMailMessage;

					String sHost = "";
					// Port 25 is only the starting value; GetSMTPConfiguration receives it by ref
					// along with the other settings.
					int nPort = 25;
					String sUserName = "";
					String sPassword = "";
					bool bAuthenticate = false;
					bool bSSL = false;
					CyvaVik.Members.m_RemoteObject.GetSMTPConfiguration(ref sHost, ref
																 sPassword, ref nPort, ref sUserName, ref bAuthenticate, ref bSSL);
					WtSMTPMail sm = new WtSMTPMail();
					sm.SetServerSettings(sHost, nPort, bSSL);
					if (bAuthenticate == true)
					{
						// The stored password is decrypted only when authentication is on;
						// otherwise no user credentials are set on the mailer.
						sPassword = WaspCrypt.Decrypt(sPassword);
						sm.SetUserSettings(sUserName, sPassword);
					}

					sm.SendMail(email);
				}
			}
			catch (System.Exception ex)
			{
				// Any failure, including a failed send, is only logged and the user sees no
				// message here.
				WaspLogger.Log(WtLogLevel.error, "Exception in buttonTestEmail_Click " + ex.Message);
			}
		}

		#endregion

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Reuses the F1 help path; the handler reads neither argument, so passing null works.
			FormAlertSetup_HelpRequested(null, null);
		}

		#region HelpStuff
		private void FormAlertSetup_HelpRequested(object sender,
			System.Windows.Forms.HelpEventArgs hlpevent)
		{
			WaspHelp.ShowHelpTopic((int)WaspHelp.HelpEnum.EmailAlerts);
		}
		#endregion
	}
}
