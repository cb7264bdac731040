/*
 * A compose dialog whose To box is filled from a WtMultiPick pick list or by typing. Its Send (OK)
 * handler builds a new WtEmailMessage from the four boxes and stores it for the caller to read
 * through ComposedMailMessage. The pick-list form is kept in a field and shown modally over this
 * form on each To... click, so the last selection is offered again. Cancel runs no handler and
 * leaves the earlier message in place.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelmevia.Utility;
using Pelmevia.Utility.Email;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Composes one e-mail message. The caller fills EmailsAvailable.ListAvailable with the addresses that can
	/// be picked for "To" (address → employee key); "To..." opens that pick list and puts the chosen addresses
	/// in the To box, where more can be typed (separated by ";" or ","). On OK, ComposedMailMessage holds the
	/// message: To, From, Subject and Body as entered.
	/// </summary>
	public class WtFormSendmailMessage : System.Windows.Forms.Form
	{
		private WtMultiPick m_EmailsAvailable = new WtMultiPick();
		private WtEmailMessage m_ComposedMailMessage = new WtEmailMessage();
		private int m_nHelpTopicID = 0;

		private System.Windows.Forms.Button btnTo;
		private System.Windows.Forms.TextBox tbTo;
		private System.Windows.Forms.Label lblFrom;
		private System.Windows.Forms.TextBox tbFrom;
		private System.Windows.Forms.Label lblSubject;
		private System.Windows.Forms.TextBox tbSubject;
		private System.Windows.Forms.TextBox tbBody;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;

		public WtFormSendmailMessage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The addresses that can be picked for "To" (ListAvailable) and those picked (ListSelected).
		/// </summary>
		public WtMultiPick EmailsAvailable
		{
			get { return m_EmailsAvailable; }
		}

		/// <summary>
		/// The message as composed when the dialog was closed with OK.
		/// </summary>
		public WtEmailMessage ComposedMailMessage
		{
			get { return m_ComposedMailMessage; }
		}

		public int HelpTopicID
		{
			get { return m_nHelpTopicID; }
			set { m_nHelpTopicID = value; }
		}

		private void btnTo_Click(object sender, System.EventArgs e)
		{
			m_EmailsAvailable.labelInstructions.Text = "Select the e-mail addresses to send the message to.";
			m_EmailsAvailable.Icon = this.Icon;
			if (m_EmailsAvailable.ShowDialog(this) == DialogResult.OK)
			{
				// The picked keys replace the whole To box, so typed addresses are dropped. They
				// are joined in ListSelected order: keys A and B give "A; B".
				tbTo.Text = string.Join("; ", new List<string>(m_EmailsAvailable.ListSelected.Keys).ToArray());
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			WtEmailMessage email = new WtEmailMessage();
			// Splitting on either separator and dropping empty pieces turns "A; ;B," into "A", " "
			// and "B". The Trim check below then drops the blank piece. Duplicates are kept.
			foreach (string sAddress in tbTo.Text.Split(new char[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (sAddress.Trim().Length > 0)
					email.To.Add(sAddress.Trim());
			}
			email.From = tbFrom.Text.Trim();
			email.Subject = tbSubject.Text;
			email.Body = tbBody.Text;
			// The field is only replaced, never changed in place, so a message read after an
			// earlier OK stays as it was.
			m_ComposedMailMessage = email;
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			WaspHelp.ShowHelpTopic(m_nHelpTopicID);
		}

		private void InitializeComponent()
		{
			this.btnTo = new System.Windows.Forms.Button();
			this.tbTo = new System.Windows.Forms.TextBox();
			this.lblFrom = new System.Windows.Forms.Label();
			this.tbFrom = new System.Windows.Forms.TextBox();
			this.lblSubject = new System.Windows.Forms.Label();
			this.tbSubject = new System.Windows.Forms.TextBox();
			this.tbBody = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.btnTo.Location = new System.Drawing.Point(12, 10);
			this.btnTo.Size = new System.Drawing.Size(75, 23);
			this.btnTo.Text = "&To...";
			this.btnTo.Click += new System.EventHandler(this.btnTo_Click);
			this.tbTo.Location = new System.Drawing.Point(93, 12);
			this.tbTo.Size = new System.Drawing.Size(359, 20);
			this.lblFrom.Location = new System.Drawing.Point(12, 44);
			this.lblFrom.Size = new System.Drawing.Size(75, 16);
			this.lblFrom.Text = "From:";
			this.tbFrom.Location = new System.Drawing.Point(93, 41);
			this.tbFrom.Size = new System.Drawing.Size(359, 20);
			this.lblSubject.Location = new System.Drawing.Point(12, 73);
			this.lblSubject.Size = new System.Drawing.Size(75, 16);
			this.lblSubject.Text = "Subject:";
			this.tbSubject.Location = new System.Drawing.Point(93, 70);
			this.tbSubject.Size = new System.Drawing.Size(359, 20);
			this.tbBody.AcceptsReturn = true;
			this.tbBody.Location = new System.Drawing.Point(12, 100);
			this.tbBody.Multiline = true;
			this.tbBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbBody.Size = new System.Drawing.Size(440, 180);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(215, 292);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "&Send";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(296, 292);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnHelp.Location = new System.Drawing.Point(377, 292);
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.Text = "&Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(464, 327);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.btnTo, this.tbTo, this.lblFrom, this.tbFrom, this.lblSubject, this.tbSubject, this.tbBody, this.btnOK, this.btnCancel, this.btnHelp });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Send E-mail Message";
			this.ResumeLayout(false);
		}
	}
}
