/*
 * A dialog that picks a date range, by default from one year ago to one month ago. On Archive it
 * passes both dates, with the time of day cut off, to TimecardUpdateRules.ArchiveTimecards and
 * reports the result code. The Archive button has no DialogResult, so the dialog stays open after
 * each attempt; only Close or Escape ends it.
 */
using System;
using System.Windows.Forms;
using Pelmevia.NorlaNor.Rules;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Moves the timecards, punches, absences, totals and edit records of a date range into the archive tables
	/// (TimecardUpdateRules.ArchiveTimecards); FormRestore brings them back.
	/// </summary>
	public class FormArchive : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.DateTimePicker dtFrom;
		private System.Windows.Forms.Label lblTo;
		private System.Windows.Forms.DateTimePicker dtTo;
		private System.Windows.Forms.Button btnArchive;
		private System.Windows.Forms.Button btnClose;

		public FormArchive()
		{
			InitializeComponent();
			dtFrom.Value = DateTime.Today.AddYears(-1);
			dtTo.Value = DateTime.Today.AddMonths(-1);
		}

		private void btnArchive_Click(object sender, System.EventArgs e)
		{
			// Equal dates are accepted as a one-day range; only a reversed range is refused,
			// before any database call.
			if (dtTo.Value.Date < dtFrom.Value.Date)
			{
				MessageBox.Show("The end date must not be before the start date.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			this.Cursor = Cursors.WaitCursor;
			int nResult = TimecardUpdateRules.ArchiveTimecards(dtFrom.Value.Date, dtTo.Value.Date);
			this.Cursor = Cursors.Default;

			// Only 1 and -1 get their own messages; every other return code is reported as a
			// failure.
			if (nResult == 1)
				MessageBox.Show("Timecard archive successful.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			else if (nResult == -1)
				MessageBox.Show("Some of the records in the selected date range are already archived. Nothing was archived.", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			else
				MessageBox.Show("Timecard archive failed. Check the log file for details.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void InitializeComponent()
		{
			this.lblFrom = new System.Windows.Forms.Label();
			this.dtFrom = new System.Windows.Forms.DateTimePicker();
			this.lblTo = new System.Windows.Forms.Label();
			this.dtTo = new System.Windows.Forms.DateTimePicker();
			this.btnArchive = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblFrom.Location = new System.Drawing.Point(12, 15);
			this.lblFrom.Size = new System.Drawing.Size(100, 16);
			this.lblFrom.Text = "Archive from:";
			this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtFrom.Location = new System.Drawing.Point(118, 12);
			this.dtFrom.Size = new System.Drawing.Size(150, 20);
			this.lblTo.Location = new System.Drawing.Point(12, 45);
			this.lblTo.Size = new System.Drawing.Size(100, 16);
			this.lblTo.Text = "Archive to:";
			this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtTo.Location = new System.Drawing.Point(118, 42);
			this.dtTo.Size = new System.Drawing.Size(150, 20);
			this.btnArchive.Location = new System.Drawing.Point(112, 78);
			this.btnArchive.Size = new System.Drawing.Size(75, 23);
			this.btnArchive.Text = "Archive";
			this.btnArchive.Click += new System.EventHandler(this.btnArchive_Click);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(193, 78);
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(284, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblFrom, this.dtFrom, this.lblTo, this.dtTo, this.btnArchive, this.btnClose });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Archive Timecards";
			this.ResumeLayout(false);
		}
	}
}
