/*
 * Drives the password-policy dialog on its own STA thread and checks what reaches the Time Server.
 * A timer is started on that thread before SystemSetup's handler is invoked by reflection. The
 * timer finds the visible PelmeviaPassword dialog, records the length it shows, fills in new
 * limits and clicks Save. The main thread then reads the policy back and verifies passwords
 * against it. The static Members.m_RemoteObject and the edited policy fields are put back in the
 * finally block.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using CyvaVik;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Pelmevia.Utility;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// System Setup's "Password policy" button (SystemSetup.btnPasswordPolicy_Click): the Time Server's
	/// policy is edited in PelmeviaPassword and sent back. Runs under Xvfb: the dialog is filled and saved
	/// from a timer while it is shown.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class PasswordPolicyTests
	{
		readonly TimeServer m_server;

		public PasswordPolicyTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
		}

		[Fact]
		public void PolicySavedInTheDialogIsTheOneTheServiceChecks()
		{
			WaspPasswordPolicy old = m_server.Remote.GetPasswordPolicy();
			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			// The dialog and the handler reach the service through this static, so it must be set
			// before the UI thread starts.
			Members.m_RemoteObject = m_server.Remote;
			// Stays -1 if the tick never ran, so the length assertion fails rather than passing by
			// chance.
			decimal nShownLength = -1;
			Exception error = null;
			try
			{
				Thread ui = new Thread(() =>
				{
					try
					{
						System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
						timer.Interval = 100;
						timer.Tick += (s, e) =>
						{
							PelmeviaPassword dlg = Application.OpenForms.OfType<PelmeviaPassword>().FirstOrDefault(f => f.Visible);
							if (dlg == null)
								return;
							// Stopped first so a later tick cannot fill and save a second time
							// while the dialog is closing.
							timer.Stop();
							nShownLength = Field<NumericUpDown>(dlg, "numPasswordLength").Value;
							Field<NumericUpDown>(dlg, "numPasswordLength").Value = 8;
							Field<NumericUpDown>(dlg, "numNumberOfNumbers").Value = 1;
							Field<NumericUpDown>(dlg, "numNumberOfSymbols").Value = 1;
							Field<NumericUpDown>(dlg, "numNumberOfLowerCase").Value = 0;
							Field<NumericUpDown>(dlg, "numNumberOfUpperCase").Value = 0;
							// The later assertion expects the spaces around these symbols to be
							// gone from the stored list.
							Field<TextBox>(dlg, "tbValidSymbols").Text = " !, @ ,#";
							Field<Button>(dlg, "btnSave").PerformClick();
						};
						timer.Start();

						Type tSetup = typeof(PelmeviaPassword).Assembly.GetType("Pelmevia.NorlaNor.SystemSetup", true);
						// No constructor runs on this object, so no SystemSetup form is built;
						// only its click handler is used.
						object setup = FormatterServices.GetUninitializedObject(tSetup);
						tSetup.GetMethod("btnPasswordPolicy_Click", BindingFlags.NonPublic | BindingFlags.Instance)
							.Invoke(setup, new object[] { null, EventArgs.Empty });
						timer.Dispose();
					}
					catch (Exception ex)
					{
						error = ex;
					}
				});
				// Background so a dialog that never closes cannot keep the process alive; Windows
				// Forms dialogs need an STA thread.
				ui.IsBackground = true;
				ui.SetApartmentState(ApartmentState.STA);
				ui.Start();
				Assert.True(ui.Join(60000), "the password policy dialog was not closed");
				Assert.Null(error);
				Assert.Equal(old.nPasswordLength, (int)nShownLength);

				WaspPasswordPolicy policy = m_server.Remote.GetPasswordPolicy();
				Assert.Equal(8, policy.nPasswordLength);
				Assert.Equal(1, policy.nNumberOfNumbers);
				Assert.Equal(1, policy.nNumberOfSymbols);
				Assert.Equal("!,@,#", policy.strValidSymbols);
				// "clock#12" meets the saved limits with a listed symbol; "clock%12" differs only
				// by an unlisted symbol, and for it the service returns 3.
				Assert.Equal(0, m_server.Remote.VerifyPassword(policy, "pat", "clock#12"));
				Assert.Equal(3, m_server.Remote.VerifyPassword(policy, "pat", "clock%12"));
			}
			finally
			{
				Members.m_RemoteObject = oldRemote;
				// Re-read so that only the six edited fields are reverted, and any other policy
				// fields keep the service's current values.
				WaspPasswordPolicy restore = m_server.Remote.GetPasswordPolicy();
				restore.nPasswordLength = old.nPasswordLength;
				restore.nNumberOfNumbers = old.nNumberOfNumbers;
				restore.nNumberOfSymbols = old.nNumberOfSymbols;
				restore.nNumberOfLowerCase = old.nNumberOfLowerCase;
				restore.nNumberOfUpperCase = old.nNumberOfUpperCase;
				restore.strValidSymbols = old.strValidSymbols;
				m_server.Remote.UpdatePasswordPolicy(restore);
			}
		}
	}
}
