/*
 * Checks the numeric result codes of WaspPassword.Verify against one fixed policy. Every case
 * after the first breaks one rule, and code 0 means the password passes.
 */
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Utility
{
	/// <summary>The codes the desktop program turns into messages when a new password is set.</summary>
	public class WaspPasswordTests
	{
		static WaspPasswordPolicy Policy()
		{
			WaspPasswordPolicy p = new WaspPasswordPolicy(1);
			p.nPasswordLength = 8;
			p.nNumberOfNumbers = 1;
			p.nNumberOfSymbols = 1;
			p.nNumberOfUpperCase = 1;
			p.nNumberOfLowerCase = 1;
			// The allowed symbols are listed separated by commas, so '$' counts as no symbol and
			// the case with it gets code 3.
			p.strValidSymbols = "!,@,#";
			return p;
		}

		[Theory]
		[InlineData("Abcdef1!", 0)]
		[InlineData("Ab1!", 1)]
		[InlineData("Abcdefg!", 2)]
		[InlineData("Abcdefg1", 3)]
		[InlineData("Abcdef1$", 3)]
		[InlineData("abcdef1!", 4)]
		[InlineData("ABCDEF1!", 5)]
		[InlineData("xJSmith1!", 6)]
		public void PasswordIsCheckedRuleByRule(string password, int expected)
		{
			Assert.Equal(expected, WaspPassword.Verify(Policy(), "jsmith", password));
		}

		[Fact]
		public void NoPolicyIsAnError()
		{
			// Without a policy, Verify returns 7 rather than throwing.
			Assert.Equal(7, WaspPassword.Verify(null, "jsmith", "Abcdef1!"));
		}
	}
}
