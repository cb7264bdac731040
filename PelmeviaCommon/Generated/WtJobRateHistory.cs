/*
 * Maps one job_rate_history row onto typed properties; with no identity column, Insert writes
 * every column that holds a value.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "job_rate_history".</summary>
	public class WtJobRateHistory : WtTable<WtJobRateHistory>
	{
		public WtJobRateHistory()
			: base("job_rate_history", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		/// <summary>
		/// An unset or NULL date reads as 1753-01-01, and a date earlier than that is written back
		/// as NULL.
		/// </summary>
		public DateTime RateEffectiveDate { get { return GetDateTime("rate_effective_date"); } set { SetValue("rate_effective_date", value); } }
		public DateTime DateUpdated { get { return GetDateTime("date_updated"); } set { SetValue("date_updated", value); } }
		public decimal Rate { get { return GetDecimal("rate"); } set { SetValue("rate", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
