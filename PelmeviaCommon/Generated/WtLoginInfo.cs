/*
 * Typed access to one login_info row; every property reads and writes the shared column store.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "login_info".</summary>
	public class WtLoginInfo : WtTable<WtLoginInfo>
	{
		public WtLoginInfo()
			: base("login_info", null)
		{
		}

		public string Machine { get { return GetString("machine"); } set { SetValue("machine", value); } }
		public string Password { get { return GetString("password"); } set { SetValue("password", value); } }
		/// <summary>
		/// NULL reads as false; Convert.ToBoolean turns a nonzero number into true.
		/// </summary>
		public bool SavePassword { get { return GetBool("save_password"); } set { SetValue("save_password", value); } }
		public string UserName { get { return GetString("user_name"); } set { SetValue("user_name", value); } }
	}
}
