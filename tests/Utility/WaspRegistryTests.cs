/*
 * Checks WaspRegistry with BaseProductKey redirected to a fresh key under Software. Values must
 * read back the same whether given relative to the product key or as the full path,
 * PelmeviaRegistry must read them too, and missing or unparsable values must give the caller's
 * default. The constructor saves and replaces the static BaseProductKey, and Dispose restores it
 * and deletes the test tree from both HKLM and HKCU. The collection attribute stops test classes
 * sharing that static from running in parallel.
 */
using System;
using Microsoft.Win32;
using Pelmevia.Utility;
using Xunit;

namespace Pelmevia.Tests.Utility
{
	/// <summary>Settings written through either key form are the values the service reads directly from HKLM\BaseProductKey\Options.</summary>
	[Collection("Pelmevia static settings")]
	public class WaspRegistryTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so the GUID gives each test its own key and
		/// leftovers from one run cannot feed another.
		/// </summary>
		readonly string m_sCompanyKey = "Software\\PelmeviaTests" + Guid.NewGuid().ToString("N");
		readonly string m_sProductKey;
		readonly string m_sOldBaseProductKey;

		public WaspRegistryTests()
		{
			// The trailing backslash lets BaseProductKey + "Options" form a valid path, as the
			// direct read at the end of the first test needs.
			m_sProductKey = m_sCompanyKey + "\\WaspTime5\\";
			m_sOldBaseProductKey = WaspRegistry.BaseProductKey;
			WaspRegistry.BaseProductKey = m_sProductKey;
		}

		public void Dispose()
		{
			WaspRegistry.BaseProductKey = m_sOldBaseProductKey;
			// Errors are swallowed so that a failure in one hive cannot stop cleanup of the other
			// or fail the test.
			try { Registry.LocalMachine.DeleteSubKeyTree(m_sCompanyKey, false); } catch (Exception) { }
			try { Registry.CurrentUser.DeleteSubKeyTree(m_sCompanyKey, false); } catch (Exception) { }
		}

		[Fact]
		public void ValuesRoundTripBetweenRelativeAndFullKeyNames()
		{
			string sFull = m_sProductKey + "Options\\";

			WaspRegistry.SetRegistryValue(sFull, "Service Port", 10002);
			Assert.Equal(10002, WaspRegistry.GetRegistryValueAsInt("Options", "Service Port", 0));
			Assert.Equal("10002", PelmeviaRegistry.GetRegistryValueAsString("Options", "Service Port", ""));

			WaspRegistry.SetRegistryValue("Options", "License7", "ABC");
			Assert.Equal("ABC", WaspRegistry.GetRegistryValueAsString(sFull, "License7", ""));

			WaspRegistry.SetRegistryValue(sFull, "StartOnReboot", true);
			Assert.True(Boolean.Parse(WaspRegistry.GetRegistryValueAsString("Options", "StartOnReboot", "False")));

			// An empty key name writes to the product key itself. The five-argument read rebuilds
			// that path from the company key and the "WaspTime5" subkey.
			WaspRegistry.SetRegistryValue("", "Path", "/opt/pelmevia");
			Assert.Equal("/opt/pelmevia", WaspRegistry.GetRegistryValueAsString(m_sCompanyKey + "\\", "WaspTime5", "Path", ""));

			// the service reads the same key itself, an int stored as DWORD
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(WaspRegistry.BaseProductKey + "Options"))
			{
				// The cast to int succeeds only because the value is stored as a DWORD; a string
				// value would throw InvalidCastException.
				Assert.Equal(10002, (int)key.GetValue("Service Port", 0));
			}
		}

		[Fact]
		public void MissingValuesGiveTheDefault()
		{
			Assert.Equal(90, WaspRegistry.GetRegistryValueAsInt("Options", "MaxDaysLookBack", 90));
			Assert.Equal("x", WaspRegistry.GetRegistryValueAsString("NoSuchKey", "Database", "x"));
			WaspRegistry.SetRegistryValue("Options", "LogSize", "not a number");
			// A stored value that does not parse as a number yields the default, 1, not an
			// exception.
			Assert.Equal(1, WaspRegistry.GetRegistryValueAsInt("Options", "LogSize", 1));
		}

		[Fact]
		public void CurrentUserValuesAreKeptApartFromTheMachine()
		{
			WaspRegistry.SetCurrentUserRegistryValue("Options", "Time Server Port", 10002);
			Assert.Equal(10002, WaspRegistry.GetCurrentUserRegistryValueAsInt(m_sProductKey + "Options", "Time Server Port", 0));
			Assert.Equal("10002", WaspRegistry.GetCurrentUserRegistryValueAsString("Options", "Time Server Port", ""));
			// The HKLM read of the same name returns the default 0, showing that the user value
			// did not reach the machine hive.
			Assert.Equal(0, WaspRegistry.GetRegistryValueAsInt("Options", "Time Server Port", 0));
		}
	}
}
