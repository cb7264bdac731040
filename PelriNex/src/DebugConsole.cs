namespace System.Diagnostics
{
	/// <summary>
	/// Console output of the service's trace when it runs from the console (/c).
	/// </summary>
	public sealed class DebugConsole
	{
		static readonly DebugConsole m_Instance = new DebugConsole();
		ConsoleTraceListener m_Listener = null;

		DebugConsole()
		{
		}

		public static DebugConsole Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// Sends Trace and Debug output to the console: to standard error when bUseErrorStream is
		/// set, otherwise to standard output; bEnable false takes the console listener away again.
		/// </summary>
		public void Init(bool bUseErrorStream, bool bEnable)
		{
			if (m_Listener != null)
			{
				Trace.Listeners.Remove(m_Listener);
				m_Listener = null;
			}
			if (bEnable)
			{
				m_Listener = new ConsoleTraceListener(bUseErrorStream);
				Trace.Listeners.Add(m_Listener);
				Trace.AutoFlush = true;
			}
		}
	}
}
