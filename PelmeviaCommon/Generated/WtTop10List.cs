/*
 * Maps a row of employee_top10_list, which pairs an employee key with a project, a subproject and
 * an access date. Each property reads and writes its column by literal name, and no key column is
 * passed to the base.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "employee_top10_list".</summary>
	public class WtTop10List : WtTable<WtTop10List>
	{
		public WtTop10List()
			: base("employee_top10_list", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public int ProjectId { get { return GetInt("project_id"); } set { SetValue("project_id", value); } }
		public int SubprojectId { get { return GetInt("subproject_id"); } set { SetValue("subproject_id", value); } }
		public DateTime AccessDate { get { return GetDateTime("access_date"); } set { SetValue("access_date", value); } }
	}
}
