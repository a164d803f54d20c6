/*
 * WPF converter that gives paper-trade rows a horizontal gradient background of two translucent
 * colors, and every other trade type a null brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    public class BackgroundColorConverter : IValueConverter
    {
        public BackgroundColorConverter()
        {
        }
        public object Convert(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // The value's string form must be a TradeType member name or number, otherwise
            // Enum.Parse throws; a null value throws before parsing.
            if ((AmiBrokerConstants.TradeType)Enum.Parse(typeof(AmiBrokerConstants.TradeType), value.ToString()) == AmiBrokerConstants.TradeType.PaperTrade)
            {
                return new LinearGradientBrush((Color.FromArgb(200, 43, 220, 225)),Color.FromArgb(100, 149, 237, 240), 0) ;
            }
            else
                return null;
            }

        public object ConvertBack(object value, Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way binding only.
            throw new NotSupportedException();
        }
    }
}
