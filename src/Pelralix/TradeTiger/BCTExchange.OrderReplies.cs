using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public partial class BCTExchange
    {
        /// <summary>
        /// Brings the order book up to date after an order reply: each call records the order book
        /// report as requested again in the report utility and sends the first pending request.
        /// </summary>
        private static class OSFunctions
        {
            public static void UpdateDateInprogress(string orderSegment, string[] data)
            {
                TradeLimit.ReadROFRStock(ReportsName.OrderBook, null);
            }

            public static void IncreaseReportMessageInprogress(string[] data)
            {
                TradeLimit.ReadROFRStock(ReportsName.OrderBook, null);
            }

            public static void UpdateBatchReportRecordInprogress(List<OrderResponse> orderResponses, string replyCode)
            {
                TradeLimit.ReadROFRStock(ReportsName.OrderBook, null);
            }

            public static void IncreaseBatchReportRecordInprogress(List<OrderResponse> orderResponses, string replyCode)
            {
                TradeLimit.ReadROFRStock(ReportsName.OrderBook, null);
            }
        }

        /// <summary>
        /// The order segment of this link: BSE cash.
        /// </summary>
        private static class ADUExchange
        {
            public static readonly string OrderSegInfo = "BC";
        }

        /// <summary>
        /// Asks the report utility for a report again.
        /// </summary>
        private static class TradeLimit
        {
            /// <summary>
            /// Records the report as requested in the report utility (RequestUtilityNew) and sends its
            /// first pending report request.
            /// </summary>
            public static void ReadROFRStock(ReportsName reportName, string[] args)
            {
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(reportName, Constants.ReportStatus.IsRequested);
                RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
            }
        }

        private static class Common
        {
            /// <summary>
            /// Whether the reply code is a trade request code of the program
            /// (Constants.TradeRequestTranCode), i.e. the reply answers a trade request.
            /// </summary>
            public static bool isValidOrderResponseCode(string replyCode)
            {
                int code;
                return int.TryParse(replyCode, out code) && Enum.IsDefined(typeof(Constants.TradeRequestTranCode), code);
            }
        }

        /// <summary>
        /// Notification message of the trade server: its body (fields from 9 on) goes to the
        /// OnSendMsg listeners.
        /// </summary>
        private void TTMessageHandlerCallBackOnMessage(string[] data)
        {
            if (OnSendMsg != null)
            {
                OnSendMsg(string.Join("|", data, 9, data.Length - 9));
            }
        }
    }
}
