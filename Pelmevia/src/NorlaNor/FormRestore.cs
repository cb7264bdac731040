/*
 * A fixed-size dialog that copies archived timecard data for a chosen date range back into the
 * live tables and then rebuilds weekly totals. On load it fills in localized texts and sets the
 * range to the calendar year three years before the server's current year. A restore runs in one
 * SQL transaction. It counts archive rows under update locks and collects the employees who have
 * archived timecards. It then deletes the live timecards, totals and weekly totals in the range,
 * copies each archive table into its live table, removes the copied archive rows and commits. Only
 * after the commit are weekly totals recalculated per employee, and the outcome of both stages
 * decides the final message.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.Win32;

using Pelmevia.DataAccess;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor 
{
	public class FormRestore : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private Label labelFrom;
        private Label labelTimecardsGroup;
        private DateTimePicker fromDate;
        private DateTimePicker toDate;
        private Label labelTo;
        /// <summary>
        /// A two-pixel-tall group box drawn as a horizontal rule above the buttons. It is anchored
        /// bottom, left and right, so it stretches with the form's width.
        /// </summary>
        private GroupBox WtSeparator;
        private Button buttonHelp;
        private Button buttonCancel;
        private Button buttonRestore;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when called through Dispose, not from a
			// finalizer, before the base form releases its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            labelFrom = new Label();
            labelTimecardsGroup = new Label();
            fromDate = new DateTimePicker();
            toDate = new DateTimePicker();
            labelTo = new Label();
            WtSeparator = new GroupBox();
            buttonHelp = new Button();
            buttonCancel = new Button();
            buttonRestore = new Button();
            SuspendLayout();
            // 
            // labelFrom
            // 
            labelFrom.AutoSize = true;
            labelFrom.Location = new Point(39, 78);
            labelFrom.Name = "labelFrom";
            labelFrom.Size = new Size(41, 13);
            labelFrom.TabIndex = 8;
            labelFrom.Text = "**From:";
            // 
            // labelTimecardsGroup
            // 
            labelTimecardsGroup.Location = new Point(9, 9);
            labelTimecardsGroup.Name = "labelTimecardsGroup";
            labelTimecardsGroup.Size = new Size(304, 69);
            labelTimecardsGroup.TabIndex = 16;
            labelTimecardsGroup.Text = "**Restoring timecards will allow all reports to use the restored data.  Select the" +
    " date range you want to restore.";
            // 
            // fromDate
            // 
            fromDate.Format = DateTimePickerFormat.Short;
            fromDate.Location = new Point(39, 94);
            fromDate.Name = "fromDate";
            fromDate.Size = new Size(93, 20);
            fromDate.TabIndex = 3;
            // 
            // toDate
            // 
            toDate.Format = DateTimePickerFormat.Short;
            toDate.Location = new Point(163, 94);
            toDate.Name = "toDate";
            toDate.Size = new Size(93, 20);
            toDate.TabIndex = 9;
            // 
            // labelTo
            // 
            labelTo.AutoSize = true;
            labelTo.Location = new Point(163, 78);
            labelTo.Name = "labelTo";
            labelTo.Size = new Size(31, 13);
            labelTo.TabIndex = 10;
            labelTo.Text = "**To:";
            // 
            // WtSeparator
            // 
            WtSeparator.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            WtSeparator.Location = new Point(11, 151);
            WtSeparator.Name = "WtSeparator";
            WtSeparator.Size = new Size(299, 2);
            WtSeparator.TabIndex = 32;
            WtSeparator.TabStop = false;
            // 
            // buttonHelp
            // 
            buttonHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonHelp.Location = new Point(12, 162);
            buttonHelp.Name = "buttonHelp";
            buttonHelp.Size = new Size(75, 23);
            buttonHelp.TabIndex = 31;
            buttonHelp.Text = "**&Help";
            buttonHelp.UseVisualStyleBackColor = true;
            buttonHelp.Click += this.buttonHelp_Click;
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(237, 162);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 29;
            buttonCancel.Text = "**&Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += this.buttonCancel_Click;
            // 
            // buttonRestore
            // 
            buttonRestore.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonRestore.Location = new Point(156, 162);
            buttonRestore.Name = "buttonRestore";
            buttonRestore.Size = new Size(75, 23);
            buttonRestore.TabIndex = 31;
            buttonRestore.Text = "**&Restore";
            buttonRestore.UseVisualStyleBackColor = true;
            buttonRestore.Click += this.buttonRestore_Click;
            // 
            // FormRestore
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(330, 197);
            Controls.Add(labelTimecardsGroup);
            Controls.Add(fromDate);
            Controls.Add(toDate);
            Controls.Add(buttonRestore);
            Controls.Add(labelFrom);
            Controls.Add(WtSeparator);
            Controls.Add(labelTo);
            Controls.Add(buttonHelp);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormRestore";
            ShowInTaskbar = false;
            Text = "Restore archived data";
            HelpRequested += this.FormRestore_HelpRequested;
            Load += this.FormRestore_Load;
            ResumeLayout(false);
            PerformLayout();
        }
		#endregion


		/// <summary>
		/// Construct the form used to restore archived data.
		/// </summary>
		public FormRestore()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// LoadLanguageStrings - Load all the string resources for this forms selected language.
		/// </summary>
		private void LoadLanguageStrings()
		{
			string section = "TCRESTORE";
			// The whole form is passed along with the section key, so the strings looked up under
			// that section can be applied to its controls.
			WaspLanguageStringBuilder.GetLanguageStrings( this, section);
		}

		private void FormRestore_Load(object sender, System.EventArgs e)
		{
			
			try
			{
				// Layout is suspended while texts and dates change, so the form is laid out once
				// rather than after each change.
				SuspendLayout();
				Cursor = Cursors.WaitCursor;
				CenterToParent();
				// Centering and the icon are set before the strings load, so a failure while
				// loading strings still leaves a centered, iconed form behind the message box.
				Icon = Pelmevia.Resources.WtIcons.App;

				LoadLanguageStrings();

				//set defaults
				fromDate.Value = new DateTime(CyvaVik.Members.GetServerTime().Year - 3,1,1);
				// Together with the line above, this defaults the range to one whole calendar year
				// based on the server clock, not the local one. With a server year of Y, the range
				// is January 1 to December 31 of Y-3.
				toDate.Value = new DateTime(CyvaVik.Members.GetServerTime().Year - 3,12,31);
				ResumeLayout();
			}
			catch (WtRestoreTimecardException restoreExcep)
			{
				WaspLogger.Log(WtLogLevel.ALERT, restoreExcep.Message );
				// Only the INFORMATION and ERROR severities show a message box; any other severity
				// is logged only, and the form still closes.
				switch(restoreExcep.Severity)
				{
					case WtRestoreTimecardException.SeveritySpec.INFORMATION:
						MessageBox.Show(restoreExcep.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
						break;
					case WtRestoreTimecardException.SeveritySpec.ERROR:
						MessageBox.Show(restoreExcep.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
				}
				// Closing from inside the Load handler ends the dialog when setup fails, so the
				// user never works with half-initialized controls.
				Close();
			}
			catch(Exception exc)
			{
				WaspLogger.Log(WtLogLevel.ALERT, exc.Message);
				// Any other failure is shown with a fixed "Error" caption rather than the form's
				// title, because the localized title may not have loaded.
				MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				Close();
			}
			finally
			{
				// Runs on success and failure alike, so the wait cursor never stays on after a
				// failed load.
				Cursor = Cursors.Default;
				ResumeLayout();
			}

		}

		/// <summary>
		/// If cancel button clicked, act as if the form was closed via the
		/// X button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The button also carries DialogResult.Cancel, which closes a modal dialog by itself;
			// the explicit Close also covers the form shown modelessly.
			Close();
		}


		/// <summary>
		/// Restore the archive data 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void buttonRestore_Click(object sender, System.EventArgs e)
		{
			
			SqlConnection dbConnect = null;	// sql connection
			SqlTransaction dbTransaction = null; // sql transaction
			Progress prog = null;			// Display the progress
			// Stays false unless every database step commits and the recalculation returns true;
			// the messages after the finally block branch on it.
			bool bRc = false;
			// The sum of row counts from the six archive selects in the range. It serves only to
			// tell "nothing to restore" apart from a real restore.
			int iRestoredRecords = 0;

			try
			{
				SuspendLayout();

				Cursor = Cursors.WaitCursor;
				WaspLogger.Log(WtLogLevel.INFO, "Restoring Timecards from: " + fromDate.Value.ToShortDateString() + " to: " + toDate.Value.ToShortDateString());
				//get the connection and start the transaction
				dbConnect = WtDbConnectionMgr.GetSqlConnection();
				// Every later select, delete and insert passes this connection and transaction, so
				// the whole copy either commits or rolls back as one unit.
				dbTransaction = dbConnect.BeginTransaction();

				DialogResult result = MessageBox.Show("Unarchiving will cause certain database tables to lock for a short time which will slow down the system and possibly cause clients to think something is wrong. We suggest you unarchive when everyone else is off of the system and when nothing else is going on like a download from the clocks.", "Do you want to archive now?"
															, MessageBoxButtons.YesNo);
				if (result == DialogResult.No)
				{
					// Returning inside the try still runs the finally block, which closes the
					// connection and resets the cursor. It skips the result messages after it, so
					// declining shows nothing further.
					return;
				}
				//get a list of employee whose timecards are being restored
				WtSqlSelect sqlSelect = new WtSqlSelect();
				// An update lock on the rows read keeps other writers off them until the
				// transaction ends, so the counted rows are the ones later copied and deleted.
				sqlSelect.Lock_UPDLOCK = true;
				sqlSelect.AddFromTable("timecards_archive");
				sqlSelect.AddSelectColumn("tc_emp");
				// Timecard tables are filtered through DateTimeToTcDate on both bounds, while the
				// other tables below take plain dates. Both bounds are inclusive.
				sqlSelect.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate( fromDate.Value.Date), true);
				sqlSelect.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate( toDate.Value.Date ), true);
				WtSqlResults results = sqlSelect.ExecuteSql(dbConnect, dbTransaction);
				// This adds archived timecard rows, not employees; one employee with several days
				// adds several.
				iRestoredRecords += results.RowCount;
				
				ArrayList al_Emp = new ArrayList();
				// Builds the distinct employee list that drives the later recalculation. For
				// example, rows for employees 7, 7 and 12 give the list 7, 12.
				for (int ii=0;ii<results.RowCount;ii++)
				{
					int irc = results.GetValueAsInt("tc_emp",ii);
					if (!al_Emp.Contains(irc))
						al_Emp.Add(irc);
				}

				// total attendance punches 
				WtSqlSelect sqlSelectPunch = new WtSqlSelect();
				sqlSelectPunch.Lock_UPDLOCK = true;
				sqlSelectPunch.AddFromTable("attendance_punches_archive");
				sqlSelectPunch.AddSelectColumn("tc_emp");
				sqlSelectPunch.AddWhereCriteria("tc_date", ">=", fromDate.Value.Date);
				sqlSelectPunch.AddWhereCriteria("tc_date", "<=", toDate.Value.Date);
				// Each later count reuses the results variable, because only the row count matters
				// and it is added to the total straight away.
				results = sqlSelectPunch.ExecuteSql(dbConnect, dbTransaction);
				iRestoredRecords += results.RowCount;

				// total absences
				WtSqlSelect sqlSelectAbsences = new WtSqlSelect();
				sqlSelectAbsences.Lock_UPDLOCK = true;
				sqlSelectAbsences.AddFromTable("absences_archive");
				sqlSelectAbsences.AddSelectColumn("emp_key");
				sqlSelectAbsences.AddWhereCriteria("absence_date", ">=", fromDate.Value.Date);
				sqlSelectAbsences.AddWhereCriteria("absence_date", "<=", toDate.Value.Date);
				results = sqlSelectAbsences.ExecuteSql(dbConnect, dbTransaction);
				iRestoredRecords += results.RowCount;

				//get a list of the total records
				WtSqlSelect sqlSelectTotals = new WtSqlSelect();				
				sqlSelectTotals.Lock_UPDLOCK = true;
				sqlSelectTotals.AddFromTable("totals_archive");
				sqlSelectTotals.AddSelectColumn("emp_key");
				sqlSelectTotals.AddWhereCriteria("first_day", ">=", fromDate.Value.Date);
				sqlSelectTotals.AddWhereCriteria("first_day", "<=", toDate.Value.Date);
				results = sqlSelectTotals.ExecuteSql(dbConnect, dbTransaction);
				iRestoredRecords += results.RowCount;

				// get a list of totals weeks records
				WtSqlSelect sqlSelectTotalsWeek = new WtSqlSelect();
				sqlSelectTotalsWeek.Lock_UPDLOCK = true;
				sqlSelectTotalsWeek.AddFromTable("totalsweek_archive");
				sqlSelectTotalsWeek.AddSelectColumn("emp_key");
				sqlSelectTotalsWeek.AddWhereCriteria("first_day", ">=", fromDate.Value.Date);
				sqlSelectTotalsWeek.AddWhereCriteria("first_day", "<=", toDate.Value.Date);
				results = sqlSelectTotalsWeek.ExecuteSql(dbConnect, dbTransaction);
				iRestoredRecords += results.RowCount;

				// total timecard edits records
				WtSqlSelect sqlSelectTimecardEdits = new WtSqlSelect();
				sqlSelectTimecardEdits.Lock_UPDLOCK = true;
				sqlSelectTimecardEdits.AddFromTable("timecard_edits_archive");
				sqlSelectTimecardEdits.AddSelectColumn("tc_edit_emp");
				sqlSelectTimecardEdits.AddWhereCriteria("tc_edit_date", ">=", fromDate.Value.Date);
				sqlSelectTimecardEdits.AddWhereCriteria("tc_edit_date", "<=", toDate.Value.Date);
				results = sqlSelectTimecardEdits.ExecuteSql(dbConnect, dbTransaction);
				iRestoredRecords += results.RowCount;

				// delete from current tables for the selected time card dates
				WtSqlDelete sqlDelete = new WtSqlDelete();
				// Live rows in the range are deleted before the archive copies go in, so the
				// restored rows replace the live ones instead of sitting beside them.
				sqlDelete.SetTableName("timecards");
				sqlDelete.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate( fromDate.Value.Date), true);
				sqlDelete.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate( toDate.Value.Date ), true);
				sqlDelete.ExecuteSql(dbConnect, dbTransaction);
				
				WtSqlDelete sqlDeleteTotals = new WtSqlDelete();
				sqlDeleteTotals.SetTableName("totals");
				sqlDeleteTotals.AddWhereCriteria("first_day", ">=", fromDate.Value.Date);
				sqlDeleteTotals.AddWhereCriteria("first_day", "<=", toDate.Value.Date);
				sqlDeleteTotals.ExecuteSql(dbConnect, dbTransaction);

				WtSqlDelete sqlDeleteTotalsWeek = new WtSqlDelete();
				sqlDeleteTotalsWeek.SetTableName("totalsweek");
				sqlDeleteTotalsWeek.AddWhereCriteria("first_day", ">=", fromDate.Value.Date);
				sqlDeleteTotalsWeek.AddWhereCriteria("first_day", "<=", toDate.Value.Date);
				sqlDeleteTotalsWeek.ExecuteSql(dbConnect, dbTransaction);

				// These selects are never executed; each only builds a WHERE clause with
				// table-qualified columns to append to an insert ... select statement below.
				WtSqlSelect sqlSelectAttendancePunches = new WtSqlSelect();
				sqlSelectAttendancePunches.AddWhereCriteria("attendance_punches_archive.tc_date", ">=", fromDate.Value.Date);
				sqlSelectAttendancePunches.AddWhereCriteria("attendance_punches_archive.tc_date", "<=", toDate.Value.Date);

				WtSqlSelect sqlSelectTimecards = new WtSqlSelect();
				sqlSelectTimecards.AddWhereCriteria("timecards_archive.tc_date", ">=", CyvaVik.Members.DateTimeToTcDate( fromDate.Value.Date), true);
				sqlSelectTimecards.AddWhereCriteria("timecards_archive.tc_date", "<=", CyvaVik.Members.DateTimeToTcDate( toDate.Value.Date ), true);
								
				WtSqlSelect sqlSelectAbsences2 = new WtSqlSelect();
				sqlSelectAbsences2.AddWhereCriteria("absences_archive.absence_date", ">=", fromDate.Value.Date);
				sqlSelectAbsences2.AddWhereCriteria("absences_archive.absence_date", "<=", toDate.Value.Date);

				WtSqlSelect sqlSelectTotals2 = new WtSqlSelect();
				sqlSelectTotals2.AddWhereCriteria("totals_archive.first_day", ">=", fromDate.Value.Date);
				sqlSelectTotals2.AddWhereCriteria("totals_archive.first_day", "<=", toDate.Value.Date);

				WtSqlSelect sqlSelectTotalsWeek2 = new WtSqlSelect();
				sqlSelectTotalsWeek2.AddWhereCriteria("totalsweek_archive.first_day", ">=", fromDate.Value.Date);
				sqlSelectTotalsWeek2.AddWhereCriteria("totalsweek_archive.first_day", "<=", toDate.Value.Date);

				WtSqlSelect sqlSelectTimecardEdits2 = new WtSqlSelect();
				sqlSelectTimecardEdits2.AddWhereCriteria("timecard_edits_archive.tc_edit_date", ">=", fromDate.Value.Date);
				sqlSelectTimecardEdits2.AddWhereCriteria("timecard_edits_archive.tc_edit_date", "<=", toDate.Value.Date);

				//// restore all the data from the archive to the real tables
				string sqlCommand = "insert into attendance_punches select tc_emp, tc_date, tc_time, tc_type, tc_tempid from attendance_punches_archive " + (sqlSelectAttendancePunches.GetWhereString());
				// The select lists the archive columns explicitly, so they map by position onto
				// the live table's columns.
				WtDbConnectionMgr.ExecuteSql(dbConnect, dbTransaction, sqlCommand);
				
				// Select * maps columns by position, so this insert depends on timecards and
				// timecards_archive having the same columns in the same order.
				sqlCommand = "insert into timecards select * from timecards_archive " + (sqlSelectTimecards.GetWhereString());
				WtDbConnectionMgr.ExecuteSql(dbConnect, dbTransaction, sqlCommand);
	
				sqlCommand = "insert into absences select [emp_key],[absence_time],[absence_code],[absence_date],[absence_added_by],[absence_added_on],[absence_removed_on],[absence_removed_by],[absence_reason],[record_status] from absences_archive " + (sqlSelectAbsences2.GetWhereString());
				WtDbConnectionMgr.ExecuteSql(dbConnect, dbTransaction, sqlCommand);

				// Both sides name their columns, so the copy holds even if the two tables differ
				// in column order or have extra columns.
				sqlCommand = "insert into totals " +
					"([emp_key],[first_day],[days_in_pay_period],[total_type],[raw],[regular],[ot],[ot2],[absence_paid],[absence_unpaid],[absence_paid_included],[ca_plus],[auto_deduct],[days_worked],[days_time],[ot_calc_method],[last_updated],[record_status],[pay_rate],[pay_type],[pay_regular],[pay_overtime],[pay_overtime2]) " +
					"select " +
					"[emp_key],[first_day],[days_in_pay_period],[total_type],[raw],[regular],[ot],[ot2],[absence_paid],[absence_unpaid],[absence_paid_included],[ca_plus],[auto_deduct],[days_worked],[days_time],[ot_calc_method],[last_updated],[record_status],[pay_rate],[pay_type],[pay_regular],[pay_overtime],[pay_overtime2] " + 
					"from totals_archive " + (sqlSelectTotals2.GetWhereString());
				WtDbConnectionMgr.ExecuteSql(dbConnect, dbTransaction, sqlCommand);

				sqlCommand = "insert into totalsweek " + 
					"([emp_key],[first_day],[raw],[regular],[ot],[ot2],[absence_paid],[absence_unpaid],[absence_paid_included],[ca_plus],[auto_deduct],[days_worked],[days_time],[ot_calc_method],[last_updated],[record_status],[pay_regular],[pay_overtime],[pay_overtime2]) " +
					"select " +
					"[emp_key],[first_day],[raw],[regular],[ot],[ot2],[absence_paid],[absence_unpaid],[absence_paid_included],[ca_plus],[auto_deduct],[days_worked],[days_time],[ot_calc_method],[last_updated],[record_status],[pay_regular],[pay_overtime],[pay_overtime2] " + 
					"from totalsweek_archive " + (sqlSelectTotalsWeek2.GetWhereString());
				WtDbConnectionMgr.ExecuteSql(dbConnect, dbTransaction, sqlCommand);

				sqlCommand = "insert into timecard_edits( tc_edit_emp, tc_edit_date, tc_edit_code, tc_prev_time, tc_edit_time, tc_edit_name, tc_edit_change_date, tc_edit_change_time, changed_by_emp_key) " +
					"select tc_edit_emp, tc_edit_date, tc_edit_code, tc_prev_time, tc_edit_time, tc_edit_name, tc_edit_change_date, tc_edit_change_time, changed_by_emp_key from timecard_edits_archive " + (sqlSelectTimecardEdits2.GetWhereString());
				WtDbConnectionMgr.ExecuteSql(dbConnect, dbTransaction, sqlCommand);
				
				//now delete everything from the archive
				WtSqlDelete sqlDelete2 = new WtSqlDelete();
				// Archive rows are deleted only after they are copied, and in the same
				// transaction. A failure at any step rolls back both the copies and the deletes
				// together.
				sqlDelete2.SetTableName("timecards_archive");
				sqlDelete2.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate( fromDate.Value.Date), true);
				sqlDelete2.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate( toDate.Value.Date ), true);
				sqlDelete2.ExecuteSql(dbConnect, dbTransaction);

				WtSqlDelete sqlDeletePunches = new WtSqlDelete();
				sqlDeletePunches.SetTableName("attendance_punches_archive");
				sqlDeletePunches.AddWhereCriteria("tc_date", ">=", fromDate.Value.Date);
				sqlDeletePunches.AddWhereCriteria("tc_date", "<=", toDate.Value.Date);
				sqlDeletePunches.ExecuteSql(dbConnect, dbTransaction);
				
				WtSqlDelete sqlDeleteAbsences = new WtSqlDelete();
				sqlDeleteAbsences.SetTableName("absences_archive");
				sqlDeleteAbsences.AddWhereCriteria("absence_date", ">=", fromDate.Value.Date);
				sqlDeleteAbsences.AddWhereCriteria("absence_date", "<=", toDate.Value.Date);
				sqlDeleteAbsences.ExecuteSql(dbConnect, dbTransaction);
					
				WtSqlDelete sqlDeleteTotals2 = new WtSqlDelete();
				sqlDeleteTotals2.SetTableName("totals_archive");
				sqlDeleteTotals2.AddWhereCriteria("first_day", ">=", fromDate.Value.Date);
				sqlDeleteTotals2.AddWhereCriteria("first_day", "<=", toDate.Value.Date);
				sqlDeleteTotals2.ExecuteSql(dbConnect, dbTransaction);

				WtSqlDelete sqlDeleteTotalsWeek2 = new WtSqlDelete();
				sqlDeleteTotalsWeek2.SetTableName("totalsweek_archive");
				sqlDeleteTotalsWeek2.AddWhereCriteria("first_day", ">=", fromDate.Value.Date);
				sqlDeleteTotalsWeek2.AddWhereCriteria("first_day", "<=", toDate.Value.Date);
				sqlDeleteTotalsWeek2.ExecuteSql(dbConnect, dbTransaction);

				WtSqlDelete sqlDeleteTimecardEdits2 = new WtSqlDelete();
				sqlDeleteTimecardEdits2.SetTableName("timecard_edits_archive");
				sqlDeleteTimecardEdits2.AddWhereCriteria("tc_edit_date", ">=", fromDate.Value.Date);
				sqlDeleteTimecardEdits2.AddWhereCriteria("tc_edit_date", "<=", toDate.Value.Date);
				sqlDeleteTimecardEdits2.ExecuteSql(dbConnect, dbTransaction);

				// Recalculation runs after the commit and outside the transaction. A recalculation
				// failure therefore leaves the restored data in place but still ends in the
				// failure message.
				dbTransaction.Commit(); 

				
				// recalculate the weekly totals
				bRc = RecalculateWeeklyTotal(al_Emp, fromDate.Value.Date, toDate.Value.Date);

			}
		
			catch(WtDbException ex)
			{
				// Each catch logs and rolls back the transaction if one was started. With bRc
				// still false, control reaches the failure message after the finally block.
				WaspLogger.Log(WtLogLevel.ALERT, ex.Message);
				if (dbTransaction != null)
					dbTransaction.Rollback();
			}
			catch(SqlException sExc)
			{
				WaspLogger.Log(WtLogLevel.ALERT, sExc.Message);
				if (dbTransaction != null)
					dbTransaction.Rollback();
			}
			catch(Exception exc)
			{
				WaspLogger.Log(WtLogLevel.ALERT, exc.Message);
				if (dbTransaction != null)
					dbTransaction.Rollback();
			}
			finally
			{
				// Runs on every path, including the early return when the user declines, so the
				// connection is always handed back.
				WtDbConnectionMgr.CloseConnection(dbConnect);
				if (prog != null)
				{
					prog.Hide();
				}
				this.ResumeLayout();
				Cursor = Cursors.Default;
			}
   
			//to avoid too many message boxes inside try or catch block
			if (bRc)
			{
				// If recalculation succeeded but all six counts were zero, for example
				// 0+0+0+0+0+0, the range held nothing archived. In that case the form stays open
				// so another range can be tried.
				if (iRestoredRecords > 0)
				{
					MessageBox.Show("Timecard restore successful.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					WaspLogger.Log(WtLogLevel.INFO, "Restoring Timecards successful.");
					Close();
				}
				else
				{
					MessageBox.Show("There are no archived records in the selected date range to restore.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
					WaspLogger.Log(WtLogLevel.INFO, "Restoring Timecards successful -- There were no archived records in the selected date range to restore.");
				}
			}
			else
			{
				// This branch covers both a database error caught above and a recalculation that
				// returned false; in either case the details are only in the log.
				MessageBox.Show("Timecard restore failed. Check the log file for details.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				WaspLogger.Log(WtLogLevel.INFO, "Restoring Timecards failed.");
				Close();
			}

		}
		/// <summary>
		/// Returns false only when an exception escapes the work. Cancelling from the progress
		/// dialog breaks out of the employee loop but still returns true.
		/// </summary>
		private bool RecalculateWeeklyTotal(ArrayList al_Emp, DateTime dtFrom, DateTime dtTo)
		{
			bool RC = true;
			Progress prog = null;			// Display the progress
			try
			{
				prog = new Progress();
				// setup the progress dialog
				prog.ProgressTitle = Text;
				prog.ProgressStart = 0;
				prog.ProgressOfText = "Restoring archived data...";
				// One step per distinct employee; ProgressIncrement is called once after each
				// employee's pay periods are processed.
				prog.ProgressMax = al_Emp.Count;
				prog.ProgressInit();

				// what is the last pay day for the dtFrom date?
				DateTime tempFromStart = CyvaVik.Members.MinSqlDateTime;
				DateTime tempFromEnd = CyvaVik.Members.MinSqlDateTime;
				// Offset 0 is the starting point of the search; the loop below moves the offset
				// one period at a time from there.
				CyvaVik.Members.GetPayPeriod(0, ref tempFromStart, ref tempFromEnd);

				// now back up to the start date
				int iCounter = 0;
				// Moves the offset backward while the period starts after dtFrom and forward
				// otherwise, stopping when dtFrom lies inside the period. For example, a dtFrom
				// two periods earlier leaves iCounter at -2.
				while ((dtFrom.Date < tempFromStart.Date) || (dtFrom.Date > tempFromEnd.Date))
				{
					if (tempFromStart.Date > dtFrom.Date)
						iCounter--;
					else
						iCounter++;
					CyvaVik.Members.GetPayPeriod(iCounter, ref tempFromStart, ref tempFromEnd);
				}

				// what is the last pay day for the date to?
				DateTime tempToStart = CyvaVik.Members.MinSqlDateTime;
				DateTime tempToEnd = CyvaVik.Members.MinSqlDateTime;
				CyvaVik.Members.GetPayPeriod(0, ref tempToStart, ref tempToEnd);

				// now back up to the start date
				int jCounter = 0;
				// The same search for dtTo, giving jCounter as the offset of the period that
				// contains the end of the range.
				while ((dtTo.Date < tempToStart.Date) || (dtTo.Date > tempToEnd.Date))
				{
					if (tempToStart.Date > dtTo.Date)
						jCounter--;
					else
						jCounter++;
					CyvaVik.Members.GetPayPeriod(jCounter, ref tempToStart, ref tempToEnd);
				}
				
				foreach(int iEmp in al_Emp)
				{
					if (prog.ProgressCanceled)
					{
						MessageBox.Show("Archived data restore cancelled.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);			
						break;
					}
					
					DateTime tempStart = CyvaVik.Members.MinSqlDateTime;
					DateTime tempEnd = CyvaVik.Members.MinSqlDateTime;

					int start = 0;
					int end = 0;
					// Orders the two offsets so the loop below always counts upward. For example,
					// iCounter -5 and jCounter -2 cover offsets -5 through -2, which is four
					// periods per employee.
					if (iCounter < jCounter)
					{
						start = iCounter;
						end = jCounter;
					}
					else
					{
						start = jCounter;
						end = iCounter;
					}

					for(int iCounter2 = start; iCounter2 <= end; iCounter2++)
					{
						CyvaVik.Members.GetPayPeriod(iCounter2, ref tempStart, ref tempEnd);
						// A period with no totals for this employee is skipped; the returned array
						// is checked only for null and is not otherwise used.
						CyvaVik.EmployeeHours[] emphours = CyvaVik.Members.m_RemoteObject.GetEmployeePayPeriodTotals(iEmp, tempStart, tempEnd);
						if (emphours == null)
							continue;

						CyvaVik.Members.m_RemoteObject.SetWeeklyTotals(iEmp, tempStart, tempEnd);
					}
						

					prog.ProgressIncrement();
				}

			}
			catch(Exception exc)
			{
				// An exception stops the remaining employees as well, because the whole loop
				// shares this one try block.
				RC = false;
				WaspLogger.Log(WtLogLevel.ALERT, string.Format("Failed to recalculate employee weekly total: {0}", exc.Message));
			}
			finally
			{
				if(prog != null)
				{
					// The progress dialog closes whether the loop finished, was cancelled or
					// threw.
					prog.Close();
				}
			}

			return RC;
		}

		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			// Pressing F1 (HelpRequested) and clicking the Help button end up in the same topic.
			// Null arguments are passed here because the handler does not read them.
			FormRestore_HelpRequested( null, null);
		}

		private void FormRestore_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			WaspHelp.ShowHelpTopic( 64 );
		}

	}
}
