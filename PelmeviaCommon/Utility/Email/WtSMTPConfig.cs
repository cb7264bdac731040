/*
 * Holds the SMTP server settings as a serializable set of values with defaults: no server, port
 * 25, no credentials and no SSL.
 */
using System;

namespace Pelmevia.Utility.Email
{
	/// <summary>The SMTP server settings (SmtpPassword in plain text).</summary>
	[Serializable]
	public class WtSMTPConfig
	{
		string m_sSmtpMailServer = string.Empty;
		/// <summary>
		/// Defaults to 25, the standard SMTP port; nothing here checks the range.
		/// </summary>
		int m_nSmtpPort = 25;
		string m_sSmtpUser = string.Empty;
		string m_sSmtpPassword = string.Empty;
		/// <summary>
		/// User and password are stored regardless of this flag; this class does not tie them
		/// together.
		/// </summary>
		bool m_bUseCredentials = false;
		bool m_bUseSSL = false;

		public string SmtpMailServer
		{
			get { return m_sSmtpMailServer; }
			set { m_sSmtpMailServer = value; }
		}

		public int SmtpPort
		{
			get { return m_nSmtpPort; }
			set { m_nSmtpPort = value; }
		}

		public string SmtpUser
		{
			get { return m_sSmtpUser; }
			set { m_sSmtpUser = value; }
		}

		public string SmtpPassword
		{
			get { return m_sSmtpPassword; }
			set { m_sSmtpPassword = value; }
		}

		public bool UseCredentials
		{
			get { return m_bUseCredentials; }
			set { m_bUseCredentials = value; }
		}

		public bool UseSSL
		{
			get { return m_bUseSSL; }
			set { m_bUseSSL = value; }
		}
	}
}
