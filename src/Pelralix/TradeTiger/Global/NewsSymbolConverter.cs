/*
 * Returns text for a news symbol from the bound value and the converter parameter: either the
 * percent-encoded form of a symbol from a fixed table, or the parameter with its outer characters
 * trimmed. Null is returned when the value is null, empty or does not contain the parameter, and
 * when an exception is logged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;

namespace Pelralix.TradeTiger.Global
{
    public class NewsSymbolConverter : IValueConverter
    {
        /// <summary>
        /// Maps four symbols to their URL percent-encoded forms and is shared by all instances.
        /// </summary>
        static Dictionary<string, string> keyValue;
        /// <summary>
        /// Runs once before first use; Add throws on a repeated key, so each symbol may appear only
        /// once.
        /// </summary>
        static NewsSymbolConverter()
        {
            keyValue = new Dictionary<string, string>();
            keyValue.Add("&", "%26");
            keyValue.Add("+", "%2b");
            keyValue.Add("*", "%2a");
            keyValue.Add("#", "%23");
        }

        public NewsSymbolConverter() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    if (!string.IsNullOrEmpty(System.Convert.ToString(value)) && (System.Convert.ToString(value).Contains(System.Convert.ToString(parameter))))
                    {
                        // An exact match returns the encoded form; a parameter missing from the
                        // table gives empty text.
                        if (System.Convert.ToString(value).Equals(System.Convert.ToString(parameter)))
                        {
                            return keyValue.GetValue(System.Convert.ToString(parameter));
                        }
                        else
                        {
                            // The trim applies to the parameter, not the value: parameter "[AB]"
                            // gives "AB". A parameter under two characters makes Substring throw,
                            // so the catch logs it and null is returned.
                            return System.Convert.ToString(parameter).Substring(1, System.Convert.ToString(parameter).Length - 2);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError("NewsSymbolConverter", ex.Message + " StackTrace " + ex.StackTrace);

            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
