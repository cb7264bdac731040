using System;
using System.IO;
using System.Linq;
using System.Threading;

using CyvaVik;
using Pelmevia.Tests.Support;
using Pelmevia.Utility.Email;
using Xunit;

namespace Pelmevia.Tests.Service
{
	[Collection(SqlServerCollection.Name)]
	public class TimeServerTests : IClassFixture<TimeServer>
	{
		readonly TimeServer m_server;

		public TimeServerTests(SqlServerFixture sql, TimeServer server)
		{
			server.EnsureStarted(sql);
			m_server = server;
		}

		[Fact]
		public void RemoteClientGetsTheStartupPacket()
		{
			StartupPacket packet = (StartupPacket)m_server.Remote.GetStartupPacket();

			Assert.Equal("CyvaVik", packet.sDatabaseName);
			Assert.Equal("7.0", packet.sServerVersion.Substring(0, 3));
		}

		[Fact]
		public void MailSentThroughTheServiceArrivesAtTheSmtpServer()
		{
			WtEmailMessage message = new WtEmailMessage();
			message.From = "timeserver@example.com";
			message.To.Add("manager@example.com");
			message.Subject = "Odd punches " + Guid.NewGuid().ToString("N");
			message.Body = "Two employees have odd punches.";

			Assert.True(m_server.Remote.MailSend(message));

			string sMail = null;
			for (int i = 0; i < 50 && sMail == null; i++)
			{
				sMail = Directory.GetFiles(m_server.MailFolder, "*.eml").Select(File.ReadAllText).FirstOrDefault(s => s.Contains(message.Subject));
				if (sMail == null)
					Thread.Sleep(200);
			}
			Assert.NotNull(sMail);
			Assert.Contains("X-Envelope-To: manager@example.com", sMail);
		}
	}
}
