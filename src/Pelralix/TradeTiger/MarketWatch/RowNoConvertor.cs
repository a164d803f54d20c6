/*
 * Four small converters for the market-watch grid. One turns a zero-based row index into a
 * one-based row number. The other three pick brushes, two of them keyed on whether an integer
 * value is negative, and all three can return MWClipboard's shared brush. Every ConvertBack here
 * throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Pelralix.TradeTiger.Ticker;

namespace Pelralix.TradeTiger.MarketWatch
{
    public class RowNoConvertor : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed int: 0 shows as 1 and 4 as 5, while null or any other type
            // makes the unboxing cast throw.
            return ((int)value + 1);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion IValueConverter Members
    }

    public class BlankRowFocusedCellConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value's text is parsed as an integer, so -1 gives Black and 0 or 7 gives
            // LightGray; a null value throws.
            if (System.Convert.ToInt32(value.ToString()) < 0)
            {
                return Brushes.Black;
            }
            return Brushes.LightGray;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion IValueConverter Members
    }

    public class BlankFocusedRowConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            {
                // Returns the shared brush for every value; it is null until something assigns
                // that static field.
                return MWClipboard.dynamicSolidColorBrush;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion IValueConverter Members
    }

    public class BlankFocusedRowForecolorConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The reverse of the cell converter's pairing: a negative value gets the shared brush
            // and everything else Black, so -2 and 3 differ.
            if (System.Convert.ToInt32(value.ToString()) < 0)
            {
                return MWClipboard.dynamicSolidColorBrush;
            }
            return Brushes.Black;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion IValueConverter Members
    }
}
