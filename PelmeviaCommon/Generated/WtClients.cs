using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "clients".</summary>
	public class WtClients : WtTable<WtClients>
	{
		public WtClients()
			: base("clients", null)
		{
		}

		public string ClientNumber { get { return GetString("client_number"); } set { SetValue("client_number", value); } }
	}
}
