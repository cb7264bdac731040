using System.Net;
using System.Net.Sockets;
using Pelmevia.Utility.Email;
using Xunit;

namespace Pelmevia.Tests.Utility
{
	/// <summary>A message for an SMTP server that cannot be reached is not sent.</summary>
	public class WtSMTPMailTests
	{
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
