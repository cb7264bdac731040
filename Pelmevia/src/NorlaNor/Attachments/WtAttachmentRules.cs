using Pelmevia.Generated;
using Pelmevia.DataAccess;
using Pelmevia.Utility;
using System.Collections;
using System;
using System.IO;
using System.Diagnostics;


namespace NorlaNor.Attachments
{

	// Business logic class for table attachments
	public class WtAttachmentRules : WtAttachment
	{
		/// <summary>
		/// When true, UpdateRecord rethrows failures as newly built exceptions instead of the
		/// caught ones.
		/// </summary>
		public bool m_bProcessImportExport;

		// <summary>
		// WtAttachmentRules Constructor -  Creates a rules object from a given 'WtAttachmentRules ' object
		// </summary>
		// <param name="rulAttachment"> WtAttachmentRules object</param>
		public WtAttachmentRules(WtAttachmentRules rulAttachment)
		{
			DatabaseName = rulAttachment.DatabaseName;
			AttachId = rulAttachment.AttachId;
			AttachType = rulAttachment.AttachType;
			FileDataType = rulAttachment.FileDataType;
			FileName = rulAttachment.FileName;
			FileData = new byte[rulAttachment.FileData.Length];
			rulAttachment.FileData.CopyTo(FileData, 0);
			IsDefault = rulAttachment.IsDefault;
			RecordStatus = rulAttachment.RecordStatus;
			CompanyId = 1;
		}

		// <summary>
		// WtAttachmentRules Constructor - Creates a rules object , no 'WtAttachment' object was given
		// </summary>
		public WtAttachmentRules()
		{
		}

		// <summary>
		// FromWtAttachment - Copies the fields of a 'WtAttachment' object into the rules object
		// </summary>
		// <param name="obj">WtAttachment object to copy from</param>
		public void FromWtAttachment(WtAttachment obj)
		{
			// FileData is assigned by reference, so both objects share one byte array.
			// DatabaseName is not copied and keeps its current value.
			AttachId = obj.AttachId;
			AttachType = obj.AttachType;
			FileDataType = obj.FileDataType;
			FileName = obj.FileName;
			FileData = obj.FileData;
			IsDefault = obj.IsDefault;
			RecordStatus = obj.RecordStatus;
			CompanyId = obj.CompanyId;
		}

		/// <summary>
		/// Every field maps to the single "attachments" table; the argument is ignored.
		/// </summary>
		public string WhichTable(string sField)
		{
			return ("attachments");
		}

		// <summary>
		// CreateFullSelect -  Creates a sql select statement to get all the fields of the table
		// </summary>
		// <param name="sqlNewSql">Reference to a 'WtSqlSelect' object</param>
		public void CreateFullSelect(ref WtSqlSelect sqlNewSql)
		{
			// file_data is left out so listing rows does not pull the file contents.
			sqlNewSql.AddSelectColumn("attach_id");
			sqlNewSql.AddSelectColumn("attach_type");
			sqlNewSql.AddSelectColumn("file_data_type");
			sqlNewSql.AddSelectColumn("file_name");
			sqlNewSql.AddSelectColumn("is_default");
			sqlNewSql.AddSelectColumn("record_status");
			sqlNewSql.AddSelectColumn("company_id");

			sqlNewSql.AddFromTable("attachments at");

			sqlNewSql.SetOrderBy("attach_type");
			sqlNewSql.SetOrderBy("attach_id");
		}

		public string GetRightFieldNameForFind(string sDbFieldName_FormFieldMeta)
		{
			return sDbFieldName_FormFieldMeta;
		}


		/// <summary>
		/// Lists active rows of company 1 for one id and type, without file contents. The out
		/// collection is always non-null. Any exception returns false, and the collection may then
		/// hold the rows added before the failure.
		/// </summary>
		public bool LoadRecords(int nId, string sType, out WtAttachmentRulesCollection arAttachments)
		{
			bool bLoadOK = false;
			WtSqlSelect sqlSelect = null;
			arAttachments = new WtAttachmentRulesCollection();

			try
			{
				// Just minimum columns needed for list
				sqlSelect = new WtSqlSelect();
				sqlSelect.AddSelectColumn("attach_id");
				sqlSelect.AddSelectColumn("attach_type");
				sqlSelect.AddSelectColumn("file_data_type");
				sqlSelect.AddSelectColumn("file_name");
				sqlSelect.AddSelectColumn("is_default");
				sqlSelect.AddSelectColumn("record_status");
				sqlSelect.AddSelectColumn("company_id");
				sqlSelect.AddFromTable("attachments");
				sqlSelect.AddWhereCriteria("attach_id", "=", nId);
				sqlSelect.AddWhereCriteria("attach_type", "=", sType);
				sqlSelect.AddWhereCriteria("company_id", "=", "1");
				sqlSelect.AddWhereCriteria("record_status", "=", 1);

				WtSqlResults sqlrResults = Pelmevia.DataAccess.WtDbConnectionMgr.ExecuteSql(sqlSelect, DatabaseName);
				int nRows = sqlrResults.GetRowCount();

				for (int i = 0; i < nRows; i++)
				{
					WtAttachmentRules rul_tmp = new WtAttachmentRules();
					rul_tmp.Populate(sqlrResults, i, sqlSelect);
					arAttachments.Add(rul_tmp);
				}

				bLoadOK = true;
			}
			catch (System.Exception )
			{
			}

			return bLoadOK;
		}


