/*
 * Shows a topmost, modeless progress window that a caller drives from its own loop: set the public
 * fields, call ProgressInit, then step with ProgressIncrement or ProgressValue and check
 * ProgressCanceled. Every update refreshes the label and calls Application.DoEvents, which lets
 * the Cancel click run and set the flag mid-loop.
 */
using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// The progress dialog of long operations: "Title n of max", a bar and a Cancel button.
	/// </summary>
	public class Progress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblProgress;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button btnCancel;

		public string ProgressTitle = "";
		public string ProgressOfText = "of";
		public int ProgressStart;
		public int ProgressMax;
		public bool ProgressCanceled;
		// Closes the dialog by itself once the last step is counted.
		public bool KeepOpenUntilOver;

		public Progress()
		{
			InitializeComponent();
		}

		public double ProgressValue
		{
			get { return progressBar.Value; }
			set
			{
				// Truncates to int and clamps into the bar's range, e.g. 7.9 with range 0..5 gives
				// 5.
				progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, (int)value));
				UpdateProgress();
			}
		}

		public void DisableCancelButton()
		{
			btnCancel.Enabled = false;
		}

		public void ProgressInit()
		{
			ProgressCanceled = false;
			progressBar.Minimum = ProgressStart;
			// A ProgressMax below ProgressStart collapses the range, e.g. start 5 and max 3 give
			// 5..5.
			progressBar.Maximum = Math.Max(ProgressStart, ProgressMax);
			progressBar.Value = ProgressStart;
			this.Text = ProgressTitle;
			this.Show();
			UpdateProgress();
		}

		public void ProgressIncrement()
		{
			if (progressBar.Value < progressBar.Maximum)
				progressBar.Value++;
			UpdateProgress();
			if (KeepOpenUntilOver && progressBar.Value >= progressBar.Maximum)
				this.Close();
		}

		private void UpdateProgress()
		{
			lblProgress.Text = ProgressTitle + " " + progressBar.Value + " " + ProgressOfText + " " + progressBar.Maximum;
			Application.DoEvents();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			ProgressCanceled = true;
		}

		private void InitializeComponent()
		{
			this.lblProgress = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblProgress.Location = new System.Drawing.Point(12, 12);
			this.lblProgress.Size = new System.Drawing.Size(360, 16);
			this.progressBar.Location = new System.Drawing.Point(12, 34);
			this.progressBar.Size = new System.Drawing.Size(360, 20);
			this.btnCancel.Location = new System.Drawing.Point(297, 64);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.ClientSize = new System.Drawing.Size(384, 99);
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblProgress, this.progressBar, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
