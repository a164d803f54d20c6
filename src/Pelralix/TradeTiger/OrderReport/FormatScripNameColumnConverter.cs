/*
 * Serves several visual properties from one converter. The bound text is matched against a set of
 * constants, and the match decides both the kind of object returned and its value. Some cases
 * return a brush, others a FontFamily, a font size or a FontWeight taken from the shared market
 * text font. Each binding must therefore pass a value whose case gives the type its target
 * property expects. The converter parameter only matters in two cases, where it chooses between
 * two colours.
 */
namespace Pelralix.TradeTiger.OrderReport
{
    using System;
    using Pelralix.TradeTiger.Global;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TS.Equity;

    /// <summary>
    /// Class FormatScripNameColumnConverter.
    /// </summary>
    public class FormatScripNameColumnConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value is handed back unchanged.
            if (value == null)
            {
                return value;
            }
            // The match is an exact, case-sensitive comparison on the value's text. Anything
            // unmatched gives null.
            switch (value.ToString())
            {
                case StaticConstants.NSEFO:
                    return StaticConstants.Green;

                // Here and in the next case the parameter picks the colour. NSEFOTEXT gives Black,
                // NSENFOTEXT gives the case's own colour, and anything else gives the empty
                // string.
                case StaticConstants.NSENF:
                    if (parameter.ToString() == StaticConstants.NSEFOTEXT)
                    {
                        return StaticConstants.Black;
                    }
                    else if (parameter.ToString() == StaticConstants.NSENFOTEXT)
                    {
                        return StaticConstants.DarkGreen;
                    }
                    else
                    {
                        return StaticConstants.EmptyString;
                    }

                case StaticConstants.NSEFOFAULT:
                    if (parameter.ToString() == StaticConstants.NSEFOTEXT)
                    {
                        return StaticConstants.Black;
                    }
                    else if (parameter.ToString() == StaticConstants.NSENFOTEXT)
                    {
                        return StaticConstants.Red;
                    }
                    else
                    {
                        return StaticConstants.EmptyString;
                    }

                case StaticConstants.MCX:
                    // A new WPF FontFamily is built from the configured text font's name on every
                    // call.
                    return new FontFamily(MKTSettings.Reference.TextFont.Name);

                case StaticConstants.NEXTRADE:
                    // Returns the configured text font's size as it is.
                    return MKTSettings.Reference.TextFont.Size;

                case StaticConstants.CDS:
                    // The style is a flag set, so only the Bold bit is tested. A Bold plus Italic
                    // style still gives FontWeights.Bold.
                    if ((MKTSettings.Reference.TextFont.Style & System.Drawing.FontStyle.Bold) != 0)
                    {
                        return FontWeights.Bold;
                    }
                    else
                    {
                        return FontWeights.Normal;
                    }

                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts the back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>System.Object.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