		/// <summary>
		/// Returns null unless exactly one row matches all five fields. It also returns null when
		/// an exception is swallowed.
		/// </summary>
		public WtAttachmentRules LoadRecord()
		{
			WtSqlSelect sqlSelect = null;
			WtAttachmentRules rulAttachment = null;

			try
			{
				sqlSelect = new WtSqlSelect();
				sqlSelect.AddSelectColumn("*");
				sqlSelect.AddFromTable("attachments");
				sqlSelect.AddWhereCriteria("attach_id", "=", AttachId);
				sqlSelect.AddWhereCriteria("attach_type", "=", AttachType);
				sqlSelect.AddWhereCriteria("file_name", "=", FileName);
				sqlSelect.AddWhereCriteria("company_id", "=", CompanyId);
				sqlSelect.AddWhereCriteria("record_status", "=", RecordStatus);

				WtSqlResults sqlrResults = Pelmevia.DataAccess.WtDbConnectionMgr.ExecuteSql(sqlSelect);
				if (sqlrResults.GetRowCount() != 1)
					return null;

				rulAttachment = new WtAttachmentRules();
				rulAttachment.Populate(sqlrResults, 0);
			}
			catch (System.Exception)
			{
			}

			return rulAttachment;
		}

		/// <summary>
		/// Stores the fetched bytes in FileData as well as returning them. When the row count is
		/// not 1 it returns null and leaves FileData unchanged. A swallowed exception leaves
		/// nErrorCode at 0 and returns the existing FileData.
		/// </summary>
		public byte[] RetrieveFileData(ref int nErrorCode)
		{
			WtSqlSelect sqlSelect = null;

			nErrorCode = 0;
			try
			{
				sqlSelect = new WtSqlSelect();
				sqlSelect.AddSelectColumn("file_data");
				sqlSelect.AddFromTable("attachments");
				sqlSelect.AddWhereCriteria("attach_id", "=", AttachId);
				sqlSelect.AddWhereCriteria("attach_type", "=", AttachType);
				sqlSelect.AddWhereCriteria("file_name", "=", FileName);
				sqlSelect.AddWhereCriteria("company_id", "=", CompanyId);
				sqlSelect.AddWhereCriteria("record_status", "=", RecordStatus);

				WtSqlResults sqlrResults = Pelmevia.DataAccess.WtDbConnectionMgr.ExecuteSql(sqlSelect, DatabaseName);

				if (sqlrResults.GetRowCount() != 1)
				{
					nErrorCode = (int)WtTableErrors.errGeneralReadDatabase;
					return null;
				}

				FileData = (byte[])sqlrResults.GetValueAsObject("file_data", 0);
			}
			catch (System.Exception)
			{
			}

			return FileData;
		}


		// <summary>
		// DeleteRecord - Deletes a record
		// </summary>
		// <returns>true if deletion succeeds</returns>
		public bool DeleteRecord()
		{
			// The row is matched on attach_id, attach_type and file_name only. The method returns
			// true even when no such row exists and nothing is deleted.
			System.Data.SqlClient.SqlConnection sqlCon = WtDbConnectionMgr.GetSqlConnection();
			System.Data.SqlClient.SqlTransaction sqlTran = sqlCon.BeginTransaction();
			WtAttachment av_tmp = new WtAttachment();

			try
			{
				av_tmp.DatabaseName = this.DatabaseName;
				av_tmp.AttachId = this.AttachId;
				av_tmp.AddKeyField("attach_id");
				av_tmp.AttachType = this.AttachType;
				av_tmp.AddKeyField("attach_type");
				av_tmp.FileName = this.FileName;
				av_tmp.AddKeyField("file_name");
				if (av_tmp.Retrieve())
				{
					av_tmp.Delete(sqlCon, sqlTran);
				}
			}
			catch (WtException e)
			{
				sqlTran.Rollback();
				WtDbConnectionMgr.CloseConnection(sqlCon);
				throw e;
			}

			sqlTran.Commit();
			WtDbConnectionMgr.CloseConnection(sqlCon);

			return true;
		}


