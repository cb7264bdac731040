using System;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;

using Janus.Windows.GridEX;

using Pelmevia.Utility;
using Pelmevia.NorlaNor;
using Pelmevia.Generated;

namespace Pelmevia.Wizard.ImportExport
{
	public partial class ImportExportWizard : WizardBaseWithTabs
	{
		#region Perform Import From File

		/// <summary>
		/// Imports the rows of the file (as the preview grid holds them) into the table chosen on the
		/// origin page: department, groups or employee. Each database field takes the file column it
		/// is mapped to in Database2FileFieldMapping; every value is checked by ValidateField against
		/// the type of its database column before it is set. A row with a value in the wrong format
		/// is left out (ValidateField writes it to importerrors.log) and the other rows are imported;
		/// the error page then points to the log. All rows share one transaction: a badge number
		/// already in use, the licence limits or a database error roll back the whole import and
		/// show the error page.
		/// </summary>
		private void PerformImportFromFile()
		{
			Progress importFromFileProgress = null;

			SqlConnection sqlConn = null;
			SqlTransaction sqlTran = null;

			try
			{
				// Get the connection and start a transaction.
				sqlConn = DataAccess.WtDbConnectionMgr.GetSqlConnection();
				sqlTran = sqlConn.BeginTransaction();

				string sTableName = "";
				switch (FromFileImportTableType)
				{
					case FromFileImports.Department:
						sTableName = "department";
						break;
					case FromFileImports.Groups:
						sTableName = "groups";
						break;
					case FromFileImports.Employee:
						sTableName = "employee";
						break;
				}

				// The type each value is checked against is the type of its database column.
				Hashtable htFieldTypes = GetTableFieldTypes(sqlConn, sqlTran, sTableName);

				GridEXRow[] rows = gridEX_PreviewData.GetRows();
				importFromFileProgress = new Progress();
				importFromFileProgress.ProgressTitle = this.Text;
				importFromFileProgress.ProgressStart = 0;
				importFromFileProgress.ProgressMax = rows.Length;
				importFromFileProgress.ProgressInit();

				int nUsers = Pelmevia.NorlaNor.Rules.EmployeeRules.GetUserCount();
				int nManagers = Pelmevia.NorlaNor.Rules.EmployeeRules.GetManagerCount();
				int nAllowedUsers = CyvaVik.Members.m_StartupPacket.nAllowedUsers;
				int nAllowedMagers = CyvaVik.Members.m_StartupPacket.nAllowedManagers;

				bool oneOrMoreBiorowSkipped = false;
				string sRowError = null;

				foreach (GridEXRow row in rows)
				{
					string sError = (row.RowType == RowType.Record) ? ValidateRow(row, htFieldTypes) : null;
					if (sError != null)
					{
						sRowError = sError;
					}
					else if (row.RowType == RowType.Record)
					{
						switch (FromFileImportTableType)
						{
							case FromFileImports.Department:
							{
								var objDepartment = new WtDepartment();
								objDepartment.RecordStatus = 1;
								SetMappedFields(objDepartment, row, htFieldTypes);
								objDepartment.Insert(sqlConn, sqlTran);
								break;
							}
							case FromFileImports.Groups:
							{
								// A new group as the Groups screen starts it (GroupRules.New), with
								// the group_template rows its Save writes; the Time Server computes
								// no time for a group without them.
								var objGroup = Pelmevia.NorlaNor.Rules.GroupRules.New();
								SetMappedFields(objGroup, row, htFieldTypes);
								Pelmevia.NorlaNor.Rules.GroupRules.m_dLastUpdated = objGroup.Insert(sqlConn, sqlTran).GetValueAsDecimal("Identity", 0);
								Pelmevia.NorlaNor.Rules.GroupRules.UpdateGroupTemplates(objGroup, sqlConn, sqlTran);
								break;
							}
							case FromFileImports.Employee:
							{
								var objEmployee = new WtEmployee();

								// Default department and group, as the QuickBooks import sets them:
								// 1 from the sql script, or the first active one. A mapped
								// Department or Group Name replaces them below.
								objEmployee.DeptId = 1;
								var sqlSelect = new Pelmevia.DataAccess.WtSqlSelect();
								sqlSelect.AddFromTable("department");
								sqlSelect.AddSelectColumn("dept_id");
								sqlSelect.AddWhereCriteria("record_status", "=", 1);
								var results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
								if (results.RowCount > 0)
								{
									objEmployee.DeptId = results.GetValueAsInt("dept_id", 0);
								}

								objEmployee.GroupId = 1;
								sqlSelect = new Pelmevia.DataAccess.WtSqlSelect();
								sqlSelect.AddFromTable("groups");
								sqlSelect.AddSelectColumn("grp_id");
								sqlSelect.AddWhereCriteria("record_status", "=", 1);
								results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
								if (results.RowCount > 0)
								{
									objEmployee.GroupId = results.GetValueAsDecimal("grp_id", 0);
								}

								// The defaults of a new employee (the QuickBooks import's). A mapped
								// file column overwrites any of them.
								objEmployee.RecordStatus = 1;
								objEmployee.Status = "A";
								objEmployee.FullTimeEmp = "F";
								objEmployee.StartDate = CyvaVik.Members.GetServerTime();
								objEmployee.EmpSecuritylevel = 3;
								objEmployee.BaseTimeZone = Pelmevia.Utility.TimeZoneInfo.LocalTimeZoneKey;
								objEmployee.ApprovalOnOvertimeOnly = false;
								objEmployee.ApprovalRequired = false;
								objEmployee.ManagerApprovalRequired = false;
								objEmployee.NeverExportPayroll = false;
								objEmployee.HourlyEmp = "0"; // Default to hourly.
								objEmployee.ManagerKey = 0;
								objEmployee.EmpPcpunchView = 0;

								SetMappedFields(objEmployee, row, htFieldTypes);

								// Department and Group Name are not columns of employee: the file
								// holds the names, the employee their ids.
								string sDepartment = GetMappedValue(row, "Department");
								if (sDepartment != "")
								{
									sqlSelect = new Pelmevia.DataAccess.WtSqlSelect();
									sqlSelect.AddFromTable("department");
									sqlSelect.AddSelectColumn("dept_id");
									sqlSelect.AddWhereCriteria("dept_name", "=", sDepartment);
									sqlSelect.AddWhereCriteria("record_status", "=", 1);
									results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
									if (results.RowCount > 0)
									{
										objEmployee.DeptId = results.GetValueAsInt("dept_id", 0);
									}
								}

								string sGroupName = GetMappedValue(row, "Group Name");
								if (sGroupName != "")
								{
									sqlSelect = new Pelmevia.DataAccess.WtSqlSelect();
									sqlSelect.AddFromTable("groups");
									sqlSelect.AddSelectColumn("grp_id");
									sqlSelect.AddWhereCriteria("grp_name", "=", sGroupName);
									sqlSelect.AddWhereCriteria("record_status", "=", 1);
									results = sqlSelect.ExecuteSql(sqlConn, sqlTran);
									if (results.RowCount > 0)
									{
										objEmployee.GroupId = results.GetValueAsDecimal("grp_id", 0);
									}
								}

								// The badge is what the clocks know the employee by, so it must not
								// be in use already (by an employee before this run or an earlier
								// row of the file).
								if (isBadgeAlreadyInDB(sqlConn, sqlTran, objEmployee.BadgeNo))
								{
									throw new Exception("Badge number " + objEmployee.BadgeNo + " already exists.");
								}

								// Security levels below 3 take a manager seat, the others a user
								// seat (EmployeeRules.GetManagerCount/GetUserCount).
								if (objEmployee.EmpSecuritylevel < 3)
								{
									nManagers++;
								}
								else
								{
									nUsers++;
								}

								if (nUsers <= nAllowedUsers && nManagers <= nAllowedMagers)
								{
									objEmployee.Insert(sqlConn, sqlTran);
									oneOrMoreBiorowSkipped = InsertMatchingBioRecords(sqlConn, sqlTran, oneOrMoreBiorowSkipped, objEmployee);
								}
								else
								{
									PelmeviaLogger.Log(WtLogLevel.debug, "nAllowedEmployees = " + nAllowedUsers);
									PelmeviaLogger.Log(WtLogLevel.debug, "nAllowedManagers = " + nAllowedMagers);
									PelmeviaLogger.Log(WtLogLevel.debug, "nUserCount = " + nUsers);
									PelmeviaLogger.Log(WtLogLevel.debug, "nManagerCount = " + nManagers);
									throw new Exception(Pelmevia.Resources.WtLanguageStrings.IMPEXP_EMPLOYEECANNOTBEIMPORT);
								}
								break;
							}
						}
					}

					importFromFileProgress.ProgressIncrement();
				}

				sqlTran.Commit();

				if (oneOrMoreBiorowSkipped)
				{
					PelmeviaLogger.Log(WtLogLevel.error, "One or more badge numbers did not get inserted to bioscan_fingerprints during the import.");
				}
				if (sRowError != null)
				{
					OnWizardError(sRowError);
				}
			}
			catch (SqlException ex)
			{
				PelmeviaLogger.Log(WtLogLevel.error, "PerformImportFromFile SQL Exception: " + ex.Message);
				if (sqlTran != null)
				{
					sqlTran.Rollback();
				}
				OnWizardError(ex.Message);
			}
			catch (Exception ex)
			{
				PelmeviaLogger.Log(WtLogLevel.error, "PerformImportFromFile Exception: " + ex.Message);
				if (sqlTran != null)
				{
					sqlTran.Rollback();
				}
				OnWizardError(ex.Message);
			}
			finally
			{
				DataAccess.WtDbConnectionMgr.CloseConnection(sqlConn);
				if (importFromFileProgress != null)
				{
					importFromFileProgress.Hide();
				}
			}
		}

