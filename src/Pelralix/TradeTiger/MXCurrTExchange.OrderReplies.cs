using System.Collections.Generic;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class MXCurrTExchange
    {
        private static MXCurrTExchange instance;

        /// <summary>
        /// The one MXCurrTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static MXCurrTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new MXCurrTExchange();
            }
            return instance;
        }
    
        /// <summary>
        /// One order of a bulk reply, or null when it does not parse (such orders are left out).
        /// </summary>
        private static TS.Commodity.BulkOrderResponse ValidateBulkTradeRe(string order)
        {
            TS.Commodity.BulkOrderResponse response = new TS.Commodity.BulkOrderResponse(order);
            return response.IsParsed ? response : null;
        }

        /// <summary>
        /// Hands an order reply (new, modify, cancel) to the order screens: its records go to the
        /// listeners of OnOrderTradeConfirmation.
        /// </summary>
        protected void UpdateOrderResponse(string[] data)
        {
            RaiseOnOrderTradeConfirmation(string.Join("^", data, 9, data.Length - 9));
        }

        /// <summary>
        /// The order screen's part of a bulk order reply: the orders themselves reach the bulk order
        /// window through OnBulkOrderReponse; the reply is noted in the exchange's log.
        /// </summary>
        protected void UpdateBulkOrderResponse(List<TS.Commodity.BulkOrderResponse> orders, string replyText)
        {
            RaiseOnLogger("Bulk order reply " + replyText + ": " + orders.Count + " orders");
        }

        /// <summary>
        /// Hands the server's log-off reply on, as the sibling exchanges hand their log-in and common
        /// replies: the raw reply goes to the general trade exchange's queue, whose ParseData handles
        /// the server's log-in and log-off replies. Nothing is decided here.
        /// </summary>
        protected void ParseUserOff(string[] data)
        {
            TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange.EnQueue(data);
        }

        /// <summary>
        /// Hands the fields of a create-token reply (9, 10, 12, 11, 13, 14) on, unchanged, to the
        /// OnGeneral listeners of the general trade exchange.
        /// </summary>
        protected static void ProcessCachRRes(TradingServerExchanges exchanges, string field9, string field10, string field12, string field11, string field13, string field14)
        {
            exchanges.GenTradeExchange.RaiseGeneral(((int)Global.Constants.TradeRequestTranCode.CreateToken).ToString(), string.Join("|", field9, field10, field12, field11, field13, field14));
        }
    }
}
