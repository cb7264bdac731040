/*
 * Maps a row of "group_template", and no key column is given to the base. FIELD_GROUP_ID,
 * FIELD_TEMPLATE_ORDER and FIELD_TEMPLATE_TYPE repeat three of its column strings. GroupId is
 * decimal, matching WtGroups.GrpId, while TemplateOrder and TemplateType are int.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "group_template".</summary>
	public class WtGroupTemplate : WtTable<WtGroupTemplate>
	{
		public const string FIELD_GROUP_ID = "group_id";
		public const string FIELD_TEMPLATE_ORDER = "template_order";
		public const string FIELD_TEMPLATE_TYPE = "template_type";

		public WtGroupTemplate()
			: base("group_template", null)
		{
		}

		public decimal GroupId { get { return GetDecimal("group_id"); } set { SetValue("group_id", value); } }
		public int TemplateOrder { get { return GetInt("template_order"); } set { SetValue("template_order", value); } }
		public bool IfOnly { get { return GetBool("if_only"); } set { SetValue("if_only", value); } }
		public bool Repeat { get { return GetBool("repeat"); } set { SetValue("repeat", value); } }
		public int TemplateType { get { return GetInt("template_type"); } set { SetValue("template_type", value); } }
	}
}
