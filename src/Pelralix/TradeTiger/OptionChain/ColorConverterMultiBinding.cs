/*
 * Uses the bound values only as a presence test: it returns the FIDB.A() result whenever the first
 * value is not DependencyProperty.UnsetValue, and null otherwise. ConvertBack always returns null.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using A;

namespace Pelralix.TradeTiger.OptionChain
{
    internal class ColorConverterMultiBinding :IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter,
                              CultureInfo culture)
        {
            // A null first value still counts as set and gets the FIDB.A() result.
            if (values[0] != DependencyProperty.UnsetValue)
            {
                return FIDB.A();
            }
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
                                    CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
