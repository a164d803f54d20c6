/*
 * Shows or hides a marker by whether the bound text contains the converter parameter; null, empty
 * or non-matching text gives Collapsed.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public class NewsNEventsPipeSymbol : IValueConverter
    {
        public NewsNEventsPipeSymbol() { }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (!string.IsNullOrEmpty(System.Convert.ToString(value)) && (System.Convert.ToString(value).Contains(System.Convert.ToString(parameter))))
                {
                    // With the parameter "NEWS", any text that contains it is Visible.
                    if (System.Convert.ToString(parameter) != "NEWS")
                    {
                        // Otherwise the text with its first and last characters removed is
                        // compared: "(ABC)" with parameter "ABC" gives Collapsed, while
                        // "(ABC,DEF)" with "ABC" gives Visible.
                        if ((System.Convert.ToString(value).Substring(1, System.Convert.ToString(value).Length - 2) == System.Convert.ToString(parameter)))
                        {
                            return Visibility.Collapsed;
                        }
                        else
                        {
                            return Visibility.Visible;
                        }
                    }
                    else
                    {
                        return Visibility.Visible;
                    }
                }
            }
            return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
