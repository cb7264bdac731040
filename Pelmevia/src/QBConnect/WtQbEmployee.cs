using System;

using QBSDKILib;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// The QuickBooks employee list.
	/// </summary>
	public class WtQbEmployee : WtQbRequest
	{
		// Columns of GetAllEmployees, as the callers read them. The other columns are empty.
		private const int COL_FIRST_NAME = 15;
		private const int COL_IS_ACTIVE = 17;
		private const int COL_LAST_NAME = 18;
		private const int COL_MIDDLE_NAME = 20;
		private const int COL_LIST_ID = 33;
		/// <summary>"Y": QuickBooks makes this employee's paychecks from time data, "N": it does not,
		/// "": QuickBooks gave no payroll data (the program may not see it).</summary>
		private const int COL_USE_TIME_DATA = 34;

		private const string USE_TIME_DATA = "UseTimeDataToCreatePaychecks";

		/// <summary>
		/// Every employee in QuickBooks, one row each (columns COL_*).
		/// </summary>
		public WtQbResults GetAllEmployees()
		{
			string[] sColumns = new string[COL_USE_TIME_DATA + 1];
			sColumns[COL_FIRST_NAME] = "FirstName";
			sColumns[COL_IS_ACTIVE] = "IsActive";
			sColumns[COL_LAST_NAME] = "LastName";
			sColumns[COL_MIDDLE_NAME] = "MiddleName";
			sColumns[COL_LIST_ID] = "ListID";
			sColumns[COL_USE_TIME_DATA] = USE_TIME_DATA;

			WtQbResults results = Query("Employee", sColumns);

			// QuickBooks answers UseTimeData / DoNotUseTimeData / NotSet; the callers read Y / N.
			for (int nRow = 0; nRow < results.GetRowCount(); nRow++)
			{
				string sUse = results.GetValueAsString(COL_USE_TIME_DATA, nRow);
				if (sUse.Length > 0)
					results.SetValue(COL_USE_TIME_DATA, nRow, sUse == "UseTimeData" ? "Y" : "N");
			}
			return results;
		}

		/// <summary>
		/// Sets whether QuickBooks makes the paychecks of employee sListId from time data (time
		/// entries are taken for payroll only when it does).
		/// </summary>
		public void SetUseTimeData(bool bUseTimeData, string sListId)
		{
			try
			{
				WtQbConnection.Session.Mod("Employee", sListId, USE_TIME_DATA, bUseTimeData ? "UseTimeData" : "DoNotUseTimeData");
			}
			catch (QBException ex)
			{
				throw WtQbConnection.Failed(ex);
			}
		}
	}
}
