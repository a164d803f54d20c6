/*
 * Maps an exchange code to a new IOrderAPI order object for that exchange. An object is created
 * only when the matching trade status in Utility is Enabled. Callers get null both for a disabled
 * exchange and for a code with no case; only the second case is logged.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    public class OrderFactoryAPI
    {
        /// <summary>
        /// Handles six codes: NC, BC, NF, RN, CF and MCX. Each call creates a fresh instance. A
        /// disabled exchange returns null silently, so callers must check for null before use.
        /// </summary>
        public static IOrderAPI GetOrderObject(Constants.ExCode exchange)
        {
            IOrderAPI order = null;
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
                case Constants.ExCode.CF:
                    if (Utility.CFTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new CFOrder();
                    }
                    break;
                case Constants.ExCode.MCX:
                    if (Utility.MCXTradeStatus.Equals(Constants.TradeStatus.Enabled))
                    {
                        order = new MCXOrder();
                    }
                    break;
                default:
                    // Logs with a null exception and a message such as "NCDEX : Invalid exchange",
                    // since NCDEX has no case here.
                    GeneralEvents.Reference.WriteIntoLog((Exception)null, exchange.ToString() + " : Invalid exchange");
                    break;
            }
            return order;
        }
    }
}
