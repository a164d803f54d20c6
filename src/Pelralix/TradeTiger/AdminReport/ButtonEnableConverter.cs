/*
 * Returns a Boolean for a multi-binding from its first value only: null, SegmentWiseExpandIcon or
 * SapWiseExpandIcon give true, and any other value gives false.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pelralix.TradeTiger.AdminReport
{
    public class ButtonEnableConverter : IMultiValueConverter
    {
        public ButtonEnableConverter()
        {
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // The values array must hold at least one item; an empty array throws here, since
            // nothing is caught.
            if (values[0] == null)
            {
                return true;
            }
            if (System.Convert.ToString(values[0]) == "SegmentWiseExpandIcon" || System.Convert.ToString(values[0]) == "SapWiseExpandIcon")
            {
                return true;
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
