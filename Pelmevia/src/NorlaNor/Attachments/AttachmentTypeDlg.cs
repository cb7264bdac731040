/*
 * Shows a modal dialog that offers two attachment types as a pair of radio buttons, with the first
 * one checked by default. The caller sets both captions with SetTypes, shows the form, and reads
 * the choice with GetAttachmentType after OK. On Load, SetupForm swaps the placeholder title,
 * label and button texts for localized strings but leaves the radio captions alone, so SetTypes
 * can run before showing. Cancel closes the dialog through its designer-set DialogResult, and OK
 * closes it through its click handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelmevia.Resources;

namespace NorlaNor.Attachments
{
	/// <summary>
	/// Dialog that lets the user choose between two attachment types.
	/// </summary>
	public class AttachmentTypeDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblAttachType;
		private System.Windows.Forms.RadioButton rbAttachType1;
		private System.Windows.Forms.RadioButton rbAttachType2;
		private System.Windows.Forms.Button WtOKButton;
		private System.Windows.Forms.Button WtCancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public AttachmentTypeDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblAttachType = new System.Windows.Forms.Label();
			this.rbAttachType1 = new System.Windows.Forms.RadioButton();
			this.rbAttachType2 = new System.Windows.Forms.RadioButton();
			this.WtOKButton = new System.Windows.Forms.Button();
			this.WtCancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblAttachType
			// 
			this.lblAttachType.Location = new System.Drawing.Point(8, 8);
			this.lblAttachType.Name = "lblAttachType";
			this.lblAttachType.Size = new System.Drawing.Size(284, 32);
			this.lblAttachType.TabIndex = 0;
			this.lblAttachType.Text = "** Please select the type of attachment you wish to add:";
			// 
			// rbAttachType1
			// 
			this.rbAttachType1.Checked = true;
			this.rbAttachType1.Location = new System.Drawing.Point(64, 40);
			this.rbAttachType1.Name = "rbAttachType1";
			this.rbAttachType1.TabIndex = 1;
			this.rbAttachType1.TabStop = true;
			this.rbAttachType1.Text = "** Type1";
			this.rbAttachType1.Size = new System.Drawing.Size(192, 24);
			// 
			// rbAttachType2
			// 
			this.rbAttachType2.Location = new System.Drawing.Point(64, 72);
			this.rbAttachType2.Name = "rbAttachType2";
			this.rbAttachType2.TabIndex = 2;
			this.rbAttachType2.Text = "** Type2";
			this.rbAttachType2.Size = new System.Drawing.Size(192, 24);
			// 
			// WtOKButton
			// 
			this.WtOKButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.WtOKButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WtOKButton.Location = new System.Drawing.Point(128, 112);
			this.WtOKButton.Name = "WtOKButton";
			this.WtOKButton.TabIndex = 8;
			this.WtOKButton.Text = "** &OK";
			this.WtOKButton.Click += new System.EventHandler(this.WtOKButton_Click);
			// 
			// WtCancelButton
			// 
			this.WtCancelButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.WtCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.WtCancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.WtCancelButton.Location = new System.Drawing.Point(216, 112);
			this.WtCancelButton.Name = "WtCancelButton";
			this.WtCancelButton.TabIndex = 9;
			this.WtCancelButton.Text = "** &Cancel";
			// 
			// AttachmentTypeDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 141);
			this.Controls.Add(this.WtOKButton);
			this.Controls.Add(this.WtCancelButton);
			this.Controls.Add(this.rbAttachType2);
			this.Controls.Add(this.rbAttachType1);
			this.Controls.Add(this.lblAttachType);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AttachmentTypeDlg";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "** Attachment Type";
			this.Load += new System.EventHandler(this.AttachmentTypeDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void AttachmentTypeDlg_Load(object sender, EventArgs e)
		{
			SetupForm();
		}

		private void SetupForm()
		{
			WtOKButton.Text = WtLanguageStrings.DIALOG_OK;
			WtCancelButton.Text = WtLanguageStrings.DIALOG_CANCEL;
			Text = WtLanguageStrings.ATTACH_TYPE_FORM;
			lblAttachType.Text = WtLanguageStrings.ATTACH_TYPE_FORM_LABEL;
		}

		/// <summary>
		/// Needs at least two strings: element 0 becomes the first caption, element 1 the second,
		/// and any further elements are ignored.
		/// </summary>
		public void SetTypes(string[] sTypes)
		{
			rbAttachType1.Text = sTypes[0];
			rbAttachType2.Text = sTypes[1];
		}
		/// <summary>
		/// Yields 1 when the second button is checked and 0 otherwise.
		/// </summary>
		public int GetAttachmentType()
		{
			int nRetVal = 0;
			nRetVal = Convert.ToInt32(rbAttachType1.Checked);
			nRetVal = Convert.ToInt32(rbAttachType2.Checked);
			return nRetVal;
		}
		
		private void WtOKButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
