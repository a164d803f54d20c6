/*
 * Multi-value converter that focuses the element in values[0] when its Name equals values[1] as
 * text, and returns that text; ConvertBack is unsupported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
#region Class
namespace Pelralix.TradeTiger.Ignite
{
    public class FocusConvertor : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            FrameworkElement element = values[0] as FrameworkElement;

            if (element != null)
            {
                if (element.Name.ToString() == values[1].ToString())
                {
                    element.Focus();
                }
            }

            // values[1] is read even when values[0] is not an element, so a null second value
            // throws here.
            return values[1].ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
#endregion
