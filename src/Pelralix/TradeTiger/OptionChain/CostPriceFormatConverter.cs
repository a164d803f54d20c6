/*
 * Combines two bound numbers into one display value. Each number is parsed through AIDB.A and
 * passed by ref to EVCB.A with the same key, and LCCB.A joins the two results with one key between
 * them and another after. ConvertBack throws on every call.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using A;

namespace Pelralix.TradeTiger.OptionChain
{
    internal class CostPriceFormatConverter :IMultiValueConverter
    {
        /// <summary>
        /// Fields rather than locals because EVCB.A takes them by ref; both are overwritten on
        /// every call.
        /// </summary>
        private float _costPrc;
        private float _ltPrice;

        public object Convert(object[] values, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // If either value is unset, null is returned before any parsing, and at least two
            // values must be bound.
            if (values[0] == DependencyProperty.UnsetValue || 
                values[1] == DependencyProperty.UnsetValue)
                return null;
            
            this._costPrc = AIDB.A(A.DCCB.A(values[0]));
            _ltPrice = AIDB.A(A.DCCB.A(values[1]));

            return LCCB.A(EVCB.A(ref this._costPrc, XZBB.A(18449)), 
                XZBB.A (18460), EVCB.A (ref _ltPrice, XZBB.A (18449)), 
                XZBB.A (18465));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, 
                                    object parameter, CultureInfo culture)
        {
            throw IHCB.A();
        }
    }
}
