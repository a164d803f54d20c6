/*
 * Turns the shared market settings into WPF display values for a scrip name column, choosing what
 * to return from the binding parameter; the bound value itself is ignored. Each call reads
 * MKTSettings.Reference afresh, so the result reflects the settings at the moment the binding
 * updates. An unknown parameter, a null parameter and any exception all yield null, the last one
 * after logging.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Research.Controls
{
    public class FormatScripNameColumnConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if(parameter == null)
                    return parameter;

                // Matching ignores case but not spaces, so "text" matches while " Text" falls to
                // the default.
                string val = parameter.ToString().ToUpper();

                switch(val)
                {
                    case "BACKGROUND":
                        // The configured colour's byte channels are copied one by one into a WPF
                        // colour; for example, a setting of A=255, R=0, G=128, B=0 gives an opaque
                        // green brush.
                        return new SolidColorBrush(System.Windows.Media.Color.FromArgb(MKTSettings.Reference.BackgroundColor.A, MKTSettings.Reference.BackgroundColor.R, MKTSettings.Reference.BackgroundColor.G, MKTSettings.Reference.BackgroundColor.B));
                    case "TEXT":
                        return new SolidColorBrush(System.Windows.Media.Color.FromArgb(MKTSettings.Reference.TextColor.A, MKTSettings.Reference.TextColor.R, MKTSettings.Reference.TextColor.G, MKTSettings.Reference.TextColor.B));
                    case "ISITALIC":
                        // A style that combines italic with another flag still has the Italic
                        // flag, so it returns true.
                        if ((MKTSettings.Reference.TextFont.Style & FontStyle.Italic) != 0)
                            return true;
                        return false;
                    case "FONTCOLOR":
                        // Returns a font family built from the configured font's name.
                        return new System.Windows.Media.FontFamily(MKTSettings.Reference.TextFont.Name);
                    case "FONTSIZE":
                        // Returns the configured font size as a number, with no conversion.
                        return MKTSettings.Reference.TextFont.Size;
                    case "FONTSTYLE":
                        // A style that combines bold with another flag still has the Bold flag,
                        // so it maps to bold weight.
                        if ((MKTSettings.Reference.TextFont.Style & FontStyle.Bold) != 0)
                            return System.Windows.FontWeights.Bold;
                        return System.Windows.FontWeights.Normal;
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example one raised while reading the settings, is logged here
                // and then reaches the null return below.
                ApplicationLogger.LogError(GeneralEvents.Reference, GeneralExtensions.GetLineNumber(), ex);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, because converting back always
            // throws.
            throw new NotImplementedException();
        }
    }
}
