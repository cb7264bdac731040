/*
 * Wraps a standard DateTimePicker so it can show and report an empty date. A blank custom format
 * of a single space marks the empty state: Value then reads as DateTime.MinValue, while the inner
 * picker still holds a real date. The Value setter, ValueChanged, Delete key and CloseUp handlers
 * switch between the stored format and the blank. m_bLastNull records whether the field was blank
 * when the dropdown opened, so Escape can restore the blank.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Pelmevia.NorlaNor
{
	public class WtDateTimePicker : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DateTimePicker basePicker;
		private bool m_bLastNull;
		/// <summary>
		/// Defaults to the current culture's short date pattern; the constructor replaces it with
		/// the designer's custom format if one is set.
		/// </summary>
		private string m_sFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;

		public WtDateTimePicker()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			if (basePicker.Format == DateTimePickerFormat.Custom)
				m_sFormat = basePicker.CustomFormat;
			basePicker.Format = DateTimePickerFormat.Custom;
			basePicker.CustomFormat = m_sFormat;
			// The designer sets the inner value to 1753-01-01, so a new control starts out blank.
			if (basePicker.Value <= DateTimePicker.MinimumDateTime)
				Value = DateTime.MinValue;
		}

		private void WtDateTimePicker_Load(object sender, System.EventArgs e)
		{

		}

        public DateTime Value
        {
            get 
            {
                DateTime date = basePicker.Value;
                // The blank format is the only marker for an empty date; the underlying value is
                // Today at that point.
                if (basePicker.CustomFormat == " ")
					date = DateTime.MinValue;

                return date;
            }
            set
            {
                // Any year of 1900 or earlier, for example 1899-12-31, is treated as empty.
                if (value <= DateTimePicker.MinimumDateTime || (value.Year <= 1900))
                {
                    // Value is assigned before the blank format because a change of value fires
                    // basePicker_ValueChanged, which resets the format.
                    basePicker.Value = DateTime.Today;
                    basePicker.CustomFormat = " ";
 
                }
                else
                {
                    basePicker.Value = value;
                    basePicker.CustomFormat = m_sFormat;
                }
            }
        }

		private void basePicker_ValueChanged(object sender, System.EventArgs e)
		{
			// Restores the visible format so a date picked after a blank state is shown.
			basePicker.CustomFormat = m_sFormat;

			if (basePicker.Value <= DateTimePicker.MinimumDateTime)
			{
				basePicker.CustomFormat = " ";
				basePicker.Value = DateTime.Today;
			}
			
			m_bLastNull = false;

			OnValueChanged();
		}

		private void basePicker_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				// Same order as in the setter, so the blank format is applied after any
				// ValueChanged reset.
				basePicker.Value = DateTime.Today;
				basePicker.CustomFormat = " ";
			}

			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				// Handle the case of value changed to empty then back to empty
				if (m_bLastNull)
				{
					m_bLastNull = false;
					basePicker.CustomFormat = " ";
				}
				return;
			}

			m_bLastNull = false;
		}

		private void basePicker_DropDown(object sender, System.EventArgs e)
		{
			m_bLastNull = false;
			if (basePicker.CustomFormat == " ")
			   m_bLastNull = true;
		}	

		private void basePicker_CloseUp(object sender, System.EventArgs e)
		{
			// Closing the dropdown reveals the date unless it is still at the picker's minimum.
			basePicker.CustomFormat = m_sFormat;

			if (basePicker.Value <= DateTimePicker.MinimumDateTime)
			{
				basePicker.CustomFormat = " ";
			}

		} 

		public delegate void ChangedHandler(object sender);
		public event ChangedHandler ValueChanged;

		protected virtual void OnValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.basePicker = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // basePicker
            // 
            this.basePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.basePicker.Location = new System.Drawing.Point(0, 0);
            this.basePicker.Name = "basePicker";
            this.basePicker.Size = new System.Drawing.Size(75, 20);
            this.basePicker.TabIndex = 0;
            this.basePicker.Value = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.basePicker.ValueChanged += new System.EventHandler(this.basePicker_ValueChanged);
            this.basePicker.DropDown += new System.EventHandler(this.basePicker_DropDown);
            this.basePicker.KeyUp += new System.Windows.Forms.KeyEventHandler(this.basePicker_KeyUp);
            this.basePicker.CloseUp += new System.EventHandler(this.basePicker_CloseUp);
            // 
            // WtDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.basePicker);
            this.MaximumSize = new System.Drawing.Size(0, 20);
            this.MinimumSize = new System.Drawing.Size(75, 20);
            this.Name = "WtDateTimePicker";
            this.Size = new System.Drawing.Size(75, 20);
            this.Load += new System.EventHandler(this.WtDateTimePicker_Load);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
