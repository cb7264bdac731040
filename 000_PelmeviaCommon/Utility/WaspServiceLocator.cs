using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Pelmevia.Utility
{
	/// <summary>
	/// Finds a service on the local network by UDP broadcast: sends "Polling Wasp&lt;name&gt; Service"
	/// to port 65525 and waits for the service's answer "Response From Wasp&lt;name&gt; Service|host|port"
	/// on port 65526 (the service's side is PelriNex.WaspTimeListenThread). The host and port
	/// found are stored for the current user as Options "&lt;name&gt; Server Name" / "&lt;name&gt; Server Port",
	/// where the desktop program reads them.
	/// </summary>
	public static class WaspServiceLocator
	{
		public enum ServiceType
		{
			TIME_SERVICE = 0
		}

		const int POLL_PORT = 65525;
		const int RESPONSE_PORT = 65526;
		const int WAIT_MILLISECONDS = 3000;

		public static void DebugTouch()
		{
			WaspLogger.Log(WtLogLevel.debug, "WaspServiceLocator ready");
		}

		/// <summary>0 when a service answered (and its address was stored), 1 when none answered, 2 on a network error.</summary>
		public static int AutoPollingService(ServiceType type, string name)
		{
			string sPoll = "Polling Wasp" + name + " Service";
			string sAnswer = "Response From Wasp" + name + " Service|";

			try
			{
				using (WtUdpClient listener = new WtUdpClient())
				{
					listener.WtBind(new IPEndPoint(IPAddress.Any, RESPONSE_PORT));
					listener.Client.ReceiveTimeout = WAIT_MILLISECONDS;

					using (WtUdpClient sender = new WtUdpClient())
					{
						byte[] poll = Encoding.ASCII.GetBytes(sPoll);
						sender.Send(poll, poll.Length, "255.255.255.255", POLL_PORT);
					}

					DateTime dtUntil = DateTime.Now.AddMilliseconds(WAIT_MILLISECONDS);
					while (DateTime.Now < dtUntil)
					{
						IPEndPoint ep = new IPEndPoint(IPAddress.Any, 0);
						byte[] data;
						try
						{
							data = listener.Receive(ref ep);
						}
						catch (SocketException)
						{
							break;
						}

						string sText = Encoding.ASCII.GetString(data);
						if (!sText.StartsWith(sAnswer))
						{
							continue;
						}

						string[] parts = sText.Split('|');
						int nPort;
						if (parts.Length < 3 || parts[1].Length == 0 || !int.TryParse(parts[2], out nPort) || nPort <= 0)
						{
							continue;
						}

						WaspRegistry.SetCurrentUserRegistryValue("Options", name + " Server Name", parts[1]);
						WaspRegistry.SetCurrentUserRegistryValue("Options", name + " Server Port", nPort);
						WaspLogger.Log(WtLogLevel.debug, "Found " + name + " service at " + parts[1] + ":" + nPort.ToString());
						return 0;
					}
				}
				return 1;
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.err, "Polling for the " + name + " service failed: " + ex.Message);
				return 2;
			}
		}
	}
}
