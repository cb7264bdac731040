/*
 * Typed access to one subproject_templates row through its only property; other columns a Retrieve
 * loads stay in the store without properties.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "subproject_templates".</summary>
	public class WtSubprojectTemplates : WtTable<WtSubprojectTemplates>
	{
		public WtSubprojectTemplates()
			: base("subproject_templates", null)
		{
		}

		public int SubprojectTemplateNumber { get { return GetInt("subproject_template_number"); } set { SetValue("subproject_template_number", value); } }
	}
}
