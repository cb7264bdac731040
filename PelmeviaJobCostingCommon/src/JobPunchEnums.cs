namespace Pelmevia.JobCostingCommon
{
	/// <summary>
	/// job_punches.punch_type of the rows the job-costing calculation writes; the same value as
	/// PunchDataRules.JobPunchEntryType.Calculated, so a recalculation resets them.
	/// </summary>
	public enum PunchTypePayCode
	{
		Job = 0
	}

	/// <summary>
	/// job_punches.status of a row the calculation inserts.
	/// </summary>
	public enum JobPunchStatus
	{
		ResetManually = 1
	}
}
