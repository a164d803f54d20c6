/*
 * Turns a one-letter trade type code into a group-level text background: E and W share the
 * approval colour, and R and C share the secondary colour. Any other code, a null value or an
 * error gives DependencyProperty.UnsetValue, which lets the binding fall back to its FallbackValue
 * or the property default.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Markup;
using Pelralix.TradeTiger.Global;

using Pelralix.TradeTiger.Ignite.Model;

namespace Pelralix.TradeTiger.Ignite.Convertors
{
    /// <summary>
    /// Class to display background color of the trading text for the group level
    /// </summary>
    public class OrderTradeTypeColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (value == null) return DependencyProperty.UnsetValue;
                // Upper-casing first means "e" and "E" reach the same case, while text longer than
                // one letter never matches.
                string name = value.ToString().ToUpper();
                switch (name)
                {
                    case "E":
                        return new SolidColorBrush(Colors.APPROVALCOLOR);
                    case "W":
                        return new SolidColorBrush(Colors.APPROVALCOLOR);
                    case "R":
                    case "C":
                       return new SolidColorBrush(Colors.SECONDARYCOLOR);
                    default:
                        return DependencyProperty.UnsetValue;
                }
            }
            catch (Exception ex)
            {
                // A failure is logged without a prompt and treated like an unknown code.
                GeneralEvents.Reference.RiseOnLogErrorSilently(System.Reflection.MethodBase.GetCurrentMethod(), ex);
                return DependencyProperty.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
