/*
 * Picks a foreground brush from the sign of a numeric value. The value's text goes through
 * Global.GetValueForRounding and the result is compared with zero. The green or red hex string
 * from BKTOrderBook.Instance().BKTConstants then gets a "#" prefix and is parsed by
 * BrushConverter.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Non-negative values are green and negative values red.
    /// </summary>
    public class TextBlockForecolorConveter : IValueConverter
    {
        public TextBlockForecolorConveter() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    if ((System.Convert.ToString(value) != string.Empty))
                    {
                        // The test is >=, so a result of exactly zero is green, while a result
                        // below zero, such as -0.5, is red.
                        if ((Global.GetValueForRounding(System.Convert.ToString(value))) >= 0.0f)
                        {
                            return (SolidColorBrush)new BrushConverter().ConvertFrom("#" + BKTOrderBook.Instance().BKTConstants.Green);
                        }
                        else
                        {
                            return (SolidColorBrush)new BrushConverter().ConvertFrom("#" + BKTOrderBook.Instance().BKTConstants.Red);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, control falls to the green fallback below, which is outside the
                // try, so an error raised there is not caught.
                GeneralEvents.Reference.LogError("TextBlockForecolorConveter", ex.Message + " StackTrace " + ex.StackTrace);
            }
            // Null, empty and failing input all fall back to green.
            return (SolidColorBrush)new BrushConverter().ConvertFrom("#" + BKTOrderBook.Instance().BKTConstants.Green);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
