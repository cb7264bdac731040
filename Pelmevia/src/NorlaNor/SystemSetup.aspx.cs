/*
 * Drives a tabbed setup window for company information, pay period, options, departments, payroll
 * codes, absences and statutory holidays. On load it reads the globals row with sys_id 1 and fills
 * each tab. After each tab is filled it clears the per-tab dirty flags, so the form opens with
 * nothing pending. Edits mark their tab dirty through SetDirty, which enables that tab's save and
 * cancel buttons. CheckDirty prompts before the user leaves a dirty tab or closes the window, and
 * its result codes decide whether navigation or closing goes ahead. Company details are written
 * back inside a SQL transaction, while SMTP and password-policy settings go through a remote
 * object rather than the local database.
 */
namespace Pelmevia.NorlaNor
{
    using System;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;
    using Pelmevia.Utility;
    using Pelmevia.Utility.Email;
    using Pelmevia.DataAccess;
    using Pelmevia.Resources;
    using Pelmevia.Generated;
	using System.Drawing.Imaging;

	/// <summary>
	/// Window for setting up data in the database
	/// </summary>
	public partial class SystemSetup : System.Windows.Forms.Form
	{
		/// <summary>
		/// Timecard dirty flag, kept apart from the per-tab flags: ClearAllDirty does not reset it,
		/// only ClearTcDirty does, as at the end of loading.
		/// </summary>
		private bool TimecardsDirty
		{
			get { return m_bDirtyTimecards; }
			set { m_bDirtyTimecards = value; }
		}

		/// <summary>
		/// These helpers only forward to TimecardsDirty, which wraps m_bDirtyTimecards.
		/// </summary>
		private void SetTcDirty()
		{
			TimecardsDirty = true;
		}

		private void ClearTcDirty()
		{
			TimecardsDirty = false;
		}

		private bool CheckTcDirty()
		{
			return TimecardsDirty;
		}
	
		/// <summary>
		/// Handles dialog messages
		/// </summary>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Keys this override handles are not passed to the base class; any other key falls
			// through to the default dialog handling, such as Tab navigation and the AcceptButton
			// on Enter.
			bool bHandled = false;
	
			if ( keyData == Keys.Escape )
			{
				// Escape closes with a Cancel result without calling CheckDirty, and FormClosing
				// does nothing, so unsaved edits on any tab are dropped.
				DialogResult = DialogResult.Cancel;
				Close();
				bHandled = true;
			}
			else if (keyData == Keys.F1)
			{
				bHandled = true;
				
				// F1 passes a null sender and null arguments; neither help handler reads them.
				btnHelp_Click(null, null);
			}
			else if (keyData == Keys.F5)
			{
				bHandled = true;
				// F5 reveals the test button that loading hides; nothing in this class hides it
				// again.
				btnTest.Visible = true;
			}

			if ( !bHandled )
				bHandled = base.ProcessDialogKey (keyData);

			return bHandled;
		}

