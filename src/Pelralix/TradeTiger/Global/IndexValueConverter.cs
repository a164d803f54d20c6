/*
 * Formats a price from a multi-binding. values[0] is parsed as a float and rendered with
 * PointToNumberDisplay, using the decimal count from Global.GetDecimalLenForClosePriceRounding.
 * values[1], the market status, only has to be present and non-empty. Failures are logged and give
 * the empty string.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// An empty result is returned when either input is missing or unset.
    /// </summary>
    public class IndexValueConverter : IMultiValueConverter
    {
        public IndexValueConverter() { }
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string str = string.Empty;
            try
            {
                if ((values[0] != null) && (values[1] != null) && (values[0] != DependencyProperty.UnsetValue) && (values[1] != DependencyProperty.UnsetValue))
                {
                    // Convert.ToSingle below parses with the current culture, so the decimal
                    // separator it expects depends on the machine's number settings.
                    if ((System.Convert.ToString(values[0]) != string.Empty) && (System.Convert.ToString(values[1]) != string.Empty))
                    {
                        // Both branches compute the same way, so which status matched does not
                        // change the output.
                        if ((System.Convert.ToString(values[1]) == Constants.MarketStatusOpen) || (System.Convert.ToString(values[1]) == Constants.MarketStatusPreOpen))
                        {
                            // Convert.ToSingle throws on non-numeric text; the error is logged and
                            // the empty string returned.
                            float value = System.Convert.ToSingle(System.Convert.ToString(values[0]));
                            // The decimal count is read on every call, so a change to that global
                            // setting shows on the next re-evaluation of the binding.
                            str = value.PointToNumberDisplay(Global.GetDecimalLenForClosePriceRounding());
                        }
                        else
                        {
                            float value = System.Convert.ToSingle(System.Convert.ToString(values[0]));
                            str = value.PointToNumberDisplay(Global.GetDecimalLenForClosePriceRounding());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the generic tag "ERROR", unlike the other converters
                // here, which log their own class name.
                GeneralEvents.Reference.LogError("ERROR", ex.Message + " StackTrace " + ex.StackTrace);
            }
            return str;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
