/*
 * Saves the employee edit form to the database inside one SQL transaction. Save validates each
 * field in turn and copies it onto m_CurrentEmp; the first failure rolls back, focuses the
 * offending control and returns false. It then checks uniqueness and security rules, updates or
 * inserts the employee row and writes rate history, notes, attachments, clock assignments,
 * fingerprints and supervisor work pairs. Licenses are checked, an optional fingerprint download
 * from the clocks runs, and then the transaction commits. Clock uploads and timecard regrouping
 * run only after the commit. Database errors are sorted by number, and the "record changed since
 * edit" case can call Save again in overwrite mode.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Resources;
using System.Data.SqlClient;
using System.Linq;
using Janus.Windows.GridEX;
using CyvaVik;

using Pelmevia.Utility;
using Pelmevia.Generated;
using Pelmevia.Resources;
using static Pelmevia.Utility.WaspMembers;
using Pelmevia.DataAccess;
using Pelmevia.NorlaNor.Rules;

namespace Pelmevia.NorlaNor 
{
	public partial class Employees : Form
	{
		private bool Save(bool bOverwriteChanges)
		{
			// The wait cursor stays on for the whole save; the finally block restores it and
			// closes the connection on every exit path, including the early validation returns.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			bool bResult = true;
			bool noClockBecauseBadge9digits = false;

			SqlConnection oTran = null;
			SqlTransaction _sqlTran = null;

			try
			{
				// One connection and transaction carry the writes that are passed oTran and
				// _sqlTran. Every validation failure must roll this transaction back before
				// returning.
				oTran = WtDbConnectionMgr.GetSqlConnection();
				_sqlTran = oTran.BeginTransaction();

				bool bBadgeHasChanged = false;
				string employeeBadgeNo = "";

				// In overwrite mode, the stored row is reloaded first, so the form values below
				// are applied on top of the latest database version and the later Update no longer
				// conflicts with another user's edit.
				if (bOverwriteChanges)
				{
					m_CurrentEmp.Retrieve(oTran, _sqlTran);
				}
				
				if (bResult)
				{
					// The trimmed value is written back to the text box, so the user sees exactly
					// what was validated.
					tbEmployeeID.Text = tbEmployeeID.Text.Trim();

					if (tbEmployeeID.Text.Length > 0)
					{
						decimal empNum = 0;

						try
						{
							// Convert.ToDecimal throws on text such as "12a" or on an empty value.
							// The catch below turns that into a message instead of letting it
							// reach the outer handlers.
							empNum = Convert.ToDecimal(tbEmployeeID.Text);

							if (empNum <= 0)
							{
								_sqlTran.Rollback();
								MessageBox.Show("The Employee ID must greater than 0.", "Employee ID Out of Range");
								tbEmployeeID.Focus();
								tbEmployeeID.SelectAll();
								return false;
							}
						}

						catch (Exception ex)
						{
							_sqlTran.Rollback();
							MessageBox.Show("Employee ID Error: " + ex.Message, "Error");
							tbEmployeeID.Focus();
							tbEmployeeID.SelectAll();
							return false;
						}

						// Uniqueness check: it looks for another active employee (record_status=1)
						// with the same emp_id. When the employee already exists, its own key is
						// excluded, so re-saving an unchanged ID does not match itself.
						WtSqlSelect empIdCheck = new WtSqlSelect();
						
						empIdCheck.AddFromTable("employee");
						
						empIdCheck.AddSelectColumn("emp_key");
						empIdCheck.AddWhereCriteria("emp_id=" + empNum);
						
						if( m_CurrentEmp.EmpKey > 0)
						{
							empIdCheck.AddWhereCriteria("emp_key<>" + m_CurrentEmp.EmpKey);
						}

						empIdCheck.AddWhereCriteria("record_status=1");

						WtSqlResults idResult = empIdCheck.ExecuteSql();

						if (idResult.RowCount > 0)
						{
							_sqlTran.Rollback();
							MessageBox.Show("Employee ID must be unique. This employee ID is in use.", "Required Data Invalid");
							tbEmployeeID.Focus();
							tbEmployeeID.SelectAll();
							return false;					
						}

						// The ID is assigned only after range and uniqueness both pass.
						m_CurrentEmp.EmpId = empNum;
					}

					else
					{
						_sqlTran.Rollback();
						MessageBox.Show("Employee ID is required.", "Required Data Missing");
						tbEmployeeID.Focus();
						return false;
					}

					tbFirstName.Text = tbFirstName.Text.Trim();
					tbLastName.Text = tbLastName.Text.Trim();
					tbMiddle.Text = tbMiddle.Text.Trim();

					if (tbFirstName.Text.Length > 0)
					{
						m_CurrentEmp.EmpFname = tbFirstName.Text;
					}

					else
					{
						_sqlTran.Rollback();
						MessageBox.Show("Employee First Name is required.", "Required Data Missing");
						tbFirstName.Focus();
						return false;
					}

					if (tbLastName.Text.Length > 0)
					{
						m_CurrentEmp.EmpLname = tbLastName.Text;
					}

					else
					{
						_sqlTran.Rollback();
						MessageBox.Show("Employee Last Name is required.", "Required Data Missing");
						tbLastName.Focus();
						return false;
					}

					m_CurrentEmp.EmpMname = tbMiddle.Text;

					tbBadge.Text = tbBadge.Text.Trim();

					if (tbBadge.Text.Length > 0)
					{
						// This empNum is a separate local scoped to the badge block. It is used
						// only to reject non-numeric, zero or negative badges.
						decimal empNum = 0.0M;

						try
						{
							empNum = Convert.ToDecimal(tbBadge.Text);
						}

						catch (Exception ex)
						{
							_sqlTran.Rollback();
							MessageBox.Show("Badge Number Error: " + ex.Message, "Error");
							tbBadge.Focus();
							tbBadge.SelectAll();
							return false;
						}

						if (empNum <= 0)
						{
							_sqlTran.Rollback();
							MessageBox.Show("The badge number must be greater than 0.", "Badge Number Out Of Range");
							tbBadge.Focus();
							tbBadge.SelectAll();
							return false;
						}

						// In IsESI mode the badge is left-padded with zeros to 13 characters. For
						// example, "42" becomes "0000000000042" after eleven passes. A badge
						// already 13 or more characters long is left as is.
						if (Members.IsESI)
						{
							for (int i = tbBadge.Text.Length; i < 13; i++)
							{
								tbBadge.Text = "0" + tbBadge.Text;
							}
						}

						WtSqlSelect empNumCheck = new WtSqlSelect();

						empNumCheck.AddFromTable("employee");
						empNumCheck.AddSelectColumn("emp_key");
						// The comparison converts the stored badge_no to int, so zero-padded and
						// unpadded forms of the same number, such as "0000000000042" and "42",
						// count as duplicates.
						empNumCheck.AddWhereCriteria("CONVERT(int, badge_no)", "=", tbBadge.Text, true);
						empNumCheck.AddWhereCriteria("record_status=1");

						if (m_CurrentEmp.EmpKey > 0)
						{
							empNumCheck.AddWhereCriteria("emp_key<>" + m_CurrentEmp.EmpKey);
						}

						WtSqlResults empNumResult = empNumCheck.ExecuteSql();

						if (empNumResult.RowCount > 0)
						{
							_sqlTran.Rollback();
							MessageBox.Show("Badge Number must be unique. This Badge Number is in use.", "Required Data Invalid");
							tbBadge.Focus();
							tbBadge.SelectAll();
							return false;
						}

						// The previous badge is kept so that, after the update, fingerprint rows
						// stored under the old number can be moved to the new one. Whitespace
						// differences alone do not count as a change.
						employeeBadgeNo = m_CurrentEmp.BadgeNo;
						m_CurrentEmp.BadgeNo = tbBadge.Text;

						if (employeeBadgeNo.Trim() != m_CurrentEmp.BadgeNo.Trim())
							bBadgeHasChanged = true;
					}

					else
					{
						_sqlTran.Rollback();
						MessageBox.Show("Badge number is required.", "Required Data Missing");
						tbBadge.Focus();
						tbBadge.SelectAll();
						return false;
					}

					// GetDept and GetGroup return 0 when nothing usable is selected, and 0 is
					// treated as missing.
					m_CurrentEmp.DeptId = GetDept();

					if (m_CurrentEmp.DeptId == 0)
					{
						_sqlTran.Rollback();
						MessageBox.Show("Department is required.", "Required Data Missing");
						cbDepartment.Focus();
						return false;
					}

					int iGroup = GetGroup();
					if ( iGroup == 0)
					{
						_sqlTran.Rollback();
						MessageBox.Show("Group is required.", "Required Data Missing");
						cbGroup.Focus();
						return false;
					}

					// A group change is flagged here. After the commit, it triggers the success
					// message and the dialog that reapplies the timecard schedule.
					if ( m_CurrentEmp.GroupId != iGroup )
						m_bNewGroup = true;

					m_CurrentEmp.GroupId = iGroup;

					m_CurrentEmp.ManagerKey = ((WtDualObject)cbSupervisor.Items[cbSupervisor.SelectedIndex]).Id;
					m_CurrentEmp.OfficePhone = tbOfficePhone.Text.Trim();

					// An end date at or below MinSqlDateTime counts as "not set" and always
					// passes. Otherwise the start must not be later than the end. For example, a
					// start of March 1 with an end of February 1 is rejected.
					if ( dtEndDate.Value <= Members.MinSqlDateTime || dtStartDate.Value <= dtEndDate.Value )
					{
						// DateTime.MinValue cannot be stored in a SQL Server datetime column, so
						// an unset picker value is stored as MinSqlDateTime instead. The same
						// mapping is used for the termination, review and birth dates.
						if ( dtStartDate.Value > DateTime.MinValue )
							m_CurrentEmp.StartDate = dtStartDate.Value;
						else
							m_CurrentEmp.StartDate = Members.MinSqlDateTime;
						if ( dtEndDate.Value > DateTime.MinValue )
							m_CurrentEmp.TerminationDate = dtEndDate.Value;
						else
							m_CurrentEmp.TerminationDate = Members.MinSqlDateTime;
					}
					else
					{
						_sqlTran.Rollback();
						MessageBox.Show( "The End Date must be after the Start Date", "Invalid Data" );
						dtEndDate.Focus();
						return false;
					}


					// The same rule applies to the next review date: unset passes, and a set date
					// must not be earlier than the start date.
					if (dtNextReview.Value <= Members.MinSqlDateTime || dtStartDate.Value <= dtNextReview.Value)
					{
						if (dtNextReview.Value > DateTime.MinValue)
							m_CurrentEmp.NextReview = dtNextReview.Value;
						else
							m_CurrentEmp.NextReview = Members.MinSqlDateTime;
					}
					else
					{
						_sqlTran.Rollback();
						MessageBox.Show("The Next Review Date must be after the Start Date", "Invalid Data");
						dtEndDate.Focus();
						return false;
					}

					tbUserID.Text = tbUserID.Text.Trim();

					// PCPunch view is stored as 0 or 1, and enabling it requires a login name.
					m_CurrentEmp.EmpPcpunchView = 0;

					if (cbAllow.Checked == true)
					{
						m_CurrentEmp.EmpPcpunchView = 1;

						if (tbUserID.Text.Length == 0)
						{
							_sqlTran.Rollback();
							MessageBox.Show("A login name and password is required for PCPunch access.", "PCPunch Requires Security");
							tbUserID.Focus();
							return false;
						}
					}

					// Status codes: "I" for inactive, "L" for leave, and "A" for everything else,
					// including active.
					if (rbInactive.Checked == true)
					{
						m_CurrentEmp.Status = "I";
					}

					else if (rbLeave.Checked == true)
					{
						m_CurrentEmp.Status = "L";
					}

					else
					{
						m_CurrentEmp.Status = "A";
					}

					// Every fingerprint row stored under this badge has its enabled flag set to
					// match the Active radio button. Failures here are only logged, and the save
					// continues.
					WtBioFingerPrints bioprintsSqlCheck = new WtBioFingerPrints();
					bioprintsSqlCheck.AddKeyField("badge_no");
                    try
                    {
                        int badgeCheckInFps = -1;
                        // The badge is parsed again because it is a string field that ESI padding
                        // may have changed. Badges that do not parse as an int, or that are
                        // 999999999 or more, skip this fingerprint update.
                        if(int.TryParse(m_CurrentEmp.BadgeNo, out badgeCheckInFps) && badgeCheckInFps < 999999999) //somewhat duplicate checking earlier but handles strings not just ints
                        {
                            bioprintsSqlCheck.BadgeNo = badgeCheckInFps;
                            WtBioFingerPrints[] theseBadgesRecords = bioprintsSqlCheck.RetrieveArray();
                            for (int i = 0; i < theseBadgesRecords.Length; i++)
                            {
                                // Each print is re-read by its own fp_id before the update, so
                                // only that row is changed.
                                WtBioFingerPrints printRowToEdit = new WtBioFingerPrints();
                                printRowToEdit.AddKeyField("fp_id");
                                printRowToEdit.FpId = theseBadgesRecords[i].FpId;
                                if (printRowToEdit.Retrieve())
                                {
                                    if (rbActive.Checked)
                                        printRowToEdit.UserEnabled = true;
                                    else
                                        printRowToEdit.UserEnabled = false;

                                    printRowToEdit.Update();
                                }
                                else
                                    WaspLogger.Log(WtLogLevel.error, "Error setting print enabled / disabled print:" + printRowToEdit.FpId);
                            }
                        }
                    }
                    catch(Exception innerEx)
                    {
                        WaspLogger.Log(WtLogLevel.error, "Excpetion setting print enabled / disabled" + innerEx.Message);
                    }

                    cbJobTitle.Text = cbJobTitle.Text.Trim();

					m_CurrentEmp.EmpJobDescription = cbJobTitle.Text.Trim();

					if (cbTimeZones.SelectedIndex > -1)
					{
						m_CurrentEmp.BaseTimeZone = GetTimeZoneKeyFromIndex(cbTimeZones.SelectedIndex, cbTimeZones);
					}

					//  check if login exists

					if (tbUserID.Text.Length > 0)
					{
						WtSqlSelect loginCheck = new WtSqlSelect();

						loginCheck.AddFromTable("employee");
						loginCheck.AddSelectColumn("emp_key");
						// Single quotes are doubled because the login text is placed directly
						// inside a SQL string literal. For example, O'Neil becomes O''Neil.
						loginCheck.AddWhereCriteria("emp_login='" + tbUserID.Text.Replace("'", "''") + "'");
						
						if( m_CurrentEmp.EmpKey > 0)
						{
							loginCheck.AddWhereCriteria("emp_key<>" + m_CurrentEmp.EmpKey);
						}

						loginCheck.AddWhereCriteria("record_status=1");

						WtSqlResults loginResult = loginCheck.ExecuteSql();

						if (loginResult.RowCount > 0)
						{
							_sqlTran.Rollback();
							MessageBox.Show("Employee Login must be unique. This employee Login is in use.", "Required Data Invalid");
							tbUserID.Focus();
							tbUserID.SelectAll();
							return false;					
						}
					}

					// An empty login is stored as an empty string, which the security rules below
					// treat as "no login".
					m_CurrentEmp.EmpLogin = tbUserID.Text;

					//   delete from ui settings if the security has changed

					if (((WtDualObject)cbSecurity.Items[cbSecurity.SelectedIndex]).Id != m_CurrentEmp.EmpSecuritylevel)
					{
						WtSqlCmd deleteFromUI = new WtSqlCmd();

						deleteFromUI.AddTable("ui_settings");

						deleteFromUI.AddWhereCriteria("@key", "user_id", "=", m_CurrentEmp.EmpKey);

						deleteFromUI.ExecuteDelete(oTran, _sqlTran);

						// validate whether this is the last admin 
						// and we are setting this person to a non-Admin account
						if(m_CurrentEmp.EmpSecuritylevel == 1 && ((WtDualObject)cbSecurity.Items[cbSecurity.SelectedIndex]).Id >= 2)
						{
							// Globals are re-read so the login-required flag reflects the current
							// database setting.
							Members.PopulateGlobals();
							if(Members.m_Globals.SysLogonReq == 1)
							{
								WtSqlSelect admincheck = new WtSqlSelect();
								admincheck.AddFromTable("employee");
								admincheck.AddSelectColumn("count(emp_key) as 'admincount'");
								admincheck.AddWhereCriteria("emp_securitylevel", "=", 1);
								admincheck.AddWhereCriteria("record_status", "=", 1);
				
								WtSqlResults rsltadmcount = admincheck.ExecuteSql();

								if (rsltadmcount.RowCount > 0)
								{
									// The first column of the first row holds the count returned
									// by count(emp_key).
									int admcount = rsltadmcount.GetValueAsInt(0, 0);

									if (admcount == 1)
									{
										MessageBox.Show("This system is set up to require login. The selected employee is the last employee with admin rights. You must turn off login required before the last admin can be deleted or you must set up another employee as admin.", "Can't Archive.");
										cbSecurity.Focus();
										return false;
									}

								}
							}
						}
					}

					//   check security level

					m_CurrentEmp.EmpSecuritylevel = ((WtDualObject)cbSecurity.Items[cbSecurity.SelectedIndex]).Id;

					// a manager or admin has to have password and login
					if (m_CurrentEmp.EmpSecuritylevel < 3)
					{
						if (tbUserID.Text.Length <= 0)
						{
							_sqlTran.Rollback();
							MessageBox.Show("If you are setting up a Manager or Admin you must set a login and password", "Security Validation Error");
							tbUserID.Focus();
							tbUserID.SelectAll();
							return false;					
						}
					}
					//   encrypt the password (new)

					if (tbUserID.Text.Length > 0)
					{
						// Whenever a login is set, a password must be entered and confirmed on
						// this save. A blank password is rejected even for an existing employee.
						tbPassword.Text = tbPassword.Text.Trim();
						tbVerify.Text = tbVerify.Text.Trim();

						if (tbPassword.Text.Length > 0)
						{
							if (tbPassword.Text == tbVerify.Text)
							{
								// VerifyPassword checks the password against the server's policy
								// and returns 0 when it passes. Codes 1 to 7 map to the specific
								// failure messages below.
								int iPolicyCheck = Members.m_RemoteObject.VerifyPassword(Members.m_RemoteObject.GetPasswordPolicy(), tbUserID.Text.Trim(), tbPassword.Text);

								if (iPolicyCheck == 0)
                                {
                                    // Only the encrypted form is stored on the employee record.
                                    m_CurrentEmp.EmpPassword = Members.m_RemoteObject.EnCrypt(tbPassword.Text);
                                }
								else
								{
									if (iPolicyCheck == 1)
									{
										System.Windows.Forms.MessageBox.Show(@"Password policy check failed. Invalid password length.");
									}
									else if (iPolicyCheck == 2)
									{
										System.Windows.Forms.MessageBox.Show(@"Password policy check failed. Invalid number of numbers.");
									}
									else if (iPolicyCheck == 3)
									{
										System.Windows.Forms.MessageBox.Show(@"Password policy check failed. Invalid number of symbols.");
									}
									else if (iPolicyCheck == 4)
									{
										System.Windows.Forms.MessageBox.Show(@"Password policy check failed. Invalid number of upper case letters.");
									}
									else if (iPolicyCheck == 5)
									{
										System.Windows.Forms.MessageBox.Show(@"Password policy check failed. Invalid number of lower case letters.");
									}
									else if (iPolicyCheck == 6)
									{
										System.Windows.Forms.MessageBox.Show(@"Password policy check failed. The password cannot contain the username.");
									}
									else if (iPolicyCheck == 7)
									{
										System.Windows.Forms.MessageBox.Show(@"There was an error setting the user password. Password change failed.");
									}
									
									// Any non-zero policy code ends the save here with false.
									return false;
								}
							}
							else
							{
								_sqlTran.Rollback();
								MessageBox.Show("The password and verify password do not match.", "Password Validation Error");
								tbVerify.Focus();
								tbVerify.SelectAll();
								return false;					
							}
						}
						else
						{
							_sqlTran.Rollback();
							MessageBox.Show("If you are setting a User ID, the password can not be blank.", "Password Validation Error");
							tbPassword.Focus();
							tbPassword.SelectAll();
							return false;					
						}
                    }

					// Each approval and export flag is reset to false first, so unchecking a box
					// clears a stored true value.
					m_CurrentEmp.NeverExportPayroll = false;
					if (cbNeverExport.Checked == true)
					{
						m_CurrentEmp.NeverExportPayroll = true;
					}

					m_CurrentEmp.ApprovalRequired = false;
					if (cbEmployeeApproval.Checked == true)
					{
						m_CurrentEmp.ApprovalRequired = true;
					}

					m_CurrentEmp.ManagerApprovalRequired = false;
					if (cbManagerApproval.Checked == true)
					{
						m_CurrentEmp.ManagerApprovalRequired = true;
					}

					m_CurrentEmp.ApprovalOnOvertimeOnly = false;
					if (cbOvertimeApproval.Checked == true)
					{
						m_CurrentEmp.ApprovalOnOvertimeOnly = true;
					}

					// The pay type is stored as "1" for hourly and "0" for salaried. A change sets
					// m_bPayTypeChanged, which triggers the timecard update dialog after the
					// commit.
					String sHourly;

					if (rbHourly.Checked == true)
					{
						sHourly = "1";
					}

					else
					{
						sHourly = "0";
					}

					if ( m_CurrentEmp.HourlyEmp != sHourly )
						m_bPayTypeChanged = true;

					m_CurrentEmp.HourlyEmp = sHourly;

					// Full-time is stored as "F", and anything else as "P".
					if (rbFullTime.Checked == true)
					{
						m_CurrentEmp.FullTimeEmp = "F";
					}
					else
					{
						m_CurrentEmp.FullTimeEmp = "P";
					}

					m_CurrentEmp.SsNumber = tbSSN.Text.Trim();
					m_CurrentEmp.Street = tbAddress1.Text.Trim();
					m_CurrentEmp.Street2 = tbAddress2.Text.Trim();
					m_CurrentEmp.City = tbCity.Text.Trim();
					m_CurrentEmp.State = tbState.Text.Trim();
					m_CurrentEmp.ZipCode = tbZip.Text.Trim();
					m_CurrentEmp.Phone = tbPhone.Text.Trim();
					m_CurrentEmp.Email = tbEmail.Text.Trim();
					m_CurrentEmp.EmpCountry = tbCountry.Text.Trim();

					// A birth date of today or later is rejected, and the Personal tab is shown.
					if( dtBirthDate.Value >= DateTime.Today )
					{
						MessageBox.Show("Birth Date should be less than the current date.",
							"WaspTime",
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);

						tabControl.TabPages["tabPersonal"].Show();
						dtBirthDate.Focus();
						return false;
					}

					if ( dtBirthDate.Value > DateTime.MinValue )
						m_CurrentEmp.BirthDate = dtBirthDate.Value;
					else
						m_CurrentEmp.BirthDate = Members.MinSqlDateTime;

					// Gender is stored as "M" when Male is checked, and as "F" otherwise.
					m_CurrentEmp.Race = GetRace();

					if (rbMale.Checked == true)
					{
						m_CurrentEmp.Gender = "M";
					}
					else
					{
						m_CurrentEmp.Gender = "F";
					}

					m_CurrentEmp.EmergencyContactInfo = tbContact.Text.Trim();

					//   if saving an employee that already exists, delete 
					//   if security has changed

					if (m_CurrentEmp.EmpKey > 0)
					{
						try
						{
							// The previous level stays -1 when the stored row cannot be read,
							// which forces the UI settings to be deleted.
							int previousSecurityLevel = -1;
							WtEmployee empCheck = new WtEmployee();

							empCheck.AddKeyField("emp_key");
							empCheck.EmpKey = m_CurrentEmp.EmpKey;
							if (empCheck.Retrieve( oTran, _sqlTran) == true)
							{
								previousSecurityLevel = empCheck.EmpSecuritylevel;
							}

							if (m_CurrentEmp.EmpSecuritylevel != previousSecurityLevel)
							{
								WtUISettings uiCheck = new WtUISettings();
								uiCheck.AddKeyField("user_id");
								uiCheck.UserId = m_CurrentEmp.EmpKey;
								uiCheck.Delete(oTran, _sqlTran);
							}
						}

						catch (Exception ex)
						{
							// A database error while deleting UI settings cancels the whole save
							// after it is logged.
							MessageBox.Show("Operation Cancelled: Error while deleting from UI settings database table. " + 
								"We were deleting from this table for this user because of the change " + 
								"in the security level, and a database error occured. Please see log " + 
								"file for details.", 
								"WaspTime", 
								MessageBoxButtons.OK, 
								MessageBoxIcon.Error);
							WaspLogger.Log(WtLogLevel.error, "Error deleting from UI settings in the save() function of pre-existing employee, region " + 
								"security_UI_settings, detail: " + ex.Message);
							_sqlTran.Rollback();
							return false;
						}
					}

					// firstTimeSave becomes true only on the existing-employee branch below. The
					// license check uses it to decide whether the clock selection rows are all
					// marked.
					bool firstTimeSave = false;

					// This key starts as the existing employee's key. For a new employee it is
					// replaced by the identity value returned from the insert, and the attachments
					// and clock assignments use it.
					int zkempkeysToModify = m_CurrentEmp.EmpKey;   //might differ if we saved a new emp
					bool culpritIsToBigEmpBadge = false;

					int iBadgenoAsInt = -1;
					if (hasAtLeastOneActiveZKclock)
					{
						// ZK clocks accept badges of at most 9 digits. For example, "1234567890"
						// parses but exceeds 999999999, and "12345678901" fails int.TryParse.
						// Either case asks the user whether to continue without pushing the
						// employee to the clocks.
						if( !int.TryParse(m_CurrentEmp.BadgeNo, out iBadgenoAsInt) || iBadgenoAsInt > 999999999)
						{
							culpritIsToBigEmpBadge = true;
							if (System.Windows.Forms.MessageBox.Show(WtLanguageStrings.FORM_EMPLOYEE_BADGELENGTHOVERNINE, "WaspTime", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.Cancel)
							{
								tabControl.TabPages["TabManage"].Show();
								tbBadge.Focus();
								return false;
							}
							// This flag suppresses every later clock assignment, fingerprint
							// download and upload for this save.
							noClockBecauseBadge9digits = true;
							WaspLogger.Log(WtLogLevel.warning, "User elected to save a larger badge number than 9 digits. This employee will not be pushed to any zk clocks as we currently limit those 9 digits.");
						}

						// Badges of 65535 or more also prompt when older fingerprint clock models
						// are present. This prompt is skipped when the 9-digit prompt has already
						// been shown.
						if (iBadgenoAsInt >= 65535 && haveAtLeastOneOldFP(oTran, _sqlTran) && !culpritIsToBigEmpBadge)     //65535
						{
							if (System.Windows.Forms.MessageBox.Show("The selected badge number is greater than 65534 and you have at least one B1000 or B1100 clock. These clock types are restricted to badges smaller than 65535.", "WaspTime", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Warning) == DialogResult.Cancel)
							{
								tabControl.TabPages["TabManage"].Show();
								tbBadge.Focus();
								return false;
							}
						}
					}

					if (m_CurrentEmp.EmpKey > 0)
					{
						// Rate history and notes are written before the employee update, in the
						// same transaction.
						ProcessEmpRateHistory(m_CurrentEmp.EmpKey, oTran, _sqlTran);
						ProcessEmpNotes(m_CurrentEmp.EmpKey, oTran, _sqlTran);

						m_CurrentEmp.Update(oTran, _sqlTran);
						m_CurrentEmp.Retrieve(oTran, _sqlTran);  // make the database generated fields current
						m_CurrentEmp.ClearDirty();

						// When a previously set badge changes, fingerprint rows already stored
						// under the new number are deleted. Rows under the old number are then
						// renumbered to the new badge.
						if (bBadgeHasChanged && employeeBadgeNo.Length > 0)
						{
							WtSqlCmd deleteFromBF = new WtSqlCmd();

							deleteFromBF.AddTable("bioscan_fingerprints");

							deleteFromBF.AddWhereCriteria("badge_no", "=", m_CurrentEmp.BadgeNo);

							deleteFromBF.ExecuteDelete();

							WtSqlCmd updateBF = new WtSqlCmd();

							updateBF.AddTable("bioscan_fingerprints");

							updateBF.AddColumnValue("badge_no", m_CurrentEmp.BadgeNo);

							int intConversion = -1;
							// The old badge is matched as an int when it parses, and as the raw
							// string otherwise.
							if (!int.TryParse(employeeBadgeNo, out intConversion))
							{
								//  this is probably a waste as they shouldn't even get to this point
								//  if their old badge was invalid in clock world.

								WaspLogger.Log(WtLogLevel.warning, "Potential Error trying to change badge number before database updates for bioscan_fingerprints table: old badge was invalid.");
								updateBF.AddWhereCriteria("OldBadge", "badge_no", "=", employeeBadgeNo);
							}
							else
							{
								updateBF.AddWhereCriteria("OldBadge", "badge_no", "=", intConversion);
							}

							try
							{
								updateBF.ExecuteUpdate();
							}
							catch (System.Exception ex)
							{
								WaspLogger.Log(WtLogLevel.error, "Error saving employee badge number, (error updating old badge number to new badge number in bioscan_fingerprints) - sql failed: " + ex.Message);
								System.Windows.Forms.MessageBox.Show("Error updating badge in database, please see log file for details", "WaspTime", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
								_sqlTran.Rollback();
								tbBadge.Focus();
								return false;
							}

							System.Windows.Forms.MessageBox.Show("Since the badge number for this employee has changed, there may now exist records on the clock which do not match WaspTime. We recommend you run the clock utility to remove these unmatched records from your clock(s).", "WaspTime");
							// This marks the clocks as needing an upload after the commit.
							m_bDirtyclock = true;
						}
						firstTimeSave = true;
					}
					else
					{
						// Keys are cleared and emp_key is set to null, so the database generates
						// the identity value. The insert result returns that value in its first
						// cell.
						m_CurrentEmp.ClearKeys();
						m_CurrentEmp.IdentityColumn = "emp_key";
						m_CurrentEmp.NullColumn("emp_key");
						WtSqlResults result = m_CurrentEmp.Insert(oTran, _sqlTran);
						// Leaving the record dirty interferes with the update that follows; this
						// is the reason ClearDirty is called straight after the insert.
						m_CurrentEmp.ClearDirty();  // leaving dirty messes up update below
						int itemp = (int)Convert.ToInt32(result.GetValueAsString(0, 0));

						ProcessEmpRateHistory(itemp, oTran, _sqlTran);
						ProcessEmpNotes(itemp, oTran, _sqlTran);

						zkempkeysToModify = itemp;
					}

                    #region attachments
                    //VALID: Save the attachment list.
                    try
                    {
                        //set the default file.
                        int attCount = curEmployeesAttachments.Count;
                        int i = 0;
                        
                        // Only the attachment whose file name equals the default file name gets
                        // IsDefault. Every attachment is then bound to this employee's key and
                        // saved.
                        for (; i < attCount; i++)
                        {
                            if (curEmployeesAttachments[i].FileName == curEmpDefaultFilename)
                                curEmployeesAttachments[i].IsDefault = true;
                            else
                                curEmployeesAttachments[i].IsDefault = false;

                            curEmployeesAttachments[i].AttachId = zkempkeysToModify;
                            curEmployeesAttachments[i].AttachType = "employee";
                            curEmployeesAttachments[i].UpdateRecord();
                        }

                        //delete all the attachments that were deleted.
                        i = 0;
                        // Attachments removed in the form are deleted, and the pending delete list
                        // is replaced with an empty collection.
                        attCount = curEmpDeleteAttachList.Count;
                        for (; i < attCount; i++)
                        {
                            curEmpDeleteAttachList[i].DeleteRecord();
                        }
                        curEmpDeleteAttachList = new global::NorlaNor.Attachments.WtAttachmentRulesCollection();

                        //populate the new serial numbers (if this is a new employee).
                        if (m_CurrentEmp.EmpKey == -1)
                        {
                            curEmployeesAttachments = new global::NorlaNor.Attachments.WtAttachmentRulesCollection();
                            setupAttachments();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // A failure on attachments is reported and logged, but the employee save
                        // itself continues.
                        MessageBox.Show("Failed to save the employee attachments to the database.",
                                        "Database Error",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                        WaspLogger.Log(WtLogLevel.error, ex.Message);
                    }
        #endregion

					if (hasAtLeastOneActiveZKclock)
					{
						WtBioFingerPrints teachClocksByThisRecord = new WtBioFingerPrints();
						teachClocksByThisRecord.AddKeyField("badge_no");
						teachClocksByThisRecord.AddKeyField("finger_index");
						// Finger index -1 marks the header record for the badge, not an actual
						// print.
						teachClocksByThisRecord.FingerIndex = -1; //this is a preheader, don't teach; teach off the fps, not empkeys.

						int teachParsed = -1;
						// A badge that is not an int, or is negative, aborts the save before any
						// clock data is written.
						if (!int.TryParse(tbBadge.Text, out teachParsed) || teachParsed <= -1)
						{
							System.Windows.Forms.MessageBox.Show(WtLanguageStrings.FORM_EMPLOYEE_MSG_INVALID_BADGE, WtLanguageStrings.FORM_EMPLOYEE_MSGTITLE_INTEGRITY_CHECK);
							_sqlTran.Rollback();
							return false;
						}
						teachClocksByThisRecord.BadgeNo = teachParsed;
						// The badge is remembered as the current clock badge for later
						// comparisons.
						previousBadgeNo = Convert.ToInt32(tbBadge.Text);

						if (hasAtLeastOneActiveZKclock && curEmpIsActiveUnarchived && !noClockBecauseBadge9digits)
						{
							// The clock password and its confirmation must match before clock
							// assignments are written from the grid.
							if (txtClockPassword.Text != txtClockVerifyPassword.Text)
							{
								System.Windows.Forms.MessageBox.Show(WtLanguageStrings.FORM_EMPLOYEE_MSG_INVALID_PW, WtLanguageStrings.FORM_EMPLOYEE_MSGTITLE_INTEGRITY_CHECK, MessageBoxButtons.OK, MessageBoxIcon.Error);
								txtClockPassword.Focus();
								_sqlTran.Rollback();
								return false;
							}

							UpdateEmployeeClocksFromGrid(oTran, _sqlTran, zkempkeysToModify);
						}
						//this next will always try to update fps based on clocks.
						insertUpdateBioscanFingerprints(oTran, _sqlTran, teachClocksByThisRecord, teachParsed);
					}

					WtEmployee empUpdatedGroup = new WtEmployee();
                    if (EmployeeWorkLinkRules.GenerateWorkPairsTable(oTran, _sqlTran, ref empUpdatedGroup) == false)
					{
						//attempt to set a supervisor on this employee failed for some reason
						//somewhere down the line we're describing a self-dependent or cyclic 
						//setup. For example  EMPX <-- supervises --> EMPY and we're now trying 
						//to setup X <-- supervises --> Y So if we looked at this graph:
						//X <-----
						//|       |
						//\/      |
						//Y--------
						//this is a cyclic dependency. Or if we just added an employee "ZZZ1Z" and 
						//then attempted to create EMP1 <-- supervises --> ZZZ1Z and then
						//ZZZ1Z <-- supervises --> EMP1 => self dependent
						_sqlTran.Rollback();
						string error = "Error setting employee supervisor. An error occurred, or a cyclic dependency was detected. This happens for example when an employee X is set to work for employee Y works for employee X. Select a different supervisor from the list.";
						// When the rules identify the employee in the cycle, its ID and a name in
						// the form "Last First, Middle" are added to the message.
						if (empUpdatedGroup.EmpKey > 0)
						{
							string empId = empUpdatedGroup.EmpId.ToString();
							string empName = "";

							if (string.IsNullOrEmpty(empUpdatedGroup.EmpMname))
								empName = string.Concat(empUpdatedGroup.EmpLname, " ", empUpdatedGroup.EmpFname);
							else
								empName = string.Concat(empUpdatedGroup.EmpLname, " ", empUpdatedGroup.EmpFname, ", ", empUpdatedGroup.EmpMname);
							error += string.Format("\n\nCyclic dependency for:\nEmployee ID: {0}\nEmployee Name: {1}", empId, empName);
						}
						MessageBox.Show(error, WtLanguageStrings.FORM_EMPLOYEE_MSGTITLE_INTEGRITY_CHECK);
						// The supervisor selection is reset to the first entry, so the user has to
						// pick again.
						cbSupervisor.SelectedIndex = 0;
						cbSupervisor.Focus();
						return false;
					}

					//note you have to do this because of the possibility of attaching
					//an employee to a job other than DEFAULT.
					ProcessEmpJobRateHistory(zkempkeysToModify, oTran, _sqlTran);

					// Both license checks query inside the transaction, so they include the row
					// just inserted or updated.
					bool canSetAsEmployee = EmployeeRules.CheckAllowedLicensesEmployees(oTran,_sqlTran);
					bool canSetAsManager = EmployeeRules.CheckAllowedLicensesManagers(oTran,_sqlTran);

					bool enoughLicenses = false;
					// Levels below 3 (manager or admin) need both an employee license and a
					// manager license. Other levels need only an employee license.
					if (firstTimeSave)
					{
						if (m_CurrentEmp.EmpSecuritylevel < 3)
						{
							enoughLicenses = canSetAsEmployee && canSetAsManager;
						}
						else
						{
							enoughLicenses = canSetAsEmployee;
						}
					}
					else
					{
						if (m_CurrentEmp.EmpSecuritylevel < 3)
							enoughLicenses = canSetAsEmployee && canSetAsManager;
						else
							enoughLicenses = canSetAsEmployee;

						// On the new-employee path, every clock in the selection table is marked,
						// so the employee goes to all clocks.
						if (hasAtLeastOneActiveZKclock && curEmpIsActiveUnarchived)
						{
							for (int i = 0; i < m_DT_clockSelection.Rows.Count; i++)
							{
								m_DT_clockSelection.Rows[i][" "] = true;
							}
						}
					}

					if (!enoughLicenses)
					{
						bResult = false;
						// This exception is caught by the general handler below, which logs it,
						// shows the message and rolls back.
						throw new System.Exception(string.Format("Out of licenses.  Please go to the Help and About menu to view your licenses"));
					}

					//download fingerprints from at least one selected clock, update techedids.
					if (hasAtLeastOneActiveZKclock && curEmpIsActiveUnarchived && !noClockBecauseBadge9digits)
					{
						// The badge is read as an int for the clock work. frozenTime records the
						// moment the download starts.
						int culpritBadge = getBadgenoAsInt();
						frozenTime = DateTime.Now;

						if (ckboxEnroll.Checked)
						{
							//although the functions do this, just stating here.
							//The thing is we don't want to be stuck here loading, if someone just wanted 
							//to change the pay type.  In that case, we expect to sync to clock but we don't
							//want to wait for it as folks run operations in the background.
							Cursor.Current = Cursors.WaitCursor;
							// The background helper runs fptoDb against the open transaction while
							// a cancelable progress window is shown.
							bhelper = new Pelmevia.ClockUtility.backgroundHelper(oTran, _sqlTran, culpritBadge, frozenTime, allActiveClocks, (cboxEnroll.SelectedItem as ComboBoxItem).Value);
							bhelper.CurSqlWorker = new Pelmevia.ClockUtility.backgroundHelper.launchCurrentSqlWorker(fptoDb);
							bhelper.prepWaitup(
								WtLanguageStrings.FORM_EMPLOYEE_PROGRESS_GETFPS,
								WtLanguageStrings.FORM_EMPLOYEE_PROGRESS_GETFPS_TITLE,
								WtLanguageStrings.WAIT_EARLYTERM_COMP_NODB,
								true //<<cancelable for this one.
							);

							//check the result of this operation (syncing to database).
							if (!fpToDB_success || bhelper.WorkerThread.CancellationPending)
							{
								try
								{
									if (bhelper.WorkerThread.CancellationPending)
										WaspLogger.Log(WtLogLevel.verbose, "User canceled fingerprint download. Any uploading to clocks will be with pre-existing database values (cancel causes a rollback of the current operations).");

									_sqlTran.Rollback();
								}
								catch (Exception e)
								{
									WaspLogger.Log(WtLogLevel.error, "Possbile error or rollback of terminated sql tran in Save() after failed or canceled fingerprint download. System msg: " + e.Message);
								}
								Cursor.Current = Cursors.Default;
								return false;
							}
						}
					}

					// The form is marked clean and the transaction committed. Only then are the
					// new-notes list cleared and the clock upload and timecard dialogs run, so
					// those steps see saved data.
					SetDirty(false);
					_sqlTran.Commit();

					m_NewNotes.Clear();

					SetDirty(false);

					if ( m_bNewGroup || m_bPayTypeChanged )
						MessageBox.Show( WtLanguageStrings.SUCCESS_EMPLOYEE_SAVED, Text, MessageBoxButtons.OK, MessageBoxIcon.Information );

					if (hasAtLeastOneActiveZKclock && curEmpIsActiveUnarchived && !noClockBecauseBadge9digits)
					{   //pull changes from generic practice grid make them employees zk fp table.
						int culpritBadge = getBadgenoAsInt();
						// Uploading runs only when something clock-related changed, either the
						// dirty flag set on a badge change or a changed checkbox in the clock
						// grid.
						if (m_bDirtyclock || gridHasADirtyCheckbox())
						{
							bool isFirstSave = m_CurrentEmp.EmpKey <= 0;

                            //the function that makes the employee updates
                             uploadClockData(culpritBadge, bBadgeHasChanged, isFirstSave);

							m_bDirtyclock = false;
						}
					}

					// The insert does not write the new key back to m_CurrentEmp, so after saving
					// a new employee the key is still 0 or less. The form is then reset for
					// another entry, with the ID advanced by one; for example, saving ID 105
					// leaves 106.
					if( m_CurrentEmp.EmpKey <= 0 )
					{
						m_CurrentEmp.EmpId = m_CurrentEmp.EmpId + 1;
						m_CurrentEmp.EmpLname = "";
						m_CurrentEmp.EmpFname = "";
						m_CurrentEmp.EmpMname = "";
						m_CurrentEmp.BadgeNo = "";
						m_CurrentEmp.BirthDate = Members.MinSqlDateTime;
						m_CurrentEmp.Email = "";
						m_CurrentEmp.EmergencyContactInfo = "";
						m_CurrentEmp.EmpLogin = "";
						m_CurrentEmp.EmpPassword = "";
						m_CurrentEmp.OfficePhone = "";
						m_CurrentEmp.Phone = "";
						m_CurrentEmp.SsNumber = "";
						m_CurrentEmp.Street = "";
						m_CurrentEmp.Street2 = "";
						m_CurrentEmp.ZipCode = "";
						m_CurrentEmp.City = "";

						LoadEmployee(-1);
						tbLastName.Focus();
					}

					if ( m_bNewGroup || m_bPayTypeChanged )
					{
						// The regroup dialog applies only to an employee that already exists.
						if ( m_CurrentEmp.EmpKey > 0 )
						{
							EmployeeApplyGroupChange dlg = new EmployeeApplyGroupChange();

							if ( m_bPayTypeChanged && m_bNewGroup )
							{
								dlg.Label1Text = WtLanguageStrings.EMPLOYEE_PAYANDGROUP_CHANGED_LABEL;
								dlg.Text = WtLanguageStrings.EMPLOYEE_PAYANDGROUP_CHANGED_TITLE;
							}
							else if ( m_bPayTypeChanged )
							{
								dlg.Label1Text = WtLanguageStrings.EMPLOYEE_PAYRATE_CHANGED_LABEL;
								dlg.Text = WtLanguageStrings.EMPLOYEE_PAYRATE_CHANGED_TITLE;
							}

							dlg.ShowDialog();

							List<int> empKeys = new List<int>(new int[] { m_CurrentEmp.EmpKey });
							// The dialog's pay-period number sets how far back the group schedule
							// is reapplied. Timecards are updated for one more period than the
							// number chosen.
							GroupRules.UpdateTimecardSchedule(m_CurrentEmp.GroupId, empKeys, (int)dlg.numPP.Value, null, null);
							TimecardUpdateRules.UpdateTimecardsEmployee(m_CurrentEmp.EmpKey, (int)dlg.numPP.Value + 1);
						}
					}

					// Both change flags are cleared, so the next save starts fresh.
					m_bNewGroup = false;
					m_bPayTypeChanged = false;
				}

				return bResult;
			}
			catch (WtDbException ex)
			{
				int nErrNo = ex.GetErrorNumber();

				// Handling errors
				switch (nErrNo)
				{
					case 1008:        // record updated since we started editing it
					{
						// SqlTransaction.Connection is null once the transaction has been
						// committed or rolled back. This check avoids a second rollback, which
						// would throw.
						if (_sqlTran.Connection != null)
							_sqlTran.Rollback();

						WaspLogger.Log(WtLogLevel.error, "errno=" + ex.GetErrorNumber() +
							"; Error Description=" + ex.Message);

						DialogResult result = MessageBox.Show(WtLanguageStrings.ERROR_MSG_HANDLE_RECORD_UPDATED_SINCE_EDIT_START,
							WtLanguageStrings.ERROR_ERROR,
							MessageBoxButtons.YesNoCancel,
							MessageBoxIcon.Warning);

						switch (result)
						{
							// Do not save changed employee
							case DialogResult.Cancel:
								// Cancel discards the edits and closes the form. No reloads the
								// employee from the database.
								SetDirty(false);
								Close();
								return bResult;

							// Load new employee data from database
							case DialogResult.No:
								SetDirty(false);
								LoadEmployee(m_CurrentEmp.EmpKey);
								return bResult;

							// Save changes overwriting others
							case DialogResult.Yes:
								// Yes closes this connection and saves again in overwrite mode,
								// which reloads the stored row before applying the form values.
								// The recursive result is returned.
								WtDbConnectionMgr.CloseConnection(oTran);
								bResult = Save(bOverwriteChanges: true);

								return bResult;
						}

						break;
					}

					// handle timeout exception error
					case 1010:
					{
						if (_sqlTran.Connection != null)
							_sqlTran.Rollback();

						MessageBox.Show(WtLanguageStrings.EMPLOYEE_ERROR_MSG_HANDLE_SQLTIMEOUT,
							Text,
							MessageBoxButtons.OK,
							MessageBoxIcon.Error);

						WaspLogger.Log(WtLogLevel.error, "An error occured while trying to save the user: " + ex.Message);

						bResult = false;
						break;
					}

					default:
					{
						if (_sqlTran.Connection != null)
							_sqlTran.Rollback();

						WaspLogger.Log(WtLogLevel.error, "errno=" + ex.GetErrorNumber() +
							"; Error Description=" + ex.Message);

						MessageBox.Show("Error saving user: " + ex.Message, "Error");

						bResult = false;
						break;
					}
				}
			}
			catch (Exception ex)
			{
				// This catches everything except WtDbException, including the out-of-licenses
				// exception. The rollback runs only when a transaction exists and is still open.
				WaspLogger.Log(WtLogLevel.error, "Exception saving user: " + ex.Message);

				MessageBox.Show("Failed to save the user: " + ex.Message, "Error");
				bResult = false;
				if (_sqlTran != null && _sqlTran.Connection != null)
					_sqlTran.Rollback();
			}
			finally
			{
				// This runs after every return inside the try, including the validation failures
				// and the recursive overwrite save.
				WtDbConnectionMgr.CloseConnection(oTran);
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			}
			return bResult;
		}

    }
}
