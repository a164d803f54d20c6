/*
 * Picks a background brush for a trade status string in a binding: "Api", "Manual", "Timer" and
 * "Completed" each get their own colour, and any other text falls back to the cell item colour.
 * Conversion is one-way, and both ConvertBack forms throw.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

using Pelralix.TradeTiger.Ignite.Model;
namespace Pelralix.TradeTiger.Ignite.Convertors
{
    public class BackgroundTradeStatuscolor : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // Matches are exact and case-sensitive, so "api" or a null value reaches the default
            // brush.
            if ((string)value == "Api")
                return new SolidColorBrush(Colors.PRIMARYCOLOR);
            else if ((string)value == "Manual")
                return new SolidColorBrush(Colors.SECONDARYCOLOR);
            else if ((string)value == "Timer")
                return Brushes.Purple;
            else if ((string)value == "Completed")
                return new SolidColorBrush(Colors.CheckGreen);
            return new SolidColorBrush(Colors.CELLITEMCOLOR);
        }
        public Object ConvertBack(Object value, Type targetTypes, Object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        Object IValueConverter.ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
