/*
 * Returns true when the value's text has at least one character. A null value throws, and
 * converting back is not supported.
 */
using System;
using System.Windows.Data;

namespace Pelralix.TradeTiger.GraphSettings
{
    public class TextLengthToBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value.ToString().Length > 0)
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
