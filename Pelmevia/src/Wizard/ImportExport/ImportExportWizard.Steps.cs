/*
 * Runs the import wizard as a state machine over ImportExportState. The Next and Back handlers
 * pick the following state, and PerformStepAction then rebuilds the tab control to show only that
 * state's page, load its data, or run the import. A file import goes origin → delimiter →
 * mapping/preview → import, and a QuickBooks import goes choose item → optional employee mapping →
 * import. Exceptions in the handlers and in PerformStepAction go to OnWizardError, which shows the
 * result page, sets HasErrors and moves to Done. m_bWizardCompleted keeps each import from running
 * twice, and ValidateField turns a failed cell conversion into an exception with a written log.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Janus.Windows.GridEX;

using Janus.Windows.TimeLine;

using Pelmevia.Utility;
using Pelmevia.Resources;
using Pelmevia.NorlaNor;

namespace Pelmevia.Wizard.ImportExport
{
    /// <summary>
    /// Pelmevia Import/Export Wizard
    /// </summary>
    public partial class ImportExportWizard : WizardBaseWithTabs
    {
        #region User Interface methods

        private void LoadLanguageStrings()
        {
            // Screen key used to look up this form's localized strings; the assignments below read
            // from WtLanguageStrings after the lookup.
            string sScreen = "IMPEXP";
            PelmeviaLanguageStringBuilder.GetLanguageStrings(this, sScreen);

            WtHelpButton.Text = WtLanguageStrings.DIALOG_HELP;
            WtBackButton.Text = WtLanguageStrings.DIALOG_BACK;
            WtNextButton.Text = WtLanguageStrings.DIALOG_NEXT;
            WtCancelButton.Text = WtLanguageStrings.DIALOG_CANCEL;

            groupBox1.Text = WtLanguageStrings.IMPEXP_GROUPBOX1;
            radioButton1.Text = WtLanguageStrings.IMPEXP_RADIOBUTTON1;
            radioButton2.Text = WtLanguageStrings.IMPEXP_RADIOBUTTON2;
            label5.Text = WtLanguageStrings.IMPEXP_LABEL5;
            label6.Text = WtLanguageStrings.IMPEXP_LABEL6;
            linkLabel1.Text = WtLanguageStrings.IMPEXP_LINKLABEL1;
            label7.Text = WtLanguageStrings.IMPEXP_LABEL7;
            chkFirstRowHeaders.Text = WtLanguageStrings.IMPEXP_CHKFIRSTROWHEADERS;
			label13.Text = WtLanguageStrings.IMPEXP_LABEL13;
			btnAutoMap.Text = WtLanguageStrings.IMPEXP_BTNAUTOMAP;
            label11.Text = WtLanguageStrings.IMPEXP_LABEL11;

            WtTabPage7.Text = WtLanguageStrings.IMPEXP_WTTABPAGE7;
            label1.Text = WtLanguageStrings.IMPEXP_LBLSTEPINDICATOR7;
            lblSubject7.Text = WtLanguageStrings.IMPEXP_LBLSUBJECT7;
            lblDetails7.Text = WtLanguageStrings.IMPEXP_LBLDETAILS7;

            // Tab pages 1–6 get empty captions, while page 7 gets a localized one above.
            WtTabPage1.Text = "";
            WtTabPage2.Text = "";
            WtTabPage3.Text = "";
            WtTabPage4.Text = "";
            WtTabPage5.Text = "";
            WtTabPage6.Text = "";           
        }

        /// <summary>
        /// Computes the next state from the current one, then calls PerformStepAction to show it. A
        /// failed file check returns early, so the page is not rebuilt. A failed mapping check
        /// leaves the state unchanged, so PerformStepAction redisplays the same page.
        /// </summary>
        private void WtNextButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                switch (ImportExportState)
                {
                    case ImportExportStates.SelectImportSource:
                        // radioButton1 selects the file branch; any other choice takes the
                        // QuickBooks branch.
                        if (radioButton1.Checked)
                        {
                            //Import from a file
                            ImportExportState = ImportExportStates.SelectOriginAndDestination;
                        }
                        else
                        {
                            //Import from QuickBooks
                            ImportExportState = ImportExportStates.SelectWhatToImportFromQB;
                        }
                        break;
                    case ImportExportStates.SelectOriginAndDestination:
                        //Validate the import file path and existence
                        string sPath = this.FromFilePath;
                        // An empty path and a path whose file does not exist both warn the user
                        // and stay on this page.
                        if (!sPath.Equals(string.Empty))
                        {
                            FileInfo fi = new System.IO.FileInfo(sPath);
                            if (!fi.Exists)
                            {
                                //Make sure the file exists
                                MessageBox.Show(WtLanguageStrings.IMPEXP_IMPORTFILEDOESNOTEXIST, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // Setting the same state and returning skips PerformStepAction, so
                                // the page and its entries are left as they are.
                                ImportExportState = ImportExportStates.SelectOriginAndDestination;
                                return;
                            }
                         }
                        else
                        {
                            ImportExportState = ImportExportStates.SelectOriginAndDestination;
                            MessageBox.Show(WtLanguageStrings.IMPEXP_NOIMPORTFILESPECIFIED, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        ImportExportState = ImportExportStates.SelectFieldDelimiter;
                        break;
                    case ImportExportStates.SelectFieldDelimiter:
                        ImportExportState = ImportExportStates.AutoMapAndPreview;
                        break;
                    case ImportExportStates.AutoMapAndPreview:
                        //Validate the mapped fields - compare to required fields
                        {
                            // RequiredFieldsMapped writes the name of the field it reports through
                            // the ref argument. That name is only shown when the check fails.
                            String sFieldName = "";
                            if (RequiredFieldsMapped(ref sFieldName))
                            {
                                ImportExportState = ImportExportStates.PerformImportFromFile;
                            }
                            else
                            {
                                // The state is unchanged here, so PerformStepAction re-runs the
                                // preview page: it reloads both grids and runs auto-map again.
                                MessageBox.Show("Mapping required for field: " + sFieldName);
                            }
                        }
                        break;
                    // Moving to Done makes PerformStepAction close the form, so this press acts as
                    // Finish after a file import.
                    case ImportExportStates.PerformImportFromFile:
                        ImportExportState = ImportExportStates.Done;
                        break;

                    case ImportExportStates.SelectWhatToImportFromQB:
                        // Index 0 (employees) needs the employee mapping page first; any other
                        // index goes straight to the import. This matches the index-to-type switch
                        // in PerformStepAction.
                        if (comboBoxQBImport.SelectedIndex == 0)
                        {
                            ImportExportState = ImportExportStates.MapCyvaVikAndQuickBooks;
                        }
                        else
                        {
                            ImportExportState = ImportExportStates.PerformImportFromQB;
                        }
                        break;
                    case ImportExportStates.MapCyvaVikAndQuickBooks:
                        ImportExportState = ImportExportStates.PerformImportFromQB;
                        break;

                    // The state is not changed here, but PerformStepAction still runs. For Done it
                    // closes the form, and for PerformImportFromQB after the import has run it
                    // also closes.
                    case ImportExportStates.None:
                    case ImportExportStates.PerformImportFromQB:
                    case ImportExportStates.Done:
                        break;

                    default:
                        break;
                }
                PerformStepAction();
            }
            catch (Exception ex)
            {
                // Logs the message, then replaces the wizard with the error page and ends in Done.
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }


        /// <summary>
        /// Reverses the Next transitions one step without validation, then redraws through
        /// PerformStepAction. The first page and the end states keep their state, but
        /// PerformStepAction still runs, so Back in Done closes the form.
        /// </summary>
        private void WtBackButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                switch (ImportExportState)
                {
                    case ImportExportStates.SelectOriginAndDestination:
                        ImportExportState = ImportExportStates.SelectImportSource;
                        break;
                    case ImportExportStates.SelectFieldDelimiter:
                        ImportExportState = ImportExportStates.SelectOriginAndDestination;
                        break;
                    case ImportExportStates.AutoMapAndPreview:
                        ImportExportState = ImportExportStates.SelectFieldDelimiter;
                        break;
                    case ImportExportStates.PerformImportFromFile:
                        ImportExportState = ImportExportStates.AutoMapAndPreview;
                        break;
                    case ImportExportStates.SelectWhatToImportFromQB:
                        ImportExportState = ImportExportStates.SelectImportSource;
                        break;
                    case ImportExportStates.MapCyvaVikAndQuickBooks:
                        ImportExportState = ImportExportStates.SelectWhatToImportFromQB;
                        break;

                    case ImportExportStates.None:
                    case ImportExportStates.SelectImportSource:
                    case ImportExportStates.PerformImportFromQB:
                    case ImportExportStates.Done:
                        break;

                    default:
                        break;
                }
                PerformStepAction();
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                OnWizardError(ex.Message);
            }
        }

        #endregion

        #region Wizard support methods

        /// <summary>
        /// Shows the failure on tab page 5 and leaves only the Cancel button, relabelled Finish. It
        /// sets HasErrors to true, which PerformStepAction reads after an import to skip the
        /// success page. Its own catch only logs, so it cannot loop back into itself.
        /// </summary>
        private void OnWizardError(string s)
        {
            try
            {
                // The state is tested before it is set to Done below; this order lets the
                // QuickBooks-specific text be added.
                if (ImportExportState == ImportExportStates.PerformImportFromQB)
                {
                    s = s + "\n\n" + WtLanguageStrings.IMPEXP_QUICKBOOKS_VISTAERROR;
                }

                WtTabControl.TabPages.Clear();
                WtTabControl.TabPages.Add(WtTabPage5);
                WtTabControl.SelectedTab = WtTabPage5;

                lblSubject5.Text = WtLanguageStrings.IMPEXP_ERRORDURINGIMPORT;
                lblDetails5.Text = WtLanguageStrings.IMPEXP_ERRORSDURINGIMPORTDETAILS;
                labelStatus.Text = s;
                WtCancelButton.Text = WtLanguageStrings.BTN_FINISH;
                WtBackButton.Visible = false;
                WtNextButton.Visible = false;
                WtCancelButton.Visible = true;
                ImportExportState = ImportExportStates.Done;

                // HasErrors carries the outcome back to the import branches in PerformStepAction.
                this.HasErrors = true;
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
            }
        }

        /// <summary>
        /// Mirrors OnWizardError but puts the given text in the details label and clears HasErrors.
        /// After this call only the Finish (Cancel) button remains.
        /// </summary>
        private void OnWizardSuccess(string s)
        {
            try
            {
                WtTabControl.TabPages.Clear();
                WtTabControl.TabPages.Add(WtTabPage5);
                WtTabControl.SelectedTab = WtTabPage5;

                lblSubject5.Text = WtLanguageStrings.IMPEXP_OPERATIONCOMPLETEDSUCCESSFULLY;
                lblDetails5.Text = s;
                WtCancelButton.Text = WtLanguageStrings.BTN_FINISH;
                WtBackButton.Visible = false;
                WtNextButton.Visible = false;
                WtCancelButton.Visible = true;
                
                ImportExportState = ImportExportStates.Done;

                this.HasErrors = false;
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds WtTabControl so that only the page for the current state is present, and sets
        /// button visibility and defaults. The import states run the import here, guarded by
        /// m_bWizardCompleted. Layout is suspended for the rebuild, and the finally block resumes
        /// it even when an exception goes to OnWizardError.
        /// </summary>
        private void PerformStepAction()
        {
            try
            {
                this.SuspendLayout();

                switch (ImportExportState)
                {
                    case ImportExportStates.SelectImportSource:
                        WtTabControl.TabPages.Clear();
                        WtTabControl.TabPages.Add(WtTabPage1);
                        WtTabControl.SelectedTab = WtTabPage1;
                        lblStepIndicator1.Text = "";
                        WtBackButton.Visible = false;
                        // The field mapping is cleared whenever the first page is shown, so a
                        // mapping from an earlier pass is not reused.
                        Database2FileFieldMapping.Clear();
                        break;

                    case ImportExportStates.SelectOriginAndDestination:
                        WtTabControl.TabPages.Clear();
                        WtTabControl.TabPages.Add(WtTabPage2);
                        WtTabControl.SelectedTab = WtTabPage2;
                        WtBackButton.Visible = true;
                        // A default is set only when nothing is selected, so a choice made earlier
                        // survives a trip back with Back.
                        if (cbFileToTable.SelectedIndex < 0)
                        {
                            cbFileToTable.SelectedIndex = 2;
                        }
                        break;

                    case ImportExportStates.SelectFieldDelimiter:
                        WtTabControl.TabPages.Clear();
                        WtTabControl.TabPages.Add(WtTabPage3);
                        WtTabControl.SelectedTab = WtTabPage3;
                        WtBackButton.Visible = true;
                        if (cboDelimiter.SelectedIndex < 0)
                        {
                            cboDelimiter.SelectedIndex = 0;
                        }
                        break;

                    case ImportExportStates.AutoMapAndPreview:
                        WtTabControl.TabPages.Clear();
                        WtTabControl.TabPages.Add(WtTabPage4);
                        WtTabControl.SelectedTab = WtTabPage4;
                        WtBackButton.Visible = true;
                        // Order matters: the preview and mapping grids are loaded before auto-map
                        // runs. btnAutoMap_Click is called directly with null sender and
                        // arguments.
                        LoadPreviewGridData();
                        LoadMappingGridData();
                        btnAutoMap_Click(null, null);
                        lblFileName.Text = this.FromFilePath;
                        break;

                    case ImportExportStates.SelectWhatToImportFromQB:
                        WtTabControl.TabPages.Clear();
                        WtTabControl.TabPages.Add(WtTabPage6);
                        WtTabControl.SelectedTab = WtTabPage6;
                        WtBackButton.Visible = true;
                        // The selection is reset to the first entry every time this page is shown,
                        // including on Back from the mapping page.
                        comboBoxQBImport.SelectedIndex = 0;
                        break;
                    case ImportExportStates.MapCyvaVikAndQuickBooks:
                        WtTabControl.TabPages.Clear();
                        WtTabControl.TabPages.Add(WtTabPage7);
                        WtTabControl.SelectedTab = WtTabPage7;
                        WtBackButton.Visible = true;
                        // Both employee hashes are loaded before the mapping grid that is built
                        // from them.
                        LoadQuickBooksEmployeesHash();
                        LoadCyvaVikEmployeesHash();
                        LoadQuickBooks2CyvaVikMappingGrid();
                        break;


                    case ImportExportStates.PerformImportFromFile:
                        // m_bWizardCompleted makes the import run only once. Later visits to this
                        // state do nothing here.
                        if (m_bWizardCompleted == false)
                        {
                            m_bWizardCompleted = true;
                            WtTabControl.TabPages.Clear();
                            WtTabControl.TabPages.Add(WtTabPage5);
                            WtTabControl.SelectedTab = WtTabPage5;

                            lblSubject5.Text = WtLanguageStrings.IMPEXP_LBLPERFORMINGIMPORT;
                            lblDetails5.Text = WtLanguageStrings.IMPEXP_LBLPLEASEWAIT;
                            WtBackButton.Visible = false;
                            WtNextButton.Text = WtLanguageStrings.BTN_FINISH;

                            PerformImportFromFile();
                            // HasErrors is true only if OnWizardError ran during the import. In
                            // that case the error page stays and the success page is not shown.
                            if (!this.HasErrors)
                            {
                                OnWizardSuccess(WtLanguageStrings.IMPEXP_LBLIMPORTFROMFILEFINISHED);
                            }
                        }
                        break;

                    case ImportExportStates.PerformImportFromQB:
                        if (m_bWizardCompleted == false)
                        {
                            m_bWizardCompleted = true;
                            WtTabControl.TabPages.Clear();
                            WtTabControl.TabPages.Add(WtTabPage5);
                            WtTabControl.SelectedTab = WtTabPage5;

                            lblSubject5.Text = WtLanguageStrings.IMPEXP_LBLPERFORMINGIMPORTFROMQUICKBOOKS;
                            lblDetails5.Text = WtLanguageStrings.IMPEXP_LBLPLEASEWAIT;
                            WtBackButton.Visible = false;
                            WtNextButton.Visible = false;
                            WtCancelButton.Text = WtLanguageStrings.BTN_FINISH;

                            // Maps the combo index to the import type: 0 is Employees, 1 is
                            // PayrollCodes, and anything else is Nothing.
                            switch (comboBoxQBImport.SelectedIndex)
                            {
                                case 0:
                                    QuickBooksImportObjectType = QuickBooksImports.Employees;
                                    break;
                                case 1:
                                    QuickBooksImportObjectType = QuickBooksImports.PayrollCodes;
                                    break;
                                default:
                                    QuickBooksImportObjectType = QuickBooksImports.Nothing;
                                    break;
                            }
                            PerformImportFromQB();
                            if (!this.HasErrors)
                            {
                                OnWizardSuccess(WtLanguageStrings.IMPEXP_LBLIMPORTFROMQUICKBOOKSFINISHED);
                            }
                        }
                        else
                        {
                             // The import has already run, so pressing Next or Back in this state
                             // closes the wizard.
                             Close();
                        }
                        break;

                    case ImportExportStates.Done:
                        // Done is the closing state reached from both result pages and from the
                        // file Finish step.
                        Close();
                        break;

                    case ImportExportStates.None:
                        break;

                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                PelmeviaLogger.Log(WtLogLevel.error, ex.Message);
                // Errors from page loading and from both imports end up on the error page through
                // this call.
                OnWizardError(ex.Message);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        #endregion

        #region Perform Import From QB

        /// <summary>
        /// Specific import for the Pelmevia QBConnect application
        /// </summary>
        private void PerformImportFromQB()
        {
            try
            {
                // Dispatches on QuickBooksImportObjectType, which PerformStepAction sets just
                // before this call. Nothing shows a warning and returns normally.
                switch (QuickBooksImportObjectType)
                {
                    case QuickBooksImports.Employees:
                        PerformEmployeeImportFromQB();
                        break;
                    case QuickBooksImports.PayrollCodes:
                        PerformPayrollCodesImportFromQB();
                        break;
                    default:
                        MessageBox.Show(WtLanguageStrings.IMPEXP_NOTHINGSELECTEDTOBEIMPORTEDFROMQUICKBOOKS, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                }

            }
            catch (Exception ex)
            {
                // The error is shown in a message box and also on the error page; OnWizardError
                // sets HasErrors, so the caller skips the success page.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                OnWizardError(ex.Message);
            }
        }
        #endregion

        #region Perform Import Utility methods

        /// <summary>
        /// Give feedback about exactly what field caused the error.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="sFieldName"></param>
        /// <param name="type"></param>
        /// <param name="sVal"></param>
        private void ValidateField(GridEXRow row, string sFieldName, Type type, string sVal)
        {
            // These are declared outside the try so the catch can put them into its messages.
            string rowData = "";
            string sType = "";

            try
            {
                // Builds a comma-separated copy of the row and wraps the cell whose column caption
                // equals sFieldName in [[[ ]]]. For example, cells A, x, C with the middle caption
                // matching give "A,[[[x]]],C".
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    if (i > 0)
                    {
                        rowData += ",";
                    }
                    if (row.Cells[i].Column.Caption == sFieldName)
                    {
                        rowData += "[[[" + row.Cells[i].Value + "]]]";
                    }
                    else
                    {
                        rowData += row.Cells[i].Value;
                    }
                }

                sType = "";

                // Each check converts the value and discards the result; only whether Convert
                // throws matters. Empty values skip conversion, and types other than these three
                // pass unchecked.
                if (type == typeof(DateTime))
                {
                    sType = "Date/Time";
                    if (sVal != "")
                    {
                        DateTime testDateTime = Convert.ToDateTime(sVal);
                    }
                }
                if (type == typeof(Int32))
                {
                    sType = "Numeric";
                    if (sVal != "")
                    {
                        Int32 testInt32 = Convert.ToInt32(sVal);
                    }
                }
                if (type == typeof(Decimal))
                {
                    sType = "Decimal";
                    if (sVal != "")
                    {
                        Decimal testDecimal = Convert.ToDecimal(sVal);
                    }
                }
            }
            catch (Exception E)
            {
                // sType is empty if the failure came before a type matched, for example while
                // building rowData.
                string sMsg = "Error formating field " + sFieldName + " value [" + sVal + "] to type " + sType + "\r\n\r\n" +
                    "The [[[...]]] highlights the data in wrong format.\r\n\r\n\r\n" +
                    "On row data:\r\n\r\n" + rowData;

                string sUserError = "Error formatting field. Please check the importerrors.log file for more details.";

                //Write to import log
                try
                {
                    // The log path is the executable's directory, up to and including the last
                    // separator, plus "importerrors.log". For example, a folder App holding the
                    // executable gives App's importerrors.log.
                    int i = Application.ExecutablePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                    string sLogFile = Application.ExecutablePath.Substring(0, i + 1);
                    sLogFile += "importerrors.log";
                    // Passing false overwrites the file, so it keeps only the most recent error.
                    StreamWriter sw = new StreamWriter(sLogFile, false);
                    sw.WriteLine(sMsg);
                    sw.Flush();
                    sw.Close();
                    sUserError = sUserError + "\r\n\r\nImport error file is:\r\n\r\n" + sLogFile;

                    PelmeviaLogger.Log(WtLogLevel.error, E.Message + sMsg);
                }
                catch (Exception E1)
                {
                    // If the log cannot be written, the detailed message itself is thrown instead
                    // of the short one that points to the file.
                    PelmeviaLogger.Log(WtLogLevel.error, E.Message + sMsg + "Couldn't create importerrors.log file:" + E1.Message);
                    //If you couldn't create the file, throw the original one tro be displayed
                    throw new System.Exception(sMsg);
                }
                // The method never returns normally after a failed conversion: the caller always
                // gets an exception carrying either this text or the detailed message.
                throw new System.Exception(sUserError);
            }
        }
        #endregion
    }
}
