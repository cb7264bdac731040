namespace Pelmevia.Utility
{
	/// <summary>
	/// The product's licence key check. The key algorithm is not part of this code, so no key
	/// can be verified: every key is rejected. ValidateKey and bckey_IsKeyActivated give false,
	/// GetKeyNumber and GetNumLicensesCode give -1 (no product, no seats), the feature flags
	/// give false. No key is made here and nothing passes this check; without a licence the
	/// service does not start and the desktop program offers only its trial.
	/// </summary>
	public static class WtBcKey
	{
		/// <summary>Number given for a key that is not valid.</summary>
		const int INVALID = -1;

		/// <summary>Whether the installed key of this type is valid: never.</summary>
		public static bool ValidateKey(int keyType)
		{
			return false;
		}

		/// <summary>Whether the key is a valid key of this type: never.</summary>
		public static bool ValidateKey(bool showMessage, int keyType, string key)
		{
			return false;
		}

		/// <summary>Whether the key of this type is activated: never.</summary>
		public static bool bckey_IsKeyActivated(int keyType, byte[] asciiKey)
		{
			return false;
		}

		/// <summary>The product number (WtBcKeyNumbers) of the key: -1, no product.</summary>
		public static int GetKeyNumber(int keyType, string key)
		{
			return INVALID;
		}

		/// <summary>The product number (WtBcKeyNumbers) of the key: -1, no product.</summary>
		public static int GetKeyNumber(string key, bool anyType)
		{
			return INVALID;
		}

		/// <summary>The seat code (WtNewWtsBcKeyOwnerTransNumbers) of the key: -1, none.</summary>
		public static int GetNumLicensesCode(int keyType, string key)
		{
			return INVALID;
		}

		public static bool GetInternet(string key)
		{
			return false;
		}

		public static bool GetAdvancedTrackingFlag(string key)
		{
			return false;
		}

		public static bool GetNonWin(string key)
		{
			return false;
		}

		public static bool GetCOMM(string key)
		{
			return false;
		}

		public static bool Wt1776Mode
		{
			get { return false; }
		}
	}
}
