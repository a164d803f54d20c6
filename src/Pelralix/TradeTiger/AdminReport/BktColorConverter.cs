/*
 * Maps a status text to a brush for WPF bindings. After trimming, YetToStart gives pink, Started
 * or LessThan gives chocolate, and anything else, including null, gives a new brush with no color
 * set.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    public class BktColorConverter : IValueConverter
    {
        public BktColorConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result;
            try
            {
                if (value == null)
                    return new SolidColorBrush();
                // The match is case-sensitive, so " Started " matches after Trim but "started"
                // falls to the default brush.
                switch (System.Convert.ToString(value).Trim())
                {
                    case "YetToStart":
                        result = new SolidColorBrush(Colors.Pink);
                        break;
                    case "Started":
                    case "LessThan":
                        result = new SolidColorBrush(Colors.Chocolate);
                        break;
                    default:
                        result = new SolidColorBrush();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and null is returned in place of a brush.
                GeneralEvents.Reference.RaiseLoggerEvent(null, "Exception occurred in BktFOColorConverter.Convert:" + ex + ex.Message);
                result = null;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }
}
