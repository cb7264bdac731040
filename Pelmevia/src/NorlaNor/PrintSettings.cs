/*
 * Stores a printer name, page orientation and four margins under a per-user registry key built
 * from RegKey. SaveToRegistry creates the key if needed and writes all six values.
 * LoadFromRegistry reads them back and reports false when nothing was saved.
 */
using System;
using Microsoft.Win32;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// The printer and page settings of the user, kept in the current user's registry under Software\RegKey\Print.
	/// </summary>
	public class PrintSettings
	{
		public string RegKey = "";
		public string PrinterName = "";
		public bool Landscape;
		public int MarginTop;
		public int MarginBottom;
		public int MarginLeft;
		public int MarginRight;

		private string KeyPath
		{
			get { return "Software\\" + RegKey + "\\Print"; }
		}

		/// <summary>
		/// Reads the saved settings; false when none were saved.
		/// </summary>
		public bool LoadFromRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath))
			{
				// Only PrinterName marks a saved set. Missing margins or orientation read as 0.
				if (key == null || key.GetValue("PrinterName") == null)
					return false;
				PrinterName = (string)key.GetValue("PrinterName");
				// Any stored value other than 1 reads as portrait.
				Landscape = Convert.ToInt32(key.GetValue("Landscape", 0)) == 1;
				MarginTop = Convert.ToInt32(key.GetValue("MarginTop", 0));
				MarginBottom = Convert.ToInt32(key.GetValue("MarginBottom", 0));
				MarginLeft = Convert.ToInt32(key.GetValue("MarginLeft", 0));
				MarginRight = Convert.ToInt32(key.GetValue("MarginRight", 0));
				return true;
			}
		}

		public void SaveToRegistry()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath))
			{
				// A null name is written as empty, so a later load still returns true.
				key.SetValue("PrinterName", PrinterName ?? "");
				key.SetValue("Landscape", Landscape ? 1 : 0);
				key.SetValue("MarginTop", MarginTop);
				key.SetValue("MarginBottom", MarginBottom);
				key.SetValue("MarginLeft", MarginLeft);
				key.SetValue("MarginRight", MarginRight);
			}
		}
	}
}
