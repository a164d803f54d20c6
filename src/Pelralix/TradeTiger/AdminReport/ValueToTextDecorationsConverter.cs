/*
 * Gives every bound text a new, empty TextDecorationCollection whatever the value or parameter, so
 * no underline or strike-through is drawn; ConvertBack throws, so only one-way bindings work.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelralix.TradeTiger.AdminReport
{
    public class ValueToTextDecorationsConverter : IValueConverter
    {
        public ValueToTextDecorationsConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new System.Windows.TextDecorationCollection();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
