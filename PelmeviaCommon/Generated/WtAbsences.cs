/*
 * Maps one row of the absences table to typed properties, each reading and writing its column by
 * name through the getters and SetValue of the WtTable base, which gets this class as its type
 * argument. The string constants give column names for building criteria, for example with
 * WtSqlSelect.AddWhereCriteria.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "absences".</summary>
	public class WtAbsences : WtTable<WtAbsences>
	{
		/// <summary>
		/// Several constant sets name the same columns: CD_ and FIELD_ pairs plus ...ColumnName
		/// forms, so absence_date and emp_key each appear three times.
		/// </summary>
		public const string AbsenceDateColumnName = "absence_date";
		public const string CD_ABSENCE_CODE = "absence_code";
		public const string CD_ABSENCE_DATE = "absence_date";
		public const string CD_ABSENCE_ID = "absence_id";
		public const string CD_ABSENCE_TIME = "absence_time";
		public const string CD_EMP_KEY = "emp_key";
		public const string CD_RECORD_STATUS = "record_status";
		public const string EmpKeyColumnName = "emp_key";
		public const string FIELD_ABSENCE_CODE = "absence_code";
		public const string FIELD_ABSENCE_DATE = "absence_date";
		public const string FIELD_ABSENCE_ID = "absence_id";
		public const string FIELD_ABSENCE_TIME = "absence_time";
		public const string FIELD_EMP_KEY = "emp_key";
		public const string FIELD_RECORD_STATUS = "record_status";
		public const string TABLE_NAME = "absences";

		/// <summary>
		/// Passes the table name and absence_id, the column that AbsenceId reads and writes.
		/// </summary>
		public WtAbsences()
			: base("absences", "absence_id")
		{
		}

		public int AbsenceId { get { return GetInt("absence_id"); } set { SetValue("absence_id", value); } }
		public int EmpKey { get { return GetInt("emp_key"); } set { SetValue("emp_key", value); } }
		public int AbsenceTime { get { return GetInt("absence_time"); } set { SetValue("absence_time", value); } }
		public int AbsenceCode { get { return GetInt("absence_code"); } set { SetValue("absence_code", value); } }
		public DateTime AbsenceDate { get { return GetDateTime("absence_date"); } set { SetValue("absence_date", value); } }
		/// <summary>
		/// This column and the ones down to absence_reason have no name constant in this class.
		/// </summary>
		public int AbsenceAddedBy { get { return GetInt("absence_added_by"); } set { SetValue("absence_added_by", value); } }
		public DateTime AbsenceAddedOn { get { return GetDateTime("absence_added_on"); } set { SetValue("absence_added_on", value); } }
		public DateTime AbsenceRemovedOn { get { return GetDateTime("absence_removed_on"); } set { SetValue("absence_removed_on", value); } }
		public int AbsenceRemovedBy { get { return GetInt("absence_removed_by"); } set { SetValue("absence_removed_by", value); } }
		public string AbsenceReason { get { return GetString("absence_reason"); } set { SetValue("absence_reason", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
