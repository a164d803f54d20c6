/*
 * Turns a bound enum Type into the string array of its member names for WPF binding.
 */
namespace Pelralix.TradeTiger.RelativeStrength
{
  using System;
  using System.Globalization;
  using System.Windows.Data;

  public class EnumToArrayConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return (value as Type).GetEnumNames();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Binding back always yields null, so only one-way use works.
      return null;
    }
  }
}
