namespace Pelmevia.QBConnect
{
	/// <summary>
	/// Progress of a QuickBooks request, in percent (0 to 100).
	/// </summary>
	public delegate void StatusCallback(decimal dValue);
}
