/*
 * Three one-way WPF binding converters that turn raw values into display strings: a scrip name
 * assembled from several bound fields, and numbers scaled down by 100 or 10000. The symbol in the
 * first bound value picks the format or the scale. Each ConvertBack throws
 * InvalidOperationException, so these converters only suit one-way bindings.
 */
using System;
using System.Windows.Data;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Derivatives;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// Convert the string value into Scrip Name
    /// </summary>
    public class ScripNameConvertor : IMultiValueConverter
    {
        /// <summary>
        /// The values array is read positionally: [0] symbol key, [1] base name, [2] text whose '/'
        /// characters become '-', [3] instrument type, [4] an integer scaled by 100. A symbol
        /// outside the listed cases returns null, and only the middle group reads values[3] and
        /// values[4].
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            switch (values[0].ToString())
            {
                case "SBIN":
                case "RELIANCE":
                    return values[1];

                case "BANKNIFTY":
                case "NIFTY":
                case "NIFTYMIDCAP":
                case "MINIFTY":
                case "TCS":
                case "TECHM":
                    // A "FUT" type shows only the name and the converted [2] text; any other type
                    // also appends the type and the scaled value.
                    if (values[3].ToString().Equals("FUT"))
                    {
                        return values[1] + " " + values[2].ToString().Replace('/', '-');
                    }
                    // The division is integer division, so a fraction is dropped: "1805050"
                    // becomes 18050.
                    return values[1] + " " + values[2].ToString().Replace('/', '-') + " " + values[3] + " " + (System.Convert.ToInt32(values[4].ToString()) / 100).ToString();

                case "HDFC":
                case "ICICI":
                    return values[1] + " " + values[2].ToString().Replace('/', '-');
            }
            return null;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Convert the value according to format
    /// </summary>
    public class DecimalMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// values[1] is parsed with the thread's current culture, not the culture argument. The
        /// listed symbols divide by 10000, every other symbol by 100, so "123450" shows as 12.345
        /// for NIFTY and as 1234.5 for SBIN.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            switch (values[0].ToString())
            {
                case "TCS":
                case "TECHM":
                case "MINIFTY":
                case "BANKNIFTY":
                case "NIFTY":
                
                    double value3 = System.Convert.ToDouble(values[1].ToString()) / 10000;
                    return value3.ToString("G29");
            }
            double value = System.Convert.ToDouble(values[1].ToString()) / 100;
            return value.ToString("G29");
        }
        public object[] ConvertBack(object value, Type[] targetType, object parameter,
        System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Single-value form of the divide-by-100 path; for example "7550" becomes "75.5", and a null
    /// value throws on ToString.
    /// </summary>
    public class DecimalValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double value2 = System.Convert.ToDouble(value.ToString()) / 100;
            return value2.ToString("G29");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new InvalidOperationException();
        }
    }
}
