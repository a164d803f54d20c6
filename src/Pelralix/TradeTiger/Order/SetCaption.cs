/*
 * Returns a caption for an order's validity field. As a side effect, it sets the visibility of the
 * TextBlock passed as the fourth bound value. The other inputs are the exchange and the advanced
 * order type as enums, and the validity as text. On NSE or BSE, a good-till-trigger alert order
 * hides the TextBlock. Otherwise the TextBlock is shown only for good-till-date or
 * good-till-trigger. Every successful path returns Constants.OrderTillCancelled, while an error is
 * logged and false is returned.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Define the <see cref="SetCaption" />
    /// </summary>
    public class SetCaption : IMultiValueConverter
    {
        /// <summary>
        /// Converts the TextBlock
        /// </summary>
        /// <param name="values">Array of value</param>
        /// <param name="targetType">Target type</param>
        /// <param name="parameter">Parameter of method</param>
        /// <param name="culture">Culture info</param>
        /// <returns>value will be in TextBlock</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // isEnable is used only for the return after the catch, so a failed conversion yields
            // a bool instead of the caption string.
            bool isEnable = false;
            try
            {
                Exchange exchange = (Exchange)values[0];
                AdvOrderType advOrderType = (AdvOrderType) values[1];
                // Validity is parsed from its text and then cast through int back to the same
                // enum, which leaves the parsed value unchanged.
                OrderValidity orderValidity = (OrderValidity)((int)Enum.Parse(typeof(OrderValidity), values[2].ToString()));
                // If values[3] is not a TextBlock, the cast throws before any visibility is set,
                // and the method goes to the catch.
                TextBlock txtblk = (TextBlock)values[3];
                if (exchange == Exchange.NSE || exchange == Exchange.BSE)
                {
                    if (orderValidity == OrderValidity.GoodTillTrigger)
                    {
                        // Both alert types return early with the TextBlock hidden. This skips the
                        // general rule below, which would otherwise show it for good-till-trigger.
                        if (advOrderType == AdvOrderType.AlertOnly ||
                            advOrderType == AdvOrderType.AlertTrigger)
                        {
                            txtblk.Visibility = Visibility.Collapsed;
                            return Constants.OrderTillCancelled;
                        }
                    }
                }

                // This applies to other exchanges and to NSE/BSE orders that are not GTT alerts.
                // For example, an NSE GoodTillDate order shows the TextBlock, while any other
                // validity hides it.
                if (orderValidity == OrderValidity.GoodTillDate || orderValidity ==
                    OrderValidity.GoodTillTrigger)
                {
                    txtblk.Visibility = Visibility.Visible;
                }
                else
                {
                    txtblk.Visibility = Visibility.Collapsed;
                }

                return Constants.OrderTillCancelled;
            }
            catch (Exception exe)
            {
                // Logs the full exception text, including the stack, rather than only the message.
                GeneralEvents.Reference.RaiseOnLogger("Set-Caption", exe.ToString());
                isEnable = false;
            }
            return isEnable;
        }

        /// <summary>
        /// ConvertBack not supported
        /// </summary>
        /// <param name="value">Current value</param>
        /// <param name="targetTypes">target types</param>
        /// <param name="parameter">parameter of method</param>
        /// <param name="culture">Culture info</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
