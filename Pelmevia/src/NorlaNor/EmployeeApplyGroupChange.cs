/*
 * A fixed-size modal dialog that shows an explanatory text and lets the user pick how many prior
 * pay periods, from 0 to 52, a group change should apply to. Its single button closes it with
 * DialogResult.OK. Callers replace the text through Label1Text and read the chosen count from the
 * public numPP after the dialog closes.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
    public class EmployeeApplyGroupChange : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bynOK;
        /// <summary>
        /// Public so the caller can read Value directly; the range runs from the default Minimum of
        /// 0 up to the Maximum of 52.
        /// </summary>
        public System.Windows.Forms.NumericUpDown numPP;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmployeeApplyGroupChange));
            this.label1 = new System.Windows.Forms.Label();
            this.numPP = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.bynOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numPP)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(268, 88);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // numPP
            // 
            this.numPP.Location = new System.Drawing.Point(182, 98);
            this.numPP.Maximum = new decimal(new int[] {
            52,
            0,
            0,
            0});
            this.numPP.Name = "numPP";
            this.numPP.Size = new System.Drawing.Size(70, 20);
            this.numPP.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(26, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Apply To Prior Pay Periods:";
            // 
            // bynOK
            // 
            this.bynOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bynOK.Location = new System.Drawing.Point(108, 144);
            this.bynOK.Name = "bynOK";
            this.bynOK.Size = new System.Drawing.Size(75, 23);
            this.bynOK.TabIndex = 3;
            this.bynOK.Text = "OK";
            this.bynOK.UseVisualStyleBackColor = true;
            // 
            // EmployeeApplyGroupChange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 183);
            this.Controls.Add(this.bynOK);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numPP);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EmployeeApplyGroupChange";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Group Change";
            ((System.ComponentModel.ISupportInitialize)(this.numPP)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public EmployeeApplyGroupChange()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the resource-loaded explanatory text, so set it after construction and before
        /// showing the dialog.
        /// </summary>
        public string Label1Text
        {
            get
            {
                return label1.Text;
            }
            set
            {
                label1.Text = value;
            }
        }
    }
}
