/*
 * A fixed dialog whose public tbNewKey holds the typed key for the caller to read after ShowDialog
 * returns OK. Escape or Cancel returns Cancel.
 */
using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Asks for a licence key to add; ManageLicenses checks the key.
	/// </summary>
	public class NewLicense : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblKey;
		public System.Windows.Forms.TextBox tbNewKey;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public NewLicense()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblKey = new System.Windows.Forms.Label();
			this.tbNewKey = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblKey.Location = new System.Drawing.Point(12, 9);
			this.lblKey.Size = new System.Drawing.Size(300, 16);
			this.lblKey.Text = "Enter the new license key:";
			this.tbNewKey.Location = new System.Drawing.Point(12, 28);
			this.tbNewKey.Size = new System.Drawing.Size(300, 20);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(156, 60);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(237, 60);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(324, 95);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblKey, this.tbNewKey, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New License";
			this.ResumeLayout(false);
		}
	}
}
