/*
 * Sends a WtEmailMessage over SMTP. The host, port, SSL flag and log-on come from
 * LoadFromConfiguration, or from SetServerSettings and SetUserSettings, and are kept in fields
 * that SendMail reads, so they must be set before SendMail is called.
 */
using System;
using System.Net;
using System.Net.Mail;

namespace Pelmevia.Utility.Email
{
	/// <summary>
	/// Sends WtEmailMessages through the configured SMTP server (System.Net.Mail.SmtpClient).
	/// A message without a sender is sent from the SMTP user name. SendMail gives false, and
	/// logs why, when the message cannot be sent.
	/// </summary>
	public class WtSMTPMail
	{
		string m_sHost = string.Empty;
		int m_nPort = 25;
		bool m_bSSL = false;
		string m_sUser = string.Empty;
		string m_sPassword = string.Empty;
		/// <summary>
		/// Without this flag the client gets no credentials. SetUserSettings always sets it;
		/// LoadFromConfiguration copies it from the config.
		/// </summary>
		bool m_bUseCredentials = false;

		public void LoadFromConfiguration(WtSMTPConfig config)
		{
			SetServerSettings(config.SmtpMailServer, config.SmtpPort, config.UseSSL);
			m_sUser = config.SmtpUser ?? string.Empty;
			m_sPassword = config.SmtpPassword ?? string.Empty;
			m_bUseCredentials = config.UseCredentials;
		}

		public void SetServerSettings(string host, int port, bool ssl)
		{
			m_sHost = host ?? string.Empty;
			m_nPort = port;
			m_bSSL = ssl;
		}

		/// <summary>Log on to the server with this user and (plain) password.</summary>
		public void SetUserSettings(string user, string password)
		{
			m_sUser = user ?? string.Empty;
			m_sPassword = password ?? string.Empty;
			m_bUseCredentials = true;
		}

		public bool SendMail(WtEmailMessage message)
		{
			try
			{
				// If both the message's sender and the user name are empty, MailAddress throws,
				// and SendMail returns false.
				string sFrom = string.IsNullOrEmpty(message.From) ? m_sUser : message.From;

				using (MailMessage mail = new MailMessage())
				{
					mail.From = new MailAddress(sFrom);
					foreach (string s in message.To)
					{
						mail.To.Add(s);
					}
					foreach (string s in message.CC)
					{
						mail.CC.Add(s);
					}
					foreach (string s in message.BCC)
					{
						mail.Bcc.Add(s);
					}
					mail.Subject = message.Subject ?? string.Empty;
					mail.Body = message.Body ?? string.Empty;
					foreach (string sFile in message.Attachments)
					{
						// A path that cannot be opened throws here, so nothing is sent. Disposing
						// the MailMessage releases the attachment files.
						mail.Attachments.Add(new Attachment(sFile));
					}

					using (SmtpClient client = new SmtpClient(m_sHost, m_nPort))
					{
						client.EnableSsl = m_bSSL;
						client.DeliveryMethod = SmtpDeliveryMethod.Network;
						if (m_bUseCredentials)
						{
							client.Credentials = new NetworkCredential(m_sUser, m_sPassword);
						}
						client.Send(mail);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				// A null message fails first at message.From and lands here. The null check keeps
				// the log line itself from throwing.
				WaspLogger.Log(WtLogLevel.Error, "Unable to send the e-mail \"" + (message == null ? "" : message.Subject) + "\" through " + m_sHost + ":" + m_nPort.ToString() + ": " + ex.Message);
				return false;
			}
		}
	}
}
