/*
 * Load copies the policy into the controls, clamping each count to its up-down's range, and then
 * clears the dirty flag that every control change sets. Save trims and validates the comma list of
 * symbols, and only then writes all values back into the same policy object, so nothing is written
 * when a check fails. The Cancel path reuses the Save click handler, so a failed check keeps the
 * dialog open on either route.
 */
using System;
using System.Windows.Forms;
using Pelmevia.Utility;

namespace Pelmevia.NorlaNor
{
	/// <summary>
	/// Edits a password policy (PasswordPolicy, set by the caller before ShowDialog): the minimum length and
	/// the minimum numbers of digits, symbols, lower-case and upper-case letters, and the valid symbols
	/// (one character each, separated by commas). The caller gives every caption and message.
	/// Save checks the symbols (EmptySymbolMsg when symbols are required and none is listed,
	/// MultiCharsSymbolMsg when an entry is longer than one character), writes the values into
	/// PasswordPolicy and closes with OK. Cancel after a change asks CancelConfirmMsg: OK saves, Cancel
	/// discards the changes.
	/// </summary>
	public class PelmeviaPassword : System.Windows.Forms.Form
	{
		/// <summary>
		/// The caller's object replaces this default through PasswordPolicy, and Save changes that
		/// object in place rather than copying it.
		/// </summary>
		private WaspPasswordPolicy m_PasswordPolicy = new WaspPasswordPolicy(-99);
		private int m_nHelpTopicID = 0;
		private string m_sCancelConfirmMsg = "";
		private string m_sEmptySymbolMsg = "";
		private string m_sMultiCharsSymbolMsg = "";
		/// <summary>
		/// Becomes true once any up-down value or the symbols text changes, even if it changes
		/// back, and only decides whether Cancel asks for confirmation.
		/// </summary>
		private bool m_bDirty = false;

		private System.Windows.Forms.Label lblInstruction;
		private System.Windows.Forms.Label lblPasswordLength;
		private System.Windows.Forms.NumericUpDown numPasswordLength;
		private System.Windows.Forms.Label lblNumberOfNumbers;
		private System.Windows.Forms.NumericUpDown numNumberOfNumbers;
		private System.Windows.Forms.Label lblNumberOfSymbols;
		private System.Windows.Forms.NumericUpDown numNumberOfSymbols;
		private System.Windows.Forms.Label lblNumberOfLowerCase;
		private System.Windows.Forms.NumericUpDown numNumberOfLowerCase;
		private System.Windows.Forms.Label lblNumberOfUpperCase;
		private System.Windows.Forms.NumericUpDown numNumberOfUpperCase;
		private System.Windows.Forms.Label lblValidSymbols;
		private System.Windows.Forms.TextBox tbValidSymbols;
		private System.Windows.Forms.Label lblSymbolInstruction;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;

		public PelmeviaPassword()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Set this before the form loads, since only Load copies the policy into the controls.
		/// </summary>
		public WaspPasswordPolicy PasswordPolicy
		{
			get { return m_PasswordPolicy; }
			set { m_PasswordPolicy = value; }
		}

