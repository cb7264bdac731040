/*
 * Lists the license keys held in the shared startup packet and lets the user add one more. Load
 * fills the list from Members.m_StartupPacket.oLicenceKeys. Add opens a NewLicense dialog, then
 * checks the key's length, its validity on the remote object, duplicates and its product number.
 * An accepted key is written remotely, the packet is replaced and the list reloaded. The Help
 * button and F1 open the same help topic.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelmevia.Utility;
using CyvaVik;

namespace Pelmevia.NorlaNor
{
    /// <summary>
    /// Done is both AcceptButton and CancelButton and carries DialogResult.Cancel, so Enter, Escape
    /// and the button all close the dialog with Cancel. The caller cannot tell from the result
    /// whether a key was added.
    /// </summary>
    public class ManageLicenses : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblLicenses;
        private System.Windows.Forms.ListView lvLicenses;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.GroupBox groupBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.btnDone = new System.Windows.Forms.Button();
            this.lblLicenses = new System.Windows.Forms.Label();
            this.lvLicenses = new System.Windows.Forms.ListView();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDone.Location = new System.Drawing.Point(294, 245);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = "** &Done";
            this.btnDone.UseVisualStyleBackColor = true;
            // 
            // lblLicenses
            // 
            this.lblLicenses.AutoSize = true;
            this.lblLicenses.Location = new System.Drawing.Point(10, 9);
            this.lblLicenses.Name = "lblLicenses";
            this.lblLicenses.Size = new System.Drawing.Size(106, 13);
            this.lblLicenses.TabIndex = 1;
            this.lblLicenses.Text = "** Available Licenses";
            // 
            // lvLicenses
            // 
            this.lvLicenses.Location = new System.Drawing.Point(6, 25);
            this.lvLicenses.Name = "lvLicenses";
            this.lvLicenses.Size = new System.Drawing.Size(363, 204);
            this.lvLicenses.TabIndex = 3;
            this.lvLicenses.UseCompatibleStateImageBehavior = false;
            this.lvLicenses.View = System.Windows.Forms.View.List;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(6, 245);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 23);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "** &Help (F1)";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(135, 245);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(109, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "** &Add License";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(6, 235);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(363, 4);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            // 
            // ManageLicenses
            // 
            this.AcceptButton = this.btnDone;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDone;
            this.ClientSize = new System.Drawing.Size(378, 273);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.lvLicenses);
            this.Controls.Add(this.lblLicenses);
            this.Controls.Add(this.btnDone);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageLicenses";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "** Manage Licenses";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ManageLicenses_HelpRequested);
            this.Load += new System.EventHandler(this.ManageLicenses_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public ManageLicenses()
        {
            InitializeComponent();
        }
        

        private void ManageLicenses_Load(object sender, System.EventArgs e)
        {
            WaspLanguageStringBuilder.GetLanguageStrings(Controls, "LIC");
            
            // This runs after the bulk string load, so this assignment sets the final window
            // title.
            this.Text = Pelmevia.Resources.WtLanguageStrings.LIC_WINDOW_TITLE;
            Icon = Pelmevia.Resources.WtIcons.App;

            LoadLicenses();
        }

        private void LoadLicenses()
        {
            try
            {
                // Clearing first lets btnAdd_Click call LoadLicenses again after a write without
                // listing keys twice.
                lvLicenses.Items.Clear();       // clear the list

                // The count is read from the current Members.m_StartupPacket on each pass, so
                // after the packet is replaced the new one is listed. Keys appear in packet order,
                // one item per entry.
                for (int i = 0; i < Members.m_StartupPacket.oLicenceKeys.Count; i++)
                {
                    // A non-string entry throws here; the catch logs it and closes the dialog.
                    string sLicense = (string)Members.m_StartupPacket.oLicenceKeys[i];
                    lvLicenses.Items.Add(sLicense);
                }
            }
            catch (Exception exc)
            {
                WaspLogger.Log(WtLogLevel.error, "Error loading the licenses: " + exc.Message);
                MessageBox.Show("Error loading the licenses: " + exc.Message, "Error");
                // When this runs from Load, the dialog closes before it is shown.
                Close();
            }
        }


        private void btnHelp_Click(object sender, System.EventArgs e)
        {
            // The button shares the F1 handler, which ignores its arguments.
            ManageLicenses_HelpRequested(null, null);
        }


        private void ManageLicenses_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            WaspHelp.ShowHelpTopic(55);
        }


        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            try
            {

                NewLicense aLicense = new NewLicense();
                aLicense.ShowDialog();
                // The key is read from the text box after the dialog closes, whatever button
                // closed it.
                string sKey = aLicense.tbNewKey.Text;

                // Keys shorter than 19 characters are refused. An empty box, for example after
                // cancelling, shows no message at all.
                if (sKey.Length >= 19)
                {
                    // Only -2, 27, 25 and 26 get special handling below. Any other number from a
                    // valid key is written without a message.
                    int iProductNbr = WtBcKey.GetKeyNumber(sKey, true);
                    // The product number above is computed before this check, so GetKeyNumber runs
                    // even for keys the remote object then rejects.
                    if (Members.m_RemoteObject.ValidLicense(sKey))
                    {
                        bool bReject = false;

                        // check whether the key is already in use
                        for (int i = 0; i < Members.m_StartupPacket.oLicenceKeys.Count; i++)
                        {
                            string sExisting = (string)Members.m_StartupPacket.oLicenceKeys[i];
                            if (sExisting == sKey)
                            {
                                bReject = true;
                                break;
                            }
                        }

                        // The duplicate check comes first, so a key already in use shows only the
                        // duplicate message whatever its product number.
                        if (bReject)
                        {
                            System.Windows.Forms.MessageBox.Show("The license key you entered is already being used.",
                                                                "Duplicate License Key");
                        }
                        else if (iProductNbr == -2)
                        {
                            System.Windows.Forms.MessageBox.Show("The manage license screen only accepts keys that are additional license keys. Additional license keys are license key numbers that begin with 0422.",
                                                                "Invalid License Key");
                            // Setting bReject here is what stops the write below. The branches for
                            // 25 and 26 and for other numbers leave it false.
                            bReject = true;
                        }
                        else if (iProductNbr == 27)
                        {
                            // An additional Admin/Manager key needs nKeyLevel of at least 1.
                            if (Members.m_StartupPacket.nKeyLevel < 1)
                            {
                                System.Windows.Forms.MessageBox.Show("The additional Admin/Manager license key you entered can ONLY be added to the Pro or Enterprise version of this product.",
                                                                    "Invalid License Key");
                                bReject = true;
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("The additional licenses key you entered is valid.",
                                                                    "Valid License Key");
                            }
                        }
                        else if (iProductNbr == 26 || iProductNbr == 25)
                        {
                            // Numbers 25 and 26 are accepted without the nKeyLevel test that
                            // applies to 27.
                            System.Windows.Forms.MessageBox.Show("The license key you entered is a valid product key. It will replace the product key you are currently using.",
                                                                "Valid License Key");
                        }

                        // A write happens for each key that passes validation and is not a
                        // duplicate, unless its number is -2, or 27 with nKeyLevel below 1.
                        if (!bReject)
                        {
                            // The write comes before the packet is fetched, so the fetched packet
                            // can include the new key. If WriteLicense throws, the catch below
                            // skips both the fetch and the reload.
                            Members.m_RemoteObject.WriteLicense(sKey);
                            // The startup packet is fetched again after the write, so the list and
                            // later duplicate checks include the new key.
                            Members.m_StartupPacket = (StartupPacket)Members.m_RemoteObject.GetStartupPacket();
                            LoadLicenses();
                        }
                    }
                    else
                    {
                        // A key that is long enough but fails ValidLicense lands here, and nothing
                        // is written.
                        System.Windows.Forms.MessageBox.Show("The license key you entered is NOT Valid",
                                                            "License Key NOT Valid");
                    }

                }
                else if (sKey.Length > 0)
                {
                    // Lengths 1 to 18 reach this message. Length 0 reaches neither branch, so
                    // nothing is shown.
                    System.Windows.Forms.MessageBox.Show("The license key you entered was not long enough.",
                                                        "License Key NOT Valid");
                }
            }
            catch (Exception exc)
            {
                // Failures from the remote calls are logged and shown, and the dialog stays open.
                WaspLogger.Log(WtLogLevel.error, "Error adding a license: " + exc.Message);
                MessageBox.Show("Error adding a license: " + exc.Message, "Error");
            }
        }
    }
}
