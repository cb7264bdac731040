/*
 * A fixed login dialog. The caller reads the public tbLogin and tbPassword after ShowDialog, which
 * returns OK on Enter or OK and Cancel on Escape or Cancel; the password shows as asterisks.
 */
using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Asks for the SQL Server login and password when the saved ones are refused.
	/// </summary>
	public class DatabaseLogin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblLogin;
		public System.Windows.Forms.TextBox tbLogin;
		private System.Windows.Forms.Label lblPassword;
		public System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public DatabaseLogin()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblLogin = new System.Windows.Forms.Label();
			this.tbLogin = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblLogin.Location = new System.Drawing.Point(12, 15);
			this.lblLogin.Size = new System.Drawing.Size(80, 16);
			this.lblLogin.Text = "Login:";
			this.tbLogin.Location = new System.Drawing.Point(98, 12);
			this.tbLogin.Size = new System.Drawing.Size(170, 20);
			this.lblPassword.Location = new System.Drawing.Point(12, 45);
			this.lblPassword.Size = new System.Drawing.Size(80, 16);
			this.lblPassword.Text = "Password:";
			this.tbPassword.Location = new System.Drawing.Point(98, 42);
			this.tbPassword.PasswordChar = '*';
			this.tbPassword.Size = new System.Drawing.Size(170, 20);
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblLogin, this.tbLogin, this.lblPassword, this.tbPassword, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Database Login";
			this.ResumeLayout(false);
		}
	}
}
