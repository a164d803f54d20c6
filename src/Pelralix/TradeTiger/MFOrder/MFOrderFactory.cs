/*
 * Returns an IMFOrder builder for an exchange code. Only the mutual-fund market code while trading
 * is online yields an MFOrder. Any other result is null, and unknown codes are logged.
 */
using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MFOrder
{
    public class MFOrderFactory
    {
        public static IMFOrder GetOrderObject(string exchange)
        {
            IMFOrder iOrderPlacement = null;
            switch (exchange)
            {
                case ApplicationGlobal.BUSINESS_MARKET_MF_ORDER: //"MF":
                    {
                        // When the mutual-fund code arrives but trading is not online, null is
                        // returned without any log entry.
                        if (Constants.CurrentTradeStatus.Equals(Constants.TradeStatus.Online))
                        {
                            iOrderPlacement = new MFOrder();
                        }
                        break;
                    }
                default:
                    {
                        GeneralEvents.Reference.PublishInformationLog(exchange, " -> Exchange Not Found");
                        break;
                    }
            }
            return iOrderPlacement;
        }
    }
}
