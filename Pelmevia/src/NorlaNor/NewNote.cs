/*
 * A fixed-size prompt for a free-text note, where Enter and Esc act as OK and Cancel through
 * AcceptButton and CancelButton.
 */
using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Asks for the text of a new employee note.
	/// </summary>
	public class NewNote : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblNote;
		private System.Windows.Forms.TextBox tbNote;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public NewNote()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns the box's text as typed, possibly empty or spanning several lines.
		/// </summary>
		public string GetNote()
		{
			return tbNote.Text;
		}

		private void InitializeComponent()
		{
			this.lblNote = new System.Windows.Forms.Label();
			this.tbNote = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblNote.Location = new System.Drawing.Point(12, 9);
			this.lblNote.Size = new System.Drawing.Size(360, 16);
			this.lblNote.Text = "Note:";
			this.tbNote.Location = new System.Drawing.Point(12, 28);
			this.tbNote.Multiline = true;
			this.tbNote.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbNote.Size = new System.Drawing.Size(360, 120);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(216, 158);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 158);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 193);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblNote, this.tbNote, this.btnOK, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "New Note";
			this.ResumeLayout(false);
		}
	}
}
