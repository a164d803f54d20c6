/*
 * Multi-binding converter that shows a quantity scaled by whether the row is a buy. The first
 * bound value selects the scale and the third supplies the quantity; the second is not read.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    public class FormatConverter : IMultiValueConverter
    {
        /// <summary>
        /// These fields are overwritten on each Convert call, so a shared instance keeps the last
        /// row's values between calls.
        /// </summary>
        string BuySell, Country;
        double dQuantity;
        public FormatConverter()
        {

        }
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            BuySell = values[0].ToString();
            // Parsed with the thread's current culture rather than the culture argument; a
            // non-numeric value throws.
            dQuantity = System.Convert.ToDouble(values[2].ToString());
            if (BuySell == AmiBrokerConstants.BUY || Country == AmiBrokerConstants.BUY)
            {
                // Example: 12345 becomes 1.2345, and 20000 shows as "2" because trailing zeros are
                // dropped.
                dQuantity = Math.Round(dQuantity / 10000, 4);
                return dQuantity.ToString("0.####");
            }
            else
            {
                // Example: 12345 becomes 123.45.
                dQuantity = Math.Round(dQuantity / 100, 2);
                return dQuantity.ToString("0.##");
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
