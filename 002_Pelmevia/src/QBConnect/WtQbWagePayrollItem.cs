using System;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// The QuickBooks list of wage payroll items (regular pay, overtime, ...).
	/// </summary>
	public class WtQbWagePayrollItem : WtQbRequest
	{
		// Columns of GetAllPayrollItems.
		public const int COL_NAME = 0;
		public const int COL_IS_ACTIVE = 1;
		public const int COL_LIST_ID = 2;

		/// <summary>
		/// Every wage payroll item in QuickBooks, one row each (columns COL_*).
		/// </summary>
		public WtQbResults GetAllPayrollItems()
		{
			return Query("PayrollItemWage", new string[] { "Name", "IsActive", "ListID" });
		}
	}
}