		// <summary>
		// UpdateRecord  Retrieves/Updates/Inserts Attachment record to/from database
		// </summary>
		// <returns>True if record updated</returns>
		public bool UpdateRecord()
		{
			// Inserts when no row matches the three key fields, otherwise updates. The commit
			// happens before the connection is closed.
			System.Data.SqlClient.SqlConnection sqlCon = WtDbConnectionMgr.GetSqlConnection();
			System.Data.SqlClient.SqlTransaction sqlTran = sqlCon.BeginTransaction();
			WtAttachment av_tmp = new WtAttachment();

			try
			{
				av_tmp.DatabaseName = this.DatabaseName;
				av_tmp.AttachId = this.AttachId;
				av_tmp.AddKeyField("attach_id");
				av_tmp.AttachType = this.AttachType;
				av_tmp.AddKeyField("attach_type");
				av_tmp.FileName = this.FileName;
				av_tmp.AddKeyField("file_name");

				if (!av_tmp.Retrieve())
				{
					// New rows are forced to status 1 and company 1, which are the values
					// LoadRecords and GetComboBoxItems filter on. Without this a new row would not
					// show up in those lists.
					this.RecordStatus = 1;
					this.CompanyId = 1;
					Insert(sqlCon, sqlTran);
				}
				else
				{
					// We need to make it a key field so it goes in the where clause
					// for the update

					// When the key field values are first set they are set as dirty, we
					// need to clear out the dirty flags for web
					if (WtDbConnectionMgr.IsWeb)
					{
						ClearDirty("attach_id");
						ClearDirty("attach_type");
						ClearDirty("file_name");
					}

					AddKeyField("attach_id");
					AddKeyField("attach_type");
					AddKeyField("file_name");

					// For web if we are not actually changing the file 
					// data so it doesn't get overwritten with empty 
					if (WtDbConnectionMgr.IsWeb)
					{
						// FileData must not be null here.
						if (FileData.Length == 0)
							FileData = av_tmp.FileData;
					}

					Update(sqlCon, sqlTran);
				}

				sqlTran.Commit();
				WtDbConnectionMgr.CloseConnection(sqlCon);

				return true;
			}
			catch (WtException e)
			{
				// A failing rollback is ignored so that the original exception is the one that
				// propagates.
				try
				{
					sqlTran.Rollback();
				}
				catch (System.Exception) { }

				WtDbConnectionMgr.CloseConnection(sqlCon);
				if (m_bProcessImportExport)
				{
					// For import/export the exception is rebuilt: from the error number alone when
					// there is no inner exception, otherwise from the message and the inner
					// exception.
					if (e.InnerException == null)
					{
						throw new WtException(e.GetErrorNumber());
					}
					else
					{
						throw new WtException(e.Message, e.InnerException);
					}
				}

				Console.WriteLine("WtAttachmentRules: " + e.Source);
				throw e;
			}
			catch (System.Exception e)
			{
				try
				{
					sqlTran.Rollback();
				}
				catch (System.Exception ) { }

				WtDbConnectionMgr.CloseConnection(sqlCon);

				if (m_bProcessImportExport)
				{
					// Only the message survives; the original exception type is replaced.
					throw new System.Exception(e.Message);
				}

				throw e;
			}
		}


		public byte[] LoadFromFile(string sFilePath, ref int nErrorCode)
		{
			nErrorCode = 0;
			Stream stmFile = File.Open(sFilePath, FileMode.Open, FileAccess.Read);
			if (stmFile == null)
			{
				nErrorCode = (int)WtTableErrors.errOpenFile;
				return null;
			}

			FileData = new byte[stmFile.Length];
			// A single Read may return fewer bytes than asked for. A short read reports errSize
			// and returns null, but FileData has already been replaced by the new buffer.
			int iActualRead = stmFile.Read(FileData, 0, FileData.Length);
			stmFile.Close();
			if (iActualRead != FileData.Length)
			{
				nErrorCode = (int)WtTableErrors.errSize;
				return null;
			}

			return FileData;
		}


		/// <summary>
		/// When FileData is empty the bytes are fetched from the database first. If they are still
		/// empty, the method returns false without creating a file. FileData must not be null.
		/// </summary>
		public bool SaveToFile(string sFileName, ref int nErrorCode)
		{
			if (FileData.Length == 0)
			{
				RetrieveFileData(ref nErrorCode);
				if (FileData.Length == 0)
					return false;
			}

			try
			{
				// FileMode.Create overwrites any existing file at this path.
				Stream stmFile = File.Open(sFileName, FileMode.Create, FileAccess.Write);
				if (stmFile == null)
				{
					nErrorCode = (int)WtTableErrors.errOpenFile;
					return false;
				}

				stmFile.Write(FileData, 0, FileData.Length);
				stmFile.Flush();
				stmFile.Close();
			}
			catch (System.Exception e)
			{
				throw e;
			}

			return true;
		}


