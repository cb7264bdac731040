/*
 * Typed access to one makeup_timeoff row; the FIELD_ constants name columns so callers can pass
 * them to AddKeyField or NullColumn without retyping the strings.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "makeup_timeoff".</summary>
	public class WtMakeupTimeoff : WtTable<WtMakeupTimeoff>
	{
		public const string FIELD_MK_DATE = "mk_date";
		public const string FIELD_MK_EMP = "mk_emp";
		public const string FIELD_MK_MAKEUP_FLAG = "mk_makeup_flag";
		public const string FIELD_MK_MAKEUP_HRS = "mk_makeup_hrs";

		public WtMakeupTimeoff()
			: base("makeup_timeoff", null)
		{
		}

		public int MkEmp { get { return GetInt("mk_emp"); } set { SetValue("mk_emp", value); } }
		public DateTime MkDate { get { return GetDateTime("mk_date"); } set { SetValue("mk_date", value); } }
		/// <summary>
		/// NULL reads as an empty string.
		/// </summary>
		public string MkMakeupFlag { get { return GetString("mk_makeup_flag"); } set { SetValue("mk_makeup_flag", value); } }
		/// <summary>
		/// Read as a DateTime like mk_date, so NULL gives 1753-01-01 rather than zero.
		/// </summary>
		public DateTime MkMakeupHrs { get { return GetDateTime("mk_makeup_hrs"); } set { SetValue("mk_makeup_hrs", value); } }
		public string MkTcdate { get { return GetString("mk_tcdate"); } set { SetValue("mk_tcdate", value); } }
	}
}
