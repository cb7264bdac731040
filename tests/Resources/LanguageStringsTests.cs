using System.Windows.Forms;
using Pelmevia.Resources;
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Resources
{
	/// <summary>Windows take their texts from the string table by section and control name.</summary>
	public class LanguageStringsTests
	{
		[Fact]
		public void ControlsGetTheirSectionStringOrKeepTheirDesignerText()
		{
			Form form = new Form();
			GroupBox groupBox1 = new GroupBox();
			groupBox1.Name = "groupBox1";
			groupBox1.Text = "**Source";
			RadioButton radioButton1 = new RadioButton();
			radioButton1.Name = "radioButton1";
			Label lblNote = new Label();
			lblNote.Name = "lblNote";
			lblNote.Text = "** Pick the file";
			Label lblPlain = new Label();
			lblPlain.Name = "lblPlain";
			lblPlain.Text = "Plain";
			groupBox1.Controls.Add(radioButton1);
			form.Controls.AddRange(new Control[] { groupBox1, lblNote, lblPlain });

			PelmeviaLanguageStringBuilder.GetLanguageStrings(form, "IMPEXP");

			// IMPEXP_GROUPBOX1 and IMPEXP_RADIOBUTTON1 (a control inside another) come from the table
			Assert.Equal(WtLanguageStrings.IMPEXP_GROUPBOX1, groupBox1.Text);
			Assert.Equal(WtLanguageStrings.IMPEXP_RADIOBUTTON1, radioButton1.Text);
			// no IMPEXP_LBLNOTE: the designer text stays, without its "**" mark
			Assert.Equal("Pick the file", lblNote.Text);
			Assert.Equal("Plain", lblPlain.Text);
		}

		[Fact]
		public void ErrorCodesAreLookedUpByNameAndUnknownCodesHaveNoText()
		{
			Assert.Equal(WtLanguageStrings.WTERROR2011, WtLanguageStrings.GetString("WTERROR" + 2011));
			Assert.Null(WtLanguageStrings.GetString("WTERROR" + 4242));
		}
	}
}
