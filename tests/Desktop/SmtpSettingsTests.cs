/*
 * Checks that the SMTP settings dialog shows the Time Server's values and that the service stores
 * its edits. On a background STA thread, a timer is started before SystemSetup's handler is
 * invoked by reflection. The timer waits for the visible WtFormSMTPConfig, records what it shows,
 * changes the port, credentials, user and password, and clicks OK. The main thread then reads the
 * configuration back and compares it. The original settings, read first, are written back in the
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
	/// System Setup's "E-mail settings" button (SystemSetup.buttonEmailSettings_Click): the Time Server's
	/// SMTP settings are shown in WtFormSMTPConfig, edited there and sent back to the service.
	/// Runs under Xvfb: the dialog is filled and OK clicked from a timer while it is shown.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class SmtpSettingsTests
	{
		readonly TimeServer m_server;

		public SmtpSettingsTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
		}

		[Fact]
		public void SettingsEditedInTheDialogAreStoredByTheService()
		{
			// The ref arguments need initial values; the service overwrites them with the settings
			// that are restored at the end.
			string sServer = "", sPassword = "", sUser = "";
			int nPort = 0;
			bool bCredentials = false, bSSL = false;
			m_server.Remote.GetSMTPConfiguration(ref sServer, ref sPassword, ref nPort, ref sUser, ref bCredentials, ref bSSL);

			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			Members.m_RemoteObject = m_server.Remote;
			string sShownServer = null;
			decimal nShownPort = 0;
			// Starts true so the assertion that the user box was disabled fails if the tick never
			// ran.
			bool bShownUserEnabled = true;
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
							WtFormSMTPConfig dlg = Application.OpenForms.OfType<WtFormSMTPConfig>().FirstOrDefault();
							if (dlg == null || !dlg.Visible)
								return;
							// Stopped before the edits so they and the OK click happen only once.
							timer.Stop();
							sShownServer = Field<TextBox>(dlg, "tbServer").Text;
							nShownPort = Field<NumericUpDown>(dlg, "numPort").Value;
							bShownUserEnabled = Field<TextBox>(dlg, "tbUser").Enabled;
							// Port plus one, so the stored port differs from the original whatever
							// that was.
							Field<NumericUpDown>(dlg, "numPort").Value = nPort + 1;
							Field<CheckBox>(dlg, "chkCredentials").Checked = true;
							Field<TextBox>(dlg, "tbUser").Text = "mailer";
							Field<TextBox>(dlg, "tbPassword").Text = "s3cret";
							Field<Button>(dlg, "btnOK").PerformClick();
						};
						timer.Start();

						Type tSetup = typeof(WtFormSMTPConfig).Assembly.GetType("Pelmevia.NorlaNor.SystemSetup", true);
						// An uninitialized SystemSetup: no constructor runs and no form is built,
						// because the handler only needs an instance.
						object setup = FormatterServices.GetUninitializedObject(tSetup);
						tSetup.GetMethod("buttonEmailSettings_Click", BindingFlags.NonPublic | BindingFlags.Instance)
							.Invoke(setup, new object[] { null, EventArgs.Empty });
						timer.Dispose();
					}
					catch (Exception ex)
					{
						error = ex;
					}
				});
				ui.IsBackground = true;
				ui.SetApartmentState(ApartmentState.STA);
				ui.Start();
				Assert.True(ui.Join(60000), "the mail settings dialog was not closed");
				Assert.Null(error);

				// the dialog showed what the service holds
				Assert.Equal(sServer, sShownServer);
				Assert.Equal(nPort, (int)nShownPort);
				Assert.False(bShownUserEnabled);

				string sNewServer = "", sNewPassword = "", sNewUser = "";
				int nNewPort = 0;
				// Set opposite to the expected value, so the assertion proves the service wrote
				// false.
				bool bNewCredentials = false, bNewSSL = true;
				m_server.Remote.GetSMTPConfiguration(ref sNewServer, ref sNewPassword, ref nNewPort, ref sNewUser, ref bNewCredentials, ref bNewSSL);
				Assert.Equal(sServer, sNewServer);
				Assert.Equal(nPort + 1, nNewPort);
				Assert.Equal("mailer", sNewUser);
				Assert.True(bNewCredentials);
				Assert.False(bNewSSL);
				// the service keeps the password encrypted
				Assert.NotEqual("s3cret", sNewPassword);
				Assert.Equal("s3cret", WaspCrypt.Decrypt(sNewPassword));
			}
			finally
			{
				Members.m_RemoteObject = oldRemote;
				// Writes back the settings read at the start, with the password value exactly as
				// the service returned it.
				m_server.Remote.SetSMTPConfiguration(sServer, sPassword, nPort, sUser, bCredentials, bSSL);
			}
		}
	}
}
