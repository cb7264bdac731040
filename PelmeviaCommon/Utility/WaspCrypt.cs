using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Pelmevia.Utility
{
	/// <summary>
	/// Reversible string cipher for the passwords the program stores (employee and clock
	/// passwords in the database, the database and SMTP passwords in the registry). The text is
	/// encrypted with AES under a key fixed in this class and written as Base64, so the desktop
	/// program and the service decrypt each other's values. Equal text gives equal cipher text.
	/// Null or "" gives ""; text that is not a cipher text of this class decrypts to "".
	/// The class is not static so that PelmeviaCrypt, its other name, shares it.
	/// </summary>
	public class WaspCrypt
	{
		static readonly byte[] m_Key;
		static readonly byte[] m_IV;

		static WaspCrypt()
		{
			using (SHA256 sha = SHA256.Create())
			{
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes("Pelmevia.Utility.WaspCrypt key"));
				m_Key = new byte[16];
				m_IV = new byte[16];
				Array.Copy(hash, 0, m_Key, 0, 16);
				Array.Copy(hash, 16, m_IV, 0, 16);
			}
		}

		protected WaspCrypt()
		{
		}

		public static string Encrypt(string plain)
		{
			if (string.IsNullOrEmpty(plain))
			{
				return string.Empty;
			}

			using (Aes aes = CreateAes())
			using (ICryptoTransform enc = aes.CreateEncryptor())
			{
				byte[] data = Encoding.UTF8.GetBytes(plain);
				return Convert.ToBase64String(enc.TransformFinalBlock(data, 0, data.Length));
			}
		}

		public static string Decrypt(string cipher)
		{
			if (string.IsNullOrEmpty(cipher))
			{
				return string.Empty;
			}

			try
			{
				byte[] data = Convert.FromBase64String(cipher);
				using (Aes aes = CreateAes())
				using (ICryptoTransform dec = aes.CreateDecryptor())
				{
					return Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length));
				}
			}
			catch (Exception ex)
			{
				if (ex is FormatException || ex is CryptographicException || ex is ArgumentException)
				{
					WaspLogger.Log(WtLogLevel.Error, "WaspCrypt.Decrypt: the value is not an encrypted text.");
					return string.Empty;
				}
				throw;
			}
		}

		static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			aes.Mode = CipherMode.CBC;
			aes.Padding = PaddingMode.PKCS7;
			aes.Key = m_Key;
			aes.IV = m_IV;
			return aes;
		}
	}

	/// <summary>The cipher's other name; every member is WaspCrypt's.</summary>
	public class PelmeviaCrypt : WaspCrypt
	{
		protected PelmeviaCrypt()
		{
		}
	}
}
