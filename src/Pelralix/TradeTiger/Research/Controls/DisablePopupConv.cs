/*
 * Turns a boolean binding value into Visibility: true shows the element and false collapses it;
 * the conversion works one way only.
 */
namespace Pelralix.TradeTiger.Research.Controls
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    public class DisablePopupConv : IValueConverter
    {
        public DisablePopupConv()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-boolean value fails this cast and throws.
            if ((bool)value)
            {
                return Visibility.Visible;
            }

            // Collapsed, unlike Hidden, also frees the element's layout space.
            return Visibility.Collapsed;
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Throwing here limits it to one-way bindings.
            throw new NotSupportedException();
        }
    }
}
