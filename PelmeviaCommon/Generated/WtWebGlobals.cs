/*
 * Maps the web_globals row, which exposes one DateTime column, next_sessionlog_cleanup, read and
 * written by name.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "web_globals".</summary>
	public class WtWebGlobals : WtTable<WtWebGlobals>
	{
		public WtWebGlobals()
			: base("web_globals", null)
		{
		}

		public DateTime NextSessionlogCleanup { get { return GetDateTime("next_sessionlog_cleanup"); } set { SetValue("next_sessionlog_cleanup", value); } }
	}
}
