using System;

namespace CyvaVik
{
	/// <summary>
	/// One job line of an employee's week (GetWeeklyJobHours, GetWeeklyJobPunches).
	/// </summary>
	[Serializable]
	public class JobPunchHistory
	{
		public double dPunchHours;
		public DateTime dtPunchDate;
		public DateTime dtShiftDate;
		public string sJobNumber;
		public string sPunchType;
	}
}
