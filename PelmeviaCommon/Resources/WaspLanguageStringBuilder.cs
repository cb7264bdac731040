using System.Windows.Forms;
using Pelmevia.Resources;

namespace Pelmevia.Utility
{
	/// <summary>
	/// Replaces the texts of a window's controls with language strings. A control's string is the
	/// one named SECTION_CONTROLNAME (upper case, e.g. IMPEXP_GROUPBOX1 for groupBox1 in section
	/// IMPEXP). A control the table has no string for keeps its designer text, less the "**" the
	/// designer texts carry to mark them as still to be replaced.
	/// PelmeviaLanguageStringBuilder is another name callers use for this class.
	/// </summary>
	public class WaspLanguageStringBuilder
	{
		private const string DesignerMark = "**";

		/// <summary>
		/// The owner's own text and those of all controls inside it.
		/// </summary>
		public static void GetLanguageStrings(Control owner, string section)
		{
			SetText(owner, section);
			GetLanguageStrings(owner.Controls, section);
		}

		/// <summary>
		/// The texts of the controls, of the controls inside them and of tool bar items.
		/// </summary>
		public static void GetLanguageStrings(Control.ControlCollection controls, string section)
		{
			foreach (Control control in controls)
			{
				SetText(control, section);
				GetLanguageStrings(control.Controls, section);

				ToolStrip toolStrip = control as ToolStrip;
				if (toolStrip != null)
				{
					GetLanguageStrings(toolStrip.Items, section);
				}
			}
		}

		private static void GetLanguageStrings(ToolStripItemCollection items, string section)
		{
			foreach (ToolStripItem item in items)
			{
				string text = GetText(section, item.Name, item.Text);
				if (text != item.Text)
				{
					item.Text = text;
				}

				ToolStripDropDownItem dropDownItem = item as ToolStripDropDownItem;
				if (dropDownItem != null)
				{
					GetLanguageStrings(dropDownItem.DropDownItems, section);
				}
			}
		}

		private static void SetText(Control control, string section)
		{
			// only a changed text is set, so controls that parse their text are left alone
			string text = GetText(section, control.Name, control.Text);
			if (text != control.Text)
			{
				control.Text = text;
			}
		}

		private static string GetText(string section, string name, string text)
		{
			string s = null;
			if (!string.IsNullOrEmpty(name))
			{
				s = WtLanguageStrings.GetString(section + "_" + name.ToUpperInvariant());
			}
			if (s != null)
			{
				return s;
			}
			if (text != null && text.StartsWith(DesignerMark))
			{
				return text.Substring(DesignerMark.Length).TrimStart(' ');
			}
			return text;
		}
	}

	public class PelmeviaLanguageStringBuilder : WaspLanguageStringBuilder
	{
	}
}
