using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using CyvaVik;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// File > Check For Updates (MainApp.AutoCheckUpdates): the update stand-in compares the running version
	/// with the newest of the licence in the update list (PELMEVIA_UPDATE_LIST) and CheckVersionMsg shows the
	/// answer with its download link. Runs under Xvfb: a timer on the same thread reads and closes the dialog.
	/// </summary>
	public class UpdateCheckTests
	{
		[Fact]
		public void ANewerVersionOfTheLicenceShowsItsDownloadLink()
		{
			string sList = Path.Combine(Path.GetTempPath(), "updates-" + Guid.NewGuid().ToString("N") + ".txt");
			// an older mandatory version and a newer one of licence 3; another licence's newer mandatory one
			File.WriteAllLines(sList, new[] {
				"3 7.0.5 yes http://127.0.0.1/7.0.5",
				"3 7.0.7 no http://127.0.0.1/7.0.7",
				"9 7.2.0 yes http://127.0.0.1/partner-7.2.0" });
			try
			{
				Assert.Equal(new[] { "New Version Available", Pelmevia.Resources.WtLanguageStrings.NEWER_VERSION_READY, "http://127.0.0.1/7.0.7" },
					CheckForUpdates(sList));
			}
			finally
			{
				File.Delete(sList);
			}
		}

		[Fact]
		public void AnUnreachableUpdateServerIsNotTitledNewVersionRequired()
		{
			// no update list: the update server cannot be reached
			string[] shown = CheckForUpdates(Path.Combine(Path.GetTempPath(), "no-updates-" + Guid.NewGuid().ToString("N") + ".txt"));
			Assert.Equal(new[] { "Check For New Version", Pelmevia.Resources.WtLanguageStrings.CANNOT_CONNECT_TO_XML }, shown.Take(2).ToArray());
		}

		/// <summary>Runs the update check of version 7.0.6 against the update list; the dialog's title, message and link.</summary>
		static string[] CheckForUpdates(string sList)
		{
			string sOldList = Environment.GetEnvironmentVariable("PELMEVIA_UPDATE_LIST");
			string sOldVersion = Members.m_sAppVersion;
			bool bOldEsi = Members.IsESI, bOldDoNotMsg = Members.DoNotMsgIfAlreadyCurrentVersion;
			Environment.SetEnvironmentVariable("PELMEVIA_UPDATE_LIST", sList);
			Members.m_sAppVersion = "7.0.6";
			Members.IsESI = false;
			string[] shown = null;
			try
			{
				UiTest.RunOnUiThread(new List<string>(), () =>
				{
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Interval = 100;
					timer.Tick += (s, e) =>
					{
						CheckVersionMsg dlg = Application.OpenForms.OfType<CheckVersionMsg>().FirstOrDefault(f => f.Visible);
						if (dlg == null)
							return;
						shown = new[] { dlg.Text, dlg.MessageToDisplay, dlg.DownloadLink };
						dlg.Close();
					};
					timer.Start();
					object main = FormatterServices.GetUninitializedObject(typeof(MainApp));
					typeof(MainApp).GetMethod("AutoCheckUpdates", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
					timer.Dispose();
				}, "the update check");
				return shown;
			}
			finally
			{
				Environment.SetEnvironmentVariable("PELMEVIA_UPDATE_LIST", sOldList);
				Members.m_sAppVersion = sOldVersion;
				Members.IsESI = bOldEsi;
				Members.DoNotMsgIfAlreadyCurrentVersion = bOldDoNotMsg;
			}
		}
	}
}
