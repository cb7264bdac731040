using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "ui_settings".</summary>
	public class WtUISettings : WtTable<WtUISettings>
	{
		public WtUISettings()
			: base("ui_settings", null)
		{
		}

		public int UserId { get { return GetInt("user_id"); } set { SetValue("user_id", value); } }
	}
}
