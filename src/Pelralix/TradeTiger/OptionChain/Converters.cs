/*
 * Supplies two WPF binding converters that read display settings from the shared
 * MKTSettings.Reference object. FormatColumnConverter ignores the bound value and uses the
 * converter parameter as a key to return a brush, font family, font weight, font style or font
 * description built from those settings. UpDownColorAggregate parses two bound values as decimals
 * and returns the up or down brush depending on which is larger.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Drawing;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Pelralix.TradeTiger.OptionChain
{
    //DATA GRID COLUMNS
    
    /// <summary>
    /// Format Labels and Columns
    /// </summary>
    public class FormatColumnConverter : IValueConverter
    {
        //CONSTRUCTOR.
        public FormatColumnConverter()
        {
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A null parameter returns null, so no setting is applied when the binding gives
                // no key.
                if (parameter == null) return parameter;

                // The parameter is converted to a string and trimmed, so surrounding spaces still
                // match, but matching is case-sensitive.
                switch (System.Convert.ToString(parameter).Trim())
                {
                    case "BackColor":
                        // The System.Drawing colour channels are copied into a WPF colour, and a
                        // new brush is built on every call.
                        return new SolidColorBrush(System.Windows.Media.Color.FromArgb(MKTSettings.Reference.BackgroundColor.A, MKTSettings.Reference.BackgroundColor.R, MKTSettings.Reference.BackgroundColor.G, MKTSettings.Reference.BackgroundColor.B));
                    case "TextColor":
                        return new SolidColorBrush(System.Windows.Media.Color.FromArgb(MKTSettings.Reference.TextColor.A, MKTSettings.Reference.TextColor.R, MKTSettings.Reference.TextColor.G, MKTSettings.Reference.TextColor.B));
                    case "TextItalic":
                        // The Italic flag is tested, so a font that is both bold and italic
                        // yields Italic here.
                        return (MKTSettings.Reference.TextFont.Style & System.Drawing.FontStyle.Italic) != 0 ? FontStyles.Italic : FontStyles.Normal;
                    case "TextFamily":
                        return new System.Windows.Media.FontFamily(MKTSettings.Reference.TextFont.Name);
                    case "TextStyle":
                        // This returns the text of the System.Drawing font's ToString, not a WPF
                        // type.
                        return MKTSettings.Reference.TextFont.ToString();
                    case "TextBold":
                        // The same flag test applies, so bold combined with italic gives
                        // Bold.
                        return (MKTSettings.Reference.TextFont.Style & System.Drawing.FontStyle.Bold) != 0 ? FontWeights.Bold : FontWeights.Regular;
                }

                // Any unrecognised key falls through to null.
                return null;
            }
            catch (Exception ex)
            {
                // Any exception is reported through the popup, and the binding gets null instead
                // of failing.
                GeneralEvents.Reference.ShowPopUpMessage(Utility.GetCurrentMethodName(), ex);
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }



    /// <summary>
    /// Picks the up or down colour brush by comparing two values
    /// </summary>
    public class UpDownColorAggregate : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only values[0] and values[1] are read, so the binding must supply at least two
            // values; a null leaves the target unchanged.
            if (values[0] == null || values[1] == null) return Binding.DoNothing;
            decimal levelValue;
            decimal expectedDownColor;
            // Both values are parsed from their string form with the current culture, and text
            // that does not parse also leaves the target unchanged.
            if (!decimal.TryParse(System.Convert.ToString(values[0]), out levelValue) || !decimal.TryParse(System.Convert.ToString(values[1]), out expectedDownColor))
                return Binding.DoNothing;

            // For example, 100 and 105 give the up brush, 100 and 95 give the down brush, and
            // equal values keep the previous colour.
            if (expectedDownColor > levelValue) return MKTSettings.Reference.UpColorBrush;
            if (expectedDownColor < levelValue) return MKTSettings.Reference.DownColorBrush;
            return Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[1];
        }
    }

}
