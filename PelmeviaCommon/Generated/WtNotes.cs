/*
 * Typed access to one notes row, with no identity column and no key field preset.
 */
using System;

namespace Pelmevia.Generated
{
	/// <summary>A row of the table "notes".</summary>
	public class WtNotes : WtTable<WtNotes>
	{
		public WtNotes()
			: base("notes", null)
		{
		}

		/// <summary>
		/// Setting this marks the column dirty, so the next Update writes it even when the value is
		/// unchanged.
		/// </summary>
		public DateTime DateUpdated { get { return GetDateTime("date_updated"); } set { SetValue("date_updated", value); } }
		public int NoteAddedBy { get { return GetInt("note_added_by"); } set { SetValue("note_added_by", value); } }
		/// <summary>
		/// NULL reads as an empty string.
		/// </summary>
		public string NoteDesc { get { return GetString("note_desc"); } set { SetValue("note_desc", value); } }
		public int NoteFormId { get { return GetInt("note_form_id"); } set { SetValue("note_form_id", value); } }
		public int NoteItemId { get { return GetInt("note_item_id"); } set { SetValue("note_item_id", value); } }
		public int RecordStatus { get { return GetInt("record_status"); } set { SetValue("record_status", value); } }
	}
}
