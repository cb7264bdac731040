using System.Collections.Generic;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// The time entries to send to QuickBooks in one WtQbTimeTracking.AddTime.
	/// </summary>
	public class WtQbTimeTrackingList : List<WtQbTimeTrackingEntry>
	{
	}
}
