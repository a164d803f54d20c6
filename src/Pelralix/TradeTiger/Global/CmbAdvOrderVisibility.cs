/*
 * Multi-binding converter that returns true only for a new order on NSE, BSE or NSEFO whose
 * advanced order type is not TSL, and false in every other case.
 */
using System;
using System.Windows.Data;
namespace Pelralix.TradeTiger.Global
{
    public class CmbAdvOrderVisibility : IMultiValueConverter
    {
        public CmbAdvOrderVisibility() { }
        public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bindings must supply Exchange, OrderInvoke and AdvOrderType in this order; these
            // unboxing casts throw on null, DependencyProperty.UnsetValue or any other type.
            Exchange exc = (Exchange)value[0];
            OrderInvoke call = (OrderInvoke)value[1];
            AdvOrderType ordtype = (AdvOrderType)value[2];

            if (call == OrderInvoke.NewOrder)
            {
                if ((exc == Exchange.NSE || exc == Exchange.BSE || exc == Exchange.NSEFO))
                {
                    if (ordtype != AdvOrderType.TSL)
                        return true;
                }
            }
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
