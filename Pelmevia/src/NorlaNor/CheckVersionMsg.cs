/*
 * A fixed dialog that shows a version-check message and a clickable download link, closed by OK
 * with DialogResult.OK. The caller sets MessageToDisplay before MessageSeverity, because the
 * severity setter reads the label text to choose the window title; DownloadLink's text is also the
 * target that a click opens.
 */
using System;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Tells the user the result of the check for a newer version, with the download link.
	/// </summary>
	public class CheckVersionMsg : System.Windows.Forms.Form
	{
		public enum MessageSeverityLevel
		{
			WARNING,
			CRITICAL
		}

		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.LinkLabel linkDownload;
		private System.Windows.Forms.Button btnOK;

		public string MessageToDisplay
		{
			get { return lblMessage.Text; }
			set { lblMessage.Text = value; }
		}

		/// <summary>Set after the message: a critical one that the update server could not be reached keeps the title "Check For New Version".</summary>
		public MessageSeverityLevel MessageSeverity
		{
			set
			{
				// Any other pairing falls to the else branch. For example, CRITICAL with a
				// different message is titled New Version Required, and WARNING with the
				// connection message is titled New Version Available.
				if (value == MessageSeverityLevel.CRITICAL && lblMessage.Text == Pelmevia.Resources.WtLanguageStrings.CANNOT_CONNECT_TO_XML)
					this.Text = "Check For New Version";
				else
					this.Text = value == MessageSeverityLevel.CRITICAL ? "New Version Required" : "New Version Available";
			}
		}

		public string DownloadLink
		{
			get { return linkDownload.Text; }
			set { linkDownload.Text = value; }
		}

		public CheckVersionMsg()
		{
			InitializeComponent();
		}

		private void linkDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The link's own text is what gets started, so an empty or unopenable value lands
				// in the catch and only shows a message box.
				System.Diagnostics.Process.Start(linkDownload.Text);
			}
			catch (Exception)
			{
				MessageBox.Show("Unable to open " + linkDownload.Text, "Check For New Version");
			}
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.linkDownload = new System.Windows.Forms.LinkLabel();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblMessage.Location = new System.Drawing.Point(12, 12);
			this.lblMessage.Size = new System.Drawing.Size(360, 60);
			this.linkDownload.Location = new System.Drawing.Point(12, 78);
			this.linkDownload.Size = new System.Drawing.Size(360, 16);
			this.linkDownload.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkDownload_LinkClicked);
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(297, 104);
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.Text = "OK";
			this.AcceptButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(384, 139);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblMessage, this.linkDownload, this.btnOK });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Check For New Version";
			this.ResumeLayout(false);
		}
	}
}
