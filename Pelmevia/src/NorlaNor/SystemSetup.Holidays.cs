/*
 * Runs the holidays tab of the setup form: it loads the stat_holidays rows into gridHoliday,
 * mirrors the selected row into an editor (tbHolidayName and dtHolidayDateTime), and inserts,
 * updates or deletes rows inside a transaction before reloading the grid. The handlers share
 * m_nSelectedHoliday: -1 means the editor holds a new holiday, and any other value is the stat_id
 * being edited. They also coordinate through the per-tab dirty state from SetDirty, ClearDirty and
 * CheckDirty, and through m_bSuspendPick. Other handlers mark tabs dirty, manage the default
 * absence checkbox, and log pay period values for a range of week offsets.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Pelmevia.Utility;
using Pelmevia.DataAccess;
using Pelmevia.Resources;
using Pelmevia.Generated;
using Pelmevia.WtListGridHelper;

namespace Pelmevia.NorlaNor
{
	public partial class SystemSetup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Accrual takes the implicit value 1.
		/// </summary>
		public enum PayrollCodeType
		{
			Normal = 0,
			Accrual
		};

		// Columns of gridCodes, in the order PopulatePayrollCodes selects them
		private enum dcPayrollCode
		{
			db_id = 0,
			Code,
			CodeDesc,
			Accrual
		};

		/// <summary>
		/// Values run 0 to 5 in declaration order.
		/// </summary>
		private enum PayrollExportTypes
		{
			None = 0,
			ADP,
			CSV,
			QB,
			CSA,
			RowCSA
		};

		/// <summary>
		/// Passed to SetDirty, ClearDirty and CheckDirty so that each tab keeps its own
		/// unsaved-changes state.
		/// </summary>
		private enum Tabs
		{
			Company = 0,
			PayPeriod,
			Options,
			Departments,
			PayrollCodes,
			Absences,
			Holidays
		};

		private void cbAllowManagersAccess_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.Options);
		}

		private void cbShowDemo_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.Options);
		}

		private void cbUseInAccrual_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.PayrollCodes);
		}

		// Holidays Tab handlers

		private void SetupHolidaysGrid()
		{
			try
			{
				// Defaults are applied first, so the settings below override them.
				GridHelper.SetDefaultGridSettings(gridHoliday);
				buttonCancelHolidays.Text = WtLanguageStrings.BTN_CANCEL;

				gridHoliday.FilterMode = Janus.Windows.GridEX.FilterMode.None;
				gridHoliday.EnableFilter = false;
				gridHoliday.EnableGrouping = false;
				gridHoliday.AllowGroupingMenu = false;
				gridHoliday.AllowShowHide = false;
				gridHoliday.RecordNavigator = false;

				// Loading must come before the column format and sort key are set, because the
				// stat_date column is looked up by name on the loaded grid.
				PopulateHolidays();

				DateTimeFormatInfo dateFormat = CultureInfo.CurrentCulture.DateTimeFormat; // use current culture
				string dateFormatter = dateFormat.ShortDatePattern;
				// The current culture's short date pattern is used, for example M/d/yyyy under
				// en-US.
				gridHoliday.RootTable.Columns["stat_date"].FormatString = dateFormatter;

				// Rows are shown by ascending date rather than in query order.
				gridHoliday.RootTable.SortKeys.Clear();
				GridEXColumn col = gridHoliday.RootTable.Columns["stat_date"];
				GridEXSortKey skHoliday = new GridEXSortKey(col, Janus.Windows.GridEX.SortOrder.Ascending);
				gridHoliday.RootTable.SortKeys.Add(skHoliday);
				gridHoliday.Refresh();
            }
            catch (Pelmevia.DataAccess.WtDbException e)
            {
                WaspLogger.Log(WtLogLevel.FAILURE, e.Message);
                ClearDirty(Tabs.Holidays);
                // Database errors are rethrown to the caller after the tab is marked clean; any
                // other error is shown and the form is closed.
                throw e;
            }
			catch(Exception e)
			{
				WaspLogger.Log(WtLogLevel.FAILURE, "Exception setting up holidays grid: " + e.Message);
				MessageBox.Show("Exception setting up holidays grid: " + e.Message, "Error");
                Close();
			}
		}

		private void PopulateHolidays()
		{
            try
            {
                this.SuspendLayout();

                // A new select object is built on every reload and kept in m_dbHolidays.
                m_dbHolidays = new WtSqlSelect();

                m_dbHolidays.AddFromTable("stat_holidays");
                m_dbHolidays.AddSelectColumn("stat_id");
                m_dbHolidays.AddSelectColumn("stat_holiday");
                // The column order sets the cell indexes used elsewhere: 0 is stat_id, 1 is the
                // name and 2 is the date.
                m_dbHolidays.AddSelectColumn("stat_date");

                WtSqlResults holidayResults = m_dbHolidays.ExecuteSql();
               
                GridHelper.LoadGridWithWtSqlResults(gridHoliday, holidayResults);
                GridHelper.LoadColumnHeaderFromGroupLabels(gridHoliday, WtLabels.ht_Labels, 11, holidayResults);

                DateTimeFormatInfo dateFormat = CultureInfo.CurrentCulture.DateTimeFormat; // use current culture
                string dateFormatter = dateFormat.ShortDatePattern;
                // The format is set here as well as in SetupHolidaysGrid because each reload
                // rebuilds the grid from the results.
                gridHoliday.RootTable.Columns["stat_date"].FormatString = dateFormatter;

                // With no rows, the editor and the row buttons are disabled; only
                // gridHoliday_SelectionChanged enables them again.
                if (holidayResults.RowCount <= 0)
                {
                    gbHolidays.Enabled = false;
                    btnDeleteHoliday.Enabled = false;
                    btnExportHoliday.Enabled = false;
                    btnPrintHoliday.Enabled = false;
                }

                // The editor no longer matches any pending edit after a reload, so the tab is
                // marked clean.
                ClearDirty(Tabs.Holidays);

                this.ResumeLayout();
            }
            catch (Pelmevia.DataAccess.WtDbException e)
            {
                WaspLogger.Log(WtLogLevel.FAILURE, e.Message);
                ClearDirty(Tabs.Holidays);
                throw e;
            }
			catch(Exception e)
			{
				WaspLogger.Log(WtLogLevel.FAILURE, e.Message);
			}
		}

		private bool SaveHolidays()
		{
			bool bRet = false;
			SqlConnection conn = null;
			SqlTransaction tx = null;
            // This keeps -1 unless an insert happens, so only a new holiday is reselected after
            // saving.
            int nHolidayId = -1;

			try
			{
				conn = WtDbConnectionMgr.GetSqlConnection(); 
				tx = conn.BeginTransaction();
				// Only the name is checked; an empty name shows a message and rolls the
				// transaction back.
				if (tbHolidayName.Text.Length > 0)
				{
					WtStatHolidays holidayRow = new WtStatHolidays();
					holidayRow.AddKeyField("stat_id");
					holidayRow.SetIdentity(true);
					holidayRow.SetIdentityColumn("stat_id");
					// Any value above -1 takes the update path and -1 takes the insert path.
					if (m_nSelectedHoliday > -1)
					{
						WtSqlSelect qHoliday = new WtSqlSelect();
						qHoliday.AddFromTable("stat_holidays");
						qHoliday.AddSelectColumn("count(stat_id) as 'count'");
						// The count looks for other rows with the same name. For example, editing
						// id 5 as "Boxing Day" counts rows where stat_id!=5 and
						// stat_holiday='Boxing Day'; a count above 0 rejects the save.
						string sCriteria = "stat_id!=" + m_nSelectedHoliday.ToString();
						// Single quotes are doubled so the name can sit inside the SQL string
						// literal.
						sCriteria += " and stat_holiday='" + tbHolidayName.Text.Replace("'", "''") + "'";
						qHoliday.AddWhereCriteria(sCriteria);
						WtSqlResults qResult = qHoliday.ExecuteSql(conn, tx);
						if (qResult.GetValueAsInt(0, 0) > 0)
						{
							MessageBox.Show("That holiday description is already in use. Please specify another.", "Duplicate Holiday Description");
							tbHolidayName.Focus();
							tbHolidayName.SelectAll();
						}
						else
						{
							holidayRow.StatId = m_nSelectedHoliday;
							// If the row can no longer be retrieved, nothing is written and bRet
							// stays false.
							if (holidayRow.Retrieve(conn, tx))
							{
								holidayRow.StatDate = dtHolidayDateTime.Value;
								holidayRow.StatHoliday = tbHolidayName.Text;
								holidayRow.Update(conn, tx);
								bRet = true;
							}
						}
					}
					else
					{
						WtSqlSelect qHoliday = new WtSqlSelect();
						qHoliday.AddFromTable("stat_holidays");
						qHoliday.AddSelectColumn("count(stat_id) as 'count'");
						// With m_nSelectedHoliday at -1, the first condition matches every row, so
						// the check covers all existing names.
						string sCriteria = "stat_id!=" + m_nSelectedHoliday.ToString();
						sCriteria += " and stat_holiday='" + tbHolidayName.Text.Replace("'", "''") + "'";
						qHoliday.AddWhereCriteria(sCriteria);
						WtSqlResults qResult = qHoliday.ExecuteSql(conn, tx);
						if (qResult.GetValueAsInt(0, 0) > 0)
						{
							MessageBox.Show("That holiday description is already in use. Please specify another.", "Duplicate Holiday Description");
							tbHolidayName.Focus();
							tbHolidayName.SelectAll();
						}
						else
						{
							// Keys are cleared so the identity column is generated by the insert
							// instead of being sent.
							holidayRow.ClearKeys();
							holidayRow.StatDate = dtHolidayDateTime.Value;
							holidayRow.StatHoliday = tbHolidayName.Text;
							WtSqlResults rResults = holidayRow.Insert(conn, tx);
                            // The new identity comes back at result cell (0,0) as a decimal and is
                            // converted to int for SelectNewHoliday.
                            nHolidayId = System.Convert.ToInt32(rResults.GetValueAsDecimal(0, 0));
							bRet = true;
						}
					}

					// The commit also runs when a duplicate was rejected; in that case nothing was
					// written.
					tx.Commit();
					// Setting tx to null stops the catch blocks from rolling back a committed
					// transaction.
					tx = null;

					if (bRet == true)
					{
                        ClearDirty(Tabs.Holidays);
                        // Reloading rebuilds the grid, so the new row can only be selected after
                        // this call.
                        PopulateHolidays();

                        if (nHolidayId > 0)
                        {
                            SelectNewHoliday(nHolidayId);
                        }
					}
				} 
				else
				{
                    MessageBox.Show("You must specify a holiday description and a holiday date.", "Invalid Data");
					bRet = false;
					tx.Rollback();
				}
			}
            catch (Pelmevia.DataAccess.WtDbException e)
            {
                if (tx != null)
                {
                    tx.Rollback();
                }

                int nErroNum = e.GetErrorNumber();

                // Error number 1010 gets the localized timeout message instead of the raw
                // exception text.
                if (nErroNum == 1010)
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception saving the holiday: " + e.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception saving the holiday: " + e.Message);
                    MessageBox.Show("Exception saving the holiday: " + e.Message, "Error");
                }

                ClearDirty(Tabs.Holidays);
            }
			catch(Exception e)
			{
				if(tx != null)
				{
					tx.Rollback();
				}
				WaspLogger.Log(WtLogLevel.FAILURE, "Exception saving the holiday: " + e.Message);
				MessageBox.Show("Exception saving the holiday: " + e.Message, "Error");
			}
			finally
			{
				// The connection is closed on every path, including failed and rejected saves.
				WtDbConnectionMgr.CloseConnection(conn);
			}

			return bRet;
		}


		private void gridHoliday_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				// m_bSuspendPick is true while CheckDirty runs below, so selection events raised
				// during that call return immediately.
				if(!m_bSuspendPick)
				{
					gridHoliday.HideSelection = Janus.Windows.GridEX.HideSelection.WithoutFocus;
					if (gridHoliday.SelectedItems.Count >  0)
					{
						this.gbHolidays.Enabled = true;
						this.btnDeleteHoliday.Enabled = true;
						this.btnExportHoliday.Enabled = true;
						this.btnPrintHoliday.Enabled = true;
					}
					else
					{
						this.gbHolidays.Enabled = false;
						this.btnDeleteHoliday.Enabled = false;
						this.btnExportHoliday.Enabled = false;
						this.btnPrintHoliday.Enabled = false;
					}
						if (gridHoliday.SelectedItems.Count >  0)
						{
							// The id of the newly picked row is captured before CheckDirty, which
							// may change the selection.
							int selectedID = (int)gridHoliday.SelectedItems[0].GetRow().Cells[0].Value;

							// the selection has changed for the grd_Holiday
							m_bSuspendPick = true;
							// A result below 3 lets the new selection load; 3 or higher keeps the
							// pending edit.
							int check = CheckDirty(Tabs.Holidays);
							m_bSuspendPick = false;

							if (check < 3)
							{
								// If the selection moved away during CheckDirty, the grid is sent
								// back to the captured row, which raises this handler again.
								if ((int)gridHoliday.SelectedItems[0].GetRow().Cells[0].Value != selectedID)
								{
									this.SelectNewHoliday(selectedID);
								}
								else
								{
									if (gridHoliday.SelectedItems.Count > 0)
									{
									m_nSelectedHoliday = (int)gridHoliday.SelectedItems[0].GetRow().Cells[0].Value;
									}
									else
									{

										m_nSelectedHoliday = 0;
									}

    									// Cell 1 is the name and cell 2 the date, following the
    									// select order in PopulateHolidays.
    									this.tbHolidayName.Text = gridHoliday.SelectedItems[0].GetRow().Cells[1].Text;
									this.dtHolidayDateTime.Value = Convert.ToDateTime(gridHoliday.SelectedItems[0].GetRow().Cells[2].Text);
    									// Assigning the text and date fires the change handlers,
    									// which call SetDirty, so the tab is marked clean only
    									// afterwards.
    									this.ClearDirty(Tabs.Holidays);
								}
							}
							else
							{

								// The unsaved edit is kept: the values are saved, the grid returns
								// to the holiday being edited, and the values are written back and
								// marked dirty, undoing any overwrite caused by the move.
								string sDescription = this.tbHolidayName.Text;
								DateTime dt = this.dtHolidayDateTime.Value;
								this.ClearDirty(Tabs.Holidays);
								this.SelectNewHoliday(m_nSelectedHoliday);
								this.tbHolidayName.Text = sDescription;
								this.dtHolidayDateTime.Value = dt;
								this.SetDirty(Tabs.Holidays);
							}
						}

				}
            }
            catch (Pelmevia.DataAccess.WtDbException dbEx)
            {
                int nErrorNum = dbEx.GetErrorNumber();

                if (nErrorNum == 1010)
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception selecting the absence: " + dbEx.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception selecting the absence: " + dbEx.Message);
                    MessageBox.Show("Exception selecting the absence: " + dbEx.Message, "Error");
                }

                ClearDirty(Tabs.Holidays);
            }
			catch(Exception exp)
			{
				WaspLogger.Log(WtLogLevel.FAILURE, exp.Message);
			}
		}

		/// <summary>
		/// Scans the rows in display order, parsing cell 0 as a base-10 id, and makes the first
		/// match the current row. For example, with ids 3, 7 and 9, nAbsId 7 selects row 1; an id
		/// not found leaves the selection unchanged.
		/// </summary>
		private void SelectNewHoliday(int nAbsId)
		{
			try
			{
				for (int i = 0;i<gridHoliday.RowCount;i++)
				{
					int j = System.Convert.ToInt32(gridHoliday.GetRow(i).Cells[0].Text,10);
					if (j == nAbsId)
					{
						gridHoliday.Row=i;
						break;
					}
				}
			}
            catch (Pelmevia.DataAccess.WtDbException dbEx)
            {
                int nErrorNum = dbEx.GetErrorNumber();

                if (nErrorNum == 1010)
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception selecting new holiday: " + dbEx.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception selecting new holiday: " + dbEx.Message);
                    MessageBox.Show("Exception selecting new holiday: " + dbEx.Message, "Error");
                }

                ClearDirty(Tabs.Holidays);
            }
			catch(Exception e)
			{
				WaspLogger.Log(WtLogLevel.FAILURE, e.Message);
			}
		}

		private void tbHolidayName_TextChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.Holidays);
		}

		private void dtHolidayDateTime_ValueChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.Holidays);
		}

		private void btnNewHoliday_Click(object sender, System.EventArgs e)
		{

			// A CheckDirty result below 3 clears the editor for a new holiday; otherwise the
			// pending edit is restored as in gridHoliday_SelectionChanged.
			if (CheckDirty(Tabs.Holidays) < 3)
			{
				this.gridHoliday.SelectedItems.Clear();
				this.gridHoliday.Refresh();
				// The selection is cleared so that no grid row appears tied to the new entry.
				this.gridHoliday.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
				this.ClearDirty(Tabs.Holidays);
				this.gbHolidays.Enabled = true;
				this.btnDeleteHoliday.Enabled = false;
				this.btnExportHoliday.Enabled = false;
				this.btnPrintHoliday.Enabled = false;
				tbHolidayName.Text = "";
				// The new holiday's date defaults to the server time rather than the local clock.
				dtHolidayDateTime.Value = CyvaVik.Members.GetServerTime();
				// -1 makes SaveHolidays insert instead of update.
				m_nSelectedHoliday = -1;
				tbHolidayName.Focus();
				// Marked dirty last, after the assignments above, so the blank new entry counts as
				// an unsaved change.
				SetDirty(Tabs.Holidays);
			}
			else
			{
				string sHolidayName = this.tbHolidayName.Text;
				DateTime dHolidayDate = this.dtHolidayDateTime.Value;
				this.ClearDirty(Tabs.Holidays);
				this.SelectNewHoliday(m_nSelectedHoliday);
				this.tbHolidayName.Text = sHolidayName;
				this.dtHolidayDateTime.Value = dHolidayDate;
				this.SetDirty(Tabs.Holidays);
			}
            // Both editor fields are enabled on either path because buttonCancelHolidays_Click can
            // leave them disabled.
            this.tbHolidayName.Enabled = true;
            this.dtHolidayDateTime.Enabled = true;
		}


		private void btnDeleteHoliday_Click(object sender, System.EventArgs e)
		{
			SqlConnection conn = null;
			SqlTransaction tx = null;

			try
			{
				conn = WtDbConnectionMgr.GetSqlConnection(); 
				tx = conn.BeginTransaction();
				WtStatHolidays holidayRow = new WtStatHolidays();
				holidayRow.AddKeyField("stat_id");
				holidayRow.SetIdentity(true);
				holidayRow.SetIdentityColumn("stat_id");
				// The row to delete is the one in m_nSelectedHoliday, not a fresh read of the grid
				// selection.
				holidayRow.StatId = m_nSelectedHoliday;
				if (holidayRow.Retrieve(conn, tx))
				{
					holidayRow.Delete(conn, tx);
					tx.Commit();
					tx = null;
				}
				// The grid is reloaded whether or not a row was found and deleted.
				PopulateHolidays();
            }
            catch (Pelmevia.DataAccess.WtDbException dbEx)
            {
                if (tx != null)
                {
                    tx.Rollback();
                }

                int nErrorNum = dbEx.GetErrorNumber();

                if (nErrorNum == 1010)
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception deleting the holiday: " + dbEx.Message);
                    MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                }
                else
                {
                    WaspLogger.Log(WtLogLevel.FAILURE, "Exception deleting the holiday: " + dbEx.Message);
                    MessageBox.Show("Exception deleting the holiday: " + dbEx.Message, "Error");
                }

                ClearDirty(Tabs.Holidays);
            }
			catch(Exception exp)
			{
				if(tx != null)
				{
					tx.Rollback();
				}
				WaspLogger.Log(WtLogLevel.FAILURE, "Exception deleting the holiday: " + m_nSelectedHoliday.ToString() + " - " + exp.Message);
				MessageBox.Show("Exception deleting the holiday: " + m_nSelectedHoliday.ToString() + " - " + exp.Message, "Error");
			}
			finally
			{
				WtDbConnectionMgr.CloseConnection(conn);
			}
		}


		private void buttonCancelHolidays_Click(object sender, System.EventArgs e)
		{
			int check = CheckDirty(Tabs.Holidays);
			if (check < 3)
			{
				if (this.gridHoliday.SelectedItems.Count > 0)
				{
					// The editor is reset from the grid's current selection, discarding typed
					// changes.
					m_nSelectedHoliday = (int)gridHoliday.SelectedItems[0].GetRow().Cells[0].Value;
				}
				else
				{
					// 0, not -1, is stored when nothing is selected, so a later save takes the
					// update path rather than the insert path.
					m_nSelectedHoliday = 0;
				}

				if (this.gridHoliday.SelectedItems.Count > 0)
				{
					tbHolidayName.Text = gridHoliday.SelectedItems[0].GetRow().Cells[1].Text;
					// Unlike the selection handler, this reads the date cell's value directly as a
					// DateTime instead of parsing its text.
					dtHolidayDateTime.Value = (DateTime)gridHoliday.SelectedItems[0].GetRow().Cells[2].Value;
				}
				else
				{
					tbHolidayName.Text = "";
					dtHolidayDateTime.Value = DateTime.Now;
                    // With no row to show, the editor is disabled until btnNewHoliday_Click
                    // enables it again.
                    tbHolidayName.Enabled = false;

                    dtHolidayDateTime.Enabled = false;
				}
				ClearDirty(Tabs.Holidays);

				if (check == 1)
				{
					ClearDirty(Tabs.Holidays);
					return;
				}
			}
			else
			{
				string sDescription = this.tbHolidayName.Text;
				DateTime dt = this.dtHolidayDateTime.Value;
				this.ClearDirty(Tabs.Holidays);
				this.SelectNewHoliday(m_nSelectedHoliday);
				this.tbHolidayName.Text = sDescription;
				this.dtHolidayDateTime.Value = dt;
				this.SetDirty(Tabs.Holidays);
			}
        }

		private void btnPrintHoliday_Click(object sender, System.EventArgs e)
		{
			gridHoliday.ReportTitle = "Statutory Holidays";
			gridHoliday.PrintGrid();
		}

		private void btnExportHoliday_Click(object sender, System.EventArgs e)
		{
			GridHelper.ExportGridToCSV(gridHoliday);
		}


		private void btnSaveHolidays_Click(object sender, System.EventArgs e)
		{
			SaveHolidays();
		}

		private void btnTest_Click(object sender, System.EventArgs e)
		{
		Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.NETWORK, "********** Pay Period Tests **********");

// Offsets -26 through 26, one call per week offset, 53 calls in total, each logging one line
// between the header and footer.
PPTest(-26);
PPTest(-25);
PPTest(-24);
PPTest(-23);
PPTest(-22);
PPTest(-21);
PPTest(-20);
PPTest(-19);
PPTest(-18);
PPTest(-17);
PPTest(-16);
PPTest(-15);
PPTest(-14);
PPTest(-13);
PPTest(-12);
PPTest(-11);
PPTest(-10);
PPTest(-9);
PPTest(-8);
PPTest(-7);
PPTest(-6);
PPTest(-5);
PPTest(-4);
PPTest(-3);
PPTest(-2);
PPTest(-1);
PPTest(0);
PPTest(1);
PPTest(2);
PPTest(3);
PPTest(4);
PPTest(5);
PPTest(6);
PPTest(7);
PPTest(8);
PPTest(9);
PPTest(10);
PPTest(11);
PPTest(12);
PPTest(13);
PPTest(14);
PPTest(15);
PPTest(16);
PPTest(17);
PPTest(18);
PPTest(19);
PPTest(20);
PPTest(21);
PPTest(22);
PPTest(23);
PPTest(24);
PPTest(25);
PPTest(26);

Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.NETWORK, "******** End Pay Period Tests ********");
		}

		private void PPTest(int nOffset)
		{
			// The results are initialized to the minimum SQL date and passed by ref so
			// GetPayPeriod can replace them.
			DateTime dSel, dSelToEnd;
			dSel = CyvaVik.Members.MinSqlDateTime;
			dSelToEnd = CyvaVik.Members.MinSqlDateTime;
			int nMonthDays = 0;
			DateTime dTest = CyvaVik.Members.MinSqlDateTime;
			
			// test days in month
			nMonthDays = CyvaVik.Members.GetMonthlyPayperiodDayCount(DateTime.Today.AddDays(7 * nOffset));
			
			// test pay  period
			CyvaVik.Members.GetPayPeriod(nOffset, ref dSel, ref dSelToEnd);
			
			// test week
			dTest = CyvaVik.Members.GetFirstDayOfThisWeek(DateTime.Today.AddDays(7 * nOffset));
			// Logs one comma-separated line: offset, month day count, first day of the week, pay
			// period start and pay period end.
			Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.NETWORK, ", " + nOffset.ToString() + ", " + nMonthDays.ToString() + ", " + dTest.ToShortDateString() + ", " + dSel.ToShortDateString() + ", " + dSelToEnd.ToShortDateString());
		}

		public enum isDefaultAbsenseCode
		{
			/// <summary>
			/// _true (1) is the sort value that getCurrentDefaultAbsenseDB looks up to find the
			/// default absence code.
			/// </summary>
			_true = 1,
			_false = 0
		};

		private void cbSetAsDefaultAbsense_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbSetAsDefaultAbsense.Checked && gridAbsences.SelectedItems.Count >0 )
			{
				// Records the grid position of the chosen row, not its database id.
				currentDefaultAbsense = gridAbsences.CurrentRow.AbsolutePosition;
			}
			// isnewabs is reset on every toggle, whether or not the box is checked.
			isnewabs = false;
		}

		string getCurrentDefaultAbsenseDB()
		{
			// The empty result is returned both when no row has sort 1 and when the lookup fails.
			string ret = string.Empty;
			try
			{
				WtAbsentCodes wt_abscodes = new WtAbsentCodes();
				// The lookup is keyed on the sort column, so the first retrieved row with sort
				// equal to 1 supplies the reason.
				wt_abscodes.AddKeyField("sort");
				wt_abscodes.Sort = (int)isDefaultAbsenseCode._true;
				if (wt_abscodes.Retrieve())
				{
					ret = wt_abscodes.AbsReason;
				}
			}
			catch (Exception e)
			{
				WaspLogger.Log(WtLogLevel.FAILURE, "Error in SystemSetup.cs, getCurrentDefaultAbsenseDB(): " + e.Message);
				MessageBox.Show("Error setting default absense. See logfile for details.", "WaspTime", MessageBoxButtons.OK);
			}
			return ret;
		}

		private void cbSetAsDefaultAbsense_Click(object sender, System.EventArgs e)
		{
			if(!cbSetAsDefaultAbsense.Checked) 
			{
				// -1 means no grid row is marked as the default.
				currentDefaultAbsense = -1;
			}
			else
			{
				string old =getCurrentDefaultAbsenseDB();
				if (old != string.Empty)
				{
					// The existing default is compared with the text box for a new absence, or
					// with the selected row's abs_reason otherwise; a prompt appears only when
					// they differ.
					if ((isnewabs && tbDescAbsence.Text != old )||
						(!isnewabs && old != gridAbsences.GetRow().Cells["abs_reason"].Value.ToString()))
					{
						if (MessageBox.Show(WtLanguageStrings.DEFAULTABSENSEWARNING, "WaspTime",
							MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) 
						{
							// Answering No unchecks the box and returns before SetDirty, so the
							// absences tab is not marked changed.
							cbSetAsDefaultAbsense.Checked = false;
							return;
						}
					}
				}
			}
			SetDirty(Tabs.Absences);
		}

		private void wtDefaultAbsenseHours_TimeChanged(object sender)
		{
			SetDirty(Tabs.Absences);
		}

	}

}
