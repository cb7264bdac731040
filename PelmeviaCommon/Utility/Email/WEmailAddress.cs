namespace Pelmevia.Utility.Email
{
	/// <summary>The role of an address in a message (stored as int in schedules_alerts_address_book.address_type).</summary>
	public class WEmailAddress
	{
		public enum AddressType
		{
			TO = 0,
			FROM = 1,
			CC = 2,
			BCC = 3
		}
	}
}
