// Stand-in for the Janus Windows Forms controls (commercial, not available here): namespaces the project's
// files import but take no type from. Each holds one small type so that the namespace exists in the assembly.
namespace Janus.Data
{
	public enum ConditionOperator
	{
		Equal
	}
}

namespace Janus.Windows.UI.Dock
{
	public class UIPanelManager : System.ComponentModel.Component
	{
	}
}

namespace Janus.Windows.UI.CommandBars
{
	public class UICommandManager : System.ComponentModel.Component
	{
	}
}

namespace Janus.Windows.EditControls
{
	public class UIComboBox : System.Windows.Forms.ComboBox
	{
	}
}
