/*
 * Prepares the field-mapping step of a file import. LoadPreviewGridData reads a delimited file
 * into two preview grids, collects the file's column captions into FileTableFields, and then calls
 * LoadFieldsArrayForMapping. That method fills DatabaseTableFields with the target columns for the
 * chosen table and builds the Labels and ReverseLabels lookups between internal names and display
 * text. LoadMappingGridData reads all three collections to build a grid with one row per target
 * column and a dropdown of file columns. RequiredFieldsMapped checks Database2FileFieldMapping for
 * each table's mandatory columns, and MatchFields pairs names under a compare mode that it fixes
 * on the first match.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;

using Pelmevia.Utility;
using WtListGrid;
using Janus.Windows.GridEX;
using Pelmevia.NorlaNor;
namespace Pelmevia.Wizard.ImportExport
{
	public partial class ImportExportWizard : WizardBaseWithTabs
	{
        /// <summary>
        /// Fills DatabaseTableFields with the target column names for FromFileImportTableType, then
        /// builds Labels (internal name to display text) and ReverseLabels (display text to
        /// internal name). An import type with no case here leaves the list and both lookups empty.
        /// Any exception is logged and reported through OnWizardError rather than rethrown, so a
        /// failure partway through can leave the collections partly filled.
        /// </summary>
        private void LoadFieldsArrayForMapping()
        {
            // Reused for each field: it first holds the internal name, then the built fallback
            // caption, then the label from WtLabels when one is found.
            string fldname = "";
            // Label group passed to WtLabels.GetLabel. It defaults to Employees and is overwritten
            // by whichever case below runs.
            Pelmevia.NorlaNor.WtLabels.WtEnumLabelGroups group = WtLabels.WtEnumLabelGroups.Employees;

            try
            {
                // Clearing first means a repeat call replaces the list instead of appending a
                // second copy of every column.
                DatabaseTableFields.Clear();

                // The order of the Add calls below is the row order of the mapping grid built in
                // LoadMappingGridData.
                switch (FromFileImportTableType)
                {
                    // Departments offer only the external code and the name, and
                    // RequiredFieldsMapped requires both of them.
                    case FromFileImports.Department:
                        group = WtLabels.WtEnumLabelGroups.Departments;
                        DatabaseTableFields.Add("dept_ext_code");
                        DatabaseTableFields.Add("dept_name");
                        break;
                    // Group columns are listed in fixed blocks, such as day 1 to 7 start and end
                    // times, rounding, breaks, meals, regular, overtime and second-overtime hours,
                    // and pay codes. Only grp_name is required, and the rest may stay unmapped.
                    case FromFileImports.Groups:
                        group = WtLabels.WtEnumLabelGroups.Groups;
                        DatabaseTableFields.Add("grp_name");
                        DatabaseTableFields.Add("grp_start1");
                        DatabaseTableFields.Add("grp_start2");
                        DatabaseTableFields.Add("grp_start3");
                        DatabaseTableFields.Add("grp_start4");
                        DatabaseTableFields.Add("grp_start5");
                        DatabaseTableFields.Add("grp_start6");
                        DatabaseTableFields.Add("grp_start7");
                        DatabaseTableFields.Add("grp_end1");
                        DatabaseTableFields.Add("grp_end2");
                        DatabaseTableFields.Add("grp_end3");
                        DatabaseTableFields.Add("grp_end4");
                        DatabaseTableFields.Add("grp_end5");
                        DatabaseTableFields.Add("grp_end6");
                        DatabaseTableFields.Add("grp_end7");
                        DatabaseTableFields.Add("grp_comments");
                        DatabaseTableFields.Add("grp_in_ok");
                        DatabaseTableFields.Add("grp_in_rnd");
                        DatabaseTableFields.Add("grp_in_rnd_after");
                        DatabaseTableFields.Add("grp_in_grace");
                        DatabaseTableFields.Add("grp_out_ok");
                        DatabaseTableFields.Add("grp_out_rnd");
                        DatabaseTableFields.Add("grp_out_rnd_after");
                        DatabaseTableFields.Add("grp_out_grace");

                        DatabaseTableFields.Add("grp_am_paid");
                        DatabaseTableFields.Add("grp_am_period");
                        DatabaseTableFields.Add("grp_am_after");
                        DatabaseTableFields.Add("grp_am_swipe");
                        DatabaseTableFields.Add("grp_pm_paid");
                        DatabaseTableFields.Add("grp_pm_period");
                        DatabaseTableFields.Add("grp_pm_after");
                        DatabaseTableFields.Add("grp_pm_swipe");
                        DatabaseTableFields.Add("grp_brk_rnd_unit");
                        DatabaseTableFields.Add("grp_brk_rnd_after");

                        DatabaseTableFields.Add("grp_meal_paid");
                        DatabaseTableFields.Add("grp_meal_period");
                        DatabaseTableFields.Add("grp_meal_after");
                        DatabaseTableFields.Add("grp_meal_swipe");
                        DatabaseTableFields.Add("grp_meal2_paid");
                        DatabaseTableFields.Add("grp_meal2_period");
                        DatabaseTableFields.Add("grp_meal2_after");
                        DatabaseTableFields.Add("grp_meal2_swipe");
                        DatabaseTableFields.Add("grp_meal_rnd_unit");
                        DatabaseTableFields.Add("grp_meal_rnd_after");

                        DatabaseTableFields.Add("grp_reg_pay_factor");
                        DatabaseTableFields.Add("grp_reg1");
                        DatabaseTableFields.Add("grp_reg2");
                        DatabaseTableFields.Add("grp_reg3");
                        DatabaseTableFields.Add("grp_reg4");
                        DatabaseTableFields.Add("grp_reg5");
                        DatabaseTableFields.Add("grp_reg6");
                        DatabaseTableFields.Add("grp_reg7");

                        DatabaseTableFields.Add("grp_ovt_pay_factor");
                        DatabaseTableFields.Add("grp_ovt1");
                        DatabaseTableFields.Add("grp_ovt2");
                        DatabaseTableFields.Add("grp_ovt3");
                        DatabaseTableFields.Add("grp_ovt4");
                        DatabaseTableFields.Add("grp_ovt5");
                        DatabaseTableFields.Add("grp_ovt6");
                        DatabaseTableFields.Add("grp_ovt7");
                        DatabaseTableFields.Add("grp_wkly_ovt_hrs");
                        DatabaseTableFields.Add("grp_wkly_days_reqd");

                        DatabaseTableFields.Add("grp_ot2_pay_factor");
                        DatabaseTableFields.Add("grp_ov2_1");
                        DatabaseTableFields.Add("grp_ov2_2");
                        DatabaseTableFields.Add("grp_ov2_3");
                        DatabaseTableFields.Add("grp_ov2_4");
                        DatabaseTableFields.Add("grp_ov2_5");
                        DatabaseTableFields.Add("grp_ov2_6");
                        DatabaseTableFields.Add("grp_ov2_7");
                        DatabaseTableFields.Add("grp_ov2_days_reqd");

                        DatabaseTableFields.Add("grp_ml_out1");
                        DatabaseTableFields.Add("grp_ml_out2");
                        DatabaseTableFields.Add("grp_ml_out3");
                        DatabaseTableFields.Add("grp_ml_out4");
                        DatabaseTableFields.Add("grp_ml_out5");
                        DatabaseTableFields.Add("grp_ml_out6");
                        DatabaseTableFields.Add("grp_ml_out7");
                        DatabaseTableFields.Add("grp_ml_in1");
                        DatabaseTableFields.Add("grp_ml_in2");
                        DatabaseTableFields.Add("grp_ml_in3");
                        DatabaseTableFields.Add("grp_ml_in4");
                        DatabaseTableFields.Add("grp_ml_in5");
                        DatabaseTableFields.Add("grp_ml_in6");
                        DatabaseTableFields.Add("grp_ml_in7");
                        DatabaseTableFields.Add("grp_stat_paid");
                        DatabaseTableFields.Add("grp_weeks_rotation");
                        DatabaseTableFields.Add("grp_stat_id");
                        DatabaseTableFields.Add("grp_ei_lo_qualifier");

                        DatabaseTableFields.Add("grp_reg_pay_code");
                        DatabaseTableFields.Add("grp_ovt_pay_code");
                        DatabaseTableFields.Add("grp_ot2_pay_code");
                        DatabaseTableFields.Add("grp_stat_pay_code");
                        DatabaseTableFields.Add("grp_rotation_start");
                        DatabaseTableFields.Add("grp_reg_start1");
                        DatabaseTableFields.Add("grp_reg_start2");
                        DatabaseTableFields.Add("grp_reg_start3");
                        DatabaseTableFields.Add("grp_reg_start4");
                        DatabaseTableFields.Add("grp_reg_start5");

                        DatabaseTableFields.Add("grp_reg_start6");
                        DatabaseTableFields.Add("grp_reg_start7");

                        DatabaseTableFields.Add("grp_ovt_day_or_wk");
                        DatabaseTableFields.Add("grp_nxt_day_search");
                        DatabaseTableFields.Add("grp_brk1_eligibility");
                        DatabaseTableFields.Add("grp_brk2_eligibility");
                        DatabaseTableFields.Add("grp_meal1_eligibility");
                        DatabaseTableFields.Add("grp_meal2_eligibility");
                        DatabaseTableFields.Add("grp_wkly_ov2_hrs");
                        DatabaseTableFields.Add("grp_exp_sch_or_act");
                        DatabaseTableFields.Add("grp_brk1_exclude");
                        DatabaseTableFields.Add("grp_brk2_exclude");
                        DatabaseTableFields.Add("grp_meal1_exclude");
                        DatabaseTableFields.Add("grp_meal2_exclude");
                        DatabaseTableFields.Add("grp_ca_company");
                        break;
                    // Employee columns. badge_no, emp_fname, emp_lname and emp_id are the ones
                    // RequiredFieldsMapped requires.
                    case FromFileImports.Employee:
                        group = WtLabels.WtEnumLabelGroups.Employees;
                        DatabaseTableFields.Add("emp_id");
                        DatabaseTableFields.Add("badge_no");
                        DatabaseTableFields.Add("emp_lname");
                        DatabaseTableFields.Add("emp_fname");
                        DatabaseTableFields.Add("emp_mname");
                        // "Department" and "Group Name" contain no underscore, so the caption
                        // builder below leaves them as they are unless WtLabels supplies a label.
                        DatabaseTableFields.Add("Department");
                        DatabaseTableFields.Add("Group Name");
                        DatabaseTableFields.Add("emp_login");
                        DatabaseTableFields.Add("street");
                        DatabaseTableFields.Add("street_2");
                        DatabaseTableFields.Add("city");
                        DatabaseTableFields.Add("state");
                        DatabaseTableFields.Add("emp_country");
                        DatabaseTableFields.Add("zip_code");
                        DatabaseTableFields.Add("birth_date");
                        DatabaseTableFields.Add("email");
                        DatabaseTableFields.Add("emergency_contact_info");
                        DatabaseTableFields.Add("emp_job_description");
                        DatabaseTableFields.Add("race");
                        DatabaseTableFields.Add("gender");
                        DatabaseTableFields.Add("office_phone");
                        DatabaseTableFields.Add("phone");
                        DatabaseTableFields.Add("ss_number");
                        DatabaseTableFields.Add("start_date");
                        DatabaseTableFields.Add("emp_pcpunch_view");
                        DatabaseTableFields.Add("emp_securitylevel");
                        DatabaseTableFields.Add("full_time_emp");
                        DatabaseTableFields.Add("hourly_emp");
                        DatabaseTableFields.Add("next_review");
                        DatabaseTableFields.Add("notes");
                        break;
                }

                // Both lookups are rebuilt together so they stay inverse copies of each other for
                // the current field list.
                Labels.Clear();
                ReverseLabels.Clear();

                // For each field, a readable caption is built from the name as a fallback, and a
                // label from WtLabels replaces it when one is found.
                for (int i = 0; i < DatabaseTableFields.Count; i++)
                {
                    fldname = (string)DatabaseTableFields[i];
                    // Splits on underscores so each word can be capitalised and joined with single
                    // spaces.
                    string[] items = fldname.Split('_');
                    fldname = "";

                    for (int j = 0; j < items.Length; j++)
                    {
                        if (j > 0) { fldname += " "; }

                        // Upper-cases the first letter of each word and keeps the rest as it is.
                        // For example, "grp_in_rnd_after" gives "Grp In Rnd After" and "ss_number"
                        // gives "Ss Number".
                        fldname += items[j].Substring(0, 1).ToUpper() + items[j].Substring(1, items[j].Length - 1);
                    }

                    try
                    {
                        // Any exception from the label lookup is swallowed, so the built caption
                        // stays in use for that field.
                        fldname = WtLabels.GetLabel(group, (string)DatabaseTableFields[i]);
                    }
                    catch (Exception) { }

                    // Guards against a field name that appears twice in the list, so each internal
                    // name gets exactly one label.
                    if (!Labels.ContainsKey(DatabaseTableFields[i]))
                    {
                        Labels.Add(DatabaseTableFields[i], fldname);
                        ReverseLabels.Add(fldname, DatabaseTableFields[i]);
                    }
                }
            }
            catch (System.Exception e)
            {
                // The method name is put in front of the message so the log shows which loading
                // step failed.
                PelmeviaLogger.Log(WtLogLevel.Error, "LoadFieldsArrayForMapping error: " + e.Message);
                OnWizardError(e.Message);
            }
        }
        /// <summary>
        /// Holds the way MatchFields compares names. NotSet lets the next successful match choose
        /// the mode.
        /// </summary>
        public CompareMode FieldCompareMode
        {
            get { return m_compareMode; }
            set { m_compareMode = value; }
        }
        /// <summary>
        /// Returns false when sDatabaseInternalName has no entry in Database2FileFieldMapping, or
        /// when its entry is an empty string (the blank choice in the mapping dropdown). In that
        /// case it also writes the field's display label into sFieldName, so Labels must already be
        /// loaded. When the field is mapped, sFieldName is left unchanged.
        /// </summary>
        private bool HasRequiredMapping(string sDatabaseInternalName, ref string sFieldName)
        {
            bool res = true;

            // A missing key and an empty mapping are both treated as "not mapped".
            if (! Database2FileFieldMapping.ContainsKey(sDatabaseInternalName) || (string)Database2FileFieldMapping[sDatabaseInternalName] == "")
            {
                // The caller gets the display label rather than the internal name, so a message
                // can show the text the user saw in the mapping grid.
                sFieldName = (string)Labels[sDatabaseInternalName];
                res = false;
            }

            return res;
        }
        /// <summary>
        /// Reports whether a database field name and a file column name match under
        /// FieldCompareMode. While the mode is NotSet, the first successful match chooses the mode,
        /// and every later call uses only that rule. For example, if the first match is ("emp_id",
        /// "emp_id"), the mode becomes EqualMatchingFields, and afterwards a file column equal only
        /// to a field's label no longer matches.
        /// </summary>
        private bool MatchFields(string sDatabaseField, string sFileField)
        {
            bool res = false;

            switch (FieldCompareMode)
            {
                // Both tests run. If the name matches exactly and the label matches too, the
                // second test overrides the mode to LabelMatchingFields.
                case ImportExportWizard.CompareMode.NotSet:
                    if (sDatabaseField == sFileField)
                    {
                        FieldCompareMode = ImportExportWizard.CompareMode.EqualMatchingFields;
                        res = true;
                    }

                    // The ContainsKey check keeps fields without a label from being compared
                    // against a missing entry.
                    if (Labels.ContainsKey(sDatabaseField) && (string)Labels[sDatabaseField] == sFileField)
                    {
                        FieldCompareMode = ImportExportWizard.CompareMode.LabelMatchingFields;
                        res = true;
                    }

                    break;
                // Once the mode is fixed to exact matching, labels are ignored.
                case ImportExportWizard.CompareMode.EqualMatchingFields:
                    if (sDatabaseField == sFileField)
                    {
                        res = true;
                    }
                    break;
                // Once the mode is fixed to label matching, internal names are ignored.
                case ImportExportWizard.CompareMode.LabelMatchingFields:
                    if (Labels.ContainsKey(sDatabaseField) && (string)Labels[sDatabaseField] == sFileField)
                    {
                        res = true;
                    }
                    break;
            }
            return res;
        }
        /// <summary>
        /// Fills DatabaseTableFields only and does not touch Labels or ReverseLabels. Unlike
        /// LoadFieldsArrayForMapping, it includes the id columns (dept_id, grp_id, group_id,
        /// emp_key and others) and lists the employee columns alphabetically. Errors are logged
        /// without a method prefix and are passed to OnWizardError.
        /// </summary>
        private void LoadFieldsArrayForMapping__OLD()
        {
            try
            {
                // Clearing first gives the same replace-not-append behaviour as
                // LoadFieldsArrayForMapping.
                DatabaseTableFields.Clear();

                switch (FromFileImportTableType)
                {
                    // The department list here starts with dept_id ahead of the two columns that
                    // LoadFieldsArrayForMapping offers.
                    case FromFileImports.Department:
                        DatabaseTableFields.Add("dept_id");
                        DatabaseTableFields.Add("dept_ext_code");
                        DatabaseTableFields.Add("dept_name");
                        break;
                    case FromFileImports.Groups:
                        DatabaseTableFields.Add("grp_id");
                        DatabaseTableFields.Add("grp_name");
                        DatabaseTableFields.Add("grp_start1");
                        DatabaseTableFields.Add("grp_start2");
                        DatabaseTableFields.Add("grp_start3");
                        DatabaseTableFields.Add("grp_start4");
                        DatabaseTableFields.Add("grp_start5");
                        DatabaseTableFields.Add("grp_start6");
                        DatabaseTableFields.Add("grp_start7");
                        DatabaseTableFields.Add("grp_end1");
                        DatabaseTableFields.Add("grp_end2");
                        DatabaseTableFields.Add("grp_end3");
                        DatabaseTableFields.Add("grp_end4");
                        DatabaseTableFields.Add("grp_end5");
                        DatabaseTableFields.Add("grp_end6");
                        DatabaseTableFields.Add("grp_end7");
                        DatabaseTableFields.Add("grp_comments");
                        DatabaseTableFields.Add("grp_in_ok");
                        DatabaseTableFields.Add("grp_in_rnd");
                        DatabaseTableFields.Add("grp_in_rnd_after");
                        DatabaseTableFields.Add("grp_in_grace");
                        DatabaseTableFields.Add("grp_out_ok");
                        DatabaseTableFields.Add("grp_out_rnd");
                        DatabaseTableFields.Add("grp_out_rnd_after");
                        DatabaseTableFields.Add("grp_out_grace");

                        DatabaseTableFields.Add("grp_am_paid");
                        DatabaseTableFields.Add("grp_am_period");
                        DatabaseTableFields.Add("grp_am_after");
                        DatabaseTableFields.Add("grp_am_swipe");
                        DatabaseTableFields.Add("grp_pm_paid");
                        DatabaseTableFields.Add("grp_pm_period");
                        DatabaseTableFields.Add("grp_pm_after");
                        DatabaseTableFields.Add("grp_pm_swipe");
                        DatabaseTableFields.Add("grp_brk_rnd_unit");
                        DatabaseTableFields.Add("grp_brk_rnd_after");

                        DatabaseTableFields.Add("grp_meal_paid");
                        DatabaseTableFields.Add("grp_meal_period");
                        DatabaseTableFields.Add("grp_meal_after");
                        DatabaseTableFields.Add("grp_meal_swipe");
                        DatabaseTableFields.Add("grp_meal2_paid");
                        DatabaseTableFields.Add("grp_meal2_period");
                        DatabaseTableFields.Add("grp_meal2_after");
                        DatabaseTableFields.Add("grp_meal2_swipe");
                        DatabaseTableFields.Add("grp_meal_rnd_unit");
                        DatabaseTableFields.Add("grp_meal_rnd_after");

                        DatabaseTableFields.Add("grp_reg_pay_factor");
                        DatabaseTableFields.Add("grp_reg1");
                        DatabaseTableFields.Add("grp_reg2");
                        DatabaseTableFields.Add("grp_reg3");
                        DatabaseTableFields.Add("grp_reg4");
                        DatabaseTableFields.Add("grp_reg5");
                        DatabaseTableFields.Add("grp_reg6");
                        DatabaseTableFields.Add("grp_reg7");

                        DatabaseTableFields.Add("grp_ovt_pay_factor");
                        DatabaseTableFields.Add("grp_ovt1");
                        DatabaseTableFields.Add("grp_ovt2");
                        DatabaseTableFields.Add("grp_ovt3");
                        DatabaseTableFields.Add("grp_ovt4");
                        DatabaseTableFields.Add("grp_ovt5");
                        DatabaseTableFields.Add("grp_ovt6");
                        DatabaseTableFields.Add("grp_ovt7");
                        DatabaseTableFields.Add("grp_wkly_ovt_hrs");
                        DatabaseTableFields.Add("grp_wkly_days_reqd");

                        DatabaseTableFields.Add("grp_ot2_pay_factor");
                        DatabaseTableFields.Add("grp_ov2_1");
                        DatabaseTableFields.Add("grp_ov2_2");
                        DatabaseTableFields.Add("grp_ov2_3");
                        DatabaseTableFields.Add("grp_ov2_4");
                        DatabaseTableFields.Add("grp_ov2_5");
                        DatabaseTableFields.Add("grp_ov2_6");
                        DatabaseTableFields.Add("grp_ov2_7");
                        DatabaseTableFields.Add("grp_ov2_days_reqd");

                        DatabaseTableFields.Add("grp_ml_out1");
                        DatabaseTableFields.Add("grp_ml_out2");
                        DatabaseTableFields.Add("grp_ml_out3");
                        DatabaseTableFields.Add("grp_ml_out4");
                        DatabaseTableFields.Add("grp_ml_out5");
                        DatabaseTableFields.Add("grp_ml_out6");
                        DatabaseTableFields.Add("grp_ml_out7");
                        DatabaseTableFields.Add("grp_ml_in1");
                        DatabaseTableFields.Add("grp_ml_in2");
                        DatabaseTableFields.Add("grp_ml_in3");
                        DatabaseTableFields.Add("grp_ml_in4");
                        DatabaseTableFields.Add("grp_ml_in5");
                        DatabaseTableFields.Add("grp_ml_in6");
                        DatabaseTableFields.Add("grp_ml_in7");
                        DatabaseTableFields.Add("grp_stat_paid");
                        DatabaseTableFields.Add("grp_weeks_rotation");
                        DatabaseTableFields.Add("grp_stat_id");
                        DatabaseTableFields.Add("grp_ei_lo_qualifier");

                        DatabaseTableFields.Add("grp_reg_pay_code");
                        DatabaseTableFields.Add("grp_ovt_pay_code");
                        DatabaseTableFields.Add("grp_ot2_pay_code");
                        DatabaseTableFields.Add("grp_stat_pay_code");
                        DatabaseTableFields.Add("grp_rotation_start");
                        DatabaseTableFields.Add("grp_reg_start1");
                        DatabaseTableFields.Add("grp_reg_start2");
                        DatabaseTableFields.Add("grp_reg_start3");
                        DatabaseTableFields.Add("grp_reg_start4");
                        DatabaseTableFields.Add("grp_reg_start5");

                        DatabaseTableFields.Add("grp_reg_start6");
                        DatabaseTableFields.Add("grp_reg_start7");

                        DatabaseTableFields.Add("grp_ovt_day_or_wk");
                        DatabaseTableFields.Add("grp_nxt_day_search");
                        DatabaseTableFields.Add("grp_brk1_eligibility");
                        DatabaseTableFields.Add("grp_brk2_eligibility");
                        DatabaseTableFields.Add("grp_meal1_eligibility");
                        DatabaseTableFields.Add("grp_meal2_eligibility");
                        DatabaseTableFields.Add("grp_wkly_ov2_hrs");
                        DatabaseTableFields.Add("grp_exp_sch_or_act");
                        DatabaseTableFields.Add("grp_brk1_exclude");
                        DatabaseTableFields.Add("grp_brk2_exclude");
                        DatabaseTableFields.Add("grp_meal1_exclude");
                        DatabaseTableFields.Add("grp_meal2_exclude");
                        DatabaseTableFields.Add("grp_ca_company");
                        break;
                    // This employee list includes id, key, password, salary, status and date
                    // columns that are not in the list LoadFieldsArrayForMapping builds.
                    case FromFileImports.Employee:
                        DatabaseTableFields.Add("badge_no");
                        DatabaseTableFields.Add("birth_date");
                        DatabaseTableFields.Add("city");
                        DatabaseTableFields.Add("date_updated");
                        DatabaseTableFields.Add("dept_id");
                        DatabaseTableFields.Add("email");
                        DatabaseTableFields.Add("emergency_contact_info");
                        DatabaseTableFields.Add("emp_country");
                        DatabaseTableFields.Add("emp_fname");
                        DatabaseTableFields.Add("emp_id");
                        DatabaseTableFields.Add("emp_job");
                        DatabaseTableFields.Add("emp_job_description");
                        DatabaseTableFields.Add("emp_key");
                        DatabaseTableFields.Add("emp_lname");
                        DatabaseTableFields.Add("emp_login");
                        DatabaseTableFields.Add("emp_mname");
                        DatabaseTableFields.Add("emp_password");
                        DatabaseTableFields.Add("emp_pcpunch_view");
                        DatabaseTableFields.Add("emp_securitylevel");
                        DatabaseTableFields.Add("full_time_emp");
                        DatabaseTableFields.Add("gender");
                        DatabaseTableFields.Add("group_id");
                        DatabaseTableFields.Add("hourly_emp");
                        DatabaseTableFields.Add("manager_key");
                        DatabaseTableFields.Add("next_review");
                        DatabaseTableFields.Add("notes");
                        DatabaseTableFields.Add("office_phone");
                        DatabaseTableFields.Add("phone");
                        DatabaseTableFields.Add("race");
                        DatabaseTableFields.Add("salary");
                        DatabaseTableFields.Add("ss_number");
                        DatabaseTableFields.Add("start_date");
                        DatabaseTableFields.Add("state");
                        DatabaseTableFields.Add("status");
                        DatabaseTableFields.Add("street");
                        DatabaseTableFields.Add("street_2");
                        DatabaseTableFields.Add("termination_date");
                        DatabaseTableFields.Add("zip_code");
                        break;
                }
            }
            catch (System.Exception e)
            {
                PelmeviaLogger.Log(WtLogLevel.Error, e.Message);
                OnWizardError(e.Message);
            }
        }
        /// <summary>
        /// Reads FromFilePath into a DataSet table "ROOT" and binds it to both preview grids. It
        /// then records the column captions in FileTableFields and calls LoadFieldsArrayForMapping.
        /// Because of this order, the file columns and the database fields are both ready before
        /// LoadMappingGridData runs.
        /// </summary>
        private void LoadPreviewGridData()
        {
            try
            {
                // The second constructor argument is passed as false. Its meaning is set by
                // CSVDataAdapter.
                Pelmevia.DataAdapters.CSVDataAdapter csvda = new Pelmevia.DataAdapters.CSVDataAdapter(FromFilePath, false);
                DataSet ds = new DataSet();

                // The header-row setting comes from the checkbox, but the retry below can turn it
                // off.
                csvda.HasHeaderRow = chkFirstRowHeaders.Checked;
                // Maps the dropdown index to a delimiter character: 0 comma, 1 tab, 2 semicolon, 3
                // colon, 4 space, 5 pipe. An index of -1 (nothing selected) is raised to 0, which
                // means comma.
                csvda.Delimiter = ",\t;: |"[Math.Max(cboDelimiter.SelectedIndex, 0)];

                try
                {
                    // The first attempt uses the user's header choice.
                    csvda.Fill(ds, "ROOT");
                }
                catch (System.Exception)
                {
                    //if there is an error it is likely that the first row has all the headers so lets turn that off
                    csvda.HasHeaderRow = false;

                    // A fresh DataSet drops anything the failed Fill may have added. If this
                    // second Fill also fails, the exception reaches the outer catch, which logs it
                    // and reports the error.
                    ds = new DataSet();

                    csvda.Fill(ds, "ROOT");

                    //uncheck first row headers
                    chkFirstRowHeaders.Checked = false;
                    // Disabling the checkbox keeps the user from turning header rows back on for a
                    // file that has just failed to load with them.
                    chkFirstRowHeaders.Enabled = false;
                }

                gridEX_PreviewData.EnableGrouping = false;
                gridEX_PreviewData.AlternatingColors = true;
                gridEX_PreviewData.AllowEdit = InheritableBoolean.True;
                // The caption loop below depends on RetrieveStructure having created the grid
                // columns from the bound table.
                gridEX_PreviewData.SetDataBinding(ds.Tables[0], "");
                gridEX_PreviewData.RetrieveStructure();
                gridEX_PreviewData.AutoSizeColumns();
                gridEX_PreviewData.AllowGroupingMenu = false;
                gridEX_PreviewData.AllowShowHide = false;

                gridEX_PreviewData2.EnableGrouping = false;
                gridEX_PreviewData2.AlternatingColors = true;
                gridEX_PreviewData2.AllowEdit = InheritableBoolean.True;
                // The second preview grid is bound to the same DataTable instance as the first, so
                // both show the same rows.
                gridEX_PreviewData2.SetDataBinding(ds.Tables[0], "");
                gridEX_PreviewData2.RetrieveStructure();
                gridEX_PreviewData2.AutoSizeColumns();
                gridEX_PreviewData2.AllowGroupingMenu = false;
                gridEX_PreviewData2.AllowShowHide = false;

                // Cleared so that reloading a file does not keep captions from an earlier file.
                FileTableFields.Clear();

                for (int i = 0; i < gridEX_PreviewData.RootTable.Columns.Count; i++)
                {
                    // Captions come from the first preview grid after RetrieveStructure. With a
                    // header row these are the header texts; otherwise they are whatever names the
                    // adapter gave the columns.
                    FileTableFields.Add(gridEX_PreviewData.RootTable.Columns[i].Caption);
                }

                // Must run after FileTableFields is filled, because LoadMappingGridData needs both
                // lists and Labels.
                LoadFieldsArrayForMapping();
            }
            catch (System.Exception e)
            {
                PelmeviaLogger.Log(WtLogLevel.Error, "LoadPreviewGridData error: " + e.Message);
                OnWizardError(e.Message);
            }
        }
        /// <summary>
        /// Checks the mandatory columns for the table chosen in cbFileToTable (0 Departments, 1
        /// Groups, 2 Employees). Any other index returns true. Every check runs without stopping
        /// early, so req_field ends up holding the label of the last missing field in check order.
        /// For example, if both badge_no and emp_id are unmapped for Employees, req_field receives
        /// emp_id's label.
        /// </summary>
        private bool RequiredFieldsMapped(ref string req_field)
        {
            bool res = true;

            // This uses the combo index, not FromFileImportTableType, so the two must describe the
            // same table for the check to match the field list.
            switch (cbFileToTable.SelectedIndex)
            {
                case 0: //Departments
                    // dept_name is checked before dept_ext_code, so if both are missing, req_field
                    // reports dept_ext_code.
                    if (!HasRequiredMapping("dept_name", ref req_field)) { res = false; }
                    if (!HasRequiredMapping("dept_ext_code", ref req_field)) { res = false; }
                    break;
                case 1: //Groups
                    if (!HasRequiredMapping("grp_name", ref req_field)) { res = false; }
                    break;
                case 2: //Employees
                    // Four employee columns are required, and a missing emp_id overwrites any
                    // earlier missing label in req_field.
                    if (!HasRequiredMapping("badge_no", ref req_field)) { res = false; }
                    if (!HasRequiredMapping("emp_fname", ref req_field)) { res = false; }
                    if (!HasRequiredMapping("emp_lname", ref req_field)) { res = false; }
                    if (!HasRequiredMapping("emp_id", ref req_field)) { res = false; }
                    break;
            }

            return res;
        }
        /// <summary>
        /// Builds the two-column mapping grid: a read-only column of display labels, one row per
        /// DatabaseTableFields entry in list order, and a dropdown column whose choices are a blank
        /// entry followed by each FileTableFields caption. All mapped values start empty.
        /// </summary>
        private void LoadMappingGridData()
        {
            try
            {
                // The grid is built only once. When RootTable already exists the method returns at
                // once, so later changes to the file or table type do not rebuild the rows or the
                // dropdown here.
                if(gridEX_FieldMapping.RootTable != null) { return;}

                gridEX_FieldMapping.EnableGrouping = false;
                gridEX_FieldMapping.AlternatingColors = true;
                gridEX_FieldMapping.AllowEdit = InheritableBoolean.True;
                gridEX_FieldMapping.CurrentCellDroppedDown = true;

                // The column names come from the FLD_COLUMN_NAME and FLD_MAPPEDTO constants, which
                // are also used below to set the edit type of each column.
                DataTable table = new DataTable("ROOT");
                DataColumn col = new DataColumn(FLD_COLUMN_NAME, typeof(string));
                DataColumn col2 = new DataColumn(FLD_MAPPEDTO, typeof(string));
                table.Columns.Add(col);
                table.Columns.Add(col2);

                foreach (string fieldname in DatabaseTableFields)
                {
                    object[] objs = new object[2];

                    // The row shows the display label, not the internal name, so turning a row
                    // back into a database field has to go through a label-to-name lookup such as
                    // ReverseLabels.
                    objs[0] = (string)Labels[fieldname];
                    objs[1] = string.Empty;

                    table.Rows.Add(objs);
                }

                gridEX_FieldMapping.SetDataBinding(table, "");
                gridEX_FieldMapping.RetrieveStructure();
                gridEX_FieldMapping.AutoSizeColumns();
                gridEX_FieldMapping.ColumnAutoResize = true;

                gridEX_FieldMapping.RootTable.Columns[FLD_COLUMN_NAME].EditType = EditType.NoEdit;
                // With a value list and DropDownList editing, a mapped value can only be one of
                // the listed file columns or the blank entry.
                gridEX_FieldMapping.RootTable.Columns[FLD_MAPPEDTO].HasValueList = true;
                gridEX_FieldMapping.RootTable.Columns[FLD_MAPPEDTO].EditType = EditType.DropDownList;

                GridEXValueListItemCollection valuelist = gridEX_FieldMapping.RootTable.Columns[FLD_MAPPEDTO].ValueList;

                // The blank first item lets the user clear a mapping. An empty value is what
                // HasRequiredMapping treats as "not mapped".
                valuelist.Add(new GridEXValueListItem("", ""));

                // Each file column caption is used both as the stored value and as the displayed
                // text.
                for( int i = 0; i < FileTableFields.Count; i++)
                {
                    valuelist.Add(new GridEXValueListItem((string)FileTableFields[i], (string)FileTableFields[i]));
                }
            }
            catch (System.Exception e)
            {
                PelmeviaLogger.Log(WtLogLevel.Error, "LoadMappingGridData error: " + e.Message);
                OnWizardError(e.Message);
            }
        }
	}
}
