using System;
using System.Collections.Generic;
using System.Xml;

using Pelmevia.Utility;
using QBSDKILib;

namespace Pelmevia.QBConnect
{
	/// <summary>
	/// Time tracking in QuickBooks: the time entries payroll is made from.
	/// </summary>
	public class WtQbTimeTracking : WtQbRequest
	{
		/// <summary>
		/// Adds each entry of the list to QuickBooks, in order. A refused entry stops the rest; the
		/// entries before it stay in QuickBooks.
		/// </summary>
		public void AddTime(WtQbTimeTrackingList list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				WtQbTimeTrackingEntry entry = list[i];

				// qbXML TimeTrackingAdd: references left "" are not sent
				Dictionary<string, string> fields = new Dictionary<string, string>();
				fields["TxnDate"] = entry.TxnDate.ToString("yyyy-MM-dd");
				fields["EntityRefListID"] = entry.EntityRefListID;
				AddRef(fields, "CustomerRefListID", entry.CustomerRefListID);
				AddRef(fields, "ItemServiceRefListID", entry.ItemServiceRefListID);
				fields["Duration"] = XmlConvert.ToString(entry.Duration);
				AddRef(fields, "ClassRefListID", entry.ClassRefListID);
				AddRef(fields, "PayrollItemWageRefListID", entry.PayrollWageItemListID);
				fields["Notes"] = entry.Notes;
				fields["IsBillable"] = entry.IsBillable ? "true" : "false";

				try
				{
					string sTxnId = WtQbConnection.Session.Add("TimeTracking", fields);
					WtQbConnection.Log(WtLogLevel.Debug, "QuickBooks: time entry " + sTxnId + " added for " + entry.EntityRefListID +
						" on " + fields["TxnDate"] + ", " + fields["Duration"]);
				}
				catch (QBException ex)
				{
					throw WtQbConnection.Failed(ex);
				}

				DoStatus(i + 1, list.Count);
			}
		}

		/// <summary>
		/// Every time entry in QuickBooks, one row each: 0 TxnDate, 1 employee list id, 2 payroll item
		/// list id, 3 Duration, 4 Notes.
		/// </summary>
		public WtQbResults GetTime()
		{
			return Query("TimeTracking", new string[] { "TxnDate", "EntityRefListID", "PayrollItemWageRefListID", "Duration", "Notes" });
		}

		private static void AddRef(Dictionary<string, string> fields, string sField, string sListId)
		{
			if (sListId != null && sListId.Length > 0)
				fields[sField] = sListId;
		}
	}
}
