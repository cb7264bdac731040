using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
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
	/// The product's list grid (WtListGrid over the Janus stand-in) on a shown form under Xvfb, loaded the two ways
	/// the forms load it: query results through GridHelper (ListEmployees.PopulateGrid) and a DataTable bound with
	/// SetDataBinding (Employees' clock selection). The user's selection, ticks and edits are made in the grid's view;
	/// the lists' toolbar (Print, Filter, Show Group) and their layout kept in ui_settings, with the captions of the
	/// schema's labels.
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

		[Fact]
		public void QueryResultsLoadedThroughGridHelperGiveTheSelectedRowAndTheCsvExport()
		{
			RunOnForm((form, grid, view) =>
			{
				DataTable table = new DataTable();
				table.Columns.Add("emp_key", typeof(int));
				table.Columns.Add("emp_lname", typeof(string));
				table.Columns.Add("emp_fname", typeof(string));
				table.Rows.Add(11, "Lee", "Ann");
				table.Rows.Add(12, "Doe, Jr.", "John");
				table.Rows.Add(13, "Roe", "Ray");
				WtSqlResults results = new WtSqlResults(table.CreateDataReader());

				GridHelper.LoadGridWithWtSqlResults(grid, results);
				Hashtable labels = new Hashtable();
				labels.Add("1emp_lname", "Last Name");
				labels.Add("1emp_fname", "First Name");
				labels.Add("2emp_key", "Group");
				Assert.Equal(2, GridHelper.LoadColumnHeaderFromGroupLabels(grid, labels, 1, results));
				grid.Refresh();
				Application.DoEvents();

				// the user picks the third row
				view.CurrentCell = view.Rows[2].Cells[1];
				Application.DoEvents();
				Assert.Equal(2, grid.SelectedItems[0].Position);
				Assert.Equal(13, grid.SelectedItems[0].GetRow().Cells[0].Value);

				// ListEmployees' export leaves out emp_key
				string sCsv = GridHelper.GridToCSV(grid, new List<string> { "emp_key" });
				Assert.Equal("Last Name,First Name\r\nLee,Ann\r\n\"Doe, Jr.\",John\r\nRoe,Ray\r\n", sCsv.Replace(Environment.NewLine, "\r\n"));
			});
		}

		[Fact]
		public void BoundTableReportsTheTickedRowsAndTakesTheEditedCell()
		{
			RunOnForm((form, grid, view) =>
			{
				DataTable table = new DataTable();
				table.Columns.Add(" ");
				table.Columns.Add("Description");
				table.Rows.Add(null, "Front door");
				table.Rows.Add(null, "Back door");
				table.Rows.Add(null, "Dock");

				grid.AllowEdit = InheritableBoolean.True;
				grid.SetDataBinding(table, "");
				grid.RetrieveStructure();
				grid.RootTable.Columns[" "].ActAsSelector = true;
				List<int> reported = new List<int>();
				grid.RowCheckStateChanged += (s, e) => reported.Add(e.Row.Position);
				Application.DoEvents();

				// the user ticks the first and the third row
				Click(view, 0, 0);
				Click(view, 0, 2);
				Assert.Equal(new[] { 0, 2 }, reported);
				Assert.Equal(new[] { "Front door", "Dock" }, grid.GetCheckedRows().Select(r => (string)r.Cells["Description"].Value).ToArray());

				// and renames the second
				view.CurrentCell = view.Rows[1].Cells[1];
				Assert.True(view.BeginEdit(true));
				view.EditingControl.Text = "Side door";
				Assert.True(view.EndEdit());
				Assert.Equal("Side door", table.Rows[1]["Description"]);
			});
		}

		[Fact]
		public void PrintWithoutAPrinterWritesThePagesAsImagesAndSaysWhere()
		{
			// with a printer installed the grid prints on it
			if (PrinterSettings.InstalledPrinters.Count > 0)
				return;
			string sFolder = Path.Combine(Path.GetTempPath(), "pelprint-" + Guid.NewGuid().ToString("N"));
			string sOldFolder = Environment.GetEnvironmentVariable("PELMEVIA_PRINT_DIR");
			Environment.SetEnvironmentVariable("PELMEVIA_PRINT_DIR", sFolder);
			try
			{
				List<string> messages = new List<string>();
				UiTest.RunOnUiThread(messages, () =>
				{
					using (Form form = new Form())
					{
						WtListGrid.WtListGrid grid = new WtListGrid.WtListGrid();
						form.Controls.Add(grid);
						form.Show();
						DataTable table = new DataTable();
						table.Columns.Add("emp_key", typeof(int));
						table.Columns.Add("emp_lname", typeof(string));
						for (int i = 0; i < 150; i++)
							table.Rows.Add(i, "Name " + i);
						GridHelper.LoadGridWithWtSqlResults(grid, new WtSqlResults(table.CreateDataReader()));
						grid.ReportTitle = "Employees";
						// ListEmployees' Print button
						grid.PrintGrid();
					}
				}, "the print");

				Assert.Equal(new[] { "No printer is installed: the pages were written to " + sFolder }, messages);
				string[] pages = Directory.GetFiles(sFolder, "Employees-*.png");
				Assert.True(pages.Length > 1, "pages: " + pages.Length);
				using (Image page = Image.FromFile(pages[0]))
					Assert.Equal(new Size(850, 1100), page.Size);
			}
			finally
			{
				Environment.SetEnvironmentVariable("PELMEVIA_PRINT_DIR", sOldFolder);
				if (Directory.Exists(sFolder))
					Directory.Delete(sFolder, true);
			}
		}

		[Fact]
		public void FilterRowShowsOnlyTheRowsHoldingTheTypedValues()
		{
			RunOnForm((form, grid, view) =>
			{
				GridHelper.LoadGridWithWtSqlResults(grid, Staff());
				// ListGroups' filter mode, then its Filter button
				grid.FilterMode = FilterMode.Automatic;
				grid.EnableFilter = !grid.EnableFilter;
				Application.DoEvents();

				FilterBox(grid, "emp_lname").Text = "oe";
				Assert.Equal(new[] { "Doe", "Roe", "Poe" }, Names(grid));
				FilterBox(grid, "dept_name").Text = "SHIP";
				Assert.Equal(new[] { "Doe", "Poe" }, Names(grid));

				// the Filter button again: the filter row goes and every row is back
				grid.EnableFilter = !grid.EnableFilter;
				Assert.Equal(new[] { "Lee", "Doe", "Roe", "Poe" }, Names(grid));
			});
		}

		[Fact]
		public void GroupingByAColumnKeepsEachGroupsRowsTogetherUnderItsGroupRow()
		{
			RunOnForm((form, grid, view) =>
			{
				GridHelper.LoadGridWithWtSqlResults(grid, Staff());
				int nChanged = 0;
				grid.GroupsChanged += (s, e) => nChanged++;
				// the toolbar's Show Group
				grid.GroupByBoxVisible = !grid.GroupByBoxVisible;
				Application.DoEvents();

				// the user drags the Department header onto the group-by box
				Panel box = grid.Controls.OfType<Panel>().Single(p => p.Visible);
				Rectangle header = view.GetCellDisplayRectangle(2, -1, false);
				Point drop = view.PointToClient(box.PointToScreen(new Point(20, 10)));
				MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
				MethodInfo onMouseUp = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
				onMouseDown.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, header.X + 10, header.Y + 5, 0) });
				onMouseUp.Invoke(view, new object[] { new MouseEventArgs(MouseButtons.Left, 1, drop.X, drop.Y, 0) });
				Application.DoEvents();

				Assert.Equal(1, nChanged);
				Assert.Equal(new[] { RowType.GroupHeader, RowType.Record, RowType.Record, RowType.GroupHeader, RowType.Record, RowType.Record },
					Enumerable.Range(0, grid.RowCount).Select(i => grid.GetRow(i).RowType).ToArray());
				Assert.Equal(new[] { "Lee", "Roe", "Doe", "Poe" }, Names(grid));
				GridEXRow[] groups = grid.GetRows();
				Assert.Equal(2, groups.Length);
				Assert.Equal(new[] { "Office", "Office" }, groups[0].GetChildRows().Select(r => (string)r.Cells["dept_name"].Value).ToArray());
				Assert.Equal(new[] { "Shipping", "Shipping" }, groups[1].GetChildRows().Select(r => (string)r.Cells["dept_name"].Value).ToArray());
			});
		}

		[Fact]
		public void ListReopenedKeepsTheWidthSortAndGroupTheUserSet()
		{
			// an employee key no employee has, and a form name of the test's own
			int nUser = -new Random().Next(1000, 1000000);
			const string FORM = "WtListGridTests";
			try
			{
				RunOnForm((form, grid, view) =>
				{
					GridHelper.LoadGridWithWtSqlResults(grid, Staff());
					GridHelper.SetDefaultGridSettings(grid);
					// what the lists do on sort and group changes
					grid.SortKeysChanged += (s, e) => GridHelper.SaveGridSettings(nUser, FORM, grid);
					grid.GroupsChanged += (s, e) => GridHelper.SaveGridSettings(nUser, FORM, grid);
					grid.Refresh();
					Application.DoEvents();

					// the user widens Last Name and sorts by it, downwards (two header clicks)
					view.Columns[1].Width = 160;
					HeaderClick(view, 1);
					HeaderClick(view, 1);
					// the Groups list groups by a column and saves
					grid.RootTable.Groups.Add(new GridEXGroup(grid.RootTable.Columns["dept_name"], Janus.Windows.GridEX.SortOrder.Ascending));
					GridHelper.SaveGridSettings(nUser, FORM, grid);
				});

				RunOnForm((form, grid, view) =>
				{
					GridHelper.LoadGridWithWtSqlResults(grid, Staff());
					GridHelper.SetDefaultGridSettings(grid);
					GridHelper.RestoreGridSettings(nUser, FORM, grid);
					grid.Refresh();
					Application.DoEvents();

					Assert.Equal(160, grid.RootTable.Columns["emp_lname"].Width);
					Assert.Equal(160, view.Columns[1].Width);
					Assert.Equal(new[] { "Roe", "Lee", "Poe", "Doe" }, Names(grid));
					Assert.Equal("dept_name", grid.RootTable.Groups.Single().Column.Key);
				});
			}
			finally
			{
				using (SqlConnection conn = WtDbConnectionMgr.GetSqlConnection())
				{
					SqlCommand cmd = new SqlCommand("delete from ui_settings where user_id=@user", conn);
					cmd.Parameters.AddWithValue("@user", nUser);
					cmd.ExecuteNonQuery();
				}
			}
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

		/// <summary>Four employees in two departments.</summary>
		static WtSqlResults Staff()
		{
			DataTable table = new DataTable();
			table.Columns.Add("emp_key", typeof(int));
			table.Columns.Add("emp_lname", typeof(string));
			table.Columns.Add("dept_name", typeof(string));
			table.Rows.Add(1, "Lee", "Office");
			table.Rows.Add(2, "Doe", "Shipping");
			table.Rows.Add(3, "Roe", "Office");
			table.Rows.Add(4, "Poe", "Shipping");
			return new WtSqlResults(table.CreateDataReader());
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

		/// <summary>A left click on a cell of the grid's view.</summary>
		static void Click(DataGridView view, int nColumn, int nRow)
		{
			MethodInfo onClick = typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
			onClick.Invoke(view, new object[] { new DataGridViewCellMouseEventArgs(nColumn, nRow, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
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
