using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class BFTExchange
    {
        private static BFTExchange instance;

        /// <summary>
        /// The one BFTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static BFTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new BFTExchange();
            }
            return instance;
        }
    
        /// <summary>
        /// Shows a span reply in the client's span calculator window, in the order of its six figures
        /// (span, exposure, total, premium, margin benefit, net margin).
        /// </summary>
        private void ShowSpanResult(SpanCalcResult result)
        {
            TradeTigerClient.Reference.SpanCalculatorWindow.SetData(result.SpanMargin, result.GEMargin, result.Total, result.PremiumMargin, result.MarginBenefit, result.NetMargin);
        }

        /// <summary>
        /// Reports that a F&amp;O report request ended with the given message (such as "No Data Found")
        /// to the listeners of OnReportError.
        /// </summary>
        private void NotifyFnOResponseReceivedForRequestId(string message, string requestID)
        {
            if (OnReportError != null)
            {
                OnReportError(message);
            }
        }

        /// <summary>
        /// The order report's part of a bulk order reply: the orders themselves reach the bulk order
        /// window through OnBulkOrderReponse; the reply is noted in the exchange's log.
        /// </summary>
        private void UpdateBulkOrderResponse(List<BulkOrderResponse> orders, string requestID)
        {
            RaiseOnLogger("Bulk order reply " + requestID + ": " + orders.Count + " orders");
        }

        /// <summary>
        /// Hands a normal order admin report reply to the admin report listeners: the reply's valid
        /// records go to OnAdminRptFNOTradeDetail with the reply's report kind.
        /// </summary>
        private void OnNormalOrderRptResponse(string[] data)
        {
            var header = new OrderReportHeader(data);
            var records = new List<AdminReportResponse>();
            string cl = string.Join(Constants.FieldDelimiter, data, 9, data.Length - 9);
            foreach (var record in cl.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                var response = new AdminReportResponse(record);
                if (response.IsParsed)
                {
                    records.Add(response);
                }
            }
            if (OnAdminRptFNOTradeDetail != null)
            {
                OnAdminRptFNOTradeDetail(AdminRptColumn, records, (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.TranCode));
            }
        }

        /// <summary>
        /// The order report's part of a normal order admin report reply: the pending F&amp;O request
        /// is finished, so the next report request can go out.
        /// </summary>
        private void OnNormalRptResponse()
        {
            ReportData.LastNseFnoRequestID = string.Empty;
        }

        /// <summary>
        /// Hands a F&amp;O square-off trade reply of the exchange to the order screens through its
        /// OnOrderTradeConfirmation listeners.
        /// </summary>
        private static void ParseSqOffFnoTradeRsp(TradeExchange exchange, string[] data)
        {
            exchange.RaiseOnOrderTradeConfirmation(string.Join("^", data, 9, data.Length - 9));
        }
    }
}
