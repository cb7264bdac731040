using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using Pelmevia.Utility;
using Pelmevia.Generated;
using Pelmevia.QuickBooks;
using Pelmevia.DataAccess;
using Pelmevia.QBConnect;

namespace Pelmevia.NorlaNor
{
	public class PECommandLine
	{
		// Logic from modeless\pe_commandlineoptions.frm: 	UpdateAndExport function
		// performs payroll export (driven by XML files)
		static void PerformExport( PayrollExportMgr pem, string sFile, string sSysPayroll,
				int nPayPeriod, string sDept, string sGroup, bool bSalaryOverrideOption ) {

			bool bAbsenceAdjusted = false;
			bool bFileWritten = false;
			try {

				Hashtable hsCaptions = new Hashtable();
				Hashtable hsFields = new Hashtable();

				PE_File peFile = pem.GetPE_File( sSysPayroll );
				if ( peFile == null ) {
					MessageBox.Show( "Cannot read payroll export settings." );
					return;
				}

				bool bIncludeAbsencePaidTime = (peFile.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] == "T");
				ArrayList arrEmployeeRows = new ArrayList();

				// based on the employees table, construct a database query based on additional, optional constraints
				WtEmployee dtEmp = new WtEmployee();
				dtEmp.AddKeyField( "record_status" );
				dtEmp.RecordStatus = (int) CyvaVik.Members.RECORD_STATUS.ACTIVE;
				dtEmp.AddKeyField( "status" );
				dtEmp.Status = "A";

				WtGroups dtGroup = new WtGroups();
				if ( sGroup != "" ) {
					dtGroup.AddKeyField( "grp_name" );
					dtGroup.GrpName = sGroup;
					dtGroup.AddKeyField( "record_status" );
					dtGroup.RecordStatus = (int) CyvaVik.Members.RECORD_STATUS.ACTIVE;
					if ( dtGroup.Retrieve() ) {
						dtEmp.AddKeyField( "group_id" );
						dtEmp.GroupId = dtGroup.GrpId;
					}
				}
				if ( sDept != "" ) {
					WtDepartment dtDept = new WtDepartment();
					dtDept.AddKeyField( "dept_name" );
					dtDept.DeptName = sDept;
					dtDept.AddKeyField( "record_status" );
					dtDept.RecordStatus = (int) CyvaVik.Members.RECORD_STATUS.ACTIVE;
					if ( dtDept.Retrieve() ) {
						dtEmp.AddKeyField( "dept_id" );
						dtEmp.DeptId = dtDept.DeptId;
					}
				}

				WtEmployee[] dtEmployees = dtEmp.RetrieveArray();
				DateTime dtStart = DateTime.MinValue;
				DateTime dtEnd = DateTime.MinValue;
				CyvaVik.Members.GetPayPeriod( nPayPeriod, ref dtStart, ref dtEnd );

				foreach ( WtEmployee dtEmployee in dtEmployees ) {

					// logic for processing row and iterators ( so we can "split" a row )
					bool bContinueRow = true;
					int nRowCount = 0;
					string sRowCode;
					string sRowValue;

					// collect all data that will be needed to fill out the full row
					// do this in advance so this data doesn't need to be collected each time through the code
					int nEmpKey = dtEmployee.EmpKey;

					WtGroups dtEmployeeGroup = new WtGroups();
					dtEmployeeGroup.AddKeyField( "grp_id" );
					dtEmployeeGroup.GrpId = dtEmployee.GroupId;
					dtEmployeeGroup.Retrieve();

					// first, we need to peek at the code and value hashes to see if they're empty or not
					bool bEmpHasHours = false;

                    bool bSalaryAdjustment = false;
					// An HourlyEmp value of "0" marks a salaried employee. The salary adjustment
					// applies only when the /s option was also given.
					if( dtEmployee.HourlyEmp == "0" )
					{
						if( bSalaryOverrideOption )
						{
							bSalaryAdjustment = true;
						}
					}

					Hashtable hsAbsenceHours = new Hashtable();
					// Absence hours are collected once per employee, before any line is built, and
					// shared by the three absence field types. Each pair is removed from the table
					// after it is written, so a pair is never written twice.
					if ( peFile.Fields.HasField( PE_FieldList.PEFields.AbsencesPerPayPeriod ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.GenericAbsencePerPayPeriod ) ) {
						// This call and the one below fill separate tables. Both pass the same
						// bAbsenceAdjusted by reference, so either call can set the flag for the
						// whole export.
						PE_UtilFunc.PE_PaidAbsenceHoursPerPP( dtEmployee.EmpKey, dtStart, dtEnd, bIncludeAbsencePaidTime,
							 true,  bSalaryAdjustment,  dtEmployeeGroup,  ref hsAbsenceHours,  ref bAbsenceAdjusted,  (int) dtEmployee.GroupId );
						if ( hsAbsenceHours.Count > 0 ) {
							bEmpHasHours = true;
						}
					}

					Hashtable hsPaidAbsenceHours = new Hashtable();
					if (peFile.Fields.HasField(PE_FieldList.PEFields.PaidAbsencesPerPayPeriod))
					{
						PE_UtilFunc.PE_PaidAbsenceHoursPerPP(dtEmployee.EmpKey, dtStart, dtEnd, bIncludeAbsencePaidTime,
							 true,  bSalaryAdjustment,  dtEmployeeGroup,  ref hsPaidAbsenceHours,  ref bAbsenceAdjusted,  (int) dtEmployee.GroupId );
						if (hsPaidAbsenceHours.Count > 0)
						{
							bEmpHasHours = true;
						}
					}

					// read all the code collection info into some global memory variables
					Queue<string> qsCollectionCodes = new Queue<string>();
					Queue<double> qnCollectionValues = new Queue<double>();
					Queue<DateTime> qsCollectionDates = new Queue<DateTime>();
					bool bEmpHasTimePerCodePerDayInAPayPeriod = false;
					if ( peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_PayCode ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_PayCodeDesc ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_CodeHours ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_CodeYear ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_CodeMonth ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_CodeDay ) ||
						 peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_CodeDate ) ) {
						PE_UtilFunc.PE_CollectCodesAndHours( dtEmployee.EmpKey, dtStart, dtEnd,
							                                 ref qsCollectionCodes, ref qnCollectionValues, ref qsCollectionDates, dtEmployeeGroup, bSalaryAdjustment );
						if ( qsCollectionCodes.Count > 0 ) {
							bEmpHasTimePerCodePerDayInAPayPeriod = true;
						}
					}

