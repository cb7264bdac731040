/*
 * A dialog that edits the current user's Options values "Time Server Name" and "Time Server Port"
 * through WaspRegistry. The constructor loads them, defaulting to an empty name and port 10002,
 * and OK writes them back; Cancel writes nothing.
 */
using System;
using System.Windows.Forms;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Sets the name and port of the Time Server (the current user's Options "Time Server Name" and "Time Server Port").
	/// </summary>
	public class FormServiceSettings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox tbServer;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.NumericUpDown numPort;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public FormServiceSettings()
		{
			InitializeComponent();
			tbServer.Text = WaspRegistry.GetCurrentUserRegistryValueAsString("Options", "Time Server Name", "");
			numPort.Value = WaspRegistry.GetCurrentUserRegistryValueAsInt("Options", "Time Server Port", 10002);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// This runs in OK's Click handler before the form closes with DialogResult.OK, so
			// nothing is saved on Cancel. The name is saved trimmed.
			WaspRegistry.SetCurrentUserRegistryValue("Options", "Time Server Name", tbServer.Text.Trim());
			// numPort's Maximum of 65535 bounds the value, and its decimal is cast to int for
			// storage.
			WaspRegistry.SetCurrentUserRegistryValue("Options", "Time Server Port", (int)numPort.Value);
		}

		private void InitializeComponent()
		{
			this.lblServer = new System.Windows.Forms.Label();
			this.tbServer = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.numPort = new System.Windows.Forms.NumericUpDown();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
			this.SuspendLayout();
			this.lblServer.Location = new System.Drawing.Point(12, 15);
			this.lblServer.Size = new System.Drawing.Size(110, 16);
			this.lblServer.Text = "Time Server name:";
			this.tbServer.Location = new System.Drawing.Point(128, 12);
			this.tbServer.Size = new System.Drawing.Size(170, 20);
			this.lblPort.Location = new System.Drawing.Point(12, 45);
			this.lblPort.Size = new System.Drawing.Size(110, 16);
			this.lblPort.Text = "Time Server port:";
			this.numPort.Location = new System.Drawing.Point(128, 42);
			this.numPort.Maximum = 65535;
			this.numPort.Size = new System.Drawing.Size(80, 20);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(142, 78);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(223, 78);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(314, 113);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblServer, this.tbServer, this.lblPort, this.numPort, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Text = "Time Server";
			((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
