/*
 * Turns a buy/sell value into a background brush for a WPF binding: the value is read as text,
 * parsed as BuySellType, and mapped to one fixed brush for Buy and another for every other value,
 * with a new brush built on each call.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public class BKTOrderWindowColor : IValueConverter
    {
        public BKTOrderWindowColor() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BuySellType buysell;
            // If parsing fails, buysell stays at default(BuySellType), so unparsable input gets
            // the Buy brush only when that default is Buy.
            bool convertBool = Enum.TryParse<BuySellType>(System.Convert.ToString(value), out buysell);
            if (buysell == BuySellType.Buy)
            {
                return new SolidColorBrush(Color.FromRgb(204, 239, 220));
            }
            else
            {
                return new SolidColorBrush(Color.FromRgb(249, 212, 212));
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
