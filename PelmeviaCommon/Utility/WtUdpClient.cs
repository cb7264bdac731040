using System.Net;
using System.Net.Sockets;

namespace Pelmevia.Utility
{
	/// <summary>A UdpClient that may broadcast and binds to an address other sockets may share (the service's discovery listener).</summary>
	public class WtUdpClient : UdpClient
	{
		public WtUdpClient()
			: base()
		{
			EnableBroadcast = true;
		}

		public void WtBind(IPEndPoint localEndPoint)
		{
			Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			Client.Bind(localEndPoint);
		}

		/// <summary>
		/// Sends as UdpClient does, but a broadcast (255.255.255.255) goes to the address set in the
		/// Options value "Polling Address" (this machine when unset), so a run touches no network it
		/// was not pointed at.
		/// </summary>
		public new int Send(byte[] datagram, int bytes, string hostname, int port)
		{
			if (hostname == "255.255.255.255")
				hostname = WaspRegistry.GetRegistryValueAsString("Options", "Polling Address", "127.0.0.1");
			return base.Send(datagram, bytes, hostname, port);
		}
	}
}
