using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Pelmevia.Generated;
using Pelmevia.QBConnect;
using Pelmevia.QuickBooks;
using Pelmevia.Resources;
using Pelmevia.Utility;
using Pelmevia.NorlaNor;
using WtListGrid;
using Pelmevia.DataAccess;


namespace Pelmevia.Wizard.ImportExport
{
	/// <summary>
	/// Provides the ability to Import data.
	/// </summary>
	public partial class ImportExportWizard : WizardBaseWithTabs
	{
		#region Flags for setting ImportExportWizard State 
		public enum ImportExportStates
		{
			None,
			SelectImportSource,
			SelectOriginAndDestination,
			SelectFieldDelimiter,
			AutoMapAndPreview,
			PerformImportFromFile,
			SelectWhatToImportFromQB,
			MapCyvaVikAndQuickBooks,
			PerformImportFromQB,
			Done
		}
		#endregion Flags for setting ImportExportWizard State

        #region	Enums and Properties
		/// <summary>
		///		Types of imports
		/// </summary>
		public enum FromFileImports
		{
			Department,
			Groups,
			Employee
		}

		/// <summary>
		/// Type of QuickBooks Import
		/// </summary>
		public enum QuickBooksImports
		{
			Employees,
			PayrollCodes,
			Nothing
		}
        /// <summary>
		/// Types of ComparingModes
		/// </summary>
		public enum CompareMode
		{
			NotSet,
			EqualMatchingFields,
			LabelMatchingFields
		}
        #endregion Enums and Properties

