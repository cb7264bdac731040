/*
 * A Windows Forms dialog that lets an employee approve or request a change to their timecard
 * weeks, and lets a manager or admin approve them, for one pay period. On load it gets the pay
 * period's week ends and queries the approvals rows for the employee whose end date falls in that
 * range and whose record_status is 1. It lists each row with its approved minutes shown as
 * hours:minutes. Picking a week retrieves that row into m_SelectedApproval and fills the status
 * boxes; the radio buttons edit that record in memory and mark the form dirty. Saving checks the
 * reason, timecard errors and archived timecards, then hands the decision to the remote object's
 * ApproveTimecard. m_bLoading mutes the change handlers while code fills controls, and m_bDirty
 * drives the save prompt on week change and on close.
 */
using Pelmevia.DataAccess;
using Pelmevia.Generated;
using Pelmevia.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Summary description for ApproveReject.
	/// </summary>
	public class ApproveReject : System.Windows.Forms.Form
	{
		/// <summary>
		/// First and last week ends of the pay period; both stay at MinSqlDateTime when the pay
		/// period has no week ends, and m_dtFirstWeek also appears in every error message.
		/// </summary>
		DateTime m_dtFirstWeek;
		DateTime m_dtLastWeek;

		/// <summary>
		/// Compared with m_nUserKey in the selection and radio handlers to tell an employee's own
		/// approval from a manager's; the load handler compares it with the logged-in employee's
		/// key instead.
		/// </summary>
		int m_nEmpKey;		// The employe for which this dialog is approving
		/// <summary>
		/// A value of 0 is stored as ApprovedManagerId -1, which the selection handler shows as
		/// "Admin".
		/// </summary>
		int m_nUserKey;		// The user who launched this dialog

		/// <summary>
		/// Rows are in the same order as the lbWeeks items, so a list index is used directly as a
		/// row index.
		/// </summary>
		WtSqlResults m_rsApprovals;
		/// <summary>
		/// Record for the selected week, replaced on each selection; it stays null until a week is
		/// selected, which is why the radio handlers test it.
		/// </summary>
		WtApprovals m_SelectedApproval;

		bool m_bDirty;
		/// <summary>
		/// True while code sets controls, so the CheckedChanged and TextChanged handlers don't
		/// treat those changes as user edits.
		/// </summary>
		bool m_bLoading;
		/// <summary>
		/// These three flags are copied from the employee record on load and stay false if that
		/// record can't be retrieved.
		/// </summary>
		bool m_bEmpApprovalRequired;
		bool m_bMgrApprovalRequired;
		bool m_bOvertimeApproval;

		String m_sEmpName;
		String m_sManagerName;
		String m_sMgrRejectName;
		/// <summary>
		/// Starts at -1 so the first selection, index 0, always differs and gets processed.
		/// </summary>
		int m_nLastSelected;
		/// <summary>
		/// Passed to GetWeekEndsInPayPeriodList to choose which pay period's weeks are listed.
		/// </summary>
		int m_PayPeriodOffset;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Label lblStep1;
		private System.Windows.Forms.TextBox tbApproveedByEmpOn;
		private System.Windows.Forms.ListBox lbWeeks;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radioApprove;
		private System.Windows.Forms.GroupBox gbReject;
		private System.Windows.Forms.RadioButton radioReject;
		private System.Windows.Forms.TextBox tbRejectedBy;
		private System.Windows.Forms.Label lblStep2;
		private System.Windows.Forms.TextBox tbApprovedByManager;
		private System.Windows.Forms.TextBox tbApprovedByManagerOn;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox tbReason;
		private System.Windows.Forms.TextBox tbRejectedOn;
		private System.Windows.Forms.Label lblReason;
		private System.Windows.Forms.Label lblRejectedOn;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.GroupBox WtSeparator;
		private System.Windows.Forms.Button btnDone;
		private System.Windows.Forms.Label lblOvertime;
		private System.Windows.Forms.Label label1;

        /// <summary>
        /// Receives the Pay Period Offset, employee key and user key
        /// </summary>
        /// <param name="nPPOffset"></param>
        /// <param name="nEmpKey"></param>
        /// <param name="nUserKey"></param>
        public ApproveReject(int nPPOffset, int nEmpKey, int nUserKey)
        {
            m_nEmpKey = nEmpKey;
            m_nUserKey = nUserKey;
            m_nLastSelected = -1;
            m_PayPeriodOffset = nPPOffset;
            InitializeComponent();
        }
        /// <summary>
        /// Manages the on LOAD event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApproveReject_Load(object sender, System.EventArgs e)
		{
			try
			{
				// Set before the list is filled so the selection made below doesn't mark the form
				// dirty.
				m_bLoading = true;

				lbWeeks.Items.Clear();

				m_dtFirstWeek = CyvaVik.Members.MinSqlDateTime;
				m_dtLastWeek = CyvaVik.Members.MinSqlDateTime;
				// Only the first and last week ends are used, as the bounds of the approvals
				// query.
				List<DateTime> dtWeekEnds = new List<DateTime>(CyvaVik.Members.m_RemoteObject.GetWeekEndsInPayPeriodList(m_PayPeriodOffset));
				if(dtWeekEnds.Count > 0)
				{
					m_dtFirstWeek = dtWeekEnds[0];
					m_dtLastWeek = dtWeekEnds[dtWeekEnds.Count - 1];
				}	

				WtSqlSelect cmd1 = new WtSqlSelect();
				cmd1.AddFromTable("approvals");
				cmd1.AddSelectColumn("approval_id");
				cmd1.AddSelectColumn("approval_start");
				cmd1.AddSelectColumn("approval_end");
				cmd1.AddSelectColumn("approved_manager_id");
				cmd1.AddSelectColumn("approval_complete");
				cmd1.AddSelectColumn("data_approved_by_employee");
				cmd1.AddSelectColumn("date_approval_requested");
				cmd1.AddSelectColumn("date_approved_by_manager");
				cmd1.AddSelectColumn("minutes_approved");
				cmd1.AddSelectColumn("rejected_date");
				cmd1.AddSelectColumn("rejected_reason");
				cmd1.AddSelectColumn("emp_key");
				cmd1.AddSelectColumn("record_status");
				cmd1.AddWhereCriteria("emp_key", "=", m_nEmpKey);
				// The filter is on approval_end only, so a week that starts before the first week
				// end but ends inside the range is still listed.
				cmd1.AddWhereCriteria("approval_end", ">=", m_dtFirstWeek.Date);
				cmd1.AddWhereCriteria("approval_end", "<=", m_dtLastWeek.Date);
				cmd1.AddWhereCriteria("record_status", "=", 1);
				// Sorting by approval_start keeps rows aligned with the list items the selection
				// handler indexes into.
				cmd1.SetOrderBy("approval_start");
				m_rsApprovals = cmd1.ExecuteSql();

				for(int i = 0; i < m_rsApprovals.RowCount; i++)
				{
					DateTime dtStart = m_rsApprovals.GetValueAsDateTime("approval_start", i);
					DateTime dtEnd = m_rsApprovals.GetValueAsDateTime("approval_end", i);
					String strWeek = dtStart.ToShortDateString();
					strWeek += " To ";
					strWeek += dtEnd.ToShortDateString();
					strWeek += " : ";
					int minutes = m_rsApprovals.GetValueAsInt("minutes_approved", i);
					strWeek += " Approving Time: ";
					// Integer division splits minutes into hours and the rest; for example 485
					// gives 8 and 5, shown as "8:05", while 530 gives "8:50".
					int hours = minutes / 60;
					int remainder_minutes = minutes - (hours*60);

					if(remainder_minutes < 10)
					{
						strWeek += hours.ToString() + ":0" + remainder_minutes.ToString();
					}
					else
					{
						strWeek += hours.ToString() + ":" + remainder_minutes.ToString();
					}

					lbWeeks.Items.Add(strWeek);
				}

				// Look up the employee to whom we are applying approbvals
				WtEmployee emp1 = new WtEmployee();
				emp1.AddKeyField("emp_key");
				emp1.EmpKey = m_nEmpKey;
				m_sEmpName = "";
				// If the employee isn't found the name stays empty and the approval-required flags
				// keep their false defaults.
				if(emp1.Retrieve())
				{
					if(emp1.EmpMname.Length>0)
					{
						m_sEmpName = emp1.EmpFname + " " + emp1.EmpMname + " " + emp1.EmpLname;
					}
					else
					{
						m_sEmpName = emp1.EmpFname + " " + emp1.EmpLname;
					}

					m_bEmpApprovalRequired = emp1.ApprovalRequired;

					m_bMgrApprovalRequired = emp1.ManagerApprovalRequired;

					m_bOvertimeApproval = emp1.ApprovalOnOvertimeOnly;
				}

				// Look up the name of the manager who is logged in, if no mgr, its Admin
				m_sManagerName = "";
				WtEmployee mgr1 = new WtEmployee();
				mgr1.AddKeyField("emp_key");
				// The approver is the logged-in employee; when no employee row matches, the name
				// shown is "Admin".
				mgr1.EmpKey = CyvaVik.Members.m_LoggedInEmployee.EmpKey;
				if(mgr1.Retrieve())
				{
					if(mgr1.EmpMname.Length>0)
					{
						m_sManagerName = mgr1.EmpFname + " " + mgr1.EmpMname + " " + mgr1.EmpLname;
					}
					else
					{
						m_sManagerName = mgr1.EmpFname + " " + mgr1.EmpLname;
					}
				}
				else
				{
					m_sManagerName = "Admin";
				}

				// A logged-in user other than the employee gets the manager view, where the
				// change-request group and radio are hidden.
				if(CyvaVik.Members.m_LoggedInEmployee.EmpKey != m_nEmpKey)
				{
					// This is an approval by a manager or Admin.
					gbReject.Visible = false;
					radioReject.Visible = false;
					lblStep1.Text = "Pick the week you are approving.";
					lblStep2.Text = "Click the radio button to approve the selected week.";
					lblOvertime.Text = "";
					if(m_bOvertimeApproval)
					{
						lblOvertime.Text = "Please review overtime totals before approving.";
					}
				}
				else
				{
					lblStep2.Text = "Click the appropriate radio button to approve the selected week or to request a change.";
					lblOvertime.Text = "";
				}

				// Setting index 0 raises SelectedIndexChanged, which loads the first week's record
				// before the dialog is shown.
				if(lbWeeks.Items.Count > 0)
				{
					lbWeeks.SelectedIndex = 0;
				}
				
				this.Text = "Approve Time For " + m_sEmpName;

				// Resets the buttons to the clean state after the initial selection.
				ClearDirty();

				m_bLoading = false;
			}
			catch(Exception e2)
			{
				// Any failure while loading is shown, logged and closes the dialog.
				System.Windows.Forms.MessageBox.Show("Exception loading approval for: " + m_nEmpKey.ToString() + " : " + m_dtFirstWeek.ToShortDateString() + " : " + e2.Message, "Error");
				WaspLogger.Log(WtLogLevel.Err, "Exception loading approbal for: " + m_nEmpKey.ToString() + " : " + m_dtFirstWeek.ToShortDateString() + " : " + e2.Message);
				Close();
			}	
		}

        /// <summary>
        /// Manages the on selected index changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbWeeks_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// SelectedIndexChanged can fire without a new index; only a real change is
				// handled.
				if(m_nLastSelected != lbWeeks.SelectedIndex)
				{
					m_nLastSelected = lbWeeks.SelectedIndex;

					m_bLoading = true;

					int nSelCount = lbWeeks.SelectedIndex;

					// Runs before m_SelectedApproval is replaced, so a Yes answer saves the
					// previous week using its record and the controls still showing it.
					CheckDirty();
				
					tbRejectedOn.Text = "";
					tbReason.Text = "";
					tbApprovedByManagerOn.Text = "";
					tbApproveedByEmpOn.Text = "";

					// SelectedIndex is -1 when nothing is selected, which leaves the boxes blank.
					if(nSelCount >= 0)
					{
						// The week's start date, with the employee key and record_status 1, is the
						// key used to retrieve the full approval record.
						DateTime dtFirstday = m_rsApprovals.GetValueAsDateTime("approval_start", nSelCount);
						m_rsApprovals.GetValueAsDateTime("approval_end", nSelCount);

						m_SelectedApproval = new WtApprovals();
						m_SelectedApproval.AddKeyField("emp_key");
						m_SelectedApproval.AddKeyField("approval_start");
						m_SelectedApproval.AddKeyField("record_status");
						m_SelectedApproval.EmpKey = m_nEmpKey;
						m_SelectedApproval.ApprovalStart = dtFirstday;
						m_SelectedApproval.RecordStatus = 1;
						if(m_SelectedApproval.Retrieve())
						{
							// A positive id is looked up for its name and -1 means "Admin"; this
							// one name is shown both as the change requester and as the approving
							// manager.
							if(m_SelectedApproval.ApprovedManagerId > 0)
							{
								// Need the name of the manager
								m_sMgrRejectName = "";
								WtEmployee mgr1 = new WtEmployee();
								mgr1.AddKeyField("emp_key");
								mgr1.EmpKey = m_SelectedApproval.ApprovedManagerId;
								if(mgr1.Retrieve())
								{
									if(mgr1.EmpMname.Length>0)
									{
										m_sMgrRejectName = mgr1.EmpFname + " " + mgr1.EmpMname + " " + mgr1.EmpLname;
									}
									else
									{
										m_sMgrRejectName = mgr1.EmpFname + " " + mgr1.EmpLname;
									}
								}
								else
								{
									m_sMgrRejectName = "Admin";
								}
							}
							else if(m_SelectedApproval.ApprovedManagerId == -1)
							{
								m_sMgrRejectName = "Admin";
							}

							// Both radios are cleared while m_bLoading is true, so their handlers
							// make no edits.
							radioReject.Checked = false;
							radioApprove.Checked = false;

							// Set the various status fields
							if(m_SelectedApproval.RejectedDate > CyvaVik.Members.MinSqlDateTime)
							{
								tbRejectedOn.Text = m_SelectedApproval.RejectedDate.ToString();
								tbRejectedBy.Text = m_sMgrRejectName;
								tbReason.Text = m_SelectedApproval.RejectedReason;

								radioReject.Checked = true;
								tbReason.ReadOnly = false;
							}
							else if(m_SelectedApproval.DataApprovedByEmployee > CyvaVik.Members.MinSqlDateTime && m_nUserKey == m_nEmpKey)
							{
								radioApprove.Checked = true;
							}
							else if(m_SelectedApproval.DateApprovedByManager > CyvaVik.Members.MinSqlDateTime && m_nUserKey != m_nEmpKey)
							{
								radioApprove.Checked = true;
							}

							// The manager box shows the approval date, "Not Required" when the
							// employee needs no manager approval, or "Not Approved Yet".
							if(m_SelectedApproval.DateApprovedByManager > CyvaVik.Members.MinSqlDateTime)
							{
								tbApprovedByManagerOn.Text = m_SelectedApproval.DateApprovedByManager.ToString();
								tbApprovedByManager.Text = m_sMgrRejectName;
							}
							else if(!m_bMgrApprovalRequired)
							{
								tbApprovedByManagerOn.Text = "Not Required";
								tbApprovedByManager.Text = "Not Required";
							}
							else
							{
								tbApprovedByManagerOn.Text = "Not Approved Yet";
								tbApprovedByManager.Text = "Not Approved Yet";
							}


							if(m_SelectedApproval.DataApprovedByEmployee > CyvaVik.Members.MinSqlDateTime)
							{
								tbApproveedByEmpOn.Text = m_SelectedApproval.DataApprovedByEmployee.ToString();
							}
							else
							{
								if(m_bEmpApprovalRequired)
								{
									tbApproveedByEmpOn.Text = "Not Approved Yet";
								}
								else
								{
									tbApproveedByEmpOn.Text = "Not Required";
								}
							}
						}
					}

					// Cleared only after the new week's fields are all set.
					m_bLoading = false;
				}
			}
			catch(Exception e2)
			{
				System.Windows.Forms.MessageBox.Show("Exception changing approval week: " + m_nEmpKey.ToString() + " : " + m_dtFirstWeek.ToShortDateString() + " : " + e2.Message, "Error");
				WaspLogger.Log(WtLogLevel.Err, "Exception changing approval week: " + m_nEmpKey.ToString() + " : " + m_dtFirstWeek.ToShortDateString() + " : " + e2.Message);
				Close();
			}
		}


        /// <summary>
        /// Manages the on click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioApprove_CheckedChanged(object sender, System.EventArgs e)
		{
			// Acts only on a user's check of Approve with a record loaded; unchecking also raises
			// this event and is ignored.
			if(!m_bLoading && radioApprove.Checked == true && m_SelectedApproval != null)
			{
				MakeDirty();
				
				// The two radios sit in different group boxes, so WinForms doesn't uncheck the
				// other one; it is done here, and the reject handler then makes the reason
				// read-only.
				radioReject.Checked = false;

				// Employee or manager approving this week.
				if(m_nEmpKey == m_nUserKey)
				{
					// The employee approving their own week stamps only the employee approval
					// date.
					tbApproveedByEmpOn.Text = System.DateTime.Now.ToString();
					m_SelectedApproval.DataApprovedByEmployee = System.DateTime.Now;
				}
				else
				{
					// A manager approval stamps the date and the manager's id; a user key of 0 is
					// stored as -1 so it later displays as "Admin".
					tbApprovedByManagerOn.Text = System.DateTime.Now.ToString();
					tbApprovedByManager.Text = m_sManagerName;
					m_SelectedApproval.DateApprovedByManager = System.DateTime.Now;
					m_SelectedApproval.ApprovedManagerId = m_nUserKey;
					if(m_nUserKey == 0)
					{
						m_SelectedApproval.ApprovedManagerId = -1;
					}
				}

				// If we had a reject, clear it.
				tbRejectedBy.Text = "";
				// Approving clears any change request; MinSqlDateTime is the unset value, since
				// elsewhere a date counts only when it is greater than it.
				tbRejectedOn.Text = "";
				tbReason.Text = "";
				m_SelectedApproval.RejectedDate = CyvaVik.Members.MinSqlDateTime;
				m_SelectedApproval.RejectedReason = "";
			}	
		}

        /// <summary>
        /// Manages the on reject
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioReject_CheckedChanged(object sender, System.EventArgs e)
		{
			// Acts only on a user's check of Request Change with a record loaded.
			if(!m_bLoading && radioReject.Checked == true && m_SelectedApproval != null)
			{
				radioApprove.Checked = false;

				MakeDirty();

				// Setting the text raises tbReason_TextChanged, which also copies the empty reason
				// and marks the form dirty.
				tbReason.Text = "";
				m_SelectedApproval.RejectedReason = "";

				if(m_nEmpKey == m_nUserKey)
				{
					// Clear the approved dates
					tbApproveedByEmpOn.Text = "";
				
					// Employee is rejecting.
					tbRejectedBy.Text = m_sEmpName;
					tbRejectedOn.Text = System.DateTime.Now.ToString();

					// An employee's request withdraws their own approval date and stores their own
					// key as the requester id.
					m_SelectedApproval.DataApprovedByEmployee = CyvaVik.Members.MinSqlDateTime;
					m_SelectedApproval.RejectedDate = System.DateTime.Now;
					m_SelectedApproval.ApprovedManagerId = m_nEmpKey;

				}
				else
				{
					// Clear the approved dates
					tbApprovedByManagerOn.Text = "";
					tbApprovedByManager.Text = "";
					// A manager's request withdraws the manager approval; the requester id is
					// first set to the employee key and then changed to -1 for a user key of 0.
					m_SelectedApproval.DateApprovedByManager = CyvaVik.Members.MinSqlDateTime;
					m_SelectedApproval.ApprovedManagerId = m_nEmpKey;

					// Manager or Admin rejecting.
					m_SelectedApproval.RejectedDate = System.DateTime.Now;
					tbRejectedBy.Text = m_sManagerName;
					tbRejectedOn.Text = System.DateTime.Now.ToString();
					if(m_nUserKey == 0)
					{
						m_SelectedApproval.ApprovedManagerId = -1;
					}
				}
				// The reason becomes editable only while Request Change is checked; btnSave_Click
				// relies on ReadOnly to decide whether a reason is required.
				tbReason.ReadOnly = false;
			}
			else if(radioReject.Checked == false)
			{
				// Runs when Request Change is unchecked, including by the approve handler or
				// during loading.
				tbReason.ReadOnly = true;
			}
		}

        /// <summary>
        /// Manages the on save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, System.EventArgs e)
		{
			try
			{
				// An editable reason box means a change request, which can't be saved with an
				// empty reason.
				if(!tbReason.ReadOnly)
				{
					if(tbReason.Text.Length <= 0)
					{
						System.Windows.Forms.MessageBox.Show("You must enter a change request.", "Request Blank");
						tbReason.Focus();
						return;
					}
				}

                // Check for weeks where employee has errors in it.
                if (CyvaVik.Members.m_RemoteObject != null)
                {
                    // Errors block only approval; a change request can still be saved for a week
                    // with errors.
                    if (CyvaVik.Members.m_RemoteObject.CheckTimecardWeekError(m_SelectedApproval.EmpKey, m_SelectedApproval.ApprovalStart) && radioApprove.Checked == true)
                    {
                        System.Windows.Forms.MessageBox.Show("You are not allowed to approve this timecard because at least one timecard day has errors. Fix the errors on the timecard window and then you can approve this week.", "Week Has Errors");
                        btnDone.Focus();
                        return;
                    }
                }

                // Check for archives:
                WtSqlSelect cmd = new WtSqlSelect();
                cmd.AddFromTable("timecards_archive");
                cmd.AddSelectColumn("tc_emp");
                cmd.AddWhereCriteria("tc_emp", "=", m_SelectedApproval.EmpKey);
                // Week start and end are converted to the timecard date form and used as an
                // inclusive range.
                cmd.AddWhereCriteria("tc_date", ">=", CyvaVik.Members.DateTimeToTcDate(m_SelectedApproval.ApprovalStart), true);
                cmd.AddWhereCriteria("tc_date", "<=", CyvaVik.Members.DateTimeToTcDate(m_SelectedApproval.ApprovalEnd), true);
                WtSqlResults rs = cmd.ExecuteSql();
                // Any archived timecard row in that range blocks the save.
                if (rs.RowCount > 0)
                {
                    System.Windows.Forms.MessageBox.Show("There are archived timecards for one or more days in this week for this employee. You must restore the archive before making any approvals on it.", "Can not save");
                    btnDone.Focus();
                    return;
                }

				// Only the employee key, the week's dates, whether Approve is checked, the reason
				// text and the logged-in employee are passed here.
				CyvaVik.Members.m_RemoteObject.ApproveTimecard(m_SelectedApproval.EmpKey, m_SelectedApproval.ApprovalStart, m_SelectedApproval.ApprovalEnd, radioApprove.Checked, tbReason.Text, CyvaVik.Members.LoggedInEmployee);

				// Reached only after the remote call returns; validation failures above return
				// early and keep the form dirty.
				ClearDirty();
			}
			catch(Exception e2)
			{
				// As in the other handlers, a failure is shown, logged and closes the dialog.
				System.Windows.Forms.MessageBox.Show("Exception saving approval: " + m_nEmpKey.ToString() + " : " + m_dtFirstWeek.ToShortDateString() + " : " + e2.Message, "Error");
				WaspLogger.Log(WtLogLevel.Err, "Exception saving approval: " + m_nEmpKey.ToString() + " : " + m_dtFirstWeek.ToShortDateString() + " : " + e2.Message);
				Close();
			}
		}

        /// <summary>
        /// Manages the on done
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDone_Click(object sender, System.EventArgs e)
		{
			// Offers to save pending changes before closing.
			CheckDirty();
			Close();
		}

        /// <summary>
        /// Manages the on text changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbReason_TextChanged(object sender, System.EventArgs e)
		{
			// Skips the text set by code while a week is loading; user edits go straight into the
			// selected record.
			if(!m_bLoading)
			{
				m_SelectedApproval.RejectedReason = tbReason.Text;
				MakeDirty();
			}
		}

        /// <summary>
        /// Manages the on click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, System.EventArgs e)
		{
			// The Help button reuses the F1 handler with null arguments, which that handler
			// ignores.
			ApproveReject_HelpRequested(null,null);
		}

        /// <summary>
        /// Shows the help over dialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void ApproveReject_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
		{
			WaspHelp.ShowHelpTopic(36);
		}
		
		/// <summary>
		/// Set the dirty flag to true and enable the buttons as needed
		/// </summary>
		private void MakeDirty()
		{
			// While changes are pending the Done button reads Cancel and Save is enabled.
			btnDone.Text = "&Cancel";
			m_bDirty = true;
			btnSave.Enabled = true;
		}
		
		/// <summary>
		/// Check to see if their have been changes that are unsaved and save them if needed
		/// </summary>
		private void CheckDirty()
		{
			if(m_bDirty)
			{
				// Yes saves through btnSave_Click with null arguments; No only clears the flag,
				// leaving the in-memory record edits to be replaced on the next selection.
				DialogResult result = System.Windows.Forms.MessageBox.Show("The changes you made have not been saved. Do you want to save before exiting?", "Save?", MessageBoxButtons.YesNo);
				if(result == System.Windows.Forms.DialogResult.Yes)
				{
					btnSave_Click(null, null);
				}
				else
				{
					ClearDirty();
				}
			}
			else
			{
				// With nothing pending, Save is just disabled.
				btnSave.Enabled = false;
			}	
		}
		
		/// <summary>
		/// Clear the dirty flag and change labels and buttons to reflect a clean (saved) state
		/// </summary>
		private void ClearDirty()
		{
			btnDone.Text = "&Done";
			m_bDirty = false;
			btnSave.Enabled = false;		
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on an explicit dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnSave = new System.Windows.Forms.Button();
            this.lblStep1 = new System.Windows.Forms.Label();
            this.tbApproveedByEmpOn = new System.Windows.Forms.TextBox();
            this.lbWeeks = new System.Windows.Forms.ListBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbApprovedByManager = new System.Windows.Forms.TextBox();
            this.tbApprovedByManagerOn = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.radioApprove = new System.Windows.Forms.RadioButton();
            this.gbReject = new System.Windows.Forms.GroupBox();
            this.tbReason = new System.Windows.Forms.TextBox();
            this.tbRejectedOn = new System.Windows.Forms.TextBox();
            this.lblReason = new System.Windows.Forms.Label();
            this.lblRejectedOn = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.radioReject = new System.Windows.Forms.RadioButton();
            this.tbRejectedBy = new System.Windows.Forms.TextBox();
            this.lblStep2 = new System.Windows.Forms.Label();
            this.btnHelp = new System.Windows.Forms.Button();
            this.WtSeparator = new System.Windows.Forms.GroupBox();
            this.btnDone = new System.Windows.Forms.Button();
            this.lblOvertime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.gbReject.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(276, 395);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lblStep1
            // 
            this.lblStep1.AutoSize = true;
            this.lblStep1.Location = new System.Drawing.Point(12, 9);
            this.lblStep1.Name = "lblStep1";
            this.lblStep1.Size = new System.Drawing.Size(336, 13);
            this.lblStep1.TabIndex = 2;
            this.lblStep1.Text = "1. Pick the week for which you are approving or requesting a change.";
            // 
            // tbApproveedByEmpOn
            // 
            this.tbApproveedByEmpOn.Location = new System.Drawing.Point(171, 21);
            this.tbApproveedByEmpOn.Name = "tbApproveedByEmpOn";
            this.tbApproveedByEmpOn.ReadOnly = true;
            this.tbApproveedByEmpOn.Size = new System.Drawing.Size(242, 20);
            this.tbApproveedByEmpOn.TabIndex = 3;
            // 
            // lbWeeks
            // 
            this.lbWeeks.FormattingEnabled = true;
            this.lbWeeks.Location = new System.Drawing.Point(28, 25);
            this.lbWeeks.Name = "lbWeeks";
            this.lbWeeks.Size = new System.Drawing.Size(419, 69);
            this.lbWeeks.TabIndex = 4;
            this.lbWeeks.SelectedIndexChanged += new System.EventHandler(this.lbWeeks_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblOvertime);
            this.groupBox1.Controls.Add(this.tbApprovedByManager);
            this.groupBox1.Controls.Add(this.tbApprovedByManagerOn);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.radioApprove);
            this.groupBox1.Controls.Add(this.tbApproveedByEmpOn);
            this.groupBox1.Location = new System.Drawing.Point(28, 121);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(419, 121);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            // 
            // tbApprovedByManager
            // 
            this.tbApprovedByManager.Location = new System.Drawing.Point(171, 71);
            this.tbApprovedByManager.Name = "tbApprovedByManager";
            this.tbApprovedByManager.ReadOnly = true;
            this.tbApprovedByManager.Size = new System.Drawing.Size(242, 20);
            this.tbApprovedByManager.TabIndex = 9;
            // 
            // tbApprovedByManagerOn
            // 
            this.tbApprovedByManagerOn.Location = new System.Drawing.Point(171, 45);
            this.tbApprovedByManagerOn.Name = "tbApprovedByManagerOn";
            this.tbApprovedByManagerOn.ReadOnly = true;
            this.tbApprovedByManagerOn.Size = new System.Drawing.Size(242, 20);
            this.tbApprovedByManagerOn.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(116, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Approved By Manager:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Approved By Manager On:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(137, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Approved By Employee On:";
            // 
            // radioApprove
            // 
            this.radioApprove.AutoSize = true;
            this.radioApprove.Location = new System.Drawing.Point(6, 0);
            this.radioApprove.Name = "radioApprove";
            this.radioApprove.Size = new System.Drawing.Size(65, 17);
            this.radioApprove.TabIndex = 4;
            this.radioApprove.TabStop = true;
            this.radioApprove.Text = "Approve";
            this.radioApprove.UseVisualStyleBackColor = true;
            this.radioApprove.CheckedChanged += new System.EventHandler(this.radioApprove_CheckedChanged);
            // 
            // gbReject
            // 
            this.gbReject.Controls.Add(this.tbReason);
            this.gbReject.Controls.Add(this.tbRejectedOn);
            this.gbReject.Controls.Add(this.lblReason);
            this.gbReject.Controls.Add(this.lblRejectedOn);
            this.gbReject.Controls.Add(this.label6);
            this.gbReject.Controls.Add(this.radioReject);
            this.gbReject.Controls.Add(this.tbRejectedBy);
            this.gbReject.Location = new System.Drawing.Point(28, 236);
            this.gbReject.Name = "gbReject";
            this.gbReject.Size = new System.Drawing.Size(419, 121);
            this.gbReject.TabIndex = 6;
            this.gbReject.TabStop = false;
            // 
            // tbReason
            // 
            this.tbReason.Location = new System.Drawing.Point(171, 75);
            this.tbReason.Name = "tbReason";
            this.tbReason.ReadOnly = true;
            this.tbReason.Size = new System.Drawing.Size(242, 20);
            this.tbReason.TabIndex = 13;
            this.tbReason.TextChanged += new System.EventHandler(this.tbReason_TextChanged);
            // 
            // tbRejectedOn
            // 
            this.tbRejectedOn.Location = new System.Drawing.Point(171, 48);
            this.tbRejectedOn.Name = "tbRejectedOn";
            this.tbRejectedOn.ReadOnly = true;
            this.tbRejectedOn.Size = new System.Drawing.Size(242, 20);
            this.tbRejectedOn.TabIndex = 12;
            // 
            // lblReason
            // 
            this.lblReason.AutoSize = true;
            this.lblReason.Location = new System.Drawing.Point(11, 78);
            this.lblReason.Name = "lblReason";
            this.lblReason.Size = new System.Drawing.Size(82, 13);
            this.lblReason.TabIndex = 11;
            this.lblReason.Text = "Change Details:";
            // 
            // lblRejectedOn
            // 
            this.lblRejectedOn.AutoSize = true;
            this.lblRejectedOn.Location = new System.Drawing.Point(11, 51);
            this.lblRejectedOn.Name = "lblRejectedOn";
            this.lblRejectedOn.Size = new System.Drawing.Size(79, 13);
            this.lblRejectedOn.TabIndex = 10;
            this.lblRejectedOn.Text = "Requested On:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(11, 26);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 13);
            this.label6.TabIndex = 10;
            this.label6.Text = "Requested By:";
            // 
            // radioReject
            // 
            this.radioReject.AutoSize = true;
            this.radioReject.Location = new System.Drawing.Point(6, 0);
            this.radioReject.Name = "radioReject";
            this.radioReject.Size = new System.Drawing.Size(105, 17);
            this.radioReject.TabIndex = 5;
            this.radioReject.TabStop = true;
            this.radioReject.Text = "Request Change";
            this.radioReject.UseVisualStyleBackColor = true;
            this.radioReject.CheckedChanged += new System.EventHandler(this.radioReject_CheckedChanged);
            // 
            // tbRejectedBy
            // 
            this.tbRejectedBy.Location = new System.Drawing.Point(171, 19);
            this.tbRejectedBy.Name = "tbRejectedBy";
            this.tbRejectedBy.ReadOnly = true;
            this.tbRejectedBy.Size = new System.Drawing.Size(242, 20);
            this.tbRejectedBy.TabIndex = 3;
            // 
            // lblStep2
            // 
            this.lblStep2.AutoSize = true;
            this.lblStep2.Location = new System.Drawing.Point(12, 105);
            this.lblStep2.Name = "lblStep2";
            this.lblStep2.Size = new System.Drawing.Size(198, 13);
            this.lblStep2.TabIndex = 7;
            this.lblStep2.Text = "2. Set the approval or request a change.";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(15, 395);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 8;
            this.btnHelp.Text = "&Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // WtSeparator
            // 
            this.WtSeparator.Location = new System.Drawing.Point(15, 385);
            this.WtSeparator.Name = "WtSeparator";
            this.WtSeparator.Size = new System.Drawing.Size(432, 3);
            this.WtSeparator.TabIndex = 16;
            this.WtSeparator.TabStop = false;
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(366, 395);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 17;
            this.btnDone.Text = "&Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // lblOvertime
            // 
            this.lblOvertime.AutoSize = true;
            this.lblOvertime.Location = new System.Drawing.Point(11, 96);
            this.lblOvertime.Name = "lblOvertime";
            this.lblOvertime.Size = new System.Drawing.Size(103, 13);
            this.lblOvertime.TabIndex = 10;
            this.lblOvertime.Text = "Approving Overtime:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(26, 366);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(397, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Approvals are final when saved. Changing the timecard will invalidate all approva" +
    "ls.";
            // 
            // ApproveReject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 427);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.WtSeparator);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lblStep2);
            this.Controls.Add(this.gbReject);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbWeeks);
            this.Controls.Add(this.lblStep1);
            this.Controls.Add(this.btnSave);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ApproveReject";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Approve or Request Change";
            this.Load += new System.EventHandler(this.ApproveReject_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ApproveReject_HelpRequested);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.gbReject.ResumeLayout(false);
            this.gbReject.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
