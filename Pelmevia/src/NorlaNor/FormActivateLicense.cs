/*
 * Shows the evaluation days left and the first licence serial from Members.m_StartupPacket, and
 * lets the user either enter an activation key or defer activation. AllowPass is the outcome a
 * caller reads once the dialog closes. Deferring sets it true, and so does a key that
 * Members.m_RemoteObject.ProcessActivationRequest accepts. A rejected key sets it false and keeps
 * the dialog open. The Load handler applies localized texts first, then the day count, branding
 * image and title, and the serial; Enter, F1 and Escape map to the defer, help and cancel actions.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using Pelmevia.Resources;
using Pelmevia.Utility;
using CyvaVik;

namespace Pelmevia.NorlaNor
{
	public partial class FormActivateLicense : Form
    {
		#region Class Properties
		bool m_bAllow;
		/// <summary>
		/// Escape or the title-bar close leave this false, since every path that sets it true also
		/// closes the form.
		/// </summary>
		public bool AllowPass
		{
			get { return m_bAllow; }
			set { m_bAllow = value; }
		} 
		#endregion
		
#region Constructor
		public FormActivateLicense()
        {
            InitializeComponent();
        } 
#endregion

#region Private Methods

		private void LoadLanguageStrings()
		{
			//========================================================================                
			this.lblDaysLeftInfo.Text = WtLanguageStrings.LBL_INFODAYSLEFT;
            this.lblDaysLeft.Text = WtLanguageStrings.LBL_DAYSLEFT;
            this.lblLinkInfo.Text = WtLanguageStrings.LBL_LINKINFO;
            this.link.Text = WtLanguageStrings.LBL_LINK_URL;
            this.grpSerial.Text = WtLanguageStrings.LBL_GROUP_SERIAL;
            this.groupActivation.Text = WtLanguageStrings.LBL_GROUP_ACTIVATION;
            this.btnHelp.Text = WtLanguageStrings.BTNHELP;
            this.btnActivateProduct.Text = WtLanguageStrings.BTN_ACTIVATENOW;
            this.btnActivateLater.Text = WtLanguageStrings.BTN_ACTIVATENOW;
            this.btnActivateLater.Text = WtLanguageStrings.BTN_ACTIVATELATER;
            
		}

#endregion

#region Form Event Handlers
		private void FormActivateLicense_Load(object sender, EventArgs e)
		{
			Icon = WtIcons.App;
			//========================================================================
			LoadLanguageStrings();
			//========================================================================
			
			txtActivatedKey.Focus();



            CenterToParent();

            //========================================================================
            int nLeft = Members.m_StartupPacket.nPassID;
            
            // Clamps negative counts to zero, e.g. -3 shows as 0; with zero days the defer button
            // is disabled, so only an accepted key can set AllowPass.
            int nDaysLeft = (nLeft > 0) ? nLeft : 0;
            txtDaysLeft.Text = nDaysLeft.ToString();
            if (nDaysLeft == 0)
            {
                btnActivateLater.Enabled = false;
            }
			//========================================================================

			if (Members.IsESI)
			{
				this.pictureBox1.Image = WtImages.ESI_activation_screen_art;
				Text = "ESI TimeLine Activation";
			}
			else
			{
				this.pictureBox1.Image = WtImages.activation_screen_art;
				Text = "CyvaVik Activation";
			}
			//========================================================================
			if (Members.m_StartupPacket.oLicenceKeys.Count > 0)
			{
				this.txtSerialNo.Text = (string)Members.m_StartupPacket.oLicenceKeys[0];
			}

		}


		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool bProcessed = false;
			// Enter presses the defer button; PerformClick does nothing while that button is
			// disabled, so Enter has no effect once the evaluation days reach zero.
			if (keyData == Keys.Return)
			{
				bProcessed = true;
				btnActivateLater.PerformClick();
			}
            else if (keyData == Keys.F1)
            {
                bProcessed = true;
                btnHelp.PerformClick();
            }
			else if (keyData == Keys.Escape)
			{
				DialogResult = DialogResult.Cancel;
				Close();
				bProcessed = true;
			}

			if (!bProcessed)
				bProcessed = base.ProcessDialogKey(keyData);

			return bProcessed;
		} 
		#endregion

		#region Command Button Click Event Handlers
		private void btnHelp_Click(object sender, EventArgs e)
        {
            WaspHelp.ShowHelpTopic(2);
        }

        private void btnActivateLater_Click(object sender, EventArgs e)
        {
            AllowPass = true;
            this.Close();
        }

        private void btnActivateProduct_Click(object sender, EventArgs e)
        {
            // With the mask's default text format the key is passed with its hyphens, as in
            // 1234-12345-12345-12345.
            if (Members.m_RemoteObject.ProcessActivationRequest(this.txtActivatedKey.Text))
            {
                AllowPass = true;
                this.Close();
            }
            else
            {
                MessageBox.Show(WtLanguageStrings.MSG_INVALID_ACTIVATIONKEY,
							   Text,
                               MessageBoxButtons.OK,MessageBoxIcon.Error);
                AllowPass = false;
            }
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the registration page with the serial appended as the serialno query
                // value; digits and hyphens pass through escaping unchanged, and a failure to
                // start the browser is only logged.
                Process.Start("IExplore.exe", WtLanguageStrings.LBL_LINK_URL + 
				              "?serialno=" + Uri.EscapeDataString(this.txtSerialNo.Text)); 
            }
            catch (Exception ex)
            {
                WaspLogger.Log(WtLogLevel.Error, ex.Message);
            }
        } 
		#endregion
	}

} 
