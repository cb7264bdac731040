/*
 * Typed access to one projects row; project_id is not declared as identity, so Insert writes it
 * whenever it holds a value.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "projects".</summary>
	public class WtProjects : WtTable<WtProjects>
	{
		public WtProjects()
			: base("projects", null)
		{
		}

		public int ProjectId { get { return GetInt("project_id"); } set { SetValue("project_id", value); } }
		public string ProjectName { get { return GetString("project_name"); } set { SetValue("project_name", value); } }
		/// <summary>
		/// Read through Convert.ToDecimal; NULL gives 0.
		/// </summary>
		public decimal ProjectNumber { get { return GetDecimal("project_number"); } set { SetValue("project_number", value); } }
		public int ProjectStatusId { get { return GetInt("project_status_id"); } set { SetValue("project_status_id", value); } }
	}
}
