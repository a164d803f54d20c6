/*
 * Maps a ComboBox selection to a Visibility for XAML bindings: only an item whose content text is
 * "Live" makes the target Visible. Used inline as a MarkupExtension, it returns itself.
 */
using System.Windows.Markup;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;
namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public class ItemSelectedToVisibilityConverter : MarkupExtension, IValueConverter
    {
        public ItemSelectedToVisibilityConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The value must be a ComboBoxItem, or the cast throws. The match is ordinal and
                // case-sensitive, so "live" gives Hidden. Hidden keeps the element's layout space,
                // unlike Collapsed.
                if (((ComboBoxItem)value).Content.ToString() == "Live")
                    return Visibility.Visible;
                else
                    return Visibility.Hidden;

            }
            else
                return Visibility.Hidden;
        }

        /// <summary>
        /// Conversion back to a selection is not supported; only one-way bindings work.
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
