using Pelmevia.Resources;
namespace Pelmevia.NorlaNor
{
    partial class DSTUpdate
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
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DSTUpdate));
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.dtDST_Begin = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.gpSeperator = new System.Windows.Forms.GroupBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.cbTimeZone = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dtDST_ClockAdjust_Begin = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.dtDST_Time_Begin = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.dtDST_ClockAdjust_End = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dtDST_Time_End = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.dtDST_End = new System.Windows.Forms.DateTimePicker();
            this.gridEX = new WtListGrid.WtListGrid();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.buttonFilterGroups = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).BeginInit();
            this.SuspendLayout();
            // 
            // dtDST_Begin
            // 
            this.dtDST_Begin.Location = new System.Drawing.Point(57, 37);
            this.dtDST_Begin.Name = "dtDST_Begin";
            this.dtDST_Begin.Size = new System.Drawing.Size(200, 20);
            this.dtDST_Begin.TabIndex = 0;
            this.dtDST_Begin.Value = new System.DateTime(2008, 4, 15, 12, 0, 0, 0);
            this.dtDST_Begin.ValueChanged += new System.EventHandler(this.dtDST_Begin_ValueChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(59, 52);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(528, 56);
            this.label2.TabIndex = 6;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Location = new System.Drawing.Point(401, 686);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(106, 23);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "&Apply Changes";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gpSeperator
            // 
            this.gpSeperator.Location = new System.Drawing.Point(10, 672);
            this.gpSeperator.Name = "gpSeperator";
            this.gpSeperator.Size = new System.Drawing.Size(576, 8);
            this.gpSeperator.TabIndex = 17;
            this.gpSeperator.TabStop = false;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(513, 686);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "&Exit";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(11, 686);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 8;
            this.buttonHelp.Text = "&Help (F1)";
            this.buttonHelp.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.buttonHelp_HelpRequested);
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // cbTimeZone
            // 
            this.cbTimeZone.FormattingEnabled = true;
            this.cbTimeZone.Location = new System.Drawing.Point(38, 28);
            this.cbTimeZone.Name = "cbTimeZone";
            this.cbTimeZone.Size = new System.Drawing.Size(549, 21);
            this.cbTimeZone.TabIndex = 20;
            this.cbTimeZone.SelectedIndexChanged += new System.EventHandler(this.cbTimeZone_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(59, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(343, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "Select Time Zone. Only time zones assigned to employees will be listed.";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(27, 183);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(188, 17);
            this.radioButton2.TabIndex = 32;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Process Daylight Saving Time End";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new System.Drawing.Point(27, 111);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(191, 17);
            this.radioButton1.TabIndex = 32;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Process Daylight Saving Time Start";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dtDST_ClockAdjust_Begin);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.dtDST_Time_Begin);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.dtDST_Begin);
            this.groupBox2.Location = new System.Drawing.Point(15, 114);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(572, 68);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            // 
            // dtDST_ClockAdjust_Begin
            // 
            this.dtDST_ClockAdjust_Begin.Location = new System.Drawing.Point(363, 38);
            this.dtDST_ClockAdjust_Begin.Name = "dtDST_ClockAdjust_Begin";
            this.dtDST_ClockAdjust_Begin.Size = new System.Drawing.Size(114, 20);
            this.dtDST_ClockAdjust_Begin.TabIndex = 31;
            this.dtDST_ClockAdjust_Begin.Text = "-60";
            this.dtDST_ClockAdjust_Begin.TextChanged += new System.EventHandler(this.dtDST_ClockAdjust_Begin_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(360, 20);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(131, 13);
            this.label9.TabIndex = 32;
            this.label9.Text = "Clock Adjustment (+/-min):";
            // 
            // dtDST_Time_Begin
            // 
            this.dtDST_Time_Begin.Location = new System.Drawing.Point(263, 38);
            this.dtDST_Time_Begin.Name = "dtDST_Time_Begin";
            this.dtDST_Time_Begin.Size = new System.Drawing.Size(94, 20);
            this.dtDST_Time_Begin.TabIndex = 29;
            this.dtDST_Time_Begin.Text = "2 am";
            this.dtDST_Time_Begin.TextChanged += new System.EventHandler(this.dtDST_Time_Begin_TextChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(260, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(33, 13);
            this.label11.TabIndex = 30;
            this.label11.Text = "Time:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(54, 20);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(33, 13);
            this.label10.TabIndex = 28;
            this.label10.Text = "Date:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dtDST_ClockAdjust_End);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.dtDST_Time_End);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.dtDST_End);
            this.groupBox3.Location = new System.Drawing.Point(15, 186);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(572, 68);
            this.groupBox3.TabIndex = 33;
            this.groupBox3.TabStop = false;
            // 
            // dtDST_ClockAdjust_End
            // 
            this.dtDST_ClockAdjust_End.Location = new System.Drawing.Point(363, 40);
            this.dtDST_ClockAdjust_End.Name = "dtDST_ClockAdjust_End";
            this.dtDST_ClockAdjust_End.Size = new System.Drawing.Size(114, 20);
            this.dtDST_ClockAdjust_End.TabIndex = 31;
            this.dtDST_ClockAdjust_End.Text = "60";
            this.dtDST_ClockAdjust_End.TextChanged += new System.EventHandler(this.dtDST_ClockAdjust_End_TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(360, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(117, 13);
            this.label6.TabIndex = 32;
            this.label6.Text = "Clock Adjustment (min):";
            // 
            // dtDST_Time_End
            // 
            this.dtDST_Time_End.Location = new System.Drawing.Point(263, 40);
            this.dtDST_Time_End.Name = "dtDST_Time_End";
            this.dtDST_Time_End.Size = new System.Drawing.Size(94, 20);
            this.dtDST_Time_End.TabIndex = 29;
            this.dtDST_Time_End.Text = "3 am";
            this.dtDST_Time_End.TextChanged += new System.EventHandler(this.dtDST_Time_End_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(260, 22);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(33, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "Time:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(54, 22);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(33, 13);
            this.label8.TabIndex = 28;
            this.label8.Text = "Date:";
            // 
            // dtDST_End
            // 
            this.dtDST_End.Location = new System.Drawing.Point(57, 39);
            this.dtDST_End.Name = "dtDST_End";
            this.dtDST_End.Size = new System.Drawing.Size(200, 20);
            this.dtDST_End.TabIndex = 0;
            this.dtDST_End.Value = new System.DateTime(2008, 8, 15, 0, 0, 0, 0);
            this.dtDST_End.ValueChanged += new System.EventHandler(this.dtDST_End_ValueChanged);
            // 
            // gridEX
            // 
            this.gridEX.AllowColumnDrag = false;
            this.gridEX.BackColor = System.Drawing.SystemColors.Control;
            this.gridEX.ColumnAutoResize = true;
            this.gridEX.EnableFilter = false;
            this.gridEX.EnableGrouping = true;
            this.gridEX.Location = new System.Drawing.Point(15, 374);
            this.gridEX.Name = "gridEX";
            this.gridEX.PageText = "Page";
            this.gridEX.ReportTitle = "";
            this.gridEX.Size = new System.Drawing.Size(572, 293);
            this.gridEX.TabIndex = 39;
            this.gridEX.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridEX.ColumnHeaderClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX_ColumnHeaderClick);
            this.gridEX.CellValueChanged += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridEX_CellValueChanged);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(72, 312);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(515, 57);
            this.label12.TabIndex = 38;
            this.label12.Text = resources.GetString("label12.Text");
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(72, 275);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(394, 32);
            this.label13.TabIndex = 36;
            this.label13.Text = "Filter Groups [Optional]. Click Filter Groups to select the groups that will have" +
                " this change applied.";
            // 
            // buttonFilterGroups
            // 
            this.buttonFilterGroups.Location = new System.Drawing.Point(472, 270);
            this.buttonFilterGroups.Name = "buttonFilterGroups";
            this.buttonFilterGroups.Size = new System.Drawing.Size(115, 23);
            this.buttonFilterGroups.TabIndex = 35;
            this.buttonFilterGroups.Text = "&Filter Groups";
            this.buttonFilterGroups.UseVisualStyleBackColor = true;
            this.buttonFilterGroups.Click += new System.EventHandler(this.buttonFilterGroups_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 34;
            this.label3.Text = "Step 1:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 73);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 13);
            this.label1.TabIndex = 40;
            this.label1.Text = "Step 2:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 275);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 41;
            this.label4.Text = "Step 3:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(12, 312);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 13);
            this.label14.TabIndex = 42;
            this.label14.Text = "Step 4: ";
            // 
            // DSTUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 716);
            this.Controls.Add(this.gridEX);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.buttonFilterGroups);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.cbTimeZone);
            this.Controls.Add(this.gpSeperator);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.buttonHelp);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DSTUpdate";
            this.ShowInTaskbar = false;
            this.Text = "Daylight Savings Time";
            this.Load += new System.EventHandler(this.DSTUpdate_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.buttonHelp_HelpRequested);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.DateTimePicker dtDST_Begin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.GroupBox gpSeperator;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button buttonHelp;
        private System.Windows.Forms.ComboBox cbTimeZone;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox dtDST_ClockAdjust_Begin;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox dtDST_Time_Begin;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.TextBox dtDST_ClockAdjust_End;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox dtDST_Time_End;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DateTimePicker dtDST_End;
        private System.Windows.Forms.Button buttonFilterGroups;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private WtListGrid.WtListGrid gridEX;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label14;


    }
}