		/// <summary>
		/// Checks every mapped value of the row with ValidateField; returns its message for the first
		/// value in the wrong format (written to importerrors.log), or null when all are valid.
		/// </summary>
		private string ValidateRow(GridEXRow row, Hashtable htFieldTypes)
		{
			foreach (string sDbField in DatabaseTableFields)
			{
				string sFileField = (string)Database2FileFieldMapping[sDbField];
				if (sFileField == null || sFileField == "")
				{
					continue;
				}
				Type type = htFieldTypes.ContainsKey(sDbField) ? (Type)htFieldTypes[sDbField] : typeof(string);
				try
				{
					ValidateField(row, sFileField, type, GetMappedValue(row, sDbField));
				}
				catch (Exception ex)
				{
					return ex.Message;
				}
			}
			return null;
		}

		/// <summary>
		/// Sets every mapped database column of the table object from its file column in the row.
		/// Each value is first checked by ValidateField against the column's type (it throws on a
		/// value in the wrong format). A blank value leaves the column unset. Fields that are no
		/// column of the table (Department, Group Name) are checked but left to the caller.
		/// </summary>
		private void SetMappedFields(WtTable objTable, GridEXRow row, Hashtable htFieldTypes)
		{
			foreach (string sDbField in DatabaseTableFields)
			{
				string sFileField = (string)Database2FileFieldMapping[sDbField];
				if (sFileField == null || sFileField == "")
				{
					continue;
				}

				// A field that is no column of the table holds a name (text).
				Type type = htFieldTypes.ContainsKey(sDbField) ? (Type)htFieldTypes[sDbField] : typeof(string);
				string sVal = GetMappedValue(row, sDbField);

				ValidateField(row, sFileField, type, sVal);

				if (htFieldTypes.ContainsKey(sDbField) && sVal != "")
				{
					objTable.SetFieldValue(sDbField, Convert.ChangeType(sVal, type));
				}
			}
		}

