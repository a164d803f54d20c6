/*
 * Returns true when the bound Exchange is NSE or BSE and false for every other exchange; the value
 * must be a boxed Exchange, since the cast throws otherwise.
 */
using System;
using System.Windows.Data;
namespace Pelralix.TradeTiger.Global
{
    public class CmbDPAccEnable : IValueConverter
    {
        public CmbDPAccEnable() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Exchange exch = (Exchange)value;
            if (exch == Exchange.NSE || exch == Exchange.BSE)
                return true;
            else
                return false;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
