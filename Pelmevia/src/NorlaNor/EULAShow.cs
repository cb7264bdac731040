/*
 * A read-only, scrolling text dialog filled in the constructor from eula.txt in the startup
 * folder. When that file is missing the box stays empty, and either Enter or Escape closes it.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Shows the end-user license agreement (eula.txt beside the program, when it is installed).
	/// </summary>
	public class EULAShow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox tbEula;
		private System.Windows.Forms.Button btnClose;

		public EULAShow()
		{
			InitializeComponent();
			string sFile = Path.Combine(Application.StartupPath, "eula.txt");
			if (File.Exists(sFile))
				tbEula.Text = File.ReadAllText(sFile);
		}

		private void InitializeComponent()
		{
			this.tbEula = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.tbEula.Location = new System.Drawing.Point(12, 12);
			this.tbEula.Multiline = true;
			this.tbEula.ReadOnly = true;
			this.tbEula.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.tbEula.Size = new System.Drawing.Size(460, 300);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(397, 322);
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Text = "Close";
			this.AcceptButton = this.btnClose;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(484, 357);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.tbEula, this.btnClose });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "License Agreement";
			this.ResumeLayout(false);
		}
	}
}
