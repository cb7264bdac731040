/*
 * Typed access to one rate_history row, whose rate_id identity column has no property; after
 * Insert its value is in the result's Identity column.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "rate_history".</summary>
	public class WtRateHistory : WtTable<WtRateHistory>
	{
		public WtRateHistory()
			: base("rate_history", "rate_id")
		{
		}

		/// <summary>
		/// NULL reads as 1753-01-01.
		/// </summary>
		public DateTime DateUpdated { get { return GetDateTime("date_updated"); } set { SetValue("date_updated", value); } }
		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		/// <summary>
		/// Read through Convert.ToDecimal, so NULL gives 0.
		/// </summary>
		public decimal Rate { get { return GetDecimal("rate"); } set { SetValue("rate", value); } }
		public DateTime RateEffectiveDate { get { return GetDateTime("rate_effective_date"); } set { SetValue("rate_effective_date", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
