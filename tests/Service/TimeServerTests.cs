using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.NorlaNor;
using Pelmevia.Resources;
using Pelmevia.Tests.Support;
using Pelmevia.Utility.Email;
using Xunit;

namespace Pelmevia.Tests.Service
{
	[Collection(SqlServerCollection.Name)]
	public class TimeServerTests
	{
		readonly TimeServer m_server;
		readonly SqlServerFixture m_sql;

		public TimeServerTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
			m_sql = sql;
		}

		[Fact]
		public void RemoteClientGetsTheStartupPacket()
		{
			StartupPacket packet = (StartupPacket)m_server.Remote.GetStartupPacket();

			Assert.Equal("CyvaVik", packet.sDatabaseName);
			Assert.Equal("7.0", packet.sServerVersion.Substring(0, 3));
		}

		[Fact]
		public void MailSentThroughTheServiceArrivesAtTheSmtpServer()
		{
			WtEmailMessage message = new WtEmailMessage();
			message.From = "timeserver@example.com";
			message.To.Add("manager@example.com");
			message.Subject = "Odd punches " + Guid.NewGuid().ToString("N");
			message.Body = "Two employees have odd punches.";

			Assert.True(m_server.Remote.MailSend(message));

			string sMail = null;
			for (int i = 0; i < 150 && sMail == null; i++)
			{
				sMail = Directory.GetFiles(m_server.MailFolder, "*.eml").Select(File.ReadAllText).FirstOrDefault(s => s.Contains(message.Subject));
				if (sMail == null)
					Thread.Sleep(200);
			}
			Assert.NotNull(sMail);
			Assert.Contains("X-Envelope-To: manager@example.com", sMail);
		}
	
		[Fact]
		public void WithTheTrialKeyLevelOneUserAtATimeIsLoggedIn()
		{
			// the key level is the startup packet's, which the desktop program asks for before it logs in
			m_server.Remote.GetStartupPacket();
			Assert.Equal(0, m_server.Remote.UserLoggedIn(901, "10.0.0.1"));
			// key level 1, from the License7 serial number the fixture writes (the trial's, no key): a second
			// user is refused while the first is logged in
			Assert.Equal(3, m_server.Remote.UserLoggedIn(902, "10.0.0.2"));

			m_server.Remote.UserLoggingOut(901, "10.0.0.1");
			Assert.Equal(0, m_server.Remote.UserLoggedIn(902, "10.0.0.2"));
			m_server.Remote.UserLoggingOut(902, "10.0.0.2");
		}
	
		[Fact]
		public void APayPeriodEndingMidWeekListsItsLastWeekToo()
		{
			int nFirstDay;
			using (SqlConnection c = m_sql.Open("CyvaVik"))
				nFirstDay = Convert.ToInt32(new SqlCommand("select isnull(sys_1st_day, 0) from globals where sys_id = 1", c).ExecuteScalar());
			DateTime dtStart = new DateTime(2031, 3, 2);
			while ((int)dtStart.DayOfWeek != nFirstDay)
				dtStart = dtStart.AddDays(1);

			// ten days: a whole week and three days of the next
			DateTime[] weekEnds = m_server.Remote.GetWeekEndsInPayPeriodListFromPPInterval(dtStart, dtStart.AddDays(9));

			Assert.Equal(new[] { dtStart.AddDays(6), dtStart.AddDays(13) }, weekEnds);
		}

		[Fact]
		public void BackupWritesTheBackupFileInTheBackupFolder()
		{
			string sFolder = Path.Combine(Path.GetDirectoryName(m_server.MailFolder), "backup");
			Directory.CreateDirectory(sFolder);
			using (SqlConnection c = m_sql.Open("CyvaVik"))
			{
				SqlCommand update = new SqlCommand("update globals set databasebackup = @folder", c);
				update.Parameters.AddWithValue("@folder", sFolder);
				update.ExecuteNonQuery();
			}

			// the job a backup schedule runs (ProcessSchedules, type BACKUP)
			global::PelriNex.PelriNex service = (global::PelriNex.PelriNex)Activator.GetObject(typeof(global::PelriNex.PelriNex), m_server.Url);
			Assert.True(service.DoBackUp("WaspTime Backup-test.bkp"));

			Assert.True(new FileInfo(Path.Combine(sFolder, "WaspTime Backup-test.bkp")).Length > 0);
		}

