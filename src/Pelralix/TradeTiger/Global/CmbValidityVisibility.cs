/*
 * Returns Visible for any Exchange value. The cast still runs, so a null or non-Exchange value
 * throws instead.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Pelralix.TradeTiger.Global
{
    public class CmbValidityVisibility : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Exchange exc = (Exchange)value;
			return Visibility.Visible;
		}
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
