/*
 * A modal dialog that edits the WtSMTPConfig it holds. The Load handler copies the object's
 * server, port, SSL flag, credential flag, user name and password into the controls, and the OK
 * handler copies the controls back into the same object, so the caller reads SMTPConfiguration
 * after ShowDialog returns OK. Cancel runs no handler, so the object keeps the values it had.
 * changeCheckedCredentials keeps the check box and the user and password boxes in step, both when
 * the form loads and each time the box is ticked or cleared.
 */
using System;
using System.Windows.Forms;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Edits the SMTP settings in SMTPConfiguration: the caller fills it before ShowDialog, the dialog shows
	/// it when it opens and writes the edited values back into it on OK (Cancel leaves it as it was).
	/// The user name and password can only be edited while "use credentials" is ticked.
	/// </summary>
	public class WtFormSMTPConfig : System.Windows.Forms.Form
	{
		private WtSMTPConfig m_SMTPConfiguration = new WtSMTPConfig();
		private int m_nHelpTopicID = 0;

		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.TextBox tbServer;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.NumericUpDown numPort;
		private System.Windows.Forms.CheckBox chkSSL;
		private System.Windows.Forms.CheckBox chkCredentials;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.TextBox tbUser;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;

		public WtFormSMTPConfig()
		{
			InitializeComponent();
		}

		public WtSMTPConfig SMTPConfiguration
		{
			get { return m_SMTPConfiguration; }
		}

		public int HelpTopicID
		{
			get { return m_nHelpTopicID; }
			set { m_nHelpTopicID = value; }
		}

		/// <summary>
		/// Ticks or clears "use credentials" and enables the user name and password to match.
		/// </summary>
		public void changeCheckedCredentials(bool bUseCredentials)
		{
			chkCredentials.Checked = bUseCredentials;
			tbUser.Enabled = bUseCredentials;
			tbPassword.Enabled = bUseCredentials;
		}

		private void WtFormSMTPConfig_Load(object sender, System.EventArgs e)
		{
			tbServer.Text = m_SMTPConfiguration.SmtpMailServer;
			// NumericUpDown throws when Value falls outside Minimum..Maximum, so the stored port
			// is clamped to 1..65535 first. For example, a stored 0 shows as 1 and 70000 shows as
			// 65535, and OK then saves the clamped value.
			numPort.Value = Math.Max(numPort.Minimum, Math.Min(numPort.Maximum, m_SMTPConfiguration.SmtpPort));
			chkSSL.Checked = m_SMTPConfiguration.UseSSL;
			tbUser.Text = m_SMTPConfiguration.SmtpUser;
			tbPassword.Text = m_SMTPConfiguration.SmtpPassword;
			// This runs after the text boxes are filled, so their enabled state follows the stored
			// flag. Setting Checked raises CheckedChanged only when the value changes, and that
			// handler repeats this same call.
			changeCheckedCredentials(m_SMTPConfiguration.UseCredentials);
		}

		private void chkCredentials_CheckedChanged(object sender, System.EventArgs e)
		{
			changeCheckedCredentials(chkCredentials.Checked);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			m_SMTPConfiguration.SmtpMailServer = tbServer.Text.Trim();
			m_SMTPConfiguration.SmtpPort = (int)numPort.Value;
			m_SMTPConfiguration.UseSSL = chkSSL.Checked;
			// The user name and password below are saved even when credentials are off, so they
			// are still there if the box is ticked again.
			m_SMTPConfiguration.UseCredentials = chkCredentials.Checked;
			m_SMTPConfiguration.SmtpUser = tbUser.Text.Trim();
			// The password is stored as typed, spaces included, unlike the server and user name.
			m_SMTPConfiguration.SmtpPassword = tbPassword.Text;
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			WaspHelp.ShowHelpTopic(m_nHelpTopicID);
		}

		private void InitializeComponent()
		{
			this.lblServer = new System.Windows.Forms.Label();
			this.tbServer = new System.Windows.Forms.TextBox();
			this.lblPort = new System.Windows.Forms.Label();
			this.numPort = new System.Windows.Forms.NumericUpDown();
			this.chkSSL = new System.Windows.Forms.CheckBox();
			this.chkCredentials = new System.Windows.Forms.CheckBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.tbUser = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
			this.SuspendLayout();
			this.lblServer.Location = new System.Drawing.Point(12, 15);
			this.lblServer.Size = new System.Drawing.Size(110, 16);
			this.lblServer.Text = "SMTP server:";
			this.tbServer.Location = new System.Drawing.Point(128, 12);
			this.tbServer.Size = new System.Drawing.Size(200, 20);
			this.lblPort.Location = new System.Drawing.Point(12, 45);
			this.lblPort.Size = new System.Drawing.Size(110, 16);
			this.lblPort.Text = "Port:";
			this.numPort.Location = new System.Drawing.Point(128, 42);
			this.numPort.Minimum = 1;
			this.numPort.Maximum = 65535;
			this.numPort.Size = new System.Drawing.Size(80, 20);
			this.numPort.Value = 25;
			this.chkSSL.Location = new System.Drawing.Point(128, 70);
			this.chkSSL.Size = new System.Drawing.Size(200, 20);
			this.chkSSL.Text = "Use SSL";
			this.chkCredentials.Location = new System.Drawing.Point(12, 98);
			this.chkCredentials.Size = new System.Drawing.Size(316, 20);
			this.chkCredentials.Text = "The server requires a user name and password";
			this.chkCredentials.CheckedChanged += new System.EventHandler(this.chkCredentials_CheckedChanged);
			this.lblUser.Location = new System.Drawing.Point(12, 129);
			this.lblUser.Size = new System.Drawing.Size(110, 16);
			this.lblUser.Text = "User name:";
			this.tbUser.Location = new System.Drawing.Point(128, 126);
			this.tbUser.Size = new System.Drawing.Size(200, 20);
			this.lblPassword.Location = new System.Drawing.Point(12, 159);
			this.lblPassword.Size = new System.Drawing.Size(110, 16);
			this.lblPassword.Text = "Password:";
			this.tbPassword.Location = new System.Drawing.Point(128, 156);
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(200, 20);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(91, 194);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(172, 194);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnHelp.Location = new System.Drawing.Point(253, 194);
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.Text = "&Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 229);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblServer, this.tbServer, this.lblPort, this.numPort, this.chkSSL, this.chkCredentials, this.lblUser, this.tbUser, this.lblPassword, this.tbPassword, this.btnOK, this.btnCancel, this.btnHelp });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Mail Configuration";
			this.Load += new System.EventHandler(this.WtFormSMTPConfig_Load);
			((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
