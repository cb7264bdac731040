/*
 * Maps a row of the vSubprojects view, like WtvAllActiveSubprojects but with a subproject status
 * id in place of the subproject name.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the view "vSubprojects".</summary>
	public class WtvSubprojects : WtTable<WtvSubprojects>
	{
		public static class KeyNames
		{
			/// <summary>
			/// Holds the same text as the column that JobNumber reads.
			/// </summary>
			public const string SCHEMA_JOBNUMBER = "job_number";
		}

		public WtvSubprojects()
			: base("vSubprojects", null)
		{
		}

		public string JobNumber { get { return GetString("job_number"); } set { SetValue("job_number", value); } }
		public int ProjectId { get { return GetInt("project_id"); } set { SetValue("project_id", value); } }
		public int SubprojectId { get { return GetInt("subproject_id"); } set { SetValue("subproject_id", value); } }
		public int SubprojectStatusId { get { return GetInt("subproject_status_id"); } set { SetValue("subproject_status_id", value); } }
	}
}
