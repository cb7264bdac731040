using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Pelmevia.Utility.Email;
using Xunit;

namespace Pelmevia.Tests.Utility
{
	/// <summary>A queued message goes to the configured SMTP server with its recipients, subject and attachment.</summary>
	public class WtSMTPMailTests
	{
		/// <summary>Takes one SMTP session on 127.0.0.1 and keeps what the client sent.</summary>
		sealed class OneMessageSmtp
		{
			readonly TcpListener m_Listener = new TcpListener(IPAddress.Loopback, 0);
			readonly Thread m_Thread;
			public readonly StringBuilder Received = new StringBuilder();

			public OneMessageSmtp()
			{
				m_Listener.Start();
				m_Thread = new Thread(Serve);
				m_Thread.IsBackground = true;
				m_Thread.Start();
			}

			public int Port
			{
				get { return ((IPEndPoint)m_Listener.LocalEndpoint).Port; }
			}

			public void Wait()
			{
				m_Thread.Join(10000);
				m_Listener.Stop();
			}

			void Serve()
			{
				using (TcpClient client = m_Listener.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
				using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII))
				{
					writer.NewLine = "\r\n";
					writer.AutoFlush = true;
					writer.WriteLine("220 test");
					bool bData = false;
					string sLine;
					while ((sLine = reader.ReadLine()) != null)
					{
						Received.AppendLine(sLine);
						if (bData)
						{
							if (sLine == ".")
							{
								bData = false;
								writer.WriteLine("250 queued");
							}
							continue;
						}
						string sCmd = sLine.ToUpperInvariant();
						if (sCmd.StartsWith("EHLO"))
						{
							writer.WriteLine("250 test");
						}
						else if (sCmd.StartsWith("DATA"))
						{
							bData = true;
							writer.WriteLine("354 go on");
						}
						else if (sCmd.StartsWith("QUIT"))
						{
							writer.WriteLine("221 bye");
							break;
						}
						else
						{
							writer.WriteLine("250 ok");
						}
					}
				}
			}
		}

		[Fact]
		public void MessageArrivesAtTheConfiguredServer()
		{
			OneMessageSmtp server = new OneMessageSmtp();
			string sAttachment = Path.Combine(Path.GetTempPath(), "PelmeviaReport" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(sAttachment, "report rows");
			try
			{
				WtSMTPConfig config = new WtSMTPConfig();
				config.SmtpMailServer = "127.0.0.1";
				config.SmtpPort = server.Port;
				WtSMTPMail sender = new WtSMTPMail();
				sender.LoadFromConfiguration(config);

				WtEmailMessage msg = new WtEmailMessage();
				WtEmailMessage.PushEmailParam((int)WEmailAddress.AddressType.FROM, "service@example.com", ref msg);
				WtEmailMessage.PushEmailParam((int)WEmailAddress.AddressType.TO, "manager@example.com", ref msg);
				WtEmailMessage.PushEmailParam((int)WEmailAddress.AddressType.TO, "manager@example.com", ref msg);
				WtEmailMessage.PushEmailParam((int)WEmailAddress.AddressType.CC, "", ref msg);
				msg.Subject = "Scheduled report";
				msg.Body = "The report is attached.";
				msg.Attachments.Add(sAttachment);

				Assert.Single(msg.To);
				Assert.Empty(msg.CC);
				Assert.True(sender.SendMail(msg));
				server.Wait();

				string sSession = server.Received.ToString();
				Assert.Contains("MAIL FROM:<service@example.com>", sSession);
				Assert.Contains("RCPT TO:<manager@example.com>", sSession);
				Assert.Contains("Subject: Scheduled report", sSession);
				Assert.Contains(Path.GetFileName(sAttachment), sSession);
			}
			finally
			{
				File.Delete(sAttachment);
			}
		}

		[Fact]
		public void UnreachableServerGivesFalse()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int nPort = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			WtSMTPMail sender = new WtSMTPMail();
			sender.SetServerSettings("127.0.0.1", nPort, false);
			WtEmailMessage msg = new WtEmailMessage();
			msg.From = "service@example.com";
			msg.To.Add("manager@example.com");
			Assert.False(sender.SendMail(msg));
		}
	}
}
