/*
 * Decides whether a control is shown from five bound order settings, read in the order exchange,
 * buy/sell, product, advanced order type and validity. Only an NSE or BSE sell of the Investment
 * product can be Visible; every other combination is Collapsed.
 */
using System;
using System.Windows;
using System.Windows.Data;
namespace Pelralix.TradeTiger.Global
{
    public class CmbSAMVisibility : IMultiValueConverter
    {
        public CmbSAMVisibility() { }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Exchange exch = (Exchange)values[0];
            BuySellType bsType = (BuySellType)values[1];
            ProductType productType = (ProductType)values[2];
            AdvOrderType advOrderType = (AdvOrderType)values[3];
            OrderValidity validity = (OrderValidity)values[4];

            if (exch == Exchange.NSE || exch == Exchange.BSE)
            {
                if (bsType == BuySellType.Sell && productType == ProductType.Investment)
                {
                    // This is the one exclusion inside that case: a Bracket or BracketTSL order
                    // with GTD or MyGTD validity. Example: NSE, Sell, Investment, Bracket, GTD
                    // gives Collapsed, while the same order with any other validity gives Visible.
                    if (advOrderType == AdvOrderType.Bracket || advOrderType == AdvOrderType.BracketTSL)
                    {
                        if (validity == OrderValidity.GTD || validity == OrderValidity.MyGTD)
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    return Visibility.Visible;
                }
                else if (bsType == BuySellType.Sell)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            return Visibility.Collapsed;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
