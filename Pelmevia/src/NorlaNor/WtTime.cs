/*
 * Hosts a time text box beside a small spin button and turns arrow keys, Page Up/Down and spin
 * clicks into changes to the hour, minute or AM/PM field under the caret. WhereIsCursor re-parses
 * the text, then tells the field from where the caret sits relative to the colon and the space.
 * The key handlers and the spin handler move the selection to the matching two-character field at
 * offset 0, 3 or 6. Text changes set a dirty flag and raise TimeChanged, and focus changes are
 * raised again as EnterWtTime and LeaveWtTime.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Pelmevia.NorlaNor
{
    public class WtTime : UserControl
    {
        /// <summary>
        /// Last value seen from the spin button; its only use is to tell whether the next change
        /// went up or down.
        /// </summary>
        private decimal m_dNumericValue;
        private bool m_bDirty;
        /// <summary>
        /// Text at the last change; it starts null, so the first change always counts, even one to
        /// an empty string.
        /// </summary>
        private string m_sLastValue;

        public string TimeString;

        private System.ComponentModel.IContainer components = null;
        private WtTimeEdit wtTimeEdit;
        private System.Windows.Forms.NumericUpDown numericUpDown;

        public WtTime()
        {
            InitializeComponent();
            // Taken after InitializeComponent so that the first spin click is compared against the
            // button's real starting value.
            m_dNumericValue = numericUpDown.Value;
        }
        public bool IsMilitary
        {
            get { return wtTimeEdit.Military; }
            set { wtTimeEdit.Military = value; }
        }

        public DateTime Value
        {
            get { return wtTimeEdit.ToDateTime(); }
            set { wtTimeEdit.SetFromDateTime(value); }
        }

        public bool IsHours
        {
            get
            {
                return wtTimeEdit.Hours;
            }
            set
            {
                wtTimeEdit.Hours = value;
            }


        }

        public string Text
        {
            get { return wtTimeEdit.Text; }
        }

        public string ValueString
        {
            set { wtTimeEdit.Parse(value); }
        }

        public int ValueMinutes
        {
            get
            {
                return wtTimeEdit.GetMinutes;
            }
            set
            {
                // Example: 750 gives 12 hours and 30 minutes, so "12:30 pm" is parsed; 90 gives
                // "01:30", with no suffix.
                int nHours = value / 60;
                int nMinutes = value - nHours * 60;

                string sTime = "";

                if (nHours < 10)
                    sTime += "0";

                sTime += nHours.ToString() + ":";

                if (nMinutes < 10)
                    sTime += "0";

                sTime += nMinutes.ToString();

                // Only hour 12 gets an explicit " pm"; any other hour is left to Parse to read.
                if (nHours == 12)
                    sTime += " pm";

                wtTimeEdit.Parse(sTime);
            }
        }

        public bool IsModified
        {
            // Set by wtTimeEdit_TextChanged and never cleared here, so callers reset it by writing
            // false.
            get { return m_bDirty; }
            set { m_bDirty = value; }
        }

        /// <summary>
        /// Returns 0 for hours, 1 for minutes or 2 for AM/PM. Example with "09:30 am" (colon at 2,
        /// space at 5): caret 1 gives 0, caret 4 gives 1, caret 6 gives 2. Without a space the end
        /// of the text stands in for it, so a caret at the very end still gives 2. In hours or
        /// military mode that field is reported as 1.
        /// </summary>
        private int WhereIsCursor()
        {
            int returnvalue = 0;
            wtTimeEdit.Parse(wtTimeEdit.Text);
            int currentposition = wtTimeEdit.SelectionStart;
            int firstpunct = wtTimeEdit.Text.IndexOf(":", 0);
            int secondpunct = wtTimeEdit.Text.IndexOf(" ", 0);
            if (secondpunct == -1)
                secondpunct = wtTimeEdit.Text.Length;
            if (currentposition > firstpunct && currentposition < secondpunct)
                returnvalue = 1;
            else
                if (currentposition >= secondpunct && secondpunct > 0)
                {
                    returnvalue = 2;
                    if (IsHours == true || IsMilitary == true)
                        returnvalue = 1;
                }
            return returnvalue;
        }

        private void wtTimeEdit_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Left)
            {
                if (wtTimeEdit.SelectionLength > 0)
                {
                    // Nothing moves unless text is selected. From hours or minutes the selection
                    // goes to the hours; from AM/PM it goes to the minutes.
                    if (WhereIsCursor() == 0)
                    { wtTimeEdit.SelectionStart = 0; wtTimeEdit.SelectionLength = 2; }
                    else
                        if (WhereIsCursor() == 1)
                    { wtTimeEdit.SelectionStart = 0; wtTimeEdit.SelectionLength = 2; }
                    else
                    { wtTimeEdit.SelectionStart = 3; wtTimeEdit.SelectionLength = 2; }

                }

                e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyData == Keys.Right)
            {
                // Hours moves to minutes (offset 3), and minutes or AM/PM moves to offset 6. Each
                // WhereIsCursor call re-parses the text again.
                if (wtTimeEdit.SelectionLength > 0)
                    if (WhereIsCursor() == 0)
                    { wtTimeEdit.SelectionStart = 3; wtTimeEdit.SelectionLength = 2; }
                    else
                        if (WhereIsCursor() == 1)
                    { wtTimeEdit.SelectionStart = 6; wtTimeEdit.SelectionLength = 2; }
                    else
                        if (WhereIsCursor() == 2)
                    { wtTimeEdit.SelectionStart = 6; wtTimeEdit.SelectionLength = 2; }

                e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyData == Keys.Down)
            {
                DownArrow(1); e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyData == Keys.Up)
            {
                UpArrow(1); e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyData == Keys.PageUp)
            {
                // Page keys step minutes by 15, but in the hour field they still step one hour,
                // and in AM/PM they toggle it once.
                UpArrow(15); e.SuppressKeyPress = true;
                return;
            }
            if (e.KeyData == Keys.PageDown)
            {
                DownArrow(15); e.SuppressKeyPress = true;
                return;
            }
        }

        private void DownArrow(int nSteps)
        {
            // Only the minute field uses nSteps. The hour always moves by one, and AM/PM is
            // toggled the same way for either direction.
            if (WhereIsCursor() == 0)
            {
                wtTimeEdit.AddHour( -1 );
                wtTimeEdit.Focus();
                wtTimeEdit.SelectionStart = 0;
                wtTimeEdit.SelectionLength = 2;
            }
            else
                if (WhereIsCursor() == 1)
            {
                wtTimeEdit.AddMintue( -  nSteps);
                wtTimeEdit.SelectionStart = 3;
                wtTimeEdit.SelectionLength = 2;
            }
            else
                if (WhereIsCursor() == 2)
            {
                wtTimeEdit.ChangeAMPM();
                wtTimeEdit.SelectionStart = 6;
                wtTimeEdit.SelectionLength = 2;
            }

        }

        private void UpArrow(int nSteps)
        {
            if (WhereIsCursor() == 0)
            {
                wtTimeEdit.AddHour(1);
                wtTimeEdit.Focus();
                wtTimeEdit.SelectionStart = 0;
                wtTimeEdit.SelectionLength = 2;
                wtTimeEdit.Focus();
            }
            else
                if (WhereIsCursor() == 1)
            {
                wtTimeEdit.AddMintue( nSteps );
                wtTimeEdit.SelectionStart = 3;
                wtTimeEdit.SelectionLength = 2;
            }
            else
                if (WhereIsCursor() == 2)
            {
                wtTimeEdit.ChangeAMPM();
                wtTimeEdit.SelectionStart = 6;
                wtTimeEdit.SelectionLength = 2;
            }
        }
        /// <summary>
        /// Suppressing arrows here stops the text box from moving the caret itself, so the
        /// field-wise moves in KeyUp are not undone.
        /// </summary>
        private void wtTimeEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Up || e.KeyData == Keys.Down || e.KeyData == Keys.Left || e.KeyData == Keys.Right)
            {
                e.SuppressKeyPress = true;
            }
        }

        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDown.Value != m_dNumericValue)
            {
                // Only the direction counts: the button is set to ±32767 and does not intercept
                // arrow keys, so each change steps the active field by one.
                if (numericUpDown.Value > m_dNumericValue)
                    UpArrow(1);
                else
                    DownArrow(1);
                // Stored after stepping so the next change is compared with this value.
                m_dNumericValue = numericUpDown.Value;
            }

        }

        public void Clear()
        {
            // If the inner control raises TextChanged for this, the control is marked modified
            // unless the text was already empty.
            wtTimeEdit.Text = "";
        }

        public void wtTimeEdit_TextChanged(object sender, EventArgs e)
        {

              // Raising only on a real difference keeps repeated, identical text notifications
              // from firing TimeChanged again.
              if (m_sLastValue != wtTimeEdit.Text)
                {
                    m_bDirty = true;
                    m_sLastValue = wtTimeEdit.Text;

                    OnTimeChanged();
                } 
        } 

        public delegate void TimeChangedHandler(object sender);
        public event TimeChangedHandler TimeChanged;

        protected virtual void OnTimeChanged()
        {
            if (TimeChanged != null)
                TimeChanged(this);
        }


        public delegate void EnterHandler(object sender);
        public event EnterHandler EnterWtTime;

        protected virtual void OnEnterWtTime()
        {
            if (EnterWtTime != null)
                EnterWtTime(this);
        }

        private void wtTimeEdit_Enter(object sender, EventArgs e)
        {
            OnEnterWtTime();
        }

        public delegate void LeaveHandler(object sender);
        public event EnterHandler LeaveWtTime;

        protected virtual void OnLeaveWtTime()
        {
            if (LeaveWtTime != null)
                LeaveWtTime(this);
        }

        private void wtTimeEdit_Leave(object sender, EventArgs e)
        {
            OnLeaveWtTime();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the inner control's Enter, Leave, KeyUp, KeyDown and TextChanged events, and the
        /// spin button's ValueChanged, to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.wtTimeEdit = new WtTimeEdit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // numericUpDown
            // 
            this.numericUpDown.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.numericUpDown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.numericUpDown.InterceptArrowKeys = false;
            this.numericUpDown.Location = new System.Drawing.Point(106, 0);
            this.numericUpDown.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.numericUpDown.Minimum = new decimal(new int[] {
            32767,
            0,
            0,
            -2147483648});
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Size = new System.Drawing.Size(18, 20);
            this.numericUpDown.TabIndex = 3;
            this.numericUpDown.TabStop = false;
            this.numericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            // 
            // wtTimeEdit
            // 
            this.wtTimeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.wtTimeEdit.Hours = false;
            this.wtTimeEdit.Location = new System.Drawing.Point(1, 0);
            this.wtTimeEdit.Military = false;
            this.wtTimeEdit.Name = "wtTimeEdit";
            this.wtTimeEdit.Size = new System.Drawing.Size(106, 20);
            this.wtTimeEdit.TabIndex = 2;
            this.wtTimeEdit.Enter += new System.EventHandler(this.wtTimeEdit_Enter);
            this.wtTimeEdit.Leave += new System.EventHandler(this.wtTimeEdit_Leave);
            this.wtTimeEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.wtTimeEdit_KeyUp);
            this.wtTimeEdit.TextChanged += new System.EventHandler(this.wtTimeEdit_TextChanged);
            this.wtTimeEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.wtTimeEdit_KeyDown);
            // 
            // WtTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.numericUpDown);
            this.Controls.Add(this.wtTimeEdit);
            this.MaximumSize = new System.Drawing.Size(500, 20);
            this.MinimumSize = new System.Drawing.Size(40, 20);
            this.Name = "WtTime";
            this.Size = new System.Drawing.Size(126, 20);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
