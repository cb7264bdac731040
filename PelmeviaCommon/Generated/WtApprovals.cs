/*
 * Maps one row of approvals to typed properties read and written by column name through the
 * WtTable base, with approval_id given to the base as the column behind ApprovalId. Constants
 * exist only for approval_id, approval_start, emp_key and record_status.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "approvals".</summary>
	public class WtApprovals : WtTable<WtApprovals>
	{
		public const string FIELD_APPROVAL_ID = "approval_id";
		public const string FIELD_APPROVAL_START = "approval_start";
		public const string FIELD_EMP_KEY = "emp_key";
		public const string FIELD_RECORD_STATUS = "record_status";

		public WtApprovals()
			: base("approvals", "approval_id")
		{
		}

		public int ApprovalId { get { return GetInt("approval_id"); } set { SetValue("approval_id", value); } }
		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public DateTime ApprovalStart { get { return GetDateTime("approval_start"); } set { SetValue("approval_start", value); } }
		public DateTime ApprovalEnd { get { return GetDateTime("approval_end"); } set { SetValue("approval_end", value); } }
		public DateTime DataApprovedByEmployee { get { return GetDateTime("data_approved_by_employee"); } set { SetValue("data_approved_by_employee", value); } }
		public DateTime DateApprovedByManager { get { return GetDateTime("date_approved_by_manager"); } set { SetValue("date_approved_by_manager", value); } }
		public int ApprovedManagerId { get { return GetInt("approved_manager_id"); } set { SetValue("approved_manager_id", value); } }
		/// <summary>
		/// This is the only property here that goes through GetTF and SetTF instead of a getter and
		/// SetValue, so the value stored in approval_complete depends on that pair rather than on
		/// GetBool.
		/// </summary>
		public bool ApprovalComplete { get { return GetTF("approval_complete"); } set { SetTF("approval_complete", value); } }
		/// <summary>
		/// Minutes are held as an int, not as a DateTime like the date columns around it.
		/// </summary>
		public int MinutesApproved { get { return GetInt("minutes_approved"); } set { SetValue("minutes_approved", value); } }
		public DateTime RejectedDate { get { return GetDateTime("rejected_date"); } set { SetValue("rejected_date", value); } }
		public string RejectedReason { get { return GetString("rejected_reason"); } set { SetValue("rejected_reason", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