		/// <summary>
		/// The row's value in the file column mapped to the database field; "" when the field is not
		/// mapped or the cell is empty.
		/// </summary>
		private string GetMappedValue(GridEXRow row, string sDbField)
		{
			string sFileField = (string)Database2FileFieldMapping[sDbField];
			if (sFileField == null || sFileField == "")
			{
				return "";
			}

			GridEXCell cell = row.Cells[sFileField];
			if (cell == null || cell.Value == null || cell.Value == DBNull.Value)
			{
				return "";
			}
			return cell.Value.ToString();
		}

		/// <summary>
		/// The columns of the table with the .NET type of each (Int32, Decimal, DateTime, String, ...),
		/// read from an empty select on the import's connection.
		/// </summary>
		private static Hashtable GetTableFieldTypes(SqlConnection sqlConn, SqlTransaction sqlTran, string sTableName)
		{
			Hashtable htFieldTypes = new Hashtable(StringComparer.OrdinalIgnoreCase);

			SqlCommand cmd = new SqlCommand("SELECT * FROM [" + sTableName + "] WHERE 1 = 0", sqlConn, sqlTran);
			cmd.CommandTimeout = DataAccess.WtDbConnectionMgr.CommandTimeout;
			using (SqlDataReader reader = cmd.ExecuteReader())
			{
				for (int i = 0; i < reader.FieldCount; i++)
				{
					htFieldTypes[reader.GetName(i)] = reader.GetFieldType(i);
				}
			}

			return htFieldTypes;
		}

		#endregion
	}
}
