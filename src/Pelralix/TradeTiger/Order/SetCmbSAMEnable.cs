/*
 * Decides whether a combo box tied to an order is enabled, based on the order object and the
 * OrderInvoke mode in which the order window was opened. Sells on NSE or BSE are restricted. A
 * sell that is not a market order is disabled outright, while a market sell depends on the invoke
 * mode and then on AdvOrderType. All other orders are enabled. For buys it also calls
 * CommonFunctions.SetCmbSAM on the order with false, so each evaluation of the binding makes that
 * call. A missing order or any exception gives false.
 */
namespace Pelralix.TradeTiger.Order
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderServices;
    /// <summary>
    /// SetCmbSAMEnable
    /// </summary>
    public class SetCmbSAMEnable : IMultiValueConverter
    {
        /// <summary>
        /// Converts
        /// </summary>
        /// <param name="values">The values.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Object</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts as false, so when values[0] is not an IOrder the method returns false without
            // doing anything else.
            bool isEnable = false;
            try
            {
                OrderServices.IOrder order = values[0] as OrderServices.IOrder;
                if(order !=null)
                {
                    Exchange exchange = order.Exchange;
                    BuySellType buySell = order.BuySell;
                    AdvOrderType advOrderType = order.AdvOrderType;
                    OrderValidity orderValidity = order.Validity;
                    // The invoke mode is cast before any branch. A buy order with a bad values[1]
                    // therefore also lands in the catch and returns false, and SetCmbSAM is not
                    // called.
                    OrderInvoke orderInvoke = (OrderInvoke)values[1];
                
                    if (buySell == BuySellType.Sell && (exchange == Exchange.BSE || exchange == Exchange.NSE))
                    {
                        // A sell on NSE/BSE that is not a market order returns false here. It
                        // never reaches the buy-only call below, which could not apply to a sell
                        // anyway.
                        if (order.OrderType != OrderType.MARKET)
                        {
                            return false;
                        }
                        // Only market sells on NSE or BSE reach this switch.
                        switch (orderInvoke)
                        {
                            case OrderInvoke.Add:
                            case OrderInvoke.DirectMode:
                                // This covers new or direct-mode orders. AMO enables, Forward
                                // disables, and alert types enable unless the validity is
                                // GoodTillTrigger. Any other advanced type enables. For example, a
                                // market sell alert with GoodTillTrigger gives false.
                                switch (advOrderType)
                                {
                                    case AdvOrderType.AMO:
                                        isEnable = true;
                                        break;
                                    case AdvOrderType.Forward:
                                        isEnable = false;
                                        break;
                                    case AdvOrderType.AlertOnly:
                                    case AdvOrderType.AlertTrigger:
                                        isEnable = orderValidity == OrderValidity.GoodTillTrigger ? false : true;
                                        break;
                                    default:
                                        isEnable = true;
                                        break;
                                }
                                break;
                            // Modifying or revising such a sell always leaves the combo box
                            // disabled.
                            case OrderInvoke.Modify:
                            case OrderInvoke.Revise:
                                isEnable = false;
                                break;
                            // Any other invoke mode enables it.
                            default:
                                isEnable = true;
                                break;
                        }
                    }
                    else
                    {
                        // Buys, and sells on exchanges other than NSE and BSE, are always enabled.
                        isEnable = true;
                    }

                    // This runs after isEnable is set and only for buys. If SetCmbSAM throws, the
                    // catch turns the result to false even though the buy had been enabled.
                    if(buySell == BuySellType.Buy)
                    {
                        CommonFunctions.SetCmbSAM(order, false);
                    }
                }
            }
            catch (Exception exe)
            {
                // Logs the full exception under the "cmb-sam-enable" tag and disables the combo
                // box.
                GeneralEvents.Reference.RaiseOnLogger("cmb-sam-enable", exe.ToString());
                isEnable = false;
            }
            return isEnable;
        }

        /// <summary>
        /// ConvertBack
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetTypes">The target types.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>Object</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
