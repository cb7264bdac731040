namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// absent_codes.abs_paid: whether the absence code's time is paid.
	/// </summary>
	public enum AbsencePaid
	{
		No = 0,
		Yes = 1
	}
}
