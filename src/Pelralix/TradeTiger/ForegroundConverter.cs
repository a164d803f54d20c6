/*
 * Converts a bound value into a text brush: red when its string form parses as a negative decimal,
 * black otherwise. ConvertBack throws, so only one-way bindings work.
 */
namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.Tools;
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    public class ForegroundConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                decimal amount;
                // Parsing uses the current culture, not the culture argument; for example "-12.5"
                // gives red, while "0", "abc" and null give black.
                if ((value != null) && decimal.TryParse(value.ToString(), out amount) && (amount < decimal.Zero))
                {
                    return new SolidColorBrush(Colors.Red);
                }
                return new SolidColorBrush(Colors.Black);
            }
            catch (Exception exception)
            {
                SMLogger.Instance().WriteLog("Error Occured: " + exception.Message + " | " + exception.ToString());
                return new SolidColorBrush(Colors.Black);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
