namespace Pelmevia.Utility
{
	/// <summary>Key types, the first two digits of a key ("03" ... "08"); the service checks type 8.</summary>
	public enum WtKeyActType
	{
		WTS3ACT = 3,
		WTS4ACT = 4,
		WT5NETCLIENT = 5,
		WTS5TCACT = 6,
		WTS5LEADACT = 7,
		WTS7ACT = 8
	}

	/// <summary>Product numbers WtBcKey.GetKeyNumber gives for a valid key (27 an additional-users key, 25/26 product keys).</summary>
	public enum WtBcKeyNumbers
	{
		WTS4ACT = 22,
		WTS5ACT = 23,
		WTS5TCACT = 24,
		WTS5LEADACT = 25,
		WTS7ACTIVATION = 26,
		SERVERLICENSE = 27
	}

	/// <summary>Licence levels: 0 Demo, 1 Standard, 2 Pro, 3 Enterprise (as the desktop program's About box names them).</summary>
	public enum WtKeyLevel
	{
		LEVEL0 = 0,
		ESSENTIAL = 1,
		ADVANCED = 2,
		SMARTCLIENT = 3
	}

	/// <summary>Seat codes of a key, turned into numbers of users by the service.</summary>
	public enum WtNewWtsBcKeyOwnerTransNumbers
	{
		WTSONE = 1,
		WTSTWO = 2,
		WTSTHREE = 3,
		WTSFOUR = 4,
		WTSFIVE = 5,
		WTSSIX = 6,
		WTSSEVEN = 7,
		WTSEIGHT = 8
	}
}
