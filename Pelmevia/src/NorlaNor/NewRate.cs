/*
 * A fixed-size prompt for a rate and its effective date. tbRate and dtEffective are public, so
 * callers read the raw text and date themselves, since nothing here checks them.
 */
using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Asks for a new pay rate and the date it takes effect.
	/// </summary>
	public class NewRate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblRate;
		public System.Windows.Forms.TextBox tbRate;
		private System.Windows.Forms.Label lblEffective;
		public System.Windows.Forms.DateTimePicker dtEffective;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public NewRate()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblRate = new System.Windows.Forms.Label();
			this.tbRate = new System.Windows.Forms.TextBox();
			this.lblEffective = new System.Windows.Forms.Label();
			this.dtEffective = new System.Windows.Forms.DateTimePicker();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblRate.Location = new System.Drawing.Point(12, 15);
			this.lblRate.Size = new System.Drawing.Size(100, 16);
			this.lblRate.Text = "Rate:";
			this.tbRate.Location = new System.Drawing.Point(118, 12);
			this.tbRate.Size = new System.Drawing.Size(150, 20);
			this.lblEffective.Location = new System.Drawing.Point(12, 45);
			this.lblEffective.Size = new System.Drawing.Size(100, 16);
			this.lblEffective.Text = "Effective date:";
			this.dtEffective.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtEffective.Location = new System.Drawing.Point(118, 42);
			this.dtEffective.Size = new System.Drawing.Size(150, 20);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(112, 78);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(193, 78);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(284, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblRate, this.tbRate, this.lblEffective, this.dtEffective, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Rate";
			this.ResumeLayout(false);
		}
	}
}
