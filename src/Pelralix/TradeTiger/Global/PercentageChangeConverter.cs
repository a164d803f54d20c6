/*
 * Formats a percentage change for display from two bound values, the change number first and a
 * market status text second. It returns "0%" unless both values are present and non-empty.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class PercentageChangeConverter : IMultiValueConverter
    {
        public PercentageChangeConverter() { }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This default result is kept when a guard fails or an exception is logged.
            string str = "0%";
            decimal decimalValue = 0;

            try
            {
                // DependencyProperty.UnsetValue arrives while a binding has no value yet, so it is
                // rejected the same way as null.
                if ((values[0] != null) && (values[1] != null) && (values[0] != DependencyProperty.UnsetValue) && (values[1] != DependencyProperty.UnsetValue))
                {
                    if ((System.Convert.ToString(values[0]) != string.Empty) && (System.Convert.ToString(values[1]) != string.Empty) && ((System.Convert.ToString(values[0]) != Constants.DefaultZero) || (System.Convert.ToString(values[0]) != Constants.DefaultDPRZero)))
                    {
                        // This TryParse uses the current culture, not the culture argument; on
                        // failure decimalValue is 0, so unparsable text still gets the formatting
                        // of 0.
                        bool convertedVal = Decimal.TryParse(System.Convert.ToString(values[0]), out decimalValue);
                        if ((System.Convert.ToString(values[1]) == Constants.MarketStatusOpen) || (System.Convert.ToString(values[1]) == Constants.MarketStatusPreOpen))
                        {
                            bool convertedVal1 = Decimal.TryParse(System.Convert.ToString(values[0]), out decimalValue);
                            str = String.Concat((decimalValue).PointToPercentDisplay(2), "%");
                        }
                        else
                        {
                            str = String.Concat((decimalValue).PointToPercentDisplay(2), "%");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("Value-" + System.Convert.ToString(values[0]), ex.Message + " StackTrace " + ex.StackTrace);
            }
            return str;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
