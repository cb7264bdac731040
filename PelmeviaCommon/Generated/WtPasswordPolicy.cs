/*
 * Typed access to one password_policy row, whose identity column policy_id the database fills in.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "password_policy".</summary>
	public class WtPasswordPolicy : WtTable<WtPasswordPolicy>
	{
		public WtPasswordPolicy()
			: base("password_policy", "policy_id")
		{
		}

		/// <summary>
		/// Insert and Update skip policy_id even when it is set; the new value comes back in the
		/// Insert result's Identity column.
		/// </summary>
		public int PolicyId { get { return GetInt("policy_id"); } set { SetValue("policy_id", value); } }
		/// <summary>
		/// Each count column reads as 0 when NULL.
		/// </summary>
		public int LowerCaseNumber { get { return GetInt("lower_case_number"); } set { SetValue("lower_case_number", value); } }
		public int NumbersNumber { get { return GetInt("numbers_number"); } set { SetValue("numbers_number", value); } }
		public int PasswordLength { get { return GetInt("password_length"); } set { SetValue("password_length", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
		public int SymbolsNumber { get { return GetInt("symbols_number"); } set { SetValue("symbols_number", value); } }
		public int UpperCaseNumber { get { return GetInt("upper_case_number"); } set { SetValue("upper_case_number", value); } }
		/// <summary>
		/// NULL reads as an empty string.
		/// </summary>
		public string ValidSymbols { get { return GetString("valid_symbols"); } set { SetValue("valid_symbols", value); } }
	}
}
