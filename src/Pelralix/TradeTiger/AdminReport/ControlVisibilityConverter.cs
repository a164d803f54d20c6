/*
 * Passes a bound Visibility through, and gives Visible when the value is null or its text is
 * empty.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    public class ControlVisibilityConverter : IValueConverter
    {
        public ControlVisibilityConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Only a boxed Visibility can be unboxed here; any other type, such as the string
                // Collapsed, throws, is logged and gives null.
                if (value != null && System.Convert.ToString(value) != "")
                    return (Visibility)value;
                return Visibility.Visible;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseLoggerEvent(null, "Exception occurred in ControlVisibilityConverter.Convert:" + ex + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns the value unchanged, so a two-way binding writes the Visibility back as it
            // is.
            return value;
        }
    }
}
