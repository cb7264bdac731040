using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// The log-in form shown at start-up when the program requires a log-in: a user name and a password.
	/// </summary>
	public class WtLogin : DatabaseLogin
	{
		public WtLogin()
		{
			this.Text = "Log In";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}

		public string UserName
		{
			get { return tbLogin.Text; }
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
	}
}
