/*
 * Drives three tabs of the setup form: pay period, payroll export and departments. Pay period
 * controls are filled from m_dbGlobals, and their change handlers enable the inputs that fit the
 * chosen period type, redraw a sample timeline with one bar per period, and mark the tab and time
 * cards dirty. SavePayroll validates the export fields, writes every setting back in one
 * transaction, refreshes the shared globals and export settings, and may rotate the group schedule
 * before ReCalcTimeCards runs. The export combo is built as "None", then the engine names, then
 * "QuickBooks Export" last, and the index arithmetic in the export methods depends on that layout.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Pelmevia.Utility;
using Pelmevia.Generated;
using Pelmevia.DataAccess;
using Pelmevia.NorlaNor.Rules;
using Pelmevia.Resources;
using Pelmevia.WtListGridHelper;

namespace Pelmevia.NorlaNor
{
	public partial class SystemSetup : System.Windows.Forms.Form
	{
		#region PayPeriod

		/// <summary>
		/// Places the period bars and labels over the timeline control. Each X position is 11 plus
		/// 19 per day counted from the timeline's first date, and each label sits 30 to the right
		/// of its bar at Y 215.
		/// </summary>
		private void RedrawSample()
		{
			this.SuspendLayout();
			// Moves the timeline to the 1st of the current month. For example, on the 17th it goes
			// back 16 days.
			timeLine.FirstDate = DateTime.Today.AddDays(-(DateTime.Today.Day - 1));
			lblMonth.Text = DateTime.Today.ToString("MMMM, yyyy");

			// Only the weekday of dtStart matters here. The switch maps it across because
			// System.DayOfWeek and the Janus timeline enum are different types.
			DayOfWeek startDay = dtStart.Value.DayOfWeek;
			switch (startDay)
			{
				case DayOfWeek.Friday:
					timeLine.FirstDayOfWeek = Janus.Windows.TimeLine.DayOfWeek.Friday;
					break;
				case DayOfWeek.Monday:
					timeLine.FirstDayOfWeek = Janus.Windows.TimeLine.DayOfWeek.Monday;
					break;
				case DayOfWeek.Saturday:
					timeLine.FirstDayOfWeek = Janus.Windows.TimeLine.DayOfWeek.Saturday;
					break;
				case DayOfWeek.Sunday:
					timeLine.FirstDayOfWeek = Janus.Windows.TimeLine.DayOfWeek.Sunday;
					break;
				case DayOfWeek.Thursday:
					timeLine.FirstDayOfWeek = Janus.Windows.TimeLine.DayOfWeek.Thursday;
					break;
				case DayOfWeek.Tuesday:
					timeLine.FirstDayOfWeek = Janus.Windows.TimeLine.DayOfWeek.Tuesday;
					break;
				case DayOfWeek.Wednesday:
					timeLine.FirstDayOfWeek = Janus.Windows.TimeLine.DayOfWeek.Wednesday;
					break;
			}

			// Hide all Pay Period Controls
			int nPeriods = 1;
			// All four bars and labels are hidden first, so only those for the current period type
			// are shown again below.
			pbPeriod1.Visible = false;
			pbPeriod2.Visible = false;
			pbPeriod3.Visible = false;
			pbPeriod4.Visible = false;
			lblPeriod1.Visible = false;
			lblPeriod2.Visible = false;
			lblPeriod3.Visible = false;
			lblPeriod4.Visible = false;

			// Combo indices are 0 weekly, 1 bi-weekly, 2 monthly and 3 bi-monthly. Any other
			// index, such as -1 for no selection, leaves nPeriods at 1 with nothing visible.
			if (cbPayPeriod.SelectedIndex == 0)			// Weekly
			{
				nPeriods = 4;
				pbPeriod1.Visible = true;
				pbPeriod2.Visible = true;
				pbPeriod3.Visible = true;
				pbPeriod4.Visible = true;

				lblPeriod1.Visible = true;
				lblPeriod2.Visible = true;
				lblPeriod3.Visible = true;
				lblPeriod4.Visible = true;
			}
			else if (cbPayPeriod.SelectedIndex == 1 ||		// Bi-weekly
                     cbPayPeriod.SelectedIndex == 3)		// Bi-monthly
			{
				nPeriods = 2;
				pbPeriod1.Visible = true;
				pbPeriod2.Visible = true;
				lblPeriod1.Visible = true;
				lblPeriod2.Visible = true;
			}
			else if (cbPayPeriod.SelectedIndex == 2)		// Monthly
			{
				nPeriods = 1;
				pbPeriod1.Visible = true;
				lblPeriod1.Visible = true;
			}

			int daysInMonth = DateTime.DaysInMonth(CyvaVik.Members.GetServerTime().Year, CyvaVik.Members.GetServerTime().Month);
			// Weekday of the 1st of the current month, used by the weekly layout.
			DayOfWeek monthStart = DateTime.Today.AddDays(-(DateTime.Today.Day - 1)).DayOfWeek;

			Point firstP = new Point(0, 0);
			Point secondP = new Point(0, 0);
			Point thirdP = new Point(0, 0);
			Point fourthP = new Point(0, 0);
			firstP.Y = pbPeriod1.Location.Y;
			secondP.Y = pbPeriod1.Location.Y;
			thirdP.Y = pbPeriod1.Location.Y;
			fourthP.Y = pbPeriod1.Location.Y;

			int monthOffset = 11;
			int offsetRatio = 19;
			int offsetPixel = 30;
			if (nPeriods == 4)
			{
				// Days from the 1st to the first occurrence of the start weekday, kept in 0..6.
				// Example: the month starts on a Wednesday (3) and the start day is Monday (1), so
				// 1-3=-2 becomes 5 and the first bar lands on the 6th at X=11+19*5=106.
				int daysFromStart = (int)startDay - (int)monthStart;
				if (daysFromStart < 0)
				{
					daysFromStart = 7 + daysFromStart;
				}
				daysFromStart = Math.Abs(daysFromStart);

				// The four weekly bars are 128 wide and start 7 days (133 pixels) apart.
				pbPeriod1.Width = 128;
				pbPeriod2.Width = 128;
				pbPeriod3.Width = 128;
				pbPeriod4.Width = 128;
				firstP.X = monthOffset + (offsetRatio * daysFromStart);
				pbPeriod1.Location = firstP;
				firstP.X += offsetPixel;
				firstP.Y = 215;
				lblPeriod1.Location = firstP;

				secondP.X = monthOffset + (offsetRatio * (daysFromStart + 7));
				pbPeriod2.Location = secondP;
				secondP.X += offsetPixel;
				secondP.Y = 215;
				lblPeriod2.Location = secondP;

				thirdP.X = monthOffset + (offsetRatio * (daysFromStart + 14));
				pbPeriod3.Location = thirdP;
				thirdP.X += offsetPixel;
				thirdP.Y = 215;
				lblPeriod3.Location = thirdP;

				fourthP.X = monthOffset + (offsetRatio * (daysFromStart + 21));
				pbPeriod4.Location = fourthP;
				fourthP.X += offsetPixel;
				fourthP.Y = 215;
				lblPeriod4.Location = fourthP;
			}
			else if (nPeriods == 1)
			{
				// cbStart1 index 0 is day 1, so a plot value of 0 is the first day of the month.
				int dayOnePlot = this.cbStart1.SelectedIndex;		// days are from 0-30
				// The monthly bar spans the whole month. Example: index 14 (the 15th) in a 30-day
				// month gives X=11+266=277 and a width of 570.
				firstP.X = monthOffset + (offsetRatio * dayOnePlot);
				pbPeriod1.Width = offsetRatio * DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month);
				pbPeriod1.Location = firstP;
				firstP.X += offsetPixel;
				firstP.Y = 215;
				lblPeriod1.Location = firstP;
			}
			else if (cbPayPeriod.SelectedIndex == 1)		// Bi-weekly
			{
				// Rolls the stored bi-weekly start forward in 14-day steps, first into the current
				// year and then to a month no earlier than the current one. A start already in the
				// current year and month or later is used as it is.
				DateTime dtStartDate = dtStart.Value;
				// Advance from the start of the year to the current year - days are 14 day offset
				while (dtStartDate.Year < DateTime.Today.Year)
				{
					// Stepping by 14 days keeps the two-week phase of the stored start date.
					dtStartDate = dtStartDate.AddDays(14);
				}
				// Advance from the start of the year to the start of the current month
				while (dtStartDate.Month < DateTime.Today.Month)
				{
					dtStartDate = dtStartDate.AddDays(14);
				}

				// We know what period is starting within the current month
				// Now we need to calculate the number of days into the TimeLine control this is
				int ii = (dtStartDate.Date - timeLine.FirstDate).Days;		// Number of actual days since the control begins
				// Day offset of the period start from the 1st of the month. A negative value is
				// moved forward by a week.
				if (ii < 0)
				{
					ii = 7 + ii;
				}

				// When the start is more than 3 days in, the timeline is shifted and ii becomes
				// exactly 2. Example: ii=9 moves FirstDate 7 days to the 8th and leaves the bar at
				// X=11+38=49.
				if (ii > 3)
				{
					// Start of pay period is more than 3 days into the timeline control scroll it back so 2 days are shown
					timeLine.FirstDate = timeLine.FirstDate.AddDays(ii - 2);		// Show 2 days before the start of the pay period
					ii -= ii - 2;	// Subtract from the start date the overlapping days
				}

				ii = Math.Abs(ii);					// Cannot be negative

				// Calculate actual values
				firstP.X = monthOffset + (offsetRatio * ii);
				// Both bi-weekly bars are 14 days (266 pixels) wide, and the second starts 14 days
				// after the first.
				pbPeriod1.Width = offsetRatio * 14;
				pbPeriod1.Location = firstP;
				firstP.X += offsetPixel;
				firstP.Y = 215;
				lblPeriod1.Location = firstP;

				secondP.X = monthOffset + (offsetRatio * (ii + 14));
				pbPeriod2.Width = offsetRatio * 14;
				pbPeriod2.Location = secondP;
				secondP.X += offsetPixel;
				secondP.Y = 215;
				lblPeriod2.Location = secondP;
			}
			else 			// Bi-Monthly
			{
				// Calculate the number of days between the start and end day
				int iStart = cbStart1.SelectedIndex;
				// Same shift rule as bi-weekly, using the cbStart1 index as the day offset. Index
				// 10 (the 11th) shifts the timeline 8 days and sets iStart to 2.
				if (iStart > 3)
				{
					timeLine.FirstDate = timeLine.FirstDate.AddDays(iStart - 2);		// Show 2 days before the start of the pay period
					iStart -= iStart - 2;
				}

				// Determine the end value
				int iEnd = cbStart2.SelectedIndex - cbStart1.SelectedIndex;

				// Calculate actual values
				firstP.X = monthOffset + (offsetRatio * iStart);
				// Both bars are as wide as the gap between the two start days, and the second
				// begins where the first ends. Example: indices 0 and 15 give iEnd 15, bars 285
				// wide, and a second bar at X=11+285=296.
				pbPeriod1.Width = offsetRatio * iEnd;
				pbPeriod1.Location = firstP;
				firstP.X += offsetPixel;
				firstP.Y = 215;
				lblPeriod1.Location = firstP;

				secondP.X = monthOffset + (offsetRatio * (iStart + iEnd));
				pbPeriod2.Width = offsetRatio * iEnd;
				pbPeriod2.Location = secondP;
				secondP.X += offsetPixel;
				secondP.Y = 215;
				lblPeriod2.Location = secondP;
			}

			timeLine.MiddleTier.Interval = Janus.Windows.TimeLine.TimeLineInterval.Week;
			timeLine.MiddleTier.Interval = Janus.Windows.TimeLine.TimeLineInterval.Day;

			// Pairs with the SuspendLayout at the top so the moves and resizes are applied
			// together.
			this.ResumeLayout();
		}

		/// <summary>
		/// Copies the stored pay period settings into the controls. Database errors are logged and
		/// shown, and the tab keeps whatever was set before the failure; any other exception is
		/// also rethrown.
		/// </summary>
		private void LoadPayPeriodTab()
		{
			try
			{
				cbFirstDay.SelectedIndex = m_dbGlobals.Sys1stDay;
				// Snapshot of the week's first day. SavePayroll compares against it to decide
				// whether to rotate group schedules.
				m_nOldFirstDay = m_dbGlobals.Sys1stDay;
				cbPayPeriod.SelectedIndex = m_dbGlobals.SysPayperiod;
				dtStart.Value = m_dbGlobals.SysPpFirstDay;

				// A stored day two of 0 or less leaves cbStart2 as it is. Example: a stored 31
				// becomes index 28, and a stored 16 becomes index 15.
				if (m_dbGlobals.SysPpDayTwo - 1 >= 0)
				{
					// Combo indices are the stored day minus one. Any stored day of 29 or more
					// maps to index 28, the end-of-month entry.
					if (m_dbGlobals.SysPpDayTwo >= 29)
					{
						cbStart2.SelectedIndex = 28;
					}
					else
					{
						cbStart2.SelectedIndex = m_dbGlobals.SysPpDayTwo - 1;
					}
				}
				// No clamp is applied here, so a stored day one of 0 gives index -1, which means
				// no selection.
				cbStart1.SelectedIndex = m_dbGlobals.SysPpDayOne - 1;

				return;
			}
			catch (WtDbException wtDbE)
			{
				// Error number 1010 is handled as a timeout and shows the localized timeout
				// message instead of the raw text.
				int nErrorNo = wtDbE.GetErrorNumber();
				if (nErrorNo == 1010) //timeout
				{
					WaspLogger.Log(WtLogLevel.error, "Exception loading pay period tab: " + wtDbE.Message);
					MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					WaspLogger.Log(WtLogLevel.error, "Exception loading pay period tab: " + wtDbE.Message);
					MessageBox.Show("Exception loading pay period tab: " + wtDbE.Message, "Error");
				}
				return;
			}
			catch (Exception exc)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception populating options tab: " + exc.Message);
				MessageBox.Show("Exception populating options tab: " + exc.Message, "Error");
				throw(exc);
			}
		}

		/// <summary>
		/// Disables the four pay period inputs, then enables only those the selected period type
		/// uses. Weekly keeps dtStart in step with cbFirstDay, and monthly pins cbStart2 to the
		/// end-of-month entry.
		/// </summary>
		private void SetupPayPeriodTab()
		{
			int nIndex = cbPayPeriod.SelectedIndex;

			dtStart.Enabled = false;
			cbFirstDay.Enabled = false;
			cbStart1.Enabled = false;
			cbStart2.Enabled = false;

			switch (nIndex)
			{
					// Weekly - dow, dow
				case 0:
					cbFirstDay.Enabled = true;
					SetWeeklyStartDate();
					break;

					// Bi-Weekly - sDate, sDate + 2 weeks
				case 1:
					dtStart.Enabled = true;
					break;

					// Monthly - eDate, eDate
				case 2:
					cbStart1.Enabled = true;
					cbFirstDay.Enabled = true;
					cbStart2.SelectedIndex = 28;					// End of month, 28, 29, 30, 31
					break;

					// Bi-Monthly - startDate, endDate
				case 3:
					cbFirstDay.Enabled = true;
					cbStart1.Enabled = true;
					cbStart2.Enabled = true;
					break;
			}

			// This check runs for every period type. When it fires it resets the pair to the 1st
			// and 16th, which for monthly also replaces the end-of-month index 28 with 15.
			if (cbStart1.SelectedIndex >= cbStart2.SelectedIndex)
			{
				cbStart1.SelectedIndex = 0;
				cbStart2.SelectedIndex = 15;			// Start 1 = 1st, Start 2 = 16th
			}
		}

		/// <summary>
		/// Set the start dtStart.Value to be the cbFirstDay index
		/// </summary>
		private void SetWeeklyStartDate()
		{
			// Only the weekday of the result is used: RedrawSample reads it, and SavePayroll
			// stores it as SysPpFirstDay. Index 3 gives January 4, a Wednesday.
			dtStart.Value = new DateTime(2006, 1, 1, 0, 0, 0).AddDays(cbFirstDay.SelectedIndex);		// January 1, 2006 will be Sunday (idx = 0)
		}

		/// <summary>
		/// Order matters: controls are enabled and reset before the sample is redrawn from them,
		/// and only then are the tab and time cards marked dirty.
		/// </summary>
		private void cbPayPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetupPayPeriodTab();
			RedrawSample();
			SetDirty(Tabs.PayPeriod);
			SetTcDirty();
		}

		/// <summary>
		/// In weekly mode the weekday combo drives dtStart. In other modes only the redraw and
		/// dirty flags follow.
		/// </summary>
		private void cbFirstDay_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cbPayPeriod.SelectedIndex == 0)			// Weekly
			{
				SetWeeklyStartDate();
			}
			RedrawSample();
			SetDirty(Tabs.PayPeriod);
			SetTcDirty();
		}

		/// <summary>
		/// In bi-weekly mode the direction is reversed, and the date drives the weekday combo. The
		/// index equals the DayOfWeek value, with Sunday as 0.
		/// </summary>
		private void dtStart_ValueChanged(object sender, System.EventArgs e)
		{
			if (cbPayPeriod.SelectedIndex == 1)			// Bi-weekly
			{
				cbFirstDay.SelectedIndex = (int)dtStart.Value.DayOfWeek;
			}
			RedrawSample();
			SetDirty(Tabs.PayPeriod);
			SetTcDirty();
		}

		/// <summary>
		/// Start 1 must stay before Start 2. An invalid choice resets Start 1 to the 1st.
		/// </summary>
		private void cbStart1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cbStart1.SelectedIndex >= cbStart2.SelectedIndex)
			{
				MessageBox.Show("Start 1 must be earlier than Start 2", "Invalid selection");
				cbStart1.SelectedIndex = 0;
			}

			RedrawSample();
			SetDirty(Tabs.PayPeriod);
			SetTcDirty();
		}

		/// <summary>
		/// An invalid choice resets Start 2 to index 28, the end-of-month entry.
		/// </summary>
		private void cbStart2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cbStart1.SelectedIndex >= cbStart2.SelectedIndex)
			{
				MessageBox.Show("Start 1 must be earlier than Start 2", "Invalid selection");
				cbStart2.SelectedIndex = 28;
			}

			RedrawSample();
			SetDirty(Tabs.PayPeriod);
			SetTcDirty();
		}

		private void btnSavePayroll_Click(object sender, System.EventArgs e)
		{
			SavePayroll();
		}
		#endregion

		#region		Payroll Export
		/// <summary>
		/// Reads the export directory and type from PayrollExportMgr into the globals and selects
		/// the matching combo entry. The engine index is offset by one because entry 0 is "None",
		/// so an index of -1 (not found) selects "None". Type "Q" selects the last entry.
		/// SetupExportTypes must fill the combo first, or nothing is selected.
		/// </summary>
		private void SetupPayrollExport()
		{
			string strExportDir = "";
			string strPayrollType = "";

			PayrollExportMgr.GetPayrollExportSettings(ref strExportDir, ref strPayrollType);

			m_dbGlobals.SysExportDir = strExportDir;
			m_dbGlobals.SysPayroll = strPayrollType;

			if (this.cbPayrollExport.Items.Count > 0)
			{
				if (strPayrollType != "Q")
				{
					int nPayrollIndex = m_PayrollExportMgr.IndexOfSysPayroll(m_dbGlobals.SysPayroll) + 1;
					this.cbPayrollExport.SelectedIndex = (nPayrollIndex > 0) ? nPayrollIndex : 0;
				}
				else
				{
					this.cbPayrollExport.SelectedIndex = this.cbPayrollExport.Items.Count-1;
				}
			}
			this.tbPayrollCoId.Text = m_dbGlobals.SysPayrollId;
			this.tbPayrollFile.Text = m_dbGlobals.SysExportDir;

		}

		/// <summary>
		/// Returns true only after a commit. If the export file or company ID is required and
		/// empty, a message is shown, nothing is written, and res stays false. On success it
		/// refreshes the client and server globals and the export settings.
		/// </summary>
		private bool SavePayroll()
		{
			SqlConnection cn = null;
			SqlTransaction tx = null;
			bool res = false;
			try
			{
				// start a database transaction (this will ensure all updates are applied in database)
				cn = WtDbConnectionMgr.GetSqlConnection();
				tx = cn.BeginTransaction();
				// Set the pay period globals from the values on screen
				if( tbPayrollFile.Enabled && tbPayrollFile.Text.Length == 0 )
				{
					MessageBox.Show( WtLanguageStrings.PAYROLLEXPORT_MSG_NOFILENAME, WtLanguageStrings.PAYROLLEXPORT_MSG_INVALIDDATA );
					tbPayrollFile.Focus();
				}
				else if( tbPayrollCoId.Enabled && tbPayrollCoId.Text.Length == 0 )
				{
					MessageBox.Show( WtLanguageStrings.PAYROLLEXPORT_MSG_NOCOMPANYID, WtLanguageStrings.PAYROLLEXPORT_MSG_INVALIDDATA );
					tbPayrollCoId.Focus();
				}
				else
				{
					m_dbGlobals.SysPpFirstDay = dtStart.Value;
					m_dbGlobals.SysPayperiod = cbPayPeriod.SelectedIndex;
					m_dbGlobals.Sys1stDay = cbFirstDay.SelectedIndex;
					// Combo indices are stored as day numbers plus one, the inverse of
					// LoadPayPeriodTab.
					m_dbGlobals.SysPpDayOne = cbStart1.SelectedIndex + 1;
					m_dbGlobals.SysPpDayTwo = cbStart2.SelectedIndex + 1;
					m_dbGlobals.SysExportDir = tbPayrollFile.Text;
					m_dbGlobals.SysPayrollId = tbPayrollCoId.Text;
					// Entry 0 stores an empty code, and the last entry stores "Q". Entries in
					// between map to engine index SelectedIndex-1.
					if( cbPayrollExport.SelectedIndex > 0 )
					{
						if( cbPayrollExport.SelectedIndex < cbPayrollExport.Items.Count-1 )
						{
							m_dbGlobals.SysPayroll = m_PayrollExportMgr.GetSysPayrollCodeFromIndex(cbPayrollExport.SelectedIndex - 1);
						}
						// if it is an intergrated drop the configuration to the globals table
						else
						{
							m_dbGlobals.SysPayroll = "Q";
						}
					}
					else
					{
						m_dbGlobals.SysPayroll = "";
					}
					
					m_dbGlobals.Update( cn, tx );
					m_dbGlobals.Retrieve(cn, tx);
					tx.Commit();
					// Cleared after commit so the catch blocks, which roll back only when tx is
					// set, never touch a committed transaction.
					tx = null;

					CyvaVik.Members.PopulateGlobals();
					CyvaVik.Members.m_RemoteObject.UpdateServerGlobals();
					PayrollExportMgr.SetPayrollExportSettings(m_dbGlobals.SysExportDir, m_dbGlobals.SysPayroll);
					res = true;
					
					ClearDirty(Tabs.PayPeriod);
					
					// The group schedule is rotated only when the week's first day changed since
					// the tab was loaded or last saved. The rotation covers the previous periods
					// from numApplyPrevious, when applying to them is ticked, plus the current one.
					if (m_nOldFirstDay != m_dbGlobals.Sys1stDay)
					{
						// Example: with applying to previous periods ticked and 2 selected, three
						// periods are rotated; when it is unticked, only one is.
						Pelmevia.NorlaNor.Rules.GroupRules.RotateGroupSchedule(m_dbGlobals.Sys1stDay, m_nOldFirstDay, (cbApplyPrevious.Checked ? (int) numApplyPrevious.Value : 0) + 1);
					}
				}
				// Update the old days
				m_nOldFirstDay = m_dbGlobals.Sys1stDay;
			}
			catch (WtDbException wtDbE)
			{
				// Error 1008 means the record changed since it was loaded. Yes re-reads the record
				// and retries with the screen values, No reloads from the database, and Cancel
				// closes the form.
				switch (wtDbE.GetErrorNumber())
				{
					case 1008: //original _rowversion != _rowversion
						tx.Rollback();
						WaspLogger.Log(WtLogLevel.error, "errno=" + wtDbE.GetErrorNumber() + "; Error Description=" + wtDbE.Message);
						DialogResult result = MessageBox.Show(WtLanguageStrings.PAYROLLEXPORT_ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START, WtLanguageStrings.ERROR_ERROR,MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning);
						switch(result)
						{
							case DialogResult.Cancel:
								ClearDirty(Tabs.PayrollCodes);
								Close();
								break;

							case DialogResult.No:
								m_dbGlobals.Retrieve();
								Reload(Tabs.PayrollCodes);
								break;
							
							case DialogResult.Yes:
								WtDbConnectionMgr.CloseConnection(cn);
								m_dbGlobals.Retrieve();
								// The retry is recursive, so another conflict prompts the user
								// again.
								res = SavePayroll();
								break;
						}
						break;
					case 1010:
						if (tx != null)
							tx.Rollback();
						MessageBox.Show(WtLanguageStrings.PAYROLLEXPORT_EMPLOYEE_ERROR_MSG_HANDLE_SQLTIMEOUT, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						WaspLogger.Log(WtLogLevel.error, "An error occured while trying to save the group: " + wtDbE.Message);
						res = false;
						break;
					default:
						if (tx != null)
							tx.Rollback();
						WaspLogger.Log(WtLogLevel.error, "errno=" + wtDbE.GetErrorNumber() + "; Error Description=" + wtDbE.Message);
						break;
				}
			}
			catch(Exception exc)
			{
				if (tx != null)
					tx.Rollback();
				WaspLogger.Log(WtLogLevel.error, "Exception saving the payroll settings record: " + exc.Message);
				MessageBox.Show("Exception saving the payroll settings record: " + exc.Message, "Error");
			}
			finally
			{
				// Runs on every path, so the connection is closed whether the save succeeded,
				// failed validation or threw.
				WtDbConnectionMgr.CloseConnection(cn);
			}

            // Runs after every save attempt, including failed ones. ReCalcTimeCards itself returns
            // early unless CheckTcDirty is true.
            ReCalcTimeCards();

			return res;
    
		}
    
		/// <summary>
		/// Recalc all time cards in the pay period
		/// </summary>
		private void ReCalcTimeCards()
		{
			// Recalculation happens only when the time cards were marked dirty.
			if (!CheckTcDirty())
			{
				return;
			}

			// Setup objects
			WtGroups dbGroup = new WtGroups();
			// Only groups with record_status 1 are recalculated.
			dbGroup.AddKeyField("record_status");
			dbGroup.RecordStatus = 1;
			WtGroups[] aGroups = dbGroup.RetrieveArray();

			// Invalidate approvals from the new pay period
			ResetApprovals(this.cbApplyPrevious.Checked ? (int)this.numApplyPrevious.Value : 0);			


			// UPDATE ALL GROUPS ======================
			foreach (WtGroups dbGrp in aGroups)
			{
				// Example: applying to previous periods ticked with 2 recalculates 3 periods per
				// group. Ticked with 0, or unticked, recalculates only the current one.
				if (this.cbApplyPrevious.Checked && this.numApplyPrevious.Value > 0)
				{
					TimecardUpdateRules.UpdateTimecardsGroup((int)dbGrp.GrpId, (int)(this.numApplyPrevious.Value + 1));
				}
				else
				{
					TimecardUpdateRules.UpdateTimecardsGroup((int)dbGrp.GrpId, 1);
				}
			}
			//=========================================
		}

		/// <summary>
		/// Approvals from the past pay period in the new pay period are invalidated
		/// 
		/// Sets rejected reason to "Invalidated: Pay Period Changed"
		/// </summary>
		private void ResetApprovals(int nPPIndex)
		{
			// Get dates
			System.DateTime dtDisplay = System.DateTime.Now;
			System.DateTime dtStatus = System.DateTime.Now;
			
			// Asks for the pay period nPPIndex periods back by negating it. The date part of
			// dtDisplay becomes the cutoff for the approvals update below.
			CyvaVik.Members.GetPayPeriod(-nPPIndex, ref dtDisplay, ref dtStatus);

			// Update
			WtSqlCmd dbApprovals = new WtSqlCmd();
			dbApprovals.AddTable("approvals");
			dbApprovals.AddWhereCriteria("approval_start", ">=", dtDisplay.Date);
			dbApprovals.AddColumnValue("record_status", 2);
			dbApprovals.AddColumnValue("rejected_reason", "Invalidated: Pay Period Changed");
			// Every approval starting on or after the cutoff is set to record_status 2 with the
			// invalidation reason.
			dbApprovals.ExecuteUpdate();
		}

		/// <summary>
		/// The layout of None, the engines, then QuickBooks last is what the index arithmetic
		/// elsewhere relies on. On an exception the error is only logged, and the combo keeps
		/// whatever entries were already added.
		/// </summary>
		private void SetupExportTypes()
		{
			try
			{
				// Setup list of available payroll export engines
				string[] strExportNames = m_PayrollExportMgr.ListPayrollExportNames() ;
				cbPayrollExport.Items.Add("None");
				for( int i=0; i<strExportNames.Length; i++ )
				{
					cbPayrollExport.Items.Add(strExportNames[i]);
				}
				
				cbPayrollExport.Items.Add("QuickBooks Export");

			}
			catch( Exception e )
			{
				WaspLogger.Log(WtLogLevel.error,e.Message);
			}

		}
		private void cbPayrollExport_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.PayPeriod);
			UpdatePayrollExport();
		}
		/// <summary>
		/// Disables the company ID and file inputs, then enables each one only when the selected
		/// engine's property is "T". "None" and the QuickBooks entry leave both off, and
		/// SavePayroll checks a field only while it is enabled.
		/// </summary>
		private void UpdatePayrollExport()
		{
			tbPayrollCoId.Enabled = false;
			tbPayrollFile.Enabled = false;
			btnPayrollFile.Enabled = false;
			lblPayrollCoIdInfo.Visible = false;
			lblPayrollFileInfo.Visible = false;

			if( cbPayrollExport.SelectedIndex > 0 &&
				cbPayrollExport.SelectedIndex < cbPayrollExport.Items.Count-1 )
			{
				// Display controls appropriate for the engine we've selected
				PE_File pE_File = m_PayrollExportMgr.GetPE_File(cbPayrollExport.SelectedIndex-1);

				string strCoIDProp = pE_File.Properties[PE_PropList.PEProperties.UI_EnableCompanyID];
				if( strCoIDProp == "T" )
				{
					tbPayrollCoId.Enabled = true;
					lblPayrollCoIdInfo.Visible = true;
				}
				string strFilenameProp = pE_File.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile];
				if( strFilenameProp == "T" )
				{
					btnPayrollFile.Enabled = true;
					tbPayrollFile.Enabled = true;
					lblPayrollFileInfo.Visible = true;
				}
			}
		}
		private void tbPayrollCoId_TextChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.PayPeriod);
		}
		private void tbPayrollFile_TextChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.PayPeriod);
		}
		private void btnPayrollFile_Click(object sender, System.EventArgs e)
		{
			// The folder must exist but the file need not, since the export file may not exist
			// yet.
			browsePayrollFile.CheckPathExists = true;
			browsePayrollFile.CheckFileExists = false;
			browsePayrollFile.AddExtension = true;
			browsePayrollFile.CreatePrompt = false;
			browsePayrollFile.DefaultExt = "CSV";
			browsePayrollFile.OverwritePrompt = false;
			browsePayrollFile.RestoreDirectory = true;
			browsePayrollFile.ShowHelp = false;
			browsePayrollFile.Title = "Payroll Export File";
			browsePayrollFile.ValidateNames = true;
			browsePayrollFile.Filter = "ADP (*.csv)|*.csv|CSA (*.csa)|*.csa|" +
				"CSV (*.csv)|*.csv|ROW (*.csv)|*.csv|All files (*.*)|*.*";

			if (browsePayrollFile.ShowDialog() == DialogResult.OK)
			{
				tbPayrollFile.Text = browsePayrollFile.FileName;
			}
		}
		#endregion
		#region DepartmentTab
		/// <summary>
		/// Applies the default grid settings, turns off filtering and grouping, loads the rows and
		/// sorts them by dept_ext_code. A database error clears the dirty flag; any other exception
		/// closes the form.
		/// </summary>
		private void SetupDepartmentGrid()
		{
			try
			{
				// Set the default settings
				GridHelper.SetDefaultGridSettings(gridDept);
                gridDept.FilterMode = Janus.Windows.GridEX.FilterMode.None;
                gridDept.EnableFilter = false;
                gridDept.EnableGrouping = false;
                gridDept.AllowGroupingMenu = false;
                gridDept.AllowShowHide = false;
                gridDept.RecordNavigator = false;

				PopulateDepartment();

                gridDept.RootTable.SortKeys.Clear();
                Janus.Windows.GridEX.GridEXColumn col = gridDept.RootTable.Columns["dept_ext_code"];
                Janus.Windows.GridEX.GridEXSortKey sortKey = new Janus.Windows.GridEX.GridEXSortKey(col, Janus.Windows.GridEX.SortOrder.Ascending);
                gridDept.RootTable.SortKeys.Add(sortKey);
                gridDept.Refresh();
			}
			catch (WtDbException wtDbE)
			{
				int nErrorNo = wtDbE.GetErrorNumber();
				if (nErrorNo == 1010) //timeout
				{
					WaspLogger.Log(WtLogLevel.error, "Exception setup the department: " + wtDbE.Message);
					MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					WaspLogger.Log(WtLogLevel.error, "Exception when setup the department: " + wtDbE.Message);
					MessageBox.Show("An exception occured when department was setup. " + wtDbE.Message, "Error");
				}
				ClearDirty(Tabs.Departments);
			}
			catch (Exception exc)
			{
				WaspLogger.Log(WtLogLevel.error, "Exception setting up departments: " + exc.Message);
				MessageBox.Show("Exception setting up departments: " + exc.Message, "Error");
				this.Close();
			}

		}
  		
		/// <summary>
		/// Selects active departments (record_status=1) into the grid and builds the column
		/// headers. When no rows come back, the department group box and the delete, print and
		/// export buttons are disabled.
		/// </summary>
		private void PopulateDepartment()
		{
			try
			{
				this.SuspendLayout();
				// Department Sub Tab
				m_dbDepts = new WtSqlSelect();
				m_dbDepts.AddFromTable("department");
                m_dbDepts.AddSelectColumn("dept_id");
                m_dbDepts.AddSelectColumn("dept_ext_code");
				m_dbDepts.AddSelectColumn("dept_name");
				string selectWhere = "record_status=1";
				m_dbDepts.AddWhereCriteria(selectWhere);

				WtSqlResults dbDeptResults = m_dbDepts.ExecuteSql();
				// Cleared both here and after the grid load, so filling the grid does not leave
				// the tab dirty.
				ClearDirty(Tabs.Departments);
				
				GridHelper.LoadGridWithWtSqlResults(gridDept, dbDeptResults);
                GridHelper.LoadColumnHeaderFromGroupLabels(gridDept, WtLabels.ht_Labels, 8, dbDeptResults);

				if (dbDeptResults.RowCount <= 0)
				{
					this.gbDept.Enabled = false;
					this.btnDelete_Dept.Enabled = false;
                    this.btnPrintDept.Enabled = false;
                    this.btnExportDept.Enabled = false;
				}

				ClearDirty(Tabs.Departments);
				this.ResumeLayout();

				return;
			}
			catch (WtDbException wtDbE)
			{
				int nErrorNo = wtDbE.GetErrorNumber();
				if (nErrorNo == 1010) //timeout
				{
					WaspLogger.Log(WtLogLevel.error, "Exception loading departments: " + wtDbE.Message);
					MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					WaspLogger.Log(WtLogLevel.error, "Exception loading departments: " + wtDbE.Message);
					MessageBox.Show("Exception loading departments: " + wtDbE.Message, "Error");
				}

				ClearDirty(Tabs.Departments);
				return;
			}
			catch(Exception exc)
			{
				WaspLogger.Log(WtLogLevel.error, exc.Message);
			}

        }
		#endregion
	}
}
