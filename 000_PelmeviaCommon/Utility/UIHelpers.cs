using System.Windows.Forms;

namespace Pelmevia.Utility
{
	public static class UIHelpers
	{
		/// <summary>Gives every button, check box, radio button, label and group box in the collection (and inside them) the system's flat style.</summary>
		public static void SetFlatStyleToSystem(Control.ControlCollection controls)
		{
			if (controls == null)
			{
				return;
			}

			foreach (Control c in controls)
			{
				if (c is ButtonBase)
				{
					((ButtonBase)c).FlatStyle = FlatStyle.System;
				}
				else if (c is Label)
				{
					((Label)c).FlatStyle = FlatStyle.System;
				}
				else if (c is GroupBox)
				{
					((GroupBox)c).FlatStyle = FlatStyle.System;
				}

				if (c.Controls.Count > 0)
				{
					SetFlatStyleToSystem(c.Controls);
				}
			}
		}
	}
}
