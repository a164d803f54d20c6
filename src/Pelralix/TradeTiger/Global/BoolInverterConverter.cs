/*
 * Negates a boolean in both directions, so a binding can show the inverse of a flag and write it
 * back inverted.
 */
using System;

using System.Windows.Data;


namespace Pelralix.TradeTiger.Global
{
    public class BoolInverterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are not booleans, including null, pass through unchanged instead of
            // failing.
            if (value is bool)
                return !((bool)value);
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
                return !((bool)value);
            return value;
        }
    }
}