        #region Private Methods
		#region QuickBooks methods
		/// <summary>
		///		Load Hashtable with QuickBooksEmployeeListids
		/// </summary>
		private void LoadQuickBooksEmployeesHash()
		{
		    // Every path, including a failed open or any caught exception, reaches the finally
		    // block, so the connection is closed and layout resumed once per call.
		    try
		    {
                SuspendLayout();
                if (WtQbManager.OpenQuickBooksConnection())
				{
					PelmeviaLogger.Log(WtLogLevel.Info, "LoadQuickBooksEmployeesHash() : QuickBooks Connection Opened");
					switch (QuickBooksImportObjectType)
					{
						// Payroll codes load nothing into the employee dictionary here.
						case QuickBooksImports.PayrollCodes:
							break;
						case QuickBooksImports.Employees:
							PelmeviaLogger.Log(WtLogLevel.Info, "Creating WtQbEmployee");
							WtQbEmployee objQbEmployee = new WtQbEmployee();
							PelmeviaLogger.Log(WtLogLevel.Info, "Created WtQbEmployee");

							m_Progress = new Progress();
							m_Progress.ProgressTitle = Text;
							m_Progress.ProgressStart = 0;
                            m_Progress.ProgressOfText = WtLanguageStrings.IMPEXP_LOADINGQUICKBOOKSEMPLOYEES;
                            m_Progress.ProgressMax = 100;
							m_Progress.ProgressInit();
							
							PelmeviaLogger.Log(WtLogLevel.Info, "Creating Callback");
							objQbEmployee.SetStatusCallback(QBCallback_ImportFromQbProgress_Employees);
							PelmeviaLogger.Log(WtLogLevel.Info, "Created Callback");

							PelmeviaLogger.Log(WtLogLevel.Info, "LoadQuickBooksEmployeesHash() : Getting All Employees");
							WtQbResults wtQbResults = objQbEmployee.GetAllEmployees();
							PelmeviaLogger.Log(WtLogLevel.Info, "LoadQuickBooksEmployeesHash() : Got All Employees");

							//cleearing existing hash before import
							m_dictQBListId2Name.Clear();
							// Clearing first lets the step be rerun without duplicate keys; a
							// ListID seen twice in one result still makes Add throw, which the
							// general catch reports.
							for(int n1 = 0; n1 < wtQbResults.GetRowCount(); n1++)
							{
								// One-based count for the log only; the loop index stays
								// zero-based.
								int nShownCount = n1 + 1;
								PelmeviaLogger.Log(WtLogLevel.Info, "Importing employee " + nShownCount + " of " + wtQbResults.GetRowCount());
							
								string strListID = wtQbResults.GetValueAsString(33, n1);
								
								// Three fields are joined by single spaces, so an empty middle
								// part leaves two spaces in a row. Staff names are built the same
								// way below, because matching compares whole strings.
								StringBuilder strlCombineName = new StringBuilder();
								strlCombineName.Append(wtQbResults.GetValueAsString(15, n1) + " ");
								strlCombineName.Append(wtQbResults.GetValueAsString(20, n1) + " ");
								strlCombineName.Append(wtQbResults.GetValueAsString(18, n1));

								// Only US connections filter rows on the flag read here; other
								// countries take every row.
								if(WtQbConnection.Country == "US")
								{
									if(wtQbResults.GetValueAsBool(17, n1) == true)
									{
										m_dictQBListId2Name.Add(strListID, strlCombineName.ToString());
									}
								}
								else			// Filter logic for non-US

								{
									m_dictQBListId2Name.Add(strListID, strlCombineName.ToString());
								}
								m_Progress.ProgressIncrement();
							}
							m_Progress.Hide();
							break;

						default:
							MessageBox.Show(WtLanguageStrings.IMPEXP_NOTHINGSELECTEDTOBEIMPORTEDFROMQUICKBOOKS,
											Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							break;
					}
				}
				else
				{
					MessageBox.Show(WtLanguageStrings.IMPEXP_CANNOTESTABLISHAQUICKBOOKSCONNECTION,
									Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch (COMException exceptCOM)
			{
				PelmeviaLogger.Log(WtLogLevel.Error, "Import from QuickBooks COM error: " + exceptCOM.Message);
				OnWizardError(exceptCOM.Message);
			}
			catch (WtQbException exceptionQb)
			{
				PelmeviaLogger.Log(WtLogLevel.Error, WtQbManager.GetWtQbExceptionVerboseErrorMessage(exceptionQb));
				OnWizardError(WtLanguageStrings.IMPEXP_QUICKBOOKSERROR + "\n" + 
					WtQbManager.GetWtQbExceptionVerboseErrorMessage(exceptionQb));
			}
			catch(Exception e)
			{
				PelmeviaLogger.Log(WtLogLevel.Error, "Import from QuickBooks exception: " + e.Message);
				OnWizardError(e.Message);
			}
		    finally
		    {
		        WtQbManager.CloseQuickBooksConnection();
                ResumeLayout();
		        m_Progress.Hide();
		    }
		}
		#endregion QuickBooks methods

		#region HashObject methods
        /// <summary>
		///		Load Hashtables with all active CyvaVik employees, their listids and names
		/// </summary>
		private void LoadCyvaVikEmployeesHash()
		{
			try
			{
				WtEmployee wtEmployee = new WtEmployee();
				wtEmployee.AddKeyField("record_status");
				wtEmployee.RecordStatus = 1;
				wtEmployee.AddKeyField("status");
				wtEmployee.Status = "A";
				WtEmployee[] employeeArr = wtEmployee.RetrieveArray();

				// Both dictionaries are rebuilt together and keyed by the same employee objects,
				// which the mapping grid relies on when it moves from one to the other.
				m_dictWT5Emp2ListId.Clear();
				m_dictWT5Emp2EmpName.Clear();

				foreach (WtEmployee emp in employeeArr)
				{
					// An employee with no stored link is held with an empty string; the unlinked
					// choices in the grid look for exactly that value.
					m_dictWT5Emp2ListId.Add(emp, emp.QbEntityrefListid);
					
					StringBuilder strlCombineEmpFullName = new StringBuilder();
					strlCombineEmpFullName.Append(emp.EmpFname + " ");
					strlCombineEmpFullName.Append(emp.EmpMname + " ");
					strlCombineEmpFullName.Append(emp.EmpLname);

					m_dictWT5Emp2EmpName.Add(emp, strlCombineEmpFullName.ToString());
				}
			}
			catch (Exception e)
			{
				PelmeviaLogger.Log(WtLogLevel.Error, "Load WT Employee Hash error: " + e.Message);
				OnWizardError(e.Message);
			}
		}

		/// <summary>
		/// Refresh Grid with new ValueList Choices
		/// </summary>
		private void RefreshCyvaVikActionChoices(ref GridEXValueListItemCollection valueList)
		{
			try
			{
				// The two fixed actions always come first, ahead of any staff names.
				valueList.Clear();
				valueList.Add(new GridEXValueListItem(ADDNEW, ADDNEW));
				valueList.Add(new GridEXValueListItem(DONTIMPORT, DONTIMPORT));

				//find all employees in CyvaVik that are not mapped to a listid
				WtEmployee wtEmployee = new WtEmployee();
				wtEmployee.AddKeyField("record_status");
				wtEmployee.RecordStatus = 1;
				wtEmployee.AddKeyField("status");
				wtEmployee.Status = "A";

				foreach (KeyValuePair<WtEmployee, string> emp in m_dictWT5Emp2ListId)
				{
					// Only employees whose link is still empty are offered, so anyone linked by
					// name during grid loading is left out.
					if (emp.Value == "")
					{
						StringBuilder strCombineEmpFullName = new StringBuilder();
						strCombineEmpFullName.Append(emp.Key.EmpFname + " ");
						strCombineEmpFullName.Append(emp.Key.EmpMname + " ");
						strCombineEmpFullName.Append(emp.Key.EmpLname);
						// The display text doubles as the stored value, so the cell holds a full
						// name, not a key.
						valueList.Add(new GridEXValueListItem(strCombineEmpFullName.ToString(), strCombineEmpFullName.ToString()));
					}
				}
			}
			catch (Exception e)
			{
				PelmeviaLogger.Log(WtLogLevel.Error, "RefreshCyvaVikActionChoicesex error: " + e.Message);
				OnWizardError(e.Message);
			}
		}

		/// <summary>
		/// True when an employee with this full name has no stored link yet
		/// </summary>
		private bool HasUnlinkedEmployeeNamed(string strName)
		{
			foreach (KeyValuePair<WtEmployee, string> pair in m_dictWT5Emp2EmpName)
			{
				if (pair.Value == strName && m_dictWT5Emp2ListId[pair.Key] == "")
				{
					return true;
				}
			}
			return false;
		}
		#endregion HashObject methods


		#region ListGrid Methods
		/// <summary>
		///		Load the listgridQb2CyvaVikEmpMapping with imported Quickbooks employees
		///		and automap with assumption we are running a second time
		/// </summary>
		private void LoadQuickBooks2CyvaVikMappingGrid()
		{
			try
			{
				// set the options on the grid
				wtListGridCyvaVikEmpMapping.EnableGrouping = false;
				wtListGridCyvaVikEmpMapping.AlternatingColors = true;
				wtListGridCyvaVikEmpMapping.AllowEdit = InheritableBoolean.True;
				wtListGridCyvaVikEmpMapping.CurrentCellDroppedDown = true;

				// create unbound data source and its columns
				DataTable dtQBWT = new DataTable("ROOT");
				DataColumn dColQB = new DataColumn(COL_QUICKBOOKS_EMPLOYEES, typeof(string));
				DataColumn dColWT = new DataColumn(COL_CYVAVIK_EMPLOYEES, typeof(string));
				// This column carries the link for each row and is hidden after binding.
				DataColumn dColQBLIST = new DataColumn(COL_QBLISTID, typeof(string));

				dtQBWT.Columns.Add(dColQB);
				dtQBWT.Columns.Add(dColWT);
				dtQBWT.Columns.Add(dColQBLIST);

				// for each employee we imported from QuickBooks, check and see if they are existing CyvaVik employee
				// if they are, map their record in the grid else ADDNEW

				// loop through employees loaded from quickbooks
				foreach (KeyValuePair<string, string> pairQb in m_dictQBListId2Name)
				{
					/// See if employee is already mapped
					// loop through employees loaded from cyvavik's database
					if(m_dictWT5Emp2ListId.ContainsValue(pairQb.Key) == true)
					{
						// employee has already been mapped
						// find the employee to get the name out of the hash
						bool bFind = false;
						// ContainsValue above guarantees a match, so MoveNext reaches it before
						// the end and the loop needs no end check.
						Dictionary<WtEmployee, string>.Enumerator enumHashObject = m_dictWT5Emp2ListId.GetEnumerator();
						while(bFind == false)
						{
							enumHashObject.MoveNext();

							if(enumHashObject.Current.Value == pairQb.Key)
							{
								bFind = true;
							} 
						}
						// The name shown is the linked staff record's, which may differ from the
						// accounting name.
						StringBuilder strlCombineEmpFullName = new StringBuilder();
						strlCombineEmpFullName.Append(enumHashObject.Current.Key.EmpFname + " ");
						strlCombineEmpFullName.Append(enumHashObject.Current.Key.EmpMname + " ");
						strlCombineEmpFullName.Append(enumHashObject.Current.Key.EmpLname);

						object[] objRow = {	pairQb.Value,						// Qb
											strlCombineEmpFullName.ToString(),	// WT
											pairQb.Key};						// QBLISTID
						// add to table
						dtQBWT.Rows.Add(objRow);
					}
					else
					{
						#region EmployeeNotAlreadyMapped
						// check if the strings are the same or are similar
						if (HasUnlinkedEmployeeNamed(pairQb.Value))
						{
							// try to find the hash pair
							bool bFind = false;
							// The check above guarantees this scan finds the first unlinked
							// employee with an equal name.
							var enumHashObject = m_dictWT5Emp2EmpName.GetEnumerator();
							
							while (bFind == false)
							{
								enumHashObject.MoveNext();

								if (enumHashObject.Current.Value == pairQb.Value && m_dictWT5Emp2ListId[enumHashObject.Current.Key] == "")
								{
									bFind = true;
								}
							}


							// try to find object that is in the other hash of objects to list ids
							var enumHashObject2 = m_dictWT5Emp2ListId.GetEnumerator();
							// Both dictionaries hold the same employee objects, so a record with
							// this EmpKey is always present.
							bFind = false;
							
							while (bFind == false)
							{
								enumHashObject2.MoveNext();

								if (enumHashObject2.Current.Key.EmpKey == enumHashObject.Current.Key.EmpKey)
								{
									bFind = true;
								}
							}

							// set it in the hash
							m_dictWT5Emp2ListId[enumHashObject2.Current.Key] = pairQb.Key;	

							// The matched names are equal, so the accounting name fills the staff
							// column. The link set just above now counts this employee as mapped
							// and drops it from the unlinked choices.
							object[] objRow = { pairQb.Value, pairQb.Value, pairQb.Key };				// QBLISTID
							// add to table
							dtQBWT.Rows.Add(objRow);
						}
						else
						{
							// not found so add it
							object[] objRow = { pairQb.Value, ADDNEW, pairQb.Key };
							// add to table
							dtQBWT.Rows.Add(objRow);
						}
						#endregion EmployeeNotAlreadyMapped
					} //!else
				}// foreach

				// Add data bind to unbound data table
				wtListGridCyvaVikEmpMapping.SetDataBinding(dtQBWT, "");
				// RetrieveStructure builds the grid columns from the table, so the column lookups
				// below must come after it.
				wtListGridCyvaVikEmpMapping.RetrieveStructure();
				wtListGridCyvaVikEmpMapping.AutoSizeColumns();
				wtListGridCyvaVikEmpMapping.ColumnAutoResize = true;

				// set options for Employee column, make it non-editable
				wtListGridCyvaVikEmpMapping.RootTable.Columns[COL_QUICKBOOKS_EMPLOYEES].EditType = EditType.NoEdit;

				// set options for cyvavik employee action
				wtListGridCyvaVikEmpMapping.RootTable.Columns[COL_CYVAVIK_EMPLOYEES].HasValueList = true;
				wtListGridCyvaVikEmpMapping.RootTable.Columns[COL_CYVAVIK_EMPLOYEES].EditType = EditType.DropDownList;
				GridEXValueListItemCollection valueWTEmpAction = wtListGridCyvaVikEmpMapping.RootTable.Columns[COL_CYVAVIK_EMPLOYEES].ValueList;
				// Choices are filled after the mapping loop, so employees linked by name there are
				// no longer offered.
				RefreshCyvaVikActionChoices(ref valueWTEmpAction);
					
				// make hidden column
				wtListGridCyvaVikEmpMapping.RootTable.Columns[COL_QBLISTID].Visible = false;
			}
			catch (Exception e)
			{
				PelmeviaLogger.Log(WtLogLevel.Error, "LoadQuickBooks2CyvaVikMappingGrid error: " + e.Message);
				OnWizardError(e.Message);
			}
		}
		#endregion ListGrid Methods		
        #endregion Private Methods
	}
}
