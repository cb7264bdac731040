using System;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Calculation Param use to group the 4 param require to Reset Weekly Timesheet
	/// </summary>
	public class ApprovalResetParam
	{
		/// <summary>
		/// Public fields, not properties, so callers set all four values directly.
		/// </summary>
		public int iKeyOrig;
		public int iKeyEmp;
		public DateTime dtWeekStart;
		public DateTime dtChangedDate;
	}
}
