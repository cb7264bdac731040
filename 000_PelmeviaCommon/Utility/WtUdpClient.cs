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
	}
}
