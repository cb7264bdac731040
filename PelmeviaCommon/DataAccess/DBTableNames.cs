namespace Pelmevia.DataAccess
{
	/// <summary>Names of the tables the timecard archive and restore move rows between.</summary>
	public static class DBTableNames
	{
		public const string Timecards = "timecards";
		public const string AttendancePunches = "attendance_punches";
		public const string Absences = "absences";
		public const string Totals = "totals";
		public const string TotalsWeek = "totalsweek";
		public const string TimecardEdits = "timecard_edits";
	}
}
