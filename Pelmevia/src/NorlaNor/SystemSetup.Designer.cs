using System;
using System.Collections;
using System.Data.SqlClient;

namespace Pelmevia.NorlaNor
{
	partial class SystemSetup : System.Windows.Forms.Form
	{

		private void gridAbsences_SelectionChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (m_bSuspendPick == false)
				{
					gridAbsences.HideSelection = Janus.Windows.GridEX.HideSelection.Highlight;
					if (gridAbsences.RowCount <= 0)
					{
						this.gbAbsenceDetails.Enabled = false;
						this.btnDeleteAbsence.Enabled = false;
						this.btnExportAbsences.Enabled = false;
						this.btnPrintAbsences.Enabled = false;
					}
					else
					{
						this.gbAbsenceDetails.Enabled = true;
						this.btnDeleteAbsence.Enabled = true;
						this.btnExportAbsences.Enabled = true;
						this.btnPrintAbsences.Enabled = true;
					}

					if (gridAbsences.SelectedItems.Count > 0)
					{
						int currentAbsenceId = (int)gridAbsences.SelectedItems[0].GetRow().Cells[0].Value;

                        m_bSuspendPick = true;
                        int nCheckDirty = CheckDirty(Tabs.Absences);
                        m_bSuspendPick = false;


                        if(nCheckDirty < 3)
						{
							if ((int)gridAbsences.SelectedItems[0].GetRow().Cells[0].Value != currentAbsenceId)
							{
								SelectNewAbsences(currentAbsenceId);
							}
							else
							{
								if (gridAbsences.SelectedItems.Count > 0)
								{
									m_nSelectedAbsence = (int)gridAbsences.SelectedItems[0].GetRow().Cells[0].Value;
								}
								else
								{
									m_nSelectedAbsence = 0;
								}
								Janus.Windows.GridEX.GridEXCellCollection cells = gridAbsences.SelectedItems[0].GetRow().Cells;

								// Code to fill in data
								tbDescAbsence.Text = cells[1].Text;
								SelectPayrollCode((int)cells["abs_pay_code"].Value);
								cbPaidAbsence.Checked = ((string)cells["abs_paid"].Value == "Yes");
								cbOTAbsence.Checked = ((string)cells["abs_overtime"].Value == "Yes");
								wtDefaultAbsenseHours.ValueMinutes = (int)cells["default_time"].Value;
								if ((int)cells["sort"].Value == 1 || currentDefaultAbsense == gridAbsences.CurrentRow.AbsolutePosition) 
								{
									cbSetAsDefaultAbsense.Checked = true;
								}
								else
								{
									cbSetAsDefaultAbsense.Checked = false;
								}
								if (cbPaidAbsence.Checked)
								{
									this.cbOTAbsence.Enabled = true;
								}
								else
								{
									cbOTAbsence.Checked = false;
									this.cbOTAbsence.Enabled = false;
								}
								ClearDirty(Tabs.Absences);
							}
						}
						else
						{

							// Get all the data back into local variables
							String OldDesc	 = tbDescAbsence.Text;
							int time = wtDefaultAbsenseHours.ValueMinutes;
							bool bOldPaid	 = cbPaidAbsence.Checked;
							bool bOldOT		 = cbOTAbsence.Checked;
							int NEWPayCode = comboCodeAbsence.SelectedIndex >= 0 ? ((Pelmevia.Utility.WaspMembers.WtDualObject)comboCodeAbsence.Items[comboCodeAbsence.SelectedIndex]).Id:-1;

							// remove the current data from the collection, zero out the variables, and put the old data back
							ClearDirty(Tabs.Absences);

                            //This will reselect the last instance in the grid
                            SelectNewAbsences(m_nSelectedAbsence);

							tbDescAbsence.Text			= OldDesc;
							wtDefaultAbsenseHours.ValueMinutes = time;
							SelectPayrollCode(NEWPayCode);
							cbPaidAbsence.Checked		= bOldPaid;
							cbOTAbsence.Checked			= bOldOT;
							

							if (cbPaidAbsence.Checked)
							{
								this.cbOTAbsence.Enabled = true;
							}
							else
							{
								cbOTAbsence.Checked = false;
								this.cbOTAbsence.Enabled = false;
							}

							SetDirty(Tabs.Absences);

						}
					}
				}
			}
			catch (Pelmevia.DataAccess.WtDbException exp)
			{
				if (exp.GetErrorNumber() == 1010)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception selecting the absence: " + exp.Message);
					System.Windows.Forms.MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception selecting the absence: " + exp.Message);
					System.Windows.Forms.MessageBox.Show("Exception selecting the absence: " + exp.Message, "Error");
				}
				ClearDirty(Tabs.Absences);
			}
			catch (Exception exp)
			{
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, exp.Message);
			}
		}

		private void SelectNewAbsences(int nAbsId)
		{
			try
			{
				// Find the position in the list
				for (int nRow = 0; nRow < gridAbsences.RowCount; nRow++)
				{
					int abs_id = Convert.ToInt32(gridAbsences.GetRow(nRow).Cells[0].Text,10);
					if (abs_id == nAbsId)
					{
						gridAbsences.Row = nRow;
						break;
					}
				}
			}
			catch (Pelmevia.DataAccess.WtDbException exp)
			{
				if (exp.GetErrorNumber() == 1010)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception selecting new absence: " + exp.Message);
					System.Windows.Forms.MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception selecting new absence: " + exp.Message);
					System.Windows.Forms.MessageBox.Show("Exception selecting new absence: " + exp.Message, "Error");
				}
				ClearDirty(Tabs.Absences);
			}
			catch (Exception exp)
			{
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, exp.Message);
			}

		}

		private void tbDescAbsence_TextChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.Absences);
		}
		private void comboCodeAbsence_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.Absences);
		}
		private void cbPaidAbsence_CheckedChanged(object sender, System.EventArgs e)
		{
			if (cbPaidAbsence.Checked)
			{
				cbOTAbsence.Checked = false;
				this.cbOTAbsence.Enabled = true;
			}
			else
			{
				cbOTAbsence.Checked = false;
				this.cbOTAbsence.Enabled = false;
			}
			SetDirty(Tabs.Absences);
		}
		private void cbOTAbsence_CheckedChanged(object sender, System.EventArgs e)
		{
			SetDirty(Tabs.Absences);
		}
		private void btnNewAbsence_Click(object sender, System.EventArgs e)
		{
			isnewabs = false;
			this.cbOTAbsence.Enabled = false;
			if (CheckDirty(Tabs.Absences) < 3)
			{

				if (comboCodeAbsence.Items.Count <= 0)
				{
					System.Windows.Forms.MessageBox.Show("There must be at least one Payroll Code before an Absence Code and be added.", "No Payroll codes");
				}
				else
				{
					gridAbsences.SelectedItems.Clear();
					gridAbsences.Refresh();
					gridAbsences.HideSelection = Janus.Windows.GridEX.HideSelection.Never;
					ClearDirty(Tabs.Absences);

					gbAbsenceDetails.Enabled = true;
					tbDescAbsence.Text = "";
					comboCodeAbsence.Text = "";
					wtDefaultAbsenseHours.ValueMinutes = 480;
					if(currentDefaultAbsense == -1 || gridAbsences.RowCount == 0)
					{ 
						cbSetAsDefaultAbsense.Checked = true;
						currentDefaultAbsense = gridAbsences.RowCount;
					}
					else
					{
						cbSetAsDefaultAbsense.Checked = false;
					}
					cbPaidAbsence.Checked = false;
					cbOTAbsence.Checked = false;
					cbOTAbsence.Enabled = false;
					btnDeleteAbsence.Enabled = false;
					btnExportAbsences.Enabled = false;
					btnPrintAbsences.Enabled = false;
					m_nSelectedAbsence = -1;
					tbDescAbsence.Focus();
					SetDirty(Tabs.Absences);
					isnewabs = true;
				}
			}
			else
			{
				//Save original values
				String OldDesc = tbDescAbsence.Text;
				int time = wtDefaultAbsenseHours.ValueMinutes;
				bool bOldPaid = cbPaidAbsence.Checked;
				bool bOldOT = cbOTAbsence.Checked;
				int nOldAbsPayCode = comboCodeAbsence.SelectedIndex >= 0 ? ((Pelmevia.Utility.WaspMembers.WtDualObject)comboCodeAbsence.Items[comboCodeAbsence.SelectedIndex]).Id:-1;

				// get rid of dirty data from the collection
				ClearDirty(Tabs.Absences);
                
                //Reselect the last selected absence
                SelectNewAbsences(m_nSelectedAbsence);

				//Repopulate the form
				tbDescAbsence.Text = OldDesc;
				cbPaidAbsence.Checked = bOldPaid;
				wtDefaultAbsenseHours.ValueMinutes = time;
				cbOTAbsence.Checked = bOldOT;
				SelectPayrollCode(nOldAbsPayCode);
				 
				SetDirty(Tabs.Absences);
			}
			cbPaidAbsence.Enabled = true;
			tbDescAbsence.Enabled = true;
			comboCodeAbsence.Enabled = true;
		}

		void SelectPayrollCode(int nCodeID)
		{
			for (int n = 0; n < comboCodeAbsence.Items.Count; n++)
			{
				if (((Pelmevia.Utility.WaspMembers.WtDualObject)comboCodeAbsence.Items[n]).Id == nCodeID)
				{
					comboCodeAbsence.SelectedIndex = n;
					break;
				}
			}
		}
		void SelectPayrollCode(String sCodeID)
		{

		}
		private void btnDeleteAbsence_Click(object sender, System.EventArgs e)
		{
			SqlConnection oConnection = null;
			SqlTransaction oTransaction = null;
			
			try
			{
				int nAbsenceCode = (int)gridAbsences.SelectedItems[0].GetRow().Cells[0].Value;
				// check to see if this absence code has any data in the timecards
				Pelmevia.DataAccess.WtSqlSelect oSelect = new Pelmevia.DataAccess.WtSqlSelect();
				oSelect.AddFromTable("absences");
				oSelect.AddSelectColumn("count(emp_key) as 'usedcount'");
				oSelect.AddWhereCriteria("absence_code", "=", nAbsenceCode);
				oSelect.AddWhereCriteria("record_status", "=", 1);
				Pelmevia.DataAccess.WtSqlResults oResults = oSelect.ExecuteSql();
				if (oResults.GetValueAsInt(0,0) > 0)
				{
					System.Windows.Forms.MessageBox.Show("This Absence Code is used in at least one timecard. You can not delete it until it is not used on any unarchived timecards. To stop using this absence code you must archive all timecards that use it.", "Used In Timecard");
					return;
				}

				System.Windows.Forms.DialogResult ret = System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this Absence Code? (" + tbDescAbsence.Text + ")", "Confirm Delete?", System.Windows.Forms.MessageBoxButtons.YesNo);
				if (ret == System.Windows.Forms.DialogResult.Yes)
				{
					oConnection = Pelmevia.DataAccess.WtDbConnectionMgr.GetSqlConnection();
					oTransaction = oConnection.BeginTransaction();

					Pelmevia.Generated.WtAbsentCodes oAbsence = new Pelmevia.Generated.WtAbsentCodes();
					oAbsence.AddKeyField("abs_code");
					oAbsence.AbsCode = m_nSelectedAbsence;
					if(oAbsence.Retrieve(oConnection, oTransaction))
					{
						oAbsence.RecordStatus = (int) Pelmevia.Utility.WtRecordStatus.removed;
						oAbsence.Update(oConnection, oTransaction);
						oTransaction.Commit();
					}
					
					// refresh the list of Absences
					PopulateAbsence();
				}
			}
			catch (Pelmevia.DataAccess.WtDbException exp)
			{
				if (oTransaction != null)
				{
					oTransaction.Rollback();
				}
				if (exp.GetErrorNumber() == 1010)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception deleting the absence: " + exp.Message);
					System.Windows.Forms.MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception deleting the absence: " + exp.Message);
					System.Windows.Forms.MessageBox.Show("Exception deleting the absence: " + exp.Message, "Error");
				}
			}
			catch (Exception exp)
			{
				if (oTransaction != null)
				{
					oTransaction.Rollback();
				}
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception deleting the absence: " + m_nSelectedAbsence.ToString() + " - " + exp.Message);
				System.Windows.Forms.MessageBox.Show("Exception deleting the absence: " + m_nSelectedAbsence.ToString() + " - " + exp.Message, "Error");
			}
			finally
			{
				Pelmevia.DataAccess.WtDbConnectionMgr.CloseConnection(oConnection);
			}
		}

		private void btnPrintAbsences_Click(object sender, System.EventArgs e)
		{
			gridAbsences.ReportTitle = "Absences";
			gridAbsences.PrintGrid();
		}

		private void btnExportAbsences_Click(object sender, System.EventArgs e)
		{
			Pelmevia.WtListGridHelper.GridHelper.ExportGridToCSV(gridAbsences);
		}
		private void PopulateAbsencePayrollCodes()
		{
			comboCodeAbsence.Items.Clear();
			// fill the availible payroll codes
			Pelmevia.DataAccess.WtSqlSelect oAvailibleSelect = new Pelmevia.DataAccess.WtSqlSelect();
			oAvailibleSelect.AddFromTable("payroll_codes");
			oAvailibleSelect.AddSelectColumn("paycd_id");
			oAvailibleSelect.AddSelectColumn("paycd_name");
			oAvailibleSelect.AddSelectColumn("paycd_payroll_cd");

			oAvailibleSelect.AddWhereCriteria("payroll_codes.record_status", "=", (int) Pelmevia.Utility.WtRecordStatus.active);
			Pelmevia.DataAccess.WtSqlResults oResults = oAvailibleSelect.ExecuteSql();

			for (int nAvail = 0; nAvail < oResults.RowCount; nAvail++)
			{
				Pelmevia.Utility.WaspMembers.WtDualObject oDO = new Pelmevia.Utility.WaspMembers.WtDualObject();
				oDO.Id = oResults.GetValueAsInt("paycd_id", nAvail);
				oDO.Name = oResults.GetValueAsString("paycd_name", nAvail);
				oDO.Name = oDO.Name + " (" + oResults.GetValueAsString("paycd_payroll_cd", nAvail) + ")";
				comboCodeAbsence.Items.Add(oDO);
			}
		}

		private void btnCancelAbsences_Click(object sender, System.EventArgs e)
		{
			int nDirty = CheckDirty(Tabs.Absences);
			if (nDirty < 3)
			{
				// clear all data and dirty bit
				cbPaidAbsence.Checked = false;
				cbOTAbsence.Checked = false;
				
				// get back current grid data
				if (gridAbsences.SelectedItems.Count > 0)
				{
					m_nSelectedAbsence = (int)gridAbsences.SelectedItems[0].GetRow().Cells[0].Value;
					tbDescAbsence.Text = gridAbsences.SelectedItems[0].GetRow().Cells["abs_reason"].Text;
					if ((string)gridAbsences.SelectedItems[0].GetRow().Cells["abs_paid"].Value == "Yes")
					{
						cbPaidAbsence.Checked = true;
					}
					else
					{
						cbPaidAbsence.Checked = false;
					}
					if ((string)gridAbsences.SelectedItems[0].GetRow().Cells["abs_overtime"].Value == "Yes")
					{
						cbOTAbsence.Checked = true;
					}
					else
					{
						cbOTAbsence.Checked = false;
					}
					if ((int)gridAbsences.SelectedItems[0].GetRow().Cells["sort"].Value == 1)
					{
						cbSetAsDefaultAbsense.Checked = true;
					}
					else
					{
						cbSetAsDefaultAbsense.Checked = false;
					}
					SelectPayrollCode((int)gridAbsences.SelectedItems[0].GetRow().Cells["abs_pay_code"].Value);
				}
				else
				{
					m_nSelectedAbsence = 0;

					cbPaidAbsence.Enabled = false;
					cbOTAbsence.Enabled = false;
					tbDescAbsence.Enabled = false;
					comboCodeAbsence.Enabled = false;
				
				}
				ClearDirty(Tabs.Absences);

				if (nDirty == 1)
				{
					ClearDirty(Tabs.Absences);
				}
			}
			else
			{
				
				// Get all the data back into local variables
				String OldDesc	= tbDescAbsence.Text;
				bool bOldPaid	= cbPaidAbsence.Checked;
				bool bOldOT		= cbOTAbsence.Checked;
				int NEWPayCode = comboCodeAbsence.SelectedIndex >= 0 ? ((Pelmevia.Utility.WaspMembers.WtDualObject)comboCodeAbsence.Items[comboCodeAbsence.SelectedIndex]).Id:-1;

				// remove the current data from the collection, zero out the variables, and put the old data back
				ClearDirty(Tabs.Absences);

                SelectNewAbsences(m_nSelectedAbsence);

				tbDescAbsence.Text	= OldDesc;
				cbPaidAbsence.Checked = bOldPaid;
				cbOTAbsence.Checked	= bOldOT;
				SelectPayrollCode(NEWPayCode);

				SetDirty(Tabs.Absences);

			}
			isnewabs = false;
		}
		private void btnSaveAbsences_Click(object sender, System.EventArgs e)
		{
			SaveAbsences();
		}

		
		#region PayrollCd
		void SetupPayrollCodesGrid()
		{
			try
			{
				// Shared Stuff
				Pelmevia.WtListGridHelper.GridHelper.SetDefaultGridSettings(gridCodes);
				gridCodes.FilterMode = Janus.Windows.GridEX.FilterMode.None;
				gridCodes.EnableFilter = false;
				gridCodes.EnableGrouping = false;
				gridCodes.AllowGroupingMenu = false;
				gridCodes.AllowShowHide = false;
				gridCodes.RecordNavigator = false;

				PopulatePayrollCodes();

				// make sure the item always stays sorted by payroll code
				gridCodes.RootTable.SortKeys.Clear();
				Janus.Windows.GridEX.GridEXColumn oCol = gridCodes.RootTable.Columns["paycd_payroll_cd"];
				Janus.Windows.GridEX.GridEXSortKey oSortKey = new Janus.Windows.GridEX.GridEXSortKey(oCol, Janus.Windows.GridEX.SortOrder.Ascending);
				gridCodes.RootTable.SortKeys.Add(oSortKey);
				gridCodes.Refresh();
				
			}
			catch (Pelmevia.DataAccess.WtDbException exp)
			{
				if (exp.GetErrorNumber() == 1010)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception loading payroll codes: " + exp.Message);
					System.Windows.Forms.MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception loading payroll codes: " + exp.Message);
					System.Windows.Forms.MessageBox.Show("Exception loading payroll codes: " + exp.Message, "Error");
				}
				ClearDirty(Tabs.PayrollCodes);
			}
			catch (Exception exp)
			{
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception setting up Payroll Codes: " + exp.Message);
				System.Windows.Forms.MessageBox.Show("Exception setting up Payroll Codes: " + exp.Message, "Error");
				this.Close();
			}

		}
		private void PopulatePayrollCodes()
		{
			this.SuspendLayout();
			try
			{
				Pelmevia.DataAccess.WtSqlSelect oSelect = new Pelmevia.DataAccess.WtSqlSelect();

				oSelect.AddFromTable("payroll_codes");
				oSelect.AddSelectColumn("paycd_id");
				oSelect.AddSelectColumn("paycd_payroll_cd");
				oSelect.AddSelectColumn("paycd_name");
				// select column for setting up a string from the paycd_type values
				Hashtable ht = new Hashtable();
				ht.Add(0, "Normal");
				ht.Add(1, "Accrual");
				oSelect.AddSelectColumn(Pelmevia.DataAccess.WtSqlSelect.BuildIntCaseSelect("paycd_type", ht, "paycd_type"));
				string pStrWhere = "record_status=1";
				oSelect.AddWhereCriteria(pStrWhere);

				Pelmevia.DataAccess.WtSqlResults oResults = oSelect.ExecuteSql();
				
				Pelmevia.WtListGridHelper.GridHelper.LoadGridWithWtSqlResults(gridCodes, oResults);
				Pelmevia.WtListGridHelper.GridHelper.LoadColumnHeaderFromGroupLabels(gridCodes, WtLabels.ht_Labels, 10, oResults);

				if(oResults.RowCount <= 0)
				{
					//This will disable thir entire tab
					gbCodeDetails.Enabled = false;

					this.btnDeleteCode.Enabled = false;
					this.btnPrintCode.Enabled = false;
					this.btnExportCode.Enabled = false;
				}
				ClearDirty(Tabs.PayrollCodes);
			}
			catch (Pelmevia.DataAccess.WtDbException exp)
			{
				if (exp.GetErrorNumber() == 1010)
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception loading payroll codes: " + exp.Message);
					System.Windows.Forms.MessageBox.Show(Pelmevia.Resources.WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
				}
				else
				{
					Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception loading payroll codes: " + exp.Message);
					System.Windows.Forms.MessageBox.Show("Exception loading payroll codes: " + exp.Message, "Error");
				}
				ClearDirty(Tabs.PayrollCodes);
			}
			catch (Exception exp)
			{
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.error, "Exception populating Payroll Codes: " + exp.Message);
				System.Windows.Forms.MessageBox.Show("Exception populating Payroll Codes: " + exp.Message, "Error");
				throw exp;
			}
			this.ResumeLayout();
		}
		#endregion
	
	}
}
