/*
 * Returns whether the validity control is enabled from exchange, product, order type, a boolean
 * flag and buy/sell, bound in that order. The checks run in a fixed order and the first match
 * wins.
 */
using System;
using System.Windows.Data;
namespace Pelralix.TradeTiger.Global
{
    public class CmbValidityEnable : IMultiValueConverter
    {
        public CmbValidityEnable() { }
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Exchange exch = (Exchange)value[0];
            ProductType prdtype = (ProductType)value[1];
            OrderType ordtype = (OrderType)value[2];
            bool build = (bool)value[3];
            BuySellType buysell = (BuySellType)value[4];

            // A modify of an NSE or BSE sell with the flag set is disabled before any exchange or
            // product rule applies.
            if ((exch == Exchange.NSE || exch == Exchange.BSE) && ordtype == OrderType.Modify && buysell == BuySellType.Sell && build)
                return false;

            // These exchanges are enabled whatever the product, so MCXCURR with BigTrade gives
            // true; only the remaining exchanges reach the product check.
            if (exch == Exchange.NCDEX || exch == Exchange.MCXCURR || exch == Exchange.NSECURR)
            {
                return true;
            }
            if (prdtype == ProductType.BigTrade || prdtype == ProductType.BigTradePlus)
                return false;
            else 
                return true; 
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
