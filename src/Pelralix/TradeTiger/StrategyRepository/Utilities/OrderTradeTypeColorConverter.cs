/*
 * Picks a brush from two bound values, a numeric order status and a type code. Only type 1 or 2 is
 * coloured: Complete and PartialFilled give green, while Rejected, Cancelled and PendingReplace
 * give red. Every other case, including any exception, gives transparent.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.StrategyRepository.Utilities
{
    public class OrderTradeTypeColorConverter : IMultiValueConverter
    {
        #region public methods  

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null) return Brushes.Transparent;

            try
            {
                string status = System.Convert.ToString(values[0]);
                // The type is converted to a string before parsing, so a boxed 2L and the string
                // "2" both become 2. A missing second value throws and is handled in the catch.
                int type = System.Convert.ToInt32(System.Convert.ToString(values[1]));

                if (type == 1 || type == 2)
                {
                    // A status number with no named OrderStatus member makes GetName return null,
                    // so the result falls through to transparent.
                    string s = Enum.GetName(typeof(Constants.OrderStatus), int.Parse(status));
                    if (s != null)
                    {

                        if (s.Equals("Complete") || s.Equals("PartialFilled"))
                        {
                            return new SolidColorBrush(Colors.Green);
                        }
                        else if (s.Equals("Rejected") || s.Equals("Cancelled") || s.Equals("PendingReplace"))
                        {
                            return new SolidColorBrush(Colors.Red);
                        }
                    }

                    return Brushes.Transparent;
                }
                else
                {
                    return Brushes.Transparent;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseSendAlert(System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
                return Brushes.Transparent;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion

    }
}
