/*
 * Typed access to the subproject_id column of one subprojects row; Populate still loads every
 * other column of a result.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "subprojects".</summary>
	public class WtSubProjects : WtTable<WtSubProjects>
	{
		public WtSubProjects()
			: base("subprojects", null)
		{
		}

		public int SubprojectId { get { return GetInt("subproject_id"); } set { SetValue("subproject_id", value); } }
	}
}
