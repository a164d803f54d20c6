using System.Collections.Generic;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class MXTExchange
    {
        private static MXTExchange instance;

        /// <summary>
        /// The one MXTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static MXTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new MXTExchange();
            }
            return instance;
        }

        /// <summary>
        /// Takes a normal order advice (its six margin figures): the advice is noted in the
        /// exchange's log.
        /// </summary>
        private void ReCalculateEDisMaxOrderValue(string span, string exposure, string total, string premium, string benefit, string net)
        {
            RaiseOnLogger("Normal order advice: " + string.Join("|", span, exposure, total, premium, benefit, net));
        }

        /// <summary>
        /// Hands a session termination or risk cancel advice of the exchange to the order screens:
        /// its records go to the listeners of OnOrderTradeConfirmation.
        /// </summary>
        private void OnNSECMDSessionTerminationFromExchange(string[] data)
        {
            RaiseOnOrderTradeConfirmation(string.Join("^", data, 9, data.Length - 9));
        }

        /// <summary>
        /// The order services' part of a bulk order status reply: the orders themselves reach the
        /// bulk order window through OnBulkOrderReponse; the reply is noted in the exchange's log.
        /// </summary>
        private void OnBulkOrderStatusFromExchange(List<BulkOrderResponse> orders, string requestID)
        {
            RaiseOnLogger("Bulk order reply " + requestID + ": " + orders.Count + " orders");
        }

        /// <summary>
        /// Takes the F&amp;O contract details reply of the exchange: the reply is noted in the
        /// exchange's log.
        /// </summary>
        private static void OnFOContractReceived(TradeExchange exchange, string[] data)
        {
            exchange.RaiseOnLogger("F&O contract details: " + string.Join("^", data, 9, data.Length - 9));
        }
    }
}
