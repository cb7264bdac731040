namespace Pelmevia.JobCostingCommon
{
	/// <summary>
	/// Constants shared with the web service side of the time rules.
	/// </summary>
	public static class WaspWebService
	{
		public const int kDaysInAWeek = 7;
	}
}
