/*
 * Checks that WtBcKey refuses both an empty key and a well-formed one. Both ValidateKey overloads
 * and bckey_IsKeyActivated return false, GetKeyNumber never yields the activation number, and its
 * string-and-flag form returns -1.
 */
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Utility
{
	/// <summary>The licence check has no key algorithm, so every key is refused.</summary>
	public class WtBcKeyTests
	{
		[Theory]
		[InlineData("")]
		[InlineData("0826-1234-5678-9012-3456")]
		public void EveryKeyIsRejected(string key)
		{
			Assert.False(WtBcKey.ValidateKey((int)WtKeyActType.WTS7ACT));
			Assert.False(WtBcKey.ValidateKey(false, (int)WtKeyActType.WTS7ACT, key));
			Assert.False(WtBcKey.bckey_IsKeyActivated((int)WtKeyActType.WTS7ACT, System.Text.Encoding.ASCII.GetBytes(key)));
			Assert.NotEqual((int)WtBcKeyNumbers.WTS7ACTIVATION, WtBcKey.GetKeyNumber((int)WtKeyActType.WTS7ACT, key));
			Assert.Equal(-1, WtBcKey.GetKeyNumber(key, true));
		}
	}
}
