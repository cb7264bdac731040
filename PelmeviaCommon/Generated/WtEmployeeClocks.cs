/*
 * Maps a row of "employee_clocks", pairing an int emp_key with an int clock_id; the base receives
 * no key column.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "employee_clocks".</summary>
	public class WtEmployeeClocks : WtTable<WtEmployeeClocks>
	{
		public WtEmployeeClocks()
			: base("employee_clocks", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public int ClockId { get { return GetInt("clock_id"); } set { SetValue("clock_id", value); } }
	}
}
