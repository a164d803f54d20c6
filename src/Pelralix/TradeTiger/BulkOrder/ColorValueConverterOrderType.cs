/*
 * XAML converter meant to colour an order type, though every input, null included, gets black.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Picks the brush for the order type of an order
    /// </summary>
    public class ColorValueConverterOrderType : MarkupExtension, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value, parameter and culture are all ignored.
            return Brushes.Black;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Returning itself lets XAML use it inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
