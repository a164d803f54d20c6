using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// Shared by every HitMap instance and by the converter, so the last refresh from any instance
    /// sets the colour range for all of them.
    /// </summary>
    public static class MinMaxHolder
    {
        public static double min { get; set; }
        public static double max { get; set; }
    }

    public class colorConverter : IMultiValueConverter
    {

        
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double value; 
            // Anything that does not parse as a number, including null, paints the card
            // transparent instead of throwing.
            if (!Double.TryParse(System.Convert.ToString(values[0]), out value))
            {
                return new SolidColorBrush(Colors.Transparent);
            }
            

            if (value > 0)
            {
                // Positive changes shade from green 255 and blue 51 at zero down to green 153 and
                // blue 0 at the largest gain. With max 4 and value 2, green is 255 - 25.5*2 = 204
                // and blue is 51 - 12.75*2 = 25.5, cast to 204 and 25.
                double green = 255 - (102 / MinMaxHolder.max) * value;
                double blue= 51 - (51 / MinMaxHolder.max) * value;
                return new SolidColorBrush(Color.FromArgb(255, 0, (byte)green, (byte)blue));
            }
            else
            {
                if (value < 0)
                {
                    // min is negative, so the ratio is positive and red and green rise from 102
                    // toward 204 as value approaches min. With min -4 and value -2, red = 102 -
                    // (-25.5)*(-2) = 51, so weaker losses come out darker than the largest loss.
                    double red = 102 -(102/MinMaxHolder.min)*value ;
                    double green = 102 - (102/MinMaxHolder.min) * value;
                    return new SolidColorBrush(Color.FromArgb(255, 255, (byte)red, (byte)green));
                }
                else
                {
                    // Exactly zero gets the same colour as the zero point of the positive scale.
                    return new SolidColorBrush(Color.FromArgb(255, 0, 255  , 51));
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
