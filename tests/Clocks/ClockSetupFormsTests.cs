using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ClockSetup;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Tests.Service;
using Pelmevia.Tests.Support;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Clocks
{
	/// <summary>
	/// The toolbar's Clocks window (FormClockSetup) writes the rows the Time Server reads: a clock row it
	/// downloads, its download and time sync schedules (FormAutomatic). Runs under Xvfb: each form is shown,
	/// filled and saved on an STA thread; the Clocks window asks the Time Server whether it polls the clocks.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class ClockSetupFormsTests
	{
		readonly SqlServerFixture m_sql;
		readonly TimeServer m_server;

		public ClockSetupFormsTests(SqlServerFixture sql)
		{
			m_server = TimeServer.Get(sql);
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sql = sql;
		}

		/// <summary>
		/// Polling turned on in the Clocks window, a fingerprint clock added there (the port of its type shown), a
		/// download schedule set for the clock picked there and a time sync schedule for all clocks (none picked), saved
		/// for that clock and for the &lt;All Clocks&gt; row: on its schedule pass the Time Server downloads the clock's
		/// punches into punch_data and sets the clock's time.
		/// </summary>
		[Fact]
		public void ClockSchedulesSetInTheClocksWindowAreRunByTheTimeServer()
		{
			string sId = "Dock " + Guid.NewGuid().ToString("N").Substring(0, 8);
			string sAddress = "10.2." + new Random().Next(1, 250) + "." + new Random().Next(1, 250);
			string sFolder = Path.Combine(m_server.ClocksFolder, sAddress);
			Directory.CreateDirectory(sFolder);
			File.WriteAllLines(Path.Combine(sFolder, "punches.txt"), new string[] { "5150,2026/12/07 08:00:00,0" });

			CyvaVikRemoteInterface oldRemote = Members.m_RemoteObject;
			Members.m_RemoteObject = m_server.Remote;
			bool bOldPolling = m_server.Remote.GetServerProperties().bPollingClocks;
			try
			{
				RunOnUiThread(new List<string>(), () =>
				{
					FormClockSetup form = new FormClockSetup();
					form.Show();
					Application.DoEvents();
					Field<CheckBox>(form, "ckPolling").Checked = true;
					Field<TextBox>(form, "tbDescription").Text = sId;
					Field<TextBox>(form, "tbIpAddress").Text = sAddress;
					ComboBox cbType = Field<ComboBox>(form, "cbType");
					cbType.SelectedIndex = cbType.Items.IndexOf("Fingerprint Clock");
					Assert.Equal("4370", Field<Label>(form, "lblPortValue").Text);
					Field<Button>(form, "btnSave").PerformClick();
					Field<ListView>(form, "lvClocks").Items.Cast<ListViewItem>().First(i => i.SubItems[1].Text == sAddress).Selected = true;

					// each schedule window, shown modal, gets a schedule that runs once, a minute ago
					System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
					timer.Interval = 100;
					timer.Tick += (s, e) =>
					{
						FormAutomatic dlg = Application.OpenForms.OfType<FormAutomatic>().FirstOrDefault(f => f.Visible && f.Tag == null);
						if (dlg == null)
							return;
						dlg.Tag = sId;
						Field<TextBox>(dlg, "tbDescription").Text = sId;
						Field<DateTimePicker>(dlg, "dtTime").Value = DateTime.Now.AddMinutes(-1);
						Field<ComboBox>(dlg, "cbFrequency").SelectedIndex = 0;
						Field<Button>(dlg, "btnSave").PerformClick();
						dlg.Close();
					};
					timer.Start();
					Field<Button>(form, "btnDownloadSchedules").PerformClick();
					Field<Button>(form, "btnNew").PerformClick();
					Field<Button>(form, "btnSyncSchedules").PerformClick();
					timer.Dispose();
					form.Close();
				}, "setting the clock's schedules");
				Assert.True(m_server.Remote.GetServerProperties().bPollingClocks);
				using (SqlConnection c = m_sql.Open("CyvaVik"))
				{
					// the download schedule names the clock picked, the time sync the <All Clocks> row (clock_type 0)
					SqlCommand select = new SqlCommand("select (select clock_type from clock where clock_ip_address = @address), " +
						"(select clock_id from clock where clock_ip_address = @address), (select clock_id from schedules where description = @id and type = 1), " +
						"(select clock_id from clock where clock_type = 0), (select clock_id from schedules where description = @id and type = 2)", c);
					select.Parameters.AddWithValue("@address", sAddress);
					select.Parameters.AddWithValue("@id", sId);
					using (SqlDataReader r = select.ExecuteReader())
					{
						Assert.True(r.Read());
						Assert.Equal(3, Convert.ToInt32(r[0]));
						Assert.Equal(r[1], r[2]);
						Assert.Equal(r[3], r[4]);
					}
				}

				bool bDownloaded = false;
				for (int i = 0; i < 150 && !(bDownloaded && File.Exists(Path.Combine(sFolder, "time.txt"))); i++)
				{
					Thread.Sleep(1000);
					using (SqlConnection c = m_sql.Open("CyvaVik"))
					{
						SqlCommand select = new SqlCommand("select count(*) from punch_data where source = @address and badge_no = '5150'", c);
						select.Parameters.AddWithValue("@address", sAddress);
						bDownloaded = Convert.ToInt32(select.ExecuteScalar()) == 1;
					}
				}
				Assert.True(bDownloaded, "the clock's punches were not downloaded");
				Assert.True(File.Exists(Path.Combine(sFolder, "time.txt")), "the clock's time was not set");
			}
			finally
			{
				m_server.Remote.EnableClockPolling(bOldPolling);
				Members.m_RemoteObject = oldRemote;
				using (SqlConnection c = m_sql.Open("CyvaVik"))
				{
					SqlCommand delete = new SqlCommand("delete from schedules where description = @id; delete from punch_data where source = @address; " +
						"delete from clock where clock_ip_address = @address", c);
					delete.Parameters.AddWithValue("@id", sId);
					delete.Parameters.AddWithValue("@address", sAddress);
					delete.ExecuteNonQuery();
				}
			}
		}
	}
}
