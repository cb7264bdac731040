using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Pelmevia.DataAccess;
using Pelmevia.WtListGridHelper;
using Xunit;

namespace Pelmevia.Tests.Desktop
{
	/// <summary>
	/// The product's list grid (WtListGrid over the Janus stand-in) on a shown form under Xvfb, loaded the two ways
	/// the forms load it: query results through GridHelper (ListEmployees.PopulateGrid) and a DataTable bound with
	/// SetDataBinding (Employees' clock selection). The user's selection, ticks and edits are made in the grid's view.
	/// </summary>
	public class WtListGridTests
	{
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
