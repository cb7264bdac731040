using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ClockSetup;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Tests.Support;
using Xunit;

namespace Pelmevia.Tests.Clocks
{
	/// <summary>
	/// The toolbar's Clocks window (FormClockSetup) and Setup's report schedules (FormAutomatic)
	/// write the rows the Time Server reads: a clock row it downloads, a scheduled report row.
	/// Runs under Xvfb: each form is shown, filled and saved on an STA thread.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class ClockSetupFormsTests
	{
		readonly SqlServerFixture m_sql;

		public ClockSetupFormsTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
			m_sql = sql;
		}

		static T Field<T>(Form form, string sName)
		{
			return (T)form.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		static void OnSta(Action work)
		{
			Exception error = null;
			Thread ui = new Thread(() =>
			{
				try
				{
					work();
				}
				catch (Exception ex)
				{
					error = ex;
				}
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			ui.Join();
			if (error != null)
				throw new Exception("form failed", error);
		}

		[Fact]
		public void ClockAddedInTheFormIsStoredForDownload()
		{
			m_sql.RunQuery("IF NOT EXISTS (SELECT 1 FROM clock_types WHERE clock_type_id = 3) INSERT INTO clock_types (clock_type_id, clock_type_description) VALUES (3, 'Fingerprint Clock')", "CyvaVik");
			string sIp = "10.1." + new Random().Next(1, 250) + "." + new Random().Next(1, 250);
			OnSta(() =>
			{
				FormClockSetup form = new FormClockSetup();
				form.Show();
				Application.DoEvents();
				Field<TextBox>(form, "tbDescription").Text = "Front door";
				Field<TextBox>(form, "tbIpAddress").Text = sIp;
				ComboBox cbType = Field<ComboBox>(form, "cbType");
				cbType.SelectedIndex = cbType.Items.IndexOf("Fingerprint Clock");
				Assert.Equal("4370", Field<Label>(form, "lblPortValue").Text);
				Field<Button>(form, "btnSave").PerformClick();
				Assert.Contains(Field<ListView>(form, "lvClocks").Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == sIp);
				form.Close();
			});

			WtClock clock = new WtClock();
			clock.AddKeyField("clock_ip_address");
			clock.ClockIpAddress = sIp;
			Assert.True(clock.Retrieve());
			Assert.Equal("Front door", clock.ClockDescription);
			Assert.Equal(3, clock.ClockType);
			Assert.Equal(1, clock.ClockActiveInd);
			Assert.Equal(1, clock.ClockAutoPoll);
			Assert.Equal(Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey, clock.ClockTimeZone);
			clock.Delete();
		}

		[Fact]
		public void ReportScheduleNamesTheReportInClockId()
		{
			string sName = "Hours " + Guid.NewGuid().ToString("N");
			WtReports report = new WtReports();
			report.ReportName = sName;
			report.ReportFilename = "hours.rpt";
			int nReportId = report.Insert().GetValueAsInt("Identity", 0);
			string sDescription = "weekly " + Guid.NewGuid().ToString("N");

			OnSta(() =>
			{
				FormAutomatic form = new FormAutomatic();
				form.AutomaticScheduleType = FormAutomatic.AutomaticScheduleTypes.ReportSchedule;
				form.Show();
				Application.DoEvents();
				Field<TextBox>(form, "tbDescription").Text = sDescription;
				ComboBox cbReport = Field<ComboBox>(form, "cbReport");
				cbReport.SelectedIndex = cbReport.Items.IndexOf(sName);
				Field<ComboBox>(form, "cbFrequency").SelectedIndex = 3;
				Field<Button>(form, "btnSave").PerformClick();
				form.Close();
			});

			WtSchedules schedule = new WtSchedules();
			schedule.AddKeyField("description");
			schedule.Description = sDescription;
			Assert.True(schedule.Retrieve());
			Assert.Equal(6, schedule.Type);
			Assert.Equal(nReportId, schedule.ClockId);
			Assert.Equal(3, schedule.Frequency);
			Assert.Equal(1, schedule.Active);
			schedule.Delete();
		}
	}
}
