using System;
using System.Collections.Generic;

using QBSDKILib;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// What the QuickBooks list classes share: the progress callback and sending a request through
	/// the open connection (WtQbConnection.Open must have succeeded).
	/// </summary>
	public abstract class WtQbRequest
	{
		private StatusCallback m_Callback = null;

		public void SetStatusCallback(StatusCallback callback)
		{
			m_Callback = callback;
		}

		/// <summary>
		/// Reports nDone of nTotal records handled, in percent.
		/// </summary>
		protected void DoStatus(int nDone, int nTotal)
		{
			if (m_Callback != null && nTotal > 0)
				m_Callback((decimal)nDone * 100 / nTotal);
		}

		/// <summary>
		/// Every record of the QuickBooks list sType, in the columns sColumns.
		/// </summary>
		protected WtQbResults Query(string sType, string[] sColumns)
		{
			List<Dictionary<string, string>> records;

			try
			{
				records = WtQbConnection.Session.Query(sType);
			}
			catch (QBException ex)
			{
				throw WtQbConnection.Failed(ex);
			}

			WtQbResults results = new WtQbResults(sColumns);
			for (int i = 0; i < records.Count; i++)
			{
				results.AddRow(records[i]);
				DoStatus(i + 1, records.Count);
			}
			return results;
		}
	}
}
