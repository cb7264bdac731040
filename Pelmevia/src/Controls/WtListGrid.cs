namespace WtListGrid
{
	/// <summary>
	/// The product's list grid: a GridEX with the settings GridHelper gives it.
	/// </summary>
	public class WtListGrid : Janus.Windows.GridEX.GridEX
	{
	}
}