		/// <summary>
		/// This window uses the Form Load event to 
		/// load the data and set up the labels, buttons, text, panels, etc.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SystemSetup_Load(object sender, System.EventArgs e)
		{
            try
            {
                // The wait cursor is restored in the finally block, which also runs on each early
                // return below.
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Disables every tab's save and cancel buttons before any control is filled.
                ClearAllDirty();

                //Get all payrollexport xml settings files loaded in the system.
                if (!m_PayrollExportMgr.LoadPayrollExportTypes())
                {
                    MessageBox.Show("One or more Payroll Export XML configuration files have errors. Consult the logfile for more details.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                this.Icon = WtIcons.App;
                // Images are added in tab order, so each page's ImageIndex below is the position
                // of its image here; reordering either list mismatches the icons.
                imageList.Images.Add(WtImages.Company_Info);
                imageList.Images.Add(WtImages.payroll);
                imageList.Images.Add(WtImages.Options);
                imageList.Images.Add(WtImages.Department);
                imageList.Images.Add(WtImages.Payroll_codes);
                imageList.Images.Add(WtImages.absences);
                imageList.Images.Add(WtImages.holidays);
                tabControl.ImageList = imageList;
                tabControl.TabPages[0].ImageIndex = 0;
                tabControl.TabPages[1].ImageIndex = 1;
                tabControl.TabPages[2].ImageIndex = 2;
                tabControl.TabPages[3].ImageIndex = 3;
                tabControl.TabPages[4].ImageIndex = 4;
                tabControl.TabPages[5].ImageIndex = 5;
                tabControl.TabPages[6].ImageIndex = 6;

                // "&" marks the Alt mnemonic letter and "\n" splits the caption over two lines.
                tabControl.TabPages[0].Text = "Company\n&Information";
                tabControl.TabPages[1].Text = "Pay&roll\nSettings";
                tabControl.TabPages[2].Text = "&Options";
                tabControl.TabPages[3].Text = "&Departments";
                tabControl.TabPages[4].Text = "Payro&ll\nCodes";
                tabControl.TabPages[5].Text = "&Absences";
                tabControl.TabPages[6].Text = "Statutor&y\nHolidays";
                this.tabControl.TabsStateStyles.SelectedFormatStyle.FontBold = Janus.Windows.UI.TriState.True;

                string language = "SYS";
                PelmeviaLanguageStringBuilder.GetLanguageStrings(this.Controls, language);

                try
                {
                    // This globals object is shared by the company tab, Reload and SaveInfo; the
                    // key field sys_id set to 1 selects the row that Retrieve reads.
                    m_dbGlobals = new WtGlobals();

                    m_dbGlobals.AddKeyField("sys_id");
                    m_dbGlobals.SysId = 1;

                    // The window cannot work without this row, so a failure closes it; the return
                    // stops the rest of Load from running on a closed form.
                    if (!m_dbGlobals.Retrieve())
                    {
                        PelmeviaLogger.Log(WtLogLevel.failure, "Failed to retreive the globals record.");
                        MessageBox.Show("Failed to retreive the globals record.", "Error");
                        Close();
                        return;
                    }
                }
                catch (Exception err)
                {
                    PelmeviaLogger.Log(WtLogLevel.failure, "Exception setting up data from the globals table: " + err.Message);
                    MessageBox.Show("Exception setting up data from the globals table: " + err.Message, "Error");
                    Close();
                    return;
                }

                // Must come before the SelectedIndex assignments below, because setting an index
                // on an empty combo box throws.
                PopulateLists();

                //
                // Company info tab
                //
                SetupCompanyInformationTab();

                //
                // Pay period tab
                //
                try
                {
                    // Indexes count from zero over the items "1" to "28" and then "<Last>", so
                    // index 15 selects "16" and index 0 selects "1". These are defaults set before
                    // the pay period tab is loaded.
                    cbStart2.SelectedIndex = 15;
                    cbStart1.SelectedIndex = 0;
                    cbFirstDay.SelectedIndex = 0;
                    cbPayPeriod.SelectedIndex = 0;

                    LoadPayPeriodTab();
                    SetupPayPeriodTab();
                    SetupExportTypes();
                    SetupPayrollExport();
                    UpdatePayrollExport();
                }
                catch (WtDbException err)
                {
                    int nErr = err.GetErrorNumber();

                    // Error number 1010 shows the shared timeout text instead of the raw exception
                    // message; both paths log the error and close the window.
                    switch (nErr)
                    {
                        case 1010:
                            PelmeviaLogger.Log(WtLogLevel.failure, "Exception loading pay period tab: " + err.Message);
                            MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                            break;

                        default:
                            PelmeviaLogger.Log(WtLogLevel.failure, "Exception loading pay period tab: " + err.Message);
                            MessageBox.Show("Exception loading options tab: " + err.Message, "Error");
                            break;
                    }
                    Close();
                    return;
                }
                catch (Exception err)
                {
                    PelmeviaLogger.Log(WtLogLevel.failure, "Exception populating pay period tab: " + err.Message);
                    MessageBox.Show("Exception populating pay period tab: " + err.Message, "Error");
                    Close();
                    return;
                }

                //
                // Options tab
                //
                SetupOptionsTab();

                // Filling controls fires change handlers that mark tabs dirty, as the company text
                // boxes do, so the flags are cleared after each setup step.
                ClearAllDirty();
                //
                // Department tab
                //
                m_nSelectedDeptId = 0;
                SetupDepartmentGrid();
                ClearAllDirty();

                //
                // Absences tab
                //
                m_nSelectedAbsence = 0;
                SetupAbsenceGrid();
                ClearAllDirty();

                //
                // Holidays tab
                //
                m_nSelectedHoliday = 0;
                SetupHolidaysGrid();
                ClearAllDirty();

                //
                // Payroll codes tab
                //
                m_nSelectedPayrollCode = 0;
                SetupPayrollCodesGrid();

                //Redraw the sample t/card.
                RedrawSample();

                // Tab-change handling compares against this value to know which tab is being left,
                // so it must match the page showing after load.
                m_nLastIndex = Tabs.Company;
                m_bSuspendPick = false;
                // Hidden once loading finishes; pressing F5 in ProcessDialogKey shows it.
                btnTest.Visible = false;

                // Because it runs after GetLanguageStrings, this assignment is the text the label
                // ends with.
                label16.Text = "Set up your password policy. All new passwords must conform to this policy.";

                buttonEmailSettings.Visible = true;
                labelSetupEmail.Visible = true;
                // On the first page there is nothing to go back to.
                if (tabControl.SelectedIndex == 0)
                    btnPrevious.Enabled = false;

                // Final reset, so the form opens clean even if RedrawSample or any step above set
                // a flag; the timecard flag needs its own call because ClearAllDirty leaves it
                // alone.
                ClearAllDirty();
                ClearTcDirty();
            }
            catch (WtDbException err)
            {
                // Same error handling as the pay period block, for anything thrown elsewhere in
                // Load.
                int nErr = err.GetErrorNumber();
                switch (nErr)
                {
                    case 1010:
                        PelmeviaLogger.Log(WtLogLevel.failure, "Exception loading settings window: " + err.Message);
                        MessageBox.Show(WtLanguageStrings.MSG_OPERATION_TIMEOUT, "Error");
                        break;

                    default:
                        PelmeviaLogger.Log(WtLogLevel.failure, "Exception loading settings window: " + err.Message);
                        MessageBox.Show("Exception loading settings window: " + err.Message, "Error");
                        break;
                }
                Close();
                return;
            }
            catch (Exception err)
            {
                PelmeviaLogger.Log(WtLogLevel.failure, "Exception loading settings window: " + err.Message);
                MessageBox.Show("Exception loading settings window: " + err.Message, "Error");
                Close();
                return;
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
		}

		/// <summary>
		/// Called once from Load; a second call would add every item again. Items map by position:
		/// in cbFirstDay, 0 is Sunday and 6 is Saturday; in cbPayPeriod, 0 is Weekly and 3 is
		/// Semi-Monthly.
		/// </summary>
		private void PopulateLists()
		{
			//
			// Setup pay period combo boxes
			//
			cbFirstDay.Items.Add("Sunday");
			cbFirstDay.Items.Add("Monday");
			cbFirstDay.Items.Add("Tuesday");
			cbFirstDay.Items.Add("Wednesday");
			cbFirstDay.Items.Add("Thursday");
			cbFirstDay.Items.Add("Friday");
			cbFirstDay.Items.Add("Saturday");

			cbPayPeriod.Items.Add("Weekly");
			cbPayPeriod.Items.Add("Bi-Weekly");
			cbPayPeriod.Items.Add("Monthly");
			cbPayPeriod.Items.Add("Semi-Monthly");
			
			// Days 1 to 28 fill indexes 0 to 27, and "<Last>" lands at index 28 in both start
			// lists.
			for (int i = 1; i <= 28; i++)
			{
				cbStart1.Items.Add(i.ToString());
				cbStart2.Items.Add(i.ToString());
			}

			cbStart1.Items.Add("<Last>");
			cbStart2.Items.Add("<Last>");
		}

		/// <summary>
		/// Does nothing; the overload taking TabEventArgs further down holds the tab-change logic.
		/// </summary>
		private void tabControl_SelectedTabChanged(object sender, System.EventArgs e)
		{

		}

		private void tabControl_ChangingSelectedTab(object sender, Janus.Windows.UI.Tab.TabCancelEventArgs e)
		{
		}

		/// <summary>
		/// Sets the button that Enter triggers on each tab; a value that matches no case leaves
		/// AcceptButton as it was.
		/// </summary>
		private void SetAcceptButton(int nTab)
		{
            switch ((Tabs)nTab)
			{
                case Tabs.Company:
					AcceptButton = btnSaveInfo;
					break;
                case Tabs.PayPeriod:
					AcceptButton = btnSavePayroll;
					break;
                case Tabs.Options:
					AcceptButton = btnSaveOptions;
					break;
                case Tabs.Departments:
					AcceptButton = btnSaveDept;
					break;
                case Tabs.PayrollCodes:
					AcceptButton = btnSaveCodes;
					break;
                case Tabs.Absences:
					AcceptButton = btnSaveAbsences;
					break;
                case Tabs.Holidays:
					AcceptButton = btnSaveHolidays;
					break;
			}
		}

		private void SystemSetup_Shown(object sender, System.EventArgs e)
		{
			// Focus is set in Shown rather than Load because a control cannot take focus before
			// the form is visible.
			tbCompanyName.Focus();
		}

		private void ClearAllDirty()
		{
			// Relies on the Tabs values being contiguous from Company to Holidays; a value outside
			// that range would never be cleared here.
			for ( Tabs nTab = Tabs.Company; nTab <= Tabs.Holidays; nTab++ )
				ClearDirty(nTab);
		}

        private void SetDirty(Tabs nTab)
		{
			// Each case sets the tab's flag, which CheckDirty reads, and enables the buttons that
			// act on it. ClearDirty below must stay its exact mirror.
			switch ( nTab )
			{
                case Tabs.Company:
					m_bDirtyInfo = true;
					btnSaveInfo.Enabled = true;
					btnCancelInfo.Enabled = true;
					break;

                case Tabs.PayPeriod:
					// Pay period also unlocks the apply-to-previous controls, so they are usable
					// only while there are unsaved pay period edits.
					m_bDirtyPayPeriod = true;
					btnSavePayroll.Enabled = true;
					cbApplyPrevious.Enabled = true;
					numApplyPrevious.Enabled = true;
					button2.Enabled = true;
					btnSavePayroll.Enabled = true;
					break;

                case Tabs.Options:
					m_bDirtyOptions = true;
					btnSaveOptions.Enabled = true;
                    button3.Enabled = true;
					break;

                case Tabs.Departments:
					m_bDirtyDepartments = true;
					btnSaveDept.Enabled = true;
					btnCancelDept.Enabled = true;
					break;

                case Tabs.PayrollCodes:
					m_bDirtyCodes = true;
					btnSaveCodes.Enabled = true;
					btnCancelCodes.Enabled = true;
					break;

                case Tabs.Absences:
					m_bDirtyAbsences = true;
					btnSaveAbsences.Enabled = true;
					btnCancelAbsences.Enabled = true;
					break;

                case Tabs.Holidays:
					m_bDirtyHolidays = true;
					btnSaveHolidays.Enabled = true;
					buttonCancelHolidays.Enabled = true;
					break;
			}
		}

		private void ClearDirty(Tabs nTab)
		{
			switch ( nTab )
			{
                case Tabs.Company:
					m_bDirtyInfo = false;
					btnSaveInfo.Enabled = false;
					btnCancelInfo.Enabled = false;
					break;

                case Tabs.PayPeriod:
					m_bDirtyPayPeriod = false;
					btnSavePayroll.Enabled = false;
					cbApplyPrevious.Enabled = false;
					numApplyPrevious.Enabled = false;
					button2.Enabled = false;
					btnSavePayroll.Enabled = false;
					break;

                case Tabs.Options:
					m_bDirtyOptions = false;
					btnSaveOptions.Enabled = false;
                    button3.Enabled = false;
					break;

                case Tabs.Departments:
					m_bDirtyDepartments = false;
					btnSaveDept.Enabled = false;
					btnCancelDept.Enabled = false;
					break;

                case Tabs.PayrollCodes:
					m_bDirtyCodes = false;
					btnSaveCodes.Enabled = false;
					btnCancelCodes.Enabled = false;
					break;

                case Tabs.Absences:
					m_bDirtyAbsences = false;
					btnSaveAbsences.Enabled = false;
					btnCancelAbsences.Enabled = false;
					break;

                case Tabs.Holidays:
					m_bDirtyHolidays = false;
					btnSaveHolidays.Enabled = false;
					buttonCancelHolidays.Enabled = false;
					break;
			}
		}

        private int CheckDirty(Tabs nTab)
		{
			// Return codes: 0 means the tab was not dirty, 1 means saved, 2 means the user chose
			// No and the changes stay unsaved, and 3 means the user cancelled or the save failed.
			// Callers treat 3 as stay put and 2 as discard.
			int nReturn = 0;
			DialogResult nResult;

			switch (nTab)
			{
                case Tabs.Company:
					if ( m_bDirtyInfo )
					{
						nResult = MessageBox.Show("Do you want to save changes to the company information?", "Save?", MessageBoxButtons.YesNoCancel);

						if ( nResult == DialogResult.Yes )
						{
							// A failed save is reported as 3, the same as Cancel, so callers
							// cannot tell the two apart.
							if ( !SaveInfo() )
								nReturn = 3;
							else
								nReturn = 1;
						}
						else if ( nResult == DialogResult.Cancel )
							nReturn = 3;
						else
							nReturn = 2;
					}
					break;

                case Tabs.PayPeriod:
					if ( m_bDirtyPayPeriod )
					{
						nResult = MessageBox.Show("Do you want to save the changes to the Pay Period?", "Save?", MessageBoxButtons.YesNoCancel);

						if ( nResult == DialogResult.Yes )
						{
							if ( !SavePayroll() )
								nReturn = 3;
							else
								nReturn = 1;
						}
						else if ( nResult == DialogResult.Cancel )
							nReturn = 3;
						else
							nReturn = 2;
					}
					break;
                
                case Tabs.Options:
					if ( m_bDirtyOptions )
					{
						nResult = MessageBox.Show("Do you want to save changes to the options?", "Save?", MessageBoxButtons.YesNoCancel);

						if ( nResult == DialogResult.Yes )
						{
							if ( !SaveOptions() )
								nReturn = 3;
							else
								nReturn = 1;
						}
						else if ( nResult == DialogResult.Cancel )
							nReturn = 3;
						else
							nReturn = 2;
					}
					break;

                case Tabs.Departments:
					if ( m_bDirtyDepartments )
					{
						nResult = MessageBox.Show("Do you want to save changes to the departments?", "Save?", MessageBoxButtons.YesNoCancel);

						if ( nResult == DialogResult.Yes )
						{
							// The later cases test success first, but the codes returned are the
							// same.
							if ( SaveDept() )
								nReturn = 1;
							else
								nReturn = 3;
						}
						else if ( nResult == DialogResult.Cancel )
							nReturn = 3;
						else
							nReturn = 2;
					}
					break;

                case Tabs.PayrollCodes:
					if ( m_bDirtyCodes )
					{
						nResult = MessageBox.Show("Do you want to save changes to the payroll codes?", "Save?", MessageBoxButtons.YesNoCancel);

						if ( nResult == DialogResult.Yes )
						{
							if ( SaveCodes() )
								nReturn = 1;
							else
								nReturn = 3;
						}
						else if ( nResult == DialogResult.Cancel )
							nReturn = 3;
						else
							nReturn = 2;
					}
					break;

                case Tabs.Absences:
					if ( m_bDirtyAbsences )
					{
						nResult = MessageBox.Show("Do you want to save changes to the absences?", "Save?", MessageBoxButtons.YesNoCancel);

						if ( nResult == DialogResult.Yes )
						{
							if ( SaveAbsences() )
								nReturn = 1;
							else
								nReturn = 3;
						}
						else if ( nResult == DialogResult.Cancel )
							nReturn = 3;
						else
							nReturn = 2;
					}
					break;

                case Tabs.Holidays:
					if ( m_bDirtyHolidays )
					{
						nResult = MessageBox.Show("Do you want to save changes to the holidays?", "Save?", MessageBoxButtons.YesNoCancel);

						if ( nResult == DialogResult.Yes )
						{
							if ( SaveHolidays() )
								nReturn = 1;
							else
								nReturn = 3;
						}
						else if ( nResult == DialogResult.Cancel )
							nReturn = 3;
						else
							nReturn = 2;
					}
					break;
			}

			return nReturn;
		}

        /// <summary>
        /// Refills a tab's controls from the data its setup method reads, then clears its dirty
        /// state, because refilling fires change handlers. For Company this reads the in-memory
        /// globals object, not the database.
        /// </summary>
        private void Reload(Tabs nTab)
		{
			switch ( nTab )
			{
                case Tabs.Company:
					SetupCompanyInformationTab();
					break;

                case Tabs.PayPeriod:
					// Here the export setup runs before the pay period load, whereas Load runs it
					// after.
					SetupPayrollExport();
					LoadPayPeriodTab();
					SetupPayPeriodTab();
					break;

                case Tabs.Options:
					SetupOptionsTab();
					break;

                case Tabs.Departments:
					SetupDepartmentGrid();
					break;

                case Tabs.PayrollCodes:
					SetupPayrollCodesGrid();
					break;

                case Tabs.Absences:
					SetupAbsenceGrid();
					break;

                case Tabs.Holidays:
					SetupHolidaysGrid();
					break;
			}
			
			ClearDirty(nTab);
		}

		private void btnSaveInfo_Click(object sender, System.EventArgs e)
		{
			SaveInfo();
		}

		private void btnCancelInfo_Click(object sender, System.EventArgs e)
		{
			CancelInfo();
		}

		private void btnSaveOptions_Click(object sender, System.EventArgs e)
		{
			SaveOptions();
		}

		/// <summary>
		/// Indexes are page positions. Example: on index 5, Absences, Next disables itself and
		/// moves to 6; on index 6 it returns without moving.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			int nIndex = tabControl.SelectedIndex;
			if (nIndex == 5)
			{
				btnNext.Enabled = false;
			}
			else if (nIndex == (int)Tabs.Holidays)
			{
				return;
			}

			btnPrevious.Enabled = true;
			tabControl.SelectedIndex = ++nIndex;
		}

		/// <summary>
		/// Mirror of Next: on index 1, Previous disables itself and moves to 0; on index 0 it
		/// returns without moving.
		/// </summary>
		private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			int nIndex = tabControl.SelectedIndex;
			if (nIndex == 1)
			{
				btnPrevious.Enabled = false;
			}
			else if (nIndex == (int)Tabs.Company)
			{
				return;
			}

			btnNext.Enabled = true;
			tabControl.SelectedIndex = --nIndex;
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			SystemSetup_HelpRequested(null, null);
		}

		private void SystemSetup_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			// The mail and password dialogs also use help topic 4.
			PelmeviaHelp.ShowHelpTopic(4);
		}

