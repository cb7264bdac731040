using System.IO;
using System.Windows.Forms;

namespace Pelmevia.Utility
{
	/// <summary>
	/// Opens the program's help file at a topic. Initialize names the help file (a .chm beside the
	/// program); when that file is not there, nothing opens.
	/// PelmeviaHelp and WaspTimeHelp are other names callers use for this class.
	/// </summary>
	public class WaspHelp
	{
		private static string m_sHelpFile;

		/// <summary>
		/// Topic numbers passed by name.
		/// </summary>
		public static class HelpID
		{
			public const int Override_Schedule = 63;
		}

		public static class WtHelpPage
		{
			public const int Employees = 26;
		}

		public enum HelpEnum
		{
			EmailAlerts = 5,
			TimesheetApprovalSchedule = 6
		}

		/// <summary>
		/// Remembers the help file that ShowHelpTopic opens.
		/// </summary>
		public static void Initialize(string sHelpFile)
		{
			m_sHelpFile = sHelpFile;
		}

		/// <summary>
		/// Shows topic nTopic of the help file; does nothing when there is no help file.
		/// </summary>
		public static void ShowHelpTopic(int nTopic)
		{
			if (m_sHelpFile == null || !File.Exists(m_sHelpFile))
			{
				return;
			}
			Help.ShowHelp(null, m_sHelpFile, HelpNavigator.TopicId, nTopic.ToString());
		}
	}

	public class PelmeviaHelp : WaspHelp
	{
	}

	public class WaspTimeHelp : WaspHelp
	{
		public const int UNPROCESSED = 30;
	}

	/// <summary>
	/// Help topic numbers of single windows.
	/// </summary>
	public static class HelpTopicIDs
	{
		public const int GroupDialog = 61;
	}

	public static class WtUIComponents
	{
		public const int Absences = 33;
	}

	public static class ListLookup
	{
		public static class Help_Index
		{
			public const int ABOUT = 1;
		}
	}
}
