using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Pelmevia.Utility
{
	/// <summary>Windows calls the program uses. Where user32 is not there (Mono on Linux) they go through Mono's Windows Forms.</summary>
	public static class WaspIniFile
	{
		[DllImport("user32.dll", EntryPoint = "PostMessage", SetLastError = true)]
		static extern bool NativePostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Posts a message to the window's queue (user32 PostMessage; on Mono XplatUI's). Mono gives no process
		/// MainWindowHandle: with no window the message goes to the program's first open form.
		/// </summary>
		public static bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam)
		{
			try
			{
				return NativePostMessage(hWnd, msg, new IntPtr(wParam), new IntPtr(lParam));
			}
			catch (TypeLoadException)	// no user32: DllNotFoundException or (Mono) EntryPointNotFoundException
			{
				Assembly forms = typeof(Form).Assembly;
				Type msgType = forms.GetType("System.Windows.Forms.Msg");
				MethodInfo post = forms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", BindingFlags.NonPublic | BindingFlags.Static, null, new Type[] { typeof(IntPtr), msgType, typeof(IntPtr), typeof(IntPtr) }, null);
				return (bool)post.Invoke(null, new object[] { hWnd != IntPtr.Zero ? hWnd : Application.OpenForms[0].Handle, Enum.ToObject(msgType, msg), new IntPtr(wParam), new IntPtr(lParam) });
			}
		}
	}
}
