namespace Pelmevia.QuickBooks
{
	/// <summary>
	/// Callback used to report the progress of QuickBooks operations.
	/// </summary>
	public delegate void ProgressCallback(int nType, string strValue, decimal dValue);

	/// <summary>
	/// Kinds of progress reported by QuickBooks operations.
	/// </summary>
	public enum WtQbEnumProgress
	{
		/// <summary>
		/// Members take values from zero in declared order, so START is zero.
		/// </summary>
		START,
		CONNECT,
		INFOMATION,
		ERROR,
		PROGRESS,
		FINISHED
	}
}
