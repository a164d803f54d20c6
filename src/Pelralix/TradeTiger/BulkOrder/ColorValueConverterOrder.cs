/*
 * XAML converter that maps a buy/sell text to a brush: blue for buys, red for sells and for null,
 * blue otherwise.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Picks the brush for the buy/sell side of an order
    /// </summary>
    public class ColorValueConverterOrder : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return Brushes.Red;
            }

            // Upper-casing makes the match case-insensitive, so "Buy" or "buy" also count.
            string buySell = value.ToString().ToUpper();
            // BUY is tested first, so a text holding both words, such as "BUYSELL", gets blue.
            if (buySell.Contains("BUY"))
            {
                return Brushes.Blue;
            }
            if (buySell.Contains("SELL"))
            {
                return Brushes.Red;
            }
            return Brushes.Blue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null makes the converter usable only for one-way bindings.
            return null;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning itself lets XAML use the converter inline, without declaring it as a
            // resource.
            return this;
        }
    }
}
