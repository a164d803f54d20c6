using Pelralix.TradeTiger.Global;
using System;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
	// NumbersOnlyCheck: the window's range-checked key filters (FilNumericTextBoxFalseOnDecimal, ValidateTextBoxRange)
	// point at it.
	public partial class frmStudy : Form
	{
		/// <summary>
		/// Validates one keystroke against the text the box would hold after it: the selection is
		/// replaced and the character inserted at the caret, then the result is checked against
		/// decimalPlaces and [minimumValue, maximumValue]. Rejection is signalled only by setting
		/// e.Handled; the return value is true only when a leading minus is accepted.
		/// </summary>
		private bool NumbersOnlyCheck(TextBox tb, KeyPressEventArgs e, int decimalPlaces = 2, float minimumValue = 0f, float maximumValue = 100f)
		{
			int parsedDigit = 0;
			try
			{
				char keyChar = e.KeyChar;
				string str = keyChar.ToString();
				// Characters other than a digit, '.' or '-' are left untouched here, so backspace
				// and control keys pass through to the box.
				if (!int.TryParse(str, out parsedDigit) && e.KeyChar != '.' && e.KeyChar != '-')
				{
					return false;
				}
				// A minus sign is refused outright when the whole range is non-negative, as for
				// every caller in this form.
				if (e.KeyChar == '-' && minimumValue >= 0f && maximumValue >= 0f)
				{
					e.Handled = true;
					return false;
				}
				if (e.KeyChar == '.' && decimalPlaces == 0)
				{
					e.Handled = true;
					return false;
				}
				// With a negative range allowed, a minus typed at the caret's start position in
				// non-empty text is accepted before the duplicate-minus test below, so this order
				// lets a minus be prefixed ahead of existing digits.
				if (tb.SelectionStart == 0 && tb.Text.Length != 0 && e.KeyChar == '-' && (minimumValue < 0f || maximumValue < 0f))
				{
					e.Handled = false;
					return true;
				}
				if (tb.Text.Contains("-") && e.KeyChar == '-' && (minimumValue < 0f || maximumValue < 0f))
				{
					e.Handled = true;
					return false;
				}
				if (tb.Text.Length == 0 && e.KeyChar == '-' && (minimumValue < 0f || maximumValue < 0f))
				{
					e.Handled = false;
					return true;
				}
				// keyChar.ToString() is always one character, so this leaves str unchanged.
				str = str.Substring(str.Length - 1, 1);
				string newText = tb.Text;
				if (tb.SelectionLength != 0)
				{
					newText = newText.Remove(tb.SelectionStart, tb.SelectionLength);
				}
				newText = newText.Insert(tb.SelectionStart, str);
				// One '.' splits into two parts: integer part and fraction. For "12.345" with
				// decimalPlaces 2 the fraction has 3 digits and the key is refused.
				string[] array = newText.Split('.');
				if (array.Length > 1 && array.Length < 3)
				{
					double parsedValue = 0.0;
					// The fraction is added as "0." + array[1], so "49999.99" tests 49999.99
					// against the range. With a minus present, only the integer part is compared
					// to maximumValue and the minimum is not checked.
					if (double.TryParse(array[0], out parsedValue))
					{
						if (double.Parse(array[0]) > maximumValue || (!newText.Contains("-") && (double.Parse(array[0]) + double.Parse("0." + array[1]) > maximumValue || double.Parse(array[0]) + double.Parse("0." + array[1]) < minimumValue) || array[1].Length > decimalPlaces))
						{
							e.Handled = true;
							return false;
						}
					}
					else if (double.TryParse(array[1], out parsedValue) && (double.Parse(array[1]) > maximumValue || array[1].Length > decimalPlaces))
					{
						e.Handled = true;
						return false;
					}
				}
				else
				{
					if (array.Length > 2)
					{
						e.Handled = true;
						return false;
					}
					// Without a dot the whole text must parse; a lone "-" throws here and ends in
					// the catch, which shows a message and leaves the key unhandled.
					if (double.Parse(newText) > maximumValue || double.Parse(newText) < minimumValue)
					{
						e.Handled = true;
						return false;
					}
				}
				// Accepted keys also return false; callers ignore the result and rely on
				// e.Handled.
				return false;
			}
			catch (Exception ex)
			{
				GeneralEvents.Reference.DisplayMessage(this, "NumbersOnlyCheck" + ex.Message + Constants.HorizontalLineSuffix + ex.StackTrace);
				return false;
			}
		}
	}
}
