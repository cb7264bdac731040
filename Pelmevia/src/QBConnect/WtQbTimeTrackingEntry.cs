using System;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// One time entry for QuickBooks: time an employee (EntityRefListID) worked on a day, under a
	/// wage payroll item. The customer, service item and class references are optional ("" for none).
	/// </summary>
	public class WtQbTimeTrackingEntry
	{
		private DateTime m_dtTxnDate;
		private TimeSpan m_tsDuration;
		private bool m_bIsBillable;
		private string m_sNotes = "";
		private double m_dRate;
		private string m_sEntityRefListID = "";
		private string m_sPayrollWageItemListID = "";
		private string m_sClassRefListID = "";
		private string m_sCustomerRefListID = "";
		private string m_sItemServiceRefListID = "";

		public DateTime TxnDate
		{
			get { return m_dtTxnDate; }
			set { m_dtTxnDate = value; }
		}

		public TimeSpan Duration
		{
			get { return m_tsDuration; }
			set { m_tsDuration = value; }
		}

		public bool IsBillable
		{
			get { return m_bIsBillable; }
			set { m_bIsBillable = value; }
		}

		public string Notes
		{
			get { return m_sNotes; }
			set { m_sNotes = value; }
		}

		/// <summary>
		/// Billing rate. QuickBooks takes no rate with a time entry (it bills at the service item's
		/// rate), so it is not sent.
		/// </summary>
		public double Rate
		{
			get { return m_dRate; }
			set { m_dRate = value; }
		}

		public string EntityRefListID
		{
			get { return m_sEntityRefListID; }
			set { m_sEntityRefListID = value; }
		}

		public string PayrollWageItemListID
		{
			get { return m_sPayrollWageItemListID; }
			set { m_sPayrollWageItemListID = value; }
		}

		public string ClassRefListID
		{
			get { return m_sClassRefListID; }
			set { m_sClassRefListID = value; }
		}

		public string CustomerRefListID
		{
			get { return m_sCustomerRefListID; }
			set { m_sCustomerRefListID = value; }
		}

		public string ItemServiceRefListID
		{
			get { return m_sItemServiceRefListID; }
			set { m_sItemServiceRefListID = value; }
		}
	}
}
