using System;
using System.Runtime.InteropServices;

namespace Pelmevia.Utility
{
	/// <summary>Windows calls the program uses. Where user32 is not there (Mono on Linux) the call throws DllNotFoundException.</summary>
	public static class WaspIniFile
	{
		[DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
		static extern bool NativePostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>Posts a message to the window's queue (user32 PostMessage).</summary>
		public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			return NativePostMessage(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
		}
	}
}