		/// <summary>
		/// Returns distinct id/name pairs for active company 1 rows with attach_id above 0, ordered
		/// by file name. Database errors are not caught here. attach_id must come back as an int or
		/// the cast throws.
		/// </summary>
		public ArrayList GetComboBoxItems()
		{
			ArrayList arrComboBoxList = new ArrayList();

			WtSqlSelect sqlAttachments = new WtSqlSelect();

			sqlAttachments.AddFromTable("attachments");
			sqlAttachments.AddSelectColumn("attach_id");
			sqlAttachments.AddSelectColumn("file_name");
			sqlAttachments.Distinct = true;
			sqlAttachments.AddWhereCriteria("company_id", "=", "1");
			sqlAttachments.AddWhereCriteria("record_status", "=", 1);
			sqlAttachments.AddWhereCriteria("attach_id" + ">0");
			sqlAttachments.SetOrderBy("file_name");
			WtSqlResults sqlrFixedProject = WtDbConnectionMgr.ExecuteSql(sqlAttachments);

			for (int i = 0; i < sqlrFixedProject.GetRowCount(); i++)
			{
				WaspMembers.WtDualObject comboObj = new WaspMembers.WtDualObject();
				comboObj.Id = (int)sqlrFixedProject.GetValueAsObject("attach_id", i);
				comboObj.Name = sqlrFixedProject.GetValueAsString("file_name", i);
				arrComboBoxList.Add(comboObj);
			}

			return arrComboBoxList;
		}


		//  <summary>
		//  Creates a temp copy of file and opens it
		//  </summary>
		//  <param name="rulAttachment">the attachment rules record to pull the data from</param>
		//  <exception cref="System.Data.SqlClient.SqlException" />

		public void viewFileExternal(WtAttachmentRules rulAttachment)
		{
			//Preserve current directory path
			string sOldDir = Environment.CurrentDirectory;
			// The process-wide current directory is switched to TEMP and restored on every exit
			// path below.
			string sTempDir = Environment.GetEnvironmentVariable("TEMP");
			Environment.CurrentDirectory = sTempDir;
			// Only the file name part is kept, so attachments with the same name share one temp
			// path.
			string sTempFilePath = sTempDir + "\\" + Path.GetFileName(rulAttachment.FileName);
			// SaveToFile writes the in-memory bytes, or retrieves them from the database when FileData is empty
			{
				int nError = 0;
				if (!rulAttachment.SaveToFile(sTempFilePath, ref nError))//FileName Needs to include the path for possible conflicts
				{
					// Only negative error codes are shown to the user.
					if (nError < 0)
						WtRulesMessages.Show(nError);
					Environment.CurrentDirectory = sOldDir;
					return;
				}
			}
			try
			{

				//Start the program associated with the file

				Process p = new Process();

				ProcessStartInfo ps = new ProcessStartInfo();
				ps.FileName = sTempFilePath;
				ps.UseShellExecute = true;

				p.StartInfo = ps;

				// UseShellExecute opens the file with the program associated with its extension.
				// Start failures are silently ignored.
				p.Start();
			}
			catch
			{

			}

			Environment.CurrentDirectory = sOldDir;
		}


		//  <summary>
		//  Creates a temp copy of file and opens it
		//  </summary>
		//  <exception cref="System.Data.SqlClient.SqlException" />

		public void viewFileExternal()
		{
			//Preserve current directory path
			string sOldDir = Environment.CurrentDirectory;
			string sTempDir = Environment.GetEnvironmentVariable("TEMP");
			Environment.CurrentDirectory = sTempDir;
			string sTempFilePath = sTempDir + "\\" + Path.GetFileName(FileName);
			{
				int nError = 0;
				// This always writes the temp file: SaveToFile uses the in-memory bytes, or
				// fetches them when FileData is empty.
				if (!SaveToFile(sTempFilePath, ref nError))//FileName Needs to include the path for possible conflicts
				{
					if (nError < 0)
						WtRulesMessages.Show(nError);
					Environment.CurrentDirectory = sOldDir;
					return;
				}
			}
			try
			{
				//Start the program associated with the file

				Process p = new Process();

				ProcessStartInfo ps = new ProcessStartInfo();
				ps.FileName = sTempFilePath;
				ps.UseShellExecute = true;

				p.StartInfo = ps;

				p.Start();
			}
			catch
			{

			}

			Environment.CurrentDirectory = sOldDir;
		}

	}
}
