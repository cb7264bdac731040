/*
 * Builds a fixed set of payroll export templates in code, writes each one as an XML file in the
 * program folder, and later reads every PE*.xml file in that folder back, checks it and keeps it
 * in memory. The static CreateTemplate methods all hand their finished object to SavePEXmlFile.
 * LoadPayrollExportTypes lists the folder and passes each file through LoadPEXmlFile and
 * GetPEFileFromXml. Loaded templates live in two instance collections kept in step: a list in load
 * order and a table from payroll code to list index, which the lookup methods read, so lookups
 * only return something after LoadPayrollExportTypes has run on the same instance. Two further
 * static methods read and write the chosen export folder and payroll code in the current user's
 * registry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;

using CyvaVik;
using Pelmevia.NorlaNor;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// The template writers and the registry settings methods are static and need no instance. The
	/// loaded templates and every lookup over them are per instance, so each new PayrollExportMgr
	/// starts with empty collections until LoadPayrollExportTypes is called on it.
	/// </summary>
	public class PayrollExportMgr
	{
		/// <summary>
		/// Writes one template object under the given name in the program folder. sFileName is
		/// appended to the folder with plain string concatenation, so it is expected to be a bare
		/// file name such as PE_X.xml, with no folder part of its own.
		/// </summary>
		public static void SavePEXmlFile(PE_File pef,string sFileName)
		{
			try
			{
				// The template goes into the folder that holds the executable, the same folder
				// LoadPayrollExportTypes searches.
				string path = Application.ExecutablePath;
				// Cutting at the last backslash drops the executable name. For example,
				// C:\App\prog.exe becomes C:\App, and then C:\App\.
				int i = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
				path = path.Substring(0,i);
				// Substring(0,i) stops just before the last separator, so the result normally has
				// no trailing one and the check adds it. For a program at a drive root,
				// C:\prog.exe is cut to C: and becomes C:\, which keeps the joined name from
				// reading C:PE_X.xml. On Windows the DirectorySeparatorChar used for the cut is
				// the same backslash tested here.
				if (!path.EndsWith("\\"))
				{
					path = path + "\\";
				}
				// An existing file of the same name is handed to the serializer to write, so
				// writing a template again replaces the earlier one.
				PEFileSerializer.WriteFile(path + sFileName,pef);
			}
			catch(Exception exp)
			{
				// Errors are only logged; callers of the CreateTemplate methods get no sign that
				// the write failed.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,exp.Message);
			}
		}

		/// <summary>
		/// The ref parameters are only changed when a value is found or a default applies, so the
		/// caller's values remain when the registry key is missing.
		/// </summary>
		public static void GetPayrollExportSettings(ref string sPath, ref string sSelectedPayrollCode)
		{
			// Two nested try blocks: the inner one reads the two values and closes the key in its
			// finally, and the outer one also covers opening the key and the path fallback, so no
			// exception from either step reaches the caller.
			try
			{
				RegistryKey hkcu = Registry.CurrentUser;
				// OpenSubKey returns null when the key does not exist, for example before settings
				// were ever saved; both values then keep their incoming or default values.
				RegistryKey aKey = hkcu.OpenSubKey(m_sKey);
				// When aKey is null neither the inner try nor its finally runs, so there is no
				// handle to close, and the method goes straight to the path fallback.
				if (aKey != null)
				{
					try
					{
						// GetValue returns the supplied default when the value name is absent, so
						// a key that exists without this value yields an empty string rather than
						// null and the fallbacks below still apply. Whatever the stored registry
						// type, ToString turns it into text.
						sPath =aKey.GetValue("PayrollExportFilePath","").ToString();
						sSelectedPayrollCode = aKey.GetValue("PayrollExportCode","").ToString();
						// An empty or missing stored code falls back to the system-wide payroll
						// code.
						if (sSelectedPayrollCode == "")
						{
							// This fallback sits inside the key check, unlike the path fallback
							// below, so it applies only when the key exists; when the key is
							// missing the caller's code is left exactly as passed in.
							sSelectedPayrollCode = Members.m_Globals.SysPayroll;
						}
					}
					catch(Exception exp)
					{
						// A failure reading the code lands here after sPath may already have been
						// assigned, so sPath keeps the stored folder while the code keeps its
						// incoming value; the finally still closes the key and the path fallback
						// below still runs.
						Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,exp.Message);
					}//end of inner try-catch
					finally{aKey.Close();}
				}

				// An empty path, from either the registry or the caller, falls back to the
				// executable's folder with a trailing backslash.
				if (sPath == "")
				{
					// Only the empty string triggers this fallback: a caller that passes null for
					// sPath and has no saved key gets null back. The folder is built the same way
					// SavePEXmlFile and LoadPayrollExportTypes build it, so the default export
					// folder is the folder the templates live in.
					sPath = Application.ExecutablePath;
					int i = sPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
					sPath = sPath.Substring(0,i);
					if (!sPath.EndsWith("\\"))
					{
						sPath = sPath + "\\";
					}
				}
			}
			catch(Exception exp)
			{
				// An exception caught here can leave sPath and sSelectedPayrollCode partly
				// updated, holding whatever was assigned before it was thrown; the caller gets no
				// sign of it.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,exp.Message);
			}
		}

		/// <summary>
		/// Stores both settings for the current Windows user. GetPayrollExportSettings reads the
		/// same two value names under the same key, so the names written here and read there must
		/// stay identical.
		/// </summary>
		public static void SetPayrollExportSettings(string sPath, string sSelectedPayrollCode )
		{
			try
			{
				RegistryKey hkcu = Registry.CurrentUser;
				// CreateSubKey opens the key or creates it, so the first save works with no prior
				// setup.
				RegistryKey aKey = hkcu.CreateSubKey(m_sKey);
				// CreateSubKey returns null when the operation fails rather than throwing in every
				// case; the check then skips both writes, and nothing is logged for that case.
				if (aKey != null)
				{
					// The inner try pairs with the finally so the key handle is closed whether
					// both writes succeed or one throws.
					try
					{
						// Both values are stored as strings under the current user, so each
						// Windows user keeps their own export folder and format.
						aKey.SetValue("PayrollExportFilePath",sPath);
						// Both writes share one try, so if the first SetValue throws, for example
						// because sPath is null, which SetValue refuses, the payroll code is not
						// written either and the earlier stored code stays.
						aKey.SetValue("PayrollExportCode",sSelectedPayrollCode);
					}
					catch(Exception exp)
					{
						Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,exp.Message);
					}//end of inner try-catch
					finally{aKey.Close();}
				}
			}
			catch(Exception exp)
			{
				// Failures opening or creating the key, such as a lack of rights under the current
				// user's hive, are logged here; like the inner catch, this gives the caller no way
				// to tell a failed save from a good one.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,exp.Message);
			}
		}

		/// <summary>
		/// Method to read pe_xx_xx_xx.xml files
		/// </summary>
		private PE_File GetPEFileFromXml(string sFileName)
		{
			// Any validation failure throws inside the try, so the caller gets null and the reason
			// is only written to the log with the file name in front.
			PE_File pef = null;
			try
			{
				// The start entry is written before reading and the end entry only after every
				// check passes, so a start entry with no matching end marks a file that failed.
				// Should ReadFile return null, the first access to pef.Properties throws a
				// NullReferenceException, which the catch turns into a logged error and a null
				// result like any other failure.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Info,"Started processing " + sFileName);
				// The checks below only test that a property key is present, not that its value is
				// usable.
				pef = PEFileSerializer.ReadFile(sFileName);
				//Validate Header fields
				if (pef.Properties == null || pef.Properties.Count == 0){ throw new Exception("There are no properties in the header section of the XML file."); }
				// The header checks run in a fixed order and each throws at once, so the log names
				// only the first missing property. For example, a file lacking both Separator and
				// SysPayrollCode is reported only for Separator; after it is corrected, the next
				// load reports SysPayrollCode.
				if (!pef.Properties.HasProperty(PE_PropList.PEProperties.ExportName)){ throw new Exception("ExportName property is required."); }
				if (!pef.Properties.HasProperty(PE_PropList.PEProperties.FileExtension)){ throw new Exception("FileExtension property is required."); }
				if (!pef.Properties.HasProperty(PE_PropList.PEProperties.HasHeaderRow)){ throw new Exception("HasHeaderRow property is required."); }
				if (!pef.Properties.HasProperty(PE_PropList.PEProperties.Separator)){ throw new Exception("Separator property is required."); }
				// SysPayrollCode must be present because LoadPEXmlFile reads it and uses it as the
				// table key straight after this method returns.
				if (!pef.Properties.HasProperty(PE_PropList.PEProperties.SysPayrollCode)){ throw new Exception("SysPayrollCode property is required."); }
				// Within this class only ExportName and SysPayrollCode are read after loading; the
				// other required header properties, the two UI_ flags included, are checked for
				// presence here so that every loaded template carries them.
				if (!pef.Properties.HasProperty(PE_PropList.PEProperties.UI_EnableCompanyID)){ throw new Exception("UI_EnableCompanyID property is required."); }
				if (!pef.Properties.HasProperty(PE_PropList.PEProperties.UI_EnablePayrollFile)){ throw new Exception("UI_EnablePayrollFile property is required."); }

				// A template needs at least one field. Each field must carry a name and a position
				// in sequence.
				if (pef.Fields == null || pef.Fields.Count == 0){ throw new Exception("There are no fields listed in the fields section of the XML file."); }

				//Validate Fields
				for (int i = 0; i < pef.Fields.Count; i++)
				{
					// Fields are visited by integer index from 0 to Count - 1, and the first field
					// that fails stops the walk. The messages do not say which field failed; the
					// catch adds only the file name.
					PE_Field pefld = pef.Fields[i];
					if (pefld.Properties == null || pefld.Properties.Count == 0){ throw new Exception("Found field that has no properties listed."); }
					if (!pefld.Properties.HasProperty(PE_PropList.PEProperties.FieldName)){ throw new Exception("FieldName property is required."); }
					if (!pefld.Properties.HasProperty(PE_PropList.PEProperties.FieldPosInSequence)){ throw new Exception("FieldPosInSequence property is required."); }
				}
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Info,"Ended processing " + sFileName);
			}
			catch(Exception exp)
			{
				// The file name is put in front because none of the messages thrown in this method
				// carry it, and several files are usually processed in one load.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,"File: " + sFileName + " : " + exp.Message);
				// Ensures a file that deserialized but failed a check is not returned
				// half-validated.
				pef = null;
			}
			// The result is either a template that passed every check or null, so LoadPEXmlFile
			// only has to test for null.
			return pef;
		}

		/// <summary>
		/// Adds one template file to the in-memory collections and reports whether it was added. In
		/// this class it is the only place that writes to m_arPExport and m_htSysCodes.
		/// </summary>
		private bool LoadPEXmlFile(string sFileName)
		{
			// Stays false when the file is missing or invalid, or when its code is a duplicate or
			// Q. Each of these except a missing file is logged.
			bool bSuccess = false;
			try
			{
				// Constructing a FileInfo does not require the file to exist; a path string with
				// invalid characters throws from the constructor, and the catch below logs it and
				// returns false.
				FileInfo fi = new FileInfo(sFileName);
				// A missing file returns false without any log entry.
				if (fi.Exists)
				{
					// Validation failures are logged inside GetPEFileFromXml, so a null result
					// here only leaves bSuccess false without a second log entry.
					PE_File pef = GetPEFileFromXml(sFileName);
					if (pef != null)
					{
						// The stored code is used as the table key exactly as read, with no
						// trimming, so a value such as "A " with a trailing space is a different
						// key from "A" and passes the duplicate test.
						string sSysPayrollCode = pef.Properties[PE_PropList.PEProperties.SysPayrollCode];
						// The first file to claim a payroll code wins. A later file with the same
						// code is logged and skipped, so which one loads depends on the order
						// Directory.GetFiles returns.
						if (!m_htSysCodes.ContainsKey(sSysPayrollCode))
						{
							// The code Q is reserved and is refused from template files even when
							// it is not a duplicate, so a file set to Q is logged and skipped
							// rather than loaded.
							if (sSysPayrollCode != "Q")
							{
								// The value stored is the index the template is about to take in
								// m_arPExport. The two collections stay in step only because the
								// Add to the table comes first and nothing is ever removed.
								m_htSysCodes.Add(pef.Properties[PE_PropList.PEProperties.SysPayrollCode],m_arPExport.Count);
								m_arPExport.Add(pef);
								bSuccess = true;
							}
							else
							{
								// Throwing here only jumps to the catch at the end of this method;
								// the message carries the file name so the log shows which
								// template was refused.
								throw new Exception(sFileName + " has SysPayrollCode set to Q, which is reserved for QuickBooks only.");
							}
						}
						else
						{
							// The refused file's template is dropped; the template loaded earlier
							// for this code keeps its index in both collections.
							throw new Exception(sFileName + " has duplicate payrollcode " + sSysPayrollCode);
						}
					}
				}
			}
			catch(Exception exp)
			{
				// Exceptions from any step, the reserved-code and duplicate cases included, are
				// logged here and the method returns false; the caller keeps looping over the
				// remaining files.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,exp.Message);
			}
			return bSuccess;
		}
		/// <summary>
		/// Load all PE files called PE_XX_YY_ZZ.XML.
		/// </summary>
		public bool LoadPayrollExportTypes()
		{
			// One bad file makes the result false, but the loop still goes on and the valid files
			// are still loaded.
			bool bSuccess = true;
			// The collections are not cleared before loading, so on a second call on the same
			// instance every file found again is refused as a duplicate and the method returns
			// false, while the templates from the first call stay in place.
			try
			{
				// The program folder is derived exactly as in SavePEXmlFile, so the files written
				// by the CreateTemplate methods are the ones listed here.
				string path = Application.ExecutablePath;
				int i = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
				path = path.Substring(0,i);
				if (!path.EndsWith("\\"))
				{
					path = path + "\\";
				}
				// The pattern matches any file in the program folder whose name starts with PE and
				// ends in .XML, in any case, so the PE_*.xml files written by the CreateTemplate
				// methods are found on a file system that compares case too.
				string[] fileEntries = Array.FindAll(Directory.GetFiles(path), f => Path.GetFileName(f).ToUpperInvariant().StartsWith("PE") && f.ToUpperInvariant().EndsWith(".XML"));
				//load the xml template files.
				for (int j = 0; j < fileEntries.Length; j++)
				{
					// Files are tried in the order Directory.GetFiles returns them, which this
					// code does not sort, and that order sets each template's index. Any other
					// file in the folder whose name starts with PE and ends in .xml is tried as
					// well, and if it fails validation it turns the result false.
					if (!LoadPEXmlFile(fileEntries[j]))
					{
						bSuccess = false;
					}
				}
			}
			catch(Exception exp)
			{
				// Directory.GetFiles can throw, for example when the folder cannot be read; in
				// that case no file is tried at all.
				Pelmevia.Utility.WaspLogger.Log(Pelmevia.Utility.WtLogLevel.Errors,exp.Message);
				// A failure while listing the folder also leaves any templates loaded so far in
				// place.
				bSuccess = false;
			}
			// An empty folder, or one with no matching file, returns true with nothing loaded, so
			// true alone does not mean any export is available; an empty array from
			// ListPayrollExportNames shows that case.
			return bSuccess;
		}

		/// <summary>
		/// Return the list of payroll exports (could be compared to - indices of PE files)
		/// </summary>
		public string[] ListPayrollExportNames()
		{
			// Element i of this array is the export at index i, so a selection index from a list
			// built from it can go straight to GetPE_File(int).
			string[] s = new string[m_arPExport.Count];
			// A new array is built on each call, so changing it leaves the loaded templates
			// untouched. Export names are not checked for duplicates, so two entries can read the
			// same while their codes differ.
			for (int i = 0; i < m_arPExport.Count; i++)
			{
				PE_File pef = (PE_File) m_arPExport[i];
				// ExportName is present for every loaded template because GetPEFileFromXml refused
				// any file without it.
				s[i] = pef.Properties[PE_PropList.PEProperties.ExportName];
			}
			return s;
		}
		//Get index from SysPayroll.
		public int IndexOfSysPayroll(string sSysPayroll)
		{
			// Returns -1 when the code was not loaded, including Q and codes from files that
			// failed validation.
			int iIndex = -1;
			// Hashtable.ContainsKey throws ArgumentNullException for a null key, so a null code
			// does not give -1 but throws to the caller.
			if (m_htSysCodes.ContainsKey(sSysPayroll))
			{
				// The table stores the index as a boxed object, hence the cast back to int. With
				// templates for codes A and C loaded in that order, A maps to 0 and C to 1, so
				// IndexOfSysPayroll("C") returns 1.
				iIndex = (int) m_htSysCodes[sSysPayroll];
			}
			return iIndex;
		}
		/// <summary>
		/// Get PE_File from index (ListPayrollExportNames())
		/// </summary>
		public PE_File GetPE_File(int i)
		{
			// Throws ArgumentOutOfRangeException for an index outside 0 to Count - 1; callers must
			// use an index from ListPayrollExportNames or IndexOfSysPayroll.
			return (PE_File)m_arPExport[i];
		}
		/// <summary>
		/// Get PE_File from sSysPayroll.
		/// </summary>
		public PE_File GetPE_File(string sSysPayroll)
		{
			// Returns null, not an exception, for an unknown code.
			PE_File pefRet = null;
			int i = IndexOfSysPayroll(sSysPayroll);
			// The i >= 0 test keeps an unknown code, which IndexOfSysPayroll maps to -1, away from
			// the list indexer, which would throw for it.
			if (i >= 0)
			{
				pefRet = GetPE_File(i);
			}
			return pefRet;
		}
		/// <summary>
		/// Get Payroll code from index (ListPayrollExportNames())
		/// </summary>
		public string GetSysPayrollCodeFromIndex(int i)
		{
			// Like GetPE_File(int), this throws on an out-of-range index.
			PE_File pef = GetPE_File(i);
			// Together with IndexOfSysPayroll this maps both ways: for any loaded code c,
			// GetSysPayrollCodeFromIndex(IndexOfSysPayroll(c)) returns c. SysPayrollCode is
			// present for every loaded template, so the lookup finds a value.
			return pef.Properties[PE_PropList.PEProperties.SysPayrollCode];
		}

  /// <summary>
  /// Builds a three-column comma-separated template with a header row under code S and writes it as
  /// PE_SAGE50.xml. The thirteen codes set by the CreateTemplate methods, S, A, E, C, B, R, P, Z,
  /// T, X, W, Q and Y, are all different, so the only code clash the loader can meet among them is
  /// the reserved Q.
  /// </summary>
  public static void CreateTemplate_Sage50()
  {
   // A new PE_File is filled by indexing its Properties and each field's Properties with enum
   // keys. Every value is a string, and yes-or-no settings are written as the strings T and F.
   PE_File pef = new PE_File();	
   // The built-in templates below each fill in every header property GetPEFileFromXml requires, so
   // each loads when the file is written next to the executable.
   pef.Properties[PE_PropList.PEProperties.ExportName] = "Sage 50 Payroll";
   pef.Properties[PE_PropList.PEProperties.FileExtension] = ".CSV";
   pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
   // The UID is set apart from the payroll code; the loader's duplicate check only looks at
   // SysPayrollCode.
   pef.Properties[PE_PropList.PEProperties.UID] = "SBCUID5"; //make top 8 characters unique for each location
   pef.Properties[PE_PropList.PEProperties.Separator] = ",";
   pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "S";
   // DefaultFiller is 0 here, as in most templates; the templates for codes Z, T, X and W use a
   // single space instead.
   pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
   pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
   pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "F";
   pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
   
   //First column
   pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Employee Reference";  
   // Both line flags are F on the employee column, as nine of the thirteen templates set them on
   // theirs.
   pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
   pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
   // Positions in sequence start at 0 and set the column order in the output.
   pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";

   //Second column
   pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Payment Reference";
   // The two iterator fields appear to repeat per pay code. Only their caption and position are
   // set here.
   pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
   
   //Third Column
   pef.Fields[PE_FieldList.PEFields.IteratorElem_Totals_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours";
   // Positions 0 to 2 put the columns in the order Employee Reference, Payment Reference, Hours.
   pef.Fields[PE_FieldList.PEFields.IteratorElem_Totals_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";

   // The name starts with PE and ends in .xml, as every file name passed to SavePEXmlFile here
   // does, so LoadPayrollExportTypes picks it up on its next run.
   SavePEXmlFile(pef,"PE_SAGE50.xml");
  }
		/// <summary>
		/// Builds an eight-column comma-separated template with a header row under code A, written
		/// as PE_ADP.xml. The columns are company, batch, employee, regular hours, overtime hours,
		/// a pay code with its hours, and absences, at positions 0 to 7.
		/// </summary>
		public static void CreateTemplate_ADP()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "ADP Exports";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".CSV";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID1"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "A";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			// UI_EnableCompanyID is T here and the first column is CompanyID; none of the
			// templates that set this flag to F, codes S, Z, T, X and W, has a CompanyID column.
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";

			//First column
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldCaption] = "Co Code";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
            
			//Second column
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.FieldCaption] = "Batch ID";
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
   
			//Third column
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "File #";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// The employee ID goes out under the caption File # at position 2, the same caption
			// and place the code E template gives it.
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";

			//Fourth column
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg Hours";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			// BlankOutOnNewLine is T on the hour and pay-code columns and F on the company, batch
			// and employee columns; the comma-separated templates for codes C, R and Y use the
			// same split.
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";

			//Fifth column
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "O/T Hours";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";

			//Sixth column
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours 4 Code";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			// PayrollCode_OT2 at 5 and OT2_Hrs_PP at 6 put a pay code column right before its
			// hours column.
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
   
			//Seventh Column 
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours 4 Amount";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";

			//Eighth column
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] = "7";
			// The absence column has no caption and no BlankOutOnNewLine; it carries
			// NumberOfAbsencesPerLine instead, 7 here, where the templates for codes B and R use
			// 1.
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
            
			// Templates are read only by LoadPayrollExportTypes, so rewriting this file while a
			// manager is loaded changes nothing in memory until a new instance loads the folder.
			SavePEXmlFile(pef,"PE_ADP.xml");
		}
		/// <summary>
		/// Builds the widest template here, 39 columns at positions 0 to 38, with a header row
		/// under code E, written as PE_ADPEZPAY.xml. Eight columns come from data fields and the
		/// other 31 carry a FieldFixedValue, most of them an empty quoted string.
		/// </summary>
		public static void CreateTemplate_ADP_EZPAY()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "ADP EZPay Exports";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".CSV";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID2"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			// Code E differs from code A, so both templates can be loaded side by side even though
			// they share their first three columns.
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "E";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";


			//First column
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldCaption] = "Co Code";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
            
			//Second column
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.FieldCaption] = "Batch ID";
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.BatchId].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";

			//third column
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "File #";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";

			//Fourth
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldCaption] = "Pay #";
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
			// A fixed value includes its own quote characters in the string, so the quotes become
			// part of the stored value.
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"1\"";

			//Fifth
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldCaption] = "Shift";
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";
			// The other fixed columns in this template store an empty quoted string, two quote
			// characters; the Pay # column alone has 1 between its quotes.
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//Sixth
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldCaption] = "Rate Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
         
			//Seventh
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldCaption] = "Tax Frequency";
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//Eigth
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldCaption] = "Special Action";
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
            
			//Ninth
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg Hours";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			// Reg Hours and O/T Hours keep the same flags as in the code A template but move from
			// positions 3 and 4 to 8 and 9, because five fixed columns at 3 to 7 come first.
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "8";

			//Tenth
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "O/T Hours";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "9";

			//11
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours 3 Code";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "10";
   
			//12
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours 3 Amount";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "11";
			
			//13
			pef.Fields[PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] = "7";
			// This template uses its own absence field rather than AbsencesPerPayPeriod, again
			// with 7 per line, at position 12 after the hours.
			pef.Fields[PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EZPayAbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "12";
			
			//14
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg Earnings";
			// From position 13 to 38 every column is a fixed value, with FixedValueField6 to
			// FixedValueField31 taken in order, one per position: field 6 at 13 and field 31 at 13
			// + 25 = 38.
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "13";
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//15
			pef.Fields[PE_FieldList.PEFields.FixedValueField7].Properties[PE_PropList.PEProperties.FieldCaption] = "O/T Earnings";
			pef.Fields[PE_FieldList.PEFields.FixedValueField7].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "14";
			pef.Fields[PE_FieldList.PEFields.FixedValueField7].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//16
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "15";
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//17
			pef.Fields[PE_FieldList.PEFields.FixedValueField9].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField9].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "16";
			pef.Fields[PE_FieldList.PEFields.FixedValueField9].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
			
			//18
			pef.Fields[PE_FieldList.PEFields.FixedValueField10].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField10].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "17";
			pef.Fields[PE_FieldList.PEFields.FixedValueField10].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//19
			pef.Fields[PE_FieldList.PEFields.FixedValueField11].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField11].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "18";
			pef.Fields[PE_FieldList.PEFields.FixedValueField11].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
			
			//20
			pef.Fields[PE_FieldList.PEFields.FixedValueField12].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField12].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "19";
			pef.Fields[PE_FieldList.PEFields.FixedValueField12].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//21
			pef.Fields[PE_FieldList.PEFields.FixedValueField13].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField13].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "20";
			pef.Fields[PE_FieldList.PEFields.FixedValueField13].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
			
			//22
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "21";
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//23
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 3 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "22";
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
         
			//24
			pef.Fields[PE_FieldList.PEFields.FixedValueField16].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField16].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "23";
			pef.Fields[PE_FieldList.PEFields.FixedValueField16].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//25
			pef.Fields[PE_FieldList.PEFields.FixedValueField17].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField17].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "24";
			pef.Fields[PE_FieldList.PEFields.FixedValueField17].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
			
			//26
			pef.Fields[PE_FieldList.PEFields.FixedValueField18].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField18].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "25";
			pef.Fields[PE_FieldList.PEFields.FixedValueField18].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//27
			pef.Fields[PE_FieldList.PEFields.FixedValueField19].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField19].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "26";
			pef.Fields[PE_FieldList.PEFields.FixedValueField19].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
			
			//28
			pef.Fields[PE_FieldList.PEFields.FixedValueField20].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField20].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "27";
			pef.Fields[PE_FieldList.PEFields.FixedValueField20].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//29
			pef.Fields[PE_FieldList.PEFields.FixedValueField21].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField21].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "28";
			pef.Fields[PE_FieldList.PEFields.FixedValueField21].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
			
			//30
			pef.Fields[PE_FieldList.PEFields.FixedValueField22].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField22].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "29";
			pef.Fields[PE_FieldList.PEFields.FixedValueField22].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//31
			pef.Fields[PE_FieldList.PEFields.FixedValueField23].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 4 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField23].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "30";
			pef.Fields[PE_FieldList.PEFields.FixedValueField23].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
         
			//32
			pef.Fields[PE_FieldList.PEFields.FixedValueField24].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 5 Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField24].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "31";
			pef.Fields[PE_FieldList.PEFields.FixedValueField24].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//33
			pef.Fields[PE_FieldList.PEFields.FixedValueField25].Properties[PE_PropList.PEProperties.FieldCaption] = "Earnings 5 Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField25].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "32";
			pef.Fields[PE_FieldList.PEFields.FixedValueField25].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
         
			//34
			pef.Fields[PE_FieldList.PEFields.FixedValueField26].Properties[PE_PropList.PEProperties.FieldCaption] = "Memo Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField26].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "33";
			pef.Fields[PE_FieldList.PEFields.FixedValueField26].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//35
			pef.Fields[PE_FieldList.PEFields.FixedValueField27].Properties[PE_PropList.PEProperties.FieldCaption] = "Memo Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField27].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "34";
			pef.Fields[PE_FieldList.PEFields.FixedValueField27].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
         
			//36
			pef.Fields[PE_FieldList.PEFields.FixedValueField28].Properties[PE_PropList.PEProperties.FieldCaption] = "Repl Ded Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField28].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "35";
			pef.Fields[PE_FieldList.PEFields.FixedValueField28].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//37
			pef.Fields[PE_FieldList.PEFields.FixedValueField29].Properties[PE_PropList.PEProperties.FieldCaption] = "Repl Ded Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField29].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "36";
			pef.Fields[PE_FieldList.PEFields.FixedValueField29].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";
         
			//38
			pef.Fields[PE_FieldList.PEFields.FixedValueField30].Properties[PE_PropList.PEProperties.FieldCaption] = "Adjust Ded Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField30].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "37";
			pef.Fields[PE_FieldList.PEFields.FixedValueField30].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";

			//39
			pef.Fields[PE_FieldList.PEFields.FixedValueField31].Properties[PE_PropList.PEProperties.FieldCaption] = "Adjust Ded Amount";
			pef.Fields[PE_FieldList.PEFields.FixedValueField31].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "38";
			// Each template is a separate PE_File, so other templates using the same
			// FixedValueField numbers with other captions and values do not affect this one.
			pef.Fields[PE_FieldList.PEFields.FixedValueField31].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"\"";


			// All 39 fields set FieldPosInSequence, which GetPEFileFromXml requires of each field
			// before it accepts the file.
			SavePEXmlFile(pef,"PE_ADPEZPAY.xml");
		}
		/// <summary>
		/// Builds an eleven-column comma-separated template with a header row under code C, written
		/// as PE_CSV.xml. Compared with code A it has no batch column, gives each hour column its
		/// own pay code column, and adds group and department columns before the paid absences.
		/// </summary>
		public static void CreateTemplate_CSV()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "CSV Exports";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".CSV";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID4"; //make top 8 characters unique for each installation.
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "C";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			//first column
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldCaption] = "CO Code";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
			
			//second column
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Emp Id";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
			
			//third column
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg Hours";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			// Reg Hours at 2 comes before Reg PayCode at 3, and O/T Hours at 4 before O/T PayCode
			// at 5; only the position values set this order, not the order of the statements.
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";
			
			//fourth column
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg PayCode";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
			
			//fifth column
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "O/T Hours";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";
			
			//sixth column
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.FieldCaption] = "O/T PayCode";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
			
			//seventh column
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Code";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			// The Other Code and Other Amount pair at 6 and 7 puts the code before the amount, the
			// reverse of the two pairs before it.
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";

			//eighth column
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Amount";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
			
			//ninth column
			pef.Fields[PE_FieldList.PEFields.GroupName].Properties[PE_PropList.PEProperties.FieldCaption] = "Group";
			pef.Fields[PE_FieldList.PEFields.GroupName].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.GroupName].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// Group and Dept have both line flags F, like the company and employee columns, unlike
			// the hour and code columns before them.
			pef.Fields[PE_FieldList.PEFields.GroupName].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "8";
						 
			//tenth
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FieldCaption] = "Dept";
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "9";           
			
			//eleventh				
			pef.Fields[PE_FieldList.PEFields.PaidAbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] = "7";
			// PaidAbsencesPerPayPeriod is another absence field, distinct from the one in the code
			// A template, with the same 7 per line.
			pef.Fields[PE_FieldList.PEFields.PaidAbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PaidAbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "10";      
				
			SavePEXmlFile(pef,"PE_CSV.xml");
		}

		/// <summary>
		/// Builds a fixed-width template with no header row and the .CSA extension under code B,
		/// written as PE_CSA.xml. PPHoursIncludeAbsence is T here; every other template sets it to
		/// F or, for code Q, leaves it unset.
		/// </summary>
		public static void CreateTemplate_CSA()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "CSA Exports";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".CSA";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "F";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID1"; //make top 8 characters unique for each location
			// An empty separator together with FixedWidth and FixedWidthFill on every field gives
			// fixed-width output instead of delimited output.
			pef.Properties[PE_PropList.PEProperties.Separator] = "";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "B";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";

			//1
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Emp ID";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// Width 4 with fill 0: an ID 7 would be padded to 0007, if padding goes on the left.
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidth] = "4";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
			//2
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FieldCaption] = "Dept Code";
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// Widths differ by column: 4 for the employee, 2 for department and pay code, and 9
			// for each hours column and the tip.
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FixedWidth] = "2";
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			pef.Fields[PE_FieldList.PEFields.DepartmentCode].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
			//3
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg PayCode";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			// In this template BlankOutFillChar is set, to 0, on exactly the columns whose
			// BlankOutOnNewLine is T.
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.BlankOutFillChar] = "0";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FixedWidth] = "2";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";
			//4
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg Time";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutFillChar] = "0";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FixedWidth] = "9";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			// The widths set on the first six columns add up to 4 + 2 + 2 + 9 + 9 + 9 = 35.
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
			//5
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "OT Hours";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutFillChar] = "0";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FixedWidth] = "9";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";
			//6
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "OT2 Hrs";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutFillChar] = "0";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FixedWidth] = "9";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
			//7
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] = "1";
			// NumberOfAbsencesPerLine is 1 here, against 7 in the code A template, and the absence
			// column has no caption.
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			// Absence fields take two widths, FixedWidth1 and FixedWidth2, with a fill for each,
			// in place of the single FixedWidth.
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FixedWidth1] = "1";
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FixedWidthFill1] = "0";
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FixedWidth2] = "9";
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FixedWidthFill2] = "0";
			// The two absence widths add 1 + 9 = 10, and the tip column's 9 brings the total of
			// all widths set in this template to 35 + 10 + 9 = 54.
			pef.Fields[PE_FieldList.PEFields.AbsencesPerPayPeriod].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";
          
			//8
			pef.Fields[PE_FieldList.PEFields.TipAmount].Properties[PE_PropList.PEProperties.FieldCaption] = "Tip Amount";
			pef.Fields[PE_FieldList.PEFields.TipAmount].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.TipAmount].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.TipAmount].Properties[PE_PropList.PEProperties.BlankOutFillChar] = "0";
			pef.Fields[PE_FieldList.PEFields.TipAmount].Properties[PE_PropList.PEProperties.FixedWidth] = "9";
			pef.Fields[PE_FieldList.PEFields.TipAmount].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			// TipAmount is used by this template alone.
			pef.Fields[PE_FieldList.PEFields.TipAmount].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
			SavePEXmlFile(pef,"PE_CSA.xml");
		}

		/// <summary>
		/// Builds a nine-column comma-separated template with a header row under code R, written as
		/// PE_ROW.xml. It is the only template with a pay period end date column, and it ends with
		/// GenericAbsencePerPayPeriod at one absence per line.
		/// </summary>
		public static void CreateTemplate_ROW()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "ROW Exports";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".CSV";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID8"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "R";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";

			//1
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Employee";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
			//2
			pef.Fields[PE_FieldList.PEFields.PayPeriodEndDate].Properties[PE_PropList.PEProperties.FieldCaption] = "End Date";
			pef.Fields[PE_FieldList.PEFields.PayPeriodEndDate].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayPeriodEndDate].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// End Date has both line flags F, like the employee column, while the code and amount
			// columns after it have BlankOutOnNewLine T.
			pef.Fields[PE_FieldList.PEFields.PayPeriodEndDate].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
			//3
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldCaption] = "Pay Code";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_Reg].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";
			//4
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "TRX Hours";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			// Each amount follows its code: Pay Code at 2 then TRX Hours at 3, then two Other Code
			// and Other Amount pairs at 4 to 7.
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
			//5
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Code";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";
			//6
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Amount";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
			//7
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Code";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.PayrollCode_OT2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";
			//8
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Amount";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
          
			//9
			pef.Fields[PE_FieldList.PEFields.GenericAbsencePerPayPeriod].Properties[PE_PropList.PEProperties.NumberOfAbsencesPerLine] = "1";
			// GenericAbsencePerPayPeriod is used by this template alone, with one absence per line
			// like the code B template.
			pef.Fields[PE_FieldList.PEFields.GenericAbsencePerPayPeriod].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.GenericAbsencePerPayPeriod].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "8";
			SavePEXmlFile(pef,"PE_ROW.xml");

		}
		
		/// <summary>
		/// Builds an eleven-column fixed-width text template with no header row under code P,
		/// written as PE_PayChoice.xml. Company, employee, pay code, hours and name columns have
		/// widths; the other six carry fixed values, and the pay code and hours come from the
		/// IteratorElem_PayCode and IteratorElem_CodeHours fields.
		/// </summary>
		public static void CreateTemplate_PayChoice()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "PayChoice";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".TXT";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "F";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID5"; //make top 8 characters unique for each location
			// As with code B the separator is empty, and every column here has either a FixedWidth
			// or a fixed value.
			pef.Properties[PE_PropList.PEProperties.Separator] = "";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "P";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			//1 - BCL_CODE
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldCaption] = "BCL_CODE";  
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FixedWidth] = "4";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			// The company column is 4 wide with 0 fill, the same as the employee column after it.
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";

			//2 - EMP_NUM
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "EMP_NUM";  
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidth] = "4";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
             
			//3 - EMP_DIV
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldCaption] = "EMP_DIV";
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";
			// Unlike most fixed values elsewhere, these are not blank: 01, H, + and a rate of
			// zeros, each wrapped in quote characters that are part of the stored string.
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"01\"";

			//4 - EHD_CODE
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldCaption] = "EHD_CODE";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FixedWidth] = "2";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			// IteratorElem_PayCode is 2 wide and IteratorElem_CodeHours is 10 wide; these two
			// iterator columns stand in for the separate regular and overtime hour columns the
			// comma-separated templates use.
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
             
			//5 - EHD_TYPE
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldCaption] = "EHD_TYPE";
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"H\"";


			//6 - AMOUNT
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldCaption] = "AMOUNT";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FixedWidth] = "10";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FixedWidthFill] = "0";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";

			//7 - PLUS_MINUS
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldCaption] = "PLUS_MINUS";
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"+\"";

			//8 - RATE
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldCaption] = "RATE";
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"000.0000\"";
			
			//9 - LABOR_NUM
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldCaption] = "LABOR_NUM";
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "8";
			// LABOR_NUM and CLOCK_NUM are fixed values made of spaces inside quotes, so they hold
			// room in the row without data.
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"            \"";

			//10 - CLOCK_NUM
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldCaption] = "CLOCK_NUM";
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "9";
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"      \"";
			
			//11 - EMP_NAME (SSN is optional)
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldCaption] = "EMP_NAME/SSN";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// The fill character here is a quoted space, unlike the 0 used for numeric fields.
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.BlankOutFillChar] = "\" \"";
			// At 30 characters the name column is the widest set in this template, against 10 for
			// the hours.
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FixedWidth] = "30";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "10";

			SavePEXmlFile(pef,"PE_PayChoice.xml");
		}
		
		/// <summary>
		/// Builds a three-column comma-separated template with no header row under code Z, written
		/// as PE_PZ.xml: the employee, then the pay code and hours from the two iterator fields.
		/// </summary>
		public static void CreateTemplate_PayChex_PZ()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "PayChex / Issue109836";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".csv";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "F";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID6"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "Z";
			// A space as default filler goes with text-style fixed fields rather than zero-padded
			// numbers.
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = " ";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "F"; 
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			//1
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Employe Id";  
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";

			//2
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldCaption] = "Earning/Deduction Code";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// The iterator pair sits at positions 1 and 2, straight after the employee, and every
			// column in this template has both line flags F.
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";

			//3
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";
          
			SavePEXmlFile(pef,"PE_PZ.xml");
		}
		
		/// <summary>
		/// Builds a nine-column fixed-width template with no header row under code T, written as
		/// PE_PT.xml. Its columns match the first nine of the code X template one for one, without
		/// the date parts and the trailing fixed columns.
		/// </summary>
		public static void CreateTemplate_PayChex_SumHours()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "PayChex / Sum Hours";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".csv";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "F";
			pef.Properties[PE_PropList.PEProperties.UID] = "DBCUID9"; //make top 8 characters unique for each location
			// The separator is empty, so every column is set to a fixed width or a fixed value of
			// spaces.
			pef.Properties[PE_PropList.PEProperties.Separator] = "";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "T";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = " ";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "F"; 
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			//1
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Employe Id";  
			// No line flags are set on any column in this template; each column gets a caption, a
			// position and either a width with fill or a fixed value.
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			// The widths set in this template are 6 for the employee, 2 for the pay code and 8 for
			// the hours, 16 in all; the rest of the row comes from fixed values.
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidth] = "6";

			//2
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldCaption] = "Name";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"                         \"";

			//3
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldCaption] = "Override Department";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"      \"";

			//4
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldCaption] = "Job";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"            \"";

			//5
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldCaption] = "Shift";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";
			// Unquoted fixed values such as 1 and E are stored as given, without the quote
			// characters used elsewhere.
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldFixedValue] = "1";

			//6
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldCaption] = "D/E";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldFixedValue] = "E";

			//7
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldCaption] = "Earning/Deduction Code";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FixedWidth] = "2";

			//8
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldCaption] = "Override rate";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"         \"";

			//9
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "8";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FixedWidth] = "8";

			// The file name PE_PT.xml and code T differ from the method name; the loader goes only
			// by the file name prefix and ending and by the stored code.
			SavePEXmlFile(pef,"PE_PT.xml");
		}


		
		/// <summary>
		/// Builds a 23-column fixed-width text template with no header row under code X, written as
		/// PE_PX.xml. The first nine columns repeat the code T layout; after them come year, month
		/// and day from iterator fields, then fixed filler and blank override columns.
		/// </summary>
		public static void CreateTemplate_PayChex()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "PayChex / Time in a Box Export";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".txt";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "F";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID3"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = "";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "X";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = " ";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "F"; 
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			//1
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Employe Id";  
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FixedWidth] = "6";

			//2
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldCaption] = "Name";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
			pef.Fields[PE_FieldList.PEFields.FixedValueField1].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"                         \"";

			//3
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldCaption] = "Override Department";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";
			pef.Fields[PE_FieldList.PEFields.FixedValueField2].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"      \"";

			//4
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldCaption] = "Job";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
			pef.Fields[PE_FieldList.PEFields.FixedValueField3].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"            \"";

			//5
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldCaption] = "Shift";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "4";
			pef.Fields[PE_FieldList.PEFields.FixedValueField4].Properties[PE_PropList.PEProperties.FieldFixedValue] = "1";

			//6
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldCaption] = "D/E";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
			pef.Fields[PE_FieldList.PEFields.FixedValueField5].Properties[PE_PropList.PEProperties.FieldFixedValue] = "E";

			//7
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldCaption] = "Earning/Deduction Code";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCode].Properties[PE_PropList.PEProperties.FixedWidth] = "2";

			//8
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldCaption] = "Override rate";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
			pef.Fields[PE_FieldList.PEFields.FixedValueField6].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"         \"";

			//9
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "8";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FixedWidth] = "8";

			//10
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeYear].Properties[PE_PropList.PEProperties.FieldCaption] = "Year";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeYear].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "9";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeYear].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			// Year is 4 wide and month and day 2 each, all filled with spaces, so the date takes 4
			// + 2 + 2 = 8 characters across three columns.
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeYear].Properties[PE_PropList.PEProperties.FixedWidth] = "4";

			//11
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeMonth].Properties[PE_PropList.PEProperties.FieldCaption] = "Month";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeMonth].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "10";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeMonth].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeMonth].Properties[PE_PropList.PEProperties.FixedWidth] = "2";

			//12
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeDay].Properties[PE_PropList.PEProperties.FieldCaption] = "Day";  
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeDay].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "11";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeDay].Properties[PE_PropList.PEProperties.FixedWidthFill] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeDay].Properties[PE_PropList.PEProperties.FixedWidth] = "2";

			//13
			pef.Fields[PE_FieldList.PEFields.FixedValueField7].Properties[PE_PropList.PEProperties.FieldCaption] = "Filler1";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField7].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "12";
			pef.Fields[PE_FieldList.PEFields.FixedValueField7].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"  \"";

			//14
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldCaption] = "Filler2";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "13";
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"  \"";

			//15
			pef.Fields[PE_FieldList.PEFields.FixedValueField9].Properties[PE_PropList.PEProperties.FieldCaption] = "Amount";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField9].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "14";
			pef.Fields[PE_FieldList.PEFields.FixedValueField9].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"         \"";
         
			//16
			pef.Fields[PE_FieldList.PEFields.FixedValueField10].Properties[PE_PropList.PEProperties.FieldCaption] = "SeqNo";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField10].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "15";
			// SeqNo here and Rate# below store a bare 1 like Shift, unlike the quoted blank fields
			// around them.
			pef.Fields[PE_FieldList.PEFields.FixedValueField10].Properties[PE_PropList.PEProperties.FieldFixedValue] = "1";

			//17
			pef.Fields[PE_FieldList.PEFields.FixedValueField11].Properties[PE_PropList.PEProperties.FieldCaption] = "OverrideDivision";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField11].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "16";
			pef.Fields[PE_FieldList.PEFields.FixedValueField11].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"      \"";

			//18
			pef.Fields[PE_FieldList.PEFields.FixedValueField12].Properties[PE_PropList.PEProperties.FieldCaption] = "OverrideBranch";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField12].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "17";
			pef.Fields[PE_FieldList.PEFields.FixedValueField12].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"      \"";

			//19
			pef.Fields[PE_FieldList.PEFields.FixedValueField13].Properties[PE_PropList.PEProperties.FieldCaption] = "OverrideState";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField13].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "18";
			pef.Fields[PE_FieldList.PEFields.FixedValueField13].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"  \"";

			//20
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldCaption] = "OverrideLocal";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "19";
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"          \"";

			//21
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldCaption] = "State/Local Misc Field";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "20";
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\" \"";

			//22
			pef.Fields[PE_FieldList.PEFields.FixedValueField16].Properties[PE_PropList.PEProperties.FieldCaption] = "Rate#";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField16].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "21";
			pef.Fields[PE_FieldList.PEFields.FixedValueField16].Properties[PE_PropList.PEProperties.FieldFixedValue] = "1";
         
			//23
			pef.Fields[PE_FieldList.PEFields.FixedValueField17].Properties[PE_PropList.PEProperties.FieldCaption] = "SS#";  
			pef.Fields[PE_FieldList.PEFields.FixedValueField17].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "22";
			// SS# is a quoted run of spaces, not taken from any employee field.
			pef.Fields[PE_FieldList.PEFields.FixedValueField17].Properties[PE_PropList.PEProperties.FieldFixedValue] = "\"           \"";
			
			// Widths set in this template are 6, 2, 8, 4, 2 and 2, a total of 24; every other
			// column comes from a fixed value.
			SavePEXmlFile(pef,"PE_PX.xml");
		}
		
		//function to create the quickbooks intermediate file.
		public static void CreateTemplateQuickBooksIntermediateFile()
		{
			// Builds a four-column comma-separated template with a header row under code W,
			// written as PE_QBI.xml: date, employee name, hours and pay code description, every
			// column but the name taken from an iterator field.
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "QuickBooks Intermediate File";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".csv";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
			pef.Properties[PE_PropList.PEProperties.UID] = "ZZCUID5"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			// Code W is not the reserved Q, so this template passes the code checks in
			// LoadPEXmlFile, and every field sets a position as GetPEFileFromXml requires.
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "W";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = " ";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "F"; 
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			//1
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeDate].Properties[PE_PropList.PEProperties.FieldCaption] = "Date";
			// The date comes first at position 0, before the employee; IteratorElem_CodeDate is
			// used by this template alone.
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeDate].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";

			//2
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldCaption] = "Employee";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// BlankOutFillChar is a quoted space on the name column while BlankOutOnNewLine is F,
			// the same setting as on the code P name column.
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.BlankOutFillChar] = "\" \"";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";

			//3
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldCaption] = "Hours";
			pef.Fields[PE_FieldList.PEFields.IteratorElem_CodeHours].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";

			//4
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCodeDesc].Properties[PE_PropList.PEProperties.FieldCaption] = "Payroll Item";
			// This column uses IteratorElem_PayCodeDesc where the templates for codes P, Z, T and
			// X use IteratorElem_PayCode.
			pef.Fields[PE_FieldList.PEFields.IteratorElem_PayCodeDesc].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
          
			SavePEXmlFile(pef,"PE_QBI.xml");
		}
		
		/// <summary>
		/// Builds a template with a header row and the .QBE extension under code Q, written as
		/// PE_QB.xml. It uses the per-day hour fields Reg_Hrs_Day and OT_Hrs_Day, which no other
		/// template here uses.
		/// </summary>
		public static void CreateTemplate_QB()
		{
			PE_File pef = new PE_File();	
			pef.Properties[PE_PropList.PEProperties.ExportName] = "QuickBooks Exports";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".QBE";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID2"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			// Q is the reserved code, so this template is rejected by LoadPEXmlFile even after it
			// is written. No absence setting is given here.
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "Q";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "Employee ID";  
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_Day].Properties[PE_PropList.PEProperties.FixedWidth] = "8";
			// The fill is given as a full-width string of zeros rather than a single character.
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_Day].Properties[PE_PropList.PEProperties.FixedWidthFill] = "00000000";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_Day].Properties[PE_PropList.PEProperties.FieldCaption] = "Regular HRS Day";  
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_Day].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";

			pef.Fields[PE_FieldList.PEFields.OT_Hrs_Day].Properties[PE_PropList.PEProperties.FixedWidth] = "9";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_Day].Properties[PE_PropList.PEProperties.FixedWidthFill] = "000000000";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_Day].Properties[PE_PropList.PEProperties.FieldCaption] = "Overtime HRS Day";  
            
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_Day].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			// SavePEXmlFile writes the file whatever its code; the Q check happens only at load,
			// so whenever PE_QB.xml is in the folder each load logs it as refused and
			// LoadPayrollExportTypes returns false.
			SavePEXmlFile(pef,"PE_QB.xml");
		}
		
		/// <summary>
		/// Builds a comma-separated template with a header row under code Y, written as PE_DRC.xml.
		/// Data columns alternate with fixed-value columns whose values are empty strings, on
		/// FixedValueField numbers that the E and X templates also use with other captions.
		/// </summary>
		public static void CreateTemplate_ZenvoLix()
		{
			PE_File pef = new PE_File();	
			// Fixed values here are empty strings without quote characters.
			pef.Properties[PE_PropList.PEProperties.ExportName] = "ZenvoLix";
			pef.Properties[PE_PropList.PEProperties.FileExtension] = ".CSV";
			pef.Properties[PE_PropList.PEProperties.HasHeaderRow] = "T";
			pef.Properties[PE_PropList.PEProperties.UID] = "ABCUID9"; //make top 8 characters unique for each location
			pef.Properties[PE_PropList.PEProperties.Separator] = ",";
			pef.Properties[PE_PropList.PEProperties.SysPayrollCode] = "Y";
			pef.Properties[PE_PropList.PEProperties.DefaultFiller] = "0";
			pef.Properties[PE_PropList.PEProperties.PPHoursIncludeAbsence] = "F";
			pef.Properties[PE_PropList.PEProperties.UI_EnableCompanyID] = "T";
			pef.Properties[PE_PropList.PEProperties.UI_EnablePayrollFile] = "T";
			
			//first column
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldCaption] = "Co Code";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.CompanyID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "0";
			
			//second column
			pef.Fields[PE_FieldList.PEFields.FixedValueField23].Properties[PE_PropList.PEProperties.FieldCaption] = "Batch ID";
			pef.Fields[PE_FieldList.PEFields.FixedValueField23].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "1";
			// Batch ID is a fixed value here, not the BatchId field the templates for codes A and
			// E use.
			pef.Fields[PE_FieldList.PEFields.FixedValueField23].Properties[PE_PropList.PEProperties.FieldFixedValue] = "";
			
			//third column
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldCaption] = "File #";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeID].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "2";

			//fourth column
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldCaption] = "Name";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "F";
			// No FixedWidth is set anywhere in this template; with a comma separator each column
			// is delimited instead.
			pef.Fields[PE_FieldList.PEFields.EmployeeName].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "3";
			
			//fifth column
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg Hours";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.Reg_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "5";
			
			//6
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldCaption] = "Reg Earnings";
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "6";
			pef.Fields[PE_FieldList.PEFields.FixedValueField8].Properties[PE_PropList.PEProperties.FieldFixedValue] = "";

			//7
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "O/T Hours";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "7";
			
			//8
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Hours Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "8";
			pef.Fields[PE_FieldList.PEFields.FixedValueField14].Properties[PE_PropList.PEProperties.FieldFixedValue] = "";

			//9
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldCaption] = "Other Hours Amount";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldIsNewLine] = "F";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.BlankOutOnNewLine] = "T";
			pef.Fields[PE_FieldList.PEFields.OT2_Hrs_PP].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "9";

			//10
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldCaption] = "Adjust Ded Code";
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldPosInSequence] = "10";
			pef.Fields[PE_FieldList.PEFields.FixedValueField15].Properties[PE_PropList.PEProperties.FieldFixedValue] = "";

			// The file name does not repeat the method name; as with the others, only the PE
			// prefix and .xml ending matter to the loader.
			SavePEXmlFile(pef,"PE_DRC.xml");
		}
        
		/// <summary>
		/// Templates in load order. The position here is the index that ListPayrollExportNames,
		/// GetPE_File(int) and GetSysPayrollCodeFromIndex all share.
		/// </summary>
		private ArrayList m_arPExport = new ArrayList();
		/// <summary>
		/// Relative to the current user's hive; GetPayrollExportSettings opens it read-only with
		/// OpenSubKey, while SetPayrollExportSettings creates it when needed.
		/// </summary>
		private static string m_sKey = @"Software\Wasp Technologies\CyvaVik5\Options";
		/// <summary>
		/// Maps each payroll code to its index in m_arPExport. Keys are compared exactly, so codes
		/// differing only by case count as different.
		/// </summary>
		private Hashtable m_htSysCodes = new Hashtable();

	}
}
