/*
 * Maps a string binding parameter to a WPF brush, font family, font size, font style or font
 * weight read from the shared MKTSettings.Reference settings, ignoring the bound value. Each call
 * builds a fresh object from the current settings, so a settings change shows only when the
 * binding re-evaluates.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;
  using System.Windows.Media;
  using Pelralix.TradeTiger.Global;

  public class FormatScripNameColumnConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // A null parameter yields null, the same result as an unrecognised parameter name.
      if (parameter == null)
      {
        return parameter;
      }

      switch ((string)parameter)
      {
        case "BackColor":
          // Builds the brush channel by channel from the stored colour, alpha included.
          return new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.BackgroundColor.A, MKTSettings.Reference.BackgroundColor.R, MKTSettings.Reference.BackgroundColor.G, MKTSettings.Reference.BackgroundColor.B));
        case "TextColor":
          return new SolidColorBrush(Color.FromArgb(MKTSettings.Reference.TextColor.A, MKTSettings.Reference.TextColor.R, MKTSettings.Reference.TextColor.G, MKTSettings.Reference.TextColor.B));
        case "TextFontStyle":
          // Any style that includes Italic maps to italic, so a combined style such as Bold|Italic
          // yields Italic.
          return ((MKTSettings.Reference.TextFont.Style & System.Drawing.FontStyle.Italic) != 0) ? FontStyles.Italic : FontStyles.Normal;
        case "TextFont":
          return new FontFamily(MKTSettings.Reference.TextFont.Name);
        case "TextFontSize":
          // The stored size is returned as is, with no unit conversion.
          return MKTSettings.Reference.TextFont.Size;
        case "FontWeight":
          // Same flag test: Bold combined with Italic or Underline yields Bold weight.
          return ((MKTSettings.Reference.TextFont.Style & System.Drawing.FontStyle.Bold) != 0) ? FontWeights.Bold : FontWeights.Normal;
        default:
          break;
      }

      return null;

    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Only one-way binding is supported; writing back throws.
      throw new NotSupportedException();
    }
  }
}
