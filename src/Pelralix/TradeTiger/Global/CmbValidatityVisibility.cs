/*
 * Picks Visible or Collapsed from the bound exchange and order validity, with the converter
 * parameter choosing between two rule sets: the text "BKTGTD" or anything else. Each exchange case
 * returns directly, so no case falls through to the next.
 */
using System;
using System.Windows.Data;
using System.Windows;
namespace Pelralix.TradeTiger.Global
{
    public class CmbValidatityVisibility : IMultiValueConverter
    {
        public CmbValidatityVisibility() { }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Exchange exch = (Exchange)values[0];
            OrderValidity validity = (OrderValidity)values[1];
            // A parameter that is not a string becomes null here and is treated the same as any
            // text other than "BKTGTD".
            string bktGTD = parameter as string;

            switch (exch)
            {
                // NSE and BSE share one rule: Visible only with the "BKTGTD" parameter and MyGTD
                // validity.
                case Exchange.NSE:
                case Exchange.BSE:
                    if (bktGTD == "BKTGTD")
                    {
                        if (validity == OrderValidity.MyGTD)
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                    return Visibility.Collapsed;
                    
                // MCX follows the same pattern but needs GTD instead of MyGTD.
                case Exchange.MCX:
                    if (bktGTD == "BKTGTD")
                    {
                        if (validity == OrderValidity.GTD)
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                    return Visibility.Collapsed;
                // NCDEX inverts the parameter test: the "BKTGTD" parameter always gives Collapsed,
                // while any other parameter shows the control for GTD validity.
                case Exchange.NCDEX:
                    if (bktGTD =="BKTGTD")
                        return Visibility.Collapsed;
                    else
                    {
                        if (validity == OrderValidity.GTD)
                            return Visibility.Visible;
                        else
                            return Visibility.Collapsed;
                    }
                // NSEFO follows the NSE and BSE rule.
                case Exchange.NSEFO:
                    if (bktGTD =="BKTGTD")
                    {
                        if (validity == OrderValidity.MyGTD)
                        {
                            return Visibility.Visible;
                        }
                        return Visibility.Collapsed;
                    }
                    return Visibility.Collapsed;
                // Any other exchange, such as MCXCURR, is Collapsed.
                default:
                    return Visibility.Collapsed;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
