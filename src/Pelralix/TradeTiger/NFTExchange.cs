/*
 * ParseData routes one derivatives (F&O) response message. It rebuilds the payload from field 9
 * onward, splits it into records and branches on the header's transaction code. Report codes parse
 * each record into a typed row and append it to a public list shared across calls. Once that list
 * holds at least the header's response count, the code clears the pending request marker in
 * ReportData and raises the matching event. Order and trade codes pass the raw field array to
 * update routines, and span results go to the UI dispatcher or an open calculator window.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.OrderServices;
using System.Windows;

namespace Pelralix.TradeTiger
{
    public partial class NFTExchange : TradeExchange
    {
        /// <summary>
        /// Each report event below receives the whole accumulated list for its report type, not
        /// just the rows from the latest message, and its handlers run synchronously on the thread
        /// that called ParseData.
        /// </summary>
        public delegate void OnPositionAnalysisReportHanlder(List<PosAnalysisReport> reportData);
        public event OnPositionAnalysisReportHanlder OnPosAnalysisReport;

        public delegate void OnOrderReportHanlder(List<OrderReportResponse> reportData);
        public event OnOrderReportHanlder OnOrderReport;

        public event OnOrderDetailsReportHanlder OnOrderDetailsReport;
        public delegate void OnOrderDetailsReportHanlder(List<OrderHistoryReport> reportData);

        /// <summary>
        /// Raised instead of OnOrderDetailsReport when ReportData.isAdminRptFNOOrderDetail is set,
        /// and it also passes the header's RequestID so the caller can match the reply to its
        /// request.
        /// </summary>
        public delegate void OnAdminRptFNOOrderDetailDataHandler(string RequestID, List<OrderHistoryReport> e);
        public event OnAdminRptFNOOrderDetailDataHandler OnAdminRptFNOOrderDetail;

        /// <summary>
        /// Carries the column row captured in AdminRptColumn, the accumulated admin rows, and the
        /// transaction code parsed again from the header, so one handler can serve all three admin
        /// report codes.
        /// </summary>
        public delegate void OOnAdminRptFNOTradeDetailDataHandler(string column, List<AdminReportResponse> e, Constants.TradeRequestTranCode tranCode);
        public event OOnAdminRptFNOTradeDetailDataHandler OnAdminRptFNOTradeDetail;

        public delegate void OnTradeReportHanlder(List<TradeDetailReportResponse> reportData);
        public event OnTradeReportHanlder OnTradeReport;

        public delegate void OnExcerAssignReportHanlder(List<ExerciseReport> reportData);
        public event OnExcerAssignReportHanlder OnExcerAssignReport;

        /// <summary>
        /// Receives only field 10 of an ErrorResponse message as its text.
        /// </summary>
        public delegate void OnReportErrorHanlder(string errorMessage);
        public event OnReportErrorHanlder OnReportError;

        public delegate void OnTurnOverReportHanlder(List<TOReportResponse> reportData);
        public event OnTurnOverReportHanlder OnTurnOverReport;

        /// <summary>
        /// Carries the parsed bulk order rows together with the header's RequestID.
        /// </summary>
        public delegate void OnBulkOrderResponseHanlder(List<BulkOrderResponse> orderReponse, string requestID);
        public event OnBulkOrderResponseHanlder OnBulkOrderReponse;

        public delegate void OnUlwiseMarginReportHanlder(List<ULMarginReport> reportData);
        public event OnUlwiseMarginReportHanlder OnUlwiseMarginReport;

        /// <summary>
        /// Shared accumulators, one per report type; ParseData appends to them across calls, so a
        /// report split over several messages builds up here until its expected count is reached.
        /// </summary>
        public List<ExerciseReport> ExerciseReportList = new List<ExerciseReport>();
        public List<OrderHistoryReport> OrderHistoryReportList = new List<OrderHistoryReport>();
        public List<OrderReportResponse> OrderReportResponseList = new List<OrderReportResponse>();
        public List<OrderResponse> OrderResponseList = new List<OrderResponse>();
        public List<PosAnalysisReport> PosAnalysisReportList = new List<PosAnalysisReport>();
        public List<TOReportResponse> TOReportResponseList = new List<TOReportResponse>();
        public List<TradeDetailReportResponse> TradeDetailReportList = new List<TradeDetailReportResponse>();
        public List<TradeLimitReport> TradeLimitReportList = new List<TradeLimitReport>();
        public List<ULMarginReport> ULMarginReportList = new List<ULMarginReport>();
        public List<AdminFOOrderResponse> adminFOOrderRptList = new List<AdminFOOrderResponse>();
        public List<AdminFOPositionResponse> adminFOPositionRptList = new List<AdminFOPositionResponse>();
        /// <summary>
        /// Set from the first record of an admin report while ReportData.isAdminRptFNOTradeDetail
        /// is true; reset to empty once the admin event has been raised.
        /// </summary>
        public string AdminRptColumn;
        public List<AdminReportResponse> AdminorderRptList = new List<AdminReportResponse>();

        /// <summary>
        /// The delegate is copied to a local before the null check, so a handler unsubscribing
        /// between the check and the call cannot cause a NullReferenceException; the other Raise
        /// helpers use the same pattern.
        /// </summary>
        private void RaiseOnTurnOverReport(List<TOReportResponse> reportData)
        {
            var tempHandlers = OnTurnOverReport;
            if (tempHandlers != null)
            {
                tempHandlers(reportData);
            }
        }

        private void RaiseOnTradeReport(List<TradeDetailReportResponse> reportData)
        {
            var tempHandlers = OnTradeReport;
            if (tempHandlers != null)
            {
                tempHandlers(reportData);
            }
        }

        private void RaiseOnExcerAssignReport(List<ExerciseReport> reportData)
        {
            var tempHandlers = OnExcerAssignReport;
            if (tempHandlers != null)
            {
                tempHandlers(reportData);
            }
        }

        private void RaiseOnBulkOrderReport(List<BulkOrderResponse> orderReponse, string requestID)
        {
            var tempHandlers = OnBulkOrderReponse;
            if (tempHandlers != null)
            {
                tempHandlers(orderReponse, requestID);
            }
        }

        private void RaiseOnUlwiseMarginReport(List<ULMarginReport> reportData)
        {
            var tempHandlers = OnUlwiseMarginReport;
            if (tempHandlers != null)
            {
                tempHandlers(reportData);
            }
        }

        private void RaiseOnOrderDetailsReport(List<OrderHistoryReport> reportData)
        {
            var tempHandlers = OnOrderDetailsReport;
            if (tempHandlers != null)
            {
                tempHandlers(reportData);
            }
        }

        private void RaiseOnOrderReport(List<OrderReportResponse> reportData)
        {
            var tempHandlers = OnOrderReport;
            if (tempHandlers != null)
            {
                tempHandlers(reportData);
            }
        }

        private void RaiseOnPosAnalysisReport(List<PosAnalysisReport> reportData)
        {
            var tempHandlers = OnPosAnalysisReport;
            if (tempHandlers != null)
            {
                tempHandlers(reportData);
            }
        }


        /// <summary>
        /// Parses one response; any exception not caught inside a branch reaches the outer catch,
        /// is logged, and the message is dropped with no event raised.
        /// </summary>
        public override void ParseData(OrderReportHeader header, string[] data)
        {
            try
            {
                // The total number of rows the request expects, which may span several messages; a
                // non-numeric value throws here and ends the call through the outer catch.
                int count = Convert.ToInt32(header.ResponseCount);
                // Fields 0 to 8 belong to the message header, so the payload is rebuilt from index
                // 9 onward; for example data of length 12 gives data[9]^data[10]^data[11], exactly
                // 9 fields give an empty string, and fewer than 9 throw.
                string combinedString = string.Join("^", data, 9, data.Length - 9);
                // A payload that equals one of these two fixed codes as a whole is treated as a
                // no-data reply for the request rather than as records.
                if ((combinedString.CompareTo("NSECM037") == 0) || (combinedString.CompareTo("BSECA027") == 0))
                {
                    // NSE Message received or BSE Message received
                    ErrorLogger.Instance.Info("NSECM037");
                    // In the new report mode the request's icon is frozen by RequestID; otherwise
                    // the pending request marker is cleared so another request can be issued, and
                    // in both cases the error is shown.
                    if (Constants.IsNewFOReport)
                    {
                        FreezeIcon(header.RequestID);
                    }
                    else
                    {
                        ReportData.LastNseFnoRequestID = string.Empty;
                    }
                    ShowReportError(header.RequestID);
                    return;
                }
                // Empty records are dropped by RemoveEmptyEntries, so a trailing delimiter does
                // not produce a blank row.
                string[] orderDatas = combinedString.Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                // An unknown code makes Enum.Parse throw, which the outer catch logs; a known code
                // with no case below is ignored silently.
                Constants.TradeRequestTranCode tranCode = (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.TranCode);
                switch (tranCode)
                {
                    // New, modify and cancel share one handler through the stacked case labels.
                    case Constants.TradeRequestTranCode.NewOrderFo:

                    case Constants.TradeRequestTranCode.ModifyOrderFo:

                    case Constants.TradeRequestTranCode.CancelOrderFo:
                        #region Order response updation

                        foreach (string orderData in orderDatas)
                        {
                            try
                            {
                                if (string.Compare(orderData, string.Empty) == 0)
                                {
                                    continue;
                                }
                                // The OrderResponse built here only tests whether the record
                                // parses; UpdateOrderResponse then receives the full field array,
                                // once for each record that parses, and a record that throws is
                                // logged and skipped.
                                if (new OrderResponse(orderData).IsParsed)
                                {
                                    if (Constants.IsNewOrderControl)
                                    {
                                        UpdateOrderResponse(data);
                                    }
                                    else
                                    {
                                        UpdateOrderResponse(data);
                                    }
                                }
                            }
                            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        }
                        break;
                        #endregion

                    case Constants.TradeRequestTranCode.Nosgenerate:
                        #region order repot

                        {
                            {

                                // Each parsed row is appended; the first row that fails to parse
                                // clears the pending request and returns at once, keeping any rows
                                // already appended to the list.
                                foreach (string orderData in orderDatas)
                                {
                                    try
                                    {
                                        var header1 = new OrderReportResponse(orderData.ToString());
                                        if (header1.IsParsed)
                                        {
                                            OrderReportResponseList.Add(header1);
                                        }
                                        else
                                        {
                                            ReportData.LastNseFnoRequestID = string.Empty;
                                            return;
                                        }
                                    }
                                    catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                                }

                                // Example: with count 50, a first message of 30 rows raises
                                // nothing, and a second of 20 brings the list to 50 and raises
                                // OnOrderReport with all of them.
                                if (OrderReportResponseList.Count >= count)
                                {
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    RaiseOnOrderReport(OrderReportResponseList);
                                }

                                break;
                            }
                        }
                        #endregion
                    case Constants.TradeRequestTranCode.OrderHistory:
                        #region order history

                        // Same accumulate-then-raise flow as the order report, applied to order
                        // history rows.
                        foreach (string orderData in orderDatas)
                        {
                            try
                            {
                                var header2 = new OrderHistoryReport(orderData.ToString());
                                if (header2.IsParsed)
                                {
                                    OrderHistoryReportList.Add(header2);
                                }
                                else
                                {
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        }

                        if (OrderHistoryReportList.Count >= count)
                        {
                            // The admin flag is a one-shot switch: it is reset before its event
                            // runs, so only this single completed history goes to the admin
                            // handler and the next one goes to OnOrderDetailsReport.
                            if (ReportData.isAdminRptFNOOrderDetail)
                            {
                                ReportData.isAdminRptFNOOrderDetail = false;
                                if (OnAdminRptFNOOrderDetail != null)
                                {
                                    OnAdminRptFNOOrderDetail(header.RequestID, OrderHistoryReportList);
                                }
                            }
                            else
                            {
                                RaiseOnOrderDetailsReport(OrderHistoryReportList);
                            }
                            // The marker is cleared after whichever event fired, unlike the order
                            // and trade reports, which clear it before raising.
                            ReportData.LastNseFnoRequestID = string.Empty;
                        }
                        break;
                        #endregion
                    case Constants.TradeRequestTranCode.TradeRpt:
                        #region trade reort

                        // Trade rows follow the same flow: a parse failure clears the marker and
                        // returns, and reaching count raises OnTradeReport.
                        foreach (string orderData in orderDatas)
                        {
                            try
                            {
                                var header3 = new TradeDetailReportResponse(orderData.ToString());
                                if (header3.IsParsed)
                                {
                                    TradeDetailReportList.Add(header3);
                                }
                                else
                                {
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        }

                        if (TradeDetailReportList.Count >= count)
                        {
                            ReportData.LastNseFnoRequestID = string.Empty;
                            RaiseOnTradeReport(TradeDetailReportList);
                        }
                        break;
                        #endregion
                    case Constants.TradeRequestTranCode.UlMargin:
                        #region ul margin

                        // Underlying-wise margin rows follow the same flow, raising
                        // OnUlwiseMarginReport at count.
                        foreach (string orderData in orderDatas)
                        {
                            try
                            {
                                var header4 = new ULMarginReport(orderData.ToString());
                                if (header4.IsParsed)
                                {
                                    ULMarginReportList.Add(header4);
                                }
                                else
                                {
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        }

                        if (ULMarginReportList.Count >= count)
                        {
                            ReportData.LastNseFnoRequestID = string.Empty;
                            RaiseOnUlwiseMarginReport(ULMarginReportList);
                        }
                        break;
                        #endregion
                    case Constants.TradeRequestTranCode.PosAna:
                        #region unsettled

                        // Position analysis differs on failure: in the new report mode the icon is
                        // frozen by report name rather than by RequestID, and the marker is left
                        // untouched.
                        foreach (string orderData in orderDatas)
                        {
                            try
                            {
                                var header5 = new PosAnalysisReport(orderData.ToString());
                                if (header5.IsParsed)
                                {
                                    PosAnalysisReportList.Add(header5);
                                }
                                else
                                {
                                    if (Constants.IsNewFOReport)
                                    {
                                        FreezeIcon(ReportsName.PositionAnalysis);
                                    }
                                    else
                                    {
                                        ReportData.LastNseFnoRequestID = string.Empty;
                                    }
                                    return;
                                }
                            }
                            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        }

                        if (PosAnalysisReportList.Count >= count)
                        {
                            if (Constants.IsNewFOReport)
                            {
                                FreezeIcon(ReportsName.PositionAnalysis);
                            }
                            else
                            {
                                ReportData.LastNseFnoRequestID = string.Empty;
                            }
                            // The event fires first and PAViewList then receives the same list
                            // instance.
                            RaiseOnPosAnalysisReport(PosAnalysisReportList);
                            PAViewList(PosAnalysisReportList);
                        }
                        break;
                        #endregion
                    case Constants.TradeRequestTranCode.ExcerAssign:
                        {
                            #region exece assign

                            // Exercise and assignment rows use the same failure and completion
                            // handling as position analysis, keyed by the exercise report name.
                            foreach (string orderData in orderDatas)
                            {
                                try
                                {
                                    var header6 = new ExerciseReport(orderData.ToString());
                                    if (header6.IsParsed)
                                    {
                                        ExerciseReportList.Add(header6);
                                    }
                                    else
                                    {
                                        if (Constants.IsNewFOReport)
                                        {
                                            FreezeIcon(ReportsName.ExcersieAssignment);
                                        }
                                        else
                                        {
                                            ReportData.LastNseFnoRequestID = string.Empty;
                                        }
                                        return;
                                    }
                                }
                                catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                            }

                            if (ExerciseReportList.Count >= count)
                            {
                                if (Constants.IsNewFOReport)
                                {
                                    FreezeIcon(ReportsName.ExcersieAssignment);
                                }
                                else
                                {
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                }
                                RaiseOnExcerAssignReport(ExerciseReportList);
                                // EAViewList runs after the event and receives the same
                                // accumulated list.
                                EAViewList(ExerciseReportList);
                            }
                            break;
                        }
                        #endregion
                    case Constants.TradeRequestTranCode.TurnOver:
                        #region turn over report

                        // Turnover rows follow the order report flow, raising OnTurnOverReport at
                        // count.
                        foreach (string orderData in orderDatas)
                        {
                            try
                            {
                                var header7 = new TOReportResponse(orderData.ToString());
                                if (header7.IsParsed)
                                {
                                    TOReportResponseList.Add(header7);
                                }
                                else
                                {
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        }

                        if (TOReportResponseList.Count >= count)
                        {
                            ReportData.LastNseFnoRequestID = string.Empty;
                            RaiseOnTurnOverReport(TOReportResponseList);
                        }
                        break;
                        #endregion
                    case Constants.TradeRequestTranCode.SpanCalc:
                        #region span calculation

                        try
                        {
                            // A reply with the dedicated span RequestID is handled only on the UI
                            // dispatcher and returns, so the calculator window below is updated
                            // only for other request IDs.
                            if (header.RequestID == Constants.SpanCalcRequestID)
                            {
                                // The lambda captures header and data and reads them later on the
                                // UI thread; its own try/catch is needed because the outer catch
                                // does not cover code run by the dispatcher.
                                Action spanAction = new Action(() =>
                                {
                                    try
                                    {
                                        var settings = Constants.UserSettings.Settings;
                                        // The setting must exist and convert to true; a stored
                                        // value that Convert.ToBoolean cannot read throws and is
                                        // logged inside the lambda.
                                        if (settings.ContainsKey(Constants.SpanCalcSettingKey) && Convert.ToBoolean(settings[Constants.SpanCalcSettingKey]))
                                        {
                                            if (SpanMarginControl != null)
                                            {
                                                SpanCalcResult result = new SpanCalcResult();
                                                result.RequestID = header.RequestID;
                                                // Field map: 9 span margin, 10 GE margin, 11 premium
                                                // margin, 12 total, 13 status, 14 message; a reply
                                                // with fewer than 15 fields throws here and is
                                                // logged.
                                                result.SpanMargin = data[9];
                                                result.GEMargin = data[10];
                                                result.Total = data[12];
                                                result.PremiumMargin = data[11];
                                                result.Status = data[13];
                                                result.Message = data[14];
                                                ShowSpanResult(result);
                                            }
                                        }
                                    }
                                    catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                                });
                                // BeginInvoke queues the action and returns at once, so
                                // ShowSpanResult runs after ParseData has finished.
                                MainWindow.Reference.Dispatcher.BeginInvoke(spanAction, new object[0]);
                                return;
                            }
                            if (TradeTigerClient.Reference.SpanCalculatorWindow != null)
                            {
                                // Arguments are passed in the order span, GE, total, premium,
                                // status, message, taken from the same field indexes as above.
                                TradeTigerClient.Reference.SpanCalculatorWindow.SetData(data[9], data[10], data[12], data[11], data[13], data[14]);
                            }
                        }
                        catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        break;
                        #endregion
                    case Constants.TradeRequestTranCode.TradeConfirmFo:
                        // Trade confirmations pass this exchange and the full field array, with no
                        // record splitting.
                        UpdateTradeResponse(this, data);
                        break;
                    case Constants.TradeRequestTranCode.ErrorResponse:
                        // The pending request is cleared before the error is reported, so a new
                        // request can follow even when no handler is attached.
                        ReportData.LastNseFnoRequestID = string.Empty;
                        if (OnReportError != null)
                        {
                            // Invoked directly after the null check rather than through a Raise
                            // helper.
                            OnReportError(data[10]);
                        }
                        break;
                    case Constants.TradeRequestTranCode.Acknow:
                        #region
                        {
                            {
                                var bulkOrderList = new List<BulkOrderResponse>();
                                // A record is used only if it equals Constants.BulkOrderCode as a
                                // whole; it is then split on '^' and each piece that
                                // BulkOrderResponse parses is kept.
                                foreach (string orderData in orderDatas)
                                {
                                    if (string.Compare(orderData, Constants.BulkOrderCode) == 0)
                                    {
                                        string[] splitedResult = orderData.Split(new char[] { '^' });
                                        foreach (var item in splitedResult)
                                        {
                                            BulkOrderResponse bulkOrder = new BulkOrderResponse(item.ToString());
                                            if (bulkOrder.IsParsed)
                                            {
                                                bulkOrderList.Add(bulkOrder);
                                            }
                                        }
                                    }
                                }

                                // With count 0 an empty list passes this check, so the event fires
                                // with no rows and LastCashRequestID is cleared, but the update
                                // step below is skipped.
                                if (bulkOrderList.Count >= count)
                                {
                                    if (OnBulkOrderReponse != null)
                                        RaiseOnBulkOrderReport(bulkOrderList, header.RequestID);
                                    // This branch clears the cash request marker, not the F&O one
                                    // that the other branches clear.
                                    ReportData.LastCashRequestID = string.Empty;

                                    if (bulkOrderList.Count > 0)
                                    {
                                        if (Constants.IsNewOrderControl)
                                        {
                                            UpdateBulkOrderResponse(bulkOrderList, header.RequestID);
                                        }
                                        else
                                        {
                                            UpdateBulkOrderResponse(bulkOrderList, header.RequestID);
                                        }
                                    }
                                }

                                break;
                            }
                        }

                    #endregion
                    // All three admin report codes share one parser and one event, which tells
                    // them apart by the transaction code it receives.
                    case Constants.TradeRequestTranCode.AdminRptFOOrderDetail:
                    case Constants.TradeRequestTranCode.AdminRptFOPositionDetail:
                    case Constants.TradeRequestTranCode.AdminRptFOTradeDetail:
                        #region admin FO Trade report

                        foreach (string orderData in orderDatas)
                        {
                            try
                            {
                                // While the flag is set, the next record is taken as the column
                                // row and skipped; the flag is reset, so later records and later
                                // messages are parsed as data rows.
                                if (ReportData.isAdminRptFNOTradeDetail)
                                {
                                    ReportData.isAdminRptFNOTradeDetail = false;
                                    AdminRptColumn = orderData;
                                    continue;
                                }
                                var header9 = new AdminReportResponse(orderData);
                                if (header9.IsParsed)
                                {
                                    AdminorderRptList.Add(header9);
                                }
                            }
                            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
                        }
                        // The threshold is one below the header count; for example, count 11
                        // raises the event once 10 data rows have accumulated, and count 0 or 1
                        // lets an empty list reach the check below.
                        if (AdminorderRptList.Count >= count - 1)
                        {
                            if (AdminorderRptList.Count < 1)
                            {
                                // An admin report with no data rows is reported through the same
                                // no-data code used at the top of this method, and AdminRptColumn
                                // is left as set.
                                ReportError("NSECM037");
                                return;
                            }
                            if (OnAdminRptFNOTradeDetail != null)
                            {
                                OnAdminRptFNOTradeDetail(AdminRptColumn, AdminorderRptList, (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), header.TranCode));
                            }
                            // Cleared only after a completed report, so a partly received report
                            // keeps its column row for the following messages.
                            AdminRptColumn = string.Empty;
                        }
                        break;
                        #endregion
                }
            }
            catch (Exception exceptionit) { ErrorLogger.LogDebug(exceptionit); }
        }
    }
}
