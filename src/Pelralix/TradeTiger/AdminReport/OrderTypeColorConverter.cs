/*
 * Colors an order side. BUY or B gives the up brush from MKTSettings.Reference, null gives a new
 * brush with no color set, and every other text, including empty text, SELL or S, gives the down
 * brush.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    public class OrderTypeColorConverter : IValueConverter
    {
        public OrderTypeColorConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null)
                    return new System.Windows.Media.SolidColorBrush();
                // The match is exact and case-sensitive, so "buy" or " B" also gets the down
                // brush.
                if (System.Convert.ToString(value) == "BUY" || System.Convert.ToString(value) == "B")
                {
                    return MKTSettings.Reference.UpColorBrush;
                }
                return MKTSettings.Reference.DownColorBrush;
            }
            catch (Exception ex)
            {
                // Errors are logged and null is returned.
                GeneralEvents.Reference.RaiseLoggerEvent(null, "Exception occurred in OrderTypeColorConverter.Convert:" + ex + ex.Message);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
