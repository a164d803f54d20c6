/*
 * Maps a trimmed side text to a brush. BUY gives the up brush and SELL the down brush held by
 * MKTSettings.Reference at conversion time; null or any other text gives a new brush with no color
 * set.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    public class BktFOColorConverter : IValueConverter
    {
        public BktFOColorConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result;
            try
            {
                if (value == null)
                    return new SolidColorBrush();
                // The match is exact and case-sensitive after Trim, so "Buy" gets the default
                // brush.
                switch (System.Convert.ToString(value).Trim())
                {
                    case "BUY":
                        result = MKTSettings.Reference.UpColorBrush;
                        break;
                    case "SELL":
                        result = MKTSettings.Reference.DownColorBrush;
                        break;
                    default:
                        result = new SolidColorBrush();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and yield null.
                GeneralEvents.Reference.RaiseLoggerEvent(null, "Exception occurred in BktFOColorConverter.Convert:" + ex + ex.Message);
                result = null;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
