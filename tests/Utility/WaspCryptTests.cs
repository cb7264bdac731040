/*
 * Checks that text encrypted by WaspCrypt decrypts back through both WaspCrypt and PelmeviaCrypt,
 * and that both give identical ciphertext. It also checks that empty, null or non-encrypted input
 * gives an empty string.
 */
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Utility
{
	/// <summary>Passwords stored encrypted by one part are read back by the other.</summary>
	public class WaspCryptTests
	{
		[Theory]
		[InlineData("secret")]
		[InlineData("P@ss word-1234 äöü €")]
		public void EncryptedTextDecryptsToTheSameTextUnderEitherName(string plain)
		{
			string cipher = WaspCrypt.Encrypt(plain);
			Assert.NotEqual(plain, cipher);
			Assert.Equal(plain, WaspCrypt.Decrypt(cipher));
			Assert.Equal(plain, PelmeviaCrypt.Decrypt(cipher));
			// Equal output here means encryption returns the same ciphertext for the same text.
			Assert.Equal(cipher, PelmeviaCrypt.Encrypt(plain));
		}

		[Fact]
		public void EmptyAndForeignTextDecryptToEmpty()
		{
			Assert.Equal("", WaspCrypt.Encrypt(""));
			Assert.Equal("", WaspCrypt.Decrypt(""));
			Assert.Equal("", WaspCrypt.Decrypt(null));
			// Input that is not ciphertext gives an empty string instead of an exception.
			Assert.Equal("", WaspCrypt.Decrypt("not encrypted"));
		}
	}
}
