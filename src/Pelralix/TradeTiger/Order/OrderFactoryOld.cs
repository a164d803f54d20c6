/*
 * Maps an exchange code to a new order object through the IOrderOld interface, gated by each
 * exchange's trade status in Utility, in the same way as OrderFactoryAPI. It covers eight codes,
 * adding NCDEX and BF to the six handled there. The shared classes are assigned to both
 * interfaces, so NCOrder, BCOrder, NFOrder, RNOrder, CFOrder and MCXOrder implement both. A
 * disabled exchange or an unhandled code yields null; only the unhandled code is logged.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    public class OrderFactoryOld
    {
        /// <summary>
        /// Callers must null-check the result, because a disabled status and an unknown code both
        /// return null.
        /// </summary>
        public static IOrderOld GetOrderObject(Constants.ExCode exchange)
        {
            IOrderOld order = null;
            switch (exchange)
            {
                case Constants.ExCode.NC:
                    if (Utility.NCTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new NCOrder();
                    }
                    break;
                case Constants.ExCode.BC:
                    if (Utility.BCTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new BCOrder();
                    }
                    break;
                case Constants.ExCode.NF:
                    if (Utility.NFTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new NFOrder();
                    }
                    break;
                case Constants.ExCode.RN:
                    if (Utility.RNTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new RNOrder();
                    }
                    break;
                case Constants.ExCode.MCX:
                    if (Utility.MCXTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new MCXOrder();
                    }
                    break;
                // The NCDEX code is served by the NXOrder class.
                case Constants.ExCode.NCDEX:
                    if (Utility.NCDEXTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new NXOrder();
                    }
                    break;
                case Constants.ExCode.CF:
                    if (Utility.CFTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new CFOrder();
                    }
                    break;
                case Constants.ExCode.BF:
                    if (Utility.BFTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new BFOrder();
                    }
                    break;
                default:
                    // Reached for any code outside the eight cases. The log entry carries a null
                    // exception and the code's name.
                    GeneralEvents.Reference.WriteIntoLog((Exception)null, exchange.ToString() + " : Invalid exchange");
                    break;
            }
            return order;
        }
    }
}
