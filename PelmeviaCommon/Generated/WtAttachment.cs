/*
 * Maps one row of attachments to typed properties read and written by column name; it has no name
 * constants.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "attachments".</summary>
	public class WtAttachment : WtTable<WtAttachment>
	{
		/// <summary>
		/// Passes null as the second argument even though the row has an attach_id column.
		/// </summary>
		public WtAttachment()
			: base("attachments", null)
		{
		}

		public int AttachId { get { return GetInt("attach_id"); } set { SetValue("attach_id", value); } }
		public string AttachType { get { return GetString("attach_type"); } set { SetValue("attach_type", value); } }
		public string FileName { get { return GetString("file_name"); } set { SetValue("file_name", value); } }
		public int CompanyId { get { return GetInt("company_id"); } set { SetValue("company_id", value); } }
		/// <summary>
		/// As a WHERE value, WtSqlCriteria treats byte[] as one scalar parameter instead of
		/// expanding it into a list.
		/// </summary>
		public byte[] FileData { get { return GetBytes("file_data"); } set { SetValue("file_data", value); } }
		public int FileDataType { get { return GetInt("file_data_type"); } set { SetValue("file_data_type", value); } }
		public bool IsDefault { get { return GetBool("is_default"); } set { SetValue("is_default", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
