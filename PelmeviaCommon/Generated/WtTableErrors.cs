namespace Pelmevia.Generated
{
	/// <summary>Error codes a table's rules return through a ref int (0 = no error).</summary>
	public enum WtTableErrors
	{
		errGeneralReadDatabase = 1,
		errOpenFile = 2,
		errSize = 3
	}
}
