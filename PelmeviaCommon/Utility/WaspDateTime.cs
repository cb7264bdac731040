using System;

namespace Pelmevia.Utility
{
	/// <summary>The "no date" value the program stores for an unset date: the smallest SQL Server datetime, 1753-01-01.</summary>
	public static class WaspDateTime
	{
		static readonly DateTime m_NullDate = new DateTime(1753, 1, 1);

		public static DateTime GetNullDate()
		{
			return m_NullDate;
		}

		/// <summary>True for the null date and anything before it (e.g. DateTime.MinValue).</summary>
		public static bool IsNullDate(DateTime dt)
		{
			return dt <= m_NullDate;
		}
	}
}