					bool bEmpHasTimePerCodePerPayPeriod = false;
					DateTime dtCollectionDate = DateTime.MinValue;
					if ( !bEmpHasTimePerCodePerDayInAPayPeriod &&
						 ( peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_PayCode_PP ) ||
						   peFile.Fields.HasField( PE_FieldList.PEFields.IteratorElem_Totals_PP ) ) ) {
						// This call fills the same queues as the per-day collection above, so it is
						// only made when the per-day collection found no codes.
						PE_UtilFunc.PE_CollectCodesAndHours_PP( dtEmployee.EmpKey, dtStart, dtEnd,
							ref qsCollectionCodes, ref qnCollectionValues, ref qsCollectionDates, dtEmployeeGroup, bSalaryAdjustment );
						if ( qsCollectionCodes.Count > 0 ) {
							bEmpHasTimePerCodePerPayPeriod = true;
						}
					}
					// if we get here, read one set of codes into the queue of temporary values for this row
					while ( true ) {

						// switching any field to an iterator will cause a whole new line to be inserted in the
						// export file
						ArrayList arrRowFields = new ArrayList();

						bContinueRow = false;
						int nSecondsReg = 0;
						int nSecondsOT = 0;
						int nSecondsOT2 = 0;
						int nSecondsAbs = 0;
						string sPayrollCodeReg = "";
						string sPayrollCodeOT = "";
						string sPayrollCodeOT2 = "";
						string sAbsPayrollCode = "";
						string sValue = "";

						DateTime dtPPStart = DateTime.MinValue;
						DateTime dtPPEnd = DateTime.MinValue;
						int nColumn = 0;

						// consume one return code and one return value from the queue, if we're iterating
						if ( bEmpHasTimePerCodePerDayInAPayPeriod && qsCollectionCodes.Count > 0 ) {
							sRowCode = (string) qsCollectionCodes.Dequeue();
							sRowValue = ((double) qnCollectionValues.Dequeue()).ToString();
							dtCollectionDate = (DateTime) qsCollectionDates.Dequeue();
							if ( qsCollectionCodes.Count > 0 ) {
								bContinueRow = true;
							}
							bEmpHasHours = true;
						} else if ( bEmpHasTimePerCodePerPayPeriod ) {
							sRowCode = (string) qsCollectionCodes.Dequeue();
							sRowValue = ((double) qnCollectionValues.Dequeue()).ToString();
							dtCollectionDate = (DateTime) qsCollectionDates.Dequeue();
							if ( qsCollectionCodes.Count > 0 ) {
								bContinueRow = true;
							}
							bEmpHasHours = true;
						} else {
							sRowCode = String.Empty;
							sRowValue = ((double) 0).ToString();
							dtCollectionDate = DateTime.MinValue;
						}

						// for each item in the pe_file, add the appropriate values to the current row
						for ( int nField = 0; nField < peFile.Fields.Count; nField++ ) {

							// look up this field
							PE_Field peField = peFile.Fields.GetFieldAtPosition( nField );
							if ( peField == null ) {
								break;
							}

							PE_FieldList.PEFields fieldType = PE_FieldList.PEFieldFromString( peField.Properties[PE_PropList.PEProperties.FieldName] );

							// some fields don't add a column in the output file, but instead they're used to control things
							// while writing another field ( like the paid absence codes one, which can have any number of
							// pairs of (absencecode, timevalue) -- we must support more pairs in a data file than we
							// have columns of fields so this is the way that we accomplish it)
							switch ( fieldType ) {
								case PE_FieldList.PEFields.CompanyID:
									// used for .qif files
									sValue = CyvaVik.Members.m_Globals.SysPayrollId;
									break;

								case PE_FieldList.PEFields.DepartmentCode:
									sValue = PE_UtilFunc.PE_DepartmentCode( dtEmployee.EmpKey );
									break;

								case PE_FieldList.PEFields.GroupName:
									sValue = dtEmployeeGroup.GrpName;
									break;

								// Both dates come from PE_PayrollPP and are stored in locals that
								// are reset for each line, so the start date and end date fields
								// each make their own call.
								case PE_FieldList.PEFields.PayPeriodStartDate:
									PE_UtilFunc.PE_PayrollPP( nPayPeriod, ref dtPPStart, ref dtPPEnd );
									sValue = dtPPStart.ToShortDateString();
									break;

								case PE_FieldList.PEFields.PayPeriodEndDate:
									PE_UtilFunc.PE_PayrollPP( nPayPeriod, ref dtPPStart, ref dtPPEnd );
									sValue = dtPPEnd.ToShortDateString();
									break;

								case PE_FieldList.PEFields.Sch_Hrs_PP:
									sValue = PE_UtilFunc.PE_Scheduled_Hrs_PP( dtStart, dtEnd, (int) dtEmployee.GroupId ).ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.Sch_Hrs_Day:
									sValue = PE_UtilFunc.PE_Scheduled_Hrs_Day( (int) dtEmployee.GroupId, CyvaVik.Members.GetServerTime().Date ).ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.EmployeeID:
									sValue = PE_UtilFunc.PE_EmployeeId( nEmpKey ).ToString();
									break;

								case PE_FieldList.PEFields.EmployeeName:
									sValue = PE_UtilFunc.PE_EmployeeName( nEmpKey );
									break;

								case PE_FieldList.PEFields.FixedValueField1:
								case PE_FieldList.PEFields.FixedValueField2:
								case PE_FieldList.PEFields.FixedValueField3:
								case PE_FieldList.PEFields.FixedValueField4:
								case PE_FieldList.PEFields.FixedValueField5:
								case PE_FieldList.PEFields.FixedValueField6:
								case PE_FieldList.PEFields.FixedValueField7:
								case PE_FieldList.PEFields.FixedValueField8:
								case PE_FieldList.PEFields.FixedValueField9:
								case PE_FieldList.PEFields.FixedValueField10:
								case PE_FieldList.PEFields.FixedValueField11:
								case PE_FieldList.PEFields.FixedValueField12:
								case PE_FieldList.PEFields.FixedValueField13:
								case PE_FieldList.PEFields.FixedValueField14:
								case PE_FieldList.PEFields.FixedValueField15:
								case PE_FieldList.PEFields.FixedValueField16:
								case PE_FieldList.PEFields.FixedValueField17:
								case PE_FieldList.PEFields.FixedValueField18:
								case PE_FieldList.PEFields.FixedValueField19:
								case PE_FieldList.PEFields.FixedValueField20:
								case PE_FieldList.PEFields.FixedValueField21:
								case PE_FieldList.PEFields.FixedValueField22:
								case PE_FieldList.PEFields.FixedValueField23:
								case PE_FieldList.PEFields.FixedValueField24:
								case PE_FieldList.PEFields.FixedValueField25:
								case PE_FieldList.PEFields.FixedValueField26:
								case PE_FieldList.PEFields.FixedValueField27:
								case PE_FieldList.PEFields.FixedValueField28:
								case PE_FieldList.PEFields.FixedValueField29:
								case PE_FieldList.PEFields.FixedValueField30:
								case PE_FieldList.PEFields.FixedValueField31:
									// retrieve the fixed value, and remove leading and trailing quotes
									sValue = peField.Properties[PE_PropList.PEProperties.FieldFixedValue];
									// The outer quotes are removed only when the value both starts
									// and ends with a quote. A single quote character on its own
									// meets both tests, and Substring(1, -1) would then throw.
									if ( sValue.IndexOf( "\"" ) == 0 && sValue.LastIndexOf( "\"" ) == sValue.Length - 1 ) {
										sValue = sValue.Substring( 1, sValue.Length - 2 );
									}
									break;

								case PE_FieldList.PEFields.IteratorElem_PayCode:
									sValue = sRowCode;
									break;

								case PE_FieldList.PEFields.IteratorElem_PayCodeDesc:
									sValue = PE_UtilFunc.PE_PayrollCodeDescription( sRowCode );
									break;

								case PE_FieldList.PEFields.IteratorElem_CodeHours:
									sValue = sRowValue;
									break;

								case PE_FieldList.PEFields.IteratorElem_CodeYear:
									sValue = dtCollectionDate.Year.ToString();
									break;

								case PE_FieldList.PEFields.IteratorElem_CodeMonth:
									sValue = dtCollectionDate.Month.ToString();
									break;

								case PE_FieldList.PEFields.IteratorElem_CodeDay:
									sValue = dtCollectionDate.Day.ToString();
									break;

								case PE_FieldList.PEFields.IteratorElem_CodeDate:
									sValue = dtCollectionDate.ToShortDateString();
									break;

								case PE_FieldList.PEFields.IteratorElem_PayCode_PP:
									sValue = sRowCode;
									break;

								case PE_FieldList.PEFields.IteratorElem_Totals_PP:
									sValue = sRowValue;
									break;

								case PE_FieldList.PEFields.PayrollCode_Reg:
									// One call returns all three payroll codes for the employee's
									// group, and each case then picks the code it needs.
									PE_UtilFunc.PE_PayrollCode( (int) dtEmployee.GroupId, ref sPayrollCodeReg, ref sPayrollCodeOT, ref sPayrollCodeOT2 );
									sValue = sPayrollCodeReg;
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.PayrollCode_OT:
									PE_UtilFunc.PE_PayrollCode( (int) dtEmployee.GroupId, ref sPayrollCodeReg, ref sPayrollCodeOT, ref sPayrollCodeOT2 );
									sValue = sPayrollCodeOT;
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.PayrollCode_OT2:
									PE_UtilFunc.PE_PayrollCode( (int) dtEmployee.GroupId, ref sPayrollCodeReg, ref sPayrollCodeOT, ref sPayrollCodeOT2 );
									sValue = sPayrollCodeOT2;
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								// PE_HoursPerPP fills the regular, overtime, second-overtime and
								// absence totals in seconds, and each case uses one of them. The
								// call is repeated for every such field on every line.
								case PE_FieldList.PEFields.Reg_Hrs_PP:
									PE_UtilFunc.PE_HoursPerPP( dtEmployee.EmpKey, dtStart, dtEnd, bIncludeAbsencePaidTime,
										                                     false,  bSalaryAdjustment,
										                                     ref nSecondsReg,
										                                     ref nSecondsOT,
										                                     ref nSecondsOT2,
										                                     ref nSecondsAbs,  dtGroup,  (int) dtEmployee.GroupId );
									sValue = nSecondsReg.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.OT_Hrs_PP:
									PE_UtilFunc.PE_HoursPerPP( dtEmployee.EmpKey, dtStart, dtEnd, bIncludeAbsencePaidTime,
										 false,  bSalaryAdjustment,  ref nSecondsReg,  ref nSecondsOT,  ref nSecondsOT2,  ref nSecondsAbs,  dtGroup,  (int) dtEmployee.GroupId );
									sValue = nSecondsOT.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.OT2_Hrs_PP:
									PE_UtilFunc.PE_HoursPerPP( dtEmployee.EmpKey, dtStart, dtEnd, bIncludeAbsencePaidTime,
										 false,  bSalaryAdjustment,  ref nSecondsReg,  ref nSecondsOT,  ref nSecondsOT2,  ref nSecondsAbs,  dtGroup,  (int) dtEmployee.GroupId );
									sValue = nSecondsOT2.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								// Day fields use today's server date, not the selected pay period.
								case PE_FieldList.PEFields.Reg_Hrs_Day:
									PE_UtilFunc.PE_HoursPerDay( dtEmployee.EmpKey, CyvaVik.Members.GetServerTime().Date,
										                        ref nSecondsReg, ref nSecondsOT, ref nSecondsOT2, ref nSecondsAbs );
									sValue = nSecondsReg.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.OT_Hrs_Day:
									PE_UtilFunc.PE_HoursPerDay( dtEmployee.EmpKey, CyvaVik.Members.GetServerTime().Date,
										                        ref nSecondsReg, ref nSecondsOT, ref nSecondsOT2, ref nSecondsAbs );
									sValue = nSecondsOT.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.OT2_Hrs_Day:
									PE_UtilFunc.PE_HoursPerDay( dtEmployee.EmpKey, CyvaVik.Members.GetServerTime().Date,
										                        ref nSecondsReg, ref nSecondsOT, ref nSecondsOT2, ref nSecondsAbs );
									sValue = nSecondsOT2.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.Abs_Hrs_PP:
									PE_UtilFunc.PE_FromTotals_HoursPerPP( dtEmployee.EmpKey, dtStart, dtEnd,
										ref nSecondsReg, ref nSecondsOT, ref nSecondsOT2, ref nSecondsAbs, dtGroup );
									sValue = nSecondsAbs.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.Abs_Hrs_Day:
									PE_UtilFunc.PE_HoursPerDay( dtEmployee.EmpKey, CyvaVik.Members.GetServerTime().Date,
										                        ref nSecondsReg, ref nSecondsOT, ref nSecondsOT2, ref nSecondsAbs );
									sValue = nSecondsAbs.ToString();
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.Abs_PayrollCode:
									bool bAbsHasExcusedHours = false;
									bool bAbsHasOutsideOfScheduleHours = false;
									PE_UtilFunc.PE_AbsencePayrollCode( dtEmployee.EmpKey, CyvaVik.Members.GetServerTime().Date, ref sAbsPayrollCode, ref bAbsHasExcusedHours, ref bAbsHasOutsideOfScheduleHours );
									sValue = sAbsPayrollCode;
									bEmpHasHours |= PE_UtilFunc.PE_ValueHasHours( peField, sValue );
									break;

								case PE_FieldList.PEFields.BatchId:
									// required for ADP imports
									sValue = "1";
									break;

								case PE_FieldList.PEFields.TipAmount:
									// required for ADP imports
									sValue = "0";
									break;

								case PE_FieldList.PEFields.PaidAbsencesPerPayPeriod:
									// combined timesheet and absence hours
									{
										int nCodesPerLine = Convert.ToInt32( peField.Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] );
										int nAbsencesOnThisLine = 0;
										ArrayList arrRemoveAbsences = new ArrayList();

										IDictionaryEnumerator eAbsences = hsPaidAbsenceHours.GetEnumerator();
										eAbsences.Reset();
										while ( eAbsences.MoveNext() ) {
											// Once this line holds nCodesPerLine pairs,
											// bContinueRow is set so another line is built for the
											// same employee. A value of zero or less means no
											// limit, and every remaining pair goes on this one
											// line.
											if ( nCodesPerLine > 0 && nAbsencesOnThisLine >= nCodesPerLine ) {
												bContinueRow = true;
												break;
											}
											// add a new column header (caption) to the hash table if it doesn't have the caption already
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Other Code" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Other Amount" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;

											// now add the new entries for the pair of absence values
											string sAbsCode = (string) eAbsences.Key;
											string sAbsHours = ((int) eAbsences.Value).ToString();
											// sAbsValue has already been checked against being an absence with
											// no hours, so don't check it again...
											PE_UtilFunc.PE_FormatPairField( ref sAbsCode, ref sAbsHours, peField );
											arrRowFields.Add( sAbsCode );
											arrRowFields.Add( sAbsHours );

											nAbsencesOnThisLine++;
											arrRemoveAbsences.Add( sAbsCode );
										}
										// Pairs already written are removed after the loop rather
										// than during it, because removing entries from a
										// Hashtable while enumerating it invalidates the
										// enumerator. The next line of the employee then starts
										// with the pairs that remain.
										for ( int i = 0; i < arrRemoveAbsences.Count; i++ ) {
											hsPaidAbsenceHours.Remove( (string) arrRemoveAbsences[i] );
										}
									}
									break;

								case PE_FieldList.PEFields.AbsencesPerPayPeriod:
									// originally for ADP... note that we need to know how many pairs of (code,value) can
									// be placed on a single line ( through the AbsencesPerLine member )
									{
										int nCodesPerLine = Convert.ToInt32( peField.Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] );
										int nAbsencesOnThisLine = 0;
										ArrayList arrRemoveAbsences = new ArrayList();

										IDictionaryEnumerator eAbsences = hsAbsenceHours.GetEnumerator();
										eAbsences.Reset();
										while ( eAbsences.MoveNext() ) {
											if ( nCodesPerLine > 0 && nAbsencesOnThisLine >= nCodesPerLine ) {
												bContinueRow = true;
												break;
											}

											// add a new column header (caption) to the hash table if it doesn't have the caption already
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												// The caption reads "Hours 3" for the first three
												// pairs on a line and "Hours 4" from the fourth pair
												// on. For example, with four absences the columns
												// are three "Hours 3" code/amount pairs and then one
												// "Hours 4" pair.
												hsCaptions.Add( nColumn, "Hours" + (nAbsencesOnThisLine < 3 ? " 3 " : " 4 ") + "Code" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Hours" + (nAbsencesOnThisLine < 3 ? " 3 " : " 4 ") + "Amount" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;

											// now add the new entries for the pair of absence values
											string sAbsCode = (string) eAbsences.Key;
											string sAbsHours = ((int) eAbsences.Value).ToString();
											// sAbsValue has already been checked against being an absence with
											// no hours, so don't check it again...
											PE_UtilFunc.PE_FormatPairField( ref sAbsCode, ref sAbsHours, peField );
											arrRowFields.Add( sAbsCode );
											arrRowFields.Add( sAbsHours );

											nAbsencesOnThisLine++;
											arrRemoveAbsences.Add( sAbsCode );
										}
										for ( int i = 0; i < arrRemoveAbsences.Count; i++ ) {
											hsAbsenceHours.Remove( (string) arrRemoveAbsences[i] );
										}
									}
									break;

								case PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod:
									// based on feedback from EZPay, it looks like we only want the first
									// three absences (paid absences?) on a line with four columns that have their
									// names hard coded (??)
									{
										int nCodesPerLine = Convert.ToInt32( peField.Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] );
										int nAbsencesOnThisLine = 0;
										int nValidAbsenceColumn = 0;
										int nExtraAbsenceColumn = 0;
										ArrayList arrRemoveAbsences = new ArrayList();
										IDictionaryEnumerator eAbsences = hsAbsenceHours.GetEnumerator();
										eAbsences.Reset();

										while ( eAbsences.MoveNext() ) {

											if ( nCodesPerLine > 0 && nAbsencesOnThisLine >= nCodesPerLine ) {
												bContinueRow = true;
												break;
											}

											// add a new column header (caption) to the hash table if it doesn't have the caption already
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Hours" + (nAbsencesOnThisLine < 3 ? " 3 " : " 4 ") + "Code" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Hours" + (nAbsencesOnThisLine < 3 ? " 3 " : " 4 ") + "Amount" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;

											// now add the new entries for the pair of absence values
											string sAbsCode = (string) eAbsences.Key;
											string sAbsHours = ((int) eAbsences.Value).ToString();

											// sAbsValue has already been checked against being an absence with
											// no hours, so don't check it again...
											PE_UtilFunc.PE_FormatPairField( ref sAbsCode, ref sAbsHours, peField );
											arrRowFields.Add( sAbsCode );
											arrRowFields.Add( sAbsHours );

											if ( nAbsencesOnThisLine < 3 ) {
												nValidAbsenceColumn++;
											} else {
												nExtraAbsenceColumn++;
											}
											nAbsencesOnThisLine++;
											arrRemoveAbsences.Add( sAbsCode );
										}

										// if we've found less than three valid absences, the "Hours 3" columns will be blank
										// if we've found less than four valid absences, the "Hours 4" columns will be blank
										for ( int i = nValidAbsenceColumn; i < 3; i++ ) {
											// add a new column header (caption) to the hash table if it doesn't have the caption already
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Hours 3 Code" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Hours 3 Amount" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											arrRowFields.Add( "" );
											arrRowFields.Add( "" );
										}
										// This pads the "Hours 4" block to four pairs in the same
										// way. With no extra absences, four blank pairs are added.
										// Together with the three "Hours 3" pairs, the line always
										// holds at least seven pairs.
										for ( int i = nExtraAbsenceColumn; i < 4; i++ ) {
											// add a new column header (caption) to the hash table if it doesn't have the caption already
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Hours 4 Code" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Hours 4 Amount" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											arrRowFields.Add( "" );
											arrRowFields.Add( "" );
										}
										for ( int i = 0; i < arrRemoveAbsences.Count; i++ ) {
											hsAbsenceHours.Remove( (string) arrRemoveAbsences[i] );
										}
									}
									break;

								case PE_FieldList.PEFields.GenericAbsencePerPayPeriod:
									// for users where absence codes are applied, but this field type can
									// support from one to many absences per row
									// support individual codes being placed on individual
									// rows both per day and or per payperiod
									{
										int nCodesPerLine = Convert.ToInt32( peField.Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] );
										int nAbsencesOnThisLine = 0;
										ArrayList arrRemoveAbsences = new ArrayList();
										IDictionaryEnumerator eAbsences = hsAbsenceHours.GetEnumerator();
										eAbsences.Reset();

										while ( eAbsences.MoveNext() ) {
											if ( nCodesPerLine > 0 && nAbsencesOnThisLine >= nCodesPerLine ) {
												bContinueRow = true;
												break;
											}

											// add a new column header (caption) to the hash table if it doesn't have the caption already
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												// some generic user does not have a generic absence...
												hsCaptions.Add( nColumn, "Other Code" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;
											if ( !hsCaptions.ContainsKey( nColumn ) ) {
												hsCaptions.Add( nColumn, "Other Amount" );
												hsFields.Add( nColumn, null );
											}
											nColumn++;

											// now add the new entries for the pair of absence values
											string sAbsCode = (string) eAbsences.Key;
											string sAbsHours = ((int) eAbsences.Value).ToString();
											// sAbsValue has already been checked against being an absence with
											// no hours, so don't check it again...
											PE_UtilFunc.PE_FormatPairField( ref sAbsCode, ref sAbsHours, peField );
											arrRowFields.Add( sAbsCode );
											arrRowFields.Add( sAbsHours );

											nAbsencesOnThisLine++;
											arrRemoveAbsences.Add( sAbsCode );
										}
										for ( int i = 0; i < arrRemoveAbsences.Count; i++ ) {
											hsAbsenceHours.Remove( (string) arrRemoveAbsences[i] );
										}
									}
									break;

								case PE_FieldList.PEFields.Unknown:
									// generic field
									break;

								default:
									// use the default filler
									sValue = peFile.Properties[PE_PropList.PEProperties.DefaultFiller];
									break;

							} // switch

