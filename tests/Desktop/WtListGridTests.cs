using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CyvaVik;
using Janus.Windows.GridEX;
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.NorlaNor;
using Pelmevia.Tests.Support;
using Pelmevia.WtListGridHelper;
using Xunit;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// The product's list grid (WtListGrid over the Janus stand-in) on a shown form under Xvfb, loaded with query
	/// results through GridHelper (ListEmployees.PopulateGrid): the Employees list's Filter button, and the lists'
	/// layout kept in ui_settings, with the captions of the schema's labels.
	/// </summary>
	[Collection(SqlServerCollection.Name)]
	public class WtListGridTests
	{
		public WtListGridTests(SqlServerFixture sql)
		{
			sql.LoadSchema();
			WtDbConnectionMgr.ConnectionString = sql.ConnectionString;
			WtDbConnectionMgr.DatabaseName = "CyvaVik";
		}

		/// <summary>
		/// The Employees list's Filter button (ListEmployees: the filter row stays off until it is pressed, and
		/// takes what is typed on Enter): a last name typed in the row leaves only that employee; pressed again,
		/// every employee is back. The logged-in employee, an administrator, sees every employee.
		/// </summary>
		[Fact]
		public void EmployeeListFilterShowsOnlyTheEmployeeWithTheTypedName()
		{
			string sId = Guid.NewGuid().ToString("N").Substring(0, 8);
			WtGroups group = new WtGroups();
			group.NullColumn(WtGroups.CD_GRP_ID);
			group.GrpName = "LF " + sId;
			int nGroup = Convert.ToInt32(group.Insert().GetValueAsDecimal("Identity", 0));
			WtDepartment dept = new WtDepartment();
			dept.NullColumn(WtDepartment.CD_DEPT_ID);
			dept.DeptName = "LF " + sId;
			int nDept = Convert.ToInt32(dept.Insert().GetValueAsDecimal("Identity", 0));
			int[] keys = new[] { "Ann", "Bob" }.Select(sName =>
			{
				WtEmployee emp = new WtEmployee();
				emp.NullColumn("emp_key");
				emp.EmpLname = sName + sId;
				emp.GroupId = nGroup;
				emp.DeptId = nDept;
				emp.Status = "A";
				emp.RecordStatus = 1;
				emp.EmpSecuritylevel = 1;
				return Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));
			}).ToArray();

			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			List<string> messages = new List<string>();
			string[] filtered = null, all = null;
			try
			{
				Members.m_LoggedInEmployee = new WtEmployee();
				Members.m_LoggedInEmployee.AddKeyField("emp_key");
				Members.m_LoggedInEmployee.EmpKey = keys[0];
				Members.m_LoggedInEmployee.Retrieve();
				UiTest.RunOnUiThread(messages, () =>
				{
					using (ListEmployees list = new ListEmployees())
					{
						list.Show();
						Application.DoEvents();
						WtListGrid.WtListGrid grid = UiTest.Field<WtListGrid.WtListGrid>(list, "employeeGrid");
						MethodInfo onClick = typeof(ToolStripItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance);
						ToolStripItem filter = UiTest.Field<ToolStripItem>(list, "toolButtonFilter");
						onClick.Invoke(filter, new object[] { EventArgs.Empty });
						TextBox box = FilterBox(grid, "emp_lname");
						box.Text = "Bob" + sId;
						typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
						filtered = Names(grid);
						onClick.Invoke(filter, new object[] { EventArgs.Empty });
						all = Names(grid);
					}
				}, "the employee list");
			}
			finally
			{
				Members.m_LoggedInEmployee = oldLoggedIn;
				using (SqlConnection conn = WtDbConnectionMgr.GetSqlConnection())
				{
					foreach (string sSql in new[] { "delete from ui_settings where user_id=@p0", "delete from employee where emp_key in (@p0, @p1)",
						"delete from department where dept_id=@p2", "delete from groups where grp_id=@p3" })
					{
						SqlCommand cmd = new SqlCommand(sSql, conn);
						cmd.Parameters.AddWithValue("@p0", keys[0]);
						cmd.Parameters.AddWithValue("@p1", keys[1]);
						cmd.Parameters.AddWithValue("@p2", nDept);
						cmd.Parameters.AddWithValue("@p3", nGroup);
						cmd.ExecuteNonQuery();
					}
				}
			}
			Assert.True(messages.Count == 0, string.Join("\n", messages));
			Assert.Equal(new[] { "Bob" + sId }, filtered);
			Assert.Equal(new[] { "Ann" + sId, "Bob" + sId }, all.Where(s => s.EndsWith(sId)).ToArray());
		}

		/// <summary>
		/// The Employees list closed and opened again, narrower, keeps the user's sort and group and the larger share
		/// of the column dragged wider, and its columns fill the grid's width.
		/// </summary>
		[Fact]
		public void EmployeeListReopenedKeepsTheUsersSortGroupAndColumnShareFillingItsWidth()
		{
			WtEmployee emp = new WtEmployee();
			emp.NullColumn("emp_key");
			emp.EmpLname = "LW" + Guid.NewGuid().ToString("N").Substring(0, 8);
			emp.Status = "A";
			emp.RecordStatus = 1;
			emp.EmpSecuritylevel = 1;
			int nKey = Convert.ToInt32(emp.Insert().GetValueAsDecimal("Identity", 0));
			WtEmployee oldLoggedIn = Members.m_LoggedInEmployee;
			List<string> messages = new List<string>();
			List<int[]> widths = new List<int[]>();
			List<int> fills = new List<int>();
			string sLayout = null;
			try
			{
				Members.m_LoggedInEmployee = new WtEmployee();
				Members.m_LoggedInEmployee.AddKeyField("emp_key");
				Members.m_LoggedInEmployee.EmpKey = nKey;
				Members.m_LoggedInEmployee.Retrieve();
				UiTest.RunOnUiThread(messages, () =>
				{
					foreach (int nWidth in new[] { 1000, 700 })
						using (ListEmployees list = new ListEmployees())
						{
							list.Width = nWidth;
							list.Show();
							Application.DoEvents();
							WtListGrid.WtListGrid grid = UiTest.Field<WtListGrid.WtListGrid>(list, "employeeGrid");
							DataGridView view = grid.Controls.OfType<DataGridView>().Single();
							if (nWidth == 1000)
							{
								// the user drags Last Name's edge past the grid's right edge, then back to a larger share,
								// sorts by it downwards (two header clicks) and groups by department
								view.Columns[1].Width = view.ClientSize.Width + 100;
								widths.Add(view.Columns.Cast<DataGridViewColumn>().Select(c => c.Width).ToArray());
								fills.Add(view.ClientSize.Width - view.RowHeadersWidth);
								view.Columns[1].Width = 300;
								HeaderClick(view, 1);
								HeaderClick(view, 1);
								grid.RootTable.Groups.Add(new GridEXGroup(grid.RootTable.Columns["dept_name"], Janus.Windows.GridEX.SortOrder.Ascending));
							}
							widths.Add(view.Columns.Cast<DataGridViewColumn>().Select(c => c.Width).ToArray());
							fills.Add(view.ClientSize.Width - view.RowHeadersWidth);
							sLayout = grid.RootTable.SortKeys.Cast<GridEXSortKey>().Single().Column.Key + " " + grid.RootTable.SortKeys[0].SortOrder
								+ ", " + grid.RootTable.Groups.Cast<GridEXGroup>().Single().Column.Key;
							list.Close();
						}
				}, "the employee list");
			}
			finally
			{
				Members.m_LoggedInEmployee = oldLoggedIn;
				using (SqlConnection conn = WtDbConnectionMgr.GetSqlConnection())
				{
					SqlCommand cmd = new SqlCommand("delete from ui_settings where user_id=@p0; delete from employee where emp_key=@p0", conn);
					cmd.Parameters.AddWithValue("@p0", nKey);
					cmd.ExecuteNonQuery();
				}
			}
			Assert.True(messages.Count == 0, string.Join("\n", messages));
			Assert.Equal("emp_lname Descending, dept_name", sLayout);
			// after each drag and reopened, the columns fill the grid's width, each in view (the view rounds each width down)
			for (int i = 0; i < widths.Count; i++)
			{
				Assert.InRange(widths[i].Sum(), fills[i] - widths[i].Length, fills[i]);
				Assert.All(widths[i], w => Assert.True(w >= 5, string.Join(",", widths[i])));
			}
			// reopened, Last Name's share of the width is as it was left, the others share the rest evenly
			Assert.InRange(widths[2][1] / (double)widths[2][0], widths[1][1] / (double)widths[1][0] - 0.1, widths[1][1] / (double)widths[1][0] + 0.1);
			Assert.All(widths[2].Where((w, i) => i != 1), w => Assert.InRange(w, widths[2][0] - 1, widths[2][0] + 1));
		}

		[Fact]
		public void EmployeeListHeadersReadAsTheSchemasCaptions()
		{
			WtEmployee oldEmployee = Members.m_LoggedInEmployee;
			Members.m_LoggedInEmployee = new WtEmployee();
			Members.m_LoggedInEmployee.EmpKey = 0;
			try
			{
				RunOnForm((form, grid, view) =>
				{
					// the labels MainApp reads at start-up, then ListDlg's employee list
					Type labels = typeof(MainApp).Assembly.GetType("Pelmevia.NorlaNor.WtLabels");
					labels.GetMethod("Initialize").Invoke(null, new object[] { Enum.ToObject(labels.GetNestedType("WtEnumLanguages"), 1) });
					WtSqlResults results = new WtEmployeeList().GetQueryString(1).ExecuteSql();
					GridHelper.LoadGridWithWtSqlResults(grid, results);
					new WtEmployeeList().InitGridSetUp(grid);
					GridHelper.LoadColumnHeaderFromGroupLabels(grid, (Hashtable)labels.GetField("ht_Labels").GetValue(null), 1, results);

					Assert.Equal("Last Name", grid.RootTable.Columns["emp_lname"].Caption);
					// only emp_key keeps its name: the list's CSV export leaves it out by that name
					Assert.Equal(new[] { "emp_key" }, grid.RootTable.Columns.Where(c => c.Visible && c.Caption == c.Key).Select(c => c.Key).ToArray());
				});
			}
			finally
			{
				Members.m_LoggedInEmployee = oldEmployee;
			}
		}

		/// <summary>The last names of the records the grid shows, in its order.</summary>
		static string[] Names(WtListGrid.WtListGrid grid)
		{
			return Enumerable.Range(0, grid.RowCount).Select(i => grid.GetRow(i)).Where(r => r.RowType == RowType.Record)
				.Select(r => (string)r.Cells["emp_lname"].Value).ToArray();
		}

		/// <summary>The filter row's box over the column.</summary>
		static TextBox FilterBox(WtListGrid.WtListGrid grid, string sColumn)
		{
			return grid.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<TextBox>()).Single(b => b.Tag == grid.RootTable.Columns[sColumn]);
		}

		/// <summary>A left click on a column header of the grid's view.</summary>
		static void HeaderClick(DataGridView view, int nColumn)
		{
			MethodInfo onClick = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
			onClick.Invoke(view, new object[] { new DataGridViewCellMouseEventArgs(nColumn, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
		}

		/// <summary>Runs body on an STA thread with a WtListGrid filling a shown form.</summary>
		static void RunOnForm(Action<Form, WtListGrid.WtListGrid, DataGridView> body)
		{
			Exception error = null;
			Thread ui = new Thread(() =>
			{
				try
				{
					using (Form form = new Form())
					{
						WtListGrid.WtListGrid grid = new WtListGrid.WtListGrid();
						grid.Dock = DockStyle.Fill;
						form.Controls.Add(grid);
						form.Show();
						Application.DoEvents();
						body(form, grid, grid.Controls.OfType<DataGridView>().Single());
					}
				}
				catch (Exception ex)
				{
					error = ex;
				}
			});
			ui.IsBackground = true;
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.True(ui.Join(60000), "the form did not finish");
			if (error != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
		}
	}
}
