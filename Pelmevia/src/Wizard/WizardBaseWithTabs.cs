/*
 * Builds the wizard shell in code: ten tab pages, each with a bold subject, a details label and a
 * top-right label, over Help, Back, Next and Cancel buttons, a picture and a status bar.
 * TotalUsedTabs and SetNoOfStepsOnThisTab both recompute the step text of pages 1 to 6, so a
 * derived wizard may set them in any order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Pelmevia.Wizard
{
	/// <summary>
	/// Base form of the wizards: up to ten step pages in a tab control (each with a subject, details and step
	/// indicator label), Back / Next / Cancel / Help buttons, a picture and a status bar. The derived wizard
	/// shows one page at a time and handles the buttons.
	/// </summary>
	public class WizardBaseWithTabs : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.TabControl WtTabControl;
		protected System.Windows.Forms.TabPage WtTabPage1, WtTabPage2, WtTabPage3, WtTabPage4, WtTabPage5,
			WtTabPage6, WtTabPage7, WtTabPage8, WtTabPage9, WtTabPage10;
		protected System.Windows.Forms.Label lblSubject1, lblSubject2, lblSubject3, lblSubject4, lblSubject5,
			lblSubject6, lblSubject7, lblSubject8, lblSubject9, lblSubject10;
		protected System.Windows.Forms.Label lblDetails1, lblDetails2, lblDetails3, lblDetails4, lblDetails5,
			lblDetails6, lblDetails7, lblDetails8, lblDetails9, lblDetails10;
		protected System.Windows.Forms.Label lblStepIndicator1, lblStepIndicator2, lblStepIndicator3,
			lblStepIndicator4, lblStepIndicator5, lblStepIndicator6;
		protected System.Windows.Forms.Label label1, label2, label3, label4;
		protected System.Windows.Forms.PictureBox pictureBox1;
		protected System.Windows.Forms.StatusBar WizardStatusBar;
		protected System.Windows.Forms.StatusBarPanel statusBarPanel1, statusBarPanel2;
		protected System.Windows.Forms.Button WtBackButton, WtNextButton, WtCancelButton, WtHelpButton;

		private int m_nTotalUsedTabs;
		/// <summary>
		/// Indexed by 1-based page number; slot 0 stays unused, so nTab must be 1 to 10.
		/// </summary>
		private int[] m_nStepsOnTab = new int[11];

		public WizardBaseWithTabs()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The number of pages that take part in the step count.
		/// </summary>
		protected int TotalUsedTabs
		{
			get { return m_nTotalUsedTabs; }
			set { m_nTotalUsedTabs = value; UpdateStepIndicators(); }
		}

		/// <summary>
		/// Sets how many steps the page nTab (1-based) covers; the step indicators then read "Step n of total".
		/// </summary>
		protected void SetNoOfStepsOnThisTab(int nTab, int nSteps)
		{
			m_nStepsOnTab[nTab] = nSteps;
			UpdateStepIndicators();
		}

		private void UpdateStepIndicators()
		{
			// The leading null lines each indicator up with its page; pages 7 to 10 have no
			// indicator, so their counts add to the total but are shown nowhere.
			Label[] indicators = { null, lblStepIndicator1, lblStepIndicator2, lblStepIndicator3, lblStepIndicator4, lblStepIndicator5, lblStepIndicator6 };
			int nTotal = 0;
			for (int i = 1; i <= m_nTotalUsedTabs && i < m_nStepsOnTab.Length; i++)
				nTotal += m_nStepsOnTab[i];
			int nFirst = 1;
			// Example: counts 1, 2 and 1 on pages 1 to 3 with TotalUsedTabs 3 give a total of 4
			// and the texts Step 1 of 4, Steps 2-3 of 4 and Step 4 of 4; pages 4 to 6 stay blank.
			for (int i = 1; i < indicators.Length; i++)
			{
				int nSteps = m_nStepsOnTab[i];
				if (nSteps <= 0 || i > m_nTotalUsedTabs)
					indicators[i].Text = "";
				else if (nSteps == 1)
					indicators[i].Text = "Step " + nFirst + " of " + nTotal;
				else
					indicators[i].Text = "Steps " + nFirst + "-" + (nFirst + nSteps - 1) + " of " + nTotal;
				nFirst += Math.Max(nSteps, 0);
			}
		}

		private TabPage NewPage(Label subject, Label details, Label extra)
		{
			TabPage page = new TabPage();
			subject.Font = new Font(Control.DefaultFont, FontStyle.Bold);
			subject.SetBounds(8, 8, 400, 18);
			details.SetBounds(8, 30, 560, 32);
			page.Controls.Add(subject);
			page.Controls.Add(details);
			if (extra != null)
			{
				extra.SetBounds(440, 8, 128, 18);
				extra.TextAlign = ContentAlignment.TopRight;
				page.Controls.Add(extra);
			}
			return page;
		}

		/// <summary>
		/// Setting both Cancel's DialogResult and the form's CancelButton lets Escape close the
		/// form as DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			lblSubject1 = new Label(); lblSubject2 = new Label(); lblSubject3 = new Label(); lblSubject4 = new Label(); lblSubject5 = new Label();
			lblSubject6 = new Label(); lblSubject7 = new Label(); lblSubject8 = new Label(); lblSubject9 = new Label(); lblSubject10 = new Label();
			lblDetails1 = new Label(); lblDetails2 = new Label(); lblDetails3 = new Label(); lblDetails4 = new Label(); lblDetails5 = new Label();
			lblDetails6 = new Label(); lblDetails7 = new Label(); lblDetails8 = new Label(); lblDetails9 = new Label(); lblDetails10 = new Label();
			lblStepIndicator1 = new Label(); lblStepIndicator2 = new Label(); lblStepIndicator3 = new Label();
			lblStepIndicator4 = new Label(); lblStepIndicator5 = new Label(); lblStepIndicator6 = new Label();
			label1 = new Label(); label2 = new Label(); label3 = new Label(); label4 = new Label();

			WtTabPage1 = NewPage(lblSubject1, lblDetails1, lblStepIndicator1);
			WtTabPage2 = NewPage(lblSubject2, lblDetails2, lblStepIndicator2);
			WtTabPage3 = NewPage(lblSubject3, lblDetails3, lblStepIndicator3);
			WtTabPage4 = NewPage(lblSubject4, lblDetails4, lblStepIndicator4);
			WtTabPage5 = NewPage(lblSubject5, lblDetails5, lblStepIndicator5);
			WtTabPage6 = NewPage(lblSubject6, lblDetails6, lblStepIndicator6);
			WtTabPage7 = NewPage(lblSubject7, lblDetails7, label1);
			WtTabPage8 = NewPage(lblSubject8, lblDetails8, label2);
			WtTabPage9 = NewPage(lblSubject9, lblDetails9, label3);
			WtTabPage10 = NewPage(lblSubject10, lblDetails10, label4);

			WtTabControl = new TabControl();
			WtTabControl.SetBounds(0, 0, 584, 360);
			WtTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			WtTabControl.TabPages.AddRange(new TabPage[] { WtTabPage1, WtTabPage2, WtTabPage3, WtTabPage4, WtTabPage5,
				WtTabPage6, WtTabPage7, WtTabPage8, WtTabPage9, WtTabPage10 });

			pictureBox1 = new PictureBox();
			pictureBox1.SetBounds(8, 366, 32, 32);
			pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;

			WtHelpButton = new Button();
			WtHelpButton.Text = "Help";
			WtHelpButton.SetBounds(248, 370, 75, 23);
			WtBackButton = new Button();
			WtBackButton.Text = "< Back";
			WtBackButton.SetBounds(329, 370, 75, 23);
			WtNextButton = new Button();
			WtNextButton.Text = "Next >";
			WtNextButton.SetBounds(410, 370, 75, 23);
			WtCancelButton = new Button();
			WtCancelButton.Text = "Cancel";
			WtCancelButton.DialogResult = DialogResult.Cancel;
			WtCancelButton.SetBounds(497, 370, 75, 23);
			foreach (Button btn in new Button[] { WtHelpButton, WtBackButton, WtNextButton, WtCancelButton })
				btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			statusBarPanel1 = new StatusBarPanel();
			statusBarPanel1.AutoSize = StatusBarPanelAutoSize.Spring;
			statusBarPanel2 = new StatusBarPanel();
			WizardStatusBar = new StatusBar();
			WizardStatusBar.ShowPanels = true;
			WizardStatusBar.Panels.AddRange(new StatusBarPanel[] { statusBarPanel1, statusBarPanel2 });

			this.CancelButton = WtCancelButton;
			this.ClientSize = new Size(584, 424);
			this.Controls.AddRange(new Control[] { WtTabControl, pictureBox1, WtHelpButton, WtBackButton, WtNextButton, WtCancelButton, WizardStatusBar });
			this.StartPosition = FormStartPosition.CenterScreen;
		}
	}
}
