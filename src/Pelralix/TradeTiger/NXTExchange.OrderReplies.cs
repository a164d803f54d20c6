using System.Collections.Generic;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MessageBoard;
using Pelralix.TradeTiger.TS.Commodity;

namespace Pelralix.TradeTiger
{
    public partial class NXTExchange
    {
        private static NXTExchange instance;

        /// <summary>
        /// The one NXTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static NXTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new NXTExchange();
            }
            return instance;
        }

        /// <summary>
        /// Hands an order reply (new, modify, cancel) to the order screens: its records go to the
        /// listeners of OnOrderTradeConfirmation.
        /// </summary>
        private void ProcessOrderResponse(string[] data)
        {
            RaiseOnOrderTradeConfirmation(string.Join("^", data, 9, data.Length - 9));
        }

        /// <summary>
        /// The order screens' part of a bulk order reply: the orders themselves reach the bulk order
        /// window through OnBulkOrderReponse; the reply is noted in the exchange's log.
        /// </summary>
        private void ProcessBulkOrderResponse(List<BulkOrderResponse> orders, string requestID)
        {
            RaiseOnLogger("Bulk order reply " + requestID + ": " + orders.Count + " orders");
        }

        /// <summary>
        /// Hands an information broadcast of the server to the listeners of OnGeneral.
        /// </summary>
        private void ProcessInformationBroadcast(string[] data)
        {
            RaiseGeneral(((int)Constants.TradeRequestTranCode.InformationBroadcast).ToString(), string.Join("^", data, 9, data.Length - 9));
        }

        /// <summary>
        /// Shows an information broadcast of the server on the message board.
        /// </summary>
        private static void ProcessTraderInformationResponse(MessageBoardControl board, string[] data)
        {
            board.InsertInMessengerBoard(string.Join(" ", data, 9, data.Length - 9));
        }

        /// <summary>
        /// The bulk order window's part of an information broadcast: the bulk orders reach it through
        /// OnBulkOrderReponse; the broadcast is noted in the exchange's log.
        /// </summary>
        private void ProcessBulkOrderInformation(BulkOrderComposer control, string[] data)
        {
            RaiseOnLogger("Bulk order information: " + string.Join("^", data, 9, data.Length - 9));
        }

        /// <summary>
        /// Hands the fields of a log-in reply (9, 10, 12, 11, 13, 14) on to the listeners of
        /// OnGeneral, unchanged; nothing is decided here.
        /// </summary>
        private void SsoLoginSuccessfulData(string field9, string field10, string field12, string field11, string field13, string field14)
        {
            RaiseGeneral(((int)Constants.TradeRequestTranCode.Login).ToString(), string.Join("|", field9, field10, field12, field11, field13, field14));
        }
    }
}
