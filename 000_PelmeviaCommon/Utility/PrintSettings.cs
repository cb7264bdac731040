using System;
using Microsoft.Win32;

namespace Pelmevia.Utility
{
	/// <summary>
	/// The page set-up the user chose, kept in HKEY_CURRENT_USER under
	/// WaspRegistry.BaseKey + RegKey + "\PrintSettings" (e.g. Software\Wasp Technologies\CyvaVik5\PrintSettings).
	/// Margins are in hundredths of an inch, as PageSettings.Margins gives them.
	/// </summary>
	public class PrintSettings
	{
		string m_sRegKey = string.Empty;
		string m_sPrinterName = string.Empty;
		bool m_bLandscape = false;
		int m_nMarginTop = 100;
		int m_nMarginBottom = 100;
		int m_nMarginLeft = 100;
		int m_nMarginRight = 100;

		/// <summary>The product's key name under the company key, e.g. "CyvaVik5".</summary>
		public string RegKey
		{
			get { return m_sRegKey; }
			set { m_sRegKey = value ?? string.Empty; }
		}

		public string PrinterName
		{
			get { return m_sPrinterName; }
			set { m_sPrinterName = value ?? string.Empty; }
		}

		public bool Landscape
		{
			get { return m_bLandscape; }
			set { m_bLandscape = value; }
		}

		public int MarginTop
		{
			get { return m_nMarginTop; }
			set { m_nMarginTop = value; }
		}

		public int MarginBottom
		{
			get { return m_nMarginBottom; }
			set { m_nMarginBottom = value; }
		}

		public int MarginLeft
		{
			get { return m_nMarginLeft; }
			set { m_nMarginLeft = value; }
		}

		public int MarginRight
		{
			get { return m_nMarginRight; }
			set { m_nMarginRight = value; }
		}

		/// <summary>Reads the saved settings; false (and nothing changed) when none were saved.</summary>
		public bool LoadFromRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName(), false))
			{
				if (key == null || key.GetValue("PrinterName") == null)
				{
					return false;
				}

				m_sPrinterName = key.GetValue("PrinterName").ToString();
				m_bLandscape = Convert.ToInt32(key.GetValue("Landscape", 0)) != 0;
				m_nMarginTop = Convert.ToInt32(key.GetValue("MarginTop", m_nMarginTop));
				m_nMarginBottom = Convert.ToInt32(key.GetValue("MarginBottom", m_nMarginBottom));
				m_nMarginLeft = Convert.ToInt32(key.GetValue("MarginLeft", m_nMarginLeft));
				m_nMarginRight = Convert.ToInt32(key.GetValue("MarginRight", m_nMarginRight));
				return true;
			}
		}

		public void SaveToRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName()))
			{
				key.SetValue("PrinterName", m_sPrinterName, RegistryValueKind.String);
				key.SetValue("Landscape", m_bLandscape ? 1 : 0, RegistryValueKind.DWord);
				key.SetValue("MarginTop", m_nMarginTop, RegistryValueKind.DWord);
				key.SetValue("MarginBottom", m_nMarginBottom, RegistryValueKind.DWord);
				key.SetValue("MarginLeft", m_nMarginLeft, RegistryValueKind.DWord);
				key.SetValue("MarginRight", m_nMarginRight, RegistryValueKind.DWord);
				key.Flush();
			}
		}

		string KeyName()
		{
			return WaspRegistry.BaseKey.TrimEnd('\\') + "\\" + m_sRegKey.Trim('\\') + "\\PrintSettings";
		}
	}
}
