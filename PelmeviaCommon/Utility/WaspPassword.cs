using System;

namespace Pelmevia.Utility
{
	/// <summary>
	/// A password policy: the smallest length and the smallest numbers of digits, symbols,
	/// lower-case and upper-case letters a password must hold, and the symbols that count
	/// (strValidSymbols, separated by commas). Passed between the service and the desktop
	/// program. nPolicyID -99 means "not loaded yet"; below 1, "not stored yet".
	/// </summary>
	[Serializable]
	public class WaspPasswordPolicy
	{
		public int nPolicyID;
		public int nPasswordLength;
		public int nNumberOfNumbers;
		public int nNumberOfSymbols;
		public int nNumberOfLowerCase;
		public int nNumberOfUpperCase;
		public string strValidSymbols = string.Empty;

		public WaspPasswordPolicy(int policyId)
		{
			nPolicyID = policyId;
		}
	}

	/// <summary>Checks a password against a password policy.</summary>
	public static class WaspPassword
	{
		const int PASSWORD_OK = 0;
		const int PASSWORD_LENGTH = 1;
		const int PASSWORD_NUMBERS = 2;
		const int PASSWORD_SYMBOLS = 3;
		const int PASSWORD_UPPER_CASE = 4;
		const int PASSWORD_LOWER_CASE = 5;
		const int PASSWORD_CONTAINS_USER = 6;
		const int PASSWORD_ERROR = 7;

		/// <summary>
		/// 0 when the password keeps the policy; otherwise the first rule it breaks: 1 too short,
		/// 2 too few digits, 3 too few symbols, 4 too few upper-case letters, 5 too few lower-case
		/// letters, 6 it contains the user name (any case); 7 when it cannot be checked (no policy
		/// or no password). With no symbols listed, every character that is not a letter or a
		/// digit counts as a symbol.
		/// </summary>
		public static int Verify(WaspPasswordPolicy policy, string user, string password)
		{
			try
			{
				if (policy == null || password == null)
				{
					return PASSWORD_ERROR;
				}

				string[] symbols = (policy.strValidSymbols ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
				string sSymbols = string.Empty;
				foreach (string s in symbols)
				{
					sSymbols += s.Trim();
				}

				int nDigits = 0;
				int nSymbols = 0;
				int nUpper = 0;
				int nLower = 0;
				foreach (char c in password)
				{
					if (char.IsDigit(c))
					{
						nDigits++;
					}
					else if (char.IsUpper(c))
					{
						nUpper++;
					}
					else if (char.IsLower(c))
					{
						nLower++;
					}

					if (sSymbols.Length > 0 ? sSymbols.IndexOf(c) >= 0 : !char.IsLetterOrDigit(c))
					{
						nSymbols++;
					}
				}

				if (password.Length < policy.nPasswordLength)
				{
					return PASSWORD_LENGTH;
				}
				if (nDigits < policy.nNumberOfNumbers)
				{
					return PASSWORD_NUMBERS;
				}
				if (nSymbols < policy.nNumberOfSymbols)
				{
					return PASSWORD_SYMBOLS;
				}
				if (nUpper < policy.nNumberOfUpperCase)
				{
					return PASSWORD_UPPER_CASE;
				}
				if (nLower < policy.nNumberOfLowerCase)
				{
					return PASSWORD_LOWER_CASE;
				}
				if (!string.IsNullOrEmpty(user) && user.Trim().Length > 0
					&& password.IndexOf(user.Trim(), StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return PASSWORD_CONTAINS_USER;
				}
				return PASSWORD_OK;
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.Error, "WaspPassword.Verify: " + ex.Message);
				return PASSWORD_ERROR;
			}
		}
	}
}
