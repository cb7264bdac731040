using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// The log-in form shown at start-up when the program requires a log-in.
	/// </summary>
	public class WtLogin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public WtLogin()
		{
			InitializeComponent();
		}

		public string UserName
		{
			get { return tbUserName.Text; }
		}

		public string GetPassword
		{
			get { return tbPassword.Text; }
		}

		/// <summary>
		/// The support ("su") password of the day. Its algorithm is not in the code: no password is made,
		/// so the "su" log-in is always refused.
		/// </summary>
		public string getRollingPassword(int nLength)
		{
			return null;
		}

		private void InitializeComponent()
		{
			this.lblUserName = new System.Windows.Forms.Label();
			this.tbUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblUserName.Location = new System.Drawing.Point(12, 15);
			this.lblUserName.Size = new System.Drawing.Size(80, 16);
			this.lblUserName.Text = "User name:";
			this.tbUserName.Location = new System.Drawing.Point(98, 12);
			this.tbUserName.Size = new System.Drawing.Size(170, 20);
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblUserName, this.tbUserName, this.lblPassword, this.tbPassword, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Log In";
			this.ResumeLayout(false);
		}
	}
}
