// Stand-in for the Janus Windows Forms controls (Janus.Windows.GridEX.EditControls.NumericEditBox, commercial,
// not available here): a text box holding a decimal Value, shown with two decimals.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Janus.Windows.GridEX.EditControls
{
	public class NumericEditBox : TextBox
	{
		private decimal current;
		private bool settingText;
		private TextAlignment textAlignment;

		public event EventHandler ValueChanged;

		/// <summary>The number shown; any numeric value set is kept as a decimal.</summary>
		public object Value
		{
			get { return current; }
			set
			{
				decimal number = value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture);
				settingText = true;
				try
				{
					Text = number.ToString("0.00", CultureInfo.CurrentCulture);
				}
				finally
				{
					settingText = false;
				}
				SetValue(number);
			}
		}

		public TextAlignment TextAlignment
		{
			get { return textAlignment; }
			set
			{
				textAlignment = value;
				TextAlign = value == TextAlignment.Far ? HorizontalAlignment.Right : HorizontalAlignment.Left;
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			decimal number;
			if (!settingText && decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
				SetValue(number);
		}

		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave(e);
			settingText = true;
			try
			{
				Text = current.ToString("0.00", CultureInfo.CurrentCulture);
			}
			finally
			{
				settingText = false;
			}
		}

		private void SetValue(decimal number)
		{
			if (number == current)
				return;
			current = number;
			ValueChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
