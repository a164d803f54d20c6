/*
 * Colours market-status text. The value is compared as text against the open and pre-open
 * constants. The matching colour string from BKTOrderBook.Instance().BKTConstants then gets a "#"
 * prefix and is parsed by BrushConverter into a new brush on each call.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Open and pre-open are green; every other status, including null, is red.
    /// </summary>
    public class MarketStatusToColorConveter : IValueConverter
    {
        public MarketStatusToColorConveter() { }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    // The comparison is exact, so a status that differs in case or spacing counts
                    // as closed.
                    if ((System.Convert.ToString(value) == Constants.MarketStatusOpen) || (System.Convert.ToString(value) == Constants.MarketStatusPreOpen))
                    {
                        return (SolidColorBrush)new BrushConverter().ConvertFrom("#" + BKTOrderBook.Instance().BKTConstants.Green);
                    }
                    else
                    {
                        return (SolidColorBrush)new BrushConverter().ConvertFrom("#" + BKTOrderBook.Instance().BKTConstants.Red);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("MarketStatusToColorConveter", ex.Message + " StackTrace " + ex.StackTrace);
            }
            // This fallback sits outside the try. It is reached for a null value and after a
            // logged exception, and anything it throws itself is not caught here.
            return (SolidColorBrush)new BrushConverter().ConvertFrom("#" + BKTOrderBook.Instance().BKTConstants.Red);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
