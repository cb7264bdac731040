namespace Pelmevia.Utility
{
	/// <summary>record_status values: 1 a row in use, 3 a removed (deleted) row.</summary>
	public enum WtRecordStatus
	{
		active = 1,
		removed = 3
	}
}
