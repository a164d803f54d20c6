/*
 * Builds a single "quantity/price" display string from two bound values for a WPF multi-binding.
 * The text is produced only when both values are non-null and non-blank, and is empty otherwise.
 * Any exception, such as an array with fewer than two entries, is logged and yields an empty
 * string.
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
    public class QtyPriceConverter : System.Windows.Data.IMultiValueConverter
    {
        /// <summary>
        /// Holds the result of the latest call.
        /// </summary>
        string displayText = string.Empty;
        public QtyPriceConverter()
        {
        }
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // The field is cleared first so a result left over from an earlier call is never
                // returned when the checks below fail.
                displayText = string.Empty;

                if (values[0] != null)
                {
                    if (values[1] != null)
                    {
                        // Blank text counts as missing, so a whitespace-only quantity or price
                        // gives an empty display.
                        if (!string.IsNullOrWhiteSpace(System.Convert.ToString(values[0])))
                        {
                            if (!string.IsNullOrWhiteSpace(System.Convert.ToString(values[1])))
                            {
                                // For example, 100 and 245.5 give "100/245.5".
                                displayText = values[0] + "/" + values[1];
                            }
                        }
                    }
                }

                return displayText;
            }
            catch (Exception ex)
            {
                // The method name and exception details are logged, and an empty string is
                // returned so the binding still gets a value.
                Message.ProcessMessage(GeneralEvents.Reference, "QtyPriceConverter.Convert()", LogDetails.LogMessage(Logger.Exceptions.GetMessage(ex), GeneralConstants.Symbol, Logger.Exceptions.GetStackTrace(ex)));
                return string.Empty;
            }
        }
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The display cannot be split back into its values, so only one-way bindings work.
            throw new NotSupportedException();
        }
    }
}
