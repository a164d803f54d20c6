/*
 * Value converter for WPF bindings that passes values through unchanged in both directions, except
 * that null becomes the boxed integer 0; the target type, parameter and culture are ignored.
 */
using System;
using System.Windows.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    public class TempValueConverter : IValueConverter
    {
        public TempValueConverter()
        {
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return 0;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // The same rule applies on the way back, so clearing a bound value writes 0 to the
            // source.
            if (value == null)
            {
                return 0;
            }
            return value;
        }

        #endregion
    }
}
