using System;
using Microsoft.Win32;

namespace Pelmevia.Utility
{
	/// <summary>
	/// Reads and writes values of the product's registry key: HKEY_LOCAL_MACHINE for the
	/// Get/SetRegistryValue members, HKEY_CURRENT_USER for the CurrentUser members. A key name
	/// that begins with "Software\" is a full path; any other name (e.g. "Options", "QuickBooks",
	/// "") is taken under BaseProductKey, so ("Options", x) and
	/// (BaseProductKey + "Options\", x) are the same value and the one the service also opens
	/// directly with Registry.LocalMachine.OpenSubKey(BaseProductKey + "Options"). A value that
	/// is missing or cannot be read gives the default. Under Mono the registry lives in files
	/// (HKLM under /etc/mono/registry, HKCU under ~/.mono/registry). The class is not static so
	/// that PelmeviaRegistry, its other name, shares the same state.
	/// </summary>
	public class WaspRegistry
	{
		static string m_sBaseProductKey = string.Empty;
		static string m_sBaseKey = "Software\\Wasp Technologies\\";

		protected WaspRegistry()
		{
		}

		/// <summary>The product's key, ending with a backslash, e.g. "Software\Wasp Technologies\WaspTime5\".</summary>
		public static string BaseProductKey
		{
			get { return m_sBaseProductKey; }
			set { m_sBaseProductKey = value ?? string.Empty; }
		}

		/// <summary>The company's key, e.g. "Software\Wasp Technologies\".</summary>
		public static string BaseKey
		{
			get { return m_sBaseKey; }
			set { m_sBaseKey = value ?? string.Empty; }
		}

		public static int GetRegistryValueAsInt(string subKey, string name, int defaultValue)
		{
			return ToInt(ReadValue(Registry.LocalMachine, FullKeyName(subKey), name), defaultValue);
		}

		public static string GetRegistryValueAsString(string subKey, string name, string defaultValue)
		{
			return ToText(ReadValue(Registry.LocalMachine, FullKeyName(subKey), name), defaultValue);
		}

		/// <summary>A value of the key basePath + subKey, both forming a full path.</summary>
		public static string GetRegistryValueAsString(string basePath, string subKey, string name, string defaultValue)
		{
			return ToText(ReadValue(Registry.LocalMachine, JoinKeyNames(basePath, subKey), name), defaultValue);
		}

		public static void SetRegistryValue(string subKey, string name, string value)
		{
			WriteValue(Registry.LocalMachine, FullKeyName(subKey), name, value ?? string.Empty, RegistryValueKind.String);
		}

		/// <summary>Stored as a DWORD.</summary>
		public static void SetRegistryValue(string subKey, string name, int value)
		{
			WriteValue(Registry.LocalMachine, FullKeyName(subKey), name, value, RegistryValueKind.DWord);
		}

		/// <summary>Stored as the text "True"/"False" (read back with Boolean.Parse).</summary>
		public static void SetRegistryValue(string subKey, string name, bool value)
		{
			WriteValue(Registry.LocalMachine, FullKeyName(subKey), name, value.ToString(), RegistryValueKind.String);
		}

		public static int GetCurrentUserRegistryValueAsInt(string subKey, string name, int defaultValue)
		{
			return ToInt(ReadValue(Registry.CurrentUser, FullKeyName(subKey), name), defaultValue);
		}

		public static string GetCurrentUserRegistryValueAsString(string subKey, string name, string defaultValue)
		{
			return ToText(ReadValue(Registry.CurrentUser, FullKeyName(subKey), name), defaultValue);
		}

		/// <summary>Stored as a DWORD.</summary>
		public static void SetCurrentUserRegistryValue(string subKey, string name, int value)
		{
			WriteValue(Registry.CurrentUser, FullKeyName(subKey), name, value, RegistryValueKind.DWord);
		}

		/// <summary>Stored as a string.</summary>
		public static void SetCurrentUserRegistryValue(string subKey, string name, string value)
		{
			WriteValue(Registry.CurrentUser, FullKeyName(subKey), name, value ?? string.Empty, RegistryValueKind.String);
		}

		static string FullKeyName(string subKey)
		{
			string sKey = subKey ?? string.Empty;
			if (sKey.StartsWith("Software\\", StringComparison.OrdinalIgnoreCase))
			{
				return TrimKeyName(sKey);
			}
			return JoinKeyNames(m_sBaseProductKey, sKey);
		}

		static string JoinKeyNames(string first, string second)
		{
			string sFirst = TrimKeyName(first);
			string sSecond = TrimKeyName(second);
			if (sFirst.Length == 0)
			{
				return sSecond;
			}
			if (sSecond.Length == 0)
			{
				return sFirst;
			}
			return sFirst + "\\" + sSecond;
		}

		static string TrimKeyName(string key)
		{
			return (key ?? string.Empty).Trim('\\');
		}

		static object ReadValue(RegistryKey hive, string keyName, string name)
		{
			try
			{
				using (RegistryKey key = hive.OpenSubKey(keyName, false))
				{
					if (key == null)
					{
						return null;
					}
					return key.GetValue(name);
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.Error, "Unable to read registry value " + hive.Name + "\\" + keyName + "\\" + name + ": " + ex.Message);
				return null;
			}
		}

		static void WriteValue(RegistryKey hive, string keyName, string name, object value, RegistryValueKind kind)
		{
			try
			{
				using (RegistryKey key = hive.CreateSubKey(keyName))
				{
					key.SetValue(name, value, kind);
					key.Flush();
				}
			}
			catch (Exception ex)
			{
				WaspLogger.Log(WtLogLevel.Error, "Unable to write registry value " + hive.Name + "\\" + keyName + "\\" + name + ": " + ex.Message);
			}
		}

		static int ToInt(object value, int defaultValue)
		{
			if (value == null)
			{
				return defaultValue;
			}
			try
			{
				return Convert.ToInt32(value);
			}
			catch (Exception)
			{
				return defaultValue;
			}
		}

		static string ToText(object value, string defaultValue)
		{
			if (value == null)
			{
				return defaultValue;
			}
			return value.ToString();
		}
	}

	/// <summary>The registry helper's other name; every member is WaspRegistry's.</summary>
	public class PelmeviaRegistry : WaspRegistry
	{
		protected PelmeviaRegistry()
		{
		}
	}
}