		public int HelpTopicID
		{
			get { return m_nHelpTopicID; }
			set { m_nHelpTopicID = value; }
		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		public string Instruction
		{
			get { return lblInstruction.Text; }
			set { lblInstruction.Text = value; }
		}

		public string PasswordLengthText
		{
			get { return lblPasswordLength.Text; }
			set { lblPasswordLength.Text = value; }
		}

		public string NumberOfNumbersText
		{
			get { return lblNumberOfNumbers.Text; }
			set { lblNumberOfNumbers.Text = value; }
		}

		public string NumberOfSymbolsText
		{
			get { return lblNumberOfSymbols.Text; }
			set { lblNumberOfSymbols.Text = value; }
		}

		public string NumberOfLowerCaseLettersText
		{
			get { return lblNumberOfLowerCase.Text; }
			set { lblNumberOfLowerCase.Text = value; }
		}

		public string NumberOfUpperCaseLettersText
		{
			get { return lblNumberOfUpperCase.Text; }
			set { lblNumberOfUpperCase.Text = value; }
		}

		public string ValidSymbolsText
		{
			get { return lblValidSymbols.Text; }
			set { lblValidSymbols.Text = value; }
		}

		public string SymbolInstructionText
		{
			get { return lblSymbolInstruction.Text; }
			set { lblSymbolInstruction.Text = value; }
		}

		public string HelpButtonText
		{
			get { return btnHelp.Text; }
			set { btnHelp.Text = value; }
		}

		public string SaveButtonText
		{
			get { return btnSave.Text; }
			set { btnSave.Text = value; }
		}

		public string CancelButtonText
		{
			get { return btnCancel.Text; }
			set { btnCancel.Text = value; }
		}

		public string CancelConfirmMsg
		{
			get { return m_sCancelConfirmMsg; }
			set { m_sCancelConfirmMsg = value; }
		}

		public string EmptySymbolMsg
		{
			get { return m_sEmptySymbolMsg; }
			set { m_sEmptySymbolMsg = value; }
		}

		public string MultiCharsSymbolMsg
		{
			get { return m_sMultiCharsSymbolMsg; }
			set { m_sMultiCharsSymbolMsg = value; }
		}

		private void PelmeviaPassword_Load(object sender, System.EventArgs e)
		{
			numPasswordLength.Value = ToUpDown(numPasswordLength, m_PasswordPolicy.nPasswordLength);
			numNumberOfNumbers.Value = ToUpDown(numNumberOfNumbers, m_PasswordPolicy.nNumberOfNumbers);
			numNumberOfSymbols.Value = ToUpDown(numNumberOfSymbols, m_PasswordPolicy.nNumberOfSymbols);
			numNumberOfLowerCase.Value = ToUpDown(numNumberOfLowerCase, m_PasswordPolicy.nNumberOfLowerCase);
			numNumberOfUpperCase.Value = ToUpDown(numNumberOfUpperCase, m_PasswordPolicy.nNumberOfUpperCase);
			// A null symbol list shows as an empty box, and Save then stores the empty string.
			tbValidSymbols.Text = m_PasswordPolicy.strValidSymbols == null ? "" : m_PasswordPolicy.strValidSymbols;
			// Setting the controls above raised ValueChanged and TextChanged, which set the flag,
			// so clearing it here makes only the user's edits count.
			m_bDirty = false;
		}

		/// <summary>
		/// Clamps into the control's range because an out-of-range Value throws, e.g. 150 with
		/// Maximum 100 gives 100 and -5 with the default Minimum 0 gives 0, which Save later
		/// stores.
		/// </summary>
		private static decimal ToUpDown(NumericUpDown num, int nValue)
		{
			return Math.Max(num.Minimum, Math.Min(num.Maximum, nValue));
		}

		private void OnValueChanged(object sender, System.EventArgs e)
		{
			m_bDirty = true;
		}

		/// <summary>
		/// Checks the symbols and writes the values into PasswordPolicy; false (after the message) when the
		/// symbols are not valid.
		/// </summary>
		private bool Save()
		{
			// Example: " #, $ ,,% " splits to " #", " $ ", "% " and is rebuilt as "#,$,%"; a blank
			// entry such as " " survives RemoveEmptyEntries, hence the check after Trim.
			string[] aSymbols = tbValidSymbols.Text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			string sSymbols = "";
			foreach (string s in aSymbols)
			{
				string sSymbol = s.Trim();
				if (sSymbol.Length == 0)
					continue;
				// The first entry longer than one character stops the save, e.g. "#,ab" warns and
				// leaves the policy unchanged.
				if (sSymbol.Length > 1)
				{
					MessageBox.Show(this, m_sMultiCharsSymbolMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					tbValidSymbols.Focus();
					return false;
				}
				// The list is rebuilt without spaces and keeps duplicates, so "#,#" stays "#,#".
				sSymbols += (sSymbols.Length > 0 ? "," : "") + sSymbol;
			}
			// An empty list passes only when no symbols are required.
			if (sSymbols.Length == 0 && numNumberOfSymbols.Value > 0)
			{
				MessageBox.Show(this, m_sEmptySymbolMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				tbValidSymbols.Focus();
				return false;
			}

			// The up-downs have no decimal places and run from 0 to 100, so these casts take whole
			// values.
			m_PasswordPolicy.nPasswordLength = (int)numPasswordLength.Value;
			m_PasswordPolicy.nNumberOfNumbers = (int)numNumberOfNumbers.Value;
			m_PasswordPolicy.nNumberOfSymbols = (int)numNumberOfSymbols.Value;
			m_PasswordPolicy.nNumberOfLowerCase = (int)numNumberOfLowerCase.Value;
			m_PasswordPolicy.nNumberOfUpperCase = (int)numNumberOfUpperCase.Value;
			m_PasswordPolicy.strValidSymbols = sSymbols;
			return true;
		}

		/// <summary>
		/// On a failed check the dialog stays open with its DialogResult unchanged and focus in the
		/// symbols box.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			if (Save())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Esc reaches here too through CancelButton. If the form was edited and the user answers
		/// OK, the save path runs and may keep the dialog open; answering Cancel, or having made no
		/// edits, closes with Cancel and leaves the policy as it was.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			if (m_bDirty && MessageBox.Show(this, m_sCancelConfirmMsg, this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
			{
				btnSave_Click(sender, e);
				return;
			}
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
			WaspHelp.ShowHelpTopic(m_nHelpTopicID);
		}

		private void InitializeComponent()
		{
			this.lblInstruction = new System.Windows.Forms.Label();
			this.lblPasswordLength = new System.Windows.Forms.Label();
			this.numPasswordLength = new System.Windows.Forms.NumericUpDown();
			this.lblNumberOfNumbers = new System.Windows.Forms.Label();
			this.numNumberOfNumbers = new System.Windows.Forms.NumericUpDown();
			this.lblNumberOfSymbols = new System.Windows.Forms.Label();
			this.numNumberOfSymbols = new System.Windows.Forms.NumericUpDown();
			this.lblNumberOfLowerCase = new System.Windows.Forms.Label();
			this.numNumberOfLowerCase = new System.Windows.Forms.NumericUpDown();
			this.lblNumberOfUpperCase = new System.Windows.Forms.Label();
			this.numNumberOfUpperCase = new System.Windows.Forms.NumericUpDown();
			this.lblValidSymbols = new System.Windows.Forms.Label();
			this.tbValidSymbols = new System.Windows.Forms.TextBox();
			this.lblSymbolInstruction = new System.Windows.Forms.Label();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numPasswordLength)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfNumbers)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfSymbols)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfLowerCase)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfUpperCase)).BeginInit();
			this.SuspendLayout();
			this.lblInstruction.Location = new System.Drawing.Point(12, 9);
			this.lblInstruction.Size = new System.Drawing.Size(360, 44);
			this.lblInstruction.Text = "";
			this.lblPasswordLength.Location = new System.Drawing.Point(12, 65);
			this.lblPasswordLength.Size = new System.Drawing.Size(250, 16);
			this.lblPasswordLength.Text = "Minimum Password Length:";
			this.numPasswordLength.Location = new System.Drawing.Point(292, 62);
			this.numPasswordLength.Maximum = 100;
			this.numPasswordLength.Size = new System.Drawing.Size(80, 20);
			this.numPasswordLength.ValueChanged += new System.EventHandler(this.OnValueChanged);
			this.lblNumberOfNumbers.Location = new System.Drawing.Point(12, 93);
			this.lblNumberOfNumbers.Size = new System.Drawing.Size(250, 16);
			this.lblNumberOfNumbers.Text = "Minimum Number of Numbers:";
			this.numNumberOfNumbers.Location = new System.Drawing.Point(292, 90);
			this.numNumberOfNumbers.Maximum = 100;
			this.numNumberOfNumbers.Size = new System.Drawing.Size(80, 20);
			this.numNumberOfNumbers.ValueChanged += new System.EventHandler(this.OnValueChanged);
			this.lblNumberOfSymbols.Location = new System.Drawing.Point(12, 121);
			this.lblNumberOfSymbols.Size = new System.Drawing.Size(250, 16);
			this.lblNumberOfSymbols.Text = "Minimum Number of Symbols:";
			this.numNumberOfSymbols.Location = new System.Drawing.Point(292, 118);
			this.numNumberOfSymbols.Maximum = 100;
			this.numNumberOfSymbols.Size = new System.Drawing.Size(80, 20);
			this.numNumberOfSymbols.ValueChanged += new System.EventHandler(this.OnValueChanged);
			this.lblNumberOfLowerCase.Location = new System.Drawing.Point(12, 149);
			this.lblNumberOfLowerCase.Size = new System.Drawing.Size(250, 16);
			this.lblNumberOfLowerCase.Text = "Minimum Number of Lower Case Letters:";
			this.numNumberOfLowerCase.Location = new System.Drawing.Point(292, 146);
			this.numNumberOfLowerCase.Maximum = 100;
			this.numNumberOfLowerCase.Size = new System.Drawing.Size(80, 20);
			this.numNumberOfLowerCase.ValueChanged += new System.EventHandler(this.OnValueChanged);
			this.lblNumberOfUpperCase.Location = new System.Drawing.Point(12, 177);
			this.lblNumberOfUpperCase.Size = new System.Drawing.Size(250, 16);
			this.lblNumberOfUpperCase.Text = "Minimum Number of Upper Case Letters:";
			this.numNumberOfUpperCase.Location = new System.Drawing.Point(292, 174);
			this.numNumberOfUpperCase.Maximum = 100;
			this.numNumberOfUpperCase.Size = new System.Drawing.Size(80, 20);
			this.numNumberOfUpperCase.ValueChanged += new System.EventHandler(this.OnValueChanged);
			this.lblValidSymbols.Location = new System.Drawing.Point(12, 205);
			this.lblValidSymbols.Size = new System.Drawing.Size(120, 16);
			this.lblValidSymbols.Text = "Valid Symbols:";
			this.tbValidSymbols.Location = new System.Drawing.Point(138, 202);
			this.tbValidSymbols.Size = new System.Drawing.Size(234, 20);
			this.tbValidSymbols.TextChanged += new System.EventHandler(this.OnValueChanged);
			this.lblSymbolInstruction.Location = new System.Drawing.Point(138, 227);
			this.lblSymbolInstruction.Size = new System.Drawing.Size(234, 16);
			this.lblSymbolInstruction.Text = "Please separate the symbols with commas.";
			this.btnHelp.Location = new System.Drawing.Point(12, 258);
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.Text = "&Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			this.btnSave.Location = new System.Drawing.Point(216, 258);
			this.btnSave.Size = new System.Drawing.Size(75, 23);
			this.btnSave.Text = "&Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			this.btnCancel.Location = new System.Drawing.Point(297, 258);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.Text = "&Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			this.AcceptButton = this.btnSave;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 293);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lblInstruction, this.lblPasswordLength, this.numPasswordLength, this.lblNumberOfNumbers, this.numNumberOfNumbers, this.lblNumberOfSymbols, this.numNumberOfSymbols, this.lblNumberOfLowerCase, this.numNumberOfLowerCase, this.lblNumberOfUpperCase, this.numNumberOfUpperCase, this.lblValidSymbols, this.tbValidSymbols, this.lblSymbolInstruction, this.btnHelp, this.btnSave, this.btnCancel });
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Password Policy";
			this.Load += new System.EventHandler(this.PelmeviaPassword_Load);
			((System.ComponentModel.ISupportInitialize)(this.numPasswordLength)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfNumbers)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfSymbols)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfUpperCase)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numNumberOfLowerCase)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
