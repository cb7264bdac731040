/*
 * Declares the "employee_work_link" row with no typed properties, only constants naming its
 * emp_key and rep_key columns.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "employee_work_link".</summary>
	public class WtEmployeeWorkLink : WtTable<WtEmployeeWorkLink>
	{
		public const string FIELD_EMP_KEY = "emp_key";
		public const string FIELD_REP_KEY = "rep_key";

		public WtEmployeeWorkLink()
			: base("employee_work_link", null)
		{
		}
	}
}
