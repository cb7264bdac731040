namespace Pelmevia.NorlaNor
{
	partial class FormActivateLicense
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnActivateLater = new System.Windows.Forms.Button();
			this.WtSeparator = new System.Windows.Forms.GroupBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.link = new System.Windows.Forms.LinkLabel();
			this.txtDaysLeft = new System.Windows.Forms.TextBox();
			this.lblDaysLeft = new System.Windows.Forms.Label();
			this.groupActivation = new System.Windows.Forms.GroupBox();
			this.txtActivatedKey = new System.Windows.Forms.MaskedTextBox();
			this.grpSerial = new System.Windows.Forms.GroupBox();
			this.txtSerialNo = new System.Windows.Forms.TextBox();
			this.lblLinkInfo = new System.Windows.Forms.Label();
			this.lblDaysLeftInfo = new System.Windows.Forms.Label();
			this.btnActivateProduct = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			this.groupActivation.SuspendLayout();
			this.grpSerial.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnHelp
			// 
			this.btnHelp.Location = new System.Drawing.Point(13, 352);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(75, 23);
			this.btnHelp.TabIndex = 0;
			this.btnHelp.Text = "**&Help";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnActivateLater
			// 
			this.btnActivateLater.Location = new System.Drawing.Point(334, 352);
			this.btnActivateLater.Name = "btnActivateLater";
			this.btnActivateLater.Size = new System.Drawing.Size(109, 23);
			this.btnActivateLater.TabIndex = 2;
			this.btnActivateLater.Text = "**Activate &Later";
			this.btnActivateLater.UseVisualStyleBackColor = true;
			this.btnActivateLater.Click += new System.EventHandler(this.btnActivateLater_Click);
			// 
			// WtSeparator
			// 
			this.WtSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.WtSeparator.Location = new System.Drawing.Point(13, 344);
			this.WtSeparator.Name = "WtSeparator";
			this.WtSeparator.Size = new System.Drawing.Size(430, 2);
			this.WtSeparator.TabIndex = 21;
			this.WtSeparator.TabStop = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(12, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(431, 177);
			this.pictureBox1.TabIndex = 22;
			this.pictureBox1.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.link);
			this.panel1.Controls.Add(this.txtDaysLeft);
			this.panel1.Controls.Add(this.lblDaysLeft);
			this.panel1.Controls.Add(this.groupActivation);
			this.panel1.Controls.Add(this.grpSerial);
			this.panel1.Controls.Add(this.lblLinkInfo);
			this.panel1.Controls.Add(this.lblDaysLeftInfo);
			this.panel1.Location = new System.Drawing.Point(13, 180);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(431, 158);
			this.panel1.TabIndex = 23;
			// 
			// link
			// 
			this.link.AutoSize = true;
			this.link.Location = new System.Drawing.Point(90, 87);
			this.link.Name = "link";
			this.link.Size = new System.Drawing.Size(250, 13);
			this.link.TabIndex = 9;
			this.link.TabStop = true;
			this.link.Text = "http://www.vendor-registration.example/register/register.asp";
			this.link.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_LinkClicked);
			// 
			// txtDaysLeft
			// 
			this.txtDaysLeft.Location = new System.Drawing.Point(214, 27);
			this.txtDaysLeft.Name = "txtDaysLeft";
			this.txtDaysLeft.ReadOnly = true;
			this.txtDaysLeft.Size = new System.Drawing.Size(39, 20);
			this.txtDaysLeft.TabIndex = 1;
			this.txtDaysLeft.Text = "5";
			// 
			// lblDaysLeft
			// 
			this.lblDaysLeft.Location = new System.Drawing.Point(118, 30);
			this.lblDaysLeft.Name = "lblDaysLeft";
			this.lblDaysLeft.Size = new System.Drawing.Size(90, 13);
			this.lblDaysLeft.TabIndex = 8;
			this.lblDaysLeft.Text = "**Days remaining:";
			this.lblDaysLeft.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// groupActivation
			// 
			this.groupActivation.Controls.Add(this.txtActivatedKey);
			this.groupActivation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.groupActivation.Location = new System.Drawing.Point(268, 110);
			this.groupActivation.Name = "groupActivation";
			this.groupActivation.Size = new System.Drawing.Size(160, 43);
			this.groupActivation.TabIndex = 7;
			this.groupActivation.TabStop = false;
			this.groupActivation.Text = "**Activation";
			// 
			// txtActivatedKey
			// 
			this.txtActivatedKey.AsciiOnly = true;
			this.txtActivatedKey.BeepOnError = true;
			this.txtActivatedKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtActivatedKey.Location = new System.Drawing.Point(4, 15);
			this.txtActivatedKey.Mask = "####-#####-#####-#####";
			this.txtActivatedKey.Name = "txtActivatedKey";
			this.txtActivatedKey.Size = new System.Drawing.Size(151, 23);
			this.txtActivatedKey.TabIndex = 1;
			// 
			// grpSerial
			// 
			this.grpSerial.Controls.Add(this.txtSerialNo);
			this.grpSerial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grpSerial.Location = new System.Drawing.Point(4, 110);
			this.grpSerial.Name = "grpSerial";
			this.grpSerial.Size = new System.Drawing.Size(160, 43);
			this.grpSerial.TabIndex = 6;
			this.grpSerial.TabStop = false;
			this.grpSerial.Text = "**Serial Number";
			// 
			// txtSerialNo
			// 
			this.txtSerialNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtSerialNo.Location = new System.Drawing.Point(4, 15);
			this.txtSerialNo.Name = "txtSerialNo";
			this.txtSerialNo.ReadOnly = true;
			this.txtSerialNo.Size = new System.Drawing.Size(151, 23);
			this.txtSerialNo.TabIndex = 0;
			this.txtSerialNo.Text = "0000-00000-00000-00000";
			// 
			// lblLinkInfo
			// 
			this.lblLinkInfo.AutoSize = true;
			this.lblLinkInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblLinkInfo.Location = new System.Drawing.Point(44, 69);
			this.lblLinkInfo.Name = "lblLinkInfo";
			this.lblLinkInfo.Size = new System.Drawing.Size(342, 13);
			this.lblLinkInfo.TabIndex = 5;
			this.lblLinkInfo.Text = "A valid activation key is provided upon registration of the Serial Number";
			// 
			// lblDaysLeftInfo
			// 
			this.lblDaysLeftInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.lblDaysLeftInfo.Location = new System.Drawing.Point(23, 5);
			this.lblDaysLeftInfo.Name = "lblDaysLeftInfo";
			this.lblDaysLeftInfo.Size = new System.Drawing.Size(384, 28);
			this.lblDaysLeftInfo.TabIndex = 2;
			this.lblDaysLeftInfo.Text = "**There are 5 days left to evaluate the product before activation will be required.";
			// 
			// btnActivateProduct
			// 
			this.btnActivateProduct.Location = new System.Drawing.Point(219, 352);
			this.btnActivateProduct.Name = "btnActivateProduct";
			this.btnActivateProduct.Size = new System.Drawing.Size(109, 23);
			this.btnActivateProduct.TabIndex = 24;
			this.btnActivateProduct.Text = "**Activate &Now";
			this.btnActivateProduct.UseVisualStyleBackColor = true;
			this.btnActivateProduct.Click += new System.EventHandler(this.btnActivateProduct_Click);
			// 
			// FormActivateLicense
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(453, 382);
			this.Controls.Add(this.btnActivateProduct);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.WtSeparator);
			this.Controls.Add(this.btnActivateLater);
			this.Controls.Add(this.btnHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormActivateLicense";
			this.Text = "**CyvaVik Activation";
			this.Load += new System.EventHandler(this.FormActivateLicense_Load);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupActivation.ResumeLayout(false);
			this.groupActivation.PerformLayout();
			this.grpSerial.ResumeLayout(false);
			this.grpSerial.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Button btnActivateLater;
		private System.Windows.Forms.GroupBox WtSeparator;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.MaskedTextBox txtActivatedKey;
		private System.Windows.Forms.Label lblDaysLeftInfo;
		private System.Windows.Forms.Label lblLinkInfo;
		private System.Windows.Forms.Button btnActivateProduct;
		private System.Windows.Forms.GroupBox grpSerial;
		private System.Windows.Forms.TextBox txtSerialNo;
		private System.Windows.Forms.Label lblDaysLeft;
		private System.Windows.Forms.GroupBox groupActivation;
		private System.Windows.Forms.TextBox txtDaysLeft;
		private System.Windows.Forms.LinkLabel link;
	}
}
