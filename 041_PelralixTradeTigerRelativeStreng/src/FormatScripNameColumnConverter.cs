namespace Pelralix.TradeTiger.RelativeStrength
{
  using System;
  using System.Globalization;
  using System.Windows;
  using System.Windows.Data;
  using System.Windows.Media;

  public class FormatScripNameColumnConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (parameter == null)
      {
        return parameter;
      }

      // The converter parameter selects which formatting setting to return; unmatched keys fall
      // through to null.
      switch ((string)parameter)
      {
        case "BackColor":
          return new SolidColorBrush(Color.FromArgb(App.AppFormatSettings.BackgroundColor.A, App.AppFormatSettings.BackgroundColor.R, App.AppFormatSettings.BackgroundColor.G, App.AppFormatSettings.BackgroundColor.B));
        case "TextColor":
          return new SolidColorBrush(Color.FromArgb(App.AppFormatSettings.TextColor.A, App.AppFormatSettings.TextColor.R, App.AppFormatSettings.TextColor.G, App.AppFormatSettings.TextColor.B));
        case "TextFontStyle":
          // Only an exact Italic style maps to italic; a combined style such as Bold|Italic yields
          // Normal.
          return (App.AppFormatSettings.TextFont.Style == System.Drawing.FontStyle.Italic) ? FontStyles.Italic : FontStyles.Normal;
        case "TextFont":
          return new FontFamily(App.AppFormatSettings.TextFont.Name);
        case "TextFontSize":
          return App.AppFormatSettings.TextFont.Size;
        case "FontWeight":
          // Same exact comparison: Bold combined with Italic or Underline yields Normal weight.
          return (App.AppFormatSettings.TextFont.Style == System.Drawing.FontStyle.Bold) ? FontWeights.Bold : FontWeights.Normal;
        default:
          break;
      }

      return null;

    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
