namespace Pelmevia.NorlaNor
{
    partial class About
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnDone = new System.Windows.Forms.Button();
            this.lblCopyright = new System.Windows.Forms.Label();
            this.tbLicenseKey = new System.Windows.Forms.TextBox();
            this.btnLicense = new System.Windows.Forms.Button();
            this.pbPicture = new System.Windows.Forms.PictureBox();
            this.gbLicense = new System.Windows.Forms.GroupBox();
            this.btnManageLicenses = new System.Windows.Forms.Button();
            this.lblManagersUsed = new System.Windows.Forms.Label();
            this.tbManagersUsed = new System.Windows.Forms.TextBox();
            this.tbEmployeesUsed = new System.Windows.Forms.TextBox();
            this.lblEmployeesUsed = new System.Windows.Forms.Label();
            this.lblLicenseKey = new System.Windows.Forms.Label();
            this.tbEmployeesAllowed = new System.Windows.Forms.TextBox();
            this.lblManagersAllowed = new System.Windows.Forms.Label();
            this.lblEmployeesAllowed = new System.Windows.Forms.Label();
            this.tbManagersAllowed = new System.Windows.Forms.TextBox();
            this.gbVersion = new System.Windows.Forms.GroupBox();
            this.btnClip = new System.Windows.Forms.Button();
            this.tbServerVersion = new System.Windows.Forms.TextBox();
            this.lblServerVersion = new System.Windows.Forms.Label();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.lblServer = new System.Windows.Forms.Label();
            this.tbDatabaseVersion = new System.Windows.Forms.TextBox();
            this.lblDatabaseVersion = new System.Windows.Forms.Label();
            this.tbApplicationVersion = new System.Windows.Forms.TextBox();
            this.lblApplicationVersion = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbPicture)).BeginInit();
            this.gbLicense.SuspendLayout();
            this.gbVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDone
            // 
            this.btnDone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDone.Location = new System.Drawing.Point(156, 450);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 0;
            this.btnDone.Text = "** &Done";
            this.btnDone.UseVisualStyleBackColor = true;

            // 
            // lblCopyright
            // 
            this.lblCopyright.Location = new System.Drawing.Point(1, 131);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new System.Drawing.Size(374, 13);
            this.lblCopyright.TabIndex = 1;
            this.lblCopyright.Text = "Copyright Fernhill Software 2004-2009";
            this.lblCopyright.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCopyright.Click += new System.EventHandler(this.lblCopyright_Click);
            // 
            // tbLicenseKey
            // 
            this.tbLicenseKey.Location = new System.Drawing.Point(11, 32);
            this.tbLicenseKey.Name = "tbLicenseKey";
            this.tbLicenseKey.ReadOnly = true;
            this.tbLicenseKey.Size = new System.Drawing.Size(171, 20);
            this.tbLicenseKey.TabIndex = 2;
            // 
            // btnLicense
            // 
            this.btnLicense.Location = new System.Drawing.Point(196, 31);
            this.btnLicense.Name = "btnLicense";
            this.btnLicense.Size = new System.Drawing.Size(171, 21);
            this.btnLicense.TabIndex = 3;
            this.btnLicense.Text = "** &View License Agrement";
            this.btnLicense.UseVisualStyleBackColor = true;
            this.btnLicense.Click += new System.EventHandler(this.btnLicense_Click);
            // 
            // pbPicture
            // 
            this.pbPicture.Location = new System.Drawing.Point(1, 1);
            this.pbPicture.Name = "pbPicture";
            this.pbPicture.Size = new System.Drawing.Size(381, 127);
            this.pbPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPicture.TabIndex = 4;
            this.pbPicture.TabStop = false;
            // 
            // gbLicense
            // 
            this.gbLicense.Controls.Add(this.btnManageLicenses);
            this.gbLicense.Controls.Add(this.lblManagersUsed);
            this.gbLicense.Controls.Add(this.tbManagersUsed);
            this.gbLicense.Controls.Add(this.tbEmployeesUsed);
            this.gbLicense.Controls.Add(this.lblEmployeesUsed);
            this.gbLicense.Controls.Add(this.lblLicenseKey);
            this.gbLicense.Controls.Add(this.tbEmployeesAllowed);
            this.gbLicense.Controls.Add(this.lblManagersAllowed);
            this.gbLicense.Controls.Add(this.btnLicense);
            this.gbLicense.Controls.Add(this.lblEmployeesAllowed);
            this.gbLicense.Controls.Add(this.tbManagersAllowed);
            this.gbLicense.Controls.Add(this.tbLicenseKey);
            this.gbLicense.Location = new System.Drawing.Point(4, 147);
            this.gbLicense.Name = "gbLicense";
            this.gbLicense.Size = new System.Drawing.Size(371, 165);
            this.gbLicense.TabIndex = 5;
            this.gbLicense.TabStop = false;
            this.gbLicense.Text = "** License Details ";
            this.gbLicense.Enter += new System.EventHandler(this.gbLicense_Enter);
            // 
            // btnManageLicenses
            // 
            this.btnManageLicenses.Location = new System.Drawing.Point(105, 137);
            this.btnManageLicenses.Name = "btnManageLicenses";
            this.btnManageLicenses.Size = new System.Drawing.Size(160, 22);
            this.btnManageLicenses.TabIndex = 14;
            this.btnManageLicenses.Text = "** &Manage Licenses";
            this.btnManageLicenses.UseVisualStyleBackColor = true;
            this.btnManageLicenses.Click += new System.EventHandler(this.btnManageLicenses_Click);
            // 
            // lblManagersUsed
            // 
            this.lblManagersUsed.AutoSize = true;
            this.lblManagersUsed.Location = new System.Drawing.Point(196, 95);
            this.lblManagersUsed.Name = "lblManagersUsed";
            this.lblManagersUsed.Size = new System.Drawing.Size(93, 13);
            this.lblManagersUsed.TabIndex = 13;
            this.lblManagersUsed.Text = "** Managers Used";
            // 
            // tbManagersUsed
            // 
            this.tbManagersUsed.Location = new System.Drawing.Point(196, 112);
            this.tbManagersUsed.Name = "tbManagersUsed";
            this.tbManagersUsed.ReadOnly = true;
            this.tbManagersUsed.Size = new System.Drawing.Size(171, 20);
            this.tbManagersUsed.TabIndex = 12;
            // 
            // tbEmployeesUsed
            // 
            this.tbEmployeesUsed.Location = new System.Drawing.Point(11, 112);
            this.tbEmployeesUsed.Name = "tbEmployeesUsed";
            this.tbEmployeesUsed.ReadOnly = true;
            this.tbEmployeesUsed.Size = new System.Drawing.Size(171, 20);
            this.tbEmployeesUsed.TabIndex = 11;
            // 
            // lblEmployeesUsed
            // 
            this.lblEmployeesUsed.AutoSize = true;
            this.lblEmployeesUsed.Location = new System.Drawing.Point(11, 95);
            this.lblEmployeesUsed.Name = "lblEmployeesUsed";
            this.lblEmployeesUsed.Size = new System.Drawing.Size(94, 13);
            this.lblEmployeesUsed.TabIndex = 10;
            this.lblEmployeesUsed.Text = "**Employees Used";
            // 
            // lblLicenseKey
            // 
            this.lblLicenseKey.AutoSize = true;
            this.lblLicenseKey.Location = new System.Drawing.Point(11, 15);
            this.lblLicenseKey.Name = "lblLicenseKey";
            this.lblLicenseKey.Size = new System.Drawing.Size(76, 13);
            this.lblLicenseKey.TabIndex = 9;
            this.lblLicenseKey.Text = "** License Key";
            // 
            // tbEmployeesAllowed
            // 
            this.tbEmployeesAllowed.Location = new System.Drawing.Point(11, 72);
            this.tbEmployeesAllowed.Name = "tbEmployeesAllowed";
            this.tbEmployeesAllowed.ReadOnly = true;
            this.tbEmployeesAllowed.Size = new System.Drawing.Size(171, 20);
            this.tbEmployeesAllowed.TabIndex = 8;
            // 
            // lblManagersAllowed
            // 
            this.lblManagersAllowed.AutoSize = true;
            this.lblManagersAllowed.Location = new System.Drawing.Point(196, 55);
            this.lblManagersAllowed.Name = "lblManagersAllowed";
            this.lblManagersAllowed.Size = new System.Drawing.Size(105, 13);
            this.lblManagersAllowed.TabIndex = 7;
            this.lblManagersAllowed.Text = "** Managers Allowed";
            // 
            // lblEmployeesAllowed
            // 
            this.lblEmployeesAllowed.AutoSize = true;
            this.lblEmployeesAllowed.Location = new System.Drawing.Point(11, 55);
            this.lblEmployeesAllowed.Name = "lblEmployeesAllowed";
            this.lblEmployeesAllowed.Size = new System.Drawing.Size(109, 13);
            this.lblEmployeesAllowed.TabIndex = 6;
            this.lblEmployeesAllowed.Text = "** Employees Allowed";
            // 
            // tbManagersAllowed
            // 
            this.tbManagersAllowed.Location = new System.Drawing.Point(196, 72);
            this.tbManagersAllowed.Name = "tbManagersAllowed";
            this.tbManagersAllowed.ReadOnly = true;
            this.tbManagersAllowed.Size = new System.Drawing.Size(171, 20);
            this.tbManagersAllowed.TabIndex = 3;
            // 
            // gbVersion
            // 
            this.gbVersion.Controls.Add(this.btnClip);
            this.gbVersion.Controls.Add(this.tbServerVersion);
            this.gbVersion.Controls.Add(this.lblServerVersion);
            this.gbVersion.Controls.Add(this.tbServer);
            this.gbVersion.Controls.Add(this.lblServer);
            this.gbVersion.Controls.Add(this.tbDatabaseVersion);
            this.gbVersion.Controls.Add(this.lblDatabaseVersion);
            this.gbVersion.Controls.Add(this.tbApplicationVersion);
            this.gbVersion.Controls.Add(this.lblApplicationVersion);
            this.gbVersion.Location = new System.Drawing.Point(4, 318);
            this.gbVersion.Name = "gbVersion";
            this.gbVersion.Size = new System.Drawing.Size(371, 126);
            this.gbVersion.TabIndex = 6;
            this.gbVersion.TabStop = false;
            this.gbVersion.Text = "Version Details";
            // 
            // btnClip
            // 
            this.btnClip.Location = new System.Drawing.Point(105, 96);
            this.btnClip.Name = "btnClip";
            this.btnClip.Size = new System.Drawing.Size(160, 23);
            this.btnClip.TabIndex = 7;
            this.btnClip.Text = "** &Copy Settings to Clipboard";
            this.btnClip.UseVisualStyleBackColor = true;
            this.btnClip.Click += new System.EventHandler(this.btnClip_Click);
            // 
            // tbServerVersion
            // 
            this.tbServerVersion.Location = new System.Drawing.Point(196, 71);
            this.tbServerVersion.Name = "tbServerVersion";
            this.tbServerVersion.ReadOnly = true;
            this.tbServerVersion.Size = new System.Drawing.Size(171, 20);
            this.tbServerVersion.TabIndex = 17;
            // 
            // lblServerVersion
            // 
            this.lblServerVersion.AutoSize = true;
            this.lblServerVersion.Location = new System.Drawing.Point(196, 55);
            this.lblServerVersion.Name = "lblServerVersion";
            this.lblServerVersion.Size = new System.Drawing.Size(87, 13);
            this.lblServerVersion.TabIndex = 16;
            this.lblServerVersion.Text = "** Server Version";
            // 
            // tbServer
            // 
            this.tbServer.Location = new System.Drawing.Point(11, 71);
            this.tbServer.Name = "tbServer";
            this.tbServer.ReadOnly = true;
            this.tbServer.Size = new System.Drawing.Size(171, 20);
            this.tbServer.TabIndex = 15;
            // 
            // lblServer
            // 
            this.lblServer.AutoSize = true;
            this.lblServer.Location = new System.Drawing.Point(11, 55);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new System.Drawing.Size(49, 13);
            this.lblServer.TabIndex = 14;
            this.lblServer.Text = "** Server";
            // 
            // tbDatabaseVersion
            // 
            this.tbDatabaseVersion.Location = new System.Drawing.Point(196, 32);
            this.tbDatabaseVersion.Name = "tbDatabaseVersion";
            this.tbDatabaseVersion.ReadOnly = true;
            this.tbDatabaseVersion.Size = new System.Drawing.Size(171, 20);
            this.tbDatabaseVersion.TabIndex = 13;
            // 
            // lblDatabaseVersion
            // 
            this.lblDatabaseVersion.AutoSize = true;
            this.lblDatabaseVersion.Location = new System.Drawing.Point(196, 16);
            this.lblDatabaseVersion.Name = "lblDatabaseVersion";
            this.lblDatabaseVersion.Size = new System.Drawing.Size(99, 13);
            this.lblDatabaseVersion.TabIndex = 12;
            this.lblDatabaseVersion.Text = "**Database Version";
            // 
            // tbApplicationVersion
            // 
            this.tbApplicationVersion.Location = new System.Drawing.Point(11, 32);
            this.tbApplicationVersion.Name = "tbApplicationVersion";
            this.tbApplicationVersion.ReadOnly = true;
            this.tbApplicationVersion.Size = new System.Drawing.Size(171, 20);
            this.tbApplicationVersion.TabIndex = 11;
            // 
            // lblApplicationVersion
            // 
            this.lblApplicationVersion.AutoSize = true;
            this.lblApplicationVersion.Location = new System.Drawing.Point(11, 16);
            this.lblApplicationVersion.Name = "lblApplicationVersion";
            this.lblApplicationVersion.Size = new System.Drawing.Size(108, 13);
            this.lblApplicationVersion.TabIndex = 10;
            this.lblApplicationVersion.Text = "** Application Version";
            // 
            // About
            // 
            this.AcceptButton = this.btnDone;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnDone;
            this.ClientSize = new System.Drawing.Size(380, 480);
            this.Controls.Add(this.gbVersion);
            this.Controls.Add(this.gbLicense);
            this.Controls.Add(this.pbPicture);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.btnDone);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "** About";
            this.Load += new System.EventHandler(this.About_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.About_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.pbPicture)).EndInit();
            this.gbLicense.ResumeLayout(false);
            this.gbLicense.PerformLayout();
            this.gbVersion.ResumeLayout(false);
            this.gbVersion.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.Label lblCopyright;
        private System.Windows.Forms.TextBox tbLicenseKey;
        private System.Windows.Forms.Button btnLicense;
        private System.Windows.Forms.PictureBox pbPicture;
        private System.Windows.Forms.GroupBox gbLicense;
        private System.Windows.Forms.TextBox tbEmployeesAllowed;
        private System.Windows.Forms.Label lblManagersAllowed;
        private System.Windows.Forms.Label lblEmployeesAllowed;
        private System.Windows.Forms.TextBox tbManagersAllowed;
        private System.Windows.Forms.Label lblLicenseKey;
        private System.Windows.Forms.GroupBox gbVersion;
        private System.Windows.Forms.TextBox tbServerVersion;
        private System.Windows.Forms.Label lblServerVersion;
        private System.Windows.Forms.TextBox tbServer;
        private System.Windows.Forms.Label lblServer;
        private System.Windows.Forms.TextBox tbDatabaseVersion;
        private System.Windows.Forms.Label lblDatabaseVersion;
        private System.Windows.Forms.TextBox tbApplicationVersion;
        private System.Windows.Forms.Label lblApplicationVersion;
        private System.Windows.Forms.Label lblManagersUsed;
        private System.Windows.Forms.TextBox tbManagersUsed;
        private System.Windows.Forms.TextBox tbEmployeesUsed;
        private System.Windows.Forms.Label lblEmployeesUsed;
        private System.Windows.Forms.Button btnManageLicenses;
        private System.Windows.Forms.Button btnClip;
    }
}
