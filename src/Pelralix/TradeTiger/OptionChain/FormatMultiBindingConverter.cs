/*
 * Converts two bound numbers in the same steps as CostPriceFormatConverter. Both values go through
 * AIDB.A and then EVCB.A with the same key, and LCCB.A joins the results with the same two keys in
 * the same order.
 */
namespace Pelralix.TradeTiger.OptionChain
{
    using System;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows;
    using A;

    internal class FormatMultiBindingConverter :IMultiValueConverter
    {
        /// <summary>
        /// Fields rather than locals so they can be passed by ref to EVCB.A; each call overwrites
        /// both before use.
        /// </summary>
        private float fltvalB;
        private float fltvalC;

        public object Convert(object[] values, Type targetType, 
                              object parameter, CultureInfo culture)
        {
            // If either input is unset, null is returned before any parsing.
            if (values[0] == DependencyProperty.UnsetValue || 
                values[1] == DependencyProperty.UnsetValue)
                return null;

            this.fltvalB = AIDB.A(DCCB.A(values[0]));
            this.fltvalC = AIDB.A(DCCB.A(values[1]));

            return LCCB.A(EVCB.A(ref this.fltvalB, XZBB.A(18449)),
                    XZBB.A(18460),
                    EVCB.A(ref this.fltvalC, XZBB.A(18449)), 
                    XZBB.A(18465));
        }

        public object[] ConvertBack(object value, Type[] 
                                    targetTypes, object parameter, 
                                    CultureInfo culture)
        {
            // Binding back is not supported; every call throws.
            throw IHCB.A();
        }
    }
}
