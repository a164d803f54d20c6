/*
 * Turns a bound object into display text for a WPF binding: a TradeCalculatorParam gives its
 * ToString() result, a TradeCalculator gives its Content, and anything else, null included, gives
 * an empty string. Binding back is not supported.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public class ContentConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                TradeCalculatorParam tcparam = value as TradeCalculatorParam;
                TradeCalculator tc = value as TradeCalculator;

                // The param type is tested first, so an object that is both types shows its
                // ToString() text.
                if (tcparam != null) return tcparam.ToString();
                if (tc != null) return tc.Content;

                return "";
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
