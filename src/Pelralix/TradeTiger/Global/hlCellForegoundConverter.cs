/*
 * Ignores the bound value and builds a foreground brush from the ARGB parts of the text colour in
 * OrderHedgingConfig, read anew on each call.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public class hlCellForegoundConverter : IValueConverter
    {
        public hlCellForegoundConverter() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new SolidColorBrush(Color.FromArgb(OrderHedgingConfig.Instance().TextColor.Alpha, OrderHedgingConfig.Instance().TextColor.Red, OrderHedgingConfig.Instance().TextColor.Green, OrderHedgingConfig.Instance().TextColor.Blue));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unlike the other converters here, ConvertBack hands the value back unchanged instead
            // of throwing.
            return value;
        }
    }
}
