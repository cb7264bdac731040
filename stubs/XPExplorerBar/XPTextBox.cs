// Stand-in for the XPExplorerBar control library (not served here): only XPTextBox, which Absences uses as a
// plain text box. Compiled into Pelmevia.exe (Pelmevia/Pelmevia.csproj).
namespace XPExplorerBar
{
	public class XPTextBox : System.Windows.Forms.TextBox
	{
	}
}
