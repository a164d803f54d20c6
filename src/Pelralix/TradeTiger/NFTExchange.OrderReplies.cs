using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class NFTExchange
    {
        private static NFTExchange instance;

        /// <summary>
        /// The one NFTExchange of the program, made on first call (TradingServerExchanges takes it when
        /// it sets up the segment's trade link).
        /// </summary>
        public static NFTExchange GetInstance()
        {
            if (instance == null)
            {
                instance = new NFTExchange();
            }
            return instance;
        }

        /// <summary>
        /// Reports an error reply (such as the "no data" code NSECM037) to the listeners of
        /// OnReportError, as the ErrorResponse reply does with its text.
        /// </summary>
        private void ReportError(string errorMessage)
        {
            if (OnReportError != null)
            {
                OnReportError(errorMessage);
            }
        }

        /// <summary>
        /// Ends the wait of a report under the new F&amp;O report layout (the report's loading icon is
        /// frozen): the pending F&amp;O request is cleared so the next report request can go out, as the
        /// old layout does in place.
        /// </summary>
        private void FreezeIcon(object report)
        {
            ReportData.LastNseFnoRequestID = string.Empty;
        }

        /// <summary>
        /// Reports the "no data" reply of a report request to the listeners of OnReportError.
        /// </summary>
        private void ShowReportError(string requestID)
        {
            ReportError("NSECM037");
        }

        /// <summary>
        /// Hands an order reply (new, modify, cancel) to the order screens: its records go to the
        /// listeners of OnOrderTradeConfirmation.
        /// </summary>
        private void UpdateOrderResponse(string[] data)
        {
            RaiseOnOrderTradeConfirmation(string.Join("^", data, 9, data.Length - 9));
        }

        /// <summary>
        /// Hands a trade confirmation of the exchange to the order screens through its
        /// OnOrderTradeConfirmation listeners.
        /// </summary>
        private static void UpdateTradeResponse(TradeExchange exchange, string[] data)
        {
            exchange.RaiseOnOrderTradeConfirmation(string.Join("^", data, 9, data.Length - 9));
        }

        /// <summary>
        /// The order entry's part of a bulk order reply: the orders themselves reach the bulk order
        /// window through OnBulkOrderReponse; the reply is noted in the exchange's log.
        /// </summary>
        private void UpdateBulkOrderResponse(List<BulkOrderResponse> orders, string requestID)
        {
            RaiseOnLogger("Bulk order reply " + requestID + ": " + orders.Count + " orders");
        }

        /// <summary>
        /// The open span margin display: the client's span calculator window.
        /// </summary>
        private SpanCalculator.SpanCalculatorControl SpanMarginControl
        {
            get { return TradeTigerClient.Reference.SpanCalculatorWindow; }
        }

        /// <summary>
        /// Shows a span reply in the span margin display, in the order of its six figures (span,
        /// exposure, total, premium, status, message).
        /// </summary>
        private void ShowSpanResult(SpanCalcResult result)
        {
            SpanMarginControl.SetData(result.SpanMargin, result.GEMargin, result.Total, result.PremiumMargin, result.Status, result.Message);
        }

        /// <summary>
        /// Shows a completed position analysis report in the F&amp;O report window, when it is open.
        /// </summary>
        private void PAViewList(List<PosAnalysisReport> reportData)
        {
            if (OrderReport.FNOReportWindowRep.OBJRequestMastyerHolder != null)
            {
                OrderReport.FNOReportWindowRep.OBJRequestMastyerHolder.UpdatePosAnalysis(reportData);
            }
        }

        /// <summary>
        /// Shows a completed exercise/assignment report in the F&amp;O report window, when it is open.
        /// </summary>
        private void EAViewList(List<ExerciseReport> reportData)
        {
            if (OrderReport.FNOReportWindowRep.OBJRequestMastyerHolder != null)
            {
                OrderReport.FNOReportWindowRep.OBJRequestMastyerHolder.UpdateExcerAssign(reportData);
            }
        }
    }
}
