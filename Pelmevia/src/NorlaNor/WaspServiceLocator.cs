using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Finds the Time Server on the network: sends the polling message the service listens for (UDP 65525)
	/// and stores the name and port it answers with (on UDP 65526) as the current user's Time Server settings.
	/// The address polled is the current user's Options "Polling Address" (this machine when unset; set it
	/// to 255.255.255.255 to broadcast on a network).
	/// </summary>
	public static class WaspServiceLocator
	{
		public enum ServiceType
		{
			TIME_SERVICE
		}

		private const int POLL_PORT = 65525;
		private const int RESPONSE_PORT = 65526;
		private const int RESPONSE_TIMEOUT_MS = 3000;

		public static void DebugTouch()
		{
			WaspLogger.Log(WtLogLevel.debug, "Service locator loaded.");
		}

		/// <summary>
		/// 0 when a service answered and its name and port were stored; -1 otherwise.
		/// </summary>
		public static int AutoPollingService(ServiceType type, string sServiceName)
		{
			string sAddress = WaspRegistry.GetCurrentUserRegistryValueAsString("Options", "Polling Address", "127.0.0.1");
			try
			{
				using (UdpClient listener = new UdpClient(new IPEndPoint(IPAddress.Any, RESPONSE_PORT)))
				using (UdpClient sender = new UdpClient())
				{
					sender.EnableBroadcast = true;
					byte[] poll = Encoding.ASCII.GetBytes("Polling WaspTime Service");
					sender.Send(poll, poll.Length, sAddress, POLL_PORT);

					listener.Client.ReceiveTimeout = RESPONSE_TIMEOUT_MS;
					IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
					string[] parts = Encoding.ASCII.GetString(listener.Receive(ref ep)).Split('|');
					int nPort;
					if (parts.Length == 3 && parts[0] == "Response From WaspTime Service" && int.TryParse(parts[2], out nPort))
					{
						WaspRegistry.SetCurrentUserRegistryValue("Options", "Time Server Name", parts[1]);
						WaspRegistry.SetCurrentUserRegistryValue("Options", "Time Server Port", nPort);
						return 0;
					}
				}
			}
			catch (SocketException ex)
			{
				WaspLogger.Log(WtLogLevel.err, "Polling for the " + sServiceName + " service failed: " + ex.Message);
			}
			return -1;
		}
	}
}
