using System;
using System.Globalization;
using System.Windows.Forms;

namespace Obrilia.Basics.Controls
{
	/// <summary>
	/// A TextBox that holds a number of one type.  Keys that cannot belong to a number of that type
	///		are refused, text that reads as one sets the value, and text that does not is put back to
	///		the last good value when the box is left (text set from code, such as a note in a disabled
	///		box, is shown as it is).  NumericValueChanged is raised whenever the value changes, whether
	///		typed or set from code.
	/// </summary>
	public class NumericTextBox : TextBox
	{
		public enum NumericTextBoxType
		{
			/// <summary>
			/// Any whole number, with a sign, of any size
			/// </summary>
			AllowIntegers,
			/// <summary>
			/// Any number, with a sign, a decimal point and an exponent
			/// </summary>
			Double,
			/// <summary>
			/// A whole number, with a sign, that fits in an Int32
			/// </summary>
			Integer,
			/// <summary>
			/// A number with a sign and a decimal point, without exponent
			/// </summary>
			Decimal,
			/// <summary>
			/// A whole number that is not negative and fits in an Int32
			/// </summary>
			WholeNumber
		}

		private double numericValue;
		private bool settingText;

		public event EventHandler NumericValueChanged;

		protected void OnNumericValueChanged(EventArgs args)
		{
			if (NumericValueChanged != null) NumericValueChanged(this, args);
		}

		public NumericTextBox()
		{
			TextBoxType = NumericTextBoxType.Double;
			setText();
		}

		public NumericTextBoxType TextBoxType { get; set; }

		/// <summary>
		/// Whether thousands separators may be typed and are shown
		/// </summary>
		public bool AllowCommas { get; set; }

		/// <summary>
		/// Whether the box may be left empty, which reads as 0
		/// </summary>
		public bool AllowNull { get; set; }

		public double NumericValue
		{
			get { return numericValue; }
			set
			{
				setText(value);
				setValue(value);
			}
		}

		private void setValue(double value)
		{
			if (value == numericValue) return;
			numericValue = value;
			OnNumericValueChanged(new EventArgs());
		}

		private void setText()
		{
			setText(numericValue);
		}

		private void setText(double value)
		{
			settingText = true;
			Text = value.ToString(format, CultureInfo.CurrentCulture);
			settingText = false;
		}

		private string format
		{
			get
			{
				switch (TextBoxType)
				{
					case NumericTextBoxType.Double:
						return "R";
					case NumericTextBoxType.Decimal:
						return (AllowCommas ? "#,##0." : "0.") + new string('#', 20);
					default:
						return AllowCommas ? "#,##0" : "0";
				}
			}
		}

		/// <summary>
		/// What text of this box's type may hold
		/// </summary>
		private NumberStyles styles
		{
			get
			{
				NumberStyles styles = AllowCommas ? NumberStyles.AllowThousands : NumberStyles.None;
				if (TextBoxType != NumericTextBoxType.WholeNumber) styles |= NumberStyles.AllowLeadingSign;
				if (TextBoxType == NumericTextBoxType.Double || TextBoxType == NumericTextBoxType.Decimal) styles |= NumberStyles.AllowDecimalPoint;
				if (TextBoxType == NumericTextBoxType.Double) styles |= NumberStyles.AllowExponent;
				return styles;
			}
		}

		/// <summary>
		/// Reads text as a number of this box's type
		/// </summary>
		private bool TryParse(string text, out double value)
		{
			if (!double.TryParse(text, styles, CultureInfo.CurrentCulture, out value)) return false;
			if (TextBoxType == NumericTextBoxType.Integer || TextBoxType == NumericTextBoxType.WholeNumber)
			{
				return value >= int.MinValue && value <= int.MaxValue;
			}
			return true;
		}

		/// <summary>
		/// Refuses a key that no number of this box's type can hold
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			NumberFormatInfo info = NumberFormatInfo.CurrentInfo;
			NumberStyles allowed = styles;
			string c = e.KeyChar.ToString();
			e.Handled = !(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)
				|| ((allowed & NumberStyles.AllowThousands) != 0 && c == info.NumberGroupSeparator)
				|| ((allowed & NumberStyles.AllowLeadingSign) != 0 && (c == info.NegativeSign || c == info.PositiveSign))
				|| ((allowed & NumberStyles.AllowDecimalPoint) != 0 && c == info.NumberDecimalSeparator)
				|| ((allowed & NumberStyles.AllowExponent) != 0 && (c == "e" || c == "E")));
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (settingText) return;
			double value;
			if (TryParse(Text, out value))
			{
				setValue(value);
			}
			else if (AllowNull && Text == "")
			{
				setValue(0);
			}
		}

		protected override void OnLeave(EventArgs e)
		{
			double value;
			if (!TryParse(Text, out value) && !(AllowNull && Text == "")) setText();
			base.OnLeave(e);
		}
	}
}
