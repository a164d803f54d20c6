/*
 * Parses FnO report replies that arrive as a header plus a field array, and passes the results to
 * subscribers through events. ParseData re-joins the fields after the first nine, splits them into
 * records and picks a branch from the header's transaction code. Position-analysis and exercise
 * rows build up in instance lists until they reach the header's record count, while bulk-order
 * rows are gathered for one call only. Admin order, FnoSqOffRequest, error and span-margin replies
 * are handed on to other methods, events or the span calculator window. Several branches clear the
 * request-ID markers in ReportData, and exceptions are logged rather than thrown.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TS.Derivatives;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger
{
    // Code:FNo ReportLayer
    public partial class BFTExchange : TradeExchange
    {
        public string AdminRptColumn;
        /// <summary>
        /// Exercise and position-analysis rows are appended to these instance lists on every
        /// ParseData call, and ParseData never clears them, so rows from earlier calls keep
        /// counting toward later completeness checks.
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
        public List<AdminReportResponse> AdminorderRptList = new List<AdminReportResponse>();

        public delegate void OnAdminRptFNOOrderDetailDataHandler(string RequestID, List<OrderHistoryReport> e);
        public event OnAdminRptFNOOrderDetailDataHandler OnAdminRptFNOOrderDetail;

        public delegate void OOnAdminRptFNOTradeDetailDataHandler(string column, List<AdminReportResponse> e,Constants.TradeRequestTranCode tranCode);
        public event OOnAdminRptFNOTradeDetailDataHandler OnAdminRptFNOTradeDetail;

        public delegate void OnReportErrorHanlder(string errorMessage);
        public event OnReportErrorHanlder OnReportError;

        public delegate void OnBulkOrderResponseHanlder(List<BulkOrderResponse> orderReponse, string requestID);
        /// <summary>
        /// Raised with the parsed bulk-order rows and the header's request type, so a subscriber
        /// can tell which request the reply belongs to.
        /// </summary>
        public event OnBulkOrderResponseHanlder OnBulkOrderReponse;

        public delegate void OnOrderReportHanlder(List<OrderReportResponse> reportData);
        public event OnOrderReportHanlder OnOrderReport;

        public delegate void OnTradeReportHanlder(List<TradeDetailReportResponse> reportData);
        public event OnTradeReportHanlder OnTradeReport;

        public delegate void OnTurnOverReportHanlder(List<TOReportResponse> reportData);
        public event OnTurnOverReportHanlder OnTurnOverReport;

        public delegate void OnUlwiseMarginReportHanlder(List<ULMarginReport> reportData);
        public event OnUlwiseMarginReportHanlder OnUlwiseMarginReport;

        public delegate void OnExcerAssignReportHanlder(List<ExerciseReport> reportData);
        public event OnExcerAssignReportHanlder OnExcerAssignReport;

        public delegate void OnOrderDetailsReportHanlder(List<OrderHistoryReport> reportData);
        public event OnOrderDetailsReportHanlder OnOrderDetailsReport;

        public delegate void OnPositionAnalysisReportHanlder(List<PosAnalysisReport> reportData);
        public event OnPositionAnalysisReportHanlder OnPosAnalysisReport;

        /// <summary>
        /// These helpers invoke their event only when it has subscribers; with none, the rows are
        /// simply not delivered and no error occurs.
        /// </summary>
        private void OnBulkOrderRptResponse(List<BulkOrderResponse> e, string requestId)
        {
            if (OnBulkOrderReponse != null)
                OnBulkOrderReponse(e, requestId);
        }

        private void OnExcerAssignRptResponse(List<ExerciseReport> e)
        {
            if (OnExcerAssignReport != null)
                OnExcerAssignReport(e);
        }

        private void OnPosAnalysisRptResponse(List<PosAnalysisReport> e)
        {
            if (OnPosAnalysisReport != null)
                OnPosAnalysisReport(e);
        }
        /// <summary>
        /// Handles one reply page; nothing is returned, and results leave only through events,
        /// ReportData markers and the window and update calls in each branch.
        /// </summary>
        public override void ParseData(Pelralix.TradeTiger.Global.OrderReportHeader header, string[] data)
        {
            try
            {
                // Both values come from the header as strings; a value that isn't an integer makes
                // Convert throw, which lands in the outer catch, so no branch runs.
                var noOfRecords = Convert.ToInt32(header.GetRecordCount());
                var pageNumber = Convert.ToInt32(header.PageNumber);
                // Fields 0 to 8 are skipped and the rest joined back into one string; an array
                // with fewer than nine fields makes Join throw, which the outer catch logs.
                string cl = string.Join(Global.Constants.FieldDelimiter, data, 9, data.Length - 9);
                // The markers are searched in the whole joined text before any split, so a marker
                // in any field sends the no-data notice, clears the FnO request ID and skips every
                // branch, the error branch included.
                if (cl.Contains("No Data Found") || cl.Contains(Global.Constants.NoRecordsFound))
                {
                    NotifyFnOResponseReceivedForRequestId("No Data Found", header.RequestID);
                    ReportData.LastNseFnoRequestID = string.Empty;
                    return;
                }

                // Records are split on RecordDelimiter, and empty pieces are dropped, so a
                // trailing delimiter adds no blank record.
                var clientDetails = cl.Split(Global.Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);
                // Enum.Parse matches the header's TranCode text against the enum member names or a
                // numeric string; an unknown code throws and is logged by the outer catch.
                Global.Constants.TradeRequestTranCode reportTransCode = (Global.Constants.TradeRequestTranCode)Enum.Parse(typeof(Global.Constants.TradeRequestTranCode), header.TranCode);

                switch (reportTransCode)
                {
                    case Global.Constants.TradeRequestTranCode.PositionAnalysisRequest:
                        foreach (var c in clientDetails)
                        {
                            try
                            {
                                var report = new PosAnalysisReport(c);

                                if (report.IsParsed)
                                {
                                    PosAnalysisReportList.Add(report);
                                }
                                else
                                {
                                    // A row that fails to parse stops the whole page: later rows
                                    // are skipped, the request ID is cleared and no event fires,
                                    // though rows already added stay in the list.
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception e)
                            {
                                // An exception from a single row is logged, and the loop moves on
                                // to the next row.
                                GeneralEvents.Reference.WriteExceptionLog(e);
                            }
                        }

                        // Example: the header reports 50 records and the first page brings 25
                        // rows, so the check fails and nothing is raised; the next page adds 25
                        // more, the list holds 50 and the event fires with all of them.
                        if (PosAnalysisReportList.Count >= noOfRecords)
                        {
                            ReportData.LastNseFnoRequestID = string.Empty;
                            OnPosAnalysisRptResponse(PosAnalysisReportList);
                        }
                        break;

                    case Global.Constants.TradeRequestTranCode.ExerciseAssignmentReportRequest:
                        foreach (var c in clientDetails)
                        {
                            try
                            {
                                var report = new ExerciseReport(c);

                                if (report.IsParsed)
                                {
                                    ExerciseReportList.Add(report);
                                }
                                else
                                {
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    return;
                                }
                            }
                            catch (Exception e)
                            {
                                GeneralEvents.Reference.WriteExceptionLog(e);
                            }
                        }

                        if (ExerciseReportList.Count >= noOfRecords)
                        {
                            ReportData.LastNseFnoRequestID = string.Empty;
                            OnExcerAssignRptResponse(ExerciseReportList);
                        }

                        break;

                    case Global.Constants.TradeRequestTranCode.GetBulkOrderDetailRequest:

                        // This list is local, so unlike the position and exercise lists, only rows
                        // from this one call count toward noOfRecords.
                        var bulkOrderResponseList = new List<BulkOrderResponse>();

                        foreach (var c in clientDetails)
                        {
                            // Only records that contain the bulk order code are used; each is
                            // split on '^' into details, and details that fail to parse are
                            // skipped without logging.
                            if (c.Contains(Global.Constants.BulkOrderCode))
                            {
                                var cd = c.Split(new[] { '^' });
                                foreach (var detail in cd)
                                {
                                    var bulkOrderResponse = new BulkOrderResponse(detail);

                                    if (bulkOrderResponse.IsParsed)
                                        bulkOrderResponseList.Add(bulkOrderResponse);
                                }
                            }
                        }
                        if (bulkOrderResponseList.Count >= noOfRecords)
                        {
                            if (OnBulkOrderReponse != null)
                                OnBulkOrderRptResponse(bulkOrderResponseList, header.GetRequestType());

                            // This branch clears LastCashRequestID, a marker that the other
                            // branches leave alone.
                            ReportData.LastCashRequestID = string.Empty;

                            // With noOfRecords at zero, an empty list still passes the check above
                            // and is raised to subscribers, but UpdateBulkOrderResponse is called
                            // only when there are rows; either IsNewOrderControl setting leads to
                            // the same call.
                            if (bulkOrderResponseList.Count > 0)
                            {
                                if (Constants.IsNewOrderControl == true)
                                {
                                    UpdateBulkOrderResponse(bulkOrderResponseList, header.GetRequestType());
                                }
                                else
                                {
                                    UpdateBulkOrderResponse(bulkOrderResponseList, header.GetRequestType());
                                }
                            }
                        }
                        break;

                    case Global.Constants.TradeRequestTranCode.NormalOrderAdminReportRequest:
                    case Global.Constants.TradeRequestTranCode.NormalOrderAdminPendingReportRequest:
                    case Global.Constants.TradeRequestTranCode.NormalOrderAdminExecutedReportRequest:
                        // Each record is parsed only to decide whether to notify; the parsed
                        // AdminReportResponse itself is not kept.
                        foreach (string cd in clientDetails)
                        {
                            try
                            {
                                if (cd.CompareTo(String.Empty) == 0)
                                    continue;
                                var e = new AdminReportResponse(cd);

                                if (e.IsParsed)
                                {
                                    // The full raw data array, not the single record, is passed
                                    // on, and both calls run once for each record that parses, so
                                    // a page of three good records notifies three times.
                                    OnNormalOrderRptResponse(data);
                                    OnNormalRptResponse();
                                }
                            }
                            catch (Exception e)
                            {
                                GeneralEvents.Reference.WriteExceptionLog(e);
                            }
                        }
                        break;

                    case Global.Constants.TradeRequestTranCode.FnoSqOffRequest:
                        // The whole raw array, header fields included, goes to
                        // ParseSqOffFnoTradeRsp, which handles this code entirely.
                        ParseSqOffFnoTradeRsp(this, data);
                        break;

                    case Global.Constants.TradeRequestTranCode.FnoReportErrorResponse:
                        // The ID is cleared before field 10 is read, so an array with fewer than
                        // eleven fields still clears it, then throws into the outer catch and
                        // OnReportError is not raised.
                        ReportData.LastNseFnoRequestID = string.Empty;
                        if (OnReportError != null)
                            OnReportError(data[10]);
                        break;

                    case Global.Constants.TradeRequestTranCode.FnoSpanMargin:
                        try
                        {
                            // Only replies whose request type contains SpanCalculatorRequest take
                            // the dispatcher path; all other span replies fall through to the
                            // direct SetData call below.
                            if (header.GetRequestType().Contains(Global.Constants.SpanCalculatorRequest))
                            {
                                // BeginInvoke queues the work on the UI thread and returns at
                                // once, so this lambda runs after ParseData has returned, and its
                                // own try/catch is the only guard around it.
                                MainWindow.Reference.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    try
                                    {
                                        if (TradeTigerClient.Reference.SpanCalculatorWindow != null
                                            && TradeTigerClient.Reference.SpanCalculatorWindow.IsVisible)
                                        {
                                            if (TradeTigerClient.Reference.SpanCalculatorWindow != null)
                                            {
                                                SpanCalcResult result = new SpanCalcResult();
                                                result.RequestID = header.GetRequestType();
                                                // Fields map as span 9, GE 10, premium 11, total 12,
                                                // benefit 13 and net 14; the SetData call below
                                                // passes the same fields in the order 9, 10, 12, 11,
                                                // 13, 14.
                                                result.SpanMargin = data[9];
                                                result.GEMargin = data[10];
                                                result.Total = data[12];
                                                result.PremiumMargin = data[11];
                                                result.MarginBenefit = data[13];
                                                result.NetMargin = data[14];
                                                ShowSpanResult(result);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        GeneralEvents.Reference.WriteToLogFile(ex?.Message + " : span calculator result");
                                    }
                                }));
                                // The return skips the direct SetData call, so a calculator reply
                                // updates the window only through the queued result.
                                return;
                            }

                            // This update runs on the calling thread and requires only that the
                            // window exists, with no visibility check.
                            if (TradeTigerClient.Reference.SpanCalculatorWindow != null)
                                TradeTigerClient.Reference.SpanCalculatorWindow.SetData(data[9], data[10], data[12], data[11], data[13], data[14]);
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.WriteToLogFile(ex?.Message + " : FnO span margin response");
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Last guard for conversion, parsing, indexing and event-handler exceptions; a
                // reply that fails here raises no event and leaves the request-ID markers
                // unchanged unless an earlier step had already cleared them.
                GeneralEvents.Reference.WriteExceptionLog(ex);
            }
        }

    }
}
