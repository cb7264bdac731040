/*
 * Loads every label for one language from the LabelGroup and Labels tables into a shared hashtable
 * keyed by the group id followed by the column name, and GetLabel rebuilds that key from a
 * WtEnumLabelGroups value. Initialize must run before GetLabel, and calling it again replaces the
 * whole table.
 */
using System.Collections;

using Pelmevia.DataAccess;

namespace Pelmevia.NorlaNor
{
	internal static class WtLabels
	{
		public enum WtEnumLanguages
		{
			English = 1,
			German = 2,
			French = 3,
			Spanish = 4
		}

		public enum WtEnumLabelGroups
		{
			Employees = 1,
			Groups = 2,
			Absenses = 3,
			Unprocessed = 4,
			Adjustments = 5,
			claudiusform = 6,
			TimecardChangeHistory = 7,
			Departments = 8,
			Absence = 9,
			PayrollCodes = 10,
			Holidays = 11,
			Reports = 12		
		}

		public static Hashtable ht_Labels;

		public static void Initialize(WtEnumLanguages oLanguage)
		{
			ht_Labels = new Hashtable();
			WtSqlSelect select = new WtSqlSelect();
			string sTables = "LabelGroup,Labels";
			select.AddFromTable(sTables);
			select.AddSelectColumn("Label_Group_Id");
			select.AddSelectColumn("column_name");
			select.AddSelectColumn("label");
			string sCriteria = @"LabelGroup.Label_Id=Labels.label_Id";
			sCriteria += " and language_id=" + ((int)oLanguage).ToString(); 
			select.AddWhereCriteria(sCriteria);
			WtSqlResults results = select.ExecuteSql();
			for (int i = 0; i < results.RowCount; i++)
			{
				string sKey = results.GetValueAsString("Label_Group_Id",i);
				sKey += results.GetValueAsString("column_name", i);
				string sData = results.GetValueAsString("label",i);
				// Hashtable.Add throws on a key already present, so two rows with the same group
				// and column stop the load.
				ht_Labels.Add(sKey, sData);
			}
		}

		public static string GetLabel(WtEnumLabelGroups oLabelGroup, string sColumnName)
		{
			string sKey = ((int)oLabelGroup).ToString() + sColumnName;
			// A key absent from the table yields null, so ToString throws; e.g. Reports with
			// "Name" looks up "12Name".
			return ht_Labels[sKey].ToString();
		}
	}
}
