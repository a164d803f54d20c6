/*
 * Maps a buy/sell value, parsed from its text, to one of two six-digit hex colour strings without
 * a leading "#": one for Buy and one for every other value.
 */
using System;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class OrderWindowColor : IValueConverter
    {
        public OrderWindowColor() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BuySellType buysell;
            // A failed parse leaves buysell at default(BuySellType), which picks the Buy string
            // only if that default is Buy.
            bool convertBool = Enum.TryParse<BuySellType>(System.Convert.ToString(value), out buysell);
            if (buysell == BuySellType.Buy)
            {
                return "5bda71";
            }
            else
            {
                return "E81E1E"; 
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
