using System;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// The QuickBooks list of wage payroll items (regular pay, overtime, ...).
	/// </summary>
	public class WtQbWagePayrollItem : WtQbRequest
	{
		/// <summary>
		/// Every wage payroll item in QuickBooks, one row each: 0 Name, 1 IsActive, 2 ListID.
		/// </summary>
		public WtQbResults GetAllPayrollItems()
		{
			return Query("PayrollItemWage", new string[] { "Name", "IsActive", "ListID" });
		}
	}
}
