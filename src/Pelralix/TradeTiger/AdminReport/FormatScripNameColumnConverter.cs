/*
 * Turns a row-kind keyword into the styling value its cell property needs, so the return type
 * changes with the keyword. The group kinds give brushes, and OVERALL, SLABEL and CARRYFORWARD
 * give a FontFamily, a font size and a FontWeight taken from MKTSettings.Reference.TextFont.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.AdminReport
{
    public class FormatScripNameColumnConverter : IValueConverter
    {
        public FormatScripNameColumnConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value comes back as null, and so does any keyword not handled below.
            if (value == null)
                return value;
            switch (System.Convert.ToString(value))
            {
                case "GROUP":
                    // GROUP ignores the parameter and gives the same pink brush for every property
                    // it is bound to.
                    return new SolidColorBrush(Colors.Pink);
                case "GROUP_1":
                    // For the numbered groups, the converter parameter picks the property: BG for
                    // background, FG for foreground, and anything else a new brush with no color
                    // set. Both groups use the same BG color string and differ only in FG.
                    switch (System.Convert.ToString(parameter))
                    {
                        case "BG":
                            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF49443E"));
                        case "FG":
                            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF008BFF"));
                        default:
                            return new SolidColorBrush();
                    }
                case "GROUP_2":
                    switch (System.Convert.ToString(parameter))
                    {
                        case "BG":
                            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF49443E"));
                        case "FG":
                            return new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FF7E4269"));
                        default:
                            return new SolidColorBrush();
                    }
                case "OVERALL":
                    // Each call builds a new FontFamily from the current font name, so a change to
                    // TextFont shows on the next conversion.
                    return new FontFamily(MKTSettings.Reference.TextFont.Name);
                case "SLABEL":
                    // The System.Drawing font size is returned as it is, with no unit conversion
                    // applied here.
                    return MKTSettings.Reference.TextFont.Size;
                case "CARRYFORWARD":
                    // Any style with the Bold flag counts, so a combined style such as bold
                    // italic gives Bold.
                    if ((MKTSettings.Reference.TextFont.Style & System.Drawing.FontStyle.Bold) != 0)
                    {
                        return FontWeights.Bold;
                    }
                    return FontWeights.Normal;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
