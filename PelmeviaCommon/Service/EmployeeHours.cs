using System;

namespace CyvaVik
{
	/// <summary>
	/// Hours of an employee for one day, week or pay period, in minutes (GetEmployeeWeeklyHours,
	/// GetEmployeeWeeklyTotals, GetEmployeePayPeriodTotals).
	/// </summary>
	[Serializable]
	public class EmployeeHours
	{
		public DateTime dtPunchDate;
		public int nTotalHours;
		public int nTotalRegular;
		public int nTotalOT;
		public int nTotalOT2;
		public int nTotalCaPlus;
		public int nTotalAbsencePaid;
		public int nTotalAbsenceUnpaid;
	}
}
