/*
 * Links an enum property to a bool such as a radio button's IsChecked, with the enum member's name
 * passed as the converter parameter.
 */
using System;
using System.Windows.Data;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public class EnumMatchToBooleanConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return false;

            string checkValue = value.ToString();
            string targetValue = parameter.ToString();
            // The string forms are compared ignoring case, so a value of Buy matches the parameter
            // "buy".
            return checkValue.Equals(targetValue,
                     StringComparison.InvariantCultureIgnoreCase);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
                return null;
            bool useValue = (bool)value;
            string targetValue = parameter.ToString();
            // Only a true value maps back, by parsing the parameter into targetType. A parameter
            // that names no member makes Enum.Parse throw ArgumentException.
            if (useValue)
                return Enum.Parse(targetType, targetValue);

            // Null is returned when the bool is false.
            return null;
        }

        #endregion
    }
}
