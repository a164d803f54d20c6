/*
 * Builds an order's "quantity/price" display from three bound values: quantity, price and a price
 * type. When the type text is exactly "MKT", the literal "MKT" replaces the price. Otherwise the
 * two values are joined as they are. Missing or blank input gives an empty string, and any
 * exception is logged and also yields an empty string.
 */
#region MEF-Globals
using System;
#endregion MEF-Globals

using System.Windows;
using Pelralix.TradeTiger.DataModel;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Logger;

namespace Pelralix.TradeTiger.Tools
{
    public class QtyPriceForOrderConverter : System.Windows.Data.IMultiValueConverter
    {
        string displayText = string.Empty;
        public QtyPriceForOrderConverter()
        {
        }
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {

                // The field is reset on every call so a stale result cannot leak out when a check
                // fails.
                displayText = string.Empty;
                if (values[0] != null)
                {
                    // All three values must be present. A null price type suppresses the display
                    // even though it only chooses between two formats.
                    if (values[1] != null && values[2] != null)
                    {
                        if (!string.IsNullOrWhiteSpace(System.Convert.ToString(values[0])))
                        {
                            // The price must be non-blank even for "MKT", where the price itself
                            // is not shown.
                            if (!string.IsNullOrWhiteSpace(System.Convert.ToString(values[1])))
                            {
                                // The comparison is exact and case-sensitive, so "mkt" takes the
                                // other branch.
                                if (System.Convert.ToString(values[2]) == "MKT")
                                {
                                    // For example, 50, 0 and "MKT" give "50/MKT".
                                    displayText = values[0] + "/" + "MKT";
                                }
                                else
                                {
                                    // For example, 50, 120.25 and any other type give "50/120.25".
                                    displayText = values[0] + "/" + values[1];
                                }
                            }
                        }
                    }
                }

                return displayText;
            }
            catch (Exception ex)
            {
                Message.ProcessMessage(GeneralEvents.Reference, "QtyPriceForOrderConverter.Convert()", LogDetails.LogMessage(Logger.Exceptions.GetMessage(ex), GeneralConstants.Symbol, Logger.Exceptions.GetStackTrace(ex)));
                return string.Empty;
            }
        }
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion back is not supported, which limits this converter to one-way bindings.
            throw new NotSupportedException();
        }
    }
}
