using System;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// A QuickBooks request that failed: the error number is QuickBooks' status code (e.g. 1008, no
	/// company file open) or one of WtQbConnection's ERR_ numbers.
	/// </summary>
	public class WtQbException : Exception
	{
		private int m_nErrorNumber;

		public WtQbException(int nErrorNumber, string sMessage)
			: base(sMessage)
		{
			m_nErrorNumber = nErrorNumber;
		}

		public WtQbException(int nErrorNumber, string sMessage, Exception inner)
			: base(sMessage, inner)
		{
			m_nErrorNumber = nErrorNumber;
		}

		public int GetErrorNumber()
		{
			return m_nErrorNumber;
		}
	}
}
