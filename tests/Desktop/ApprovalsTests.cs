/*
 * Runs the Approvals form on a UI thread as a temporary logged-in employee whose key is between
 * -999999 and -1000, reads whether the emp_key grid column is visible after load and again after
 * paging back one pay period, then puts the previous employee back and deletes the ui_settings
 * rows saved under that key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CyvaVik;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Support;
using Xunit;
using static Pelmevia.Tests.Support.UiTest;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// Timecards > Approvals: the form hides the employee key column once, at load; paging to another pay period
	/// reloads the list (GridHelper.LoadGridWithWtSqlResults) and the column stays hidden.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class ApprovalsTests
	{
		readonly SqlServerFixture m_sql;

		public ApprovalsTests(SqlServerFixture sql)
		{
			m_sql = sql;
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		[Fact]
		public void TheKeyColumnHiddenAtLoadStaysHiddenInAnotherPayPeriod()
		{
			// an employee key no employee has: its saved grid layout is the test's own
			int nUser = -new Random().Next(1000, 1000000);
			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			bool bHiddenAtLoad = false, bHiddenAfterPaging = true;
			try
			{
				Members.m_LoggedInEmployee = new WtEmployee { EmpKey = nUser, EmpSecuritylevel = 1 };
				Members.PopulateGlobals();
				List<string> messages = new List<string>();
				RunOnUiThread(messages, () =>
				{
					Approvals form = new Approvals();
					form.Show();
					Application.DoEvents();
					WtListGrid.WtListGrid grid = Field<WtListGrid.WtListGrid>(form, "gridEX");
					// The same grid object is read before and after paging, so both checks see one
					// column.
					bHiddenAtLoad = !grid.RootTable.Columns["emp_key"].Visible;
					Field<Button>(form, "btnPreviousPayPeriod").PerformClick();
					// Pending messages are processed before the column is read again.
					Application.DoEvents();
					bHiddenAfterPaging = !grid.RootTable.Columns["emp_key"].Visible;
					form.Close();
				}, "the approvals");
				// Messages collected on the UI thread fail the test first and become its failure
				// text.
				Assert.True(messages.Count == 0, string.Join("\n", messages));
				Assert.True(bHiddenAtLoad, "emp_key shows at load");
				Assert.True(bHiddenAfterPaging, "emp_key shows after the pay period was changed");
			}
			finally
			{
				Members.m_LoggedInEmployee = oldLoggedIn;
				using (var conn = m_sql.Open("CyvaVik"))
				using (var cmd = conn.CreateCommand())
				{
					// Removes the layout the form saved for the temporary key, so no later run
					// starts from it.
					cmd.CommandText = "DELETE FROM ui_settings WHERE user_id = @user";
					cmd.Parameters.AddWithValue("@user", nUser);
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