		[Fact]
		public void RestoreOfABackupBringsBackTheDatabaseAsItWasBackedUp()
		{
			string sFolder = Path.Combine(Path.GetDirectoryName(m_server.MailFolder), "restore");
			Directory.CreateDirectory(sFolder);
			object oFolder, oCompany;
			using (SqlConnection c = m_sql.Open("CyvaVik"))
			{
				using (SqlDataReader r = new SqlCommand("select databasebackup, sys_company_name from globals", c).ExecuteReader())
				{
					r.Read();
					oFolder = r.GetValue(0);
					oCompany = r.GetValue(1);
				}
				SqlCommand update = new SqlCommand("update globals set databasebackup = @folder", c);
				update.Parameters.AddWithValue("@folder", sFolder);
				update.ExecuteNonQuery();
			}
			global::PelriNex.PelriNex service = (global::PelriNex.PelriNex)Activator.GetObject(typeof(global::PelriNex.PelriNex), m_server.Url);
			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			StartupPacket oldPacket = Members.m_StartupPacket;
			string sOldConnection = WtDbConnectionMgr.ConnectionString, sOldDatabase = WtDbConnectionMgr.DatabaseName;
			try
			{
				// the whole shared database is backed up and restored, so the other tests find it as it was
				Assert.True(service.DoBackUp("WaspTime Restore-test.bkp"));
				using (SqlConnection c = m_sql.Open("CyvaVik"))
					new SqlCommand("update globals set sys_company_name = 'Changed after the backup'", c).ExecuteNonQuery();

				// Tools > Database Restore: the file's name, Restore, Yes. The Time Server refuses while one of
				// its own threads is busy in the database (as just after it starts); Restore is then pressed
				// again, as a user would. The upgrade script it runs next is looked for beside the test runner.
				Members.m_RemoteObject = m_server.Remote;
				Members.m_StartupPacket = (StartupPacket)m_server.Remote.GetStartupPacket();
				WtDbConnectionMgr.ConnectionString = m_sql.ConnectionString;
				WtDbConnectionMgr.DatabaseName = "CyvaVik";
				List<string> messages = new List<string>();
				UiTest.RunOnUiThread(messages, () =>
				{
					using (BackupDlg dlg = new BackupDlg(BackupDlg.DialogType.Restore))
					{
						dlg.Show();
						UiTest.Field<TextBox>(dlg, "tbLocation").Text = "WaspTime Restore-test.bkp";
						for (int i = 0; i < 20 && !messages.Contains(WtLanguageStrings.RESTORE_SUCCESS_MSG); i++)
						{
							if (i > 0)
								Thread.Sleep(500);
							UiTest.Field<Button>(dlg, "WtOkButton").PerformClick();
						}
					}
				}, "the restore", "Yes");
				Assert.True(messages.Contains(WtLanguageStrings.RESTORE_SUCCESS_MSG), string.Join("\n", messages));
				// the upgrade's admin login on master is given back: later queries run as before the restore
				Assert.Equal(m_sql.ConnectionString, WtDbConnectionMgr.ConnectionString);

				using (SqlConnection c = m_sql.Open("CyvaVik"))
					Assert.Equal(oCompany, new SqlCommand("select sys_company_name from globals", c).ExecuteScalar());
			}
			finally
			{
				Members.m_RemoteObject = oldRemote;
				Members.m_StartupPacket = oldPacket;
				WtDbConnectionMgr.ConnectionString = sOldConnection;
				WtDbConnectionMgr.DatabaseName = sOldDatabase;
				using (SqlConnection c = m_sql.Open("CyvaVik"))
				{
					SqlCommand update = new SqlCommand("update globals set databasebackup = @folder, sys_company_name = @company", c);
					update.Parameters.AddWithValue("@folder", oFolder);
					update.Parameters.AddWithValue("@company", oCompany);
					update.ExecuteNonQuery();
				}
			}
		}
	}
}
