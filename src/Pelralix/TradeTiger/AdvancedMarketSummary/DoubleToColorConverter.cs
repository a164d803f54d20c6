/*
 * Turns a numeric value into a brush by its sign, for XAML bindings. Because it is a
 * MarkupExtension returning itself, it can be used inline without a resource entry.
 */
using System.Windows.Markup;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class DoubleToColorConverter : MarkupExtension, IValueConverter
    {
        public DoubleToColorConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The unboxing cast needs a boxed double exactly; an int or decimal throws
                // InvalidCastException. For example, -0.5 gives DarkOrange, while 0 and 3.2 give
                // DeepSkyBlue.
                if ((double)value < 0)
                    return System.Windows.Media.Brushes.DarkOrange;
                else
                    return System.Windows.Media.Brushes.DeepSkyBlue;

            }
            else
                return System.Windows.Media.Brushes.DarkOrange;
        }

        /// <summary>
        /// Only one-way bindings work; a two-way binding would throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