        /// <summary>
        /// Maps a page index to Tabs; any other value, such as -1 when nothing is selected, falls
        /// back to Company.
        /// </summary>
        private Tabs TabIndexToTabs(int nTab)
		{
			Tabs nTabs = Tabs.Company;

			switch (nTab)
			{
                case 0: nTabs = Tabs.Company; break;
                case 1: nTabs = Tabs.PayPeriod; break;
                case 2: nTabs = Tabs.Options; break;
                case 3: nTabs = Tabs.Departments; break;
                case 4: nTabs = Tabs.PayrollCodes; break;
                case 5: nTabs = Tabs.Absences; break;
                case 6: nTabs = Tabs.Holidays; break;
			}

			return nTabs;
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
            // Only the selected tab is checked; closing goes ahead on 0, 1 or 2 and is blocked
            // only on 3.
            if (CheckDirty(TabIndexToTabs(tabControl.SelectedIndex)) != 3)
            {
                Close();
            }
		}

		/// <summary>
		/// No dirty check runs on closing; btnClose_Click prompts before it calls Close.
		/// </summary>
		private void SystemSetup_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		}

        private void tabControl_SelectedTabChanged(object sender, Janus.Windows.UI.Tab.TabEventArgs e)
		{
			// The page count comes from the number of Tabs names, so the enum must have exactly
			// one member per page.
			int nTabCount = System.Enum.GetNames(typeof(Tabs)).Length;
			if ( tabControl.SelectedIndex == nTabCount-1 )
			{
				btnNext.Enabled = false;
				btnPrevious.Enabled = true;
			}
			else if ( tabControl.SelectedIndex == 0 )
			{
				btnPrevious.Enabled = false;
				btnNext.Enabled = true;
			}
			else
			{
				btnNext.Enabled = true;
				btnPrevious.Enabled = true;
			}

			// The check runs on the tab being left, held in m_nLastIndex, not the new one. On 3
			// the selection is set back; if that raises this event again, the indices match and no
			// second prompt appears. The old tab is then reloaded, which replaces its unsaved
			// control values and clears its dirty state.
			if ( (int)m_nLastIndex != tabControl.SelectedIndex )
			{
				int nResult = CheckDirty(m_nLastIndex);

				if ( nResult == 3 )
				{
					tabControl.SelectedIndex = (int)(m_nLastIndex);
					Reload(m_nLastIndex);
				}
			}

			// Updated whether or not the switch was undone, so it tracks the page now showing.
			m_nLastIndex = TabIndexToTabs(tabControl.SelectedIndex);
			SetAcceptButton((int)m_nLastIndex);
		}

		private void buttonEmailSettings_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Starting values for the ref parameters that the remote call fills in.
				string smtpMailServer = string.Empty;
				string smtpPassword = string.Empty;
                int smtpPort = 25;
				string smtpUser = string.Empty;
				bool useCredentials = false;
				bool useSSL = false;

				WtFormSMTPConfig oFormSMTPConfig = new WtFormSMTPConfig();

				//always get SMTP settings from web service
				CyvaVik.Members.m_RemoteObject.GetSMTPConfiguration(ref smtpMailServer, ref smtpPassword, ref smtpPort, ref smtpUser, ref useCredentials, ref useSSL);

				//decrypt password
				smtpPassword = PelmeviaCrypt.Decrypt(smtpPassword);

				oFormSMTPConfig.SMTPConfiguration.SmtpMailServer = smtpMailServer;
				oFormSMTPConfig.SMTPConfiguration.SmtpPassword = smtpPassword;
				oFormSMTPConfig.SMTPConfiguration.SmtpPort = smtpPort;
				oFormSMTPConfig.SMTPConfiguration.SmtpUser = smtpUser;
				oFormSMTPConfig.SMTPConfiguration.UseCredentials = useCredentials;
				oFormSMTPConfig.SMTPConfiguration.UseSSL = useSSL;

				oFormSMTPConfig.Text = "Mail Configuration";
				oFormSMTPConfig.Icon = WtIcons.App;
				oFormSMTPConfig.HelpTopicID = 4;
				oFormSMTPConfig.changeCheckedCredentials(useCredentials);
				// Settings are written back only on OK; Cancel leaves the remote configuration
				// untouched.
				if (DialogResult.OK == oFormSMTPConfig.ShowDialog())
				{
					//encrypt password
					string encryptedPassword = PelmeviaCrypt.Encrypt(oFormSMTPConfig.SMTPConfiguration.SmtpPassword);

					CyvaVik.Members.m_RemoteObject.SetSMTPConfiguration(oFormSMTPConfig.SMTPConfiguration.SmtpMailServer, encryptedPassword,
						oFormSMTPConfig.SMTPConfiguration.SmtpPort, oFormSMTPConfig.SMTPConfiguration.SmtpUser,
						oFormSMTPConfig.SMTPConfiguration.UseCredentials, oFormSMTPConfig.SMTPConfiguration.UseSSL);
				}
			}
			catch(Exception err)
			{
				PelmeviaLogger.Log(WtLogLevel.failure, "Exception setting email settings: " + err.Message);
				MessageBox.Show("Exception setting email settings: " + err.Message, "Error");
			}
		}

		private void btnPasswordPolicy_Click(object sender, System.EventArgs e)
		{
			try
			{
				PelmeviaPassword policyDialog = new PelmeviaPassword();

				policyDialog.Title = "Password Policy";
				policyDialog.Icon = this.Icon;
				policyDialog.Instruction = "Please set up your password policy. All passwords created after " +
					"these changes are saved will be required to conform to these rules.";
				policyDialog.PasswordLengthText = "Minimum Password Length:";
				policyDialog.NumberOfNumbersText = "Minimum Number of Numbers:";
				policyDialog.NumberOfSymbolsText = "Minimum Number of Symbols:";
				policyDialog.NumberOfLowerCaseLettersText = "Minimum Number of Lower Case Letters:";
				policyDialog.NumberOfUpperCaseLettersText = "Minimum Number of Upper Case Letters:";
				policyDialog.ValidSymbolsText = "Valid Symbols:";
				policyDialog.SymbolInstructionText = "Please separate the symbols with commas.";
				policyDialog.HelpButtonText = "&Help";
				policyDialog.SaveButtonText = "&Save";
				policyDialog.CancelButtonText = "&Cancel";
				policyDialog.CancelConfirmMsg = "You have made some changes to the password policy. Click OK to save" +
					" Cancel to discard these changes.";
				policyDialog.EmptySymbolMsg = "Please enter at least one symbol.";
				policyDialog.MultiCharsSymbolMsg = "Each symbol should be only one character. Please separate the symbols " +
					"with commas.";
				policyDialog.HelpTopicID = 4;

				//always get password policy from web service
				policyDialog.PasswordPolicy = CyvaVik.Members.m_RemoteObject.GetPasswordPolicy();


				if (DialogResult.OK == policyDialog.ShowDialog())
				{
					CyvaVik.Members.m_RemoteObject.UpdatePasswordPolicy(policyDialog.PasswordPolicy);
				}
			}
			catch(Exception err)
			{
				MessageBox.Show("Error setting password policy: " + err.Message, "Error");
				PelmeviaLogger.Log(WtLogLevel.failure, "Error setting password policy: " + err.Message);
			}
		}

		/// <summary>
		/// Setting each Text fires that box's TextChanged handler and marks Company dirty, which is
		/// why callers clear dirty state afterwards.
		/// </summary>
		private void SetupCompanyInformationTab()
		{
			tbCompanyName.Text = m_dbGlobals.SysCompanyName;
			tbAddress1.Text = m_dbGlobals.SysAddress;
			tbAddress2.Text = m_dbGlobals.SysAddress2;
			tbCity.Text = m_dbGlobals.SysCity;
			tbState.Text = m_dbGlobals.SysState;
			tbZip.Text = m_dbGlobals.SysZipCode;
			tbPhone.Text = m_dbGlobals.SysPhoneNbr;
		}

		/// <summary>
		/// Returns true only after the transaction commits; the outer finally closes the connection
		/// on every path.
		/// </summary>
		private bool SaveInfo()
		{
			SqlConnection conn = null;
			SqlTransaction trans = null;
			bool bReturn = false;
            try
            {
			try
			{
                conn = WtDbConnectionMgr.GetSqlConnection();
                trans = conn.BeginTransaction();
				
				// Re-reading inside the transaction picks up the current row before the form
				// values overwrite it. If the row is missing, nothing is written, yet the commit
				// still runs and true is returned.
				if ( m_dbGlobals.Retrieve(conn, trans) )
				{
					m_dbGlobals.SysCompanyName = tbCompanyName.Text;
					m_dbGlobals.SysAddress = tbAddress1.Text;
					m_dbGlobals.SysAddress2 = tbAddress2.Text;
					m_dbGlobals.SysCity = tbCity.Text;
					m_dbGlobals.SysState = tbState.Text;
					m_dbGlobals.SysZipCode = tbZip.Text;
					m_dbGlobals.SysPhoneNbr = tbPhone.Text;

					// The record is read again after the update, so the object holds what was
					// stored.
					m_dbGlobals.Update(conn, trans);

                    // Re-retrieve the record after the update to ensure latest version...
                    m_dbGlobals.Retrieve(conn, trans);
				}

                trans.Commit();
                bReturn = true;

                // Only a successful commit clears the Company flag and disables its buttons; on
                // failure the edits stay and the buttons stay enabled.
                ClearDirty(Tabs.Company);
			}
			catch ( WtDbException err )
			{
                trans.Rollback();

				// Number 1010 gets a message asking the user to retry shortly and warning that the
				// next save overwrites others' changes; other numbers show the raw message.
				int nErr = err.GetErrorNumber();
				switch ( nErr )
				{
					case 1010:
						PelmeviaLogger.Log(WtLogLevel.failure, "An error occured while trying to save the group: " + err.Message);
						MessageBox.Show("Someone is currently updating the company information. You should be able to save again in a few seconds but be aware that your changes will overwrite any changes made by the other person modifying the company information.", "Warning");
						break;

					default:
						PelmeviaLogger.Log(WtLogLevel.failure, "Exception saving the company information: " + err.Message);
						MessageBox.Show("Exception saving the company information: " + err.Message, "Error");
						break;
				}
			}
			catch ( System.Exception err )
			{
                // Checked for null because the exception may come from opening the connection,
                // before any transaction exists.
                if (trans != null)
                    trans.Rollback();

				PelmeviaLogger.Log(WtLogLevel.failure, "Exception saving the company information: " + err.Message);
				MessageBox.Show("Exception saving the company information: " + err.Message, "Error");
			}
            }
            finally
            {
                WtDbConnectionMgr.CloseConnection(conn);
            }
			return bReturn;
		}

		private void CancelInfo()
		{
            // CheckDirty acts as the confirmation: Yes saves, Cancel does nothing, and only No,
            // code 2, reloads the stored values and discards the edits.
            if (CheckDirty(Tabs.Company) == 2)
                Reload(Tabs.Company);
		}

		private void tbCompanyName_TextChanged(object sender, System.EventArgs e)
		{
            // Every company text box has this same handler, so any keystroke enables Save and
            // Cancel on the tab.
            SetDirty(Tabs.Company);
		}

		private void tbAddress1_TextChanged(object sender, System.EventArgs e)
		{
            SetDirty(Tabs.Company);
		}

		private void tbAddress2_TextChanged(object sender, System.EventArgs e)
		{
            SetDirty(Tabs.Company);
		}

		private void tbCity_TextChanged(object sender, System.EventArgs e)
		{
            SetDirty(Tabs.Company);
		}

		private void tbState_TextChanged(object sender, System.EventArgs e)
		{
            SetDirty(Tabs.Company);
		}

		private void tbZip_TextChanged(object sender, System.EventArgs e)
		{
            SetDirty(Tabs.Company);
		}

		private void tbPhone_TextChanged(object sender, System.EventArgs e)
		{
            SetDirty(Tabs.Company);
		}
	}
}
