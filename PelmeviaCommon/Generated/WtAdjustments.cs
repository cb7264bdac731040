/*
 * Maps one row of the Adjustments table to typed properties read and written by column name.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "Adjustments".</summary>
	public class WtAdjustments : WtTable<WtAdjustments>
	{
		public const string FIELD_ADJ_DATE = "adj_date";
		public const string FIELD_EMP_KEY = "emp_key";

		/// <summary>
		/// Passes null as the second argument, where other rows name their id column.
		/// </summary>
		public WtAdjustments()
			: base("Adjustments", null)
		{
		}

		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public DateTime AdjDate { get { return GetDateTime("adj_date"); } set { SetValue("adj_date", value); } }
		public DateTime AdjustTime { get { return GetDateTime("adjust_time"); } set { SetValue("adjust_time", value); } }
		public int AdjustmentType { get { return GetInt("adjustment_type"); } set { SetValue("adjustment_type", value); } }
	}
}
