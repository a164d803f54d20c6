/*
 * Turns an enum value into display text for a WPF binding, using the first DescriptionAttribute
 * found on the value when there is one; ConvertBack throws on every call.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;
using A;

namespace Pelralix.TradeTiger.OptionChain
{
    internal class CallPutPerformanceConv:IValueConverter
    {
        private string GetEnumDescription(Enum enumObj)
        {
            object[] attribution = YHDB.A(ZHDB.A(FACB.A(enumObj), A.DCCB.A(enumObj)), false);

            // With no attributes found, the result is DCCB.A(enumObj) rather than null.
            if (attribution.Length == 0) 
                return A.DCCB.A(enumObj);

            // An attribute that is not a DescriptionAttribute makes the as cast yield null, and
            // null is returned.
            DescriptionAttribute attr = attribution[0] as DescriptionAttribute;
            return attr != null ? XHDB.A(attr) : null;
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;

            // A non-null value that is not an Enum makes this cast throw InvalidCastException.
            Enum myEnum = (Enum)value;
            return GetEnumDescription(myEnum);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw IHCB.A();
        }

        #endregion
    }
}
