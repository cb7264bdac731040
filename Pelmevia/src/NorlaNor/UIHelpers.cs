using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Helpers for the look of the forms.
	/// </summary>
	public static class UIHelpers
	{
		/// <summary>
		/// Gives every button, check box and radio button under the controls the system's flat style,
		/// so the theme draws them.
		/// </summary>
		public static void SetFlatStyleToSystem(Control.ControlCollection controls)
		{
			foreach (Control ctl in controls)
			{
				if (ctl is ButtonBase)
					((ButtonBase)ctl).FlatStyle = FlatStyle.System;
				SetFlatStyleToSystem(ctl.Controls);
			}
		}
	}
}
