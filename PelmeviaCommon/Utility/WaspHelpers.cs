using System;
using System.IO;

namespace Pelmevia.Utility
{
	public static class WaspHelpers
	{
		/// <summary>
		/// The product's folder in the machine-wide application data folder, ending with a
		/// separator: CommonApplicationData + the product key without its "Software\" part, e.g.
		/// C:\ProgramData\Wasp Technologies\WaspTime5\ (under Mono /usr/share/Wasp Technologies/WaspTime5/).
		/// </summary>
		public static string GetCommonAppDataPath()
		{
			string sPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			string sProduct = WaspRegistry.BaseProductKey.Trim('\\');
			if (sProduct.StartsWith("Software\\", StringComparison.OrdinalIgnoreCase))
			{
				sProduct = sProduct.Substring("Software\\".Length);
			}
			foreach (string sPart in sProduct.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
			{
				sPath = Path.Combine(sPath, sPart);
			}
			return sPath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? sPath : sPath + Path.DirectorySeparatorChar;
		}
	}
}