							// none of the above cases supporting absence counts should add the absence code again
							// to the caption/field/values
							if ( fieldType != PE_FieldList.PEFields.AbsencesPerPayPeriod &&
								 fieldType != PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod &&
								 fieldType != PE_FieldList.PEFields.PaidAbsencesPerPayPeriod &&
								 fieldType != PE_FieldList.PEFields.GenericAbsencePerPayPeriod ) {

								// add a new column header (caption) to the hash table if it doesn't have the caption already
								if ( !hsCaptions.ContainsKey( nColumn ) ) {
									hsCaptions.Add( nColumn, peField.Properties[PE_PropList.PEProperties.FieldCaption] );
									hsFields.Add( nColumn, peField );
								}
								nColumn++;

								// format the field, based on field specific settings
								// all the absence fields were ignored when processing the field so this will only
								// be called once for each iteration of the main processing loop
								if ( nRowCount > 0 && peField.Properties[PE_PropList.PEProperties.BlankOutOnNewLine] == "T" ) {
									string sBlankChar = peField.Properties[PE_PropList.PEProperties.BlankOutFillChar];
									PE_UtilFunc.PE_FormatField( ref sBlankChar, peField );
									sValue = sBlankChar;
								} else {
									PE_UtilFunc.PE_FormatField( ref sValue, peField );
								}

								// add the field to the row
								arrRowFields.Add( sValue );
							}
						} // for

						// Only add the generated line if it has hours, right now anyway
						if ( bEmpHasHours ) {
							// after each field has been collected, add the row to the file
							arrEmployeeRows.Add( arrRowFields );
						}

						// loop internally so that a row can be continued...
						nRowCount++;
						if ( bContinueRow ) {
							continue;
						}
						// if we get here, we're reached the end do this employee
						break;
					} // while
				}

				// after all employees are processed, construct the output file ;-)
				StreamWriter writer = new StreamWriter( sFile, false );
				string sSeparator = peFile.Properties[PE_PropList.PEProperties.Separator];

				// write the header line out if it's enabled
				if ( peFile.Properties[PE_PropList.PEProperties.HasHeaderRow] == "T" ) {
					StringBuilder sbHeader = new StringBuilder();
					// Captions are read by index from 0 to Count minus 1. This depends on columns
					// being added as consecutive integers from zero, which every caption insertion
					// above keeps.
					for ( int i = 0; i < hsCaptions.Count; i++ ) {
						if ( i > 0 ) {
							sbHeader.Append( sSeparator );
						}
						sbHeader.Append( (string) hsCaptions[i] );
					}
					writer.WriteLine( sbHeader.ToString() );
				}

				// now write each entry out
				StringBuilder sbLine = new StringBuilder();
				for ( int i = 0; i < arrEmployeeRows.Count; i++ ) {
					ArrayList arrLine = (ArrayList) arrEmployeeRows[i];

					// write the actual fields out
					for ( int j = 0; j < arrLine.Count; j++ ) {
						if ( j > 0 ) {
							sbLine.Append( sSeparator );
						}
						sbLine.Append( (string) arrLine[j] );
					}
					// Rows shorter than the header are padded out to the header width. A column
					// created by an absence pair has a null field entry and is left empty; a
					// normal field column gets its formatted DefaultFiller.
					for ( int j = arrLine.Count; j < hsCaptions.Count; j++ ) {
						sbLine.Append( sSeparator );
						PE_Field pef = (PE_Field) hsFields[j];
						if ( pef != null ) {
							string sDefValue = pef.Properties[PE_PropList.PEProperties.DefaultFiller];
							PE_UtilFunc.PE_FormatField( ref sDefValue, pef );
							sbLine.Append( sDefValue );
						}
					}
					sbLine.AppendLine();
				}

				// save the file and end ;-)
				writer.WriteLine( sbLine.ToString() );
				writer.Flush();
				writer.Close();
				bFileWritten = true;

				// bAbsenceAdjusted is shared across all employees. It is set by any absence
				// collection that trimmed time, and it only chooses which completion message is
				// shown.
				if ( !bAbsenceAdjusted ) {
					MessageBox.Show( "Payroll export completed successfully." );
				} else {
					MessageBox.Show( "Payroll completed successfully. Some absence time was adjusted to prevent exporting more paid time then entered. The adjusted reported absence time was done according to the payroll code settings, priority being given to absences marked with codes set for accrual tracking." );
				}
			} catch ( Exception ex ) {
				// Any failure, including a file that cannot be written, is logged here. One that
				// comes before the file is written is also shown in a message box; after that only
				// the completion message is left to fail.
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				if ( !bFileWritten ) {
					MessageBox.Show( ex.Message );
				}
			}
		} // sub

		// contains QB code documented in \modeless\pe_commandlineoptions.frm: UpdateAndExport function
		static void PerformExportQB( string sGroup, string sDept, int nPayPeriod, bool bSalaryOverrideOption ) {
			try {
				PelmeviaLogger.Log( WtLogLevel.info, "PerformExportQB : Begin" );

				// The connection is closed in the finally block whether or not opening it
				// succeeded.
				if ( WtQbManager.OpenQuickBooksConnection() ) {

					// based on the employees table, construct a database query based on additional, optional constraints
					WtEmployee dtEmp = new WtEmployee();
					dtEmp.AddKeyField( "record_status" );
					dtEmp.RecordStatus = (int) CyvaVik.Members.RECORD_STATUS.ACTIVE;
					dtEmp.AddKeyField( "status" );
					dtEmp.Status = "A";

					if ( sGroup != "" ) {
						WtGroups dtGroup = new WtGroups();
						dtGroup.AddKeyField( "grp_name" );
						dtGroup.GrpName = sGroup;
						dtGroup.AddKeyField( "record_status" );
						dtGroup.RecordStatus = (int) CyvaVik.Members.RECORD_STATUS.ACTIVE;
						if ( dtGroup.Retrieve() ) {
							dtEmp.AddKeyField( "group_id" );
							dtEmp.GroupId = dtGroup.GrpId;
						}
					}
					if ( sDept != "" ) {
						WtDepartment dtDept = new WtDepartment();
						dtDept.AddKeyField( "dept_name" );
						dtDept.DeptName = sDept;
						dtDept.AddKeyField( "record_status" );
						dtDept.RecordStatus = (int) CyvaVik.Members.RECORD_STATUS.ACTIVE;
						if ( dtDept.Retrieve() ) {
							dtEmp.AddKeyField( "dept_id" );
							dtEmp.DeptId = dtDept.DeptId;
						}
					}

					WtEmployee[] dtEmployees = dtEmp.RetrieveArray();
					bool bHasTimeToExport = false;

					foreach ( WtEmployee emp in dtEmployees ) {
						// Export should be per employee for day and payperiod totals...
						int nEmpKey = emp.EmpKey;

						DateTime dtStart = DateTime.MinValue;
						DateTime dtEnd = DateTime.MinValue;
						// The pay period is worked out again for each employee, so all employees
						// use the same period dates.
						CyvaVik.Members.GetPayPeriod( nPayPeriod, ref dtStart, ref dtEnd );

						WtQbTimeTrackingList mobjTimes = PE_UtilFunc.PE_QB_RetrieveArray_QbTimeTracking( nEmpKey, dtStart, dtEnd, bSalaryOverrideOption );

						// Only employees with tracked time are sent. The success message is shown
						// if at least one employee had time to send.
						if ( mobjTimes.Count > 0 ) {
							WtQbTimeTracking objWtQbTime = new WtQbTimeTracking();
							objWtQbTime.AddTime( mobjTimes );
							bHasTimeToExport = true;
						}
					}
					if ( bHasTimeToExport ) {
						MessageBox.Show( "Payroll export completed successfully." );
					} else {
						MessageBox.Show( "No time to be exported to QuickBooks." );
					}
				} else {
					MessageBox.Show( "Cound not launch QuickBooks. This may be because QuickBooks was not open " +
						"or if you are running Microsoft Vista you must be connected as a user and the UAC must be turned on. " +
						"User Account Control needs to be enabled (checked) to interact with QuickBooks through Start Menu-> Control Panel-> User Accounts-> Turn User Account Control On or Off-> Check Use User Account Control" );
				}
			} catch ( System.Runtime.InteropServices.COMException ex ) {
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				MessageBox.Show( ex.Message );
			} catch ( WtQbException ex ) {
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				MessageBox.Show( ex.Message );
			} catch ( Exception ex ) {
				PelmeviaLogger.Log( WtLogLevel.error, ex.Message );
				MessageBox.Show( ex.Message );
			} finally {
				WtQbManager.CloseQuickBooksConnection();
			}
		} // sub

		static void Usage() {
			StringBuilder sbText = new StringBuilder();
			sbText.AppendLine( "CyvaVik (C)2006 Pelmevia Barcode Technologies" );
			sbText.AppendLine( "" );
			sbText.AppendLine( "USAGE: cyvavik.exe [-x [/<option>] [/(DEPT)] [/{GROUP}] [/[file name]]]" );
			sbText.AppendLine( "" );
			sbText.AppendLine( "Command line options:" );
			sbText.AppendLine( "" );
			sbText.AppendLine( "-x = Payroll Export Option" );
			sbText.AppendLine( "" );
			sbText.AppendLine( "" );
			sbText.AppendLine( "<option> - Options for Payroll Export:" );
			sbText.AppendLine( "" );
			sbText.AppendLine( "/a - ADP" );
			sbText.AppendLine( "/c - CSV" );
			sbText.AppendLine( "/q - QuickBooks" );
			sbText.AppendLine( "/l - Last Payperiod" );
			sbText.AppendLine( "/t - This Payperiod" );
			sbText.AppendLine( "/f - All Employees" );
			sbText.AppendLine( "/s - For Salary Employees, export time based on group schedule" );
			sbText.AppendLine( "(DEPT)  - Only DEPT department code" );
			sbText.AppendLine( "{GROUP} - Only GROUP group name" );
			sbText.AppendLine( "[file name] - Full path to the file name" );
			MessageBox.Show( sbText.ToString() );
			// Application.Exit is called from here, and both callers also return straight after
			// Usage.
			Application.Exit();
		} // sub

		public static void ParseCommandLine( string[] args ) {
			List<string> aArgs = new List<string>();
			StringBuilder sbTemp = new StringBuilder();
			for ( int i = 0; i < args.Length; i++ ) {
				aArgs.Add( args[i] );
				sbTemp.Append( args[i] );
			}
			string sTemp = sbTemp.ToString();

			// logic structure directly inspirted and gleaned from commandlineoptions.frm
			if ( aArgs.IndexOf( "-x" ) < 0 || aArgs.IndexOf( "/?" ) >= 0 ) {
				Usage();
				return;
			}

			// default to CSV, and default to the most current pay period
			string sType = "C";
			int nPayPeriod = 0;
			string sDept = "";
			string sGroup = "";
			string sFile = "";
			bool bSalaryOverrideOption = false;


			// parse arguments
			if ( aArgs.IndexOf( "/a" ) >= 0 ) {
				sType = "A";
			}
			if ( aArgs.IndexOf( "/c" ) >= 0 ) {
				sType = "C";
			}
			if ( aArgs.IndexOf( "/q" ) >= 0 ) {
				sType = "Q";
			}

			if ( aArgs.IndexOf( "/l" ) >= 0 ) {
				nPayPeriod = -1;
			}
			if ( aArgs.IndexOf( "/t" ) >= 0 ) {
				nPayPeriod = 0;
			}
			if ( aArgs.IndexOf( "/s" ) >= 0 ) {
				bSalaryOverrideOption = true;
			}

			// Bracketed options are found in all arguments joined with no separator, so a name may
			// span several arguments, and any spaces between those arguments are lost. The value
			// runs up to the first closing bracket after its opening one; without one it stays
			// empty.
			if ( sTemp.IndexOf( "/(" ) >= 0 ) {
				int nStart = ( sTemp.IndexOf( "/(" ) + 2 );
				int nEnd = ( sTemp.IndexOf( ")", nStart ) - 1 );
				if ( nEnd >= nStart - 1 ) {
					sDept = sTemp.Substring( nStart, nEnd - nStart + 1 );
				}
			}
			if ( sTemp.IndexOf( "/{" ) >= 0 ) {
				int nStart = ( sTemp.IndexOf( "/{" ) + 2 );
				int nEnd = ( sTemp.IndexOf( "}", nStart ) - 1 );
				if ( nEnd >= nStart - 1 ) {
					sGroup = sTemp.Substring( nStart, nEnd - nStart + 1 );
				}
			}
			// The file name starts after the last "/[" and ends at the first "]" after it.
			if ( sTemp.LastIndexOf( "/[" ) >= 0 ) {
				int nStart = ( sTemp.LastIndexOf( "/[" ) + 2 );
				int nEnd = ( sTemp.IndexOf( "]", nStart ) - 1 );
				if ( nEnd >= nStart - 1 ) {
					sFile = sTemp.Substring( nStart, nEnd - nStart + 1 );
				}
			}

			// A file name is required even for the QuickBooks export, which never uses it.
			if ( sFile == "" ) {
				Usage();
				return;
			}

			// we need to make sure that we the filepath
			string sPath = Application.ExecutablePath;
			int nLastPos = sPath.LastIndexOf( System.IO.Path.DirectorySeparatorChar );
			sPath = sPath.Substring( 0, nLastPos );
			if ( !sPath.EndsWith( "\\" ) ) {
				sPath += "\\";
			}
			// A name with no directory separator is placed in the folder of the executable, and the
			// separator is added first. For example, "out.csv" becomes the executable's folder
			// followed by "\out.csv".
			if ( sFile.IndexOf( System.IO.Path.DirectorySeparatorChar ) < 0 ) {
				sFile = sPath + sFile;
			}

			PayrollExportMgr objPEMgr = new PayrollExportMgr();
			// A load error is reported but does not stop the run. If the chosen type is then not
			// found, PerformExport shows its own message and stops.
			if ( !objPEMgr.LoadPayrollExportTypes() ) {
				MessageBox.Show( "One or more Payroll Export XML configuration files have errors. Consult the logfile for more details.", "Payroll Export", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			}

			if (sType == "Q") {
				PerformExportQB( sGroup, sDept, nPayPeriod, bSalaryOverrideOption );
			} else {
				// The single-letter type, "A" or "C", is passed as the payroll system key used to
				// look up the export settings.
				PerformExport( objPEMgr, sFile, sType, nPayPeriod, sDept, sGroup, bSalaryOverrideOption );
			}
		} // sub
	} // class
} // namespace
