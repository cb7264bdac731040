/*
 * Maps a row of the "email_text" table onto EmailId, EmailLineText and RecordStatus, each read and
 * written by column name; the base receives no key column.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "email_text".</summary>
	public class WtEmailText : WtTable<WtEmailText>
	{
		public WtEmailText()
			: base("email_text", null)
		{
		}

		public int EmailId { get { return GetInt("email_id"); } set { SetValue("email_id", value); } }
		public string EmailLineText { get { return GetString("email_line_text"); } set { SetValue("email_line_text", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
