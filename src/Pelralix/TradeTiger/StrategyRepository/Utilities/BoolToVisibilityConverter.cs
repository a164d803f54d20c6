/*
 * Maps true to Visible and false to Collapsed for WPF bindings. The cast throws on null or on a
 * value that is not a bool, and ConvertBack always returns false.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Pelralix.TradeTiger.StrategyRepository.Utilities
{
    public class BoolToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if ((bool)value)
                return Visibility.Visible;
            else return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return false;
        }
    }

}
