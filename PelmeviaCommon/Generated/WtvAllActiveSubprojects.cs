/*
 * Maps a row of the vAllActiveSubprojects view: job number, project and subproject ids, and
 * subproject name. Each is read and written by literal column name, and no key column is given to
 * the base.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the view "vAllActiveSubprojects".</summary>
	public class WtvAllActiveSubprojects : WtTable<WtvAllActiveSubprojects>
	{
		public WtvAllActiveSubprojects()
			: base("vAllActiveSubprojects", null)
		{
		}

		public string JobNumber { get { return GetString("job_number"); } set { SetValue("job_number", value); } }
		public int ProjectId { get { return GetInt("project_id"); } set { SetValue("project_id", value); } }
		public int SubprojectId { get { return GetInt("subproject_id"); } set { SetValue("subproject_id", value); } }
		public string SubprojectName { get { return GetString("subproject_name"); } set { SetValue("subproject_name", value); } }
	}
}
