/*
 * Shows an element only when the bound exchange falls in the group named by the converter
 * parameter. Both the value and the parameter must be Exchange values, or the casts throw.
 */
using System;
using System.Windows.Data;
using System.Windows;


namespace Pelralix.TradeTiger.Global
{
    public class CmbExchangeVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Exchange exc = (Exchange)value;
            Exchange compareVal = (Exchange)parameter;
            Visibility resultVisibility = Visibility.Collapsed;
            // NSE, BSE, MCX, NCDEX, NSECURR and MCXCURR all match a parameter of NSE, while NSEFO
            // and BSEFO each match only themselves. For example, value MCX with parameter NSE
            // gives Visible, and value NSEFO with parameter NSE gives Collapsed.
            switch (exc)
            {
                case Exchange.NSE: if (compareVal == Exchange.NSE) resultVisibility = Visibility.Visible; break;

                case Exchange.BSE:
                case Exchange.MCX:
                case Exchange.NCDEX:
                case Exchange.NSECURR:
                case Exchange.MCXCURR:
                    {
                        if (compareVal == Exchange.NSE)
                            resultVisibility = Visibility.Visible;
                    }
                    break;
                case Exchange.NSEFO:
                    {
                        if (compareVal == Exchange.NSEFO)
                            resultVisibility = Visibility.Visible;
                    }
                    break;
                case Exchange.BSEFO:
                    {
                        if (compareVal == Exchange.BSEFO)
                            resultVisibility = Visibility.Visible;
                    }
                    break;
                // Any other exchange stays Collapsed.
                default: return resultVisibility;
            }
            return resultVisibility;
        }
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
