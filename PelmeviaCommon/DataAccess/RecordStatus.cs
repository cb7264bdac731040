namespace Pelmevia.DataAccess
{
	/// <summary>
	/// record_status values. 1 is the normal, active row; 2 is a row taken out of use (an approval
	/// cancelled, an absence removed: WaspTimeRules.cs:543, PelriNex.AbsencesAndTotals.cs:372 write 2 there); 3 is deleted.
	/// Normal is the name ListEmployees.cs gives the active value (as CyvaVik.RecordStatus.Normal).
	/// </summary>
	public enum RecordStatus
	{
		Active = 1,
		Normal = 1,
		Canceled = 2,
		MarkedForDelete = 2,
		Deleted = 3,
	}
}
