/*
 * Maps a small enum of comparisons to the operator text that the SQL builders write into WHERE
 * criteria.
 */
namespace Pelmevia.DataAccess
{
	/// <summary>Comparison operators for AddWhereCriteria.</summary>
	public static class WtSqlOp
	{
		public enum Ops
		{
			Equal,
			GreaterThanEqualTo,
			LessThanEqualTo,
		}

		internal static string ToSql(Ops op)
		{
			switch (op)
			{
				case Ops.GreaterThanEqualTo:
					return ">=";
				case Ops.LessThanEqualTo:
					return "<=";
				// Equal, and any other value, gives =.
				default:
					return "=";
			}
		}
	}
}
