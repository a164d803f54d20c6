/*
 * Chooses a brush from the second binding value, read as an integer. A null or unset value gets
 * the shared MWClipboard brush, a negative one the default background colour, and anything else
 * the default text colour. Each colour case builds a new SolidColorBrush from the ARGB parts of
 * the default settings.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;

namespace Pelralix.TradeTiger.MarketWatch
{
    public class ForegndConv : IMultiValueConverter
    {
        #region IValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unset check compares text, so DependencyProperty.UnsetValue from an unresolved
            // binding is caught before the integer parse; values must hold at least two entries.
            if (values[1] == null || values[1].ToString().Equals(DependencyProperty.UnsetValue.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                return MWClipboard.dynamicSolidColorBrush;
            }
            // For example "-3" gives the background brush and "0" the text brush.
            if (System.Convert.ToInt32(values[1].ToString()) < 0)
            {
                return new SolidColorBrush(Color.FromArgb(Constants.DefaultMwSettings.BackgroundColor.A,
                                                          Constants.DefaultMwSettings.BackgroundColor.R,
                                                          Constants.DefaultMwSettings.BackgroundColor.G,
                                                          Constants.DefaultMwSettings.BackgroundColor.B));
            }
            return new SolidColorBrush(Color.FromArgb(Constants.DefaultMwSettings.TextColor.A,
                                                      Constants.DefaultMwSettings.TextColor.R,
                                                      Constants.DefaultMwSettings.TextColor.G,
                                                      Constants.DefaultMwSettings.TextColor.B));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion IValueConverter Members
    }
}
