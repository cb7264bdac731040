/*
 * Typed access to one last_selected row; the constructor adds no key field, so callers pick the
 * WHERE columns with AddKeyField.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "last_selected".</summary>
	public class WtLastSelected : WtTable<WtLastSelected>
	{
		public WtLastSelected()
			: base("last_selected", null)
		{
		}

		public int UserId { get { return GetInt("user_id"); } set { SetValue("user_id", value); } }
		public string FormName { get { return GetString("form_name"); } set { SetValue("form_name", value); } }
		public string SettingName { get { return GetString("setting_name"); } set { SetValue("setting_name", value); } }
		/// <summary>
		/// A NULL setting_value reads as 0, the same as a stored zero.
		/// </summary>
		public int SettingValue { get { return GetInt("setting_value"); } set { SetValue("setting_value", value); } }
	}
}
